/*
 * Tests the NDC integration plug-in inside the started host: its loading and container
 * registrations, the booking-status extension methods, fare-quote and ticketing checks on bookings
 * that mix NDC and other segments, the carrier list read from a configured endpoint, and the
 * search parameters built from segments, fare-shop entries and a window address.
 * NdcCarrierHelper.NdcCarrierList is static shared state. Tests that set it put it back to null
 * afterwards, and a null list is filled from the host when it is next needed, as the second test
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Extensions;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.Shopping;
using Xunit;

namespace Fenvato.Smartpoint.Tests
{
    [Collection("host")]
    public class NdcIntegrationTests
    {
        private static T Resolve<T>() => SmartpointContainer.Instance.Resolve<T>();

        /// <summary>
        /// Segment n has the n-th status; HK segments are flown by BA (an NDC carrier), others by XX.
        /// </summary>
        private static BookingFile Booking(string banner, params string[] statuses) => new BookingFile
        {
            RecordLocator = "NDC123",
            HeaderLines = { "NDC123/01 LONAB " + banner },
            VendorLocators = { new VendorLocator { Vendor = new Carrier { Code = "BA" } } },
            AirSegments = statuses.Select((status, i) => new AirSegment
            {
                SegmentNumber = i + 1,
                SegmentStatusCode = status,
                Carrier = new Carrier { Code = status == "HK" ? "BA" : "XX" },
                Origin = "LHR",
                Destination = "JFK",
                DepartureDate = new DateTime(2030, 3, 1),
            }).ToList(),
        };

        /// <summary>
        /// Each string array becomes one response whose AllAirSegments carry those carriers. A null
        /// array gives a response with AllAirSegments null.
        /// </summary>
        private static Collection<LowCostFareResponse> Responses(params string[][] carriers) => new Collection<LowCostFareResponse>(carriers
            .Select(codes => new LowCostFareResponse { AllAirSegments = codes?.Select(c => new AirSegment { Carrier = new Carrier { Code = c } }).ToList() }).ToList());

        [Fact]
        public void ThePluginLoadsAndItsModuleResolvesWhatThePartAsksFor()
        {
            // Single throws unless exactly one loaded plug-in is a Plugin. The version it reports
            // must equal its assembly's file version.
            HostPlugin plugin = CoreHelper.Instance.Plugins.Single(p => p is Plugin);
            Assert.Equal(FileVersionInfo.GetVersionInfo(typeof(Plugin).Assembly.Location).FileVersion, plugin.Version);

            foreach (Type type in new[] { typeof(NdcHelper), typeof(NdcSegmentHelper), typeof(IPluginHelperWrapper), typeof(IConversionHelperWrapper), typeof(IReferenceDataHelperWrapper), typeof(IEnvHelperWrapper), typeof(IBrowserHelperWrapper) })
            {
                Assert.NotNull(SmartpointContainer.Instance.Resolve(type));
            }

            // Two resolutions return the same instance, so ButtonController is registered as one
            // shared instance.
            Assert.Same(Resolve<ButtonController>(), Resolve<ButtonController>());
        }

        [Fact]
        public void ADisplayedBookingIsClassifiedUpToItsWpfButtonAndASwitchReconnectsTheBrowser()
        {
            // With the list cleared, classifying the booking fetches it, which leaves AF, BA and
            // LH in the list even though the button step then throws.
            NdcCarrierHelper.NdcCarrierList = null;

            // The status is worked out with the host's carrier list; the toolbar button needs WPF.
            var wpf = Assert.Throws<TypeLoadException>(() => ExampleHost.ExampleHost.PnrHelperWrapper.RaiseBookingFileDisplayed(Booking("NDC BOOKING", "HK")));
            Assert.Contains("PresentationFramework", wpf.Message);
            Assert.Equal(new[] { "AF", "BA", "LH" }, NdcCarrierHelper.NdcCarrierList);

            int shown = HostOutput.Lines.Count;
            // Displaying two bookings with different locators in a row must write the browser
            // reconnect line.
            ExampleHost.ExampleHost.PnrHelperWrapper.RaiseBookingFileDisplayed(new BookingFile { RecordLocator = "AAA111" });
            ExampleHost.ExampleHost.PnrHelperWrapper.RaiseBookingFileDisplayed(new BookingFile { RecordLocator = "BBB222" });
            Assert.Contains("browser: connection updated on pnr", HostOutput.Lines.Skip(shown));
        }

        [Fact]
        public void AnNdcButtonWithoutAnEmulatedAgentShowsTheEmulationMessage()
        {
            // With no emulated agent in this host, executing the command writes the emulation
            // message as the last output line.
            new NdcCommandToolbarButtonViewModel().OpenNdcWindowCommand.Execute(null);

            Assert.Equal("message: " + Resources.NdcEmulationMessage, HostOutput.Lines.Last());
        }

        [Theory]
        [InlineData("NDC BOOKING", "HK", false, "", "", "NDC VALID")]
        [InlineData("** ndc booking **", "HK", false, "", "", "NDC VALID")]
        [InlineData("", "HK", false, "", "", "")]
        [InlineData("NDC BOOKING", "TK", false, "", "", "NDC")]
        [InlineData("NDC BOOKING", "HK", true, "", "", "NDC VALID NOSEGMENTS")]
        [InlineData("ndc booking", "HK", true, "", "", "NDC VALID")]
        [InlineData("NDC BOOKING", "HK", false, "NDC TICKET ISSUED", "", "NDC VALID TICKETED")]
        [InlineData("NDC BOOKING", "HK", false, "", "PNR CONTAINS AIR EXCHANGE TICKET DATA", "NDC VALID TICKETED")]
        [InlineData("NDC BOOKING", "HK", false, "", "PNR CONTAINS AIR EXCHANGE TICKET DATA|DO NOT ADD OR CHANGE SEGS OR GEN EXCH TKT GL", "NDC VALID")]
        public void TheBookingStatusRules(string banner, string status, bool flown, string remark, string invoiceRemarks, string holds)
        {
            // BA is the only NDC carrier here. The banner is matched regardless of case and
            // surrounding asterisks, and an empty banner passes no rule. A TK segment is NDC but
            // not valid. A flown segment adds NOSEGMENTS only with the "NDC BOOKING" banner, not
            // with "ndc booking". Either ticket remark gives TICKETED, unless the invoice remarks
            // also hold the "DO NOT ADD OR CHANGE SEGS" line.
            NdcCarrierHelper.NdcCarrierList = new List<string> { "BA" };
            BookingFile booking = Booking(banner, status);
            booking.AirSegments[0].FlightHaveBeenFlown = flown;
            booking.Remarks.Add(new Remark { Text = remark });
            // Splitting on '|' gives one invoice remark per piece, and an empty string still gives
            // one remark with empty text.
            booking.InvoiceRemarks.AddRange(invoiceRemarks.Split('|').Select(t => new Remark { Text = t }));

            var rules = new[] { ("NDC", booking.IsNdcBooking()), ("VALID", booking.IsValidNdcBooking()), ("NOSEGMENTS", booking.IsNdcBookingNoSegments()), ("TICKETED", booking.IsNdcBookingTicketed()) };

            Assert.Equal(holds, string.Join(" ", rules.Where(r => r.Item2).Select(r => r.Item1)));
            NdcCarrierHelper.NdcCarrierList = null;
        }

        [Theory]
        [InlineData("FQS1-2", true)]
        [InlineData("FQS1.2", true)]
        [InlineData("FQS3", true)]
        [InlineData("FQ", false)]
        [InlineData("FQS9-10", false)]
        [InlineData("FQS1.2.10", false)]
        [InlineData("FQS2-1", true)]
        [InlineData("FQS9-11", false)]
        [InlineData("FQS4.11", false)]
        public void AFareQuoteOnAMixedBookingPassesOnlyForSegmentsOfOneKind(string entry, bool passes)
        {
            NdcCarrierHelper.NdcCarrierList = new List<string> { "BA" };
            // Ten segments: 3 and 10 are TK, flown by XX, and the rest are HK, flown by BA. 1-2,
            // 1.2, 3 and the reversed 2-1 each name segments of one kind. 9-10 and 1.2.10 mix the
            // two kinds, 9-11 and 4.11 name segment 11, which does not exist, and bare FQ covers
            // the whole mixed booking.
            BookingFile booking = Booking("NDC BOOKING", "HK", "HK", "TK", "HK", "HK", "HK", "HK", "HK", "HK", "TK");

            Assert.True(booking.IsNdcBookingWithMixedSegments());
            Assert.Equal(passes, booking.IsNdcFareQuoteWithoutMixedSegments(Gds.Galileo, entry));
            NdcCarrierHelper.NdcCarrierList = null;
        }

        [Theory]
        [InlineData("TKP", true, true)]
        [InlineData("TKPF1", true, true)]
        [InlineData("TKP1", true, false)]
        [InlineData("TKP", false, false)]
        public void TicketingAMixedBookingIsStoppedUnlessTheEntryNamesAFare(string entry, bool mixed, bool stopped)
        {
            NdcCarrierHelper.NdcCarrierList = new List<string> { "BA" };

            // On a mixed booking TKP and TKPF1 are stopped and TKP1 is not. A booking without a TK
            // segment is not stopped for TKP.
            Assert.Equal(stopped, Booking("NDC BOOKING", "HK", mixed ? "TK" : "HK").IsNdcTicketingWithMixedSegments(entry));
            NdcCarrierHelper.NdcCarrierList = null;
        }

        [Theory]
        [InlineData("[{\"Code\":\"BA\"},{\"Code\":\"AF\"}]", "BA AF")]
        [InlineData("", "")]
        [InlineData("BA,AF", "")]
        public void TheCarrierListIsReadThroughTheWrapperFromTheEndpoint(string content, string carriers)
        {
            // The endpoint setting is pointed at a temporary file through a file URI. The finally
            // block restores the setting, clears the list and deletes the file even when an
            // assertion fails.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, content);
            object endpoint = Settings.Default["NdcCarrierUrlEndpoint"];
            Settings.Default["NdcCarrierUrlEndpoint"] = new Uri(file).AbsoluteUri;
            try
            {
                // A JSON array of objects with Code gives the carriers in order. Empty content or
                // plain text such as "BA,AF" gives an empty list instead of an exception.
                Assert.Equal(carriers, string.Join(" ", Resolve<IReferenceDataHelperWrapper>().GetNdcCarrierList()));

                // An empty list counts every carrier of a booking as NDC, and none of a shopping response.
                NdcCarrierHelper.NdcCarrierList = null;
                Assert.Equal(carriers.Length == 0, NdcCarrierHelper.AnyNdcCarrier(new List<string> { "XX" }));
                Assert.Equal(carriers.Length > 0, Resolve<NdcSegmentHelper>().ValidateNdcCarriers(Responses(new[] { "XX", "AF" })));
            }
            finally
            {
                Settings.Default["NdcCarrierUrlEndpoint"] = endpoint;
                NdcCarrierHelper.NdcCarrierList = null;
                File.Delete(file);
            }
        }

        [Fact]
        public void AShoppingResponseIsNdcWhenAnyOfItsSegmentsHaveAListedCarrier()
        {
            NdcSegmentHelper helper = Resolve<NdcSegmentHelper>();

            // A response whose AllAirSegments is null is passed over. With the list null at the
            // start, LH is found in the list fetched from the host.
            Assert.True(helper.ValidateNdcCarriers(Responses(null, new[] { "XX", "LH" })));
            Assert.True(helper.ValidateNdcCarriers(Responses(new[] { "XX" }, new[] { "LH" })));
            Assert.False(helper.ValidateNdcCarriers(Responses(new[] { "XX" })));
            Assert.True(NdcCarrierHelper.AnyNdcCarrier(new List<string> { "XX", "LH" }));
            Assert.False(NdcCarrierHelper.AnyNdcCarrier(new List<string> { "XX" }));
            NdcCarrierHelper.NdcCarrierList = null;
        }

        [Fact]
        public void TheSearchLegsComeFromTheNdcSegmentsOrFromAFareShopEntry()
        {
            NdcSegmentHelper helper = Resolve<NdcSegmentHelper>();
            ExampleHost.ExampleHost.BookingFileService.CurrentBookingFile = Booking("NDC BOOKING", "HK", "TK");

            // Of the HK (BA) and TK (XX) segments, only the HK one becomes a leg, serialised as
            // JSON with its date written as yyyy-MM-dd.
            NdcParameters parameters = helper.PopulateSearchFromSegments(new NdcParameters());
            Assert.Equal("{\"OnDs\":[{\"Origin\":\"LHR\",\"Destination\":\"JFK\",\"DepartureDate\":\"2030-03-01\"}]}", parameters.GetSearchPanelInfo());

            // The flag is cleared in finally so later tests see it off; the same resolved wrapper
            // is assumed, since the flag is set and cleared through separate resolutions.
            Resolve<UIHelperWrapper>().FareShop = true;
            try
            {
                // An entry that converts to no routing leaves the legs as they were.
                helper.PopulateSearchFromShop(parameters, Resolve<IConversionHelperWrapper>().GetRoutingObject("FS?"));
                Assert.Equal("LHR", parameters.SearchPanelCollection.OnDs.Single().Origin);

                helper.PopulateSearchFromShop(parameters, Resolve<IConversionHelperWrapper>().GetRoutingObject("FSLONPAR01APR"));
                DateTime april = new DateTime(DateTime.Today.Year, 4, 1);
                // "01APR" has no year, so the expected date is this year's 1 April if it is today
                // or later, and next year's otherwise. For example, on 2 May the expected date is
                // 1 April of the following year.
                string day = (april < DateTime.Today ? april.AddYears(1) : april).ToString("yyyy-MM-dd");
                Assert.Equal("LON PAR " + day, string.Join(" ", parameters.SearchPanelCollection.OnDs.Select(o => o.Origin + " " + o.Destination + " " + o.DepartureDate)));
            }
            finally
            {
                Resolve<UIHelperWrapper>().FareShop = false;
            }
        }

        [Fact]
        public void TheParametersAreReadBackFromTheWindowAddress()
        {
            // The lowercase keys pcc and fullScreen still fill Pcc and FullScreen. The value "x"
            // is not valid search data, so SearchPanelCollection stays null.
            var parameters = new NdcParameters("http://localhost/ndc/shop?pcc=1AB2&RouteOption=shop&fullScreen=true&SearchPanelCollection=x");

            Assert.Equal("1AB2", parameters.Pcc);
            Assert.Equal("shop", parameters.RouteOption);
            Assert.True(parameters.FullScreen);
            Assert.Null(parameters.SearchPanelCollection);
        }
    }
}
