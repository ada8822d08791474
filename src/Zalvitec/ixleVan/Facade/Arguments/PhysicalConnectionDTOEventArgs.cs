/*
 * Physical machine connection notification that adds an UninstallAgent flag set at construction;
 * the base constructor derives the connection type from the DTO's runtime type.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class PhysicalConnectionDTOEventArgs : ConnectionDTOEventArgs
    {
        public PhysicalConnectionDTOEventArgs(NotificationTypes notificationType, WebServiceConnectionDTO connectionDTO, bool uninstallAgent)
            : base(notificationType, connectionDTO)
        {
            UninstallAgent = uninstallAgent;
        }

        public bool UninstallAgent { get; private set; }
    }
}
