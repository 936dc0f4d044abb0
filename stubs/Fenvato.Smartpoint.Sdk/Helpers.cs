// Stand-in for the host's PNR, tracing and agent-alert helpers (Fenvato.Smartpoint.Helpers.*):
// the terminal's booking, the busy indicator, the web link window, agent alerts and trace. UI
// calls write to HostOutput; members that name WPF types fail only when called.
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
