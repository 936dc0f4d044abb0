/*
 * Lets a user pick one card from a list of voidable cards and shows the cardholder behind it.
 * VoidableCardDictionary is filled from outside this class. Choosing a SelectedCard whose code is
 * in that list swaps SummaryPurchaseModel for the model stored on that item. LoadData sets the
 * initial model, age and name and auto-selects when exactly one card exists, and Validation only
 * requires that some card be selected.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Plugins.CommercialCards.Helpers;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    public class VoidSelectCardViewModel : ViewModelBase
    {
        private BitmapImage carrierLogo;
        private SummaryPurchaseModel summaryPurchaseModel;
        private string fullName;
        private int age;
        private ObservableCollection<SelectableItemSummaryModel> voidableCardDictionary;
        private string selectedCard;

        #region Constructors

        public VoidSelectCardViewModel()
        {
            SummaryPurchaseModel = new SummaryPurchaseModel();

            // Set through the field, so no notification is sent. IsCardEligible reads this list
            // and is false while it is empty.
            voidableCardDictionary = new ObservableCollection<SelectableItemSummaryModel>();
        }

        #endregion

        #region Properties

        public SummaryPurchaseModel SummaryPurchaseModel
        {
            get { return summaryPurchaseModel; }
            set
            {
                summaryPurchaseModel = value;
                OnPropertyChanged("SummaryPurchaseModel");
            }
        }

        public string FullName
        {
            get { return fullName; }
            set
            {
                fullName = value;
                OnPropertyChanged("FullName");
            }
        }

        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                OnPropertyChanged("Age");
            }
        }

        /// <summary>
        /// Announced only when the whole collection is replaced through the setter; adding items to
        /// the existing collection does not notify this property.
        /// </summary>
        public bool IsCardEligible => voidableCardDictionary.Any();

        public ObservableCollection<SelectableItemSummaryModel> VoidableCardDictionary
        {
            get { return voidableCardDictionary; }
            set
            {
                voidableCardDictionary = value;
                OnPropertyChanged("VoidableCardDictionary");
                OnPropertyChanged("IsCardEligible");
            }

        }

        public bool IsCardSelected => !string.IsNullOrEmpty(selectedCard);

        public string SelectedCard
        {
            get { return selectedCard; }
            set
            {
                // Only a real change notifies and swaps the model; assigning the current value
                // again does nothing.
                if(selectedCard != value)
                {
                    selectedCard = value;
                    OnPropertyChanged("SelectedCard");
                    OnPropertyChanged("IsCardSelected");

                    // A null, empty or unknown code leaves SummaryPurchaseModel as it was.
                    if (!string.IsNullOrEmpty(selectedCard) && voidableCardDictionary.Any(x => x.Code == selectedCard))
                    {
                         SummaryPurchaseModel = voidableCardDictionary.First(x => x.Code == selectedCard).itemSummaryModel;
                    }
                }           
            }
        }

        public BitmapImage CarrierLogo
        {
            get { return carrierLogo;  }
            set
            {
                carrierLogo = value;
                OnPropertyChanged("CarrierLogo");
            }
        }

       

        #endregion

        #region Public

        public string LoadData(SummaryPurchaseModel summaryPurchaseModel, BitmapImage carrierImage)
        {
            string loadDataErrors = string.Empty;

            SummaryPurchaseModel = summaryPurchaseModel;
            // Age and FullName come from the model passed in, before the auto-selection below may
            // replace SummaryPurchaseModel with the card's own model.
            Age = PassengerHelper.Instance.CalculateAgeFromDateOfBirth(SummaryPurchaseModel.DateOfBirth);
            FullName = SummaryPurchaseModel.LastName + " " + SummaryPurchaseModel.FirstName;

            // Exactly one card is selected automatically; with zero or several, the selection is
            // cleared so the user must choose. If that single card is already selected, the setter
            // sees no change and the passed model stays.
            if (VoidableCardDictionary.Count == 1)
            {
                SelectedCard = VoidableCardDictionary.First().Code;
            }
            else
            {
                SelectedCard = null;
            }

            CarrierLogo = carrierImage;

            return loadDataErrors;
        }

        /// <summary>
        /// An empty result means a card is selected.
        /// </summary>
        public string Validation()
        {
            StringBuilder errorMessage = new StringBuilder();

            if (string.IsNullOrEmpty(selectedCard))
            {
                errorMessage.AppendLine(Resources.ERROR_MESSAGE_REQUIRED);
            }

            return errorMessage.ToString();
        }

        #endregion
    }
}
