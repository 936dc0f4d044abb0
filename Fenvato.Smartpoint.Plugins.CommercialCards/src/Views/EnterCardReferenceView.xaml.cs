using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Views
{
    /// <summary>
    /// The card holder by card reference, shown inside the card holder step with its view model.
    /// </summary>
    public partial class EnterCardReferenceView : UserControl
    {
        public EnterCardReferenceView()
        {
            InitializeComponent();
        }
    }
}
