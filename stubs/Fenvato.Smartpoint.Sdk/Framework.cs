// Stand-in for the host's framework services (Fenvato.SmartpointPro.Framework.Interfaces) and the
// implementations the example host registers for them. UI calls write to HostOutput.
// Members that name WPF types are extension methods, so the services load without WPF.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.SmartpointPro.Framework.Interfaces
{
    public interface ISmartpointCoreService
    {
        IHostConnection CurrentConnection { get; }

        void ShowBusy(string message);

        void HideBusy();

        void SendToNotifier(string source, string type, string message);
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
