using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// First purchase step: who holds the card. The main view model reads its view model right after creating it.
    /// </summary>
    public partial class EnterCardHolderView : UserControl
    {
        public EnterCardHolderView()
        {
            InitializeComponent();
            DataContext = new EnterCardHolderViewModel();
        }

        /// <summary>
        /// A supplier chosen, or preselected when the step is loaded, loads that supplier's
        /// corporate and discount cards.
        /// </summary>
        private void OnSupplierChanged(object sender, SelectionChangedEventArgs e)
        {
            ((EnterCardHolderViewModel)DataContext).LoadCommercialCardsCommand.Execute(null);
        }
    }
}
