// Stand-in for the host's UI helper (Fenvato.Smartpoint.Helpers.UI): its window events and the
// toolbar's toggle button. UI calls write to HostOutput.
using System;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Helpers.UI
{
    public class UIHelperArgs : EventArgs
    {
    }

    public class UIHelper
    {
        public static UIHelper Instance { get; } = new UIHelper();

        public event EventHandler<UIHelperArgs> OnPanelOpened;
        public event EventHandler OnTerminalWindowActivated;

        public void CloseToggleButton() => HostOutput.Write("toggle", "closed");
    }
}
