/*
 * Shows a nine-row, scrollable window onto an order collection owned by a controller, with tabs
 * for the active, complete, network and pickup queues, selection by click, Ctrl-click and
 * Shift-click, and protected actions such as delete, release, claim, pickup and print. Row
 * controls map to absolute order indexes as m_nFirstItem plus the row offset, and m_cSelected
 * keeps selections by those absolute indexes. Four timers drive updates: the refresh timer redraws
 * when the collection asks or when the PCM timer has raised m_bUpdatePCMTimes, the clock timer
 * updates the time labels, and the network timer polls the network-queue flag every second.
 * ActivateView must run before anything is drawn, because it sets m_bDisplayActive, starts the
 * timers and builds m_cSelected. KioskViewSuspended and SwitchQueue stop the refresh, PCM and
 * clock timers, and most actions end with RefreshView.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.DPS.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// Base form that owns the order list rows, the scrolling, the queue tabs and the timers. The
	/// protected button handlers and the virtual RefreshView and DisplayProgressUpdates are the
	/// hooks a subclass builds on.
	/// </summary>
	public class FormManageOrdersBase : FormDPSBase, IKioskViewTransition, IKioskViewTransition2
	{
        /// <summary>
        /// Equals the number of row controls declared below.
        /// </summary>
        private const int NUMITEMS = 9;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollDown;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollUp;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox scrollBar;
        /// <summary>
        /// Nine rows, each 45 pixels high, stacked 48 pixels apart from y=188 to y=572. The
        /// constructor puts them in m_arrListItems from top to bottom, so row i shows the order at
        /// m_nFirstItem + i.
        /// </summary>
        public DPSOrderListItemCtrl dpsOrderListItemCtrl1;
        public DPSOrderListItemCtrl dpsOrderListItemCtrl2;
        public DPSOrderListItemCtrl dpsOrderListItemCtrl3;
        public DPSOrderListItemCtrl dpsOrderListItemCtrl4;
        public DPSOrderListItemCtrl dpsOrderListItemCtrl5;
        public DPSOrderListItemCtrl dpsOrderListItemCtrl6;
        public DPSOrderListItemCtrl dpsOrderListItemCtrl7;
        public DPSOrderListItemCtrl dpsOrderListItemCtrl8;
        public DPSOrderListItemCtrl dpsOrderListItemCtrl9;
        /// <summary>
        /// Queue tabs. ActivateView moves them at run time, depending on whether the pickup queue
        /// is enabled, so their designer positions are not final.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnActive;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCompleteQ;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnNetworkQ;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPickupQ;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox listBG;
        /// <summary>
        /// Draggable thumb between btnScrollUp and btnScrollDown. Its top edge is kept in
        /// proportion to m_nFirstItem by PositionTracker and read back by scrollTracker_MouseUp.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton scrollTracker;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblQueue;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtNextTime;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtCurrentTime;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTime;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblNextDeliveryTime;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox fieldTime;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox fieldNextTime;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblQuietAlarm;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnQuietAlarm;

        /// <summary>
        /// Row controls in display order. Index 0 is the top row, and handlers add m_nFirstItem to
        /// a row index to get an order index.
        /// </summary>
        protected DPSOrderListItemCtrl[] m_arrListItems;
        private LoggingHelper m_log;
        /// <summary>
        /// Collection index of the order shown in the top row. PositionTracker clamps it to the
        /// range from 0 to order count minus m_nDisplayItems.
        /// </summary>
        protected int m_nFirstItem;
        /// <summary>
        /// Last cursor Y, in screen coordinates, seen during a thumb drag. Each mouse move shifts
        /// the thumb by the change since this value and then overwrites it.
        /// </summary>
        protected int m_nMouseY;
        /// <summary>
        /// True while the thumb is being dragged. The refresh tick returns early while it is set,
        /// so a redraw does not move the thumb under the cursor.
        /// </summary>
        protected bool m_bVScrolling;
        protected int m_nMouseX;
        /// <summary>
        /// Also checked by the refresh tick. While it is set, the tick returns early just as it
        /// does during a vertical drag.
        /// </summary>
        protected bool m_bHScrolling;
        /// <summary>
        /// Selection state, keyed by absolute collection index. ActivateView rebuilds it, and
        /// ApplyDisplayFilter points it at a new collection.
        /// </summary>
        protected OrderSelectionHelper m_cSelected;
        /// <summary>
        /// Set by ActivateView and cleared by KioskViewSuspended. RefreshView does nothing while it
        /// is false, so a suspended form is not redrawn by timers or handlers.
        /// </summary>
        protected bool m_bDisplayActive;
        private Timer m_timerRefresh;
        private Timer m_timerPCM;
        private Timer m_timerClock;
        private Timer m_timerNetworkFlag;
        /// <summary>
        /// Raised by the PCM timer and consumed by the refresh tick. All display work therefore
        /// runs on the refresh tick, never on the PCM tick.
        /// </summary>
        private bool m_bUpdatePCMTimes;
        /// <summary>
        /// Number of rows that the scroll limits and paging are computed from.
        /// </summary>
        protected int m_nDisplayItems = 9;
        /// <summary>
        /// Sort direction, reapplied on every RefreshView. SortCollection flips it when the same
        /// field is chosen again and resets it to ascending for a new field.
        /// </summary>
        protected bool m_bAscendingSort = true;
        protected FulfillmentStepHelper m_FulfillmentHelper = new FulfillmentStepHelper();

        /// <summary>
        /// Builds the row array and the four timers. Each setup has its own try, so one failure is
        /// logged and the later timers are still created. Only the network timer is started here;
        /// the refresh, PCM and clock timers start in ActivateView.
        /// </summary>
        public FormManageOrdersBase(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            m_log = new LoggingHelper("DPSFormManageOrdersBase");

            m_task = DPSTask.DPSManageOrders;
            try
            {
                // The order of the array sets the row offsets the click handlers rely on: control
                // 1 is offset 0 and control 9 is offset 8.
                m_arrListItems = new DPSOrderListItemCtrl[] { dpsOrderListItemCtrl1,
                                                          dpsOrderListItemCtrl2,
                                                          dpsOrderListItemCtrl3,
                                                          dpsOrderListItemCtrl4,
                                                          dpsOrderListItemCtrl5,
                                                          dpsOrderListItemCtrl6,
                                                          dpsOrderListItemCtrl7,
                                                          dpsOrderListItemCtrl8,
                                                          dpsOrderListItemCtrl9 };
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while constructing the order management form. {0}", exc.ToString());
            }
            try  // Create a timer for PCM updates
            {
                // The rate is in seconds and the timer wants milliseconds. For example, a rate of
                // 15 gives 15000 ms. A rate below 1 makes the WinForms Interval setter throw. The
                // catch then logs it, and the timer keeps its default 100 ms interval with no Tick
                // handler attached.
                int rate = OrderStatusUpdateHelper.CompletionTimeRefreshRate;
                m_timerPCM = new Timer();
                m_timerPCM.Interval = (rate * 1000);
                m_timerPCM.Tick += new EventHandler(OnPCMTimerTick);
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while setting up the PCM timer. {0}", exc.ToString());
            }
            try // Create a timer to adjust the clocks
            {
                m_timerClock = new Timer();
                // 60000 ms, so the clock labels change once a minute.
                m_timerClock.Interval = 60000;
                m_timerClock.Tick += new EventHandler(OnClockTimerTick);
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while setting up the clock timer. {0}", exc.ToString());
            }
            try // Create a timer to watch for change to N2R network status
            {
                // The network tab starts disabled, and only a network timer tick or RefreshView
                // enables it.
                btnNetworkQ.Enabled = false;
                m_timerNetworkFlag = new Timer();
                // Polled every second. KioskViewSuspended does not stop this timer, so it keeps
                // running while the view is suspended.
                m_timerNetworkFlag.Interval = 1000;
                m_timerNetworkFlag.Tick += new EventHandler(OnNetworkFlagTimerTick);
                m_timerNetworkFlag.Start();
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while setting up the clock timer. {0}", exc.ToString());
            }
      
            try // Create the refresh timer
            {
                // Configured refresh period in milliseconds, 1000 if unset.
                int iInterval = Cfg.GetInt("DPSManageOrders", "RefreshRateMillisecs", 1000);
                // Caps the refresh period at the PCM period, so a flag raised by the PCM timer is
                // acted on within one PCM period. For example, with a PCM period of 30000 ms, a
                // configured 60000 becomes 30000, while 1000 stays 1000.
                if(iInterval > m_timerPCM.Interval) 
                    iInterval = m_timerPCM.Interval;
                m_timerRefresh = new Timer();
                m_timerRefresh.Interval = iInterval;
                m_timerRefresh.Tick += new EventHandler(OnRefreshTimerTick);
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while setting up the refresh timer. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Builds only the controls. The logger, timers and m_arrListItems stay null, so the timer,
        /// refresh and scrolling paths need the ViewSettings constructor.
        /// </summary>
        public FormManageOrdersBase()
        {
            InitializeComponent();
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary >
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null) 
			{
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
            this.btnScrollDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnScrollUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.scrollBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.dpsOrderListItemCtrl1 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
            this.dpsOrderListItemCtrl2 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
            this.dpsOrderListItemCtrl3 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
            this.dpsOrderListItemCtrl4 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
            this.dpsOrderListItemCtrl5 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
            this.dpsOrderListItemCtrl6 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
            this.dpsOrderListItemCtrl7 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
            this.dpsOrderListItemCtrl8 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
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
            this.dpsOrderListItemCtrl9 = new Velneto.DPS.ManageOrders.DPSOrderListItemCtrl();
            this.fieldTime = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.fieldNextTime = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblQuietAlarm = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnQuietAlarm = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // btnScrollDown
            // 
            this.btnScrollDown.BackColor = System.Drawing.Color.Transparent;
            this.btnScrollDown.DatabaseKey = "CommonForm.btnScrollDown";
            this.btnScrollDown.Enabled = false;
            this.btnScrollDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.btnScrollDown.Hilighted = false;
            this.btnScrollDown.IdentifierForControl = null;
            this.btnScrollDown.Location = new System.Drawing.Point(970, 568);
            this.btnScrollDown.Name = "btnScrollDown";
            this.btnScrollDown.SecureLogging = false;
            this.btnScrollDown.Size = new System.Drawing.Size(41, 51);
            this.btnScrollDown.StaticContentControl = true;
            this.btnScrollDown.TabIndex = 152;
            this.btnScrollDown.Text = null;
            this.btnScrollDown.TextAlignLocked = false;
            this.btnScrollDown.TextColorKey = null;
            this.btnScrollDown.TextDatabaseKey = null;
            this.btnScrollDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.btnScrollDown.TextMargin = 0;
            this.btnScrollDown.TextOpacity = 255;
            this.btnScrollDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollDown.TextUseParentText = false;
            this.btnScrollDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollDown.UseVisualStyleBackColor = false;
            this.btnScrollDown.Click += new System.EventHandler(this.btnScrollDown_Click);
            // 
            // btnScrollUp
            // 
            this.btnScrollUp.BackColor = System.Drawing.Color.Transparent;
            this.btnScrollUp.DatabaseKey = "CommonForm.btnScrollUp";
            this.btnScrollUp.Enabled = false;
            this.btnScrollUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.btnScrollUp.Hilighted = false;
            this.btnScrollUp.IdentifierForControl = null;
            this.btnScrollUp.Location = new System.Drawing.Point(970, 182);
            this.btnScrollUp.Name = "btnScrollUp";
            this.btnScrollUp.SecureLogging = false;
            this.btnScrollUp.Size = new System.Drawing.Size(41, 51);
            this.btnScrollUp.StaticContentControl = true;
            this.btnScrollUp.TabIndex = 153;
            this.btnScrollUp.Text = null;
            this.btnScrollUp.TextAlignLocked = false;
            this.btnScrollUp.TextColorKey = null;
            this.btnScrollUp.TextDatabaseKey = null;
            this.btnScrollUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.btnScrollUp.TextMargin = 0;
            this.btnScrollUp.TextOpacity = 255;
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
            this.scrollBar.Location = new System.Drawing.Point(975, 211);
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(31, 393);
            this.scrollBar.StaticContentControl = false;
            this.scrollBar.TabIndex = 154;
            this.scrollBar.Click += new System.EventHandler(this.scrollBar_Click);
            // 
            // dpsOrderListItemCtrl1
            // 
            this.dpsOrderListItemCtrl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dpsOrderListItemCtrl1.Hilighted = false;
            this.dpsOrderListItemCtrl1.IdentifierForControl = "dpsOrderListItemCtrl1";
            this.dpsOrderListItemCtrl1.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl1.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl1.Location = new System.Drawing.Point(22, 188);
            this.dpsOrderListItemCtrl1.Name = "dpsOrderListItemCtrl1";
            this.dpsOrderListItemCtrl1.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl1.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl1.StaticContentControl = true;
            this.dpsOrderListItemCtrl1.TabIndex = 156;
            this.dpsOrderListItemCtrl1.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl1_OnDetailButtonClick);
            this.dpsOrderListItemCtrl1.Click += new System.EventHandler(this.dpsOrderListItemCtrl1_Click);
            // 
            // dpsOrderListItemCtrl2
            // 
            this.dpsOrderListItemCtrl2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl2.Hilighted = false;
            this.dpsOrderListItemCtrl2.IdentifierForControl = "dpsOrderListItemCtrl2";
            this.dpsOrderListItemCtrl2.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl2.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl2.Location = new System.Drawing.Point(22, 236);
            this.dpsOrderListItemCtrl2.Name = "dpsOrderListItemCtrl2";
            this.dpsOrderListItemCtrl2.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl2.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl2.StaticContentControl = true;
            this.dpsOrderListItemCtrl2.TabIndex = 157;
            this.dpsOrderListItemCtrl2.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl2_OnDetailButtonClick);
            this.dpsOrderListItemCtrl2.Click += new System.EventHandler(this.dpsOrderListItemCtrl2_Click);
            // 
            // dpsOrderListItemCtrl3
            // 
            this.dpsOrderListItemCtrl3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl3.Hilighted = false;
            this.dpsOrderListItemCtrl3.IdentifierForControl = "dpsOrderListItemCtrl3";
            this.dpsOrderListItemCtrl3.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl3.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl3.Location = new System.Drawing.Point(22, 284);
            this.dpsOrderListItemCtrl3.Name = "dpsOrderListItemCtrl3";
            this.dpsOrderListItemCtrl3.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl3.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl3.StaticContentControl = true;
            this.dpsOrderListItemCtrl3.TabIndex = 158;
            this.dpsOrderListItemCtrl3.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl3_OnDetailButtonClick);
            this.dpsOrderListItemCtrl3.Click += new System.EventHandler(this.dpsOrderListItemCtrl3_Click);
            // 
            // dpsOrderListItemCtrl4
            // 
            this.dpsOrderListItemCtrl4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl4.Hilighted = false;
            this.dpsOrderListItemCtrl4.IdentifierForControl = "dpsOrderListItemCtrl4";
            this.dpsOrderListItemCtrl4.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl4.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl4.Location = new System.Drawing.Point(22, 332);
            this.dpsOrderListItemCtrl4.Name = "dpsOrderListItemCtrl4";
            this.dpsOrderListItemCtrl4.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl4.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl4.StaticContentControl = true;
            this.dpsOrderListItemCtrl4.TabIndex = 159;
            this.dpsOrderListItemCtrl4.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl4_OnDetailButtonClick);
            this.dpsOrderListItemCtrl4.Click += new System.EventHandler(this.dpsOrderListItemCtrl4_Click);
            // 
            // dpsOrderListItemCtrl5
            // 
            this.dpsOrderListItemCtrl5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl5.Hilighted = false;
            this.dpsOrderListItemCtrl5.IdentifierForControl = "dpsOrderListItemCtrl5";
            this.dpsOrderListItemCtrl5.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl5.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl5.Location = new System.Drawing.Point(22, 380);
            this.dpsOrderListItemCtrl5.Name = "dpsOrderListItemCtrl5";
            this.dpsOrderListItemCtrl5.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl5.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl5.StaticContentControl = true;
            this.dpsOrderListItemCtrl5.TabIndex = 160;
            this.dpsOrderListItemCtrl5.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl5_OnDetailButtonClick);
            this.dpsOrderListItemCtrl5.Click += new System.EventHandler(this.dpsOrderListItemCtrl5_Click);
            // 
            // dpsOrderListItemCtrl6
            // 
            this.dpsOrderListItemCtrl6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl6.Hilighted = false;
            this.dpsOrderListItemCtrl6.IdentifierForControl = "dpsOrderListItemCtrl6";
            this.dpsOrderListItemCtrl6.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl6.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl6.Location = new System.Drawing.Point(22, 428);
            this.dpsOrderListItemCtrl6.Name = "dpsOrderListItemCtrl6";
            this.dpsOrderListItemCtrl6.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl6.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl6.StaticContentControl = true;
            this.dpsOrderListItemCtrl6.TabIndex = 161;
            this.dpsOrderListItemCtrl6.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl6_OnDetailButtonClick);
            this.dpsOrderListItemCtrl6.Click += new System.EventHandler(this.dpsOrderListItemCtrl6_Click);
            // 
            // dpsOrderListItemCtrl7
            // 
            this.dpsOrderListItemCtrl7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl7.Hilighted = false;
            this.dpsOrderListItemCtrl7.IdentifierForControl = "dpsOrderListItemCtrl7";
            this.dpsOrderListItemCtrl7.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl7.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl7.Location = new System.Drawing.Point(22, 476);
            this.dpsOrderListItemCtrl7.Name = "dpsOrderListItemCtrl7";
            this.dpsOrderListItemCtrl7.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl7.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl7.StaticContentControl = true;
            this.dpsOrderListItemCtrl7.TabIndex = 162;
            this.dpsOrderListItemCtrl7.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl7_OnDetailButtonClick);
            this.dpsOrderListItemCtrl7.Click += new System.EventHandler(this.dpsOrderListItemCtrl7_Click);
            // 
            // dpsOrderListItemCtrl8
            // 
            this.dpsOrderListItemCtrl8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl8.Hilighted = false;
            this.dpsOrderListItemCtrl8.IdentifierForControl = "dpsOrderListItemCtrl8";
            this.dpsOrderListItemCtrl8.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl8.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl8.Location = new System.Drawing.Point(22, 524);
            this.dpsOrderListItemCtrl8.Name = "dpsOrderListItemCtrl8";
            this.dpsOrderListItemCtrl8.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl8.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl8.StaticContentControl = true;
            this.dpsOrderListItemCtrl8.TabIndex = 163;
            this.dpsOrderListItemCtrl8.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl8_OnDetailButtonClick);
            this.dpsOrderListItemCtrl8.Click += new System.EventHandler(this.dpsOrderListItemCtrl8_Click);
            // 
            // btnCompleteQ
            // 
            this.btnCompleteQ.BackColor = System.Drawing.Color.Transparent;
            this.btnCompleteQ.DatabaseKey = "FormManageOrders.btnInput";
            this.btnCompleteQ.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCompleteQ.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.btnCompleteQ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnCompleteQ.Hilighted = false;
            this.btnCompleteQ.IdentifierForControl = null;
            this.btnCompleteQ.Location = new System.Drawing.Point(245, 94);
            this.btnCompleteQ.Name = "btnCompleteQ";
            this.btnCompleteQ.SecureLogging = false;
            this.btnCompleteQ.Size = new System.Drawing.Size(230, 46);
            this.btnCompleteQ.StaticContentControl = true;
            this.btnCompleteQ.TabIndex = 177;
            this.btnCompleteQ.Text = null;
            this.btnCompleteQ.TextAlignLocked = false;
            this.btnCompleteQ.TextColorKey = "Text.Value";
            this.btnCompleteQ.TextDatabaseKey = "FormManageOrders.lblComplete";
            this.btnCompleteQ.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.btnCompleteQ.TextMargin = 0;
            this.btnCompleteQ.TextOpacity = 255;
            this.btnCompleteQ.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCompleteQ.TextUseParentText = false;
            this.btnCompleteQ.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCompleteQ.UseVisualStyleBackColor = false;
            this.btnCompleteQ.Click += new System.EventHandler(this.btnCompleteQ_Click);
            // 
            // btnActive
            // 
            this.btnActive.BackColor = System.Drawing.Color.Transparent;
            this.btnActive.DatabaseKey = "FormManageOrders.btnInput";
            this.btnActive.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnActive.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.btnActive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnActive.Hilighted = false;
            this.btnActive.IdentifierForControl = null;
            this.btnActive.Location = new System.Drawing.Point(13, 94);
            this.btnActive.Name = "btnActive";
            this.btnActive.SecureLogging = false;
            this.btnActive.Size = new System.Drawing.Size(230, 46);
            this.btnActive.StaticContentControl = true;
            this.btnActive.TabIndex = 178;
            this.btnActive.Text = null;
            this.btnActive.TextAlignLocked = false;
            this.btnActive.TextColorKey = "Text.Value";
            this.btnActive.TextDatabaseKey = "FormManageOrders.lblActive";
            this.btnActive.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.btnActive.TextMargin = 0;
            this.btnActive.TextOpacity = 255;
            this.btnActive.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnActive.TextUseParentText = false;
            this.btnActive.Trimming = System.Drawing.StringTrimming.Word;
            this.btnActive.UseVisualStyleBackColor = false;
            this.btnActive.Click += new System.EventHandler(this.btnActiveQ_Click);
            // 
            // listBG
            // 
            this.listBG.DatabaseKey = "FormManageOrders.completedListBackground";
            this.listBG.IdentifierForControl = null;
            this.listBG.Location = new System.Drawing.Point(19, 143);
            this.listBG.Name = "listBG";
            this.listBG.Size = new System.Drawing.Size(946, 589);
            this.listBG.StaticContentControl = true;
            this.listBG.TabIndex = 184;
            // 
            // scrollTracker
            // 
            this.scrollTracker.BackColor = System.Drawing.Color.Transparent;
            this.scrollTracker.DatabaseKey = "CommonForm.btnScrollTracker";
            this.scrollTracker.Enabled = false;
            this.scrollTracker.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.scrollTracker.Hilighted = false;
            this.scrollTracker.IdentifierForControl = null;
            this.scrollTracker.Location = new System.Drawing.Point(974, 230);
            this.scrollTracker.Name = "scrollTracker";
            this.scrollTracker.SecureLogging = false;
            this.scrollTracker.Size = new System.Drawing.Size(33, 63);
            this.scrollTracker.StaticContentControl = true;
            this.scrollTracker.TabIndex = 208;
            this.scrollTracker.Text = null;
            this.scrollTracker.TextAlignLocked = false;
            this.scrollTracker.TextColorKey = null;
            this.scrollTracker.TextDatabaseKey = null;
            this.scrollTracker.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.scrollTracker.TextMargin = 0;
            this.scrollTracker.TextOpacity = 255;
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
            this.lblQueue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.lblQueue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblQueue.IdentifierForControl = null;
            this.lblQueue.Location = new System.Drawing.Point(39, 64);
            this.lblQueue.Name = "lblQueue";
            this.lblQueue.Size = new System.Drawing.Size(625, 24);
            this.lblQueue.StaticContentControl = true;
            this.lblQueue.TabIndex = 209;
            this.lblQueue.Text = "label";
            this.lblQueue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblQueue.TextAlignLocked = false;
            this.lblQueue.TextColorKey = null;
            this.lblQueue.TextDatabaseKey = "FormManageOrders.lblOrders";
            this.lblQueue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.lblQueue.TextMargin = 0;
            this.lblQueue.TextOpacity = 255;
            this.lblQueue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblQueue.TextUseParentText = true;
            this.lblQueue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnNetworkQ
            // 
            this.btnNetworkQ.BackColor = System.Drawing.Color.Transparent;
            this.btnNetworkQ.DatabaseKey = "FormManageOrders.btnInputwithWarning";
            this.btnNetworkQ.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNetworkQ.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.btnNetworkQ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnNetworkQ.Hilighted = false;
            this.btnNetworkQ.IdentifierForControl = null;
            this.btnNetworkQ.Location = new System.Drawing.Point(476, 94);
            this.btnNetworkQ.Name = "btnNetworkQ";
            this.btnNetworkQ.SecureLogging = false;
            this.btnNetworkQ.Size = new System.Drawing.Size(230, 46);
            this.btnNetworkQ.StaticContentControl = true;
            this.btnNetworkQ.TabIndex = 211;
            this.btnNetworkQ.Text = null;
            this.btnNetworkQ.TextAlignLocked = false;
            this.btnNetworkQ.TextColorKey = "Text.Value";
            this.btnNetworkQ.TextDatabaseKey = "FormManageOrders.lblNetwork";
            this.btnNetworkQ.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.btnNetworkQ.TextMargin = 0;
            this.btnNetworkQ.TextOpacity = 255;
            this.btnNetworkQ.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnNetworkQ.TextUseParentText = false;
            this.btnNetworkQ.Trimming = System.Drawing.StringTrimming.Word;
            this.btnNetworkQ.UseVisualStyleBackColor = false;
            this.btnNetworkQ.Click += new System.EventHandler(this.btnNetworkQ_Click);
            // 
            // btnPickupQ
            // 
            this.btnPickupQ.BackColor = System.Drawing.Color.Transparent;
            this.btnPickupQ.DatabaseKey = "FormManageOrders.btnInput";
            this.btnPickupQ.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPickupQ.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.btnPickupQ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPickupQ.Hilighted = false;
            this.btnPickupQ.IdentifierForControl = null;
            this.btnPickupQ.Location = new System.Drawing.Point(707, 94);
            this.btnPickupQ.Name = "btnPickupQ";
            this.btnPickupQ.SecureLogging = false;
            this.btnPickupQ.Size = new System.Drawing.Size(230, 46);
            this.btnPickupQ.StaticContentControl = true;
            this.btnPickupQ.TabIndex = 241;
            this.btnPickupQ.Text = null;
            this.btnPickupQ.TextAlignLocked = false;
            this.btnPickupQ.TextColorKey = "Text.Value";
            this.btnPickupQ.TextDatabaseKey = "FormManageOrders.lblPickupQ";
            this.btnPickupQ.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.btnPickupQ.TextMargin = 0;
            this.btnPickupQ.TextOpacity = 255;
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
            this.txtNextTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.txtNextTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.txtNextTime.IdentifierForControl = null;
            this.txtNextTime.Location = new System.Drawing.Point(810, 700);
            this.txtNextTime.Name = "txtNextTime";
            this.txtNextTime.Size = new System.Drawing.Size(163, 33);
            this.txtNextTime.StaticContentControl = true;
            this.txtNextTime.TabIndex = 242;
            this.txtNextTime.Text = "next time";
            this.txtNextTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtNextTime.TextAlignLocked = false;
            this.txtNextTime.TextColorKey = "Text.Green";
            this.txtNextTime.TextDatabaseKey = "";
            this.txtNextTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.txtNextTime.TextMargin = 0;
            this.txtNextTime.TextOpacity = 255;
            this.txtNextTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtNextTime.TextUseParentText = true;
            this.txtNextTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtCurrentTime
            // 
            this.txtCurrentTime.BackColor = System.Drawing.Color.Transparent;
            this.txtCurrentTime.DatabaseKey = "";
            this.txtCurrentTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCurrentTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.txtCurrentTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.txtCurrentTime.IdentifierForControl = null;
            this.txtCurrentTime.Location = new System.Drawing.Point(623, 700);
            this.txtCurrentTime.Name = "txtCurrentTime";
            this.txtCurrentTime.Size = new System.Drawing.Size(163, 33);
            this.txtCurrentTime.StaticContentControl = true;
            this.txtCurrentTime.TabIndex = 243;
            this.txtCurrentTime.Text = "current time";
            this.txtCurrentTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.txtCurrentTime.TextAlignLocked = false;
            this.txtCurrentTime.TextColorKey = "";
            this.txtCurrentTime.TextDatabaseKey = "";
            this.txtCurrentTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.txtCurrentTime.TextMargin = 0;
            this.txtCurrentTime.TextOpacity = 255;
            this.txtCurrentTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtCurrentTime.TextUseParentText = true;
            this.txtCurrentTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblTime
            // 
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.DatabaseKey = "FormManageOrders.lblTime";
            this.lblTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.lblTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblTime.IdentifierForControl = null;
            this.lblTime.Location = new System.Drawing.Point(623, 670);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(173, 27);
            this.lblTime.StaticContentControl = true;
            this.lblTime.TabIndex = 244;
            this.lblTime.Text = "label";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblTime.TextAlignLocked = false;
            this.lblTime.TextColorKey = null;
            this.lblTime.TextDatabaseKey = "FormManageOrders.lblTime";
            this.lblTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.lblTime.TextMargin = 0;
            this.lblTime.TextOpacity = 255;
            this.lblTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblTime.TextUseParentText = true;
            this.lblTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblNextDeliveryTime
            // 
            this.lblNextDeliveryTime.BackColor = System.Drawing.Color.Transparent;
            this.lblNextDeliveryTime.DatabaseKey = "FormManageOrders.lblNextDeliveryTime";
            this.lblNextDeliveryTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNextDeliveryTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.lblNextDeliveryTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblNextDeliveryTime.IdentifierForControl = null;
            this.lblNextDeliveryTime.Location = new System.Drawing.Point(810, 670);
            this.lblNextDeliveryTime.Name = "lblNextDeliveryTime";
            this.lblNextDeliveryTime.Size = new System.Drawing.Size(173, 27);
            this.lblNextDeliveryTime.StaticContentControl = true;
            this.lblNextDeliveryTime.TabIndex = 245;
            this.lblNextDeliveryTime.Text = "label";
            this.lblNextDeliveryTime.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblNextDeliveryTime.TextAlignLocked = false;
            this.lblNextDeliveryTime.TextColorKey = null;
            this.lblNextDeliveryTime.TextDatabaseKey = "FormManageOrders.lblNextDeliveryTime";
            this.lblNextDeliveryTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.lblNextDeliveryTime.TextMargin = 0;
            this.lblNextDeliveryTime.TextOpacity = 255;
            this.lblNextDeliveryTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblNextDeliveryTime.TextUseParentText = true;
            this.lblNextDeliveryTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dpsOrderListItemCtrl9
            // 
            this.dpsOrderListItemCtrl9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.dpsOrderListItemCtrl9.Hilighted = false;
            this.dpsOrderListItemCtrl9.IdentifierForControl = "dpsOrderListItemCtrl9";
            this.dpsOrderListItemCtrl9.LeftScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl9.LocalizedCoordsLanguage = "";
            this.dpsOrderListItemCtrl9.Location = new System.Drawing.Point(22, 572);
            this.dpsOrderListItemCtrl9.Name = "dpsOrderListItemCtrl9";
            this.dpsOrderListItemCtrl9.RightScrollState = Velneto.DPS.ManageOrders.DPSScrollToStates.DontShow;
            this.dpsOrderListItemCtrl9.Size = new System.Drawing.Size(940, 45);
            this.dpsOrderListItemCtrl9.StaticContentControl = true;
            this.dpsOrderListItemCtrl9.TabIndex = 246;
            this.dpsOrderListItemCtrl9.OnDetailButtonClick += new System.EventHandler(this.dpsOrderListItemCtrl9_OnDetailButtonClick);
            this.dpsOrderListItemCtrl9.Click += new System.EventHandler(this.dpsOrderListItemCtrl9_Click);
            // 
            // fieldTime
            // 
            this.fieldTime.DatabaseKey = "FormManageOrders.timeField";
            this.fieldTime.IdentifierForControl = "FormManageOrders.timeField";
            this.fieldTime.Location = new System.Drawing.Point(623, 700);
            this.fieldTime.Name = "fieldTime";
            this.fieldTime.Size = new System.Drawing.Size(173, 35);
            this.fieldTime.StaticContentControl = false;
            this.fieldTime.TabIndex = 250;
            // 
            // fieldNextTime
            // 
            this.fieldNextTime.DatabaseKey = "FormManageOrders.timeField";
            this.fieldNextTime.IdentifierForControl = "FormManageOrders.timeField";
            this.fieldNextTime.Location = new System.Drawing.Point(810, 700);
            this.fieldNextTime.Name = "fieldNextTime";
            this.fieldNextTime.Size = new System.Drawing.Size(173, 35);
            this.fieldNextTime.StaticContentControl = false;
            this.fieldNextTime.TabIndex = 249;
            // 
            // lblQuietAlarm
            // 
            this.lblQuietAlarm.DatabaseKey = "FormManageAlarms.QuietAlarm";
            this.lblQuietAlarm.Font = new System.Drawing.Font("Arial", 10F);
            this.lblQuietAlarm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.lblQuietAlarm.ForeColor = System.Drawing.Color.Black;
            this.lblQuietAlarm.IdentifierForControl = null;
            this.lblQuietAlarm.Location = new System.Drawing.Point(696, 62);
            this.lblQuietAlarm.Name = "lblQuietAlarm";
            this.lblQuietAlarm.Size = new System.Drawing.Size(125, 33);
            this.lblQuietAlarm.StaticContentControl = true;
            this.lblQuietAlarm.TabIndex = 306;
            this.lblQuietAlarm.Text = "Device";
            this.lblQuietAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblQuietAlarm.TextAlignLocked = false;
            this.lblQuietAlarm.TextColorKey = null;
            this.lblQuietAlarm.TextDatabaseKey = "FormManageAlarms.QuietAlarm";
            this.lblQuietAlarm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallDialogBody;
            this.lblQuietAlarm.TextMargin = 0;
            this.lblQuietAlarm.TextOpacity = 255;
            this.lblQuietAlarm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblQuietAlarm.TextUseParentText = true;
            this.lblQuietAlarm.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnQuietAlarm
            // 
            this.btnQuietAlarm.DatabaseKey = "FormManageAlarms.QuietAlarm";
            this.btnQuietAlarm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.btnQuietAlarm.Hilighted = false;
            this.btnQuietAlarm.IdentifierForControl = null;
            this.btnQuietAlarm.Location = new System.Drawing.Point(661, 64);
            this.btnQuietAlarm.Name = "btnQuietAlarm";
            this.btnQuietAlarm.SecureLogging = false;
            this.btnQuietAlarm.Size = new System.Drawing.Size(31, 31);
            this.btnQuietAlarm.StaticContentControl = true;
            this.btnQuietAlarm.TabIndex = 305;
            this.btnQuietAlarm.Text = null;
            this.btnQuietAlarm.TextAlignLocked = false;
            this.btnQuietAlarm.TextColorKey = null;
            this.btnQuietAlarm.TextDatabaseKey = null;
            this.btnQuietAlarm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.btnQuietAlarm.TextMargin = 0;
            this.btnQuietAlarm.TextOpacity = 255;
            this.btnQuietAlarm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnQuietAlarm.TextUseParentText = false;
            this.btnQuietAlarm.Trimming = System.Drawing.StringTrimming.Word;
            this.btnQuietAlarm.Click += new System.EventHandler(this.btnQuietAlarm_Click);
            // 
            // FormManageOrdersBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.ClientSize = new System.Drawing.Size(1024, 768);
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
            this.Name = "FormManageOrdersBase";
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
            this.ResumeLayout(false);

		}
		#endregion

        #region Implement IKioskViewTransition and IKioskViewTransition2 Interfaces
        /// <summary>
        /// Called on first activation. It shares all of its setup with reactivation through
        /// ActivateView.
        /// </summary>
        public virtual void KioskViewActivated()
        {
            ActivateView();
        }
        public override void KioskViewSuspended()
        {
            // Cleared first, so a RefreshView reached after this point returns at once.
            m_bDisplayActive = false;
            // Stops only the refresh, PCM and clock timers. The network timer keeps polling.
            m_timerRefresh.Stop();
            m_timerPCM.Stop();
            m_timerClock.Stop();
            base.KioskViewSuspended();
        }
        public override void KioskViewReActivated()
        {
            // Base reactivation runs before ActivateView redoes timers, tabs and selection.
            base.KioskViewReActivated();
            ActivateView();
        }
        #endregion

        /// <summary>
        /// Prepares the form each time it is shown. It tells the controller, fixes the queue if the
        /// pickup queue is now disabled, and marks the display active. Once the application is
        /// initialized, it also starts the timers, lays out and highlights the tabs, and rebuilds
        /// the selection over fresh collections. Any exception is logged, and the form is left
        /// partly set up.
        /// </summary>
        private void ActivateView()
        {
            try
            {
                MyController.EnteringForm();
                // The pickup tab is hidden below when ready-for-pickup is disabled. Leaving the
                // pickup queue current in that case would show a queue with no tab, so the view
                // falls back to the active queue.
                if((DPSOrderView.PickupQ == MyController.OrderView) && (!SetupPCMHelper.EnableReadyForPickup))
                {
                    SwitchQueue(DPSOrderView.ActiveQ); // set the view back an earlier queue
                }
                m_bDisplayActive = true;
                base.ViewActivated();
                if(MyBaseController.IsApplicationInitialized)
                {
                    try
                    {
                        // The refresh timer always runs once the application is initialized. The
                        // clock and PCM timers depend on the promised-time setting.
                        m_timerRefresh.Start();
                        if(SetupPCMHelper.EnablePromisedTime)
                        {
                            m_timerClock.Start();
                            // Fills the time labels now instead of waiting up to a minute for the
                            // first clock tick.
                            UpdateClocks();
                            if(DPSOrderView.ActiveQ == MyController.OrderView)
                            {
                                try
                                {
                                    // The timer is stopped, its rate re-read and the timer
                                    // restarted, so a changed rate takes effect and the countdown
                                    // starts fresh. This happens only while the active queue is
                                    // showing.
                                    m_timerPCM.Stop();
                                    int miliseconds = OrderStatusUpdateHelper.CompletionTimeRefreshRate * 1000;
                                    m_timerPCM.Interval = miliseconds;
                                    m_timerPCM.Start();
                                }
                                catch (Exception exp)
                                {
                                    m_log.LogErr("An error occurred while setting up the PCM timer. {0}", exp.ToString());
                                }
                            }
                        }
                    }
                    catch(Exception exc)
                    {
                        m_log.LogErr("An error occurred while starting the refresh timers. {0}", exc.ToString());
                    }

                    // Show readyForPickup queue?
                    if(SetupPCMHelper.EnableReadyForPickup)
                    {
                        // With pickup enabled, the tabs run Active, Pickup, Complete, Network at x
                        // = 13, 245, 476 and 707. Without it, Pickup is hidden and Complete and
                        // Network each move one slot left.
                        btnPickupQ.Visible = true;
                        btnPickupQ.Location = new Point(245, 94);
                        btnCompleteQ.Location = new Point(476, 94);
                        btnNetworkQ.Location = new Point(707, 94);
                    }
                    else
                    {
                        btnPickupQ.Visible = false;
                        btnCompleteQ.Location = new Point(245, 94);
                        btnNetworkQ.Location = new Point(476, 94);
                    }
                    // All highlights are cleared, then only the tab of the current queue is lit in
                    // the switch below.
                    btnActive.Hilighted       = false;
                    btnCompleteQ.Hilighted    = false;
                    btnNetworkQ.Hilighted     = false;
                    btnPickupQ.Hilighted      = false;

                    switch(MyController.OrderView)
                    {
                        case DPSOrderView.ActiveQ:
                            btnActive.Hilighted = true;
                            btnQuietAlarm.Visible = false;
                            break;

                        case DPSOrderView.CompleteQ:
                            btnCompleteQ.Hilighted = true;
                            btnQuietAlarm.Visible = false;
                            break;

                        case DPSOrderView.NetworkQ:
                            btnNetworkQ.Hilighted = true;
                            // The quiet-alarm button can show only on the network queue, and only
                            // when the controller says so.
                            btnQuietAlarm.Visible = MyController.QuietAlarmVisible;
                            break;

                        case DPSOrderView.PickupQ:
                            btnQuietAlarm.Visible = false;
                            btnPickupQ.Hilighted = true;
                            break;
                    }
                    // Collections are updated before the selection helper is rebuilt over them, so
                    // any previous selection is dropped on each activation.
                    MyController.UpdateCollections();
                    m_cSelected = new OrderSelectionHelper(MyController.GetOrders(), m_log);
                }
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred setting up the form for display. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Main redraw loop. It skips while the thumb is dragged, and stops its own timer during
        /// the work so ticks do not pile up behind a slow redraw. It restarts the timer at the end.
        /// </summary>
        private void OnRefreshTimerTick(Object myObject, EventArgs myEventArgs)
		{
			try
			{
                if(m_bHScrolling || m_bVScrolling)
                    return;

                m_timerRefresh.Stop();

                // Does a full redraw when the PCM flag is up or the collection reports
                // RefreshRequired. Estimated completion times are recomputed first, but only for
                // the active queue with promised time on. Both flags are cleared only after the
                // redraw.
                if(m_bUpdatePCMTimes || MyController.GetOrders().RefreshRequired)
                {
                    if((DPSOrderView.ActiveQ == MyController.OrderView) && SetupPCMHelper.EnablePromisedTime)
                    {
                        MyController.UpdateEstimatedCompletionTimes();
                    }
                    RefreshView();
                    MyController.GetOrders().RefreshRequired = false;
                    m_bUpdatePCMTimes = false;
                }
                else if(DPSOrderView.ActiveQ == MyController.OrderView)
                {
                    // With no full refresh due, the active queue only pushes progress changes
                    // through the virtual DisplayProgressUpdates hook.
                    if(MyController.GetOrders().ProgressUpdated)
                    {
                        DisplayProgressUpdates();
                    }
                }

                m_timerRefresh.Start();
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while processing a timer click event. {0}", exc.ToString());
            }
        }

        private void OnPCMTimerTick(Object myObject, EventArgs myEventArgs)
        {
            try
            {
                // Only raises the flag. The refresh tick does the actual recompute and redraw.
                m_bUpdatePCMTimes = true;
            }
            catch(Exception exc)
            {
                 m_log.LogErr("Exception occurred while processing a timer click event. {0}", exc.ToString());
            }
        }

        private void OnClockTimerTick(Object myObject, EventArgs myEventArgs)
        {
            UpdateClocks();
        }

        /// <summary>
        /// Polls the controller's network flag once a second. When the flag is set, it enables the
        /// network tab, swaps in the warning image and sets the error indicator on the front-most
        /// form. When it is clear, it restores the plain image. This handler only ever enables the
        /// tab; RefreshView is where it gets disabled.
        /// </summary>
        private void OnNetworkFlagTimerTick(Object myObject, EventArgs myEventArgs)
        {
            if (MyController.EnableNetworkBtn)
            {
                // do this check here b/c calls device manager
                btnNetworkQ.Enabled = true;

                if(GetFrontMostForm() != null)
                {
                    GetFrontMostForm().UpdateOrderManagementTabErrorIndicator(false, true);
                }

                btnNetworkQ.DatabaseKey = "FormManageOrders.btnInputwithWarning";
            }
            else
            {
                if(GetFrontMostForm() != null)
                {
                    GetFrontMostForm().UpdateOrderManagementTabErrorIndicator(false, false);
                }

                btnNetworkQ.DatabaseKey = "FormManageOrders.btnInput";
            }

            // Runs on every tick, so the quiet-alarm controls follow controller state even between
            // redraws.
            RefreshQuietAlarmControls();
        }

        protected void btnActiveQ_Click(object sender, System.EventArgs e)
        {
            SwitchQueue(DPSOrderView.ActiveQ);
        }

        protected void btnCompleteQ_Click(object sender, System.EventArgs e)
        {
            SwitchQueue(DPSOrderView.CompleteQ);
        }

        protected void btnNetworkQ_Click(object sender, System.EventArgs e)
        {
            SwitchQueue(DPSOrderView.NetworkQ);
        }

        protected void btnPickupQ_Click(object sender, System.EventArgs e)
        {
            SwitchQueue(DPSOrderView.PickupQ);
        }

        /// <summary>
        /// Changes the queue through the controller. Asking for the current queue does nothing. The
        /// refresh, PCM and clock timers are stopped and stay stopped until ActivateView runs
        /// again. The selection is cleared and the list returns to the top, because indexes from
        /// the old queue mean nothing in the new one.
        /// </summary>
        protected void SwitchQueue(DPSOrderView eQueue)
        {
            try
            {
                if(eQueue == MyController.OrderView)
                    return;

                m_timerRefresh.Stop();
                m_timerPCM.Stop();
                m_timerClock.Stop();

                m_cSelected.ClearSelection();
                m_nFirstItem = 0;
                MyController.NavigateView(eQueue);
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while switching the displayed order queue. {0}", exc.ToString());
            }

        }

        /// <summary>
        /// Each row handler adds its row's fixed offset, 0 to 8, to m_nFirstItem to get the
        /// collection index. For example, with m_nFirstItem at 12, the third row passes 14.
        /// </summary>
        protected void dpsOrderListItemCtrl1_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(m_nFirstItem + 0);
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

        private void dpsOrderListItemCtrl9_OnDetailButtonClick(object sender, EventArgs e)
        {
            DetailsButtonClicked(m_nFirstItem + 8);
        }

        /// <summary>
        /// The controller acts on the details request first. The row then becomes the single
        /// selection, and the view is redrawn through SetOrderSelection.
        /// </summary>
        protected void DetailsButtonClicked(int nOrder)
        {
            MyController.DetailsBtnClicked(nOrder);
            SetOrderSelection(nOrder);
        }

        /// <summary>
        /// Plain, Ctrl and Shift clicks are all decided inside SetOrderSelection from the modifier
        /// keys held at click time.
        /// </summary>
        protected void dpsOrderListItemCtrl1_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 0);
        }

        protected void dpsOrderListItemCtrl2_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 1);
        }

        protected void dpsOrderListItemCtrl3_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 2);
        }

        protected void dpsOrderListItemCtrl4_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 3);
        }

        protected void dpsOrderListItemCtrl5_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 4);
        }

        protected void dpsOrderListItemCtrl6_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 5);
        }

        protected void dpsOrderListItemCtrl7_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 6);
        }

        protected void dpsOrderListItemCtrl8_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 7);
        }

        protected void dpsOrderListItemCtrl9_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(m_nFirstItem + 8);
        }

        protected void dpsOrderListItemCtrl10_Click(object sender, System.EventArgs e)
        {
            // Offset 9 is one past the nine rows in m_arrListItems.
            SetOrderSelection(m_nFirstItem + 9);
        }

        /// <summary>
        /// Applies one click to the selection and redraws. An index outside the collection returns
        /// early, before the redraw. Ctrl toggles the one order, Shift extends a range to it, and a
        /// plain click makes it the only selection. Ctrl and Shift together also return early with
        /// nothing changed.
        /// </summary>
        protected void SetOrderSelection(int nOrder)
        {
            try
            {
            // validate order number
	            if(nOrder < 0 || nOrder >= MyController.GetOrderCount())
                    return;

	            bool bShift = (((ModifierKeys & Keys.Shift) == Keys.Shift));
                bool bCtrl = (ModifierKeys & Keys.Control) == Keys.Control;

                // With both modifiers held, neither toggle nor range applies, and the return
                // inside the try also skips the RefreshView at the end.
                if(bCtrl && bShift) return;

	            if( bCtrl )
                {
                    m_cSelected.ToggleSelection(nOrder);
                }
	            if(bShift )
                {
                    m_cSelected.SetSelectionRange(nOrder);
                }
	            if(!bCtrl && !bShift) 
                {
                    m_cSelected.SetSelection(nOrder);
                }
	        }
	        catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while setting the order selection for order {0}. {1}", nOrder, exc.ToString());
            }

            // Runs after the catch, so the view is redrawn even when the selection call threw.
            RefreshView();
        }

        /// <summary>
        /// Syncs each row's highlight with m_cSelected for the order that row shows. It also
        /// renames each row's details and scroll buttons by row number 1 to 9, so the names follow
        /// the row and not the order.
        /// </summary>
        private void RefreshSelection()
        {
	        try
            {
                for(int nItem = 0; nItem < m_nDisplayItems; nItem++)
                {
                    int nButtonNum = nItem + 1;

                    m_arrListItems[nItem].btnDetails.Name      = "btnDetails" +  nButtonNum.ToString();
                    m_arrListItems[nItem].btnScroll.Name       = "btnScroll" +  nButtonNum.ToString();

                    if(m_cSelected.IsSelected(nItem + m_nFirstItem))
                    {
                        // Hilighted is assigned only when it differs from the wanted state, so
                        // rows already in the right state are not touched.
                        if(!m_arrListItems[nItem].Hilighted)
                            m_arrListItems[nItem].Hilighted = true;
                    }
                    else if(m_arrListItems[nItem].Hilighted)
                    {
                        m_arrListItems[nItem].Hilighted = false;
                    }
                }
			}
		    catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while refreshing the view after a selection change. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// At the top, the button is disabled and nothing moves. Otherwise the list moves up one
        /// row, and RefreshView recomputes both buttons and the thumb.
        /// </summary>
        protected void btnScrollUp_Click(object sender, System.EventArgs e)
        {
            if(m_nFirstItem <= 0)
            {
                btnScrollUp.Enabled = false;
                return;
            }
            --m_nFirstItem;
            RefreshView();
        }

        protected void btnScrollDown_Click(object sender, System.EventArgs e)
        {
            // For example, with 20 orders and m_nFirstItem at 11, 11 + 9 = 20 is not below 20, so
            // the last row is already visible and the button is disabled instead.
            if(m_nFirstItem + m_nDisplayItems >= MyController.GetOrderCount())
            {
                btnScrollDown.Enabled = false;
                return;
            }
            ++m_nFirstItem;
            RefreshView();
        }

        /// <summary>
        /// Starts a thumb drag, but only when there are more orders than rows. Otherwise the drag
        /// flag stays false, and move and up events are ignored.
        /// </summary>
        protected void scrollTracker_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if(MyController.GetOrderCount() <= m_nDisplayItems) return;

                m_nMouseY = Cursor.Position.Y;

                m_bVScrolling = true;
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while handling a mouse down event on thescroll tracker. {0}", exc.ToString());
                m_bVScrolling = false;
            }
        }

        /// <summary>
        /// Moves the thumb with the cursor and keeps it between the two arrow buttons. The cursor
        /// position is read in screen coordinates, which stay fixed while the thumb moves, unlike
        /// e.Y, which is relative to the thumb. With the designer layout, the thumb top stays
        /// between 234 and 505.
        /// </summary>
        protected void scrollTracker_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(!m_bVScrolling) return;

            try
            {
                int nCurrY = Cursor.Position.Y;

                int nOffset = nCurrY - m_nMouseY;

                // Moving past the down arrow pins the thumb bottom to the arrow top. Moving into
                // the up arrow pins the thumb top one pixel below the arrow.
                if(scrollTracker.Bottom + nOffset > btnScrollDown.Top)
                {
                    scrollTracker.Top = btnScrollDown.Top - scrollTracker.Height;
                }
                else if(scrollTracker.Top + nOffset <= btnScrollUp.Bottom)
                {
                    scrollTracker.Top = btnScrollUp.Bottom + 1;
                }
                else
                {
                    scrollTracker.Top += nOffset;
                }
                // The reference point is updated on every move, so each offset is the change since
                // the last event and not since the mouse went down.
                m_nMouseY = nCurrY;
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while handling a mouse move event on the scroll tracker. {0}", exc.ToString());
                m_bVScrolling = false;
            }
        }

        /// <summary>
        /// Ends a drag by turning the thumb position into a top-row index, and then redraws.
        /// RefreshView then snaps the thumb to that row.
        /// </summary>
        protected void scrollTracker_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(!m_bVScrolling) return;

            try
            {
                m_nMouseY = 0;
                m_bVScrolling = false;

                // Reposition the scroll tracker to exactly where the data lies
                int nPosition = 0;
                // For example, with 20 orders and 9 rows, there are 12 positions and a track of
                // 568 - 233 - 63 = 272 pixels, so the ratio is about 22.67. A thumb top of 370
                // gives (370 - 233) / 22.67 = 6. A top of 505 gives 12, which the clamp below
                // lowers to 11.
                int nScrollableItems = MyController.GetOrderCount() - m_nDisplayItems + 1;
                int nScrollHeight = btnScrollDown.Top - btnScrollUp.Bottom - scrollTracker.Height;
                // With nothing to scroll, nPosition stays 0 and the list goes back to the top.
                if(nScrollableItems > 0)
                {
                    float fTrackRatio = (float)nScrollHeight / (float)nScrollableItems;
                    nPosition = (int)((float)(scrollTracker.Top - btnScrollUp.Bottom) / fTrackRatio);
                    if(nPosition > MyController.GetOrderCount() - m_nDisplayItems) 
                        nPosition = MyController.GetOrderCount() - m_nDisplayItems;
                }
                if (nPosition != m_nFirstItem)
                    m_nFirstItem = nPosition;
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", exc.ToString());
            }

            RefreshView();
        }

        /// <summary>
        /// Clamps m_nFirstItem so the rows never run past the end of the list, and then places the
        /// thumb in proportion to it. For example, with 5 orders the index becomes 0. With 20
        /// orders and an index of 15, it becomes 20 - 9 = 11.
        /// </summary>
        protected void PositionTracker()
        {
            try
            {
                if(m_nFirstItem < 0)
                {
                    m_nFirstItem = 0;
                }

                if(m_nDisplayItems > MyController.GetOrderCount() - m_nFirstItem)
                {
                    m_nFirstItem = MyController.GetOrderCount() - m_nDisplayItems;

                    if(m_nFirstItem < 0) m_nFirstItem = 0;
                }


                int nScrollableItems = MyController.GetOrderCount() - m_nDisplayItems;

                // When all orders fit, the thumb is parked just below the up arrow.
                if(nScrollableItems <= 0)
                {
                    scrollTracker.Top = btnScrollUp.Bottom + 1;
                    return;
                }

                int nScrollHeight = btnScrollDown.Top - btnScrollUp.Bottom - scrollTracker.Height;

                // For example, with 20 orders there are 11 scrollable rows, so the ratio is 272 /
                // 11 ≈ 24.73. An index of 5 puts the thumb top at 234 + 123 = 357. An index of 11
                // reaches 506 and is held there by the check below.
                float fTrackRatio = (float)nScrollHeight / (float)nScrollableItems;

                scrollTracker.Top = (int)(btnScrollUp.Bottom + 1 + (m_nFirstItem * fTrackRatio));

 
                // Keeps the thumb from overlapping the down arrow after rounding, by pinning its
                // top at the down arrow's top minus its height plus one.
                if(scrollTracker.Top >= btnScrollDown.Top - scrollTracker.Height)
                {
                    scrollTracker.Top = btnScrollDown.Top - scrollTracker.Height + 1;
                }
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while positioning the scroll tracker. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Pages the list when the track above or below the thumb is clicked. A page moves by
        /// m_nDisplayItems - 1, which is 8, so one row stays in view. The result can fall outside
        /// the list, and PositionTracker, called from RefreshView, clamps it. For example, an index
        /// of 3 paged up becomes -5, then 0.
        /// </summary>
        protected void scrollBar_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_nMouseY = 0;
                m_bVScrolling = false;

                // The cursor is converted to form coordinates so it can be compared with the
                // positions of the arrow buttons and the thumb.
                Point pt = PointToClient(Cursor.Position);
                if(pt.Y > btnScrollUp.Bottom && pt.Y < scrollTracker.Top)
                    m_nFirstItem -= (m_nDisplayItems - 1);
                else if(pt.Y > scrollTracker.Bottom && pt.Y < btnScrollDown.Top)
                    m_nFirstItem += (m_nDisplayItems - 1);
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while handling a mouse click on the vertical scroll bar. {0}", exc.ToString());
            }
            RefreshView();
        }

        private void btnQuietAlarm_Click(object sender, EventArgs e)
        {
            // The controller silences the alarm. The redraw then updates the quiet-alarm controls
            // from the controller's new state.
            MyController.QuietAlarm();
            RefreshView();
        }

        /// <summary>
        /// Sorts by a column. An empty list is ignored. Choosing the current field flips the
        /// direction, and a new field starts ascending. For example, field A ascending, then A
        /// again, gives descending; choosing B then gives ascending. The selection range anchor is
        /// reset and the list returns to the top.
        /// </summary>
        protected void SortCollection(DPSSortFields eField)
        {
            try
            {
                if(MyController.GetOrderCount() == 0) return;

                if(eField == MyController.SortField)
                    m_bAscendingSort = !m_bAscendingSort;
                else
                    m_bAscendingSort = true;

                MyController.SortCollection(eField, m_bAscendingSort);
                m_cSelected.ResetRange();
                m_nFirstItem = 0;

                RefreshView();
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while sorting the order list. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Deletes the selected orders. A cancel reason is asked for only when reason prompting is
        /// on and at least one selected order is flagged Net2Retail. In every other case it falls
        /// back to DeleteButtonClicked and its plain yes/no confirmation.
        /// </summary>
        protected void DeleteActiveOrderButtonClicked()
	    {
            try
            {
		        if(m_cSelected.CountSelected <= 0) return;

                //prompt for reason, to be selected from a list of valid reason codes
                //This boolean is to check whether any of the selected orders is a N2R order
                bool isN2ROrder = false;
                OrderCancelReason oc = new OrderCancelReason();
                if (oc.AskForOrderCancelledReasonEnabled)
                {
                    // This pass only decides whether a reason is needed. A failure while reading
                    // one order is logged, and the scan continues with the rest.
                    for (int nItem = MyController.GetOrderCount() - 1; nItem >= 0; --nItem)
                    {
                        DPSOrderInfo order = MyController.GetOrderInfo(nItem);

                        try
                        {

                            if (order.IsSelected == true && order.Net2Retail == true)
                            {
                                isN2ROrder = true;
                            }
                        }
                        catch (Exception exc)
                        {
                            m_log.LogErr("An error occurred while determining N2R status of order number {0}. {1}", order.OrderNumber, exc.ToString());
                        }
                    }
                }
                if (oc.AskForOrderCancelledReasonEnabled && isN2ROrder != false)
                {
                    Velneto.PM.Views.OrderManagement.DialogSelectCancelReasonKBD dialogSelectCancelReason = new Velneto.PM.Views.OrderManagement.DialogSelectCancelReasonKBD();
                    dialogSelectCancelReason.TextColor = Color.FromArgb(72, 72, 72);
                    dialogSelectCancelReason.LabelDatabaseKeys = "FormManageOrders.lblNoDelete,Common.Continue";
                    dialogSelectCancelReason.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
			        dialogSelectCancelReason.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    dialogSelectCancelReason.MessageDatabaseKey = "FormManageOrders.msgConfirmDeleteWithReason";
                    dialogSelectCancelReason.TopMost = true;
                    dialogSelectCancelReason.ShowDialog();
                    //default reason code to 5 which indicates generic reason
                    int reasonCode = 5;
                    String reasonCodeText = "";
                    
                    // The left button is the "No" choice, so the delete is abandoned with the
                    // selection kept.
                    if(dialogSelectCancelReason.ButtonPressed == (int)EnumButtonStates.Left) return;
                    // the generic reason code 5 requires a reason text
                    if (dialogSelectCancelReason.GetReasonCode() == 5 && string.IsNullOrWhiteSpace(dialogSelectCancelReason.GetReasonText()))
                    {
                        // Reason code 5 with blank text is refused. After the notice, the whole
                        // method runs again, so the selection is rescanned and the reason dialog
                        // is shown anew.
                        KioskMessageBox messageBox = new KioskMessageBox();
                        messageBox.TextColor = Color.FromArgb(72, 72, 72);
                        messageBox.LabelDatabaseKeys = "Common.Continue";
                        messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                        messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
                        messageBox.MessageDatabaseKey = "FormManageOrders.msgMustEnterReason";
                        messageBox.ShowDialog();
                        DeleteActiveOrderButtonClicked();
                        return;
                    }
                    reasonCode = dialogSelectCancelReason.GetReasonCode();
                    reasonCodeText = dialogSelectCancelReason.GetReasonText();
                    // New delete flow, call the delete order method to update the database
                    for (int nItem = MyController.GetOrderCount() - 1; nItem >= 0; --nItem)
                    {
                        DPSOrderInfo order = MyController.GetOrderInfo(nItem);
                        try
                        {
                            if (order.IsSelected)
                            {
                                if (oc.AskForOrderCancelledReasonEnabled)
                                {
                                    // isN2ROrder covers the whole selection, so once one
                                    // Net2Retail order is selected, the reason is recorded for
                                    // every selected order before it is deleted.
                                    if (isN2ROrder)
                                    {
                                        String error = "";
                                        String reasonDesc = "";

                                        oc.SetReasonCodeAndDescForOption(order.OrderID, reasonCode, reasonCodeText, out error, out reasonDesc);

                                    }
                                }
                                MyController.DeleteBtnClicked(nItem);
                            }
                        }
                        catch (Exception exc)
                        {
                            m_log.LogErr("An error occurred while processing a delete request for order number {0}. {1}", order.OrderNumber, exc.ToString());
                        }
                        
                    }
                    // Runs only after the loop, so each order's IsSelected is still in effect
                    // while the deletes are issued.
                    m_cSelected.ClearSelection();
                    RefreshView();


                }
                //No N2R order selected or no cancel reason required
                else  
                { 
                    DeleteButtonClicked();
                }
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while deleting active order requests. {0}", exc.ToString());
            }
        }


        /// <summary>
        /// Asks for a plain yes/no confirmation, then deletes each selected order from the last
        /// index down. A failing order is logged and the rest are still processed. The selection is
        /// then cleared and the view redrawn.
        /// </summary>
        protected void DeleteButtonClicked()
        {
            try
            {
                if (m_cSelected.CountSelected <= 0) return;
                
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = Color.FromArgb(72, 72, 72);
                messageBox.LabelDatabaseKeys = "FormManageOrders.lblNoDelete,FormManageOrders.lblYesDelete";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.MessageDatabaseKey = "FormManageOrders.msgConfirmDelete";
                messageBox.TopMost = true;
                messageBox.ShowDialog();

                // The left button is the "No" choice, and nothing is deleted.
                if (messageBox.ButtonPressed == (int)EnumButtonStates.Left)
                    return;

                // New delete flow, call the delete order method to update the database
                for (int nItem = MyController.GetOrderCount() - 1; nItem >= 0; --nItem)
                {
                    DPSOrderInfo order = MyController.GetOrderInfo(nItem);
                    try
                    {
                        if (order.IsSelected)
                        {
                            MyController.DeleteBtnClicked(nItem);
                        }
                    }
                    catch(Exception exc)
                    {
                        m_log.LogErr("An error occurred while processing a delete request for order number {0}. {1}", order.OrderNumber, exc.ToString());
                    }
                }
                m_cSelected.ClearSelection();
                RefreshView();
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while deleting requests. {0}", exc.ToString());
            }
        }

        protected void PrintLabelButtonClicked()
        {
            string strOrderNumber = "";
            try
            {
                // Relies on the selection helper to name one order. The order number is read
                // before printing so that a failure can be logged against it.
                int nSingle = m_cSelected.GetSingleSelectedOrder();
                strOrderNumber = MyController.GetOrderInfo(nSingle).OrderNumber;
                MyController.PrintLabelBtnClicked(nSingle);
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while printing the tracking label for order number {0}. {1}", strOrderNumber, exc.ToString());
            }
        }

        protected void PrintInvoiceButtonClicked()
        {
            string strOrderNumber = "";
            try
            {
                int nSingle = m_cSelected.GetSingleSelectedOrder();
                strOrderNumber = MyController.GetOrderInfo(nSingle).OrderNumber;
                MyController.PrintInvoiceBtnClicked(nSingle);
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while printing the invoice for order number {0}. {1}", strOrderNumber, exc.ToString());
            }
        }

        /// <summary>
        /// Applies a display filter through the controller and points the selection helper at the
        /// filtered collection. The selection is cleared and the list returned to the top, since
        /// old indexes no longer match. The redraw runs even if filtering threw.
        /// </summary>
        protected void ApplyDisplayFilter(DPSDisplayFilter eFilter)
        {
            try
            {
                MyController.FilterCollection(eFilter);
                m_cSelected.NewCollection(MyController.GetOrders());

                m_cSelected.ClearSelection();
                m_nFirstItem = 0;
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while applying a filter to the order collection. {0}", exc.ToString());
            }

            RefreshView();
        }

        protected void ReleaseButtonClicked()
        {
            string strOrderNumber = "";
            try
            {
		        // Release and claim act only when exactly one order is selected. Zero or several
		        // selected orders are silently ignored.
		        if(m_cSelected.CountSelected != 1) return;

                int nSingle = m_cSelected.GetSingleSelectedOrder();
                strOrderNumber = MyController.GetOrderInfo(nSingle).OrderNumber;
                MyController.ReleaseBtnClicked(nSingle);

                // The selection is cleared after the action, so the next action needs a new pick.
                m_cSelected.ClearSelection();
                RefreshView();
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while processing a release request for order number {0}. {1}", strOrderNumber, exc.ToString());
            }
        }

        /// <summary>
        /// Same single-selection rule and clean-up as ReleaseButtonClicked, but it calls the
        /// controller's claim action.
        /// </summary>
        protected void ClaimButtonClicked()
        {
            string strOrderNumber = "";
            try
            {
		        if(m_cSelected.CountSelected != 1) return;

                int nSingle = m_cSelected.GetSingleSelectedOrder();
                strOrderNumber = MyController.GetOrderInfo(nSingle).OrderNumber;
                MyController.ClaimBtnClicked(nSingle);

                m_cSelected.ClearSelection();
                RefreshView();
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while processing a claim request for order number {0}. {1}", strOrderNumber, exc.ToString());
            }
        }

        protected void MakeOverButtonClicked()
        {
            string strOrderNumber = "";
            try
            {
                // Allowed only on the complete queue with exactly one order selected. Unlike
                // release and claim, the selection is kept afterwards.
                if(DPSOrderView.CompleteQ != MyController.OrderView || (m_cSelected.CountSelected != 1)) return;

                int nSingle = m_cSelected.GetSingleSelectedOrder();
                strOrderNumber = MyController.GetOrderInfo(nSingle).OrderNumber;
                MyController.MakeOverBtnClicked(nSingle);

                RefreshView();
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while processing a makeover request for order number {0}. {1}", strOrderNumber, exc.ToString());
            }
        }

        protected void TopQueueButtonClicked()
        {
            string strOrderNumber = "";
            try
            {
                // Allowed only on the active queue with exactly one order selected. The selection
                // is kept afterwards.
                if ((DPSOrderView.ActiveQ != MyController.OrderView) || (m_cSelected.CountSelected != 1))
                    return;

                int nSingle = m_cSelected.GetSingleSelectedOrder();
                strOrderNumber = MyController.GetOrderInfo(nSingle).OrderNumber;
                MyController.TopQueueBtnClicked(nSingle);

                RefreshView();
            }
            catch (Exception exc)
            {
                m_log.LogErr("An error occurred while processing a top of queue request for order number {0}. {1}", strOrderNumber, exc.ToString());
            }
        }

        /// <summary>
        /// Marks every selected order as picked up, but only on the pickup queue. It walks from the
        /// last index down, then clears the selection and redraws.
        /// </summary>
        protected void PickupBtnClicked()
        {
            string strOrderNumber = "";
            try
            {
                if((DPSOrderView.PickupQ != MyController.OrderView) || (m_cSelected.CountSelected <= 0))
                    return;
                for(int nItem = MyController.GetOrderCount() - 1; nItem >= 0; --nItem)
                {
                    DPSOrderInfo order = MyController.GetOrderInfo(nItem);
                    // Updated on each pass, so a logged failure names the last order visited.
                    strOrderNumber = order.OrderNumber;
                    if(order.IsSelected)
                    {
                        MyController.PickupBtnClicked(nItem);
                    }
                }

                m_cSelected.ClearSelection();
                RefreshView();
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while processing a top of queue request for order number {0}. {1}", strOrderNumber, exc.ToString());
            }
        }

        /// <summary>
        /// Empty here. The refresh tick calls it on the active queue when the collection reports
        /// ProgressUpdated and no full redraw is due.
        /// </summary>
        virtual protected void DisplayProgressUpdates()
        {
        }

		/// <summary>
		/// Casts the base Controller on each access. A controller that does not implement
		/// IController throws InvalidCastException at the first use.
		/// </summary>
		private  IController MyController { get { return (IController)Controller; } }

		/// <summary>
		/// Redraws the whole form. It toggles the promised-time displays, updates the network tab,
		/// re-sorts with the current field and direction, sets the scroll controls, clamps and
		/// places the thumb, syncs highlights, fills the nine rows, and finally updates the
		/// quiet-alarm controls. It does nothing while the display is inactive or the application
		/// is not initialized.
		/// </summary>
		virtual protected void RefreshView()
        {
            // was moved out of the try because an exception ocurred during background printing, but we didn't want this to stop updating the views
            if (!m_bDisplayActive || !MyBaseController.IsApplicationInitialized) {
		        return;
            }

            // Turn off the promised time displays if they are not enabled
            try
            {
                // The six clock controls are shown or hidden together by the promised-time
                // setting.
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
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while updating the clock times. {0}", exc.ToString());
            }

            // Mirrors the network timer tick, but it sets this form's own tab indicator and also
            // renames the button to match its image.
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

                // to normalize state, this makes sure button is not enabled if it has not to be
                if (MyController.OrderView == DPSOrderView.NetworkQ)
                    btnNetworkQ.Enabled = true;
                else
                    btnNetworkQ.Enabled = false;
            }

            try
            {
                // The collection is re-sorted on every redraw, so orders added since the last sort
                // appear in order.
                MyController.SortCollection(MyController.SortField, m_bAscendingSort);
                // Computed from m_nFirstItem before PositionTracker clamps it below.
                btnScrollDown.Enabled = m_nFirstItem + m_nDisplayItems < MyController.GetOrderCount();
                btnScrollUp.Enabled = m_nFirstItem > 0;
                scrollTracker.Enabled = btnScrollDown.Enabled || btnScrollUp.Enabled;

                PositionTracker();
                RefreshSelection();

                // Each row is hidden before it is filled. Rows past the end of the collection are
                // left hidden.
                for(int nItem = 0; nItem < 9; nItem++)
                {
                    m_arrListItems[nItem].Visible = false;
                    if(nItem + m_nFirstItem < MyController.GetOrderCount())
                    {
                        DPSOrderInfo div = null;
                        try
                        {
                            div = MyController.GetOrderInfo(nItem + m_nFirstItem);

                            // A null entry leaves that row hidden and moves on to the next row.
                            if(div == null) continue;

                            m_arrListItems[nItem].OrderNumber = div.OrderNumber;   

                            string strCustomer = "";
                            // On the active queue, name, external order number and phone are
                            // stacked in the customer cell, and the phone cell is emptied. For
                            // example, first name "A", last name "B", no external number and phone
                            // "123" give "A B\n123". On other queues, the customer cell holds the
                            // name and external number, and the phone cell holds the phone and
                            // email.
                            if(DPSOrderView.ActiveQ == MyController.OrderView)
                            {
                                if((div.FirstName != null && div.FirstName.Length > 0) || (div.LastName != null && div.LastName.Length > 0))
                                    strCustomer = string.Format(div.FirstName + " " + div.LastName + "\n");
                                if(div.ExternalOrderNumber != null && div.ExternalOrderNumber.Length > 0)
                                    strCustomer += string.Format(div.ExternalOrderNumber + "\n");
                                if(div.PhoneNumber != null && div.PhoneNumber.Length > 0)
                                    strCustomer += div.PhoneNumber;

                                m_arrListItems[nItem].Phone = "";
                            }
                            else
                            {
                                if( ( div.FirstName != null && div.FirstName.Length>0) || ( div.LastName != null && div.LastName.Length>0) )
                                {
                                    strCustomer = string.Format(div.FirstName + " " + div.LastName + "\n");
                                }

                                if( div.ExternalOrderNumber != null && div.ExternalOrderNumber.Length>0 )
                                {
                                    strCustomer += div.ExternalOrderNumber;
                                }

                                if( div.PhoneNumber != null && div.PhoneNumber.Length>0 )
                                {
                                    m_arrListItems[nItem].Phone= string.Format(div.PhoneNumber + "\n" + div.EmailAddress);
                                }
                                else // also email could be blank
                                {
                                    m_arrListItems[nItem].Phone = div.EmailAddress;
                                }
                            }

                            m_arrListItems[nItem].CustomerName = strCustomer;

                            // Determine which date to display in the 'Date' column
                            switch(MyController.OrderView)
                            {
                                case DPSOrderView.ActiveQ :
                                    if (SetupPCMHelper.EnablePromisedTime)
                                    {
                                        // A DateTime of 0 ticks marks a time that was never set,
                                        // and it is shown as an empty date.
                                        if (div.PickupTime != new DateTime(0))
                                            m_arrListItems[nItem].Date = DateTimeHelper.I18Ndate(div.PickupTime);
                                        else
                                            m_arrListItems[nItem].Date = "";
                                    }
                                    else
                                    {
                                        if (div.SubmittedTime != new DateTime(0))
                                            m_arrListItems[nItem].Date = DateTimeHelper.I18Ndate(div.SubmittedTime);
                                        else
                                            m_arrListItems[nItem].Date = "";
                                    }
                                    break;
                                // Complete and pickup rows show the pickup time when promised time
                                // is on, otherwise the completion time. Network rows always show
                                // the submitted time.
                                case DPSOrderView.CompleteQ:
                                case DPSOrderView.PickupQ:
                                    if (SetupPCMHelper.EnablePromisedTime)
                                    {
                                        if (div.PickupTime != new DateTime(0))
                                            m_arrListItems[nItem].Date = DateTimeHelper.I18Ndate(div.PickupTime);
                                        else
                                            m_arrListItems[nItem].Date = "";
                                    }
                                    else
                                    {
                                        if (div.CompletionTime != new DateTime(0))
                                            m_arrListItems[nItem].Date = DateTimeHelper.I18Ndate(div.CompletionTime);
                                        else
                                            m_arrListItems[nItem].Date = "";
                                    }
                                    break;
                                case DPSOrderView.NetworkQ:
                                    if (div.SubmittedTime != new DateTime(0))
                                        m_arrListItems[nItem].Date = DateTimeHelper.I18Ndate(div.SubmittedTime);
                                    else
                                        m_arrListItems[nItem].Date = "";
                                    break;
                            }

                            // Status text is filled only on the network queue, from the order's
                            // crib state. Other states and other queues get an empty status.
                            if(DPSOrderView.NetworkQ == MyController.OrderView)
                            {
                                switch(div.CribOrderState)
                                {
                                    case BravoNex.CribState.CribStateNetworkRequired: // orders with cribstate = network required are intended for network Hold
                                        m_arrListItems[nItem].Status = MediaSupport.Instance.GetTextString("FormManageOrders.StatusNetworkHold");
                                        break;
                                    case BravoNex.CribState.CribStateNetworkFailed:
                                        m_arrListItems[nItem].Status = MediaSupport.Instance.GetTextString("FormManageOrders.StatusNetworkError");
                                        break;
                                    default :
                                        m_arrListItems[nItem].Status = "";
                                        break;
                                }
                            }
                            else
                            {
                                m_arrListItems[nItem].Status = "";
                            }

                            // Priority is shown as text from PickupOptionsHelper. The details
                            // button follows the order's CanDisplayDetails.
                            PickupOptionsHelper popt = new PickupOptionsHelper();
                            m_arrListItems[nItem].Priority = popt.GetPriorityString(div.Priority);
                            m_arrListItems[nItem].EnableDetailsBtn = div.CanDisplayDetails;
                        }
                        catch(Exception exc)
                        {
                            // The log names the order number when the order was read, otherwise
                            // its collection index.
                            m_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", (div != null ? (object)div.OrderNumber : nItem + m_nFirstItem), exc.ToString());
                        }
                    }
                }
                RefreshQuietAlarmControls();
            }
            catch(Exception exc)
            {
                m_log.LogErr("An error occurred while refreshing the manage orders form. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// On the network queue, the quiet-alarm button and label follow the controller's visible
        /// and enabled flags, and the label's color key is switched to match the enabled state. On
        /// every other queue, both are hidden.
        /// </summary>
        private void RefreshQuietAlarmControls()
        {
            if (DPSOrderView.NetworkQ == MyController.OrderView)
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

        /// <summary>
        /// Highlights a column-header button and swaps its image key to the arrow for the current
        /// sort direction. Either the Asc or Des key of a column maps to the key for the current
        /// direction, for example btnColumn3Des becomes btnColumn3Asc when ascending. Keys outside
        /// the list are left as they are. An empty order list changes nothing.
        /// </summary>
        protected void HilightButton(ImageButton btnHilight)
        {
            try
            {
                if(MyController.GetOrderCount() == 0) return;

		        if(m_bAscendingSort)
                {
                    switch(btnHilight.DatabaseKey)
                    {
                        case "FormManageOrders.btnColumnPCMAsc":
                        case "FormManageOrders.btnColumnPCMDes":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumnPCMAsc";
                            break;

                        case "FormManageOrders.btnColumn1Asc":
                        case "FormManageOrders.btnColumn1Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn1Asc";
                            break;
                        case "FormManageOrders.btnColumn2Asc":
                        case "FormManageOrders.btnColumn2Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn2Asc";
                            break;
                        case "FormManageOrders.btnColumn3Asc":
                        case "FormManageOrders.btnColumn3Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn3Asc";
                            break;
                        case "FormManageOrders.btnColumn4Asc":
                        case "FormManageOrders.btnColumn4Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn4Asc";
                            break;
                        case "FormManageOrders.btnColumn5Asc":
                        case "FormManageOrders.btnColumn5Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn5Asc";
                            break;
                        case "FormManageOrders.btnColumn6Asc":
                        case "FormManageOrders.btnColumn6Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn6Asc";
                            break;
                        case "FormManageOrders.btnColumn7Asc":
                        case "FormManageOrders.btnColumn7Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn7Asc";
                            break;
                    }
                }
                else
                {
                    switch(btnHilight.DatabaseKey)
                    {
                        case "FormManageOrders.btnColumnPCMAsc":
                        case "FormManageOrders.btnColumnPCMDes":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumnPCMDes";
                            break;

                        case "FormManageOrders.btnColumn1Asc":
                        case "FormManageOrders.btnColumn1Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn1Des";
                            break;
                        case "FormManageOrders.btnColumn2Asc":
                        case "FormManageOrders.btnColumn2Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn2Des";
                            break;
                        case "FormManageOrders.btnColumn3Asc":
                        case "FormManageOrders.btnColumn3Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn3Des";
                            break;
                        case "FormManageOrders.btnColumn4Asc":
                        case "FormManageOrders.btnColumn4Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn4Des";
                            break;
                        case "FormManageOrders.btnColumn5Asc":
                        case "FormManageOrders.btnColumn5Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn5Des";
                            break;
                        case "FormManageOrders.btnColumn6Asc":
                        case "FormManageOrders.btnColumn6Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn6Des";
                            break;
                        case "FormManageOrders.btnColumn7Asc":
                        case "FormManageOrders.btnColumn7Des":
                            btnHilight.DatabaseKey = "FormManageOrders.btnColumn7Des";
                            break;
                    }
                }
                btnHilight.Hilighted = true;
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while trying to hilight the selected button. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Writes the current local time and the controller's next available pickup time as short
        /// time strings. A failure in either is logged, and the labels keep their last text.
        /// </summary>
        private void UpdateClocks()
        {
            try
            {
                DateTime dt = DateTime.Now;
                txtCurrentTime.Text = dt.ToShortTimeString();

                DateTime nextPickup = MyController.GetNextAvailablePickupTime();
                txtNextTime.Text = nextPickup.ToShortTimeString();
            }
            catch(Exception exc)
            {
                m_log.LogErr("Exception occurred while upating the clocks. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Contract the controller behind this form must meet, reached through MyController. This
        /// form calls only part of it: order access, sorting, filtering, navigation, the per-order
        /// button actions, the network flag and the quiet-alarm members.
        /// </summary>
        public interface IController
        {
            void DetailsBtnClicked(int nOrder);
            void DeleteBtnClicked(int nOrder);
            void ReleaseBtnClicked(int nOrder);
            void ClaimBtnClicked(int nOrder);
            bool ShowMakeoverBtn(int nOrder);
            void MakeOverBtnClicked(int nOrder);
            void TopQueueBtnClicked(int nOrder);
            void PrintLabelBtnClicked(int nOrder);
            void PrintInvoiceBtnClicked(int nOrder);
            void PickupBtnClicked(int nOrder);
            DPSOrderInfo GetOrderInfo(int nOrder);
            DPSOrderInfo GetActiveOrderInfoByID(int nOrderID);
            int GetOrderCount();
            void SortCollection(DPSSortFields eField, bool bAscending);
            /// <summary>
            /// Compared against throughout the form to decide which tab is lit, which dates and
            /// status to show, and which actions are allowed.
            /// </summary>
            DPSOrderView OrderView { get; set; }
            DPSSortFields SortField { get; }
            void EnteringForm();
            /// <summary>
            /// Read every second by the network timer and again on each redraw.
            /// </summary>
            bool EnableNetworkBtn { get; }
            bool EnableMakeoverBtn(int nOrder);
            bool EnablePrintLabelBtn(int nOrder);
            bool EnablePrintInvoiceBtn(int nOrder);
            bool EnableDetailsButton(int nOrder);
            bool ShowPrintLabelBtn();
            string PrintLabelBtnLabel();
            bool ShowPrintInvoiceBtn();
            bool ShowGiftingBtn();
            GenericStatusInfo GetGenericStatus(int orderId, EPXORDERSTATUSLib.EpxGenericEventComponent eventComponent);
            int StartedDVDOrderID {get;}
            void ApproveOrder(int nOrder);
            void TransitionOrder(int nOrder, ColumnInfo columnInfo);
            void EditOrder(int nOrder);
            bool IsOutputDevicePaused(string strDevice);
            bool PrinterNeedsRelease(string strPrinter);
            string GetOutputLocation(DPSOrderInfo order,ColumnInfo columnInfo);
            /// <summary>
            /// The collection whose RefreshRequired and ProgressUpdated flags the refresh tick
            /// polls and resets.
            /// </summary>
            DPSOrderCollection GetOrders();
            ArrayList Alarms { get; }
            void ClearAlarm(ALARMOBJECTSLib.IEpxAlarm alarm);
            /// <summary>
            /// SwitchQueue calls this after stopping the timers and resetting the selection and
            /// scroll position.
            /// </summary>
            void NavigateView(DPSOrderView eView);
            bool FindTransition(DPSOrderInfo order, ColumnInfo column,
                out LABMANAGERSERVICELib.RpLmFulfillmentStep lmStep,
                out LABMANAGERSERVICELib.RpLmFulfillmentState lmState);
            DPSTimeFields TimeField { get; set; }
            void UpdateEstimatedCompletionTimes();
            DateTime GetNextAvailablePickupTime();
            System.Collections.Generic.Dictionary<string, bool> PrinterReleaseList { get; }
            void FilterCollection(DPSDisplayFilter eFilter);
            void UpdateCollections();
            bool PromptForMediaSize(ColumnInfo columnInfo);
            void SetPosterMediaSize(PrinterConfigurationHelper.PosterRollWidth ePaperSize, ColumnInfo columnInfo);
            bool QuietAlarmVisible { get; }
            bool QuietAlarmEnabled { get; }
            void QuietAlarm();
            void StopSound(string strAlarm);
            void StartSound(string strAlarm);
            void CancelOrderFromCompleted();
            void StartOrderFromCompleted(int nOrder);
            void RefreshCollection();
            int CapturingOrderID { get; }
            // the XL and simple queue screens (165, 168)
            bool ShowPrintReceiptBtn();
            bool EnablePrintReceiptBtn(int nOrder);
            void PrintReceiptBtnClicked(int nOrderID);
            string AlarmNumber(ALARMOBJECTSLib.IEpxAlarm alarm);
            string AlarmTask(ALARMOBJECTSLib.IEpxAlarm alarm);
            bool ShouldIHandleThisAlarm(string strAlarmNumber);
            void ClearAlarm(ALARMOBJECTSLib.IEpxAlarm alarm, int nResponceChoice);
            void ResetPrivacyOnCompletedCollection();
            void LanguageChanged();
            void CheckActiveOrdersExist();
            // the simple queue screens (168)
            bool SimpleMode { get; set; }
            string SearchString { get; set; }
            bool UseSearchString { get; }
            void FindOrders(string strSearch, bool bReadQueue);
            void ClearSearch();
            ActiveOrderHelper GetActiveOrderHelper();
            bool NeedConfirmButtonNotRelease(ColumnInfo columnInfo);
            string GetQueuedPosterProductForColumn(DPSOrderInfo order, ColumnInfo columnInfo, ref string strType);
            bool IsCDorDVDWriting(int nOrderID);
            bool IsOrderWaitingRelease(int nOrderID, ColumnInfo columnInfo);
            bool CheckIfColumnActive(ColumnInfo columnInfo);
            // the XL active queue (165): its alarms, releases and clerk notifications
            int AlarmOrderID(ALARMOBJECTSLib.IEpxAlarm alarm);
            string AlarmPrinter(ALARMOBJECTSLib.IEpxAlarm alarm);
            int AlarmMediaID(ALARMOBJECTSLib.IEpxAlarm alarm);
            void AddAlarm(ALARMOBJECTSLib.IEpxAlarm alarmObject);
            void ClearButtonAlarm(DPSOrderInfo orderInfo, ColumnInfo columnInfo, string buttonAlarm, int nResponceChoice);
            bool IsDelayedAutoClearAlarm(string strAlarmNumber);
            int AutoClearDelay(string strAlarmNumber);
            void GetOrderPrintingState(DPSOrderInfo order, ColumnInfo columnInfo, out bool bQueued, out bool bActive);
            string GetPaymentMethod(int orderID);
            string GetAlarmPaperString(ALARMOBJECTSLib.IEpxAlarm alarm);
            string GetCutSheetCanvasAnimationVideo(ALARMOBJECTSLib.IEpxAlarm alarm);
            bool ClerkAppNotifyAssembly(DPSOrderInfo orderInfo, ColumnInfo columInfo, string msgTag);
            bool ClerkAppNotifyOrderComplete(DPSOrderInfo orderInfo, ColumnInfo columInfo, string msgTag);
            bool ShowBiometricIDBtn { get; }
            void SwitchTasks(DPSTask taskNew);
        }
    }
}
