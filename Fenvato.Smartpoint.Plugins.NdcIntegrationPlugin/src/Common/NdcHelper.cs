/*
 * Puts an NdcSearchMenuItem into the search menus of terminal windows and shows or hides the
 * plugin's toolbar button. Whether the theme string from _infoHelperWrapper contains
 * UnlocalizableResources.NdcThemeCheck decides whether the header toolbar or the command toolbar
 * is used. It also decides how an existing menu entry is detected. Every Add method calls
 * NdcMenuExists before CreateNdcMenuItem so that a window is not given a second entry. Two further
 * methods clear the terminal and close the browser window if one is open.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.ViewModels;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common
{
    public class NdcHelper
    {
        private readonly IUIHelperWrapper _uiHelperWrapper;
        private readonly IInfoHelperWrapper _infoHelperWrapper;

        public NdcHelper(IInfoHelperWrapper infoHelperWrapper, IUIHelperWrapper uiHelperWrapper)
        {
            _infoHelperWrapper = infoHelperWrapper;
            _uiHelperWrapper = uiHelperWrapper;
        }

        /// <summary>
        /// Adds a new item on every call without checking, so callers are expected to test
        /// NdcMenuExists first.
        /// </summary>
        public void CreateNdcMenuItem(SmartpointUserControl smartpointUserControl)
        {
            var ndcMenuItem = new NdcSearchMenuItem();
            _uiHelperWrapper.SetMenuItemInSearchMenu(ndcMenuItem, smartpointUserControl);
        }

        internal void AddNdcSearchInAllWindows(IEnumerable<ISmartTerminalWindow> smartTerminalWindows)
        {
            // A null sequence is ignored; each window in it is checked separately, so only windows
            // still lacking the entry get one.
            if (smartTerminalWindows != null)
            {
                foreach (var terminalWindow in smartTerminalWindows)
                {
                    if (!NdcMenuExists(terminalWindow.SmartpointUserControl))
                    {
                        CreateNdcMenuItem(terminalWindow.SmartpointUserControl);
                    }
                }
            }
        }

        internal void AddNdcSearchInWindow(ISmartTerminalWindow terminalWindow)
        {
            if (terminalWindow != null)
            {
                if (!NdcMenuExists(terminalWindow.SmartpointUserControl))
                {
                    CreateNdcMenuItem(terminalWindow.SmartpointUserControl);
                }
            }
        }

        /// <summary>
        /// Used for controls shown in grid view; GetMenuItems picks the grid search menu for them.
        /// </summary>
        internal void AddNdcSearchInGridWindow(SmartpointUserControl smartpointUserControl)
        {
            if (!NdcMenuExists(smartpointUserControl))
            {
                CreateNdcMenuItem(smartpointUserControl);
            }
        }

        /// <summary>
        /// The entry counts as present in two cases. The first is when the control's search menu
        /// already contains an NdcSearchMenuItem. The second is when the theme contains
        /// NdcThemeCheck and the left toolbar reports an item with NdcSearchMenuItemText. The theme
        /// test runs only when the first case is false.
        /// </summary>
        internal bool NdcMenuExists(SmartpointUserControl smartpointUserControl)
        {
            var menuItems = GetMenuItems(smartpointUserControl);

            return (menuItems != null && menuItems.OfType<NdcSearchMenuItem>().Any()) || (_infoHelperWrapper.GetSmartpointTheme().Contains(UnlocalizableResources.NdcThemeCheck) && SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().GetMenuItemsFromLeftToolbar(smartpointUserControl, UnlocalizableResources.NdcSearchMenuItemText));
        }

        internal void ShowNdcButton()
        {
            var ndcCommandToolbarButtonViewModel = new NdcCommandToolbarButtonViewModel();
            var ndcSmartTileViewButtonViewModel = new NdcSmartTileViewButtonViewModel();
            // Uses the same theme test as HideNdcButton, so a show and a later hide under the same
            // theme act on the same toolbar.
            if (_infoHelperWrapper.GetSmartpointTheme().Contains(UnlocalizableResources.NdcThemeCheck))
            {
                SmartpointContainer.Instance.Resolve<ButtonController>().ShowNdcHeaderToolbarButton(ndcSmartTileViewButtonViewModel);
            }
            else
            {
                SmartpointContainer.Instance.Resolve<ButtonController>().ShowNdcSideToolbarButton(ndcCommandToolbarButtonViewModel);
            }
        }

        internal void HideNdcButton()
        {
            // If the theme changed since ShowNdcButton, this targets the other toolbar and the
            // shown button stays.
            if (_infoHelperWrapper.GetSmartpointTheme().Contains(UnlocalizableResources.NdcThemeCheck))
            {
                SmartpointContainer.Instance.Resolve<ButtonController>().HideNdcHeaderToolbarButton();
            }
            else
            {
                SmartpointContainer.Instance.Resolve<ButtonController>().HideNdcSideToolbarButton();
            }
        }

        internal void ClearTerminal()
        {
            // Clears the terminal by sending an empty message through ShowMessageInTerminal.
            _uiHelperWrapper.ShowMessageInTerminal(string.Empty);
        }

        internal void CleanupNdcWindow()
        {
            var smartBrowserWindow = _uiHelperWrapper.GetSmartBrowserWindow();
            // When no browser window is returned, nothing is closed.
            smartBrowserWindow?.Close();
        }

        /// <summary>
        /// Returns null for a null control. Otherwise it returns the grid search menu in grid view,
        /// or the search menu of CurrentTEControl's control.
        /// </summary>
        private ItemCollection GetMenuItems(SmartpointUserControl smartpointUserControl)
        {
            ItemCollection menuItems = null;

            if (smartpointUserControl != null)
            {
                if (smartpointUserControl.IsInGridView)
                {
                    menuItems = _uiHelperWrapper.GetSearchGridViewMenu(smartpointUserControl);
                }
                else
                {
                    menuItems = _uiHelperWrapper.GetSearchMenu(smartpointUserControl.CurrentTEControl.SmartpointUserControl);
                }
            }

            return menuItems;
        }
    }
}
