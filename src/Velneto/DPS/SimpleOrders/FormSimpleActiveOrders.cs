/*
 * Shows the simple-mode list of active orders: fixed order-info header buttons on the left, and a
 * horizontally scrollable band of up to ten fulfillment-column headers whose first shown column is
 * _nFirstColumn. Each activation switches the controller into simple mode and resets the band to
 * the first column. It then lays out the headers (SetupColumns), places the scroll tracker
 * (PositionHTracker) and fills the rows (RefreshView). After the scroll buttons, tracker drag or
 * bar clicks change _nFirstColumn, they repeat that same three-step sequence so headers, tracker
 * and row icons stay aligned. RefreshView also raises poster confirm alerts, and
 * DisplayProgressUpdates rewrites only the progress labels of orders flagged as updated.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using EPXRECIPELib;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;

using System.Drawing.Drawing2D;
using Velneto.DPS.SimpleAlerts;
using Velneto.DPS.EnterOrder;
using Velneto.RetailPlatform.BusinessObjects;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Velneto.DPS.SimpleOrders
{
	/// <summary>
	/// This is the simple order fulfillment screen.
	/// </summary>
	public class FormSimpleActiveOrders : FormSimpleOrdersBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition2
	{
		/// <summary>
		/// Logger whose messages carry this form's name; every handler catches its own exceptions
		/// and reports them here instead of letting them reach the UI thread.
		/// </summary>
		LoggingHelper _log = new LoggingHelper("FormSimpleActiveOrders");
		/// <summary>
		/// Header fields indexed by on-screen slot; slot n shows fulfillment column n +
		/// _nFirstColumn, and RefreshView and DisplayTaskLabel use the same slot numbering for row
		/// cells.
		/// </summary>
		TextField[] _arrLblColumns;
		/// <summary>
		/// Source of the fulfillment column list; NumberOfColumns and GetColumnInfo are read by
		/// layout, scrolling and refresh, and InitializeColumnInfo is rerun on every ActivateView.
		/// </summary>
		FulfillmentStepHelper _fulfillmentHelper = new FulfillmentStepHelper(true);

		/// <summary>
		/// Count of header slots; matches the ten text fields in _arrLblColumns and bounds the slot
		/// loops in SetupColumns, DisplayProgressUpdates and the trailing clear in RefreshView.
		/// </summary>
		const int _nFulfillmentCols = 10;
		/// <summary>
		/// Set before the paused-order check runs, so it runs at most once per form instance even
		/// if it fails.
		/// </summary>
		bool _bCheckedForPausedOrders = false;
		/// <summary>
		/// Guards the one-time work in KioskViewActivated, so the order-deleted handler is not
		/// attached again on later activations.
		/// </summary>
		bool _bInited = false;
		/// <summary>
		/// Index of the fulfillment column shown in slot 0; the scroll handlers keep it between 0
		/// and NumberOfColumns minus _nVisibleOutputCols.
		/// </summary>
		int _nFirstColumn = 0;
		/// <summary>
		/// Number of header slots SetupColumns actually showed. This is limited by free width and
		/// enabled columns, so it can be smaller than NumberOfColumns.
		/// </summary>
		int _nVisibleOutputCols = 0;
		/// <summary>
		/// Consecutive SetPosterPrinterAvailablity passes that found no busy poster column; any
		/// busy pass resets it to zero.
		/// </summary>
		int _nPosterAvailableChecksTrue = 0;

	    #region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPriority;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSource;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDate;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnName;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOrderNumber;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollLeft;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollRight;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageBox scrollbarH;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton scrollTrackerH;
		private TextField textFieldOutput10;
		private TextField textFieldOutput9;
		private TextField textFieldOutput8;
		private TextField textFieldOutput7;
		private TextField textFieldOutput6;
		private TextField textFieldOutput5;
		private TextField textFieldOutput4;
		private TextField textFieldOutput3;
		private TextField textFieldOutput2;
		private TextField textFieldOutput1;
		private ImageButton btnNetworkID;
		#endregion

		/// <summary>
		/// Constructs the simple active orders screen.
		/// </summary>
		/// <param name="viewSettings"></param>
		public FormSimpleActiveOrders(ViewSettings viewSettings) : base(viewSettings)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			try
			{			
				// Array order defines slot order; SetupColumns uses textFieldOutput1's width for
				// every slot, so all ten fields are expected to share one width.
				_arrLblColumns = new TextField[] {this.textFieldOutput1,
					this.textFieldOutput2, this.textFieldOutput3, this.textFieldOutput4, this.textFieldOutput5, this.textFieldOutput6, this.textFieldOutput7, this.textFieldOutput8, this.textFieldOutput9,
					this.textFieldOutput10 };
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while constructing the order management form. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Default constructor for the designer
		/// </summary>
		public FormSimpleActiveOrders()
			: base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Both properties cast the same base Controller to different interfaces, so a controller
		/// lacking either interface throws InvalidCastException on first use.
		/// </summary>
		FormManageOrdersBase.IController MyController
		{ 
			get {return (FormManageOrdersBase.IController)base.Controller;}
		}
		ISimpleController MySimpleController 
		{
			get {return (ISimpleController)base.Controller;}
		}
		
		/// <summary>
		/// Activate the form.
		/// </summary>
		public override void KioskViewActivated()
		{
			// Runs before the controller is switched to simple mode; see checkForPausedOrders for
			// its one-time guard.
			checkForPausedOrders();

			//We need to set this flag for the ManageOrders controller to be able to make the right decisions.
			MyController.OrderView = DPSOrderView.Simple;
			// Set before base activation, so the base class runs with the controller already in
			// simple mode.
			MyController.SimpleMode = true;

			base.KioskViewActivated();

			if(!_bInited)
			{
				// The helper may be null, in which case no deletion alerts are raised for this
				// form.
				ActiveOrderHelper helper = MyController.GetActiveOrderHelper();
				if (helper != null)
				{
					helper.OnOrderDeleted+=new ActiveOrderHelper.OrderDeletedEventHandler(OnActiveOrderDeleted);
				}
				// The time column defaults to time-in once; later activations keep whatever the
				// user or controller set since.
				MyController.TimeField = DPSTimeFields.TimeIn;

				_bInited = true;
			}
			// Runs on every activation, not only the first, so the column band is rebuilt each
			// time the form is shown.
			ActivateView();
		}

		private void ActivateView()
		{
			try
			{
				// Reinitialized before SetupColumns and the enable test below read
				// NumberOfColumns.
				_fulfillmentHelper.InitializeColumnInfo();
				
				// Each activation starts scrolled fully left.
				_nFirstColumn = 0;

				SetupColumns();
				PositionHTracker();
				
				// All rows start hidden; RefreshView shows only rows that have an order, so rows
				// beyond the order count stay hidden.
				for (int nDisplayItem = 0; nDisplayItem < _nDisplayItems; nDisplayItem++)
				{
					_arrListItems[nDisplayItem].Visible = false;
					_arrListItems[nDisplayItem].SetOrderView(DPSOrderView.Simple, _nVisibleOutputCols);
				}

				// The tracker is draggable only when some columns do not fit, e.g. 12 columns with
				// 7 shown enables it and 5 columns with 5 shown disables it.
				scrollTrackerH.Enabled = _nVisibleOutputCols < _fulfillmentHelper.NumberOfColumns;

				RefreshView();
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred setting up the form for display. {0}", e.ToString());
			}			
		}

		/// <summary>
		/// Hide the form.
		/// </summary>
		public override void KioskViewSuspended()
		{
			base.KioskViewSuspended();
		}

		/// <summary>
		/// Re-activate the form.
		/// </summary>
		public override void KioskViewReActivated()
		{
			base.KioskViewReActivated();
			ActivateView();      	
		}

		private void btnScrollRight_Click(object sender, System.EventArgs e)
		{
			// With 12 columns and 7 shown, the last valid first column is 5; at 5, 5 + 7 >= 12, so
			// the button disables itself and nothing moves.
			if (_nFirstColumn +  _nVisibleOutputCols >= _fulfillmentHelper.NumberOfColumns)
			{
				btnScrollRight.Enabled = false;
				return;
			}
			
			_nFirstColumn += 1;

			SetupColumns();
			PositionHTracker();			

			RefreshView();
		}

		private void btnScrollLeft_Click(object sender, System.EventArgs e)
		{
			if (_nFirstColumn <= 0)
			{
				btnScrollLeft.Enabled = false;
				return;
			}

			// After stepping left, clamp so the window never runs past the last column; e.g. 12
			// columns, 8 shown, first 6 becomes 5, and 12 - 5 = 7 < 8 forces it to 4.
			_nFirstColumn--;
			if (_fulfillmentHelper.NumberOfColumns - _nFirstColumn < _nVisibleOutputCols)
			{
				_nFirstColumn = _fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols;
			}

			SetupColumns();
			PositionHTracker();

            RefreshView();			
		}

		/// <summary>
		/// Starts a drag by recording the cursor's screen X; ignored when every column already
		/// fits.
		/// </summary>
		private void scrollTrackerH_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (_nVisibleOutputCols >= _fulfillmentHelper.NumberOfColumns)
				{
					return;
				}

				_nMouseX = Cursor.Position.X;
				_bHScrolling = true;
			}
			catch(Exception exception)
			{
				_log.LogErr("Exception occurred while handling a mouse down event on the horizontal scroll tracker. {0}", exception.ToString());
				_bHScrolling = false;
			}
		}

		/// <summary>
		/// Ends a drag by turning the tracker's pixel position into a first-column index; the pixel
		/// moves from MouseMove are discarded and the tracker is snapped by PositionHTracker below.
		/// </summary>
		private void scrollTrackerH_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!_bHScrolling)
			{
				return;
			}

			try
			{
				_nMouseX = 0;
				_bHScrolling = false;
				
				int nNewFirstCol = 0;
				// With 12 columns and 7 shown, this divides the free track into 6 steps; a
				// 240-pixel track gives 40 pixels per step, so a tracker 130 pixels from the left
				// button maps to column 3.
				int nDiffCols = _fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols + 1;
				int nWidth = btnScrollRight.Left - btnScrollLeft.Right - scrollTrackerH.Width;

				if (nDiffCols > 0)
				{
					float fIncrement = (float)nWidth / (float)nDiffCols;
					nNewFirstCol = (int)((scrollTrackerH.Left - btnScrollLeft.Right) / fIncrement);
					
					// Clamped so the window cannot extend past the last column; e.g. 12 columns
					// with 7 shown allows at most column 5.
					if (nNewFirstCol > _fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols)
					{
						nNewFirstCol = _fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols;
					}
				}

				if (nNewFirstCol != _nFirstColumn)
				{
					_nFirstColumn = nNewFirstCol;
				}
			}
			catch(Exception exception)
			{
				_log.LogErr("Exception occurred while handling a mouse up event on the horizontal scroll tracker. {0}", exception.ToString());
			}
			
			// Runs even after an exception above, so the header layout, tracker and rows are
			// redrawn either way.
			SetupColumns();
			PositionHTracker();
			RefreshView();
		}

		/// <summary>
		/// Moves the tracker by the cursor's screen-X change since the last event, keeping it
		/// between the two scroll buttons.
		/// </summary>
		private void scrollTrackerH_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!_bHScrolling)
			{
				return;
			}

			try
			{
				int nCurX = Cursor.Position.X;
				int nDeltaX = nCurX - _nMouseX;

				// Snaps flush against the right button instead of overlapping it.
				if(scrollTrackerH.Right + nDeltaX > btnScrollRight.Left)
				{
					scrollTrackerH.Left = btnScrollRight.Left - scrollTrackerH.Width;
				}
				else if(scrollTrackerH.Left + nDeltaX <= btnScrollLeft.Right)
				{
					// Snaps one pixel past the left button, matching PositionHTracker's left rest
					// position.
					scrollTrackerH.Left =  btnScrollLeft.Right + 1;
				}
				else
				{
					scrollTrackerH.Left += nDeltaX;
				}

				// Stored so the next move applies only the incremental change.
				_nMouseX = nCurX;
			}
			catch(Exception exception)
			{
				_log.LogErr("Exception occurred while handling a mouse move event on the horizontal scroll tracker. {0}", exception.ToString());
				_bHScrolling = false;
			}
		}

		/// <summary>
		/// Maps _nFirstColumn to a tracker position. With 12 columns and 7 shown there are 5 steps;
		/// a 240-pixel free track gives 48 pixels per step, so first column 2 puts the tracker 96
		/// pixels right of the rest position.
		/// </summary>
		private void PositionHTracker() 
		{
			try
			{
				int nDiffCols = _fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols;
				// When every column fits, the tracker rests at the left end.
				if(nDiffCols <= 0)
				{
					scrollTrackerH.Left=btnScrollLeft.Right+1;
					return;
				}
				else
				{
					float fIncrement=(btnScrollRight.Left - btnScrollLeft.Right - scrollTrackerH.Width)/ (float) nDiffCols;
					scrollTrackerH.Left=(int)(btnScrollLeft.Right+1 + (_nFirstColumn*fIncrement));
					// Keeps rounding from pushing the tracker past the right button; it is pinned
					// one pixel from it.
					if(scrollTrackerH.Left >= btnScrollRight.Left-scrollTrackerH.Width)
					{
						scrollTrackerH.Left=btnScrollRight.Left-scrollTrackerH.Width+1;
					}
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while positioning the horizontal scroll tracker. {0}", e.ToString());
			}
		}
		
		/// <summary>
		/// A click on the bar left of the tracker scrolls one column left, and a click right of it
		/// scrolls one column right. Clicks on the tracker itself or outside the bar do nothing.
		/// </summary>
		private void scrollbarH_Click(object sender, System.EventArgs e)
		{
			try
			{
				_nMouseX = 0;
				_bHScrolling = false;

				// Converted to form coordinates because the scroll controls are direct children of
				// the form and their bounds are in those coordinates.
				Point point = this.PointToClient(Cursor.Position);
				if(point.X > btnScrollLeft.Right && point.X < scrollTrackerH.Left)
				{
					// The sender and arguments are not read by the click handlers, so null
					// arguments are acceptable.
					btnScrollLeft_Click(this,null);
				}
				else if(point.X > scrollTrackerH.Right && point.X < btnScrollRight.Left)
				{
					btnScrollRight_Click(this,null);
				}
			}
			catch(Exception exception)
			{
				_log.LogErr("Exception occurred while handling a mouse click on the horizontal scroll bar. {0}", exception.ToString());
			}
		}

		
		protected override void btnOrderNumber_Click(object sender, System.EventArgs e)
		{
			base.btnOrderNumber_Click (sender, e);
		}
		protected override void btnNetworkID_Click(object sender, System.EventArgs e)
		{
			base.btnNetworkID_Click (sender, e);
		}


		/// <summary>
		/// The customer header sorts by phone only when configuration says "phone"
		/// (case-insensitive); any other value, or a configuration error, sorts by name.
		/// </summary>
		protected override void btnName_Click(object sender, System.EventArgs e)
		{
			DPSSortFields eSort = DPSSortFields.SortByCustomerName;

			try
			{ 
				string strSortBy = Cfg.GetString("DPSManageOrders", "SortCustomerBy", "name");
				if (String.Compare(strSortBy, "phone", true) == 0)
				{
					eSort = DPSSortFields.SortByPhone;
				}
			}
			catch(Exception exception)
			{
				_log.LogErr("Exception occurred while accessing configuration for the order sorting. {0}", exception.ToString());
			}

			SortCollection(eSort);
		}

		protected override void btnDate_Click(object sender, System.EventArgs e)
		{
			base.btnDate_Click (sender, e);
		}

		protected override void btnSource_Click(object sender, System.EventArgs e)
		{
			base.btnSource_Click (sender, e);
		}

		protected override void btnPriority_Click(object sender, System.EventArgs e)
		{
			base.btnPriority_Click (sender, e);
		}

		private bool _bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

		/// <summary>
		/// RefreshView can itself invalidate the form, which would re-enter here; the flag breaks
		/// that loop, and finally clears it even if the refresh throws.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			if (!_bRefreshingOnInvalidate)
			{
				_bRefreshingOnInvalidate = true;
				try { RefreshView(); }
				finally { _bRefreshingOnInvalidate = false; }
			}
			// Base invalidation runs on every call, including the re-entrant ones that skip the
			// refresh.
			base.OnInvalidated (e);
		}
			
		/// <summary>
		/// Raised by ActiveOrderHelper when an order leaves the active list. The controller decides
		/// whether a completion alert applies; null means none is queued.
		/// </summary>
		private void OnActiveOrderDeleted(int nOrderID)
		{
			try
			{
				AlertMessageInfo alert = MySimpleController.GetOrderCompleteAlert(nOrderID);
				if (alert == null)
				{
					return;
				}

				SimpleAlertHandler.Instance.AddAlert(alert);

				_log.LogInfo("OnActiveOrderDeleted(): Added an order done alert for order ID = {0}", nOrderID.ToString());
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while handling an order completion event for order id = {0}. {1}", nOrderID.ToString(), e.ToString());				
			}
		}

		/// <summary>
		/// Lays out the header row. Info buttons get their visibility and offsets from
		/// SimpleModeHelper relative to the first configured info column. Fulfillment headers are
		/// then packed left to right until the next one would cross the print-tracking button, and
		/// the horizontal scroll bar is sized to span exactly the shown headers.
		/// </summary>
		private void SetupColumns()
		{
			try
			{
				btnOrderNumber.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.OrderID);
				btnNetworkID.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.NetworkID);
				btnName.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.CustomerName);
				btnDate.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.Date);
				btnSource.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.Source);
				btnPriority.Visible = SimpleModeHelper.Instance.GetColumnEnabled(SimpleColumns.Priority);
			
				// An empty list makes the index below throw, which is caught at the end and leaves
				// the previous layout in place.
				List<SimpleColumnInfo> lstCInfo = SimpleModeHelper.Instance.GetColumnInfo(SimpleOrderView.Activeorder);

				int nDeltaX = 0;
				int nDeltaY = 0;
				// The first control whose Name contains this button name supplies the origin.
				// Contains also matches renamed headers such as btnDate_Ascending. If nothing
				// matches, the origin stays at 0,0.
				string nBtnOrderName = lstCInfo[0].ButtonName;

				foreach(Control ctrl in this.Controls)
				{
					if(ctrl.Name.Contains(nBtnOrderName))
					{
						nDeltaX = ctrl.Location.X;
						nDeltaY = ctrl.Location.Y;
						break;
					}
				}

				btnNetworkID.Location = new System.Drawing.Point(this.GetXForInfoColumn(lstCInfo, SimpleColumns.NetworkID) + nDeltaX, nDeltaY);
				btnName.Location = new System.Drawing.Point(this.GetXForInfoColumn(lstCInfo, SimpleColumns.CustomerName) + nDeltaX, nDeltaY);
				btnDate.Location = new System.Drawing.Point(this.GetXForInfoColumn(lstCInfo, SimpleColumns.Date) + nDeltaX, nDeltaY);
				btnSource.Location = new System.Drawing.Point(this.GetXForInfoColumn(lstCInfo, SimpleColumns.Source) + nDeltaX, nDeltaY);
				btnPriority.Location = new System.Drawing.Point(this.GetXForInfoColumn(lstCInfo, SimpleColumns.Priority) + nDeltaX, nDeltaY);

				// Figure out which columns are displayed and where they are.
				// First, run through the visible controls
				int nNextX = this.GetOrderInfoWidth(lstCInfo) + nDeltaX;
				// Right limit for headers: the first row's print-tracking button X, shifted by the
				// same origin.
				int nButtonR = this.simpleOrderListItemCtrl1.btnPrintTracking.Location.X + nDeltaX;

				int nColWidth = this.textFieldOutput1.Width;
				int nScrollLeftX = nNextX;

				// Handle any simple mode columns
				this._nVisibleOutputCols = 0;
				// Slots fit while nNextX + width <= nButtonR. With start 581, width 70 and limit
				// 920, columns land at 581, 651, 721 and 791; the next would end at 931, so 4 are
				// shown. Disabled columns leave their slot hidden without using width.
				for (int nCol = 0; nCol < _nFulfillmentCols; nCol++)
				{
					this._arrLblColumns[nCol].Visible = false;
					// Determine which column we're starting at ( _nFirstColumn)
					if (nCol + _nFirstColumn < this._fulfillmentHelper.NumberOfColumns)
					{
						ColumnInfo columnInfo = this._fulfillmentHelper.GetColumnInfo(nCol + _nFirstColumn);
						if (null != columnInfo && columnInfo.Enabled)
						{
							// Don't make label visible if there's not enough room for it to fit.
							if (nNextX + nColWidth <= nButtonR)
							{
								_arrLblColumns[nCol].Location = new Point(nNextX, _arrLblColumns[nCol].Location.Y);
								nNextX = nNextX + nColWidth;
								_arrLblColumns[nCol].Visible = true;
								_nVisibleOutputCols += 1;							
								// Columns needing metric translation swap their label key for the
								// metric or English variant chosen by MediaSupport.
								_arrLblColumns[nCol].TextDatabaseKey = (columnInfo.NeedsMetricTranslation) ? MediaSupport.Instance.GetMetricOrEnglishKey(columnInfo.LabelKey) : columnInfo.LabelKey;
								_arrLblColumns[nCol].RefreshBackground();
							}
						}
					}
				}

				// Hidden while moved and resized, then shown again.
				btnScrollLeft.Visible = false;
				scrollbarH.Visible = false;
				scrollTrackerH.Visible = false;
				btnScrollRight.Visible = false;

				btnScrollLeft.Location = new Point(nScrollLeftX, btnScrollLeft.Location.Y);
				// The right button's right edge lands at the end of the last shown header; e.g.
				// start 581, width 70 and 4 shown puts it at 861.
				btnScrollRight.Location = new Point(nScrollLeftX + nColWidth * _nVisibleOutputCols - btnScrollRight.Size.Width, btnScrollRight.Location.Y);
				scrollbarH.Location = new Point(btnScrollLeft.Location.X, btnScrollLeft.Location.Y);
				scrollbarH.Size = new Size(btnScrollRight.Location.X + btnScrollRight.Size.Width - scrollbarH.Location.X, scrollbarH.Size.Height);
				// The tracker is 7% of the bar; a 280-pixel bar gives 19.6, which Convert.ToInt32
				// rounds to 20.
				scrollTrackerH.Size = new Size(Convert.ToInt32(scrollbarH.Size.Width * 0.07), scrollTrackerH.Size.Height);

				btnScrollLeft.Visible = true;
				scrollbarH.Visible = true;
				scrollTrackerH.Visible = true;
				btnScrollRight.Visible = true;
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while setting up the columns. {0}", e.ToString());
			}			
		}
				
		
		/// <summary>
		/// Does nothing while the display is inactive. Otherwise it highlights the header matching
		/// the sort field and updates the scroll buttons. It then recomputes every column's icon
		/// and label for each shown order row.
		/// </summary>
		protected override void RefreshView()
		{
			if (!DisplayActive)
			{
				return;
			}

			base.RefreshView ();

			try
			{
				// Every header is cleared first, so only the header for the current sort stays
				// highlighted.
				this.btnOrderNumber.Hilighted = false;
				this.btnNetworkID.Hilighted = false;				
				this.btnName.Hilighted = false;
				this.btnDate.Hilighted = false;
				this.btnPriority.Hilighted = false;				
				this.btnSource.Hilighted = false;				

				DPSSortFields eSort = MyController.SortField;
				switch (eSort)
				{
						//
						// Set the hilighted state of the appropriate button by sort field.
						//
					case DPSSortFields.SortByOrderNumber:
						HilightButton(this.btnOrderNumber);
						break;
				
					case DPSSortFields.SortByCustomerNetworkID:
						HilightButton(this.btnNetworkID);
						break;

					case DPSSortFields.SortByPriority:
						HilightButton(this.btnPriority);

						if (_bAscendingSort)
						{
							// The name carries the sort direction; SetupColumns still finds this
							// button because it matches names with Contains.
							btnPriority.Name = "btnPriority_Ascending";
						}
						else
						{
							btnPriority.Name = "btnPriority_Descending";
						}

						break;

					case DPSSortFields.SortByCustomerName:
						HilightButton(this.btnName);
						break;	

					case DPSSortFields.SortByPhone:
						// Phone sorting shares the customer header, matching btnName_Click.
						HilightButton(this.btnName);
						break;	

					case DPSSortFields.SortByOrderDate:
						HilightButton(this.btnDate);

						if (_bAscendingSort)
						{
							btnDate.Name = "btnDate_Ascending";
						}
						else
						{
							btnDate.Name = "btnDate_Descending";
						}

						break;	

					case DPSSortFields.SortBySource:
						HilightButton(this.btnSource);
						break;
				}				

				// Recomputed on each refresh, which re-enables buttons that the click handlers
				// disabled at an end.
				btnScrollLeft.Enabled = _nFirstColumn > 0;
				btnScrollRight.Enabled = _nFirstColumn + _nVisibleOutputCols < _fulfillmentHelper.NumberOfColumns;

				for (int i = 0; i < _nDisplayItems; i++)
				{
					// Rows past the order count are skipped, so they stay hidden from
					// ActivateView.
					if (i + _nFirstItem >= MyController.GetOrderCount())
					{
						continue;
					}

					DPSOrderInfo order = null;
					try
					{
						order = MyController.GetOrderInfo(i + _nFirstItem);
						if (null == order)
						{
							_log.LogWarn("Couldn't get order information for order number = {0}.", (i + _nFirstItem));
							continue;
						}

						// These track off-screen columns left and right of the window:
						// NeverScrollTo until one is seen, then OffScreenButOK, MustScrollTo once
						// a Ready column is found, or DisableMove on an error state.
						DPSScrollToStates eLastViableState = DPSScrollToStates.NeverScrollTo;
						DPSScrollToStates eNextViableState = DPSScrollToStates.NeverScrollTo;

						try
						{
							// Loops over every fulfillment column, not only the shown ones, so
							// poster alerts and the off-screen states cover the whole order.
							for (int nCol = 0; nCol < _fulfillmentHelper.NumberOfColumns; nCol++)
							{
								ColumnInfo columnInfo = _fulfillmentHelper.GetColumnInfo(nCol);
								DPSFulfillmentIconStates nState = DPSFulfillmentIconStates.None;
								
								// A poster confirm alert is raised only when the controller
								// reports confirm-not-release, the column has a poster LP and
								// media is queued. PosterAlertAlreadyProcessed stops each refresh
								// from adding the same alert again for that order and media.
								if (MyController.NeedConfirmButtonNotRelease(columnInfo) && !string.IsNullOrEmpty(columnInfo.PosterLP))
								{
									string type = "";
									String media = MyController.GetQueuedPosterProductForColumn(order, columnInfo, ref type);
									if (!string.IsNullOrEmpty(media))
									{
										// Stored on the shared ColumnInfo, so it persists for
										// later refreshes and other orders.
										columnInfo.LPtoRelease = media;

										if (!SimpleAlertHandler.Instance.PosterAlertAlreadyProcessed(order.OrderID, media))
										{
											AlertMessageInfo alert = new AlertMessageInfo(SimpleAlertHandler.AlertPriority.High, true, columnInfo);
											alert.OrderID = order.OrderID;
											alert.OrderNumber = order.OrderNumber;
											alert.FirstName = order.FirstName;  
											alert.LastName = order.LastName;  
											alert.Phone = order.PhoneNumber;
											alert.DestinationLP = media;
											SimpleAlertHandler.Instance.AddAlert(alert);
											_log.LogInfo("Added simple mode media confirm alert for order id = {0}, column = {1}, LP = {2}", order.OrderID.ToString(), columnInfo.Name, media);
										}
									}
								}
								
								// Only columns that serve one of the order's product destinations
								// get a computed icon state; all others stay None unless waiting
								// release.
								if (IsColumnDestinationForOrder(order, columnInfo))
								{
									nState = columnInfo.GetIconState(order.Tasks, MyController.IsCDorDVDWriting(order.OrderID));
									
									if (nState == DPSFulfillmentIconStates.Ready)
									{
										// A Ready column also records which products still need
										// release.
										order.ProductsNeedingRelease = columnInfo.CheckForLastProductRelease(order.Tasks);
									}
								}
								
								// A column waiting for release shows Ready regardless of the state
								// computed above.
								if (MyController.IsOrderWaitingRelease(order.OrderID, columnInfo))
								{
									nState = DPSFulfillmentIconStates.Ready;
								}	
								
								// Determine the buttons to show arrows on for scroll to
								if (nCol < _nFirstColumn)
								{
									if (eLastViableState == DPSScrollToStates.NeverScrollTo)
									{
										eLastViableState = DPSScrollToStates.OffScreenButOK;
									}

									if (eLastViableState == DPSScrollToStates.MustScrollTo)
									{
										goto Continue_Outer_Loop;
									}

									switch (nState)
									{
										case DPSFulfillmentIconStates.Ready:
											eLastViableState = DPSScrollToStates.MustScrollTo;
											goto Continue_Outer_Loop;

										case DPSFulfillmentIconStates.Error1:
										case DPSFulfillmentIconStates.Error2:
										case DPSFulfillmentIconStates.Error3:
										case DPSFulfillmentIconStates.Error5:
										case DPSFulfillmentIconStates.Error7:
											eLastViableState = DPSScrollToStates.DisableMove;
											goto Continue_Outer_Loop;

										default:
											goto Continue_Outer_Loop;
									}
								}
								
								// Columns right of the window are handled the same way through
								// eNextViableState.
								if (nCol >= _nFirstColumn + _nVisibleOutputCols)
								{
									if (eNextViableState == DPSScrollToStates.NeverScrollTo)
									{
										eNextViableState = DPSScrollToStates.OffScreenButOK;
									}

									if (eNextViableState == DPSScrollToStates.MustScrollTo)
									{
										goto Continue_Outer_Loop;
									}

									switch (nState)
									{
										case DPSFulfillmentIconStates.Ready:
											eNextViableState = DPSScrollToStates.MustScrollTo;
											goto Continue_Outer_Loop;

										case DPSFulfillmentIconStates.Error1:
										case DPSFulfillmentIconStates.Error2:
										case DPSFulfillmentIconStates.Error3:
										case DPSFulfillmentIconStates.Error5:
										case DPSFulfillmentIconStates.Error7:
											eNextViableState = DPSScrollToStates.DisableMove;
											goto Continue_Outer_Loop;

										default:
											goto Continue_Outer_Loop;
									}
								}

								//If order is partial because the device is paused change the icon state to Paused Device.
								if (DPSFulfillmentIconStates.Partial == nState && IsOutputPaused(order, columnInfo))
								{
									nState = DPSFulfillmentIconStates.Pause;
								}

								// An order not yet started whose column is in progress may be
								// shown as paused, depending on configuration. The match is
								// case-sensitive; any other value keeps InProgress.
								if (order.OrderNotStarted && DPSFulfillmentIconStates.InProgress == nState)
								{
									string sInactiveOrderIcon = Velneto.RetailPlatform.Config.Cfg.GetString("DPSManageOrders",
																							"InactiveOrderIcon", "");
									if (sInactiveOrderIcon.Equals("PausedOrder"))
									{
										nState = DPSFulfillmentIconStates.PausedOrder;
									}
									else if (sInactiveOrderIcon.Equals("PausedDevice"))
									{
										nState = DPSFulfillmentIconStates.Pause;
									}
								}

								// The slot is the column index minus the scroll offset, e.g.
								// column 5 with first column 3 draws in slot 2.
								this._arrListItems[i].SetIconState(nCol - _nFirstColumn, nState, DPSExceptionStatus.None);

								// Bypassed columns leave their existing label unchanged.
								if (nState != DPSFulfillmentIconStates.Bypassed)
								{
									if (IsColumnDestinationForOrder(order, columnInfo))
									{
										// Put tasks in detail list
										DisplayTaskLabel(i, order, nCol - _nFirstColumn);
                                    }
									else
									{
										this._arrListItems[i].SetOutputLabel(nCol - _nFirstColumn, "");
									}
								}

// Reached by every column iteration, including the skipped off-screen ones, so print-tracking
// visibility is reapplied per column.
Continue_Outer_Loop:							
								this._arrListItems[i].PrintTrackingButtonVisible = MyController.ShowPrintLabelBtn() && MyController.EnablePrintLabelBtn(i);									
							}

							// Clears slots past the last column; e.g. 6 columns with first column
							// 0 clears slots 6 to 9.
							for (int nCol = _fulfillmentHelper.NumberOfColumns - _nFirstColumn; nCol < _nFulfillmentCols; nCol++)
							{
								this._arrListItems[i].SetIconState(nCol, DPSFulfillmentIconStates.None, DPSExceptionStatus.None);
								this._arrListItems[i].SetOutputLabel(nCol, "");
							}
						}
						catch (Exception e)
						{
							_log.LogErr("Exception occurred while determining the current tasks for order with id {0}. {1}", order.OrderID, e.ToString());
						}

						// The row is shown even if the column loop threw, since that exception was
						// caught above.
						this._arrListItems[i].Visible = true;
					}
					catch (Exception e)
					{
						// Logs the order number when the order was fetched, otherwise the list
						// index.
						_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", (order != null ? (object)order.OrderNumber : i + _nFirstItem), e.ToString());
					}
				}
			}
			catch(Exception e)
			{
				_log.LogErr("An error occurred while refreshing the simple active orders form. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Marks the poster printer unavailable as soon as a dialog is on screen or any poster
		/// column is active. It marks it available again only after five consecutive passes find no
		/// busy poster column.
		/// </summary>
		protected override void SetPosterPrinterAvailablity()
		{
			bool found = true;
			for (int nCol = 0; nCol < this._fulfillmentHelper.NumberOfColumns; nCol++)
			{
				ColumnInfo columnInfo = this._fulfillmentHelper.GetColumnInfo(nCol);
				// Once one busy poster column is found, the remaining columns are not checked.
				if (found && !string.IsNullOrEmpty(columnInfo.PosterLP))
				{
					if (SimpleAlertHandler.Instance.DialogIsOnScreen || MyController.CheckIfColumnActive(columnInfo))
					{
						SimpleAlertHandler.Instance.PosterPrinterIsAvailable = false;
						found = false;
					}
				}
			}

			if (found)
			{
				_nPosterAvailableChecksTrue += 1;
			}
			else
			{
				_nPosterAvailableChecksTrue = 0;
			}

			// Greater than 4 means the fifth consecutive clear pass. The counter then restarts, so
			// the next true is set after another five passes.
			if (_nPosterAvailableChecksTrue > 4)
			{
				//Need 5 tries of finding all posters not active
				SimpleAlertHandler.Instance.PosterPrinterIsAvailable = true;
				_nPosterAvailableChecksTrue = 0;
			}
		}


		/// <summary>
		/// For the specified order, returns whether or not it has products bound to the column's destination.
		/// </summary>
		private bool IsColumnDestinationForOrder(DPSOrderInfo order, ColumnInfo columnInfo)
		{
			// A column with no destinations matches every order; otherwise any one product whose
			// destination the column has is enough.
			bool bIsMatch = true;
			try
			{
				if (columnInfo.NumberOfDestinations > 0)
				{
					bIsMatch = false;

					for (int nProd = 0; nProd < order.Products.Count; nProd++)
					{
						if (columnInfo.HasDestination(((DPSProductInfo)order.Products[nProd]).Destination))
						{
							bIsMatch = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				// On an exception the method returns the value reached so far, which may be true
				// or false.
				_log.LogErr("Exception occurred while determining whether or not this column has a destination that matches a destination for this order id = {0}. {1}", order, e.ToString());
			}

			return bIsMatch;
		}

		/// <summary>
		/// If the order has a detail in its output column and that output device is paused, return true;
		/// </summary>
		/// <param name="order"></param>
		/// <param name="columnInfo"></param>
		/// <returns></returns>
		private bool IsOutputPaused(DPSOrderInfo order, ColumnInfo columnInfo)
		{
			// Returns true at the first product that is routed to this column and whose
			// destination device is paused; returns false otherwise, including after an exception.
			try
			{
				for (int nProd = 0; nProd < order.Products.Count; nProd++)
				{
					DPSProductInfo prod = (DPSProductInfo) order.Products[nProd];
					if (columnInfo.HasDestination(((DPSProductInfo)order.Products[nProd]).Destination)) 
					{							
						// if this is the output and it is paused return true.
						if (MyController.IsOutputDevicePaused(prod.Destination)) 
						{
							return true;
						}
					}
				}
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while determining the output device of an order with id {0}. {1}", order.OrderID, e.ToString());
			}
			return false;
		}
				
		/// <summary>
		/// Lightweight update between full refreshes: only the labels of shown orders flagged
		/// ProgressUpdated are rewritten. Icon states are not touched.
		/// </summary>
		protected override void DisplayProgressUpdates()
		{
			try
			{
				for (int i = 0; i < _nDisplayItems; i++)
				{
					if (i + _nFirstItem >= MyController.GetOrderCount())
					{
						// Stops at the first row past the order count, since later rows have no
						// order either.
						break;
					}

					DPSOrderInfo order = null;
					order = MyController.GetOrderInfo(i + _nFirstItem);
					if (null == order)
					{
						_log.LogWarn("Couldn't get order information for order number = {0}.", (i + _nFirstItem));
					}
					else
					{
						if (order.ProgressUpdated)
						{
							// Update progress field
							for (int nCol = 0; nCol < _nFulfillmentCols; nCol++)
							{
								// Slots past the last fulfillment column are skipped;
								// DisplayTaskLabel blanks hidden slots itself.
								if (nCol + _nFirstColumn < _fulfillmentHelper.NumberOfColumns)
								{
									this.DisplayTaskLabel(i, order, nCol);
								}
							}
						}
					}
				}

				// Clear the flag for all orders, regardless of them being in view or not
				MyController.GetOrders().ProgressUpdated = false;
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while updating the displayed progress. {0}", e.ToString());				
			}		
		}

		/// <summary>
		/// Builds a cell label from the controller's output location plus, when the column shows
		/// progress, the first incomplete task with displayable progress. E.g. location "Printer 2"
		/// and a task at 45 percent gives that name, a newline, then 45 with the localized percent
		/// sign.
		/// </summary>
		private void DisplayTaskLabel(int nRow, DPSOrderInfo order, int nColumn)
		{
			try
			{
				// Determine which column we're starting at ( _nFirstColumn)
				ColumnInfo columnInfo = this._fulfillmentHelper.GetColumnInfo(nColumn + _nFirstColumn);
				// Blank when the column does not serve the order or its header slot is hidden.
				if (!IsColumnDestinationForOrder(order, columnInfo) || !this._arrLblColumns[nColumn].Visible)
				{
					this._arrListItems[nRow].SetOutputLabel(nColumn, "");
					return;
				}

				string strLabel = MyController.GetOutputLocation(order, columnInfo);
				if (strLabel.Length > 0)
				{
					// The newline is added only when a location exists, so progress text alone
					// starts on the first line.
					strLabel = strLabel + "\n";
				}

                // Progress is not shown while the column waits for release; the label then holds
                // only the location.
                if (columnInfo.DisplayProgress && !MyController.IsOrderWaitingRelease(order.OrderID, columnInfo))
				{
					for (int k = 0; k < columnInfo.NumberOfTasks; k++)
					{
						if (order.Tasks.ContainsKey(((TaskInfo)columnInfo.Tasks[k]).m_strTaskName))
						{
							DPSOrderTaskInfo task = (DPSOrderTaskInfo)order.Tasks[((TaskInfo)columnInfo.Tasks[k]).m_strTaskName];

							if ((task.State != EpxTaskState.Completed) && (task.State !=  EpxTaskState.CompletedOnSourceStation))
							{
								// For a CD column, reaching an incomplete task while no CD or DVD
								// is writing ends the search, so no progress is shown.
								if (columnInfo.Name.Contains("CD") && !MyController.IsCDorDVDWriting(order.OrderID))
								{
									break;
								}
								String strDisplay = "";

								// Percent tasks show percent; other tasks show parts, e.g. 3 of
								// 10, through the localized format.
								if (task.UsingPercent && task.PercentComplete > 0)
								{
									strDisplay = LocalizeProgressString(task.PercentComplete);
								}
								else if (!task.UsingPercent && (task.PartsComplete > 0) && (task.PartsTotal > 0))
								{
									strDisplay = LocalizeProgressString(task.PartsComplete, task.PartsTotal);
								}

								// The first task that produced text ends the search.
								if (strDisplay.Length > 0)
								{
									strLabel = strLabel + strDisplay;
									break;
								}
							}
						}
					}
				}
		
				this._arrListItems[nRow].SetOutputLabel(nColumn, strLabel);
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while displaying the label for the icon in column {0} for order with ID {1}. {2}", nColumn.ToString(), order.OrderID.ToString(), e.ToString());
			}			
		}
		
		/// <summary>
		/// Only 1 to 99 produce text; 0 and 100 give an empty string, so the cell shows just the
		/// location.
		/// </summary>
		private string LocalizeProgressString(int nPercent)
		{
			string sRet = "";
			try
			{
				if ((nPercent > 0) && (nPercent < 100))
				{
                    string percentSign = MediaSupport.Instance.GetTextString("FormManageOrders.PercentSign");
                    sRet = nPercent.ToString() + percentSign;
				}
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while localizing a progress string. {0}", e.ToString());
				sRet = "";
			}

			return sRet;
		}

		/// <summary>
		/// Only a partial count produces text; e.g. 10 of 10 or 0 of 10 gives an empty string.
		/// </summary>
		private string LocalizeProgressString(int nCompleted, int nTotal)
		{
			string sRet = "";
			try
			{
				if ((nCompleted > 0) && (nCompleted < nTotal))
				{
					sRet = string.Format(MediaSupport.Instance.GetTextString("FormManageOrders.XOutOfYFormat"), nCompleted.ToString(), nTotal.ToString());
				}
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while localizing a progress string. {0}", e.ToString());
				sRet = "";
			}

			return sRet;
		}
		
		/// <summary>
		/// Asks OrderStatusHelper to resume paused orders once per form instance, and only when the
		/// configuration key is true.
		/// </summary>
		private void checkForPausedOrders()
		{
			try
			{
				if (!_bCheckedForPausedOrders && Cfg.GetBool("DPSManageOrders", "ResumePausedAtStarup", false))
				{
					_bCheckedForPausedOrders = true;
					OrderStatusHelper.Instance.CheckResumePausedOrders();
				}
			}
			catch(Exception e)
			{
				_log.LogErr("checkForPausedOrders: {0}", e.ToString());
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases designer components; the base class disposal runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnPriority = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnSource = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnScrollLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnScrollRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.scrollbarH = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.scrollTrackerH = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textFieldOutput10 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput9 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput8 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput7 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput6 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput5 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput4 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput3 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput2 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.textFieldOutput1 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.btnNetworkID = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // btnPriority
            // 
            this.btnPriority.BackColor = System.Drawing.Color.Transparent;
            this.btnPriority.BorderColor = System.Drawing.Color.Red;
            this.btnPriority.BorderVisible = false;
            this.btnPriority.BorderWidth = 1;
            this.btnPriority.DatabaseKey = "FormSimpleOrders.btnColumnXSmlAsc";
            this.btnPriority.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPriority.Hilighted = false;
            this.btnPriority.IdentifierForControl = null;
            this.btnPriority.Location = new System.Drawing.Point(505, 130);
            this.btnPriority.Name = "btnPriority";
            this.btnPriority.SecureLogging = false;
            this.btnPriority.Size = new System.Drawing.Size(75, 60);
            this.btnPriority.StaticContentControl = true;
            this.btnPriority.TabIndex = 338;
            this.btnPriority.Text = null;
            this.btnPriority.TextAlignLocked = false;
            this.btnPriority.TextColorKey = "Text.White";
            this.btnPriority.TextDatabaseKey = "FormManageOrders.lblPriority";
            this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnPriority.TextMargin = 0;
            this.btnPriority.TextOpacity = 255;
            this.btnPriority.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPriority.TextUseParentText = false;
            this.btnPriority.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPriority.UseVisualStyleBackColor = false;
            this.btnPriority.Click += new System.EventHandler(this.btnPriority_Click);
            // 
            // btnSource
            // 
            this.btnSource.BackColor = System.Drawing.Color.Transparent;
            this.btnSource.BorderColor = System.Drawing.Color.Red;
            this.btnSource.BorderVisible = false;
            this.btnSource.BorderWidth = 1;
            this.btnSource.DatabaseKey = "FormSimpleOrders.btnColumnXSmlAsc";
            this.btnSource.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSource.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnSource.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnSource.Hilighted = false;
            this.btnSource.IdentifierForControl = null;
            this.btnSource.Location = new System.Drawing.Point(429, 130);
            this.btnSource.Name = "btnSource";
            this.btnSource.SecureLogging = false;
            this.btnSource.Size = new System.Drawing.Size(75, 60);
            this.btnSource.StaticContentControl = true;
            this.btnSource.TabIndex = 340;
            this.btnSource.Text = null;
            this.btnSource.TextAlignLocked = false;
            this.btnSource.TextColorKey = "Text.White";
            this.btnSource.TextDatabaseKey = "FormSimpleOrdersBase.btnSource";
            this.btnSource.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnSource.TextMargin = 0;
            this.btnSource.TextOpacity = 255;
            this.btnSource.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSource.TextUseParentText = false;
            this.btnSource.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSource.UseVisualStyleBackColor = false;
            this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // btnDate
            // 
            this.btnDate.BackColor = System.Drawing.Color.Transparent;
            this.btnDate.BorderColor = System.Drawing.Color.Red;
            this.btnDate.BorderVisible = false;
            this.btnDate.BorderWidth = 1;
            this.btnDate.DatabaseKey = "FormSimpleOrders.btnColumnSmlAsc";
            this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDate.Hilighted = false;
            this.btnDate.IdentifierForControl = null;
            this.btnDate.Location = new System.Drawing.Point(333, 130);
            this.btnDate.Name = "btnDate";
            this.btnDate.SecureLogging = false;
            this.btnDate.Size = new System.Drawing.Size(95, 60);
            this.btnDate.StaticContentControl = true;
            this.btnDate.TabIndex = 337;
            this.btnDate.Text = null;
            this.btnDate.TextAlignLocked = false;
            this.btnDate.TextColorKey = "Text.White";
            this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
            this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnDate.TextMargin = 0;
            this.btnDate.TextOpacity = 255;
            this.btnDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDate.TextUseParentText = false;
            this.btnDate.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDate.UseVisualStyleBackColor = false;
            this.btnDate.Click += new System.EventHandler(this.btnDate_Click);
            // 
            // btnName
            // 
            this.btnName.BackColor = System.Drawing.Color.Transparent;
            this.btnName.BorderColor = System.Drawing.Color.Red;
            this.btnName.BorderVisible = false;
            this.btnName.BorderWidth = 1;
            this.btnName.DatabaseKey = "FormSimpleOrders.btnColumnMedAsc";
            this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(232, 130);
            this.btnName.Name = "btnName";
            this.btnName.SecureLogging = false;
            this.btnName.Size = new System.Drawing.Size(100, 60);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 339;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = "Text.White";
            this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
            this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnName.TextMargin = 0;
            this.btnName.TextOpacity = 255;
            this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnName.TextUseParentText = false;
            this.btnName.Trimming = System.Drawing.StringTrimming.Word;
            this.btnName.UseVisualStyleBackColor = false;
            this.btnName.Click += new System.EventHandler(this.btnName_Click);
            // 
            // btnScrollLeft
            // 
            this.btnScrollLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnScrollLeft.BorderColor = System.Drawing.Color.Red;
            this.btnScrollLeft.BorderVisible = false;
            this.btnScrollLeft.BorderWidth = 1;
            this.btnScrollLeft.DatabaseKey = "FormSimpleOrders.btnScrollLeft";
            this.btnScrollLeft.Enabled = false;
            this.btnScrollLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollLeft.Hilighted = false;
            this.btnScrollLeft.IdentifierForControl = null;
            this.btnScrollLeft.Location = new System.Drawing.Point(505, 686);
            this.btnScrollLeft.Name = "btnScrollLeft";
            this.btnScrollLeft.SecureLogging = false;
            this.btnScrollLeft.Size = new System.Drawing.Size(40, 25);
            this.btnScrollLeft.StaticContentControl = true;
            this.btnScrollLeft.TabIndex = 225;
            this.btnScrollLeft.Text = null;
            this.btnScrollLeft.TextAlignLocked = false;
            this.btnScrollLeft.TextColorKey = null;
            this.btnScrollLeft.TextDatabaseKey = null;
            this.btnScrollLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollLeft.TextMargin = 0;
            this.btnScrollLeft.TextOpacity = 255;
            this.btnScrollLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollLeft.TextUseParentText = false;
            this.btnScrollLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollLeft.UseVisualStyleBackColor = false;
            this.btnScrollLeft.Click += new System.EventHandler(this.btnScrollLeft_Click);
            // 
            // btnScrollRight
            // 
            this.btnScrollRight.BackColor = System.Drawing.Color.Transparent;
            this.btnScrollRight.BorderColor = System.Drawing.Color.Red;
            this.btnScrollRight.BorderVisible = false;
            this.btnScrollRight.BorderWidth = 1;
            this.btnScrollRight.DatabaseKey = "FormSimpleOrders.btnScrollRight";
            this.btnScrollRight.Enabled = false;
            this.btnScrollRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollRight.Hilighted = false;
            this.btnScrollRight.IdentifierForControl = null;
            this.btnScrollRight.Location = new System.Drawing.Point(815, 686);
            this.btnScrollRight.Name = "btnScrollRight";
            this.btnScrollRight.SecureLogging = false;
            this.btnScrollRight.Size = new System.Drawing.Size(40, 25);
            this.btnScrollRight.StaticContentControl = true;
            this.btnScrollRight.TabIndex = 226;
            this.btnScrollRight.Text = null;
            this.btnScrollRight.TextAlignLocked = false;
            this.btnScrollRight.TextColorKey = null;
            this.btnScrollRight.TextDatabaseKey = null;
            this.btnScrollRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnScrollRight.TextMargin = 0;
            this.btnScrollRight.TextOpacity = 255;
            this.btnScrollRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollRight.TextUseParentText = false;
            this.btnScrollRight.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollRight.UseVisualStyleBackColor = false;
            this.btnScrollRight.Click += new System.EventHandler(this.btnScrollRight_Click);
            // 
            // scrollbarH
            // 
            this.scrollbarH.DatabaseKey = "FormSimpleOrders.imgHScrollbar";
            this.scrollbarH.IdentifierForControl = null;
            this.scrollbarH.ImageFilePath = null;
            this.scrollbarH.Location = new System.Drawing.Point(505, 686);
            this.scrollbarH.Name = "scrollbarH";
            this.scrollbarH.Size = new System.Drawing.Size(350, 25);
            this.scrollbarH.StaticContentControl = false;
            this.scrollbarH.TabIndex = 227;
            this.scrollbarH.Click += new System.EventHandler(this.scrollbarH_Click);
            // 
            // scrollTrackerH
            // 
            this.scrollTrackerH.BackColor = System.Drawing.Color.Transparent;
            this.scrollTrackerH.BorderColor = System.Drawing.Color.Red;
            this.scrollTrackerH.BorderVisible = false;
            this.scrollTrackerH.BorderWidth = 1;
            this.scrollTrackerH.DatabaseKey = "FormSimpleOrders.btnHScrollScrubber";
            this.scrollTrackerH.Enabled = false;
            this.scrollTrackerH.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.scrollTrackerH.Hilighted = false;
            this.scrollTrackerH.IdentifierForControl = null;
            this.scrollTrackerH.Location = new System.Drawing.Point(587, 686);
            this.scrollTrackerH.Name = "scrollTrackerH";
            this.scrollTrackerH.SecureLogging = false;
            this.scrollTrackerH.Size = new System.Drawing.Size(24, 25);
            this.scrollTrackerH.StaticContentControl = true;
            this.scrollTrackerH.TabIndex = 228;
            this.scrollTrackerH.Text = null;
            this.scrollTrackerH.TextAlignLocked = false;
            this.scrollTrackerH.TextColorKey = null;
            this.scrollTrackerH.TextDatabaseKey = null;
            this.scrollTrackerH.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.scrollTrackerH.TextMargin = 0;
            this.scrollTrackerH.TextOpacity = 255;
            this.scrollTrackerH.TextTrimming = System.Drawing.StringTrimming.Word;
            this.scrollTrackerH.TextUseParentText = false;
            this.scrollTrackerH.Trimming = System.Drawing.StringTrimming.Word;
            this.scrollTrackerH.UseVisualStyleBackColor = false;
            this.scrollTrackerH.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollTrackerH_MouseDown);
            this.scrollTrackerH.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollTrackerH_MouseMove);
            this.scrollTrackerH.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollTrackerH_MouseUp);
            // 
            // btnOrderNumber
            // 
            this.btnOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.btnOrderNumber.BorderColor = System.Drawing.Color.Red;
            this.btnOrderNumber.BorderVisible = false;
            this.btnOrderNumber.BorderWidth = 1;
            this.btnOrderNumber.DatabaseKey = "FormSimpleOrders.btnColumnLrgAsc";
            this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOrderNumber.Hilighted = false;
            this.btnOrderNumber.IdentifierForControl = null;
            this.btnOrderNumber.Location = new System.Drawing.Point(20, 130);
            this.btnOrderNumber.Name = "btnOrderNumber";
            this.btnOrderNumber.SecureLogging = false;
            this.btnOrderNumber.Size = new System.Drawing.Size(110, 60);
            this.btnOrderNumber.StaticContentControl = true;
            this.btnOrderNumber.TabIndex = 336;
            this.btnOrderNumber.Text = null;
            this.btnOrderNumber.TextAlignLocked = false;
            this.btnOrderNumber.TextColorKey = "Text.White";
            this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
            this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnOrderNumber.TextMargin = 0;
            this.btnOrderNumber.TextOpacity = 255;
            this.btnOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.TextUseParentText = false;
            this.btnOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.UseVisualStyleBackColor = false;
            this.btnOrderNumber.Click += new System.EventHandler(this.btnOrderNumber_Click);
            // 
            // textFieldOutput10
            // 
            this.textFieldOutput10.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput10.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput10.CaretHeight = 20;
            this.textFieldOutput10.CaretPosition = 0;
            this.textFieldOutput10.CaretWidth = 2;
            this.textFieldOutput10.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput10.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput10.Location = new System.Drawing.Point(861, 130);
            this.textFieldOutput10.Name = "textFieldOutput10";
            this.textFieldOutput10.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput10.SpaceWidth = 6;
            this.textFieldOutput10.TabIndex = 356;
            this.textFieldOutput10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput10.TextAlignLocked = false;
            this.textFieldOutput10.TextColorKey = "Text.White";
            this.textFieldOutput10.TextDatabaseKey = "Label";
            this.textFieldOutput10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput10.TextMargin = 5;
            this.textFieldOutput10.TextOpacity = 255;
            this.textFieldOutput10.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput10.TextUseParentText = true;
            // 
            // textFieldOutput9
            // 
            this.textFieldOutput9.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput9.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput9.CaretHeight = 20;
            this.textFieldOutput9.CaretPosition = 0;
            this.textFieldOutput9.CaretWidth = 2;
            this.textFieldOutput9.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput9.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput9.Location = new System.Drawing.Point(861, 130);
            this.textFieldOutput9.Name = "textFieldOutput9";
            this.textFieldOutput9.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput9.SpaceWidth = 6;
            this.textFieldOutput9.TabIndex = 356;
            this.textFieldOutput9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput9.TextAlignLocked = false;
            this.textFieldOutput9.TextColorKey = "Text.White";
            this.textFieldOutput9.TextDatabaseKey = "Label";
            this.textFieldOutput9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput9.TextMargin = 5;
            this.textFieldOutput9.TextOpacity = 255;
            this.textFieldOutput9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput9.TextUseParentText = true;
            // 
            // textFieldOutput8
            // 
            this.textFieldOutput8.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput8.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput8.CaretHeight = 20;
            this.textFieldOutput8.CaretPosition = 0;
            this.textFieldOutput8.CaretWidth = 2;
            this.textFieldOutput8.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput8.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput8.Location = new System.Drawing.Point(861, 130);
            this.textFieldOutput8.Name = "textFieldOutput8";
            this.textFieldOutput8.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput8.SpaceWidth = 6;
            this.textFieldOutput8.TabIndex = 356;
            this.textFieldOutput8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput8.TextAlignLocked = false;
            this.textFieldOutput8.TextColorKey = "Text.White";
            this.textFieldOutput8.TextDatabaseKey = "Label";
            this.textFieldOutput8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput8.TextMargin = 5;
            this.textFieldOutput8.TextOpacity = 255;
            this.textFieldOutput8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput8.TextUseParentText = true;
            // 
            // textFieldOutput7
            // 
            this.textFieldOutput7.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput7.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput7.CaretHeight = 20;
            this.textFieldOutput7.CaretPosition = 0;
            this.textFieldOutput7.CaretWidth = 2;
            this.textFieldOutput7.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput7.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput7.Location = new System.Drawing.Point(861, 130);
            this.textFieldOutput7.Name = "textFieldOutput7";
            this.textFieldOutput7.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput7.SpaceWidth = 6;
            this.textFieldOutput7.TabIndex = 356;
            this.textFieldOutput7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput7.TextAlignLocked = false;
            this.textFieldOutput7.TextColorKey = "Text.White";
            this.textFieldOutput7.TextDatabaseKey = "Label";
            this.textFieldOutput7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput7.TextMargin = 5;
            this.textFieldOutput7.TextOpacity = 255;
            this.textFieldOutput7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput7.TextUseParentText = true;
            // 
            // textFieldOutput6
            // 
            this.textFieldOutput6.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput6.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput6.CaretHeight = 20;
            this.textFieldOutput6.CaretPosition = 0;
            this.textFieldOutput6.CaretWidth = 2;
            this.textFieldOutput6.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput6.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput6.Location = new System.Drawing.Point(861, 130);
            this.textFieldOutput6.Name = "textFieldOutput6";
            this.textFieldOutput6.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput6.SpaceWidth = 6;
            this.textFieldOutput6.TabIndex = 356;
            this.textFieldOutput6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput6.TextAlignLocked = false;
            this.textFieldOutput6.TextColorKey = "Text.White";
            this.textFieldOutput6.TextDatabaseKey = "Label";
            this.textFieldOutput6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput6.TextMargin = 5;
            this.textFieldOutput6.TextOpacity = 255;
            this.textFieldOutput6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput6.TextUseParentText = true;
            // 
            // textFieldOutput5
            // 
            this.textFieldOutput5.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput5.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput5.CaretHeight = 20;
            this.textFieldOutput5.CaretPosition = 0;
            this.textFieldOutput5.CaretWidth = 2;
            this.textFieldOutput5.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput5.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput5.Location = new System.Drawing.Point(861, 130);
            this.textFieldOutput5.Name = "textFieldOutput5";
            this.textFieldOutput5.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput5.SpaceWidth = 6;
            this.textFieldOutput5.TabIndex = 351;
            this.textFieldOutput5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput5.TextAlignLocked = false;
            this.textFieldOutput5.TextColorKey = "Text.White";
            this.textFieldOutput5.TextDatabaseKey = "Label";
            this.textFieldOutput5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput5.TextMargin = 5;
            this.textFieldOutput5.TextOpacity = 255;
            this.textFieldOutput5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput5.TextUseParentText = true;
            // 
            // textFieldOutput4
            // 
            this.textFieldOutput4.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput4.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput4.CaretHeight = 20;
            this.textFieldOutput4.CaretPosition = 0;
            this.textFieldOutput4.CaretWidth = 2;
            this.textFieldOutput4.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput4.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput4.Location = new System.Drawing.Point(791, 130);
            this.textFieldOutput4.Name = "textFieldOutput4";
            this.textFieldOutput4.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput4.SpaceWidth = 6;
            this.textFieldOutput4.TabIndex = 350;
            this.textFieldOutput4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput4.TextAlignLocked = false;
            this.textFieldOutput4.TextColorKey = "Text.White";
            this.textFieldOutput4.TextDatabaseKey = "Label";
            this.textFieldOutput4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput4.TextMargin = 5;
            this.textFieldOutput4.TextOpacity = 255;
            this.textFieldOutput4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput4.TextUseParentText = true;
            // 
            // textFieldOutput3
            // 
            this.textFieldOutput3.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput3.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput3.CaretHeight = 20;
            this.textFieldOutput3.CaretPosition = 0;
            this.textFieldOutput3.CaretWidth = 2;
            this.textFieldOutput3.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput3.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput3.Location = new System.Drawing.Point(721, 130);
            this.textFieldOutput3.Name = "textFieldOutput3";
            this.textFieldOutput3.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput3.SpaceWidth = 6;
            this.textFieldOutput3.TabIndex = 349;
            this.textFieldOutput3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput3.TextAlignLocked = false;
            this.textFieldOutput3.TextColorKey = "Text.White";
            this.textFieldOutput3.TextDatabaseKey = "Label";
            this.textFieldOutput3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput3.TextMargin = 5;
            this.textFieldOutput3.TextOpacity = 255;
            this.textFieldOutput3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput3.TextUseParentText = true;
            // 
            // textFieldOutput2
            // 
            this.textFieldOutput2.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput2.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput2.CaretHeight = 20;
            this.textFieldOutput2.CaretPosition = 0;
            this.textFieldOutput2.CaretWidth = 2;
            this.textFieldOutput2.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput2.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput2.Location = new System.Drawing.Point(651, 130);
            this.textFieldOutput2.Name = "textFieldOutput2";
            this.textFieldOutput2.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput2.SpaceWidth = 6;
            this.textFieldOutput2.TabIndex = 348;
            this.textFieldOutput2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput2.TextAlignLocked = false;
            this.textFieldOutput2.TextColorKey = "Text.White";
            this.textFieldOutput2.TextDatabaseKey = "Label";
            this.textFieldOutput2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput2.TextMargin = 5;
            this.textFieldOutput2.TextOpacity = 255;
            this.textFieldOutput2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput2.TextUseParentText = true;
            // 
            // textFieldOutput1
            // 
            this.textFieldOutput1.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldOutput1.CaretColor = System.Drawing.Color.Black;
            this.textFieldOutput1.CaretHeight = 20;
            this.textFieldOutput1.CaretPosition = 0;
            this.textFieldOutput1.CaretWidth = 2;
            this.textFieldOutput1.DatabaseKey = "FormSimpleOrdersBase.columnHeader";
            this.textFieldOutput1.ForeColor = System.Drawing.Color.White;
            this.textFieldOutput1.Location = new System.Drawing.Point(581, 130);
            this.textFieldOutput1.Name = "textFieldOutput1";
            this.textFieldOutput1.Size = new System.Drawing.Size(70, 60);
            this.textFieldOutput1.SpaceWidth = 6;
            this.textFieldOutput1.TabIndex = 347;
            this.textFieldOutput1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textFieldOutput1.TextAlignLocked = false;
            this.textFieldOutput1.TextColorKey = "Text.White";
            this.textFieldOutput1.TextDatabaseKey = "Label";
            this.textFieldOutput1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.textFieldOutput1.TextMargin = 5;
            this.textFieldOutput1.TextOpacity = 255;
            this.textFieldOutput1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textFieldOutput1.TextUseParentText = true;
            // 
            // btnNetworkID
            // 
            this.btnNetworkID.BackColor = System.Drawing.Color.Transparent;
            this.btnNetworkID.BorderColor = System.Drawing.Color.Red;
            this.btnNetworkID.BorderVisible = false;
            this.btnNetworkID.BorderWidth = 1;
            this.btnNetworkID.DatabaseKey = "FormSimpleOrders.btnColumnMedAsc";
            this.btnNetworkID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNetworkID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnNetworkID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnNetworkID.Hilighted = false;
            this.btnNetworkID.IdentifierForControl = null;
            this.btnNetworkID.Location = new System.Drawing.Point(131, 130);
            this.btnNetworkID.Name = "btnNetworkID";
            this.btnNetworkID.SecureLogging = false;
            this.btnNetworkID.Size = new System.Drawing.Size(100, 60);
            this.btnNetworkID.StaticContentControl = true;
            this.btnNetworkID.TabIndex = 352;
            this.btnNetworkID.Text = null;
            this.btnNetworkID.TextAlignLocked = false;
            this.btnNetworkID.TextColorKey = "Text.White";
            this.btnNetworkID.TextDatabaseKey = "FormSimpleOrdersBase.lblNetworkID";
            this.btnNetworkID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.btnNetworkID.TextMargin = 0;
            this.btnNetworkID.TextOpacity = 255;
            this.btnNetworkID.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnNetworkID.TextUseParentText = false;
            this.btnNetworkID.Trimming = System.Drawing.StringTrimming.Word;
            this.btnNetworkID.UseVisualStyleBackColor = false;
            this.btnNetworkID.Click += new System.EventHandler(this.btnNetworkID_Click);
            // 
            // FormSimpleActiveOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnScrollLeft);
            this.Controls.Add(this.scrollTrackerH);
            this.Controls.Add(this.btnScrollRight);
            this.Controls.Add(this.scrollbarH);
            this.Controls.Add(this.btnNetworkID);
            this.Controls.Add(this.textFieldOutput10);
            this.Controls.Add(this.textFieldOutput9);
            this.Controls.Add(this.textFieldOutput8);
            this.Controls.Add(this.textFieldOutput7);
            this.Controls.Add(this.textFieldOutput6);
            this.Controls.Add(this.textFieldOutput5);
            this.Controls.Add(this.textFieldOutput4);
            this.Controls.Add(this.textFieldOutput3);
            this.Controls.Add(this.textFieldOutput2);
            this.Controls.Add(this.textFieldOutput1);
            this.Controls.Add(this.btnPriority);
            this.Controls.Add(this.btnSource);
            this.Controls.Add(this.btnDate);
            this.Controls.Add(this.btnName);
            this.Controls.Add(this.btnOrderNumber);
            this.Name = "FormSimpleActiveOrders";
            this.Text = "FormSimpleActiveOrders";
            this.Controls.SetChildIndex(this.btnPassport, 0);
            this.Controls.SetChildIndex(this.lblPassport, 0);
            this.Controls.SetChildIndex(this.imgSearch, 0);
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
            this.Controls.SetChildIndex(this.lblTools, 0);
            this.Controls.SetChildIndex(this.lblSetup, 0);
            this.Controls.SetChildIndex(this.btnSetup, 0);
            this.Controls.SetChildIndex(this.btnOrders, 0);
            this.Controls.SetChildIndex(this.btnSystemInfo, 0);
            this.Controls.SetChildIndex(this.btnTools, 0);
            this.Controls.SetChildIndex(this.btnCompleted, 0);
            this.Controls.SetChildIndex(this.btnNetwork, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.Controls.SetChildIndex(this.txtSearch, 0);
            this.Controls.SetChildIndex(this.btnActive, 0);
            this.Controls.SetChildIndex(this.btnScrollUp, 0);
            this.Controls.SetChildIndex(this.btnScrollDown, 0);
            this.Controls.SetChildIndex(this.btnScrollScrubber, 0);
            this.Controls.SetChildIndex(this.btnOrderNumber, 0);
            this.Controls.SetChildIndex(this.btnName, 0);
            this.Controls.SetChildIndex(this.btnDate, 0);
            this.Controls.SetChildIndex(this.btnSource, 0);
            this.Controls.SetChildIndex(this.btnPriority, 0);
            this.Controls.SetChildIndex(this.textFieldOutput1, 0);
            this.Controls.SetChildIndex(this.textFieldOutput2, 0);
            this.Controls.SetChildIndex(this.textFieldOutput3, 0);
            this.Controls.SetChildIndex(this.textFieldOutput4, 0);
            this.Controls.SetChildIndex(this.textFieldOutput5, 0);
            this.Controls.SetChildIndex(this.textFieldOutput6, 0);
            this.Controls.SetChildIndex(this.textFieldOutput7, 0);
            this.Controls.SetChildIndex(this.textFieldOutput8, 0);
            this.Controls.SetChildIndex(this.textFieldOutput9, 0);
            this.Controls.SetChildIndex(this.textFieldOutput10, 0);
            this.Controls.SetChildIndex(this.btnDeleteSearch, 0);
            this.Controls.SetChildIndex(this.btnNetworkID, 0);
            this.Controls.SetChildIndex(this.btnOrderTracker, 0);
            this.Controls.SetChildIndex(this.lblOrderTracker, 0);
            this.Controls.SetChildIndex(this.scrollbarH, 0);
            this.Controls.SetChildIndex(this.btnScrollRight, 0);
            this.Controls.SetChildIndex(this.scrollTrackerH, 0);
            this.Controls.SetChildIndex(this.btnScrollLeft, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
