using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.CatalogModule.WorkItems;

namespace Zalvitec.ixleVan.Client.CatalogModule
{
    /// <summary>
    /// Loads the catalog module: its work item puts Catalog Search in the Tools menu and on the repositories' toolbar.
    /// </summary>
    public class CatalogModuleInit : ModuleInit
    {
        private readonly WorkItem _rootWorkItem;

        [InjectionConstructor]
        public CatalogModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            _rootWorkItem.WorkItems.AddNew<CatalogWorkItem>("CatalogModule").Run();
        }
    }
}
