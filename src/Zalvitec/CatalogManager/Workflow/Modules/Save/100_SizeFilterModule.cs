/*
 * Placeholder save step that does no work and reports success on every call.
 */
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    class SizeFilterModule : Zalvitec.CatalogManager.Workflow.Modules.Save.SaveModule
    {
        public override bool DoWork()
        {
            return true;
        }
    }
}
