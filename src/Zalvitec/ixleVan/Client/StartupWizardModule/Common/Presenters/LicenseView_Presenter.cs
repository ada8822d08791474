/*
 * Registers the license wizard page presenter in its work item's Items collection at construction
 * and lets that license view be attached through a write-only property that stores it in the
 * inherited view field.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters
{
    public class LicenseView_Presenter : WizardPagePresenter
    {
        [InjectionConstructor]
        public LicenseView_Presenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
        }

        internal ILicenseView View
        {
            set { _view = value; }
        }
    }
}
