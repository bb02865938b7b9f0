/*
 * Shows completed orders in a kiosk view with up to five fulfillment-station columns. Activation
 * and reactivation go through ActivateView, which refetches column info from _FulfillmentHelper,
 * hides every list row, lays out the column headers, then calls RefreshView. RefreshView fills the
 * rows from the controller, starting at _nFirstItem, and highlights the sort button that matches
 * the controller's SortField. SetupColumns and RefreshView skip columns by the same test (not
 * null, Enabled, DisplayOnCompleted), which keeps each row's labels under the right header, so a
 * change to one test must be made in both.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.DPS.ManageOrders;
using Velneto.DPS.AppObjects;

namespace Velneto.PRINENOR.ManageOrders
{
	public class PRINENORFormManageCompletedOrders : PRINENORFormManageOrdersBase, IKioskViewTransition, IKioskViewTransition2
	{
		/// <summary>
		/// Header labels lblCol1 to lblCol5 in screen order, indexed by packed display position
		/// rather than by the helper's column index.
		/// </summary>
		TransparentLabel[] _arrLblColumns;

		/// <summary>
		/// Must equal the length of _arrLblColumns and the number of label slots each row fills.
		/// </summary>
		const int _nFulfillmentCols = 5;

		LoggingHelper _log = new LoggingHelper("PRINENORFormManageCompletedOrders");

		/// <summary>
		/// InitializeComponent must run first, because the array below is built from the
		/// designer-created labels.
		/// </summary>
		public PRINENORFormManageCompletedOrders(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

			try
			{
				// prepare an array of the labels holding the station names
				_arrLblColumns = new TransparentLabel[_nFulfillmentCols]
					{ lblCol1, lblCol2, lblCol3, lblCol4, lblCol5 };
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while constructing the order management form. {0}", e.ToString());
			}
		}

		/// <summary>
		/// _arrLblColumns is not built under this constructor.
		/// </summary>
		public PRINENORFormManageCompletedOrders()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private FormManageOrdersBase.IController MyController
		{
			// Casts on every access, so a Controller that does not implement this interface throws
			// here.
			get { return (FormManageOrdersBase.IController)Controller; }
		}

		public override void KioskViewActivated()
		{
			// Set before the base call so the completed-order view and completion time field are
			// in place when the base method runs.
			MyController.OrderView = DPSOrderView.DPSORDERCOMPLETED;
			MyController.TimeField = DPSTimeFields.DPSTIMECOMPLETION;

			// call the base method
			base.KioskViewActivated();

			ActivateView();
		}

		/// <summary>
		/// Column info is refetched first because both SetupColumns and RefreshView read it.
		/// </summary>
		private void ActivateView()
		{
			try
			{
				// refetch the column info
				_FulfillmentHelper.InitializeColumnInfo();

				// hide the collection of generic items, leaving setup for the refresh view routine
				for(int n = 0; n < _nDisplayItems; n++)
				{
					// RefreshView only re-shows rows that have an order behind them, so rows past
					// the order count stay hidden.
					_arrListItems[n].Visible = false;
					_arrListItems[n].OrderView = DPSOrderView.DPSORDERCOMPLETED;
				}

				// lay out the columns headers
				SetupColumns();

				// update the view
				RefreshView();
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred setting up the form for display. {0}", e.ToString());
			}
		}

		/// <summary>
		/// OrderView and TimeField are not set again here; they keep the values from
		/// KioskViewActivated.
		/// </summary>
		public override void KioskViewReActivated() 
		{
			// call the base method
			base.KioskViewReActivated();
			ActivateView();
		}

        public override void KioskViewSuspended()
        {
            base.KioskViewSuspended();
        }

		// *********************************************************
		// Button event handlers
		// *********************************************************

		private void btnOrderNumber_Click(object sender, EventArgs e)
		{
			SortCollection(DPSSortFields.DPSSORT_ORDER_NUMBER);
		}

		private void btnName_Click(object sender, EventArgs e)
		{
			DPSSortFields field = DPSSortFields.DPSSORT_LAST_NAME;

			// if the file naming setup is switched for phone sort instead of by customer name, honor that
			try
			{
				// Defaults to "name"; the comparison ignores case, and any value other than
				// "phone" keeps the last-name sort. If reading the setting throws, the last-name
				// sort is used.
				string str = Velneto.RetailPlatform.Config.Cfg.GetString("DPSManageOrders", "SortCustomerBy", "name");

				if(string.Compare(str, "phone", true) == 0)
					field = DPSSortFields.DPSSORT_PHONE;
			}
			catch(Exception exc)
			{
				_log.LogErr("Exception occurred while accessing configuration for the order sorting. {0}", 
					exc.ToString());
			}

			SortCollection(field);
		}

		private void btnDate_Click(object sender, EventArgs e)
		{
			SortCollection(DPSSortFields.DPSSORT_FINISH_DATE);
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			// Runs on every invalidation; RefreshView returns at once unless DisplayActive.
			RefreshView();
			base.OnInvalidated(e);
		}

		// *********************************************************
		// Helpers
		// *********************************************************

		private void SetupColumns()
		{
			try
			{
				// for each of the fulfillment station columns 
				int nLabel = 0;
				// Shown columns are packed to the left: if the helper has four columns and column
				// 1 is disabled, columns 0, 2 and 3 go to labels 0, 1 and 2, and labels 3 and 4
				// stay hidden. A label shown at pass n has index at most n, so a later pass never
				// hides it again.
				for(int n = 0; n < _nFulfillmentCols; n++)
				{
                    // stifle all, since we might hide the column later
                    _arrLblColumns[n].Visible = false;					

                    // get the name of fulfillment location for this column
                    if (n < _FulfillmentHelper.NumberOfColumns)
                    {
                        // get the info for the current column
                        ColumnInfo col = _FulfillmentHelper.GetColumnInfo(n);

                        // if this column is not in use, or not to be displayed or the LHR is not
                        // associated with this station, we will hide everything 
                        if (col != null && col.Enabled && col.DisplayOnCompleted)
                        {
                            // make the current label visible
                            _arrLblColumns[nLabel].Visible = true;
                            // update the column header
                            _arrLblColumns[nLabel].TextDatabaseKey = col.NeedsMetricTranslation ?
                                MediaSupport.Instance.GetMetricOrEnglishKey(col.LabelKey) : col.LabelKey;
                            // next label
                            nLabel++;
                        }
                    }
				}
			}
			catch(Exception e)
			{
				_log.LogErr("Exception occurred while setting up the columns. {0}", e.ToString());
			}
		}

		protected override void RefreshView()
		{
			// if we aren't active, just return
			if(!DisplayActive)
				return;
		
			// let the base method take care of generic information
			base.RefreshView();

			try
			{
				// delete button is active only when one or more orders are selected
				int nSelected = SelectionHelper.CountSelected;
				// Delete is available only while at least one order is selected.
				btnDelete.Enabled = nSelected > 0;
				lblDelete.Enabled = nSelected > 0;

				// de-highlight all the sort buttons
				btnOrderNumber.Hilighted = false;
				btnName.Hilighted = false;
				btnDate.Hilighted = false;

				// hilight the selected sort button
				switch(MyController.SortField)
				{
					case DPSSortFields.DPSSORT_ORDER_NUMBER:
						HilightButton(btnOrderNumber);
						break;

					case DPSSortFields.DPSSORT_LAST_NAME:
						HilightButton(btnName);
						break;

					// Phone sort shares the name button, since btnName_Click chooses between last
					// name and phone.
					case DPSSortFields.DPSSORT_PHONE:
						HilightButton(btnName);
						break;

					// Only the date button's Name changes with the sort direction held in
					// _bAscendingSort.
					case DPSSortFields.DPSSORT_FINISH_DATE:
						HilightButton(btnDate);
						// update the hilighted sort button
						if(_bAscendingSort)
							btnDate.Name = "btnDate_Ascending";
						else
							btnDate.Name = "btnDate_Descending";
						break;

					default:
						break;
				}

				// refresh the individual items per the current first index
				for (int nItem = 0; nItem < _nDisplayItems; nItem++)
				{
					// With _nFirstItem 6, nine rows and ten orders, rows 0 to 3 show orders 6 to 9
					// and rows 4 to 8 are skipped.
					if (nItem + _nFirstItem < MyController.GetOrderCount())
					{
						DPSOrderInfo orderInfo = null;
						try
						{
							// get information about the order under this item
							orderInfo = MyController.GetOrderInfo(nItem + _nFirstItem);

							// if failed to get the order info, move on
							if (orderInfo == null)
							{
								// The row is left as it was, hidden since ActivateView.
								_log.LogWarn("Couldn't get order information for order number = {0}.", nItem + _nFirstItem);
								continue;
							}

							try
							{
								// for each fulfillment station column 
								int nLabel = 0;
								// Each pass blanks slot nLabel and fills it only for a shown
								// column. With shown flags true, false, true: slot 0 gets column
								// 0, slot 1 is blanked then gets column 2, and slots 2 to 4 end up
								// empty.
								for (int n = 0; n < _nFulfillmentCols; n++)
								{
									// initialize the label to empty string
									_arrListItems[nItem].SetColumnLabel(nLabel, "");

									// for the LHR at that column
									ColumnInfo col = _FulfillmentHelper.GetColumnInfo(n);
									if (col != null && col.Enabled && col.DisplayOnCompleted)
										_arrListItems[nItem].SetColumnLabel(nLabel++, MyController.GetOutputLocation(orderInfo, col));
								}
							}
							catch(Exception exc)
							{
								// The row is still made visible below, with whatever labels were
								// set before the failure.
								_log.LogErr("Exception occurred while determining the current tasks for order with id {0}. {1}", 
									orderInfo.OrderID, exc.ToString());
							}

							// needed to set up the contents of the item
							_arrListItems[nItem].Visible = true;

						}
						catch (Exception exc)
						{
							// Logs the order number if the order was fetched, otherwise the row's
							// order index.
							_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", 
								(orderInfo != null ? (object)orderInfo.OrderNumber : nItem + _nFirstItem), exc.ToString());
						}
					}
					
				}
			}
			catch (Exception exc)
			{
				_log.LogErr("An error occurred while refreshing the simple active orders form. {0}", exc.ToString());
			}
		}

		/// <summary>
		/// components is never assigned in InitializeComponent, so the null check keeps Dispose
		/// from throwing.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}


        #region Designer Created Code
		private System.ComponentModel.IContainer components;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDate;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnName;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOrderNumber;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol5;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol4;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol3;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol2;

		/// <summary>
		/// Each SetChildIndex call with 0 brings that control to the front, so the last one called,
		/// lblCol5, ends up frontmost.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblCol1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCol5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCol4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCol3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCol2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDate
            // 
            this.btnDate.BackColor = System.Drawing.Color.Transparent;
            this.btnDate.BorderColor = System.Drawing.Color.Red;
            this.btnDate.BorderVisible = false;
            this.btnDate.BorderWidth = ((byte)(1));
            this.btnDate.DatabaseKey = "FormManageOrders.btnColumnMedAsc";
            this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButton;
            this.btnDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDate.Hilighted = false;
            this.btnDate.IdentifierForControl = null;
            this.btnDate.Location = new System.Drawing.Point(232, 180);
            this.btnDate.Name = "btnDate";
            this.btnDate.SecureLogging = false;
            this.btnDate.Size = new System.Drawing.Size(200, 85);
            this.btnDate.StaticContentControl = true;
            this.btnDate.TabIndex = 349;
            this.btnDate.Text = null;
            this.btnDate.TextAlignLocked = false;
            this.btnDate.TextColorKey = "Text.White";
            this.btnDate.TextDatabaseKey = "FormManageOrders.lblCompletionTime";
            this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButton;
            this.btnDate.TextMargin = 0;
            this.btnDate.TextOpacity = ((byte)(255));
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
            this.btnName.BorderWidth = ((byte)(1));
            this.btnName.DatabaseKey = "FormManageOrders.btnColumnLrgAsc";
            this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButton;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(434, 180);
            this.btnName.Name = "btnName";
            this.btnName.SecureLogging = false;
            this.btnName.Size = new System.Drawing.Size(244, 85);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 347;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = "Text.White";
            this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
            this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButton;
            this.btnName.TextMargin = 0;
            this.btnName.TextOpacity = ((byte)(255));
            this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnName.TextUseParentText = false;
            this.btnName.Trimming = System.Drawing.StringTrimming.Word;
            this.btnName.UseVisualStyleBackColor = false;
            this.btnName.Click += new System.EventHandler(this.btnName_Click);
            // 
            // btnOrderNumber
            // 
            this.btnOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.btnOrderNumber.BorderColor = System.Drawing.Color.Red;
            this.btnOrderNumber.BorderVisible = false;
            this.btnOrderNumber.BorderWidth = ((byte)(1));
            this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumnMedAsc";
            this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButton;
            this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOrderNumber.Hilighted = false;
            this.btnOrderNumber.IdentifierForControl = null;
            this.btnOrderNumber.Location = new System.Drawing.Point(30, 180);
            this.btnOrderNumber.Name = "btnOrderNumber";
            this.btnOrderNumber.SecureLogging = false;
            this.btnOrderNumber.Size = new System.Drawing.Size(200, 85);
            this.btnOrderNumber.StaticContentControl = true;
            this.btnOrderNumber.TabIndex = 344;
            this.btnOrderNumber.Text = null;
            this.btnOrderNumber.TextAlignLocked = false;
            this.btnOrderNumber.TextColorKey = "Text.White";
            this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
            this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButton;
            this.btnOrderNumber.TextMargin = 0;
            this.btnOrderNumber.TextOpacity = ((byte)(255));
            this.btnOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.TextUseParentText = false;
            this.btnOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.UseVisualStyleBackColor = false;
            this.btnOrderNumber.Click += new System.EventHandler(this.btnOrderNumber_Click);
            // 
            // lblCol1
            // 
            this.lblCol1.BackColor = System.Drawing.Color.Transparent;
            this.lblCol1.DatabaseKey = "";
            this.lblCol1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCol1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblCol1.IdentifierForControl = null;
            this.lblCol1.Location = new System.Drawing.Point(688, 191);
            this.lblCol1.Name = "lblCol1";
            this.lblCol1.Size = new System.Drawing.Size(100, 65);
            this.lblCol1.StaticContentControl = true;
            this.lblCol1.TabIndex = 350;
            this.lblCol1.Text = "label";
            this.lblCol1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCol1.TextAlignLocked = false;
            this.lblCol1.TextColorKey = "Text.White";
            this.lblCol1.TextDatabaseKey = "";
            this.lblCol1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol1.TextMargin = 0;
            this.lblCol1.TextOpacity = ((byte)(255));
            this.lblCol1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCol1.TextUseParentText = true;
            this.lblCol1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCol5
            // 
            this.lblCol5.BackColor = System.Drawing.Color.Transparent;
            this.lblCol5.DatabaseKey = "";
            this.lblCol5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCol5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblCol5.IdentifierForControl = null;
            this.lblCol5.Location = new System.Drawing.Point(1088, 191);
            this.lblCol5.Name = "lblCol5";
            this.lblCol5.Size = new System.Drawing.Size(100, 65);
            this.lblCol5.StaticContentControl = true;
            this.lblCol5.TabIndex = 354;
            this.lblCol5.Text = "label";
            this.lblCol5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCol5.TextAlignLocked = false;
            this.lblCol5.TextColorKey = "Text.White";
            this.lblCol5.TextDatabaseKey = "";
            this.lblCol5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol5.TextMargin = 0;
            this.lblCol5.TextOpacity = ((byte)(255));
            this.lblCol5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCol5.TextUseParentText = true;
            this.lblCol5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCol4
            // 
            this.lblCol4.BackColor = System.Drawing.Color.Transparent;
            this.lblCol4.DatabaseKey = "";
            this.lblCol4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCol4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblCol4.IdentifierForControl = null;
            this.lblCol4.Location = new System.Drawing.Point(988, 191);
            this.lblCol4.Name = "lblCol4";
            this.lblCol4.Size = new System.Drawing.Size(100, 65);
            this.lblCol4.StaticContentControl = true;
            this.lblCol4.TabIndex = 353;
            this.lblCol4.Text = "label";
            this.lblCol4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCol4.TextAlignLocked = false;
            this.lblCol4.TextColorKey = "Text.White";
            this.lblCol4.TextDatabaseKey = "";
            this.lblCol4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol4.TextMargin = 0;
            this.lblCol4.TextOpacity = ((byte)(255));
            this.lblCol4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCol4.TextUseParentText = true;
            this.lblCol4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCol3
            // 
            this.lblCol3.BackColor = System.Drawing.Color.Transparent;
            this.lblCol3.DatabaseKey = "";
            this.lblCol3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCol3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblCol3.IdentifierForControl = null;
            this.lblCol3.Location = new System.Drawing.Point(888, 191);
            this.lblCol3.Name = "lblCol3";
            this.lblCol3.Size = new System.Drawing.Size(100, 65);
            this.lblCol3.StaticContentControl = true;
            this.lblCol3.TabIndex = 352;
            this.lblCol3.Text = "label";
            this.lblCol3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCol3.TextAlignLocked = false;
            this.lblCol3.TextColorKey = "Text.White";
            this.lblCol3.TextDatabaseKey = "";
            this.lblCol3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol3.TextMargin = 0;
            this.lblCol3.TextOpacity = ((byte)(255));
            this.lblCol3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCol3.TextUseParentText = true;
            this.lblCol3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCol2
            // 
            this.lblCol2.BackColor = System.Drawing.Color.Transparent;
            this.lblCol2.DatabaseKey = "";
            this.lblCol2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCol2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblCol2.IdentifierForControl = null;
            this.lblCol2.Location = new System.Drawing.Point(788, 191);
            this.lblCol2.Name = "lblCol2";
            this.lblCol2.Size = new System.Drawing.Size(100, 65);
            this.lblCol2.StaticContentControl = true;
            this.lblCol2.TabIndex = 351;
            this.lblCol2.Text = "label";
            this.lblCol2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCol2.TextAlignLocked = false;
            this.lblCol2.TextColorKey = "Text.White";
            this.lblCol2.TextDatabaseKey = "";
            this.lblCol2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderListItem;
            this.lblCol2.TextMargin = 0;
            this.lblCol2.TextOpacity = ((byte)(255));
            this.lblCol2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCol2.TextUseParentText = true;
            this.lblCol2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // PRINENORFormManageCompletedOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.lblCol5);
            this.Controls.Add(this.lblCol4);
            this.Controls.Add(this.lblCol3);
            this.Controls.Add(this.lblCol2);
            this.Controls.Add(this.lblCol1);
            this.Controls.Add(this.btnDate);
            this.Controls.Add(this.btnName);
            this.Controls.Add(this.btnOrderNumber);
            this.Name = "PRINENORFormManageCompletedOrders";
            this.Text = "PRINENORFormManageCompletedOrders";
            this.Controls.SetChildIndex(this.BackgroundPanel, 0);
            this.Controls.SetChildIndex(this.btnSetup, 0);
            this.Controls.SetChildIndex(this.btnSystemStatus, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnNetwork, 0);
            this.Controls.SetChildIndex(this.btnCompleted, 0);
            this.Controls.SetChildIndex(this.btnActive, 0);
            this.Controls.SetChildIndex(this.btnTools, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.lblSetup, 0);
            this.Controls.SetChildIndex(this.lblTools, 0);
            this.Controls.SetChildIndex(this.lblLanguage, 0);
            this.Controls.SetChildIndex(this.lblGoToCOD, 0);
            this.Controls.SetChildIndex(this.btnGoToCOD, 0);
            this.Controls.SetChildIndex(this.logoVelneto, 0);
            this.Controls.SetChildIndex(this.imgChartRule, 0);
            this.Controls.SetChildIndex(this.imgColumnHeaders, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl1, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl2, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl3, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl4, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl5, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl6, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl7, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl8, 0);
            this.Controls.SetChildIndex(this.orderListItemCtrl9, 0);
            this.Controls.SetChildIndex(this.imgScrollbar, 0);
            this.Controls.SetChildIndex(this.btnScrollDown, 0);
            this.Controls.SetChildIndex(this.scrollTracker, 0);
            this.Controls.SetChildIndex(this.btnScrollUp, 0);
            this.Controls.SetChildIndex(this.btnOrderNumber, 0);
            this.Controls.SetChildIndex(this.btnName, 0);
            this.Controls.SetChildIndex(this.btnDate, 0);
            this.Controls.SetChildIndex(this.lblDelete, 0);
            this.Controls.SetChildIndex(this.btnDelete, 0);
            this.Controls.SetChildIndex(this.lblCol1, 0);
            this.Controls.SetChildIndex(this.lblCol2, 0);
            this.Controls.SetChildIndex(this.lblCol3, 0);
            this.Controls.SetChildIndex(this.lblCol4, 0);
            this.Controls.SetChildIndex(this.lblCol5, 0);
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundPanel)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
    }
}
