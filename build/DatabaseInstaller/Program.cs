// The database installer's Main: opens the install wizard (DatabaseInstallWizardForm) with its user log.
using System;
using System.IO;
using System.Windows.Forms;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Database.Installer
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Directory.CreateDirectory(UserLogger.UserLogRootPath);
            UserLogger userLogger = new UserLogger(Path.Combine(UserLogger.UserLogRootPath, "DatabaseInstaller.log"));
            using (DatabaseInstallWizardForm form = new DatabaseInstallWizardForm(userLogger))
            {
                form.ExeNameToVersionCheck = Path.GetFileName(typeof(Program).Assembly.Location);
                form.ShowDialog();
            }
        }
    }
}
