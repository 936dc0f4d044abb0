using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// The popup menu of card actions under the toolbar entry. The plug-in gives it its view model.
    /// </summary>
    public partial class CommercialCardsPopupView : UserControl
    {
        public CommercialCardsPopupView()
        {
            InitializeComponent();
        }
    }
}
