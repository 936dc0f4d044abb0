/*
 * Purchase kinds, each with a Description attribute giving its display text.
 */
using System.ComponentModel;

namespace  Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
  public enum PurchaseTypeEnum
  {
    [Description("None")]
    None,
    [Description("New Purchase")]
    NewPurchase,
    [Description("Renewal")]
    Renewal
  }
}
