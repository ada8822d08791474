/*
 * Runs the advanced replication job wizard. When the work item's run starts, it looks up the
 * source virtual machine node from the job template. It then reuses or creates each wizard step
 * view and shows them in the main shell workspace in a fixed order. Each view is looked up by name
 * before it is created, so repeated calls to AddSmartParts reuse existing instances instead of
 * registering duplicates. RemoveSmartParts closes the workspace views again but keeps three of
 * them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Windows.Forms.Workspaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Views;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced
{
    public class ReplAdvancedWorkItem : ReplWorkItemBase, IWizardWorkItem
    {
        #region Public interaface of IEditableJob<ReplicationJobDTOBase>

        /// <summary>
        /// The body is empty, so calling this leaves the work item's state unchanged; the adapter
        /// and disk lists are not stored or read.
        /// </summary>
        public override void SetMappings(IList<Facade.VirtualMachine.VirtualMachineAdapter> virtualMachineAdapters,
                                         IList<Facade.VirtualMachine.VirtualMachineDisk> virtualMachineDisks)
        {
        }

        #endregion


        public ReplAdvancedWorkItem()
        {
            // A new work item starts outside edit mode, and the base class's transport failover
            // list cache is reset before any view is added.
            this.IsInEditMode = false;
            base.ResetTransportFailoverListCache();
        }
        #region Overrides

        protected override void OnRunStarted()
        {
            // The base run-start logic runs first and the views are added after it, so the base
            // setup is already done when AddSmartParts reads the template.
            base.OnRunStarted();
            AddSmartParts();
        }

        #endregion



        #region Visualization smart parts adding and removing

        /// <summary>
        /// InvokeModeView runs before any view is created or shown, so VirtualMachineNodeDTO is
        /// already set from the current template when the views are added.
        /// </summary>
        public void AddSmartParts()
        {
            //invoking the correct view mode based on what user selected

            InvokeModeView();


            //adding smart parts:

            WizardWorkSpace workspace = Workspaces[JobWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE]
                                        as WizardWorkSpace;

            // The `as` cast gives null both when no workspace is registered under that name and
            // when the one registered is not a WizardWorkSpace; either case stops here with an
            // exception.
            if (workspace == null)
                throw new NullReferenceException("Wizard Workspace is NULL; aborting.");

            workspace.Refresh();

            //add option selection view from last step (backup, restore and replication)
            OptionsSelectView<ReplicationFlagTypes> replOptionsView;

            // Every view below follows this get-or-add pattern: Contains checks the name, Get
            // returns the registered instance, and AddNew creates and registers one under that
            // name. If a different type is registered under the name, the `as` cast leaves the
            // variable null.
            if (SmartParts.Contains(JobWizardModule.Common.Constants.SmartPartNames.OPTIONS_VIEW))
                replOptionsView =
                    SmartParts.Get(JobWizardModule.Common.Constants.SmartPartNames.OPTIONS_VIEW)
                    as OptionsSelectView<ReplicationFlagTypes>;
            else
                replOptionsView = SmartParts.AddNew<OptionsSelectView<ReplicationFlagTypes>>(
                    JobWizardModule.Common.Constants.SmartPartNames.OPTIONS_VIEW);

            RecurrenceScheduleView recView;
            if (SmartParts.Contains(JobWizardModule.Common.Constants.SmartPartNames.RECURRENCE_SCHEDULE_VIEW))
                recView =
                    SmartParts.Get(JobWizardModule.Common.Constants.SmartPartNames.RECURRENCE_SCHEDULE_VIEW)
                    as RecurrenceScheduleView;
            else
                recView = SmartParts.AddNew<RecurrenceScheduleView>(
                    JobWizardModule.Common.Constants.SmartPartNames.RECURRENCE_SCHEDULE_VIEW);

            //viwe for setting job notifications
            NotificationView notificationView;
            if (SmartParts.Contains(JobWizardModule.Common.Constants.SmartPartNames.NOTIFICATION_VIEW))
                notificationView =
                    SmartParts.Get(JobWizardModule.Common.Constants.SmartPartNames.NOTIFICATION_VIEW)
                    as NotificationView;
            else
                notificationView = SmartParts.AddNew<NotificationView>(
                    JobWizardModule.Common.Constants.SmartPartNames.NOTIFICATION_VIEW);


            //add summary view generation and selection
            SummaryView summaryView;
            if (SmartParts.Contains(JobWizardModule.Common.Constants.SmartPartNames.SUMMARY_VIEW))
                summaryView =
                    SmartParts.Get(JobWizardModule.Common.Constants.SmartPartNames.SUMMARY_VIEW)
                    as SummaryView;
            else
                summaryView =
                    SmartParts.AddNew<SummaryView>(JobWizardModule.Common.Constants.SmartPartNames.SUMMARY_VIEW);


            //Adding new smart parts:
            ReplTargetHostView replTarget;
            // These views are keyed by string literals rather than constants, so Contains, Get and
            // AddNew must all use the same literal, such as "replTypeSelectView" with its
            // lowercase first letter.
            if (SmartParts.Contains("ReplTargetHostView"))
                replTarget =
                    SmartParts.Get("ReplTargetHostView") as
                    ReplTargetHostView;
            else
                replTarget = SmartParts.AddNew<ReplTargetHostView>("ReplTargetHostView");


            ReplNetworkMappingView replNetMap;
            if (SmartParts.Contains("ReplNetworkMappingView"))
                replNetMap =
                    SmartParts.Get("ReplNetworkMappingView") as
                    ReplNetworkMappingView;
            else
                replNetMap = SmartParts.AddNew<ReplNetworkMappingView>("ReplNetworkMappingView");

            ReplDiskMappingView replDiskMap;
            if (SmartParts.Contains("ReplDiskMappingView"))
                replDiskMap =
                    SmartParts.Get("ReplDiskMappingView") as
                    ReplDiskMappingView;
            else
                replDiskMap = SmartParts.AddNew<ReplDiskMappingView>("ReplDiskMappingView");

            ReplTypeSelectView replTypeView;
            if (SmartParts.Contains("replTypeSelectView"))
                replTypeView = SmartParts.Get("replTypeSelectView") as ReplTypeSelectView;
            else
                replTypeView = SmartParts.AddNew<ReplTypeSelectView>("replTypeSelectView");


            // Views are shown in this sequence: target host, replication type, network mapping,
            // disk mapping, options, schedule, notifications, then summary.
            workspace.Show(replTarget);
            workspace.Show(replTypeView);
            workspace.Show(replNetMap);
            workspace.Show(replDiskMap);
            workspace.Show(replOptionsView);
            workspace.Show(recView);
            workspace.Show(notificationView);
            workspace.Show(summaryView);
        }

        public void RemoveSmartParts()
        {
            // This takes the workspace through the IWorkspace interface, with no cast to
            // WizardWorkSpace and no null check.
            IWorkspace workspace = Workspaces[JobWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE];
            foreach (object o in workspace.SmartParts)
            {
                // The express view, the inventory node selection view and the name/description
                // view for this work item are skipped and stay open; every other smart part in the
                // workspace is closed.
                if (o as ReplAdvExpressView != null ||
                    o as InventoryNodeSelView != null ||
                    o as Name_DescView<ReplAdvancedWorkItem> != null) { continue; }
                workspace.Close(o);
            }
        }

        #endregion


        #region Private helper methods

        private void InvokeModeView()
        {
            // The node is found by the template's virtualization object identifier and source
            // connection id. If the node returned is not a VirtualMachineNodeDTO, the cast stores
            // null.
            VirtualMachineNodeDTO =
                InventoryService.FindNodeByIdentifierAndConnectionId(ReplicationJobTemplate.InventoryNodeVirtualizationObjectId,
                                                                     ReplicationJobTemplate.SourceConnectionId, true)
                as Facade.DTO.VirtualMachineNodeDTO;
        }

        #endregion
    }
}
