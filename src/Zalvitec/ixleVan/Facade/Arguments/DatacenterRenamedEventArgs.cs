/*
 * Reports that a datacenter was renamed, passing the object reference, new name, user and message
 * to the managed-object base with the notification type fixed to Edit.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class DatacenterRenamedEventArgs : ManagedObjectMonitorEventArgs
    {
        public DatacenterRenamedEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
            string dataCenterName,
           string user,
           string message)
            : base(connectionInfo, virtualizationObjRefID, dataCenterName, user, message, NotificationTypes.Edit)
        {
        }
    }
}
