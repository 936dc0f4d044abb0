/*
 * Holds the card-holder and card details shown for a commercial card, filled by one of two
 * LoadData overloads: one reads a card retrieval response, the other a purchase summary. The
 * retrieval path fills the class dictionary, looks up the class description and carrier logo
 * through the main view model, decodes HTML entities in the class texts, and parses the date of
 * birth to derive the passenger type. The summary path copies values already prepared in the
 * summary and only looks up the logo. Every setter raises a property change, so a bound view
 * updates as each value is assigned.
 */
namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Net;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;
    using Fenvato.Smartpoint.Plugins.CommercialCards.Helpers;
    using Fenvato.Smartpoint.Enterprise.Models;
    using Properties;
    using System.Globalization;
    using Models;

    public class DisplayCardHolderAndDetailsViewModel : ViewModelBase
    {
        string fullName;
        string lastName;
        string firstName;
        /// <summary>
        /// Set to DateTime.MinValue when a retrieved date of birth is missing or not in MM/dd/yyyy
        /// form.
        /// </summary>
        DateTime dateOfBirth;
        string eMail;
        string cardName;
        string zoneFrom;
        string zoneTo;
        string validFrom;
        string validTo;
        string supplierCode;
        string supplierName;
        string cabinClassCode;
        /// <summary>
        /// On retrieval this holds the class's HTML-decoded Code, while cabinClassCode holds its
        /// Class value.
        /// </summary>
        string cabinClassCodeCode;
        string cabinClassName;
        string equipment;
        string tariffCode;
        string passengerTypeCode;
        /// <summary>
        /// The text shown for the birth date. On retrieval it is the raw response text, even when
        /// parsing fails.
        /// </summary>
        string formattedDateOfBirth;
        /// <summary>
        /// Typed as object; it holds whatever the main view model's logo lookups return.
        /// </summary>
        object carrierLogo;
        string cardNumber;
        string vendorLocator;
        bool showPassengerDetails;
        decimal discount;
        string purchaseType;

        /// <summary>
        /// Taken from the card type code on retrieval, but from PurchaseType on a summary load.
        /// </summary>
        string cardTypeCode;

        public string LastName
        {
            get
            {
                return this.lastName;
            }

            set
            {
                this.lastName = value;
                this.OnPropertyChanged(nameof(this.LastName));
            }
        }

        public string FirstName
        {
            get
            {
                return this.firstName;
            }

            set
            {
                this.firstName = value;
                this.OnPropertyChanged(nameof(this.FirstName));
            }
        }

        /// <summary>
        /// Built by LoadData as surname, a space, then first name, trimmed.
        /// </summary>
        public string FullName
        {
            get
            {
                return this.fullName;
            }

            set
            {
                this.fullName = value;
                this.OnPropertyChanged(nameof(this.FullName));
            }
        }

        public DateTime DateOfBirth
        {
            get
            {
                return this.dateOfBirth;
            }

            set
            {
                this.dateOfBirth = value;
                this.OnPropertyChanged(nameof(this.DateOfBirth));
            }
        }

        public string EMail
        {
            get
            {
                return this.eMail;
            }

            set
            {
                this.eMail = value;
                this.OnPropertyChanged(nameof(this.EMail));
            }
        }

        public string CardName
        {
            get
            {
                return this.cardName;
            }

            set
            {
                this.cardName = value;
                this.OnPropertyChanged(nameof(this.CardName));
            }
        }

        public string CardTypeCode
        {
            get
            {
                return this.cardTypeCode;
            }

            set
            {
                this.cardTypeCode = value;
                this.OnPropertyChanged(nameof(this.CardTypeCode));
            }
        }
        public string CardNumber
        {
            get
            {
                return this.cardNumber;
            }
            set
            {
                this.cardNumber = value;
                this.OnPropertyChanged(nameof(this.CardNumber));
            }
        }

        public string FormattedDateOfBirth
        {
            get
            {
                return this.formattedDateOfBirth;
            }

            set
            {
                this.formattedDateOfBirth = value;
                this.OnPropertyChanged(nameof(this.FormattedDateOfBirth));
            }
        }
        public string ZoneFrom
        {
            get
            {
                return this.zoneFrom;
            }

            set
            {
                this.zoneFrom = value;
                this.OnPropertyChanged(nameof(this.ZoneFrom));
            }
        }

        public string ZoneTo
        {
            get
            {
                return this.zoneTo;
            }

            set
            {
                this.zoneTo = value;
                this.OnPropertyChanged(nameof(this.ZoneTo));
            }
        }

        /// <summary>
        /// Assigned only by the summary overload; a retrieval leaves it at its previous value,
        /// which is 0 until a summary is loaded.
        /// </summary>
        public decimal Discount
        {
            get
            {
                return this.discount;
            }

            set
            {
                this.discount = value;
                this.OnPropertyChanged(nameof(this.Discount));
            }
        }

        /// <summary>
        /// Like Discount, this is assigned only from a summary.
        /// </summary>
        public string PurchaseType
        {
            get
            {
                return this.purchaseType;
            }

            set
            {
                this.purchaseType = value;
                this.OnPropertyChanged(nameof(this.PurchaseType));
            }
        }

        public string ValidFrom
        {
            get
            {
                return this.validFrom;
            }

            set
            {
                this.validFrom = value;
                this.OnPropertyChanged(nameof(this.ValidFrom));
            }
        }

        public string ValidTo
        {
            get
            {
                return this.validTo;
            }

            set
            {
                this.validTo = value;
                this.OnPropertyChanged(nameof(this.ValidTo));
            }
        }

        public string SupplierCode
        {
            get
            {
                return this.supplierCode;
            }

            set
            {
                this.supplierCode = value;
                this.OnPropertyChanged(nameof(this.SupplierCode));
            }
        }

        public string SupplierName
        {
            get
            {
                return this.supplierName;
            }

            set
            {
                this.supplierName = value;
                this.OnPropertyChanged(nameof(this.SupplierName));
            }
        }

        public object CarrierLogo
        {
            get
            {
                return this.carrierLogo;
            }

            set
            {
                this.carrierLogo = value;
                this.OnPropertyChanged(nameof(this.CarrierLogo));
            }
        }

        public string CabinClassCode
        {
            get
            {
                return this.cabinClassCode;
            }

            set
            {
                this.cabinClassCode = value;
                this.OnPropertyChanged(nameof(this.CabinClassCode));
            }
        }

        public string CabinClassCodeCode
        {
            get
            {
                return this.cabinClassCodeCode;
            }

            set
            {
                this.cabinClassCodeCode = value;
                this.OnPropertyChanged(nameof(this.CabinClassCodeCode));
            }
        }

        public string CabinClassName
        {
            get
            {
                return this.cabinClassName;
            }

            set
            {
                this.cabinClassName = value;
                this.OnPropertyChanged(nameof(this.CabinClassName));
            }
        }

        public string Equipment
        {
            get
            {
                return this.equipment;
            }

            set
            {
                this.equipment = value;
                this.OnPropertyChanged(nameof(this.Equipment));
            }
        }

        public string TariffCode
        {
            get
            {
                return this.tariffCode;
            }

            set
            {
                this.tariffCode = value;
                this.OnPropertyChanged(nameof(this.TariffCode));
            }
        }

        public string VendorLocator
        {
            get
            {
                return this.vendorLocator;
            }

            set
            {
                this.vendorLocator = value;
                this.OnPropertyChanged(nameof(this.VendorLocator));
            }
        }

        public string PassengerTypeCode
        {
            get
            {
                return this.passengerTypeCode;
            }

            set
            {
                this.passengerTypeCode = value;
                this.OnPropertyChanged(nameof(this.PassengerTypeCode));
            }
        }

        /// <summary>
        /// Assigned first in both LoadData overloads, even when the source data is null.
        /// </summary>
        public bool ShowPassengerDetails
        {
            get
            {
                return this.showPassengerDetails;
            }

            set
            {
                this.showPassengerDetails = value;
                this.OnPropertyChanged(nameof(this.ShowPassengerDetails));
            }
        }


        /// <summary>
        /// Fills the properties from a card retrieval. When response is null, only
        /// ShowPassengerDetails changes and every other property keeps its previous value.
        /// mainViewModel is dereferenced directly here, so it must not be null when response is not
        /// null.
        /// </summary>
        public void LoadData(RetrieveCardDetailsResponse response, MainCommercialCardsViewModel mainViewModel, bool showPassengerDetails)
        {
            this.ShowPassengerDetails = showPassengerDetails;
            if (response != null)
            {
                this.SupplierCode = response.CardDetails?.Vendor?.Code;
                // Runs before the class description lookup below, which is passed the same
                // supplier code; a missing vendor passes null.
                mainViewModel.FillClassDictionary(this.SupplierCode);
                this.SupplierName = response.CardDetails?.Vendor?.Description;

                this.CarrierLogo = mainViewModel.GetCarrierLogo(response.CardDetails?.Vendor?.Code);

                this.CabinClassCode = response.CardDetails?.ClassCode?.Class;
                // HTML entities in the class code and the class description are decoded, so &amp;
                // becomes &. A null input decodes to null.
                this.CabinClassCodeCode = WebUtility.HtmlDecode(response.CardDetails?.ClassCode?.Code);
                this.CabinClassName = WebUtility.HtmlDecode(mainViewModel.GetClassDescription(response.CardDetails?.ClassCode?.Class,this.SupplierCode));
                this.CardName = response.CardDetails?.Type?.Description;
                this.CardTypeCode = response.CardDetails?.Type?.Code;
                this.CardNumber = response.CardDetails?.ReferenceNumber;
                // The date of birth must match MM/dd/yyyy exactly. For example, 03/15/1990 parses
                // and sets the passenger type from that date, while 15/03/1990 fails because there
                // is no month 15. A failed parse, a missing date and an empty string all give
                // DateTime.MinValue and the default passenger type from the resources.
                if (!string.IsNullOrEmpty(response.PassengerDetails?.DateOfBirth))
                {
                    DateTime parsedDateOfBirth;
                    if (DateTime.TryParseExact(response.PassengerDetails?.DateOfBirth, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDateOfBirth))
                    {
                        this.DateOfBirth = parsedDateOfBirth;
                        this.PassengerTypeCode = PassengerHelper.Instance.GetPassengerTypeCode(parsedDateOfBirth);
                    }
                    else
                    {
                        this.DateOfBirth = DateTime.MinValue;
                        this.PassengerTypeCode = Resources.LABEL_DEFAULT_PTC;
                    }

                }else
                {
                    this.DateOfBirth = DateTime.MinValue;
                    this.PassengerTypeCode = Resources.LABEL_DEFAULT_PTC;
                }

                // The raw response text is kept for display, so a date that failed to parse still
                // shows as it was received.
                this.FormattedDateOfBirth = response.PassengerDetails?.DateOfBirth;
                this.EMail = response.PassengerDetails?.EmailAddress;
                this.Equipment = response.CardDetails?.Equipment;
                this.FirstName = response.PassengerDetails?.Name;
                this.LastName = response.PassengerDetails?.Surname;
                // A surname with no first name gives just the surname, because the trailing space
                // is trimmed; when both are null the result is an empty string.
                this.FullName = $"{this.LastName} {this.FirstName}".Trim();
                // A retrieval carries no tariff code or vendor locator, so both are cleared
                // instead of keeping values from an earlier load.
                this.TariffCode = string.Empty;
                this.VendorLocator = string.Empty;

                this.ValidFrom = response.CardDetails?.ValidFrom;
                // ValidTo takes the card's expiration date.
                this.ValidTo = response.CardDetails?.ExpirationDate;
                this.ZoneFrom = response.CardDetails?.Origin?.Description;
                this.ZoneTo = response.CardDetails?.Destination?.Description;
            }

        }
        /// <summary>
        /// Fills the properties from a purchase summary. The card number comes from the cardNumber
        /// argument, not from the summary. When summaryModel is null, only ShowPassengerDetails
        /// changes.
        /// </summary>
        public void LoadData(SummaryPurchaseModel summaryModel, MainCommercialCardsViewModel mainViewModel, string cardNumber, bool showPassengerDetails)
        {
            this.ShowPassengerDetails = showPassengerDetails;
            if (summaryModel != null)
            {
                this.SupplierCode = summaryModel.SupplierCode;
                this.SupplierName = summaryModel.SupplierName;
                this.CabinClassCode = summaryModel.CabinClassCode;
                this.CabinClassCodeCode = summaryModel.CabinClassCodeCode;
                this.CabinClassName = summaryModel.CabinClassName;
                this.CardName = summaryModel.CardName;
                this.CardNumber = cardNumber;
                // The date is copied as it is. No passenger type is derived here, because
                // PassengerTypeCode comes ready from the summary.
                this.DateOfBirth = summaryModel.DateOfBirth;
                // "d" uses the current culture's short date, so the format differs from the
                // MM/dd/yyyy text shown after a retrieval.
                this.FormattedDateOfBirth = summaryModel.DateOfBirth.ToString("d", CultureInfo.CurrentCulture);
                this.PassengerTypeCode = summaryModel.PassengerTypeCode;
                this.EMail = summaryModel.EMail;               
                this.Equipment = summaryModel.Equipment;
                this.FirstName = summaryModel.FirstName;
                this.LastName = summaryModel.LastName;
                this.FullName = $"{this.LastName} {this.FirstName}".Trim();
                this.TariffCode = summaryModel.TariffCode;
                // Cleared on every summary load, as on a retrieval.
                this.VendorLocator = string.Empty;
                this.ValidFrom = summaryModel.ValidFrom;
                this.ValidTo = summaryModel.ValidTo;
                this.ZoneFrom = summaryModel.ZoneFrom;
                this.ZoneTo = summaryModel.ZoneTo;
                // PurchaseType is also assigned to CardTypeCode below, so after a summary load the
                // two hold the same value.
                this.PurchaseType = summaryModel.PurchaseType;
                this.Discount = summaryModel.Discount;
                this.CardTypeCode = summaryModel.PurchaseType;
                // If the logo lookup throws, the default logo is shown instead; a null mainViewModel
                // leaves the logo null.
                try
                {
                    this.CarrierLogo = mainViewModel?.GetCarrierLogo(summaryModel.SupplierCode);
                }catch(Exception)
                {
                    // If the default logo lookup throws too, that exception leaves LoadData.
                    this.CarrierLogo = mainViewModel?.GetDefaultCarrierLogo();
                }
            }
        }
    }
}
