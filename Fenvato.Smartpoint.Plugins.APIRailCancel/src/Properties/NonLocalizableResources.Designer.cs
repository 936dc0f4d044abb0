namespace Fenvato.Smartpoint.Plugins.APIRailCancel.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.APIRailCancel.Properties.NonLocalizableReso" +
                            "urces", typeof(NonLocalizableResources).Assembly);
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
        ///   Looks up a localized string similar to Property applies to all requests sourcing from Rail Project.
        /// </summary>
        public static string AGENTID {
            get {
                return ResourceManager.GetString("AGENTID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BOOKINGREFERENCE.
        /// </summary>
        public static string BOOKINGREFERENCEparameterKey {
            get {
                return ResourceManager.GetString("BOOKINGREFERENCEparameterKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CANCELREASON.
        /// </summary>
        public static string CANCELREASONparameterKey {
            get {
                return ResourceManager.GetString("CANCELREASONparameterKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CONTENTTYPE.
        /// </summary>
        public static string CONTENTTYPEparameterKey {
            get {
                return ResourceManager.GetString("CONTENTTYPEparameterKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to refund fares: webservice error.
        /// </summary>
        public static string DISTRIBUTOR_ERROR {
            get {
                return ResourceManager.GetString("DISTRIBUTOR_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No language in request..
        /// </summary>
        public static string ERROR_LANGUAGE_NO_REQUEST {
            get {
                return ResourceManager.GetString("ERROR_LANGUAGE_NO_REQUEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error from authentication.
        /// </summary>
        public static string EXCEPTION_AUTH_TEXT {
            get {
                return ResourceManager.GetString("EXCEPTION_AUTH_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T0.
        /// </summary>
        public static string PENDING_SEGMENT_SUFFIX {
            get {
                return ResourceManager.GetString("PENDING_SEGMENT_SUFFIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to refund fares: Provider error.
        /// </summary>
        public static string PROVIDER_ERROR {
            get {
                return ResourceManager.GetString("PROVIDER_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROVIDER.
        /// </summary>
        public static string PROVIDERparameterKey {
            get {
                return ResourceManager.GetString("PROVIDERparameterKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to refund fares: Could not serialize response from provider.
        /// </summary>
        public static string RESULT_MARSHALLING {
            get {
                return ResourceManager.GetString("RESULT_MARSHALLING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string RESULT_STATUS_ERROR {
            get {
                return ResourceManager.GetString("RESULT_STATUS_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string RESULT_STATUS_FAILED {
            get {
                return ResourceManager.GetString("RESULT_STATUS_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Succeeded.
        /// </summary>
        public static string RESULT_STATUS_SUCCESS {
            get {
                return ResourceManager.GetString("RESULT_STATUS_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string SERVICE_CANCEL_METHOD {
            get {
                return ResourceManager.GetString("SERVICE_CANCEL_METHOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pending.
        /// </summary>
        public static string SERVICE_PENDING_METHOD {
            get {
                return ResourceManager.GetString("SERVICE_PENDING_METHOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QuoteCancel.
        /// </summary>
        public static string SERVICE_QUOTECANCEL_METHOD {
            get {
                return ResourceManager.GetString("SERVICE_QUOTECANCEL_METHOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QuotePending.
        /// </summary>
        public static string SERVICE_QUOTEPENDING_METHOD {
            get {
                return ResourceManager.GetString("SERVICE_QUOTEPENDING_METHOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QuoteVoid.
        /// </summary>
        public static string SERVICE_QUOTEVOID_METHOD {
            get {
                return ResourceManager.GetString("SERVICE_QUOTEVOID_METHOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void.
        /// </summary>
        public static string SERVICE_VOID_METHOD {
            get {
                return ResourceManager.GetString("SERVICE_VOID_METHOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VENDOR.
        /// </summary>
        public static string VENDORparameterKey {
            get {
                return ResourceManager.GetString("VENDORparameterKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refund TCB fares is not supported.
        /// </summary>
        public static string WRONG_REFUND_METHOD {
            get {
                return ResourceManager.GetString("WRONG_REFUND_METHOD", resourceCulture);
            }
        }
    }
}
