// Stand-in for the host's UI helper (Fenvato.Smartpoint.Helpers.UI): its window events, the
// current terminal and its user control, the host's open windows, its dialog windows, its command toolbar and the
// toolbar's toggle button. UI calls write to HostOutput; members that name WPF types fail only
// when called.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.SmartpointPro.Framework.Interfaces;

namespace Fenvato.Smartpoint.Helpers.UI
{
    public class UIHelperArgs : EventArgs
    {
    }

    public class UIHelper
    {
        private readonly List<object> commandToolbar = new List<object>();

        public static UIHelper Instance { get; } = new UIHelper();

        public event EventHandler<UIHelperArgs> OnPanelOpened;
        public event EventHandler OnTerminalWindowActivated;

        /// <summary>
        /// The terminal the agent works in.
        /// </summary>
        public TEControl CurrentTEControl { get; set; } = new TEControl();

        /// <summary>
        /// The current terminal's user control.
        /// </summary>
        public SmartpointUserControl CurrentSmartpointUserControl { get; set; }

        /// <summary>
        /// The host's open windows.
        /// </summary>
        public List<ISmartpointWindow> SmartpointWindows { get; } = new List<ISmartpointWindow>();

        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, MessageBoxImage image) =>
            new SmartpointCoreService().ShowMessageBox(message, button, image);

        public void ShowMessageInTerminal(string text, TEControl control, bool clear, bool scroll) => HostOutput.Write("terminal", text);

        public ISmartpointWindow GetSmartDialogWindow(string id) => SmartpointWindows.FirstOrDefault(w => w.SmartWindowID == id);

        public ISmartpointWindow CreateNewSmartDialogWindow(string smartWindowID) => new SmartDialogWindow(smartWindowID);

        /// <summary>
        /// The buttons on the host's side command toolbar.
        /// </summary>
        public List<object> GetCommandToolbar() => commandToolbar;

        public void CloseToggleButton() => HostOutput.Write("toggle", "closed");
    }

    /// <summary>
    /// A host dialog window: shows its title on the console and is among the host's windows while
    /// it is open.
    /// </summary>
    public class SmartDialogWindow : ISmartpointWindow, ISmartDialogWindow
    {
        public SmartDialogWindow(string smartWindowID)
        {
            SmartWindowID = smartWindowID;
        }

        public event CancelEventHandler Closing;

        public event EventHandler Closed;

        public string SmartWindowID { get; }

        public string Title { get; set; }

        public object Content { get; set; }

        public ResizeMode ResizeMode { get; set; }

        public SizeToContent SizeToContent { get; set; }

        public WindowStartupLocation WindowStartupLocation { get; set; }

        public void Show()
        {
            if (!UIHelper.Instance.SmartpointWindows.Contains(this))
            {
                UIHelper.Instance.SmartpointWindows.Add(this);
            }

            HostOutput.Write("window", "shown " + Title);
        }

        public bool? ShowDialog()
        {
            Show();
            return true;
        }

        /// <summary>
        /// Closing may cancel; otherwise the window goes and Closed is raised.
        /// </summary>
        public void Close()
        {
            var args = new CancelEventArgs();
            Closing?.Invoke(this, args);
            if (!args.Cancel)
            {
                UIHelper.Instance.SmartpointWindows.Remove(this);
                HostOutput.Write("window", "closed " + Title);
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
