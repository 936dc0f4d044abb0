// Stand-in for the host's tracing and utilities (Fenvato.Smartpoint.Helpers): the error log
// writes to HostOutput.
using System;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Helpers
{
    public static class Tracing
    {
        public static void LogError(Exception exception, string message) => HostOutput.Write("trace", message + ": " + exception?.Message);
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
