/*
 * Groups Period items under an id and description, with width and hex colour strings for display.
 * Its own setters raise no change notifications.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.LocalModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
    public class PeriodContainer : BindableBaseModel
    {
        public List<Period> Periods { get; set; }
        public string PeriodContainerId { get; set; }
        public string PeriodContainerDescription { get; set; }
        public string PeriodContainerWidth { get; set; }
        public string HexColor { get; set; }
    }
}
