using System.Linq;
using Xunit;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.VirtualizationService.Vmware;

namespace ixleVan.Tests.Inventory
{
    /// <summary>
    /// The configuration of a legacy save point, read from its .vmx text.
    /// </summary>
    public class VMWareLegacyConfigTests
    {
        [Fact]
        public void ChangeDiskCapacity_TakesTheDeviceKeyOfAParsedDisk()
        {
            var config = new VMWareLegacyConfig(new LegacyFileDTO
            {
                VmName = "web01",
                VmConfigPath = "[datastore1] web01/web01.vmx",
                VmConfig = "scsi0.virtualDev = \"lsilogic\"\n" +
                           "scsi0:0.present = \"true\"\nscsi0:0.fileName = \"web01.vmdk\"\n" +
                           "scsi0:1.present = \"true\"\nscsi0:1.fileName = \"web01_1.vmdk\"\n",
            });

            VirtualMachineDisk second = config.GetDisks().Single(d => d.StubFileName == "web01_1.vmdk");
            config.ChangeDiskCapacity(second.DeviceKey, 1024);

            Assert.Equal(1024, config.Disks["scsi0:1"].capacityInKB);
            Assert.Equal(0, config.Disks["scsi0:0"].capacityInKB);
        }
    }
}
