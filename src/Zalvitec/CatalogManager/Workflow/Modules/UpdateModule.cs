/*
 * Base for modules that accept any UpdateManifest, including activate and delete manifests.
 */
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    internal abstract class UpdateModule : Module<UpdateManifest>
    {

    }
}
