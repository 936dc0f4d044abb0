namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        public bool showSeatMapDialogLink {
            get {
                return ((bool)(this["showSeatMapDialogLink"]));
            }
            set {
                this["showSeatMapDialogLink"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        public bool PerformTestBooking {
            get {
                return ((bool)(this["PerformTestBooking"]));
            }
            set {
                this["PerformTestBooking"] = value;
            }
        }
    }
}
