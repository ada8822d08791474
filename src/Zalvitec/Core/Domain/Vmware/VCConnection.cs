using AutoMapper;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.Core.Domain.Vmware
{
    /// <summary>
    /// A Connection to VimService API
    /// </summary>
    public class VcConnection : ApiConnection
    {
        /// <summary>
        /// Fetch API version
        /// </summary>
        internal override string ResolveApiVersion()
        {
            // This needs a configured VcConnection-to-DTO map. The host is queried on every call
            // and the version is never cached here.
            var dto = Mapper.Map<VcConnection, VcConnectionDTO>(this);
            var host = VirtualizationAccess.HostManager(dto);
            return host.ResolveVersion();
        }
    }
}
