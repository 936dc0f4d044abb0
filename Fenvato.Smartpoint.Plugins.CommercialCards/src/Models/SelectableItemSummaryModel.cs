/*
 * Adds a purchase summary to a code and name selectable item.
 */
namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
    public class SelectableItemSummaryModel:SelectableItemModel
    {
        public SummaryPurchaseModel itemSummaryModel { get; set; }
    }
}
