/*
 * Downloads the NDC carrier list from the configured endpoint and returns the carrier codes. The
 * response body is read as a JSON array of carrier objects, and the code of each is collected in
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models;
using Settings = Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties.Settings;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Wrappers
{
    public class ReferenceDataHelperWrapper : IReferenceDataHelperWrapper
    {
        private readonly IWebRequestWrapper _webRequestWrapper;

        public ReferenceDataHelperWrapper(IWebRequestWrapper webRequestWrapper)
        {
            _webRequestWrapper = webRequestWrapper;
        }

        public List<string> GetNdcCarrierList()
        {
            var ndcCarriers = new List<string>();
            var request = _webRequestWrapper.Create(Settings.Default.NdcCarrierUrlEndpoint, HttpMethods.GET);
            // A null response skips parsing, and the method returns an empty list.
            var response = _webRequestWrapper.GetResponse(request, Settings.Default.BrowserId);

            if (response != null)
            {
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    try
                    {
                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        NdcCarrier[] carriers = null;
                        // Peek returns -1 when the body is empty, which leaves carriers null and
                        // the list empty.
                        if (streamReader.Peek() > -1)
                        {
                            carriers = serializer.Deserialize<NdcCarrier[]>(streamReader.ReadToEnd());
                        }

                        if (carriers != null && carriers.Length > 0)
                        {
                            foreach (var ndcCarrier in carriers)
                            {
                                ndcCarriers.Add(ndcCarrier.Code);
                            }
                        }
                    }
                    catch (ArgumentException)
                    {
                        // JavaScriptSerializer throws ArgumentException on invalid JSON. The list
                        // is still empty at that point, so an empty list is returned. Exceptions
                        // of other types are not caught here.
                        return ndcCarriers;
                    }
                }
            }

            return ndcCarriers;
        }
    }
}
