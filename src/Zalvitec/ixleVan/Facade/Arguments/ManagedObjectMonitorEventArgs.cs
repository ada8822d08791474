/*
 * Adds a managed object's name and virtualization reference ID to connection monitor
 * notifications. The cluster, datacenter, maintenance-mode, folder and VM event args derive from
 * it, and most of them fix the notification type for their event.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class ManagedObjectMonitorEventArgs : EventMonitorEventArgs
    {
        private readonly string _managedObjectName = string.Empty;
        private readonly string _virtualizationObjRefID = string.Empty;

        /// <summary>
        /// Name and reference ID are stored as passed, so null arguments give null properties
        /// instead of the empty defaults.
        /// </summary>
        public ManagedObjectMonitorEventArgs(WebServiceConnectionDTO connectionInfo,
            string virtualizationObjRefID,
            string managedObjectName,
            string user,
            string message,
            NotificationTypes notificationType)
            : base(connectionInfo, user, message, notificationType)
        {
            _managedObjectName = managedObjectName;
            _virtualizationObjRefID = virtualizationObjRefID;
        }

        /// <summary>
        /// For notifications without a name, user or message: ManagedObjectName, User and Message
        /// keep their string.Empty initial values.
        /// </summary>
        public ManagedObjectMonitorEventArgs(WebServiceConnectionDTO connectionInfo,
                                 string virtualizationObjRefID,
                                 NotificationTypes notificationType)
            : base(connectionInfo, notificationType )
        {
            _virtualizationObjRefID = virtualizationObjRefID;
        }

        public string ManagedObjectName
        {
            get { return _managedObjectName; }
        }

        public string VirtualizationObjectRefID
        {
            get { return _virtualizationObjRefID; }
        }
    }
}
