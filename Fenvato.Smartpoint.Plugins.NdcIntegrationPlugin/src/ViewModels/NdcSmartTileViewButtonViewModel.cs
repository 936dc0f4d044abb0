using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.ViewModels
{
    /// <summary>
    /// The header toolbar's NDC button under the smart tile theme, shown after a shopping response
    /// with NDC carriers: opens the NDC window on the shop route.
    /// </summary>
    public class NdcSmartTileViewButtonViewModel : NdcButtonViewModel
    {
        public NdcSmartTileViewButtonViewModel()
            : base(Settings.Default.RouteOptionShop)
        {
        }
    }
}
