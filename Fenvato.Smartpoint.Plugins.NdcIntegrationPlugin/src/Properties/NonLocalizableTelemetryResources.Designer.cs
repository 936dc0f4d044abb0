namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for non-localizable telemetry names.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NonLocalizableTelemetryResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NonLocalizableTelemetryResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties.NonLocalizableTelemetryResources", typeof(NonLocalizableTelemetryResources).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to NdcButtonOnFareQuote.
        /// </summary>
        internal static string NdcButtonOnFareQuote {
            get {
                return ResourceManager.GetString("NdcButtonOnFareQuote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NdcFlightSearch.
        /// </summary>
        internal static string NdcFlightSearchTelemetry {
            get {
                return ResourceManager.GetString("NdcFlightSearchTelemetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NdcPnr.
        /// </summary>
        internal static string NdcPnrTelemetry {
            get {
                return ResourceManager.GetString("NdcPnrTelemetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NdcPricingWithMixedSegments.
        /// </summary>
        internal static string NdcPricingWithMixedSegmentsTelemetry {
            get {
                return ResourceManager.GetString("NdcPricingWithMixedSegmentsTelemetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NDC.
        /// </summary>
        internal static string NdcTelemetryCategory {
            get {
                return ResourceManager.GetString("NdcTelemetryCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NdcTicketingWithMixedSegments.
        /// </summary>
        internal static string NdcTicketingWithMixedSegmentsTelemetry {
            get {
                return ResourceManager.GetString("NdcTicketingWithMixedSegmentsTelemetry", resourceCulture);
            }
        }
    }
}
