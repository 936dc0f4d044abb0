// Stand-in for the host's UI, PNR and tracing helpers (Fenvato.Smartpoint.Helpers.*): the current
// terminal, its booking, the host's windows, busy indicator, agent alerts and trace. UI calls write
// to HostOutput; members that name WPF types fail only when called.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.SmartpointPro.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Helpers
{
    public static class Tracing
    {
        public static void LogError(Exception exception, string message) =>
            HostOutput.Write("trace", message + ": " + exception.GetType().Name + ": " + exception.Message);
    }
}

namespace Fenvato.Smartpoint.Helpers.Utilities
{
    /// <summary>
    /// The host's terminal is used while no user has signed on.
    /// </summary>
    public class DesktopUserNotSignedOnException : Exception
    {
    }
}

namespace Fenvato.Smartpoint.Helpers.AgentAlerts
{
    public class AgentAlertMessage
    {
        public string Category { get; set; }
        public string Text { get; set; }
        public MessageTypeEnum Type { get; set; }
    }
}

namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>
    /// A host dialog window: showing and closing it are written to the console.
    /// </summary>
    public class SmartDialogWindow : ISmartpointWindow
    {
        public SmartDialogWindow(string id) => SmartWindowID = id;

        public string SmartWindowID { get; }
        public string Title { get; set; }
        public object Content { get; set; }
        public ResizeMode ResizeMode { get; set; }
        public SizeToContent SizeToContent { get; set; }
        public WindowStartupLocation WindowStartupLocation { get; set; }

        public event CancelEventHandler Closing;

        public bool? ShowDialog()
        {
            HostOutput.Write("window", "shown " + Title);
            return true;
        }

        public void Close()
        {
            var args = new CancelEventArgs();
            Closing?.Invoke(this, args);
            if (!args.Cancel)
            {
                UIHelper.Instance.SmartpointWindows.Remove(this);
                HostOutput.Write("window", "closed " + Title);
            }
        }
    }

    public class CommonHelper
    {
        public static CommonHelper Instance { get; } = new CommonHelper();

        public void ShowBusy() => HostOutput.Write("busy", "shown");

        public void HideBusy() => new SmartpointCoreService().HideBusy();

        public void OpenWebLinkWindow(string link) => HostOutput.Write("window", link);
    }

    /// <summary>
    /// The host's agent alerts panel.
    /// </summary>
    public static class MessagesHelper
    {
        public static AgentAlertMessage CreateAgentAlertMessage(string category, string text, MessageTypeEnum type) =>
            new AgentAlertMessage { Category = category, Text = text, Type = type };

        public static void ClearMessageCategory(string category) => HostOutput.Write("alert", "cleared " + category);

        public static void DisplayMessages(List<AgentAlertMessage> messages, bool append, bool show) =>
            messages.ForEach(m => HostOutput.Write("alert", m.Category + " " + m.Type + ": " + m.Text));

        public static void CleanAndDisplayMessage(string category, string text, MessageTypeEnum type)
        {
            ClearMessageCategory(category);
            DisplayMessages(new List<AgentAlertMessage> { CreateAgentAlertMessage(category, text, type) }, false, true);
        }
    }
}

namespace Fenvato.Smartpoint.Helpers.PNR
{
    /// <summary>
    /// The current booking of the host terminal, and the host's PNR viewer control.
    /// </summary>
    public class PnrHelper
    {
        private object currentPnrViewerControl;

        public static PnrHelper Instance { get; } = new PnrHelper();

        public FrameworkElement CurrentPnrViewerControl => (FrameworkElement)(currentPnrViewerControl ??= new FrameworkElement());

        public List<string> GetItineraryRemarks(IHostConnection connection) => new List<string>();

        public BookingFile GetCurrentBookingFile(IHostConnection connection) => HostConnection.Booking;

        public BookingFile RetrieveCurrentBookingFileInfo() => HostConnection.Booking;

        /// <summary>
        /// The width the PNR lines take: the viewer's.
        /// </summary>
        public double UpdateBorderArea() => CurrentPnrViewerControl.ActualWidth;
    }
}
