/*
 * Describes the work item that owns a file-level restore session: its restore bin and task queue,
 * the config handed to LaunchFLR, the VM name and restore path. It also has calls to fill volumes
 * for a disk, set the mount path from a chosen volume, queue restores and release resources
 * through Cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Collections;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.ixleVan.FLR;
using FileSystemInfo = System.IO.FileSystemInfo;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces
{
    public interface IFLRWorkItem
    {
        ArrayList RestoreBin { get;}
        RestoreTaskQueue RestoreTaskList { get;}
        FileLevelRestoreConfigDTO FLRInfo { get; }
        ManagedObjectCollection<object> Items { get; }
        string RestorePath { get; set; }
        String VMName { get; }
        Boolean SnapshotsExist { get;  }

        void RestoreItems(List<FileSystemInfo> source, String destination, String[] displaySource, String[] newFileNames);
        void RestoreItems(String[] displaySource, String[] newFileNames);
        void LaunchFLR(FileLevelRestoreConfigDTO info);
        void FillVolumes(VmdkListItem vmdk);
        void SetMountPath(Volume selectedVolume, string diskName, int volumeIndex);

        void Cleanup();
    }
}
