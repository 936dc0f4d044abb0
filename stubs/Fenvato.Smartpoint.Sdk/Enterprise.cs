// Stand-in for the host's enterprise helpers (Fenvato.Smartpoint.Enterprise.*): tenant and
// licence checks, which give no token and no key here, the rail segment helper, and the
// configured non-host carriers with their models.
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData;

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
    /// The XML form of the tenant's rail activation token.
    /// </summary>
    public class AuthorizationToken
    {
        public string LicenseKey { get; set; }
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

        /// <summary>
        /// Whether the supplier looks cards up by the holder's name and date of birth; every
        /// supplier does here.
        /// </summary>
        public bool IsRetrieveCardsByPassengerDetailsAllowed(string supplierCode) => true;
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

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Enums
{
    public enum NHCVendorAction
    {
        PURCHASECARDS,
        VOIDCARDS,
    }

    public enum ReferenceDataType
    {
        Class,
        Payment,
        Fulfilment,
    }
}

namespace Fenvato.Smartpoint.Enterprise.LocalModels
{
    using Fenvato.Smartpoint.Enterprise.LocalModels.Enums;

    /// <summary>
    /// A non-host carrier the agency has configured, with the card actions it allows.
    /// </summary>
    public class NonHostCarrierModel
    {
        public string Carrier { get; set; }
        public string IataCode { get; set; }
        public bool Enabled { get; set; }
        public List<NHCVendorAction> Actions { get; set; } = new List<NHCVendorAction>();

        public bool IsPurchaseCardsEnabled() => Actions.Contains(NHCVendorAction.PURCHASECARDS);

        public bool IsVoidCardsEnabled() => Actions.Contains(NHCVendorAction.VOIDCARDS);
    }

    public class BindableBaseModel
    {
    }

    /// <summary>
    /// A rail card offer as the trip-quote wishlist takes it.
    /// </summary>
    public class RailCardOptionModel
    {
        public string CardTypeText { get; set; }
        public string Action { get; set; }
        public string VendorCode { get; set; }
        public string VendorName { get; set; }
        public string FromZoneName { get; set; }
        public string ToZoneName { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public string ClassName { get; set; }
        public string ClassCode { get; set; }
        public string OperatedBy { get; set; }
        public string Equipment { get; set; }
        public string TariffCode { get; set; }
        public string PassengerTypeCode { get; set; }
        public double Discount { get; set; }
        public double Price { get; set; }
        public string Rules { get; set; }
        public string TravelerName { get; set; }
        public string CardNumber { get; set; }
        public string CurrencyCode { get; set; }
        public string ReceiptNumber { get; set; }
    }
}

namespace Fenvato.Smartpoint.Enterprise.Models
{
    using Fenvato.Smartpoint.Enterprise.LocalModels;

    /// <summary>
    /// The agency's configuration: the non-host carriers it has set up (none until the host sets them).
    /// </summary>
    public class SmartpointProConfiguration
    {
        public static SmartpointProConfiguration Instance { get; } = new SmartpointProConfiguration();

        public List<NonHostCarrierModel> ConfiguredCarriers { get; } = new List<NonHostCarrierModel>();
    }
}

namespace Fenvato.Smartpoint.Properties
{
    /// <summary>
    /// The host's own settings.
    /// </summary>
    public class Settings
    {
        public static Settings Default { get; } = new Settings();

        public string Language { get; set; }
    }
}
