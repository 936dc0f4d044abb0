namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Views
{
    /// <summary>
    /// The NDC status button on the booking toolbar.
    /// </summary>
    public partial class NdcToolbarButton
    {
        public NdcToolbarButton()
        {
            InitializeComponent();
        }
    }
}
