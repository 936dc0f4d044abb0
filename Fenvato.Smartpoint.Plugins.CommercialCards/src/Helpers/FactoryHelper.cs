/*
 * Builds requests for the commercial cards services and maps their results back into plugin
 * models. One shared instance is created lazily and can be rebuilt on demand. Its constructor
 * reads a tenant activation token, deserializes it as XML and keeps the license key that every
 * later service call sends. Card lookups first refresh the session tokens from the current
 * terminal connection, then send a request built from the card holder view models. The call sites
 * handle errors in different ways: some replace the caller's error list with the response errors
 * and others append to it. Booking results are turned into a RailCommercialCard with the local
 * date and code decoding helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.RequestModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.Enums;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Enums;
using Fenvato.TravelData.ContentBroker.Factory;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.SharedServices;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Helpers
{
    /// <summary>
    /// The Factory Helper
    /// </summary>
    public class FactoryHelper
    {
        /// <summary>
        /// Lock object that allows only one thread at a time to build or rebuild the shared
        /// instance inside the Instance getter.
        /// </summary>
        private static readonly object Padlock = new object();

        /// <summary>
        /// Volatile, so a thread that reads a non-null value outside the lock sees the instance
        /// that another thread published under the lock.
        /// </summary>
        private static volatile FactoryHelper instance;

        /// <summary>
        /// Each new instance gets its own RailHelper and then loads Token and LicenseKey, so
        /// rebuilding through ReStartInstance re-reads both from the tenant.
        /// </summary>
        public FactoryHelper()
        {
            RailHelper = new RailHelper();

            if (!string.IsNullOrEmpty(Token)) return;
            // The activation token is XML text; GetTokenFromXml below turns it into an
            // AuthorizationToken object.
            Token = TenantHelper.Instance.RetrieveNonHostContentRailActivationToken();
            AuthorizationToken authorizationxml = GetTokenFromXml(Token);
            // LicenseKey is the first argument of every GetDataFromService call in this class, so
            // a wrong key affects all card operations.
            LicenseKey = authorizationxml.LicenseKey;
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static FactoryHelper Instance
        {
            // Double-checked locking: the outer test skips the lock on the common path. Setting
            // ReStartInstance to true makes the next access build a new instance in place of the
            // current one.
            get
            {
                if (instance == null || ReStartInstance)
                {
                    lock (Padlock)
                    {
                        // Checked again under the lock, so when two threads pass the outer test
                        // together only the first builds an instance and the second reuses it.
                        if (instance == null || ReStartInstance)
                        {
                            instance = new FactoryHelper();
                            // Cleared while the lock is still held, so one restart request
                            // produces exactly one rebuild.
                            ReStartInstance = false;
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>
        /// The token.
        /// </value>
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets the licensekey.
        /// </summary>
        /// <value>
        /// The licensekey.
        /// </value>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets the ReStartInstance.
        /// </summary>
        /// <value>
        /// The ReStartInstance.
        /// </value>
        public static bool ReStartInstance { get; set; }

        /// <summary>
        /// Gets the rail helper.
        /// </summary>
        /// <value>
        /// The rail helper.
        /// </value>
        public RailHelper RailHelper { get; private set; }

        /// <summary>
        /// Gets the card types.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        public List<CardTypesModel> GetCardTypes(ref List<string> errors)
        {
            string requestBody = string.Empty;
            string uri = string.Empty;
            CommercialCardsFactory factory = new CommercialCardsFactory();
            // The "GetCards" operation is posted with an empty body and an empty uri. Whatever the
            // factory reports is left in the caller's errors list unchanged.
            List<CardTypesModel> data = factory.GetDataFromService<List<CardTypesModel>>(
                                            LicenseKey, requestBody, "GetCards", ref errors, uri, HttpVerb.POST);
            return data;
        }

        /// <summary>
        /// Retrieves the cards from view model.
        /// </summary>
        /// <param name="enterCardHolderVM">The enter card holder vm.</param>
        /// <param name="errors">The errors.</param>
        /// <param name="addError">if set to <c>true</c> [add error].</param>
        /// <param name="displayCardHolderAndDetailsViewModel">The display card holder and details view model.</param>
        /// <returns></returns>
        public RetrieveCardsResponse RetrieveCardsFromViewModel(BaseCardHolderViewModel enterCardHolderVM, ref List<string> errors, bool addError = true, DisplayCardHolderAndDetailsViewModel displayCardHolderAndDetailsViewModel = null)
        {
            // Stays null when no view model is given, or when neither branch below applies.
            RetrieveCardsResponse response = null;
            if (enterCardHolderVM != null)
            {
                // There are two ways to get a result. A supplier that allows lookup by passenger
                // details gets a live service call. Otherwise a card that is still current is
                // echoed back from the displayed details without any call.
                if (RailHelper.IsRetrieveCardsByPassengerDetailsAllowed(enterCardHolderVM.SupplierCode))
                {
                    // A missing date of birth is sent as DateTime.MinValue and formatted by
                    // PassengerHelper like any other date.
                    DateTime dateOfBirth = enterCardHolderVM.DateOfBirth ?? DateTime.MinValue;
                    // SupplierCode is passed twice, as both the supplier code and the vendor code
                    // of the request.
                    RetrieveCardsRequest request = GetRetrieveCardsRequest(
                        enterCardHolderVM.FirstName,
                        enterCardHolderVM.LastName,
                        enterCardHolderVM.SupplierCode,
                        enterCardHolderVM.SupplierCode,
                        dateOfBirth,
                        enterCardHolderVM.SuppliersCode);
                    response = RetrieveCards(request, ref errors, addError);
                }
                else if (!string.IsNullOrEmpty(displayCardHolderAndDetailsViewModel?.ValidTo) && DateTime.Parse(displayCardHolderAndDetailsViewModel?.ValidTo).AddMonths(3) > DateTime.Today)
                {
                    // Reached when ValidTo plus three months is after today. A card that expired
                    // two months ago still qualifies, but one that expired four months ago does
                    // not. ValidTo is parsed with DateTime.Parse under the current culture, so
                    // text it cannot parse throws FormatException. The synthesized response always
                    // reports Status "OK" with empty error and warning lists.
                    response = new RetrieveCardsResponse()
                    {
                        CardList = GetCardResponseToRenewOnSelectByCardReference(
                            displayCardHolderAndDetailsViewModel).ToArray(),
                        Errors = new List<string>(),
                        Status = "OK",
                        Warnings = new List<string>()
                    };
                }
            }

            return response;
        }

        private List<Card> GetCardResponseToRenewOnSelectByCardReference(DisplayCardHolderAndDetailsViewModel displayCardHolderAndDetailsViewModel)
        {
            // Builds a one-card list that holds only the reference number and the type code and
            // name from the displayed card. No other card fields are filled.
            return new List<Card>() { new Card { ReferenceNumber = displayCardHolderAndDetailsViewModel.CardNumber, Type = new CardType { Code = displayCardHolderAndDetailsViewModel.CardTypeCode, Description = displayCardHolderAndDetailsViewModel.CardName } } };
        }

        /// <summary>
        /// Gets the retrieve cards request.
        /// </summary>
        /// <param name="firstName">The first name.</param>
        /// <param name="lastName">The last name.</param>
        /// <param name="supplierCode">The supplier code.</param>
        /// <param name="vendorCode">The vendor code.</param>
        /// <param name="dateOfBirth">The date of birth.</param>
        /// <param name="suppliers">The suppliers.</param>
        /// <returns></returns>
        private RetrieveCardsRequest GetRetrieveCardsRequest(string firstName, string lastName, string supplierCode, string vendorCode, DateTime dateOfBirth, System.Collections.ObjectModel.ObservableCollection<SelectableItemModel> suppliers)
        {
            // The session tokens must be refreshed before they are read from TokenInfo.Instance in
            // the next statement. Without this, the request would carry whatever tokens TokenInfo
            // held before.
            ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as GalileoFactory, true);
            // The provider code is fixed to "RCS". VendorShortName is the Name of the first
            // supplier whose Code matches supplierCode regardless of case, or null when none
            // matches.
            RetrieveCardsRequest request = new RetrieveCardsRequest() { FirstName = firstName, LastName = lastName, SecurityContextToken = TokenInfo.Instance.SecurityContextToken, SessionToken = TokenInfo.Instance.SessionToken, DateOfBirth = PassengerHelper.GetFormattedDateForRequest(dateOfBirth), Providers = new List<Providers> { new Providers() { Code = "RCS", Vendors = new List<Vendors> { new Vendors() {  SupplierCode = supplierCode, VendorCode = vendorCode, VendorShortName = suppliers.FirstOrDefault(code => code.Code.Equals(supplierCode, StringComparison.InvariantCultureIgnoreCase))?.Name } } } } };
            return request;
        }

        /// <summary>
        /// Retrieves the cards.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="errors">The errors.</param>
        /// <param name="addError">if set to <c>true</c> [add error].</param>
        /// <returns></returns>
        private RetrieveCardsResponse RetrieveCards(RetrieveCardsRequest request, ref List<string> errors, bool addError = true)
        {
            CommercialCardsFactory factory = new CommercialCardsFactory();
            // Posts the request to the "RetrieveCards" operation with an empty uri. When addError
            // is false, the caller keeps exactly what the factory wrote into errors.
            RetrieveCardsResponse response = factory.GetDataFromService<RetrieveCardsResponse>(
                LicenseKey, request, "RetrieveCards", ref errors, string.Empty, HttpVerb.POST);
            if (addError)
            {
                // This replaces the caller's list with the response errors, so anything the
                // factory call added to it is dropped. Without a response the factory's errors stay.
                errors = response?.Errors ?? errors;
            }

            return response;
        }

        /// <summary>
        /// Retrieves the card details from view model.
        /// </summary>
        /// <param name="cardReference">The card reference.</param>
        /// <param name="enterCardHolderDetailsViewModel">The enter card holder details view model.</param>
        /// <param name="warnings">The warnings.</param>
        /// <returns></returns>
        public RetrieveCardDetailsResponse RetrieveCardDetailsFromViewModel(string cardReference, BaseCardHolderViewModel enterCardHolderDetailsViewModel, ref List<string> warnings)
        {
            // When the view model is null, the request is null and it is still passed on to
            // RetrieveCardDetails.
            RetrieveCardDetailsRequest request = GetRetrieveCardsDetailsRequest(cardReference, enterCardHolderDetailsViewModel);
            return RetrieveCardDetails(request, ref warnings);
        }

        /// <summary>
        /// Gets the retrieve cards details request.
        /// </summary>
        /// <param name="cardReference">The card reference.</param>
        /// <param name="cardHolderViewModel">The card holder view model.</param>
        /// <returns></returns>
        private static RetrieveCardDetailsRequest GetRetrieveCardsDetailsRequest(string cardReference, BaseCardHolderViewModel cardHolderViewModel)
        {
            RetrieveCardDetailsRequest request = null;
            if (cardHolderViewModel != null)
            {
                // The vendor short name is looked up in the same way as in the card list request:
                // the first supplier entry whose Code matches SupplierCode, ignoring case, or
                // null.
                var vendorCodeName = cardHolderViewModel.SuppliersCode
                    .FirstOrDefault(code => code.Code.Equals(cardHolderViewModel.SupplierCode, StringComparison.InvariantCultureIgnoreCase))?.Name;
                request = GetRetrieveCardsDetailsRequest(cardReference, cardHolderViewModel.SupplierCode, vendorCodeName, cardHolderViewModel.DateOfBirth);
            }

            return request;
        }

        /// <summary>
        /// Gets the retrieve cards details request.
        /// </summary>
        /// <param name="cardReference">The card reference.</param>
        /// <param name="vendorCode">The vendor code.</param>
        /// <param name="vendorCodeName">Name of the vendor code.</param>
        /// <param name="dateOfBirth">The date of birth.</param>
        /// <returns></returns>
        private static RetrieveCardDetailsRequest GetRetrieveCardsDetailsRequest(string cardReference, string vendorCode, string vendorCodeName, DateTime? dateOfBirth)
        {
            ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as GalileoFactory, true);
            // Unlike the card list request, a missing date of birth is sent as null here, not as
            // DateTime.MinValue. The vendor code fills both SupplierCode and VendorCode, and the
            // tokens are refreshed first for the same reason as above.
            RetrieveCardDetailsRequest request = new RetrieveCardDetailsRequest() { CardReferenceNumber = cardReference, DateOfBirth = dateOfBirth.HasValue ? PassengerHelper.GetFormattedDateForRequest((DateTime)dateOfBirth) : null, SecurityContextToken = TokenInfo.Instance.SecurityContextToken, SessionToken = TokenInfo.Instance.SessionToken, Providers = new List<Providers> { new Providers() { Code = "RCS", Vendors = new List<Vendors> { new Vendors() { SupplierCode = vendorCode, VendorCode = vendorCode, VendorShortName = vendorCodeName } } } } };
            return request;
        }

        /// <summary>
        /// Retrieves the card details.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        private RetrieveCardDetailsResponse RetrieveCardDetails(RetrieveCardDetailsRequest request, ref List<string> errors)
        {
            CommercialCardsFactory factory = new CommercialCardsFactory();
            RetrieveCardDetailsResponse response = factory.GetDataFromService<RetrieveCardDetailsResponse>(LicenseKey, request, "RetrieveCardDetails", ref errors, string.Empty, HttpVerb.POST);
            // The caller's list, which RetrieveCardDetailsFromViewModel names warnings, is
            // replaced by the response errors only when a response came back. Otherwise the
            // factory's own entries stay.
            if (response != null)
            {
                errors = response.Errors;
            }

            return response;
        }

        /// <summary>
        /// Gets the shop details.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        public CommercialCardsShopResponseDomainModel GetShopDetails(RequestShopCommercialCardsDomainModel request, ref List<string> errors)
        {
            string uri = string.Empty;
            CommercialCardsFactory factory = new CommercialCardsFactory();
            // Posts the shop request to the "CommercialCardsShop" operation with an empty uri.
            CommercialCardsShopResponseDomainModel data = factory.GetDataFromService<CommercialCardsShopResponseDomainModel>(
                LicenseKey, request, "CommercialCardsShop", ref errors, uri, HttpVerb.POST);
            // The caller's list is replaced by the shop response errors, if there is a response.
            errors = data?.Errors ?? errors;
            return data;
        }

        /// <summary>
        /// Gets the book details.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        public BookCardsResponse GetBookDetails(BookCardsRequest request, ref List<string> errors)
        {
            string uri = string.Empty;
            CommercialCardsFactory factory = new CommercialCardsFactory();
            BookCardsResponse data = factory.GetDataFromService<BookCardsResponse>(
                                            LicenseKey, request, "CommercialCardsBook", ref errors, uri, HttpVerb.POST);
            // Unlike the shop and retrieve calls, the booking errors are appended to the caller's
            // list, so messages from the factory are kept alongside them. A null response adds
            // nothing.
            errors.AddRange(data?.BaseResponse.Errors ?? new List<string>());
            return data;
        }

        /// <summary>
        /// Gets the reporting details.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        public CardsResponse GetReportingDetails(CardsRequest request, ref List<string> errors)
        {
            string uri = string.Empty;
            CommercialCardsFactory factory = new CommercialCardsFactory();
            // Only request.Cards is sent as the body, not the whole request object.
            CardsResponse data = factory.GetDataFromService<CardsResponse>(
                LicenseKey, request.Cards, "CommercialCardsReporting", ref errors, uri, HttpVerb.POST);
            return data;
        }

        /// <summary>
        /// Gets the reference data from the rail rest service.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        public List<RailRestServiceResponse> RailRestServiceGet(RailRestServiceRequest request, ref List<string> errors)
        {
            CommercialCardsFactory factory = new CommercialCardsFactory();
            // The rail reference data service answers with XML, not a typed model. The reply is
            // classified below by which namespaced elements it contains.
            XElement data = factory.GetDataFromRestService<RailRestServiceRequest>(
                request, "RailRestService", ref errors, string.Empty);

            List<RailRestServiceResponse> response = new List<RailRestServiceResponse>();
            XNamespace businessModel = "http://rail.example/rch/v1_1/businessmodel";
            XNamespace referenceData = "http://rail.example/rch/v1_1/services/referencedata";

            // A Success element means the reply carries data. Otherwise an Error element gives a
            // service error message, and any other reply gives a generic message that includes the
            // request.
            if (data.Descendants(referenceData + "Success").FirstOrDefault() != null)
            {
                ReferenceDataType category;
                // The parse result is ignored, so an unknown Category leaves category at the
                // enum's default value and no error is recorded.
                Enum.TryParse(request.Category, out category);

                data.Descendants(referenceData + "CategoryValuePair").ToList().ForEach(valuePair =>
                {
                    // Descendants() returns every nested element in document order, not only the
                    // direct children. Positions 0, 1 and 2 become Code, Value and Description. A
                    // pair with only two elements, for example, gets an empty Description.
                    List<XElement> values = valuePair.Descendants().ToList();
                    response.Add(new RailRestServiceResponse
                    {
                        Language = request.Lang,
                        Vendor = request.VendorCode,
                        DataType = category,
                        Code = values.ElementAtOrDefault(0) != null ? values.ElementAtOrDefault(0).Value : string.Empty,
                        Value = values.ElementAtOrDefault(1) != null ? values.ElementAtOrDefault(1).Value : string.Empty,
                        Description = values.ElementAtOrDefault(2) != null ? values.ElementAtOrDefault(2).Value : string.Empty
                    });
                });
            }
            else if (data.Descendants(businessModel + "Error").Any())
            {
                // All error texts are joined with ", ", so two Error elements "A" and "B" give
                // "Error from RailRestService: A, B".
                errors.Add("Error from RailRestService: " + string.Join(", ", data.Descendants(businessModel + "Error").Select(e => e.Value)));
            }
            else
            {
                errors.Add("Error calling RailRestService with request: " + request);
            }

            return response;
        }

        /// <summary>
        /// Gets the culture with format date time.
        /// </summary>
        /// <returns></returns>
        public CultureInfo GetCultureWithFormatDateTime()
        {
            // A fresh culture is built from the current thread culture's name and cloned, so
            // changing its separator does not touch the culture the thread is using.
            CultureInfo culture = (CultureInfo)new CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name).Clone();
            culture.DateTimeFormat.DateSeparator = "/";
            return culture;
        }

        /// <summary>
        /// Dates the time formatted by culture.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        public string DateTimeFormattedByCulture(string date)
        {
            DateTime parsedDate;
            // The input is parsed with the invariant culture, so it must follow invariant
            // formatting whatever the user's culture is.
            if (DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
            {
                // DateTime.MinValue counts as "no date" and is shown as the not-available resource
                // text instead of a formatted date.
                if (parsedDate.Equals(DateTime.MinValue))
                {
                    return NonLocalizableResources.DATE_TIME_NOT_AVAIBLE;
                }

                CultureInfo culture = new CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                culture.DateTimeFormat.DateSeparator = "/";

                // "d" is the short date pattern of the user's culture, written with "/" as the
                // date separator. Text that does not parse falls through to an empty string.
                return parsedDate.ToString("d", culture);
            }

            return "";
        }

        /// <summary>
        /// Gets the commercial cards from RCS.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        public CommercialCardsResponseModel GetCommercialCardsFromRCS(SearchCriteriaCommercialCardsModel request, ref List<string> errors)
        {
            CommercialCardsResponseModel commercialCards = null;
            CommercialCardsFactory factory = new CommercialCardsFactory();
            // Posts the search criteria to the "GetCommercialCards" operation. The null check
            // below passes data through unchanged, so the result is simply data or null.
            CommercialCardsResponseModel data = factory.GetDataFromService<CommercialCardsResponseModel>(
                LicenseKey, request, "GetCommercialCards", ref errors, string.Empty, HttpVerb.POST);
            if (data != null)
            {
                commercialCards = data;
            }

            return commercialCards;
        }

        /// <summary>
        /// Books the result to rail commercial card.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="displayShopModel">The display shop model.</param>
        /// <param name="summaryPurchaseViewModel">The summary purchase view model.</param>
        /// <param name="enterCommercialSubscriptionViewModel">The enter commercial subscription view model.</param>
        /// <param name="enterCardHolderViewModel">The enter card holder view model.</param>
        /// <returns></returns>
        public RailCommercialCard BookResultToRailCommercialCard(BookResults data,
            DisplayShopModel displayShopModel,
            SummaryPurchaseViewModel summaryPurchaseViewModel,
            EnterCommercialSubscriptionViewModel enterCommercialSubscriptionViewModel,
            EnterCardHolderViewModel enterCardHolderViewModel)
        {
            // Ticketing entries that have a FareRefNumber supply TicketNumber and
            // TicketAgencyNumber, and entries without one supply InvoiceNumber and
            // InvoiceTicketAgencyNumber. For example, [A with "F1", B with none] gives
            // TicketNumber A and InvoiceNumber B. CardNumber is the Reference of the first
            // discount code that has both an effective date and an expire date. The station codes
            // come from the view model's station lists first, then from RailStationsHelper, where
            // First throws if no station matches. Total is formatted with the invariant culture
            // and two decimals, so 12.5 becomes "12.50". The date of birth is date-only, while
            // ValidFrom and ValidTo include the time.
            RailCommercialCard railCommercialCard = new RailCommercialCard
            {
                NameOnCard = data.PassengerDetails.Surname,
                AdditionalInfo = null,
                CardNumber = data.PassengerDetails.DiscountCode != null ? data.PassengerDetails.DiscountCode.Find(x => !string.IsNullOrEmpty(x.EffectiveDate) && !string.IsNullOrEmpty(x.ExpireDate))?.Reference ?? string.Empty : string.Empty,
                CurrencyCode = data.CardFareDetails.CurrencyCode,
                VendorPCC = data.PseudoCityCode,
                FirstNameOnCard = data.PassengerDetails.Name,
                TicketNumber = data.Ticketing == null || !data.Ticketing.Any(x => !string.IsNullOrEmpty(x.FareRefNumber)) ? string.Empty : data.Ticketing.First(x => !string.IsNullOrEmpty(x.FareRefNumber)).TicketNumber,
                InvoiceTicketAgencyNumber = data.Ticketing == null || !data.Ticketing.Any(x => string.IsNullOrEmpty(x.FareRefNumber)) ? string.Empty : data.Ticketing.First(x => string.IsNullOrEmpty(x.FareRefNumber)).TicketingSequenceNumber,
                InvoiceNumber = data.Ticketing == null || !data.Ticketing.Any(x => string.IsNullOrEmpty(x.FareRefNumber)) ? string.Empty : data.Ticketing.First(x => string.IsNullOrEmpty(x.FareRefNumber)).TicketNumber,
                TicketAgencyNumber = data.Ticketing == null || !data.Ticketing.Any(x => !string.IsNullOrEmpty(x.FareRefNumber)) ? string.Empty : data.Ticketing.First(x => !string.IsNullOrEmpty(x.FareRefNumber)).TicketingSequenceNumber,
                ApplicableTo = data.EquipmentDescription,
                BookingCode = data.ClassCodeCode,
                CardHolderDateOfBirth = this.FormatDateString(data.PassengerDetails.DateOfBirth, true),
                CardHolderEmail = data.PassengerDetails.EmailAddress,
                CardStatus = data.BookingStatus,
                CardTypeCode = !string.IsNullOrEmpty(data.PassengerDetails.DiscountCode?.FirstOrDefault()?.Code) ? data.PassengerDetails.DiscountCode[0].Code : NonLocalizableResources.UNASSIGNED_CODE,
                CardType = RailRestServicesHelper.Instance.GetCardDescriptionFromCode(displayShopModel.VendorCode, data.PassengerDetails.DiscountCode?.FirstOrDefault()?.Code, enterCardHolderViewModel),
                Description = data.FareConditions != null ? data.FareConditions[0].Value : null,
                FromZone = data.Origin.Description,
                FromZoneCode = enterCommercialSubscriptionViewModel.OriginStations.Any(x => x.Code.Equals(data.Origin.Code)) ? enterCommercialSubscriptionViewModel.OriginStations.First(x => x.Code.Equals(data.Origin.Code)).StationCode : RailStationsHelper.Instance.GetStationsByUCode(data.Origin.Code, data.CompanyNameCode).First(x => x.Code.Equals(data.Origin.Code)).Code,
                VendorCode = data.CompanyNameCode,
                ToZone = data.Destination.Description,
                ToZoneCode = enterCommercialSubscriptionViewModel.DestinationStations.Any(x => x.Code.Equals(data.Destination.Code)) ? enterCommercialSubscriptionViewModel.DestinationStations.First(x => x.Code.Equals(data.Destination.Code)).StationCode : RailStationsHelper.Instance.GetStationsByUCode(data.Destination.Code, data.CompanyNameCode).First(x => x.Code.Equals(data.Destination.Code)).Code,
                ValidFrom = this.FormatDateString(data.DepartureDateTime, false),
                CardHolderType = displayShopModel.PeriodContainers.First().Periods.First().PassengerTypeCode,
                FormOfPayment = this.DecodeTag(summaryPurchaseViewModel.PaymentDictionary.ToList(), data.PaymentType),
                FulfilmentType = this.DecodeTag(summaryPurchaseViewModel.FulfilmentDictionary.ToList(), data.CardFareDetails.FulfilmentTypeCode),
                Marketingcode = data.MarketingCompanyShortName,
                OperatingCode = data.OperatingCompanyShortName,
                Total = data.CardFareDetails.TotalAmount.ToString("#0.00", CultureInfo.InvariantCulture),
                TrafficType = data.Ticketing != null ? data.Ticketing[0].TrafficType : string.Empty,
                ValidTo = this.FormatDateString(data.ArrivalDateTime, false),
                VendorBookingID = data.UniqueID,
                AddressLine = summaryPurchaseViewModel.AddressLine,
                City = summaryPurchaseViewModel.City,
                PostalCode = summaryPurchaseViewModel.PostalCode,
                Telephone = summaryPurchaseViewModel.Telephone,
                CountryCode = summaryPurchaseViewModel.CountryCode,
            };

            // The corporate card reference is copied only when a corporate card is selected and
            // its reference is non-empty. Otherwise the property keeps its default value.
            if (enterCardHolderViewModel.SelectedCorporateCard != null && !string.IsNullOrEmpty(enterCardHolderViewModel.CorporateCardReferenceNumber))
            {
                railCommercialCard.CorporateCardReferenceNumber = enterCardHolderViewModel.CorporateCardReferenceNumber;
            }

            // The same rule applies to the discount card reference: both a selected card and a
            // non-empty reference are needed.
            if (enterCardHolderViewModel.SelectedDiscountCard != null && !string.IsNullOrEmpty(enterCardHolderViewModel.DiscountCardReferenceNumber))
            {
                railCommercialCard.DiscountCardReferenceNumber = enterCardHolderViewModel.DiscountCardReferenceNumber;
            }

            return railCommercialCard;
        }

        /// <summary>
        /// The token string must be XML that XmlSerializer maps to AuthorizationToken. Malformed
        /// XML makes Deserialize throw InvalidOperationException, and a null string makes
        /// StringReader throw ArgumentNullException.
        /// </summary>
        private AuthorizationToken GetTokenFromXml(string tokenXml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AuthorizationToken));
            AuthorizationToken tokenData;
            using (TextReader reader = new StringReader(tokenXml))
            {
                tokenData = serializer.Deserialize(reader) as AuthorizationToken;
            }

            return tokenData;
        }

        /// <summary>
        /// Builds an ISO-like text by hand, for example month 3 and day 7 give "-03-07". Without
        /// isDob, the time is appended as "T" plus a two-digit hour, minute and second. The year is
        /// not padded. Unparsable or null input returns an empty string.
        /// </summary>
        private string FormatDateString(string date, bool isDob = false)
        {
            DateTime parsedDate;

            // Parsed with the invariant culture, so the service's date text is read the same way
            // on any user culture.
            if (DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
            {
                string formattedDate = parsedDate.Year.ToString() + "-" + parsedDate.Month.ToString("00") + "-" + parsedDate.Day.ToString("00");

                if (!isDob)
                {
                    formattedDate = formattedDate + "T" + parsedDate.Hour.ToString("00") + ":" + parsedDate.Minute.ToString("00") + ":" + parsedDate.Second.ToString("00");
                }

                return formattedDate;
            }

            return "";
        }

        /// <summary>
        /// Description the specified list.
        /// </summary>
        /// <param name="list">The dictionary.</param>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        private string DecodeTag(List<SelectableItemModel> list, string code)
        {
            // Returns the Name of the first item whose Code matches, ignoring case. A null code
            // matches nothing, and no match returns an empty string. This turns booking codes into
            // the display names held by the purchase view model.
            foreach (SelectableItemModel item in list)
            {
                if (item.Code.Equals(code, StringComparison.InvariantCultureIgnoreCase))
                {
                    return item.Name;
                }
            }

            return string.Empty;
        }
    }
}
