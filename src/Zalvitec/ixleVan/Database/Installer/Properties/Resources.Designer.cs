namespace Zalvitec.ixleVan.Database.Installer.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zalvitec.ixleVan.Database.Installer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap BlueDatabaseStart {
            get {
                object obj = ResourceManager.GetObject("BlueDatabaseStart", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string CreateDatabase {
            get {
                return ResourceManager.GetString("CreateDatabase", resourceCulture);
            }
        }

        internal static string CreateMixedModeuser {
            get {
                return ResourceManager.GetString("CreateMixedModeuser", resourceCulture);
            }
        }

        internal static string CreateTables {
            get {
                return ResourceManager.GetString("CreateTables", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap GreenDatabaseConfiguration {
            get {
                object obj = ResourceManager.GetObject("GreenDatabaseConfiguration", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap GreenDatabaseSql {
            get {
                object obj = ResourceManager.GetObject("GreenDatabaseSql", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap GreenDatabaseStart {
            get {
                object obj = ResourceManager.GetObject("GreenDatabaseStart", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LeftBranding {
            get {
                object obj = ResourceManager.GetObject("LeftBranding", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string LoadTypeTables {
            get {
                return ResourceManager.GetString("LoadTypeTables", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap LoginView {
            get {
                object obj = ResourceManager.GetObject("LoginView", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap NetworkProgress {
            get {
                object obj = ResourceManager.GetObject("NetworkProgress", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Icon SQL_Data_2 {
            get {
                object obj = ResourceManager.GetObject("SQL_Data_2", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static string UsageText {
            get {
                return ResourceManager.GetString("UsageText", resourceCulture);
            }
        }
    }
}
