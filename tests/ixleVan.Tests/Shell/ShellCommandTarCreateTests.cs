using System;
using System.Diagnostics;
using System.IO;
using Autofac;
using Xunit;
using Zalvitec.BET;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Interfaces;

namespace ixleVan.Tests.Shell
{
    /// <summary>
    /// The tar create command run over SSH on this machine as the ESX host (build/host.sh), through the adapter the
    /// service builds: it writes the archive it names, holding the items it lists.
    /// </summary>
    [Collection("ESX host over SSH")]
    public class ShellCommandTarCreateTests
    {
        [Fact]
        public void CreateOnTheHost_WritesTheNamedArchive()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tar-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "vm.vmx"), "displayName = \"vm\"");
            string archive = Path.Combine(folder, "vm config.tar");
            try
            {
                Type create = typeof(ShellCommand).Assembly.GetType("Zalvitec.Shell.Commands.Unix.Native.ShellCommandTarCreate", true);
                var command = (ShellCommand)Activator.CreateInstance(create, archive, new[] { new TarItem { Directory = folder, Name = "vm.vmx", Enabled = true } });
                var host = new HostConnectionDTO("127.0.0.1", new SshCredentialsDTO("ixlevan", "ixlevan", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1, 443));
                var builder = new ContainerBuilder();
                builder.RegisterModule(new BETModule());
                using (ICommandAdapter adapter = builder.Build().Resolve<IAdapterFactory>().CreateInstance(host))
                    adapter.Execute(command);

                var list = Process.Start(new ProcessStartInfo("tar", "-tf \"" + archive + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
                Assert.Equal("vm.vmx", list.StandardOutput.ReadToEnd().Trim());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
