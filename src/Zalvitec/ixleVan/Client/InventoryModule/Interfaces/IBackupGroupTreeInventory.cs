/*
 * Contract for a tree inventory that checks one backup group member's node and returns the
 * selected node items.
 */
using Infragistics.Win.UltraWinTree;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    public interface IBackupGroupTreeInventory
    {
        void SetChecked(BackupGroupMemberDTO node);

        System.Collections.Generic.List<INodeItem> GetSelectedItems();
    }
}
