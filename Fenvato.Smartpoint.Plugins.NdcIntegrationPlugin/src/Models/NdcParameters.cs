using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Script.Serialization;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models
{
    /// <summary>
    /// What the NDC window is opened with: the agent's context, the route, and the legs that
    /// pre-fill its search panel. The host builds the window's address from them.
    /// </summary>
    public class NdcParameters : BrowserParameters
    {
        public NdcParameters()
        {
        }

        /// <summary>
        /// Reads the parameters back from the query of the window's address; a name matches a
        /// property whatever its case. The search panel is not in the address.
        /// </summary>
        public NdcParameters(string address)
        {
            var query = HttpUtility.ParseQueryString(new Uri(address).Query);
            foreach (PropertyInfo property in GetType().GetProperties().Where(p => query[p.Name] != null && typeof(IConvertible).IsAssignableFrom(p.PropertyType)))
            {
                property.SetValue(this, Convert.ChangeType(query[property.Name], property.PropertyType, CultureInfo.InvariantCulture));
            }
        }

        public string Pcc { get; set; }

        public string Gds { get; set; }

        public string SpVersion { get; set; }

        public string SearchSource { get; set; }

        public string WorkflowId { get; set; }

        public bool FullScreen { get; set; }

        public string RouteOption { get; set; }

        public string Gtid { get; set; }

        public string Pnr { get; set; }

        public string DesktopSessionId { get; set; }

        public string AgencyCountry { get; set; }

        public string AgencyCity { get; set; }

        public string AgencyState { get; set; }

        public string AgentSignOn { get; set; }

        public string CurrentWorkArea { get; set; }

        public string PluginVersion { get; set; }

        public bool CloseNDCWindow { get; set; }

        /// <summary>
        /// The legs that pre-fill the search panel; null when there are none to send.
        /// </summary>
        public SearchPanelCollection SearchPanelCollection { get; set; }

        public void ClearSearchPanelInfo() => SearchPanelCollection = null;

        public void PopulateSearchPanelCollection(List<AirSegment> airSegments) =>
            SearchPanelCollection = new SearchPanelCollection { OnDs = airSegments.Select(s => new OnD(s.Origin, s.Destination, s.DepartureDate)).ToList() };

        public void PopulateSearchPanelCollection(List<AirAvailabilitySearch> routing) =>
            SearchPanelCollection = new SearchPanelCollection { OnDs = routing.Select(r => new OnD(r.Origin, r.Destination, r.DepartureDate)).ToList() };

        /// <summary>
        /// The search panel as the JSON that window.populateSearchPanel takes.
        /// </summary>
        public string GetSearchPanelInfo() => new JavaScriptSerializer().Serialize(SearchPanelCollection);
    }

    public class SearchPanelCollection
    {
        public List<OnD> OnDs { get; set; }
    }

    /// <summary>
    /// One leg of the search: origin, destination and departure date (yyyy-MM-dd).
    /// </summary>
    public class OnD
    {
        public OnD(string origin, string destination, DateTime departureDate)
        {
            Origin = origin;
            Destination = destination;
            DepartureDate = departureDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public string Origin { get; set; }

        public string Destination { get; set; }

        public string DepartureDate { get; set; }
    }
}
