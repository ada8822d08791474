/*
 * Carries the three arguments of a SetMountPath call to SetMountPathInvoked subscribers, each as a
 * named PassedParameter.
 */
using System;
using Zalvitec.ixleVan.FLR;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    public class SetMountPathInvokedEventArgs : EventArgs
    {
        #region Private Fields

        private PassedParameter _selectedVolume;
        private PassedParameter _diskName;
        private PassedParameter _volumeIndex;

        #endregion

        #region Public Fields

        public PassedParameter SelectedVolume
        {
            get { return _selectedVolume; }
        }

        public PassedParameter DiskName
        {
            get { return _diskName; }
        }

        public PassedParameter VolumeIndex
        {
            get { return _volumeIndex; }
        }

        #endregion

        #region Constructor

        public SetMountPathInvokedEventArgs(Volume selectedVolume, string diskName, int volumeIndex)
        {
            _selectedVolume = new PassedParameter("SelectedVolume", selectedVolume);
            _diskName = new PassedParameter("DiskName", diskName);
            // The int is boxed into Value, so a handler reads it with (int)args.VolumeIndex.Value.
            // Casting it straight to another numeric type, such as long, throws
            // InvalidCastException.
            _volumeIndex = new PassedParameter("VolumeIndex", volumeIndex);
        }

        #endregion
    }
}
