using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Vmware.Vim20;

namespace ixleVan.Tests.Catalog
{
    public class SavePointRemotingTests
    {
        /// <summary>
        /// The catalog search's FLR and Restore buttons and the FLR window fetch the save point from the service
        /// (IRepositoryProvider.GetSavePoint over Remoting); a virtual save point carries its VM's configuration, which
        /// must cross as the binary formatter writes it (under Mono too), guest name included (the FLR type rests on it).
        /// </summary>
        [Fact]
        public void VirtualSavePoint_WithItsVmConfig_CrossesTheBinaryFormatter()
        {
            var savePoint = new VirtualSavePointDTO(Guid.NewGuid())
            {
                MachineName = "web01",
                VirtualMachineConfig = new VMwareConfig(new VirtualMachineConfigInfo { name = "web01", guestFullName = "Microsoft Windows Server 2008 (64-bit)" }, null, null, null, null)
            };

            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, savePoint);
                stream.Position = 0;
                var back = Assert.IsType<VirtualSavePointDTO>(formatter.Deserialize(stream));
                Assert.Equal(savePoint.ID, back.ID);
                Assert.Equal("Microsoft Windows Server 2008 (64-bit)", back.VirtualMachineConfig.GuestFullName);
            }
        }
    }
}
