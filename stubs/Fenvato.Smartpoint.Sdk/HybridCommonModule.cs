// Stand-in for the host's HybridCommonModule (Fenvato.Smartpoint.HybridCommonModule): the wrappers
// over the host that its browser-based plug-ins use, and the implementations the example host
// registers for them. UI calls write to HostOutput; members that name WPF types are extension
// methods, so the wrappers load without WPF. Web requests are made for real.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using CefSharp.Wpf;
using Fenvato.Logging;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.SmartpointPro.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.HybridCommonModule.Enums
{
    public enum HttpMethods
    {
        GET,
    }
}

namespace Fenvato.Smartpoint.HybridCommonModule.Models
{
    /// <summary>
    /// What a plug-in opens the browser window with.
    /// </summary>
    public class BrowserParameters
    {
    }
}

namespace Fenvato.Smartpoint.HybridCommonModule.Wrappers
{
    public static class ApplicationsInsightsTraceListenerWrapper
    {
        private static readonly string DesktopSessionId = Guid.NewGuid().ToString();

        public static void TraceEvent(string eventName, TraceCustomEvent.EventType eventType, string category, string id) =>
            HostOutput.Write("telemetry", category + " " + eventName + " " + eventType);

        public static string GetDesktopSessionId() => DesktopSessionId;
    }
}

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IPnrHelperWrapper
    {
        void SubscribeOnBookingFileDisplayed(EventHandler<BookingFileDisplayedEventArgs> handler);

        void ResetLastPnrLocator();

        BookingFile GetCurrentBookingFile();

        ObservableCollection<object> GetCurrentPnrContextualToolbar();

        void RefreshPnrViewer();

        string GetCurrentRecordLocator();
    }

    public interface IUIHelperWrapper
    {
        IEnumerable<ISmartTerminalWindow> GetSmartTerminalWindows();

        ISmartTerminalWindow GetCurrentSmartTerminalWindow();

        void SuscribeOnCreateSmartpointWindow(EventHandler handler);

        void SubscribeOnGridViewOpen(EventHandler<UIHelperArgs> handler);

        void SubscribeOnGridViewClosed(EventHandler<UIHelperArgs> handler);

        void ShowMessageInTerminal(string message);

        void ShowMessage(string message);

        ObservableCollection<object> GetCommandToolbar();

        ObservableCollection<object> GetHeaderToolbar();

        SmartBrowserWindow GetSmartBrowserWindow();

        IWpfWebBrowser GetSmartChromiumWebBrowser();

        void ShowBrowserWindow();

        void HideBrowserWindow();

        bool IsPricing();

        bool IsFareShop();

        string GetLastEntry();

        string GetCurrentPcc();

        string GetWorkflowId();

        string GetCurrentGds();

        string GetGtid();

        string GetAgencyCountry();

        string GetAgencyCity();

        string GetAgencyState();

        string GetAgentSignOnInformation();

        string GetCurrentWorkArea();
    }

    public interface IEnvHelperWrapper
    {
        void AddEnvSelectorInAllWindows(IEnumerable<ISmartTerminalWindow> windows);

        void ShowOrHideEnvironmentSelector(string command);
    }

    public interface IBrowserHelperWrapper
    {
        Dictionary<string, object> CommonSettings { get; }

        void UpdateConnection(string routeOption);

        void Open(BrowserParameters parameters, string url, Dictionary<string, object> settings, object callback);
    }

    public interface IInfoHelperWrapper
    {
        string GetSmartpointTheme();

        string GetSmartpointDesktopVersion();
    }

    public interface IWebRequestWrapper
    {
        WebRequest Create(string url, HttpMethods method);

        WebResponse GetResponse(WebRequest request, string id);
    }

    /// <summary>
    /// The members of IUIHelperWrapper that name WPF types. The stand-in keeps one search menu a
    /// control; its left toolbar holds nothing.
    /// </summary>
    public static class UIHelperWrapperExtensions
    {
        private static readonly ConditionalWeakTable<SmartpointUserControl, MenuItem> SearchMenus = new ConditionalWeakTable<SmartpointUserControl, MenuItem>();

        public static MessageBoxResult ShowResultMessageWithIcon(this IUIHelperWrapper wrapper, string message, MessageBoxButton button, MessageBoxImage image) =>
            new SmartpointCoreService().ShowMessageBox(message, button, image);

        public static void SetMenuItemInSearchMenu(this IUIHelperWrapper wrapper, SmartMenuItem menuItem, SmartpointUserControl control)
        {
            HostOutput.Write("menu", menuItem.Header + " added");
            wrapper.GetSearchMenu(control).Add(menuItem);
        }

        public static bool GetMenuItemsFromLeftToolbar(this IUIHelperWrapper wrapper, SmartpointUserControl control, string header) => false;

        public static ItemCollection GetSearchMenu(this IUIHelperWrapper wrapper, SmartpointUserControl control) => SearchMenus.GetOrCreateValue(control).Items;

        public static ItemCollection GetSearchGridViewMenu(this IUIHelperWrapper wrapper, SmartpointUserControl control) => wrapper.GetSearchMenu(control);
    }

    public class PnrHelperWrapper : IPnrHelperWrapper
    {
        private readonly ObservableCollection<object> contextualToolbar = new ObservableCollection<object>();

        private event EventHandler<BookingFileDisplayedEventArgs> BookingFileDisplayed;

        public void SubscribeOnBookingFileDisplayed(EventHandler<BookingFileDisplayedEventArgs> handler) => BookingFileDisplayed += handler;

        /// <summary>
        /// Host side: the PNR viewer has displayed the booking.
        /// </summary>
        public void RaiseBookingFileDisplayed(BookingFile bookingFile) =>
            BookingFileDisplayed?.Invoke(this, new BookingFileDisplayedEventArgs { BookingFile = bookingFile });

        public void ResetLastPnrLocator() => HostOutput.Write("pnr", "last locator reset");

        public BookingFile GetCurrentBookingFile() => HostConnection.Booking;

        public ObservableCollection<object> GetCurrentPnrContextualToolbar() => contextualToolbar;

        public void RefreshPnrViewer() => HostOutput.Write("pnr", "viewer refreshed");

        public string GetCurrentRecordLocator() => GetCurrentBookingFile()?.RecordLocator;
    }

    /// <summary>
    /// No agent is signed on and no terminal or browser window is open here: those answers are
    /// empty. The screen state is what the host has set.
    /// </summary>
    public class UIHelperWrapper : IUIHelperWrapper
    {
        private readonly ObservableCollection<object> commandToolbar = new ObservableCollection<object>();
        private readonly ObservableCollection<object> headerToolbar = new ObservableCollection<object>();

        public List<Delegate> Subscribers { get; } = new List<Delegate>();

        public bool Pricing { get; set; }

        public bool FareShop { get; set; }

        public string LastEntry { get; set; }

        public IEnumerable<ISmartTerminalWindow> GetSmartTerminalWindows() => Enumerable.Empty<ISmartTerminalWindow>();

        public ISmartTerminalWindow GetCurrentSmartTerminalWindow() => null;

        public void SuscribeOnCreateSmartpointWindow(EventHandler handler) => Subscribers.Add(handler);

        public void SubscribeOnGridViewOpen(EventHandler<UIHelperArgs> handler) => Subscribers.Add(handler);

        public void SubscribeOnGridViewClosed(EventHandler<UIHelperArgs> handler) => Subscribers.Add(handler);

        public void ShowMessageInTerminal(string message) => HostOutput.Write("terminal", message);

        public void ShowMessage(string message) => HostOutput.Write("message", message);

        public ObservableCollection<object> GetCommandToolbar() => commandToolbar;

        public ObservableCollection<object> GetHeaderToolbar() => headerToolbar;

        public SmartBrowserWindow GetSmartBrowserWindow() => null;

        public IWpfWebBrowser GetSmartChromiumWebBrowser() => null;

        public void ShowBrowserWindow() => HostOutput.Write("browser", "shown");

        public void HideBrowserWindow() => HostOutput.Write("browser", "hidden");

        public bool IsPricing() => Pricing;

        public bool IsFareShop() => FareShop;

        public string GetLastEntry() => LastEntry;

        public string GetCurrentPcc() => null;

        public string GetWorkflowId() => null;

        public string GetCurrentGds() => null;

        public string GetGtid() => null;

        public string GetAgencyCountry() => null;

        public string GetAgencyCity() => null;

        public string GetAgencyState() => null;

        public string GetAgentSignOnInformation() => null;

        public string GetCurrentWorkArea() => null;
    }

    public class EnvHelperWrapper : IEnvHelperWrapper
    {
        public void AddEnvSelectorInAllWindows(IEnumerable<ISmartTerminalWindow> windows) =>
            HostOutput.Write("environment", "selector added to " + windows.Count() + " windows");

        public void ShowOrHideEnvironmentSelector(string command) => HostOutput.Write("environment", "selector for " + command);
    }

    public class BrowserHelperWrapper : IBrowserHelperWrapper
    {
        public Dictionary<string, object> CommonSettings { get; } = new Dictionary<string, object>();

        public void UpdateConnection(string routeOption) => HostOutput.Write("browser", "connection updated on " + routeOption);

        public void Open(BrowserParameters parameters, string url, Dictionary<string, object> settings, object callback) =>
            HostOutput.Write("browser", "opened " + url + " with " + string.Join(", ", settings.Keys));
    }

    public class InfoHelperWrapper : IInfoHelperWrapper
    {
        public string Theme { get; set; } = string.Empty;

        public string GetSmartpointTheme() => Theme;

        public string GetSmartpointDesktopVersion() => typeof(HostPlugin).Assembly.GetName().Version.ToString();
    }

    public class WebRequestWrapper : IWebRequestWrapper
    {
        /// <summary>
        /// A relative address is taken from the host's folder.
        /// </summary>
        public WebRequest Create(string url, HttpMethods method)
        {
            Uri address = Uri.TryCreate(url, UriKind.Absolute, out Uri absolute) ? absolute : new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, url));
            WebRequest request = WebRequest.Create(address);
            request.Method = method.ToString();
            return request;
        }

        /// <summary>
        /// The response, or null when the request fails.
        /// </summary>
        public WebResponse GetResponse(WebRequest request, string id)
        {
            try
            {
                return request.GetResponse();
            }
            catch (WebException e)
            {
                HostOutput.Write("web", e.Message);
                return null;
            }
        }
    }
}
