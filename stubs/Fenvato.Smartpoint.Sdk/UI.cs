// Stand-in for the host's UI helper (Fenvato.Smartpoint.Helpers.UI): the current terminal and the
// host's open windows.
using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.Helpers.UI
{
    public class UIHelper
    {
        public static UIHelper Instance { get; } = new UIHelper();

        public TEControl CurrentTEControl { get; set; } = new TEControl();

        public List<ISmartpointWindow> SmartpointWindows { get; } = new List<ISmartpointWindow>();
    }
}
