/*
 * Exposes the restore work item interface over a plain data holder and turns each operation into
 * an event. Property reads go through Environment, which is created empty on first access if none
 * was supplied, so each property returns a public field of that holder. RestorePath is the only
 * writable value, and it raises RestorePathChanged only when the value actually changes. The
 * restore, mount, volume and landing methods do no work of their own. Each calls a private trigger
 * that wraps its arguments in an event-args object and raises the matching event, so a subscriber
 * sees which calls were made, with their values, in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Collections;
using Zalvitec.NVSD;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.FLR;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using FileSystemInfo = System.IO.FileSystemInfo;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    public class FLRTestWorkItem : IFLRWorkItem
    {
        #region Private Fields

        /// <summary>
        /// Backing field for Environment. It may be null until the getter first runs.
        /// </summary>
        private FLRTestWorkItemEnvironment _environment;

        #endregion

        #region Constructor

        /// <summary>
        /// Passing null is allowed here; the getter then creates an empty environment on first
        /// read.
        /// </summary>
        public FLRTestWorkItem(FLRTestWorkItemEnvironment environment)
        {
            Environment = environment;
        }

        #endregion

        #region Public Properties

        public FLRTestWorkItemEnvironment Environment
        {
            // A null field is replaced by a new environment whose fields are all null, so
            // RestoreBin and the other properties return null until that holder is filled. Setting
            // Environment to null makes the next read start a fresh empty one.
            get { return _environment ?? (_environment = new FLRTestWorkItemEnvironment()); }
            set { _environment = value; }
        }

        public ArrayList RestoreBin
        {
            // Like the other read-only properties below, this reads the environment field at call
            // time, so swapping Environment changes what it returns.
            get { return Environment.RestoreBin; }
        }

        public RestoreTaskQueue RestoreTaskList
        {
            get { return Environment.RestoreTaskList; }
        }

        public FileLevelRestoreConfigDTO FLRInfo
        {
            get { return Environment.FLRInfo; }
        }

        public List<VmdkListItem> VMDKList
        {
            get { return Environment.VMDKList; }
        }

        public ManagedObjectCollection<object> Items
        {
            get
            {
                return Environment.Items;
            }
        }

        public string RestorePath
        {
            get
            {
                return Environment.RestorePath;
            }
            set
            {
                // Uses string equality. Setting "C:\r" twice raises the event once, while going
                // from null to "" counts as a change and raises it.
                if (Environment.RestorePath != value)
                {
                    Environment.RestorePath = value;
                    // Raised after the new value is stored, so a handler that reads RestorePath
                    // sees the new path.
                    TriggerRestorePathChanged(value);
                }
            }
        }

        public string VMName
        {
            get
            {
                return Environment.VMName;
            }
        }

        public Boolean SnapshotsExist
        {
            get
            {
                // Constant false. The environment has no field for snapshots.
                return false;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies source item(s) to specified destination drive using specified filenames.
        /// </summary>
        /// <param name="source">List of Source items to copy to <see cref="FileSystemInfo"/>.</param>
        /// <param name="destination">Destination path to resore to.</param>
        /// <param name="displaySource">Displayed name of source node(s).</param>
        /// <param name="newFileNames">Filenames to name restored source(s).</param>
        public void RestoreItems(List<FileSystemInfo> source, string destination, string[] displaySource, string[] newFileNames)
        {
            // Arguments pass through unchanged; nothing here copies or checks them.
            TriggerRestoreItemsInvoked(source, destination, displaySource, newFileNames);
        }

        public void RestoreItems(string[] displaySource, string[] newFileNames)
        {
            // This overload raises the same RestoreItemsInvoked event as the full one. Its args
            // carry a null Source and an empty Destination.
            TriggerRestoreItemsInvoked(displaySource, newFileNames);
        }

        public void LandFLR()
        {
            TriggerLandFLRInvoked();
        }

        public void UnmountAll()
        {
            TriggerUnmountAllInvoked();
        }

        public void Mount(string uuid, string relativeFilePath)
        {
            TriggerMountInvoked(uuid);
        }

        public void FillVolumes(VmdkListItem vmdk)
        {
            TriggerFillVolumesInvoked(vmdk);
        }

        public void SetMountPath(Volume selectedVolume, string diskName, int volumeIndex)
        {
            TriggerSetMountPathInvoked(selectedVolume, diskName, volumeIndex);
        }

        public void LaunchFLR(FileLevelRestoreConfigDTO info)
        {
        }

        public void Cleanup()
        {
        }

        #endregion

        #region Events

        #region RestorePath Changed

        public event EventHandler<RestorePathChangedEventArgs> RestorePathChanged;

        private void TriggerRestorePathChanged(string restorePath)
        {
            // The null check keeps a call with no subscriber from throwing NullReferenceException.
            if (RestorePathChanged != null)
                RestorePathChanged(this, new RestorePathChangedEventArgs(restorePath));
        }

        #endregion

        #region RestoreItems Invoked

        /// <summary>
        /// One event serves both RestoreItems overloads. The short overload always supplies a null
        /// Source.
        /// </summary>
        public event EventHandler<RestoreItemsInvokedEventArgs> RestoreItemsInvoked;

        private void TriggerRestoreItemsInvoked(List<FileSystemInfo> source, string destination, string[] displaySource, string[] newFileNames)
        {
            if (RestoreItemsInvoked != null)
                RestoreItemsInvoked(this, new RestoreItemsInvokedEventArgs(source, destination, displaySource, newFileNames));
        }

        private void TriggerRestoreItemsInvoked(string[] displaySource, string[] newFileNames)
        {
            if (RestoreItemsInvoked != null)
                RestoreItemsInvoked(this, new RestoreItemsInvokedEventArgs(displaySource, newFileNames));
        }

        #endregion

        #region Mount Invoked

        public event EventHandler<MountInvokedEventArgs> MountInvoked;

        private void TriggerMountInvoked(string uuid)
        {
            if (MountInvoked != null)
                MountInvoked(this, new MountInvokedEventArgs(uuid));
        }

        #endregion

        #region FillVolumes Invoked

        public event EventHandler<FillVolumesInvokedEventArgs> FillVolumesInvoked;

        private void TriggerFillVolumesInvoked(VmdkListItem vmdk)
        {
            if (FillVolumesInvoked != null)
                FillVolumesInvoked(this, new FillVolumesInvokedEventArgs(vmdk));
        }

        #endregion

        #region SetMountPath Invoked

        public event EventHandler<SetMountPathInvokedEventArgs> SetMountPathInvoked;

        /// <summary>
        /// volumeIndex is boxed into the PassedParameter, so handlers must unbox it as int.
        /// </summary>
        private void TriggerSetMountPathInvoked(Volume selectedVolume, string diskName, int volumeIndex)
        {
            if (SetMountPathInvoked != null)
                SetMountPathInvoked(this, new SetMountPathInvokedEventArgs(selectedVolume, diskName, volumeIndex));
        }

        #endregion

        #region LandFLR Invoked

        public event EventHandler LandFLRInvoked;

        /// <summary>
        /// Uses plain EventHandler with a new EventArgs because these calls carry no arguments.
        /// </summary>
        private void TriggerLandFLRInvoked()
        {
            if (LandFLRInvoked != null)
                LandFLRInvoked(this, new EventArgs());
        } 

        #endregion

        #region UnmountAll Invoked

        public event EventHandler UnmountAllInvoked;

        private void TriggerUnmountAllInvoked()
        {
            if (UnmountAllInvoked != null)
                UnmountAllInvoked(this, new EventArgs());
        }

        #endregion

        #endregion
    }
}
