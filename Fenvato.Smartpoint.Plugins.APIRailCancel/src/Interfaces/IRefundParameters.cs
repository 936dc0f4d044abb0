using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APIRailCancel.Interfaces
{
    /// <summary>
    /// The inputs of a refund request that its caller supplies.
    /// </summary>
    public interface IRefundParameters
    {
        string Provider { get; set; }

        string Vendor { get; set; }

        string BookingReference { get; set; }

        eNonHostContentType ContentType { get; set; }

        BookingFile BookingFile { get; set; }

        string CancelReason { get; set; }
    }
}
