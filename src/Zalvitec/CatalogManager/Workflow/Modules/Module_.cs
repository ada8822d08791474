/*
 * Typed layer between Module and the concrete modules. CastManifest accepts the manifest only if
 * it is ManifestType or a subtype and stores it in Manifest. Otherwise it logs the expected and
 * actual type names.
 */
using System;
using Zalvitec.CatalogManager.Workflow.Manifest;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    internal abstract class Module<ManifestType> : Module
        where ManifestType : WorkflowManifest
    {
        public ManifestType Manifest { get; protected set; }

        protected override bool CastManifest(WorkflowManifest manifest)
        {
            this.Manifest = manifest as ManifestType;
            if (this.Manifest == null)
            {
                this.LogIncorrectManifestType(manifest);
                return false;
            }

            return true;
        }

        private void LogIncorrectManifestType(WorkflowManifest manifest)
        {
            Type type = this.GetType();
            // Walks up from the concrete class to the generic base to find the expected manifest
            // type. For example, ValidateActivateManifestModule leads to ActivateModule and then
            // Module`1, which gives ActivateManifest.
            while (type.Name != "Module`1")
            {
                type = type.BaseType;
            }

            Logger.Get().WriteError("Incorrect manifest type provided; {0} was expected but {1} was passed.", type.GetGenericArguments()[0].Name, manifest.GetType().Name);
        }
    }
}
