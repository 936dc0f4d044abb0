using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// The card holder and card details, shown inside the steps with the view model they hold.
    /// </summary>
    public partial class DisplayCardHolderAndDetailsView : UserControl
    {
        public DisplayCardHolderAndDetailsView()
        {
            InitializeComponent();
        }
    }
}
