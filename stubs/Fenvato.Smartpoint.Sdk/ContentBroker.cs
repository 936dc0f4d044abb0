// Stand-in for the host SDK's content-broker client (Fenvato.TravelData.ContentBroker): the
// factories stand in for the remote booking service and refuse any request without a licence key.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Enums;
using Fenvato.TravelData.ContentBroker.Interfaces;
using Fenvato.TravelData.Factory;

namespace Fenvato.TravelData.ContentBroker.Enums
{
    public enum HttpVerb
    {
        GET,
        POST,
    }

    public enum MessageType
    {
        INFORMATION,
        ERROR,
        WARNING,
    }
}

namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    public interface IBaseFactory
    {
        T GetDataFromService<T>(string licenseKey, object request, string service, ref List<string> errors, string method = "", HttpVerb verb = HttpVerb.POST);
    }
}

namespace Fenvato.TravelData.ContentBroker.Factory
{
    /// <summary>
    /// The remote booking service is not here: a request without a licence key is refused with
    /// an error, and any other finds no service.
    /// </summary>
    public abstract class ContentBrokerFactoryBase : IBaseFactory
    {
        public const string NoLicenceKey = "Request refused: no licence key.";
        public const string NoService = "The booking service cannot be reached.";

        public T GetDataFromService<T>(string licenseKey, object request, string service, ref List<string> errors, string method = "", HttpVerb verb = HttpVerb.POST)
        {
            errors ??= new List<string>();
            errors.Add(string.IsNullOrEmpty(licenseKey) ? NoLicenceKey : NoService);
            return default;
        }
    }

    public class RefundFactory : ContentBrokerFactoryBase
    {
    }

    public class ImportBookingFactory : ContentBrokerFactoryBase
    {
    }

    public class CommercialCardsFactory : ContentBrokerFactoryBase
    {
        /// <summary>
        /// The rail reference-data service is not here either: the request finds no service.
        /// </summary>
        public XElement GetDataFromRestService<TReq>(TReq request, string service, ref List<string> errors, string method)
        {
            errors ??= new List<string>();
            errors.Add(NoService);
            return null;
        }
    }
}

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public static class ShoppingHelper
    {
        /// <summary>
        /// Refreshes TokenInfo from the shared-services session, which is not here: the tokens
        /// stay as they are.
        /// </summary>
        public static void RefreshTokenInfo(GalileoFactory factory, bool force)
        {
        }
    }

    /// <summary>
    /// The rail stations the host knows, looked up by their code.
    /// </summary>
    public class RailStationsHelper
    {
        public static RailStationsHelper Instance { get; } = new RailStationsHelper();

        /// <summary>
        /// Host side: the known stations (none until the host adds some).
        /// </summary>
        public List<RailStation> Stations { get; } = new List<RailStation>();

        public List<RailStation> GetStationsByUCode(string code, string vendorCode) => Stations.Where(s => s.Code == code).ToList();
    }
}

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class PenaltyFee
    {
        public double Amount { get; set; }
        public string Code { get; set; }
        public string Currency { get; set; }
    }

    public class CancelRefundResult
    {
        public string Status { get; set; }

        /// <summary>
        /// A status that is neither Failed nor Error.
        /// </summary>
        public bool Succeeded => !string.IsNullOrEmpty(Status)
            && !Status.Equals("Failed", System.StringComparison.OrdinalIgnoreCase)
            && !Status.Equals("Error", System.StringComparison.OrdinalIgnoreCase);

        public List<string> ErrorMessagesList { get; set; } = new List<string>();
        public List<string> WarningMessageList { get; set; } = new List<string>();
        public IEnumerable<string> VendorRemarksList { get; set; } = new List<string>();
        public string RefundText { get; set; }
        public double ForfeitAmount { get; set; }
        public string ForfeitAmountCurrency { get; set; }
        public double RefundAmount { get; set; }
        public string RefundAmountCurrency { get; set; }
        public double RefundFee { get; set; }
        public string RefundFeeCurrency { get; set; }
        public double RetainAmount { get; set; }
        public string RetainAmountCurrency { get; set; }
        public bool RefundAmountReceived { get; set; }
        public List<PenaltyFee> FeeInfoCollection { get; set; } = new List<PenaltyFee>();
        public string RefundDate { get; set; }
        public string RefundTime { get; set; }
        public string CardNumber { get; set; }
        public string CardHolder { get; set; }
    }
}

namespace Fenvato.TravelData.Factory
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
    using Fenvato.TravelData.ContentBroker.Factory;

    /// <summary>
    /// The content broker client that takes the tenant's rail token. Like the other factories it
    /// refuses a request without a licence key; having no error list to add to, it throws the
    /// refusal.
    /// </summary>
    public class ContentBrokerFactory : ContentBrokerFactoryBase
    {
        public ContentBrokerFactory(string token)
        {
        }

        public XElement RetrieveNonHostContentBooking(string providerLocator, XElement tokenArray, string carrier, eNonHostContentType contentType) =>
            Request<XElement>(tokenArray, "RetrieveNonHostContentBooking");

        public string ResendTicket(string bookingReference, string mail, string provider, string carrier, string vendorShortName, string jwt) =>
            Request<string>(bookingReference, "ResendTicket");

        public string GetReportingServiceByProviderLocator(string jwt, string providerLocator) =>
            Request<string>(providerLocator, "ReportingByProviderLocator");

        public string GetReportingWithProviderCode(string url, string jwt, string bookingReference, string providerReference) =>
            Request<string>(bookingReference, url);

        private T Request<T>(object request, string service)
        {
            List<string> errors = null;
            T data = GetDataFromService<T>(AuthorizationHelper.Instance.GetLicenseKey(), request, service, ref errors);
            if (errors.Any())
            {
                throw new InvalidOperationException(string.Join(" ", errors));
            }

            return data;
        }
    }
}

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    using System.Linq;

    /// <summary>
    /// The vendors' reference data, which is not here: no short name.
    /// </summary>
    public class VendorHelper
    {
        public static VendorHelper Instance { get; } = new VendorHelper();

        public string GetVendorShortNameFromCarrierCode(string carrierCode) => string.Empty;
    }

    /// <summary>
    /// The rail stations' reference data, which is not here: no station is found.
    /// </summary>
}

namespace Fenvato.TravelData.ContentBroker.Helpers.TokenJWT
{
    /// <summary>
    /// The JWT token service, which is not here: it gives no token.
    /// </summary>
    public static class TokenHelper
    {
        public static string GenerateToken(string endpoint) => null;
    }
}

namespace Fenvato.TravelData.ContentBroker.Helpers.Serialization
{
    public class JsonValidatorService
    {
        public T GetValidatedObjectByJson<T>(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
    }
}

namespace Fenvato.TravelData.ContentBroker.Models.Rail.Response
{
    public class BaseResponse
    {
        public List<string> Errors { get; set; } = new List<string>();
    }
}

namespace Fenvato.TravelData.ContentBroker.Extensions
{
    public static class OtherSegmentExtensions
    {
        /// <summary>
        /// The segment in the form the booking assistant takes.
        /// </summary>
        public static AirSegment ToAirSegment(this OtherSegment segment, BookingFile bookingFile) =>
            new AirSegment { SegmentNumber = segment.SegmentNumber, SegmentStatusCode = segment.SegmentStatusCode, StartDateTime = segment.StartDateTime };
    }
}
