using System;
using System.Collections.Generic;
using System.Windows;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.ViewModels;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Views;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker
{
    /// <summary>
    /// <see cref="BasePNRViewer"/>
    /// </summary>
    public class ContentRetrieve : BasePNRViewer
    {
        /// <summary>
        /// <see cref="BasePNRViewer.HandleOtherSegment"/>
        /// </summary>
        public override bool HandleOtherSegment(OtherSegment otherSegment)
        {
            // Only auxiliary lines that are also rail lines are claimed by this viewer. Every
            // other segment kind is refused by its own Handle method below.
            return otherSegment.SegmentType == SegmentType.AUXILIARY_LINE && otherSegment.IsRailSegment();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine"/>
        /// </summary>
        public override SpanPNRSegment GetSpanLine(OtherSegment otherSegment)
        {
            // The rail test is repeated here, so a call for a non-rail auxiliary line falls
            // through to the exception instead of building a rail view.
            if (otherSegment.IsRailSegment())
            {
                var pnrRailAuxiliaryLineViewModel = new PNRRailAuxiliaryLineViewModel(otherSegment);
                // Data is loaded before the view exists and before binding. The view therefore
                // first binds to a filled view model, not an empty one.
                pnrRailAuxiliaryLineViewModel.LoadData();
                SpanPNRSegment pnrRailAuxiliaryLineView = new PNRRailAuxiliaryLineView();
                // The view takes ownership of this view model and disposes it when the view
                // unloads, so the same instance must not be shared with another view.
                pnrRailAuxiliaryLineView.DataContext = pnrRailAuxiliaryLineViewModel;
                return pnrRailAuxiliaryLineView;
            }
            
            // Reached only for an auxiliary line that is not rail. HandleOtherSegment returns
            // false for such a line.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.HandleAirSegment"/>
        /// </summary>
        /// <param name="airSegment"></param>
        /// <param name="nextSegment"></param>
        /// <param name="currentPNRScreen"></param>
        /// <param name="bookingFile"></param>
        /// <returns></returns>
        public override bool HandleAirSegment(AirSegment airSegment, Segment nextSegment, CurrentPnrScreenVM currentPNRScreen, BookingFile bookingFile)
        {
            // Air segments are never claimed, so the air overload of GetSpanLine has no working
            // body.
            return false;
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(AirSegment, Segment, CurrentPnrScreenVM, BookingFile)"/>
        /// </summary>
        /// <param name="airSegment"></param>
        /// <param name="nextSegment"></param>
        /// <param name="currentPNRScreen"></param>
        /// <param name="bookingFile"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(AirSegment airSegment, Segment nextSegment, CurrentPnrScreenVM currentPNRScreen, BookingFile bookingFile)
        {
            // This viewer draws no air segments, because HandleAirSegment always returns false.
            // This overload throws if called.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(DueOrPaidSegment)"/>
        /// </summary>
        /// <param name="dueOrPaidSegment"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(DueOrPaidSegment dueOrPaidSegment)
        {
            // Due or paid lines are refused by HandleDueOrPaidSegment, so this overload only
            // throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(TrainSegment)"/>
        /// </summary>
        /// <param name="trainSegment"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(TrainSegment trainSegment)
        {
            // Train segments are refused by HandleTrainSegment. Rail content reaches this viewer
            // only as auxiliary lines through the OtherSegment overload.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(HotelSegment, CurrentPnrScreenVM, Gds)"/>
        /// </summary>
        /// <param name="hotelSegment"></param>
        /// <param name="currentPNRScreen"></param>
        /// <param name="currentGds"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(HotelSegment hotelSegment, CurrentPnrScreenVM currentPNRScreen, Gds currentGds)
        {
            // Hotel segments are refused by HandleHotelSegment, so neither hotel overload builds a
            // view.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(CarRentalSegment)"/>
        /// </summary>
        /// <param name="carRentalSegment"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(CarRentalSegment carRentalSegment)
        {
            // Car rental segments are refused by HandleCarRentalSegment, so this overload only
            // throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(HotelSegment, CurrentPnrScreenVM)"/>
        /// </summary>
        /// <param name="hotelSegment"></param>
        /// <param name="currentPNRScreen"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(HotelSegment hotelSegment, CurrentPnrScreenVM currentPNRScreen)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(ArrivalUnknownSegment)"/>
        /// </summary>
        /// <param name="arrivalUnknownSegment"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(ArrivalUnknownSegment arrivalUnknownSegment)
        {
            // Arrival unknown segments are refused by HandleArrivalUnknownSegment, so this
            // overload only throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(OpenAirSegment, Segment, CurrentPnrScreenVM, BookingFile)"/>
        /// </summary>
        /// <param name="openAirSegment"></param>
        /// <param name="nextSegment"></param>
        /// <param name="currentPNRScreen"></param>
        /// <param name="bookingFile"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(OpenAirSegment openAirSegment, Segment nextSegment, CurrentPnrScreenVM currentPNRScreen, BookingFile bookingFile)
        {
            // Open air segments are refused by HandleOpenAirSegment, so this overload only throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.HandleArrivalUnknownSegment"/>
        /// </summary>
        /// <param name="arrivalUnknownSegment"></param>
        /// <returns></returns>
        public override bool HandleArrivalUnknownSegment(ArrivalUnknownSegment arrivalUnknownSegment)
        {
            return false;
        }

        /// <summary>
        /// <see cref="BasePNRViewer.HandleCarRentalSegment"/>
        /// </summary>
        /// <param name="carRentalSegment"></param>
        /// <returns></returns>
        public override bool HandleCarRentalSegment(CarRentalSegment carRentalSegment)
        {
            return false;
        }

        /// <summary>
        /// <see cref="BasePNRViewer.HandleDueOrPaidSegment"/>
        /// </summary>
        /// <param name="dueOrPaidSegment"></param>
        /// <returns></returns>
        public override bool HandleDueOrPaidSegment(DueOrPaidSegment dueOrPaidSegment)
        {
            return false;
        }

        /// <summary>
        /// <see cref="BasePNRViewer.HandleHotelSegment"/>
        /// </summary>
        /// <param name="hotelSegment"></param>
        /// <param name="currentPNRScreen"></param>
        /// <returns></returns>
        public override bool HandleHotelSegment(HotelSegment hotelSegment, CurrentPnrScreenVM currentPNRScreen)
        {
            return false;
        }

        /// <summary>
        /// <see cref="BasePNRViewer.HandleOpenAirSegment"/>
        /// </summary>
        /// <param name="openAirSegment"></param>
        /// <param name="nextSegment"></param>
        /// <param name="currentPNRScreen"></param>
        /// <param name="bookingFile"></param>
        /// <returns></returns>
        public override bool HandleOpenAirSegment(OpenAirSegment openAirSegment, Segment nextSegment, CurrentPnrScreenVM currentPNRScreen, BookingFile bookingFile)
        {
            return false;
        }

        /// <summary>
        /// <see cref="BasePNRViewer.HandleTrainSegment"/>
        /// </summary>
        /// <param name="trainSegment"></param>
        /// <returns></returns>
        public override bool HandleTrainSegment(TrainSegment trainSegment)
        {
            return false;
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetToolBar"/>
        /// </summary>
        public override List<UIElement> GetToolBar()
        {
            // Returns null rather than an empty list, so this viewer adds no toolbar items.
            // Callers have to accept null here.
            return null;
        }

        /// <summary>
        /// <see cref="BasePNRViewer.GetSpanLine(CruiseSegment)"/>
        /// </summary>
        /// <param name="cruiseSegment"></param>
        /// <returns></returns>
        public override SpanPNRSegment GetSpanLine(CruiseSegment cruiseSegment)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="BasePNRViewer.HandleCruiseSegment"/>
        /// </summary>
        /// <param name="cruiseSegment"></param>
        /// <returns></returns>
        public override bool HandleCruiseSegment(CruiseSegment cruiseSegment)
        {
            throw new NotImplementedException();
        }
    }
}
