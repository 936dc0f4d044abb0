using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// Fourth purchase step: billing and contact details. The main view model reads its view model right after creating it.
    /// </summary>
    public partial class SummaryPurchaseView : UserControl
    {
        public SummaryPurchaseView()
        {
            InitializeComponent();
            DataContext = new SummaryPurchaseViewModel();
        }
    }
}
