/*
 * Shows an order's images as pages of thumbnails in a horizontally scrolling box, next to an order
 * summary list, save and cancel buttons and a drop list that picks the thumbnail layout. The form
 * keeps no image data of its own. It asks the IPreviewBase2 controller for counts, names, flags
 * and renderables, and passes clicks back to it. The scroll boxes call back into this form through
 * GetControl, DoneWithControl, ImageRenderable and ImageReady to build page controls lazily and
 * fill them with rendered thumbnails. An explosion click opens a first-level viewer, and from
 * there a second-level viewer; the _exploded and _exploded2x flags choose which scroller, cell
 * list and index mapping most methods use. EnteringForm must run before the form is used, because
 * it sets the view, subscribes to flush events and creates the exploded viewers; ExitingForm
 * undoes that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Velneto.DPS.ManageOrders;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Net2RetailSettingsHelper;

#pragma warning disable 1591

namespace Velneto.DPS.Preview2
{
    public class FormPreviewBase2 : FormDPSBase, IProvideScrollingControls, IProvideIRenderables2, IProvideIRenderables, IKioskLanguageChangeHandler
    {
        #region consts

        /// <summary>
        /// The order of these three keys sets the drop-list indices: 0 is small (TNView20), 1 is
        /// medium (TNView6) and 2 is large (TNView1). EnteringForm, dlistView_OnItemSelected and
        /// UpdateViewSelector all rely on this mapping, so reordering the keys means changing all
        /// three.
        /// </summary>
        const string _LAYOUT_LIST_SMALL = "FormPreview.ListLayoutSmall";
        const string _LAYOUT_LIST_MEDIUM = "FormPreview.ListLayoutMedium";
        const string _LAYOUT_LIST_LARGE = "FormPreview.ListLayoutLarge";
        #endregion

        #region delegates
        /// <summary>
        /// Lets RefreshProductSummary re-invoke itself on the UI thread through Control.Invoke when
        /// it is called from another thread.
        /// </summary>
        public delegate void RefreshProdSumHandler();
        #endregion

        #region Explode information
        /// <summary>
        /// True while the first-level exploded viewer is open. GetControl then creates one
        /// LabImageCell per image instead of page panes, and RefreshForm, FindControlPageNum and
        /// DoneWithControl switch to the exploded cell lists. The scroller, label and viewer below
        /// are created once, by SetupExplosiveViewer from EnteringForm.
        /// </summary>
        bool _exploded = false;
        ISmoothScrollBox _explodedsmoothscrollbox1 = null;
        TransparentLabel _explodedproductname1 = null;
        ExplosiveControlViewer _explosiveControlViewer1 = null;

        /// <summary>
        /// True while the second-level viewer is open on top of the first. _exploded stays true at
        /// the same time, so code that checks _exploded first still takes its exploded branch and
        /// then looks at this flag to pick level two.
        /// </summary>
        bool _exploded2x = false;
        ISmoothScrollBox _explodedsmoothscrollbox2 = null;
        TransparentLabel _explodedproductname2 = null;
        ExplosiveControlViewer _explosiveControlViewer2 = null;

        /// <summary>
        /// Assigned only by the constructor that takes ViewSettings.
        /// </summary>
        private LoggingHelper _log;
        /// <summary>
        /// Thumbnail page panes.
        /// </summary>
        protected List< IPreviewPane > _TNPageList = new List< IPreviewPane >();
        #endregion

        #region General properties
        /// <summary>
        /// Index of the last clicked cell.
        /// </summary>
        protected int _clickedcellindex = -1;

        /// <summary>
        /// Image index that opened the first-level viewer; it is set in explodeFirstLevel and set
        /// back to -1 in btnClose_Click.
        /// </summary>
        int _explodedcellnum1 = -1;
        /// <summary>
        /// Cells that GetControl creates while only the first level is open (control numbers other
        /// than -1). DoneWithControl removes each cell again, and RefreshForm and
        /// FindControlPageNum walk this list to update or locate cells.
        /// </summary>
        List< LabImageCell > _explodedimagecells1 = new List< LabImageCell >();

        /// <summary>
        /// Image index that opened the second-level viewer; it is -1 when that level is closed.
        /// </summary>
        int _explodedcellnum2 = -1;
        /// <summary>
        /// Second-level counterpart of _explodedimagecells1; GetControl adds to it while
        /// _exploded2x is true.
        /// </summary>
        List< LabImageCell > _explodedimagecells2 = new List<LabImageCell>();

        /// <summary>
        /// Can user select multiple images?
        /// </summary>
        protected bool _allowmultiselect = true;

        /// <summary>
        /// Create the exploded view controls.
        /// </summary>
        protected bool _createexplodedviewers = true;

        /// <summary>
        /// Various view mode
        /// </summary>
        public enum TNView
        {
            /// <summary>
            /// One image per page, shown in a TN1PreviewPane; it is also the layout chosen by the
            /// "large" list entry.
            /// </summary>
            TNView1,
            /// <summary>
            /// Six images per page in a TN6PreviewPane; the exploded viewer lays these images out
            /// three per row.
            /// </summary>
            TNView6,
            /// <summary>
            /// Twenty images per page, and the default view set in EnteringForm; the exploded
            /// viewer lays these images out five per row.
            /// </summary>
            TNView20,
            TNView24,
            /// <summary>
            /// A single row of five thumbnails per page, shown in a TN20PreviewPane whose
            /// NumofCellsperPage is set to 5. The drop list never selects this view, and
            /// FillInExplodedThumbnails treats it as one image per row.
            /// </summary>
            TNViewRow,
            // the simple passports' image selection (169): the grid of thumbnails
            IMAGE_VIEW = TNView20,
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Builds the designer controls first, then the logger that the error paths below write to.
        /// </summary>
        public FormPreviewBase2(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _log = new Velneto.RetailPlatform.Logging.LoggingHelper("PreviewBase2");
        }

        /// <summary>
        /// Builds the controls only; no logger is created on this path.
        /// </summary>
        public FormPreviewBase2()
        {
            InitializeComponent();
        }
        #endregion

        #region Controller
        /// <summary>
        /// Views the base controller as IPreviewBase2. The `as` cast gives null when the controller
        /// does not implement that interface, and every member access through this property would
        /// then throw.
        /// </summary>
        private IPreviewBase2 MyController
        {
            get
            {
                return base.Controller as IPreviewBase2;
            }
        }
        #endregion

        #region Order summary entry
        /// <summary>
        /// One line of the order summary.
        /// </summary>
        public class OrderSummaryEntry
        {
            /// <summary>
            /// Shown in the quantity column only when it is greater than 0, so a zero quantity
            /// leaves the column blank.
            /// </summary>
            public int _qty;
            /// <summary>
            /// Formatted with PricingHelper.FormatAmount, and only when the controller's ShowPrices
            /// is true.
            /// </summary>
            public decimal _price;
            /// <summary>
            /// A fraction, not a percentage. When it is above zero, RefreshProductSummary replaces
            /// the quantity text with the rate times 100, truncated: 0.0825 becomes 8.
            /// </summary>
            public decimal _dRate;
            public string _displayName = "";
            public string _prodID = "";
            /// <summary>
            /// Chooses the row layout: true gives name, quantity and price columns; false gives a
            /// single wide name label.
            /// </summary>
            public bool _bShowPrice = true;

            /// <summary>
            /// Product line with a count and a price; _dRate stays 0, so no rate text is shown.
            /// </summary>
            public OrderSummaryEntry(string name, int count, decimal price)
            {
                _displayName = name;
                _qty = count;
                _price = price;
            }

            /// <summary>
            /// Same as the product line, but also keeps the product ID.
            /// </summary>
            public OrderSummaryEntry(string name, int count, decimal price, string prodID)
            {
                _displayName = name;
                _qty = count;
                _price = price;
                _prodID = prodID;
            }

            /// <summary>
            /// Rate line: _qty stays 0, so the quantity column shows only the formatted rate.
            /// </summary>
            public OrderSummaryEntry(string name, decimal rate, decimal price)
            {
                _displayName = name;
                _dRate = rate;
                _price = price;
            }

            /// <summary>
            /// Text-only line: with _bShowPrice false, the row gets one 295-pixel label and no
            /// quantity or price.
            /// </summary>
            public OrderSummaryEntry(string name)
            {
                _displayName = name;
                _bShowPrice = false;
            }
        }
        #endregion

        #region IPreviewBase interface
        /// <summary>
        /// Preview Base 2 controller interface
        /// </summary>
        public interface IPreviewBase2
        {
            /// <summary>
            /// Window retrieves this on every exit event, the activate event checks for same value first.
            /// </summary>
            bool IsOrderComplete { get; }

            #region Order summary info
            /// <summary>
            /// Update the preview screen.
            /// </summary>
            event ThumbnailFlushNeededHandler ThumbnailFlushNeeded;

            /// <summary>
            /// Should we show the order summary?
            /// </summary>
            bool ShowOrderSummary { get; }

            /// <summary>
            /// Summary of the order.
            /// </summary>
            List<OrderSummaryEntry> OrderSummary { get; }

            /// <summary>
            /// Should we show prices?
            /// </summary>
            bool ShowPrices { get; }

            /// <summary>
            /// setup pricing scroller depending on its location
            /// </summary>
            void SetupPricing(bool bNet2Retail);

            /// <summary>
            /// see if this is an Net2Retail kiosk
            /// </summary>
            bool IsNet2Retail { get; }

            #endregion

            #region Form opened/opening
            /// <summary>
            /// Perform operations on entering the form.
            /// </summary>
            void EnteringForm();

            #endregion

            #region Order Information
            /// <summary>
            /// Form title label.
            /// </summary>
            string FormTitle { get; }

            #endregion

            #region Viewing information
            /// <summary>
            /// How many images in this view.
            /// </summary>
            TNView View { get; set; }

            #endregion

            #region Images
            /// <summary>
            /// An image is selected
            /// </summary>
            /// <param name="index">The control that was selected.</param>
            /// <param name="shifted">True if the shift key is pressed.</param>
            /// <param name="controled">True if the control key was pressed.</param>
            void ImageSelected(int index, bool shifted, bool controled);

            /// <summary>
            /// Deselect all cells.
            /// </summary>
            void DeselectAll();
            #endregion

            #region Buttons
            /// <summary>
            /// Enable the save button?
            /// </summary>
            bool EnableSaveButton { get; }

            /// <summary>
            /// Show the cancel button?
            /// </summary>
            bool ShowCancelButton { get; }

            /// <summary>
            /// The graphic used for save button.
            /// </summary>
            string SaveButtonGraphic { get; }

            /// <summary>
            /// The graphic used for cancel order button.
            /// </summary>
            string CancelButtonGraphic { get; }

            /// <summary>
            /// The text used for the save button.
            /// </summary>
            string SaveButtonText { get; }

            /// <summary>
            /// The text displayed for the cancel order button.
            /// </summary>
            string CancelButtonText { get; }

            /// <summary>
            /// Save button clicked.
            /// </summary>
            void SaveClicked();

            /// <summary>
            /// Cancel button clicked.
            /// </summary>
            void CancelClicked();
            #endregion

            #region Image information
            /// <summary>
            /// Get the filename of selected image.
            /// </summary>
            /// <param name="index">Image to get the attribute from.</param>
            /// <returns>The attribute value.</returns>
            string GetFileName(int index);

            /// <summary>
            /// Get the product name of the selected image.
            /// </summary>
            /// <param name="index">Image to get the attribute from.</param>
            string GetProductName(int index);

            /// <summary>
            /// Get the product name of the selected image without the qty label.
            /// </summary>
            /// <param name="index">Image to get the attribute from.</param>
            string GetProductNameWithoutQty(int index);

            /// <summary>
            /// Used as the title of the second-level exploded viewer.
            /// </summary>
            string GetProductNameWithPageNum(int index);

            /// <summary>
            /// Get the red attribute of the image.
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>The attribute value.</returns>
            string GetR(int index);
            
            /// <summary>
            /// Get the green attribute of the image.
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>The attribute value.</returns>
            string GetG(int index);
            
            /// <summary>
            /// Get the blue attribute of the image.
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>The attribute value.</returns>
            string GetB(int index);
            
            /// <summary>
            /// Get the brightness attribute of the image. (density)
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>The attribute value.</returns>
            string GetBright(int index);
            
            /// <summary>
            /// Get the contrast attribute of the image.
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>The attribute value.</returns>
            string GetCon(int index);

            /// <summary>
            /// Is the image selected for order?
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>true if accepted, false if rejected.</returns>
            bool GetAccepted(int index);

            /// <summary>
            /// Can the image be selected.
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>true if selectable, false if not.</returns>
            bool GetSelectable(int index);

            /// <summary>
            /// Is the image selected for edit?
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>true if selected, false if not.</returns>
            bool GetSelected(int index);

            /// <summary>
            /// Get print full image state.
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>true if printing full, false if not.</returns>
            bool GetPrintFullImage(int index);

            /// <summary>
            /// Enable CMYD for this index
            /// </summary>
            bool EnableCMYDK(int index);

            /// <summary>
            /// Show the small red error icon?
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>Show the small red error icon.</returns>
            bool ShowErrorIcon(int index);


            /// <summary>
            /// Should the explosion button be displayed.
            /// </summary>
            /// <param name="index">Image index.</param>
            /// <returns>Should the explosion button be displayed.</returns>
            bool ShowExplosionButton(int index);

            #endregion

            #region New Image properties
            /// <summary>
            /// Gives each page pane its NumofVisibleCells. The form also calls it with 0 to get the
            /// page size for scroll restoring and for the flush loop after an implode.
            /// </summary>
            int NumImagesonThisPage(int pagenum);

            /// <summary>
            /// Number of images currently in IOrderController.
            /// </summary>
            int TotalNumImages { get; }

            /// <summary>
            /// Use the ROI?
            /// </summary>
            bool UseCropROI { get; }

            /// <summary>
            /// Applied to a cell in ImageReady after its picture arrives, and only when UseCropROI
            /// is true.
            /// </summary>
            DoubleRect GetCropROI(int index);

            /// <summary>
            /// obtain the renderable of the visible cell
            /// </summary>
            IRenderable GetIRenderable(int index);

            /// <summary>
            /// Returning false cancels the explosion: explodeFirstLevel then returns without
            /// changing its viewer state, although the selection has already been cleared and the
            /// title already set.
            /// </summary>
            bool ExplodeFirstLevel(int index);

            /// <summary>
            /// Same contract as ExplodeFirstLevel, checked by explodeSecondLevel before it touches
            /// its viewer.
            /// </summary>
            bool ExplodeSecondLevel(int index);

            /// <summary>
            /// Called by btnClose_Click before the first-level viewer starts its implode animation.
            /// </summary>
            void ImplodeFirstLevel();

            /// <summary>
            /// Called by btnClose_Click before the second-level viewer starts its implode
            /// animation.
            /// </summary>
            void ImplodeSecondLevel();

            int NumImagesPerRowControl { get; set; }

            #endregion
        }
        #endregion

        #region Entering Form
        /// <summary>
        /// Sets the view to TNView20 before calling the controller's EnteringForm, so the
        /// controller and the first RefreshForm both see the default layout. Each call adds one
        /// flush handler, which ExitingForm removes, so the two calls must stay paired. The
        /// exploded viewers are created only when both fields are still null, so re-entering the
        /// form reuses them.
        /// </summary>
        protected void EnteringForm()
        {
            // Set the view
            MyController.View = TNView.TNView20;

            // Let the conrtoller handle settings up view.
            MyController.EnteringForm();

            // Index 0 of this list is the small layout, which matches the TNView20 view set just
            // above.
            dlistView.ListItemDBKeys = new List<string>(new string[] {_LAYOUT_LIST_SMALL, _LAYOUT_LIST_MEDIUM, _LAYOUT_LIST_LARGE});
            // Keeps the drop list in step with the view forced above; UpdateViewSelector uses the
            // same index mapping.
            dlistView.SelectedIndex = 0;
            dlistView.Enabled = true;
            dlistView.TextColorKey = "Text.enabled";
            labelViewListTitle.TextColorKey = "Text.enabled";

            // Applies the new keys and selection to the drop list before the form's own refresh.
            dlistView.Update();

            // Set the order ID
            labelOrderNumber.DatabaseKey = MyController.FormTitle;

            // Refresh form
            RefreshForm();
            
            // Watch the event for thumbnail refreshing
            MyController.ThumbnailFlushNeeded += 
                new ThumbnailFlushNeededHandler(
                MyController_ThumbnailFlushNeeded);

            // Only do this once
            if (_createexplodedviewers && _explosiveControlViewer1 == null && _explosiveControlViewer2 == null)
            {
                // Create and setup the exploded viewer.
                SetupExplosiveViewer(
                    out this._explodedproductname1, 
                    out this._explodedsmoothscrollbox1, 
                    out this._explosiveControlViewer1);
                // The second viewer is built the same way and shares the scroll and close handlers
                // with the first. btnClose_Click therefore compares the button's Parent with each
                // viewer to tell them apart.
                SetupExplosiveViewer(
                    out this._explodedproductname2,
                    out this._explodedsmoothscrollbox2,
                    out this._explosiveControlViewer2);
            }

            // if there is not anything that needed for the next window,
            // given this opportunity to memory flush.
            ShutdownHelper.CleanupMemory();

            // Handle the rest on a virtual method
            ViewActivated();
        }
        #endregion

        #region Flushing thumbnails
        /// <summary>
        /// The handler subscribed to the controller's ThumbnailFlushNeeded; it re-renders the cell
        /// without resetting its image.
        /// </summary>
        protected void MyController_ThumbnailFlushNeeded(int cellnum)
        {
            MyController_ThumbnailFlushNeeded(cellnum, false);
        }

        /// <summary>
        /// FindControlPageNum gives the row, column and render slot for the image index, and the
        /// scroller that is on top redraws that slot. For example, in TNView20 with no viewer open,
        /// image 45 sits in the pane with PageIndex 2, so rownum is 2, colnum is 0 and rendernum is
        /// 45 % 20 = 5.
        /// </summary>
        protected void MyController_ThumbnailFlushNeeded(int cellnum, bool resetcell)
        {
            int rownum = 0;
            int colnum = 0;
            int rendernum = 0;
            LabImageCell cell = FindControlPageNum(cellnum, out rownum, out colnum, out rendernum);

            // The image is reset only when a loaded cell was found. btnClose_Click passes true so
            // that cells reload their pictures after an implode.
            if (null != cell && resetcell)
            {
                cell.ResetImaViewerImage();
            }

            // The second level is checked first because it sits on top of the first; while it is
            // open, both flags are true.
            if (_exploded2x)
            {
                _explodedsmoothscrollbox2.FlushRender(rownum, colnum, rendernum);
            }
            else if (_exploded)
            {
                _explodedsmoothscrollbox1.FlushRender(rownum, colnum, rendernum);
            }
            else
            {
                this.ssb_images.FlushRender(rownum, colnum, rendernum);
            }
        }
        #endregion

        #region Exiting Form
        /// <summary>
        /// Undoes EnteringForm. It clears the click index, tears down both exploded levels and
        /// every page pane through eraseTNs, and then detaches the flush handler. Removing a newly
        /// created delegate works because delegates compare equal by target and method.
        /// </summary>
        protected void ExitingForm()
        {
           // Get rid of the click index
            _clickedcellindex = -1;
 
           // Remove the thumbnails.
            eraseTNs();

            //Let go of the connection
            MyController.ThumbnailFlushNeeded -= new ThumbnailFlushNeededHandler(
                MyController_ThumbnailFlushNeeded);

            // no more preview
            ShutdownHelper.CleanupMemory();
        }

        /// <summary>
        /// Detaches this form's click and explode handlers from each loaded pane, lets the pane
        /// release its connections, disposes the pane when it is IDisposable, and then empties the
        /// list. An exception stops the loop and is logged, and in that case the list is not
        /// cleared.
        /// </summary>
        protected void ReleaseTNPages()
        {
            try
            {
                foreach (IPreviewPane pane in _TNPageList)
                {
                    pane.ThumbnailClicked -= new ThumbnailClickedHandler(imageCell_Click);
                    pane.ExplodedViewerClicked -= new ExplodedClickedHandler(explodeFirstLevel);
                    pane.ReleaseConnections();

                    IDisposable disposablepane = pane as IDisposable;
                    if (null != disposablepane)
                    {
                        disposablepane.Dispose();
                    }
                }
                this._TNPageList.Clear();
            }
            catch (Exception ex)
            {
                this._log.LogErr("ReleaseTNPages - exception during processing, message = " + ex);
            }
        }
        #endregion

        #region Refresh methods
        /// <summary>
        /// Main refresh handler
        /// </summary>
        protected virtual void RefreshForm()
        {
            // Set the cancel button state
            lblDeleteOrder.TextDatabaseKey = MyController.CancelButtonText;
            // The cancel label and button are shown or hidden together, following the controller.
            lblDeleteOrder.Visible = MyController.ShowCancelButton;
            btnDeleteOrder.Visible = MyController.ShowCancelButton;

            // The save label text is refreshed on every call, so a language change or a controller
            // change shows up at the next refresh.
            lblSaveOrder.TextDatabaseKey = MyController.SaveButtonText;

            // New graphical properties to control the buttons.
            btnSaveOrder.DatabaseKey = MyController.SaveButtonGraphic;
            // Button images come from controller keys, so the controller can change them between
            // refreshes.
            btnDeleteOrder.DatabaseKey = MyController.CancelButtonGraphic;

            // Don't allow the delete order button when an image is exploded.
            // Only when two buttons exists, is this possible.
            if (this._exploded)
            {
                // Both buttons are disabled at either exploded level, because _exploded stays true
                // while level two is open.
                this.btnDeleteOrder.Enabled = false;
                this.btnSaveOrder.Enabled = false;
            }
            else
            {
                this.btnDeleteOrder.Enabled = true;
                // Outside the exploded view, cancel is always enabled, while save depends on the
                // controller.
                this.btnSaveOrder.Enabled = MyController.EnableSaveButton;
            }

            // Create the initial exploded scrollers.
            if (_exploded)
            {
                if (_exploded2x)
                {
                    // The exploded scroller is filled only when there are images and its
                    // NumberOfRows reads -1; otherwise only the existing cells are updated further
                    // down.
                    if (MyController.TotalNumImages > 0 && this._explodedsmoothscrollbox2.NumberOfRows == -1)
                    {
                        FillInExplodedThumbnails(this._explodedsmoothscrollbox2);
                    }
                }
                else
                {
                    if (MyController.TotalNumImages > 0 && this._explodedsmoothscrollbox1.NumberOfRows == -1)
                    {
                        FillInExplodedThumbnails(this._explodedsmoothscrollbox1);
                    }
                }
            }
            else
            {
                // The main scroller gets one pseudo control per page, and the page count is
                // rounded up. For example, 45 images in TNView20 give 45 / 20 = 2 pages, plus 1
                // for the remaining 5, so 3 pages.
                if (MyController.TotalNumImages > 0 && ssb_images.NumberOfRows == -1)
                {
                    // Control number -1 builds a template pane that is not added to _TNPageList;
                    // it is handed to AddPsuedoControls and then disposed by DoneWithControl
                    // below.
                    Control control = GetControl(-1);
                    if (TNView.TNView20 == MyController.View)
                    {
                        int numpages = MyController.TotalNumImages / 20;
                        if (MyController.TotalNumImages % 20 > 0)
                        {
                            numpages++;
                        }
                        // The third argument is 1 here, against 5 or 3 in
                        // FillInExplodedThumbnails, which matches FindControlPageNum using the
                        // page index as the row and 0 as the column.
                        ssb_images.AddPsuedoControls(0, numpages, 1, control, this, this);
                    }
                    else if (TNView.TNView6 == MyController.View)
                    {
                        int numpages = MyController.TotalNumImages / 6;
                        if (MyController.TotalNumImages % 6 > 0)
                        {
                            numpages++;
                        }
                        ssb_images.AddPsuedoControls(0, numpages, 1, control, this, this);
                    }
                    else if (TNView.TNView1 == MyController.View)
                    {
                        // One page per image, so 7 images give 7 pages.
                        ssb_images.AddPsuedoControls(0, MyController.TotalNumImages, 1, control, this, this);
                    }
                    else if (TNView.TNViewRow == MyController.View)
                    {
                        // Rows of five, rounded up: 12 images give 12 / 5 = 2 pages, plus 1 for
                        // the remaining 2, so 3 pages.
                        int numpages = MyController.TotalNumImages / 5;
                        if (MyController.TotalNumImages % 5 > 0)
                        {
                            numpages++;
                        }
                        ssb_images.AddPsuedoControls(0, numpages, 1, control, this, this);
                    }

                    // Disposes the template. Its control number -1 is not in _TNPageList, so only
                    // its handlers and connections are released.
                    DoneWithControl(control, -1);
                }
            }

            // Update the image cells if in exploded view
            try
            {
                // Updates the cells of the exploded level on top, or else the visible cells of
                // each loaded page pane.
                if (this._exploded)
                {
                    if (_exploded2x)
                    {
                        foreach (LabImageCell imagecell in _explodedimagecells2)
                        {
                            RefreshCell(imagecell);
                        }
                    }
                    else
                    {
                        foreach (LabImageCell imagecell in _explodedimagecells1)
                        {
                            RefreshCell(imagecell);
                        }
                    }
                }
                else
                {
                    // Update the current visible control in this scrollbox
                    for (int currentcontrolindex = 0; currentcontrolindex < this._TNPageList.Count; currentcontrolindex++)
                    {
                        // Limited to NumofVisibleCells (from NumImagesonThisPage), so the unused
                        // slots of a partly filled last page are not refreshed.
                        for (int currentindex = 0; currentindex < this._TNPageList[currentcontrolindex].NumofVisibleCells; currentindex++)
                        {
                            LabImageCell imagecell = (LabImageCell)_TNPageList[currentcontrolindex].GetTN(currentindex);
                            RefreshCell(imagecell);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining cell updates and is logged; the rest of the
                // form state set above is kept.
                this._log.LogErr("Exception caught refreshing thumbnail " + ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// Copies one image's state from the controller into its cell, keyed by CellIndex. Indices
        /// at or past TotalNumImages are skipped, which covers the hidden filler cells of a partial
        /// exploded row.
        /// </summary>
        private void RefreshCell(LabImageCell cell)
        {

            if (cell.CellIndex >= MyController.TotalNumImages)
            {
                return;
            }

            cell.Accepted = MyController.GetAccepted(cell.CellIndex);
            cell.Selectable = MyController.GetSelectable(cell.CellIndex);
            cell.Selected = MyController.GetSelected(cell.CellIndex);
            cell.TextProduct = MyController.GetProductName(cell.CellIndex);
            cell.ShowErrorIcon = MyController.ShowErrorIcon(cell.CellIndex);
            cell.ShowExplodedViewerIcon = MyController.ShowExplosionButton(cell.CellIndex);

            // When full-image printing is on, the cell is given the product name without the
            // quantity label.
            if (MyController.GetPrintFullImage(cell.CellIndex))
            {
                cell.SetPrintFullImageOn(MyController.GetProductNameWithoutQty(cell.CellIndex));
            }
            else
            {
                cell.SetPrintFullImageOff();
            }

            // Reduces the file path to a bare name. For example, C:\img\IMG_0001.JPG becomes
            // IMG_0001. If there is no dot, Substring(0, -1) throws, and the catch keeps the part
            // after the last backslash. Names of two characters or fewer are left as they are.
            string name = MyController.GetFileName(cell.CellIndex);

            if (name.Length > 2)
            {
                try
                {
                    name = name.Substring(name.LastIndexOf('\\') + 1);
                    name = name.Substring(0, name.LastIndexOf('.'));
                }
                catch (Exception) {}
            }

            // The compact views shorten names longer than 15 characters to the first 6 characters,
            // "...", and the last 6. For example, Vacation_Beach_0042 (19 characters) becomes
            // Vacati...h_0042.
            if ((TNView.TNView20 == MyController.View || TNView.TNViewRow == MyController.View)
                && (name.Length > 15))
            {
                cell.TextIdentifier = name.Substring(0, 6) + "..." + name.Substring(name.Length - 6, 6);
            }
            else
            {
                cell.TextIdentifier = name;
            }

            // The colour labels can appear only in the larger views, and only when the controller
            // enables them for that image; the compact views always hide them.
            if (TNView.TNView20 != MyController.View && TNView.TNViewRow != MyController.View)
            {
                if (MyController.EnableCMYDK(cell.CellIndex))
                {
                    cell.IsCMYDVisible = true;

                    cell.LabelRed.Text =
                        MyController.GetR(cell.CellIndex);
                    cell.LabelGreen.Text =
                        MyController.GetG(cell.CellIndex);
                    cell.LabelBlue.Text =
                        MyController.GetB(cell.CellIndex);
                    cell.LabelDensity.Text =
                        MyController.GetBright(cell.CellIndex);
                    cell.LabelContrast.Text =
                        MyController.GetCon(cell.CellIndex);
                }
                else
                {
                    cell.IsCMYDVisible = false;
                }
            }
            else
            {
                cell.IsCMYDVisible = false;
            }

        }
        #endregion

        #region Explode Logic
        /// <summary>
        /// Adds pseudo rows to an exploded scroller, one control per image, with the row count
        /// rounded up. For example, 23 images in TNView20 give 23 / 5 = 4 rows, plus 1 for the
        /// remaining 3, so 5 rows. TNView6 uses rows of three, and any other view uses one image
        /// per row.
        /// </summary>
        private void FillInExplodedThumbnails(ISmoothScrollBox scroller)
        {
            if (TNView.TNView20 == MyController.View)
            {
                // 5 vs 20
                int numpages = MyController.TotalNumImages / 5;
                if (MyController.TotalNumImages % 5 > 0)
                {
                    numpages++;
                }
                scroller.AddPsuedoControls(0, numpages, 5, GetControl(-1), this, this);
            }
            else if (TNView.TNView6 == MyController.View)
            {
                // 3 vs 6
                int numpages = MyController.TotalNumImages / 3;
                if (MyController.TotalNumImages % 3 > 0)
                {
                    numpages++;
                }
                scroller.AddPsuedoControls(0, numpages, 3, GetControl(-1), this, this);
            }
            else
            {
                // 1 vs 1
                scroller.AddPsuedoControls(0, MyController.TotalNumImages, 1, GetControl(-1), this, this);
            }
        }

        /// <summary>
        /// Builds one hidden exploded viewer: a scroller, a title label, a close label, an implode
        /// button and a background panel, placed by offsets inside the viewer. The final location
        /// (10,122) and size 647x622 equal those of ssb_images, so the opened viewer covers the
        /// main thumbnail scroller exactly.
        /// </summary>
        private void SetupExplosiveViewer(out TransparentLabel prodname, out ISmoothScrollBox scroller, out ExplosiveControlViewer viewer)
        {
            TransparentLabel temp_exploded_label_product_name = new TransparentLabel();
            SmoothScrollBox temp_exploded_SSB_windowcontent = new SmoothScrollBox();
            TransparentLabel temp_exploded_label_close = new TransparentLabel();
            BorderPanel temp_exploded_panel_background = new BorderPanel();
            ImageButton temp_exploded_button_implode = new ImageButton();

            // 
            // exploded_label_product_name
            // 
            temp_exploded_label_product_name.Size = new System.Drawing.Size(375, 24);
            
            // 
            // exploded_SSB_windowcontent
            // 
            temp_exploded_SSB_windowcontent.Size = new System.Drawing.Size(637, 582);
            
            // 
            // label_exploded_close
            // 
            temp_exploded_label_close.Size = new System.Drawing.Size(210, 24);
            
            // 
            // exploded_panel_background
            // 
            temp_exploded_panel_background.Size = new System.Drawing.Size(647, 622);

            // The implode button is placed at x 613, so with its width of 31 it ends at 644,
            // inside the 647-wide panel.
            temp_exploded_button_implode.Size = new System.Drawing.Size(31, 31);

            // Save these controls
            prodname = temp_exploded_label_product_name;
            // Only the title label and the scroller are returned besides the viewer; the other
            // parts are reached only through the viewer's control list.
            scroller = temp_exploded_SSB_windowcontent;

            // 
            // label_exploded_close
            // 
            temp_exploded_label_close.FontCategory = TextCategory.Header;
            temp_exploded_label_product_name.FontCategory = TextCategory.Header;
            temp_exploded_label_close.TextAlign = ContentAlignment.MiddleRight;
            temp_exploded_label_close.DatabaseKey = "ALARMTEXT.RESPONSE.Close";
            temp_exploded_button_implode.DatabaseKey = "FormPreview.ImplodeButton";

            // 
            // exploded_panel_background
            // 
            temp_exploded_panel_background.DatabaseKey = "FormOrderEntry.orderSummaryScrollbox";
            
            // 
            // exploded_SSB_windowcontent
            // 
            temp_exploded_SSB_windowcontent.ImageKeyBackground = "FormPreview.PreviewBaseScroller";
            temp_exploded_SSB_windowcontent.ImageKeyDownButton = "CommonForm.btnScrollDown";
            temp_exploded_SSB_windowcontent.ImageKeyUpButton = "CommonForm.btnScrollUp";
            temp_exploded_SSB_windowcontent.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            temp_exploded_SSB_windowcontent.BorderBetweenRows = 2;
            temp_exploded_SSB_windowcontent.BorderBetweenControls = 2;
            temp_exploded_SSB_windowcontent.BorderAroundScrollList = 2;
            // A scroll in either exploded scroller runs the same handler as the main one, which
            // calls RefreshForm so newly visible cells get their current state.
            temp_exploded_SSB_windowcontent.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(ssb_images_ScrollEvent);

            // The implode button of each viewer goes to btnClose_Click, which finds the viewer
            // from the button's Parent.
            temp_exploded_button_implode.Click += new EventHandler(btnClose_Click);

            // 
            // explosiveControlViewer1
            // 
            List<ExplosiveControls> list = new List<ExplosiveControls>();
            // Each entry pairs a control with its offset inside the viewer; the scroller starts 39
            // pixels down, below the title row at y 12.
            list.Add(new ExplosiveControls((Control)temp_exploded_SSB_windowcontent, new Point(5, 39)));
            list.Add(new ExplosiveControls((Control)temp_exploded_label_product_name, new Point(10, 12)));
            list.Add(new ExplosiveControls((Control)temp_exploded_button_implode, new Point(613, 5)));
            list.Add(new ExplosiveControls((Control)temp_exploded_label_close, new Point(392, 12)));
            list.Add(new ExplosiveControls((Control)temp_exploded_panel_background, new Point(0, 0)));
            viewer = new ExplosiveControlViewer();
            viewer.ControlList = list;
            // The target rectangle for the explode animation; it matches the ssb_images bounds set
            // in InitializeComponent.
            viewer.FinalLocation = new Point(10, 122);
            viewer.FinalSize = new Size(647, 622);
            viewer.Speed = 10;
            // Only a first value: each explode overwrites it with the mouse position, so the
            // animation starts where the user touched.
            viewer.StartingLocation = new Point(200, 300);
            viewer.Steps = 10;
            // Kept hidden until StartExploding; eraseTNs hides it again when the form is left.
            viewer.Visible = false;
            this.Controls.Add(viewer);
            // Raised above the designer controls now; each explode also moves it to child index 0
            // before it animates.
            viewer.BringToFront();
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Find the rownum and colnum from the specified cell number
        /// </summary>
        /// <param name="index">The cell number on this form.</param>
        /// <param name="rownum">The row index.</param>
        /// <param name="colnum">The column index.</param>
        /// <param name="rendernum">The image index.</param>
        /// <returns>The LabImageCell specified.</returns>
        protected LabImageCell FindControlPageNum(int index, out int rownum, out int colnum, out int rendernum)
        {
            // All outputs start at 0 and stay 0 when no match is found.
            rownum = 0;
            colnum = 0;
            rendernum = 0;
            LabImageCell retcell = null;

            // In exploded view, the last cell in the active level's list with a matching CellIndex
            // is returned. The row and column are computed from the index even when no cell
            // matches, and rendernum stays 0. For example, in TNView20 index 12 gives row 12 / 5 =
            // 2 and column 12 % 5 = 2; in TNView6 index 7 gives row 2 and column 1.
            if (this._exploded)
            {
                if (this._exploded2x)
                {
                    foreach (LabImageCell cell in _explodedimagecells2)
                    {
                        if (cell.CellIndex == index)
                        {
                            retcell = cell;
                        }
                    }

                }
                else
                {
                    foreach (LabImageCell cell in _explodedimagecells1)
                    {
                        if (cell.CellIndex == index)
                        {
                            retcell = cell;
                        }
                    }
                }

                if (TNView.TNView20 == MyController.View)
                {
                    rownum = index / 5;
                    colnum = index % 5;
                }
                else if (TNView.TNView6 == MyController.View)
                {
                    rownum = index / 3;
                    colnum = index % 3;
                }
                else
                {
                    rownum = index;
                    colnum = 0;
                }
                return retcell;
            }

            // In the main view, the loaded panes are scanned slot by slot. The row is the pane's
            // PageIndex, and the render slot is the index modulo the page size: in TNView6, image
            // 14 on page 2 gives rendernum 14 % 6 = 2. Column stays 0.
            bool found = false;
            foreach (IPreviewPane pane in _TNPageList)
            {
                for (int i = 0; i < pane.NumofCellsperPage; i++)
                {
                    if (pane.GetTN(i).CellIndex == index)
                    {
                        //Found it!
                        rownum = pane.PageIndex;
                        rendernum = index % pane.NumofCellsperPage;
                        retcell = (LabImageCell)pane.GetTN(i);
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
            return retcell;
        }

        /// <summary>
        /// Deselect all imagecells.
        /// </summary>
        protected void DeselectAllImageCells()
        {
            // Resetting the click index also means dlistView_OnItemSelected computes page 0 and
            // does not scroll.
            _clickedcellindex = -1;

            MyController.DeselectAll();
        }
        /// <summary>
        /// Refresh order summary
        /// </summary>
        protected void RefreshProductSummary()
        {
            // Called from a non-UI thread, the method re-enters itself on the UI thread through
            // Invoke and returns, so everything below runs on the UI thread only.
            if (this.InvokeRequired)
            {
                _log.LogInfo("UI thread called, invoke required.");
                this.Invoke(new RefreshProdSumHandler(RefreshProductSummary));
                return;
            }

            // When the controller hides the summary, both the list and its header are hidden, and
            // the rows are left as they were.
            if (MyController.ShowOrderSummary)
            {
                OrderedProductList_SmoothScrollBox.Visible = true;
                lblProducts.Visible = true;

                // The list is rebuilt from scratch on each call, so rows appear in the order of
                // the controller's OrderSummary.
                OrderedProductList_SmoothScrollBox.RemoveAllRows();
                try
                {
                    int index = 0;

                    List<OrderSummaryEntry> list = MyController.OrderSummary;
                    foreach (OrderSummaryEntry os in list)
                    {
                        ArrayList controls = new ArrayList();

                        // English or Metric
                        String sDisplayName = os._displayName;
                        // Names are used as they are on a Net2Retail kiosk; otherwise they are
                        // mapped through GetMetricOrEnglishKey.
                        if (!MyController.IsNet2Retail)
                        {
                            sDisplayName = MediaSupport.Instance.GetMetricOrEnglishKey(os._displayName);
                        }

                        // Qty, or the tax rate for a tax line
                        string sQty = "";
                        // A zero or negative quantity leaves the quantity column blank.
                        if (os._qty > 0)
                        {
                            sQty = os._qty.ToString();
                        }
                        if (os._dRate > decimal.Zero)
                        {
                            // The rate text comes from a localized format string that receives the
                            // whole percentage: 0.0825 × 100 = 8.25, cast to int gives 8.
                            string sRateFormat = MediaSupport.Instance.GetTextString("FormPreviewBase2.TaxRate");
                            int ratePercent = (int)(os._dRate * 100);
                            sQty = string.Format(sRateFormat, ratePercent);
                        }

                        // Price text
                        string sPrice = "";
                        // Without ShowPrices, the price column is created but stays empty.
                        if (MyController.ShowPrices)
                        {
                            sPrice = PricingHelper.FormatAmount(os._price);
                        }

                        // The three columns are 185 + 40 + 70 = 295 pixels wide, the same as the
                        // single label of a text-only row, so both kinds of row have equal width.
                        if (os._bShowPrice)
                        {
                            // Product Name
                            TransparentLabel prodname = new TransparentLabel();
                            prodname.AutoEllipsis = true;
                            prodname.Size = new Size(185, 18);
                            prodname.FontCategory = TextCategory.Item;
                            prodname.TextAlign = ContentAlignment.MiddleLeft;
                            prodname.TextMargin = 5;
                            prodname.TextTrimming = StringTrimming.EllipsisCharacter;
                            prodname.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                            prodname.DatabaseKey = sDisplayName;
                            controls.Add(prodname);

                            // Qty
                            TransparentLabel labelqty = new TransparentLabel();
                            labelqty.Size = new Size(40, 18);
                            labelqty.FontCategory = TextCategory.Item;
                            labelqty.TextAlign = ContentAlignment.MiddleLeft;
                            labelqty.TextMargin = 5;
                            labelqty.Text = sQty;
                            controls.Add(labelqty);

                            // Price
                            TransparentLabel price = new TransparentLabel();
                            price.Size = new Size(70, 18);
                            price.FontCategory = TextCategory.Item;
                            price.TextMargin = 5;
                            price.TextAlign = ContentAlignment.MiddleRight;
                            price.Text = sPrice;
                            controls.Add(price);

                            // The post-increment gives each row the next position, whichever
                            // layout it uses.
                            OrderedProductList_SmoothScrollBox.AddControls(controls, index++);
                        }
                        else
                        {
                            // A text-only row: one 295-pixel label and no quantity or price.
                            TransparentLabel prodname = new TransparentLabel();
                            prodname.AutoEllipsis = true;
                            prodname.Size = new Size(295, 18);
                            prodname.FontCategory = TextCategory.Item;
                            prodname.TextAlign = ContentAlignment.MiddleLeft;
                            prodname.TextMargin = 5;
                            prodname.TextTrimming = StringTrimming.EllipsisCharacter;
                            prodname.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                            prodname.DatabaseKey = sDisplayName;
                            controls.Add(prodname);

                            OrderedProductList_SmoothScrollBox.AddControls(controls, index++);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // An exception stops further rows from being added; rows added before it stay
                    // in the list.
                    _log.LogErr("Exception caught trying to fill product list. " + ex.Message + ex.StackTrace);
                }
            }
            else
            {
                OrderedProductList_SmoothScrollBox.Visible = false;
                lblProducts.Visible = false;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Memory is cleaned before the controller is told, because the controller may move on to
        /// another window.
        /// </summary>
        protected virtual void btnDeleteOrder_Click(object sender, EventArgs e)
        {
            // before going to the next window, clean it up first.
            ShutdownHelper.CleanupMemory();

            // Let the controller know btnCancel was clicked.
            MyController.CancelClicked();
        }

        /// <summary>
        /// Same order as cancel: clean memory first, then tell the controller.
        /// </summary>
        protected virtual void btnSaveOrder_Click(object sender, EventArgs e)
        {
            // before going to the next window, clean it up first.
            ShutdownHelper.CleanupMemory();

            // Let the controller know save was clicked.
            MyController.SaveClicked();
        }

        /// <summary>
        /// The modifier flags are compared by equality, so only Ctrl alone or Shift alone counts,
        /// and Ctrl+Shift sets neither. With _allowmultiselect off, both flags stay false. The
        /// click index is stored for scroll restoring, and the whole form is refreshed so selection
        /// marks update.
        /// </summary>
        protected virtual void imageCell_Click(int cellnum, int pagenum)
        {
            Keys modifiers = Control.ModifierKeys;
            bool ctrldown = false;
            bool shiftdown = false;

            if (_allowmultiselect)
            {
                // Find if either modifier key is down.
                if (modifiers == Keys.Control)
                {
                    ctrldown = true;
                }
                if (modifiers == Keys.Shift)
                {
                    shiftdown = true;
                }
            }

            try
            {
                // get the index of the image cell
                _clickedcellindex = cellnum;

                MyController.ImageSelected(cellnum, shiftdown, ctrldown);

                RefreshForm();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception caught trying to select image. " +
                    ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Exploded cells hold their own image index, so the click is forwarded as that index with
        /// page 0.
        /// </summary>
        private void explodedImageCell_Click(object sender, EventArgs e)
        {
            LabImageCell imagecell = sender as LabImageCell;
            if(null == imagecell)
            {
                return;
            }
            imageCell_Click(imagecell.CellIndex, 0);
        }

        /// <summary>
        /// Opens level two from a first-level cell. The selection is cleared and the title is set
        /// before the controller is asked, so a refusal leaves both of those changes in place.
        /// After approval, the old cells are dropped, the flags are set, the scroller is refilled,
        /// and the viewer animates from the mouse position.
        /// </summary>
        private void explodeSecondLevel(object sender, EventArgs e)
        {
            if (null == _explodedsmoothscrollbox2)
            {
                return;
            }

            LabImageCell imagecell = sender as LabImageCell;
            if (null == imagecell)
            {
                return;
            }

            // Deselect all while transitioning
            DeselectAllImageCells();

            // The title includes a page number, unlike the first level, which uses the name
            // without the quantity.
            this._explodedproductname2.DatabaseKey = MyController.GetProductNameWithPageNum(imagecell.CellIndex);

            if (!MyController.ExplodeSecondLevel(imagecell.CellIndex))
            {
                return;
            }

            this._explodedimagecells2.Clear();

            this._explodedsmoothscrollbox2.RemoveAllRows(true);

            // Must be set before FillInExplodedThumbnails, because GetControl reads this flag to
            // decide which cell list stores the new cells.
            this._exploded2x = true;
            this._explodedcellnum2 = imagecell.CellIndex;

            FillInExplodedThumbnails(_explodedsmoothscrollbox2);

            _explosiveControlViewer2.StartingLocation = PointToClient(MousePosition);
            Controls.SetChildIndex(_explosiveControlViewer2, 0);
            _explosiveControlViewer2.StartExploding();

            RefreshForm();
        }

        /// <summary>
        /// Opens level one from a page pane's explosion button, passing the image index. It follows
        /// the same order as level two: clear the selection, set the title, ask the controller,
        /// then reset, fill and animate.
        /// </summary>
        private void explodeFirstLevel(int cellnum)
        {
            if (null == _explodedsmoothscrollbox1)
            {
                return;
            }

            // Deselect all while transitioning
            DeselectAllImageCells();

            this._explodedproductname1.DatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey( MyController.GetProductNameWithoutQty(cellnum));
            if (!MyController.ExplodeFirstLevel(cellnum))
            {
                return;
            }

            this._explodedimagecells1.Clear();

            this._explodedsmoothscrollbox1.RemoveAllRows(true);

            // Set before filling, so GetControl builds single LabImageCells rather than page
            // panes.
            this._exploded = true;
            this._explodedcellnum1 = cellnum;

            FillInExplodedThumbnails(_explodedsmoothscrollbox1);

            _explosiveControlViewer1.StartingLocation = PointToClient(MousePosition);
            Controls.SetChildIndex(_explosiveControlViewer1, 0);
            _explosiveControlViewer1.StartExploding();

            RefreshForm();
        }

        /// <summary>
        /// Closes whichever level the pressed button belongs to. Level two is closed first. Level
        /// one closes only when level two is not open, so the levels close in reverse order.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // If there is a cell already seleced it starts parent animation (not
            // waiting for this form to animate)
            DeselectAllImageCells();

            ImageButton button = sender as ImageButton;
            if (null == button)
            {
                return;
            }

            // Pending renders are cancelled and cell handlers detached before the controller
            // implodes, so no render or touch reaches cells that are about to go.
            if (_exploded2x && button.Parent == _explosiveControlViewer2)
            {
                // Cancel all renders
                _explodedsmoothscrollbox2.CancelAllRenderRequests();

                // Remove all script connections
                foreach (LabImageCell cell in _explodedimagecells2)
                {
                    cell.ImageCellTouched -= new EventHandler(explodedImageCell_Click);
                    cell.ExplodedViewerTouched -= new EventHandler(explodeSecondLevel);
                }

                MyController.ImplodeSecondLevel();
                _explosiveControlViewer2.StartImploding();
                // _exploded stays true here, so the first-level viewer below becomes the active
                // one again.
                _exploded2x = false;
                _explodedcellnum2 = -1;
            }
            else if (!_exploded2x && _exploded && button.Parent == _explosiveControlViewer1)
            {
                // Cancel all renders
                _explodedsmoothscrollbox1.CancelAllRenderRequests();

                // Remove all script connections
                foreach (LabImageCell cell in _explodedimagecells1)
                {
                    cell.ImageCellTouched -= new EventHandler(explodedImageCell_Click);
                    cell.ExplodedViewerTouched -= new EventHandler(explodeSecondLevel);
                }

                MyController.ImplodeFirstLevel();
                _explosiveControlViewer1.StartImploding();
                _exploded = false;
                _explodedcellnum1 = -1;
            }
            else
            {
                _log.LogErr("Close button called that does not belong to the correct window.");
            }

            // release all threads in the preview scroller
            for (int i = 0; i < MyController.NumImagesonThisPage(0); i++)
            {
                // The flush runs with the flags as they are after the close, so it targets the
                // scroller now on top. For example, in TNView20 with 20 images on page 0, images 0
                // to 19 are reset and redrawn.
                MyController_ThumbnailFlushNeeded(i, true);
            }
            
            // Refreshes the button states, which are enabled again once both levels are closed.
            RefreshForm();
        }

        /// <summary>
        /// Image control view event
        /// </summary>
        private void dlistView_OnItemSelected(object list, DropListArgs args)
        {
            // Any key other than large or medium falls back to TNView20, so TNViewRow can never be
            // chosen here.
            TNView newview = TNView.TNView20;
            if (_LAYOUT_LIST_LARGE == args.SelectedDBKey)
            {
                newview = TNView.TNView1;
            }
            else if (_LAYOUT_LIST_MEDIUM == args.SelectedDBKey)
            {
                newview = TNView.TNView6;
            }

            // Choosing the current view returns at once, with no refresh and no scroll change.
            if (MyController.View != newview)
            {
                // Before the view changes, handlers are detached and every scroller is emptied, so
                // RefreshForm rebuilds with the new layout. The exploded flags are kept, so an
                // open viewer is refilled rather than closed.
                foreach (LabImageCell cell in _explodedimagecells1)
                {
                    cell.ImageCellTouched -= new EventHandler(explodedImageCell_Click);
                    cell.ExplodedViewerTouched -= new EventHandler(explodeSecondLevel);
                }
                foreach (LabImageCell cell in _explodedimagecells2)
                {
                    cell.ImageCellTouched -= new EventHandler(explodedImageCell_Click);
                    cell.ExplodedViewerTouched -= new EventHandler(explodeSecondLevel);
                }
                if (null != _explodedsmoothscrollbox2)
                {
                    _explodedsmoothscrollbox2.RemoveAllRows(true);
                }
                if (null != _explodedsmoothscrollbox1)
                {
                    _explodedsmoothscrollbox1.RemoveAllRows(true);
                }

                ssb_images.RemoveAllRows(true);
                this.ReleaseTNPages();
                // The view changes only after the old controls are released, so DoneWithControl
                // and ReleaseTNPages still deal with the old panes.
                MyController.View = newview;
            }
            else
            {
                return;
            }

            RefreshForm();

            // maintain the scroll page
            int pagenum;

            try
            {
                // get the page of the control's visible cell
                pagenum = 0;
                // Scrolls back to the row or page of the last clicked image. With no click (-1),
                // integer division truncates toward zero and gives 0, so nothing scrolls.
                if (_exploded)
                {
                    if (TNView.TNView20 == MyController.View)
                    {
                        // 5 vs 20
                        pagenum = _clickedcellindex / 5;
                    }
                    else if (TNView.TNView6 == MyController.View)
                    {
                        // 3 vs 6
                        pagenum = _clickedcellindex / 3;
                    }
                    else
                    {
                        // 1 vs 1
                        pagenum = _clickedcellindex;
                    }

                    // refresh is centered to this control number
                    if (pagenum > 0)
                    {
                        // The scroller of the level on top is the one moved.
                        if (_exploded2x)
                        {
                            _explodedsmoothscrollbox2.ScrollUntilRowAtTop(pagenum);
                        }
                        else
                        {
                            _explodedsmoothscrollbox1.ScrollUntilRowAtTop(pagenum);
                        }
                    }
                }
                else
                {
                    // The page size comes from page 0: image 45 in TNView6 gives page 45 / 6 = 7.
                    // If that page size is 0, the division throws and the empty catch below
                    // swallows it.
                    pagenum = _clickedcellindex / MyController.NumImagesonThisPage(0);
                    if (pagenum > 0)
                    {
                        ssb_images.ScrollUntilRowAtTop(pagenum);
                    }
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region Update View
        /// <summary>
        /// The reverse of the drop-list mapping: TNView20 gives index 0, TNView6 gives 1, and any
        /// other view, TNViewRow included, gives 2.
        /// </summary>
        protected void UpdateViewSelector()
        {
            // Render number
            if (MyController.View == TNView.TNView20)
            {
                dlistView.SelectedIndex = 0;
            }
            else if (MyController.View == TNView.TNView6)
            {
                dlistView.SelectedIndex = 1;
            }
            else
            {
                dlistView.SelectedIndex = 2;
            }

        }
        #endregion

        #region Clean up
        /// <summary>
        /// Tears down both exploded levels and the main scroller when the form is left. The viewers
        /// themselves are only hidden, so EnteringForm reuses them instead of creating new ones.
        /// </summary>
        protected void eraseTNs()
        {
            foreach (LabImageCell cell in _explodedimagecells1)
            {
                cell.ImageCellTouched -= new EventHandler(explodedImageCell_Click);
                cell.ExplodedViewerTouched -= new EventHandler(explodeSecondLevel);
            }
            this._exploded = false;

            if (null != _explodedsmoothscrollbox1)
            {
                _explodedsmoothscrollbox1.RemoveAllRows(true);
            }
            if (null != _explosiveControlViewer1)
            {
                _explosiveControlViewer1.Visible = false;
            }

            _explodedimagecells1 = new List<LabImageCell>();

            foreach (LabImageCell cell in _explodedimagecells2)
            {
                cell.ImageCellTouched -= new EventHandler(explodedImageCell_Click);
                cell.ExplodedViewerTouched -= new EventHandler(explodeSecondLevel);
            }
            this._exploded2x = false;

            if (null != _explodedsmoothscrollbox2)
            {
                _explodedsmoothscrollbox2.RemoveAllRows(true);
            }
            if (null != _explosiveControlViewer2)
            {
                _explosiveControlViewer2.Visible = false;
            }


            _explodedimagecells2 = new List<LabImageCell>();


            ssb_images.RemoveAllRows(true);

            ReleaseTNPages();
        }
        #endregion

        #region IFlushNotification methods
        /// <summary>
        /// Runs for the main scroller and both exploded scrollers, so each scroll re-reads
        /// controller state for the cells now visible.
        /// </summary>
        private void ssb_images_ScrollEvent(int rownum)
        {
            RefreshForm();
        }
        #endregion

        #region IProvideScrollingControls methods
        /// <summary>
        /// The scroller hands back a control it no longer shows. In exploded view, the cell is
        /// unhooked, removed from the active level's list and disposed. Otherwise the page pane is
        /// unhooked, released, dropped from _TNPageList and disposed. A control of the other kind
        /// returns without being disposed.
        /// </summary>
        public void DoneWithControl(System.Windows.Forms.Control control, int controlnum)
        {
            if (_exploded)
            {
                LabImageCell imagecell = control as LabImageCell;
                if (null == imagecell)
                {
                    return;
                }
                imagecell.ImageCellTouched -= new EventHandler(explodedImageCell_Click);
                imagecell.ExplodedViewerTouched -= new EventHandler(explodeSecondLevel);
                if (this._exploded2x)
                {
                    this._explodedimagecells2.Remove(imagecell);
                }
                else
                {
                    this._explodedimagecells1.Remove(imagecell);
                }
                imagecell.Dispose();
            }
            else
            {
                IPreviewPane pane = control as IPreviewPane;
                if (null == pane)
                {
                    return;
                }
                pane.ThumbnailClicked -= new ThumbnailClickedHandler(imageCell_Click);
                pane.ExplodedViewerClicked -= new ExplodedClickedHandler(explodeFirstLevel);
                pane.ReleaseConnections();

                // remove it from the list to avoid further references
                int index = this._TNPageList.IndexOf(pane);
                // A template pane (control number -1) was never added to the list, so it is only
                // disposed.
                if (index >= 0)
                {
                    this._TNPageList.Remove(control as IPreviewPane);
                }

                control.Dispose();
            }
        }

        /// <summary>
        /// return the control at the specified index
        /// </summary>
        public System.Windows.Forms.Control GetControl(int controlnum)
        {
            // In exploded view, one LabImageCell is built per image and sized for the layout. Five
            // 116-pixel cells (580), three 193-pixel cells (579) or one 585-pixel cell all fit the
            // 637-pixel-wide exploded scroller.
            if (_exploded)
            {
                LabImageCell imagecell = new LabImageCell();
                imagecell.IsProductVisible = false;
                if (TNView.TNView20 == MyController.View)
                {
                    // 5 vs 20
                    imagecell.Size = new Size(116, 140);
                    imagecell.SetImaViewerRegion(new Point(5, 26), new Size(106, 110));
                }
                else if (TNView.TNView6 == MyController.View)
                {
                    // 3 vs 6
                    imagecell.IsProductVisible = false;

                    // Start CMYDK on the left and move them out.
                    imagecell.LabelRed.Location = new Point(1, 151);
                    imagecell.LabelRed.Size = new Size(23, 12);
                    imagecell.LabelRed.Font = new Font("Arial", 8, FontStyle.Bold);

                    imagecell.LabelGreen.Location = new Point(1, 163);
                    imagecell.LabelGreen.Size = new Size(23, 12);
                    imagecell.LabelGreen.Font = new Font("Arial", 8, FontStyle.Bold);

                    imagecell.LabelBlue.Location = new Point(1, 175);
                    imagecell.LabelBlue.Size = new Size(23, 12);
                    imagecell.LabelBlue.Font = new Font("Arial", 8, FontStyle.Bold);

                    imagecell.LabelDensity.Location = new Point(1, 187);
                    imagecell.LabelDensity.Size = new Size(23, 12);
                    imagecell.LabelDensity.Font = new Font("Arial", 8, FontStyle.Bold);

                    imagecell.LabelContrast.Location = new Point(1, 199);
                    imagecell.LabelContrast.Size = new Size(23, 12);
                    imagecell.LabelContrast.Font = new Font("Arial", 8, FontStyle.Bold);

                    // The five colour labels are stacked 12 pixels apart (y 151 to 199) in a
                    // 23-pixel column, left of the image region, which starts at x 26.
                    imagecell.Size = new Size(193, 215);
                    imagecell.SetImaViewerRegion(new Point(26, 26), new Size(160, 184));
                }
                else
                {
                    // 1 vs 1

                    imagecell.LabelRed.Location = new Point(1, 477);
                    imagecell.LabelRed.Size = new Size(31, 19);
                    imagecell.LabelRed.Font = new Font("Arial", 11.1f, FontStyle.Bold);

                    imagecell.LabelGreen.Location = new Point(1, 496);
                    imagecell.LabelGreen.Size = new Size(31, 19);
                    imagecell.LabelGreen.Font = new Font("Arial", 11.1f, FontStyle.Bold);

                    imagecell.LabelBlue.Location = new Point(1, 515);
                    imagecell.LabelBlue.Size = new Size(31, 19);
                    imagecell.LabelBlue.Font = new Font("Arial", 11.1f, FontStyle.Bold);

                    imagecell.LabelDensity.Location = new Point(1, 534);
                    imagecell.LabelDensity.Size = new Size(31, 19);
                    imagecell.LabelDensity.Font = new Font("Arial", 11.1f, FontStyle.Bold);

                    imagecell.LabelContrast.Location = new Point(1, 553);
                    imagecell.LabelContrast.Size = new Size(31, 19);
                    imagecell.LabelContrast.Font = new Font("Arial", 11.1f, FontStyle.Bold);

                    // In the one-per-row layout, the labels are 19 pixels high and stacked 19
                    // apart (y 477 to 553), left of a 545x514 image region that starts at x 36.
                    imagecell.Size = new Size(585, 574);
                    imagecell.SetImaViewerRegion(new Point(36, 30), new Size(545, 514));
                }
                // In exploded view each control is a single image, so the control number is the
                // image index that RefreshCell and ImageRenderable use.
                imagecell.CellIndex = controlnum;

                // The crop box is shown only when the controller uses a crop ROI; the ROI itself
                // is applied in ImageReady.
                imagecell.IsCropVisible = MyController.UseCropROI;

                // The background depends only on selection: selected cells get the highlighted key
                // whether they are accepted or rejected.
                imagecell.SelectedAndAcceptedBackgroundDatabaseKey =
                    "FormPreview.ExplodedCell-Hilited";
                imagecell.SelectedAndRejectedBackgroundDatabaseKey =
                    "FormPreview.ExplodedCell-Hilited";
                imagecell.DeselectedAndAcceptedBackgroundDatabaseKey =
                    "FormPreview.ExplodedCell";
                imagecell.DeselectedAndRejectedBackgroundDatabaseKey =
                    "FormPreview.ExplodedCell";
                imagecell.controlProductLabel.TextFontCategory = TextCategory.ItemNumber;

                // Hook it up to the local handlers
                imagecell.ImageCellTouched += new EventHandler(explodedImageCell_Click);
                imagecell.ExplodedViewerTouched += new EventHandler(explodeSecondLevel);

                // Cells past the last image are hidden. For example, 23 images in rows of five
                // give 25 slots, so cells 23 and 24 are hidden.
                if (controlnum >= MyController.TotalNumImages)
                {
                    imagecell.Visible = false;
                }
                else
                {
                    imagecell.Visible = true;
                }

                // Save the controls for updates.
                if (controlnum != -1)
                {
                    // Only real cells are tracked; the -1 template is never refreshed or searched.
                    if (_exploded2x)
                    {
                        this._explodedimagecells2.Add(imagecell);
                    }
                    else
                    {
                        this._explodedimagecells1.Add(imagecell);
                    }
                }

                return imagecell;
            }

            IPreviewPane pp;

            // Outside the exploded view, each control is one page pane, and its class and page
            // size depend on the view.
            if (TNView.TNView20 == MyController.View)
            {
                pp = new TN20PreviewPane();
                pp.NumofCellsperPage = 20;
            }
            else if(TNView.TNViewRow == MyController.View)
            {
                pp = new TN20PreviewPane();
                pp.NumofCellsperPage = 5;
            }
            else if (TNView.TNView6 == MyController.View)
            {
                pp = new TN6PreviewPane();
                pp.NumofCellsperPage = 6;
            }
            else
            {
                pp = new TN1PreviewPane();
                pp.NumofCellsperPage = 1;
            }

            // The page index doubles as the scroller row in FindControlPageNum and as the
            // controlnum that NumImagesonThisPage receives.
            pp.PageIndex = controlnum;
            pp.IsCropBoxVisible = MyController.UseCropROI;
            // Only the first NumofVisibleCells slots are refreshed, so the last page can be partly
            // filled.
            pp.NumofVisibleCells = MyController.NumImagesonThisPage(controlnum);
            pp.ThumbnailClicked += new ThumbnailClickedHandler(imageCell_Click);
            pp.ExplodedViewerClicked += new ExplodedClickedHandler(explodeFirstLevel);
            // The template pane built with -1 is not kept, so refresh loops never see it.
            if (controlnum != -1)
            {
                this._TNPageList.Add(pp);
            }
            return pp as System.Windows.Forms.Control;
        }

        /// <summary>
        /// Receives a finished render. An exploded cell takes the picture directly. For a page
        /// pane, imagenum picks the thumbnail slot inside the pane. The crop ROI is applied after
        /// the picture in both cases, and any exception is logged and dropped.
        /// </summary>
        public void ImageReady(System.Drawing.Image img, System.Windows.Forms.Control control, int controlnum, int imagenum)
        {
            try
            {
                if (control is LabImageCell)
                {
                    LabImageCell cell = control as LabImageCell;
                    if (null == cell)
                    {
                        return;
                    }
                    cell.Picture = img;
                    if (MyController.UseCropROI)
                    {
                        cell.SetCropROI = MyController.GetCropROI(cell.CellIndex);
                    }
                }
                else
                {
                    TNBasePreviewPane basepane = control as TNBasePreviewPane;
                    if (null == basepane)
                    {
                        return;
                    }
                    LabImageCell cell = (LabImageCell)basepane.GetTN(imagenum);
                    cell.Picture = img;
                    if (MyController.UseCropROI)
                    {
                        cell.SetCropROI = MyController.GetCropROI(cell.CellIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Error with thumbnail image render. " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Turns a control and render slot into an image index. In exploded view it is the control
        /// number. Otherwise it is the page number times the page size plus the slot. For example,
        /// TNView20 page 2, slot 5 gives 45, and TNViewRow page 3, slot 1 gives 16.
        /// </summary>
        public Velneto.RetailPlatform.Input.IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            int ImageIndex = 0;

            if (_exploded)
            {
                ImageIndex = controlnum;
            }
            else if (TNView.TNView20 == MyController.View)
            {
                ImageIndex = (20 * controlnum) + imagenum;
            }
            else if (TNView.TNView6 == MyController.View)
            {
                ImageIndex = (6 * controlnum) + imagenum;
            }
            else if (TNView.TNViewRow == MyController.View)
            {
                ImageIndex = (5 * controlnum) + imagenum;
            }
            else
            {
                ImageIndex = controlnum;
            }

            return MyController.GetIRenderable(ImageIndex);
        }

        /// <summary>
        /// Render size in pixels by view: 100 for the compact views, 240 for TNView6 and 500
        /// otherwise. It does not depend on the exploded state.
        /// </summary>
        public int MaxDimension(System.Windows.Forms.Control control, int controlnum, int imagenum)
        {
            if (TNView.TNView20 == MyController.View)
            {
                return 100;
            }

            if (TNView.TNView6 == MyController.View)
            {
                return 240;
            }

            if (TNView.TNViewRow == MyController.View)
            {
                return 100;
            }
            return 500;
        }

        /// <summary>
        /// An exploded cell needs one render; a page pane needs one per slot of its view. Any view
        /// without a branch here gets 1.
        /// </summary>
        public int NumberofRenders(System.Windows.Forms.Control control, int controlnum)
        {
            if (_exploded)
            {
                return 1;
            }
            if (TNView.TNView20 == MyController.View)
            {
                return 20;
            }
            if (TNView.TNView6 == MyController.View)
            {
                return 6;
            }
            if (TNView.TNViewRow == MyController.View)
            {
                return 5;
            }
            // TN1
            return 1;
	    }

        /// <summary>
        /// The compact views request TN100 thumbnails; every other view requests TN240.
        /// </summary>
        public Velneto.RetailPlatform.Imaging.Common.ImageSize ImageSize(System.Windows.Forms.Control control, int controlnum, int imagenum)
        {
            if (TNView.TNView20 == MyController.View || TNView.TNViewRow == MyController.View)
            {
                return Velneto.RetailPlatform.Imaging.Common.ImageSize.TN100;
            }
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.TN240;
        }

        public int NumOutstandingRendersToQueue()
        {
            return 4;
        }

        public bool RenderImagesByControl(System.Windows.Forms.Control control, int controlnum)
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Rebuilds the summary, whose row text is resolved when the rows are created, and then
        /// refreshes the button and cell text for the new language.
        /// </summary>
        public virtual void LanguageChanged()
        {
            RefreshProductSummary();
            RefreshForm();
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private TransparentLabel lblSaveOrder;
        private TransparentLabel lblDeleteOrder;
        protected ImageButton btnDeleteOrder;
        private ImageBox sideTabBase;
        protected ImageButton btnSaveOrder;
        private ImageBox imgboxOrderSummaryPlatform;
        protected TransparentLabel labelViewListTitle;
        protected TransparentLabel labelOrderNumber;
        /// <summary>
        /// Its item keys and selection are set in EnteringForm, and its selection change is handled
        /// by dlistView_OnItemSelected.
        /// </summary>
        protected DropList dlistView;
        private ImageBox imgboxPreviewBase;
        /// <summary>
        /// Emptied and refilled by RefreshProductSummary on each call.
        /// </summary>
        protected SmoothScrollBox OrderedProductList_SmoothScrollBox;
        private TransparentLabel lblProducts;
        /// <summary>
        /// The main horizontal thumbnail scroller; the exploded viewers open over exactly its
        /// bounds.
        /// </summary>
        protected SmoothScrollBox ssb_images;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the 1024x768 screen: the thumbnail scroller on the left, and the summary list,
        /// save and cancel controls on the right. The closing SetChildIndex calls each move a
        /// control to the front in turn, so ssb_images, moved last, ends up frontmost over the
        /// preview background.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSaveOrder = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblDeleteOrder = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnDeleteOrder = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.sideTabBase = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.btnSaveOrder = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imgboxOrderSummaryPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.labelViewListTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dlistView = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.imgboxPreviewBase = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.OrderedProductList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.lblProducts = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssb_images = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // lblSaveOrder
            // 
            this.lblSaveOrder.DatabaseKey = "CommonForm.Button.Save";
            this.lblSaveOrder.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSaveOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Item;
            this.lblSaveOrder.ForeColor = System.Drawing.Color.White;
            this.lblSaveOrder.IdentifierForControl = null;
            this.lblSaveOrder.Location = new System.Drawing.Point(900, 718);
            this.lblSaveOrder.Name = "lblSaveOrder";
            this.lblSaveOrder.Size = new System.Drawing.Size(94, 32);
            this.lblSaveOrder.StaticContentControl = true;
            this.lblSaveOrder.TabIndex = 220;
            this.lblSaveOrder.Text = "transparentLabel1";
            this.lblSaveOrder.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSaveOrder.TextAlignLocked = false;
            this.lblSaveOrder.TextColorKey = "";
            this.lblSaveOrder.TextDatabaseKey = "CommonForm.Button.Save";
            this.lblSaveOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Item;
            this.lblSaveOrder.TextMargin = 0;
            this.lblSaveOrder.TextOpacity = 255;
            this.lblSaveOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSaveOrder.TextUseParentText = true;
            this.lblSaveOrder.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblDeleteOrder
            // 
            this.lblDeleteOrder.DatabaseKey = "Common.Cancel";
            this.lblDeleteOrder.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeleteOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Item;
            this.lblDeleteOrder.ForeColor = System.Drawing.Color.White;
            this.lblDeleteOrder.IdentifierForControl = null;
            this.lblDeleteOrder.Location = new System.Drawing.Point(727, 704);
            this.lblDeleteOrder.Name = "lblDeleteOrder";
            this.lblDeleteOrder.Size = new System.Drawing.Size(94, 32);
            this.lblDeleteOrder.StaticContentControl = true;
            this.lblDeleteOrder.TabIndex = 218;
            this.lblDeleteOrder.Text = "transparentLabel1";
            this.lblDeleteOrder.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblDeleteOrder.TextAlignLocked = false;
            this.lblDeleteOrder.TextColorKey = "";
            this.lblDeleteOrder.TextDatabaseKey = "Common.Cancel";
            this.lblDeleteOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Item;
            this.lblDeleteOrder.TextMargin = 0;
            this.lblDeleteOrder.TextOpacity = 255;
            this.lblDeleteOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDeleteOrder.TextUseParentText = true;
            this.lblDeleteOrder.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnDeleteOrder
            // 
            this.btnDeleteOrder.DatabaseKey = "CommonAdminForm.btnCancel";
            this.btnDeleteOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnDeleteOrder.Hilighted = false;
            this.btnDeleteOrder.IdentifierForControl = null;
            this.btnDeleteOrder.Location = new System.Drawing.Point(746, 645);
            this.btnDeleteOrder.Name = "btnDeleteOrder";
            this.btnDeleteOrder.Size = new System.Drawing.Size(56, 56);
            this.btnDeleteOrder.StaticContentControl = true;
            this.btnDeleteOrder.TabIndex = 217;
            this.btnDeleteOrder.Text = null;
            this.btnDeleteOrder.TextAlignLocked = false;
            this.btnDeleteOrder.TextColorKey = null;
            this.btnDeleteOrder.TextDatabaseKey = null;
            this.btnDeleteOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnDeleteOrder.TextMargin = 0;
            this.btnDeleteOrder.TextOpacity = 255;
            this.btnDeleteOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDeleteOrder.TextUseParentText = false;
            this.btnDeleteOrder.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDeleteOrder.Click += new System.EventHandler(this.btnDeleteOrder_Click);
            // 
            // sideTabBase
            // 
            this.sideTabBase.DatabaseKey = "FormPreview2.SideTabBase";
            this.sideTabBase.Location = new System.Drawing.Point(657, 90);
            this.sideTabBase.Name = "sideTabBase";
            this.sideTabBase.Size = new System.Drawing.Size(367, 436);
            this.sideTabBase.TabIndex = 219;
            // 
            // btnSaveOrder
            // 
            this.btnSaveOrder.DatabaseKey = "CommonAdminForm.btnSave";
            this.btnSaveOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnSaveOrder.Hilighted = false;
            this.btnSaveOrder.IdentifierForControl = null;
            this.btnSaveOrder.Location = new System.Drawing.Point(903, 627);
            this.btnSaveOrder.Name = "btnSaveOrder";
            this.btnSaveOrder.Size = new System.Drawing.Size(85, 85);
            this.btnSaveOrder.StaticContentControl = true;
            this.btnSaveOrder.TabIndex = 213;
            this.btnSaveOrder.Text = null;
            this.btnSaveOrder.TextAlignLocked = false;
            this.btnSaveOrder.TextColorKey = null;
            this.btnSaveOrder.TextDatabaseKey = null;
            this.btnSaveOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnSaveOrder.TextMargin = 0;
            this.btnSaveOrder.TextOpacity = 255;
            this.btnSaveOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSaveOrder.TextUseParentText = false;
            this.btnSaveOrder.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSaveOrder.Click += new System.EventHandler(this.btnSaveOrder_Click);
            // 
            // imgboxOrderSummaryPlatform
            // 
            this.imgboxOrderSummaryPlatform.DatabaseKey = "FormPreview2.Platform";
            this.imgboxOrderSummaryPlatform.Location = new System.Drawing.Point(657, 526);
            this.imgboxOrderSummaryPlatform.Name = "imgboxOrderSummaryPlatform";
            this.imgboxOrderSummaryPlatform.Size = new System.Drawing.Size(367, 220);
            this.imgboxOrderSummaryPlatform.TabIndex = 212;
            // 
            // labelViewListTitle
            // 
            this.labelViewListTitle.DatabaseKey = "FormPreview.ViewTitle";
            this.labelViewListTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.labelViewListTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelViewListTitle.ForeColor = System.Drawing.Color.White;
            this.labelViewListTitle.IdentifierForControl = null;
            this.labelViewListTitle.Location = new System.Drawing.Point(14, 97);
            this.labelViewListTitle.Name = "labelViewListTitle";
            this.labelViewListTitle.Size = new System.Drawing.Size(203, 20);
            this.labelViewListTitle.StaticContentControl = true;
            this.labelViewListTitle.TabIndex = 211;
            this.labelViewListTitle.Text = "labelViewListTitle";
            this.labelViewListTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelViewListTitle.TextAlignLocked = false;
            this.labelViewListTitle.TextColorKey = null;
            this.labelViewListTitle.TextDatabaseKey = "FormPreview.ViewTitle";
            this.labelViewListTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelViewListTitle.TextMargin = 0;
            this.labelViewListTitle.TextOpacity = 255;
            this.labelViewListTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelViewListTitle.TextUseParentText = true;
            this.labelViewListTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelOrderNumber
            // 
            this.labelOrderNumber.DatabaseKey = "";
            this.labelOrderNumber.Font = new System.Drawing.Font("Arial", 10F);
            this.labelOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelOrderNumber.ForeColor = System.Drawing.Color.White;
            this.labelOrderNumber.IdentifierForControl = null;
            this.labelOrderNumber.Location = new System.Drawing.Point(18, 64);
            this.labelOrderNumber.Name = "labelOrderNumber";
            this.labelOrderNumber.Size = new System.Drawing.Size(640, 23);
            this.labelOrderNumber.StaticContentControl = true;
            this.labelOrderNumber.TabIndex = 210;
            this.labelOrderNumber.Text = "labelOrderNumber";
            this.labelOrderNumber.TextAlignLocked = false;
            this.labelOrderNumber.TextColorKey = null;
            this.labelOrderNumber.TextDatabaseKey = "";
            this.labelOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelOrderNumber.TextMargin = 0;
            this.labelOrderNumber.TextOpacity = 255;
            this.labelOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelOrderNumber.TextUseParentText = true;
            this.labelOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dlistView
            // 
            this.dlistView.ListBottomImageDBKey = "FormPreview.LayoutListBottom";
            this.dlistView.ListItemImageDBKey = "FormPreview.LayoutListItem";
            this.dlistView.ListSelectionImageDBKey = "FormPreview.LayoutListSelection";
            this.dlistView.ListTopImageDBKey = "FormPreview.LayoutListTop";
            this.dlistView.Location = new System.Drawing.Point(226, 91);
            this.dlistView.Name = "dlistView";
            this.dlistView.Size = new System.Drawing.Size(81, 33);
            this.dlistView.TabIndex = 209;
            this.dlistView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dlistView.TextAlignLocked = false;
            this.dlistView.TextColorKey = null;
            this.dlistView.TextDatabaseKey = "";
            this.dlistView.TextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.dlistView.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Item;
            this.dlistView.TextLangLoaded = "English - US";
            this.dlistView.TextLoaded = null;
            this.dlistView.TextMargin = 7;
            this.dlistView.TextOpacity = 255;
            this.dlistView.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dlistView.TextUseParentText = true;
            this.dlistView.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dlistView_OnItemSelected);
            // 
            // imgboxPreviewBase
            // 
            this.imgboxPreviewBase.DatabaseKey = "FormPreview.PreviewBase";
            this.imgboxPreviewBase.Location = new System.Drawing.Point(0, 91);
            this.imgboxPreviewBase.Name = "imgboxPreviewBase";
            this.imgboxPreviewBase.Size = new System.Drawing.Size(661, 659);
            this.imgboxPreviewBase.TabIndex = 208;
            // 
            // OrderedProductList_SmoothScrollBox
            // 
            this.OrderedProductList_SmoothScrollBox.BorderAroundScrollList = 1;
            this.OrderedProductList_SmoothScrollBox.BorderBetweenControls = 2;
            this.OrderedProductList_SmoothScrollBox.BorderBetweenRows = 0;
            this.OrderedProductList_SmoothScrollBox.CausesValidation = false;
            this.OrderedProductList_SmoothScrollBox.HideScrollBar = false;
            this.OrderedProductList_SmoothScrollBox.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            this.OrderedProductList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.OrderedProductList_SmoothScrollBox.ImageKeyDownButton = "CommonForm.btnTinyScrollDown";
            this.OrderedProductList_SmoothScrollBox.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this.OrderedProductList_SmoothScrollBox.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this.OrderedProductList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.OrderedProductList_SmoothScrollBox.ImageKeyUpButton = "CommonForm.btnTinyScrollUp";
            this.OrderedProductList_SmoothScrollBox.Location = new System.Drawing.Point(665, 553);
            this.OrderedProductList_SmoothScrollBox.Name = "OrderedProductList_SmoothScrollBox";
            this.OrderedProductList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this.OrderedProductList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this.OrderedProductList_SmoothScrollBox.ScrollingAmount = 1;
            this.OrderedProductList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Standard;
            this.OrderedProductList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.OrderedProductList_SmoothScrollBox.ScrollingSpeed = 0;
            this.OrderedProductList_SmoothScrollBox.ScrollingSteps = 2;
            this.OrderedProductList_SmoothScrollBox.Size = new System.Drawing.Size(350, 75);
            this.OrderedProductList_SmoothScrollBox.TabIndex = 292;
            this.OrderedProductList_SmoothScrollBox.UseDeselection = true;
            this.OrderedProductList_SmoothScrollBox.UseDividers = true;
            this.OrderedProductList_SmoothScrollBox.UseScrollWrap = false;
            this.OrderedProductList_SmoothScrollBox.UseSelectedRow = false;
            this.OrderedProductList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this.OrderedProductList_SmoothScrollBox.UseSlideScrolling = false;
            this.OrderedProductList_SmoothScrollBox.UseSnapToGrid = true;
            this.OrderedProductList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            // 
            // lblProducts
            // 
            this.lblProducts.DatabaseKey = "FormPreviewOrder.lblOrderSummary";
            this.lblProducts.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProducts.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SubHeader;
            this.lblProducts.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.lblProducts.IdentifierForControl = null;
            this.lblProducts.Location = new System.Drawing.Point(676, 526);
            this.lblProducts.Name = "lblProducts";
            this.lblProducts.Size = new System.Drawing.Size(328, 24);
            this.lblProducts.StaticContentControl = true;
            this.lblProducts.TabIndex = 291;
            this.lblProducts.Text = "label";
            this.lblProducts.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblProducts.TextAlignLocked = false;
            this.lblProducts.TextColorKey = null;
            this.lblProducts.TextDatabaseKey = "FormPreviewOrder.lblOrderSummary";
            this.lblProducts.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SubHeader;
            this.lblProducts.TextMargin = 0;
            this.lblProducts.TextOpacity = 255;
            this.lblProducts.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProducts.TextUseParentText = true;
            this.lblProducts.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ssb_images
            // 
            this.ssb_images.BorderAroundScrollList = 2;
            this.ssb_images.BorderBetweenControls = 1;
            this.ssb_images.BorderBetweenRows = 1;
            this.ssb_images.CausesValidation = false;
            this.ssb_images.HideScrollBar = false;
            this.ssb_images.ImageKeyBackground = "FormPreview.PreviewBaseScroller";
            this.ssb_images.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.ssb_images.ImageKeyDownButton = "FormPreview.PageRight";
            this.ssb_images.ImageKeyScrollBar = "FormPreview.TrackbarBackground";
            this.ssb_images.ImageKeyScrollKnob = "FormPreview.TrackbarKnob";
            this.ssb_images.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.ssb_images.ImageKeyUpButton = "FormPreview.PageLeft";
            this.ssb_images.Location = new System.Drawing.Point(10, 122);
            this.ssb_images.Name = "ssb_images";
            this.ssb_images.NumberOfSelectedRow = -1;
            this.ssb_images.PauseLayoutRedrawing = false;
            this.ssb_images.ScrollingAmount = 1;
            this.ssb_images.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Standard;
            this.ssb_images.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.ssb_images.ScrollingSpeed = 0;
            this.ssb_images.ScrollingSteps = 5;
            this.ssb_images.Size = new System.Drawing.Size(647, 622);
            this.ssb_images.TabIndex = 351;
            this.ssb_images.UseDeselection = true;
            this.ssb_images.UseDividers = false;
            this.ssb_images.UseScrollWrap = false;
            this.ssb_images.UseSelectedRow = false;
            this.ssb_images.UseSelectionAlwaysVisible = false;
            this.ssb_images.UseSlideScrolling = false;
            this.ssb_images.UseSnapToGrid = true;
            this.ssb_images.UseTopRowAlwaysSelected = false;
            this.ssb_images.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.ssb_images_ScrollEvent);
            // 
            // FormPreviewBase2
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.ssb_images);
            this.Controls.Add(this.OrderedProductList_SmoothScrollBox);
            this.Controls.Add(this.lblProducts);
            this.Controls.Add(this.lblSaveOrder);
            this.Controls.Add(this.lblDeleteOrder);
            this.Controls.Add(this.btnDeleteOrder);
            this.Controls.Add(this.sideTabBase);
            this.Controls.Add(this.btnSaveOrder);
            this.Controls.Add(this.imgboxOrderSummaryPlatform);
            this.Controls.Add(this.labelViewListTitle);
            this.Controls.Add(this.labelOrderNumber);
            this.Controls.Add(this.dlistView);
            this.Controls.Add(this.imgboxPreviewBase);
            this.Name = "FormPreviewBase2";
            this.Controls.SetChildIndex(this.imgboxPreviewBase, 0);
            this.Controls.SetChildIndex(this.dlistView, 0);
            this.Controls.SetChildIndex(this.labelOrderNumber, 0);
            this.Controls.SetChildIndex(this.labelViewListTitle, 0);
            this.Controls.SetChildIndex(this.imgboxOrderSummaryPlatform, 0);
            this.Controls.SetChildIndex(this.btnSaveOrder, 0);
            this.Controls.SetChildIndex(this.sideTabBase, 0);
            this.Controls.SetChildIndex(this.btnDeleteOrder, 0);
            this.Controls.SetChildIndex(this.lblDeleteOrder, 0);
            this.Controls.SetChildIndex(this.lblSaveOrder, 0);
            this.Controls.SetChildIndex(this.lblProducts, 0);
            this.Controls.SetChildIndex(this.OrderedProductList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this.ssb_images, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
#pragma warning restore 1591
