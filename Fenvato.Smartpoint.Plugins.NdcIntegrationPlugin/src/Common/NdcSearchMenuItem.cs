using System.Windows;
using Autofac;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common
{
    /// <summary>
    /// A subclass of SmartMenuItem, to add NDC segments submenu to the SmartMenu in terminal.
    /// </summary>
    public class NdcSearchMenuItem : SmartMenuItem
    {
        /// <summary>
        /// Constructor for the NdcSearchMenuItem class.
        /// </summary>
        public NdcSearchMenuItem()
        {
            Header = UnlocalizableResources.NdcSearchMenuItemText;
            // The wrapper is resolved on each click, not in the constructor, so the container only
            // needs it once the menu is used.
            Click += (s, e) =>
            {
                var pluginHelperWrapper = SmartpointContainer.Instance.Resolve<IPluginHelperWrapper>();
                pluginHelperWrapper.ShowWindow(Settings.Default.RouteOptionShop,true);
            };
        }    
    }
}
