/*
 * Holds the fixed ID used to find or create the inventory list work item.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.Common
{
    public class WorkItemNames
    {
        public WorkItemNames() { }
        public static readonly string WORKITEM_ID_INVENTORY_LIST = "VAInventoryWorkItem";
    }
}
