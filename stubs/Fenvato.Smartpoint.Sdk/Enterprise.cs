// Stand-in for the host's enterprise helpers (Fenvato.Smartpoint.Enterprise.*): tenant and
// licence checks, which give no token and no key here, the rail segment helper, the travel data
// service and the configured non-host carriers; and the host's settings and resources.
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.Enums;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent
{
    public enum eNonHostContentType
    {
        Rail,
        eNonHostLowCost,
    }
}

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    /// <summary>
    /// The tenant's non-host content activation. No tenant is activated here.
    /// </summary>
    public class TenantHelper
    {
        public static TenantHelper Instance { get; } = new TenantHelper();

        public string RetrieveNonHostContentRailActivationToken() => null;

        public bool IsNonHostContentRailAuthorized() => false;
    }

    /// <summary>
    /// The agency's licence. There is no licence key here.
    /// </summary>
    public class AuthorizationHelper
    {
        public static AuthorizationHelper Instance { get; } = new AuthorizationHelper();

        public string GetLicenseKey() => null;
    }

    /// <summary>
    /// Reads the rail booking data that the host keeps in a rail segment's free-text description:
    /// slash-separated fields, the booking reference as "CF-" followed by the reference.
    /// </summary>
    public class RailHelper
    {
        public static RailHelper Instance { get; } = new RailHelper();

        public string GetRailSegmentBookingRef(OtherSegment segment) =>
            segment?.Description?.Split('/').FirstOrDefault(f => f.StartsWith("CF-"))?.Substring(3) ?? string.Empty;

        /// <summary>
        /// The rail segments of the booking that belong to the given booking reference.
        /// </summary>
        public List<Segment> GetTurSegments(BookingFile bookingFile, string bookingReference) =>
            bookingFile?.OtherSegments.Where(s => GetRailSegmentBookingRef(s) == bookingReference).Cast<Segment>().ToList() ?? new List<Segment>();
    }

    public static class RailExtensions
    {
        public static string Capitalize(this string text) =>
            string.IsNullOrEmpty(text) ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);

        /// <summary>
        /// The segment as one line of the booking display.
        /// </summary>
        public static string ToRailString(this OtherSegment segment, BookingFile bookingFile) =>
            segment.SegmentNumber + " " + segment.Description;
    }
}

namespace Fenvato.Smartpoint.Enterprise.Handlers
{
    public interface ITraveldataService
    {
        GalileoFactory CurrentFactory { get; }
    }

    /// <summary>
    /// The travel data of the host session: its current Galileo factory.
    /// </summary>
    public class TraveldataService : ITraveldataService
    {
        public GalileoFactory CurrentFactory { get; } = new GalileoFactory();
    }
}

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Enums
{
    public enum NHCCarrierContentType
    {
        APIContentImport,
    }
}

namespace Fenvato.Smartpoint.Enterprise.LocalModels
{
    public class NonHostCarrierModel
    {
        public NHCCarrierContentType ContentTpe { get; set; }
        public string Carrier { get; set; }
        public string IataCode { get; set; }
    }
}

namespace Fenvato.Smartpoint.Enterprise.Models
{
    /// <summary>
    /// The agency's configuration of non-host carriers. None is configured here.
    /// </summary>
    public class SmartpointProConfiguration
    {
        public static SmartpointProConfiguration Instance { get; } = new SmartpointProConfiguration();

        /// <summary>
        /// The carriers configured for the booking's agency.
        /// </summary>
        public IEnumerable<NonHostCarrierModel> GetConfiguredCarriersList(BookingFile bookingFile) => new List<NonHostCarrierModel>();
    }
}

namespace Fenvato.Smartpoint.Properties
{
    /// <summary>
    /// The host's own texts.
    /// </summary>
    public class Resources
    {
        public static string PNR_MENU => "PNR";
    }

    /// <summary>
    /// The host's own settings.
    /// </summary>
    public class Settings
    {
        public static Settings Default { get; } = new Settings();

        public string Language { get; set; }
    }
}
