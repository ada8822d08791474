/*
 * Event data for a created virtual machine. Both constructors tag the event NotificationTypes.Add.
 */
using System;

using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class VmCreatedEventArgs : VmMonitorEventArgs
    {
        #region Constructors
        public VmCreatedEventArgs(WebServiceConnectionDTO connectionInfo, string virtualizationObjRefID, string vmName, string user, string message)
            : base(connectionInfo, virtualizationObjRefID, vmName, user, message, NotificationTypes.Add) { }
        
        /// <summary>
        /// Shorter form for when only the connection and the object reference are known. It calls a
        /// three-argument base constructor and keeps the NotificationTypes.Add tag.
        /// </summary>
        public VmCreatedEventArgs(WebServiceConnectionDTO connectionInfo, string virtualizationObjRefID)
            : base(connectionInfo, virtualizationObjRefID, NotificationTypes.Add) { }
        
        #endregion
    }
}
