// Stand-in for the host's UI helper (Fenvato.Smartpoint.Helpers.UI): its window events, the
// current terminal, the host's windows and the toolbar's toggle button. UI calls write to
// HostOutput; members that name WPF types fail only when called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.SmartpointPro.Framework.Interfaces;

namespace Fenvato.Smartpoint.Helpers.UI
{
    public class UIHelperArgs : EventArgs
    {
    }

    public class UIHelper
    {
        public static UIHelper Instance { get; } = new UIHelper();

        /// <summary>
        /// The terminal the agent works in.
        /// </summary>
        public TEControl CurrentTEControl { get; set; } = new TEControl();

        /// <summary>
        /// The host's open windows.
        /// </summary>
        public List<ISmartpointWindow> SmartpointWindows { get; } = new List<ISmartpointWindow>();

        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, MessageBoxImage image) =>
            new SmartpointCoreService().ShowMessageBox(message, button, image);

        public void ShowMessageInTerminal(string text, TEControl control, bool clear, bool scroll) => HostOutput.Write("terminal", text);

        public ISmartpointWindow GetSmartDialogWindow(string id) => SmartpointWindows.FirstOrDefault(w => w.SmartWindowID == id);

        public ISmartpointWindow CreateNewSmartDialogWindow(string id)
        {
            var window = new SmartDialogWindow(id);
            SmartpointWindows.Add(window);
            return window;
        }

        public event EventHandler<UIHelperArgs> OnPanelOpened;
        public event EventHandler OnTerminalWindowActivated;

        public void CloseToggleButton() => HostOutput.Write("toggle", "closed");
    }
}
