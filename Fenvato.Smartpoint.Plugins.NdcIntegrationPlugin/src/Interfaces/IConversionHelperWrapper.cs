/*
 * Turns a command string into a collection of air availability searches.
 */
using System.Collections.ObjectModel;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces
{
  public interface IConversionHelperWrapper
  {
    Collection<AirAvailabilitySearch> GetRoutingObject(string command);
  }
}
