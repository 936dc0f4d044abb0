// Stand-in for the host's common library (Fenvato.Smartpoint.CommonLibrary): message types and
// date formats.
using System;
using System.Globalization;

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
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The host's date form: 13DEC.
        /// </summary>
        public static string ToDDMMMFormatString(this DateTime date) => date.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();

        /// <summary>
        /// The day's name in the host's form: FRI.
        /// </summary>
        public static string ToDDDFormatString(this DateTime date) => date.ToString("ddd", CultureInfo.InvariantCulture).ToUpperInvariant();
    }
}
