/*
 * Turns a VMware host connection DTO into a Connection of type EsxHost.
 */
using System;
using Zalvitec.Common;
using Zalvitec.Common.DTO;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;

namespace ixleVan.API.Services.Mapping
{
    public class HostConnectionDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            var foreignDTO = dto as Zalvitec.Common.DTO.Authorization.Vmware.HostConnectionDTO;
            var desc = GetReturnObject<T>() as Connection;

            if (foreignDTO == null || desc == null)
                throw new ArgumentException("Can only convert from HostConnectionDTO to Connection.");

            // Host holds the address HostResolver.RetrieveFirstIpAddressFound returns for the
            // DTO's host, not the host value itself.
            desc.Host = HostResolver.RetrieveFirstIpAddressFound(foreignDTO.Host);
            desc.ConnectionType = ConnectableType.EsxHost;
            // Both credential objects are dereferenced, so either one being null throws
            // NullReferenceException. No password is copied.
            desc.SdkPort = foreignDTO.WebServiceCredentials.Port;
            desc.SshPort = foreignDTO.SshCredentials.Port;
            desc.User = foreignDTO.WebServiceCredentials.User;

            return (desc as T);
        }
    }
}
