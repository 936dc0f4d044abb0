using System;
using System.Globalization;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Helpers
{
    public static class StringExtensions
    {
        /// <summary>
        /// Each word with a capital first letter and the rest in lower case: "UNITED KINGDOM"
        /// gives "United Kingdom".
        /// </summary>
        public static string FormatCapitalLetter(this string text)
        {
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLowerInvariant());
        }

        public static bool Contains(this string text, string value, StringComparison comparison)
        {
            return text.IndexOf(value, comparison) >= 0;
        }
    }
}
