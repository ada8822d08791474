/*
 * Presents the search activity of the jobs module. It supplies the view with saved search
 * templates and with host and repository lookup tables, runs a search, and turns the results into
 * grid rows held in `_searchJobBindingList`. `ChangeMyJobView` is the entry point: once the search
 * activity becomes current, it clears the lists, sets the toolbar, loads the view's lookups,
 * optionally runs a search, and then preselects items based on the sender's namespace. `Search`
 * remembers its template in `_activeJobSearchTemplate` so that `MyJobsJobDataPurged` can rerun it.
 * Selection changes go through `RefreshDetail` to the detail panes and the `OnShowDetail` event.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Localization.Properties;

#endregion

namespace Zalvitec.ixleVan.Client.MyJobsModule.Presenters
{
    /// <summary>
    /// Presenter behind the search view; `_view` is cast to `ISearchActivity` whenever
    /// search-specific view calls are needed.
    /// </summary>
    public class SearchActivityPresenter : MyJobsPresenterBase
    {
        #region Constants

        /// <summary>
        /// Joins a repository or host name to a machine name in the Source and Destination text, so
        /// "RepoA" and "vm01" become "RepoA: vm01".
        /// </summary>
        private const string separator = ": ";
        /// <summary>
        /// Both "all" labels come from the same localized string; in each lookup table the row
        /// keyed by `Guid.Empty` carries this label.
        /// </summary>
        internal static readonly string AllHosts = ixleVanCommonStrings.All;
        internal static readonly string AllRepositories = ixleVanCommonStrings.All;

        #endregion //Constants


        #region Fields

        /// <summary>
        /// The template of the most recent non-null `Search` call. It is null until then, and while
        /// it is null `MyJobsJobDataPurged` skips the rerun.
        /// </summary>
        private JobSearchTemplateDTO _activeJobSearchTemplate;

        #endregion


        #region Properties

        /// <summary>
        /// Each read calls the job service again; nothing is cached here, so every view change
        /// fetches a fresh list.
        /// </summary>
        public List<JobSearchTemplateDTO> JobSearchTemplateDTOList
        {
            get { return JobService.GetAllJobSearchTemplates(); }
        }


        /// <summary>
        /// Builds a two-column ID/Description table. The first row is the `Guid.Empty` "all" row,
        /// followed by one row per host connection, so two connections give three rows.
        /// </summary>
        public DataTable LoadHostTbl()
        {
            DataTable hostTble = new DataTable();
            WebServiceConnectionDTO[] hostConnections = ConnectionService.GetHostConnections();

            hostTble.Columns.Add("ID", typeof (Guid));
            hostTble.Columns.Add("Description", typeof (String));
            hostTble.Rows.Add(Guid.Empty, AllHosts);

            foreach (WebServiceConnectionDTO connectionDTO in hostConnections)
            {
                hostTble.Rows.Add(connectionDTO.ID, connectionDTO.Host);
            }

            return hostTble;
        }

        /// <summary>
        /// Fetches the host connections on every call and returns the Host of the matching ID. When
        /// several connections match, the last one wins. A null ID or no match returns the empty
        /// string.
        /// </summary>
        public string GetHostDnsOrIP(Guid? inventoryConnectionID)
        {
            String shostDnsOrIpAddress = String.Empty;

            WebServiceConnectionDTO[] hostConnections = ConnectionService.GetHostConnections();
            foreach (WebServiceConnectionDTO connectionDTO in hostConnections)
            {
                if (inventoryConnectionID != null && connectionDTO.ID == inventoryConnectionID.GetValueOrDefault())
                {
                    shostDnsOrIpAddress = connectionDTO.Host;
                }
            }            
           
            return shostDnsOrIpAddress;
        }

        /// <summary>
        /// Returns whatever `GetAll` yields, while `LoadRepositoryTbl` below builds its table from
        /// the non-legacy list only.
        /// </summary>
        public List<RepositoryDTO> RepositoryDTOist
        {
            get { return RepositoryService.GetAll(); }
        }

        /// <summary>
        /// Same table shape as `LoadHostTbl`: the `Guid.Empty` "all" row first, then one row per
        /// non-legacy repository whose `IsDeleted` flag is false.
        /// </summary>
        public DataTable LoadRepositoryTbl()
        {
            List<RepositoryDTO> repositoryList = RepositoryService.GetNonLegacyRepositories();
           
                DataTable repoTble = new DataTable();
                repoTble.Columns.Add("ID", typeof (Guid));
                repoTble.Columns.Add("Description", typeof (String));
                 repoTble.Rows.Add(Guid.Empty, AllRepositories);

                foreach (RepositoryDTO repositoryDTO in repositoryList)
                
                {
                    // Deleted repositories are left out of the lookup but still take part in the
                    // loop.
                    if (repositoryDTO.IsDeleted==false)
                     repoTble.Rows.Add(repositoryDTO.ID, repositoryDTO.Name);
                }
           
            return repoTble;
        }

        #endregion


        /// <summary>
        /// Grid rows for the current search. Because the field is readonly the instance never
        /// changes; `Search`, `Clear` and the load methods empty and refill it in place.
        /// </summary>
        internal readonly JobBindingList<SearchJobListItem> _searchJobBindingList = new JobBindingList<SearchJobListItem>();
        /// <summary>
        /// Emptied together with the job list in `Search`, `Clear` and `ClearBindingList`.
        /// </summary>
        internal readonly JobTaskBindingList<SearchTasksListingItem> _searchTaskBindingList = new JobTaskBindingList<SearchTasksListingItem>();

        /// <summary>
        /// Receives the module's work item through injection, stores it, and registers this
        /// presenter in the work item's Items collection.
        /// </summary>
        [InjectionConstructor]
        public SearchActivityPresenter([ServiceDependency] ControlledWorkItem<ModuleController> moduleController)
        {
            _workItemController = moduleController;
            _workItemController.Items.Add(this);            
        }

        /// <summary>
        /// Marks the template changed before handing it to the service, so the DTO carries a
        /// changed state when it is saved as a new template.
        /// </summary>
        public void Save(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            jobSearchTemplateDTO.MarkChanged();
            JobService.SaveJobSearchTemplate(jobSearchTemplateDTO);
        }

        /// <summary>
        /// Same order as `Save`: the template is marked changed first, then passed to the update
        /// call for an existing template.
        /// </summary>
        public void Update(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            jobSearchTemplateDTO.MarkChanged();
            JobService.UpdateJobSearchTemplate(jobSearchTemplateDTO);
        }

        /// <summary>
        /// Raised by `RefreshDetail`, which calls `Invoke` directly, so a handler must be attached
        /// before any row is selected.
        /// </summary>
        public event EventHandler<ShowSearchActivityDetailChangeEventArg> OnShowDetail;

        /// <summary>
        /// Turns Run2 off on every selection change, then shows detail only for the first newly
        /// selected row; an empty selection just leaves Run2 off.
        /// </summary>
        public void OnBeforeSelectChange(object sender, BeforeGridSelectChangeEventArg e)
        {
            ModuleController.Controller.SetToolBarButton(
                ToolBarAction.Run2, ixleVanCommonStrings.Run, false,  false);
            if (e.NewSelections.Rows.Count > 0)
            {
                RefreshDetail(e.NewSelections.Rows[0].ListObject, e.ParentView, e);
            }
        }


        public override void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
        {
            // `IsCurrent` is updated on every view change, but all later steps run only when the
            // search activity is the one chosen.
            IsCurrent = e.ActivityTypes.Equals(ActivityTypes.SearchActivity);
            if (IsCurrent)
            {
                // Failures while clearing, loading lookups or searching are logged and not
                // rethrown, so the preselection steps below still run.
                try
                {
                    ClearBindingList();

                    InitToolBarButtons();

                    ((ISearchActivity) _view).LoadDTOLists(JobSearchTemplateDTOList, LoadHostTbl(), LoadRepositoryTbl(), e);

                    // A template carried by the event is run right away, which fills the grid
                    // before any preselection.
                    if (e.JobViewSearchObj != null)
                    {
                        Search(e.JobViewSearchObj);
                    }
                }
                catch (Exception ee)
                {
                    Logger.Get().WriteError("SAP change exception: {0}", ee.Message);
                    Logger.Get().WriteError(ee);
                }

                // The sender's namespace decides which preselection applies. For the repository
                // module, a missing repository DTO returns early, which also skips the inventory
                // check below.
                if (sender.GetType().Namespace.Contains("RepositoryModule")) // the modules are one assembly here
                {
                    if (e.RepositoryDTOSearch != null)
                    {
                        ((ISearchActivity) _view).ShowSelectedRepo(e.RepositoryDTOSearch);
                    }
                    else
                    {
                        return;
                    }
                }
                // Host, VM and VC are checked independently, so an event can preselect any
                // combination of them.
                if (sender.GetType().Namespace.Contains("InventoryModule"))
                {
                    if (e.SearchHost != null)
                    {
                        ((ISearchActivity) _view).ShowSelectedInventoryHost(e.SearchHost);
                    }
                    if (e.SearchVM != null)
                    {
                        ((ISearchActivity) _view).ShowSelectedInventoryVM(e.SearchVM);
                    }
                    if (e.SearchVC != null)
                    {
                        ((ISearchActivity) _view).ShowSelectedInventoryVC(e.SearchVC);
                    }
                }                
            }
        }
        
        /// <summary>
        /// Reruns the remembered search only when this presenter's view is the active smart part
        /// and a template has been run. The job count is reinitialized in either case.
        /// </summary>
        internal override void MyJobsJobDataPurged(object sender, EventArgs e)
        {
            if (ModuleController.Controller.ActiveSmartPart.Equals(View.Id) && _activeJobSearchTemplate != null)
            {
                Search(_activeJobSearchTemplate);
            }

            JobService.InitializeCount();
        }

        /// <summary>
        /// Both lists are emptied before the null check, so `Search(null)` leaves them empty
        /// without refreshing the view or replacing the remembered template.
        /// </summary>
        public void Search(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            _searchJobBindingList.Clear();
            _searchTaskBindingList.Clear();

            if(jobSearchTemplateDTO == null)
                return;

            _activeJobSearchTemplate = jobSearchTemplateDTO;

            // Stored before loading so that the `Refresh` call below receives the type of this
            // search.
            _currentSearchType = jobSearchTemplateDTO.JobSearchTemplateType;
            jobSearchTemplateDTO.MarkChanged();
            LoadData(jobSearchTemplateDTO);

            ((ISearchActivity) _view).Refresh(_searchJobBindingList, CurrentSearchType);
        }

        /// <summary>
        /// Marks the template for deletion before the service removes it.
        /// </summary>
        public void Remove(JobSearchTemplateDTO currentJobSearchTemplateDTO)
        {
            currentJobSearchTemplateDTO.MarkToBeDeleted();
            JobService.RemoveJobSearchTemplate(currentJobSearchTemplateDTO);
        }


        /// <summary>
        /// `Recent` searches run jobs through `JobSearch`. Every other type searches templates and
        /// is filtered by type in `LoadUpcomingData`. A null or empty job result leaves the grid
        /// empty.
        /// </summary>
        private void LoadData(JobSearchTemplateDTO jobSearchTemplateDTO)
        {
            if (jobSearchTemplateDTO.JobSearchTemplateType == JobSearchTemplateType.Recent)
            {
                var jobDTOs = JobService.JobSearch(jobSearchTemplateDTO);


                if (jobDTOs != null && jobDTOs.Count > 0)
                {
                    LoadRecentData(jobDTOs);
                }
            }
            else
            {
                var jobTemplateDTOs = JobService.TemplateSearch(jobSearchTemplateDTO);
                LoadUpcomingData(jobSearchTemplateDTO.JobSearchTemplateType, jobTemplateDTOs);
            }
        }

        /// <summary>
        /// For each template: filter by search type, fill Source and Destination by job type, work
        /// out the next run, and add one row. The list is emptied first, so the rows reflect only
        /// this result set.
        /// </summary>
        private void LoadUpcomingData(JobSearchTemplateType jobSearchTemplateType,
                                      List<JobTemplateDTO> searchResultList)
        {
            _searchJobBindingList.Clear();

            foreach (JobTemplateDTO jobTemplateDTO in searchResultList)
            {
                // `UpcomingRecurring` keeps enabled templates that have a schedule. `Disabled`
                // keeps disabled ones. `UpcomingNonRecurring` keeps enabled templates without a
                // schedule. Any other type keeps every template.
                switch (jobSearchTemplateType)
                {
                    case JobSearchTemplateType.UpcomingRecurring:

                        if (jobTemplateDTO.RecurrenceSchedule == null)
                            continue;
                        if (!jobTemplateDTO.IsEnabled)
                            continue;
                        break;
                    case JobSearchTemplateType.Disabled:
                        if (jobTemplateDTO.IsEnabled)
                            continue;
                        break;
                    case JobSearchTemplateType.UpcomingNonRecurring:
                        if (jobTemplateDTO.RecurrenceSchedule != null || !jobTemplateDTO.IsEnabled)
                            continue;
                        break;
                }

                UpcomingTemplateListItem upcomingTemplateListItem = new UpcomingTemplateListItem(jobTemplateDTO, ConnectionService);

                switch (jobTemplateDTO.Type)
                {
                    // The destination is the first included repository's name, so a backup
                    // template needs at least one included repository.
                    case JobTypes.Backup:
                        upcomingTemplateListItem.Source =
                            ((BackupJobTemplateDTO) jobTemplateDTO).InventoryNodeName;
                        upcomingTemplateListItem.Destination =
                            ((BackupJobTemplateDTO) jobTemplateDTO).IncludedRepositories[0].Name;
                        break;
                    // Templates that are not `RestoreJobTemplateDTO` are cast to
                    // `PhysicalRestoreJobTemplateDTO`. With more than one save point, the
                    // per-save-point text goes into child rows and the parent keeps no Source or
                    // Destination. Otherwise the single save point fills the parent.
                    case JobTypes.Restore:
                        if (jobTemplateDTO is RestoreJobTemplateDTO)
                        {
                            if (((RestoreJobTemplateDTO) jobTemplateDTO).SavePointSet.SavePoints.Count > 1)
                            {
                                createRestoreTemplateTasks(upcomingTemplateListItem,
                                                           (RestoreJobTemplateDTO) jobTemplateDTO);
                            }
                            else
                            {
                                // Index 0 requires at least one save point. Source becomes
                                // "repository: machine" and Destination becomes "target host:
                                // machine", each only when its object is present.
                                var savePointDTO = (RestoreSavePointDTO)((RestoreJobTemplateDTO) jobTemplateDTO).SavePointSet.SavePoints[0];
                                if (savePointDTO.SavePoint != null)
                                {
                                    upcomingTemplateListItem.Source = string.Format("{0}{1}{2}",
                                                                                    savePointDTO.SavePoint.RepositoryName,
                                                                                    separator,
                                                                                    savePointDTO.SavePoint.MachineName);
                                }
                                if (savePointDTO.RestoreTargetHost != null)
                                {
                                    upcomingTemplateListItem.Destination = string.Format("{0}{1}{2}",
                                                                                         savePointDTO.RestoreTargetHost.
                                                                                             Name, separator,
                                                                                         savePointDTO.MachineName);
                                }
                            }
                        }
                        else
                        {
                            // Physical restore follows the standard restore steps, but the
                            // destination is built from the connection's IP address instead of a
                            // host name.
                            if (((PhysicalRestoreJobTemplateDTO) jobTemplateDTO).SavePointSet.SavePoints.Count > 1)
                            {
                                createRestoreTemplateTasks(upcomingTemplateListItem,
                                                           (PhysicalRestoreJobTemplateDTO) jobTemplateDTO);
                            }
                            else
                            {
                                var savePointDTO =
                                    (PhysicalRestoreSavePointDTO)((PhysicalRestoreJobTemplateDTO) jobTemplateDTO).SavePointSet.SavePoints[
                                        0];
                                if (savePointDTO.SavePoint != null)
                                {
                                    upcomingTemplateListItem.Source = string.Format("{0}{1}{2}",
                                                                                    savePointDTO.SavePoint.RepositoryName,
                                                                                    separator,
                                                                                    savePointDTO.SavePoint.MachineName);
                                }
                                if (savePointDTO.Connection != null)
                                {
                                    upcomingTemplateListItem.Destination = string.Format("{0}{1}{2}",
                                                                                         savePointDTO.Connection.
                                                                                             IpAddress, separator,
                                                                                         savePointDTO.MachineName);
                                }
                            }
                        }
                        break;
                    // Source is "source host->inventory node" and Destination is "target
                    // host->replica name". A connection that cannot be found leaves just the bare
                    // name.
                    case JobTypes.Replication:
                        upcomingTemplateListItem.Source = BuildReplicationTaskName(((ReplicationJobTemplateDTO)jobTemplateDTO).InventoryNodeName,
                             ConnectionService.GetConnection(((ReplicationJobTemplateDTO)jobTemplateDTO).SourceConnectionId));

                        upcomingTemplateListItem.Destination = BuildReplicationTaskName(((ReplicationJobTemplateDTO)jobTemplateDTO).ReplicaTemplateName,
                            ConnectionService.GetConnection(((ReplicationJobTemplateDTO)jobTemplateDTO).TargetHostConnectionId));
                        break;
                }

                // The computed next run is written back onto the template's own schedule, which is
                // the same template object stored in the row. With a range limit, a run later than
                // one day past `RangeEndDate` becomes `MinValue`. For an end date at midnight of
                // day D, a run at 09:00 on day D+1 is therefore expired.
                if (jobTemplateDTO.RecurrenceSchedule != null)
                {
                    DateTime nextOccurrence = JobService.FillNextOccurrence(
                        jobTemplateDTO.RecurrenceSchedule);
                    jobTemplateDTO.RecurrenceSchedule.NextRecurrence = nextOccurrence;
                    if (jobTemplateDTO.RecurrenceSchedule.RangeLimit != ScheduleRangeLimitTypes.NoLimit)
                    {
                        if (jobTemplateDTO.RecurrenceSchedule.NextRecurrence >
                            jobTemplateDTO.RecurrenceSchedule.RangeEndDate.AddDays(1))
                        {
                            jobTemplateDTO.RecurrenceSchedule.NextRecurrence = DateTime.MinValue;
                        }
                    }
                }

                // No schedule or a `MinValue` next run shows "Expired", so every non-recurring
                // template reads "Expired". `HiddenNextRun` is set to `MaxValue` so these rows
                // sort after every real time when sorting ascending by `NextRun`.
                if (jobTemplateDTO.RecurrenceSchedule == null ||
                    jobTemplateDTO.RecurrenceSchedule.NextRecurrence == DateTime.MinValue)
                {
                    upcomingTemplateListItem.NextRun = ixleVanCommonStrings.Expired;
                    upcomingTemplateListItem.HiddenNextRun = DateTime.MaxValue;
                }
                else
                {
                    // A next run earlier than the local current time also counts as expired.
                    // Otherwise the text uses `DateTime.ToString` in the current culture, and the
                    // hidden value keeps the exact time for sorting.
                    upcomingTemplateListItem.NextRun =
                        jobTemplateDTO.RecurrenceSchedule.NextRecurrence >= DateTime.Now
                            ? jobTemplateDTO.RecurrenceSchedule.NextRecurrence.ToString()
                            : ixleVanCommonStrings.Expired;
                    upcomingTemplateListItem.HiddenNextRun =
                        jobTemplateDTO.RecurrenceSchedule.NextRecurrence >= DateTime.Now
                            ? jobTemplateDTO.RecurrenceSchedule.NextRecurrence
                            : DateTime.MaxValue;
                }
                // Upcoming rows have no recent-job part; the template item and the template itself
                // are what the detail pane later reads.
                SearchJobListItem searchJobListItem = new SearchJobListItem(null, upcomingTemplateListItem,
                                                                            ConnectionService)
                {
                    JobTemplateDTO = jobTemplateDTO
                };
                _searchJobBindingList.Add(searchJobListItem);
            }
        }

        /// <summary>
        /// Gives "host-&gt;vm", so host "esx1" with VM "web" becomes "esx1-&gt;web". A null
        /// connection returns the VM name alone.
        /// </summary>
        private string BuildReplicationTaskName(string vm, WebServiceConnectionDTO connection)
        {
            if (connection == null)
            {
                return vm;
            }

            return string.Format("{0}{1}{2}", connection.Host, "->", vm);
        }

        /// <summary>
        /// Builds one child row per save point and replaces the parent's `TemplateTasks` with them.
        /// A null argument does nothing. Each child carries the template's Type and the template
        /// object.
        /// </summary>
        public void createRestoreTemplateTasks(UpcomingTemplateListItem templateListItem,
                                               RestoreJobTemplateBaseDTO templateDTO)
        {
            if (templateDTO != null && templateListItem != null)
            {
                BindingList<UpcomingTemplateTasksListItem> templateTasksListItems =
                    new BindingList<UpcomingTemplateTasksListItem>();

                // The casts assume that every save point matches the template's subtype:
                // `RestoreSavePointDTO` for standard restores and `PhysicalRestoreSavePointDTO`
                // for physical ones.
                if (templateDTO is RestoreJobTemplateDTO)
                {
                    foreach (RestoreSavePointBaseDTO restoreSavePointBaseDTO in
                        ((RestoreJobTemplateDTO) templateDTO).SavePointSet.SavePoints)
                    {
                        UpcomingTemplateTasksListItem tasksListItem = new UpcomingTemplateTasksListItem();
                        // Children whose save point or target is missing keep an empty Source or
                        // Destination instead of failing.
                        if (((RestoreSavePointDTO) restoreSavePointBaseDTO).SavePoint != null)
                        {
                            tasksListItem.Source = string.Format("{0}{1}{2}",
                                                                 ((RestoreSavePointDTO) restoreSavePointBaseDTO)
                                                                     .SavePoint.RepositoryName,
                                                                 separator,
                                                                 ((RestoreSavePointDTO) restoreSavePointBaseDTO)
                                                                     .SavePoint.MachineName);
                        }
                        if (((RestoreSavePointDTO) restoreSavePointBaseDTO).RestoreTargetHost != null)
                        {
                            tasksListItem.Destination = string.Format("{0}{1}{2}",
                                                                      ((RestoreSavePointDTO) restoreSavePointBaseDTO)
                                                                          .
                                                                          RestoreTargetHost.Name, separator,
                                                                      ((RestoreSavePointDTO) restoreSavePointBaseDTO)
                                                                          .MachineName);
                        }
                        tasksListItem.Type = templateDTO.Type;
                        tasksListItem.JobTemplateDTO = templateDTO;

                        templateTasksListItems.Add(tasksListItem);
                    }
                }
                else
                {
                    foreach (RestoreSavePointBaseDTO restoreSavePointBaseDTO in
                        ((PhysicalRestoreJobTemplateDTO) templateDTO).SavePointSet.SavePoints)
                    {
                        UpcomingTemplateTasksListItem tasksListItem = new UpcomingTemplateTasksListItem();
                        if (((PhysicalRestoreSavePointDTO) restoreSavePointBaseDTO).SavePoint != null)
                        {
                            tasksListItem.Source = string.Format("{0}{1}{2}",
                                                                 ((PhysicalRestoreSavePointDTO) restoreSavePointBaseDTO)
                                                                     .SavePoint.RepositoryName,
                                                                 separator,
                                                                 ((PhysicalRestoreSavePointDTO) restoreSavePointBaseDTO)
                                                                     .SavePoint.MachineName);
                        }
                        // As in the parent row, physical restores name the destination by
                        // connection IP address.
                        if (((PhysicalRestoreSavePointDTO) restoreSavePointBaseDTO).Connection != null)
                        {
                            tasksListItem.Destination = string.Format("{0}{1}{2}",
                                                                      ((PhysicalRestoreSavePointDTO)
                                                                       restoreSavePointBaseDTO).
                                                                          Connection.IpAddress, separator,
                                                                      ((PhysicalRestoreSavePointDTO)
                                                                       restoreSavePointBaseDTO).
                                                                          MachineName);
                        }
                        tasksListItem.Type = templateDTO.Type;
                        tasksListItem.JobTemplateDTO = templateDTO;

                        templateTasksListItems.Add(tasksListItem);
                    }
                }

                templateListItem.TemplateTasks = templateTasksListItems;
            }
        }

        /// <summary>
        /// Empties the list, then adds one row per job in the order the service returned them.
        /// </summary>
        private void LoadRecentData(List<JobDTO> jobDTOs)
        {
            _searchJobBindingList.Clear();

            foreach (JobDTO jobDTO in jobDTOs)
            {
                AddItemToRecentBindingList(jobDTO);
            }
        }

        /// <summary>
        /// Null jobs are skipped. The template is looked up by the job's template version and type,
        /// and the same template and task DTO are copied onto the search row for the detail pane.
        /// </summary>
        private void AddItemToRecentBindingList(JobDTO jobDTO)
        {
            if (jobDTO != null)
            {
                RecentJobListItem recentJobListItem = new RecentJobListItem(jobDTO, ConnectionService)
                {
                    JobTemplateDTO = GetJobTemplate(jobDTO.TemplateVersionID, jobDTO.JobType)
                };
                recentJobListItem.JobTasks = SetupRecentJobTasks(jobDTO, recentJobListItem.JobTemplateDTO);
                SearchJobListItem searchJobListItem = new SearchJobListItem(recentJobListItem, null, ConnectionService)
                    {
                        JobTemplateDTO = recentJobListItem.JobTemplateDTO,
                        JobTaskDTO = recentJobListItem.JobTaskDTO
                    };
                _searchJobBindingList.Add(searchJobListItem);
            }
        }


        /// <summary>
        /// One task row per job task, each sharing the job's template. A job with null `JobTasks`
        /// gets an empty list, not null.
        /// </summary>
        private JobTaskBindingList<RecentTasksListItem> SetupRecentJobTasks(JobDTO jobDTO,
                                                                            JobTemplateDTO jobTemplateDTO)
        {
            JobTaskBindingList<RecentTasksListItem> recentTaskListItems = new JobTaskBindingList<RecentTasksListItem>();

            if (jobDTO.JobTasks != null)
            {
                foreach (JobTaskDTO jobTaskDTO in jobDTO.JobTasks)
                {
                    RecentTasksListItem recentTasksListItem = new RecentTasksListItem(jobDTO, jobTaskDTO,
                                                                                      ConnectionService)
                        {
                            JobTemplateDTO = jobTemplateDTO
                        };
                    recentTaskListItems.Add(recentTasksListItem);
                }
            }

            return recentTaskListItems;
        }

        /// <summary>
        /// Every button gets an empty caption and false in the third argument. Add, Cancel, Enable,
        /// Remove, Run and Edit get true in the last argument; Disable, Run2, Failover,
        /// TestFailover and Resume get false.
        /// </summary>
        internal override void InitToolBarButtons()
        {
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Add, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Cancel, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Disable, string.Empty, false, false);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Enable, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Remove, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Run2, string.Empty, false, false);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Edit, string.Empty, false, true);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Failover, string.Empty, false, false);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.TestFailover, string.Empty, false, false);
            ModuleController.Controller.SetToolBarButton(ToolBarAction.Resume, string.Empty, false, false);
        }


        /// <summary>
        /// A job row shows its template detail, with replication summary data set first, then
        /// raises `OnShowDetail`. A task row with a task shows task detail and raises the event. A
        /// task row without a task falls back to its template and expands all, without raising the
        /// event. Null and other types are ignored.
        /// </summary>
        internal void RefreshDetail(object listItem, IJobSummaryView parentView, BeforeSelectChangeEventArgs e)
        {
            if (listItem != null)
            {
                if (listItem is SearchJobListItem)
                {
                    SearchJobListItem item = listItem as SearchJobListItem;
                    if(item.JobTemplateDTO is ReplicationJobTemplateDTO)
                    {
                        SetReplicationSummaryDetail(item.JobTemplateDTO as ReplicationJobTemplateDTO);
                    }
                    parentView.ShowJobTemplateDetail(item.JobTemplateDTO, false);
                    OnShowDetail.Invoke(this, new ShowSearchActivityDetailChangeEventArg(item, _activityType));                  
                }
                else if (listItem is SearchTasksListingItem)
                {
                    SearchTasksListingItem item = listItem as SearchTasksListingItem;
                    if (item.JobTaskDTO != null)
                    {
                        parentView.ShowJobTaskDetail(item.JobTaskDTO);
                        OnShowDetail.Invoke(this, new ShowSearchActivityDetailChangeEventArg(item, _activityType));                      
                    }
                    else
                    {
                        if (item.JobTemplateDTO != null)
                        {
                            if (item.JobTemplateDTO is ReplicationJobTemplateDTO)
                            {
                                SetReplicationSummaryDetail(item.JobTemplateDTO as ReplicationJobTemplateDTO);
                            }
                            parentView.ShowJobTemplateDetail(item.JobTemplateDTO, false);
                            parentView.ExpandAll(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties both lists and tells the view to clear itself.
        /// </summary>
        public void Clear()
        {
            _searchJobBindingList.Clear();
            _searchTaskBindingList.Clear();
            ((ISearchActivity) _view).Clear();
        }

        /// <summary>
        /// Empties both lists like `Clear` but calls the view's `ClearBindingList` instead of its
        /// `Clear`.
        /// </summary>
        public void ClearBindingList()
        {
            _searchJobBindingList.Clear();
            _searchTaskBindingList.Clear();

            ((ISearchActivity)_view).ClearBindingList();
        }

        /// <summary>
        /// `StartTime` sorts the rows and each row's tasks by `HiddenStartTime`. `NextRun` sorts
        /// only the rows, by `HiddenNextRun`, so ascending order puts the `MaxValue` "Expired" rows
        /// last. Any other column sorts the rows and each row's tasks by that same name.
        /// </summary>
        public void SortGrid(string columnName, ListSortDirection listSortDirection)
        {
            if (columnName == "StartTime")
            {
                _searchJobBindingList.Sort(columnName, listSortDirection);

                foreach (SearchJobListItem item in _searchJobBindingList)
                {
                    item.JobTasks.Sort("HiddenStartTime", listSortDirection);
                }
            }
            else if (columnName == "NextRun")
            {
                _searchJobBindingList.Sort("HiddenNextRun", listSortDirection);
            }
            else
            {
                _searchJobBindingList.Sort(columnName, listSortDirection);

                foreach (SearchJobListItem item in _searchJobBindingList)
                {
                    item.JobTasks.Sort(columnName, listSortDirection);
                }
            }
        }
    }
}
