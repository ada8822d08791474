/*
 * Declares serializable host, user, password and port settings for an API connection.
 */
using System.Runtime.Serialization;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface IApiCredentials : ISerializable
    {
        string Host { get; set; }
        string User { get; set; }
        string Password { get; set; }
        int Port { get; set; }
    }
}
