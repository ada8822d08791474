/*
 * Holds the string IDs under which the add, edit and inventory tree views are registered.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.Common
{
    internal class ViewNames
    {
        public const string ADDVA_VIEW = "AddVAView";
        public const string EDITVA_VIEW = "EditVAView";
		public const string INVENTORY_TREE = "InventoryView";
	}
}
