using System.Runtime.Serialization;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface INetworkMapping : ISerializable
    {
        /// <summary>
        /// Pairs the network card with this Key to TargetNetworkName.
        /// </summary>
        int Key { get; set; }
        /// <summary>
        /// the vSwitch that the VM should bind the network card to - not the PG
        /// </summary>
        string TargetNetworkName { get; set; }
    }
}
