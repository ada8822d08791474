using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autofac;
using Xunit;
using Zalvitec.BET;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Domain.Common.TargetPath;
using Zalvitec.Shell;
using Zalvitec.Shell.Interfaces;

namespace ixleVan.Tests.Backup
{
    /// <summary>
    /// A VM disk backed up and restored as the backup engine (VmBackupEngineBase, COS transport) and the restore engine
    /// have the host do it: the commands run over SSH on this machine as the ESX host (build/host.sh, build/vmdisks.sh)
    /// through the adapter the service builds (BETModule's adapter factory, which installs the host tool package first),
    /// with an SFTP repository on the same sshd.
    /// </summary>
    [Collection("ESX host over SSH")]
    public class HostBackupTests
    {
        private const string Disk = "/vmfs/volumes/4e6f8a2b1c3d5e7f90a1b2c4/db01/db01-flat.vmdk";

        [Fact]
        public void DiskBackedUpOverSsh_RestoresEqual()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new BETModule());
            IAdapterFactory adapters = builder.Build().Resolve<IAdapterFactory>();
            var host = new HostConnectionDTO("127.0.0.1", new SshCredentialsDTO("ixlevan", "ixlevan", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1, 443));
            string folder = "/srv/ixlevan-repo/" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var repository = new SFTPTargetPath
            {
                HostName = "127.0.0.1", Port = 2222, Timeout = 600, BaseDirectory = folder,
                UserName = StringFactory.CreateReadOnlySecureString("ixlevan"), Password = StringFactory.CreateReadOnlySecureString("ixlevan")
            };

            // BackupEngineBase.CreateBaseCommand, VmBackupEngineBase.AddFlatCommand, VmFullBackupEngine.ApplyPreviousManifest
            var backup = new ShellCommandVmbatchBackup(ShellCommandBinaryBase.StatusMonitorTypes.ESX, false) { BackupType = BackupTypes.Full };
            backup.Disks.Add(new ShellCommandVmbatchBackup.Disk { TargetDevice = new PhysicalTargetDevice(Disk), FilterFile = new FilterFileData() });
            backup.FriendlyRepoFilePath = "db01/full";
            backup.FriendlyRepoFileName = new[] { "db01_disk1-flat.vmdk" };
            backup.PhaseChanged = phase => true;
            backup.UpdateRepositoryCredentials(repository.GetEnvironmentVariables(), repository.BuildCommandParameter(true));
            BackupResults results;
            using (ICommandAdapter adapter = adapters.CreateInstance(host))
                results = (BackupResults)adapter.Execute(backup);

            Assert.Equal(BackupResults.StatusType.Success, results.Status);
            Guid file = backup.Disks[0].FileUuid;
            Assert.NotEqual(Guid.Empty, file);
            Assert.Equal(File.ReadAllBytes(Disk), File.ReadAllBytes(folder + "/db01/full/db01_disk1-flat.vmdk"));

            string restored = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "db01-flat.vmdk");
            var restore = new ShellCommandRestore(ShellCommandBinaryBase.StatusMonitorTypes.ESX, false)
            {
                TargetDevice = restored, TargetZalvitecArchiveUuid = file, FriendlyRepoFilePath = "db01/full", Truncate = true
            };
            restore.UpdateRepositoryCredentials(repository.GetEnvironmentVariables(), repository.BuildCommandParameter(true));
            using (ICommandAdapter adapter = adapters.CreateInstance(host))
                adapter.Execute(restore);

            Assert.Equal(File.ReadAllBytes(Disk), File.ReadAllBytes(restored));
        }

        [Fact]
        public void HostToolsInstalled_TheirFolderIsNotWorldWritable()
        {
            var host = new HostConnectionDTO("127.0.0.1", new SshCredentialsDTO("ixlevan", "ixlevan", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1, 443));
            new DependencyManagers(new DependencyManagerFactory()).GetDependencyManager(host).VerifyReadyToRunCommand(new VZLockPackage());
            // root runs the tools: their base folder (/tmp/.vzbin) is left 755, not 777 as it is while uploading
            var stat = Process.Start(new ProcessStartInfo("stat", "-c %a /tmp/.vzbin") { RedirectStandardOutput = true, UseShellExecute = false });
            Assert.Equal("755", stat.StandardOutput.ReadToEnd().Trim());
        }
    }
}
