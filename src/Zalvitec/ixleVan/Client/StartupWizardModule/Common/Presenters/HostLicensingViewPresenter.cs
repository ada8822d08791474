/*
 * Presenter for the host licensing wizard page. It adds itself to its work item and stores its
 * view in the base class field, where it stays until Dispose removes both.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters
{
    public class HostLicensingView_Presenter : WizardPagePresenter
    {
        #region Constructor

        [InjectionConstructor]
        public HostLicensingView_Presenter([ServiceDependency]WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
        }
        #endregion

        #region Gets and Sets

        /// <summary>
        /// The setter writes the base class field, which Dispose later passes to Items.Remove.
        /// </summary>
        internal IHostLicensingView View
        {
            set { _view = value; }
        }
        #endregion

        public void InitializeView()
        {
            
        }
    }
}
