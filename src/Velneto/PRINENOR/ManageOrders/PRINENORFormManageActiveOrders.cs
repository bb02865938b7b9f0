/*
 * Shows the active orders on a kiosk screen. Each row holds up to 11 fulfillment columns, and each
 * column has a header label and a release button. SetupColumns decides which columns appear and
 * how their release buttons look, and RefreshView fills each visible row with icon states and
 * progress text. HandleGatingAlarm decides, for each gating alarm, whether it is cleared at once,
 * cleared after a timer, or held in the controller until a release button or tray sensor clears
 * it. The controller, _FulfillmentHelper column info and SelectionHelper are shared by every path,
 * so column index N means the same column everywhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ALARMOBJECTSLib;
using Velneto.DPS.Alarms;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SensorDevice;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PRINENOR.ManageOrders
{
  public class PRINENORFormManageActiveOrders : PRINENORFormManageOrdersBase, IKioskViewTransition, IKioskViewTransition2
  {
    /// <summary>
    /// Indexed 0..10 like the _FulfillmentHelper columns, so slot N pairs with column N and with
    /// the btnRelease(N+1) click handler.
    /// </summary>
    private ImageButton[] _arrBtnRelease;
    private TransparentLabel[] _arrLblColumns;
    private LoggingHelper _log;
    /// <summary>
    /// Fixed number of on-screen column slots; slots at or beyond
    /// _FulfillmentHelper.NumberOfColumns are hidden and their row cells blanked.
    /// </summary>
    private const int _nFulfillmentCols = 11;
    /// <summary>
    /// Set once per instance, so the paused-order resume runs at most on the first activation.
    /// </summary>
    private bool _bCheckedForPausedOrders;
    /// <summary>
    /// Holds pending one-shot alarm-clear timers so they stay referenced until they fire; locked on
    /// every add and remove.
    /// </summary>
    private List<Timer> _timer = new List<Timer>();
    /// <summary>
    /// True only when the tray sensor device existed and reported healthy during construction; it
    /// is not re-read later.
    /// </summary>
    private bool _usingTraySensors;
    private ISensorDevice _sensors;
    /// <summary>
    /// Seconds to wait before clearing an alarm whose tray sensor still reads zero after the
    /// recheck window.
    /// </summary>
    private const int AUTO_RELEASE_DELAY_WHEN_TRAY_SENSOR_EMPTY_IN_S = 3;
    private System.ComponentModel.IContainer components;
    private ImageButton btnName;
    private ImageButton btnOrderNumber;
    private ImageButton btnDate;
    private ImageButton btnRelease3;
    private ImageButton btnRelease4;
    private ImageButton btnRelease5;
    private ImageButton btnRelease6;
    private ImageButton btnRelease1;
    private ImageButton btnRelease2;
    private ImageButton btnRelease8;
    private ImageButton btnRelease9;
    private ImageButton btnRelease10;
    private ImageButton btnRelease11;
    private ImageButton btnRelease7;
    private TransparentLabel lblCol1;
    private TransparentLabel lblCol2;
    private TransparentLabel lblCol3;
    private TransparentLabel lblCol4;
    private TransparentLabel lblCol5;
    private TransparentLabel lblCol6;
    private TransparentLabel lblCol7;
    private TransparentLabel lblCol8;
    private TransparentLabel lblCol9;
    private TransparentLabel lblCol10;
    private TransparentLabel lblCol11;
    private ImageBox releaseBtnBackground;

    /// <summary>
    /// Builds the controls, fills the per-column arrays, subscribes to gating alarms and, when
    /// available, to tray sensor signals. Any exception is logged, so construction never fails from
    /// here.
    /// </summary>
    public PRINENORFormManageActiveOrders(ViewSettings viewSettings)
      : base(viewSettings)
    {
      this.InitializeComponent();
      this._log = new LoggingHelper("PRINENORFormManageActiveOrders");
      try
      {
        // Order must match btnRelease1..btnRelease11 so that the handler passing index N reaches
        // array slot N.
        this._arrBtnRelease = new ImageButton[11]
        {
          this.btnRelease1,
          this.btnRelease2,
          this.btnRelease3,
          this.btnRelease4,
          this.btnRelease5,
          this.btnRelease6,
          this.btnRelease7,
          this.btnRelease8,
          this.btnRelease9,
          this.btnRelease10,
          this.btnRelease11
        };
        this._arrLblColumns = new TransparentLabel[11]
        {
          this.lblCol1,
          this.lblCol2,
          this.lblCol3,
          this.lblCol4,
          this.lblCol5,
          this.lblCol6,
          this.lblCol7,
          this.lblCol8,
          this.lblCol9,
          this.lblCol10,
          this.lblCol11
        };
        // Removing the handler first keeps this instance registered at most once on the shared
        // forwarder.
        DPSAlarmForwarder.Instance.GatingAlarmReceived -= new AlarmObjectHandler(this.HandleGatingAlarm);
        DPSAlarmForwarder.Instance.GatingAlarmReceived += new AlarmObjectHandler(this.HandleGatingAlarm);
        // With no device, the method returns before _sensors is set, so _usingTraySensors stays
        // false and the sensor paths in HandleGatingAlarm are skipped.
        IDevice device = DeviceManager.Instance.GetDevice("TRAYSENSORDEVICE");
        if (device == null)
          return;
        this._sensors = (ISensorDevice) device;
        this._usingTraySensors = device.DeviceHealthy;
        // An unhealthy device is kept in _sensors but never subscribed to.
        if (!this._usingTraySensors)
          return;
        this._sensors.SignalChanged += new SignalChangedEventHandler(this.m_sensors_SignalChanged);
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while constructing the active order management form. {0}", new object[1]
        {
          (object) ex.ToString()
        });
      }
    }

    /// <summary>
    /// Only builds the controls; the logger, column arrays and event subscriptions stay unset.
    /// </summary>
    public PRINENORFormManageActiveOrders() => this.InitializeComponent();

    /// <summary>
    /// Order matters: paused orders are checked first, and the controller is switched to the active
    /// view before the base activation runs. ActivateView then rebuilds the columns.
    /// </summary>
    public override void KioskViewActivated()
    {
      this.checkForPausedOrders();
      this.MyController.OrderView = DPSOrderView.ActiveOrders;
      base.KioskViewActivated();
      this.ActivateView();
    }

    /// <summary>
    /// Hides every list row before SetupColumns and RefreshView, so rows with no order behind them
    /// stay hidden. RefreshView only shows rows that have an order.
    /// </summary>
    private void ActivateView()
    {
      try
      {
        this._FulfillmentHelper.InitializeColumnInfo();
        for (int index = 0; index < this._nDisplayItems; ++index)
        {
          ((Control) this._arrListItems[index]).Visible = false;
          this._arrListItems[index].OrderView = DPSOrderView.ActiveOrders;
        }
        this.SetupColumns();
        this.RefreshView();
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred setting up the form for display. {0}", new object[1]
        {
          (object) ex.ToString()
        });
      }
    }

    public override void KioskViewSuspended() => base.KioskViewSuspended();

    /// <summary>
    /// Reactivation repeats the view setup but skips the one-time paused-order check.
    /// </summary>
    public override void KioskViewReActivated()
    {
      this.MyController.OrderView = DPSOrderView.ActiveOrders;
      base.KioskViewReActivated();
      this.ActivateView();
    }

    private void btnOrderNumber_Click(object sender, EventArgs e)
    {
      this.SortCollection(DPSSortFields.OrderNumber);
    }

    /// <summary>
    /// Sorts by Phone only when the config value equals "phone" ignoring case; any other value, or
    /// a config error, sorts by Name.
    /// </summary>
    private void btnName_Click(object sender, EventArgs e)
    {
      DPSSortFields sortField = DPSSortFields.Name;
      try
      {
        if (string.Compare(Cfg.GetString("DPSManageOrders", "SortCustomerBy", "name"), "phone", true) == 0)
          sortField = DPSSortFields.Phone;
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while accessing configuration for the order sorting. {0}", new object[1]
        {
          (object) ex.ToString()
        });
      }
      this.SortCollection(sortField);
    }

    private void btnDate_Click(object sender, EventArgs e) => this.SortCollection(DPSSortFields.Date);

    private void btnSource_Click(object sender, EventArgs e)
    {
      this.SortCollection(DPSSortFields.Source);
    }

    private void btnNetworkID_Click(object sender, EventArgs e)
    {
      this.SortCollection(DPSSortFields.NetworkID);
    }

    protected override void btnDelete_Click(object sender, EventArgs e)
    {
      this.DeleteActiveOrderButtonClicked();
    }

    private void btnRelease1_Click(object sender, EventArgs e) => this.HandleReleaseButtonClick(0);

    private void btnRelease2_Click(object sender, EventArgs e) => this.HandleReleaseButtonClick(1);

    private void btnRelease3_Click(object sender, EventArgs e) => this.HandleReleaseButtonClick(2);

    private void btnRelease4_Click(object sender, EventArgs e)
    {
      this.HandleReleaseButtonClick(3);
    }

    private void btnRelease5_Click(object sender, EventArgs e)
    {
      this.HandleReleaseButtonClick(4);
    }

    private void btnRelease6_Click(object sender, EventArgs e)
    {
      this.HandleReleaseButtonClick(5);
    }

    private void btnRelease7_Click(object sender, EventArgs e)
    {
      this.HandleReleaseButtonClick(6);
    }

    private void btnRelease8_Click(object sender, EventArgs e)
    {
      this.HandleReleaseButtonClick(7);
    }

    private void btnRelease9_Click(object sender, EventArgs e)
    {
      this.HandleReleaseButtonClick(8);
    }

    private void btnRelease10_Click(object sender, EventArgs e)
    {
      this.HandleReleaseButtonClick(9);
    }

    private void btnRelease11_Click(object sender, EventArgs e)
    {
      this.HandleReleaseButtonClick(10);
    }

    /// <summary>
    /// Acts only when exactly one order is selected (GetSingleSelectedOrder is negative otherwise)
    /// and the column exists. Network-printing columns clear the held alarm for the order; Normal
    /// columns approve the order if it is waiting approval. Other release types only refresh.
    /// </summary>
    private void HandleReleaseButtonClick(int iColumn)
    {
      try
      {
        ColumnInfo columnInfo = this._FulfillmentHelper.GetColumnInfo(iColumn);
        if (columnInfo == null)
          return;
        int selectedOrder = this.SelectionHelper.GetSingleSelectedOrder();
        if (selectedOrder < 0)
          return;
        DPSOrderInfo orderInfo = this.MyController.GetOrderInfo(selectedOrder);
        if (columnInfo.ReleaseType == DPSReleaseTypes.ReleaseNetworkPrinting)
          this.MyController.ClearButtonAlarm(this.MyController.GetOrderInfo(selectedOrder), columnInfo, columnInfo.ReleaseAlarms, 0);
        else if (columnInfo.ReleaseType == DPSReleaseTypes.Normal && orderInfo.WaitingApproval)
          this.MyController.ApproveOrder(selectedOrder);
        this.RefreshView();
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while determining whether to release an output device or approve the order for column {0}. {1}", new object[2]
        {
          (object) iColumn.ToString(),
          (object) ex.ToString()
        });
      }
    }

    /// <summary>
    /// Every invalidation rebuilds the rows and buttons before the base class handles it.
    /// </summary>
    protected override void OnInvalidated(InvalidateEventArgs e)
    {
      this.RefreshView();
      base.OnInvalidated(e);
    }

    /// <summary>
    /// Logs every signal change, but only a zero value on a named signal acts. It then clears the
    /// first held alarm whose printer's output location equals the signal name. The break limits
    /// each signal change to one cleared alarm and ends the enumeration right after ClearAlarm.
    /// </summary>
    protected void m_sensors_SignalChanged(SignalInfo signal, int value)
    {
      this._log.LogInfo("Signal {0} at board {1} bit {2} value is now {3}", new object[4]
      {
        (object) signal.Name,
        (object) signal.SerialNumber,
        (object) signal.BitPosition,
        (object) value
      });
      if (signal.Name == null || value != 0)
        return;
      foreach (IEpxAlarm alarm in this.MyController.Alarms)
      {
        string printer = this.MyController.AlarmPrinter(alarm);
        string outputLocation = OutputLocationHelper.Instance.GetOutputLocation(printer);
        this._log.LogInfo("Comparing printer {0} location {1} to signal name {2}", new object[3]
        {
          (object) printer,
          (object) outputLocation,
          (object) signal.Name
        });
        if (outputLocation == signal.Name)
        {
          this.MyController.ClearAlarm(alarm, 0);
          break;
        }
      }
    }

    /// <summary>
    /// Casts on each access; it throws if the controller does not implement
    /// FormManageOrdersBase.IController.
    /// </summary>
    private FormManageOrdersBase.IController MyController
    {
      get => (FormManageOrdersBase.IController) this.Controller;
    }

    /// <summary>
    /// Hides all 11 slots first, then shows the label of each enabled configured column. A release
    /// button shows when the column RequiresRelease, but each PrinterReleaseList entry whose key is
    /// a destination of the column overrides that with the inverse of its value, and the last match
    /// wins. Example: entries A:true then B:false, with both A and B as destinations, give false
    /// then true, so the button shows.
    /// </summary>
    private void SetupColumns()
    {
      try
      {
        for (int index = 0; index < _nFulfillmentCols; ++index)
        {
          ((Control) this._arrLblColumns[index]).Visible = false;
          ((Control) this._arrBtnRelease[index]).Visible = false;
          if (index < this._FulfillmentHelper.NumberOfColumns)
          {
            ColumnInfo columnInfo = this._FulfillmentHelper.GetColumnInfo(index);
            if (columnInfo != null && columnInfo.Enabled)
            {
              ((Control) this._arrLblColumns[index]).Visible = true;
              // Metric columns look up the unit-specific key; others use the label key as is.
              this._arrLblColumns[index].TextDatabaseKey = columnInfo.NeedsMetricTranslation ? MediaSupport.Instance.GetMetricOrEnglishKey(columnInfo.LabelKey) : columnInfo.LabelKey;
              this._arrLblColumns[index].RefreshBackground();
              bool flag = columnInfo.RequiresRelease;
              if (flag)
              {
                foreach (KeyValuePair<string, bool> keyValuePair in (IEnumerable<KeyValuePair<string, bool>>) this.MyController.PrinterReleaseList)
                {
                  if (columnInfo.HasDestination(keyValuePair.Key))
                    flag = !keyValuePair.Value;
                }
              }
              ((Control) this._arrBtnRelease[index]).Visible = flag;
              if (flag)
              {
                // Network-printing columns get the plain release look. Other types get the barcode
                // image with blank text and a name like "btnPackage2" for index 2.
                if (columnInfo.ReleaseType == DPSReleaseTypes.ReleaseNetworkPrinting)
                {
                  this._arrBtnRelease[index].DatabaseKey = "FormManageOrders.btnRelease";
                  this._arrBtnRelease[index].TextDatabaseKey = "FormManageOrders.lblRelease";
                }
                else
                {
                  this._arrBtnRelease[index].DatabaseKey = "FormManageOrders.btnReleaseWithBarcode";
                  this._arrBtnRelease[index].TextDatabaseKey = " ";
                  this._arrBtnRelease[index].Name = "btnPackage" + (object) index;
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while setting up the columns. {0}", new object[1]
        {
          (object) ex.ToString()
        });
      }
    }

    /// <summary>
    /// Does nothing unless the display is active. Otherwise it updates button enablement, the sort
    /// header highlight and every row that has an order.
    /// </summary>
    protected override void RefreshView()
    {
      if (!this.DisplayActive)
        return;
      base.RefreshView();
      try
      {
        ((Control) this.btnDelete).Enabled = this.SelectionHelper.CountSelected > 0;
        ((Control) this.lblDelete).Enabled = this.SelectionHelper.CountSelected > 0;
        this.SelectionHelper.GetSingleSelectedOrder();
        // Each release button is enabled per column from the current single selection; see
        // ReleaseButtonEnabled.
        for (int index = 0; index < _nFulfillmentCols; ++index)
          ((Control) this._arrBtnRelease[index]).Enabled = this.ReleaseButtonEnabled(index);
        this.btnOrderNumber.Hilighted = false;
        this.btnName.Hilighted = false;
        this.btnDate.Hilighted = false;
        // Name and Phone sorts both highlight the name header. The date header's name switches
        // with the sort direction, and other sort fields leave all three headers unhighlighted.
        switch (this.MyController.SortField)
        {
          case DPSSortFields.OrderNumber:
            this.HilightButton(this.btnOrderNumber);
            break;
          case DPSSortFields.Name:
          case DPSSortFields.Phone:
            this.HilightButton(this.btnName);
            break;
          case DPSSortFields.Date:
            this.HilightButton(this.btnDate);
            this.btnDate.Name = this._bAscendingSort ? "btnDate_Ascending" : "btnDate_Descending";
            break;
        }
        // Row index1 shows order _nFirstItem + index1; for example, first item 9 and row 2 show
        // order 11. Rows past the order count are left unchanged.
        for (int index1 = 0; index1 < this._nDisplayItems; ++index1)
        {
          if (index1 + this._nFirstItem < this.MyController.GetOrderCount())
          {
            DPSOrderInfo orderInfo = (DPSOrderInfo) null;
            try
            {
              orderInfo = this.MyController.GetOrderInfo(index1 + this._nFirstItem);
              if (orderInfo == null)
              {
                this._log.LogWarn("Couldn't get order information for order number = {0}.", new object[1]
                {
                  (object) (index1 + this._nFirstItem)
                });
              }
              else
              {
                // The inner try lets the row still be made visible when a column fails part way.
                try
                {
                  for (int nColumn = 0; nColumn < this._FulfillmentHelper.NumberOfColumns; ++nColumn)
                  {
                    ColumnInfo columnInfoByIndex = this._FulfillmentHelper.GetColumnInfo(nColumn);
                    // Icon precedence per column starts at NotShown. A destination column takes
                    // the column's own state, and waiting release then overrides it even for
                    // non-destination columns. Working becomes Paused if a destined output device
                    // is paused.
                    DPSFulfillmentIconStates iconState = DPSFulfillmentIconStates.NotShown;
                    if (this.IsColumnDestinationForOrder(orderInfo, columnInfoByIndex))
                      iconState = columnInfoByIndex.GetIconState(orderInfo.Tasks, this.MyController.IsCDorDVDWriting(orderInfo.OrderID));
                    if (this.MyController.IsOrderWaitingRelease(orderInfo.OrderID, columnInfoByIndex))
                      iconState = DPSFulfillmentIconStates.WaitingRelease;
                    if (DPSFulfillmentIconStates.Working == iconState && this.IsOutputPaused(orderInfo, columnInfoByIndex))
                      iconState = DPSFulfillmentIconStates.Paused;
                    // For orders not started, a Waiting icon may be replaced per config. The
                    // comparison is case-sensitive, and the empty default keeps Waiting.
                    if (orderInfo.OrderNotStarted)
                    {
                      if (DPSFulfillmentIconStates.Waiting == iconState)
                      {
                        string str = Cfg.GetString("DPSManageOrders", "InactiveOrderIcon", "");
                        if (str.Equals("PausedOrder"))
                          iconState = DPSFulfillmentIconStates.PausedOrder;
                        else if (str.Equals("PausedDevice"))
                          iconState = DPSFulfillmentIconStates.Paused;
                      }
                    }
                    this._arrListItems[index1].SetIconState(nColumn, iconState, orderInfo.GetExceptionStatus(false));
                    if (this.IsColumnDestinationForOrder(orderInfo, columnInfoByIndex))
                      this.DisplayTaskLabel(index1, orderInfo, nColumn);
                    else
                      this._arrListItems[index1].SetColumnLabel(nColumn, "");
                  }
                  // Slots beyond the configured columns are reset, so no icon or label from an
                  // earlier column setup remains.
                  for (int nColumn = this._FulfillmentHelper.NumberOfColumns; nColumn < _nFulfillmentCols; ++nColumn)
                  {
                    this._arrListItems[index1].SetIconState(nColumn, DPSFulfillmentIconStates.NotShown, DPSExceptionStatus.None);
                    this._arrListItems[index1].SetColumnLabel(nColumn, "");
                  }
                }
                catch (Exception ex)
                {
                  this._log.LogErr("Exception occurred while determining the current tasks for order with id {0}. {1}", new object[2]
                  {
                    (object) orderInfo.OrderID,
                    (object) ex.ToString()
                  });
                }
                ((Control) this._arrListItems[index1]).Visible = true;
              }
            }
            catch (Exception ex)
            {
              // Logs the order number when the order was fetched, otherwise the list index.
              this._log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", new object[2]
              {
                (object) (orderInfo != null ? (object) orderInfo.OrderNumber : index1 + this._nFirstItem),
                (object) ex.ToString()
              });
            }
          }
        }
      }
      catch (Exception ex)
      {
        this._log.LogErr("An error occurred while refreshing the manage orders form. {0}", new object[1]
        {
          (object) ex.ToString()
        });
      }
    }

    /// <summary>
    /// Updates only the progress labels, not the icons, for visible rows whose order has
    /// ProgressUpdated set. The loop stops at whichever runs out first, rows or orders, and the
    /// collection-wide flag is reset afterwards.
    /// </summary>
    protected override void DisplayProgressUpdates()
    {
      try
      {
        for (int index = 0; index < this._nDisplayItems && index + this._nFirstItem < this.MyController.GetOrderCount(); ++index)
        {
          DPSOrderInfo orderInfo1 = this.MyController.GetOrderInfo(index + this._nFirstItem);
          if (orderInfo1 == null)
          {
            this._log.LogWarn("Couldn't get order information for order number = {0}.", new object[1]
            {
              (object) (index + this._nFirstItem)
            });
          }
          else if (orderInfo1.ProgressUpdated)
          {
            for (int nColIndex = 0; nColIndex < _nFulfillmentCols; ++nColIndex)
            {
              if (nColIndex < this._FulfillmentHelper.NumberOfColumns)
                this.DisplayTaskLabel(index, orderInfo1, nColIndex);
            }
          }
        }
        this.MyController.GetOrders().ProgressUpdated = false;
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while updating the displayed progress. {0}", new object[1]
        {
          (object) ex.ToString()
        });
      }
    }

    /// <summary>
    /// Builds the cell text as the output location, then a newline, then the progress of the first
    /// task in column order that has a non-empty progress string. For example, if task one is
    /// absent and task two is at 40 percent, the text is the location, a newline, and 40 with the
    /// localized percent sign.
    /// </summary>
    private void DisplayTaskLabel(int nRow, DPSOrderInfo order, int nColumn)
    {
      try
      {
        ColumnInfo columnInfo = this._FulfillmentHelper.GetColumnInfo(nColumn);
        // Non-destination columns get an empty label.
        if (!this.IsColumnDestinationForOrder(order, columnInfo))
        {
          this._arrListItems[nRow].SetColumnLabel(nColumn, "");
        }
        else
        {
          string str = this.MyController.GetOutputLocation(order, columnInfo);
          // The newline is added only after a non-empty location, so the label never starts with a
          // blank line.
          if (str.Length > 0)
            str += "\n";
          // Progress is skipped for columns that do not show it and while the order waits for
          // release.
          if (columnInfo.DisplayProgress && !this.MyController.IsOrderWaitingRelease(order.OrderID, columnInfo))
          {
            for (int index = 0; index < columnInfo.NumberOfTasks; ++index)
            {
              if (order.Tasks.ContainsKey((object) ((TaskInfo) columnInfo.Tasks[index]).m_strTaskName))
              {
                DPSOrderTaskInfo task = (DPSOrderTaskInfo) order.Tasks[(object) ((TaskInfo) columnInfo.Tasks[index]).m_strTaskName];
                // Tasks held in, or waiting for, operator attention contribute no progress text.
                if (task.State != EPXRECIPELib.EpxTaskState.TASK_STATE_BEING_HELD_IN_OPERATOR_ATTENTION_QUEUE && task.State != EPXRECIPELib.EpxTaskState.TASK_STATE_WAITING_FOR_OPERATOR_ATTENTION_TO_CLEAR)
                {
                  string p = "";
                  if (task.UsingPercent && task.PercentComplete > 0)
                    p = this.LocalizeProgressString(task.PercentComplete);
                  else if (!task.UsingPercent && task.PartsComplete > 0 && task.PartsTotal > 0)
                    p = this.LocalizeProgressString(task.PartsComplete, task.PartsTotal);
                  if (p.Length > 0)
                  {
                    str += p;
                    break;
                  }
                }
              }
            }
          }
          this._arrListItems[nRow].SetColumnLabel(nColumn, str);
        }
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while displaying the label for the icon in column {0} for order with ID {1}. {2}", new object[3]
        {
          (object) nColumn.ToString(),
          (object) order.OrderID.ToString(),
          (object) ex.ToString()
        });
      }
    }

    /// <summary>
    /// Returns text only for 1..99, so 0 and 100 give an empty string and DisplayTaskLabel moves on
    /// to the next task.
    /// </summary>
    private string LocalizeProgressString(int nPercent)
    {
      string str = "";
      try
      {
        if (nPercent > 0 && nPercent < 100)
        {
          string justText = MediaSupport.Instance.GetTextString("FormManageOrders.PercentSign");
          str = nPercent.ToString() + justText;
        }
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while localizing a progress string. {0}", new object[1]
        {
          (object) ex.ToString()
        });
        str = "";
      }
      return str;
    }

    /// <summary>
    /// Returns text only when 0 &lt; completed &lt; total. For example, 3 of 10 is formatted with
    /// the localized pattern, while 10 of 10 or 0 of 10 returns an empty string.
    /// </summary>
    private string LocalizeProgressString(int nCompleted, int nTotal)
    {
      string str = "";
      try
      {
        if (nCompleted > 0 && nCompleted < nTotal)
          str = string.Format(MediaSupport.Instance.GetTextString("FormManageOrders.XOutOfYFormat"), (object) nCompleted.ToString(), (object) nTotal.ToString());
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while localizing a progress string. {0}", new object[1]
        {
          (object) ex.ToString()
        });
        str = "";
      }
      return str;
    }

    /// <summary>
    /// A column with no destinations matches every order; otherwise any product whose destination
    /// the column has makes it match. On an exception the value reached so far is returned, so a
    /// failure before the destination count is read gives true.
    /// </summary>
    private bool IsColumnDestinationForOrder(DPSOrderInfo order, ColumnInfo columnInfo)
    {
      bool flag = true;
      try
      {
        if (columnInfo.NumberOfDestinations > 0)
        {
          flag = false;
          for (int index = 0; index < order.Products.Count; ++index)
          {
            if (columnInfo.HasDestination(((DPSProductInfo) order.Products[index]).Destination))
              flag = true;
          }
        }
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while determining whether or not this column has a destination that matches a destination for this order id = {0}. {1}", new object[2]
        {
          (object) order,
          (object) ex.ToString()
        });
      }
      return flag;
    }

    /// <summary>
    /// True when any product bound for this column goes to a paused output device; false when none
    /// does or on an exception.
    /// </summary>
    private bool IsOutputPaused(DPSOrderInfo order, ColumnInfo columnInfo)
    {
      try
      {
        for (int index = 0; index < order.Products.Count; ++index)
        {
          DPSProductInfo product = (DPSProductInfo) order.Products[index];
          if (columnInfo.HasDestination(product.Destination) && this.MyController.IsOutputDevicePaused(product.Destination))
            return true;
        }
      }
      catch (Exception ex)
      {
        this._log.LogErr("Exception occurred while determining the output device of an order with id {0}. {1}", new object[2]
        {
          (object) order.OrderID,
          (object) ex.ToString()
        });
      }
      return false;
    }

    /// <summary>
    /// Needs a column, exactly one selected order, an order object and RequiresRelease. Columns
    /// with release alarms configured enable while the order waits for release. Otherwise only
    /// Normal columns enable, and only for orders waiting approval. Any exception disables the
    /// button.
    /// </summary>
    private bool ReleaseButtonEnabled(int iRelease)
    {
      try
      {
        ColumnInfo columnInfo = this._FulfillmentHelper.GetColumnInfo(iRelease);
        if (columnInfo == null)
          return false;
        int selectedOrder = this.SelectionHelper.GetSingleSelectedOrder();
        if (selectedOrder < 0)
          return false;
        DPSOrderInfo orderInfo = this.MyController.GetOrderInfo(selectedOrder);
        return orderInfo != null && columnInfo.RequiresRelease && (columnInfo.ReleaseAlarms != null && columnInfo.ReleaseAlarms.Length > 0 ? this.MyController.IsOrderWaitingRelease(orderInfo.OrderID, columnInfo) : columnInfo.ReleaseType == DPSReleaseTypes.Normal && orderInfo.WaitingApproval);
      }
      catch (Exception ex)
      {
        this._log.LogErr("An error occurred while determining whether or not to enable the Release button. {0}\nButton: {1}", new object[2]
        {
          (object) ex.ToString(),
          (object) iRelease
        });
      }
      return false;
    }

    /// <summary>
    /// Runs on any thread; off the UI thread it re-posts itself with BeginInvoke and returns, so
    /// the real work always runs on the UI thread. flag1 means the alarm's order is active, flag2
    /// means the controller handles this alarm number, and flag3 means the matched column requires
    /// release.
    /// </summary>
    private void HandleGatingAlarm(IEpxAlarm alarmObject)
    {
      if (alarmObject == null)
        return;
      if (this.InvokeRequired)
      {
        this.BeginInvoke((Delegate) new AlarmObjectHandler(this.HandleGatingAlarm), new object[1]
        {
          (object) alarmObject
        });
      }
      else
      {
        bool flag1 = false;
        bool flag2 = false;
        bool flag3 = false;
        DPSOrderInfo order = (DPSOrderInfo) null;
        ColumnInfo ci1 = (ColumnInfo) null;
        ColumnInfo columnInfo = (ColumnInfo) null;
        string alarmNumber = (string) null;
        try
        {
          order = this.MyController.GetActiveOrderInfoByID(this.MyController.AlarmOrderID(alarmObject));
          if (order != null)
            flag1 = true;
          alarmNumber = this.MyController.AlarmNumber(alarmObject);
          if (this.MyController.ShouldIHandleThisAlarm(alarmNumber))
            flag2 = true;
          // Picks the first column whose comma-split ReleaseAlarms contains the number exactly;
          // parts are not trimmed, so "12, 13" yields " 13". If the alarm has a task, columns
          // without it are skipped. A printer that needs no release sets only ci1, which keeps the
          // alarm from being held but still allows the notifications below.
          for (int nColumn = 0; nColumn < this._FulfillmentHelper.NumberOfColumns; ++nColumn)
          {
            ColumnInfo columnInfo1 = this._FulfillmentHelper.GetColumnInfo(nColumn);
            if (columnInfo1.ReleaseAlarms != null && columnInfo1.ReleaseAlarms.Length > 0 && new ArrayList((ICollection) this._FulfillmentHelper.GetColumnInfo(nColumn).ReleaseAlarms.Split(',')).Contains((object) alarmNumber))
            {
              if (this.MyController.AlarmTask(alarmObject).Length > 0)
              {
                if (!columnInfo1.HasTask(this.MyController.AlarmTask(alarmObject)))
                  continue;
                string printer = this.MyController.AlarmPrinter(alarmObject);
                if (!this.MyController.PrinterNeedsRelease(printer))
                {
                  ci1 = columnInfo1;
                  break;
                }
              }
              ci1 = columnInfo = columnInfo1;
              break;
            }
          }
          if (columnInfo != null && columnInfo.RequiresRelease)
            flag3 = true;
          if (flag1 && columnInfo != null)
          {
            this.MyController.GetOrderPrintingState(order, columnInfo, out bool _, out bool _);
          }
        }
        catch (Exception ex)
        {
          this._log.LogErr("An error occurred while determining whether or not to hold the alarm. {0}", new object[1]
          {
            (object) ex.ToString()
          });
        }
        try
        {
          // Defaults to clearing the alarm at once unless one of the holding branches below takes
          // it.
          bool flag4 = true;
          if (flag1 && flag2)
          {
            bool flag5 = false;
            bool flag6 = false;
            // For a tray-sensor location whose last reading is zero, polls every 30 ms for up to
            // the configured time, default 250 ms. A non-zero reading cancels the delay; a reading
            // still at zero sets flag5. The poll runs on the UI thread.
            if (this._usingTraySensors)
            {
              string str1 = this.MyController.AlarmPrinter(alarmObject);
              string outputLocation = OutputLocationHelper.Instance.GetOutputLocation(str1);
              flag6 = TraySensorHelper.Instance.IsLocationUsingTraySensor(outputLocation);
              if (flag6)
              {
                int lastSignalValue = this._sensors.GetLastSignalValue(outputLocation);
                this._log.LogInfo("Last signal value of printer {0} (tray {1}): {2}", new object[3]
                {
                  (object) str1,
                  (object) outputLocation,
                  (object) lastSignalValue
                });
                if (lastSignalValue == 0)
                {
                  int int32 = Cfg.GetInt("PRINENORManageOrders", "TimeToRecheckSensorsAfterPrintFinishInMs", 250);
                  int tickCount = Environment.TickCount;
                  for (flag5 = true; flag5 && Environment.TickCount - tickCount < int32; System.Threading.Thread.Sleep(30))
                  {
                    int lastSignalValue1 = this._sensors.GetLastSignalValue(outputLocation);
                    if (lastSignalValue1 != 0)
                    {
                      flag5 = false;
                      break;
                    }
                  }
                }
              }
            }
            // Reads as (known number, not a tray-sensor location, configured for delayed
            // auto-clear) OR tray still empty. Tray-sensor locations are only ever delayed through
            // flag5.
            if (alarmNumber != null && !flag6 && this.MyController.IsDelayedAutoClearAlarm(alarmNumber) || flag5)
            {
              flag4 = false;
              this.MyController.AddAlarm(alarmObject);
              // Delay in seconds: the controller's value, or 3 for the tray case, so 5 becomes a
              // 5000 ms interval and the tray case 3000 ms.
              int num = !flag5 ? this.MyController.AutoClearDelay(alarmNumber) : AUTO_RELEASE_DELAY_WHEN_TRAY_SENSOR_EMPTY_IN_S;
              System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm number {0}, delaying {1} then clearing it", (object) alarmNumber, (object) num));
              this._log.LogInfo("HandleGatingAlarm - Alarm number {0}, delaying {1} then clearing it", (object) alarmNumber, (object) num);
              // The WinForms timer ticks on the UI thread. The first tick stops it, clears the
              // alarm, removes it from the list and disposes it, so it acts once.
              Timer timer = new Timer();
              timer.Interval = num * 1000;
              timer.Tick += (EventHandler) ((a, e) =>
              {
                timer.Stop();
                this.MyController.ClearAlarm(alarmObject, 0);
                System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm number {0} cleared after delay", (object) alarmNumber));
                this._log.LogInfo("HandleGatingAlarm - Alarm number {0} cleared after delay", (object) alarmNumber);
                lock (this._timer)
                  this._timer.Remove(timer);
                timer.Dispose();
              });
              lock (this._timer)
                this._timer.Add(timer);
              timer.Start();
            }
            else if (flag3)
            {
              flag4 = false;
              this.MyController.AddAlarm(alarmObject);
              System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm added: Alarm number {0}, order ID {1}, task {2}", (object) this.MyController.AlarmNumber(alarmObject), (object) this.MyController.AlarmOrderID(alarmObject).ToString(), (object) this.MyController.AlarmTask(alarmObject)));
              this._log.LogInfo("HandleGatingAlarm - Alarm added: Alarm number {0}, order ID {1}, task {2}", (object) this.MyController.AlarmNumber(alarmObject), (object) this.MyController.AlarmOrderID(alarmObject).ToString(), (object) this.MyController.AlarmTask(alarmObject));
            }
          }
          if (flag4)
          {
            this.MyController.ClearAlarm(alarmObject, 0);
            System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}, order ID {1}, task {2}.", (object) this.MyController.AlarmNumber(alarmObject), (object) this.MyController.AlarmOrderID(alarmObject).ToString(), (object) this.MyController.AlarmTask(alarmObject)));
            this._log.LogInfo("HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}, order ID {1}, task {2}.", (object) this.MyController.AlarmNumber(alarmObject), (object) this.MyController.AlarmOrderID(alarmObject).ToString(), (object) this.MyController.AlarmTask(alarmObject));
            alarmObject = (IEpxAlarm) null;
          }
          // Notifications are sent whenever the matched column requires release, whether the alarm
          // was held or cleared, after a 500 ms pause on the UI thread.
          if (flag2 && flag1 && ci1 != null && ci1.RequiresRelease)
          {
            System.Threading.Thread.Sleep(500);
            this.MyController.ClerkAppNotifyAssembly(order, ci1, "ClerkAppNotify.Assemble");
            this.MyController.ClerkAppNotifyOrderComplete(order, ci1, "ClerkAppNotify.OrderComplete");
          }
        }
        catch (Exception ex)
        {
          this._log.LogErr("An error occurred while handling a print gate alarm. {0}", new object[1]
          {
            (object) ex.ToString()
          });
        }
        // Runs even after a logged exception, so the screen reflects whatever state the controller
        // reached.
        this.RefreshView();
      }
    }

    /// <summary>
    /// Runs only when ResumePausedAtStartup is true. The flag is set before the resume call, so a
    /// failing resume is not retried on later activations.
    /// </summary>
    private void checkForPausedOrders()
    {
      try
      {
        if (this._bCheckedForPausedOrders || !Cfg.GetBool("PRINENORManageOrders", "ResumePausedAtStartup", false))
          return;
        this._bCheckedForPausedOrders = true;
        OrderStatusHelper.Instance.CheckResumePausedOrders();
      }
      catch (Exception ex)
      {
        this._log.LogErr("checkForPausedOrders: {0}", new object[1]
        {
          (object) ex.ToString()
        });
      }
    }

    /// <summary>
    /// Disposes the designer container, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
          this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Release buttons sit in a row at y 971 every 100 px from x 688, with header
    /// labels above them at y 191 on the same x steps. Each SetChildIndex to 0 moves a control to
    /// the front, so later calls end up on top, with lblDelete frontmost.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease7 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.lblCol1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.btnRelease8 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease9 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease10 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.btnRelease11 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.lblCol8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol9 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol10 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblCol11 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.releaseBtnBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      ((System.ComponentModel.ISupportInitialize) this.BackgroundPanel).BeginInit();
      this.SuspendLayout();
      this.btnName.BackColor = System.Drawing.Color.Transparent;
      this.btnName.BorderColor = System.Drawing.Color.Red;
      this.btnName.BorderVisible = false;
      this.btnName.BorderWidth = 1;
      this.btnName.DatabaseKey = "FormManageOrders.btnColumnLrgAsc";
      this.btnName.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnName.FontCategory = TextCategory.Content;
      this.btnName.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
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
      this.btnName.TextFontCategory = TextCategory.Content;
      this.btnName.TextMargin = 0;
      this.btnName.TextOpacity = 255;
      this.btnName.TextTrimming = StringTrimming.Word;
      this.btnName.TextUseParentText = false;
      this.btnName.Trimming = StringTrimming.Word;
      this.btnName.UseVisualStyleBackColor = false;
      this.btnName.Click += new System.EventHandler(this.btnName_Click);
      this.btnOrderNumber.BackColor = System.Drawing.Color.Transparent;
      this.btnOrderNumber.BorderColor = System.Drawing.Color.Red;
      this.btnOrderNumber.BorderVisible = false;
      this.btnOrderNumber.BorderWidth = 1;
      this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumnMedAsc";
      this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnOrderNumber.FontCategory = TextCategory.Content;
      this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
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
      this.btnOrderNumber.TextFontCategory = TextCategory.Content;
      this.btnOrderNumber.TextMargin = 0;
      this.btnOrderNumber.TextOpacity = 255;
      this.btnOrderNumber.TextTrimming = StringTrimming.Word;
      this.btnOrderNumber.TextUseParentText = false;
      this.btnOrderNumber.Trimming = StringTrimming.Word;
      this.btnOrderNumber.UseVisualStyleBackColor = false;
      this.btnOrderNumber.Click += new System.EventHandler(this.btnOrderNumber_Click);
      this.btnRelease3.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease3.BorderColor = System.Drawing.Color.Red;
      this.btnRelease3.BorderVisible = false;
      this.btnRelease3.BorderWidth = 1;
      this.btnRelease3.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease3.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease3.FontCategory = TextCategory.Default;
      this.btnRelease3.Hilighted = false;
      this.btnRelease3.IdentifierForControl = null;
      this.btnRelease3.Location = new System.Drawing.Point(888, 971);
      this.btnRelease3.Name = "btnRelease3";
      this.btnRelease3.SecureLogging = false;
      this.btnRelease3.Size = new System.Drawing.Size(92, 52);
      this.btnRelease3.StaticContentControl = true;
      this.btnRelease3.TabIndex = 214;
      this.btnRelease3.Text = null;
      this.btnRelease3.TextAlignLocked = false;
      this.btnRelease3.TextColorKey = "Text.Value";
      this.btnRelease3.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease3.TextFontCategory = TextCategory.Default;
      this.btnRelease3.TextMargin = 2;
      this.btnRelease3.TextOpacity = 255;
      this.btnRelease3.TextTrimming = StringTrimming.Word;
      this.btnRelease3.TextUseParentText = false;
      this.btnRelease3.Trimming = StringTrimming.Word;
      this.btnRelease3.UseVisualStyleBackColor = false;
      this.btnRelease3.Click += new System.EventHandler(this.btnRelease3_Click);
      this.btnRelease4.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease4.BorderColor = System.Drawing.Color.Red;
      this.btnRelease4.BorderVisible = false;
      this.btnRelease4.BorderWidth = 1;
      this.btnRelease4.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease4.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease4.FontCategory = TextCategory.Default;
      this.btnRelease4.Hilighted = false;
      this.btnRelease4.IdentifierForControl = null;
      this.btnRelease4.Location = new System.Drawing.Point(988, 971);
      this.btnRelease4.Name = "btnRelease4";
      this.btnRelease4.SecureLogging = false;
      this.btnRelease4.Size = new System.Drawing.Size(92, 52);
      this.btnRelease4.StaticContentControl = true;
      this.btnRelease4.TabIndex = 215;
      this.btnRelease4.Text = null;
      this.btnRelease4.TextAlignLocked = false;
      this.btnRelease4.TextColorKey = "Text.Value";
      this.btnRelease4.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease4.TextFontCategory = TextCategory.Default;
      this.btnRelease4.TextMargin = 2;
      this.btnRelease4.TextOpacity = 255;
      this.btnRelease4.TextTrimming = StringTrimming.Word;
      this.btnRelease4.TextUseParentText = false;
      this.btnRelease4.Trimming = StringTrimming.Word;
      this.btnRelease4.UseVisualStyleBackColor = false;
      this.btnRelease4.Click += new System.EventHandler(this.btnRelease4_Click);
      this.btnRelease5.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease5.BorderColor = System.Drawing.Color.Red;
      this.btnRelease5.BorderVisible = false;
      this.btnRelease5.BorderWidth = 1;
      this.btnRelease5.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease5.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease5.FontCategory = TextCategory.Default;
      this.btnRelease5.Hilighted = false;
      this.btnRelease5.IdentifierForControl = null;
      this.btnRelease5.Location = new System.Drawing.Point(1088, 971);
      this.btnRelease5.Name = "btnRelease5";
      this.btnRelease5.SecureLogging = false;
      this.btnRelease5.Size = new System.Drawing.Size(92, 52);
      this.btnRelease5.StaticContentControl = true;
      this.btnRelease5.TabIndex = 216;
      this.btnRelease5.Text = null;
      this.btnRelease5.TextAlignLocked = false;
      this.btnRelease5.TextColorKey = "Text.Value";
      this.btnRelease5.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease5.TextFontCategory = TextCategory.Default;
      this.btnRelease5.TextMargin = 2;
      this.btnRelease5.TextOpacity = 255;
      this.btnRelease5.TextTrimming = StringTrimming.Word;
      this.btnRelease5.TextUseParentText = false;
      this.btnRelease5.Trimming = StringTrimming.Word;
      this.btnRelease5.UseVisualStyleBackColor = false;
      this.btnRelease5.Click += new System.EventHandler(this.btnRelease5_Click);
      this.btnRelease6.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease6.BorderColor = System.Drawing.Color.Red;
      this.btnRelease6.BorderVisible = false;
      this.btnRelease6.BorderWidth = 1;
      this.btnRelease6.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease6.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease6.FontCategory = TextCategory.Default;
      this.btnRelease6.Hilighted = false;
      this.btnRelease6.IdentifierForControl = null;
      this.btnRelease6.Location = new System.Drawing.Point(1188, 971);
      this.btnRelease6.Name = "btnRelease6";
      this.btnRelease6.SecureLogging = false;
      this.btnRelease6.Size = new System.Drawing.Size(92, 52);
      this.btnRelease6.StaticContentControl = true;
      this.btnRelease6.TabIndex = 217;
      this.btnRelease6.Text = null;
      this.btnRelease6.TextAlignLocked = false;
      this.btnRelease6.TextColorKey = "Text.Value";
      this.btnRelease6.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease6.TextFontCategory = TextCategory.Default;
      this.btnRelease6.TextMargin = 2;
      this.btnRelease6.TextOpacity = 255;
      this.btnRelease6.TextTrimming = StringTrimming.Word;
      this.btnRelease6.TextUseParentText = false;
      this.btnRelease6.Trimming = StringTrimming.Word;
      this.btnRelease6.UseVisualStyleBackColor = false;
      this.btnRelease6.Click += new System.EventHandler(this.btnRelease6_Click);
      this.btnRelease1.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease1.BorderColor = System.Drawing.Color.Red;
      this.btnRelease1.BorderVisible = false;
      this.btnRelease1.BorderWidth = 1;
      this.btnRelease1.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease1.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease1.FontCategory = TextCategory.Default;
      this.btnRelease1.Hilighted = false;
      this.btnRelease1.IdentifierForControl = null;
      this.btnRelease1.Location = new System.Drawing.Point(688, 971);
      this.btnRelease1.Name = "btnRelease1";
      this.btnRelease1.SecureLogging = false;
      this.btnRelease1.Size = new System.Drawing.Size(92, 52);
      this.btnRelease1.StaticContentControl = true;
      this.btnRelease1.TabIndex = 219;
      this.btnRelease1.Text = null;
      this.btnRelease1.TextAlignLocked = false;
      this.btnRelease1.TextColorKey = "Text.Value";
      this.btnRelease1.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease1.TextFontCategory = TextCategory.Default;
      this.btnRelease1.TextMargin = 2;
      this.btnRelease1.TextOpacity = 255;
      this.btnRelease1.TextTrimming = StringTrimming.Word;
      this.btnRelease1.TextUseParentText = false;
      this.btnRelease1.Trimming = StringTrimming.Word;
      this.btnRelease1.UseVisualStyleBackColor = false;
      this.btnRelease1.Click += new System.EventHandler(this.btnRelease1_Click);
      this.btnRelease2.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease2.BorderColor = System.Drawing.Color.Red;
      this.btnRelease2.BorderVisible = false;
      this.btnRelease2.BorderWidth = 1;
      this.btnRelease2.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease2.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease2.FontCategory = TextCategory.Default;
      this.btnRelease2.Hilighted = false;
      this.btnRelease2.IdentifierForControl = null;
      this.btnRelease2.Location = new System.Drawing.Point(788, 971);
      this.btnRelease2.Name = "btnRelease2";
      this.btnRelease2.SecureLogging = false;
      this.btnRelease2.Size = new System.Drawing.Size(92, 52);
      this.btnRelease2.StaticContentControl = true;
      this.btnRelease2.TabIndex = 220;
      this.btnRelease2.Text = null;
      this.btnRelease2.TextAlignLocked = false;
      this.btnRelease2.TextColorKey = "Text.Value";
      this.btnRelease2.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease2.TextFontCategory = TextCategory.Default;
      this.btnRelease2.TextMargin = 2;
      this.btnRelease2.TextOpacity = 255;
      this.btnRelease2.TextTrimming = StringTrimming.Word;
      this.btnRelease2.TextUseParentText = false;
      this.btnRelease2.Trimming = StringTrimming.Word;
      this.btnRelease2.UseVisualStyleBackColor = false;
      this.btnRelease2.Click += new System.EventHandler(this.btnRelease2_Click);
      this.btnRelease7.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease7.BorderColor = System.Drawing.Color.Red;
      this.btnRelease7.BorderVisible = false;
      this.btnRelease7.BorderWidth = 1;
      this.btnRelease7.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease7.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease7.FontCategory = TextCategory.Default;
      this.btnRelease7.Hilighted = false;
      this.btnRelease7.IdentifierForControl = null;
      this.btnRelease7.Location = new System.Drawing.Point(1288, 971);
      this.btnRelease7.Name = "btnRelease7";
      this.btnRelease7.SecureLogging = false;
      this.btnRelease7.Size = new System.Drawing.Size(92, 52);
      this.btnRelease7.StaticContentControl = true;
      this.btnRelease7.TabIndex = 224;
      this.btnRelease7.Text = null;
      this.btnRelease7.TextAlignLocked = false;
      this.btnRelease7.TextColorKey = "Text.Value";
      this.btnRelease7.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease7.TextFontCategory = TextCategory.Default;
      this.btnRelease7.TextMargin = 2;
      this.btnRelease7.TextOpacity = 255;
      this.btnRelease7.TextTrimming = StringTrimming.Word;
      this.btnRelease7.TextUseParentText = false;
      this.btnRelease7.Trimming = StringTrimming.Word;
      this.btnRelease7.UseVisualStyleBackColor = false;
      this.btnRelease7.Click += new System.EventHandler(this.btnRelease7_Click);
      this.lblCol1.BackColor = System.Drawing.Color.Transparent;
      this.lblCol1.DatabaseKey = "";
      this.lblCol1.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol1.FontCategory = TextCategory.Default;
      this.lblCol1.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol1.IdentifierForControl = null;
      this.lblCol1.Location = new System.Drawing.Point(688, 191);
      this.lblCol1.Name = "lblCol1";
      this.lblCol1.Size = new System.Drawing.Size(100, 65);
      this.lblCol1.StaticContentControl = true;
      this.lblCol1.TabIndex = 229;
      this.lblCol1.Text = "label with three lines of text";
      this.lblCol1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol1.TextAlignLocked = false;
      this.lblCol1.TextColorKey = "Text.White";
      this.lblCol1.TextDatabaseKey = "";
      this.lblCol1.TextFontCategory = TextCategory.Default;
      this.lblCol1.TextMargin = 0;
      this.lblCol1.TextOpacity = 255;
      this.lblCol1.TextTrimming = StringTrimming.Word;
      this.lblCol1.TextUseParentText = true;
      this.lblCol1.Trimming = StringTrimming.Word;
      this.lblCol2.BackColor = System.Drawing.Color.Transparent;
      this.lblCol2.DatabaseKey = "";
      this.lblCol2.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol2.FontCategory = TextCategory.Default;
      this.lblCol2.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol2.IdentifierForControl = null;
      this.lblCol2.Location = new System.Drawing.Point(788, 191);
      this.lblCol2.Name = "lblCol2";
      this.lblCol2.Size = new System.Drawing.Size(100, 65);
      this.lblCol2.StaticContentControl = true;
      this.lblCol2.TabIndex = 230;
      this.lblCol2.Text = "label";
      this.lblCol2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol2.TextAlignLocked = false;
      this.lblCol2.TextColorKey = "Text.White";
      this.lblCol2.TextDatabaseKey = "";
      this.lblCol2.TextFontCategory = TextCategory.Default;
      this.lblCol2.TextMargin = 0;
      this.lblCol2.TextOpacity = 255;
      this.lblCol2.TextTrimming = StringTrimming.Word;
      this.lblCol2.TextUseParentText = true;
      this.lblCol2.Trimming = StringTrimming.Word;
      this.lblCol3.BackColor = System.Drawing.Color.Transparent;
      this.lblCol3.DatabaseKey = "";
      this.lblCol3.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol3.FontCategory = TextCategory.Default;
      this.lblCol3.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol3.IdentifierForControl = null;
      this.lblCol3.Location = new System.Drawing.Point(888, 191);
      this.lblCol3.Name = "lblCol3";
      this.lblCol3.Size = new System.Drawing.Size(100, 65);
      this.lblCol3.StaticContentControl = true;
      this.lblCol3.TabIndex = 231;
      this.lblCol3.Text = "label";
      this.lblCol3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol3.TextAlignLocked = false;
      this.lblCol3.TextColorKey = "Text.White";
      this.lblCol3.TextDatabaseKey = "";
      this.lblCol3.TextFontCategory = TextCategory.Default;
      this.lblCol3.TextMargin = 0;
      this.lblCol3.TextOpacity = 255;
      this.lblCol3.TextTrimming = StringTrimming.Word;
      this.lblCol3.TextUseParentText = true;
      this.lblCol3.Trimming = StringTrimming.Word;
      this.lblCol4.BackColor = System.Drawing.Color.Transparent;
      this.lblCol4.DatabaseKey = "";
      this.lblCol4.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol4.FontCategory = TextCategory.Default;
      this.lblCol4.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol4.IdentifierForControl = null;
      this.lblCol4.Location = new System.Drawing.Point(988, 191);
      this.lblCol4.Name = "lblCol4";
      this.lblCol4.Size = new System.Drawing.Size(100, 65);
      this.lblCol4.StaticContentControl = true;
      this.lblCol4.TabIndex = 232;
      this.lblCol4.Text = "label";
      this.lblCol4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol4.TextAlignLocked = false;
      this.lblCol4.TextColorKey = "Text.White";
      this.lblCol4.TextDatabaseKey = "";
      this.lblCol4.TextFontCategory = TextCategory.Default;
      this.lblCol4.TextMargin = 0;
      this.lblCol4.TextOpacity = 255;
      this.lblCol4.TextTrimming = StringTrimming.Word;
      this.lblCol4.TextUseParentText = true;
      this.lblCol4.Trimming = StringTrimming.Word;
      this.lblCol5.BackColor = System.Drawing.Color.Transparent;
      this.lblCol5.DatabaseKey = "";
      this.lblCol5.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol5.FontCategory = TextCategory.Default;
      this.lblCol5.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol5.IdentifierForControl = null;
      this.lblCol5.Location = new System.Drawing.Point(1088, 191);
      this.lblCol5.Name = "lblCol5";
      this.lblCol5.Size = new System.Drawing.Size(100, 65);
      this.lblCol5.StaticContentControl = true;
      this.lblCol5.TabIndex = 233;
      this.lblCol5.Text = "label";
      this.lblCol5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol5.TextAlignLocked = false;
      this.lblCol5.TextColorKey = "Text.White";
      this.lblCol5.TextDatabaseKey = "";
      this.lblCol5.TextFontCategory = TextCategory.Default;
      this.lblCol5.TextMargin = 0;
      this.lblCol5.TextOpacity = 255;
      this.lblCol5.TextTrimming = StringTrimming.Word;
      this.lblCol5.TextUseParentText = true;
      this.lblCol5.Trimming = StringTrimming.Word;
      this.lblCol6.BackColor = System.Drawing.Color.Transparent;
      this.lblCol6.DatabaseKey = "";
      this.lblCol6.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol6.FontCategory = TextCategory.Default;
      this.lblCol6.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol6.IdentifierForControl = null;
      this.lblCol6.Location = new System.Drawing.Point(1188, 191);
      this.lblCol6.Name = "lblCol6";
      this.lblCol6.Size = new System.Drawing.Size(100, 65);
      this.lblCol6.StaticContentControl = true;
      this.lblCol6.TabIndex = 234;
      this.lblCol6.Text = "label";
      this.lblCol6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol6.TextAlignLocked = false;
      this.lblCol6.TextColorKey = "Text.White";
      this.lblCol6.TextDatabaseKey = "";
      this.lblCol6.TextFontCategory = TextCategory.Default;
      this.lblCol6.TextMargin = 0;
      this.lblCol6.TextOpacity = 255;
      this.lblCol6.TextTrimming = StringTrimming.Word;
      this.lblCol6.TextUseParentText = true;
      this.lblCol6.Trimming = StringTrimming.Word;
      this.lblCol7.BackColor = System.Drawing.Color.Transparent;
      this.lblCol7.DatabaseKey = "";
      this.lblCol7.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol7.FontCategory = TextCategory.Default;
      this.lblCol7.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol7.IdentifierForControl = null;
      this.lblCol7.Location = new System.Drawing.Point(1288, 191);
      this.lblCol7.Name = "lblCol7";
      this.lblCol7.Size = new System.Drawing.Size(100, 65);
      this.lblCol7.StaticContentControl = true;
      this.lblCol7.TabIndex = 235;
      this.lblCol7.Text = "label";
      this.lblCol7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol7.TextAlignLocked = false;
      this.lblCol7.TextColorKey = "Text.White";
      this.lblCol7.TextDatabaseKey = "";
      this.lblCol7.TextFontCategory = TextCategory.Default;
      this.lblCol7.TextMargin = 0;
      this.lblCol7.TextOpacity = 255;
      this.lblCol7.TextTrimming = StringTrimming.Word;
      this.lblCol7.TextUseParentText = true;
      this.lblCol7.Trimming = StringTrimming.Word;
      this.btnRelease8.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease8.BorderColor = System.Drawing.Color.Red;
      this.btnRelease8.BorderVisible = false;
      this.btnRelease8.BorderWidth = 1;
      this.btnRelease8.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease8.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease8.FontCategory = TextCategory.Default;
      this.btnRelease8.Hilighted = false;
      this.btnRelease8.IdentifierForControl = null;
      this.btnRelease8.Location = new System.Drawing.Point(1388, 971);
      this.btnRelease8.Name = "btnRelease8";
      this.btnRelease8.SecureLogging = false;
      this.btnRelease8.Size = new System.Drawing.Size(92, 52);
      this.btnRelease8.StaticContentControl = true;
      this.btnRelease8.TabIndex = 251;
      this.btnRelease8.Text = null;
      this.btnRelease8.TextAlignLocked = false;
      this.btnRelease8.TextColorKey = "Text.Value";
      this.btnRelease8.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease8.TextFontCategory = TextCategory.Default;
      this.btnRelease8.TextMargin = 2;
      this.btnRelease8.TextOpacity = 255;
      this.btnRelease8.TextTrimming = StringTrimming.Word;
      this.btnRelease8.TextUseParentText = false;
      this.btnRelease8.Trimming = StringTrimming.Word;
      this.btnRelease8.UseVisualStyleBackColor = false;
      this.btnRelease8.Click += new System.EventHandler(this.btnRelease8_Click);
      this.btnRelease9.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease9.BorderColor = System.Drawing.Color.Red;
      this.btnRelease9.BorderVisible = false;
      this.btnRelease9.BorderWidth = 1;
      this.btnRelease9.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease9.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease9.FontCategory = TextCategory.Default;
      this.btnRelease9.Hilighted = false;
      this.btnRelease9.IdentifierForControl = null;
      this.btnRelease9.Location = new System.Drawing.Point(1488, 971);
      this.btnRelease9.Name = "btnRelease9";
      this.btnRelease9.SecureLogging = false;
      this.btnRelease9.Size = new System.Drawing.Size(92, 52);
      this.btnRelease9.StaticContentControl = true;
      this.btnRelease9.TabIndex = 252;
      this.btnRelease9.Text = null;
      this.btnRelease9.TextAlignLocked = false;
      this.btnRelease9.TextColorKey = "Text.Value";
      this.btnRelease9.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease9.TextFontCategory = TextCategory.Default;
      this.btnRelease9.TextMargin = 2;
      this.btnRelease9.TextOpacity = 255;
      this.btnRelease9.TextTrimming = StringTrimming.Word;
      this.btnRelease9.TextUseParentText = false;
      this.btnRelease9.Trimming = StringTrimming.Word;
      this.btnRelease9.UseVisualStyleBackColor = false;
      this.btnRelease9.Click += new System.EventHandler(this.btnRelease9_Click);
      this.btnRelease10.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease10.BorderColor = System.Drawing.Color.Red;
      this.btnRelease10.BorderVisible = false;
      this.btnRelease10.BorderWidth = 1;
      this.btnRelease10.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease10.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease10.FontCategory = TextCategory.Default;
      this.btnRelease10.Hilighted = false;
      this.btnRelease10.IdentifierForControl = null;
      this.btnRelease10.Location = new System.Drawing.Point(1588, 971);
      this.btnRelease10.Name = "btnRelease10";
      this.btnRelease10.SecureLogging = false;
      this.btnRelease10.Size = new System.Drawing.Size(92, 52);
      this.btnRelease10.StaticContentControl = true;
      this.btnRelease10.TabIndex = 253;
      this.btnRelease10.Text = null;
      this.btnRelease10.TextAlignLocked = false;
      this.btnRelease10.TextColorKey = "Text.Value";
      this.btnRelease10.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease10.TextFontCategory = TextCategory.Default;
      this.btnRelease10.TextMargin = 2;
      this.btnRelease10.TextOpacity = 255;
      this.btnRelease10.TextTrimming = StringTrimming.Word;
      this.btnRelease10.TextUseParentText = false;
      this.btnRelease10.Trimming = StringTrimming.Word;
      this.btnRelease10.UseVisualStyleBackColor = false;
      this.btnRelease10.Click += new System.EventHandler(this.btnRelease10_Click);
      this.btnRelease11.BackColor = System.Drawing.Color.Transparent;
      this.btnRelease11.BorderColor = System.Drawing.Color.Red;
      this.btnRelease11.BorderVisible = false;
      this.btnRelease11.BorderWidth = 1;
      this.btnRelease11.DatabaseKey = "FormManageOrders.btnRelease";
      this.btnRelease11.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnRelease11.FontCategory = TextCategory.Default;
      this.btnRelease11.Hilighted = false;
      this.btnRelease11.IdentifierForControl = null;
      this.btnRelease11.Location = new System.Drawing.Point(1688, 971);
      this.btnRelease11.Name = "btnRelease11";
      this.btnRelease11.SecureLogging = false;
      this.btnRelease11.Size = new System.Drawing.Size(92, 52);
      this.btnRelease11.StaticContentControl = true;
      this.btnRelease11.TabIndex = 254;
      this.btnRelease11.Text = null;
      this.btnRelease11.TextAlignLocked = false;
      this.btnRelease11.TextColorKey = "Text.Value";
      this.btnRelease11.TextDatabaseKey = "FormManageOrders.lblRelease";
      this.btnRelease11.TextFontCategory = TextCategory.Default;
      this.btnRelease11.TextMargin = 2;
      this.btnRelease11.TextOpacity = 255;
      this.btnRelease11.TextTrimming = StringTrimming.Word;
      this.btnRelease11.TextUseParentText = false;
      this.btnRelease11.Trimming = StringTrimming.Word;
      this.btnRelease11.UseVisualStyleBackColor = false;
      this.btnRelease11.Click += new System.EventHandler(this.btnRelease11_Click);
      this.lblCol8.BackColor = System.Drawing.Color.Transparent;
      this.lblCol8.DatabaseKey = "";
      this.lblCol8.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol8.FontCategory = TextCategory.Default;
      this.lblCol8.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol8.IdentifierForControl = null;
      this.lblCol8.Location = new System.Drawing.Point(1388, 191);
      this.lblCol8.Name = "lblCol8";
      this.lblCol8.Size = new System.Drawing.Size(100, 65);
      this.lblCol8.StaticContentControl = true;
      this.lblCol8.TabIndex = 255;
      this.lblCol8.Text = "label";
      this.lblCol8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol8.TextAlignLocked = false;
      this.lblCol8.TextColorKey = "Text.White";
      this.lblCol8.TextDatabaseKey = "";
      this.lblCol8.TextFontCategory = TextCategory.Default;
      this.lblCol8.TextMargin = 0;
      this.lblCol8.TextOpacity = 255;
      this.lblCol8.TextTrimming = StringTrimming.Word;
      this.lblCol8.TextUseParentText = true;
      this.lblCol8.Trimming = StringTrimming.Word;
      this.lblCol9.BackColor = System.Drawing.Color.Transparent;
      this.lblCol9.DatabaseKey = "";
      this.lblCol9.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol9.FontCategory = TextCategory.Default;
      this.lblCol9.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol9.IdentifierForControl = null;
      this.lblCol9.Location = new System.Drawing.Point(1488, 191);
      this.lblCol9.Name = "lblCol9";
      this.lblCol9.Size = new System.Drawing.Size(100, 65);
      this.lblCol9.StaticContentControl = true;
      this.lblCol9.TabIndex = 256;
      this.lblCol9.Text = "label";
      this.lblCol9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol9.TextAlignLocked = false;
      this.lblCol9.TextColorKey = "Text.White";
      this.lblCol9.TextDatabaseKey = "";
      this.lblCol9.TextFontCategory = TextCategory.Default;
      this.lblCol9.TextMargin = 0;
      this.lblCol9.TextOpacity = 255;
      this.lblCol9.TextTrimming = StringTrimming.Word;
      this.lblCol9.TextUseParentText = true;
      this.lblCol9.Trimming = StringTrimming.Word;
      this.lblCol10.BackColor = System.Drawing.Color.Transparent;
      this.lblCol10.DatabaseKey = "";
      this.lblCol10.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol10.FontCategory = TextCategory.Default;
      this.lblCol10.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol10.IdentifierForControl = null;
      this.lblCol10.Location = new System.Drawing.Point(1588, 191);
      this.lblCol10.Name = "lblCol10";
      this.lblCol10.Size = new System.Drawing.Size(100, 65);
      this.lblCol10.StaticContentControl = true;
      this.lblCol10.TabIndex = 257;
      this.lblCol10.Text = "label";
      this.lblCol10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol10.TextAlignLocked = false;
      this.lblCol10.TextColorKey = "Text.White";
      this.lblCol10.TextDatabaseKey = "";
      this.lblCol10.TextFontCategory = TextCategory.Default;
      this.lblCol10.TextMargin = 0;
      this.lblCol10.TextOpacity = 255;
      this.lblCol10.TextTrimming = StringTrimming.Word;
      this.lblCol10.TextUseParentText = true;
      this.lblCol10.Trimming = StringTrimming.Word;
      this.lblCol11.BackColor = System.Drawing.Color.Transparent;
      this.lblCol11.DatabaseKey = "";
      this.lblCol11.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.lblCol11.FontCategory = TextCategory.Default;
      this.lblCol11.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
      this.lblCol11.IdentifierForControl = null;
      this.lblCol11.Location = new System.Drawing.Point(1688, 191);
      this.lblCol11.Name = "lblCol11";
      this.lblCol11.Size = new System.Drawing.Size(100, 65);
      this.lblCol11.StaticContentControl = true;
      this.lblCol11.TabIndex = 258;
      this.lblCol11.Text = "label";
      this.lblCol11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCol11.TextAlignLocked = false;
      this.lblCol11.TextColorKey = "Text.White";
      this.lblCol11.TextDatabaseKey = "";
      this.lblCol11.TextFontCategory = TextCategory.Default;
      this.lblCol11.TextMargin = 0;
      this.lblCol11.TextOpacity = 255;
      this.lblCol11.TextTrimming = StringTrimming.Word;
      this.lblCol11.TextUseParentText = true;
      this.lblCol11.Trimming = StringTrimming.Word;
      this.releaseBtnBackground.DatabaseKey = "FormManageOrders.releaseBtnBackground";
      this.releaseBtnBackground.IdentifierForControl = null;
      this.releaseBtnBackground.ImageFilePath = null;
      this.releaseBtnBackground.Location = new System.Drawing.Point(684, 967);
      this.releaseBtnBackground.Name = "releaseBtnBackground";
      this.releaseBtnBackground.Size = new System.Drawing.Size(1100, 60);
      this.releaseBtnBackground.StaticContentControl = false;
      this.releaseBtnBackground.TabIndex = 348;
      this.btnDate.BackColor = System.Drawing.Color.Transparent;
      this.btnDate.BorderColor = System.Drawing.Color.Red;
      this.btnDate.BorderVisible = false;
      this.btnDate.BorderWidth = 1;
      this.btnDate.DatabaseKey = "FormManageOrders.btnColumnMedAsc";
      this.btnDate.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.btnDate.FontCategory = TextCategory.Content;
      this.btnDate.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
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
      this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
      this.btnDate.TextFontCategory = TextCategory.Content;
      this.btnDate.TextMargin = 0;
      this.btnDate.TextOpacity = 255;
      this.btnDate.TextTrimming = StringTrimming.Word;
      this.btnDate.TextUseParentText = false;
      this.btnDate.Trimming = StringTrimming.Word;
      this.btnDate.UseVisualStyleBackColor = false;
      this.btnDate.Click += new System.EventHandler(this.btnDate_Click);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(190, 190, 190);
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add((Control) this.btnDate);
      this.Controls.Add((Control) this.btnRelease11);
      this.Controls.Add((Control) this.btnRelease10);
      this.Controls.Add((Control) this.btnRelease9);
      this.Controls.Add((Control) this.btnRelease8);
      this.Controls.Add((Control) this.btnRelease7);
      this.Controls.Add((Control) this.btnRelease2);
      this.Controls.Add((Control) this.btnRelease1);
      this.Controls.Add((Control) this.btnRelease6);
      this.Controls.Add((Control) this.btnRelease5);
      this.Controls.Add((Control) this.btnRelease4);
      this.Controls.Add((Control) this.btnRelease3);
      this.Controls.Add((Control) this.releaseBtnBackground);
      this.Controls.Add((Control) this.lblCol11);
      this.Controls.Add((Control) this.lblCol10);
      this.Controls.Add((Control) this.lblCol9);
      this.Controls.Add((Control) this.lblCol8);
      this.Controls.Add((Control) this.lblCol7);
      this.Controls.Add((Control) this.lblCol6);
      this.Controls.Add((Control) this.lblCol5);
      this.Controls.Add((Control) this.lblCol4);
      this.Controls.Add((Control) this.lblCol3);
      this.Controls.Add((Control) this.lblCol2);
      this.Controls.Add((Control) this.lblCol1);
      this.Controls.Add((Control) this.btnOrderNumber);
      this.Controls.Add((Control) this.btnName);
      this.Name = nameof (PRINENORFormManageActiveOrders);
      this.Text = nameof (PRINENORFormManageActiveOrders);
      this.Controls.SetChildIndex((Control) this.BackgroundPanel, 0);
      this.Controls.SetChildIndex((Control) this.logoVelneto, 0);
      this.Controls.SetChildIndex((Control) this.imgChartRule, 0);
      this.Controls.SetChildIndex((Control) this.btnManageOrders, 0);
      this.Controls.SetChildIndex((Control) this.btnSystemStatus, 0);
      this.Controls.SetChildIndex((Control) this.lblSetup, 0);
      this.Controls.SetChildIndex((Control) this.lblTools, 0);
      this.Controls.SetChildIndex((Control) this.lblLanguage, 0);
      this.Controls.SetChildIndex((Control) this.btnSetup, 0);
      this.Controls.SetChildIndex((Control) this.btnTools, 0);
      this.Controls.SetChildIndex((Control) this.btnLanguage, 0);
      this.Controls.SetChildIndex((Control) this.lblGoToCOD, 0);
      this.Controls.SetChildIndex((Control) this.btnGoToCOD, 0);
      this.Controls.SetChildIndex((Control) this.imgColumnHeaders, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl1, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl2, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl3, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl4, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl5, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl6, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl7, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl8, 0);
      this.Controls.SetChildIndex((Control) this.orderListItemCtrl9, 0);
      this.Controls.SetChildIndex((Control) this.imgScrollbar, 0);
      this.Controls.SetChildIndex((Control) this.btnActive, 0);
      this.Controls.SetChildIndex((Control) this.btnCompleted, 0);
      this.Controls.SetChildIndex((Control) this.scrollTracker, 0);
      this.Controls.SetChildIndex((Control) this.btnScrollUp, 0);
      this.Controls.SetChildIndex((Control) this.btnScrollDown, 0);
      this.Controls.SetChildIndex((Control) this.btnNetwork, 0);
      this.Controls.SetChildIndex((Control) this.btnName, 0);
      this.Controls.SetChildIndex((Control) this.btnOrderNumber, 0);
      this.Controls.SetChildIndex((Control) this.lblCol1, 0);
      this.Controls.SetChildIndex((Control) this.lblCol2, 0);
      this.Controls.SetChildIndex((Control) this.lblCol3, 0);
      this.Controls.SetChildIndex((Control) this.lblCol4, 0);
      this.Controls.SetChildIndex((Control) this.lblCol5, 0);
      this.Controls.SetChildIndex((Control) this.lblCol6, 0);
      this.Controls.SetChildIndex((Control) this.lblCol7, 0);
      this.Controls.SetChildIndex((Control) this.lblCol8, 0);
      this.Controls.SetChildIndex((Control) this.lblCol9, 0);
      this.Controls.SetChildIndex((Control) this.lblCol10, 0);
      this.Controls.SetChildIndex((Control) this.lblCol11, 0);
      this.Controls.SetChildIndex((Control) this.releaseBtnBackground, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease3, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease4, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease5, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease6, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease1, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease2, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease7, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease8, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease9, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease10, 0);
      this.Controls.SetChildIndex((Control) this.btnRelease11, 0);
      this.Controls.SetChildIndex((Control) this.btnDate, 0);
      this.Controls.SetChildIndex((Control) this.btnDelete, 0);
      this.Controls.SetChildIndex((Control) this.lblDelete, 0);
      ((System.ComponentModel.ISupportInitialize) this.BackgroundPanel).EndInit();
      this.ResumeLayout(false);
    }
  }
}
