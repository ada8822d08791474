namespace ixleVan.API.PowerShell.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int DefaultGetJobStartTimeFilterInDays {
            get {
                return ((int)(this["DefaultGetJobStartTimeFilterInDays"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("All")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ixleVan.API.Services.Common.Enumerations.JobStateType DefaultGetJobJobStateType {
            get {
                return ((ixleVan.API.Services.Common.Enumerations.JobStateType)(this["DefaultGetJobJobStateType"]));
            }
        }
    }
}
