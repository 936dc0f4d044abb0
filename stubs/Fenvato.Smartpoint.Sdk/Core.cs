// Stand-in for the host's core helper (Fenvato.Smartpoint.Helpers.Core): host events, terminal
// hooks and the in-process command bus between plug-ins.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Fenvato.Smartpoint.Common;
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

        /// <summary>
        /// Kept as object, so that the terminal loads without WPF.
        /// </summary>
        private object smartpointUserControl;

        public SmartpointUserControl SmartpointUserControl
        {
            get => (SmartpointUserControl)smartpointUserControl;
            set => smartpointUserControl = value;
        }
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
            OnTerminalPreSend?.Invoke(this, args);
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

        public TerminalCommunication TerminalCommunication { get; } = new TerminalCommunication();

        /// <summary>
        /// Host side: the plug-ins the host has created.
        /// </summary>
        public List<HostPlugin> Plugins { get; } = new List<HostPlugin>();

        public void RaisePluginsLoaded() => OnPluginsLoaded?.Invoke(this, new CoreHelperEventArgs());

        public void RaiseSmartpointReady() => OnSmartpointReady?.Invoke(this, new CoreHelperEventArgs());

        public void RaiseUserEmulated() => OnUserEmulated?.Invoke(this, new CoreHelperEventArgs());

        public void RaiseWorkareaChanged() => OnWorkareaChanged?.Invoke(this, new CoreHelperEventArgs());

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
