/*
 * Backs a settings dialog for job timeout, resource and general options. InitializeView reads each
 * settings DTO, clamps out-of-range values on a clone, and passes each one to the view. Timeout
 * and resource data come from the job management controller, while general data comes from a
 * backup-restore controller. The Validate methods check what the view currently holds. When
 * SaveConfigOptionsData fires, each section the view returns is saved through the same controller
 * it was loaded from. The view must be set before InitializeView or the save handler runs.
 */
#region using
using System;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.JobModule.WorkItems;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
#endregion


namespace Zalvitec.ixleVan.Client.JobModule.Presenters
{
    public class JobConfigurationPresenter : PresenterBase
    {
        #region Private Members
        /// <summary>
        /// Controller of the shared job management work item, used for timeout and resource
        /// settings.
        /// </summary>
        private readonly JobManagementWorkItemController _controller;

        private IDialogView _view;

        /// <summary>
        /// Taken from a work item that [CreateNew] builds for this presenter, and used for both
        /// loading and saving the general settings.
        /// </summary>
        private BackupRestoreWorkItemController _backuprestorecontroller;

        /// <summary>
        /// Marks this as the constructor ObjectBuilder uses when it creates the presenter.
        /// </summary>
        [InjectionConstructor]
        public JobConfigurationPresenter([ServiceDependency] ControlledWorkItem<JobManagementWorkItemController> workItem, 
            [CreateNew] ControlledWorkItem<BackupRestoreWorkItemController> workitemBackupRestore)
        {
            _controller = workItem.Controller;
            _backuprestorecontroller = workitemBackupRestore.Controller;
        }
        #endregion


        #region Public Properties

        /// <summary>
        /// Property that gets and sets the JobManagementWorkItemController
        /// work item for message subscription and all the magic that the work item
        /// does.
        /// </summary>
        public JobManagementWorkItemController Controller { get; set; }
        public BackupRestoreWorkItemController BackupRestoreController
        { get; set; }


        /// <summary>
        /// Property that gets and sets the IDialogView for logic
        /// to be handled from
        /// </summary>
        public IDialogView View
        {
            set { _view = value; }
        }

        #endregion


        #region Public Methods
        /// <summary>
        /// This method gets the data for the various config options and calls
        /// the SetData method on the view to populate the form.
        /// </summary>
        public void InitializeView()
        {
            Zalvitec.ixleVan.Facade.DTO.ConfigOptionsGeneralDTO generalSettings =
                _backuprestorecontroller.GetGeneralDTO();
            Zalvitec.ixleVan.Facade.DTO.ConfigOptionsTimeoutDTO timeoutSettings =
                _controller.GetTimeoutDTO();
            Zalvitec.ixleVan.Facade.DTO.ConfigOptionsResourcesDTO resourcesSettings =
                _controller.GetResourcesDTO();

            // A null DTO is skipped, so the view receives no data for that section.
            if (resourcesSettings != null)
            {
                // Clamping works on a clone, so the DTO returned by the controller keeps its
                // original values.
                var gridToolSettings = resourcesSettings.Clone() as ConfigOptionsResourcesDTO;
                // Counts below 1, or above a section's cap, are reset before display. IxleVan and
                // Repository have no cap and default to 100 and 10. LUN is 1–5 with default 3,
                // Host is 1–4 with default 2, Local is 1–20 with default 3, and VA is 1–8 with
                // default 2. For example, NumberTasksHost 7 becomes 2.
                if (gridToolSettings.NumberTasksIxleVan < 1) gridToolSettings.NumberTasksIxleVan = 100;
                if (gridToolSettings.NumberTasksLUN < 1 || gridToolSettings.NumberTasksLUN > 5) gridToolSettings.NumberTasksLUN = 3;
                if (gridToolSettings.NumberTasksHost < 1 || gridToolSettings.NumberTasksHost > 4) gridToolSettings.NumberTasksHost = 2;
                if (gridToolSettings.NumberTasksRepository < 1) gridToolSettings.NumberTasksRepository = 10;
                if (gridToolSettings.NumberTasksLocal < 1 || gridToolSettings.NumberTasksLocal > 20) gridToolSettings.NumberTasksLocal = 3;
                if (gridToolSettings.NumberTasksVA < 1 || gridToolSettings.NumberTasksVA > 8) gridToolSettings.NumberTasksVA = 2;

                _view.SetData(gridToolSettings);
            }

            if (timeoutSettings != null)
            {
                var gridToolSettings = timeoutSettings.Clone() as ConfigOptionsTimeoutDTO;
                // TaskTimeout outside 1–999 becomes 8. For example, 0 or 1000 is shown as 8.
                if (gridToolSettings.TaskTimeout < 1 || gridToolSettings.TaskTimeout > 999) gridToolSettings.TaskTimeout = 8;

                _view.SetData(gridToolSettings);
            }
           
            if (generalSettings != null)
            {
                var gridToolSettings = generalSettings.Clone() as ConfigOptionsGeneralDTO;
                // MinimumSpaceHost below 2 becomes 6, so 1 is shown as 6 while 2 is kept.
                if (gridToolSettings.MinimumSpaceHost < 2) gridToolSettings.MinimumSpaceHost = 6;
                
                _view.SetData(gridToolSettings);
            }
        }

        /// <summary>
        /// Casts the view's current resource data and validates it. A non-null value of another
        /// type would throw InvalidCastException.
        /// </summary>
        public ValidationResults ValidateResources()
        {
            return ((ConfigOptionsResourcesDTO)_view.GetDataResources()).Validate();
        }
        public ValidationResults ValidateTimeout()
        {
            return ((ConfigOptionsTimeoutDTO)_view.GetDataTimeout()).Validate();
        }

        public ValidationResults ValidateSpaceNeeded()
        {
            return ((ConfigOptionsGeneralDTO) _view.GetData()).Validate();
        }
        #endregion


        #region Event Sink Methods

        /// <summary>
        /// This method is the event handler for the SaveConfigOptionsData
        /// event that is sent when OK is clicked on the settings dialog.
        /// It is responsible for determining the type of settings and calling
        /// the save method on the controller.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Empty EventArgs</param>
        [EventSubscription("SaveConfigOptionsData", ThreadOption.UserInterface)]
        public void SaveConfigDataHandler(object sender, EventArgs e)
        {
            // The as casts mean that any section the view returns as null or as another type is
            // skipped. The three saves do not depend on one another and run in the order
            // resources, timeout, general.
            ConfigOptionsResourcesDTO resourcesSettings = _view.GetDataResources() as ConfigOptionsResourcesDTO;
            if (resourcesSettings != null)
            {
                _controller.SaveResourcesData(resourcesSettings);
            }

            ConfigOptionsTimeoutDTO timeoutSettings = _view.GetDataTimeout() as ConfigOptionsTimeoutDTO;
            if( timeoutSettings != null)
            {
                _controller.SaveTimeoutData(timeoutSettings);
            }

            ConfigOptionsGeneralDTO generalSettings = _view.GetData() as ConfigOptionsGeneralDTO;
            if (generalSettings != null)
            {
                // General settings go back through the backup-restore controller, the same one
                // that supplied them.
                _backuprestorecontroller.SaveGeneralData(generalSettings);
            }
        }

        #endregion
    }
}
