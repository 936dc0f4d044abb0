// Stand-in for the host's MVVM helper library (Fenvato.MvvmHelper): commands, view-model bases
// and the validating user control that the views derive from.
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenvato.MvvmHelper
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute(parameter);
    }

    /// <summary>
    /// A user control whose BindingGroup validates the form.
    /// </summary>
    public class ValidationUserControl : UserControl
    {
    }
}

namespace Fenvato.MvvmHelper.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A view model whose form shows notifications; the stand-in shows none.
    /// </summary>
    public class SimpleViewModelBase : ViewModelBase
    {
        public void ClearNotifications()
        {
        }
    }
}
