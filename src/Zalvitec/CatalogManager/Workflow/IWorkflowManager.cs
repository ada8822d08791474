/*
 * Declares the contract for a startable, stoppable service that accepts save, activate and delete
 * manifests, each reporting acceptance as a Boolean, and lists its queued content as strings.
 */
using System;
using System.Collections.Generic;
using Zalvitec.CatalogManager.CoreLibrary.Collections;
using Zalvitec.Logging;
using Zalvitec.CatalogManager.Workflow.Manifest;
using Zalvitec.CatalogManager.Workflow.Workflows;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.Workflow.Modules;

namespace Zalvitec.CatalogManager.Workflow
{
    public interface IWorkflowManager
    {
        void      Start();
        void      Stop();
        Boolean   Manage(SaveManifest manifest);
        Boolean   Manage(ActivateManifest workflow);
        Boolean   Manage(DeleteManifest manifest);
        IEnumerable<String> QueueContent();
    }
}
