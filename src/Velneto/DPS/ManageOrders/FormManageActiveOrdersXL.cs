/*
 * Runs the wide-screen active-orders screen. It shows nine order rows, and each row shows nine
 * fulfillment columns taken from a larger set that scrolls sideways. Each column slot has a header
 * and a release or confirm button. ActivateView rebuilds the column set, SetupColumns fills the
 * nine slots starting at m_nFirstColumn, and RefreshView recomputes button enablement, each row's
 * icon states and labels, and its left and right scroll hints. Alarm events from the shared
 * forwarder are moved onto the UI thread. There, gating alarms are held, cleared after a timer or
 * cleared at once, and media alarms show loading dialogs or queue simple-mode alerts. Scroll and
 * release actions mostly finish with SetupColumns, PositionHTracker and RefreshView in that order,
 * or with RefreshView alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;

using Velneto.DPS.AppObjects;
using Velneto.DPS.GUIComponents;
using EPXRECIPELib;
using LABMANAGERSERVICELib;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// Form listing the active orders and their fulfillment state.
	/// </summary>
	public class FormManageActiveOrdersXL : FormManageOrdersBaseXL, IKioskViewTransition, IKioskViewTransition2
	{
		#region IController Interface
		/// <summary>
		/// Extends the base controller contract with LeavingForm, which is called when this view is
		/// suspended. Controllers that implement only the base contract are simply not told.
		/// </summary>
		public new interface IController: FormManageOrdersBase.IController
		{
			void LeavingForm();
		}
		#endregion IController Interface

		public const string cPosterLP = "PosterLP";
		public const string cCanvasPosterLP = "CanvasPosterLP";
		public const string c42InchCanvasPosterLP = "42InchCanvasPosterLP";
		private System.ComponentModel.IContainer components;
		private ImageButton btnTopQueue;
		private ImageButton btnDelete;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTopQueue;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblDelete;
		private ImageButton btnName;
		private ImageButton btnN2RSource;
		private ImageButton btnDate;
		private ImageButton btnOrderNumber;
		private ImageButton btnPriority;
		private ImageButton btnRelease3;
		private ImageButton btnRelease4;
		private ImageButton btnRelease5;
		private ImageButton btnRelease6;
		private ImageButton btnRelease1;
		private ImageButton btnRelease2;
		private ImageButton btnRelease8;
		private ImageButton btnRelease9;
		private ImageButton btnPrintLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPrintLabel;
		private ImageButton btnRelease7;
		private ImageButton btnScrollLeft;
		private ImageButton btnScrollRight;
		private ImageBox scrollbarH;
		private ImageButton scrollTrackerH;
		private TransparentLabel lblCol1;
		private TransparentLabel lblCol2;
		private TransparentLabel lblCol3;
		private TransparentLabel lblCol4;
		private TransparentLabel lblCol5;
		private TransparentLabel lblCol6;
		private TransparentLabel lblCol7;
		private TransparentLabel lblCol8;
		private TransparentLabel lblCol9;
		private ImageButtonEx btnPCMSort;
		private TransparentLabel lblBiometricID;
		private ImageButton btnBiometricID;
		private TransparentLabel lblPrintReceipt;
		private ImageButton btnPrintReceipt;
		/// <summary>
		/// Index i of this array is release slot i, so btnRelease1 is slot 0. SetupColumns,
		/// RefreshView and ReleaseButtonEnabled index it by slot, never by column number.
		/// </summary>
		private ImageButton[] m_arrBtnRelease;
		/// <summary>
		/// Header label i sits above release button i, and both arrays are indexed by the same
		/// slot.
		/// </summary>
		private TransparentLabel[] m_arrLblColumns;

		/// <summary>
		/// Builds the controls, then connects this form to the shared alarm forwarder and the
		/// optional tray sensor. Everything after InitializeComponent runs inside one try block. A
		/// failure part way through, such as the sensor cast, is only logged, and the later
		/// subscriptions are skipped.
		/// </summary>
		public FormManageActiveOrdersXL( ViewSettings viewSettings ) : base( viewSettings )
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// The logger is created before the try block because the catch below writes to it.
			m_log = new LoggingHelper("DPSFormManageActiveOrders");
			listBG.DatabaseKey = "FormManageOrders.activeListBackground";

			try
			{
				// Nine order rows are shown at once. m_nDisplayItems bounds every row loop in this
				// class, so it must not exceed the number of list item controls.
				m_nDisplayItems = 9;
				m_arrBtnRelease = new ImageButton[] {btnRelease1, btnRelease2, btnRelease3,
					btnRelease4, btnRelease5, btnRelease6, btnRelease7, btnRelease8, btnRelease9};
				m_arrLblColumns = new TransparentLabel[] {lblCol1, lblCol2, lblCol3,
					lblCol4, lblCol5, lblCol6, lblCol7, lblCol8, lblCol9};

				// Each alarm subscription removes the handler before adding it. Delegates to the
				// same method on the same instance compare equal, so this form is registered at
				// most once on the shared forwarder. Removing a handler that is not attached does
				// nothing.
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.GatingAlarmReceived -= new Velneto.DPS.Alarms.AlarmObjectHandler(HandleGatingAlarm);
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.GatingAlarmReceived += new Velneto.DPS.Alarms.AlarmObjectHandler(HandleGatingAlarm);

				// Each media family's confirm alarm gets its own handler. All of these handlers
				// marshal to the UI thread because they open dialogs.
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmMediaAlarmReceived -= new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmMediaAlarm);
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmMediaAlarmReceived += new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmMediaAlarm);

				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmCubeMediaAlarmReceived -= new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmCubeMediaAlarm);
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmCubeMediaAlarmReceived += new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmCubeMediaAlarm);

				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmBoardMediaAlarmReceived -= new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBoardMediaAlarm);
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmBoardMediaAlarmReceived += new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBoardMediaAlarm);

				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmCutSheetMediaAlarmReceived -= new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmCutSheetMediaAlarm);
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmCutSheetMediaAlarmReceived += new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmCutSheetMediaAlarm);

				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmBrilanixFoldedCardMediaAlarmReceived -= new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBrilanixFoldedCardtMediaAlarm);
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmBrilanixFoldedCardMediaAlarmReceived += new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBrilanixFoldedCardtMediaAlarm);

				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmBrilanixCubeMediaAlarmReceived -= new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBrilanixCubeMediaAlarm);
				Velneto.DPS.Alarms.DPSAlarmForwarder.Instance.ConfirmBrilanixCubeMediaAlarmReceived += new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBrilanixCubeMediaAlarm);

				// Simple-mode clear events are subscribed only when simple mode is enabled at
				// construction time. They are added without the remove-first step used for the
				// alarms above.
				if (SimpleModeHelper.Instance.SimpleModeEnabled)
				{
					Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.OnClearAlarm += new Velneto.DPS.SimpleAlerts.SimpleAlertHandler.ClearAlarmEvent(OnClearAlarm);
					Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.OnClearAlert += new Velneto.DPS.SimpleAlerts.SimpleAlertHandler.ClearAlertEvent(OnClearAlert);
				}

				// Check to see if the Tray Sensor device is installed.
				if (Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("PrintTower"))
				{
					// The tray sensor device is looked up by name. The cast below throws if the
					// device is not a sensor device, and the outer catch logs that.
					var device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("TRAYSENSORDEVICE");
					if (device != null)
					{
						m_sensors = (Velneto.RetailPlatform.SensorDevice.ISensorDevice)device;
						// Tray sensors count as in use only if the device is healthy at
						// construction. An unhealthy device is never subscribed, and
						// HandleGatingAlarm then skips all tray-sensor logic.
						m_usingTraySensors = device.DeviceHealthy;
						if (m_usingTraySensors)
						{
							m_sensors.SignalChanged += new Velneto.RetailPlatform.SensorDevice.SignalChangedEventHandler(m_sensors_SignalChanged);
						}
					}
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while constructing the order management form. {0}", ex.ToString());
			}
		}

		/// <summary>
		/// HandleGatingAlarm keeps its delayed-clear timers here until they fire. Each timer
		/// removes and disposes itself on its tick, under a lock on this list.
		/// </summary>
		private System.Collections.Generic.List<System.Windows.Forms.Timer> m_timers = new System.Collections.Generic.List<System.Windows.Forms.Timer>();

		/// <summary>
		/// Clears at most one held alarm when a named tray signal drops to 0. It maps each alarm's
		/// printer to an output location and clears the first alarm whose location equals the
		/// signal name.
		/// </summary>
		protected void m_sensors_SignalChanged(Velneto.RetailPlatform.SensorDevice.SignalInfo signal, int value)
		{
			m_log.LogInfo("Signal {0} at board {1} bit {2} value is now {3}", signal.Name, signal.SerialNumber, signal.BitPosition, value);
			// Only a named signal going to 0 matters. Any non-zero value leaves every held alarm
			// in place.
			if (signal.Name != null && value == 0) // This signal is now not present
			{
				foreach (ALARMOBJECTSLib.IEpxAlarm alarmObject in MyController.Alarms)
				{
					string sPrinter = MyController.AlarmPrinter(alarmObject);
					string sLocation = OutputLocationHelper.Instance.GetOutputLocation(sPrinter);

					m_log.LogInfo("Comparing printer {0} location {1} to signal name {2}", sPrinter, sLocation, signal.Name);
					
					// For example, an alarm from a printer mapped to location "Tray3" is cleared
					// when a signal named "Tray3" reports 0.
					if (sLocation == signal.Name)
					{
						MyController.ClearAlarm(alarmObject, 0);
						break; // stop iteration once the alarm is cleared, since that modified enumeration
					}
				}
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
			this.btnTopQueue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDelete = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblTopQueue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblDelete = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnN2RSource = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnPriority = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnPrintLabel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblPrintLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnRelease7 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnScrollLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnScrollRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.scrollbarH = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.scrollTrackerH = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblCol1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnPCMSort = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
			this.btnRelease8 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease9 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblCol8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol9 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblBiometricID = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnBiometricID = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblPrintReceipt = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnPrintReceipt = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// dpsOrderListItemCtrl1 - dpsOrderListItemCtrl9
			// 
			this.dpsOrderListItemCtrl1.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl1_OnScrollButtonClick);
			this.dpsOrderListItemCtrl2.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl2_OnScrollButtonClick);
			this.dpsOrderListItemCtrl3.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl3_OnScrollButtonClick);
			this.dpsOrderListItemCtrl4.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl4_OnScrollButtonClick);
			this.dpsOrderListItemCtrl5.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl5_OnScrollButtonClick);
			this.dpsOrderListItemCtrl6.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl6_OnScrollButtonClick);
			this.dpsOrderListItemCtrl7.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl7_OnScrollButtonClick);
			this.dpsOrderListItemCtrl8.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl8_OnScrollButtonClick);
			this.dpsOrderListItemCtrl9.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl9_OnScrollButtonClick);
			// 
			// btnTopQueue
			// 
			this.btnTopQueue.BackColor = System.Drawing.Color.Transparent;
			this.btnTopQueue.DatabaseKey = "FormManageOrders.btnTopQueue";
			this.btnTopQueue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnTopQueue.Hilighted = false;
			this.btnTopQueue.IdentifierForControl = null;
			this.btnTopQueue.Location = new System.Drawing.Point( 191, 922 );
			this.btnTopQueue.Name = "btnTopQueue";
			this.btnTopQueue.SecureLogging = false;
			this.btnTopQueue.Size = new System.Drawing.Size( 48, 48 );
			this.btnTopQueue.StaticContentControl = true;
			this.btnTopQueue.TabIndex = 186;
			this.btnTopQueue.Text = null;
			this.btnTopQueue.TextAlignLocked = false;
			this.btnTopQueue.TextColorKey = null;
			this.btnTopQueue.TextDatabaseKey = null;
			this.btnTopQueue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnTopQueue.TextMargin = 0;
			this.btnTopQueue.TextOpacity = ((byte)(255));
			this.btnTopQueue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnTopQueue.TextUseParentText = false;
			this.btnTopQueue.Trimming = System.Drawing.StringTrimming.Word;
			this.btnTopQueue.UseVisualStyleBackColor = false;
			this.btnTopQueue.Click += new System.EventHandler( this.btnTopQueue_Click );
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.DatabaseKey = "FormManageOrders.btnDelete";
			this.btnDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnDelete.Hilighted = false;
			this.btnDelete.IdentifierForControl = null;
			this.btnDelete.Location = new System.Drawing.Point( 71, 922 );
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.SecureLogging = false;
			this.btnDelete.Size = new System.Drawing.Size( 48, 48 );
			this.btnDelete.StaticContentControl = true;
			this.btnDelete.TabIndex = 188;
			this.btnDelete.Text = null;
			this.btnDelete.TextAlignLocked = false;
			this.btnDelete.TextColorKey = null;
			this.btnDelete.TextDatabaseKey = null;
			this.btnDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnDelete.TextMargin = 0;
			this.btnDelete.TextOpacity = ((byte)(255));
			this.btnDelete.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDelete.TextUseParentText = false;
			this.btnDelete.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDelete.UseVisualStyleBackColor = false;
			this.btnDelete.Click += new System.EventHandler( this.btnDelete_Click );
			// 
			// lblTopQueue
			// 
			this.lblTopQueue.BackColor = System.Drawing.Color.Transparent;
			this.lblTopQueue.DatabaseKey = "FormManageOrders.lblTopQueue";
			this.lblTopQueue.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblTopQueue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblTopQueue.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ) );
			this.lblTopQueue.IdentifierForControl = null;
			this.lblTopQueue.Location = new System.Drawing.Point( 157, 980 );
			this.lblTopQueue.Name = "lblTopQueue";
			this.lblTopQueue.Size = new System.Drawing.Size( 116, 55 );
			this.lblTopQueue.StaticContentControl = true;
			this.lblTopQueue.TabIndex = 190;
			this.lblTopQueue.Text = "label";
			this.lblTopQueue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblTopQueue.TextAlignLocked = false;
			this.lblTopQueue.TextColorKey = "";
			this.lblTopQueue.TextDatabaseKey = "FormManageOrders.lblTopQueue";
			this.lblTopQueue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblTopQueue.TextMargin = 0;
			this.lblTopQueue.TextOpacity = ((byte)(255));
			this.lblTopQueue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTopQueue.TextUseParentText = true;
			this.lblTopQueue.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblDelete
			// 
			this.lblDelete.BackColor = System.Drawing.Color.Transparent;
			this.lblDelete.DatabaseKey = "FormManageOrders.lblDelete";
			this.lblDelete.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblDelete.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ) );
			this.lblDelete.IdentifierForControl = null;
			this.lblDelete.Location = new System.Drawing.Point( 37, 980 );
			this.lblDelete.Name = "lblDelete";
			this.lblDelete.Size = new System.Drawing.Size( 116, 55 );
			this.lblDelete.StaticContentControl = true;
			this.lblDelete.TabIndex = 192;
			this.lblDelete.Text = "label";
			this.lblDelete.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblDelete.TextAlignLocked = false;
			this.lblDelete.TextColorKey = "";
			this.lblDelete.TextDatabaseKey = "FormManageOrders.lblDelete";
			this.lblDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblDelete.TextMargin = 0;
			this.lblDelete.TextOpacity = ((byte)(255));
			this.lblDelete.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblDelete.TextUseParentText = true;
			this.lblDelete.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnName
			// 
			this.btnName.BackColor = System.Drawing.Color.Transparent;
			this.btnName.DatabaseKey = "FormManageOrders.btnColumn5Asc";
			this.btnName.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnName.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ) );
			this.btnName.Hilighted = false;
			this.btnName.IdentifierForControl = null;
			this.btnName.Location = new System.Drawing.Point( 661, 191 );
			this.btnName.Name = "btnName";
			this.btnName.SecureLogging = false;
			this.btnName.Size = new System.Drawing.Size( 189, 66 );
			this.btnName.StaticContentControl = true;
			this.btnName.TabIndex = 196;
			this.btnName.Text = null;
			this.btnName.TextAlignLocked = false;
			this.btnName.TextColorKey = null;
			this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
			this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnName.TextMargin = 0;
			this.btnName.TextOpacity = ((byte)(255));
			this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnName.TextUseParentText = false;
			this.btnName.Trimming = System.Drawing.StringTrimming.Word;
			this.btnName.UseVisualStyleBackColor = false;
			this.btnName.Click += new System.EventHandler( this.btnName_Click );
			// 
			// btnN2RSource
			// 
			this.btnN2RSource.BackColor = System.Drawing.Color.Transparent;
			this.btnN2RSource.DatabaseKey = "FormManageOrders.btnColumn9Asc";
			this.btnN2RSource.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnN2RSource.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnN2RSource.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ) );
			this.btnN2RSource.Hilighted = false;
			this.btnN2RSource.IdentifierForControl = null;
			this.btnN2RSource.Location = new System.Drawing.Point( 461, 191 );
			this.btnN2RSource.Name = "btnN2RSource";
			this.btnN2RSource.SecureLogging = false;
			this.btnN2RSource.Size = new System.Drawing.Size( 199, 66 );
			this.btnN2RSource.StaticContentControl = true;
			this.btnN2RSource.TabIndex = 196;
			this.btnN2RSource.Text = null;
			this.btnN2RSource.TextAlignLocked = false;
			this.btnN2RSource.TextColorKey = null;
			this.btnN2RSource.TextDatabaseKey = "FormSimpleOrdersBase.btnSource";
			this.btnN2RSource.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnN2RSource.TextMargin = 0;
			this.btnN2RSource.TextOpacity = ((byte)(255));
			this.btnN2RSource.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnN2RSource.TextUseParentText = false;
			this.btnN2RSource.Trimming = System.Drawing.StringTrimming.Word;
			this.btnN2RSource.UseVisualStyleBackColor = false;
			this.btnN2RSource.Click += new System.EventHandler( this.btnN2RSource_Click );
			// 
			// btnDate
			// 
			this.btnDate.BackColor = System.Drawing.Color.Transparent;
			this.btnDate.DatabaseKey = "FormManageOrders.btnColumn3Asc";
			this.btnDate.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnDate.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ) );
			this.btnDate.Hilighted = false;
			this.btnDate.IdentifierForControl = null;
			this.btnDate.Location = new System.Drawing.Point( 231, 191 );
			this.btnDate.Name = "btnDate";
			this.btnDate.SecureLogging = false;
			this.btnDate.Size = new System.Drawing.Size( 128, 66 );
			this.btnDate.StaticContentControl = true;
			this.btnDate.TabIndex = 199;
			this.btnDate.Text = null;
			this.btnDate.TextAlignLocked = false;
			this.btnDate.TextColorKey = null;
			this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
			this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnDate.TextMargin = 0;
			this.btnDate.TextOpacity = ((byte)(255));
			this.btnDate.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDate.TextUseParentText = false;
			this.btnDate.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDate.UseVisualStyleBackColor = false;
			this.btnDate.Click += new System.EventHandler( this.btnDate_Click );
			// 
			// btnOrderNumber
			// 
			this.btnOrderNumber.BackColor = System.Drawing.Color.Transparent;
			this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumn2Asc";
			this.btnOrderNumber.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ) );
			this.btnOrderNumber.Hilighted = false;
			this.btnOrderNumber.IdentifierForControl = null;
			this.btnOrderNumber.Location = new System.Drawing.Point( 130, 191 );
			this.btnOrderNumber.Name = "btnOrderNumber";
			this.btnOrderNumber.SecureLogging = false;
			this.btnOrderNumber.Size = new System.Drawing.Size( 100, 66 );
			this.btnOrderNumber.StaticContentControl = true;
			this.btnOrderNumber.TabIndex = 200;
			this.btnOrderNumber.Text = null;
			this.btnOrderNumber.TextAlignLocked = false;
			this.btnOrderNumber.TextColorKey = null;
			this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
			this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnOrderNumber.TextMargin = 0;
			this.btnOrderNumber.TextOpacity = ((byte)(255));
			this.btnOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnOrderNumber.TextUseParentText = false;
			this.btnOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
			this.btnOrderNumber.UseVisualStyleBackColor = false;
			this.btnOrderNumber.Click += new System.EventHandler( this.btnOrderNumber_Click );
			// 
			// btnPriority
			// 
			this.btnPriority.BackColor = System.Drawing.Color.Transparent;
			this.btnPriority.DatabaseKey = "FormManageOrders.btnColumn4Asc";
			this.btnPriority.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnPriority.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ) );
			this.btnPriority.Hilighted = false;
			this.btnPriority.IdentifierForControl = null;
			this.btnPriority.Location = new System.Drawing.Point( 360, 191 );
			this.btnPriority.Name = "btnPriority";
			this.btnPriority.SecureLogging = false;
			this.btnPriority.Size = new System.Drawing.Size( 100, 66 );
			this.btnPriority.StaticContentControl = true;
			this.btnPriority.TabIndex = 212;
			this.btnPriority.Text = null;
			this.btnPriority.TextAlignLocked = false;
			this.btnPriority.TextColorKey = null;
			this.btnPriority.TextDatabaseKey = "FormManageOrders.lblPriority";
			this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnPriority.TextMargin = 0;
			this.btnPriority.TextOpacity = ((byte)(255));
			this.btnPriority.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPriority.TextUseParentText = false;
			this.btnPriority.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPriority.UseVisualStyleBackColor = false;
			this.btnPriority.Click += new System.EventHandler( this.btnPriority_Click );
			// 
			// btnRelease3
			// 
			this.btnRelease3.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease3.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease3.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease3.Hilighted = false;
			this.btnRelease3.IdentifierForControl = null;
			this.btnRelease3.Location = new System.Drawing.Point( 1054, 864 );
			this.btnRelease3.Name = "btnRelease3";
			this.btnRelease3.SecureLogging = false;
			this.btnRelease3.Size = new System.Drawing.Size( 93, 53 );
			this.btnRelease3.StaticContentControl = true;
			this.btnRelease3.TabIndex = 214;
			this.btnRelease3.Text = null;
			this.btnRelease3.TextAlignLocked = false;
			this.btnRelease3.TextColorKey = "Text.Value";
			this.btnRelease3.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease3.TextMargin = 2;
			this.btnRelease3.TextOpacity = ((byte)(255));
			this.btnRelease3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease3.TextUseParentText = false;
			this.btnRelease3.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease3.UseVisualStyleBackColor = false;
			this.btnRelease3.Click += new System.EventHandler( this.btnRelease3_Click );
			// 
			// btnRelease4
			// 
			this.btnRelease4.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease4.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease4.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease4.Hilighted = false;
			this.btnRelease4.IdentifierForControl = null;
			this.btnRelease4.Location = new System.Drawing.Point( 1154, 864 );
			this.btnRelease4.Name = "btnRelease4";
			this.btnRelease4.SecureLogging = false;
			this.btnRelease4.Size = new System.Drawing.Size( 93, 53 );
			this.btnRelease4.StaticContentControl = true;
			this.btnRelease4.TabIndex = 215;
			this.btnRelease4.Text = null;
			this.btnRelease4.TextAlignLocked = false;
			this.btnRelease4.TextColorKey = "Text.Value";
			this.btnRelease4.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease4.TextMargin = 2;
			this.btnRelease4.TextOpacity = ((byte)(255));
			this.btnRelease4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease4.TextUseParentText = false;
			this.btnRelease4.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease4.UseVisualStyleBackColor = false;
			this.btnRelease4.Click += new System.EventHandler( this.btnRelease4_Click );
			// 
			// btnRelease5
			// 
			this.btnRelease5.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease5.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease5.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease5.Hilighted = false;
			this.btnRelease5.IdentifierForControl = null;
			this.btnRelease5.Location = new System.Drawing.Point( 1254, 864 );
			this.btnRelease5.Name = "btnRelease5";
			this.btnRelease5.SecureLogging = false;
			this.btnRelease5.Size = new System.Drawing.Size( 93, 53 );
			this.btnRelease5.StaticContentControl = true;
			this.btnRelease5.TabIndex = 216;
			this.btnRelease5.Text = null;
			this.btnRelease5.TextAlignLocked = false;
			this.btnRelease5.TextColorKey = "Text.Value";
			this.btnRelease5.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease5.TextMargin = 2;
			this.btnRelease5.TextOpacity = ((byte)(255));
			this.btnRelease5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease5.TextUseParentText = false;
			this.btnRelease5.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease5.UseVisualStyleBackColor = false;
			this.btnRelease5.Click += new System.EventHandler( this.btnRelease5_Click );
			// 
			// btnRelease6
			// 
			this.btnRelease6.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease6.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease6.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease6.Hilighted = false;
			this.btnRelease6.IdentifierForControl = null;
			this.btnRelease6.Location = new System.Drawing.Point( 1354, 864 );
			this.btnRelease6.Name = "btnRelease6";
			this.btnRelease6.SecureLogging = false;
			this.btnRelease6.Size = new System.Drawing.Size( 93, 53 );
			this.btnRelease6.StaticContentControl = true;
			this.btnRelease6.TabIndex = 217;
			this.btnRelease6.Text = null;
			this.btnRelease6.TextAlignLocked = false;
			this.btnRelease6.TextColorKey = "Text.Value";
			this.btnRelease6.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease6.TextMargin = 2;
			this.btnRelease6.TextOpacity = ((byte)(255));
			this.btnRelease6.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease6.TextUseParentText = false;
			this.btnRelease6.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease6.UseVisualStyleBackColor = false;
			this.btnRelease6.Click += new System.EventHandler( this.btnRelease6_Click );
			// 
			// btnRelease1
			// 
			this.btnRelease1.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease1.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease1.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease1.Hilighted = false;
			this.btnRelease1.IdentifierForControl = null;
			this.btnRelease1.Location = new System.Drawing.Point( 854, 864 );
			this.btnRelease1.Name = "btnRelease1";
			this.btnRelease1.SecureLogging = false;
			this.btnRelease1.Size = new System.Drawing.Size( 93, 53 );
			this.btnRelease1.StaticContentControl = true;
			this.btnRelease1.TabIndex = 219;
			this.btnRelease1.Text = null;
			this.btnRelease1.TextAlignLocked = false;
			this.btnRelease1.TextColorKey = "Text.Value";
			this.btnRelease1.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease1.TextMargin = 2;
			this.btnRelease1.TextOpacity = ((byte)(255));
			this.btnRelease1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease1.TextUseParentText = false;
			this.btnRelease1.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease1.UseVisualStyleBackColor = false;
			this.btnRelease1.Click += new System.EventHandler( this.btnRelease1_Click );
			// 
			// btnRelease2
			// 
			this.btnRelease2.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease2.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease2.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease2.Hilighted = false;
			this.btnRelease2.IdentifierForControl = null;
			this.btnRelease2.Location = new System.Drawing.Point( 954, 864 );
			this.btnRelease2.Name = "btnRelease2";
			this.btnRelease2.SecureLogging = false;
			this.btnRelease2.Size = new System.Drawing.Size( 93, 53 );
			this.btnRelease2.StaticContentControl = true;
			this.btnRelease2.TabIndex = 220;
			this.btnRelease2.Text = null;
			this.btnRelease2.TextAlignLocked = false;
			this.btnRelease2.TextColorKey = "Text.Value";
			this.btnRelease2.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease2.TextMargin = 2;
			this.btnRelease2.TextOpacity = ((byte)(255));
			this.btnRelease2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease2.TextUseParentText = false;
			this.btnRelease2.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease2.UseVisualStyleBackColor = false;
			this.btnRelease2.Click += new System.EventHandler( this.btnRelease2_Click );
			// 
			// btnPrintLabel
			// 
			this.btnPrintLabel.BackColor = System.Drawing.Color.Transparent;
			this.btnPrintLabel.DatabaseKey = "FormManageOrders.btnPrintLabel";
			this.btnPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnPrintLabel.Hilighted = false;
			this.btnPrintLabel.IdentifierForControl = null;
			this.btnPrintLabel.Location = new System.Drawing.Point( 431, 922 );
			this.btnPrintLabel.Name = "btnPrintLabel";
			this.btnPrintLabel.SecureLogging = false;
			this.btnPrintLabel.Size = new System.Drawing.Size( 48, 48 );
			this.btnPrintLabel.StaticContentControl = true;
			this.btnPrintLabel.TabIndex = 221;
			this.btnPrintLabel.Text = null;
			this.btnPrintLabel.TextAlignLocked = false;
			this.btnPrintLabel.TextColorKey = null;
			this.btnPrintLabel.TextDatabaseKey = null;
			this.btnPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnPrintLabel.TextMargin = 0;
			this.btnPrintLabel.TextOpacity = ((byte)(255));
			this.btnPrintLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPrintLabel.TextUseParentText = false;
			this.btnPrintLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPrintLabel.UseVisualStyleBackColor = false;
			this.btnPrintLabel.Click += new System.EventHandler( this.btnPrintLabel_Click );
			// 
			// lblPrintLabel
			// 
			this.lblPrintLabel.BackColor = System.Drawing.Color.Transparent;
			this.lblPrintLabel.DatabaseKey = "FormManageOrders.lblPrintLabel";
			this.lblPrintLabel.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblPrintLabel.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ), ( (int)( ( (byte)( 72 ) ) ) ) );
			this.lblPrintLabel.IdentifierForControl = null;
			this.lblPrintLabel.Location = new System.Drawing.Point( 397, 980 );
			this.lblPrintLabel.Name = "lblPrintLabel";
			this.lblPrintLabel.Size = new System.Drawing.Size( 116, 55 );
			this.lblPrintLabel.StaticContentControl = true;
			this.lblPrintLabel.TabIndex = 222;
			this.lblPrintLabel.Text = "label";
			this.lblPrintLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblPrintLabel.TextAlignLocked = false;
			this.lblPrintLabel.TextColorKey = "";
			this.lblPrintLabel.TextDatabaseKey = "FormManageOrders.lblPrintLabel";
			this.lblPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblPrintLabel.TextMargin = 0;
			this.lblPrintLabel.TextOpacity = ((byte)(255));
			this.lblPrintLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPrintLabel.TextUseParentText = true;
			this.lblPrintLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnRelease7
			// 
			this.btnRelease7.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease7.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease7.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease7.Hilighted = false;
			this.btnRelease7.IdentifierForControl = null;
			this.btnRelease7.Location = new System.Drawing.Point( 1454, 864 );
			this.btnRelease7.Name = "btnRelease7";
			this.btnRelease7.SecureLogging = false;
			this.btnRelease7.Size = new System.Drawing.Size( 93, 53 );
			this.btnRelease7.StaticContentControl = true;
			this.btnRelease7.TabIndex = 224;
			this.btnRelease7.Text = null;
			this.btnRelease7.TextAlignLocked = false;
			this.btnRelease7.TextColorKey = "Text.Value";
			this.btnRelease7.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease7.TextMargin = 2;
			this.btnRelease7.TextOpacity = ((byte)(255));
			this.btnRelease7.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease7.TextUseParentText = false;
			this.btnRelease7.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease7.UseVisualStyleBackColor = false;
			this.btnRelease7.Click += new System.EventHandler( this.btnRelease7_Click );
			// 
			// btnScrollLeft
			// 
			this.btnScrollLeft.BackColor = System.Drawing.Color.Transparent;
			this.btnScrollLeft.DatabaseKey = "FormManageOrdersXL.btnScrollLeft";
			this.btnScrollLeft.Enabled = false;
			this.btnScrollLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnScrollLeft.Hilighted = false;
			this.btnScrollLeft.IdentifierForControl = null;
			this.btnScrollLeft.Location = new System.Drawing.Point( 853, 929 );
			this.btnScrollLeft.Name = "btnScrollLeft";
			this.btnScrollLeft.SecureLogging = false;
			this.btnScrollLeft.Size = new System.Drawing.Size( 64, 38 );
			this.btnScrollLeft.StaticContentControl = true;
			this.btnScrollLeft.TabIndex = 225;
			this.btnScrollLeft.Text = null;
			this.btnScrollLeft.TextAlignLocked = false;
			this.btnScrollLeft.TextColorKey = null;
			this.btnScrollLeft.TextDatabaseKey = null;
			this.btnScrollLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnScrollLeft.TextMargin = 0;
			this.btnScrollLeft.TextOpacity = ((byte)(255));
			this.btnScrollLeft.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnScrollLeft.TextUseParentText = false;
			this.btnScrollLeft.Trimming = System.Drawing.StringTrimming.Word;
			this.btnScrollLeft.UseVisualStyleBackColor = false;
			this.btnScrollLeft.Click += new System.EventHandler( this.btnScrollLeft_Click );
			// 
			// btnScrollRight
			// 
			this.btnScrollRight.BackColor = System.Drawing.Color.Transparent;
			this.btnScrollRight.DatabaseKey = "FormManageOrdersXL.btnScrollRight";
			this.btnScrollRight.Enabled = false;
			this.btnScrollRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnScrollRight.Hilighted = false;
			this.btnScrollRight.IdentifierForControl = null;
			this.btnScrollRight.Location = new System.Drawing.Point( 1685, 929 );
			this.btnScrollRight.Name = "btnScrollRight";
			this.btnScrollRight.SecureLogging = false;
			this.btnScrollRight.Size = new System.Drawing.Size( 64, 38 );
			this.btnScrollRight.StaticContentControl = true;
			this.btnScrollRight.TabIndex = 226;
			this.btnScrollRight.Text = null;
			this.btnScrollRight.TextAlignLocked = false;
			this.btnScrollRight.TextColorKey = null;
			this.btnScrollRight.TextDatabaseKey = null;
			this.btnScrollRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnScrollRight.TextMargin = 0;
			this.btnScrollRight.TextOpacity = ((byte)(255));
			this.btnScrollRight.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnScrollRight.TextUseParentText = false;
			this.btnScrollRight.Trimming = System.Drawing.StringTrimming.Word;
			this.btnScrollRight.UseVisualStyleBackColor = false;
			this.btnScrollRight.Click += new System.EventHandler( this.btnScrollRight_Click );
			// 
			// scrollbarH
			// 
			this.scrollbarH.DatabaseKey = "FormManageOrders.scrollBarH";
			this.scrollbarH.IdentifierForControl = null;
			this.scrollbarH.ImageFilePath = null;
			this.scrollbarH.Location = new System.Drawing.Point( 917, 929 );
			this.scrollbarH.Name = "scrollbarH";
			this.scrollbarH.Size = new System.Drawing.Size( 768, 38 );
			this.scrollbarH.StaticContentControl = false;
			this.scrollbarH.TabIndex = 227;
			this.scrollbarH.Click += new System.EventHandler( this.scrollbarH_Click );
			// 
			// scrollTrackerH
			// 
			this.scrollTrackerH.BackColor = System.Drawing.Color.Transparent;
			this.scrollTrackerH.DatabaseKey = "FormManageOrders.btnScrollTrackerH";
			this.scrollTrackerH.Enabled = false;
			this.scrollTrackerH.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.scrollTrackerH.Hilighted = false;
			this.scrollTrackerH.IdentifierForControl = null;
			this.scrollTrackerH.Location = new System.Drawing.Point( 1100, 931 );
			this.scrollTrackerH.Name = "scrollTrackerH";
			this.scrollTrackerH.SecureLogging = false;
			this.scrollTrackerH.Size = new System.Drawing.Size( 44, 34 );
			this.scrollTrackerH.StaticContentControl = true;
			this.scrollTrackerH.TabIndex = 228;
			this.scrollTrackerH.Text = null;
			this.scrollTrackerH.TextAlignLocked = false;
			this.scrollTrackerH.TextColorKey = null;
			this.scrollTrackerH.TextDatabaseKey = null;
			this.scrollTrackerH.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.scrollTrackerH.TextMargin = 0;
			this.scrollTrackerH.TextOpacity = ((byte)(255));
			this.scrollTrackerH.TextTrimming = System.Drawing.StringTrimming.Word;
			this.scrollTrackerH.TextUseParentText = false;
			this.scrollTrackerH.Trimming = System.Drawing.StringTrimming.Word;
			this.scrollTrackerH.UseVisualStyleBackColor = false;
			this.scrollTrackerH.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollTrackerH_MouseDown);
			this.scrollTrackerH.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollTrackerH_MouseMove);
			this.scrollTrackerH.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollTrackerH_MouseUp);
			// 
			// lblCol1
			// 
			this.lblCol1.BackColor = System.Drawing.Color.Transparent;
			this.lblCol1.DatabaseKey = "";
			this.lblCol1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol1.IdentifierForControl = null;
			this.lblCol1.Location = new System.Drawing.Point(856, 191);
			this.lblCol1.Name = "lblCol1";
			this.lblCol1.Size = new System.Drawing.Size(90, 65);
			this.lblCol1.StaticContentControl = true;
			this.lblCol1.TabIndex = 229;
			this.lblCol1.Text = "label with three lines of text";
			this.lblCol1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol1.TextAlignLocked = false;
			this.lblCol1.TextColorKey = null;
			this.lblCol1.TextDatabaseKey = "";
			this.lblCol1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol1.TextMargin = 0;
			this.lblCol1.TextOpacity = ((byte)(255));
			this.lblCol1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol1.TextUseParentText = true;
			this.lblCol1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol2
			// 
			this.lblCol2.BackColor = System.Drawing.Color.Transparent;
			this.lblCol2.DatabaseKey = "";
			this.lblCol2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol2.IdentifierForControl = null;
			this.lblCol2.Location = new System.Drawing.Point(956, 191);
			this.lblCol2.Name = "lblCol2";
			this.lblCol2.Size = new System.Drawing.Size(90, 65);
			this.lblCol2.StaticContentControl = true;
			this.lblCol2.TabIndex = 230;
			this.lblCol2.Text = "label";
			this.lblCol2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol2.TextAlignLocked = false;
			this.lblCol2.TextColorKey = null;
			this.lblCol2.TextDatabaseKey = "";
			this.lblCol2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol2.TextMargin = 0;
			this.lblCol2.TextOpacity = ((byte)(255));
			this.lblCol2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol2.TextUseParentText = true;
			this.lblCol2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol3
			// 
			this.lblCol3.BackColor = System.Drawing.Color.Transparent;
			this.lblCol3.DatabaseKey = "";
			this.lblCol3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol3.IdentifierForControl = null;
			this.lblCol3.Location = new System.Drawing.Point(1056, 191);
			this.lblCol3.Name = "lblCol3";
			this.lblCol3.Size = new System.Drawing.Size(90, 65);
			this.lblCol3.StaticContentControl = true;
			this.lblCol3.TabIndex = 231;
			this.lblCol3.Text = "label";
			this.lblCol3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol3.TextAlignLocked = false;
			this.lblCol3.TextColorKey = null;
			this.lblCol3.TextDatabaseKey = "";
			this.lblCol3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol3.TextMargin = 0;
			this.lblCol3.TextOpacity = ((byte)(255));
			this.lblCol3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol3.TextUseParentText = true;
			this.lblCol3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol4
			// 
			this.lblCol4.BackColor = System.Drawing.Color.Transparent;
			this.lblCol4.DatabaseKey = "";
			this.lblCol4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol4.IdentifierForControl = null;
			this.lblCol4.Location = new System.Drawing.Point(1156, 191);
			this.lblCol4.Name = "lblCol4";
			this.lblCol4.Size = new System.Drawing.Size(90, 65);
			this.lblCol4.StaticContentControl = true;
			this.lblCol4.TabIndex = 232;
			this.lblCol4.Text = "label";
			this.lblCol4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol4.TextAlignLocked = false;
			this.lblCol4.TextColorKey = null;
			this.lblCol4.TextDatabaseKey = "";
			this.lblCol4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol4.TextMargin = 0;
			this.lblCol4.TextOpacity = ((byte)(255));
			this.lblCol4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol4.TextUseParentText = true;
			this.lblCol4.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol5
			// 
			this.lblCol5.BackColor = System.Drawing.Color.Transparent;
			this.lblCol5.DatabaseKey = "";
			this.lblCol5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol5.IdentifierForControl = null;
			this.lblCol5.Location = new System.Drawing.Point(1256, 191);
			this.lblCol5.Name = "lblCol5";
			this.lblCol5.Size = new System.Drawing.Size(90, 65);
			this.lblCol5.StaticContentControl = true;
			this.lblCol5.TabIndex = 233;
			this.lblCol5.Text = "label";
			this.lblCol5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol5.TextAlignLocked = false;
			this.lblCol5.TextColorKey = null;
			this.lblCol5.TextDatabaseKey = "";
			this.lblCol5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol5.TextMargin = 0;
			this.lblCol5.TextOpacity = ((byte)(255));
			this.lblCol5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol5.TextUseParentText = true;
			this.lblCol5.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol6
			// 
			this.lblCol6.BackColor = System.Drawing.Color.Transparent;
			this.lblCol6.DatabaseKey = "";
			this.lblCol6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol6.IdentifierForControl = null;
			this.lblCol6.Location = new System.Drawing.Point(1356, 191);
			this.lblCol6.Name = "lblCol6";
			this.lblCol6.Size = new System.Drawing.Size(90, 65);
			this.lblCol6.StaticContentControl = true;
			this.lblCol6.TabIndex = 234;
			this.lblCol6.Text = "label";
			this.lblCol6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol6.TextAlignLocked = false;
			this.lblCol6.TextColorKey = null;
			this.lblCol6.TextDatabaseKey = "";
			this.lblCol6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol6.TextMargin = 0;
			this.lblCol6.TextOpacity = ((byte)(255));
			this.lblCol6.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol6.TextUseParentText = true;
			this.lblCol6.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol7
			// 
			this.lblCol7.BackColor = System.Drawing.Color.Transparent;
			this.lblCol7.DatabaseKey = "";
			this.lblCol7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol7.IdentifierForControl = null;
			this.lblCol7.Location = new System.Drawing.Point(1456, 191);
			this.lblCol7.Name = "lblCol7";
			this.lblCol7.Size = new System.Drawing.Size(90, 65);
			this.lblCol7.StaticContentControl = true;
			this.lblCol7.TabIndex = 235;
			this.lblCol7.Text = "label";
			this.lblCol7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol7.TextAlignLocked = false;
			this.lblCol7.TextColorKey = null;
			this.lblCol7.TextDatabaseKey = "";
			this.lblCol7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol7.TextMargin = 0;
			this.lblCol7.TextOpacity = ((byte)(255));
			this.lblCol7.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol7.TextUseParentText = true;
			this.lblCol7.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnPCMSort
			// 
			this.btnPCMSort.DatabaseKey = "FormManageOrders.btnColumnPCMAsc";
			this.btnPCMSort.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnPCMSort.Hilighted = false;
			this.btnPCMSort.IdentifierForControl = null;
			this.btnPCMSort.Location = new System.Drawing.Point(61, 191);
			this.btnPCMSort.Name = "btnPCMSort";
			this.btnPCMSort.SecureLogging = false;
			this.btnPCMSort.Size = new System.Drawing.Size(68, 66);
			this.btnPCMSort.StaticContentControl = true;
			this.btnPCMSort.TabIndex = 244;
			this.btnPCMSort.Text = "imageButtonEx1";
			this.btnPCMSort.TextAlignLocked = false;
			this.btnPCMSort.TextColorKey = null;
			this.btnPCMSort.TextDatabaseKey = "";
			this.btnPCMSort.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnPCMSort.TextMargin = 0;
			this.btnPCMSort.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.btnPCMSort.TextOpacity = ((byte)(255));
			this.btnPCMSort.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPCMSort.TextUseParentText = false;
			this.btnPCMSort.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPCMSort.UseVisualStyleBackColor = true;
			this.btnPCMSort.Click += new System.EventHandler(this.btnPCMSort_Click);
			// 
			// btnRelease8
			// 
			this.btnRelease8.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease8.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRelease8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease8.Hilighted = false;
			this.btnRelease8.IdentifierForControl = null;
			this.btnRelease8.Location = new System.Drawing.Point(1554, 864);
			this.btnRelease8.Name = "btnRelease8";
			this.btnRelease8.SecureLogging = false;
			this.btnRelease8.Size = new System.Drawing.Size(93, 53);
			this.btnRelease8.StaticContentControl = true;
			this.btnRelease8.TabIndex = 251;
			this.btnRelease8.Text = null;
			this.btnRelease8.TextAlignLocked = false;
			this.btnRelease8.TextColorKey = "Text.Value";
			this.btnRelease8.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease8.TextMargin = 2;
			this.btnRelease8.TextOpacity = ((byte)(255));
			this.btnRelease8.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease8.TextUseParentText = false;
			this.btnRelease8.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease8.UseVisualStyleBackColor = false;
			this.btnRelease8.Click += new System.EventHandler(this.btnRelease8_Click);
			// 
			// btnRelease9
			// 
			this.btnRelease9.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease9.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRelease9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease9.Hilighted = false;
			this.btnRelease9.IdentifierForControl = null;
			this.btnRelease9.Location = new System.Drawing.Point(1654, 864);
			this.btnRelease9.Name = "btnRelease9";
			this.btnRelease9.SecureLogging = false;
			this.btnRelease9.Size = new System.Drawing.Size(93, 53);
			this.btnRelease9.StaticContentControl = true;
			this.btnRelease9.TabIndex = 252;
			this.btnRelease9.Text = null;
			this.btnRelease9.TextAlignLocked = false;
			this.btnRelease9.TextColorKey = "Text.Value";
			this.btnRelease9.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.btnRelease9.TextMargin = 2;
			this.btnRelease9.TextOpacity = ((byte)(255));
			this.btnRelease9.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease9.TextUseParentText = false;
			this.btnRelease9.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease9.UseVisualStyleBackColor = false;
			this.btnRelease9.Click += new System.EventHandler(this.btnRelease9_Click);
			// 
			// lblCol8
			// 
			this.lblCol8.BackColor = System.Drawing.Color.Transparent;
			this.lblCol8.DatabaseKey = "";
			this.lblCol8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol8.IdentifierForControl = null;
			this.lblCol8.Location = new System.Drawing.Point(1556, 191);
			this.lblCol8.Name = "lblCol8";
			this.lblCol8.Size = new System.Drawing.Size(90, 65);
			this.lblCol8.StaticContentControl = true;
			this.lblCol8.TabIndex = 255;
			this.lblCol8.Text = "label";
			this.lblCol8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol8.TextAlignLocked = false;
			this.lblCol8.TextColorKey = null;
			this.lblCol8.TextDatabaseKey = "";
			this.lblCol8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol8.TextMargin = 0;
			this.lblCol8.TextOpacity = ((byte)(255));
			this.lblCol8.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol8.TextUseParentText = true;
			this.lblCol8.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol9
			// 
			this.lblCol9.BackColor = System.Drawing.Color.Transparent;
			this.lblCol9.DatabaseKey = "";
			this.lblCol9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCol9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblCol9.IdentifierForControl = null;
			this.lblCol9.Location = new System.Drawing.Point(1656, 191);
			this.lblCol9.Name = "lblCol9";
			this.lblCol9.Size = new System.Drawing.Size(90, 65);
			this.lblCol9.StaticContentControl = true;
			this.lblCol9.TabIndex = 256;
			this.lblCol9.Text = "label";
			this.lblCol9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol9.TextAlignLocked = false;
			this.lblCol9.TextColorKey = null;
			this.lblCol9.TextDatabaseKey = "";
			this.lblCol9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblCol9.TextMargin = 0;
			this.lblCol9.TextOpacity = ((byte)(255));
			this.lblCol9.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol9.TextUseParentText = true;
			this.lblCol9.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblBiometricID
			// 
			this.lblBiometricID.BackColor = System.Drawing.Color.Transparent;
			this.lblBiometricID.DatabaseKey = "BiometricIDPhoto.NetBranding";
			this.lblBiometricID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBiometricID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblBiometricID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblBiometricID.IdentifierForControl = null;
			this.lblBiometricID.Location = new System.Drawing.Point(277, 980);
			this.lblBiometricID.Name = "lblBiometricID";
			this.lblBiometricID.Size = new System.Drawing.Size(116, 55);
			this.lblBiometricID.StaticContentControl = true;
			this.lblBiometricID.TabIndex = 309;
			this.lblBiometricID.Text = "label";
			this.lblBiometricID.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblBiometricID.TextAlignLocked = false;
			this.lblBiometricID.TextColorKey = "";
			this.lblBiometricID.TextDatabaseKey = "BiometricIDPhoto.NetBranding";
			this.lblBiometricID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblBiometricID.TextMargin = 0;
			this.lblBiometricID.TextOpacity = ((byte)(255));
			this.lblBiometricID.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblBiometricID.TextUseParentText = true;
			this.lblBiometricID.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnBiometricID
			// 
			this.btnBiometricID.BackColor = System.Drawing.Color.Transparent;
			this.btnBiometricID.DatabaseKey = "FormManageOrders.btnBiometricID";
			this.btnBiometricID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnBiometricID.Hilighted = false;
			this.btnBiometricID.IdentifierForControl = null;
			this.btnBiometricID.Location = new System.Drawing.Point(311, 922);
			this.btnBiometricID.Name = "btnBiometricID";
			this.btnBiometricID.SecureLogging = false;
			this.btnBiometricID.Size = new System.Drawing.Size(48, 48);
			this.btnBiometricID.StaticContentControl = true;
			this.btnBiometricID.TabIndex = 308;
			this.btnBiometricID.Text = null;
			this.btnBiometricID.TextAlignLocked = false;
			this.btnBiometricID.TextColorKey = null;
			this.btnBiometricID.TextDatabaseKey = null;
			this.btnBiometricID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnBiometricID.TextMargin = 0;
			this.btnBiometricID.TextOpacity = ((byte)(255));
			this.btnBiometricID.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnBiometricID.TextUseParentText = false;
			this.btnBiometricID.Trimming = System.Drawing.StringTrimming.Word;
			this.btnBiometricID.UseVisualStyleBackColor = false;
			this.btnBiometricID.Click += new System.EventHandler(this.btnBiometricID_Click);
			// 
			// lblPrintReceipt
			// 
			this.lblPrintReceipt.BackColor = System.Drawing.Color.Transparent;
			this.lblPrintReceipt.DatabaseKey = "FormManageOrders.lblPrintReceipt";
			this.lblPrintReceipt.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPrintReceipt.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblPrintReceipt.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblPrintReceipt.IdentifierForControl = null;
			this.lblPrintReceipt.Location = new System.Drawing.Point(521, 980);
			this.lblPrintReceipt.Name = "lblPrintReceipt";
			this.lblPrintReceipt.Size = new System.Drawing.Size(116, 55);
			this.lblPrintReceipt.StaticContentControl = true;
			this.lblPrintReceipt.TabIndex = 311;
			this.lblPrintReceipt.Text = "label";
			this.lblPrintReceipt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblPrintReceipt.TextAlignLocked = false;
			this.lblPrintReceipt.TextColorKey = "";
			this.lblPrintReceipt.TextDatabaseKey = "FormManageOrders.lblPrintReceipt";
			this.lblPrintReceipt.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.lblPrintReceipt.TextMargin = 0;
			this.lblPrintReceipt.TextOpacity = ((byte)(255));
			this.lblPrintReceipt.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPrintReceipt.TextUseParentText = true;
			this.lblPrintReceipt.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnPrintReceipt
			// 
			this.btnPrintReceipt.BackColor = System.Drawing.Color.Transparent;
			this.btnPrintReceipt.DatabaseKey = "FormManageOrders.btnPrintLabel";
			this.btnPrintReceipt.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnPrintReceipt.Hilighted = false;
			this.btnPrintReceipt.IdentifierForControl = null;
			this.btnPrintReceipt.Location = new System.Drawing.Point(551, 922);
			this.btnPrintReceipt.Name = "btnPrintReceipt";
			this.btnPrintReceipt.SecureLogging = false;
			this.btnPrintReceipt.Size = new System.Drawing.Size(48, 48);
			this.btnPrintReceipt.StaticContentControl = true;
			this.btnPrintReceipt.TabIndex = 310;
			this.btnPrintReceipt.Text = null;
			this.btnPrintReceipt.TextAlignLocked = false;
			this.btnPrintReceipt.TextColorKey = null;
			this.btnPrintReceipt.TextDatabaseKey = null;
			this.btnPrintReceipt.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnPrintReceipt.TextMargin = 0;
			this.btnPrintReceipt.TextOpacity = ((byte)(255));
			this.btnPrintReceipt.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPrintReceipt.TextUseParentText = false;
			this.btnPrintReceipt.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPrintReceipt.UseVisualStyleBackColor = false;
			this.btnPrintReceipt.Click += new System.EventHandler(this.btnPrintReceipt_Click);
			// 
			// FormManageActiveOrdersXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.lblPrintReceipt);
			this.Controls.Add(this.btnPrintReceipt);
			this.Controls.Add(this.lblBiometricID);
			this.Controls.Add(this.btnBiometricID);
			this.Controls.Add(this.lblCol9);
			this.Controls.Add(this.lblCol8);
			this.Controls.Add(this.btnRelease9);
			this.Controls.Add(this.btnRelease8);
			this.Controls.Add(this.btnPCMSort);
			this.Controls.Add(this.btnScrollRight);
			this.Controls.Add(this.scrollTrackerH);
			this.Controls.Add(this.btnScrollLeft);
			this.Controls.Add(this.lblCol7);
			this.Controls.Add(this.lblCol6);
			this.Controls.Add(this.lblCol5);
			this.Controls.Add(this.lblCol4);
			this.Controls.Add(this.lblCol3);
			this.Controls.Add(this.lblCol2);
			this.Controls.Add(this.lblCol1);
			this.Controls.Add(this.scrollbarH);
			this.Controls.Add(this.btnRelease7);
			this.Controls.Add(this.lblPrintLabel);
			this.Controls.Add(this.btnPrintLabel);
			this.Controls.Add(this.btnRelease2);
			this.Controls.Add(this.btnRelease1);
			this.Controls.Add(this.btnRelease6);
			this.Controls.Add(this.btnRelease5);
			this.Controls.Add(this.btnRelease4);
			this.Controls.Add(this.btnRelease3);
			this.Controls.Add(this.btnPriority);
			this.Controls.Add(this.lblTopQueue);
			this.Controls.Add(this.lblDelete);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnTopQueue);
			this.Controls.Add(this.btnOrderNumber);
			this.Controls.Add(this.btnDate);
			this.Controls.Add(this.btnName);
			this.Controls.Add(this.btnN2RSource);
			this.Name = "FormManageActiveOrdersXL";
			this.Controls.SetChildIndex(this.backgroundPanel, 0);
			this.Controls.SetChildIndex(this.btnAdmin, 0);
			this.Controls.SetChildIndex(this.btnDevices, 0);
			this.Controls.SetChildIndex(this.btnAlarms, 0);
			this.Controls.SetChildIndex(this.btnLanguage, 0);
			this.Controls.SetChildIndex(this.btnPreview, 0);
			this.Controls.SetChildIndex(this.btnManageOrders, 0);
			this.Controls.SetChildIndex(this.btnEnterOrder, 0);
			this.Controls.SetChildIndex(this.btnQuietAlarm, 0);
			this.Controls.SetChildIndex(this.lblQuietAlarm, 0);
			this.Controls.SetChildIndex(this.listBG, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl1, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl2, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl3, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl4, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl5, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl6, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl7, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl8, 0);
			this.Controls.SetChildIndex(this.dpsOrderListItemCtrl9, 0);
			this.Controls.SetChildIndex(this.scrollBar, 0);
			this.Controls.SetChildIndex(this.btnActive, 0);
			this.Controls.SetChildIndex(this.btnCompleteQ, 0);
			this.Controls.SetChildIndex(this.scrollTracker, 0);
			this.Controls.SetChildIndex(this.btnScrollUp, 0);
			this.Controls.SetChildIndex(this.btnScrollDown, 0);
			this.Controls.SetChildIndex(this.lblQueue, 0);
			this.Controls.SetChildIndex(this.btnNetworkQ, 0);
			this.Controls.SetChildIndex(this.btnPickupQ, 0);
			this.Controls.SetChildIndex(this.btnName, 0);
			this.Controls.SetChildIndex(this.btnN2RSource, 0);
			this.Controls.SetChildIndex(this.btnDate, 0);
			this.Controls.SetChildIndex(this.btnOrderNumber, 0);
			this.Controls.SetChildIndex(this.btnTopQueue, 0);
			this.Controls.SetChildIndex(this.btnDelete, 0);
			this.Controls.SetChildIndex(this.lblDelete, 0);
			this.Controls.SetChildIndex(this.lblTopQueue, 0);
			this.Controls.SetChildIndex(this.btnPriority, 0);
			this.Controls.SetChildIndex(this.btnRelease3, 0);
			this.Controls.SetChildIndex(this.btnRelease4, 0);
			this.Controls.SetChildIndex(this.btnRelease5, 0);
			this.Controls.SetChildIndex(this.btnRelease6, 0);
			this.Controls.SetChildIndex(this.btnRelease1, 0);
			this.Controls.SetChildIndex(this.btnRelease2, 0);
			this.Controls.SetChildIndex(this.btnPrintLabel, 0);
			this.Controls.SetChildIndex(this.lblPrintLabel, 0);
			this.Controls.SetChildIndex(this.btnRelease7, 0);
			this.Controls.SetChildIndex(this.scrollbarH, 0);
			this.Controls.SetChildIndex(this.lblCol1, 0);
			this.Controls.SetChildIndex(this.lblCol2, 0);
			this.Controls.SetChildIndex(this.lblCol3, 0);
			this.Controls.SetChildIndex(this.lblCol4, 0);
			this.Controls.SetChildIndex(this.lblCol5, 0);
			this.Controls.SetChildIndex(this.lblCol6, 0);
			this.Controls.SetChildIndex(this.lblCol7, 0);
			this.Controls.SetChildIndex(this.btnScrollLeft, 0);
			this.Controls.SetChildIndex(this.scrollTrackerH, 0);
			this.Controls.SetChildIndex(this.btnScrollRight, 0);
			this.Controls.SetChildIndex(this.fieldTime, 0);
			this.Controls.SetChildIndex(this.fieldNextTime, 0);
			this.Controls.SetChildIndex(this.lblNextDeliveryTime, 0);
			this.Controls.SetChildIndex(this.txtCurrentTime, 0);
			this.Controls.SetChildIndex(this.txtNextTime, 0);
			this.Controls.SetChildIndex(this.lblTime, 0);
			this.Controls.SetChildIndex(this.btnPCMSort, 0);
			this.Controls.SetChildIndex(this.btnRelease8, 0);
			this.Controls.SetChildIndex(this.btnRelease9, 0);
			this.Controls.SetChildIndex(this.lblCol8, 0);
			this.Controls.SetChildIndex(this.lblCol9, 0);
			this.Controls.SetChildIndex(this.btnBiometricID, 0);
			this.Controls.SetChildIndex(this.lblBiometricID, 0);
			this.Controls.SetChildIndex(this.btnPrintReceipt, 0);
			this.Controls.SetChildIndex(this.lblPrintReceipt, 0);
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Kiosk view transition interface methods and event handlers
		/// <summary>
		/// Called after the view is made active.
		/// </summary>
		public override void KioskViewActivated()
		{
			// The resume of paused orders is tried first. The order view is switched to active
			// orders before the base activation runs, so the shared controller already matches
			// this screen.
			checkForPausedOrders();
			MyController.OrderView = DPSOrderView.ActiveOrders;
			
			base.KioskViewActivated();
			// ActivateView runs after the base activation, so its layout and column setup are
			// applied on top of whatever the base has done.
			ActivateView();
		}

		/// <summary>
		/// Rebuilds the screen from the controller's current settings: the column set, row
		/// visibility, date header, bottom button layout and horizontal scroll controls. It does
		/// nothing until the application reports that it is initialized.
		/// </summary>
		private void ActivateView()
		{
			try
			{
				if (MyBaseController.IsApplicationInitialized)
				{
					// Create the list of the output hosts that this station is connected to.
					m_FulfillmentHelper.InitializeColumnInfo();

					// The column set may have changed, so scrolling restarts at column 0. Rows are
					// hidden here, and RefreshView makes each populated row visible again.
					m_nFirstColumn = 0;
					for (int position = 0;  position < this.m_nDisplayItems;  position++)
					{
						m_arrListItems[position].Visible = false;
						m_arrListItems[position].OrderView = DPSOrderView.ActiveOrders;
					}

					// The promised-time sort button needs both the active-orders view and the
					// promised-time setting. Both callers set the view just before this, so in
					// practice the setting decides.
					btnPCMSort.Visible = (MyController.OrderView == DPSOrderView.ActiveOrders) 
						&& Velneto.DPS.AppObjects.SetupPCMHelper.EnablePromisedTime;

					// Update time display text and the displayed time field
					if (Velneto.DPS.AppObjects.SetupPCMHelper.EnablePromisedTime)
					{
						// With promised time enabled, the date header text and the controller's
						// time field switch together. Otherwise both go back to delivery date.
						btnDate.TextDatabaseKey = "FormManageOrders.lblPromisedTime";
						MyController.TimeField = DPSTimeFields.PromisedTime;
					}
					else
					{
						btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
						MyController.TimeField = DPSTimeFields.DeliveryDate;
					}

					// Biometric ID button visibility and location
					int x = this.btnBiometricID.Location.X;
					int labelx = this.lblBiometricID.Location.X;
					// The slot step is the horizontal distance between the print-label and
					// biometric buttons. With the layout positions 431 and 311 the step is 120,
					// and the labels at 397 and 277 give the same step.
					int lablex_PrintLabelDiff = (this.btnPrintLabel.Location.X - this.btnBiometricID.Location.X);
					int textx_PrintLabelDiff = (this.lblPrintLabel.Location.X - this.lblBiometricID.Location.X);
					// Buttons are packed left to right starting at the biometric slot, and each
					// visible button advances x by one step. For example, with biometric hidden
					// and print label shown, print label goes to 311 and the receipt button to
					// 431. With biometric shown, they go to 431 and 551.
					if (MyController.ShowBiometricIDBtn)
					{
						this.btnBiometricID.Visible = true;
						this.lblBiometricID.Visible = true;
						x += lablex_PrintLabelDiff;
						labelx += textx_PrintLabelDiff;
					}
					else
					{
						this.btnBiometricID.Visible = false;
						this.lblBiometricID.Visible = false;
					}
					
					// Print Label button visibility and location
					if (MyController.ShowPrintLabelBtn())
					{
						// The button and its caption label move together but keep their own Y
						// positions.
						this.btnPrintLabel.Location = new Point(x, this.btnPrintLabel.Location.Y);
						this.lblPrintLabel.Location = new Point(labelx, this.lblPrintLabel.Location.Y);
						this.btnPrintLabel.Visible = true;
						this.lblPrintLabel.Visible = true;
						// The print-label caption key comes from the controller, so the same
						// button can carry different label text.
						this.lblPrintLabel.DatabaseKey = MyController.PrintLabelBtnLabel();
						x += lablex_PrintLabelDiff;
						labelx += textx_PrintLabelDiff;
					}
					else
					{
						this.btnPrintLabel.Visible = false;
						this.lblPrintLabel.Visible = false;
					}
					
					// Print Receipt button visbility and location
					if (MyController.ShowPrintReceiptBtn())
					{
						this.btnPrintReceipt.Location = new Point(x, this.btnPrintReceipt.Location.Y);
						this.lblPrintReceipt.Location = new Point(labelx, this.lblPrintReceipt.Location.Y);
						this.btnPrintReceipt.Visible = true;
						this.lblPrintReceipt.Visible = true;
					}
					else
					{
						this.btnPrintReceipt.Visible = false;
						this.lblPrintReceipt.Visible = false;
					}

					// The horizontal arrows, bar and tracker are shown only when there are more
					// columns than the nine slots. With nine or fewer columns, every column fits
					// and scrolling stays hidden.
					btnScrollLeft.Visible = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;
					btnScrollRight.Visible = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;
					scrollbarH.Visible = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;
					scrollTrackerH.Visible = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;
					scrollTrackerH.Enabled = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;

					// SetupColumns must run first so that RefreshView's release-button logic sees
					// the current slot skins. PositionHTracker then parks the tracker for first
					// column 0.
					SetupColumns();
					PositionHTracker();
					RefreshView();
				}
			}
			catch (Exception ex)
			{
				// A failure here leaves the form partly configured. It is only logged.
				m_log.LogErr("Exception occurred setting up the form for display. {0}", ex.ToString());
			}
		}

		/// <summary>
		/// Called after the view is removed from the active display and another view
		/// becomes active.
		/// </summary>
		public override void KioskViewSuspended()
		{
			// Only controllers that implement this form's extended interface are told the form is
			// being left. For any other controller, MyController2 is null.
			if (this.MyController2 != null)
			{
				this.MyController2.LeavingForm();
			}

			base.KioskViewSuspended();
		}

		/// <summary>
		/// Called after the view is made active when navigating in the reverse direction.
		/// </summary>
		public override void KioskViewReActivated()
		{
			// The simple-mode state saved by the biometric button is restored once on return. The
			// flag is then cleared, so later reactivations leave simple mode alone.
			if (m_bNeedToRestoreSimpleModeState)
			{
				SimpleModeHelper.Instance.SimpleModeOn = m_bSavedSimpleModeState;
				m_bNeedToRestoreSimpleModeState = false;
			}

			// Unlike first activation, this path does not repeat the paused-order check.
			MyController.OrderView = DPSOrderView.ActiveOrders;
			base.KioskViewReActivated();
			ActivateView();
		}
		#endregion Kiosk view transition interface methods and event handlers

		private void btnOrderNumber_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.OrderNumber);
		}

		/// <summary>
		/// The customer header sorts by name unless the configuration value equals "phone",
		/// ignoring case. A failed configuration read is logged and the name sort is kept.
		/// </summary>
		private void btnName_Click(object sender, System.EventArgs e)
		{
			DPSSortFields field = DPSSortFields.FirstLastName;
			try
			{
				string sSortType = Cfg.GetString("DPSManageOrders", "SortCustomerBy", "name");
				if (string.Compare(sSortType, "phone", true) == 0)
				{
					field = DPSSortFields.PhoneNumber;
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while accessing configuration for the order sorting. {0}",
					ex.ToString());
			}

			SortCollection(field);
		}

		private void btnN2RSource_Click(object sender, System.EventArgs e)
		{
			// The source header sorts orders by product name.
			SortCollection(DPSSortFields.ProductName);
		}

		private void btnDate_Click(object sender, System.EventArgs e)
		{
			// The date header always sorts by DeliveryDate. Promised-time sorting goes through
			// btnPCMSort.
			SortCollection(DPSSortFields.DeliveryDate);
		}

		private void btnPriority_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.Priority);
		}

		private void btnPCMSort_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.PromisedTime);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// The bottom action buttons forward to the base form's handlers, which act on the
			// current selection.
			DeleteActiveOrderButtonClicked();
		}

		private void btnTopQueue_Click(object sender, System.EventArgs e)
		{
			TopQueueButtonClicked();
		}

		private void btnPrintLabel_Click(object sender, System.EventArgs e)
		{
			PrintLabelButtonClicked();
		}

		private void btnPrintReceipt_Click(object sender, System.EventArgs e)
		{
			PrintReceiptButtonClicked();
		}

		private void btnPrintInvoice_Click(object sender, System.EventArgs e)
		{
			PrintInvoiceButtonClicked();
		}

		//
		// Event handlers for the scroll buttons on the list items
		//


		private void dpsOrderListItemCtrl1_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			// Each row handler passes an absolute order index: the row's offset plus m_nFirstItem.
			// The selection therefore stays correct after vertical scrolling. For example, with
			// m_nFirstItem at 18, the third row selects order 20.
			ListboxScrollBtnClicked( m_nFirstItem , e.ScrollRight );
		}

		private void dpsOrderListItemCtrl2_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			ListboxScrollBtnClicked( m_nFirstItem + 1 , e.ScrollRight );
		}

		private void dpsOrderListItemCtrl3_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			ListboxScrollBtnClicked( m_nFirstItem + 2 , e.ScrollRight );
		}

		private void dpsOrderListItemCtrl4_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			ListboxScrollBtnClicked( m_nFirstItem + 3 , e.ScrollRight );
		}

		private void dpsOrderListItemCtrl5_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			ListboxScrollBtnClicked( m_nFirstItem + 4 , e.ScrollRight );
		}

		private void dpsOrderListItemCtrl6_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			ListboxScrollBtnClicked( m_nFirstItem + 5 , e.ScrollRight );
		}

		private void dpsOrderListItemCtrl7_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			ListboxScrollBtnClicked( m_nFirstItem + 6 , e.ScrollRight );
		}

		private void dpsOrderListItemCtrl8_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			ListboxScrollBtnClicked( m_nFirstItem + 7 , e.ScrollRight );
		}

		private void dpsOrderListItemCtrl9_OnScrollButtonClick( object sender, ScrollButtonEventArgs e )
		{
			ListboxScrollBtnClicked( m_nFirstItem + 8 , e.ScrollRight );
		}

		/// <summary>
		/// Selects the row's order, then jumps the columns to the second page (first column 9) or
		/// back to column 0, and redraws. Slots past the last column are hidden by SetupColumns and
		/// blanked by RefreshView. For example, with 12 columns, scrolling right shows columns 9 to
		/// 11 in slots 0 to 2.
		/// </summary>
		private void ListboxScrollBtnClicked( int nOrder , bool bScrollRight )
		{
			// Highlight this order
			SetOrderSelection( nOrder );

			// Scroll over to show next nine columns
			if ( bScrollRight )
			{
				m_nFirstColumn = m_nFulfillmentCols;
			}
			else
			{
				m_nFirstColumn = 0;
			}

			SetupColumns();
			PositionHTracker();
			RefreshView();
		}

		private void btnScrollRight_Click(object sender, System.EventArgs e)
		{
			// When slot 8 already shows the last column, the button disables itself instead of
			// scrolling. For example, 12 columns with first column 3 shows columns 3 to 11, and 3
			// + 9 >= 12 stops the scroll.
			if (m_nFirstColumn + m_nFulfillmentCols >= m_FulfillmentHelper.NumberOfColumns)
			{
				btnScrollRight.Enabled = false;
				return;
			}
			// Scrolls one column per click. The three calls that follow are the standard redraw
			// sequence used after every scroll.
			m_nFirstColumn++;
			SetupColumns();
			PositionHTracker();
			RefreshView();
		}

		private void btnScrollLeft_Click(object sender, System.EventArgs e)
		{
			// At column 0 the button disables itself and nothing moves.
			if (m_nFirstColumn <= 0)
			{
				btnScrollLeft.Enabled = false;
				return;
			}
			// After stepping back, if fewer than nine columns would remain in view, m_nFirstColumn
			// is pulled back to NumberOfColumns − 9. This happens, for example, after a row's
			// scroll button jumped to 9. With 12 columns, 9 − 1 = 8 leaves 4 columns, so it
			// becomes 3.
			m_nFirstColumn--;

			// can't scroll left if there are not enough columns to warrant it
			if (m_FulfillmentHelper.NumberOfColumns - m_nFirstColumn < m_nFulfillmentCols)
				m_nFirstColumn = m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols;

			SetupColumns();
			PositionHTracker();
			RefreshView();
		}

		/// <summary>
		/// Starts a tracker drag by recording the cursor's screen X. With nine or fewer columns
		/// there is nothing to scroll, so no drag starts.
		/// </summary>
		private void scrollTrackerH_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (m_FulfillmentHelper.NumberOfColumns <= m_nFulfillmentCols)
				{
					return;
				}
		
				// The drag uses screen coordinates because the tracker moves under the mouse,
				// which would shift coordinates measured relative to the tracker.
				m_nMouseX = Cursor.Position.X;
				m_bHScrolling = true;
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while handling a mouse down event on the horizontal scroll tracker. {0}",
					ex.ToString());
				m_bHScrolling = false;
			}
		}
        
		/// <summary>
		/// Ends a drag by converting the tracker's left edge into a first column, then redraws. The
		/// redraw snaps the tracker to that column's exact position.
		/// </summary>
		private void scrollTrackerH_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!m_bHScrolling)
			{
				return;
			}

			try{
				m_nMouseX = 0;
				m_bHScrolling = false;

				int iNewFirst = 0;
		
				// The track is split into NumberOfColumns − 9 + 1 equal bands. In the layout, the
				// space is 1685 − 917 − 44 = 724. For 12 columns that gives 4 bands of 181, so a
				// left edge of 1159 gives (1159 − 917) / 181 = 1.3, truncated to column 1.
				int nRangeDiff = m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols + 1;
				int iScrollSpace = btnScrollRight.Left - btnScrollLeft.Right - scrollTrackerH.Width;
				if (nRangeDiff > 0)
				{
					float iScrollIncrement = (float)iScrollSpace / nRangeDiff;
					iNewFirst = (int)((scrollTrackerH.Left - btnScrollLeft.Right) / iScrollIncrement);
					// The last band maps one past the final start column, so the result is capped
					// at NumberOfColumns − 9. For 12 columns, a left edge of 1642 gives 4, which
					// is capped to 3.
					if (iNewFirst > m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols)
						iNewFirst = m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols;
				}
				if (iNewFirst != m_nFirstColumn)
					m_nFirstColumn = iNewFirst;
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while handling a mouse up event on the horizontal scroll tracker. {0}",
					ex.ToString());
			}

			// The redraw runs even if the conversion threw. In that case the tracker is
			// repositioned from the unchanged m_nFirstColumn.
			SetupColumns();
			PositionHTracker();
			RefreshView();
		}
		
		/// <summary>
		/// Moves the tracker by the cursor's horizontal change since the last event, clamped
		/// between the arrows. Its right edge stops at the right arrow's left edge, and its left
		/// edge stays one pixel past the left arrow.
		/// </summary>
		private void scrollTrackerH_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!m_bHScrolling)
			{
				return;
			}

			try
			{
				int xCur = Cursor.Position.X;
				int nDeltaX = xCur - m_nMouseX;
				if (scrollTrackerH.Right + nDeltaX > btnScrollRight.Left)
				{
					scrollTrackerH.Left = btnScrollRight.Left - scrollTrackerH.Width;
				}
				else if (scrollTrackerH.Left + nDeltaX <= btnScrollLeft.Right)
				{
					scrollTrackerH.Left = btnScrollLeft.Right + 1;
				}
				else
				{
					scrollTrackerH.Left += nDeltaX;
				}
				// Storing the current X makes each move incremental, so cursor movement past a
				// clamp is dropped rather than saved up.
				m_nMouseX = xCur;
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while handling a mouse move event on the horizontal scroll tracker. {0}",
					ex.ToString());
				m_bHScrolling = false;
			}
		}
        
		/// <summary>
		/// Places the tracker in proportion to m_nFirstColumn over NumberOfColumns − 9 steps. In
		/// the layout, 12 columns give steps of 724 / 3 ≈ 241.3. First column 1 then puts the left
		/// edge at 918 + 241 = 1159, which the mouse-up conversion maps back to 1.
		/// </summary>
		private void PositionHTracker()
		{
			try
			{
				int diff = m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols;
				// When every column fits, the tracker is parked at the left end.
				if (diff <= 0)
				{
					scrollTrackerH.Left = btnScrollLeft.Right + 1;
					return;
				}
				float scrollIncrements = (float)(btnScrollRight.Left - btnScrollLeft.Right - scrollTrackerH.Width) / diff;
				scrollTrackerH.Left = (int)(btnScrollLeft.Right + 1 + m_nFirstColumn * scrollIncrements);
				// The last column lands on or past the right limit and is pinned there. For
				// example, 918 + 3 × 241.3 = 1642, which is at least 1685 − 44, so the left edge
				// becomes 1642.
				if (scrollTrackerH.Left >= btnScrollRight.Left - scrollTrackerH.Width)
					scrollTrackerH.Left = btnScrollRight.Left - scrollTrackerH.Width + 1;
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while positioning the horizontal scroll tracker. {0}", ex.ToString());
			}
		}
        
		/// <summary>
		/// A click on the bar outside the tracker steps one column toward the click. It goes
		/// through the arrow handlers, so their edge checks apply. A click over the tracker does
		/// nothing, and any drag in progress is cancelled first.
		/// </summary>
		private void scrollbarH_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_nMouseX = 0;
				m_bHScrolling = false;

				// The cursor is converted to form coordinates because the arrow and tracker bounds
				// are relative to the form.
				Point ptClick = this.PointToClient(Cursor.Position);
				if (ptClick.X > btnScrollLeft.Right && ptClick.X < scrollTrackerH.Left)
					btnScrollLeft_Click(this, null);
				else if (ptClick.X > scrollTrackerH.Right && ptClick.X < btnScrollRight.Left)
					btnScrollRight_Click(this, null);
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while handling a mouse click on the horizontal scroll bar. {0}",
					ex.ToString());
			}
		}

		//
		//	Handlers for all of the release buttons
		//

		private void btnRelease1_Click(object sender, System.EventArgs e)
		{
			// Release button N passes slot N − 1. HandleReleaseButtonClick adds m_nFirstColumn to
			// get the column.
			HandleReleaseButtonClick( 0 );
		}
		
		private void btnRelease2_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 1 );
		}
		
		private void btnRelease3_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 2 );
		}

		private void btnRelease4_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 3 );
		}
		
		private void btnRelease5_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 4 );
		}
		
		private void btnRelease6_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 5 );
		}
		
		private void btnRelease7_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 6 );
		}

		private void btnRelease8_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick(7);
		}

		private void btnRelease9_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick(8);
		}

		/// <summary>
		/// Acts on the column shown in this slot. A confirm-media column marks its poster or
		/// enlargement printer as releasing. Otherwise, the single selected order is released,
		/// approved, transitioned or opened for editing, depending on the column's release type.
		/// </summary>
		private void HandleReleaseButtonClick( int iColumn )
		{
			try
			{
				// For example, with first column 3, slot 2 (btnRelease3) acts on column 5. A
				// missing column ends the click quietly.
				ColumnInfo colInfo = m_FulfillmentHelper.GetColumnInfo(iColumn + m_nFirstColumn);
				if (colInfo == null)
				{
					return;
				}

				if (MyController.NeedConfirmButtonNotRelease(colInfo))
				{
					// A poster printer takes precedence over enlargement printers. The poster
					// branch returns without refreshing, while the enlargement branch refreshes
					// first. A confirm column with neither kind of printer falls through to the
					// normal release path.
					if (colInfo.PosterLP != null && colInfo.PosterLP.Length > 0)
					{
						PosterLPHelper.SetLPReleasing(colInfo.PosterLP, true);
						return;
					}
					else if (colInfo.EnlargementLPs != null && colInfo.EnlargementLPs.Length > 0)
					{
						PosterLPHelper.SetLPReleasing(colInfo.EnlargementLPs, true);
						RefreshView();
						return;
					}
				}

				// Releasing needs exactly one selected order. Otherwise the click is ignored.
				int orderIndex = m_cSelected.GetSingleSelectedOrder();
				if (orderIndex < 0)
				{
					return;
				}

				DPSOrderInfo info = MyController.GetOrderInfo(orderIndex);
				info.DeleteCubeOrderAttribute();

				switch( colInfo.ReleaseType )
				{
					// A media-out release first clears every releasing flag in this column's
					// printer family (poster or enlargement), then clears the alarm.
					case DPSReleaseTypes.MediaOut:
						if (colInfo.PosterLP != null && colInfo.PosterLP.Length > 0)
						{
							PosterLPHelper.SetAllPosterLPsNotReleasing();
						}
						if (colInfo.EnlargementLPs != null && colInfo.EnlargementLPs.Length > 0)
						{
							PosterLPHelper.SetAllEnlargementLPsNotReleasing();
						}


						string columnName = colInfo.Name;
						if (Cfg.GetBool("DPSManageOrders", "EnablePrinterSwitch", false)
							&& columnName == "LargePrints" || columnName.Equals("WrappingPaperPosters") || columnName.Equals("BoardPosters") )
						{
							// Use a standard presentation here, since the Help button is not needed
							APEXMessageBox msgBox = new APEXMessageBox();
							msgBox.LabelDatabaseKeys = "Common.OK";
							msgBox.ButtonDatabaseKeys = "DialogXL.Button.OK";
							msgBox.BackgroundDatabaseKey = "DialogXL.Background.Alert";
							msgBox.TopMost = true;
							// Wrapping-paper and board-poster columns get their own removal
							// message, and any other column reaching this dialog gets the
							// printer-switch message. The dialog is modal and its answer is not
							// used.
							if (columnName.Equals("WrappingPaperPosters"))
							{
								msgBox.MessageDatabaseKey = "FormManageOrders.msgRemoveWrappingPaper";
							}
							else if (columnName.Equals("BoardPosters"))
							{
								msgBox.MessageDatabaseKey = "FormManageOrders.msgRemoveBoardPoster";
							}
							else
							{
								msgBox.MessageDatabaseKey = "FormManageOrders.msgSwitchPrinter";
							}
							msgBox.ShowDialog();
						}

						// The column's configured release alarms are cleared for this order with
						// response 0.
						MyController.ClearButtonAlarm(MyController.GetOrderInfo(orderIndex), colInfo, colInfo.ReleaseAlarms, 0);
						break;
					case DPSReleaseTypes.Approval:
						// If the order is waiting for approval, approval will handle it 
						// otherwise a transition may need to be done
						if (info.WaitingApproval)
						{
							MyController.ApproveOrder(orderIndex);
						}
						else
						{
							MyController.TransitionOrder(orderIndex, colInfo);
						}
						break;
					case DPSReleaseTypes.Transition:
						MyController.TransitionOrder(orderIndex, colInfo);
						break;
					case DPSReleaseTypes.GotoEdit:
						MyController.EditOrder(orderIndex);
						break;
				}
				// Each handled release type ends with a redraw, so the buttons and icons reflect
				// the order's new state.
				RefreshView();
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while determining whether to release an output device or approve the order for column {0}. {1}",
					iColumn.ToString(), ex.ToString());
			}
		}

		/// <summary>
		/// The simple-mode counterpart of the poster confirm branch. Only for a poster column that
		/// needs confirmation does it mark the poster printer unavailable in the simple alert
		/// handler and set that printer as releasing. Other columns are ignored.
		/// </summary>
		private void HandleSimpleModeRelease(ColumnInfo columnInfo)
		{
			try
			{
				if (columnInfo != null && MyController.NeedConfirmButtonNotRelease(columnInfo) && columnInfo.PosterLP != null && columnInfo.PosterLP.Length > 0)
				{
					Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.PosterPrinterIsAvailable = false;
					PosterLPHelper.SetLPReleasing(columnInfo.PosterLP, true);
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while handling a simple mode alert for confirming poster media. {0}",
					ex.ToString());
			}
		}

        /// <summary>
        /// Saves the current simple-mode state and forces simple mode on before switching to the
        /// biometric photo task. KioskViewReActivated restores the saved value when navigation
        /// returns here.
        /// </summary>
        private void btnBiometricID_Click(object sender, System.EventArgs e)
		{
			// Save the Simple Mode state
			m_bSavedSimpleModeState = SimpleModeHelper.Instance.SimpleModeOn;
			m_bNeedToRestoreSimpleModeState = true;
			SimpleModeHelper.Instance.SimpleModeOn = true;

			MyController.SwitchTasks(DPSTask.BiometricIDPhoto);
		}
		
		protected override void OnInvalidated( System.Windows.Forms.InvalidateEventArgs e )	
		{
			// Every invalidation triggers a full refresh. RefreshView returns at once when the
			// display is not active, which keeps this cheap while off screen.
			RefreshView();

			base.OnInvalidated (e);
		}

		private void OnClearAlarm(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			if (this.InvokeRequired == true)
			{
				// Posts the call to the UI thread without waiting, and clears with response choice
				// 0.
				this.BeginInvoke(new Velneto.DPS.SimpleAlerts.SimpleAlertHandler.ClearAlarmEvent(OnClearAlarm), 
					alarm, 0);
				return;
			}

			OnClearAlarm(alarm, 0);
		}

		private void OnClearAlarm(ALARMOBJECTSLib.IEpxAlarm alarm, int nResponseChoice)
		{
			// Event came in on a different thread.  This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				this.Invoke(new Velneto.DPS.SimpleAlerts.SimpleAlertHandler.ClearAlarmEvent(OnClearAlarm), 
					alarm, nResponseChoice);
				return;
			}

			// Runs on the UI thread and passes the response choice through unchanged.
			MyController.ClearAlarm(alarm, nResponseChoice);
		}

		private void OnClearAlert(Velneto.DPS.SimpleAlerts.AlertMessageInfo alert)
		{
			// Event came in on a different thread.  This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				this.Invoke(new Velneto.DPS.SimpleAlerts.SimpleAlertHandler.ClearAlertEvent(OnClearAlert), 
					alert);
				return;
			}

			// For a poster column, the order number and column label are recorded as the last
			// poster release before the confirm step runs.
			if (alert.AlertColumnInfo.PosterLP != null && alert.AlertColumnInfo.PosterLP.Length > 0)
			{
				Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.LastPosterOrderReleased = alert.OrderNumber;
				Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.LastPosterColumnReleased = alert.AlertColumnInfo.LabelKey;
			}
			HandleSimpleModeRelease(alert.AlertColumnInfo);
		}

		/// <summary>
		/// A hard cast: a controller of another type throws here on first use. Every controller
		/// call in this class goes through this property.
		/// </summary>
		private FormManageOrdersBase.IController MyController
		{
			get
			{
				return (FormManageOrdersBase.IController)this.Controller;
			}
		}

		/// <summary>
		/// A soft cast: it is null when the controller does not implement LeavingForm.
		/// </summary>
		private IController MyController2
		{
			get
			{
				return this.Controller as IController;
			}
		}

		/// <summary>
		/// Assigns columns to the nine slots starting at m_nFirstColumn. Each slot is hidden first,
		/// then its header and button are shown and skinned only for an existing, enabled column.
		/// For example, with 12 columns and first column 9, slots 3 to 8 stay hidden.
		/// </summary>
		private void SetupColumns()
		{
			try
			{
				for (int i = 0; i < m_nFulfillmentCols; i++)
				{
					m_arrLblColumns[i].Visible = false;
					m_arrBtnRelease[i].Visible = false;

					int firstIndex = i + m_nFirstColumn;
					if (firstIndex < m_FulfillmentHelper.NumberOfColumns)
					{
						ColumnInfo columnInfo = (ColumnInfo)m_FulfillmentHelper.GetColumnInfo(firstIndex);
						if (columnInfo != null && columnInfo.Enabled)
						{
							m_arrLblColumns[i].Visible = true;
							// Labels flagged for metric translation get a metric or English key
							// from MediaSupport. Other labels use the key as configured.
							m_arrLblColumns[i].TextDatabaseKey = columnInfo.NeedsMetricTranslation
								? MediaSupport.Instance.GetMetricOrEnglishKey(columnInfo.LabelKey) : columnInfo.LabelKey;
							m_arrLblColumns[i].RefreshBackground();

							// A release column is lit unless a matching printer entry says
							// otherwise. For each PrinterReleaseList pair whose key is a
							// destination of this column, lit becomes the inverse of the pair's
							// value. The last matching pair in enumeration order therefore
							// decides, and no match leaves the column lit.
							bool bReleaseLit = columnInfo.RequiresRelease;
							if (bReleaseLit)
							{
								foreach(KeyValuePair<string, bool> pair in MyController.PrinterReleaseList)
								{
									if (columnInfo.HasDestination(pair.Key))
									{
										bReleaseLit = !pair.Value;
									}
								}
							}
							else
							{
								// A column that needs no release shows a button only when the
								// controller wants a confirm-media button instead.
								bReleaseLit = MyController.NeedConfirmButtonNotRelease(columnInfo);
							}

							m_arrBtnRelease[i].Visible = bReleaseLit; 
							if (bReleaseLit)
							{
								// The skin follows the release type. Media-out shows either the
								// confirm skin with the column's confirm label or the plain
								// release skin. Go-to-edit shows an edit caption. Every other type
								// gets the barcode skin, a blank caption and the name btnPackage
								// plus the slot index.
								switch( columnInfo.ReleaseType )
								{
									case DPSReleaseTypes.MediaOut:
										if (MyController.NeedConfirmButtonNotRelease(columnInfo))
										{
											m_arrBtnRelease[i].DatabaseKey = "FormManageOrders.btnConfirmMedia";
											m_arrBtnRelease[i].TextDatabaseKey = columnInfo.NeedsMetricTranslation
												? MediaSupport.Instance.GetMetricOrEnglishKey(columnInfo.ConfirmLabelKey) : columnInfo.ConfirmLabelKey;
										}
										else
										{
											m_arrBtnRelease[i].DatabaseKey = "FormManageOrders.btnSmallRelease";
											m_arrBtnRelease[i].TextDatabaseKey = "FormManageOrders.lblRelease";
										}
										break;
									case DPSReleaseTypes.GotoEdit:
										m_arrBtnRelease[i].DatabaseKey = "FormManageOrders.btnSmallRelease";
										m_arrBtnRelease[i].TextDatabaseKey = "FormManageOrders.lblEditOrder";
										break;
									default:
										m_arrBtnRelease[i].DatabaseKey = "FormManageOrders.btnReleaseWithBarcode";
										m_arrBtnRelease[i].TextDatabaseKey = " ";
										m_arrBtnRelease[i].Name = "btnPackage" + i.ToString();
										break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while setting up the columns. {0}", ex.ToString());
			}
		}

		/// <summary>
		/// Refreshes the view with the latest order information available.
		/// </summary>
		protected override void RefreshView()
		{	
			// Nothing is drawn while this view is not displayed. OnInvalidated and the alarm
			// handlers rely on this guard.
			if (!DisplayActive) return;

			// The elapsed time is traced after every refresh, including one that failed.
			DateTime DTStart = DateTime.Now;
			
			base.RefreshView();
			try
			{
				// Delete works on any non-empty selection, and top-of-queue needs exactly one
				// selected order. Print label and print receipt ask the controller using the
				// single-selection index, and are updated only while ActivateView has them
				// visible.
				btnDelete.Enabled = (m_cSelected.CountSelected > 0);
				
				int singleSelection = m_cSelected.GetSingleSelectedOrder();
				if(btnTopQueue.Visible) btnTopQueue.Enabled = (m_cSelected.CountSelected == 1);

				if(btnPrintLabel.Visible) btnPrintLabel.Enabled = MyController.EnablePrintLabelBtn(singleSelection);

				if(btnPrintReceipt.Visible) btnPrintReceipt.Enabled = MyController.EnablePrintReceiptBtn(singleSelection);

				//
				//	setup print buttons
				//

				for( int i = 0; i < m_nFulfillmentCols; i++ )
				{
					// ReleaseButtonEnabled can also change a button's skin and visibility, so it
					// must run after SetupColumns has skinned the slots.
					m_arrBtnRelease[i].Enabled = ReleaseButtonEnabled( i );
				}

				//
				//	setup sort button highlights
				//
				
				btnOrderNumber.Hilighted = false;
				btnName.Hilighted = false;
				btnN2RSource.Hilighted = false;
				btnDate.Hilighted = false;
				btnPriority.Hilighted = false;
				btnPCMSort.Hilighted = false;

				// Only the current sort field's header is highlighted, and both name sorts
				// highlight the customer header. The priority and date buttons also get a Name
				// ending in _Ascending or _Descending, based on m_bAscendingSort.
				switch( MyController.SortField )
				{
					case DPSSortFields.OrderNumber:
						HilightButton( btnOrderNumber );
						break;
					case DPSSortFields.Priority:
						HilightButton( btnPriority );
						if ( m_bAscendingSort )
						{
							btnPriority.Name = "btnPriority_Ascending";
						}
						else
						{
							btnPriority.Name = "btnPriority_Descending";
						}
						break;
					case DPSSortFields.FirstLastName:
						HilightButton( btnName );
						break;
					case DPSSortFields.PhoneNumber:
						HilightButton( btnName );
						break;
					case DPSSortFields.DeliveryDate:
						HilightButton( btnDate );
						if ( m_bAscendingSort )
						{
							btnDate.Name = "btnDate_Ascending";
						}
						else
						{
							btnDate.Name = "btnDate_Descending";
						}
						break;
					case DPSSortFields.ProductName:
						HilightButton( btnN2RSource );
						break;
					case DPSSortFields.PromisedTime:
						HilightButton( btnPCMSort );
						break;
				}

				// Arrow enablement is recomputed on every refresh: left while the first column is
				// above 0, right while columns remain beyond slot 8.
				btnScrollLeft.Enabled = m_nFirstColumn > 0;
				btnScrollRight.Enabled = m_nFirstColumn + m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;

				//
				// for each list item...
				//
				
				for( int i = 0; i < m_nDisplayItems; i++ )
				{
					// Rows past the end of the order count are not touched by this loop.
					if( i + m_nFirstItem < MyController.GetOrderCount() )
					{
						DPSOrderInfo info = null;
						try
						{
							info = MyController.GetOrderInfo(i + m_nFirstItem);
							if (info == null)
							{
								m_log.LogWarn("Couldn't get order information for order number = {0}.",
									i + m_nFirstItem);
								continue;
							}
							// Orders with an active ReadyPickup task are neither filled in nor
							// made visible by this loop.
							if ( !info.IsTaskActive( "ReadyPickup" ) )
							{
								// Each row's left and right scroll hints summarize the hidden
								// columns on that side. Disabled means there are none, Enabled
								// means some exist, and Active means one is not started,
								// processing, start-pending, completed or released. Priority means
								// one is release-pending, and once set, Priority is never lowered.
								DPSScrollToStates leftScroll = DPSScrollToStates.Disabled;
								DPSScrollToStates rightScroll = DPSScrollToStates.Disabled;
									
								//
								//	set the icon states for this order
								//
								try
								{
									// Every column is evaluated, visible or not, so the hints can
									// see the hidden ones, but only visible columns are drawn.
									for (int position = 0;  position < m_FulfillmentHelper.NumberOfColumns;  position++)
									{
										ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo(position);

										DPSFulfillmentIconStates state = DPSFulfillmentIconStates.MediaNotNeeded;

										Hashtable orderTasks = info.Tasks;

										// A column not routed to this order stays MediaNotNeeded.
										// A routed column takes its state from the order's tasks
										// and the controller's IsCDorDVDWriting result. A waiting
										// release then overrides either state.
										if (IsColumnDestinationForOrder(info, columnInfo))
										{
											state = columnInfo.GetIconState(orderTasks, MyController.IsCDorDVDWriting(info.OrderID));
										}

										if( MyController.IsOrderWaitingRelease( info.OrderID , columnInfo ) )
										{
											state = DPSFulfillmentIconStates.ReleasePending;
										}

										// Columns left of the window update only the left hint. A
										// continue inside the switch moves to the next column
										// without drawing this one.
										if ( position < m_nFirstColumn )
										{
											if (leftScroll == DPSScrollToStates.Disabled)
											{
												leftScroll = DPSScrollToStates.Enabled;
											}
											if (leftScroll == DPSScrollToStates.Priority)
											{
												continue; // already at highest priority
											}
											switch( state )
											{
											case DPSFulfillmentIconStates.ReleasePending:
												leftScroll = DPSScrollToStates.Priority;
												continue; // this is the highest priority, no need to check more
											case DPSFulfillmentIconStates.NotStarted:
											case DPSFulfillmentIconStates.Processing:
											case DPSFulfillmentIconStates.StartPending:
											case DPSFulfillmentIconStates.Completed:
											case DPSFulfillmentIconStates.Released:
												leftScroll = DPSScrollToStates.Active;
												continue;
											default:
												continue; // not a significant enough state to change the priority
											}
										}

										// Columns right of the window update the right hint in the
										// same way.
										if ( position >= m_nFirstColumn + m_nFulfillmentCols )
										{
											if (rightScroll == DPSScrollToStates.Disabled)
											{
												rightScroll = DPSScrollToStates.Enabled;
											}
											if (rightScroll == DPSScrollToStates.Priority)
											{
												continue; // already at highest priority
											}
											switch( state )
											{
											case DPSFulfillmentIconStates.ReleasePending:
												rightScroll = DPSScrollToStates.Priority;
												continue; // this is the highest priority, no need to check more
											case DPSFulfillmentIconStates.NotStarted:
											case DPSFulfillmentIconStates.Processing:
											case DPSFulfillmentIconStates.StartPending:
											case DPSFulfillmentIconStates.Completed:
											case DPSFulfillmentIconStates.Released:
												rightScroll = DPSScrollToStates.Active;
												continue;
											default:
												continue; // not a significant enough state to change the priority
											}
										}

										// A start-pending column is shown as Paused when any of
										// the order's products routed to it has a paused output
										// device.
										if (DPSFulfillmentIconStates.StartPending == state
											&& IsOutputPaused(info, columnInfo))
										{
											state = DPSFulfillmentIconStates.Paused;
										}

										//
										// If the order hasn't started any fulfillment and it's flagged paused, then
										//   we need to check to see if it's paused, or just not started...
										//
										if( info.OrderNotStarted && DPSFulfillmentIconStates.NotStarted == state)
										{
											// For an order that has not started, the
											// InactiveOrderIcon setting picks the icon:
											// PausedOrder, PausedDevice (shown as Paused), or any
											// other value to keep NotStarted. The setting is read
											// again for each such column on every refresh.
											string sInactiveIcon = Cfg.GetString("DPSManageOrders", "InactiveOrderIcon", "");

											if (sInactiveIcon.Equals("PausedOrder"))
											{
												state = DPSFulfillmentIconStates.PausedOrder;
											}
											else if (sInactiveIcon.Equals("PausedDevice"))
											{
												state = DPSFulfillmentIconStates.Paused;
											}
										}			

										//
										//	If pickup, and waiting, completion then switch to completed
										//
										string pymtMethod = MyController.GetPaymentMethod(info.OrderID);
										// A capture column that is release-pending for an order
										// paid at the kiosk is shown as Pickup instead. Pickup
										// columns keep their existing label.
										if ((columnInfo.LabelKeyNoHyphen.Equals("FormManageOrders.lblCapture"))&&
											(pymtMethod.Equals("Paid@Kiosk"))&&
											(state == DPSFulfillmentIconStates.ReleasePending))
										{
											state = DPSFulfillmentIconStates.Pickup;
										}

										// Slot equals column minus first column. For example,
										// column 5 with first column 3 is drawn in slot 2.
										m_arrListItems[i].SetIconState(
											position - m_nFirstColumn, 
											state,
											info.GetExceptionStatus(SetupPCMHelper.EnablePromisedTime));

										//
										//	Setup the labels below the icons
										//

										if( DPSFulfillmentIconStates.Pickup != state )
										{
											if ( IsColumnDestinationForOrder( info , columnInfo ) )
											{
												DisplayTaskLabel(i, info, position - m_nFirstColumn);
											}
											else
											{
												m_arrListItems[i].SetIconLabel( position - m_nFirstColumn , "" );
											}
										}
									}

									// Blanks the slots past the last column. For example, 12
									// columns with first column 9 leaves slots 3 to 8 empty. With
									// first column 0 the loop starts at 12 and does nothing.
									for (int position = m_FulfillmentHelper.NumberOfColumns - m_nFirstColumn;  position < m_nFulfillmentCols;  position++)
									{
										m_arrListItems[i].SetIconState(position, DPSFulfillmentIconStates.MediaNotNeeded, DPSExceptionStatus.NonException);
										m_arrListItems[i].SetIconLabel(position, "");
									}
								}
								catch(Exception ex)
								{
									// A failure part way through a row is logged, and the row is
									// still shown with the hints gathered so far.
									m_log.LogErr("Exception occurred while determining the current tasks for order with id {0}. {1}",
										info.OrderID, ex.ToString());
								}

								m_arrListItems[i].LeftScrollState = leftScroll;
								m_arrListItems[i].RightScrollState = rightScroll;
								m_arrListItems[i].Visible = true;
							}
						} 
						catch (Exception ex)
						{
							// The log shows the order number if its info was read, or the absolute
							// list index otherwise.
							m_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}",
								(info != null ? (object)info.OrderNumber : i + m_nFirstItem), ex.ToString());
						}
					}
				}
			} 
			catch (Exception ex)
			{
				m_log.LogErr("An error occurred while refreshing the manage orders form. {0}", ex.ToString());
			}			
			TimeSpan linesExecutedTime = DateTime.Now - DTStart;
			System.Diagnostics.Trace.WriteLine( string.Format( "Active Orders: RefreshView took {0} seconds.", linesExecutedTime.TotalSeconds ) );
		}

		/// <summary>
		/// Refreshes the view with the most current status messages.
		/// </summary>
		protected override void DisplayProgressUpdates()
		{
			// A lighter update than RefreshView. It redraws only the labels of visible rows whose
			// order has ProgressUpdated set, and only for visible columns. Icons and buttons are
			// untouched.
			try
			{
				for( int i = 0; i < m_nDisplayItems; i++ )
				{
					// Rows are filled top to bottom, so the first index past the order count ends
					// the pass.
					if( i + m_nFirstItem >= MyController.GetOrderCount() )
					{
						break;
					}

					DPSOrderInfo info = null;
					info = MyController.GetOrderInfo(i + m_nFirstItem);
					if (info == null)
					{
						m_log.LogWarn("Couldn't get order information for order number = {0}.",
							i + m_nFirstItem);
					}
					else if (info.ProgressUpdated)
					{
						for (int position = 0;  position < m_nFulfillmentCols;  position++)
						{
							// Slots past the last column get no label update.
							if (position + m_nFirstColumn < m_FulfillmentHelper.NumberOfColumns)
							{
								DisplayTaskLabel(i, info, position);
							}
						}
					}
				}
				// The flag on the whole order collection is reset after each pass.
				MyController.GetOrders().ProgressUpdated = false;
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while updating the displayed progress. {0}",
					ex.ToString());
			}
		}

		/// <summary>
		/// Builds the label under one icon: the output location, a newline if the location is
		/// non-empty, then the first usable progress figure from the column's tasks. nColumn is a
		/// slot number, and the column is nColumn + m_nFirstColumn.
		/// </summary>
		private void DisplayTaskLabel(int nRow, DPSOrderInfo order, int nColumn)
		{
			try
			{
				ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo(nColumn + m_nFirstColumn);
				if (!IsColumnDestinationForOrder(order, columnInfo))
				{
					m_arrListItems[nRow].SetIconLabel(nColumn, "");
					return;
				}

				string labelText = MyController.GetOutputLocation(order, columnInfo);
				if (labelText.Length > 0)
				{
					labelText += "\n";
				}

				// Progress is shown only for columns that display it and are not waiting for
				// release. Tasks are tried in column order, and the first one that is on the
				// order, neither pending nor complete, and yields text wins. For example, location
				// "Tray 2" and 3 of 10 parts gives "Tray 2", a newline, then the localized 3-of-10
				// text.
				if (columnInfo.DisplayProgress && !MyController.IsOrderWaitingRelease(order.OrderID, columnInfo))
				{
					for (int i = 0; i < columnInfo.NumberOfTasks; i++)
					{
						if (order.Tasks.ContainsKey(((TaskInfo)columnInfo.Tasks[i]).m_strTaskName))
						{
							DPSOrderTaskInfo taskInfo = (DPSOrderTaskInfo)order.Tasks[((TaskInfo)columnInfo.Tasks[i]).m_strTaskName];
							// Choose the task with an in progress state, not complete or pending states
							if (taskInfo.State != EpxTaskState.EPX_TASK_PENDING
								&& taskInfo.State != EpxTaskState.EPX_TASK_COMPLETE)
							{
								string progressText = "";
								// Percent is used when the task reports in percent. Zero percent
								// or zero parts gives empty text, so the next task is tried.
								if (taskInfo.UsingPercent && taskInfo.PercentComplete > 0)
								{
									progressText = LocalizeProgressString(taskInfo.PercentComplete);
								}
								else if (!taskInfo.UsingPercent && taskInfo.PartsComplete > 0
									&& taskInfo.PartsTotal > 0)
								{
									progressText = LocalizeProgressString(taskInfo.PartsComplete, taskInfo.PartsTotal);
								}

								// Combine together if progress was successfully calculated
								if (progressText.Length > 0)
								{
									labelText += progressText;
									break;
								}
							}
						}
					}
				}

				m_arrListItems[nRow].SetIconLabel(nColumn, labelText);
			}
			catch(Exception ex)
			{
				m_log.LogErr("Exception occurred while displaying the label for the icon in column {0} for order with ID {1}. {2}",
					nColumn.ToString(), order.OrderID.ToString(), ex.ToString());
			}
		}

		/// <summary>
		/// Only 1 to 99 percent produces text. For example, 45 becomes "45" followed by the
		/// localized percent sign, while 0 and 100 give an empty string.
		/// </summary>
		private string LocalizeProgressString(int nPercent)
		{
			string sProgress = "";
			try
			{
				if (nPercent > 0 && nPercent < 100)
				{
					string sPercent = MediaSupport.Instance.GetTextString("FormManageOrders.PercentSign");
					sProgress = nPercent.ToString() + sPercent;
				}
			}
			catch(Exception ex)
			{
				m_log.LogErr("Exception occurred while localizing a progress string. {0}", ex.ToString());
				sProgress = "";
			}

			return sProgress;
		}

		/// <summary>
		/// Only 0 &lt; completed &lt; total produces text, formatted with the localized pattern
		/// taking completed then total. 10 of 10, or 0 of 10, gives an empty string.
		/// </summary>
		private string LocalizeProgressString(int nCompleted, int nTotal)
		{
			string sProgress = "";
			try
			{
				if (nCompleted > 0 && nCompleted < nTotal)
				{
					sProgress = string.Format(MediaSupport.Instance.GetTextString("FormManageOrders.XOutOfYFormat"),
						nCompleted.ToString(), nTotal.ToString());
				}
			}
			catch(Exception ex)
			{
				m_log.LogErr("Exception occurred while localizing a progress string. {0}", ex.ToString());
				sProgress = "";
			}

			return sProgress;
		}

		/// <summary>
		/// A column without destinations applies to every order. Otherwise, any product whose
		/// destination belongs to the column makes it apply. On an exception, the value reached so
		/// far is returned.
		/// </summary>
		private bool IsColumnDestinationForOrder(DPSOrderInfo order, ColumnInfo columnInfo)
		{
			bool bHasDest = true;
			
			try 
			{
				if (columnInfo.NumberOfDestinations > 0)
				{
					bHasDest = false;
					for (int i = 0; i < order.Products.Count; i++)
					{
						if (columnInfo.HasDestination(((DPSProductInfo)order.Products[i]).Destination))
						{
							bHasDest = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while determining whether or not this column has a destination that matches a destination for this order id = {0}. {1}",
					order, ex.ToString());
			}
			return bHasDest;
		}

		/// <summary>
		/// Returns true as soon as one product routed to this column has a paused output device. No
		/// products, no match or an exception give false.
		/// </summary>
		private bool IsOutputPaused(DPSOrderInfo order, ColumnInfo columnInfo)
		{
			try
			{
				for (int i = 0; i < order.Products.Count; i++)
				{
					DPSProductInfo info = (DPSProductInfo)order.Products[i];
					if (columnInfo.HasDestination(info.Destination)
						&& MyController.IsOutputDevicePaused(info.Destination))
					{
						return true;
					}
				}

			}
			catch (Exception ex)
			{
				m_log.LogErr("Exception occurred while determining the output device of an order with id {0}. {1}",
					order.OrderID, ex.ToString());
			}
			return false;
		}

		/// <summary>
		/// Decides whether slot iRelease's button is enabled. For confirm-media columns it also
		/// forces the confirm skin and makes the button visible. For other columns it reverts a
		/// leftover confirm skin before checking the selected order.
		/// </summary>
		private bool ReleaseButtonEnabled( int iRelease )
		{
			try
			{
				//
				// If the current task is the release task, then enable the button if 
				// any output host is not ready for the release.
				//

				ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo(iRelease + m_nFirstColumn);
				if (columnInfo == null)
				{
					return false;
				}

				if (MyController.NeedConfirmButtonNotRelease(columnInfo))
				{
					// Label for the confirm button is set in SetupColumns.

					// The confirm buttons are not enabled while another poster
					// (or enlargement) fulfillment group is releasing.
					m_arrBtnRelease[iRelease].Visible = true;
					m_arrBtnRelease[iRelease].DatabaseKey = "FormManageOrders.btnConfirmMedia";
					m_arrBtnRelease[iRelease].TextDatabaseKey = columnInfo.NeedsMetricTranslation
						? MediaSupport.Instance.GetMetricOrEnglishKey(columnInfo.ConfirmLabelKey) : columnInfo.ConfirmLabelKey;

					// A poster confirm button is disabled while any order is releasing on any
					// poster column, and an enlargement confirm button likewise for enlargement
					// columns. The scan covers every column and every order, so its cost grows
					// with columns times orders.
					bool buttonEnabled = true;

					// If anything else is already releasing the button should not be enabled.
					if ( columnInfo.PosterLP != null && columnInfo.PosterLP.Length > 0)
					{
						for (int i = 0; i < m_FulfillmentHelper.NumberOfColumns; i++)
						{
							ColumnInfo otherColInfo = (ColumnInfo)m_FulfillmentHelper.GetColumnInfo(i);
						
							// Check posters only
							if ( otherColInfo.PosterLP != null && otherColInfo.PosterLP.Length > 0 )
							{
								for (int j = 0; j < MyController.GetOrderCount(); j++)
								{
									DPSOrderInfo orderInfo = MyController.GetOrderInfo(j);
									if( orderInfo != null )
									{
										bool bUserReleaseable;
										bool bReleasing;
										MyController.GetOrderPrintingState(orderInfo, otherColInfo, out bUserReleaseable, out bReleasing);

										if ( bReleasing )
											buttonEnabled = false;									
									}
								}
							}
						}
					}
					else if (columnInfo.EnlargementLPs != null && columnInfo.EnlargementLPs.Length > 0)
					{
						for (int i = 0; i < m_FulfillmentHelper.NumberOfColumns; i++)
						{
							ColumnInfo otherColInfo = (ColumnInfo)m_FulfillmentHelper.GetColumnInfo(i);
						
							// Check enlargements only
							if ( otherColInfo.EnlargementLPs != null && otherColInfo.EnlargementLPs.Length > 0 )
							{
								for (int j = 0; j < MyController.GetOrderCount(); j++)
								{
									DPSOrderInfo orderInfo = MyController.GetOrderInfo(j);
									if( orderInfo != null )
									{
										bool bUserReleaseable;
										bool bReleasing;
										MyController.GetOrderPrintingState(orderInfo, otherColInfo, out bUserReleaseable, out bReleasing);

										if ( bReleasing )
											buttonEnabled = false;									
									}
								}
							}
						}
					}


					// The load-paper notice is sent only on the change from disabled to enabled.
					// Enabled still holds the previous refresh's result, and RefreshView stores
					// the value returned here.
					if ( m_arrBtnRelease[iRelease].Enabled == false)
					{
						if ( buttonEnabled == true )
						{
							MyController.ClerkAppNotifyAssembly(null, columnInfo, "ClerkAppNotify.LoadPaper");
						}
					}

					// Only enable confirm buttons if no other image is known to be currently releasing
					return buttonEnabled;
				}

				// A slot still carrying the confirm skin from an earlier refresh goes back to the
				// release skin. Its printer family's releasing flags are cleared, and it stays
				// visible only for media-out columns.
				if( "FormManageOrders.btnConfirmMedia" == m_arrBtnRelease[iRelease].DatabaseKey)
				{
					m_arrBtnRelease[iRelease].DatabaseKey = "FormManageOrders.btnSmallRelease";
					m_arrBtnRelease[iRelease].TextDatabaseKey = "FormManageOrders.lblRelease";
					if (columnInfo.PosterLP != null && columnInfo.PosterLP.Length > 0)
					{
						PosterLPHelper.SetAllPosterLPsNotReleasing();
					}
					if (columnInfo.EnlargementLPs != null && columnInfo.EnlargementLPs.Length > 0)
					{
						PosterLPHelper.SetAllEnlargementLPsNotReleasing();
					}

					m_arrBtnRelease[iRelease].Visible = (columnInfo.ReleaseType == DPSReleaseTypes.MediaOut);
				}

				// From here on, the button follows the single selected order. No selection, or no
				// order info, disables it.
				int order = m_cSelected.GetSingleSelectedOrder();
				if (order < 0)
				{
					return false;
				}
				DPSOrderInfo orderInfo2 = MyController.GetOrderInfo(order);
				if (orderInfo2 == null)
				{
					return false;
				}

				if (!columnInfo.RequiresRelease)
				{
					return false; // column can't possibly release any orders
				}
				// With release alarms configured, the button is enabled when the order is waiting
				// for release on this column. Approval columns enable for an order waiting
				// approval, and other columns enable when the controller finds a transition.
				if (columnInfo.ReleaseAlarms != null && columnInfo.ReleaseAlarms.Length > 0)
				{
					return MyController.IsOrderWaitingRelease(orderInfo2.OrderID, columnInfo);
				}
				if (columnInfo.ReleaseType == DPSReleaseTypes.Approval && orderInfo2.WaitingApproval)
				{
					return true;
				}

				RpLmFulfillmentStep labImport;
				RpLmFulfillmentState newState;
				if (MyController.FindTransition(orderInfo2, columnInfo, out labImport, out newState))
				{
					return true;
				}
				else
				{
					// The DLS New Film Scanning feature is allow the complete assignments
					// if the state is done
					//	We can be after the DLSFilmScanning task as part of the Frame/Mount task
					if (columnInfo.HasTask("DLSFilmScanning"))
					{
						// The film scanning task counts as done, in error or complete. A pending
						// or running task keeps the button disabled.
						foreach (DictionaryEntry taskObject in orderInfo2.Tasks)
						{
							DPSOrderTaskInfo taskInfo = (DPSOrderTaskInfo)taskObject.Value;
							if (taskInfo.Name.Equals("DLSFilmScanning"))
							{
								if (EpxTaskState.EPX_TASK_DONE == taskInfo.State
									|| EpxTaskState.EPX_TASK_ERROR == taskInfo.State
									|| EpxTaskState.EPX_TASK_COMPLETE == taskInfo.State)
								{
									return true;
								}
							}
						}
					}
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "An error occurred while determining whether or not to enable the Release button. {0}\nButton: {1}",
					ex.ToString(), iRelease.ToString() );
			}

			return false;
		}

		/// <summary>
		/// Decides what happens to a gating alarm: hold it until the operator releases, clear it
		/// after a delay, or clear it at once. It also sends assembly and order-complete notices
		/// for release columns. The first try only gathers facts, and the second acts on them.
		/// </summary>
		private void HandleGatingAlarm( ALARMOBJECTSLib.IEpxAlarm alarmObject )
		{
			if (alarmObject == null)
			{
				return;
			}

			// Event came in on a different thread.  This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				// BeginInvoke posts the call and returns, so the forwarder's thread never waits on
				// this handler. The call on the UI thread repeats the null check and continues.
				this.BeginInvoke(new Velneto.DPS.Alarms.AlarmObjectHandler(HandleGatingAlarm), 
					alarmObject);
				return;
			}

			// bHandleAlarm means the alarm's order is active here, and bHandleAlarmNumber means
			// this station handles its number. bNeed2Hold means the matched hold column requires
			// release.
			bool bHandleAlarm = false;
			bool bHandleAlarmNumber = false;
			bool bNeed2Hold = false;
			string alarmNumber = null;

			DPSOrderInfo pOrder = null;
			ColumnInfo clMatch = null;
			ColumnInfo clMatch2 = null;

			try
			{
				//
				// see if my order alarm 
				//
				pOrder = MyController.GetActiveOrderInfoByID( MyController.AlarmOrderID( alarmObject ) );

				// The hold and delay paths below require both flags.
				if (pOrder != null)
				{
					bHandleAlarm = true;
				}
				alarmNumber = MyController.AlarmNumber(alarmObject);
				if (MyController.ShouldIHandleThisAlarm(alarmNumber))
				{
					bHandleAlarmNumber = true;
				}

				// Finds the first column whose comma-separated ReleaseAlarms contains the alarm
				// number, matched exactly with no trimming. The search continues past a column
				// that lacks the alarm's named task. If the alarm's printer needs no manual
				// release, the column is kept only for notices (clMatch2); otherwise it becomes
				// both the hold column and the notify column.
				for( int i = 0; i < m_FulfillmentHelper.NumberOfColumns; i++ )
				{
					ColumnInfo clColumn = m_FulfillmentHelper.GetColumnInfo(i);
					if ( clColumn.ReleaseAlarms != null && clColumn.ReleaseAlarms.Length > 0 &&
						new ArrayList(m_FulfillmentHelper.GetColumnInfo(i).ReleaseAlarms.Split(',')).Contains(alarmNumber) )
					{
						if( MyController.AlarmTask(alarmObject).Length > 0 )
						{
							if ( !clColumn.HasTask( MyController.AlarmTask(alarmObject) ) )
							{
								continue;
							}

							string printerType = MyController.AlarmPrinter(alarmObject);
							bool bNeedsManualRelease = MyController.PrinterNeedsRelease(printerType);

							if ( !bNeedsManualRelease )
							{
								clMatch2 = clColumn;
								break;
							}
						}

						clMatch = clMatch2 = clColumn;
						break;
					}
				}
				// Holding requires a matched hold column that needs release.
				if ( clMatch != null && clMatch.RequiresRelease )
				{
					bNeed2Hold = true;
				}

				if (bHandleAlarm && clMatch != null)
				{
					bool bUserReleaseable;
					bool bReleasing;
					MyController.GetOrderPrintingState(pOrder, clMatch, out bUserReleaseable, out bReleasing);
				}						
			}
			catch(Exception ex)
			{
				m_log.LogErr("An error occurred while determining whether or not to hold the alarm. {0}",
					ex.ToString());
			}
			try
			{
				// Clearing at once is the default. It is skipped only for a delayed clear or a
				// hold.
				bool bAutoClear = true;
				if (bHandleAlarm && bHandleAlarmNumber)
				{
					bool bHandlingReleaseDelay = false;
					bool bTreatAlarmAsButtonAlarm = false;

					// With healthy tray sensors, an alarm from a printer whose tray has a sensor
					// is decided by the tray's state. A last signal value of 0 means empty and
					// starts a short delayed clear. A non-zero value skips the delay, so the alarm
					// is held if a hold column matched and cleared at once otherwise.
					if (m_usingTraySensors)
					{
						string printer = MyController.AlarmPrinter(alarmObject);
						string tray = OutputLocationHelper.Instance.GetOutputLocation(printer);
						bTreatAlarmAsButtonAlarm = TraySensorHelper.Instance.IsLocationUsingTraySensor(tray);
						if (bTreatAlarmAsButtonAlarm)
						{
							// The value is read by tray location name, the same name that
							// SignalChanged reports and that m_sensors_SignalChanged compares when
							// it later clears a held alarm.
							int traySensorValue = m_sensors.GetLastSignalValue(tray);
							m_log.LogInfo("Last signal value of printer {0} (tray {1}): {2}", printer, tray, traySensorValue);
							if (traySensorValue == 0)
							{
								bHandlingReleaseDelay = true;
							}
						}
					}

					// The delayed clear applies when the tray reads empty, or when the controller
					// lists the number as delayed auto-clear and the printer is not tray-sensed.
					if (alarmNumber != null && !bTreatAlarmAsButtonAlarm && MyController.IsDelayedAutoClearAlarm(alarmNumber) || bHandlingReleaseDelay)
					{
						bAutoClear = false;
						MyController.AddAlarm(alarmObject);
						// The delay is 3 seconds for an empty tray, otherwise the controller's
						// value. The interval is in milliseconds, so 3 becomes 3000.
						int delay =  bHandlingReleaseDelay ? AUTO_RELEASE_DELAY_WHEN_TRAY_SENSOR_EMPTY_IN_S : MyController.AutoClearDelay(alarmNumber);

						System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm number {0}, delaying {1} then clearing it",
							alarmNumber, delay));
						m_log.LogInfo("HandleGatingAlarm - Alarm number {0}, delaying {1} then clearing it",
							alarmNumber, delay);
						// Delay before clearing it
						System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
						timer.Interval = delay * 1000;
						// A Windows Forms timer ticks on the UI thread, so the clear runs there.
						// The tick stops the timer first so it fires only once, then removes it
						// from the list and disposes it.
						timer.Tick += new System.EventHandler((object sender, System.EventArgs e)=>
						{
							timer.Stop();
                            MyController.ClearAlarm(alarmObject, 0);
							System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm number {0} cleared after delay",
								alarmNumber));
							m_log.LogInfo("HandleGatingAlarm - Alarm number {0} cleared after delay",
								alarmNumber);
							lock(m_timers)
							{
								m_timers.Remove(timer);
							}
							timer.Dispose();
                        });
						// Adding the timer to m_timers keeps a reference to it until it fires.
						lock(m_timers)
						{
							m_timers.Add(timer);
						}
						timer.Start();
					}
					else if (bNeed2Hold)
					{
						bAutoClear = false;
						MyController.AddAlarm(alarmObject);
						// In simple mode, the held alarm is also queued as a release-bin alert
						// carrying the order number and customer details.
						if (SimpleModeHelper.Instance.SimpleModeEnabled)
						{
							Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.AddAlert(alarmObject,
								Velneto.DPS.SimpleAlerts.SimpleAlertHandler.AlertPriority.RELEASE_BIN,
								pOrder.OrderNumber, pOrder.FirstName, pOrder.LastName, pOrder.PhoneNumber);
						}
						System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm added: Alarm number {0}, order ID {1}, task {2}",
							MyController.AlarmNumber(alarmObject), MyController.AlarmOrderID(alarmObject).ToString(), MyController.AlarmTask(alarmObject)));
						m_log.LogInfo("HandleGatingAlarm - Alarm added: Alarm number {0}, order ID {1}, task {2}",
							MyController.AlarmNumber(alarmObject), MyController.AlarmOrderID(alarmObject).ToString(), MyController.AlarmTask(alarmObject));
					}
				}

				if (bAutoClear)
				{
					MyController.ClearAlarm( alarmObject , 0 );

					System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}, order ID {1}, task {2}.",
						MyController.AlarmNumber(alarmObject), MyController.AlarmOrderID(alarmObject).ToString(), MyController.AlarmTask(alarmObject)));
					m_log.LogInfo("HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}, order ID {1}, task {2}.",
						MyController.AlarmNumber(alarmObject), MyController.AlarmOrderID(alarmObject).ToString(), MyController.AlarmTask(alarmObject));

					// Only the local reference is dropped. The log lines above must run before it,
					// because they read the alarm.
					alarmObject = null;
				}

				// Notices go out for handled alarms whose notify column needs release, whether
				// held or not. The half-second sleep blocks the UI thread before the assemble and
				// order-complete notices.
				if (bHandleAlarm && bHandleAlarmNumber && clMatch2 != null && clMatch2.RequiresRelease)
				{		
					System.Threading.Thread.Sleep( 500 );
					MyController.ClerkAppNotifyAssembly( pOrder , clMatch2, "ClerkAppNotify.Assemble" );
					MyController.ClerkAppNotifyOrderComplete( pOrder, clMatch2, "ClerkAppNotify.OrderComplete" );		
				}			
			}
			catch( Exception ex )
			{
				m_log.LogErr( "An error occurred while handling a print gate alarm. {0}" ,
					ex.ToString() );
			}

			RefreshView();
		}

		/// <summary>
		/// Shows a load-paper prompt and clears the alarm with the index of the button pressed.
		/// Invoke is synchronous, so the forwarder's thread waits until the modal dialog closes.
		/// </summary>
		private void HandleConfirmMediaAlarm( ALARMOBJECTSLib.IEpxAlarm alarmObject )
		{
			if (alarmObject == null)
			{
				return;
			}

			// Event came in on a different thread.  This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				this.Invoke(new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmMediaAlarm), 
					alarmObject);
				return;
			}

			try
			{
				// Alarms this station should not handle get no dialog and are not cleared; only
				// the refresh runs.
				if (ShouldHandleConfirmMediaAlarm(alarmObject))
				{
					// The paper description fills the placeholder in the localized load-paper
					// prompt.
					string sLoadPaperString = MyController.GetAlarmPaperString( alarmObject );
					APEXMessageBox msgBox = new APEXMessageBox();
					msgBox.LabelDatabaseKeys = "Common.OK,Common.Cancel";
					msgBox.ButtonDatabaseKeys = "DialogXL.Button.OK,DialogXL.Button.Cancel";
					msgBox.BackgroundDatabaseKey = "DialogXL.Background.Alert";

					msgBox.MessageText = string.Format( MediaSupport.Instance.GetTextString("FormManageOrders.msgLoadPaperPrompt") ,
						sLoadPaperString );
					msgBox.ShowDialog();

					// Clear the alarm with the response code for the button choice
					MyController.ClearAlarm( alarmObject , msgBox.ButtonPressed );
					System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm added: Alarm number {0}", MyController.AlarmNumber(alarmObject)));
					m_log.LogInfo("HandleGatingAlarm - Alarm added: Alarm number {0}", MyController.AlarmNumber(alarmObject));
				}
			}
			catch( Exception ex )
			{
				m_log.LogErr( "An error occurred while handling a confirm media alarm. {0}" ,
					ex.ToString() );
			}

			RefreshView();
		}

		/// <summary>
		/// Handle the alarm which instructs the user to verify that board media has been loaded
		/// in the printer, and to load it if it has not already been loaded.
		/// </summary>
		/// <param name="alarmObject">The EPX alarm.</param>
		private void HandleConfirmBoardMediaAlarm(ALARMOBJECTSLib.IEpxAlarm alarmObject)
		{
			if (alarmObject == null)
			{
				return;
			}

			// Event came in on a different thread. This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				this.Invoke(new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBoardMediaAlarm),
					alarmObject);
				return;			
			}	

			// Supplies the board animation and cancel caption. DisplayLoadBoardAnimationDlg does
			// the handling check, the dialog and the refresh.
			string animation = "FormBoardInstructionDialog.BoardInstruction";

			string cancelTextDBKey = "FormLoadPaperDialog.CancelBoard";
			DisplayLoadBoardAnimationDlg(alarmObject, animation, cancelTextDBKey);	// Case where we need animation for course board print
		}

		/// <summary>
		/// Shows cube loading instructions once per order. The first handled cube alarm stores a
		/// marker attribute on the order and shows the dialog, and later alarms for that order are
		/// cleared at once. Alarm numbers this station does not handle are also cleared at once.
		/// </summary>
		private void HandleConfirmCubeMediaAlarm(ALARMOBJECTSLib.IEpxAlarm alarmObject)
		{
			if (alarmObject == null)
			{
				return;
			}

			// Event came in on a different thread.  This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				this.Invoke(new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmCubeMediaAlarm),
					alarmObject);
				return;
			}

			bool bHandleAlarm = false;
			// Holding is always wanted here, so bHandleAlarm alone decides between showing
			// instructions and clearing immediately.
			bool bNeed2Hold = true;

			try
			{
				string alarmNumber = MyController.AlarmNumber(alarmObject);
				if (MyController.ShouldIHandleThisAlarm(alarmNumber))
				{
					bHandleAlarm = true;
				}
				
		
			}
			catch (Exception ex)
			{
				m_log.LogErr("An error occurred while determining whether or not to hold the alarm. {0}",
					ex.ToString());
			}

			try
			{
				// Logs the order, then notifies the status light for every cube alarm, handled or
				// not, before deciding what to show.
				m_log.LogInfo("AlarmOrderID number is: {0}",MyController.AlarmOrderID(alarmObject));

				// Notify the cube status light of alarm.
				Velneto.PM.AppObjects.StatusLightHelper.Instance.NotifyOfRaisedAlarm(alarmObject);

				if (bNeed2Hold && bHandleAlarm)
				{
					bool bOrder = false;
					string sOrnament = "nothing"; 
					string sCube = "nothing"; 
					int nCubeOrnaments = 0;
					int nDeskCubes = 0; 

					Velneto.RetailPlatform.BusinessObjects.BOFactory boFactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
					int intOrderID = MyController.AlarmOrderID(alarmObject);
					// Loads the order with its products and attributes. The attribute query looks
					// for a supressCubeAlarm row set to true for this order.
					Velneto.RetailPlatform.BusinessObjects.IRow orderBO = (Velneto.RetailPlatform.BusinessObjects.IRow)boFactory.GetBO("Order", intOrderID, false);
					Velneto.RetailPlatform.BusinessObjects.IRow[] productrows = ((Velneto.RetailPlatform.BusinessObjects.IRowCollection)orderBO.GetChild("ProductCollection")).FindRows();

					Velneto.RetailPlatform.BusinessObjects.IRowCollection orderAttrs = (Velneto.RetailPlatform.BusinessObjects.IRowCollection)orderBO.GetChild("OrderAttributeCollection");
					string st = "orderid='"+intOrderID.ToString()+"' AND attributeName='supressCubeAlarm' AND attributeValue='true'";
					Velneto.RetailPlatform.BusinessObjects.IRow[] orderRows = orderAttrs.GetRows(false,st);

					if (orderRows != null && orderRows.Length > 0)
					{
						// The instructions were already shown for this order.
						bOrder = true;
					}

					// The marker row is written and saved before any dialog appears. It is
					// therefore in place whether the dialog is confirmed, cancelled or queued as a
					// simple-mode alert.
					if (!bOrder)
					{
						// Set the ornament cube supressor alert.
						Velneto.RetailPlatform.BusinessObjects.IRow orderAttr = orderAttrs.AddRow();
						orderAttr["orderId"] = intOrderID;
						orderAttr["ownerid"] = intOrderID; 
						orderAttr["ownerfactoryid"] = "Order"; 
						orderAttr["attributeName"] = "supressCubeAlarm";
						orderAttr["attributeValue"] = "true";
						((Velneto.RetailPlatform.BusinessObjects.IBusinessObj)orderAttr).Update();
						((Velneto.RetailPlatform.BusinessObjects.IBusinessObj)orderAttrs).Update();

						//if product contains ornament cube set the alert up for ornfcube else set it up for deskcube.
						if (productrows != null && productrows.Length > 0)
						{
							// Products are counted by a case-insensitive substring match on the
							// fulfilled product identifier, summing their copies. The last
							// matching identifier of each kind is kept for the message, and a
							// product matching both words counts toward both.
							foreach(Velneto.RetailPlatform.BusinessObjects.IRow product in productrows)
							{
								if (product["FulfilledProductIdentifier"].ToString().ToLower().Contains("deskcube"))
								{
									sCube = (string)product["FulfilledProductIdentifier"];
									nDeskCubes += (int)product["numberofcopies"];
								}
								if (product["FulfilledProductIdentifier"].ToString().ToLower().Contains("ornamentcube"))
								{
									sOrnament = (string)product["FulfilledProductIdentifier"];
									nCubeOrnaments += (int)product["numberofcopies"];
								}
							}
						}
						else
						{
							m_log.LogWarn("Product row is empty.");
						}

						string msgLoadCubePaper = "";
						string animation = "FormCubeInstructionDialog.2x2Instruction";
						
						string sLoadDeskString = MediaSupport.Instance.GetTextString(sCube);
						string sLoadOrnString = MediaSupport.Instance.GetTextString(sOrnament);
						// Picks the message and animation from the counts. One ornament alone, or
						// one desk cube alone, uses the single-item message. Both kinds together
						// use the desk message with the multi animation. More than one of a single
						// kind uses the counted message with half the count rounded down, so 4
						// desk cubes give 2 and 3 give 1. No cubes keep an empty message and the
						// 2x2 animation.
						if (nCubeOrnaments == 1 && nDeskCubes == 0)
						{
							msgLoadCubePaper = MediaSupport.Instance.GetTextStringSubst("FormManageOrders.msgLoadCubePaperOne", sLoadOrnString);
							animation = "FormCubeInstructionDialog.OrnamentInstruction";
						}
						else if (nCubeOrnaments == 0 && nDeskCubes == 1)
						{
							msgLoadCubePaper = MediaSupport.Instance.GetTextStringSubst("FormManageOrders.msgLoadCubePaperOne", sLoadDeskString);
							animation = "FormCubeInstructionDialog.CubeInstruction";
						}
						else if (nDeskCubes > 0 && nCubeOrnaments > 0)
						{
							msgLoadCubePaper = MediaSupport.Instance.GetTextStringSubst("FormManageOrders.msgLoadCubePaperOne", sLoadDeskString);
							animation = "FormCubeInstructionDialog.MultiCubeInstruction";
						}
						else if (nDeskCubes > 0 && nCubeOrnaments == 0)
						{
							msgLoadCubePaper = MediaSupport.Instance.GetTextStringSubst("FormManageOrders.msgLoadCubePaper", (nDeskCubes / 2).ToString(), sLoadDeskString);
							animation = "FormCubeInstructionDialog.CubeInstruction";
						}
						else if (nDeskCubes == 0 && nCubeOrnaments > 0)
						{
							msgLoadCubePaper = MediaSupport.Instance.GetTextStringSubst("FormManageOrders.msgLoadCubePaper", (nCubeOrnaments / 2).ToString(), sLoadOrnString);
							animation = "FormCubeInstructionDialog.OrnamentInstruction";
						}

						//show the message and check the state of the alarms, and that print has started 
						FormCubeInstructionDialogXL cubeCut = new FormCubeInstructionDialogXL();
						// The dialog also receives the halved counts. For example, 3 ornaments and
						// 4 desk cubes pass 1 and 2.
						cubeCut.SetText(msgLoadCubePaper, nCubeOrnaments /2, nDeskCubes /2);

						cubeCut.PlayMovie(animation);
                        // Outside simple mode, the dialog is modal and the alarm is cleared with
                        // response 1 however it closes. In simple mode, it is queued as a
                        // release-bin alert and the alarm is not cleared here.
                        if (!SimpleModeHelper.Instance.SimpleModeOn)
                        {
                            cubeCut.ShowDialog();

                            // Clear the alarm with the response code for the button choice
                            MyController.ClearAlarm(alarmObject, 1);
                            System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm added: Alarm number {0}", MyController.AlarmNumber(alarmObject)));
                            m_log.LogInfo("HandleGatingAlarm - Alarm added: Alarm number {0}", MyController.AlarmNumber(alarmObject));
                        }
                        else
						{
							Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.AddCustomAlertDlg(cubeCut, alarmObject,
								Velneto.DPS.SimpleAlerts.SimpleAlertHandler.AlertPriority.RELEASE_BIN);
                        }
                    }
					else
					{
						// Auto Clear the alarm, the instructions were already shown for this order
						MyController.ClearAlarm( alarmObject , 0 );
						System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}.",
							MyController.AlarmNumber(alarmObject)));
						m_log.LogInfo("HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}.",
							MyController.AlarmNumber(alarmObject));
						alarmObject = null;
					}
				}
				else
				{
					// Auto Clear the alarm with the response code for the button choice
					MyController.ClearAlarm( alarmObject , 0 );
					System.Diagnostics.Trace.WriteLine(string.Format("HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}.",
						MyController.AlarmNumber(alarmObject)));
					m_log.LogInfo("HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}.",
						MyController.AlarmNumber(alarmObject));
					alarmObject = null;
				}
			}
			catch( Exception ex )
			{
				m_log.LogErr( "An error occurred while handling a confirm media alarm. {0}" ,
					ex.ToString() );
			}
			RefreshView();
		}

		/// <summary>
		/// Handle the alarm which instructs the user to verify that cut sheet media has been loaded
		/// in the printer, and to load it if it has not already been loaded.
		/// </summary>
		/// <param name="alarmObject">The EPX alarm.</param>
		private void HandleConfirmCutSheetMediaAlarm( ALARMOBJECTSLib.IEpxAlarm alarmObject )
		{
			if (alarmObject == null)
			{
				return;
			}

			// Event came in on a different thread.  This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				this.Invoke(new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmCutSheetMediaAlarm), 
					alarmObject);
				return;
			}			
			// Build the appropriate string and key based on if an animation is needed
			string strAnimation = MyController.GetCutSheetCanvasAnimationVideo( alarmObject );
			// The animation key comes from the controller for this alarm, paired with the canvas
			// cancel caption.
			string cancelTextDBKey = "FormLoadPaperDialog.CancelCanvas";
			DisplayLoadPaperAnimationDlg(alarmObject, strAnimation, cancelTextDBKey);
		}

		/// <summary>
		/// Handle the alarm which instructs the user to verify that media has been loaded
		/// in the Brilanix printer, and to load it if it has not already been loaded.
		/// </summary>
		/// <param name="alarmObject">The EPX alarm.</param>
		private void HandleConfirmBrilanixFoldedCardtMediaAlarm( ALARMOBJECTSLib.IEpxAlarm alarmObject )
		{
			if (alarmObject == null)
			{
				return;
			}

			// Event came in on a different thread.  This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				this.Invoke(new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBrilanixFoldedCardtMediaAlarm), 
					alarmObject);
				return;
			}			
			// Build the appropriate string and key based on if an animation is needed
			string strAnimation = "FormLoadPaperDialog.BrilanixFoldedCards";
			// A fixed folded-card animation and card cancel caption. The dialog work is shared
			// with the other media handlers.
			string cancelTextDBKey = "FormLoadPaperDialog.CancelCard";
			DisplayLoadPaperAnimationDlg( alarmObject, strAnimation, cancelTextDBKey);
		}

		/// <summary>
		/// Handle the alarm which instructs the user to verify that media has been loaded
		/// in the Brilanix printer, and to load it if it has not already been loaded.
		/// </summary>
		/// <param name="alarmObject">The EPX alarm.</param>
		private void HandleConfirmBrilanixCubeMediaAlarm(ALARMOBJECTSLib.IEpxAlarm alarmObject)
		{
			if (alarmObject == null)
			{
				return;
			}

			// Event came in on a different thread.  This thread must process
			// the message dialog, so marshal it and return.
			if (this.InvokeRequired == true)
			{
				this.Invoke(new Velneto.DPS.Alarms.AlarmObjectHandler(HandleConfirmBrilanixCubeMediaAlarm),
					alarmObject);
				return;
			}
			// Build the appropriate string and key based on if an animation is needed
			string strAnimation = (52 == MyController.AlarmMediaID(alarmObject)) ? "FormLoadPaperDialog.BrilanixArtsyCube2Inch" : "FormLoadPaperDialog.BrilanixArtsyCube3Inch";
			// The animation chosen above depends only on whether the alarm's media ID equals 52;
			// any other ID gets the other cube animation.
			string cancelTextDBKey = "FormLoadPaperDialog.CancelOrnament";
			DisplayLoadPaperAnimationDlg(alarmObject, strAnimation, cancelTextDBKey);
		}

		/// <summary>
		/// Display a material loading animation for the loading event.
		/// </summary>
		/// <param name="alarmObject">EPX Alarm object.</param>
		/// <param name="strAnimation">The animation to display.</param>
		/// <param name="strCancelTextDBKey">The database key for the cancel button.</param>
		private void DisplayLoadPaperAnimationDlg( ALARMOBJECTSLib.IEpxAlarm alarmObject, string strAnimation, string strCancelTextDBKey )
		{
			// Shared by the cut-sheet, folded-card and cube media handlers. If this station should
			// handle the alarm, it builds a load-paper dialog from the alarm's paper text, the
			// animation and the cancel caption, and starts the video before showing or queuing it.
			// A refresh follows in every case except a null alarm.
			if (alarmObject == null)
			{
				return;
			}
			try
			{
				if (ShouldHandleConfirmMediaAlarm(alarmObject))
				{
					FormLoadPaperDialogXL popupMsgDlg = new FormLoadPaperDialogXL();
					popupMsgDlg.MessageDatabaseKey = MyController.GetAlarmPaperString( alarmObject );
					popupMsgDlg.VideoDatabaseKey = strAnimation;
					popupMsgDlg.CancelTextDatabaseKey = strCancelTextDBKey;
					popupMsgDlg.PlayVideo();

                    // Outside simple mode, the dialog is modal. The video stops after it closes,
                    // and the alarm is cleared with 0 for OK and 1 for any other result. In simple
                    // mode, the dialog and alarm are handed to the simple alert handler, and
                    // nothing is cleared here.
                    if (!SimpleModeHelper.Instance.SimpleModeOn)
                    {
                        DialogResult theForm = popupMsgDlg.ShowDialog();
                        popupMsgDlg.StopVideo();

                        // Clear the alarm with the response code for the button choice
                        MyController.ClearAlarm(alarmObject, (theForm == DialogResult.OK) ? 0 : 1);
                        System.Diagnostics.Trace.WriteLine(string.Format("DisplayLoadPaperAnimationDlg - Alarm cleared with {1}: Alarm number {0}",
                            MyController.AlarmNumber(alarmObject), theForm.ToString()));
                        m_log.LogInfo("DisplayLoadPaperAnimationDlg - Alarm cleared with {1}: Alarm number {0}",
                            MyController.AlarmNumber(alarmObject), theForm.ToString());
                    }
                    else
					{
						Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.AddCustomAlertDlg(popupMsgDlg, alarmObject,
							Velneto.DPS.SimpleAlerts.SimpleAlertHandler.AlertPriority.RELEASE_BIN);
                    }
                }
			}
			catch( Exception ex )
			{
				m_log.LogErr( "An error occurred while handling a confirm media alarm for Brilanix printer. {0}" ,
					ex.ToString() );
			}
			RefreshView();
		}

		/// <summary>
		/// The board version of DisplayLoadPaperAnimationDlg, with a fixed loading-instructions
		/// key. It uses the same handling check, response codes and simple-mode hand-off.
		/// </summary>
		private void DisplayLoadBoardAnimationDlg(ALARMOBJECTSLib.IEpxAlarm alarmObject, string strAnimation, string strCancelTextDBKey)
		{
			if (alarmObject == null)
			{
				return;
			}
			try
			{
				if (ShouldHandleConfirmMediaAlarm(alarmObject))
				{
					FormBoardInstructionDialogXL popupMsgDlg = new FormBoardInstructionDialogXL();
					popupMsgDlg.MessageDatabaseKey = MyController.GetAlarmPaperString(alarmObject);
					popupMsgDlg.InstructionsDatabaseKey = "FormBoardInstructionDialog.LoadingInstructions";
					popupMsgDlg.VideoDatabaseKey = strAnimation;
					popupMsgDlg.CancelTextDatabaseKey = strCancelTextDBKey;
					popupMsgDlg.PlayVideo();

					if (!SimpleModeHelper.Instance.SimpleModeOn)
					{
						DialogResult theForm = popupMsgDlg.ShowDialog();
						popupMsgDlg.StopVideo();

						// Clear the alarm with the response code for the button choice
						MyController.ClearAlarm(alarmObject, (theForm == DialogResult.OK) ? 0 : 1);
						System.Diagnostics.Trace.WriteLine(string.Format("DisplayLoadBoardAnimationDlgXL - Alarm cleared with {1}: Alarm number {0}",
							MyController.AlarmNumber(alarmObject), theForm.ToString()));
						m_log.LogInfo("DisplayLoadBoardAnimationDlgXL - Alarm cleared with {1}: Alarm number {0}",
							MyController.AlarmNumber(alarmObject), theForm.ToString());
					}
					else
					{
						Velneto.DPS.SimpleAlerts.SimpleAlertHandlerXL.Instance.AddCustomAlertDlg(popupMsgDlg, alarmObject,
							Velneto.DPS.SimpleAlerts.SimpleAlertHandler.AlertPriority.RELEASE_BIN);
					}
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("An error occurred while handling a confirm media alarm for board print. {0}",
					ex.ToString());
			}
			RefreshView();
		}

		/// <summary>
		/// Resumes paused orders at most once per form instance, and only when
		/// ResumePausedAtStartup is enabled. While the setting is off it is read again on each
		/// activation, so enabling it later still triggers one resume.
		/// </summary>
		private void checkForPausedOrders()
		{
			try
			{
				if (!m_bCheckedForPausedOrders)
				{
					if (Cfg.GetBool("DPSManageOrders", "ResumePausedAtStartup", false))
					{
						m_bCheckedForPausedOrders = true;
						OrderStatusHelper.Instance.CheckResumePausedOrders();
					}
				}
			}
			catch(Exception ex)
			{
				m_log.LogErr( "checkForPausedOrders: {0}", ex.ToString() );
			}
		}

		private void HidePrintTower(object sender, System.EventArgs e)
		{
			KioskFormViewManager.FrontmostContainer.ConfigureContainerGuiElements();
		}

		public override bool VersionLabelVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Nine slots match the nine release buttons and header labels. Raising this value without
		/// adding controls would index past those arrays.
		/// </summary>
		private const int m_nFulfillmentCols = 9;
		/// <summary>
		/// The index of the column shown in slot 0. Arrow, bar and tracker scrolling keep it
		/// between 0 and NumberOfColumns − 9, while the row scroll buttons set it to 0 or 9.
		/// </summary>
		private int m_nFirstColumn = 0;
		private bool m_bCheckedForPausedOrders = false;
		/// <summary>
		/// Set only in the constructor, from the sensor device's health at that moment.
		/// </summary>
		private bool m_usingTraySensors = false;
		private Velneto.RetailPlatform.SensorDevice.ISensorDevice m_sensors;
		/// <summary>
		/// Saved by the biometric button. It is restored by KioskViewReActivated only while the
		/// following flag is set.
		/// </summary>
		private bool m_bSavedSimpleModeState = false;
        private bool m_bNeedToRestoreSimpleModeState = false;

		/// <summary>
		/// Seconds to wait before clearing an alarm whose tray sensor already reads empty.
		/// </summary>
		private const int AUTO_RELEASE_DELAY_WHEN_TRAY_SENSOR_EMPTY_IN_S = 3;

		private LoggingHelper m_log = null;
	}
}
