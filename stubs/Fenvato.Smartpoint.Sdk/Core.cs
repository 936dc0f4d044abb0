// Stand-in for the host's core helper (Fenvato.Smartpoint.Helpers.Core): host events, terminal
// hooks and the in-process command bus between plug-ins.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Fenvato.Smartpoint.Common;
using Fenvato.SmartpointPro.Framework.Interfaces;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Helpers.Core
{
    public class CoreHelperEventArgs : EventArgs
    {
    }

    public class TerminalEventArgs : EventArgs
    {
        public string TerminalEntry { get; set; }
        public bool Handled { get; set; }
        public TEControl TEControl { get; set; }
    }

    /// <summary>
    /// The terminal the entry was typed in.
    /// </summary>
    public class TEControl
    {
        public Gds Gds { get; set; } = Gds.Galileo;

        public Fenvato.SmartpointPro.Framework.Interfaces.IHostConnection Connection { get; set; } = new Fenvato.SmartpointPro.Framework.Interfaces.HostConnection();

        public SmartpointUserControl SmartpointUserControl { get; set; }
    }

    public class TerminalCommunication
    {
        public event EventHandler<TerminalEventArgs> OnTerminalPreSend;

        /// <summary>
        /// Host side: offers an entry to the pre-send hooks before it goes to the host.
        /// </summary>
        public TerminalEventArgs PreSend(string entry)
        {
            var args = new TerminalEventArgs { TerminalEntry = entry, TEControl = new TEControl() };
            CoreHelper.Raise(OnTerminalPreSend, this, args);
            return args;
        }
    }

    public class CoreHelper
    {
        public static CoreHelper Instance { get; } = new CoreHelper();

        public event EventHandler<CoreHelperEventArgs> OnPluginsLoaded;
        public event EventHandler<CoreHelperEventArgs> OnSmartpointReady;
        public event EventHandler<CoreHelperEventArgs> OnUserEmulated;
        public event EventHandler<CoreHelperEventArgs> OnWorkareaChanged;
        public event EventHandler<CoreHelperEventArgs> OnUserSignedOff;

        public TerminalCommunication TerminalCommunication { get; } = new TerminalCommunication();

        /// <summary>
        /// Host side: the plug-ins the host has created.
        /// </summary>
        public List<HostPlugin> Plugins { get; } = new List<HostPlugin>();

        public void RaisePluginsLoaded() => Raise(OnPluginsLoaded, this, new CoreHelperEventArgs());

        public void RaiseSmartpointReady() => Raise(OnSmartpointReady, this, new CoreHelperEventArgs());

        /// <summary>
        /// Host side: calls each plug-in's handler in turn; one that fails is reported, and the
        /// others still run.
        /// </summary>
        internal static void Raise<T>(EventHandler<T> handlers, object sender, T args)
        {
            foreach (EventHandler<T> handler in handlers?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    handler(sender, args);
                }
                catch (Exception e)
                {
                    HostOutput.Write("plug-in", handler.Method.DeclaringType?.FullName + ": " + e.GetType().Name + ": " + e.Message);
                }
            }
        }

        public void RestartSmartpoint() => HostOutput.Write("host", "restart");

        /// <summary>
        /// Calls the loaded plug-in method whose PluginInvokedMethod command matches, with the
        /// sender and the parameters, and returns its dictionary. No match gives an empty one.
        /// </summary>
        public Dictionary<string, object> InvokePluginCommand(string command, Dictionary<string, object> parameters = null, IPlugin sender = null)
        {
            foreach (HostPlugin plugin in Plugins)
            {
                MethodInfo method = plugin.GetType().GetMethods()
                    .FirstOrDefault(m => m.GetCustomAttributes<PluginInvokedMethodAttribute>().Any(a => a.Command == command));
                if (method != null)
                {
                    try
                    {
                        return (Dictionary<string, object>)method.Invoke(plugin, new object[] { sender, parameters });
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }

            return new Dictionary<string, object>();
        }
    }
}
