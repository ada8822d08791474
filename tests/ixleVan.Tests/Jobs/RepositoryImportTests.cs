using System;
using System.IO;
using System.Linq;
using Xunit;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Vmware.Vim20;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Jobs
{
    [Collection("ixleVan service on 8090")]
    public class RepositoryImportTests
    {
        /// <summary>
        /// R9: an SFTP repository folder on this machine that already holds a save point (its global manifest, the save
        /// point's manifest and VM configuration, as a backup's SavepointCreator writes them), unknown to the database, is
        /// verified as the Add SFTP dialog verifies it (new, its save point listed) and imported with its save point, whose
        /// files are found whole (R16: the check before a file-level restore from it).
        /// </summary>
        [Fact]
        public void RepositoryHoldingASavePoint_IsImportedWithIt()
        {
            string folder = WriteRepositoryWithSavePoint(Guid.NewGuid(), "web01");
            var repository = new SFTPRepositoryDTO
            {
                Name = "import-" + Path.GetFileName(folder), HostName = "127.0.0.2", Port = 2222, Timeout = 600,
                TargetDirectory = folder, UserName = "ixlevan", UserPassword = "ixlevan", EncryptionKey = string.Empty
            };
            WithService(service =>
            {
                var repositories = Provider<IRepositoryProvider>();
                WhenStarted(service, repositories.GetAll);

                RepositoryVerificationResult verified = repositories.VerifyRepository(repository);
                Assert.Equal(RepositoryStatusTypes.IsNew, verified.Status);
                Assert.Equal("web01", verified.ExistingSavePoints.Single().MachineName);

                repositories.Import(repository, false);
                RepositoryDTO imported = repositories.GetAll().Single(r => r.Name == repository.Name);
                SavePointDTO savePoint = repositories.GetAllSavePointsByRepositoryID(imported.ID).Single();
                Assert.Equal("web01", savePoint.MachineName);
                Assert.Equal("vm-124", ((VirtualSavePointDTO)savePoint).VMUUID);
                repositories.VerifySavepointIntegrity(imported.ID, savePoint.ID);
            });
        }

        /// <summary>An SFTP repository's folder holding one full save point of a VM, as RepositoryBE.CreateSavepoint writes it.</summary>
        internal static string WriteRepositoryWithSavePoint(Guid repositoryId, string vm)
        {
            string folder = "/srv/ixlevan-repo/" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DateTime started = DateTime.Today.AddHours(-2);
            string stamp = started.ToString("yyyyMMdd_HHmmss"), path = vm + "_vm-124/" + vm + "_" + stamp, name = vm + "_" + stamp + "_F";
            Directory.CreateDirectory(Path.Combine(folder, path));
            var task = Guid.NewGuid();
            var global = new GlobalManifestFileDTO { Version = GlobalManifestFileDTO.CURRENT_VERSION, ixleVanVersion = "6.0.0.0", DateCreated = started, LastModified = started, RepositoryUUID = repositoryId, EncryptionKey = string.Empty };
            global.ManFileMaps = new[] { new ManFileMapEntry(task, vm, started, path, name) };
            var manifest = new ManifestFileDTO
            {
                Version = ManifestFileDTO.CURRENT_VERSION, ixleVanVersion = "6.0.0.0", JobTaskID = task, JobID = Guid.NewGuid(), JobTemplateID = Guid.NewGuid(),
                VirtualMachineIdentifier = "vm-124", DateTimeStamp = started, SpaceSavingTechnologyType = SpaceSavingTechnologyTypes.None, RelativePath = path,
                InventorySourceConnectionHostAddress = "127.0.0.1", InventorySourceType = InventorySourceTypes.VMWARE, Key = string.Empty
            };
            var config = new VMwareConfig(new VirtualMachineConfigInfo { name = vm, guestFullName = "Microsoft Windows Server 2008 (64-bit)", files = new VirtualMachineFileInfo { vmPathName = "[datastore1] " + vm + "/" + vm + ".vmx" } }, null, null, null, null);
            File.WriteAllText(Path.Combine(folder, "GlobalManifest"), global.ToXml());
            File.WriteAllText(Path.Combine(folder, path, name + ".Manifest.metadata"), manifest.ToXml());
            File.WriteAllText(Path.Combine(folder, path, name + ".VmConfig.metadata"), config.ToXml());
            return folder;
        }
    }
}
