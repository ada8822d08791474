/*
 * Main window of a CompositeUI client: an explorer bar on the left, a docking workspace on the
 * right, a main menu and toolbar, and a status bar. The injection constructor registers these
 * controls and a few services in the root WorkItem. AddServices then registers the data services
 * this form keeps references to, and AllWorkItemsLoaded hides every dock group and publishes the
 * explorer bar's selected group. Group switches travel through the global ActiveGroupChanged
 * topic, which this form both publishes and handles, swapping both the dock group and the toolbar
 * buttons each work item contributes. The status panel shows whether jobs or tasks have failed
 * since a time stamp kept in the current user's registry, and Shown runs the first-run flows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Win32;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.LicensingModule.Services;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Client.Shell.Properties;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Localization.Properties;


namespace Zalvitec.ixleVan.Client.Shell
{
    public partial class ShellForm : Zalvitec.Windows.Forms.Form
    {
        /// <summary>
        /// Registry value under REGKEY_SOFTWARE holding the moment the user last reset the status
        /// panel. UpdateShowErrorsSince writes it and NewErroredJobsOrTasksExist reads it, both
        /// with en-US formatting so the text round-trips.
        /// </summary>
        private const string REGVAL_SHOW_ERRORS_SINCE = "ShowErrorsSince";
        /// <summary>
        /// Tool key of the legacy import button. This form never adds that tool itself, so every
        /// use first checks Tools.Exists and does nothing when the tool is absent.
        /// </summary>
        private const string LEGACY_IMPORT_WIZARD = "LegacyImportWizard";
        /// <summary>
        /// Applied in the constructor over the designer's 350-pixel splitter distance. The designer
        /// fixes Panel1, so this left width is kept when the form is resized, and it cannot go
        /// below the 150-pixel Panel1MinSize.
        /// </summary>
        private const int _leftPanelDefaultSplitterDistance = 250;
        /// <summary>
        /// Subkey path opened under HKEY_CURRENT_USER, so the reset stamp is kept separately for
        /// each Windows user.
        /// </summary>
        private const string REGKEY_SOFTWARE = "SOFTWARE\\Zalvitec, Inc.";

        #region Published Events

        /// <summary>
        /// These are global EventBroker topics, so subscribers in any WorkItem receive them.
        /// ActivePaneClosed is raised only from DockWorkspace_AfterPaneButtonClick, after a pane
        /// has actually closed.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//ActivePaneClosed", PublicationScope.Global)]
        public event EventHandler<ActivePaneClosedEventArgs> ActivePaneClosed;

        /// <summary>
        /// Relays the docking workspace's BeforeDockChange with the same argument object, so
        /// anything a subscriber sets on those arguments is seen by the workspace.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//BeforeDockChange", PublicationScope.Global)]
        public event EventHandler<BeforeDockChangeEventArgs> BeforeDockChange;

        /// <summary>
        /// The topic string differs from the event name, and subscribers must use the quoted topic.
        /// The arguments are passed through unchanged, as with BeforeDockChange.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//CancelablePaneEventArgs", PublicationScope.Global)]
        public event EventHandler<CancelablePaneEventArgs> BeforeToggleDockState;

        /// <summary>
        /// Raised from the Licensing menu item with an empty message and from Shown with an upgrade
        /// notice. Showing the information is left to subscribers.
        /// </summary>
        [EventPublication("Global::ixleVan//ShowLicenseInfo", PublicationScope.Global)]
        public event EventHandler<LicenseDetailEventArgs> ShowLicensingInformation;

        /// <summary>
        /// Reached only through the Report a Bug item, which the constructor makes visible only
        /// when the Debug app setting is true.
        /// </summary>
        [EventPublication("Global::ixleVan//ReportBug", PublicationScope.Global)]
        public event EventHandler<EventArgs> ReportBug;

        /// <summary>
        /// Raised from Shown with null arguments on a first run. The saved FirstTimeRun flag is
        /// cleared only if this event had a subscriber.
        /// </summary>
        [EventPublication("Global::ixleVan//FirstTimeRun", PublicationScope.Global)]
        public event EventHandler FirstTimeRun;

        /// <summary>
        /// This form publishes this topic from the explorer bar and also subscribes to it in
        /// ActiveGroupChangedHandler, so each publication drives the group switch on this same
        /// form.
        /// </summary>
        [EventPublication("Global::ixleVan//ActiveGroupChanged", PublicationScope.Global)]
        public event EventHandler<ActiveGroupChangedEventArgs> ActiveGroupChanged;

        /// <summary>
        /// Raised at the start of OnFormClosing, before the base class raises FormClosing.
        /// </summary>
        [EventPublication("Global::ixleVan//ApplicationClosing", PublicationScope.Global)]
        public event EventHandler ApplicaionClosing;

        #endregion

        #region Published Components

        /// <summary>
        /// Root WorkItem supplied by the injection constructor. It stays null if only the
        /// parameterless constructor ran, so MainToolBarManager and the toolbar methods depend on
        /// the injection path.
        /// </summary>
        private readonly WorkItem _workItem;
        /// <summary>
        /// Taken from the WorkspaceContainer built in the constructor. It holds the panes of all
        /// groups and supplies CurrentGroup and OldGroup during group switches.
        /// </summary>
        private readonly DockingWorkspace DockWorkspace;
        /// <summary>
        /// Left-hand explorer bar, built through the WorkItem so ObjectBuilder injection applies,
        /// and shown in LeftDeckWS. Its selected group picks the first dock group shown.
        /// </summary>
        private readonly OutlookExplorerBar outlookExplorerBar;
        /// <summary>
        /// These service fields are set only by AddServices. Shown, AllWorkItemsLoaded,
        /// NewErroredJobsOrTasksExist and ShowResourceUsage read them, so they must run after
        /// AddServices.
        /// </summary>
        private ILicensingProvider _licensingService;
        private IConfigurationOptionsProvider _configOptionsService;
        private IJobProvider _jobService;
        private IInventoryProvider _inventoryService;
        private IConnectionProvider _connectionService;

        #endregion
        /// <summary>
        /// Virtual connections keyed by Host and refilled in AllWorkItemsLoaded; ToDictionary
        /// throws if two connections share a Host.
        /// </summary>
        private Dictionary<string, WebServiceConnectionDTO> _connections = new Dictionary<string, WebServiceConnectionDTO>();
        public ShellForm()
        {
            // Must run first, because the designer creates WSContainer, the split container, the
            // toolbars manager and the status bar that every following line uses.
            InitializeComponent();

            //Workspace control declaration
            var workspace = new WorkspaceContainer {Dock = DockStyle.Fill};
            // Keeps the dock workspace reference. The container itself fills WSContainer, the
            // right-hand panel of the split.
            DockWorkspace = workspace.DockWorkspace;
            WSContainer.Controls.Add(workspace);

            //assign delegates
            DockWorkspace.AfterPaneButtonClick += DockWorkspace_AfterPaneButtonClick;
            // These two handlers republish the workspace events on the global topics declared
            // above.
            DockWorkspace.BeforeDockChange += DockWorkspace_BeforeDockChange;
            DockWorkspace.BeforeToggleDockState += DockWorkspace_BeforeToggleDockState;

            // the Workspace menu: save, load and reset the dock layout
            new WorkspaceManager(MainMenu, DockWorkspace, true, true, this);

            // Set after InitializeComponent so that it replaces the designer's value of 350.
            splitContainer1.SplitterDistance = _leftPanelDefaultSplitterDistance;
            //set title
            this.Text = ixleVanCommonStrings.ProductTitle;
            // Look to see if we are a test version - if so we need to enable the Support Log.
          
            bool result = AppConfigHelper.GetValue("Debug", false);
            // The Debug app setting, read with false as its default, shows the support-log and
            // bug-report items; the designer creates both hidden.
            mainUltraToolbarsManagerWorkspace.Tools["SupportLog"].SharedProps.Visible = result;
            mainUltraToolbarsManagerWorkspace.Tools["Report a Bug"].SharedProps.Visible = result;

            // The size is chosen before CenterToScreen so that centering uses the final size.
            SetInitialFormSize();
            
            CenterToScreen();
        }

        /// <summary>
        /// Represents the constructor that is called by CAB
        /// </summary>
        /// <param name="workItem"></param>
        /// <param name="workItemTypeCatalogService"></param>
        [InjectionConstructor]
		public ShellForm(WorkItem workItem, IWorkItemTypeCatalogService workItemTypeCatalogService)
            : this()
		{
		    // Runs after the parameterless constructor through this(), so the designer controls
		    // and DockWorkspace already exist. LeftDeckWS is registered under "OutlookWS", the key
		    // used below to show the explorer bar in it.
		    workItem.Items.Add(LeftDeckWS, "OutlookWS");
		    _workItem = workItem;

            // Modules find the dock and toolbar workspaces by these WorkspaceNames keys, and
            // MainToolBarManager reads the toolbar one back the same way.
            _workItem.Items.Add(DockWorkspace, WorkspaceNames.DockMainWorkSpace);
            _workItem.Items.Add(mainUltraToolbarsManagerWorkspace, WorkspaceNames.ToolbarMainWorkspace);

            // statusBar_ButtonClick later fetches SwitchSelectedGroup from these services to jump
            // to the MyJobs group.
            _workItem.Services.AddNew<UpdateStatusBarService>();
            _workItem.Services.AddNew<SwitchSelectedGroup>();

            // Built under the UI extension site name so that other code can find the bar by that
            // key.
            outlookExplorerBar =
                _workItem.Items.AddNew<OutlookExplorerBar>(UIExtensionSiteNames.MAIN_EXPLORER_BAR);
            outlookExplorerBar.Name = "MainExplorerBar";
            outlookExplorerBar.Dock = DockStyle.Fill;
            // Forwards the bar's group change to the global topic with the new group key. The dock
            // workspace's CurrentGroup is read while the arguments are built, before
            // ActiveGroupChangedHandler switches groups.
            outlookExplorerBar.ActiveGroupChanged += (sender, e) => ActiveGroupChanged?.Invoke(this, new ActiveGroupChangedEventArgs(e.Group.Key, DockWorkspace.CurrentGroup));
		    
            // Places the bar inside LeftDeckWS through the workspace registered above under the
            // same key.
            _workItem.Workspaces["OutlookWS"].Show(outlookExplorerBar);

            // Creates the bug-report controller as a child work item of the root WorkItem.
            _workItem.WorkItems.AddNew<ControlledWorkItem<Zalvitec.ixleVan.Client.Shell.ReportBug.ReportABugController>>();
        }

        /// <summary>
        /// Looks the toolbar up by the "tlbMain" key the designer gave it.
        /// </summary>
        internal UltraToolbar MainMenu
		{
			get
			{
				return mainUltraToolbarsManagerWorkspace.Toolbars["tlbMain"];				
			}
		}

		/// <summary>
		/// The same object as mainUltraToolbarsManagerWorkspace, read back through the WorkItem, so
		/// it needs _workItem to be set.
		/// </summary>
		internal UltraToolbarsManagerWorkspace MainToolBarManager
		{
			get
			{
				return _workItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;
			}
		}

		internal OutlookExplorerBar MainExplorerBar
		{
			get
			{
				return outlookExplorerBar;
			}
		}

		internal DockingWorkspace WorkSpace
		{
			get
			{
				return DockWorkspace;
			}
		}

        #region Event Handlers

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Subscribers are told before FormClosing handlers run, and e.Cancel is not read here.
            if (ApplicaionClosing != null)
            {
                ApplicaionClosing(this, new EventArgs());
            }

            base.OnFormClosing(e);
        }

        protected override void OnFormClosed (FormClosedEventArgs e)
        {
            // The base runs first so FormClosed subscribers are notified before
            // ServiceManager.Get().Stop() is called.
            base.OnFormClosed(e);
            ServiceManager.Get().Stop();     
        }

        [EventSubscription("Global::ixleVan//Client//InventoryTreeLoadCompleted", ThreadOption.UserInterface)]
        public void InventoryTreeLoadCompletedHandler(object sender, EventArgs e)
        {
            // Re-enables the legacy import item once the inventory tree has loaded;
            // InventoryRefreshBeginEvent disables it while a refresh runs.
            if (MainToolBarManager.Tools.Exists(LEGACY_IMPORT_WIZARD))
            {
                MainToolBarManager.Tools[LEGACY_IMPORT_WIZARD].SharedProps.Enabled = true;
            }
        }

        [EventSubscription("Global::ixleVan//Client//InventoryRefreshBegin", ThreadOption.UserInterface)]
        public void InventoryRefreshBeginEvent(object sender, DataEventArgs<string> e)
        {
            if (MainToolBarManager.Tools.Exists(LEGACY_IMPORT_WIZARD))
            {
                MainToolBarManager.Tools[LEGACY_IMPORT_WIZARD].SharedProps.Enabled = false;
            }
        }

        [EventSubscription("Global::ixleVan//UpdateStatus", ThreadOption.UserInterface)]
        public void UpdateStatusBarHandler(object sender, UpdateStatusEventArgs e)
        {
            // Writes into the spring-sized "Message" panel, which takes whatever width the
            // fixed-width panels leave.
            statusBar.Panels["Message"].Text = e.Status;
        }


        [EventSubscription("Global::ixleVan//ServiceStatusChanged", ThreadOption.UserInterface)]
        public void ServiceStatusChangedHandler(object sender, ServiceStatusChangedEventArgs e)
        {
            try
            {
                // Started only logs, while Stopped and Failed log and then close the shell. Any
                // other value throws into the catch below, so an unexpected status is logged and
                // not propagated.
                switch (e.ManagerStatusType)
                {
                    case ManagerStatusTypes.Started:
                        Logger.Get().WriteMessage(ixleVanCommonStrings.ClientDetectedAndSvcStarted);
                        break;
                    case ManagerStatusTypes.Stopped:
                    case ManagerStatusTypes.Failed:
                        Logger.Get().WriteMessage(ixleVanCommonStrings.ServiceStopped);
                        // SafeClose marshals onto the UI thread when needed. This subscription
                        // already runs on the UI thread, so it closes directly.
                        SafeClose();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("SF servic status exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        [EventSubscription("Global::ixleVan//ShowMessageBox", ThreadOption.UserInterface)]
        public void ShowMessageBox(object sender, ShowMessageBoxEventArgs e)
        {
            // The result is written back into the event args, so the publisher reads the user's
            // choice once publishing returns.
            e.Result = MessageBox.Show(this, e.Text, e.Title, e.Buttons, e.Icon);
        }

        [EventSubscription("Global::ixleVan//ActiveGroupChanged", ThreadOption.UserInterface)]
        public void ActiveGroupChangedHandler(object sender, ActiveGroupChangedEventArgs e)
        {
            // The dock group is switched first, and DockWorkspace.OldGroup is read after that
            // switch; its buttons are removed before the new group's are added, and when it is
            // null or empty nothing is removed. BeginUpdate and EndUpdate batch the toolbar
            // changes.
            SuspendLayout();
            DockWorkspace.SwitchGroup(e.GroupName, _workItem);
            MainToolBarManager.BeginUpdate();
            if (!string.IsNullOrEmpty(DockWorkspace.OldGroup))
            {
                ClearToolbarButtons(DockWorkspace.OldGroup, _workItem);
            }
            AddToolBarButtons(e.GroupName, _workItem);
            MainToolBarManager.EndUpdate();
            ResumeLayout();
        }

        [EventSubscription("Global::ixleVan//Client//JobViewSummaryCountChanged", ThreadOption.UserInterface)]
        public void JobViewSummaryCountChangedHandler(object sender, JobViewSummaryEventArgs e)
        {
            // The counts come from the job summary DTO. The status icon is then recomputed, which
            // queries the job service twice.
            statusBar.Panels["CurrentJobs"].Text = e.JobViewSummaryDTO.CurrentJobsCount.ToString();
            statusBar.Panels["CurrentTasks"].Text = e.JobViewSummaryDTO.CurrentRunningActivityCount.ToString();

            UpdateStatusIcon();
        }

        #endregion

        /// <summary>
        /// Hides all dock groups, then publishes the explorer bar's selected group with null as the
        /// previous group, so ActiveGroupChangedHandler on this form shows that group and adds its
        /// toolbar buttons.
        /// </summary>
        public void AllWorkItemsLoaded(object sender, EventArgs e)
        {
            // every module's panes show as it loads: keep only the selected group's
            DockWorkspace.HideAllGroups();
            ActiveGroupChanged?.Invoke(this, new ActiveGroupChangedEventArgs(outlookExplorerBar.SelectedGroup.Key, null));

            // Disable import button if the cache is still loading - this should never happen, as the splash form does not
            // finish until the cache is complete.
            if (MainToolBarManager.Tools.Exists(LEGACY_IMPORT_WIZARD))
            {
                MainToolBarManager.Tools[LEGACY_IMPORT_WIZARD].SharedProps.Enabled = !_inventoryService.IsCacheLoading();
            }
            if(_inventoryService != null && !_inventoryService.IsCacheLoading())
            {
                // Reached only when the inventory cache has finished loading. The inventory is
                // refreshed only if at least one virtual connection exists.
                _connections = _connectionService.GetAllVirtualConnections().ToDictionary(v => v.Host, v => v);

                if (_connections != null && _connections.Count > 0)
                {
                    _inventoryService.RefreshInventory();
                }
            }
        }
        
        /// <summary>
        /// Registers service implementations under their interfaces in the root WorkItem and keeps
        /// five of the instances in fields. It must be called before Shown and AllWorkItemsLoaded,
        /// which use those fields.
        /// </summary>
        public void AddServices()
		{
			_workItem.Services.AddNew<ActiveJobTemplateService, IActiveJobTemplateService>();
			_workItem.Services.AddNew<ActiveRepositoriesService, IActiveRepositoriesService>();
			_workItem.Services.AddNew<ActiveSavePointService, IActiveSavePointService>();

			_configOptionsService = _workItem.Services.AddNew<ConfigurationOptionsService, IConfigurationOptionsProvider>();
			_inventoryService = _workItem.Services.AddNew<InventoryService, IInventoryProvider>();
		    _connectionService = _workItem.Services.AddNew<ConnectionService, IConnectionProvider>();
			_jobService = _workItem.Services.AddNew<JobService, IJobProvider>();
			_workItem.Services.AddNew<JobWizardInitializationService, IJobWizardInitializationService>();
            _licensingService = _workItem.Services.AddNew<LicensingService, ILicensingProvider>();
			_workItem.Services.AddNew<ReportService, IReportProvider>();
			_workItem.Services.AddNew<RepositoryService, IRepositoryProvider>();
			_workItem.Services.AddNew<CatalogService, ICatalogProvider>();
			_workItem.Services.AddNew<VirtualApplianceService, IVirtualApplianceProvider>();
			_workItem.Services.AddNew<LinuxFLRService, ILinuxFLRProvider>();	
			_workItem.Services.AddNew<DiagnosticsService, IDiagnosticsProvider>();
			_workItem.Services.AddNew<RestoreDiskService, IRestoreDiskProvider>();
			_workItem.Services.AddNew<Zalvitec.ixleVan.Client.JobWizardModule.Services.LegacyRestoreService, ILegacyRestoreProvider>();
		}

		/// <summary>
		/// Walks the whole WorkItem tree depth-first. Each child's toolbar controller is either the
		/// work item itself or, for a ControlledWorkItemBase, its WorkItemController; a child with
		/// neither is skipped but still descended into. Each button the controller lists for the
		/// group is removed with the helper that matches its type.
		/// </summary>
		private void ClearToolbarButtons(string group, WorkItem workItem)
		{
		    foreach (var wi in workItem.WorkItems)
		    {
		        IToolbarController workItemController = wi.Value as IToolbarController;

                // If it's not a workitem created directly, look for WorkItemController member
		        if (workItemController == null)
		        {
		            ControlledWorkItemBase cwi = wi.Value as ControlledWorkItemBase;
                    if (cwi != null)
                    {
                        workItemController = cwi.WorkItemController as IToolbarController;
                    }
	            }

		        if (workItemController != null)
		        {
		            List<TbButton> list = workItemController.GetToolbarButtons(group);
		            foreach (var tb in list)
		            {
		                if (tb.BtnType == TbButton.ButtonType.StandardButton)
		                {
		                    UIHelper.RemoveButtonTool(MainToolBarManager, UIExtensionSiteNames.MAIN_TOOL_BAR,
		                                              wi.Value,
		                                              tb.Command);
		                }
		                else
		                {
		                    UIHelper.RemovePopupButtonTool(MainToolBarManager.Tools, wi.Value, tb.Command);
		                }
		            }
		        }

                if (wi.Value != null)
                {
                    // Recurses into the child's own WorkItems so that buttons from nested work
                    // items are removed too.
                    ClearToolbarButtons(group, wi.Value);
                }
            }
		}

		/// <summary>
		/// Mirrors ClearToolbarButtons with the same tree walk and controller lookup. The buttons
		/// added here for a group are exactly those removed there, as long as GetToolbarButtons
		/// returns the same list for that group both times.
		/// </summary>
		private void AddToolBarButtons(string group, WorkItem workItem)
		{
		    foreach (var wi in workItem.WorkItems)
		    {
		        IToolbarController workItemController = wi.Value as IToolbarController;

		        // If it's not a workitem created directly, look for WorkItemController member
		        if (workItemController == null)
		        {
		            ControlledWorkItemBase cwi = wi.Value as ControlledWorkItemBase;
                    if (cwi != null)
                    {
                        workItemController = cwi.WorkItemController as IToolbarController;
                    }
		        }

		        if (workItemController != null)
		        {
		            List<TbButton> list = workItemController.GetToolbarButtons(group);
		            foreach (var tb in list)
		            {
		                if (tb.BtnType == TbButton.ButtonType.StandardButton)
		                {
		                    // Standard buttons go through UIHelper, keyed by the owning work item
		                    // and the command. Their enabled state starts from InitialEnabled.
		                    UIHelper.AddButtonTool(MainToolBarManager,
		                                           UIExtensionSiteNames.MAIN_TOOL_BAR,
		                                           wi.Value,
		                                           tb.Text,
		                                           tb.Command,
		                                           tb.BtnShortcut,
		                                           tb.BtnIcon,
		                                           tb.MergeOrder).SharedProps.Enabled = tb.InitialEnabled;
		                }
		                else
		                {
		                    // Popup buttons are built here and keyed by the command name. They
		                    // show only an image on toolbars, are centred vertically and have no
		                    // shortcut. Each is added first to the manager's tool collection and
		                    // then placed on the main toolbar.
		                    var popupCommand = new PopupMenuTool(tb.Command);
		                    popupCommand.SharedProps.Caption = tb.Text;
		                    popupCommand.SharedProps.Shortcut = Shortcut.None;
		                    popupCommand.SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;
		                    popupCommand.SharedProps.AppearancesSmall.AppearanceOnToolbar.TextVAlign =
		                        Infragistics.Win.VAlign.Middle;
		                    popupCommand.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = tb.BtnIcon;
		                    popupCommand.SharedProps.AppearancesLarge.AppearanceOnToolbar.TextVAlign = Infragistics.Win.VAlign.Middle;
		                    popupCommand.SharedProps.AppearancesLarge.AppearanceOnToolbar.Image = tb.BtnIcon;
		                    popupCommand.SharedProps.Enabled = tb.InitialEnabled;
		                    MainToolBarManager.Tools.Add(popupCommand);
		                    MainToolBarManager.Toolbars[UIExtensionSiteNames.MAIN_TOOL_BAR].Tools.Add(popupCommand);
		                }
		            }
		        }

                if (wi.Value != null)
                {
                    // Recurses into the child's own WorkItems so that nested work items contribute
                    // their buttons too.
                    AddToolBarButtons(group, wi.Value);
                }
            }
        }

        private void ShowAboutBox()
        {
            // Shown modally and owned by this form.
            var dlgAbout = new AboutBox();
            dlgAbout.ShowDialog(this);
        }
        
        private void ShellForm_Load(object sender, EventArgs e)
        {
            // Keeps Help as the last main-menu entry. If anything was appended after it, that Help
            // instance is removed and a new instance of the same "Help" tool is appended at the
            // end.
            if (MainMenu.Tools["Help"].Index != MainMenu.Tools.Count - 1)
            {
                var helpMenu = MainMenu.Tools["Help"];
                MainMenu.Tools.Remove(helpMenu);
                MainMenu.Tools.AddTool("Help");
            }


            // The form cannot be resized below 800 by 600.
            MinimumSize = new Size(800, 600);
            
            // service logging
            statusBar.Panels["SeviceSupportLogging"].Enabled = ServiceManager.Get().ServiceSettings.SuppportLoggingEnabled;
            // Each logging panel's Enabled flag doubles as its on/off state, and the tooltip is
            // built from it as the label followed by the Enabled or Disabled string.
            statusBar.Panels["SeviceSupportLogging"].ToolTipText = String.Format("{0} {1}", ixleVanCommonStrings.SeviceSupportLogging, statusBar.Panels["SeviceSupportLogging"].Enabled ? ixleVanCommonStrings.Enabled : ixleVanCommonStrings.Disabled);

            // client support logging
            statusBar.Panels["ClientSupportLogging"].Enabled = ShellLauncher.SupportLogEnabled;
            statusBar.Panels["ClientSupportLogging"].ToolTipText = String.Format("{0} {1}", ixleVanCommonStrings.ClientSupportLogging, statusBar.Panels["ClientSupportLogging"].Enabled ? ixleVanCommonStrings.Enabled : ixleVanCommonStrings.Disabled);

            // resource information
            statusBar.Panels["ResourceUsageDialog"].Visible = AppConfigHelper.GetValue("Debug", false);
            // The resource panel is visible only when the Debug app setting is true, matching the
            // Debug-only menu items.
            statusBar.Panels["ResourceUsageDialog"].ToolTipText = ixleVanCommonStrings.DisplayCurrentResourcUsageInfo;

            // current jobs and tasks
            statusBar.Panels["CurrentJobs"].ToolTipText = ixleVanCommonStrings.CurrentJobs;
            statusBar.Panels["CurrentTasks"].ToolTipText = ixleVanCommonStrings.CurrentTasks;

            // status
            statusBar.Panels["Status"].ToolTipText = ixleVanCommonStrings.ClickToResetStatus;

            // Fix the inconsistant labelling  on menu items - MOVED TO RESOURCE FILE
            // File:
            mainUltraToolbarsManagerWorkspace.Tools["File"].SharedProps.Caption = ixleVanCommonStrings.AmpFile;
            // View:
            mainUltraToolbarsManagerWorkspace.Tools["View"].SharedProps.Caption = ixleVanCommonStrings.View;
            // Help:
            mainUltraToolbarsManagerWorkspace.Tools["Help"].SharedProps.Caption = ixleVanCommonStrings.AmpHelp;
            mainUltraToolbarsManagerWorkspace.Tools["HelpButton"].SharedProps.Caption = ixleVanCommonStrings.AmpHelp;
            // About
            string about = String.Format(ixleVanCommonStrings.AboutixleVanPro, ixleVanCommonStrings.ixleVanLongName);
            // Doubles every literal ampersand so that it shows as text, then prefixes one so the
            // first letter becomes the mnemonic. A formatted "About X & Y" becomes "&About X &&
            // Y".
            about = string.Format("&{0}", about.Replace("&", "&&"));
            // SharedProps is shared by every instance of a keyed tool, so setting it on the
            // manager's tool also updates the entry in the Help menu.
            mainUltraToolbarsManagerWorkspace.Tools["About"].SharedProps.Caption = about;
            // License
            mainUltraToolbarsManagerWorkspace.Tools["Licensing"].SharedProps.Caption = ixleVanCommonStrings.AmpLicenseInformation;
            // Exit
            mainUltraToolbarsManagerWorkspace.Tools["Exit"].SharedProps.Caption = ixleVanCommonStrings.Exit;
            // Help Contents
            mainUltraToolbarsManagerWorkspace.Tools["HelpContents"].SharedProps.Caption = ixleVanCommonStrings.AmpHelpContents;
            // Support Log
            mainUltraToolbarsManagerWorkspace.Tools["SupportLog"].SharedProps.Caption = ixleVanCommonStrings.DisplaySupportLog;
            // Report a Bug
            mainUltraToolbarsManagerWorkspace.Tools["Report a Bug"].SharedProps.Caption = ixleVanCommonStrings.ReportABug;
            // WhatsNew
            mainUltraToolbarsManagerWorkspace.Tools["WhatsNew"].SharedProps.Caption = ixleVanCommonStrings.AmpWhatsNew;
        }

        private void ShowResourceUsage()
        {
            // Reached by right-clicking the ResourceUsageDialog panel, which is visible only when
            // the Debug setting is on.
            ResourceInfoDialog.Get().JobService = _jobService;
            ResourceInfoDialog.Get().Show();
        }

        private void ToggleServiceSupportLogging()
        {
            // Requests the opposite of the panel's current state, then reads back the service's
            // actual setting. The panel therefore shows what the service reports, not what was
            // requested.
            ServiceManager.Get().SetServiceLogging(!statusBar.Panels["SeviceSupportLogging"].Enabled);
            statusBar.Panels["SeviceSupportLogging"].Enabled = ServiceManager.Get().ServiceSettings.SuppportLoggingEnabled;
            statusBar.Panels["SeviceSupportLogging"].ToolTipText = ixleVanCommonStrings.SupportServiceLoggingCaption + " " + (statusBar.Panels["SeviceSupportLogging"].Enabled ? ixleVanCommonStrings.EnabledLower : ixleVanCommonStrings.DisabledLower);
        }

        private void ToggleClientSupportLogging()
        {
            // Uses the same request-then-read-back pattern for client logging through
            // ShellLauncher.
            ShellLauncher.SetupSupportLogging(!statusBar.Panels["ClientSupportLogging"].Enabled);
            statusBar.Panels["ClientSupportLogging"].Enabled = ShellLauncher.SupportLogEnabled;
            statusBar.Panels["ClientSupportLogging"].ToolTipText = ixleVanCommonStrings.SupportClientLoggingCaption + " " + (statusBar.Panels["ClientSupportLogging"].Enabled ? ixleVanCommonStrings.EnabledLower : ixleVanCommonStrings.DisabledLower);
        }

        private void DockWorkspace_AfterPaneButtonClick(object sender, PaneButtonEventArgs e)
        {
            // Publishes only when the click left the pane closed and the event has a subscriber.
            // The pane is identified by its tab text.
            if (ActivePaneClosed == null || !e.Pane.Closed)
            {
                return;
            }

            ActivePaneClosed(this, new ActivePaneClosedEventArgs(e.Pane.TextTab));
        }
        
        private void DockWorkspace_BeforeDockChange(object sender, BeforeDockChangeEventArgs e)
        {
            // Forwards the same args object, with the workspace as the sender.
            BeforeDockChange(DockWorkspace, e);
        }

        private void DockWorkspace_BeforeToggleDockState(object sender, CancelablePaneEventArgs e)
        {
            BeforeToggleDockState(DockWorkspace, e);
        }
        
        private void mainUltraToolbarsManagerWorkspace_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Keys match the designer's tool keys, and any other tool key is ignored here.
            switch (e.Tool.Key)
            {
                case "About":
                    ShowAboutBox();
                    break;
                case "Licensing":
                    // With an empty message, the menu path shows licence details without the
                    // upgrade notice that Shown supplies.
                    ShowLicensingInformationDialog(string.Empty);
                    break;
                case "Exit":
                    // Application.Exit raises closing on open forms, so OnFormClosing and
                    // OnFormClosed still run.
                    Application.Exit();
                    break;
                case "HelpContents":
                    ShowHelp();
                    break;
                case "Report a Bug":
                    ShowReportABug();
                    break;
                case "SupportLog":
                    new SupportLogBox();
                    break;
                case "WhatsNew":
                    ShowNewFeaturesDialog();
                    break;
            }
        }

        private void ShowHelp()
        {
            // Opens the help file named by HelpFile.HelpFileName, with this form as the parent.
            Help.ShowHelp(this, HelpFile.HelpFileName);
        }

        private void ShowLicensingInformationDialog(string msg)
        {
            if (ShowLicensingInformation != null)
            {
                ShowLicensingInformation(this, new LicenseDetailEventArgs(msg));
            }
        }

        private void ShowReportABug()
        {
            if (ReportBug != null)
            {
                try
                {
                    // Exceptions thrown by subscribers are logged and swallowed, so a failing
                    // bug-report handler does not break the menu click.
                    ReportBug(this, new EventArgs());
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("SF show report exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }
            }
        }
        
        private void ShowNewFeaturesDialog()
        {
            var frm = new WhatsNewScreen();            
            frm.ShowDialog(this);
        }
        
        private void ShellForm_Shown(object sender, EventArgs e)
        {
            // The splash screen closes once the shell is on screen. The designer's TopMost, which
            // kept the shell above other windows during startup, is then cleared.
            ShellLauncher.CloseSplashScreen();
            TopMost = false;
            // Sets the status icon from the counts of errored jobs and tasks, so it needs
            // _jobService from AddServices.
            UpdateStatusIcon();

            // The first-run flags come from the General configuration options. Each cleared flag
            // is saved both locally and to the database so that the flow does not repeat.
            ConfigOptionsGeneralDTO configOptionsGeneralDTO = (ConfigOptionsGeneralDTO)_configOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.General);
            if (configOptionsGeneralDTO.FirstTimeRunNewFeatures == true)
            {
                ShowNewFeaturesDialog();
                // An existing install (FirstTimeRun false) that sees the new features also gets
                // the licence notice. A new install skips it and takes the FirstTimeRun path
                // below.
                if (!configOptionsGeneralDTO.FirstTimeRun)
                {
                    string msg = ixleVanCommonStrings.NewLicenseInfo;
                    msg += "<a href=\"https://support.vendor.example/LicenseKey.aspx\">https://support.vendor.example/LicenseKey.aspx</a>";
                    ShowLicensingInformationDialog(msg);
                    
                }
                configOptionsGeneralDTO.FirstTimeRunNewFeatures = false;
                _configOptionsService.SaveConfigOptions(configOptionsGeneralDTO);
                _configOptionsService.SaveConfigOptionsToDB();
            }

            // The flag is cleared only when a subscriber handled the event. With no subscriber it
            // stays set, and this branch runs again on the next start. The event is raised with
            // null arguments.
            if (configOptionsGeneralDTO.FirstTimeRun && FirstTimeRun != null)
            {
                FirstTimeRun(this, null);
                configOptionsGeneralDTO.FirstTimeRun = false;
                _configOptionsService.SaveConfigOptions(configOptionsGeneralDTO);
                _configOptionsService.SaveConfigOptionsToDB();
            } 
        }

        private void statusBar_ButtonClick(object sender, Infragistics.Win.UltraWinStatusBar.PanelEventArgs e)
        {
            // Only the button-style "Status" panel resets. It stamps the current time, shows the
            // OK icon at once and jumps to the MyJobs group, and later UpdateStatusIcon calls
            // count only errors after that stamp.
            if (e.Panel.Key == "Status")
            {
                UpdateShowErrorsSince();
                statusBar.Panels["Status"].Appearance.Image = Properties.Resources.Accept16x16;
                statusBar.Panels["Status"].ToolTipText = ixleVanCommonStrings.StatusOK;
                _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            }
        }

        private void mainUltraToolbarsManagerWorkspace_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            // Cancels the dropdown that lists toolbars to show or hide, in keeping with the
            // designer's LockToolbars setting.
            e.Cancel = true;
        }

        private void statusBar_PanelClick(object sender, Infragistics.Win.UltraWinStatusBar.PanelClickEventArgs e)
        {
            // Only right-clicks act; a left-click on these panels does nothing here.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            switch (e.Panel.Key)
            {
                case "SeviceSupportLogging":
                    ToggleServiceSupportLogging();
                    break;
                case "ClientSupportLogging":
                    ToggleClientSupportLogging();
                    break;
                case "ResourceUsageDialog":
                    ShowResourceUsage();
                    break;
            }
        }

        private void SafeClose()
        {
            // Re-invokes itself synchronously on the UI thread and returns, so Close always runs
            // on the thread that owns the form.
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(SafeClose));
                return;
            }

            Close();
        }

        private void SafeToggleEnabled(bool enabled)
        {
            // Uses the same marshalling pattern for the form's Enabled flag.
            if (InvokeRequired)
            {
                Invoke(new SingleArgumentDelegate<bool>(SafeToggleEnabled), enabled);
                return;
            }

            Enabled = enabled;
        }

        private static void UpdateShowErrorsSince()
        {
            RegistryKey zalvitecSoftware;
            // The using statement disposes only the key opened here. A key created below replaces
            // the variable, so the explicit Close at the end is what releases that one.
            using (zalvitecSoftware = Registry.CurrentUser.OpenSubKey(REGKEY_SOFTWARE, true))
            {
                if (zalvitecSoftware == null)
                {
                    // Creates the subkey when it does not exist yet, as before the first reset for
                    // this user.
                    zalvitecSoftware = Registry.CurrentUser.CreateSubKey(REGKEY_SOFTWARE, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }

                if (zalvitecSoftware == null)
                {
                    Logger.Get().WriteMessage("Unable to create registry key: {0}", REGKEY_SOFTWARE);
                    return;
                }

                // Stored as en-US text so that NewErroredJobsOrTasksExist can parse it with the
                // same culture whatever the user's locale.
                zalvitecSoftware.SetValue(REGVAL_SHOW_ERRORS_SINCE, DateTime.Now.ToString(new CultureInfo("en-US")));
                zalvitecSoftware.Close();
            }
        }

        private bool NewErroredJobsOrTasksExist()
        {
            DateTimeFormatInfo datetimeformat = new CultureInfo("en-US", false).DateTimeFormat;
            // The default is far in the past, so with no key, no value or an unparsable value,
            // every errored job and task counts.
            DateTime showErrorsSinceDate = DateTime.Parse("1/1/1900", datetimeformat);

            using (RegistryKey zalvitecSoftware = Registry.CurrentUser.OpenSubKey(REGKEY_SOFTWARE))
            {
                if (zalvitecSoftware != null)
                {
                    var showErrorsSincestring = zalvitecSoftware.GetValue(REGVAL_SHOW_ERRORS_SINCE) as string;
                    zalvitecSoftware.Close();

                    if (!string.IsNullOrEmpty(showErrorsSincestring))
                    {
                        try
                        {
                            // A value that does not parse is logged, and the default date is kept.
                            showErrorsSinceDate = DateTime.Parse(showErrorsSincestring, datetimeformat);
                        }
                        catch (Exception)
                        {
                            Logger.Get().WriteMessage("Corrupt registry value: {0}\\{1}", REGKEY_SOFTWARE, REGVAL_SHOW_ERRORS_SINCE);
                        }
                    }
                }
            }

            int erroredJobs = _jobService.GetErroredJobsCount(showErrorsSinceDate);
            int erroredTasks = _jobService.GetErroredTasksCount(showErrorsSinceDate);
            // True when either count is positive. For example, 0 errored jobs and 2 errored tasks
            // since the stamp still show the exclamation icon.
            return erroredJobs > 0 || erroredTasks > 0;
        }

        private void UpdateStatusIcon()
        {
            bool hasNewErroredJobOrTasks = NewErroredJobsOrTasksExist();
            // Shows the exclamation icon and new-errors tooltip when errors exist since the last
            // reset, otherwise the accept icon and the OK text.
            statusBar.Panels["Status"].Appearance.Image = (hasNewErroredJobOrTasks) ? Properties.Resources.Exclamation16x16 : Properties.Resources.Accept16x16;
            statusBar.Panels["Status"].ToolTipText = (hasNewErroredJobOrTasks) ? ixleVanCommonStrings.StatusNewErrordJobs : ixleVanCommonStrings.StatusOK;
        }

        #region Initial Size Algorithm
        /// <summary>
        /// Sets the initial size of the form in proportion to the size of the screen
        /// the form opens on.  Small screens open the form maximized.
        /// </summary>
        /// <remarks>
        /// See the following article for more information: http://www.codeproject.com/Articles/5818/Stupid-Windows-Tricks-6-Auto-Sized-Forms.aspx
        /// </remarks>
        private void SetInitialFormSize()
        {
            // Get the bounds of the screen the client form opens on.
            var primaryScreenSize = Screen.FromControl(this).Bounds;
            // Screens at most 1024 wide or at most 768 high open maximized. For example, a 1366 x
            // 768 screen maximizes because its height is 768.
            if (primaryScreenSize.Width <= 1024 || primaryScreenSize.Height <= 768)
            {
                WindowState = FormWindowState.Maximized;
                return;
            }

            // Else use the correct algorithm
            var height = Math.Max(Convert.ToInt32(0.8 * primaryScreenSize.Height), 800);
            // The height is 80% of the screen height with a floor of 800, and the width is 1.3
            // times the height. On a 1920 x 1080 screen the height is max(864, 800) = 864 and the
            // width is round(1123.2) = 1123.
            var width = Convert.ToInt32(1.3 * height);

            // Sets the size only; the constructor's CenterToScreen call sets the position
            // afterwards.
            Size = new Size(width, height);
        }

        #endregion
    }
}
