// Stand-in for the content broker's RCS request and response models: plain properties.
using System.Collections.Generic;

namespace Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Fare
    {
        public string Description { get; set; }
        public CompoundPrice Price { get; set; }
    }

    public class CompoundPrice
    {
        public PriceAmount Total { get; set; }
        public IEnumerable<PriceComponent> Components { get; set; } = new List<PriceComponent>();
    }

    public class PriceAmount
    {
        public double Amount { get; set; }
    }

    public class PriceComponent
    {
        public IEnumerable<string> PassengerRPHList { get; set; }
        public string Currency { get; set; }
    }
}

namespace Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Request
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

namespace Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Request.Booking
{
    public class RequestCancelDomainModel
    {
        public string ReferenceNumber { get; set; }
        public string LanguageID { get; set; }
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }
        public List<Provider> Providers { get; set; } = new List<Provider>();
    }
}

namespace Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Response
{
    using Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Common;

    public class CancelResponse
    {
        public string Status { get; set; }
        public IEnumerable<string> Errors { get; set; } = new List<string>();
        public IEnumerable<string> Warnings { get; set; } = new List<string>();
        public IEnumerable<Fare> Fares { get; set; } = new List<Fare>();
        public CancelInfo CancelInfo { get; set; }
        public bool HasComments { get; set; }
        public IEnumerable<string> Comments { get; set; } = new List<string>();
    }

    public class CancelInfo
    {
        public IEnumerable<CancelRule> CancelRules { get; set; } = new List<CancelRule>();
    }

    public class CancelRule
    {
        public bool AmountSpecified { get; set; }
        public long Amount { get; set; }
        public string CurrencyCode { get; set; }
        public int DecimalPlaces { get; set; }
    }
}
