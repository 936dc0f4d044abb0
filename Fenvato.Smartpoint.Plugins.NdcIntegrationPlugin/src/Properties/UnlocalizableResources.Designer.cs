namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for non-localizable strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UnlocalizableResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UnlocalizableResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties.UnlocalizableResources", typeof(UnlocalizableResources).Assembly);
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
        ///   Looks up a localized string similar to FQ.
        /// </summary>
        internal static string FareQuote {
            get {
                return ResourceManager.GetString("FareQuote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FQ*.
        /// </summary>
        internal static string FareQuoteFollow {
            get {
                return ResourceManager.GetString("FareQuoteFollow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FS.
        /// </summary>
        internal static string FareShop {
            get {
                return ResourceManager.GetString("FareShop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to #NDC.
        /// </summary>
        internal static string LaunchPluginCommand {
            get {
                return ResourceManager.GetString("LaunchPluginCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NDC BOOKING.
        /// </summary>
        internal static string NdcBannerText {
            get {
                return ResourceManager.GetString("NdcBannerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NDC SEGMENTS CANNOT BE PRICED WITH OTHER SEGMENTS - SELECT SEGMENTS OF ONE KIND.
        /// </summary>
        internal static string NdcPricingMessage {
            get {
                return ResourceManager.GetString("NdcPricingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NDC Search.
        /// </summary>
        internal static string NdcSearchMenuItemText {
            get {
                return ResourceManager.GetString("NdcSearchMenuItemText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SmartTile.
        /// </summary>
        internal static string NdcThemeCheck {
            get {
                return ResourceManager.GetString("NdcThemeCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DO NOT ADD OR CHANGE SEGS OR GEN EXCH TKT GL.
        /// </summary>
        internal static string NdcTicketCancelledRemarkCheck {
            get {
                return ResourceManager.GetString("NdcTicketCancelledRemarkCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NDC TICKET ISSUED.
        /// </summary>
        internal static string NdcTicketNoteCheck {
            get {
                return ResourceManager.GetString("NdcTicketNoteCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PNR CONTAINS AIR EXCHANGE TICKET DATA.
        /// </summary>
        internal static string NdcTicketRemarkCheck {
            get {
                return ResourceManager.GetString("NdcTicketRemarkCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NDC SEGMENTS CANNOT BE TICKETED WITH OTHER SEGMENTS - ENTER A FARE-SPECIFIC TICKETING ENTRY.
        /// </summary>
        internal static string NdcTicketingMessage {
            get {
                return ResourceManager.GetString("NdcTicketingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TKP.
        /// </summary>
        internal static string Ticket {
            get {
                return ResourceManager.GetString("Ticket", resourceCulture);
            }
        }
    }
}
