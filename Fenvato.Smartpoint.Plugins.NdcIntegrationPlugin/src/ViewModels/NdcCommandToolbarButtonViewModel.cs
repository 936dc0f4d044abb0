using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.ViewModels
{
    /// <summary>
    /// The side command toolbar's NDC button, shown after a shopping response with NDC carriers:
    /// opens the NDC window on the shop route.
    /// </summary>
    public class NdcCommandToolbarButtonViewModel : NdcButtonViewModel
    {
        public NdcCommandToolbarButtonViewModel()
            : base(Settings.Default.RouteOptionShop)
        {
        }
    }
}
