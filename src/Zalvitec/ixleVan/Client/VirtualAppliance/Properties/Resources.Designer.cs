// The virtual appliance module's images (Resources.resx beside this file: blank placeholders, the first commit has no art).
namespace Zalvitec.ixleVan.Client.VirtualAppliance.Properties {
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Zalvitec.ixleVan.Client.VirtualAppliance.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap ClusterSharedVa16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ClusterSharedVa16x16", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Help16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Help16x16", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap VA16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VA16x16", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap VA32x32 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VA32x32", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap VA48x48 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VA48x48", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap VAAdd16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VAAdd16x16", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap VAConfigure16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VAConfigure16x16", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap VARemove16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VARemove16x16", resourceCulture)));
            }
        }
    }
}
