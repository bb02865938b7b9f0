/*
 * Kiosk screen that lists the active alarms, shows the long description and response choices of
 * the selected one, and lets the operator answer an alarm or quiet its sound. Alarms arrive and
 * leave through the controller's NewAlarmReceived and ClearAlarmReceived events, which update
 * _completelistofalarms on the UI thread. After each change, UpdateAlarmView rebuilds the list box
 * and sets the alarm tab indicator on the front-most form. Clicking a row (dpsAlarmItem_Click)
 * fills the description box and up to six response button and label pairs, and a response click
 * sends the choice back to the alarm and removes it locally. KioskViewActivated subscribes to the
 * events and Dispose unsubscribes, so alarms reach this form only while it has been activated.
 */
namespace Velneto.DPS.Alarms
{
    using ALARMOBJECTSLib;
    using Velneto.DPS.AppObjects;
    using Velneto.DPS.GUIComponents;
    using Velneto.DPS.ManageOrders;
    using Velneto.DPS.SimpleAlerts;
    using Velneto.RetailPlatform.Alarm;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;



    public class FormManageAlarmsXL : FormDPSBaseXL, IKioskViewTransition
    {
        /// <summary>
        /// Alarms in display order, where row i of ssb_alarms is entry i. Fatal alarms are inserted
        /// at the front and others appended, and removals keep the order, so every fatal alarm
        /// comes before every non-fatal one.
        /// </summary>
        private List<DPSAlarmItemXL> _completelistofalarms;
        /// <summary>
        /// Parallel to _alarmresponsebuttons: slot i of each array shows choice i.
        /// dpsAlarmResponse_Click relies on this pairing to find the choice for a pressed button.
        /// </summary>
        private TransparentLabel[] _alarmresponselabels;
        private ImageButton[] _alarmresponsebuttons;
        /// <summary>
        /// Alarm whose responses and description are on screen, or null when nothing is selected.
        /// Set by dpsAlarmItem_Click and cleared by BlankOutAlarmResponses.
        /// </summary>
        private DPSAlarmItemXL _currentlyselectedalarm;
        /// <summary>
        /// Logs alarm traffic, clicks and the media reminder decision; _logger is used only for
        /// description errors.
        /// </summary>
        private LoggingHelper m_log;
        private ImageButton AlarmResponseButton1;
        private ImageButton AlarmResponseButton2;
        private ImageButton AlarmResponseButton3;
        private ImageButton AlarmResponseButton4;
        private ImageButton AlarmResponseButton5;
        private ImageButton AlarmResponseButton6;
        private TransparentLabel AlarmResponseLabel1;
        private TransparentLabel AlarmResponseLabel2;
        private TransparentLabel AlarmResponseLabel3;
        private TransparentLabel AlarmResponseLabel4;
        private TransparentLabel AlarmResponseLabel5;
        private TransparentLabel AlarmResponseLabel6;
        private TransparentLabel transparentLabel1;
        private TransparentLabel transparentLabel2;
        private TransparentLabel transparentLabel3;
        private TransparentLabel transparentLabel4;
        private TransparentLabel transparentLabel5;
        private TransparentLabel transparentLabel7;
        private TransparentLabel transparentLabel6;
        private TransparentLabel transparentLabel8;
        private SmoothScrollBox ssb_alarms;
        private SmoothScrollBox ssb_alarmdesc;
        private LoggingHelper _logger;
        private ImageButton QuietAlarm_imageButton;
        private TransparentLabel QuietAlarm_transparentLabel;
        private ImageBox listBackground;
        private TransparentLabel additionalMessageLabel;
        private System.ComponentModel.Container components = null;
#pragma warning disable 0169
#pragma warning disable 0414
        private IMediaSupport _mm = MediaSupport.Instance;
#pragma warning restore 0169
#pragma warning restore 0414

        public FormManageAlarmsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Must run first, because the arrays below capture the control references that it
            // creates.
            InitializeComponent();
            additionalMessageLabel.Hide();
            _logger = new LoggingHelper("FormManageAlarms");
            _alarmresponselabels = new TransparentLabel[] {
                AlarmResponseLabel1,
                AlarmResponseLabel2,
                AlarmResponseLabel3,
                AlarmResponseLabel4,
                AlarmResponseLabel5,
                AlarmResponseLabel6
            };

            _alarmresponsebuttons = new ImageButton[] {
                AlarmResponseButton1,
                AlarmResponseButton2,
                AlarmResponseButton3,
                AlarmResponseButton4,
                AlarmResponseButton5,
                AlarmResponseButton6
            };

            _completelistofalarms = new List<DPSAlarmItemXL>();
            m_log = new LoggingHelper("DPSFormManageAlarms");
            // dpsAlarmItem_Click compares the front-most form's MyTask with this value to decide
            // whether to show the media reminder.
            m_task = DPSTask.MANAGEALARMS;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is set, so the controller no longer calls into this
            // form after it is torn down.
            MyController.LeavingForm();
            MyController.ClearAlarmReceived -= this.ClearAlarmReceived;
            MyController.NewAlarmReceived -= this.NewAlarmReceived;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Properties
        /// <summary>
        /// Casts the base controller on every access, so a controller of another type throws
        /// InvalidCastException here.
        /// </summary>
        private FormManageAlarms.IController MyController
        {
            get { return (FormManageAlarms.IController)base.Controller; }
        }

        #endregion

        /// <summary>
        /// Lays out a fixed 1920x1080 screen: column headings at y 170, the alarm list at (60,
        /// 227), the description box at (60, 620), and response buttons in two columns of three at
        /// x 1300 and 1540, y 623, 723 and 823, each with its label 60 px to the right. Each
        /// SetChildIndex(control, 0) moves that control to the front, so the last one moved,
        /// additionalMessageLabel, ends up on top of the others.
        /// </summary>
        private void InitializeComponent()
        {
            this.AlarmResponseButton1 = new ImageButton();
            this.AlarmResponseButton2 = new ImageButton();
            this.AlarmResponseButton3 = new ImageButton();
            this.AlarmResponseButton4 = new ImageButton();
            this.AlarmResponseButton5 = new ImageButton();
            this.AlarmResponseButton6 = new ImageButton();
            this.AlarmResponseLabel1 = new TransparentLabel();
            this.AlarmResponseLabel2 = new TransparentLabel();
            this.AlarmResponseLabel3 = new TransparentLabel();
            this.AlarmResponseLabel4 = new TransparentLabel();
            this.AlarmResponseLabel5 = new TransparentLabel();
            this.AlarmResponseLabel6 = new TransparentLabel();
            this.transparentLabel1 = new TransparentLabel();
            this.transparentLabel2 = new TransparentLabel();
            this.transparentLabel3 = new TransparentLabel();
            this.transparentLabel4 = new TransparentLabel();
            this.transparentLabel5 = new TransparentLabel();
            this.transparentLabel6 = new TransparentLabel();
            this.transparentLabel7 = new TransparentLabel();
            this.transparentLabel8 = new TransparentLabel();
            this.ssb_alarms = new SmoothScrollBox();
            this.ssb_alarmdesc = new SmoothScrollBox();
            this.QuietAlarm_imageButton = new ImageButton();
            this.QuietAlarm_transparentLabel = new TransparentLabel();
            this.additionalMessageLabel = new TransparentLabel();
            this.listBackground = new ImageBox();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // AlarmResponseButton1
            // 
            this.AlarmResponseButton1.DatabaseKey = "FormManageAlarms.AlarmResponseBtn";
            this.AlarmResponseButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AlarmResponseButton1.Hilighted = false;
            this.AlarmResponseButton1.IdentifierForControl = null;
            this.AlarmResponseButton1.Location = new System.Drawing.Point(1300, 623);
            this.AlarmResponseButton1.Name = "AlarmResponseButton1";
            this.AlarmResponseButton1.SecureLogging = false;
            this.AlarmResponseButton1.Size = new System.Drawing.Size(48, 48);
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
            this.AlarmResponseButton2.Location = new System.Drawing.Point(1300, 723);
            this.AlarmResponseButton2.Name = "AlarmResponseButton2";
            this.AlarmResponseButton2.SecureLogging = false;
            this.AlarmResponseButton2.Size = new System.Drawing.Size(48, 48);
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
            this.AlarmResponseButton3.Location = new System.Drawing.Point(1300, 823);
            this.AlarmResponseButton3.Name = "AlarmResponseButton3";
            this.AlarmResponseButton3.SecureLogging = false;
            this.AlarmResponseButton3.Size = new System.Drawing.Size(48, 48);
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
            this.AlarmResponseButton4.Location = new System.Drawing.Point(1540, 623);
            this.AlarmResponseButton4.Name = "AlarmResponseButton4";
            this.AlarmResponseButton4.SecureLogging = false;
            this.AlarmResponseButton4.Size = new System.Drawing.Size(48, 48);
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
            this.AlarmResponseButton5.Location = new System.Drawing.Point(1540, 723);
            this.AlarmResponseButton5.Name = "AlarmResponseButton5";
            this.AlarmResponseButton5.SecureLogging = false;
            this.AlarmResponseButton5.Size = new System.Drawing.Size(48, 48);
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
            this.AlarmResponseButton6.Location = new System.Drawing.Point(1540, 823);
            this.AlarmResponseButton6.Name = "AlarmResponseButton6";
            this.AlarmResponseButton6.SecureLogging = false;
            this.AlarmResponseButton6.Size = new System.Drawing.Size(48, 48);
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
            this.AlarmResponseLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
            this.AlarmResponseLabel1.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel1.IdentifierForControl = null;
            this.AlarmResponseLabel1.Location = new System.Drawing.Point(1360, 623);
            this.AlarmResponseLabel1.Name = "AlarmResponseLabel1";
            this.AlarmResponseLabel1.Size = new System.Drawing.Size(150, 48);
            this.AlarmResponseLabel1.StaticContentControl = true;
            this.AlarmResponseLabel1.TabIndex = 204;
            this.AlarmResponseLabel1.Text = "transparentLabel1";
            this.AlarmResponseLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel1.TextAlignLocked = false;
            this.AlarmResponseLabel1.TextColorKey = "";
            this.AlarmResponseLabel1.TextDatabaseKey = null;
            this.AlarmResponseLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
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
            this.AlarmResponseLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
            this.AlarmResponseLabel2.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel2.IdentifierForControl = null;
            this.AlarmResponseLabel2.Location = new System.Drawing.Point(1360, 723);
            this.AlarmResponseLabel2.Name = "AlarmResponseLabel2";
            this.AlarmResponseLabel2.Size = new System.Drawing.Size(150, 48);
            this.AlarmResponseLabel2.StaticContentControl = true;
            this.AlarmResponseLabel2.TabIndex = 205;
            this.AlarmResponseLabel2.Text = "transparentLabel1";
            this.AlarmResponseLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel2.TextAlignLocked = false;
            this.AlarmResponseLabel2.TextColorKey = "";
            this.AlarmResponseLabel2.TextDatabaseKey = null;
            this.AlarmResponseLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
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
            this.AlarmResponseLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
            this.AlarmResponseLabel3.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel3.IdentifierForControl = null;
            this.AlarmResponseLabel3.Location = new System.Drawing.Point(1360, 823);
            this.AlarmResponseLabel3.Name = "AlarmResponseLabel3";
            this.AlarmResponseLabel3.Size = new System.Drawing.Size(150, 48);
            this.AlarmResponseLabel3.StaticContentControl = true;
            this.AlarmResponseLabel3.TabIndex = 206;
            this.AlarmResponseLabel3.Text = "transparentLabel1";
            this.AlarmResponseLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel3.TextAlignLocked = false;
            this.AlarmResponseLabel3.TextColorKey = "";
            this.AlarmResponseLabel3.TextDatabaseKey = null;
            this.AlarmResponseLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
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
            this.AlarmResponseLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
            this.AlarmResponseLabel4.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel4.IdentifierForControl = null;
            this.AlarmResponseLabel4.Location = new System.Drawing.Point(1600, 623);
            this.AlarmResponseLabel4.Name = "AlarmResponseLabel4";
            this.AlarmResponseLabel4.Size = new System.Drawing.Size(150, 48);
            this.AlarmResponseLabel4.StaticContentControl = true;
            this.AlarmResponseLabel4.TabIndex = 207;
            this.AlarmResponseLabel4.Text = "transparentLabel1";
            this.AlarmResponseLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel4.TextAlignLocked = false;
            this.AlarmResponseLabel4.TextColorKey = "";
            this.AlarmResponseLabel4.TextDatabaseKey = null;
            this.AlarmResponseLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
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
            this.AlarmResponseLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
            this.AlarmResponseLabel5.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel5.IdentifierForControl = null;
            this.AlarmResponseLabel5.Location = new System.Drawing.Point(1600, 723);
            this.AlarmResponseLabel5.Name = "AlarmResponseLabel5";
            this.AlarmResponseLabel5.Size = new System.Drawing.Size(150, 48);
            this.AlarmResponseLabel5.StaticContentControl = true;
            this.AlarmResponseLabel5.TabIndex = 208;
            this.AlarmResponseLabel5.Text = "transparentLabel1";
            this.AlarmResponseLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel5.TextAlignLocked = false;
            this.AlarmResponseLabel5.TextColorKey = "";
            this.AlarmResponseLabel5.TextDatabaseKey = null;
            this.AlarmResponseLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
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
            this.AlarmResponseLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
            this.AlarmResponseLabel6.ForeColor = System.Drawing.Color.Black;
            this.AlarmResponseLabel6.IdentifierForControl = null;
            this.AlarmResponseLabel6.Location = new System.Drawing.Point(1600, 823);
            this.AlarmResponseLabel6.Name = "AlarmResponseLabel6";
            this.AlarmResponseLabel6.Size = new System.Drawing.Size(150, 48);
            this.AlarmResponseLabel6.StaticContentControl = true;
            this.AlarmResponseLabel6.TabIndex = 209;
            this.AlarmResponseLabel6.Text = "transparentLabel1";
            this.AlarmResponseLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlarmResponseLabel6.TextAlignLocked = false;
            this.AlarmResponseLabel6.TextColorKey = "";
            this.AlarmResponseLabel6.TextDatabaseKey = null;
            this.AlarmResponseLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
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
            this.transparentLabel1.Location = new System.Drawing.Point(70, 170);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(80, 48);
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
            this.transparentLabel2.Location = new System.Drawing.Point(170, 170);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(180, 48);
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
            this.transparentLabel3.Location = new System.Drawing.Point(370, 170);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(830, 48);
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
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.transparentLabel4.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel4.IdentifierForControl = null;
            this.transparentLabel4.Location = new System.Drawing.Point(1420, 170);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(180, 48);
            this.transparentLabel4.StaticContentControl = true;
            this.transparentLabel4.TabIndex = 213;
            this.transparentLabel4.Text = "Device";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "FormManageAlarms.Heading.Device";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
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
            this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.transparentLabel5.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel5.IdentifierForControl = null;
            this.transparentLabel5.Location = new System.Drawing.Point(60, 130);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(1060, 20);
            this.transparentLabel5.StaticContentControl = true;
            this.transparentLabel5.TabIndex = 215;
            this.transparentLabel5.Text = "Alarms";
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = "FormManageAlarms.Title";
            this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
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
            this.transparentLabel6.Location = new System.Drawing.Point(60, 590);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(1150, 20);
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
            // transparentLabel7
            // 
            this.transparentLabel7.DatabaseKey = "FormManageAlarms.Heading.Order";
            this.transparentLabel7.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel7.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel7.IdentifierForControl = null;
            this.transparentLabel7.Location = new System.Drawing.Point(1220, 170);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new System.Drawing.Size(180, 48);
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
            this.transparentLabel8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.transparentLabel8.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel8.IdentifierForControl = null;
            this.transparentLabel8.Location = new System.Drawing.Point(1620, 170);
            this.transparentLabel8.Name = "transparentLabel8";
            this.transparentLabel8.Size = new System.Drawing.Size(180, 48);
            this.transparentLabel8.StaticContentControl = true;
            this.transparentLabel8.TabIndex = 227;
            this.transparentLabel8.Text = "Device";
            this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel8.TextAlignLocked = false;
            this.transparentLabel8.TextColorKey = null;
            this.transparentLabel8.TextDatabaseKey = "FormManageAlarms.Heading.Location";
            this.transparentLabel8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.transparentLabel8.TextMargin = 0;
            this.transparentLabel8.TextOpacity = 255;
            this.transparentLabel8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel8.TextUseParentText = true;
            this.transparentLabel8.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ssb_alarms
            // 
            this.ssb_alarms.AllowDeselection = true;
            this.ssb_alarms.AllowScrollWrap = false;
            this.ssb_alarms.AllowSlideScrolling = false;
            this.ssb_alarms.BackColor = System.Drawing.Color.Black;
            this.ssb_alarms.BackgroundImageKey = "CommonForm.scrollBoxBackground";
            this.ssb_alarms.BorderAroundScrollList = 1;
            this.ssb_alarms.BorderBetweenControls = 1;
            this.ssb_alarms.BorderBetweenRows = 3;
            this.ssb_alarms.BorderSize = 1;
            this.ssb_alarms.CausesValidation = false;
            this.ssb_alarms.DownButtonImageKey = "CommonForm.btnScrollDownBig";
            this.ssb_alarms.EnhanceSlideScrollingControl = 0;
            this.ssb_alarms.HideScrollBar = false;
            this.ssb_alarms.HorizontalBuffer = 1;
            this.ssb_alarms.ImageKeyBackground = "CommonForm.scrollBoxBackground";
            this.ssb_alarms.ImageKeyDivider = "CommonForm.scrollBoxLine";
            this.ssb_alarms.ImageKeyDownButton = "CommonForm.btnScrollDownBig";
            this.ssb_alarms.ImageKeyScrollBar = "CommonForm.scrollBar";
            this.ssb_alarms.ImageKeyScrollKnob = "CommonForm.btnScrollTrackerBig";
            this.ssb_alarms.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.ssb_alarms.ImageKeyUpButton = "CommonForm.btnScrollUpBig";
            this.ssb_alarms.LeftMargin = 0;
            this.ssb_alarms.Location = new System.Drawing.Point(60, 227);
            this.ssb_alarms.Name = "ssb_alarms";
            this.ssb_alarms.NumberOfSelectedRow = -1;
            this.ssb_alarms.PauseLayoutRedrawing = false;
            this.ssb_alarms.PauseUpdating = false;
            this.ssb_alarms.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.ssb_alarms.ScrollBarImageKey = "CommonForm.scrollBar";
            this.ssb_alarms.ScrollingAmount = 1;
            this.ssb_alarms.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.ssb_alarms.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.ssb_alarms.ScrollingSpeed = 0;
            this.ssb_alarms.ScrollingSteps = 2;
            this.ssb_alarms.ScrollKnobImageKey = "CommonForm.btnScrollTrackerBig";
            this.ssb_alarms.SelectedRow = -1;
            this.ssb_alarms.SelectionAlwaysVisible = false;
            this.ssb_alarms.ShowSelectedRow = false;
            this.ssb_alarms.Size = new System.Drawing.Size(1789, 336);
            this.ssb_alarms.TabIndex = 299;
            this.ssb_alarms.TopMargin = 0;
            this.ssb_alarms.TopRowAlwaysSelected = false;
            this.ssb_alarms.UpButtonImageKey = "CommonForm.btnScrollUpBig";
            this.ssb_alarms.UseDeselection = true;
            this.ssb_alarms.UseDividers = true;
            this.ssb_alarms.UseScrollWrap = false;
            this.ssb_alarms.UseSelectedRow = false;
            this.ssb_alarms.UseSelectionAlwaysVisible = false;
            this.ssb_alarms.UseSlideScrolling = false;
            this.ssb_alarms.UseSnapToGrid = true;
            this.ssb_alarms.UseTopRowAlwaysSelected = false;
            this.ssb_alarms.UseVerticalDivider = true;
            this.ssb_alarms.VerticalBuffer = 3;
            this.ssb_alarms.VerticalDividerImageKey = "CommonForm.scrollBoxLine";
            // 
            // ssb_alarmdesc
            // 
            this.ssb_alarmdesc.AllowDeselection = true;
            this.ssb_alarmdesc.AllowScrollWrap = false;
            this.ssb_alarmdesc.AllowSlideScrolling = false;
            this.ssb_alarmdesc.BackgroundImageKey = "CommonForm.scrollBoxBackground";
            this.ssb_alarmdesc.BorderAroundScrollList = 1;
            this.ssb_alarmdesc.BorderBetweenControls = 2;
            this.ssb_alarmdesc.BorderBetweenRows = 1;
            this.ssb_alarmdesc.BorderSize = 1;
            this.ssb_alarmdesc.CausesValidation = false;
            this.ssb_alarmdesc.DownButtonImageKey = "CommonFormXL.btnScrollDown";
            this.ssb_alarmdesc.EnhanceSlideScrollingControl = 0;
            this.ssb_alarmdesc.HideScrollBar = false;
            this.ssb_alarmdesc.HorizontalBuffer = 2;
            this.ssb_alarmdesc.ImageKeyBackground = "CommonForm.scrollBoxBackground";
            this.ssb_alarmdesc.ImageKeyDivider = "CommonForm.scrollBoxLine";
            this.ssb_alarmdesc.ImageKeyDownButton = "CommonFormXL.btnScrollDown";
            this.ssb_alarmdesc.ImageKeyScrollBar = "CommonForm.scrollBar";
            this.ssb_alarmdesc.ImageKeyScrollKnob = "CommonFormXL.btnScrollTracker";
            this.ssb_alarmdesc.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.ssb_alarmdesc.ImageKeyUpButton = "CommonFormXL.btnScrollUp";
            this.ssb_alarmdesc.LeftMargin = 0;
            this.ssb_alarmdesc.Location = new System.Drawing.Point(60, 620);
            this.ssb_alarmdesc.Name = "ssb_alarmdesc";
            this.ssb_alarmdesc.NumberOfSelectedRow = -1;
            this.ssb_alarmdesc.PauseLayoutRedrawing = false;
            this.ssb_alarmdesc.PauseUpdating = false;
            this.ssb_alarmdesc.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.ssb_alarmdesc.ScrollBarImageKey = "CommonForm.scrollBar";
            this.ssb_alarmdesc.ScrollingAmount = 1;
            this.ssb_alarmdesc.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.ssb_alarmdesc.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.ssb_alarmdesc.ScrollingSpeed = 0;
            this.ssb_alarmdesc.ScrollingSteps = 2;
            this.ssb_alarmdesc.ScrollKnobImageKey = "CommonFormXL.btnScrollTracker";
            this.ssb_alarmdesc.SelectedRow = -1;
            this.ssb_alarmdesc.SelectionAlwaysVisible = false;
            this.ssb_alarmdesc.ShowSelectedRow = false;
            this.ssb_alarmdesc.Size = new System.Drawing.Size(1150, 356);
            this.ssb_alarmdesc.TabIndex = 300;
            this.ssb_alarmdesc.TopMargin = 0;
            this.ssb_alarmdesc.TopRowAlwaysSelected = false;
            this.ssb_alarmdesc.UpButtonImageKey = "CommonFormXL.btnScrollUp";
            this.ssb_alarmdesc.UseDeselection = true;
            this.ssb_alarmdesc.UseDividers = false;
            this.ssb_alarmdesc.UseScrollWrap = false;
            this.ssb_alarmdesc.UseSelectedRow = false;
            this.ssb_alarmdesc.UseSelectionAlwaysVisible = false;
            this.ssb_alarmdesc.UseSlideScrolling = false;
            this.ssb_alarmdesc.UseSnapToGrid = true;
            this.ssb_alarmdesc.UseTopRowAlwaysSelected = false;
            this.ssb_alarmdesc.UseVerticalDivider = false;
            this.ssb_alarmdesc.VerticalBuffer = 1;
            this.ssb_alarmdesc.VerticalDividerImageKey = "CommonForm.scrollBoxLine";
            // 
            // QuietAlarm_imageButton
            // 
            this.QuietAlarm_imageButton.DatabaseKey = "FormManageAlarms.QuietAlarm";
            this.QuietAlarm_imageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.QuietAlarm_imageButton.Hilighted = false;
            this.QuietAlarm_imageButton.IdentifierForControl = null;
            this.QuietAlarm_imageButton.Location = new System.Drawing.Point(1610, 100);
            this.QuietAlarm_imageButton.Name = "QuietAlarm_imageButton";
            this.QuietAlarm_imageButton.SecureLogging = false;
            this.QuietAlarm_imageButton.Size = new System.Drawing.Size(48, 48);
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
            this.QuietAlarm_transparentLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
            this.QuietAlarm_transparentLabel.ForeColor = System.Drawing.Color.Black;
            this.QuietAlarm_transparentLabel.IdentifierForControl = null;
            this.QuietAlarm_transparentLabel.Location = new System.Drawing.Point(1670, 100);
            this.QuietAlarm_transparentLabel.Name = "QuietAlarm_transparentLabel";
            this.QuietAlarm_transparentLabel.Size = new System.Drawing.Size(150, 48);
            this.QuietAlarm_transparentLabel.StaticContentControl = true;
            this.QuietAlarm_transparentLabel.TabIndex = 302;
            this.QuietAlarm_transparentLabel.Text = "Device";
            this.QuietAlarm_transparentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.QuietAlarm_transparentLabel.TextAlignLocked = false;
            this.QuietAlarm_transparentLabel.TextColorKey = null;
            this.QuietAlarm_transparentLabel.TextDatabaseKey = "FormManageAlarms.QuietAlarm";
            this.QuietAlarm_transparentLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
            this.QuietAlarm_transparentLabel.TextMargin = 0;
            this.QuietAlarm_transparentLabel.TextOpacity = 255;
            this.QuietAlarm_transparentLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.QuietAlarm_transparentLabel.TextUseParentText = true;
            this.QuietAlarm_transparentLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // additionalMessageLabel
            // 
            this.additionalMessageLabel.DatabaseKey = null;
            this.additionalMessageLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.additionalMessageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.additionalMessageLabel.ForeColor = System.Drawing.Color.Black;
            this.additionalMessageLabel.IdentifierForControl = null;
            this.additionalMessageLabel.Location = new System.Drawing.Point(1238, 620);
            this.additionalMessageLabel.Name = "additionalMessageLabel";
            this.additionalMessageLabel.Size = new System.Drawing.Size(626, 356);
            this.additionalMessageLabel.StaticContentControl = true;
            this.additionalMessageLabel.TabIndex = 303;
            this.additionalMessageLabel.Text = "additionalMessageLabel";
            this.additionalMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.additionalMessageLabel.TextAlignLocked = false;
            this.additionalMessageLabel.TextColorKey = "";
            this.additionalMessageLabel.TextDatabaseKey = null;
            this.additionalMessageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.additionalMessageLabel.TextMargin = 0;
            this.additionalMessageLabel.TextOpacity = 255;
            this.additionalMessageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.additionalMessageLabel.TextUseParentText = true;
            this.additionalMessageLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.additionalMessageLabel.Visible = false;
            // 
            // listBackground
            // 
            this.listBackground.DatabaseKey = "FormManageAlarms.listBackground";
            this.listBackground.IdentifierForControl = "FormManageAlarms.listBackground";
            this.listBackground.Location = new System.Drawing.Point(60, 160);
            this.listBackground.Name = "listBackground";
            this.listBackground.Size = new System.Drawing.Size(1751, 403);
            this.listBackground.StaticContentControl = false;
            this.listBackground.TabIndex = 303;
            // 
            // FormManageAlarmsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.additionalMessageLabel);
            this.Controls.Add(this.ssb_alarms);
            this.Controls.Add(this.transparentLabel8);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel7);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.listBackground);
            this.Controls.Add(this.QuietAlarm_transparentLabel);
            this.Controls.Add(this.QuietAlarm_imageButton);
            this.Controls.Add(this.ssb_alarmdesc);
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
            this.Controls.Add(this.transparentLabel6);
            this.Controls.Add(this.transparentLabel5);
            this.Name = "FormManageAlarmsXL";
            this.Controls.SetChildIndex(this.backgroundPanel, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.transparentLabel6, 0);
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
            this.Controls.SetChildIndex(this.ssb_alarmdesc, 0);
            this.Controls.SetChildIndex(this.QuietAlarm_imageButton, 0);
            this.Controls.SetChildIndex(this.QuietAlarm_transparentLabel, 0);
            this.Controls.SetChildIndex(this.listBackground, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel7, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.transparentLabel8, 0);
            this.Controls.SetChildIndex(this.ssb_alarms, 0);
            this.Controls.SetChildIndex(this.additionalMessageLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.ResumeLayout(false);
        }


        #region KioskView Overrides
        /// <summary>
        /// Calls EnteringForm and subscribes to the alarm events before the view is built, so the
        /// list reflects events from this point on.
        /// </summary>
        public void KioskViewActivated()
        {
            this.ViewActivated();
            MyController.EnteringForm();
            this.MyController.ClearAlarmReceived += this.ClearAlarmReceived;
            this.MyController.NewAlarmReceived += this.NewAlarmReceived;
            Languages.Changed += new EventHandler(this.Languages_Changed);
            // When exactly one alarm exists this auto-selects it, but the BlankOutAlarmResponses
            // call that follows clears that selection and hides its responses again.
            UpdateAlarmView();
            BlankOutAlarmResponses();
            // Alarms are re-raised only outside simple mode.
            if (!SimpleModeHelper.Instance.SimpleModeEnabled)
            {
                AlarmMonitor.Instance.ReraiseAlarmsInEpxSystemAlarmCollection();
            }
        }

        /// <summary>
        /// Refreshes only the quiet button; the alarm list is not rebuilt on reactivation.
        /// </summary>
        public override void KioskViewReActivated()
        {
            base.KioskViewReActivated();
            this.UpdateQuietAlarmButton();
        }

        #endregion

        #region Event Handling
        /// <summary>
        /// Called from the controller event and directly from dpsAlarmResponse_Click. Invoke
        /// marshals the call onto the UI thread and waits for it, and the early return stops the
        /// background-thread pass from touching the controls.
        /// </summary>
        private void ClearAlarmReceived(IEpxAlarm alarm)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ClearAlarmReceivedHandler(this.ClearAlarmReceived), new Object[] { alarm });
                return;
            }

            try
            {
                // A temporary item wraps the incoming alarm only to read its Code, Device, OrderID
                // and Audible values for matching and logging.
                DPSAlarmItemXL cadt = new DPSAlarmItemXL();
                cadt.Alarm = alarm;
                m_log.LogInfo(String.Format("ClearAlarmReceived Alarm:[{0}]\nDevice:[{1}]\nDeviceText:[{2}]\nOrderId:[{3}]\nDesc:[{4}]\nSeverity:[{5}]",
                    cadt.Code, cadt.Device, cadt.DeviceText, cadt.OrderID, cadt.Description, cadt.Severity));
                if (cadt.Audible)
                {
                    // The sound key is Code and Device joined by '-', the same form StartSound
                    // uses in NewAlarmReceived, so the matching sound stops. For example, code
                    // "12-83" on device "P1" gives "12-83-P1".
                    MyController.StopSound(String.Format("{0}-{1}", cadt.Code, cadt.Device));
                }

                // Removes only the first entry matching Code, Device and OrderID. If no entry
                // matches, the list is unchanged but the sound stop and view rebuild still happen.
                for (int i = 0; i < _completelistofalarms.Count; i++ )
                {
                    DPSAlarmItemXL adt = _completelistofalarms[i];
                    if (adt.Code != cadt.Code ||
                        adt.Device != cadt.Device ||
                        adt.OrderID != cadt.OrderID)
                    {
                        continue;
                    }

                    _completelistofalarms.RemoveAt(i);

                    // Responses are blanked only when the removed alarm is the selected one;
                    // another selection stays as it was.
                    if((_currentlyselectedalarm != null) &&
                        (_currentlyselectedalarm.Code == cadt.Code) &&
                        (_currentlyselectedalarm.Device == cadt.Device) &&
                        (_currentlyselectedalarm.OrderID == cadt.OrderID))
                    {
                        BlankOutAlarmResponses();
                    }
                    break;
                }

                // Hides the media reminder whenever any out-of-media alarm clears, whether or not
                // it was the selected one.
                if (OutOfMedia(cadt))
                {
                    additionalMessageLabel.Hide();
                    additionalMessageLabel.SendToBack();
                }
            }
            catch (Exception)
            {
            }

            // Runs even after an exception has been swallowed above, so the view is always
            // rebuilt.
            UpdateAlarmView();
        }

        /// <summary>
        /// Marshals to the UI thread like ClearAlarmReceived. No duplicate check is made, so an
        /// alarm raised twice gets two rows.
        /// </summary>
        private void NewAlarmReceived(IEpxAlarm alarm)
        {
            if (this.InvokeRequired)
            {   
                this.Invoke(new NewAlarmReceivedHandler(this.NewAlarmReceived), new Object[] { alarm });
                return;
            }
            DPSAlarmItemXL cadt = new DPSAlarmItemXL();
            cadt.Alarm = alarm;
            m_log.LogInfo(String.Format("NewAlarmReceived Alarm:[{0}]\nDevice:[{1}]\nDeviceText:[{2}]\nOrderId:[{3}]\nDesc:[{4}]\nSeverity:[{5}]",
                cadt.Code, cadt.Device, cadt.DeviceText, cadt.OrderID, cadt.Description, cadt.Severity));

            if (cadt.Audible)
            {
                MyController.StartSound(String.Format("{0}-{1}", cadt.Code, cadt.Device));
            }

            // Putting fatal alarms at index 0 keeps them ahead of the others, and UpdateAlarmView
            // reads only entry 0 to choose the fatal icon.
            if (cadt.Severity == AlarmSeverityEnum.Fatal)
            {
                _completelistofalarms.Insert(0, cadt);
            }
            else
            {
                _completelistofalarms.Add(cadt);
            }

            UpdateAlarmView();
        }

        /// <summary>
        /// Exact, case-sensitive string match against a fixed set of sixteen codes split across
        /// four groups; any code outside the set returns false. A null Code throws.
        /// </summary>
        private bool OutOfMedia(DPSAlarmItemXL alarmitem)
        {
            if (alarmitem.Code.Equals("12-83") ||
                alarmitem.Code.Equals("12-2006") ||
                alarmitem.Code.Equals("12-2007") ||
                alarmitem.Code.Equals("12-2008") ||
                alarmitem.Code.Equals("12-2009") ||
                alarmitem.Code.Equals("12-2010") ||
                alarmitem.Code.Equals("12-2011") ||
                alarmitem.Code.Equals("12-2032"))
            {
                return true;
            }
            if (alarmitem.Code.Equals("12-768") ||
                alarmitem.Code.Equals("12-4008") ||
                alarmitem.Code.Equals("12-4009"))
            {
                return true;
            }
 
            if (alarmitem.Code.Equals("12-1003"))
            {
                return true;
                
            }
            if (alarmitem.Code.Equals("12-2041") ||
                alarmitem.Code.Equals("12-2042") ||
                alarmitem.Code.Equals("12-2043") ||
                alarmitem.Code.Equals("12-2044"))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the whole list on every change instead of editing single rows.
        /// </summary>
        private void UpdateAlarmView()
        {
            int i;
            ssb_alarms.RemoveAllRows(false);
            // Also clears the description box, which is filled again only by the single-alarm
            // auto-select below or by a later row click.
            ssb_alarmdesc.RemoveAllRows(true);
            for (i = 0; i < _completelistofalarms.Count; i++)
            {
                ArrayList a = new ArrayList();
                // Removing before adding leaves each item with exactly one Click subscription,
                // even though items are reused across many rebuilds. Removing a handler that is
                // not attached does nothing.
                _completelistofalarms[i].Click -= new EventHandler(this.dpsAlarmItem_Click);
                _completelistofalarms[i].Click += new EventHandler(this.dpsAlarmItem_Click);
                a.Add(_completelistofalarms[i]);
                ssb_alarms.AddControls(a, i);
            }
            // With exactly one alarm it is selected automatically, so its description and
            // responses show without a click.
            if (_completelistofalarms.Count == 1)
            {
                dpsAlarmItem_Click(_completelistofalarms[0], new EventArgs());
            }

            // Zero alarms gives (false, false), a fatal alarm first gives (true, true), and
            // anything else gives (false, true). Checking only index 0 is enough because of the
            // fatal-first ordering of the list.
            FormDPSBaseXL frontmostform = base.GetFrontMostForm();
            if (frontmostform != null)
            {
                if (_completelistofalarms.Count == 0)
                {
                    frontmostform.UpdateAlarmTabErrorIndicator(false, false);
                }
                else if ((_completelistofalarms.Count > 0) && (_completelistofalarms[0].Severity == AlarmSeverityEnum.Fatal))
                {
                    m_log.LogInfo("Updating tab with fatal alarm icon.");
                    frontmostform.UpdateAlarmTabErrorIndicator(true, true);
                }
                else
                {
                    m_log.LogInfo("Updating tab with warning alarm icon.");
                    frontmostform.UpdateAlarmTabErrorIndicator(false, true);
                }
            }
            UpdateQuietAlarmButton();
        }

        /// <summary>
        /// Mirrors the controller's quiet-alarm state onto the button and its label; the label's
        /// colour key switches between enabled and disabled text.
        /// </summary>
        private void UpdateQuietAlarmButton()
        {
            // set alarm button and label visibility
            QuietAlarm_imageButton.Visible = this.MyController.QuietAlarmVisible;
            QuietAlarm_imageButton.Enabled = this.MyController.QuietAlarmEnabled;
            QuietAlarm_transparentLabel.Visible = this.MyController.QuietAlarmVisible;
            QuietAlarm_transparentLabel.Enabled = this.MyController.QuietAlarmEnabled;
            QuietAlarm_transparentLabel.TextColorKey = this.MyController.QuietAlarmEnabled ? "Text.enabled" : "Text.disabled";
        }

        /// <summary>
        /// Hides all six response pairs, deselects every listed item and clears the selection,
        /// leaving the form with nothing selected.
        /// </summary>
        private void BlankOutAlarmResponses()
        {
            for (int i = 0; i < 6; i++)
            {
                _alarmresponselabels[i].Visible = false;
                _alarmresponsebuttons[i].Visible = false;
            }
            for (int i = 0; i < _completelistofalarms.Count; i++)
            {
                _completelistofalarms[i].UnSelectAlarm();
            }
            _currentlyselectedalarm = null;
        }

        private void UpdateAlarmDescription(DPSAlarmItemXL alarmitem)
        {
            // For example, Description "X" gives "ALARMTEXT.LONG.X" and the CD variant
            // "ALARMTEXT.LONG.X_RetailerCD".
            String aDefaultKey = "ALARMTEXT.LONG." + alarmitem.Description;
            String aCDKey = aDefaultKey + "_RetailerCD";
            String textkey = "";

            // The CD text is used only for CD alarms whose lookup returns something other than the
            // key itself; a result equal to the key is treated as missing text.
            if (alarmitem.CDAlarm == CDAlarmType.Yes && aCDKey != MediaSupport.Instance.GetTextString(aCDKey))
            {
                textkey = aCDKey;
            }
            else
            {
                textkey = aDefaultKey;
            }


            try
            {
                // If the alarm has no sourcename value, the outer catch logs the error and the
                // description box stays as it was.
                string sourceName = alarmitem.Alarm.get_value("sourcename").ToString();

  
                string adesc = "";

                adesc = this.GetLongDescriptionMessage(textkey, alarmitem);

                //Show Printer Cause and Solution
                try
                {
                    // The printer detail is optional: any failure reading or resolving it is
                    // ignored and the description is shown without it. When present, it goes on a
                    // new line after the heading text, which is always looked up in "English -
                    // US".
                    String DevText = alarmitem.Alarm.get_value("printererrordetail").ToString();
                    String PrinterCodeText = MediaSupport.Instance.GetTextString("FormManageAlarms.Heading.PrinterCode", "English - US");

                    DevText = this.MyController.GetPrinterAlarmDevString(sourceName, DevText);
                    if (DevText != "")
                    {
                        adesc = adesc + System.Environment.NewLine + PrinterCodeText + " " + DevText;
                    }
                }
                catch (Exception)
                {
                }

                // Splits the text into rows of at most 260 px, measured at width 1060. Each row is
                // cut at the last '.', which starts the next row, or one character is dropped per
                // pass if no such period exists.
                int rowcounter = 0;
                ssb_alarmdesc.RemoveAllRows(true);
                while (adesc.Length > 0)
                {
                    ArrayList controls = new ArrayList();
                    String aLine = null;
                    TransparentLabel tl = new TransparentLabel();
                    tl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
                    tl.TextAlign = ContentAlignment.MiddleLeft;
                    tl.TextColorKey = "Text.Value";
                    tl.Size = new Size(1060, 290);
                    tl.Text = adesc;

                    aLine = adesc;
                    Graphics g = tl.CreateGraphics();
                    int iTextHeight = (int)GuiUtils.MeasureText(g, tl).Height;
                    // Example: "A. B. C." measured too tall is cut to "A. B. C" and then "A. B".
                    // If "A. B" fits, it becomes row 0, and the remainder ". C." is measured for
                    // row 1.
                    while (iTextHeight > 260)
                    {
                        int cut = aLine.LastIndexOf('.');
                        if (cut <= 0)
                        {
                            cut = aLine.Length - 1;
                        }
                        aLine = aLine.Substring(0, cut);
                        tl.Text = aLine;
                        iTextHeight = (int)GuiUtils.MeasureText(g, tl).Height;
                    }
                    tl.Text = aLine;
                    tl.Size = new Size(1060, iTextHeight);

                    controls.Add(tl);
                    ssb_alarmdesc.AddControls(controls, rowcounter);

                    // Removes exactly the characters placed in this row, so the rows together give
                    // back the full text.
                    adesc = adesc.Remove(0, aLine.Length);
                    rowcounter++;

                }
            }
            catch (Exception e)
            {
                _logger.LogErr(e.ToString());
            }

        }

        /// <summary>
        /// Picks the first available source in order: the advanced format, bag substitution, then
        /// DVD-type substitution. If none yields text, it falls back to the plain text for textKey.
        /// </summary>
        private string GetLongDescriptionMessage(String textKey, DPSAlarmItemXL alarmNumber)
        {
            String message = "";

            int CpcInfoDVDType = -1;
            try
            {
                // The unboxing cast needs a boxed int; a missing value or one of another type
                // leaves the type at -1, which skips both DVD branches.
                CpcInfoDVDType = (int)alarmNumber.Alarm.get_value("DVDType");
            }
            catch (System.Exception)
            {
            }

            if (this.MyController.HasAdvancedAlarmFormat(alarmNumber.Code))
            {
                message = this.MyController.GetAdvancedAlarmFormat(alarmNumber);
            }
            else if (this.MyController.HasAlarmBagSubst(alarmNumber.Code))
            {
                message = this.MyController.AlarmBagItemSubst(textKey, alarmNumber);
            }
            else if (CpcInfoDVDType == 0)
            {
                // The same substituted string fills both placeholders.
                message = MediaSupport.Instance.GetTextStringSubst(textKey, new string[] { MediaSupport.Instance.GetTextString("PictureDVDMovie"), MediaSupport.Instance.GetTextString("PictureDVDMovie") });
            }
            else if (CpcInfoDVDType == 1 || CpcInfoDVDType == 2)
            {
                message = MediaSupport.Instance.GetTextStringSubst(textKey, new string[] { MediaSupport.Instance.GetTextString("PictureDVDArchive2"), MediaSupport.Instance.GetTextString("PictureDVDArchive2") });
            }

            if (message == null || message == "")
            {
                message = MediaSupport.Instance.GetTextString(textKey);
            }
            return message;
        }


        #endregion

        #region Event Handling
        private void dpsAlarmItem_Click(object sender, EventArgs e)
        {
            DPSAlarmItemXL cadt = sender as DPSAlarmItemXL;

            m_log.LogInfo("Alarmitem " + cadt.Code + " clicked.");

            BlankOutAlarmResponses();
            if (cadt != null)
            {
                _currentlyselectedalarm = cadt;

                try
                {
                    int numchoices = 0;
                    // Response choices are offered only when the AlarmNotClearable section has no
                    // entry for this code; any non-empty entry leaves all buttons hidden.
                    if (Cfg.GetString("OmAlarmMap\\AlarmNotClearable", cadt.Code, "").ToString().Length == 0)
                    {
                        numchoices = Int32.Parse(cadt.Alarm.get_value("choicecount").ToString());
                    }
                    for (int i = 0; i < numchoices; i++)
                    {
                        String value = cadt.Alarm.get_value("choice" + i.ToString()).ToString();
                        // Slot i gets its key from "choice" + i. The key prefix is later stripped
                        // in dpsAlarmResponse_Click to recover the raw choice value.
                        _alarmresponselabels[i].TextDatabaseKey = "ALARMTEXT.RESPONSE." + value;
                        _alarmresponselabels[i].Visible = true;
                        _alarmresponsebuttons[i].Visible = true;
                    }
                }
                catch (Exception )
                {
                }

                // The description is built before the item is marked selected.
                UpdateAlarmDescription(cadt);
                cadt.SelectAlarm();

                FormDPSBaseXL frontmostform = base.GetFrontMostForm();
                bool enabled = Cfg.GetBool("AlarmSettings\\OrderMediaReminderEnabled", "Enabled", false);
                string dpstaskname = frontmostform.MyTask.ToString();
                bool mediaoutbool = OutOfMedia(cadt);
                m_log.LogInfo("OrderMediaInstructions check: OrderMediaReminderEnabled = " + enabled.ToString() +
                    ", DPSTask = " + dpstaskname + " MediaOutBool = " + mediaoutbool.ToString());
                // The reminder shows only when the setting is enabled, the front-most form is on
                // the alarms or order-entry task, and the alarm is out of media.
                if (Cfg.GetBool("AlarmSettings\\OrderMediaReminderEnabled", "Enabled", false))
                {
                    if (frontmostform.MyTask == DPSTask.MANAGEALARMS || frontmostform.MyTask == DPSTask.ENTERORDER)
                    {
                        if (OutOfMedia(cadt))
                        {
                            m_log.LogInfo("Displaying OrderMediaInstructions");

                            additionalMessageLabel.TextDatabaseKey = "OrderManagement.OrderMediaInstructions";
                            additionalMessageLabel.Show();
                            additionalMessageLabel.BringToFront();

                            KioskMessageBox replenishWarningBox = new KioskMessageBox();
                            replenishWarningBox.TextColor = Color.White;
                            replenishWarningBox.LabelDatabaseKeys = "Common.Ok";
                            replenishWarningBox.ButtonDatabaseKeys = "Dialog.Button.Continue";
                            replenishWarningBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                            replenishWarningBox.MessageDatabaseKey = "OrderManagement.OrderMediaInstructions";
                            replenishWarningBox.AllowLabelToExpand = true;
                            // Blocks until the operator dismisses the box. The early return that
                            // follows leaves the reminder label visible, while every other path
                            // hides it.
                            replenishWarningBox.ShowDialog();
                            replenishWarningBox.Dispose();

                            return;
                        }
                    }
                }
                m_log.LogInfo("NOT Displaying OrderMediaInstructions");
                additionalMessageLabel.Hide();
                additionalMessageLabel.SendToBack();
            }
        }

        
        private void QuietAlarm_imageButton_Click(object sender, EventArgs e)
        {
            // After the controller changes state, the button is refreshed from it and Update
            // forces an immediate repaint.
            this.MyController.QuietAlarm();
            UpdateQuietAlarmButton();
            Update();
        }


        /// <summary>
        /// Finds the pressed button's index and strips the prefix from the paired label's key. For
        /// example, "ALARMTEXT.RESPONSE.Retry" gives "Retry". If no button matches, value stays
        /// null.
        /// </summary>
        private void dpsAlarmResponse_Click(object sender, EventArgs e)
        {
            ImageButton respbtn = sender as ImageButton;
            String value = null;
            for (int i = 0; i < _alarmresponsebuttons.Length; i++)
            {
                if(respbtn == _alarmresponsebuttons[i] && i < _alarmresponselabels.Length)
                {
                    value = _alarmresponselabels[i].TextDatabaseKey.Substring("ALARMTEXT.RESPONSE.".Length);
                    break;
                }
            }
            
            m_log.LogInfo("Alarmresponse button " + value + " clicked.");

            try
            {
                // Sends the choice and clears the alarm; any exception here is swallowed, and the
                // local removal below still runs.
                EpxAlarmResponseHelperClass aarhc = new EpxAlarmResponseHelperClass();
                aarhc.Init(_currentlyselectedalarm.Alarm);
                aarhc.SetSelectedChoice(value);
                _currentlyselectedalarm.Alarm.Clear();
            }
            catch(Exception )
            {
            }

            // Removes the alarm locally at once. A later clear event for the same alarm finds no
            // matching entry and only repeats the sound stop and view rebuild.
            ClearAlarmReceived(_currentlyselectedalarm.Alarm);
        }


        #endregion Event Handling
        /// <summary>
        /// Only the description text is rebuilt for the new language, and only when an alarm is
        /// selected.
        /// </summary>
        protected override void Languages_Changed(object sender, EventArgs e)
        {
            if(_currentlyselectedalarm != null)
            {
                UpdateAlarmDescription(_currentlyselectedalarm);
            }
        }



    }
}
