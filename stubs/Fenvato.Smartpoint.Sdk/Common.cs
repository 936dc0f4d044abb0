// Stand-in for the host SDK's plug-in contract (Fenvato.Smartpoint.Common): the base class the
// host loads, the attributes it reads, and the host output that the other stand-ins write to;
// also the host's windows, task waiting and settings provider.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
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

    /// <summary>
    /// A window the host shows, found again by its id.
    /// </summary>
    public interface ISmartpointWindow
    {
        string SmartWindowID { get; }

        string Title { get; set; }

        object Content { get; set; }

        event CancelEventHandler Closing;

        event EventHandler Closed;

        void Show();

        void Close();
    }

    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for the task while the host's window stays responsive; a faulted task does not
        /// throw here.
        /// </summary>
        public static void WaitWithPumping(this Task task) => ((IAsyncResult)task).AsyncWaitHandle.WaitOne();
    }

    /// <summary>
    /// The host's provider that keeps each plug-in's settings in its own file; here the
    /// framework's local file provider.
    /// </summary>
    public class IndividualConfigFileSettingsProvider : LocalFileSettingsProvider
    {
    }
}
