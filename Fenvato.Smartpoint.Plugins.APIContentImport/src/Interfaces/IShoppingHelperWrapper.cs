using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces
{
    public interface IShoppingHelperWrapper
    {
        /// <summary>
        /// Refreshes the shared token holder from the factory's session.
        /// </summary>
        void RefreshTokenInfo(GalileoFactory factory);
    }
}
