/*
 * A pop-up view model that resends a booking's ticket to an e-mail address. On load, it fetches
 * the address stored for the booking reference on a worker thread. If no address comes back and
 * the carrier does not allow editing, it shows an agent alert and closes the window. Otherwise it
 * fills Mail and the question text. The book command sends the ticket, turns the reply into one
 * agent alert and always closes the window. IsBusy is shared by both calls: it drives the busy
 * indicator and vetoes closing the window while a request runs.
 */
using System;
using System.Windows.Input;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Helpers;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenvato.TravelData.ContentBroker.Models.Rail.Response;
using System.Linq;
using System.ComponentModel;
using Fenvato.Smartpoint.Enterprise.Helpers;


namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.ViewModels
{
    /// <summary>
    /// LCC Mail Pop-Up View Model
    /// </summary>
    public class LccMailPopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// Flag IsBusy.
        /// </summary>
        private bool isBusy;
        private string busyIndicatorMessage;
        private string mail;

        private string formText;
        private bool mailTextBoxEnabled;

        /// <summary>
        /// Each command is created on first read and cached in these fields, so bindings always get
        /// the same instance.
        /// </summary>
        private ICommand bookCommand;
        private ICommand cancelCommand;
        private ICommand loadedCommand;
        /// <summary>
        /// Carrier Code
        /// </summary>
        public string CarrierCode { get; set; }
        /// <summary>
        /// LCC Booking Reference
        /// </summary>
        public string BookingReference { get; set; }

        /// <summary>
        /// Fulfillment Type
        /// </summary>
        public string FulfillmentType { get; set; }

        /// <summary>
        /// Payment Type
        /// </summary>
        public string PaymentType { get; set; }

        /// <summary>
        /// Provider code
        /// </summary>
        public string Provider { get; set; }

        /// <summary>
        /// Determines the possibility to write an email address
        /// </summary>
        public bool MailTextBoxEnabled
        {
            // Set once in ConfigureViewModel from the carrier code, and raises a change so a bound
            // text box picks it up.
            get { return this.mailTextBoxEnabled; }
            set
            {
                this.mailTextBoxEnabled = value;
                this.OnPropertyChanged("MailTextBoxEnabled");
            }
        }

        /// <summary>
        /// Mail
        /// </summary>
        public string Mail 
        {
            get { return this.mail; }
            set
            {
                this.mail = value;
                this.OnPropertyChanged("Mail");
            } 
        }

        /// <summary>
        /// String that contains the text shown to the user.
        /// </summary>
        public string FormText 
        {
            get { return this.formText;  }
            set 
            { 
                this.formText = value;
                this.OnPropertyChanged("FormText");
            }
        }

        /// <summary>
        /// String that contains the text shown in the button.
        /// </summary>
        public string ButtonText { get; set; }

        /// <summary>
        /// Gets or sets the IsBusy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }

            set
            {
                this.isBusy = value;
                this.OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Gets or sets the BusyIndicatorMessage
        /// </summary>
        public string BusyIndicatorMessage
        {
            get
            {
                return this.busyIndicatorMessage;
            }

            set
            {
                this.busyIndicatorMessage = value;
                this.OnPropertyChanged("BusyIndicatorMessage");
            }
        }

        /// <summary>
        /// Book command asociated
        /// </summary>
        public ICommand BookCommand
        {
            // The lambda ignores the command parameter; SendTicket takes the address from Mail.
            get { return this.bookCommand ?? (this.bookCommand = new RelayCommand((_) => this.SendTicket())); }
        }

        /// <summary>
        /// Cancel command asociated
        /// </summary>
        public ICommand CancelCommand
        {
            get { return this.cancelCommand ?? (this.cancelCommand = new RelayCommand((_) => this.Cancel())); }
        }

        /// <summary>
        /// LccMailPopUpScreen_Closing asociated
        /// </summary>
        internal void LccMailPopUpScreen_Closing(object sender, CancelEventArgs e)
        {
            // While a request is running, the close is cancelled. SendTicket and Loaded set IsBusy
            // to false before they call ClosePopupMailWindow, so this check does not veto their
            // own closes.
            e.Cancel = this.IsBusy;
        }

        /// <summary>
        /// Loads the view components
        /// </summary>
        public ICommand LoadedCommand
        {
            get { return this.loadedCommand ?? (this.loadedCommand = new RelayCommand((_) => this.Loaded())); }
        }

        /// <summary>
        /// The values are stored before ConfigureViewModel runs, because that method reads
        /// CarrierCode.
        /// </summary>
        public LccMailPopUpViewModel(string provider, string carrierCode, string bookingReference, string fulfillmentType, string paymentType)
        {
            this.Provider = provider;
            this.CarrierCode = carrierCode;
            this.BookingReference = bookingReference;
            this.FulfillmentType = fulfillmentType;
            this.PaymentType = paymentType;

            this.ConfigureViewModel();
        }
        
        /// <summary>
        /// async void, so callers cannot await it or see its exceptions; every failure is handled
        /// in the catch below.
        /// </summary>
        private async void SendTicket()
        {
            try
            {
                this.BusyIndicatorMessage = Resources.BUSYINDICATOR_SENDING_EMAIL;
                this.IsBusy = true;

                // Computed on the calling thread, before the worker starts, from the same
                // CarrierCode passed to the resend call.
                var vendorShortName = Fenvato.TravelData.ContentBroker.Helpers.VendorHelper.Instance.GetVendorShortNameFromCarrierCode(CarrierCode);

                // Runs the blocking call on a worker thread so the busy indicator stays
                // responsive. BookingReference, Mail and Provider are read inside the lambda when
                // it runs.
                var output = await Task.Run(() => LccFactoryHelper.Instance.PerformResendTicket(this.BookingReference, this.Mail, this.Provider, this.CarrierCode, vendorShortName));

                string alertText = string.Empty;
                // Only a reply containing "status" is parsed as JSON. Any other reply, including
                // null, is treated as an error and appended to the error text; null appends
                // nothing. For example, an empty Errors list gives the warning message, and a
                // reply listing two errors shows only the first.
                if (output != null && output.Contains("status"))
                {
                    var response = JsonConvert.DeserializeObject<BaseResponse>(output);
                    alertText = response.Errors.Any() ? Resources.ERROR_BOOK_RESEND_TICKET + Environment.NewLine + response.Errors.FirstOrDefault() : Properties.NonLocalizableResources.MESSAGE_WARNING_SEND;
                }
                else
                    alertText = Resources.ERROR_BOOK_RESEND_TICKET + Environment.NewLine + output;
                     

                var message = MessagesHelper.CreateAgentAlertMessage(
                    Properties.NonLocalizableResources.AGENTALERT_CATEGORY,
                    alertText,
                    Fenvato.Smartpoint.CommonLibrary.Interfaces.MessageTypeEnum.Information);

                // Clears the category before the new alert is shown, so only the latest result
                // appears there.
                MessagesHelper.ClearMessageCategory(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources.AGENTALERT_CATEGORY);

                MessagesHelper.DisplayMessages(new List<Fenvato.Smartpoint.Helpers.AgentAlerts.AgentAlertMessage>() { message }, false, true);
            }
            catch (Exception ex)
            {
                // A failure is logged, and an alert tells the agent about it.
                Tracing.LogError(ex, Resources.ERROR_SEND_TICKET);
                // The window still closes in finally, so after a failure the agent sees only this
                // alert.
                MessagesHelper.CleanAndDisplayMessage(Properties.NonLocalizableResources.AGENTALERT_CATEGORY, Resources.ERROR_SEND_TICKET, MessageTypeEnum.Error);
            }
            finally
            {
                // Runs after success, an error reply or an exception, so the pop-up closes in
                // every case. IsBusy is reset first so the Closing handler lets the window close.
                this.IsBusy = false;
                ClosePopupMailWindow();
            }
        }

        private void Cancel()
        {
            ClosePopupMailWindow();
        }

        private void ClosePopupMailWindow()
        {
            // Looks up the window by its fixed ID; if none is open, nothing happens.
            var smartWindowToClose = UIHelper.Instance.SmartpointWindows.FirstOrDefault(w => w.SmartWindowID.Equals(NonLocalizableResources.SCREEN_POPUP_MAIL_ID));
            if (smartWindowToClose != null)
                smartWindowToClose.Close();
        }

        private void ConfigureViewModel()
        {
            this.IsBusy = false;
            this.BusyIndicatorMessage = string.Empty;
            // The same carrier check is repeated in Loaded to decide whether a missing address is
            // fatal.
            this.MailTextBoxEnabled = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.IsEmailAddressModifiable(CarrierCode);

            // ButtonText raises no change notification, so it has to be set here, during
            // construction, before the view binds to it.
            this.ButtonText = Resources.LCC_MAIL_POPUP_RAIL_SEND_BUTTON;
        }

        private async void Loaded()
        {
            // With a blank booking reference, nothing is fetched: Mail and FormText keep their
            // defaults and the window stays open.
            if (!String.IsNullOrWhiteSpace(this.BookingReference))
            {
                try
                {
                    this.BusyIndicatorMessage = Resources.BUSYINDICATOR_RETRIEVING_INFORMATION;
                    this.IsBusy = true;

                    // Runs on a worker thread; the result is either the stored address or an empty
                    // or null string when none exists.
                    var output = await Task.Run(() => LccFactoryHelper.Instance.GetBookingMail(this.BookingReference));

                    // If there is no email found and we cannot modify the email address we show an error
                    if (String.IsNullOrEmpty(output) && !Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.IsEmailAddressModifiable(CarrierCode))
                    {
                        var message = MessagesHelper.CreateAgentAlertMessage(
                                                                            Properties.NonLocalizableResources.AGENTALERT_CATEGORY,
                                                                            Resources.AGENTALERT_NO_EMAIL,
                                                                            Fenvato.Smartpoint.CommonLibrary.Interfaces.MessageTypeEnum.Information);
                        MessagesHelper.ClearMessageCategory(Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources.AGENTALERT_CATEGORY);
                        MessagesHelper.DisplayMessages(new List<Fenvato.Smartpoint.Helpers.AgentAlerts.AgentAlertMessage>() { message }, false, true);
                        // Cleared here as well as in finally because ClosePopupMailWindow runs
                        // first, and a busy flag would cancel the close.
                        this.IsBusy = false;
                        ClosePopupMailWindow();
                    }
                    else
                    {
                        // When the carrier allows editing, an empty result still gets here,
                        // leaving an empty Mail for the agent to fill in. For example, a reference
                        // "ABC123" is formatted into the question text.
                        this.Mail = output;
                        this.FormText = string.Format(Resources.LCC_RAIL_MAIL_POPUP_QUESTION, this.BookingReference); 
                    }
                }
                catch (Exception ex)
                {
                    // Unlike SendTicket, a failure here leaves the window open. The agent sees the
                    // error alert and can still cancel.
                    Tracing.LogError(ex, Resources.ERROR_RETRIEVING_BOOKING);
                    MessagesHelper.CleanAndDisplayMessage(Properties.NonLocalizableResources.AGENTALERT_CATEGORY, Resources.ERROR_RETRIEVING_BOOKING, MessageTypeEnum.Error);
                }
                finally
                {
                    this.IsBusy = false;
                }
            }
        }
    }
}
