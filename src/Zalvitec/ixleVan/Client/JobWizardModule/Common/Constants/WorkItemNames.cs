/*
 * Holds the string identifiers for the job wizard's child work items, such as the express and
 * advanced backup, restore and replicate flows, the repository, inventory and address book lists,
 * and task failover. Two entries name the virtual and physical machine lists.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants
{
    public class WorkItemNames
    {
        public WorkItemNames()
        {
        }

        public static readonly string WORKITEM_ID_REPOSITORY_LIST = "JobWizardRepositoryListWorkItem";
        public static readonly string WORKITEM_ID_INVENTORY_LIST = "JobWizardInventoryWorkItem";
        /// <summary>
        /// The notification presenter looks up its address book work item by this identifier, so
        /// changing it affects that lookup.
        /// </summary>
        public static readonly string WORKITEM_ID_ADDRESS_BOOK = "JobWizardAddressBook";
        public static readonly string VIRTUALMACHINES_LIST = "virtualMachines";
        public static readonly string PHYSICALMACHINES_LIST = "physicalMachines";
        public static readonly string BACKUP_ADVANCED_WORK_ITEM = "BackupAdvancedWorkItem";
        public static readonly string BACKUP_EXPRESS_WORK_ITEM = "BackupExpressWorkItem";
        public static readonly string RESTORE_ADVANCED_WORK_ITEM = "RestoreAdvancedWorkItem";
        public static readonly string RESTORE_EXPRESS_WORK_ITEM = "RestoreExpressWorkItem";
        public static readonly string REPLICATE_ADVANCED_WORK_ITEM = "ReplAdvancedWorkItem";
        public static readonly string REPLICATE_EXPRESS_WORK_ITEM = "ReplExpressWorkItem";
        public static readonly string TASK_FAILOVER_WORK_ITEM = "TaskFailoverWorkItem";
    }
}
