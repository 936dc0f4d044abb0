/*
 * Lets a user identify a cardholder either by entered details or by a card reference, each
 * together with a supplier. LoadData fills the supplier list from carrier models, and Validation
 * returns a required-field message for whichever input mode is flagged. The name, date of birth,
 * supplier and card reference values come from BaseCardHolderViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.Plugins.CommercialCards.Models;
using Fenvato.Smartpoint.Plugins.CommercialCards.Properties;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.ViewModels
{
    public class VoidEnterCardHolderDetailsViewModel : BaseCardHolderViewModel
    {
        DateTime selectableDateEnd;

        public VoidEnterCardHolderDetailsViewModel()
        {
            // Entering details is the starting mode.
            RadioButtonEnterDetailsChecked = true;
            SelectableDateEnd = DateTime.Today;
        }

        /// <summary>
        /// The two mode flags are stored independently; nothing here clears one when the other is
        /// set.
        /// </summary>
        bool radioButtonEnterDetailsChecked { get; set; }

        bool radioButtonUseCardReferenceChecked { get; set; }

        public bool RadioButtonEnterDetailsChecked
        {
            get { return radioButtonEnterDetailsChecked; }
            set
            {
                radioButtonEnterDetailsChecked = value;
                OnPropertyChanged("RadioButtonEnterDetailsChecked");
            }
        }

        public bool RadioButtonUseCardReferenceChecked
        {
            get { return radioButtonUseCardReferenceChecked; }
            set
            {
                radioButtonUseCardReferenceChecked = value;
                OnPropertyChanged("RadioButtonUseCardReferenceChecked");
            }
        }

        public DateTime SelectableDateEnd
        {
            get { return selectableDateEnd; }
            set
            {
                selectableDateEnd = value;
                OnPropertyChanged("SelectableDateEnd");
            }
        }

        /// <summary>
        /// Replaces SuppliersCode with a new collection on each call, using each carrier's IataCode
        /// as the code and Carrier as the display name. A null list throws in the foreach.
        /// </summary>
        public void LoadData(List<NonHostCarrierModel> carriers)
        {
            SuppliersCode = new ObservableCollection<SelectableItemModel>();
            foreach (var carrier in carriers)
            {
                SuppliersCode.Add(new SelectableItemModel()
                {
                    Code = carrier.IataCode,
                    Name = carrier.Carrier
                });
            }
        }

        /// <summary>
        /// Each flagged mode is checked on its own, so with both flags true up to two identical
        /// required-field lines are returned. With neither flag set, the result is empty.
        /// </summary>
        public string Validation()
        {
            StringBuilder errorMessage = new StringBuilder();
            if (radioButtonEnterDetailsChecked)
            {
                if (string.IsNullOrEmpty(SupplierCode) || string.IsNullOrEmpty(LastName) || string.IsNullOrEmpty(FirstName) || DateOfBirth == null)
                {
                    errorMessage.AppendLine(Resources.ERROR_MESSAGE_REQUIRED);
                }
            }

            if (radioButtonUseCardReferenceChecked)
            {
                if (string.IsNullOrEmpty(SupplierCode) || string.IsNullOrEmpty(CardReference))
                {
                    errorMessage.AppendLine(Resources.ERROR_MESSAGE_REQUIRED);
                }
            }

            return errorMessage.ToString();
        }
    }
}
