/*
 * A code and name pair, as used in the supplier list below.
 */
namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
    public class SelectableItemModel
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
