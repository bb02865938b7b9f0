/*
 * A Windows Forms row control that shows one order in a list: info labels for order number,
 * network ID, customer, date, source, priority and status, up to ten output columns each with a
 * status icon, and a set of image buttons whose clicks are re-raised as public events. The row's
 * background, highlight bitmap and icons are painted into a cached image. OnPaint rebuilds that
 * image whenever RefreshControl has discarded it, and the same image is exposed through
 * ITransparencyImageProvider. SetOrderView must run before SetIconState or SetOutputLabel, because
 * it sets the column count and allocates the per-column state and icon rectangles those methods
 * write. Every setter that changes painted content calls RefreshControl, which drops the cache and
 * invalidates the control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.DPS.AppObjects;
using Velneto.DPS.SimpleAlerts;
using Velneto.DPS.EnterOrder;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.SimpleOrders
{
    /// <summary>
    /// Implements ITransparencyImageProvider by handing out the same cached bitmap that OnPaint
    /// draws, so a consumer gets exactly what the row shows on screen.
    /// </summary>
    public class SimpleOrderListItemCtrl : KioskUserControlBase, ITransparencyImageProvider
    {
        #region private members
        private LoggingHelper         _log = new LoggingHelper("SimpleOrderListItemCtrl");
        /// <summary>
        /// Stays -1 until a caller assigns OrderIndex; the control stores it but does not read it
        /// itself.
        /// </summary>
        private int                   _orderIndex = -1;
        /// <summary>
        /// Number of output columns in use, set only by SetOrderView. While it is 0, before that
        /// call, SetIconState and SetOutputLabel return at once and DrawControl draws no icons.
        /// </summary>
        private int                   _nOutputColumns;
        private DPSOrderView          _eOrderView = DPSOrderView.Digital;

        /// <summary>
        /// Values double as indexes into _arrIconImages. StepNotScheduled gets no bitmap, and
        /// DrawControl skips columns in that state.
        /// </summary>
        private enum SimpleFulfillmentIcons { StepNotScheduled=0, StepScheduled, StepActive, StepComplete, StepError, StepWaitRelease, StepPaused }
        /// <summary>
        /// Must equal the number of SimpleFulfillmentIcons values, since _arrIconImages is indexed
        /// by casting the enum to int.
        /// </summary>
        private const int _nIconImages = 7;
        private const int _nSpaceBetweenColumnControls = _nMaxNumOutputColumns >> 3;
        /// <summary>
        /// Matches the ten lblOutput labels gathered in the constructor. SetOrderView walks all ten
        /// so it can hide the unused ones.
        /// </summary>
        private const int _nMaxNumOutputColumns = 10;
        /// <summary>
        /// Backing field for Hilighted. DrawControl reads it to pick the selected or normal row
        /// bitmap.
        /// </summary>
        private bool                  _bHilighted;
        /// <summary>
        /// Cached rendering of the row. Null means stale, and OnPaint rebuilds it on the next
        /// paint. This control owns the image and RefreshControl disposes it.
        /// </summary>
        private System.Drawing.Image  _image;
        /// <summary>
        /// Per-column icon state, sized to _nOutputColumns by SetOrderView and reset there to
        /// StepNotScheduled.
        /// </summary>
        private SimpleFulfillmentIcons[] _eIconStates;
        private System.Drawing.Image[] _arrIconImages;
        /// <summary>
        /// Destination rectangles for each column's icon, computed in SetOrderView from the label
        /// positions.
        /// </summary>
        private System.Drawing.Rectangle[] _arrRectIcons;
        private System.Windows.Forms.Label[] _arrOutputLabels;
        private bool                  _isPrivate = false;
        #endregion

        #region public members

        /// <summary>
        /// Each event is raised with the clicked child control as sender, not this row, and with
        /// the original EventArgs. A null event is simply not raised.
        /// </summary>
        public event EventHandler OnDetailButtonClick;
        public event EventHandler OnDeleteButtonClick;
        public event EventHandler OnTopOfQueueButtonClick;
        public event EventHandler OnPrintTrackingLabelButtonClick;
        public event EventHandler OnPrintInvoiceButtonClick;
        public event EventHandler OnMakeoverButtonClick;
        public event EventHandler OnReleaseOrderButtonClick;
        #endregion
        
        #region constructors
        public SimpleOrderListItemCtrl():base()
        {
            InitializeComponent();
            // SetLabelFonts runs right after InitializeComponent because it needs the
            // designer-created labels to exist.
            SetLabelFonts();
            _arrIconImages = new Image[_nIconImages];

            // The order of this array fixes the column index: index 0 is lblOutput1 and index 9 is
            // lblOutput10.
            _arrOutputLabels = new Label[_nMaxNumOutputColumns] { 
                                            lblOutput1, lblOutput2, lblOutput3, lblOutput4, lblOutput5, lblOutput6,
                                            lblOutput7, lblOutput8, lblOutput9, lblOutput10};

            // Any failure while loading bitmaps or setting tooltips is logged and swallowed, so
            // the control is still constructed and the language handler below is still attached.
            try
            {
                IMediaSupport ms = MediaSupport.Instance;

                /* get icon images */
                _arrIconImages[(int)SimpleFulfillmentIcons.StepActive] = ms.GetBitmap(@"FormSimpleOrdersBase.iconInProcess");
                _arrIconImages[(int)SimpleFulfillmentIcons.StepComplete] = ms.GetBitmap(@"FormSimpleOrdersBase.iconComplete");
                _arrIconImages[(int)SimpleFulfillmentIcons.StepScheduled] = ms.GetBitmap(@"FormSimpleOrdersBase.iconScheduled");
                // Waiting-for-release reuses the completed bitmap key, so those two states look
                // the same when painted.
                _arrIconImages[(int)SimpleFulfillmentIcons.StepWaitRelease] = ms.GetBitmap(@"FormSimpleOrdersBase.iconComplete");
                _arrIconImages[(int)SimpleFulfillmentIcons.StepPaused] = ms.GetBitmap(@"FormSimpleOrdersBase.iconPaused");
                _arrIconImages[(int)SimpleFulfillmentIcons.StepError] = ms.GetBitmap(@"FormSimpleOrdersBase.iconError");

                // Hilighted's setter returns early when the value is unchanged. Presetting the
                // field to true makes the assignment to false actually run, which pushes the
                // unselected state to every button and the details key and refreshes the cached
                // image.
                _bHilighted = true;		// so we can force to change
                Hilighted = false;
                SetupTooltips();
            }
            catch (Exception e)
            {
                _log.LogErr("An error occurred while initializing the control. {0}", e.ToString());
            }

            // Tooltips are rebuilt whenever the language changes. Dispose removes this handler.
            Languages.Changed += Languages_Changed;
        }

        private void Languages_Changed(object sender, EventArgs e)
        {
            SetupTooltips();
        }

        #endregion

        #region click events

        /// <summary>
        /// The details button was clicked, raise an event to the parent
        /// </summary>
        private void btnDetails_Click(object sender, EventArgs e)
        {
            if (null != OnDetailButtonClick )
            {
                this.OnDetailButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Label clicks are re-issued as a Click on the whole row, so a parent listening to this
        /// control's Click sees a click anywhere on its labels.
        /// </summary>
        private void Ctrl_Click(object sender, System.EventArgs e)
        {
            this.InvokeOnClick(this, e);
        }

        /// <summary>
        /// A double-click on a label acts like the details button, but only while that button is
        /// enabled, so disabling the button also blocks this shortcut.
        /// </summary>
        private void Ctrl_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.btnDetails.Enabled && null != OnDetailButtonClick)
            {
                OnDetailButtonClick(sender, e);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (null != OnDeleteButtonClick)
            {
                this.OnDeleteButtonClick(sender, e);
            }
        }

        private void btnTopOfQueue_Click(object sender, EventArgs e)
        {
            if (null != OnTopOfQueueButtonClick)
            {
                this.OnTopOfQueueButtonClick(sender, e);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (null != OnPrintTrackingLabelButtonClick)
            {
                this.OnPrintTrackingLabelButtonClick(sender, e);
            }
        }

        private void btnPrintInvoice_Click(object sender, EventArgs e)
        {
            if (null != OnPrintInvoiceButtonClick)
            {
                this.OnPrintInvoiceButtonClick(sender, e);
            }
        }

        private void btnMakeover_Click(object sender, EventArgs e)
        {
            if (null != OnMakeoverButtonClick)
            {
                OnMakeoverButtonClick(sender, e);
            }
        }

        private void btnReleaseOrder_Click(object sender, EventArgs e)
        {
            if (null != OnReleaseOrderButtonClick)
            {
                OnReleaseOrderButtonClick(sender, e);
            }
        }
        #endregion

        #region public properties
        public bool IsPrivate
        {
            get { return _isPrivate; }
            // SetOrderView also writes txtCustomer.Visible, so whichever of the two runs last
            // decides whether the customer label shows.
            set
            {
                _isPrivate = value;
                if (_isPrivate)
                {
                    txtCustomer.Visible = false;
                }
                else
                {
                    txtCustomer.Visible = true;
                }
            }
        }

        /// <summary>
        /// These setters only toggle visibility. In the designer layout btnTopOfQueue, btnMakeover
        /// and btnReleaseOrder all sit at x=843, so callers choose which one appears in that slot.
        /// </summary>
        public bool PrintTrackingButtonVisible
        {
            set { this.btnPrintTracking.Visible = value; }
        }

        public bool PrintInvoiceButtonVisible
        {
            set { this.btnPrintInvoice.Visible = value; }
        }

        public bool ReleaseOrderButtonVisible
        {
            set { this.btnReleaseOrder.Visible = value; }
        }

        public bool MakeoverButtonVisible
        {
            set { this.btnMakeover.Visible = value; }
        }

        public bool TopOfQueueVisible
        {
            set { this.btnTopOfQueue.Visible = value; }
        }

        public int OrderIndex
        {
            get { return _orderIndex; }
            set { _orderIndex = value; }
        }

        /// <summary>
        /// Set the state of a fulfillment icon
        /// </summary>
        /// <param name="nIcon">WHICH icon</param>
        /// <param name="eState">what kind of state</param>
        public void SetIconState(int nIcon, DPSFulfillmentIconStates eState, DPSExceptionStatus eStatus)
        {
            // Out-of-range indexes are ignored, including any call made before SetOrderView while
            // the count is still 0.
            if ((nIcon < 0)||(nIcon >= _nOutputColumns))
                return;

            // The column text is reset to black each time a state is set.
            _arrOutputLabels[nIcon].ForeColor = Color.Black;

            // Several source states map to one icon: Scheduled and IncomingPicked both give
            // StepScheduled, and TEIPaused and IncomingPause both give StepPaused. NoState or any
            // unlisted value clears the icon.
            switch (eState)
            {
                case DPSFulfillmentIconStates.InProcess:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepActive;
                        break;
                    }
                case DPSFulfillmentIconStates.Completed:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepComplete;
                        break;
                    }
                case DPSFulfillmentIconStates.Scheduled:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepScheduled;
                        break;
                    }
                case DPSFulfillmentIconStates.IncomingPicked:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepScheduled;
                        break;
                    }
                case DPSFulfillmentIconStates.Exception:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepError;
                        break;
                    }
                case DPSFulfillmentIconStates.TEIWaitingForRelease:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepWaitRelease;
                        break;
                    }
                case DPSFulfillmentIconStates.TEIPaused:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepPaused;
                        break;
                    }
                case DPSFulfillmentIconStates.IncomingPause:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepPaused;
                        break;
                    }
                case DPSFulfillmentIconStates.NoState:
                default:
                    {
                        _eIconStates[nIcon] = SimpleFulfillmentIcons.StepNotScheduled;
                        break;
                    }
            }
            // This only discards the cached image and invalidates the control. The redraw happens
            // at the next paint, so several calls in a row cost a single DrawControl.
            RefreshControl();
        }

        /// <summary>
        /// Set an output column text label
        /// </summary>
        /// <param name="nIcon">WHICH icon</param>
        public void SetOutputLabel(int nIcon, string strOutputLabel)
        {
            // Same bounds rule as SetIconState, so labels beyond the configured column count
            // cannot be shown.
            if ((nIcon < 0) || (nIcon >= _nOutputColumns))
            {
                return;
            }

            // Null or empty text hides the column label. Any other text, including whitespace,
            // shows it.
            if (strOutputLabel != null && strOutputLabel.Length > 0)
            {
                _arrOutputLabels[nIcon].Text = strOutputLabel;
                _arrOutputLabels[nIcon].Visible = true;
            }
            else
            {
                _arrOutputLabels[nIcon].Text = "";
                _arrOutputLabels[nIcon].Visible = false;
            }
            RefreshControl();
        }

        public string OrderNumber
        {
            set
            { 
                txtOrderNumber.Text = value;
            }
        }

        public string NetworkID
        {
            set
            {
                txtNetworkID.Text = value;
            }
        }

        public string CustomerInfo
        {
            set
            {
                txtCustomer.Text = value;
            }
        }

        public string Date
        {
            set 
            {
                txtDate.Text = value;
            }
        }

        public string Priority
        {
            set
            {
                txtPriority.Text = value;
            }
        }

        public string Source
        {
            set
            {
                txtSource.Text = value;
            }
        }

        /// <summary>
        /// Order Status.
        /// 
        /// Status is used by the make pickup search filter.
        /// </summary>
        public string Status
        {
            set { this.txtStatus.Text = value; }
        }

        public Boolean Hilighted
        {
            get { return _bHilighted; }
            set
            {
                // An unchanged value returns without touching the buttons or repainting; the
                // constructor relies on bypassing this check once.
                if (value == _bHilighted)
                {
                    return;
                }
                _bHilighted = value;
                this.btnDelete.Hilighted  = value;
                this.btnPrintTracking.Hilighted = value;
                this.btnPrintInvoice.Hilighted = value;
                this.btnTopOfQueue.Hilighted = value;
                this.btnMakeover.Hilighted = value;
                this.btnReleaseOrder.Hilighted = value;
                if (value == true)
                {
                    // The details button swaps its bitmap key instead of using Hilighted like the
                    // other buttons.
                    this.btnDetails.DatabaseKey = @"FormSimpleOrdersBase.btnInfoSelected";
                }
                else
                {
                    this.btnDetails.DatabaseKey = @"FormSimpleOrdersBase.btnInfo";
				}
                RefreshControl();
            }
        }

        public Boolean EnableDetailsBtn
        {
            set
            {
                btnDetails.Enabled = value;
            }
        }

        public void SetOrderView(DPSOrderView view, int nOutputColumns)
        {
            // Lays out the info labels for one view and then places the output columns to their
            // right. Help_Desk uses fixed positions and leaves nLeftOffset at 0, so its output
            // columns start at the left edge. The other views ask SimpleModeHelper which columns
            // are enabled and place each label by summing the widths of the enabled columns ahead
            // of it. Calling this again resets every icon to StepNotScheduled and clears every
            // output label.
            _eOrderView       = view;
            _nOutputColumns  = nOutputColumns;

            int nLeftOffset = 0;
            FulfillmentStepHelper fsh = new FulfillmentStepHelper(true);

            switch (_eOrderView)
            {
                case DPSOrderView.Help_Desk:
                    {
                        this.txtOrderNumber.Visible = true;
                        this.txtCustomer.Visible = true;
                        this.txtDate.Visible = true;
                        this.txtSource.Visible = true;
                        this.txtStatus.Visible = true;
                        this.txtPriority.Visible = false;
                        this.txtNetworkID.Visible = false;

                        // txtOrderNumber is resized here but keeps its designer location in every
                        // view.
                        this.txtOrderNumber.Size = new System.Drawing.Size(90, 60);

                        this.txtCustomer.Size = new System.Drawing.Size(200, 60);
                        this.txtCustomer.Location = new System.Drawing.Point(151, 0);

                        this.txtDate.Size     = new System.Drawing.Size(100, 60);
                        this.txtDate.Location = new System.Drawing.Point(352, 0);

                        this.txtSource.Size = new System.Drawing.Size(200, 60);
                        this.txtSource.Location = new System.Drawing.Point(453, 0);

                        this.txtStatus.Size = new System.Drawing.Size(100, 60);
                        this.txtStatus.Location = new System.Drawing.Point(654, 0);
                        break;
                    }
                case DPSOrderView.Manage_Orders:
                    {
                        this.txtOrderNumber.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.ORDER_NUMBER);
                        this.txtNetworkID.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.NETWORK_ID);
                        this.txtCustomer.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.NAME);
                        this.txtDate.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.SUBMIT_DATE);
                        this.txtSource.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.SOURCE);
                        // Manage_Orders never shows priority or status, whatever the column
                        // configuration says.
                        this.txtPriority.Visible = false;
                        this.txtStatus.Visible = false;
                        List<SimpleColumnInfo> manageOrdersColumns = SimpleModeHelper.Instance.GetColumnInfo(SimpleOrderView.ManageOrders);
                        this.txtNetworkID.Location = new System.Drawing.Point(GetXForInfoColumn(manageOrdersColumns, SimpleColumns.NETWORK_ID), 0);
                        this.txtCustomer.Location = new System.Drawing.Point(GetXForInfoColumn(manageOrdersColumns, SimpleColumns.NAME), 0);
                        this.txtDate.Location = new System.Drawing.Point(GetXForInfoColumn(manageOrdersColumns, SimpleColumns.SUBMIT_DATE), 0);
                        this.txtSource.Location = new System.Drawing.Point(GetXForInfoColumn(manageOrdersColumns, SimpleColumns.SOURCE), 0);
                        // nLeftOffset becomes the summed width of all enabled info columns, which
                        // is where output column 0 starts.
                        nLeftOffset = GetOrderInfoWidth(manageOrdersColumns);
                        break;
                    }

                // Handles Digital and any other view that is neither Help_Desk nor Manage_Orders.
                default:    // For Digital Orders view
                    {
                        this.txtOrderNumber.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.ORDER_NUMBER);
                        this.txtNetworkID.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.NETWORK_ID);
                        this.txtCustomer.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.NAME);
                        this.txtDate.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.SUBMIT_DATE);
                        this.txtSource.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.SOURCE);
                        this.txtPriority.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.PRIORITY);
                        this.txtStatus.Visible = false;
                        List<SimpleColumnInfo> mainOrdersColumns = SimpleModeHelper.Instance.GetColumnInfo(SimpleOrderView.MainOrders);
                        this.txtNetworkID.Location = new System.Drawing.Point(GetXForInfoColumn(mainOrdersColumns, SimpleColumns.NETWORK_ID), 0);
                        this.txtCustomer.Location = new System.Drawing.Point(GetXForInfoColumn(mainOrdersColumns, SimpleColumns.NAME), 0);
                        this.txtDate.Location = new System.Drawing.Point(GetXForInfoColumn(mainOrdersColumns, SimpleColumns.SUBMIT_DATE), 0);
                        this.txtSource.Location = new System.Drawing.Point(GetXForInfoColumn(mainOrdersColumns, SimpleColumns.SOURCE), 0);
                        this.txtPriority.Location = new System.Drawing.Point(GetXForInfoColumn(mainOrdersColumns, SimpleColumns.PRIORITY), 0);
                        nLeftOffset = GetOrderInfoWidth(mainOrdersColumns);
                        break;
                    }
                    
            }


            /* get ctrl X position start for output icon columns*/
            int nColW = 0;
           
            // Place the output icon columns
            _eIconStates     = new SimpleFulfillmentIcons[_nOutputColumns];
            _arrRectIcons   = new Rectangle[_nOutputColumns];
            // Loops over all ten labels so that labels beyond _nOutputColumns are hidden even if
            // an earlier call had shown them.
            for (int iIdx = 0; iIdx < _nMaxNumOutputColumns ; iIdx++)
            {
                if (iIdx < _nOutputColumns)
                {
                    // Columns are spaced by each label's own width. With the designer width of 70
                    // and nLeftOffset 300, column 0 sits at x=300 and column 2 at 300 + 2*70 =
                    // 440.
                    nColW = _arrOutputLabels[iIdx].Size.Width;
                    Point ptLoc = new Point(nLeftOffset + (iIdx * nColW), 0);
                    _arrOutputLabels[iIdx].Location = ptLoc;
                    // Labels start hidden and empty until SetOutputLabel supplies text.
                    _arrOutputLabels[iIdx].Text     = "";
                    _arrOutputLabels[iIdx].Visible  = false;
                    // The icon rectangle is 60 wide and 10 tall, placed 7 pixels right of and 45
                    // pixels below the label's top-left corner. For column 2 in the example above
                    // that gives (447, 45, 60, 10).
                    _arrRectIcons[iIdx]             = new Rectangle(ptLoc.X + 7, ptLoc.Y + 45, 60, _nMaxNumOutputColumns);
                    _eIconStates[iIdx]              = SimpleFulfillmentIcons.StepNotScheduled;
                }
                else
                {
                    _arrOutputLabels[iIdx].Visible = false;
                }
            }
            this.RefreshControl();
        }
        #endregion

        #region overrides
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Paints from the cached image and rebuilds it with DrawControl when RefreshControl
            // has cleared it. All errors are logged, never thrown, so a failed paint leaves the
            // area unpainted instead of ending the UI thread.
            try
            {
                if (_image != null)
                {
                    try
                    {
                        // Reading Size on a GDI+ image that can no longer be used throws, so this
                        // probe detects such an image and forces a rebuild.
                        Size szTest = _image.Size;
                    }
                    catch (Exception x)
                    {
                        _log.LogErr("The image was bad. {0}", x.ToString());
                        _image = null;
                    }
                }

                if (_image == null)
                {
                    _image = DrawControl();
                    // Tells image consumers to fetch the new bitmap. This fires only when the
                    // image was rebuilt, not on every paint.
                    RaiseImageChanged();
                }

                if (_image != null)
                {   
                    e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
                }
                else if (DesignMode)
                {
                    // Design-time placeholder, so the control stays visible in the designer when
                    // no image could be built.
                    e.Graphics.FillRectangle(Brushes.Navy, 0, 0, Size.Width, Size.Height);
                    e.Graphics.DrawString(Name, new System.Drawing.Font("Arial", 8), Brushes.White, 2, 2);
                }
            }
            catch (Exception x)
            {
                _log.LogErr("An error occurred in OnPaint(). {0}", x.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Runs at construction and on every language change, so tooltip text follows the current
        /// language.
        /// </summary>
        private void SetupTooltips()
        {
            if (ToolTipsEnabled)
            {
                SetButtonToolTipText(btnDelete, @"OrderListItem.ToolTip.DeleteOrder");

                SetButtonToolTipText(btnDetails, @"OrderListItem.ToolTip.OrderDetails");

                SetButtonToolTipText(btnMakeover, @"OrderListItem.ToolTip.Makeover");

                SetButtonToolTipText(btnPrintInvoice, @"OrderListItem.ToolTip.PrintInvoice");

                SetButtonToolTipText(btnPrintTracking, @"OrderListItem.ToolTip.PrintTrackingLabel");

                SetButtonToolTipText(btnReleaseOrder, @"OrderListItem.ToolTip.ReleaseOrder");

                SetButtonToolTipText(btnTopOfQueue, @"OrderListItem.ToolTop.TopOfQueue");
            }
            else
            {
                SetButtonToolTipText(btnDelete, null);
                SetButtonToolTipText(btnDetails, null);
                SetButtonToolTipText(btnMakeover, null);
                SetButtonToolTipText(btnPrintInvoice, null);
                SetButtonToolTipText(btnPrintTracking, null);
                SetButtonToolTipText(btnReleaseOrder, null);
                SetButtonToolTipText(btnTopOfQueue, null);
            }
        }

        /// <summary>
        /// A null or blank key clears the button's tooltip instead of looking up text.
        /// </summary>
        private void SetButtonToolTipText(ImageButton button, string textDatabaseKey)
        {
            if (button != null)
            {
                string toolTipText = null;
                if (!String.IsNullOrWhiteSpace(textDatabaseKey))
                {
                    toolTipText = MediaSupport.Instance.GetTextString(textDatabaseKey);
                }
                this.toolTips.SetToolTip(button, toolTipText);
            }
        }

        /// <summary>
        /// Always returns true, so SetupTooltips takes the localized branch.
        /// </summary>
        bool ToolTipsEnabled
        {
            get
            {
                return true;
            }
        }

		/// <summary>
		/// This method creates the image that gets displayed to the user. This will
		/// contain the background, icons, progress bar, etc. It will NOT create the Label
		/// or the Button. It will leave space for those to get inserted.
		/// </summary>
        private System.Drawing.Image DrawControl()
		{
			// Starts from the background returned by GuiUtils.GetBackground, copies the row bitmap
			// into the top-left corner, then stretches each column's icon into its rectangle from
			// _arrRectIcons. If an exception occurs partway, it is logged and whatever img already
			// holds is returned, which may be partly drawn or null; OnPaint handles a null result.
			Image img = null;
			Graphics graphics = null;
			try
			{
				img  = GuiUtils.GetBackground(this, false);
                graphics = Graphics.FromImage(img);

                string strRowKey = "";
                // The choice of row bitmap is remade on every rebuild, which is why the Hilighted
                // setter calls RefreshControl.
                if (_bHilighted)
                {
                    strRowKey = @"FormSimpleOrdersBase.imgOrderListRowSelected";
                }
                else
                {
                    strRowKey = @"FormSimpleOrdersBase.imgOrderListRow";
                }
                Image imgRow = MediaSupport.Instance.GetBitmap(strRowKey);
                // Source and destination rectangles are identical, so the row bitmap is drawn
                // unscaled at its native size.
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, imgRow.Width, imgRow.Height);
                graphics.DrawImage(imgRow, rect, rect, GraphicsUnit.Pixel);

                //
                // Calculate where to draw icons
                //
                for (int iIdx = 0; iIdx < _nOutputColumns; iIdx++)
                {
                    // Skips StepNotScheduled, whose slot in _arrIconImages is never filled.
                    if (_eIconStates[iIdx] != SimpleFulfillmentIcons.StepNotScheduled)
                    {
                        Image imgIcon = _arrIconImages[(int)_eIconStates[iIdx]];
                        System.Drawing.Rectangle rectIcon = new System.Drawing.Rectangle(0, 0, imgIcon.Width, imgIcon.Height);
                        graphics.DrawImage(imgIcon, _arrRectIcons[iIdx], rectIcon, GraphicsUnit.Pixel);
                    }
                }
            }
            catch (Exception x)
            {
                _log.LogErr("An error occurred while drawing the image of the control. {0}", x.ToString());
            }

            // Graphics is disposed outside the try, so it is released whether or not drawing
            // failed. The image itself is handed to the caller.
            if (graphics != null)
			{
				graphics.Dispose();
			}			

			return img;
		}

        /// <summary>
        /// set the new image that draws the control
        /// </summary>
        private void RefreshControl()
        {
			// Disposes the cached image and nulls it so OnPaint rebuilds it, resets BackColor from
			// the media color key with white as the fallback, then invalidates. A dispose error is
			// logged and the reference is dropped anyway.
			try
			{
                if (_image != null)
                {
                    _image.Dispose();
                }
            }
			catch (Exception x)
			{
				_log.LogErr("An error occurred while disposing on an image. {0}", x.ToString());
			}
			_image = null;

            BackColor = MediaSupport.Instance.GetColor(@"Text.White", Color.White);

            base.Invalidate();
        }

        /// <summary>
        /// Given the list of 
        /// </summary>
        /// <param name="lstColumns">The list of columns for the view</param>
        /// <param name="col">The column to get the X coordinate for</param>
        /// <returns>the X coordinate where the control for the specified column should be placed</returns>
        protected int GetXForInfoColumn(List<SimpleColumnInfo> lstColumns, SimpleColumns col)
        {
            // Walks the view's columns in configured order, adding width + 1 for every enabled
            // column before the requested one. Each width comes from the first child control whose
            // Name contains that column's ListControlName. The target's own Enabled flag is not
            // checked. Example: an enabled order number of width 75 ahead of NETWORK_ID gives X =
            // 76. A column absent from the list gets 2000, past the 960-pixel row width, so it is
            // out of view; an exception gives 0.
            int X = 0;
            try
            {
                foreach (SimpleColumnInfo info in lstColumns)
                {
                    if (info.Column == col)
                    {
                        return X;
                    }
                    if (info.Enabled)
                    {
                        string ctrlName = info.ListControlName;
                        foreach (Control ctrl in Controls)
                        {
                            if (ctrl.Name.Contains(ctrlName))
                            {
                                X += ctrl.Width + 1;
                                break;
                            }
                        }
                    }
                }
                _log.LogErr("Did not find configuration data for column:{0} and order view:{1}. The column will be hidden.", col.ToString(), SimpleOrderView.MainOrders.ToString());
                X = 2000;
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while calculating location of column:{0}. {1}", col.ToString(), x.ToString());
                X = 0;
            }
            return X;
        }

        /// <summary>
        /// Return the width of the control area that the info columns occupy
        /// </summary>
        /// <example>The first lblOutput column should be placed at X coordinate = ReturnValue</example>
        /// <returns>the X coordinate where the control should be placed</returns>
        protected int GetOrderInfoWidth(List<SimpleColumnInfo> lstColumns)
        {
            // Sums width + 1 over every enabled column that has a matching child control. For
            // example, enabled widths 75, 100 and 95 give 76 + 101 + 96 = 273. Enabled columns
            // with no matching control add nothing, and an exception yields 0.
            int width = 0;
            try
            {
                foreach (SimpleColumnInfo info in lstColumns)
                {
                    if (info.Enabled)
                    {
                        string ctrlName = info.ListControlName;
                        foreach (Control ctrl in Controls)
                        {
                            if (ctrl.Name.Contains(ctrlName))
                            {
                                width += ctrl.Width + 1;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                _log.LogErr("Exception occurred while calculating the width or the order information columns. {0}", x.ToString());
                width = 0;
            }
            return width;
        }

        private void SetLabelFonts()
        {
            // One font category is applied to every info and output label, so all column text
            // shares the same font.
            System.Drawing.Font colFont = MediaSupport.Instance.GetFontForCategory(TextCategory.ColumnSimpleOrder);
            this.txtPriority.Font = colFont;
            this.txtCustomer.Font = colFont;
            this.txtDate.Font = colFont;
            this.txtSource.Font = colFont;
            this.txtStatus.Font = colFont;
            this.txtOrderNumber.Font = colFont;
            this.txtNetworkID.Font = colFont;
            this.lblOutput1.Font = colFont;
            this.lblOutput2.Font = colFont;
            this.lblOutput3.Font = colFont;
            this.lblOutput4.Font = colFont;
            this.lblOutput5.Font = colFont;
            this.lblOutput6.Font = colFont;
            this.lblOutput7.Font = colFont;
            this.lblOutput8.Font = colFont;
            this.lblOutput9.Font = colFont;
            this.lblOutput10.Font = colFont;
            this.lblFirstColumn.Font = colFont;
        }

        #region ITransparencyImageProvider
		/// <summary>
		/// Calls Update so that any pending invalid region is painted at once, which runs OnPaint
		/// and rebuilds _image before it is returned.
		/// </summary>
		public System.Drawing.Image Image { get { Update(); return _image; } }

        public event EventHandler ImageChanged;

        /// <summary>
        /// Raised with null EventArgs, only from OnPaint after a rebuild.
        /// </summary>
        void RaiseImageChanged()
        {
            if (ImageChanged != null)
                ImageChanged(this, null);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the handler added in the constructor so the language source no longer
                // refers to this control. The designer components, including the tooltip, are
                // disposed next.
                Languages.Changed -= Languages_Changed;
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer layout for a 960x60 row: info labels across the left, output labels hidden
        /// until SetOrderView moves them, and image buttons on the right. Most labels forward Click
        /// and DoubleClick to Ctrl_Click and Ctrl_DoubleClick, and each button wires its own
        /// handler. lblFirstColumn, txtStatus and lblOutput6 through lblOutput10 have no click
        /// wiring.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtPriority = new System.Windows.Forms.Label();
            this.txtCustomer = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.Label();
            this.txtSource = new System.Windows.Forms.Label();
            this.lblOutput1 = new System.Windows.Forms.Label();
            this.lblOutput2 = new System.Windows.Forms.Label();
            this.lblOutput3 = new System.Windows.Forms.Label();
            this.btnDetails = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblEnd = new System.Windows.Forms.Label();
            this.lblOutput4 = new System.Windows.Forms.Label();
            this.lblOutput5 = new System.Windows.Forms.Label();
            this.btnPrintTracking = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnTopOfQueue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDelete = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.txtOrderNumber = new System.Windows.Forms.Label();
            this.btnPrintInvoice = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnMakeover = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnReleaseOrder = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.txtNetworkID = new System.Windows.Forms.Label();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.lblFirstColumn = new System.Windows.Forms.Label();
            this.lblOutput6 = new System.Windows.Forms.Label();
            this.lblOutput7 = new System.Windows.Forms.Label();
            this.lblOutput8 = new System.Windows.Forms.Label();
            this.lblOutput9 = new System.Windows.Forms.Label();
            this.lblOutput10 = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtPriority
            // 
            this.txtPriority.BackColor = System.Drawing.Color.Transparent;
            this.txtPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtPriority.Location = new System.Drawing.Point(485, 0);
            this.txtPriority.Name = "txtPriority";
            this.txtPriority.Size = new System.Drawing.Size(75, 60);
            this.txtPriority.TabIndex = 1;
            this.txtPriority.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtPriority.Click += new System.EventHandler(this.Ctrl_Click);
            this.txtPriority.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // txtCustomer
            // 
            this.txtCustomer.BackColor = System.Drawing.Color.Transparent;
            this.txtCustomer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtCustomer.Location = new System.Drawing.Point(212, 0);
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.Size = new System.Drawing.Size(100, 60);
            this.txtCustomer.TabIndex = 2;
            this.txtCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtCustomer.Click += new System.EventHandler(this.Ctrl_Click);
            this.txtCustomer.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // txtDate
            // 
            this.txtDate.BackColor = System.Drawing.Color.Transparent;
            this.txtDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtDate.Location = new System.Drawing.Point(313, 0);
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(95, 60);
            this.txtDate.TabIndex = 3;
            this.txtDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtDate.Click += new System.EventHandler(this.Ctrl_Click);
            this.txtDate.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // txtSource
            // 
            this.txtSource.BackColor = System.Drawing.Color.Transparent;
            this.txtSource.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtSource.Location = new System.Drawing.Point(409, 0);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(75, 60);
            this.txtSource.TabIndex = 4;
            this.txtSource.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtSource.UseMnemonic = false;
            this.txtSource.Click += new System.EventHandler(this.Ctrl_Click);
            this.txtSource.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // lblOutput1
            // 
            this.lblOutput1.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput1.Location = new System.Drawing.Point(484, 0);
            this.lblOutput1.Name = "lblOutput1";
            this.lblOutput1.Size = new System.Drawing.Size(70, 60);
            this.lblOutput1.TabIndex = 5;
            this.lblOutput1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput1.Visible = false;
            this.lblOutput1.Click += new System.EventHandler(this.Ctrl_Click);
            this.lblOutput1.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // lblOutput2
            // 
            this.lblOutput2.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput2.Location = new System.Drawing.Point(554, 0);
            this.lblOutput2.Name = "lblOutput2";
            this.lblOutput2.Size = new System.Drawing.Size(70, 60);
            this.lblOutput2.TabIndex = 6;
            this.lblOutput2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput2.Visible = false;
            this.lblOutput2.Click += new System.EventHandler(this.Ctrl_Click);
            this.lblOutput2.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // lblOutput3
            // 
            this.lblOutput3.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput3.Location = new System.Drawing.Point(624, 0);
            this.lblOutput3.Name = "lblOutput3";
            this.lblOutput3.Size = new System.Drawing.Size(70, 60);
            this.lblOutput3.TabIndex = 7;
            this.lblOutput3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput3.Visible = false;
            this.lblOutput3.Click += new System.EventHandler(this.Ctrl_Click);
            this.lblOutput3.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // btnDetails
            // 
            this.btnDetails.BorderColor = System.Drawing.Color.Red;
            this.btnDetails.BorderVisible = false;
            this.btnDetails.BorderWidth = 1;
            this.btnDetails.DatabaseKey = "FormSimpleOrdersBase.btnInfo";
            this.btnDetails.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnDetails.Hilighted = false;
            this.btnDetails.IdentifierForControl = null;
            this.btnDetails.Location = new System.Drawing.Point(0, 0);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.SecureLogging = false;
            this.btnDetails.Size = new System.Drawing.Size(35, 60);
            this.btnDetails.StaticContentControl = true;
            this.btnDetails.TabIndex = 10;
            this.btnDetails.Text = "imageButton1";
            this.btnDetails.TextAlignLocked = false;
            this.btnDetails.TextColorKey = null;
            this.btnDetails.TextDatabaseKey = null;
            this.btnDetails.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnDetails.TextMargin = 0;
            this.btnDetails.TextOpacity = 255;
            this.btnDetails.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDetails.TextUseParentText = false;
            this.btnDetails.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // lblEnd
            // 
            this.lblEnd.BackColor = System.Drawing.Color.Transparent;
            this.lblEnd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblEnd.Location = new System.Drawing.Point(913, 0);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(46, 60);
            this.lblEnd.TabIndex = 140;
            this.lblEnd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEnd.Click += new System.EventHandler(this.Ctrl_Click);
            this.lblEnd.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // lblOutput4
            // 
            this.lblOutput4.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput4.Location = new System.Drawing.Point(710, 0);
            this.lblOutput4.Name = "lblOutput4";
            this.lblOutput4.Size = new System.Drawing.Size(70, 60);
            this.lblOutput4.TabIndex = 141;
            this.lblOutput4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput4.Visible = false;
            this.lblOutput4.Click += new System.EventHandler(this.Ctrl_Click);
            this.lblOutput4.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // lblOutput5
            // 
            this.lblOutput5.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput5.Location = new System.Drawing.Point(780, 0);
            this.lblOutput5.Name = "lblOutput5";
            this.lblOutput5.Size = new System.Drawing.Size(70, 60);
            this.lblOutput5.TabIndex = 142;
            this.lblOutput5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput5.Visible = false;
            this.lblOutput5.Click += new System.EventHandler(this.Ctrl_Click);
            this.lblOutput5.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // btnPrintTracking
            // 
            this.btnPrintTracking.BorderColor = System.Drawing.Color.Red;
            this.btnPrintTracking.BorderVisible = false;
            this.btnPrintTracking.BorderWidth = 1;
            this.btnPrintTracking.DatabaseKey = "FormSimpleOrdersBase.btnPrint";
            this.btnPrintTracking.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnPrintTracking.Hilighted = false;
            this.btnPrintTracking.IdentifierForControl = null;
            this.btnPrintTracking.Location = new System.Drawing.Point(808, 0);
            this.btnPrintTracking.Name = "btnPrintTracking";
            this.btnPrintTracking.SecureLogging = false;
            this.btnPrintTracking.Size = new System.Drawing.Size(35, 60);
            this.btnPrintTracking.StaticContentControl = true;
            this.btnPrintTracking.TabIndex = 143;
            this.btnPrintTracking.Text = "imageButton1";
            this.btnPrintTracking.TextAlignLocked = false;
            this.btnPrintTracking.TextColorKey = null;
            this.btnPrintTracking.TextDatabaseKey = null;
            this.btnPrintTracking.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnPrintTracking.TextMargin = 0;
            this.btnPrintTracking.TextOpacity = 255;
            this.btnPrintTracking.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPrintTracking.TextUseParentText = false;
            this.btnPrintTracking.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPrintTracking.UseVisualStyleBackColor = true;
            this.btnPrintTracking.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnTopOfQueue
            // 
            this.btnTopOfQueue.BorderColor = System.Drawing.Color.Red;
            this.btnTopOfQueue.BorderVisible = false;
            this.btnTopOfQueue.BorderWidth = 1;
            this.btnTopOfQueue.DatabaseKey = "FormSimpleOrdersBase.btnTopOfQueue";
            this.btnTopOfQueue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnTopOfQueue.Hilighted = false;
            this.btnTopOfQueue.IdentifierForControl = null;
            this.btnTopOfQueue.Location = new System.Drawing.Point(843, 0);
            this.btnTopOfQueue.Name = "btnTopOfQueue";
            this.btnTopOfQueue.SecureLogging = false;
            this.btnTopOfQueue.Size = new System.Drawing.Size(35, 60);
            this.btnTopOfQueue.StaticContentControl = true;
            this.btnTopOfQueue.TabIndex = 144;
            this.btnTopOfQueue.Text = "imageButton1";
            this.btnTopOfQueue.TextAlignLocked = false;
            this.btnTopOfQueue.TextColorKey = null;
            this.btnTopOfQueue.TextDatabaseKey = null;
            this.btnTopOfQueue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnTopOfQueue.TextMargin = 0;
            this.btnTopOfQueue.TextOpacity = 255;
            this.btnTopOfQueue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnTopOfQueue.TextUseParentText = false;
            this.btnTopOfQueue.Trimming = System.Drawing.StringTrimming.Word;
            this.btnTopOfQueue.UseVisualStyleBackColor = true;
            this.btnTopOfQueue.Click += new System.EventHandler(this.btnTopOfQueue_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BorderColor = System.Drawing.Color.Red;
            this.btnDelete.BorderVisible = false;
            this.btnDelete.BorderWidth = 1;
            this.btnDelete.DatabaseKey = "FormSimpleOrdersBase.btnDelete";
            this.btnDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnDelete.Hilighted = false;
            this.btnDelete.IdentifierForControl = null;
            this.btnDelete.Location = new System.Drawing.Point(878, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.SecureLogging = false;
            this.btnDelete.Size = new System.Drawing.Size(35, 60);
            this.btnDelete.StaticContentControl = true;
            this.btnDelete.TabIndex = 145;
            this.btnDelete.Text = "imageButton1";
            this.btnDelete.TextAlignLocked = false;
            this.btnDelete.TextColorKey = null;
            this.btnDelete.TextDatabaseKey = null;
            this.btnDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnDelete.TextMargin = 0;
            this.btnDelete.TextOpacity = 255;
            this.btnDelete.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDelete.TextUseParentText = false;
            this.btnDelete.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // txtOrderNumber
            // 
            this.txtOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.txtOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtOrderNumber.Location = new System.Drawing.Point(35, 0);
            this.txtOrderNumber.Name = "txtOrderNumber";
            this.txtOrderNumber.Size = new System.Drawing.Size(75, 60);
            this.txtOrderNumber.TabIndex = 146;
            this.txtOrderNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtOrderNumber.Click += new System.EventHandler(this.Ctrl_Click);
            this.txtOrderNumber.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // btnPrintInvoice
            // 
            this.btnPrintInvoice.BorderColor = System.Drawing.Color.Red;
            this.btnPrintInvoice.BorderVisible = false;
            this.btnPrintInvoice.BorderWidth = 1;
            this.btnPrintInvoice.DatabaseKey = "FormSimpleOrdersBase.btnPrintInvoice";
            this.btnPrintInvoice.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnPrintInvoice.Hilighted = false;
            this.btnPrintInvoice.IdentifierForControl = null;
            this.btnPrintInvoice.Location = new System.Drawing.Point(773, 0);
            this.btnPrintInvoice.Name = "btnPrintInvoice";
            this.btnPrintInvoice.SecureLogging = false;
            this.btnPrintInvoice.Size = new System.Drawing.Size(35, 60);
            this.btnPrintInvoice.StaticContentControl = true;
            this.btnPrintInvoice.TabIndex = 147;
            this.btnPrintInvoice.Text = "imageButton1";
            this.btnPrintInvoice.TextAlignLocked = false;
            this.btnPrintInvoice.TextColorKey = null;
            this.btnPrintInvoice.TextDatabaseKey = null;
            this.btnPrintInvoice.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnPrintInvoice.TextMargin = 0;
            this.btnPrintInvoice.TextOpacity = 255;
            this.btnPrintInvoice.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPrintInvoice.TextUseParentText = false;
            this.btnPrintInvoice.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPrintInvoice.UseVisualStyleBackColor = true;
            this.btnPrintInvoice.Click += new System.EventHandler(this.btnPrintInvoice_Click);
            // 
            // btnMakeover
            // 
            this.btnMakeover.BorderColor = System.Drawing.Color.Red;
            this.btnMakeover.BorderVisible = false;
            this.btnMakeover.BorderWidth = 1;
            this.btnMakeover.DatabaseKey = "FormSimpleOrdersBase.btnMakeover";
            this.btnMakeover.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnMakeover.Hilighted = false;
            this.btnMakeover.IdentifierForControl = null;
            this.btnMakeover.Location = new System.Drawing.Point(843, 0);
            this.btnMakeover.Name = "btnMakeover";
            this.btnMakeover.SecureLogging = false;
            this.btnMakeover.Size = new System.Drawing.Size(35, 60);
            this.btnMakeover.StaticContentControl = true;
            this.btnMakeover.TabIndex = 148;
            this.btnMakeover.Text = "imageButton1";
            this.btnMakeover.TextAlignLocked = false;
            this.btnMakeover.TextColorKey = null;
            this.btnMakeover.TextDatabaseKey = null;
            this.btnMakeover.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnMakeover.TextMargin = 0;
            this.btnMakeover.TextOpacity = 255;
            this.btnMakeover.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnMakeover.TextUseParentText = false;
            this.btnMakeover.Trimming = System.Drawing.StringTrimming.Word;
            this.btnMakeover.UseVisualStyleBackColor = true;
            this.btnMakeover.Click += new System.EventHandler(this.btnMakeover_Click);
            // 
            // btnReleaseOrder
            // 
            this.btnReleaseOrder.BorderColor = System.Drawing.Color.Red;
            this.btnReleaseOrder.BorderVisible = false;
            this.btnReleaseOrder.BorderWidth = 1;
            this.btnReleaseOrder.DatabaseKey = "FormSimpleOrdersBase.btnRelease";
            this.btnReleaseOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnReleaseOrder.Hilighted = false;
            this.btnReleaseOrder.IdentifierForControl = null;
            this.btnReleaseOrder.Location = new System.Drawing.Point(843, 0);
            this.btnReleaseOrder.Name = "btnReleaseOrder";
            this.btnReleaseOrder.SecureLogging = false;
            this.btnReleaseOrder.Size = new System.Drawing.Size(35, 60);
            this.btnReleaseOrder.StaticContentControl = true;
            this.btnReleaseOrder.TabIndex = 149;
            this.btnReleaseOrder.Text = "imageButton1";
            this.btnReleaseOrder.TextAlignLocked = false;
            this.btnReleaseOrder.TextColorKey = null;
            this.btnReleaseOrder.TextDatabaseKey = null;
            this.btnReleaseOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnReleaseOrder.TextMargin = 0;
            this.btnReleaseOrder.TextOpacity = 255;
            this.btnReleaseOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnReleaseOrder.TextUseParentText = false;
            this.btnReleaseOrder.Trimming = System.Drawing.StringTrimming.Word;
            this.btnReleaseOrder.UseVisualStyleBackColor = true;
            this.btnReleaseOrder.Click += new System.EventHandler(this.btnReleaseOrder_Click);
            // 
            // txtNetworkID
            // 
            this.txtNetworkID.BackColor = System.Drawing.Color.Transparent;
            this.txtNetworkID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtNetworkID.Location = new System.Drawing.Point(111, 0);
            this.txtNetworkID.Name = "txtNetworkID";
            this.txtNetworkID.Size = new System.Drawing.Size(100, 60);
            this.txtNetworkID.TabIndex = 150;
            this.txtNetworkID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtNetworkID.Click += new System.EventHandler(this.Ctrl_Click);
            this.txtNetworkID.DoubleClick += new System.EventHandler(this.Ctrl_DoubleClick);
            // 
            // lblFirstColumn
            // 
            this.lblFirstColumn.BackColor = System.Drawing.Color.Transparent;
            this.lblFirstColumn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblFirstColumn.Location = new System.Drawing.Point(0, 0);
            this.lblFirstColumn.Name = "lblFirstColumn";
            this.lblFirstColumn.Size = new System.Drawing.Size(110, 60);
            this.lblFirstColumn.TabIndex = 151;
            this.lblFirstColumn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOutput6
            // 
            this.lblOutput6.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput6.Location = new System.Drawing.Point(550, 0);
            this.lblOutput6.Name = "lblOutput6";
            this.lblOutput6.Size = new System.Drawing.Size(70, 60);
            this.lblOutput6.TabIndex = 152;
            this.lblOutput6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput6.Visible = false;
            // 
            // lblOutput7
            // 
            this.lblOutput7.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput7.Location = new System.Drawing.Point(500, 0);
            this.lblOutput7.Name = "lblOutput7";
            this.lblOutput7.Size = new System.Drawing.Size(70, 60);
            this.lblOutput7.TabIndex = 153;
            this.lblOutput7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput7.Visible = false;
            // 
            // lblOutput8
            // 
            this.lblOutput8.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput8.Location = new System.Drawing.Point(445, 0);
            this.lblOutput8.Name = "lblOutput8";
            this.lblOutput8.Size = new System.Drawing.Size(70, 60);
            this.lblOutput8.TabIndex = 154;
            this.lblOutput8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput8.Visible = false;
            // 
            // lblOutput9
            // 
            this.lblOutput9.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput9.Location = new System.Drawing.Point(453, 0);
            this.lblOutput9.Name = "lblOutput9";
            this.lblOutput9.Size = new System.Drawing.Size(70, 60);
            this.lblOutput9.TabIndex = 155;
            this.lblOutput9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput9.Visible = false;
            // 
            // lblOutput10
            // 
            this.lblOutput10.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOutput10.Location = new System.Drawing.Point(453, 0);
            this.lblOutput10.Name = "lblOutput10";
            this.lblOutput10.Size = new System.Drawing.Size(70, 60);
            this.lblOutput10.TabIndex = 156;
            this.lblOutput10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOutput10.Visible = false;
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.Color.Transparent;
            this.txtStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtStatus.Location = new System.Drawing.Point(654, 0);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(75, 60);
            this.txtStatus.TabIndex = 157;
            this.txtStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SimpleOrderListItemCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.lblOutput10);
            this.Controls.Add(this.lblOutput9);
            this.Controls.Add(this.lblOutput8);
            this.Controls.Add(this.lblOutput7);
            this.Controls.Add(this.lblOutput6);
            this.Controls.Add(this.txtOrderNumber);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.lblFirstColumn);
            this.Controls.Add(this.txtNetworkID);
            this.Controls.Add(this.btnReleaseOrder);
            this.Controls.Add(this.btnMakeover);
            this.Controls.Add(this.btnPrintInvoice);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnTopOfQueue);
            this.Controls.Add(this.btnPrintTracking);
            this.Controls.Add(this.lblOutput5);
            this.Controls.Add(this.lblOutput4);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.lblOutput3);
            this.Controls.Add(this.lblOutput2);
            this.Controls.Add(this.lblOutput1);
            this.Controls.Add(this.txtSource);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.txtCustomer);
            this.Controls.Add(this.txtPriority);
            this.Name = "SimpleOrderListItemCtrl";
            this.Size = new System.Drawing.Size(960, 60);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Container that owns the tooltip; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label txtPriority;
        private System.Windows.Forms.Label txtCustomer;
        private System.Windows.Forms.Label txtDate;
        private System.Windows.Forms.Label txtSource;
        private System.Windows.Forms.Label lblOutput1;
        private System.Windows.Forms.Label lblOutput2;
        private System.Windows.Forms.Label lblOutput3;
        /// <summary>
        /// The action buttons are public fields, so other code can reach them directly as well as
        /// through the visibility setters.
        /// </summary>
        public Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDetails;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.Label lblOutput4;
        private System.Windows.Forms.Label lblOutput5;
        public Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPrintTracking;
        public Velneto.RetailPlatform.Gui.WinForm.ImageButton btnTopOfQueue;
        public Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDelete;
        private System.Windows.Forms.Label txtOrderNumber;
        public Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPrintInvoice;
        public Velneto.RetailPlatform.Gui.WinForm.ImageButton btnMakeover;
        public Velneto.RetailPlatform.Gui.WinForm.ImageButton btnReleaseOrder;
        private System.Windows.Forms.Label txtNetworkID;
        /// <summary>
        /// Shared tooltip provider. SetButtonToolTipText assigns or clears its text for each
        /// button.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.Label lblFirstColumn;
        private System.Windows.Forms.Label lblOutput6;
        private System.Windows.Forms.Label lblOutput7;
        private System.Windows.Forms.Label lblOutput8;
        private System.Windows.Forms.Label lblOutput9;
        private System.Windows.Forms.Label lblOutput10;
        private System.Windows.Forms.Label txtStatus;
    }
}
