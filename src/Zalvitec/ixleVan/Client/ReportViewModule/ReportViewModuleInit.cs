/*
 * Module entry point. After the base load, it registers a work item controlled by ModuleController
 * in the root work item under the REPORTVIEW_MODULE name; that controller's Run creates the
 * template and viewer work items.
 */
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.ReportViewModule
{
    public class ReportViewModuleInit: ModuleInit
    {
        private readonly WorkItem _rootWorkItem;

        [InjectionConstructor]
        public ReportViewModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }


        public override void Load()
        {
            base.Load();
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.REPORTVIEW_MODULE);

        }
    }
}
