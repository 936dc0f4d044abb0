// Stand-in for the host's enterprise helpers (Fenvato.Smartpoint.Enterprise.*): tenant and
// licence checks, which give no token and no key here, the rail segment helper, the travel data
// service and the configured non-host carriers with their models; and the host's settings and
// resources.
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
    /// The fields are vendor/class/leg/departure/departure time/destination/destination
    /// time/destination date (yyyy-MM-dd), then CF-reference, TI-ticket image and a final CX
    /// (cancelled) or CN (pending). What the host keeps elsewhere in the booking (names, prices,
    /// fulfilment, hold dates) is not here: those getters give nothing, and the vendor rules are off.
    /// </summary>
    public class RailHelper
    {
        public static RailHelper Instance { get; } = new RailHelper();

        public string GetRailSegmentBookingRef(OtherSegment segment) =>
            segment?.Description?.Split('/').FirstOrDefault(f => f.StartsWith("CF-"))?.Substring(3) ?? string.Empty;

        public string GetRailSegmentTicketImage(OtherSegment segment) =>
            segment?.Description?.Split('/').FirstOrDefault(f => f.StartsWith("TI-"))?.Substring(3) ?? string.Empty;

        public string GetRailSegmentBookingLocator() => string.Empty;

        public string GetRailSegmentCabinClassCode(OtherSegment segment) => Field(segment, 1);

        public string GetRailSegmentDeparture(OtherSegment segment) => Field(segment, 3);

        public string GetRailSegmentDepartureTime(OtherSegment segment) => Field(segment, 4);

        public string GetRailSegmentDestination(OtherSegment segment) => Field(segment, 5);

        public string GetRailSegmentDestinationTime(OtherSegment segment) => Field(segment, 6);

        public string GetRailSegmentDestinationDate(OtherSegment segment) => Field(segment, 7);

        public DateTime GetRailSegmentDepartureDateTime(OtherSegment segment) =>
            segment.StartDateTime.Date + Time(GetRailSegmentDepartureTime(segment));

        public DateTime GetRailSegmentArrivalDateTime(OtherSegment segment) =>
            (DateTime.TryParse(GetRailSegmentDestinationDate(segment), out DateTime date) ? date : segment.StartDateTime.Date)
            + Time(GetRailSegmentDestinationTime(segment));

        public string GetRailVendorCode(BookingFile bookingFile, OtherSegment segment) => Field(segment, 0);

        public string GetRealVendorCode(string vendorCode) => vendorCode;

        public string GetDepartureRailStationCode(BookingFile bookingFile, OtherSegment segment) => GetRailSegmentDeparture(segment);

        public string GetArrivalRailStationCode(BookingFile bookingFile, OtherSegment segment) => GetRailSegmentDestination(segment);

        public string GetRailVendorName(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public string GetTrainNumber(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public string GetOperatedBy(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public string GetRailProvider(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public string GetRailCurrencyCode(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public string GetRailFulfillmentType(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public string GetRailPaymentType(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public string GetRailSupportedFulfillmentType(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public string GetRailLastHoldDate(BookingFile bookingFile, OtherSegment segment) => string.Empty;

        public double GetRailTotalAmount(BookingFile bookingFile, OtherSegment segment) => 0;

        public double GetRailTotalAmount(BookingFile bookingFile, List<OtherSegment> segments) => 0;

        public bool IsLocatorRefunded(string bookingReference, BookingFile bookingFile) => false;

        public bool IsSegmentQuotedOrOnHold(BookingFile bookingFile, OtherSegment segment, string bookingReference) => false;

        public bool IsSegmentStored(BookingFile bookingFile, OtherSegment segment, string bookingReference) => false;

        public bool IsModifiableSegment(BookingFile bookingFile, OtherSegment segment, string bookingReference) => false;

        public bool IsSplitEnabled(string vendor) => false;

        public bool IsVoidEnabled(string vendor, string bookingReference, OtherSegment segment) => false;

        public bool IsCarrierModifyEnabled(string vendor) => false;

        public bool IsRefundEnabled(string vendor, string bookingReference) => false;

        public bool IsEmailAddressModifiable(string vendor) => false;

        /// <summary>
        /// The rail segments of the booking.
        /// </summary>
        public List<Segment> GetRailSegments(BookingFile bookingFile) =>
            bookingFile.OtherSegments.Where(Extensions.RailSegmentExtensions.IsRailSegment).Cast<Segment>().ToList();

        private static string Field(OtherSegment segment, int index) =>
            segment?.Description?.Split('/').ElementAtOrDefault(index) ?? string.Empty;

        private static TimeSpan Time(string hhmm) =>
            int.TryParse(hhmm, out int time) ? new TimeSpan(time / 100, time % 100, 0) : TimeSpan.Zero;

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
        public NHCCarrierContentType ContentTpe { get; set; }
        public string Carrier { get; set; }
        public string IataCode { get; set; }
        public bool CarrierHoldType { get; set; }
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

namespace Fenvato.Smartpoint.Enterprise.Extensions
{
    using Fenvato.Smartpoint.Enterprise.Helpers;

    public static class RailSegmentExtensions
    {
        /// <summary>
        /// A segment whose description holds the rail fields that RailHelper reads.
        /// </summary>
        public static bool IsRailSegment(this OtherSegment segment) =>
            segment?.Description?.Split('/').Length > 7;

        /// <summary>
        /// The longest "departure -- destination" text among the booking's rail segments.
        /// </summary>
        public static int GetMaxLengthOfRailOriginDestinationInPNR(this BookingFile bookingFile) =>
            bookingFile.OtherSegments.Where(IsRailSegment)
                .Select(s => (RailHelper.Instance.GetRailSegmentDeparture(s) + " -- " + RailHelper.Instance.GetRailSegmentDestination(s)).Length)
                .DefaultIfEmpty(0).Max();
    }
}

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    /// <summary>
    /// Builds the booking assistant's start parameters from the host's booking data, which is not
    /// here: the dictionary starts empty.
    /// </summary>
    public class BookingAssistantHelper
    {
        public Dictionary<string, object> GetBookingAssistantParameters(string contentType, string vendor, string provider, Fenvato.TravelData.Factory.CommunicationFactory factory, string operation, string action) =>
            new Dictionary<string, object>();

        public Dictionary<string, object> GetBookingAssistantParameters(string contentType, BookingFile bookingFile, OtherSegment segment, Fenvato.TravelData.Factory.CommunicationFactory factory, string operation, string action) =>
            new Dictionary<string, object>();
    }
}

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum OperationType
    {
        Modify,
    }

    public enum ModifyAction
    {
        ModifyBookingDetails,
    }

    public enum InfantSeatingType
    {
        WithSeat,
        WithoutSeat,
        NoSeatRequired,
    }

    public static class EnumHelper
    {
        /// <summary>
        /// INS is an infant with a seat, INF an infant on a lap; any other code needs no seat rule.
        /// </summary>
        public static InfantSeatingType ConvertToInfantSeatingType(string code) =>
            code == "INS" ? InfantSeatingType.WithSeat : code == "INF" ? InfantSeatingType.WithoutSeat : InfantSeatingType.NoSeatRequired;
    }
}

namespace Fenvato.Smartpoint.Enterprise.Models
{
    using System.Windows.Media;
    using Fenvato.Smartpoint.Enterprise.Utilities.Enums;

    public class SegmentAdditionalInfo
    {
        public Guid SegmentId { get; set; }
        public string OriginSupplierCode { get; set; }
        public string DestinationSupplierCode { get; set; }
    }

    public class ModifyOperationModel
    {
        public string BookingReference { get; set; }
        public OperationType Type { get; set; }
        public List<ModifyOperationDetailModel> OperationDetails { get; set; } = new List<ModifyOperationDetailModel>();
    }

    public class ModifyOperationDetailModel
    {
        public ModifyAction Action { get; set; }
    }

    /// <summary>
    /// The host's configuration: the non-host carriers it is set up for and the LCC line colours.
    /// None is configured here.
    /// </summary>
    public class SmartpointProConfiguration
    {
        public static SmartpointProConfiguration Instance { get; } = new SmartpointProConfiguration();

        public static SolidColorBrush LCC_BLUE_COLOR => Brushes.Blue;
        public static SolidColorBrush LCC_BLACK_COLOR => Brushes.Black;
        public static SolidColorBrush LCC_ORANGE_COLOR => Brushes.Orange;
        public static SolidColorBrush LCC_GREEN_COLOR => Brushes.Green;

        public List<NonHostCarrierModel> ConfiguredCarriers { get; set; } = new List<NonHostCarrierModel>();

        /// <summary>
        /// The carriers configured for the booking's agency.
        /// </summary>
        public IEnumerable<NonHostCarrierModel> GetConfiguredCarriersList(BookingFile bookingFile) => ConfiguredCarriers;
    }
}

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Response
{
    public class DomainReportingResponse
    {
        public List<DomainBooking> DomainBooking { get; set; } = new List<DomainBooking>();
    }

    public class DomainBooking
    {
        public ReportingBooking ReportingBooking { get; set; }
    }

    public class ReportingBooking
    {
        public List<ReportingBookingSegment> BookingSegments { get; set; } = new List<ReportingBookingSegment>();
    }

    public class ReportingBookingSegment
    {
        public string TicketLink { get; set; }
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
