using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// Third purchase step: the offers of the shop. The main view model reads its view model right after creating it.
    /// </summary>
    public partial class DisplayShopView : UserControl
    {
        public DisplayShopView()
        {
            InitializeComponent();
            DataContext = new DisplayShopViewModel();
        }
    }
}
