/*
 * Save step whose DoWork performs no validation and returns true on every call.
 */
using Zalvitec.CatalogManager.Workflow.Manifest;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class ValidateSaveManifestModule : SaveModule
    {
        public override bool DoWork()
        {
            return true; 
        }
    }
}
