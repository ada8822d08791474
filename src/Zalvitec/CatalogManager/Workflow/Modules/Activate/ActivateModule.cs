/*
 * Base for modules that accept only an ActivateManifest or a subtype of it.
 */
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.Workflow.Modules.Activate
{
    internal abstract class ActivateModule : Module<ActivateManifest>
    {

    }
}
