using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Inventory
{
    /// <summary>
    /// My Inventory through the ixleVan service (over Remoting, as the client reads it) on the stand-in vCenter/ESX host
    /// (stubs/Zalvitec.Vmware.Vim, VimStandInInventory.xml).
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class InventoryTests
    {
        [Fact]
        public void AddVirtualCenter_TreeReadsBackToTheVirtualMachines()
        {
            WithVirtualCenter((inventory, root) =>
            {
                Assert.Equal(ClientConnectionState.Connected, ((VirtualCenterRootNodeDTO)root).LocalConnectionState);
                InventoryNodeDTO datacenter = root.Flatten().Single(n => n is DatacenterNodeDTO);
                Assert.Equal("Datacenter", datacenter.Name);
                HostSystemNodeDTO host = datacenter.Flatten().OfType<HostSystemNodeDTO>().Single(h => h.Name == "127.0.0.1");
                Assert.Equal(new[] { "db01", "web01" }, host.Flatten().OfType<VirtualMachineNodeDTO>().Select(v => v.Name).OrderBy(n => n));
            });
        }

        /// <summary>
        /// A backup group made as the Add Backup Group dialog makes it (a VM of the vCenter as member), saved, read back
        /// with its member's inventory node; then its member removed, then the group.
        /// </summary>
        [Fact]
        public void BackupGroup_SavedAndReadBack_MemberAndGroupRemoved()
        {
            WithVirtualCenter((inventory, root) =>
            {
                var jobs = Provider<IJobProvider>();
                var vm = root.Flatten().OfType<VirtualMachineNodeDTO>().Single(v => v.Name == "web01");
                var group = new BackupGroupDTO(Guid.NewGuid()) { BackupGroupName = "web servers" };
                var member = new BackupGroupMemberDTO(Guid.NewGuid()) { NodeName = vm.Name, InvNodeRefID = vm.VirtualizationObjectRefID, InvSrcConnID = Provider<IConnectionProvider>().GetAllVirtualConnections().Single(c => c.Host == "127.0.0.1").ID };
                member.MarkChanged();
                group.Members.Add(member);
                group.MarkChanged();
                jobs.SaveBackupGroup(group, true);

                BackupGroupDTO saved = jobs.GetAllBackupGroups().Single(g => g.ID == group.ID);
                Assert.Equal("web servers", saved.BackupGroupName);
                Assert.Equal("web01", inventory.GetInventoryNodesForBackupGroup(saved).Cast<InventoryNodeDTO>().Single().Name);

                saved.Members.Single().MarkToBeDeleted();
                saved.MarkChanged();
                jobs.SaveBackupGroup(saved, true);
                Assert.Empty(jobs.GetBackupGroupById(group.ID).Members);
                jobs.RemoveBackupGroup(jobs.GetBackupGroupById(group.ID));
                Assert.DoesNotContain(jobs.GetAllBackupGroups(), g => g.ID == group.ID);
            });
        }

        /// <summary>
        /// An ESX host added directly, as the Add Connection dialog does (the stand-in's host 127.0.0.2 answers as an ESX
        /// host; the shell user ixlevan on this machine's sshd, root/vmware for the host's API): its tree reads back to its VM.
        /// </summary>
        [Fact]
        public void AddEsxHost_TreeReadsBackToTheVirtualMachines()
        {
            WithService(service =>
            {
                var connections = Provider<IConnectionProvider>();
                var inventory = Provider<IInventoryProvider>();
                WhenStarted(service, connections.GetAllVirtualConnections);
                var host = new HostConnectionDTO("127.0.0.2", new SshCredentialsDTO("ixlevan", "ixlevan", "vmware", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1));
                var args = new ConnectionDTOEventArgs(NotificationTypes.Add, host);
                connections.ValidateAsync(args, false, false);
                connections.SaveAsync(args);
                try
                {
                    InventoryNodeDTO root = Loaded(() => inventory.GetViewAsHostsAndClusters("127.0.0.2").FirstOrDefault(), n => n.Flatten().OfType<VirtualMachineNodeDTO>().Any());

                    HostSystemNodeDTO esx = root.Flatten().OfType<HostSystemNodeDTO>().Single();
                    Assert.Equal("app01", esx.Flatten().OfType<VirtualMachineNodeDTO>().Single().Name);
                }
                finally
                {
                    connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, connections.GetAllVirtualConnections().Single(c => c.Host == "127.0.0.2")));
                }
            });
        }

        // The stand-in vCenter added as the Add Connection dialog adds it (validate, save), its tree loaded; removed after.
        private static void WithVirtualCenter(Action<IInventoryProvider, InventoryNodeDTO> test)
        {
            WithService(service =>
            {
                var connections = Provider<IConnectionProvider>();
                var inventory = Provider<IInventoryProvider>();
                WhenStarted(service, connections.GetAllVirtualConnections);
                var args = new ConnectionDTOEventArgs(NotificationTypes.Add, new VcConnectionDTO("127.0.0.1", new WebServiceCredentialsDTO("root", "vmware", 1, 443)));
                connections.ValidateAsync(args);
                connections.SaveAsync(args);
                try
                {
                    test(inventory, Loaded(() => inventory.GetViewAsHostsAndClusters("127.0.0.1").FirstOrDefault(), n => n.Children.Count > 0));
                }
                finally
                {
                    connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, connections.GetAllVirtualConnections().Single(c => c.Host == "127.0.0.1")));
                }
            });
        }

        // The inventory loads in the background after a connection is saved: ask until it is there.
        private static T Loaded<T>(Func<T> read, Func<T, bool> done) where T : class
        {
            DateTime until = DateTime.Now.AddMinutes(1);
            T value = read();
            while ((value == null || !done(value)) && DateTime.Now < until)
            {
                Thread.Sleep(500);
                value = read();
            }
            Assert.True(value != null && done(value), "the inventory did not load");
            return value;
        }
    }
}
