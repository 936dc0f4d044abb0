/*
 * Card categories: commercial, subscription, or both.
 */
namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
  public enum CommercialCardType
  {
    Both,
    Commercial,
    Subscription
  }
}
