using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
    /// <summary>
    /// Manages the work item, view and presenter relationship for the VA Status
    /// </summary>
    public class VADeploymentStatusWorkItemController : GenericWorkItemControllerBase<DeploymentProgress,
        DeploymentProgressPresenter, IDeploymentProgress>
    {
        // Defines the default instance's name
        private const string DEPLOYMENT_STATUS_ID = "VADeploymentStatusID";

        // Returns the ID constant defined by the controller
        public override string GetDefaultID { get { return DEPLOYMENT_STATUS_ID; } }

        /// <summary>
        /// We override the base's run in order to have the ability to specify
        /// entrypoint to the specific functionality of our work item.
        /// 
        /// The entry point for this work item is the progress dialog.
        /// </summary>
        public override void Run ()
        {
            base.Run ();
        }

        /// <summary>
        /// This event subscriber allows for other objects to subscribe to the related event
        /// It is handled on the user interface thread.
        /// </summary>
        /// <param name="sender">The object sending the event (leave as null to allow brokers to assume it)</param>
        /// <param name="e">The event transaction object containing te data payload. This contains an object with
        /// the configuration for the deployment progress dialog.</param>
        [EventSubscription ("StartVaDeploymentStatus", ThreadOption.UserInterface)]
        public void StartVADeploymentMonitor (object sender,
            DataEventArgs<ProgressConfigEventArgs> e)
        {
            // Invoke our progress window control by the base control method
            ShowDialog (e.Data);

            // The next deployment gets a window of its own: this one leaves the work item with its presenter
            DeploymentProgress view = WorkItem.Items.Get<DeploymentProgress> (DEPLOYMENT_STATUS_ID);
            view.Presenter.Dispose ();
            view.Dispose ();
        }
    }
}
