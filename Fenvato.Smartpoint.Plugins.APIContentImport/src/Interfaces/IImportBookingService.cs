using System.Collections.Generic;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Response;

namespace Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces
{
    public interface IImportBookingService
    {
        /// <summary>
        /// Imports the supplier's booking into the current booking file and shows the outcome.
        /// </summary>
        /// <param name="messages">Busy and result texts keyed by the MESSAGEKEY_* values; null uses the defaults.</param>
        BaseResponse ImportBooking(string providerCode, string vendorCode, string vendorShortName, string vendorLocator, Dictionary<string, string> messages = null);

        /// <summary>
        /// Opens the dialog in which the agent picks the carrier and enters the vendor locator.
        /// </summary>
        void ShowRailImportBookingDialog();
    }
}
