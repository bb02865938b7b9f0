/*
 * Shows one order queue as nine fixed rows over a scrolling window: _nFirstItem is the order in
 * the top row, and each row event maps back to an order by adding its row index to it. The
 * controller keeps the orders, the sort field and the current queue. This form keeps only the
 * scroll position, the sort direction and the selection helper, which is created on activation
 * once the application is initialized. RefreshView redraws from these values after each scroll,
 * selection, sort or delete, and on timer ticks when the collection needs it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.PM.AppObjects;
using Velneto.PRINENOR.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PRINENOR.ManageOrders
{
    /// <summary>
    /// The base of the PRINENOR queue screens (active, completed), after the order station's FormManageOrdersBase (084):
    /// nine order rows under the column headers, scrolled by the scroll bar, selected by a touch (Ctrl/Shift for more),
    /// sorted by the header buttons (again: the other way round), the Delete button for the selected orders, a row's
    /// Details button; the queue tabs switch the queue through the manage-orders controller, which keeps the orders; a
    /// refresh timer redraws the list when the order collection changes and the progress of the active orders.
    /// </summary>
    public class PRINENORFormManageOrdersBase : PRINENORAppFormBase, IKioskViewTransition, IKioskViewTransition2
    {
        /// <summary>
        /// The number of rows shown at once; it sizes the row array and sets _nDisplayItems.
        /// </summary>
        private const int NUMITEMS = 9;

        protected ImageBox imgChartRule;
        protected ImageBox imgColumnHeaders;
        protected ImageBox imgScrollbar;
        protected ImageButton btnScrollUp;
        protected ImageButton btnScrollDown;
        protected ImageButton scrollTracker;
        protected ImageButton btnDelete;
        protected TransparentLabel lblDelete;
        public PRINENOROrderListItemCtrl orderListItemCtrl1;
        public PRINENOROrderListItemCtrl orderListItemCtrl2;
        public PRINENOROrderListItemCtrl orderListItemCtrl3;
        public PRINENOROrderListItemCtrl orderListItemCtrl4;
        public PRINENOROrderListItemCtrl orderListItemCtrl5;
        public PRINENOROrderListItemCtrl orderListItemCtrl6;
        public PRINENOROrderListItemCtrl orderListItemCtrl7;
        public PRINENOROrderListItemCtrl orderListItemCtrl8;
        public PRINENOROrderListItemCtrl orderListItemCtrl9;

        protected PRINENOROrderListItemCtrl[] _arrListItems;
        /// <summary>
        /// The index of the order in the top row; PositionTracker clamps it into range whenever the
        /// view is redrawn.
        /// </summary>
        protected int _nFirstItem;
        protected int _nDisplayItems = NUMITEMS;
        protected bool _bAscendingSort = true;
        protected FulfillmentStepHelper _FulfillmentHelper = new FulfillmentStepHelper();
        protected OrderSelectionHelper _cSelected;
        protected bool _bDisplayActive;
        /// <summary>
        /// The last screen Y of the cursor during a tracker drag; each move shifts the tracker by
        /// the difference and then stores the new Y.
        /// </summary>
        protected int _nMouseY;
        /// <summary>
        /// This is true while the tracker is being dragged, and refresh ticks are skipped during
        /// that time.
        /// </summary>
        protected bool _bVScrolling;
        private Timer _timerRefresh;
        private LoggingHelper _log = new LoggingHelper("PRINENORFormManageOrdersBase");

        public PRINENORFormManageOrdersBase(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            try
            {
                _timerRefresh = new Timer();
                // The refresh period comes from section DPSManageOrders, key RefreshRateMillisecs,
                // and defaults to 1000 ms. The timer starts only in ActivateView.
                _timerRefresh.Interval = Cfg.GetInt("DPSManageOrders", "RefreshRateMillisecs", 1000);
                _timerRefresh.Tick += OnRefreshTimerTick;
            }
            catch (Exception exc)
            {
                _log.LogErr("An error occurred while setting up the refresh timer. {0}", exc.ToString());
            }
        }

        public PRINENORFormManageOrdersBase()
        {
            InitializeComponent();
        }

        private FormManageOrdersBase.IController MyController
        {
            // This is a direct cast: a controller of another type throws, and the try blocks
            // around most callers catch and log that.
            get { return (FormManageOrdersBase.IController)Controller; }
        }

        /// <summary>The orders selected in the list.</summary>
        protected OrderSelectionHelper SelectionHelper
        {
            get { return _cSelected; }
        }

        /// <summary>Whether the screen is shown and the station's tasks have started (the list is drawn only then).</summary>
        protected bool DisplayActive
        {
            // RefreshView draws nothing unless the view is active (set on activation, cleared on
            // suspension) and the controller reports the application initialized.
            get { return _bDisplayActive && ((FormDPSBase.IBaseController)Controller).IsApplicationInitialized; }
        }

        public override void KioskViewActivated()
        {
            base.KioskViewActivated();
            ActivateView();
        }

        public override void KioskViewReActivated()
        {
            base.KioskViewReActivated();
            ActivateView();
        }

        public override void KioskViewSuspended()
        {
            // Clearing the flag also stops OnRefreshTimerTick from restarting the timer.
            _bDisplayActive = false;
            if (_timerRefresh != null)
                _timerRefresh.Stop();
            base.KioskViewSuspended();
        }

        private void ActivateView()
        {
            try
            {
                MyController.EnteringForm();
                _bDisplayActive = true;
                btnManageOrders.Hilighted = true;
                // The queue tabs are highlighted from the controller's current queue. The network
                // tab stays enabled while its own queue is shown, even if the controller would
                // disable it.
                btnActive.Hilighted = MyController.OrderView == DPSOrderView.ActiveQ;
                btnCompleted.Hilighted = MyController.OrderView == DPSOrderView.CompleteQ;
                btnNetwork.Hilighted = MyController.OrderView == DPSOrderView.NetworkQ;
                btnNetwork.Enabled = MyController.EnableNetworkBtn || MyController.OrderView == DPSOrderView.NetworkQ;
                // Before initialization neither the timer nor the selection helper is set up, so
                // RefreshSelection shows every row as unselected.
                if (((FormDPSBase.IBaseController)Controller).IsApplicationInitialized)
                {
                    _timerRefresh.Start();
                    MyController.UpdateCollections();
                    _cSelected = new OrderSelectionHelper(MyController.GetOrders(), _log);
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred setting up the form for display. {0}", exc.ToString());
            }
        }

        protected override void QueueButtonClicked(DPSOrderView eQueue)
        {
            try
            {
                // Choosing the queue that is already shown does nothing and keeps its selection
                // and scroll position.
                if (eQueue == MyController.OrderView)
                    return;
                // The old queue's selection and row offset are dropped before the controller
                // changes the queue.
                _timerRefresh.Stop();
                if (_cSelected != null)
                    _cSelected.ClearSelection();
                _nFirstItem = 0;
                MyController.NavigateView(eQueue);
            }
            catch (Exception exc)
            {
                _log.LogErr("An error occurred while switching the displayed order queue. {0}", exc.ToString());
            }
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            try
            {
                // During a drag the tick is skipped; the timer keeps running, so a later tick does
                // the work.
                if (_bVScrolling)
                    return;
                // The timer is stopped while a tick works so ticks cannot pile up, and it is
                // restarted only if the view is still displayed.
                _timerRefresh.Stop();
                if (MyController.GetOrders().RefreshRequired)
                {
                    RefreshView();
                    // The flag is cleared only after the redraw. Progress is drawn only for the
                    // active queue, and only on ticks that need no full refresh.
                    MyController.GetOrders().RefreshRequired = false;
                }
                else if (MyController.OrderView == DPSOrderView.ActiveQ && MyController.GetOrders().ProgressUpdated)
                {
                    DisplayProgressUpdates();
                }
                if (_bDisplayActive)
                    _timerRefresh.Start();
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while processing a timer click event. {0}", exc.ToString());
            }
        }

        private void DetailsButtonClicked(int nOrder)
        {
            MyController.DetailsBtnClicked(nOrder);
            SetOrderSelection(nOrder);
        }

        protected void SetOrderSelection(int nOrder)
        {
            try
            {
                // An index past the orders, for example a touch on an empty row, returns without a
                // redraw. With Ctrl and Shift both held, the touch changes nothing but still
                // redraws.
                if (nOrder < 0 || nOrder >= MyController.GetOrderCount())
                    return;
                bool bShift = (ModifierKeys & Keys.Shift) == Keys.Shift;
                bool bCtrl = (ModifierKeys & Keys.Control) == Keys.Control;
                if (bCtrl && bShift)
                    return;
                // Ctrl toggles one order, Shift extends a range to it, and no modifier makes it
                // the only selected order.
                if (bCtrl)
                    _cSelected.ToggleSelection(nOrder);
                else if (bShift)
                    _cSelected.SetSelectionRange(nOrder);
                else
                    _cSelected.SetSelection(nOrder);
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while setting the order selection for order {0}. {1}", nOrder, exc.ToString());
            }
            RefreshView();
        }

        private void RefreshSelection()
        {
            // Row nItem shows order nItem + _nFirstItem, so with _nFirstItem 4 the top row is
            // highlighted when order 4 is selected.
            for (int nItem = 0; nItem < _nDisplayItems; nItem++)
                _arrListItems[nItem].Hilighted = _cSelected != null && _cSelected.IsSelected(nItem + _nFirstItem);
        }

        private void btnScrollUp_Click(object sender, EventArgs e)
        {
            if (_nFirstItem <= 0)
            {
                btnScrollUp.Enabled = false;
                return;
            }
            --_nFirstItem;
            RefreshView();
        }

        private void btnScrollDown_Click(object sender, EventArgs e)
        {
            // The last order is already in the bottom row; for example, 20 orders with _nFirstItem
            // 11 show orders 11 to 19.
            if (_nFirstItem + _nDisplayItems >= MyController.GetOrderCount())
            {
                btnScrollDown.Enabled = false;
                return;
            }
            ++_nFirstItem;
            RefreshView();
        }

        private void scrollTracker_MouseDown(object sender, MouseEventArgs e)
        {
            // With no more orders than rows there is nothing to scroll, so no drag starts.
            if (MyController.GetOrderCount() <= _nDisplayItems)
                return;
            _nMouseY = Cursor.Position.Y;
            _bVScrolling = true;
        }

        private void scrollTracker_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_bVScrolling)
                return;
            int nOffset = Cursor.Position.Y - _nMouseY;
            // Keeps the 80-pixel tracker between scroll up's bottom (352) and scroll down's top
            // (886): a move past the lower end sets its top to 806, and a move onto the upper end
            // sets it to 353.
            if (scrollTracker.Bottom + nOffset > btnScrollDown.Top)
                scrollTracker.Top = btnScrollDown.Top - scrollTracker.Height;
            else if (scrollTracker.Top + nOffset <= btnScrollUp.Bottom)
                scrollTracker.Top = btnScrollUp.Bottom + 1;
            else
                scrollTracker.Top += nOffset;
            _nMouseY = Cursor.Position.Y;
        }

        private void scrollTracker_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_bVScrolling)
                return;
            _bVScrolling = false;
            try
            {
                // Turns the tracker position back into a first row. For example, 20 orders give 12
                // steps over 886 - 352 - 80 = 454 pixels, about 37.8 each; a tracker top of 559
                // gives (559 - 352) / 37.8 = 5, capped at 20 - 9 = 11.
                int nScrollableItems = MyController.GetOrderCount() - _nDisplayItems + 1;
                int nScrollHeight = btnScrollDown.Top - btnScrollUp.Bottom - scrollTracker.Height;
                if (nScrollableItems > 0)
                {
                    float fTrackRatio = (float)nScrollHeight / nScrollableItems;
                    _nFirstItem = Math.Min((int)((scrollTracker.Top - btnScrollUp.Bottom) / fTrackRatio), MyController.GetOrderCount() - _nDisplayItems);
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while handling a mouse up event on the scroll tracker. {0}", exc.ToString());
            }
            // RefreshView then snaps the tracker onto the exact position for the chosen row.
            RefreshView();
        }

        private void imgScrollbar_Click(object sender, EventArgs e)
        {
            Point pt = PointToClient(Cursor.Position);
            // A touch on the track above the tracker pages up by eight rows, one fewer than shown
            // so one row stays in view; a touch below it pages down. A page past either end is
            // clamped by PositionTracker when the view redraws.
            if (pt.Y > btnScrollUp.Bottom && pt.Y < scrollTracker.Top)
                _nFirstItem -= _nDisplayItems - 1;
            else if (pt.Y > scrollTracker.Bottom && pt.Y < btnScrollDown.Top)
                _nFirstItem += _nDisplayItems - 1;
            RefreshView();
        }

        private void PositionTracker()
        {
            int nCount = MyController.GetOrderCount();
            // Keeps the rows as full as possible: with 20 orders, a _nFirstItem of 15 becomes 11;
            // with fewer orders than rows it becomes 0.
            if (_nDisplayItems > nCount - _nFirstItem)
                _nFirstItem = nCount - _nDisplayItems;
            if (_nFirstItem < 0)
                _nFirstItem = 0;
            int nScrollableItems = nCount - _nDisplayItems;
            if (nScrollableItems <= 0)
            {
                scrollTracker.Top = btnScrollUp.Bottom + 1;
                return;
            }
            // Places the tracker in proportion to the first row. For example, 20 orders give 11
            // steps over 454 pixels, about 41.3 each, so _nFirstItem 5 puts the top at 352 + 1 +
            // 206 = 559, never below 807.
            float fTrackRatio = (float)(btnScrollDown.Top - btnScrollUp.Bottom - scrollTracker.Height) / nScrollableItems;
            scrollTracker.Top = Math.Min((int)(btnScrollUp.Bottom + 1 + _nFirstItem * fTrackRatio), btnScrollDown.Top - scrollTracker.Height + 1);
        }

        protected void SortCollection(DPSSortFields eField)
        {
            try
            {
                if (MyController.GetOrderCount() == 0)
                    return;
                // Touching the current sort field again flips the direction; a different field
                // always starts ascending.
                _bAscendingSort = eField == MyController.SortField ? !_bAscendingSort : true;
                MyController.SortCollection(eField, _bAscendingSort);
                // The range anchor is reset and the list returns to the top, because the sort
                // changes which order sits at each index.
                _cSelected.ResetRange();
                _nFirstItem = 0;
                RefreshView();
            }
            catch (Exception exc)
            {
                _log.LogErr("An error occurred while sorting the order list. {0}", exc.ToString());
            }
        }

        /// <summary>Hilights the header button the list is sorted by, its graphic showing the direction (...Asc / ...Des).</summary>
        protected void HilightButton(ImageButton btnHilight)
        {
            if (MyController.GetOrderCount() == 0)
                return;
            // A key ending in Asc or Des gets the suffix for the current direction, so after a
            // descending sort a key ending in Asc ends in Des instead; other keys are left
            // unchanged.
            string key = btnHilight.DatabaseKey ?? "";
            if (key.EndsWith("Asc") || key.EndsWith("Des"))
                btnHilight.DatabaseKey = key.Substring(0, key.Length - 3) + (_bAscendingSort ? "Asc" : "Des");
            btnHilight.Hilighted = true;
        }

        protected virtual void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteButtonClicked();
        }

        /// <summary>Deletes the selected active orders: like DeleteButtonClicked, but a network (N2R) order among them asks
        /// for the reason of its cancelling first where the order cancel reasons are asked for.</summary>
        protected void DeleteActiveOrderButtonClicked()
        {
            try
            {
                if (_cSelected.CountSelected <= 0)
                    return;
                OrderCancelReason oc = new OrderCancelReason();
                bool isN2ROrder = false;
                // The scan runs only when asking for cancel reasons is enabled. If it is disabled,
                // or no selected order is a network order, the plain confirmation of
                // DeleteButtonClicked is used instead.
                for (int nItem = 0; oc.AskForOrderCancelledReasonEnabled && nItem < MyController.GetOrderCount(); nItem++)
                {
                    DPSOrderInfo order = MyController.GetOrderInfo(nItem);
                    isN2ROrder |= order.IsSelected && order.Net2Retail;
                }
                if (!isN2ROrder)
                {
                    DeleteButtonClicked();
                    return;
                }
                Velneto.PM.Views.OrderManagement.DialogSelectCancelReasonKBD dialog = new Velneto.PM.Views.OrderManagement.DialogSelectCancelReasonKBD();
                dialog.TextColor = Color.FromArgb(72, 72, 72);
                dialog.LabelDatabaseKeys = "FormManageOrders.lblNoDelete,Common.Continue";
                dialog.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dialog.MessageDatabaseKey = "FormManageOrders.msgConfirmDeleteWithReason";
                dialog.TopMost = true;
                dialog.ShowDialog();
                // The left button (No) cancels the whole delete.
                if (dialog.ButtonPressed == (int)EnumButtonStates.Left)
                    return;
                // Reason code 5 requires typed text; without it the clerk is told so and the
                // method starts over, asking again.
                if (dialog.GetReasonCode() == 5 && string.IsNullOrWhiteSpace(dialog.GetReasonText()))
                {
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
                // Walks from the last index down, so if a delete removes an order from the
                // collection, the indexes still to visit stay the same. Every selected order gets
                // the chosen reason recorded before it is deleted.
                for (int nItem = MyController.GetOrderCount() - 1; nItem >= 0; --nItem)
                {
                    DPSOrderInfo order = MyController.GetOrderInfo(nItem);
                    if (!order.IsSelected)
                        continue;
                    string error, reasonDesc;
                    oc.SetReasonCodeAndDescForOption(order.OrderID, dialog.GetReasonCode(), dialog.GetReasonText(), out error, out reasonDesc);
                    MyController.DeleteBtnClicked(nItem);
                }
                _cSelected.ClearSelection();
                RefreshView();
            }
            catch (Exception exc)
            {
                _log.LogErr("An error occurred while deleting active order requests. {0}", exc.ToString());
            }
        }

        /// <summary>Deletes the selected orders once the clerk confirms it.</summary>
        protected void DeleteButtonClicked()
        {
            try
            {
                // Nothing is asked when no order is selected.
                if (_cSelected.CountSelected <= 0)
                    return;
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = Color.FromArgb(72, 72, 72);
                messageBox.LabelDatabaseKeys = "FormManageOrders.lblNoDelete,FormManageOrders.lblYesDelete";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.MessageDatabaseKey = "FormManageOrders.msgConfirmDelete";
                messageBox.TopMost = true;
                messageBox.ShowDialog();
                if (messageBox.ButtonPressed == (int)EnumButtonStates.Left)
                    return;
                for (int nItem = MyController.GetOrderCount() - 1; nItem >= 0; --nItem)
                {
                    if (MyController.GetOrderInfo(nItem).IsSelected)
                        MyController.DeleteBtnClicked(nItem);
                }
                _cSelected.ClearSelection();
                RefreshView();
            }
            catch (Exception exc)
            {
                _log.LogErr("An error occurred while deleting requests. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// The timer calls this only for the active queue when progress changed; here it does
        /// nothing.
        /// </summary>
        protected virtual void DisplayProgressUpdates()
        {
        }

        /// <summary>The rows of the orders from the first shown: number, date (by the queue), customer, Details.</summary>
        protected virtual void RefreshView()
        {
            if (!DisplayActive)
                return;
            try
            {
                btnNetwork.Enabled = MyController.EnableNetworkBtn || MyController.OrderView == DPSOrderView.NetworkQ;
                // Re-sorts with the current field and direction on every redraw, so orders added
                // or changed since the last sort appear in their place.
                MyController.SortCollection(MyController.SortField, _bAscendingSort);
                // Down is enabled while orders remain below the bottom row, and up while
                // _nFirstItem is above 0; the tracker is enabled if either is.
                btnScrollDown.Enabled = _nFirstItem + _nDisplayItems < MyController.GetOrderCount();
                btnScrollUp.Enabled = _nFirstItem > 0;
                scrollTracker.Enabled = btnScrollDown.Enabled || btnScrollUp.Enabled;
                // This runs before the rows are filled because it may change _nFirstItem.
                PositionTracker();
                RefreshSelection();
                for (int nItem = 0; nItem < _nDisplayItems; nItem++)
                {
                    // a row the screen shows again is not hidden first: under Mono hiding and showing a row invalidates
                    // the form, whose OnInvalidated refreshes the view again, without end
                    DPSOrderInfo order = nItem + _nFirstItem < MyController.GetOrderCount() ? MyController.GetOrderInfo(nItem + _nFirstItem) : null;
                    if (order == null)
                    {
                        _arrListItems[nItem].Visible = false;
                        continue;
                    }
                    _arrListItems[nItem].OrderNumber = order.OrderNumber;
                    // The customer text is the trimmed name with the phone number on a second
                    // line, or the phone number alone when there is no name.
                    string strCustomer = (order.FirstName + " " + order.LastName).Trim();
                    if (!string.IsNullOrEmpty(order.PhoneNumber))
                        strCustomer += (strCustomer.Length > 0 ? "\n" : "") + order.PhoneNumber;
                    _arrListItems[nItem].CustomerName = strCustomer;
                    // The pickup time is shown outside the network queue when promised times are
                    // enabled. Otherwise the completed and pickup queues show the completion time,
                    // and the rest show the submission time. A zero DateTime shows as empty.
                    DateTime date = order.SubmittedTime;
                    if (MyController.OrderView != DPSOrderView.NetworkQ && SetupPCMHelper.EnablePromisedTime)
                        date = order.PickupTime;
                    else if (MyController.OrderView == DPSOrderView.CompleteQ || MyController.OrderView == DPSOrderView.PickupQ)
                        date = order.CompletionTime;
                    _arrListItems[nItem].Date = date != new DateTime(0) ? DateTimeHelper.I18Ndate(date) : "";
                    _arrListItems[nItem].EnableDetailsBtn = order.CanDisplayDetails;
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("An error occurred while refreshing the manage orders form. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Each row handler adds its own row index to _nFirstItem at click time, so the same nine
        /// controls serve every scroll position; nRow is a fresh copy on each pass, so each handler
        /// keeps its own index. Rows are 77 pixels apart, starting at y 272. The tracker is brought
        /// in front of the scroll bar image, and the base form's background is sent behind
        /// everything.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            imgColumnHeaders = new ImageBox();
            imgColumnHeaders.Name = "imgColumnHeaders";
            imgColumnHeaders.DatabaseKey = "FormManageOrders.columnHeaders";
            imgColumnHeaders.Bounds = new Rectangle(30, 180, 1760, 85);
            imgChartRule = new ImageBox();
            imgChartRule.Name = "imgChartRule";
            imgChartRule.DatabaseKey = "FormManageOrders.chartRule";
            imgChartRule.Bounds = new Rectangle(30, 265, 1760, 4);
            _arrListItems = new PRINENOROrderListItemCtrl[NUMITEMS];
            for (int n = 0; n < NUMITEMS; n++)
            {
                PRINENOROrderListItemCtrl row = new PRINENOROrderListItemCtrl();
                row.Name = "orderListItemCtrl" + (n + 1);
                row.Location = new Point(30, 272 + n * 77);
                row.Visible = false;
                int nRow = n;
                row.Click += delegate { SetOrderSelection(_nFirstItem + nRow); };
                row.OnDetailButtonClick += delegate { DetailsButtonClicked(_nFirstItem + nRow); };
                _arrListItems[n] = row;
                Controls.Add(row);
            }
            orderListItemCtrl1 = _arrListItems[0];
            orderListItemCtrl2 = _arrListItems[1];
            orderListItemCtrl3 = _arrListItems[2];
            orderListItemCtrl4 = _arrListItems[3];
            orderListItemCtrl5 = _arrListItems[4];
            orderListItemCtrl6 = _arrListItems[5];
            orderListItemCtrl7 = _arrListItems[6];
            orderListItemCtrl8 = _arrListItems[7];
            orderListItemCtrl9 = _arrListItems[8];
            btnScrollUp = new ImageButton();
            btnScrollUp.Name = "btnScrollUp";
            btnScrollUp.DatabaseKey = "CommonForm.btnScrollUp";
            btnScrollUp.Bounds = new Rectangle(1810, 272, 80, 80);
            btnScrollUp.Click += btnScrollUp_Click;
            btnScrollDown = new ImageButton();
            btnScrollDown.Name = "btnScrollDown";
            btnScrollDown.DatabaseKey = "CommonForm.btnScrollDown";
            btnScrollDown.Bounds = new Rectangle(1810, 886, 80, 80);
            btnScrollDown.Click += btnScrollDown_Click;
            imgScrollbar = new ImageBox();
            imgScrollbar.Name = "imgScrollbar";
            imgScrollbar.DatabaseKey = "FormManageOrders.scrollBar";
            imgScrollbar.Bounds = new Rectangle(1810, 352, 80, 534);
            imgScrollbar.Click += imgScrollbar_Click;
            scrollTracker = new ImageButton();
            scrollTracker.Name = "scrollTracker";
            scrollTracker.DatabaseKey = "CommonForm.btnScrollTracker";
            scrollTracker.Bounds = new Rectangle(1810, 353, 80, 80);
            scrollTracker.MouseDown += scrollTracker_MouseDown;
            scrollTracker.MouseMove += scrollTracker_MouseMove;
            scrollTracker.MouseUp += scrollTracker_MouseUp;
            btnDelete = new ImageButton();
            btnDelete.Name = "btnDelete";
            btnDelete.DatabaseKey = "FormBase.btnButton";
            btnDelete.Bounds = new Rectangle(30, 971, 92, 52);
            btnDelete.Enabled = false;
            btnDelete.Click += btnDelete_Click;
            lblDelete = new TransparentLabel();
            lblDelete.Name = "lblDelete";
            lblDelete.TextDatabaseKey = "FormManageOrders.lblDelete";
            lblDelete.Bounds = new Rectangle(130, 971, 200, 52);
            lblDelete.Enabled = false;
            lblDelete.Click += btnDelete_Click;
            Controls.Add(imgColumnHeaders);
            Controls.Add(imgChartRule);
            Controls.Add(imgScrollbar);
            Controls.Add(scrollTracker);
            Controls.Add(btnScrollUp);
            Controls.Add(btnScrollDown);
            Controls.Add(btnDelete);
            Controls.Add(lblDelete);
            scrollTracker.BringToFront();
            BackgroundPanel.SendToBack();
            Name = "PRINENORFormManageOrdersBase";
            ResumeLayout(false);
        }
    }
}
