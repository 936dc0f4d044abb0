using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Helpers
{
    /// <summary>
    /// The rail reference data fetched per supplier (classes, payments, fulfilments), and the card
    /// definitions that give a card code its name.
    /// </summary>
    public class RailRestServicesHelper
    {
        public static RailRestServicesHelper Instance { get; } = new RailRestServicesHelper();

        public Dictionary<string, ObservableCollection<SelectableItemModel>> ClassDictionary { get; } = new Dictionary<string, ObservableCollection<SelectableItemModel>>();

        public Dictionary<string, ObservableCollection<SelectableItemModel>> PaymentDictionary { get; } = new Dictionary<string, ObservableCollection<SelectableItemModel>>();

        public Dictionary<string, ObservableCollection<SelectableItemModel>> FulfilmentDictionary { get; } = new Dictionary<string, ObservableCollection<SelectableItemModel>>();

        public CommercialCardsResponseModel CardDefinitions { get; set; }

        /// <summary>
        /// The name of the vendor's discount card with this code; the code itself when none is
        /// known.
        /// </summary>
        public string GetCardDescriptionFromCode(string vendorCode, string cardCode)
        {
            return FindCardName(CardDefinitions, vendorCode, cardCode);
        }

        /// <summary>
        /// As above, from the card definitions the card holder step loaded for the vendor when it
        /// has them.
        /// </summary>
        public string GetCardDescriptionFromCode(string vendorCode, string cardCode, EnterCardHolderViewModel enterCardHolderViewModel)
        {
            return enterCardHolderViewModel != null && enterCardHolderViewModel.CommercialCardsCache.TryGetValue(vendorCode, out CommercialCardsResponseModel cards)
                ? FindCardName(cards, vendorCode, cardCode)
                : GetCardDescriptionFromCode(vendorCode, cardCode);
        }

        private static string FindCardName(CommercialCardsResponseModel cards, string vendorCode, string cardCode)
        {
            return cards?.DiscountCardsPerVendor.SelectMany(v => v.VendorDiscountCards.DiscountCard)
                .FirstOrDefault(dc => string.Equals(dc.IssuerCode, vendorCode, StringComparison.InvariantCultureIgnoreCase) && string.Equals(dc.DiscountCode, cardCode, StringComparison.InvariantCultureIgnoreCase))?
                .DiscountName ?? cardCode;
        }
    }
}
