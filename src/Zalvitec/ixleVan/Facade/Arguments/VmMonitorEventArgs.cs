/*
 * Managed-object notification used for VMs and several other inventory events; it adds a VmName
 * alias, stores nothing itself and forwards every argument to ManagedObjectMonitorEventArgs.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class VmMonitorEventArgs : ManagedObjectMonitorEventArgs
    {
        public VmMonitorEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
            string vmName,
            string user,
            string message,
            NotificationTypes notificationType)
            : base(connectionInfo, virtualizationObjRefID, vmName, user, message, notificationType )
        {

        }

        /// <summary>
        /// With this constructor VmName, User and Message stay string.Empty.
        /// </summary>
        public VmMonitorEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
            NotificationTypes notificationType)
            : base(connectionInfo, virtualizationObjRefID, notificationType)
        { }

        /// <summary>
        /// Returns ManagedObjectName, which for subclasses such as the resource-pool args holds a
        /// non-VM name.
        /// </summary>
        public string VmName
        {
            get { return ManagedObjectName; }
        }
    }
}
