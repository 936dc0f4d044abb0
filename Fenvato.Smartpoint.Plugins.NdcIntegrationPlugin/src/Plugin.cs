/*
 * Wires the NDC integration into the host terminal application. The constructor registers an
 * Autofac module, and Execute defers setup until the host's ready event. The ready handler then
 * resolves helpers from the shared container. It adds NDC search and environment selector controls
 * to the terminal windows and subscribes to booking, window, grid, key, terminal-entry, emulation,
 * work-area and shopping events. Terminal entries are checked before they are sent, and some are
 * consumed: to block pricing or ticketing that the booking helpers reject, to switch environments
 * after a restart prompt, or to open the shopping view. Shopping responses and booking changes
 * show or hide the NDC button and refresh the browser connection.
 */
using Autofac;
using CefSharp.Wpf;
using System;
using System.Collections.Generic;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;
using Fenvato.Smartpoint.Plugins.FocalpointShopping;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Extensions;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Modules;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Shopping;
using FocalpointShoppingPlugin = Fenvato.Smartpoint.Plugins.FocalpointShopping.Plugin;
using Settings = Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties.Settings;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin
{
    /// <summary>
    /// Loads the user control in the right panel.
    /// </summary>
    [SmartPointPlugin(
        Developer = "Smartpoint Desktop Team",
        Company = "Fenvato",
        Description = "NDC Plugin for evolve NDC Flight Window",
        Id = "35221a98-7da5-49dc-9704-80694cc97926",
        Version = "3.0.0.0")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Record locator of the last displayed booking file. It starts empty, so the first booking
        /// shown only stores its locator and does not refresh the browser connection.
        /// </summary>
        public string LastRecordLocator { get; set; } = string.Empty;

        /// <summary>
        /// Registers the plugin's module with the shared container builder at construction, before
        /// any of the Resolve calls made by the handlers below.
        /// </summary>
        public Plugin() => SmartpointContainer.Builder.RegisterModule(new NdcModule());

        public override void Execute()
        {
            // Replaces the Version given in the attribute with the assembly version, and caches it
            // for the parameters sent to the browser.
            PluginVersionOverride.UpdateWithAssemblyVersion(this);

            // All remaining setup waits for the host to be ready.
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
        }

        internal void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            SmartpointContainer.Instance.Resolve<IPnrHelperWrapper>().SubscribeOnBookingFileDisplayed(OnBookingFileDisplayed);

            // One window list feeds both the NDC search and the environment selector additions.
            // Windows created later are covered by OnCreateSmartpointWindow.
            IEnumerable<ISmartTerminalWindow> smartTerminalWindows = SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().GetSmartTerminalWindows();
            SmartpointContainer.Instance.Resolve<NdcHelper>().AddNdcSearchInAllWindows(smartTerminalWindows);
            SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().SuscribeOnCreateSmartpointWindow(OnCreateSmartpointWindow);
            SmartpointContainer.Instance.Resolve<IEnvHelperWrapper>().AddEnvSelectorInAllWindows(smartTerminalWindows);

            // One handler serves both the open and the close of the grid view.
            SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().SubscribeOnGridViewOpen(OnGridViewVisibilityChange);
            SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().SubscribeOnGridViewClosed(OnGridViewVisibilityChange);

            SmartpointContainer.Instance.Resolve<IPluginHelperWrapper>().SubscribeOnKeyPress();

            // The handler unsubscribes itself, so a repeated ready event cannot add these
            // subscriptions twice and make every handler run more than once.
            CoreHelper.Instance.OnSmartpointReady -= OnSmartpointReady;
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += TerminalCommunication_OnTerminalPreSend;
            CoreHelper.Instance.OnUserEmulated += OnUserEmulated;

            CoreHelper.Instance.OnWorkareaChanged += OnWorkAreaChanged;

            FocalpointShoppingPlugin.FocalpointShoppingReceivedResponse += Plugin_FocalpointShoppingReceivedResponse;
        }

        /// <summary>
        /// The sender is cast with as, so a sender that is not a terminal window reaches the helper
        /// as null.
        /// </summary>
        internal void OnCreateSmartpointWindow(object sender, EventArgs e)
            => SmartpointContainer.Instance.Resolve<NdcHelper>().AddNdcSearchInWindow(sender as ISmartTerminalWindow);

        internal void OnGridViewVisibilityChange(object sender, UIHelperArgs e)
            => SmartpointContainer.Instance.Resolve<NdcHelper>().AddNdcSearchInGridWindow(sender as SmartpointUserControl);

        /// <summary>
        /// Resets the toolbar button for each displayed booking, then refreshes the connection only
        /// when the locator changes from a non-empty one. Example: "" to "ABC123" only stores the
        /// new value; "ABC123" to "XYZ789" refreshes; "ABC123" to null refreshes and stores null;
        /// null to "XYZ789" does not refresh.
        /// </summary>
        internal void OnBookingFileDisplayed(object sender, BookingFileDisplayedEventArgs args)
        {
            var buttonController = SmartpointContainer.Instance.Resolve<ButtonController>();
            buttonController.HideNdcToolbarButton();
            buttonController.ChangeNdcToolbarButton(args);
            if (LastRecordLocator != args?.BookingFile?.RecordLocator)
            {
                string previousLocator = LastRecordLocator;
                LastRecordLocator = args?.BookingFile?.RecordLocator;
                if (!string.IsNullOrEmpty(previousLocator))
                {
                    SmartpointContainer.Instance.Resolve<IBrowserHelperWrapper>()
                .UpdateConnection(Settings.Default.RouteOptionPnr);
                }
            }
        }

        /// <summary>
        /// Runs before a terminal entry is sent. The checks run in sequence on e.TerminalEntry, so
        /// once a block blanks the entry, the checks after it see the empty string.
        /// </summary>
        internal void TerminalCommunication_OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            NdcSegmentHelper ndcSegmentHelper = SmartpointContainer.Instance.Resolve<NdcSegmentHelper>();
            BookingFile currentBookingFile = ndcSegmentHelper.GetCurrentBookingFileInfo();

            // Pricing is blocked when the entry has the fare quote prefix, is not the follow-up
            // form, the booking reports mixed segments, and the GDS-specific check does not exempt
            // it.
            if (e.TerminalEntry.StartsWith(UnlocalizableResources.FareQuote) &&
                !e.TerminalEntry.Equals(UnlocalizableResources.FareQuoteFollow) &&
                currentBookingFile != null && currentBookingFile.IsNdcBookingWithMixedSegments() &&
                !currentBookingFile.IsNdcFareQuoteWithoutMixedSegments(e.TEControl.Gds, e.TerminalEntry))
            {
                // Marks the entry handled and blanks it, then tells the agent why it was blocked.
                // The empty entry also fails the fare shop prefix test below, so the NDC button
                // gets hidden.
                e.Handled = true;
                e.TerminalEntry = string.Empty;
                ndcSegmentHelper.ShowMessageOnPricing();
            }

            // Ticketing is blocked the same way when the booking helper rejects the ticket entry.
            if (e.TerminalEntry.StartsWith(UnlocalizableResources.Ticket) && currentBookingFile != null && currentBookingFile.IsNdcTicketingWithMixedSegments(e.TerminalEntry))
            {
                e.Handled = true;
                e.TerminalEntry = string.Empty;
                ndcSegmentHelper.ShowMessageOnTicketing();
            }

            // Any entry other than a fare shop hides the NDC button. Only the shopping response
            // handler shows it again.
            if (!e.TerminalEntry.StartsWith(UnlocalizableResources.FareShop))
            {
                SmartpointContainer.Instance.Resolve<NdcHelper>().HideNdcButton();
            }

            // Entries starting with "I" clear the PNR helper's stored locator.
            if (e.TerminalEntry.StartsWith("I"))
            {
                SmartpointContainer.Instance.Resolve<IPnrHelperWrapper>().ResetLastPnrLocator();
            }

            // All four keys must exist in CommonSettings, because the dictionary indexer throws on
            // a missing key. CompareTo returning zero means the entry equals the configured
            // command.
            Dictionary<string, object> settings = SmartpointContainer.Instance.Resolve<IBrowserHelperWrapper>().CommonSettings;
            if (e.TerminalEntry.CompareTo(settings["EnvEnableCommand"]) == 0 || e.TerminalEntry.CompareTo(settings["EnvDisableCommand"]) == 0 ||
                e.TerminalEntry.CompareTo(settings["UatEnable"]) == 0 || e.TerminalEntry.CompareTo(settings["UatDisable"]) == 0)
            {
                e.Handled = true;
                // The entry is consumed whatever the answer. Only Yes applies the selector change
                // and restarts the application.
                var answer = SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().ShowResultMessageWithIcon(Resources.NdcSmartpointRestartPrompt, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                if (answer.Equals(System.Windows.MessageBoxResult.Yes))
                {
                    SmartpointContainer.Instance.Resolve<IEnvHelperWrapper>().ShowOrHideEnvironmentSelector(e.TerminalEntry);
                    CoreHelper.Instance.RestartSmartpoint();
                }
            }

            // The launch command is matched without regard to case. It opens the shop route in
            // full screen and clears the terminal message.
            if (e.TerminalEntry.Equals(UnlocalizableResources.LaunchPluginCommand, StringComparison.InvariantCultureIgnoreCase))
            {
                SmartpointContainer.Instance.Resolve<IPluginHelperWrapper>().ShowWindow(Settings.Default.RouteOptionShop, true);
                SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().ShowMessageInTerminal(string.Empty);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Acts only on a non-null response while the current booking has no record locator. Invoke
        /// runs the button change on the application's UI thread and waits until it finishes.
        /// </summary>
        internal void Plugin_FocalpointShoppingReceivedResponse(object sender, FocalpointShoppingEventArgs e)
        {
            if (e.Response != null && string.IsNullOrEmpty(SmartpointContainer.Instance.Resolve<IPnrHelperWrapper>().GetCurrentBookingFile().RecordLocator))
            {
                if (SmartpointContainer.Instance.Resolve<NdcSegmentHelper>().ValidateNdcCarriers(e.Response))
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        SmartpointContainer.Instance.Resolve<NdcHelper>().ShowNdcButton();
                        ApplicationsInsightsTraceListenerWrapper.TraceEvent(NonLocalizableTelemetryResources.NdcButtonOnFareQuote, Logging.TraceCustomEvent.EventType.FenvatoUserActivity, NonLocalizableTelemetryResources.NdcTelemetryCategory, Settings.Default.BrowserId);
                    }));
                }
                else
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        SmartpointContainer.Instance.Resolve<NdcHelper>().HideNdcButton();
                    }));
                }
            }
        }

        /// <summary>
        /// Work area changes and user emulation both refresh the browser connection with the PNR
        /// route.
        /// </summary>
        internal void OnWorkAreaChanged(object sender, CoreHelperEventArgs e) =>
            SmartpointContainer.Instance.Resolve<IBrowserHelperWrapper>().UpdateConnection(Settings.Default.RouteOptionPnr);

        internal void OnUserEmulated(object sender, CoreHelperEventArgs e) =>
            SmartpointContainer.Instance.Resolve<IBrowserHelperWrapper>().UpdateConnection(Settings.Default.RouteOptionPnr);
    }

    /// <summary>
    /// Contains extension methods for the HostPlugin class.
    /// </summary>
    internal static class PluginVersionOverride
    {
        /// <summary>
        /// Null until UpdateWithAssemblyVersion runs from Execute. OpenComponent reads it for the
        /// browser parameters.
        /// </summary>
        public static string PluginVersion { get; set; }

        internal static void UpdateWithAssemblyVersion(HostPlugin plugin)
        {
            string version = plugin.GetType().GetAssemblyVersion();

            Update(plugin, version);

            PluginVersion = version;
        }

        /// <summary>
        /// Finds the Version property by name on the plugin's runtime type and sets it through
        /// reflection.
        /// </summary>
        internal static void Update(HostPlugin plugin, string version)
            => plugin.GetType().GetProperty(nameof(HostPlugin.Version)).SetValue(plugin, version, null);
    }
}
