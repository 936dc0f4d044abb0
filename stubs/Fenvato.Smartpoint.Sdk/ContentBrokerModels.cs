// Stand-in for the content broker's booking request and response models
// (Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models): plain properties.
using System.Collections.Generic;

namespace Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Request
{
    public class Provider
    {
        public string Code { get; set; }
        public List<Vendor> Vendors { get; set; } = new List<Vendor>();
    }

    public class Vendor
    {
        public string SupplierCode { get; set; }
        public string VendorCode { get; set; }
        public string VendorShortName { get; set; }
    }
}

namespace Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Request.Booking
{
    public class RequestBookingDomainModel
    {
        public List<string> ConfirmationNumber { get; set; } = new List<string>();
        public List<Provider> Providers { get; set; } = new List<Provider>();
        public string SecurityContextToken { get; set; }
        public string SessionToken { get; set; }
        public string LanguageID { get; set; }
        public bool SkipMIRIssue { get; set; }
    }
}

namespace Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Response
{
    public class BaseResponse
    {
        public string Status { get; set; }
        public List<string> Errors { get; set; } = new List<string>();
        public List<string> Warnings { get; set; } = new List<string>();
    }
}
