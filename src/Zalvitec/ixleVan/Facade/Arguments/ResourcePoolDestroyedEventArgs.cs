/*
 * Event data for a destroyed resource pool. All five arguments pass unchanged to
 * VmMonitorEventArgs, and the notification type is fixed to NotificationTypes.Remove for every
 * instance.
 */
using System;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ResourcePoolDestroyedEventArgs : VmMonitorEventArgs
    {
        #region Constructors
        public ResourcePoolDestroyedEventArgs(WebServiceConnectionDTO connectionInfo, string virtualizationObjRefID, string resourcePoolName, string user, string message)
            : base(connectionInfo, virtualizationObjRefID, resourcePoolName, user, message, NotificationTypes.Remove) { }

        #endregion
    }
}
