namespace Zalvitec.ixleVan.Client.MyJobsModule.Presenters
{
    using Facade.Arguments;
    using Facade.Enumerations;
    using Views;
    using Facade.Jobs;
    using System.Collections.Generic;
    using Microsoft.Practices.CompositeUI;
    using Client.Common.UIItems;
    using Client.Common;
    using Client.Common.Services;
    using Client.Common.EventArguments;
    using Zalvitec.ixleVan.Client.MyJobsModule;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using System.Threading;
    using Microsoft.Practices.ObjectBuilder;
    using System;

    public class NavigationPresenter : MyJobsPresenterBase
    {
        public NavigationView View { get; set; }

        // Actual active on navigation
        private ActivityTypes _selectedActivity = ActivityTypes.Unknown;

        // Last trigger ///it might not be the one navigation is currently actively on
        // for example, it might be at tab 2 because the job is a verify job, but it isn't actively tab 2
        private ActivityTypes _lastSelectedActivity = ActivityTypes.Unknown;

        [InjectionConstructor]
        public NavigationPresenter([ServiceDependency]ControlledWorkItem<ModuleController> moduleController)
        {
            _workItemController = moduleController;
            _workItemController.Items.Add(this);
        }

        #region Property(ies)
        public ActivityTypes SelectionType
        {
            get{return _selectedActivity;}
            set {_selectedActivity = value;}
        }

        public ActivityTypes LastSelection
        {
            get { return _lastSelectedActivity; }
            set { _lastSelectedActivity = value; }
        }
        #endregion

        //Checks if the jobtemplate is a restore job templatedto be run immediately.
        private bool IsRestoreRunNow(object sender)
        {
            bool isRestoreJobNow = false;
            //Need to identify if the template is a restore job template..
            WorkItem wItem = sender as WorkItem;
            ICollection<ActiveJobTemplateService> isActiveJobService =
                wItem.Items.FindByType<ActiveJobTemplateService>();

            if (isActiveJobService == null)
                return false;
            foreach (ActiveJobTemplateService activeJobTemplateService in isActiveJobService)
            {
                bool isActiveRestoreJob = false;
                if (activeJobTemplateService != null)
                {
                    // Don't switch on action for a restore job.
                    // Only when the actual action of the job is a restore and 
                    // scheduled in the immediate future e.i. Now..
                    if (activeJobTemplateService.ActiveJobTemplateDTO is RestoreJobTemplateDTO
                        && activeJobTemplateService.ActiveJobTemplateDTO.JobAction == JobActionTypes.Restore)
                    {
                        isActiveRestoreJob = true;
                    }

                    if (activeJobTemplateService.ActiveJobTemplateDTO is PhysicalRestoreJobTemplateDTO
                        && activeJobTemplateService.ActiveJobTemplateDTO.JobAction == JobActionTypes.Restore)
                    {
                        isActiveRestoreJob = true;
                    }
                }

                isRestoreJobNow = (isRestoreJobNow == true) ? true : isActiveRestoreJob;

            }

            return isRestoreJobNow;
        }

        /// <summary>
        /// Activate myjob module /// Not activating backup module
        /// </summary>
        [EventSubscription("Global::ixleVan//ActiveGroupChanged", ThreadOption.UserInterface)]
        public void ActiveGroupChangedHandler(object sender, ActiveGroupChangedEventArgs e)
        {
            if(e.GroupName.Equals("MyJobs"))
            {
                if (_selectedActivity.Equals(ActivityTypes.Unknown) ||
                    (!e.FromGroupName.Equals("MyJobs")) ||
                    (_selectedActivity.Equals(ActivityTypes.SelectionRestore)
                       && (e.FromGroupName.Equals("MyJobs"))
                        && (IsRestoreRunNow(sender))
                    )
                    )
                {
                    View.SetSelectionType(ActivityTypes.Job);
                }
                else
                {
                    View.SetSelectionType(_selectedActivity);
                }
                ThreadPool.QueueUserWorkItem(x => JobService.InitializeCount());

                return;
            }
            //reset
            _lastSelectedActivity = ActivityTypes.Unknown;
        }

        internal void InitializeView()
        {
            ThreadPool.QueueUserWorkItem(x => View.RenderCountSummary(ModuleController.Controller.JobService.InitializeCount()));
        }

        public void SetSelectionType(ActivityTypes activityType)
        {
            View.SetSelectionType(activityType);
        }

        internal override void MyJobsJobViewSummaryCountChanged(object sender, JobViewSummaryEventArgs e)
        {
            View.RenderCountSummary(e.JobViewSummaryDTO);
        }
    }
}
