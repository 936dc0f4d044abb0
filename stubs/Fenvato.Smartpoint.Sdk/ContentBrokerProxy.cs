// Stand-in for the content broker proxy's split-booking models
// (Fenvato.ContentBrokerProxy.Models.SplitBooking): plain properties.
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.ContentBrokerProxy.Models.SplitBooking
{
    public class SplitRequest
    {
        public AuthorizationInfo AuthorizationInfo { get; set; } = new AuthorizationInfo();
        public ContextSharingTokenInfo ContextSharingTokenInfo { get; set; } = new ContextSharingTokenInfo();
        public List<Bookinglist> Bookinglist { get; set; } = new List<Bookinglist>();
    }

    public class AuthorizationInfo
    {
        public string AuthorizationToken { get; set; }
        public string GDS { get; set; }
        public string PCC { get; set; }
    }

    public class ContextSharingTokenInfo
    {
        public string SecurityContextToken { get; set; }
        public string SessionToken { get; set; }
    }

    public class Bookinglist
    {
        public Bookinglist(string vendor, string referenceNumber)
        {
            Vendor = vendor;
            ReferenceNumber = referenceNumber;
        }

        public string Vendor { get; }
        public string ReferenceNumber { get; }
    }

    public class SplitBookingModel
    {
        public SplitRequest SplitRequest { get; set; }
        public string Carrier { get; set; }
        public string Provider { get; set; }
        public List<Person> Passengers { get; private set; } = new List<Person>();

        public void LoadPassengerList(IEnumerable<Person> passengers) => Passengers = passengers.ToList();
    }
}
