using System;
using System.Collections.Generic;

namespace Zalvitec.Common.DTO.Authorization.Vmware
{
    [Serializable]
    public class ProxyConnectionDTO
        : WebServiceConnectionDTO, IConnection
    {
        public ProxyConnectionDTO(string host, WebServiceCredentialsDTO wsCredentials)
            : base(host, wsCredentials)
        {
            // Starts empty so host connection ids can be added without a null check.
            HostConnectionIds = new List<Guid>();
        }

        /// <summary>
        /// The host connections that proxy is part of
        /// </summary>
        public List<Guid> HostConnectionIds { get; set; }

        /// <summary>
        /// The name of the vm that is hosting the proxy
        /// </summary>
        public string VmName { get; set; }

        /// <summary>
        /// The uuid of the vm that is hosting the proxy
        /// </summary>
        public string VmUuid { get; set; }

        /// <summary>
        /// Whether the proxy uses fiber transport
        /// </summary>
        public bool IsFiber { get; set; }

        /// <summary>
        /// Whether this is a manual proxy install
        /// </summary>
        public bool ManualProxyInstall { get; set; }

        /// <summary>
        /// Whether this proxy is hosted on a vm or not
        /// </summary>
        public bool ProxyIsHostedOnVM { get; set; }

        /// <summary>
        /// The status of the proxy
        /// </summary>
        public string Status { get; set; }

    	public bool IsLocal { get; set; }

        public override void UpdateCredentials(CredentialsDTO[] credentials)
        {
            this.InternalCredentials.Clear();
            foreach (CredentialsDTO c in credentials)
            {
                // Only web service credentials are kept and other credential types are ignored. If
                // several are passed, the last one wins; a null array throws here after the clear
                // has already run.
                if (c is WebServiceCredentialsDTO)
                    WebServiceCredentials = c as WebServiceCredentialsDTO;
            }
        }

        public override ConnectionDTO CreateInstance()
        {
            // Only the host and credentials carry over, so the new instance starts with an empty
            // host connection list and default VM, status and flag values.
            return new ProxyConnectionDTO(Host, WebServiceCredentials);
        }

        public override string ToString()
        {
            return string.Format("[ProxyConnection: Host:{0} {1}]",
                Host,
                WebServiceCredentials);
        }
    }
}
