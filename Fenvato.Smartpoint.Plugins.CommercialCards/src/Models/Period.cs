/*
 * Describes one selectable period of a card: display text, price and currency, validity dates,
 * class and equipment data, and several string payloads. Only IsSelected raises a change
 * notification. The other properties are plain, so a binding sees their value when it first reads
 * it or when the whole object is swapped.
 */
using System;
using System.Windows;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
    public class Period : ViewModelBase
    {
        private bool isSelected;
        public int UniquePeriodId { get; set; }
        public string PeriodPercentage { get; set; }
        public string TypeOfSale { get; set; }
        public string ShortDescription { get; set; }
        public string FareRules { get; set; }
        public string Price { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged, so a bound
        /// selection control refreshes each time.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        public string TQLink { get; set; }
        public string PeriodIdentifier { get; set; }
        public decimal OriginalPrice { get; set; }
        public int ReductionLevel { get; set; }
        public string JourneyData { get; set; }
        public string SessionInfos { get; set; }
        public string PriceInfoData { get; set; }
        public string OfferData { get; set; }
        public string PassengerTypeCode { get; set; }
        public string FulfilmentTypeCode { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string ClassCode { get; set; }
        public string ClassCodeCode { get; set; }
        public string Equipement { get; set; }
        public string ReferenceNumber { get; set; }
        public decimal OriginalPercentage { get; set; }
        /// <summary>
        /// Returns Visible when OriginalPercentage is above zero and Hidden otherwise, which keeps
        /// the element's layout space. For example, 0 or -5 give Hidden and 12.5 gives Visible. It
        /// is not re-raised when OriginalPercentage changes.
        /// </summary>
        public object PercentageVisibility
        {
            get
            {
                return OriginalPercentage > 0 ? Visibility.Visible : Visibility.Hidden;
            }
        }
        public string OperatedBy { get; set; }
        public bool OptionVisible { get; set; }
        public string ClassDescription { get; set; }
        public string PeriodWidth { get; set; }
        public Visibility TooltipVisibility { get; set; }
    }
}
