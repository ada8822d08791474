using System.Linq;
using Xunit;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace ixleVan.Tests.Inventory
{
    /// <summary>
    /// The configuration of a VM as read from the host, its disks listed.
    /// </summary>
    public class VMwareConfigTests
    {
        // A VM with a file-backed disk and a raw disk (device backing): both are listed, the raw one without a file.
        [Fact]
        public void Config40_GetDisks_ListsARawDeviceDisk()
        {
            var config = new VMwareConfig40(new Vim40.VirtualMachineConfigInfo
            {
                name = "db01",
                hardware = new Vim40.VirtualHardware
                {
                    device = new Vim40.VirtualDevice[]
                    {
                        new Vim40.VirtualDisk { key = 2000, capacityInKB = 1024, shares = new Vim40.SharesInfo(), deviceInfo = new Vim40.Description { label = "Hard disk 1" }, backing = new Vim40.VirtualDiskFlatVer2BackingInfo { fileName = "[datastore1] db01/db01.vmdk", diskMode = "persistent" } },
                        new Vim40.VirtualDisk { key = 2001, capacityInKB = 2048, shares = new Vim40.SharesInfo(), deviceInfo = new Vim40.Description { label = "Hard disk 2" }, backing = new Vim40.VirtualDiskRawDiskVer2BackingInfo { deviceName = "/vmfs/devices/disks/vml.0200" } },
                    }
                }
            }, null, null, null, null, null);

            Assert.Equal(new[] { "[datastore1] db01/db01.vmdk", "" }, config.GetDisks().Select(d => d.StubFileName));
        }

        // The same VM in a legacy save point's configuration (VI 3 types)
        [Fact]
        public void ConfigVzLegacy_GetDisks_ListsARawDeviceDisk()
        {
            var config = new VMwareConfigVzLegacy(new Vim20.VirtualMachineConfigInfo
            {
                name = "db01",
                hardware = new Vim20.VirtualHardware
                {
                    device = new Vim20.VirtualDevice[]
                    {
                        new Vim20.VirtualDisk { key = 2000, capacityInKB = 1024, deviceInfo = new Vim20.Description { label = "Hard disk 1" }, backing = new Vim20.VirtualDiskFlatVer2BackingInfo { fileName = "[datastore1] db01/db01.vmdk", diskMode = "persistent" } },
                        new Vim20.VirtualDisk { key = 2001, capacityInKB = 2048, deviceInfo = new Vim20.Description { label = "Hard disk 2" }, backing = new Vim20.VirtualDiskRawDiskVer2BackingInfo { deviceName = "/vmfs/devices/disks/vml.0200" } },
                    }
                }
            }, null, null, null);

            Assert.Equal(new[] { "[datastore1] db01/db01.vmdk", "" }, config.GetDisks().Select(d => d.StubFileName));
        }

        // The same VM read with the VI 3 (VMwareConfig) and vSphere 5 (VMwareConfig50) configurations
        [Fact]
        public void ConfigAndConfig50_GetDisks_ListARawDeviceDisk()
        {
            var config = new VMwareConfig(new Vim20.VirtualMachineConfigInfo
            {
                name = "db01",
                hardware = new Vim20.VirtualHardware
                {
                    device = new Vim20.VirtualDevice[]
                    {
                        new Vim20.VirtualDisk { key = 2000, capacityInKB = 1024, deviceInfo = new Vim20.Description { label = "Hard disk 1" }, backing = new Vim20.VirtualDiskFlatVer2BackingInfo { fileName = "[datastore1] db01/db01.vmdk", diskMode = "persistent" } },
                        new Vim20.VirtualDisk { key = 2001, capacityInKB = 2048, deviceInfo = new Vim20.Description { label = "Hard disk 2" }, backing = new Vim20.VirtualDiskRawDiskVer2BackingInfo { deviceName = "/vmfs/devices/disks/vml.0200" } },
                    }
                }
            }, null, null, null, null);
            var config50 = new VMwareConfig50(new Vim50.VirtualMachineConfigInfo
            {
                name = "db01",
                hardware = new Vim50.VirtualHardware
                {
                    device = new Vim50.VirtualDevice[]
                    {
                        new Vim50.VirtualDisk { key = 2000, capacityInKB = 1024, shares = new Vim50.SharesInfo(), deviceInfo = new Vim50.Description { label = "Hard disk 1" }, backing = new Vim50.VirtualDiskFlatVer2BackingInfo { fileName = "[datastore1] db01/db01.vmdk", diskMode = "persistent" } },
                        new Vim50.VirtualDisk { key = 2001, capacityInKB = 2048, shares = new Vim50.SharesInfo(), deviceInfo = new Vim50.Description { label = "Hard disk 2" }, backing = new Vim50.VirtualDiskRawDiskVer2BackingInfo { deviceName = "/vmfs/devices/disks/vml.0200" } },
                    }
                }
            }, null, null, null, null, null);

            Assert.Equal(new[] { "[datastore1] db01/db01.vmdk", "" }, config.GetDisks().Select(d => d.StubFileName));
            Assert.Equal(new[] { "[datastore1] db01/db01.vmdk", "" }, config50.GetDisks().Select(d => d.StubFileName));
        }
    }
}
