/*
 * Shows an order's details in a kiosk view as label rows in a scroll box, and fills product
 * thumbnails on a background thread while a please-wait label and progress bar are visible. When
 * the view is activated, the controller loads order, customer, frame, product and finishing data,
 * and the code builds the rows, blanks their values and refreshes once. The background thread then
 * loads one thumbnail set per product, updates the progress percentage, hides the please-wait
 * controls and turns thumbnail drawing on. Both threads write the shared flags and progress value,
 * and RefreshForm marshals itself onto the UI thread to read them. Saving the order aborts the
 * background thread before the base save runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Net2RetailSettingsHelper;
using System.Threading;

namespace Velneto.DPS.Preview2
{
    public class FormOrderDetails2 : FormPreviewBase2, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Contract the form expects of its controller. The finishing-info members are indexed by
        /// product number and, within a product, by instruction number. Both indexes run from zero
        /// up to the counts reported by FinishInfoNumofProducts and FinishInfoNumofInstructs.
        /// </summary>
        public interface IOrderDetails : IPreviewBase2
        {
            void LoadOrderData();
            void LoadCustomerData();
            void LoadFrameData();
            void LoadProductData();
            void LoadFinishingInstructions();
            void LoadThumbnailData(int prodnum);

            string GetData(OrderDetailsTextFields field);
            string GetLabel(OrderDetailsTextFields field);

            int FinishInfoNumofProducts { get; }
            int FinishInfoNumofInstructs(int prodnum);
            string FinishInfoProduct(int prodnum);
            string FinishInfoProductCategory(int prodnum, int instructsnum);
            string FinishInfoProductInstructs(int prodnum, int instructsnum);
            int TotalNumProducts { get; }
        }

        /// <summary>
        /// Worker that runs LoadOrderInfo. It is null until the first activation, so
        /// btnSaveOrder_Click checks it before aborting.
        /// </summary>
        private System.Threading.Thread _backgroundCartLoadMinion = null;
        /// <summary>
        /// Suffix from 1 to 5 that is appended to the please-wait text key by timer1_Tick.
        /// </summary>
        private int _pleasewaitstep = 1;
        /// <summary>
        /// Percentage from 0 to 100 that the background thread writes and RefreshForm copies into
        /// the progress bar.
        /// </summary>
        private int _progressbarvalue = 0;
        /// <summary>
        /// When true, RefreshForm shows the please-wait controls and disables dlistView. When
        /// false, it hides them and enables the list.
        /// </summary>
        private bool _showpleasewait = false;
        /// <summary>
        /// Gates base.RefreshForm, so progress-only refreshes from the worker do not redraw the
        /// thumbnail area.
        /// </summary>
        private bool _showTNs = false;
        /// <summary>
        /// One entry per detail row. It stays null until CreateOrderDetailsTextFields runs, and
        /// RefreshForm checks for that.
        /// </summary>
        private List<OrderDetailsListItem> _orderdetailslistitems;
        private LoggingHelper _log;

        public FormOrderDetails2(ViewSettings viewSettings) : base(viewSettings)
        {
            this.m_task = DPSTask.ViewList;
            this._createexplodedviewers = false;

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            _log = new LoggingHelper("FormOrderDetails2");
        }

        public delegate void RefreshFormHandler();

        /// <summary>
        /// The "as" cast yields null when the Controller does not implement IOrderDetails, and
        /// every member access through it would then throw NullReferenceException.
        /// </summary>
        private IOrderDetails MyController
        {
            get
            {
                return (this.Controller as IOrderDetails);
            }
        }

        // Kiosk Implementation Functions
        public void KioskViewActivated()
        {
            // Resets the progress state on every activation, so a re-entered view starts again at
            // 0% with the list disabled.
            _pleasewaitstep = 1;
            _progressbarvalue = 0;
            _showpleasewait = true;
            dlistView.Enabled = false;
            GuiUtils.SetProgressBarColors(this.progressBar, MediaSupport.Instance.GetColor("ProgressBar.Background", System.Drawing.Color.White), MediaSupport.Instance.GetColor("ProgressBar.Foreground", System.Drawing.Color.FromArgb(248, 190, 62)));
            EnteringForm();
            // Turns thumbnails on only for the synchronous refresh below, then turns them off
            // again at 91 until the worker finishes loading.
            _showTNs = true;
            MyController.View = TNView.TNView20;
            MyController.LoadOrderData();
            MyController.LoadCustomerData();
            MyController.LoadFrameData();
            MyController.LoadProductData();
            MyController.LoadFinishingInstructions();
            // The rows must exist before BlankOutData, which indexes the list without a null
            // check.
            CreateOrderDetailsTextFields();
            BlankOutData();
            MyController.SetupPricing(MyController.IsNet2Retail);
            RefreshProductSummary();
            RefreshForm();
            _showTNs = false;
            _log.LogInfo("Creating background thread.");
            // Starts only after all synchronous loads and the first refresh, so the worker reads
            // data that is already loaded.
            _backgroundCartLoadMinion = new System.Threading.Thread(new ThreadStart(LoadOrderInfo));
            _backgroundCartLoadMinion.Name = "ROBIN BackgroundCopyMinion Thread";
            _backgroundCartLoadMinion.Priority = System.Threading.ThreadPriority.Normal;
            _backgroundCartLoadMinion.Start();
        }

        public void LoadOrderInfo()
        {
            try
            {
                // With zero products the loop body never runs, so the percentage division is never
                // reached.
                int totalnumprods = MyController.TotalNumProducts;
                for (int i = 0; i < totalnumprods; i++)
                {
                    MyController.LoadThumbnailData(i);
                    // Integer percentage after each product. With 3 products: i=0 gives 100*1/3 =
                    // 33, i=1 gives 66, i=2 gives 100.
                    _progressbarvalue = (100 * (i + 1)) / totalnumprods;
                    RefreshForm();
                }
                _showpleasewait = false;
                RefreshForm();
                // Waits 100 ms after the refresh that hides the please-wait controls, before
                // thumbnails are turned back on.
                Thread.Sleep(100);
                _showTNs = true;
                MyController.View = TNView.TNView20;
                RefreshForm();
            }
            catch (ThreadAbortException)
            {
                _log.LogInfo("FormOrderDetails2 background load thread aborted.");
            }
            catch (Exception ex)
            {
                _log.LogErr("FormOrderDetails2 background load thread exception. " + ex.StackTrace + ex.Message);
                _showpleasewait = false;
                RefreshForm();
            }
        }

        public void KioskViewRemoved()
        {
            ExitingForm();
        }

        protected override void RefreshForm()
        {
            // Calls from the worker thread are re-posted to the UI thread. Invoke blocks the
            // worker until that refresh completes.
            if (this.InvokeRequired)
            {
                _log.LogInfo("UI thread called RefreshForm, invoke required.");
                this.Invoke(new RefreshFormHandler(RefreshForm));
                return;
            }
            try
            {
                if (_showpleasewait)
                {
                    labelPleaseWait.Visible = true;
                    this.progressBar.Visible = true;
                    this.progressBar.Value = _progressbarvalue;
                    dlistView.Enabled = false;
                }
                else
                {
                    labelPleaseWait.Visible = false;
                    this.progressBar.Visible = false;
                    // Forces the hidden controls to repaint at once rather than waiting for the
                    // next paint cycle.
                    labelPleaseWait.Update();
                    this.progressBar.Update();
                    dlistView.Enabled = true;
                }
                if (_showTNs)
                {
                    base.RefreshForm();
                }
                // Guards against refreshes that run before CreateOrderDetailsTextFields has built
                // the list.
                if (_orderdetailslistitems != null)
                {
                    for (int i = 0; i < _orderdetailslistitems.Count; i++)
                    {
                        // Each value label gets its key from GetData, which replaces the
                        // single-space text that BlankOutData set.
                        _orderdetailslistitems[i].valueLabel.DatabaseKey = MyController.GetData(_orderdetailslistitems[i].fieldName);
                    }
                }
                this.labelOrderNumber.DatabaseKey = MyController.FormTitle;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught trying to fill in order details. " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Sets every value label to a single space, so the value column shows blanks until
        /// RefreshForm assigns the keys.
        /// </summary>
        void BlankOutData()
        {
            for (int i = 0; i < _orderdetailslistitems.Count; i++)
            {
                _orderdetailslistitems[i].valueLabel.Text = " ";
            }
        }

        /// <summary>
        /// Rebuilds the scroll box from scratch. The fixed fields come first, then optional fields
        /// chosen by the front-print, promised-time and Net2Retail flags. Each row is a 150-wide
        /// name label beside a 145-wide value label, which together match the 295-wide single-label
        /// rows used by the finishing section.
        /// </summary>
        void CreateOrderDetailsTextFields()
        {
            ssbOrderDetails.ResetControlList(true);
            _orderdetailslistitems = new List<OrderDetailsListItem>();

            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.OrderID));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.OrderSource));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.Priority));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.FirstName));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.LastName));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.PhoneNumber));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.Email));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.ConsumerTrackingNumber));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.TotalImages));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.ImageProcessing));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.InputSource));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.WhiteBorder));
            _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.PrintSurface));
            if (EnterOrderConfigHelper.IsFrontPrintAvailable)
            {
                _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.ClearCaption));
            }
            if (SetupPCMHelper.EnablePromisedTime)
            {
                _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.PickupTime));
                _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.EstimatedCompletionTime));
            }
            if (MyController.IsNet2Retail == true)
            {
                _orderdetailslistitems.Add(new OrderDetailsListItem(OrderDetailsTextFields.WebsiteBrandingString));
            }

            // The row index i is passed to AddControls, so each row's position follows the list
            // order built above.
            for (int i = 0; i < _orderdetailslistitems.Count; i++)
            {
                _orderdetailslistitems[i].labelDatabasekey = MyController.GetLabel(_orderdetailslistitems[i].fieldName);

                TransparentLabel fieldLabel = new TransparentLabel();
                fieldLabel.Size = new Size(150, 26);
                fieldLabel.FontCategory = TextCategory.Small;
                fieldLabel.TextAlign = ContentAlignment.TopLeft;
                fieldLabel.DatabaseKey = _orderdetailslistitems[i].labelDatabasekey;

                _orderdetailslistitems[i].valueLabel = new TransparentLabel();
                _orderdetailslistitems[i].valueLabel.Size = new Size(145, 26);
                _orderdetailslistitems[i].valueLabel.FontCategory = TextCategory.Small;
                _orderdetailslistitems[i].valueLabel.TextAlign = ContentAlignment.TopLeft;
                _orderdetailslistitems[i].valueLabel.TextColorKey = "Text.Value";

                ArrayList array = new ArrayList() { fieldLabel, _orderdetailslistitems[i].valueLabel };

                this.ssbOrderDetails.AddControls(array, i);
            }

            // Finishing info appears only when there are products and either the controller is not
            // Net2Retail or the Net2Retail setting allows it.
            if (MyController.FinishInfoNumofProducts > 0)
            {
                if (((MyController.IsNet2Retail == true) && (Net2RetailSettingsHelper.DisplayFinishingInstructions == true)) ||
                    (MyController.IsNet2Retail != true))
                {
                    ArrayList array;
                    // A blank full-width spacer row, followed by the section heading.
                    TransparentLabel fieldLabel = new TransparentLabel();
                    fieldLabel.Size = new Size(295, 26);
                    fieldLabel.DatabaseKey = " ";
                    array = new ArrayList() { fieldLabel };
                    this.ssbOrderDetails.AddControls(array);
                    fieldLabel = new TransparentLabel();
                    fieldLabel.Size = new Size(295, 26);
                    fieldLabel.FontCategory = TextCategory.Small;
                    fieldLabel.TextAlign = ContentAlignment.MiddleCenter;
                    fieldLabel.DatabaseKey = "FormOrderDetails.lblFinishingInfo";
                    array = new ArrayList() { fieldLabel };
                    this.ssbOrderDetails.AddControls(array);

                    for (int prodnum = 0; prodnum < MyController.FinishInfoNumofProducts; prodnum++)
                    {
                        // A product with no instructions gets neither a heading nor a spacer.
                        if (MyController.FinishInfoNumofInstructs(prodnum) > 0)
                        {
                            fieldLabel = new TransparentLabel();
                            fieldLabel.Size = new Size(295, 26);
                            fieldLabel.FontCategory = TextCategory.Small;
                            fieldLabel.TextAlign = ContentAlignment.TopLeft;
                            fieldLabel.DatabaseKey = MyController.FinishInfoProduct(prodnum);
                            array = new ArrayList() { fieldLabel };
                            this.ssbOrderDetails.AddControls(array);

                            for (int inum = 0; inum < MyController.FinishInfoNumofInstructs(prodnum); inum++)
                            {
                                TransparentLabel valueLabelCategory = new TransparentLabel();
                                valueLabelCategory.Size = new Size(150, 26);
                                valueLabelCategory.FontCategory = TextCategory.Small;
                                valueLabelCategory.TextAlign = ContentAlignment.TopLeft;
                                // The category is set as literal text with a two-space indent
                                // under the product heading, rather than through a DatabaseKey.
                                valueLabelCategory.Text = "  " + MyController.FinishInfoProductCategory(prodnum, inum);

                                TransparentLabel valueLabel = new TransparentLabel();
                                valueLabel.Size = new Size(145, 26);

                                valueLabel.FontCategory = TextCategory.Small;
                                valueLabel.TextAlign = ContentAlignment.TopLeft;
                                valueLabel.TextColorKey = "Text.Value";
                                valueLabel.Text = MyController.FinishInfoProductInstructs(prodnum, inum);

                                array = new ArrayList() { valueLabelCategory, valueLabel };

                                this.ssbOrderDetails.AddControls(array);
                            }
                            // A blank spacer row closes each product's block.
                            fieldLabel = new TransparentLabel();
                            fieldLabel.Size = new Size(295, 26);
                            fieldLabel.DatabaseKey = " ";
                            array = new ArrayList() { fieldLabel };
                            this.ssbOrderDetails.AddControls(array);
                        }
                    }
                }
            }
        }

        protected override void btnSaveOrder_Click(object sender, EventArgs e)
        {
            // Stops the thumbnail loader before the base save runs. The loader then logs the abort
            // in its ThreadAbortException handler.
            if (_backgroundCartLoadMinion != null)
            {
                _backgroundCartLoadMinion.Abort();
            }
            base.btnSaveOrder_Click(sender, e);
        }

        /// <summary>
        /// Cycles the step 1 through 5; a step of 6 wraps to 1. It then points the please-wait
        /// label at the key with that suffix, for example "FormOrderDetails.PleaseWait3".
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            _pleasewaitstep = _pleasewaitstep + 1;
            if (_pleasewaitstep > 5)
            {
                _pleasewaitstep = 1;
            }
            labelPleaseWait.DatabaseKey = "FormOrderDetails.PleaseWait" + _pleasewaitstep;
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.ssbOrderDetails = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // labelPleaseWait
            // 
            this.labelPleaseWait.DatabaseKey = "FormOrderDetails.PleaseWait1";
            this.labelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.labelPleaseWait.FontCategory = TextCategory.Medium;
            this.labelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.labelPleaseWait.IdentifierForControl = null;
            this.labelPleaseWait.Location = new System.Drawing.Point(31, 364);
            this.labelPleaseWait.Name = "labelPleaseWait";
            this.labelPleaseWait.Size = new System.Drawing.Size(609, 48);
            this.labelPleaseWait.StaticContentControl = true;
            this.labelPleaseWait.TabIndex = 336;
            this.labelPleaseWait.Text = "label";
            this.labelPleaseWait.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelPleaseWait.TextAlignLocked = false;
            this.labelPleaseWait.TextColorKey = null;
            this.labelPleaseWait.TextDatabaseKey = "FormOrderDetails.PleaseWait1";
            this.labelPleaseWait.TextFontCategory = TextCategory.Medium;
            this.labelPleaseWait.TextMargin = 0;
            this.labelPleaseWait.TextOpacity = ((byte)(255));
            this.labelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPleaseWait.TextUseParentText = true;
            this.labelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.labelPleaseWait.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(31, 416);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(609, 52);
            this.progressBar.TabIndex = 337;
            // 
            // ssbOrderDetails
            // 
            this.ssbOrderDetails.AllowDeselection = true;
            this.ssbOrderDetails.AllowScrollWrap = false;
            this.ssbOrderDetails.AllowSlideScrolling = false;
            this.ssbOrderDetails.BackgroundImageKey = "FormOrderEntry.orderSummaryScrollbox";
            this.ssbOrderDetails.BorderSize = 1;
            this.ssbOrderDetails.CausesValidation = false;
            this.ssbOrderDetails.DownButtonImageKey = "CommonForm.btnTinyScrollDown";
            this.ssbOrderDetails.EnhanceSlideScrollingControl = 0;
            this.ssbOrderDetails.HideScrollBar = false;
            this.ssbOrderDetails.HorizontalBuffer = 2;
            this.ssbOrderDetails.LeftMargin = 0;
            this.ssbOrderDetails.Location = new System.Drawing.Point(667, 97);
            this.ssbOrderDetails.Name = "ssbOrderDetails";
            this.ssbOrderDetails.PauseUpdating = false;
            this.ssbOrderDetails.ScrollBarAppearance = ScrollBarType.Standard;
            this.ssbOrderDetails.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this.ssbOrderDetails.ScrollingAmount = 1;
            this.ssbOrderDetails.ScrollingDirection = ScrollDirection.Vertical;
            this.ssbOrderDetails.ScrollingSpeed = 0;
            this.ssbOrderDetails.ScrollingSteps = 2;
            this.ssbOrderDetails.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this.ssbOrderDetails.SelectedRow = -1;
            this.ssbOrderDetails.SelectionAlwaysVisible = false;
            this.ssbOrderDetails.ShowSelectedRow = false;
            this.ssbOrderDetails.Size = new System.Drawing.Size(345, 423);
            this.ssbOrderDetails.TabIndex = 338;
            this.ssbOrderDetails.TopMargin = 0;
            this.ssbOrderDetails.TopRowAlwaysSelected = false;
            this.ssbOrderDetails.UpButtonImageKey = "CommonForm.btnTinyScrollUp";
            this.ssbOrderDetails.UseVerticalDivider = false;
            this.ssbOrderDetails.VerticalBuffer = 0;
            this.ssbOrderDetails.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // FormOrderDetails2
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.ssbOrderDetails);
            this.Controls.Add(this.labelPleaseWait);
            this.Controls.Add(this.progressBar);
            this.Name = "FormOrderDetails2";
            this.Controls.SetChildIndex(this.btnSaveOrder, 0);
            this.Controls.SetChildIndex(this.btnDeleteOrder, 0);
            this.Controls.SetChildIndex(this.OrderedProductList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this.ssb_images, 0);
            this.Controls.SetChildIndex(this.dlistView, 0);
            this.Controls.SetChildIndex(this.labelOrderNumber, 0);
            this.Controls.SetChildIndex(this.labelViewListTitle, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.labelPleaseWait, 0);
            this.Controls.SetChildIndex(this.ssbOrderDetails, 0);
            this.ResumeLayout(false);

        }
        #endregion
        private System.ComponentModel.IContainer components;
        private TransparentLabel labelPleaseWait;
        /// <summary>
        /// Fires every 250 ms and drives timer1_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private ProgressBar progressBar;
        /// <summary>
        /// Scroll box that holds the detail and finishing-info rows built by
        /// CreateOrderDetailsTextFields.
        /// </summary>
        private SmoothScrollBox ssbOrderDetails;
    }
}
