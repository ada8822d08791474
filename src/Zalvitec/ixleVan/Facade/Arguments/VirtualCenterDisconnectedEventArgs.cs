/*
 * Signals a virtual center disconnect with just the connection DTO; every string field is empty
 * and the notification type is Edit.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class VirtualCenterDisconnectedEventArgs : VmMonitorEventArgs
    {
        public VirtualCenterDisconnectedEventArgs(WebServiceConnectionDTO connectionInfo)
            : base(connectionInfo, String.Empty, String.Empty, String.Empty, String.Empty, NotificationTypes.Edit)
        {
        }
    }
}
