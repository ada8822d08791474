/*
 * Connection entity exposing its host string and host entry, comparable for equality with a host
 * string or an IPHostEntry, and copyable into a ConnectionDTO.
 */
namespace Zalvitec.Common.Domain.Authorization
{
    using System;
    using System.Net;
    using Zalvitec.Common.DTO.Authorization;

    public interface IConnectionBE
        : IEquatable<string>, IEquatable<IPHostEntry>
    {
        ConnectionDTO GetDTOCopy();
        IPHostEntry HostEntry
        {
            get;
        }
        string Host
        {
            get;
        }        
    }
}
