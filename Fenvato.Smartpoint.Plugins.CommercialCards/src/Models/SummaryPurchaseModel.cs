/*
 * Plain data holder for one purchase summary: holder identity, card and zones, validity, supplier,
 * cabin class, tariff, passenger type and amounts. It has no base class and raises no change
 * notifications. DateOfBirth is a DateTime while ValidFrom and ValidTo are strings, so each needs
 * its own formatting or parsing. Price, Discount, VoidFees and VoidRefunded are decimals.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CommercialCards.Models
{
    public class SummaryPurchaseModel
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string EMail { get; set; }
        public string CardName { get; set; }
        public string PurchaseType { get; set; }
        public string ZoneFrom { get; set; }
        public string ZoneTo { get; set; }
        public string ValidFrom { get; set; }
        public string ValidTo { get; set; }        
        public string SupplierCode { get; set; }
        public string SupplierName { get; set; }
        public string CabinClassCode { get; set; }
        public string CabinClassCodeCode { get; set; }
        public string CabinClassName { get; set; }
        public string Equipment { get; set; }
        public string TariffCode { get; set; }
        public string PassengerTypeCode { get; set; }
        public decimal Price { get; set; }
        public string Currency { get; set; }
        public decimal Discount { get; set; }
        public decimal VoidFees { get; set; }
        public decimal VoidRefunded { get; set; }
    }
}
