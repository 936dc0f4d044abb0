using System;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Helpers;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties;
using Fenvato.TravelData.ContentBroker.Factory;
using Xunit;

namespace Fenvato.Smartpoint.Tests
{
    /// <summary>
    /// The rail line itself (ContentRetrieve, its view model and views) needs WPF; what runs here is
    /// the line's calls to the booking service, up to its refusal without a licence key.
    /// </summary>
    [Collection("host")]
    public class PNRViewerModuleTests
    {
        [Fact]
        public void TheRulesRequestIsRefusedWithoutALicenceKey()
        {
            var refusal = Assert.Throws<InvalidOperationException>(() => LccFactoryHelper.Instance.GetNonHostContentBooking("RAIL42", "RCH", "2C", "DISPLAY_RULES"));

            Assert.Equal(ContentBrokerFactoryBase.NoLicenceKey, refusal.Message);
        }

        [Fact]
        public void TheResendAndMailLookupLogTheRefusalAndReturnNothing()
        {
            int before = HostOutput.Lines.Count;

            Assert.Null(LccFactoryHelper.Instance.PerformResendTicket("RAIL42", "agent@example.com", "RCH", "2C", string.Empty));
            Assert.Equal(string.Empty, LccFactoryHelper.Instance.GetBookingMail("RAIL42"));

            // Both get past the JWT endpoint lookup to the booking service's refusal.
            string refused = ": InvalidOperationException: " + ContentBrokerFactoryBase.NoLicenceKey;
            Assert.Equal(new[] { "trace: " + Resources.ERROR_SEND_TICKET + refused, "trace: " + Resources.AGENTALERT_NO_EMAIL + refused }, HostOutput.Lines.Skip(before));
        }
    }
}
