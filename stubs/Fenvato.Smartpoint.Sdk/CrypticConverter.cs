// Stand-in for the host's cryptic converter (Fenvato.CrypticConverter), which turns a terminal
// entry into a search. It reads a low-fare shop entry's legs: "FS", then for each leg the origin,
// the destination and the day (FSLONPAR01APR), the day's next date from today.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.Shopping;

namespace Fenvato.CrypticConverter
{
    public abstract class ConversionFactory
    {
        public LowFareSearch GetLowFareSearch(string command, BookingFile bookingFile, out List<string> errors)
        {
            errors = new List<string>();
            MatchCollection legs = Regex.Matches(command ?? string.Empty, @"\G(?:FS)?([A-Z]{3})([A-Z]{3})(\d{2}[A-Z]{3})");
            if (legs.Count == 0)
            {
                errors.Add("Not a low fare shop entry: " + command);
                return null;
            }

            var search = new LowFareSearch();
            foreach (Match leg in legs.Cast<Match>())
            {
                DateTime day = DateTime.ParseExact(leg.Groups[3].Value, "ddMMM", CultureInfo.InvariantCulture);
                search.Routing.Add(new AirAvailabilitySearch
                {
                    Origin = leg.Groups[1].Value,
                    Destination = leg.Groups[2].Value,
                    DepartureDate = day < DateTime.Today ? day.AddYears(1) : day,
                });
            }

            return search;
        }
    }

    public class GalileoFactory : ConversionFactory
    {
    }
}
