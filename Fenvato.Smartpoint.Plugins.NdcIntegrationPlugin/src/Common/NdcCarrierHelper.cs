using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Autofac;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common
{
    /// <summary>
    /// Helper class for NDC carriers
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class NdcCarrierHelper
    {
        /// <summary>
        /// Setter for NdcCarrierList
        /// </summary>
        public static List<string> NdcCarrierList { get; set; }

        /// <summary>
        /// Method to check any ndc carrier is exist in carrier list
        /// </summary>
        /// <param name="carrierCodeList"></param>
        internal static bool AnyNdcCarrier(List<string> carrierCodeList)
        {
            // The carrier list is loaded once and cached in a static. An empty cached list is
            // loaded again on every call.
            NdcCarrierList = NdcCarrierList == null || NdcCarrierList.Count == 0 ? SmartpointContainer.Instance.Resolve<IReferenceDataHelperWrapper>().GetNdcCarrierList() : NdcCarrierList;
            // An empty carrier list counts every carrier as NDC, so this returns true even for an
            // empty code list.
            return NdcCarrierList.Count == 0 || carrierCodeList.Any(carrierCode => NdcCarrierList.Contains(carrierCode));
        }
    }
}
