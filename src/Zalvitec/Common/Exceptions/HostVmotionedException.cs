/*
 * Carries the new host name and its HostConnectionDTO. Its message is built from the host name,
 * and it keeps the triggering CommandException as the inner exception.
 */
using System;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.Common.Exceptions
{
    public class HostVmotionedException : Exception
    {
        public string NewHost { get; private set; }
        public HostConnectionDTO NewHostConnection { get; private set; }

        /// <summary>
        /// Both properties have private setters, so the values set here cannot be changed
        /// afterwards.
        /// </summary>
        public HostVmotionedException(string newHost, HostConnectionDTO newHostConnection, CommandException innerException)
            : base(string.Format(ixleVanExternalsCommonStrings.HostVMotionto0detected, newHost), innerException)
        {
            NewHost = newHost;
            NewHostConnection = newHostConnection;
        }
    }
}
