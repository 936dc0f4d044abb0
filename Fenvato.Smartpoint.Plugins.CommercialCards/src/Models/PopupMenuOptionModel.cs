/*
 * One popup menu entry: a key, its description and a method name string.
 */
namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
    public class PopupMenuOptionModel
    {
        public string Key { get; set; }
        public string Description { get; set; }
        public string InvokedMethod { get; set; }
    }
}
