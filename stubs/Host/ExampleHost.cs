// The example host: does the host application's part and no more. It registers the host's
// service stand-ins, loads the parts, creates and executes their plug-ins, raises the host's
// events and runs a script of booking, entry and invoke lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Handlers;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.SmartpointPro.Container;
using Fenvato.SmartpointPro.Framework.Interfaces;
using Fenvato.TravelData;
using Newtonsoft.Json;
using SmartpointPro.Environment;

namespace ExampleHost
{
    public static class ExampleHost
    {
        /// <summary>
        /// The assemblies of the parts, as the host finds them beside itself.
        /// </summary>
        public static readonly string[] Parts =
        {
            "Fenvato.Smartpoint.Plugins.APIRailCancel",
            "Fenvato.Smartpoint.Plugins.APIContentReport",
            "Fenvato.Smartpoint.Plugins.APIContentImport",
            "Fenvato.Smartpoint.PNRViewer.Module.ContentBroker",
            "0220.00.CommercialCards",
            "Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin",
        };

        public static IBookingFileService BookingFileService { get; } = new BookingFileService();

        public static PnrHelperWrapper PnrHelperWrapper { get; } = new PnrHelperWrapper();

        /// <summary>
        /// The PNR viewer modules of the parts, which the host's PNR viewer asks about each segment.
        /// </summary>
        public static List<BasePNRViewer> Viewers { get; } = new List<BasePNRViewer>();

        /// <summary>
        /// Registers the host's services, loads every part's plug-ins, builds the Smartpoint
        /// container, then raises plug-ins loaded and ready.
        /// </summary>
        public static void Start()
        {
            PnrAssistContainer.Builder.RegisterType<SmartpointCoreService>().As<ISmartpointCoreService>().SingleInstance();
            PnrAssistContainer.Builder.RegisterInstance(BookingFileService).As<IBookingFileService>();
            PnrAssistContainer.Builder.RegisterType<TraveldataService>().As<ITraveldataService>().SingleInstance();
            EnvironmentHelper.Instance.Endpoints["JWTEndpoint"] = "http://localhost/jwt";
            EnvironmentHelper.Instance.Endpoints["ReportingService"] = "http://localhost/reporting";
            SmartpointContainer.Builder.RegisterInstance(PnrHelperWrapper).As<IPnrHelperWrapper>();
            SmartpointContainer.Builder.RegisterType<UIHelperWrapper>().As<IUIHelperWrapper>().AsSelf().SingleInstance();
            SmartpointContainer.Builder.RegisterType<EnvHelperWrapper>().As<IEnvHelperWrapper>();
            SmartpointContainer.Builder.RegisterType<InfoHelperWrapper>().As<IInfoHelperWrapper>();
            SmartpointContainer.Builder.RegisterType<WebRequestWrapper>().As<IWebRequestWrapper>();
            SmartpointContainer.Builder.RegisterInstance(new BrowserHelperWrapper
            {
                CommonSettings = { ["EnvEnableCommand"] = "#ENVON", ["EnvDisableCommand"] = "#ENVOFF", ["UatEnable"] = "#UATON", ["UatDisable"] = "#UATOFF" },
            }).As<IBrowserHelperWrapper>();

            foreach (Type type in Parts.SelectMany(part => LoadTypes(Assembly.Load(part), true)))
            {
                var attribute = type.GetCustomAttribute<SmartPointPluginAttribute>();
                if (attribute != null && typeof(HostPlugin).IsAssignableFrom(type))
                {
                    Report("plug-in " + type.FullName + " (" + attribute.Description + ")", () =>
                    {
                        var plugin = (HostPlugin)Activator.CreateInstance(type);
                        plugin.Execute();
                        CoreHelper.Instance.Plugins.Add(plugin);
                        return "loaded";
                    });
                }

                if (type.IsSubclassOf(typeof(BasePNRViewer)) && !type.IsAbstract)
                {
                    Report("PNR viewer " + type.FullName, () =>
                    {
                        Viewers.Add((BasePNRViewer)Activator.CreateInstance(type));
                        return "created";
                    });
                }
            }

            SmartpointContainer.Initialize();
            Report("plug-ins loaded", () => { CoreHelper.Instance.RaisePluginsLoaded(); return "raised"; });
            Report("ready", () => { CoreHelper.Instance.RaiseSmartpointReady(); return "raised"; });
        }

        /// <summary>
        /// Runs one script line: booking FILE, entry TEXT or invoke COMMAND key=value ...
        /// </summary>
        public static void Run(string line, string folder)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "booking":
                    Report(line, () =>
                    {
                        BookingFileService.CurrentBookingFile = JsonConvert.DeserializeObject<BookingFile>(File.ReadAllText(Path.Combine(folder, rest)));
                        PnrHelperWrapper.RaiseBookingFileDisplayed(BookingFileService.CurrentBookingFile);
                        return "current booking " + BookingFileService.CurrentBookingFile.RecordLocator;
                    });
                    foreach (OtherSegment segment in BookingFileService.CurrentBookingFile?.OtherSegments ?? new List<OtherSegment>())
                    {
                        Report("segment " + segment.SegmentNumber + " " + segment.Description, () => ShowSegment(segment));
                    }

                    break;
                case "entry":
                    Report(line, () =>
                    {
                        TerminalEventArgs args = CoreHelper.Instance.TerminalCommunication.PreSend(rest);
                        return (args.Handled ? "handled" : "not handled") + ", entry '" + args.TerminalEntry + "'";
                    });
                    break;
                case "invoke":
                    Report(line, () =>
                    {
                        string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        var parameters = parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2))
                            .ToDictionary(p => p[0], p => Value(p.Length > 1 ? p[1] : string.Empty));
                        return Print(CoreHelper.Instance.InvokePluginCommand(parts[0], parameters));
                    });
                    break;
                default:
                    Console.WriteLine("? " + line);
                    break;
            }
        }

        public static int Main(string[] args)
        {
            string script = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example", "example.script");
            Start();
            foreach (string line in File.ReadAllLines(script).Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#")))
            {
                Run(line, Path.GetDirectoryName(Path.GetFullPath(script)));
            }

            return 0;
        }

        /// <summary>
        /// As the host's PNR viewer: the first PNR viewer that handles the segment draws its line.
        /// </summary>
        private static string ShowSegment(OtherSegment segment)
        {
            BasePNRViewer viewer = Viewers.FirstOrDefault(v => v.HandleOtherSegment(segment));
            return viewer == null ? "no PNR viewer handles it" : DrawLine(viewer, segment);
        }

        /// <summary>
        /// Kept apart because the line is a WPF Span: only this method needs WPF.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DrawLine(BasePNRViewer viewer, OtherSegment segment) =>
            "drawn by " + viewer.GetType().Name + ": " + viewer.GetSpanLine(segment).GetType().Name;

        /// <summary>
        /// The types of the assembly that load here; those that need WPF are reported when asked.
        /// </summary>
        private static IEnumerable<Type> LoadTypes(Assembly assembly, bool report)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                foreach (Exception loaderException in e.LoaderExceptions.Where(l => report && l != null).GroupBy(l => l.Message).Select(g => g.First()))
                {
                    Console.WriteLine(assembly.GetName().Name + ": " + loaderException.GetType().Name + ": " + loaderException.Message);
                }

                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// A value written Enum.Member is that member of the host's enum; any other is a string.
        /// </summary>
        private static object Value(string text)
        {
            string[] names = text.Split('.');
            Type enumType = names.Length == 2 ? LoadTypes(typeof(HostPlugin).Assembly, false).FirstOrDefault(t => t.IsEnum && t.Name == names[0]) : null;
            return enumType != null ? Enum.Parse(enumType, names[1]) : text;
        }

        private static string Print(Dictionary<string, object> result) =>
            "{" + string.Join(", ", result.Select(p => p.Key + "=" + (p.Value is System.Collections.IEnumerable list && !(p.Value is string)
                ? "[" + string.Join("; ", list.Cast<object>()) + "]" : p.Value))) + "}";

        private static void Report(string what, Func<string> action)
        {
            Console.WriteLine("> " + what);
            try
            {
                Console.WriteLine("  " + action());
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("  " + inner.GetType().Name + ": " + inner.Message);
            }
        }
    }
}
