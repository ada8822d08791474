/*
 * Carries one host's web-service login (host, user, password, port) and SSH login (user, password,
 * root password, port). It implements both IHostCredentials and IApiCredentials, so the same
 * object serves either role in ReplicationConfiguration. It is built empty or from a
 * HostConnectionDTO, and round-trips all eight values by name through ISerializable.
 */
using System;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Core.Replication.Interfaces;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Domain.Replication
{
    [Serializable]
    public class ReplicationHostCredential : IHostCredentials, IApiCredentials, ISerializable
    {

        public string Host { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
        public string SshUser { get; set; }
        public int SshPort { get; set; }
        public string SshPassword { get; set; }
        public string SshRootPassword { get; set; }

        public ReplicationHostCredential()
        {
        }

        public ReplicationHostCredential(HostConnectionDTO c)
        {
            // A null DTO yields an empty credential instead of throwing: all strings stay null and
            // both ports stay 0.
            if (c == null)
            {
                return;
            }

            // When the DTO is present, WebServiceCredentials and SshCredentials are both read
            // without checks, so each must be non-null.
            Host = c.Host;
            User = c.WebServiceCredentials.User;
            Password = c.WebServiceCredentials.Password;
            Port = c.WebServiceCredentials.Port;
            SshUser = c.SshCredentials.User;
            SshPassword = c.SshCredentials.Password;
            SshRootPassword = c.SshCredentials.RootPassword;
            SshPort = c.SshCredentials.Port;
        }

        public ReplicationHostCredential(SerializationInfo info, StreamingContext ctxt)
        {
            Host = info.GetString("Host");
            User = info.GetString("User");
            Password = info.GetString("Password");
            Port = info.GetInt32("Port");
            SshUser = info.GetString("SshUser");
            SshPort = info.GetInt32("SshPort");
            SshPassword = info.GetString("SshPassword");
            SshRootPassword = info.GetString("SshRootPassword");
        }

        /// <summary>
        /// Every field, including the passwords, is written under its property name. The keys must
        /// match those read in the serialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Host", Host);
            info.AddValue("User", User);
            info.AddValue("Password", Password);
            info.AddValue("Port", Port);
            info.AddValue("SshUser", SshUser);
            info.AddValue("SshPort", SshPort);
            info.AddValue("SshPassword", SshPassword);
            info.AddValue("SshRootPassword", SshRootPassword);
        }
    }
}
