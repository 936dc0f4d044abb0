using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Enums;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.ViewModels
{
    /// <summary>
    /// The booking toolbar's NDC button: shows the booking's NDC status, and opens the NDC window
    /// on the booking.
    /// </summary>
    public class NdcToolbarButtonViewModel : NdcButtonViewModel
    {
        public NdcToolbarButtonViewModel()
            : base(Settings.Default.RouteOptionPnr)
        {
        }

        public NdcBookingStatus Status { get; set; }
    }
}
