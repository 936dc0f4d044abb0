/*
 * Code-behind for the import dialog; it only loads the XAML, and ImportBookingService assigns its
 * DataContext.
 */
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Plugins.APIContentImport.Views
{
    /// <summary>
    /// Interaction logic for ImportBookingView.xaml
    /// </summary>
    public partial class ImportBookingView : ValidationUserControl
    {
        public ImportBookingView()
        {
            InitializeComponent();
        }
    }
}
