/*
 * Serializable pairing of an integer key with the name of a target network, with a ToString for
 * display.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Replication
{
    [Serializable]
    public class ReplicationNetworkMapping
    {
        public int Key { get; set; }
        public string TargetNetworkName { get; set; }
        public ReplicationNetworkMapping(){}
        public ReplicationNetworkMapping(int key, string targetNetworkName)
        {
            Key = key;
            TargetNetworkName = targetNetworkName;
        }
        public override string ToString()
        {
            // Produces, for example, "Key: 4000 TargetNetworkName: LAN"; a null name prints as
            // empty.
            return string.Format("Key: {0} TargetNetworkName: {1}", Key, TargetNetworkName);
        }
    }
}
