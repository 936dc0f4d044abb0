using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;

namespace Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Views
{
    /// <summary>
    /// Interaction logic for PNRRailAuxiliaryLineView.xaml
    /// </summary>
    public partial class PNRRailAuxiliaryLineView : SpanPNRSegment
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PNRRailAuxiliaryLineView"/> class.
        /// </summary>
        public PNRRailAuxiliaryLineView()
        {
            this.InitializeComponent();
            // The handler is tied to Unloaded, so the view model is disposed every time this view
            // leaves the tree.
            this.Unloaded += this.OnUnloaded;
            // The detail lines are a Span that the view model builds, and inlines cannot be bound,
            // so the view shows each new one itself.
            this.DataContextChanged += (sender, e) =>
            {
                if (e.NewValue is INotifyPropertyChanged viewModel)
                {
                    viewModel.PropertyChanged += this.OnViewModelPropertyChanged;
                }
            };
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ExpanderSpan")
            {
                this.ExpanderDetail.Inlines.Clear();
                this.ExpanderDetail.Inlines.Add(((PNRRailAuxiliaryLineViewModel)sender).ExpanderSpan);
            }
        }

        private void OnUnloaded(object sender, EventArgs eventArgs)
        {
            // A DataContext that is null or does not implement IDisposable is left alone.
            var dataContextToDispose = this.DataContext as IDisposable;

            if (dataContextToDispose != null)
            {
                dataContextToDispose.Dispose();
            }
        }
    }
}
