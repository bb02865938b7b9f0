/*
 * Runs a kiosk screen that lists orders from one of four queues (active, complete, network, ready
 * for pickup) in nine fixed row controls, with the controller holding the orders. ActivateView
 * records the current queue, starts the timers and builds the selection helper. After that, the
 * refresh timer and the user's clicks both go through RefreshView, which re-sorts the collection,
 * places the scroll tracker and fills the rows. The state shared across all of this is
 * m_nFirstItem, the collection index shown in the top row, plus the selection helper. Row clicks
 * convert a row number into a collection index, and opening a private completed order first
 * requires a PIN.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.AppObjects;
using Velneto.DPS.GUIComponents;
using Velneto.DPS.SimpleAlerts;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WPF;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.LabMgr;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// Summary description for FormManageOrdersBase.
	/// </summary>
	public class FormManageOrdersBaseXL : FormDPSBaseXL, IKioskViewTransition, IKioskViewTransition2
	{
		private System.ComponentModel.IContainer components;
		protected ImageButton btnScrollDown;
		protected ImageButton btnScrollUp;
		protected ImageBox scrollBar;
		/// <summary>
		/// The nine row controls are packed into m_arrListItems in this order, so array slot i
		/// always shows the order at collection index m_nFirstItem + i.
		/// </summary>
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl1;
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl2;
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl3;
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl4;
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl5;
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl6;
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl7;
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl8;
		public DPSOrderListItemCtrlXL dpsOrderListItemCtrl9;
		/// <summary>
		/// Queue tab buttons; ActivateView moves them left or right depending on whether the pickup
		/// queue is enabled.
		/// </summary>
		protected ImageButton btnActive;
		protected ImageButton btnCompleteQ;
		protected ImageButton btnNetworkQ;
		protected ImageButton btnPickupQ;
		protected ImageBox listBG;
		protected ImageButton scrollTracker;
		protected TransparentLabel lblQueue;
		protected TransparentLabel txtNextTime;
		protected TransparentLabel txtCurrentTime;
		protected TransparentLabel lblTime;
		protected TransparentLabel lblNextDeliveryTime;
		protected ImageBox fieldTime;
		protected ImageBox fieldNextTime;
		protected TransparentLabel lblQuietAlarm;
		protected ImageButton btnQuietAlarm;

		#region Constants
		/// <summary>
		/// Matches the number of row controls and the length of m_arrListItems; RefreshView loops
		/// over this constant, while selection and scroll math use m_nDisplayItems.
		/// </summary>
		private const int NUMITEMS = 9;
		#endregion

		#region Variables
		/// <summary>
		/// Page size used for scroll and paging arithmetic; RefreshSelection indexes m_arrListItems
		/// with it, so it must not exceed NUMITEMS.
		/// </summary>
		protected int m_nDisplayItems = NUMITEMS;
		/// <summary>
		/// Static, so every instance shares it; ActivateView stores the controller's queue here,
		/// and DisplayActive refuses to draw once the controller reports a different queue.
		/// </summary>
		static private DPSOrderView m_activeView;
		protected DPSOrderListItemCtrlXL[] m_arrListItems;
		private LoggingHelper m_log;
		/// <summary>
		/// Collection index of the order in the top row; PositionTracker pulls it back into the
		/// range 0 to count minus page size.
		/// </summary>
		protected int m_nFirstItem;
		/// <summary>
		/// Sort direction, flipped by SortCollection and reused by every RefreshView sort and by
		/// HilightButton.
		/// </summary>
		protected bool m_bAscendingSort = true;
		/// <summary>
		/// Screen Y of the cursor at the last drag step; each move scrolls the tracker by the
		/// difference from this value.
		/// </summary>
		protected int m_nMouseY;
		/// <summary>
		/// True while the tracker is being dragged; the refresh tick skips its work while this or
		/// m_bHScrolling is set, so the list does not jump under the cursor.
		/// </summary>
		protected bool m_bVScrolling;
		protected int m_nMouseX;
		protected bool m_bHScrolling;
		/// <summary>
		/// Created in ActivateView, so any handler that touches the selection assumes the view has
		/// already been activated once.
		/// </summary>
		protected OrderSelectionHelper m_cSelected;
		protected bool m_bDisplayActive;
		/// <summary>
		/// Supplies the fulfillment columns and their confirm-alarm lists read by
		/// ShouldHandleConfirmMediaAlarm.
		/// </summary>
		protected FulfillmentStepHelper m_FulfillmentHelper = new FulfillmentStepHelper();

		/// <summary>
		/// Polls for changes and calls RefreshView.
		/// </summary>
		private System.Windows.Forms.Timer m_timerRefresh;
		/// <summary>
		/// Only raises m_bUpdatePCMTimes; the refresh tick does the actual work.
		/// </summary>
		private System.Windows.Forms.Timer m_timerPCM;
		/// <summary>
		/// Fires every minute to redraw the clocks.
		/// </summary>
		private System.Windows.Forms.Timer m_timerClock;
		/// <summary>
		/// Fires every second to update the network tab's warning state; it is started in the
		/// constructor and is not stopped on suspend.
		/// </summary>
		private System.Windows.Forms.Timer m_timerNetworkFlag;

		/// <summary>
		/// Set by the PCM tick and cleared by the refresh tick after a full refresh, so estimated
		/// times are recomputed at most once per PCM period.
		/// </summary>
		private bool m_bUpdatePCMTimes;
		/// <summary>
		/// Static count of refresh ticks shared by all instances; it drives the periodic
		/// CheckActiveOrdersExist call.
		/// </summary>
		private static int m_nOrderExistsCount;
		/// <summary>
		/// Failed PIN attempts for the order being opened; it is seeded from the tracker before
		/// each dialog.
		/// </summary>
		protected int _incorrectPins;
		/// <summary>
		/// Result of the PIN dialog, kept in a field so that the outcome of a nested retry dialog
		/// is what the outermost call returns.
		/// </summary>
		private bool _correctPinEntered;
		/// <summary>
		/// Set when a details screen opens, so the next ActivateView skips resetting
		/// completed-order privacy one time and then clears the flag.
		/// </summary>
		protected bool _saveUnlockedOrders;
		protected IMediaSupport MediaService = MediaSupport.Instance;
		/// <summary>
		/// Keyed by PIN string and valued with the failed count saved on cancel, so orders sharing
		/// a PIN share one count; the entry is removed on a correct entry.
		/// </summary>
		protected Dictionary<string, int> _completedOrdersPinEntriesTracker = new Dictionary<string, int>();

		#endregion

		#region Constructor
		/// <summary>
		/// Each setup step has its own try, so one failure is logged and the rest still run. Apart
		/// from the network flag timer, every timer is created stopped and is started later by
		/// ActivateView.
		/// </summary>
		public FormManageOrdersBaseXL(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_log = new LoggingHelper("DPSFormManageOrdersBaseXL");
			m_task = DPSTask.Orders;

			try
			{
				// Array order defines the row-to-index mapping used by RefreshView and
				// RefreshSelection.
				m_arrListItems = new DPSOrderListItemCtrlXL[]{dpsOrderListItemCtrl1, dpsOrderListItemCtrl2, dpsOrderListItemCtrl3, dpsOrderListItemCtrl4, dpsOrderListItemCtrl5, dpsOrderListItemCtrl6, 
                                                                dpsOrderListItemCtrl7, dpsOrderListItemCtrl8, dpsOrderListItemCtrl9};
			}
			catch(Exception e)
			{
				m_log.LogErr("Exception occurred while constructing the order management form. {0}", e.ToString());
			}

			try
			{
				// The rate is in seconds; for example, 30 gives a 30000 ms interval.
				int nPCMRate = OrderStatusUpdateHelper.CompletionTimeRefreshRate;

				m_timerPCM = new System.Windows.Forms.Timer();
				m_timerPCM.Interval = nPCMRate * 1000;
				m_timerPCM.Tick += new EventHandler(OnPCMTimerTick);
			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while setting up the PCM timer. {0}", e.ToString());
			}

			try
			{
				m_timerClock = new System.Windows.Forms.Timer();
				m_timerClock.Interval = 60000;
				m_timerClock.Tick += new EventHandler(OnClockTimerTick);
			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while setting up the clock timer. {0}", e.ToString());
			}

			try
			{
				// Starts disabled; the network flag tick enables it once the controller's
				// EnableNetworkBtn turns true.
				btnNetworkQ.Enabled = false;

				m_timerNetworkFlag = new System.Windows.Forms.Timer();
				m_timerNetworkFlag.Interval = 1000; // Check every second
				m_timerNetworkFlag.Tick += new EventHandler(OnNetworkFlagTimerTick);
				m_timerNetworkFlag.Start();
			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while setting up the clock timer. {0}", e.ToString());
			}

			try
			{
				// Configured in milliseconds with a default of 1000, and capped at the PCM
				// interval. For example, a setting of 60000 with a 30000 PCM interval yields
				// 30000. If the PCM timer was not created, reading its interval throws here and
				// the refresh timer stays unset.
				int nMillisecs = Cfg.GetInt("DPSManageOrders", "RefreshRateMillisecs", 1000);

				if(nMillisecs > m_timerPCM.Interval) 
				{
					nMillisecs = m_timerPCM.Interval;
				}
				m_timerRefresh = new System.Windows.Forms.Timer();
				m_timerRefresh.Interval = nMillisecs;
				m_timerRefresh.Tick += new EventHandler(OnRefreshTimerTick);
			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while setting up the refresh timer. {0}", e.ToString());
			}

		}

		/// <summary>
		/// Builds only the controls: no logger, timers or row array are set up, so the rest of the
		/// screen's methods need the ViewSettings constructor.
		/// </summary>
		public FormManageOrdersBaseXL()
		{
			InitializeComponent();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Disposes only the designer container; the timers created in the constructor are not part
		/// of it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Designer
        /// <summary>
        /// Designer layout for a 1920x1080 client area. Rows are 64 px high and spaced 67 px apart,
        /// starting at y 259 and ending at y 795. The scroll track runs from the up button's bottom
        /// (324) to the down button's top (794).
        /// </summary>
        private void InitializeComponent()
        {
            this.btnScrollDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnScrollUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.scrollBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.btnCompleteQ = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnActive = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.listBG = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.scrollTracker = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblQueue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnNetworkQ = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPickupQ = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.txtNextTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtCurrentTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblNextDeliveryTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.fieldTime = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.fieldNextTime = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblQuietAlarm = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnQuietAlarm = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.dpsOrderListItemCtrl9 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            this.dpsOrderListItemCtrl8 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            this.dpsOrderListItemCtrl7 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            this.dpsOrderListItemCtrl6 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            this.dpsOrderListItemCtrl5 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            this.dpsOrderListItemCtrl4 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            this.dpsOrderListItemCtrl3 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            this.dpsOrderListItemCtrl2 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            this.dpsOrderListItemCtrl1 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrlXL();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // btnScrollDown
            // 
            this.btnScrollDown.BackColor = System.Drawing.Color.Transparent;
            this.btnScrollDown.DatabaseKey = "CommonForm.btnScrollDownBig";
            this.btnScrollDown.Enabled = false;
            this.btnScrollDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.btnScrollDown.Hilighted = false;
            this.btnScrollDown.IdentifierForControl = null;
            this.btnScrollDown.Location = new System.Drawing.Point(1828, 794);
            this.btnScrollDown.Name = "btnScrollDown";
            this.btnScrollDown.SecureLogging = false;
            this.btnScrollDown.Size = new System.Drawing.Size(38, 64);
            this.btnScrollDown.StaticContentControl = true;
            this.btnScrollDown.TabIndex = 152;
            this.btnScrollDown.Text = null;
            this.btnScrollDown.TextAlignLocked = false;
            this.btnScrollDown.TextColorKey = null;
            this.btnScrollDown.TextDatabaseKey = null;
            this.btnScrollDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.btnScrollDown.TextMargin = 0;
            this.btnScrollDown.TextOpacity = ((byte)(255));
            this.btnScrollDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollDown.TextUseParentText = false;
            this.btnScrollDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollDown.UseVisualStyleBackColor = false;
            this.btnScrollDown.Click += new System.EventHandler(this.btnScrollDown_Click);
            // 
            // btnScrollUp
            // 
            this.btnScrollUp.BackColor = System.Drawing.Color.Transparent;
            this.btnScrollUp.DatabaseKey = "CommonForm.btnScrollUpBig";
            this.btnScrollUp.Enabled = false;
            this.btnScrollUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.btnScrollUp.Hilighted = false;
            this.btnScrollUp.IdentifierForControl = null;
            this.btnScrollUp.Location = new System.Drawing.Point(1828, 260);
            this.btnScrollUp.Name = "btnScrollUp";
            this.btnScrollUp.SecureLogging = false;
            this.btnScrollUp.Size = new System.Drawing.Size(38, 64);
            this.btnScrollUp.StaticContentControl = true;
            this.btnScrollUp.TabIndex = 153;
            this.btnScrollUp.Text = null;
            this.btnScrollUp.TextAlignLocked = false;
            this.btnScrollUp.TextColorKey = null;
            this.btnScrollUp.TextDatabaseKey = null;
            this.btnScrollUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.btnScrollUp.TextMargin = 0;
            this.btnScrollUp.TextOpacity = ((byte)(255));
            this.btnScrollUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollUp.TextUseParentText = false;
            this.btnScrollUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollUp.UseVisualStyleBackColor = false;
            this.btnScrollUp.Click += new System.EventHandler(this.btnScrollUp_Click);
            // 
            // scrollBar
            // 
            this.scrollBar.DatabaseKey = "FormManageOrders.scrollBar";
            this.scrollBar.IdentifierForControl = "FormManageOrders.scrollBar";
            this.scrollBar.Location = new System.Drawing.Point(1828, 324);
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(38, 470);
            this.scrollBar.StaticContentControl = false;
            this.scrollBar.TabIndex = 154;
            this.scrollBar.Click += new System.EventHandler(this.scrollBar_Click);
            // 
            // btnCompleteQ
            // 
            this.btnCompleteQ.BackColor = System.Drawing.Color.Transparent;
            this.btnCompleteQ.DatabaseKey = "FormManageOrdersXL.btnInput";
            this.btnCompleteQ.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCompleteQ.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.btnCompleteQ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnCompleteQ.Hilighted = false;
            this.btnCompleteQ.IdentifierForControl = null;
            this.btnCompleteQ.Location = new System.Drawing.Point(330, 135);
            this.btnCompleteQ.Name = "btnCompleteQ";
            this.btnCompleteQ.SecureLogging = false;
            this.btnCompleteQ.Size = new System.Drawing.Size(250, 48);
            this.btnCompleteQ.StaticContentControl = true;
            this.btnCompleteQ.TabIndex = 177;
            this.btnCompleteQ.Text = null;
            this.btnCompleteQ.TextAlignLocked = false;
            this.btnCompleteQ.TextColorKey = "Text.Value";
            this.btnCompleteQ.TextDatabaseKey = "FormManageOrders.lblComplete";
            this.btnCompleteQ.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.btnCompleteQ.TextMargin = 0;
            this.btnCompleteQ.TextOpacity = ((byte)(255));
            this.btnCompleteQ.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCompleteQ.TextUseParentText = false;
            this.btnCompleteQ.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCompleteQ.UseVisualStyleBackColor = false;
            this.btnCompleteQ.Click += new System.EventHandler(this.btnCompleteQ_Click);
            // 
            // btnActive
            // 
            this.btnActive.BackColor = System.Drawing.Color.Transparent;
            this.btnActive.DatabaseKey = "FormManageOrdersXL.btnInput";
            this.btnActive.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnActive.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.btnActive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnActive.Hilighted = false;
            this.btnActive.IdentifierForControl = null;
            this.btnActive.Location = new System.Drawing.Point(60, 135);
            this.btnActive.Name = "btnActive";
            this.btnActive.SecureLogging = false;
            this.btnActive.Size = new System.Drawing.Size(250, 48);
            this.btnActive.StaticContentControl = true;
            this.btnActive.TabIndex = 178;
            this.btnActive.Text = null;
            this.btnActive.TextAlignLocked = false;
            this.btnActive.TextColorKey = "Text.Value";
            this.btnActive.TextDatabaseKey = "FormManageOrders.lblActive";
            this.btnActive.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.btnActive.TextMargin = 0;
            this.btnActive.TextOpacity = ((byte)(255));
            this.btnActive.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnActive.TextUseParentText = false;
            this.btnActive.Trimming = System.Drawing.StringTrimming.Word;
            this.btnActive.UseVisualStyleBackColor = false;
            this.btnActive.Click += new System.EventHandler(this.btnActiveQ_Click);
            // 
            // listBG
            // 
            this.listBG.DatabaseKey = "FormManageOrders.activeListBackground";
            this.listBG.IdentifierForControl = "FormManageOrders.activeListBackground";
            this.listBG.Location = new System.Drawing.Point(60, 190);
            this.listBG.Name = "listBG";
            this.listBG.Size = new System.Drawing.Size(1760, 731);
            this.listBG.StaticContentControl = false;
            this.listBG.TabIndex = 184;
            // 
            // scrollTracker
            // 
            this.scrollTracker.BackColor = System.Drawing.Color.Transparent;
            this.scrollTracker.DatabaseKey = "CommonForm.btnScrollTrackerBig";
            this.scrollTracker.Enabled = false;
            this.scrollTracker.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.scrollTracker.Hilighted = false;
            this.scrollTracker.IdentifierForControl = null;
            this.scrollTracker.Location = new System.Drawing.Point(1830, 330);
            this.scrollTracker.Name = "scrollTracker";
            this.scrollTracker.SecureLogging = false;
            this.scrollTracker.Size = new System.Drawing.Size(34, 55);
            this.scrollTracker.StaticContentControl = true;
            this.scrollTracker.TabIndex = 208;
            this.scrollTracker.Text = null;
            this.scrollTracker.TextAlignLocked = false;
            this.scrollTracker.TextColorKey = null;
            this.scrollTracker.TextDatabaseKey = null;
            this.scrollTracker.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.scrollTracker.TextMargin = 0;
            this.scrollTracker.TextOpacity = ((byte)(255));
            this.scrollTracker.TextTrimming = System.Drawing.StringTrimming.Word;
            this.scrollTracker.TextUseParentText = false;
            this.scrollTracker.Trimming = System.Drawing.StringTrimming.Word;
            this.scrollTracker.UseVisualStyleBackColor = false;
            this.scrollTracker.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseDown);
            this.scrollTracker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseMove);
            this.scrollTracker.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseUp);
            // 
            // lblQueue
            // 
            this.lblQueue.BackColor = System.Drawing.Color.Transparent;
            this.lblQueue.DatabaseKey = "FormManageOrders.lblOrders";
            this.lblQueue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQueue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.lblQueue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblQueue.IdentifierForControl = null;
            this.lblQueue.Location = new System.Drawing.Point(60, 110);
            this.lblQueue.Name = "lblQueue";
            this.lblQueue.Size = new System.Drawing.Size(804, 20);
            this.lblQueue.StaticContentControl = true;
            this.lblQueue.TabIndex = 209;
            this.lblQueue.Text = "label";
            this.lblQueue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblQueue.TextAlignLocked = false;
            this.lblQueue.TextColorKey = null;
            this.lblQueue.TextDatabaseKey = "FormManageOrders.lblOrders";
            this.lblQueue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.lblQueue.TextMargin = 0;
            this.lblQueue.TextOpacity = ((byte)(255));
            this.lblQueue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblQueue.TextUseParentText = true;
            this.lblQueue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnNetworkQ
            // 
            this.btnNetworkQ.BackColor = System.Drawing.Color.Transparent;
            this.btnNetworkQ.DatabaseKey = "FormManageOrders.btnInputwithWarning";
            this.btnNetworkQ.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNetworkQ.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.btnNetworkQ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnNetworkQ.Hilighted = false;
            this.btnNetworkQ.IdentifierForControl = null;
            this.btnNetworkQ.Location = new System.Drawing.Point(600, 135);
            this.btnNetworkQ.Name = "btnNetworkQ";
            this.btnNetworkQ.SecureLogging = false;
            this.btnNetworkQ.Size = new System.Drawing.Size(250, 48);
            this.btnNetworkQ.StaticContentControl = true;
            this.btnNetworkQ.TabIndex = 211;
            this.btnNetworkQ.Text = null;
            this.btnNetworkQ.TextAlignLocked = false;
            this.btnNetworkQ.TextColorKey = "Text.Value";
            this.btnNetworkQ.TextDatabaseKey = "FormManageOrders.lblNetwork";
            this.btnNetworkQ.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.btnNetworkQ.TextMargin = 0;
            this.btnNetworkQ.TextOpacity = ((byte)(255));
            this.btnNetworkQ.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnNetworkQ.TextUseParentText = false;
            this.btnNetworkQ.Trimming = System.Drawing.StringTrimming.Word;
            this.btnNetworkQ.UseVisualStyleBackColor = false;
            this.btnNetworkQ.Click += new System.EventHandler(this.btnNetworkQ_Click);
            // 
            // btnPickupQ
            // 
            this.btnPickupQ.BackColor = System.Drawing.Color.Transparent;
            this.btnPickupQ.DatabaseKey = "FormManageOrdersXL.btnInput";
            this.btnPickupQ.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPickupQ.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.btnPickupQ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPickupQ.Hilighted = false;
            this.btnPickupQ.IdentifierForControl = null;
            this.btnPickupQ.Location = new System.Drawing.Point(870, 135);
            this.btnPickupQ.Name = "btnPickupQ";
            this.btnPickupQ.SecureLogging = false;
            this.btnPickupQ.Size = new System.Drawing.Size(250, 48);
            this.btnPickupQ.StaticContentControl = true;
            this.btnPickupQ.TabIndex = 241;
            this.btnPickupQ.Text = null;
            this.btnPickupQ.TextAlignLocked = false;
            this.btnPickupQ.TextColorKey = "Text.Value";
            this.btnPickupQ.TextDatabaseKey = "FormManageOrders.lblPickupQ";
            this.btnPickupQ.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.btnPickupQ.TextMargin = 0;
            this.btnPickupQ.TextOpacity = ((byte)(255));
            this.btnPickupQ.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPickupQ.TextUseParentText = false;
            this.btnPickupQ.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPickupQ.UseVisualStyleBackColor = false;
            this.btnPickupQ.Click += new System.EventHandler(this.btnPickupQ_Click);
            // 
            // txtNextTime
            // 
            this.txtNextTime.BackColor = System.Drawing.Color.Transparent;
            this.txtNextTime.DatabaseKey = "";
            this.txtNextTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNextTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System2;
            this.txtNextTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.txtNextTime.IdentifierForControl = null;
            this.txtNextTime.Location = new System.Drawing.Point(1580, 149);
            this.txtNextTime.Name = "txtNextTime";
            this.txtNextTime.Size = new System.Drawing.Size(230, 31);
            this.txtNextTime.StaticContentControl = true;
            this.txtNextTime.TabIndex = 242;
            this.txtNextTime.Text = "next time";
            this.txtNextTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtNextTime.TextAlignLocked = false;
            this.txtNextTime.TextColorKey = "Text.Green";
            this.txtNextTime.TextDatabaseKey = "";
            this.txtNextTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System2;
            this.txtNextTime.TextMargin = 0;
            this.txtNextTime.TextOpacity = ((byte)(255));
            this.txtNextTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtNextTime.TextUseParentText = true;
            this.txtNextTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtCurrentTime
            // 
            this.txtCurrentTime.BackColor = System.Drawing.Color.Transparent;
            this.txtCurrentTime.DatabaseKey = "";
            this.txtCurrentTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCurrentTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System2;
            this.txtCurrentTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.txtCurrentTime.IdentifierForControl = null;
            this.txtCurrentTime.Location = new System.Drawing.Point(1310, 149);
            this.txtCurrentTime.Name = "txtCurrentTime";
            this.txtCurrentTime.Size = new System.Drawing.Size(230, 31);
            this.txtCurrentTime.StaticContentControl = true;
            this.txtCurrentTime.TabIndex = 243;
            this.txtCurrentTime.Text = "current time";
            this.txtCurrentTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtCurrentTime.TextAlignLocked = false;
            this.txtCurrentTime.TextColorKey = "";
            this.txtCurrentTime.TextDatabaseKey = "";
            this.txtCurrentTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System2;
            this.txtCurrentTime.TextMargin = 0;
            this.txtCurrentTime.TextOpacity = ((byte)(255));
            this.txtCurrentTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtCurrentTime.TextUseParentText = true;
            this.txtCurrentTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblTime
            // 
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.DatabaseKey = "FormManageOrders.lblTime";
            this.lblTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.lblTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblTime.IdentifierForControl = null;
            this.lblTime.Location = new System.Drawing.Point(1300, 110);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(250, 20);
            this.lblTime.StaticContentControl = true;
            this.lblTime.TabIndex = 244;
            this.lblTime.Text = "label";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblTime.TextAlignLocked = false;
            this.lblTime.TextColorKey = null;
            this.lblTime.TextDatabaseKey = "FormManageOrders.lblTime";
            this.lblTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.lblTime.TextMargin = 0;
            this.lblTime.TextOpacity = ((byte)(255));
            this.lblTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblTime.TextUseParentText = true;
            this.lblTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblNextDeliveryTime
            // 
            this.lblNextDeliveryTime.BackColor = System.Drawing.Color.Transparent;
            this.lblNextDeliveryTime.DatabaseKey = "FormManageOrders.lblNextDeliveryTime";
            this.lblNextDeliveryTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNextDeliveryTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.lblNextDeliveryTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblNextDeliveryTime.IdentifierForControl = null;
            this.lblNextDeliveryTime.Location = new System.Drawing.Point(1570, 110);
            this.lblNextDeliveryTime.Name = "lblNextDeliveryTime";
            this.lblNextDeliveryTime.Size = new System.Drawing.Size(250, 20);
            this.lblNextDeliveryTime.StaticContentControl = true;
            this.lblNextDeliveryTime.TabIndex = 245;
            this.lblNextDeliveryTime.Text = "label";
            this.lblNextDeliveryTime.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblNextDeliveryTime.TextAlignLocked = false;
            this.lblNextDeliveryTime.TextColorKey = null;
            this.lblNextDeliveryTime.TextDatabaseKey = "FormManageOrders.lblNextDeliveryTime";
            this.lblNextDeliveryTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.lblNextDeliveryTime.TextMargin = 0;
            this.lblNextDeliveryTime.TextOpacity = ((byte)(255));
            this.lblNextDeliveryTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblNextDeliveryTime.TextUseParentText = true;
            this.lblNextDeliveryTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // fieldTime
            // 
            this.fieldTime.DatabaseKey = "FormManageOrders.timeField";
            this.fieldTime.IdentifierForControl = "FormManageOrders.timeField";
            this.fieldTime.Location = new System.Drawing.Point(1300, 135);
            this.fieldTime.Name = "fieldTime";
            this.fieldTime.Size = new System.Drawing.Size(250, 48);
            this.fieldTime.StaticContentControl = false;
            this.fieldTime.TabIndex = 250;
            // 
            // fieldNextTime
            // 
            this.fieldNextTime.DatabaseKey = "FormManageOrders.timeField";
            this.fieldNextTime.IdentifierForControl = "FormManageOrders.timeField";
            this.fieldNextTime.Location = new System.Drawing.Point(1570, 135);
            this.fieldNextTime.Name = "fieldNextTime";
            this.fieldNextTime.Size = new System.Drawing.Size(250, 48);
            this.fieldNextTime.StaticContentControl = false;
            this.fieldNextTime.TabIndex = 249;
            // 
            // lblQuietAlarm
            // 
            this.lblQuietAlarm.DatabaseKey = "FormManageAlarms.QuietAlarm";
            this.lblQuietAlarm.Font = new System.Drawing.Font("Arial", 10F);
            this.lblQuietAlarm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.lblQuietAlarm.ForeColor = System.Drawing.Color.Black;
            this.lblQuietAlarm.IdentifierForControl = null;
            this.lblQuietAlarm.Location = new System.Drawing.Point(930, 81);
            this.lblQuietAlarm.Name = "lblQuietAlarm";
            this.lblQuietAlarm.Size = new System.Drawing.Size(270, 48);
            this.lblQuietAlarm.StaticContentControl = true;
            this.lblQuietAlarm.TabIndex = 306;
            this.lblQuietAlarm.Text = "Device";
            this.lblQuietAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblQuietAlarm.TextAlignLocked = false;
            this.lblQuietAlarm.TextColorKey = null;
            this.lblQuietAlarm.TextDatabaseKey = "FormManageAlarms.QuietAlarm";
            this.lblQuietAlarm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System1;
            this.lblQuietAlarm.TextMargin = 0;
            this.lblQuietAlarm.TextOpacity = ((byte)(255));
            this.lblQuietAlarm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblQuietAlarm.TextUseParentText = true;
            this.lblQuietAlarm.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnQuietAlarm
            // 
            this.btnQuietAlarm.DatabaseKey = "FormManageAlarms.QuietAlarm";
            this.btnQuietAlarm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.btnQuietAlarm.Hilighted = false;
            this.btnQuietAlarm.IdentifierForControl = null;
            this.btnQuietAlarm.Location = new System.Drawing.Point(870, 81);
            this.btnQuietAlarm.Name = "btnQuietAlarm";
            this.btnQuietAlarm.SecureLogging = false;
            this.btnQuietAlarm.Size = new System.Drawing.Size(48, 48);
            this.btnQuietAlarm.StaticContentControl = true;
            this.btnQuietAlarm.TabIndex = 305;
            this.btnQuietAlarm.Text = null;
            this.btnQuietAlarm.TextAlignLocked = false;
            this.btnQuietAlarm.TextColorKey = null;
            this.btnQuietAlarm.TextDatabaseKey = null;
            this.btnQuietAlarm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.btnQuietAlarm.TextMargin = 0;
            this.btnQuietAlarm.TextOpacity = ((byte)(255));
            this.btnQuietAlarm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnQuietAlarm.TextUseParentText = false;
            this.btnQuietAlarm.Trimming = System.Drawing.StringTrimming.Word;
            this.btnQuietAlarm.Click += new System.EventHandler(this.btnQuietAlarm_Click);
            // 
            // dpsOrderListItemCtrl9
            // 
            this.dpsOrderListItemCtrl9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl9.Hilighted = false;
            this.dpsOrderListItemCtrl9.IdentifierForControl = "dpsOrderListItemCtrl9";
            this.dpsOrderListItemCtrl9.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl9.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl9.Location = new System.Drawing.Point(62, 795);
            this.dpsOrderListItemCtrl9.Name = "dpsOrderListItemCtrl9";
            this.dpsOrderListItemCtrl9.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl9.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl9.StaticContentControl = true;
            this.dpsOrderListItemCtrl9.TabIndex = 246;
            this.dpsOrderListItemCtrl9.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl9_OnDetailButtonClick);
            this.dpsOrderListItemCtrl9.Click += new System.EventHandler(this.dpsOrderListItemCtrl9_Click);
            // 
            // dpsOrderListItemCtrl8
            // 
            this.dpsOrderListItemCtrl8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl8.Hilighted = false;
            this.dpsOrderListItemCtrl8.IdentifierForControl = "dpsOrderListItemCtrl8";
            this.dpsOrderListItemCtrl8.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl8.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl8.Location = new System.Drawing.Point(62, 728);
            this.dpsOrderListItemCtrl8.Name = "dpsOrderListItemCtrl8";
            this.dpsOrderListItemCtrl8.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl8.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl8.StaticContentControl = true;
            this.dpsOrderListItemCtrl8.TabIndex = 163;
            this.dpsOrderListItemCtrl8.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl8_OnDetailButtonClick);
            this.dpsOrderListItemCtrl8.Click += new System.EventHandler(this.dpsOrderListItemCtrl8_Click);
            // 
            // dpsOrderListItemCtrl7
            // 
            this.dpsOrderListItemCtrl7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl7.Hilighted = false;
            this.dpsOrderListItemCtrl7.IdentifierForControl = "dpsOrderListItemCtrl7";
            this.dpsOrderListItemCtrl7.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl7.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl7.Location = new System.Drawing.Point(62, 661);
            this.dpsOrderListItemCtrl7.Name = "dpsOrderListItemCtrl7";
            this.dpsOrderListItemCtrl7.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl7.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl7.StaticContentControl = true;
            this.dpsOrderListItemCtrl7.TabIndex = 162;
            this.dpsOrderListItemCtrl7.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl7_OnDetailButtonClick);
            this.dpsOrderListItemCtrl7.Click += new System.EventHandler(this.dpsOrderListItemCtrl7_Click);
            // 
            // dpsOrderListItemCtrl6
            // 
            this.dpsOrderListItemCtrl6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl6.Hilighted = false;
            this.dpsOrderListItemCtrl6.IdentifierForControl = "dpsOrderListItemCtrl6";
            this.dpsOrderListItemCtrl6.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl6.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl6.Location = new System.Drawing.Point(62, 594);
            this.dpsOrderListItemCtrl6.Name = "dpsOrderListItemCtrl6";
            this.dpsOrderListItemCtrl6.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl6.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl6.StaticContentControl = true;
            this.dpsOrderListItemCtrl6.TabIndex = 161;
            this.dpsOrderListItemCtrl6.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl6_OnDetailButtonClick);
            this.dpsOrderListItemCtrl6.Click += new System.EventHandler(this.dpsOrderListItemCtrl6_Click);
            // 
            // dpsOrderListItemCtrl5
            // 
            this.dpsOrderListItemCtrl5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl5.Hilighted = false;
            this.dpsOrderListItemCtrl5.IdentifierForControl = "dpsOrderListItemCtrl5";
            this.dpsOrderListItemCtrl5.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl5.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl5.Location = new System.Drawing.Point(62, 527);
            this.dpsOrderListItemCtrl5.Name = "dpsOrderListItemCtrl5";
            this.dpsOrderListItemCtrl5.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl5.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl5.StaticContentControl = true;
            this.dpsOrderListItemCtrl5.TabIndex = 160;
            this.dpsOrderListItemCtrl5.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl5_OnDetailButtonClick);
            this.dpsOrderListItemCtrl5.Click += new System.EventHandler(this.dpsOrderListItemCtrl5_Click);
            // 
            // dpsOrderListItemCtrl4
            // 
            this.dpsOrderListItemCtrl4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl4.Hilighted = false;
            this.dpsOrderListItemCtrl4.IdentifierForControl = "dpsOrderListItemCtrl4";
            this.dpsOrderListItemCtrl4.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl4.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl4.Location = new System.Drawing.Point(62, 460);
            this.dpsOrderListItemCtrl4.Name = "dpsOrderListItemCtrl4";
            this.dpsOrderListItemCtrl4.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl4.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl4.StaticContentControl = true;
            this.dpsOrderListItemCtrl4.TabIndex = 159;
            this.dpsOrderListItemCtrl4.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl4_OnDetailButtonClick);
            this.dpsOrderListItemCtrl4.Click += new System.EventHandler(this.dpsOrderListItemCtrl4_Click);
            // 
            // dpsOrderListItemCtrl3
            // 
            this.dpsOrderListItemCtrl3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl3.Hilighted = false;
            this.dpsOrderListItemCtrl3.IdentifierForControl = "dpsOrderListItemCtrl3";
            this.dpsOrderListItemCtrl3.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl3.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl3.Location = new System.Drawing.Point(62, 393);
            this.dpsOrderListItemCtrl3.Name = "dpsOrderListItemCtrl3";
            this.dpsOrderListItemCtrl3.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl3.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl3.StaticContentControl = true;
            this.dpsOrderListItemCtrl3.TabIndex = 158;
            this.dpsOrderListItemCtrl3.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl3_OnDetailButtonClick);
            this.dpsOrderListItemCtrl3.Click += new System.EventHandler(this.dpsOrderListItemCtrl3_Click);
            // 
            // dpsOrderListItemCtrl2
            // 
            this.dpsOrderListItemCtrl2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl2.Hilighted = false;
            this.dpsOrderListItemCtrl2.IdentifierForControl = "dpsOrderListItemCtrl2";
            this.dpsOrderListItemCtrl2.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl2.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl2.Location = new System.Drawing.Point(62, 326);
            this.dpsOrderListItemCtrl2.Name = "dpsOrderListItemCtrl2";
            this.dpsOrderListItemCtrl2.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl2.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl2.StaticContentControl = true;
            this.dpsOrderListItemCtrl2.TabIndex = 157;
            this.dpsOrderListItemCtrl2.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl2_OnDetailButtonClick);
            this.dpsOrderListItemCtrl2.Click += new System.EventHandler(this.dpsOrderListItemCtrl2_Click);
            // 
            // dpsOrderListItemCtrl1
            // 
            this.dpsOrderListItemCtrl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dpsOrderListItemCtrl1.Hilighted = false;
            this.dpsOrderListItemCtrl1.IdentifierForControl = "dpsOrderListItemCtrl1";
            this.dpsOrderListItemCtrl1.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl1.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl1.Location = new System.Drawing.Point(62, 259);
            this.dpsOrderListItemCtrl1.Name = "dpsOrderListItemCtrl1";
            this.dpsOrderListItemCtrl1.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.Enabled;
            this.dpsOrderListItemCtrl1.Size = new System.Drawing.Size(1756, 64);
            this.dpsOrderListItemCtrl1.StaticContentControl = true;
            this.dpsOrderListItemCtrl1.TabIndex = 156;
            this.dpsOrderListItemCtrl1.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl1_OnDetailButtonClick);
            this.dpsOrderListItemCtrl1.Click += new System.EventHandler(this.dpsOrderListItemCtrl1_Click);
            // 
            // FormManageOrdersBaseXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.lblQuietAlarm);
            this.Controls.Add(this.btnQuietAlarm);
            this.Controls.Add(this.txtCurrentTime);
            this.Controls.Add(this.fieldTime);
            this.Controls.Add(this.txtNextTime);
            this.Controls.Add(this.fieldNextTime);
            this.Controls.Add(this.lblNextDeliveryTime);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.dpsOrderListItemCtrl9);
            this.Controls.Add(this.btnPickupQ);
            this.Controls.Add(this.btnNetworkQ);
            this.Controls.Add(this.lblQueue);
            this.Controls.Add(this.btnScrollDown);
            this.Controls.Add(this.btnScrollUp);
            this.Controls.Add(this.scrollTracker);
            this.Controls.Add(this.btnCompleteQ);
            this.Controls.Add(this.btnActive);
            this.Controls.Add(this.scrollBar);
            this.Controls.Add(this.dpsOrderListItemCtrl8);
            this.Controls.Add(this.dpsOrderListItemCtrl7);
            this.Controls.Add(this.dpsOrderListItemCtrl6);
            this.Controls.Add(this.dpsOrderListItemCtrl5);
            this.Controls.Add(this.dpsOrderListItemCtrl4);
            this.Controls.Add(this.dpsOrderListItemCtrl3);
            this.Controls.Add(this.dpsOrderListItemCtrl2);
            this.Controls.Add(this.dpsOrderListItemCtrl1);
            this.Controls.Add(this.listBG);
            this.Name = "FormManageOrdersBaseXL";
            this.Controls.SetChildIndex(this.backgroundPanel, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
            this.Controls.SetChildIndex(this.listBG, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl1, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl2, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl3, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl4, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl5, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl6, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl7, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl8, 0);
            this.Controls.SetChildIndex(this.scrollBar, 0);
            this.Controls.SetChildIndex(this.btnActive, 0);
            this.Controls.SetChildIndex(this.btnCompleteQ, 0);
            this.Controls.SetChildIndex(this.scrollTracker, 0);
            this.Controls.SetChildIndex(this.btnScrollUp, 0);
            this.Controls.SetChildIndex(this.btnScrollDown, 0);
            this.Controls.SetChildIndex(this.lblQueue, 0);
            this.Controls.SetChildIndex(this.btnNetworkQ, 0);
            this.Controls.SetChildIndex(this.btnPickupQ, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl9, 0);
            this.Controls.SetChildIndex(this.lblTime, 0);
            this.Controls.SetChildIndex(this.lblNextDeliveryTime, 0);
            this.Controls.SetChildIndex(this.fieldNextTime, 0);
            this.Controls.SetChildIndex(this.txtNextTime, 0);
            this.Controls.SetChildIndex(this.fieldTime, 0);
            this.Controls.SetChildIndex(this.txtCurrentTime, 0);
            this.Controls.SetChildIndex(this.btnQuietAlarm, 0);
            this.Controls.SetChildIndex(this.lblQuietAlarm, 0);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #region IKioskViewTransition

		/// <summary>
		/// First activation path; all setup lives in ActivateView.
		/// </summary>
		public virtual void KioskViewActivated()
		{
			ActivateView();
		}

        /// <summary>
        /// Clearing m_bDisplayActive makes RefreshView return early; the refresh, PCM and clock
        /// timers stop, but the network flag timer keeps ticking.
        /// </summary>
        public override void KioskViewSuspended()
		{
			m_bDisplayActive = false;
			m_timerRefresh.Stop();
			m_timerPCM.Stop();
			m_timerClock.Stop();
			base.KioskViewSuspended();
		}

        /// <summary>
        /// Base reactivation runs first; the list is rebuilt only when simple mode is off.
        /// </summary>
        public override void KioskViewReActivated()
        {
            base.KioskViewReActivated();
            if (!SimpleModeHelper.Instance.SimpleModeOn)
            {
                ActivateView();
            }
        }

        /// <summary>
        /// Activation order matters. The controller is told the form is entering before its queue
        /// is read, and the queue is recorded for DisplayActive. After that, timers start, tabs are
        /// laid out and highlighted, and collections are refreshed before the selection helper
        /// wraps them.
        /// </summary>
        private void ActivateView()
        {
            try
            {
                MyController.EnteringForm();

                m_activeView = MyController.OrderView;
                // Privacy flags on completed orders are reset unless the previous step opened a
                // details screen, and the skip applies only once.
                if (_saveUnlockedOrders == false)
                {
                    MyController.ResetPrivacyOnCompletedCollection();
                }
                _saveUnlockedOrders = false;
                // If the current queue is pickup but pickup is disabled, fall back to the active
                // queue.
                if (DPSOrderView.ReadyForPickupQueue == MyController.OrderView && !SetupPCMHelper.EnableReadyForPickup)
                {
                    SwitchQueue(DPSOrderView.ActiveQueue);
                }

                // RefreshView draws nothing until this flag is true.
                m_bDisplayActive = true;
                base.ViewActivated();

                // Timers, tab layout and the selection helper are only set up once the application
                // reports it is initialized.
                if (MyBaseController.IsApplicationInitialized)
                {
                    try
                    {
                        m_timerRefresh.Start();

                        if (SetupPCMHelper.EnablePromisedTime)
                        {
                            m_timerClock.Start();
                            UpdateClocks();

                            // The PCM timer runs only for the active queue; it is stopped and
                            // restarted so that a changed completion rate takes effect.
                            if (DPSOrderView.ActiveQueue == MyController.OrderView)
                            {
                                try
                                {
                                    m_timerPCM.Stop();
                                    int nPCMRate = OrderStatusUpdateHelper.CompletionTimeRefreshRate * 1000;
                                    m_timerPCM.Interval = nPCMRate;
                                    m_timerPCM.Start();
                                }
                                catch (Exception e)
                                {
                                    m_log.LogErr("An error occurred while setting up the PCM timer. {0}", e.ToString());
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_log.LogErr("An error occurred while starting the refresh timers. {0}", e.ToString());
                    }

                    // Tab slots are 270 px apart. With pickup enabled, pickup takes x 330 and
                    // complete and network shift one slot right; otherwise pickup is hidden and
                    // complete and network sit at x 330 and x 600.
                    if (SetupPCMHelper.EnableReadyForPickup)
                    {
                        btnPickupQ.Visible = true;
                        btnPickupQ.Location = new Point(330, 135);
                        btnCompleteQ.Location = new Point(600, 135);
                        btnNetworkQ.Location = new Point(870, 135);
                    }
                    else
                    {
                        btnPickupQ.Visible = false;
                        btnCompleteQ.Location = new Point(330, 135);
                        btnNetworkQ.Location = new Point(600, 135);
                    }

                    btnActive.Hilighted = false;
                    btnCompleteQ.Hilighted = false;
                    btnNetworkQ.Hilighted = false;
                    btnPickupQ.Hilighted = false;

                    // Exactly one tab is highlighted; unknown queues fall through to the active
                    // case. Only the network queue can show the quiet alarm button.
                    switch (MyController.OrderView)
                    {
                        case DPSOrderView.ActiveQueue:
                        default:
                            btnActive.Hilighted = true;
                            btnQuietAlarm.Visible = false;
                            break;
                        case DPSOrderView.CompleteQueue:
                            btnCompleteQ.Hilighted = true;
                            btnQuietAlarm.Visible = false;
                            break;
                        case DPSOrderView.NetworkQueue:
                            btnNetworkQ.Hilighted = true;
                            btnQuietAlarm.Visible = MyController.QuietAlarmVisible;
                            break;
                        case DPSOrderView.ReadyForPickupQueue:
                            btnPickupQ.Hilighted = true;
                            btnQuietAlarm.Visible = false;
                            break;
                    }

                    // Collections are refreshed first so that the new selection helper wraps the
                    // current orders.
                    MyController.UpdateCollections();
                    m_cSelected = new OrderSelectionHelper(MyController.GetOrders(), m_log);

                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred setting up the form for display. {0}", e.ToString());
            }

        }
        #endregion

        #region Timers

		/// <summary>
		/// Skips while dragging. Otherwise it stops its own timer so a slow pass cannot overlap the
		/// next tick, and restarts it at the end. An exception before the restart leaves the timer
		/// stopped until ActivateView starts it again.
		/// </summary>
		private void OnRefreshTimerTick(Object myObject, EventArgs myEventArgs)
		{
			try
			{
                if (m_bHScrolling || m_bVScrolling)
				{
					return;
				}

                m_timerRefresh.Stop();

                // Post-increment compare: the check runs when the stored count is 60, then resets
                // to 0, so it runs once every 61 ticks (about a minute at the 1000 ms default).
                if (m_nOrderExistsCount++ >= 60)
				{
					MyController.CheckActiveOrdersExist();
					m_nOrderExistsCount = 0;
				}

				// A full refresh happens when the PCM flag is raised or the collection asks for
				// one. Estimated completion times are recomputed only in the active queue with
				// promised time on.
				if (m_bUpdatePCMTimes || MyController.GetOrders().RefreshRequired == true)
				{
					if (DPSOrderView.ActiveQueue == MyController.OrderView && SetupPCMHelper.EnablePromisedTime)
					{
						MyController.UpdateEstimatedCompletionTimes();
					}

					RefreshView();
					MyController.GetOrders().RefreshRequired = false;
					m_bUpdatePCMTimes = false;
				}
				else if (DPSOrderView.ActiveQueue == MyController.OrderView && MyController.GetOrders().ProgressUpdated)
				{
					// Lighter path for active-queue progress changes; the method is empty here and
					// exists for subclasses to override.
					DisplayProgressUpdates();
				}

				m_timerRefresh.Start();
			}
			catch(Exception e)
			{
				m_log.LogErr("Exception occurred while processing a timer click event. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Work is deferred to the refresh tick, which reads and clears this flag.
		/// </summary>
		private void OnPCMTimerTick(Object myObject, EventArgs myEventArgs)
		{
			try
			{
				// Signal the refresh timer that it's time to update the PCM times.
				m_bUpdatePCMTimes = true;
			}
			catch(Exception e)
			{
				m_log.LogErr("Exception occurred while processing a timer click event. {0}", e.ToString());
			}
		}

		private void OnClockTimerTick(Object myObject, EventArgs myEventArgs)
		{
			UpdateClocks();
		}

		#endregion

		/// <summary>
		/// Drives the network tab warning on the front-most form and the button image. This tick
		/// only ever enables the button; RefreshView is what disables it.
		/// </summary>
		private void OnNetworkFlagTimerTick(Object myObject, EventArgs myEventArgs)
		{
			if (MyController.EnableNetworkBtn)
			{
				btnNetworkQ.Enabled = true;
				if (GetFrontMostForm() != null)
				{
					GetFrontMostForm().UpdateOrderManagementTabErrorIndicator(false, true);
				}
				btnNetworkQ.DatabaseKey = "FormManageOrders.btnInputwithWarning";

			}
			else
			{
				if (GetFrontMostForm() != null)
				{
					GetFrontMostForm().UpdateOrderManagementTabErrorIndicator(false, false);
				}
				btnNetworkQ.DatabaseKey = "FormManageOrders.btnInput";
			}
			RefreshQuietAlarmControls();
		}

		#region Button Handlers

		protected void btnActiveQ_Click(object sender, EventArgs e)
		{
			SwitchQueue(DPSOrderView.ActiveQueue);
		}

		protected void btnCompleteQ_Click(object sender, EventArgs e)
		{
			SwitchQueue(DPSOrderView.CompleteQueue);
		}

		protected void btnNetworkQ_Click(object sender, EventArgs e)
		{
			SwitchQueue(DPSOrderView.NetworkQueue);
		}

		protected void btnPickupQ_Click(object sender, EventArgs e)
		{
			SwitchQueue(DPSOrderView.ReadyForPickupQueue);
		}

		/// <summary>
		/// Selecting the current queue does nothing. Otherwise the timers stop, the selection
		/// clears and the list returns to the top before the controller navigates; this method does
		/// not restart the timers.
		/// </summary>
		protected void SwitchQueue(DPSOrderView eQueue)
		{
			try
			{
                if (eQueue == MyController.OrderView)
                {

                    return;
                }
				m_timerRefresh.Stop();
				m_timerPCM.Stop();
				m_timerClock.Stop();

				// Clear the active order queue selection.
				m_cSelected.ClearSelection();

				m_nFirstItem = 0;		// Start with the first order in the collection
				MyController.NavigateView(eQueue);
			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while switching the displayed order queue. {0}", e.ToString());
			}
		}

		#region Details Button

		// Find out which button did the user press and at which position did it occur.
		protected void dpsOrderListItemCtrl1_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			// Each row maps to m_nFirstItem plus its zero-based row number; for example, with
			// m_nFirstItem 12, row 3 opens index 14.
			DetailsButtonClicked(m_nFirstItem);
		}

		protected void dpsOrderListItemCtrl2_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			DetailsButtonClicked(m_nFirstItem + 1);
		}

		protected void dpsOrderListItemCtrl3_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			DetailsButtonClicked(m_nFirstItem + 2);
		}

		protected void dpsOrderListItemCtrl4_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			DetailsButtonClicked(m_nFirstItem + 3);
		}

		protected void dpsOrderListItemCtrl5_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			DetailsButtonClicked(m_nFirstItem + 4);
		}

		protected void dpsOrderListItemCtrl6_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			DetailsButtonClicked(m_nFirstItem + 5);
		}
		protected void dpsOrderListItemCtrl7_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			DetailsButtonClicked(m_nFirstItem + 6);
		}
		protected void dpsOrderListItemCtrl8_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			DetailsButtonClicked(m_nFirstItem + 7);
		}
		private void dpsOrderListItemCtrl9_OnDetailButtonClick(object sender, System.EventArgs e)
		{
			DetailsButtonClicked(m_nFirstItem + 8);
		}



		/// <summary>
		/// Selecting first makes the clicked order the one CanAccessOrder checks.
		/// _saveUnlockedOrders keeps a just-unlocked order from being re-locked on the next
		/// activation.
		/// </summary>
		protected void DetailsButtonClicked(int nOrder)
		{
			SetOrderSelection(nOrder);
			if (CanAccessOrder())
			{
				_saveUnlockedOrders = true;
				MyController.DetailsBtnClicked(nOrder);
			}
		}

		protected int IncorrectPinChecks
		{
			// Maximum failed PIN entries before the order is deleted; the default is 5.
			get => Cfg.GetInt("CompletedOrderPrivacySettings\\", "IncorrectPinChecks", 5);
		}

		/// <summary>
		/// Access is gated only when completed-order privacy is enabled, the complete queue is
		/// shown, and the selected order is private with a non-empty PIN; every other case returns
		/// true. A count saved on an earlier cancel is restored so attempts accumulate.
		/// </summary>
		protected bool CanAccessOrder()
		{
			bool accessAllowed = true;
			if (Cfg.GetBool("CompletedOrderPrivacySettings\\", "IsEnabled", false) &&
				MyController.OrderView == DPSOrderView.CompleteQueue)
			{
				var order = m_cSelected.GetSelectedOrder() as DPSOrderInfo;
				if (order != null)
				{
					if (order.IsOrderPrivate)
					{
						string pin = order.CompletedOrderPin;
						if (!(string.IsNullOrEmpty(pin)))
						{
							if (_completedOrdersPinEntriesTracker.ContainsKey(pin))
							{
								this._incorrectPins = _completedOrdersPinEntriesTracker[pin];
							}
							else
							{
								this._incorrectPins = 0;
							}
							if (LaunchPinDialog(pin, order))
							{
								accessAllowed = true;
							}
							else
							{
								accessAllowed = false;
							}
						}
					}
				}
			}
			return accessAllowed;
		}

		protected bool LaunchPinDialog(string pin, DPSOrderInfo order)
		{
			// Reset here because nested retries and the final return all go through this field.
			this._correctPinEntered = false;
			FormPinEntryDialog pinEntry = new FormPinEntryDialog();
			pinEntry.SetPromptText("Keyboard.CompletedOrderPinPrompt");
			// After failures, the warning shows the count and the limit; for example, 2 and 5
			// after two wrong entries with the default limit.
			if (this._incorrectPins > 0)
			{
				var warning = this.MediaService.GetTextStringSubst("Keyboard.CompletedOrderPinPrompt.Warning", new string[] { _incorrectPins.ToString(), IncorrectPinChecks.ToString() });
				pinEntry.SetWarningText(warning);
			}
			DialogResult dr = pinEntry.ShowDialog();

			if (DialogResult.OK == dr)
			{
				var entered = pinEntry.GetPlainText();


				// Exact string match. Success clears the order's private flag and drops the saved
				// count for this PIN.
				if (pin.Equals(entered) == true)
				{
					this._incorrectPins = 0;
					this._correctPinEntered = true;
					order.IsOrderPrivate = false;
					if (_completedOrdersPinEntriesTracker.ContainsKey(pin))
					{ 
						_completedOrdersPinEntriesTracker.Remove(pin);
					}
				}
				else
				{
					// Each miss increments the count. Reaching the limit resets it and
					// force-deletes the order; for example, with a limit of 5, the fifth wrong
					// entry deletes. Below the limit, the dialog reopens recursively, and the
					// nested call's outcome is left in _correctPinEntered.
					_incorrectPins++;
					_correctPinEntered = false;
					if (_incorrectPins >= IncorrectPinChecks)
					{
						_incorrectPins = 0;
						ForceDelete(order);
					}
					else
					{
						pinEntry = null;
						LaunchPinDialog(pin, order);
					}
				}
			}
			else if (DialogResult.Cancel == dr)
			{
				// Cancel saves the current count under this PIN. For example, two misses then
				// cancel stores 2, and the next attempt starts with the warning showing 2.
				if (!_completedOrdersPinEntriesTracker.ContainsKey(pin))
				{
					_completedOrdersPinEntriesTracker.Add(pin, this._incorrectPins);
				}
				else
				{
					_completedOrdersPinEntriesTracker[pin] = this._incorrectPins;
				}
				
				_correctPinEntered = false;
			}

			pinEntry = null;

			// A dialog result other than OK or Cancel also returns false, without saving a count.
			return _correctPinEntered;
		}
		#endregion

		#region Row Button Handlers
		protected void dpsOrderListItemCtrl1_Click(object sender, EventArgs e)
		{
			// Row click selects the order at m_nFirstItem plus the row number, using the same
			// mapping as the details buttons.
			SetOrderSelection(m_nFirstItem);
		}

		protected void dpsOrderListItemCtrl2_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 1);
		}

		protected void dpsOrderListItemCtrl3_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 2);
		}

		protected void dpsOrderListItemCtrl4_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 3);
		}

		protected void dpsOrderListItemCtrl5_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 4);
		}

		protected void dpsOrderListItemCtrl6_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 5);
		}

		protected void dpsOrderListItemCtrl7_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 6);
		}

		protected void dpsOrderListItemCtrl8_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 7);
		}

		protected void dpsOrderListItemCtrl9_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 8);
		}
		protected void dpsOrderListItemCtrl10_Click(object sender, EventArgs e)
		{
			SetOrderSelection(m_nFirstItem + 9);
		}
        



		/// <summary>
		/// Indexes outside the collection, and clicks with both Ctrl and Shift held, return before
		/// RefreshView. Ctrl toggles one order, Shift extends a range, and a plain click selects
		/// only the clicked order. An exception is logged but the view still refreshes.
		/// </summary>
		protected void SetOrderSelection(int nOrder)
		{
			try
			{
				if (nOrder < 0 || nOrder >= MyController.GetOrderCount())
				{
					return;
				}

				// Check for valid modifier keys. Currently, ctrl or shift can be used to modify
				// the selection behavior. 

				bool bShiftSelect = (ModifierKeys & Keys.Shift) == Keys.Shift;
				bool bCtrlSelect = (ModifierKeys & Keys.Control) == Keys.Control;
				
				// If both control and shift are down, no selection change should be made.

				if (bCtrlSelect && bShiftSelect)
				{
					return;
				}

				// Ctrl key toggles the selection status of the clicked item.

				if (bCtrlSelect)
				{
					m_cSelected.ToggleSelection(nOrder);
				}
					
				// Shift key toggles selection from the originally selected order
				// to the order that the user clicked on. 

				if (bShiftSelect)
				{
					m_cSelected.SetSelectionRange(nOrder);
				}

				if (!bCtrlSelect && !bShiftSelect)
				{
					m_cSelected.SetSelection(nOrder);
				}
			
			}
			catch(Exception e)
			{
				m_log.LogErr("Exception occurred while setting the order selection for order {0}. {1}", nOrder, e.ToString());
			}

			RefreshView();

		}


		/// <summary>
		/// Renames each row's buttons with a 1-based suffix (row slot 0 gets btnDetails1) and
		/// changes Hilighted only when the state differs, avoiding needless redraws.
		/// </summary>
		private void RefreshSelection()
		{
			try
			{
				// Set the appropriate hilight status of all items.

				for (int i =0; i < m_nDisplayItems; i++)
				{
					int nIndex = i+1;
					m_arrListItems[i].btnDetails.Name = "btnDetails"+nIndex;
					m_arrListItems[i].btnScroll.Name = "btnScroll"+nIndex;

					if (m_cSelected.IsSelected(i+m_nFirstItem))
					{
						if (!m_arrListItems[i].Hilighted)
						{
							m_arrListItems[i].Hilighted = true;
						}
					}
					else if (m_arrListItems[i].Hilighted)
					{
						m_arrListItems[i].Hilighted = false;
					}
				}
			}
			catch(Exception e)
			{
				m_log.LogErr("Exception occurred while refreshing the view after a selection change. {0}", e.ToString());
			}
		}

		#endregion

		#region Scroll Bar Handlers

		// Up and Down key scrolling.
		protected void btnScrollUp_Click(object sender, EventArgs e)
		{
			// At the top, the button disables itself instead of scrolling.
			if (m_nFirstItem <= 0)
			{
				btnScrollUp.Enabled = false;
				return;
			}

			m_nFirstItem--;
			RefreshView();
		}

		protected void btnScrollDown_Click(object sender, EventArgs e)
		{
			// The bottom is reached when the last row shows the last order; for example, with 20
			// orders and 9 rows, first index 11 shows orders 11 to 19 and the button disables.
			if (m_nFirstItem + m_nDisplayItems >= MyController.GetOrderCount())
			{
				btnScrollDown.Enabled = false;
				return;
			}

			m_nFirstItem++;
			RefreshView();
		}
		
		/// <summary>
		/// Dragging is allowed only when the list is longer than one page; the cursor's screen Y is
		/// the baseline for the first move.
		/// </summary>
		protected void scrollTracker_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// For short lists no scrolling is necessary.

				if (MyController.GetOrderCount() <= m_nDisplayItems)
				{
					return;
				}

				// Take the reading needed to calculate tracker movement
				m_nMouseY = Cursor.Position.Y;
				m_bVScrolling = true;
			}
			catch(Exception err)
			{
				m_log.LogErr("Exception occurred while handling a mouse down event on thescroll tracker. {0}", err.ToString());
				m_bVScrolling = false;
			}
		}

		protected void scrollTracker_MouseMove(object sender, MouseEventArgs e)
		{
			// Don't scroll unless mouse down click on tracker.
			if (!m_bVScrolling)
			{
				return;
			}

			try
			{
				// Screen coordinates are used on both ends, so the difference equals the tracker's
				// vertical movement in pixels.
				int nMouseY = System.Windows.Forms.Cursor.Position.Y;
				int nDiff = nMouseY-m_nMouseY;

				// Do not move tracker off the bottom of the scroll bar

				if ((scrollTracker.Bottom + nDiff) > btnScrollDown.Top)
				{
					// With the designer layout, the tracker top stays between 325 (up button
					// bottom plus 1) and 739 (down button top 794 minus height 55).
					scrollTracker.Top = btnScrollDown.Top - scrollTracker.Height;
				}

					// Do not move tracker off the top of the scroll bar

				else if ((scrollTracker.Top + nDiff) <= btnScrollUp.Bottom)
				{
					scrollTracker.Top = btnScrollUp.Bottom + 1;
				}

					// Move tracker normal distance

				else
				{
					scrollTracker.Top += nDiff;
				}

				m_nMouseY = nMouseY;		// Save where the mouse was for next round
			}
			catch(Exception err)
			{
				m_log.LogErr("Exception occurred while handling a mouse move event on the scroll tracker. {0}", err.ToString());
				m_bVScrolling = false;
			}
		}

		protected void scrollTracker_MouseUp(object sender, MouseEventArgs e)
		{
			if (!m_bVScrolling)
			{
				return;
			}

			try
			{
				// The drop position is converted to a first index. For example, with 20 orders
				// there are 12 positions over a 415 px range (794 - 324 - 55), about 34.6 px each,
				// so a tracker top of 500 gives (500 - 324) / 34.6, truncated to 5. The result is
				// capped at count minus page size, here 11.
				m_nMouseY = 0;
				m_bVScrolling = false;

				// Stays 0 when the list fits on one page, which returns the view to the top.
				int nIncrement = 0;
				int nItems = MyController.GetOrderCount() - m_nDisplayItems + 1;		// Get the number of scroll positions
				int nRange = btnScrollDown.Top - btnScrollUp.Bottom - scrollTracker.Height;

				// Compute the distance is the number of items to scroll.

				if (nItems > 0)
				{
					float nScale = (float)nRange / nItems;
					nIncrement = (int)((scrollTracker.Top - btnScrollUp.Bottom) / nScale);

					// Make sure a full page of orders is displayed when scrolling to the bottom
					if (nIncrement > (MyController.GetOrderCount() - m_nDisplayItems))
					{
						nIncrement = (MyController.GetOrderCount() - m_nDisplayItems);
					}
				}

				// If the increment amount is different from the current scroll position, update the scroll position.

				if (nIncrement != m_nFirstItem)
				{
					m_nFirstItem = nIncrement;
				}
			}
			catch(Exception err)
			{
				m_log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", err.ToString());
			}

			// RefreshView calls PositionTracker, which snaps the tracker to the exact spot for the
			// chosen index.
			RefreshView();
		}

		// Adjust the position of the tracker to match the position of the
		// first item in the displayed order list.

		protected void PositionTracker()
		{
			// First clamps m_nFirstItem so a full page shows: with 20 orders and first 15, 9 > 5,
			// so first becomes 11. It then maps the index linearly onto the track. Unlike MouseUp,
			// the divisor here is count minus page size without the plus one.
			try
			{
				// Do not scroll past the 0th item.
				if (m_nFirstItem < 0)
				{
					m_nFirstItem = 0;
				}

				// Do not scroll to an empty list. Scroll back as needed.

				if (m_nDisplayItems > (MyController.GetOrderCount() - m_nFirstItem))
				{
					m_nFirstItem = MyController.GetOrderCount() - m_nDisplayItems;
					if (m_nFirstItem < 0)
					{
						m_nFirstItem = 0;
					}
				}					

				// If there are no records to track, position the tracker at the top of the scroll bar and exit.

				int nItems = MyController.GetOrderCount() - m_nDisplayItems;
				if (nItems <= 0)
				{
					scrollTracker.Top = btnScrollUp.Bottom + 1;
					return;
				}

				// Otherwise, compute the new tracker position based on the first item position in the collection.

				float nScale = (float)(btnScrollDown.Top - btnScrollUp.Bottom - scrollTracker.Height) / nItems;
				// For example, with 20 orders (11 steps over 415 px, about 37.7 each) and first
				// index 5, top = 324 + 1 + 188 = 513.
				scrollTracker.Top = (int)(btnScrollUp.Bottom + 1 + (m_nFirstItem * nScale));

				// Keep the tracker from bumping the btnScrollDown if not enough records are displayed.

				if (scrollTracker.Top >= (btnScrollDown.Top - scrollTracker.Height))
				{
					scrollTracker.Top = btnScrollDown.Top - scrollTracker.Height + 1;
				} 
			}
			catch(Exception e)
			{
				m_log.LogErr("Exception occurred while positioning the scroll tracker. {0}", e.ToString());
			}
		}

		// On Mouse click on vertical scroll bar, page in that direction. Buttons are disabled when at end of list
		// Tracker can be dragged, too.

		protected void scrollBar_Click(object sender, EventArgs e)
		{
			// A click between the up button and the tracker pages up by one less than a page (8
			// rows); a click between the tracker and the down button pages down by the same
			// amount. Overshoot, for example first 3 minus 8, is clamped by PositionTracker during
			// RefreshView.
			try
			{
				m_nMouseY = 0;
				m_bVScrolling = false;

				Point mousePos = this.PointToClient(Cursor.Position);
				if (mousePos.Y > btnScrollUp.Bottom && mousePos.Y < scrollTracker.Top)
				{
					m_nFirstItem -= (m_nDisplayItems-1);
				}
				else if (mousePos.Y > scrollTracker.Bottom && mousePos.Y < btnScrollDown.Top)
				{
					m_nFirstItem += (m_nDisplayItems-1);
				}

			}
			catch (Exception err)
			{
				m_log.LogErr("Exception occurred while handling a mouse click on the vertical scroll bar. {0}", err.ToString());
			}

			RefreshView();

		}

		#endregion

		/// <summary>
		/// The controller silences the alarm; the refresh updates the quiet alarm controls.
		/// </summary>
		private void btnQuietAlarm_Click(object sender, EventArgs e)
		{
			MyController.QuietAlarm();
			RefreshView();
		}


		protected void Languages_Changed(object sender, System.EventArgs e)
		{
			MyController.LanguageChanged();
			base.Languages_Changed(sender, e);
		}

		/// <summary>
		/// An empty list is ignored. Sorting the same field again flips the direction, and a new
		/// field starts ascending. The selection range anchor resets and the view returns to the
		/// top.
		/// </summary>
		protected void SortCollection(DPSSortFields eField)
		{
			try
			{
				if (MyController.GetOrderCount() == 0)
				{
					return;
				}

				if (eField == MyController.SortField)
				{
					m_bAscendingSort = !m_bAscendingSort;
				}
				else
				{
					m_bAscendingSort = true;
				}

				MyController.SortCollection(eField, m_bAscendingSort);
				m_cSelected.ResetRange();

				m_nFirstItem = 0;		// Start with the first order in the collection
				RefreshView();

			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while sorting the order list. {0}", e.ToString());
			}

		}

		protected void DeleteActiveOrderButtonClicked()
		{
			try
			{
				if (m_cSelected.CountSelected <=0)
				{
					return;
				}

				// make sure the user wants to do this
				bool bOrderisN2R = false;
				OrderCancelReason reasonCancel = new OrderCancelReason();
				// Scans every order for a selected Net2Retail one; the reason dialog appears only
				// when at least one is found.
				if (reasonCancel.AskForOrderCancelledReasonEnabled)
				{
					for (int i=MyController.GetOrderCount()-1; i >= 0; i--)
					{
						DPSOrderInfo order = MyController.GetOrderInfo(i);
						try
						{
							if (order.IsSelected && order.Net2Retail)
							{
								bOrderisN2R = true;
							}
						}
						catch(Exception e)
						{
							m_log.LogErr("An error occurred while determining N2R status of order number {0}. {1}", order.OrderNumber, e.ToString());
						}
					}
				}

				if (reasonCancel.AskForOrderCancelledReasonEnabled  && bOrderisN2R)
				{
					Velneto.PM.Views.OrderManagement.DialogSelectCancelReasonKBD delete = new Velneto.PM.Views.OrderManagement.DialogSelectCancelReasonKBD();
					delete.TextColor = Color.FromArgb(72, 72, 72);
					delete.LabelDatabaseKeys = "FormManageOrders.lblNoDelete,Common.Continue";
                        delete.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
					delete.BackgroundDatabaseKey = "Dialog.Background.Alert";
					delete.MessageDatabaseKey = "FormManageOrders.msgConfirmDeleteWithReason";
					delete.TopMost = true;
					delete.ShowDialog();
					int nReasonCode = 5;				// this is our code for end user cancel from tray == other.
					string sReaseonDescription = "";
					 
					// Button 0 is the "No" choice; nothing is deleted.
					if (0 == delete.ButtonPressed)
					{
						return;
					}
				
					// Reason code 5 requires text; a blank entry shows a message and restarts the
					// whole method, including the selection scan and the dialog.
					if( 5 == delete.GetReasonCode() && String.IsNullOrWhiteSpace(delete.GetReasonText()))
					{
						KioskMessageBox enterText = new KioskMessageBox();
						enterText.TextColor = Color.FromArgb(72, 72, 72);
						enterText.LabelDatabaseKeys = "Common.Continue";
						enterText.ButtonDatabaseKeys = "Dialog.Button.OK";
						enterText.BackgroundDatabaseKey = "Dialog.Background.Question";
						enterText.MessageDatabaseKey = "FormManageOrders.msgMustEnterReason";
						enterText.ShowDialog();
						DeleteActiveOrderButtonClicked();
						return;
					}
					else
					{
						nReasonCode = delete.GetReasonCode();
						sReaseonDescription = delete.GetReasonText();
					}

					// start delete
					for (int i=MyController.GetOrderCount()-1; i >= 0; i--)
					{
						DPSOrderInfo order = MyController.GetOrderInfo(i);
						try
						{
							if (order.IsSelected)
							{
								String sReasonCode = "";
								String sCustomReasonDescription = "";
								reasonCancel.SetReasonCodeAndDescForOption(order.OrderID, nReasonCode, sReaseonDescription, out sReasonCode, out sCustomReasonDescription);
								MyController.DeleteBtnClicked(i);
							}
						}
						catch(Exception e)
						{
							m_log.LogErr("An error occurred while processing a delete request for order number {0}. {1}", order.OrderNumber, e.ToString());
						}
					}
					m_cSelected.ClearSelection();
					RefreshView();
				}
				else
				{
					// With no reason prompt, or no selected Net2Retail order, deletion goes
					// through the plain confirmation path.
					DeleteButtonClicked();
				}
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while deleting active order requests. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Asks once for all selected orders; button 0 cancels. Otherwise, each selected order is
		/// deleted from the last index down, a failure on one is logged and the rest continue, and
		/// the selection is cleared afterwards.
		/// </summary>
		protected void DeleteButtonClicked()
		{
			try
			{
				if (m_cSelected.CountSelected <=0)
				{
					return;
				}

				// make sure the user wants to do this
				APEXMessageBox delete = new APEXMessageBox();
				delete.LabelDatabaseKeys = "FormManageOrders.lblNoDelete,FormManageOrders.lblYesDelete";
                delete.ButtonDatabaseKeys = "DialogXL.Button.No,DialogXL.Button.Yes";
				delete.BackgroundDatabaseKey = "DialogXL.Background.Alert";
				delete.MessageDatabaseKey = "FormManageOrders.msgConfirmDelete";
				delete.TopMost = true;
				delete.ShowDialog();
				if (0 == delete.ButtonPressed)
				{
					return;
				}
				
				// start delete
				for (int i=MyController.GetOrderCount()-1; i >= 0; i--)
				{
					DPSOrderInfo order = MyController.GetOrderInfo(i);
					try
					{
						if (order.IsSelected)
						{
							MyController.DeleteBtnClicked(i);
						}
					}
					catch(Exception e)
					{
						m_log.LogErr("An error occurred while processing a delete request for order number {0}. {1}", order.OrderNumber, e.ToString());
					}
				}
				m_cSelected.ClearSelection();
				RefreshView();
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while deleting requests. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Deletes every collection entry equal to the given order. It requires a non-empty
		/// selection, which the details path provides by selecting the order before the PIN check.
		/// </summary>
		protected void ForceDelete(DPSOrderInfo order)
		{
			try
			{
				if (m_cSelected.CountSelected <= 0)
				{
					return;
				}
				
				// start delete
				for (int i = MyController.GetOrderCount() - 1; i >= 0; i--)
				{
					try
					{
						var currentOrder = MyController.GetOrderInfo(i);
						if (order.Equals(currentOrder))
						{
							MyController.DeleteBtnClicked(i);
						}
					}
					catch (Exception e)
					{
						m_log.LogErr("An error occurred while processing a delete request for order number {0}. {1}", order.OrderNumber, e.ToString());
					}
				}
				m_cSelected.ClearSelection();
				RefreshView();
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while deleting requests. {0}", e.ToString());
			}
		}

		protected void PrintLabelButtonClicked()
		{
			string sOrderNumber = "";

			try
			{
				// Uses the single selected index; the order number is captured first so a failure
				// can be logged with it.
				int nSelect = m_cSelected.GetSingleSelectedOrder();
				sOrderNumber = MyController.GetOrderInfo(nSelect).OrderNumber;
				MyController.PrintLabelBtnClicked(nSelect);
			}
			catch (Exception e)
			{
				m_log.LogErr("Exception occurred while printing the tracking label for order number {0}. {1}", sOrderNumber, e.ToString());
			}
		}

		protected void PrintReceiptButtonClicked()
		{
			int nOrderID = -1;

			try
			{
				int nSelect = m_cSelected.GetSingleSelectedOrder();
				// Unlike the label and invoice paths, the receipt is requested by OrderID rather
				// than by collection index; -1 appears in the log if the lookup fails.
				nOrderID = MyController.GetOrderInfo(nSelect).OrderID;
				MyController.PrintReceiptBtnClicked(nOrderID);
			}
			catch (Exception e)
			{
				m_log.LogErr("Exception occurred while printing the receipt for order with order ID = {0}. {1}", nOrderID.ToString(), e.ToString());
			}
		}

		protected void PrintInvoiceButtonClicked()
		{
			string sOrderNumber = "";

			try
			{
				int nSelect = m_cSelected.GetSingleSelectedOrder();
				sOrderNumber = MyController.GetOrderInfo(nSelect).OrderNumber;
				MyController.PrintInvoiceBtnClicked(nSelect);
			}
			catch (Exception e)
			{
				m_log.LogErr("Exception occurred while printing the invoice for order number {0}. {1}", sOrderNumber, e.ToString());
			}
		}

		/// <summary>
		/// After filtering, the selection helper is rebound to the new collection and emptied,
		/// because old indexes no longer match. The view always refreshes, even after a logged
		/// failure.
		/// </summary>
		protected void ApplyDisplayFilter(DPSDisplayFilter eFilter)
		{
			try
			{
				// Set the collection based on the filter

				MyController.FilterCollection(eFilter);

				// Align the selection helper with the new collection.

				m_cSelected.NewCollection(MyController.GetOrders());
				m_cSelected.ClearSelection();

				m_nFirstItem = 0;		// Start with the first order in the collection
			}
			catch(Exception e)
			{
				m_log.LogErr("Exception occurred while applying a filter to the order collection. {0}", e.ToString());
			}
			
			RefreshView();
		}

		protected void ReleaseButtonClicked()
		{
			string sOrderNumber = "";

			try
			{
				// Release and claim act only when exactly one order is selected, and they clear
				// the selection afterwards.
				if (m_cSelected.CountSelected != 1)
				{
					return;
				}

				int nSelect = m_cSelected.GetSingleSelectedOrder();
				sOrderNumber = MyController.GetOrderInfo(nSelect).OrderNumber;
				MyController.ReleaseBtnClicked(nSelect);
				m_cSelected.ClearSelection();
				RefreshView();
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while processing a release request for order number {0}. {1}", sOrderNumber, e.ToString());
			}
		}

		protected void ClaimButtonClicked()
		{
			string sOrderNumber = "";

			try
			{
				if (m_cSelected.CountSelected != 1)
				{
					return;
				}

				int nSelect = m_cSelected.GetSingleSelectedOrder();
				sOrderNumber = MyController.GetOrderInfo(nSelect).OrderNumber;
				MyController.ClaimBtnClicked(nSelect);
				m_cSelected.ClearSelection();
				RefreshView();
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while processing a claim request for order number {0}. {1}", sOrderNumber, e.ToString());
			}
		}

		protected void MakeOverButtonClicked()
		{
			string sOrderNumber = "";

			try
			{
				// Makeover is allowed only in the complete queue with one order selected; the
				// selection is kept.
				if ((DPSOrderView.CompleteQueue != MyController.OrderView) || m_cSelected.CountSelected != 1)
				{
					return;
				}

				int nSelect = m_cSelected.GetSingleSelectedOrder();
				sOrderNumber = MyController.GetOrderInfo(nSelect).OrderNumber;
				MyController.MakeOverBtnClicked(nSelect);
				RefreshView();
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while processing a makeover request for order number {0}. {1}", sOrderNumber, e.ToString());
			}
		}
		protected void TopQueueButtonClicked()
		{
			string sOrderNumber = "";

			try
			{
				// Moving to the top is allowed only in the active queue with one order selected.
				if ((DPSOrderView.ActiveQueue != MyController.OrderView) || m_cSelected.CountSelected != 1)
				{
					return;
				}

				int nSelect = m_cSelected.GetSingleSelectedOrder();
				sOrderNumber = MyController.GetOrderInfo(nSelect).OrderNumber;
				MyController.TopQueueBtnClicked(nSelect);
				RefreshView();
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while processing a top of queue request for order number {0}. {1}", sOrderNumber, e.ToString());
			}
		}

		protected void PickupBtnClicked()
		{
			string sOrderNumber = "";

			try
			{
				// Pickup runs only in the pickup queue with at least one order selected. The
				// logged order number is the last one visited, whether or not it was selected.
				if ((DPSOrderView.ReadyForPickupQueue != MyController.OrderView) || m_cSelected.CountSelected <= 0)
				{
					return;
				}

				// start pickup processing
				for (int i=MyController.GetOrderCount()-1; i >= 0; i--)
				{
					DPSOrderInfo order = MyController.GetOrderInfo(i);
					sOrderNumber = order.OrderNumber;

					if (order.IsSelected)
					{
						MyController.PickupBtnClicked(i);
					}
				}
				
				m_cSelected.ClearSelection();
				RefreshView();
			}
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while processing a top of queue request for order number {0}. {1}", sOrderNumber, e.ToString());
			}
		}

		protected virtual void DisplayProgressUpdates() {}

		/// <summary>
		/// Returns true only when the controller claims the alarm and the first fulfillment column
		/// that lists it requires release. That column must list the alarm number in its
		/// comma-separated ConfirmAlarms and have the alarm's task (or the alarm must have no
		/// task). Otherwise the alarm is cleared and false is returned.
		/// </summary>
		protected bool ShouldHandleConfirmMediaAlarm(ALARMOBJECTSLib.IEpxAlarm alarmObject)
		{
			bool      foundIt              = false;
			bool      shouldReleaseOrder   = false;
			ColumnInfo selectedColumn	   = null;
        
 			try
			{
				string sAlarmNum = MyController.AlarmNumber(alarmObject);
            
				// Check to see if this Alarm Identifier matches the one being configured for
				// this form.
				if (MyController.ShouldIHandleThisAlarm(sAlarmNum))
				{
					foundIt = true;
				}    

				for (int nCol =0; nCol < m_FulfillmentHelper.NumberOfColumns; nCol++)
				{
					ColumnInfo col = m_FulfillmentHelper.GetColumnInfo(nCol);
					if (!String.IsNullOrEmpty(m_FulfillmentHelper.GetColumnInfo(nCol).ConfirmAlarms))
					{
						// Split does not trim, so "5,7" matches alarm "7" but "5, 7" holds " 7"
						// and does not.
						if ((new ArrayList(m_FulfillmentHelper.GetColumnInfo(nCol).ConfirmAlarms.Split(',')).Contains(sAlarmNum)))
						{
							if (MyController.AlarmTask(alarmObject).Length <= 0 || col.HasTask(MyController.AlarmTask(alarmObject)))
							{
								selectedColumn = col;
								break;
							}

						}
					}
				}

				if (selectedColumn != null)
				{
					if (selectedColumn.RequiresRelease)
					{
						shouldReleaseOrder = true;
					}

				}

				// If the alarm can affect this order and it should be released after the alarm clears
				// do not auto clear it.
				if (shouldReleaseOrder && foundIt)
				{
					// do not auto clear. 
					return true;
				}
				else
				{
					// Found the Identifier matching alarm but could not find any matches with the FulfillStep 
					// so auto clear.
					m_log.LogInfo("ShouldHandleConfirmMediaAlarm - Alarm cleared automatically: Alarm number {0}.", MyController.AlarmNumber(alarmObject));
					MyController.ClearAlarm(alarmObject, 0);
					alarmObject = null;
				}
			}
			catch(Exception e)
			{
				m_log.LogErr("An error occurred while determining whether or not to handle the alarm. {0}", e.ToString());
			}
        
			return false;
		}
        #endregion

		#region Getter routines for key properties

		private FormManageOrdersBase.IController MyController
		{
			// A direct cast, so a controller that does not implement this interface throws
			// InvalidCastException on first use.
			get { return (FormManageOrdersBase.IController)Controller; }
		}

		protected bool DisplayActive
		{
			// True only when a front-most form exists and shares this form's task, the display
			// flag is set, and the controller's queue still matches the one recorded at
			// activation.
			get
			{
				if (GetFrontMostForm() == null)
				{
					return false;
				}

				if  (this.MyTask != GetFrontMostForm().MyTask || m_bDisplayActive == false || MyController.OrderView != m_activeView)
				{
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Does nothing unless the display is active and the application is initialized. Otherwise
		/// it sets clock visibility and the network tab state, re-sorts, updates the scroll
		/// controls, tracker and highlights, and then fills each row from the collection.
		/// </summary>
		protected virtual void RefreshView()
		{
			if (!DisplayActive || !MyBaseController.IsApplicationInitialized)
			{
				return;
			}

			try
			{
				if (SetupPCMHelper.EnablePromisedTime)
				{
					txtCurrentTime.Visible = true;
					txtNextTime.Visible = true;
					lblNextDeliveryTime.Visible = true;
					lblTime.Visible = true;
					fieldNextTime.Visible = true;
					fieldTime.Visible = true;
				}
				else
				{
					txtCurrentTime.Visible = false;
					txtNextTime.Visible = false;
					lblNextDeliveryTime.Visible = false;
					lblTime.Visible = false;
					fieldNextTime.Visible = false;
					fieldTime.Visible = false;
				}
			}
			catch (Exception e)
			{
				m_log.LogErr("Exception occurred while updating the clock times. {0}", e.ToString());
			}


			// Without the warning, the network tab stays enabled only while it is the current
			// queue.
			if (MyController.EnableNetworkBtn)
			{
				btnNetworkQ.Enabled = true;
				UpdateOrderManagementTabErrorIndicator(false, true);
				btnNetworkQ.DatabaseKey = "FormManageOrders.btnInputwithWarning";
				btnNetworkQ.Name = "btnNetworkQ_Warning";
			}
			else
			{
				UpdateOrderManagementTabErrorIndicator(false, false);
				btnNetworkQ.DatabaseKey = "FormManageOrders.btnInput";
                btnNetworkQ.Name = "btnNetworkQ";
                if (MyController.OrderView == DPSOrderView.NetworkQueue)
                {
                    btnNetworkQ.Enabled = true;
                }
                else
                {
                    btnNetworkQ.Enabled = false;
                }
			}

			try
			{
				// Re-sorting on every refresh with the current field and direction keeps new or
				// changed orders in sort order.
				MyController.SortCollection(MyController.SortField, m_bAscendingSort);

				// Enable or disable scrolling, as appropriate.

				btnScrollDown.Enabled = (m_nFirstItem + m_nDisplayItems < MyController.GetOrderCount());
				btnScrollUp.Enabled = m_nFirstItem > 0;

				scrollTracker.Enabled = btnScrollDown.Enabled || btnScrollUp.Enabled;
				scrollBar.Enabled = btnScrollDown.Enabled || btnScrollUp.Enabled;

				// Adjust the size and position of the scroll tracker.

				PositionTracker();

				// Refresh the images to match selection status

				RefreshSelection();

				// Load the order list item display

				for (int i = 0; i < NUMITEMS; i++)
				{
					// Start with everything disabled.

					m_arrListItems[i].Visible = false;

					// Then, load whatever is available. 
                    
					if ((m_nFirstItem + i) < MyController.GetOrderCount()) 
					{
						// Rows past the end of the collection are left hidden; a null order skips
						// filling its row.
						DPSOrderInfo order = null;
						try
						{
							order = MyController.GetOrderInfo(m_nFirstItem + i);

							if (order == null)
							{
								continue;
							}

							m_arrListItems[i].OrderNumber = order.OrderNumber;
                            
							string sCustomerInfo = "";
							// In the active queue, the customer text stacks the name, the external
							// order number and the phone on separate lines and the Phone column is
							// blank. Other queues show the name and external number, and put the
							// phone and email in the Phone column.
							if (DPSOrderView.ActiveQueue == MyController.OrderView)
							{
								if((order.FirstName != null && order.FirstName.Length > 0) ||
									(order.LastName != null && order.LastName.Length > 0))
								{
									sCustomerInfo = string.Format(order.FirstName + " " + order.LastName + "\n");
								}
								if(order.ExternalOrderNumber != null && order.ExternalOrderNumber.Length > 0)
								{
									sCustomerInfo += string.Format(order.ExternalOrderNumber + "\n");
								}
								if(order.PhoneNumber != null && order.PhoneNumber.Length > 0)
								{
									sCustomerInfo += order.PhoneNumber;
								}

								m_arrListItems[i].Phone = "";
							}
							else 
							{
								//
								// Update IsPrivate in order display
								//
								if (DPSOrderView.CompleteQueue == MyController.OrderView)
								{
									m_arrListItems[i].IsPrivate = order.IsOrderPrivate;
								}
								if((order.FirstName != null && order.FirstName.Length > 0) ||
									(order.LastName != null && order.LastName.Length > 0))
								{
									sCustomerInfo = string.Format(order.FirstName + " " + order.LastName + "\n");
								}
								if(order.ExternalOrderNumber != null && order.ExternalOrderNumber.Length > 0)
								{
									sCustomerInfo += order.ExternalOrderNumber;
								}

								if(order.PhoneNumber != null && order.PhoneNumber.Length > 0)
								{
									m_arrListItems[i].Phone = string.Format(order.PhoneNumber + "\n" + order.EmailAddress);
								}
								else
								{
									m_arrListItems[i].Phone = order.EmailAddress;
								}
							}

							m_arrListItems[i].CustomerName = sCustomerInfo;

							// A default DateTime counts as unset and shows blank. The active queue
							// shows the pickup or submitted time, complete and pickup queues show
							// the pickup or completion time, and the network queue shows the
							// submitted time.
							switch (MyController.OrderView)
							{
								case DPSOrderView.ActiveQueue:			// PCM Time
									if (SetupPCMHelper.EnablePromisedTime)
									{

										if (order.PickupTime != new DateTime())
										{
											m_arrListItems[i].Date = DateTimeHelper.I18Ndate(order.PickupTime);
										}
										else
										{
											m_arrListItems[i].Date = "";
										}
									}
									else
									{
										if (order.SubmittedTime != new DateTime())
										{
											m_arrListItems[i].Date = DateTimeHelper.I18Ndate(order.SubmittedTime);
										}
										else
										{
											m_arrListItems[i].Date = "";
										}
									}
									break;
								case DPSOrderView.CompleteQueue:			// PCM Time
								case DPSOrderView.ReadyForPickupQueue:		// PCM Time
									if (SetupPCMHelper.EnablePromisedTime)
									{
										if (order.PickupTime != new DateTime())
										{
											m_arrListItems[i].Date = DateTimeHelper.I18Ndate(order.PickupTime);
										}
										else
										{
											m_arrListItems[i].Date = "";
										}
									}
									else
									{
										if (order.CompletionTime != new DateTime())
										{
											m_arrListItems[i].Date = DateTimeHelper.I18Ndate(order.CompletionTime);
										}
										else
										{
											m_arrListItems[i].Date = "";
										}
									}
									break;
								case DPSOrderView.NetworkQueue:		// Submit Date
									if (order.SubmittedTime != new DateTime())
									{
										m_arrListItems[i].Date = DateTimeHelper.I18Ndate(order.SubmittedTime);
									}
									else
									{
										m_arrListItems[i].Date = "";
									}
									break;
							}

							if (DPSOrderView.NetworkQueue == MyController.OrderView)
							{
								m_arrListItems[i].Status = OrderStatusHelper.Instance.GetNetworkOrderStatusString(order.CribOrderState);

								// A missing order source is looked up by OrderID and stored on the
								// order, so later refreshes skip the lookup.
								if (order.OrderSource == null || order.OrderSource.Equals(""))
								{
									order.OrderSource = OrderInfoHelper.OrderSource(order.OrderID);
								}
								m_arrListItems[i].Net2RetailSource = order.OrderSource;
							}
							else if (DPSOrderView.ActiveQueue == MyController.OrderView)
							{
								if (order.OrderSource == null || order.OrderSource.Equals(""))
								{
									order.OrderSource = OrderInfoHelper.OrderSource(order.OrderID);
								}

								m_arrListItems[i].Net2RetailSource = order.OrderSource;
							}
							else
							{
								m_arrListItems[i].Status = "";
								m_arrListItems[i].Net2RetailSource = "";
							}

							// Priority text and the details button state come from the order on
							// every refresh.
							PickupOptionsHelper pickup = new PickupOptionsHelper();
							m_arrListItems[i].Priority = pickup.GetPriorityString(order.Priority);
							m_arrListItems[i].EnableDetailsBtn = order.CanDisplayDetails;
						}
						catch (Exception e)
						{
							m_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}",(order != null ? (object)order.OrderNumber : m_nFirstItem + i), e.ToString());
						}
					}
				}

                RefreshQuietAlarmControls();



            }
			catch (Exception e)
			{
				m_log.LogErr("An error occurred while refreshing the manage orders form. {0}", e.ToString());
			}


		}

		/// <summary>
		/// Shown only in the network queue, where visibility, enabled state and label colour follow
		/// the controller; other queues hide both controls.
		/// </summary>
		private void RefreshQuietAlarmControls()
		{
			if (DPSOrderView.NetworkQueue == MyController.OrderView)
			{
				btnQuietAlarm.Visible = MyController.QuietAlarmVisible;
				btnQuietAlarm.Enabled = MyController.QuietAlarmEnabled;
				lblQuietAlarm.Visible = MyController.QuietAlarmVisible;
				lblQuietAlarm.Enabled = MyController.QuietAlarmEnabled;
				lblQuietAlarm.TextColorKey = MyController.QuietAlarmEnabled ? "Text.enabled" : "Text.disabled";
			}
			else
			{
				btnQuietAlarm.Visible = false;
				lblQuietAlarm.Visible = false;
			}
		}

		protected void HilightButton(ImageButton btnHilight)
		{
			try
			{
				if (MyController.GetOrderCount() == 0)
				{
					return;
				}

				// Swaps the button's image key to the Asc or Des variant matching the current sort
				// direction; unlisted keys are left as they are but still highlighted. An empty
				// list leaves the button unchanged.
				switch (btnHilight.DatabaseKey)
				{
					case "FormManageOrders.btnColumnPCMAsc":
					case "FormManageOrders.btnColumnPCMDes":
						if (m_bAscendingSort)
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumnPCMAsc";
						}
						else
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumnPCMDes";
						}
						break;

					case "FormManageOrders.btnColumn1Asc":
					case "FormManageOrders.btnColumn1Des":
						if (m_bAscendingSort)
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn1Asc";
						}
						else
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn1Des";
						}
						break;
				
					case "FormManageOrders.btnColumn2Asc":
					case "FormManageOrders.btnColumn2Des":
						if (m_bAscendingSort)
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn2Asc";
						}
						else
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn2Des";
						}
						break;

					case "FormManageOrders.btnColumn3Asc":
					case "FormManageOrders.btnColumn3Des":
						if (m_bAscendingSort)
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn3Asc";
						}
						else
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn3Des";
						}
						break;

					case "FormManageOrders.btnColumn4Asc":
					case "FormManageOrders.btnColumn4Des":
						if (m_bAscendingSort)
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn4Asc";
						}
						else
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn4Des";
						}
						break;
					case "FormManageOrders.btnColumn5Asc":
					case "FormManageOrders.btnColumn5Des":
						if (m_bAscendingSort)
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn5Asc";
						}
						else
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn5Des";
						}
						break;
					case "FormManageOrders.btnColumn6Asc":
					case "FormManageOrders.btnColumn6Des":
						if (m_bAscendingSort)
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn6Asc";
						}
						else
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn6Des";
						}
						break;
					case "FormManageOrders.btnColumn7Asc":
					case "FormManageOrders.btnColumn7Des":
						if (m_bAscendingSort)
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn7Asc";
						}
						else
						{
							btnHilight.DatabaseKey = "FormManageOrders.btnColumn7Des";
						}
						break;
				}
				btnHilight.Hilighted = true;
			}
			catch (Exception e)
			{
				m_log.LogErr("Exception occurred while trying to hilight the selected button. {0}", e.ToString());
			}
		}
		
		private void UpdateClocks()
		{
			try
			{
				// Both times use the current culture's short time format; the next time comes from
				// the controller's next available pickup slot.
				DateTime dtTime = DateTime.Now;
				txtCurrentTime.Text = dtTime.ToShortTimeString();

				DateTime dtNextDeliveryTime = MyController.GetNextAvailablePickupTime();
				txtNextTime.Text = dtNextDeliveryTime.ToShortTimeString();
			}
			catch(Exception e)
			{
				m_log.LogErr("Exception occurred while upating the clocks. {0}", e.ToString());
			}
		}

		#endregion

	}
}
