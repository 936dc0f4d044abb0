// Stand-in for the host SDK's plug-in contract (Fenvato.Smartpoint.Common): the base class the
// host loads, the attributes it reads, the host output that the other stand-ins write to, the
// host's windows, its wait for a task and its settings provider.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fenvato.Smartpoint.Common
{
    public interface IPlugin
    {
    }

    public abstract class HostPlugin : IPlugin
    {
        public string Version { get; set; }

        public virtual void Execute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPointPluginAttribute : Attribute
    {
        public string Id { get; set; }
        public string Organisation { get; set; }
        public string Developer { get; set; }
        public string Company { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class PluginInvokedMethodAttribute : Attribute
    {
        public string Command { get; set; }
    }

    /// <summary>
    /// A host window that shows a part's view.
    /// </summary>
    public interface ISmartpointWindow
    {
        string SmartWindowID { get; }
        string Title { get; set; }
        object Content { get; set; }
        System.Windows.ResizeMode ResizeMode { get; set; }
        System.Windows.SizeToContent SizeToContent { get; set; }
        System.Windows.WindowStartupLocation WindowStartupLocation { get; set; }

        event System.ComponentModel.CancelEventHandler Closing;

        event EventHandler Closed;

        void Show();

        bool? ShowDialog();

        void Close();
    }

    /// <summary>
    /// Keeps a part's user settings in the host's own settings file.
    /// </summary>
    public class IndividualConfigFileSettingsProvider : System.Configuration.LocalFileSettingsProvider
    {
    }

    /// <summary>
    /// What the host showed: messages, busy texts, notifier and terminal output, in order.
    /// </summary>
    public static class HostOutput
    {
        public static List<string> Lines { get; } = new List<string>();

        public static void Write(string kind, string text)
        {
            Lines.Add(kind + ": " + text);
            Console.WriteLine("  [" + kind + "] " + text);
        }
    }

    public static class TaskExtensions
    {
        /// <summary>
        /// Waits until the task has ended, without throwing its fault. The host pumps its window's
        /// messages meanwhile; here there is no window.
        /// </summary>
        public static void WaitWithPumping(this Task task) => ((IAsyncResult)task).AsyncWaitHandle.WaitOne();
    }
}
