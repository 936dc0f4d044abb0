/*
 * Bundles what one shop entry shows: a logo URL, card type text, origin and destination zones with
 * their codes, vendor code and description, and the period containers that group its periods.
 */
using System.Collections.Generic;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
    public class DisplayShopModel : ViewModelBase
    {
        public string LogoUrl { get; set; }
        public string CardTypeText { get; set; }
        public string ZoneFrom { get; set; }
        public string ZoneTo { get; set; }
        public string ZoneFromUcode { get; set; }
        public string ZoneToUcode { get; set; }
        public List<PeriodContainer> PeriodContainers { get; set; }
        public string VendorCode { get; set; }
        public string VendorDescription { get; set; }
    }
}
