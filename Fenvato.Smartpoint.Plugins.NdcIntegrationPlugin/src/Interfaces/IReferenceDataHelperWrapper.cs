/*
 * Supplies the list of carrier codes used for NDC.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces
{
    public interface IReferenceDataHelperWrapper
    {
        List<string> GetNdcCarrierList();
    }
}
