/*
 * Reports that a resource pool moved, using the VM monitor args with the pool name as the managed
 * object name and the notification type fixed to Moved, so VmName returns the pool name.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ResourcePoolMovedEventArgs : VmMonitorEventArgs
    {
        public ResourcePoolMovedEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
            string resourcePoolName,
            string user,
            string message)
            : base(connectionInfo,
            virtualizationObjRefID,
            resourcePoolName,
            user,
            message,
            NotificationTypes.Moved)
        {
        }
    }
}
