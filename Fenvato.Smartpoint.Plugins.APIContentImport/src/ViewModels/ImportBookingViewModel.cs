/*
 * Backs the import dialog by listing the carriers configured for API content import and holding
 * the chosen carrier and typed vendor locator. On the import command it validates the bound fields
 * and hands them to IImportBookingService.ImportBooking. The dialog is closed by SCREEN_ID both on
 * cancel and before a successful import starts.
 */
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Enterprise.LocalModels.Enums;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces;
using Fenvato.Smartpoint.Plugins.APIContentImport.Properties;
using Fenvato.SmartpointPro.Framework.Interfaces;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using System.Linq;
using System.Windows.Data;

namespace Fenvato.Smartpoint.Plugins.APIContentImport.ViewModels
{
    public class ImportBookingViewModel : SimpleViewModelBase
    {
        /// <summary>
        /// Sent as the provider code of every import started from this dialog.
        /// </summary>
        private const string providerCode = "RCS";
        private IImportBookingService importBookingService;
        private IBookingFileService bookingFileService;
        private ISmartpointCoreService smartpointCoreService;
        private ObservableCollection<NonHostCarrierModel> nonHostCarriers;
        private NonHostCarrierModel nonHostCarrierSelected;
        private string vendorLocator;
        private RelayCommand cancelCommand;
        private RelayCommand importBookingCommand;

        public ImportBookingViewModel(IImportBookingService importBookingService, IBookingFileService bookingFileService, ISmartpointCoreService smartpointCoreService)
        {
            this.importBookingService = importBookingService;
            this.bookingFileService = bookingFileService;
            this.smartpointCoreService = smartpointCoreService;

            NonHostCarriers = new ObservableCollection<NonHostCarrierModel>();
            // Only carriers for the current booking file whose content type is APIContentImport
            // are offered, sorted by Carrier.
            var carrierProviders = SmartpointProConfiguration.Instance.GetConfiguredCarriersList(bookingFileService.CurrentBookingFile)
                .Where(carrier => carrier.ContentTpe == NHCCarrierContentType.APIContentImport).ToList();

            if(carrierProviders != null && carrierProviders.Any())
            {
                carrierProviders = carrierProviders.OrderBy(carrier => carrier.Carrier).ToList();
                carrierProviders.ForEach(nhc => NonHostCarriers.Add(nhc));

                // A lone carrier is preselected. With several the user must pick one, and the
                // validation rule rejects a null selection.
                NonHostCarrierSelected = NonHostCarriers.Count == 1 ? NonHostCarriers.First() : null;
            }            
        }

        public ObservableCollection<NonHostCarrierModel> NonHostCarriers
        {
            get
            {
                return nonHostCarriers;
            }
            set
            {
                nonHostCarriers = value;
                OnPropertyChanged("NonHostCarriers");
            }
        }

        public NonHostCarrierModel NonHostCarrierSelected
        {
            get
            {
                return nonHostCarrierSelected;
            }
            set
            {
                nonHostCarrierSelected = value;
                OnPropertyChanged("NonHostCarrierSelected");
            }
        }

        public string VendorLocator
        {
            get
            {
                return vendorLocator;
            }
            set
            {
                vendorLocator = value;
                OnPropertyChanged("VendorLocator");
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new RelayCommand(arg =>
                {
                    Close();
                }));
            }
        }

        public RelayCommand ImportBookingCommand
        {
            get
            {
                return importBookingCommand ?? (importBookingCommand = new RelayCommand(arg =>
                {
                    ImportBooking(arg);
                }));
            }
        }

        private void Close()
        {
            smartpointCoreService.CloseWindowByWindowID(NonLocalizableResources.SCREEN_ID);
        }

        /// <summary>
        /// The argument is expected to be the dialog's BindingGroup; anything else makes the
        /// command do nothing. Each binding is pushed to its source first so validation sees the
        /// current values. CommitEdit returns false when a rule fails, which leaves the window
        /// open.
        /// </summary>
        private void ImportBooking(object commandArgument)
        {
            BindingGroup bindingGroup = commandArgument as BindingGroup;
            if(bindingGroup != null)
            {
                ClearNotifications();
                foreach (var expr in bindingGroup.BindingExpressions)
                    expr.UpdateSource();

                if (bindingGroup.CommitEdit())
                {
                    // The window closes before the import runs, so the busy indicator and result
                    // message from ImportBookingService appear without the dialog. The carrier's
                    // IataCode goes as the vendor code and its Carrier as the vendor short name.
                    Close();
                    importBookingService.ImportBooking(providerCode, nonHostCarrierSelected.IataCode, nonHostCarrierSelected.Carrier, VendorLocator);
                }
            }
        }
    }
}
