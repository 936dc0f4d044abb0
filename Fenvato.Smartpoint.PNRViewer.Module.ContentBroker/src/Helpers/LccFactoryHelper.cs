using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties;
using Fenvato.TravelData.Factory;
using SmartpointProEnv = SmartpointPro.Environment;
using TokenHelper = Fenvato.TravelData.ContentBroker.Helpers.TokenJWT.TokenHelper;

namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Helpers
{
    public class LccFactoryHelper
    {
        #region ATTRIBUTES

        private static readonly object Padlock = new object();
        private static volatile LccFactoryHelper instance;

        #endregion


        #region PROPERTIES

        public static LccFactoryHelper Instance
        {
            get
            {
                // Lazily created singleton; the second check inside the lock stops two threads
                // from each creating one.
                if (instance == null)
                {
                    lock (Padlock)
                    {
                        if (instance == null)
                        {
                            instance = new LccFactoryHelper();
                        }
                    }
                }
                return instance;
            }
        }

        #endregion

        /// <summary>
        /// Perform call to content broker and retrieve performing information of RET and VBK operation-
        /// </summary>
        /// <param name="providerLocator">provider locator of the booking</param>
        /// <returns>return element TokenArray</returns>
        public XElement GetNonHostContentBooking(string providerLocator, string provider, string carrier, string action = "ATTACH")
        {
            // The request options travel as child elements of "TokenAry", e.g. ACTION=ATTACH and
            // LCCPROVIDER=provider.
            var tokenArray = new XElement("TokenAry");
            tokenArray.SetElementValue("ACTION", action);
            tokenArray.SetElementValue("LCCPROVIDER", provider);

            // Each call builds a new factory with a freshly requested content rail token.
            // Exceptions are not caught here and reach the caller.
            return new ContentBrokerFactory(Authorization.RequestNonHostContentRailToken()).RetrieveNonHostContentBooking(providerLocator, tokenArray, carrier, eNonHostContentType.eNonHostLowCost);
        }

        /// <summary>
        /// Perform call to resend tickect on low cost carrier.
        /// </summary>
        /// <param name="bookingReference">Booking reference</param>
        /// <param name="mail">Mail to resent ticket</param>
        /// <param name="providerCode">Provider code of NHCO booking</param>
        /// <param name="carrierCode">Carrier code of NHCO booking</param>
        /// <param name="vendorShortName">Booking vendor short name</param>
        public string PerformResendTicket(string bookingReference, string mail, string providerCode, string carrierCode, string vendorShortName)
        {
            // Any failure is logged and turned into a null result, so callers must treat null as a
            // failed resend.
            try
            {
                //Generate JWT
                string jwtoken = TokenHelper.GenerateToken(SmartpointProEnv.EnvironmentHelper.Instance.Endpoints["JWTEndpoint"]);

                // Two credentials are needed: the content rail token for the factory and the JWT
                // for the resend call.
                return new ContentBrokerFactory(Authorization.RequestNonHostContentRailToken()).ResendTicket(bookingReference, mail, providerCode, carrierCode, vendorShortName, jwtoken);
            }
            catch (System.Exception error)
            {
                Tracing.LogError(error, Resources.ERROR_SEND_TICKET);
                return null;
            }
        }

        /// <summary>
        /// Gets the booking mail.
        /// </summary>
        /// <returns>The booking mail.</returns>
        /// <param name="vendorLocator">Vendor locator.</param>
        public string GetBookingMail(string vendorLocator)
        {
            // On failure the method returns this empty string, not null, so callers test for
            // empty.
            string bookingMail = string.Empty;

            try
            {
                bookingMail = new ContentBrokerFactory(Authorization.RequestNonHostContentRailToken()).GetReportingServiceByProviderLocator(Authorization.GetJsonWebToken(), vendorLocator);
            }
            catch (System.Exception error)
            {
                Tracing.LogError(error, Resources.AGENTALERT_NO_EMAIL);
            }

            return bookingMail;
        }
    }
}
