/*
 * Drives the job creation and edit wizard for backup, replication and restore jobs inside the
 * composite UI shell. AddSmartParts reads the job type and edit flag from the initialization
 * service. For a new job it builds a fresh template in the shared active-template service. It then
 * shows that job type's first page in the main wizard workspace, with optional inventory and
 * welcome pages ahead of it, and RemoveSmartParts closes those pages and cleans up the child
 * wizard work items. The selected inventory nodes and backup group are read on demand from the
 * state of the job list work item found under the root work item, and the class also supplies
 * repository toolbar buttons and toggles the restore command when the save point selection
 * changes.
 */
using System;
using System.Collections.Generic;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobModule.WorkItems;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using System.Windows.Forms;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Workspaces;
using Zalvitec.ixleVan.Client.JobModule;
using WorkspaceNames = Zalvitec.ixleVan.Client.Common.WorkspaceNames;

namespace Zalvitec.ixleVan.Client.JobWizardModule
{
    /// <summary>
    /// Hosts the wizard pages as named smart parts, so repeated AddSmartParts calls find and reuse
    /// a view already registered under its name instead of adding a second one. It also acts as
    /// toolbar controller, so the shell can ask it for buttons by group name.
    /// </summary>
    public class JobWizardModuleWorkItem : WorkItem, IWizardWorkItem, IToolbarController
    {
        #region CAB Services

        /// <summary>
        /// Injected by the CAB container when the work item is built. For every new job,
        /// AddSmartParts replaces its ActiveJobTemplateDTO, and the wizard pages then work on that
        /// same template.
        /// </summary>
        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService { get; set; }

        /// <summary>
        /// Supplies the job type, edit flag, physical-machine flag, active save points and the
        /// welcome and inventory flags that decide which pages AddSmartParts shows. AddSmartParts
        /// also sets ShowInventoryNodeScreen itself for replication.
        /// </summary>
        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService { get; set; }

        [ServiceDependency]
        public IJobProvider JobService { get; set; }

        [ServiceDependency]
        public IInventoryProvider InventoryService { get; set; }

        /// <summary>
        /// Nothing is stored here: each read walks the root work item's module controller work
        /// items and their job list work items and returns that job list's state entry.
        /// </summary>
        [State("SelectedInventoryNodes")]
        internal List<IInventoryNode> SelectedInventoryNodes
        {
            get
            {
                // This empty list is replaced by the state lookup below, which yields null when
                // the entry is missing or is not a List<IInventoryNode>.
                List<IInventoryNode> selectedInventoryNodes = new List<IInventoryNode>();
                try
                {
                    var jobControllers = RootWorkItem.WorkItems.FindByType<ControlledWorkItem<ModuleController>>();
                    ICollection<JobListWorkItem> jobLists = null;
                    // Each iteration overwrites jobLists, so only the last module controller's job
                    // lists count. With no such controller, jobLists stays null and the next
                    // foreach throws a NullReferenceException.
                    foreach (ControlledWorkItem<ModuleController> controller in jobControllers)
                    {
                        jobLists = controller.WorkItems.FindByType<JobListWorkItem>();
                    }
                    JobListWorkItem jobList = null;
                    // Keeps the last job list found. If the collection is empty, jobList stays
                    // null and the state access below throws.
                    foreach (JobListWorkItem item in jobLists)
                    {
                        jobList = item;
                    }
                    selectedInventoryNodes = jobList.State["SelectedInventoryNodes"] as List<IInventoryNode>;
                }
                catch(Exception ex)
                {
                    throw ex;
                }
                
                return selectedInventoryNodes;
            }
        }

        [State("SelectedBackupGroup")]
        internal BackupGroupDTO SelectedBackupGroup
        {
            get
            {
                // Same lookup as SelectedInventoryNodes but without the try block: the last job
                // list of the last module controller supplies the SelectedBackupGroup state entry.
                // A missing or differently typed entry yields null.
                var jobControllers = RootWorkItem.WorkItems.FindByType<ControlledWorkItem<ModuleController>>();
                ICollection<JobListWorkItem> jobLists = null;
                foreach (ControlledWorkItem<ModuleController> controller in jobControllers)
                {
                    jobLists = controller.WorkItems.FindByType<JobListWorkItem>();
                }
                JobListWorkItem jobList = null;
                foreach (JobListWorkItem item in jobLists)
                {
                    jobList = item;
                }
                return jobList.State["SelectedBackupGroup"] as BackupGroupDTO;
            }
        }

        /// <summary>
        /// Both flags read false when the initialization service was not injected, so callers need
        /// not check the service for null.
        /// </summary>
        internal bool IsPhysicalMachine { get { return ((JobWizardInitializationService != null) && (JobWizardInitializationService.IsPhysicalMachine)); } }
        internal bool IsInEditMode { get { return ((JobWizardInitializationService != null) && (JobWizardInitializationService.IsEditWizard)); } }

        #endregion

        #region OnRunStarted
        /// <summary>
        /// This is invoked when the work item gets started.
        /// Adds a new instance of the JobWizardModuleShellView to the job wizard module workspace.
        /// </summary>
        protected override void OnRunStarted()
        {
            base.OnRunStarted();

            // add the wizard workspace for the main wizard page area
            this.Items.AddNew<JobWizardModuleShellView>(WorkspaceNames.JobWizardModuleWorkSpace);
        }

        #endregion


        #region RemoveSmartParts
        /// <summary>
        /// Reverses AddSmartParts. It closes each known page that is currently in the main
        /// workspace and removes the backup name/description item. It then has each child wizard
        /// work item close its own pages. Pages that are not present are skipped, so the method
        /// works even when only some pages were ever shown.
        /// </summary>
        public void RemoveSmartParts()
        {
            // Throws if the main shell workspace is missing, before any page is touched.
            IWorkspace mainWorkspace = this.Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE];
            if (mainWorkspace == null)
            {
                throw new NullReferenceException("Wizard Workspace is NULL; aborting.");
            }

            // close the welcome view
            object smartPart = SmartParts.Get(SmartPartNames.WELCOME_VIEW);
            // The Contains check guards Close, so a page that is not currently in the workspace is
            // left alone.
            if (mainWorkspace.SmartParts.Contains(smartPart))
            {
                mainWorkspace.Close(smartPart);
            }

            // close the inventory view
            object smartPart1 = SmartParts.Get(SmartPartNames.INVENTORY_VIEW);
            if (mainWorkspace.SmartParts.Contains(smartPart1))
            {
                mainWorkspace.Close(smartPart1);
            }

            // close the name and description view
            object smartPart2 = SmartParts.Get("Name_Desc_View");
            if (mainWorkspace.SmartParts.Contains(smartPart2))
            {
                mainWorkspace.Close(smartPart2);
            }

            //replication ReplTargetHostView
            object smartPart3 = SmartParts.Get("ReplTargetHostView");
            if (mainWorkspace.SmartParts.Contains(smartPart3))
            {
                mainWorkspace.Close(smartPart3);
            }

            //replication Repl_Mode_View
            object smartPart4 = SmartParts.Get("Repl_Mode_View");
            if (mainWorkspace.SmartParts.Contains(smartPart4))
            {
                mainWorkspace.Close(smartPart4);
            }

            //replication Repl_Name_Desc_View
            object smartPart5 = SmartParts.Get("Repl_Name_Desc_View");
            if (mainWorkspace.SmartParts.Contains(smartPart5))
            {
                mainWorkspace.Close(smartPart5);
            }

            //remove the Name_Desc_View item
            object itemNameDesc = Items.Get("Name_Desc_View");
            // Only the backup Name_Desc_View is removed from Items, so the next backup
            // AddSmartParts finds no view under that name and creates a new one.
            if (itemNameDesc != null)
                Items.Remove(itemNameDesc);

            //remove the peripheral workitems which the Root workitem don't know about
            IWizardWorkItem backupExpressWorkItem = Items.Get(WorkItemNames.BACKUP_EXPRESS_WORK_ITEM) as IWizardWorkItem;
            if (backupExpressWorkItem is IWizardWorkItem)
            {
                backupExpressWorkItem.RemoveSmartParts();
            }
            // The advanced child work items (backup, restore, replication) are disposed after
            // their pages are closed. The express ones only close their pages and stay alive.
            IWizardWorkItem backupAdvancedWorkItem = Items.Get(WorkItemNames.BACKUP_ADVANCED_WORK_ITEM) as IWizardWorkItem;
            if (backupAdvancedWorkItem is IWizardWorkItem)
            {
                backupAdvancedWorkItem.RemoveSmartParts();
                (backupAdvancedWorkItem as WorkItem).Dispose();
            }

            IWizardWorkItem restoreAdvancedWorkItem = Items.Get(WorkItemNames.RESTORE_ADVANCED_WORK_ITEM) as IWizardWorkItem;
            if (restoreAdvancedWorkItem is IWizardWorkItem)
            {
                restoreAdvancedWorkItem.RemoveSmartParts();
                (restoreAdvancedWorkItem as WorkItem).Dispose();
            }

            IWizardWorkItem restoreExpressWorkItem = Items.Get(WorkItemNames.RESTORE_EXPRESS_WORK_ITEM) as IWizardWorkItem;
            if (restoreExpressWorkItem is IWizardWorkItem)
            {
                restoreExpressWorkItem.RemoveSmartParts();
            }

            IWizardWorkItem replAdvancedWorkItem = Items.Get(WorkItemNames.REPLICATE_ADVANCED_WORK_ITEM) as IWizardWorkItem;
            if (replAdvancedWorkItem is IWizardWorkItem)
            {
                replAdvancedWorkItem.RemoveSmartParts();
                (replAdvancedWorkItem as WorkItem).Dispose();
            }

            IWizardWorkItem replExpressWorkItem = Items.Get(WorkItemNames.REPLICATE_EXPRESS_WORK_ITEM) as IWizardWorkItem;
            if (replExpressWorkItem is IWizardWorkItem)
            {
                replExpressWorkItem.RemoveSmartParts();
            }

            // close the mode view
            object smartPart6 = SmartParts.Get("ModeSelectView");
            if (mainWorkspace.SmartParts.Contains(smartPart6))
            {
                mainWorkspace.Close(smartPart6);
            }
        }
        #endregion

        #region AddSmartParts
        /// <summary>
        /// Builds the wizard for the current job type. For a new job it first replaces the active
        /// template so the pages start from fresh values. It then shows the type's first page as a
        /// Middle page and puts the inventory and welcome pages ahead of it when flagged. Finally
        /// it rewinds to page 0. In edit mode the existing template is kept.
        /// </summary>
        public void AddSmartParts()
        {
            // Because of the as-cast, a workspace of any other type is also reported as null and
            // rejected here.
            WizardWorkSpace mainWorkspace = this.Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;
            if (mainWorkspace == null)
            {
                throw new NullReferenceException("Wizard Workspace is NULL; aborting.");
            }

            //this is an all pourpose miltipurpose use Wizardpage info
            WizardSmartPartInfo info = new WizardSmartPartInfo();
            // set its position
            info.Position = WizardPagePosition.Middle;

            #region Backup Job Based of Mode
            // If JobType is none of Backup, Replication or Restore, no middle page is shown and
            // only the optional inventory and welcome pages follow.
            if (JobWizardInitializationService.JobType == JobTypes.Backup)
            {
                if (!JobWizardInitializationService.IsEditWizard)
                {
                    ActiveJobTemplateService.ActiveJobTemplateDTO = null;
                    // The new backup template gets a fresh Guid, an empty transport configuration,
                    // empty repository and excluded-VM lists, and starts enabled.
                    ActiveJobTemplateService.ActiveJobTemplateDTO = new BackupJobTemplateDTO(Guid.NewGuid()) { TransportConfiguration = new TransportConfigurationDTO(), IncludedRepositories = new List<RepositoryDTO>(),
                        ExcludedVms = new List<string>(), RetentionPolicySavePoints = -1, IsEnabled = true }; // -1: the retention page sets its defaults                    
                }

                Name_DescView<BackupAdvancedWorkItem> descView;
                // A view already registered under this name is reused rather than recreated. The
                // as-cast gives null if a part of another type holds the name.
                if (this.SmartParts.Contains("Name_Desc_View"))
                {
                    descView = this.SmartParts.Get("Name_Desc_View") as Name_DescView<BackupAdvancedWorkItem>;
                }
                else
                {
                    descView = this.SmartParts.AddNew<Name_DescView<BackupAdvancedWorkItem>>("Name_Desc_View");
                }
                descView.HideFinishButton = true;
                // Has to come before we show the view.
                ActiveJobTemplateService.ActiveJobTemplateDTO.JobAction = JobActionTypes.Backup;
                mainWorkspace.Show(descView, info);
            }
            #endregion

            #region Replication Job Based on Settings in ReplicationSettings page
            else if (JobWizardInitializationService.JobType == JobTypes.Replication)
            {
                if (!JobWizardInitializationService.IsEditWizard)
                {
                    ActiveJobTemplateService.ActiveJobTemplateDTO = null;
                    ActiveJobTemplateService.ActiveJobTemplateDTO = new ReplicationJobTemplateDTO();
                    // The source VM comes from the first selected node only, and only when that
                    // node is a virtual machine node. Otherwise ShowInventoryNodeScreen is raised,
                    // so the inventory page is added further down. Each SelectedInventoryNodes
                    // read repeats the full work item lookup.
                    if (this.SelectedInventoryNodes != null && this.SelectedInventoryNodes.Count > 0 && this.SelectedInventoryNodes[0] is VirtualMachineNodeDTO)
                    {
                        ((ReplicationJobTemplateDTO)ActiveJobTemplateService.ActiveJobTemplateDTO).SourceVirtualMachineUuid = ((VirtualMachineNodeDTO)this.SelectedInventoryNodes[0]).UUID;
                    }
                    else
                    {
                        JobWizardInitializationService.ShowInventoryNodeScreen = true;
                    }

                    ReplAdvExpressView replModeSelectView1;
                    if (this.SmartParts.Contains("Repl_Mode_View"))
                    {
                        // replication Repl_Mode_View
                        replModeSelectView1 = this.SmartParts.Get("Repl_Mode_View") as ReplAdvExpressView;
                    }
                    else
                    {
                        replModeSelectView1 = this.SmartParts.AddNew<ReplAdvExpressView>("Repl_Mode_View");
                    }
                    replModeSelectView1.HideFinishButton = true;
                    mainWorkspace.Show(replModeSelectView1, info);
                }
                else
                {
                    //if we are in replication edit, then use the Replication Global Settings Page
                    // Remove express view
                    if (this.SmartParts.Contains("Repl_Mode_View"))
                    {
                        this.SmartParts.Remove("Repl_Mode_View");
                    }

                    Name_DescView<ReplAdvancedWorkItem> replNameDescView;
                    if (this.SmartParts.Contains("Repl_Name_Desc_View"))
                    {
                        replNameDescView = this.SmartParts.Get("Repl_Name_Desc_View") as Name_DescView<ReplAdvancedWorkItem>;
                    }
                    else
                    {
                        // replication Repl_Name_Desc_View
                        replNameDescView = this.SmartParts.AddNew<Name_DescView<ReplAdvancedWorkItem>>("Repl_Name_Desc_View");
                    }
                    replNameDescView.HideFinishButton = true;
                    mainWorkspace.Show(replNameDescView, info);
                    //we need to fire this event to set the finish buttons state on this window
                    replNameDescView.ValidSettings();
                }
            }
            #endregion

            #region Restore  Job
            else if (JobWizardInitializationService.JobType == JobTypes.Restore)
            {
                // A restore in edit mode keeps its existing template and goes straight to the mode
                // page below.
                if (!JobWizardInitializationService.IsEditWizard)
                {
                    ActiveJobTemplateService.ActiveJobTemplateDTO = null;
                    // Virtual and physical restores differ only in the template and save point
                    // wrapper types. Both stamp CreatedDate with local time and copy the new
                    // template's ID into TemplateVersionId.
                    if (!this.IsPhysicalMachine)
                    {
                        RestoreJobTemplateDTO restoreTemplate = new RestoreJobTemplateDTO();
                        ActiveJobTemplateService.ActiveJobTemplateDTO = restoreTemplate;
                        ActiveJobTemplateService.ActiveJobTemplateDTO.CreatedDate = DateTime.Now;
                        ActiveJobTemplateService.ActiveJobTemplateDTO.TemplateVersionId = ActiveJobTemplateService.ActiveJobTemplateDTO.ID;
                        if (JobWizardInitializationService.ActiveSavepoints != null)
                        {
                            RestoreSavePointSetDTO savePointSetDTO = new RestoreSavePointSetDTO();
                            // Each active save point is cast to VirtualSavePointDTO, so a save
                            // point of another type throws InvalidCastException. An empty list
                            // yields an empty set, while a null list leaves SavePointSet at the
                            // template's default.
                            foreach (SavePointDTO activeSavepoint in JobWizardInitializationService.ActiveSavepoints)
                            {
                                RestoreSavePointDTO savePointDTO = new RestoreSavePointDTO();
                                savePointDTO.SavePoint = (VirtualSavePointDTO)activeSavepoint;
                                savePointSetDTO.SavePoints.Add(savePointDTO);
                            }
                            restoreTemplate.SavePointSet = savePointSetDTO;
                        }
                    }
                    else
                    {
                        PhysicalRestoreJobTemplateDTO restoreTemplate = new PhysicalRestoreJobTemplateDTO();
                        ActiveJobTemplateService.ActiveJobTemplateDTO = restoreTemplate;
                        ActiveJobTemplateService.ActiveJobTemplateDTO.CreatedDate = DateTime.Now;
                        ActiveJobTemplateService.ActiveJobTemplateDTO.TemplateVersionId = ActiveJobTemplateService.ActiveJobTemplateDTO.ID;
                        if (JobWizardInitializationService.ActiveSavepoints != null)
                        {
                            RestoreSavePointSetDTO savePointSetDTO = new RestoreSavePointSetDTO();
                            // Mirrors the virtual branch but wraps each save point as a
                            // PhysicalRestoreSavePointDTO, casting it to PhysicalSavePointDTO.
                            foreach (SavePointDTO activeSavepoint in JobWizardInitializationService.ActiveSavepoints)
                            {
                                PhysicalRestoreSavePointDTO savePointDTO = new PhysicalRestoreSavePointDTO();
                                savePointDTO.SavePoint = (PhysicalSavePointDTO)activeSavepoint;
                                savePointSetDTO.SavePoints.Add(savePointDTO);
                            }
                            restoreTemplate.SavePointSet = savePointSetDTO;
                        }
                    }
                }

                // The restore mode page is shown for both new and edited restore jobs.
                ModeSelectView restoreModeSelectView;
                if (this.SmartParts.Contains("ModeSelectView"))
                {
                    restoreModeSelectView = this.SmartParts.Get("ModeSelectView") as ModeSelectView;
                }
                else
                {
                    restoreModeSelectView = this.SmartParts.AddNew<ModeSelectView>("ModeSelectView");
                }
                restoreModeSelectView.HideFinishButton = true;
                mainWorkspace.Show(restoreModeSelectView, info);
            }
            #endregion

            // the inventory and welcome pages go before the page shown above (the workspace appends Middle pages)
            info.Index = 0;
            // Inventory is shown before welcome, and both use index 0, so when both flags are set
            // the welcome page, shown second, is the one placed at index 0.
            InventoryNodeSelView backupInventoryView;
            if (this.JobWizardInitializationService.ShowInventoryNodeScreen)
            {
                if (this.SmartParts.Contains(SmartPartNames.INVENTORY_VIEW))
                {
                    backupInventoryView = this.SmartParts.Get(SmartPartNames.INVENTORY_VIEW) as InventoryNodeSelView;
                }
                else
                {
                    backupInventoryView = this.SmartParts.AddNew<InventoryNodeSelView>(SmartPartNames.INVENTORY_VIEW);
                }
                mainWorkspace.Show(backupInventoryView, info);
            }

            WelcomeView welcomeView;
            // The welcome page is added only when flagged; either way the wizard is then rewound
            // to its first page.
            if (this.JobWizardInitializationService.ShowWelcomeScreen)
            {
                if (this.SmartParts.Contains(SmartPartNames.WELCOME_VIEW))
                {
                    welcomeView = this.SmartParts.Get(SmartPartNames.WELCOME_VIEW) as WelcomeView;
                }
                else
                {
                    welcomeView = this.SmartParts.AddNew<WelcomeView>(SmartPartNames.WELCOME_VIEW);
                }
                mainWorkspace.Show(welcomeView, info);
            }
            // reset to beginning of wizard
            mainWorkspace.CurrentPageIndex = 0;
        }
        #endregion

        #region IToolbarController
        /// <summary>
        /// Only the Repositories group gets buttons: Restore plus the two manifest restore
        /// commands, all with the same icon. Any other group name, null included, gets an empty
        /// list. The command strings are the keys by which the toolbar tools are later looked up,
        /// as the save point handler does for RestoreCommand.
        /// </summary>
        public List<TbButton> GetToolbarButtons(string group)
        {
            List<TbButton> buttons = new List<TbButton>();

            if (group == "Repositories")
            {
                buttons.Add(new TbButton(ixleVanCommonStrings.Restore, "RestoreCommand", Shortcut.None,
                   Properties.Resources.RestoreVirtualMachine16x16, false, TbButton.ButtonType.ActionButton, 40));

                buttons.Add(new TbButton(ixleVanCommonStrings.RestorefromVirtualManifest, "RestoreVirtualManifestCommand", Shortcut.None,
                    Properties.Resources.RestoreVirtualMachine16x16, true, TbButton.ButtonType.ActionButton, 40));

                buttons.Add(new TbButton(ixleVanCommonStrings.RestorefromPhysicalManifest, "RestorePhysicalManifestCommand", Shortcut.None,
                    Properties.Resources.RestoreVirtualMachine16x16, true, TbButton.ButtonType.ActionButton, 40));
            }

            return buttons;
        }
        #endregion

        /// <summary>
        /// Runs on the UI thread because it changes toolbar tool state. It receives only events
        /// published under exactly this topic string.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//SavePointListSelectedItemChanged", ThreadOption.UserInterface)]
        public void SelectedSavePointChangedHandler(object sender, DataEventArgs<List<SavePointDTO>> e)
        {
            // e.Data is dereferenced here, so a null list throws before any tool is touched.
            Logger.Get().EnterMethod(e.Data.ToString());

            var mainWorkspace = Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;
            // The Exists check skips the update when no RestoreCommand tool is on the toolbar.
            if ((mainWorkspace != null) && (mainWorkspace.Tools.Exists("RestoreCommand")))
            {
                // Example: selecting two save points (Count 2) enables RestoreCommand, and
                // clearing the selection (Count 0) disables it again.
                if (e.Data.Count > 0)     //We can always do full VM restore                
                {
                    mainWorkspace.Tools["RestoreCommand"].SharedProps.Enabled = true;
                }
                else
                {
                    mainWorkspace.Tools["RestoreCommand"].SharedProps.Enabled = false;
                }
            }

            Logger.Get().LeaveMethod(e.Data.ToString());
        }
    }
}
