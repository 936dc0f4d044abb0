using Fenvato.Smartpoint.Enterprise.Helpers;
using SmartpointProEnv = SmartpointPro.Environment;
using Fenvato.TravelData.ContentBroker.Helpers.TokenJWT;

namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Helpers
{
    /// <summary>
    /// Supplies the two credentials used for content broker calls: a content rail token for the
    /// factory and a JWT for the calls that take one.
    /// </summary>
    internal static class Authorization
    {
        #region ContentRail Token Methods

        /// <summary>
        /// Gets the content rail token.
        /// </summary>
        /// <param name="forceObtention">if set to <c>true</c> [force obtention].</param>
        /// <returns>retrieved content rail token</returns>
        internal static string RequestNonHostContentRailToken(bool forceObtention = false)
        {
            // A fresh token is requested from TenantHelper on every call.
            return TenantHelper.Instance.RetrieveNonHostContentRailActivationToken();
        }

        #endregion

        #region JWT Token Methods

        /// <summary>
        /// Get Json WebToken
        /// </summary>
        /// <returns>The JWT token.</returns>
        internal static string GetJsonWebToken()
        {
            // The token is generated against the endpoint registered under "JWTEndpoint".
            return TokenHelper.GenerateToken(SmartpointProEnv.EnvironmentHelper.Instance.Endpoints["JWTEndpoint"]);
        }

        #endregion
    }
}
