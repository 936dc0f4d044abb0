using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// First void step: who holds the card. The main view model reads its view model right after creating it.
    /// Once shown, the step clears the wizard's busy indicator, since nothing loads on the void path.
    /// </summary>
    public partial class VoidEnterCardHolderDetailsView : UserControl
    {
        public VoidEnterCardHolderDetailsView()
        {
            InitializeComponent();
            DataContext = new VoidEnterCardHolderDetailsViewModel();
            Loaded += (sender, e) => ((MainCommercialCardsViewModel)((FrameworkElement)Parent).DataContext).SetBusyIndicator(false, null);
        }
    }
}
