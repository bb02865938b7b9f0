/*
 * Shows completed orders in simple mode: a row of order-info sort buttons, followed by up to ten
 * fulfillment-step header columns that scroll sideways, above a list of order rows. Activation,
 * whether first or repeated, goes through ActivateView. That method rebuilds the column info,
 * resets the first shown column to 0, lays out headers in SetupColumns, places the scroll tracker
 * and refreshes the rows. _nFirstColumn and _nVisibleOutputCols are the shared scroll state. Every
 * scroll handler changes _nFirstColumn and then calls SetupColumns, PositionHTracker and
 * RefreshView in that order, because the last two read the visible count that SetupColumns
 * recomputes. RefreshView fills each row with output text for the enabled columns in view, packed
 * to the left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.SimpleOrders
{
	/// <summary>
	/// Simple mode form listing the completed orders.
	/// </summary>
	public class FormSimpleCompletedOrders : Velneto.DPS.SimpleOrders.FormSimpleOrdersBase, IKioskViewTransition2
	{
		#region Member Variables
		LoggingHelper   _log = new LoggingHelper("FormSimpleCompletedOrders");

		// Support for displaying fulfillment step columns.
		AppObjects.FulfillmentStepHelper _fulfillmentHelper = new AppObjects.FulfillmentStepHelper(true);
		/// <summary>
		/// Header fields for the fulfillment columns: field i shows helper column i + _nFirstColumn
		/// when that column is enabled and fits. Only the ViewSettings constructor fills this
		/// array; the parameterless one leaves it null.
		/// </summary>
		TextField[] _arrLblColumns;
		// Total number of viewable columns.
		private const int _nFulfillmentCols = 10;
		/// <summary>
		/// Index into the helper's columns of the leftmost column shown; ActivateView resets it to
		/// 0 and the scroll handlers keep it at or below NumberOfColumns - _nVisibleOutputCols.
		/// </summary>
		private int _nFirstColumn;
		/// <summary>
		/// Number of header fields that SetupColumns made visible, limited by the space left before
		/// the print-invoice button; it drives the scroll math and is passed to each list item.
		/// </summary>
		private int _nVisibleOutputCols;

		private System.ComponentModel.IContainer components = null;
		private ImageButton btnSource;
		private ImageButton btnDate;
		private ImageButton btnName;
		private ImageButton btnOrderNumber;
		protected ImageButton btnScrollLeft;
		protected ImageButton btnScrollRight;
		protected ImageBox scrollbarH;
		protected ImageButton scrollTrackerH;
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

		#region Constructors
		/// <summary>
		/// InitializeComponent must run before the array is built, or the textFieldOutput fields
		/// would still be null; the array runs from textFieldOutput1 to textFieldOutput10 so that
		/// index matches left-to-right column order.
		/// </summary>
		public FormSimpleCompletedOrders(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

			try
			{
				_arrLblColumns = new TextField[]
				{
					textFieldOutput1,
					textFieldOutput2,
					textFieldOutput3,
					textFieldOutput4,
					textFieldOutput5,
					textFieldOutput6,
					textFieldOutput7,
					textFieldOutput8,
					textFieldOutput9,
					textFieldOutput10
				};
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while constructing the order management form. {0}", ex.ToString());
			}
		}

		public FormSimpleCompletedOrders()
		{
			InitializeComponent();
		}
		#endregion

		#region Control Properties
		/// <summary>
		/// Casts the base Controller on every access, so a controller that does not implement this
		/// interface makes each use throw InvalidCastException.
		/// </summary>
		private ManageOrders.FormManageOrdersBase.IController MyController
		{
			/// <summary>Returns a reference to the appropriate controller interface for this form</summary>
			get { return (ManageOrders.FormManageOrdersBase.IController)this.Controller; }
		}
		#endregion

		#region KioskViewActivated
		/// <summary>
		/// The controller is switched to completed orders, simple mode and start time before the
		/// base activation runs, and only then is the view laid out and filled.
		/// </summary>
		public override void KioskViewActivated()
		{
			// Set up the necessary things for the configuration we want here.
			MyController.OrderView = ManageOrders.DPSOrderView.CompletedOrders;
			MyController.SimpleMode = true;
			MyController.TimeField = ManageOrders.DPSTimeFields.StartTime;

			base.KioskViewActivated();

			ActivateView();
		}

		/// <summary>
		/// SetupColumns must come before the row loop, because SetOrderView receives the
		/// _nVisibleOutputCols it computes. Every row is hidden here, and RefreshView makes visible
		/// again only the rows that get order data. Any exception is logged and leaves the layout
		/// partly done.
		/// </summary>
		private void ActivateView()
		{
			try
			{
				_fulfillmentHelper.InitializeColumnInfo();
				_nFirstColumn = 0;
				SetupColumns();

				// Position the H scrollbar
				this.PositionHTracker();

				// Make sure the order items have the view set prior to showing them.
				for(int i = 0; i < _nDisplayItems; i++)
				{
					// Set the order view in the control.
					_arrListItems[i].Visible = false;
					_arrListItems[i].SetOrderView(ManageOrders.DPSOrderView.CompletedOrders, _nVisibleOutputCols);
				}

				// Indicate whether or no scrollable columns are available.
				scrollTrackerH.Enabled = _nVisibleOutputCols < _fulfillmentHelper.NumberOfColumns;

				// Runs only if DisplayActive is true. The scroll tracker above it can only be
				// dragged when more columns exist than fit on screen.
				this.RefreshView();
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred setting up the form for display. {0}", ex.ToString());
			}
		}

		#endregion

		#region KioskViewSuspended

		/// <summary>
		/// IKioskView.KioskViewSuspended implementation
		/// </summary>
		public override void KioskViewSuspended()
		{
			base.KioskViewSuspended();
		}

		#endregion

		#region IKioskViewTransition2.KioskViewReActivated

		/// <summary>
		/// IKioskView.KioskViewReActivated implementation
		/// </summary>
		public override void KioskViewReActivated()
		{
			// Unlike KioskViewActivated, this does not reset the controller's view settings, but
			// ActivateView still sends the column scroll back to the first column.
			base.KioskViewReActivated();

			this.ActivateView();
		}
		#endregion

		#region Horizontal Scrollbar
		/// <summary>
		/// At the right end it disables the button and does nothing. With 8 columns, 5 visible and
		/// first column 3, the sum 3 + 5 &gt;= 8 stops the scroll; with first column 2 it moves to
		/// 3.
		/// </summary>
		private void btnScrollRight_Click(object sender, System.EventArgs e)
		{
			if(_nFirstColumn + _nVisibleOutputCols >= _fulfillmentHelper.NumberOfColumns)
			{
				this.btnScrollRight.Enabled = false;
				return;
			}
			
			// Shift everything over one column
			_nFirstColumn++;

			// The visible count can change after a shift, because disabled or non-fitting columns
			// are skipped.
			this.SetupColumns();

			// Position the scroll tracker.
			this.PositionHTracker();

			this.RefreshView();
		}

		/// <summary>
		/// At column 0 it disables the button and returns. Otherwise it steps back by one and
		/// clamps so the view stays full.
		/// </summary>
		private void btnScrollLeft_Click(object sender, System.EventArgs e)
		{
			if(_nFirstColumn <= 0)
			{
				this.btnScrollLeft.Enabled = false;
				return;
			}

			// Shift everything over one column
			_nFirstColumn--;

			// Make sure we have filled in the last column.
			if(_fulfillmentHelper.NumberOfColumns - _nFirstColumn < _nVisibleOutputCols)
			{
				// Example: 8 columns, 6 visible, first column 4 steps to 3; 8 - 3 = 5 < 6, so
				// first becomes 2 and six columns fill the view.
				_nFirstColumn = _fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols;
			}

			this.SetupColumns();

			// Position the scroll tracker.
			this.PositionHTracker();

			this.RefreshView();
		}

		/// <summary>
		/// A drag starts only when the helper has more columns than the ten header slots. This
		/// compares the constant, not _nVisibleOutputCols. The cursor's screen X is stored so
		/// MouseMove can work with deltas.
		/// </summary>
		private void scrollTrackerH_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// If where no more columns than those visible, return.
				if(FormSimpleCompletedOrders._nFulfillmentCols >= _fulfillmentHelper.NumberOfColumns)
					return;

				Point screenPoint = Cursor.Position;
				_nMouseX = screenPoint.X;
				_bHScrolling = true;
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while handling a mouse down event on the horizontal scroll tracker. {0}", ex.ToString());
				_bHScrolling = false;
			}
		}

		/// <summary>
		/// Converts the tracker's final position into a first column and then re-snaps the tracker.
		/// With arrow edges at 545 and 815 and tracker width 24, the rail is 246. With 12 columns
		/// and 5 visible there are 8 positions of 30.75 px each; tracker Left 640 gives (640 - 545)
		/// / 30.75 = 3.09, so column 3. The result is clamped to 7, and if there are no positions
		/// it falls back to 0.
		/// </summary>
		private void scrollTrackerH_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!_bHScrolling)
				return;

			try
			{
				_nMouseX = 0;
				_bHScrolling = false;
				int nFirstColumn = 0;

				// Determine the first visible columns according to the horizontal tracker position.
				int nNumberOfPositions = (_fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols) + 1;

				int nRailWidth = btnScrollRight.Left - btnScrollLeft.Right - scrollTrackerH.Width;

				if(nNumberOfPositions > 0)
				{
					float fPositions = (float)nRailWidth / (float)nNumberOfPositions;
					nFirstColumn = (int)((scrollTrackerH.Left - btnScrollLeft.Right)/ fPositions);
					if(nFirstColumn > _fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols)
						nFirstColumn = _fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols;
				}

				if(nFirstColumn != _nFirstColumn)
				{
					_nFirstColumn = nFirstColumn;
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while handling a mouse up event on the horizontal scroll tracker. {0}", ex.ToString());
			}

			// Runs even after a caught exception, so the tracker always snaps back to the column
			// position.
			this.SetupColumns();

			// Finally, position the scroll tracker.
			this.PositionHTracker();

			this.RefreshView();
		}

		/// <summary>
		/// Moves the tracker by the change in the cursor's screen X since the last event. Its right
		/// edge is clamped to the right arrow's left edge and its left edge to one pixel past the
		/// left arrow. The column itself changes only on MouseUp.
		/// </summary>
		private void scrollTrackerH_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!_bHScrolling)
				return;

			try
			{
				Point screenPoint = Cursor.Position;
				int nMouseX = screenPoint.X;
				int nDiffX = nMouseX - _nMouseX;
				if(scrollTrackerH.Right + nDiffX > btnScrollRight.Left)
				{
					scrollTrackerH.Left = btnScrollRight.Left - scrollTrackerH.Width;
				}
				else if(scrollTrackerH.Left + nDiffX <= btnScrollLeft.Right)
				{
					scrollTrackerH.Left = btnScrollLeft.Right + 1;
				}
				else
				{
					scrollTrackerH.Left = scrollTrackerH.Left + nDiffX;
				}

				_nMouseX = nMouseX;
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while handling a mouse move event on the horizontal scroll tracker. {0}", ex.ToString());

				_bHScrolling = false;
			}		
		}

		/// <summary>
		/// Maps _nFirstColumn onto the rail using NumberOfColumns - _nVisibleOutputCols steps. With
		/// a rail of 246 and 7 steps, each step is 35.14 px; first column 3 puts Left at 546 + 105
		/// = 651. At column 7 it would reach 792, which triggers the clamp to 815 - 24 + 1 = 792.
		/// </summary>
		private void PositionHTracker()
		{
			try
			{
				int nNumberOfPositions = (_fulfillmentHelper.NumberOfColumns - _nVisibleOutputCols);

				if(nNumberOfPositions <= 0)
				{
					// With no hidden columns there is nothing to scroll, so the tracker is parked
					// at the left end of the rail.
					this.scrollTrackerH.Left = this.btnScrollLeft.Right + 1;
					return;
				}

				int nRailWidth = this.btnScrollRight.Left - this.btnScrollLeft.Right - scrollTrackerH.Width;
				float fPositions = (float)nRailWidth / (float)nNumberOfPositions;

				this.scrollTrackerH.Left = (int)((float)(this.btnScrollLeft.Right + 1) + (_nFirstColumn * fPositions));

				// Don't let this go past the scroll arrow.
				if(this.scrollTrackerH.Left >= this.btnScrollRight.Left - this.scrollTrackerH.Width)
				{
					this.scrollTrackerH.Left = this.btnScrollRight.Left - this.scrollTrackerH.Width + 1;
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while positioning the horizontal scroll tracker. {0}", ex.ToString());
			}
		}

		/// <summary>
		/// A click on the rail left of the tracker acts like one left-arrow press, and a click
		/// right of it like one right-arrow press. Clicks on the tracker or arrows do nothing. The
		/// cursor is converted to client coordinates because the controls' Left and Right are
		/// relative to the form.
		/// </summary>
		private void scrollbarH_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Reset any scrolling states that might have been assumed due to mouse events on the arrow or scroll tracker.
				_nMouseX = 0;
				_bHScrolling = false;

				Point ptMouse = this.PointToClient(Cursor.Position);

				if(ptMouse.X > this.btnScrollLeft.Right && ptMouse.X < this.scrollTrackerH.Left)
				{
					// This is a scroll left click.
					this.btnScrollLeft_Click(this, null);
				}
					else if(ptMouse.X > this.scrollTrackerH.Right && ptMouse.X < this.btnScrollRight.Left)
				{
					// This is a scroll right click.
					this.btnScrollRight_Click(this, null);
				}
			} 
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while handling a mouse click on the horizontal scroll bar. {0}", ex.ToString());
			}
		}

		#endregion

		#region Event Handlers
		/// <summary>
		/// Each sort-button override only forwards to the base handler; the Click events wired in
		/// InitializeComponent reach the base logic through them.
		/// </summary>
		protected override void btnOrderNumber_Click(object sender, System.EventArgs e)
		{
			base.btnOrderNumber_Click(sender, e);
		}

		protected override void btnNetworkID_Click(object sender, System.EventArgs e)
		{
			base.btnNetworkID_Click(sender, e);
		}

		protected override void btnName_Click(object sender, System.EventArgs e)
		{
			base.btnName_Click(sender, e);
		}

		protected override void btnDate_Click(object sender, System.EventArgs e)
		{
			base.btnDate_Click(sender, e);
		}

		protected override void btnSource_Click(object sender, System.EventArgs e)
		{
			base.btnSource_Click(sender, e);
		}

		/// <summary>
		/// Set while OnInvalidated runs RefreshView, so an invalidation raised by that refresh does
		/// not start it again.
		/// </summary>
		private bool _bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

		/// <summary>
		/// Every invalidation triggers a full RefreshView. The flag is cleared in finally, so an
		/// exception cannot leave later refreshes blocked.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			if (!_bRefreshingOnInvalidate)
			{
				_bRefreshingOnInvalidate = true;
				try { this.RefreshView(); }
				finally { _bRefreshingOnInvalidate = false; }
			}

			base.OnInvalidated (e);
		}


		#endregion

		#region SetupColumns
		/// <summary>
		/// Sort-button visibility comes from the simple-mode column settings. The layout origin is
		/// the location of the first control whose name contains the first column's ButtonName; if
		/// none matches, the origin stays at (0, 0). Order-info buttons are offset from that
		/// origin, and fulfillment headers start after the order-info width. Any exception is
		/// logged and leaves the earlier layout in place.
		/// </summary>
		private void SetupColumns()
		{
			try
			{
				// The order columns are set according to the simple mode configuration.
				btnOrderNumber.Visible = AppObjects.SimpleModeHelper.Instance.GetColumnEnabled(AppObjects.SimpleColumns.TransReference);
				btnNetworkID.Visible = AppObjects.SimpleModeHelper.Instance.GetColumnEnabled(AppObjects.SimpleColumns.NetworkAccount);
				btnName.Visible = AppObjects.SimpleModeHelper.Instance.GetColumnEnabled(AppObjects.SimpleColumns.CustomerName);
				btnDate.Visible = AppObjects.SimpleModeHelper.Instance.GetColumnEnabled(AppObjects.SimpleColumns.OrderTime);
				btnSource.Visible = AppObjects.SimpleModeHelper.Instance.GetColumnEnabled(AppObjects.SimpleColumns.OrderSource);
				// Determine the overall start "X" location for the data columns.
				List<AppObjects.SimpleColumnInfo> columnInfo = AppObjects.SimpleModeHelper.Instance.GetColumnInfo(AppObjects.SimpleOrderView.CompletedOrders);
				int nDataOutputStartXPos = 0;
				int nButtonStartYPos = 0;
				// An empty column-info list throws here. The exception is caught below and nothing
				// is laid out.
				string sProcessBtnName = columnInfo[0].ButtonName;

				// First look for the selection button and use its X coordinate for the first column start.
				foreach(Control sortControl in this.Controls)
				{
					if(sortControl.Name.Contains(sProcessBtnName))
					{
						nDataOutputStartXPos = sortControl.Location.X;
						nButtonStartYPos = sortControl.Location.Y;
						break;
					}
				}

				// Set the X locations for the order info column sort buttons according to the simple mode column information.
				btnNetworkID.Location = new Point(GetXForInfoColumn(columnInfo, AppObjects.SimpleColumns.NetworkAccount) + nDataOutputStartXPos, nButtonStartYPos);
				btnName.Location = new Point(GetXForInfoColumn(columnInfo, AppObjects.SimpleColumns.CustomerName) + nDataOutputStartXPos, nButtonStartYPos);
				btnDate.Location = new Point(GetXForInfoColumn(columnInfo, AppObjects.SimpleColumns.OrderTime) + nDataOutputStartXPos, nButtonStartYPos);
				btnSource.Location = new Point(GetXForInfoColumn(columnInfo, AppObjects.SimpleColumns.OrderSource) + nDataOutputStartXPos, nButtonStartYPos);

				// Now set the column locations for the fulfillment step columns.
				int nCurLoc = GetOrderInfoWidth(columnInfo) + nDataOutputStartXPos;
				// The print-invoice button's X on the first row's control marks the right limit
				// for header columns.
				int nPrintInvoiceXPos = simpleOrderListItemCtrl1.btnPrintInvoice.Location.X + nDataOutputStartXPos;
				int nWidth = textFieldOutput1.Width;

				// The starting width is the order data columns.  We will keep resizing below.
				int ntmpWidth = nCurLoc;

				// Determine the number of output columns visible based upon configuration, etc.
				_nVisibleOutputCols = 0;
				for(int i=0; i<_nFulfillmentCols; i++)
				{
					// Hide this regardless to start.
					_arrLblColumns[i].Visible = false;
					// Header field i maps to helper column i + _nFirstColumn. A missing or
					// disabled column leaves its field hidden and takes no width.
					if(i + _nFirstColumn < _fulfillmentHelper.NumberOfColumns)
					{
						AppObjects.ColumnInfo columnInfoTmp = _fulfillmentHelper.GetColumnInfo(i + _nFirstColumn);
						if(columnInfoTmp != null && columnInfoTmp.Enabled)
						{
							// Example: with a start of 505, width 70 and limit 855, columns land
							// at 505, 575, 645, 715 and 785, since 785 + 70 = 855 still fits. A
							// sixth column would need 925, so five are visible.
							if(nCurLoc + nWidth <= nPrintInvoiceXPos)
							{
								// Show this column out to the visible columns max.
								_arrLblColumns[i].Location = new Point(nCurLoc, _arrLblColumns[i].Location.Y);
								nCurLoc += nWidth;
								_arrLblColumns[i].Visible = true;
								_nVisibleOutputCols++;
								// Columns flagged for metric translation have their label key
								// swapped for the metric or English variant.
								_arrLblColumns[i].TextDatabaseKey = columnInfoTmp.NeedsMetricTranslation ? Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey(columnInfoTmp.LabelKey) : columnInfoTmp.LabelKey;
								((BorderPanel)_arrLblColumns[i]).RefreshBackground();                          
							}
						}
					}
				}

				// Hide, position and resize the horizontal scroll bar if necessary.
				this.btnScrollLeft.Visible = false;
				this.scrollbarH.Visible = false;
				this.scrollTrackerH.Visible = false;
				this.btnScrollRight.Visible = false;
				// The bar spans from the start of the fulfillment area to the end of the last
				// visible column. With start 505 and 5 columns, the right arrow goes to 505 + 350
				// - 40 = 815, the bar is 350 wide, and the tracker is Convert.ToInt32(24.5) = 24
				// wide, since it rounds to even.
				this.btnScrollLeft.Location = new Point(ntmpWidth, this.btnScrollLeft.Location.Y);
				this.btnScrollRight.Location = new Point(ntmpWidth + ((nWidth * _nVisibleOutputCols) - this.btnScrollRight.Size.Width), this.btnScrollRight.Location.Y);
				this.scrollbarH.Location = new Point(this.btnScrollLeft.Location.X, this.btnScrollLeft.Location.Y);
				this.scrollbarH.Size = new Size((this.btnScrollRight.Location.X + this.btnScrollRight.Size.Width) - this.scrollbarH.Location.X, this.scrollbarH.Size.Height);
				this.scrollTrackerH.Size = new Size(Convert.ToInt32(this.scrollbarH.Size.Width * 0.07), this.scrollTrackerH.Size.Height);

				this.btnScrollLeft.Visible = true;
				this.scrollbarH.Visible = true;
				this.scrollTrackerH.Visible = true;
				this.btnScrollRight.Visible = true;
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while setting up the columns. {0}", ex.ToString());
			}
		}
		#endregion

		#region RefreshView Override
		/// <summary>
		/// Does nothing unless DisplayActive is true. It resets all sort highlights, highlights the
		/// button for the controller's current sort field, sets the scroll-arrow states, then fills
		/// each row that has an order.
		/// </summary>
		protected override void RefreshView()
		{
			if(!DisplayActive)
				return;

			base.RefreshView ();

			try
			{
				btnOrderNumber.Hilighted = false;
				btnNetworkID.Hilighted = false;
				btnName.Hilighted = false;
				btnDate.Hilighted = false;
				btnSource.Hilighted = false;

				// Determine the current sort field.
				ManageOrders.DPSSortFields sortField = MyController.SortField;
				switch (sortField)
				{
					case (ManageOrders.DPSSortFields.OrderNumber):
						this.HilightButton(btnOrderNumber);
						break;
					case (ManageOrders.DPSSortFields.NetworkID):
						this.HilightButton(btnNetworkID);
						break;
					case (ManageOrders.DPSSortFields.Customer):
						this.HilightButton(btnName);
						break;
					case ManageOrders.DPSSortFields.OrderDate:
						this.HilightButton(btnDate);
						// The date button's name records the sort direction but keeps the btnDate
						// prefix, so Contains-based name searches still match it.
						if(_bAscendingSort)
						{
							btnDate.Name = "btnDate_Ascending";
						}
						else
						{
							btnDate.Name = "btnDate_Descending";
						}
						break;
					case ManageOrders.DPSSortFields.OrderSource:
						this.HilightButton(btnSource);
						break;
					default:
						break;
				}

				// Set the horizontal scroll button enable states accordingly.
				this.btnScrollLeft.Enabled = _nFirstColumn > 0;
				// The right arrow stays enabled while any helper column lies beyond the last
				// visible one.
				this.btnScrollRight.Enabled = _nFirstColumn + _nVisibleOutputCols < this._fulfillmentHelper.NumberOfColumns;

				// Put the orders on the display
				for(int i = 0; i < _nDisplayItems; i++)
				{
					// If we have another order, display it
					if(i + _nFirstItem < MyController.GetOrderCount())
					{
						// Rows past the order count are not touched here, so they stay hidden from
						// ActivateView. A null order is logged and skipped, and its row keeps
						// whatever state it had.
						ManageOrders.DPSOrderInfo info = null;

						try
						{
							info = MyController.GetOrderInfo(i + _nFirstItem);
							if(info == null)
							{
								_log.LogWarn("Couldn't get order information for order number = {0}.", i + _nFirstItem);
								continue;
							}

							// Get the labels for all fulfillment columns.
							try
							{
								// Enabled columns are packed into consecutive slots. Example:
								// column 0 enabled, 1 disabled, 2 enabled fills slot 0 from column
								// 0 and slot 1 from column 2, and clears the rest. Iteration j
								// clears slot j, but only ever writes to a slot at or below j, so
								// a slot filled earlier is never cleared again.
								int nOutput = 0;
								for(int j=0; j<_nFulfillmentCols; j++)
								{
									_arrListItems[i].SetOutputLabel(j, "");
									AppObjects.ColumnInfo columnInfoTmp = (j + this._nFirstColumn < _fulfillmentHelper.NumberOfColumns) ? _fulfillmentHelper.GetColumnInfo(j + this._nFirstColumn) : null;
									if(columnInfoTmp != null && columnInfoTmp.Enabled)
									{
										// Get the plaintext output associated with this order.
										_arrListItems[i].SetOutputLabel(nOutput++, MyController.GetOutputLocation(info, columnInfoTmp));
									}
								}
							}
							catch(Exception ex)
							{
								_log.LogErr("Exception occurred while determining the current tasks for order with id {0}. {1}", info.OrderID, ex.ToString());
							}

							this._arrListItems[i].Visible = true;
						}
						catch(Exception ex)
						{
							// Logs the order number if the info was fetched, otherwise the list
							// index.
							_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", (info != null ? (object)info.OrderNumber : i + _nFirstItem), ex.ToString());
						}
					}
				}
			}
			catch(Exception ex)
			{
				_log.LogErr("An error occurred while refreshing the simple active orders form. {0}", ex.ToString());
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			// btnSource
			// 
			this.btnSource.BackColor = System.Drawing.Color.Transparent;
			this.btnSource.BorderColor = System.Drawing.Color.Red;
			this.btnSource.BorderVisible = false;
			this.btnSource.BorderWidth = 1;
			this.btnSource.DatabaseKey = "FormSimpleOrders.btnColumnXSmlAsc";
			this.btnSource.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSource.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnSource.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnSource.Hilighted = false;
			this.btnSource.IdentifierForControl = null;
			this.btnSource.Location = new System.Drawing.Point(429, 130);
			this.btnSource.Name = "btnSource";
			this.btnSource.SecureLogging = false;
			this.btnSource.Size = new System.Drawing.Size(75, 60);
			this.btnSource.StaticContentControl = true;
			this.btnSource.TabIndex = 348;
			this.btnSource.Text = null;
			this.btnSource.TextAlignLocked = false;
			this.btnSource.TextColorKey = "Text.White";
			this.btnSource.TextDatabaseKey = "FormSimpleOrdersBase.btnSource";
			this.btnSource.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnSource.TextMargin = 0;
			this.btnSource.TextOpacity = ((System.Byte)(255));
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
			this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnDate.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnDate.Hilighted = false;
			this.btnDate.IdentifierForControl = null;
			this.btnDate.Location = new System.Drawing.Point(333, 130);
			this.btnDate.Name = "btnDate";
			this.btnDate.SecureLogging = false;
			this.btnDate.Size = new System.Drawing.Size(95, 60);
			this.btnDate.StaticContentControl = true;
			this.btnDate.TabIndex = 345;
			this.btnDate.Text = null;
			this.btnDate.TextAlignLocked = false;
			this.btnDate.TextColorKey = "Text.White";
			this.btnDate.TextDatabaseKey = "FormManageOrders.lblCompletionTime";
			this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnDate.TextMargin = 0;
			this.btnDate.TextOpacity = ((System.Byte)(255));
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
			this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnName.Hilighted = false;
			this.btnName.IdentifierForControl = null;
			this.btnName.Location = new System.Drawing.Point(232, 130);
			this.btnName.Name = "btnName";
			this.btnName.SecureLogging = false;
			this.btnName.Size = new System.Drawing.Size(100, 60);
			this.btnName.StaticContentControl = true;
			this.btnName.TabIndex = 347;
			this.btnName.Text = null;
			this.btnName.TextAlignLocked = false;
			this.btnName.TextColorKey = "Text.White";
			this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
			this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnName.TextMargin = 0;
			this.btnName.TextOpacity = ((System.Byte)(255));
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
			this.btnScrollLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryButton;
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
			this.btnScrollLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryButton;
			this.btnScrollLeft.TextMargin = 0;
			this.btnScrollLeft.TextOpacity = ((System.Byte)(255));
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
			this.btnScrollRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryButton;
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
			this.btnScrollRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryButton;
			this.btnScrollRight.TextMargin = 0;
			this.btnScrollRight.TextOpacity = ((System.Byte)(255));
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
			this.scrollTrackerH.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryButton;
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
			this.scrollTrackerH.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryButton;
			this.scrollTrackerH.TextMargin = 0;
			this.scrollTrackerH.TextOpacity = ((System.Byte)(255));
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
			this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnOrderNumber.Hilighted = false;
			this.btnOrderNumber.IdentifierForControl = null;
			this.btnOrderNumber.Location = new System.Drawing.Point(20, 130);
			this.btnOrderNumber.Name = "btnOrderNumber";
			this.btnOrderNumber.SecureLogging = false;
			this.btnOrderNumber.Size = new System.Drawing.Size(110, 60);
			this.btnOrderNumber.StaticContentControl = true;
			this.btnOrderNumber.TabIndex = 344;
			this.btnOrderNumber.Text = null;
			this.btnOrderNumber.TextAlignLocked = false;
			this.btnOrderNumber.TextColorKey = "Text.White";
			this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
			this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnOrderNumber.TextMargin = 0;
			this.btnOrderNumber.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput10.Location = new System.Drawing.Point(785, 130);
			this.textFieldOutput10.Name = "textFieldOutput10";
			this.textFieldOutput10.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput10.SpaceWidth = 6;
			this.textFieldOutput10.TabIndex = 356;
			this.textFieldOutput10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput10.TextAlignLocked = false;
			this.textFieldOutput10.TextColorKey = "Text.White";
			this.textFieldOutput10.TextDatabaseKey = "Label";
			this.textFieldOutput10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput10.TextMargin = 5;
			this.textFieldOutput10.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput9.Location = new System.Drawing.Point(785, 130);
			this.textFieldOutput9.Name = "textFieldOutput9";
			this.textFieldOutput9.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput9.SpaceWidth = 6;
			this.textFieldOutput9.TabIndex = 356;
			this.textFieldOutput9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput9.TextAlignLocked = false;
			this.textFieldOutput9.TextColorKey = "Text.White";
			this.textFieldOutput9.TextDatabaseKey = "Label";
			this.textFieldOutput9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput9.TextMargin = 5;
			this.textFieldOutput9.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput8.Location = new System.Drawing.Point(785, 130);
			this.textFieldOutput8.Name = "textFieldOutput8";
			this.textFieldOutput8.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput8.SpaceWidth = 6;
			this.textFieldOutput8.TabIndex = 356;
			this.textFieldOutput8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput8.TextAlignLocked = false;
			this.textFieldOutput8.TextColorKey = "Text.White";
			this.textFieldOutput8.TextDatabaseKey = "Label";
			this.textFieldOutput8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput8.TextMargin = 5;
			this.textFieldOutput8.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput7.Location = new System.Drawing.Point(785, 130);
			this.textFieldOutput7.Name = "textFieldOutput7";
			this.textFieldOutput7.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput7.SpaceWidth = 6;
			this.textFieldOutput7.TabIndex = 356;
			this.textFieldOutput7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput7.TextAlignLocked = false;
			this.textFieldOutput7.TextColorKey = "Text.White";
			this.textFieldOutput7.TextDatabaseKey = "Label";
			this.textFieldOutput7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput7.TextMargin = 5;
			this.textFieldOutput7.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput6.Location = new System.Drawing.Point(785, 130);
			this.textFieldOutput6.Name = "textFieldOutput6";
			this.textFieldOutput6.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput6.SpaceWidth = 6;
			this.textFieldOutput6.TabIndex = 356;
			this.textFieldOutput6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput6.TextAlignLocked = false;
			this.textFieldOutput6.TextColorKey = "Text.White";
			this.textFieldOutput6.TextDatabaseKey = "Label";
			this.textFieldOutput6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput6.TextMargin = 5;
			this.textFieldOutput6.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput5.Location = new System.Drawing.Point(785, 130);
			this.textFieldOutput5.Name = "textFieldOutput5";
			this.textFieldOutput5.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput5.SpaceWidth = 6;
			this.textFieldOutput5.TabIndex = 356;
			this.textFieldOutput5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput5.TextAlignLocked = false;
			this.textFieldOutput5.TextColorKey = "Text.White";
			this.textFieldOutput5.TextDatabaseKey = "Label";
			this.textFieldOutput5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput5.TextMargin = 5;
			this.textFieldOutput5.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput4.Location = new System.Drawing.Point(715, 130);
			this.textFieldOutput4.Name = "textFieldOutput4";
			this.textFieldOutput4.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput4.SpaceWidth = 6;
			this.textFieldOutput4.TabIndex = 355;
			this.textFieldOutput4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput4.TextAlignLocked = false;
			this.textFieldOutput4.TextColorKey = "Text.White";
			this.textFieldOutput4.TextDatabaseKey = "Label";
			this.textFieldOutput4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput4.TextMargin = 5;
			this.textFieldOutput4.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput3.Location = new System.Drawing.Point(645, 130);
			this.textFieldOutput3.Name = "textFieldOutput3";
			this.textFieldOutput3.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput3.SpaceWidth = 6;
			this.textFieldOutput3.TabIndex = 354;
			this.textFieldOutput3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput3.TextAlignLocked = false;
			this.textFieldOutput3.TextColorKey = "Text.White";
			this.textFieldOutput3.TextDatabaseKey = "Label";
			this.textFieldOutput3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput3.TextMargin = 5;
			this.textFieldOutput3.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput2.Location = new System.Drawing.Point(575, 130);
			this.textFieldOutput2.Name = "textFieldOutput2";
			this.textFieldOutput2.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput2.SpaceWidth = 6;
			this.textFieldOutput2.TabIndex = 353;
			this.textFieldOutput2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput2.TextAlignLocked = false;
			this.textFieldOutput2.TextColorKey = "Text.White";
			this.textFieldOutput2.TextDatabaseKey = "Label";
			this.textFieldOutput2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput2.TextMargin = 5;
			this.textFieldOutput2.TextOpacity = ((System.Byte)(255));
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
			this.textFieldOutput1.Location = new System.Drawing.Point(505, 130);
			this.textFieldOutput1.Name = "textFieldOutput1";
			this.textFieldOutput1.Size = new System.Drawing.Size(70, 60);
			this.textFieldOutput1.SpaceWidth = 6;
			this.textFieldOutput1.TabIndex = 352;
			this.textFieldOutput1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldOutput1.TextAlignLocked = false;
			this.textFieldOutput1.TextColorKey = "Text.White";
			this.textFieldOutput1.TextDatabaseKey = "Label";
			this.textFieldOutput1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.textFieldOutput1.TextMargin = 5;
			this.textFieldOutput1.TextOpacity = ((System.Byte)(255));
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
			this.btnNetworkID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNetworkID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnNetworkID.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnNetworkID.Hilighted = false;
			this.btnNetworkID.IdentifierForControl = null;
			this.btnNetworkID.Location = new System.Drawing.Point(131, 130);
			this.btnNetworkID.Name = "btnNetworkID";
			this.btnNetworkID.SecureLogging = false;
			this.btnNetworkID.Size = new System.Drawing.Size(100, 60);
			this.btnNetworkID.StaticContentControl = true;
			this.btnNetworkID.TabIndex = 357;
			this.btnNetworkID.Text = null;
			this.btnNetworkID.TextAlignLocked = false;
			this.btnNetworkID.TextColorKey = "Text.White";
			this.btnNetworkID.TextDatabaseKey = "FormSimpleOrdersBase.lblNetworkID";
			this.btnNetworkID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.btnNetworkID.TextMargin = 0;
			this.btnNetworkID.TextOpacity = ((System.Byte)(255));
			this.btnNetworkID.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnNetworkID.TextUseParentText = false;
			this.btnNetworkID.Trimming = System.Drawing.StringTrimming.Word;
			this.btnNetworkID.UseVisualStyleBackColor = false;
			this.btnNetworkID.Click += new System.EventHandler(this.btnNetworkID_Click);
			// 
			// FormSimpleCompletedOrders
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
			this.Controls.Add(this.btnSource);
			this.Controls.Add(this.btnDate);
			this.Controls.Add(this.btnName);
			this.Controls.Add(this.btnOrderNumber);
			this.Name = "FormSimpleCompletedOrders";
			this.Text = "FormSimpleCompletedOrders";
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
			this.Controls.SetChildIndex(this.btnCompleted, 0);
			this.Controls.SetChildIndex(this.btnNetwork, 0);
			this.Controls.SetChildIndex(this.btnSearch, 0);
			this.Controls.SetChildIndex(this.txtSearch, 0);
			this.Controls.SetChildIndex(this.btnActive, 0);
			this.Controls.SetChildIndex(this.lblTools, 0);
			this.Controls.SetChildIndex(this.lblSetup, 0);
			this.Controls.SetChildIndex(this.btnSetup, 0);
			this.Controls.SetChildIndex(this.btnOrders, 0);
			this.Controls.SetChildIndex(this.btnSystemInfo, 0);
			this.Controls.SetChildIndex(this.btnTools, 0);
			this.Controls.SetChildIndex(this.btnScrollUp, 0);
			this.Controls.SetChildIndex(this.btnScrollScrubber, 0);
			this.Controls.SetChildIndex(this.btnScrollDown, 0);
			this.Controls.SetChildIndex(this.btnOrderNumber, 0);
			this.Controls.SetChildIndex(this.btnName, 0);
			this.Controls.SetChildIndex(this.btnDate, 0);
			this.Controls.SetChildIndex(this.btnSource, 0);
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
		#endregion
	}
}
