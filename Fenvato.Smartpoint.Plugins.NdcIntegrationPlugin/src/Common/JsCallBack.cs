/*
 * Runs each of three entry points synchronously on the given Dispatcher's thread through Invoke,
 * so the caller blocks until the work finishes. ReadySignal reads the browser address into
 * NdcParameters, fills it from booking segments when pricing and from the last entry's routing
 * when fare shopping, then hands it to the search panel. The other two refresh the PNR viewer, and
 * CloseNdcWindow hides the browser window before doing so.
 */
using System.Windows.Threading;
using Autofac;
using CefSharp.Wpf;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common
{
    public class JsCallBack
    {
        private readonly IPnrHelperWrapper _pnrHelperWrapper;
        private readonly IUIHelperWrapper _uiHelperWrapper;
        private readonly Dispatcher _dispatcher;
        
        public JsCallBack(IPnrHelperWrapper pnrHelperWrapper, IUIHelperWrapper uiHelperWrapper ,Dispatcher dispatcher)
        {
            _pnrHelperWrapper = pnrHelperWrapper;
            _uiHelperWrapper = uiHelperWrapper;
            _dispatcher = dispatcher;
        }
    
        public void RefreshPnrViewer()
        {
            _dispatcher.Invoke(() =>
            {
                _pnrHelperWrapper.RefreshPnrViewer();
            });
        }

        public void ReadySignal()
        {
            _dispatcher.Invoke(() =>
            {
                // Without a browser nothing is populated; the helpers are resolved from the
                // container at call time rather than injected.
                IWpfWebBrowser browserWindow = _uiHelperWrapper.GetSmartChromiumWebBrowser();
                if (browserWindow != null)
                {
                    var ndcSegmentHelper = SmartpointContainer.Instance.Resolve<NdcSegmentHelper>();
                    var conversionHelperWrapper = SmartpointContainer.Instance.Resolve<IConversionHelperWrapper>();
                    NdcParameters ndcParameters = new NdcParameters(browserWindow.Address);
                    if (_uiHelperWrapper.IsPricing())
                    {
                        ndcParameters = ndcSegmentHelper.PopulateSearchFromSegments(ndcParameters);
                    }
                    // This is not an else: when both flags hold, the shop routing is applied after
                    // the segments, to the same parameters.
                    if (_uiHelperWrapper.IsFareShop())
                    {
                        ndcParameters = ndcSegmentHelper.PopulateSearchFromShop(ndcParameters, conversionHelperWrapper.GetRoutingObject(_uiHelperWrapper.GetLastEntry()));
                    }
                    SmartpointContainer.Instance.Resolve<IPluginHelperWrapper>().PopulateSearchPanel(ndcParameters, (ChromiumWebBrowser)browserWindow);
                }
            });
        }

        public void CloseNdcWindow()
        {
            _dispatcher.Invoke(() =>
            {
                // The window is hidden first and the PNR viewer refreshed second, both inside one
                // Invoke call.
                _uiHelperWrapper.HideBrowserWindow();
                _pnrHelperWrapper.RefreshPnrViewer();
            });
        } 
    }   
}
