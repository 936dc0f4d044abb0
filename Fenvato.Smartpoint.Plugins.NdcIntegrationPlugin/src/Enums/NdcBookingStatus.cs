/*
 * Status values given to the PNR toolbar button's view model.
 */
namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Enums
{
    public enum NdcBookingStatus
    {
        NotTicketed,
        Ticketed,
        NoSegments,
        Invalid,
    }
}
