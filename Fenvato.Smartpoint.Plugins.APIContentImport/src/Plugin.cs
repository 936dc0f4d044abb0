/*
 * Adds a rail booking import to the Smartpoint desktop and exposes it as the invokable command
 * "APICONTENTIMPORT_BOOKING". The constructor registers wrappers and services with the shared
 * container builder. Execute subscribes to panel-opened and plugins-loaded events, and the
 * plugins-loaded handler resolves the services into static properties and hooks terminal and
 * session events. Those events add an import entry to each terminal window's PNR menu and PNR
 * custom toolbar, or register a toolbar command in a multi-window layout, and remove it on
 * sign-off. Any handler that reads smartpointCoreService needs it set first, by OnPluginsLoaded or
 * SetSmartpointCoreService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Utilities;
using Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces;
using Fenvato.Smartpoint.Plugins.APIContentImport.Properties;
using Fenvato.Smartpoint.Plugins.APIContentImport.Services;
using Fenvato.Smartpoint.Plugins.APIContentImport.ViewModels;
using Fenvato.Smartpoint.Plugins.APIContentImport.Wrappers;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Request;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Response;
using Fenvato.SmartpointPro.Container;
using Fenvato.SmartpointPro.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Factory;

namespace Fenvato.Smartpoint.Plugins.APIContentImport
{
    /// <summary>
    /// Plugin class implementation
    /// </summary>
    [SmartPointPluginAttribute(Id = "{30289A0C-150E-43A1-AB39-E9446AEBC9E5}",
                                Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
                                Developer = "Sam Example",
                                Company = "Fenvato",
                                Description = "API Content Import",
                                Version = "1.0",
                                Build = "1")]
    public class Plugin : HostPlugin
    {
        #region Constants

        /// <summary>
        /// Keys ImportBooking reads from its parameter dictionary. All four must hold non-empty
        /// strings before the import service is called.
        /// </summary>
        private const string ProviderCodeKey = "providerCode";
        private const string VendorCodeKey = "vendorCode";
        private const string VendorNameKey = "vendorName";
        private const string VendorLocatorKey = "vendorLocator";
        /// <summary>
        /// Keys of the dictionary returned by CreateResponseDictionary, one for each property of
        /// the import response.
        /// </summary>
        private const string StatusKey = "Status";
        private const string ErrorsKey = "Errors";
        private const string WarningsKey = "Warnings";
        private const string ImportBookingServiceName = "ImportBooking";
        /// <summary>
        /// Key of the optional process-message map. It is passed through only when its value is a
        /// Dictionary&lt;string, string&gt;.
        /// </summary>
        private const string ProcessMessagesKey = "procesMessages";

        #endregion

        #region Private Attributes

        /// <summary>
        /// Set by OnPluginsLoaded or SetSmartpointCoreService. Every menu, toolbar and terminal
        /// handler below reads it for the layout, the windows and the tenant's rail authorization.
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;

        #endregion

        #region Constructor

        /// <summary>
        /// Registration goes into PnrAssistContainer.Builder here, so the types are in place when
        /// OnPluginsLoaded initializes the container and resolves them.
        /// </summary>
        public Plugin()
        {
            RegisterWrappers();
            RegisterServices();
        }

        #endregion

        #region Public Attributes

        /// <summary>
        /// Static, so every Plugin instance shares one set of services. OnPluginsLoaded overwrites
        /// them with resolved instances, and the Set methods let a caller supply others.
        /// </summary>
        public static IImportBookingService ImportBookingService { get; set; }
        public static IEnvironmentHelperWrapper EnvironmentHelperWrapper { get; set; }
        public static IBookingFileService BookingFileService { get; set; }

        #endregion

        #region Protected Attributes

        /// <summary>
        /// PNR menu of the grid terminal control in the left panel. It is looked up once while
        /// null, then reused for later adds and for removal on sign-off.
        /// </summary>
        protected static SmartMenuItem SmartMenuPNRItem { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Executes the Import Booking Service
        /// </summary>
        /// <param name="pluginSender">Plugin that invokes the method</param>
        /// <param name="parameter">Parameters used in Import Booking service</param>
        /// <returns>Import Booging Service Response (Status,Errors,Warnings)</returns>
        [PluginInvokedMethod(Command = "APICONTENTIMPORT_BOOKING")]
        public Dictionary<string, object> ImportBooking(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            // Stays empty when the dialog is shown or the parameters are incomplete, so callers
            // get an empty dictionary rather than null.
            Dictionary<string, object> resultDictionary = new Dictionary<string, object>();

            // Compared case-insensitively, so the "TRUE" sent by RegisterPlugin opens the dialog
            // instead of running an import.
            if (parameter != null && parameter.ContainsKey("SHOW_DIALOG") && parameter["SHOW_DIALOG"] != null && parameter["SHOW_DIALOG"].ToString().Equals("true", StringComparison.InvariantCultureIgnoreCase))
            {
                UIHelper.Instance.CloseToggleButton();
                ImportBookingService.ShowRailImportBookingDialog();
            }
            else
            {
                string[] parameterKeys = { ProviderCodeKey, VendorCodeKey, VendorNameKey, VendorLocatorKey };

                // If any key is missing, non-string or empty, nothing is imported. For example,
                // vendorLocator set to "" gives an empty result.
                if (parameter != null && parameterKeys.All(key => parameter.ContainsKey(key) &&
                                                                     parameter[key] is string &&
                                                                     !string.IsNullOrEmpty(parameter[key].ToString())))
                {
                    // A value of any other type, or a missing key, passes null to the import
                    // service.
                    var processMessages = parameter.ContainsKey(ProcessMessagesKey) && parameter[ProcessMessagesKey] is Dictionary<string, string>
                        ? (Dictionary<string, string>)parameter[ProcessMessagesKey]
                        : null;

                    var importResponse = ImportBookingService.ImportBooking(parameter[ProviderCodeKey].ToString(), parameter[VendorCodeKey].ToString(),
                                                                            parameter[VendorNameKey].ToString(), parameter[VendorLocatorKey].ToString(), processMessages);

                    // Only reached after a successful parameter check, so a result with Status,
                    // Errors and Warnings means the service was actually called.
                    resultDictionary = CreateResponseDictionary(importResponse);
                }
            }

            return resultDictionary;
        }

        /// <summary>
        /// Implement plugin entry point action
        /// </summary>
        public override void Execute()
        {
            // The plugin entry point. Only these two events are hooked here; the rest are hooked
            // once OnPluginsLoaded has the core service.
            UIHelper.Instance.OnPanelOpened += OnPanelOpened;
            CoreHelper.Instance.OnPluginsLoaded += OnPluginsLoaded;
        }

        /// <summary>
        /// Each setter ignores null and keeps the current value, so passing null cannot clear a
        /// service.
        /// </summary>
        public void SetImportBookingService(IImportBookingService importBookingService)
        {
            if (importBookingService != null)
            {
                ImportBookingService = importBookingService;
            }
        }

        public void SetEnvironmentHelperWrapper(IEnvironmentHelperWrapper environmentHelperWrapper)
        {
            if (environmentHelperWrapper != null)
            {
                EnvironmentHelperWrapper = environmentHelperWrapper;
            }
        }

        public void SetBookingFileService(IBookingFileService bookingFileService)
        {
            if (bookingFileService != null)
            {
                BookingFileService = bookingFileService;
            }
        }

        public void SetSmartpointCoreService(ISmartpointCoreService smartpointCoreService)
        {
            if (smartpointCoreService != null)
            {
                this.smartpointCoreService = smartpointCoreService;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Initializes the container only if it is not yet built, then resolves all four services.
        /// The core service must be resolved before its events can be subscribed to below.
        /// </summary>
        private void OnPluginsLoaded(object sender, CoreHelperEventArgs e)
        {
            if (!PnrAssistContainer.IsInitialized)
            {
                PnrAssistContainer.Initialize();
            }

            ImportBookingService = PnrAssistContainer.Instance.Resolve<IImportBookingService>();
            EnvironmentHelperWrapper = PnrAssistContainer.Instance.Resolve<IEnvironmentHelperWrapper>();
            BookingFileService = PnrAssistContainer.Instance.Resolve<IBookingFileService>();
            smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();

            smartpointCoreService.OnTerminalPreSend += OnTerminalPreSend;
            smartpointCoreService.OnSmartpointReady += OnSmartpointReady;
            smartpointCoreService.OnUserEmulated += OnUserEmulated;
            smartpointCoreService.OnWorkareaChanged += OnWorkareaChanged;
            smartpointCoreService.OnUserSignedOff += OnUserSignedOff;
        }

        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Exact, case-sensitive match on "#IMPORT", and only for tenants authorized for
            // non-host rail content. Other entries pass through untouched.
            if (e.TerminalEntry.Equals("#IMPORT") && smartpointCoreService.CurrentTenantHelper.IsNonHostContentRailAuthorized())
            {
                // Marking the entry handled and blanking it keeps it from going to the host. The
                // dialog then opens and the terminal input is cleared.
                e.Handled = true;
                e.TerminalEntry = string.Empty;
                ShowRailImportBookingDialog();
                smartpointCoreService.ClearCurrentTEControl();
            }
        }

        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // Window-activation tracking starts only once Smartpoint is ready, and then the
            // entries are added to every existing window.
            UIHelper.Instance.OnTerminalWindowActivated += OnTerminalWindowActivated;
            AddMenuItemToAllTerminalWindows();
        }

        private void OnPanelOpened(object sender, UIHelperArgs e)
        {
            AddMenuItemToAllTerminalWindows();
        }

        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            AddMenuItemToAllTerminalWindows();
        }

        private void OnUserSignedOff(object sender, CoreHelperEventArgs e)
        {
            RemoveMenuItemFromAllTerminalWindows();
        }

        private void OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            AddMenuItemToAllTerminalWindows();
        }

        private void OnTerminalWindowActivated(object sender, EventArgs e)
        {
            // In a multi-window layout the entry lives on the toolbar registration, so activation
            // adds nothing.
            if (!smartpointCoreService.IsMultiWindowLayout)
                AddMenuItemToAllTerminalWindows();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called from the ready, panel, emulation, workarea and activation events. In a
        /// single-window layout it refreshes each window's PNR menu and toolbar button; otherwise
        /// it registers the toolbar command.
        /// </summary>
        private void AddMenuItemToAllTerminalWindows()
        {
            try
            {
                if (!smartpointCoreService.IsMultiWindowLayout)
                {
                    foreach (var terminalWindow in smartpointCoreService.SmartTerminalWindows)
                    {
                        AddImportMenuToSmartTerminalWindow(terminalWindow);
                        AddInPnrCustomToolBarDialogs(terminalWindow);
                    }
                }
                else
                {
                    RegisterPlugin();
                }
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                // Only a not-signed-on user is logged and swallowed here; any other exception
                // reaches the event's raiser.
                Helpers.Tracing.LogError(ex, NonLocalizableResources.ERRORTOTRACE);
            }
        }

        /// <summary>
        /// Reverses AddMenuItemToAllTerminalWindows on sign-off. In a single-window layout it also
        /// clears the cached grid PNR menu; in a multi-window layout it unregisters by code.
        /// </summary>
        private void RemoveMenuItemFromAllTerminalWindows()
        {
            if (!smartpointCoreService.IsMultiWindowLayout)
            {
                foreach (var terminalWindow in smartpointCoreService.SmartTerminalWindows)
                {
                    RemoveMenuItemFromPNRMenu(terminalWindow);
                    RemoveButtonFromPNRCustomToolbar(terminalWindow);
                }

                RemoveMenuItemFromMenuControl(SmartMenuPNRItem);
            }
            else
            {
                UnregisterPlugin();
            }
        }

        private void AddImportMenuToSmartTerminalWindow(ISmartTerminalWindow window)
        {
            // Removing first keeps repeated calls from duplicating the item. It also drops the
            // item when the tenant is no longer authorized, since re-adding depends on that check.
            RemoveMenuItemFromPNRMenu(window);

            if (window.Content != null)
            {
                // A SmartpointUserControl whose left panel is an area control gets the item added
                // to the grid terminal menu inside it as well.
                if (window.Content is SmartpointUserControl userControl)
                {
                    if (userControl.LeftPanel is ISmartAreaControl leftUserControl)
                    {
                        AddImportMenuToAreaControl(leftUserControl);
                    }
                }
            }

            if (smartpointCoreService.CurrentTenantHelper.IsNonHostContentRailAuthorized() && window != null && window.SmartpointUserControl.SmartTerminalMenu != null)
            {
                SmartMenuItem pnrMenuItem = GetPNRMenuItem(window);
                var importBookingMenuItem = CreateImportBookingMenuItem();

                // Duplicates are detected by the item Name, case-insensitively, so a window ends
                // up with at most one import item.
                if (pnrMenuItem != null && !pnrMenuItem.Items.OfType<SmartMenuItem>().Any(menuItem => menuItem.Name.Equals(importBookingMenuItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                {
                    pnrMenuItem.Items.Add(importBookingMenuItem);
                }
            }
        }

        private void RemoveMenuItemFromPNRMenu(ISmartTerminalWindow window)
        {
            SmartMenuItem pnrMenuItem = GetPNRMenuItem(window);
            RemoveMenuItemFromMenuControl(pnrMenuItem);
        }

        /// <summary>
        /// Removes only the first item named NAME_IMPORTMENUITEM, and does nothing for a null menu.
        /// </summary>
        private void RemoveMenuItemFromMenuControl(SmartMenuItem pnrMenuItem)
        {
            if (pnrMenuItem != null)
            {
                if (pnrMenuItem.Items.OfType<SmartMenuItem>().Any(menuItem => menuItem.Name.Equals(NonLocalizableResources.NAME_IMPORTMENUITEM, StringComparison.InvariantCultureIgnoreCase)))
                {
                    SmartMenuItem menuItemToRemove = pnrMenuItem.Items.OfType<SmartMenuItem>().First(menuItem => menuItem.Name.Equals(NonLocalizableResources.NAME_IMPORTMENUITEM, StringComparison.InvariantCultureIgnoreCase));
                    pnrMenuItem.Items.Remove(menuItemToRemove);
                }
            }
        }

        /// <summary>
        /// The CODE "0450.00" identifies this registration, and UnregisterPlugin sends the same
        /// code. INVOKED_METHOD routes clicks back to ImportBooking, and SHOW_DIALOG makes that
        /// call open the dialog.
        /// </summary>
        private void RegisterPlugin()
        {
            var pluginInfo = new Dictionary<string, object>();
            pluginInfo.Add("CODE", "0450.00");
            pluginInfo.Add("DESCRIPTION", "API Content Import");
            pluginInfo.Add("INVOKED_METHOD", "APICONTENTIMPORT_BOOKING");
            pluginInfo.Add("FLEXTOOLBAR_MENUITEM", Resources.MENU_RAILIMPORTBOOKING);
            pluginInfo.Add("SHOW_DIALOG", "TRUE");

            CoreHelper.Instance.InvokePluginCommand("APIRAIL_TOOLBAR_MENUITEM_REGISTER", pluginInfo, this);
        }

        private void UnregisterPlugin()
        {
            var pluginInfo = new Dictionary<string, object>();
            pluginInfo.Add("CODE", "0450.00");

            CoreHelper.Instance.InvokePluginCommand("APIRAIL_TOOLBAR_MENUITEM_UNREGISTER", pluginInfo, this);
        }

        /// <summary>
        /// Returns null when the window or its terminal menu is missing, or when no top-level item
        /// has the PNR menu header.
        /// </summary>
        private SmartMenuItem GetPNRMenuItem(ISmartTerminalWindow window)
        {
            SmartMenuItem pnrMenuItem = null;

            if (window != null && window.SmartpointUserControl.SmartTerminalMenu != null)
            {
                pnrMenuItem = GetMenuFromSmartTerminalMenu(window.SmartpointUserControl.SmartTerminalMenu, Fenvato.Smartpoint.Properties.Resources.PNR_MENU);
            }

            return pnrMenuItem;
        }

        /// <summary>
        /// Same lookup as the window overload, but on the top menu of a grid terminal control.
        /// </summary>
        private SmartMenuItem GetPNRMenuItem(SmartTerminalGridControl smartTerminalGridControl)
        {
            SmartMenuItem pnrMenuItem = null;

            if (smartTerminalGridControl != null && smartTerminalGridControl.TopMenuControl != null)
            {
                pnrMenuItem = GetMenuFromSmartTerminalMenu(smartTerminalGridControl.TopMenuControl, Fenvato.Smartpoint.Properties.Resources.PNR_MENU);
            }

            return pnrMenuItem;
        }

        private SmartMenuItem GetMenuFromSmartTerminalMenu(SmartTerminalMenu menuControl, string menuHeader)
        {
            SmartMenuItem pnrMenuItem = null;

            if (menuControl != null && menuControl.Items != null && menuControl.Items.OfType<SmartMenuItem>().Any())
            {
                // Headers are matched by string value, case-insensitively, and the first match
                // wins.
                pnrMenuItem = menuControl.Items.OfType<SmartMenuItem>().FirstOrDefault(menu => menu.Header.ToString().Equals(menuHeader, StringComparison.InvariantCultureIgnoreCase));
            }

            return pnrMenuItem;
        }

        /// <summary>
        /// Builds a new item on each call. Its Name is the key the add and remove methods use to
        /// find it, and a click opens the dialog.
        /// </summary>
        private SmartMenuItem CreateImportBookingMenuItem()
        {
            var importBookingMenuItem = new SmartMenuItem { Name = NonLocalizableResources.NAME_IMPORTMENUITEM, Header = Resources.MENU_RAILIMPORTBOOKING };
            importBookingMenuItem.Click += (a, e) =>
            {
                ShowRailImportBookingDialog();
            };

            return importBookingMenuItem;
        }

        private void AddInPnrCustomToolBarDialogs(ISmartTerminalWindow window)
        {
            // As with the menu, the old button is removed first, so an unauthorized tenant is left
            // without one.
            RemoveButtonFromPNRCustomToolbar(window);
            var pnrCustomToolbarDialogs = window.PnrCustomToolbar.FirstOrDefault(button => button is PnrCustomToolbarDialogs);

            if (smartpointCoreService.CurrentTenantHelper.IsNonHostContentRailAuthorized() && pnrCustomToolbarDialogs != null)
            {
                // The toolbar dialog's View is treated as a StackPanel, and a button is added only
                // if none with the import name is there already.
                if (!(pnrCustomToolbarDialogs.View as StackPanel).Children.OfType<Button>().Any(button => button.Name.Equals(NonLocalizableResources.NAME_IMPORTMENUITEM, StringComparison.InvariantCultureIgnoreCase)))
                {
                    (pnrCustomToolbarDialogs.View as StackPanel).Children.Add(CreateImportBookingButton());
                }
            }
        }

        /// <summary>
        /// Handles the grid terminal control in a window's left panel. Its PNR menu is cached in
        /// SmartMenuPNRItem, cleared of the import item, then given a fresh one when authorized.
        /// </summary>
        private void AddImportMenuToAreaControl(ISmartAreaControl areaControl)
        {
            if (areaControl != null && areaControl.Content != null)
            {
                SmartTerminalGridControl gridTerminalControl = areaControl.Content as SmartTerminalGridControl;

                if (gridTerminalControl != null)
                {
                    if (SmartMenuPNRItem == null)
                    {
                        SmartMenuPNRItem = GetPNRMenuItem(gridTerminalControl);
                    }

                    RemoveMenuItemFromMenuControl(SmartMenuPNRItem);

                    if (smartpointCoreService.CurrentTenantHelper.IsNonHostContentRailAuthorized())
                    {
                        var importBookingMenuItem = CreateImportBookingMenuItem();

                        if (SmartMenuPNRItem != null && !SmartMenuPNRItem.Items.OfType<SmartMenuItem>().Any(menuItem => menuItem.Name.Equals(importBookingMenuItem.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            SmartMenuPNRItem.Items.Add(importBookingMenuItem);
                        }
                    }
                }
            }
        }

        #region Register Wrappers/Services

        /// <summary>
        /// Both wrappers are single instances, so every resolve of the interface returns the same
        /// object.
        /// </summary>
        private void RegisterWrappers()
        {
            PnrAssistContainer.Builder.RegisterType<ShoppingHelperWrapper>().As<IShoppingHelperWrapper>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<EnvironmentHelperWrapper>().As<IEnvironmentHelperWrapper>().SingleInstance();
        }

        private void RegisterServices()
        {
            // The import factory is exposed only as the content broker's IBaseFactory, as a single
            // instance.
            PnrAssistContainer.Builder.RegisterType<ImportBookingFactory>().As<Fenvato.TravelData.ContentBroker.Interfaces.IBaseFactory>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<ImportBookingService>().As<IImportBookingService>().SingleInstance();
            // With no lifetime set, Autofac's default applies and each resolve creates a new view
            // model.
            PnrAssistContainer.Builder.RegisterType<ImportBookingViewModel>();
        }

        #endregion

        #region CreateImportBookingResponse

        /// <summary>
        /// Copies Status, Errors and Warnings from the import response into the plugin result under
        /// the constant keys.
        /// </summary>
        private Dictionary<string, object> CreateResponseDictionary(BaseResponse importResponse)
        {
            return new Dictionary<string, object>
            {
                { StatusKey , importResponse.Status },
                { ErrorsKey, importResponse.Errors },
                { WarningsKey, importResponse.Warnings }
            };
        }

        #endregion

        #region RemoveButtonFromPnrCustomToolbar

        private void RemoveButtonFromPNRCustomToolbar(ISmartTerminalWindow window)
        {
            // Finds the first toolbar entry of type PnrCustomToolbarDialogs. Windows without one
            // are skipped.
            var pnrCustomToolbarDialogs = window.PnrCustomToolbar.FirstOrDefault(button => button is PnrCustomToolbarDialogs);

            if (pnrCustomToolbarDialogs != null)
            {
                if ((pnrCustomToolbarDialogs.View as StackPanel).Children.OfType<Button>().Any(button => button.Name.Equals(NonLocalizableResources.NAME_IMPORTMENUITEM, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // Only the first button with the import name is removed, matching the single
                    // button AddInPnrCustomToolBarDialogs adds.
                    var buttonToRemove = (pnrCustomToolbarDialogs.View as StackPanel).Children.OfType<Button>().First(button => button.Name.Equals(NonLocalizableResources.NAME_IMPORTMENUITEM, StringComparison.InvariantCultureIgnoreCase));
                    (pnrCustomToolbarDialogs.View as StackPanel).Children.Remove(buttonToRemove);
                }
            }
        }

        private Button CreateImportBookingButton()
        {
            Button importBookingButton = new Button { Name = NonLocalizableResources.NAME_IMPORTMENUITEM };

            // Uses the application's "ButtonContext" style when that resource exists; otherwise
            // the button keeps its default style.
            if (System.Windows.Application.Current.Resources.Contains("ButtonContext"))
            {
                var style = System.Windows.Application.Current.Resources["ButtonContext"] as Style;
                importBookingButton.Style = style;
            }

            importBookingButton.Content = Resources.MENU_RAILIMPORTBOOKING;
            // Clicking opens the same dialog as the menu item and the "#IMPORT" terminal entry.
            importBookingButton.Click += (a, e) => { ShowRailImportBookingDialog(); };
            return importBookingButton;
        }

        #endregion

        /// <summary>
        /// Each UI entry point goes through this method to the static import service, which must
        /// already be set by OnPluginsLoaded or SetImportBookingService.
        /// </summary>
        private void ShowRailImportBookingDialog()
        {
            ImportBookingService.ShowRailImportBookingDialog();
        }

        #endregion
    }
}
