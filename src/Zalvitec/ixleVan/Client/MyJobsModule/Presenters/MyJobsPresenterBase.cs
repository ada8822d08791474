/*
 * Runs the activity grids for the job views. It fetches job templates, job lists and logs from
 * providers that CompositeUI injects. Most provider calls are wrapped so that an exception raises
 * ErrorRaised and the method returns null. A right-click is handled in two steps: mouse-down moves
 * the selection to the row under the pointer, and mouse-up rebuilds one shared popup menu. The
 * menu's items and their enabled states depend on the concrete view's class name and on the
 * selected row's list object. Clicks on the menu reach ContextMenuStripClick, which navigates to
 * other presenters, raises inventory or repository events, queues a job run or executes work-item
 * commands. Subclasses fill in the empty virtual hooks for data changes, data binding and extra
 * menu tools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Presenters
{
    /// <summary>
    /// Holds the logic shared by the activity presenters. ContextMenuStripClick compares GetType()
    /// against RecentActivityPresenter, CurrentActivityPresenter and UpcomingActivityPresenter by
    /// exact type, so a further subclass of any of these matches none of those branches.
    /// </summary>
    public class MyJobsPresenterBase : PresenterBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Read through CurrentSearchType. Nothing in this class assigns it, so it keeps its
        /// default value unless a subclass sets it.
        /// </summary>
        protected JobSearchTemplateType _currentSearchType;
        /// <summary>
        /// Set at the end of Dispose(bool), so a second Dispose call does not remove items from the
        /// work item again.
        /// </summary>
        private   bool _disposedValue;
        private   IJobProvider _jobService;
        private   IConnectionProvider _connectionService;
        private   IInventoryProvider _inventoryService;
        private   IVirtualApplianceProvider _vaService;
        private   IRepositoryProvider _repositoryProvider;
        /// <summary>
        /// Supplies the grid and the toolbar workspace. GridDisplayActivity and all the
        /// menu-building code dereference it, so it must be set before any mouse or menu handler
        /// runs.
        /// </summary>
        protected IMyJobsView _view;
        /// <summary>
        /// Dispose uses whether this is null as its disposing flag. When it is set, this presenter
        /// and _view are removed from its Items.
        /// </summary>
        private   WorkItem _workItem;
        /// <summary>
        /// Exposed as ModuleController. GetRequestedPresenter searches its Items, and
        /// OnGotoInventoryView calls its Controller. Nothing in this class assigns it, so a
        /// subclass must set it before those paths run.
        /// </summary>
        protected ControlledWorkItem<ModuleController> _workItemController;
        /// <summary>
        /// Returned by SelectedJobTemplateDTO and not assigned in this class.
        /// </summary>
        protected JobTemplateDTO _selectedTemplate;
        /// <summary>
        /// Looked up again from the toolbar workspace on every right-button mouse-up.
        /// AddToolStripMenuItem and AddDerivedToolStripMenuItem then append tools to whichever
        /// instance was last looked up.
        /// </summary>
        protected PopupMenuTool contextMenu;
        /// <summary>
        /// Records the answer to the last RunJobNow prompt: true after Yes, false after No. It
        /// stays true even if the queued run later fails.
        /// </summary>
        protected bool _dialogResult;
        /// <summary>
        /// Accumulates results across GetJobTemplates calls. It only ever grows by appending, and
        /// callers receive this same list instance.
        /// </summary>
        private List<JobTemplateDTO> _templates;
        
        // Used to track last time there was a template search and 
        // the posibility that there might be new templates
        private DateTime _lastTemplateSearch;
        /// <summary>
        /// Exposed through ActivityType and starts as NotDefined.
        /// </summary>
        protected ActivityTypes _activityType = ActivityTypes.NotDefined;

        #endregion Fields

        #region Events

        /// <summary>
        /// Published at work-item scope. The provider wrappers in this class raise it with the
        /// caught exception and then return null, and they do nothing else when no one subscribes.
        /// </summary>
        [EventPublication("local://ErrorRaised", PublicationScope.WorkItem)]
        public event EventHandler<ErrorRaisedEventArgs> ErrorRaised;

        /// <summary>
        /// Raised by both OnChangeView overloads, and only when there is at least one subscriber.
        /// </summary>
        [EventPublication("local://ChangeView", PublicationScope.Global)]
        public event EventHandler<MyJobsChangeViewEventArgs> ChangeView;

        /// <summary>
        /// Raised by OnGotoInventoryView, which first switches the group bar to the inventory
        /// module.
        /// </summary>
        [EventPublication("Global::ixleVan//GotoInventoryView", PublicationScope.Global)]
        public event EventHandler<SavePointGuidEventArgs> GotoInventoryView;

        /// <summary>
        /// Raised by OnGotoRepositoryView with the save point id of the selected recent task.
        /// </summary>
        [EventPublication("Global::ixleVan//GotoRepositoryView", PublicationScope.Global)]
        public event EventHandler<SavePointGuidEventArgs> GotoRepositoryView;

        #endregion Events

        #region Properties

        protected bool IsCurrent { get; set; }

        /// <summary>
        /// Its null state decides how Dispose behaves. ContextMenuStripClick also looks up the Edit
        /// and Failover commands in its Commands.
        /// </summary>
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        /// <summary>
        /// Used for the virtual machine, host and inventory-node lookups in the replication summary
        /// methods, and handed to VaTransportFailoverSummary.
        /// </summary>
        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            get { return _inventoryService; }
            set { _inventoryService = value; }
        }

        /// <summary>
        /// Every template, job, log and running-state query in this class goes through this
        /// service.
        /// </summary>
        [ServiceDependency]
        public IJobProvider JobService
        {
            get { return _jobService; }
            set { _jobService = value; }
        }

        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            get { return _connectionService; }
            set { _connectionService = value; }
        }

        /// <summary>
        /// Backs _repositoryProvider, which RepositoryAndSavepointExist reads directly.
        /// </summary>
        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            get { return _repositoryProvider; }
            set { _repositoryProvider = value; }
        }

        [ServiceDependency]
        public IVirtualApplianceProvider VaService
        {
            get { return _vaService; }
            set { _vaService = value; }
        }

        /// <summary>
        /// SetNavigationNode looks up the job-view module in the RootWorkItem Items of this work
        /// item.
        /// </summary>
        [ServiceDependency]
        public WorkItem PresenterBaseWorkitem { get; set; }

        public ControlledWorkItem<ModuleController> ModuleController
        {
            get { return _workItemController; }
        }

        /// <summary>
        /// Every mouse and menu handler reaches the grid through this property, so a null _view
        /// makes them throw.
        /// </summary>
        UltraGrid GridDisplayActivity
        {
            get { return _view.UltraGrid; }
        }

        /// <summary>
        /// Not cached: each read calls the job service again, and the value is null if that call
        /// failed.
        /// </summary>
        public List<JobTemplateDTO> UpcomingActivityJobTemplateListing
        {
            get { return GetJobTemplateListings(); }
        }

        internal ActivityTypes ActivityType
        {
            get { return _activityType; }
        }

        internal JobSearchTemplateType CurrentSearchType
        {
            get { return _currentSearchType; }
        }

        /// <summary>
        /// SelectGridRowInView reads another presenter's grid through this property.
        /// </summary>
        internal IMyJobsView View
        {
            get { return _view; }
            set { _view = value; }
        }

        internal JobTemplateDTO SelectedJobTemplateDTO
        {
            get
            {
                return _selectedTemplate;
            }
        }

        #endregion Properties
        /// <summary>
        /// Reuses one search DTO for up to four searches that cover the combinations of IsCurrent
        /// and IsDeleted, appending each result to _templates. The first search depends on the
        /// cache. If the cache is null or empty, current and non-deleted templates are fetched
        /// without a date. Otherwise only templates created after the newest cached one are
        /// fetched. On any exception, ErrorRaised is raised and the method returns null.
        /// </summary>
        protected List<JobTemplateDTO> GetJobTemplates()
        {
            try
            {
                JobSearchTemplateDTO jobSearchTemplateDTO = new JobSearchTemplateDTO(Guid.NewGuid())
                    {
                        IsCurrent = true, 
                        IsDeleted = false
                    };
                // MarkChanged follows every change to the flags before each search. Keep that
                // order if you add another search.
                jobSearchTemplateDTO.MarkChanged();

                // Everytime we're asked to load the grid or we notice the _templates field is empty 
                // check the _lastTemplateSearch value.
                if ((_templates == null ) || (_templates.Count == 0))
                {
                    _templates = JobService.TemplateSearch(jobSearchTemplateDTO);
                }
                else
                {
                    // After the initial search, ensure we know what the latest template is,
                    // then perform a search with that value as the FromDate for the new search.
                    _lastTemplateSearch = _templates.Max(each => each.CreatedDate);
                    // The branch guarantees a non-empty list, so Max cannot fail here. Example: if
                    // the newest cached CreatedDate is 10:00:00.000, FromDate becomes
                    // 10:00:00.001, and that template is not fetched again.
                    jobSearchTemplateDTO.FromDate = _lastTemplateSearch.AddMilliseconds(1);
                    _templates.AddRange(JobService.TemplateSearch(jobSearchTemplateDTO));
                }

                // FromDate is never reset. After the cache has entries, the three searches below
                // are also limited to templates created after that date. On the first call
                // FromDate is never assigned.
                jobSearchTemplateDTO.IsCurrent = false;
                jobSearchTemplateDTO.IsDeleted = false;
                jobSearchTemplateDTO.MarkChanged();
                // If the first search returned null, _templates is null here and this call throws.
                // That exception is caught below and reported through ErrorRaised.
                _templates.AddRange(JobService.TemplateSearch(jobSearchTemplateDTO));

                jobSearchTemplateDTO.IsDeleted = true;
                jobSearchTemplateDTO.IsCurrent = false;
                jobSearchTemplateDTO.MarkChanged();
                _templates.AddRange(JobService.TemplateSearch(jobSearchTemplateDTO));

                jobSearchTemplateDTO.IsDeleted = true;
                jobSearchTemplateDTO.IsCurrent = true;
                jobSearchTemplateDTO.MarkChanged();
                _templates.AddRange(JobService.TemplateSearch(jobSearchTemplateDTO));

                // Returns the cache itself, so any change the caller makes to the list also
                // changes later results.
                return _templates;
            }
            catch (Exception exc)
            {
                if (ErrorRaised != null)
                    ErrorRaised(this, new ErrorRaisedEventArgs(exc));
            }

            return null;
        }

        /// <summary>
        /// GetJobType calls this to fetch the template fresh. An exception is reported through
        /// ErrorRaised and the method returns null.
        /// </summary>
        public JobTemplateDTO GetJobTemplate(Guid key, JobTypes jobType)
        {
            try
            {
                return JobService.GetJobTemplateById(key, jobType);
            }
            catch (Exception exc)
            {
                if (ErrorRaised != null)
                    ErrorRaised(this, new ErrorRaisedEventArgs(exc));
            }
            
            return null;
        }

        public List<JobDTO> CurrentActivityJobListing()
        {
            try
            {
                return JobService.GetJobListings();
            }
            catch (Exception exc)
            {
                if (ErrorRaised != null)
                    ErrorRaised(this, new ErrorRaisedEventArgs(exc));
            }

            return null;
        }

        /// <summary>
        /// Maps the activity type to a task-status filter for GetRecentJobs over the given window.
        /// Example: Failed, FailedTasks and Exceptions all query Failed; RecentJobs queries
        /// Unknown; Completed and SuccessfulTasks query Success. Any other type, such as Upcoming,
        /// matches no case and returns null without calling the service.
        /// </summary>
        public List<JobDTO> RecentActivityJobListing(DateTime _startTime, DateTime _endTime, ActivityTypes activityType)
        {
            try
            {
                switch (activityType)
                {
                    case ActivityTypes.RecentJobs:
                        return JobService.GetRecentJobs(_startTime, _endTime, TaskStatusTypes.Unknown);
                    case ActivityTypes.Failed:
                    case ActivityTypes.FailedTasks: // the Recent Jobs' task lists (navigation's names)
                        return JobService.GetRecentJobs(_startTime, _endTime, TaskStatusTypes.Failed);
                    case ActivityTypes.CompletedWithErrors:
                        return JobService.GetRecentJobs(_startTime, _endTime, TaskStatusTypes.Warning);
                    case ActivityTypes.Completed:
                    case ActivityTypes.SuccessfulTasks:
                        return JobService.GetRecentJobs(_startTime, _endTime, TaskStatusTypes.Success);
                    case ActivityTypes.Exceptions:
                        return JobService.GetRecentJobs(_startTime, _endTime, TaskStatusTypes.Failed);
                    case ActivityTypes.AbortedTasks:
                        return JobService.GetRecentJobs(_startTime, _endTime, TaskStatusTypes.Aborted);
                    case ActivityTypes.CanceledTasks:
                        return JobService.GetRecentJobs(_startTime, _endTime, TaskStatusTypes.Canceled);
                }
            }
            catch (Exception exc)
            {
                if (ErrorRaised != null)
                    ErrorRaised(this, new ErrorRaisedEventArgs(exc));
            }

            return null;
        }

        /// <summary>
        /// Empty hook for subclasses.
        /// </summary>
        public virtual void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
        {
            
        }

        /// <summary>
        /// Virtual, so subclasses can change how a plain activity type becomes a ChangeView event.
        /// </summary>
        internal virtual void OnChangeView(ActivityTypes activityType)
        {
            if(ChangeView != null)
                ChangeView(this, new MyJobsChangeViewEventArgs(activityType));
        }

        /// <summary>
        /// Passes the caller's arguments on unchanged, so any search object they carry reaches the
        /// subscribers.
        /// </summary>
        internal void OnChangeView(MyJobsChangeViewEventArgs e)
        {
            if(ChangeView != null)
                ChangeView(this, e);
        }
        #region Private Methods

        /// <summary>
        /// Backs UpcomingActivityJobTemplateListing and uses the same ErrorRaised-and-null pattern
        /// as the other wrappers.
        /// </summary>
        private List<JobTemplateDTO> GetJobTemplateListings()
        {
            try
            {
                return JobService.GetJobTemplateListings();
            }
            catch (Exception exc)
            {
                if (ErrorRaised != null)
                    ErrorRaised(this, new ErrorRaisedEventArgs(exc));
            }

            return null;
        }

        #endregion Private Methods

        /// <summary>
        /// Runs only when there is a subscriber. The inventory group bar button is selected before
        /// the event is raised, which requires _workItemController to be set.
        /// </summary>
        private void OnGotoInventoryView(SavePointGuidEventArgs eventArgs)
        {
            if (GotoInventoryView != null)
            {
                _workItemController.Controller.SelectGroupBarButton(ModuleNames.INVENTORY_MODULE, ixleVanCommonStrings.MyInventory);
                GotoInventoryView(this, eventArgs);
            }
        }

        private void OnGotoRepositoryView(SavePointGuidEventArgs eventArgs)
        {
            if (GotoRepositoryView != null)
            {
                GotoRepositoryView(this, eventArgs);
            }
        }

        /// <summary>
        /// Shows a confirmation prompt on the calling thread. On Yes, the run is queued on a
        /// thread-pool thread and the method returns without waiting. An empty template id skips
        /// the prompt entirely. The No branch returns before LeaveMethod is logged.
        /// </summary>
        internal void RunJobNow(Guid templateId)
        {
            Logger.Get().EnterMethod("MyJobsPresenterBase.RunJobNow");
            if (templateId != Guid.Empty)
            {
                DialogResult runJobResult = MessageBox.Show(
                    ixleVanCommonStrings.ConfirmRunJobMessage,
                    ixleVanCommonStrings.ConfirmRunJob,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (runJobResult == DialogResult.Yes)
                {
                    _dialogResult = true;
                    // On the background thread, RunJobTemplateNow runs first and then
                    // InitializeCount. Failures are only logged; they are not reported through
                    // ErrorRaised.
                    ThreadPool.QueueUserWorkItem(delegate {
                        try
                        {
                            Logger.Get().WriteDebug(string.Format("Calling RunJobTemplateNow on templateID {0}.", templateId));
                                                JobService.RunJobTemplateNow(new[] { templateId });
                                                JobService.InitializeCount();
                        }
                        catch (Exception exc)
                        {
                            Logger.Get().WriteError("RunJobTemplateNow failed {0}", exc.Message);
                            Logger.Get().WriteError(exc);
                        }
                    });
                }
                else if (runJobResult == DialogResult.No)
                {
                    _dialogResult = false;
                    return;
                }
            }
            Logger.Get().LeaveMethod("MyJobsPresenterBase.RunJobNow");
        }


        /// <summary>
        /// Empty change-notification hooks follow; subclasses override the ones they need.
        /// </summary>
        internal virtual void MyJobsJobTemplateChanged(object sender, JobTemplateEventArgs e)
        {

        }

        internal virtual void MyJobsJobTaskChanged(object sender, JobTaskChangedEventArgs e)
        {

        }

        internal virtual void MyJobsJobChanged(object sender, JobChangedEventArgs e)
        {
            
        }

        internal virtual void MyJobsJobViewSummaryCountChanged(object sender, JobViewSummaryEventArgs e)
        {

        }

        internal virtual void MyJobsJobDataPurged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty hook for subclass toolbar setup.
        /// </summary>
        internal virtual void InitToolBarButtons()
        {
        }

        /// <summary>
        /// SelectGridRowInView calls this on a target presenter whose grid has no rows, so an
        /// override should fill the grid.
        /// </summary>
        internal virtual void SetDataSource()
        {
            
        }

        /// <summary>
        /// Returns the job log or the task log for a BindingListItemBase row, chosen by
        /// BindingListType. A task still in the queue gets a localized message and no service call
        /// is made. Any other object returns an empty string. Exceptions are logged, and the method
        /// returns whatever was assigned before the failure.
        /// </summary>
        public string ReadLog(object listItem)
        {
            String log = String.Empty;
            try
            {
                if (listItem is BindingListItemBase)
                {
                    BindingListItemBase listItemBase =
                        listItem as BindingListItemBase;
                    switch (listItemBase.BindingListType)
                    {
                        case BindingListType.Job:
                            log = JobService.ReadUserJobLog(listItemBase.JobId, listItemBase.JobType);
                            break;
                        case BindingListType.Task:
                            log = listItemBase.JobTaskDTO.Status.State == TaskStateTypes.InQueue
                                      ? ixleVanCommonStrings.TaskInQueueMessage
                                      : JobService.ReadUserTaskLog(listItemBase.JobTaskId, listItemBase.JobType);
                            break;
                    }
                    // Removes a leading U+FEFF byte order mark character. If the service returned
                    // null, Length throws here; the catch logs it and the method returns null.
                    if (log.Length > 0 && Convert.ToInt32(log[0]) == 0xFEFF)
                        log = log.Substring(1);
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("The following error occurred retreiving the log/r/n{0}", e.Message);
                Logger.Get().WriteError(e);
            }
            return log;
        }
        /// <summary>
        /// Passes whether a work item is attached as the disposing flag. With no work item,
        /// Dispose(false) only marks the object as disposed.
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(_workItem != null);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The removal runs at most once. _disposedValue is set even when disposing is false, so
        /// every later call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposedValue)
            {
                if (disposing)
                {
                    if (_workItem != null)
                    {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(_view);
                    }
                }
            }
            this._disposedValue = true;
        }
        /// <summary>
        /// Resolves the source host from the source virtual machine's parent when the machine's
        /// uuid is given and the machine is found, and otherwise from SourceConnectionId. The
        /// target host comes from TargetHostConnectionId. Empty names are then filled in, and the
        /// virtual appliance check runs last. A null DTO returns at once.
        /// </summary>
        public void SetReplicationSummaryDetail(ReplicationJobTemplateDTO replicationjobTemplateDto)
        {
            if (replicationjobTemplateDto == null)
                return;

            VirtualMachineNodeDTO sourceVirtualMachine =
                !String.IsNullOrEmpty(replicationjobTemplateDto.SourceVirtualMachineUuid)
                    ? InventoryService.GetVirtualMachineByUuid(
                        replicationjobTemplateDto.SourceVirtualMachineUuid)
                    : null;

            HostSystemNodeDTO sourceHost = sourceVirtualMachine != null
                                               ? sourceVirtualMachine.ParentHostSystemNodeDTO
                                               : GetHostDto(replicationjobTemplateDto.SourceConnectionId);
            HostSystemNodeDTO targetHost = GetHostDto(replicationjobTemplateDto.TargetHostConnectionId);


            SetSourceTargetAndDatastoreSummary(replicationjobTemplateDto, sourceHost, targetHost);
            VaTransportFailoverSummary.CheckVirtualAppliance(replicationjobTemplateDto, sourceHost, targetHost,
                                                             VaService, InventoryService);
        }

        /// <summary>
        /// An empty id returns null without calling the inventory service.
        /// </summary>
        public HostSystemNodeDTO GetHostDto(Guid replicationjobTemplateDtoHostId)
        {
            if (replicationjobTemplateDtoHostId == Guid.Empty)
                return null;
          
            return InventoryService.GetHostSystemNodeByHostConnectionId(replicationjobTemplateDtoHostId);
        }

        /// <summary>
        /// A fallback used only when TargetHostName is empty. It finds the inventory node by MoRef
        /// id, then the host by that MoRef id plus the node's connection name. It returns null if
        /// the name is already set or no node is found.
        /// </summary>
        private HostSystemNodeDTO GetTargetHost(ReplicationJobTemplateDTO replicationJobTemplateDto)
        {
            HostSystemNodeDTO targetHost = null;
            if (string.IsNullOrEmpty(replicationJobTemplateDto.TargetHostName))
            {
                InventoryNodeDTO node =
                    InventoryService.FindNodeInInventory(replicationJobTemplateDto.TargetHostMoRefId);
                if (node != null)
                {
                    targetHost = InventoryService.
                        FindHostByMoRefIdAndConnectionName(replicationJobTemplateDto.TargetHostMoRefId,
                                                           node.ConnectionName);
                }
            }
            return targetHost;
        }

        /// <summary>
        /// Fills only fields that are empty, so values already on the DTO win. Example:
        /// SourceHostName is empty and sourceHost is null, so the name becomes the localized NA
        /// string. Note that the early return on an existing datastore name skips the final NA
        /// fallbacks.
        /// </summary>
        public void SetSourceTargetAndDatastoreSummary(ReplicationJobTemplateDTO replicationJobTemplateDto,
                                                       HostSystemNodeDTO sourceHost,
                                                       HostSystemNodeDTO targetHost)
        {
            if (string.IsNullOrEmpty(replicationJobTemplateDto.SourceHostName))
            {
                replicationJobTemplateDto.SourceHostName = sourceHost != null
                                                               ? sourceHost.Name
                                                               : ixleVanCommonStrings.NA;
            }
            if (string.IsNullOrEmpty(replicationJobTemplateDto.TargetHostName))
            {
                if (targetHost == null)
                {
                    // When the caller has no target host, the MoRef lookup is tried. Its result is
                    // also used for the datastore match below.
                    targetHost = GetTargetHost(replicationJobTemplateDto);
                }
                replicationJobTemplateDto.TargetHostName = targetHost != null
                                                               ? targetHost.Name
                                                               : ixleVanCommonStrings.NA;
            }

            if (!string.IsNullOrEmpty(replicationJobTemplateDto.PrimaryTargetDatastoreName))
                return;

            if (targetHost != null)
            {
                // Takes the first datastore whose UUID equals PrimaryTargetDatastoreUuid. If none
                // matches, the name stays empty and becomes NA below.
                foreach (DatastoreDTO datastore in targetHost.Datastores.Where(datastore => replicationJobTemplateDto.PrimaryTargetDatastoreUuid == datastore.UUID))
                {
                    replicationJobTemplateDto.PrimaryTargetDatastoreName = datastore.Name;
                    break;
                }
            }

            // Host names can still be empty here when a resolved host's Name was empty.
            if(string.IsNullOrEmpty(replicationJobTemplateDto.SourceHostName))
            {
                replicationJobTemplateDto.SourceHostName = ixleVanCommonStrings.NA;
            }
            if (string.IsNullOrEmpty(replicationJobTemplateDto.TargetHostName))
            {
                replicationJobTemplateDto.TargetHostName = ixleVanCommonStrings.NA;
            }
            if (string.IsNullOrEmpty(replicationJobTemplateDto.PrimaryTargetDatastoreName))
            {
                replicationJobTemplateDto.PrimaryTargetDatastoreName = ixleVanCommonStrings.NA;
            }
        }

        /// <summary>
        /// Works only on a right-click when at least one row is already selected; with no selection
        /// nothing happens, and mouse-up shows no menu either. With exactly one row selected, the
        /// active row is deselected first so the row under the pointer replaces it. With several
        /// rows selected, the row under the pointer is added to them.
        /// </summary>
        public void GridDisplayActivityMouseDown(System.Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && GridDisplayActivity.Selected.Rows.Count > 0)
            {
                if (GridDisplayActivity.Selected.Rows.Count == 1)
                    GridDisplayActivity.ActiveRow.Selected = false;

                // Select the row over which the mouse is positioned.
                UIElement element = GridDisplayActivity.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                // row is null when the point is not inside a row. Non-data rows, such as group-by
                // rows, are ignored.
                var row = element.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                if (row != null)
                {
                    if (row.IsDataRow)
                    {
                        row.Activate();
                        row.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the menu from the first selected row's list object. Tools are cleared first so
        /// items from the previous right-click don't carry over. Then come the base items for the
        /// view type, then the subclass items, and finally the popup is shown over the grid.
        /// Passing whether several rows are selected disables the items that apply to a single row.
        /// </summary>
        public void GridDisplayActivityMouseUp(System.Object sender,MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && GridDisplayActivity.Selected.Rows.Count > 0)
            {
                object listObject = GridDisplayActivity.Selected.Rows[0].ListObject;               
                UltraToolbarsManagerWorkspace workSpaceManager = MyJobsViewBase.GetUltraToolbarsManagerWorkspace();          
                // This key must match the one passed to ShowPopup below.
                contextMenu = workSpaceManager.Tools["ContextPopupMenu"] as PopupMenuTool;
                if (contextMenu != null)
                    contextMenu.Tools.Clear();

                GetToolStripMenuItems(listObject, GridDisplayActivity.Selected.Rows.Count > 1);
                AddDerivedToolStripMenuItem();

                workSpaceManager.ShowPopup("ContextPopupMenu", GridDisplayActivity);
            }
        }

        /// <summary>
        /// Dispatches on the clicked tool's key. The keys are the same strings used to add tools in
        /// GetToolStripMenuItems, so renaming one means changing both places. Only the first
        /// selected row is used. rowListObject is a real list item only for current job, recent job
        /// and upcoming template rows; otherwise it is a plain object, which yields an empty
        /// template version id.
        /// </summary>
        public void ContextMenuStripClick(object sender, EventArgs e)
        {
            if (GridDisplayActivity.Selected.Rows.Count > 0)
            {
                ToolEventArgs toolEventArgs = e as ToolEventArgs;
                UltraGridRow gridRow = GridDisplayActivity.Selected.Rows[0].ListObject as UltraGridRow;
                object rowListObject = GetSelectedRowListObject(GridDisplayActivity.Selected.Rows);
                Guid templateVersionId = GetRowListObjectsTemplateVersionId(rowListObject);
                // Keyed by the row's template version id and used only by Find Previous Jobs.
                var searchParms = new JobSearchTemplateDTO(templateVersionId);
                if (toolEventArgs != null)
                {
                    switch (toolEventArgs.Tool.Key)
                    {
                        // Acts only on upcoming template rows, and passes along that row's
                        // template DTO.
                        case "Goto Inventory View":
                        {
                            SavePointGuidEventArgs data = new SavePointGuidEventArgs(gridRow);
                            if (rowListObject is UpcomingTemplateListItem)
                            {
                                data.JobTemplateDTO = (rowListObject as UpcomingTemplateListItem).JobTemplateDTO;
                                OnGotoInventoryView(data);
                            }
                        } break;
                        // This body is repeated for the Disabled and On Demand cases. From a
                        // recent or current presenter, the target is
                        // GetRequestedPresenter(Scheduled), which matches items whose text
                        // contains UpcomingActivityPresenter. From an upcoming presenter,
                        // GetRequestedPresenter(Upcoming) matches CurrentActivityPresenter.
                        // SetNavigationNode runs with isSearchMode false, so the Completed
                        // arguments are ignored and the row's job type chooses the node.
                        case "Goto Scheduled Activity":
                            if (GetType() == typeof (RecentActivityPresenter) | GetType() == typeof(CurrentActivityPresenter))
                            {
                                object presenter = GetRequestedPresenter(ActivityTypes.Scheduled);
                                SetNavigationNode(rowListObject, false,
                                                  new MyJobsChangeViewEventArgs(ActivityTypes.Completed));
                                SelectGridRowInView(presenter as MyJobsPresenterBase, templateVersionId);
                            }                                       
                            else if (GetType() == typeof(UpcomingActivityPresenter))
                            {
                                object presenter = GetRequestedPresenter(ActivityTypes.Upcoming);
                                SetNavigationNode(rowListObject, false,
                                                  new MyJobsChangeViewEventArgs(ActivityTypes.Completed));
                                SelectGridRowInView(presenter as MyJobsPresenterBase, templateVersionId);
                            }
                            break;
                        case "Goto Disabled Activity":
                            if (GetType() == typeof(RecentActivityPresenter) | GetType() == typeof(CurrentActivityPresenter))
                            {
                                object presenter = GetRequestedPresenter(ActivityTypes.Scheduled);
                                SetNavigationNode(rowListObject, false,
                                                  new MyJobsChangeViewEventArgs(ActivityTypes.Completed));
                                SelectGridRowInView(presenter as MyJobsPresenterBase, templateVersionId);
                            } 
                            else if (GetType() == typeof(UpcomingActivityPresenter))
                            {
                                object presenter = GetRequestedPresenter(ActivityTypes.Upcoming);
                                SetNavigationNode(rowListObject, false,
                                                  new MyJobsChangeViewEventArgs(ActivityTypes.Completed));
                                SelectGridRowInView(presenter as MyJobsPresenterBase, templateVersionId);
                            }
                            break;
                        case "Goto On Demand Activity":
                            if (GetType() == typeof(RecentActivityPresenter) | GetType() == typeof(CurrentActivityPresenter))
                            {
                                object presenter = GetRequestedPresenter(ActivityTypes.Scheduled);
                                SetNavigationNode(rowListObject, false,
                                                  new MyJobsChangeViewEventArgs(ActivityTypes.Completed));
                                SelectGridRowInView(presenter as MyJobsPresenterBase, templateVersionId);
                            }
                            else if (GetType() == typeof(UpcomingActivityPresenter))
                            {
                                object presenter = GetRequestedPresenter(ActivityTypes.Upcoming);
                                SetNavigationNode(rowListObject, false,
                                                  new MyJobsChangeViewEventArgs(ActivityTypes.Completed));
                                SelectGridRowInView(presenter as MyJobsPresenterBase, templateVersionId);
                            }
                            break;
                        // Offered only from the upcoming presenter, whose target resolves to the
                        // current activity presenter.
                        case "Goto Current Activity":
                            if (GetType() == typeof(UpcomingActivityPresenter))
                            {
                                object presenter = GetRequestedPresenter(ActivityTypes.Upcoming);
                                SetNavigationNode(rowListObject, false,
                                                  new MyJobsChangeViewEventArgs(ActivityTypes.Completed));
                                SelectGridRowInView(presenter as MyJobsPresenterBase, templateVersionId);
                            }
                            break;
                        case "Goto Repository SavePoint":
                        {
                            // Reads the row's ListObject directly, because
                            // GetSelectedRowListObject never returns a RecentTasksListItem. Both
                            // backup and restore tasks raise the event with the task row as the
                            // list object and its save point id converted through its string form.
                            RecentTasksListItem recentTask = GridDisplayActivity.Selected.Rows[0].ListObject as RecentTasksListItem;
                            if (recentTask != null)
                            {
                                Guid savepointGuid = new Guid();
                                if (recentTask.JobTaskDTO is BackupJobTaskDTO)
                                {
                                    var backupTask = recentTask.JobTaskDTO as BackupJobTaskDTO;
                                    if (backupTask != null)
                                        savepointGuid = new Guid(backupTask.SavePointId.ToString());

                                    OnGotoRepositoryView(new SavePointGuidEventArgs(gridRow) { ListObject = recentTask, SavePointId = savepointGuid});
                                }
                                else if (recentTask.JobTaskDTO is RestoreJobTaskDTO)
                                {
                                    var restoreTask = recentTask.JobTaskDTO as RestoreJobTaskDTO;
                                    savepointGuid = new Guid(restoreTask.SavePointId.ToString());
                                    OnGotoRepositoryView(new SavePointGuidEventArgs(gridRow) { ListObject = recentTask, SavePointId = savepointGuid });
                                }
                            }
                        } break;
                        // LoadSearchParams fills the template id and status, then passes these
                        // arguments to SetNavigationNode in search mode. The navigation view
                        // therefore sees the search object before it is cleared on the next lines.
                        case "Find Previous Jobs":
                            var args = new MyJobsChangeViewEventArgs(ActivityTypes.LaunchSearch){JobViewSearchObj = searchParms};
                            LoadSearchParams(rowListObject, args);
                            if (args.JobViewSearchObj != null)
                                args.JobViewSearchObj = null;
                            break;
                        // Navigation is updated first, and the run starts only if the template is
                        // not already running. The Run item is added only to the menu built for
                        // UpcomingActivityView.
                        case "Run":
                            SetNavigationNode(rowListObject, false, new MyJobsChangeViewEventArgs(ActivityTypes.Completed));
                            if (rowListObject != null && Equals(JobIsRunning(rowListObject), false))
                                RunJobNow((rowListObject as UpcomingTemplateListItem).JobTemplateDTO.ID);
                            break;
                        case "Edit":
                            // A command missing from WorkItem.Commands is skipped without error.
                            Command editJobTemplate = WorkItem.Commands["myjobs.EditJobTemplate"];
                            if (editJobTemplate != null)
                                editJobTemplate.Execute();
                            break;
                        case "Failover":
                            Command failoverJobTemplate = WorkItem.Commands["myjobs.FailoverJobTemplate"];
                            if (failoverJobTemplate != null)
                                failoverJobTemplate.Execute();
                            break;
                        case "Failback":
                            // Executes the same myjobs.FailoverJobTemplate command that the
                            // Failover case uses.
                            Command failbackJobTemplate = WorkItem.Commands["myjobs.FailoverJobTemplate"];
                            if (failbackJobTemplate != null)
                                failbackJobTemplate.Execute();
                            break;
                        case "Test Failover":
                            Command testFailoverJobTemplate = WorkItem.Commands["myjobs.TestFailoverJobTemplate"];
                            if (testFailoverJobTemplate != null)
                                testFailoverJobTemplate.Execute();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Matches rows by current template version rather than by stored version. Example: the
        /// target id resolves to current version v3, and a row holding v1 that also resolves to v3
        /// is selected. Rows before the match are deselected and later rows are left as they were.
        /// Each examined row costs one service call. An empty grid is filled first through
        /// SetDataSource.
        /// </summary>
        private void SelectGridRowInView(MyJobsPresenterBase presenter, Guid templateVersionId)
        {
            if(presenter == null)
                return;
                    
            UltraGrid grid = presenter.View.UltraGrid;
            if (grid.Rows.Count == 0)  // incase an attempt is made to reselect the currently running/searching page.
                presenter.SetDataSource();

            Guid currentTemplateId = JobService.GetCurrentTemplateVersionId(templateVersionId);
            foreach (UltraGridRow row in grid.Rows)
            {
                Guid rowlistObjectTemplateId = GetRowListObjectsTemplateVersionId(row.ListObject);
                Guid currentRowTemplateId = JobService.GetCurrentTemplateVersionId(rowlistObjectTemplateId);
                if (currentRowTemplateId == currentTemplateId)
                {
                    row.Selected = true;
                    row.Activate();
                    break;
                }
                row.Selected = false;
            }
        }

        /// <summary>
        /// Classifies a row by the state of its template. Upcoming template rows return Upcoming.
        /// For other BindingListItemBase rows the template is fetched again: a disabled template
        /// gives Disabled, an enabled one with no recurrence schedule gives OnDemand, and the rest
        /// give Scheduled. Null, CurrentTasksListItem, a missing template or any other type gives
        /// NotDefined.
        /// </summary>
        public ActivityTypes GetJobType(object gridRowListObject)
        {
            if (gridRowListObject == null || gridRowListObject is CurrentTasksListItem)
                return ActivityTypes.NotDefined;

            // The following is based on the current page the row is selected on, NOT the ActivityType selected for the row
            // The row selected ActivityType is required for the GotoScehduleActivity etc. selections in the context menu
            if (gridRowListObject is BindingListItemBase)
            {
                if (gridRowListObject is UpcomingTemplateListItem)
                    return ActivityTypes.Upcoming;

                if ((gridRowListObject as BindingListItemBase).JobTemplateDTO == null)
                    return ActivityTypes.NotDefined;
                JobTemplateDTO jobTemplate = GetJobTemplate((gridRowListObject as BindingListItemBase).JobTemplateId,
                                                            (gridRowListObject as BindingListItemBase).JobTemplateDTO.Type);
                if (jobTemplate == null)
                    return ActivityTypes.NotDefined;
                if (jobTemplate.IsEnabled)
                {
                    return jobTemplate.RecurrenceSchedule == null
                               ? ActivityTypes.OnDemand
                               : ActivityTypes.Scheduled;
                }
                else
                {
                    return ActivityTypes.Disabled;
                }
            }

            return ActivityTypes.NotDefined;
        }

        /// <summary>
        /// Returns a new plain object, never null, when nothing is selected or the row's type is
        /// not one of the three listed. Because the checks are on exact type, subclasses of those
        /// items are not returned.
        /// </summary>
        internal static object GetSelectedRowListObject(SelectedRowsCollection rowsCollection)
        {
            var rowListObject = new object();
            if (rowsCollection.Count > 0)
            {
                UltraGridRow gridRow = rowsCollection[0];
                if (gridRow.ListObject.GetType() == typeof (CurrentJobListItem))
                    rowListObject = gridRow.ListObject;
                else if (gridRow.ListObject.GetType() == typeof (RecentJobListItem))
                    rowListObject = gridRow.ListObject;
                else if (gridRow.ListObject.GetType() == typeof (UpcomingTemplateListItem))
                    rowListObject = gridRow.ListObject;
            }

            return rowListObject;
        }

        /// <summary>
        /// Current job rows take the version from their JobDTO, while upcoming and recent rows take
        /// it from their JobTemplateDTO. A null or any other type yields Guid.Empty.
        /// </summary>
        internal static Guid GetRowListObjectsTemplateVersionId(object rowListObject)
        {
            var id = new Guid();
            if (rowListObject != null)
            {
                if (rowListObject is CurrentJobListItem)
                    id = ((CurrentJobListItem) rowListObject).JobDTO.TemplateVersionID;
                else if(rowListObject is UpcomingTemplateListItem)
                    id = ((UpcomingTemplateListItem) rowListObject).JobTemplateDTO.TemplateVersionId;
                else if (rowListObject is RecentJobListItem)
                    id = ((RecentJobListItem) rowListObject).JobTemplateDTO.TemplateVersionId;
            }
            return id;
        }

        /// <summary>
        /// For upcoming template and current job rows, this sets the template id and an Unknown job
        /// status on the caller's search object. Other row types leave that object as it was.
        /// SetNavigationNode is called in search mode in every case.
        /// </summary>
        private void LoadSearchParams(object listObject, MyJobsChangeViewEventArgs eventArgs)
        {
            if (listObject is UpcomingTemplateListItem)
            {
                var templateListItem = (UpcomingTemplateListItem)listObject;
                eventArgs.JobViewSearchObj.TemplateId = templateListItem.JobTemplateDTO.ID;
                eventArgs.JobViewSearchObj.JobStatusType = JobStatusTypes.Unknown;
            }
            else if (listObject is CurrentJobListItem)
            {
                var templateListItem = (CurrentJobListItem)listObject;
                eventArgs.JobViewSearchObj.TemplateId = templateListItem.JobTemplateDTO.ID;
                eventArgs.JobViewSearchObj.JobStatusType = JobStatusTypes.Unknown;
            }
            SetNavigationNode(listObject, true, eventArgs);
        }

        /// <summary>
        /// Dispatches on the view class's simple name, so views with any other name add no base
        /// items. Items are added with an enabled flag, which greys them out rather than hiding
        /// them.
        /// </summary>
        protected void GetToolStripMenuItems(object listObject, bool multipleRowsSelected)
        {
            Type viewType = _view.GetType();
            switch (viewType.Name)
            {
                case "CurrentActivityView":
                    {
                        // On the current view, both items are disabled for task rows.
                        AddToolStripMenuItem(GetScheduledActivityType(listObject), !(listObject is CurrentTasksListItem));
                        AddToolStripMenuItem("Find Previous Jobs", !(listObject is CurrentTasksListItem));

                        break;
                    }
                case "RecentActivityView":
                    {
						//Do not include Restore tasks which are the result of an incr. backup.
                        bool savePointExists = false;
                        // Despite its name, this holds any recent task row. The save point check
                        // runs for backup tasks that have a save point id and for restore tasks.
                        var restoreTask = listObject as RecentTasksListItem;
                        if (restoreTask != null && restoreTask.JobTaskDTO != null)
                        {
                            if (restoreTask.JobTaskDTO is BackupJobTaskDTO)
                            {
                                var backupTask = restoreTask.JobTaskDTO as BackupJobTaskDTO;
                                if (backupTask.SavePointId != null)
                                    savePointExists = RepositoryAndSavepointExist(backupTask.SavePointId.Value);
                            }
                            else if (restoreTask.JobTaskDTO is RestoreJobTaskDTO)
                            {
                                var restTask = restoreTask.JobTaskDTO as RestoreJobTaskDTO;
                                savePointExists = RepositoryAndSavepointExist(restTask.SavePointId);
                            }
                        }

                        // Example: a successful Verify task whose save point still exists is still
                        // disabled, because Verify tasks are excluded.
                        bool savePointIsApplicable = listObject is RecentTasksListItem &&
                                                     (listObject as RecentTasksListItem).JobTaskDTO.Status.Status ==
                                                     TaskStatusTypes.Success &&
                                                     (listObject as RecentTasksListItem).JobTaskDTO.TaskType !=
                                                     TaskTypes.Verify &&
                                                     savePointExists;

                        // Restore tasks sometime share the Job Id with the original backup job, hence there is no linkage to the right template,
                        // detect this condition and make sure we don't create a context menu to take us to the "root job"
                        UltraGridRow parentRow = null;
                        if (listObject is RecentTasksListItem)
                        {
                            // A task row takes its go-to target from its parent job row.
                            parentRow = GridDisplayActivity.Selected.Rows[0].ParentRow;
                            // A row whose Source begins with "Manifest:" always gets the
                            // repository item disabled.
                            if ((listObject as RecentTasksListItem).Source.StartsWith("Manifest:"))
                                savePointIsApplicable = false;
                        }

                        AddToolStripMenuItem("Goto Repository SavePoint", savePointIsApplicable);

                        // For task rows, the go-to item is added but disabled, because the object
                        // is not a RecentJobListItem. For job rows it is enabled only when the
                        // template exists and is not deleted; otherwise no item is added.
                        if (parentRow != null)
                        {
                            AddToolStripMenuItem(GetScheduledActivityType(parentRow.ListObject),
                                                 listObject is RecentJobListItem);
                        }
                        else if ((listObject as RecentJobListItem).JobTemplateDTO != null && !(listObject as RecentJobListItem).JobTemplateDTO.IsDeleted)
                        {
                            AddToolStripMenuItem(GetScheduledActivityType(listObject), listObject is RecentJobListItem);
                        }
  
                        break;
                    }
                case "UpcomingActivityView":
                    {
                        // On the upcoming view, selecting several rows disables every item added
                        // here.
                        AddToolStripMenuItem("Goto Inventory View",
                                             listObject is UpcomingTemplateListItem && !multipleRowsSelected);
                        AddToolStripMenuItem("Find Previous Jobs", !multipleRowsSelected);

                        AddToolStripMenuItem("Goto Current Activity", JobIsRunning(listObject) && !multipleRowsSelected);
                        AddToolStripMenuItem("Run",
                                             !JobIsRunning(listObject) &&
                                             (listObject as UpcomingTemplateListItem).JobTemplateDTO.IsEnabled &&
                                             !multipleRowsSelected);
                        AddToolStripMenuItem("Edit", !multipleRowsSelected);
                        var replListObject = listObject as UpcomingTemplateListItem;
                        if (replListObject != null)
                        {
                            // Failover is offered only for enabled Replication templates that are
                            // not running.
                            bool enableReplicationFailover = !JobIsRunning(listObject) &&
                                                             replListObject.JobTemplateDTO.IsEnabled &&
                                                             replListObject.Type == JobTypes.Replication;
                            bool failedOver = replListObject.JobTemplateDTO is ReplicationJobTemplateDTO &&
                                              ((ReplicationJobTemplateDTO) replListObject.JobTemplateDTO).IsFailedOver;

                            // Example: an enabled replication template with IsFailedOver true, not
                            // running and selected alone shows an enabled Failback item.
                            AddToolStripMenuItem(failedOver ? "Failback" : "Failover",
                                enableReplicationFailover && !multipleRowsSelected);

                            AddToolStripMenuItem("Test Failover",
                                                 enableReplicationFailover &&
                                                 !multipleRowsSelected);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Returns false when the save point is marked deleted, or when its repository is missing
        /// or deleted. This takes two repository calls.
        /// </summary>
        private bool RepositoryAndSavepointExist(Guid savepointId)
        {
            // To determine if the savepoint and repository still exist
            SavePointDTO savepoint = _repositoryProvider.GetSavePoint(savepointId);
            if (savepoint.IsDeleted)
                return false;

            RepositoryDTO repository = _repositoryProvider.GetRepositoryBySavePointId(savepointId);
            return repository != null && !repository.IsDeleted;
        }

        /// <summary>
        /// Turns GetJobType into a menu key. NotDefined and Upcoming fall through to the Scheduled
        /// key.
        /// </summary>
        private String GetScheduledActivityType(object listObject)
        {
            ActivityTypes actType = GetJobType(listObject);
            switch (actType)
            {
                case ActivityTypes.OnDemand:
                    return "Goto On Demand Activity";
                case ActivityTypes.Disabled:
                    return "Goto Disabled Activity";
                case ActivityTypes.Scheduled:
                    return "Goto Scheduled Activity";
                default:
                    return  "Goto Scheduled Activity";
            }
        }

        /// <summary>
        /// Returns false for null or non-BindingListItemBase objects without calling the service.
        /// </summary>
        internal bool JobIsRunning(object listObject)
        {
            var listObjectBase = listObject as BindingListItemBase;
            return listObjectBase != null && JobService.JobIsRunning(listObjectBase.TemplateId);
        }

        /// <summary>
        /// Adds only tools that exist in the workspace and are not already in the menu. Unlike
        /// AddToolStripMenuItem, it neither attaches ContextMenuStripClick nor changes Enabled.
        /// </summary>
        private void AddDerivedToolStripMenuItem()
        {
            List<ButtonTool> derivedTools = GetDerivedToolStripMenuItems();
            foreach (var tool in derivedTools)
            {
                var tltTool = _view.UltraToolbarsManagerWorkspace.Tools[tool.Key];
                if(contextMenu != null && !contextMenu.Tools.Contains(tool.Key) && _view.UltraToolbarsManagerWorkspace.Tools.Contains(tltTool))
                    contextMenu.Tools.Add(_view.UltraToolbarsManagerWorkspace.Tools[tltTool.Key]);
            }
        }

        /// <summary>
        /// Adds the item without starting a new group.
        /// </summary>
        private void AddToolStripMenuItem(string menuItemText, bool enabled)
        {
            AddToolStripMenuItem(menuItemText, enabled, false);
        }

        /// <summary>
        /// Skips tools missing from the workspace and tools already in the menu, so a key added
        /// twice keeps its first enabled state. The handler is removed before it is added, so
        /// repeated menu builds leave one ContextMenuStripClick subscription per tool. Enabled is
        /// set on SharedProps, which the tool's instances share; IsFirstInGroup is set on this
        /// menu's instance only.
        /// </summary>
        private void AddToolStripMenuItem(string menuItemText, bool enabled, bool isFirstInGroup)
        {
            ToolBase tool = _view.UltraToolbarsManagerWorkspace.Tools[menuItemText];
            if (tool != null && !contextMenu.Tools.Contains(tool))
            {
                tool.SharedProps.Enabled = enabled;
                tool.ToolClick -= new ToolClickEventHandler(ContextMenuStripClick);
                tool.ToolClick += new ToolClickEventHandler(ContextMenuStripClick);

                contextMenu.Tools.Add(_view.UltraToolbarsManagerWorkspace.Tools[tool.Key]);
                contextMenu.Tools[tool.Key].InstanceProps.IsFirstInGroup = isFirstInGroup;
            }
        }

        /// <summary>
        /// Does anything only when the job-view module is found among the root work item's Items.
        /// In search mode the navigation view receives the event arguments; otherwise it receives
        /// the row's job type. The navigation view itself is looked up through ModuleController.
        /// </summary>
        protected void SetNavigationNode(object listObject, bool isSearchMode, MyJobsChangeViewEventArgs eventArgs)
        {
            ControlledWorkItem<ModuleController> module = PresenterBaseWorkitem.RootWorkItem.Items.Get(ModuleNames.JOBVIEW_MODULE) as ControlledWorkItem<ModuleController>;
            if (null != module)
            {
                NavigationView navView = GetRequestedPresenter(ActivityTypes.NotDefined) as NavigationView;
                if (isSearchMode && navView != null)
                {
                    navView.SetSelectionType(eventArgs);
                }
                else if (navView != null)
                {
                    navView.SetSelectionType(GetJobType(listObject));
                }
            }
        }

        /// <summary>
        /// NotDefined returns the NavigationView stored under JobViewModuleId. RecentJobs,
        /// Scheduled and Upcoming each take the first item whose text contains
        /// JobViewCurrentRecentPresenter, UpcomingActivityPresenter or CurrentActivityPresenter
        /// respectively. Other types, or a null ModuleController, return null. Exceptions are
        /// logged and also yield null.
        /// </summary>
        private object GetRequestedPresenter(ActivityTypes types)
        {
            object presenter = null;
            try
            {
                if (ActivityTypes.NotDefined == types && ModuleController != null)
                    presenter = ModuleController.Items[ModuleController.Controller.JobViewModuleId] as NavigationView;

                if (ActivityTypes.RecentJobs == types && ModuleController != null)
                {
                    IEnumerable<String> keys = from p in ModuleController.Items
                                               where p.Value.ToString().Contains("JobViewCurrentRecentPresenter")
                                               select p.Key;
                    var items = ModuleController.Items[keys.FirstOrDefault()];
                    presenter = items;
                }

                if (ActivityTypes.Scheduled == types && ModuleController != null)
                {
                    IEnumerable<String> keys = from p in ModuleController.Items
                                               where p.Value.ToString().Contains("UpcomingActivityPresenter")
                                               select p.Key;
                    var items = ModuleController.Items[
                        keys.FirstOrDefault()];
                    presenter = items;
                }

                if (ActivityTypes.Upcoming == types && ModuleController != null)
                {
                    IEnumerable<String> keys = from p in ModuleController.Items
                                               where p.Value.ToString().Contains("CurrentActivityPresenter")
                                               select p.Key;
                    var items = ModuleController.Items[
                        keys.FirstOrDefault()];
                    presenter = items;
                }
            }
            catch (Exception exc)
            {
                Logger.Get().WriteError("{0} failed {1}", types, exc.Message);
                Logger.Get().WriteError(exc);
            }
            return presenter;
        }

        /// <summary>
        /// Returns no tools by default. Overrides return tools whose keys exist in the view's
        /// toolbar workspace, and AddDerivedToolStripMenuItem appends them to the menu.
        /// </summary>
        protected virtual List<ButtonTool> GetDerivedToolStripMenuItems()
        {
            return new List<ButtonTool>();
        }
    }
}
