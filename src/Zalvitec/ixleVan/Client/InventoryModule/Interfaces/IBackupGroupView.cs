/*
 * Declares a view that keeps an UltraTree of backup groups in step with BackupGroupDTO changes:
 * adding, updating, moving and removing nodes, selecting one by its ID string, and testing whether
 * a node exists.
 */
using Infragistics.Win.UltraWinTree;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Interfaces;
using System;

namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    public interface IBackupGroupView : IBaseView
    {
        UltraTree UITree { get; set; }

        void Reset();

        void UpdateNode(BackupGroupDTO node);

        void AddNode(BackupGroupDTO node);

        void RemoveNode(BackupGroupDTO node);

        void MoveNode(BackupGroupDTO node);

        void RemoveRootNode(BackupGroupDTO node);

        void SelectNode(string backupGroupID);

        bool NodeExists(BackupGroupDTO node);

        void SetEditBackupGroup(string name, Guid ID);
    }
}
