// Stand-in for the host's framework services (Fenvato.SmartpointPro.Framework.Interfaces) and the
// implementations the example host registers for them. UI calls write to HostOutput; the core
// service's events are the host's own (CoreHelper's).
// Members that name WPF types are extension methods, so the services load without WPF.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.SmartpointPro.Framework.Interfaces
{
    public interface ISmartpointCoreService
    {
        IHostConnection CurrentConnection { get; }

        event EventHandler<TerminalEventArgs> OnTerminalPreSend;
        event EventHandler<CoreHelperEventArgs> OnSmartpointReady;
        event EventHandler<CoreHelperEventArgs> OnUserEmulated;
        event EventHandler<CoreHelperEventArgs> OnWorkareaChanged;
        event EventHandler<CoreHelperEventArgs> OnUserSignedOff;

        TenantHelper CurrentTenantHelper { get; }

        bool IsMultiWindowLayout { get; }

        IEnumerable<ISmartTerminalWindow> SmartTerminalWindows { get; }

        void ShowBusy(string message);

        void HideBusy();

        void SendToNotifier(string source, string type, string message);

        void ClearCurrentTEControl();

        string GetExceptionMessages(Exception exception);

        ISmartDialogWindow CreateNewSmartDialogWindow(string windowId);

        void CloseWindowByWindowID(string windowId);
    }

    public interface ISmartDialogWindow
    {
        object Content { get; set; }

        string Title { get; set; }

        void Show();
    }

    public interface IHostConnection
    {
        object CommunicationFactory { get; }

        ConnectionType ConnectionType { get; }

        HostUserSettings HostUserSettings { get; }

        ReadOnlyCollection<string> SendEntry(string entry);
    }

    public class ConnectionType
    {
        public string TypeString { get; set; }
    }

    public class HostUserSettings
    {
        public string CurrentPcc { get; set; }
    }

    public interface IBookingFileService
    {
        BookingFile CurrentBookingFile { get; set; }

        void RefreshCurrentBookingFile();
    }

    public static class SmartpointCoreServiceExtensions
    {
        /// <summary>
        /// Shows the text and answers OK, or the answer the host has set for a question (Yes).
        /// </summary>
        public static MessageBoxResult ShowMessageBox(this ISmartpointCoreService service, string message, MessageBoxButton button, MessageBoxImage image = MessageBoxImage.None)
        {
            HostOutput.Write("message", message);
            bool question = button == MessageBoxButton.YesNo || button == MessageBoxButton.YesNoCancel;
            return !question ? MessageBoxResult.OK : SmartpointCoreService.AnswerNo ? MessageBoxResult.No : MessageBoxResult.Yes;
        }
    }

    public class SmartpointCoreService : ISmartpointCoreService
    {
        /// <summary>
        /// Host side: the answer given to Yes/No questions.
        /// </summary>
        public static bool AnswerNo { get; set; }

        public IHostConnection CurrentConnection { get; } = new HostConnection();

        public void ShowBusy(string message) => HostOutput.Write("busy", message);

        public void HideBusy() => HostOutput.Write("busy", "hidden");

        public void SendToNotifier(string source, string type, string message) => HostOutput.Write("notifier", source + " " + type + " " + message);

        public event EventHandler<TerminalEventArgs> OnTerminalPreSend
        {
            add => CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += value;
            remove => CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend -= value;
        }

        public event EventHandler<CoreHelperEventArgs> OnSmartpointReady
        {
            add => CoreHelper.Instance.OnSmartpointReady += value;
            remove => CoreHelper.Instance.OnSmartpointReady -= value;
        }

        public event EventHandler<CoreHelperEventArgs> OnUserEmulated
        {
            add => CoreHelper.Instance.OnUserEmulated += value;
            remove => CoreHelper.Instance.OnUserEmulated -= value;
        }

        public event EventHandler<CoreHelperEventArgs> OnWorkareaChanged
        {
            add => CoreHelper.Instance.OnWorkareaChanged += value;
            remove => CoreHelper.Instance.OnWorkareaChanged -= value;
        }

        public event EventHandler<CoreHelperEventArgs> OnUserSignedOff
        {
            add => CoreHelper.Instance.OnUserSignedOff += value;
            remove => CoreHelper.Instance.OnUserSignedOff -= value;
        }

        public TenantHelper CurrentTenantHelper => TenantHelper.Instance;

        public bool IsMultiWindowLayout { get; }

        /// <summary>
        /// The host's terminal windows: none here, they are WPF windows.
        /// </summary>
        public IEnumerable<ISmartTerminalWindow> SmartTerminalWindows { get; } = new List<ISmartTerminalWindow>();

        public void ClearCurrentTEControl() => HostOutput.Write("terminal", "cleared");

        /// <summary>
        /// The exception's message followed by those of its inner exceptions.
        /// </summary>
        public string GetExceptionMessages(Exception exception) =>
            exception == null ? string.Empty : (exception.Message + " " + GetExceptionMessages(exception.InnerException)).Trim();

        public ISmartDialogWindow CreateNewSmartDialogWindow(string windowId) => new SmartDialogWindow(windowId);

        public void CloseWindowByWindowID(string windowId) => UIHelper.Instance.GetSmartDialogWindow(windowId)?.Close();
    }

    /// <summary>
    /// The host terminal's connection: keeps the entries sent and answers each with the display
    /// of the current booking.
    /// </summary>
    public class HostConnection : IHostConnection
    {
        public static BookingFile Booking { get; set; }

        public object CommunicationFactory { get; } = new GalileoFactory();

        public ConnectionType ConnectionType { get; } = new ConnectionType();

        public HostUserSettings HostUserSettings { get; } = new HostUserSettings();

        public ReadOnlyCollection<string> SendEntry(string entry)
        {
            HostOutput.Write("entry", entry);
            return new ReadOnlyCollection<string>(Booking?.HeaderLines.ToList() ?? new List<string>());
        }
    }

    public class BookingFileService : IBookingFileService
    {
        public BookingFile CurrentBookingFile
        {
            get => HostConnection.Booking;
            set => HostConnection.Booking = value;
        }

        public void RefreshCurrentBookingFile() => HostOutput.Write("booking", "refreshed " + CurrentBookingFile?.RecordLocator);
    }
}
