// Stand-in for the host's controls (Fenvato.Smartpoint.Controls): the terminal window, its user
// control, menus and PNR toolbar, the browser window, and the PNR viewer's booking-displayed
// arguments. They are WPF controls in the host; here they are plain, so that a class keeping one
// (a plug-in's menu item) and this assembly's types load without WPF.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls
{
    public interface ISmartTerminalWindow
    {
        object Content { get; }

        SmartpointUserControl SmartpointUserControl { get; }

        IEnumerable<IPnrCustomToolbarItem> PnrCustomToolbar { get; }

        Dispatcher Dispatcher { get; }
    }

    public interface ISmartAreaControl
    {
        object Content { get; }
    }

    public class SmartpointUserControl
    {
        public object LeftPanel { get; set; }

        public SmartTerminalMenu SmartTerminalMenu { get; set; }

        public bool IsInGridView { get; set; }

        public TEControl CurrentTEControl { get; set; }

        /// <summary>
        /// The agent's keyboard, which is not here: no key event is raised.
        /// </summary>
        public event KeyEventHandler PreviewKeyDown { add { } remove { } }

        public event KeyEventHandler PreviewKeyUp { add { } remove { } }

        public event KeyEventHandler KeyDown { add { } remove { } }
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

    public class SmartBrowserWindow
    {
        public void Close() => HostOutput.Write("browser", "closed");
    }
}

namespace Fenvato.Smartpoint.Controls.Pnr
{
    public class BookingFileDisplayedEventArgs : EventArgs
    {
        public BookingFile BookingFile { get; set; }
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
