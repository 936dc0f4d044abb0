namespace Fenvato.Smartpoint.Plugins.CommercialCards.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.CommercialCards.Properties.NonLocalizableResources", typeof(NonLocalizableResources).Assembly);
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
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        public static string DATE_TIME_NOT_AVAIBLE {
            get {
                return ResourceManager.GetString("DATE_TIME_NOT_AVAIBLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 30.
        /// </summary>
        public static string DEFAULT_ADT_AGE {
            get {
                return ResourceManager.GetString("DEFAULT_ADT_AGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ADT.
        /// </summary>
        public static string DEFAULT_PASSENGERPTC {
            get {
                return ResourceManager.GetString("DEFAULT_PASSENGERPTC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .xml.
        /// </summary>
        public static string FILE_EXTENSIONS {
            get {
                return ResourceManager.GetString("FILE_EXTENSIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RailCommercialCard_.
        /// </summary>
        public static string FILE_NAME {
            get {
                return ResourceManager.GetString("FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0220.00.
        /// </summary>
        public static string SCREEN_ID {
            get {
                return ResourceManager.GetString("SCREEN_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNASSIGNED.
        /// </summary>
        public static string UNASSIGNED_CODE {
            get {
                return ResourceManager.GetString("UNASSIGNED_CODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unassigned.
        /// </summary>
        public static string UNASSIGNED_TEXT {
            get {
                return ResourceManager.GetString("UNASSIGNED_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNSELECTABLE.
        /// </summary>
        public static string UNSELECTABLE_CODE {
            get {
                return ResourceManager.GetString("UNSELECTABLE_CODE", resourceCulture);
            }
        }
    }
}
