namespace Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces
{
    public interface IEnvironmentHelperWrapper
    {
        /// <summary>
        /// The endpoint configured for the service, or an empty string.
        /// </summary>
        string GetServiceEndpoint(string serviceName);
    }
}
