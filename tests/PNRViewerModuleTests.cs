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

        [Theory]
        [InlineData("RAIL_SEGMENT_STATUS", "TICKETED", 2, "S")]
        [InlineData("PNR_RAIL_SEGMENT_ELAPSED_JOURNEY", 3, 16)]
        [InlineData("LCC_RAIL_MAIL_POPUP_QUESTION", "RAIL42")]
        [InlineData("PNR_RAIL_SEGMENT_OPERATED_BY", "EUROSTAR")]
        [InlineData("RAIL_LAST_HOLD_DATE_TOOLTIP_FORMAT", "20DEC")]
        public void EachFormattedTextShowsWhatItsCallerPasses(string key, params object[] arguments)
        {
            string text = string.Format(Resources.ResourceManager.GetString(key), arguments);

            Assert.All(arguments, argument => Assert.Contains(argument.ToString(), text));
        }

        [Fact]
        public void TheSynchroniseMessagesGoUnderTheKeysTheImportReads()
        {
            Assert.Equal(
                new[] { "IMPORTBOOKING_PROGRESS", "IMPORTBOOKING_SUCCESSFUL", "IMPORTBOOKING_UNSUCCESSFUL", "IMPORTBOOKING_WITHWARNINGS" },
                new[] { NonLocalizableResources.MESSAGEKEY_PROGRESS, NonLocalizableResources.MESSAGEKEY_SUCCESSFUL, NonLocalizableResources.MESSAGEKEY_UNSUCCESSFUL, NonLocalizableResources.MESSAGEKEY_WITHWARNINGS });
        }
    }
}
