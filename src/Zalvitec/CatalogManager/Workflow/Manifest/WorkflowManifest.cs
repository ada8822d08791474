/*
 * Common base of all manifests, carrying a name and description that only subclasses can set.
 */
using System;

namespace Zalvitec.CatalogManager.Workflow.Manifest
{
    [Serializable]
    public abstract class WorkflowManifest
    {
        public string Name { get; protected set; }
        public string Description { get; protected set; }
    }
}
