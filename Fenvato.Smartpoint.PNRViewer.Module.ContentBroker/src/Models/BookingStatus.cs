namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Models
{
    /// <summary>
    /// Booking status used in Low cost carrier booking
    /// </summary>
    public enum BookingStatus
    {
        /// <summary>
        /// Status: (0) none
        /// </summary>
        None = 0,
        /// <summary>
        /// Status: (1) Cancel
        /// </summary>
        Cancel = 1,
        /// <summary>
        /// Status: (2) Hold
        /// </summary>
        Hold = 2,
        /// <summary>
        /// Status: (3) Ticket
        /// </summary>
        Ticket = 3,
        /// <summary>
        /// Status: (4) Modifiable
        /// </summary>
        Modifiable = 4,
        /// <summary>
        /// Status: (5) Pending
        /// </summary>
        Pending = 5
    }
}
