/*
 * Base for the VMware access objects. It keeps the connection given at construction, derives the
 * root managed object reference from the connection type, and reports the server's API version
 * either as the full version or as one of three VimVersion levels. Each version call opens its own
 * VimConnector and disposes it on return.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Vim20 = Zalvitec.Vmware.Vim20;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public abstract class VaoBase
    {
        private readonly WebServiceConnectionDTO _connectionDTO;

        protected VaoBase(WebServiceConnectionDTO dto)
        {
            _connectionDTO = dto;
        }

        protected WebServiceConnectionDTO ConnectionDTO
        {
            get { return _connectionDTO; }
        }

        /// <summary>
        /// A vCenter connection gives Folder "group-d1", and a host connection gives HostSystem
        /// "ha-host". Any other connection type gets a reference whose type and value are left
        /// unset.
        /// </summary>
        protected Vim20.ManagedObjectReference RootMoRef
        {
            get
            {
                var moRef = new Vim20.ManagedObjectReference();

                if (ConnectionDTO is VcConnectionDTO)
                {
                    moRef.type = "Folder";
                    moRef.Value = "group-d1";
                }
                else if (ConnectionDTO is HostConnectionDTO)
                {
                    moRef.type = "HostSystem";
                    moRef.Value = "ha-host";
                }
                return moRef;
            }
        }

        internal VimVersion GetApiVersion()
        {
            // Maps by major version: 5 or higher gives Vim50, and 4 gives Vim40. For example,
            // "4.1" gives Vim40, and anything lower falls back to Vim20.
            using (var connector = new VimConnector(ConnectionDTO))
                return new System.Version(connector.Content.about.version).Major >= 5 ? VimVersion.Vim50 : new System.Version(connector.Content.about.version).Major >= 4 ? VimVersion.Vim40 : VimVersion.Vim20;
        }

        internal System.Version GetApiVersionAsVersion()
        {
            using (var connector = new VimConnector(ConnectionDTO))
                return new System.Version(connector.Content.about.version);
        }
    }
}
