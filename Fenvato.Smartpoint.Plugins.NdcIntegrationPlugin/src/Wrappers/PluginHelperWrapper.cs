/*
 * Opens the NDC browser view and tracks Alt key state. ShowWindow first builds NdcParameters from
 * the current terminal session. It fills the search from priced segments or from the last fare
 * shop entry, opens the browser with a script callback, and records click telemetry. It then shows
 * the browser window if one exists. SubscribeOnKeyPress hooks the current user control's key
 * events so that Alt+A opens the shop view. PopulateSearchPanel pushes search panel data into a
 * given browser by script.
 */
using Autofac;
using CefSharp;
using CefSharp.Wpf;
using System.Windows.Input;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Extensions;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;
using Settings = Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties.Settings;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Wrappers
{
    public class PluginHelperWrapper : IPluginHelperWrapper
    {
        private readonly IUIHelperWrapper _uiHelperWrapper;
        private readonly IInfoHelperWrapper _infoHelperWrapper;
        private readonly IPnrHelperWrapper _pnrHelperWrapper;
        private readonly IConversionHelperWrapper _conversionHelperWrapper;
        private readonly IBrowserHelperWrapper _browserHelperWrapper;

        public PluginHelperWrapper(IInfoHelperWrapper infoHelperWrapper, IPnrHelperWrapper pnrHelperWrapper, IConversionHelperWrapper conversionHelperWrapper, IUIHelperWrapper uiHelperWrapper, IBrowserHelperWrapper browserHelperWrapper)
        {
            _infoHelperWrapper = infoHelperWrapper;
            _pnrHelperWrapper = pnrHelperWrapper;
            _conversionHelperWrapper = conversionHelperWrapper;
            _uiHelperWrapper = uiHelperWrapper;
            _browserHelperWrapper = browserHelperWrapper;
        }

        /// <summary>
        /// Holds the full-screen flag from the last successful OpenComponent call.
        /// </summary>
        public bool PreviousFullScreen { get; set; }

        public bool IsControlKeyPressed { get; set; }

        /// <summary>
        /// Set by the preview key-down handler when Alt is pressed. Cleared on Alt release, or once
        /// Alt+A opens the window.
        /// </summary>
        public bool IsAltKeyPressed { get; set; }

        public void ShowWindow(string routeOption, bool isFullScreen)
        {
            OpenComponent(routeOption, isFullScreen);
            // The window is shown only if it exists. OpenComponent may have shown the emulation
            // message instead of opening anything.
            if (_uiHelperWrapper.GetSmartBrowserWindow() != null)
            {
                _uiHelperWrapper.ShowBrowserWindow();
            }
        }

        /// <summary>
        /// Nothing is sent unless the search panel collection has OnDs data. Task.Run returns at
        /// once, and the script then runs on the UI thread through the dispatcher. A null browser
        /// is skipped.
        /// </summary>
        public void PopulateSearchPanel(NdcParameters ndcParameters, ChromiumWebBrowser browser)
        {
            var data = ndcParameters.GetSearchPanelInfo();
            if (ndcParameters?.SearchPanelCollection?.OnDs != null)
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
                    {
                        browser?.ExecuteScriptAsync("window.populateSearchPanel", data);
                    }));
                });
            }
        }

        /// <summary>
        /// Hooks only the user control that is current at the time of the call. If none exists,
        /// nothing is subscribed and Alt+A does nothing.
        /// </summary>
        public void SubscribeOnKeyPress()
        {
            if (UIHelper.Instance.CurrentSmartpointUserControl != null)
            {
                UIHelper.Instance.CurrentSmartpointUserControl.PreviewKeyDown += CurrentSmartpointUserControl_PreviewKeyDown;
                UIHelper.Instance.CurrentSmartpointUserControl.PreviewKeyUp += CurrentSmartpointUserControl_PreviewKeyUp;
                UIHelper.Instance.CurrentSmartpointUserControl.KeyDown += CurrentSmartpointUserControl_KeyDown;
            }
        }

        #region private methods

        private void OpenComponent(string routeOption, bool isFullScreen)
        {
            // Both a PCC and a workflow ID are required. Otherwise the agent sees the emulation
            // message and no browser opens.
            if (!string.IsNullOrEmpty(_uiHelperWrapper.GetCurrentPcc()) && !string.IsNullOrEmpty(_uiHelperWrapper.GetWorkflowId()))
            {
                var ndcParameters = new NdcParameters
                {
                    Pcc = _uiHelperWrapper.GetCurrentPcc(),
                    Gds = _uiHelperWrapper.GetCurrentGds(),
                    SpVersion = _infoHelperWrapper.GetSmartpointDesktopVersion(),
                    SearchSource = Settings.Default.Source,
                    WorkflowId = _uiHelperWrapper.GetWorkflowId(),
                    FullScreen = isFullScreen,
                    RouteOption = routeOption,
                    Gtid = _uiHelperWrapper.GetGtid(),
                    Pnr = _pnrHelperWrapper.GetCurrentRecordLocator() ?? string.Empty,
                    DesktopSessionId = ApplicationsInsightsTraceListenerWrapper.GetDesktopSessionId(),
                    AgencyCountry = _uiHelperWrapper.GetAgencyCountry(),
                    AgencyCity = _uiHelperWrapper.GetAgencyCity(),
                    AgencyState = _uiHelperWrapper.GetAgencyState(),
                    AgentSignOn = _uiHelperWrapper.GetAgentSignOnInformation(),
                    CurrentWorkArea = _uiHelperWrapper.GetCurrentWorkArea(),
                    PluginVersion = PluginVersionOverride.PluginVersion
                };

                // Clears the search panel data before the segment helpers fill it for this call.
                ndcParameters.ClearSearchPanelInfo();

                NdcSegmentHelper ndcSegmentHelper = SmartpointContainer.Instance.Resolve<NdcSegmentHelper>();

                // Each helper returns the parameters to use next. When both modes report true, the
                // shop step receives the output of the pricing step.
                if (_uiHelperWrapper.IsPricing())
                {
                    ndcParameters = ndcSegmentHelper.PopulateSearchFromSegments(ndcParameters);
                }

                if (_uiHelperWrapper.IsFareShop())
                {
                    ndcParameters = ndcSegmentHelper.PopulateSearchFromShop(ndcParameters, _conversionHelperWrapper.GetRoutingObject(_uiHelperWrapper.GetLastEntry()));
                }

                PreviousFullScreen = isFullScreen;

                // Only these two values go to the browser as extra parameters.
                var parametersDictionary = new System.Collections.Generic.Dictionary<string, object>
                {
                    {
                        "CloseNDCWindow", ndcParameters.CloseNDCWindow
                    },
                    {
                        "SearchPanelCollection", ndcParameters.SearchPanelCollection
                    },
                };

                // The script callback is bound to the current terminal window's dispatcher.
                _browserHelperWrapper.Open(ndcParameters, string.Empty, parametersDictionary, new JsCallBack(_pnrHelperWrapper, _uiHelperWrapper, _uiHelperWrapper.GetCurrentSmartTerminalWindow().Dispatcher));

                /* telemetry for call to action */
                SendClickTelemetry(routeOption);
            }
            else
            {
                _uiHelperWrapper.ShowMessage(Resources.NdcEmulationMessage);
            }
        }

        /// <summary>
        /// WPF reports Alt in SystemKey, not Key. The preview events tunnel before KeyDown, so the
        /// flag is set before KeyDown checks for A.
        /// </summary>
        private void CurrentSmartpointUserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                IsAltKeyPressed = true;
            }
        }

        private void CurrentSmartpointUserControl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                IsAltKeyPressed = false;
            }
        }

        /// <summary>
        /// With Alt held, A also arrives as SystemKey. The flag is reset before opening, so one
        /// press opens one window.
        /// </summary>
        private void CurrentSmartpointUserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsAltKeyPressed && e.SystemKey == Key.A)
            {
                IsAltKeyPressed = false;
                ShowWindow(Settings.Default.RouteOptionShop, true);
            }
        }

        /// <summary>
        /// Telemetry is recorded only for the shop and PNR routes; any other route sends none.
        /// </summary>
        private void SendClickTelemetry(string routeOption)
        {
            if (routeOption == Settings.Default.RouteOptionShop)
            {
                ApplicationsInsightsTraceListenerWrapper.TraceEvent(NonLocalizableTelemetryResources.NdcFlightSearchTelemetry, Logging.TraceCustomEvent.EventType.FenvatoUserActivity, NonLocalizableTelemetryResources.NdcTelemetryCategory, Settings.Default.BrowserId);
            }

            if (routeOption == Settings.Default.RouteOptionPnr)
            {
                ApplicationsInsightsTraceListenerWrapper.TraceEvent(NonLocalizableTelemetryResources.NdcPnrTelemetry, Logging.TraceCustomEvent.EventType.FenvatoUserActivity, NonLocalizableTelemetryResources.NdcTelemetryCategory, Settings.Default.BrowserId);
            }
        }
        #endregion
    }
}
