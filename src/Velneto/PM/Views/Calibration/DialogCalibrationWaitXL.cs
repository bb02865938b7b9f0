/*
 * Shows a borderless wait dialog that asks a print worker to go idle and closes once the order
 * status collection reports that idle is complete. ShowDialog arms a one-shot 100 ms timer so that
 * the work starts after the modal loop is running. The tick fetches the order status collection,
 * subscribes to its generic status events, and then posts a "MakeIdle" work message. If any step
 * fails, DialogResult is set to No and the dialog closes. When the matching completion event
 * arrives, the handler unsubscribes and sets Yes, and Result reports the outcome after ShowDialog
 * returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.PM.CalibrationInterface;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Calibration
{
	public partial class DialogCalibrationWaitXL:WindowsFormView
	{
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelMain;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _text;
		private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        /// <summary>
        /// Taken from the order monitor singleton in setOrderStatus and null until then, so
        /// startListen and stopListen depend on that call running first.
        /// </summary>
        private EPXORDERSTATUSLib.IEpxOrderStatusCollection _orderStatus;

        private System.Windows.Forms.Timer _kickme;

        /// <summary>
        /// Stays false unless the idle-complete event arrives; callers read it through Result after
        /// the dialog has closed.
        /// </summary>
        private bool result = false;
        public bool Result
        {
            get { return result; }
        }

		public DialogCalibrationWaitXL()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            _logger = new LoggingHelper("DialogCalibrationWaitXL");
		}
 
        /// <summary>
        /// This hides Form.ShowDialog rather than overriding it, so the timer is armed only when
        /// the call is made through a DialogCalibrationWaitXL reference.
        /// </summary>
        public  System.Windows.Forms.DialogResult ShowDialog()
        {
            _kickme = new Timer();
            _kickme.Interval = 100;
            _kickme.Tick += new EventHandler(_kickme_Tick);
            _kickme.Enabled = true;
            return base.ShowDialog();
        }
        private void _kickme_Tick(object sender, EventArgs e)
        {
            // The timer is disabled before the work starts so the sequence runs once; otherwise
            // each 100 ms tick would subscribe again and resend the message.
            _kickme.Enabled = false;
            dostuff();
        }
        private void dostuff()
        {
            if (!setOrderStatus())
            {
                fail();
                return;
            }
            if (!startListen())
            {
                fail();
                return;
            }
            // Listening starts before the message is sent so that a fast completion event is not
            // missed; if sending fails, the subscription is removed before the dialog closes.
            if (!sendMessageMakeIdle())
            {
                stopListen();
                fail();
                return;
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
                if (_kickme != null)
                {
                    _kickme.Enabled = false;
                    // Removing a newly built delegate works because delegate equality compares the
                    // target and the method, not the instance.
                    _kickme.Tick -= new EventHandler(_kickme_Tick);
                    _kickme.Dispose();
                    _kickme = null;
                }
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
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
            this.panelMain.Size = new System.Drawing.Size(1330, 452);
            this.panelMain.TabIndex = 9;
            // 
            // _text
            // 
            this._text.BackColor = System.Drawing.Color.Black;
            this._text.DatabaseKey = "PrinterSetup.MessageWaitForIdle";
            this._text.Font = new System.Drawing.Font("Arial", 10F);
            this._text.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this._text.ForeColor = System.Drawing.Color.White;
            this._text.IdentifierForControl = null;
            this._text.Location = new System.Drawing.Point(379, 162);
            this._text.Name = "_text";
            this._text.Size = new System.Drawing.Size(580, 120);
            this._text.StaticContentControl = true;
            this._text.TabIndex = 2;
            this._text.Text = "label";
            this._text.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._text.TextAlignLocked = false;
            this._text.TextColorKey = null;
            this._text.TextDatabaseKey = "PrinterSetup.MessageWaitForIdle";
            this._text.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this._text.TextMargin = 0;
            this._text.TextOpacity = 255;
            this._text.TextTrimming = System.Drawing.StringTrimming.Word;
            this._text.TextUseParentText = true;
            this._text.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // DialogCalibrationWaitXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1330, 452);
            this.Controls.Add(this._text);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogCalibrationWaitXL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(74)))), ((int)(((byte)(123)))));
            this.ResumeLayout(false);
        }
        #endregion


        private bool setOrderStatus()
        {
            try
            {
                _orderStatus = Velneto.PM.OrderManagementSupport.OmOrderMonitor.Instance.OrderStatusControl;
            }
            catch (Exception e)
            {
                _logger.LogErr("Fail to get OrderStatus." + e.Message);
                return false;
            }
            return true;

        }
        /// <summary>
        /// Listen to the generic status events of the order status collection: the workflow manager's
        /// async-complete event ends the wait.
        /// </summary>
        private bool startListen()
        {
            try
            {
                ((EPXORDERSTATUSLib._IEpxGenericStatusEvents_Event)_orderStatus).OnGenericStatusEvent +=
                    new EPXORDERSTATUSLib._IEpxGenericStatusEvents_OnGenericStatusEventEventHandler(_orderStatus_OnGenericStatusEvent);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Fail to listen to the order status events." + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Errors are logged and swallowed so that the caller can still go on to fail or success.
        /// </summary>
        private void stopListen()
        {
            try
            {
                ((EPXORDERSTATUSLib._IEpxGenericStatusEvents_Event)_orderStatus).OnGenericStatusEvent -=
                    new EPXORDERSTATUSLib._IEpxGenericStatusEvents_OnGenericStatusEventEventHandler(_orderStatus_OnGenericStatusEvent);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Fail to stop listening to the order status events." + ex.Message);
            }
        }

        private bool sendMessageMakeIdle()
        {
            try
            {
                EPXCONFIGLib.IEpxConfig config = new EPXCONFIGLib.EpxConfigClass();
                EPXWORKMSGLib.EpxWorkMsg wmsg = new EPXWORKMSGLib.EpxWorkMsgClass();
                wmsg.AsyncOpCookie = 1;
                wmsg.OrderId = 0; //invalid
                // The destination queue comes from the configuration store under the print gate
                // worker's WorkQueue entry; a failed lookup lands in the catch and returns false.
                wmsg.TargetQueue = (string)config.GetValue(@"\COMPONENTS\OTHER_WORKERS\RpPrintGateWorker\WorkQueue");
                wmsg.TaskInfo = "MakeIdle";
                wmsg.NotifyTaskInfo();
            }
            catch (Exception e)
            {
                _logger.LogErr("Can't send message to RpPrintGateWorker's message queue." + e.Message);
                return false;
            }
            return true;

        }


        private void success()
        {
            result = true;
            // Setting DialogResult on the modal form closes it, and the value becomes what
            // ShowDialog returns: Yes here, No in fail.
            DialogResult = DialogResult.Yes;
        }
        private void fail()
        {
            result = false;
            DialogResult = DialogResult.No;
        }
        private void _orderStatus_OnGenericStatusEvent(int orderid,EPXORDERSTATUSLib.EpxGenericEventComponent eComponent, EPXORDERSTATUSLib.EpxGenericEvents eEvent, object varArrNames, object varArrValues)
        {
            // Only the store center's make-idle-complete event ends the wait; every other event is
            // ignored, and orderid and the name and value arrays are never examined.
            if ((eComponent == EPXORDERSTATUSLib.EpxGenericEventComponent.COMP_STORE_CENTER) && (eEvent == EPXORDERSTATUSLib.EpxGenericEvents.EVENT_MAKEIDLECOMPLETE))
            {
                stopListen();
                success();
            }
        }
    }

}
