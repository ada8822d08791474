/*
 * Carries the uuid of a Mount call to MountInvoked subscribers as a PassedParameter named "Uuid".
 * Its Value holds the string exactly as given, null included.
 */
using System;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    public class MountInvokedEventArgs : EventArgs
    {
        #region Private Fields

        private PassedParameter _uuid;

        #endregion

        #region Public Fields

        public PassedParameter Uuid
        {
            get { return _uuid; }
        }

        #endregion

        #region Constructor

        public MountInvokedEventArgs(string uuid)
        {
            _uuid = new PassedParameter("Uuid", uuid);
        }

        #endregion
    }
}
