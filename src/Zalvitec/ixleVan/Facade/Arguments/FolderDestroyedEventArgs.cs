/*
 * Event data for a folder removal. The constructor passes all five of its arguments unchanged to
 * FolderMonitorEventArgs and adds the fixed notification type NotificationTypes.Remove, so every
 * instance of this class reports a removal.
 */
using System;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class FolderDestroyedEventArgs : FolderMonitorEventArgs
    {
        #region Constructors
        public FolderDestroyedEventArgs(WebServiceConnectionDTO connectionInfo, string virtualizationObjRefID, string folderName, string user, string message)
            : base(connectionInfo, virtualizationObjRefID, folderName, user, message, NotificationTypes.Remove) { }

        #endregion
    }
}
