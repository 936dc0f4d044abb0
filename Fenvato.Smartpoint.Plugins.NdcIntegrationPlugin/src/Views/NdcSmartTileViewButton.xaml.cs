namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Views
{
    /// <summary>
    /// The NDC button on the header toolbar of the smart tile theme.
    /// </summary>
    public partial class NdcSmartTileViewButton
    {
        public NdcSmartTileViewButton()
        {
            InitializeComponent();
        }
    }
}
