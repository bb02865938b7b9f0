/*
 * Drives a kiosk order-preview screen where the user reviews an order's thumbnails, edits images
 * (rotate, crop, sepia, black-and-white, background whitener, passport framing), changes
 * quantities, accepts or rejects items, and saves or deletes the order. The controller behind
 * IPreviewOrder2 raises OrderLoading, OrderReady and OrderDeleted, which the form subscribes to on
 * first activation and marshals onto the UI thread. While loading, a timer animates a please-wait
 * label; on OrderReady the order is loaded, the initial view set and the form refreshed. Private
 * flags record whether an order is in preview and whether the user left for cropping or more
 * sizes, so the next activation can resume rather than restart. RefreshForm pulls enable and
 * checked states from the controller, while BlankOutControls disables everything when no order is
 * shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;


namespace Velneto.DPS.Preview2
{
    public partial class FormPreviewOrder2 : FormPreviewBase2withSpinControls, IKioskViewTransition, IKioskViewTransition2
    {
        /// <summary>
        /// True from OrderReady until the order is deleted or saved; decides whether activation
        /// subscribes afresh or resumes, and whether reactivation or a language change refreshes or
        /// blanks the form.
        /// </summary>
        private bool _orderinpreview = false;
        private bool _orderinmoresizes = false; // Explore More Sizes from here and return
        private bool _orderincrop = false; // Crop Image from here and return
        /// <summary>
        /// Set by actions that can change the ordered products; RefreshForm rebuilds the product
        /// summary only while this is set, then clears it.
        /// </summary>
        private bool _prodsumdirty = false;

        /// <summary>
        /// Cycles through 1 to 5 and picks which please-wait text key the label shows.
        /// </summary>
        private int _pleasewaitstep = 1;
        private Timer timer1;
        private Velneto.RetailPlatform.Logging.LoggingHelper _log;


        public FormPreviewOrder2(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings) {
            InitializeComponent();

            // Ticks every 250 ms; started by OrderLoading and stopped by OrderReady.
            this.timer1 = new System.Windows.Forms.Timer();
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.timer1.Interval = 250;

            this.m_task = DPSTask.DPSPreviewOrder;
            
            _log = new LoggingHelper("FormPreviewOrder2");

            _orderinpreview = false;
        }

        /// <summary>
        /// The as-cast yields null if the controller does not implement IPreviewOrder2, and every
        /// member access below would then throw.
        /// </summary>
        private IPreviewOrder2 MyController { get { return Controller as IPreviewOrder2; } }

        #region view transistion
        /// <summary>
        /// With no order in preview this is a fresh entry: blank the form and subscribe to the
        /// controller. Otherwise the view is coming back from crop or more sizes; if neither flag
        /// is set nothing happens.
        /// </summary>
        public void KioskViewActivated() {
            if (_orderinpreview == false) {
                this.EnteringForm();
                this.BlankOutControls();
                // These subscriptions are undone in KioskViewRemoved; removing a new delegate
                // instance works because delegates compare equal by target and method.
                MyController.OrderReady += new OrderReadyHandler(MyController_OrderReady);
                MyController.OrderDeleted += new OrderDeletedHander(MyController_OrderDeleted);
                MyController.OrderLoading += new OrderLoadingHandler(MyController_OrderLoading);
            }
            else {
                if (this._orderincrop == true) {
                    // The flag is cleared first so a later activation does not replay the crop
                    // return.
                    this._orderincrop = false;
                    this.ViewActivated();
                   // Only the cropped thumbnail, found through the controller's index, is flushed
                   // so it re-renders with the new crop.
                   this.MyController_ThumbnailFlushNeeded(this.MyController.CroppedImageIndex, true);
                    this.MyController.ReturnedFromCrop();
                    this.RefreshForm();
                }
                else if (this._orderinmoresizes == true) {
                    this._orderinmoresizes = false;
                    // Choosing more sizes can change the ordered products, so the summary is
                    // marked dirty and every render and thumbnail is discarded before refreshing.
                    this._prodsumdirty = true;
                    this.ViewActivated();
                    this.ssb_images.FlushAllRenders();
                    this.MyController.ReturnedFromMoreSizes();
                    this.eraseTNs();
                    this.RefreshForm();
                }
            }
        }

        /// <summary>
        /// Unsubscribes so controller events no longer reach this view after it is removed.
        /// </summary>
        public void KioskViewRemoved() {
            this.ExitingForm();
            MyController.OrderReady -= new OrderReadyHandler(MyController_OrderReady);
            MyController.OrderDeleted -= new OrderDeletedHander(MyController_OrderDeleted);
            MyController.OrderLoading -= new OrderLoadingHandler(MyController_OrderLoading);

          }
        #endregion
        #region IKioskViewTransition2 Members

        /// <summary>
        /// After the ordinary reactivation handling, the form is redrawn from the live order or
        /// blanked if none is in preview.
        /// </summary>
        void IKioskViewTransition2.KioskViewReActivated() {
            this.KioskViewReActivated();
            if (_orderinpreview) {
                this.RefreshForm();
            }
            else {
                this.BlankOutControls();
            }
        }

        void IKioskViewTransition2.KioskViewSuspended() {
            this.KioskViewSuspended();
        }

        #endregion

        /// <summary>
        /// Most controls are enabled unconditionally, then image-edit buttons take their enabled
        /// and checked states from the controller, so each edit click only needs to call back into
        /// the controller and refresh.
        /// </summary>
        protected override void RefreshForm() {
            //Update tab color based on next button
            FormDPSBase fm = GetFrontMostForm();
            if (( fm != null )) {
                fm.UpdatePreviewTabErrorIndicator(false, this._orderinpreview);
            }
            
            labelViewListTitle.Enabled = true;
            dlistView.Enabled = true;
            dlistView.TextColorKey = "Text.Enabled";
            labelViewListTitle.TextColorKey = "Text.Enabled";
            btnSelectAll.Enabled = true;
            this.btnMoreSizes.Enabled = true;
            btnRotateLeft.Enabled = this.MyController.EnableRotate;
            btnRotateRight.Enabled = this.MyController.EnableRotate;
            btnCrop.Enabled = this.MyController.EnableCrop;
            btnBandW.Enabled = this.MyController.EnableBandW;
            btnSephia.Enabled = this.MyController.EnableSepia;
            this.btnMoreSizes.Enabled = this.MyController.EnableMoreSizes;
            this.btnBGWhitener.Enabled = this.MyController.EnableBGWhitener;
            this.btnBGWhitener.Checked = this.MyController.BGWhitenerSelected;
            this.btnSephia.Checked = this.MyController.SepiaSelected;
            this.btnBandW.Checked = this.MyController.BandWSelected;
            this.labelOrderNumber.DatabaseKey = this.MyController.FormTitle;
            this.lblOrderLockedDisclaimer.Visible = this.MyController.ShowLockedOrderDisclaimer;

            // The summary is rebuilt at most once per dirty period, not on every refresh.
            if (_prodsumdirty == true) {
                RefreshProductSummary();
                _prodsumdirty = false;
            }
            // Passport layout is applied last so its visibility rules override the state set above
            // before the base refresh runs.
            RefreshForPassportMode(this.MyController.IsPassportMode);
            base.RefreshForm();
        }

        /// <summary>
        /// Passport mode hides the view list, more sizes, sepia, crop, select-all and
        /// black-and-white controls and turns off multi-select; rotate and whitener stay visible.
        /// The thumbnail strip shrinks from 622 to 192 pixels high and moves from y 122 to y 554,
        /// beneath the passport editor.
        /// </summary>
        protected void RefreshForPassportMode(bool ppMode) {
            labelViewListTitle.Visible = !ppMode;
            dlistView.Visible = !ppMode;
            this.btnMoreSizes.Visible = !ppMode;
            this.lblMoreSizes.Visible = !ppMode;
            this.btnSephia.Visible = !ppMode;
            this.lblSephia.Visible = !ppMode;
            this.btnCrop.Visible = !ppMode;
            this.lblCrop.Visible = !ppMode;
            btnSelectAll.Visible = !ppMode;
            this.lblSelectAll.Visible = !ppMode;
            _allowmultiselect = !ppMode;
            this.btnBandW.Visible = !ppMode;
            this.lblBandW.Visible = !ppMode;

            passportEditControl.Visible = ppMode;

            if ( ppMode == false ) {
                this.ssb_images.Size = new System.Drawing.Size(647, 622);
                this.ssb_images.Location = new System.Drawing.Point(10, 122);
            }
            else {
                this.ssb_images.Size = new System.Drawing.Size(647, 192);
                this.ssb_images.Location = new System.Drawing.Point(10, 554);
                // The editor is only given a product when it becomes visible.
                this.passportEditControl.Product = this.MyController.SelectedPassportProduct;
            }
        }

        /// <summary>
        /// A framing change in the passport editor is reported to the controller and the form
        /// refreshed to reflect its new state.
        /// </summary>
        private void passportEditControl_RoiChanged(object sender, EventArgs e) {
            this.MyController.PassportEditChanged();
            this.RefreshForm();
        }

        /// <summary>
        /// Puts the form into its no-order state: controls disabled, spin fields and quantity set
        /// to the indeterminate value, product rows and thumbnails cleared, and the non-passport
        /// layout restored. The title is still taken from the controller.
        /// </summary>
        protected void BlankOutControls() {
            FormDPSBase fm = GetFrontMostForm();
            if (( fm != null )) {
                fm.UpdatePreviewTabErrorIndicator(false, this._orderinpreview);
            }
            
            labelViewListTitle.Enabled = false;
            dlistView.Enabled = false;
            dlistView.TextColorKey = "Text.disabled";
            labelViewListTitle.TextColorKey = "Text.disabled";
            btnDeleteOrder.Enabled = false;
            btnSaveOrder.Enabled = false;
            btnSelectAll.Enabled = false;

            btnUp5.Enabled = false;
            btnUp4.Enabled = false;
            btnUp3.Enabled = false;
            btnUp2.Enabled = false;
            btnUp1.Enabled = false;
            btnDown2.Enabled = false;
            btnDown3.Enabled = false;
            btnDown4.Enabled = false;
            btnDown5.Enabled = false;
            btnDown1.Enabled = false;
            btnBGWhitener.Enabled = false;

            txtField1.DatabaseKey = this.NumberOrIndeterminate(INDETERMINATE_VALUE.ToString());
            txtField2.DatabaseKey = this.NumberOrIndeterminate(INDETERMINATE_VALUE.ToString());
            txtField3.DatabaseKey = this.NumberOrIndeterminate(INDETERMINATE_VALUE.ToString());
            txtField4.DatabaseKey = this.NumberOrIndeterminate(INDETERMINATE_VALUE.ToString());
            txtField5.DatabaseKey = this.NumberOrIndeterminate(INDETERMINATE_VALUE.ToString());
            txtFieldQty.DatabaseKey = this.NumberOrIndeterminate(INDETERMINATE_VALUE.ToString());

            btnQtyDown.Enabled = false;
            btnQtyUp.Enabled = false;
            btnReject.Enabled = false;
            btnAccept.Enabled = false;

            btnRotateLeft.Enabled = false;
            btnRotateRight.Enabled = false;
            btnBandW.Enabled = false;
            btnSephia.Enabled = false;
            btnCrop.Enabled = false;
            this.btnMoreSizes.Enabled = false;
            this.btnBGWhitener.Enabled = false;

            this.labelOrderNumber.DatabaseKey = this.MyController.FormTitle;
            this.lblOrderLockedDisclaimer.Visible = false;

            OrderedProductList_SmoothScrollBox.RemoveAllRows(true);
            eraseTNs();

            RefreshForPassportMode(false);
            
        }

        /// <summary>
        /// Controller events may arrive off the UI thread; the handler re-posts itself with
        /// BeginInvoke and returns, so the body runs only on the UI thread.
        /// </summary>
        private void MyController_OrderLoading() {
            if (this.InvokeRequired) {
                this.BeginInvoke(new OrderLoadingHandler(MyController_OrderLoading));
                return;
            }

            // Restarting at step 1 makes each loading animation begin from the first text.
            this._pleasewaitstep = 1;

            this.labelPleaseWait.Visible = true;
            this.timer1.Start();
        }

        /// <summary>
        /// Steps run 2, 3, 4, 5, then 6 wraps back to 1, giving keys such as
        /// FormOrderDetails.PleaseWait2.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            _pleasewaitstep++;
            if (_pleasewaitstep > 5) {
                _pleasewaitstep = 1;
            }
            this.labelPleaseWait.DatabaseKey = "FormOrderDetails.PleaseWait" + _pleasewaitstep;
        }

        private void MyController_OrderReady() {
            if (this.InvokeRequired) {
                this.BeginInvoke(new OrderReadyHandler(MyController_OrderReady));
                return;
            }

            // Flags are set before loading so the refresh at the end sees an order in preview and
            // rebuilds the summary; the clicked cell resets to -1 so no earlier selection carries
            // over.
            this._orderinpreview = true;
            this._prodsumdirty = true;
            _clickedcellindex = -1;

        MyController.LoadOrderForPreview();
            
            SetInitialView();

            this.labelPleaseWait.Visible = false;
            this.timer1.Stop();
            RefreshForm();
        }

        /// <summary>
        /// Marshals to the UI thread like the other handlers, here using else instead of an early
        /// return.
        /// </summary>
        private void MyController_OrderDeleted() {
            if (this.InvokeRequired) {
                this.BeginInvoke(new OrderDeletedHander(MyController_OrderDeleted));
            }
            else {
            this._orderinpreview = false;
                BlankOutControls();
            }
        }

        /// <summary>
        /// Passport orders use the row view; otherwise the 20-thumbnail view is chosen and the view
        /// selector is updated to match.
        /// </summary>
        protected virtual void SetInitialView() {
            if ( this.MyController.IsPassportMode ) {
                this.MyController.View = TNView.TNViewRow;
            }
            else {
            this.MyController.View = TNView.TNView20;
            UpdateViewSelector();
        }
        }

        #region Control Events
        /// <summary>
        /// A ButtonPressed of 0 is the first button, No, which leaves the order untouched; on
        /// confirmation the form blanks before the base class performs the deletion.
        /// </summary>
        protected override void btnDeleteOrder_Click(object sender, EventArgs e) {
            //Confirm deletion of order
            KioskMessageBox resd = new KioskMessageBox() { TextColor = Color.FromArgb(72,72,72), LabelDatabaseKeys = "FormManageOrders.lblNoDelete,FormManageOrders.lblYesDelete", ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes", BackgroundDatabaseKey = "Dialog.Background.Alert", MessageDatabaseKey = "FormManageOrders.msgConfirmDelete" };
            resd.ShowDialog();
            if (resd.ButtonPressed == 0)
                return;

            this._orderinpreview = false;

            BlankOutControls();

            base.btnDeleteOrder_Click(sender, e);
        }

        /// <summary>
        /// Saving ends the preview the same way as deleting, without a confirmation dialog.
        /// </summary>
        protected override void btnSaveOrder_Click(object sender, EventArgs e) {
            this._orderinpreview = false;

            BlankOutControls();

            base.btnSaveOrder_Click(sender, e);
        }

        /// <summary>
        /// Accepting or rejecting changes what is ordered, so the summary is marked for rebuilding
        /// before the base handler runs.
        /// </summary>
        protected override void btnAccept_Click(object sender, EventArgs e) {
            this._prodsumdirty = true;
            base.btnAccept_Click(sender, e);
        }

        protected override void btnReject_Click(object sender, EventArgs e) {
            this._prodsumdirty = true;
            base.btnReject_Click(sender, e);
        }

        private void btnMoreSizes_Click(object sender, EventArgs e) {
            // The flag is set before handing control to the controller so the next
            // KioskViewActivated takes the return-from-more-sizes path.
            this._orderinmoresizes = true;
            MyController.MoreSizesClicked();
        }

        private void btnRotateLeft_Click(object sender, EventArgs e) {
            // Each edit button lets the controller apply the change, then refreshes so buttons
            // pick up the controller's new enabled and checked states.
            MyController.RotateLeftClicked();
            RefreshForm();
        }

        private void btnRotateRight_Click(object sender, EventArgs e) {
            MyController.RotateRightClicked();
            RefreshForm();
        }

        private void btnBandW_Click(object sender, EventArgs e) {
            MyController.BandWClicked();
            RefreshForm();
        }

        private void btnSephia_Click(object sender, EventArgs e) {
            MyController.SepiaClicked();
            RefreshForm();
        }

        private void btnBGWhitener_Click(object sender, EventArgs e) {
            MyController.BGWhitenerClicked();
            RefreshForm();
        }

        private void btnCrop_Click(object sender, EventArgs e) {
            // Marks the crop trip so the next activation flushes the cropped thumbnail and
            // notifies the controller.
            _orderincrop = true;
            MyController.CropImageClicked();
        }

        protected override void btnQtyDown_Click(object sender, EventArgs e) {
            // Quantity changes alter the product summary, so it is flagged dirty before the base
            // handler adjusts the quantity.
            _prodsumdirty = true;
            base.btnQtyDown_Click(sender, e);
        }

        protected override void btnQtyUp_Click(object sender, EventArgs e) {
            _prodsumdirty = true;
            base.btnQtyUp_Click(sender, e);
        }

        #endregion
        /// <summary>
        /// With an order in preview the summary is rebuilt directly, since its text is
        /// language-dependent; otherwise the blank state is redrawn so its labels pick up the new
        /// language.
        /// </summary>
        public override void LanguageChanged() {
            if (this._orderinpreview) {
                RefreshProductSummary();
                RefreshForm();
            }
            else {
                BlankOutControls();
            }
        }

        /// <summary>
        /// Contract the form expects from its controller: the three order events, the edit actions
        /// the form triggers, the enable and selected states RefreshForm reads, and the hooks
        /// called when returning from crop or more sizes.
        /// </summary>
        public interface IPreviewOrder2 : IPreviewBase2withSpinControls, IPreviewBase2 {
            event OrderReadyHandler OrderReady;
            event OrderDeletedHander OrderDeleted;
            event OrderLoadingHandler OrderLoading;

            // Actions driven by us
            void RotateLeftClicked();
            void RotateRightClicked();
            void SepiaClicked();
            void BandWClicked();
            void MoreSizesClicked();
            void CropImageClicked();

            // States driven by controller
            bool EnableBandW { get; }
            bool EnableSepia { get; }
            bool EnableCrop { get; }
            bool EnableRotate { get; }
            bool EnableMoreSizes { get; }
            bool SepiaSelected { get; }
            bool BandWSelected { get; }

            // Methods triggered by various states or actions
            void LoadOrderForPreview();

            /// <summary>
            /// Read after returning from crop to choose which thumbnail to flush.
            /// </summary>
            int CroppedImageIndex { get; }
            void ReturnedFromCrop();

            void ReturnedFromMoreSizes();

            bool IsPassportMode { get; }
            void PassportEditChanged();
            PreviewProductImage SelectedPassportProduct { get; }

            void BGWhitenerClicked();
            bool BGWhitenerSelected { get; }
            bool EnableBGWhitener { get; }

            bool ShowLockedOrderDisclaimer { get; }
        }

    }
}
