/*
 * Presenter for the physical licensing wizard page. It registers itself in its work item and
 * stores its view in the base class field for cleanup in Dispose.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters
{
    public class PhysicalLicensingView_Presenter : WizardPagePresenter
    {
        #region Constructor

        [InjectionConstructor]
        public PhysicalLicensingView_Presenter([ServiceDependency]WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
        }
        #endregion

        #region Gets and Sets

        /// <summary>
        /// The view is stored as the base interface; this setter is the only way to assign it.
        /// </summary>
        internal IPhysicalLicensingView View
        {
            set { _view = value; }
        }
        #endregion

        public void InitializeView()
        {
        }
    }
}
