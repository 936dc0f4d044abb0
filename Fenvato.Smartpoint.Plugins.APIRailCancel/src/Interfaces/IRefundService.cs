using Fenvato.Smartpoint.Plugins.APIRailCancel.Models;

namespace Fenvato.Smartpoint.Plugins.APIRailCancel.Interfaces
{
    /// <summary>
    /// A single refund call that returns nothing, so its outcome must be reported by means other
    /// than the return value.
    /// </summary>
    public interface IRefundService
    {
        /// <summary>
        ///  Refund OPs fares from the booking file
        /// </summary>
        /// <param name="refundParameters">The Booking file to be refunded</param>
        void RefundQuote(RefundParameters refundParameters);
    }
}
