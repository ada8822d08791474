/*
 * Holds the keys under which the selected job listing items, task listing items, inventory nodes
 * and backup group are stored.
 */
namespace Zalvitec.ixleVan.Client.JobModule.Constants
{
    public class StateKeyNames
    {
        public const string SELECTED_JOB_LISTING_ITEMS = "SelectedJobListingItems";
        public const string SELECTED_TASK_LISTING_ITEMS = "SelectedTaskListingItems";
        public const string SELECTED_INVENTORY_NODES = "SelectedInventoryNodes";
        public const string SELECTED_BACKUP_GROUP = "SelectedBackupGroup";
    }
}
