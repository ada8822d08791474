/*
 * Module entry point. The constructor receives the root work item by injection. Load runs the base
 * load first and then adds a child work item, controlled by ModuleController and registered under
 * the CONFIG_MODULE name.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule
{
    public class OptionsInit : ModuleInit
    {
        private readonly WorkItem _rootWorkItem;

        [InjectionConstructor]
        public OptionsInit(
            [ServiceDependency] WorkItem rootWorkItem)
            : base()
        {
            this._rootWorkItem = rootWorkItem;
        }

        #region ModuleInit Members

        public override void Load()
        {
            base.Load();
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.CONFIG_MODULE);
        }

        #endregion
    }
}
