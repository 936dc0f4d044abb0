/*
 * Looks up a service endpoint by name in the shared EnvironmentHelper table. It returns an empty
 * string when the name is absent or its endpoint is blank or whitespace.
 */
using SmartpointPro.Environment;
using Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces;

namespace Fenvato.Smartpoint.Plugins.APIContentImport.Wrappers
{
    public class EnvironmentHelperWrapper : IEnvironmentHelperWrapper
    {
        /// <summary>
        /// Gets the service endpoint.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public string GetServiceEndpoint(string serviceName)
        {
            string endpoint = string.Empty;
            if (EnvironmentHelper.Instance.Endpoints.ContainsKey(serviceName)
                && !string.IsNullOrWhiteSpace(EnvironmentHelper.Instance.Endpoints[serviceName]))
            {
                endpoint = EnvironmentHelper.Instance.Endpoints[serviceName];
            }
            return endpoint;
        }
    }
}
