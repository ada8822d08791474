/*
 * Runs the jobs area of the client. Run builds a navigation view and four activity work items
 * (search, current, recent and upcoming) and keeps their ids in fields. It then adds a "MyJobs"
 * explorer-bar group, configures the main dock workspace and restores a saved layout. Navigation
 * events map an activity type to one of those ids, show that work item's view in the dock
 * workspace, and forward the event to it. Job, template, task and purge events from the event
 * broker go to the presenter of the view last shown. Toolbar buttons are built and later found
 * through shared command keys, and the screen layout is written to disk when the application
 * closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.Common.UIItems;

using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.Properties;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Client.MyJobsModule.WorkItems;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Logging;

using Infragistics.Win.UltraWinDock;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Zalvitec.ixleVan.Localization.Properties;

#pragma warning disable 1591

namespace Zalvitec.ixleVan.Client.MyJobsModule
{
    using Resources = Zalvitec.ixleVan.Client.MyJobsModule.Properties.Resources;
    /// <summary>
    /// Implements IToolbarController so the shell can ask for this module's buttons by group. The
    /// command keys it hands out are the same strings ToolBarActionCommands returns, which is how
    /// GetButton finds them again.
    /// </summary>
    public class ModuleController : WorkItemController, IToolbarController
    {
        #region Class Fields

        /// <summary>
        /// A new GUID for each controller instance; it is the key under which the NavigationView is
        /// stored in WorkItem.Items.
        /// </summary>
        private readonly string _JobViewModuleId = Guid.NewGuid().ToString();
        /// <summary>
        /// Id of the smart part ShowView last displayed. It starts as the empty-GUID string, so
        /// GetActiveView finds no view until the first ShowView call.
        /// </summary>
        private string _activeSmartPartShownId = Guid.Empty.ToString();
        /// <summary>
        /// The four activity ids start as the empty-GUID string and are replaced by real work item
        /// ids in AddWorkItems; the handlers treat the empty-GUID string as "nothing to show".
        /// </summary>
        private string _currentActivityId = Guid.Empty.ToString();

        protected string _description = string.Empty;
        private UltraDockManager _dockContainer;
        private NavigationPresenter _navigationPresenter;
        private string _recentActivityId = Guid.Empty.ToString();
        private string _searchId = Guid.Empty.ToString();
        protected string _tabName = string.Empty;
        protected string _title = string.Empty;
        private string _upcomingActivityId = Guid.Empty.ToString();
        /// <summary>
        /// Last activity type chosen; UpdateLastSelection and ChangeViewEventHandler copy it into
        /// the navigation presenter.
        /// </summary>
        private ActivityTypes _selectedActivity = ActivityTypes.None;
        /// <summary>
        /// Id of the work item picked by JobViewChangedHandler; ErrorRaisedHandler sends errors to
        /// this work item's view.
        /// </summary>
        private string _selectedActivityId = Guid.Empty.ToString();
        private NavigationView _view;
        private IMyJobsView _activeView;
        /// <summary>
        /// Static, so one lock is shared by every instance and serializes toolbar property writes
        /// coming from background event threads.
        /// </summary>
        private static object _clientLocker = new object();
        /// <summary>
        /// Set in ExtendUI from the same DockMainWorkSpace entry as _dockContainer: this field is
        /// used to show, hide and close smart parts, and the other to batch redraws.
        /// </summary>
        private IWorkspace _workSpaceContainer;

        #endregion

        #region ServiceDependencies

        /// <summary>
        /// Injected by the composite UI container when the controller is built; RepositoryService
        /// resolves a save point's repository in OnGotoRepositoryView.
        /// </summary>
        [ServiceDependency]
        public IJobProvider JobService { get; set; }
        [ServiceDependency]
        public IRepositoryProvider RepositoryService { get; set; }
        [ServiceDependency]
        public IInventoryProvider InventoryService { get; set; }

        #endregion ServiceDependencies

        #region IToolbarController Members

        /// <summary>
        /// Only the "MyJobs" group gets buttons; any other group gets an empty list and leaves the
        /// view untouched. All eleven keys have matching cases in ToolBarActionCommands.
        /// </summary>
        public List<TbButton> GetToolbarButtons(string group)
        {
            List<TbButton> tbButtons = new List<TbButton>();

            if (group == "MyJobs")
            {

                // Add is the only popup button; the others are plain buttons, and RunJobTemplate
                // and RunJob share the Run caption and icon.
                tbButtons.Add(new TbButton(ixleVanCommonStrings.Add, "myjobs.AddJobTemplate", Shortcut.None, Resources.JobAdd16x16, false, TbButton.ButtonType.Popup));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.Remove, "myjobs.RemoveJobTemplate", Shortcut.None, Resources.JobRemove16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.Edit, "myjobs.EditJobTemplate", Shortcut.None, Resources.JobConfigure16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.Run, "myjobs.RunJobTemplate", Shortcut.None, Resources.JobRun16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.Run, "myjobs.RunJob", Shortcut.None, Resources.JobRun16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.ReplicationButtonFailover, "myjobs.FailoverJobTemplate", Shortcut.None, Resources.FailoverVirtualMachine16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.ReplicationButtonTestFailover, "myjobs.TestFailoverJobTemplate", Shortcut.None, Resources.TestFailoverVirtualMachine16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.ReplicationButtonResumeTestFailover, "myjobs.ResumeTestFailoverJobTemplate", Shortcut.None, Resources.ResumeFromPause16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.Cancel, "myjobs.Cancel", Shortcut.None, Resources.JobStop16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.Disable, "myjobs.DisableJobTemplate", Shortcut.None, Resources.JobDisabled16x16, false, TbButton.ButtonType.Normal));
                tbButtons.Add(new TbButton(ixleVanCommonStrings.Enable, "myjobs.EnableJobTemplate", Shortcut.None, Resources.JobStart16x16, false, TbButton.ButtonType.Normal));


                // _view is created by AddViews during Run, so this path expects Run to have
                // finished before the shell asks for the "MyJobs" buttons.
                _view.InitToolBarButtons();
            }

            return tbButtons;
        }

        #endregion

        #region MyJobsAction methods

        /// <summary>
        /// Raised together by OnGotoRepositoryView, node first and grid row second, to move the
        /// repository screen onto one save point.
        /// </summary>
        [EventPublication("Global::ixleVan//SelectSavePointGridRow")]
        public event EventHandler<SavePointGuidEventArgs> OnSelectSavePointGridRow;
        [EventPublication("Global::ixleVan//SelectRepositoryNode")]
        public event EventHandler<SavePointGuidEventArgs> OnSelectRepositoryNode;

        /// <summary>
        /// Acts only when the sender is a NavigationPresenter and caches that presenter for the
        /// handlers that use it later. For an activity type not listed, every open smart part is
        /// closed, but _selectedActivityId keeps its earlier value. For example, after RecentJobs
        /// it still holds the recent id, so that view is shown again below.
        /// </summary>
        [EventSubscription("local://ChangeView", ThreadOption.UserInterface)]
        public void JobViewChangedHandler(object sender, MyJobsChangeViewEventArgs e)
        {
            if (sender is NavigationPresenter)
            {
                _navigationPresenter = sender as NavigationPresenter;

                // Groups activity types by work item: current-activity filters go to current,
                // recent jobs and task outcomes go to recent, MyJobs and upcoming filters go to
                // upcoming, and both search types go to search.
                switch (e.ActivityTypes)
                {
                    case ActivityTypes.CurrentJobsAll:
                    case ActivityTypes.CurrentActivityFilterByAll:
                        _selectedActivityId = _currentActivityId;
                        break;
                    case ActivityTypes.CurrentActivityFilterByBackup:
                        _selectedActivityId = _currentActivityId;
                        break;
                    case ActivityTypes.CurrentActivityFilterByReplication:
                        _selectedActivityId = _currentActivityId;
                        break;
                    case ActivityTypes.RecentJobs:
                    case ActivityTypes.SuccessfulTasks:
                    case ActivityTypes.FailedTasks:
                    case ActivityTypes.CanceledTasks:
                    case ActivityTypes.AbortedTasks:
                    case ActivityTypes.RecentActivityFilterByAll:
                        _selectedActivityId = _recentActivityId;
                        break;
                    case ActivityTypes.RecentActivityFilterByBackup:
                        _selectedActivityId = _recentActivityId;
                        break;
                    case ActivityTypes.RecentActivityFilterByReplication:
                        _selectedActivityId = _recentActivityId;
                        break;
                    case ActivityTypes.RecentActivityFilterBySuccess:
                        _selectedActivityId = _recentActivityId;
                        break;
                    case ActivityTypes.RecentActivityFilterByFailed:
                        _selectedActivityId = _recentActivityId;
                        break;
                    case ActivityTypes.MyJobs:
                    case ActivityTypes.MyNextJobs:
                    case ActivityTypes.MyDisabledJobs:
                    case ActivityTypes.UpcomingActivityFilterByAll:
                        _selectedActivityId = _upcomingActivityId;
                        break;
                    case ActivityTypes.UpcomingActivityFilterByBackup:
                        _selectedActivityId = _upcomingActivityId;
                        break;
                    case ActivityTypes.UpcomingActivityFilterByReplication:
                        _selectedActivityId = _upcomingActivityId;
                        break;
                    case ActivityTypes.SearchActivity:
                    case ActivityTypes.JobSearch:
                        _selectedActivityId = _searchId;
                        break;
                    default:
                        CloseSmartParts();
                        break;
                }

                // Before AddWorkItems has run, every id is still the empty-GUID string, so nothing
                // is shown.
                if (!_selectedActivityId.Equals(Guid.Empty.ToString()))
                {
                    // The view is shown first so it becomes the active view. The event is then
                    // passed to it on the UI thread, and the chosen type is recorded in the
                    // navigation presenter last.
                    ShowView(WorkItem.WorkItems[_selectedActivityId] as MyJobsWorkItemBase);
                    _selectedActivity = e.ActivityTypes;

                    DispatchChangeView(sender, _selectedActivityId, e);

                    UpdateLastSelection();
                }

            }
        }

        /// <summary>
        /// Only the search and upcoming types switch views here. For example,
        /// UpcomingActivityFilterByBackup resolves to _upcomingActivityId, and that view is shown.
        /// Any other type only updates _selectedActivity.
        /// </summary>
        [EventSubscription("Global::ixleVan/Client/ChangeView", ThreadOption.UserInterface)]
        public void ChangeViewEventHandler(object sender, MyJobsChangeViewEventArgs e)
        {
            string selectedActivityId = Guid.Empty.ToString();

            if(e.ActivityTypes == ActivityTypes.JobSearch || e.ActivityTypes == ActivityTypes.SearchActivity)
                selectedActivityId = _searchId;

            if (e.ActivityTypes == ActivityTypes.UpcomingActivityFilterByAll ||
                e.ActivityTypes == ActivityTypes.UpcomingActivityFilterByBackup ||
                e.ActivityTypes == ActivityTypes.UpcomingActivityFilterByReplication)
                selectedActivityId = _upcomingActivityId;


            // Recorded even when no view matches, so a later UpdateLastSelection reports this
            // type.
            _selectedActivity = e.ActivityTypes;
            if (!selectedActivityId.Equals(Guid.Empty.ToString()))
            {
                ShowView(WorkItem.WorkItems[selectedActivityId] as MyJobsWorkItemBase);

                // Queued to the thread pool, so ChangeMyJobView runs off the UI thread here,
                // unlike the local ChangeView path. SetSelectionType uses the presenter cached by
                // JobViewChangedHandler.
                ThreadPool.QueueUserWorkItem(p => DispatchChangeView(sender, selectedActivityId, e));

                _navigationPresenter.SetSelectionType(_selectedActivity);
            }
        }

        /// <summary>
        /// Arrives on a background thread and reaches only the active view's presenter.
        /// </summary>
        [EventSubscription("Global::ixleVan//JobTemplateChanged", ThreadOption.Background)]
        public void JobTemplateChangedHandler(object sender, JobTemplateEventArgs e)
        {
            DispatchTemplateChangeEvent(sender, e);
        }

        /// <summary>
        /// Exceptions are logged at debug level and not rethrown. An exception from one view ends
        /// delivery to the views after it for this event.
        /// </summary>
        [EventSubscription("Global::ixleVan//JobChanged", ThreadOption.Background)]
        public void JobChangedHandler(object sender, JobChangedEventArgs e)
        {
            try
            {
                DispatchJobChangeEvent(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug("DispatchJobChangeEvent threw an exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Any exception from dispatching is thrown again to the event broker.
        /// </summary>
        [EventSubscription("Global::ixleVan//JobTaskChanged", ThreadOption.Background)]
        public void JobTaskChangedHandler(object sender, JobTaskChangedEventArgs e)
        {
            try
            {
                DispatchJobTaskChangeEvent(sender, e);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Counts arriving before a local ChangeView event has cached the navigation presenter are
        /// dropped.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//JobViewSummaryCountChanged", ThreadOption.Background)]
        public void JobJobViewSummaryCountChangedHandler(object sender, JobViewSummaryEventArgs e)
        {
            if(_navigationPresenter != null)
                _navigationPresenter.MyJobsJobViewSummaryCountChanged(sender, e);
        }

        /// <summary>
        /// Purge notices reach only the active view's presenter.
        /// </summary>
        [EventSubscription("Global::ixleVan//JobDataPurged", ThreadOption.Background)]
        public void JobDataPurgedEventHandler(object sender, EventArgs e)
        {
            DispatchJobDataPurgeEvent(sender, e);
        }

        #endregion

        #region Events that ModuleController listens to

        /// <summary>
        /// Null args are ignored. The target is the work item last chosen through
        /// JobViewChangedHandler, which is not always the view shown by ChangeViewEventHandler.
        /// </summary>
        [EventSubscription("local://ErrorRaised", ThreadOption.Background)]
        public void ErrorRaisedHandler(object sender, ErrorRaisedEventArgs e)
        {
            if (e != null)
                ((WorkItem.WorkItems[_selectedActivityId] as MyJobsWorkItemBase).View).ErrorRaised(e.Error);
        }

        /// <summary>
        /// Cancels any dock change while the sending workspace's current group is "MyJobs". Other
        /// senders or groups pass unchanged, so together with ExtendUI's settings the panes stay
        /// fixed.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BeforeDockChange", ThreadOption.Background)]
        public void BeforeDockChange(object sender, BeforeDockChangeEventArgs CurrentView)
        {
            var ws = sender as DockingWorkspace;

            if (ws != null && ws.CurrentGroup == "MyJobs")
            {
                CurrentView.Cancel = true;
            }
        }

        /// <summary>
        /// Same rule as BeforeDockChange, applied to toggling a pane's dock state.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//CancelablePaneEventArgs", ThreadOption.Background)]
        public void DockWorkspaceBeforeToggleDockState(object sender, CancelablePaneEventArgs e)
        {
            var ws = sender as DockingWorkspace;

            if (ws != null && ws.CurrentGroup == "MyJobs")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Switches the main form to the repository screen and selects the save point.
        /// </summary>
        [EventSubscription("Global::ixleVan//GotoRepositoryView", ThreadOption.Background)]
        public void OnGotoRepositoryView(object sender, SavePointGuidEventArgs e)
        {
            // Does nothing if the repository module or either of its two named child work items is
            // missing.
            var RepositoryModule =
                WorkItem.RootWorkItem.Items.Get(ModuleNames.REPOSITORY_MODULE) as WorkItem;

            if (RepositoryModule != null)
            {
                var ListView = RepositoryModule.Items["RepositoryListWorkItem"] as WorkItem;
                var RowsView = RepositoryModule.Items["RepositorySavePointListWorkItem"] as WorkItem;

                if (ListView != null && RowsView != null)
                {
                    // The repository group is selected first. The save point's repository id is
                    // then written into the incoming args, because the node event needs it and the
                    // row event carries only the row and save point id.
                    SelectGroupBarButton(ModuleNames.REPOSITORY_MODULE, ixleVanCommonStrings.MyRepositories);

                    e.RepositoryId = RepositoryService.GetSavePoint(e.SavePointId).RepositoryID;
                    OnSelectRepositoryNode(this, e);
                    // New args are built from e.Row, and only SavePointId is copied across.
                    OnSelectSavePointGridRow(this, new SavePointGuidEventArgs(e.Row) { SavePointId = e.SavePointId });
                }
            }
        }

        /// <summary>
        /// Saves global settings needed by navigation screen
        /// </summary>
        [EventSubscription("Global::ixleVan//ApplicationClosing", ThreadOption.Background)]
        public void OnApplicationClosing(object sender, EventArgs e)
        {
            // Runs on a background thread when the application closes; layout is the only thing
            // saved here.
            SaveLayout();
        }


        /// <summary>
        /// Tells screens to store current Layout
        /// </summary>
        private void SaveLayout()
        {
            // One DTO is passed to every smart part that implements ISaveLayout, each adds its own
            // state to it, and the result is written to disk once.
            ConfigOptionsLayoutDTO layout = new ConfigOptionsLayoutDTO();

            foreach (var SmartPart in WorkItem.SmartParts)
            {
                ISaveLayout sl = SmartPart.Value as ISaveLayout;
                if (sl != null)
                {
                    sl.GetCurrentLayout(layout);
                }
            }

            SaveLayoutToDisk(layout);
        }

        /// <summary>
        /// Writes to a file named "ixleVanLayout" in the user's local application data folder.
        /// FileMode.Create replaces any earlier file, and any error is caught so closing continues.
        /// The stream is closed in finally even after a failure.
        /// </summary>
        private static void SaveLayoutToDisk(ConfigOptionsLayoutDTO layout)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            Stream stream = null;

            // A null layout writes nothing and leaves any earlier file in place.
            if (layout == null) return;

            try
            {
                var serializer = new DataContractSerializer(typeof(ConfigOptionsLayoutDTO));
                stream = new FileStream(path + Path.DirectorySeparatorChar + "ixleVanLayout",
                                        FileMode.Create, FileAccess.Write, FileShare.None);

                serializer.WriteObject(stream, layout);
            }
            catch { }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Tells screens to restore the stored Layout
        /// </summary>
        private void RestoreLayout()
        {
            // A missing or unreadable file yields null and nothing is restored. A layout whose
            // Version is not 1 is also ignored, so only version 1 reaches the smart parts.
            ConfigOptionsLayoutDTO layout = RestoreLayoutFromDisk();

            if (layout == null) return;
            else
                if (layout.Version != 1)
                {
                    return;
                }

            foreach (var SmartPart in WorkItem.SmartParts)
            {
                ISaveLayout sl = SmartPart.Value as ISaveLayout;
                if (sl != null)
                {
                    sl.RestoreLayout(layout);
                }
            }
        }

        /// <summary>
        /// Returns null when the file is absent or cannot be deserialized, because every exception
        /// is caught. The file is opened with FileShare.Read.
        /// </summary>
        private static ConfigOptionsLayoutDTO RestoreLayoutFromDisk()
        {
            ConfigOptionsLayoutDTO layout = null;

            var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            Stream stream = null;

            try
            {
                var deserializer = new DataContractSerializer(typeof(ConfigOptionsLayoutDTO));
                stream = new FileStream(path + Path.DirectorySeparatorChar + "ixleVanLayout",
                                       FileMode.Open, FileAccess.Read, FileShare.Read);

                layout = (ConfigOptionsLayoutDTO)deserializer.ReadObject(stream);
            }
            catch { }
            finally
            {
                if(stream != null)
                    stream.Close();
            }
            return layout;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Template changes go only to the active view's presenter, and nothing happens when no
        /// view has been shown.
        /// </summary>
        private void DispatchTemplateChangeEvent(object sender, JobTemplateEventArgs e)
        {
            IMyJobsView view = GetActiveView();

            if (view != null && view.Presenter != null)
            {
                view.Presenter.MyJobsJobTemplateChanged(sender, e);
            }
        }

        /// <summary>
        /// Walks every item in WorkItem.Items, so each registered IMyJobsView gets job changes, not
        /// only the active one. Any exception ends the loop and is logged by JobChangedHandler.
        /// </summary>
        private void DispatchJobChangeEvent(object sender, JobChangedEventArgs e)
        {
            foreach (var obj in WorkItem.Items)
            {
                if (obj.Value is IMyJobsView)
                {
                    ((IMyJobsView) obj.Value).Presenter.MyJobsJobChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// The active presenter always gets the task change. A suspended replication task also goes
        /// to the current-activity presenter when the active view is another one, so that presenter
        /// still hears of the pause while hidden.
        /// </summary>
        private void DispatchJobTaskChangeEvent(object sender, JobTaskChangedEventArgs e)
        {
            IMyJobsView view = GetActiveView();

            if (view != null && view.Presenter != null)
            {
                view.Presenter.MyJobsJobTaskChanged(sender, e);
                // Errors in this extra step are swallowed, so they cannot undo or block the
                // notification already delivered above.
                try
                {
                    if (e.JobTask is ReplicationJobTaskDTO && ((ReplicationJobTaskDTO)e.JobTask).Status.State == TaskStateTypes.Suspended &&
                        !(view is Views.CurrentActivityView))
                    {
                        var cap = ((WorkItem.WorkItems[_currentActivityId] as MyJobsWorkItemBase).View.Presenter as
                            CurrentActivityPresenter);
                        cap.MyJobsTestFailoverPaused(sender, e);
                    }
                }
                catch{}
            }
        }

        private void DispatchJobDataPurgeEvent(object sender, EventArgs e)
        {
            IMyJobsView view = GetActiveView();

            if (view != null && view.Presenter != null)
            {
                view.Presenter.MyJobsJobDataPurged(sender, e);
            }
        }

        /// <summary>
        /// Runs on the caller's thread: the UI thread from JobViewChangedHandler, or a pool thread
        /// from ChangeViewEventHandler.
        /// </summary>
        private void DispatchChangeView(object sender, string workItemId, MyJobsChangeViewEventArgs e)
        {
            (WorkItem.WorkItems[workItemId] as MyJobsWorkItemBase).View.ChangeMyJobView(sender, e);
        }

        /// <summary>
        /// Looks up the smart part whose id ShowView recorded. The result is null before the first
        /// ShowView call or when that part is not an IMyJobsView.
        /// </summary>
        private IMyJobsView GetActiveView()
        {
            return WorkItem.SmartParts.Get(_activeSmartPartShownId) as IMyJobsView;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Each work item is registered under its own Id, given a back-reference to this
        /// controller, has its id stored in the matching field, and then receives the shared
        /// SmartParts collection. The handlers can show these views only after the ids are stored.
        /// </summary>
        private void AddWorkItems()
        {
            MyJobsWorkItemBase workitem;

            workitem = new SearchActivityWorkItem();
            WorkItem.WorkItems.Add(workitem, workitem.Id);
            workitem.ModuleController = this;
            _searchId = workitem.Id;
            workitem.Add(WorkItem.SmartParts);

            workitem = new CurrentActivityWorkItem();
            WorkItem.WorkItems.Add(workitem, workitem.Id);
            workitem.ModuleController = this;
            _currentActivityId = workitem.Id;
            workitem.Add(WorkItem.SmartParts);

            workitem = new RecentActivityWorkItem();
            WorkItem.WorkItems.Add(workitem, workitem.Id);
            workitem.ModuleController = this;
            _recentActivityId = workitem.Id;
            workitem.Add(WorkItem.SmartParts);

            workitem = new UpcomingActivityWorkItem();
            WorkItem.WorkItems.Add(workitem, workitem.Id);
            workitem.ModuleController = this;
            _upcomingActivityId = workitem.Id;
            workitem.Add(WorkItem.SmartParts);
        }

        /// <summary>
        /// BeginUpdate and EndUpdate wrap the hide and show so the dock manager redraws once;
        /// EndUpdate is in finally so a failed Show does not leave updates suspended. The previous
        /// view is hidden, not closed, so it stays registered and can be shown again.
        /// </summary>
        private void ShowView(MyJobsWorkItemBase workitem)
        {
            try
            {
                _dockContainer.BeginUpdate();

                var tabs = WorkItem.SmartParts;

                var currentview = tabs.Get(_activeSmartPartShownId);

                if (currentview != null) _workSpaceContainer.Hide(currentview);

                _workSpaceContainer.Show(workitem.View, workitem.SmartPartInfo);

                // Both the view and its id are recorded; GetActiveView and ActiveView depend on
                // them.
                _activeView = workitem.View;

                _activeSmartPartShownId = workitem.View.Id;
            }
            finally
            {
                _dockContainer.EndUpdate();
            }


        }

        /// <summary>
        /// Closes the view of each child work item still present in the workspace. Unlike
        /// ShowView's hide, Close removes it from the workspace, and every child is cast to
        /// MyJobsWorkItemBase.
        /// </summary>
        private void CloseSmartParts()
        {
            foreach (KeyValuePair<string, WorkItem> b in WorkItem.WorkItems)
            {
                if (_workSpaceContainer.SmartParts.IndexOf((b.Value as MyJobsWorkItemBase).View) > -1)
                {
                    _workSpaceContainer.Close((b.Value as MyJobsWorkItemBase).View);
                }
            }
        }


        /// <summary>
        /// The navigation view is stored under _JobViewModuleId and fills its host; ExtendUI needs
        /// it to exist.
        /// </summary>
        private void AddViews()
        {
            _view = WorkItem.Items.AddNew<NavigationView>(_JobViewModuleId);

            _view.Name = "JobActivityView";
            _view.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Adds the "MyJobs" group to the main explorer bar with _view as its content. When the
        /// dock workspace is a dock manager, it also hides the pin and close buttons, unpinned tab
        /// areas and default context menus. Together with the two cancel handlers, this keeps users
        /// from undocking the job panes.
        /// </summary>
        private void ExtendUI()
        {
            UIExtensionSite home_subSites = WorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_EXPLORER_BAR];

            UIHelper.AddOutlookBarGroup("MyJobs", ixleVanCommonStrings.MyJobs,
                                        ixleVanCommonStrings.ManageAndViewYourJobs,
                                        Resources.Job16x16, home_subSites,
                                        _view);

            _workSpaceContainer = WorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace];

            _dockContainer = WorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace] as UltraDockManager;

            if (_dockContainer != null)
            {
                _dockContainer.ShowPinButton = false;
                _dockContainer.ShowCloseButton = false;
                _dockContainer.ShowUnpinnedTabAreas = Infragistics.Win.DefaultableBoolean.False;
                _dockContainer.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
                _dockContainer.UseDefaultContextMenus = false;
            }
        }

        #endregion

        #region WorkItem overrides

        /// <summary>
        /// The order matters: AddViews creates _view before ExtendUI places it, and AddWorkItems
        /// registers the smart parts before RestoreLayout hands them the saved layout.
        /// </summary>
        public override void Run()
        {
            AddViews();

            AddWorkItems();

            ExtendUI();

            RestoreLayout();
        }


        /// <summary>
        /// Does nothing before Run, while _view is still null.
        /// </summary>
        public void SetNavigationHourglass(bool cursorOn)
        {
            if (_view != null)
            {
                _view.setNavigationScreenCursor(cursorOn);
            }
        }

        /// <summary>
        /// Finds the child of the root work item whose key equals moduleName. The explorer bar
        /// always comes from the root item "MainExplorerBar", and the first group whose ToString
        /// equals GroupName is selected. Nothing changes when there is no match.
        /// </summary>
        public void SelectGroupBarButton(string moduleName, string GroupName)
        {
            foreach (KeyValuePair<string, WorkItem> l in WorkItem.RootWorkItem.WorkItems)
            {
                if (l.Key == moduleName)
                {
                    WorkItem m = l.Value;

                    var explorerBar =
                        m.RootWorkItem.Items.Get("MainExplorerBar") as UltraExplorerBar;

                    if (explorerBar != null)
                    {
                        foreach (UltraExplorerBarGroup group in explorerBar.Groups)
                        {
                            if (group.ToString() == GroupName)
                            {
                                group.Selected = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion WorkItem overrides

        /// <summary>
        /// Sets caption, enabled and visible state of a toolbar button.
        /// </summary>
        public void SetToolBarButton(ToolBarAction toolAction, string caption, bool enabled, bool visible)
        {
            // An empty caption keeps the button's current text. For example, (Run, "", true, true)
            // enables and shows "myjobs.RunJobTemplate" with its caption unchanged. Errors are
            // logged and not thrown.
            try
            {
                ToolBase btn = GetButton(toolAction);
                if (btn != null)
                {
                    // The callers can be background event handlers, so the three property writes
                    // are done under the shared static lock.
                    lock (_clientLocker)
                    {
                        btn.SharedProps.Caption = caption.Equals(String.Empty) ? btn.SharedProps.Caption : caption;
                        btn.SharedProps.Enabled = enabled;
                        btn.SharedProps.Visible = visible;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("MC set toolbar exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Gets a toolbar button for the given action.
        /// </summary>
        public ToolBase GetButton(ToolBarAction button)
        {
            // Resolves the action to its command key and checks Exists before indexing. It returns
            // null when the manager is absent, the key is unknown or empty, or an error occurs,
            // which is logged.
            ToolBase returnMe = null;
            try
            {
                UltraToolbarsManagerWorkspace mgr = GetToolbarManager();

                if ((mgr != null) && mgr.Tools.Exists(ToolBarActionCommands(button)))
                  returnMe = mgr.Tools[ToolBarActionCommands(button)];
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("MC get exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }

            return returnMe;
        }


        /// <summary>
        /// Returns null when the toolbar workspace is not an UltraToolbarsManagerWorkspace.
        /// </summary>
        public UltraToolbarsManagerWorkspace GetToolbarManager()
        {
            return WorkItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;
        }

        /// <summary>
        /// The keys must match the strings used in GetToolbarButtons, and an action with no case
        /// maps to an empty string, which GetButton then does not find. The method is virtual so a
        /// subclass can map actions differently.
        /// </summary>
        internal virtual string ToolBarActionCommands(ToolBarAction actionType)
        {
            switch (actionType)
            {
                case ToolBarAction.Add:
                    return "myjobs.AddJobTemplate";
                case ToolBarAction.Enable:
                    return "myjobs.EnableJobTemplate";
                case ToolBarAction.Remove:
                    return "myjobs.RemoveJobTemplate";
                case ToolBarAction.Disable:
                    return "myjobs.DisableJobTemplate";
                case ToolBarAction.Run:
                    return "myjobs.RunJobTemplate";
                case ToolBarAction.Run2:
                    return "myjobs.RunJob";
                case ToolBarAction.Cancel:
                    return "myjobs.Cancel";
                case ToolBarAction.Edit:
                    return "myjobs.EditJobTemplate";
                case ToolBarAction.Failover:
                    return "myjobs.FailoverJobTemplate";
                case ToolBarAction.TestFailover:
                    return "myjobs.TestFailoverJobTemplate";
                case ToolBarAction.Resume:
                    return "myjobs.ResumeTestFailoverJobTemplate";
            }
            return string.Empty;
        }


        /// <summary>
        /// Handle external request to update smartpart info
        /// </summary>
        /// <param name="smartPartId">Id of smartpart to update</param>
        /// <param name="smartPartInfo">new info</param>
        public void UpdateSmartPart(string smartPartId, ISmartPartInfo smartPartInfo)
        {
            // Ids not found among the smart parts are ignored.
            object smartPart = WorkItem.SmartParts.Get(smartPartId);

            if (smartPart != null)
            {
                _workSpaceContainer.ApplySmartPartInfo(smartPart, smartPartInfo);
            }
        }

        /// <summary>
        /// Set only by ShowView, so it is null until a view has been shown.
        /// </summary>
        public IMyJobsView ActiveView { get { return _activeView; } }

        /// <summary>
        /// Before Run, these ids are the empty-GUID string.
        /// </summary>
        public string CurrentActivityId { get { return _currentActivityId;} }
        public string ActiveSmartPart { get { return _activeSmartPartShownId;} }
        public string JobViewModuleId { get { return _JobViewModuleId;} }
        public string UpcomingActivityId { get { return _upcomingActivityId;} }
        public string RecentActivityId { get { return _recentActivityId;} }
        /// <summary>
        /// Needs the navigation presenter that JobViewChangedHandler caches, and is called only
        /// from that handler after it has done so.
        /// </summary>
        internal void UpdateLastSelection()
        {
            _navigationPresenter.LastSelection = _selectedActivity;
        }
    }

}
