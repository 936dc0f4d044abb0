/*
 * Plain settable data holders: a PassengerLimit carries an overall maximum count and an array of
 * PaymentType entries, each a code with an array of card strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models
{
    [ExcludeFromCodeCoverage]
    public class PassengerLimit
    {
        public PaymentType[] PassengerTypes { get; set; }
        public int TotalMaxCount { get; set; }
    }
    [ExcludeFromCodeCoverage]
    public class PaymentType
    {
        public string PaymentTypeCode { get; set; }
        public string[] PaymentCards { get; set; }
    }
}
