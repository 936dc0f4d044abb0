/*
 * Holds card holder inputs and the supplier list to choose from, notifying bound views whenever a
 * value is set. The inputs are supplier code, last and first name, an optional date of birth and a
 * card reference. ViewModelBase here resolves to the Telerik type, since only that namespace is
 * imported.
 */
using Telerik.Windows.Controls;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using System.Collections.ObjectModel;
using System;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    public class BaseCardHolderViewModel : ViewModelBase
    {
        /// <summary>
        /// These backing values are private auto-properties rather than fields. The public wrappers
        /// below read and write them and raise the notifications.
        /// </summary>
        private string supplierCode { get; set; }
        private string lastName { get; set; }
        private string firstName { get; set; }
        /// <summary>
        /// Nullable, so a holder can have no date of birth set; it starts as null.
        /// </summary>
        private DateTime? dateOfBirth { get; set; }
        private ObservableCollection<SelectableItemModel> suppliersCode;
        private string cardReference { get; set; }

        public string SupplierCode
        {
            get
            {
                return supplierCode;
            }
            set
            {
                supplierCode = value;
                // The string must match the property name exactly or bound views never refresh.
                // Every setter here notifies even when the value is unchanged.
                OnPropertyChanged("SupplierCode");
            }
        }
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
                OnPropertyChanged("LastName");
            }
        }
        public string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
                OnPropertyChanged("FirstName");
            }
        }
        public DateTime? DateOfBirth
        {
            get
            {
                return dateOfBirth;
            }
            set
            {
                dateOfBirth = value;
                OnPropertyChanged("DateOfBirth");
            }
        }
        public ObservableCollection<SelectableItemModel> SuppliersCode
        {
            get
            {
                return suppliersCode;
            }
            set
            {
                // Replacing the collection notifies here, while adding or removing items is
                // signalled by ObservableCollection itself.
                suppliersCode = value;
                OnPropertyChanged("SuppliersCode");
            }
        }
        public string CardReference
        {
            get
            {
                return cardReference;
            }
            set
            {
                cardReference = value;
                OnPropertyChanged("CardReference");
            }
        }
    }
}
