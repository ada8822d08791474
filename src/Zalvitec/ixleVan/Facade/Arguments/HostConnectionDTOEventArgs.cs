/*
 * Host connection notification that adds an UnlicenseHost flag set at construction;
 * ConnectionDTOEventArgs still derives the connection type from the DTO's runtime type.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class HostConnectionDTOEventArgs : ConnectionDTOEventArgs
    {
        public HostConnectionDTOEventArgs(NotificationTypes notificationType, WebServiceConnectionDTO connectionDTO, bool unlicenseHost)
            :base(notificationType, connectionDTO)
        {
            UnlicenseHost = unlicenseHost;
        }

        public bool UnlicenseHost {get; private set;}
    }
}
