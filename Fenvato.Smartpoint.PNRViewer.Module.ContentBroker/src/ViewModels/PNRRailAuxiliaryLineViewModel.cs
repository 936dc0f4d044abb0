/*
 * Shows one rail segment of the current booking file as a bindable view model for the PNR viewer
 * and runs the rail actions offered from it. LoadData must run first. It reads the booking file,
 * parses the segment description into display fields, finds the related segments, vendor and
 * locator, sets the menu flags, colour and tooltips, and subscribes to the viewer's SizeChanged
 * event, which Dispose removes. Lazily created RelayCommands send clicks either to
 * ToggleExpansionDisplay, which fills ExpanderSpan with decoded detail, or to methods that pack
 * segment, price and passenger data into parameter dictionaries for plugin commands. Nearly every
 * lookup goes through RailHelper with the booking file, FirstSegment and RailLocator that LoadData
 * stored.
 */
using SmartpointPro.Environment;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Response;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Helpers;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Models;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Helpers.Serialization;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.SharedServices;
using Fenvato.ContentBrokerProxy.Models.SplitBooking;

namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.ViewModels
{
    /// <summary>
    /// Wraps a single OtherSegment. The constructor only stores it, and every derived value stays
    /// null or default until LoadData runs. Dispose only removes the size-change handler that
    /// LoadData adds.
    /// </summary>
    public class PNRRailAuxiliaryLineViewModel : SegmentVMBase, IDisposable
    {
        private bool isModifyEnabled;

        private bool isRefundEnabled;

        private bool additionalInformationVisibility;

        private bool isVisibleDisplayRules;

        private bool isVoidEnabled;

        private bool isVisibleSplitBooking;

        /// <summary>
        /// Holds the value GetMaxLengthOfRailOriginDestinationInPNR returns for the whole booking
        /// file, not a length measured on this segment alone.
        /// </summary>
        private int arrivalDestinationLenght;

        /// <summary>
        /// Refreshed from PnrHelper.UpdateBorderArea by CheckProperties and again on every
        /// SizeChanged of the current PNR viewer control.
        /// </summary>
        private double pnrActualWidth;

        private string departureCity;

        private string arrivalCity;

        private string departureArrivalCity;

        private string startDateTime;

        private string endDateTime;

        private string departureTime;

        private string arrivalTime;

        private string classCode;

        private string infoAuxiliar;

        private string refundCancelToolTip;

        private string decodedDepartureArrival;

        private string decodedSegmentIdentifier;

        private string decodedTrainNumber;

        private string segmentLegIdentifier;

        private string decodedElapsedJourney;

        private string lccToolTip;

        private string confirmationTag;

        private string textQuoteContextMenu;

        private string ticketImageTag;

        private string paddingCharacter;

        /// <summary>
        /// Holds zero or one message. GetOnHoldMessages builds it, and it is filled again after the
        /// booking assistant closes and when the colour step finds a stored or held segment.
        /// </summary>
        private List<string> storeHoldDurationMessages;

        private Collection<string> informacionList;

        /// <summary>
        /// Booking file read from the terminal connection in LoadData. Almost every RailHelper
        /// query in this class takes it, so it must be set before any of them run.
        /// </summary>
        private BookingFile bookingFileProperty;

        private bool isVisibleViewTicketImage;

        private bool isContextMenuVisible;

        private bool isVisibleResendTicketLccButton;

        private Span expanderSpan;

        private SolidColorBrush colorHashSegment;

        /// <summary>
        /// Holds the same object as the base Segment, set once by the constructor and typed as
        /// OtherSegment, so description and vendor fields are read without casts.
        /// </summary>
        private OtherSegment auxiliarSegment;

        /// <summary>
        /// This field and the command fields below start null. Each is created on the first read of
        /// its property, and that property returns the same instance from then on.
        /// </summary>
        private ICommand launchSellScreenCommand;

        private ICommand viewTicketImageScreenCommand;

        private ICommand launchSendTicketScreenCommand;

        private ICommand showRefundModifyContextMenuCommand;

        private ICommand segmentSectionCloseCommand;

        private ICommand lccOptionsCommand;

        private ICommand lccDisableContextMenuCommand;

        private RelayCommand segmentStatusCodeCommand;

        private RelayCommand segmentIdentifierCommand;

        private RelayCommand trainNumberCommand;

        private RelayCommand classCodeCommand;

        private RelayCommand departureTimeCommand;

        private RelayCommand arrivalTimeCommand;

        private RelayCommand synchroniseBookingCommand;

        private RelayCommand displayRulesCommand;

        private RelayCommand displayVendorCodeCommand;

        private RelayCommand displayDifferentDayCommand;

        private RelayCommand modifyItineraryCommand;

        private RelayCommand modifyDetailsCommand;

        private RelayCommand launchVoidScreenCommand;

        private RelayCommand launchCancelScreenCommand;

        private RelayCommand launchCancelPendingScreenCommand;

        private RelayCommand splitBookingCommand;

        private bool isVisibleVoidAll;

        private bool isVisibleCancelORefundAll;

        private bool isVisibleCancelPending;

        private bool isVisibleModifyTicketOrBooking;

        private bool isVisibleTicketBooking;

        private bool isSplitVisible;

        private bool isVisibleChangeBookingDetails;

        private string headerTextCancelAllOrRefund;

        private string headerTextModifyTicketOrBooking;

        private string trainNumber;

        private RelayCommand operatingCarrierCommand;

        private string decodedOperatedBy;

        private string operatingCarrierSymbol;

        public string JWT { get; set; }

        /// <summary>
        /// Puts the same segment into the base Segment and AuxiliarSegment. The AuxiliarSegment
        /// setter raises change notifications for itself and for IsSegmentRefunded.
        /// </summary>
        public PNRRailAuxiliaryLineViewModel(OtherSegment segment)
        {
            this.Segment = this.AuxiliarSegment = segment;
        }

        public bool IsModifyEnabled
        {
            get
            {
                return isModifyEnabled;
            }
            set
            {
                isModifyEnabled = value;
                this.OnPropertyChanged("IsModifyEnabled");
            }
        }

        public bool IsRefundEnabled
        {
            get
            {
                return isRefundEnabled;
            }
            set
            {
                isRefundEnabled = value;
                this.OnPropertyChanged("IsRefundEnabled");
            }
        }

        /// <summary>
        /// A description ending in /CX, in any letter case, marks the segment as cancelled. A null
        /// Segment counts as not cancelled. The cast expects the OtherSegment set by the
        /// constructor.
        /// </summary>
        public bool IsCancelled
        {
            get
            {
                if (this.Segment == null)
                {
                    return false;
                }

                return (this.Segment as OtherSegment).Description.EndsWith("/CX", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// A description ending in /CN, in any letter case, marks the segment as pending. It feeds
        /// DecodeSegmentStatus and HasSpecialStatus, while GetBookingStatus checks the /CN suffix
        /// over the whole locator instead.
        /// </summary>
        public bool IsPending
        {
            get
            {
                if (this.Segment == null)
                {
                    return false;
                }

                return (this.Segment as OtherSegment).Description.EndsWith("/CN", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Tests the same /CX suffix as IsCancelled but with the culture-sensitive, case-sensitive
        /// EndsWith overload. For example, a description ending in /cx makes IsCancelled true and
        /// this false. It also blocks IsRefundEnabled in CheckPropertiesVisible.
        /// </summary>
        public bool IsSegmentRefunded
        {
            get
            {
                return this.AuxiliarSegment.Description.EndsWith("/CX");
            }
        }

        /// <summary>
        /// True when the segment is refunded (the case-sensitive /CX test) or pending (/CN in any
        /// case).
        /// </summary>
        public bool HasSpecialStatus
        {
            get
            {
                return this.IsSegmentRefunded || this.IsPending;
            }
        }

        public bool AdditionalInformationVisibility
        {
            get
            {
                return additionalInformationVisibility;
            }
            set
            {
                additionalInformationVisibility = value;
                this.OnPropertyChanged("AdditionalInformationVisibility");
            }
        }

        public bool IsVoidEnabled
        {
            get
            {
                return isVoidEnabled;
            }
            set
            {
                isVoidEnabled = value;
                OnPropertyChanged("IsVoidEnabled");
            }
        }

        public int ArrivalDestinationLenght
        {
            get
            {
                return arrivalDestinationLenght;
            }
            set
            {
                arrivalDestinationLenght = value;
                this.OnPropertyChanged("ArrivalDestinationLenght");
            }
        }

        public double PnrActualWidth
        {
            get
            {
                return pnrActualWidth;
            }
            set
            {
                pnrActualWidth = value;
                this.OnPropertyChanged("PnrActualWidth");
            }
        }

        /// <summary>
        /// Set in LoadData from the configured carrier whose IATA code matches Vendor. It stays
        /// false when no carrier matches.
        /// </summary>
        public bool CarrierHoldType { get; set; }

        public string RefundCancelToolTip
        {
            get
            {
                return refundCancelToolTip;
            }
            set
            {
                refundCancelToolTip = value;
                this.OnPropertyChanged("RefundCancelToolTip");
            }
        }

        public string InfoAuxiliar
        {
            get
            {
                return infoAuxiliar;
            }
            private set
            {
                infoAuxiliar = value;
                this.OnPropertyChanged("InfoAuxiliar");
            }
        }

        public string PaddingCharacter
        {
            get
            {
                return paddingCharacter;
            }
            private set
            {
                paddingCharacter = value;
                this.OnPropertyChanged("PaddingCharacter");
            }
        }

        public string Vendor { get; set; }

        public string VendorName { get; set; }

        public string SegmentLegIdentifier
        {
            get
            {
                return segmentLegIdentifier;
            }
            private set
            {
                segmentLegIdentifier = value;
                this.OnPropertyChanged("SegmentLegIdentifier");
            }
        }

        public string ClassCode
        {
            get
            {
                return classCode;
            }
            private set
            {
                classCode = value;
                this.OnPropertyChanged("ClassCode");
            }
        }

        public string DepartureCity
        {
            get
            {
                return departureCity;
            }
            private set
            {
                departureCity = value;
                this.OnPropertyChanged("DepartureCity");
            }
        }

        public string ArrivalCity
        {
            get
            {
                return arrivalCity;
            }
            private set
            {
                arrivalCity = value;
                this.OnPropertyChanged("ArrivalCity");
            }
        }

        public string DepartureTime
        {
            get
            {
                return departureTime;
            }
            private set
            {
                departureTime = value;
                this.OnPropertyChanged("DepartureTime");
            }
        }

        public string ArrivalTime
        {
            get
            {
                return arrivalTime;
            }
            private set
            {
                arrivalTime = value;
                this.OnPropertyChanged("ArrivalTime");
            }
        }

        public string StartDateTime
        {
            get
            {
                return startDateTime;
            }
            private set
            {
                startDateTime = value;
                this.OnPropertyChanged("StartDateTime");
            }
        }

        public string EndDateTime
        {
            get
            {
                return endDateTime;
            }
            private set
            {
                endDateTime = value;
                this.OnPropertyChanged("EndDateTime");
            }
        }

        /// <summary>
        /// Rebuilt by DecodeSegmentStatus on every read from the current segment and booking state.
        /// There is no backing field, so no PropertyChanged is raised for it.
        /// </summary>
        public string DecodedStatus
        {
            get
            {
                return this.DecodeSegmentStatus();
            }
        }

        public string DecodedSegmentIdentifier
        {
            get
            {
                return decodedSegmentIdentifier;
            }
            private set
            {
                decodedSegmentIdentifier = value;
                this.OnPropertyChanged("DecodedSegmentIdentifier");
            }
        }

        public string DecodedTrainNumber
        {
            get
            {
                return decodedTrainNumber;
            }
            private set
            {
                decodedTrainNumber = value;
                this.OnPropertyChanged("DecodedTrainNumber");
            }
        }

        /// <summary>
        /// Rebuilt on every read from ClassCode, so ClassCode must already be set by
        /// GetValuesFromSegmentDescription.
        /// </summary>
        public string DecodedClassCode
        {
            get
            {
                return this.DecodeClassCode();
            }
        }

        public string DecodedDepartureArrival
        {
            get
            {
                return decodedDepartureArrival;
            }
            private set
            {
                decodedDepartureArrival = value;
                this.OnPropertyChanged("DecodedDepartureArrival");
            }
        }

        public string DecodedElapsedJourney
        {
            get
            {
                return decodedElapsedJourney;
            }
            set
            {
                decodedElapsedJourney = value;
                this.OnPropertyChanged("DecodedElapsedJourney");
            }
        }

        /// <summary>
        /// Name of the detail section the expander shows right now. CompareName uses it to spot a
        /// second click on the same item, and it is cleared to empty when that click hides the
        /// section.
        /// </summary>
        public string NameSpan { get; set; }

        public string ConfirmationTag
        {
            get
            {
                return confirmationTag;
            }
            set
            {
                confirmationTag = value;
                this.OnPropertyChanged("ConfirmationTag");
            }
        }

        /// <summary>
        /// Booking reference parsed from the segment in GetValuesFromSegmentDescription. It is the
        /// key for the related-segment lookup and most rail actions, and it stays null when the
        /// description has fewer than three slash-separated parts.
        /// </summary>
        public string RailLocator { get; set; }

        public string TicketImageTag
        {
            get
            {
                return ticketImageTag;
            }
            set
            {
                ticketImageTag = value;
                this.OnPropertyChanged("TicketImageTag");
            }
        }

        /// <summary>
        /// "#" when arrival is one calendar day after departure, "+" when it is two or more days
        /// after, and empty otherwise.
        /// </summary>
        public string DifferentDayTag { get; private set; }

        /// <summary>
        /// Null unless arrival falls on a later day than departure. It then holds the next-day or
        /// different-day text that matches DifferentDayTag.
        /// </summary>
        public string ArrivalDayToolTip { get; private set; }

        public string DepartureArrivalCity
        {
            get
            {
                return departureArrivalCity;
            }
            set
            {
                departureArrivalCity = value;
                this.OnPropertyChanged("DepartureArrivalCity");
            }
        }

        /// <summary>
        /// Raw destination date text. ShowDifferentDayInfo parses it with DateTime.Parse under the
        /// current culture, so the text must be in a format that culture accepts.
        /// </summary>
        public string ArrivalDate { get; private set; }

        public string TextQuoteContextMenu
        {
            get
            {
                return textQuoteContextMenu;
            }
            set
            {
                textQuoteContextMenu = value;
                this.OnPropertyChanged("TextQuoteContextMenu");
            }
        }

        public string LccToolTip
        {
            get
            {
                return lccToolTip;
            }
            set
            {
                lccToolTip = value;
                this.OnPropertyChanged("LccToolTip");
            }
        }

        public List<string> StoreHoldDurationMessages
        {
            get
            {
                return storeHoldDurationMessages;
            }
            set
            {
                storeHoldDurationMessages = value;
                this.OnPropertyChanged("StoreHoldDurationMessages");
            }
        }

        public Collection<string> InformacionList
        {
            get
            {
                return informacionList;
            }
            private set
            {
                informacionList = value;
                this.OnPropertyChanged("InformacionList");
            }
        }

        public BookingFile BookingFileProperty
        {
            get
            {
                return bookingFileProperty;
            }
            private set
            {
                bookingFileProperty = value;
                this.OnPropertyChanged("BookingFileProperty");
            }
        }

        public bool IsVisibleResendTicketLccButton
        {
            get
            {
                return isVisibleResendTicketLccButton;
            }
            set
            {
                isVisibleResendTicketLccButton = value;
                this.OnPropertyChanged("IsVisibleResendTicketLccButton");
            }
        }

        public bool IsVisibleViewTicketImage
        {
            get
            {
                return isVisibleViewTicketImage;
            }
            set
            {
                isVisibleViewTicketImage = value;
                this.OnPropertyChanged("IsVisibleViewTicketImage");
            }
        }

        public bool IsContextMenuVisible
        {
            get
            {
                return isContextMenuVisible;
            }
            set
            {
                isContextMenuVisible = value;
                this.OnPropertyChanged("IsContextMenuVisible");
            }
        }

        public Span ExpanderSpan
        {
            get
            {
                return expanderSpan;
            }
            set
            {
                expanderSpan = value;
                this.OnPropertyChanged("ExpanderSpan");
            }
        }

        public SolidColorBrush ColorHashSegment
        {
            get
            {
                return colorHashSegment;
            }
            set
            {
                colorHashSegment = value;
                this.OnPropertyChanged("ColorHashSegment");
            }
        }

        public OtherSegment AuxiliarSegment
        {
            get
            {
                return auxiliarSegment;
            }
            private set
            {
                auxiliarSegment = value;
                this.OnPropertyChanged("AuxiliarSegment");
                this.OnPropertyChanged("IsSegmentRefunded");
            }
        }

        public bool IsVisibleVoidAll
        {
            get
            {
                return isVisibleVoidAll;
            }
            set
            {
                isVisibleVoidAll = value;
                OnPropertyChanged("IsVisibleVoidAll");
            }
        }

        public bool IsVisibleCancelORefundAll
        {
            get
            {
                return isVisibleCancelORefundAll;
            }
            set
            {
                isVisibleCancelORefundAll = value;
                OnPropertyChanged("IsVisibleCancelORefundAll");
            }
        }

        public bool IsVisibleCancelPending
        {
            get
            {
                return isVisibleCancelPending;
            }
            set
            {
                isVisibleCancelPending = value;
                OnPropertyChanged("IsVisibleCancelPending");
            }
        }

        public bool IsVisibleModifyTicketOrBooking
        {
            get
            {
                return isVisibleModifyTicketOrBooking;
            }
            set
            {
                isVisibleModifyTicketOrBooking = value;
                OnPropertyChanged("IsVisibleModifyTicketOrBooking");
            }
        }

        public bool IsVisibleTicketBooking
        {
            get
            {
                return isVisibleTicketBooking;
            }
            set
            {
                isVisibleTicketBooking = value;
                OnPropertyChanged("IsVisibleTicketBooking");
            }
        }

        public bool IsVisibleSplitBooking
        {
            get
            {
                return isVisibleSplitBooking;
            }
            set
            {
                isVisibleSplitBooking = value;
                OnPropertyChanged("IsVisibleSplitBooking");
            }
        }

        public bool IsVisibleDisplayRules
        {
            get
            {
                return isVisibleDisplayRules;
            }
            set
            {
                isVisibleDisplayRules = value;
                this.OnPropertyChanged("IsVisibleDisplayRules");
            }
        }

        public bool IsVisibleChangeBookingDetails
        {
            get
            {
                return isVisibleChangeBookingDetails;
            }
            set
            {
                isVisibleChangeBookingDetails = value;
                OnPropertyChanged("IsVisibleChangeBookingDetails");
            }
        }

        public string HeaderTextCancelAllOrRefund
        {
            get
            {
                return headerTextCancelAllOrRefund;
            }
            set
            {
                headerTextCancelAllOrRefund = value;
                this.OnPropertyChanged("HeaderTextCancelAllOrRefund");
            }
        }

        public string HeaderTextModifyTicketOrBooking
        {
            get
            {
                return headerTextModifyTicketOrBooking;
            }
            set
            {
                headerTextModifyTicketOrBooking = value;
                this.OnPropertyChanged("HeaderTextModifyTicketOrBooking");
            }
        }

        /// <summary>
        /// Feeds IsVisibleSplitBooking. CheckPropertiesVisible sets it from IsVendorSplitEnabled.
        /// </summary>
        public bool IsSplitVisible
        {
            get
            {
                return this.isSplitVisible;
            }
            set
            {
                this.isSplitVisible = value;
            }
        }

        public string TrainNumber
        {
            get
            {
                return trainNumber;
            }
            set
            {
                trainNumber = value;
                OnPropertyChanged("TrainNumber");
            }
        }

        /// <summary>
        /// First segment that shares RailLocator, or AuxiliarSegment itself when none does. Most
        /// RailHelper lookups in this class cast it to OtherSegment.
        /// </summary>
        public Segment FirstSegment { get; private set; }

        /// <summary>
        /// Segments sharing RailLocator, or null rather than an empty list when there are none.
        /// </summary>
        public List<Segment> Segments { get; private set; }

        public string DecodedOperatedBy
        {
            get
            {
                return decodedOperatedBy;
            }
            private set
            {
                decodedOperatedBy = value;
                OnPropertyChanged("DecodedOperatedBy");
            }
        }

        public string OperatingCarrierSymbol
        {
            get
            {
                return operatingCarrierSymbol;
            }
            private set
            {
                operatingCarrierSymbol = value;
                OnPropertyChanged("OperatingCarrierSymbol");
            }
        }

        /// <summary>
        /// Launches the view ticket image.
        /// </summary>
        public ICommand LaunchViewTicketImageScreenCommand
        {
            get
            {
                if (viewTicketImageScreenCommand == null)
                {
                    viewTicketImageScreenCommand = new RelayCommand(a => this.LaunchViewTicketImage());
                }

                return viewTicketImageScreenCommand;
            }
        }

        /// <summary>
        /// Gets the launch sell screen command.
        /// </summary>
        public ICommand LaunchSellScreenCommand
        {
            get
            {
                if (launchSellScreenCommand == null)
                {
                    launchSellScreenCommand = new RelayCommand(a => this.LaunchQuoteOptionsScreen());
                }

                return launchSellScreenCommand;
            }
        }

        /// <summary>
        /// Gets the launch send ticket screen command.
        /// </summary>
        public ICommand LaunchSendTicketScreenCommand
        {
            get
            {
                if (this.launchSendTicketScreenCommand == null)
                {
                    this.launchSendTicketScreenCommand = new RelayCommand(a => this.LaunchSendTicketOptionsScreen());
                }

                return this.launchSendTicketScreenCommand;
            }
        }

        /// <summary>
        /// Gets the segment status code command.
        /// </summary>
        public ICommand SegmentStatusCodeCommand
        {
            get
            {
                if (segmentStatusCodeCommand == null)
                {
                    segmentStatusCodeCommand = new RelayCommand(a => this.ShowSegmentStatus());
                }

                return segmentStatusCodeCommand;
            }
        }

        /// <summary>
        /// Gets the segment identifier command.
        /// </summary>
        public ICommand SegmentIdentifierCommand
        {
            get
            {
                if (segmentIdentifierCommand == null)
                {
                    segmentIdentifierCommand = new RelayCommand(a => this.ShowSegmentIdentifier());
                }

                return segmentIdentifierCommand;
            }
        }

        public ICommand TrainNumberCommand
        {
            get
            {
                if (trainNumberCommand == null)
                {
                    trainNumberCommand = new RelayCommand(a => this.ShowTrainNumber());
                }

                return trainNumberCommand;
            }
        }

        public ICommand ClassCodeCommand
        {
            get
            {
                if (classCodeCommand == null)
                {
                    classCodeCommand = new RelayCommand(a => this.ShowClassCode());
                }

                return classCodeCommand;
            }
        }

        public ICommand DepartureTimeCommand
        {
            get
            {
                if (departureTimeCommand == null)
                {
                    departureTimeCommand = new RelayCommand(a => this.ShowDepartureTime());
                }

                return departureTimeCommand;
            }
        }

        public ICommand ArrivalTimeCommand
        {
            get
            {
                if (arrivalTimeCommand == null)
                {
                    arrivalTimeCommand = new RelayCommand(a => this.ShowArrivalTime());
                }

                return arrivalTimeCommand;
            }
        }

        public ICommand SynchroniseBookingCommand
        {
            get
            {
                return synchroniseBookingCommand ?? (synchroniseBookingCommand = new RelayCommand(a => this.SynchroniseBooking()));
            }
        }

        /// <summary>
        /// Gets the display rules command.
        /// </summary>
        public ICommand DisplayRulesCommand
        {
            get
            {
                if (displayRulesCommand == null)
                {
                    displayRulesCommand = new RelayCommand(a => this.DisplayRules());
                }

                return displayRulesCommand;
            }
        }

        public ICommand OperatingCarrierCommand
        {
            get
            {
                if (operatingCarrierCommand == null)
                {
                    operatingCarrierCommand = new RelayCommand(a => this.ShowOperatingCarrier());
                }

                return operatingCarrierCommand;
            }
        }

        /// <summary>
        /// Gets the LaunchCancelScreenCommand command.
        /// </summary>
        public ICommand LaunchCancelScreenCommand
        {
            get
            {
                if (launchCancelScreenCommand == null)
                {
                    // The three cancel-type commands all call LaunchRefundOptionsScreen and differ
                    // only in the reason string sent to the plugin: CANCEL here, REFUND for the
                    // pending command and VOID for the void command.
                    launchCancelScreenCommand = new RelayCommand(a => this.LaunchRefundOptionsScreen("CANCEL"));
                }

                return launchCancelScreenCommand;
            }
        }

        /// <summary>
        /// Gets the launchCancelPendingScreenCommand command.
        /// </summary>
        public ICommand LaunchCancelPendingScreenCommand
        {
            get
            {
                if (launchCancelPendingScreenCommand == null)
                {
                    launchCancelPendingScreenCommand = new RelayCommand(a => this.LaunchRefundOptionsScreen("REFUND"));
                }

                return launchCancelPendingScreenCommand;
            }
        }

        /// <summary>
        /// Gets the launchvoid command.
        /// </summary>
        public ICommand LaunchVoidScreenCommand
        {
            get
            {
                if (launchVoidScreenCommand == null)
                {
                    launchVoidScreenCommand = new RelayCommand(a => this.LaunchRefundOptionsScreen("VOID"));
                }

                return launchVoidScreenCommand;
            }
        }

        public ICommand ShowRefundModifyContextMenuCommand
        {
            get
            {
                if (showRefundModifyContextMenuCommand == null)
                {
                    // Passes the command parameter straight through, and
                    // ShowRefundModifyContextMenu casts it to Button. A parameter of any other
                    // type makes the cast throw when the command runs.
                    showRefundModifyContextMenuCommand = new RelayCommand(a => this.ShowRefundModifyContextMenu(a));
                }

                return showRefundModifyContextMenuCommand;
            }
        }

        public ICommand SegmentSectionCloseCommand
        {
            get
            {
                return segmentSectionCloseCommand ?? (segmentSectionCloseCommand = new RelayCommand(a => this.SegmentSectionClose()));
            }
        }

        public ICommand DisplayVendorCodeCommand
        {
            get
            {
                return displayVendorCodeCommand ?? (displayVendorCodeCommand = new RelayCommand(a => this.ShowVendorCode()));
            }
        }

        public ICommand DisplayDifferentDayCommand
        {
            get
            {
                return displayDifferentDayCommand ?? (displayDifferentDayCommand = new RelayCommand(a => this.ShowDifferentDayInfo()));
            }
        }

        public ICommand ShowLccOptionsCommand
        {
            get
            {
                // The command parameter must be a Run that carries a ContextMenu, because
                // ShowLccOptions casts it that way.
                return lccOptionsCommand ?? (lccOptionsCommand = new RelayCommand(o => this.ShowLccOptions(o)));
            }
        }

        public ICommand ShowLccDisableContextMenuCommand
        {
            get
            {
                return lccDisableContextMenuCommand ?? (lccDisableContextMenuCommand = new RelayCommand(o => this.DisableContextMenu(o)));
            }
        }

        public ICommand ModifyItineraryCommand
        {
            get
            {
                return modifyItineraryCommand ?? (modifyItineraryCommand = new RelayCommand(a => this.ModifyItinerary()));
            }
        }

        public ICommand ModifyDetailsCommand
        {
            get
            {
                return modifyDetailsCommand ?? (modifyDetailsCommand = new RelayCommand(a => this.ModifyBookingDetails()));
            }
        }

        public ICommand SplitBookingCommand
        {
            get
            {
                return splitBookingCommand ?? (splitBookingCommand = new RelayCommand(a => this.SplitBooking()));
            }
        }

        public void Dispose()
        {
            // Removes the handler that LoadData added. Each LoadData call adds one handler, so
            // LoadData and Dispose should be called in pairs. The removal uses the viewer control
            // current at the moment of disposal, so that must be the control that was current when
            // LoadData ran.
            PnrHelper.Instance.CurrentPnrViewerControl.SizeChanged -= this.OnPnrViewerSizeChanged;
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        public void LoadData()
        {
            PnrHelper.Instance.GetItineraryRemarks(UIHelper.Instance.CurrentTEControl.Connection);
            // Must come before GetValuesFromSegmentDescription, which reads the booking file to
            // compute ArrivalDestinationLenght.
            bookingFileProperty = PnrHelper.Instance.GetCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
            // Parses the description first. It sets RailLocator, ClassCode, times and cities,
            // which the locator lookup, FillData and the visibility checks below all need.
            this.GetValuesFromSegmentDescription();
            // TrainNumber must be set before FillData, because DecodeTrainNumber puts it into
            // DecodedTrainNumber.
            TrainNumber = RailHelper.Instance.GetTrainNumber(this.bookingFileProperty, AuxiliarSegment);

            // All segments in the booking file that share this segment's rail locator. With a null
            // locator the result depends on what GetTurSegments does with it.
            List<Segment> segmentList = RailHelper.Instance.GetTurSegments(this.bookingFileProperty, RailLocator);

            // Segments is null rather than an empty list when no segments share the locator.
            // ConvertSegments and GetTotalPrice then take FirstSegment alone.
            Segments = segmentList != null && segmentList.Any() ? segmentList : null;

            // Falls back to this segment when the locator matches nothing. The later casts of
            // FirstSegment to OtherSegment expect every segment the lookup returns to be an
            // OtherSegment.
            FirstSegment = segmentList != null && segmentList.Any() ? segmentList.First() : this.AuxiliarSegment;

            // Vendor code and vendor name come from the booking's rail data for FirstSegment. When
            // either lookup gives null or empty, the segment's own VendorCode is used instead, so
            // VendorName can end up equal to the code.
            Vendor = RailHelper.Instance.GetRailVendorCode(this.bookingFileProperty, (OtherSegment)FirstSegment);
            if (string.IsNullOrEmpty(Vendor))
            {
                Vendor = this.AuxiliarSegment.VendorCode;
            }

            VendorName = RailHelper.Instance.GetRailVendorName(this.bookingFileProperty, (OtherSegment)FirstSegment);
            if (string.IsNullOrEmpty(VendorName))
            {
                VendorName = this.AuxiliarSegment.VendorCode;
            }

            // Runs only after Vendor, RailLocator and FirstSegment are known, because the void,
            // refund, modify, split and booking-status rules are all looked up by them.
            CheckProperties();
            PnrHelper.Instance.CurrentPnrViewerControl.SizeChanged += OnPnrViewerSizeChanged;
            // Derived from Vendor, so it must follow the vendor lookup above.
            CarrierHoldType = GetCarrierHoldType(this.Vendor);
            // The colour step inside CheckProperties may already have filled this list for stored
            // or held segments. Setting it here fills it for every segment and raises its change
            // notification.
            this.StoreHoldDurationMessages = GetOnHoldMessages();
            informacionList = new Collection<string>();
            this.StartDateTime = this.AuxiliarSegment.StartDateTime.ToDDMMMFormatString();
            // Runs last among the display steps because it needs TrainNumber, ClassCode, times and
            // cities to be set already.
            this.FillData();
            this.textQuoteContextMenu = string.Empty;
        }

        /// <summary>
        /// A segment counts as booked only when its locator is not refunded and FirstSegment is
        /// neither quoted, on hold nor stored under RailLocator. A refunded locator always gives
        /// false, and the answer depends on FirstSegment and RailLocator.
        /// </summary>
        private bool IsSegmentBooked(OtherSegment otherSegment)
        {
            bool isSegmentBooked = false;

            if (!RailHelper.Instance.IsLocatorRefunded(RailLocator, bookingFileProperty))
            {
                isSegmentBooked = !RailHelper.Instance.IsSegmentQuotedOrOnHold(bookingFileProperty, (OtherSegment)FirstSegment, RailLocator) && !RailHelper.Instance.IsSegmentStored(bookingFileProperty, (OtherSegment)FirstSegment, RailLocator);
            }

            return isSegmentBooked;
        }

        /// <summary>
        /// Split needs more than one passenger in the booking and a vendor that RailHelper enables
        /// for splitting. Because of the short circuit, a single passenger gives false without
        /// asking about the vendor.
        /// </summary>
        private bool IsVendorSplitEnabled(string vendor)
        {
            return BookingFileProperty.Passengers.Count() > 1 && RailHelper.Instance.IsSplitEnabled(vendor);
        }

        private bool GetCarrierHoldType(string vendor)
        {
            bool carrierHoldType = false;
            // Carriers are matched on IataCode, ignoring case, and the first match wins.
            NonHostCarrierModel configuredCarrier = SmartpointProConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.IataCode.Equals(vendor, StringComparison.InvariantCultureIgnoreCase));
            if (configuredCarrier != null)
            {
                carrierHoldType = configuredCarrier.CarrierHoldType;
            }

            return carrierHoldType;
        }

        /// <summary>
        /// Works as a toggle for the detail panel. The callers set AdditionalInformationVisibility
        /// to true first. If the same name arrives twice in a row, this hides the panel and clears
        /// NameSpan. For example, clicking the train number shows it, clicking it again hides it,
        /// and a third click shows it again. A different name simply replaces NameSpan and leaves
        /// the panel visible.
        /// </summary>
        private void CompareName(string name)
        {
            if (NameSpan != null && NameSpan.Equals(name))
            {
                this.AdditionalInformationVisibility = false;
                this.NameSpan = string.Empty;
                return;
            }

            NameSpan = name;
        }

        private void ToggleExpansionDisplay(string name, IEnumerable<string> content)
        {
            this.CompareName(name);
            // ExpanderSpan is rebuilt on every call, even when CompareName has just hidden the
            // panel. Each string becomes one line indented by two spaces and ended by a LineBreak,
            // so two strings give four inlines.
            Span expanderDetailSpan = new Span();
            foreach (var item in content)
            {
                expanderDetailSpan.Inlines.Add("  " + item);
                expanderDetailSpan.Inlines.Add(new LineBreak());
            }
            ExpanderSpan = expanderDetailSpan;
        }

        /// <summary>
        /// Builds one line per ConditionsModel element in document order, as "reference: content"
        /// followed by a newline. For example, Reference R1 and Content X give "R1: X" plus a
        /// newline. Only the first Content and the first Reference inside each element are used.
        /// </summary>
        private string GetRulesDetailsFromBooking(XElement bookingElement, string language)
        {
            string rulesAndRestrictions = string.Empty;

            if (bookingElement != null)
            {
                var elements = bookingElement.Descendants("ConditionsModel");

                foreach (var element in elements)
                {
                    var contentElem = element.Descendants("Content").FirstOrDefault();
                    // Reference is optional. Without it the line starts directly with the content
                    // text.
                    var referencePrefix = element.Descendants("Reference").FirstOrDefault() == null ? string.Empty : element.Descendants("Reference").FirstOrDefault().Value + ": ";

                    rulesAndRestrictions += string.Format("{0}{1}{2}", referencePrefix, contentElem.Value, Environment.NewLine);
                }
            }

            // A null booking element, or one with no ConditionsModel, leaves the text empty, and
            // the fixed fare-details-unavailable resource is returned instead.
            if (!string.IsNullOrEmpty(rulesAndRestrictions))
            {
                return rulesAndRestrictions;
            }

            return Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.RAIL_FARE_DETAILS_UNAVAILABLE;
        }

        /// <summary>
        /// Context menus do not take part in WPF DataContext inheritance from the button, so the
        /// view model is set on the menu explicitly before it opens. The parameter must be a
        /// Button.
        /// </summary>
        private void ShowRefundModifyContextMenu(object value)
        {
            ((Button)value).ContextMenu.DataContext = this;
            ((Button)value).ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Closes the menu on the given Run and clears IsContextMenuVisible so bindings that depend
        /// on it update.
        /// </summary>
        private void DisableContextMenu(object value)
        {
            ((Run)value).ContextMenu.DataContext = this;
            ((Run)value).ContextMenu.IsOpen = false;
            IsContextMenuVisible = false;
        }

        /// <summary>
        /// Opens the options context menu.
        /// </summary>
        /// <param name="value">The element holding the context menu.</param>
        private void ShowLccOptions(object value)
        {
            // Opens the options menu on the Run in two cases: when the segment is not cancelled
            // and a refund, a booking or a quote/hold makes actions available, or when the segment
            // is cancelled. In every other case only the visible flag is cleared.
            bool isSegmentQuotedOrOnHold = RailHelper.Instance.IsSegmentQuotedOrOnHold(bookingFileProperty, (OtherSegment)FirstSegment, RailLocator);

            if (!this.IsCancelled && (this.IsRefundEnabled || this.IsSegmentBooked(AuxiliarSegment) || isSegmentQuotedOrOnHold))
            {
                ((Run)value).ContextMenu.DataContext = this;
                ((Run)value).ContextMenu.IsOpen = true;
                IsContextMenuVisible = true;
                return;
            }
            else if (this.IsCancelled)
            {
                // For a cancelled segment the visibility flags are worked out again first, so the
                // menu that opens next matches the current booking state.
                this.CheckPropertiesVisible();
                ((Run)value).ContextMenu.DataContext = this;
                ((Run)value).ContextMenu.IsOpen = true;
                IsContextMenuVisible = true;
                return;
            }
            // Reached when the segment is not cancelled and has no refund, booking or quote/hold.
            // The menu is not touched, and only the flag is cleared.
            IsContextMenuVisible = false;
        }

        /// <summary>
        /// Fills the decoded detail strings after LoadData has set the parsed fields. The train
        /// number is done first, then the route and time, then the fixed segment-identifier text,
        /// then the operator.
        /// </summary>
        private void FillData()
        {
            DecodeTrainNumber();
            DecodeDepartureArrivalTime();
            DecodedSegmentIdentifier = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.PNR_RAIL_SEGMENT_IDENTIFIER;
            var operatedBy = RailHelper.Instance.GetOperatedBy(this.bookingFileProperty, this.AuxiliarSegment);
            // When the booking names an operator, DecodedOperatedBy holds it inside the
            // operated-by resource format and OperatingCarrierSymbol is "@". A blank or missing
            // operator gives empty strings for both.
            this.DecodedOperatedBy = string.IsNullOrWhiteSpace(operatedBy) ? string.Empty : string.Format(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.PNR_RAIL_SEGMENT_OPERATED_BY, operatedBy);
            this.OperatingCarrierSymbol = string.IsNullOrWhiteSpace(operatedBy) ? string.Empty : "@";
        }

        private string GetProvider()
        {
            return RailHelper.Instance.GetRailProvider(
                this.bookingFileProperty,
                (OtherSegment)FirstSegment);
        }

        /// <summary>
        /// Total amount for FirstSegment alone. ModifyBookingDetails uses it, while
        /// LaunchQuoteOptionsScreen uses GetTotalPrice over every related segment.
        /// </summary>
        private string GetGrandTotal()
        {
            return RailHelper.Instance.GetRailTotalAmount(
                this.bookingFileProperty,
                (OtherSegment)FirstSegment).ToString();
        }

        /// <summary>
        /// Total amount summed by RailHelper over the list from ConvertSegments, which is either
        /// all segments sharing the locator or just FirstSegment.
        /// </summary>
        private string GetTotalPrice()
        {
            return RailHelper.Instance.GetRailTotalAmount(
                this.bookingFileProperty,
                ConvertSegments()).ToString();
        }

        private List<OtherSegment> ConvertSegments()
        {
            // With Segments null, this wraps FirstSegment in a one-item list. Every element is
            // cast to OtherSegment, and the cast throws for any other segment type.
            return new List<OtherSegment>((Segments ?? new List<Segment> { FirstSegment }).Select(segment => (OtherSegment)segment));
        }

        /// <summary>
        /// Builds the route text "time city time city" and the elapsed-journey text. DepartureTime
        /// is read as HHMM on the segment's start date. An arrival time at or before departure
        /// counts as the next day.
        /// </summary>
        private void DecodeDepartureArrivalTime()
        {
            this.DecodedDepartureArrival = string.Format("{0} {1} {2} {3}", this.DepartureTime, this.DepartureCity, this.ArrivalTime, this.ArrivalCity);

            int hours = 0;
            int minutes = 0;

            // Times shorter than three characters leave hours and minutes at zero, which puts
            // departure at midnight on the start date.
            if (this.DepartureTime.Length >= 3)
            {
                int.TryParse(this.DepartureTime.Substring(0, 2), out hours);
                int.TryParse(this.DepartureTime.Substring(2), out minutes);
            }
            
            DateTime departureDate = new DateTime(
                this.Segment.StartDateTime.Year,
                this.Segment.StartDateTime.Month,
                this.Segment.StartDateTime.Day,
                hours,
                minutes,
                0);

            int arrivalHoursInt = 0;

            // Elapsed time is computed only when ArrivalTime parses as a whole number. Otherwise
            // DecodedElapsedJourney keeps its earlier value, which is null on the first load.
            if (int.TryParse(this.arrivalTime, out arrivalHoursInt))
            {
                // Example: departure 0930 and arrival 0815. Since 815 is not greater than 9*100+30
                // = 930, arrival moves to the next day at 08:15, so the journey is 22 hours 45
                // minutes.
                DateTime arrivalDate = arrivalHoursInt <= hours * 100 + minutes ? departureDate.AddDays(1) : departureDate;
                DateTime destinationDate = new DateTime(arrivalDate.Year, arrivalDate.Month, arrivalDate.Day, int.Parse(this.ArrivalTime.Substring(0, 2)), int.Parse(this.ArrivalTime.Substring(2)), 0);
                TimeSpan time = destinationDate.Subtract(departureDate);

                // TimeSpan.Hours drops whole days. An arrival time equal to the departure time is
                // moved a full day ahead and so shows as 0 hours 0 minutes.
                this.DecodedElapsedJourney = string.Format(
                    Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.PNR_RAIL_SEGMENT_ELAPSED_JOURNEY,
                    time.Hours,
                    time.Minutes);
            }
        }

        /// <summary>
        /// Checks the characters in a fixed order, B, then A, then 2, then 1, and the first one
        /// found decides. For example, a code containing both A and 2 maps to the first-class text.
        /// A code with none of them gives an empty string, and a null ClassCode throws.
        /// </summary>
        private string DecodeClassCode()
        {
            var decodedClassCode = string.Empty;

            if (this.ClassCode.Contains("B"))
            {
                decodedClassCode = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.CABIN_CLASS_SECOND;
            }
            else if (this.ClassCode.Contains("A"))
            {
                decodedClassCode = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.CABIN_CLASS_FIRST;
            }
            else if (this.ClassCode.Contains("2"))
            {
                decodedClassCode = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.CABIN_CLASS_STANDARD;
            }
            else if (this.ClassCode.Contains("1"))
            {
                decodedClassCode = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.CABIN_CLASS_FIRST;
            }

            return decodedClassCode;
        }

        private void DecodeTrainNumber()
        {
            // Produces the train-number label, a colon, the number, a newline and then the decoded
            // class text.
            this.DecodedTrainNumber = string.Format("{0}: {1}\n{2}", Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.PNR_RAIL_SEGMENT_TRAINNUMBER, TrainNumber, this.DecodedClassCode);
        }

        /// <summary>
        /// Chooses the status in priority order: pending, then refunded (cancelled), then
        /// unconfirmed, then ticketed. Unconfirmed means status code BN, or BK on GalileoRailV2
        /// with no confirmation tag. The cancelled text set first is only a starting value, because
        /// the last branch catches every case the earlier ones do not.
        /// </summary>
        private string DecodeSegmentStatus()
        {
            string segmentStatus = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.RAIL_SEGMENT_STATUS_CANCELLED;

            if (this.IsPending)
            {
                segmentStatus = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.RAIL_SEGMENT_STATUS_PENDING;
            }
            else if (this.IsSegmentRefunded)
            {
                segmentStatus = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.RAIL_SEGMENT_STATUS_CANCELLED;
            }
            else if (this.AuxiliarSegment.SegmentStatusCode == "BN" || (this.AuxiliarSegment.SegmentStatusCode == "BK" && UIHelper.Instance.CurrentTEControl.Gds == Gds.GalileoRailV2 && string.IsNullOrEmpty(this.ConfirmationTag)))
            {
                segmentStatus = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.RAIL_SEGMENT_STATUS_UNCONFIRMED;
            }
            else if (!this.IsSegmentRefunded)
            {
                segmentStatus = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.RAIL_SEGMENT_STATUS_TICKETED;
            }

            // The suffix depends only on the head count. Two persons give "S" and one gives an
            // empty suffix, and both values go into the status resource together with the count.
            string pluralSuffix = this.AuxiliarSegment.NumberOfPersons > 1 ? "S" : string.Empty;
            return string.Format(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.RAIL_SEGMENT_STATUS, segmentStatus, this.AuxiliarSegment.NumberOfPersons, pluralSuffix);
        }

        /// <summary>
        /// Does nothing unless the description splits on "/" into more than two parts. In that case
        /// the third part becomes SegmentLegIdentifier; for example, "a/b/c" gives "c". Every other
        /// field here comes from RailHelper reading the segment, and every field keeps its earlier
        /// value when the description has fewer than three parts.
        /// </summary>
        private void GetValuesFromSegmentDescription()
        {
            var splittedDescription = this.AuxiliarSegment.Description.Split('/');

            if (splittedDescription.Any() && splittedDescription.Length > 2)
            {
                this.SegmentLegIdentifier = splittedDescription[2];
                this.ClassCode = RailHelper.Instance.GetRailSegmentCabinClassCode(this.AuxiliarSegment);
                this.DepartureCity = RailHelper.Instance.GetRailSegmentDeparture(this.AuxiliarSegment);
                this.DepartureTime = RailHelper.Instance.GetRailSegmentDepartureTime(this.AuxiliarSegment);
                this.ArrivalCity = RailHelper.Instance.GetRailSegmentDestination(this.AuxiliarSegment);
                this.ArrivalTime = RailHelper.Instance.GetRailSegmentDestinationTime(this.AuxiliarSegment);
                this.RailLocator = RailHelper.Instance.GetRailSegmentBookingRef(this.AuxiliarSegment);
                // With a locator, the confirmation tag is "CF-" followed by it. Without one, the
                // tag is empty, and DecodeSegmentStatus can then treat a BK segment on
                // GalileoRailV2 as unconfirmed.
                this.ConfirmationTag = string.IsNullOrEmpty(this.RailLocator) ? string.Empty : "CF-" + this.RailLocator;
                string ticketImage = RailHelper.Instance.GetRailSegmentTicketImage(this.AuxiliarSegment);
                // "TI-N" stands in when RailHelper returns no ticket image value.
                this.TicketImageTag = string.IsNullOrEmpty(ticketImage) ? "TI-N" : "TI-" + ticketImage;
                this.ArrivalDate = RailHelper.Instance.GetRailSegmentDestinationDate(this.AuxiliarSegment);
                // The day marker and its tooltip are reset before being worked out again, so a
                // same-day arrival leaves both cleared.
                this.ArrivalDayToolTip = null;
                this.DifferentDayTag = string.Empty;
                this.DepartureArrivalCity = string.Format("{0} -- {1}", DepartureCity, ArrivalCity);
                this.ArrivalDestinationLenght = this.bookingFileProperty.GetMaxLengthOfRailOriginDestinationInPNR();
                if (!string.IsNullOrEmpty(this.ArrivalDate))
                {
                    var departureDate = RailHelper.Instance.GetRailSegmentDepartureDateTime(this.Segment as OtherSegment);
                    var arrivaldate = RailHelper.Instance.GetRailSegmentArrivalDateTime(this.Segment as OtherSegment);
                    // Compares calendar dates only. For example, departure 23:50 on the 1st and
                    // arrival 00:10 on the 2nd differ by one day and give "#", a difference of
                    // three days gives "+", and zero or negative gives no marker.
                    var diffOfDates = (arrivaldate.Date - departureDate.Date).Days;
                    if (diffOfDates > 1)
                    {
                        this.ArrivalDayToolTip = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.PNR_RAIL_SEGMENT_ARRIVAL_DIFFERENT_DAY;
                        this.DifferentDayTag = "+";

                    }
                    else if (diffOfDates == 1)
                    {
                        this.ArrivalDayToolTip = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.PNR_RAIL_SEGMENT_ARRIVAL_NEXT_DAY;
                        this.DifferentDayTag = "#";
                    }
                }
            }
        }

        private string GetFulFillmentTypesSupported()
        {
            return RailHelper.Instance.GetRailSupportedFulfillmentType(this.bookingFileProperty, (OtherSegment)FirstSegment);
        }

        /// <summary>
        /// Launches the send ticket options screen.
        /// </summary>
        private void LaunchSendTicketOptionsScreen()
        {
            // Opens the mail popup only for a booked segment. The booking reference comes from
            // this segment, while vendor, fulfilment type and payment type come from FirstSegment.
            if (this.IsSegmentBooked(this.Segment as OtherSegment))
            {
                var vendor = RailHelper.Instance.GetRailVendorCode(this.bookingFileProperty, (OtherSegment)FirstSegment);
                var bookingReference = RailHelper.Instance.GetRailSegmentBookingRef(this.Segment as OtherSegment);
                var fulFillmentType = RailHelper.Instance.GetRailFulfillmentType(this.bookingFileProperty, (OtherSegment)FirstSegment);
                var paymentType = RailHelper.Instance.GetRailPaymentType(this.bookingFileProperty, (OtherSegment)FirstSegment);

                Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Helpers.PopupHelper.Instance.OpenMailPopUp("RCH", vendor, bookingReference, fulFillmentType, paymentType);
            }
        }

        private void LaunchViewTicketImage()
        {
            // A null result means GetDataFromReportingService has already logged and shown an
            // error, so nothing else happens here.
            var stringContent = this.GetDataFromReportingService();

            if (!string.IsNullOrEmpty(stringContent))
            {
                var reporting = new JsonValidatorService().GetValidatedObjectByJson<DomainReportingResponse>(stringContent);

                // Opens the first booking segment, across all reporting bookings in order, that
                // has a non-empty TicketLink. A missing response body, no bookings or no link
                // shows the no-ticket-image error instead.
                if (reporting != null && reporting.DomainBooking != null
                    && reporting.DomainBooking.SelectMany(booking => booking.ReportingBooking.BookingSegments)
                        .Any(segment => !string.IsNullOrEmpty(segment.TicketLink)))
                {
                    var ticketLink = reporting.DomainBooking.SelectMany(booking => booking.ReportingBooking.BookingSegments)
                        .First(segment => !string.IsNullOrEmpty(segment.TicketLink)).TicketLink;

                    CommonHelper.Instance.OpenWebLinkWindow(ticketLink);
                }
                else
                {
                    MessagesHelper.CleanAndDisplayMessage(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources.AGENTALERT_CATEGORY, Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.NO_TICKET_IMAGE_AVAILABLE, MessageTypeEnum.Error);
                }
            }
        }

        private string GetDataFromReportingService()
        {
            string data = null;

            // Any failure in building or calling the reporting request is logged, shown to the
            // agent and turns into a null result, not an exception.
            try
            {
                // Reads the reporting endpoint and the tokens at call time. An exception from any
                // of these lookups lands in the catch below.
                var url = EnvironmentHelper.Instance.Endpoints["ReportingService"];
                var bookingReference = RailHelper.Instance.GetRailSegmentBookingRef(this.Segment as OtherSegment);
                var providerReference = RailHelper.Instance.GetRailSegmentBookingLocator();
                var authorizationToken = TenantHelper.Instance.RetrieveNonHostContentRailActivationToken();
                var checkFactory = new ContentBrokerFactory(authorizationToken);
                var tokenInfo = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Helpers.Authorization.GetJsonWebToken();

                data = checkFactory.GetReportingWithProviderCode(url, tokenInfo, bookingReference, providerReference);
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.ERROR_REPORTING_SERVICE);
                MessagesHelper.CleanAndDisplayMessage(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources.AGENTALERT_CATEGORY, Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.ERROR_REPORTING_SERVICE, MessageTypeEnum.Error);
            }

            return data;
        }

        /// <summary>
        /// Starts the booking assistant to ticket a booking that is on hold. The busy indicator
        /// shows during the call. Errors are logged and rethrown, and the finally block always
        /// hides the indicator again.
        /// </summary>
        private void LaunchQuoteOptionsScreen()
        {
            CommonHelper.Instance.ShowBusy();
            BookingFile currentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            try
            {
                // GetBookingAssistantParameters gives the base dictionary, and the keys added
                // below go in with Dictionary.Add, so any key it already holds would throw.
                Dictionary<string, object> parameters = new BookingAssistantHelper().GetBookingAssistantParameters(
                    "RAIL",
                    RailHelper.Instance.GetRailVendorCode(this.bookingFileProperty, (OtherSegment)FirstSegment),
                    GetProvider(),
                    (CommunicationFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory,
                    "TicketOnHold",
                    "START_BOOK");

                string bookingReference = RailHelper.Instance.GetRailSegmentBookingRef(this.Segment as OtherSegment);
                // Looks up the segments sharing the booking reference again at call time, rather
                // than reusing Segments from LoadData, and keeps only the OtherSegment entries.
                List<OtherSegment> turSegments = RailHelper.Instance.GetTurSegments(BookingFileProperty, bookingReference).OfType<OtherSegment>().ToList();
                List<AirSegment> segments = new List<AirSegment>();
                List<SegmentAdditionalInfo> segmentsAdditionalInfo = new List<SegmentAdditionalInfo>();
                List<RailStation> railStations = new List<RailStation>();
                // Each segment is turned into an AirSegment, and its station supplier codes are
                // recorded under that AirSegment's Id. The shared railStations list works as a
                // cache, so a station used by two segments is looked up once.
                foreach (OtherSegment turSegment in turSegments)
                {
                    var segment = turSegment.ToAirSegment(this.bookingFileProperty);
                    segmentsAdditionalInfo.Add(GetSegmentAdditionalInfo(segment.Id, turSegment, this.BookingFileProperty, ref railStations));
                    segments.Add(segment);
                }

                parameters.Add("Segments", segments);
                parameters.Add("SegmentsAdditionalInfo", segmentsAdditionalInfo);
                // Passengers come from the booking file PnrHelper returns at call time, while
                // segments and prices come from BookingFileProperty.
                parameters.Add("Passengers", currentBookingFile.Passengers);
                parameters.Add("TicketingOnHold", true);
                parameters.Add("BookingReference", bookingReference);
                // GrandTotal and TotalPrice both carry the total over all related segments.
                string totalPrice = GetTotalPrice();
                parameters.Add("GrandTotal", totalPrice);
                parameters.Add("TotalPrice", totalPrice);
                parameters.Add("Currency", RailHelper.Instance.GetRailCurrencyCode(this.bookingFileProperty, (OtherSegment)FirstSegment));
                parameters.Add("FulfillmentType", RailHelper.Instance.GetRailFulfillmentType(bookingFileProperty, (OtherSegment)FirstSegment));
                parameters.Add("PaymentType", RailHelper.Instance.GetRailPaymentType(bookingFileProperty, (OtherSegment)FirstSegment));
                parameters.Add("FulfillmentsSupported", GetFulFillmentTypesSupported());
                // SegmentNumbers is built from the numbers of the related segments by
                // ItineraryHelper.
                string segmentNumbers = ItineraryHelper.Instance.GetSegmentsFormatFromListOfNumbers(turSegments.Select(x => x.SegmentNumber).ToList());
                parameters.Add("SegmentNumbers", segmentNumbers);
                CoreHelper.Instance.InvokePluginCommand("POPUP_BOOKING_ASSISTANT", parameters);
                // Hold messages are rebuilt after the assistant returns, because ticketing may
                // have changed the hold state.
                StoreHoldDurationMessages = GetOnHoldMessages();
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, "*0200.00.PNRViewer.Module.ContentBroker* Error when ticketing a hold booking.");
                throw;
            }
            finally
            {
                CommonHelper.Instance.HideBusy();
            }
        }

        /// <summary>
        /// Returns an empty list unless RailHelper gives a last hold date other than the empty
        /// string. In that case the list holds one message made from the hold-date tooltip format.
        /// </summary>
        private List<string> GetOnHoldMessages()
        {
            List<string> messages = new List<string>();
            string lastHoldDate = RailHelper.Instance.GetRailLastHoldDate(this.bookingFileProperty, (OtherSegment)FirstSegment);
            if (lastHoldDate != string.Empty)
            {
                messages.Add(string.Format(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.RAIL_LAST_HOLD_DATE_TOOLTIP_FORMAT, lastHoldDate));
            }

            return messages;
        }

        /// <summary>
        /// Sends the cancel, refund or void request to the plugin under provider RCH, with the
        /// vendor and this segment's booking reference. Afterwards CheckProperties works out the
        /// flags, tooltip and colour again, so the menu matches the new state.
        /// </summary>
        private void LaunchRefundOptionsScreen(string cancelReason)
        {
            string bookingReference = RailHelper.Instance.GetRailSegmentBookingRef(this.Segment as OtherSegment);
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "PROVIDER", "RCH" },
                { "VENDOR", this.Vendor },
                { "BOOKINGREFERENCE", bookingReference },
                { "CONTENTTYPE", eNonHostContentType.Rail },
                { "CANCELREASON", cancelReason }
            };

            CoreHelper.Instance.InvokePluginCommand("CONTENTBROKERCANCEL_CANCELVOID", parameters);
            this.CheckProperties();
        }

        private void ShowSegmentIdentifier()
        {
            this.AdditionalInformationVisibility = true;
            // DecodedSegmentIdentifier always holds the same resource text, set in FillData.
            ToggleExpansionDisplay("segmentIdentifier", new List<string> { this.DecodedSegmentIdentifier });
        }

        /// <summary>
        /// Shows the same content as ShowDepartureTime but under a different section name. Clicking
        /// departure and then arrival therefore switches sections, while clicking arrival twice
        /// hides the panel.
        /// </summary>
        private void ShowArrivalTime()
        {
            this.AdditionalInformationVisibility = true;
            List<string> detailsOfArrival = new List<string>();
            detailsOfArrival.Add(this.DecodedDepartureArrival);
            detailsOfArrival.Add(this.DecodedElapsedJourney);
            ToggleExpansionDisplay("arrival", detailsOfArrival);
        }

        private void ShowDepartureTime()
        {
            this.AdditionalInformationVisibility = true;
            List<string> detailsOfArrival = new List<string>();
            detailsOfArrival.Add(this.DecodedDepartureArrival);
            detailsOfArrival.Add(this.DecodedElapsedJourney);
            ToggleExpansionDisplay("departure", detailsOfArrival);
        }

        private void ShowClassCode()
        {
            this.AdditionalInformationVisibility = true;
            ToggleExpansionDisplay("classCode", new List<string> { this.DecodedClassCode });
        }

        private void ShowSegmentStatus()
        {
            this.AdditionalInformationVisibility = true;
            ToggleExpansionDisplay("statusCode", new List<string> { this.DecodedStatus });
        }

        private void ShowTrainNumber()
        {
            this.AdditionalInformationVisibility = true;
            ToggleExpansionDisplay("trainNumber", new List<string> { this.DecodedTrainNumber });
        }

        private void SynchroniseBooking()
        {
            // Nothing happens unless the agent answers Yes.
            if (UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_SYNCHRONISE_CONFIRMATION, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Sync uses provider RCS, unlike the RCH provider used by the other rail actions
                // here. The locator is sent as it stands, including null.
                var parameters = new Dictionary<string, object>()
                {
                    { "providerCode", "RCS" },
                    { "vendorCode", Vendor },
                    { "vendorName", VendorName },
                    { "vendorLocator", RailLocator }
                };

                // Maps each message key (progress, success, failure, warnings) to the text the
                // import plugin shows for that outcome. The map is passed under the key
                // "procesMessages", spelled exactly as here.
                var messages = new Dictionary<string, string>()
                {
                    { Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources.MESSAGEKEY_PROGRESS, Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_SYNCHRONISE_LOADING },
                    { Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources.MESSAGEKEY_SUCCESSFUL, Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_SYNCHRONISE_SUCCESSFUL },
                    { Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources.MESSAGEKEY_UNSUCCESSFUL, Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_SYNCHRONISE_UNSUCCESSFUL },
                    { Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources.MESSAGEKEY_WITHWARNINGS, Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_SYNCHRONISE_WITHWARNINGS }
                };

                parameters.Add("procesMessages", messages);

                CoreHelper.Instance.InvokePluginCommand("APICONTENTIMPORT_BOOKING", parameters);
            }
        }

        /// <summary>
        /// Fetches the booking with the DISPLAY_RULES action and writes the rules text to the
        /// terminal. Errors are logged and rethrown, and the busy indicator is hidden on every
        /// path.
        /// </summary>
        private void DisplayRules()
        {
            try
            {
                CommonHelper.Instance.ShowBusy();

                XElement element = LccFactoryHelper.Instance.GetNonHostContentBooking(RailLocator, "RCH", Vendor, "DISPLAY_RULES");

                // Hides the busy indicator before writing to the terminal. The finally block hides
                // it a second time, which also covers the exception path.
                CommonHelper.Instance.HideBusy();

                // Nothing is shown when the response is null or has a MessageAry element anywhere
                // inside it.
                if (element != null && !element.Descendants("MessageAry").Any())
                {
                    var rulesAndRestrictions = this.GetRulesDetailsFromBooking(element, "en-GB");
                    if (!string.IsNullOrEmpty(rulesAndRestrictions))
                    {
                        UIHelper.Instance.ShowMessageInTerminal(rulesAndRestrictions, UIHelper.Instance.CurrentTEControl, true, true);
                    }
                }
            }
            catch (Exception exc)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(exc, Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.ERROR_RETRIEVING_BOOKING);
                throw;
            }
            finally
            {
                CommonHelper.Instance.HideBusy();
            }
        }

        /// <summary>
        /// Works out the action flags first, so that IsModifyEnabled and IsRefundEnabled are
        /// current when the tooltip is chosen. It then sets the width and the colour. When neither
        /// modify nor refund is enabled, the tooltip keeps its earlier value.
        /// </summary>
        private void CheckProperties()
        {
            this.CheckPropertiesVisible();
            OtherSegment segment = this.Segment as OtherSegment;
            PnrActualWidth = PnrHelper.Instance.UpdateBorderArea();
            if (this.IsModifyEnabled && !this.IsRefundEnabled)
            {
                this.RefundCancelToolTip = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_SEGMENT_TRYMODIFY;
            }
            else if (!this.IsModifyEnabled && this.IsRefundEnabled)
            {
                this.RefundCancelToolTip = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_SEGMENT_TRYCANCEL;
            }
            else if (this.IsModifyEnabled && this.IsRefundEnabled)
            {
                this.RefundCancelToolTip = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_SEGMENT_TRYMODIFYCANCEL;
            }

            this.SetSharpColorAndTooltip(segment);
        }

        private void CheckPropertiesVisible()
        {
            // Void, modify and refund availability come from vendor and locator rules. A refunded
            // segment never reports refund as enabled.
            IsVoidEnabled = RailHelper.Instance.IsVoidEnabled(Vendor, RailLocator, (OtherSegment)this.Segment);
            IsSplitVisible = IsVendorSplitEnabled(Vendor);
            IsModifyEnabled = RailHelper.Instance.IsCarrierModifyEnabled(Vendor);
            IsRefundEnabled = RailHelper.Instance.IsRefundEnabled(Vendor, RailLocator) && !IsSegmentRefunded;
            // GetBookingStatus returns exactly one status, so at most one of the four flags below
            // is true.
            BookingStatus bookingStatus = GetBookingStatus();
            bool isBookingStatusTicketed = bookingStatus == BookingStatus.Ticket;
            bool isBookingStatusHold = bookingStatus == BookingStatus.Hold;
            bool isBookingStatusCancelled = bookingStatus == BookingStatus.Cancel;
            bool isBookingStatusPending = bookingStatus == BookingStatus.Pending;
            bool isModifiableSegment = RailHelper.Instance.IsModifiableSegment(bookingFileProperty, (OtherSegment)FirstSegment, RailLocator);

            // Example: status Hold with refund and modify enabled on a modifiable segment shows
            // cancel/refund, modify, change details, display rules and ticket booking, and hides
            // void, ticket image and resend. Ticketed instead shows void (when enabled), ticket
            // image and resend, and hides ticket booking and change details.
            IsVisibleVoidAll = isBookingStatusTicketed && !isBookingStatusPending && IsVoidEnabled;
            IsVisibleCancelORefundAll = (isBookingStatusHold || isBookingStatusTicketed) && IsRefundEnabled;
            IsVisibleCancelPending = isBookingStatusPending && IsRefundEnabled;
            IsVisibleModifyTicketOrBooking = (isBookingStatusHold || isBookingStatusTicketed) && isModifiableSegment && IsModifyEnabled;
            IsVisibleChangeBookingDetails = isBookingStatusHold && IsModifyEnabled;
            IsVisibleDisplayRules = !isBookingStatusCancelled && !isBookingStatusPending;
            IsVisibleViewTicketImage = isBookingStatusTicketed;
            IsVisibleResendTicketLccButton = isBookingStatusTicketed;
            IsVisibleSplitBooking = IsSplitVisible && (isBookingStatusHold || isBookingStatusTicketed) && isModifiableSegment;
            IsVisibleTicketBooking = isBookingStatusHold;

            CheckPropertiesText(isBookingStatusTicketed, isBookingStatusHold, isBookingStatusPending);
        }

        /// <summary>
        /// Ticketed and pending get the refund-all or refund-pending header and the modify-ticket
        /// header. Hold gets the cancel and modify-booking headers. Cancelled leaves both headers
        /// as they were.
        /// </summary>
        private void CheckPropertiesText(bool isBookingStatusTicketed, bool isBookingStatusHold, bool isBookingStatusPending)
        {
            if (isBookingStatusTicketed || isBookingStatusPending)
            {
                HeaderTextCancelAllOrRefund = isBookingStatusPending ? Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_REFUND_PENDING_CONTEXTMENU : Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_REFUND_ALL_CONTEXTMENU;
                HeaderTextModifyTicketOrBooking = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_MODIFY_TICKET_CONTEXTMENU;
            }

            if (isBookingStatusHold)
            {
                HeaderTextCancelAllOrRefund = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.NHC_CANCEL_CONTEXTMENU;
                HeaderTextModifyTicketOrBooking = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.LCC_MODIFY_CONTEXTMENU;
            }
        }

        /// <summary>
        /// Decides in priority order: cancelled segment, then any pending segment under the same
        /// locator, then quoted or on hold, with ticketed as the fallback. The quote/hold lookup
        /// runs even when an earlier check decides.
        /// </summary>
        private BookingStatus GetBookingStatus()
        {
            var bookingStatus = BookingStatus.Ticket;
            var isSegmentHold = RailHelper.Instance.IsSegmentQuotedOrOnHold(bookingFileProperty, (OtherSegment)FirstSegment, RailLocator);

            if (this.IsCancelled)
            {
                bookingStatus = BookingStatus.Cancel;
            }
            else if (this.BookingHasPendingSegments())
            {
                bookingStatus = BookingStatus.Pending;
            }
            else if (isSegmentHold)
            {
                bookingStatus = BookingStatus.Hold;
            }

            return bookingStatus;
        }

        /// <summary>
        /// Blue is the default. A cancelled segment turns black and returns without touching the
        /// tooltip. Stored is checked before quoted or on hold, so a segment that is both stored
        /// and on hold turns orange, not green. A stored or held segment gets its first hold
        /// message as the tooltip when there is one.
        /// </summary>
        private void SetSharpColorAndTooltip(OtherSegment segment)
        {
            ColorHashSegment = SmartpointProConfiguration.LCC_BLUE_COLOR;

            if (this.IsCancelled)
            {
                this.ColorHashSegment = SmartpointProConfiguration.LCC_BLACK_COLOR;
                return;
            }

            if (this.IsSegmentBooked(segment))
            {
                // For a booked segment the colour stays blue, and the tooltip depends on whether
                // refunding is allowed.
                this.LccToolTip = this.IsRefundEnabled ? Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.NHC_RAIL_BOOKING_OPTIONS : Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.PNR_RAIL_SEGMENT_IDENTIFIER_TOOLTIP;
            }
            else if (RailHelper.Instance.IsSegmentStored(this.bookingFileProperty, (OtherSegment)FirstSegment, RailLocator))
            {
                ColorHashSegment = SmartpointProConfiguration.LCC_ORANGE_COLOR;
                this.StoreHoldDurationMessages = this.GetOnHoldMessages();
                if (this.StoreHoldDurationMessages.Count > 0)
                {
                    this.LccToolTip = this.StoreHoldDurationMessages[0];
                }
            }
            else if (RailHelper.Instance.IsSegmentQuotedOrOnHold(this.bookingFileProperty, (OtherSegment)FirstSegment, RailLocator))
            {
                ColorHashSegment = SmartpointProConfiguration.LCC_GREEN_COLOR;
                this.StoreHoldDurationMessages = this.GetOnHoldMessages();
                if (this.StoreHoldDurationMessages.Count > 0)
                {
                    this.LccToolTip = this.StoreHoldDurationMessages[0];
                }
            }
        }

        private void ShowVendorCode()
        {
            this.AdditionalInformationVisibility = true;
            // Shows the vendor as "code - name". When the name lookup fell back to the code, both
            // sides are the same.
            ToggleExpansionDisplay("vendorCode", new List<string> { string.Format("{0} - {1}", this.Vendor, this.VendorName) });
        }

        /// <summary>
        /// Shows "departure/arrival" day names only when an arrival date exists. In that case the
        /// panel is made visible and toggled under the name differentDay. With no arrival date the
        /// panel is not changed.
        /// </summary>
        private void ShowDifferentDayInfo()
        {
            var departureDate = this.AuxiliarSegment.StartDateTime.ToDDDFormatString();
            var arrivalDate = string.Empty;
            var rangeDates = departureDate;

            if (!string.IsNullOrEmpty(this.ArrivalDate))
            {
                this.AdditionalInformationVisibility = true;
                arrivalDate = DateTime.Parse(this.ArrivalDate).ToDDDFormatString();
                rangeDates = string.Format("{0}/{1}", departureDate, arrivalDate);
                ToggleExpansionDisplay("differentDay", new List<string> { rangeDates });
            }
        }

        /// <summary>
        /// Hides the panel but leaves NameSpan set. The next click on the same item therefore goes
        /// through the toggle-off branch and shows nothing, and only a second click opens it again.
        /// </summary>
        private void SegmentSectionClose()
        {
            this.AdditionalInformationVisibility = false;
        }

        /// <summary>
        /// Builds the fixed header lines and then six pricing lines for each passenger type. The
        /// booking total is split evenly across passenger-type groups, not across passengers, and
        /// every figure other than the base fare and total is written as 0.00.
        /// </summary>
        private List<string> CreateAdditionalInformation(BookingFile currentBookingFile, OtherSegment segment)
        {
            List<string> members = new List<string>();

            members.Add("RAILSEGMENTS");
            members.Add("SBLCCBIP OfferID 0");
            members.Add("SBLCCBIP SearchID 0");
            members.Add("SBLCCBIP FulfillmentCode 2.DTB 11.DTB 1.DTB");
            members.Add("SBLCCBIP LCCPROVIDER RCH");
            double grandTotalOfBooking = RailHelper.Instance.GetRailTotalAmount(currentBookingFile, segment);
            string currencyOfBooking = RailHelper.Instance.GetRailCurrencyCode(currentBookingFile, segment);
            var passengerGroups = currentBookingFile.Passengers.GroupBy(p => p.PassengerType).ToList();
            // Example: a total of 120 with two adults and one child makes two groups, so each
            // group's BASEFARE and TOTAL lines read 60.00, whatever the group sizes.
            double averagePrice = grandTotalOfBooking / passengerGroups.Count;
            foreach (var passengerGroup in passengerGroups)
            {
                string passengerTypeCode = passengerGroup.Key.ToCode(passengerGroup.First().SpecificPassengerTypeCode);
                // Each prefix holds the passenger type code and the head count for that group,
                // such as two for a group of two adults.
                string passengersPrefillString = string.Format($"SBLCCBIP#/{passengerTypeCode}/{passengerGroup.Count()}/#");
                members.Add(string.Format($"{passengersPrefillString}BASEFARE: {averagePrice.ToString("0.00", CultureInfo.InvariantCulture)} {currencyOfBooking}"));
                members.Add(string.Format($"{passengersPrefillString}TAXES: 0.00 {currencyOfBooking}"));
                members.Add(string.Format($"{passengersPrefillString}FAREMARKUP: 0.00 {currencyOfBooking}"));
                members.Add(string.Format($"{passengersPrefillString}TAXMARKUP: 0.00 {currencyOfBooking}"));
                members.Add(string.Format($"{passengersPrefillString}MARKUP: 0.00 {currencyOfBooking}"));
                members.Add(string.Format($"{passengersPrefillString}TOTAL: {averagePrice.ToString("0.00", CultureInfo.InvariantCulture)} {currencyOfBooking}"));
            }

            return members;
        }

        /// <summary>
        /// Opens the booking assistant to change passenger details on this booking. It sends a
        /// modify operation with a single ModifyBookingDetails action. The busy indicator shows
        /// during the call, errors are logged and rethrown, and the indicator is hidden in the
        /// finally block.
        /// </summary>
        private void ModifyBookingDetails()
        {
            string bookingReference = RailHelper.Instance.GetRailSegmentBookingRef(this.Segment as OtherSegment);
            var modifyOperation = new ModifyOperationModel()
            {
                BookingReference = bookingReference,
                Type = OperationType.Modify,
                OperationDetails = new List<ModifyOperationDetailModel>() {
                                                            new ModifyOperationDetailModel()
                                                            {
                                                                Action = ModifyAction.ModifyBookingDetails
                                                            }
                                                        }
            };

            CommonHelper.Instance.ShowBusy();
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                BookingFile currentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
                // Counts the passengers that need seats from BookingFileProperty, while Passengers
                // further down comes from the booking file PnrHelper returns at call time.
                int numberPassengersWithSeats = GetNumberOfPassengersRequiringSeats(BookingFileProperty.Passengers.ToList());
                List<Segment> turSegments = RailHelper.Instance.GetTurSegments(BookingFileProperty, bookingReference);
                // First() throws unless the booking reference has at least one OtherSegment, so
                // this action needs such a segment to exist.
                List<string> additionalInformation = CreateAdditionalInformation(BookingFileProperty, turSegments.OfType<OtherSegment>().First());

                BookingAssistantHelper helper = new BookingAssistantHelper();
                Dictionary<string, object> param = (Dictionary<string, object>)helper.GetBookingAssistantParameters("RAIL", currentBookingFile, turSegments.OfType<OtherSegment>().First(), (CommunicationFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory, "UpdatePassengers", "MODIFY_BOOK");
                // Copies the base assistant parameters into a new dictionary. Each key added below
                // must not be among them, because Add throws on a duplicate key.
                param.ToList().ForEach(x => parameters.Add(x.Key, x.Value));
                List<AirSegment> segments = new List<AirSegment>();
                List<SegmentAdditionalInfo> segmentsAdditionalInfo = new List<SegmentAdditionalInfo>();
                List<RailStation> railStations = new List<RailStation>();
                foreach (OtherSegment turSegment in turSegments.OfType<OtherSegment>())
                {
                    var segment = turSegment.ToAirSegment(this.bookingFileProperty);
                    segmentsAdditionalInfo.Add(GetSegmentAdditionalInfo(segment.Id, turSegment, this.BookingFileProperty, ref railStations));
                    segments.Add(segment);
                }

                parameters.Add("Segments", segments);
                parameters.Add("SegmentsAdditionalInfo", segmentsAdditionalInfo);
                parameters.Add("Passengers", currentBookingFile.Passengers);
                parameters.Add("TURSegments", turSegments);
                parameters.Add("AdditionalInformation", additionalInformation);
                parameters.Add("PassengersRequiringSeats", numberPassengersWithSeats);
                parameters.Add("ShoppingOptionLegsQuantity", turSegments.Count);
                parameters.Add("SeatsAssignable", true);
                parameters.Add("CurrentSearchDetails", modifyOperation);
                parameters.Add("IsLccFromPnrButton", true);
                // GrandTotal here is the amount for FirstSegment alone, unlike the all-segments
                // total that LaunchQuoteOptionsScreen sends.
                parameters.Add("GrandTotal", GetGrandTotal());
                parameters.Add("Currency", RailHelper.Instance.GetRailCurrencyCode(this.bookingFileProperty, (OtherSegment)FirstSegment));
                parameters.Add("FulfillmentType", RailHelper.Instance.GetRailFulfillmentType(this.bookingFileProperty, (OtherSegment)FirstSegment));
                parameters.Add("PaymentType", RailHelper.Instance.GetRailPaymentType(this.bookingFileProperty, (OtherSegment)FirstSegment));
                parameters.Add("FulfillmentsSupported", GetFulFillmentTypesSupported());

                CoreHelper.Instance.InvokePluginCommand("POPUP_BOOKING_ASSISTANT", parameters);
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, "*0200.00.PNRViewer.Module.ContentBroker* Error when invoking POPUP_SBLCC_GUI.");
                throw;
            }
            finally
            {
                CommonHelper.Instance.HideBusy();
            }
        }

        /// <summary>
        /// Needs a non-blank RailLocator. Without one an error box is shown and no plugin is
        /// called.
        /// </summary>
        private void ModifyItinerary()
        {
            if (!string.IsNullOrWhiteSpace(RailLocator))
            {
                Dictionary<string, object> parameters = new Dictionary<string, object> { { "BOOKINGREFERENCE", RailLocator } };
                CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_RAIL_MODIFYITINERARY", parameters);
            }
            else
            {
                UIHelper.Instance.ShowMessageBox(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources.ERROR_RAIL_MODIFY_BOOKINGREFERENCE_NOT_FOUND, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Infants never count. Any other passenger counts when they have no specific type code, or
        /// when that code maps to WithSeat or NoSeatRequired. Example: an adult with no code, an
        /// infant, and a child whose code maps to WithSeat give 2.
        /// </summary>
        private int GetNumberOfPassengersRequiringSeats(List<Person> passengers)
        {
            int numberOfPassengersRequiringSeats = 0;
            foreach (var passenger in passengers)
            {
                if (passenger.PassengerType != PassengerType.INF)
                {
                    if (string.IsNullOrEmpty(passenger.SpecificPassengerTypeCode))
                    {
                        numberOfPassengersRequiringSeats++;
                        continue;
                    }

                    InfantSeatingType infantSeatingType = EnumHelper.ConvertToInfantSeatingType(passenger.SpecificPassengerTypeCode);
                    if (infantSeatingType == InfantSeatingType.WithSeat || infantSeatingType == InfantSeatingType.NoSeatRequired)
                    {
                        numberOfPassengersRequiringSeats++;
                    }
                }
            }

            return numberOfPassengersRequiringSeats;
        }

        /// <summary>
        /// Adds one entry per distinct booking reference, among all rail segments of the booking,
        /// whose vendor is 2C. Example: three segments with references X, X and Y from that vendor
        /// add two entries. It changes the request it is given and returns that same request.
        /// </summary>
        private SplitRequest LoadBookingList(BookingFile currentBookingFile, SplitRequest model)
        {
            RailHelper.Instance.GetRailSegments(currentBookingFile).OfType<OtherSegment>().ToList().ForEach(s =>
            {
                var bookingRef = RailHelper.Instance.GetRailSegmentBookingRef(s);
                var vendor = RailHelper.Instance.GetRailVendorCode(currentBookingFile, s);
                if (!model.Bookinglist.Any(b => b.ReferenceNumber.Equals(bookingRef)) && vendor.Equals("2C"))
                {
                    model.Bookinglist.Add(new Bookinglist(vendor, bookingRef));
                }
            });

            return model;
        }

        /// <summary>
        /// Builds a split request from the tenant token, GDS type, PCC and freshly refreshed
        /// session tokens. It adds every 2C booking reference and the passengers, then hands the
        /// model to the split dialog plugin.
        /// </summary>
        private void SplitBooking()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            BookingFile currentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            SplitRequest request = new SplitRequest();
            SplitBookingModel splitBookingModel = new SplitBookingModel();
            request.AuthorizationInfo.AuthorizationToken = TenantHelper.Instance.RetrieveNonHostContentRailActivationToken();
            request.AuthorizationInfo.GDS = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString;
            // The PCC is padded on the left with zeros to four characters, so "7A" becomes "007A".
            // Longer values are left unchanged.
            request.AuthorizationInfo.PCC = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0');
            // Refreshes the shared token info first, so the two tokens read next are the refreshed
            // ones.
            Fenvato.TravelData.ContentBroker.Helpers.ShoppingHelper.RefreshTokenInfo(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as GalileoFactory, true);
            request.ContextSharingTokenInfo.SecurityContextToken = Fenvato.TravelData.SharedServices.TokenInfo.Instance.SecurityContextToken;
            request.ContextSharingTokenInfo.SessionToken = Fenvato.TravelData.SharedServices.TokenInfo.Instance.SessionToken;
            request = LoadBookingList(currentBookingFile, request);
            splitBookingModel.SplitRequest = request;
            splitBookingModel.LoadPassengerList(currentBookingFile.Passengers);
            splitBookingModel.Carrier = this.Vendor;
            splitBookingModel.Provider = "RCH";
            parameters.Add("SplitBookingModel", splitBookingModel);

            CoreHelper.Instance.InvokePluginCommand("SPLITRAILPNR_SHOW_DIALOG", parameters);
        }

        /// <summary>
        /// Returns null for a null segment. Otherwise it maps the departure and arrival station
        /// codes to the supplier codes used by the real vendor code that RailHelper resolves.
        /// </summary>
        private SegmentAdditionalInfo GetSegmentAdditionalInfo(
            Guid segmentId,
            OtherSegment turSegment,
            BookingFile bookingFile,
            ref List<RailStation> railStations)
        {
            SegmentAdditionalInfo segmentAdditionalInfo = null;

            if (turSegment != null)
            {
                var vendorCode = RailHelper.Instance.GetRailVendorCode(bookingFile, turSegment);
                var realVendorCode = RailHelper.Instance.GetRealVendorCode(vendorCode);
                segmentAdditionalInfo = new SegmentAdditionalInfo { SegmentId = segmentId };

                // The first one is departure station and the second arrival
                var locationCode = RailHelper.Instance.GetDepartureRailStationCode(bookingFile, turSegment);

                segmentAdditionalInfo.OriginSupplierCode = GetSupplierCodeFromLocationCode(locationCode, realVendorCode, ref railStations);
                locationCode = RailHelper.Instance.GetArrivalRailStationCode(bookingFile, turSegment);
                segmentAdditionalInfo.DestinationSupplierCode = GetSupplierCodeFromLocationCode(locationCode, realVendorCode, ref railStations);
            }

            return segmentAdditionalInfo;
        }

        /// <summary>
        /// Looks for the station in the cache, ignoring case. On a miss it takes the first station
        /// RailStationsHelper returns for the code and vendor and adds it to the cache for later
        /// segments. The supplier code is then read from the station's codes under this vendor.
        /// </summary>
        private string GetSupplierCodeFromLocationCode(string locationCode, string vendorCode, ref List<RailStation> railStations)
        {
            var railStation = railStations.FirstOrDefault(st => st.Code.Equals(locationCode, StringComparison.InvariantCultureIgnoreCase));
            if (railStation == null)
            {
                railStation = RailStationsHelper.Instance.GetStationsByUCode(locationCode, vendorCode).FirstOrDefault();
                railStations.Add(railStation);
            }

            return railStation.VendorStationCodes[vendorCode];
        }

        private void ShowOperatingCarrier()
        {
            // Shows DecodedOperatedBy, which is empty when the booking names no operator.
            this.AdditionalInformationVisibility = true;
            ToggleExpansionDisplay("operatedBy", new List<string> { this.DecodedOperatedBy });
        }

        /// <summary>
        /// True when any rail segment in the booking file read at call time has a description that
        /// contains this RailLocator and ends in /CN, in any case. An empty or null locator always
        /// gives false.
        /// </summary>
        private bool BookingHasPendingSegments()
        {
            return PnrHelper.Instance.RetrieveCurrentBookingFileInfo().Segments.OfType<OtherSegment>().Any(x => x.IsRailSegment() && !string.IsNullOrEmpty(this.RailLocator) && x.Description.Contains(this.RailLocator) && x.Description.EndsWith("/CN", StringComparison.InvariantCultureIgnoreCase));
        }

        private void OnPnrViewerSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps PnrActualWidth matching the viewer's border area each time the viewer is
            // resized.
            PnrActualWidth = PnrHelper.Instance.UpdateBorderArea();
        }
    }
}
