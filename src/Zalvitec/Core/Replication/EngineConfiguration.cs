/*
 * Carries the settings and shared state of one replication run between the engines. Most
 * properties are only read, but the CBT engine reads CbtMapping for each disk and replaces it
 * after a successful transfer. DiskWatcher may be null, which turns disk watching off, and
 * IsPreseed stops a full pass from being forced.
 */
using System;
using System.Collections.Generic;

using Zalvitec.Loggers;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Core.Replication.Interfaces;

using TechnologyTypes = Zalvitec.Core.Replication.Enums.TechnologyTypes;
using FlagTypes = Zalvitec.Core.Replication.Enums.FlagTypes;

namespace Zalvitec.Core.Replication
{
    internal class EngineConfiguration
    {
        public TransportTypes? TransportTypeUsedSuccessfully { get; set; }
        public List<TransportTypes> TransportFailOverPriority { get; set; }
        public VirtualAppliance SourceVa { get; set; }
        public VirtualAppliance TargetVa { get; set; }
        public VirtualMachine SourceVm { get; set; }
        public HostSystem SourceHost { get; set; }
        public VirtualMachine TargetVm { get; set; }
        public HostSystem TargetHost { get; set; }
        public List<NetworkMapping> NetworkMappings { get; set; }
        public List<DiskMapping> DiskMappings { get; set; }
        public string TargetDatastoreUuid { get; set; }
        public String ReplicaDisplayName { get; set; }
        public ICidsMapping CidsMapping { get; set; }
        /// <summary>
        /// When this is null, every disk gets the change id "*" from the CBT engine.
        /// </summary>
        public ICbtMapping CbtMapping { get; set; }
        public TechnologyTypes TechnologyType { get; set; }
        public FlagTypes FlagType { get; set; }
        public IUserLogger UserLog { get; set; }
        public IDiskMountWatcher DiskWatcher { get; set; }
        public Int32 MinimumFreeSpaceFromConfigurationOptions { get; set; }
        public Boolean IsPreseed { get; set; }
        public Boolean TestFailoverNetwork { set; get; }
    }
}
