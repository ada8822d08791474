/*
 * Reports that a folder was created, routing the folder name through FolderMonitorEventArgs so
 * handlers read it as FolderName, with the notification type fixed to Add.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class FolderCreatedEventArgs : FolderMonitorEventArgs
    {
        public FolderCreatedEventArgs(WebServiceConnectionDTO connectionInfo,
                                      string virtualizationObjRefID,
                                      string folderName,
                                      string user,
                                      string message)
            : base(connectionInfo, virtualizationObjRefID, folderName, user, message, NotificationTypes.Add)
        {
        }
    }
}
