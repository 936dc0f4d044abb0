/*
 * Opens the plugin window for a route, fills a browser's search panel from parameters, and
 * subscribes to key presses.
 */
using CefSharp.Wpf;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces
{
    public interface IPluginHelperWrapper
    {
        void ShowWindow(string routeOption, bool isFullScreen);

        void PopulateSearchPanel(NdcParameters ndcParameters, ChromiumWebBrowser browser);

        void SubscribeOnKeyPress();
    }
}
