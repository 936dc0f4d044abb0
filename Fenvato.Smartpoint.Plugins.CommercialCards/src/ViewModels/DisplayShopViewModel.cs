/*
 * Turns a commercial card shop response into period containers for display, then tracks one
 * selected period and sends it on to another plugin command. LoadData drives the flow. It builds a
 * DisplayShopModel from the response, or from an embedded JSON mock when the response is null.
 * Offers are grouped by a period label worked out from their validity dates. Container widths and
 * colours are then set, and the containers are exposed for binding. CheckSelection marks one
 * period as selected. InvokeTripQuotes copies the period with that id, plus the shop header
 * fields, into a RailCardOptionModel and passes it to "AddRailCardOptionToWhislistCommand".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using System.Net;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    /// <summary>
    /// Both commands and Validation work on the Period objects that LoadData places in
    /// PeriodContainers, so LoadData must run before they can find anything.
    /// </summary>
    public class DisplayShopViewModel : ViewModelBase
    {
        /// <summary>
        /// Smallest width, in layout units, given to a single period; once the 812-unit share per
        /// period falls below this, the containers together grow wider than 812.
        /// </summary>
        private const int MIN_PERIOD_WIDTH = 145;

        private BitmapImage vendorImage;
        private List<PeriodContainer> periodContainers;
        private RelayCommand checkSelection;
        private string fromValue;
        private string toValue;
        public string Error { get; set; }
        private string cardTypeText;
        private string maxPeriodContainerWidth;
        private DisplayShopModel displayShopModel;
        private RelayCommand invokeTripQuotes;
        private ObservableCollection<SelectableItemModel> classDictionary;
        private CommercialCardType commercialCardType;

        public DisplayShopViewModel()
        {
            // Starts with an empty list so that Validation before LoadData reports the validation
            // message instead of failing on a null list.
            this.PeriodContainers = new List<PeriodContainer>();
        }



        /// <summary>
        /// Load the data from Commands/Models into the UserControl
        /// </summary>
        public void LoadData(
            CommercialCardsShopResponseDomainModel commercialCardsShopResponse,
            BitmapImage carrierLogo,
            string travelerName,
            EnterCommercialSubscriptionViewModel enterCommercialSubscriptionViewModel,
            ObservableCollection<SelectableItemModel> classDictionary, 
            CommercialCardType commercialCardType)
        {
            // The class dictionary and card reference number must be set before the model is
            // generated, because GetClassDescription and GetTypeOfSale read them while each Period
            // is built.
            this.classDictionary = classDictionary;

            this.commercialCardType = commercialCardType;

            this.VendorImage = carrierLogo;

            this.TravelerName = travelerName;

            this.CardReferenceNumber = enterCommercialSubscriptionViewModel.CardReferenceNumber;

            // A null response is replaced by the embedded mock, so the rest of LoadData always has
            // shop results to work on.
            if (commercialCardsShopResponse == null)
            {
                // Generate a mock
                commercialCardsShopResponse = this.CreateMock();
                this.DisplayShopModel = this.GenerateDisplayShopModelFromShopResponse(commercialCardsShopResponse);
            }
            else
            {
                this.DisplayShopModel = this.GenerateDisplayShopModelFromShopResponse(commercialCardsShopResponse);
            }

            // This overwrites the card type text on the generated model with the name of the
            // discount card selected in the subscription view model.
            this.DisplayShopModel.CardTypeText = enterCommercialSubscriptionViewModel.SelectedDiscountCard.DiscountName;
            // These calls use the displayShopModel field, which holds the same object as
            // DisplayShopModel, because the property setter and the generator both assign that
            // field.
            CalculatePeriodContainerSize(this.displayShopModel);
            CalculatePeriodContainerColors(this.displayShopModel);
            // The view model then shares the model's container list, so selection changes made
            // through the commands show up in DisplayShopModel as well.
            PeriodContainers = DisplayShopModel.PeriodContainers;
            FromValue = this.displayShopModel.ZoneFrom;
            ToValue = this.displayShopModel.ZoneTo;
            CardTypeText = this.displayShopModel.CardTypeText;
        }

        public string Validation()
        {
            var error = string.Empty;
            // Returns an empty string when at least one period in any container is selected;
            // otherwise it returns the resource validation message.
            if (!PeriodContainers.SelectMany(x => x.Periods.Where(m => m.IsSelected)).Any())
            {
                error = Properties.Resources.SHOP_VALIDATION;
            }

            return error;
        }


        /// <summary>
        /// Calculates the Width of the period containers according to the number of periods inside it
        /// </summary>
        private static void CalculatePeriodContainerSize(DisplayShopModel displayShopModel)
        {
            foreach (var periodContainer in displayShopModel.PeriodContainers)
            {
                // The total is the same on every pass. With no containers the loop body never
                // runs, so 812 is never divided by zero.
                var totalPeriodsAmount = displayShopModel.PeriodContainers.Sum(x => x.Periods.Count);
                // This is integer division before the result becomes a double. Three periods give
                // 812 / 3 = 270, not 270.67. Eight periods give 101, which the minimum raises to
                // 145, so a container holding 3 of them becomes 435 wide.
                double periodSize = 812 / totalPeriodsAmount;
                if (periodSize < MIN_PERIOD_WIDTH)
                {
                    periodSize = MIN_PERIOD_WIDTH;
                }

                var containerSize = periodSize * periodContainer.Periods.Count;
                // Widths are stored as whole-number strings, which is the form the model's width
                // properties take.
                periodContainer.PeriodContainerWidth = Math.Round(containerSize, 0).ToString();

                foreach (var period in periodContainer.Periods)
                {
                    period.PeriodWidth = Math.Round(periodSize, 0).ToString();
                }
            }
        }

        /// <summary>
        /// Calculates the color of the period containers according to the quantity of categories (periodContainer) 
        /// inside the response
        /// </summary>
        private static void CalculatePeriodContainerColors(DisplayShopModel displayShopModel)
        {
            // The colours follow container order, and from the fourth container on they repeat.
            var colors = new Dictionary<int, string>();
            colors.Add(1, "#2191EB");
            colors.Add(2, "#0E4AC0");
            colors.Add(3, "#072C72");
            var containerNumber = 1;
            foreach (var periodContainer in displayShopModel.PeriodContainers)
            {
                // The colour key cycles through 1, 2, 3. The fifth container gets key (5 - 1) % 3
                // + 1 = 2.
                periodContainer.HexColor = colors.First(m => m.Key == (containerNumber - 1) % colors.Count + 1).Value;
                containerNumber++;
            }
        }

        private void CallCheckSelection(object parameter)
        {
            // The command parameter must be a boxed int. Any other type makes this unboxing cast
            // throw.
            var uniquePeriodId = (int) parameter;

            //find period and set IsSelected to true
            foreach (var periodContainer in this.PeriodContainers)
            {
                // This acts as single selection across all containers: only the matching period is
                // selected, and the rest are cleared. An id that matches nothing leaves every
                // period unselected.
                foreach (var period in periodContainer.Periods)
                {
                    if (period.UniquePeriodId == uniquePeriodId)
                    {
                        period.IsSelected = true;
                    }
                    else
                    {
                        period.IsSelected = false;
                    }
                }
            }
        }

        private void CallInvokeTripQuotes(object parameter)
        {
            try
            {
                // A bad cast here, or an id that FillTripQuotesClass cannot find, throws and ends
                // up in the empty catch. In that case nothing is sent and no error reaches the
                // user.
                var uniquePeriodId = (int) parameter;
                var tripQuotesOptionModel = FillTripQuotesClass(uniquePeriodId);

                // The option is passed under the key "RailCardOptionModel" to the plugin command
                // named below, with null as the third argument.
                var CommandParameters = new Dictionary<string, object>
                {
                    {"RailCardOptionModel", tripQuotesOptionModel}
                };

                CoreHelper.Instance.InvokePluginCommand("AddRailCardOptionToWhislistCommand",
                    CommandParameters, null);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        #region Properties

        public BitmapImage VendorImage
        {
            get { return this.vendorImage; }
            set
            {
                this.vendorImage = value;
                base.OnPropertyChanged("VendorImage");
            }
        }

        public List<PeriodContainer> PeriodContainers
        {
            get { return this.periodContainers; }
            set
            {
                this.periodContainers = value;
                base.OnPropertyChanged("PeriodContainers");
            }
        }


        public string FromValue
        {
            get { return this.fromValue; }
            set
            {
                this.fromValue = value;
                base.OnPropertyChanged("FromValue");
            }
        }

        public string ToValue
        {
            get { return this.toValue; }
            set
            {
                this.toValue = value;
                base.OnPropertyChanged("ToValue");
            }
        }

        public string CardTypeText
        {
            get { return this.cardTypeText; }
            set
            {
                this.cardTypeText = value;
                base.OnPropertyChanged("CardTypeText");
            }
        }

        public string MaxPeriodContainerWidth
        {
            get { return this.maxPeriodContainerWidth; }
            set
            {
                this.maxPeriodContainerWidth = value;
                base.OnPropertyChanged("MaxPeriodContainerWidth");
            }
        }

        public RelayCommand CheckSelection
        {
            get
            {
                // The command is created on first access and cached, so bindings always get the
                // same instance.
                return checkSelection ?? (checkSelection =
                           new RelayCommand(CallCheckSelection));
            }
        }

        public DisplayShopModel DisplayShopModel
        {
            get { return this.displayShopModel; }
            set
            {
                this.displayShopModel = value;
                base.OnPropertyChanged("DisplayShopModel");
            }
        }

        public RelayCommand InvokeTripQuotes
        {
            get
            {
                return invokeTripQuotes ?? (invokeTripQuotes =
                           new RelayCommand(CallInvokeTripQuotes));
            }
        }

        /// <summary>
        /// Plain auto properties raise no change notification. Set them before the model is
        /// generated or before FillTripQuotesClass copies them.
        /// </summary>
        public string TravelerName { get; set; }

        /// <summary>
        /// GetTypeOfSale reads this value: a non-empty number marks each offer as a renewal.
        /// </summary>
        public string CardReferenceNumber { get; set; }

        #endregion

        /// <summary>
        /// Creates a mock of user control from the currently json file mock.
        /// </summary>
        /// <returns></returns>
        private CommercialCardsShopResponseDomainModel CreateMock()
        {
            var assembly = GetType().Assembly;
            // GetManifestResourceStream returns null when no embedded resource has this name, and
            // the next line would then throw.
            var resourceStream =
                assembly.GetManifestResourceStream(
                    "Fenvato.Smartpoint.Plugins.CommercialCards.Mocks.ResponseCommercialCards.json");
            resourceStream.Position = 0;
            using (var streamReader = new StreamReader(resourceStream, Encoding.UTF8))
            using (var jsonReader = new JsonTextReader(streamReader))
            {
                // JSON properties with no matching member are skipped, and null JSON values are
                // assigned to their members rather than skipped.
                JsonSerializer jsonSerializer = new JsonSerializer
                {
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                    NullValueHandling = NullValueHandling.Include
                };


                return jsonSerializer.Deserialize<CommercialCardsShopResponseDomainModel>(jsonReader);
            }
        }

        /// <summary>
        /// Writes the displayShopModel field directly, which raises no notification; LoadData then
        /// assigns the result through the DisplayShopModel property. The header fields come from
        /// the first shop result, so an empty ShopResults makes First throw.
        /// </summary>
        private DisplayShopModel GenerateDisplayShopModelFromShopResponse(
            CommercialCardsShopResponseDomainModel commercialCardsShopResponse)
        {
            var periodCodes = new List<string>();

            // Each period's id is its index in ShopResults order (0, 1, 2, ...). CheckSelection
            // and FillTripQuotesClass look periods up by this id.
            var uniqueCount = 0;
            this.displayShopModel = new DisplayShopModel()
            {
                LogoUrl = "logo",
                ZoneFrom = commercialCardsShopResponse.ShopResults.First().Origin.Description,
                ZoneTo = commercialCardsShopResponse.ShopResults.First().Destination.Description,
                ZoneFromUcode = commercialCardsShopResponse.ShopResults.First().Origin.Code,
                ZoneToUcode = commercialCardsShopResponse.ShopResults.First().Destination.Code,
                PeriodContainers = new List<PeriodContainer>(),
                VendorCode = commercialCardsShopResponse.ShopResults.First().Vendor.Code,
                VendorDescription = commercialCardsShopResponse.ShopResults.First().Vendor.Description
            };

            foreach (var shopResult in commercialCardsShopResponse.ShopResults)
            {

                // These dates decide the period label, and so which container the offer goes into.
                var startDateService = Convert.ToDateTime(shopResult.ValidFrom);
                var endDateService = Convert.ToDateTime(shopResult.ExpirationDate);
                var periodCode = GetPeriodLabel(startDateService, endDateService);

                // Price is formatted with two decimals under the invariant culture, so its decimal
                // separator is always "." whatever the user's locale. OriginalPrice and
                // OriginalPercentage keep the numeric values that later go into the rail card
                // option.
                var period = new Period()
                {
                    UniquePeriodId = uniqueCount,
                    Currency = shopResult.FareDetails.CurrencyCode,
                    FareRules = WebUtility.HtmlDecode(shopResult.FareDetails.FareRules),
                    IsSelected = false,
                    Price = SetPriceWithDecimals(shopResult.FareDetails.TotalAmount.ToString("0.00", CultureInfo.InvariantCulture)),
                    TypeOfSale = GetTypeOfSale(),
                    PeriodPercentage = SetPercentage(shopResult.FareDetails.ReductionLevel.ToString()),
                    PeriodIdentifier = shopResult.Type.Code,
                    OriginalPrice = shopResult.FareDetails.TotalAmount,
                    ReductionLevel = shopResult.FareDetails.ReductionLevel,
                    JourneyData = shopResult.Metadata.JourneyData,
                    PriceInfoData = shopResult.Metadata.PriceInfoData,
                    PassengerTypeCode = shopResult.FareDetails.PassengerTypeCode,
                    OfferData = shopResult.Metadata.OfferData,
                    SessionInfos = shopResult.Metadata.SessionInfos,
                    FulfilmentTypeCode = shopResult.FareDetails.FulfilmentTypeCode,
                    ValidFrom = startDateService,
                    ExpirationDate = endDateService,
                    ClassCode = GetClassCode(shopResult.ClassCode.Class),
                    ClassCodeCode = shopResult.ClassCode.Code,
                    Equipement = shopResult.Equipment,
                    OriginalPercentage = (decimal)shopResult.FareDetails.ReductionLevel,
                    OperatedBy = shopResult.CompanyShortName,
                    ClassDescription = GetClassDescription(shopResult.ClassCode.Class),
                    OptionVisible = true,
                    TooltipVisibility = Visibility.Visible
                };

                uniqueCount++;
                // A container is created the first time a label appears. Later offers with the
                // same label join it, so containers follow the order in which labels first appear.
                // For example, the labels Monthly, Weekly, Monthly give two containers, and
                // Monthly holds ids 0 and 2.
                if (!this.DisplayShopModel.PeriodContainers.Any() || !periodCodes.Any(x=> x.Equals(periodCode, StringComparison.InvariantCultureIgnoreCase)))
                {
                    var periodContainer = new PeriodContainer()
                    {
                        PeriodContainerId = periodCode,
                        PeriodContainerDescription = periodCode,
                        Periods = new List<Period>()
                    };
                    periodCodes.Add(periodCode);
                    periodContainer.Periods.Add(period);
                    displayShopModel.PeriodContainers.Add(periodContainer);
                }
                else
                {
                    displayShopModel.PeriodContainers.First(x => x.PeriodContainerId.Equals(periodCode)).Periods.Add(period);
                }
            }

            // When there is exactly one offer, it is preselected and its option control and
            // tooltip are hidden, so Validation passes without any user action.
            if (this.displayShopModel.PeriodContainers.Sum(m => m.Periods.Count()) == 1)
            {
                this.displayShopModel
                    .PeriodContainers.First().Periods.First().OptionVisible = false;
                this.displayShopModel
                    .PeriodContainers.First().Periods.First().IsSelected = true;
                this.displayShopModel
                    .PeriodContainers.First().Periods.First().TooltipVisibility =
                    Visibility.Hidden;
            }

            return displayShopModel;
        }

        private static string GetPeriodLabel(DateTime startDate, DateTime endDate)
        {
            // Counts calendar months between the two dates and ignores the day of the month: 31
            // Jan to 1 Feb counts as 1.
            var monthsApart = Math.Abs(12 * (startDate.Year - endDate.Year) + startDate.Month - endDate.Month);

            var periodCode = string.Empty;

            // Only whole days count; any time-of-day fraction in the difference is ignored.
            var dateDifference = endDate - startDate;
            // For a short period, the day count must be below the length of both the start month
            // and the end month. 1 Jan to 8 Jan is 7 days, which gives the weekly label. 1 Jan to
            // 11 Jan gives "10 " plus the days label.
            if (dateDifference.Days < DateTime.DaysInMonth(endDate.Year, endDate.Month) &&
                dateDifference.Days < DateTime.DaysInMonth(startDate.Year, startDate.Month))
            {
                if (dateDifference.Days == 7)
                {
                    periodCode = Properties.Resources.LABEL_WEEKLY;
                }
                else
                {
                    periodCode = dateDifference.Days + " " + Properties.Resources.LABEL_DAYS;
                }
            }
            else if (monthsApart == 1 &&
                     (dateDifference.Days >= DateTime.DaysInMonth(endDate.Year, endDate.Month) ||
                      dateDifference.Days >= DateTime.DaysInMonth(startDate.Year, startDate.Month)))
            {
                periodCode = Properties.Resources.LABEL_MONTHLY;
            }
            else
            {
                periodCode = monthsApart + " " + Properties.Resources.LABEL_MONTHS;
            }

            return periodCode;
        }

        /// <summary>
        /// Appends ".00" only when the text has no "."; text that already has a decimal part is
        /// returned unchanged.
        /// </summary>
        private static string SetPriceWithDecimals(string price)
        {
            if (!price.Contains("."))
            {
                price = price + ".00";
            }

            return price;
        }

        /// <summary>
        /// Adds a percent sign to the reduction text, so "25" becomes "25%".
        /// </summary>
        private static string SetPercentage(string percentage)
        {
            percentage = percentage + "%";
            return percentage;
        }

        private RailCardOptionModel FillTripQuotesClass(int uniquePeriodId)
        {

            // Searches every container for the period with this id. First throws when none
            // matches, and CallInvokeTripQuotes catches that.
            Period selectedPeriod = PeriodContainers.SelectMany(x => x.Periods.Where(m => m.UniquePeriodId == uniquePeriodId)).First();
            // Combines shop-level header data with the chosen period. Price and Discount come from
            // the period's numeric originals, cast to double, not from its display strings.
            var tripQuotesOptionModel = new RailCardOptionModel()
            {
                CardTypeText = this.DisplayShopModel.CardTypeText,
                Action = selectedPeriod.TypeOfSale,
                VendorCode = this.DisplayShopModel.VendorCode,
                VendorName = this.DisplayShopModel.VendorDescription,
                FromZoneName = this.DisplayShopModel.ZoneFrom,
                ToZoneName = this.DisplayShopModel.ZoneTo,
                ValidFrom = selectedPeriod.ValidFrom,
                ValidTo = selectedPeriod.ExpirationDate,
                ClassName = selectedPeriod.ClassDescription,
                ClassCode = selectedPeriod.ClassCodeCode,
                OperatedBy = selectedPeriod.OperatedBy,
                Equipment = selectedPeriod.Equipement,
                TariffCode = selectedPeriod.PeriodIdentifier,
                PassengerTypeCode = selectedPeriod.PassengerTypeCode,
                Discount = (double)selectedPeriod.OriginalPercentage,
                Price = (double)selectedPeriod.OriginalPrice,
                Rules = selectedPeriod.FareRules,
                TravelerName = this.TravelerName,
                CardNumber = this.CardReferenceNumber,
                CurrencyCode = selectedPeriod.Currency
            };

            return tripQuotesOptionModel;
        }

        private string GetTypeOfSale()
        {
            // A card reference number from the subscription step marks the offer as a renewal;
            // without one, it is a new sale.
            if(!string.IsNullOrEmpty(CardReferenceNumber))
                return Properties.Resources.TAG_RENEWAL;
            else
                return Properties.Resources.TAG_NEW;
        }

        /// <summary>
        /// Rewrites codes that don't end in ".SEG" from their last four characters: "PQRSTU"
        /// becomes "R.STU". A code shorter than four characters makes Substring throw.
        /// </summary>
        private string GetClassDescription(string classCode)
        {
            var classDescription = classCode;
            if (!classDescription.EndsWith(".SEG"))
            {
                classCode = $"{classCode.Substring(classCode.Length - 4, 1)}.{classCode.Substring(classCode.Length - 3)}";
            }

            // The lookup ignores case. When nothing matches, the original code as passed in is
            // returned, not the rewritten form.
            var item = classDictionary.FirstOrDefault(x => x.Code.Equals(classCode, StringComparison.InvariantCultureIgnoreCase));

            if (item != null)
            {
                classDescription = item.Name;
            }

            return classDescription;
        }

        /// <summary>
        /// Applies the same last-four-characters rewrite as GetClassDescription. The result is
        /// stored as the period's ClassCode, while the rail card option uses ClassCodeCode taken
        /// from the response.
        /// </summary>
        private static string GetClassCode(string classCode)
        {
            if (!classCode.EndsWith(".SEG"))
            {
                classCode = $"{classCode.Substring(classCode.Length - 4, 1)}.{classCode.Substring(classCode.Length - 3)}";
            }
            return classCode;
        }
    }
}
