using System;
using System.Collections.Generic;
using System.IO;
using Autofac;
using Xunit;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Database.Installer.Engine;

namespace ixleVan.Tests.Installer
{
    /// <summary>The installer's tests drop and remake the main database: they run alone, after the others.</summary>
    [CollectionDefinition("ixleVan database installer", DisableParallelization = true)]
    public class DatabaseInstallerCollection
    {
    }

    /// <summary>
    /// The database installer's checks over the main database that build/test.sh installs from the installer's
    /// scripts: the database is there, at version 6.0.0.0, and no upgrade script is due for that version; and the
    /// installer's engine makes it afresh as the wizard's automatic setup does.
    /// </summary>
    [Collection("ixleVan database installer")]
    public class DatabaseInstallerTests
    {
        [Fact]
        public void InstalledDatabaseIsFoundAtItsVersion()
        {
            ConnectionString app = new ConnectionString();
            app.Load();

            using (DatabaseInstallerHelper helper = new DatabaseInstallerHelper(app.ToString(true)))
            {
                Assert.True(helper.DoesDatabaseExist(app.Database));
                Assert.False(helper.DoesDatabaseExist(app.Database + "_absent"));
                Assert.Equal(new Version(6, 0, 0, 0), helper.GetDatabaseVersion(app.Database));
            }

            string scripts = Path.Combine(Path.GetTempPath(), "ixleVanInstallerTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(scripts);
            try
            {
                File.WriteAllText(Path.Combine(scripts, "5.9.0.0 Old.sql"), "GO");
                File.WriteAllText(Path.Combine(scripts, "6.0.1.0 Next.sql"), "GO");
                File.WriteAllText(Path.Combine(scripts, "CreateCustomStoredProcedures.sql"), "GO");

                Assert.Empty(DatabaseInstallerHelper.GetAllRequiredUpgradeFiles(app, scripts, new Version(6, 0, 0, 0)));
                Assert.Equal(new[] { Path.Combine(scripts, "6.0.1.0 Next.sql") },
                             DatabaseInstallerHelper.GetAllRequiredUpgradeFiles(app, scripts, new Version(6, 0, 2, 0)));
            }
            finally
            {
                Directory.Delete(scripts, true);
            }
        }

        /// <summary>
        /// The wizard's automatic setup on a server without the database (the engine, as RunDatabaseInstall runs it, the
        /// administrator logged on as this machine's account, so the application user stays the one build/test.sh made): it
        /// makes the database, its tables, type tables and procedures, and the data managers then read its version row.
        /// </summary>
        [Fact]
        public void AutomaticSetupMakesTheDatabaseTheDataManagersRead()
        {
            ConnectionString admin = new ConnectionString(ConnectionString.DefaultServer, null);
            ConnectionString app = new ConnectionString();
            using (DatabaseInstallerHelper helper = new DatabaseInstallerHelper(admin.ToString(true)))
            {
                helper.RunScript("DROP DATABASE IF EXISTS `" + app.Database + "`");
            }
            MySqlConnector.MySqlConnection.ClearAllPools();

            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "src")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string scripts = Path.Combine(root, "src", "Zalvitec", "ixleVan", "Database", "Installer", "ixleVanProDBUpgradeScripts");

            List<string> steps = new List<string>();
            DatabaseInstallEngine.Result result = new DatabaseInstallEngine(admin, authentication.WindowsAuthentication, app, scripts,
                                                                            "ixleVan.Tests.dll", steps.Add).InstallDatabase();

            Assert.True(result.Success, string.Join("\n", steps));
            Assert.False(result.IsUpgrade);
            Assert.Equal("Creating the database", steps[0]);

            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (IContainer container = builder.Build())
            {
                Assert.Equal(new Version(6, 0, 0, 0), container.Resolve<IConfigurationOptionDataManager>().GetDBVersionNumber());
            }
        }
    }
}
