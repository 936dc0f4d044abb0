/*
 * Backs a form for entering a commercial subscription card. It builds a grouped list of discount
 * cards for one vendor and passenger type, and when a card is picked it resets the validity dates
 * and loads that card's allowed origin and destination stations. LoadData supplies the vendor data
 * and the cards the client already holds. The CommercialCardType setter and LoadData both rebuild
 * the list. Picking a card starts two background lookups that share a station cache under a lock,
 * and their continuations set the station lists and selections. Validation reports whether a real
 * card and both stations are chosen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    /// <summary>
    /// Every property setter stores the value and then raises PropertyChanged with the property
    /// name. Some setters also rebuild or reload dependent data: the card type refills the card
    /// list, and the selected card reloads dates and stations.
    /// </summary>
    public class EnterCommercialSubscriptionViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// Card type filter applied in fillDiscountCards. The value Both lets cards of every type
        /// through.
        /// </summary>
        private Models.CommercialCardType commercialCardType;
        private bool cardAndHolderDetailsVisibility;
        private ObservableCollection<DiscountCard> discountCards;
        private DiscountCard selectedDiscountCard;
        /// <summary>
        /// ValidFrom and ValidFromStart are set together to the same date each time a card is
        /// selected.
        /// </summary>
        private DateTime validFrom, validFromStart;
        private HashSet<RailStationModel> originStations;
        private RailStationModel selectedOrigin;
        private HashSet<RailStationModel> destinationStations;
        private RailStationModel selectedDestination;
        /// <summary>
        /// Vendor discount card data, set only by LoadData. fillDiscountCards does nothing while
        /// this is null. It also removes cards with CardType "0" from this object's own lists.
        /// </summary>
        private CommercialCardsResponseModel responseData;
        private string vendorCode;
        /// <summary>
        /// Station cache that only grows and is shared by the two background tasks started in
        /// UpdateDiscountCardData. It is only read or written while locked in FillRailStations.
        /// </summary>
        private List<RailStationModel> railStations;
        private bool isBusy;
        private string busyIndicatorMessage;
        /// <summary>
        /// Cards the client already holds. fillDiscountCards replaces its CardList with a copy that
        /// leaves out cards with no type code.
        /// </summary>
        private RetrieveCardsResponse cardsResponse;
        private bool isVisibleFixedStations;
        private bool isEnabledControl;
        private List<string> carrierDataCodes;
        private bool isVisibleLoadingFrom;
        private bool isVisibleLoadingTo;
        /// <summary>
        /// Passenger type code. A discount card is offered only if its PtcAllowed list contains
        /// this code, compared without regard to case.
        /// </summary>
        private string passengerPTC;
        private bool showPaxDetails;
        /// <summary>
        /// Card holder loaded by the last LoadData call. ScreenHasChanges compares against it to
        /// decide whether earlier selections are cleared.
        /// </summary>
        private DisplayCardHolderAndDetailsViewModel displayCardHolderViewModel;

        #endregion

        #region Cache variables

        /// <summary>
        /// Dictionary with the searches made in the rail station field
        /// </summary>
        public Dictionary<string, List<Fenvato.TravelData.RailStation>> SearchStationsCache;

        /// <summary>
        /// Dictionary with the searches made for CommercialCards
        /// </summary>
        public Dictionary<string, CommercialCardsResponseModel> CommercialCardsCache;

        #endregion

        #region Constructors

        public EnterCommercialSubscriptionViewModel()
        {
            // Initialize sets CommercialCardType before DiscountCards exists, so the refill that
            // setter triggers finds a null list and does nothing.
            this.Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the type of commercial card view
        /// </summary>
        public Models.CommercialCardType CommercialCardType
        {
            get
            {
                return this.commercialCardType;
            }
            set
            {
                this.commercialCardType = value;
                this.OnPropertyChanged("CommercialCardType");
                // The error list fillDiscountCards returns is not kept here. Only LoadData passes
                // errors on to its caller.
                this.fillDiscountCards();
            }
        }

        /// <summary>
        /// Gets or sets visibility of card and holder details
        /// </summary>
        public bool CardAndHolderDetailsVisibility
        {
            get { return this.cardAndHolderDetailsVisibility; }
            set
            {
                this.cardAndHolderDetailsVisibility = value;
                this.OnPropertyChanged("CardAndHolderDetailsVisibility");
            }
        }

        /// <summary>
        /// Gets or sets list of discount cards
        /// </summary>
        public ObservableCollection<DiscountCard> DiscountCards
        {
            get { return this.discountCards; }
            set
            {
                this.discountCards = value;
                this.OnPropertyChanged("DiscountCards");
            }
        }

        /// <summary>
        /// Gets or sets as selected discount card
        /// </summary>
        public DiscountCard SelectedDiscountCard
        {
            get { return this.selectedDiscountCard; }
            set
            {
                this.selectedDiscountCard = value;
                // Dates and stations are reloaded before IsEnabledControl changes and before this
                // property's own change notification goes out.
                this.UpdateDiscountCardData();
                // Controls are disabled only when nothing is selected or the unassigned
                // placeholder is selected.
                this.IsEnabledControl = value != null && value.DiscountCode != Properties.NonLocalizableResources.UNASSIGNED_CODE;
                this.OnPropertyChanged("SelectedDiscountCard");
            }
        }

        /// <summary>
        /// Gets or sets valid from date of certificate
        /// </summary>
        public DateTime ValidFrom
        {
            get { return this.validFrom; }
            set
            {
                this.validFrom = value;
                this.OnPropertyChanged("ValidFrom");
            }
        }

        /// <summary>
        /// Gets or sets valid from date of certificate
        /// </summary>
        public DateTime ValidFromStart
        {
            get { return this.validFromStart; }
            set
            {
                this.validFromStart = value;
                this.OnPropertyChanged("ValidFromStart");
            }
        }

        /// <summary>
        /// Gets or sets origin stations
        /// </summary>
        public HashSet<RailStationModel> OriginStations
        {
            get
            {
                return this.originStations;
            }
            set
            {
                this.originStations = value;
                this.OnPropertyChanged("OriginStations");
            }
        }

        /// <summary>
        /// Gets or sets selected origin rail station
        /// </summary>
        public RailStationModel SelectedOrigin
        {
            get
            {
                return this.selectedOrigin;
            }
            set
            {
                this.selectedOrigin = value;
                this.OnPropertyChanged("SelectedOrigin");
            }
        }

        /// <summary>
        /// Gets or sets destination stations
        /// </summary>
        public HashSet<RailStationModel> DestinationStations
        {
            get
            {
                return this.destinationStations;
            }
            set
            {
                this.destinationStations = value;
                this.OnPropertyChanged("DestinationStations");
            }
        }

        /// <summary>
        /// Gets or sets selected destination rail station
        /// </summary>
        public RailStationModel SelectedDestination
        {
            get
            {
                return this.selectedDestination;
            }
            set
            {
                this.selectedDestination = value;
                this.OnPropertyChanged("SelectedDestination");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is busy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            set
            {
                this.isBusy = value;
                this.OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Gets or sets busy indicator message
        /// </summary>
        public string BusyIndicatorMessage
        {
            get
            {
                return this.busyIndicatorMessage;
            }
            set
            {
                this.busyIndicatorMessage = value;
                this.OnPropertyChanged("BusyIndicatorMessage");
            }
        }

        /// <summary>
        /// Returns if panel of origin and destination is visible
        /// </summary>
        public bool IsVisibleFixedStations
        {
            get
            {
                return this.isVisibleFixedStations;
            }

            set
            {
                this.isVisibleFixedStations = value;
                this.OnPropertyChanged("IsVisibleFixedStations");
            }
        }

        /// <summary>
        /// Gets or sets the carrier data codes
        /// </summary>
        public List<string> CarrierDataCodes
        {
            get
            {
                return this.carrierDataCodes;
            }

            set
            {
                this.carrierDataCodes = value;
                this.OnPropertyChanged("CarrierDataCodes");
            }
        }

        /// <summary>
        /// Gets or sets whether the controls are enabled
        /// </summary>
        public bool IsEnabledControl
        {
            get
            {
                return this.isEnabledControl;
            }

            set
            {
                this.isEnabledControl = value;
                this.OnPropertyChanged("IsEnabledControl");
            }
        }

        public string CardReferenceNumber
        {
            get
            {
                // Computed again on every read from the held cards and the current selection. This
                // class raises no change notification for it.
                return this.GetCardReferenceNumber();
            }
        }

        /// <summary>
        /// Gets or sets whether the label loading is visible in From rail control.
        /// </summary>
        public bool IsVisibleLoadingFrom
        {
            get
            {
                return this.isVisibleLoadingFrom;
            }
            set
            {
                this.isVisibleLoadingFrom = value;
                this.OnPropertyChanged("IsVisibleLoadingFrom");
            }
        }

        /// <summary>
        /// Gets or sets whether the label loading is visible in To rail control.
        /// </summary>
        public bool IsVisibleLoadingTo
        {
            get
            {
                return this.isVisibleLoadingTo;
            }
            set
            {
                this.isVisibleLoadingTo = value;
                this.OnPropertyChanged("IsVisibleLoadingTo");
            }
        }

        /// <summary>
        /// Gets or sets whether the controls of the passenger are shown
        /// </summary>
        public bool ShowPaxDetails
        {
            get
            {
                return this.showPaxDetails;
            }

            set
            {
                this.showPaxDetails = value;
                this.OnPropertyChanged("ShowPaxDetails");
            }
        }

        /// <summary>
        /// Gets or sets the DisplayCardHolderAndDetailsViewModel
        /// </summary>
        public DisplayCardHolderAndDetailsViewModel DisplayCardHolderViewModel
        {
            get
            {
                return this.displayCardHolderViewModel;
            }

            set
            {
                this.displayCardHolderViewModel = value;
                this.OnPropertyChanged("DisplayCardHolderViewModel");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the errors fillDiscountCards collects, such as errors in cardsResponse and held
        /// cards that have no type code.
        /// </summary>
        public List<string> LoadData(CommercialCardsResponseModel data, string vendorCode, RetrieveCardsResponse cardsResponse, string passengerPTC, DisplayCardHolderAndDetailsViewModel cardViewModel)
        {
            this.responseData = data;
            this.cardsResponse = cardsResponse;
            this.vendorCode = vendorCode;
            this.passengerPTC = passengerPTC;
            // Must run before DisplayCardHolderViewModel is replaced, because ScreenHasChanges
            // compares the new holder with the previously stored one. Running it before the refill
            // also means cleared selections make the refill fall back to the placeholder.
            this.InitializePropertiesIfScreenHasChanges(cardViewModel);
            this.DisplayCardHolderViewModel = cardViewModel;

            // The parameter vendorCode shadows the field here, which is why the field is written
            // through this.
            return this.fillDiscountCards();
        }

        /// <summary>
        /// Returns if screen is valid
        /// </summary>
        /// <returns>Validation message if not</returns>
        public string Validation()
        {
            // An empty string means valid. Otherwise the single required-field message is
            // returned, whichever check failed.
            string errorMessage = string.Empty;
            if (this.selectedDiscountCard == null || this.SelectedDiscountCard.DiscountCode == Properties.NonLocalizableResources.UNASSIGNED_CODE ||
                this.SelectedOrigin == null || this.SelectedDestination == null)
            {
                errorMessage = Properties.Resources.ERROR_MESSAGE_REQUIRED;
            }
            return errorMessage;
        }

        /// <summary>
        /// Initialize attributes
        /// </summary>
        private void Initialize()
        {
            // Sets the default filter and today's date. Collections and caches are created below,
            // so the list stays empty until LoadData supplies data.
            this.CommercialCardType = Models.CommercialCardType.Both;
            this.ValidFrom = DateTime.Today;
            this.railStations = new List<RailStationModel>();
            this.IsVisibleFixedStations = true;
            this.IsEnabledControl = true;
            this.CardAndHolderDetailsVisibility = false;

            this.DiscountCards = new ObservableCollection<DiscountCard>();
            this.OriginStations = new HashSet<RailStationModel>();
            this.SelectedOrigin = null;
            this.DestinationStations = new HashSet<RailStationModel>();
            this.SelectedDestination = null;
            this.SearchStationsCache = new Dictionary<string, List<TravelData.RailStation>>();
            this.CommercialCardsCache = new Dictionary<string, CommercialCardsResponseModel>();
        }

        /// <summary>
        /// Initialize the properties if changes
        /// </summary>
        /// <param name="cardViewModel">The DisplayCardHolderAndDetailsViewModel.</param>
        private void InitializePropertiesIfScreenHasChanges(DisplayCardHolderAndDetailsViewModel cardViewModel)
        {
            if (this.ScreenHasChanges(cardViewModel))
            {
                // Clears the old selections only when a different card holder is loaded. Loading
                // the same holder again keeps the previous choices so fillDiscountCards can
                // restore them.
                this.InitializeProperties(cardViewModel);
            }
        }

        /// <summary>
        /// Initialize the properties.
        /// </summary>
        /// <param name="cardViewModel">The DisplayCardHolderAndDetailsViewModel.</param>
        private void InitializeProperties(DisplayCardHolderAndDetailsViewModel cardViewModel)
        {
            // Setting the card to null runs UpdateDiscountCardData, which in that case only makes
            // the station panel visible, and it also disables the controls.
            this.SelectedDiscountCard = null;
            this.SelectedDestination = null;
            this.SelectedOrigin = null;
        }

        /// <summary>
        /// Returns if the screen has changes.
        /// </summary>
        /// <param name="cardViewModel">The DisplayCardHolderAndDetailsViewModel.</param>
        /// <returns>If the screen has changes</returns>
        private bool ScreenHasChanges(DisplayCardHolderAndDetailsViewModel cardViewModel)
        {
            // This is true when no view model has been loaded yet, or when card number, supplier
            // code or card type code differ from those of the loaded one. In those cases the
            // selections are cleared.
            return this.DisplayCardHolderViewModel == null || !(cardViewModel.CardNumber == this.DisplayCardHolderViewModel.CardNumber &&
                        cardViewModel.SupplierCode == this.DisplayCardHolderViewModel.SupplierCode &&
                        cardViewModel.CardTypeCode == this.displayCardHolderViewModel.CardTypeCode);
        }

        /// <summary>
        /// Fill discount cards
        /// </summary>
        /// <returns>The errors that happens</returns>
        private List<string> fillDiscountCards()
        {
            List<string> errors = new List<string>();
            // Nothing changes, not even the selection, until both the collection and the response
            // data exist.
            if (this.DiscountCards != null && this.responseData != null)
            {
                // The selection is remembered by code, because the list is rebuilt with new
                // entries below and the same code is looked up again afterwards.
                string selectedDiscountCode = this.SelectedDiscountCard != null ? this.SelectedDiscountCard.DiscountCode : string.Empty;
                this.DiscountCards.Clear();
                // The placeholder is always added first, so the First() calls at the end always
                // find an element, even when the vendor has no cards.
                this.DiscountCards.Add(this.CreateUnAssignedDiscountCard());
                // Takes the first vendor group that contains any card issued by vendorCode,
                // compared without regard to case. Other groups are ignored. If no group matches,
                // the list holds only the placeholder.
                VendorCodes vendorCodes = this.responseData.DiscountCardsPerVendor.FirstOrDefault(dc => dc.VendorDiscountCards.DiscountCard.Any(vc => vc.IssuerCode.Equals(this.vendorCode, StringComparison.InvariantCultureIgnoreCase)));
                if (vendorCodes != null)
                {
                    // RemoveAll changes the response's own list, so cards with CardType "0" stay
                    // gone in later refills of the same data.
                    vendorCodes.VendorDiscountCards.DiscountCard.RemoveAll(dc => dc.CardType == "0");
                    // A card is kept only if the passenger type is allowed, IsEligible is null or
                    // true, and its issuer equals the vendor code.
                    List<DiscountCard> discountCardsFilter = vendorCodes.VendorDiscountCards.DiscountCard.Where(dc => dc.PtcAllowed.Any(ptc => ptc.Equals(this.passengerPTC, StringComparison.InvariantCultureIgnoreCase)) && (dc.IsEligible == null || dc.IsEligible == true) && dc.IssuerCode.Equals(this.vendorCode, StringComparison.InvariantCultureIgnoreCase)).ToList();
                    // The enum's numeric value as a string, for example "2", to compare with the
                    // CardType strings.
                    string cardTypeValue = ((int)this.commercialCardType).ToString();
                    // Both lets every card type through. Any other
                    // value keeps only the cards whose CardType string equals it; for example, 2
                    // keeps cards with CardType "2".
                    List<DiscountCard> discountCardsContains = this.commercialCardType == CommercialCardType.Both ? discountCardsFilter : discountCardsFilter.Where(dc => dc.CardType != null && dc.CardType.Equals(cardTypeValue)).ToList();

                    // Check if the client already has cards
                    if (this.cardsResponse != null)
                    {
                        // Errors in the held-cards response are passed on to the caller together
                        // with the card errors found below.
                        if (((BaseResponse)this.cardsResponse).Errors.Any())
                        {
                            errors.AddRange(((BaseResponse)this.cardsResponse).Errors);
                        }
                        if (this.cardsResponse.CardList != null && this.cardsResponse.CardList.Any())
                        {
                            // Check cards without codes, to remove
                            if (this.cardsResponse.CardList.Any(card => card.Type.Code == null))
                            {
                                // Each held card with a null type code is reported by reference
                                // number.
                                foreach (Card cardWithoutCode in this.cardsResponse.CardList.Where(card => card.Type.Code == null))
                                {
                                    errors.Add(string.Format(Properties.Resources.ERROR_NO_CODE_FOR_CARD, cardWithoutCode.ReferenceNumber));
                                }

                                // Removing the cards that have no code keeps the Code.Equals calls
                                // below and in GetCardReferenceNumber from running on a null code.
                                this.cardsResponse.CardList = this.cardsResponse.CardList.Where(card => card.Type.Code != null).ToArray();
                            }

                            // A card goes to the renew group if a held card's type code equals its
                            // DiscountCode or its DiscountFamily, compared without regard to case.
                            // For example, a held card of type "abc" moves an offered card with
                            // family "ABC" into this group.
                            List<DiscountCard> discountCardsRenew = discountCardsContains.Where(dc => this.cardsResponse.CardList.Any(card => card.Type.Code.Equals(dc.DiscountCode, StringComparison.InvariantCultureIgnoreCase) ||
                                (dc.DiscountFamily != null && card.Type.Code.Equals(dc.DiscountFamily, StringComparison.InvariantCultureIgnoreCase)))).ToList();
                            // Renew cards are taken out of the purchase group, so each card
                            // appears under only one heading. This match by DiscountCode is
                            // case-sensitive.
                            discountCardsContains.RemoveAll(dc => discountCardsRenew.Any(card => card.DiscountCode.Equals(dc.DiscountCode)));
                            if (discountCardsRenew.Any())
                            {
                                // The final order is the placeholder, then the renew heading and
                                // its cards, then the purchase heading and its cards. A heading
                                // appears only if its group is not empty.
                                this.DiscountCards.Add(this.CreateUnSelectableDiscountCard(Properties.Resources.TITLE_RENEW));
                                discountCardsRenew.ForEach(dc => this.DiscountCards.Add(dc));
                            }
                        }
                    }

                    if (discountCardsContains.Any())
                    {
                        this.DiscountCards.Add(this.CreateUnSelectableDiscountCard(Properties.Resources.TITLE_PURCHASE));
                        discountCardsContains.ForEach(dc => this.DiscountCards.Add(dc));
                    }
                }

                if (!string.IsNullOrEmpty(selectedDiscountCode))
                {
                    // The earlier selection is restored by code, without regard to case. If the
                    // code is no longer in the list, the placeholder is selected instead.
                    DiscountCard previouslySelectedCard = this.DiscountCards.FirstOrDefault(dc => dc.DiscountCode.Equals(selectedDiscountCode, StringComparison.InvariantCultureIgnoreCase));
                    // Setting the selection always runs UpdateDiscountCardData again, even for the
                    // same card, so the dates are reset and the stations reloaded.
                    this.SelectedDiscountCard = previouslySelectedCard ?? this.DiscountCards.First();
                }
                else
                {
                    this.SelectedDiscountCard = this.DiscountCards.First();
                }
            }
            return errors;
        }

        /// <summary>
        /// Create the unassigned item List
        /// </summary>
        /// <returns>The SelectableItemModel</returns>
        private SelectableItemModel CreateUnAssignedItem()
        {
            // Builds a SelectableItemModel with the same unassigned code and text as the
            // placeholder discount card.
            return new SelectableItemModel()
            {
                Code = Properties.NonLocalizableResources.UNASSIGNED_CODE,
                Name = Properties.NonLocalizableResources.UNASSIGNED_TEXT
            };
        }

        /// <summary>
        /// Create the unassigned discount card
        /// </summary>
        /// <returns>The DiscountCard</returns>
        private DiscountCard CreateUnAssignedDiscountCard()
        {
            // Validation, IsEnabledControl and GetCardReferenceNumber recognize the placeholder by
            // UNASSIGNED_CODE.
            return new DiscountCard
            {
                DiscountCode = Properties.NonLocalizableResources.UNASSIGNED_CODE,
                DiscountName = Properties.NonLocalizableResources.UNASSIGNED_TEXT
            };
        }

        /// <summary>
        /// Create the unselectable discount card, for separators
        /// </summary>
        /// <param name="name">The name of the discount card</param>
        /// <returns>The DiscountCard</returns>
        private DiscountCard CreateUnSelectableDiscountCard(string name)
        {
            // All headings share UNSELECTABLE_CODE and differ only by the name shown.
            return new DiscountCard
            {
                DiscountCode = Properties.NonLocalizableResources.UNSELECTABLE_CODE,
                DiscountName = name
            };
        }

        /// <summary>
        /// Update discount card data
        /// </summary>
        private void UpdateDiscountCardData()
        {
            // The panel is shown again first and hidden below only when the card has no station
            // restrictions.
            this.IsVisibleFixedStations = true;
            if (this.SelectedDiscountCard != null)
            {
                // The current stations are captured before the lookups start, so each continuation
                // can keep the same station if the new list still contains it.
                RailStationModel previousOrigin = this.SelectedOrigin;
                RailStationModel previousDestination = this.SelectedDestination;
                this.GetCardReferenceNumber();

                int dayStart = 0;
                // ValidityStarts is an offset in days from today. If it is null or not a number,
                // the offset stays 0. For example, "3" gives today plus three days.
                int.TryParse(this.SelectedDiscountCard.ValidityStarts, out dayStart);

                // Both dates are reset to the card's validity start, counted in days from today,
                // every time a card is selected, whatever date was entered before.
                this.ValidFrom = DateTime.Today.AddDays(dayStart);
                this.ValidFromStart = DateTime.Today.AddDays(dayStart);

                // Stations are loaded only when the card lists both origins and destinations.
                // Otherwise the previous selections are left as they are.
                if (this.SelectedDiscountCard.OriginAllowed != null && this.SelectedDiscountCard.OriginAllowed.Any() &&
                    this.SelectedDiscountCard.DestinationAllowed != null && this.SelectedDiscountCard.DestinationAllowed.Any())
                {
                    // Origin and destination load in two independent tasks. Each task sets IsBusy
                    // to true, and each continuation sets it to false, so the flag clears when
                    // either one finishes.
                    Task<List<RailStationModel>>.Factory.StartNew(() =>
                    {
                        this.IsBusy = true;
                        this.BusyIndicatorMessage = Properties.Resources.MESSAGE_LOADING_RAILSTATIONS;
                        // The task reads SelectedDiscountCard when it runs, not when it is
                        // started.
                        return this.FillRailStations(this.SelectedDiscountCard.OriginAllowed);
                    }).ContinueWith(
                                r =>
                                {
                                    // r.Result rethrows, wrapped in an AggregateException, if
                                    // FillRailStations threw. The selection is set before the
                                    // station list is replaced.
                                    this.SelectedOrigin = this.GetRailStationSelected(r.Result, previousOrigin);
                                    // A new set instance is assigned, so the OriginStations setter
                                    // raises its change notification.
                                    this.OriginStations = new HashSet<RailStationModel>(r.Result);
                                    this.IsBusy = false;
                                },
                                System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                    Task<List<RailStationModel>>.Factory.StartNew(() =>
                    {
                        this.IsBusy = true;
                        this.BusyIndicatorMessage = Properties.Resources.MESSAGE_LOADING_RAILSTATIONS;
                        return this.FillRailStations(this.SelectedDiscountCard.DestinationAllowed);
                    }).ContinueWith(
                                r =>
                                {
                                    this.SelectedDestination = this.GetRailStationSelected(r.Result, previousDestination);
                                    this.DestinationStations = new HashSet<RailStationModel>(r.Result);
                                    this.IsBusy = false;
                                },
                                System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    // These notifications are raised again for the unchanged selections before the
                    // station panel is hidden.
                    this.OnPropertyChanged("SelectedOrigin");
                    this.OnPropertyChanged("SelectedDestination");
                    this.IsVisibleFixedStations = false;
                }
            }
        }

        /// <summary>
        /// Gets the RailStationModel selected
        /// </summary>
        /// <param name="list">The list of RailStationModel.</param>
        /// <param name="station">The selected station.</param>
        /// <returns>The selected RailStationModel</returns>
        private RailStationModel GetRailStationSelected(List<RailStationModel> list, RailStationModel station)
        {
            RailStationModel result = null;
            if (list != null && list.Any())
            {
                // Keeps the previous station if one with the same code is in the list, compared
                // without regard to case. For example, a previous "abc" matches "ABC". Otherwise
                // the first station is used. An empty or null list gives null.
                result = station != null ? list.FirstOrDefault(item => ((TravelData.RailStation)item).Code.Equals(((TravelData.RailStation)station).Code, StringComparison.InvariantCultureIgnoreCase)) : list.First();
                result = result ?? list.First();
            }
            return result;
        }

        /// <summary>
        /// Fill the rail stations
        /// </summary>
        /// <param name="allowedStations">The list of allowed stations</param>
        /// <returns>The list of rail stations</returns>
        private List<RailStationModel> FillRailStations(List<string> allowedStations)
        {
            List<RailStationModel> stations = new List<RailStationModel>();
            if (allowedStations != null && allowedStations.Any())
            {
                // Stations are returned in the order of allowedStations. A code the helper finds
                // nothing for is skipped, and a code listed twice is added twice. For example,
                // ["A","B"] where B finds nothing gives [A].
                allowedStations.ForEach(stationCode =>
                {
                    // The lock is held during the helper lookup too, so the origin and destination
                    // tasks work through their codes one at a time. The cache check here compares
                    // codes case-sensitively.
                    lock (this.railStations)
                    {
                        if (!this.railStations.Any(r => ((TravelData.RailStation)r).Code.Equals(stationCode)))
                        {
                            List<TravelData.RailStation> railStationList = TravelData.ContentBroker.Helpers.RailStationsHelper.Instance.GetStationsByUCode(stationCode, this.vendorCode);
                            if (railStationList != null && railStationList.Any())
                            {
                                // Only the first station the helper returns for a code is cached,
                                // together with the vendor code.
                                this.railStations.Add(new RailStationModel(railStationList.First(), this.vendorCode));
                            }
                        }

                        var stationModel = this.railStations.FirstOrDefault(r => ((TravelData.RailStation)r).Code.Equals(stationCode));
                        if (stationModel != null)
                        {
                            stations.Add(stationModel);
                        }
                    }
                });
            }
            return stations;
        }

        /// <summary>
        /// Retrieve the reference number of the card held for the selected discount card
        /// </summary>
        /// <returns>The reference number</returns>
        private string GetCardReferenceNumber()
        {
            // Gives an empty string when there are no held cards, no selection, the placeholder is
            // selected, or no held card matches.
            string result = string.Empty;
            if (this.cardsResponse != null && this.cardsResponse.CardList != null &&
                this.SelectedDiscountCard != null && this.SelectedDiscountCard.DiscountCode != Properties.NonLocalizableResources.UNASSIGNED_CODE)
            {
                Card card = null;
                // A held card whose type code equals the DiscountCode exactly is preferred. Only
                // if none exists is the card's DiscountFamily tried. Both comparisons are
                // case-sensitive.
                if (this.cardsResponse.CardList.Any(c => c.Type.Code.Equals(this.SelectedDiscountCard.DiscountCode)))
                {
                    card = this.cardsResponse.CardList.FirstOrDefault(c => c.Type.Code.Equals(this.SelectedDiscountCard.DiscountCode));
                }
                else
                {
                    card = this.cardsResponse.CardList.FirstOrDefault(c => c.Type.Code.Equals(this.SelectedDiscountCard.DiscountFamily));
                }

                result = card != null ? card.ReferenceNumber : string.Empty;
            }
            return result;
        }

        #endregion
    }
}
