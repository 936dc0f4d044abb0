/*
 * Card actions: a purchase or a void.
 */
namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
  public enum EnumsCards
  {
    Purchase,
    Void
  }
}
