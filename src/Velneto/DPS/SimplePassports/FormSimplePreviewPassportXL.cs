/*
 * Drives the passport preview step of a kiosk order: the form passes its button, thumbnail and
 * crop events to a controller reached through Controller, then redraws itself from that
 * controller's state. Activation shows a please-wait popup, subscribes to the controller's
 * OrderLoaded and ThumbnailReady events and calls EnteringForm. OrderLoaded reveals the controls,
 * closes the popup, requests rendered images and rebuilds the thumbnail strip, and each
 * ThumbnailReady then fills and reveals one cell. Both events may arrive off the UI thread and are
 * re-posted with BeginInvoke, while ThumbnailLock serialises work on the strip's cells. Removal
 * unsubscribes both events and calls LeavingForm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.DPS.AppObjects;
using Velneto.DPS.SimpleAlerts;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.Preview2;
using System.Drawing;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.DPS.SimplePassports
{
    /// <summary>
    /// Kiosk view for previewing a passport order; the step header, Cancel and Continue buttons
    /// used here are inherited from FormSimplePassportBaseXL, while the strip, edit control and
    /// adjustment buttons are declared below.
    /// </summary>
    public class FormSimplePreviewPassportXL : FormSimplePassportBaseXL, IKioskViewTransition
	{
        #region Private Variables

        /// <summary>
        /// Assigned only by the constructor that takes ViewSettings; every catch block in the form
        /// logs through it.
        /// </summary>
        private LoggingHelper _log = null;
        /// <summary>
        /// Modeless please-wait popup shown while the order loads; OnOrderLoaded closes it and sets
        /// the field back to null, so it is closed at most once.
        /// </summary>
        private SimpleDialogHelperXL _pleaseWaitDlg = null;
        /// <summary>
        /// Guards rebuilding, updating and searching the cells in ssb_images. OnThumbnailReady
        /// calls RefreshThumbnail while already holding it, which works because a C# lock is
        /// reentrant on the same thread.
        /// </summary>
        private object ThumbnailLock = new object();

        #endregion

        #region IKioskView Transitions

        /// <summary>
        /// Run-time constructor: builds the designer layout first, then creates the logger.
        /// </summary>
        public FormSimplePreviewPassportXL( ViewSettings viewSettings )
			: base ( viewSettings )
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
            _log = new LoggingHelper("FormSimplePreviewPassportXL");
		}

        /// <summary>
        /// Parameterless constructor used by the designer; it lays out the controls but creates no
        /// logger.
        /// </summary>
        public FormSimplePreviewPassportXL() :base() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts the base Controller with as, so a controller of any other type yields null and the
        /// first member access then throws.
        /// </summary>
        private FormSimplePreviewPassport.IController MyController
        {
            get { return Controller as FormSimplePreviewPassport.IController; }
        }

        /// <summary>
        /// With biometric ID enabled the view navigates away at once, skipping base activation, the
        /// popup and all event subscriptions. Otherwise controls stay hidden until OrderLoaded, and
        /// both events are subscribed before EnteringForm, so any event raised from that call
        /// already reaches this form.
        /// </summary>
        public override void KioskViewActivated()
        {
            if (MyController.BiometricIDEnabled)
            {
                Navigator.Navigate("biometricIDPreview");
                return;
            }

            base.KioskViewActivated();

            try
            {
                // hide controls until the order is loaded.
                ShowHideControls(false);

                // Shown with Show rather than ShowDialog so this method returns while the popup
                // stays up; title, label and button keys are empty and only the message key is
                // set.
                _pleaseWaitDlg = new SimpleDialogHelperXL();
                _pleaseWaitDlg.TitleText = "";
                _pleaseWaitDlg.LabelDatabaseKeys = "";
                _pleaseWaitDlg.ButtonDatabaseKeys = "";
                _pleaseWaitDlg.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
                _pleaseWaitDlg.MessageDatabaseKey = "FormSimplePreviewPassport.msgPleaseWait";
                _pleaseWaitDlg.Owner = this;
                _pleaseWaitDlg.Show();

                MyController.ThumbnailReady += new ThumbNailReadyHandler(OnThumbnailReady);
                MyController.OrderLoaded += new EventHandler(OnOrderLoaded);
                MyController.MaxImagesPerPage = 9;
                MyController.EnteringForm();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while initializing the form. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Removes both handlers using new delegate instances, which match the ones added because
        /// delegates on the same target and method compare equal. LeavingForm runs on every
        /// removal, including after the biometric path.
        /// </summary>
        public override void KioskViewRemoved()
        {
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(OnThumbnailReady);
            MyController.OrderLoaded -= new EventHandler(OnOrderLoaded);
            MyController.LeavingForm();
        }

        #endregion

        #region Events

        /// <summary>
        /// Continue is forwarded straight to the controller with no confirmation and no redraw.
        /// </summary>
        protected override void btnContinue_Click(object sender, EventArgs e)
        {
            MyController.ContinueBtnClicked();
        }

        /// <summary>
        /// Event Handler for btnCancel click
        /// </summary>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Asks for confirmation first; ShowDialog blocks until a button is pressed.
                // ButtonPressed 0 leaves the order untouched and any other value lets the
                // controller cancel it.
                SimpleDialogHelperXL DelOrder = new SimpleDialogHelperXL();
                DelOrder.TitleDatabaseKey = "FormPreviewOrder.lblDeleteOrder";
                DelOrder.LabelDatabaseKeys = "Common.Cancel,Common.OK";
                DelOrder.LabelColorKeys = "Text.BlueButton,Text.White";
                DelOrder.ButtonDatabaseKeys = "SimpleDialog.Button.Secondary,SimpleDialog.Button.Primary";
                DelOrder.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
                DelOrder.MessageDatabaseKey = "FormManageOrders.msgConfirmDelete";
                DelOrder.ShowDialog();
                if (DelOrder.ButtonPressed == 0)
                {
                    return;
                }

                MyController.CancelBtnClicked();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while deleteing the passport order. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Rotation changes the selected image, so its strip cell and then the whole form,
        /// including the edit control, are redrawn from the controller.
        /// </summary>
        private void btnRotateRight_Click(object sender, EventArgs e)
        {
            MyController.RotateRightClicked();
            // refresh the rotation of the selected image in the list box
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        private void btnRotateLeft_Click(object sender, EventArgs e)
        {
            MyController.RotateLeftClicked();
            // refresh the rotation of the selected image in the list box
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        /// <summary>
        /// Red-eye only redraws the form; the strip cell is not refreshed here.
        /// </summary>
        private void btnRedeye_Click(object sender, EventArgs e)
        {
            MyController.RedeyeClicked();
            RefreshForm();
        }

        /// <summary>
        /// Once controls are shown this button stays enabled even when whitening is unavailable,
        /// because ShowHideControls enables it and RefreshForm only greys its label, so the click
        /// checks EnableBGWhitener itself. lblBackgroundWhitener is wired to this same handler.
        /// </summary>
        private void btnBackgroundWhitener_Click(object sender, EventArgs e)
        {
            if (MyController.EnableBGWhitener)
            {
                MyController.BGWhitenerClicked();
                RefreshForm();
            }
        }

        /// <summary>
        /// Same guard as the whitener: both btnKPT and lblKPT call this handler, and only EnableKPT
        /// decides whether the click has any effect.
        /// </summary>
        private void btnKPT_Click(object sender, EventArgs e)
        {
            if (MyController.EnableKPT)
            {
                MyController.KPTClicked();
                RefreshForm();
            }
        }

        /// <summary>
        /// Accepting changes the summary count, the cell's accepted mark and the Accept/Reject
        /// highlights, so all three are refreshed; lblAccept is wired here too.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            MyController.AcceptClicked();
            RefreshProductSummary();
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        /// <summary>
        /// Mirror of Accept, also reached from lblReject.
        /// </summary>
        private void btnReject_Click(object sender, EventArgs e)
        {
            MyController.RejectClicked();
            RefreshProductSummary();
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        /// <summary>
        /// Steps the controller's density by one, then redraws; RefreshForm re-reads
        /// EnableDensityUp and EnableDensityDown to decide whether further steps are allowed.
        /// </summary>
        private void btnDensityUp_Click(object sender, EventArgs e)
        {
            MyController.DensityValue++;
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        private void btnDensityDown_Click(object sender, EventArgs e)
        {
            MyController.DensityValue--;
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        /// <summary>
        /// Same pattern as density, applied to ContrastValue.
        /// </summary>
        private void btnContrastUp_Click(object sender, EventArgs e)
        {
            MyController.ContrastValue++;
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        private void btnContrastDown_Click(object sender, EventArgs e)
        {
            MyController.ContrastValue--;
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        private void btnQuantityDown_Click(object sender, EventArgs e)
        {
            // The new value is derived from the controller's current quantity, for example 2
            // becomes 1.
            int iQuantity = MyController.GetQuantity(MyController.SelectedProduct) - 1;
            UpdateQuantity(iQuantity);
        }

        private void btnQuantityUp_Click(object sender, EventArgs e)
        {
            // For example quantity 1 becomes 2 here.
            int iQuantity = MyController.GetQuantity(MyController.SelectedProduct) + 1;
            UpdateQuantity(iQuantity);
        }

        /// <summary>
        /// Sets the selected image's quantity and then re-reads it, so the zero check uses whatever
        /// value the controller kept. Example: quantity 1, Down gives 0, the re-read returns 0 and
        /// the image is rejected. RefreshForm sits outside the try, so the form is redrawn even
        /// when setting fails.
        /// </summary>
        private void UpdateQuantity(int nQuantity)
        {
            try
            {
                MyController.SetQuantity(MyController.SelectedProduct, nQuantity);

                // If the selected image set to zero quantity, it should be rejected.
                if (MyController.GetQuantity(MyController.SelectedProduct) == 0)
                    MyController.RejectClicked();

                RefreshThumbnail(MyController.SelectedProduct);
                RefreshProductSummary();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while setting the quantity of the selected product. {0}", ex.ToString());
            }

            RefreshForm();
        }

        /// <summary>
        /// Event Handler for when any image has been selected in the ImageList SmoothScrollBox
        /// </summary>
        protected void imageCell_Click(object sender, EventArgs e)
        {
            try
            {
                // The old index is captured before SetProductSelected so both cells can be
                // redrawn: moving from image 2 to image 4 clears the mark on 2 and sets it on 4. A
                // sender that is not a SimpleImageCellXL throws, the exception is logged, and
                // RefreshForm still runs.
                int iPreviousIndex = MyController.SelectedProduct;

                // get the selected cell
                SimpleImageCellXL cell = sender as SimpleImageCellXL;

                // set the index for the new one.
                MyController.SetProductSelected(cell.CellIndex);

                // refresh the selection box in the previous and current thumbnails
                // unselect the previous cell image to show the selection
                RefreshThumbnail(iPreviousIndex);
                // select the current image to show the selection
                RefreshThumbnail(MyController.SelectedProduct);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling a image cell click event. {0}", ex.ToString());
            }

            // refresh entire form to display the current image information correctly
            RefreshForm();
        }

        /// <summary>
        /// Raised when the crop region changes in the edit control; the controller is told first so
        /// the thumbnail and form redraw with the new crop.
        /// </summary>
        private void simplePassportEditControl_RoiChanged(object sender, EventArgs e)
        {
            MyController.PassportEditChanged();
            RefreshThumbnail(MyController.SelectedProduct);
            RefreshForm();
        }

        /// <summary>
        /// RefreshThumbnails puts one cell in each row, so the scrolled-to row number is handed to
        /// the controller as FirstImage.
        /// </summary>
        private void ssb_images_ScrollEvent(int rownum)
        {
            try
            {
                // Update starting image index when the user scrolls
                MyController.FirstImage = rownum;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling a scroll event for the image list box. {0}", ex.ToString());
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Handles one rendered thumbnail. A call from another thread is re-posted to the UI thread
        /// with the same arguments and returns at once. Under ThumbnailLock the matching cell is
        /// looked up, and if no cell exists yet the thumbnail is dropped.
        /// </summary>
        private void OnThumbnailReady(Image thumbnail, int index, int pageindex, int indexonpage, /*THIS CODE NUMBER IS NOT USED IN THIS APP, SENT FROM THE LIB*/ int group)
        {
            // Handle Cross Thread
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ThumbNailReadyHandler(OnThumbnailReady), new object[] { thumbnail, index, pageindex, indexonpage, group });
                return;
            }

            try
            {
                lock (ThumbnailLock)
                {
                    SimpleImageCellXL cell = GetThumbnail(index);
                    if (cell == null)
                        return;

                    // The cell is revealed even when the thumbnail is null; RefreshThumbnails
                    // creates every cell hidden, and this is where one becomes visible.
                    cell.Picture = thumbnail;
                    cell.Visible = true;

                    // catch if the image is null.
                    if (thumbnail == null )
                    {
                        // A missing image is taken out of the order: its quantity goes to 0 and
                        // its click handler is detached so it can no longer be selected.
                        MyController.SetQuantity(index, 0);
                        cell.ImageCellTouched -= new EventHandler(imageCell_Click);

                        // if there is only 1 image, hide the entire form
                        if (MyController.SelectedProduct == index)
                        {
                            // With a single image there is nothing else to select, so the edit
                            // control is hidden instead.
                            if (MyController.NumTotalImages == 1)
                            {
                                simplePassportEditControl.Visible = false;
                            }
                            else                    // set the selected index to the first image thumbnail
                            {
                                MyController.SetProductSelected(1);       //0 is the reference image
                            }
                        }

                        // refresh the selection box
                        RefreshThumbnail(index);
                        // Both the failed cell and whichever cell is now selected are redrawn;
                        // RefreshThumbnail takes ThumbnailLock again on this same thread.
                        RefreshThumbnail(MyController.SelectedProduct);

                        RefreshProductSummary();
                        RefreshForm();
                    }

                    // Runs for every cell found, whether or not its thumbnail is null. The crop is
                    // then set to the full unit rectangle from (0,0) to (1,1), replacing the ROI
                    // RefreshThumbnail may have just written.
                    cell.ProductQuantity = MyController.GetQuantity(index).ToString();
                    cell.Accepted = MyController.IsProductAccepted(index);
                    cell.SetCropROI = new DoubleRect(0, 0, 1, 1);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while trying to update thumbnails. {0}", ex.ToString());
            }
        }

        // when the order is loaded, refresh the entire form
        private void OnOrderLoaded(object sender, EventArgs e)
        {
            // Handle Cross Thread
            if (this.InvokeRequired)
            {
                // Re-posted to the UI thread in the same way as OnThumbnailReady.
                this.BeginInvoke(new EventHandler(OnOrderLoaded), new object[] { sender, e });
                return;
            }

            // show all the controls after the order is loaded.
            ShowHideControls(true);
            // Summary and form are drawn from the loaded order before the popup closes.
            RefreshProductSummary();
            RefreshForm();

            // dismissing form if it is still showing
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.Close();
                _pleaseWaitDlg = null;
            }

            // GetRenderedImages runs before RefreshThumbnails builds the cells; thumbnail events
            // raised off the UI thread are queued by BeginInvoke and run after this method
            // returns, when the cells exist.
            MyController.GetRenderedImages();
            RefreshThumbnails();
        }

        private void RefreshForm()
        {
            // Reads every enable flag, the selected image and the displayed values from the
            // controller. A label counts as enabled when either of its minus or plus buttons is.
            try
            {
                // enable/disable all controls according to the FormSimplePreViewPassport controller conditions
                btnContinue.Enabled = MyController.EnableContinueBtn;
                btnQuantityDown.Enabled = MyController.EnableQuantityDown;
                btnQuantityUp.Enabled = MyController.EnableQuantityUp;
                EnableText(lblQuantity, MyController.EnableQuantityDown || MyController.EnableQuantityUp);
                btnDensityDown.Enabled = MyController.EnableDensityDown;
                btnDensityUp.Enabled = MyController.EnableDensityUp;
                EnableText(lblDensity, MyController.EnableDensityDown || MyController.EnableDensityUp);
                btnContrastDown.Enabled = MyController.EnableContrastDown;
                btnContrastUp.Enabled = MyController.EnableContrastUp;
                EnableText(lblContrast, MyController.EnableContrastDown || MyController.EnableContrastUp);
                EnableText(lblKPT, MyController.EnableKPT);
                EnableText(lblBackgroundWhitener, MyController.EnableBGWhitener);
                btnRedeye.Enabled = MyController.EnableRedeye;
                btnRotateLeft.Enabled = MyController.EnableRotate;
                btnRotateRight.Enabled = MyController.EnableRotate;

                // set the image
                simplePassportEditControl.Product = MyController.GetProductImage(MyController.SelectedProduct);
                // refresh the controls for density, contrast, quantity
                txtQuantity.Text = MyController.GetQuantity(MyController.SelectedProduct).ToString();
                // Density and contrast are shown as the controller's single current values, not
                // looked up per image as quantity is.
                txtContrast.Text = MyController.ContrastValue.ToString();
                txtDensity.Text = MyController.DensityValue.ToString();

                // Toggle Hilights
                btnAccept.Hilighted = MyController.EnableAccept;
                // Accept and Reject take opposite values of EnableAccept, so exactly one of the
                // two is lit.
                btnReject.Hilighted = !MyController.EnableAccept;
                btnBackgroundWhitener.Hilighted = MyController.BGWhitenerSelected;
                btnKPT.Hilighted = MyController.KPTSelected;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while refreshing the form. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Labels are never actually disabled; only their color key changes.
        /// </summary>
        private void EnableText(TransparentLabel label, bool bEnable)
        {
            // set the text either grey or white depending in the enable/disable state
            if (bEnable)
                label.TextColorKey = "Text.SimpleHeaders";
            else
                label.TextColorKey = "Text.disabled";
        }

        /// <summary>
        /// Refresh Product Summary
        /// </summary>
        protected void RefreshProductSummary()
        {
            // An empty OrderSummary throws on index 0, and the exception is only logged.
            try
            {
                FormPreviewBase2.OrderSummaryEntry entry = MyController.OrderSummary[0]; // Only the first entry is used because of the single page format.
                
                string sProduct = entry._displayName;

                string sQuantity = "";
                // A zero or negative count leaves the quantity blank: 3 shows as 3, 0 shows
                // nothing.
                if (entry._qty > 0)
                    sQuantity = entry._qty.ToString();

                // set the text in the product info
                lblProdName.DatabaseKey = sProduct;
                // The display name is assigned to DatabaseKey rather than Text.
                lblProdQty.Text = sQuantity;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception caught trying to fill product list. {0}", ex.ToString());
            }
        }

        private void RefreshThumbnails()
        {
            // Rebuilds the whole strip: the current top row is remembered, all rows are removed,
            // one hidden cell per image is added in index order, and the scroll position is
            // restored. With zero images the strip is left empty.
            try
            {
                lock (ThumbnailLock)
                {
                    int firstRow = ssb_images.NumberOfTopRow;
                    ssb_images.RemoveAllRows();

                    // add the thumbnails into the scrollable list box, we're only showing 1 row.
                    for (int i = 0; i < MyController.NumTotalImages; i++)
                    {
                        // Each AddControls call receives a one-element list, so every image
                        // occupies its own row of the horizontally scrolling box and row order
                        // follows image order.
                        ArrayList arrControls = new ArrayList();

                        SimpleImageCellXL TempControl = new SimpleImageCellXL();
                        // Each cell is 123 by 150 with a 93 by 93 picture area inset 15 from the
                        // left and 35 from the top.
                        TempControl.Size = new Size(123, 150);
                        TempControl.SetImaViewerRegion(new Point(15, 35), new Size(93, 93));
                        TempControl.TextIdentifier = "";
                        TempControl.ProductQuantity = MyController.GetQuantity(i).ToString();
                        TempControl.CellIndex = i;
                        TempControl.IsCropVisible = true;
                        TempControl.Accepted = MyController.IsProductAccepted(i);
                        TempControl.Selected = MyController.SelectedProduct == i;
                        TempControl.ShowErrorIcon = false;
                        TempControl.SetCropROI = MyController.GetCropROI(i);
                        TempControl.Picture = MyController.GetThumbnailImage(i);

                        // Set backgrounds of SimpleImageCell
                        TempControl.DeselectedAndAcceptedBackgroundDatabaseKey = "SimpleImageCell.imageCellSmallAccepted";
                        // Selected and deselected states share the same backgrounds; only
                        // acceptance changes the background.
                        TempControl.DeselectedAndRejectedBackgroundDatabaseKey = "SimpleImageCell.imageCellSmall";
                        TempControl.SelectedAndAcceptedBackgroundDatabaseKey = "SimpleImageCell.imageCellSmallAccepted";
                        TempControl.SelectedAndRejectedBackgroundDatabaseKey = "SimpleImageCell.imageCellSmall";

                        // wire the thumbnail clicked event to select a image
                        TempControl.ImageCellTouched += new EventHandler(imageCell_Click);

                        // hide the thumbnail until it is ready to be shown.
                        TempControl.Visible = false;

                        arrControls.Add(TempControl);
                        ssb_images.AddControls(arrControls);
                    }
                    // Restores the row that was on top before the rebuild, so a refresh does not
                    // jump the strip back to its start.
                    ssb_images.ScrollUntilRowAtTop(firstRow);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while refreshing the thumbnails. {0}",ex.ToString());
            }
        }

        /// <summary>
        /// Update a thumbnail and button when an update has occured no controls.
        /// </summary>
        private void RefreshThumbnail(int iThumbnail)
        {
            // Redraws one cell from controller state; a missing cell or negative CellIndex is
            // ignored. Callers pass both the old and the new selection index so the selection mark
            // moves.
            try
            {
                lock (ThumbnailLock)
                {
                    SimpleImageCellXL cell = GetThumbnail(iThumbnail);
                    if (cell == null || cell.CellIndex < 0)
                        return;

                    cell.ProductQuantity = MyController.GetQuantity(cell.CellIndex).ToString();
                    cell.Accepted = MyController.IsProductAccepted(cell.CellIndex);
                    cell.SetCropROI = MyController.GetCropROI(cell.CellIndex);
                    cell.Picture = MyController.GetThumbnailImage(cell.CellIndex);
                    // Selected is recomputed from the argument, which equals the cell's index
                    // because GetThumbnail matched on it.
                    cell.Selected = MyController.SelectedProduct == iThumbnail;

                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while refreshing the thumbnails. {0}", ex.ToString());
            }
        }
        
        // find the thumbnail within the ImageList scroll box
        private SimpleImageCellXL GetThumbnail(int iThumbnail)
        {
            // Scans rows 0 through NumberOfRows inclusive, skipping rows that return null or no
            // controls, and returns the first cell whose CellIndex matches. Meeting a control that
            // is not a SimpleImageCellXL ends the search with null, and an exception is logged and
            // also gives null.
            SimpleImageCellXL img = null;
            try
            {
                // search through all the rows to find the thumbnail
                for (int i = 0; i <= ssb_images.NumberOfRows; i++)
                {
                    // get the controls within the smooth scroll box row
                    List<Control> thumbNails = ssb_images.GetControlsInRow(i);

                    if (thumbNails != null)
                    {
                        if (thumbNails.Count > 0)
                        {
                            for (int n = 0; n < thumbNails.Count; n++)
                            {
                                img = thumbNails[n] as SimpleImageCellXL;

                                if (img == null)
                                    return null;

                                // if the control is the correct thumbanil, return it.
                                if (img.CellIndex == iThumbnail)
                                {
                                    return img;
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while getting the thumbnail control for the specified image at index {0}. {1}",iThumbnail, ex.ToString());

                img = null;
            }

            return img;
        }

        // function to show/hide all the form's control.
        private void ShowHideControls(bool bShow)
        {
            // Hiding makes the edit control and value texts invisible but leaves the buttons
            // visible and disabled. Showing enables Accept, Reject, whitener, KPT and Cancel
            // outright, while the plus, minus and Continue buttons follow the controller flags;
            // each label's color follows the final Enabled state of its buttons.
            simplePassportEditControl.Visible = bShow;
            txtQuantity.Visible = bShow;
            txtDensity.Visible = bShow;
            txtContrast.Visible = bShow;
            btnRedeye.Visible = bShow;
            btnRotateLeft.Visible = bShow;
            btnRotateRight.Visible = bShow;
            btnAccept.Enabled = bShow;
            EnableText(lblAccept, bShow);
            btnReject.Enabled = bShow;
            EnableText(lblReject, bShow);
            btnDensityDown.Enabled = bShow ? MyController.EnableDensityDown : false;
            btnDensityUp.Enabled = bShow ? MyController.EnableDensityUp : false;
            EnableText(lblDensity, btnDensityDown.Enabled || btnDensityUp.Enabled);
            btnContrastDown.Enabled = bShow ? MyController.EnableContrastDown : false;
            btnContrastUp.Enabled = bShow ? MyController.EnableContrastUp : false;
            EnableText(lblContrast, btnContrastDown.Enabled || btnContrastUp.Enabled);
            btnQuantityDown.Enabled = bShow ? MyController.EnableQuantityDown : false;
            btnQuantityUp.Enabled = bShow ? MyController.EnableQuantityUp : false;
            EnableText(lblQuantity, btnQuantityDown.Enabled || btnQuantityUp.Enabled);
            btnBackgroundWhitener.Enabled = bShow;
            EnableText(lblBackgroundWhitener, bShow);
            btnKPT.Enabled = bShow;
            EnableText(lblKPT, bShow);
            btnContinue.Enabled = bShow ? MyController.EnableContinueBtn : false;
            btnCancel.Enabled = bShow;

            // reset the text in the product information
            lblProdName.Text = "";
            // Name and count are cleared here and filled again by RefreshProductSummary once the
            // order loads.
            lblProdQty.Text = "";
        }

        #endregion

        #region Generated Code

        /// <summary>
        /// Designer component container, disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Thumbnail strip holding one cell per row and scrolling horizontally; unlike the other
        /// controls it is protected.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox ssb_images;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRotateRight;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRotateLeft;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRedeye;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgQuantity;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblQuantity;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgDensity;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblDensity;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgContrast;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblContrast;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnBackgroundWhitener;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnKPT;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnAccept;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnReject;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblBackgroundWhitener;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblKPT;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblReject;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblAccept;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblOrderSummary;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDensityUp;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDensityDown;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnContrastDown;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnContrastUp;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnQuantityDown;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnQuantityUp;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtQuantity;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtDensity;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtContrast;
        /// <summary>
        /// Large editor for the selected image; its RoiChanged event feeds PassportEditChanged.
        /// </summary>
        private Velneto.DPS.SimplePassports.SimplePassportEditControlXL simplePassportEditControl;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel imgProductSummary;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblProdName;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblProdQty;

        /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base form then
			// disposes its own resources.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSimplePreviewPassportXL));
                this.ssb_images = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
                this.btnRotateRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnRotateLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnRedeye = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.imgQuantity = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
                this.lblQuantity = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.imgDensity = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
                this.lblDensity = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.imgContrast = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
                this.lblContrast = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.btnBackgroundWhitener = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnKPT = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnAccept = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnReject = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.lblBackgroundWhitener = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.lblKPT = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.lblReject = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.lblAccept = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.lblOrderSummary = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.btnDensityUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnDensityDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnContrastDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnContrastUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnQuantityDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.btnQuantityUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this.txtQuantity = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.txtDensity = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.txtContrast = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.simplePassportEditControl = new Velneto.DPS.SimplePassports.SimplePassportEditControlXL();
                this.imgProductSummary = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
                this.lblProdName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.lblProdQty = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this.SuspendLayout();
                // 
                // imgSteps
                // 
                this.imgSteps.DatabaseKey = "FormSimplePassportBase.Step3ProgressBar";
                this.imgSteps.IdentifierForControl = "FormSimplePassportBase.Step3ProgressBar";
                // 
                // ssb_images
                // 
                this.ssb_images.AllowDeselection = false;
                this.ssb_images.AllowScrollWrap = false;
                this.ssb_images.AllowSlideScrolling = true;
                this.ssb_images.BackgroundImageKey = "FormSimpleSelectImage.ListBackground";
                this.ssb_images.BorderAroundScrollList = 0;
                this.ssb_images.BorderBetweenControls = 7;
                this.ssb_images.BorderBetweenRows = 7;
                this.ssb_images.BorderSize = 0;
                this.ssb_images.CausesValidation = false;
                this.ssb_images.DownButtonImageKey = "FormSimplePreviewPassport.btnScrollRight";
                this.ssb_images.EnhanceSlideScrollingControl = 0;
                this.ssb_images.HideScrollBar = false;
                this.ssb_images.HorizontalBuffer = 7;
                this.ssb_images.ImageKeyBackground = "FormSimpleSelectImage.ListBackground";
                this.ssb_images.ImageKeyDivider = "";
                this.ssb_images.ImageKeyDownButton = "FormSimplePreviewPassport.btnScrollRight";
                this.ssb_images.ImageKeyScrollBar = "FormSimplePreviewPassport.horizontalScrollBar";
                this.ssb_images.ImageKeyScrollKnob = "FormSimplePreviewPassport.btnScrollScrubber";
                this.ssb_images.ImageKeySelectionBox = "";
                this.ssb_images.ImageKeyUpButton = "FormSimplePreviewPassport.btnScrollLeft";
                this.ssb_images.LeftMargin = 0;
                this.ssb_images.Location = new System.Drawing.Point(60, 820);
                this.ssb_images.Margin = new System.Windows.Forms.Padding(0);
                this.ssb_images.Name = "ssb_images";
                this.ssb_images.NumberOfSelectedRow = -1;
                this.ssb_images.PauseLayoutRedrawing = false;
                this.ssb_images.PauseUpdating = false;
                this.ssb_images.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
                this.ssb_images.ScrollBarImageKey = "FormSimplePreviewPassport.horizontalScrollBar";
                this.ssb_images.ScrollingAmount = 1;
                this.ssb_images.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
                this.ssb_images.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
                this.ssb_images.ScrollingSpeed = 0;
                this.ssb_images.ScrollingSteps = 9;
                this.ssb_images.ScrollKnobImageKey = "FormSimplePreviewPassport.btnScrollScrubber";
                this.ssb_images.SelectedRow = -1;
                this.ssb_images.SelectionAlwaysVisible = false;
                this.ssb_images.ShowSelectedRow = false;
                this.ssb_images.Size = new System.Drawing.Size(1176, 198);
                this.ssb_images.TabIndex = 369;
                this.ssb_images.TopMargin = 0;
                this.ssb_images.TopRowAlwaysSelected = false;
                this.ssb_images.UpButtonImageKey = "FormSimplePreviewPassport.btnScrollLeft";
                this.ssb_images.UseDeselection = false;
                this.ssb_images.UseDividers = false;
                this.ssb_images.UseScrollWrap = false;
                this.ssb_images.UseSelectedRow = false;
                this.ssb_images.UseSelectionAlwaysVisible = false;
                this.ssb_images.UseSlideScrolling = true;
                this.ssb_images.UseSnapToGrid = true;
                this.ssb_images.UseTopRowAlwaysSelected = false;
                this.ssb_images.UseVerticalDivider = false;
                this.ssb_images.VerticalBuffer = 7;
                this.ssb_images.VerticalDividerImageKey = "";
                this.ssb_images.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.ssb_images_ScrollEvent);
                // 
                // btnRotateRight
                // 
                this.btnRotateRight.DatabaseKey = "FormSimplePreviewPassport.btnRotateRight";
                this.btnRotateRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnRotateRight.Hilighted = false;
                this.btnRotateRight.IdentifierForControl = null;
                this.btnRotateRight.Location = new System.Drawing.Point(720, 500);
                this.btnRotateRight.Name = "btnRotateRight";
                this.btnRotateRight.SecureLogging = false;
                this.btnRotateRight.Size = new System.Drawing.Size(56, 56);
                this.btnRotateRight.StaticContentControl = true;
                this.btnRotateRight.TabIndex = 370;
                this.btnRotateRight.Text = "imageButton1";
                this.btnRotateRight.TextAlignLocked = false;
                this.btnRotateRight.TextColorKey = null;
                this.btnRotateRight.TextDatabaseKey = null;
                this.btnRotateRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnRotateRight.TextMargin = 0;
                this.btnRotateRight.TextOpacity = 255;
                this.btnRotateRight.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnRotateRight.TextUseParentText = false;
                this.btnRotateRight.Trimming = System.Drawing.StringTrimming.Word;
                this.btnRotateRight.UseVisualStyleBackColor = true;
                this.btnRotateRight.Click += new System.EventHandler(this.btnRotateRight_Click);
                // 
                // btnRotateLeft
                // 
                this.btnRotateLeft.DatabaseKey = "FormSimplePreviewPassport.btnRotateLeft";
                this.btnRotateLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnRotateLeft.Hilighted = false;
                this.btnRotateLeft.IdentifierForControl = null;
                this.btnRotateLeft.Location = new System.Drawing.Point(720, 566);
                this.btnRotateLeft.Name = "btnRotateLeft";
                this.btnRotateLeft.SecureLogging = false;
                this.btnRotateLeft.Size = new System.Drawing.Size(56, 56);
                this.btnRotateLeft.StaticContentControl = true;
                this.btnRotateLeft.TabIndex = 371;
                this.btnRotateLeft.Text = "imageButton1";
                this.btnRotateLeft.TextAlignLocked = false;
                this.btnRotateLeft.TextColorKey = null;
                this.btnRotateLeft.TextDatabaseKey = null;
                this.btnRotateLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnRotateLeft.TextMargin = 0;
                this.btnRotateLeft.TextOpacity = 255;
                this.btnRotateLeft.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnRotateLeft.TextUseParentText = false;
                this.btnRotateLeft.Trimming = System.Drawing.StringTrimming.Word;
                this.btnRotateLeft.UseVisualStyleBackColor = true;
                this.btnRotateLeft.Click += new System.EventHandler(this.btnRotateLeft_Click);
                // 
                // btnRedeye
                // 
                this.btnRedeye.DatabaseKey = "FormSimplePreviewPassport.btnRotateRedeye";
                this.btnRedeye.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnRedeye.Hilighted = false;
                this.btnRedeye.IdentifierForControl = null;
                this.btnRedeye.Location = new System.Drawing.Point(720, 632);
                this.btnRedeye.Name = "btnRedeye";
                this.btnRedeye.SecureLogging = false;
                this.btnRedeye.Size = new System.Drawing.Size(56, 56);
                this.btnRedeye.StaticContentControl = true;
                this.btnRedeye.TabIndex = 372;
                this.btnRedeye.Text = "imageButton1";
                this.btnRedeye.TextAlignLocked = false;
                this.btnRedeye.TextColorKey = null;
                this.btnRedeye.TextDatabaseKey = null;
                this.btnRedeye.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnRedeye.TextMargin = 0;
                this.btnRedeye.TextOpacity = 255;
                this.btnRedeye.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnRedeye.TextUseParentText = false;
                this.btnRedeye.Trimming = System.Drawing.StringTrimming.Word;
                this.btnRedeye.UseVisualStyleBackColor = true;
                this.btnRedeye.Click += new System.EventHandler(this.btnRedeye_Click);
                // 
                // imgQuantity
                // 
                this.imgQuantity.DatabaseKey = "FormSimplePreviewPassport.AddSubtractField";
                this.imgQuantity.IdentifierForControl = "FormSimplePreviewPassport.AddSubtractField";
                this.imgQuantity.Location = new System.Drawing.Point(1619, 510);
                this.imgQuantity.Name = "imgQuantity";
                this.imgQuantity.Size = new System.Drawing.Size(180, 60);
                this.imgQuantity.StaticContentControl = false;
                this.imgQuantity.TabIndex = 375;
                // 
                // lblQuantity
                // 
                this.lblQuantity.DatabaseKey = "FormSelectProduct.lblQty";
                this.lblQuantity.Font = new System.Drawing.Font("Arial", 10F);
                this.lblQuantity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblQuantity.ForeColor = System.Drawing.Color.White;
                this.lblQuantity.IdentifierForControl = null;
                this.lblQuantity.Location = new System.Drawing.Point(1408, 510);
                this.lblQuantity.Name = "lblQuantity";
                this.lblQuantity.Size = new System.Drawing.Size(205, 60);
                this.lblQuantity.StaticContentControl = true;
                this.lblQuantity.TabIndex = 373;
                this.lblQuantity.Text = "labelTotalImagesTitle";
                this.lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.lblQuantity.TextAlignLocked = false;
                this.lblQuantity.TextColorKey = "Text.SimpleHeaders";
                this.lblQuantity.TextDatabaseKey = "FormSelectProduct.lblQty";
                this.lblQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblQuantity.TextMargin = 3;
                this.lblQuantity.TextOpacity = 255;
                this.lblQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblQuantity.TextUseParentText = true;
                this.lblQuantity.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // imgDensity
                // 
                this.imgDensity.DatabaseKey = "FormSimplePreviewPassport.AddSubtractField";
                this.imgDensity.IdentifierForControl = "FormSimplePreviewPassport.AddSubtractField";
                this.imgDensity.Location = new System.Drawing.Point(1408, 400);
                this.imgDensity.Name = "imgDensity";
                this.imgDensity.Size = new System.Drawing.Size(180, 60);
                this.imgDensity.StaticContentControl = false;
                this.imgDensity.TabIndex = 378;
                // 
                // lblDensity
                // 
                this.lblDensity.DatabaseKey = "FormPreview.Density";
                this.lblDensity.Font = new System.Drawing.Font("Arial", 10F);
                this.lblDensity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblDensity.ForeColor = System.Drawing.Color.White;
                this.lblDensity.IdentifierForControl = null;
                this.lblDensity.Location = new System.Drawing.Point(1408, 335);
                this.lblDensity.Name = "lblDensity";
                this.lblDensity.Size = new System.Drawing.Size(180, 60);
                this.lblDensity.StaticContentControl = true;
                this.lblDensity.TabIndex = 376;
                this.lblDensity.Text = "labelTotalImagesTitle";
                this.lblDensity.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                this.lblDensity.TextAlignLocked = false;
                this.lblDensity.TextColorKey = "Text.SimpleHeaders";
                this.lblDensity.TextDatabaseKey = "FormPreview.Density";
                this.lblDensity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblDensity.TextMargin = 3;
                this.lblDensity.TextOpacity = 255;
                this.lblDensity.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblDensity.TextUseParentText = true;
                this.lblDensity.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // imgContrast
                // 
                this.imgContrast.DatabaseKey = "FormSimplePreviewPassport.AddSubtractField";
                this.imgContrast.IdentifierForControl = "FormSimplePreviewPassport.AddSubtractField";
                this.imgContrast.Location = new System.Drawing.Point(1619, 400);
                this.imgContrast.Name = "imgContrast";
                this.imgContrast.Size = new System.Drawing.Size(180, 60);
                this.imgContrast.StaticContentControl = false;
                this.imgContrast.TabIndex = 381;
                // 
                // lblContrast
                // 
                this.lblContrast.DatabaseKey = "FormPreviewOrder.lblContrast";
                this.lblContrast.Font = new System.Drawing.Font("Arial", 10F);
                this.lblContrast.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblContrast.ForeColor = System.Drawing.Color.White;
                this.lblContrast.IdentifierForControl = null;
                this.lblContrast.Location = new System.Drawing.Point(1614, 335);
                this.lblContrast.Name = "lblContrast";
                this.lblContrast.Size = new System.Drawing.Size(180, 60);
                this.lblContrast.StaticContentControl = true;
                this.lblContrast.TabIndex = 379;
                this.lblContrast.Text = "labelTotalImagesTitle";
                this.lblContrast.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                this.lblContrast.TextAlignLocked = false;
                this.lblContrast.TextColorKey = "Text.SimpleHeaders";
                this.lblContrast.TextDatabaseKey = "FormPreviewOrder.lblContrast";
                this.lblContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblContrast.TextMargin = 3;
                this.lblContrast.TextOpacity = 255;
                this.lblContrast.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblContrast.TextUseParentText = true;
                this.lblContrast.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // btnBackgroundWhitener
                // 
                this.btnBackgroundWhitener.DatabaseKey = "SimpleMode.Common.btnRadio";
                this.btnBackgroundWhitener.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnBackgroundWhitener.Hilighted = false;
                this.btnBackgroundWhitener.IdentifierForControl = null;
                this.btnBackgroundWhitener.Location = new System.Drawing.Point(840, 400);
                this.btnBackgroundWhitener.Name = "btnBackgroundWhitener";
                this.btnBackgroundWhitener.SecureLogging = false;
                this.btnBackgroundWhitener.Size = new System.Drawing.Size(80, 80);
                this.btnBackgroundWhitener.StaticContentControl = true;
                this.btnBackgroundWhitener.TabIndex = 382;
                this.btnBackgroundWhitener.Text = "imageButton1";
                this.btnBackgroundWhitener.TextAlignLocked = false;
                this.btnBackgroundWhitener.TextColorKey = null;
                this.btnBackgroundWhitener.TextDatabaseKey = null;
                this.btnBackgroundWhitener.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnBackgroundWhitener.TextMargin = 0;
                this.btnBackgroundWhitener.TextOpacity = 255;
                this.btnBackgroundWhitener.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnBackgroundWhitener.TextUseParentText = false;
                this.btnBackgroundWhitener.Trimming = System.Drawing.StringTrimming.Word;
                this.btnBackgroundWhitener.UseVisualStyleBackColor = true;
                this.btnBackgroundWhitener.Click += new System.EventHandler(this.btnBackgroundWhitener_Click);
                // 
                // btnKPT
                // 
                this.btnKPT.DatabaseKey = "SimpleMode.Common.btnRadio";
                this.btnKPT.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnKPT.Hilighted = false;
                this.btnKPT.IdentifierForControl = null;
                this.btnKPT.Location = new System.Drawing.Point(840, 510);
                this.btnKPT.Name = "btnKPT";
                this.btnKPT.SecureLogging = false;
                this.btnKPT.Size = new System.Drawing.Size(80, 80);
                this.btnKPT.StaticContentControl = true;
                this.btnKPT.TabIndex = 383;
                this.btnKPT.Text = "imageButton1";
                this.btnKPT.TextAlignLocked = false;
                this.btnKPT.TextColorKey = null;
                this.btnKPT.TextDatabaseKey = null;
                this.btnKPT.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnKPT.TextMargin = 0;
                this.btnKPT.TextOpacity = 255;
                this.btnKPT.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnKPT.TextUseParentText = false;
                this.btnKPT.Trimming = System.Drawing.StringTrimming.Word;
                this.btnKPT.UseVisualStyleBackColor = true;
                this.btnKPT.Click += new System.EventHandler(this.btnKPT_Click);
                // 
                // btnAccept
                // 
                this.btnAccept.DatabaseKey = "SimpleMode.Common.btnRadio";
                this.btnAccept.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnAccept.Hilighted = false;
                this.btnAccept.IdentifierForControl = null;
                this.btnAccept.Location = new System.Drawing.Point(840, 615);
                this.btnAccept.Name = "btnAccept";
                this.btnAccept.SecureLogging = false;
                this.btnAccept.Size = new System.Drawing.Size(80, 80);
                this.btnAccept.StaticContentControl = true;
                this.btnAccept.TabIndex = 384;
                this.btnAccept.Text = "imageButton1";
                this.btnAccept.TextAlignLocked = false;
                this.btnAccept.TextColorKey = null;
                this.btnAccept.TextDatabaseKey = null;
                this.btnAccept.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnAccept.TextMargin = 0;
                this.btnAccept.TextOpacity = 255;
                this.btnAccept.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnAccept.TextUseParentText = false;
                this.btnAccept.Trimming = System.Drawing.StringTrimming.Word;
                this.btnAccept.UseVisualStyleBackColor = true;
                this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
                // 
                // btnReject
                // 
                this.btnReject.DatabaseKey = "SimpleMode.Common.btnRadio";
                this.btnReject.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnReject.Hilighted = false;
                this.btnReject.IdentifierForControl = null;
                this.btnReject.Location = new System.Drawing.Point(1035, 615);
                this.btnReject.Name = "btnReject";
                this.btnReject.SecureLogging = false;
                this.btnReject.Size = new System.Drawing.Size(80, 80);
                this.btnReject.StaticContentControl = true;
                this.btnReject.TabIndex = 385;
                this.btnReject.Text = "imageButton1";
                this.btnReject.TextAlignLocked = false;
                this.btnReject.TextColorKey = null;
                this.btnReject.TextDatabaseKey = null;
                this.btnReject.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnReject.TextMargin = 0;
                this.btnReject.TextOpacity = 255;
                this.btnReject.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnReject.TextUseParentText = false;
                this.btnReject.Trimming = System.Drawing.StringTrimming.Word;
                this.btnReject.UseVisualStyleBackColor = true;
                this.btnReject.Click += new System.EventHandler(this.btnReject_Click);
                // 
                // lblBackgroundWhitener
                // 
                this.lblBackgroundWhitener.DatabaseKey = "IDPhotoPreview.BackgroundWhitener";
                this.lblBackgroundWhitener.Font = new System.Drawing.Font("Arial", 10F);
                this.lblBackgroundWhitener.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblBackgroundWhitener.ForeColor = System.Drawing.Color.White;
                this.lblBackgroundWhitener.IdentifierForControl = null;
                this.lblBackgroundWhitener.Location = new System.Drawing.Point(920, 400);
                this.lblBackgroundWhitener.Name = "lblBackgroundWhitener";
                this.lblBackgroundWhitener.Size = new System.Drawing.Size(280, 80);
                this.lblBackgroundWhitener.StaticContentControl = true;
                this.lblBackgroundWhitener.TabIndex = 386;
                this.lblBackgroundWhitener.Text = "labelTotalImagesTitle";
                this.lblBackgroundWhitener.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.lblBackgroundWhitener.TextAlignLocked = false;
                this.lblBackgroundWhitener.TextColorKey = "Text.SimpleHeaders";
                this.lblBackgroundWhitener.TextDatabaseKey = "IDPhotoPreview.BackgroundWhitener";
                this.lblBackgroundWhitener.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblBackgroundWhitener.TextMargin = 3;
                this.lblBackgroundWhitener.TextOpacity = 255;
                this.lblBackgroundWhitener.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblBackgroundWhitener.TextUseParentText = true;
                this.lblBackgroundWhitener.Trimming = System.Drawing.StringTrimming.Word;
                this.lblBackgroundWhitener.Click += new System.EventHandler(this.btnBackgroundWhitener_Click);
                // 
                // lblKPT
                // 
                this.lblKPT.DatabaseKey = "FormOrderSettings.KPTEnhanced";
                this.lblKPT.Font = new System.Drawing.Font("Arial", 10F);
                this.lblKPT.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblKPT.ForeColor = System.Drawing.Color.White;
                this.lblKPT.IdentifierForControl = null;
                this.lblKPT.Location = new System.Drawing.Point(920, 510);
                this.lblKPT.Name = "lblKPT";
                this.lblKPT.Size = new System.Drawing.Size(280, 80);
                this.lblKPT.StaticContentControl = true;
                this.lblKPT.TabIndex = 387;
                this.lblKPT.Text = "labelTotalImagesTitle";
                this.lblKPT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.lblKPT.TextAlignLocked = false;
                this.lblKPT.TextColorKey = "Text.SimpleHeaders";
                this.lblKPT.TextDatabaseKey = "FormOrderSettings.KPTEnhanced";
                this.lblKPT.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblKPT.TextMargin = 3;
                this.lblKPT.TextOpacity = 255;
                this.lblKPT.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblKPT.TextUseParentText = true;
                this.lblKPT.Trimming = System.Drawing.StringTrimming.Word;
                this.lblKPT.Click += new System.EventHandler(this.btnKPT_Click);
                // 
                // lblReject
                // 
                this.lblReject.DatabaseKey = "FormPreviewOrder.lblReject";
                this.lblReject.Font = new System.Drawing.Font("Arial", 10F);
                this.lblReject.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblReject.ForeColor = System.Drawing.Color.White;
                this.lblReject.IdentifierForControl = null;
                this.lblReject.Location = new System.Drawing.Point(1115, 615);
                this.lblReject.Name = "lblReject";
                this.lblReject.Size = new System.Drawing.Size(115, 80);
                this.lblReject.StaticContentControl = true;
                this.lblReject.TabIndex = 388;
                this.lblReject.Text = "labelTotalImagesTitle";
                this.lblReject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.lblReject.TextAlignLocked = false;
                this.lblReject.TextColorKey = "Text.SimpleHeaders";
                this.lblReject.TextDatabaseKey = "FormPreviewOrder.lblReject";
                this.lblReject.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblReject.TextMargin = 3;
                this.lblReject.TextOpacity = 255;
                this.lblReject.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblReject.TextUseParentText = true;
                this.lblReject.Trimming = System.Drawing.StringTrimming.Word;
                this.lblReject.Click += new System.EventHandler(this.btnReject_Click);
                // 
                // lblAccept
                // 
                this.lblAccept.DatabaseKey = "FormPreviewOrder.lblAccept";
                this.lblAccept.Font = new System.Drawing.Font("Arial", 10F);
                this.lblAccept.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblAccept.ForeColor = System.Drawing.Color.White;
                this.lblAccept.IdentifierForControl = null;
                this.lblAccept.Location = new System.Drawing.Point(920, 615);
                this.lblAccept.Name = "lblAccept";
                this.lblAccept.Size = new System.Drawing.Size(115, 80);
                this.lblAccept.StaticContentControl = true;
                this.lblAccept.TabIndex = 389;
                this.lblAccept.Text = "labelTotalImagesTitle";
                this.lblAccept.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.lblAccept.TextAlignLocked = false;
                this.lblAccept.TextColorKey = "Text.SimpleHeaders";
                this.lblAccept.TextDatabaseKey = "FormPreviewOrder.lblAccept";
                this.lblAccept.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblAccept.TextMargin = 3;
                this.lblAccept.TextOpacity = 255;
                this.lblAccept.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblAccept.TextUseParentText = true;
                this.lblAccept.Trimming = System.Drawing.StringTrimming.Word;
                this.lblAccept.Click += new System.EventHandler(this.btnAccept_Click);
                // 
                // lblOrderSummary
                // 
                this.lblOrderSummary.DatabaseKey = "FormPreviewOrder.lblOrderSummary";
                this.lblOrderSummary.Font = new System.Drawing.Font("Arial", 10F);
                this.lblOrderSummary.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblOrderSummary.ForeColor = System.Drawing.Color.White;
                this.lblOrderSummary.IdentifierForControl = null;
                this.lblOrderSummary.Location = new System.Drawing.Point(1408, 755);
                this.lblOrderSummary.Name = "lblOrderSummary";
                this.lblOrderSummary.Size = new System.Drawing.Size(390, 60);
                this.lblOrderSummary.StaticContentControl = true;
                this.lblOrderSummary.TabIndex = 391;
                this.lblOrderSummary.Text = "labelTotalImagesTitle";
                this.lblOrderSummary.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                this.lblOrderSummary.TextAlignLocked = false;
                this.lblOrderSummary.TextColorKey = "Text.SimpleHeaders";
                this.lblOrderSummary.TextDatabaseKey = "FormPreviewOrder.lblOrderSummary";
                this.lblOrderSummary.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblOrderSummary.TextMargin = 3;
                this.lblOrderSummary.TextOpacity = 255;
                this.lblOrderSummary.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblOrderSummary.TextUseParentText = true;
                this.lblOrderSummary.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // btnDensityUp
                // 
                this.btnDensityUp.DatabaseKey = "FormSimplePreviewPassport.btnPlus";
                this.btnDensityUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnDensityUp.Hilighted = false;
                this.btnDensityUp.IdentifierForControl = null;
                this.btnDensityUp.Location = new System.Drawing.Point(1528, 400);
                this.btnDensityUp.Name = "btnDensityUp";
                this.btnDensityUp.SecureLogging = false;
                this.btnDensityUp.Size = new System.Drawing.Size(60, 60);
                this.btnDensityUp.StaticContentControl = true;
                this.btnDensityUp.TabIndex = 395;
                this.btnDensityUp.Text = "imageButton1";
                this.btnDensityUp.TextAlignLocked = false;
                this.btnDensityUp.TextColorKey = null;
                this.btnDensityUp.TextDatabaseKey = null;
                this.btnDensityUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnDensityUp.TextMargin = 0;
                this.btnDensityUp.TextOpacity = 255;
                this.btnDensityUp.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnDensityUp.TextUseParentText = false;
                this.btnDensityUp.Trimming = System.Drawing.StringTrimming.Word;
                this.btnDensityUp.UseVisualStyleBackColor = true;
                this.btnDensityUp.Click += new System.EventHandler(this.btnDensityUp_Click);
                // 
                // btnDensityDown
                // 
                this.btnDensityDown.DatabaseKey = "FormSimplePreviewPassport.btnMinus";
                this.btnDensityDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnDensityDown.Hilighted = false;
                this.btnDensityDown.IdentifierForControl = null;
                this.btnDensityDown.Location = new System.Drawing.Point(1408, 400);
                this.btnDensityDown.Name = "btnDensityDown";
                this.btnDensityDown.SecureLogging = false;
                this.btnDensityDown.Size = new System.Drawing.Size(60, 60);
                this.btnDensityDown.StaticContentControl = true;
                this.btnDensityDown.TabIndex = 396;
                this.btnDensityDown.Text = "imageButton1";
                this.btnDensityDown.TextAlignLocked = false;
                this.btnDensityDown.TextColorKey = null;
                this.btnDensityDown.TextDatabaseKey = null;
                this.btnDensityDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnDensityDown.TextMargin = 0;
                this.btnDensityDown.TextOpacity = 255;
                this.btnDensityDown.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnDensityDown.TextUseParentText = false;
                this.btnDensityDown.Trimming = System.Drawing.StringTrimming.Word;
                this.btnDensityDown.UseVisualStyleBackColor = true;
                this.btnDensityDown.Click += new System.EventHandler(this.btnDensityDown_Click);
                // 
                // btnContrastDown
                // 
                this.btnContrastDown.DatabaseKey = "FormSimplePreviewPassport.btnMinus";
                this.btnContrastDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnContrastDown.Hilighted = false;
                this.btnContrastDown.IdentifierForControl = null;
                this.btnContrastDown.Location = new System.Drawing.Point(1619, 400);
                this.btnContrastDown.Name = "btnContrastDown";
                this.btnContrastDown.SecureLogging = false;
                this.btnContrastDown.Size = new System.Drawing.Size(60, 60);
                this.btnContrastDown.StaticContentControl = true;
                this.btnContrastDown.TabIndex = 397;
                this.btnContrastDown.Text = "imageButton1";
                this.btnContrastDown.TextAlignLocked = false;
                this.btnContrastDown.TextColorKey = null;
                this.btnContrastDown.TextDatabaseKey = null;
                this.btnContrastDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnContrastDown.TextMargin = 0;
                this.btnContrastDown.TextOpacity = 255;
                this.btnContrastDown.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnContrastDown.TextUseParentText = false;
                this.btnContrastDown.Trimming = System.Drawing.StringTrimming.Word;
                this.btnContrastDown.UseVisualStyleBackColor = true;
                this.btnContrastDown.Click += new System.EventHandler(this.btnContrastDown_Click);
                // 
                // btnContrastUp
                // 
                this.btnContrastUp.DatabaseKey = "FormSimplePreviewPassport.btnPlus";
                this.btnContrastUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnContrastUp.Hilighted = false;
                this.btnContrastUp.IdentifierForControl = null;
                this.btnContrastUp.Location = new System.Drawing.Point(1739, 400);
                this.btnContrastUp.Name = "btnContrastUp";
                this.btnContrastUp.SecureLogging = false;
                this.btnContrastUp.Size = new System.Drawing.Size(60, 60);
                this.btnContrastUp.StaticContentControl = true;
                this.btnContrastUp.TabIndex = 398;
                this.btnContrastUp.Text = "imageButton1";
                this.btnContrastUp.TextAlignLocked = false;
                this.btnContrastUp.TextColorKey = null;
                this.btnContrastUp.TextDatabaseKey = null;
                this.btnContrastUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnContrastUp.TextMargin = 0;
                this.btnContrastUp.TextOpacity = 255;
                this.btnContrastUp.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnContrastUp.TextUseParentText = false;
                this.btnContrastUp.Trimming = System.Drawing.StringTrimming.Word;
                this.btnContrastUp.UseVisualStyleBackColor = true;
                this.btnContrastUp.Click += new System.EventHandler(this.btnContrastUp_Click);
                // 
                // btnQuantityDown
                // 
                this.btnQuantityDown.DatabaseKey = "FormSimplePreviewPassport.btnMinus";
                this.btnQuantityDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnQuantityDown.Hilighted = false;
                this.btnQuantityDown.IdentifierForControl = null;
                this.btnQuantityDown.Location = new System.Drawing.Point(1619, 510);
                this.btnQuantityDown.Name = "btnQuantityDown";
                this.btnQuantityDown.SecureLogging = false;
                this.btnQuantityDown.Size = new System.Drawing.Size(60, 60);
                this.btnQuantityDown.StaticContentControl = true;
                this.btnQuantityDown.TabIndex = 399;
                this.btnQuantityDown.Text = "imageButton1";
                this.btnQuantityDown.TextAlignLocked = false;
                this.btnQuantityDown.TextColorKey = null;
                this.btnQuantityDown.TextDatabaseKey = null;
                this.btnQuantityDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnQuantityDown.TextMargin = 0;
                this.btnQuantityDown.TextOpacity = 255;
                this.btnQuantityDown.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnQuantityDown.TextUseParentText = false;
                this.btnQuantityDown.Trimming = System.Drawing.StringTrimming.Word;
                this.btnQuantityDown.UseVisualStyleBackColor = true;
                this.btnQuantityDown.Click += new System.EventHandler(this.btnQuantityDown_Click);
                // 
                // btnQuantityUp
                // 
                this.btnQuantityUp.DatabaseKey = "FormSimplePreviewPassport.btnPlus";
                this.btnQuantityUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnQuantityUp.Hilighted = false;
                this.btnQuantityUp.IdentifierForControl = null;
                this.btnQuantityUp.Location = new System.Drawing.Point(1739, 510);
                this.btnQuantityUp.Name = "btnQuantityUp";
                this.btnQuantityUp.SecureLogging = false;
                this.btnQuantityUp.Size = new System.Drawing.Size(60, 60);
                this.btnQuantityUp.StaticContentControl = true;
                this.btnQuantityUp.TabIndex = 400;
                this.btnQuantityUp.Text = "imageButton1";
                this.btnQuantityUp.TextAlignLocked = false;
                this.btnQuantityUp.TextColorKey = null;
                this.btnQuantityUp.TextDatabaseKey = null;
                this.btnQuantityUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.btnQuantityUp.TextMargin = 0;
                this.btnQuantityUp.TextOpacity = 255;
                this.btnQuantityUp.TextTrimming = System.Drawing.StringTrimming.Word;
                this.btnQuantityUp.TextUseParentText = false;
                this.btnQuantityUp.Trimming = System.Drawing.StringTrimming.Word;
                this.btnQuantityUp.UseVisualStyleBackColor = true;
                this.btnQuantityUp.Click += new System.EventHandler(this.btnQuantityUp_Click);
                // 
                // txtQuantity
                // 
                this.txtQuantity.DatabaseKey = null;
                this.txtQuantity.Font = new System.Drawing.Font("Arial", 10F);
                this.txtQuantity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.txtQuantity.ForeColor = System.Drawing.Color.White;
                this.txtQuantity.IdentifierForControl = null;
                this.txtQuantity.Location = new System.Drawing.Point(1679, 510);
                this.txtQuantity.Name = "txtQuantity";
                this.txtQuantity.Size = new System.Drawing.Size(60, 60);
                this.txtQuantity.StaticContentControl = true;
                this.txtQuantity.TabIndex = 401;
                this.txtQuantity.Text = "quantity";
                this.txtQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.txtQuantity.TextAlignLocked = false;
                this.txtQuantity.TextColorKey = "Text.BlueButton";
                this.txtQuantity.TextDatabaseKey = null;
                this.txtQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.txtQuantity.TextMargin = 0;
                this.txtQuantity.TextOpacity = 255;
                this.txtQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
                this.txtQuantity.TextUseParentText = true;
                this.txtQuantity.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // txtDensity
                // 
                this.txtDensity.DatabaseKey = null;
                this.txtDensity.Font = new System.Drawing.Font("Arial", 10F);
                this.txtDensity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.txtDensity.ForeColor = System.Drawing.Color.White;
                this.txtDensity.IdentifierForControl = null;
                this.txtDensity.Location = new System.Drawing.Point(1466, 400);
                this.txtDensity.Name = "txtDensity";
                this.txtDensity.Size = new System.Drawing.Size(60, 60);
                this.txtDensity.StaticContentControl = true;
                this.txtDensity.TabIndex = 402;
                this.txtDensity.Text = "density";
                this.txtDensity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.txtDensity.TextAlignLocked = false;
                this.txtDensity.TextColorKey = "Text.BlueButton";
                this.txtDensity.TextDatabaseKey = null;
                this.txtDensity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.txtDensity.TextMargin = 0;
                this.txtDensity.TextOpacity = 255;
                this.txtDensity.TextTrimming = System.Drawing.StringTrimming.Word;
                this.txtDensity.TextUseParentText = true;
                this.txtDensity.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // txtContrast
                // 
                this.txtContrast.DatabaseKey = null;
                this.txtContrast.Font = new System.Drawing.Font("Arial", 10F);
                this.txtContrast.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.txtContrast.ForeColor = System.Drawing.Color.White;
                this.txtContrast.IdentifierForControl = null;
                this.txtContrast.Location = new System.Drawing.Point(1679, 400);
                this.txtContrast.Name = "txtContrast";
                this.txtContrast.Size = new System.Drawing.Size(60, 60);
                this.txtContrast.StaticContentControl = true;
                this.txtContrast.TabIndex = 403;
                this.txtContrast.Text = "contrast";
                this.txtContrast.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.txtContrast.TextAlignLocked = false;
                this.txtContrast.TextColorKey = "Text.BlueButton";
                this.txtContrast.TextDatabaseKey = null;
                this.txtContrast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.txtContrast.TextMargin = 0;
                this.txtContrast.TextOpacity = 255;
                this.txtContrast.TextTrimming = System.Drawing.StringTrimming.Word;
                this.txtContrast.TextUseParentText = true;
                this.txtContrast.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // simplePassportEditControl
                // 
                this.simplePassportEditControl.BackColor = System.Drawing.Color.White;
                this.simplePassportEditControl.Location = new System.Drawing.Point(60, 315);
                this.simplePassportEditControl.Name = "simplePassportEditControl";
                this.simplePassportEditControl.Product = null;
                this.simplePassportEditControl.RegionOfInterest = ((Velneto.RetailPlatform.Imaging.Common.Roi)(resources.GetObject("simplePassportEditControl.RegionOfInterest")));
                this.simplePassportEditControl.Size = new System.Drawing.Size(660, 495);
                this.simplePassportEditControl.TabIndex = 404;
                this.simplePassportEditControl.RoiChanged += new System.EventHandler(this.simplePassportEditControl_RoiChanged);
                // 
                // imgProductSummary
                // 
                this.imgProductSummary.DatabaseKey = "FormSimplePassportEnterOrder.textField";
                this.imgProductSummary.Location = new System.Drawing.Point(1408, 820);
                this.imgProductSummary.Name = "imgProductSummary";
                this.imgProductSummary.Size = new System.Drawing.Size(390, 60);
                this.imgProductSummary.TabIndex = 405;
                // 
                // lblProdName
                // 
                this.lblProdName.DatabaseKey = "";
                this.lblProdName.Font = new System.Drawing.Font("Arial", 10F);
                this.lblProdName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblProdName.ForeColor = System.Drawing.Color.White;
                this.lblProdName.IdentifierForControl = null;
                this.lblProdName.Location = new System.Drawing.Point(1413, 820);
                this.lblProdName.Name = "lblProdName";
                this.lblProdName.Size = new System.Drawing.Size(330, 60);
                this.lblProdName.StaticContentControl = true;
                this.lblProdName.TabIndex = 406;
                this.lblProdName.Text = "label";
                this.lblProdName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.lblProdName.TextAlignLocked = false;
                this.lblProdName.TextColorKey = "Text.SimpleHeaders";
                this.lblProdName.TextDatabaseKey = "";
                this.lblProdName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblProdName.TextMargin = 3;
                this.lblProdName.TextOpacity = 255;
                this.lblProdName.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblProdName.TextUseParentText = true;
                this.lblProdName.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // lblProdQty
                // 
                this.lblProdQty.DatabaseKey = "";
                this.lblProdQty.Font = new System.Drawing.Font("Arial", 10F);
                this.lblProdQty.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblProdQty.ForeColor = System.Drawing.Color.White;
                this.lblProdQty.IdentifierForControl = null;
                this.lblProdQty.Location = new System.Drawing.Point(1748, 820);
                this.lblProdQty.Name = "lblProdQty";
                this.lblProdQty.Size = new System.Drawing.Size(45, 60);
                this.lblProdQty.StaticContentControl = true;
                this.lblProdQty.TabIndex = 407;
                this.lblProdQty.Text = "label";
                this.lblProdQty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.lblProdQty.TextAlignLocked = false;
                this.lblProdQty.TextColorKey = "Text.SimpleHeaders";
                this.lblProdQty.TextDatabaseKey = "";
                this.lblProdQty.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
                this.lblProdQty.TextMargin = 3;
                this.lblProdQty.TextOpacity = 255;
                this.lblProdQty.TextTrimming = System.Drawing.StringTrimming.Word;
                this.lblProdQty.TextUseParentText = true;
                this.lblProdQty.Trimming = System.Drawing.StringTrimming.Word;
                // 
                // FormSimplePreviewPassportXL
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(1920, 1080);
                this.Controls.Add(this.lblProdQty);
                this.Controls.Add(this.lblProdName);
                this.Controls.Add(this.imgProductSummary);
                this.Controls.Add(this.simplePassportEditControl);
                this.Controls.Add(this.txtContrast);
                this.Controls.Add(this.txtDensity);
                this.Controls.Add(this.txtQuantity);
                this.Controls.Add(this.btnQuantityUp);
                this.Controls.Add(this.btnQuantityDown);
                this.Controls.Add(this.btnContrastUp);
                this.Controls.Add(this.btnContrastDown);
                this.Controls.Add(this.btnDensityDown);
                this.Controls.Add(this.btnDensityUp);
                this.Controls.Add(this.lblOrderSummary);
                this.Controls.Add(this.lblAccept);
                this.Controls.Add(this.lblReject);
                this.Controls.Add(this.lblKPT);
                this.Controls.Add(this.lblBackgroundWhitener);
                this.Controls.Add(this.btnReject);
                this.Controls.Add(this.btnAccept);
                this.Controls.Add(this.btnKPT);
                this.Controls.Add(this.btnBackgroundWhitener);
                this.Controls.Add(this.imgContrast);
                this.Controls.Add(this.lblContrast);
                this.Controls.Add(this.imgDensity);
                this.Controls.Add(this.lblDensity);
                this.Controls.Add(this.imgQuantity);
                this.Controls.Add(this.lblQuantity);
                this.Controls.Add(this.btnRedeye);
                this.Controls.Add(this.btnRotateLeft);
                this.Controls.Add(this.btnRotateRight);
                this.Controls.Add(this.ssb_images);
                this.Name = "FormSimplePreviewPassportXL";
                this.Text = "FormSimplePreviewPassportXL";
                this.Controls.SetChildIndex(this.imgSteps, 0);
                this.Controls.SetChildIndex(this.lblStep2, 0);
                this.Controls.SetChildIndex(this.lblStep1, 0);
                this.Controls.SetChildIndex(this.lblStep3, 0);
                this.Controls.SetChildIndex(this.lblStep1Info, 0);
                this.Controls.SetChildIndex(this.lblStep2Info, 0);
                this.Controls.SetChildIndex(this.lblStep3Info, 0);
                this.Controls.SetChildIndex(this.lblTitle, 0);
                this.Controls.SetChildIndex(this.btnCancel, 0);
                this.Controls.SetChildIndex(this.btnContinue, 0);
                this.Controls.SetChildIndex(this.ssb_images, 0);
                this.Controls.SetChildIndex(this.btnRotateRight, 0);
                this.Controls.SetChildIndex(this.btnRotateLeft, 0);
                this.Controls.SetChildIndex(this.btnRedeye, 0);
                this.Controls.SetChildIndex(this.lblQuantity, 0);
                this.Controls.SetChildIndex(this.imgQuantity, 0);
                this.Controls.SetChildIndex(this.lblDensity, 0);
                this.Controls.SetChildIndex(this.imgDensity, 0);
                this.Controls.SetChildIndex(this.lblContrast, 0);
                this.Controls.SetChildIndex(this.imgContrast, 0);
                this.Controls.SetChildIndex(this.btnBackgroundWhitener, 0);
                this.Controls.SetChildIndex(this.btnKPT, 0);
                this.Controls.SetChildIndex(this.btnAccept, 0);
                this.Controls.SetChildIndex(this.btnReject, 0);
                this.Controls.SetChildIndex(this.lblBackgroundWhitener, 0);
                this.Controls.SetChildIndex(this.lblKPT, 0);
                this.Controls.SetChildIndex(this.lblReject, 0);
                this.Controls.SetChildIndex(this.lblAccept, 0);
                this.Controls.SetChildIndex(this.lblOrderSummary, 0);
                this.Controls.SetChildIndex(this.btnDensityUp, 0);
                this.Controls.SetChildIndex(this.btnDensityDown, 0);
                this.Controls.SetChildIndex(this.btnContrastDown, 0);
                this.Controls.SetChildIndex(this.btnContrastUp, 0);
                this.Controls.SetChildIndex(this.btnQuantityDown, 0);
                this.Controls.SetChildIndex(this.btnQuantityUp, 0);
                this.Controls.SetChildIndex(this.txtQuantity, 0);
                this.Controls.SetChildIndex(this.txtDensity, 0);
                this.Controls.SetChildIndex(this.txtContrast, 0);
                this.Controls.SetChildIndex(this.simplePassportEditControl, 0);
                this.Controls.SetChildIndex(this.imgProductSummary, 0);
                this.Controls.SetChildIndex(this.lblProdName, 0);
                this.Controls.SetChildIndex(this.lblProdQty, 0);
                this.ResumeLayout(false);
        }
        #endregion
        #endregion

    }
}
