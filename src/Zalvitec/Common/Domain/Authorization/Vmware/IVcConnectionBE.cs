/*
 * Narrows the connection entity so that its DTO copy is typed as VcConnectionDTO, hiding the base
 * method with new.
 */
using System;
using System.Net;
using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.Common.Domain.Authorization.Vmware
{
    public interface IVcConnectionBE
        : IConnectionBE, IEquatable<string>, IEquatable<IPHostEntry>
    {
        new VcConnectionDTO GetDTOCopy();
    }
}
