/*
 * Reports that a VM was cloned, passing the reference ID, VM name, user and message to the VM
 * monitor base with the notification type fixed to Add.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class VmClonedEventArgs : VmMonitorEventArgs
    {
        public VmClonedEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
            string vmName,
            string user,
            string message)
            : base(connectionInfo, 
            virtualizationObjRefID,
            vmName, 
            user, 
            message, 
            NotificationTypes.Add)
        {
        }
    }
}
