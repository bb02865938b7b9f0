/*
 * Drives a kiosk order-management screen that lists orders eight rows at a time and switches
 * between active, completed and network queues. All data and actions go through the controller
 * held by the base form, seen through two interfaces. Row events turn a row slot into an order
 * index by adding the scroll offset _nFirstItem, then call the controller. A UI-thread refresh
 * timer repaints the rows through RefreshView whenever the order collection flags a change. It is
 * started on activation and stopped on suspension, while a second timer keeps the network tab
 * image current. Private completed orders sit behind a PIN prompt that counts wrong entries per
 * PIN and deletes the order once the configured limit is reached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.SimpleAlerts;

namespace Velneto.DPS.SimpleOrders
{
    /// <summary>
    /// Base form for the simple order screen. Subclasses can override the virtual members, such as
    /// DetailsButtonClicked, RefreshView, the column header clicks, SetPosterPrinterAvailablity and
    /// DisplayProgressUpdates, to change behaviour without touching the shared scrolling, search
    /// and PIN logic.
    /// </summary>
    public class FormSimpleOrdersBase : FormSimpleBase, IKioskViewTransition, IKioskViewTransition2
    {
        /// <summary>
        /// Extra controller members this form needs beyond FormManageOrdersBase.IController. The
        /// form's controller is cast to both interfaces, so one controller object must implement
        /// both.
        /// </summary>
        public interface ISimpleController
        {
            /// <summary>
            /// Read on each activation and each repaint. It decides whether the network queue tab
            /// is shown and whether RefreshView keeps that tab's image and name in step with
            /// pending network orders.
            /// </summary>
            bool DisplayNetworkBtn { get; }
            AlertMessageInfo GetOrderCompleteAlert(int nOrderID);
        }

        /// <summary>
        /// Casts base.Controller on every access. A controller that does not implement this
        /// interface raises InvalidCastException at first use, which most callers here catch and
        /// log.
        /// </summary>
        private FormManageOrdersBase.IController MyController{ get { return (FormManageOrdersBase.IController)base.Controller; } }
        /// <summary>
        /// Same controller object as MyController, seen through the simple-mode interface.
        /// </summary>
        private ISimpleController MySimpleController { get { return (ISimpleController)base.Controller; } }

        private readonly LoggingHelper _log = new LoggingHelper("FormSimpleOrdersBase");

        /// <summary>
        /// Pixel gap added after each enabled column's width in GetXForInfoColumn and
        /// GetOrderInfoWidth. With column widths 100 and 80, the third column starts at 101 + 81 =
        /// 182.
        /// </summary>
        private const int _nSpaceBetweenColumnControls = 1;

        protected ImageButton btnActive;
        protected ImageButton btnCompleted;
        protected ImageButton btnNetwork;

        /// <summary>
        /// A System.Windows.Forms timer, so ticks run on the UI thread and may touch controls
        /// directly. It is created in the settings constructor but only started by ActivateView.
        /// </summary>
        private Timer _timerRefresh;
        /// <summary>
        /// Ticks every 1000 ms from construction onward. KioskViewSuspended does not stop it, so
        /// the network tab image keeps updating while the view is hidden.
        /// </summary>
        private Timer _timerNetworkOrder;

        /// <summary>
        /// Static, so one value is shared by every instance. ActivateView records the controller's
        /// view here, and DisplayActive refuses to repaint once the controller's current view no
        /// longer matches it.
        /// </summary>
        private static DPSOrderView _activeView;
        /// <summary>
        /// Static tick counter for the periodic order-existence check in OnRefreshTimerTick. Being
        /// shared, it is advanced by the ticks of every instance.
        /// </summary>
        private static int _nOrderExistsCount;

        /// <summary>
        /// Current sort direction. SortCollection flips it when the same field is chosen again and
        /// resets it to ascending for a new field. HilightButton reads it to pick the arrow image.
        /// </summary>
        protected bool _bAscendingSort = true;

        /// <summary>
        /// Row controls in top-to-bottom order. Slot i always shows the order at index _nFirstItem
        /// + i in the controller's list.
        /// </summary>
        protected SimpleOrderListItemCtrl[] _arrListItems;
        /// <summary>
        /// Screen Y of the cursor at the last scrubber mouse event. The scrubber is moved by the
        /// difference between successive events.
        /// </summary>
        protected int _nMouseY;
        /// <summary>
        /// True while the scrubber is being dragged. The refresh tick returns early while it is
        /// set, so PositionTracker does not move the scrubber during a drag.
        /// </summary>
        protected bool _bVScrolling = false;

        protected int _nMouseX;
        protected bool _bHScrolling = false;

        /// <summary>
        /// Selection state over the current order collection. It is rebuilt in ActivateView from
        /// the controller's orders and read by RefreshSelection, CanAccessOrder and ForceDelete.
        /// </summary>
        protected OrderSelectionHelper _cSelected;
        /// <summary>
        /// Set by ActivateView and cleared by KioskViewSuspended. It is one of the conditions
        /// DisplayActive checks before RefreshView draws anything.
        /// </summary>
        protected bool _bDisplayActive;

        /// <summary>
        /// Index, in the controller's order list, of the order shown in the top row. Every scroll
        /// path changes it, and PositionTracker clamps it back into range during a repaint.
        /// </summary>
        protected int _nFirstItem;
        private const int NUMITEMS = 8;
        /// <summary>
        /// Starts equal to NUMITEMS and drives the scrolling arithmetic and RefreshSelection. The
        /// row-filling loop in RefreshView walks NUMITEMS slots instead.
        /// </summary>
        protected int _nDisplayItems = NUMITEMS;
        protected Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        /// <summary>
        /// Wrong PIN count for the order currently being unlocked. CanAccessOrder loads it from the
        /// tracker, and it is stored back when the PIN dialog is cancelled.
        /// </summary>
        protected int _incorrectPins;
        /// <summary>
        /// Outcome of the latest PIN dialog. Because it is a field, it carries the result of a
        /// recursive retry back out through every LaunchPinDialog call on the stack.
        /// </summary>
        private bool _correctPinEntered;

        /// <summary>
        /// Wrong-entry counts keyed by the PIN string rather than by order, so orders that share a
        /// PIN share one count. The entry for a PIN is removed when the correct PIN is entered.
        /// </summary>
        protected Dictionary<string,int> _completedOrdersPinEntriesTracker=new Dictionary<string, int>();
        /// <summary>
        /// Set just before handing off to details or makeover after the access check passes. The
        /// next ActivateView then skips ResetPrivacyOnCompletedCollection, and ActivateView clears
        /// the flag again.
        /// </summary>
        protected bool _saveUnlockedOrders;

        private System.ComponentModel.IContainer components;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imgSearch;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSearch;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imgColumnHeaders;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imgScrollbar;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollUp;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollDown;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollScrubber;
        /// <summary>
        /// The eight row controls. The settings constructor collects them into _arrListItems in
        /// numeric order, which must match their top-to-bottom placement.
        /// </summary>
        public SimpleOrderListItemCtrl simpleOrderListItemCtrl1;
        public SimpleOrderListItemCtrl simpleOrderListItemCtrl2;
        public SimpleOrderListItemCtrl simpleOrderListItemCtrl3;
        public SimpleOrderListItemCtrl simpleOrderListItemCtrl4;
        public SimpleOrderListItemCtrl simpleOrderListItemCtrl5;
        public SimpleOrderListItemCtrl simpleOrderListItemCtrl6;
        public SimpleOrderListItemCtrl simpleOrderListItemCtrl7;
        public SimpleOrderListItemCtrl simpleOrderListItemCtrl8;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imgChartRule;
        protected System.Windows.Forms.TextBox txtSearch;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDeleteSearch;

        #region Constructor Methods
        /// <summary>
        /// Builds the controls, then sets up the row array and both timers. Each step has its own
        /// try block, so a failure in one is logged and the remaining steps still run.
        /// </summary>
        public FormSimpleOrdersBase(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            // Replaces the fixed font set in InitializeComponent with the italic font configured
            // for the ORDERS_SEARCHTEXT descriptor.
            txtSearch.Font = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetFontForDescriptor("ORDERS_SEARCHTEXT", FontStyle.Italic);

            _task = DPSTask.ManageOrders;

            #region initialize arrays on form
            try
            {
                // Array position i is mapped to order _nFirstItem + i by every row handler, so
                // this order must follow the rows' vertical order on screen.
                _arrListItems = new SimpleOrderListItemCtrl[] { simpleOrderListItemCtrl1, simpleOrderListItemCtrl2, simpleOrderListItemCtrl3,
																simpleOrderListItemCtrl4, simpleOrderListItemCtrl5, simpleOrderListItemCtrl6, simpleOrderListItemCtrl7, simpleOrderListItemCtrl8 };
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while constructing the order management form. {0}", ex.ToString());
            }
            #endregion
            #region initialize form controls
            try
            {
                // Refresh interval in milliseconds from the DPSManageOrders section, 1000 when not
                // configured. It also paces the existence check, which runs on every 61st tick.
                int nRate = Cfg.GetInt("DPSManageOrders", "RefreshRateMillisecs", 1000);
                _timerRefresh = new Timer();
                _timerRefresh.Interval = nRate;
                // Only the handler is attached here. ActivateView starts the timer, and
                // KioskViewSuspended and SwitchQueue stop it.
                _timerRefresh.Tick += new EventHandler(OnRefreshTimerTick);
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while setting up the refresh timer. {0}", ex.ToString());
            }

            try
            {
                _timerNetworkOrder = new Timer();
                _timerNetworkOrder.Interval = 1000;
                _timerNetworkOrder.Tick += new EventHandler(OnNetworkOrderTimerTick);
                // Started immediately, unlike the refresh timer, so the network tab image is
                // correct from the first second.
                _timerNetworkOrder.Start();
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while setting up the network order timer. {0}", ex.ToString());
            }
            #endregion
        }

        /// <summary>
        /// Builds the controls only. The row array and both timers stay unassigned, so the
        /// activation, tick and scrolling code depends on the settings constructor having run.
        /// </summary>
        public FormSimpleOrdersBase()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates and places every control at fixed coordinates on a 1024 x 768 client area. The
        /// rows are 60 px high and spaced 62 px apart, from y 191 to y 625. The up button ends at y
        /// 231 and the down button starts at y 645, which the scrubber arithmetic depends on. Each
        /// row's DoubleClick shares its details handler, and btnSearch is the AcceptButton. Each
        /// SetChildIndex call moves its control to the front, so later ones end up on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnActive = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnCompleted = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnNetwork = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imgSearch = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.btnSearch = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imgColumnHeaders = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imgScrollbar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.btnScrollUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnScrollDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnScrollScrubber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.simpleOrderListItemCtrl1 = new Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl();
            this.simpleOrderListItemCtrl2 = new Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl();
            this.simpleOrderListItemCtrl3 = new Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl();
            this.simpleOrderListItemCtrl4 = new Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl();
            this.simpleOrderListItemCtrl5 = new Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl();
            this.simpleOrderListItemCtrl6 = new Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl();
            this.simpleOrderListItemCtrl7 = new Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl();
            this.simpleOrderListItemCtrl8 = new Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl();
            this.imgChartRule = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btnDeleteSearch = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // btnActive
            // 
            this.btnActive.DatabaseKey = "FormSimpleOrdersBase.tabLeft";
            this.btnActive.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnActive.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnActive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnActive.Hilighted = false;
            this.btnActive.IdentifierForControl = null;
            this.btnActive.Location = new System.Drawing.Point(20, 80);
            this.btnActive.Name = "btnActive";
            this.btnActive.SecureLogging = false;
            this.btnActive.Size = new System.Drawing.Size(180, 50);
            this.btnActive.StaticContentControl = true;
            this.btnActive.TabIndex = 19;
            this.btnActive.Text = null;
            this.btnActive.TextAlignLocked = false;
            this.btnActive.TextColorKey = "Text.SimpleLabels";
            this.btnActive.TextDatabaseKey = "FormSimpleOrdersBase.btnActive";
            this.btnActive.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnActive.TextMargin = 0;
            this.btnActive.TextOpacity = ((byte)(255));
            this.btnActive.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnActive.TextUseParentText = false;
            this.btnActive.Trimming = System.Drawing.StringTrimming.Word;
            this.btnActive.Click += new System.EventHandler(this.btnActive_Click);
            // 
            // btnCompleted
            // 
            this.btnCompleted.DatabaseKey = "FormSimpleOrdersBase.tabRight";
            this.btnCompleted.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCompleted.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnCompleted.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnCompleted.Hilighted = false;
            this.btnCompleted.IdentifierForControl = null;
            this.btnCompleted.Location = new System.Drawing.Point(200, 80);
            this.btnCompleted.Name = "btnCompleted";
            this.btnCompleted.SecureLogging = false;
            this.btnCompleted.Size = new System.Drawing.Size(180, 50);
            this.btnCompleted.StaticContentControl = true;
            this.btnCompleted.TabIndex = 20;
            this.btnCompleted.Text = null;
            this.btnCompleted.TextAlignLocked = false;
            this.btnCompleted.TextColorKey = "Text.SimpleLabels";
            this.btnCompleted.TextDatabaseKey = "FormSimpleOrdersBase.btnCompleted";
            this.btnCompleted.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnCompleted.TextMargin = 0;
            this.btnCompleted.TextOpacity = ((byte)(255));
            this.btnCompleted.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCompleted.TextUseParentText = false;
            this.btnCompleted.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCompleted.Click += new System.EventHandler(this.btnCompleted_Click);
            // 
            // btnNetwork
            // 
            this.btnNetwork.DatabaseKey = "FormSimpleOrdersBase.tabRight";
            this.btnNetwork.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNetwork.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnNetwork.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnNetwork.Hilighted = false;
            this.btnNetwork.IdentifierForControl = null;
            this.btnNetwork.Location = new System.Drawing.Point(380, 80);
            this.btnNetwork.Name = "btnNetwork";
            this.btnNetwork.SecureLogging = false;
            this.btnNetwork.Size = new System.Drawing.Size(180, 50);
            this.btnNetwork.StaticContentControl = true;
            this.btnNetwork.TabIndex = 24;
            this.btnNetwork.Text = null;
            this.btnNetwork.TextAlignLocked = false;
            this.btnNetwork.TextColorKey = "Text.SimpleLabels";
            this.btnNetwork.TextDatabaseKey = "FormSimpleOrdersBase.btnNetwork";
            this.btnNetwork.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnNetwork.TextMargin = 0;
            this.btnNetwork.TextOpacity = ((byte)(255));
            this.btnNetwork.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnNetwork.TextUseParentText = false;
            this.btnNetwork.Trimming = System.Drawing.StringTrimming.Word;
            this.btnNetwork.Click += new System.EventHandler(this.btnNetwork_Click);
            // 
            // imgSearch
            // 
            this.imgSearch.DatabaseKey = "FormSimpleOrdersBase.searchBar";
            this.imgSearch.IdentifierForControl = "FormSimpleOrdersBase.searchBar";
            this.imgSearch.Location = new System.Drawing.Point(733, 95);
            this.imgSearch.Name = "imgSearch";
            this.imgSearch.Size = new System.Drawing.Size(272, 20);
            this.imgSearch.StaticContentControl = false;
            this.imgSearch.TabIndex = 310;
            // 
            // btnSearch
            // 
            this.btnSearch.DatabaseKey = "FormSimpleOrdersBase.btnSearch";
            this.btnSearch.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.btnSearch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnSearch.Hilighted = false;
            this.btnSearch.IdentifierForControl = null;
            this.btnSearch.Location = new System.Drawing.Point(980, 95);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.SecureLogging = false;
            this.btnSearch.Size = new System.Drawing.Size(22, 22);
            this.btnSearch.StaticContentControl = true;
            this.btnSearch.TabIndex = 311;
            this.btnSearch.Text = null;
            this.btnSearch.TextAlignLocked = false;
            this.btnSearch.TextColorKey = "";
            this.btnSearch.TextDatabaseKey = "";
            this.btnSearch.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.btnSearch.TextMargin = 0;
            this.btnSearch.TextOpacity = ((byte)(255));
            this.btnSearch.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSearch.TextUseParentText = false;
            this.btnSearch.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // imgColumnHeaders
            // 
            this.imgColumnHeaders.DatabaseKey = "FormSimpleOrdersBase.imgColumnHeaders";
            this.imgColumnHeaders.IdentifierForControl = "FormSimpleOrdersBase.imgColumnHeaders";
            this.imgColumnHeaders.Location = new System.Drawing.Point(20, 130);
            this.imgColumnHeaders.Name = "imgColumnHeaders";
            this.imgColumnHeaders.Size = new System.Drawing.Size(985, 60);
            this.imgColumnHeaders.StaticContentControl = false;
            this.imgColumnHeaders.TabIndex = 313;
            // 
            // imgScrollbar
            // 
            this.imgScrollbar.DatabaseKey = "FormSimpleOrdersBase.imgScrollbar";
            this.imgScrollbar.IdentifierForControl = "FormSimpleOrdersBase.imgScrollbar";
            this.imgScrollbar.Location = new System.Drawing.Point(979, 191);
            this.imgScrollbar.Name = "imgScrollbar";
            this.imgScrollbar.Size = new System.Drawing.Size(25, 494);
            this.imgScrollbar.StaticContentControl = false;
            this.imgScrollbar.TabIndex = 323;
            this.imgScrollbar.Click += new System.EventHandler(this.imgScrollbar_Click);
            // 
            // btnScrollUp
            // 
            this.btnScrollUp.DatabaseKey = "FormSimpleOrdersBase.btnScrollUp";
            this.btnScrollUp.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScrollUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnScrollUp.Hilighted = false;
            this.btnScrollUp.IdentifierForControl = null;
            this.btnScrollUp.Location = new System.Drawing.Point(979, 191);
            this.btnScrollUp.Name = "btnScrollUp";
            this.btnScrollUp.SecureLogging = false;
            this.btnScrollUp.Size = new System.Drawing.Size(25, 40);
            this.btnScrollUp.StaticContentControl = true;
            this.btnScrollUp.TabIndex = 324;
            this.btnScrollUp.Text = null;
            this.btnScrollUp.TextAlignLocked = false;
            this.btnScrollUp.TextColorKey = "";
            this.btnScrollUp.TextDatabaseKey = "";
            this.btnScrollUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollUp.TextMargin = 0;
            this.btnScrollUp.TextOpacity = ((byte)(255));
            this.btnScrollUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollUp.TextUseParentText = false;
            this.btnScrollUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollUp.Click += new System.EventHandler(this.btnScrollUp_Click);
            // 
            // btnScrollDown
            // 
            this.btnScrollDown.DatabaseKey = "FormSimpleOrdersBase.btnScrollDown";
            this.btnScrollDown.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScrollDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnScrollDown.Hilighted = false;
            this.btnScrollDown.IdentifierForControl = null;
            this.btnScrollDown.Location = new System.Drawing.Point(979, 645);
            this.btnScrollDown.Name = "btnScrollDown";
            this.btnScrollDown.SecureLogging = false;
            this.btnScrollDown.Size = new System.Drawing.Size(25, 40);
            this.btnScrollDown.StaticContentControl = true;
            this.btnScrollDown.TabIndex = 325;
            this.btnScrollDown.Text = null;
            this.btnScrollDown.TextAlignLocked = false;
            this.btnScrollDown.TextColorKey = "";
            this.btnScrollDown.TextDatabaseKey = "";
            this.btnScrollDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollDown.TextMargin = 0;
            this.btnScrollDown.TextOpacity = ((byte)(255));
            this.btnScrollDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollDown.TextUseParentText = false;
            this.btnScrollDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollDown.Click += new System.EventHandler(this.btnScrollDown_Click);
            // 
            // btnScrollScrubber
            // 
            this.btnScrollScrubber.DatabaseKey = "FormSimpleOrdersBase.btnScrollScrubber";
            this.btnScrollScrubber.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScrollScrubber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollScrubber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnScrollScrubber.Hilighted = false;
            this.btnScrollScrubber.IdentifierForControl = null;
            this.btnScrollScrubber.Location = new System.Drawing.Point(979, 377);
            this.btnScrollScrubber.Name = "btnScrollScrubber";
            this.btnScrollScrubber.SecureLogging = false;
            this.btnScrollScrubber.Size = new System.Drawing.Size(25, 35);
            this.btnScrollScrubber.StaticContentControl = true;
            this.btnScrollScrubber.TabIndex = 326;
            this.btnScrollScrubber.Text = null;
            this.btnScrollScrubber.TextAlignLocked = false;
            this.btnScrollScrubber.TextColorKey = "";
            this.btnScrollScrubber.TextDatabaseKey = "";
            this.btnScrollScrubber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollScrubber.TextMargin = 0;
            this.btnScrollScrubber.TextOpacity = ((byte)(255));
            this.btnScrollScrubber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollScrubber.TextUseParentText = false;
            this.btnScrollScrubber.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollScrubber.Click += new System.EventHandler(this.btnScrollScrubber_Click);
            this.btnScrollScrubber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnScrollScrubber_MouseDown);
            this.btnScrollScrubber.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnScrollScrubber_MouseMove);
            this.btnScrollScrubber.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnScrollScrubber_MouseUp);
            // 
            // simpleOrderListItemCtrl1
            // 
            this.simpleOrderListItemCtrl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.simpleOrderListItemCtrl1.Hilighted = false;
            this.simpleOrderListItemCtrl1.IdentifierForControl = "simpleOrderListItemCtrl1";
            this.simpleOrderListItemCtrl1.LocalizedCoordsLanguage = "";
            this.simpleOrderListItemCtrl1.Location = new System.Drawing.Point(21, 191);
            this.simpleOrderListItemCtrl1.Name = "simpleOrderListItemCtrl1";
            this.simpleOrderListItemCtrl1.OrderIndex = -1;
            this.simpleOrderListItemCtrl1.Size = new System.Drawing.Size(960, 60);
            this.simpleOrderListItemCtrl1.StaticContentControl = true;
            this.simpleOrderListItemCtrl1.TabIndex = 327;
            this.simpleOrderListItemCtrl1.OnDetailButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl1_OnDetailButtonClick);
            this.simpleOrderListItemCtrl1.OnDeleteButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl1_OnDeleteButtonClick);
            this.simpleOrderListItemCtrl1.OnTopOfQueueButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl1_OnTopOfQueueButtonClick);
            this.simpleOrderListItemCtrl1.OnPrintTrackingLabelButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl1_OnPrintTrackingLabelButtonClick);
            this.simpleOrderListItemCtrl1.OnPrintInvoiceButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl1_OnPrintInvoiceButtonClick);
            this.simpleOrderListItemCtrl1.OnMakeoverButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl1_OnMakeoverButtonClick);
            this.simpleOrderListItemCtrl1.OnReleaseOrderButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl1_OnReleaseOrderButtonClick);
            this.simpleOrderListItemCtrl1.Click += new System.EventHandler(this.simpleOrderListItemCtrl1_Click);
            this.simpleOrderListItemCtrl1.DoubleClick += new System.EventHandler(this.simpleOrderListItemCtrl1_OnDetailButtonClick);
            // 
            // simpleOrderListItemCtrl2
            // 
            this.simpleOrderListItemCtrl2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.simpleOrderListItemCtrl2.Hilighted = false;
            this.simpleOrderListItemCtrl2.IdentifierForControl = "simpleOrderListItemCtrl2";
            this.simpleOrderListItemCtrl2.LocalizedCoordsLanguage = "";
            this.simpleOrderListItemCtrl2.Location = new System.Drawing.Point(21, 253);
            this.simpleOrderListItemCtrl2.Name = "simpleOrderListItemCtrl2";
            this.simpleOrderListItemCtrl2.OrderIndex = -1;
            this.simpleOrderListItemCtrl2.Size = new System.Drawing.Size(960, 60);
            this.simpleOrderListItemCtrl2.StaticContentControl = true;
            this.simpleOrderListItemCtrl2.TabIndex = 328;
            this.simpleOrderListItemCtrl2.OnDetailButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl2_OnDetailButtonClick);
            this.simpleOrderListItemCtrl2.OnDeleteButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl2_OnDeleteButtonClick);
            this.simpleOrderListItemCtrl2.OnTopOfQueueButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl2_OnTopOfQueueButtonClick);
            this.simpleOrderListItemCtrl2.OnPrintTrackingLabelButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl2_OnPrintTrackingLabelButtonClick);
            this.simpleOrderListItemCtrl2.OnPrintInvoiceButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl2_OnPrintInvoiceButtonClick);
            this.simpleOrderListItemCtrl2.OnMakeoverButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl2_OnMakeoverButtonClick);
            this.simpleOrderListItemCtrl2.OnReleaseOrderButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl2_OnReleaseOrderButtonClick);
            this.simpleOrderListItemCtrl2.Click += new System.EventHandler(this.simpleOrderListItemCtrl2_Click);
            this.simpleOrderListItemCtrl2.DoubleClick += new System.EventHandler(this.simpleOrderListItemCtrl2_OnDetailButtonClick);
            // 
            // simpleOrderListItemCtrl3
            // 
            this.simpleOrderListItemCtrl3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.simpleOrderListItemCtrl3.Hilighted = false;
            this.simpleOrderListItemCtrl3.IdentifierForControl = "simpleOrderListItemCtrl3";
            this.simpleOrderListItemCtrl3.LocalizedCoordsLanguage = "";
            this.simpleOrderListItemCtrl3.Location = new System.Drawing.Point(21, 315);
            this.simpleOrderListItemCtrl3.Name = "simpleOrderListItemCtrl3";
            this.simpleOrderListItemCtrl3.OrderIndex = -1;
            this.simpleOrderListItemCtrl3.Size = new System.Drawing.Size(960, 60);
            this.simpleOrderListItemCtrl3.StaticContentControl = true;
            this.simpleOrderListItemCtrl3.TabIndex = 329;
            this.simpleOrderListItemCtrl3.OnDetailButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl3_OnDetailButtonClick);
            this.simpleOrderListItemCtrl3.OnDeleteButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl3_OnDeleteButtonClick);
            this.simpleOrderListItemCtrl3.OnTopOfQueueButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl3_OnTopOfQueueButtonClick);
            this.simpleOrderListItemCtrl3.OnPrintTrackingLabelButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl3_OnPrintTrackingLabelButtonClick);
            this.simpleOrderListItemCtrl3.OnPrintInvoiceButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl3_OnPrintInvoiceButtonClick);
            this.simpleOrderListItemCtrl3.OnMakeoverButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl3_OnMakeoverButtonClick);
            this.simpleOrderListItemCtrl3.OnReleaseOrderButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl3_OnReleaseOrderButtonClick);
            this.simpleOrderListItemCtrl3.Click += new System.EventHandler(this.simpleOrderListItemCtrl3_Click);
            this.simpleOrderListItemCtrl3.DoubleClick += new System.EventHandler(this.simpleOrderListItemCtrl3_OnDetailButtonClick);
            // 
            // simpleOrderListItemCtrl4
            // 
            this.simpleOrderListItemCtrl4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.simpleOrderListItemCtrl4.Hilighted = false;
            this.simpleOrderListItemCtrl4.IdentifierForControl = "simpleOrderListItemCtrl4";
            this.simpleOrderListItemCtrl4.LocalizedCoordsLanguage = "";
            this.simpleOrderListItemCtrl4.Location = new System.Drawing.Point(21, 377);
            this.simpleOrderListItemCtrl4.Name = "simpleOrderListItemCtrl4";
            this.simpleOrderListItemCtrl4.OrderIndex = -1;
            this.simpleOrderListItemCtrl4.Size = new System.Drawing.Size(960, 60);
            this.simpleOrderListItemCtrl4.StaticContentControl = true;
            this.simpleOrderListItemCtrl4.TabIndex = 330;
            this.simpleOrderListItemCtrl4.OnDetailButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl4_OnDetailButtonClick);
            this.simpleOrderListItemCtrl4.OnDeleteButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl4_OnDeleteButtonClick);
            this.simpleOrderListItemCtrl4.OnTopOfQueueButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl4_OnTopOfQueueButtonClick);
            this.simpleOrderListItemCtrl4.OnPrintTrackingLabelButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl4_OnPrintTrackingLabelButtonClick);
            this.simpleOrderListItemCtrl4.OnPrintInvoiceButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl4_OnPrintInvoiceButtonClick);
            this.simpleOrderListItemCtrl4.OnMakeoverButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl4_OnMakeoverButtonClick);
            this.simpleOrderListItemCtrl4.OnReleaseOrderButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl4_OnReleaseOrderButtonClick);
            this.simpleOrderListItemCtrl4.Click += new System.EventHandler(this.simpleOrderListItemCtrl4_Click);
            this.simpleOrderListItemCtrl4.DoubleClick += new System.EventHandler(this.simpleOrderListItemCtrl4_OnDetailButtonClick);
            // 
            // simpleOrderListItemCtrl5
            // 
            this.simpleOrderListItemCtrl5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.simpleOrderListItemCtrl5.Hilighted = false;
            this.simpleOrderListItemCtrl5.IdentifierForControl = "simpleOrderListItemCtrl5";
            this.simpleOrderListItemCtrl5.LocalizedCoordsLanguage = "";
            this.simpleOrderListItemCtrl5.Location = new System.Drawing.Point(21, 439);
            this.simpleOrderListItemCtrl5.Name = "simpleOrderListItemCtrl5";
            this.simpleOrderListItemCtrl5.OrderIndex = -1;
            this.simpleOrderListItemCtrl5.Size = new System.Drawing.Size(960, 60);
            this.simpleOrderListItemCtrl5.StaticContentControl = true;
            this.simpleOrderListItemCtrl5.TabIndex = 331;
            this.simpleOrderListItemCtrl5.OnDetailButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl5_OnDetailButtonClick);
            this.simpleOrderListItemCtrl5.OnDeleteButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl5_OnDeleteButtonClick);
            this.simpleOrderListItemCtrl5.OnTopOfQueueButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl5_OnTopOfQueueButtonClick);
            this.simpleOrderListItemCtrl5.OnPrintTrackingLabelButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl5_OnPrintTrackingLabelButtonClick);
            this.simpleOrderListItemCtrl5.OnPrintInvoiceButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl5_OnPrintInvoiceButtonClick);
            this.simpleOrderListItemCtrl5.OnMakeoverButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl5_OnMakeoverButtonClick);
            this.simpleOrderListItemCtrl5.OnReleaseOrderButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl5_OnReleaseOrderButtonClick);
            this.simpleOrderListItemCtrl5.Click += new System.EventHandler(this.simpleOrderListItemCtrl5_Click);
            this.simpleOrderListItemCtrl5.DoubleClick += new System.EventHandler(this.simpleOrderListItemCtrl5_OnDetailButtonClick);
            // 
            // simpleOrderListItemCtrl6
            // 
            this.simpleOrderListItemCtrl6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.simpleOrderListItemCtrl6.Hilighted = false;
            this.simpleOrderListItemCtrl6.IdentifierForControl = "simpleOrderListItemCtrl6";
            this.simpleOrderListItemCtrl6.LocalizedCoordsLanguage = "";
            this.simpleOrderListItemCtrl6.Location = new System.Drawing.Point(21, 501);
            this.simpleOrderListItemCtrl6.Name = "simpleOrderListItemCtrl6";
            this.simpleOrderListItemCtrl6.OrderIndex = -1;
            this.simpleOrderListItemCtrl6.Size = new System.Drawing.Size(960, 60);
            this.simpleOrderListItemCtrl6.StaticContentControl = true;
            this.simpleOrderListItemCtrl6.TabIndex = 332;
            this.simpleOrderListItemCtrl6.OnDetailButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl6_OnDetailButtonClick);
            this.simpleOrderListItemCtrl6.OnDeleteButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl6_OnDeleteButtonClick);
            this.simpleOrderListItemCtrl6.OnTopOfQueueButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl6_OnTopOfQueueButtonClick);
            this.simpleOrderListItemCtrl6.OnPrintTrackingLabelButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl6_OnPrintTrackingLabelButtonClick);
            this.simpleOrderListItemCtrl6.OnPrintInvoiceButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl6_OnPrintInvoiceButtonClick);
            this.simpleOrderListItemCtrl6.OnMakeoverButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl6_OnMakeoverButtonClick);
            this.simpleOrderListItemCtrl6.OnReleaseOrderButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl6_OnReleaseOrderButtonClick);
            this.simpleOrderListItemCtrl6.Click += new System.EventHandler(this.simpleOrderListItemCtrl6_Click);
            this.simpleOrderListItemCtrl6.DoubleClick += new System.EventHandler(this.simpleOrderListItemCtrl6_OnDetailButtonClick);
            // 
            // simpleOrderListItemCtrl7
            // 
            this.simpleOrderListItemCtrl7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.simpleOrderListItemCtrl7.Hilighted = false;
            this.simpleOrderListItemCtrl7.IdentifierForControl = "simpleOrderListItemCtrl7";
            this.simpleOrderListItemCtrl7.LocalizedCoordsLanguage = "";
            this.simpleOrderListItemCtrl7.Location = new System.Drawing.Point(21, 563);
            this.simpleOrderListItemCtrl7.Name = "simpleOrderListItemCtrl7";
            this.simpleOrderListItemCtrl7.OrderIndex = -1;
            this.simpleOrderListItemCtrl7.Size = new System.Drawing.Size(960, 60);
            this.simpleOrderListItemCtrl7.StaticContentControl = true;
            this.simpleOrderListItemCtrl7.TabIndex = 333;
            this.simpleOrderListItemCtrl7.OnDetailButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl7_OnDetailButtonClick);
            this.simpleOrderListItemCtrl7.OnDeleteButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl7_OnDeleteButtonClick);
            this.simpleOrderListItemCtrl7.OnTopOfQueueButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl7_OnTopOfQueueButtonClick);
            this.simpleOrderListItemCtrl7.OnPrintTrackingLabelButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl7_OnPrintTrackingLabelButtonClick);
            this.simpleOrderListItemCtrl7.OnPrintInvoiceButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl7_OnPrintInvoiceButtonClick);
            this.simpleOrderListItemCtrl7.OnMakeoverButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl7_OnMakeoverButtonClick);
            this.simpleOrderListItemCtrl7.OnReleaseOrderButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl7_OnReleaseOrderButtonClick);
            this.simpleOrderListItemCtrl7.Click += new System.EventHandler(this.simpleOrderListItemCtrl7_Click);
            this.simpleOrderListItemCtrl7.DoubleClick += new System.EventHandler(this.simpleOrderListItemCtrl7_OnDetailButtonClick);
            // 
            // simpleOrderListItemCtrl8
            // 
            this.simpleOrderListItemCtrl8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.simpleOrderListItemCtrl8.Hilighted = false;
            this.simpleOrderListItemCtrl8.IdentifierForControl = "simpleOrderListItemCtrl8";
            this.simpleOrderListItemCtrl8.LocalizedCoordsLanguage = "";
            this.simpleOrderListItemCtrl8.Location = new System.Drawing.Point(21, 625);
            this.simpleOrderListItemCtrl8.Name = "simpleOrderListItemCtrl8";
            this.simpleOrderListItemCtrl8.OrderIndex = -1;
            this.simpleOrderListItemCtrl8.Size = new System.Drawing.Size(960, 60);
            this.simpleOrderListItemCtrl8.StaticContentControl = true;
            this.simpleOrderListItemCtrl8.TabIndex = 334;
            this.simpleOrderListItemCtrl8.OnDetailButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl8_OnDetailButtonClick);
            this.simpleOrderListItemCtrl8.OnDeleteButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl8_OnDeleteButtonClick);
            this.simpleOrderListItemCtrl8.OnTopOfQueueButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl8_OnTopOfQueueButtonClick);
            this.simpleOrderListItemCtrl8.OnPrintTrackingLabelButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl8_OnPrintTrackingLabelButtonClick);
            this.simpleOrderListItemCtrl8.OnPrintInvoiceButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl8_OnPrintInvoiceButtonClick);
            this.simpleOrderListItemCtrl8.OnMakeoverButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl8_OnMakeoverButtonClick);
            this.simpleOrderListItemCtrl8.OnReleaseOrderButtonClick += new System.EventHandler(this.simpleOrderListItemCtrl8_OnReleaseOrderButtonClick);
            this.simpleOrderListItemCtrl8.Click += new System.EventHandler(this.simpleOrderListItemCtrl8_Click);
            this.simpleOrderListItemCtrl8.DoubleClick += new System.EventHandler(this.simpleOrderListItemCtrl8_OnDetailButtonClick);
            // 
            // imgChartRule
            // 
            this.imgChartRule.DatabaseKey = "FormSimpleOrdersBase.imgchartRule";
            this.imgChartRule.IdentifierForControl = "FormSimpleOrdersBase.imgchartRule";
            this.imgChartRule.Location = new System.Drawing.Point(20, 190);
            this.imgChartRule.Name = "imgChartRule";
            this.imgChartRule.Size = new System.Drawing.Size(985, 560);
            this.imgChartRule.StaticContentControl = false;
            this.imgChartRule.TabIndex = 336;
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(733, 95);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(220, 23);
            this.txtSearch.TabIndex = 338;
            this.txtSearch.Click += new System.EventHandler(this.txtSearch_Click);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // btnDeleteSearch
            // 
            this.btnDeleteSearch.DatabaseKey = "FormSimpleOrdersBase.btnDeleteSearch";
            this.btnDeleteSearch.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteSearch.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.btnDeleteSearch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDeleteSearch.Hilighted = false;
            this.btnDeleteSearch.IdentifierForControl = null;
            this.btnDeleteSearch.Location = new System.Drawing.Point(958, 95);
            this.btnDeleteSearch.Name = "btnDeleteSearch";
            this.btnDeleteSearch.SecureLogging = false;
            this.btnDeleteSearch.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteSearch.StaticContentControl = true;
            this.btnDeleteSearch.TabIndex = 339;
            this.btnDeleteSearch.Text = null;
            this.btnDeleteSearch.TextAlignLocked = false;
            this.btnDeleteSearch.TextColorKey = "";
            this.btnDeleteSearch.TextDatabaseKey = "";
            this.btnDeleteSearch.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.btnDeleteSearch.TextMargin = 0;
            this.btnDeleteSearch.TextOpacity = ((byte)(255));
            this.btnDeleteSearch.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDeleteSearch.TextUseParentText = false;
            this.btnDeleteSearch.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDeleteSearch.Click += new System.EventHandler(this.btnDeleteSearch_Click);
            // 
            // FormSimpleOrdersBase
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnDeleteSearch);
            this.Controls.Add(this.btnScrollUp);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.btnScrollDown);
            this.Controls.Add(this.btnScrollScrubber);
            this.Controls.Add(this.imgScrollbar);
            this.Controls.Add(this.simpleOrderListItemCtrl8);
            this.Controls.Add(this.simpleOrderListItemCtrl7);
            this.Controls.Add(this.simpleOrderListItemCtrl6);
            this.Controls.Add(this.simpleOrderListItemCtrl5);
            this.Controls.Add(this.simpleOrderListItemCtrl4);
            this.Controls.Add(this.simpleOrderListItemCtrl3);
            this.Controls.Add(this.simpleOrderListItemCtrl2);
            this.Controls.Add(this.simpleOrderListItemCtrl1);
            this.Controls.Add(this.imgChartRule);
            this.Controls.Add(this.imgColumnHeaders);
            this.Controls.Add(this.btnActive);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.imgSearch);
            this.Controls.Add(this.btnNetwork);
            this.Controls.Add(this.btnCompleted);
            this.Name = "FormSimpleOrdersBase";
            this.Text = "FormSimpleOrdersBase";
            this.Controls.SetChildIndex(this.btnCompleted, 0);
            this.Controls.SetChildIndex(this.btnNetwork, 0);
            this.Controls.SetChildIndex(this.imgSearch, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.Controls.SetChildIndex(this.btnActive, 0);
            this.Controls.SetChildIndex(this.lblTools, 0);
            this.Controls.SetChildIndex(this.lblSetup, 0);
            this.Controls.SetChildIndex(this.btnSetup, 0);
            this.Controls.SetChildIndex(this.btnOrders, 0);
            this.Controls.SetChildIndex(this.btnSystemInfo, 0);
            this.Controls.SetChildIndex(this.btnTools, 0);
            this.Controls.SetChildIndex(this.imgColumnHeaders, 0);
            this.Controls.SetChildIndex(this.imgChartRule, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl1, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl2, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl3, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl4, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl5, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl6, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl7, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl8, 0);
            this.Controls.SetChildIndex(this.imgScrollbar, 0);
            this.Controls.SetChildIndex(this.btnScrollScrubber, 0);
            this.Controls.SetChildIndex(this.btnScrollDown, 0);
            this.Controls.SetChildIndex(this.txtSearch, 0);
            this.Controls.SetChildIndex(this.btnScrollUp, 0);
            this.Controls.SetChildIndex(this.btnDeleteSearch, 0);
            this.Controls.SetChildIndex(this.btnOrderTracker, 0);
            this.Controls.SetChildIndex(this.lblOrderTracker, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region Kiosk View Transition methods
        /// <summary>
        /// Lets the base form run its own activation first, then rebuilds this screen's state from
        /// the controller.
        /// </summary>
        public override void KioskViewActivated()
        {
            base.KioskViewActivated();
            ActivateView();
       }

        /// <summary>
        /// Brings the screen in line with the controller's current queue. It re-locks private
        /// orders when needed, supplies the search placeholder and shows or hides the network tab.
        /// It then highlights the current tab, sets which row buttons apply, reloads the
        /// collections and re-runs a stored search. Everything sits in one try block, so a failure
        /// midway is logged and the later steps are skipped.
        /// </summary>
        private void ActivateView()
        {
            try
            {
                MyController.EnteringForm();
                // Private completed orders are re-locked on every activation except the one right
                // after DetailsButtonClicked or MakeoverButtonClicked has set _saveUnlockedOrders.
                if (!_saveUnlockedOrders)
                    MyController.ResetPrivacyOnCompletedCollection();
                // Cleared at once so the exemption covers a single activation only.
                _saveUnlockedOrders = false;
                // An empty controller search string is replaced by the localized placeholder text.
                // DoSearch and RefreshView recognise that text and never search for it.
                if (MyController.SearchString.Length <= 0)
                {
                    // on activation, display search string
                    MyController.SearchString =
                        MediaSupport.Instance.GetTextString("FormSimpleOrdersBase.txtSearch");
                }

                if (!MySimpleController.DisplayNetworkBtn)
                {
                    btnNetwork.Visible = false;
                }
                else
                {
                    btnNetwork.Visible = true;
                }

                // These three steps open the repaint path: DisplayActive needs _bDisplayActive and
                // a matching _activeView, and the timer drives the repaints that follow.
                _bDisplayActive = true;
                _activeView = MyController.OrderView;
                _timerRefresh.Start();
                // Hilight the correct button
                btnActive.Hilighted = false;
                // All three tabs are reset to the plain style first, so only the tab chosen by the
                // switch below ends up highlighted.
                btnActive.TextColorKey = "Text.SimpleLabels";
                btnActive.TextFontCategory = TextCategory.SimpleLabels;
                btnCompleted.Hilighted = false;
                btnCompleted.TextColorKey = "Text.SimpleLabels";
                btnCompleted.TextFontCategory = TextCategory.SimpleLabels;
                btnNetwork.Hilighted = false;
                btnNetwork.TextColorKey = "Text.SimpleLabels";
                btnNetwork.TextFontCategory = TextCategory.SimpleLabels;
                // The default branch covers ActiveOrders and any other view value. The completed
                // tab's image key becomes tabRight for the active queue and tabLeft for the
                // network queue, and is left as it was for the completed queue.
                switch (MyController.OrderView)
                {
                    default:
                        btnActive.Hilighted = true;
                        btnActive.TextColorKey = "Text.White";
                        btnActive.TextFontCategory = TextCategory.SimpleMedium;
                        btnCompleted.DatabaseKey = "FormSimpleOrdersBase.tabRight";
                        break;
                    case DPSOrderView.CompletedOrders:
                        btnCompleted.Hilighted = true;
                        btnCompleted.TextColorKey = "Text.White";
                        btnCompleted.TextFontCategory = TextCategory.SimpleMedium;
                        break;
                    case DPSOrderView.NetworkOrders:
                        btnNetwork.Hilighted = true;
                        btnNetwork.TextColorKey = "Text.White";
                        btnNetwork.TextFontCategory = TextCategory.SimpleMedium;
                        btnCompleted.DatabaseKey = "FormSimpleOrdersBase.tabLeft";
                        break;
                }
                // Update the list control buttons for the newly selected order queue
                for (int xx = 0; xx < _arrListItems.Length; xx++)
                {
                    // Each row action belongs to one queue: top-of-queue to active, makeover and
                    // both print buttons to completed, and release to network. The print buttons
                    // additionally need the controller's ShowPrintLabelBtn or ShowPrintInvoiceBtn
                    // to return true.
                    _arrListItems[xx].TopOfQueueVisible = DPSOrderView.ActiveOrders == MyController.OrderView;
                    _arrListItems[xx].MakeoverButtonVisible = DPSOrderView.CompletedOrders == MyController.OrderView;
                    _arrListItems[xx].ReleaseOrderButtonVisible = DPSOrderView.NetworkOrders == MyController.OrderView;
                    _arrListItems[xx].PrintTrackingButtonVisible = DPSOrderView.CompletedOrders == MyController.OrderView &&
                                                                 MyController.ShowPrintLabelBtn();
                    _arrListItems[xx].PrintInvoiceButtonVisible = DPSOrderView.CompletedOrders == MyController.OrderView &&
                                                                MyController.ShowPrintInvoiceBtn();
                }
                // Collections are refreshed before the selection helper is built over them, so the
                // helper starts from the current list and any earlier selection is dropped.
                MyController.UpdateCollections();
                _cSelected = new OrderSelectionHelper(MyController.GetOrders(), _log);
                // Puts the stored search string back into the text box and re-runs it. DoSearch
                // itself ignores empty or placeholder text.
                if (MyController.SearchString.Length > 0)
                {
                    txtSearch.Text = MyController.SearchString;
                    DoSearch();
                }

            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while activating the view. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// A reactivation repeats the full ActivateView only when simple mode is on; otherwise only
        /// the base class reacts.
        /// </summary>
        public override void KioskViewReActivated()
        {
            base.KioskViewReActivated();
            if(DPS.AppObjects.SimpleModeHelper.Instance.SimpleModeOn)
                ActivateView();
        }

        /// <summary>
        /// Closes the repaint path and stops the refresh timer. The network-order timer keeps
        /// running.
        /// </summary>
        public override void KioskViewSuspended()
        {
            base.KioskViewSuspended();
            _bDisplayActive = false;
            _timerRefresh.Stop();
        }
        #endregion

        #region Order View Methods
        protected void btnActive_Click(object sender, System.EventArgs e)
        {
            SwitchQueue(DPSOrderView.ActiveOrders);
        }
        protected void btnCompleted_Click(object sender, System.EventArgs e)
        {
            SwitchQueue(DPSOrderView.CompletedOrders);
        }
        private void btnNetwork_Click(object sender, System.EventArgs e)
        {
            SwitchQueue(DPSOrderView.NetworkOrders);
        }

        /// <summary>
        /// Ignores a request for the queue already shown. Otherwise it stops the refresh timer and
        /// scrolls back to the top before asking the controller to navigate. ActivateView is where
        /// the timer is started again.
        /// </summary>
        protected void SwitchQueue(DPSOrderView eQueue)
        {
            try
            {
                if (eQueue == MyController.OrderView) { return; }
                _timerRefresh.Stop();
                _nFirstItem = 0;
                MyController.NavigateView(eQueue);
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while switching the displayed order queue. {0}", ex.ToString());
            }
        }
        #endregion

        #region Refresh Display Methods
        /// <summary>
        /// Handles each refresh tick and restarts the timer at the end of the pass. During a
        /// scrubber drag it returns before stopping the timer, so ticks keep arriving and are
        /// skipped until the drag ends.
        /// </summary>
        private void OnRefreshTimerTick(Object myObject, EventArgs myEventArgs)
        {
            try
            {
                // stop the timer to keep from generating stack overflow during excessive processing
                if (_bVScrolling) { return; }
                _timerRefresh.Stop();

                // every n times, check that orders still exist
                if (_nOrderExistsCount++ >= 60) // 1 minute
                {
                    // The post-increment compares the old count. Ticks seeing 0 through 59 skip;
                    // the tick that sees 60 runs the check and resets the counter to 0. At the
                    // default 1000 ms interval, that is about every 61 seconds.
                    MyController.CheckActiveOrdersExist();
                    _nOrderExistsCount = 0;
                }

                // When the collection flags a change, a stored search is re-applied first so the
                // repaint shows the filtered list. The flag is cleared only after RefreshView has
                // run. A progress-only change in the active queue goes to the lighter
                // DisplayProgressUpdates hook instead.
                if (MyController.GetOrders().RefreshRequired)
                {
                    if (MyController.UseSearchString)
                    {
                        MyController.FindOrders(MyController.SearchString, true);
                    }
                    RefreshView();
                    MyController.GetOrders().RefreshRequired = false;
                }
                else if (DPSOrderView.ActiveOrders == MyController.OrderView && MyController.GetOrders().ProgressUpdated)
                {
                    DisplayProgressUpdates();
                }

                // If anything occurred that required a change in poster printer availability then update
                if (SimpleAlertHandler.Instance.RefreshRequired)
                {
                    // Only reached when the alert handler asks for a refresh. The method is empty
                    // here and exists for subclasses.
                    SetPosterPrinterAvailablity();
                }

                // Alerts are checked on every completed tick, whether or not the order list
                // changed.
                SimpleAlertHandler.Instance.CheckForAlerts();
                _timerRefresh.Start();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while processing a timer click event. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Makes the same tab-image choice as RefreshView, but every second and whether or not the
        /// view is active. Unlike RefreshView, it leaves the button's Name unchanged.
        /// </summary>
        private void OnNetworkOrderTimerTick(Object myObject, EventArgs myEventArgs)
        {
            if (MyController.EnableNetworkBtn)
            {
                btnNetwork.DatabaseKey = "FormSimpleOrdersBase.tabRightWithOrder";
            }
            else
            {
                btnNetwork.DatabaseKey = "FormSimpleOrdersBase.tabRight";
            }
        }
        #endregion

        #region Search Functions
        /// <summary>
        /// Runs a search, then repaints. Because btnSearch is the form's AcceptButton, pressing
        /// Enter in the search box takes this path too.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            DoSearch();
            RefreshView();
        }
        /// <summary>
        /// Searches only for non-empty text that differs from the localized placeholder. The text
        /// is then stored as the controller's search string even when nothing matched, after the
        /// user dismisses the notice.
        /// </summary>
        private void DoSearch()
        {
            // if other than the default search text, search for it
            if (txtSearch.Text.Length > 0 && !txtSearch.Text.Equals(MediaSupport.Instance.GetTextString("FormSimpleOrdersBase.txtSearch")))
            {
                MyController.FindOrders(txtSearch.Text, true);
                // Zero results after FindOrders shows a one-button notice whose localized message
                // has the search text inserted.
                if (MyController.GetOrderCount() <= 0)
                {
                    SimpleDialogHelper searchAlert = new SimpleDialogHelper();
                    searchAlert.TitleText = "";
                    searchAlert.LabelDatabaseKeys = "Common.OK";
                    searchAlert.LabelColorKeys = "Text.White";
                    searchAlert.ButtonDatabaseKeys = "SimpleDialog.Button.Primary";
                    searchAlert.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
                    searchAlert.MessageText = String.Format(MediaSupport.Instance.GetTextString("FormSimpleOrdersBase.msgNoOrdersFound"), txtSearch.Text);
                    searchAlert.ShowDialog();
                }
                MyController.SearchString = txtSearch.Text;
            }
        }

        /// <summary>
        /// Clearing the box fires TextChanged, which empties the controller's search string.
        /// RefreshView then sees the empty box, clears the search and puts the placeholder back.
        /// </summary>
        private void btnDeleteSearch_Click(object sender, System.EventArgs e)
        {
            MyController.ClearSearch();
            txtSearch.Clear();
            RefreshView();
        }

        /// <summary>
        /// Selects the whole placeholder on click, so the first keystroke replaces it.
        /// </summary>
        private void txtSearch_Click(object sender, System.EventArgs e)
        {
            if (txtSearch.Text.Equals(MediaSupport.Instance.GetTextString("FormSimpleOrdersBase.txtSearch")))
            {
                txtSearch.SelectAll();
            }
        }

        /// <summary>
        /// Copies every edit into the controller without searching; the search runs only through
        /// DoSearch. Assignments to txtSearch.Text elsewhere in this class also pass through here.
        /// </summary>
        private void txtSearch_TextChanged(object sender, System.EventArgs e)
        {
            MyController.SearchString = txtSearch.Text;
        }

        #endregion
        #region Select Order Methods

        /// <summary>
        /// Each row click maps its slot to an order index by adding the scroll offset. With
        /// _nFirstItem at 5, the third row selects order 7.
        /// </summary>
        private void simpleOrderListItemCtrl1_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(_nFirstItem);
        }
        private void simpleOrderListItemCtrl2_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(_nFirstItem + 1);
        }
        private void simpleOrderListItemCtrl3_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(_nFirstItem + 2);
        }
        private void simpleOrderListItemCtrl4_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(_nFirstItem + 3);
        }
        private void simpleOrderListItemCtrl5_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(_nFirstItem + 4);
        }
        private void simpleOrderListItemCtrl6_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(_nFirstItem + 5);
        }
        private void simpleOrderListItemCtrl7_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(_nFirstItem + 6);
        }
        private void simpleOrderListItemCtrl8_Click(object sender, System.EventArgs e)
        {
            SetOrderSelection(_nFirstItem + 7);
        }

        /// <summary>
        /// Out-of-range indices, such as a click on an empty row below the last order, are ignored
        /// with no repaint. Valid indices are selected, and the view repaints to show the
        /// highlight.
        /// </summary>
        protected void SetOrderSelection(int nOrder)
        {
            if (nOrder < 0 || nOrder >= MyController.GetOrderCount()) { return; }
            _cSelected.SetSelection(nOrder);
            RefreshView();
        }

        /// <summary>
        /// Gives each row's buttons a name carrying the 1-based row number, such as btnDetails3. It
        /// then sets each row's highlight to match the selection helper for the order the row
        /// shows, writing Hilighted only when the value changes.
        /// </summary>
        private void RefreshSelection()
        {
            try
            {
                // Display the treatment for the selected order
                for (int xx = 0; xx < _nDisplayItems; xx++)
                {
                    // create unique names for the fields in the list item control
                    int nzz = xx + 1;
                    _arrListItems[xx].btnDetails.Name = "btnDetails" + nzz.ToString();
                    _arrListItems[xx].btnDelete.Name = "btnDelete" + nzz.ToString();
                    _arrListItems[xx].btnMakeover.Name = "btnMakeover" + nzz.ToString();
                    _arrListItems[xx].btnPrintInvoice.Name = "btnPrintInvoice" + nzz.ToString();
                    _arrListItems[xx].btnPrintTracking.Name = "btnPrintTracking" + nzz.ToString();
                    _arrListItems[xx].btnReleaseOrder.Name = "btnReleaseOrder" + nzz.ToString();
                    _arrListItems[xx].btnTopOfQueue.Name = "btnTopOfQueue" + nzz.ToString();

                    if (_cSelected.IsSelected(xx + _nFirstItem))
                    {
                        if (!_arrListItems[xx].Hilighted)
                        {
                            _arrListItems[xx].Hilighted = true;
                        }
                    }
                    else
                    {
                        if (_arrListItems[xx].Hilighted)
                        {
                            _arrListItems[xx].Hilighted = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while refreshing the view after a selection change. {0}", ex.ToString());
            }
        }
        #endregion
        #region Order List Item Click Events

        /// <summary>
        /// Each row's DoubleClick is wired to the same handler, so double-clicking a row opens
        /// details exactly like its details button.
        /// </summary>
        private void simpleOrderListItemCtrl1_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(_nFirstItem);
        }
        private void simpleOrderListItemCtrl2_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(_nFirstItem + 1);
        }
        private void simpleOrderListItemCtrl3_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(_nFirstItem + 2);
        }
        private void simpleOrderListItemCtrl4_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(_nFirstItem + 3);
        }
        private void simpleOrderListItemCtrl5_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(_nFirstItem + 4);
        }
        private void simpleOrderListItemCtrl6_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(_nFirstItem + 5);
        }
        private void simpleOrderListItemCtrl7_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(_nFirstItem + 6);
        }
        private void simpleOrderListItemCtrl8_OnDetailButtonClick(object sender, System.EventArgs e)
        {
            DetailsButtonClicked(_nFirstItem + 7);
        }
        
        /// <summary>
        /// Selects the order first because CanAccessOrder reads it from _cSelected. Only when
        /// access is granted is _saveUnlockedOrders set and the controller asked for details. A
        /// refused or cancelled PIN leaves the screen as it was.
        /// </summary>
        protected virtual void DetailsButtonClicked(int nOrder)
        {
            SetOrderSelection(nOrder);
            if (CanAccessOrder())
            {
                _saveUnlockedOrders = true;
                MyController.DetailsBtnClicked(nOrder);
            }
        }

        /// <summary>
        /// Read from configuration on each access, with a default of 5. It serves both as the
        /// delete threshold and as the limit shown in the PIN warning.
        /// </summary>
        protected int IncorrectPinChecks
        {
            get
            {
                return Cfg.GetInt("CompletedOrderPrivacySettings\\", "IncorrectPinChecks", 5);
            }
        }

        // accessing a private completed order requires its pin.
        // after too many wrong entries (default 5) the order is forcefully deleted.
        // the number of incorrect entries is remembered per pin when the dialog is cancelled.
        protected bool CanAccessOrder()
        {
            // Access is granted unless every gate applies: the privacy setting is enabled, the
            // completed queue is shown, the selected item is a private DPSOrderInfo and it carries
            // a non-empty PIN. Only then is the PIN dialog shown.
            bool canAccess = true;
            if (Cfg.GetBool("CompletedOrderPrivacySettings\\", "IsEnabled", false) && MyController.OrderView == DPSOrderView.CompletedOrders)
            {
                var order = _cSelected.GetSelectedOrder() as DPSOrderInfo;
                if (order != null&&order.IsOrderPrivate)
                {
                    var orderPin = order.CompletedOrderPin;
                    if (!string.IsNullOrEmpty(orderPin))
                    {
                        // Restores the number of wrong entries left from earlier cancelled dialogs
                        // for this PIN. A PIN with no entry starts at 0.
                        if (_completedOrdersPinEntriesTracker.ContainsKey(orderPin))
                        {
                            _incorrectPins = _completedOrdersPinEntriesTracker[orderPin];
                        }
                        else
                        {
                            _incorrectPins = 0;
                        }
                        
                        if (LaunchPinDialog(orderPin, order))
                            canAccess = true;
                        else
                        {
                            canAccess = false;
                        }
                    }
                }
            }
            return canAccess;
        }

        /// <summary>
        /// Shows the PIN dialog and returns whether the right PIN was entered. A correct PIN clears
        /// the count, removes the tracker entry and marks the order not private. A wrong PIN either
        /// deletes the order at the limit or reopens the dialog by calling itself. Cancel stores
        /// the current count under the PIN, and any other dialog result returns false.
        /// </summary>
        protected bool LaunchPinDialog(string pin,DPSOrderInfo order)
        {
            _correctPinEntered = false;
            var dialog = new FormPinEntryDialog();
            dialog.SetSimpleMode(true);
            dialog.SetPromptText("Keyboard.CompletedOrderPinPrompt");

            DialogResult result;
            // From the second attempt on, the warning shows the wrong count and the limit, for
            // example 2 and 5.
            if (_incorrectPins > 0)
            {
                var warning = _mm.GetTextStringSubst("Keyboard.CompletedOrderPinPrompt.Warning",
                                                     new[]
                                                         {_incorrectPins.ToString(),
                                                          IncorrectPinChecks.ToString()});
                dialog.SetWarningText(warning);
            }
            result = dialog.ShowDialog();
            if (DialogResult.OK == result)
            {
                var enteredPin = dialog.GetPlainText();
                // string.Equals makes the comparison exact and case-sensitive.
                if (pin.Equals(enteredPin))
                {
                    _incorrectPins = 0;
                    _correctPinEntered = true;
                    // Clearing the flag on the order object lets the next RefreshView show the row
                    // as not private.
                    order.IsOrderPrivate = false;
                    if (_completedOrdersPinEntriesTracker.ContainsKey(pin))
                    {
                        _completedOrdersPinEntriesTracker.Remove(pin);
                    }
                }
                else
                {
                    // Trace with a limit of 5 and a stored count of 3. A wrong entry makes 4,
                    // which is below the limit, so the dialog reopens with the warning. Another
                    // wrong entry makes 5, which reaches the limit, so the count resets to 0 and
                    // the order is deleted.
                    _incorrectPins++;
                    _correctPinEntered = false;
                    if (_incorrectPins >= IncorrectPinChecks)
                    {
                        _incorrectPins = 0;
                        // ForceDelete uses the selection made in DetailsButtonClicked or
                        // MakeoverButtonClicked. _correctPinEntered stays false, so the caller is
                        // refused access.
                        ForceDelete(order);
                    }
                    else
                    {
                        dialog = null;
                        // The recursive call's return value is not read. Its result reaches this
                        // frame through _correctPinEntered, which this frame then returns.
                        LaunchPinDialog(pin, order);
                    }
                }
            }
            else if (DialogResult.Cancel == result)
            {
                // Remembers the count, so a later attempt with the same PIN continues from it
                // instead of starting over.
                if (!_completedOrdersPinEntriesTracker.ContainsKey(pin))
                {
                    _completedOrdersPinEntriesTracker.Add(pin,_incorrectPins);
                }
                else
                {
                    _completedOrdersPinEntriesTracker[pin] = _incorrectPins;
                }
                _correctPinEntered = false;
            }

            dialog = null;
            return _correctPinEntered;
        }
        #endregion
        #region Order List Item Delete Methods

        private void simpleOrderListItemCtrl1_OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            DeleteOrder(_nFirstItem);
        }
        private void simpleOrderListItemCtrl2_OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            DeleteOrder(_nFirstItem + 1);
        }
        private void simpleOrderListItemCtrl3_OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            DeleteOrder(_nFirstItem + 2);
        }
        private void simpleOrderListItemCtrl4_OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            DeleteOrder(_nFirstItem + 3);
        }
        private void simpleOrderListItemCtrl5_OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            DeleteOrder(_nFirstItem + 4);
        }
        private void simpleOrderListItemCtrl6_OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            DeleteOrder(_nFirstItem + 5);
        }
        private void simpleOrderListItemCtrl7_OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            DeleteOrder(_nFirstItem + 6);
        }
        private void simpleOrderListItemCtrl8_OnDeleteButtonClick(object sender, System.EventArgs e)
        {
            DeleteOrder(_nFirstItem + 7);
        }

        /// <summary>
        /// Selects the order, then asks for confirmation in a two-button dialog whose first button
        /// is Cancel, so any other ButtonPressed value deletes. The alert queue is paused while the
        /// dialog is up. If it cannot be paused, the method returns without asking.
        /// </summary>
        protected void DeleteOrder(int nOrder)
        {
            try
            {
                SetOrderSelection(nOrder);
                SimpleDialogHelper dlg = new SimpleDialogHelper();
                dlg.TitleDatabaseKey = "FormPreviewOrder.lblDeleteOrder";
                dlg.LabelDatabaseKeys = "Common.Cancel,Common.OK";
                dlg.LabelColorKeys = "Text.BlueButton,Text.White";
                dlg.ButtonDatabaseKeys = "SimpleDialog.Button.Secondary,SimpleDialog.Button.Primary";
                dlg.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
                dlg.MessageDatabaseKey = "FormManageOrders.msgConfirmDelete";
                if (!SimpleAlertHandler.Instance.PauseAlertQueue(true)) { return; } // alert queue is locked
                dlg.ShowDialog();
                // Deleting clears the selection, so no highlight is left on whichever order moves
                // into the deleted order's slot.
                if (dlg.ButtonPressed != 0)
                {
                    MyController.DeleteBtnClicked(nOrder);
                    _cSelected.ClearSelection();
                    RefreshView();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while deleting an order. {0}", ex.ToString());
            }
            // make sure queue gets unlocked
            if (SimpleAlertHandler.Instance.AlertQueuePaused)
            {
                // Runs after the try block even when the delete threw, because the catch swallows
                // the exception. Only the early return when pausing fails skips it.
                SimpleAlertHandler.Instance.PauseAlertQueue(false);
            }
        }

        /// <summary>
        /// Removes every listed order that DPSOrderInfo.Equals reports as equal to the given one,
        /// then clears the selection and repaints. Nothing happens when no order is selected.
        /// </summary>
        protected void ForceDelete(DPSOrderInfo order)
        {
            try
            {
                if (_cSelected.CountSelected <= 0) { return; }
                // Walks from the last index down, so if a delete removes entries, the indices
                // still to be visited are not shifted.
                for (int xx = MyController.GetOrderCount() - 1; xx >= 0; xx--)
                {
                    // A try block per index lets one failing comparison or delete be logged while
                    // the loop carries on.
                    try
                    {
                        if (order.Equals(MyController.GetOrderInfo(xx)))
                            MyController.DeleteBtnClicked(xx);
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("An error occurred while processing a delete request for order number {0}. {1}", order.OrderNumber, ex.ToString());
                    }
                }
                _cSelected.ClearSelection();
                RefreshView();
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while deleting requests. {0}", ex.ToString());
            }
        }
        #endregion
        #region Order List Item Print Label Methods

        private void simpleOrderListItemCtrl1_OnPrintTrackingLabelButtonClick(object sender, System.EventArgs e)
        {
            PrintLabelButtonClicked(_nFirstItem);
        }
        private void simpleOrderListItemCtrl2_OnPrintTrackingLabelButtonClick(object sender, System.EventArgs e)
        {
            PrintLabelButtonClicked(_nFirstItem + 1);
        }
        private void simpleOrderListItemCtrl3_OnPrintTrackingLabelButtonClick(object sender, System.EventArgs e)
        {
            PrintLabelButtonClicked(_nFirstItem + 2);
        }
        private void simpleOrderListItemCtrl4_OnPrintTrackingLabelButtonClick(object sender, System.EventArgs e)
        {
            PrintLabelButtonClicked(_nFirstItem + 3);
        }
        private void simpleOrderListItemCtrl5_OnPrintTrackingLabelButtonClick(object sender, System.EventArgs e)
        {
            PrintLabelButtonClicked(_nFirstItem + 4);
        }
        private void simpleOrderListItemCtrl6_OnPrintTrackingLabelButtonClick(object sender, System.EventArgs e)
        {
            PrintLabelButtonClicked(_nFirstItem + 5);
        }
        private void simpleOrderListItemCtrl7_OnPrintTrackingLabelButtonClick(object sender, System.EventArgs e)
        {
            PrintLabelButtonClicked(_nFirstItem + 6);
        }
        private void simpleOrderListItemCtrl8_OnPrintTrackingLabelButtonClick(object sender, System.EventArgs e)
        {
            PrintLabelButtonClicked(_nFirstItem + 7);
        }

        /// <summary>
        /// Reads the order number first so the log line can name it. The order is selected after
        /// printing, which also repaints. ActivateView makes print buttons visible only in the
        /// completed queue; this method does not check the view itself.
        /// </summary>
        protected void PrintLabelButtonClicked(int nOrder)
        {
            String strOrderNumber = "";
            try
            {
                strOrderNumber = MyController.GetOrderInfo(nOrder).OrderNumber;
                MyController.PrintLabelBtnClicked(nOrder);
                SetOrderSelection(nOrder);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while printing the tracking label for order number {0}. {1}", strOrderNumber, ex.ToString());
            }
        }
        #endregion
        #region Order List Item Print Invoice Methods

        private void simpleOrderListItemCtrl1_OnPrintInvoiceButtonClick(object sender, System.EventArgs e)
        {
            PrintInvoiceButtonClicked(_nFirstItem);
        }
        private void simpleOrderListItemCtrl2_OnPrintInvoiceButtonClick(object sender, System.EventArgs e)
        {
            PrintInvoiceButtonClicked(_nFirstItem + 1);
        }
        private void simpleOrderListItemCtrl3_OnPrintInvoiceButtonClick(object sender, System.EventArgs e)
        {
            PrintInvoiceButtonClicked(_nFirstItem + 2);
        }
        private void simpleOrderListItemCtrl4_OnPrintInvoiceButtonClick(object sender, System.EventArgs e)
        {
            PrintInvoiceButtonClicked(_nFirstItem + 3);
        }
        private void simpleOrderListItemCtrl5_OnPrintInvoiceButtonClick(object sender, System.EventArgs e)
        {
            PrintInvoiceButtonClicked(_nFirstItem + 4);
        }
        private void simpleOrderListItemCtrl6_OnPrintInvoiceButtonClick(object sender, System.EventArgs e)
        {
            PrintInvoiceButtonClicked(_nFirstItem + 5);
        }
        private void simpleOrderListItemCtrl7_OnPrintInvoiceButtonClick(object sender, System.EventArgs e)
        {
            PrintInvoiceButtonClicked(_nFirstItem + 6);
        }
        private void simpleOrderListItemCtrl8_OnPrintInvoiceButtonClick(object sender, System.EventArgs e)
        {
            PrintInvoiceButtonClicked(_nFirstItem + 7);
        }

        /// <summary>
        /// Unlike the label print, this method returns at once outside the completed queue.
        /// </summary>
        protected void PrintInvoiceButtonClicked(int nOrder)
        {
            if (DPSOrderView.CompletedOrders != MyController.OrderView) { return; }
            String strOrderNumber = "";
            try
            {
                strOrderNumber = MyController.GetOrderInfo(nOrder).OrderNumber;
                MyController.PrintInvoiceBtnClicked(nOrder);
                SetOrderSelection(nOrder);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while printing the invoice for order number {0}. {1}", strOrderNumber, ex.ToString());
            }
        }

        #endregion
        #region Order List Item Top of Queue Methods

        private void simpleOrderListItemCtrl1_OnTopOfQueueButtonClick(object sender, System.EventArgs e)
        {
            TopQueueButtonClicked(_nFirstItem);
        }
        private void simpleOrderListItemCtrl2_OnTopOfQueueButtonClick(object sender, System.EventArgs e)
        {
            TopQueueButtonClicked(_nFirstItem + 1);
        }
        private void simpleOrderListItemCtrl3_OnTopOfQueueButtonClick(object sender, System.EventArgs e)
        {
            TopQueueButtonClicked(_nFirstItem + 2);
        }
        private void simpleOrderListItemCtrl4_OnTopOfQueueButtonClick(object sender, System.EventArgs e)
        {
            TopQueueButtonClicked(_nFirstItem + 3);
        }
        private void simpleOrderListItemCtrl5_OnTopOfQueueButtonClick(object sender, System.EventArgs e)
        {
            TopQueueButtonClicked(_nFirstItem + 4);
        }
        private void simpleOrderListItemCtrl6_OnTopOfQueueButtonClick(object sender, System.EventArgs e)
        {
            TopQueueButtonClicked(_nFirstItem + 5);
        }
        private void simpleOrderListItemCtrl7_OnTopOfQueueButtonClick(object sender, System.EventArgs e)
        {
            TopQueueButtonClicked(_nFirstItem + 6);
        }
        private void simpleOrderListItemCtrl8_OnTopOfQueueButtonClick(object sender, System.EventArgs e)
        {
            TopQueueButtonClicked(_nFirstItem + 7);
        }

        /// <summary>
        /// Selects the order, asks the controller to move it, then repaints so the order's new
        /// place in the sorted list shows.
        /// </summary>
        protected void TopQueueButtonClicked(int nOrder)
        {
            String strOrderNumber = "";
            try
            {
                strOrderNumber = MyController.GetOrderInfo(nOrder).OrderNumber;
                SetOrderSelection(nOrder);
                MyController.TopQueueBtnClicked(nOrder);
                RefreshView();
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while processing a top of queue request for order number {0}. {1}", strOrderNumber, ex.ToString());
            }
        }
        #endregion
        #region Order List Item Makeover Methods

        private void simpleOrderListItemCtrl1_OnMakeoverButtonClick(object sender, System.EventArgs e)
        {
            MakeoverButtonClicked(_nFirstItem);
        }
        private void simpleOrderListItemCtrl2_OnMakeoverButtonClick(object sender, System.EventArgs e)
        {
            MakeoverButtonClicked(_nFirstItem + 1);
        }
        private void simpleOrderListItemCtrl3_OnMakeoverButtonClick(object sender, System.EventArgs e)
        {
            MakeoverButtonClicked(_nFirstItem + 2);
        }
        private void simpleOrderListItemCtrl4_OnMakeoverButtonClick(object sender, System.EventArgs e)
        {
            MakeoverButtonClicked(_nFirstItem + 3);
        }
        private void simpleOrderListItemCtrl5_OnMakeoverButtonClick(object sender, System.EventArgs e)
        {
            MakeoverButtonClicked(_nFirstItem + 4);
        }
        private void simpleOrderListItemCtrl6_OnMakeoverButtonClick(object sender, System.EventArgs e)
        {
            MakeoverButtonClicked(_nFirstItem + 5);
        }
        private void simpleOrderListItemCtrl7_OnMakeoverButtonClick(object sender, System.EventArgs e)
        {
            MakeoverButtonClicked(_nFirstItem + 6);
        }
        private void simpleOrderListItemCtrl8_OnMakeoverButtonClick(object sender, System.EventArgs e)
        {
            MakeoverButtonClicked(_nFirstItem + 7);
        }

        /// <summary>
        /// The makeover starts only in the completed queue and only after CanAccessOrder passes.
        /// _saveUnlockedOrders then keeps the unlocked order from being re-locked on the next
        /// activation.
        /// </summary>
        protected void MakeoverButtonClicked(int nOrder)
        {
            String strOrderNumber = "";
            try
            {
                if (DPSOrderView.CompletedOrders != MyController.OrderView) { return; }
                strOrderNumber = MyController.GetOrderInfo(nOrder).OrderNumber;
                SetOrderSelection(nOrder);
                if (CanAccessOrder())
                {
                    _saveUnlockedOrders = true;
                    MyController.MakeOverBtnClicked(nOrder);
                    RefreshView();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while processing a makeover request for order number {0}. {1}", strOrderNumber, ex.ToString());
            }
        }
        #endregion
        #region Order List Release Order Methods

        private void simpleOrderListItemCtrl1_OnReleaseOrderButtonClick(object sender, System.EventArgs e)
        {
            ReleaseOrderButtonClicked(_nFirstItem);
        }
        private void simpleOrderListItemCtrl2_OnReleaseOrderButtonClick(object sender, System.EventArgs e)
        {
            ReleaseOrderButtonClicked(_nFirstItem + 1);
        }
        private void simpleOrderListItemCtrl3_OnReleaseOrderButtonClick(object sender, System.EventArgs e)
        {
            ReleaseOrderButtonClicked(_nFirstItem + 2);
        }
        private void simpleOrderListItemCtrl4_OnReleaseOrderButtonClick(object sender, System.EventArgs e)
        {
            ReleaseOrderButtonClicked(_nFirstItem + 3);
        }
        private void simpleOrderListItemCtrl5_OnReleaseOrderButtonClick(object sender, System.EventArgs e)
        {
            ReleaseOrderButtonClicked(_nFirstItem + 4);
        }
        private void simpleOrderListItemCtrl6_OnReleaseOrderButtonClick(object sender, System.EventArgs e)
        {
            ReleaseOrderButtonClicked(_nFirstItem + 5);
        }
        private void simpleOrderListItemCtrl7_OnReleaseOrderButtonClick(object sender, System.EventArgs e)
        {
            ReleaseOrderButtonClicked(_nFirstItem + 6);
        }
        private void simpleOrderListItemCtrl8_OnReleaseOrderButtonClick(object sender, System.EventArgs e)
        {
            ReleaseOrderButtonClicked(_nFirstItem + 7);
        }

        /// <summary>
        /// Releases a network order and clears the selection, so no stale index stays highlighted
        /// after the list changes.
        /// </summary>
        protected void ReleaseOrderButtonClicked(int nOrder)
        {
            String strOrderNumber = "";
            try
            {
                strOrderNumber = MyController.GetOrderInfo(nOrder).OrderNumber;
                MyController.ReleaseBtnClicked(nOrder);
                _cSelected.ClearSelection();
                RefreshView();
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while processing a release request for order number {0}. {1}", strOrderNumber, ex.ToString());
            }
        }
        #endregion
        #region Column Header Clicks
        /// <summary>
        /// The column header handlers are virtual. Each sorts by one field through SortCollection,
        /// which toggles direction when the same column is clicked again.
        /// </summary>
        protected virtual void btnOrderNumber_Click(object sender, System.EventArgs e)
        {
            SortCollection(DPSSortFields.OrderNumberField);
        }

        protected virtual void btnNetworkID_Click(object sender, System.EventArgs e)
        {
            SortCollection(DPSSortFields.ExtOrderNumberField);
        }

        protected virtual void btnName_Click(object sender, System.EventArgs e)
        {
            SortCollection(DPSSortFields.LastNameField);
        }

        protected virtual void btnDate_Click(object sender, System.EventArgs e)
        {
            SortCollection(DPSSortFields.DateField);
        }

        protected virtual void btnSource_Click(object sender, System.EventArgs e)
        {
            SortCollection(DPSSortFields.SourceField);
        }

        protected virtual void btnPriority_Click(object sender, System.EventArgs e)
        {
            SortCollection(DPSSortFields.PriorityField);
        }

        protected virtual void btnStatus_Click(object sender, System.EventArgs e)
        {
            SortCollection(DPSSortFields.StatusField);
        }
        #endregion
        #region ScrollBar methods
        /// <summary>
        /// Moves up one row. At the top it disables the button and returns without a repaint.
        /// </summary>
        private void btnScrollUp_Click(System.Object sender,
                                       System.EventArgs e)
        {
            if (_nFirstItem <= 0)
            {
                btnScrollUp.Enabled = false;
                return;
            }
            _nFirstItem--;
            RefreshView();
        }

        /// <summary>
        /// Dragging is handled by the MouseDown, MouseMove and MouseUp handlers; a plain click does
        /// nothing.
        /// </summary>
        private void btnScrollScrubber_Click(System.Object sender,
                                             System.EventArgs e)
        {
        }

        /// <summary>
        /// Moves down one row until the last order sits in the bottom row. For 20 orders and 8
        /// rows, the stop point is _nFirstItem 12, since 12 + 8 &gt;= 20.
        /// </summary>
        private void btnScrollDown_Click(System.Object sender,
                                         System.EventArgs e)
        {
            if (_nFirstItem + _nDisplayItems >= MyController.GetOrderCount())
            {
                btnScrollDown.Enabled = false;
                return;
            }
            _nFirstItem++;
            RefreshView();
        }

        /// <summary>
        /// Starts a drag only when there are more orders than rows, recording the cursor's screen
        /// Y.
        /// </summary>
        private void btnScrollScrubber_MouseDown(System.Object sender,
                                                 System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (MyController.GetOrderCount() <= _nDisplayItems)
                    return;
                _nMouseY = System.Windows.Forms.Cursor.Position.Y;
                _bVScrolling = true;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling a mouse down event on thescroll scrubber. {0}", ex.ToString());
                _bVScrolling = false;
            }
        }

        /// <summary>
        /// Moves the scrubber by the cursor's change in Y, clamped so it stays between the up
        /// button's bottom and the down button's top. Only the scrubber moves here; the list is
        /// repositioned on mouse up.
        /// </summary>
        private void btnScrollScrubber_MouseMove(System.Object sender,
                                                 System.Windows.Forms.MouseEventArgs e)
        {
            if (!_bVScrolling) { return; }
            try
            {
                int nPos = System.Windows.Forms.Cursor.Position.Y;
                int nAdjust = nPos - _nMouseY;
                if (btnScrollScrubber.Bottom + nAdjust > btnScrollDown.Top)
                {
                    btnScrollScrubber.Top = btnScrollDown.Top - btnScrollScrubber.Height;
                }
                else
                {
                    if (btnScrollScrubber.Top + nAdjust <= btnScrollUp.Bottom)
                    {
                        btnScrollScrubber.Top = btnScrollUp.Bottom + 1;
                    }
                    else
                    {
                        btnScrollScrubber.Top = btnScrollScrubber.Top + nAdjust;
                    }
                }
                _nMouseY = nPos;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling a mouse move event on the scroll scrubber. {0}", ex.ToString());
                _bVScrolling = false;
            }
        }

        /// <summary>
        /// Ends the drag, turns the scrubber's position into a first-row index and repaints. The
        /// repaint also snaps the scrubber to that index through PositionTracker.
        /// </summary>
        private void btnScrollScrubber_MouseUp(System.Object sender,
                                               System.Windows.Forms.MouseEventArgs e)
        {
            if (!_bVScrolling) { return; }
            try
            {
                _nMouseY = 0;
                _bVScrolling = false;
                int nCurPos = 0;
                // With the sizes set in InitializeComponent, the track is 645 - 231 - 35 = 379 px.
                // For 20 orders and 8 rows, nOpts is 13, so each step is about 29.15 px. A
                // scrubber top 150 px below the up button gives index 5, and results above 12 are
                // clamped to 12.
                int nOpts = MyController.GetOrderCount() - _nDisplayItems + 1;
                int nScrollableArea = btnScrollDown.Top - btnScrollUp.Bottom - btnScrollScrubber.Height;
                if (nOpts > 0)
                {
                    float fPer = (float)nScrollableArea / (float)nOpts;
                    nCurPos = (int)((btnScrollScrubber.Top - btnScrollUp.Bottom) / fPer);
                    if (nCurPos > MyController.GetOrderCount() - _nDisplayItems)
                    {
                        nCurPos = MyController.GetOrderCount() - _nDisplayItems;
                    }
                }
                // _nFirstItem changes only when the computed index differs. The repaint below runs
                // either way, even after a logged exception.
                if (nCurPos != _nFirstItem)
                {
                    _nFirstItem = nCurPos;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling a mouse down event on the scroll scrubber. {0}", ex.ToString());
            }
            RefreshView();
        }

        /// <summary>
        /// A click on the bar above the scrubber pages up by _nDisplayItems - 1 rows, and a click
        /// below it pages down by the same amount; with 8 rows that is 7. The result may fall
        /// outside the valid range and is clamped by PositionTracker during RefreshView.
        /// </summary>
        private void imgScrollbar_Click(object sender, System.EventArgs e)
        {
            try
            {
                _nMouseY = 0;
                _bVScrolling = false;
                Point pt = PointToClient(Cursor.Position);
                if (pt.Y > btnScrollUp.Bottom && pt.Y < btnScrollScrubber.Top)
                {
                    _nFirstItem -= (_nDisplayItems - 1);
                }
                else if (pt.Y > btnScrollScrubber.Bottom && pt.Y < btnScrollDown.Top)
                {
                    _nFirstItem += (_nDisplayItems - 1);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling a mouse click on the vertical scroll bar. {0}", ex.ToString());
            }
            RefreshView();
        }

        /// <summary>
        /// Clamps _nFirstItem into the range 0 to count minus rows and moves the scrubber to match.
        /// With 10 orders and 8 rows, a _nFirstItem of 5 becomes 2. With fewer orders than rows, it
        /// becomes 0 and the scrubber sits just below the up button.
        /// </summary>
        protected void PositionTracker()
        {
            try
            {
                if (_nFirstItem < 0) { _nFirstItem = 0; }
                if (_nDisplayItems > MyController.GetOrderCount() - _nFirstItem)
                {
                    _nFirstItem = MyController.GetOrderCount() - _nDisplayItems;
                    if (_nFirstItem < 0) { _nFirstItem = 0; }
                }

                int nOpts = MyController.GetOrderCount() - _nDisplayItems;
                if (nOpts <= 0)
                {
                    btnScrollScrubber.Top = btnScrollUp.Bottom + 1;
                }
                else
                {
                    // With the sizes from InitializeComponent, 20 orders and 8 rows give 379 / 12,
                    // about 31.58 px per step. So _nFirstItem 5 puts the scrubber top at (int)(232
                    // + 157.9) = 389, and any top at or past 610 is pinned to 611.
                    float fPer = (float)(btnScrollDown.Top - btnScrollUp.Bottom - btnScrollScrubber.Height) / (float)nOpts;
                    btnScrollScrubber.Top = (int)(btnScrollUp.Bottom + 1 + _nFirstItem * fPer);
                    if (btnScrollScrubber.Top >= btnScrollDown.Top - btnScrollScrubber.Height)
                    {
                        btnScrollScrubber.Top = btnScrollDown.Top - btnScrollScrubber.Height + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while positioning the scroll scrubber. {0}", ex.ToString());
            }
        }
        #endregion
        #region Display Methods

        /// <summary>
        /// Returns false when there is no frontmost form. Since &amp;&amp; binds before ||, the
        /// first test passes when this form is frontmost for its task and marked active, or when a
        /// language change is pending on its own. Either way, the controller's view must still
        /// equal the view recorded at activation.
        /// </summary>
        protected bool DisplayActive
        {
            get
            {
                if (GetFrontMostForm() == null) return false;
                if (GetFrontMostForm().MyTask == MyTask && _bDisplayActive || _bLanguageChanged)
                {
                    if (MyController.OrderView == _activeView) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Empties the search box before the base handler runs, which through TextChanged empties
        /// the controller's search string. The next repaint then restores the placeholder in the
        /// new language.
        /// </summary>
        protected override void Languages_Changed(object sender, EventArgs e)
        {
            txtSearch.Text = "";
            MyController.LanguageChanged();
            base.Languages_Changed(sender, e);
        }

        /// <summary>
        /// Redraws the whole list, returning at once unless DisplayActive is true. The steps run in
        /// this order: update the network tab, reconcile the search text, re-sort, set the scroll
        /// control states, clamp the position and move the scrubber, update highlights, then fill
        /// or clear each row.
        /// </summary>
        protected virtual void RefreshView()
        {
            if (!DisplayActive) { return; }
            if (MySimpleController.DisplayNetworkBtn)
            {
                if (MyController.EnableNetworkBtn)
                {
                    btnNetwork.DatabaseKey = "FormSimpleOrdersBase.tabRightWithOrder";
                    btnNetwork.Name = "btnNetworkQ_Warning";
                }
                else
                {
                    btnNetwork.DatabaseKey = "FormSimpleOrdersBase.tabRight";
                    btnNetwork.Name = "btnNetworkQ";
                }
            }
            try
            {
                if (txtSearch.Text.Length <= 0 || txtSearch.Text.Equals(MediaSupport.Instance.GetTextString("FormSimpleOrdersBase.txtSearch")))
                {
                    // if search string is blank, it could have been cleared by a search, so clear it internally and set the store search string
                    MyController.ClearSearch();
                    MyController.SearchString = MediaSupport.Instance.GetTextString("FormSimpleOrdersBase.txtSearch");
                }
                // Writes the controller's string back into the box, so the box shows the
                // placeholder after a clear and the stored search otherwise.
                if (MyController.SearchString.Length > 0)
                {
                    txtSearch.Text = MyController.SearchString;
                }

                // The list is re-sorted on every repaint with the controller's current field and
                // this form's direction, so orders added since the last pass appear in sorted
                // position.
                MyController.SortCollection(MyController.SortField, _bAscendingSort);

                // Disable buttons based on current position
                btnScrollDown.Enabled = _nFirstItem + _nDisplayItems < MyController.GetOrderCount() ? true : false;
                btnScrollUp.Enabled = _nFirstItem > 0 ? true : false;
                // The scrubber and the bar respond only when the list can scroll in at least one
                // direction.
                btnScrollScrubber.Enabled = btnScrollDown.Enabled || btnScrollUp.Enabled;
                imgScrollbar.Enabled = btnScrollDown.Enabled || btnScrollUp.Enabled;

                PositionTracker();
                RefreshSelection();

                // For each list item either display the data or hide the control
                for (int nDisplayIndex = 0; nDisplayIndex < NUMITEMS; nDisplayIndex++)
                {
                    // initialize the item
                    _arrListItems[nDisplayIndex].Visible = false;
                    // Slots past the last order take the else branch: their text is blanked and
                    // they stay hidden.
                    if (nDisplayIndex + _nFirstItem < MyController.GetOrderCount())
                    {
                        // continue until there are other order entries. Hide all others.
                        DPSOrderInfo infoOrder = null;
                        try
                        {
                            infoOrder = MyController.GetOrderInfo(nDisplayIndex + _nFirstItem);
                            // A null order leaves its slot hidden, because Visible was set to
                            // false at the top of the loop.
                            if (infoOrder == null) { continue; }

                            // set the data display fields
                            _arrListItems[nDisplayIndex].OrderNumber = infoOrder.OrderNumber;
                            _arrListItems[nDisplayIndex].NetworkID = infoOrder.ExternalOrderNumber;
                            // A missing source is looked up from the order ID and stored on the
                            // order object, so later repaints reuse it.
                            if (infoOrder.OrderSource == null || infoOrder.OrderSource.Equals(""))
                                infoOrder.OrderSource = OrderInfoHelper.OrderSource(infoOrder.OrderID);
                            _arrListItems[nDisplayIndex].Source = infoOrder.OrderSource;

                            String strCustomerInfo = "";
                            // The customer text is the first and last name followed by a newline
                            // when either part is present, then the phone number when present.
                            // With only a last name, the line starts with a space.
                            if ((infoOrder.FirstName != null && infoOrder.FirstName.Length > 0) ||
                                (infoOrder.LastName != null && infoOrder.LastName.Length > 0))
                            {
                                strCustomerInfo = string.Format(infoOrder.FirstName + " " + infoOrder.LastName + "\n");
                            }
                            if (infoOrder.PhoneNumber != null && infoOrder.PhoneNumber.Length > 0)
                            {
                                strCustomerInfo += infoOrder.PhoneNumber;
                            }
                            _arrListItems[nDisplayIndex].CustomerInfo = strCustomerInfo;

                            // show date/time depending on the order queue: submitted or completion
                            switch (MyController.OrderView)
                            {
                                // The active and network queues show the submission time, while
                                // the completed queue shows the completion time. A default
                                // DateTime value means no time was recorded and leaves the date
                                // blank.
                                case DPSOrderView.ActiveOrders:
                                case DPSOrderView.NetworkOrders:
                                    // Display Network date and status
                                    if (infoOrder.SubmittedTime != new DateTime())
                                    {
                                        _arrListItems[nDisplayIndex].Date = DateTimeHelper.I18Ndate(infoOrder.SubmittedTime);
                                    }
                                    else
                                    {
                                        _arrListItems[nDisplayIndex].Date = "";
                                    }
                                    break;
                                case DPSOrderView.CompletedOrders:
                                    // Display Completed date and status
                                    if (infoOrder.CompletionTime != new DateTime())
                                    {
                                        _arrListItems[nDisplayIndex].Date = DateTimeHelper.I18Ndate(infoOrder.CompletionTime);
                                    }
                                    else
                                    {
                                        _arrListItems[nDisplayIndex].Date = "";
                                    }
                                    if (MyController.OrderView == DPSOrderView.CompletedOrders)
                                    {
                                        _arrListItems[nDisplayIndex].IsPrivate = infoOrder.IsOrderPrivate;
                                    }
                                    break;
                            }
                            // Status text appears only in the network queue, taken from the
                            // order's network state.
                            if (MyController.OrderView == DPSOrderView.NetworkOrders)
                            {
                                _arrListItems[nDisplayIndex].Status = OrderStatusHelper.Instance.GetNetworkOrderStatusString(infoOrder.CribOrderState);
                            }
                            else
                            {
                                _arrListItems[nDisplayIndex].Status = "";
                            }

                            PickupOptionsHelper _objTempOrderInfo = new PickupOptionsHelper();
                            // The priority value is turned into display text by a new
                            // PickupOptionsHelper created for each row.
                            _arrListItems[nDisplayIndex].Priority = _objTempOrderInfo.GetPriorityString(infoOrder.Priority);

                            // Enable the buttons
                            if (DPSOrderView.ActiveOrders == MyController.OrderView || DPSOrderView.CompletedOrders == MyController.OrderView)
                            {
                                // The details button is shown in the active and completed queues,
                                // enabled per order by CanDisplayDetails, and hidden in the
                                // network queue.
                                _arrListItems[nDisplayIndex].btnDetails.Visible = true;
                                _arrListItems[nDisplayIndex].EnableDetailsBtn = infoOrder.CanDisplayDetails;
                            }
                            else
                            {
                                _arrListItems[nDisplayIndex].btnDetails.Visible = false;
                            }

                            // Enable the item for display
                            _arrListItems[nDisplayIndex].Visible = true;
                        }
                        catch (Exception ex)
                        {
                            // The log names the order number when the order was read, and its list
                            // index otherwise. continue leaves the slot hidden.
                            _log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", (infoOrder != null ? (object)infoOrder.OrderNumber : nDisplayIndex + _nFirstItem), ex.ToString());
                            continue;
                        }
                    }
                    else
                    {
                        // clear the order list display field as we don't want any data to display
                        _arrListItems[nDisplayIndex].OrderNumber = "";
                        _arrListItems[nDisplayIndex].NetworkID = "";
                        _arrListItems[nDisplayIndex].Date = "";
                        _arrListItems[nDisplayIndex].CustomerInfo = "";
                        _arrListItems[nDisplayIndex].Source = "";
                        _arrListItems[nDisplayIndex].Status = "";
                        _arrListItems[nDisplayIndex].Priority = "";

                        // Disable the buttons
                        _arrListItems[nDisplayIndex].btnDetails.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while refreshing the screen. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Hook for subclasses, called from the refresh tick when the alert handler asks for a
        /// refresh. It does nothing here.
        /// </summary>
        protected virtual void SetPosterPrinterAvailablity()
        {
        }

        /// <summary>
        /// Switches a column button to the ascending or descending image of its own size family
        /// (XSml, Sml, Med, Lrg, Network Med, Network Lrg) according to _bAscendingSort, then
        /// highlights it. Keys outside these families keep their image but are still highlighted.
        /// Nothing happens when the list is empty.
        /// </summary>
        protected void HilightButton(ImageButton btnHilight)
        {
            try
            {
                if (MyController.GetOrderCount() == 0) { return; }    // don't hilight buttons when no items to scroll

                switch (btnHilight.DatabaseKey)
                {
                    case "FormSimpleOrders.btnColumnXSmlAsc":
                    case "FormSimpleOrders.btnColumnXSmlDes":
                        if (_bAscendingSort)
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnXSmlAsc";
                        }
                        else
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnXSmlDes";
                        }
                        break;
                    case "FormSimpleOrders.btnColumnSmlAsc":
                    case "FormSimpleOrders.btnColumnSmlDes":
                        if (_bAscendingSort)
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnSmlAsc";
                        }
                        else
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnSmlDes";
                        }
                        break;
                    case "FormSimpleOrders.btnColumnMedAsc":
                    case "FormSimpleOrders.btnColumnMedDes":
                        if (_bAscendingSort)
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnMedAsc";
                        }
                        else
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnMedDes";
                        }
                        break;
                    case "FormSimpleOrders.btnColumnLrgAsc":
                    case "FormSimpleOrders.btnColumnLrgDes":
                        if (_bAscendingSort)
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnLrgAsc";
                        }
                        else
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnLrgDes";
                        }
                        break;
                    case "FormSimpleOrders.btnColumnNetworkMedAsc":
                    case "FormSimpleOrders.btnColumnNetworkMedDes":
                        if (_bAscendingSort)
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnNetworkMedAsc";
                        }
                        else
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnNetworkMedDes";
                        }
                        break;
                    case "FormSimpleOrders.btnColumnNetworkLrgAsc":
                    case "FormSimpleOrders.btnColumnNetworkLrgDes":
                        if (_bAscendingSort)
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnNetworkLrgAsc";
                        }
                        else
                        {
                            btnHilight.DatabaseKey = "FormSimpleOrders.btnColumnNetworkLrgDes";
                        }
                        break;
                }
                btnHilight.Hilighted = true;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while trying to hilight the selected button. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Hook for subclasses, called on a tick when only progress in the active queue has
        /// changed. It does nothing here.
        /// </summary>
        protected virtual void DisplayProgressUpdates() { }

        /// <summary>
        /// Choosing the current sort field again flips the direction, while a new field starts
        /// ascending. After sorting, the selection range is reset and the list scrolls to the top.
        /// An empty list is left unsorted, with the direction unchanged.
        /// </summary>
        protected void SortCollection(DPSSortFields eField)
        {
            try
            {
                if (MyController.GetOrderCount() == 0) { return; }    // no need to sort an empty list

                // set direction
                if (eField == MyController.SortField)
                {
                    _bAscendingSort = !_bAscendingSort;
                }
                else
                {
                    // otherwise use default
                    _bAscendingSort = true;
                }
                MyController.SortCollection(eField, _bAscendingSort);
                _cSelected.ResetRange();
                _nFirstItem = 0;
                RefreshView();
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while sorting the order list. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Finds the X offset of a column. For each enabled column listed before it, it adds the
        /// width of the first control whose Name contains that column's button name, plus the 1 px
        /// gap. Columns with no matching control add nothing. A column missing from the list is
        /// logged and gets 2000, and an exception gives 0.
        /// </summary>
        protected int GetXForInfoColumn(List<SimpleColumnInfo> lstColumns, SimpleColumns col)
        {
            int xPos = 0;
            try
            {
                foreach (SimpleColumnInfo info in lstColumns)
                {
                    if (info.Column == col) { return (xPos); }
                    if (info.Enabled)
                    {
                        // find the control and get the width
                        String buttonName = info.ButtonName;
                        foreach (Control ctrl in this.Controls)
                        {
                            if (ctrl.Name.Contains(buttonName))
                            {
                                xPos += (ctrl.Width + _nSpaceBetweenColumnControls);
                                break;
                            }
                        }
                    }
                }
                _log.LogErr("Did not find configuration data for column:{0} and order view:{1}. The column will be hidden.", col.ToString(), SimpleOrderView.ActiveOrders.ToString());
                // 2000 lies past the 1024 px client width, which places the column off screen.
                xPos = 2000;    // item did not exist
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while calculating location of column:{0}. {1}", col.ToString(), ex.ToString());
                xPos = 0;
            }
            return (xPos);
        }

        /// <summary>
        /// Total width of all enabled columns, each measured as in GetXForInfoColumn and followed
        /// by the 1 px gap. For two enabled columns of 100 and 80 px, the result is 182. An
        /// exception gives 0.
        /// </summary>
        protected int GetOrderInfoWidth(List<SimpleColumnInfo> lstColumns)
        {
            int nWidth = 0;
            try
            {
                foreach (SimpleColumnInfo info in lstColumns)
                {
                    if (info.Enabled)
                    {
                        // find the control and get the width
                        String buttonName = info.ButtonName;
                        foreach (Control ctrl in this.Controls)
                        {
                            if (ctrl.Name.Contains(buttonName))
                            {
                                nWidth += (ctrl.Width + _nSpaceBetweenColumnControls);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while calculating the width or the order information columns. {1}", ex.ToString());
                nWidth = 0;
            }
            return (nWidth);
        }

        /// <summary>
        /// When disposing, disposes the components container if it exists, then lets the base form
        /// dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
