/*
 * Reports that a datacenter was created on a monitored connection, passing the object reference,
 * datacenter name, user and message to the managed-object base with the notification type fixed to
 * Add.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class DatacenterCreatedEventArgs : ManagedObjectMonitorEventArgs
    {
        public DatacenterCreatedEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
            string dataCenterName,
            string user,
            string message)
            : base(connectionInfo, virtualizationObjRefID, dataCenterName, user, message, NotificationTypes.Add)
        {            
        }
    }
}
