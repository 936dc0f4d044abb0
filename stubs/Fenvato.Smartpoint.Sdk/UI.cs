// Stand-in for the host's UI helper (Fenvato.Smartpoint.Helpers.UI): the current terminal's user
// control and the grid view's event arguments.
using System;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Helpers.UI
{
    public class UIHelperArgs : EventArgs
    {
    }

    public class UIHelper
    {
        public static UIHelper Instance { get; } = new UIHelper();

        /// <summary>
        /// Kept as object, so that the helper loads without WPF.
        /// </summary>
        private object currentSmartpointUserControl;

        public SmartpointUserControl CurrentSmartpointUserControl
        {
            get => (SmartpointUserControl)currentSmartpointUserControl;
            set => currentSmartpointUserControl = value;
        }
    }
}
