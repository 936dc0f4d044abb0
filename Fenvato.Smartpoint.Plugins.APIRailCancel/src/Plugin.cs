/*
 * Handles the host command that cancels or voids a content-broker itinerary by turning its
 * invocation parameters into a refund quote request. The constructor registers RefundService with
 * the shared container builder. Execute only subscribes to the plugins-loaded event, and that
 * handler initializes the container and resolves both services into static fields.
 * CancelVoidItinerary therefore needs that event to have fired first, since the fields stay null
 * until then. Each invocation validates five required keys, adds the booking file currently open,
 * and passes the result to RefundQuote.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.Smartpoint.Helpers.Core;
using Autofac;
using Fenvato.SmartpointPro.Container;
using Fenvato.SmartpointPro.Framework.Interfaces;
using Fenvato.Smartpoint.Plugins.APIRailCancel.Services;
using Fenvato.Smartpoint.Plugins.APIRailCancel.Interfaces;
using Fenvato.Smartpoint.Plugins.APIRailCancel.Models;

namespace Fenvato.Smartpoint.Plugins.APIRailCancel
{
    [SmartPointPlugin(Id = "{C8953ABA-F472-46BE-8E41-1F5BB9C5C513}", Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}", Developer = "Sample Developer", Company = "Example Company", Description = "ContentBroker Cancel", Version = "1.0", Build = "1")]
    public class Plugin : HostPlugin
    {
        #region Variables

        /// <summary>
        /// Static, so every Plugin instance shares the services resolved most recently by
        /// InitializeServices.
        /// </summary>
        private static IBookingFileService bookingFileService;
        private static IRefundService refundService;

        #endregion Variables

        #region Constructors

        public Plugin() : base()
        {
            // Registration goes on the container builder, so it has to happen before the container
            // is initialized in InitializeServices.
            RegisterServices();
        }

        #endregion Constructors

        #region Plugin Methods

        /// <summary>
        /// Answers with an empty dictionary whenever it does not throw.
        /// </summary>
        [PluginInvokedMethod(Command = "CONTENTBROKERCANCEL_CANCELVOID")]
        public Dictionary<string, object> CancelVoidItinerary(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            string[] requiredParameterKeys = new[]
            {
                Properties.NonLocalizableResources.PROVIDERparameterKey,
                Properties.NonLocalizableResources.VENDORparameterKey,
                Properties.NonLocalizableResources.BOOKINGREFERENCEparameterKey,
                Properties.NonLocalizableResources.CONTENTTYPEparameterKey,
                Properties.NonLocalizableResources.CANCELREASONparameterKey
            };

            // Only the required keys are checked. The lookups below use the same keys as literals.
            if(CheckParameters(parameters, requiredParameterKeys))
            {
                // ContentType is unboxed, so the value must be a boxed eNonHostContentType or its
                // underlying integer type, and a string throws. AgentId and TokenAry are left
                // null.
                RefundParameters refundParameters = new RefundParameters()
                {
                    Provider = parameters["PROVIDER"].ToString(),
                    Vendor = parameters["VENDOR"].ToString(),
                    BookingReference = parameters["BOOKINGREFERENCE"].ToString(),
                    ContentType = (eNonHostContentType)parameters["CONTENTTYPE"],
                    CancelReason = parameters["CANCELREASON"].ToString(),
                    BookingFile = bookingFileService.CurrentBookingFile
                };

                // The quote's outcome is not passed back to the caller.
                refundService.RefundQuote(refundParameters);
            }

            return new Dictionary<string, object>();
        }

        #endregion Plugin Methods

        #region Public Methods

        public override void Execute()
        {
            // Services are not resolved here but only once the host reports that all plug-ins are
            // loaded.
            CoreHelper.Instance.OnPluginsLoaded += OnPluginsLoaded;
        }

        #endregion Public Methods

        #region Event Methods

        void OnPluginsLoaded(object sender, CoreHelperEventArgs e)
        {
            InitializeServices();
        }

        #endregion Event Methods

        #region Private Methods

        private void RegisterServices()
        {
            PnrAssistContainer.Builder.RegisterType<RefundService>()
               .As<IRefundService>()
               .SingleInstance();
        }

        private void InitializeServices()
        {
            //Initializing service container
            if (!PnrAssistContainer.IsInitialized)
            {
                // Only the first handler to run builds the container, and later ones reuse it.
                PnrAssistContainer.Initialize();
            }
            bookingFileService = PnrAssistContainer.Instance.Resolve<IBookingFileService>();
            // Resolves the singleton registered in RegisterServices.
            refundService = PnrAssistContainer.Instance.Resolve<IRefundService>();
        }

        /// <summary>
        /// Checks if the input parameters contain the given required keys. Throws an exception if not, and returns true otherwise.
        /// </summary>
        /// <param name="parameters">Hash map of parameters keys and their respective values</param>
        /// <param name="parameterKeys">List of required parameters keys</param>
        private bool CheckParameters(Dictionary<string, object> parameters, string[] parameterKeys)
        {
            // A key also counts as missing when its value is null or prints as blank.
            var missingKeys = parameterKeys.Where(key =>
                !parameters.ContainsKey(key) || string.IsNullOrWhiteSpace(parameters[key]?.ToString()));

            // missingKeys is a deferred query, enumerated here and again when the message is
            // built.
            var check = !missingKeys.Any();
            if (!check)
            {
                // Example: if the vendor key is absent and the cancel reason is whitespace, the
                // inserted list has two lines joined by a newline, each a tab, a dash and the key.
                throw new System.ArgumentException(string.Format(Properties.Resources.NONPARAMETEROK,
                    string.Join("\n", missingKeys.Select(key => "\t- " + key))));
            }

            // Reaching this line means check is true, so the method never returns false.
            return check;
        }
        #endregion Private Methods
    }
}
