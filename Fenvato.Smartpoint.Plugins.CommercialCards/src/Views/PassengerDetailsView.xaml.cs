using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// The card holder by name and date of birth, shown inside the card holder step with its view model.
    /// </summary>
    public partial class PassengerDetailsView : UserControl
    {
        public PassengerDetailsView()
        {
            InitializeComponent();
        }
    }
}
