using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Core.Replication;
using Zalvitec.Core.Replication.Enums;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Core.Replication.Interfaces;
using PowerStateTypes = Zalvitec.ixleVan.Facade.Enumerations.PowerStateTypes;
using Zalvitec.ixleVan.Domain.Replication;

namespace ixleVan.Tests.Replication
{
    /// <summary>
    /// Replication, test failover, resume and failover as the replication task runs it once its validation (the licence check) has passed: the engine in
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
            Zalvitec.Core.Domain.Vmware.DtoMapper.CreateMaps();
            string source = "/vmfs/volumes/4e6f8a2b1c3d5e7f90a1b2c4/db01/db01-flat.vmdk";
            byte[] original = File.ReadAllBytes(source);
            string replicaUuid = null;
            Vm("127.0.0.1", Db01).PowerOn();
            try
            {
                // the first run makes the replica on the second host with the source's disk
                var first = Run(Configuration("", false), out replicaUuid);
                Assert.True(first.Status == ReplicationStatusTypes.Success, first.Error);
                VirtualMachine replica = Vm("127.0.0.2", replicaUuid);
                Assert.Equal("db01_replica", replica.Name);
                string replicaDisk = Directory.GetFiles("/vmfs/volumes/" + Datastore3 + "/db01_replica", "*-flat.vmdk").Single();
                Assert.Equal(original, File.ReadAllBytes(replicaDisk));

                // a second run sends the changes, and the source's memory reservation
                File.WriteAllBytes(source, original.Select((b, i) => i >= 4096 && i < 8192 ? (byte)0x5a : b).ToArray());
                ReserveMemory(Db01, 1024);
                var second = Run(Configuration(replicaUuid, false), out _);
                Assert.True(second.Status == ReplicationStatusTypes.Success, second.Error);
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(replicaDisk));
                VirtualMachine reserved = Vm("127.0.0.2", replicaUuid);
                reserved.Refresh();
                Assert.Equal(1024, ((Zalvitec.ixleVan.VirtualizationService.Vmware.VMwareConfig50)reserved.VmConfiguration).VMConfig.memoryAllocation.reservation);

                // a test failover powers the replica on from a new snapshot and waits; resume reverts it to that snapshot
                int snapshots = Snapshots(Vm("127.0.0.2", replicaUuid));
                var notifier = new Notifier();
                ReplicationConfiguration test = Configuration(replicaUuid, false);
                test.TestFailover = true;
                using (IReplicate replicate = new ReplicationFactory().CreateAsNewDomain())
                {
                    var run = new Thread(() => replicate.Execute(test, notifier, new DependencyManagers(new DependencyManagerFactory())));
                    run.Start();
                    for (DateTime until = DateTime.Now.AddMinutes(3); notifier.Last?.State != ReplicationStateTypes.Paused && DateTime.Now < until; Thread.Sleep(200)) { }
                    Assert.Equal(PowerStateTypes.PoweredOn, Vm("127.0.0.2", replicaUuid).PowerState);
                    Assert.Equal(snapshots + 1, Snapshots(Vm("127.0.0.2", replicaUuid)));
                    replicate.ResumeTestFailover();
                    run.Join();
                }
                Assert.True(notifier.Last.Status == ReplicationStatusTypes.Success, notifier.Last.Error);
                Assert.Equal(PowerStateTypes.PoweredOff, Vm("127.0.0.2", replicaUuid).PowerState);
                Assert.Equal(snapshots, Snapshots(Vm("127.0.0.2", replicaUuid)));

                // failover powers the source off and the replica on
                var failover = Run(Configuration(replicaUuid, true), out _);
                Assert.True(failover.Status == ReplicationStatusTypes.Success, failover.Error);
                Assert.Equal(PowerStateTypes.PoweredOff, Vm("127.0.0.1", Db01).PowerState);
                Assert.Equal(PowerStateTypes.PoweredOn, Vm("127.0.0.2", replicaUuid).PowerState);
            }
            finally
            {
                ReserveMemory(Db01, 0);
                File.WriteAllBytes(source, original);
                if (Directory.Exists("/vmfs/volumes/" + Datastore3 + "/db01_replica"))
                {
                    Directory.Delete("/vmfs/volumes/" + Datastore3 + "/db01_replica", true);
                }
            }
        }

        private static void ReserveMemory(string uuid, long megabytes)
        {
            VirtualMachine vm = Vm("127.0.0.1", uuid);
            var spec = new Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec { memoryAllocation = new Zalvitec.Vmware.Vim50.ResourceAllocationInfo { reservation = megabytes, reservationSpecified = true, limit = -1, limitSpecified = true, shares = new Zalvitec.Vmware.Vim50.SharesInfo { level = Zalvitec.Vmware.Vim50.SharesLevel.normal, shares = 10240 } } };
            using (var monitor = Zalvitec.ixleVan.VirtualizationService.VirtualizationAccess.VirtualMachineManager(vm.VaoTempConnection)
                .ReconfigureVm(new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "VirtualMachine", Value = vm.MoRefId }, spec))
            {
                monitor.Start();
            }
        }

        private static int Snapshots(VirtualMachine vm)
        {
            vm.Refresh();
            return vm.RootSnapshot == null ? 0 : vm.RootSnapshot.Count();
        }

        private static VirtualMachine Vm(string host, string uuid)
        {
            var api = new VcConnection { Host = "127.0.0.1", ApiUser = "root", ApiPassword = "vmware", ApiPort = 443 };
            HostSystem system = HostSystem.Load(new HostConnection { Host = host, ApiUser = "root", ApiPassword = "vmware", ApiPort = 443 }, api);
            return system.VirtualMachines.Single(v => v.Uuid == uuid);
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

        private static IReplicationProgress Run(ReplicationConfiguration config, out string targetUuid)
        {
            var notifier = new Notifier();
            using (IReplicate replicate = new ReplicationFactory().CreateAsNewDomain())
            {
                replicate.Execute(config, notifier, new DependencyManagers(new DependencyManagerFactory()));
            }
            targetUuid = notifier.Target ?? config.TargetVirtualMachineUuid;
            return notifier.Last;
        }

        private sealed class Notifier : MarshalByRefObject, IReplicationProgressNotifier
        {
            public IReplicationProgress Last;
            public string Target;
            public void ReplicationUserLogUpdate() { }
            public void ReplicationProgressChanged(ReplicationProgressChangedEventArgs args) { Last = args.Progress; }
            public void OnVmTargetCreated(VmTargetCreatedEventArgs args) { Target = args.Uuid; }
            public void OnFailoverToLan() { }
            public void StartWatchingMountedDisk(string stubPath, string host, string user, string password, int currentTransportType, string vmMoRefId, string snapshotMoRefId, string vmParentHostVersion, string vixTmpDir, IHostSshCredentials credentials, string virtualApplianceUuid) { }
            public void StopWatchingMountedDisk(bool diskWasUnmounted, string stubPath, string host, string user, string password, int currentTransportType, string vmMoRefId, string snapshotMoRefId, string vmParentHostVersion, string vixTmpDir) { }
            public bool DiskMountCleanup(string stubPath, string host, string user, string password, int currentTransportType, string vmMoRefId, string snapshotMoRefId, string vmParentHostVersion, string vixTmpDir, IHostSshCredentials credentials, string virtualApplianceUuid) { return true; }
        }
    }
}
