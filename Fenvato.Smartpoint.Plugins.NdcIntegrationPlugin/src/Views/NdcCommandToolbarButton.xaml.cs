namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Views
{
    /// <summary>
    /// The NDC button on the side command toolbar.
    /// </summary>
    public partial class NdcCommandToolbarButton
    {
        public NdcCommandToolbarButton()
        {
            InitializeComponent();
        }
    }
}
