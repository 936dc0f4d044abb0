/*
 * Declares one service contract that takes a list of vendor locators and the current record
 * locator, returning a boolean.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Plugins.APIContentReport.Interfaces
{
    public interface IReportService
    {
        bool TryUpdateBookingRecordLocators(List<string> bookingFileVendorLocators, string currentRecordLocator);
    }
}
