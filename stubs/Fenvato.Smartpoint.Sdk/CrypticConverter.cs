// Stand-in for the host's cryptic converter (Fenvato.CrypticConverter), which turns a terminal
// entry into a search. It parses nothing here: it answers an entry with the search the host has
// set for it, and any other entry with none.
using System.Collections.Generic;
using Fenvato.TravelData;
using Fenvato.TravelData.Shopping;

namespace Fenvato.CrypticConverter
{
    public abstract class ConversionFactory
    {
        /// <summary>
        /// Host side: the search each entry converts to.
        /// </summary>
        public static Dictionary<string, LowFareSearch> LowFareSearches { get; } = new Dictionary<string, LowFareSearch>();

        public LowFareSearch GetLowFareSearch(string command, BookingFile bookingFile, out List<string> errors)
        {
            errors = new List<string>();
            return LowFareSearches.TryGetValue(command, out LowFareSearch search) ? search : null;
        }
    }

    public class GalileoFactory : ConversionFactory
    {
    }
}
