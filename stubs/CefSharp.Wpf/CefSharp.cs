// Stand-in for CefSharp (CefSharp.Wpf and CefSharp.Common): the host's embedded browser and the
// script call the plug-ins make on it. No browser runs here: a script is written to the console.
using System;
using CefSharp.Wpf;

namespace CefSharp.Wpf
{
    public interface IWpfWebBrowser
    {
        string Address { get; }
    }

    public class ChromiumWebBrowser : IWpfWebBrowser
    {
        public string Address { get; set; }
    }
}

namespace CefSharp
{
    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this IWpfWebBrowser browser, string methodName, params object[] args) =>
            Console.WriteLine("  [script] " + methodName + "(" + string.Join(", ", args) + ")");
    }
}
