using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace ixleVan.Tests.Service
{
    /// <summary>
    /// The ixleVan service (build/Service, Startup) started as a service (mono-service) against the MariaDB schema,
    /// reached over Remoting as the client's proxies reach it: the provider's URI after Protocol/TCP_Port's address.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class ServiceTests
    {
        // build/Service/App.config: Protocol tcp, TCP_Port 8090 (LocalSettings.ServiceLocation with the same settings)
        private const string ServiceLocation = "tcp://127.0.0.1:8090/";

        [Fact]
        public void ServiceListsRepositoriesAndConfigurationOptions()
        {
            WithService(service =>
            {
                var options = Provider<IConfigurationOptionsProvider>();
                var repositories = Provider<IRepositoryProvider>();

                Assert.Equal(new Version("6.0.0.0"), WhenStarted(service, options.GetDBVersionNumber));
                Assert.NotNull(repositories.GetAll());
                foreach (var type in new[] { ConfigOptionsTypes.General, ConfigOptionsTypes.Timeout, ConfigOptionsTypes.Resources, ConfigOptionsTypes.Email, ConfigOptionsTypes.Catalog })
                {
                    Assert.NotNull(options.GetConfigOptionsDTO(type));
                }
            });
        }

        /// <summary>
        /// Adding a vCenter as the client's Add Connection dialog does (validate, then save) against the stand-in
        /// vCenter (stubs/Zalvitec.Vmware.Vim, user root/vmware): the service keeps it, its password encrypted.
        /// </summary>
        [Fact]
        public void AddVirtualCenter_ValidatedAndSaved_IsAmongTheConnections()
        {
            WithService(service =>
            {
                var connections = Provider<IConnectionProvider>();
                string host = "127.0.0.1";
                WhenStarted(service, connections.GetAllVirtualConnections);
                var args = new ConnectionDTOEventArgs(NotificationTypes.Add, new VcConnectionDTO(host, new WebServiceCredentialsDTO("root", "vmware", 1, 443)));

                connections.ValidateAsync(args);
                connections.SaveAsync(args);

                var saved = connections.GetAllVirtualConnections().Single(c => c.Host == host);
                Assert.Equal("vmware", saved.WebServiceCredentials.Password);
                connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, saved));
            });
        }

        internal static void WithService(Action<Process> test)
        {
            string exe = FindServiceExe();
            string lockFile = Path.Combine(Path.GetTempPath(), "ixlevan-service-test.lock");
            File.Delete(lockFile);
            var start = new ProcessStartInfo("mono-service", string.Format("--no-daemon -l:{0} {1}", lockFile, exe))
            {
                WorkingDirectory = Path.GetDirectoryName(exe),
                UseShellExecute = false
            };
            using (Process service = Process.Start(start))
            {
                try
                {
                    test(service);
                }
                finally
                {
                    // SIGTERM: mono-service stops the service (ManagerController.Stop), then the process ends
                    Process.Start("kill", "-TERM " + service.Id).WaitForExit();
                    if (!service.WaitForExit(60000))
                        service.Kill();
                    File.Delete(lockFile);
                }
            }
        }

        internal static T Provider<T>()
        {
            return (T)Activator.GetObject(typeof(T), ServiceLocation + URICreator.GetURI(typeof(T)));
        }

        // The managers are published once the service has started: ask until they answer.
        internal static TResult WhenStarted<TResult>(Process service, Func<TResult> call)
        {
            DateTime until = DateTime.Now.AddMinutes(3);
            while (true)
            {
                try
                {
                    return call();
                }
                catch (Exception) when (DateTime.Now < until && !service.HasExited)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        private static string FindServiceExe()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string bin = Path.Combine(dir.FullName, "build", "Service", "bin");
                if (Directory.Exists(bin))
                {
                    FileInfo exe = new DirectoryInfo(bin).GetFiles("ixleVanService.exe", SearchOption.AllDirectories)
                        .OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();
                    Assert.True(exe != null, "build/Service is not built");
                    return exe.FullName;
                }
            }
            throw new FileNotFoundException("build/Service not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
