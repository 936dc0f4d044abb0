/*
 * Holds the security context token and session token that ImportBookingService reads from
 * TokenInfo and copies onto each request.
 */
namespace Fenvato.Smartpoint.Plugins.APIContentImport.Models
{
    public struct TokenInformation
    {
        public TokenInformation(string securityToken, string sessionToken)
        {
            SecurityToken = securityToken;
            SessionToken = sessionToken;
        }

        public string SecurityToken { get; set; }
        public string SessionToken { get; set; }
    }
}
