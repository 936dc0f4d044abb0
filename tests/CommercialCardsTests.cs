/*
 * Exercises the commercial cards plug-in: the popup menu built from the configured carriers, the
 * subscription step's card list for a passenger type, the service helper's need for a rail token,
 * and the order in which station autocomplete offers stations. Carrier configuration is a shared
 * singleton list. ConfigureCarriers rewrites that list, and Dispose empties it after each test so
 * settings do not carry into other tests of the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.Enums;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Behaviors;
using Fenvato.Smartpoint.Plugins.CommercialCards.Helpers;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Smartpoint.Tests
{
    [Collection("host")]
    public class CommercialCardsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a fresh instance for each test and disposes it afterwards, so this runs
        /// after every test.
        /// </summary>
        public void Dispose() => SmartpointProConfiguration.Instance.ConfiguredCarriers.Clear();

        /// <summary>
        /// The SNCF card catalogue: one card for each passenger type, and one from another issuer.
        /// </summary>
        private static CommercialCardsResponseModel Catalogue()
        {
            var cards = new VendorDiscountCards();
            // Each tuple is (code, passenger type, issuer): three 2C cards for YTH, ADT and SRC,
            // and an NS card for ADT that vendor 2C must not offer.
            foreach (var card in new[] { ("JEUNE", "YTH", "2C"), ("AVANTAGE", "ADT", "2C"), ("SENIOR", "SRC", "2C"), ("NSPASS", "ADT", "NS") })
            {
                cards.DiscountCard.Add(new DiscountCard { DiscountCode = card.Item1, DiscountName = "Carte " + card.Item1, PtcAllowed = { card.Item2 }, IssuerCode = card.Item3, EligibleForPurchasingCard = true, CardType = "1" });
            }

            return new CommercialCardsResponseModel { DiscountCardsPerVendor = { new VendorCodes { VendorDiscountCards = cards } } };
        }

        /// <summary>
        /// The agency's carriers: an enabled and a disabled one, each with the card actions given.
        /// </summary>
        private static void ConfigureCarriers(string enabledActions, string disabledActions)
        {
            SmartpointProConfiguration.Instance.ConfiguredCarriers.Clear();
            // Both entries are SNCF/2C and differ only in Enabled, so any option the popup shows
            // can only come from the enabled entry. Actions are space-separated NHCVendorAction
            // names; an empty string gives no actions, and an unknown name makes Enum.Parse throw.
            foreach (var carrier in new[] { (true, enabledActions), (false, disabledActions) })
            {
                SmartpointProConfiguration.Instance.ConfiguredCarriers.Add(new NonHostCarrierModel
                {
                    Carrier = "SNCF",
                    IataCode = "2C",
                    Enabled = carrier.Item1,
                    Actions = carrier.Item2.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(a => (NHCVendorAction)Enum.Parse(typeof(NHCVendorAction), a)).ToList(),
                });
            }
        }

        [Fact]
        public void EachPopupOptionOpensItsWizardThroughTheHost()
        {
            ConfigureCarriers("PURCHASECARDS VOIDCARDS", "");

            var popup = new CommercialCardsPopupViewModel();

            Assert.Equal(2, popup.PopupMenuOptions.Count);
            foreach (var option in popup.PopupMenuOptions)
            {
                // The plug-in's command builds the wizard, whose window and views need WPF.
                Exception wizard = Record.Exception(() => popup.SendInvokedCommand.Execute(option.InvokedMethod));
                // With no exception, wizard?.Message is null and Contains fails, so every option
                // has to reach the point where its wizard is built.
                Assert.Contains("PresentationFramework", wizard?.Message);
            }
        }

        [Theory]
        [InlineData(true, "PURCHASECARDS", "", "PURCHASE")]
        [InlineData(true, "VOIDCARDS", "PURCHASECARDS", "VOID")]
        [InlineData(true, "PURCHASECARDS VOIDCARDS", "", "PURCHASE VOID")]
        [InlineData(false, "", "PURCHASECARDS VOIDCARDS", "")]
        public void ThePopupOffersTheActionsOfTheEnabledCarriers(bool visible, string enabledActions, string disabledActions, string options)
        {
            ConfigureCarriers(enabledActions, disabledActions);

            var popup = new CommercialCardsPopupViewModel();

            // Options are keyed "PURCHASE" and "VOID". The second case shows that the disabled
            // carrier's PURCHASECARDS is ignored. With no enabled actions the list is empty and
            // isVisibleAllAction is false.
            Assert.Equal(options, string.Join(" ", popup.PopupMenuOptions.Select(o => o.Key)));
            Assert.Equal(visible, popup.isVisibleAllAction());
        }

        [Theory]
        [InlineData(11, "")]
        [InlineData(26, "AVANTAGE")]
        public void TheHolderIsOfferedTheIssuersCardsForTheTypeHisAgeGives(int years, string offered)
        {
            // As the subscription step is loaded: the passenger type from the holder's date of birth.
            string passengerType = PassengerHelper.Instance.GetPassengerTypeCode(DateTime.Today.AddYears(-years));
            var subscription = new EnterCommercialSubscriptionViewModel();

            subscription.LoadData(Catalogue(), "2C", null, passengerType, new DisplayCardHolderAndDetailsViewModel());

            // The first two entries of DiscountCards are left out of the comparison. Of the rest,
            // an 11-year-old is offered none of the catalogue cards, and a 26-year-old is offered
            // only AVANTAGE, the 2C card for ADT, and not the NS card with the same type.
            Assert.Equal(offered, string.Join(" ", subscription.DiscountCards.Skip(2).Select(c => c.DiscountCode)));
        }

        [Theory]
        [InlineData("4111", "AVANTAGE")]
        [InlineData("4222", "UNASSIGNED")]
        public void TheChosenCardStaysForTheSameHolderAndIsClearedForAnother(string nextHolderCard, string kept)
        {
            string passengerType = PassengerHelper.Instance.GetPassengerTypeCode(DateTime.Today.AddYears(-26));
            var subscription = new EnterCommercialSubscriptionViewModel();
            subscription.LoadData(Catalogue(), "2C", null, passengerType, new DisplayCardHolderAndDetailsViewModel { CardNumber = "4111" });
            subscription.SelectedDiscountCard = subscription.DiscountCards.Single(c => c.DiscountCode == "AVANTAGE");

            // Reloading with the same CardNumber "4111" keeps AVANTAGE. A different number resets
            // the selection to the entry coded UNASSIGNED.
            subscription.LoadData(Catalogue(), "2C", null, passengerType, new DisplayCardHolderAndDetailsViewModel { CardNumber = nextHolderCard });

            Assert.Equal(kept, subscription.SelectedDiscountCard.DiscountCode);
        }

        [Fact]
        public void WithoutARailActivationTokenTheServiceHelperDoesNotStart()
        {
            // The tenant gives no token, so no licence key is read and no service is called.
            Assert.Throws<ArgumentNullException>(() => FactoryHelper.Instance);
        }

        [Fact]
        public void StationsAreOfferedCityFirstThenStationCodeThenNameStartThenNameText()
        {
            // The station's Name also serves as its Code. A null city means the station is not a
            // city and its IATA city is "XXX". Its 2C station code is stored under "2C", and a
            // null vendor builds a station without a vendor.
            RailStationModel Station(string name, string stationCode, string city = null, string vendor = "2C") =>
                new RailStationModel(new RailStation { Code = name }, vendor) { Name = name, IATACity = new IATACity { Code = city ?? "XXX" }, CityIndicator = city != null, VendorStationCodes = { { "2C", stationCode } } };
            var stations = new List<RailStationModel> { Station("Lyon", "FRLYS"), Station("Gare de Paris", "FRGDP"), Station("Parma", "ITPMA"), Station("Alpha", "XPARX"), Station("Zone Paris", "FRZPX", "PAR"), Station("Paris Nord", "FRPNO", vendor: null) };

            // For "par", Zone Paris comes first as the only city entry (IATA city PAR). Alpha
            // follows because its 2C code XPARX contains PAR. Paris Nord and Parma come next
            // because their names start with the text, and Gare de Paris comes last because its
            // name only contains it. Lyon is not offered.
            var offered = new AutocompleteCustomFilteringBehavior().FindMatchingItems("par", stations, null, null, default);

            Assert.Equal("Zone Paris,Alpha,Paris Nord,Parma,Gare de Paris", string.Join(",", offered.Cast<RailStationModel>().Select(s => s.Name)));
        }
    }
}
