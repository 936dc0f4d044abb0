/*
 * Chooses whether passenger details or a card reference are entered.
 */
namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
  public enum InformationTypeRadioButton
  {
    PassengerDetails,
    CardReference
  }
}
