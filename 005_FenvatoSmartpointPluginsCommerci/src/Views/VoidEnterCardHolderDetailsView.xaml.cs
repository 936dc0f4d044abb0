using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// First void step: who holds the card. The main view model reads its view model right after creating it.
    /// </summary>
    public partial class VoidEnterCardHolderDetailsView : UserControl
    {
        public VoidEnterCardHolderDetailsView()
        {
            InitializeComponent();
            DataContext = new VoidEnterCardHolderDetailsViewModel();
        }
    }
}
