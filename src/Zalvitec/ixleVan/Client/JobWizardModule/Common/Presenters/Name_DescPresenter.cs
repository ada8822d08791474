/*
 * Backs the wizard page where a job's name and description are entered. In a new-job wizard,
 * Initialize proposes a default name from the first selected virtual node, physical machine or
 * backup group, then copies that selection's source, node and group identifiers into the backup
 * template. In an edit wizard it only shows the template's stored name and description. The
 * text-change handlers switch the view between valid and invalid and clear its error message, and
 * the update methods write the text back into JobTemplate. RemovePreviousWizardPages and
 * AddNextWizardPages dispose, or create and run, the child work items of type T that provide the
 * following steps.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.CompositeUI;
    using Zalvitec.Common.DTO;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;
    using Zalvitec.ixleVan.Facade.Jobs;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced;
    using Zalvitec.Windows.Forms.Workspaces;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.ObjectBuilder;

    /// <summary>
    /// T is the work item type for the steps after this page; AddNextWizardPages stores one
    /// instance in the shared work item's Items under T's name.
    /// </summary>
    public class Name_DescPresenter<T> : WizardPagePresenter
    {
        [InjectionConstructor]
        public Name_DescPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
        }

        internal IName_DescView View
        {
            // Returns null when the stored view does not implement IName_DescView, so every method
            // below relies on a matching view having been assigned first.
            get { return _view as IName_DescView; }
            set { _view = value; }
        }

        [ServiceDependency]
        public IConnectionProvider ConnectionService { private get; set; }

        public void Initialize()
        {
            // Edit mode keeps the stored name and description and marks the page valid at once,
            // skipping both the default name and the inventory copying below.
            if (jobWizardInitializationService.IsEditWizard)
            {
                if (JobTemplate != null)
                {
                    View.UpdateNameField(JobTemplate.Name);
                    View.UpdateDescriptionField(JobTemplate.Description);
                }
                
                View.ValidSettings();
                return;
            }

            // An empty result means edit mode or no usable selection; the template's own node name
            // is then used, or the localized untitled name if that is empty too. Example: with no
            // selection and InventoryNodeName "vm01", DefaultBackupJobName is formatted with
            // "vm01".
            string selectedInventoryNode = GetInventoryUnEscapedName();
            if (String.IsNullOrEmpty(selectedInventoryNode))
            {
                selectedInventoryNode = 
                    String.IsNullOrEmpty(BackupJobTemplate.InventoryNodeName) ?
                    ixleVanCommonStrings.UntitledBackupName : BackupJobTemplate.InventoryNodeName;
            }
            View.UpdateNameField(string.Format(ixleVanCommonStrings.DefaultBackupJobName, selectedInventoryNode));
            // Runs after the name is proposed, so the template's inventory fields describe the
            // same selection the name came from.
            UpdateTemplateWithInventoryNodeInfo();
        }

        /// <summary>
        /// Does nothing in edit mode. A selected backup group takes priority over the node lists,
        /// and only the first active node of the matching kind, virtual or physical, is used.
        /// </summary>
        internal void UpdateTemplateWithInventoryNodeInfo()
        {
            if (!JobWizardInitializationService.IsEditWizard)
            {
                if (!JobWizardInitializationService.IsPhysicalMachine &&
                    JobWizardInitializationService.ActiveInventoryNodes != null &&
                    JobWizardInitializationService.ActiveInventoryNodes.Count > 0 &&
                    JobWizardInitializationService.SelectedBackupGroup == null)
                {
                    InventoryNodeDTO inventoryNode = JobWizardInitializationService.ActiveInventoryNodes[0];
                    WebServiceConnectionDTO credentials =
                        ConnectionService.SearchForCredentials(inventoryNode.ConnectionName);

                    // Without credentials the source id and name keep the template's earlier
                    // values, but the node fields below are still overwritten.
                    if (credentials != null)
                    {
                        BackupJobTemplate.InventorySourceId = credentials.ID;
                        BackupJobTemplate.InventorySourceName = credentials.Host;
                    }

                    BackupJobTemplate.InventoryNodeVirtualizationObjectId = inventoryNode.VirtualizationObjectRefID;
                    BackupJobTemplate.InventoryNodeName = inventoryNode.Name;
                    // This branch targets a single node, so the group id is set to Guid.Empty.
                    BackupJobTemplate.BackupGroupId = Guid.Empty;
                }
                else if (JobWizardInitializationService.IsPhysicalMachine &&
                       JobWizardInitializationService.ActivePhysicalMachineNodes != null &&
                       JobWizardInitializationService.ActivePhysicalMachineNodes.Count > 0 &&
                       JobWizardInitializationService.SelectedBackupGroup == null)
                {
                    PhysicalMachineInventoryNodeDTO physicalMachineNode =
                        JobWizardInitializationService.ActivePhysicalMachineNodes[0];
                    PhysicalMachineConnectionDTO credentials =
                        ConnectionService.SearchForPhysicalCredentials(physicalMachineNode.ConnectionName);

                    if (credentials != null)
                    {
                        BackupJobTemplate.InventorySourceId = credentials.ID;
                        // Unlike the virtual branch, the source name here is the node's connection
                        // name, not a host taken from the credentials.
                        BackupJobTemplate.InventorySourceName = physicalMachineNode.ConnectionName;
                    }

                    BackupJobTemplate.InventoryNodeVirtualizationObjectId = physicalMachineNode.VirtualizationObjectRefID;
                    BackupJobTemplate.InventoryNodeName = physicalMachineNode.ConnectionName;
                    BackupJobTemplate.BackupGroupId = Guid.Empty;
                }
                else if (JobWizardInitializationService.SelectedBackupGroup != null)
                {
                    BackupJobTemplate.InventoryNodeName = JobWizardInitializationService.SelectedBackupGroup.
                        BackupGroupName;
                    BackupJobTemplate.BackupGroupId = JobWizardInitializationService.SelectedBackupGroup.ID;

                    // Each pass overwrites the same two fields, so afterwards they hold the last
                    // member's values; a group with no members leaves them unchanged.
                    foreach (
                        BackupGroupMemberDTO backupGroupMemberDTO in JobWizardInitializationService.SelectedBackupGroup.Members
                        )
                    {
                        BackupJobTemplate.InventorySourceId = backupGroupMemberDTO.InvSrcConnID;
                        BackupJobTemplate.InventoryNodeVirtualizationObjectId = backupGroupMemberDTO.InvNodeRefID;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the unescaped name of the first virtual node, the Name of the first physical
        /// machine, or the group name. Edit mode and an empty selection return an empty string, and
        /// Initialize then falls back to the template's node name.
        /// </summary>
        internal string GetInventoryUnEscapedName()
        {
            if (!JobWizardInitializationService.IsEditWizard)
            {
                if (JobWizardInitializationService.SelectedBackupGroup == null)
                {
                    if (!JobWizardInitializationService.IsPhysicalMachine &&
                        JobWizardInitializationService.ActiveInventoryNodes != null &&
                        JobWizardInitializationService.ActiveInventoryNodes.Count > 0)
                    {
                        return JobWizardInitializationService.ActiveInventoryNodes[0].UnEscapedName();
                    }
                    if (JobWizardInitializationService.IsPhysicalMachine &&
                      JobWizardInitializationService.ActivePhysicalMachineNodes != null &&
                      JobWizardInitializationService.ActivePhysicalMachineNodes.Count > 0)
                    {
                        return JobWizardInitializationService.ActivePhysicalMachineNodes[0].Name;
                    }
                }
                else
                {
                    return jobWizardInitializationService.SelectedBackupGroup.BackupGroupName;
                }
            }
            return "";
        }

        /// <summary>
        /// Only emptiness is checked here; length limits are reported separately through
        /// DisplayNameMaxLengthMessage. Any edit clears a previous error message.
        /// </summary>
        public void templateNameChanged(string value)
        {
            if(String.IsNullOrEmpty(value))
            {
                View.InvalidSettings();
            }
            else
            {
                View.ValidSettings();
            }

            View.DisplayErrorMessage(string.Empty);
        }

        /// <summary>
        /// An empty description is allowed, so only the error message is cleared and page validity
        /// stays as it is.
        /// </summary>
        public void templateDescriptionChanged(string value)
        {
            View.DisplayErrorMessage(string.Empty);
        }

        /// <summary>
        /// Writes into JobTemplate without any check; the emptiness check happens in
        /// templateNameChanged.
        /// </summary>
        public void updateTemplateName(string TemplateName)
        {
            JobTemplate.Name = TemplateName;
        }

        public void updateTemplateDescription(string TemplateDescription)
        {
            JobTemplate.Description = TemplateDescription;
        }

        public void DisplayNameMaxLengthMessage(int nameMaxLength)
        {
            // The limit fills the placeholder of the localized message, which appears in the same
            // error area that the change handlers clear.
            View.DisplayErrorMessage(string.Format(ixleVanCommonStrings.NameMaxLengthMessage, nameMaxLength));
        }

        public void DisplayDescriptionMaxLengthMessage(int descriptionMaxLength)
        {
            View.DisplayErrorMessage(string.Format(ixleVanCommonStrings.DescriptionMaxLengthMessage,
                                                   descriptionMaxLength));
        }

        /// <summary>
        /// Removes the smart parts of every item of type T and disposes it; items that do not
        /// implement IWizardWorkItem are left alone.
        /// </summary>
        internal void RemovePreviousWizardPages()
        {
            ICollection<object> dynamicStepWorkItems = _workItem.Items.FindByType(typeof(T));
            foreach (object dynamicStepWorkItem in dynamicStepWorkItems)
            {
                IWizardWorkItem wizardStepWorkItem = dynamicStepWorkItem as IWizardWorkItem;

                if (wizardStepWorkItem != null)
                {
                    wizardStepWorkItem.RemoveSmartParts();
                    (wizardStepWorkItem as WorkItem).Dispose();
                }
            }
        }

        internal void AddNextWizardPages()
        {
            View.DisplayErrorMessage(string.Empty);
            // Reuses an item already stored under T's name and otherwise adds a new one under that
            // key, so repeated calls do not create a second step work item.
            WorkItem workItem = _workItem.Items.Get(typeof(T).Name) as WorkItem ??
                                _workItem.Items.AddNew<T>(typeof(T).Name) as WorkItem;

            // Replication advanced steps are put into edit mode and have their transport failover
            // cache reset before they run.
            if (workItem is ReplAdvancedWorkItem)
            {
                (workItem as ReplAdvancedWorkItem).IsInEditMode = true;
                (workItem as ReplAdvancedWorkItem).ResetTransportFailoverListCache();
            }

            // workItem is null when neither the stored nor the newly added T is a WorkItem, and
            // then no steps are run.
            if (workItem != null)
            {
                workItem.Run();
            }
        }      
    }
}
