// Stand-in for the host's commercial-card models (Fenvato.Smartpoint.Enterprise.LocalModels.
// CommercialCardsModels): the card catalogue, the requests and responses of the commercial-cards
// service, and the back-office card record. Plain properties.
using System.Collections.Generic;
using System.Xml;
using Fenvato.Smartpoint.Enterprise.LocalModels.Enums;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels
{
    public class CommercialCardsResponseModel
    {
        public List<VendorCodes> DiscountCardsPerVendor { get; set; } = new List<VendorCodes>();
        public List<CardTypesModel> CardTypes { get; set; } = new List<CardTypesModel>();
    }

    public class CardTypesModel
    {
    }

    public class VendorCodes
    {
        public VendorDiscountCards VendorDiscountCards { get; set; } = new VendorDiscountCards();
    }

    public class VendorDiscountCards
    {
        public List<DiscountCard> DiscountCard { get; set; } = new List<DiscountCard>();
        public List<CorporateCard> CorporateCard { get; set; } = new List<CorporateCard>();
    }

    public class DiscountCard
    {
        public string DiscountCode { get; set; }
        public string DiscountName { get; set; }
        public bool? IsEligible { get; set; }
        public string DiscountFamily { get; set; }
        public string IssuerCode { get; set; }
        public bool EligibleForPurchasingCard { get; set; }
        public string CardType { get; set; }
        public List<string> PtcAllowed { get; set; } = new List<string>();
        public string ValidityStarts { get; set; }
        public List<string> OriginAllowed { get; set; } = new List<string>();
        public List<string> DestinationAllowed { get; set; } = new List<string>();
    }

    public class CorporateCard
    {
        public string DiscountCode { get; set; }
        public string DiscountName { get; set; }
        public bool? IsEligible { get; set; }
        public string DiscountFamily { get; set; }
        public string IssuerCode { get; set; }
        public bool EligibleForPurchasingCard { get; set; }
    }

    /// <summary>
    /// The back-office record of a bought card, written as XML.
    /// </summary>
    public class RailCommercialCard
    {
        public string NameOnCard { get; set; }
        public string FirstNameOnCard { get; set; }
        public string CardHolderDateOfBirth { get; set; }
        public string CardHolderEmail { get; set; }
        public string CardHolderType { get; set; }
        public string CardNumber { get; set; }
        public string CardStatus { get; set; }
        public string CardTypeCode { get; set; }
        public string CardType { get; set; }
        public string Description { get; set; }
        public XmlElement AdditionalInfo { get; set; }
        public string TicketNumber { get; set; }
        public string InvoiceTicketAgencyNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string TicketAgencyNumber { get; set; }
        public string TrafficType { get; set; }
        public string FromZone { get; set; }
        public string FromZoneCode { get; set; }
        public string ToZone { get; set; }
        public string ToZoneCode { get; set; }
        public string ValidFrom { get; set; }
        public string ValidTo { get; set; }
        public string ApplicableTo { get; set; }
        public string BookingCode { get; set; }
        public string VendorCode { get; set; }
        public string VendorPCC { get; set; }
        public string VendorBookingID { get; set; }
        public string Marketingcode { get; set; }
        public string OperatingCode { get; set; }
        public string CurrencyCode { get; set; }
        public string Total { get; set; }
        public string FormOfPayment { get; set; }
        public string FulfilmentType { get; set; }
        public string AddressLine { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Telephone { get; set; }
        public string CountryCode { get; set; }
        public string CorporateCardReferenceNumber { get; set; }
        public string DiscountCardReferenceNumber { get; set; }
    }
}

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.RequestModels
{
    using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;

    public class Providers
    {
        public string Code { get; set; }
        public List<Vendors> Vendors { get; set; } = new List<Vendors>();
    }

    public class Vendors
    {
        public string SupplierCode { get; set; }
        public string VendorCode { get; set; }
        public string VendorShortName { get; set; }
    }

    public class SearchCriteriaCommercialCardsModel
    {
        public string VendorCode { get; set; }
        public string Version { get; set; }
        public string Lang { get; set; }
    }

    public class RetrieveCardsRequest
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DateOfBirth { get; set; }
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }
        public List<Providers> Providers { get; set; } = new List<Providers>();
    }

    public class RetrieveCardDetailsRequest
    {
        public string CardReferenceNumber { get; set; }
        public string DateOfBirth { get; set; }
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }
        public List<Providers> Providers { get; set; } = new List<Providers>();
    }

    public class RequestShopCommercialCardsDomainModel
    {
        public string PrimaryLangID { get; set; }
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }
        public List<Providers> Providers { get; set; } = new List<Providers>();
        public List<Card> Cards { get; set; } = new List<Card>();
        public Dictionary<string, string> DiscountCards { get; set; } = new Dictionary<string, string>();
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string ValidFrom { get; set; }
        public string PassengerBirthDate { get; set; }
    }

    public class BookCardsRequest
    {
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }
        public List<Providers> Providers { get; set; } = new List<Providers>();
        public BasedOnCard BasedOnCard { get; set; }
        public SelectedShopResult SelectedShopResult { get; set; }
    }

    public class BasedOnCard
    {
        public string ReferenceNumber { get; set; }
        public CardType CardType { get; set; }
    }

    public class SelectedShopResult
    {
        public CardVendor Vendor { get; set; }
        public CardOrigin Origin { get; set; }
        public CardDestination Destination { get; set; }
        public string ValidFrom { get; set; }
        public string ExpirationDate { get; set; }
        public string Equipment { get; set; }
        public string ClassCode { get; set; }
        public CardType Type { get; set; }
        public string ReferenceNumber { get; set; }
        public string PaymentType { get; set; }
        public CardFareDetails FareDetails { get; set; }
        public PassengerDetails PassengerDetails { get; set; }
        public CardMetada Metadata { get; set; }
        public Dictionary<string, string> DiscountCards { get; set; } = new Dictionary<string, string>();
    }

    public class CardsRequest
    {
        public string TenantIdentifier { get; set; }
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }
        public List<Providers> Providers { get; set; } = new List<Providers>();
        public BookCardsDetailsModel Cards { get; set; }
    }

    public class BookCardsDetailsModel
    {
        public string CardHolderLastDateOfBirth { get; set; }
        public string CardHolderLastName { get; set; }
        public string CardHolderFirstName { get; set; }
        public string CardType { get; set; }
        public string CardNumber { get; set; }
        public string PurchaseDate { get; set; }
        public string VendorLocator { get; set; }
    }

    public class RailRestServiceRequest
    {
        public string Category { get; set; }
        public string VendorCode { get; set; }
        public string Version { get; set; }
        public string Lang { get; set; }
    }
}

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels
{
    public class BaseResponse
    {
        public string Status { get; set; }
        public List<string> Errors { get; set; } = new List<string>();
        public List<string> Warnings { get; set; } = new List<string>();
    }

    public class Card
    {
        public string ReferenceNumber { get; set; }
        public CardType Type { get; set; }
    }

    public class CardType
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class CardVendor
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class CardOrigin
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class CardDestination
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class ClassCode
    {
        public string Class { get; set; }
        public string Code { get; set; }
    }

    public class CardFareDetails
    {
        public string CurrencyCode { get; set; }
        public string FareRules { get; set; }
        public decimal TotalAmount { get; set; }
        public int ReductionLevel { get; set; }
        public string PassengerTypeCode { get; set; }
        public string FulfilmentTypeCode { get; set; }
        public bool CardRenewal { get; set; }
    }

    public class CardMetada
    {
        public string JourneyData { get; set; }
        public string PriceInfoData { get; set; }
        public string OfferData { get; set; }
        public string SessionInfos { get; set; }
    }

    public class PassengerDetails
    {
        public string Prefix { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string DateOfBirth { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public SubscriptionAddress SubscriptionAddress { get; set; }
        public List<DiscountCode> DiscountCode { get; set; } = new List<DiscountCode>();
    }

    public class SubscriptionAddress
    {
        public string AddressLine { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
    }

    public class DiscountCode
    {
        public string Code { get; set; }
        public string Reference { get; set; }
        public string EffectiveDate { get; set; }
        public string ExpireDate { get; set; }
    }

    public class RetrieveCardsResponse : BaseResponse
    {
        public Card[] CardList { get; set; } = new Card[0];
    }

    public class RetrieveCardDetailsResponse : BaseResponse
    {
        public CardDetails CardDetails { get; set; }
        public PassengerDetails PassengerDetails { get; set; }
    }

    public class CardDetails
    {
        public CardVendor Vendor { get; set; }
        public ClassCode ClassCode { get; set; }
        public CardType Type { get; set; }
        public string ReferenceNumber { get; set; }
        public string ValidFrom { get; set; }
        public string ExpirationDate { get; set; }
        public CardOrigin Origin { get; set; }
        public CardDestination Destination { get; set; }
        public string Equipment { get; set; }
    }

    public class CommercialCardsShopResponseDomainModel : BaseResponse
    {
        public ShopResult[] ShopResults { get; set; } = new ShopResult[0];
    }

    public class ShopResult
    {
        public CardOrigin Origin { get; set; }
        public CardDestination Destination { get; set; }
        public CardVendor Vendor { get; set; }
        public string ValidFrom { get; set; }
        public string ExpirationDate { get; set; }
        public CardFareDetails FareDetails { get; set; }
        public CardType Type { get; set; }
        public CardMetada Metadata { get; set; }
        public ClassCode ClassCode { get; set; }
        public string Equipment { get; set; }
        public string CompanyShortName { get; set; }
    }

    public class BookCardsResponse
    {
        public BookResults BookResults { get; set; }
        public BaseResponse BaseResponse { get; set; }
    }

    public class BookResults
    {
        public CardOrigin Origin { get; set; }
        public CardDestination Destination { get; set; }
        public string DepartureDateTime { get; set; }
        public string ArrivalDateTime { get; set; }
        public CardFareDetails CardFareDetails { get; set; }
        public List<FareCondition> FareConditions { get; set; } = new List<FareCondition>();
        public List<Ticketing> Ticketing { get; set; } = new List<Ticketing>();
        public string BookingStatus { get; set; }
        public string UniqueID { get; set; }
        public string CardName { get; set; }
        public string ClassCodeCode { get; set; }
        public string EquipmentDescription { get; set; }
        public string PseudoCityCode { get; set; }
        public string PaymentType { get; set; }
        public string CompanyNameCode { get; set; }
        public string MarketingCompanyShortName { get; set; }
        public string OperatingCompanyShortName { get; set; }
        public string CardReferenceNumber { get; set; }
        public string VendorLocator { get; set; }
        public PassengerDetails PassengerDetails { get; set; }
    }

    public class FareCondition
    {
        public string Value { get; set; }
    }

    public class Ticketing
    {
        public string FareRefNumber { get; set; }
        public string TicketNumber { get; set; }
        public string TicketingSequenceNumber { get; set; }
        public string TrafficType { get; set; }
    }

    public class CardsResponse
    {
    }

    public class RailRestServiceResponse
    {
        public string Language { get; set; }
        public string Vendor { get; set; }
        public ReferenceDataType DataType { get; set; }
        public string Code { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }
}
