namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AGENTALERT_NO_EMAIL {
            get {
                return ResourceManager.GetString("AGENTALERT_NO_EMAIL", resourceCulture);
            }
        }
        
        public static string BUSYINDICATOR_RETRIEVING_INFORMATION {
            get {
                return ResourceManager.GetString("BUSYINDICATOR_RETRIEVING_INFORMATION", resourceCulture);
            }
        }
        
        public static string BUSYINDICATOR_SENDING_EMAIL {
            get {
                return ResourceManager.GetString("BUSYINDICATOR_SENDING_EMAIL", resourceCulture);
            }
        }
        
        public static string CABIN_CLASS_FIRST {
            get {
                return ResourceManager.GetString("CABIN_CLASS_FIRST", resourceCulture);
            }
        }
        
        public static string CABIN_CLASS_SECOND {
            get {
                return ResourceManager.GetString("CABIN_CLASS_SECOND", resourceCulture);
            }
        }
        
        public static string CABIN_CLASS_STANDARD {
            get {
                return ResourceManager.GetString("CABIN_CLASS_STANDARD", resourceCulture);
            }
        }
        
        public static string CHECK_LOYALTY_CARD_HOLDER {
            get {
                return ResourceManager.GetString("CHECK_LOYALTY_CARD_HOLDER", resourceCulture);
            }
        }
        
        public static string CHECK_NUMBER_CHARACTERS {
            get {
                return ResourceManager.GetString("CHECK_NUMBER_CHARACTERS", resourceCulture);
            }
        }
        
        public static string CHILD_MUST_BE_OLDER_THAN_TWO {
            get {
                return ResourceManager.GetString("CHILD_MUST_BE_OLDER_THAN_TWO", resourceCulture);
            }
        }
        
        public static string CHILD_OLDER_THAN_SIXTEEN_YEARS {
            get {
                return ResourceManager.GetString("CHILD_OLDER_THAN_SIXTEEN_YEARS", resourceCulture);
            }
        }
        
        public static string CURRENTLY_SELECTED {
            get {
                return ResourceManager.GetString("CURRENTLY_SELECTED", resourceCulture);
            }
        }
        
        public static string DOB_CANT_BE_GREATER_THAN_NOW {
            get {
                return ResourceManager.GetString("DOB_CANT_BE_GREATER_THAN_NOW", resourceCulture);
            }
        }
        
        public static string E_LC_FAKE_BOOK {
            get {
                return ResourceManager.GetString("E_LC_FAKE_BOOK", resourceCulture);
            }
        }
        
        public static string E_LC_R_BOOK {
            get {
                return ResourceManager.GetString("E_LC_R_BOOK", resourceCulture);
            }
        }
        
        public static string ERROR_38_COMMON_ER {
            get {
                return ResourceManager.GetString("ERROR_38_COMMON_ER", resourceCulture);
            }
        }
        
        public static string ERROR_BOOK_RESEND_TICKET {
            get {
                return ResourceManager.GetString("ERROR_BOOK_RESEND_TICKET", resourceCulture);
            }
        }
        
        public static string ERROR_MESSAGE_FIRST_NAME_ONLY_LETTERS {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_FIRST_NAME_ONLY_LETTERS", resourceCulture);
            }
        }
        
        public static string ERROR_MESSAGE_LAST_NAME_ONLY_LETTERS {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_LAST_NAME_ONLY_LETTERS", resourceCulture);
            }
        }
        
        public static string ERROR_MESSAGE_MIDDLE_NAME_ONLY_LETTERS {
            get {
                return ResourceManager.GetString("ERROR_MESSAGE_MIDDLE_NAME_ONLY_LETTERS", resourceCulture);
            }
        }
        
        public static string ERROR_RAIL_MODIFY_BOOKINGREFERENCE_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERROR_RAIL_MODIFY_BOOKINGREFERENCE_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string ERROR_REPORTING_SERVICE {
            get {
                return ResourceManager.GetString("ERROR_REPORTING_SERVICE", resourceCulture);
            }
        }

        public static string ERROR_RETRIEVING_BOOKING {
            get {
                return ResourceManager.GetString("ERROR_RETRIEVING_BOOKING", resourceCulture);
            }
        }
        
        public static string ERROR_SEND_TICKET {
            get {
                return ResourceManager.GetString("ERROR_SEND_TICKET", resourceCulture);
            }
        }
        
        public static string ERROR_TKPDAD_FAILED {
            get {
                return ResourceManager.GetString("ERROR_TKPDAD_FAILED", resourceCulture);
            }
        }
        
        public static string EXCEEDED_NAME_CHARACTERS {
            get {
                return ResourceManager.GetString("EXCEEDED_NAME_CHARACTERS", resourceCulture);
            }
        }
        
        public static string FLIGHTPASS_CHARGED {
            get {
                return ResourceManager.GetString("FLIGHTPASS_CHARGED", resourceCulture);
            }
        }
        
        public static string HOST_CONNECTION_LOST {
            get {
                return ResourceManager.GetString("HOST_CONNECTION_LOST", resourceCulture);
            }
        }

        public static string INCLUDING_TAX {
            get {
                return ResourceManager.GetString("INCLUDING_TAX", resourceCulture);
            }
        }
        
        public static string INCLUDING_TAX_MARKUP {
            get {
                return ResourceManager.GetString("INCLUDING_TAX_MARKUP", resourceCulture);
            }
        }
        
        public static string INFANT_OLDER_THAN_TWO_YEARS {
            get {
                return ResourceManager.GetString("INFANT_OLDER_THAN_TWO_YEARS", resourceCulture);
            }
        }
        
        public static string INVALID_REGEXP_ERR_MSG {
            get {
                return ResourceManager.GetString("INVALID_REGEXP_ERR_MSG", resourceCulture);
            }
        }
        
        public static string LCC_ADDITIONAL_SERVICES_NOT_FOUND {
            get {
                return ResourceManager.GetString("LCC_ADDITIONAL_SERVICES_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string LCC_ADDITIONAL_SERVICES_TITLE {
            get {
                return ResourceManager.GetString("LCC_ADDITIONAL_SERVICES_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_AERIAL_LABEL {
            get {
                return ResourceManager.GetString("LCC_AERIAL_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_BACK_BUTTON {
            get {
                return ResourceManager.GetString("LCC_BACK_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_BASE_FARE_LABEL {
            get {
                return ResourceManager.GetString("LCC_BASE_FARE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_BASE_LABEL {
            get {
                return ResourceManager.GetString("LCC_BASE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_BILLING_CHARGE_LABEL {
            get {
                return ResourceManager.GetString("LCC_BILLING_CHARGE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_BILLING_CHARGE_LABEL_RAIL {
            get {
                return ResourceManager.GetString("LCC_BILLING_CHARGE_LABEL_RAIL", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_CHECKING_BOOKING {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_CHECKING_BOOKING", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_LOADING_BOOKING {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_LOADING_BOOKING", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_LOADING_MODIFY {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_LOADING_MODIFY", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_LOADING_PASSENGERS {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_LOADING_PASSENGERS", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_LOCKING_PRICE {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_LOCKING_PRICE", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_MODIFY_PRICE {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_MODIFY_PRICE", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_PERFORMING_SEARCH {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_PERFORMING_SEARCH", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_STORING_QUOTE {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_STORING_QUOTE", resourceCulture);
            }
        }
        
        public static string LCC_BINDICATOR_VALIDATE_PRICE {
            get {
                return ResourceManager.GetString("LCC_BINDICATOR_VALIDATE_PRICE", resourceCulture);
            }
        }
        
        public static string LCC_BOOK_BUTTON {
            get {
                return ResourceManager.GetString("LCC_BOOK_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_BOOK_DISABLED {
            get {
                return ResourceManager.GetString("LCC_BOOK_DISABLED", resourceCulture);
            }
        }
        
        public static string LCC_BOOK_ENABLED {
            get {
                return ResourceManager.GetString("LCC_BOOK_ENABLED", resourceCulture);
            }
        }
        
        public static string LCC_BOOK_STATUS_EXCEPTION {
            get {
                return ResourceManager.GetString("LCC_BOOK_STATUS_EXCEPTION", resourceCulture);
            }
        }
        
        public static string LCC_BOOKING_BILLING_TAB {
            get {
                return ResourceManager.GetString("LCC_BOOKING_BILLING_TAB", resourceCulture);
            }
        }
        
        public static string LCC_BOOKING_CONTACT_TAB {
            get {
                return ResourceManager.GetString("LCC_BOOKING_CONTACT_TAB", resourceCulture);
            }
        }
        
        public static string LCC_BOOKING_OTHER_TAB {
            get {
                return ResourceManager.GetString("LCC_BOOKING_OTHER_TAB", resourceCulture);
            }
        }
        
        public static string LCC_BUTTON_CONFIRMATION {
            get {
                return ResourceManager.GetString("LCC_BUTTON_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string LCC_CANCEL_BUTTON {
            get {
                return ResourceManager.GetString("LCC_CANCEL_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_CANCELREFUND_POPUP_TITLE {
            get {
                return ResourceManager.GetString("LCC_CANCELREFUND_POPUP_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_CARD_CHARGE_LABEL {
            get {
                return ResourceManager.GetString("LCC_CARD_CHARGE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_CARD_LABEL {
            get {
                return ResourceManager.GetString("LCC_CARD_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_CLOSING {
            get {
                return ResourceManager.GetString("LCC_CLOSING", resourceCulture);
            }
        }
        
        public static string LCC_COMPARE_AERIAL_TITLE {
            get {
                return ResourceManager.GetString("LCC_COMPARE_AERIAL_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_COMPARE_EXTRAS_TITLE {
            get {
                return ResourceManager.GetString("LCC_COMPARE_EXTRAS_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_COMPARE_TITLE {
            get {
                return ResourceManager.GetString("LCC_COMPARE_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_CONFIRM_CHANGE_BUTTON {
            get {
                return ResourceManager.GetString("LCC_CONFIRM_CHANGE_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_CONTEXTMENU_RESEND_TICKET {
            get {
                return ResourceManager.GetString("LCC_CONTEXTMENU_RESEND_TICKET", resourceCulture);
            }
        }
        
        public static string LCC_CONTEXTMENU_SYNCHRONISE_BOOKING {
            get {
                return ResourceManager.GetString("LCC_CONTEXTMENU_SYNCHRONISE_BOOKING", resourceCulture);
            }
        }
        
        public static string LCC_CONTEXTMENU_VIEW_IMAGE_TICKET {
            get {
                return ResourceManager.GetString("LCC_CONTEXTMENU_VIEW_IMAGE_TICKET", resourceCulture);
            }
        }
        
        public static string LCC_CREDIT_CARD_FEE_INCLUDED_IN_TAXES {
            get {
                return ResourceManager.GetString("LCC_CREDIT_CARD_FEE_INCLUDED_IN_TAXES", resourceCulture);
            }
        }
        
        public static string LCC_CREDIT_CARD_FEE_PRELOADED {
            get {
                return ResourceManager.GetString("LCC_CREDIT_CARD_FEE_PRELOADED", resourceCulture);
            }
        }
        
        public static string LCC_CREDIT_CARD_FEE_PRELOADED_PARAM {
            get {
                return ResourceManager.GetString("LCC_CREDIT_CARD_FEE_PRELOADED_PARAM", resourceCulture);
            }
        }

        public static string LCC_DATE_OF_BIRTH_FORMAT {
            get {
                return ResourceManager.GetString("LCC_DATE_OF_BIRTH_FORMAT", resourceCulture);
            }
        }
        
        public static string LCC_DESCRIPTION {
            get {
                return ResourceManager.GetString("LCC_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LCC_DIFFERENCES_DECREASED_LABEL {
            get {
                return ResourceManager.GetString("LCC_DIFFERENCES_DECREASED_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_DIFFERENCES_DECREASED_LABEL_VARIANT {
            get {
                return ResourceManager.GetString("LCC_DIFFERENCES_DECREASED_LABEL_VARIANT", resourceCulture);
            }
        }
        
        public static string LCC_DIFFERENCES_INCREASED_LABEL {
            get {
                return ResourceManager.GetString("LCC_DIFFERENCES_INCREASED_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_DIFFERENCES_INCREASED_LABEL_VARIANT {
            get {
                return ResourceManager.GetString("LCC_DIFFERENCES_INCREASED_LABEL_VARIANT", resourceCulture);
            }
        }
        
        public static string LCC_DIFFERENCES_POPUP_CHANGE_FEE_LABEL {
            get {
                return ResourceManager.GetString("LCC_DIFFERENCES_POPUP_CHANGE_FEE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_DIFFERENCES_POPUP_FARE_DIFFERENTIAL_LABEL {
            get {
                return ResourceManager.GetString("LCC_DIFFERENCES_POPUP_FARE_DIFFERENTIAL_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_DIFFERENCES_POPUP_ORIGINAL_TICKET_LABEL {
            get {
                return ResourceManager.GetString("LCC_DIFFERENCES_POPUP_ORIGINAL_TICKET_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_DISPLAY_RULES {
            get {
                return ResourceManager.GetString("LCC_DISPLAY_RULES", resourceCulture);
            }
        }
        
        public static string LCC_DUPLICATE_ITEM {
            get {
                return ResourceManager.GetString("LCC_DUPLICATE_ITEM", resourceCulture);
            }
        }
        
        public static string LCC_ESTIMATED_PRICE_LABEL {
            get {
                return ResourceManager.GetString("LCC_ESTIMATED_PRICE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_ESTIMATED_PRICE_TITLE {
            get {
                return ResourceManager.GetString("LCC_ESTIMATED_PRICE_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_ESTIMATED_TOTAL_LABEL {
            get {
                return ResourceManager.GetString("LCC_ESTIMATED_TOTAL_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_ESTIMATED_TOTAL_WITHOUT_MARKUP_LABEL {
            get {
                return ResourceManager.GetString("LCC_ESTIMATED_TOTAL_WITHOUT_MARKUP_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_EXTRA_LABEL {
            get {
                return ResourceManager.GetString("LCC_EXTRA_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_FAKE_BOOK_N_E {
            get {
                return ResourceManager.GetString("LCC_FAKE_BOOK_N_E", resourceCulture);
            }
        }
        
        public static string LCC_FINISH_BUTTON {
            get {
                return ResourceManager.GetString("LCC_FINISH_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_GRAND_TOTAL_LABEL {
            get {
                return ResourceManager.GetString("LCC_GRAND_TOTAL_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_HOLD_DURATION_LABEL {
            get {
                return ResourceManager.GetString("LCC_HOLD_DURATION_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_LINK_BUTTON {
            get {
                return ResourceManager.GetString("LCC_LINK_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_LINK_WINDOW {
            get {
                return ResourceManager.GetString("LCC_LINK_WINDOW", resourceCulture);
            }
        }
        
        public static string LCC_MAIL_POPUP_CAPTION {
            get {
                return ResourceManager.GetString("LCC_MAIL_POPUP_CAPTION", resourceCulture);
            }
        }
        
        public static string LCC_MAIL_POPUP_RAIL_SEND_BUTTON {
            get {
                return ResourceManager.GetString("LCC_MAIL_POPUP_RAIL_SEND_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_MAIL_POPUP_TITLE {
            get {
                return ResourceManager.GetString("LCC_MAIL_POPUP_TITLE", resourceCulture);
            }
        }

        public static string LCC_MARKUP_LABEL {
            get {
                return ResourceManager.GetString("LCC_MARKUP_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_BUTTON {
            get {
                return ResourceManager.GetString("LCC_MODIFY_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_CONTEXTMENU {
            get {
                return ResourceManager.GetString("LCC_MODIFY_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_DETAILS_CONTEXTMENU {
            get {
                return ResourceManager.GetString("LCC_MODIFY_DETAILS_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_LABEL_ADDITIONAL_CHARGE {
            get {
                return ResourceManager.GetString("LCC_MODIFY_LABEL_ADDITIONAL_CHARGE", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_LABEL_REFUND {
            get {
                return ResourceManager.GetString("LCC_MODIFY_LABEL_REFUND", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_STATUS_LABEL {
            get {
                return ResourceManager.GetString("LCC_MODIFY_STATUS_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_TICKET_CONTEXTMENU {
            get {
                return ResourceManager.GetString("LCC_MODIFY_TICKET_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_TOTAL_ADDITIONAL_CHARGE {
            get {
                return ResourceManager.GetString("LCC_MODIFY_TOTAL_ADDITIONAL_CHARGE", resourceCulture);
            }
        }
        
        public static string LCC_MODIFY_TOTAL_REFUND {
            get {
                return ResourceManager.GetString("LCC_MODIFY_TOTAL_REFUND", resourceCulture);
            }
        }
        
        public static string LCC_NEXT_BUTTON {
            get {
                return ResourceManager.GetString("LCC_NEXT_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_NO_CHANGES {
            get {
                return ResourceManager.GetString("LCC_NO_CHANGES", resourceCulture);
            }
        }
        
        public static string LCC_ON_HOLD_BUTTON_TEXT_HOLD {
            get {
                return ResourceManager.GetString("LCC_ON_HOLD_BUTTON_TEXT_HOLD", resourceCulture);
            }
        }
        
        public static string LCC_ON_HOLD_BUTTON_TEXT_SAVE {
            get {
                return ResourceManager.GetString("LCC_ON_HOLD_BUTTON_TEXT_SAVE", resourceCulture);
            }
        }
        
        public static string LCC_ON_HOLD_CONTEXTMENU {
            get {
                return ResourceManager.GetString("LCC_ON_HOLD_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string LCC_PASSENGER_PAS {
            get {
                return ResourceManager.GetString("LCC_PASSENGER_PAS", resourceCulture);
            }
        }
        
        public static string LCC_PERPAX_LABEL {
            get {
                return ResourceManager.GetString("LCC_PERPAX_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_PROVIDER_BR_LABEL {
            get {
                return ResourceManager.GetString("LCC_PROVIDER_BR_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_POPUP_BOOKING_BUTTON {
            get {
                return ResourceManager.GetString("LCC_QUOTE_POPUP_BOOKING_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_POPUP_CANCEL_BUTTON {
            get {
                return ResourceManager.GetString("LCC_QUOTE_POPUP_CANCEL_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_POPUP_QUESTION {
            get {
                return ResourceManager.GetString("LCC_QUOTE_POPUP_QUESTION", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_POPUP_RAIL_BOOKING_BUTTON {
            get {
                return ResourceManager.GetString("LCC_QUOTE_POPUP_RAIL_BOOKING_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_POPUP_SEARCH_BUTTON {
            get {
                return ResourceManager.GetString("LCC_QUOTE_POPUP_SEARCH_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_POPUP_TITLE {
            get {
                return ResourceManager.GetString("LCC_QUOTE_POPUP_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_RESEND_TICKET_BUTTON_CAPTION {
            get {
                return ResourceManager.GetString("LCC_QUOTE_RESEND_TICKET_BUTTON_CAPTION", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_RESEND_TICKET_POPUP_QUESTION {
            get {
                return ResourceManager.GetString("LCC_QUOTE_RESEND_TICKET_POPUP_QUESTION", resourceCulture);
            }
        }
        
        public static string LCC_QUOTE_RESEND_TICKET_TITLE {
            get {
                return ResourceManager.GetString("LCC_QUOTE_RESEND_TICKET_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_QUOTED_STATUS_LABEL {
            get {
                return ResourceManager.GetString("LCC_QUOTED_STATUS_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_R_BOOK_N_E {
            get {
                return ResourceManager.GetString("LCC_R_BOOK_N_E", resourceCulture);
            }
        }
        
        public static string LCC_RAIL_MAIL_POPUP_QUESTION {
            get {
                return ResourceManager.GetString("LCC_RAIL_MAIL_POPUP_QUESTION", resourceCulture);
            }
        }
        
        public static string LCC_RAIL_QUOTE_POPUP_QUESTION {
            get {
                return ResourceManager.GetString("LCC_RAIL_QUOTE_POPUP_QUESTION", resourceCulture);
            }
        }
        
        public static string LCC_REAL_PRICE_LABEL {
            get {
                return ResourceManager.GetString("LCC_REAL_PRICE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_REAL_PRICE_TITLE {
            get {
                return ResourceManager.GetString("LCC_REAL_PRICE_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_REFUND_ALL_CONTEXTMENU {
            get {
                return ResourceManager.GetString("LCC_REFUND_ALL_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string LCC_REFUND_CONTEXTMENU {
            get {
                return ResourceManager.GetString("LCC_REFUND_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string LCC_REFUND_PENDING_CONTEXTMENU {
            get {
                return ResourceManager.GetString("LCC_REFUND_PENDING_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string LCC_RETRIEVE_PNR_BY_NAME {
            get {
                return ResourceManager.GetString("LCC_RETRIEVE_PNR_BY_NAME", resourceCulture);
            }
        }
        
        public static string LCC_SEGMENT_TOOLTIP {
            get {
                return ResourceManager.GetString("LCC_SEGMENT_TOOLTIP", resourceCulture);
            }
        }

        public static string LCC_SEGMENT_TRYCANCEL {
            get {
                return ResourceManager.GetString("LCC_SEGMENT_TRYCANCEL", resourceCulture);
            }
        }
        
        public static string LCC_SEGMENT_TRYMODIFY {
            get {
                return ResourceManager.GetString("LCC_SEGMENT_TRYMODIFY", resourceCulture);
            }
        }
        
        public static string LCC_SEGMENT_TRYMODIFYCANCEL {
            get {
                return ResourceManager.GetString("LCC_SEGMENT_TRYMODIFYCANCEL", resourceCulture);
            }
        }
        
        public static string LCC_SHOW_BOOK_STATUS {
            get {
                return ResourceManager.GetString("LCC_SHOW_BOOK_STATUS", resourceCulture);
            }
        }
        
        public static string LCC_SPLIT_BOOKING {
            get {
                return ResourceManager.GetString("LCC_SPLIT_BOOKING", resourceCulture);
            }
        }
        
        public static string LCC_STATUS_LABEL {
            get {
                return ResourceManager.GetString("LCC_STATUS_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_STATUS_PROCESS {
            get {
                return ResourceManager.GetString("LCC_STATUS_PROCESS", resourceCulture);
            }
        }

        public static string LCC_SYNCHRONISE_CONFIRMATION {
            get {
                return ResourceManager.GetString("LCC_SYNCHRONISE_CONFIRMATION", resourceCulture);
            }
        }
        
        public static string LCC_SYNCHRONISE_LOADING {
            get {
                return ResourceManager.GetString("LCC_SYNCHRONISE_LOADING", resourceCulture);
            }
        }
        
        public static string LCC_SYNCHRONISE_SUCCESSFUL {
            get {
                return ResourceManager.GetString("LCC_SYNCHRONISE_SUCCESSFUL", resourceCulture);
            }
        }
        
        public static string LCC_SYNCHRONISE_UNSUCCESSFUL {
            get {
                return ResourceManager.GetString("LCC_SYNCHRONISE_UNSUCCESSFUL", resourceCulture);
            }
        }
        
        public static string LCC_SYNCHRONISE_WITHWARNINGS {
            get {
                return ResourceManager.GetString("LCC_SYNCHRONISE_WITHWARNINGS", resourceCulture);
            }
        }
        
        public static string LCC_TAX_FARE_LABEL {
            get {
                return ResourceManager.GetString("LCC_TAX_FARE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_TAXES_LABEL {
            get {
                return ResourceManager.GetString("LCC_TAXES_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_TEST_MODE_MESSAGE {
            get {
                return ResourceManager.GetString("LCC_TEST_MODE_MESSAGE", resourceCulture);
            }
        }
        
        public static string LCC_TICKET_ON_HOLD_BUTTON {
            get {
                return ResourceManager.GetString("LCC_TICKET_ON_HOLD_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_TICKET_ONHOLD_CONTEXTMENU {
            get {
                return ResourceManager.GetString("LCC_TICKET_ONHOLD_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string LCC_TOTAL_AFTER_MARKUP_LABEL {
            get {
                return ResourceManager.GetString("LCC_TOTAL_AFTER_MARKUP_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_TOTAL_BEFORE_MARKUP_LABEL {
            get {
                return ResourceManager.GetString("LCC_TOTAL_BEFORE_MARKUP_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_TOTAL_LABEL {
            get {
                return ResourceManager.GetString("LCC_TOTAL_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_TOTAL_PRICE_LABEL {
            get {
                return ResourceManager.GetString("LCC_TOTAL_PRICE_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_UN_T_FILE {
            get {
                return ResourceManager.GetString("LCC_UN_T_FILE", resourceCulture);
            }
        }
        
        public static string LCC_VALIDATE_BUTTON {
            get {
                return ResourceManager.GetString("LCC_VALIDATE_BUTTON", resourceCulture);
            }
        }
        
        public static string LCC_VALIDATION_BROWSER_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("LCC_VALIDATION_BROWSER_WINDOW_TITLE", resourceCulture);
            }
        }
        
        public static string LCC_VENDOR_BR_LABEL {
            get {
                return ResourceManager.GetString("LCC_VENDOR_BR_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_VENDOR_LOCATOR_LABEL {
            get {
                return ResourceManager.GetString("LCC_VENDOR_LOCATOR_LABEL", resourceCulture);
            }
        }
        
        public static string LCC_VENDOR_MESAGES_LINK {
            get {
                return ResourceManager.GetString("LCC_VENDOR_MESAGES_LINK", resourceCulture);
            }
        }
        
        public static string LCC_VENDOR_QUOTED_LABEL {
            get {
                return ResourceManager.GetString("LCC_VENDOR_QUOTED_LABEL", resourceCulture);
            }
        }
        
        public static string MF_MFCREATEDCREATED {
            get {
                return ResourceManager.GetString("MF_MFCREATEDCREATED", resourceCulture);
            }
        }
        
        public static string MF_MFCREATIONERROR {
            get {
                return ResourceManager.GetString("MF_MFCREATIONERROR", resourceCulture);
            }
        }
        
        public static string MORE_INFO_TEXT {
            get {
                return ResourceManager.GetString("MORE_INFO_TEXT", resourceCulture);
            }
        }
        
        public static string MORE_INFO_WINDOW {
            get {
                return ResourceManager.GetString("MORE_INFO_WINDOW", resourceCulture);
            }
        }
        
        public static string NHC_AIR_BOOKING_OPTIONS {
            get {
                return ResourceManager.GetString("NHC_AIR_BOOKING_OPTIONS", resourceCulture);
            }
        }
        
        public static string NHC_BOOK_HOLD {
            get {
                return ResourceManager.GetString("NHC_BOOK_HOLD", resourceCulture);
            }
        }
        
        public static string NHC_BUTTON_PRICE_LOCK {
            get {
                return ResourceManager.GetString("NHC_BUTTON_PRICE_LOCK", resourceCulture);
            }
        }
        
        public static string NHC_BUTTON_STORE {
            get {
                return ResourceManager.GetString("NHC_BUTTON_STORE", resourceCulture);
            }
        }
        
        public static string NHC_CANCEL_BOOKING {
            get {
                return ResourceManager.GetString("NHC_CANCEL_BOOKING", resourceCulture);
            }
        }
        
        public static string NHC_CANCEL_CLOSE_WINDOW_BUTTON {
            get {
                return ResourceManager.GetString("NHC_CANCEL_CLOSE_WINDOW_BUTTON", resourceCulture);
            }
        }
        
        public static string NHC_CANCEL_CONTEXTMENU {
            get {
                return ResourceManager.GetString("NHC_CANCEL_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string NHC_CANCEL_PENALTY_FEES {
            get {
                return ResourceManager.GetString("NHC_CANCEL_PENALTY_FEES", resourceCulture);
            }
        }
        
        public static string NHC_CANCEL_REFUND_AMOUNT {
            get {
                return ResourceManager.GetString("NHC_CANCEL_REFUND_AMOUNT", resourceCulture);
            }
        }
        
        public static string NHC_CANCEL_RESULT_MESSAGE_QUOTEREFUND_FAILED {
            get {
                return ResourceManager.GetString("NHC_CANCEL_RESULT_MESSAGE_QUOTEREFUND_FAILED", resourceCulture);
            }
        }
        
        public static string NHC_CANCEL_RESULT_MESSAGE_REFUND_FAILED {
            get {
                return ResourceManager.GetString("NHC_CANCEL_RESULT_MESSAGE_REFUND_FAILED", resourceCulture);
            }
        }
        
        public static string NHC_CANCEL_RESULT_MESSAGE_REFUND_OK {
            get {
                return ResourceManager.GetString("NHC_CANCEL_RESULT_MESSAGE_REFUND_OK", resourceCulture);
            }
        }
        
        public static string NHC_ERROR_MESSAGES_DETAIL {
            get {
                return ResourceManager.GetString("NHC_ERROR_MESSAGES_DETAIL", resourceCulture);
            }
        }
        
        public static string NHC_ERRORS_FOUND {
            get {
                return ResourceManager.GetString("NHC_ERRORS_FOUND", resourceCulture);
            }
        }
        
        public static string NHC_MODIFY_ERROR_NO_RESPONSE_FROM_SERVICE {
            get {
                return ResourceManager.GetString("NHC_MODIFY_ERROR_NO_RESPONSE_FROM_SERVICE", resourceCulture);
            }
        }
        
        public static string NHC_MODIFY_NO_FIELDS_CHANGED {
            get {
                return ResourceManager.GetString("NHC_MODIFY_NO_FIELDS_CHANGED", resourceCulture);
            }
        }
        
        public static string NHC_NO_FARES_TO_REFUND {
            get {
                return ResourceManager.GetString("NHC_NO_FARES_TO_REFUND", resourceCulture);
            }
        }
        
        public static string NHC_PRICE_LOCK_TOOLTIP {
            get {
                return ResourceManager.GetString("NHC_PRICE_LOCK_TOOLTIP", resourceCulture);
            }
        }
        
        public static string NHC_PRICE_STORED_TOOLTIP {
            get {
                return ResourceManager.GetString("NHC_PRICE_STORED_TOOLTIP", resourceCulture);
            }
        }
        
        public static string NHC_RAIL_BOOKING_OPTIONS {
            get {
                return ResourceManager.GetString("NHC_RAIL_BOOKING_OPTIONS", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_CONFIRMATION_VOID_MESSAGE {
            get {
                return ResourceManager.GetString("NHC_REFUND_CONFIRMATION_VOID_MESSAGE", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_CONFIRMATIONMESSAGE {
            get {
                return ResourceManager.GetString("NHC_REFUND_CONFIRMATIONMESSAGE", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_MESSAGE_WITH_AMOUNT_AND_CARD {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_MESSAGE_WITH_AMOUNT_AND_CARD", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_MESSAGE_WITH_AMOUNT_WITHOUT_CARD {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_MESSAGE_WITH_AMOUNT_WITHOUT_CARD", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_MESSAGE_WITHOUT_AMOUNT_OR_CARD {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_MESSAGE_WITHOUT_AMOUNT_OR_CARD", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_MESSAGE_WITHOUT_AMOUNT_WITH_CARD {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_MESSAGE_WITHOUT_AMOUNT_WITH_CARD", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_RAIL_HEADER {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_RAIL_HEADER", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITH_AMOUNT_AND_CARD {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITH_AMOUNT_AND_CARD", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITH_AMOUNT_WITHOUT_CARD {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITH_AMOUNT_WITHOUT_CARD", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITHOUT_AMOUNT_OR_CARD {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITHOUT_AMOUNT_OR_CARD", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITHOUT_AMOUNT_WITH_CARD {
            get {
                return ResourceManager.GetString("NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITHOUT_AMOUNT_WITH_CARD", resourceCulture);
            }
        }
        
        public static string NHC_REFUND_UNABLE_TO_CANCEL_SEGMENTS {
            get {
                return ResourceManager.GetString("NHC_REFUND_UNABLE_TO_CANCEL_SEGMENTS", resourceCulture);
            }
        }
        
        public static string NHC_SEARCH {
            get {
                return ResourceManager.GetString("NHC_SEARCH", resourceCulture);
            }
        }
        
        public static string NHC_SEGMENT_MULTIPLE_ACTIONS {
            get {
                return ResourceManager.GetString("NHC_SEGMENT_MULTIPLE_ACTIONS", resourceCulture);
            }
        }
        
        public static string NHC_SELL_ASSISTANT_CANCEL {
            get {
                return ResourceManager.GetString("NHC_SELL_ASSISTANT_CANCEL", resourceCulture);
            }
        }

        public static string NHC_VOID_CONTEXTMENU {
            get {
                return ResourceManager.GetString("NHC_VOID_CONTEXTMENU", resourceCulture);
            }
        }
        
        public static string NHC_VOID_SUCCEEDED_RAIL_HEADER {
            get {
                return ResourceManager.GetString("NHC_VOID_SUCCEEDED_RAIL_HEADER", resourceCulture);
            }
        }
        
        public static string NHR_CANCEL_BOOKING {
            get {
                return ResourceManager.GetString("NHR_CANCEL_BOOKING", resourceCulture);
            }
        }
        
        public static string NO_MATCH_AGE_DATE_OF_BIRTH {
            get {
                return ResourceManager.GetString("NO_MATCH_AGE_DATE_OF_BIRTH", resourceCulture);
            }
        }
        
        public static string NO_REMARKS {
            get {
                return ResourceManager.GetString("NO_REMARKS", resourceCulture);
            }
        }
        
        public static string NO_REMARKS_IN_ALL_SEGMENTS {
            get {
                return ResourceManager.GetString("NO_REMARKS_IN_ALL_SEGMENTS", resourceCulture);
            }
        }
        
        public static string NO_TICKET_IMAGE_AVAILABLE {
            get {
                return ResourceManager.GetString("NO_TICKET_IMAGE_AVAILABLE", resourceCulture);
            }
        }
        
        public static string NOT_AUTHORIZED_LOWCOST_SERVICE {
            get {
                return ResourceManager.GetString("NOT_AUTHORIZED_LOWCOST_SERVICE", resourceCulture);
            }
        }
        
        public static string NOT_AUTHORIZED_NHCRAIL_SERVICE {
            get {
                return ResourceManager.GetString("NOT_AUTHORIZED_NHCRAIL_SERVICE", resourceCulture);
            }
        }
        
        public static string ON_HOLD_MISSED_LAS_HOLD_DATE {
            get {
                return ResourceManager.GetString("ON_HOLD_MISSED_LAS_HOLD_DATE", resourceCulture);
            }
        }
        
        public static string ON_HOLD_UNABLE_TO_CONFIRM {
            get {
                return ResourceManager.GetString("ON_HOLD_UNABLE_TO_CONFIRM", resourceCulture);
            }
        }
        
        public static string PNR_NON_HOST_SEGMENT_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_NON_HOST_SEGMENT_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_DEPARTURE_CODE_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_DEPARTURE_CODE_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_ARRIVAL_DIFFERENT_DAY {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_ARRIVAL_DIFFERENT_DAY", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_ARRIVAL_NEXT_DAY {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_ARRIVAL_NEXT_DAY", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_ARRIVAL_TIME_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_ARRIVAL_TIME_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_CLASS_CODE_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_CLASS_CODE_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_DEPARTURE_TIME_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_DEPARTURE_TIME_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_ELAPSED_JOURNEY {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_ELAPSED_JOURNEY", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_IDENTIFIER {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_IDENTIFIER", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_IDENTIFIER_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_IDENTIFIER_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_LEG_IDENTIFIER_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_LEG_IDENTIFIER_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_NUMBER_OF_PERSONS_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_NUMBER_OF_PERSONS_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_OPERATED_BY {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_OPERATED_BY", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_STATUS_CODE_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_STATUS_CODE_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_TRAINNUMBER {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_TRAINNUMBER", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_SEGMENT_TRAINNUMBER_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_SEGMENT_TRAINNUMBER_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PNR_RAIL_VENDOR_CODE_TOOLTIP {
            get {
                return ResourceManager.GetString("PNR_RAIL_VENDOR_CODE_TOOLTIP", resourceCulture);
            }
        }
        
        public static string PRE_PAY_NOT_SELECTED {
            get {
                return ResourceManager.GetString("PRE_PAY_NOT_SELECTED", resourceCulture);
            }
        }
        
        public static string PRE_PAY_SELECTED {
            get {
                return ResourceManager.GetString("PRE_PAY_SELECTED", resourceCulture);
            }
        }
        
        public static string RAIL_BOOK_TICKETED_REFERENCE {
            get {
                return ResourceManager.GetString("RAIL_BOOK_TICKETED_REFERENCE", resourceCulture);
            }
        }

        public static string RAIL_FARE_DETAILS_UNAVAILABLE {
            get {
                return ResourceManager.GetString("RAIL_FARE_DETAILS_UNAVAILABLE", resourceCulture);
            }
        }
        
        public static string RAIL_LAST_HOLD_DATE_TOOLTIP_FORMAT {
            get {
                return ResourceManager.GetString("RAIL_LAST_HOLD_DATE_TOOLTIP_FORMAT", resourceCulture);
            }
        }
        
        public static string RAIL_SEGMENT_STATUS {
            get {
                return ResourceManager.GetString("RAIL_SEGMENT_STATUS", resourceCulture);
            }
        }
        
        public static string RAIL_SEGMENT_STATUS_CANCELLED {
            get {
                return ResourceManager.GetString("RAIL_SEGMENT_STATUS_CANCELLED", resourceCulture);
            }
        }
        
        public static string RAIL_SEGMENT_STATUS_PENDING {
            get {
                return ResourceManager.GetString("RAIL_SEGMENT_STATUS_PENDING", resourceCulture);
            }
        }
        
        public static string RAIL_SEGMENT_STATUS_TICKETED {
            get {
                return ResourceManager.GetString("RAIL_SEGMENT_STATUS_TICKETED", resourceCulture);
            }
        }
        
        public static string RAIL_SEGMENT_STATUS_UNCONFIRMED {
            get {
                return ResourceManager.GetString("RAIL_SEGMENT_STATUS_UNCONFIRMED", resourceCulture);
            }
        }
        
        public static string REQUIRED_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("REQUIRED_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string RESTART_APP_REQUIRED_MESSAGE {
            get {
                return ResourceManager.GetString("RESTART_APP_REQUIRED_MESSAGE", resourceCulture);
            }
        }
        
        public static string RETRY_IGNORE_AND_RETRIEVE {
            get {
                return ResourceManager.GetString("RETRY_IGNORE_AND_RETRIEVE", resourceCulture);
            }
        }
        
        public static string STORE_FARE_WARNING_MESSAGE {
            get {
                return ResourceManager.GetString("STORE_FARE_WARNING_MESSAGE", resourceCulture);
            }
        }
        
        public static string UNCONFIRMED_TEXT_LINK {
            get {
                return ResourceManager.GetString("UNCONFIRMED_TEXT_LINK", resourceCulture);
            }
        }
    }
}
