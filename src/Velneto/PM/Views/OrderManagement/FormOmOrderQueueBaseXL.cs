/*
 * Shows a paged, touch-driven list of queued orders, seven rows at a time, and lets the operator
 * select orders and run up to four task actions on them. All order data comes through
 * MyController, which in DebugMode with no controller falls back to a built-in controller that
 * reports zero orders. The constructor reads view settings. KioskViewActivated restores the page
 * and the selection from the controller, fills the rows through RefreshView and starts the
 * periodic refresh timer. Touch handlers change m_nFirstItem (index of the top row) or
 * m_selectedIdxs (absolute order indices), then redraw. A dictionary keyed by order id tracks the
 * privacy of completed orders and limits which selected orders task buttons 1 and 3 act on.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.OrderManagementSupport;
using System.Collections.Generic;


namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Summary description for FormOmOrderQueueBaseXL.
	/// </summary>
    public partial class FormOmOrderQueueBaseXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, INavigationPanelReflectionSettings
	{
        /// <summary>
        /// Created in the constructor with the form name; the catch blocks in LoadFromViewXml and
        /// RefreshView rely on it already being set.
        /// </summary>
        private LoggingHelper _logger;
        /// <summary>
        /// Absolute indices into the controller's order list, not row positions on screen. On
        /// activation it holds whatever list object the controller returned, not a copy, so later
        /// Add, Remove and Clear calls act on that same object.
        /// </summary>
        private ArrayList m_selectedIdxs;
        /// <summary>
        /// Index of the order shown in the top row. Activation and the paging buttons set it to
        /// multiples of NUM_DISPLAY_PER_PAGE, but the track bar can set any value from 0 to the
        /// order count.
        /// </summary>
        private int m_nFirstItem;
        /// <summary>
        /// Rows per page. It must match the seven controls placed in _arrJobGroupList, since
        /// RefreshView indexes that array from 0 to this value minus one.
        /// </summary>
        const int NUM_DISPLAY_PER_PAGE = 7;
        /// <summary>
        /// Built on first use by MyController and then reused for the life of the form.
        /// </summary>
        private DummyController _dummy;

        /// <summary>
        /// With a controller set, returns it cast with "as", which gives null if it does not
        /// implement IController. Only when Controller is null and DebugMode is on does it return
        /// the lazily built DummyController.
        /// </summary>
        private FormOmOrderQueueBase.IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                return Controller as FormOmOrderQueueBase.IController;
            }
        }

		/// <summary>
		/// InitializeComponent must run before the row array is built, because the array holds the
		/// designer-created controls. LoadFromViewXml runs after _logger exists because its catch
		/// block logs.
		/// </summary>
		public FormOmOrderQueueBaseXL(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            _logger = new LoggingHelper(myFormName);
            // Array order is screen order: row n shows order m_nFirstItem + n. The numbered touch
            // handlers below pass 0 to 6 to match.
            _arrJobGroupList = new OmJobGroupCtrlXL[] { omJobGroupCtrl1, omJobGroupCtrl2, omJobGroupCtrl3, 
                                                        omJobGroupCtrl4, omJobGroupCtrl5, omJobGroupCtrl6, 
                                                        omJobGroupCtrl7 };

            LoadFromViewXml(viewSettings);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Track bar handlers are unhooked only on an explicit dispose, before the designer
			// components are released.
			if( disposing )
			{
                trackBar.Click -= new System.EventHandler(this.trackBar_Click);
                trackBar.ValueModified -= new System.EventHandler(this.trackBar_ValueModified);
                if (components != null)
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Text and icon keys fall back to the DEF_ constants when an attribute is missing or
        /// empty. The numeric and flag attributes keep their field initializer values when absent.
        /// </summary>
        private void LoadFromViewXml(ViewSettings viewSettings)
        {
            SetStringTextFromViewXml(viewSettings, ref _qlistOrdersRangeKey, "QueueListRangeTextKey", DEF_QLIST_RANGE_TEXT_KEY);
            SetStringTextFromViewXml(viewSettings, ref _qlistSelectedOrdersKey, "QueueListSelectedTextKey", DEF_QLIST_SELECTED_TEXT_KEY);
            SetLabelTextFromViewXml (viewSettings, this._queueListColumn1Label, "QueueListCol1TextKey",   DEF_QLIST_COL1_TEXT_KEY);
            SetLabelTextFromViewXml (viewSettings, this._queueListColumn2Label, "QueueListCol2TextKey",   DEF_QLIST_COL2_TEXT_KEY);
            SetLabelTextFromViewXml (viewSettings, this._queueListColumn3Label, "QueueListCol3TextKey",   DEF_QLIST_COL3_TEXT_KEY);
            SetLabelTextFromViewXml (viewSettings, this._queueListColumn4Label, "QueueListCol4TextKey",   DEF_QLIST_COL4_TEXT_KEY);
            SetLabelTextFromViewXml (viewSettings, this._queueListColumn5Label, "QueueListCol5TextKey",   DEF_QLIST_COL5_TEXT_KEY);
            SetLabelTextFromViewXml (viewSettings, this._tasksHeadingLabel,     "TaskListHeadingTextKey", DEF_TLIST_HEAD_TEXT_KEY);
            SetButtonFromViewXml    (viewSettings, this._tasksButton1Button,    "TaskListButton1IconKey", DEF_TLIST_BUT1_ICON_KEY, "TaskListButton1TextKey", DEF_TLIST_BUT1_TEXT_KEY);
            SetButtonFromViewXml    (viewSettings, this._tasksButton2Button,    "TaskListButton2IconKey", DEF_TLIST_BUT2_ICON_KEY, "TaskListButton2TextKey", DEF_TLIST_BUT2_TEXT_KEY);
            SetButtonFromViewXml    (viewSettings, this._tasksButton3Button,    "TaskListButton3IconKey", DEF_TLIST_BUT3_ICON_KEY, "TaskListButton3TextKey", DEF_TLIST_BUT3_TEXT_KEY);
            SetButtonFromViewXml    (viewSettings, this._tasksButton4Button,    "TaskListButton4IconKey", DEF_TLIST_BUT4_ICON_KEY, "TaskListButton4TextKey", DEF_TLIST_BUT4_TEXT_KEY);
            
            // Pick up view xml parameters for setting values that cannot be set with an object in the view
            try
            {
                // A single try covers every attribute read below. For example, a
                // RefreshTimeInSeconds of "abc" makes int.Parse throw, a warning is logged, and
                // every later attribute is skipped and keeps its default.
                string temp = viewSettings.Navigator.GetAttribute(_refreshTimerViewXmlName, "");
                if (temp != null && temp.Length > 0)
                {
                    // A value of 0 stops the timer from getting a Tick handler. A value of 15
                    // gives a 15000 ms interval in RefreshTimer.
                    _refreshTimerInSeconds = int.Parse(temp);
                }
                temp = viewSettings.Navigator.GetAttribute("ClaimIdMaxLen", "");
                if (temp != null && temp.Length > 0)
                {
                    // FmtStr uses this to cut the claim number shown in each row.
                    m_claimIdLen = int.Parse(temp);
                }
                temp = viewSettings.Navigator.GetAttribute("OrderNumMaxLen", "");
                if (temp != null && temp.Length > 0)
                {
                    m_orderNumLen = int.Parse(temp);
                }
                temp = viewSettings.Navigator.GetAttribute(_task2ConfirmDisabledViewXmlName, "");
                if (temp != null && temp.Length > 0)
                {
                    // Only "y" or "yes", in any letter case, disables the confirmation; any other
                    // text leaves it enabled.
                    if (temp.ToLower().Equals("y") || temp.ToLower().Equals("yes"))
                    {
                        _task2ConfirmDisabled = true;
                    }
                }
                // A custom confirmation text key is read only while the confirmation is enabled.
                if (!_task2ConfirmDisabled)
                {
                    temp = viewSettings.Navigator.GetAttribute(_task2ConfirmTextKeyViewXmlName, "");
                    if (temp != null && temp.Length > 0)
                    {
                        _task2ConfirmTextKey = temp;
                    }
                }
                // Reset to true before reading, so only an explicit "n" or "no" turns the busy
                // cursor off.
                _cursorBusyDuringUpdate = true;
                temp = viewSettings.Navigator.GetAttribute(_cursorBusyDuringUpdateViewXmlName, "");
                if (temp != null && temp.Length > 0)
                {
                    if (temp.ToLower().Equals("n") || temp.ToLower().Equals("no"))
                    {
                        _cursorBusyDuringUpdate = false;
                    }
                }
                _selectButtonsVisible = true;
                temp = viewSettings.Navigator.GetAttribute("SelectButtonsVisible", "");
                if (temp != null && temp.Length > 0)
                {
                    // Accepts n, no, f and false, while the cursor flag above accepts only n and
                    // no.
                    if (temp.ToLower().Equals("n") || temp.ToLower().Equals("no") ||
                        temp.ToLower().Equals("f") || temp.ToLower().Equals("false"))
                    {
                        _selectButtonsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Problem getting values from ViewXml. Exception={0}", ex.ToString());
            }
        }

        /// <summary>
        /// Same lookup-or-default rule as the overload below, for a different control type.
        /// </summary>
        private void SetLabelTextFromViewXml(ViewSettings vs, TransparentLabel obj, string viewAttr, string defVal)
        {
            string str = vs.Navigator.GetAttribute(viewAttr, "");
            if (str != null && str.Length > 0)
            {
                obj.TextDatabaseKey = str;
            }
            else
            {
                obj.TextDatabaseKey = defVal;
            }
        }
        /// <summary>
        /// Identical body to the overload above; an empty or missing attribute gives the default
        /// key.
        /// </summary>
        private void SetLabelTextFromViewXml(ViewSettings vs, ImageButtonWithLabel obj, string viewAttr, string defVal)
        {
            string str = vs.Navigator.GetAttribute(viewAttr, "");
            if (str != null && str.Length > 0)
            {
                obj.TextDatabaseKey = str;
            }
            else
            {
                obj.TextDatabaseKey = defVal;
            }
        }
        /// <summary>
        /// The string is passed by ref so this helper can assign the caller's field directly.
        /// </summary>
        private void SetStringTextFromViewXml(ViewSettings vs, ref string obj, string viewAttr, string defVal)
        {
            string str = vs.Navigator.GetAttribute(viewAttr, "");
            if (str != null && str.Length > 0)
            {
                obj = str;
            }
            else
            {
                obj = defVal;
            }
        }
        /// <summary>
        /// The icon key is always set. The text key is set only when viewAttrText is non-null, and
        /// every call in this class passes a non-null name.
        /// </summary>
        private void SetButtonFromViewXml(ViewSettings vs, ImageButton obj, string viewAttrIcon, string defValIcon, string viewAttrText, string defValText)
        {
            // For icon ...
            string str = vs.Navigator.GetAttribute(viewAttrIcon, "");
            if (str != null && str.Length > 0)
            {
                obj.DatabaseKey = str;
            }
            else
            {
                obj.DatabaseKey = defValIcon;
            }
            // For text, if given ...
            if (viewAttrText != null)
            {
                str = vs.Navigator.GetAttribute(viewAttrText, "");
                if (str != null && str.Length > 0)
                {
                    obj.TextDatabaseKey = str;
                }
                else
                {
                    obj.TextDatabaseKey = defValText;
                }
            }
        }

        /// <summary>
        /// Asks the controller about each of the four buttons. It runs on each activation, so
        /// visibility can change between visits to the form.
        /// </summary>
        private void SetTaskButtonVisibility()
        {
            _tasksButton4Button.Visible = MyController.TaskButtonVisible(4);
            _tasksButton3Button.Visible = MyController.TaskButtonVisible(3);
            _tasksButton2Button.Visible = MyController.TaskButtonVisible(2);
            _tasksButton1Button.Visible = MyController.TaskButtonVisible(1);
        }
        
        #region implementation of abstract KioskFormBase members

        public override bool CartVisible
        {
            get { return false; }
        }

        /// <summary>
        /// EnteringForm runs before any other controller query here. Task buttons, select buttons
        /// and the selected-count label are then shown or hidden before the rows are filled.
        /// </summary>
        public void KioskViewActivated()
        {
            this.MyController.EnteringForm();
            this.SetTaskButtonVisibility();
            _selectAll_button.Visible = _selectButtonsVisible;
            _deselectAll_Button.Visible = _selectButtonsVisible;
            _ordersSelectedLabel.Visible = _selectButtonsVisible;

            if (this.MyController.GetCurrentIndex() > 0)
            {
                // Rounds the controller's index down to the start of its page. Index 10 gives page
                // 1 and m_nFirstItem 7, so that order appears in the fourth row. Zero or negative
                // indices start at 0.
                int pageNumber = this.MyController.GetCurrentIndex() / NUM_DISPLAY_PER_PAGE;
                m_nFirstItem = (pageNumber * NUM_DISPLAY_PER_PAGE);
            }
            else
            {
                m_nFirstItem = 0;
            }

            // A null selection from the controller is replaced with a new empty list, so later
            // code never checks for null.
            if (this.MyController.GetCurrentSelectedItems() == null)
            {
                m_selectedIdxs = new ArrayList();
            }
            else
            {
                m_selectedIdxs = this.MyController.GetCurrentSelectedItems();
            }

            // Rows are filled before the timer starts, so the first tick comes one full interval
            // after the initial draw.
            this.RefreshOrderData();

            // When _refreshTimerInSeconds is 0 the timer has no Tick handler, so starting it
            // changes nothing on screen.
            RefreshTimer.Start();
        }

        /// <summary>
        /// The action button is hidden; the graphic and text keys below are still supplied for the
        /// interface.
        /// </summary>
        public bool ActionVisible { get { return false; } }
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
        public string ActionTextKey { get { return "PM2K_CONTINUE_LBL"; } }

        protected override bool VerifyStartOver()
        {
            return (true);
        }

        protected override bool VerifyPrevious()
        {
            return (true);
        }
        
        /// <summary>
        /// Assigning null stops and disposes the refresh timer, so no tick redraws the list while
        /// the controller prepares to leave and the base class navigates.
        /// </summary>
        public override void HandlePrevious()
        {
            this.RefreshTimer = null;
            this.MyController.PrepToExitForPrevious();
            base.HandlePrevious();
        }

        /// <summary>
        /// Same order as HandlePrevious: the timer is dropped first, then the controller is
        /// prepared, then the base class runs.
        /// </summary>
        public override bool HandleStartOver()
		{
            this.RefreshTimer = null;
            this.MyController.PrepToExitForStartOver();
            base.HandleStartOver();
            return (true);
        }				
		
        /// <summary>
        /// A timeout is handled exactly like Start Over: the same controller preparation runs, and
        /// base.HandleStartOver is called rather than a base timeout handler.
        /// </summary>
        public override void HandleTimeout()
        {
            this.RefreshTimer = null;
            this.MyController.PrepToExitForStartOver();
            base.HandleStartOver();
        }			
        
		/// <summary>
		/// Visibility comes from the controller on each read, so it can differ between controllers.
		/// </summary>
		public override bool PreviousVisible
		{
            get { return MyController.IsPreviousVisible(); }
		}

		/// <summary>
		/// The Previous button is drawn with the Done graphic and text keys.
		/// </summary>
		public override string PreviousBtnKey {get {return "Common.SmallDone";}}
	    public override string PreviousTextKey {get {return "Common.Done";}}

        public override bool StartOverVisible { get { return true; } }

        /// <summary>
        /// The Start Over button is drawn with the navigate-previous graphic and the
        /// previous-button text key.
        /// </summary>
        public override string StartOverBtnKey { get { return "Navigate.Previous"; } }
        public override string StartOverTextKey { get { return "ICE_BTN_PREVIOUS"; } }

        /// <summary>
        /// Only the Previous button has a reflection graphic; null means no reflection for the
        /// other two.
        /// </summary>
        public string PreviousReflectionKey { get { return "Common.SmallYellowReflection"; } }
        public string ActionReflectionKey { get { return null; } }
        public string StartOverReflectionKey { get { return null; } }

        public override bool QueueManagerButtonVisible { get { return false; } }
        public override bool QueueManagerButtonVisibleWhenIdle { get { return false; } }

        #endregion implementation of abstract KioskFormBase members

        private System.Windows.Forms.Timer _refreshTimer;
        /// <summary>
        /// The getter creates the timer lazily. The setter acts only when null is assigned: it
        /// stops the timer, unhooks its handler, disposes it and clears the field. Any non-null
        /// value assigned is ignored.
        /// </summary>
        private System.Windows.Forms.Timer RefreshTimer       // Don't even use timer if not enabled!
        {
            get
            {
                // Both creation and disposal take the same lock on the form instance.
                lock (this)
                {
                    if (_refreshTimer == null)
                    {
                        _refreshTimer = new System.Windows.Forms.Timer();
                        if (this._refreshTimerInSeconds != 0)
                        {
                            // Converts seconds to milliseconds; the default of 10 seconds gives
                            // 10000.
                            _refreshTimer.Interval = 1000 * this._refreshTimerInSeconds;
                            _refreshTimer.Tick += new EventHandler(_refreshTimer_Tick);
                        }
                    }
                    return _refreshTimer;
                }
            }
            set
            {
                try
                {
                    lock (this)
                    {
                        if (value == null && _refreshTimer != null)
                        {
                            _refreshTimer.Stop();
                            // Removing a new delegate for the same method on the same instance
                            // works, because delegate equality compares the target and the method.
                            _refreshTimer.Tick -= new EventHandler(_refreshTimer_Tick);
                            _refreshTimer.Dispose();
                            _refreshTimer = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error in Set/RefreshTimer:{0}", ex.ToString());
                }
            }
        }
        /// <summary>
        /// Each tick disposes the current timer, redraws, and starts a freshly created one. The
        /// next interval is therefore counted from the end of the redraw, and ticks never pile up.
        /// If the form is hidden, no new timer starts, and refreshing stops until the next
        /// activation.
        /// </summary>
        private void _refreshTimer_Tick(object myObject, EventArgs myEventArgs)
        {
            this.RefreshTimer = null;
            if (Visible)
            {
                RefreshOrderData();
                RefreshTimer.Start();
            }
            else
            {
                _logger.LogWarn("Refresh Timer fired when the form was not visible");
            }
        }
        /// <summary>
        /// Just a thin wrapper around RefreshView that changes the cursor to a Wait Cursor,
        /// calls RefreshView, then restores the cursor to what it was before called...
        /// </summary>
        private void RefreshOrderData()
        {
            // The cursor is saved before switching so the previous cursor, not the default one, is
            // put back.
            Cursor cur = Cursor.Current;
            if (this._cursorBusyDuringUpdate) { Cursor.Current = Cursors.WaitCursor; }
            RefreshView();
            if (this._cursorBusyDuringUpdate) { Cursor.Current = cur; }
        }

        /// <summary>
        /// For each of the seven rows it works out the absolute order index. Rows past the order
        /// count are hidden; the others are filled from the controller. Each row has its own
        /// try/catch, so one failing order is logged and the remaining rows are still drawn. The
        /// paging controls and both labels are updated after the loop.
        /// </summary>
        private void RefreshView()
        {
            // Declared outside the loop so the catch block can include the order id in its log
            // entry.
            int orderID = 0;

            string orderIDStr;
            string orderDateStr;
            string orderNumberStr;
            string orderClaimNumberStr;
            string orderStatusTag;
            bool orderInError;
            System.Drawing.Image orderThumb;
            bool privateOrder = false;
            string privatePin = "";

            // Fetched once per refresh and given to every private row.
            int incorrectPinChecks = MyController.GetIncorrectPinChecks();

            for (int n = 0; n < NUM_DISPLAY_PER_PAGE; n++)
            {
                // With m_nFirstItem at 14, row 2 shows order index 16.
                int nItemIdx = n + m_nFirstItem;
                OmJobGroupCtrlXL jobGroup = _arrJobGroupList[n];

                // first item is row 0
                if (nItemIdx >= this.MyController.GetOrderCount())
                {
                    jobGroup.Visible = false;                    
                    continue;
                }
                jobGroup.Visible = true;

                try
                {
                    orderID = this.MyController.GetOrderId(nItemIdx);
                    // The id label is hidden for ids of 0 or less.
                    jobGroup.OrderIDLabelVisible = (orderID > 0);
                    orderIDStr = this.MyController.GetFormattedOrderId(nItemIdx);
                    orderDateStr = this.MyController.GetFormattedOrderCreateDate(nItemIdx);
                    orderNumberStr = this.MyController.GetOrderNumber(nItemIdx);
                    orderClaimNumberStr = this.MyController.GetOrderClaimNumber(nItemIdx);
                    orderStatusTag = this.MyController.GetOrderStatusTag(nItemIdx);
                    orderInError = this.MyController.IsOrderInError(nItemIdx);
                    // Privacy and PIN are looked up by order id, while every other query here uses
                    // the list index.
                    privateOrder = this.MyController.IsCompletedOrderPrivate(orderID);
                    privatePin = this.MyController.GetCompletedOrderPin(orderID);

                    // The selection holds boxed ints, and Contains compares them with Equals, so a
                    // value match is enough.
                    bool bSelected = m_selectedIdxs.Contains(nItemIdx);
                    // ToggleSelected takes a 1-based row number.
                    jobGroup.ToggleSelected(n + 1, bSelected);
                    jobGroup.OrderIDLabelText = orderIDStr;
                    // Order and claim numbers are cut to their configured maximum lengths (22 by
                    // default) before display.
                    jobGroup.OrderNumberLabelText = FmtStr(orderNumberStr, m_orderNumLen);
                    jobGroup.CustomerIDLabelText = FmtStr(orderClaimNumberStr, m_claimIdLen);
                    jobGroup.OrderDateLabelText = orderDateStr;
                    jobGroup.OrderOutput1IconVisible = this.MyController.AnyThermalProducts(nItemIdx);
                    jobGroup.OrderOutput2IconVisible = this.MyController.AnyLabProducts(nItemIdx);
                    jobGroup.OrderOutput3IconVisible = this.MyController.AnyCDProducts(nItemIdx);
                    jobGroup.OrderOutput4IconVisible = this.MyController.AnyFloppyProducts(nItemIdx);
                    jobGroup.OrderOutput5IconVisible = this.MyController.AnyHardDiskProducts(nItemIdx);
                    jobGroup.OrderOutput6IconVisible = this.MyController.AnyDVDProducts(nItemIdx);
                    jobGroup.OrderOutput7IconVisible = this.MyController.AnyAPEXProducts(nItemIdx);
                    jobGroup.OrderOutput8IconVisible = this.MyController.AnyHubProducts(nItemIdx);
                    jobGroup.OrderOutput9IconVisible = this.MyController.AnyUSBProducts(nItemIdx);

                    int orderTotalProdQty = this.MyController.GetOutputTotalProdcutCount(nItemIdx);
                    string orderTotalProdKey = this.MyController.GetOutputTotalProdcutDetails(nItemIdx);
                    // With no quantity and no product key the label gets a single space. Otherwise
                    // it shows the quantity and the localized product name, for example a quantity
                    // of 3 gives "3 - " followed by that name.
                    if ((orderTotalProdQty == 0) && ((orderTotalProdKey == null) || (orderTotalProdKey.Length == 0)))
                    {
                        jobGroup.OrderOutputDetailsLabelText = " ";
                    }
                    else
                    {
                        jobGroup.OrderOutputDetailsLabelText = orderTotalProdQty + " - " +
                            MediaSupport.Instance.GetTextString(ProdNameHelper.ProductMetricNameKey(orderTotalProdKey));
                    }

                    // The details button appears only when the order has products and the
                    // controller allows the button.
                    if (orderTotalProdQty > 0)
                    {
                        jobGroup.OrderDetailsButtonVisible = this.MyController.IsOrderDetailsButtonVisible();
                    }
                    else
                    {
                        jobGroup.OrderDetailsButtonVisible = false;
                    }

                    jobGroup.ErrorDetailsButtonVisible = orderInError;
                    jobGroup.OrderStatusLabelTag = orderStatusTag;
                    orderThumb = this.MyController.GetOrderThumbnail(nItemIdx);

                    // The thumbnail starts hidden on each redraw. Without a thumbnail, the
                    // order-number label grows when its text is longer than
                    // m_orderNumLenNeedsGrow. With the text already cut to m_orderNumLen (22 by
                    // default) above, growth can happen only when OrderNumMaxLen is set above 30.
                    jobGroup.ThumbnailViewerVisible = false;
                    if (orderThumb != null)
                    {
                        jobGroup.ThumbnailViewerVisible = true;
                        jobGroup.ThumbnailViewer.PreRenderedImageSource = orderThumb;
                    }
                    else
                    {
                        jobGroup.GrowOrderNumberLabel = false;

                        if (jobGroup.OrderNumberLabelText.Length > m_orderNumLenNeedsGrow)
                        {
                            jobGroup.GrowOrderNumberLabel = true;
                        }
                    }

                    // The first privacy value seen for an order is stored in the tracker, and
                    // later redraws use the stored value. _omJobGroubCtrlSetPrivacy can change
                    // that value when a row reports a change, and the change then survives
                    // refreshes for as long as the form lives.
                    if (privateOrder)
                    {
                        jobGroup.IncorrectPinChecks = incorrectPinChecks;
                        jobGroup.CompletedOrderPrivacyPin = privatePin;
                        jobGroup.OrderId = orderID;

                        if(_completedOrdersPrivacyTracker.ContainsKey(orderID))
                        {
                            jobGroup.IsPrivate = _completedOrdersPrivacyTracker[orderID];
                        }
                        else
                        {
                            // Add runs only after ContainsKey returned false, so no duplicate-key
                            // exception can occur here.
                            _completedOrdersPrivacyTracker.Add(orderID, privateOrder);
                            jobGroup.IsPrivate = privateOrder;
                        }
                    }
                    else
                    {
                        // Non-private orders always show as not private and are never added to the
                        // tracker.
                        jobGroup.OrderId = orderID;
                        jobGroup.CompletedOrderPrivacyPin = privatePin;
                        jobGroup.IsPrivate = false;
                    }
                }
                catch (Exception ex)
                {
                    // The row stays visible with whatever values were set before the failure.
                    _logger.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", orderID, ex.ToString());
                }
            }

            setPagingButtonVisibility();
            setOrderRangeLabel();
            setOrdersSelectedLabel();

            // Handles a list that shrank under the current page. With 8 orders, page start 7 and
            // one order removed, the count is 7, so the start drops to 0 and the view is redrawn.
            // Each step goes back 7 and stops at 0, so the recursion ends.
            if (0 < m_nFirstItem && m_nFirstItem >= this.MyController.GetOrderCount())
            {
                m_nFirstItem -= NUM_DISPLAY_PER_PAGE;
                    m_nFirstItem = (0 > m_nFirstItem) ? 0 : m_nFirstItem;
                RefreshView();
            }
        }

        /// <summary>
        /// returns a substring of s, with a max length of max.
        /// </summary>
        private string FmtStr(string s, int max)
        {
            // Null or empty gives "". A string shorter than max is returned as is; otherwise its
            // first max characters are returned, so "ABCDEFGHIJ" with max 4 gives "ABCD".
            if (null == s || s.Length == 0) { return ""; }
            else
            {
                if (s.Length < max) { return s; }
                else { return s.Substring(0, max); }
            }
        }

        /// <summary>
        /// Refresh interval in seconds used when the view XML gives none.
        /// </summary>
        const int DEF_SEC_TO_REFRESH = 10;
        /// <summary>
        /// Passed to LoggingHelper to name this form's log entries.
        /// </summary>
        private static string myFormName = "FormOmOrderQueueBaseXL";
        private const string DEF_QLIST_COL1_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol1Label";
        private const string DEF_QLIST_COL2_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol2Label";
        private const string DEF_QLIST_COL3_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol3Label";
        private const string DEF_QLIST_COL4_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol4Label";
        private const string DEF_QLIST_COL5_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol5Label";
        private const string DEF_TLIST_HEAD_TEXT_KEY = "FormOmOrderQueueBase.TaskListHeading";
        private const string DEF_TLIST_BUT1_TEXT_KEY = "FormOmOrderQueueBase.TaskListButton1Label";
        private const string DEF_TLIST_BUT2_TEXT_KEY = "FormOmOrderQueueBase.TaskListButton2Label";
        private const string DEF_TLIST_BUT3_TEXT_KEY = "FormOmOrderQueueBase.TaskListButton3Label";
        private const string DEF_TLIST_BUT4_TEXT_KEY = "FormOmOrderQueueBase.TaskListButton4Label";
        private const string DEF_TLIST_BUT1_ICON_KEY = "FormOmOrderQueueBase.Release";
        private const string DEF_TLIST_BUT2_ICON_KEY = "FormOmOrderQueueBase.Delete";
        private const string DEF_TLIST_BUT3_ICON_KEY = "FormOmOrderQueueBase.Hold";
        private const string DEF_TLIST_BUT4_ICON_KEY = "FormOmOrderQueueBase.TimedRelease";
        private const string DEF_QLIST_RANGE_TEXT_KEY = "FormOmOrderQueueBase.OrderRange";
        private const string DEF_QLIST_SELECTED_TEXT_KEY = "FormOmOrderQueueBase.OrdersSelected";
        /// <summary>
        /// Display caps in characters for the claim and order numbers; the view XML can override
        /// both.
        /// </summary>
        private int m_claimIdLen = 22;
        private int m_orderNumLen = 22;
        /// <summary>
        /// Length above which an order-number label without a thumbnail is grown.
        /// </summary>
        private int m_orderNumLenNeedsGrow = 30;
        private ProductNameHelper ProdNameHelper = new ProductNameHelper();

        private int _refreshTimerInSeconds = DEF_SEC_TO_REFRESH;
        private string _refreshTimerViewXmlName = "RefreshTimeInSeconds";
        private string _task2ConfirmDisabledViewXmlName = "Task2ConfirmDisabled";
        private string _task2ConfirmTextKeyViewXmlName = "Task2ConfirmTextKey";
        private string _cursorBusyDuringUpdateViewXmlName = "CursorBusyDuringUpdate";
        private string _task2ConfirmTextKey = "FormOmOrderQueueBase.DeleteOrderConfirm";
        private bool _task2ConfirmDisabled = false;
        private bool _cursorBusyDuringUpdate = true;
        private bool _selectButtonsVisible = true;
        private string _qlistSelectedOrdersKey = DEF_QLIST_SELECTED_TEXT_KEY;
        private string _qlistOrdersRangeKey = DEF_QLIST_RANGE_TEXT_KEY;
        private CommonForms.PleaseWaitDialogXL _pleaseWaitBox;

        /// <summary>
        /// Seven row controls in screen order, filled in the constructor.
        /// </summary>
        protected OmJobGroupCtrlXL[] _arrJobGroupList;

        /// <summary>
        /// Keyed by order id, with each row's privacy flag as the value. Only private completed
        /// orders are added, and entries are added or updated here but never removed.
        /// </summary>
        private Dictionary<int, bool> _completedOrdersPrivacyTracker = new System.Collections.Generic.Dictionary<int, bool>();

        /// <summary>
        /// With seven or fewer orders the paging buttons and track bar are hidden. Otherwise the
        /// track bar runs from 0 to the order count, and its knob is placed at the current first
        /// item.
        /// </summary>
        private void setPagingButtonVisibility()
        {
            if ( MyController.GetOrderCount() <= NUM_DISPLAY_PER_PAGE )
            {
                PageNextButton.Visible = false;
                PagePrevButton.Visible = false;
                trackBar.Visible = false;
                trackBar.HideKnob = true;
            }
            else
            {
                PageNextButton.Enabled = true;
                PagePrevButton.Enabled = true;
                PageNextButton.Visible = true;
                PagePrevButton.Visible = true;

                trackBar.Minimum = 0;
                trackBar.Maximum = MyController.GetOrderCount();
                trackBar.Enabled = true;
                trackBar.Visible = true;
                trackBar.HideKnob = false;
                trackBar.Value = m_nFirstItem;

                trackBar.Update();
            }
        }

        /// <summary>
        /// Shows the selected count, then recomputes the enabled state of each visible task button
        /// from the controller. Buttons 1 and 3 also need at least one selected order that is not
        /// tracked as private. Hidden buttons keep their previous enabled state.
        /// </summary>
        private void setOrdersSelectedLabel()
        {
            int selectedCount = m_selectedIdxs.Count;
            // The count is substituted into the text for _qlistSelectedOrdersKey.
            string str = MediaSupport.Instance.GetTextStringSubst(_qlistSelectedOrdersKey, new string[] {
                                                                                             selectedCount.ToString(),
                });
            _ordersSelectedLabel.Text = str;
            
            if (MyController.TaskButtonVisible(1))
            {
                bool enabled = false;
                enabled = MyController.TaskButtonEnabled(1, m_selectedIdxs, true);
                if (enabled)
                { 
                    LookForUnlockedAndSelectedJobs(out enabled);
                }
                _tasksButton1Button.Enabled = enabled;
            }
            
            if (MyController.TaskButtonVisible(2))
            {
                _tasksButton2Button.Enabled = MyController.TaskButtonEnabled(2, m_selectedIdxs, true);
            }
            
            if (MyController.TaskButtonVisible(3))
            {
                bool enabled = false;
                enabled = MyController.TaskButtonEnabled(3, m_selectedIdxs, true);
                if (enabled)
                { 
                    LookForUnlockedAndSelectedJobs(out enabled);
                }
                _tasksButton3Button.Enabled = enabled;
            }
            
            if (MyController.TaskButtonVisible(4))
            {
                _tasksButton4Button.Enabled = MyController.TaskButtonEnabled(4, m_selectedIdxs, true);
            }
        }

        /// <summary>
        /// Returns true when no privacy data is tracked. Otherwise it returns true only if some
        /// selected order is untracked or tracked as not private. For example, selecting one
        /// tracked-private order and one untracked order gives true. An empty selection with a
        /// non-empty tracker gives false.
        /// </summary>
        private void LookForUnlockedAndSelectedJobs(out bool enabled)
        {
            enabled = true;
            if (_completedOrdersPrivacyTracker.Count > 0)
            {
                bool anyUnlockedSelected = false;
                foreach (int index in m_selectedIdxs)
                {
                    int orderId = MyController.GetOrderId(index);
                    // This amounts to "not tracked, or tracked as false", the same test
                    // _taskButtonPressed uses to trim the list.
                    if ((_completedOrdersPrivacyTracker.ContainsKey(orderId) && !_completedOrdersPrivacyTracker[orderId]) ||
                        !_completedOrdersPrivacyTracker.ContainsKey(orderId))
                    {
                        anyUnlockedSelected = true;
                        break;
                    }
                }

                if (!anyUnlockedSelected)
                {
                    enabled = false;
                }
            }
        }

        /// <summary>
        /// Builds the "first through last of total" text. With 12 orders and first item 7 it passes
        /// 8, 12 and 12; with no orders it passes 0, 0 and 0. The returned string is not used by
        /// any caller in this class.
        /// </summary>
        private string setOrderRangeLabel()
        {
            int orderCount = MyController.GetOrderCount();

            int dispFirst = 0;
            int dispSecond = 0;
            if ( orderCount > 0 )
            {
                dispFirst = m_nFirstItem + 1;

                // The last shown number is capped at the order count on a partial last page.
                if ( (m_nFirstItem + NUM_DISPLAY_PER_PAGE) > orderCount )
                {
                    dispSecond = orderCount;
                }
                else
                {
                    dispSecond = m_nFirstItem + NUM_DISPLAY_PER_PAGE;
                }
            }

            string str = MediaSupport.Instance.GetTextStringSubst(_qlistOrdersRangeKey, new string[] {
                                                                                             dispFirst.ToString(),
                                                                                             dispSecond.ToString(),
                                                                                             orderCount.ToString(),
                });

            // "Orders 1 through 7 of 12"
            _ordersRangeLabel.Text = str;
            return str;
        }

        /// <summary>
        /// Button index 1 is No. Auto-dismiss also presses index 1 after 30 seconds, so an
        /// unanswered prompt counts as No, and any other button counts as Yes.
        /// </summary>
        private bool YesNoIsYes(string tag)
        {
            bool rv = true;
            KioskMessageBoxXL kbd = new KioskMessageBoxXL();
            kbd.TextColor = Color.White;
            kbd.LabelDatabaseKeys = "Common.Yes,Common.No";
            kbd.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            kbd.MessageDatabaseKey = tag;
            kbd.BackgroundDatabaseKey = "Dialog.Background.Question";

            // Index 1 matches the Cancel button in ButtonDatabaseKeys.
            kbd.AutoDismissButtonIndex = 1;
            kbd.AutoDismissSeconds = 30;

            // ShowDialog blocks until a button is pressed or the prompt auto-dismisses, so
            // ButtonPressed is read only afterwards.
            kbd.ShowDialog();
            rv = (kbd.ButtonPressed != 1);
            kbd.Dispose();
            return rv;
        }

        /// <summary>
        /// Modal alert with one Done button; it blocks until dismissed and returns nothing.
        /// </summary>
        private void OkAlertDialog(string msg)
        {
            KioskMessageBoxXL kbd = new KioskMessageBoxXL();
            kbd.TextColor = Color.White;
            kbd.ButtonDatabaseKeys = "Common.SmallDone";
            kbd.LabelDatabaseKeys = "Common.OK";
            kbd.MessageDatabaseKey = msg;
            kbd.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kbd.ShowDialog();
            kbd.Dispose();
        }

        /// <summary>
        /// For buttons 1 and 3, while any privacy data is tracked, the controller receives only the
        /// selected indices of orders that are untracked or not private. Other buttons get the full
        /// selection. The selection is then cleared through the deselect handler and the list
        /// redrawn.
        /// </summary>
        private void _taskButtonPressed(int idx)
        {
            if (_completedOrdersPrivacyTracker.Count > 0 && (idx == 1 || idx == 3))
            {
                System.Collections.ArrayList trimmedList = new System.Collections.ArrayList();
                foreach (int index in m_selectedIdxs)
                {
                    int orderId = MyController.GetOrderId(index);
                    if (!_completedOrdersPrivacyTracker.ContainsKey(orderId) || !_completedOrdersPrivacyTracker[orderId])
                    {
                        trimmedList.Add(index);
                    }
                }
                this.MyController.TaskButtonPressed(idx, trimmedList);
            }
            else
            {
                this.MyController.TaskButtonPressed(idx, m_selectedIdxs);
            }
            _deselectAll_Button_Click(null, null);
            RefreshOrderData();
        }

        /// <summary>
        /// Runs only when something is selected. An audit message of the form "PREFIX:text" is
        /// split on ':'. OKFATAL shows parts[1] and cancels; OKWARN shows parts[1] and goes ahead.
        /// Any other prefix, or a message with no colon, becomes a yes/no prompt using the whole
        /// message as its key. "OKWARN:A:B" shows only "A".
        /// </summary>
        private void _tasksButton1Button_Click(object sender, EventArgs e)
        {
            try
            {
                bool doIt = true;
                if (m_selectedIdxs.Count > 0)
                {
                    string msg = this.MyController.TaskButtonAuditMessage(1, this.m_selectedIdxs);
                    if (msg != null && msg.Length > 0)
                    {
                        string[] parts = msg.Split(new char[] { ':' });

                        if (parts.Length >= 2)
                        {
                            if (parts[0] == "OKFATAL")
                            {
                                doIt = false;
                                OkAlertDialog(parts[1]);
                            }
                            else if (parts[0] == "OKWARN")
                            {
                                doIt = true;
                                OkAlertDialog(parts[1]);
                            }
                            else
                            {
                                doIt = YesNoIsYes(msg);
                            }
                        }
                        else
                        {
                            doIt = YesNoIsYes(msg);
                        }
                    }
                    if (doIt)
                    {
                        // The please-wait box is shown before the task runs, and the finally block
                        // removes it even if the task throws.
                        MyPleaseWait = "Dialog.PleaseWait";
                        _taskButtonPressed(1);
                        // Holds the UI thread for 500 ms after the task returns, before the
                        // finally block closes the please-wait box.
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
            finally
            {
                MyPleaseWait = null;
            }
        }

        /// <summary>
        /// A cancel-reason dialog appears only when the reason feature is on, the controller is an
        /// active-queue controller, and at least one selected order passes isN2ROrder. Otherwise a
        /// yes/no confirmation is shown unless Task2ConfirmDisabled turned it off.
        /// </summary>
        private void _tasksButton2Button_Click(object sender, EventArgs e)
        {
            bool showReasonDlg = false;
            OrderCancelReason _ocrReason = new OrderCancelReason();
            if (_ocrReason.AskForOrderCancelledReasonEnabled)
            {
                if (MyController is FormOmOrderQueueBase.IActiveQueueController)
                {
                    foreach (int idx in m_selectedIdxs)
                    {
                        if (OrderManagementSupport.OmUtil.isN2ROrder(this.MyController.GetOrderId(idx)))
                        {
                            showReasonDlg = true;
                        }
                    }
                }
            }
            // Repeats the two conditions already required when showReasonDlg was set to true.
            if (showReasonDlg && (_ocrReason.AskForOrderCancelledReasonEnabled &&
                (MyController is FormOmOrderQueueBase.IActiveQueueController)))
            {
                // Ask the user what the reason for the cancellation was and record it...
                DialogSelectCancelReasonKBDXL reasonForm = new DialogSelectCancelReasonKBDXL();
                reasonForm.TextColor = Color.FromArgb(72, 72, 72); //Dark Grey
                reasonForm.LabelDatabaseKeys = "FormManageOrders.lblNoDelete,Common.Continue";
                reasonForm.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                reasonForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
                reasonForm.MessageDatabaseKey = "FormManageOrders.msgConfirmDeleteWithReason";
                reasonForm.TopMost = true;
                reasonForm.ShowDialog();
                // Placeholder values; every path that reaches the recording loop overwrites them
                // from the dialog.
                int reasonCode = 5;
                string reasonText = "";
                // Button 0 is No, which abandons the cancellation without calling the controller.
                if (reasonForm.ButtonPressed == 0)
                {
                    reasonForm.Dispose();
                    reasonForm = null;
                    return;
                }
                else if (reasonForm.GetReasonCode() == 5 &&
                            String.IsNullOrWhiteSpace(reasonForm.GetReasonText()))
                {
                    // Reason code 5 needs non-blank text. The user is told to enter a reason, and
                    // the handler calls itself to reopen the dialog; this repeats until a valid
                    // reason is given or No is pressed.
                    reasonForm.Dispose();
                    reasonForm = null;
                    KioskMessageBox dialog = new KioskMessageBox();
                    dialog.TextColor = Color.FromArgb(72, 72, 72); //Dark Grey
                    dialog.LabelDatabaseKeys = "Common.Continue";
                    dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                    dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
                    dialog.MessageDatabaseKey = "FormManageOrders.msgMustEnterReason";
                    dialog.ShowDialog();
                    _tasksButton2Button_Click(sender, e);
                    dialog.Dispose();
                    return;
                }
                else
                {
                    reasonCode = reasonForm.GetReasonCode();
                    reasonText = reasonForm.GetReasonText();
                }
                reasonForm.Dispose();
                reasonForm = null;  // Just in case it gets GC'd...
                
                string reasonDesc = "";
                string cancellationCode = "";
                // The same code and text are recorded for every selected order; the out values are
                // not used afterwards.
                foreach (int idx in m_selectedIdxs)
                {
                    _ocrReason.SetReasonCodeAndDescForOption(this.MyController.GetOrderId(idx), reasonCode,
                                                            reasonText, out cancellationCode, out reasonDesc);
                }
                // Runs after the reasons are recorded, so the controller acts on orders that
                // already have a reason stored.
                _taskButtonPressed(2);
            }
            else
            {
                if (_task2ConfirmDisabled || YesNoIsYes(_task2ConfirmTextKey))
                {
                    _taskButtonPressed(2);
                }
            }
        }

        /// <summary>
        /// Buttons 3 and 4 run at once, with no confirmation or audit message.
        /// </summary>
        private void _tasksButton3Button_Click(object sender, EventArgs e)
        {
            _taskButtonPressed(3);
        }

        private void _tasksButton4Button_Click(object sender, EventArgs e)
        {
            _taskButtonPressed(4);
        }

        #region Please Wait Stuff
        /// <summary>
        /// Write-only. Null hides and disposes the current box. Any other value creates and shows a
        /// new box with that text key. Update forces an immediate paint, because the UI thread
        /// stays busy with the task that follows.
        /// </summary>
        private string MyPleaseWait
        {
            set
            {
                if (value == null)
                {
                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                    }
                }
                else
                {
                    _pleaseWaitBox = new PleaseWaitDialogXL();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.SetLabelFontCategory(TextCategory.DialogTitleAlert);
                    _pleaseWaitBox.Visible = true;
                    _pleaseWaitBox.Update();
                }
            }
        }
        #endregion Please Wait Stuff


        /// <summary>
        /// Wraps from the first page to the last one. With 12 orders, 0 - 7 is negative, so the
        /// start becomes ((12 - 1) / 7) * 7 = 7. With no orders it becomes 0.
        /// </summary>
        private void PagePrevButton_Click(object sender, EventArgs e)
        {
            m_nFirstItem -= NUM_DISPLAY_PER_PAGE;
            if (m_nFirstItem < 0)
            {
                m_nFirstItem = ((MyController.GetOrderCount() - 1) / NUM_DISPLAY_PER_PAGE) * NUM_DISPLAY_PER_PAGE;
            }
            RefreshOrderData();
        }

        /// <summary>
        /// Wraps from the last page to the first. With 12 orders and start 7, 14 &gt;= 12 resets
        /// the start to 0.
        /// </summary>
        private void PageNextButton_Click(object sender, EventArgs e)
        {
            if (m_nFirstItem + NUM_DISPLAY_PER_PAGE >= MyController.GetOrderCount())
            {
                m_nFirstItem = 0;
            }
            else
            {
                m_nFirstItem += NUM_DISPLAY_PER_PAGE;
            }
            RefreshOrderData();
        }

        /// <summary>
        /// Fills the selection with the absolute index of every selectable order across all pages,
        /// then updates the check marks of the rows on the current page.
        /// </summary>
        private void _selectAll_button_Click(object sender, EventArgs e)
        {
            m_selectedIdxs.Clear();

            int cnt = MyController.GetOrderCount();
            for (int i = 0; i < cnt; i++)
            {
                // Only add the selectable jobs...
                if (MyController.IsOrderSelectable(i))
                {
                    m_selectedIdxs.Add(i);
                }
            }
            // Only the first min(count, 7) rows get a check mark update, each for the order at its
            // row plus m_nFirstItem.
            int end = (cnt <= NUM_DISPLAY_PER_PAGE) ? cnt : NUM_DISPLAY_PER_PAGE;
            for (int i = 0; i < end; i++)
            {
                _arrJobGroupList[i].ToggleSelected(i + 1, MyController.IsOrderSelectable(i + m_nFirstItem));
            }
            setOrdersSelectedLabel();
        }

        /// <summary>
        /// Clears the selection for every page and unmarks all seven rows, including hidden ones.
        /// </summary>
        private void _deselectAll_Button_Click(object sender, EventArgs e)
        {
            m_selectedIdxs.Clear();

            for (int i = 0; i < NUM_DISPLAY_PER_PAGE; i++)
            {
                _arrJobGroupList[i].ToggleSelected(i + 1, false);
            }
            setOrdersSelectedLabel();
        }

        /// <summary>
        /// Row touch handlers 1 to 7 map to zero-based rows 0 to 6.
        /// </summary>
        private void _omJobGroupCtrl1_Touched(object sender, EventArgs e)
        {
            this.jobGroupSelectionToggle(0);
        }

        private void _omJobGroupCtrl2_Touched(object sender, EventArgs e)
        {
            this.jobGroupSelectionToggle(1);
        }

        private void _omJobGroupCtrl3_Touched(object sender, EventArgs e)
        {
            this.jobGroupSelectionToggle(2);
        }

        private void _omJobGroupCtrl4_Touched(object sender, EventArgs e)
        {
            this.jobGroupSelectionToggle(3);
        }

        private void _omJobGroupCtrl5_Touched(object sender, EventArgs e)
        {
            this.jobGroupSelectionToggle(4);
        }

        private void _omJobGroupCtrl6_Touched(object sender, EventArgs e)
        {
            this.jobGroupSelectionToggle(5);
        }

        private void _omJobGroupCtrl7_Touched(object sender, EventArgs e)
        {
            this.jobGroupSelectionToggle(6);
        }

        /// <summary>
        /// Details handlers 1 to 7 map to rows 0 to 6.
        /// </summary>
        private void _omJobGroupCtrlDetails1_Touched(object sender, EventArgs e)
        {
            this.jobGroupDetails(0);
        }

        private void _omJobGroupCtrlDetails2_Touched(object sender, EventArgs e)
        {
            this.jobGroupDetails(1);
        }

        private void _omJobGroupCtrlDetails3_Touched(object sender, EventArgs e)
        {
            this.jobGroupDetails(2);
        }

        private void _omJobGroupCtrlDetails4_Touched(object sender, EventArgs e)
        {
            this.jobGroupDetails(3);
        }

        private void _omJobGroupCtrlDetails5_Touched(object sender, EventArgs e)
        {
            this.jobGroupDetails(4);
        }

        private void _omJobGroupCtrlDetails6_Touched(object sender, EventArgs e)
        {
            this.jobGroupDetails(5);
        }

        private void _omJobGroupCtrlDetails7_Touched(object sender, EventArgs e)
        {
            this.jobGroupDetails(6);
        }

        /// <summary>
        /// Error handlers 1 to 7 map to rows 0 to 6.
        /// </summary>
        private void _omJobGroupCtrlError1_Touched(object sender, EventArgs e)
        {
            this.jobGroupError(0);
        }

        private void _omJobGroupCtrlError2_Touched(object sender, EventArgs e)
        {
            this.jobGroupError(1);
        }

        private void _omJobGroupCtrlError3_Touched(object sender, EventArgs e)
        {
            this.jobGroupError(2);
        }

        private void _omJobGroupCtrlError4_Touched(object sender, EventArgs e)
        {
            this.jobGroupError(3);
        }

        private void _omJobGroupCtrlError5_Touched(object sender, EventArgs e)
        {
            this.jobGroupError(4);
        }

        private void _omJobGroupCtrlError6_Touched(object sender, EventArgs e)
        {
            this.jobGroupError(5);
        }

        private void _omJobGroupCtrlError7_Touched(object sender, EventArgs e)
        {
            this.jobGroupError(6);
        }

        /// <summary>
        /// From the row holding the deleted order downward, each row takes the IncorrectPins of the
        /// row below it, so the counts follow their orders when the list moves up. The last row
        /// keeps its own value. Deleting the order in row 2 makes rows 2 to 5 take the counts of
        /// rows 3 to 6. The order is then deleted by id, and the list returns to the first page.
        /// </summary>
        private void _omJobGroubCtrlDelete(object sender, EventArgs e)
        {
            bool shift = false;
            OmJobGroupCtrlXL ctrl = sender as OmJobGroupCtrlXL;
            
            // Shift the pin checks...
            for (int i=0; i < _arrJobGroupList.Length-1; i++)
            {
                OmJobGroupCtrlXL c = _arrJobGroupList[i];
                if (c.OrderId == ctrl.OrderId)
                {
                    shift = true;
                }
                if (shift)
                {
                    c.IncorrectPins = _arrJobGroupList[i+1].IncorrectPins;
                }
            }

            MyController.DeleteOrder(new ArrayList() { ctrl.OrderId});
            
            m_nFirstItem = 0;
            RefreshOrderData();
        }

        /// <summary>
        /// Stores the row's current privacy flag by order id. The indexer adds a missing key or
        /// overwrites an existing one.
        /// </summary>
        private void _omJobGroubCtrlSetPrivacy(object sender, EventArgs e)
        {
            OmJobGroupCtrlXL ctrl = sender as OmJobGroupCtrlXL;

            if (ctrl != null)
            {
                _completedOrdersPrivacyTracker[ctrl.OrderId] = ctrl.IsPrivate;
            }
        }

        /// <summary>
        /// The check mark is set only when the row was unselected and its order is selectable,
        /// otherwise it is cleared. In the list, a present index is removed. Otherwise it is added
        /// only if selectable, and the list is sorted so indices stay ascending.
        /// </summary>
        private void jobGroupSelectionToggle(int idx)
        {
            _arrJobGroupList[idx].ToggleSelected(idx + 1, !(_arrJobGroupList[idx].IsSelected) && MyController.IsOrderSelectable(idx + m_nFirstItem));
            if (m_selectedIdxs.Contains(idx + m_nFirstItem))
            {
                m_selectedIdxs.Remove(idx + m_nFirstItem);
            }
            else
            {
                // Only add the selectable jobs...
                if (MyController.IsOrderSelectable(idx + m_nFirstItem))
                {
                    m_selectedIdxs.Add(idx + m_nFirstItem);
                    m_selectedIdxs.Sort();
                }
            }
            setOrdersSelectedLabel();
        }

        /// <summary>
        /// The refresh timer is disposed before the controller shows the details. Nothing here
        /// restarts it; it starts again on the next activation.
        /// </summary>
        private void jobGroupDetails(int idx)
        {
            RefreshTimer = null;
            this.MyController.ShowOrderDetails(idx + m_nFirstItem, m_selectedIdxs);
        }

        /// <summary>
        /// An error dialog is shown only when the controller returns a non-empty message for the
        /// row's order.
        /// </summary>
        private void jobGroupError(int idx)
        {
            string msg = this.MyController.GetErrorMessage(idx + m_nFirstItem);
            if (msg != null && msg.Length > 0)
            {
                OkAlertDialog(msg);
            }
        }

        #region dummy controller class
        /// <summary>
		/// This class meets most of the Controller Interface requirements. The ones that are left out are
		/// those that pertain primarilly to the calling application and interface. These should
		/// be supported in any other controller class for this queue.
		/// </summary>
        public class DummyController : KioskFormController, FormOmOrderQueueBase.IController
		{
            /// <summary>
            /// The form builds this with a null navigator, which is passed on to the base
            /// controller.
            /// </summary>
            public DummyController(Navigator navigator) : base(navigator)
            {
            }

            #region IController Members

            public void EnteringForm()
            {
            }

            /// <summary>
            /// Always answers Replace.
            /// </summary>
            public ViewChange ShouldShowForm()
            {
                return ViewChange.Replace;
            }

            /// <summary>
            /// Reports all four task buttons as visible; TaskButtonEnabled below reports them all
            /// as enabled.
            /// </summary>
            public bool TaskButtonVisible(int buttonNumber)
            {
                return true;
            }

            public string TaskButtonAuditMessage(int buttonNumber, ArrayList selectedOrders)
            {
                return "";
            }

            public void TaskButtonPressed(int buttonNumber, ArrayList selectedOrders)
            {
            }
			#endregion   IController
            #region handling of previous and start over

			/// <summary>
			/// Navigation handlers do nothing; HandleStartOver always reports success.
			/// </summary>
			public override void HandlePrevious() { }	
			public override bool HandleStartOver() { return true; }
			public bool IsPreviousVisible() { return true; }

            public void ShowOrderDetails(int idx, ArrayList list) { }
            /// <summary>
            /// With a count of 0, RefreshView hides every row and never reaches the per-order
            /// getters below.
            /// </summary>
            public int        GetOrderCount()               { return 0; }
            public int        GetOrderId(int idx)           { return 0; }
            public string     GetFormattedOrderId(int idx)  { return "1-0001"; }
            public bool       AnyThermalProducts(int idx)   { return true; }
            public bool       AnyLabProducts(int idx)       { return true; }
            public bool       AnyCDProducts(int idx)        { return true; }
            public bool       AnyDVDProducts(int idx)       { return true; }
            public bool       AnyUSBProducts(int idx)       { return true; }
            public bool       AnyFloppyProducts(int idx)    { return true; }
            public bool       AnyHardDiskProducts(int idx)  { return true; }
            public bool       AnyAPEXProducts(int idx)      { return true; }
            public string     GetOutputTotalProdcutDetails(int idx)     { return "FourBySiX";}
            public int        GetOutputTotalProdcutCount(int idx)       { return 1;}
            public DateTime   GetOrderCreateDate(int idx)   { return new DateTime(); }
            public string     GetFormattedOrderCreateDate(int idx) { return "01/01/01"; }
            public string     GetOrderNumber(int idx)       { return "1"; }
            public string     GetOrderClaimNumber(int idx)  { return "1"; }
            public string     GetOrderStatusTag(int idx)    { return "DonE"; }
            public bool       IsOrderInError(int idx)       { return false; }
            public string     GetErrorMessage(int idx)      { return "ErroR";}
            public Image      GetOrderThumbnail(int idx)    { return null; }
            public bool       IsOrderDetailsButtonVisible() { return true; }
            public bool       IsOrderSelectable(int idx)    { return true; }
            public void       PrepToExitForStartOver(){}
            public void       PrepToExitForPrevious(){}
            /// <summary>
            /// Index 0 and a null selection make activation start on the first page with a new
            /// empty list.
            /// </summary>
            public int        GetCurrentIndex(){ return 0;}
            public ArrayList  GetCurrentSelectedItems(){ return null;}
            public bool       TaskButtonEnabled(int buttonNumber, ArrayList selectedList, bool inclusive) { return true; }
            public bool       AnyHubProducts(int idx) { return true; }
            public bool       IsCompletedOrderPrivate(int orderId) { return false; }
            public string     GetCompletedOrderPin(int orderId) { return ""; }
            /// <summary>
            /// This value reaches private rows only, and with zero orders no row shows it.
            /// </summary>
            public int        GetIncorrectPinChecks() { return 5; }
            public void DeleteOrder(System.Collections.ArrayList orderIds) {}
			#endregion handling of previous and start over
		}
		#endregion - dummy controller class

        /// <summary>
        /// Uses the knob value as the first item without rounding to a page. A value of 9 shows
        /// orders 10 to 16.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            m_nFirstItem = trackBar.Value;
            RefreshOrderData();
        }

        /// <summary>
        /// Any click on the track bar unlocks its knob.
        /// </summary>
        private void trackBar_Click(object sender, EventArgs e)
        {
            this.trackBar.KnobLocked = false;
        }
    }
}
