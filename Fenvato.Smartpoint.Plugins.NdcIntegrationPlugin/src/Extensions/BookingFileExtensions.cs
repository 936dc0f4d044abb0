using System;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Extensions
{
    internal static class BookingFileExtensions
    {
        internal static bool IsNdcBooking(this BookingFile bookingFile)
        {
            // Header lines are upper-cased before the banner test, so this check ignores case; a
            // file flagged as holding no data is never treated as NDC.
            return !bookingFile.BookingFileContainsNoData && bookingFile.HeaderLines != null && bookingFile.HeaderLines.Any(a => a.ToUpper().Contains(UnlocalizableResources.NdcBannerText));
        }

        internal static bool IsValidNdcBooking(this BookingFile bookingFile)
        {

            if (IsNdcBooking(bookingFile))
            {
                // At least one segment must have status HK; a booking whose segments all have
                // other statuses is not counted as valid.
                if (bookingFile.AirSegments.Any(s => s.SegmentStatusCode.CompareTo(SegmentStatusCode.HK.ToString()) == 0))
                {
                    // Carrier codes come from the air segments here, unlike
                    // IsNdcBookingNoSegments, which reads them from the vendor locators.
                    if (NdcCarrierHelper.AnyNdcCarrier(bookingFile.AirSegments.Select(segment => segment.Carrier.Code).ToList()))
                    {
                        return bookingFile.IsVendorLocatorDataExists;
                    }
                }
            }
            return false;
        }

        internal static bool IsNdcBookingNoSegments(this BookingFile bookingFile)
        {
            // Matches a booking where every air segment has been flown, or where there are no air
            // segments at all, but the vendor locators remain.
            if (!bookingFile.BookingFileContainsNoData && !bookingFile.AirSegments.Any(a => !a.FlightHaveBeenFlown) && bookingFile.HeaderLines != null && bookingFile.IsVendorLocatorDataExists)
            {
                if (NdcCarrierHelper.AnyNdcCarrier(bookingFile.VendorLocators.Select(locator => locator.Vendor.Code).ToList()))
                {
                    // Unlike IsNdcBooking this banner test does not upper-case the line, so it is
                    // case-sensitive.
                    return bookingFile.HeaderLines.Any(a => a.Contains(UnlocalizableResources.NdcBannerText));
                }
            }
            return false;
        }

        internal static bool IsNdcBookingTicketed(this BookingFile bookingFile)
        {
            // Check if booking contains one or more NDC segments
            if (IsValidNdcBooking(bookingFile))
            {
                // To check if the booking is already ticketed i.e the booking contains the remark: 'PNR CONTAINS AIR EXCHANGE TICKET DATA' and should not contain the remark: 'DO NOT ADD OR CHANGE SEGS OR GEN EXCH TKT GL'
                if (bookingFile.Remarks == null || !bookingFile.Remarks.Any(a => a.Text.Contains(UnlocalizableResources.NdcTicketNoteCheck)))
                {
                    if (bookingFile.InvoiceRemarks != null)
                    {
                        return bookingFile.InvoiceRemarks.Any(a => a.Text.Contains(UnlocalizableResources.NdcTicketRemarkCheck)) && !bookingFile.InvoiceRemarks.Any(a => a.Text.Contains(UnlocalizableResources.NdcTicketCancelledRemarkCheck));
                    }
                    return false;
                }
                return true;
            }
            return false;
        }

        internal static bool IsNdcBookingWithMixedSegments(this BookingFile bookingFile)
        {
            if (IsValidNdcBooking(bookingFile))
            {
                // Any segment whose status is not HK makes the booking mixed, for example HK on
                // segment 1 and TK on segment 2.
                return bookingFile.AirSegments.Any(a => a.SegmentStatusCode.CompareTo(SegmentStatusCode.HK.ToString()) != 0);
            }
            return false;
        }

        internal static bool IsNdcFareQuoteWithoutMixedSegments(this BookingFile bookingFile, Gds gds, string terminalEntry)
        {
            //Fare Quote with single segment terminal entry : SV1
            const string SINGLE_SEGMENT_PATTERN = "^?[S][0-9]?";
            //Fare Quote with multiple segment terminal entry : SV1-3 or SV1-4 or SV1-5
            const string RANGE_SEGMENT_PATTERN = "^?[S][0-9]+\\p{Pd}[0-9]+";
            //Fare Quote with selected segment terminal entry : SV1.3 or SV1.4 or SV1.5
            const string SELECTED_SEGMENT_PATTERN = "^?[S][0-9]+(\\.[0-9]+)+";

            var selectedSegmentStatuses = new System.Collections.Generic.List<string>();
            //For single segment
            if (Regex.IsMatch(terminalEntry, SINGLE_SEGMENT_PATTERN) && !Regex.IsMatch(terminalEntry, RANGE_SEGMENT_PATTERN) && !Regex.IsMatch(terminalEntry,SELECTED_SEGMENT_PATTERN))
            {
                return true;
            }
            //For multiple segments
            if (Regex.IsMatch(terminalEntry, RANGE_SEGMENT_PATTERN))
            {
                var selectedSegmentNumbers = Regex.Split(Regex.Match(terminalEntry, RANGE_SEGMENT_PATTERN).Value.Replace("S", string.Empty), "\\p{Pd}")
                    .Select(int.Parse)
                    .ToList();
                if (selectedSegmentNumbers.Any())
                {
                    // Expands the end points to every number between them, for example "S1-3"
                    // or "S3-1" gives 1, 2 and 3, which are all checked.
                    selectedSegmentNumbers =
                        Enumerable.Range(Math.Min(selectedSegmentNumbers.First(), selectedSegmentNumbers.Last()),
                                Math.Abs(selectedSegmentNumbers.Last() - selectedSegmentNumbers.First()) + 1)
                            .ToList();

                    foreach (var segmentNumber in selectedSegmentNumbers)
                    {
                        // FirstOrDefault gives null for a segment number not in the booking, whose
                        // status then counts as null.
                        var airSegment = bookingFile.AirSegments.FirstOrDefault(s => s.SegmentNumber == segmentNumber);
                        selectedSegmentStatuses.Add(airSegment?.SegmentStatusCode);
                    }
                }
            }
            //For selected of air segments
            else if (Regex.IsMatch(terminalEntry, SELECTED_SEGMENT_PATTERN))
            {
                var selectedSegmentNumbers = Regex.Match(terminalEntry, SELECTED_SEGMENT_PATTERN).Value.Replace("S", string.Empty).Split('.').Select(int.Parse).ToList();

                if (selectedSegmentNumbers.Any())
                {
                    foreach (var segmentNumber in selectedSegmentNumbers)
                    {
                        var airSegment = bookingFile.AirSegments.FirstOrDefault(s => s.SegmentNumber == segmentNumber);
                        selectedSegmentStatuses.Add(airSegment?.SegmentStatusCode);
                    }
                }
            }
            // True only when every selected segment has the same status. An empty list gives a
            // count of 0, so it returns false.
            if (selectedSegmentStatuses.Distinct().ToList().Count == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Books on ticket mixed segments.
        /// 1. The PNR has mixed air segment (both NDC & Anything else)
        /// 2. A specific ticketing line has been entered :
        /// FXP /N ie selects the new fare structure : TKT/L1 is wrong, it's easy to ticket on the old structure
        /// If FXP/S then all air segments are selected (you can have 2 different fares logic in the same PNR that i seems quite complicated : mixed fare structure / mixed rules)
        /// </summary>
        internal static bool IsNdcTicketingWithMixedSegments(this BookingFile bookingFile, string terminalEntry)
        {
            // The fourth character of the entry (index 3) decides. If it is a digit from 1 to 9,
            // the entry is taken as fare-specific and no warning is given.
            Regex fareLogic = new Regex("^[1-9]*$");
            if (terminalEntry.Length > 3)
            {
                if (fareLogic.IsMatch(terminalEntry.Substring(3, 1)))
                {
                    return false;
                }
                else if (IsNdcBookingWithMixedSegments(bookingFile))
                {
                    return true;
                }
            }
            else if (IsNdcBookingWithMixedSegments(bookingFile))
            {
                return true;
            }
            return false;
        }
    }
}
