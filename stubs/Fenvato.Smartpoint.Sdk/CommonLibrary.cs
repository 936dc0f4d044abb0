// Stand-in for the host's common library (Fenvato.Smartpoint.CommonLibrary): message types, the
// user's rights on a folder, and the extension methods the parts call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;

namespace Fenvato.Smartpoint.CommonLibrary
{
    public class UserSecurityHelper
    {
        public static UserSecurityHelper Instance { get; } = new UserSecurityHelper();

        /// <summary>
        /// The stand-in grants the user every right on a folder that exists.
        /// </summary>
        public bool HasAccess(DirectoryInfo directory, FileSystemRights rights) => directory.Exists;
    }
}

namespace Fenvato.Smartpoint.CommonLibrary.Interfaces
{
    public enum MessageTypeEnum
    {
        Information,
        Error,
    }
}

namespace Fenvato.Smartpoint.CommonLibrary.ExtensionMethods
{
    public static class ExtensionMethods
    {
        public static bool IsEqual(this string text, string other) => string.Equals(text, other, StringComparison.InvariantCultureIgnoreCase);

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items) => new ObservableCollection<T>(items);
    }

    public static class DatetimeExtensionMethods
    {
        /// <summary>
        /// The host's date form: 13DEC.
        /// </summary>
        public static string ToDDMMMFormatString(this DateTime date) => date.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();

        /// <summary>
        /// The day's name in the host's form: FRI.
        /// </summary>
        public static string ToDDDFormatString(this DateTime date) => date.ToString("ddd", CultureInfo.InvariantCulture).ToUpperInvariant();

        public static string ToYYYYMMDDFormatString(this DateTime date) => date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

        public static string ToHHMMFormatString(this DateTime date) => date.ToString("HHmm", CultureInfo.InvariantCulture);
    }
}
