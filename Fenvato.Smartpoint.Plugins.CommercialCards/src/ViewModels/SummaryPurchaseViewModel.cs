/*
 * Backs a purchase summary form. It shows a cardholder taken from a SummaryPurchaseModel and
 * collects fulfilment, payment, address and contact details. The constructor loads the country
 * list from an embedded XML resource, with an unassigned placeholder first. LoadData then takes a
 * model, picks default fulfilment, payment and country codes from lists that must already be
 * filled, and hands the same model to a DisplayCardHolderAndDetailsViewModel. Validation calls
 * Validate, which rebuilds the per-field error map read by the IDataErrorInfo indexer, and then
 * returns a message text that is empty when the form is complete. Names and date of birth are read
 * and written through the current model, while address and contact values are held only in this
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Plugins.CommercialCards.Helpers;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    public class SummaryPurchaseViewModel : ViewModelBase, INotifyPropertyChanged, IDataErrorInfo
    {
        private string fulfilmentCode;
        private string paymentCode;
        private SummaryPurchaseModel summaryPurchaseModel;
        private string fullName;
        private int age;
        private ObservableCollection<SelectableItemModel> countries;
        private ObservableCollection<SelectableItemModel> fulfilmentDictionary;
        private ObservableCollection<SelectableItemModel> paymentDictionary;
        /// <summary>
        /// Backing values for the address, country and contact properties below. These
        /// auto-properties are written only by the public setters, which raise the change
        /// notification.
        /// </summary>
        private string addressLine { get; set; }
        private string countryCode { get; set; }
        private string city { get; set; }
        private string postalCode { get; set; }
        private string telephone { get; set; }
        private string eMail { get; set; }
        private DisplayCardHolderAndDetailsViewModel displayCardHolderViewModel;
        /// <summary>
        /// Maps a property name to its mandatory-field message. Validate clears and refills it,
        /// while Error and the indexer only read it, so it stays empty until Validate first runs.
        /// </summary>
        private Dictionary<string, string> validationErrors;

        /// <summary>
        /// Manifest resource name of the embedded country list. If no resource is embedded under
        /// exactly this name, the stream is null and LoadCountries throws.
        /// </summary>
        private const string CountriesSupportedResourcePath = "Fenvato.Smartpoint.Plugins.CommercialCards.CountriesSupported.xml";
        private BitmapImage carrierLogo;

        #region Constructors

        public SummaryPurchaseViewModel()
        {
            // A blank model is set first because DateOfBirth, FirstName and LastName read through
            // it, so bindings have an object to read before LoadData runs.
            SummaryPurchaseModel = new SummaryPurchaseModel();
            SelectableDateEnd = DateTime.Today;

            // Both lists start empty and are not filled anywhere in this class. LoadData calls
            // First() on them, so each must hold at least one item before LoadData is called.
            FulfilmentDictionary = new ObservableCollection<SelectableItemModel>();

            PaymentDictionary = new ObservableCollection<SelectableItemModel>();

            validationErrors = new Dictionary<string, string>();

            // Countries is ready right after construction with the unassigned item first, which
            // LoadData falls back to when it gets no country code.
            LoadCountries();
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
    
        /// <summary>
        /// DateOfBirth, FirstName and LastName read and write through the current model. Replacing
        /// SummaryPurchaseModel therefore changes them without their own notifications, and
        /// LoadData covers this with a blanket notification.
        /// </summary>
        public DateTime DateOfBirth
        {
            get { return SummaryPurchaseModel.DateOfBirth; }
            set
            {
                SummaryPurchaseModel.DateOfBirth = value;
                OnPropertyChanged("DateOfBirth");
            }
        }

        public DateTime SelectableDateEnd { get; set; }

        public string CardReference { get; set; }

        /// <summary>
        /// Evaluated on each read. CardReference is a plain auto-property, so neither it nor this
        /// flag raises a change notification.
        /// </summary>
        public bool IsRenewFlow => !string.IsNullOrEmpty(CardReference);

        public string FirstName
        {
            get { return SummaryPurchaseModel.FirstName; }
            set
            {
                SummaryPurchaseModel.FirstName = value;
                OnPropertyChanged("FirstName");
            }
        }

        public string LastName
        {
            get { return SummaryPurchaseModel.LastName; }
            set
            {
                SummaryPurchaseModel.LastName = value;
                OnPropertyChanged("LastName");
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

        public string AddressLine
        {
            get { return addressLine; }
            set
            {
                addressLine = value;
                OnPropertyChanged("AddressLine");
            }
        }

        public string City
        {
            get { return city; }
            set
            {
                city = value;
                OnPropertyChanged("City");
            }
        }

        public string PostalCode
        {
            get { return postalCode; }
            set
            {
                postalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }

        public string Telephone
        {
            get { return telephone; }
            set
            {
                telephone = value;
                OnPropertyChanged("Telephone");
            }
        }

        public string EMail
        {
            get { return eMail; }
            set
            {
                eMail = value;
                OnPropertyChanged("EMail");
            }
        }

        public ObservableCollection<SelectableItemModel> Countries
        {
            get { return countries; }
            set
            {
                countries = value;
                OnPropertyChanged("Countries");
            }
        }

        public ObservableCollection<SelectableItemModel> FulfilmentDictionary
        {
            get { return fulfilmentDictionary; }
            set
            {
                fulfilmentDictionary = value;
                OnPropertyChanged("FulfilmentDictionary");
            }
        }

        public ObservableCollection<SelectableItemModel> PaymentDictionary
        {
            get { return paymentDictionary; }
            set
            {
                paymentDictionary = value;
                OnPropertyChanged("PaymentDictionary");
            }
        }

        public string FulfilmentCode
        {
            get { return fulfilmentCode; }
            set
            {
                fulfilmentCode = value;
                OnPropertyChanged("FulfilmentCode");
            }
        }

        public string PaymentCode
        {
            get { return paymentCode; }
            set
            {
                paymentCode = value;
                OnPropertyChanged("PaymentCode");
            }
        }

        public string CountryCode
        {
            get { return countryCode; }
            set
            {
                countryCode = value;
                OnPropertyChanged("CountryCode");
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

        public DisplayCardHolderAndDetailsViewModel DisplayCardHolderViewModel
        {
            get { return displayCardHolderViewModel; }
            set
            {
                displayCardHolderViewModel = value;
                OnPropertyChanged("DisplayCardHolderViewModel");
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Fills the form for one cardholder. The DisplayCardHolderAndDetailsViewModel is recreated
        /// on every call, and the returned string is always the empty one set at the start.
        /// </summary>
        public string LoadData(SummaryPurchaseModel summaryPurchaseModel, MainCommercialCardsViewModel mainViewModel, BitmapImage carrierImage, string cardNumber, string countryCode)
        {
            string loadDataErrors = string.Empty;

            DisplayCardHolderViewModel = new DisplayCardHolderAndDetailsViewModel();


            SummaryPurchaseModel = summaryPurchaseModel;
            // A null property name tells WPF bindings that every property changed, so FirstName,
            // LastName and DateOfBirth are refreshed from the new model.
            OnPropertyChanged(null);
            Age = PassengerHelper.Instance.CalculateAgeFromDateOfBirth(SummaryPurchaseModel.DateOfBirth);
            // Surname comes first: LastName "Doe" and FirstName "Ann" give "Doe Ann".
            FullName = string.Format("{0} {1}", LastName, FirstName);

            CarrierLogo = carrierImage;
            // With exactly two entries the second is chosen. With one, or three or more, the first
            // is chosen, and an empty list makes First() throw InvalidOperationException.
            if (FulfilmentDictionary.Count == 2 )
            {
                FulfilmentCode = FulfilmentDictionary.Last().Code;
            }
            else
            {
                FulfilmentCode = FulfilmentDictionary.First().Code;
            }

            // Same rule as for fulfilment: a count of two picks the last entry, and any other
            // non-zero count picks the first.
            if(PaymentDictionary.Count == 2)
            {
                PaymentCode = PaymentDictionary.Last().Code;
            }
            else
            {
                PaymentCode = PaymentDictionary.First().Code;
            }

            // A null or empty code selects the first country, which LoadCountries makes the
            // unassigned placeholder, so Validate flags CountryCode until the user picks one.
            if (string.IsNullOrEmpty(countryCode))
            {
                CountryCode = Countries.First().Code;
            }
            else
            {
                CountryCode = countryCode;
            }
                  
            // Passes the parameter object, which is the same instance now held in
            // SummaryPurchaseModel.
            DisplayCardHolderViewModel.LoadData(summaryPurchaseModel, mainViewModel, cardNumber, false);

            return loadDataErrors;
        }

        /// <summary>
        /// Returns the text to show the user: empty when everything is valid, otherwise up to two
        /// lines, one for any missing field and one for a malformed e-mail.
        /// </summary>
        public string Validation()
        {
            // Runs first so the per-field messages behind the IDataErrorInfo indexer match the
            // values checked below.
            Validate();
            StringBuilder errorMessage = new StringBuilder();

            // A code equal to the unassigned placeholder counts as missing, just like null or
            // empty. However many checks fail, only one required-field line is added.
            if (string.IsNullOrEmpty(fulfilmentCode) || 
                string.Equals(NonLocalizableResources.UNASSIGNED_CODE, fulfilmentCode) ||
                string.IsNullOrEmpty(paymentCode) ||
                string.Equals(NonLocalizableResources.UNASSIGNED_CODE, paymentCode) ||
                string.IsNullOrEmpty(AddressLine)  ||
                string.IsNullOrEmpty(City) ||
                string.IsNullOrEmpty(PostalCode) ||
                string.IsNullOrEmpty(CountryCode) ||
                string.Equals(NonLocalizableResources.UNASSIGNED_CODE, CountryCode) ||
                string.IsNullOrEmpty(Telephone) ||
                string.IsNullOrEmpty(EMail))
            {
                errorMessage.AppendLine(Resources.ERROR_MESSAGE_REQUIRED);
            }

            // The format is tested only for a non-empty address, which also keeps null away from
            // Regex.Match. An empty address is reported only by the required check above.
            if(!string.IsNullOrEmpty(EMail) && !ValidateEmail())
            {
                errorMessage.AppendLine(Resources.ERROR_MESSAGE_EMAIL);
            }

            return errorMessage.ToString();
        }
        /// <summary>
        /// Accepts letters, digits and ._%+- before a single @, and letters, digits, dots and
        /// hyphens after it. No dot is needed in the domain, so "user@host" passes, while "a
        /// b@host" fails on the space.
        /// </summary>
        private bool ValidateEmail()
        {
            Regex EmailRegex = new Regex(@"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+$");
            return EmailRegex.Match(EMail).Success;
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the PropertyChanged event declared in this class, and every setter here calls it.
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot leave it null.
        /// </summary>
        protected virtual void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #region Implementation of IDataErrorInfo
        /// <summary>
        /// Whole-object error for IDataErrorInfo: a fixed text when the last Validate recorded any
        /// error, otherwise null.
        /// </summary>
        public string Error
        {
            get
            {
                if (validationErrors.Count > 0)
                {
                    return "Errors found.";
                }

                return null;
            }
        }

        /// <summary>
        /// Per-field error for IDataErrorInfo. A message is returned only when the last Validate
        /// recorded the field and the field is still empty or unassigned now, so filling a field
        /// clears its error on the next read without another Validate. Any other column name, such
        /// as FirstName, gets an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var result = string.Empty;

                if (validationErrors.ContainsKey("AddressLine") && columnName == "AddressLine")
                {
                    if (string.IsNullOrEmpty(AddressLine))
                    {
                        return result = validationErrors["AddressLine"];
                    }

                }
                else if (validationErrors.ContainsKey("City") && columnName == "City")
                {
                    if (string.IsNullOrEmpty(City))
                    {
                        return result = validationErrors["City"];
                    }
                }
                else if (validationErrors.ContainsKey("PostalCode") && columnName == "PostalCode")
                {
                    if (string.IsNullOrEmpty(PostalCode))
                    {
                        return result = validationErrors["PostalCode"];
                    }
                }
                else if (validationErrors.ContainsKey("CountryCode") && columnName == "CountryCode")
                {
                    // For CountryCode, PaymentCode and FulfilmentCode, the unassigned placeholder
                    // counts as empty, matching Validate.
                    if (String.IsNullOrEmpty(CountryCode) || String.Equals(NonLocalizableResources.UNASSIGNED_CODE, countryCode))
                    {
                        return result = validationErrors["CountryCode"];
                    }
                    
                }
                else if (validationErrors.ContainsKey("EMail") && columnName == "EMail")
                {
                    if (string.IsNullOrEmpty(EMail))
                    {
                        return result = validationErrors["EMail"];
                    }
                }
                else if (validationErrors.ContainsKey("PaymentCode") && columnName == "PaymentCode")
                {
                    if (string.IsNullOrEmpty(PaymentCode) || String.Equals(NonLocalizableResources.UNASSIGNED_CODE, paymentCode))
                    {
                        return result = validationErrors["PaymentCode"];
                    }
                    
                }
                else if (validationErrors.ContainsKey("FulfilmentCode") && columnName == "FulfilmentCode")
                {
                    if (string.IsNullOrEmpty(FulfilmentCode) || String.Equals(NonLocalizableResources.UNASSIGNED_CODE, fulfilmentCode))
                    {
                        return result = validationErrors["FulfilmentCode"];
                    }
                    
                }
                else if (validationErrors.ContainsKey("Telephone") && columnName == "Telephone")
                {
                    if (string.IsNullOrEmpty(Telephone))
                    {
                        return result = validationErrors["Telephone"];
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Rebuilds validationErrors from the current values. The keys are the property names the
        /// indexer compares against, so renaming a property means changing both places.
        /// </summary>
        public void Validate()
        {
            validationErrors.Clear();

            if (string.IsNullOrEmpty(AddressLine))
            {
                validationErrors.Add("AddressLine", "AddressLine is mandatory.");
            }
            if (string.IsNullOrEmpty(City))
            {
                validationErrors.Add("City", "City is mandatory.");
            }
            if (string.IsNullOrEmpty(PostalCode))
            {
                validationErrors.Add("PostalCode", "PostalCode is mandatory.");
            }
            if (string.IsNullOrEmpty(Telephone))
            {
                validationErrors.Add("Telephone", "Telephone is mandatory.");
            }
            if (string.IsNullOrEmpty(CountryCode) || string.Equals(NonLocalizableResources.UNASSIGNED_CODE, countryCode))
            {
                validationErrors.Add("CountryCode", "CountryCode is mandatory.");
            }
            
            // Only presence is checked here. The e-mail format is checked only in Validation, so a
            // malformed address gets no per-field error.
            if (string.IsNullOrEmpty(EMail))
            {
                validationErrors.Add("EMail", "EMail is mandatory.");
            }
            if (string.IsNullOrEmpty(PaymentCode) || string.Equals(NonLocalizableResources.UNASSIGNED_CODE, paymentCode))
            {
                validationErrors.Add("PaymentCode", "PaymentCode is mandatory.");
            }
            if (string.IsNullOrEmpty(FulfilmentCode) || string.Equals(NonLocalizableResources.UNASSIGNED_CODE, fulfilmentCode))
            {
                validationErrors.Add("FulfilmentCode", "FulfilmentCode is mandatory.");
            }

            // The blanket notification makes WPF query the indexer again for every bound field. It
            // is raised only when at least one error exists, so a fully valid form sends none.
            if (validationErrors.Count > 0)
            {
                OnPropertyChanged(null);
            }

        }
        #endregion

        #region Private

        /// <summary>
        /// Builds Countries from every Country element in the embedded XML that has a code
        /// attribute; each such element also needs a DisplayName child, or reading its Value
        /// throws. Names go through FormatCapitalLetter and are sorted before HTML entities are
        /// decoded, so the order follows the encoded text.
        /// </summary>
        private void LoadCountries()
        {
            var _countriesList = XElement.Load(GetType().Assembly.GetManifestResourceStream(CountriesSupportedResourcePath))
                .Descendants("Country")
                .Select(c => new { c, countryCode = c.Attribute("code") })
                .Where(a => a.countryCode != null)
                .Select(a => new { c = a, countryDisplayName = a.c.Element("DisplayName") })
                .Select(a => new SelectableItemModel()
                {
                    Code = a.c.countryCode.Value,
                    Name = a.countryDisplayName.Value.FormatCapitalLetter(),
                })
                .OrderBy(x => x.Name)
                .ToList();

            Countries = new ObservableCollection<SelectableItemModel>();

            // The placeholder is added first and outside the sort, so it stays at the top and is
            // what LoadData picks when no country code is given.
            Countries.Add(CreateUnAssignedItem());

            foreach (var country in _countriesList)
            {
                // Only the display name changes here: HtmlDecode turns entities into characters,
                // e.g. "&amp;" becomes "&".
                Countries.Add(new SelectableItemModel()
                {
                    Code = country.Code,
                    Name = WebUtility.HtmlDecode(country.Name),
                });
            }
        }

        /// <summary>
        /// Placeholder item whose code Validate, Validation and the indexer all treat as no
        /// selection.
        /// </summary>
        private SelectableItemModel CreateUnAssignedItem()
        {
            return new SelectableItemModel()
            {
                Code = NonLocalizableResources.UNASSIGNED_CODE,
                Name = NonLocalizableResources.UNASSIGNED_TEXT
            };
        }

        #endregion
    }
}
