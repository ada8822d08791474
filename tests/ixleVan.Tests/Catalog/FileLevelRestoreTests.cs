using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvitec.ixleVan.Client.Common.RepositoryHelpers;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Services;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.FileLevelRestore;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Vmware.Vim50;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Catalog
{
    public class FileLevelRestoreTests
    {
        /// <summary>
        /// A save point's disk (a raw ext2 image in the repository's folder, as the backup tool writes it) mounted as
        /// the file-level restore window mounts it (WindowsFLRService over the FLR controller and the USDI stand-in),
        /// browsed, and one file restored by the restorer the window runs: it has the same bytes; unmounting takes the
        /// volume's files away.
        /// </summary>
        [Fact]
        public void MountSavePointDisk_RestoreOneFile_TheFileHasTheSameBytes()
        {
            string work = Path.Combine(Path.GetTempPath(), "flr-" + Guid.NewGuid().ToString("N"));
            string files = Path.Combine(work, "files");
            byte[] bytes = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            Directory.CreateDirectory(Path.Combine(files, "docs"));
            File.WriteAllBytes(Path.Combine(files, "docs", "report.bin"), bytes);
            Directory.CreateDirectory(Path.Combine(work, "repo", "vm"));
            using (Process mke2fs = Process.Start("mke2fs", string.Format("-q -t ext2 -d \"{0}\" \"{1}\" 1M", files, Path.Combine(work, "repo", "vm", "FLAT0001"))))
                mke2fs.WaitForExit();
            try
            {
                using (var flr = new WindowsFLRService())
                {
                    // the repository specification as the service gives it (an SFTP repository on this machine)
                    flr.Mount("FLAT0001", string.Empty, "osftp:127.0.0.1:2222:30:" + Path.Combine(work, "repo"), "vm", Guid.NewGuid());
                    var volume = flr.GetVolumes("FLAT0001").Single();
                    flr.SetMountPath(volume, "FLAT0001", 0);
                    string mounted = volume.MountPath.TrimEnd('\\');
                    Assert.Equal(new[] { "docs" }, Directory.GetDirectories(mounted).Select(Path.GetFileName).Where(d => d != "lost+found"));

                    string restored = Path.Combine(work, "restored");
                    Directory.CreateDirectory(restored);
                    var restorer = new FileLevelRestorerThreaded(Path.Combine(mounted, "docs", "report.bin"), restored, "report.bin", false);
                    var done = new ManualResetEvent(false);
                    SourceDestinationEventArgs result = null;
                    restorer.CopyComplete += (s, e) => { result = e; done.Set(); };
                    restorer.Start();
                    Assert.True(done.WaitOne(30000), "The restore did not finish");
                    Assert.Equal(SourceDestinationEventArgs.FLRStatus.Success, result.Status);
                    Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(restored, "report.bin")));

                    flr.UnmountAll();
                    Assert.False(Directory.Exists(mounted));
                }
            }
            finally
            {
                Process.Start("chmod", "-R u+w \"" + work + "\"").WaitForExit();
                Directory.Delete(work, true);
            }
        }
    }

    [Collection("ixleVan service on 8090")]
    public class FileLevelRestoreFromManifestTests
    {
        /// <summary>
        /// A save point picked by its manifest file's path on a CIFS share of this machine, as the manifest selector
        /// gives it (\\host\share\folder\file): the service reads the save point from the manifest, and its disk (the file
        /// the repository names by its uuid) mounts as the FLR window mounts it, over the share's repository string.
        /// </summary>
        [Fact]
        public void SavePointFromManifestFile_MountItsDisk_OneFileHasTheSameBytes()
        {
            string folder = Path.Combine("/srv/ixlevan-repo", "flr-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string files = Path.Combine(Path.GetTempPath(), Path.GetFileName(folder));
            Directory.CreateDirectory(Path.Combine(files, "docs"));
            File.WriteAllText(Path.Combine(files, "docs", "report.txt"), "quarterly report");
            Directory.CreateDirectory(folder);
            using (Process mke2fs = Process.Start("mke2fs", string.Format("-q -t ext2 -d \"{0}\" \"{1}\" 1M", files, Path.Combine(folder, "vm_F_1_vm-flat_vmdk"))))
                mke2fs.WaitForExit();
            string uuid = Guid.NewGuid().ToString();
            File.WriteAllText(Path.Combine(folder, "." + uuid), "vm_F_1_vm-flat_vmdk\n");
            var manifest = new ManifestFileDTO { Version = ManifestFileDTO.CURRENT_VERSION, JobID = Guid.NewGuid(), VirtualMachineIdentifier = Guid.NewGuid().ToString() };
            manifest.FileMaps = new[] { new FileMapEntry { SourceFile = "[datastore1] vm/vm.vmdk", DestinationFileUUID = uuid, RelativeFilePath = "" } };
            string config = new VMwareConfig50(new VirtualMachineConfigInfo { name = "vm", files = new VirtualMachineFileInfo { vmPathName = "[datastore1] vm/vm.vmx" } }, null, null, null, null, null).ToXml();
            // the metadata as the repository tools name it (<name>.<key>.metadata), and by its key alone
            foreach (string suffix in new[] { "", ".metadata" })
            {
                File.WriteAllText(Path.Combine(folder, "vm_F.Manifest" + suffix), manifest.ToXml());
                File.WriteAllText(Path.Combine(folder, "vm_F.VmConfig" + suffix), config);
            }
            try
            {
                WithService(service =>
                {
                    string manifestFile;
                    CIFSRepositoryDTO repository = ManifestRepositoryFactory.CreateRepository(@"\\127.0.0.1" + folder.Replace('/', '\\') + @"\vm_F.Manifest.metadata", "\\ixlevan", "ixlevan", out manifestFile);
                    SavePointDTO savePoint = WhenStarted(service, () => Provider<IRepositoryProvider>().GetSavePointFromManifestRepository(manifestFile, repository));
                    Assert.Equal("vm", savePoint.MachineName);

                    using (var flr = new WindowsFLRService())
                    {
                        flr.Mount(savePoint.ManifestFileDTO.FileMaps.Single().DestinationFileUUID, string.Empty, repository.FlrRepositoryString, "", repository.ID);
                        var volume = flr.GetVolumes(uuid).Single();
                        flr.SetMountPath(volume, uuid, 0);
                        Assert.Equal("quarterly report", File.ReadAllText(Path.Combine(volume.MountPath.TrimEnd('\\'), "docs", "report.txt")));
                        flr.UnmountAll();
                    }
                });
            }
            finally
            {
                Directory.Delete(folder, true);
                Directory.Delete(files, true);
            }
        }
    }
}
