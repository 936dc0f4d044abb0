namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for non-localizable strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class NonLocalizableResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal NonLocalizableResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources", typeof(NonLocalizableResources).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PNRViewer.Module.ContentBroker.
        /// </summary>
        public static string AGENTALERT_CATEGORY {
            get {
                return ResourceManager.GetString("AGENTALERT_CATEGORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The ticket has been sent..
        /// </summary>
        public static string MESSAGE_WARNING_SEND {
            get {
                return ResourceManager.GetString("MESSAGE_WARNING_SEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IMPORTBOOKING_PROGRESS.
        /// </summary>
        public static string MESSAGEKEY_PROGRESS {
            get {
                return ResourceManager.GetString("MESSAGEKEY_PROGRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IMPORTBOOKING_SUCCESSFUL.
        /// </summary>
        public static string MESSAGEKEY_SUCCESSFUL {
            get {
                return ResourceManager.GetString("MESSAGEKEY_SUCCESSFUL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IMPORTBOOKING_UNSUCCESSFUL.
        /// </summary>
        public static string MESSAGEKEY_UNSUCCESSFUL {
            get {
                return ResourceManager.GetString("MESSAGEKEY_UNSUCCESSFUL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IMPORTBOOKING_WITHWARNINGS.
        /// </summary>
        public static string MESSAGEKEY_WITHWARNINGS {
            get {
                return ResourceManager.GetString("MESSAGEKEY_WITHWARNINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0200.00.
        /// </summary>
        public static string SCREEN_POPUP_MAIL_ID {
            get {
                return ResourceManager.GetString("SCREEN_POPUP_MAIL_ID", resourceCulture);
            }
        }
    }
}
