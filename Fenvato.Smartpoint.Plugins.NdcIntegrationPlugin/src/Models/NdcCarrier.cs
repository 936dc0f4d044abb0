namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Models
{
    /// <summary>
    /// One carrier of the NDC carrier list.
    /// </summary>
    public class NdcCarrier
    {
        public string Code { get; set; }
    }
}
