using Fenvato.MvvmHelper.Extensions;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.UI;
using System;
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
            this.Unloaded += this.OnDispatcherShutDownStarted;

        }

        private void OnDispatcherShutDownStarted(object sender, EventArgs eventArgs)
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
