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

        public List<Person> Passengers { get; set; } = new List<Person>();

        public IEnumerable<Segment> Segments => AirSegments.Cast<Segment>().Concat(OtherSegments);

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

        public DateTime StartDateTime { get; set; }
    }

    public enum SegmentType
    {
        AUXILIARY_LINE,
    }

    public class OtherSegment : Segment
    {
        public string Description { get; set; }

        public SegmentType SegmentType { get; set; }

        public string VendorCode { get; set; }

        public int NumberOfPersons { get; set; }
    }

    public class OpenAirSegment : Segment
    {
    }

    public class ArrivalUnknownSegment : Segment
    {
    }

    public class TrainSegment : Segment
    {
    }

    public class HotelSegment : Segment
    {
    }

    public class CarRentalSegment : Segment
    {
    }

    public class CruiseSegment : Segment
    {
    }

    public class DueOrPaidSegment : Segment
    {
    }

    public enum PassengerType
    {
        ADT,
        CHD,
        INF,
    }

    public class Person
    {
        public PassengerType PassengerType { get; set; }

        public string SpecificPassengerTypeCode { get; set; }
    }

    public static class PassengerTypeExtensions
    {
        /// <summary>
        /// The passenger's type code: the specific code when there is one, else the type's own.
        /// </summary>
        public static string ToCode(this PassengerType type, string specificCode) =>
            string.IsNullOrEmpty(specificCode) ? type.ToString() : specificCode;
    }

    public class RailStation
    {
        public string Code { get; set; }

        public Dictionary<string, string> VendorStationCodes { get; set; } = new Dictionary<string, string>();
    }

    public class AirSegment : Segment
    {
        public Guid Id { get; set; } = Guid.NewGuid();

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
    /// The host connection's communication factory.
    /// </summary>
    public class CommunicationFactory
    {
    }

    /// <summary>
    /// The host connection's Galileo communication factory.
    /// </summary>
    public class GalileoFactory : CommunicationFactory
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

namespace Fenvato.TravelData.Helpers
{
    public class ItineraryHelper
    {
        public static ItineraryHelper Instance { get; } = new ItineraryHelper();

        /// <summary>
        /// Segment numbers in the host's entry form: 1.2.3
        /// </summary>
        public string GetSegmentsFormatFromListOfNumbers(List<int> numbers) => string.Join(".", numbers);
    }
}
