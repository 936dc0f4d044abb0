/*
 * Builds the commercial cards popup menu from the enabled configured carriers. A purchase option
 * appears when any enabled carrier allows purchasing cards, and a void option when any allows
 * voiding, with purchase listed first. Choosing an option runs SendInvokedCommand, which forwards
 * its parameter as a plugin command name with no arguments. isVisibleAllAction tells whether any
 * enabled carrier supports either action.
 */
namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
    using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;
    using Fenvato.Smartpoint.Enterprise.Models;
    using Fenvato.MvvmHelper;
    using System.Collections.ObjectModel;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Enterprise.LocalModels;
    using Fenvato.Smartpoint.Enterprise.LocalModels.Enums;

    public class CommercialCardsPopupViewModel : ViewModelBase
    {
        /// <summary>
        /// Created lazily by the SendInvokedCommand getter.
        /// </summary>
        private RelayCommand sendInvokedCommand;

        public CommercialCardsPopupViewModel()
        {
            // Where is deferred, so each Any and foreach inside isVisibleAction re-reads
            // ConfiguredCarriers and reapplies the Enabled filter.
            var vendors = SmartpointProConfiguration.Instance.ConfiguredCarriers.Where(vendor => vendor.Enabled);
            bool showPurchase = isVisibleAction(vendors, NHCVendorAction.PURCHASECARDS);
            bool showVoid = isVisibleAction(vendors, NHCVendorAction.VOIDCARDS);
            // For example, one enabled carrier that allows only purchase and another that allows
            // only void give both options; no enabled carriers give an empty menu.
            PopupMenuOptions = new ObservableCollection<PopupMenuOptionModel>();
            if(showPurchase)
            {
                PopupMenuOptions.Add(new PopupMenuOptionModel { Key = "PURCHASE", Description = Resources.MENU_OPTION_PURCHASE, InvokedMethod = "POPUP_COMMERCIAL_CARDS" });
            }
            if(showVoid)
            {
                PopupMenuOptions.Add(new PopupMenuOptionModel { Key = "VOID", Description = Resources.MENU_OPTION_VOID, InvokedMethod = "VOID_COMMERCIAL_CARDS" });
            }
        }

        public ObservableCollection<PopupMenuOptionModel> PopupMenuOptions { get; set; }

        public RelayCommand SendInvokedCommand
        {
            get
            {
                // Created on the first read and then reused, so every binding gets the same
                // command instance.
                return this.sendInvokedCommand ?? (this.sendInvokedCommand = new RelayCommand(this.CallSubscriptor));
            }
        }

        /// <summary>
        /// The command parameter's ToString() becomes the plugin command name, and the parameter
        /// dictionary passed along is always empty.
        /// </summary>
        private void CallSubscriptor(object invokedCommand)
        {
            var parameters = new Dictionary<string, object>();
            var coreHelper = CoreHelper.Instance;
            var command = invokedCommand.ToString();

            coreHelper.InvokePluginCommand(command, parameters);
        }



        /// <summary>
        /// Runs the same scan as isVisibleAction, but for either action. It stops at the first
        /// enabled carrier that allows purchase or void.
        /// </summary>
        public bool isVisibleAllAction()
        {
            var vendors = SmartpointProConfiguration.Instance.ConfiguredCarriers.Where(vendor => vendor.Enabled);
            bool isVisible = false;

            if (vendors.Any())
            {
                foreach(var vendor in vendors)
                {
                    if(vendor.IsPurchaseCardsEnabled() || vendor.IsVoidCardsEnabled())
                    {
                        isVisible = true;
                        break;
                    }
                    
                }

            }

            return isVisible;
        }

        /// <summary>
        /// Returns true at the first vendor whose flag matches the action. Only PURCHASECARDS and
        /// VOIDCARDS are checked, so any other action value returns false, and so does an empty
        /// vendor list.
        /// </summary>
        private bool isVisibleAction(IEnumerable<NonHostCarrierModel> vendors, NHCVendorAction action)
        {
            bool isVisible = false;
            if (vendors.Any())
            {
                foreach (var vendor in vendors)
                {
                    if ((action == NHCVendorAction.PURCHASECARDS && vendor.IsPurchaseCardsEnabled()) ||
                        (action == NHCVendorAction.VOIDCARDS && vendor.IsVoidCardsEnabled()))
                    {
                        isVisible = true;
                        break;
                    }
                }

            }

            return isVisible;
        }
    }
}
