using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.Smartpoint.Plugins.APIRailCancel.Interfaces;
using Fenvato.TravelData;
using System.Xml.Linq;

namespace Fenvato.Smartpoint.Plugins.APIRailCancel.Models
{
    /// <summary>
    /// Carries the inputs for one refund quote. The plug-in fills every property from the
    /// invocation parameters except BookingFile, which comes from the open booking.
    /// Provider, Vendor, BookingReference, ContentType and CancelReason correspond to the fixed
    /// parameter keys in NonLocalizableResources. No defaults or validation are
    /// applied, so any property may still be null when the object reaches the refund service,
    /// and each consumer has to check for that itself.
    /// </summary>
    public class RefundParameters : IRefundParameters
    {
        #region Externals parameters

        /// <summary>
        /// Property applies to all requests sourcing from Rail Project
        /// </summary>
        public string Provider { get; set; }

        /// <summary>
        /// Property applies to all requests sourcing from Rail Project
        /// </summary>
        public string Vendor { get; set; }

        /// <summary>
        /// Request reference, used in history record
        /// </summary>
        public string BookingReference { get; set; }

        /// <summary>
        /// Request content, used in History record
        /// </summary>
        public eNonHostContentType ContentType { get; set; }

        /// <summary>
        /// Booking file Including the BookingContainer and the necessary 
        /// parameters for the service call.
        /// </summary>
        public BookingFile BookingFile { get; set; }

        #endregion Externals parameters

        #region Internals parameters

        /// <summary>
        /// Reason for cancel
        /// Supplied by the caller like the others and checked as required before a quote is
        /// requested.
        /// </summary>
        public string CancelReason { get; set; }

        /// <summary>
        /// Property applies to all requests sourcing from Rail Project
        /// </summary>
        public string AgentId { get; set; }

        /// <summary>
        /// Serialized Rail tickets XElement 
        /// </summary>
        public XElement TokenAry { get; set; }

        #endregion Internals parameters
    }
}
