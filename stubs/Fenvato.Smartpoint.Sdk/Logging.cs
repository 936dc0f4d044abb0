// Stand-in for the host's logging library (Fenvato.Logging): the kinds of telemetry event.
namespace Fenvato.Logging
{
    public class TraceCustomEvent
    {
        public enum EventType
        {
            Information,
            FenvatoUserActivity,
        }
    }
}
