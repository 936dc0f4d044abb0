// Stand-in for the host's FocalpointShopping plug-in: the event by which it hands its shopping
// responses to other plug-ins.
using System;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    public class Plugin
    {
        public static event EventHandler<FocalpointShoppingEventArgs> FocalpointShoppingReceivedResponse;
    }
}

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers
{
    public class FocalpointShoppingEventArgs : EventArgs
    {
        public Collection<LowCostFareResponse> Response { get; set; }
    }
}
