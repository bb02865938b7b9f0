/*
 * Shows a kiosk screen of active alarms and lets the operator answer them. The controller raises
 * new-alarm and clear-alarm events; each handler marshals onto the UI thread, updates
 * _completelistofalarms (fatal alarms go to the front), and then calls UpdateAlarmView.
 * UpdateAlarmView rebuilds the alarm scroll box, sets the front-most form's alarm tab indicator
 * and refreshes the quiet-alarm button. Selecting an alarm shows up to six response buttons, built
 * from the alarm's choice values, and splits its long text into rows of the description box.
 * Clicking a response passes the chosen token to the alarm response helper, clears the alarm and
 * removes it from the list. KioskViewActivated attaches the event handlers and Dispose detaches
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALARMOBJECTSLib;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.Alarms;
using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.DPS.Alarms
{
	public class FormManageAlarms : FormDPSBase, IKioskViewTransition
	{
        /// <summary>
        /// Contract that the form's Controller is cast to. It supplies the alarm events,
        /// description formatting, printer detail text, sound control and quiet-alarm state.
        /// </summary>
        public interface IController
        {
            event ClearAlarmReceivedHandler ClearAlarmReceived;
            event NewAlarmReceivedHandler NewAlarmReceived;
            string GetPrinterAlarmDevString(string physPrinterName, string printerErrorDetail);
            bool HasAdvancedAlarmFormat(string alarmCode);
            bool HasAlarmBagSubst(string alarmCode);
            string GetAdvancedAlarmFormat(IDPSAlarmItem alarm);
            string AlarmBagItemSubst(string textKey, IDPSAlarmItem alarm);
            void EnteringForm();
            void LeavingForm();
            bool QuietAlarmVisible { get; }
            bool QuietAlarmEnabled { get; }
            void QuietAlarm();
            void HandleServiceMessaging();
            /// <summary>
            /// Sound keys are built by this form as Code + "-" + Device, so StartSound and
            /// StopSound for the same alarm receive the same string.
            /// </summary>
            void StopSound(string strAlarm);
            void StartSound(string strAlarm);
        }

		/// <summary>
		/// Ordered source of the rows in ssb_alarms: the list index equals the row index. Fatal
		/// alarms are inserted at index 0, so element 0 decides the fatal tab icon.
		/// </summary>
		private List<DPSAlarmItem> _completelistofalarms;
		/// <summary>
		/// Parallel to _alarmresponsebuttons: label i belongs to button i, and
		/// dpsAlarmResponse_Click relies on that shared index to read the response token from the
		/// label.
		/// </summary>
		private TransparentLabel[] _alarmresponselabels;
		private ImageButton[]      _alarmresponsebuttons;
		/// <summary>
		/// Null while nothing is selected. dpsAlarmItem_Click sets it and BlankOutAlarmResponses
		/// resets it.
		/// </summary>
		private DPSAlarmItem      _currentlyselectedalarm;
		private LoggingHelper     m_log;
		private ImageButton       AlarmResponseButton1;
		private ImageButton       AlarmResponseButton2;
		private ImageButton       AlarmResponseButton3;
		private ImageButton       AlarmResponseButton4;
		private ImageButton       AlarmResponseButton5;
		private ImageButton       AlarmResponseButton6;
		private TransparentLabel  AlarmResponseLabel1;
		private TransparentLabel  AlarmResponseLabel2;
		private TransparentLabel  AlarmResponseLabel3;
		private TransparentLabel  AlarmResponseLabel4;
		private TransparentLabel  AlarmResponseLabel5;
		private TransparentLabel  AlarmResponseLabel6;
		private TransparentLabel  transparentLabel1;
		private TransparentLabel  transparentLabel2;
		private TransparentLabel  transparentLabel3;
		private TransparentLabel  transparentLabel4;
		private TransparentLabel  transparentLabel5;
		private TransparentLabel  transparentLabel7;
		private TransparentLabel  transparentLabel6;
		private ImageBox          imageBox5;
		private TransparentLabel  transparentLabel8;
		private SmoothScrollBox   ssb_alarms;
		private SmoothScrollBox   ssb_alarmdesc;
		private LoggingHelper     _logger;
		private ImageButton       QuietAlarm_imageButton;
		private TransparentLabel  QuietAlarm_transparentLabel;
		private System.ComponentModel.Container components;
		private IMediaSupport     _mm = MediaSupport.Instance;


		public FormManageAlarms(ViewSettings viewSettings)
			:base(viewSettings)
		{
			InitializeComponent();

			_logger				  = new LoggingHelper( "FormManageAlarms");
			// These arrays are built after InitializeComponent because the designer fields are
			// still null before it runs.
			_alarmresponselabels  = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[]{AlarmResponseLabel1,AlarmResponseLabel2,AlarmResponseLabel3,AlarmResponseLabel4,AlarmResponseLabel5,AlarmResponseLabel6};
			_alarmresponsebuttons = new Velneto.RetailPlatform.Gui.WinForm.ImageButton[]{AlarmResponseButton1,AlarmResponseButton2,AlarmResponseButton3,AlarmResponseButton4,AlarmResponseButton5,AlarmResponseButton6};
			_completelistofalarms = new List<DPSAlarmItem>();

			m_log = new LoggingHelper("DPSFormManageAlarms");
			m_task = DPSTask.Alarms;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Tells the controller the form is closing and detaches both alarm handlers, so
			// controller events no longer call into the disposed form.
			MyController.LeavingForm();

			MyController.ClearAlarmReceived -= new ClearAlarmReceivedHandler(ClearAlarmReceived);
			MyController.NewAlarmReceived   -= new NewAlarmReceivedHandler(NewAlarmReceived);

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
	
			base.Dispose(disposing);
		}

        /// <summary>
        /// Casts the base Controller on each access; a controller that does not implement
        /// IController makes this throw InvalidCastException.
        /// </summary>
        private IController MyController
        {
            get { return (IController) Controller; }
        }
        
        #region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.AlarmResponseButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.AlarmResponseButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.AlarmResponseButton3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.AlarmResponseButton4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.AlarmResponseButton5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.AlarmResponseButton6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.AlarmResponseLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.AlarmResponseLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.AlarmResponseLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.AlarmResponseLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.AlarmResponseLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.AlarmResponseLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox5 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssb_alarms = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.ssb_alarmdesc = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.QuietAlarm_imageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.QuietAlarm_transparentLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // AlarmResponseButton1
            // 
            this.AlarmResponseButton1.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.AlarmResponseButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton1.Hilighted = false;
            this.AlarmResponseButton1.IdentifierForControl = null;
            this.AlarmResponseButton1.Location = new System.Drawing.Point(458, 459);
            this.AlarmResponseButton1.Name = "AlarmResponseButton1";
            this.AlarmResponseButton1.Size = new System.Drawing.Size(56, 56);
            this.AlarmResponseButton1.StaticContentControl = true;
            this.AlarmResponseButton1.TabIndex = 196;
            this.AlarmResponseButton1.Text = null;
            this.AlarmResponseButton1.TextAlignLocked = false;
            this.AlarmResponseButton1.TextColorKey = null;
            this.AlarmResponseButton1.TextDatabaseKey = null;
            this.AlarmResponseButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton1.TextMargin = 0;
            this.AlarmResponseButton1.TextOpacity = 255;
            this.AlarmResponseButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton1.TextUseParentText = false;
            this.AlarmResponseButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton1.Click += new System.EventHandler(this.dpsAlarmResponse_Click);
            // 
            // AlarmResponseButton2
            // 
            this.AlarmResponseButton2.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.AlarmResponseButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton2.Hilighted = false;
            this.AlarmResponseButton2.IdentifierForControl = null;
            this.AlarmResponseButton2.Location = new System.Drawing.Point(458, 557);
            this.AlarmResponseButton2.Name = "AlarmResponseButton2";
            this.AlarmResponseButton2.Size = new System.Drawing.Size(56, 56);
            this.AlarmResponseButton2.StaticContentControl = true;
            this.AlarmResponseButton2.TabIndex = 199;
            this.AlarmResponseButton2.Text = null;
            this.AlarmResponseButton2.TextAlignLocked = false;
            this.AlarmResponseButton2.TextColorKey = null;
            this.AlarmResponseButton2.TextDatabaseKey = null;
            this.AlarmResponseButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton2.TextMargin = 0;
            this.AlarmResponseButton2.TextOpacity = 255;
            this.AlarmResponseButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton2.TextUseParentText = false;
            this.AlarmResponseButton2.Trimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton2.Click += new System.EventHandler(this.dpsAlarmResponse_Click);
            // 
            // AlarmResponseButton3
            // 
            this.AlarmResponseButton3.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.AlarmResponseButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton3.Hilighted = false;
            this.AlarmResponseButton3.IdentifierForControl = null;
            this.AlarmResponseButton3.Location = new System.Drawing.Point(458, 655);
            this.AlarmResponseButton3.Name = "AlarmResponseButton3";
            this.AlarmResponseButton3.Size = new System.Drawing.Size(56, 56);
            this.AlarmResponseButton3.StaticContentControl = true;
            this.AlarmResponseButton3.TabIndex = 200;
            this.AlarmResponseButton3.Text = null;
            this.AlarmResponseButton3.TextAlignLocked = false;
            this.AlarmResponseButton3.TextColorKey = null;
            this.AlarmResponseButton3.TextDatabaseKey = null;
            this.AlarmResponseButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton3.TextMargin = 0;
            this.AlarmResponseButton3.TextOpacity = 255;
            this.AlarmResponseButton3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton3.TextUseParentText = false;
            this.AlarmResponseButton3.Trimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton3.Click += new System.EventHandler(this.dpsAlarmResponse_Click);
            // 
            // AlarmResponseButton4
            // 
            this.AlarmResponseButton4.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.AlarmResponseButton4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton4.Hilighted = false;
            this.AlarmResponseButton4.IdentifierForControl = null;
            this.AlarmResponseButton4.Location = new System.Drawing.Point(728, 459);
            this.AlarmResponseButton4.Name = "AlarmResponseButton4";
            this.AlarmResponseButton4.Size = new System.Drawing.Size(56, 56);
            this.AlarmResponseButton4.StaticContentControl = true;
            this.AlarmResponseButton4.TabIndex = 201;
            this.AlarmResponseButton4.Text = null;
            this.AlarmResponseButton4.TextAlignLocked = false;
            this.AlarmResponseButton4.TextColorKey = null;
            this.AlarmResponseButton4.TextDatabaseKey = null;
            this.AlarmResponseButton4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton4.TextMargin = 0;
            this.AlarmResponseButton4.TextOpacity = 255;
            this.AlarmResponseButton4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton4.TextUseParentText = false;
            this.AlarmResponseButton4.Trimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton4.Click += new System.EventHandler(this.dpsAlarmResponse_Click);
            // 
            // AlarmResponseButton5
            // 
            this.AlarmResponseButton5.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.AlarmResponseButton5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton5.Hilighted = false;
            this.AlarmResponseButton5.IdentifierForControl = null;
            this.AlarmResponseButton5.Location = new System.Drawing.Point(728, 557);
            this.AlarmResponseButton5.Name = "AlarmResponseButton5";
            this.AlarmResponseButton5.Size = new System.Drawing.Size(56, 56);
            this.AlarmResponseButton5.StaticContentControl = true;
            this.AlarmResponseButton5.TabIndex = 202;
            this.AlarmResponseButton5.Text = null;
            this.AlarmResponseButton5.TextAlignLocked = false;
            this.AlarmResponseButton5.TextColorKey = null;
            this.AlarmResponseButton5.TextDatabaseKey = null;
            this.AlarmResponseButton5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton5.TextMargin = 0;
            this.AlarmResponseButton5.TextOpacity = 255;
            this.AlarmResponseButton5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton5.TextUseParentText = false;
            this.AlarmResponseButton5.Trimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton5.Click += new System.EventHandler(this.dpsAlarmResponse_Click);
            // 
            // AlarmResponseButton6
            // 
            this.AlarmResponseButton6.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.AlarmResponseButton6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton6.Hilighted = false;
            this.AlarmResponseButton6.IdentifierForControl = null;
            this.AlarmResponseButton6.Location = new System.Drawing.Point(728, 651);
            this.AlarmResponseButton6.Name = "AlarmResponseButton6";
            this.AlarmResponseButton6.Size = new System.Drawing.Size(56, 56);
            this.AlarmResponseButton6.StaticContentControl = true;
            this.AlarmResponseButton6.TabIndex = 203;
            this.AlarmResponseButton6.Text = null;
            this.AlarmResponseButton6.TextAlignLocked = false;
            this.AlarmResponseButton6.TextColorKey = null;
            this.AlarmResponseButton6.TextDatabaseKey = null;
            this.AlarmResponseButton6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton6.TextMargin = 0;
            this.AlarmResponseButton6.TextOpacity = 255;
            this.AlarmResponseButton6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton6.TextUseParentText = false;
            this.AlarmResponseButton6.Trimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseButton6.Click += new System.EventHandler(this.dpsAlarmResponse_Click);
            // 
            // AlarmResponseLabel1
            // 
            this.AlarmResponseLabel1.DatabaseKey = null;
            this.AlarmResponseLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.AlarmResponseLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel1.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel1.IdentifierForControl = null;
            this.AlarmResponseLabel1.Location = new System.Drawing.Point(521, 455);
            this.AlarmResponseLabel1.Name = "AlarmResponseLabel1";
            this.AlarmResponseLabel1.Size = new System.Drawing.Size(201, 65);
            this.AlarmResponseLabel1.StaticContentControl = true;
            this.AlarmResponseLabel1.TabIndex = 204;
            this.AlarmResponseLabel1.Text = "transparentLabel1";
            this.AlarmResponseLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel1.TextAlignLocked = false;
            this.AlarmResponseLabel1.TextColorKey = "";
            this.AlarmResponseLabel1.TextDatabaseKey = null;
            this.AlarmResponseLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel1.TextMargin = 0;
            this.AlarmResponseLabel1.TextOpacity = 255;
            this.AlarmResponseLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseLabel1.TextUseParentText = true;
            this.AlarmResponseLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // AlarmResponseLabel2
            // 
            this.AlarmResponseLabel2.DatabaseKey = null;
            this.AlarmResponseLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.AlarmResponseLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel2.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel2.IdentifierForControl = null;
            this.AlarmResponseLabel2.Location = new System.Drawing.Point(521, 553);
            this.AlarmResponseLabel2.Name = "AlarmResponseLabel2";
            this.AlarmResponseLabel2.Size = new System.Drawing.Size(201, 65);
            this.AlarmResponseLabel2.StaticContentControl = true;
            this.AlarmResponseLabel2.TabIndex = 205;
            this.AlarmResponseLabel2.Text = "transparentLabel1";
            this.AlarmResponseLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel2.TextAlignLocked = false;
            this.AlarmResponseLabel2.TextColorKey = "";
            this.AlarmResponseLabel2.TextDatabaseKey = null;
            this.AlarmResponseLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel2.TextMargin = 0;
            this.AlarmResponseLabel2.TextOpacity = 255;
            this.AlarmResponseLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseLabel2.TextUseParentText = true;
            this.AlarmResponseLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // AlarmResponseLabel3
            // 
            this.AlarmResponseLabel3.DatabaseKey = null;
            this.AlarmResponseLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.AlarmResponseLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel3.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel3.IdentifierForControl = null;
            this.AlarmResponseLabel3.Location = new System.Drawing.Point(521, 651);
            this.AlarmResponseLabel3.Name = "AlarmResponseLabel3";
            this.AlarmResponseLabel3.Size = new System.Drawing.Size(201, 65);
            this.AlarmResponseLabel3.StaticContentControl = true;
            this.AlarmResponseLabel3.TabIndex = 206;
            this.AlarmResponseLabel3.Text = "transparentLabel1";
            this.AlarmResponseLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel3.TextAlignLocked = false;
            this.AlarmResponseLabel3.TextColorKey = "";
            this.AlarmResponseLabel3.TextDatabaseKey = null;
            this.AlarmResponseLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel3.TextMargin = 0;
            this.AlarmResponseLabel3.TextOpacity = 255;
            this.AlarmResponseLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseLabel3.TextUseParentText = true;
            this.AlarmResponseLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // AlarmResponseLabel4
            // 
            this.AlarmResponseLabel4.DatabaseKey = null;
            this.AlarmResponseLabel4.Font = new System.Drawing.Font("Arial", 10F);
            this.AlarmResponseLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel4.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel4.IdentifierForControl = null;
            this.AlarmResponseLabel4.Location = new System.Drawing.Point(791, 455);
            this.AlarmResponseLabel4.Name = "AlarmResponseLabel4";
            this.AlarmResponseLabel4.Size = new System.Drawing.Size(201, 65);
            this.AlarmResponseLabel4.StaticContentControl = true;
            this.AlarmResponseLabel4.TabIndex = 207;
            this.AlarmResponseLabel4.Text = "transparentLabel1";
            this.AlarmResponseLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel4.TextAlignLocked = false;
            this.AlarmResponseLabel4.TextColorKey = "";
            this.AlarmResponseLabel4.TextDatabaseKey = null;
            this.AlarmResponseLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel4.TextMargin = 0;
            this.AlarmResponseLabel4.TextOpacity = 255;
            this.AlarmResponseLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseLabel4.TextUseParentText = true;
            this.AlarmResponseLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // AlarmResponseLabel5
            // 
            this.AlarmResponseLabel5.DatabaseKey = null;
            this.AlarmResponseLabel5.Font = new System.Drawing.Font("Arial", 10F);
            this.AlarmResponseLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel5.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel5.IdentifierForControl = null;
            this.AlarmResponseLabel5.Location = new System.Drawing.Point(791, 553);
            this.AlarmResponseLabel5.Name = "AlarmResponseLabel5";
            this.AlarmResponseLabel5.Size = new System.Drawing.Size(201, 65);
            this.AlarmResponseLabel5.StaticContentControl = true;
            this.AlarmResponseLabel5.TabIndex = 208;
            this.AlarmResponseLabel5.Text = "transparentLabel1";
            this.AlarmResponseLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel5.TextAlignLocked = false;
            this.AlarmResponseLabel5.TextColorKey = "";
            this.AlarmResponseLabel5.TextDatabaseKey = null;
            this.AlarmResponseLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel5.TextMargin = 0;
            this.AlarmResponseLabel5.TextOpacity = 255;
            this.AlarmResponseLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseLabel5.TextUseParentText = true;
            this.AlarmResponseLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // AlarmResponseLabel6
            // 
            this.AlarmResponseLabel6.DatabaseKey = null;
            this.AlarmResponseLabel6.Font = new System.Drawing.Font("Arial", 10F);
            this.AlarmResponseLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel6.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel6.IdentifierForControl = null;
            this.AlarmResponseLabel6.Location = new System.Drawing.Point(791, 651);
            this.AlarmResponseLabel6.Name = "AlarmResponseLabel6";
            this.AlarmResponseLabel6.Size = new System.Drawing.Size(201, 65);
            this.AlarmResponseLabel6.StaticContentControl = true;
            this.AlarmResponseLabel6.TabIndex = 209;
            this.AlarmResponseLabel6.Text = "transparentLabel1";
            this.AlarmResponseLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel6.TextAlignLocked = false;
            this.AlarmResponseLabel6.TextColorKey = "";
            this.AlarmResponseLabel6.TextDatabaseKey = null;
            this.AlarmResponseLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.AlarmResponseLabel6.TextMargin = 0;
            this.AlarmResponseLabel6.TextOpacity = 255;
            this.AlarmResponseLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AlarmResponseLabel6.TextUseParentText = true;
            this.AlarmResponseLabel6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormManageAlarms.Heading.Severity";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel1.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(20, 96);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(110, 37);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 210;
            this.transparentLabel1.Text = "Severity";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormManageAlarms.Heading.Severity";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "FormManageAlarms.Heading.Code";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel2.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(134, 96);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(129, 37);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 211;
            this.transparentLabel2.Text = "Alarm Code";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "FormManageAlarms.Heading.Code";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = 255;
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormManageAlarms.Heading.Description";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel3.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(286, 96);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(362, 37);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 212;
            this.transparentLabel3.Text = "Description";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormManageAlarms.Heading.Description";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = "FormManageAlarms.Heading.Device";
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabel4.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel4.IdentifierForControl = null;
            this.transparentLabel4.Location = new System.Drawing.Point(780, 96);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(116, 37);
            this.transparentLabel4.StaticContentControl = true;
            this.transparentLabel4.TabIndex = 213;
            this.transparentLabel4.Text = "Device";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "FormManageAlarms.Heading.Device";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = 255;
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.DatabaseKey = "FormManageAlarms.Title";
            this.transparentLabel5.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabel5.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel5.IdentifierForControl = null;
            this.transparentLabel5.Location = new System.Drawing.Point(24, 64);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(631, 24);
            this.transparentLabel5.StaticContentControl = true;
            this.transparentLabel5.TabIndex = 215;
            this.transparentLabel5.Text = "Alarms";
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = "FormManageAlarms.Title";
            this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabel5.TextMargin = 0;
            this.transparentLabel5.TextOpacity = 255;
            this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel5.TextUseParentText = true;
            this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.DatabaseKey = "FormManageAlarms.Heading.Information";
            this.transparentLabel6.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel6.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel6.IdentifierForControl = null;
            this.transparentLabel6.Location = new System.Drawing.Point(23, 398);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(377, 37);
            this.transparentLabel6.StaticContentControl = true;
            this.transparentLabel6.TabIndex = 219;
            this.transparentLabel6.Text = "Information";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel6.TextAlignLocked = false;
            this.transparentLabel6.TextColorKey = null;
            this.transparentLabel6.TextDatabaseKey = "FormManageAlarms.Heading.Information";
            this.transparentLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel6.TextMargin = 0;
            this.transparentLabel6.TextOpacity = 255;
            this.transparentLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel6.TextUseParentText = true;
            this.transparentLabel6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox5
            // 
            this.imageBox5.DatabaseKey = "FormManageAlarms.ButtonBoxBG";
            this.imageBox5.Location = new System.Drawing.Point(446, 438);
            this.imageBox5.Name = "imageBox5";
            this.imageBox5.Size = new System.Drawing.Size(562, 295);
            this.imageBox5.TabIndex = 225;
            // 
            // transparentLabel7
            // 
            this.transparentLabel7.DatabaseKey = "FormManageAlarms.Heading.Order";
            this.transparentLabel7.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel7.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel7.IdentifierForControl = null;
            this.transparentLabel7.Location = new System.Drawing.Point(624, 96);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new System.Drawing.Size(150, 37);
            this.transparentLabel7.StaticContentControl = true;
            this.transparentLabel7.TabIndex = 226;
            this.transparentLabel7.Text = "Device";
            this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabel7.TextAlignLocked = false;
            this.transparentLabel7.TextColorKey = null;
            this.transparentLabel7.TextDatabaseKey = "FormManageAlarms.Heading.Order";
            this.transparentLabel7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel7.TextMargin = 0;
            this.transparentLabel7.TextOpacity = 255;
            this.transparentLabel7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel7.TextUseParentText = true;
            this.transparentLabel7.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel8
            // 
            this.transparentLabel8.DatabaseKey = "FormManageAlarms.Heading.Location";
            this.transparentLabel8.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabel8.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel8.IdentifierForControl = null;
            this.transparentLabel8.Location = new System.Drawing.Point(902, 96);
            this.transparentLabel8.Name = "transparentLabel8";
            this.transparentLabel8.Size = new System.Drawing.Size(114, 37);
            this.transparentLabel8.StaticContentControl = true;
            this.transparentLabel8.TabIndex = 227;
            this.transparentLabel8.Text = "Device";
            this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel8.TextAlignLocked = false;
            this.transparentLabel8.TextColorKey = null;
            this.transparentLabel8.TextDatabaseKey = "FormManageAlarms.Heading.Location";
            this.transparentLabel8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabel8.TextMargin = 0;
            this.transparentLabel8.TextOpacity = 255;
            this.transparentLabel8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel8.TextUseParentText = true;
            this.transparentLabel8.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ssb_alarms
            // 
            this.ssb_alarms.BorderAroundScrollList = 1;
            this.ssb_alarms.BorderBetweenControls = 2;
            this.ssb_alarms.BorderBetweenRows = 1;
            this.ssb_alarms.CausesValidation = false;
            this.ssb_alarms.HideScrollBar = false;
            this.ssb_alarms.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            this.ssb_alarms.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.ssb_alarms.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this.ssb_alarms.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this.ssb_alarms.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this.ssb_alarms.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.ssb_alarms.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this.ssb_alarms.Location = new System.Drawing.Point(19, 135);
            this.ssb_alarms.Name = "ssb_alarms";
            this.ssb_alarms.NumberOfSelectedRow = -1;
            this.ssb_alarms.PauseLayoutRedrawing = false;
            this.ssb_alarms.ScrollingAmount = 1;
            this.ssb_alarms.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Overlay;
            this.ssb_alarms.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.ssb_alarms.ScrollingSpeed = 0;
            this.ssb_alarms.ScrollingSteps = 2;
            this.ssb_alarms.Size = new System.Drawing.Size(989, 277);
            this.ssb_alarms.TabIndex = 299;
            this.ssb_alarms.UseDeselection = true;
            this.ssb_alarms.UseDividers = true;
            this.ssb_alarms.UseScrollWrap = false;
            this.ssb_alarms.UseSelectedRow = false;
            this.ssb_alarms.UseSelectionAlwaysVisible = false;
            this.ssb_alarms.UseSlideScrolling = false;
            this.ssb_alarms.UseSnapToGrid = true;
            this.ssb_alarms.UseTopRowAlwaysSelected = false;
            // 
            // ssb_alarmdesc
            // 
            this.ssb_alarmdesc.BorderAroundScrollList = 1;
            this.ssb_alarmdesc.BorderBetweenControls = 2;
            this.ssb_alarmdesc.BorderBetweenRows = 1;
            this.ssb_alarmdesc.CausesValidation = false;
            this.ssb_alarmdesc.HideScrollBar = false;
            this.ssb_alarmdesc.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            this.ssb_alarmdesc.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.ssb_alarmdesc.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this.ssb_alarmdesc.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this.ssb_alarmdesc.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this.ssb_alarmdesc.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.ssb_alarmdesc.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this.ssb_alarmdesc.Location = new System.Drawing.Point(19, 438);
            this.ssb_alarmdesc.Name = "ssb_alarmdesc";
            this.ssb_alarmdesc.NumberOfSelectedRow = -1;
            this.ssb_alarmdesc.PauseLayoutRedrawing = false;
            this.ssb_alarmdesc.ScrollingAmount = 1;
            this.ssb_alarmdesc.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Overlay;
            this.ssb_alarmdesc.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.ssb_alarmdesc.ScrollingSpeed = 0;
            this.ssb_alarmdesc.ScrollingSteps = 2;
            this.ssb_alarmdesc.Size = new System.Drawing.Size(422, 295);
            this.ssb_alarmdesc.TabIndex = 300;
            this.ssb_alarmdesc.UseDeselection = true;
            this.ssb_alarmdesc.UseDividers = false;
            this.ssb_alarmdesc.UseScrollWrap = false;
            this.ssb_alarmdesc.UseSelectedRow = false;
            this.ssb_alarmdesc.UseSelectionAlwaysVisible = false;
            this.ssb_alarmdesc.UseSlideScrolling = false;
            this.ssb_alarmdesc.UseSnapToGrid = true;
            this.ssb_alarmdesc.UseTopRowAlwaysSelected = false;
            // 
            // QuietAlarm_imageButton
            // 
            this.QuietAlarm_imageButton.DatabaseKey = "FormManageAlarms.QuietAlarm";
            this.QuietAlarm_imageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.QuietAlarm_imageButton.Hilighted = false;
            this.QuietAlarm_imageButton.IdentifierForControl = null;
            this.QuietAlarm_imageButton.Location = new System.Drawing.Point(661, 64);
            this.QuietAlarm_imageButton.Name = "QuietAlarm_imageButton";
            this.QuietAlarm_imageButton.Size = new System.Drawing.Size(31, 31);
            this.QuietAlarm_imageButton.StaticContentControl = true;
            this.QuietAlarm_imageButton.TabIndex = 301;
            this.QuietAlarm_imageButton.Text = null;
            this.QuietAlarm_imageButton.TextAlignLocked = false;
            this.QuietAlarm_imageButton.TextColorKey = null;
            this.QuietAlarm_imageButton.TextDatabaseKey = null;
            this.QuietAlarm_imageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.QuietAlarm_imageButton.TextMargin = 0;
            this.QuietAlarm_imageButton.TextOpacity = 255;
            this.QuietAlarm_imageButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.QuietAlarm_imageButton.TextUseParentText = false;
            this.QuietAlarm_imageButton.Trimming = System.Drawing.StringTrimming.Word;
            this.QuietAlarm_imageButton.Click += new System.EventHandler(this.QuietAlarm_imageButton_Click);
            // 
            // QuietAlarm_transparentLabel
            // 
            this.QuietAlarm_transparentLabel.DatabaseKey = "FormManageAlarms.QuietAlarm";
            this.QuietAlarm_transparentLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.QuietAlarm_transparentLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LightText;
            this.QuietAlarm_transparentLabel.ForeColor = System.Drawing.Color.Black;
            this.QuietAlarm_transparentLabel.IdentifierForControl = null;
            this.QuietAlarm_transparentLabel.Location = new System.Drawing.Point(696, 62);
            this.QuietAlarm_transparentLabel.Name = "QuietAlarm_transparentLabel";
            this.QuietAlarm_transparentLabel.Size = new System.Drawing.Size(125, 33);
            this.QuietAlarm_transparentLabel.StaticContentControl = true;
            this.QuietAlarm_transparentLabel.TabIndex = 302;
            this.QuietAlarm_transparentLabel.Text = "Device";
            this.QuietAlarm_transparentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.QuietAlarm_transparentLabel.TextAlignLocked = false;
            this.QuietAlarm_transparentLabel.TextColorKey = null;
            this.QuietAlarm_transparentLabel.TextDatabaseKey = "FormManageAlarms.QuietAlarm";
            this.QuietAlarm_transparentLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LightText;
            this.QuietAlarm_transparentLabel.TextMargin = 0;
            this.QuietAlarm_transparentLabel.TextOpacity = 255;
            this.QuietAlarm_transparentLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.QuietAlarm_transparentLabel.TextUseParentText = true;
            this.QuietAlarm_transparentLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormManageAlarms
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.QuietAlarm_transparentLabel);
            this.Controls.Add(this.QuietAlarm_imageButton);
            this.Controls.Add(this.ssb_alarmdesc);
            this.Controls.Add(this.ssb_alarms);
            this.Controls.Add(this.transparentLabel8);
            this.Controls.Add(this.transparentLabel7);
            this.Controls.Add(this.AlarmResponseButton6);
            this.Controls.Add(this.AlarmResponseButton5);
            this.Controls.Add(this.AlarmResponseButton4);
            this.Controls.Add(this.AlarmResponseButton3);
            this.Controls.Add(this.AlarmResponseButton2);
            this.Controls.Add(this.AlarmResponseButton1);
            this.Controls.Add(this.AlarmResponseLabel6);
            this.Controls.Add(this.AlarmResponseLabel5);
            this.Controls.Add(this.AlarmResponseLabel4);
            this.Controls.Add(this.AlarmResponseLabel3);
            this.Controls.Add(this.AlarmResponseLabel2);
            this.Controls.Add(this.AlarmResponseLabel1);
            this.Controls.Add(this.imageBox5);
            this.Controls.Add(this.transparentLabel6);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Name = "FormManageAlarms";
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.transparentLabel6, 0);
            this.Controls.SetChildIndex(this.imageBox5, 0);
            this.Controls.SetChildIndex(this.AlarmResponseLabel1, 0);
            this.Controls.SetChildIndex(this.AlarmResponseLabel2, 0);
            this.Controls.SetChildIndex(this.AlarmResponseLabel3, 0);
            this.Controls.SetChildIndex(this.AlarmResponseLabel4, 0);
            this.Controls.SetChildIndex(this.AlarmResponseLabel5, 0);
            this.Controls.SetChildIndex(this.AlarmResponseLabel6, 0);
            this.Controls.SetChildIndex(this.AlarmResponseButton1, 0);
            this.Controls.SetChildIndex(this.AlarmResponseButton2, 0);
            this.Controls.SetChildIndex(this.AlarmResponseButton3, 0);
            this.Controls.SetChildIndex(this.AlarmResponseButton4, 0);
            this.Controls.SetChildIndex(this.AlarmResponseButton5, 0);
            this.Controls.SetChildIndex(this.AlarmResponseButton6, 0);
            this.Controls.SetChildIndex(this.transparentLabel7, 0);
            this.Controls.SetChildIndex(this.transparentLabel8, 0);
            this.Controls.SetChildIndex(this.ssb_alarms, 0);
            this.Controls.SetChildIndex(this.ssb_alarmdesc, 0);
            this.Controls.SetChildIndex(this.QuietAlarm_imageButton, 0);
            this.Controls.SetChildIndex(this.QuietAlarm_transparentLabel, 0);
            this.ResumeLayout(false);

        }
		#endregion
        
        #region IKioskViewTransition Members

        /// <summary>
        /// The order matters: the controller is told the form is entering, then the handlers are
        /// attached, then the list is drawn with no selection. Re-raising existing alarms comes
        /// last, after the handlers are in place.
        /// </summary>
        public void KioskViewActivated()
        {
        	ViewActivated();

        	MyController.EnteringForm();

        	MyController.ClearAlarmReceived += new ClearAlarmReceivedHandler(ClearAlarmReceived);
        	MyController.NewAlarmReceived   += new NewAlarmReceivedHandler(NewAlarmReceived);
        	Velneto.RetailPlatform.Media.Languages.Changed += new EventHandler(Languages_Changed);

        	UpdateAlarmView();
        	BlankOutAlarmResponses();

        	AlarmMonitor.Instance.ReraiseAlarmsInEpxSystemAlarmCollection();
        }
        #endregion

        /// <summary>
        /// Reactivation neither resubscribes nor rebuilds the list; it only re-reads the
        /// quiet-alarm state from the controller.
        /// </summary>
        public override void KioskViewReActivated()
        {
            base.KioskViewReActivated();

            UpdateQuietAlarmButton();
        }

        /// <summary>
        /// Wraps the raw alarm in a DPSAlarmItem only to read its Code, Device and OrderID for
        /// matching and logging. It is re-invoked on the UI thread when called from another thread.
        /// </summary>
        private void ClearAlarmReceived(IEpxAlarm alarm)
        {
            if(InvokeRequired)
            { 
                Invoke(new ClearAlarmReceivedHandler(ClearAlarmReceived), new object[] { alarm });
                return;
            }

            try
            {
                DPSAlarmItem alarmitem = new DPSAlarmItem();
                alarmitem.Alarm = alarm;

                m_log.LogInfo(string.Format("ClearAlarmReceived Alarm:[{0}]\nDevice:[{1}]\nDeviceText:[{2}]\nOrderId:[{3}]\nDesc:[{4}]\nSeverity:[{5}]",
                                            alarmitem.Code,
                                            alarmitem.Device,
                                            alarmitem.DeviceText,
                                            alarmitem.OrderID,
                                            alarmitem.Description,
                                            alarmitem.Severity));

                if (alarmitem.Audible)
                {
                    // Uses the same Code-Device key that NewAlarmReceived passed to StartSound.
                    MyController.StopSound(alarmitem.Code + "-" + alarmitem.Device);
                }

                // Removes only the first alarm whose Code, Device and OrderID all match, then
                // breaks, so the index shift from RemoveAt never matters. Example: with [X/dev1,
                // X/dev2], clearing X/dev2 removes index 1 only.
                for(int i=0; i<_completelistofalarms.Count; i++)
                { 
                    DPSAlarmItem currentalarm = _completelistofalarms[i];
                    if(currentalarm.Code == alarmitem.Code && currentalarm.Device == alarmitem.Device && currentalarm.OrderID == alarmitem.OrderID)
                    {
                        _completelistofalarms.RemoveAt(i);
                        // If the removed alarm was the selected one, its response buttons are
                        // hidden and the selection is dropped.
                        if(_currentlyselectedalarm != null && _currentlyselectedalarm.Code == alarmitem.Code && _currentlyselectedalarm.Device == alarmitem.Device && _currentlyselectedalarm.OrderID == alarmitem.OrderID)
                        {
                            BlankOutAlarmResponses();
                        }

                        break;
                    }
                }
            }

            catch (Exception ex)
            {

            }

            // Sits outside the try, so the view is redrawn even when matching throws.
            UpdateAlarmView();
        }

        private void NewAlarmReceived(IEpxAlarm alarm)
        {
            if (InvokeRequired)
            {
                Invoke(new NewAlarmReceivedHandler(NewAlarmReceived), new object[] { alarm });
                return;
            }

            DPSAlarmItem alarmitem = new DPSAlarmItem();
            alarmitem.Alarm = alarm;

            m_log.LogInfo(string.Format("NewAlarmReceived Alarm:[{0}]\nDevice:[{1}]\nDeviceText:[{2}]\nOrderId:[{3}]\nDesc:[{4}]\nSeverity:[{5}]",
                                            alarmitem.Code,
                                            alarmitem.Device,
                                            alarmitem.DeviceText,
                                            alarmitem.OrderID,
                                            alarmitem.Description,
                                            alarmitem.Severity));

            if (alarmitem.Audible)
            {
                MyController.StartSound(alarmitem.Code + "-" + alarmitem.Device);
            }

            // Fatal alarms are prepended and all others appended. Example: [W1], then fatal F1
            // gives [F1, W1], then fatal F2 gives [F2, F1, W1], then warning W2 gives [F2, F1, W1,
            // W2]. There is no duplicate check, so a repeated alarm adds a second row.
            if ( alarmitem.Severity == DPSAlarmItem.AlarmSeverity.FATAL )
            {
                _completelistofalarms.Insert(0, alarmitem);
            }
            else
            {
                _completelistofalarms.Add(alarmitem);
            }

            UpdateAlarmView();
        }

        private void UpdateAlarmView()
        {
            // Both boxes are emptied, so the description disappears on every rebuild. It is
            // refilled below only when exactly one alarm remains.
            ssb_alarms.RemoveAllRows(false);
            ssb_alarmdesc.RemoveAllRows(true);

            for (int i = 0; i < _completelistofalarms.Count; i++)
            {
                ArrayList newrow = new ArrayList();
                // Removing the handler before adding it keeps exactly one subscription per item
                // across repeated rebuilds. In C#, removing a delegate that was never added does
                // nothing.
                _completelistofalarms[i].Click -= new EventHandler(dpsAlarmItem_Click);
                _completelistofalarms[i].Click += new EventHandler(dpsAlarmItem_Click);
                newrow.Add(_completelistofalarms[i]);
                ssb_alarms.AddControls(newrow, i);
            }

            // A single alarm is selected automatically, which shows its responses and description
            // without a tap.
            if (_completelistofalarms.Count == 1)
            {
                dpsAlarmItem_Click(_completelistofalarms[0], new EventArgs());
            }

            FormDPSBase frm = GetFrontMostForm();
            if (frm != null)
            {
                if (_completelistofalarms.Count == 0)
                {
                    frm.UpdateAlarmTabErrorIndicator(false, false);
                }
                else if (_completelistofalarms.Count > 0 && _completelistofalarms[0].Severity == DPSAlarmItem.AlarmSeverity.FATAL)
                {
                    m_log.LogInfo("Updating tab with fatal alarm icon.");
                    frm.UpdateAlarmTabErrorIndicator(true, true);
                }
                else
                {
                    m_log.LogInfo("Updating tab with warning alarm icon.");
                    frm.UpdateAlarmTabErrorIndicator(false, true);
                }
            }

            UpdateQuietAlarmButton();
        }
        
        /// <summary>
        /// Visibility and enabled state come from the controller each time. The label's color key
        /// follows the enabled state: "Text.enabled" or "Text.disabled".
        /// </summary>
        private void UpdateQuietAlarmButton()
        {
            QuietAlarm_imageButton.Visible = MyController.QuietAlarmVisible;
            QuietAlarm_imageButton.Enabled = MyController.QuietAlarmEnabled;

            QuietAlarm_transparentLabel.Visible = MyController.QuietAlarmVisible;
            QuietAlarm_transparentLabel.Enabled = MyController.QuietAlarmEnabled;

            QuietAlarm_transparentLabel.TextColorKey = MyController.QuietAlarmEnabled ? "Text.enabled" : "Text.disabled";
        }

		private void BlankOutAlarmResponses()
		{
			// The count 6 matches the six label and button pairs built in the constructor.
			for(int i=0; i<6; i++)
			{
				_alarmresponselabels[i].Visible  = false;
				_alarmresponsebuttons[i].Visible = false;
			}

			for(int i=0; i<_completelistofalarms.Count; i++)
			{
				_completelistofalarms[i].UnSelectAlarm();
			}

			_currentlyselectedalarm = null;
		}

		/// <summary>
		/// Builds the long-text key from the alarm's Description. The "_RetailerCD" variant is used
		/// only for alarms in the NOTCDALARM state, and only when the lookup returns something
		/// other than the key itself, which is treated as a missing text. Example: Description
		/// "PAPER" tries "ALARMTEXT.LONG.PAPER_RetailerCD" first.
		/// </summary>
		private void UpdateAlarmDescription(DPSAlarmItem alarmitem)
		{
			string textkey     = "ALARMTEXT.LONG." + alarmitem.Description;
			string retailerkey = textkey + "_RetailerCD";
			string textkeytouse = "";
			if(alarmitem.CDAlarm == DPSAlarmItem.CDAlarmState.NOTCDALARM && _mm.GetTextString(retailerkey) != retailerkey)
			{
				textkeytouse = retailerkey;
			}
			else
			{
				textkeytouse = textkey;
			}

			try 
			{
				// If "sourcename" cannot be read, control jumps to the outer catch, which logs the
				// error, and the description box is not rebuilt.
				string physprintername  = alarmitem.Alarm.get_value("sourcename").ToString();
				string longdescresult   = GetLongDescriptionMessage(textkeytouse, alarmitem);

				// Printer detail is optional: any failure here leaves the base description as it
				// is. The caption and detail are appended only when the controller returns a
				// non-empty string.
				try
				{
					string printererrordetail  = alarmitem.Alarm.get_value("printererrordetail").ToString();
					string printererrorcaption = MediaSupport.Instance.GetTextString("FormManageAlarms.Heading.PrinterCode", "English - US");

					printererrordetail = MyController.GetPrinterAlarmDevString(physprintername, printererrordetail);
					if(printererrordetail != "")
					{
						longdescresult += Environment.NewLine + "\n" + printererrorcaption + " " + printererrordetail;
					}
				}

				catch(Exception e) {}


				// Splits the text into rows of the description box. Each row is a 375-wide label
				// whose measured height must not exceed 260. The consumed prefix is removed from
				// the remaining text and the loop repeats until nothing is left.
				int row = 0;
				ssb_alarmdesc.RemoveAllRows(true);

				while (longdescresult.Length > 0)
				{
					ArrayList newrow          = new ArrayList();
					string    currentlongdesc = null; 
					TransparentLabel newlength;
					newlength           = new TransparentLabel();
					newlength.FontCategory          = Velneto.RetailPlatform.Media.TextCategory.Label;
					newlength.TextAlign = ContentAlignment.MiddleLeft;
					newlength.TextColorKey          = "Text.Value";
					newlength.Size      = new Size(375, 260);
					newlength.Text      = longdescresult;
					currentlongdesc     = longdescresult;


					Graphics graphics = newlength.CreateGraphics();
					int height = (int)GuiUtils.MeasureText(graphics, newlength).Height;

					// Shortens the row text to just before its last '.', or by one character when
					// there is no '.' past index 0, until it fits. Example: "One. Two." too tall
					// becomes "One. Two", then "One". The next row then starts with ". Two.".
					while (height > 260)
					{
						int cut = currentlongdesc.LastIndexOf('.');
						if (cut <= 0)
						{
							cut = currentlongdesc.Length - 1;
						}
						currentlongdesc = currentlongdesc.Substring(0, cut);
						newlength.Text = currentlongdesc;
						height = (int)GuiUtils.MeasureText(graphics, newlength).Height;
					}

					newlength.Text = currentlongdesc;
					// The row's height is shrunk to the measured text height, so short rows take
					// less space than 260.
					newlength.Size      = new Size(375, height);
					newrow.Add(newlength);
					ssb_alarmdesc.AddControls(newrow, row);

					longdescresult = longdescresult.Remove(0, currentlongdesc.Length);
					row++;
				}


			} 
			catch (Exception ex) 
			{
				_logger.LogErr(ex.ToString());
			}

		}
        
		/// <summary>
		/// Priority order: the controller's advanced format, then the bag-item substitution, then
		/// the DVD wording for type 0, then the DVD wording for type 1 or 2. Any null or empty
		/// result falls back to the plain text for textKey.
		/// </summary>
		private string GetLongDescriptionMessage(string textKey, DPSAlarmItem alarmNumber)
		{
			string retVal = "";

            //get the DVD type if this is a DVD alarm
            int DvdType = -1;

            try
            {
                // DvdType stays -1 when the value is missing or is not an int, so neither DVD
                // branch is taken.
                DvdType = (int)alarmNumber.Alarm.get_value("DVDType");
            }
            catch (Exception ex) { }

            if (MyController.HasAdvancedAlarmFormat(alarmNumber.Code))
            {
                retVal = MyController.GetAdvancedAlarmFormat(alarmNumber);
            }
            else if (MyController.HasAlarmBagSubst(alarmNumber.Code))
            {
                retVal = MyController.AlarmBagItemSubst(textKey, alarmNumber);
            }
			else if ( DvdType == 0 )
			{
				retVal = MediaSupport.Instance.GetTextStringSubst(textKey, MediaSupport.Instance.GetTextString("PictureDVDMovie"), MediaSupport.Instance.GetTextString("PictureDVDMovie"));
			}
			else if ( DvdType == 1 || DvdType == 2 )
			{
				retVal = MediaSupport.Instance.GetTextStringSubst(textKey, MediaSupport.Instance.GetTextString("PictureDVDArchive2"), MediaSupport.Instance.GetTextString("PictureDVDArchive2"));
			}

			if ( (retVal == null) || (retVal == ""))
			{
				retVal = MediaSupport.Instance.GetTextString(textKey);
			}

			return retVal;
		}
        #region Click Events
        /// <summary>
        /// Clears the previous selection's buttons and highlight before showing the new one. When
        /// the code has a non-empty entry under OmAlarmMap\AlarmNotClearable, choicecount stays 0
        /// and no response buttons appear.
        /// </summary>
        private void dpsAlarmItem_Click(object sender, System.EventArgs e)
		{
			DPSAlarmItem alarmitem = sender as DPSAlarmItem;
			m_log.LogInfo("Alarmitem " + alarmitem.Code + " clicked.");
			BlankOutAlarmResponses();

			if(alarmitem != null)
			{
				_currentlyselectedalarm = alarmitem;

				try
				{
					int choicecount = 0;
					if(Cfg.GetString("OmAlarmMap\\AlarmNotClearable", alarmitem.Code, "").ToString().Length == 0)
                    {
                        choicecount = int.Parse(alarmitem.Alarm.get_value("choicecount").ToString());
                    }
					for(int i=0; i<choicecount; i++)
					{
						string responsetokey = alarmitem.Alarm.get_value("choice"+i).ToString();
						// Label i's text key is "ALARMTEXT.RESPONSE." plus choice i. For code
						// "12-751" the keys are set but the label and button stay hidden.
						_alarmresponselabels[i].TextDatabaseKey = "ALARMTEXT.RESPONSE." + responsetokey;
						if(alarmitem.Code != "12-751")
						{
							_alarmresponselabels[i].Visible  = true;
							_alarmresponsebuttons[i].Visible = true;
						}
					}
				}
				catch(Exception exc)
				{
				}

				// The description is rendered before the item is marked selected.
				UpdateAlarmDescription(alarmitem);

				alarmitem.SelectAlarm();
			}
		}

        private void QuietAlarm_imageButton_Click(object sender, System.EventArgs e)
        {
            MyController.QuietAlarm();
            UpdateQuietAlarmButton();
            // Forces an immediate repaint so the changed button state shows at once.
            Update();
        }

		/// <summary>
		/// Finds the index of the clicked button and recovers the token by stripping the prefix
		/// from the matching label's key. Example: "ALARMTEXT.RESPONSE.RETRY" gives "RETRY".
		/// </summary>
		private void dpsAlarmResponse_Click(object sender, System.EventArgs e)
		{
			ImageButton clickedbutton = sender as ImageButton;
			string alarmresponsetoken = null;
			for(int i=0; i<_alarmresponsebuttons.Length; i++)
			{
				if(clickedbutton == _alarmresponsebuttons[i])
				{
					if(i<_alarmresponselabels.Length)
					{
						alarmresponsetoken = _alarmresponselabels[i].TextDatabaseKey.Substring("ALARMTEXT.RESPONSE.".Length);
					}
					break;
				}
			}

			m_log.LogInfo("Alarmresponse button " + alarmresponsetoken + " clicked.");

			try
			{
				// The helper is initialised with the selected alarm, receives the chosen token,
				// and then the alarm itself is cleared.
				EpxAlarmResponseHelperClass alarmresponsehelper = new EpxAlarmResponseHelperClass();
				alarmresponsehelper.Init(_currentlyselectedalarm.Alarm);
				alarmresponsehelper.SetSelectedChoice(alarmresponsetoken);
				_currentlyselectedalarm.Alarm.Clear();
			}
			catch(Exception exc)
			{
			}

			// Removes the alarm from the list directly, even when the helper block above threw.
			ClearAlarmReceived(_currentlyselectedalarm.Alarm);
		}
        #endregion
        #region Language

        /// <summary>
        /// Only the selected alarm's description is rebuilt in the new language. Nothing happens
        /// when no alarm is selected.
        /// </summary>
        private void Languages_Changed(object sender, System.EventArgs e)
		{	
			if(_currentlyselectedalarm != null)
			{
				UpdateAlarmDescription(_currentlyselectedalarm);
			}
		}
        #endregion
    }
}
