/*
 * Suggests rail stations for autocomplete by ranking matches in tiers: city codes, then vendor
 * station codes, then name prefixes, then name substrings. FindMatchingItems runs the ranking on a
 * task and blocks on it with WaitWithPumping before returning. GetMatchingItems keeps only
 * RailStationModel items, and each later tier skips stations already collected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.CommercialCards.Helpers;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Behaviors
{
  public class AutocompleteCustomFilteringBehavior : FilteringBehavior
      {
          public override IEnumerable<object> FindMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
          {
              var matchingItemsTask = Task<IEnumerable<object>>.Factory.StartNew(() => GetMatchingItems(searchText, items, escapedItems, textSearchPath, textSearchMode));
              // Waits for the task to complete, so the Result read below is ready and does not
              // block again.
              matchingItemsTask.WaitWithPumping();
              return matchingItemsTask.Result;
          }
    private IEnumerable<object> GetMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
    {
      List<object> results = new List<object>();

      // Sorting first means each tier adds its stations alphabetically, ignoring case.
      List<RailStationModel> railStationModels = items.OfType<RailStationModel>().OrderBy(rs => rs.Name.ToUpper()).ToList();
      if (items != null && items.Count > 0)//enabling the search for non null lists
      {
        //code for checking city and all airports for city code
        results.AddRange(railStationModels.Where(rs => (rs.IATACity != null && rs.IATACity.Code.Contains(searchText, StringComparison.InvariantCultureIgnoreCase) && rs.CityIndicator)));
        // With no VendorCode, any vendor's station code may match; otherwise only that vendor's
        // code counts, and a VendorCode missing from VendorStationCodes never matches in this tier
        // or the next two.
        railStationModels.Where(rs => !results.Contains(rs)).ToList().ForEach(rs =>
        {
          if (string.IsNullOrEmpty(rs.VendorCode) && rs.VendorStationCodes.Values.Any(v => v.Contains(searchText, StringComparison.InvariantCultureIgnoreCase)) ||
            rs.VendorCode != null && rs.VendorStationCodes.ContainsKey(rs.VendorCode) && rs.VendorStationCodes[rs.VendorCode].Contains(searchText, StringComparison.InvariantCultureIgnoreCase))
            results.Add(rs);
        });
        // Prefix tier: "par" catches "Paris Nord" here, while "Gare de Paris" is left for the
        // substring tier.
        railStationModels.Where(rs => !results.Contains(rs)).ToList().ForEach(rs =>
        {
          if (string.IsNullOrEmpty(rs.VendorCode) && rs.Name.StartsWith(searchText, StringComparison.InvariantCultureIgnoreCase) ||
            rs.VendorCode != null && rs.VendorStationCodes.ContainsKey(rs.VendorCode) && rs.Name.ToUpper().StartsWith(searchText, StringComparison.InvariantCultureIgnoreCase))
            results.Add(rs);
        });
        railStationModels.Where(rs => !results.Contains(rs)).ToList().ForEach(rs =>
        {
          if ((string.IsNullOrEmpty(rs.VendorCode) && rs.Name.Contains(searchText, StringComparison.InvariantCultureIgnoreCase)) || rs.VendorCode != null && rs.VendorStationCodes.ContainsKey(rs.VendorCode) && rs.Name.ToUpper().Contains(searchText, StringComparison.InvariantCultureIgnoreCase))
            results.Add(rs);
        });

      }
      // The list is filtered before each ForEach, so a station listed twice in items is added
      // twice; the set collapses such repeats.
      return new HashSet<object>(results);
    }
  }
}
