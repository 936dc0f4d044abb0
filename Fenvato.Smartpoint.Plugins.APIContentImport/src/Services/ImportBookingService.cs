/*
 * Imports a booking held by an outside vendor by sending its locator to a remote service, then
 * reports the outcome. ImportBooking is the entry point: it shows a busy indicator and runs
 * CallImportBookingService on a background task. That method builds the request through
 * GetImportBookingRequest (token refresh, vendor-code mapping, language) and calls the factory.
 * The response then yields a message box text, an icon and, for errors or warnings, a notifier
 * entry. Every result of the service call, including exceptions raised while making it, is turned
 * into a BaseResponse whose Status is STATUS_OK or STATUS_KO. ShowRailImportBookingDialog opens
 * the dialog whose view model later calls back into ImportBooking.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Handlers;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces;
using Fenvato.Smartpoint.Plugins.APIContentImport.Models;
using Fenvato.Smartpoint.Plugins.APIContentImport.Properties;
using Fenvato.Smartpoint.Plugins.APIContentImport.ViewModels;
using Fenvato.Smartpoint.Plugins.APIContentImport.Views;
using Fenvato.Smartpoint.Properties;
using Fenvato.SmartpointPro.Container;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Request;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Request.Booking;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Response;
using Fenvato.SmartpointPro.Framework.Interfaces;
using Fenvato.TravelData.ContentBroker.Enums;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Interfaces;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.SharedServices;
using Autofac;
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Plugins.APIContentImport.Services
{
    public class ImportBookingService : IImportBookingService
    {
        /// <summary>
        /// Supplies the current factory whose tokens are refreshed before each request.
        /// </summary>
        private ITraveldataService travelDataService;
        private IShoppingHelperWrapper shoppingHelperWrapper;
        /// <summary>
        /// Performs the actual service call in CallImportBookingService.
        /// </summary>
        private IBaseFactory importBookingFactory;
        private ISmartpointCoreService smartpointCoreService;
        /// <summary>
        /// Its current booking file is refreshed after every import whose task did not fault, even
        /// when the response is STATUS_KO.
        /// </summary>
        private IBookingFileService bookingFileService;        

        public ImportBookingService(ITraveldataService travelDataService, IShoppingHelperWrapper shoppingHelperWrapper, IBaseFactory importBookingFactory, ISmartpointCoreService smartpointCoreService, IBookingFileService bookingFileService)
        {
            this.travelDataService = travelDataService;
            this.shoppingHelperWrapper = shoppingHelperWrapper;
            this.importBookingFactory = importBookingFactory;
            this.smartpointCoreService = smartpointCoreService;
            this.bookingFileService = bookingFileService;
        }

        /// <summary>
        /// Runs one import and returns the resulting response, which is never null once the task
        /// has run. messages may replace the default texts and is keyed by the MESSAGEKEY_*
        /// constants. The progress key is read before anything else, so a caller-supplied
        /// dictionary must contain it. GetResponseMessage falls back to the defaults if any of the
        /// four keys is missing.
        /// </summary>
        public BaseResponse ImportBooking(string providerCode, string vendorCode, string vendorShortName, string vendorLocator, Dictionary<string,string> messages = null)
        {
            List<string> errorMessages = new List<string>();
            BaseResponse importBookingResponse = null;

            Dictionary<string, string> processMessages = messages ?? CreateImportBookingMessages();

            try
            {
                smartpointCoreService.ShowBusy(processMessages[NonLocalizableResources.MESSAGEKEY_PROGRESS]);
                // The service call runs off the calling thread, and errorMessages is captured by
                // the lambda and filled by reference inside the factory call.
                var importBookingTask = System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    return CallImportBookingService(providerCode, vendorCode, vendorShortName, vendorLocator, ref errorMessages);
                });

                // The task's result is read only after this wait returns.
                importBookingTask.WaitWithPumping();

                // CallImportBookingService catches its own exceptions, so this branch handles only
                // a fault that escapes it; the task's exception becomes a single STATUS_KO error
                // text.
                if (importBookingTask.IsFaulted)
                {
                    importBookingResponse = new BaseResponse
                    {
                        Status = NonLocalizableResources.STATUS_KO,
                        Errors = new List<string>() { smartpointCoreService.GetExceptionMessages(importBookingTask.Exception) }
                    };
                }
                else
                {
                    importBookingResponse = importBookingTask.Result;
                    // Runs for STATUS_KO responses as well as STATUS_OK, since only a faulted task
                    // skips it.
                    bookingFileService.RefreshCurrentBookingFile();
                }

                string messageText = GetResponseMessage(importBookingResponse, vendorCode, vendorShortName, vendorLocator, processMessages);
                // The message box appears while the busy indicator is still up. HideBusy runs
                // afterwards in finally, which also clears the indicator if anything above throws.
                smartpointCoreService.ShowMessageBox(messageText, MessageBoxButton.OK, GetIconFromResponse(importBookingResponse));
            }
            finally
            {
                smartpointCoreService.HideBusy();
            }
            return importBookingResponse;
        }

        /// <summary>
        /// Opens the import dialog under SCREEN_ID, the same id ImportBookingViewModel uses to
        /// close it. The view model is resolved from the container, which supplies its constructor
        /// dependencies.
        /// </summary>
        public void ShowRailImportBookingDialog()
        {
            ImportBookingView view = new ImportBookingView();
            ImportBookingViewModel viewModel = PnrAssistContainer.Instance.Resolve<ImportBookingViewModel>();
            view.DataContext = viewModel;
            ISmartDialogWindow newWindow = smartpointCoreService.CreateNewSmartDialogWindow(NonLocalizableResources.SCREEN_ID);
            newWindow.Content = view;
            newWindow.Title = APIContentImport.Properties.Resources.APP_TITLE;
            newWindow.Show();            
        }

        /// <summary>
        /// Builds the request, calls SERVICE_IMPORTBOOKING with the license key and derives Status:
        /// STATUS_KO when the response lists any error, STATUS_OK otherwise. A null response
        /// becomes STATUS_KO carrying whatever errorMessages the factory added. Any exception
        /// becomes STATUS_KO with its message text, so the caller always gets a non-null response.
        /// </summary>
        private BaseResponse CallImportBookingService(string providerCode, string vendorCode, string vendorShortName, string vendorLocator, ref List<string> errorMessages)
        {
            BaseResponse response = null;
            try
            {
                var request = GetImportBookingRequest(providerCode, vendorCode, vendorShortName, vendorLocator);

                string licenseKey = AuthorizationHelper.Instance.GetLicenseKey();
                response = importBookingFactory.GetDataFromService<BaseResponse>(licenseKey, request, NonLocalizableResources.SERVICE_IMPORTBOOKING, ref errorMessages);
                if (response != null)
                {
                    response.Status = response.Errors != null && response.Errors.Any() ? NonLocalizableResources.STATUS_KO : NonLocalizableResources.STATUS_OK;
                }
                else
                {
                    response = new BaseResponse
                    {
                        Status = NonLocalizableResources.STATUS_KO,
                        Errors = errorMessages
                    };
                }
            }
            catch (Exception ex)
            {
                response = new BaseResponse
                {
                    Status = NonLocalizableResources.STATUS_KO,
                    Errors = new List<string>() { smartpointCoreService.GetExceptionMessages(ex) }
                };
            }

            return response;
        }

        /// <summary>
        /// Builds a request for one booking. The vendor locator is the only confirmation number,
        /// and there is exactly one provider holding exactly one vendor, with providerCode used as
        /// both provider code and supplier code.
        /// </summary>
        private RequestBookingDomainModel GetImportBookingRequest(string providerCode, string vendorCode, string vendorShortName, string vendorLocator)
        {
            RequestBookingDomainModel request = new RequestBookingDomainModel()
            {
                ConfirmationNumber = new List<string>() { vendorLocator }
            };

            Provider provider = new Provider() { Code = providerCode };
            // The vendor code is mapped by GetRealVendorCode, so BS or NS is sent as BN.
            Vendor vendor = new Vendor() { SupplierCode = providerCode, VendorCode = GetRealVendorCode(vendorCode), VendorShortName = vendorShortName };
            provider.Vendors = new List<Vendor>() { vendor };
            request.Providers = new List<Provider>() { provider };

            // Tokens are refreshed from the current factory just before they are copied onto the
            // request.
            TokenInformation tokenInfo = GetTokenInformation();
            request.SecurityContextToken = tokenInfo.SecurityToken;
            request.SessionToken = tokenInfo.SessionToken;

            // The configured Language setting wins; otherwise the part of the thread culture
            // before the dash is used, e.g. en-GB becomes en. CultureInfo then normalises the
            // name. An unknown name makes that constructor throw, and CallImportBookingService
            // turns the exception into STATUS_KO.
            string lang = string.IsNullOrEmpty(Settings.Default.Language) ? Thread.CurrentThread.CurrentCulture.Name.Split('-').First() : Settings.Default.Language;
            request.LanguageID = new CultureInfo(lang).TextInfo.CultureName;

            request.SkipMIRIssue = true;

            return request;
        }

        /// <summary>
        /// Returns the tokens held by the shared TokenInfo instance, refreshing them first when a
        /// current factory exists; with no factory, the values already stored there are returned
        /// unchanged.
        /// </summary>
        private TokenInformation GetTokenInformation()
        {
            //#Set the token/session values
            var factory = travelDataService.CurrentFactory;

            if (factory != null)
            {
                shoppingHelperWrapper.RefreshTokenInfo(factory);
            }

            return new TokenInformation(TokenInfo.Instance.SecurityContextToken, TokenInfo.Instance.SessionToken);
        }

        /// <summary>
        /// Chooses the message box text by outcome, with STATUS_KO (compared case-insensitively)
        /// taking precedence over warnings; the success text is the default. Errors or warnings are
        /// also sent to the notifier under NOTIFIER_IMPORTBOOKING with type ERROR or WARNING, and a
        /// plain success sends nothing.
        /// </summary>
        private string GetResponseMessage(BaseResponse response, string vendorCode, string vendorName, string vendorLocator, Dictionary<string, string> processMessages)
        {
            // A caller-supplied dictionary missing any of the four keys is replaced wholesale by
            // the defaults.
            if (!ValidateProcessMessages(processMessages))
            {
                processMessages = CreateImportBookingMessages();
            }

            string messageText = processMessages[NonLocalizableResources.MESSAGEKEY_SUCCESSFUL];
            List<string> messages = null;
            string messageType = MessageType.INFORMATION.ToString().ToUpper();

            if (response.Status.Equals(NonLocalizableResources.STATUS_KO, StringComparison.InvariantCultureIgnoreCase))
            {
                messageText = processMessages[NonLocalizableResources.MESSAGEKEY_UNSUCCESSFUL];
                messageType = MessageType.ERROR.ToString().ToUpper();
                messages = response.Errors;
            }
            else if (response.Warnings.Any())
            {
                messageText = processMessages[NonLocalizableResources.MESSAGEKEY_WITHWARNINGS];
                messageType = MessageType.WARNING.ToString().ToUpper();
                messages = response.Warnings;
            }

            if (messages != null)
            {
                //Notifier
                string notifierMessage = CreateMessageForNotifier(vendorCode, vendorName, vendorLocator, messages);
                smartpointCoreService.SendToNotifier(NonLocalizableResources.NOTIFIER_IMPORTBOOKING, messageType, notifierMessage);
            }

            return messageText;
        }

        /// <summary>
        /// Uses the same precedence as GetResponseMessage: Hand (the error icon) for STATUS_KO,
        /// Exclamation (warning) when warnings exist, Asterisk (information) otherwise.
        /// </summary>
        private MessageBoxImage GetIconFromResponse(BaseResponse response)
        {
            if (response.Status.Equals(NonLocalizableResources.STATUS_KO, StringComparison.InvariantCultureIgnoreCase))
            {
                return MessageBoxImage.Hand;
            }
            else if (response.Warnings.Any())
            {
                return MessageBoxImage.Exclamation;
            }
            return MessageBoxImage.Asterisk;
        }

        /// <summary>
        /// Starts from NOTIFIER_MESSAGEFORMAT filled with vendor name, code, locator and a newline
        /// as arguments 0 to 3, then folds in each message. NOTIFIER_DETAILFORMAT receives the text
        /// so far, the message and a newline. With two messages the detail format is applied twice,
        /// each time around the previous result.
        /// </summary>
        private string CreateMessageForNotifier(string vendorCode, string vendorName, string vendorLocator, List<string> messages)
        {
            string resultMessage = string.Format(NonLocalizableResources.NOTIFIER_MESSAGEFORMAT, vendorName, vendorCode, vendorLocator, Environment.NewLine);
            messages.ForEach(errorMessage =>
            {
                resultMessage = string.Format(NonLocalizableResources.NOTIFIER_DETAILFORMAT, resultMessage, errorMessage, Environment.NewLine);
            });
            return resultMessage;
        }

        /// <summary>
        /// Default localised texts for the four keys that ImportBooking and GetResponseMessage
        /// read.
        /// </summary>
        private Dictionary<string, string> CreateImportBookingMessages()
        {
            return new Dictionary<string, string>()
            {
                { NonLocalizableResources.MESSAGEKEY_PROGRESS, APIContentImport.Properties.Resources.IMPORTBOOKING_INPROGRESS },
                { NonLocalizableResources.MESSAGEKEY_SUCCESSFUL, APIContentImport.Properties.Resources.IMPORTBOOKING_SUCCESSFUL },
                { NonLocalizableResources.MESSAGEKEY_UNSUCCESSFUL, APIContentImport.Properties.Resources.IMPORTBOOKING_UNSUCCESSFUL },
                { NonLocalizableResources.MESSAGEKEY_WITHWARNINGS, APIContentImport.Properties.Resources.IMPORTBOOKING_WITHWARNINGS }
            };
        }

        private bool ValidateProcessMessages(Dictionary<string, string> processMessages)
        {
            return processMessages.ContainsKey(NonLocalizableResources.MESSAGEKEY_PROGRESS) &&
                processMessages.ContainsKey(NonLocalizableResources.MESSAGEKEY_SUCCESSFUL) &&
                processMessages.ContainsKey(NonLocalizableResources.MESSAGEKEY_UNSUCCESSFUL) &&
                processMessages.ContainsKey(NonLocalizableResources.MESSAGEKEY_WITHWARNINGS);
        }

        /// <summary>
        /// Maps BS and NS, in any letter case, to BN, and passes every other code through; e.g. ns
        /// gives BN and XY stays XY.
        /// </summary>
        private string GetRealVendorCode(string vendorCode)
        {
            string defaultVendorCode = "BN";
            string[] specialVendorsCodes = new string[] { "BS", "NS" };

            if (specialVendorsCodes.Any((v) => { return v.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase); }))
            {
                return defaultVendorCode;
            }
            return vendorCode;
        }
    }
}
