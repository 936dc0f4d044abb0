// Stand-in for the host's travel data model (Fenvato.TravelData): the booking file and its
// segments, in the plain form the example host reads from a booking file.
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    public enum Gds
    {
        Galileo,
        GalileoRailV2,
    }

    public class BookingFile
    {
        public string RecordLocator { get; set; }

        public List<string> HeaderLines { get; set; } = new List<string>();

        public List<OtherSegment> OtherSegments { get; set; } = new List<OtherSegment>();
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

    public class RailStation
    {
        public string Code { get; set; }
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
