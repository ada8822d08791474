/*
 * Presenter for a list of job templates. It rebuilds that list from the job provider whenever an
 * inventory node, a physical node or a backup group is selected, and it patches the list in place
 * when a single template is added, edited or removed. The current selection lives in the work
 * item's State dictionary. When the selected listing items change, it recounts them by type and by
 * enabled flag, sets which toolbar and context-menu actions are available, and republishes the
 * selection as a local event. Toolbar commands read the selection back from the view and call the
 * job provider, either directly or through JobsToolbarFunctions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Infragistics.Win.UltraWinToolbars;

using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.JobModule.Interfaces;
using Zalvitec.ixleVan.Client.JobModule.Properties;
using Zalvitec.ixleVan.Client.JobModule.UIItems;
using Zalvitec.ixleVan.Client.JobModule.WorkItems;
using Zalvitec.ixleVan.Facade.Arguments;

using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Localization.Properties;

using JobModule = Zalvitec.ixleVan.Client.JobModule;

namespace Zalvitec.ixleVan.Client.JobModule.Presenters
{
    using Resources = Zalvitec.ixleVan.Client.JobModule.Properties.Resources;
    public class JobTemplateListingPresenter : PresenterBase, IDisposable
    {
        /// <summary>
        /// Carries the new and old selection to subscribers of SelectedJobListingItemsChanged.
        /// Either list can be null when the state value was missing or was not a list of listing
        /// items.
        /// </summary>
        public class SelectedJobListingItemsChangedEventArgs : EventArgs
        {
            public readonly List<JobTemplateListingItem> NewJobListingItem;
            public readonly List<JobTemplateListingItem> OldJobListingItem;

            public SelectedJobListingItemsChangedEventArgs(
                List<JobTemplateListingItem> theNewJobListingItem,
                List<JobTemplateListingItem> theOldJobListingItem)
            {
                this.NewJobListingItem = theNewJobListingItem;
                this.OldJobListingItem = theOldJobListingItem;
            }
        }

        /// <summary>
        /// Set by property injection through JobService and used by both the rebuild logic and the
        /// run, failover and search calls.
        /// </summary>
        private IJobProvider _jobService;
        private IInventoryProvider _inventoryService;
        /// <summary>
        /// Work item that owns this presenter. It supplies the State dictionary, the toolbar
        /// buttons, the test-failover dialog and the SwitchSelectedGroup service.
        /// </summary>
        private readonly JobListWorkItem _workItem;
        /// <summary>
        /// Set through the write-only View property. Nearly every handler calls it, so it must be
        /// assigned before any event or command reaches this presenter.
        /// </summary>
        private IJobTemplateListingView _view;
        private IConnectionProvider _connectionService;
        /// <summary>
        /// The list of rows that the view shows. UpdateJobs replaces it with a new instance, while
        /// JobTemplateChangedHandler edits the current instance in place, so an earlier reference
        /// to it does not see later rebuilds.
        /// </summary>
        private BindingList<JobTemplateListingItem> _jobTemplateListingItems;
        /// <summary>
        /// True when the last backup-group selection resolved no member node. UpdateJobs reads it
        /// only while a backup group is selected, and then lists only the group's own templates.
        /// </summary>
        private bool _isBackupGroupRootNode = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="JobTemplateListingPresenter"/> class.
        /// </summary>
        [InjectionConstructor]
        public JobTemplateListingPresenter([ServiceDependency] JobListWorkItem workItem)
        {
            // Registers the presenter in the work item's Items collection; Dispose removes it
            // again together with the view.
            _workItem = workItem;
            _workItem.Items.Add(this);

            // Starts empty so the view has something to bind before the first selection event
            // arrives.
            _jobTemplateListingItems = new BindingList<JobTemplateListingItem>();
        }

        #region Disposable Pattern
        private bool _disposedValue = false;
        /// <summary>
        /// Removal from the work item happens only on the first call with disposing set to true.
        /// The flag is set on every path, so a later call does nothing either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposedValue)
            {
                if (disposing)
                {
                    // Dispose of managed objects.
                    if (_workItem != null)
                    {
                        _workItem.Items.Remove(this);
                        // The view is removed together with the presenter, so the view's
                        // registration ends with the presenter's lifetime.
                        _workItem.Items.Remove(_view);
                    }
                }
            }
            this._disposedValue = true;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion

        /// <summary>
        /// Descendants scope limits delivery to subscribers in this work item and its child work
        /// items.
        /// </summary>
        [EventPublication("local://SelectedJobTemplateChanged", PublicationScope.Descendants)]
        public event EventHandler<SelectedJobListingItemsChangedEventArgs> SelectedJobListingItemsChanged;

        /// <summary>
        /// Raised from SelectedJobListingItemsStateChangedHandler, after the buttons have been
        /// updated, and only when at least one handler is attached.
        /// </summary>
        internal void OnJobListingNodeSelectedChanged(
            List<JobTemplateListingItem> newSelectedJobListingItems,
            List<JobTemplateListingItem> oldSelectedJobListingItems)
        {
            if (SelectedJobListingItemsChanged != null)
            {
                SelectedJobListingItemsChanged(this, new SelectedJobListingItemsChangedEventArgs(newSelectedJobListingItems, oldSelectedJobListingItems));
            }
        }

        /// <summary>
        /// Raised by EditJobButtonClicked with the ID and type of the first selected row.
        /// </summary>
        [EventPublication("Global:ixleVan//JobTemplateEdit", PublicationScope.Global)]
        public event EventHandler<JobIdentifierEventArgs> EditSelectedJobListingItem;

        /// <summary>
        /// Event to publish when switching to MyJobs tools
        /// </summary>
        [EventPublication("Global::ixleVan/Client/ChangeView", PublicationScope.Global)]
        public event EventHandler<MyJobsChangeViewEventArgs> ChangeView;

        /// <summary>
        /// Write-only injected service. GetConnectionAndId uses it to look up the connection that
        /// an inventory node came from.
        /// </summary>
        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            set { _connectionService = value; }
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            private get { return _inventoryService; }
            set { _inventoryService = value; }
        }

        /// <summary>
        /// Write-only, so the presenter can reach the view but other code cannot read it back
        /// through this property.
        /// </summary>
        internal IJobTemplateListingView View
        {
            set { _view = value; }
        }

        /// <summary>
        /// Exposes the live list that UpdateJobs replaces and the template-change handler edits.
        /// Assigning it swaps the list without refreshing the view.
        /// </summary>
        internal BindingList<JobTemplateListingItem> JobTemplateListingItems
        {
            get { return _jobTemplateListingItems; }
            set { _jobTemplateListingItems = value; }
        }

        /// <summary>
        /// Backed by the work item's State dictionary rather than a field. It reads null when the
        /// key is unset or holds another type. Assigning it goes through State, and
        /// SelectedJobListingItemsStateChangedHandler handles that key.
        /// </summary>
        [State("SelectedJobListingItems")]
        internal List<JobTemplateListingItem> SelectedJobListingItems
        {
            get { return _workItem.State["SelectedJobListingItems"] as List<JobTemplateListingItem>; }
            set { _workItem.State["SelectedJobListingItems"] = value; }
        }

        /// <summary>
        /// Nodes whose jobs are currently listed. The selection handlers store them after the
        /// rebuild, and UpdateJobs() and IsBackupJobForSelectedNode read them later.
        /// </summary>
        [State("SelectedInventoryNodes")]
        internal List<IInventoryNode> SelectedInventoryNodes
        {
            get { return _workItem.State["SelectedInventoryNodes"] as List<IInventoryNode>; }
            set { _workItem.State["SelectedInventoryNodes"] = value; }
        }

        /// <summary>
        /// Non-null while a backup group drives the list. The inventory handlers clear it when real
        /// nodes are selected.
        /// </summary>
        [State("SelectedBackupGroup")]
        internal BackupGroupDTO SelectedBackupGroup
        {
            get { return _workItem.State["SelectedBackupGroup"] as BackupGroupDTO; }
            set { _workItem.State["SelectedBackupGroup"] = value; }
        }

        [ServiceDependency]
        public IJobProvider JobService
        {
            private get { return _jobService; }
            set { _jobService = value; }
        }

        /// <summary>
        /// Enabled/Disabled/Restore/Backup/Replication/TotalSelected counters are only filled by
        /// GetJobsCount and keep their old values until it runs again.
        /// </summary>
        public int EnabledJobsCount
        {
            get;
            set;
        }

        public int DisabledJobsCount
        {
            get;
            set;
        }

        public int RestoreJobsCount
        {
            get;
            set;
        }

        public int BackupJobsCount
        {
            get;
            set;
        }

        public int ReplicationJobsCount
        {
            get;
            set;
        }

        public int TotalSelectedJobsCount
        {
            get;
            set;
        }

        /// <summary>
        /// The remove, disable and enable actions pass the templates currently selected in the
        /// view, not the State selection, to JobsToolbarFunctions.
        /// </summary>
        internal void RemoveJob()
        {
            JobsToolbarFunctions.RemoveJobTemplate(JobService, InventoryService, GetSelectedJobTemplates());
        }

        internal void DisableJob()
        {
            JobsToolbarFunctions.DisableJobs(JobService,InventoryService,GetSelectedJobTemplates());
        }

        internal void EnableJob()
        {
            JobsToolbarFunctions.EnableJobs(JobService, InventoryService, GetSelectedJobTemplates());
        }

        /// <summary>
        /// Selected rows whose DTO is null are dropped, so the result can be shorter than the
        /// selection. For example, 3 selected rows with one null DTO give 2 templates.
        /// </summary>
        public List<JobTemplateDTO> GetSelectedJobTemplates()
        {
            List<JobTemplateListingItem> selectedJobListingItems = _view.GetSelectedJobListingItems();
            List<JobTemplateDTO> result = (from jobListingItem in selectedJobListingItems where jobListingItem.GetDTO() != null select jobListingItem.GetDTO()).ToList();
            return result;
        }

        internal void GoToMyJob()
        {
            // Acts only when exactly one row is selected; with zero or several rows the method
            // does nothing.
            List<JobTemplateListingItem> jobListingItems = _view.GetSelectedJobListingItems();

            if (jobListingItems.Count == 1)
            {
                // The group is switched before the sub-view is picked, so the MyJobs tools are
                // active when ChangeView arrives.
                _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
                JobTemplateDTO selectedJobData = jobListingItems[0].GetDTO();
                ActivityTypes subViewToDisplay = 0;
                // Picks the sub-view as follows: an enabled template with no recurrence schedule
                // maps to Scheduled, an enabled one with a schedule maps to ActiveJob, and a
                // disabled one maps to DisabledJob.
                if (selectedJobData.IsEnabled)
                {
                    subViewToDisplay = selectedJobData.RecurrenceSchedule == null ? ActivityTypes.Scheduled : ActivityTypes.ActiveJob;
                }
                else
                {
                    subViewToDisplay = ActivityTypes.DisabledJob;
                }
                if (ChangeView != null)
                {
                    ChangeView(this, new MyJobsChangeViewEventArgs(subViewToDisplay, selectedJobData));
                }
            }
        }

        internal void RestoreJob(JobTemplateListingItem jobTemplateListingItem)
        {
        }

        /// <summary>
        /// Asks the user to confirm, with a different message for one job than for several, then
        /// starts the jobs on a thread pool thread so the UI does not wait for the service calls.
        /// An empty list only logs entry and exit.
        /// </summary>
        internal void RunJobNow(List<JobTemplateListingItem> itemsToRun)
        {
            Logger.Get().EnterMethod("JobTemplateListingPresenter.RunJobNow");

            if (itemsToRun.Count > 1)
            {
                if (MessageBox.Show(ixleVanCommonStrings.ConfirmRunAllJobsMessage,
                    ixleVanCommonStrings.ConfirmRunJob,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // The worker reads itemsToRun after this method has returned, so the caller
                    // must not change that list afterwards.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(c =>
                    {
                        // The try surrounds the whole loop. An exception from one
                        // RunJobTemplateNow call ends the loop, so later templates are not
                        // started, and the error is written only as a debug message.
                        try
                        {
                            foreach (JobTemplateListingItem itemListing in itemsToRun)
                            {
                                JobTemplateDTO jobTemplateDTO = itemListing.GetDTO();
                                Logger.Get().WriteObject(string.Format("Calling RunJobTemplateNow on template {0}.", jobTemplateDTO.Name), jobTemplateDTO, true);
                                // Each template is started with its own call that carries a single
                                // ID.
                                _jobService.RunJobTemplateNow(new[] { jobTemplateDTO.ID });
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Get().WriteDebug("RunJobTemplateNow threw an exception: {0}", ex.Message);
                        }
                    }));
                    // Switches to MyJobs right after queuing, without waiting for the worker, so
                    // the view can change before the jobs have actually been submitted.
                    _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
                }
            }
            else if (itemsToRun.Count == 1)
            {
                if (MessageBox.Show(ixleVanCommonStrings.ConfirmRunJobMessage, ixleVanCommonStrings.ConfirmRunJob,

                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(c =>
                    {
                        try
                        {
                            JobTemplateDTO jobTemplateDTO = itemsToRun[0].GetDTO();
                            Logger.Get().WriteObject(string.Format("Calling RunJobTemplateNow on template {0}.", jobTemplateDTO.Name), jobTemplateDTO, true);
                            _jobService.RunJobTemplateNow(new[] { jobTemplateDTO.ID });
                        }
                        catch (Exception ex)
                        {
                            Logger.Get().WriteDebug("RunJobTemplateNow threw an exception: {0}", ex.Message);
                        }
                    }));
                    _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
                }
            }

            Logger.Get().LeaveMethod("JobTemplateListingPresenter.RunJobNow");
        }

        /// <summary>
        /// Works on the first item only, which must be a replication template because the cast
        /// below requires it. The state handler enables Failover only when the single selected job
        /// is a replication job.
        /// </summary>
        internal void RunReplicationFailover(List<JobTemplateListingItem> itemsToRun)
        {
            Logger.Get().EnterMethod("JobTemplateListingPresenter.RunReplicationFailover");
            if (itemsToRun.Count < 1)
            {
                return;
            }
            JobTemplateDTO selectedJobTemplate = itemsToRun[0].GetDTO();
            if (selectedJobTemplate == null)
            {
                return;
            }
            // IsFailedOver decides the direction. A template that is not failed over gets a
            // failover, and one that is already failed over gets a failback; both go through the
            // same RunJobTemplateFailoverNow call.
            bool isFailingOver = ((ReplicationJobTemplateDTO)selectedJobTemplate).IsFailedOver == false;
            if (MessageBox.Show(
                isFailingOver ?
                ixleVanCommonStrings.ReplicationAskToConfirmFailover :
                ixleVanCommonStrings.ReplicationAskToConfirmFailback,
                isFailingOver ?
                ixleVanCommonStrings.ReplicationConfirmFailover :
                ixleVanCommonStrings.ReplicationConfirmFailback,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                // Declining the first dialog ends the method with nothing sent to the service.
                return;
            }

            // The second dialog only chooses whether to sync first. Any answer other than Yes
            // still runs the operation, just without sync.
            DialogResult syncConfirmation = MessageBox.Show(
                isFailingOver ?
                ixleVanCommonStrings.ReplicationAskToSyncBeforeFailover :
                ixleVanCommonStrings.ReplicationAskToSyncBeforeFailback,
                ixleVanCommonStrings.ReplicationConfirmSync,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);

            bool isSyncEnabled = syncConfirmation == DialogResult.Yes;

            // Runs synchronously on the calling thread, unlike RunJobNow, which queues its work to
            // the thread pool.
            JobService.RunJobTemplateFailoverNow(selectedJobTemplate.ID, isSyncEnabled);

            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            Logger.Get().LeaveMethod("JobTemplateListingPresenter.RunReplicationFailover");
        }

        /// <summary>
        /// Reached both from the global test-failover event and directly from
        /// ReplicationTestFailoverJobButton_ToolClick, which builds the event arguments itself.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//TestFailoverDialogEven", ThreadOption.UserInterface)]
        public void RunReplicationTestFailover(object sender, DataEventArgs<JobTemplateDTO> eventArgs)
        {
            Logger.Get().EnterMethod("JobTemplateListingPresenter.RunReplicationTestFailover");

            JobTemplateDTO selectedJobTemplate = eventArgs.Data;
            if (selectedJobTemplate == null)
            {
                return;
            }

            // Reads the app setting ShowTestFailoverDialog, which defaults to false. It chooses
            // between a plain Yes/No question and the work item's own test-failover dialog.
            bool showconfirmation = Zalvitec.Common.AppConfigHelper.GetValue("ShowTestFailoverDialog", false);
            if (!showconfirmation)
            {
                if (MessageBox.Show(ixleVanCommonStrings.ReplicationAskToTestFailover,
                        ixleVanCommonStrings.ReplicationConfirmTestFailover,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) ==
                    DialogResult.Yes)
                {
                    // With the plain question, Yes starts the test failover with the second
                    // argument set to false; No does nothing.
                    JobService.RunJobTemplateTestFailoverNow(selectedJobTemplate.ID, false);
                }
            }
            else
            {
                // The second argument follows the dialog's answer: Yes passes true and No passes
                // false. Any other result, such as closing the dialog, starts nothing.
                DialogResult result = this._workItem.ShowTestFailoverDialog();
                if (result == DialogResult.Yes)
                {
                    JobService.RunJobTemplateTestFailoverNow(selectedJobTemplate.ID, true);
                }
                if (result == DialogResult.No)
                {
                    JobService.RunJobTemplateTestFailoverNow(selectedJobTemplate.ID, false);
                }
            }

            // Reached whether or not a test failover was started, so the group switches to MyJobs
            // even after the user declines.
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            Logger.Get().LeaveMethod("JobTemplateListingPresenter.RunReplicationTestFailover");
        }

        /// <summary>
        /// The toolbar button can be null when the toolbar has not been built yet. The context-menu
        /// entry is updated in every case, so the two stay in step once both exist.
        /// </summary>
        internal void SetButtonEnable(JobListWorkItem.JobListAction button, bool shouldBeEnabled)
        {
            ToolBase currentTb = _workItem.GetToolbarButton(button);
            if (currentTb != null)
            {
                currentTb.SharedProps.Enabled = shouldBeEnabled;
            }
            _view.SetContextMenuButtonEnable(button, shouldBeEnabled);
        }

        /// <summary>
        /// Remembers what the Enable/Disable command will do when clicked: true enables the
        /// selected jobs and false disables them.
        /// </summary>
        private bool _shouldBeEnabled = true;
        /// <summary>
        /// With enable set to true, the button shows the start image and the Enable caption, and
        /// RunNow is disabled. With false it shows the disabled image and the Disable caption, and
        /// RunNow is left as it was.
        /// </summary>
        internal void SetEnableDisableButton(bool enable)
        {
            _shouldBeEnabled = enable;
            ToolBase button = _workItem.GetToolbarButton(JobListWorkItem.JobListAction.EnableDisable);
            // the button is there once the Inventory toolbar was built (GetToolbarButton: else null)
            if (enable)
            {
                if (button != null)
                {
                    button.SharedProps.AppearancesSmall.Appearance.Image = Resources.JobStart16x16;
                    button.SharedProps.Caption = ixleVanCommonStrings.Enable;
                }

                SetButtonEnable(JobListWorkItem.JobListAction.RunNow, false);
            }
            else if (button != null)
            {
                button.SharedProps.AppearancesSmall.Appearance.Image = Resources.JobDisabled16x16;
                button.SharedProps.Caption = ixleVanCommonStrings.Disable;
            }
            // The context menu is switched even when the toolbar button does not exist yet.
            _view.SwitchEnableDisableContextMenuButton(enable);
        }

        /// <summary>
        /// Linear scan for an exact string match against the template's ExcludedVms. That list must
        /// not be null.
        /// </summary>
        internal bool IsExcluded(BackupJobTemplateDTO jobTemplateDTO, string uuid)
        {
            foreach (string item in jobTemplateDTO.ExcludedVms)
            {
                if (item == uuid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns early and keeps the previous counts when no selection is stored. Enabled plus
        /// Disabled always equals Total, while the three type counters can add up to less when
        /// other job types are selected.
        /// </summary>
        internal void GetJobsCount()
        {
            if (SelectedJobListingItems == null)
            {
                return;
            }

            // Example: an enabled backup job, a disabled backup job and an enabled replication job
            // give Total 3, Enabled 2, Disabled 1, Backup 2, Replication 1 and Restore 0.
            TotalSelectedJobsCount = SelectedJobListingItems.Count;
            BackupJobsCount = 0;
            ReplicationJobsCount = 0;
            RestoreJobsCount = 0;
            DisabledJobsCount = 0;
            EnabledJobsCount = 0;

            // Locks the list object held in State, the same object that IsSelectedJobRunning,
            // SetFailoverButtonCaption and the state handler lock while they iterate.
            lock (SelectedJobListingItems)
            {
                foreach (JobTemplateListingItem jobTemplateListingItem in SelectedJobListingItems)
                {
                    JobTemplateDTO jobDto = jobTemplateListingItem.GetDTO();
                    if (jobDto.IsEnabled)
                    {
                        EnabledJobsCount++;
                    }
                    else
                    {
                        DisabledJobsCount++;
                    }
                    switch (jobDto.Type)
                    {
                        case JobTypes.Backup: BackupJobsCount++;
                            break;
                        case JobTypes.Replication: ReplicationJobsCount++;
                            break;
                        case JobTypes.Restore: RestoreJobsCount++;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Walks from the node up through Parent to the root and appends an identifier for each
        /// level into the caller's list. Only the "ha-host" case checks for a duplicate before
        /// adding.
        /// </summary>
        private void PullAllInheritedObjectRefIDs(List<string> objectRefIDs, InventoryNodeDTO inventoryNodeDTO)
        {
            // Nodes whose reference ID equals the literal "ha-host" contribute their Name instead,
            // and only once.
            if (inventoryNodeDTO.VirtualizationObjectRefID == "ha-host")
            {
                if (!IsHostAdded(objectRefIDs, inventoryNodeDTO.Name))
                {
                    objectRefIDs.Add(inventoryNodeDTO.Name);
                }
            }
            else if (inventoryNodeDTO is VirtualMachineNodeDTO)
            {
                // A virtual machine contributes its parent host's name before its own reference
                // ID. If that host is an "ha-host" node, the IsHostAdded check stops its name from
                // being added a second time when the walk reaches it.
                objectRefIDs.Add(((VirtualMachineNodeDTO)inventoryNodeDTO).ParentHostSystemNodeDTO.Name);
                objectRefIDs.Add(inventoryNodeDTO.VirtualizationObjectRefID);
            }
            else
            {
                objectRefIDs.Add(inventoryNodeDTO.VirtualizationObjectRefID);
            }

            // The recursion ends at the first node with no parent. Example: a virtual machine
            // under an "ha-host" host H under cluster C yields [H, vm reference, C reference].
            if (inventoryNodeDTO.Parent != null)
            {
                PullAllInheritedObjectRefIDs(objectRefIDs, inventoryNodeDTO.Parent);
            }
        }

        /// <summary>
        /// Equivalent to a Contains check on the list.
        /// </summary>
        private bool IsHostAdded(List<string> objectRefIDs, string hostName)
        {
            foreach (string currentID in objectRefIDs)
            {
                if (currentID == hostName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds from the stored node selection. It does nothing when no nodes were ever stored,
        /// and JobChangedHandler relies on it.
        /// </summary>
        private void UpdateJobs()
        {
            if (SelectedInventoryNodes != null)
            {
                var eventArgs = new DataEventArgs<IInventoryNode[]>(SelectedInventoryNodes.ToArray());
                UpdateJobs(eventArgs);
            }
        }

        /// <summary>
        /// Always discards the current rows and builds a new list. With no nodes and no group, the
        /// list ends up empty, Add is disabled and the view is refreshed.
        /// </summary>
        private void UpdateJobs(DataEventArgs<IInventoryNode[]> e)
        {
            _jobTemplateListingItems = new BindingList<JobTemplateListingItem>();
            List<JobTemplateDTO> jobTemplateListings = new List<JobTemplateDTO>();
            List<string> uniqueIdentifiers = new List<string>();
            List<Guid> connectionsProcessed = new List<Guid>();

            // A selected backup group alone is enough to produce rows, even when no nodes are
            // passed.
            if (e.Data.Length != 0 || SelectedBackupGroup != null)
            {
                if (SelectedBackupGroup != null)
                {
                    List<JobTemplateDTO> templates = new List<JobTemplateDTO>();
                    // For a group member node, also lists the ungrouped backup templates on the
                    // same connections. For the group root, only the group's own templates are
                    // listed.
                    if (!_isBackupGroupRootNode)
                    {
                        foreach (IInventoryNode node in e.Data)
                        {
                            WebServiceConnectionDTO connection;
                            // The out parameter replaces uniqueIdentifiers on every node, so each
                            // lookup uses only that node's identifiers.
                            GetConnectionAndId(node, out connection, out uniqueIdentifiers);
                            if (connection != null)
                            {
                                if (!connectionsProcessed.Contains(connection.ID))
                                    connectionsProcessed.Add(connection.ID);
                            }
                            // Templates from all nodes accumulate first and are filtered once
                            // after the loop.
                            templates.AddRange(_jobService.GetJobTemplateListings(uniqueIdentifiers.ToArray()));
                        }

                        foreach (JobTemplateDTO templateDTO in templates)
                        {
                            // Keeps only backup templates from a connection seen in this call that
                            // belong to no backup group.
                            if ((templateDTO is BackupJobTemplateDTO) &&
                                connectionsProcessed.Contains(((BackupJobTemplateDTO)templateDTO).InventorySourceId) &&
                                ((BackupJobTemplateDTO)templateDTO).BackupGroupId == Guid.Empty)
                            {
                                // The exclusion check looks at the first selected node only, and
                                // applies only when that node is a virtual machine.
                                if (!(e.Data[0] is VirtualMachineNodeDTO) ||
                                    !(IsExcluded(templateDTO as BackupJobTemplateDTO, ((VirtualMachineNodeDTO)e.Data[0]).UUID)))
                                {
                                    jobTemplateListings.Add(templateDTO);
                                }
                            }
                        }
                    }

                    // One search object is used twice, once with IsEnabled set to true and once
                    // with false, and the results are merged so that enabled and disabled group
                    // templates both appear.
                    JobSearchTemplateDTO jobSearchTemplate = new JobSearchTemplateDTO(Guid.NewGuid());
                    jobSearchTemplate.MarkChanged();
                    jobSearchTemplate.JobType = JobTypes.Backup;
                    jobSearchTemplate.BackupGroupID = SelectedBackupGroup.ID;
                    jobSearchTemplate.IsEnabled = true;
                    List<JobTemplateDTO> groupTemplates = _jobService.TemplateSearch(jobSearchTemplate);
                    jobSearchTemplate.IsEnabled = false;
                    groupTemplates.AddRange(_jobService.TemplateSearch(jobSearchTemplate));

                    foreach (JobTemplateDTO template in groupTemplates)
                    {
                        if (template.RecurrenceSchedule != null)
                        {
                            // The next run time is computed by the service and stored on the
                            // template's schedule before the row is created.
                            DateTime nextOccurrence = JobService.FillNextOccurrence(template.RecurrenceSchedule);
                            template.RecurrenceSchedule.NextRecurrence = nextOccurrence;
                        }
                    }
                    jobTemplateListings.AddRange(groupTemplates);
                }
                else
                {
                    List<JobTemplateDTO> templates = new List<JobTemplateDTO>();
                    // All backup groups are fetched once per rebuild and matched against each node
                    // below.
                    List<BackupGroupDTO> groups = JobService.GetAllBackupGroups();

                    foreach (IInventoryNode node in e.Data)
                    {
                        WebServiceConnectionDTO connection;
                        GetConnectionAndId(node, out connection, out uniqueIdentifiers);

                        if (connection != null)
                        {
                            if (!connectionsProcessed.Contains(connection.ID))
                                connectionsProcessed.Add(connection.ID);
                        }

                        templates.AddRange(_jobService.GetJobTemplateListings(uniqueIdentifiers.ToArray()));

                        // Filters the accumulated list on each iteration, so templates from
                        // earlier nodes are checked again. The Distinct step at the end removes
                        // the repeats.
                        foreach (JobTemplateDTO templateDTO in templates)
                        {
                            if (templateDTO is BackupJobTemplateDTO)
                            {
                                if (connectionsProcessed.Contains(((BackupJobTemplateDTO)templateDTO).InventorySourceId) &&
                                    ((BackupJobTemplateDTO)templateDTO).BackupGroupId == Guid.Empty)
                                {
                                    if (!(e.Data[0] is VirtualMachineNodeDTO) ||
                                        !(IsExcluded(templateDTO as BackupJobTemplateDTO, ((VirtualMachineNodeDTO)e.Data[0]).UUID)))
                                    {
                                        jobTemplateListings.Add(templateDTO);
                                    }
                                }
                            }
                            else if (templateDTO is ReplicationJobTemplateDTO)
                            {
                                // Replication templates qualify when their source connection was
                                // seen in this call; there is no group or exclusion test for them.
                                if (connectionsProcessed.Contains(((ReplicationJobTemplateDTO)templateDTO).SourceConnectionId))
                                {
                                    jobTemplateListings.Add(templateDTO);
                                }
                            }
                        }

                        List<BackupGroupDTO> selectedGroups = new List<BackupGroupDTO>();

                        foreach (BackupGroupDTO group in groups)
                        {
                            foreach (BackupGroupMemberDTO member in group.Members)
                            {
                                // A group matches when one of its members has the node's reference
                                // ID on the node's connection. A null node or connection never
                                // matches.
                                if (node != null &&
                                    member.InvNodeRefID == node.VirtualizationObjectRefID &&
                                    connection != null &&
                                    member.InvSrcConnID == connection.ID)
                                {
                                    selectedGroups.Add(group);
                                    // One matching member is enough, so a group is added at most
                                    // once per node.
                                    break;
                                }
                            }
                        }

                        foreach (BackupGroupDTO group in selectedGroups)
                        {
                            JobSearchTemplateDTO jobSearchTemplate = new JobSearchTemplateDTO(Guid.NewGuid());
                            jobSearchTemplate.MarkChanged();
                            jobSearchTemplate.JobType = JobTypes.Backup;
                            jobSearchTemplate.BackupGroupID = group.ID;
                            // This search leaves IsEnabled unset, unlike the two-pass search in
                            // the group branch, and a null result is skipped.
                            List<JobTemplateDTO> groupTemplates = _jobService.TemplateSearch(jobSearchTemplate);
                            if (groupTemplates != null)
                            {
                                foreach (JobTemplateDTO template in groupTemplates)
                                {
                                    if (template.RecurrenceSchedule != null)
                                    {
                                        DateTime nextOccurrence = JobService.FillNextOccurrence(template.RecurrenceSchedule);
                                        template.RecurrenceSchedule.NextRecurrence = nextOccurrence;
                                    }
                                }
                                jobTemplateListings.AddRange(groupTemplates);
                            }
                        }
                    }
                }

                // Duplicates, as decided by JobTemplateComparer, are removed, and Distinct keeps
                // the first occurrence in its original order.
                jobTemplateListings = jobTemplateListings.Distinct(new JobTemplateComparer()).ToList();
                jobTemplateListings.ForEach(x => _jobTemplateListingItems.Add(new JobTemplateListingItem(x)));
            }
            // Add stays available whenever there is something to add to, either nodes or a group.
            SetButtonEnable(JobListWorkItem.JobListAction.Add, ((e.Data.Length > 0) || (SelectedBackupGroup != null)));
            
            _view.RefreshData();
        }

        /// <summary>
        /// Resolves a node's connection and the identifiers used to look up its templates. Node
        /// types matching neither branch yield a null connection and an empty identifier list.
        /// </summary>
        private void GetConnectionAndId(IInventoryNode inventoryDTO, out WebServiceConnectionDTO connection, out List<string> uniqueIdentifiers)
        {
            connection = null;
            uniqueIdentifiers = new List<string>();
            // The physical-machine test runs first, so a node matching both types takes the
            // physical path, which uses the node name as its only identifier.
            if (inventoryDTO is PhysicalMachineInventoryNodeDTO)
            {
                connection = _connectionService.SearchForPhysicalCredentials(inventoryDTO.ConnectionName);
                uniqueIdentifiers.Add(inventoryDTO.Name);
            }
            else if (inventoryDTO is InventoryNodeDTO)
            {
                connection = _connectionService.SearchForCredentials(inventoryDTO.ConnectionName);
                // Other inventory nodes use every identifier from the node up to the root.
                PullAllInheritedObjectRefIDs(uniqueIdentifiers, (InventoryNodeDTO)inventoryDTO);
            }
        }

        /// <summary>
        /// A backup template belongs to the selection when any selected node matches it by
        /// reference ID or by name. The answer is false when nothing is selected.
        /// </summary>
        private bool IsBackupJobForSelectedNode(BackupJobTemplateDTO jobTemplateDTO)
        {
            if (SelectedInventoryNodes == null)
            {
                return false;
            }

            return SelectedInventoryNodes.OfType<IInventoryNode>().Any(invNode => invNode.VirtualizationObjectRefID == jobTemplateDTO.InventoryNodeVirtualizationObjectId
                                                               || invNode.Name == jobTemplateDTO.InventoryNodeName);
        }

        /// <summary>
        /// SelectedJobListingItems must be set, since it is locked below; the state handler calls
        /// this only after counting at least one selected job.
        /// </summary>
        internal bool IsSelectedJobRunning()
        {
            bool result = false;
            List<JobDTO> jobListings = JobService.GetJobListings();
            // When the service lists no jobs at all, the answer is false without looking at the
            // selection, and the physical-machine check is not reached.
            if (jobListings == null || jobListings.Count == 0)
            {
                return false;
            }

            lock (SelectedJobListingItems)
            {
                foreach (JobTemplateListingItem jobTemplateListingItem in SelectedJobListingItems)
                {
                    JobTemplateDTO jobDto = jobTemplateListingItem.GetDTO();

                    // Physical backups are recognised by a reference ID equal to the name of the
                    // PhysicalMachine enum value, and they are checked through the inventory
                    // service instead of the job list.
                    if (jobDto is BackupJobTemplateDTO && ((BackupJobTemplateDTO)jobDto).InventoryNodeVirtualizationObjectId == InventorySourceTypes.PhysicalMachine.ToString())
                    {
                        if (((BackupJobTemplateDTO)jobDto).BackupGroupId == Guid.Empty)
                        {
                            result = _inventoryService.IsBackingUpPhysicalMachine(((BackupJobTemplateDTO)jobDto).InventoryNodeName);
                        }
                        else
                        {
                            // A grouped physical backup counts as running when any member machine
                            // is currently being backed up.
                            BackupGroupDTO group = JobService.GetBackupGroupById(((BackupJobTemplateDTO)jobDto).BackupGroupId);
                            if (group != null && group.Members != null)
                            {
                                foreach (BackupGroupMemberDTO member in group.Members)
                                {
                                    if (_inventoryService.IsBackingUpPhysicalMachine(member.NodeName))
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Finds jobs whose current template version matches this template's
                        // version and takes the first match. Queued or Running gives true, and no
                        // match gives false, the default for bool.
                        result = (from job in jobListings where JobService.GetCurrentTemplateVersionId(job.TemplateVersionID) == jobDto.TemplateVersionId select job).Select(job => job.State.Equals(JobStateTypes.Queued) || job.State.Equals(JobStateTypes.Running)).FirstOrDefault();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Shows Failback when the Failover button is enabled and some selected replication job is
        /// failed over; in every other case it shows Failover. Nothing changes while the toolbar
        /// button does not exist.
        /// </summary>
        internal void SetFailoverButtonCaption()
        {
            lock (SelectedJobListingItems)
            {
                ToolBase button = _workItem.GetToolbarButton(JobListWorkItem.JobListAction.Failover);
                if (button != null)
                {
                    string caption = ixleVanCommonStrings.ReplicationButtonFailover;
                    if (button.SharedProps.Enabled)
                    {
                        if (SelectedJobListingItems.Exists(jobItem => jobItem.Type.Equals(JobTypes.Replication) &&
                                                                      ((ReplicationJobTemplateDTO)jobItem.GetDTO()).IsFailedOver))
                        {
                            caption = ixleVanCommonStrings.ReplicationButtonFailback;
                        }
                    }
                    button.SharedProps.Caption = caption;
                    // The context-menu caption is set only inside this block, so it follows the
                    // toolbar button.
                    _view.SetContextMenuButtonCaption(caption);
                }
            }
        }

        #region Event Handlers

        /// <summary>
        /// Command handlers are bound by the command names in their attributes and act on the
        /// view's current selection.
        /// </summary>
        [CommandHandler("jobmodule.jobListingRemove")]
        public void RemoveJobButton_ToolClick(object sender, EventArgs e)
        {
            RemoveJob();
        }

        [CommandHandler("jobmodule.jobListingEnableDisable")]
        public void EnableDisableJobButton_ToolClick(object sender, EventArgs e)
        {
            // _shouldBeEnabled was set by the last SetEnableDisableButton call and decides which
            // of the two actions this click runs.
            if (_shouldBeEnabled)
            {
                EnableJob();
            }
            else
            {
                DisableJob();
            }
            // The job list is reloaded after the change so the enabled state shown is up to date.
            _view.RefreshJobList();
        }

        [CommandHandler("jobmodule.jobListingRunNow")]
        public void RunJobButton_ToolClick(object sender, EventArgs e)
        {
            RunJobNow(_view.GetSelectedJobListingItems());
        }

        [CommandHandler("jobmodule.jobListingRestore")]
        public void RestoreButton_ToolClick(object sender, EventArgs e)
        {
            // Indexes the first selected row, so at least one row must be selected.
            RestoreJob(_view.GetSelectedJobListingItems()[0]);
        }

        [CommandHandler("jobmodule.jobListingConfigure")]
        public void ConfigureJobButton_ToolClick(object sender, EventArgs e)
        {
        }

        [CommandHandler("jobmodule.jobListingCancel")]
        public void CancelJobButton_ToolClick(object sender, EventArgs e)
        {
        }

        [CommandHandler("jobmodule.jobListingEdit")]
        public void EditJobButton_ToolClick(object sender, EventArgs e)
        {
            EditJobButtonClicked();
        }

        [CommandHandler("jobmodule.replicationJobListingFailover")]
        public void ReplicationFailoverJobButton_ToolClick(object sender, EventArgs e)
        {
            RunReplicationFailover(_view.GetSelectedJobListingItems());
        }

        [CommandHandler("jobmodule.replicationJobListingTestFailover")]
        public void ReplicationTestFailoverJobButton_ToolClick(object sender, EventArgs e)
        {
            List<JobTemplateListingItem> items = _view.GetSelectedJobListingItems();
            // Stops when nothing is selected or the first row has no template, then hands the
            // template to the same method that serves the global event.
            if (items.Count < 1 || items[0].GetDTO() == null)
            {
                return;
            }
            RunReplicationTestFailover(sender, new DataEventArgs<JobTemplateDTO>(items[0].GetDTO()));
        }

        //Happens when Edit button is clicked
        public void EditJobButtonClicked()
        {
            // The view is asked for its selection twice. Only the first selected row is sent, and
            // only when something is subscribed.
            List<JobTemplateListingItem> items = _view.GetSelectedJobListingItems();
            if (items.Count > 0)
            {
                var selectedItem = _view.GetSelectedJobListingItems()[0];
                if (selectedItem != null && EditSelectedJobListingItem != null)
                    EditSelectedJobListingItem(this, new JobIdentifierEventArgs(selectedItem.ID, selectedItem.Type));
            }
        }

        /// <summary>
        /// A non-empty node selection clears the group. An empty one restores the last virtual
        /// backup group and its remembered member node, so the view returns to what that group
        /// showed before.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventorySelectedChanged", ThreadOption.UserInterface)]
        public void InventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            if (e.Data.Length != 0)
            {
                SelectedBackupGroup = null;
            }
            else
            {
                SelectedBackupGroup = _selectedVirtGroup;
                if (_selectedVirtNode != null)
                {
                    e = new DataEventArgs<IInventoryNode[]>(new IInventoryNode[] { _selectedVirtNode });
                }
            }
            // The rebuild runs before the nodes are stored, so it uses the event's nodes directly,
            // and the stored selection is updated only afterwards.
            UpdateJobs(e);
            SelectedInventoryNodes = new List<IInventoryNode>(e.Data);

            // After a rebuild, the row for the template ID kept under "ActiveJobTemplate" in the
            // root work item's State, when one is present, is selected again.
            if (_workItem.RootWorkItem.State["ActiveJobTemplate"] is Guid)
            {
                _view.SelectJobListingNode((Guid)_workItem.RootWorkItem.State["ActiveJobTemplate"]);
            }
        }

        /// <summary>
        /// Same flow as the virtual handler, but it restores the last physical group and node
        /// instead.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//PhysicalInventorySelectedChanged", ThreadOption.UserInterface)]
        public void PhysicalInventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            if (e.Data.Length != 0)
            {
                this.SelectedBackupGroup = null;
            }
            else
            {
                this.SelectedBackupGroup = _selectdPhysGroup;
                if (_selectedPhysNode != null)
                {
                    e = new DataEventArgs<IInventoryNode[]>(new IInventoryNode[] { _selectedPhysNode });
                }
            }
            UpdateJobs(e);
            SelectedInventoryNodes = new List<IInventoryNode>(e.Data);

            if (_workItem.RootWorkItem.State["ActiveJobTemplate"] is Guid)
            {
                _view.SelectJobListingNode((Guid)_workItem.RootWorkItem.State["ActiveJobTemplate"]);
            }
        }

        /// <summary>
        /// The last selected group and member node, kept separately for physical and virtual
        /// groups, so that an empty selection in either tree can bring its own group back.
        /// </summary>
        private BackupGroupDTO _selectdPhysGroup;
        private BackupGroupDTO _selectedVirtGroup;
        private IInventoryNode _selectedPhysNode;
        private IInventoryNode _selectedVirtNode;

        [EventSubscription("Global::ixleVan//Client//BackupGroupSelectedChanged", ThreadOption.UserInterface)]
        public void BackupGroupNodeSelectedChangedHandler(object sender, DataEventArgs<BackupGroupEventArgs> e)
        {
            // A null event only clears the group; the list is not rebuilt.
            if (e == null)
            {
                this.SelectedBackupGroup = null;
                return;
            }

            List<IInventoryNode> nodes = new List<IInventoryNode>();
            IInventoryNode node = null;

            // An ActiveMemberIndex of -1 means no member is active. Otherwise the member is looked
            // up in the inventory cache, and a member missing from the cache is treated like no
            // member.
            if ((e.Data != null) && (e.Data.BackupGroup != null) && (e.Data.ActiveMemberIndex != -1))
            {
                BackupGroupMemberDTO activeMember =
                    e.Data.BackupGroup.Members[e.Data.ActiveMemberIndex];
                node = _inventoryService.FindNodeInCache(activeMember.InvNodeRefID, activeMember.InvSrcConnID);
                if (node != null)
                {
                    //This happens when selecting a single vm or host belonging to a group
                    nodes.Add(node);
                }
            }
            // The group and its resolved node are remembered by kind, for use by the physical and
            // virtual handlers. When the event carries no group, the previous SelectedBackupGroup
            // stays in place for the rebuild.
            if (e.Data != null && e.Data.BackupGroup != null)
            {
                SelectedBackupGroup = e.Data.BackupGroup;
                if (SelectedBackupGroup.IsPhysicalGroup)
                {
                    _selectdPhysGroup = this.SelectedBackupGroup;
                    this._selectedPhysNode = node;
                }
                else
                {
                    _selectedVirtGroup = this.SelectedBackupGroup;
                    this._selectedVirtNode = node;
                }
            }

            // Set before the rebuild because UpdateJobs reads it. Having no resolved member node
            // means the group root was selected.
            _isBackupGroupRootNode = nodes.Count == 0;
            UpdateJobs(new DataEventArgs<IInventoryNode[]>(nodes.ToArray()));

            if (e.Data != null && e.Data.BackupGroup != null)
            {
                // The stored nodes come from the event's own list, not from the single node used
                // for the rebuild, and they are written after the rebuild.
                SelectedInventoryNodes = e.Data.InventoryNodes;
            }
        }

        /// <summary>
        /// Rebuilds from the stored selection. Exceptions are logged at debug level and not
        /// rethrown.
        /// </summary>
        [EventSubscription("Global::ixleVan//JobChanged", ThreadOption.UserInterface)]
        public void JobChangedHandler(object sender, JobChangedEventArgs e)
        {
            try
            {
                UpdateJobs();
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug("UpdateJobs threw an exception: {0}", ex.Message);
            }
        }

        [EventSubscription("Global::ixleVan//JobTemplateChanged", ThreadOption.UserInterface)]
        public void JobTemplateChangedHandler(object sender, JobTemplateEventArgs e)
        {
            Logger.Get().EnterMethod("JobTemplateListingPresenter.JobTemplateChangedHandler");
            Logger.Get().WriteObject("Event argument dump for JobTemplateEventArgs:", e, false);
            switch (e.NotificationType)
            {
                // Added templates are appended to the current rows without a full rebuild.
                case NotificationTypes.Add:
                    //filter restore job to update virtual vms if replication is selected
                    if (e.JobTemplate is RestoreJobTemplateBaseDTO &&
                        e.JobTemplate.JobAction == JobActionTypes.Restore)
                    {
                        RestoreJobTemplateBaseDTO restoreJobTemplateBaseDTO = (RestoreJobTemplateBaseDTO)e.JobTemplate;
                        List<IInventoryNode> invNodes = new List<IInventoryNode>();
                        // Only a RestoreJobTemplateDTO provides a node, the restore target host of
                        // its first save point. Other restore kinds leave the selection empty,
                        // which later rebuilds and IsBackupJobForSelectedNode will use.
                        if (restoreJobTemplateBaseDTO is RestoreJobTemplateDTO)
                        {
                            invNodes.Add(((RestoreSavePointDTO)((RestoreJobTemplateDTO)restoreJobTemplateBaseDTO).SavePointSet.SavePoints[0]).RestoreTargetHost);
                        }
                        SelectedInventoryNodes = invNodes;
                    }
                    //Only add jobs that affect this node
                    if (e.JobTemplate is BackupJobTemplateDTO &&
                        !IsBackupJobForSelectedNode(e.JobTemplate as BackupJobTemplateDTO))
                    {
                        // Backup templates for other nodes are ignored, and this return also skips
                        // selecting the row below.
                        return;
                    }
                    if (e.JobTemplate.RecurrenceSchedule != null)
                    {
                        e.JobTemplate.RecurrenceSchedule.NextRecurrence = JobService.FillNextOccurrence(e.JobTemplate.RecurrenceSchedule);
                    }
                    _jobTemplateListingItems.Add(new JobTemplateListingItem(e.JobTemplate));
                    break;
                // Edits affect only backup and replication templates, and the matching row is
                // replaced at the same index so its position in the list is kept.
                case NotificationTypes.Edit:
                    if (e.JobTemplate is BackupJobTemplateDTO || e.JobTemplate is ReplicationJobTemplateDTO)
                    {
                        var items = _jobTemplateListingItems.Where(item => item.ID == e.JobTemplate.ID);
                        JobTemplateListingItem firstOrDefault = items.FirstOrDefault();
                        if (firstOrDefault != null)
                        {
                            int pos = _jobTemplateListingItems.IndexOf(firstOrDefault);
                            if (e.JobTemplate.RecurrenceSchedule != null)
                            {
                                e.JobTemplate.RecurrenceSchedule.NextRecurrence =
                                    JobService.FillNextOccurrence(e.JobTemplate.RecurrenceSchedule);
                            }

                            this._jobTemplateListingItems[pos] = new JobTemplateListingItem(e.JobTemplate);
                        }
                        // The Enable/Disable button is set to the opposite of the template's new
                        // state: a disabled template gets Enable.
                        SetEnableDisableButton(!e.JobTemplate.IsEnabled);
                        // The button is enabled even when the edited template is not in the
                        // current list.
                        SetButtonEnable(JobListWorkItem.JobListAction.EnableDisable, true);
                    }
                    break;
                case NotificationTypes.Remove:
                    var itemsQuery = _jobTemplateListingItems.Where(item => item.ID == e.JobTemplate.ID);
                    JobTemplateListingItem itemToDelete = itemsQuery.FirstOrDefault();
                    if (itemToDelete != null)
                    {
                        _jobTemplateListingItems.Remove(itemToDelete);
                        // Clearing the stored selection runs the state handler, which disables the
                        // per-selection actions.
                        SelectedJobListingItems = new List<JobTemplateListingItem>();
                        _view.RefreshJobList();
                    }
                    break;
            }

            // For backup or restore actions, the template's row is selected after any notification
            // type, as long as the Add branch did not return early.
            if (e.JobTemplate.JobAction == JobActionTypes.Backup || e.JobTemplate.JobAction == JobActionTypes.Restore)
            {
                Logger.Get().WriteMessage("Running Job Template in JobTemplateListingPresenter.JobTemplateChangedHandler");
                _view.SelectJobListingNode(e.JobTemplate.ID);
            }
            Logger.Get().LeaveMethod("JobTemplateListingPresenter.JobTemplateChangedHandler");
        }

        /// <summary>
        /// Runs on the UI thread whenever the SelectedJobListingItems state is set. It updates the
        /// counters, then the action buttons, then the Failover caption, and finally republishes
        /// the selection.
        /// </summary>
        [StateChanged("SelectedJobListingItems", ThreadOption.UserInterface)]
        public void SelectedJobListingItemsStateChangedHandler(object sender, StateChangedEventArgs e)
        {
            GetJobsCount();

            if (TotalSelectedJobsCount > 0)
            {
                SetButtonEnable(JobListWorkItem.JobListAction.Remove, true);
                SetButtonEnable(JobListWorkItem.JobListAction.EnableDisable, true);

                // Asks the service once per selection change; the single-selection checks below
                // reuse the result.
                bool isBackingUp = IsSelectedJobRunning();
                if (TotalSelectedJobsCount == 1)
                {
                    SetButtonEnable(JobListWorkItem.JobListAction.Edit, !isBackingUp);
                    SetButtonEnable(JobListWorkItem.JobListAction.RunNow, !isBackingUp);
                    SetButtonEnable(JobListWorkItem.JobListAction.GoToMyJob, true);
                    // A single replication job allows Failover, TestFailover and RunNow unless it
                    // is queued or running.
                    if (this.ReplicationJobsCount == 1)
                    {
                        SetButtonEnable(JobListWorkItem.JobListAction.Failover, !isBackingUp);
                        SetButtonEnable(JobListWorkItem.JobListAction.TestFailover, !isBackingUp);
                        SetButtonEnable(JobListWorkItem.JobListAction.RunNow, !isBackingUp);
                    }
                    else if (this.BackupJobsCount == 1 || this.RestoreJobsCount == 1)
                    {
                        // Treats a running job as continuous when its schedule frequency is Cycle.
                        // A running physical backup also disables Add and Edit and is treated as
                        // continuous. Example: a running Cycle job leaves RunNow disabled, while a
                        // running job with another frequency leaves it enabled.
                        bool isContinuousJob = false;
                        if (isBackingUp)
                        {
                            lock (SelectedJobListingItems)
                            {
                                foreach (JobTemplateListingItem jobListingItem in SelectedJobListingItems)
                                {
                                    JobTemplateDTO jobDTO = jobListingItem.GetDTO();

                                    if (jobDTO.RecurrenceSchedule != null)
                                    {
                                        isContinuousJob = jobDTO.RecurrenceSchedule.Frequency == ScheduleFrequencyTypes.Cycle;
                                    }
                                    // The cast is safe because exactly one job is selected and it
                                    // is counted as a backup.
                                    if (BackupJobsCount == 1 && ((BackupJobTemplateDTO)jobDTO).InventoryNodeVirtualizationObjectId == InventorySourceTypes.PhysicalMachine.ToString())
                                    {
                                        this.SetButtonEnable(JobListWorkItem.JobListAction.Add, false);
                                        SetButtonEnable(JobListWorkItem.JobListAction.Edit, false);

                                        if (!isContinuousJob)
                                        {
                                            isContinuousJob = true;
                                        }
                                    }
                                }
                            }
                        }

                        SetButtonEnable(JobListWorkItem.JobListAction.Failover, false);
                        SetButtonEnable(JobListWorkItem.JobListAction.TestFailover, false);
                        SetButtonEnable(JobListWorkItem.JobListAction.RunNow, !isBackingUp || !isContinuousJob);
                    }
                    else
                    {
                        SetButtonEnable(JobListWorkItem.JobListAction.Failover, false);
                        SetButtonEnable(JobListWorkItem.JobListAction.TestFailover, false);

                        // A single job that is neither replication, backup nor restore can always
                        // be run.
                        SetButtonEnable(JobListWorkItem.JobListAction.RunNow, true);
                    }

                    // A single disabled job puts the button in Enable mode, and a single enabled
                    // job puts it in Disable mode.
                    SetEnableDisableButton((EnabledJobsCount == 0));
                }
                else
                {
                    SetButtonEnable(JobListWorkItem.JobListAction.Edit, false);
                    SetButtonEnable(JobListWorkItem.JobListAction.GoToMyJob, false);
                    SetButtonEnable(JobListWorkItem.JobListAction.Failover, false);
                    SetButtonEnable(JobListWorkItem.JobListAction.TestFailover, false);
                    SetButtonEnable(JobListWorkItem.JobListAction.Restore, false);
                    SetButtonEnable(JobListWorkItem.JobListAction.RunNow, false);

                    // With several jobs, any disabled job puts the button in Enable mode. For
                    // example, 2 enabled and 1 disabled give Enable, and clicking it enables all
                    // three.
                    SetEnableDisableButton(!(DisabledJobsCount == 0));
                }
            }
            else
            {
                // With nothing selected, every per-selection action is disabled and the
                // Enable/Disable button goes back to Enable mode.
                SetEnableDisableButton(true);
                SetButtonEnable(JobListWorkItem.JobListAction.Edit, false);
                SetButtonEnable(JobListWorkItem.JobListAction.Remove, false);
                SetButtonEnable(JobListWorkItem.JobListAction.EnableDisable, false);
                SetButtonEnable(JobListWorkItem.JobListAction.RunNow, false);
                SetButtonEnable(JobListWorkItem.JobListAction.Failover, false);
                SetButtonEnable(JobListWorkItem.JobListAction.TestFailover, false);
            }

            //Set button caption to Failback if some (Replication) job was failed over
            SetFailoverButtonCaption();

            // The old and new values come from the state change, so subscribers see exactly what
            // was stored.
            OnJobListingNodeSelectedChanged(e.NewValue as List<JobTemplateListingItem>, e.OldValue as List<JobTemplateListingItem>);
        }

        #endregion
    }
}
