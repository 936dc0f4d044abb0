using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// Second purchase step: the card to buy or renew, and its stations. The main view model reads its view model right after creating it.
    /// </summary>
    public partial class EnterCommercialSubscriptionView : UserControl
    {
        public EnterCommercialSubscriptionView()
        {
            InitializeComponent();
            DataContext = new EnterCommercialSubscriptionViewModel();
        }
    }
}
