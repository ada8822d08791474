/*
 * Wraps a connection DTO with a notification type and derives ConnectionType from the DTO's
 * runtime type, so handlers can branch on the kind of connection from one property.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ConnectionDTOEventArgs : IdentifierEventArgs
    {
        public WebServiceConnectionDTO ConnectionDTO { get; private set; }
        public ConnectionTypes ConnectionType { get; private set; }
        public NotificationTypes NotificationType { get; private set; }

        public ConnectionDTOEventArgs(NotificationTypes notificationType, WebServiceConnectionDTO connectionDTO)
        {
            // The type tests run in order and the first match wins; a DTO of none of these types,
            // or null, leaves ConnectionType at the enum's default value.
            if(connectionDTO is HostConnectionDTO)
            {
                ConnectionType = ConnectionTypes.Host;
            }
            else if(connectionDTO is VcConnectionDTO)
            {
                ConnectionType = ConnectionTypes.VirtualCenter;
            }
            else if(connectionDTO is PhysicalMachineConnectionDTO)
            {
                ConnectionType = ConnectionTypes.PhysicalMachine;
            }

            ConnectionDTO = connectionDTO;
            NotificationType = notificationType;
        }
    }
}
