using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;
using Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels;
using Fenvato.Smartpoint.Plugins.CommercialCards.Views;

namespace Fenvato.Smartpoint.Plugins.CommercialCards
{
    /// <summary>
    /// Plugin class implementation
    /// </summary>
    [SmartPointPluginAttribute(Id = "{B3CCDA9D-9922-42B3-9237-A9B9192948C0}",
                                Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
                                Developer = "Sam Example",
                                Company = "Fenvato",
                                Description = "Commercial Cards",
                                Version = "1.0",
                                Build = "1")]
    public class Plugin : HostPlugin
    {
        #region Public Methods

        /// <summary>
        /// Opens the purchase wizard; the popup menu's purchase option sends this command.
        /// </summary>
        [PluginInvokedMethod(Command = "POPUP_COMMERCIAL_CARDS")]
        public Dictionary<string, object> PurchaseCommercialCards(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            ShowCommercialCardsWindow(EnumsCards.Purchase);
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Opens the void wizard; the popup menu's void option sends this command.
        /// </summary>
        [PluginInvokedMethod(Command = "VOID_COMMERCIAL_CARDS")]
        public Dictionary<string, object> VoidCommercialCards(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            ShowCommercialCardsWindow(EnumsCards.Void);
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Implement plugin entry point action
        /// </summary>
        public override void Execute()
        {
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
        }

        #endregion

        #region Events

        /// <summary>
        /// The toolbar entry is added only when an enabled carrier allows purchasing or voiding
        /// cards.
        /// </summary>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            if (new CommercialCardsPopupViewModel().isVisibleAllAction())
            {
                AddCommercialCardsButton();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A command toolbar button that opens the popup menu of card actions, built afresh from
        /// the configured carriers on each click.
        /// </summary>
        private void AddCommercialCardsButton()
        {
            var button = new Button { Content = Resources.LABEL_COMMERCIAL_CARDS, ToolTip = Resources.TOOLTIP_COMMERCIAL_CARDS };
            button.Click += (a, e) => new Popup { PlacementTarget = button, StaysOpen = false, Child = new CommercialCardsPopupView { DataContext = new CommercialCardsPopupViewModel() }, IsOpen = true };
            UIHelper.Instance.GetCommandToolbar().Add(button);
        }

        /// <summary>
        /// The wizard in the host's dialog window for SCREEN_ID (a new one when there is none), shown
        /// as a dialog so only one wizard is open; the view model refuses to close it while a
        /// request runs.
        /// </summary>
        private void ShowCommercialCardsWindow(EnumsCards enumCard)
        {
            var viewModel = new MainCommercialCardsViewModel();
            ISmartpointWindow window = UIHelper.Instance.GetSmartDialogWindow(NonLocalizableResources.SCREEN_ID) ?? UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResources.SCREEN_ID);
            window.Title = Resources.APP_TITLE;
            window.Content = new MainCommercialCardsView { DataContext = viewModel };
            window.Closing += viewModel.MainCommercialCardsViewModel_Closing;
            window.Closed += viewModel.MainCommercialCardsViewModel_Closed;
            viewModel.MainCommercialCardsView(enumCard);
            window.ShowDialog();
        }

        #endregion
    }
}
