using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// Last purchase step: the booked card. The main view model reads its view model right after creating it.
    /// </summary>
    public partial class BookConfirmationDetailsView : UserControl
    {
        public BookConfirmationDetailsView()
        {
            InitializeComponent();
            DataContext = new BookConfirmationDetailsViewModel();
        }
    }
}
