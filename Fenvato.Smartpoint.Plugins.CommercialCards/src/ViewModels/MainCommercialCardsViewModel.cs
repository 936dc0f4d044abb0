/*
 * Runs a step-by-step wizard for buying or voiding rail commercial cards. MainCommercialCardsView
 * builds the ordered list of step views for the chosen mode, and the Next and Back commands move
 * ActualView along that list, while ActualView's setter updates the buttons. On Next, the current
 * step's view model validates first, then LoadData prepares the following step by calling services
 * on background tasks and waiting on them, and any problems go to one shared message banner. Steps
 * share data through their view models, found by view type, and through the summaryPurchaseModel,
 * commercialCardsData and warnings fields. After a booking, an XML record is written to a
 * configured folder, and Finish can pass the card option to a plugin command before closing the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.RequestModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.Enums;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.CommercialCards.Helpers;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;
using Fenvato.Smartpoint.Plugins.CommercialCards.Views;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.SharedServices;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    /// <summary>
    /// Every property setter below raises OnPropertyChanged from ViewModelBase each time it is
    /// assigned, even when the value is unchanged, so bindings refresh on each assignment.
    /// </summary>
    public class MainCommercialCardsViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Besides driving the busy indicator, a true value makes
        /// MainCommercialCardsViewModel_Closing cancel any attempt to close the window.
        /// </summary>
        private bool isBusy;
        private string busyIndicatorMessage;
        private bool closeWithCancel;
        private UserControl actualView;
        /// <summary>
        /// The order of this list is the wizard's step order: GetNextView and GetPrevView step
        /// through it by the index of ActualView. Each view type appears once, and
        /// GetDataContextFromViewType depends on that to find a step's view model.
        /// </summary>
        private System.Collections.Generic.List<UserControl> commercialCardsViews;
        private bool validationResultErrorsVisibility;
        /// <summary>
        /// Holds the text of the shared banner, used for both errors and warnings. Several checks
        /// call Any() on it, which treats the string as a sequence of characters, so any non-empty
        /// text counts as a blocking message.
        /// </summary>
        private string validationResultErrors;
        /// <summary>
        /// Chosen once in MainCommercialCardsView. Validation uses it to pick the validators for
        /// the current mode.
        /// </summary>
        private EnumsCards enumCard;
        /// <summary>
        /// Summary of holder and card for the purchase summary or the void flow.
        /// LoadVoidSelectCardView also compares it with the holder input to decide whether to
        /// reload, and the booking step reads its SupplierCode to pick the fulfilment list.
        /// </summary>
        private SummaryPurchaseModel summaryPurchaseModel;
        private BookResults bookResultsModel;
        /// <summary>
        /// Card definitions for the current supplier. GetCommercialCardDetails and
        /// PopulateCommercialCardsData copy them from per-supplier caches held by the step view
        /// models, and LoadSummaryPurchaseView publishes them to RailRestServicesHelper.
        /// </summary>
        private CommercialCardsResponseModel commercialCardsData;
        private string label_Next;
        private bool isVisibleFinishButton;
        private bool isVisibleBackButton;
        /// <summary>
        /// Non-blocking messages collected across steps. NextStep shows them only when the next
        /// step is the subscription or booking confirmation view, then clears them. Service helpers
        /// append to it by ref, and some loaders replace the whole list.
        /// </summary>
        private System.Collections.Generic.List<string> warnings;
        /// <summary>
        /// The five command fields are created on first access of their ICommand property and
        /// reused after that.
        /// </summary>
        private RelayCommand nextCommand;
        private RelayCommand backCommand;
        private RelayCommand closeCommand;
        private RelayCommand finishCommercialCards;
        private RelayCommand loadCommercialCardsCommand;
        /// <summary>
        /// Bound background color of the banner. It is switched between the error and warning
        /// values by SetValidationResultError and SetValidationResultWarning.
        /// </summary>
        private string validationResultsBackGroundColor;
        private BitmapImage warningLogo;
        private BitmapImage errorLogo;
        private BitmapImage currentInformationLogo;

        /// <summary>
        /// Logo bitmaps keyed by carrier code. The "*" entry is the fallback that GetCarrierLogo
        /// and GetDefaultCarrierLogo return.
        /// </summary>
        public Dictionary<string, BitmapImage> CarrierLogos;
        public Dictionary<string, BitmapImage> InformationLogos;
        private bool isEnabledNextButton;

        #endregion
        #region Methods

        /// <summary>
        /// Must run before any command is used, because it creates the step list that navigation
        /// and GetDataContextFromViewType depend on. Purchase builds five steps and Void builds
        /// three. For any other mode the list stays empty, and the First() call further down then
        /// throws InvalidOperationException.
        /// </summary>
        internal void MainCommercialCardsView(EnumsCards enumCard)
        {
            BusyIndicatorMessage = Resources.MESSAGE_LOADING_COMMERCIALCARDS;
            IsBusy = true;
            // Starts the banner with the same background color that SetValidationResultWarning
            // uses.
            ValidationResultsBackGroundColor = "#ffeea6";
            this.enumCard = enumCard;
            // Each call creates a fresh warnings list and fresh summary and booking models, so
            // running it again starts the wizard state over.
            this.warnings = new System.Collections.Generic.List<string>();
            this.summaryPurchaseModel = new SummaryPurchaseModel();
            this.bookResultsModel = new BookResults();
            CommercialCardsViews = new System.Collections.Generic.List<UserControl>();
            // Enabled configured carriers, or a single built-in default when none are enabled. The
            // first step of each mode receives them.
            var vendors = GetCarriers();

            switch (this.enumCard)
            {
                // The order of these Add calls is the order in which the user moves through the
                // purchase steps.
                case EnumsCards.Purchase:
                    CommercialCardsViews.Add(new EnterCardHolderView());
                    CommercialCardsViews.Add(new EnterCommercialSubscriptionView());
                    CommercialCardsViews.Add(new DisplayShopView());
                    CommercialCardsViews.Add(new SummaryPurchaseView());
                    CommercialCardsViews.Add(new BookConfirmationDetailsView());
                    ((EnterCardHolderViewModel)CommercialCardsViews.First(v => v.GetType() == typeof(EnterCardHolderView)).DataContext).LoadData(vendors, this);
                    break;
                // Void has only three steps. Views such as EnterCardHolderView are absent here, so
                // purchase-only lookups by view type would throw in this mode.
                case EnumsCards.Void:
                    CommercialCardsViews.Add(new VoidEnterCardHolderDetailsView());
                    CommercialCardsViews.Add(new VoidSelectCardView());
                    CommercialCardsViews.Add(new VoidSummaryPurchaseView());
                    ((VoidEnterCardHolderDetailsViewModel)CommercialCardsViews.First(v => v.GetType() == typeof(VoidEnterCardHolderDetailsView)).DataContext).LoadData(vendors);
                    break;
                default:
                    break;
            }

            // Logos must be loaded before any step asks for one through GetCarrierLogo.
            // GetCarrierLogos reads them from an XML resource embedded in this assembly.
            CarrierLogos = GetCarrierLogos();
            // Loads the error and warning icons that the banner helpers assign to
            // CurrentInformationLogo.
            CreateInformationLogos();
            // Assigning ActualView runs ManageButtons, so the Back, Finish and Next buttons match
            // the first step from the start.
            ActualView = CommercialCardsViews.First();
            // In Purchase mode the first step can start with Next disabled until the holder
            // information allows it.
            CheckNextButtonEnabled();
        }

        /// <summary>
        /// Also consulted when the window is closing: while this is true, closing is cancelled.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public string BusyIndicatorMessage
        {
            get { return busyIndicatorMessage; }
            set
            {
                busyIndicatorMessage = value;
                OnPropertyChanged("BusyIndicatorMessage");
            }
        }

        /// <summary>
        /// Each assignment re-runs ManageButtons, including an assignment of the view already
        /// shown. That is why staying on the last step still refreshes the buttons.
        /// </summary>
        public UserControl ActualView
        {
            get { return actualView; }
            set
            {
                actualView = value;
                ManageButtons();
                OnPropertyChanged("ActualView");
            }
        }
        /// <summary>
        /// Replacing the list does not reset ActualView. ActualView should be one of the list's
        /// items for navigation to work.
        /// </summary>
        public System.Collections.Generic.List<UserControl> CommercialCardsViews
        {
            get { return commercialCardsViews; }
            set
            {
                commercialCardsViews = value;
                OnPropertyChanged("CommercialCardsViews");
            }
        }

        /// <summary>
        /// Several loaders set this to true without calling SetValidationResultError. In that case
        /// the banner keeps whatever color and icon it had before.
        /// </summary>
        public bool ValidationResultErrorsVisibility
        {
            get { return validationResultErrorsVisibility; }
            set
            {
                validationResultErrorsVisibility = value;
                OnPropertyChanged("ValidationResultErrorsVisibility");
            }
        }

        public bool CloseWithCancel
        {
            get { return closeWithCancel; }
            set
            {
                closeWithCancel = value;
                OnPropertyChanged("CloseWithCancel");
            }
        }

        public string ValidationResultErrors
        {
            get { return validationResultErrors; }
            set
            {
                validationResultErrors = value;
                OnPropertyChanged("ValidationResultErrors");
            }
        }

        /// <summary>
        /// Set by ManageButtons. It shows the confirm text on the summary step and the normal next
        /// text on every other step.
        /// </summary>
        public string Label_Next
        {
            get { return label_Next; }
            set
            {
                label_Next = value;
                OnPropertyChanged("Label_Next");
            }
        }

        /// <summary>
        /// True only on the booking confirmation step, as decided by ManageButtons.
        /// </summary>
        public bool IsVisibleFinishButton
        {
            get { return isVisibleFinishButton; }
            set
            {
                isVisibleFinishButton = value;
                OnPropertyChanged("IsVisibleFinishButton");
            }
        }

        /// <summary>
        /// Hidden on each mode's first step and on the booking confirmation step, so a booking
        /// cannot be stepped back from.
        /// </summary>
        public bool IsVisibleBackButton
        {
            get { return isVisibleBackButton; }
            set
            {
                isVisibleBackButton = value;
                OnPropertyChanged("IsVisibleBackButton");
            }
        }

        public string ValidationResultsBackGroundColor
        {
            get { return validationResultsBackGroundColor; }
            set
            {
                validationResultsBackGroundColor = value;
                OnPropertyChanged("ValidationResultsBackGroundColor");
            }
        }

        /// <summary>
        /// Either errorLogo or warningLogo, assigned together with the banner color.
        /// </summary>
        public BitmapImage CurrentInformationLogo
        {
            get { return currentInformationLogo; }
            set
            {
                currentInformationLogo = value;
                OnPropertyChanged("CurrentInformationLogo");
            }
        }

        /// <summary>
        /// Recomputed by CheckNextButtonEnabled after each navigation and each reset of the holder
        /// search.
        /// </summary>
        public bool IsEnabledNextButton
        {
            get
            {
                return isEnabledNextButton;
            }
            set
            {
                isEnabledNextButton = value;
                OnPropertyChanged("IsEnabledNextButton");
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Every command here is created once and cached. NextCommand, BackCommand,
        /// FinishCommercialCards and LoadCommercialCardsCommand ignore the command parameter.
        /// </summary>
        public ICommand NextCommand
        {
            get { return nextCommand ?? (nextCommand = new RelayCommand(a => { NextStep(); })); }
        }

        public ICommand BackCommand
        {
            get { return backCommand ?? (backCommand = new RelayCommand(a => { BackStep(); }));  }
        }

        /// <summary>
        /// The command parameter's ToString() must be "True" or "False" in any letter case, or
        /// bool.Parse throws FormatException. A null parameter throws NullReferenceException before
        /// parsing.
        /// </summary>
        public ICommand CloseCommand
        {
            get { return closeCommand ?? (closeCommand = new RelayCommand(a => { Close(bool.Parse(a.ToString())); })); }
        }

        /// <summary>
        /// Bound to the Finish button, which ManageButtons shows only on the booking confirmation
        /// step.
        /// </summary>
        public ICommand FinishCommercialCards
        {
            get { return finishCommercialCards ?? (finishCommercialCards = new RelayCommand(a => { FinalStep(); })); }
        }

        /// <summary>
        /// Reloads the card definitions for the supplier currently selected in the first purchase
        /// step.
        /// </summary>
        public ICommand LoadCommercialCardsCommand
        {
            get { return loadCommercialCardsCommand ?? (loadCommercialCardsCommand = new RelayCommand(a => { LoadCommercialCards(); })); }
        }

        #endregion

        #region Events

        /// <summary>
        /// Attached to the window's Closing event. While a step is loading or a service call runs,
        /// the close request is cancelled, so the window stays open until IsBusy goes back to
        /// false.
        /// </summary>
        public void MainCommercialCardsViewModel_Closing(object sender, CancelEventArgs e)
        {
            if (IsBusy)
            {
                e.Cancel = true;
            }
        }

        public void MainCommercialCardsViewModel_Closed(object sender, EventArgs e)
        {
            if (!this.CloseWithCancel)
            {
                var originalSourceWindow = (ISmartpointWindow)sender;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Retrieves one card's details for the first purchase step's holder. When an earlier
        /// banner message blocks the call, or an exception is thrown before the result is read, the
        /// empty response created at the start is returned. A null service result is reported as an
        /// error and returned as null.
        /// </summary>
        public RetrieveCardDetailsResponse GetCardDetails(string cardReference)
        {
            RetrieveCardDetailsResponse retrieveCardDetailsResponse = new RetrieveCardDetailsResponse();
            try
            {
                // Any text already in the banner stops the call here. That text is shown again as
                // an error instead of being replaced.
                if (ValidationResultErrors.Any())
                {
                    SetValidationResultError();
                }
                else
                {
                    IsBusy = true;
                    var enterCardHolderVM = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
                    // warnings is passed by ref, so the service helper can append non-blocking
                    // messages to the shared list.
                    var retrieveCardDetailsTask = Task<RetrieveCardDetailsResponse>.Factory.StartNew(() => FactoryHelper.Instance.RetrieveCardDetailsFromViewModel(cardReference, enterCardHolderVM, ref this.warnings));
                    retrieveCardDetailsTask.WaitWithPumping();
                    // A faulted task is rethrown with only the aggregate message. The catch below
                    // then replaces it with the generic retrieval error text.
                    if (retrieveCardDetailsTask.IsFaulted)
                    {
                        throw new Exception(retrieveCardDetailsTask.Exception.Message);
                    }
                    retrieveCardDetailsResponse = retrieveCardDetailsTask.Result;
                    if (retrieveCardDetailsResponse == null)
                    {
                        ValidationResultErrors = Resources.ERROR_RETRIEVING_CARD_DETAILS;
                        SetValidationResultError();
                    }
                    else if (retrieveCardDetailsResponse.Errors.Any())
                    {
                        // Service errors are joined with "<br>" here, whereas ListToString joins
                        // lines with "\r\n".
                        ValidationResultErrors = string.Join("<br>", retrieveCardDetailsResponse.Errors);
                        SetValidationResultError();
                    }
                }

            }
            catch (Exception)
            {
                ValidationResultErrors = Resources.ERROR_RETRIEVING_CARD_DETAILS;
                SetValidationResultError();
            }
            finally
            {
                // Runs on every path, including the blocked one, where IsBusy was never set to
                // true.
                IsBusy = false;
            }
            return retrieveCardDetailsResponse;
        }

        /// <summary>
        /// The default result is the classCode as passed in, not the rewritten form. A code that
        /// does not end in ".SEG" is rebuilt from its last four characters: the fourth-from-last
        /// character, a dot, then the last three. For example "AB2XYZ" becomes "2.XYZ". Codes
        /// shorter than four characters make Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public string GetClassDescription(string classCode, string vendorCode)
        {
            string classDescription = classCode;
            if (!classCode.EndsWith(".SEG"))
            {
                classCode = string.Format("{0}.{1}", classCode.Substring(classCode.Length - 4, 1), classCode.Substring(classCode.Length - 3));

            }
            // Both matches ignore case. When the vendor is missing, FirstOrDefault yields a
            // default pair whose Value is null, and ?. then gives null. A null ClassDictionary
            // also gives null, so in both cases the original code is returned.
            var selectableItemModel = RailRestServicesHelper.Instance.ClassDictionary?.FirstOrDefault(x => x.Key.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase)).Value?
                .FirstOrDefault(x => x.Code.Equals(classCode, StringComparison.InvariantCultureIgnoreCase));
            if (selectableItemModel != null)
            {
                classDescription = selectableItemModel.Name;
            }
            return classDescription;
        }

        /// <summary>
        /// Unlike GetCarrierLogo, this returns null instead of throwing when the logos are not
        /// loaded or have no "*" entry.
        /// </summary>
        public BitmapImage GetDefaultCarrierLogo()
        {
            if (CarrierLogos == null || !CarrierLogos.ContainsKey("*"))
            {
                return null;
            }
            return CarrierLogos["*"];
        }

        /// <summary>
        /// Fetches the rail class list at most once per supplier and stores it in the shared
        /// RailRestServicesHelper.ClassDictionary under supplierCode. The request is sent with an
        /// empty vendor code. The result is stored even when errors were reported, so later calls
        /// for that supplier skip the fetch. The returned list holds only this call's errors.
        /// </summary>
        public System.Collections.Generic.List<string> FillClassDictionary(string supplierCode)
        {
            var errors = new System.Collections.Generic.List<string>();
            if (RailRestServicesHelper.Instance.ClassDictionary == null || !RailRestServicesHelper.Instance.ClassDictionary.ContainsKey(supplierCode))
            {
                // The background task is waited on here, so the method returns only after the list
                // has been stored.
                var classesTask = Task<ObservableCollection<SelectableItemModel>>.Factory.StartNew(() => GetRailRestServiceList(ReferenceDataType.Class, string.Empty, ref errors).ToObservableCollection());
                classesTask.WaitWithPumping();
                RailRestServicesHelper.Instance.ClassDictionary.Add(supplierCode, classesTask.Result);
            }
            return errors;
        }

        /// <summary>
        /// Any exception from GetCommercialCardDetails shows up as the error banner, including the
        /// joined service errors it throws. The finally block turns the busy indicator off again.
        /// </summary>
        public void LoadCommercialCards()
        {
            try
            {
                BusyIndicatorMessage = Resources.MESSAGE_LOADING_COMMERCIALCARDS;
                IsBusy = true;
                GetCommercialCardDetails();
            }
            catch (Exception ex)
            {
                SetErrors(ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Only the first purchase step can disable Next. It needs either passenger-details mode,
        /// which retrieves all the holder's cards, or valid card reference details; every other
        /// step leaves Next enabled.
        /// </summary>
        public bool CheckNextButtonEnabled()
        {
            bool nextButtonEnabled = true;
            if (ActualView is EnterCardHolderView)
            {
                EnterCardHolderViewModel enterCardHolderVM = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
                // The mode is checked first, so IsCardReferenceInformationValid is not called in
                // passenger-details mode.
                nextButtonEnabled = enterCardHolderVM.InformationType == InformationTypeRadioButton.PassengerDetails || enterCardHolderVM.IsCardReferenceInformationValid();
            }
            IsEnabledNextButton = nextButtonEnabled;
            return nextButtonEnabled;
        }
        /// <summary>
        /// Null or whitespace text hides the banner instead of showing an empty error box. Any
        /// other text is shown with error styling.
        /// </summary>
        public void SetErrors(string errorMessages)
        {
            this.ValidationResultErrors = errorMessages;
            if (!string.IsNullOrWhiteSpace(validationResultErrors))
            {
                SetValidationResultError();
            }
            else
            {
                ValidationResultErrorsVisibility = false;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Order matters: validate the current step, then load the next step's data, then move. If
        /// either stage leaves text in the banner, the user stays on the current step.
        /// CheckNextButtonEnabled runs on each path that does not return early.
        /// </summary>
        private void NextStep()
        {
            // Hides the previous message before validating. The text stays in
            // ValidationResultErrors until something overwrites it.
            ValidationResultErrorsVisibility = false;
            // Puts the current step's validation text into ValidationResultErrors. An empty string
            // means the step is valid.
            Validation();
            if (ValidationResultErrors.Any())
            {
                SetValidationResultError();
                return;
            }
            // Besides its own errors, LoadData lets step loaders assign the text returned by their
            // view model's LoadData to ValidationResultErrors. Any non-empty return therefore also
            // blocks the move.
            LoadData();

            if (ValidationResultErrors.Any())
            {
                SetValidationResultError();
            }
            else
            {
                // Computed again because LoadData does not move the wizard. On the last step this
                // is the current view.
                var nextView = GetNextView();
                if (warnings.Any())
                {
                    // Pending warnings are shown only on arrival at these two steps. On any other
                    // step they are kept for later.
                    if ((nextView is BookConfirmationDetailsView) || (nextView is EnterCommercialSubscriptionView))
                    {
                        ValidationResultErrors = string.Join("\r\n", warnings);
                        SetValidationResultWarning();
                        // Cleared after being shown, so the same warnings do not appear again on a
                        // later step.
                        warnings.Clear();
                    }
                }
                // The warning banner set just above stays visible on the new view, because moving
                // does not change ValidationResultErrorsVisibility.
                MoveForward();
            }
            CheckNextButtonEnabled();
        }

        /// <summary>
        /// Picks the step's own Validation method by the type of the current view and stores its
        /// text. The purchase booking confirmation step and the void summary step have no validator
        /// here, so for them the banner text is left as it was.
        /// </summary>
        private void Validation()
        {
            if (enumCard == EnumsCards.Purchase)
            {
                if (ActualView is EnterCardHolderView)
                {
                    ValidationResultErrors = ((EnterCardHolderViewModel)ActualView.DataContext).Validation();
                }
                else if (ActualView is EnterCommercialSubscriptionView)
                {
                    ValidationResultErrors = ((EnterCommercialSubscriptionViewModel)ActualView.DataContext).Validation();
                }
                else if (ActualView is DisplayShopView)
                {
                    ValidationResultErrors = ((DisplayShopViewModel)ActualView.DataContext).Validation();
                }
                else if (ActualView is SummaryPurchaseView)
                {
                    ValidationResultErrors = ((SummaryPurchaseViewModel)ActualView.DataContext).Validation();
                }
            }

            if (enumCard == EnumsCards.Void)
            {
                if (ActualView is VoidEnterCardHolderDetailsView)
                {
                    ValidationResultErrors = ((VoidEnterCardHolderDetailsViewModel)ActualView.DataContext).Validation();
                }
                else if (ActualView is VoidSelectCardView)
                {
                    ValidationResultErrors = ((VoidSelectCardViewModel)ActualView.DataContext).Validation();
                }
            }
        }
        /// <summary>
        /// Runs inside LoadData's background task. Card definitions are cached per supplier on the
        /// subscription step's view model, which is a separate cache from the first step's. A
        /// service error throws with all errors joined, which faults the task, and nothing is
        /// cached.
        /// </summary>
        private void PopulateCommercialCardsData(EnterCommercialSubscriptionViewModel enterCommercialCardsVM, EnterCardHolderViewModel enterCardHolderVM, ref System.Collections.Generic.List<string> errors)
        {
            if (!enterCommercialCardsVM.CommercialCardsCache.ContainsKey(enterCardHolderVM.SupplierCode))
            {
                var commercialCards = GetCommercialCardsFromRCS(enterCardHolderVM.SupplierCode, ref errors);
                if (!errors.Any())
                {
                    enterCommercialCardsVM.CommercialCardsCache.Add(enterCardHolderVM.SupplierCode, commercialCards);
                }
                else
                {
                    throw new Exception(string.Join("\r\n", errors));
                }
            }
            // The indexer cannot miss here: either the key was already cached or it was just
            // added.
            commercialCardsData = enterCommercialCardsVM.CommercialCardsCache[enterCardHolderVM.SupplierCode];
        }
        /// <summary>
        /// A null or blank message becomes an empty string, so the busy indicator never binds to
        /// null text.
        /// </summary>
        public void SetBusyIndicator(bool showBusy, string message)
        {
            BusyIndicatorMessage = string.IsNullOrWhiteSpace(message) ? string.Empty : message;
            IsBusy = showBusy;
        }
        /// <summary>
        /// Prepares the step that follows ActualView, choosing the loader by the next view's type.
        /// The purchase subscription step is loaded inline below. Errors go into a local list, and
        /// for exceptions the inner message is used when there is one. The finally block shows any
        /// collected errors as an error banner and always turns the busy indicator off.
        /// </summary>
        private void LoadData()
        {
            var errors = new System.Collections.Generic.List<string>();
            try
            {
                var nextView = GetNextView();
                if (nextView is SummaryPurchaseView)
                {
                    LoadSummaryPurchaseView(nextView);
                }
                else if (nextView is EnterCommercialSubscriptionView)
                {
                    BusyIndicatorMessage = Resources.MESSAGE_LOADING_COMMERCIALCARDS;
                    IsBusy = true;
                    var enterCardHolderVM = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
                    var enterCommercialCardsVM = GetDataContextFromViewType<EnterCommercialSubscriptionViewModel, EnterCommercialSubscriptionView>();
                    // Reset on every load, so the passenger details pane shows only when the
                    // current holder input uses a card reference.
                    enterCommercialCardsVM.ShowPaxDetails = false;
                    if (enterCardHolderVM != null)
                    {
                        if (enterCardHolderVM.InformationType.Equals(InformationTypeRadioButton.CardReference))
                        {
                            enterCommercialCardsVM.ShowPaxDetails = true;
                        }
                        // Both service calls share the captured errors list by ref. A failure in
                        // PopulateCommercialCardsData throws before the cards are retrieved.
                        var retrieveCardsTask = Task<RetrieveCardsResponse>.Factory.StartNew(() =>
                        {
                            PopulateCommercialCardsData(enterCommercialCardsVM, enterCardHolderVM, ref errors);
                            // The void flow passes true in this position, where this call passes
                            // false together with the holder display view model.
                            return FactoryHelper.Instance.RetrieveCardsFromViewModel(enterCardHolderVM, ref errors, false, enterCardHolderVM.DisplayCardHolderViewModel);
                        });
                        retrieveCardsTask.WaitWithPumping();
                        // The rethrown exception carries only the aggregate message and no inner
                        // exception, so the catch below reports that message.
                        if (retrieveCardsTask.IsFaulted)
                        {
                            throw new Exception(retrieveCardsTask.Exception.Message);
                        }
                        // On service errors the step view model is not loaded. The finally block
                        // shows the errors instead.
                        if (!errors.Any())
                        {
                            var enterCommercialSubscriptionVM = (EnterCommercialSubscriptionViewModel)nextView.DataContext;
                            int age = 0;
                            string passengerTypeCode = string.Empty;

                            // The passenger type code comes from one of three sources, in order:
                            // the date of birth entered in passenger-details mode, the found
                            // holder's date in "MM/dd/yyyy" form such as "03/25/1980", or the
                            // default age and code from the resources.
                            if (enterCardHolderVM.InformationType.Equals(InformationTypeRadioButton.PassengerDetails))
                            {
                                // DateOfBirth.Value throws InvalidOperationException when no date
                                // was entered. The catch below turns that into an error message.
                                age = PassengerHelper.Instance.CalculateAgeFromDateOfBirth(enterCardHolderVM.DateOfBirth.Value);
                                passengerTypeCode = PassengerHelper.Instance.GetPassengerTypeCode(age);
                            }
                            else if (!string.IsNullOrEmpty(enterCardHolderVM.DisplayCardHolderViewModel.FormattedDateOfBirth))
                            {
                                // ParseExact accepts only "MM/dd/yyyy" in invariant culture. Any
                                // other form throws FormatException, which the catch reports as an
                                // error.
                                age = PassengerHelper.Instance.CalculateAgeFromDateOfBirth(DateTime.ParseExact(enterCardHolderVM.DisplayCardHolderViewModel.FormattedDateOfBirth, "MM/dd/yyyy", CultureInfo.InvariantCulture));
                                passengerTypeCode = PassengerHelper.Instance.GetPassengerTypeCode(age);
                            }
                            else
                            {
                                age = int.Parse(NonLocalizableResources.DEFAULT_ADT_AGE);
                                passengerTypeCode = NonLocalizableResources.DEFAULT_PASSENGERPTC;
                            }
                            // Supplier codes are passed through GetRealCarrierCode, so for example
                            // "BS" and "NS" reach the subscription step as "BN".
                            enterCommercialSubscriptionVM.CarrierDataCodes = enterCardHolderVM.SuppliersCode.Select(s => GetRealCarrierCode(s.Code)).ToList();

                            // Replaces the warnings field with the list this step returns.
                            // NextStep then shows those warnings, because the next view is the
                            // subscription step.
                            warnings = enterCommercialSubscriptionVM.LoadData(commercialCardsData, enterCardHolderVM.SupplierCode, retrieveCardsTask.Result, passengerTypeCode, enterCardHolderVM.DisplayCardHolderViewModel);
                        }
                    }
                }
                else if (nextView is BookConfirmationDetailsView)
                {
                    LoadBookConfirmationDetailsView(nextView);
                }
                else if (nextView is DisplayShopView)
                {
                    LoadDisplayShopView(nextView);
                }
                else if (nextView is VoidSelectCardView)
                {
                    LoadVoidSelectCardView(nextView);
                }
                else if (nextView is VoidSummaryPurchaseView)
                {
                    LoadVoidSummaryPurchaseView(nextView);
                }
            }
            catch(Exception ex)
            {
                // Takes the inner exception's message when there is one, otherwise the exception's
                // own message.
                errors.Add(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
            }
            finally
            {
                if (errors.Any())
                {
                    ValidationResultErrors = ListToString(errors);
                    SetValidationResultError();
                }
                IsBusy = false;
            }
        }

        /// <summary>
        /// Invokes the plugin command named in settings, if any, and passes its result to
        /// CreateXmlFile. With no command name configured, an empty dictionary is passed on.
        /// </summary>
        private void CallRetrieveService(Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels.BookResults bookResults)
        {
            Dictionary<string, object> invokeResult = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(Settings.Default.APIRailCardPluginInvokeMethodName))
            {
                 invokeResult = CoreHelper.Instance.InvokePluginCommand(Settings.Default.APIRailCardPluginInvokeMethodName);
            }
            CreateXmlFile(invokeResult, bookResults);
        }

        /// <summary>
        /// Builds a RailCommercialCard from the booking result and the shop, summary, subscription
        /// and holder step view models, then serializes it into the configured back-office folder.
        /// Problems with the folder become entries in warnings instead of exceptions. Other
        /// exceptions reach LoadBookConfirmationDetailsView, which records them as warnings.
        /// </summary>
        private void CreateXmlFile(Dictionary<string, object> invokeResult, Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels.BookResults bookResults)
        {
            try
            {
                DisplayShopViewModel nextDisplayShopViewModel = GetDataContextFromViewType<DisplayShopViewModel, DisplayShopView>();
                SummaryPurchaseViewModel nextSummaryPurchaseViewModel = GetDataContextFromViewType<SummaryPurchaseViewModel, SummaryPurchaseView>();
                EnterCardHolderViewModel nextCardHolderViewModel = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
                EnterCommercialSubscriptionViewModel nextCommercialSubscriptionViewModel = GetDataContextFromViewType<EnterCommercialSubscriptionViewModel, EnterCommercialSubscriptionView>();

                Dictionary<string, object> railCardObject = invokeResult;

                RailCommercialCard railCommercialCard = FactoryHelper.Instance.BookResultToRailCommercialCard(
                    bookResults,
                    nextDisplayShopViewModel.DisplayShopModel,
                    nextSummaryPurchaseViewModel,
                    nextCommercialSubscriptionViewModel,
                    nextCardHolderViewModel);
                // Only the first entry's value is used. It is cast to string and parsed as XML, so
                // a non-string value throws InvalidCastException and malformed text throws
                // XmlException.
                if (railCardObject != null && railCardObject.Count > 0)
                {
                    railCommercialCard.AdditionalInfo = GetElement((string)railCardObject.First().Value);
                }
                XmlSerializer serializer = new XmlSerializer(typeof(RailCommercialCard));
                var path = Settings.Default.APIRailCardBackOfficeFileLocation;


                // The card number is the Reference of the first discount code that has both an
                // effective date and an expiry date. When the passenger has no discount code list,
                // it is the empty string.
                var cardNumber = bookResults.PassengerDetails.DiscountCode != null ? bookResults.PassengerDetails.DiscountCode.Find(x => !string.IsNullOrEmpty(x.EffectiveDate) && !string.IsNullOrEmpty(x.ExpireDate)).Reference : string.Empty; 

                // The file name depends only on the card number and the current minute, so two
                // writes for the same card within one minute use the same name.
                var fileName = GetFileName(cardNumber);
                var fileFullPath = System.IO.Path.Combine(path, fileName);
                // Replaces the warnings field with the result of the folder check, so after this
                // line it holds only folder problems.
                warnings = CheckWriteXmlFile(path, fileFullPath);
                if (!warnings.Any())
                {
                    // Passing false to StreamWriter overwrites an existing file of the same name
                    // instead of appending to it.
                    TextWriter myStream = new StreamWriter(fileFullPath, false);
                    serializer.Serialize(myStream, railCommercialCard);
                    myStream.Close();
                }
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        private string GetFileName()
        {
            return NonLocalizableResources.FILE_NAME + DatetimeExtensionMethods.ToYYYYMMDDFormatString(DateTime.Now) + "T" + DatetimeExtensionMethods.ToHHMMFormatString(DateTime.Now) + "_" + Guid.NewGuid().ToString() + NonLocalizableResources.FILE_EXTENSIONS;
        }

        /// <summary>
        /// Builds "card-ddMMyy-H-m" plus the extension from the resources. Day and month are two
        /// digits and the year is its last two digits. Hour and minute are not padded, so 9:07
        /// gives "-9-7".
        /// </summary>
        private string GetFileName(string cardNumber)
        {
            return $"{cardNumber}-{DateTime.Now.Day.ToString("00")}{DateTime.Now.Month.ToString("00")}{DateTime.Now.Year.ToString().Substring(2, 2)}-{DateTime.Now.Hour}-{DateTime.Now.Minute}{NonLocalizableResources.FILE_EXTENSIONS}";
        }

        /// <summary>
        /// Returns the problems found with the target folder, and an empty list means the file can
        /// be written. The checks run in this order: empty path, folder exists, write access. Each
        /// problem message contains the full file path, except the missing-folder message, which
        /// contains the folder path and the setting's name.
        /// </summary>
        private System.Collections.Generic.List<string> CheckWriteXmlFile(string path, string fileFullPath)
        {
            var errors = new System.Collections.Generic.List<string>();

            #region path validate

            if (string.IsNullOrEmpty(path))
            {
                errors.Add(Resources.ERROR_FILE_PATH_EMPTY);
            }
            else
            {
                // string.Normalize applies Unicode normalization form C to the configured path
                // before the folder is checked.
                var pathDirectoryInfo = new DirectoryInfo(path.Normalize());
                if (pathDirectoryInfo.Exists)
                {
                    try
                    {
                        if (!UserSecurityHelper.Instance.HasAccess(pathDirectoryInfo, System.Security.AccessControl.FileSystemRights.Write))
                        {
                            errors.Add(string.Format(Resources.ERROR_FILE_PATH_NOT_PERMISSION, fileFullPath));
                        }
                    }
                    catch (Exception)
                    {
                        errors.Add(string.Format(Resources.ERROR_FILE_PATH_NOT_PERMISSION, fileFullPath));
                    }
                }
                else
                {
                    errors.Add(string.Format(Resources.ERROR_FILE_PATH_NOT_EXIST, path, nameof(Settings.Default.APIRailCardBackOfficeFileLocation)));
                }
            }
            #endregion

            return errors;
        }

        /// <summary>
        /// Parses the text into a new XmlDocument and returns its root element. The element keeps a
        /// link to that document.
        /// </summary>
        private static XmlElement GetElement(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }
        /// <summary>
        /// Maps each reference-data item to a Code and a Name, and uses Value when Description is
        /// empty. When the errors list already has any entry, the result is empty. This includes
        /// errors left in the shared list by earlier calls.
        /// </summary>
        private System.Collections.Generic.List<Fenvato.Smartpoint.Plugins.CommercialCards.Models.SelectableItemModel> GetRailRestServiceList(ReferenceDataType category, string vendorCode, ref System.Collections.Generic.List<string> errors)
        {
            var request = GetRailRestServiceRequest(category, vendorCode);
            System.Collections.Generic.List<RailRestServiceResponse> railCollectionResult = FactoryHelper.Instance.RailRestServiceGet(request, ref errors);

            System.Collections.Generic.List<SelectableItemModel> railCollection = new System.Collections.Generic.List<SelectableItemModel>();
            if (!errors.Any())
            {
                foreach (var item in railCollectionResult)
                {
                    var selectableItemModel = new SelectableItemModel
                    {
                        Code = item.Code,
                        Name = string.IsNullOrEmpty(item.Description) ? item.Value : item.Description,
                    };
                    railCollection.Add(selectableItemModel);
                }
            }
            return railCollection;
        }

        /// <summary>
        /// Clears the banner, steps back one view and re-checks Next. No validation runs when going
        /// back.
        /// </summary>
        private void BackStep()
        {
            ValidationResultErrorsVisibility = false;
            MoveBackward();
            CheckNextButtonEnabled();
        }

        private void MoveForward()
        {
            ActualView = GetNextView();
        }

        /// <summary>
        /// Returns the view after ActualView, or ActualView itself on the last step. In the
        /// three-step void list, index 2 fails the check 2 &lt; 2, so the summary view is returned
        /// again. If ActualView is not in the list, IndexOf gives -1 and the first view is
        /// returned.
        /// </summary>
        private UserControl GetNextView()
        {
            UserControl nextView = ActualView;
            int index = CommercialCardsViews.IndexOf(ActualView);
            if (index < CommercialCardsViews.Count - 1)
            {
                nextView = CommercialCardsViews[index + 1];
            }
            return nextView;
        }

        private void MoveBackward()
        {
            ActualView = GetPrevView();
        }

        /// <summary>
        /// Returns the view before ActualView, or ActualView itself when it is the first view or is
        /// not in the list.
        /// </summary>
        private UserControl GetPrevView()
        {
            UserControl prevView = ActualView;
            int index = CommercialCardsViews.IndexOf(ActualView);
            if (index > 0)
            {
                prevView = CommercialCardsViews[index - 1];
            }
            return prevView;
        }

        /// <summary>
        /// Closes the first registered window whose ID is this plugin's screen ID, and does nothing
        /// when there is none. The Closing handler can still cancel the close while IsBusy is true.
        /// </summary>
        private void Close(bool isFinalize = false)
        {
            ISmartpointWindow currentWindow = UIHelper.Instance.SmartpointWindows.FirstOrDefault(w => w.SmartWindowID.Equals(NonLocalizableResources.SCREEN_ID));
            if (currentWindow != null)
            {
                currentWindow.Close();
            }
        }

        /// <summary>
        /// Joins messages with "\r\n". An empty list gives an empty string.
        /// </summary>
        private static string ListToString(System.Collections.Generic.List<string> list)
        {
            return string.Join("\r\n", list);
        }

        /// <summary>
        /// Ensures the class list for the supplier is cached, builds the shop request and calls the
        /// shop service. Shop warnings are added to the errors, so they block the move like errors
        /// do. The display shop view model is loaded only when there are no errors.
        /// </summary>
        private void LoadDisplayShopView(UserControl nextView)
        {
            BusyIndicatorMessage = Resources.MESSAGE_LOADING_COMMERCIALCARDS;
            IsBusy = true;
            EnterCardHolderViewModel enterCardHolderViewModel = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
            EnterCommercialSubscriptionViewModel enterCommercialCardsViewModel = GetDataContextFromViewType<EnterCommercialSubscriptionViewModel, EnterCommercialSubscriptionView>();
            var errors = new System.Collections.Generic.List<string>();
            // This replaces the new list with the one FillClassDictionary returns. Its errors
            // carry over into the shop call below, which appends to the same list.
            errors = FillClassDictionary(enterCardHolderViewModel.SupplierCode);
            RequestShopCommercialCardsDomainModel request = GetRequestShopCommercialCards();
            var shopDetailsTask = Task<CommercialCardsShopResponseDomainModel>.Factory.StartNew(() => FactoryHelper.Instance.GetShopDetails(request, ref errors));
            shopDetailsTask.WaitWithPumping();
            if (shopDetailsTask.IsFaulted)
            {
                errors.Add(shopDetailsTask.Exception.Message);
            }
            else if (shopDetailsTask.Result.Warnings !=null && shopDetailsTask.Result.Warnings.Any())
            {
                errors.AddRange(shopDetailsTask.Result.Warnings);
            }
            if (errors.Any())
            {
                ValidationResultErrors = ListToString(errors);
                // Shows the text without calling SetValidationResultError, so the banner keeps its
                // previous color and icon.
                ValidationResultErrorsVisibility = true;
            }
            else
            {
                DisplayShopViewModel nextDisplayShopVM = (DisplayShopViewModel)nextView.DataContext;
                CommercialCardType commercialCardType;
                // The discount card's CardType text must match a CommercialCardType name exactly,
                // in the same letter case, or be numeric text. Anything else falls back to Both.
                if (!Enum.TryParse(enterCommercialCardsViewModel.SelectedDiscountCard.CardType, out commercialCardType))
                {
                    commercialCardType = CommercialCardType.Both;
                }
                // The traveler name is first name, a space, then last name, and a missing part
                // becomes empty text. The class list lookup ignores case, and FillClassDictionary
                // above adds the entry when it was missing.
                nextDisplayShopVM.LoadData(shopDetailsTask.Result, GetCarrierLogo(enterCardHolderViewModel?.SupplierCode), enterCardHolderViewModel?.FirstName + " " + enterCardHolderViewModel?.LastName, enterCommercialCardsViewModel, RailRestServicesHelper.Instance.ClassDictionary.First(x => x.Key.Equals(enterCardHolderViewModel.SupplierCode, StringComparison.InvariantCultureIgnoreCase)).Value, commercialCardType);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Fills summaryPurchaseModel from the holder step and the period selected in the shop
        /// step. It then makes sure payment and fulfilment lists are cached for the supplier, finds
        /// a card reference and loads the holder's address and contact details. Finally it gives
        /// everything to the summary view model, whose returned text becomes the banner.
        /// </summary>
        private void LoadSummaryPurchaseView(UserControl nextView)
        {
            BusyIndicatorMessage = Resources.MESSAGE_LOADING_COMMERCIALCARDS;
            IsBusy = true;
            SummaryPurchaseViewModel nextSummaryPurchaseVM = (SummaryPurchaseViewModel)nextView.DataContext;
            EnterCommercialSubscriptionViewModel enterCommercialSubscriptionVM = GetDataContextFromViewType<EnterCommercialSubscriptionViewModel, EnterCommercialSubscriptionView>();
            var errors = new System.Collections.Generic.List<string>();
            // This local list hides the warnings field. It is copied into the field only when it
            // ends up non-empty.
            var warnings = new System.Collections.Generic.List<string>();
            var referenceNumber = enterCommercialSubscriptionVM.CardReferenceNumber;
            // First throws when the view is missing. The ?. after it only guards against a null
            // DataContext.
            UserControl predecessorView = CommercialCardsViews.First(v => v.GetType() == typeof(EnterCardHolderView));
            EnterCardHolderViewModel enterCardHolderVM = (EnterCardHolderViewModel)predecessorView?.DataContext;
            DisplayShopViewModel displayShopViewModel = (DisplayShopViewModel)CommercialCardsViews.First(v => v.GetType() == typeof(DisplayShopView))?.DataContext;
            if (displayShopViewModel != null && enterCardHolderVM!=null)
            {
                // Uses the first selected period across all containers. First throws
                // InvalidOperationException when no period is selected.
                Period selectedDiscountCard = displayShopViewModel.PeriodContainers.SelectMany(x => x.Periods.Where(m => m.IsSelected)).ToList().First();
            
                if (summaryPurchaseModel != null)
                {
                    summaryPurchaseModel.LastName = enterCardHolderVM?.LastName;
                    summaryPurchaseModel.FirstName = enterCardHolderVM?.FirstName;
                    if (enterCardHolderVM != null)
                    {
                        if(enterCardHolderVM.DateOfBirth.HasValue)
                        {
                            summaryPurchaseModel.DateOfBirth = enterCardHolderVM.DateOfBirth.Value;
                        }
                        else
                        {
                            // This fallback uses the found holder's date in "MM/dd/yyyy" form,
                            // parsed in invariant culture.
                            summaryPurchaseModel.DateOfBirth = DateTime.ParseExact(enterCardHolderVM.DisplayCardHolderViewModel.FormattedDateOfBirth, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        summaryPurchaseModel.DateOfBirth = DateTime.MinValue;
                    }
                
                    summaryPurchaseModel.SupplierCode = enterCardHolderVM?.SupplierCode;
                    summaryPurchaseModel.CardName = displayShopViewModel.DisplayShopModel.CardTypeText;
                    summaryPurchaseModel.PurchaseType = selectedDiscountCard.TypeOfSale;
                    summaryPurchaseModel.ZoneFrom = displayShopViewModel.DisplayShopModel.ZoneFrom;
                    summaryPurchaseModel.ZoneTo = displayShopViewModel.DisplayShopModel.ZoneTo;
                    // The "G" format gives the short date and long time in the user's current
                    // culture.
                    summaryPurchaseModel.ValidFrom = selectedDiscountCard.ValidFrom.ToString("G",CultureInfo.CurrentCulture);
                    summaryPurchaseModel.ValidTo = selectedDiscountCard.ExpirationDate.ToString("G", CultureInfo.CurrentCulture);
                    summaryPurchaseModel.SupplierName = displayShopViewModel.DisplayShopModel.VendorDescription;
                    // The class fields may contain HTML entities, so they are decoded for display.
                    // For example "&amp;" becomes "&".
                    summaryPurchaseModel.CabinClassCode = WebUtility.HtmlDecode(selectedDiscountCard.ClassCode);
                    summaryPurchaseModel.CabinClassCodeCode = WebUtility.HtmlDecode(selectedDiscountCard.ClassCodeCode);
                    summaryPurchaseModel.CabinClassName = WebUtility.HtmlDecode(selectedDiscountCard.ClassDescription);
                    summaryPurchaseModel.Equipment = selectedDiscountCard.Equipement;
                    summaryPurchaseModel.TariffCode = selectedDiscountCard.PeriodIdentifier;
                    summaryPurchaseModel.PassengerTypeCode = selectedDiscountCard.PassengerTypeCode;
                    summaryPurchaseModel.Price = selectedDiscountCard.OriginalPrice;
                    summaryPurchaseModel.Currency = selectedDiscountCard.Currency;
                    summaryPurchaseModel.Discount = selectedDiscountCard.OriginalPercentage;
                    // Payment types are fetched once per supplier, with a case-insensitive key
                    // check. The result is stored only when the task did not fault, and service
                    // errors stay in errors, so they block the move further down.
                    if (RailRestServicesHelper.Instance.PaymentDictionary == null || !RailRestServicesHelper.Instance.PaymentDictionary.Any(x => x.Key.Equals(summaryPurchaseModel.SupplierCode, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        var paymentTypeTask = Task<ObservableCollection<SelectableItemModel>>.Factory.StartNew(() => GetRailRestServiceList(ReferenceDataType.Payment, summaryPurchaseModel.SupplierCode, ref errors).ToObservableCollection());
                        paymentTypeTask.WaitWithPumping();
                        if (paymentTypeTask.IsFaulted)
                        {
                            errors.Add(paymentTypeTask.Exception.Message);
                        }
                        else
                        {
                            RailRestServicesHelper.Instance.PaymentDictionary.Add(summaryPurchaseModel.SupplierCode, paymentTypeTask.Result);
                        }
                    }
                    // Fulfilment types are cached the same way. Because errors is shared, any
                    // earlier error makes this fetch return an empty list.
                    if (RailRestServicesHelper.Instance.FulfilmentDictionary == null || !RailRestServicesHelper.Instance.FulfilmentDictionary.Any(x => x.Key.Equals(summaryPurchaseModel.SupplierCode, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        var fulfilmentTask = Task<ObservableCollection<SelectableItemModel>>.Factory.StartNew(() => GetRailRestServiceList(ReferenceDataType.Fulfilment, summaryPurchaseModel.SupplierCode, ref errors).ToObservableCollection());
                        fulfilmentTask.WaitWithPumping();
                        if (fulfilmentTask.IsFaulted)
                        {
                            errors.Add(fulfilmentTask.Exception.Message);
                        }
                        else
                        {
                            RailRestServicesHelper.Instance.FulfilmentDictionary.Add(summaryPurchaseModel.SupplierCode, fulfilmentTask.Result);
                        }
                    }
                    // Makes the current supplier's card definitions available to other code
                    // through the shared helper.
                    RailRestServicesHelper.Instance.CardDefinitions = commercialCardsData;

                    // When no reference was entered in the subscription step, the holder's cards
                    // are looked up and the first card's reference number is used.
                    if (string.IsNullOrEmpty(referenceNumber))
                    {
                        Task<RetrieveCardsResponse> retrieveCardsTask = Task<RetrieveCardsResponse>.Factory.StartNew(() => FactoryHelper.Instance.RetrieveCardsFromViewModel(enterCardHolderVM, ref errors));
                        retrieveCardsTask.WaitWithPumping();
                        if (retrieveCardsTask.IsFaulted)
                        {
                            throw new Exception(retrieveCardsTask.Exception.Message);
                        }
                        else if (retrieveCardsTask.Result?.CardList != null && retrieveCardsTask.Result.CardList.Any() && retrieveCardsTask.Result.CardList[0].ReferenceNumber != null)
                        {
                            referenceNumber = retrieveCardsTask.Result.CardList[0].ReferenceNumber;
                        }
                    }


                    // If still no reference was found, the reference typed in the first step is
                    // used.
                    var cardReferenceNumberForSummary = string.IsNullOrEmpty(referenceNumber) ? enterCardHolderVM.CardReference : referenceNumber;

                    if (!string.IsNullOrEmpty(cardReferenceNumberForSummary))
                    {
                        // Problems from the detail call go to the local warnings list and not to
                        // errors, so they do not block the move.
                        Task<RetrieveCardDetailsResponse> retrieveCardDetailsTask = Task<RetrieveCardDetailsResponse>.Factory.StartNew(() => FactoryHelper.Instance.RetrieveCardDetailsFromViewModel(cardReferenceNumberForSummary, enterCardHolderVM, ref warnings));
                        retrieveCardDetailsTask.WaitWithPumping();
                        if (retrieveCardDetailsTask.IsFaulted)
                        {
                            throw new Exception(retrieveCardDetailsTask.Exception.Message);
                        }
                        RetrieveCardDetailsResponse retrieveCardDetailsResponse = retrieveCardDetailsTask.Result;
                        nextSummaryPurchaseVM.AddressLine = retrieveCardDetailsResponse?.PassengerDetails?.SubscriptionAddress?.AddressLine;
                        // CardReference shows the number entered in the subscription step, even
                        // when the details were found through another reference.
                        nextSummaryPurchaseVM.CardReference = enterCommercialSubscriptionVM.CardReferenceNumber;
                        nextSummaryPurchaseVM.City = retrieveCardDetailsResponse?.PassengerDetails?.SubscriptionAddress?.City;
                        nextSummaryPurchaseVM.PostalCode = retrieveCardDetailsResponse?.PassengerDetails?.SubscriptionAddress?.PostalCode;
                        nextSummaryPurchaseVM.Telephone = retrieveCardDetailsResponse?.PassengerDetails?.PhoneNumber;
                        nextSummaryPurchaseVM.EMail = retrieveCardDetailsResponse?.PassengerDetails?.EmailAddress;
                        nextSummaryPurchaseVM.CountryCode = retrieveCardDetailsResponse?.PassengerDetails?.SubscriptionAddress?.CountryCode;
                    }
                    if (warnings.Any())
                    {
                        this.warnings = warnings;
                        Trace.TraceWarning(ListToString(warnings));
                    }
                    if (errors.Any())
                    {
                        ValidationResultErrors = ListToString(errors);
                        // Service errors are shown without error styling, and the summary view
                        // model is not loaded.
                        ValidationResultErrorsVisibility = true;
                    }
                    else
                    {
                        // Both lists get an unassigned placeholder first. The fulfilment list is
                        // also filtered to the codes the selected period allows.
                        nextSummaryPurchaseVM.PaymentDictionary = FillSummaryPurchaseCollection(RailRestServicesHelper.Instance.PaymentDictionary.First(x => x.Key.Equals(summaryPurchaseModel.SupplierCode, StringComparison.InvariantCultureIgnoreCase)).Value);
                        var fulfilmentItems = RailRestServicesHelper.Instance.FulfilmentDictionary.First(x => x.Key.Equals(summaryPurchaseModel.SupplierCode, StringComparison.InvariantCultureIgnoreCase)).Value;
                        // FulfilmentTypeCode is treated as a list of codes separated by spaces.
                        // Padding it and each code with spaces makes only whole codes match: " TOD
                        // PAH " contains " PAH " but not " PA ".
                        var fulfilmentList = " " + selectedDiscountCard.FulfilmentTypeCode + " ";
                        nextSummaryPurchaseVM.FulfilmentDictionary = FillSummaryPurchaseCollection(fulfilmentItems.Where(y => fulfilmentList.Contains(" " + y.Code + " ")).ToObservableCollection());
                        // Non-empty text returned by the summary view model becomes the banner
                        // text, and NextStep then does not move.
                        ValidationResultErrors = nextSummaryPurchaseVM.LoadData(summaryPurchaseModel, this, GetCarrierLogo(enterCardHolderVM?.SupplierCode), enterCommercialSubscriptionVM.CardReferenceNumber, nextSummaryPurchaseVM.CountryCode);
                        
                    }
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Returns a new collection that starts with the unassigned code and then holds a copy of
        /// each item with its Name HTML-decoded. The cached source collection is not changed.
        /// </summary>
        private static ObservableCollection<Fenvato.Smartpoint.Plugins.CommercialCards.Models.SelectableItemModel> FillSummaryPurchaseCollection(ObservableCollection<Fenvato.Smartpoint.Plugins.CommercialCards.Models.SelectableItemModel> collection)
        {
            var result = new ObservableCollection<Fenvato.Smartpoint.Plugins.CommercialCards.Models.SelectableItemModel>();
            result.Add(new Fenvato.Smartpoint.Plugins.CommercialCards.Models.SelectableItemModel { Code = NonLocalizableResources.UNASSIGNED_CODE, Name = NonLocalizableResources.UNASSIGNED_TEXT });
            foreach (var item in collection)
            {
                result.Add(new Fenvato.Smartpoint.Plugins.CommercialCards.Models.SelectableItemModel { Code = item.Code, Name = WebUtility.HtmlDecode(item.Name) });
            }
            return result;
        }

        /// <summary>
        /// Builds the list of cards the holder can void. Earlier results are kept only when the
        /// user searches by holder details, the name, date of birth and supplier are unchanged, and
        /// more than one card is already listed. In every other case the selection is cleared and
        /// the cards are loaded again. For example, returning with the same details and two cards
        /// listed keeps both cards and the selection, while a single card is always reloaded.
        /// </summary>
        private void LoadVoidSelectCardView(UserControl nextView)
        {
            BusyIndicatorMessage = Resources.MESSAGE_LOADING_COMMERCIALCARDS;
            IsBusy = true;
            VoidSelectCardViewModel voidSelectCardVM = (VoidSelectCardViewModel)nextView.DataContext;
            UserControl predecessorView = CommercialCardsViews.First(v => v.GetType() == typeof(VoidEnterCardHolderDetailsView));
            VoidEnterCardHolderDetailsViewModel voidEnterCardHolderVM = (VoidEnterCardHolderDetailsViewModel)predecessorView.DataContext;
            var errors = new System.Collections.Generic.List<string>();
            if (voidSelectCardVM == null || voidEnterCardHolderVM == null)
            {
                summaryPurchaseModel = new SummaryPurchaseModel();
                errors.Add(Resources.MESSAGE_INTERNAL_DATA_ERROR);
            }
            else
            {
                //If the user put other data, includes card reference or loads again.
                if (!(voidEnterCardHolderVM.RadioButtonEnterDetailsChecked
                    && summaryPurchaseModel.LastName == voidEnterCardHolderVM.LastName
                    && summaryPurchaseModel.FirstName == voidEnterCardHolderVM.FirstName
                    && summaryPurchaseModel.DateOfBirth == (voidEnterCardHolderVM.DateOfBirth ?? DateTime.MinValue)
                    && summaryPurchaseModel.SupplierCode == voidEnterCardHolderVM.SupplierCode
                    && voidSelectCardVM.VoidableCardDictionary.Count>1))
                {
                    voidSelectCardVM.SelectedCard = null;
                    voidSelectCardVM.VoidableCardDictionary = new ObservableCollection<SelectableItemSummaryModel>();

                    // This must be set before the parallel loop below, because GetItemSummaryModel
                    // copies its holder fields from this model.
                    this.summaryPurchaseModel = new SummaryPurchaseModel
                    {
                        LastName = voidEnterCardHolderVM.LastName,
                        FirstName = voidEnterCardHolderVM.FirstName,
                        DateOfBirth = voidEnterCardHolderVM.DateOfBirth.HasValue ? voidEnterCardHolderVM.DateOfBirth.Value : DateTime.MinValue,
                        SupplierCode = voidEnterCardHolderVM.SupplierCode,
                        SupplierName = voidEnterCardHolderVM.SuppliersCode.FirstOrDefault(code => code.Code == voidEnterCardHolderVM.SupplierCode)?.Name
                    };
                    RetrieveCardsResponse retrieveCardsResponse = null;
                    // In details mode the service searches the holder's cards. In reference mode a
                    // one-card list is built from the entered reference, with an empty card type.
                    if (voidEnterCardHolderVM.RadioButtonEnterDetailsChecked)
                    {
                        var findCardTask = Task<RetrieveCardsResponse>.Factory.StartNew(() => FactoryHelper.Instance.RetrieveCardsFromViewModel(voidEnterCardHolderVM, ref errors, true));
                        findCardTask.WaitWithPumping();
                        if (findCardTask.IsFaulted)
                        {
                            errors.Add(findCardTask.Exception?.Message);
                        }
                        else
                        {
                            retrieveCardsResponse = findCardTask.Result;
                        }
                    }
                    else
                    {
                        retrieveCardsResponse = new RetrieveCardsResponse
                        {
                            CardList = new Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels.Card[1]
                        };
                        retrieveCardsResponse.CardList[0] = new Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels.Card
                        {
                            Type = new CardType(),
                            ReferenceNumber = voidEnterCardHolderVM.CardReference
                        };
                    }
                    if (retrieveCardsResponse?.CardList != null && retrieveCardsResponse.CardList.Any())
                    {
                        ObservableCollection<SelectableItemSummaryModel> voidableCardDictionary = new ObservableCollection<SelectableItemSummaryModel>();

                        // Fetches each card's details in parallel, and Parallel.ForEach returns
                        // only after every card is done. Cards are added in the order they finish,
                        // not in CardList order.
                        System.Threading.Tasks.Parallel.ForEach(retrieveCardsResponse.CardList, (card) =>
                        {
                            Task<SelectableItemSummaryModel> getItemSummaryModelTask = Task<SelectableItemSummaryModel>.Factory.StartNew(() => GetItemSummaryModel(card, voidEnterCardHolderVM, ref errors));
                            getItemSummaryModelTask.WaitWithPumping();
                            // The lock serializes the additions to voidableCardDictionary and the
                            // errors.Add calls in this block.
                            lock (voidableCardDictionary)
                            {
                                if (getItemSummaryModelTask.IsFaulted)
                                {
                                    errors.Add(getItemSummaryModelTask.Exception?.Message);
                                }
                                else 
                                {
                                    voidableCardDictionary.Add(getItemSummaryModelTask.Result);
                                }
                            }
                        });

                        voidSelectCardVM.VoidableCardDictionary = voidableCardDictionary;
                        // With exactly one card, it is selected automatically and its summary
                        // becomes the shared summaryPurchaseModel.
                        if (voidableCardDictionary.Count == 1)
                        {
                            voidSelectCardVM.SummaryPurchaseModel = summaryPurchaseModel = voidableCardDictionary.First().itemSummaryModel;
                            voidSelectCardVM.SelectedCard = voidableCardDictionary.First().Code;
                        }
                    }
                }
            }

            if (errors.Any())
            {
                ValidationResultErrors = ListToString(errors);
                ValidationResultErrorsVisibility = true;
            }
            else
            {
                // Without a supplier code an empty BitmapImage is passed instead of the fallback
                // logo.
                BitmapImage carrierLogo = !string.IsNullOrEmpty(summaryPurchaseModel?.SupplierCode) ? GetCarrierLogo(summaryPurchaseModel?.SupplierCode) : new BitmapImage();
                ValidationResultErrors = voidSelectCardVM?.LoadData(summaryPurchaseModel, carrierLogo);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Starts from the holder fields of summaryPurchaseModel and adds the card's details. The
        /// entry's Name is the card type description, or the reference number when the details have
        /// none.
        /// </summary>
        private SelectableItemSummaryModel GetItemSummaryModel(Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels.Card card, VoidEnterCardHolderDetailsViewModel voidEnterCardHolderVM, ref System.Collections.Generic.List<string> errors)
        {
            SummaryPurchaseModel itemSummaryModel;
            RetrieveCardDetailsResponse retrieveCardDetailsResponse = FactoryHelper.Instance.RetrieveCardDetailsFromViewModel(card.ReferenceNumber, voidEnterCardHolderVM, ref errors);
            itemSummaryModel = new SummaryPurchaseModel
            {
                LastName = summaryPurchaseModel.LastName,
                FirstName = summaryPurchaseModel.FirstName,
                DateOfBirth = summaryPurchaseModel.DateOfBirth,
                SupplierCode = summaryPurchaseModel.SupplierCode,
                SupplierName = summaryPurchaseModel.SupplierName
            };

            // The model is passed by ref so the helper fills in this instance before it is wrapped
            // below.
            setSummaryModelFromRetrieveCardsDetails(retrieveCardDetailsResponse, ref itemSummaryModel);
            return new SelectableItemSummaryModel
            {
                Code = card.ReferenceNumber,
                Name = retrieveCardDetailsResponse?.CardDetails?.Type?.Description ?? card.ReferenceNumber,
                itemSummaryModel = itemSummaryModel
            };
        }

        private void setSummaryModelFromRetrieveCardsDetails(RetrieveCardDetailsResponse retrieveCardDetailsResponse, ref SummaryPurchaseModel refSummaryPurchaseModel)
        {
            // Only EMail is set when the response or its card details are missing. All other card
            // fields stay as they were.
            refSummaryPurchaseModel.EMail = retrieveCardDetailsResponse?.PassengerDetails?.EmailAddress;
            if (retrieveCardDetailsResponse?.CardDetails != null)
            {
                refSummaryPurchaseModel.CardName = retrieveCardDetailsResponse.CardDetails.Type?.Description;
                refSummaryPurchaseModel.PurchaseType = retrieveCardDetailsResponse.CardDetails.Type?.Code;
                refSummaryPurchaseModel.ZoneFrom = retrieveCardDetailsResponse.CardDetails.Origin?.Description;
                refSummaryPurchaseModel.ZoneTo = retrieveCardDetailsResponse.CardDetails.Destination?.Description;
                // Dates are read in invariant culture and rewritten in the "G" format of the
                // current culture. Text that cannot be parsed throws FormatException.
                refSummaryPurchaseModel.ValidFrom = DateTime.Parse(retrieveCardDetailsResponse.CardDetails.ValidFrom, CultureInfo.InvariantCulture).ToString("G", CultureInfo.CurrentCulture);
                refSummaryPurchaseModel.ValidTo = DateTime.Parse(retrieveCardDetailsResponse.CardDetails.ExpirationDate, CultureInfo.InvariantCulture).ToString("G", CultureInfo.CurrentCulture);
                refSummaryPurchaseModel.SupplierName = retrieveCardDetailsResponse.CardDetails.Vendor?.Description;
                refSummaryPurchaseModel.CabinClassCode = retrieveCardDetailsResponse.CardDetails.ClassCode?.Code;
                // The class description is looked up for this card's supplier through
                // GetClassDescription.
                refSummaryPurchaseModel.CabinClassName = GetClassDescription(retrieveCardDetailsResponse.CardDetails.ClassCode?.Class, refSummaryPurchaseModel.SupplierCode);
                refSummaryPurchaseModel.Equipment = retrieveCardDetailsResponse.CardDetails.Equipment;
                refSummaryPurchaseModel.TariffCode = "TariffCode";
                refSummaryPurchaseModel.PassengerTypeCode = "PassengerTypeCode";
                refSummaryPurchaseModel.Price = (decimal)96.16;
                refSummaryPurchaseModel.Currency = "CUR";
                refSummaryPurchaseModel.VoidFees = (decimal)1.23;
                refSummaryPurchaseModel.VoidRefunded = refSummaryPurchaseModel.Price - refSummaryPurchaseModel.VoidFees;
            }
        }

        /// <summary>
        /// Carries the chosen card's summary from the selection step into the void summary view.
        /// When either view model is missing, the summary is reset and an internal data error is
        /// put in the banner, which blocks NextStep.
        /// </summary>
        private void LoadVoidSummaryPurchaseView(UserControl nextView)
        {
            UserControl predecessorView = CommercialCardsViews.First(v => v.GetType() == typeof(VoidSelectCardView));
            VoidSelectCardViewModel selectCardViewModel = (VoidSelectCardViewModel)predecessorView.DataContext;
            VoidSummaryPurchaseViewModel nextSummaryPurchaseViewModel= (VoidSummaryPurchaseViewModel)nextView.DataContext;
            if (nextSummaryPurchaseViewModel != null && selectCardViewModel != null)
            {
                summaryPurchaseModel = selectCardViewModel.SummaryPurchaseModel;
                ValidationResultErrors = nextSummaryPurchaseViewModel.LoadData(summaryPurchaseModel, GetCarrierLogo(summaryPurchaseModel?.SupplierCode));
            }
            else
            {
                this.summaryPurchaseModel = new SummaryPurchaseModel();
                ValidationResultErrors = Resources.MESSAGE_INTERNAL_DATA_ERROR;
            }
        }

        /// <summary>
        /// "BS" and "NS", in any letter case, map to "BN", and every other code is returned
        /// unchanged. For example "ns" gives "BN" and "SN" stays "SN".
        /// </summary>
        public static string GetRealCarrierCode(string carrierCode)
        {
            var realCode = carrierCode;
            var codesSentAsBN = new[] { "BS", "NS" };
            if (codesSentAsBN.Any(cc => cc.Equals(carrierCode, StringComparison.InvariantCultureIgnoreCase)))
            {
                realCode = "BN";
            }
            return realCode;
        }
        /// <summary>
        /// The request uses a fixed version and the UI language name from GetCultureInfo. The
        /// category is the enum member's name.
        /// </summary>
        private static RailRestServiceRequest GetRailRestServiceRequest(Fenvato.Smartpoint.Enterprise.LocalModels.Enums.ReferenceDataType category, string vendorCode)
        {
            return new RailRestServiceRequest
            {
                Category = category.ToString(),
                VendorCode = vendorCode,
                Version = "1.1",
                Lang = GetCultureInfo().TextInfo.CultureName
            };
        }
        /// <summary>
        /// Uses the Language setting, or the installed UI culture when the setting is empty. An
        /// unknown culture name throws CultureNotFoundException.
        /// </summary>
        private static CultureInfo GetCultureInfo()
        {
            return new CultureInfo(string.IsNullOrEmpty(Fenvato.Smartpoint.Properties.Settings.Default.Language) ? CultureInfo.InstalledUICulture.Name : Fenvato.Smartpoint.Properties.Settings.Default.Language);
        }
        /// <summary>
        /// Returns only the enabled configured carriers. When none are enabled, a single built-in
        /// carrier is returned so the first step always has a supplier to offer.
        /// </summary>
        private static System.Collections.Generic.List<NonHostCarrierModel> GetCarriers()
        {
            if (SmartpointProConfiguration.Instance.ConfiguredCarriers.Any(vendor => vendor.Enabled))
            {
                return SmartpointProConfiguration.Instance.ConfiguredCarriers.Where(c => c.Enabled).ToList();
            }
            return new List<NonHostCarrierModel>() { new NonHostCarrierModel { Carrier = "SNCF", IataCode = "2C" } };
        }
        /// <summary>
        /// Fetches card definitions for the supplier selected in the first step and fills that
        /// step's corporate and discount card lists. A faulted fetch becomes a warning, while
        /// service errors are thrown as one joined message for LoadCommercialCards to show. Only
        /// successful results are cached.
        /// </summary>
        public void GetCommercialCardDetails()
        {
            var errors = new System.Collections.Generic.List<string>();
            EnterCardHolderViewModel enterCardHolderVM = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
            // Clears any earlier holder search before fetching, which also re-checks the Next
            // button.
            ResetSearchedCardInformation(enterCardHolderVM);
            var commercialCardsTask = Task<CommercialCardsResponseModel>.Factory.StartNew(() => GetCommercialCardsFromRCS(enterCardHolderVM.SupplierCode, ref errors));
            commercialCardsTask.WaitWithPumping();
            if (commercialCardsTask.IsFaulted)
            {
                warnings.Add(commercialCardsTask.Exception.Message);
            }

            if (!errors.Any())
            {
                if (!commercialCardsTask.IsFaulted && !enterCardHolderVM.CommercialCardsCache.ContainsKey(enterCardHolderVM.SupplierCode))
                {
                    enterCardHolderVM.CommercialCardsCache.Add(enterCardHolderVM.SupplierCode, commercialCardsTask.Result);
                }
            }
            else
            {
                throw new Exception(string.Join("\r\n", errors));
            }

            // After a faulted fetch a supplier not yet cached has no card data; the warning says why.
            enterCardHolderVM.CommercialCardsCache.TryGetValue(enterCardHolderVM.SupplierCode, out commercialCardsData);
            // Fills the corporate and discount card lists from the same definitions, once for each
            // list name.
            enterCardHolderVM.FillCardDetails("CorporateCards", commercialCardsData, enterCardHolderVM.SupplierCode);
            enterCardHolderVM.FillCardDetails("DiscountCards", commercialCardsData, enterCardHolderVM.SupplierCode);
            // A warning banner also appears when there are no card types at all, and in that case
            // its text may be empty.
            if (warnings.Any() || !commercialCardsData.CardTypes.Any())
            {
                ValidationResultErrors = string.Join("\r\n", warnings);
                SetValidationResultWarning();
                warnings.Clear();
            }
        }

        /// <summary>
        /// Hides the earlier card and holder result and replaces its view model, so stale search
        /// data cannot enable Next.
        /// </summary>
        private void ResetSearchedCardInformation(EnterCardHolderViewModel enterCardHolderVM)
        {
            enterCardHolderVM.CardAndHolderDetailsVisibility = false;
            enterCardHolderVM.DisplayCardHolderViewModel = new DisplayCardHolderAndDetailsViewModel();
            CheckNextButtonEnabled();
        }
        /// <summary>
        /// Builds the card definitions request with the version from settings and the UI language
        /// name, and passes errors through by ref.
        /// </summary>
        private CommercialCardsResponseModel GetCommercialCardsFromRCS(string vendorCode, ref System.Collections.Generic.List<string> errors)
        {
            var request = new SearchCriteriaCommercialCardsModel
            {
                VendorCode = vendorCode,
                Version = Settings.Default.APIRailCardRCSCardsVersion,
                Lang = GetCultureInfo().TextInfo.CultureName
            };

            return FactoryHelper.Instance.GetCommercialCardsFromRCS(request, ref errors);
        }

        /// <summary>
        /// Finds the step whose view is exactly of type V, so subclasses do not match, and casts
        /// its DataContext to T. First throws InvalidOperationException when the current mode's
        /// list has no such view, and the cast throws InvalidCastException when the DataContext is
        /// of another type.
        /// </summary>
        private T GetDataContextFromViewType<T, V>() where T : class where V : class
        {
            return (T)CommercialCardsViews.First(v => v.GetType() == typeof(V))?.DataContext;
        }
        /// <summary>
        /// Builds the shop request. Tokens are refreshed first so the session values read further
        /// down are current.
        /// </summary>
        private RequestShopCommercialCardsDomainModel GetRequestShopCommercialCards()
        {
            EnterCommercialSubscriptionViewModel enterCommercialCardsViewModel = GetDataContextFromViewType<EnterCommercialSubscriptionViewModel, EnterCommercialSubscriptionView>();
            EnterCardHolderViewModel enterCardHolderViewModel = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
            ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as GalileoFactory, true);

            // Maps each card's discount code to its reference number. If the corporate and
            // discount cards share a code, the second Add throws ArgumentException.
            Dictionary<string, string> discountCards = new Dictionary<string, string>();
            if (enterCardHolderViewModel.SelectedCorporateCard != null && !string.IsNullOrEmpty(enterCardHolderViewModel.CorporateCardReferenceNumber))
            {
                discountCards.Add(enterCardHolderViewModel.SelectedCorporateCard.DiscountCode, enterCardHolderViewModel.CorporateCardReferenceNumber);
            }
            if (enterCardHolderViewModel.SelectedDiscountCard != null && !string.IsNullOrEmpty(enterCardHolderViewModel.DiscountCardReferenceNumber))
            {
                discountCards.Add(enterCardHolderViewModel.SelectedDiscountCard.DiscountCode, enterCardHolderViewModel.DiscountCardReferenceNumber);
            }
            var selectedSupplier = enterCardHolderViewModel.SuppliersCode.First(s => s.Code.IsEqual(enterCardHolderViewModel.SupplierCode));

            // This changes the first step's view model. From here on DateOfBirth always has a
            // value, the looked-up holder's (DateTime.MinValue without one) when none was entered,
            // and the booking request later reads DateOfBirth.Value directly.
            if (!enterCardHolderViewModel.DateOfBirth.HasValue)
            {
                enterCardHolderViewModel.DateOfBirth = enterCardHolderViewModel.DisplayCardHolderViewModel?.DateOfBirth ?? DateTime.MinValue;
            }
            // A blank reference becomes null, so an empty string is never sent as a card number.
            var cardReferenceNumber = string.IsNullOrWhiteSpace(enterCommercialCardsViewModel.CardReferenceNumber) ? null : enterCommercialCardsViewModel.CardReferenceNumber;
            var holderCardNumber = enterCardHolderViewModel.DisplayCardHolderViewModel?.CardNumber;
            // The first card always holds the subscription step's reference and the selected
            // discount code. The holder's own card is added only when no reference was entered. So
            // an entered reference gives one card, and no reference with a found holder card gives
            // two.
            var cards = new System.Collections.Generic.List<Card> { CreateCard(cardReferenceNumber, enterCommercialCardsViewModel.SelectedDiscountCard?.DiscountCode) };
            if (!string.IsNullOrEmpty(holderCardNumber) && string.IsNullOrEmpty(cardReferenceNumber))
            {
                cards.Add(CreateCard(holderCardNumber, enterCardHolderViewModel.DisplayCardHolderViewModel?.CardTypeCode));
            }

            return new RequestShopCommercialCardsDomainModel()
            {
                PrimaryLangID = GetCultureInfo().TextInfo.CultureName,
                SessionToken = TokenInfo.Instance.SessionToken,
                SecurityContextToken = TokenInfo.Instance.SecurityContextToken,
                Providers = new System.Collections.Generic.List<Providers>
                {
                    new Providers
                    {
                        Code = "RCS",
                        Vendors = new System.Collections.Generic.List<Vendors> {
                            new Vendors { SupplierCode = selectedSupplier.Code, VendorCode = selectedSupplier.Code, VendorShortName = selectedSupplier.Name }}
                    }
                },
                Cards = cards,
                DiscountCards = discountCards,
                Origin = ((RailStation)enterCommercialCardsViewModel.SelectedOrigin).Code,
                Destination = ((RailStation)enterCommercialCardsViewModel.SelectedDestination).Code,
                ValidFrom = PassengerHelper.GetFormattedDateForRequest(enterCommercialCardsViewModel.ValidFrom),
                PassengerBirthDate=  PassengerHelper.GetFormattedDateForRequest(enterCardHolderViewModel.DateOfBirth.HasValue ? enterCardHolderViewModel.DateOfBirth.Value : DateTime.ParseExact(enterCardHolderViewModel.DisplayCardHolderViewModel.FormattedDateOfBirth, "MM/dd/yyyy", CultureInfo.InvariantCulture))
            };
        }
        
        /// <summary>
        /// A null description becomes an empty string. The reference number is passed on unchanged,
        /// including null.
        /// </summary>
        private Card CreateCard(string cardReferenceNumber, string cardCode, string cardDescription = "")
        {
            return new Card
            {
                ReferenceNumber = cardReferenceNumber,
                Type = new CardType { Code =cardCode, Description = cardDescription??string.Empty }
            };
        }

        /// <summary>
        /// Back is hidden on both first steps and on the booking confirmation step. Finish shows
        /// only on the confirmation step, and Next reads as the confirm text only on the purchase
        /// summary step.
        /// </summary>
        private void ManageButtons()
        {
            IsVisibleBackButton = !((ActualView is EnterCardHolderView) || (ActualView is VoidEnterCardHolderDetailsView) || (ActualView is BookConfirmationDetailsView));
            IsVisibleFinishButton = ActualView is BookConfirmationDetailsView;
            Label_Next = (ActualView is SummaryPurchaseView) ? Resources.BUTTON_CONFIRMNOW : Resources.BUTTON_NEXT;
        }

        /// <summary>
        /// Books the card, then sends the reporting request, then writes the XML record, and then
        /// loads the confirmation step. Failures in the booking or reporting calls become errors
        /// that block the move. Failures while writing the record become warnings, which NextStep
        /// shows when the confirmation step appears.
        /// </summary>
        private void LoadBookConfirmationDetailsView(UserControl nextView)
        {
            BusyIndicatorMessage = Resources.MESSAGE_LOADING_COMMERCIALCARDS;
            IsBusy = true;
            var errors = new System.Collections.Generic.List<string>();
            try
            {

                EnterCardHolderViewModel enterCardHolderViewModel = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
                DisplayShopViewModel displayShopViewModel = GetDataContextFromViewType<DisplayShopViewModel, DisplayShopView>();
                // Builds the booking request, which also refreshes the session tokens.
                BookCardsRequest request = GetBookRequestCommercialCards();
                var bookCardTask = Task<BookCardsResponse>.Factory.StartNew(
                    () => FactoryHelper.Instance.GetBookDetails(request, ref errors));
                bookCardTask.WaitWithPumping();
                if (bookCardTask.IsFaulted)
                {
                    throw new Exception(bookCardTask.Exception.Message);
                }
                if (errors.Any())
                {
                    ValidationResultErrors = ListToString(errors);
                    ValidationResultErrorsVisibility = true;
                }
                else
                {
                    // Builds the reporting request from the booking result, so reporting runs only
                    // after a booking without errors.
                    var requestReporting = GetCardsRequest(bookCardTask.Result.BookResults);
                    var commercialCardTask = Task<CardsResponse>.Factory.StartNew(() => FactoryHelper.Instance.GetReportingDetails(requestReporting, ref errors));
                    commercialCardTask.WaitWithPumping();
                    if (commercialCardTask.IsFaulted)
                    {
                        throw new Exception(commercialCardTask.Exception.Message);
                    }
                    if (!errors.Any())
                    {
                        bookResultsModel = bookCardTask.Result.BookResults;
                        //La respuesta real no siempre retorna el nombre de la tarjeta,
                        //En este caso usamos el nombre del campo de la tarjeta seleccionado.
                        bookResultsModel.CardName = string.IsNullOrEmpty(bookResultsModel.CardName) ? displayShopViewModel.CardTypeText : bookResultsModel.CardName;

                        try
                        {
                            //Consumimos el servicio de respuesta de reserva seleccionada.
                            CallRetrieveService(bookResultsModel);
                        }
                        catch (Exception ex)
                        {
                            // A failed XML write does not block the confirmation step. Its message
                            // is added to the shared warnings.
                            warnings.Add(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                        }
                        BookConfirmationDetailsViewModel nextBookConfirmationDetailsVM = (BookConfirmationDetailsViewModel)nextView.DataContext;
                        // Uses the fulfilment list cached for the supplier in the summary step.
                        // First throws if it is not there.
                        ObservableCollection<SelectableItemModel> fulfilmentItems = RailRestServicesHelper.Instance.FulfilmentDictionary.First(x => x.Key.Equals(summaryPurchaseModel.SupplierCode, StringComparison.InvariantCultureIgnoreCase)).Value;
                        nextBookConfirmationDetailsVM.LoadData(bookCardTask.Result.BookResults,GetCarrierLogo(enterCardHolderViewModel?.SupplierCode), displayShopViewModel.DisplayShopModel, fulfilmentItems);
                    }
                }
            }
            catch (Exception ex)
            {
                errors.Add(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
            }
            finally
            {
                if (errors.Any())
                {
                    ValidationResultErrors = ListToString(errors);
                    ValidationResultErrorsVisibility = true;
                }
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds the booking request from the selected period and the shop, holder, summary and
        /// subscription steps. Payment and fulfilment codes come from the summary step's choices,
        /// and the contact details come from its fields.
        /// </summary>
        private BookCardsRequest GetBookRequestCommercialCards()
        {
            ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as GalileoFactory, true);
            DisplayShopViewModel displayShopVM = GetDataContextFromViewType<DisplayShopViewModel, DisplayShopView>();
            EnterCardHolderViewModel enterCardHolderVM = GetDataContextFromViewType<EnterCardHolderViewModel, EnterCardHolderView>();
            SummaryPurchaseViewModel summaryPurchaseVM = GetDataContextFromViewType<SummaryPurchaseViewModel, SummaryPurchaseView>();
            EnterCommercialSubscriptionViewModel nextEnterCommercialSubscriptionVM = GetDataContextFromViewType<EnterCommercialSubscriptionViewModel, EnterCommercialSubscriptionView>();

            var displayShopModel = displayShopVM.DisplayShopModel;
            // Uses the same selection rule as the summary step: the first selected period across
            // all containers.
            var selectedDiscountCard = displayShopVM.PeriodContainers.SelectMany(x => x.Periods.Where(m => m.IsSelected)).ToList().First();

            var requestBookCommercialCardsDomainModel = new BookCardsRequest();
            requestBookCommercialCardsDomainModel.SessionToken = TokenInfo.Instance.SessionToken;
            requestBookCommercialCardsDomainModel.SecurityContextToken = TokenInfo.Instance.SecurityContextToken;
            requestBookCommercialCardsDomainModel.Providers = new System.Collections.Generic.List<Providers>
            {
                new Providers
                {
                    Code = "RCS",
                    Vendors = new System.Collections.Generic.List<Vendors> {
                        new Vendors { SupplierCode = displayShopModel.VendorCode, VendorCode = displayShopModel.VendorCode, VendorShortName=displayShopModel.VendorDescription}}
                }
            };

            if (string.IsNullOrEmpty(displayShopVM.CardReferenceNumber))
            {
                requestBookCommercialCardsDomainModel.BasedOnCard = new BasedOnCard
                {
                    ReferenceNumber = displayShopVM.CardReferenceNumber,
                    CardType = new CardType()
                };
            }
            else
            {
                requestBookCommercialCardsDomainModel.BasedOnCard = new BasedOnCard
                {
                    ReferenceNumber = displayShopVM.CardReferenceNumber,
                    CardType = new CardType()
                };
            }

            requestBookCommercialCardsDomainModel.SelectedShopResult = new SelectedShopResult
            {
                Vendor = new CardVendor
                {
                    Code = displayShopModel.VendorCode,
                    Description = displayShopModel.VendorDescription
                },
                Origin = new CardOrigin
                {
                    Code = displayShopModel.ZoneFromUcode,
                    Description = displayShopModel.ZoneFrom
                },
                Destination = new CardDestination
                {
                    Code = displayShopModel.ZoneToUcode,
                    Description = displayShopModel.ZoneTo
                },
                ValidFrom = PassengerHelper.GetFormattedDateForRequest(selectedDiscountCard.ValidFrom),
                ExpirationDate = PassengerHelper.GetFormattedDateForRequest(selectedDiscountCard.ExpirationDate),
                Equipment = selectedDiscountCard.Equipement,
                ClassCode = selectedDiscountCard.ClassCode,
                Type = new CardType
                {
                    Code = nextEnterCommercialSubscriptionVM.SelectedDiscountCard.DiscountCode,
                    Description = displayShopModel.CardTypeText
                },
                ReferenceNumber = displayShopVM.CardReferenceNumber,
                PaymentType = summaryPurchaseVM.PaymentCode,
                FareDetails = new CardFareDetails
                {
                    CurrencyCode = selectedDiscountCard.Currency,
                    FareRules = selectedDiscountCard.FareRules,
                    FulfilmentTypeCode = summaryPurchaseVM.FulfilmentCode,
                    PassengerTypeCode = selectedDiscountCard.PassengerTypeCode,
                    ReductionLevel = selectedDiscountCard.ReductionLevel,
                    TotalAmount = selectedDiscountCard.OriginalPrice,
                    CardRenewal = string.IsNullOrEmpty(displayShopVM.CardReferenceNumber) ? false : true
                },
                PassengerDetails = new Enterprise.LocalModels.CommercialCardsModels.ResponseModels.PassengerDetails
                {
                    DateOfBirth = PassengerHelper.GetFormattedDateForRequest(enterCardHolderVM.DateOfBirth.Value),
                    EmailAddress = summaryPurchaseVM.EMail,
                    PhoneNumber = summaryPurchaseVM.Telephone,
                    Name = enterCardHolderVM.FirstName,
                    Surname = enterCardHolderVM.LastName,
                    Prefix = "Mr",
                    SubscriptionAddress = new SubscriptionAddress
                    {
                        AddressLine = summaryPurchaseVM.AddressLine,
                        City = summaryPurchaseVM.City,
                        PostalCode = summaryPurchaseVM.PostalCode,
                        CountryCode = summaryPurchaseVM.CountryCode
                    }
                },
                Metadata = new CardMetada
                {
                    JourneyData = selectedDiscountCard.JourneyData,
                    OfferData = selectedDiscountCard.OfferData,
                    PriceInfoData = selectedDiscountCard.PriceInfoData,
                    SessionInfos = selectedDiscountCard.SessionInfos
                }
            };

            // Builds the same code-to-reference map as the shop request, with the same
            // duplicate-code rule.
            Dictionary<string, string> discountCards = new Dictionary<string, string>();
            if (enterCardHolderVM.SelectedCorporateCard != null && !string.IsNullOrEmpty(enterCardHolderVM.CorporateCardReferenceNumber))
            {
                discountCards.Add(enterCardHolderVM.SelectedCorporateCard.DiscountCode, enterCardHolderVM.CorporateCardReferenceNumber);
            }
            if (enterCardHolderVM.SelectedDiscountCard != null && !string.IsNullOrEmpty(enterCardHolderVM.DiscountCardReferenceNumber))
            {
                discountCards.Add(enterCardHolderVM.SelectedDiscountCard.DiscountCode, enterCardHolderVM.DiscountCardReferenceNumber);
            }
            requestBookCommercialCardsDomainModel.SelectedShopResult.DiscountCards = discountCards;


            return requestBookCommercialCardsDomainModel;
        }
        /// <summary>
        /// If the user asked for a receipt, sends the booked card option to the wishlist plugin
        /// command, then closes the wizard window. Any exception is shown in the banner and leaves
        /// the window open.
        /// </summary>
        private void FinalStep()
        {
            try
            {
                BookConfirmationDetailsViewModel enterBookConfirmationDetailsViewModel = GetDataContextFromViewType<BookConfirmationDetailsViewModel, BookConfirmationDetailsView>();
                if (enterBookConfirmationDetailsViewModel.SendReceiptTQ)
                {
                    var railCardOption = FillTripQuotesClass(enterBookConfirmationDetailsViewModel);
                    System.Collections.Generic.Dictionary<string, object> pluginInvokeMethodparameters = new System.Collections.Generic.Dictionary<string, object>
                    {
                            { "RailCardOptionModel", railCardOption }
                    };

                    CoreHelper.Instance.InvokePluginCommand("AddRailCardOptionToWhislistCommand", pluginInvokeMethodparameters);
                }
               
                var closeWindow = UIHelper.Instance.SmartpointWindows.FirstOrDefault(w => w.SmartWindowID.Equals(NonLocalizableResources.SCREEN_ID));
                if (closeWindow != null)
                {
                    closeWindow.Close();
                }
            }
            catch (Exception ex)
            {
                SetErrors(ex.Message);
            }

        }
        /// <summary>
        /// Builds the wishlist option from the booking result and the selected shop period. Dates
        /// that cannot be parsed become default(DateTime). Rules takes the first fare condition's
        /// value, or an empty string when there are none.
        /// </summary>
        private RailCardOptionModel FillTripQuotesClass(BookConfirmationDetailsViewModel enterBookConfirmationDetailsViewModel)
        {
            var displayShopViewModel = GetDataContextFromViewType<DisplayShopViewModel, DisplayShopView>();
            Period selectedDiscountCard = displayShopViewModel.PeriodContainers.SelectMany(x => x.Periods.Where(m => m.IsSelected)).ToList().First();

            DateTime parsedDate;
            var formattedDepartureDateTime =enterBookConfirmationDetailsViewModel.BookResults.DepartureDateTime;
            var formattedArrivalDateTime = enterBookConfirmationDetailsViewModel.BookResults.ArrivalDateTime;
            var railCardOption = new RailCardOptionModel
            {
                CardTypeText = RailRestServicesHelper.Instance.GetCardDescriptionFromCode(displayShopViewModel.DisplayShopModel.VendorCode, enterBookConfirmationDetailsViewModel.BookResults.PassengerDetails.DiscountCode.First().Code)
               , Action = selectedDiscountCard.TypeOfSale,
                VendorCode = displayShopViewModel.DisplayShopModel.VendorCode,
                VendorName = displayShopViewModel.DisplayShopModel.VendorDescription,
                FromZoneName = enterBookConfirmationDetailsViewModel.BookResults.Origin.Description,
                ToZoneName = enterBookConfirmationDetailsViewModel.BookResults.Destination.Description,
                ValidFrom = DateTime.TryParse(formattedDepartureDateTime,CultureInfo.InvariantCulture,DateTimeStyles.None,out parsedDate) ? parsedDate : default(DateTime),
                ValidTo = DateTime.TryParse(formattedArrivalDateTime,CultureInfo.InvariantCulture,DateTimeStyles.None,out parsedDate) ? parsedDate : default(DateTime),
                ClassName = selectedDiscountCard.ClassDescription,
                ClassCode = enterBookConfirmationDetailsViewModel.BookResults.ClassCodeCode,
                OperatedBy = selectedDiscountCard.OperatedBy,
                Equipment = enterBookConfirmationDetailsViewModel.BookResults.EquipmentDescription,
                TariffCode = selectedDiscountCard.PeriodIdentifier,
                PassengerTypeCode = selectedDiscountCard.PassengerTypeCode,
                Discount = (double)selectedDiscountCard.OriginalPercentage,
                CardNumber = GetCardNumber(enterBookConfirmationDetailsViewModel.BookResults.PassengerDetails.DiscountCode),
                Price = (double)enterBookConfirmationDetailsViewModel.BookResults.CardFareDetails.TotalAmount,
                Rules = enterBookConfirmationDetailsViewModel.BookResults.FareConditions != null ? enterBookConfirmationDetailsViewModel.BookResults.FareConditions.FirstOrDefault().Value : string.Empty,
                TravelerName = displayShopViewModel.TravelerName,
                ReceiptNumber = enterBookConfirmationDetailsViewModel.BookResults.Ticketing == null || !enterBookConfirmationDetailsViewModel.BookResults.Ticketing.Any(x => string.IsNullOrEmpty(x.FareRefNumber)) ? string.Empty : enterBookConfirmationDetailsViewModel.BookResults.Ticketing.Find(x => string.IsNullOrEmpty(x.FareRefNumber)).TicketNumber,
                CurrencyCode = selectedDiscountCard.Currency

            };

            return railCardOption;
        }

        /// <summary>
        /// Builds the reporting request from the booking result: the supplier and holder details
        /// come from the booking, and the purchase date is the current time.
        /// </summary>
        private CardsRequest GetCardsRequest(BookResults data)
        {
            var result = new CardsRequest { TenantIdentifier = FactoryHelper.Instance.LicenseKey, SessionToken = TokenInfo.Instance.SessionToken, SecurityContextToken = TokenInfo.Instance.SecurityContextToken };
            result.Providers = new System.Collections.Generic.List<Providers> { new Providers {Code="RCS",Vendors=new System.Collections.Generic.List<Vendors> { new Vendors { SupplierCode = data.CompanyNameCode, VendorCode = data.CompanyNameCode, VendorShortName= data.MarketingCompanyShortName  }}}};
            var cardData = new BookCardsDetailsModel { CardHolderLastDateOfBirth = data.PassengerDetails.DateOfBirth, CardHolderLastName = data.PassengerDetails.Surname, CardHolderFirstName = data.PassengerDetails.Name, CardType = "FALTA", CardNumber=data.CardReferenceNumber, PurchaseDate = PassengerHelper.GetFormattedDateForRequest(DateTime.Now), VendorLocator = data.VendorLocator };
            result.Cards = cardData;
            return result;
        }

        /// <summary>
        /// Returns the Reference of the first discount code that has both an effective date and an
        /// expiry date. An empty list, or no such code, gives an empty string.
        /// </summary>
        private string GetCardNumber(System.Collections.Generic.List<DiscountCode> discountCodes)
        {
            string result = string.Empty;
            if (discountCodes.Any())
            {
                if (discountCodes.Any(x => !string.IsNullOrEmpty(x.EffectiveDate) && !string.IsNullOrEmpty(x.ExpireDate)))
                {
                    result = discountCodes.First(x => !string.IsNullOrEmpty(x.EffectiveDate) && !string.IsNullOrEmpty(x.ExpireDate)).Reference;
                }
            }
            return result;
        }
        #endregion

        #region Carrier logo Handling

        /// <summary>
        /// Carrier logos come from the Carriers subfolder of this assembly's image resources.
        /// </summary>
        private static BitmapImage CreateCarrierLogo(string logoFileName)
        {
            const string lccCarrierLogoPack = "pack://application:,,,/0220.00.CommercialCards;component/Styles/Images/Carriers/{0}";
            return CreateLogo(logoFileName, lccCarrierLogoPack);
        }

        /// <summary>
        /// Information icons come from the image folder one level above the carrier logos.
        /// </summary>
        private static BitmapImage CreateLogo(string logoFileName)
        {
            const string lccCarrierLogoPack = "pack://application:,,,/0220.00.CommercialCards;component/Styles/Images/{0}";
            return CreateLogo(logoFileName, lccCarrierLogoPack);
        }

        /// <summary>
        /// Freeze makes the bitmap read-only, which in WPF allows one instance to be shared across
        /// bindings and threads.
        /// </summary>
        private static BitmapImage CreateLogo(string logoFileName, string lccCarrierLogoPack)
        {
            var carrierBitmapImage = new BitmapImage(new Uri(string.Format(lccCarrierLogoPack, logoFileName), UriKind.Absolute));
            carrierBitmapImage.Freeze();
            return carrierBitmapImage;
        }

        /// <summary>
        /// Keeps each Carrier element that has code and logo attributes, whose code is not "XX" or
        /// "ZZ", and whose type is "rail" in any letter case. Each of those elements also needs a
        /// type attribute, because a missing one throws. A missing resource or a repeated code also
        /// throws.
        /// </summary>
        private Dictionary<string, BitmapImage> GetCarrierLogos()
        {
            var lccCarriersFile = GetType().Namespace ?? string.Empty;
            // The resource name comes from this class's namespace.
            // "Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels" becomes
            // "Fenvato.Smartpoint.Plugins.CommercialCards.CarriersLogos.xml", so moving the class
            // to another namespace changes which resource is loaded.
            lccCarriersFile = lccCarriersFile.Replace("ViewModels", "CarriersLogos.xml");
            // GetManifestResourceStream returns null when no resource has that name, and
            // XElement.Load then throws.
            var lccCarriersXml = XElement.Load(GetType().Assembly.GetManifestResourceStream(lccCarriersFile));
            var carrierLogos = lccCarriersXml.Descendants("Carrier")
                .Select(l => new { Carrier = l, CarrierCode = l.Attribute("code") })
                .Select(a => new { a, Logo = a.Carrier.Attribute("logo") })
                .Select(a => new { a, Type = a.a.Carrier.Attribute("type") })
                .Where(a => (a.a.a.CarrierCode != null && a.a.Logo != null)
                       && (!a.a.a.CarrierCode.Value.Equals("XX", StringComparison.InvariantCultureIgnoreCase)) && (!a.a.a.CarrierCode.Value.Equals("ZZ", StringComparison.InvariantCultureIgnoreCase))
                             && (a.Type.Value.Equals("rail", StringComparison.InvariantCultureIgnoreCase)))
                .Select(a => new { CarrierCode = a.a.a.CarrierCode.Value, CarrierLogo = CreateCarrierLogo(a.a.Logo.Value) })
                .ToDictionary(k => k.CarrierCode, v => v.CarrierLogo);
            return carrierLogos;
        }

        /// <summary>
        /// Blank or unknown codes get the "*" fallback logo. The dictionary uses the default
        /// comparer, so codes must match in letter case. Without a "*" entry the fallback lookup
        /// throws KeyNotFoundException.
        /// </summary>
        public BitmapImage GetCarrierLogo(string carrierCode)
        {
            if (string.IsNullOrWhiteSpace(carrierCode) || !CarrierLogos.ContainsKey(carrierCode))
            {
                return CarrierLogos["*"];
            }

            return CarrierLogos[carrierCode];
        }

        #endregion

        #region Information logos handling 

        /// <summary>
        /// Both icons must exist before the first banner is styled, since the two helpers below
        /// only assign these fields.
        /// </summary>
        private void CreateInformationLogos()
        {
            errorLogo = CreateLogo("icons-16-error.png");
            warningLogo = CreateLogo("notificationbar-icon-16-warningalert.png");
        }

        /// <summary>
        /// Applies error styling and shows the banner. The message text must be set separately,
        /// before or after this call.
        /// </summary>
        private void SetValidationResultError()
        {
            ValidationResultErrorsVisibility = true;
            ValidationResultsBackGroundColor = "#ffb0b0";
            CurrentInformationLogo = errorLogo;

        }

        /// <summary>
        /// Same as the error styling, but with the warning color and icon that the banner also
        /// starts with.
        /// </summary>
        private void SetValidationResultWarning()
        {
            ValidationResultErrorsVisibility = true;
            ValidationResultsBackGroundColor = "#ffeea6";
            CurrentInformationLogo = warningLogo;
        }

        #endregion
    }
}
