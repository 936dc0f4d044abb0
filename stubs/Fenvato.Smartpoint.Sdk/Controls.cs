// Stand-in for the host's terminal window controls (Fenvato.Smartpoint.Controls): the terminal
// window, its user control, menus and PNR toolbar. They are WPF controls in the host; here they
// are plain, so that a class keeping one (a plug-in's menu item) and this assembly's types load
// without WPF.
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Controls.Pnr.Views;

namespace Fenvato.Smartpoint.Controls
{
    public interface ISmartTerminalWindow
    {
        object Content { get; }

        SmartpointUserControl SmartpointUserControl { get; }

        IEnumerable<IPnrCustomToolbarItem> PnrCustomToolbar { get; }
    }

    public interface ISmartAreaControl
    {
        object Content { get; }
    }

    public class SmartpointUserControl
    {
        public object LeftPanel { get; set; }

        public SmartTerminalMenu SmartTerminalMenu { get; set; }
    }

    public class SmartTerminalGridControl
    {
        public SmartTerminalMenu TopMenuControl { get; set; }
    }

    public class SmartTerminalMenu
    {
        public List<object> Items { get; } = new List<object>();
    }

    public class SmartMenuItem
    {
        public string Name { get; set; }

        public object Header { get; set; }

        public List<object> Items { get; } = new List<object>();

        public event EventHandler Click;
    }
}

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    public interface IPnrCustomToolbarItem
    {
        object View { get; }
    }

    /// <summary>
    /// The PNR toolbar's dialogs entry; its view holds the dialog buttons.
    /// </summary>
    public class PnrCustomToolbarDialogs : IPnrCustomToolbarItem
    {
        public object View { get; set; }
    }
}
