// Stand-in for the host's PNR viewer controls (Fenvato.Smartpoint.Controls): the base of the PNR
// viewer modules that the host's PNR viewer asks about each segment, the span a module draws a
// segment line with (a WPF Span), and the segment view-model base.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// A PNR viewer module: for each segment of the displayed booking the host's PNR viewer asks
    /// each module whether it handles the segment, and takes the line of the first that does from
    /// its GetSpanLine; the toolbar items of every module are added to the viewer's toolbar.
    /// </summary>
    public abstract class BasePNRViewer
    {
        public abstract bool HandleOtherSegment(OtherSegment otherSegment);

        public abstract bool HandleAirSegment(AirSegment airSegment, Segment nextSegment, CurrentPnrScreenVM currentPNRScreen, BookingFile bookingFile);

        public abstract bool HandleOpenAirSegment(OpenAirSegment openAirSegment, Segment nextSegment, CurrentPnrScreenVM currentPNRScreen, BookingFile bookingFile);

        public abstract bool HandleArrivalUnknownSegment(ArrivalUnknownSegment arrivalUnknownSegment);

        public abstract bool HandleCarRentalSegment(CarRentalSegment carRentalSegment);

        public abstract bool HandleDueOrPaidSegment(DueOrPaidSegment dueOrPaidSegment);

        public abstract bool HandleHotelSegment(HotelSegment hotelSegment, CurrentPnrScreenVM currentPNRScreen);

        public abstract bool HandleTrainSegment(TrainSegment trainSegment);

        public abstract bool HandleCruiseSegment(CruiseSegment cruiseSegment);

        public abstract SpanPNRSegment GetSpanLine(OtherSegment otherSegment);

        public abstract SpanPNRSegment GetSpanLine(AirSegment airSegment, Segment nextSegment, CurrentPnrScreenVM currentPNRScreen, BookingFile bookingFile);

        public abstract SpanPNRSegment GetSpanLine(OpenAirSegment openAirSegment, Segment nextSegment, CurrentPnrScreenVM currentPNRScreen, BookingFile bookingFile);

        public abstract SpanPNRSegment GetSpanLine(ArrivalUnknownSegment arrivalUnknownSegment);

        public abstract SpanPNRSegment GetSpanLine(CarRentalSegment carRentalSegment);

        public abstract SpanPNRSegment GetSpanLine(DueOrPaidSegment dueOrPaidSegment);

        public abstract SpanPNRSegment GetSpanLine(HotelSegment hotelSegment, CurrentPnrScreenVM currentPNRScreen);

        public abstract SpanPNRSegment GetSpanLine(HotelSegment hotelSegment, CurrentPnrScreenVM currentPNRScreen, Gds currentGds);

        public abstract SpanPNRSegment GetSpanLine(TrainSegment trainSegment);

        public abstract SpanPNRSegment GetSpanLine(CruiseSegment cruiseSegment);

        public abstract List<UIElement> GetToolBar();
    }
}

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// One segment line of the PNR viewer.
    /// </summary>
    public class SpanPNRSegment : Span
    {
    }
}

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// The PNR viewer's state for the booking on screen.
    /// </summary>
    public class CurrentPnrScreenVM
    {
    }

    /// <summary>
    /// The view model of one segment line.
    /// </summary>
    public class SegmentVMBase : Fenvato.MvvmHelper.ViewModels.ViewModelBase
    {
        public Segment Segment { get; set; }
    }
}
