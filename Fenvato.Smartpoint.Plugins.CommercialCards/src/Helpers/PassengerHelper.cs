using System;
using System.Globalization;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Helpers
{
    /// <summary>
    /// The passenger's age and rail passenger type, and the date form the card service takes.
    /// </summary>
    public class PassengerHelper
    {
        public static PassengerHelper Instance { get; } = new PassengerHelper();

        /// <summary>
        /// Whole years lived by today.
        /// </summary>
        public int CalculateAgeFromDateOfBirth(DateTime dateOfBirth)
        {
            int age = DateTime.Today.Year - dateOfBirth.Year;
            return dateOfBirth.Date > DateTime.Today.AddYears(-age) ? age - 1 : age;
        }

        public string GetPassengerTypeCode(DateTime dateOfBirth)
        {
            return GetPassengerTypeCode(CalculateAgeFromDateOfBirth(dateOfBirth));
        }

        /// <summary>
        /// Child under 12, youth under 26, adult under 60, senior from 60.
        /// </summary>
        public string GetPassengerTypeCode(int age)
        {
            return age < 12 ? "CHD" : age < 26 ? "YTH" : age < 60 ? NonLocalizableResources.DEFAULT_PASSENGERPTC : "SRC";
        }

        /// <summary>
        /// The service's date form, as it sends dates of birth back: MM/dd/yyyy.
        /// </summary>
        public static string GetFormattedDateForRequest(DateTime date)
        {
            return date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
