/*
 * Runs the wizard's options step. The selected host is read and written through the shared
 * deployment DTO. An error flag is kept in step with datastore-changed events. ShowVADeployment
 * reuses or creates a child work item named VADConfigurationWI, builds add-mode input arguments
 * carrying a large-memory flag from the appliance service, shows the child in the given workspace,
 * and then tells it whether it was reused. Cleanup drops the DTO reference, after which
 * SelectedHostNodeDto and ShowVADeployment cannot be used.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Infragistics.Practices.CompositeUI.WinForms;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters
{
    public class SelectOptionsPresenter : PresenterBase
    {
        #region Public Properties

        /// <summary>
        /// No separate copy is kept: reads and writes go straight to the shared DTO, where the host
        /// step's Initialize stores its choice.
        /// </summary>
        public HostSystemNodeDTO SelectedHostNodeDto
        {
            get { return _deploymentDTO.SelectedHostNodeDTO; }
            set { _deploymentDTO.SelectedHostNodeDTO = value; }
        }
        public bool Error
        {
            get
            {
                return this.isError;
            }
            set
            {
                this.isError = value;
            }
        }
        #endregion

        #region Member Fields
        /// <summary>
        /// Error starts true and changes only through its setter or OnDatastoreChanged.
        /// </summary>
        public bool isError = true;
        private VADeploymentDTO _deploymentDTO;
        internal readonly WorkItem _workItem;
        private ISelectOptionsView _view;
        #endregion

        #region Constructors

        [InjectionConstructor]
        public SelectOptionsPresenter(WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
            _deploymentDTO = ((VADeploymentWizardWorkItem)_workItem).DeploymentDTO;
        }

        #endregion

        #region Service Dependencies

        [ServiceDependency]
        public IVirtualApplianceProvider VAService { get; set; }

        #endregion

        #region Properties

        internal ISelectOptionsView View
        {
            private get { return this._view; }
            set { this._view = value; }
        }

        #endregion

        #region Public Methods

        internal void ShowVADeployment(IWorkspace parentWorkSpace)
        {
            // Records whether the child work item already existed, so ReInitialize can tell a
            // fresh start from a reused one.
            bool isExistingWorkItem = true;
            ControlledWorkItem<VADConfigurationWorkItemController> vadConfigurationWorkItem = _workItem.WorkItems.Get<ControlledWorkItem<VADConfigurationWorkItemController>>("VADConfigurationWI");
            if (vadConfigurationWorkItem == null)
            {
                isExistingWorkItem = false;
                vadConfigurationWorkItem = _workItem.WorkItems.AddNew<ControlledWorkItem<VADConfigurationWorkItemController>>("VADConfigurationWI");
            }

            var inputArgs = new VADeploymentInputArgs(_deploymentDTO, AddEditMode.Add);
            // Recomputed from the current DTO on every call, so later changes to earlier wizard
            // steps are picked up.
            inputArgs.VASupportsLargeMemory = VAService.VaSupportsLargeMemory(_deploymentDTO);
            vadConfigurationWorkItem.Controller.Show(parentWorkSpace, inputArgs);
            // Runs after Show, passing the reuse flag.
            vadConfigurationWorkItem.Controller.ReInitialize(isExistingWorkItem);
        }

        [EventSubscription("Global::ixleVan//Client//DatastoreChangedEvent", ThreadOption.UserInterface)]
        public void OnDatastoreChanged(object sender, DataEventArgs<bool> e)
        {
            // The payload is stored before the view revalidates, so ValidateViewSettings sees the
            // new value. The call needs View to be set and runs on the UI thread.
            this.Error = e.Data;
            this.View.ValidateViewSettings();
        }

        #endregion

        #region Helper Methods

        public void Cleanup()
        {
            _deploymentDTO = null;
        }

        #endregion
    }
}
