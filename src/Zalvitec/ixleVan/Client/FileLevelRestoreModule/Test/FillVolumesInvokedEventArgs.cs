/*
 * Carries the disk item from a FillVolumes call to FillVolumesInvoked subscribers. It is wrapped
 * in a PassedParameter named "Vmdk", so a handler reads it as object and casts it back to
 * VmdkListItem.
 */
using System;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    public class FillVolumesInvokedEventArgs : EventArgs
    {
        #region Private Fields

        private PassedParameter _vmdk;

        #endregion

        #region Public Fields

        public PassedParameter Vmdk
        {
            get { return _vmdk; }
        }

        #endregion

        #region Constructor

        public FillVolumesInvokedEventArgs(VmdkListItem vmdk)
        {
            _vmdk = new PassedParameter("Vmdk", vmdk);
        }

        #endregion
    }
}
