using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Extensions
{
    /// <summary>
    /// A class holding all the extension methods related to type class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class TypeExtension
    {
        /// <summary>
        /// Extension method to get AssemblyVersion of a plugin using Type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetAssemblyVersion(this Type type)
        {
            // This reads the file version of the assembly on disk, not its AssemblyVersion, so it
            // needs the assembly to have a file location.
            return FileVersionInfo.GetVersionInfo(type.Assembly.Location).FileVersion;
        }
    }
}
