/*
 * Turns the last terminal command into availability routing for the NDC search. Only in fare shop
 * mode does it parse the command with the Galileo conversion factory against the current booking
 * file.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Autofac;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Wrappers
{
    public class ConversionHelperWrapper : IConversionHelperWrapper
    {
        private readonly IPnrHelperWrapper _pnrHelperWrapper;

        public ConversionHelperWrapper(IPnrHelperWrapper pnrHelperWrapper)
        {
            _pnrHelperWrapper = pnrHelperWrapper;
        }

        public Collection<AirAvailabilitySearch> GetRoutingObject(string command)
        {
            var routing = new Collection<AirAvailabilitySearch>();

            ConversionFactory conversionFactory = new GalileoFactory();

            // Outside fare shop mode, or when parsing gives null or no routing, the caller gets an
            // empty collection rather than null.
            if (Container.SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().IsFareShop())
            {
                var lowFareSearch = conversionFactory.GetLowFareSearch(command, _pnrHelperWrapper.GetCurrentBookingFile(), out _);
                if (lowFareSearch != null && lowFareSearch.Routing.Any())
                {
                    routing = lowFareSearch.Routing;
                }
            }

            return routing;
        }
    }
}
