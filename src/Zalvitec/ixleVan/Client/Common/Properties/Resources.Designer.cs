namespace Zalvitec.ixleVan.Client.Common.Properties {
    
    
    /// <summary>
    ///   The client's common images (Properties/Resources.resx).
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Zalvitec.ixleVan.Client.Common.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap BackupLicense16x16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("BackupLicense16x16"))); }
        }
        
        internal static System.Drawing.Bitmap BackupReplicationLicense16x16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("BackupReplicationLicense16x16"))); }
        }
        
        internal static System.Drawing.Bitmap Credentials16x16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Credentials16x16"))); }
        }
        
        internal static System.Drawing.Bitmap ReplicationLicense16x16 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ReplicationLicense16x16"))); }
        }
    }
}
