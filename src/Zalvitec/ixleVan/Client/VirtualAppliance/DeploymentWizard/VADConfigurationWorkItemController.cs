/*
 * Controller for the deployment wizard's configuration view and presenter. It registers them under
 * the fixed id returned by GetDefaultID and can re-run the presenter's Initialize on demand.
 */
using Infragistics.Practices.CompositeUI.WinForms;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
    internal class VADConfigurationWorkItemController : GenericWorkItemControllerBase<VADConfiguration, VADConfigurationPresenter, IVADConfiguration>
    {
        #region Properties
        public bool ShowDialogButtons { get; set; }
        public VADeploymentDTO DeployementDTO { get; set; }
        #endregion

        #region Constructor
        public VADConfigurationWorkItemController() { }
        #endregion

        #region Overriden Members
        public override string GetDefaultID
        {
            get { return "VADConfiguration"; }
        }
        #endregion

        /// <summary>
        /// Does nothing when reinit is false. Otherwise it fetches the view registered under
        /// GetDefaultID and runs that view's presenter Initialize again.
        /// </summary>
        public void ReInitialize(bool reinit)
        {
            if (reinit)
            {
                VADConfiguration configView;
                GetView(this.GetDefaultID, out configView);

                configView.Presenter.Initialize();
            }
        }
    }
}
