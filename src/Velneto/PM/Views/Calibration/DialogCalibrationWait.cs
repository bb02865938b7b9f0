/*
 * Shows a borderless modal dialog and, once it is on screen, asks a print gate worker to go idle,
 * then waits for the workflow manager to report completion. A one-shot timer starts the sequence.
 * The sequence fetches the order status collection from OmOrderMonitor, subscribes to its generic
 * status events and posts a "MakeIdle" work message to a queue read from configuration. The dialog
 * closes with Yes and Result true when a workflow-manager async-complete event arrives, or with No
 * and Result false when a step fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using EPXORDERSTATUSLib;
using Velneto.PM.OrderManagementSupport;

using EPXCONFIGLib;
using EPXWORKMSGLib;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.DeviceManager;


namespace Velneto.PM.Views.Calibration
{
    /// <summary>
    /// Summary description for DialogCalibrationWait.
    /// </summary>
	public partial class DialogCalibrationWait : WindowsFormView
    {
        private BorderPanel panelMain;
        private TransparentLabel _text;
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = null;


        public DialogCalibrationWait()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            _logger = new LoggingHelper("DialogCalibrationWait");
        }

        ///<summary>
        /// Show confirmation/wait dialog telling the consumer to remove remaining prints
        ///</summary>
        /// <returns></returns>
        public DialogResult ShowDialog()
        {
            // The work is started by a short timer (100 ms) once the dialog is shown.
            // The delay time is so short, that consumers won't percept it.

            _kickme = new System.Windows.Forms.Timer();
            // 100 ms is long enough for the modal message loop to be running before the first
            // tick.
            _kickme.Interval = 100;
            _kickme.Tick += new EventHandler(_kickme_Tick);
            _kickme.Enabled = true;

            // Blocks until success() or fail() sets DialogResult, which closes the modal form.
            return base.ShowDialog();
        }

        /// <summary>
        /// Kept as a field so Dispose can stop it, unhook it and release it.
        /// </summary>
        System.Windows.Forms.Timer _kickme;
        private void _kickme_Tick(object sender, EventArgs e)
        {
            // Disabled before the work so it runs once; left enabled, it would subscribe again and
            // resend the message every 100 ms.
            _kickme.Enabled = false;
            dostuff();
        }

        private void dostuff()
        {
            // The order matters. orderStatus must be set before startListen casts it. Listening
            // must start before the message is sent, so a quick completion event is not missed.
            if (setOrderStatus() == false)
            {
                fail();
                return;
            }

            if (startListen() == false)
            {
                fail();
                return;
            }
            if (sendMessageMakeIdle() == false)
            {
                // No completion event is awaited after a failed send, so the handler is detached
                // before the dialog closes.
                stopListen();
                fail();
            }
        }


        #region Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if( components != null )
                    components.Dispose();

                if (_kickme != null)
                {
                    _kickme.Enabled = false;
                    // Removing a new delegate instance works because delegates compare equal by
                    // target and method.
                    _kickme.Tick -= new EventHandler(_kickme_Tick);
                    _kickme.Dispose();
                    _kickme = null;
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
            this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this._text = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.DatabaseKey = "Dialog.Background.Info";
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(666, 417);
            this.panelMain.TabIndex = 9;
            // 
            // _text
            // 
            this._text.BackColor = System.Drawing.Color.Black;
            this._text.DatabaseKey = "PrinterSetup.MessageWaitForIdle";
            this._text.Font = new System.Drawing.Font("Arial", 10F);
            this._text.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NormalWhite;
            this._text.ForeColor = System.Drawing.Color.White;
            this._text.Location = new System.Drawing.Point(43, 111);
            this._text.Name = "_text";
            this._text.Size = new System.Drawing.Size(580, 120);
            this._text.TabIndex = 2;
            this._text.Text = "label";
            this._text.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._text.TextAlignLocked = false;
            this._text.TextColorKey = null;
            this._text.TextDatabaseKey = "PrinterSetup.MessageWaitForIdle";
            this._text.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NormalWhite;
            this._text.TextMargin = 0;
            this._text.TextOpacity = ((byte)(255));
            this._text.TextTrimming = System.Drawing.StringTrimming.Word;
            this._text.TextUseParentText = true;
            this._text.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // DialogCalibrationWait
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(666, 417);
            this.Controls.Add(this._text);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogCalibrationWait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(74)))), ((int)(((byte)(123)))));
            this.ResumeLayout(false);

        }
        #endregion

        #region Asynchronous part

        /// <summary>
        /// Shared by setOrderStatus, startListen and stopListen; null until setOrderStatus
        /// succeeds.
        /// </summary>
        EPXORDERSTATUSLib.IEpxOrderStatusCollection orderStatus = null;
        private bool result = false;
        /// <summary>
        /// True only after the completion event; callers read it after ShowDialog returns.
        /// </summary>
        public bool Result
        {
            get { return result; }
        }

        private bool setOrderStatus()
        {
            try
            {
                orderStatus = OmOrderMonitor.Instance.OrderStatusControl;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Fail to get OrderStatus." + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Send a message ,MakeIdle, to the RpPrintGateWorker. 
        /// RpPrintGateWorker has different behaviors when receiving different message.
        /// 'MakeIdle' for 'Idle'  status, 'Resume' for 'Active' status.
        /// </summary>
        /// <returns></returns>

        /// <summary>
        /// Listen to the generic status events of the order status collection: the workflow manager's
        /// async-complete event ends the wait.
        /// </summary>
        private bool startListen()
        {
            try
            {
                ((EPXORDERSTATUSLib._IEpxGenericStatusEvents_Event)orderStatus).OnGenericStatusEvent +=
                    new EPXORDERSTATUSLib._IEpxGenericStatusEvents_OnGenericStatusEventEventHandler(_orderStatus_OnGenericStatusEvent);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Fail to listen to the order status events." + ex.Message);
                return false;
            }
            return true;
        }

        private void stopListen()
        {
            try
            {
                ((EPXORDERSTATUSLib._IEpxGenericStatusEvents_Event)orderStatus).OnGenericStatusEvent -=
                    new EPXORDERSTATUSLib._IEpxGenericStatusEvents_OnGenericStatusEventEventHandler(_orderStatus_OnGenericStatusEvent);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so callers go on to close the dialog regardless.
                _logger.LogErr("Fail to stop listening to the order status events." + ex.Message);
            }
        }

        private bool sendMessageMakeIdle()
        {
            try
            {
                EpxConfigClass config = new EpxConfigClass();

                // Print gate worker input work message queue
                EpxWorkMsgClass printGateInq = new EpxWorkMsgClass();
                // OrderId 0 and cookie 1 are fixed values; the message is not tied to an order.
                printGateInq.AsyncOpCookie = 1;    //dummy number
                printGateInq.OrderId = 0;          //dummy for sendind message to another app to wanting the printing process to idle
                // The queue name comes from configuration; any exception in building or sending
                // the message makes this method return false.
                printGateInq.TargetQueue = (string)config.GetValue("\\COMPONENTS\\OTHER_WORKERS\\RpPrintGateWorker\\WorkQueue");
                printGateInq.TaskInfo = "MakeIdle";
                printGateInq.NotifyTaskInfo();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Can't send message to RpPrintGateWorker's message queue." + ex.Message);
                return false;
            }
            return true;


        }

        #region When we receive an event from the workflow manager, the work is done.
        private void _orderStatus_OnGenericStatusEvent(int orderid, EpxGenericEventComponent eComponent, EpxGenericEvents eEvent, object varArrNames, object varArrValues)
        {
            // Every other component or event is ignored and the dialog stays open.
            if (eComponent == EpxGenericEventComponent.DP2_COMPONENT_WORKFLOW_MGR
            && eEvent == EpxGenericEvents.GENERATE_GENERIC_EVENT_WORKFLOW_ASYNC_COMPLETE)
            {
                // Detached before closing so later events no longer reach this form.
                stopListen();

                success();
            }

        }

        private void success()
        {
            result = true;
            // Setting DialogResult on a modal form closes it and becomes ShowDialog's return
            // value.
            DialogResult = DialogResult.Yes;
        }

        private void fail()
        {
            result = false;
            DialogResult = DialogResult.No;
        }

		#endregion
        #endregion
    }
}
