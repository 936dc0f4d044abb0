/*
 * Matches booking and fare-search data against the NDC carrier list from reference data, and feeds
 * the result into NdcParameters or a yes/no check. PopulateSearchFromSegments and
 * PopulateSearchFromShop change and return the parameters they receive. The two ShowMessage
 * methods log a telemetry event tagged with the browser id before printing a terminal message. The
 * carrier list is fetched again on every call, not held.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;
using ApplicationsInsightsTraceListenerWrapper = Fenvato.Smartpoint.HybridCommonModule.Wrappers.ApplicationsInsightsTraceListenerWrapper;
using TraceCustomEvent = Fenvato.Logging.TraceCustomEvent;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Extensions;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common
{
    public class NdcSegmentHelper
    {
        private readonly IPnrHelperWrapper _pnrHelperWrapper;
        private readonly IUIHelperWrapper _uiHelperWrapper;
        private readonly IReferenceDataHelperWrapper _referenceDataHelperWrapper;

        public NdcSegmentHelper(IPnrHelperWrapper pnrHelperWrapper, IReferenceDataHelperWrapper referenceDataHelperWrapper, IUIHelperWrapper uiHelperWrapper)
        {
            _pnrHelperWrapper = pnrHelperWrapper;
            _referenceDataHelperWrapper = referenceDataHelperWrapper;
            _uiHelperWrapper = uiHelperWrapper;
        }

        public BookingFile GetCurrentBookingFileInfo()
        {
            return _pnrHelperWrapper.GetCurrentBookingFile();
        }

        /// <summary>
        /// Telemetry goes out before the message, and both texts come from resource strings.
        /// </summary>
        internal void ShowMessageOnPricing()
        {
            ApplicationsInsightsTraceListenerWrapper.TraceEvent(NonLocalizableTelemetryResources.NdcPricingWithMixedSegmentsTelemetry, TraceCustomEvent.EventType.Information, NonLocalizableTelemetryResources.NdcTelemetryCategory, Settings.Default.BrowserId);
            _uiHelperWrapper.ShowMessageInTerminal(UnlocalizableResources.NdcPricingMessage);
        }

        /// <summary>
        /// Carrier codes compare by exact string equality: with the list [AA, BA] and segments on
        /// BA and LH, only the BA segment is passed on, and an empty list passes none.
        /// </summary>
        internal NdcParameters PopulateSearchFromSegments(NdcParameters ndcParameters)
        {
            var currentBookingFile = _pnrHelperWrapper.GetCurrentBookingFile();
            //Ndc Carrier list from Database 
            var ndcCarriers = _referenceDataHelperWrapper.GetNdcCarrierList();
            //Filtering Ndc Segments
            var segmentList = currentBookingFile.AirSegments.Where(o => ndcCarriers.Any(n => n == o.Carrier.Code)).ToList();
            //Populate search panel
            ndcParameters.PopulateSearchPanelCollection(segmentList);
            // The argument itself is returned, so a caller that reassigns it keeps the same
            // instance.
            return ndcParameters;
        }

        internal NdcParameters PopulateSearchFromShop(NdcParameters ndcParameters, Collection<AirAvailabilitySearch> routing)
        {
            // Empty routing leaves the parameters as they came, while a null collection makes Any
            // throw.
            if (routing.Any())
            {
                ndcParameters.PopulateSearchPanelCollection(routing.ToList());
            }
            return ndcParameters;
        }

        internal void ShowMessageOnTicketing()
        {
            ApplicationsInsightsTraceListenerWrapper.TraceEvent(NonLocalizableTelemetryResources.NdcTicketingWithMixedSegmentsTelemetry, TraceCustomEvent.EventType.Information, NonLocalizableTelemetryResources.NdcTelemetryCategory, Settings.Default.BrowserId);
            _uiHelperWrapper.ShowMessageInTerminal(UnlocalizableResources.NdcTicketingMessage);
        }

        internal bool ValidateNdcCarriers(Collection<LowCostFareResponse> lowCostFareResponse)
        {
            var ndcCarriers = _referenceDataHelperWrapper.GetNdcCarrierList();
            // An empty carrier list gives false without any response being looked at.
            if (ndcCarriers.Any())
            {
                // The first response with a segment of an NDC carrier decides the result.
                foreach (var fareResponse in lowCostFareResponse)
                {
                    var airSegments = fareResponse.AllAirSegments;
                    // Responses with null AllAirSegments are skipped: with the list [BA], a second
                    // response holding a BA segment gives true even if the first response has
                    // none.
                    if (airSegments != null && airSegments.Any(o => ndcCarriers.Any(n => n == o.Carrier.Code)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
