/*
 * Builds the pages of the advanced restore wizard as a CAB work item. When the run starts, it gets
 * or creates each page view by name in its SmartParts collection and shows it in the main shell
 * wizard workspace. For non-physical machines it also publishes the cached savepoint grid rows and
 * hosts into Items for other parts to read. IsPhysicalMachine, RestoreSelectionType and both
 * caches are read during OnRunStarted, so they must be set before the work item is run.
 * RemoveSmartParts closes the same views again, looking each up under the same names.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Enumerations;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobWizardModule.Constants;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants;
using Zalvitec.Windows.Forms.Workspaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Views;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI.UIElements;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using SmartPartNames = Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants.SmartPartNames;
using WorkspaceNames = Zalvitec.ixleVan.Client.Common.WorkspaceNames;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced
{
    /// <summary>
    /// Acts as the wizard work item for advanced restores; the views are owned by this work item's
    /// SmartParts collection, while the workspace only displays them.
    /// </summary>
    public class RestoreAdvancedWorkItem : WorkItem, IWizardWorkItem
    {
        private IRepositoryProvider _repositoryService;
        private AdvancedRestoreSelectionType _advancedRestoreSelectionType;
        private delegate List<RepositoryDTO> RepoRetriever();

        protected override void OnRunStarted()
        {
            base.OnRunStarted();

            // Views are added first, then the caches; physical-machine restores never publish the
            // savepoint or host caches.
            AddSmartParts();
            if (!IsPhysicalMachine)
                AddCacheObjects();

        }

        /// <summary>
        /// Setter-only dependency filled by the ObjectBuilder container when the work item is
        /// built; the value is kept in _repositoryService.
        /// </summary>
        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            set { _repositoryService = value; }
        }

        /// <summary>
        /// Each key is removed before it is re-added, so running the work item again replaces the
        /// previous cache object instead of registering a second item under the same ID.
        /// </summary>
        private void AddCacheObjects()
        {
            if (Items.Contains("savepoints"))
                Items.Remove(Items.Get<BindingList<GridVM>>("savepoints"));

            Items.Add(CachedSavepointData, "savepoints");

            if (Items.Contains(Restore.Common.Constants.Constants.WORKITEM_HOSTS))
                Items.Remove(Items.Get<List<IHostSystem>>(Restore.Common.Constants.Constants.WORKITEM_HOSTS));

            Items.Add(CachedHosts, Restore.Common.Constants.Constants.WORKITEM_HOSTS);
        }

        /// <summary>
        /// These caches are placed into Items by AddCacheObjects and should be assigned before the
        /// run starts.
        /// </summary>
        public BindingList<GridVM> CachedSavepointData { get; set; }
        public List<IHostSystem> CachedHosts { get; set; }
        /// <summary>
        /// Chooses between the physical disk-mapping page and the virtual-machine pages (transport,
        /// network, destination, options, savepoint) both here and in RemoveSmartParts.
        /// </summary>
        public bool IsPhysicalMachine { get; set; }

        public AdvancedRestoreSelectionType RestoreSelectionType
        {
            get { return _advancedRestoreSelectionType; }
            set { _advancedRestoreSelectionType = value; }
        }

        public void AddSmartParts()
        {
            //Add SmartPart(s)
            WizardWorkSpace wrkSpce = Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;

            // The "as" cast yields null when the main shell workspace is not a WizardWorkSpace, so
            // this also covers a workspace of the wrong type.
            if (wrkSpce == null) throw new NullReferenceException("Wizard Workspace is NULL; aborting.");

            // One info object is shared by every Show call below, so all pages go in just after
            // the page the wizard is on now; if CurrentPageIndex is 2, each page is shown with
            // Index 3.
            WizardSmartPartInfo wizardSmartPartInfo = new WizardSmartPartInfo
                                                          {
                                                              Index = wrkSpce.CurrentPageIndex + 1
                                                          };

            TransportConfigurationView transportSv = null;
            NetworkSelectView networkSv = null;
            DestinationSelectView destinationSv = null;
            PhysicalDiskMappingView physicalDiskMappingView = null;

            OptionsSelectView<RestoreFlagTypes> overwriteSelectV = null;

            // Each view is fetched when it already exists under its name and created otherwise, so
            // calling AddSmartParts again reuses views instead of adding duplicate names.
            if (!IsPhysicalMachine)
            {
                if (SmartParts.Contains(SmartPartNames.TRANSPORTCONFIG_VIEW))
                    transportSv = SmartParts.Get(SmartPartNames.TRANSPORTCONFIG_VIEW) as TransportConfigurationView;
                else
                    transportSv = SmartParts.AddNew<TransportConfigurationView>(SmartPartNames.TRANSPORTCONFIG_VIEW);

                if (SmartParts.Contains("NetworkSelectView"))
                    networkSv = SmartParts.Get("NetworkSelectView") as NetworkSelectView;
                else
                    networkSv = SmartParts.AddNew<NetworkSelectView>("NetworkSelectView");

                if (SmartParts.Contains("DestinationSelectView"))
                    destinationSv = SmartParts.Get("DestinationSelectView") as DestinationSelectView;
                else
                    destinationSv = SmartParts.AddNew<DestinationSelectView>("DestinationSelectView");

                if (SmartParts.Contains("OptionsSelectView"))
                    overwriteSelectV = SmartParts.Get("OptionsSelectView") as OptionsSelectView<RestoreFlagTypes>;
                else
                    overwriteSelectV = SmartParts.AddNew<OptionsSelectView<RestoreFlagTypes>>("OptionsSelectView");
            }
            // Typed as object because it holds either a SavepointSelectView or a
            // SavepointManifestSelectView, depending on the selection type.
            object savepointSelectV = null;

            // A physical machine restoring from a savepoint leaves this null; every other case
            // creates or reuses the manifest selection view.
            if (_advancedRestoreSelectionType == AdvancedRestoreSelectionType.RestoreFromSavePoint)
            {
                if (!IsPhysicalMachine)
                    savepointSelectV =
                        SmartParts.Contains("SavepointSelectView")
                            ? SmartParts.Get("SavepointSelectView")
                            : SmartParts.AddNew<SavepointSelectView>("SavepointSelectView");
            }
            else
            {
                savepointSelectV =
                    SmartParts.Contains("SavepointManifestSelectView")
                        ? SmartParts.Get("SavepointManifestSelectView")
                        : SmartParts.AddNew<SavepointManifestSelectView>("SavepointManifestSelectView");
            }

            RecurrenceScheduleView recurrenceSv;
            if (SmartParts.Contains(SmartPartNames.RECURRENCE_SCHEDULE_VIEW))
                recurrenceSv = SmartParts.Get(SmartPartNames.RECURRENCE_SCHEDULE_VIEW) as RecurrenceScheduleView;
            else
                recurrenceSv = SmartParts.AddNew<RecurrenceScheduleView>(SmartPartNames.RECURRENCE_SCHEDULE_VIEW);

            SummaryView summarySv;
            if (SmartParts.Contains(SmartPartNames.SUMMARY_VIEW))
                summarySv = SmartParts.Get(SmartPartNames.SUMMARY_VIEW) as SummaryView;
            else
                summarySv = SmartParts.AddNew<SummaryView>(SmartPartNames.SUMMARY_VIEW);

            NotificationView notificationSv;
            if (SmartParts.Contains(SmartPartNames.NOTIFICATION_VIEW))
                notificationSv = SmartParts.Get(SmartPartNames.NOTIFICATION_VIEW) as NotificationView;
            else
                notificationSv = SmartParts.AddNew<NotificationView>(SmartPartNames.NOTIFICATION_VIEW);

            // The disk-mapping page is created only for physical machines, which get none of the
            // virtual-machine pages.
            if(IsPhysicalMachine)
            {
                if(SmartParts.Contains("PhysicalDiskMappingView"))
                {
                    physicalDiskMappingView = SmartParts.Get("PhysicalDiskMappingView") as PhysicalDiskMappingView;
                }
                else
                {
                    physicalDiskMappingView = SmartParts.AddNew<PhysicalDiskMappingView>("PhysicalDiskMappingView");
                }
            }

            // Summary, notification and recurrence pages are shown in every mode.
            wrkSpce.Show(summarySv, wizardSmartPartInfo);
            wrkSpce.Show(notificationSv, wizardSmartPartInfo);
            wrkSpce.Show(recurrenceSv, wizardSmartPartInfo);

            if (!IsPhysicalMachine)
            {
                wrkSpce.Show(overwriteSelectV, wizardSmartPartInfo);
                wrkSpce.Show(transportSv, wizardSmartPartInfo);
                wrkSpce.Show(networkSv, wizardSmartPartInfo);
                wrkSpce.Show(destinationSv, wizardSmartPartInfo);
            }

            if(IsPhysicalMachine)
            {
                wrkSpce.Show(physicalDiskMappingView, wizardSmartPartInfo);
            }

            // Shows the savepoint page for all non-physical restores and for physical restores
            // from a manifest. A physical restore from a savepoint has a null view and skips this
            // step. Any other physical selection type has its manifest view created above but not
            // shown.
            if (!IsPhysicalMachine ||
                _advancedRestoreSelectionType == AdvancedRestoreSelectionType.RestoreFromManifest ||
                _advancedRestoreSelectionType == AdvancedRestoreSelectionType.RestoreFromPhysicalManifest)
            {
                wrkSpce.Show(savepointSelectV, wizardSmartPartInfo);
            }

            // The shell view is looked up in the parent work item's Items; when it is missing, the
            // title is left unchanged.
            JobWizardModuleShellView mainWizardView =
                 Parent.Items.Get<JobWizardModuleShellView>(WorkspaceNames.JobWizardModuleWorkSpace);

            if (mainWizardView != null)
            {
                mainWizardView.WizardTitle = ixleVanCommonStrings.RestoreWizardAdvanced;
            }
        }
            
        /// <summary>
        /// Closes the pages without removing them from SmartParts, so a later AddSmartParts finds
        /// and reuses the same instances. The IsPhysicalMachine branches mirror AddSmartParts, so
        /// the flag should match the value it had when the pages were added.
        /// </summary>
        public void RemoveSmartParts()
        {
            IWorkspace ws = Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE];

            if (!IsPhysicalMachine)
            {
                DestinationSelectView destinationSv = SmartParts.Get("DestinationSelectView") as DestinationSelectView;
                // Each view is closed only when the workspace currently holds it, which covers
                // pages that were created but never shown.
                if (ws.SmartParts.Contains(destinationSv)) ws.Close(destinationSv);

                NetworkSelectView networkSv = SmartParts.Get("NetworkSelectView") as NetworkSelectView;
                if (ws.SmartParts.Contains(networkSv)) ws.Close(networkSv);

                TransportConfigurationView transportSv = SmartParts.Get(SmartPartNames.TRANSPORTCONFIG_VIEW) as TransportConfigurationView;
                if (ws.SmartParts.Contains(transportSv)) ws.Close(transportSv);

                SavepointSelectView savepointSelect = SmartParts.Get("SavepointSelectView") as SavepointSelectView;
                if (ws.SmartParts.Contains(savepointSelect)) ws.Close(savepointSelect);

                OptionsSelectView<RestoreFlagTypes> overwriteSelect = SmartParts.Get("OptionsSelectView") as OptionsSelectView<RestoreFlagTypes>;
                if (ws.SmartParts.Contains(overwriteSelect)) ws.Close(overwriteSelect);
            }

            if(IsPhysicalMachine)
            {
                // Only the physical branch creates the disk-mapping view, so it is looked up only
                // when IsPhysicalMachine is set.
                PhysicalDiskMappingView physicalSavepointSelect = SmartParts.Get("PhysicalDiskMappingView") as PhysicalDiskMappingView;
                if (ws.SmartParts.Contains(physicalSavepointSelect)) ws.Close(physicalSavepointSelect);
            }

            RecurrenceScheduleView recurrenceSv = SmartParts.Get(SmartPartNames.RECURRENCE_SCHEDULE_VIEW) as RecurrenceScheduleView;
            if (ws.SmartParts.Contains(recurrenceSv)) ws.Close(recurrenceSv);

            SummaryView summarySv = SmartParts.Get(SmartPartNames.SUMMARY_VIEW) as SummaryView;
            if (ws.SmartParts.Contains(summarySv)) ws.Close(summarySv);

            // Checked outside both branches because the manifest view can be created for physical
            // and non-physical machines alike.
            SavepointManifestSelectView plpt = SmartParts.Get("SavepointManifestSelectView") as SavepointManifestSelectView;
            if (ws.SmartParts.Contains(plpt)) ws.Close(plpt);

            NotificationView notificationSv = SmartParts.Get(SmartPartNames.NOTIFICATION_VIEW) as NotificationView;
            // The notification page is closed in every mode, matching AddSmartParts, which shows
            // it regardless of machine type.
            if (ws.SmartParts.Contains(notificationSv)) ws.Close(notificationSv);
        }
    }
}
