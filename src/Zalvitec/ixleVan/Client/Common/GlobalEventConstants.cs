namespace Zalvitec.ixleVan.Client.Common
{
    /// <summary>
    /// Event topic names. Publishers and subscribers match on the exact string value, not on the
    /// constant's name. Because these are const, the value is compiled into every assembly that
    /// uses it. Changing one means rebuilding all of those assemblies, or the two sides stop
    /// matching.
    /// </summary>
    public class GlobalEventConstants
    {
        #region Constants (132)

        public const string FirstTimeRun = "Global::ixleVan//FirstTimeRun";

        public const string ActiveGroupChanged = "Global::ixleVan//ActiveGroupChanged";

        /// <summary>
        /// The value ends in "UpdateStatus", not "UpdateStatusBar". Search for the string when
        /// tracing subscribers.
        /// </summary>
        public const string UpdateStatusBar = "Global::ixleVan//UpdateStatus";
        public const string ApplicationClosing = "Global::ixleVan//ApplicationClosing";

        public const string ShowMessageBox = "Global::ixleVan//ShowMessageBox";

        public const string ServiceStatusChanged = "Global::ixleVan//ServiceStatusChanged";

        public const string LicenseValid = "Global::ixleVan//LicenseValid";
        public const string LicenseInvalid = "Global::ixleVan//LicenseInvalid";
        public const string LicensesChanged = "Global::ixleVan//LicensesChanged";
        public const string LicenseValidationMessage = "Global::ixleVan//LicenseValidationMessage";
        /// <summary>
        /// The value leaves out "Show", so it differs from the constant name.
        /// </summary>
        public const string LicenseShowVerificationDialog = "Global::ixleVan//LicenseVerificationDialog";
        /// <summary>
        /// The value has no "Event" suffix, unlike the constant name.
        /// </summary>
        public const string EditHostLicensesEvent = "Global::ixleVan//EditHostLicenses";
        public const string ShowLicenseInfoEvent = "Global::ixleVan//ShowLicenseInfo";
        public const string HostLicenseChanged = "Global::ixleVan//HostLicenseChanged";

        public const string ReportBugEvent = "Global::ixleVan//ReportBug";

        //Repository
        public const string JobChanged = "Global::ixleVan//JobChanged";
        public const string JobTaskChanged = "Global::ixleVan//JobTaskChanged";
        public const string SendMsgAddOrUpdateRepository = "Global::ixleVan//SendMsgAddOrUpdateRepository";
        public const string RepositoryChanged = "Global::ixleVan//RepositoryChanged";
        public const string SavePointChanged = "Global::ixleVan//SavePointChanged";
        public const string SavePointChangedFailure = "Global::ixleVan//SavePointChangedFailure";
        public const string SelectSavePointGridRow = "Global::ixleVan//SelectSavePointGridRow";
        /// <summary>
        /// Event notifying recipients that the intent is to show the flr wizard
        /// using the selected savepoint as a source.  note the intent is to use 
        /// the selected savepoint but library consumer is responsible for 
        /// determining based on their implementation (exemple gridview may have functionality to
        /// select multiple rows)
        /// </summary>
        public const string ShowFLRForSelectedSavePointEvent = "Global::ixleVan//ShowFLRSavePoint";
        /// <summary>
        /// Event notifying recipients that the intent is to show the restore wizard
        /// using the selected savepoint as a source.  note the intent is to use 
        /// the selected savepoint but library consumer is responsible for 
        /// determining based on their implementation (exemple gridview may have functionality to
        /// select multiple rows)
        /// </summary>
        public const string ShowRestoreWizardForSelectedSavePointEvent = "Global::ixleVan//ShowRestoreSavePoint";

        public const string ShowRestoreWizardFromVirtualManifestEvent = "Global::ixleVan//ShowRestoreVirtualManifest";
        public const string ShowRestoreWizardFromPhysicalManifestEvent = "Global::ixleVan//ShowRestorePhysicalManifest";
        public const string SelectRepositoryNode = "Global::ixleVan//SelectRepositoryNode";
        public const string SavePointDeleteStatusChanged = "Global::ixleVan//SavePointDeleteStatusChanged";
        public const string SavePointVMChanged = "Global::ixleVan//SavePointVMChanged";
        //Job View
        public const string JobTemplateChanged = "Global::ixleVan//JobTemplateChanged";
        public const string GotoInventoryView = "Global::ixleVan//GotoInventoryView";
        public const string GotoRepositoryView = "Global::ixleVan//GotoRepositoryView";
        public const string GotoConfigOptionsView = "Global::ixleVan//GotoConfigOptionsView";
        public const string AddBackupJob = "Global::ixleVan//AddBackupJob";
        public const string AddRestoreJob = "Global::ixleVan//AddRestoreJob";
        public const string AddReplicationJob = "Global::ixleVan//AddReplicationJob";
        /// <summary>
        /// Notification that the previously returned job instance group is no longer valid
        /// It will indicate group will also need to be refreshed 
        /// </summary>
        public const string JobDataPurged = "Global::ixleVan//JobDataPurged";

        /// <summary>
        /// Notification Event that a job template has ben changed in the view
        /// or is new.  Note JobTemplateID 0 indicates new job 
        /// template was added
        /// </summary>
        public const string JobTemplateEdit = "Global:ixleVan//JobTemplateEdit";

        /// <summary>
        /// Notification Event that an instance has been run
        /// MyDoc: This notification event should result in the MonitorInstanceView View appearing.
        /// </summary>
        public const string JobTemplateRun = "Global::ixleVan//JobTemplateRun";

        /// <summary>
        /// Notification Event that an instance has been finished 
        /// MyDoc : This notification event should result in the MonitorInstanceView View appearing.
        /// </summary>
        public const string JobTemplateFinished = "Global::ixleVan//JobTemplateFinished";

        //Inventory
        public const string ConnectionChanged = "Global::ixleVan//ConnectionChanged";
        /// <summary>
        /// From here on most topics carry a "//Client//" segment that the earlier topics don't
        /// have.
        /// </summary>
        public const string ConnectTo = "Global::ixleVan//Client//ConnectTo";

        public const string SendMsgAddAsync = "Global::ixleVan//Client//SendMsgAddAsync";

        public const string LegacyBackupImportChanged = "Global::ixleVan//LegacyBackupImportChanged";

        public const string InventoryRootBeginLoad = "Global::ixleVan//Client//InventoryRootBeginLoad";
        public const string InventoryRootAdded = "Global::ixleVan//Client//InventoryRootAdded";
        public const string InventoryRefreshBegin = "Global::ixleVan//Client//InventoryRefreshBegin";
        public const string InventoryViewModeChanged = "Global::ixleVan//Client//InventoryViewModeChanged";
        public const string InventoryLoadFailure = "Global::ixleVan//Client//InventoryLoadFailure";
        public const string InventoryRootRemoved = "Global::ixleVan//Client//InventoryRootRemoved";
        public const string InventoryNodeChanged = "Global::ixleVan//Client//InventoryNodeChanged";
        public const string InventoryNodeAdded = "Global::ixleVan//Client//InventoryNodeAdded";
        public const string InventoryNodeMoved = "Global::ixleVan//Client//InventoryNodeMoved";
        /// <summary>
        /// Notification that a node has been removed from the inventory tree and indicates
        /// To the Client that repopulation of JobTemplates with the new tree is necessary
        /// </summary>
        public const string InventoryNodeRemoved = "Global::ixleVan//Client//InventoryNodeRemoved";
        /// <summary>
        /// The value is "InventorySelectedChanged", without "Node".
        /// </summary>
        public const string InventoryNodeSelectedChanged = "Global::ixleVan//Client//InventorySelectedChanged";
        public const string InventoryTreeLoadCompleted = "Global::ixleVan//Client//InventoryTreeLoadCompleted";

        public const string PhysicalInventoryRefreshBegin = "Global::ixleVan//Client//PhysicalInventoryRefreshBegin";
        public const string PhysicalInventoryNodeBeginLoad = "Global::ixleVan//Client//PhysicalInventoryNodeBeginLoad";
        public const string PhysicalInventoryLoadFailure = "Global::ixleVan//Client//PhysicalInventoryLoadFailure";
        public const string PhysicalInventoryNodeChanged = "Global::ixleVan//Client//PhysicalInventoryNodeChanged";
        public const string PhysicalInventoryNodeAdded = "Global::ixleVan//Client//PhysicalInventoryNodeAdded";
        public const string PhysicalInventoryNodeMoved = "Global::ixleVan//Client//PhysicalInventoryNodeMoved";
        public const string PhysicalInventoryNodeRemoved = "Global::ixleVan//Client//PhysicalInventoryNodeRemoved";
        /// <summary>
        /// As with the inventory topic, the value drops "Node".
        /// </summary>
        public const string PhysicalInventoryNodeSelectedChanged = "Global::ixleVan//Client//PhysicalInventorySelectedChanged";
        public const string PhysicalInventoryTreeLoadCompleted = "Global::ixleVan//Client//PhysicalInventoryTreeLoadCompleted";

        public const string VirtualApplianceConfigurationAdded = "Global::ixleVan//Client//VirtualApplianceConfigurationAdded";
        public const string VirtualApplianceConfigurationRemoved = "Global::ixleVan//Client//VirtualApplianceConfigurationRemoved";
        public const string HostLoadCompleted = "Global::ixleVan//Client//HostLoadCompleted";

        public const string InventoryDirectoryUISiteRegistrationCompleted =
            "Global::ixleVan//Client//InventoryDirectoryUISiteRegistrationCompleted";

        /// <summary>
        /// The value reads "BackupGroupSelectedChanged", not "BackupGroupNodeChanged".
        /// </summary>
        public const string BackupGroupNodeChanged = "Global::ixleVan//Client//BackupGroupSelectedChanged";
        public const string BackupAdvancedWizardUISiteRegistrationCompleted =
            "Global::ixleVan//Client//BackupAdvancedWizardUISiteRegistrationCompleted";

        /// <summary>
        /// Publish event that will notify consumers that they should dispose of references to job
        /// and tasks etc.
        /// </summary>
        public const string JobWizardClearResources = "Global::ixleVan//Client//JobWizardClearResources";

        /// <summary>
        /// Publish event that will notify consumer that 
        /// MyDoc: this notification event should result in the JobManagementView tab coming to forefront.
        /// </summary>
        public const string JobWizardCompleted = "Global::ixleVan//Client//JobWizardCompleted";

        /// <summary>
        /// MyDoc: this notification event should result in the MyNotificationsView tab coming to forefront.
        /// </summary>
        public const string ReportWizardCompleted = "Global::ixleVan//Client//ReportWizardCompleted";

        /// <summary>
        /// Publish event that will notify consumer that 
        /// MyDoc: this notification event should result in the JobManagementView tab coming to forefront.
        /// </summary>
        public const string StartupWizardCompleted = "Global::ixleVan//Client//StartupWizardCompleted";

        /// <summary>
        /// The value has no "JobWizard_" prefix.
        /// </summary>
        public const string JobWizard_NotifyVirtualMachineExclusionListModified = "Global::ixleVan//Client//NotifyVirtualMachineExclusionListModified";
        public const string SavePointListSelectedItemChangedEvent = "Global::ixleVan//Client//SavePointListSelectedItemChanged";
        public const string RunFLREvent = "Global::ixleVan//Client//RunFLREvent";

        public const string ActivePaneClosed = "Global::ixleVan//Client//ActivePaneClosed";
        public const string LaunchFileLevelRestoreEvent = "Global::ixleVan//Client//LaunchFileLevelRestore";
        public const string FlrFailure = "Global::ixleVan//Client//FlrFailure";

        public const string NoConnectionsEvent = "Global::ixleVan//NoConnections";
        public const string JobViewRecentChanged = "Global::ixleVan//JobViewRecentChanged";
        public const string JobViewUpcomingChanged = "Global::ixleVan//JobViewUpcomingChanged";
        public const string JobViewCurrentChanged = "Global::ixleVan//JobViewCurrentChanged";
        public const string BeforeDockChange = "Global::ixleVan//Client//BeforeDockChange";
        /// <summary>
        /// The value is "CancelablePaneEventArgs", not a name built from the constant.
        /// </summary>
        public const string BeforeToggleDockState = "Global::ixleVan//Client//CancelablePaneEventArgs";
        public const string JobViewSummaryCountChanged = "Global::ixleVan//Client//JobViewSummaryCountChanged";

        //Options View changes starts
        public const string ADD_CONFIG_OPTIONS_WORKITEM = "AddConfigOptionsWorkItem";
        public const string SAVE_CONFIG_OPTIONS_DATA = "SaveConfigOptionsData";
        public const string SAVE_TASK_FAILOVER_OPTIONS = "SaveTaskFailoverOptions";
        public const string SAVE_MAIL_SERVER_DATA = "SaveMailServerData";
        public const string CLOSE_VIEW_BEFORE_EXIT = "CloseViewBeforeExit";
        public const string ADD_NODES_TO_OPTIONS_TREE = "AddNodesToOptionsTree";
        /// <summary>
        /// The value ends in "Job", which the name does not.
        /// </summary>
        public const string ADD_JOB_NODES_TO_OPTIONS_TREE = "AddJobNodesToOptionsTreeJob";
        public const string ADD_VA_NODES_TO_OPTIONS_TREE = "AddVANodesToOptionsTreeJob";

        /// <summary>
        /// Save Virtual Center from the Task failover options page of the wizards, replaces the VC in the VA and runs the vaconfigure
        /// </summary>
        public const string SAVE_VC_FROM_WIZARD_BEGIN = "SaveVcFromWizardBegin";
        /// <summary>
        /// Event raised after saving the VC from wizard, on success of VAConfigure, on error rollsback the VC changes to previous one
        /// </summary>
        public const string SAVE_VC_FROM_WIZARD_END = "SaveVcFromWizardEnd";

        /// <summary>
        /// Save credentials for a host from wizard
        /// </summary>
        public const string UPDATE_HOST_CRED_FROM_WIZARD_BEGIN = "UpdateHostCredFromWizardBegin";
        /// <summary>
        /// Event raised after a credential change of a host
        /// </summary>
        public const string UPDATE_HOST_CRED_FROM_WIZARD_END = "UpdateHostCredFromWizardEnd";

        /// <summary>
        /// Event raised when the respository type is changed in job wizard
        /// 
        /// </summary>
        public const string REPOSITORY_TYPE_CHANGED_FROM_WIZARD = "RepositoryTypeChangedFromWizard";

        /// <summary>
        /// URI for ProgressView ActiveViewType:RightTabGroup Page:Job Management "Job Management"
        /// </summary>
        public const string SHOW_MY_JOBS_VIEW = "Global::ixleVan/Client/ChangeView";

        /// <summary>
        /// Notification mechanism regarding top documents panel and current selected
        /// hostdocument
        /// </summary>

        public const string SelectedRepositoryChangedEvent = "Global://SelectedRepositoryChanged";
        /// <summary>
        /// Uses single slashes, like SHOW_MY_JOBS_VIEW.
        /// </summary>
        public const string SHOW_NEXT_UNSELECTED = "Global::ixleVan/Client/UnselectedNext";

        public const string SHOW_NEXT_SELECTED = "Global::ixleVan/Client/SelectedNext";

        //Startup Wizard
        public const string STARTUP_WIZARD_SHOW_ADD_DIALOG = "Global::ixleVan//Client//ShowAddDialog";
        public const string STARTUP_WIZARD_SHOW_VC_MODIFY_DIALOG = "Global::ixleVan//Client//ShowVCModifyDialog";
        public const string STARTUP_WIZARD_SHOW_HOST_MODIFY_DIALOG = "Global::ixleVan//Client//ShowHostModifyDialog";
        public const string STARTUP_WIZARD_MODIFY_VC_CONNECTION_STATUS = "Global::ixleVan//Client//ModifyVCConnectionStatus";
        public const string STARTUP_WIZARD_MODIFY_HOST_CONNECTION_STATUS = "Global::ixleVan//Client//ModifyHostConnectionStatus";
        public const string STARTUP_WIZARD_SHOW_HOSTS_LOADING_IMAGE = "Global::ixleVan//Client//ShowHostsLoadingWaitImage";
        public const string STARTUP_WIZARD_INVALIDATE_CONTROLS = "Global::ixleVan//Client//InValidateControls";
        public const string STARTUP_WIZARD_ASYNC_PROCESS_COMPLETE = "Global::ixleVan//Client//ShowProcessComplete";

        //Backup Group View 
        public const string BackupGroupChanged = "Global::ixleVan//Client//BackupGroupChanged";
        public const string BackupGroupAdded = "Global::ixleVan//Client//BackupGroupAdded";
        public const string BackupGroupRemoved = "Global::ixleVan//Client//BackupGroupRemoved";
        public const string BackupGroupEditInitialize = "Global::ixleVan//Client//BackupGroupEditInitialized";
        //EventResolve.wpf CLient Events
        public const string TARGET_HOST_CHANGED = "Global::ixleVan//Client//TargetHostChanged";
        public const string TARGET_PRESEED_VM_CHANGED = "Global::ixleVan//Client//TargetPreseedVmChanged";
        public const string TARGET_HOST_LIST_CHANGED = "Global::ixleVan//Client//TargetHostListChanged";
        public const string SELECTED_VM_DISKS_CHANGED = "Global::ixleVan//Client//SelectedVmDiskChangedEvent";

        /// <summary>
        /// Keep the string exactly as written. Subscribers compare against this literal.
        /// </summary>
        public const string TEST_FAILOVER_DIALOG = "Global::ixleVan//Client//TestFailoverDialogEven";

        public const string BugReportCompleted = "Global::ixleVan//Client//BugReportCompletedEvent";

        public const string VaDeploymentStatus = "Global::ixleVan//Client//VaDeploymentStatusEvent";
        /// <summary>
        /// Has a single slash before the event name, so it differs from the "//Client//" pattern.
        /// </summary>
        public const string LaunchVADeployment = "Global::ixleVan//Client/LaunchVADeploymentEvent";
        /// <summary>
        /// Same single-slash form as LaunchVADeployment.
        /// </summary>
        public const string VADeploymentCompleted = "Global::ixleVan//Client/VADeploymentCompletedEvent";
        public const string DatastoreChanged = "Global::ixleVan//Client//DatastoreChangedEvent";
        public const string HostSelectionChanged = "Global::ixleVan//Client//HostChangedEvent";

        public const string ConfigureVirtualAppliance = "Global::ixleVan//Client//ConfigureVirtualApplianceEvent";

        public const string VA_RECONFIG_SHOW = "Global::ixleVan//Client//VaReconfigShow";
        /// <summary>
        /// The value's letter order differs from the constant name. Match on the string.
        /// </summary>
        public const string VA_RECONFIG_LFRL = "Global::ixleVan//Client//VaReconfigLFLR";
        /// <summary>
        /// The value is "VaReconfigProperties", not a name built from "Update".
        /// </summary>
        public const string VA_PROPERTIES_UPDATE = "Global::ixleVan//Client//VaReconfigProperties";
        #endregion Constants
    }
}
