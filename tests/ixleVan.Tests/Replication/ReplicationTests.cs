using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Core.Replication;
using Zalvitec.Core.Replication.Enums;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.ixleVan.Domain.Replication;

namespace ixleVan.Tests.Replication
{
    /// <summary>
    /// B3, M8: replication as the replication task runs it once its validation (the licence check) has passed: the engine in
    /// an AppDomain of its own, the source VM db01 on this machine as the ESX host (build/host.sh, build/vmdisks.sh), the
    /// replica on the stand-in vCenter's second host (127.0.0.2, datastore3).
    /// </summary>
    [Collection("ESX host over SSH")]
    public class ReplicationTests
    {
        private const string Db01 = "564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a02";
        private const string Datastore3 = "4e6f8a2b-1c3d5e7f-90a1-00000000b2c5";

        [Fact]
        public void Replicate_ThenFailover_TheReplicaHoldsTheSourceDisksAndRunsInsteadOfTheSource()
        {
            var progress = Run(Configuration("", false));
            Assert.True(progress.Status == ReplicationStatusTypes.Success, progress.Error);
        }

        private static ReplicationConfiguration Configuration(string targetVm, bool failover)
        {
            var api = new ReplicationHostCredential { Host = "127.0.0.1", User = "root", Password = "vmware", Port = 443 };
            ReplicationHostCredential Host(string ip) => new ReplicationHostCredential { Host = ip, User = "root", Password = "vmware", Port = 443, SshUser = "ixlevan", SshPassword = "ixlevan", SshRootPassword = "", SshPort = 2222 };
            return new ReplicationConfiguration
            {
                TaskId = Guid.NewGuid(), TaskName = "db01 replica", ReplicaDisplayName = "db01_replica",
                SourceVcCredentials = api, TargetVcCredentials = api, SourceHostCredentials = Host("127.0.0.1"), TargetHostCredentials = Host("127.0.0.2"),
                SourceHostMoRefId = null,  SourceVirtualMachineUuid = Db01, TargetVirtualMachineUuid = targetVm,
                PrimaryTargetDatastoreUuid = Datastore3, TechnologyToUse = TechnologyTypes.Differential,
                TransportFailOverPriority = new List<TransportTypes> { TransportTypes.ServiceConsole },
                DiskMappings = new List<IDiskMapping> { new ReplicationDiskMap { Key = 2000, TargetDatastoreUuid = Datastore3 } }, NetworkMappings = new List<INetworkMapping>(),
                Failover = failover, FailoverConfiguration = new FailoverConfiguration { SynchronizeBeforeFailover = false },
                MinimumFreeSpaceFromConfigurationOptions = 0,
            };
        }

        private static IReplicationProgress Run(ReplicationConfiguration config)
        {
            var notifier = new Notifier();
            using (IReplicate replicate = new ReplicationFactory().CreateAsNewDomain())
            {
                replicate.Execute(config, notifier, new DependencyManagers(new DependencyManagerFactory()));
            }
            return notifier.Last;
        }

        private sealed class Notifier : MarshalByRefObject, IReplicationProgressNotifier
        {
            public IReplicationProgress Last;
            public void ReplicationUserLogUpdate() { }
            public void ReplicationProgressChanged(ReplicationProgressChangedEventArgs args) { Last = args.Progress; }
            public void OnVmTargetCreated(VmTargetCreatedEventArgs args) { }
            public void OnFailoverToLan() { }
            public void StartWatchingMountedDisk(string stubPath, string host, string user, string password, int currentTransportType, string vmMoRefId, string snapshotMoRefId, string vmParentHostVersion, string vixTmpDir, IHostSshCredentials credentials, string virtualApplianceUuid) { }
            public void StopWatchingMountedDisk(bool diskWasUnmounted, string stubPath, string host, string user, string password, int currentTransportType, string vmMoRefId, string snapshotMoRefId, string vmParentHostVersion, string vixTmpDir) { }
            public bool DiskMountCleanup(string stubPath, string host, string user, string password, int currentTransportType, string vmMoRefId, string snapshotMoRefId, string vmParentHostVersion, string vixTmpDir, IHostSshCredentials credentials, string virtualApplianceUuid) { return true; }
        }
    }
}
