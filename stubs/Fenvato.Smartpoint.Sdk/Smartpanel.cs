// Stand-in for the host's Smartpanel rail models (Fenvato.Smartpanel.Models.Rail): a rail station
// as a vendor knows it.
using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Models.Rail
{
    public class RailStationModel : RailStation
    {
        public RailStationModel(RailStation station, string vendorCode)
        {
            Code = station.Code;
            VendorCode = vendorCode;
        }

        public string Name { get; set; }
        public string StationCode { get; set; }
        public string VendorCode { get; set; }
        public IATACity IATACity { get; set; }
        public bool CityIndicator { get; set; }
        public Dictionary<string, string> VendorStationCodes { get; set; } = new Dictionary<string, string>();
    }

    public class IATACity
    {
        public string Code { get; set; }
    }
}
