using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Autofac;
using Xunit;
using Zalvitec.BET;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.CatalogManager.Consumable.Capture;
using Zalvitec.CatalogManager.Consumable;
using Zalvitec.CatalogManager.Consumable.Results;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.DataAccess.ConnectionStrings;
using Zalvitec.CatalogManager.DataAccess.SchemaManager;
using Zalvitec.DataAccessExt;
using Zalvitec.ixleVan.Service.Services;

namespace ixleVan.Tests.Catalog
{
    /// <summary>
    /// The catalog manager service as the README starts it: its database made by the product's CatalogSchemaManager
    /// (as the account the tests run as, over MariaDB's local socket), its user from the schema's UserAdmin script,
    /// then CatalogManagerService.exe under mono-service, stopped after the tests.
    /// </summary>
    public sealed class CatalogServiceFixture : IDisposable
    {
        private const string ServiceHost = "localhost";
        private const int ServicePort = 8000;

        private readonly Process _service;
        private readonly StringWriter _serviceOutput = new StringWriter();

        public CatalogServiceFixture()
        {
            // The service's own connection (the settings' catalog entry, else its defaults: this machine).
            ServiceConnection = new CatalogDatabaseConnectionString();
            ServiceConnection.Load();

            var admin = new ConnectionString(ServiceConnection) { Mode = Authentication.Windows };
            var schema = new CatalogSchemaManager(admin);
            schema.DeleteDatabase();
            schema.Verify();
            schema.GiveUserPermissions(ServiceConnection.UserId, ServiceConnection.Password);

            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataAccessModule());
            Container = builder.Build();

            string exe = FindServiceExe();
            // mono-service does not start while its lock file exists (left behind when a run was killed)
            string lockFile = Path.Combine(Path.GetTempPath(), "ixlevan-tests-catalog.lock");
            File.Delete(lockFile);
            var start = new ProcessStartInfo("mono-service", string.Format("--no-daemon -l:{0} {1}", lockFile, Path.GetFileName(exe)))
            {
                WorkingDirectory = Path.GetDirectoryName(exe),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            _service = new Process { StartInfo = start };
            _service.OutputDataReceived += (s, e) => { lock (_serviceOutput) _serviceOutput.WriteLine(e.Data); };
            _service.ErrorDataReceived += (s, e) => { lock (_serviceOutput) _serviceOutput.WriteLine(e.Data); };
            _service.Start();
            _service.BeginOutputReadLine();
            _service.BeginErrorReadLine();

            for (DateTime until = DateTime.Now.AddSeconds(60); !Listening(); Thread.Sleep(250))
            {
                if (_service.HasExited || DateTime.Now > until)
                {
                    Dispose();
                    throw new InvalidOperationException("The catalog service did not start: " + ServiceOutput);
                }
            }
        }

        public CatalogDatabaseConnectionString ServiceConnection { get; private set; }

        /// <summary>The product's catalog data access, over the service's connection.</summary>
        public IContainer Container { get; private set; }

        public string ServiceOutput
        {
            get { lock (_serviceOutput) return _serviceOutput.ToString(); }
        }

        private static bool Listening()
        {
            try
            {
                using (new TcpClient(ServiceHost, ServicePort))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>CatalogManagerService.exe built beside these tests (the same bin/[slot/]Configuration/net48 folder).</summary>
        private static string FindServiceExe()
        {
            DirectoryInfo root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (root != null && !File.Exists(Path.Combine(root.FullName, "ixleVan.slnx")))
                root = root.Parent;
            Assert.True(root != null, "The repository root (ixleVan.slnx) is not above " + AppDomain.CurrentDomain.BaseDirectory);

            string testProject = Path.Combine(root.FullName, "tests", "ixleVan.Tests") + Path.DirectorySeparatorChar;
            string outputFolder = AppDomain.CurrentDomain.BaseDirectory.Substring(testProject.Length);
            string exe = Path.Combine(root.FullName, "build", "CatalogManagerService", outputFolder, "CatalogManagerService.exe");
            Assert.True(File.Exists(exe), "Build the catalog manager service first (dotnet build ixleVan.slnx): " + exe);
            return exe;
        }

        public void Dispose()
        {
            if (_service != null && !_service.HasExited)
            {
                // mono-service stops the service (OnStop) on SIGTERM.
                using (Process kill = Process.Start("kill", "-TERM " + _service.Id))
                    kill.WaitForExit();
                if (!_service.WaitForExit(20000))
                    _service.Kill();
            }
            if (Container != null)
                Container.Dispose();
        }
    }

    [Collection("ixleVan service on 8090")] // its catalog manager is not up while the console's Remove-Catalog runs
    public class CatalogServiceTests : IClassFixture<CatalogServiceFixture>
    {
        private readonly CatalogServiceFixture _fixture;

        public CatalogServiceTests(CatalogServiceFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>A catalog of the cabinet in the catalog database, through the product's data access.</summary>
        private int CreateCatalog(Guid cabinetId, bool active)
        {
            var upsert = _fixture.Container.Resolve<IUpsertCatalogData>();
            var created = upsert.CreateCatalog(cabinetId);
            Assert.True(created.Success, created.ExceptionText);
            if (active)
            {
                var activated = upsert.SetCatalogActive(created.CatalogID, true);
                Assert.True(activated.Success, activated.ExceptionText);
            }
            return created.CatalogID;
        }

        private static ICatalogManager CreateClient()
        {
            return new ClientFactory(null).CreateCatalogService();
        }

        [Fact]
        public void GetCatalogStatus_ThroughTheClient_AnswersEachCabinetsActiveState()
        {
            Guid active = Guid.NewGuid(), inactive = Guid.NewGuid(), unknown = Guid.NewGuid();
            CreateCatalog(active, true);
            CreateCatalog(inactive, false);

            using (ICatalogManager client = CreateClient())
            {
                StatusResult result = client.GetCatalogStatus(new[] { active, inactive, unknown });

                Assert.True(result.Success, result.ErrorMessage + Environment.NewLine + _fixture.ServiceOutput);
                Assert.Equal(3, result.Status.Count);
                Assert.True(result.Status[active]);
                Assert.False(result.Status[inactive]);
                Assert.False(result.Status[unknown]);
            }
        }

        /// <summary>The ixleVan service's catalog factory, not set for tests, gives the catalog manager service's client.</summary>
        [Fact]
        public void GetCatalogStatus_ThroughTheServicesFactoryNotForTests_AnswersFromTheCatalogService()
        {
            Guid active = Guid.NewGuid();
            CreateCatalog(active, true);

            using (ICatalogManager client = new CatalogServiceFactory(false).CreateCatalogService())
            {
                StatusResult result = client.GetCatalogStatus(new[] { active });

                Assert.True(result.Success, result.ErrorMessage + Environment.NewLine + _fixture.ServiceOutput);
                Assert.True(result.Status[active]);
            }
        }

        [Fact]
        public void ActivateCatalog_ThroughTheClient_TheActivateWorkflowMakesTheCabinetActive()
        {
            Guid cabinet = Guid.NewGuid();
            int catalogId = CreateCatalog(cabinet, false);

            using (ICatalogManager client = CreateClient())
            {
                Assert.False(client.GetCatalogStatus(new[] { cabinet }).Status[cabinet]);

                ActivateResult activated = client.ActivateCatalog(new[] { cabinet });
                Assert.True(activated.Success, activated.ErrorMessage);

                // the service queues the job (in the catalog database) and its workflow thread runs it
                bool isActive = false;
                for (DateTime until = DateTime.Now.AddSeconds(30); !isActive && DateTime.Now < until; Thread.Sleep(250))
                    isActive = client.GetCatalogStatus(new[] { cabinet }).Status[cabinet];
                Assert.True(isActive, "The activate workflow did not run. " + _fixture.ServiceOutput);
            }

            Assert.Equal(new[] { catalogId }, _fixture.Container.Resolve<IReadCatalogData>().GetCatalogForCabinet(cabinet).ToArray());
        }
        /// <summary>
        /// A save point's disk image (a raw ext2 image in the repository folder, as the backup tool writes it)
        /// captured as the ixleVan service's CatalogService does (the capture tool from the local cygwin package), saved by the
        /// save workflow, found by name once activated, then removed by the delete workflow.
        /// </summary>
        [Fact]
        public void SaveCatalog_OfASavePointsDiskImage_ItsFilesAreFoundUntilTheCatalogIsDeleted()
        {
            // the capture's working folder and tools lie under the current folder (the service's), whose path the capture's
            // answer carries: a folder without dots
            string work = Path.Combine(Path.GetTempPath(), "catalog-" + Guid.NewGuid().ToString("N"));
            string files = Path.Combine(work, "files");
            Directory.CreateDirectory(Path.Combine(files, "docs"));
            File.WriteAllText(Path.Combine(files, "docs", "report.txt"), "quarterly report");
            Directory.CreateDirectory(Path.Combine(work, "repo", "vm"));
            Run("mke2fs", string.Format("-q -t ext2 -d \"{0}\" \"{1}\" 1M", files, Path.Combine(work, "repo", "vm", "FLAT0001")));

            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = work;
            try
            {
                var adapters = new BETAdapterFactory(new DependencyManagers(new DependencyManagerFactory()));
                using (ICatalogManager client = new ClientFactory(adapters).CreateCatalogService())
                {
                    SaveResult saved = client.SaveCatalog(new[] { new CatalogDescriptor(new Guid[0], 0) },
                        new SavePointInfo(Path.Combine(work, "repo"), "", "vm", "FLAT0001", "mbr:gpt:ntfs")).Single();
                    Assert.True(saved.Success, saved.ErrorMessage);
                    Guid[] cabinet = { saved.CatalogID };

                    // the save workflow runs queued: activate once it has made the catalog, then search
                    Func<SearchResultItem[]> search = () => client.Search(new SearchCriteria("report", new string[0], new string[0], cabinet)).Found.ToArray();
                    SearchResultItem[] found = new SearchResultItem[0];
                    for (DateTime until = DateTime.Now.AddSeconds(30); found.Length == 0 && DateTime.Now < until; Thread.Sleep(250))
                    {
                        client.ActivateCatalog(cabinet);
                        found = search();
                    }
                    SearchResultItem item = Assert.Single(found);
                    Assert.Equal("report.txt", item.FileFolderName);
                    Assert.Equal(@"\docs\", item.FileFolderPath);
                    Assert.Equal(16, item.DataSize);

                    Assert.True(client.DeleteCatalog(cabinet).Success);
                    for (DateTime until = DateTime.Now.AddSeconds(30); found.Length > 0 && DateTime.Now < until; Thread.Sleep(250))
                        found = search();
                    Assert.Empty(found);
                    Assert.Empty(_fixture.Container.Resolve<IReadCatalogData>().GetCatalogForCabinet(saved.CatalogID));
                }
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(work, true);
            }
        }

        private static void Run(string program, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
