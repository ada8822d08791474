/*
 * Carries the new path from the RestorePath setter to RestorePathChanged subscribers as a
 * PassedParameter named "RestorePath". It is only built when the path differs from the old one.
 */
using System;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    public class RestorePathChangedEventArgs : EventArgs
    {
        #region Private Fields

        private PassedParameter _restorePath;

        #endregion

        #region Public Fields

        public PassedParameter RestorePath
        {
            get { return _restorePath; }
        }

        #endregion

        #region Constructor

        public RestorePathChangedEventArgs(string restorePath)
        {
            _restorePath = new PassedParameter("RestorePath", restorePath);
        }

        #endregion
    }
}
