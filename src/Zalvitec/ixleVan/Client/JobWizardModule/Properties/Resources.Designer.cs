// The job wizard's images (Resources.resx beside this file: plain placeholders, the first commit has no art).
namespace Zalvitec.ixleVan.Client.JobWizardModule.Properties {
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap BackupLicense16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BackupLicense16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap BackupReplicationLicense16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BackupReplicationLicense16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap BackupVirtualMachine16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BackupVirtualMachine16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ConnectingAnimation16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ConnectingAnimation16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Credentials12x12 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Credentials12x12", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Credentials16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Credentials16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap CredentialsMissing16x16Blank {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CredentialsMissing16x16Blank", resourceCulture); }
        }

        internal static System.Drawing.Bitmap EsxHost16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("EsxHost16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Exclamation16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Exclamation16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Help16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Help16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ReplicateVirtualMachine16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReplicateVirtualMachine16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ReplicationLicense16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReplicationLicense16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap RestoreVirtualMachine16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("RestoreVirtualMachine16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap VA32x32 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("VA32x32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Wizard48x48 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Wizard48x48", resourceCulture); }
        }

        internal static System.Drawing.Bitmap disk16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("disk16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap network16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("network16x16", resourceCulture); }
        }
    }
}
