/*
 * Passes token refresh for a factory to the static ShoppingHelper.RefreshTokenInfo, always with
 * true. ImportBookingService calls it through an interface before building each request.
 */
using Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.APIContentImport.Wrappers
{
    public class ShoppingHelperWrapper : IShoppingHelperWrapper
    {
        /// <summary>
        /// Refreshes the token information.
        /// </summary>
        /// <param name="factory">The factory.</param>
        public void RefreshTokenInfo(GalileoFactory factory)
        {
            Fenvato.TravelData.ContentBroker.Helpers.ShoppingHelper.RefreshTokenInfo(factory, true);
        }
    }
}
