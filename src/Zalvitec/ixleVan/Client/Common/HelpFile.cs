/*
 * Supplies the path of the compiled help file for the current UI culture, together with string
 * topic IDs for the help pages.
 */
using System.Windows.Forms;
using System.IO;

namespace Zalvitec.ixleVan.Client.Common
{
    public static class HelpFile
    {
        public static string HelpFileName
        {
            get
            {

                // The culture's ToString gives its name, such as en-US, so the search pattern
                // becomes ixleVanProDPP_Help.en-US.chm.
                string culture = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();

                // Only the application's startup folder is searched, not its subfolders.
                string[] filelist = Directory.GetFiles(Application.StartupPath, "ixleVanProDPP_Help." + culture + ".chm");
                if (filelist.Length > 0)
                {
                    return string.Format("file://{0}", filelist[0]);
                }
                else
                {
                    return "ixleVanProDPP_Help.en-us.chm";
                }
            }
        }
        /// <summary>
        /// Topic IDs are public mutable static strings rather than constants, so any code can
        /// reassign them at run time.
        /// </summary>
        public static string index = "10000010";
        public static string IDH_VA_CONFIGURE = "10000020";
        public static string IDH_VA_SCRATCHDISK = "10000030";
        public static string IDH_VA_CLUSTER_ASSOCIATION = "10000040";
        public static string IDH_VA_OVA = "10000050";
        public static string IDH_VA_HOSTCLUSTER = "10000060";
        public static string IDH_VA_OPTIONS = "10000070";
        public static string IDH_TRANSPORT_OPTIONS = "10000080";
        public static string IDH_BACKUP_HOTADD = "10000090";
        public static string IDH_BACKUP_SAN = "10000100";
        public static string IDH_BACKUP_LAN = "10000110";
        public static string IDH_SELECTIONORDER = "10000120";
        public static string IDH_BACKUPWIZARDEXCLUSIONS = "10000130";
        public static string IDH_BACKUPWIZARD_INCLUSIONN = "10000140";
        public static string IDH_BACKUPWIZARD_TRANSPORTSELECTION = "10000150";
        public static string IDH_BACKUPWIZARD_AUTOTRANSPORT = "10000160";
        public static string IDH_BACKUPWIZARD_CUSTOMTRANSPORT = "10000170";
        public static string IDH_BACKUPWIZARD_OPTIONS = "10000180";
        public static string IDH_TRANSPORT_FAILOVER = "10000190";
        public static string IDH_TEST_FAILOVER = "10000200";
    }
}
