/*
 * Serializable description of a connection: type, host, user, SDK and SSH ports and an id. Every
 * constructor except the parameterless one chains to the one-argument constructor, so
 * ConnectionType is set first; none sets Id.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Common
{
    [DataContract]
    public class Connection
    {
        [DataMember]
        public ConnectableType ConnectionType { get; set; }

        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public int SdkPort { get; set; }

        [DataMember]
        public int SshPort { get; set; }

        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Leaves everything at defaults: null strings, zero ports.
        /// </summary>
        public Connection()
        {
        }

        public Connection( ConnectableType connectionType,
            string host,
            string user,
            int sdkPort ) : this( connectionType )
        {
            User = user;
            SdkPort = sdkPort;
            Host = host;
        }


        /// <summary>
        /// sshPort comes before sdkPort here: (type, h, u, 22, 443) sets SshPort 22 and SdkPort
        /// 443.
        /// </summary>
        public Connection( ConnectableType connectionType,
            string host,
            string user,
            int sshPort,
            int sdkPort ) : this( connectionType, host, user, sdkPort )
        {

            SshPort = sshPort;

        }

        public Connection( ConnectableType connectionType )
        {
            ConnectionType = connectionType;
        }
    }
}
