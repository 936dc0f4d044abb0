/*
 * Adds and removes the plugin's buttons on three host toolbars: the current PNR's contextual
 * toolbar, the command toolbar and the header toolbar. Each Show method adds a new button bound to
 * the given view model only when no button of that type is already present. Each Hide method
 * removes the first button of that type it finds, so repeated calls do not stack copies.
 * ChangeNdcToolbarButton works out a booking status from a displayed booking file and passes it to
 * ShowNdcToolbarButton on a ButtonController resolved from the container, not on this instance.
 */
using System.Linq;
using Autofac;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Extensions;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Views;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.ViewModels;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common
{
    public class ButtonController
    {
        /// <summary>
        /// Supplies the PNR contextual toolbar; the other two toolbars come from _uiHelperWrapper.
        /// </summary>
        private readonly IPnrHelperWrapper _pnrHelperWrapper;
        private readonly IUIHelperWrapper _uiHelperWrapper;

        public ButtonController(IPnrHelperWrapper pnrHelperWrapper, IUIHelperWrapper uiHelperWrapper)
        {
            _pnrHelperWrapper = pnrHelperWrapper;
            _uiHelperWrapper = uiHelperWrapper;
        }

        public void ShowNdcToolbarButton(NdcToolbarButtonViewModel ndcToolbarButtonViewModel)
        {
            // The toolbar is fetched on every call rather than stored, so the toolbar of whichever
            // PNR is current at call time is used.
            var toolbar = _pnrHelperWrapper.GetCurrentPnrContextualToolbar();

            // If a button already exists, nothing changes, including its DataContext, so a second
            // call with a different view model leaves the first one bound.
            if (!toolbar.Any(x => x is NdcToolbarButton))
            {
                var button = new NdcToolbarButton
                {
                    DataContext = ndcToolbarButtonViewModel
                };
                toolbar.Add(button);
            }
        }

        public void HideNdcToolbarButton()
        {
            var toolbar = _pnrHelperWrapper.GetCurrentPnrContextualToolbar();

            if (toolbar.Any(x => x is NdcToolbarButton))
            {
                // Only the first matching button is removed per call; with none present the method
                // does nothing.
                var button = toolbar.FirstOrDefault(x => x is NdcToolbarButton);
                toolbar.Remove(button);
            }
        }

        public void HideNdcSideToolbarButton()
        {
            var toolbar = _uiHelperWrapper.GetCommandToolbar();

            if (toolbar.Any(x => x is NdcCommandToolbarButton))
            {
                var button = toolbar.FirstOrDefault(x => x is NdcCommandToolbarButton);
                toolbar.Remove(button);
            }
        }


        public void ShowNdcSideToolbarButton(NdcCommandToolbarButtonViewModel ndcCommandToolbarButtonViewModel)
        {
            // The side button lives on the command toolbar, unlike the PNR button handled above.
            var toolbar = _uiHelperWrapper.GetCommandToolbar();

            if (!toolbar.Any(x => x is NdcCommandToolbarButton))
            {
                var button = new NdcCommandToolbarButton
                {
                    DataContext = ndcCommandToolbarButtonViewModel
                };
                toolbar.Add(button);
            }
        }

        public void HideNdcHeaderToolbarButton()
        {
            var toolbar = _uiHelperWrapper.GetHeaderToolbar();

            // The header toolbar holds an NdcSmartTileViewButton, not an NdcCommandToolbarButton,
            // so each Hide method matches only its own button type.
            if (toolbar.Any(x => x is NdcSmartTileViewButton))
            {
                var button = toolbar.FirstOrDefault(a => a is NdcSmartTileViewButton);
                toolbar.Remove(button);
            }
        }

        public void ShowNdcHeaderToolbarButton(NdcSmartTileViewButtonViewModel ndcSmartTileViewButtonViewModel)
        {
            var toolbar = _uiHelperWrapper.GetHeaderToolbar();

            if (!toolbar.Any(x => x is NdcSmartTileViewButton))
            {
                var button = new NdcSmartTileViewButton
                {
                    DataContext = ndcSmartTileViewButtonViewModel
                };
                toolbar.Add(button);
            }
        }
        /// <summary>
        /// Does nothing for null args or a null BookingFile, and shows nothing when the file passes
        /// neither NDC check. It never hides an existing button.
        /// </summary>
        internal void ChangeNdcToolbarButton(BookingFileDisplayedEventArgs args)
        {
            if (args?.BookingFile != null)
            {
                if (args.BookingFile.IsNdcBooking() || args.BookingFile.IsNdcBookingNoSegments())
                {
                    var ndcToolbarButtonViewModel = new NdcToolbarButtonViewModel();

                    // Checks run in priority order: NoSegments wins first, then a valid booking
                    // becomes Ticketed or NotTicketed, and anything else is Invalid. For example,
                    // a file for which both IsNdcBooking and IsNdcBookingNoSegments are true gets
                    // NoSegments.
                    if (args.BookingFile.IsNdcBookingNoSegments())
                    {
                        ndcToolbarButtonViewModel.Status = Enums.NdcBookingStatus.NoSegments;
                    }
                    else if (args.BookingFile.IsValidNdcBooking())
                    {
                        if (args.BookingFile.IsNdcBookingTicketed())
                        {
                            ndcToolbarButtonViewModel.Status = Enums.NdcBookingStatus.Ticketed;
                        }
                        else
                        {
                            ndcToolbarButtonViewModel.Status = Enums.NdcBookingStatus.NotTicketed;
                        }
                    }
                    else
                    {
                        ndcToolbarButtonViewModel.Status = Enums.NdcBookingStatus.Invalid;
                    }
                    // Because Show only adds when no button exists, an already shown button keeps
                    // its earlier status.
                    SmartpointContainer.Instance.Resolve<ButtonController>().ShowNdcToolbarButton(ndcToolbarButtonViewModel);
                }
            }
        }
    }
}
