/*
 * Reports that a cluster was renamed, with the notification type fixed to Edit, which is the same
 * type reconfiguration uses, so handlers tell the two apart by class.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ClusterRenamedEventArgs : ManagedObjectMonitorEventArgs
    {
        public ClusterRenamedEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
           string clusterName,
           string user,
           string message)
            : base(connectionInfo, virtualizationObjRefID, clusterName, user, message, NotificationTypes.Edit)
        {
        }
    }
}
