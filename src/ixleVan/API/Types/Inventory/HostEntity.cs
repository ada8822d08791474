/*
 * Inventory entity for a host that adds connection state, version, maintenance mode, CPU counts,
 * IP addresses and child VM data to Entity. Its list-backed array properties share one pattern.
 * The getter hands out a new array copied from the private list. A null assignment is ignored, so
 * the list keeps its previous contents.
 */
using System.Net;
using System.Runtime.Serialization;
using System.Collections.Generic;
using ixleVan.API.Types.Common;

namespace ixleVan.API.Types.Inventory
{
    [DataContract]
    public class HostEntity : Entity
    {
        private List<IPAddress> _ipAddresses = new List<IPAddress>();
        private List<VMEntity> _vmEntity = new List<VMEntity>();
        private List<string> _vmMoRefIds = new List<string>();
        
        [DataMember]
        public HostConnectionStates ConnectionState { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public bool MaintenanceMode { get; set; }

        /// <summary>
        /// Not a DataMember, so VMCollection, like VMFolder and ResourcePool, is left out of the
        /// data contract; of the VM data, only the reference id array below is a DataMember.
        /// </summary>
        public VMEntity[] VMCollection
        {
            get { return _vmEntity == null ? null : _vmEntity.ToArray(); }
            set
            {
                // The incoming array is copied into a new list, so later changes to the caller's
                // array don't reach the entity.
                if( value != null )
                    _vmEntity = new List<VMEntity>( value );
            }
        }

        [DataMember]
        public IPAddress[] IPAddresses
        {
            get { return _ipAddresses.ToArray(); }
            set
            {
                if( value != null )
                    _ipAddresses = new List<IPAddress>( value );
            }
        }

        [DataMember]
        public string DomainName { get; set; }

        [DataMember]
        public HostConnectionStates HostConnectionState { get; set; }

        public Entity VMFolder { get; set; }

        public Entity ResourcePool { get; set; }

        [DataMember]
        public int NumCPUCores { get; set; }

        [DataMember]
        public int NumCPUPackages { get; set; }

        [DataMember]
        public string[] VirtualMachineVirtualizationObjectRefIDs
        {
            get { return _vmMoRefIds.ToArray(); }
            set
            {
                if( value != null )
                    _vmMoRefIds = new List<string>( value );
            }
        }

        [DataMember]
        public string ProductLineId { get; set; }

    }
}
