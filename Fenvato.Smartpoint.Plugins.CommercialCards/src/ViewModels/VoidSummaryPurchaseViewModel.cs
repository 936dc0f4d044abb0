/*
 * Shows a read-only summary of a cardholder for a void. LoadData stores the model, derives the age
 * and a surname-first full name, and sets the carrier logo, and each setter raises its own change
 * notification.
 */
using System.Windows.Media.Imaging;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Plugins.CommercialCards.Helpers;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    public class VoidSummaryPurchaseViewModel : ViewModelBase
    {
        private string fulfilmentCode;
        private string paymentCode;
        private BitmapImage carrierLogo;
        private SummaryPurchaseModel summaryPurchaseModel;
        private string fullName;
        private int age;

        #region Constructors

        /// <summary>
        /// Starts with a blank model so bindings to SummaryPurchaseModel have an object before
        /// LoadData runs.
        /// </summary>
        public VoidSummaryPurchaseViewModel()
        {
            SummaryPurchaseModel = new SummaryPurchaseModel();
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

        public BitmapImage CarrierLogo
        {
            get { return carrierLogo; }
            set
            {
                carrierLogo = value;
                OnPropertyChanged("CarrierLogo");
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// The model must not be null, since its date of birth and names are read at once. FullName
        /// puts the surname first, e.g. LastName "Doe" and FirstName "Ann" give "Doe Ann". The
        /// returned string is always empty.
        /// </summary>
        public string LoadData(SummaryPurchaseModel summaryPurchaseModel, BitmapImage carrierImage)
        {
            string loadDataErrors = string.Empty;

            SummaryPurchaseModel = summaryPurchaseModel;
            Age = PassengerHelper.Instance.CalculateAgeFromDateOfBirth(SummaryPurchaseModel.DateOfBirth);
            FullName = SummaryPurchaseModel.LastName + " " + SummaryPurchaseModel.FirstName;

            CarrierLogo = carrierImage;

            return loadDataErrors;
        }

        #endregion
    }
}
