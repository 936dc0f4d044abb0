/*
 * Runs a rail cancel, refund or void for a booking from inside Smartpoint. It first runs host
 * entries until the booking's header line matches PnrHeaderPattern. Then it builds a token array
 * with the session tokens and the cancel reason, asks the booking service for a quote, and shows
 * it in a Yes/No dialog. On Yes it sends the matching final action and reports the outcome. The
 * quote response and the final response both go through ParseRefundQuoteResponse into a
 * CancelRefundResult, which the message builders read. The request relies on TokenInfo.Instance
 * tokens that CreateTokenAry refreshes, so the token array must be built before the quote is
 * requested.
 */
namespace Fenvato.Smartpoint.Plugins.APIRailCancel.Services
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Xml.Linq;
    using Interfaces;
    using Models;
    using Properties;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Common;
    using Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Request;
    using Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Request.Booking;
    using Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Response;
    using Fenvato.SmartpointPro.Framework.Interfaces;
    using Fenvato.TravelData;
    using Fenvato.TravelData.ContentBroker.Enums;
    using Fenvato.TravelData.ContentBroker.Factory;
    using Fenvato.TravelData.ContentBroker.Helpers;
    using Fenvato.TravelData.ContentBroker.Models;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.SharedServices;
    using Provider = Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Request.Provider;

    /// <inheritdoc />
    public class RefundService : IRefundService
    {
        /// <summary>
        /// PNR Header pattern
        /// </summary>
        private const string PnrHeaderPattern = @"\w{6}.{4}\w{5}\s.*AG.*\d{2}\w{3}";

        /// <summary>
        /// Property to save instance of ISmartpointCoreService
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;

        /// <summary>
        /// Property to save instance of IBookingFileService
        /// </summary>
        private IBookingFileService bookingFileService;

        /// <summary>
        /// Initializes a new instance of the <see cref="RefundService" /> class.
        /// </summary>
        /// <param name="smartpointCoreService">The instance of smartpoint core service.</param>
        /// <param name="bookingFileService">The instance of booking file service.</param>
        public RefundService(ISmartpointCoreService smartpointCoreService, IBookingFileService bookingFileService)
        {
            // The core service supplies the host connection, the busy indicator, the dialogs and
            // the notifier. The booking file service is used only to refresh the booking file
            // after a confirmed action.
            this.smartpointCoreService = smartpointCoreService;
            this.bookingFileService = bookingFileService;
        }

        /// <inheritdoc />
        public void RefundQuote(RefundParameters refundParameters)
        {
            try
            {
                // The busy indicator stays up through every dialog shown below, including the
                // confirmation. The finally block hides it on every path, also when an exception
                // propagates.
                this.smartpointCoreService.ShowBusy(Resources.PROCESSING_MESSAGE);

                // The && short-circuits, so End and Retrieve runs only when a booking reference is
                // present. A missing reference and a declined retry both lead to the same no-fares
                // message in the else branch.
                if (!string.IsNullOrWhiteSpace(refundParameters.BookingReference) && this.DoEndAndRetrieveAndRetry())
                {
                    string refundResultMessage = string.Empty;
                    // A blank or whitespace AgentId is replaced by the default agent id resource,
                    // so the request always carries an agent id.
                    refundParameters.AgentId = !string.IsNullOrWhiteSpace(refundParameters.AgentId) ? refundParameters.AgentId : NonLocalizableResources.AGENTID;
                    Dictionary<string, string> tokenAryValues = new Dictionary<string, string> { { "CancelReason", refundParameters.CancelReason } };
                    // Building the token array also refreshes TokenInfo.Instance. GetRefundRequest
                    // later reads those session tokens, so this call must come before
                    // PerformRefundQuote.
                    refundParameters.TokenAry = this.CreateTokenAry(tokenAryValues);
                    CancelRefundResult refundQuoteResult = this.PerformRefundQuote(refundParameters);

                    // The quote can be null when the service returns no response. That case goes
                    // to the failed branch, and GetRefundQuoteFailedDialogMessage turns it into a
                    // server-unreachable message.
                    if (refundQuoteResult != null && refundQuoteResult.Succeeded)
                    {
                        this.ShowConfirmRefundDialog(refundQuoteResult, refundParameters);
                    }
                    else
                    {
                        refundResultMessage = this.GetRefundQuoteFailedDialogMessage(refundQuoteResult);
                        this.smartpointCoreService.ShowMessageBox(refundResultMessage, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    this.smartpointCoreService.ShowMessageBox(Resources.NHC_NO_FARES_TO_REFUND, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.smartpointCoreService.HideBusy();
            }
        }

        /// <summary>
        /// Shows the quote as a Yes/No question. Only a Yes answer sends the final action, shows
        /// its outcome and refreshes the booking file, so a No answer changes nothing.
        /// </summary>
        private void ShowConfirmRefundDialog(CancelRefundResult cancelRefundQuoteResult, RefundParameters refundParameters)
        {
            string refundResultMessage = this.GetRefundQuoteSuccessDialogMessage(cancelRefundQuoteResult, refundParameters);

            // Show a Yes/No dialog
            if (this.smartpointCoreService.ShowMessageBox(refundResultMessage, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The flag is taken from the quote, not from the final result. The success message
                // then chooses its wording with or without an amount based on whether the quote
                // returned any specified amount.
                bool refundAmountReceived = cancelRefundQuoteResult.RefundAmountReceived;

                // The API refund/cancel/void commands await for the cancel/void result
                CancelRefundResult cancelRefundResult = this.PerformRefund(cancelRefundQuoteResult, refundParameters);
                // Asterisk is the icon for a clean success. It is raised to Warning when the
                // success result still carries errors or warnings, and set to Error on failure.
                MessageBoxImage messageBoxImage = MessageBoxImage.Asterisk;
                if (this.CancelRefundIsSuccessful(cancelRefundResult))
                {
                    refundResultMessage = this.GetRefundSuccessDialogMessage(cancelRefundResult, refundParameters, refundAmountReceived);

                    // A result can count as successful by its status while still carrying errors
                    // or warnings. Those are shown in the message, with the icon raised to
                    // Warning.
                    if (cancelRefundResult.ErrorMessagesList.Any() || cancelRefundResult.WarningMessageList.Any())
                    {
                        messageBoxImage = MessageBoxImage.Warning;
                    }
                }
                else
                {
                    refundResultMessage = this.GetRefundFailedDialogMessage(cancelRefundResult);
                    messageBoxImage = MessageBoxImage.Error;
                }

                this.smartpointCoreService.ShowMessageBox(refundResultMessage, MessageBoxButton.OK, messageBoxImage);
                // The booking file is refreshed after success and after failure alike, so the view
                // reflects whatever the host now holds.
                this.bookingFileService.RefreshCurrentBookingFile();
            }
        }

        #region End and Retrieve private methods

        /// <summary>
        /// Success means a non-null result whose Status is neither the error status nor the failed
        /// status, compared case-insensitively. A null result or a null Status counts as a failure.
        /// </summary>
        private bool CancelRefundIsSuccessful(CancelRefundResult cancelRefundResult)
        {
            return cancelRefundResult?.Status != null &&
                   !cancelRefundResult.Status.Equals(NonLocalizableResources.RESULT_STATUS_ERROR, StringComparison.InvariantCultureIgnoreCase) &&
                   !cancelRefundResult.Status.Equals(NonLocalizableResources.RESULT_STATUS_FAILED, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// This method cleans the booking by doing an End and a Retrieve, retrying for as long as the user asks to when it is not successful.
        /// </summary>
        /// <returns>True if everything is OK, false if the user chooses not to retry and the refund process cannot proceed.</returns>
        private bool DoEndAndRetrieveAndRetry()
        {
            // result starts true and is set to false only when the user declines a retry, which
            // also ends the loop. A later successful attempt therefore still returns true.
            bool retryEndAndRetrieve = false, result = true;
            do
            {
                // Each pass runs the full End and Retrieve check again, including the notifier
                // message when it fails.
                if (!this.PerformEndAndRetrieve())
                {
                    // Ask if user wants to retry or ignore and Retrieve before continue
                    retryEndAndRetrieve = this.smartpointCoreService.ShowMessageBox(Resources.RETRY_IGNORE_AND_RETRIEVE, MessageBoxButton.YesNo) == MessageBoxResult.Yes;

                    if (retryEndAndRetrieve)
                    {
                        // On Yes the IR entry is sent before the next pass. Its response is
                        // discarded; only the next End and Retrieve check decides the outcome.
                        _ = this.smartpointCoreService.CurrentConnection.SendEntry("IR");
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    retryEndAndRetrieve = false;
                }
            }
            while (retryEndAndRetrieve);

            return result;
        }

        /// <summary>
        /// This method performs an End and Retrieve and checks if everything is OK.
        /// </summary>
        /// <returns>True if everything is OK. False otherwise.</returns>
        private bool PerformEndAndRetrieve()
        {
            // The response to R.SMARTPOINT is ignored. The check that follows sends ER and looks
            // for the header line.
            _ = this.smartpointCoreService.CurrentConnection.SendEntry("R.SMARTPOINT");
            bool isEndAndRetrieveSuccess = this.IsSucessEndAndRetrieve();

            if (!isEndAndRetrieveSuccess)
            {
                // When the first ER response has no header line, ER is sent once more, so a single
                // call can send ER up to twice.
                ReadOnlyCollection<string> hostResponse = this.smartpointCoreService.CurrentConnection.SendEntry("ER");
                isEndAndRetrieveSuccess = this.IsSuccessEndAndRetrieveResponse(hostResponse);

                if (!isEndAndRetrieveSuccess)
                {
                    // For the notifier, each response line is trimmed and stripped of '>'
                    // characters, then the lines are joined with the platform newline.
                    string beautifyHostResponse = string.Join(Environment.NewLine, hostResponse.Select(h => h.Trim().Replace(">", string.Empty)));
                    string notifierMessage = string.Format(Resources.ERROR_38_COMMON_ER, beautifyHostResponse);
                    this.smartpointCoreService.SendToNotifier(Assembly.GetExecutingAssembly().GetName().Name, "ERROR", notifierMessage);
                }
            }

            return isEndAndRetrieveSuccess;
        }

        /// <summary>
        ///  Method to query if the host response has the ER succeed response.
        /// </summary>
        /// <param name="hostResponse">Host response command.</param>
        /// <returns>True if the PNR response include the ER response, False otherwise.</returns>
        private bool IsSuccessEndAndRetrieveResponse(ReadOnlyCollection<string> hostResponse)
        {
            // Passes if any response line matches PnrHeaderPattern: six word characters, any four
            // characters, five word characters and a whitespace, then "AG" somewhere later,
            // followed later by two digits and three word characters. An empty response never
            // passes.
            return hostResponse.Any(h => Regex.IsMatch(h, PnrHeaderPattern));
        }

        /// <summary>
        ///  Methods to query the host if the PNR has a correct ER.
        /// </summary>
        /// <returns>True if the PNR has an ER correct, False otherwise.</returns>
        private bool IsSucessEndAndRetrieve()
        {
            ReadOnlyCollection<string> hostResponse = this.smartpointCoreService.CurrentConnection.SendEntry("ER");
            return this.IsSuccessEndAndRetrieveResponse(hostResponse);
        }
        #endregion

        #region Token Ary
        private string GetActivationToken()
        {
            return TenantHelper.Instance.RetrieveNonHostContentRailActivationToken();
        }

        /// <summary>
        /// Function to create the TokenAry Element.
        /// </summary>
        /// <param name="tokenAryValues">Values to add to TokennAry Element parametrized as Key (tagName) - Value(value).</param>
        /// <returns>TokenAry XML Element.</returns>
        private XElement CreateTokenAry(Dictionary<string, string> tokenAryValues)
        {
            // The session tokens are set before the caller's values. Because SetElementValue
            // replaces a child with the same name, a caller key equal to a token name would
            // overwrite that token.
            XElement tokenAry = new XElement("TokenAry");
            this.SetSessionTokensToTokenAry(tokenAry);

            if (tokenAryValues != null && tokenAryValues.Any())
            {
                foreach (KeyValuePair<string, string> tokenAryItem in tokenAryValues)
                {
                    // SetElementValue removes the child when the value is null, so a null
                    // CancelReason leaves no CancelReason element in the array.
                    tokenAry.SetElementValue(tokenAryItem.Key, tokenAryItem.Value);
                }
            }

            return tokenAry;
        }

        /// <summary>
        /// Sets the ContextSharingSessionId and the ContextSharingToken values to the TokenAry object.
        /// </summary>
        /// <param name="tokenAry">The TokenAry element.</param>
        private void SetSessionTokensToTokenAry(XElement tokenAry)
        {
            // Refreshes the shared token singleton from the current connection's factory before
            // the two tokens are copied into the array.
            ShoppingHelper.RefreshTokenInfo(smartpointCoreService.CurrentConnection.CommunicationFactory as GalileoFactory, true);

            tokenAry.SetElementValue("ContextSharingSessionId", TokenInfo.Instance.SessionToken);
            tokenAry.SetElementValue("ContextSharingToken", TokenInfo.Instance.SecurityContextToken);
        }
        #endregion

        /// <summary>
        /// Shared by the quote and the final action, which differ only in the service method name.
        /// The request is POSTed to the Booking resource, and the typed response is parsed by
        /// ParseRefundQuoteResponse in both cases.
        /// </summary>
        private CancelRefundResult PerformRefundAction(RefundParameters refundParameters, string refundMethod)
        {
            this.GetActivationToken();

            CancelResponse response;
            List<string> errorMessagesList = new List<string>();
            RefundFactory refundFactory = new ();
            string licenseKey = AuthorizationHelper.Instance.GetLicenseKey();

            RequestCancelDomainModel request = this.GetRefundRequest(refundParameters);
            // The license key and the request are built just before the call, and the request
            // takes its tokens from TokenInfo.Instance as last refreshed.
            response = refundFactory.GetDataFromService<CancelResponse>(licenseKey, request, "Booking", ref errorMessagesList, refundMethod, HttpVerb.POST);

            return this.ParseRefundQuoteResponse(response);
        }

        private CancelRefundResult GetRefundQuoteResult(RefundParameters refundParameters)
        {
            // Throws when CancelReason is not cancel, refund or void. That exception is not a
            // FaultException, so PerformRefundQuote does not catch it.
            string refundMethod = this.GetServiceQuoteRefundMethod(refundParameters.CancelReason);
            return this.PerformRefundAction(refundParameters, refundMethod);
        }

        private CancelRefundResult GetRefundResult(CancelRefundResult cancelRefundQuoteResult, RefundParameters refundParameters)
        {
            // The final action uses the non-quote method that matches the same cancel reason as
            // the quote.
            string refundMethod = this.GetServiceRefundMethod(refundParameters.CancelReason);
            return this.PerformRefundAction(refundParameters, refundMethod);
        }

        /// <summary>
        /// Turns non-authentication service faults into a failed result instead of an exception, so
        /// RefundQuote can show them in its warning dialog.
        /// </summary>
        private CancelRefundResult PerformRefundQuote(RefundParameters refundParameters)
        {
            CancelRefundResult refundQuoteResult = null;

            try
            {
                refundQuoteResult = this.GetRefundQuoteResult(refundParameters);
            }
            catch (FaultException ex)
            {
                // Retry once on an authentication fault; if it fails again the exception is thrown
                // Any other fault is a failed result that carries its message.
                if (ex.Message.Contains(NonLocalizableResources.EXCEPTION_AUTH_TEXT))
                {
                    // This second attempt sits outside the try, so if it throws, the exception
                    // leaves this method and reaches RefundQuote's finally block.
                    refundQuoteResult = this.GetRefundQuoteResult(refundParameters);
                }
                else
                {
                    // The fault message becomes the only error in the failed result and later
                    // appears in the failed-quote dialog.
                    refundQuoteResult = new CancelRefundResult { Status = NonLocalizableResources.RESULT_STATUS_FAILED, ErrorMessagesList = { ex.Message } };
                }
            }

            return refundQuoteResult;
        }

        /// <summary>
        /// Follows the same fault handling as PerformRefundQuote. An authentication fault gets one
        /// retry, and any other fault becomes a failed result that CancelRefundIsSuccessful
        /// rejects.
        /// </summary>
        private CancelRefundResult PerformRefund(CancelRefundResult cancelRefundQuoteResult, RefundParameters refundParameters)
        {
            CancelRefundResult refundResult = null;

            try
            {
                refundResult = this.GetRefundResult(cancelRefundQuoteResult, refundParameters);
            }
            catch (FaultException ex)
            {
                // Retry once on an authentication fault; if it fails again the exception is thrown
                // Any other fault is a failed result that carries its message.
                if (ex.Message.Contains(NonLocalizableResources.EXCEPTION_AUTH_TEXT))
                {
                    refundResult = this.GetRefundResult(cancelRefundQuoteResult, refundParameters);
                }
                else
                {
                    refundResult = new CancelRefundResult { Status = NonLocalizableResources.RESULT_STATUS_FAILED, ErrorMessagesList = { ex.Message } };
                }
            }

            return refundResult;
        }

        private string GetServiceQuoteRefundMethod(string cancelReason)
        {
            string verb = string.Empty;

            // The match is case-insensitive, so "Refund" and "REFUND" both select the pending
            // quote method. A null reason throws NullReferenceException from ToLowerInvariant.
            switch (cancelReason.ToLowerInvariant())
            {
                case "cancel":
                    verb = NonLocalizableResources.SERVICE_QUOTECANCEL_METHOD;
                    break;
                case "refund":
                    verb = NonLocalizableResources.SERVICE_QUOTEPENDING_METHOD;
                    break;
                case "void":
                    verb = NonLocalizableResources.SERVICE_QUOTEVOID_METHOD;
                    break;
                default:
                    break;
            }

            // Any reason other than cancel, refund or void leaves verb empty, and a plain
            // Exception with the wrong-method text is thrown.
            if (string.IsNullOrEmpty(verb))
            {
                throw new Exception(NonLocalizableResources.WRONG_REFUND_METHOD);
            }

            return verb;
        }

        private string GetServiceRefundMethod(string cancelReason)
        {
            string verb = string.Empty;

            // Mirrors GetServiceQuoteRefundMethod with the final-action constants. Here "refund"
            // maps to the pending method.
            switch (cancelReason.ToLowerInvariant())
            {
                case "cancel":
                    verb = NonLocalizableResources.SERVICE_CANCEL_METHOD;
                    break;
                case "refund":
                    verb = NonLocalizableResources.SERVICE_PENDING_METHOD;
                    break;
                case "void":
                    verb = NonLocalizableResources.SERVICE_VOID_METHOD;
                    break;
                default:
                    break;
            }

            if (string.IsNullOrEmpty(verb))
            {
                throw new Exception(NonLocalizableResources.WRONG_REFUND_METHOD);
            }

            return verb;
        }

        private RequestCancelDomainModel GetRefundRequest(RefundParameters refundParameters)
        {
            // LanguageID is the culture name from GetCultureInfo. Both tokens come from
            // TokenInfo.Instance, and the provider list holds one provider with one vendor.
            RequestCancelDomainModel request = new ()
                                                   {
                                                       ReferenceNumber = refundParameters.BookingReference,
                                                       LanguageID = this.GetCultureInfo().TextInfo.CultureName,
                                                       SessionToken = TokenInfo.Instance.SessionToken,
                                                       SecurityContextToken = TokenInfo.Instance.SecurityContextToken,
                                                       Providers = this.GetProviders(refundParameters.Provider, refundParameters.Vendor),
                                                   };

            return request;
        }

        private List<Provider> GetProviders(string providerCode, string vendorCode, string vendorShortName = null)
        {
            // The provider code is used twice: as the provider's Code and as its only vendor's
            // SupplierCode. vendorShortName stays null unless a caller passes one.
            Provider provider = new ()
                                    {
                                        Code = providerCode,
                                    };

            Vendor vendor = new ()
                                {
                                    SupplierCode = providerCode,
                                    VendorCode = vendorCode,
                                    VendorShortName = vendorShortName,
                                };

            provider.Vendors = new List<Vendor> { vendor };

            return new List<Provider>
                       {
                           provider,
                       };
        }

        private CultureInfo GetCultureInfo()
        {
            // The configured Language setting is used when it is not empty; otherwise the
            // installed UI culture's name is used. An unknown name makes the CultureInfo
            // constructor throw CultureNotFoundException.
            return new CultureInfo(string.IsNullOrEmpty(Fenvato.Smartpoint.Properties.Settings.Default?.Language) ? CultureInfo.InstalledUICulture.Name : Fenvato.Smartpoint.Properties.Settings.Default.Language);
        }

        private bool RefundResponseIsCorrect(CancelResponse response)
        {
            // A response is usable only if it is non-null, has no errors, and contains at least
            // one fare and at least one cancel rule. Otherwise the amount fields are left at their
            // defaults.
            return response != null && !(response.Errors != null && response.Errors.Any()) && response.Fares is { } && response.Fares.Any() && response.CancelInfo?.CancelRules != null && response.CancelInfo.CancelRules.Any();
        }

        private CancelRefundResult ParseRefundQuoteResponse(CancelResponse response)
        {
            CancelRefundResult cancelRefundResultModel = null;

            // A null response yields a null result, which callers treat as a failure.
            if (response != null)
            {
                cancelRefundResultModel = new ();
                // When the content check fails, the model still gets the response's errors,
                // warnings and status below, but no amounts.
                if (this.RefundResponseIsCorrect(response))
                {
                    // Currency comes from the first cancel rule with a non-empty currency code.
                    // First throws InvalidOperationException if no rule has one.
                    string currencyCode = response.CancelInfo.CancelRules.First(c => !string.IsNullOrEmpty(c.CurrencyCode)).CurrencyCode;
                    // The decimal places of the first cancel rule scale every rule amount, so all
                    // rules are treated as using that same scale.
                    int decimalPlaces = response.CancelInfo.CancelRules.First().DecimalPlaces;
                    IEnumerable<Fare> refundFares = response.Fares.Where(f => f.Description.Equals("Refund", StringComparison.InvariantCultureIgnoreCase));
                    IEnumerable<Fare> penaltyFares = response.Fares.Where(f => f.Description.Equals("Refund Fee", StringComparison.InvariantCultureIgnoreCase));
                    // Fares are grouped by description, compared case-insensitively. "Refund"
                    // fares are summed into ForfeitAmount and "Refund Fee" fares into RefundFee.
                    double forfeitAmount = refundFares.Sum(f => f.Price.Total.Amount);
                    double refundFeeAmount = penaltyFares.Sum(f => f.Price.Total.Amount);
                    // Sums Amount over the rules with AmountSpecified, divides by 10 to the power
                    // of decimalPlaces, and rounds. Example: amounts 1250 and 300 with 2 decimal
                    // places give 1550 / 100 = 15.50.
                    double refundQuoteAmount = Math.Round((double)response.CancelInfo.CancelRules.Where(c => c.AmountSpecified).Sum(c => c.Amount) / Math.Pow(10, decimalPlaces), decimalPlaces);

                    // Comments are joined with ". ", so two comments "A" and "B" become "A. B".
                    cancelRefundResultModel.RefundText = response.HasComments ? string.Join(". ", response.Comments) : string.Empty;
                    cancelRefundResultModel.ForfeitAmount = forfeitAmount;
                    cancelRefundResultModel.ForfeitAmountCurrency = currencyCode;
                    // True when at least one rule specifies an amount. This flag selects the
                    // dialog wording with or without an amount.
                    cancelRefundResultModel.RefundAmountReceived = response.CancelInfo.CancelRules.Any(x => x.AmountSpecified);
                    cancelRefundResultModel.RefundAmount = refundQuoteAmount;
                    cancelRefundResultModel.RefundAmountCurrency = currencyCode;
                    cancelRefundResultModel.RefundFee = refundFeeAmount;
                    cancelRefundResultModel.RefundFeeCurrency = currencyCode;
                    // The retained amount equals the refund fee total in the same currency.
                    cancelRefundResultModel.RetainAmount = cancelRefundResultModel.RefundFee;
                    cancelRefundResultModel.RetainAmountCurrency = cancelRefundResultModel.RefundFeeCurrency;
                    cancelRefundResultModel.FeeInfoCollection = new List<PenaltyFee>();
                    foreach (Fare fare in penaltyFares)
                    {
                        CompoundPrice price = fare.Price;
                        // Takes the first price component that has a passenger reference list. Its
                        // first reference becomes the fee Code and its currency becomes the fee
                        // Currency; either stays null when no such component exists.
                        PriceComponent priceComponent = price?.Components?.FirstOrDefault(c => c.PassengerRPHList != null);

                        // One PenaltyFee is added per "Refund Fee" fare. A missing price or total
                        // gives an amount of 0.
                        cancelRefundResultModel.FeeInfoCollection.Add(
                            new PenaltyFee()
                                {
                                    Amount = fare.Price?.Total?.Amount ?? 0,
                                    Code = priceComponent?.PassengerRPHList?.FirstOrDefault(),
                                    Currency = priceComponent?.Currency,
                                });
                    }

                    cancelRefundResultModel.RefundDate = string.Empty;
                    cancelRefundResultModel.RefundTime = string.Empty;
                }

                // Null error or warning lists from the response add nothing.
                cancelRefundResultModel.ErrorMessagesList.AddRange(response.Errors ?? Enumerable.Empty<string>());
                cancelRefundResultModel.WarningMessageList.AddRange(response.Warnings ?? Enumerable.Empty<string>());
                // The status is failed when any error was collected or the response status is
                // empty. Otherwise the service's status is kept, and CancelRefundIsSuccessful
                // later compares it.
                cancelRefundResultModel.Status = cancelRefundResultModel.ErrorMessagesList.Any() || string.IsNullOrEmpty(response.Status) ? NonLocalizableResources.RESULT_STATUS_FAILED : response.Status;
            }

            return cancelRefundResultModel;
        }

        /// <summary>
        /// Builds the confirmation text in this order: a header, the rail segments, the amount
        /// lines and the filtered warnings.
        /// </summary>
        private string GetRefundQuoteSuccessDialogMessage(CancelRefundResult cancelRefundResult, RefundParameters refundParameters)
        {
            StringBuilder message = new ();
            // The fee-based header is used only when the penalty fees sum to more than zero. No
            // fees, or fees summing to zero, select the void confirmation text.
            if (cancelRefundResult.FeeInfoCollection != null && cancelRefundResult.FeeInfoCollection.Any() && cancelRefundResult.FeeInfoCollection.Sum(x => x.Amount) > 0)
            {
                message.AppendLine(Resources.NHC_REFUND_CONFIRMATION_MESSAGE).AppendLine();
            }
            else
            {
                message.AppendLine(Resources.NHC_REFUND_CONFIRMATION_VOID_MESSAGE).AppendLine();
            }

            IEnumerable<OtherSegment> segments = RailHelper.Instance.GetTurSegments(refundParameters.BookingFile, refundParameters.BookingReference).OfType<OtherSegment>();

            // If there are pending segments, show only these segments, else show all segments of this rail booking.
            IEnumerable<OtherSegment> pendingSegments = segments.Where(s => s.Description.ToUpperInvariant().EndsWith(NonLocalizableResources.PENDING_SEGMENT_SUFFIX));
            // Pending segments are matched by comparing the upper-cased description against the
            // pending suffix.
            IEnumerable<OtherSegment> segmentsToShow = pendingSegments.Any() ? pendingSegments : segments;

            // Segments are separated by "\n". An empty segment list adds nothing before the
            // AppendLine.
            _ = message.Append(string.Join("\n", segmentsToShow.Select(segment => segment.ToRailString(refundParameters.BookingFile))));
            _ = message.AppendLine();

            if (cancelRefundResult.RefundAmountReceived)
            {
                // Amounts are formatted with "0.00", so 15.5 appears as "15.50".
                message.AppendLine(string.Format(Resources.NHC_CANCEL_REFUND_AMOUNT, cancelRefundResult.RefundAmount.ToString("0.00"), cancelRefundResult.RefundAmountCurrency));

                if (cancelRefundResult.FeeInfoCollection != null && cancelRefundResult.FeeInfoCollection.Any() && cancelRefundResult.FeeInfoCollection.Sum(x => x.Amount) > 0)
                {
                    // The fee total is printed in the currency of the first fee. A mix of
                    // currencies across fees is not shown separately.
                    message.AppendLine(string.Format(Resources.NHC_CANCEL_PENALTY_FEES, cancelRefundResult.FeeInfoCollection.Sum(x => x.Amount).ToString("0.00"), cancelRefundResult.FeeInfoCollection.FirstOrDefault().Currency));
                }
            }

            if (cancelRefundResult.WarningMessageList.Any())
            {
                message.AppendLine();
                // Warnings containing the language-no-request text are dropped, matched
                // case-insensitively. The rest become capitalized bullet lines.
                IEnumerable<string> messages = cancelRefundResult.WarningMessageList
                                                                .Where(warning => warning.IndexOf(NonLocalizableResources.ERROR_LANGUAGE_NO_REQUEST, StringComparison.OrdinalIgnoreCase) < 0);
                _ = message.Append(this.GetJoinedTextFromTextList(messages, capitalized: true));
            }

            return message.ToString();
        }

        private string GetRefundQuoteFailedDialogMessage(CancelRefundResult cancelRefundResult)
        {
            StringBuilder message = new ();
            message.AppendLine(Resources.NHC_CANCEL_RESULT_MESSAGE_QUOTEREFUND_FAILED);
            message.AppendLine();

            // A null result fails both null checks and falls to the server-unreachable text.
            if (cancelRefundResult?.ErrorMessagesList != null || cancelRefundResult?.WarningMessageList != null)
            {
                // Provider-error text is removed from each error and distributor-error text from
                // each warning, then the lines are trimmed. A line break separates the two groups
                // only when both have entries.
                _ = message.Append(string.Join("\n", cancelRefundResult.ErrorMessagesList.Select(errorMessage => errorMessage.Replace(NonLocalizableResources.PROVIDER_ERROR, string.Empty).Trim())));
                if (cancelRefundResult.ErrorMessagesList.Any() && cancelRefundResult.WarningMessageList.Any())
                {
                    _ = message.AppendLine();
                }

                _ = message.Append(string.Join("\n", cancelRefundResult.WarningMessageList.Select(warningMessage => warningMessage.Replace(NonLocalizableResources.DISTRIBUTOR_ERROR, string.Empty).Trim())));
            }
            else
            {
                _ = message.Append(string.Join("\n", new[] { Resources.SERVER_UNREACHABLE }));
            }

            return message.ToString();
        }

        /// <summary>
        /// Assembles the success text in this order: a header, the amount and card line, vendor
        /// remarks, filtered warnings, then errors as bullet lists.
        /// </summary>
        private string GetRefundSuccessDialogMessage(CancelRefundResult cancelRefundResult, RefundParameters refundParameters, bool haveAmount)
        {
            StringBuilder message = new ();

            IEnumerable<OtherSegment> segments = RailHelper.Instance.GetTurSegments(refundParameters.BookingFile, refundParameters.BookingReference).OfType<OtherSegment>();
            // The header depends on the final status and on how many rail segments the booking
            // file holds for this reference.
            message.AppendLine(this.GetRefundSuccesHeaderForRail(segments, cancelRefundResult.Status));
            message.AppendLine();

            // haveAmount is the flag taken from the quote in ShowConfirmRefundDialog, not from
            // this result.
            message.Append(this.GetRefundQuantitiesMessage(cancelRefundResult, haveAmount));

            // Vendor Remarks without line breaks at the end.
            message.Append(this.GetJoinedTextFromTextList(cancelRefundResult.VendorRemarksList));
            message.AppendLine();

            if (cancelRefundResult.WarningMessageList.Any())
            {
                IEnumerable<string> warningsWithoutFirstNotification = cancelRefundResult.WarningMessageList
                                                                                         .Where(warning => warning.IndexOf(NonLocalizableResources.ERROR_LANGUAGE_NO_REQUEST, StringComparison.OrdinalIgnoreCase) < 0);
                message.Append(this.GetJoinedTextFromTextList(warningsWithoutFirstNotification, capitalized: true));
                message.AppendLine();
            }

            // Errors are added last and uncapitalized, even though the action counted as
            // successful.
            message.Append(this.GetJoinedTextFromTextList(cancelRefundResult.ErrorMessagesList));

            return message.ToString();
        }

        private string GetRefundFailedDialogMessage(CancelRefundResult cancelRefundResult)
        {
            StringBuilder message = new ();
            message.AppendLine(Resources.NHC_CANCEL_RESULT_MESSAGE_REFUND_FAILED);
            message.AppendLine();

            // The detail heading and the bullet list appear only when errors exist; otherwise only
            // the failure text is returned.
            if (cancelRefundResult?.ErrorMessagesList != null && cancelRefundResult.ErrorMessagesList.Any())
            {
                message.AppendLine(Resources.NHC_ERROR_MESSAGES_DETAIL);
                message.Append(this.GetJoinedTextFromTextList(cancelRefundResult.ErrorMessagesList));
            }

            return message.ToString();
        }

        private string GetRefundSuccesHeaderForRail(IEnumerable<OtherSegment> segments, string status)
        {
            // A status of "Void", compared case-insensitively, selects the void header; any other
            // status selects the refund header.
            string refundSucceedHeader = status.Equals("Void", StringComparison.InvariantCultureIgnoreCase) ? Resources.NHC_VOID_SUCCEEDED_RAIL_HEADER : Resources.NHC_REFUND_SUCCEEDED_RAIL_HEADER;

            // With no segment list or exactly one segment, every "(s)" is removed from the header
            // so it reads as singular. Zero or several segments keep it.
            if (segments == null || segments.Count() == 1)
            {
                refundSucceedHeader = refundSucceedHeader.Replace("(s)", string.Empty);
            }

            return refundSucceedHeader;
        }

        private string GetRefundQuantitiesMessage(CancelRefundResult cancelRefundResult, bool haveAmount)
        {
            StringBuilder message = new ();

            // With a card, the arguments are card number, holder, amount and currency in that
            // order. Without a card, only amount and currency are passed. string.Format ignores
            // arguments a template does not use.
            if (!string.IsNullOrEmpty(cancelRefundResult.CardNumber))
            {
                string refundSucceedMessage = haveAmount ? Resources.NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITH_AMOUNT_AND_CARD : Resources.NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITHOUT_AMOUNT_WITH_CARD;
                message.AppendLine(string
                                       .Format(
                                                    refundSucceedMessage,
                                                    cancelRefundResult.CardNumber,
                                                    cancelRefundResult.CardHolder,
                                                    cancelRefundResult.RefundAmount,
                                                    cancelRefundResult.RefundAmountCurrency));
            }
            else
            {
                string refundSucceedMessage = haveAmount ? Resources.NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITH_AMOUNT_WITHOUT_CARD : Resources.NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITHOUT_AMOUNT_OR_CARD;
                message.AppendLine(string
                                       .Format(
                                                    refundSucceedMessage,
                                                    cancelRefundResult.RefundAmount,
                                                    cancelRefundResult.RefundAmountCurrency));
            }

            return message.ToString();
        }

        /// <summary>
        /// Prefixes each entry with "• " and joins with "\n" without a trailing newline. With
        /// capitalized set, each entry goes through Capitalize first. Example: ["a", "b"] gives "•
        /// a\n• b". A null or empty list gives an empty string.
        /// </summary>
        private string GetJoinedTextFromTextList(IEnumerable<string> textList, bool capitalized = false)
        {
            string joinedText = string.Empty;

            if (textList != null && textList.Any())
            {
                joinedText = capitalized ?
                    string.Join("\n", textList.Select(text => "• " + text.Capitalize())) :
                    string.Join("\n", textList.Select(text => "• " + text));
            }

            return joinedText;
        }
    }
}
