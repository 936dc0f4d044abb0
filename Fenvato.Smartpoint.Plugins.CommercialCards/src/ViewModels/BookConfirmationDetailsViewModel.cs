/*
 * Holds the display state for a booking confirmation. LoadData copies a BookResults into bindable
 * properties: the dates go through the culture formatting helper, the total becomes a two-decimal
 * amount followed by the currency, and the receipt and ticket numbers are picked out of the
 * ticketing list. The card name comes from a lookup keyed by the shop's vendor code and the first
 * discount code. Each setter stores its field and raises a property change, so a bound view
 * refreshes as LoadData assigns the values one after another. A null book leaves every property as
 * it was.
 */
using Telerik.Windows.Controls;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    using System.ComponentModel;
    using System.Linq;
    using Plugins.CommercialCards.Helpers;
    using Plugins.CommercialCards.Models;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;
    using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;
    using System.Collections.ObjectModel;

    public class BookConfirmationDetailsViewModel : ViewModelBase
    {
        BitmapImage carrierLogo;
        string origin;
        string destination;
        string status;
        string cardName;
        private string _vendorLocator;
        string totalPrice;
        string receiptNumber;
        string currency;
        string validFrom;
        string validUntil;
        string cardNumber;
        string ticketNumber;
        /// <summary>
        /// Backing field of SendReceiptTQ, which LoadData sets to true on every non-null load.
        /// </summary>
        bool sendReceiptTQ;

        /// <summary>
        /// Filled from the booking's UniqueID by LoadData.
        /// </summary>
        public string VendorLocator
        {
            get
            {
                return this._vendorLocator;
            }

            set
            {
                this._vendorLocator = value;
                // The change is raised on every assignment, even when the value is the same; every
                // setter in this class follows this pattern.
                this.OnPropertyChanged(nameof(this.VendorLocator));
            }
        }
        /// <summary>
        /// Starts Currency as an empty string rather than null; the other text properties stay null
        /// until LoadData assigns them.
        /// </summary>
        public BookConfirmationDetailsViewModel()
        {
             currency = string.Empty;
        }
        /// <summary>
        /// Fills the view from a booking. When book is not null, its Origin, Destination,
        /// CardFareDetails and PassengerDetails are read without null checks, so they must be
        /// present.
        /// </summary>
        public void LoadData(BookResults book, BitmapImage logo, DisplayShopModel displayShopModel, ObservableCollection<SelectableItemModel> fulfilmentDictionary)                                         
        {
            var periodSelected = displayShopModel.PeriodContainers.SelectMany(x => x.Periods.Where(m => m.IsSelected)).First();
            {
                // The booking's departure and arrival times become the validity window shown as
                // ValidFrom and ValidUntil.
                string fromPeriod = book?.DepartureDateTime;
                string toPeriod = book?.ArrivalDateTime;
                if (book != null)
                {
                    this.Origin = book.Origin.Description;
                    this.Destination = book.Destination.Description;
                    // Currency must be assigned before TotalPrice, which appends this.Currency to
                    // the amount.
                    this.Currency = book.CardFareDetails.CurrencyCode;
                    // The receipt number is the TicketNumber of the first ticketing entry whose
                    // FareRefNumber is null or empty, while TicketNumber below takes the first
                    // entry whose FareRefNumber is set. For example, entries {FareRefNumber "",
                    // TicketNumber "R1"} and {FareRefNumber "F9", TicketNumber "T1"} give
                    // ReceiptNumber R1 and TicketNumber T1. A null list, or a list with no
                    // matching entry, gives an empty string.
                    this.ReceiptNumber = book.Ticketing == null || !book.Ticketing.Any(x => string.IsNullOrEmpty(x.FareRefNumber)) ? string.Empty : book.Ticketing.Find(x => string.IsNullOrEmpty(x.FareRefNumber)).TicketNumber;
                    this.Status = book.BookingStatus;
                    this.ValidFrom = FactoryHelper.Instance.DateTimeFormattedByCulture(fromPeriod);
                    this.ValidUntil = FactoryHelper.Instance.DateTimeFormattedByCulture(toPeriod);
                    // F2 with the invariant culture always gives a dot and two decimals, whatever
                    // the user's culture: an amount of 12.5 with currency EUR shows as "12.50
                    // EUR".
                    this.TotalPrice = $"{book.CardFareDetails.TotalAmount.ToString("F2", CultureInfo.InvariantCulture)} {this.Currency}";
                    // Takes the first discount code carrying both an effective and an expiry date;
                    // if none matches, the card number is empty.
                    this.CardNumber = (book.PassengerDetails.DiscountCode != null) ? book.PassengerDetails.DiscountCode.Find(x => !string.IsNullOrEmpty(x.EffectiveDate) && !string.IsNullOrEmpty(x.ExpireDate))?.Reference ?? string.Empty : string.Empty;
                    this.CarrierLogo = logo;
                    this.VendorLocator = book.UniqueID;
                    // Reset to true on each load, whatever value an earlier booking left.
                    this.SendReceiptTQ = true;
                    // The raw booking is kept for later use. BookResults is an auto-property, so
                    // unlike the other properties it raises no property change.
                    this.BookResults = book;
                    // Uses the first discount code's Code; without one the card has no name.
                    this.CardName = RailRestServicesHelper.Instance.GetCardDescriptionFromCode(displayShopModel.VendorCode,book.PassengerDetails.DiscountCode?.FirstOrDefault()?.Code);
                    // A list whose only entry lacks a FareRefNumber yields a receipt number but an
                    // empty ticket number.
                    this.TicketNumber = book.Ticketing == null || !book.Ticketing.Any(x => !string.IsNullOrEmpty(x.FareRefNumber)) ? string.Empty : book.Ticketing.Find(x => !string.IsNullOrEmpty(x.FareRefNumber)).TicketNumber;
              
                }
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

        public string Origin
        {
            get
            {
                return this.origin;
            }
            set
            {
                this.origin = value;
                this.OnPropertyChanged(nameof(this.Origin));
            }
        }

        public string Destination
        {
            get
            {
                return this.destination;
            }
            set
            {
                this.destination = value;
                this.OnPropertyChanged(nameof(this.Destination));
            }
        }

        public BitmapImage CarrierLogo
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

        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
                this.OnPropertyChanged(nameof(this.Status));
            }
        }

        public string ReceiptNumber
        {
            get
            {
                return this.receiptNumber;
            }
            set
            {
                this.receiptNumber = value;
                this.OnPropertyChanged(nameof(this.ReceiptNumber));
            }
        }

        public string TotalPrice
        {
            get
            {
                return this.totalPrice;
            }
            set
            {
                this.totalPrice = value;
                this.OnPropertyChanged(nameof(this.TotalPrice));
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
         
        public string ValidUntil
        {
            get
            {
                return this.validUntil;
            }
            set
            {
                this.validUntil = value;
                this.OnPropertyChanged(nameof(this.ValidUntil));
            }
        }
         
        public string Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
                this.OnPropertyChanged(nameof(this.Currency));
            }
        }

        public bool SendReceiptTQ
        {
            get
            {
                return this.sendReceiptTQ;
            }
            set
            {
                this.sendReceiptTQ = value;
                this.OnPropertyChanged(nameof(this.SendReceiptTQ));
            }
        }
         
        public string TicketNumber
        {
            get
            {
                return this.ticketNumber;
            }
            set
            {
                this.ticketNumber = value;
                this.OnPropertyChanged(nameof(this.TicketNumber));
            }
        }
        public BookResults BookResults { get; set; }
    }
    }
