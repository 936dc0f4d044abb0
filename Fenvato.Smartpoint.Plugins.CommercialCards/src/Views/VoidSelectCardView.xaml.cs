using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// Second void step: the card to void. The main view model reads its view model right after creating it.
    /// </summary>
    public partial class VoidSelectCardView : UserControl
    {
        public VoidSelectCardView()
        {
            InitializeComponent();
            DataContext = new VoidSelectCardViewModel();
        }
    }
}
