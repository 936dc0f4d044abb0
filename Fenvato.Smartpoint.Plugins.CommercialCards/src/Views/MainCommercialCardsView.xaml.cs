using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// The wizard: the current step, the error and warning panel, the busy indicator and the
    /// step buttons. The plug-in gives it its view model.
    /// </summary>
    public partial class MainCommercialCardsView : UserControl
    {
        public MainCommercialCardsView()
        {
            InitializeComponent();
        }
    }
}
