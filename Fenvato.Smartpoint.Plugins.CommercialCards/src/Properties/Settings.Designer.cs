namespace Fenvato.Smartpoint.Plugins.CommercialCards.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValueAttribute("1.4")]
        public string APIRailCardRCSCardsVersion {
            get {
                return ((string)(this["APIRailCardRCSCardsVersion"]));
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValueAttribute("c:/BackOffice")]
        public string APIRailCardBackOfficeFileLocation {
            get {
                return ((string)(this["APIRailCardBackOfficeFileLocation"]));
            }
            set {
                this["APIRailCardBackOfficeFileLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Configuration.DefaultSettingValueAttribute("null")]
        public string APIRailCardPluginInvokeMethodName {
            get {
                return ((string)(this["APIRailCardPluginInvokeMethodName"]));
            }
            set {
                this["APIRailCardPluginInvokeMethodName"] = value;
            }
        }

        public override void Upgrade() {
            base.Upgrade();
        }

        public override void Save() {
            base.Save();
        }
    }
}
