/*
 * Dispose releases the cell in a fixed order: it stops and frees the please-wait timer, unhooks
 * the image-changed forwarding from imaViewer, detaches the click and quantity handlers that
 * InitializeComponent attached, disposes the components container and finally calls the base
 * Dispose. Everything except the base call runs only when disposing is true.
 */
using Velneto.RetailPlatform.Media;
using System;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents {
    /// <summary>
    /// This class contains lifecycle-related methods for the TN8ImageCell.
    /// </summary>
    public partial class TN8ImageCellXL {

        /// <summary>
        /// Free any allocated resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Managed cleanup happens only on an explicit Dispose; when disposing is false, only
            // base.Dispose at the end runs.
            if (disposing) {
                /// Clean-up the please-wait timer
                try {
                    // Setting the field to null afterwards makes a second Dispose call skip this
                    // block. A NullReferenceException raised inside it is swallowed, so the rest
                    // of the cleanup still runs.
                    if (_pleaseWaitTimer != null) {
                        // The tick handler is removed before Stop and Dispose, so the timer no
                        // longer holds a reference back to this cell.
                        _pleaseWaitTimer.Tick -= new EventHandler(_pleaseWaitTimer_Tick);
                        _pleaseWaitTimer.Stop();
                        _pleaseWaitTimer.Dispose();
                        _pleaseWaitTimer = null;
                    }
                } catch (NullReferenceException) { }

                /// Remove the cell's own "changed" handlers from all of the components.
                this.imaViewer.ImageChanged -= this.imageBoxSelectionBox.UnderlyingImageChangedHandler;
                // These lines remove the labels' forwarding handlers, so imaViewer's ImageChanged
                // event stops referring to them.
                this.imaViewer.ImageChanged -= this.transparentLabelFilename.UnderlyingImageChangedHandler;
                this.imaViewer.ImageChanged -= this.transparentLabelID.UnderlyingImageChangedHandler;

                /// Detach any event handlers that may hold references back to the 
                /// cell.
                this.imageBoxBackground.DoubleClick -= new EventHandler(imaViewer_Click);
                // Each removal builds a new delegate. C# delegate removal matches on target and
                // method, so it still cancels the matching subscription from InitializeComponent.
                // Removing a handler that is not subscribed has no effect.
                this.imageBoxBackground.Click -= new EventHandler(imaViewer_Click);
                this.imageBoxSelectionBox.DoubleClick -= new EventHandler(imaViewer_Click);
                this.imageBoxSelectionBox.Click -= new EventHandler(imaViewer_Click);
                this.imageBoxWarning.DoubleClick -= new EventHandler(imaViewer_Click);
                this.imageBoxWarning.Click -= new EventHandler(imaViewer_Click);
                this.textFieldQuantity.DoubleClick -= new EventHandler(imaViewer_Click);
                this.textFieldQuantity.Click -= new EventHandler(imaViewer_Click);
                this.transparentLabelProduct.Click -= new EventHandler(imaViewer_Click);
                this.transparentLabelProduct.DoubleClick -= new EventHandler(imaViewer_Click);
                // The quantity buttons were wired for Click, AutoClick and MouseUp, so all three
                // are unhooked.
                this.imageButtonQuantityUp.Click -= new EventHandler(this.imageButtonQuantityUp_Click);
                this.imageButtonQuantityUp.AutoClick -= new EventHandler(this.imageButtonQuantityUp_Click);
                this.imageButtonQuantityUp.MouseUp -= new MouseEventHandler(this.imageButtonQuantityUp_MouseUp);
                this.imageButtonQuantityDown.Click -= new EventHandler(this.imageButtonQuantityDown_Click);
                this.imageButtonQuantityDown.AutoClick -= new EventHandler(this.imageButtonQuantityDown_Click);
                this.imageButtonQuantityDown.MouseUp -= new MouseEventHandler(this.imageButtonQuantityDown_MouseUp);
                this.transparentLabelFilename.DoubleClick -= new EventHandler(imaViewer_Click);
                this.transparentLabelFilename.Click -= new EventHandler(imaViewer_Click);
                this.transparentLabelID.DoubleClick -= new EventHandler(imaViewer_Click);
                this.transparentLabelID.Click -= new EventHandler(imaViewer_Click);
                this.imaViewer.DoubleClick -= new EventHandler(imaViewer_Click);
                this.imaViewer.Click -= new EventHandler(imaViewer_Click);
                this.transparentLabelPleaseWait.DoubleClick -= new EventHandler(imaViewer_Click);
                this.transparentLabelPleaseWait.Click -= new EventHandler(imaViewer_Click);
                this.imageBoxVideoGlyph.DoubleClick -= new EventHandler(imaViewer_Click);
                this.imageBoxVideoGlyph.Click -= new EventHandler(imaViewer_Click);
                this.transparentLabelVideoTime.DoubleClick -= new EventHandler(imaViewer_Click);
                this.transparentLabelVideoTime.Click -= new EventHandler(imaViewer_Click);
                // The rotate and extract-video buttons had only Click wired.
                this.imageButtonRotate.Click -= new EventHandler(imageButtonRotate_Click);
                this.imageButtonExtractVideo.Click -= new EventHandler(imageButtonExtractVideo_Click);
                this.imageButtonEdits.Click -= new EventHandler(imageButtonEdits_Click);

                // This is guarded because the components field can be null.
                if (components != null) {
                    components.Dispose();
                }
            }
            // This call sits outside the if, so the base control releases its own resources on
            // both paths.
            base.Dispose(disposing);
        }
    }
}
