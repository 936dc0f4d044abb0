using System.Windows.Input;
using Autofac;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.ViewModels
{
    /// <summary>
    /// A button whose click opens the NDC window full screen on its route, as the NDC search menu
    /// item does.
    /// </summary>
    public abstract class NdcButtonViewModel : ViewModelBase
    {
        protected NdcButtonViewModel(string routeOption) =>
            OpenNdcWindowCommand = new RelayCommand(_ => SmartpointContainer.Instance.Resolve<IPluginHelperWrapper>().ShowWindow(routeOption, true));

        public ICommand OpenNdcWindowCommand { get; }
    }
}
