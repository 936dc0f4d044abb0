/*
 * Shows the low-cost-carrier mail popup as a modal dialog through one shared, lazily created
 * instance. Setting ReStartInstance makes the next read of Instance build a new object and clear
 * the flag. OpenMailPopUp pairs a new view model and view, takes the dialog window registered
 * under the mail popup id or creates it, configures it and shows it.
 */
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.ViewModels;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Views;

namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Helpers
{
    public class PopupHelper
    {
        private static readonly object padlock = new object();
        private static volatile PopupHelper instance;

        // If True and "instance" != null, it is needed to re-allocated the instance
        public static bool ReStartInstance { get; set; }

        public static PopupHelper Instance
        {
            get
            {
                // The outer check skips the lock on most reads; the check repeated inside the lock
                // keeps two threads from both building an instance.
                if (instance == null || ReStartInstance)
                {
                    lock (padlock)
                    {
                        if (instance == null || ReStartInstance)
                        {
                            instance = new PopupHelper();
                            // Clearing the flag makes later reads return this same instance until
                            // the flag is set again.
                            ReStartInstance = false;
                        }
                    }
                }
                return instance;
            }
        }

        public void OpenMailPopUp(string provider, string carrier, string bookingReference, string fulfillmentType, string paymentType)
        {
            LccMailPopUpViewModel viewmodel = new LccMailPopUpViewModel(provider, carrier, bookingReference, fulfillmentType, paymentType);
            LccMailPopUpView popup = new LccMailPopUpView { DataContext = viewmodel };

            ISmartpointWindow window = UIHelper.Instance.GetSmartDialogWindow(NonLocalizableResources.SCREEN_POPUP_MAIL_ID);
            if (window == null)
            {
                window = UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResources.SCREEN_POPUP_MAIL_ID);
            }

            // The window follows the popup's size and cannot be resized.
            window.ResizeMode = ResizeMode.NoResize;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.Content = popup;
            // The view model reacts when the window closes.
            window.Closing += (((LccMailPopUpViewModel)popup.DataContext).LccMailPopUpScreen_Closing);
            window.Title = Resources.LCC_MAIL_POPUP_TITLE;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // ShowDialog blocks, so this method returns only after the popup is closed.
            window.ShowDialog();
        }
    }
}
