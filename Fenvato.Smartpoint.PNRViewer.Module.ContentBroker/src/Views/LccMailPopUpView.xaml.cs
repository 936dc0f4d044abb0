using Fenvato.MvvmHelper;
using System.Windows;

namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Views
{
    /// <summary>
    /// Interaction logic for LccMailPopUp.xaml
    /// </summary>
    public partial class LccMailPopUpView : ValidationUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LccMailPopUpView"/> class.
        /// </summary>
        public LccMailPopUpView()
        {
            // Builds the controls declared in the XAML. Bindings to the view model resolve only
            // once a DataContext is set.
            InitializeComponent();
        }

        private void ValidationUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model looks up the booking's e-mail address once the screen is shown.
            (this.DataContext as ViewModels.LccMailPopUpViewModel)?.LoadedCommand.Execute(null);
        }
    }
}
