/*
 * Drives the modal job wizard for backup, restore and replication jobs. Each launch fills the
 * shared IJobWizardInitializationService with the job type, screen flags and either the selected
 * inventory nodes or the active save points. It then shows the wizard form stored in the parent
 * work item's Items under JobWizardModuleWorkSpace. Launches come from event-broker topics,
 * toolbar command handlers and template-edit requests that load a stored template by id.
 * Completion saves the active template and publishes JobWizardCompleted. Selection-change topics
 * rebuild the add-job popup menu and set which of its entries are visible and enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Logging;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule
{
    public class JobWizardModuleShellPresenter : PresenterBase
    {
        /// <summary>
        /// Every launch reads the wizard form, the initialization service and the toolbar workspace
        /// from this work item. InitializeView, RemoveSmartParts and the node-based launches need
        /// it to be a JobWizardModuleWorkItem.
        /// </summary>
        readonly WorkItem _ParentWorkItem;
        IJobWizardModuleShellView _view;

        /// <summary>
        /// Last mode received from InventoryViewModeChanged; until the first event it holds the
        /// enum's default value. Backup and replication launches and edits copy it into the
        /// initialization service, while restore launches ignore it.
        /// </summary>
        InventoryViewModeType inventoryDisplayMode;
        [ServiceDependency]
        public IInventoryProvider InventoryService { get; set; }
        [ServiceDependency]
        public IJobProvider JobService { set { jobService = value; } }
        /// <summary>
        /// Saves the active template when the wizard completes, and loads templates by id when one
        /// is edited.
        /// </summary>
        IJobProvider jobService;

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService { set { activeJobTemplateService = value; } }
        /// <summary>
        /// Holds the template the wizard works on: the edit methods load it here and
        /// OnWizardCompleted saves and publishes it.
        /// </summary>
        IActiveJobTemplateService activeJobTemplateService;

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService { set { jobWizardInitializationService = value; } }
        IJobWizardInitializationService jobWizardInitializationService;

        /// <summary>
        /// Marked Required, so building the presenter fails when no IActiveSavePointService is
        /// registered, rather than leaving the field null.
        /// </summary>
        [ServiceDependency(Required = true)]
        public IActiveSavePointService ActiveSavePointService { set { _activeSavePointService = value; } }
        IActiveSavePointService _activeSavePointService;

        [ServiceDependency]
        public IVirtualApplianceProvider VirtualApplianceService { get; set; }

        [ServiceDependency]
        public IConnectionProvider ConnectionService { get; set; }

        internal IJobWizardModuleShellView View
        {
            set { _view = value; }
        }

        /// <summary>
        /// The framework calls this constructor and supplies the parent work item.
        /// </summary>
        [InjectionConstructor]
        public JobWizardModuleShellPresenter([ServiceDependency] WorkItem workItem)
        {
            _ParentWorkItem = workItem;
            // Adding itself to the work item's Items is how the presenter is built by the
            // framework, which attaches its service dependencies, event publications,
            // subscriptions and command handlers.
            _ParentWorkItem.Items.Add(this);
        }

        // Event called when the Wizard has been completed
        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("Global::ixleVan//Client//JobWizardCompleted", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<JobTemplateDTO>> WizardCompleted;

        // Event called when the Wizard is about to cancel
        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("Global::ixleVan//Client//JobWizardClearResources", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<JobTemplateDTO>> WizardClearResources;
        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//Client//InventoryViewModeChanged", ThreadOption.UserInterface)]
        public void ShowLicensingInformation(object sender, InventoryViewModeEventArgs e)
        {
            // Only stores the mode; it takes effect at the next backup or replication launch, not
            // on a wizard that is already open.
            inventoryDisplayMode = e.DisplayMode;
        }

        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//AddBackupJob", ThreadOption.UserInterface)]
        public void AddBackupJob(object sender, EventArgs e)
        {
            AddBackupJob();
        }

        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//AddRestoreJob", ThreadOption.UserInterface)]
        public void AddNewRestoreJob(object sender, DataEventArgs<string> defaultHostRefID)
        {
            // The host reference id handed on is the event argument's ToString() result.
            // fromRepoView is false, so any save points left from an earlier launch are cleared.
            AddRestoreJob(false, defaultHostRefID.ToString(), false);
        }

        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//AddReplicationJob", ThreadOption.UserInterface)]
        public void AddReplicationJob(object sender, EventArgs e)
        {
            AddReplicationJob();
        }

        /// <summary>
        /// Marks the active template changed and saves it as a one-element array. A SqlException is
        /// logged and the user is asked to retry. Exceptions of other types propagate and nothing
        /// is published.
        /// </summary>
        internal void OnWizardCompleted()
        {
            try
            {
                activeJobTemplateService.ActiveJobTemplateDTO.MarkChanged();
                jobService.SaveJobTemplate(new JobTemplateDTO[] { activeJobTemplateService.ActiveJobTemplateDTO });
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Logger.Get().WriteError("JWMSP completed exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                if (MessageBox.Show(ixleVanCommonStrings.TemplateSaveError, ixleVanCommonStrings.TemplateSaveErrorHeading, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1).Equals(DialogResult.Retry))
                {
                    // Each retry is a nested call that publishes the event itself when its save
                    // succeeds, so the return keeps this outer call from publishing a second time.
                    OnWizardCompleted();
                    return;
                }
            }

            // Reached after a successful save, and also after the user picks Cancel on the error
            // dialog, so subscribers get the active template in both cases.
            if (WizardCompleted != null)
            {
                WizardCompleted(this, new DataEventArgs<JobTemplateDTO>(activeJobTemplateService.ActiveJobTemplateDTO));
            }
        }

        /// <summary>
        /// Throws unless the parent work item is a JobWizardModuleWorkItem.
        /// </summary>
        public void InitializeView()
        {
            JobWizardModuleWorkItem jobWizardModuleWorkItem = _ParentWorkItem as JobWizardModuleWorkItem;

            if (jobWizardModuleWorkItem == null)
                throw new InvalidOperationException("Could not find the necessary workItem to complete the operation.");

            // Ensure these are not null.
            if (jobWizardInitializationService.ActiveInventoryNodes == null)
                jobWizardInitializationService.ActiveInventoryNodes = new List<InventoryNodeDTO>();

            // Empty lists replace nulls here because the launch methods may leave either node list
            // set to null.
            if (jobWizardInitializationService.ActivePhysicalMachineNodes == null)
                jobWizardInitializationService.ActivePhysicalMachineNodes = new List<PhysicalMachineInventoryNodeDTO>();

            // Smart parts are removed before being added again, so each call rebuilds them from
            // scratch.
            jobWizardModuleWorkItem.RemoveSmartParts();
            jobWizardModuleWorkItem.AddSmartParts();
        }

        /// <summary>
        /// Uses a direct cast, so a parent that is not a JobWizardModuleWorkItem raises
        /// InvalidCastException rather than InitializeView's explicit message.
        /// </summary>
        internal void RemoveSmartParts()
        {
            ((JobWizardModuleWorkItem)_ParentWorkItem).RemoveSmartParts();
        }

        #region Commands

        [CommandHandler("jobwizardmodule.jobRestoreAdd")]
        public void AddRestoreJobButton_ToolClick(object sender, EventArgs e)
        {
            AddRestoreJob(false, false);
        }

        [CommandHandler("jobwizardmodule.jobBackupAdd")]
        public void AddBackupJobButton_ToolClick(object sender, EventArgs e)
        {
            AddBackupJob();
        }

        /// <summary>
        /// Uses the active save points with isPhysical false, but AddRestoreJob then takes the
        /// physical flag from the save points themselves.
        /// </summary>
        [CommandHandler("RestoreCommand")]
        public void RestoreSelectedSavepoints(object sender, EventArgs e)
        {
            AddRestoreJob(true, false);
        }
        
        /// <summary>
        /// Takes the same path as RestoreCommand.
        /// </summary>
        [CommandHandler("RestoreVirtualManifestCommand")]
        public void RestorefromVirtualManifest(object sender, EventArgs e)
        {
            AddRestoreJob(true, false);
        }

        /// <summary>
        /// Same as above but with isPhysical true; that value is also replaced by the save points
        /// whenever there are any.
        /// </summary>
        [CommandHandler("RestorePhysicalManifestCommand")]
        public void RestorefromPhysicalManifest(object sender, EventArgs e)
        {
            AddRestoreJob(true, true);
        }

        [CommandHandler("jobwizardmodule.jobReplicateAdd")]
        public void AddReplicationJobButton_ToolClick(object sender, EventArgs e)
        {
            AddReplicationJob();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Prepares a new replication job from the current selection and shows the wizard. First it
        /// warns when the selected VM's host has no usable appliance, and it refuses to open when
        /// the VM cannot be found in inventory.
        /// </summary>
        internal void AddReplicationJob()
        {
            WorkItem wi = _ParentWorkItem;

            if (wi != null)
            {
                // A missing or non-Form entry yields null, and the dialog is then not shown.
                Form form = wi.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;
                IJobWizardInitializationService initializationService = _ParentWorkItem.Services.Get<IJobWizardInitializationService>();    

                // A fresh list, so nodes from an earlier launch never carry over.
                initializationService.ActiveInventoryNodes = new List<InventoryNodeDTO>();
                initializationService.ShowWelcomeScreen = false;
                initializationService.IsEditWizard = false;

                JobWizardModuleWorkItem jobWizardModuleWorkItem = _ParentWorkItem as JobWizardModuleWorkItem;

                // Only virtual machines are kept; hosts, clusters and physical machines in the
                // selection are dropped.
                foreach (IInventoryNode node in jobWizardModuleWorkItem.SelectedInventoryNodes)
                {
                    if (node is VirtualMachineNodeDTO)
                    {
                        // Set only when a VM is found; otherwise IsPhysicalMachine keeps whatever
                        // the previous launch left in the shared service.
                        initializationService.IsPhysicalMachine = false;
                        initializationService.ActiveInventoryNodes.Add((InventoryNodeDTO) node);
                    }
                }
                
                // Only VMs are added above, so this is true exactly when the selection held no VM,
                // and the wizard then opens on the node-selection screen.
                initializationService.ShowInventoryNodeScreen = initializationService.ActiveInventoryNodes.Count < 1 || !(initializationService.ActiveInventoryNodes[0] is VirtualMachineNodeDTO);
                initializationService.InventoryDisplayMode = inventoryDisplayMode;
                initializationService.SelectedBackupGroup = jobWizardModuleWorkItem.SelectedBackupGroup;
                initializationService.JobType = JobTypes.Replication;

                VirtualMachineNodeDTO vmService;
                HostSystemNodeDTO host;
                HostConnectionDTO hostPassword;
                ClusterComputeResourceNodeDTO cluster;
                
                // Looks up stored credentials for the VM's host. It then checks for an active
                // appliance on that host, and failing that for a default appliance on the host's
                // parent cluster.
                if (initializationService.ActiveInventoryNodes.Count > 0 && initializationService.ActiveInventoryNodes[0] != null && initializationService.ActiveInventoryNodes[0] is VirtualMachineNodeDTO)
                {
                    vmService = (VirtualMachineNodeDTO) initializationService.ActiveInventoryNodes[0];
                    host = vmService.ParentHostSystemNodeDTO;
                    hostPassword = this.ConnectionService.SearchForHostCredentials(host.Name);
                    if (VirtualApplianceService.GetAllActiveVirtualAppliancesByHostName(host.Name).Count == 0)
                    {
                        cluster = this.InventoryService.GetParentCluster(host);
                        if (cluster == null || VirtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster) == null)
                        {
                             // With no appliance found, hosts whose ProductLineId is "embeddedEsx"
                             // always get the warning. Other hosts are warned only when no
                             // credentials are stored. Neither warning stops the wizard from
                             // opening.
                             if (host.ProductLineId == "embeddedEsx")
                             {
                                 MessageBox.Show(string.Format(ixleVanCommonStrings.VirtualApplianceNotInstalledESXiWarning, host.Name),
                                     ixleVanCommonStrings.VirtualApplianceNotFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                             }
                             else if (hostPassword == null)
                             {
                                    MessageBox.Show(string.Format(ixleVanCommonStrings.VirtualApplianceNotInstalledESXWarning, host.Name),
                                        ixleVanCommonStrings.VirtualApplianceNotFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                             }
                        }
                    }
                }

                // The inventory lookup returns null when the first selected VM is not found. With
                // an empty selection no lookup is made.
                VirtualMachineNodeDTO vm = initializationService.ActiveInventoryNodes.Count > 0 ? this.InventoryService.GetVirtualMachineVersion(initializationService.ActiveInventoryNodes[0]) : null;
                // Opens when the VM was found, or when nothing was selected so the user picks a
                // node inside the wizard.
                if ((vm != null || initializationService.ActiveInventoryNodes.Count == 0) && form != null)
                {
                    try
                    {
                        form.ShowDialog();    
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Get().WriteError("JWMSP addRep exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        // Rethrowing with throw; keeps the original stack trace after logging.
                        throw;
                    }
                }
                else
                {
                    // Shown when the inventory lookup for the first selected VM returned null, or
                    // when no wizard form is registered.
                    MessageBox.Show(string.Format(ixleVanCommonStrings.VMNotFoundInInventory, initializationService.ActiveInventoryNodes[0].Name),
                        ixleVanCommonStrings.VMNotFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Configures a new restore job, never on the welcome or node screens, and shows the
        /// wizard. The inventory node lists are left as earlier launches set them.
        /// </summary>
        internal void AddRestoreJob(bool fromRepoView, string defaultHostRefID, bool isPhysical)
        {
            WorkItem wi = this._ParentWorkItem;

            if (wi != null)
            {
                Form form = wi.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;
                IJobWizardInitializationService initializationService = _ParentWorkItem.Services.Get<IJobWizardInitializationService>();

                initializationService.ShowWelcomeScreen = false;
                initializationService.ShowInventoryNodeScreen = false;
                initializationService.IsEditWizard = false;
                initializationService.JobType = JobTypes.Restore;
                initializationService.DefaultSelectedHostRefID = defaultHostRefID;
                initializationService.IsPhysicalMachine = isPhysical;

                if (fromRepoView)
                {
                    // From a repository view the wizard starts from the save points already
                    // selected elsewhere.
                    initializationService.ActiveSavepoints = this._activeSavePointService.ActiveSavePoints;
                    if (initializationService.ActiveSavepoints != null)
                    {
                        // Each save point overwrites the flag, so the last one decides. For
                        // example, [Physical, Virtual] gives false and [Virtual, Physical] gives
                        // true. An empty or null list keeps the isPhysical argument.
                        foreach (SavePointDTO savePoint in initializationService.ActiveSavepoints)
                        {
                            initializationService.IsPhysicalMachine = savePoint.InventorySourceType == InventorySourceTypes.Physical;
                        }
                    }
                }
                else
                {
                    // Cleared so save points from an earlier repository launch are not reused.
                    initializationService.ActiveSavepoints = null;
                }

                try
                {
                    if (form != null)
                    {
                        form.ShowDialog();
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Get().WriteError("JWMSP addRestore exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Restore launch with no default host.
        /// </summary>
        internal void AddRestoreJob(bool fromRepoView, bool isPhysical)
        {
            AddRestoreJob(fromRepoView, null, isPhysical);
        }

        /// <summary>
        /// Configures a new backup job from the current selection and shows the wizard.
        /// </summary>
        internal void AddBackupJob()
        {
            WorkItem wi = this._ParentWorkItem;

            if (wi != null)
            {
                Form form = wi.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;
                IJobWizardInitializationService initializationService = this._ParentWorkItem.Services.Get<IJobWizardInitializationService>();

                initializationService.ShowWelcomeScreen = false;
                initializationService.ShowInventoryNodeScreen = false;
                initializationService.IsEditWizard = false;

                JobWizardModuleWorkItem jobWizardModuleWorkItem = this._ParentWorkItem as JobWizardModuleWorkItem;

                // Both lists start fresh, and an empty selection leaves both empty and
                // IsPhysicalMachine unchanged from the previous launch.
                initializationService.ActiveInventoryNodes = new List<InventoryNodeDTO>();
                initializationService.ActivePhysicalMachineNodes = new List<PhysicalMachineInventoryNodeDTO>();

                foreach (IInventoryNode node in jobWizardModuleWorkItem.SelectedInventoryNodes)
                {
                    if (node is InventoryNodeDTO)
                    {
                        initializationService.IsPhysicalMachine = false;
                        initializationService.ActiveInventoryNodes.Add((InventoryNodeDTO)node);
                        // Each inventory node sets the physical list to null, and each physical
                        // node below sets the inventory list to null. After a selection of two
                        // VMs, ActiveInventoryNodes holds both and ActivePhysicalMachineNodes is
                        // null.
                        initializationService.ActivePhysicalMachineNodes = null;
                    }
                    else if (node is PhysicalMachineInventoryNodeDTO)
                    {
                        initializationService.IsPhysicalMachine = true;
                        initializationService.ActivePhysicalMachineNodes.Add((PhysicalMachineInventoryNodeDTO)node);
                        initializationService.ActiveInventoryNodes = null;
                    }
                }

                // Display mode and backup group are copied after the loop so the wizard sees the
                // current inventory view and group.
                initializationService.InventoryDisplayMode = inventoryDisplayMode;
                initializationService.SelectedBackupGroup = jobWizardModuleWorkItem.SelectedBackupGroup;
                initializationService.JobType = JobTypes.Backup;

                try
                {
                    if (form != null)
                    {
                        form.ShowDialog();
                    }
                }
                catch (System.Exception ex)
                {
 	                Logger.Get().WriteError("JWMSP addBackup exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the wizard in edit mode on the stored backup template with the given id. It loads
        /// the current template and the last-run version, so the wizard has both the edited copy
        /// and the one that last ran.
        /// </summary>
        internal void EditBackupJobTemplate(Guid id) 
        {
            WorkItem wi = this._ParentWorkItem;

            // ShowWelcomeScreen is not set here, so it keeps the value from the previous launch.
            if (wi != null)
            {
                Form form = wi.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;
                IJobWizardInitializationService initializationService = this._ParentWorkItem.Services.Get<IJobWizardInitializationService>();

                initializationService.ShowInventoryNodeScreen = false;
                initializationService.IsEditWizard = true;

                JobWizardModuleWorkItem jobWizardModuleWorkItem = this._ParentWorkItem as JobWizardModuleWorkItem;

                initializationService.ActiveInventoryNodes = new List<InventoryNodeDTO>();
                initializationService.ActivePhysicalMachineNodes = new List<PhysicalMachineInventoryNodeDTO>();

                // Same node handling as AddBackupJob, except IsPhysicalMachine is not set from the
                // nodes.
                if (jobWizardModuleWorkItem != null && jobWizardModuleWorkItem.SelectedInventoryNodes.Count > 0)
                {
                    foreach (IInventoryNode node in jobWizardModuleWorkItem.SelectedInventoryNodes)
                    {
                        if (node is InventoryNodeDTO)
                        {
                            initializationService.ActiveInventoryNodes.Add((InventoryNodeDTO)node);
                            initializationService.ActivePhysicalMachineNodes = null;
                        }
                        else if (node is PhysicalMachineInventoryNodeDTO)
                        {
                            initializationService.ActivePhysicalMachineNodes.Add((PhysicalMachineInventoryNodeDTO)node);
                            initializationService.ActiveInventoryNodes = null;
                        }
                    }
                }

                initializationService.InventoryDisplayMode = inventoryDisplayMode;
                initializationService.SelectedBackupGroup = jobWizardModuleWorkItem.SelectedBackupGroup;
                initializationService.JobType = JobTypes.Backup;


                activeJobTemplateService.ActiveJobTemplateDTO = jobService.GetCurrentJobTemplateByID(id);
                activeJobTemplateService.ActiveOriginalJobTemplateDTO = jobService.GetLastRunBackupTemplateVersion(id);
                // The physical flag comes from the loaded template rather than the selection. A
                // template that is not a BackupJobTemplateDTO gives null here and therefore false.
                initializationService.IsPhysicalMachine = TemplateIsPhysical(activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO);

                if (form != null)
                {
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Compares case-insensitively, so "physicalmachine" and "PhysicalMachine" both give true,
        /// and null templates give false.
        /// </summary>
        static bool TemplateIsPhysical(BackupJobTemplateDTO backupJobTemplate)
        {
            if (backupJobTemplate == null)
            {
                return false;
            }
            return string.Compare(backupJobTemplate.InventoryNodeVirtualizationObjectId, "PhysicalMachine", true) == 0;
        }

        /// <summary>
        /// Published only when there is an active template to hand to subscribers.
        /// </summary>
        internal void OnWizardClearResources()
        {
            if (this.WizardClearResources != null && activeJobTemplateService.ActiveJobTemplateDTO != null)
            {
                this.WizardClearResources(this, new DataEventArgs<JobTemplateDTO>(activeJobTemplateService.ActiveJobTemplateDTO));
            }
        }

        /// <summary>
        /// Loads the restore template by id and opens the wizard in edit mode. The node lists, save
        /// points and ShowWelcomeScreen keep whatever the previous launch set. It is reached only
        /// through EditJobTemplate.
        /// </summary>
        void EditRestoreJobTemplate(Guid id)
        {
            WorkItem wi = this._ParentWorkItem;

            if (wi != null)
            {
                Form form = wi.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;
                IJobWizardInitializationService initializationService = this._ParentWorkItem.Services.Get<IJobWizardInitializationService>();

                initializationService.ShowInventoryNodeScreen = false;
                initializationService.IsEditWizard = true;
                initializationService.JobType = JobTypes.Restore;

                activeJobTemplateService.ActiveJobTemplateDTO = jobService.GetCurrentJobTemplateByID(id);
                
                if (form != null)
                {
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens the wizard in edit mode on a stored replication template, filtering the selection
        /// to VMs as in AddReplicationJob.
        /// </summary>
        internal void EditReplicationJobTemplate(Guid id)
        {
            WorkItem wi = _ParentWorkItem;

            if (wi != null)
            {
                Form form = wi.Items[WorkspaceNames.JobWizardModuleWorkSpace] as Form;
                IJobWizardInitializationService initializationService = _ParentWorkItem.Services.Get<IJobWizardInitializationService>();

                initializationService.ShowInventoryNodeScreen = false;
                initializationService.IsEditWizard = true;

                initializationService.ActiveInventoryNodes = new List<InventoryNodeDTO>();

                JobWizardModuleWorkItem jobWizardModuleWorkItem = _ParentWorkItem as JobWizardModuleWorkItem;

                foreach (IInventoryNode node in jobWizardModuleWorkItem.SelectedInventoryNodes)
                {
                    if (node is VirtualMachineNodeDTO)
                    {
                        initializationService.IsPhysicalMachine = false;
                        initializationService.ActiveInventoryNodes.Add((InventoryNodeDTO)node);
                        // The physical list is cleared only when a VM is present.
                        // SelectedBackupGroup is not updated for replication edits.
                        initializationService.ActivePhysicalMachineNodes = null;
                    }
                }

                initializationService.InventoryDisplayMode = inventoryDisplayMode;
                initializationService.JobType = JobTypes.Replication;

                activeJobTemplateService.ActiveJobTemplateDTO = jobService.GetCurrentJobTemplateByID(id);

                if (form != null)
                {
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Convenience overload with no node, which leaves the replicate entry hidden and disabled.
        /// </summary>
        private void CreateJobButtons(bool enableRestore)
        {
            CreateJobButtons(enableRestore, null);
        }

        /// <summary>
        /// Makes sure the backup, restore and replicate entries exist in the
        /// "jobmodule.jobListingAdd" popup, then sets their visibility. Nothing happens when the
        /// toolbar workspace or that popup is missing.
        /// </summary>
        private void CreateJobButtons(bool enableRestore, IInventoryNode node)
        {
            UltraToolbarsManagerWorkspace toolbarsManagerWorkspace = this._ParentWorkItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;

            if (toolbarsManagerWorkspace == null || toolbarsManagerWorkspace.Tools.IndexOf("jobmodule.jobListingAdd") < 0)
            {
                return;
            }

            PopupMenuTool menu = toolbarsManagerWorkspace.Tools["jobmodule.jobListingAdd"] as PopupMenuTool;

            // IsToolConfigured returns false only when the root tool collection lacks the key, so
            // each entry is created once. Later calls just relink an existing tool into the popup.
            if (IsToolConfigured("jobwizardmodule.jobBackupAdd", toolbarsManagerWorkspace.Tools, menu) == false)
            {
                UIHelper.AddPopupButtonTool(toolbarsManagerWorkspace.Tools, menu.Tools, this._ParentWorkItem, ixleVanCommonStrings.BackupJob,
                    "jobwizardmodule.jobBackupAdd", Shortcut.None, Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources.BackupVirtualMachine16x16);
            }

            if (IsToolConfigured("jobwizardmodule.jobRestoreAdd", toolbarsManagerWorkspace.Tools, menu) == false)
            {
                UIHelper.AddPopupButtonTool(toolbarsManagerWorkspace.Tools, menu.Tools, this._ParentWorkItem, ixleVanCommonStrings.RestoreJob,
                    "jobwizardmodule.jobRestoreAdd", Shortcut.None, Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources.RestoreVirtualMachine16x16);
            }

            if (IsToolConfigured("jobwizardmodule.jobReplicateAdd", toolbarsManagerWorkspace.Tools, menu) == false)
            {
                UIHelper.AddPopupButtonTool(toolbarsManagerWorkspace.Tools, menu.Tools, this._ParentWorkItem, ixleVanCommonStrings.ReplicationJob,
                    "jobwizardmodule.jobReplicateAdd", Shortcut.None, Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources.ReplicateVirtualMachine16x16);
            }
            
            // Shown for any InventoryNodeDTO, and hidden when node is null or a physical machine.
            toolbarsManagerWorkspace.Tools["jobwizardmodule.jobReplicateAdd"].SharedProps.Visible = node != null && node is InventoryNodeDTO;
            // Enabled only for a non-template VM whose parent host is known, and whose host is not
            // on the "embeddedEsx" product line at version "3.5.0". For example, a VM on an
            // "embeddedEsx" host at "4.0.0" is enabled, and one at "3.5.0" is disabled.
            toolbarsManagerWorkspace.Tools["jobwizardmodule.jobReplicateAdd"].SharedProps.Enabled = node != null && node is VirtualMachineNodeDTO && !((VirtualMachineNodeDTO)node).IsTemplate && ((VirtualMachineNodeDTO)node).ParentHostSystemNodeDTO != null && (((VirtualMachineNodeDTO)node).ParentHostSystemNodeDTO.ProductLineId != "embeddedEsx" || ((VirtualMachineNodeDTO)node).ParentHostSystemNodeDTO.Version != "3.5.0");
            // The restore entry is always hidden, whatever enableRestore says.
            toolbarsManagerWorkspace.Tools["jobwizardmodule.jobRestoreAdd"].SharedProps.Visible = false;
        }

        /// <summary>
        /// Same guard as CreateJobButtons; returns silently when the toolbar or popup is absent.
        /// </summary>
        private void EnableBackupJobButton(bool enablebackup)
        {
            UltraToolbarsManagerWorkspace toolbarsManagerWorkspace = _ParentWorkItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;

            if (toolbarsManagerWorkspace == null || toolbarsManagerWorkspace.Tools.IndexOf("jobmodule.jobListingAdd") < 0)
            {
                return;
            }

            toolbarsManagerWorkspace.Tools["jobwizardmodule.jobBackupAdd"].SharedProps.Enabled = enablebackup;
        }

        /// <summary>
        /// Rebuilds the menu without a node, then sets the backup entry. A null group enables it. A
        /// group with members enables it only if no member is a physical machine currently being
        /// backed up. An empty group disables it.
        /// </summary>
        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//Client//BackupGroupSelectedChanged", ThreadOption.UserInterface)]
        public void CreateJobButtons(object sender, DataEventArgs<BackupGroupEventArgs> e)
        {
            if (e != null)
            {
                this.CreateJobButtons(false);
                if (e.Data.BackupGroup == null || e.Data.BackupGroup.Members.Count > 0)
                {
                    bool enablebackupJob = true;
                    if (e.Data.BackupGroup != null)
                    {
                        // All returns false at the first member that is being backed up. For
                        // example, members [a, b] with b busy gives a disabled backup entry.
                        enablebackupJob = e.Data.BackupGroup.Members.All(backupGroupMemberDto => !InventoryService.IsBackingUpPhysicalMachine(backupGroupMemberDto.NodeName));

                    }
                    this.EnableBackupJobButton(enablebackupJob);
                }
                else
                {
                    this.EnableBackupJobButton(false);
                }
            }
        }

        /// <summary>
        /// Handles both virtual and physical inventory selections, using only the first selected
        /// node. An empty array changes nothing.
        /// </summary>
        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//Client//InventorySelectedChanged", ThreadOption.UserInterface)]
        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//Client//PhysicalInventorySelectedChanged", ThreadOption.UserInterface)]
        public void CreateJobButtons(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            if (e.Data.Length == 0)
            {
                return;
            }

            if (e.Data[0] != null)
                this.CreateJobButtons(true, e.Data[0]);
            else
                this.CreateJobButtons(true);

            // A node counts as physical when its VirtualizationObjectRefID equals the text of
            // InventorySourceTypes.Physical. Backup is then disabled while that machine is being
            // backed up, and any other node enables backup.
            if (e.Data[0] != null && e.Data[0].VirtualizationObjectRefID == InventorySourceTypes.Physical.ToString())
            {
                EnableBackupJobButton(!InventoryService.IsBackingUpPhysicalMachine(e.Data[0].ConnectionName));
            }
            else
            {
                EnableBackupJobButton(true);
            }
        }

        /// <summary>
        /// Dispatches to the matching edit method. A job type with no value, or a type other than
        /// Backup, Restore or Replication, falls through to the exception.
        /// </summary>
        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global:ixleVan//JobTemplateEdit", ThreadOption.UserInterface)]
        public void EditJobTemplate(object sender, JobIdentifierEventArgs e)
        {
            JobTypes? type = e.JobType;
            if (type.HasValue)
            {
                switch (type.Value)
                {
                    case JobTypes.Backup:
                        this.EditBackupJobTemplate(e.ID);
                        return;

                    case JobTypes.Restore:
                        this.EditRestoreJobTemplate(e.ID);
                        return;

                    case JobTypes.Replication:
                        this.EditReplicationJobTemplate(e.ID);
                        return;
                }
            }

            throw new InvalidOperationException(string.Format("{0} ({1}).", ixleVanCommonStrings.EditNotImplementedForJobType, ReadableDescriptionAttribute.GetFriendlyName(e.JobType)));
        }

        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//ShowRestoreSavePoint", ThreadOption.UserInterface)]
        public void ShowRestoreWizardForSelectedSavePointHandler(object sender, EventArgs e)
        {
            // Uses the active save points, with the physical flag taken from them.
            this.AddRestoreJob(true, false);
        }

        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//ShowRestoreVirtualManifest", ThreadOption.UserInterface)]
        public void ShowRestoreWizardFromVirtualManifestHandler(object sender, EventArgs e)
        {
            // Passes fromRepoView false, so save points are cleared, unlike the
            // RestoreVirtualManifestCommand handler, which passes true.
            AddRestoreJob(false, false);
        }

        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("Global::ixleVan//ShowRestorePhysicalManifest", ThreadOption.UserInterface)]
        public void ShowRestoreWizardFromPhysicalManifestHandler(object sender, EventArgs e)
        {
            // Same as the virtual manifest handler but with isPhysical true, which stands because
            // no save points are loaded.
            AddRestoreJob(false, true);
        }

        #endregion

        #region IsToolConfigured
        /// <summary>
        /// Looks the key up in the root tool collection. When it is there but missing from the
        /// popup, the root tool is added to the popup and true is returned. False means the root
        /// collection has no tool with that key.
        /// </summary>
        private bool IsToolConfigured(string commandName, RootToolsCollection toolBarTools, PopupMenuTool popup)
        {
            bool found = false;
            
            foreach (ToolBase tool in toolBarTools)
            {
                if (tool.Key == commandName)
                {
                    foreach (ToolBase item in popup.Tools)
                    {
                        if (item.Key == commandName)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        popup.Tools.Add(tool);
                        found = true;
                    }
                    // Stops after the first root tool with a matching key, whether or not it was
                    // already in the popup.
                    break;
                }
            }

            return found;
        }
        #endregion
    }
}
