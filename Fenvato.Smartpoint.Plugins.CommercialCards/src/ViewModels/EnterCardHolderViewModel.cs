/*
 * Drives the step where a commercial-cards user identifies a card holder, either by typing
 * passenger details or by searching a card reference. LoadData must run first: it stores the main
 * view model, which the commands and searches call, and fills the supplier list. FillCardDetails
 * filters a cards response down to one vendor's eligible corporate or discount cards, and each
 * list starts with an unassigned entry. A card-reference search asks the main view model for card
 * details, checks the reply, and loads it into DisplayCardHolderViewModel. It then copies the
 * holder's names and birth date back into this model. Validation passes when the inputs for either
 * mode are complete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;
using Fenvato.Smartpoint.Plugins.CommercialCards.Views;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    public class EnterCardHolderViewModel : BaseCardHolderViewModel
    {
        #region Private Members

        private ObservableCollection<DiscountCard> discountCards;
        private DiscountCard selectedDiscountCard;
        private ObservableCollection<CorporateCard> corporateCards;
        private CorporateCard selectedCorporateCard;
        /// <summary>
        /// Set by FillCardDetails. The fill methods compare it, ignoring case, against each card's
        /// IssuerCode.
        /// </summary>
        private string vendorCode;
        /// <summary>
        /// True after construction. Both selected-card setters rewrite it, so whichever card was
        /// set last decides its value.
        /// </summary>
        private bool isEnabledControl;
        private DateTime selectableDateEnd;
        public Dictionary<string, CommercialCardsResponseModel> CommercialCardsCache;
        /// <summary>
        /// Holds the last response given to FillCardDetails, which may be null. It is replaced on
        /// every call.
        /// </summary>
        private CommercialCardsResponseModel responseData;
        private DisplayCardHolderAndDetailsViewModel displayCardHolderViewModel;
        private UserControl actualInformationView;
        private InformationTypeRadioButton informationType;
        private bool cardAndHolderDetailsVisibility;
        /// <summary>
        /// Built once in the constructor with one instance of each view type. ChangeInformationType
        /// finds views by exact runtime type, so removing either instance makes First throw.
        /// </summary>
        private List<UserControl> informationTypeViews;
        /// <summary>
        /// Assigned only in LoadData. The command handlers dereference it, so running them before
        /// LoadData throws NullReferenceException.
        /// </summary>
        private MainCommercialCardsViewModel mainViewModel;
        #endregion

        #region Commands

        private RelayCommand changeInformationTypeCommand;

        /// <summary>
        /// Expects a string parameter of "CardReference" or "PassengerDetails". Any other string,
        /// or null, selects passenger details.
        /// </summary>
        public ICommand ChangeInformationTypeCommand
        {
            get
            {
                // The command is created on the first read and the same instance is returned
                // afterwards.
                return changeInformationTypeCommand ??
                    (changeInformationTypeCommand = new RelayCommand(ChangeInformationType));
            }
        }

        private RelayCommand searchCommand;

        public ICommand SearchCommand
        {
            get
            {
                return searchCommand ??
                    (searchCommand = new RelayCommand(SearchByCardReference));
            }
        }

        private RelayCommand loadCommercialCardsCommand;

        /// <summary>
        /// Only forwards to the main view model, so it depends on LoadData having been called.
        /// </summary>
        public ICommand LoadCommercialCardsCommand
        {
            get
            {
                return
                    loadCommercialCardsCommand ??
                    (loadCommercialCardsCommand = new RelayCommand(a => mainViewModel.LoadCommercialCards()));
            }
        }
        #endregion
        #region Properties

        private string corporatecardReferenceNumber { get; set; }
        private string discountcardReferenceNumber { get; set; }

        public string CorporateCardReferenceNumber
        {
            get
            {
                return corporatecardReferenceNumber;
            }
            set
            {
                corporatecardReferenceNumber = value;
                OnPropertyChanged("CorporateCardReferenceNumber");
            }
        }

        public string DiscountCardReferenceNumber
        {
            get
            {
                return discountcardReferenceNumber;
            }
            set
            {
                discountcardReferenceNumber = value;
                OnPropertyChanged("DiscountCardReferenceNumber");
            }
        }

        public DateTime SelectableDateEnd
        {
            get
            {
                return selectableDateEnd;
            }
            set
            {
                selectableDateEnd = value;
                OnPropertyChanged("SelectableDateEnd");
            }
        }

        public ObservableCollection<DiscountCard> DiscountCards
        {
            get
            {
                return discountCards;
            }
            set
            {
                discountCards = value;
                OnPropertyChanged("DiscountCards");
            }
        }

        public DiscountCard SelectedDiscountCard
        {
            get
            {
                return selectedDiscountCard;
            }
            set
            {
                selectedDiscountCard = value;
                // Selecting null or the placeholder from CreateUnAssignedDiscountCard, whose code
                // is UNASSIGNED_CODE, gives false. Any real card gives true. For example, choosing
                // a real discount card and then the corporate placeholder leaves the flag false.
                IsEnabledControl = value != null && value.DiscountCode != NonLocalizableResources.UNASSIGNED_CODE;
                OnPropertyChanged("SelectedDiscountCard");
            }
        }

        public ObservableCollection<CorporateCard> CorporateCards
        {
            get
            {
                return corporateCards;
            }
            set
            {
                corporateCards = value;
                OnPropertyChanged("CorporateCards");
            }
        }

        public InformationTypeRadioButton InformationType
        {
            get
            {
                return informationType;
            }
            set
            {
                informationType = value;
                OnPropertyChanged("InformationType");
            }
        }

        public UserControl ActualInformationView
        {
            get
            {
                return actualInformationView;
            }
            set
            {
                actualInformationView = value;
                OnPropertyChanged("ActualInformationView");
            }
        }

        public bool CardAndHolderDetailsVisibility
        {
            get
            {
                return cardAndHolderDetailsVisibility;
            }
            set
            {
                cardAndHolderDetailsVisibility = value;
                OnPropertyChanged("CardAndHolderDetailsVisibility");
            }
        }

        public CorporateCard SelectedCorporateCard
        {
            get
            {
                return selectedCorporateCard;
            }
            set
            {
                selectedCorporateCard = value;
                // Writes the same flag as SelectedDiscountCard, with the same placeholder rule, so
                // the two selections overwrite each other's result.
                IsEnabledControl = value != null && value.DiscountCode != NonLocalizableResources.UNASSIGNED_CODE;
                OnPropertyChanged("SelectedCorporateCard");
            }
        }

        public bool IsEnabledControl
        {
            get
            {
                return isEnabledControl;
            }
            set
            {
                isEnabledControl = value;
                OnPropertyChanged("IsEnabledControl");
            }
        }

        public List<UserControl> InformationTypeViews
        {
            get
            {
                return informationTypeViews;
            }
            set
            {
                informationTypeViews = value;
                OnPropertyChanged("InformationTypeViews");
            }
        }

        public DisplayCardHolderAndDetailsViewModel DisplayCardHolderViewModel
        {
            get
            {
                return displayCardHolderViewModel;
            }
            set
            {
                displayCardHolderViewModel = value;
                OnPropertyChanged("DisplayCardHolderViewModel");
            }
        }
        #endregion

        #region Constructor

        public EnterCardHolderViewModel()
        {
            // Upper bound for date selection, fixed at the day the model is built.
            SelectableDateEnd = DateTime.Today;
            CommercialCardsCache = new Dictionary<string, CommercialCardsResponseModel>();
            IsEnabledControl = true;
            DiscountCards = new ObservableCollection<DiscountCard>();
            CorporateCards = new ObservableCollection<CorporateCard>();
            InformationType = InformationTypeRadioButton.PassengerDetails;
            DisplayCardHolderViewModel = new DisplayCardHolderAndDetailsViewModel();
            CardAndHolderDetailsVisibility = false;
            // The passenger details view comes first, so First() below matches the
            // PassengerDetails mode set a few lines above. Reordering the list would show the
            // wrong view at start.
            InformationTypeViews = new List<UserControl>()
            {
                new PassengerDetailsView(),
                new EnterCardReferenceView()
            };
            ActualInformationView = InformationTypeViews.First();
        }
        #endregion

        #region Public Methods

        public void LoadData(List<NonHostCarrierModel> carriers, MainCommercialCardsViewModel mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            // Replaces the supplier collection on each call instead of appending, so calling
            // LoadData again drops the old suppliers.
            SuppliersCode = new ObservableCollection<SelectableItemModel>();
            foreach (NonHostCarrierModel carrier in carriers)
            {
                // Keeps only carriers with purchase cards enabled. For example, of three carriers
                // with one enabled, the list gets one entry, and that entry is preselected below.
                if (carrier.IsPurchaseCardsEnabled())
                {
                    SuppliersCode.Add(new SelectableItemModel()
                    {
                        Code = carrier.IataCode,
                        Name = carrier.Carrier
                    });
                }
            }

            // If no carrier qualifies, SupplierCode keeps whatever value it had before.
            if (SuppliersCode.Any())
            {
                SupplierCode = SuppliersCode.FirstOrDefault().Code;
            }
            // Raises the notification without changing the value, so bindings on InformationType
            // reread it after loading.
            OnPropertyChanged("InformationType");
        }

        /// <summary>
        /// Only the CardType strings "CorporateCards" and "DiscountCards" do anything. A null Data
        /// still overwrites responseData and vendorCode but leaves both card lists as they were.
        /// </summary>
        public void FillCardDetails(string CardType, CommercialCardsResponseModel Data, string vendorCode)
        {
            responseData = Data;
            this.vendorCode = vendorCode;
            if (responseData != null)
            {
                switch (CardType)
                {
                    case "CorporateCards":
                        {
                            // Takes the first vendor group holding at least one corporate card
                            // from this issuer. When no group matches, the current CorporateCards
                            // list is kept unchanged.
                            VendorCodes vendorCodePerVendor = responseData.DiscountCardsPerVendor.FirstOrDefault(dc => dc.VendorDiscountCards.CorporateCard.Any(vc => vc.IssuerCode.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase)));
                            if (vendorCodePerVendor != null)
                            {
                                FillCorporateCardDetails(vendorCodePerVendor);
                            }
                            break;
                        }
                    case "DiscountCards":
                        {
                            // Same lookup as the corporate case, but over each group's discount
                            // cards.
                            VendorCodes vendorCodePerVendor = responseData.DiscountCardsPerVendor.FirstOrDefault(dc => dc.VendorDiscountCards.DiscountCard.Any(vc => vc.IssuerCode.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase)));
                            if (vendorCodePerVendor != null)
                            {
                                FillDiscountCardDetails(vendorCodePerVendor);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Returns an empty string when either mode is complete, otherwise a single required-field
        /// message. In card-reference mode with no matching search, both checks fail and the
        /// message is returned.
        /// </summary>
        public string Validation()
        {
            List<string> errors = new List<string>();
            if (!IsPassengerDetailsInformationValid() && !IsCardReferenceInformationValid())
            {
                errors.Add(Resources.ERROR_MESSAGE_REQUIRED);
            }
            return string.Join("\r\n", errors);
        }

        /// <summary>
        /// Besides needing card-reference mode, a supplier and a reference, this requires the last
        /// displayed search result to match the current reference and supplier, ignoring case.
        /// Editing the reference after a search therefore makes the step invalid until the user
        /// searches again.
        /// </summary>
        public bool IsCardReferenceInformationValid()
        {
            if (InformationType.Equals(InformationTypeRadioButton.CardReference)
                && !string.IsNullOrEmpty(SupplierCode) && !string.IsNullOrEmpty(CardReference))
            {
                if (DisplayCardHolderViewModel?.CardNumber != null &&
                    DisplayCardHolderViewModel.SupplierCode != null &&
                    DisplayCardHolderViewModel.CardNumber.Equals(CardReference, StringComparison.InvariantCultureIgnoreCase))
                {
                    return DisplayCardHolderViewModel.SupplierCode.Equals(SupplierCode, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            return false;
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so names made only of spaces count as filled. A missing birth date
        /// fails the check even when everything else is set.
        /// </summary>
        public bool IsPassengerDetailsInformationValid()
        {
            if (InformationType.Equals(InformationTypeRadioButton.PassengerDetails))
            {
                if (!string.IsNullOrEmpty(SupplierCode)
                    && !string.IsNullOrEmpty(LastName)
                    && !string.IsNullOrEmpty(FirstName)
                    && DateOfBirth.HasValue)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Private Methods

        private void FillCorporateCardDetails(VendorCodes corporateCardsPerVendor)
        {
            // A fresh collection replaces the bound one, so the view picks up the new list through
            // the property change. The unassigned placeholder always sits at index 0.
            CorporateCards = new ObservableCollection<CorporateCard>();
            CorporateCards.Add(CreateUnAssignedCorporateCard());
            // Filters by issuer again because the chosen vendor group may also hold other issuers'
            // cards, and keeps only cards eligible for purchasing. Each kept card is copied into a
            // new object with four fields set.
            foreach (CorporateCard cc in corporateCardsPerVendor.VendorDiscountCards.CorporateCard.Where(cc => cc.EligibleForPurchasingCard && cc.IssuerCode.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase)))
            {
                CorporateCards.Add(new CorporateCard()
                {
                    DiscountCode = cc.DiscountCode,
                    DiscountName = cc.DiscountName,
                    IsEligible = cc.IsEligible,
                    DiscountFamily = cc.DiscountFamily
                });
            }
        }

        private void FillDiscountCardDetails(VendorCodes discountCardsPerVendor)
        {
            // Mirrors FillCorporateCardDetails for discount cards: the placeholder goes first,
            // then eligible cards from this issuer.
            DiscountCards = new ObservableCollection<DiscountCard>();
            DiscountCards.Add(CreateUnAssignedDiscountCard());
            foreach (DiscountCard dc in discountCardsPerVendor.VendorDiscountCards.DiscountCard.Where(dc => dc.EligibleForPurchasingCard && dc.IssuerCode.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase)))
            {
                DiscountCards.Add(new DiscountCard()
                {
                    DiscountCode = dc.DiscountCode,
                    DiscountName = dc.DiscountName,
                    IsEligible = dc.IsEligible,
                    DiscountFamily = dc.DiscountFamily
                });
            }
        }

        /// <summary>
        /// Only the code and name are set. The UNASSIGNED_CODE value is what the selection setters
        /// test to disable controls.
        /// </summary>
        private DiscountCard CreateUnAssignedDiscountCard()
        {
            return new DiscountCard()
            {
                DiscountCode = NonLocalizableResources.UNASSIGNED_CODE,
                DiscountName = NonLocalizableResources.UNASSIGNED_TEXT
            };
        }

        private CorporateCard CreateUnAssignedCorporateCard()
        {
            return new CorporateCard()
            {
                DiscountCode = NonLocalizableResources.UNASSIGNED_CODE,
                DiscountName = NonLocalizableResources.UNASSIGNED_TEXT
            };
        }

        private void ChangeInformationType(object parameter)
        {
            // The parameter is cast to String, so a non-string argument throws
            // InvalidCastException. A null string reaches the default branch.
            switch ((String)parameter)
            {
                case "CardReference":
                    InformationType = InformationTypeRadioButton.CardReference;
                    ActualInformationView = InformationTypeViews.First(v => v.GetType() == typeof(EnterCardReferenceView));
                    break;

                case "PassengerDetails":
                default:
                    InformationType = InformationTypeRadioButton.PassengerDetails;
                    ActualInformationView = InformationTypeViews.First(v => v.GetType() == typeof(PassengerDetailsView));
                    break;
            }
            // Mode decides which validity check can pass, so the main view model re-evaluates the
            // Next button after every switch.
            mainViewModel.CheckNextButtonEnabled();
        }

        private void SearchByCardReference(object parameter)
        {
            // Hides earlier results and clears errors before validating, so a failed search never
            // leaves a stale card on screen.
            CardAndHolderDetailsVisibility = false;
            mainViewModel.SetErrors("");
            if (ValidateSearch())
            {
                // Only reached after ValidateSearch passes, so the reference is non-blank here.
                RetrieveCardDetailsResponse response = mainViewModel?.GetCardDetails(CardReference);

                if (ValidateResponse(response))
                {
                    LoadCardDetailsDataFromResponse(response);
                    // Details become visible only after a response passes every check in
                    // ValidateResponse.
                    CardAndHolderDetailsVisibility = true;
                    mainViewModel.SetErrors(string.Empty);
                }
                else
                {
                    CardAndHolderDetailsVisibility = false;
                    // Reports the reference the user typed. This overwrites the more specific
                    // message ValidateResponse just set.
                    mainViewModel.SetErrors(string.Format(Resources.NO_MATCHING_CARD, CardReference));
                }
            }
            // Runs on every path, because a search changes what IsCardReferenceInformationValid
            // returns.
            mainViewModel.CheckNextButtonEnabled();
        }

        private bool ValidateSearch()
        {
            string errors = string.Empty;

            // A birth date is required for a reference search as well as the reference itself. On
            // failure the error is also pushed to the main view model.
            if (string.IsNullOrWhiteSpace(CardReference) || !DateOfBirth.HasValue)
            {
                errors = Resources.ERROR_MESSAGE_REQUIRED;
                mainViewModel.SetErrors(errors);
            }

            return string.IsNullOrWhiteSpace(errors);
        }

        private bool ValidateResponse(RetrieveCardDetailsResponse response)
        {
            bool valid;
            // A response is usable only when it exists, reports no errors, and includes both a
            // card reference number and a passenger name. A response missing either field fails
            // even with no errors.
            valid = response != null
                    && (response.Errors == null || !response.Errors.Any())
                    && response.CardDetails?.ReferenceNumber != null
                    && response.PassengerDetails?.Name != null;
            if (!valid)
            {
                // Response errors are joined with CRLF when present; otherwise the generic
                // retrieval message is used, which also covers a null response.
                string errors = (response?.Errors != null && response.Errors.Any()) ? string.Join("\r\n", response.Errors) : Resources.ERROR_RETRIEVING_CARD_DETAILS;
                mainViewModel.SetErrors(errors);
            }
            return valid;
        }

        private void LoadCardDetailsDataFromResponse(RetrieveCardDetailsResponse response)
        {
            // DisplayCardHolderViewModel fills itself from the response. The names and birth date
            // are then read back from it, so this call must come first.
            DisplayCardHolderViewModel.LoadData(response, mainViewModel, true);
            // Copies the card holder's details into this model, so passenger-details validation
            // and later steps see the searched holder.
            FirstName = DisplayCardHolderViewModel.FirstName;
            LastName = DisplayCardHolderViewModel.LastName;
            // ParseExact accepts only a month/day/four-digit-year string with two-digit month and
            // day, and throws FormatException on any other shape. For example, "03/07/1990" reads
            // as March 7, not July 3.
            DateOfBirth = DateTime.ParseExact(DisplayCardHolderViewModel.FormattedDateOfBirth, "MM/dd/yyyy", CultureInfo.InvariantCulture);
        }
        #endregion

    }
}
