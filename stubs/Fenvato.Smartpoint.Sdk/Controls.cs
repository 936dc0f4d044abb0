// Stand-in for the host's controls (Fenvato.Smartpoint.Controls): the terminal window, its user
// control and menu item (which derive from the real WPF types), the browser window, and the PNR
// viewer's booking-displayed arguments.
using System;
using System.Windows.Controls;
using System.Windows.Threading;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls
{
    public interface ISmartTerminalWindow
    {
        SmartpointUserControl SmartpointUserControl { get; }

        Dispatcher Dispatcher { get; }
    }

    public class SmartpointUserControl : UserControl
    {
        public bool IsInGridView { get; set; }

        public TEControl CurrentTEControl { get; set; }
    }

    public class SmartMenuItem : MenuItem
    {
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
