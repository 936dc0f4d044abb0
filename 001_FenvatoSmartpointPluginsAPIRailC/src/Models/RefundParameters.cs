using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using Fenvato.Smartpoint.Plugins.APIRailCancel.Interfaces;

namespace Fenvato.Smartpoint.Plugins.APIRailCancel.Models
{
    /// <summary>
    /// Carries the inputs for one refund quote. The plug-in fills every property from the
    /// invocation parameters except BookingFile, which comes from the open booking.
    /// </summary>
    public class RefundParameters : IRefundParameters
    {
        #region Externals parameters

        public string Provider { get; set; }
        public string Vendor { get; set; }
        public string BookingReference { get; set; }
        public NonHostContent.eNonHostContentType ContentType { get; set; }
        public ICoreBookingFile BookingFile { get; set; }

        #endregion Externals parameters

        #region Internals parameters

        /// <summary>
        /// Supplied by the caller like the others and checked as required before a quote is
        /// requested.
        /// </summary>
        public string CancelReason { get; set; }

        #endregion Internals parameters
    }
}
