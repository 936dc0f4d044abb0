// Stand-in for the host's UI helper (Fenvato.Smartpoint.Helpers.UI): the current terminal, the
// host's open windows, its dialog windows and its command toolbar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.Helpers.UI
{
    public class UIHelper
    {
        private readonly List<object> commandToolbar = new List<object>();

        public static UIHelper Instance { get; } = new UIHelper();

        public TEControl CurrentTEControl { get; set; } = new TEControl();

        public List<ISmartpointWindow> SmartpointWindows { get; } = new List<ISmartpointWindow>();

        public ISmartpointWindow CreateNewSmartDialogWindow(string smartWindowID) => new SmartDialogWindow(smartWindowID);

        /// <summary>
        /// The buttons on the host's side command toolbar.
        /// </summary>
        public List<object> GetCommandToolbar() => commandToolbar;
    }

    /// <summary>
    /// A host dialog window: shows its title on the console and is among the host's windows while
    /// it is open.
    /// </summary>
    public class SmartDialogWindow : ISmartpointWindow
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

        public void Show()
        {
            UIHelper.Instance.SmartpointWindows.Add(this);
            HostOutput.Write("window", "shown " + Title);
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
