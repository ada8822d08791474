/*
 * Base for modules that accept only a DeleteManifest.
 */
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.Workflow.Modules.Delete
{
    internal abstract class DeleteModule : Module<DeleteManifest>
    {

    }
}
