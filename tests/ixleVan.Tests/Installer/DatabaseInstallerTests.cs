using System;
using System.IO;
using Xunit;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.Installer.Engine;

namespace ixleVan.Tests.Installer
{
    /// <summary>
    /// The database installer's checks (053) over the main database that build/test.sh installs from the installer's
    /// scripts: the database is there, at version 6.0.0.0, and no upgrade script is due for that version. Read only.
    /// </summary>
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
    }
}
