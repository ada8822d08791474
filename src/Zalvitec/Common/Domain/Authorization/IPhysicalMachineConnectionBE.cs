/*
 * Narrows the connection entity so that its DTO copy is typed as PhysicalMachineConnectionDTO,
 * hiding the base method with new.
 */
using System;
using System.Net;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.Common.Domain.Authorization
{
    public interface IPhysicalMachineConnectionBE
        : IConnectionBE, IEquatable<string>, IEquatable<IPHostEntry>
    {
        new PhysicalMachineConnectionDTO GetDTOCopy();
    }
}
