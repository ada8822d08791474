using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Catalog
{
    [Collection("ixleVan service on 8090")]
    public class ApplianceDeploymentTests
    {
        /// <summary>
        /// An appliance OVA (made here: its descriptor and one disk) deployed through the service, as the deploy
        /// wizard's Finish asks it, to a host known only through its own ESX host connection: the VM is created with
        /// the OVA's disk uploaded (at the host's address) under the datastore's folder, powered on, reached over SSH at its guest address (the appliance stand-in,
        /// build/appliance.sh), and the appliance's configuration is kept; its reconfigure then ends, and its status says so.
        /// </summary>
        [Fact]
        public void DeployOva_TheVmIsCreatedWithItsDisk_AndTheApplianceIsKept()
        {
            string work = Path.Combine(Path.GetTempPath(), "va-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            byte[] disk = Enumerable.Range(0, 65536).Select(i => (byte)(i * 13)).ToArray();
            File.WriteAllBytes(Path.Combine(work, "va-disk1.vmdk"), disk);
            File.WriteAllText(Path.Combine(work, "va.ovf"), @"<Envelope xmlns=""http://schemas.dmtf.org/ovf/envelope/1"" xmlns:ovf=""http://schemas.dmtf.org/ovf/envelope/1"" xmlns:rasd=""http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingData"">
  <References><File ovf:id=""file1"" ovf:href=""va-disk1.vmdk"" ovf:size=""65536""/></References>
  <DiskSection><Info>Disks</Info><Disk ovf:diskId=""vmdisk1"" ovf:fileRef=""file1"" ovf:capacity=""1"" ovf:capacityAllocationUnits=""byte * 2^20""/></DiskSection>
  <VirtualSystem ovf:id=""ixleVan-va""><Info>appliance</Info><VirtualHardwareSection><Info>Hardware</Info>
    <Item><rasd:InstanceID>1</rasd:InstanceID><rasd:ResourceType>3</rasd:ResourceType><rasd:VirtualQuantity>1</rasd:VirtualQuantity></Item>
    <Item><rasd:InstanceID>2</rasd:InstanceID><rasd:ResourceType>4</rasd:ResourceType><rasd:VirtualQuantity>512</rasd:VirtualQuantity></Item>
    <Item><rasd:Connection>VM Network</rasd:Connection><rasd:InstanceID>3</rasd:InstanceID><rasd:ResourceType>10</rasd:ResourceType></Item>
  </VirtualHardwareSection></VirtualSystem>
</Envelope>");
            using (Process tar = Process.Start("tar", "-C \"" + work + "\" -cf \"" + Path.Combine(work, "va.ova") + "\" va.ovf va-disk1.vmdk"))
                tar.WaitForExit();
            WithService(service =>
            {
                var connections = Provider<IConnectionProvider>();
                var inventory = Provider<IInventoryProvider>();
                var appliances = Provider<IVirtualApplianceProvider>();
                WhenStarted(service, connections.GetAllVirtualConnections);
                var args = new ConnectionDTOEventArgs(NotificationTypes.Add, new HostConnectionDTO("127.0.0.2", new SshCredentialsDTO("ixlevan", "ixlevan", "vmware", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1)));
                connections.ValidateAsync(args, false, false);
                connections.SaveAsync(args);
                string vmDir = null;
                try
                {
                    HostSystemNodeDTO host = null;
                    for (DateTime until = DateTime.Now.AddMinutes(1); host == null && DateTime.Now < until; Thread.Sleep(500))
                        host = inventory.GetViewAsHostsAndClusters("127.0.0.2").FirstOrDefault()?.Flatten().OfType<HostSystemNodeDTO>().FirstOrDefault(h => h.Name == "127.0.0.2");
                    Assert.NotNull(host);
                    DatastoreDTO datastore = inventory.GetDatastoresForHost(host).Single(d => d.Name == "datastore3");
                    // deployed, removed with its VM and deployed again, three times in one run (each upload ends its request)
                    foreach (string name in new[] { "va01", "va02", "va03" })
                    {
                        var deployment = new VADeploymentDTO(Guid.NewGuid())
                        {
                            VAName = name, FileLocation = Path.Combine(work, "va.ova"), SelectedHostNodeDTO = host, VADatastore = datastore,
                            SelectedNetwork = inventory.GetNetworksForHost(host).First(), Password = "ixlevan", UseDHCP = true, CPUAllocation = 1,
                            MemorySizeInMB = 512, MemoryType = "MB", PowerOnVA = true, VAonHost = true
                        };

                        appliances.DeployOVA(deployment);
                        DeploymentStatusDTO status = null;
                        for (DateTime until = DateTime.Now.AddMinutes(3); DateTime.Now < until && status?.Status != "Completed" && status?.Status != "error"; Thread.Sleep(1000))
                            status = appliances.GetDeploymentStatus(deployment.ID);
                        Assert.True(status?.Status == "Completed", status == null ? "the deployment did not start" : status.Status + ": " + status.ErrorMessage);

                        VirtualApplianceDTO va = appliances.GetAllVirtualAppliance().Single(a => a.Name == name);
                        VirtualMachineNodeDTO vm = inventory.GetVirtualMachineByUuid(va.VirtualApplianceUUID);
                        Assert.Equal(name, vm.Name);
                        vmDir = Path.Combine("/vmfs/volumes", datastore.UUID, name);
                        Assert.Equal(disk, File.ReadAllBytes(Path.Combine(vmDir, name + "-flat.vmdk")));

                        // Its reconfigure (as Reconfigure and Update-VirtualApplianceConfiguration ask it) runs to its end under the appliance's id
                        VADeploymentDTO reconfig = appliances.GetVirtualApplianceDeployment(vm);
                        reconfig.ReconfigVA = true;
                        reconfig.CPUAllocation = 2;
                        appliances.ReconfigVirtualAppliance(reconfig);
                        for (DateTime until = DateTime.Now.AddMinutes(2); DateTime.Now < until && status.Task != Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VAReconfigComplete; Thread.Sleep(1000))
                            status = appliances.GetDeploymentStatus(reconfig.ID);
                        Assert.Equal("Completed " + Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VAReconfigComplete, status.Status + " " + status.Task);
                        appliances.RemoveVirtualAppliances(new[] { va }.ToList(), true, out string error);
                        Assert.True(string.IsNullOrEmpty(error), error);
                        Directory.Delete(vmDir, true);
                    }
                }
                finally
                {
                    connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, connections.GetAllVirtualConnections().Single(c => c.Host == "127.0.0.2")));
                    Directory.Delete(work, true);
                    if (vmDir != null && Directory.Exists(vmDir)) Directory.Delete(vmDir, true);
                }
            });
        }
    }
}
