/*
 * Validates the import dialog's binding group by checking the first ImportBookingViewModel in it.
 * Only the first failing rule is reported, in this order: carrier selected, locator not blank,
 * locator format. A value that is not a BindingGroup, or a group without that view model, is
 * valid.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using Fenvato.Smartpoint.Plugins.APIContentImport.Properties;
using Fenvato.Smartpoint.Plugins.APIContentImport.ViewModels;

namespace Fenvato.Smartpoint.Plugins.APIContentImport.ValidationRules
{
    public class ImportBookingValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = ValidationResult.ValidResult;
            BindingGroup bindingGroup = value as BindingGroup;
            if (bindingGroup != null && bindingGroup.Items.OfType<ImportBookingViewModel>().Any())
            {
                ImportBookingViewModel viewModel = bindingGroup.Items.OfType<ImportBookingViewModel>().First();
                if(viewModel.NonHostCarrierSelected == null) 
                {
                    result = new ValidationResult(false, Resources.VALIDATION_VENDORNULL);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(viewModel.VendorLocator))
                    {
                        result = new ValidationResult(false, Resources.VALIDATION_VENDORLOCATOREMPTY);
                    }
                    else
                    {
                        // The locator must be 5 to 12 uppercase letters or digits: ABC12 passes,
                        // while abc12 and AB12 fail. Nothing is trimmed, so a trailing space also
                        // fails.
                        Regex rgx = new Regex("^[A-Z0-9]{5,12}$");
                        if (!rgx.IsMatch(viewModel.VendorLocator))
                        {
                            result = new ValidationResult(false, Resources.VALIDATION_VENDORLOCATORFORMAT);
                        }
                    }
                }                
            }
            return result;
        }
    }
}
