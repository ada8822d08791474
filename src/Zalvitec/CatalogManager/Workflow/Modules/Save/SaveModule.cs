/*
 * Base for modules that accept only a SaveManifest.
 */
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.Workflow.Modules.Save
{
    internal abstract class SaveModule : Module<SaveManifest>
    {

    }
}
