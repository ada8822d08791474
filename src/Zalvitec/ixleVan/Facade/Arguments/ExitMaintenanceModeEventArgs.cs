/*
 * Reports that a host left maintenance mode, passing the host name as the managed object name and
 * fixing the notification type to Edit.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ExitMaintenanceModeEventArgs : ManagedObjectMonitorEventArgs
    {
        public ExitMaintenanceModeEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
            string hostName,
            string user,
            string message)
            : base(connectionInfo, virtualizationObjRefID, hostName, user, message, NotificationTypes.Edit)
        {
        }
    }
}
