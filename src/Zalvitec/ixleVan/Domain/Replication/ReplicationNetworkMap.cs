/*
 * Holds a network mapping as an integer key plus a target network name. It can be copied from a
 * ReplicationNetworkMapping or written to and read from a SerializationInfo.
 */
using System;
using System.Text;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.Core.Replication.Interfaces;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Zalvitec.ixleVan.Domain.Replication
{
    [Serializable()]
    public class ReplicationNetworkMap :
        INetworkMapping, ISerializable
    {
        public ReplicationNetworkMap()
        {
        }

        /// <summary>
        /// Copies only Key and TargetNetworkName from the given mapping, and a null mapping throws.
        /// </summary>
        public ReplicationNetworkMap(ReplicationNetworkMapping mapping)
        {
            Key = mapping.Key;
            TargetNetworkName = mapping.TargetNetworkName;
        }

        /// <summary>
        /// Reads back the "Key" and "TargetNetworkName" entries that GetObjectData writes, so the
        /// key names in both methods must stay identical.
        /// </summary>
        public ReplicationNetworkMap(SerializationInfo info,
            StreamingContext ctxt)
        {
            Key = info.GetInt32("Key");
            TargetNetworkName = info.GetString("TargetNetworkName");
        }


        public void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("Key", Key);
            info.AddValue("TargetNetworkName", TargetNetworkName);
        }

        #region INetworkMapping Members

        public int Key
        {
            get;
            set;
        }

        public string TargetNetworkName
        {
            get;
            set;
        }

        #endregion
    }
}
