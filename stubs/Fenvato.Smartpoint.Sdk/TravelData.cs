// Stand-in for the host's travel data model (Fenvato.TravelData): the booking file and its
// segments, in the plain form the example host reads from a booking file, and the search models.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    public enum Gds
    {
        Galileo,
        GalileoRailV2,
    }

    public enum SegmentStatusCode
    {
        HK,
    }

    public class BookingFile
    {
        public string RecordLocator { get; set; }

        public List<string> HeaderLines { get; set; } = new List<string>();

        public List<OtherSegment> OtherSegments { get; set; } = new List<OtherSegment>();

        public bool BookingFileContainsNoData { get; set; }

        public List<AirSegment> AirSegments { get; set; } = new List<AirSegment>();

        public List<VendorLocator> VendorLocators { get; set; } = new List<VendorLocator>();

        public bool IsVendorLocatorDataExists => VendorLocators.Any();

        public List<Remark> Remarks { get; set; } = new List<Remark>();

        public List<Remark> InvoiceRemarks { get; set; } = new List<Remark>();
    }

    public class Segment
    {
        public int SegmentNumber { get; set; }

        public string SegmentStatusCode { get; set; }
    }

    public class OtherSegment : Segment
    {
        public string Description { get; set; }
    }

    public class AirSegment : Segment
    {
        public Carrier Carrier { get; set; }

        public bool FlightHaveBeenFlown { get; set; }

        public string Origin { get; set; }

        public string Destination { get; set; }

        public DateTime DepartureDate { get; set; }
    }

    public class Carrier
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// The booking's reference at a vendor (for an NDC booking, the airline).
    /// </summary>
    public class VendorLocator
    {
        public Carrier Vendor { get; set; }
    }

    public class Remark
    {
        public string Text { get; set; }
    }
}

namespace Fenvato.TravelData.Search
{
    public class AirAvailabilitySearch
    {
        public string Origin { get; set; }

        public string Destination { get; set; }

        public DateTime DepartureDate { get; set; }
    }

    public class LowCostFareResponse
    {
        public List<AirSegment> AllAirSegments { get; set; } = new List<AirSegment>();
    }
}

namespace Fenvato.TravelData.Shopping
{
    using Fenvato.TravelData.Search;

    /// <summary>
    /// A low-fare search: its legs.
    /// </summary>
    public class LowFareSearch
    {
        public Collection<AirAvailabilitySearch> Routing { get; set; } = new Collection<AirAvailabilitySearch>();
    }
}

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// The host connection's Galileo communication factory.
    /// </summary>
    public class GalileoFactory
    {
    }
}

namespace Fenvato.TravelData.SharedServices
{
    /// <summary>
    /// The shared-services session tokens of the current host session.
    /// </summary>
    public class TokenInfo
    {
        public static TokenInfo Instance { get; } = new TokenInfo();

        public string SessionToken { get; set; }

        public string SecurityContextToken { get; set; }
    }
}
