/*
 * Lets the user set a date and time by stepping year, month, day, hour and minute with up/down
 * image buttons. Each button's Tag holds its step, "1" for up or "-1" for down. The matching
 * handler parses that step, passes it to the controller's Change method for that part, and then
 * calls Redisplay. The controller holds the date being edited and whether it has changed. The five
 * text fields only mirror the controller's DateTime and are rewritten in full on each refresh.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupDateTime.
	/// </summary>
	public class FormSetupDateTimeXL : SetupKioskFormBaseXL, IKioskViewTransition,  IKioskActionSettings
	{
        /// <summary>
        /// Each button raises both Click and AutoClick into the same handler, so holding a button
        /// repeats the step about 8 times per second; the sign of the step comes only from the
        /// button's Tag string.
        /// </summary>
        private ImageButton yearUp;
        private ImageButton yearDown;
        private ImageButton monthDown;
        private ImageButton monthUp;
        private ImageButton dayDown;
        private ImageButton dayUp;
        private ImageButton hourDown;
        private ImageButton hourUp;
        private ImageButton minuteDown;
        private ImageButton minuteUp;
        private TextField yearField;
        private TextField monthField;
        private TextField hourField;
        private TextField minuteField;
        private TransparentLabel yearLabel;
        private TransparentLabel monthLabel;
        private TransparentLabel dayLabel;
        private TransparentLabel hourLabel;
        private TransparentLabel minuteLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TextField dayField;
        private BorderPanel borderPanel1;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The `as` cast yields null when the assigned controller does not implement
        /// FormSetupDateTime.IController, and every handler and Redisplay dereference it without a
        /// check.
        /// </summary>
        FormSetupDateTime.IController  MyController
        {
            get {return Controller as FormSetupDateTime.IController;}
        }

		public FormSetupDateTimeXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // We do not want the platform buttons to be visible on this view.
            ButtonPlatformVisible = false;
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

        #region Designer generated code

        // *************************************************************************
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.yearUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.yearDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.monthDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.monthUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.dayDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.dayUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.hourDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.hourUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.minuteDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.minuteUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.yearField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.monthField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.dayField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.hourField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.minuteField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.yearLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.monthLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.hourLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.minuteLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // yearUp
            // 
            this.yearUp.AutoClickEnabled = true;
            this.yearUp.AutoClicksPerSecond = 8F;
            this.yearUp.DatabaseKey = "Common.SmallArrowUp";
            this.yearUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.yearUp.Hilighted = false;
            this.yearUp.IdentifierForControl = null;
            this.yearUp.Location = new System.Drawing.Point(108, 177);
            this.yearUp.Name = "yearUp";
            this.yearUp.SecureLogging = false;
            this.yearUp.Size = new System.Drawing.Size(55, 46);
            this.yearUp.StaticContentControl = true;
            this.yearUp.TabIndex = 20;
            this.yearUp.Tag = "1";
            this.yearUp.Text = "imageButton1";
            this.yearUp.TextAlignLocked = false;
            this.yearUp.TextColorKey = null;
            this.yearUp.TextDatabaseKey = null;
            this.yearUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.yearUp.TextMargin = 0;
            this.yearUp.TextOpacity = 255;
            this.yearUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.yearUp.TextUseParentText = false;
            this.yearUp.Trimming = System.Drawing.StringTrimming.Word;
            this.yearUp.AutoClick += new System.EventHandler(this.year_Click);
            this.yearUp.Click += new System.EventHandler(this.year_Click);
            // 
            // yearDown
            // 
            this.yearDown.AutoClickEnabled = true;
            this.yearDown.AutoClicksPerSecond = 8F;
            this.yearDown.DatabaseKey = "Common.SmallArrowDown";
            this.yearDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.yearDown.Hilighted = false;
            this.yearDown.IdentifierForControl = null;
            this.yearDown.Location = new System.Drawing.Point(108, 268);
            this.yearDown.Name = "yearDown";
            this.yearDown.SecureLogging = false;
            this.yearDown.Size = new System.Drawing.Size(55, 46);
            this.yearDown.StaticContentControl = true;
            this.yearDown.TabIndex = 21;
            this.yearDown.Tag = "-1";
            this.yearDown.Text = "imageButton2";
            this.yearDown.TextAlignLocked = false;
            this.yearDown.TextColorKey = null;
            this.yearDown.TextDatabaseKey = null;
            this.yearDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.yearDown.TextMargin = 0;
            this.yearDown.TextOpacity = 255;
            this.yearDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.yearDown.TextUseParentText = false;
            this.yearDown.Trimming = System.Drawing.StringTrimming.Word;
            this.yearDown.AutoClick += new System.EventHandler(this.year_Click);
            this.yearDown.Click += new System.EventHandler(this.year_Click);
            // 
            // monthDown
            // 
            this.monthDown.AutoClickEnabled = true;
            this.monthDown.AutoClicksPerSecond = 8F;
            this.monthDown.DatabaseKey = "Common.SmallArrowDown";
            this.monthDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.monthDown.Hilighted = false;
            this.monthDown.IdentifierForControl = null;
            this.monthDown.Location = new System.Drawing.Point(328, 268);
            this.monthDown.Name = "monthDown";
            this.monthDown.SecureLogging = false;
            this.monthDown.Size = new System.Drawing.Size(55, 46);
            this.monthDown.StaticContentControl = true;
            this.monthDown.TabIndex = 23;
            this.monthDown.Tag = "-1";
            this.monthDown.Text = "imageButton2";
            this.monthDown.TextAlignLocked = false;
            this.monthDown.TextColorKey = null;
            this.monthDown.TextDatabaseKey = null;
            this.monthDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.monthDown.TextMargin = 0;
            this.monthDown.TextOpacity = 255;
            this.monthDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.monthDown.TextUseParentText = false;
            this.monthDown.Trimming = System.Drawing.StringTrimming.Word;
            this.monthDown.AutoClick += new System.EventHandler(this.month_Click);
            this.monthDown.Click += new System.EventHandler(this.month_Click);
            // 
            // monthUp
            // 
            this.monthUp.AutoClickEnabled = true;
            this.monthUp.AutoClicksPerSecond = 8F;
            this.monthUp.DatabaseKey = "Common.SmallArrowUp";
            this.monthUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.monthUp.Hilighted = false;
            this.monthUp.IdentifierForControl = null;
            this.monthUp.Location = new System.Drawing.Point(328, 177);
            this.monthUp.Name = "monthUp";
            this.monthUp.SecureLogging = false;
            this.monthUp.Size = new System.Drawing.Size(55, 46);
            this.monthUp.StaticContentControl = true;
            this.monthUp.TabIndex = 22;
            this.monthUp.Tag = "1";
            this.monthUp.Text = "imageButton1";
            this.monthUp.TextAlignLocked = false;
            this.monthUp.TextColorKey = null;
            this.monthUp.TextDatabaseKey = null;
            this.monthUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.monthUp.TextMargin = 0;
            this.monthUp.TextOpacity = 255;
            this.monthUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.monthUp.TextUseParentText = false;
            this.monthUp.Trimming = System.Drawing.StringTrimming.Word;
            this.monthUp.AutoClick += new System.EventHandler(this.month_Click);
            this.monthUp.Click += new System.EventHandler(this.month_Click);
            // 
            // dayDown
            // 
            this.dayDown.AutoClickEnabled = true;
            this.dayDown.AutoClicksPerSecond = 8F;
            this.dayDown.DatabaseKey = "Common.SmallArrowDown";
            this.dayDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.dayDown.Hilighted = false;
            this.dayDown.IdentifierForControl = null;
            this.dayDown.Location = new System.Drawing.Point(548, 268);
            this.dayDown.Name = "dayDown";
            this.dayDown.SecureLogging = false;
            this.dayDown.Size = new System.Drawing.Size(55, 46);
            this.dayDown.StaticContentControl = true;
            this.dayDown.TabIndex = 25;
            this.dayDown.Tag = "-1";
            this.dayDown.Text = "imageButton2";
            this.dayDown.TextAlignLocked = false;
            this.dayDown.TextColorKey = null;
            this.dayDown.TextDatabaseKey = null;
            this.dayDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.dayDown.TextMargin = 0;
            this.dayDown.TextOpacity = 255;
            this.dayDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dayDown.TextUseParentText = false;
            this.dayDown.Trimming = System.Drawing.StringTrimming.Word;
            this.dayDown.AutoClick += new System.EventHandler(this.day_Click);
            this.dayDown.Click += new System.EventHandler(this.day_Click);
            // 
            // dayUp
            // 
            this.dayUp.AutoClickEnabled = true;
            this.dayUp.AutoClicksPerSecond = 8F;
            this.dayUp.DatabaseKey = "Common.SmallArrowUp";
            this.dayUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.dayUp.Hilighted = false;
            this.dayUp.IdentifierForControl = null;
            this.dayUp.Location = new System.Drawing.Point(548, 177);
            this.dayUp.Name = "dayUp";
            this.dayUp.SecureLogging = false;
            this.dayUp.Size = new System.Drawing.Size(55, 46);
            this.dayUp.StaticContentControl = true;
            this.dayUp.TabIndex = 24;
            this.dayUp.Tag = "1";
            this.dayUp.Text = "imageButton1";
            this.dayUp.TextAlignLocked = false;
            this.dayUp.TextColorKey = null;
            this.dayUp.TextDatabaseKey = null;
            this.dayUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.dayUp.TextMargin = 0;
            this.dayUp.TextOpacity = 255;
            this.dayUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dayUp.TextUseParentText = false;
            this.dayUp.Trimming = System.Drawing.StringTrimming.Word;
            this.dayUp.AutoClick += new System.EventHandler(this.day_Click);
            this.dayUp.Click += new System.EventHandler(this.day_Click);
            // 
            // hourDown
            // 
            this.hourDown.AutoClickEnabled = true;
            this.hourDown.AutoClicksPerSecond = 8F;
            this.hourDown.DatabaseKey = "Common.SmallArrowDown";
            this.hourDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.hourDown.Hilighted = false;
            this.hourDown.IdentifierForControl = null;
            this.hourDown.Location = new System.Drawing.Point(108, 606);
            this.hourDown.Name = "hourDown";
            this.hourDown.SecureLogging = false;
            this.hourDown.Size = new System.Drawing.Size(55, 46);
            this.hourDown.StaticContentControl = true;
            this.hourDown.TabIndex = 27;
            this.hourDown.Tag = "-1";
            this.hourDown.Text = "imageButton2";
            this.hourDown.TextAlignLocked = false;
            this.hourDown.TextColorKey = null;
            this.hourDown.TextDatabaseKey = null;
            this.hourDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.hourDown.TextMargin = 0;
            this.hourDown.TextOpacity = 255;
            this.hourDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.hourDown.TextUseParentText = false;
            this.hourDown.Trimming = System.Drawing.StringTrimming.Word;
            this.hourDown.AutoClick += new System.EventHandler(this.hour_Click);
            this.hourDown.Click += new System.EventHandler(this.hour_Click);
            // 
            // hourUp
            // 
            this.hourUp.AutoClickEnabled = true;
            this.hourUp.AutoClicksPerSecond = 8F;
            this.hourUp.DatabaseKey = "Common.SmallArrowUp";
            this.hourUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.hourUp.Hilighted = false;
            this.hourUp.IdentifierForControl = null;
            this.hourUp.Location = new System.Drawing.Point(108, 515);
            this.hourUp.Name = "hourUp";
            this.hourUp.SecureLogging = false;
            this.hourUp.Size = new System.Drawing.Size(55, 46);
            this.hourUp.StaticContentControl = true;
            this.hourUp.TabIndex = 26;
            this.hourUp.Tag = "1";
            this.hourUp.Text = "imageButton1";
            this.hourUp.TextAlignLocked = false;
            this.hourUp.TextColorKey = null;
            this.hourUp.TextDatabaseKey = null;
            this.hourUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.hourUp.TextMargin = 0;
            this.hourUp.TextOpacity = 255;
            this.hourUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.hourUp.TextUseParentText = false;
            this.hourUp.Trimming = System.Drawing.StringTrimming.Word;
            this.hourUp.AutoClick += new System.EventHandler(this.hour_Click);
            this.hourUp.Click += new System.EventHandler(this.hour_Click);
            // 
            // minuteDown
            // 
            this.minuteDown.AutoClickEnabled = true;
            this.minuteDown.AutoClicksPerSecond = 8F;
            this.minuteDown.DatabaseKey = "Common.SmallArrowDown";
            this.minuteDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.minuteDown.Hilighted = false;
            this.minuteDown.IdentifierForControl = null;
            this.minuteDown.Location = new System.Drawing.Point(391, 606);
            this.minuteDown.Name = "minuteDown";
            this.minuteDown.SecureLogging = false;
            this.minuteDown.Size = new System.Drawing.Size(55, 46);
            this.minuteDown.StaticContentControl = true;
            this.minuteDown.TabIndex = 29;
            this.minuteDown.Tag = "-1";
            this.minuteDown.Text = "imageButton2";
            this.minuteDown.TextAlignLocked = false;
            this.minuteDown.TextColorKey = null;
            this.minuteDown.TextDatabaseKey = null;
            this.minuteDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.minuteDown.TextMargin = 0;
            this.minuteDown.TextOpacity = 255;
            this.minuteDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.minuteDown.TextUseParentText = false;
            this.minuteDown.Trimming = System.Drawing.StringTrimming.Word;
            this.minuteDown.AutoClick += new System.EventHandler(this.minute_Click);
            this.minuteDown.Click += new System.EventHandler(this.minute_Click);
            // 
            // minuteUp
            // 
            this.minuteUp.AutoClickEnabled = true;
            this.minuteUp.AutoClicksPerSecond = 8F;
            this.minuteUp.DatabaseKey = "Common.SmallArrowUp";
            this.minuteUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.minuteUp.Hilighted = false;
            this.minuteUp.IdentifierForControl = null;
            this.minuteUp.Location = new System.Drawing.Point(391, 509);
            this.minuteUp.Name = "minuteUp";
            this.minuteUp.SecureLogging = false;
            this.minuteUp.Size = new System.Drawing.Size(55, 46);
            this.minuteUp.StaticContentControl = true;
            this.minuteUp.TabIndex = 28;
            this.minuteUp.Tag = "1";
            this.minuteUp.Text = "imageButton1";
            this.minuteUp.TextAlignLocked = false;
            this.minuteUp.TextColorKey = null;
            this.minuteUp.TextDatabaseKey = null;
            this.minuteUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonWhiteMedium;
            this.minuteUp.TextMargin = 0;
            this.minuteUp.TextOpacity = 255;
            this.minuteUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.minuteUp.TextUseParentText = false;
            this.minuteUp.Trimming = System.Drawing.StringTrimming.Word;
            this.minuteUp.AutoClick += new System.EventHandler(this.minute_Click);
            this.minuteUp.Click += new System.EventHandler(this.minute_Click);
            // 
            // yearField
            // 
            this.yearField.DatabaseKey = "Setup.TextFieldSmallUp";
            this.yearField.ForeColor = System.Drawing.Color.White;
            this.yearField.Location = new System.Drawing.Point(97, 222);
            this.yearField.Name = "yearField";
            this.yearField.Size = new System.Drawing.Size(79, 43);
            this.yearField.TabIndex = 30;
            this.yearField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.yearField.TextAlignLocked = true;
            this.yearField.TextColorKey = null;
            this.yearField.TextDatabaseKey = null;
            this.yearField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageHeader;
            this.yearField.TextMargin = 5;
            this.yearField.TextOpacity = 255;
            this.yearField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.yearField.TextUseParentText = true;
            // 
            // monthField
            // 
            this.monthField.DatabaseKey = "Setup.TextFieldSmallUp";
            this.monthField.ForeColor = System.Drawing.Color.White;
            this.monthField.Location = new System.Drawing.Point(316, 222);
            this.monthField.Name = "monthField";
            this.monthField.Size = new System.Drawing.Size(79, 43);
            this.monthField.TabIndex = 31;
            this.monthField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.monthField.TextAlignLocked = true;
            this.monthField.TextColorKey = null;
            this.monthField.TextDatabaseKey = null;
            this.monthField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageHeader;
            this.monthField.TextMargin = 5;
            this.monthField.TextOpacity = 255;
            this.monthField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.monthField.TextUseParentText = true;
            // 
            // dayField
            // 
            this.dayField.DatabaseKey = "Setup.TextFieldSmallUp";
            this.dayField.ForeColor = System.Drawing.Color.White;
            this.dayField.Location = new System.Drawing.Point(536, 222);
            this.dayField.Name = "dayField";
            this.dayField.Size = new System.Drawing.Size(79, 43);
            this.dayField.TabIndex = 32;
            this.dayField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dayField.TextAlignLocked = true;
            this.dayField.TextColorKey = null;
            this.dayField.TextDatabaseKey = null;
            this.dayField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageHeader;
            this.dayField.TextMargin = 5;
            this.dayField.TextOpacity = 255;
            this.dayField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dayField.TextUseParentText = true;
            // 
            // hourField
            // 
            this.hourField.DatabaseKey = "Setup.TextFieldSmallUp";
            this.hourField.ForeColor = System.Drawing.Color.White;
            this.hourField.Location = new System.Drawing.Point(97, 560);
            this.hourField.Name = "hourField";
            this.hourField.Size = new System.Drawing.Size(79, 43);
            this.hourField.TabIndex = 33;
            this.hourField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.hourField.TextAlignLocked = true;
            this.hourField.TextColorKey = null;
            this.hourField.TextDatabaseKey = null;
            this.hourField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageHeader;
            this.hourField.TextMargin = 5;
            this.hourField.TextOpacity = 255;
            this.hourField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.hourField.TextUseParentText = true;
            // 
            // minuteField
            // 
            this.minuteField.DatabaseKey = "Setup.TextFieldSmallUp";
            this.minuteField.ForeColor = System.Drawing.Color.White;
            this.minuteField.Location = new System.Drawing.Point(379, 560);
            this.minuteField.Name = "minuteField";
            this.minuteField.Size = new System.Drawing.Size(79, 43);
            this.minuteField.TabIndex = 34;
            this.minuteField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.minuteField.TextAlignLocked = true;
            this.minuteField.TextColorKey = null;
            this.minuteField.TextDatabaseKey = null;
            this.minuteField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageHeader;
            this.minuteField.TextMargin = 5;
            this.minuteField.TextOpacity = 255;
            this.minuteField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.minuteField.TextUseParentText = true;
            // 
            // yearLabel
            // 
            this.yearLabel.DatabaseKey = "FormSetupDateTime.Year";
            this.yearLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.yearLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.yearLabel.ForeColor = System.Drawing.Color.White;
            this.yearLabel.IdentifierForControl = null;
            this.yearLabel.Location = new System.Drawing.Point(31, 142);
            this.yearLabel.Name = "yearLabel";
            this.yearLabel.Size = new System.Drawing.Size(203, 26);
            this.yearLabel.StaticContentControl = true;
            this.yearLabel.TabIndex = 35;
            this.yearLabel.Text = "transparentLabel1";
            this.yearLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.yearLabel.TextAlignLocked = false;
            this.yearLabel.TextColorKey = null;
            this.yearLabel.TextDatabaseKey = "FormSetupDateTime.Year";
            this.yearLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.yearLabel.TextMargin = 0;
            this.yearLabel.TextOpacity = 255;
            this.yearLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.yearLabel.TextUseParentText = true;
            this.yearLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // monthLabel
            // 
            this.monthLabel.DatabaseKey = "FormSetupDateTime.Month";
            this.monthLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.monthLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.monthLabel.ForeColor = System.Drawing.Color.White;
            this.monthLabel.IdentifierForControl = null;
            this.monthLabel.Location = new System.Drawing.Point(251, 142);
            this.monthLabel.Name = "monthLabel";
            this.monthLabel.Size = new System.Drawing.Size(203, 26);
            this.monthLabel.StaticContentControl = true;
            this.monthLabel.TabIndex = 36;
            this.monthLabel.Text = "transparentLabel2";
            this.monthLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.monthLabel.TextAlignLocked = false;
            this.monthLabel.TextColorKey = null;
            this.monthLabel.TextDatabaseKey = "FormSetupDateTime.Month";
            this.monthLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.monthLabel.TextMargin = 0;
            this.monthLabel.TextOpacity = 255;
            this.monthLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.monthLabel.TextUseParentText = true;
            this.monthLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dayLabel
            // 
            this.dayLabel.DatabaseKey = "FormSetupDateTime.Day";
            this.dayLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.dayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.dayLabel.ForeColor = System.Drawing.Color.White;
            this.dayLabel.IdentifierForControl = null;
            this.dayLabel.Location = new System.Drawing.Point(471, 142);
            this.dayLabel.Name = "dayLabel";
            this.dayLabel.Size = new System.Drawing.Size(203, 26);
            this.dayLabel.StaticContentControl = true;
            this.dayLabel.TabIndex = 37;
            this.dayLabel.Text = "transparentLabel3";
            this.dayLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.dayLabel.TextAlignLocked = false;
            this.dayLabel.TextColorKey = null;
            this.dayLabel.TextDatabaseKey = "FormSetupDateTime.Day";
            this.dayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.dayLabel.TextMargin = 0;
            this.dayLabel.TextOpacity = 255;
            this.dayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dayLabel.TextUseParentText = true;
            this.dayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // hourLabel
            // 
            this.hourLabel.DatabaseKey = "FormSetupDateTime.Hour";
            this.hourLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.hourLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.hourLabel.ForeColor = System.Drawing.Color.White;
            this.hourLabel.IdentifierForControl = null;
            this.hourLabel.Location = new System.Drawing.Point(31, 473);
            this.hourLabel.Name = "hourLabel";
            this.hourLabel.Size = new System.Drawing.Size(203, 26);
            this.hourLabel.StaticContentControl = true;
            this.hourLabel.TabIndex = 38;
            this.hourLabel.Text = "transparentLabel4";
            this.hourLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.hourLabel.TextAlignLocked = false;
            this.hourLabel.TextColorKey = null;
            this.hourLabel.TextDatabaseKey = "FormSetupDateTime.Hour";
            this.hourLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.hourLabel.TextMargin = 0;
            this.hourLabel.TextOpacity = 255;
            this.hourLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.hourLabel.TextUseParentText = true;
            this.hourLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // minuteLabel
            // 
            this.minuteLabel.DatabaseKey = "FormSetupDateTime.Minute";
            this.minuteLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.minuteLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.minuteLabel.ForeColor = System.Drawing.Color.White;
            this.minuteLabel.IdentifierForControl = null;
            this.minuteLabel.Location = new System.Drawing.Point(314, 473);
            this.minuteLabel.Name = "minuteLabel";
            this.minuteLabel.Size = new System.Drawing.Size(203, 26);
            this.minuteLabel.StaticContentControl = true;
            this.minuteLabel.TabIndex = 39;
            this.minuteLabel.Text = "transparentLabel5";
            this.minuteLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.minuteLabel.TextAlignLocked = false;
            this.minuteLabel.TextColorKey = null;
            this.minuteLabel.TextDatabaseKey = "FormSetupDateTime.Minute";
            this.minuteLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InfoPageText;
            this.minuteLabel.TextMargin = 0;
            this.minuteLabel.TextOpacity = 255;
            this.minuteLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.minuteLabel.TextUseParentText = true;
            this.minuteLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(34, 393);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(800, 3);
            this.borderPanel1.TabIndex = 40;
            // 
            // FormSetupDateTimeXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.minuteLabel);
            this.Controls.Add(this.hourLabel);
            this.Controls.Add(this.dayLabel);
            this.Controls.Add(this.monthLabel);
            this.Controls.Add(this.yearLabel);
            this.Controls.Add(this.minuteField);
            this.Controls.Add(this.hourField);
            this.Controls.Add(this.dayField);
            this.Controls.Add(this.monthField);
            this.Controls.Add(this.yearField);
            this.Controls.Add(this.minuteDown);
            this.Controls.Add(this.minuteUp);
            this.Controls.Add(this.hourDown);
            this.Controls.Add(this.hourUp);
            this.Controls.Add(this.dayDown);
            this.Controls.Add(this.dayUp);
            this.Controls.Add(this.monthDown);
            this.Controls.Add(this.monthUp);
            this.Controls.Add(this.yearDown);
            this.Controls.Add(this.yearUp);
            this.MessageTextKey = "FormSetupDateTime.Message";
            this.Name = "FormSetupDateTimeXL";
            this.Text = "FormSetupDateTimeXL";
            this.Controls.SetChildIndex(this.yearUp, 0);
            this.Controls.SetChildIndex(this.yearDown, 0);
            this.Controls.SetChildIndex(this.monthUp, 0);
            this.Controls.SetChildIndex(this.monthDown, 0);
            this.Controls.SetChildIndex(this.dayUp, 0);
            this.Controls.SetChildIndex(this.dayDown, 0);
            this.Controls.SetChildIndex(this.hourUp, 0);
            this.Controls.SetChildIndex(this.hourDown, 0);
            this.Controls.SetChildIndex(this.minuteUp, 0);
            this.Controls.SetChildIndex(this.minuteDown, 0);
            this.Controls.SetChildIndex(this.yearField, 0);
            this.Controls.SetChildIndex(this.monthField, 0);
            this.Controls.SetChildIndex(this.dayField, 0);
            this.Controls.SetChildIndex(this.hourField, 0);
            this.Controls.SetChildIndex(this.minuteField, 0);
            this.Controls.SetChildIndex(this.yearLabel, 0);
            this.Controls.SetChildIndex(this.monthLabel, 0);
            this.Controls.SetChildIndex(this.dayLabel, 0);
            this.Controls.SetChildIndex(this.hourLabel, 0);
            this.Controls.SetChildIndex(this.minuteLabel, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// The action button is always shown, with the graphic and caption looked up by these keys.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Navigate.Save";
            }
        }

        #endregion

        #region Overridden methods

        public override void HandleTimeout()
        {
            // We do not want to timeout on this view.
        }

        /// <summary>
        /// Returns the controller's ChangesMade flag, so the verify prompt appears only after at
        /// least one step has been applied.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if ( MyController.ChangesMade == false )
                // don't ask to save the data. i.e quit straight away.
                return false;
            else 
                return true;
        }

        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// The fields get no text in InitializeComponent, so they stay blank until this first
        /// refresh runs when the view becomes active.
        /// </summary>
        public void KioskViewActivated()
        {
            Redisplay();
        }

        #endregion

        private void year_Click(object sender, EventArgs e)
        {
            // Parses the sender's Tag, so a tap on yearDown calls ChangeYear(-1). Redisplay must
            // follow because the fields do not update on their own.
            MyController.ChangeYear(Int32.Parse(((Control)sender).Tag.ToString()));
            Redisplay();
        }

        private void month_Click(object sender, EventArgs e)
        {
            MyController.ChangeMonth(Int32.Parse(((Control)sender).Tag.ToString()));
            Redisplay();
        }

        private void day_Click(object sender, EventArgs e)
        {
            MyController.ChangeDay(Int32.Parse(((Control)sender).Tag.ToString()));
            Redisplay();
        }


        private void hour_Click(object sender, EventArgs e)
        {
            MyController.ChangeHour(Int32.Parse(((Control)sender).Tag.ToString()));
            Redisplay();
        }

        private void minute_Click(object sender, EventArgs e)
        {
            MyController.ChangeMinute(Int32.Parse(((Control)sender).Tag.ToString()));
            Redisplay();
        }

        // *************************************************************************
        //                              Private Methods
        // *************************************************************************
        private void Redisplay()
        {
            // Reads DateTime once so all five fields come from one value. The fields are not
            // zero-padded, so 09:05 shows as "9" and "5".
            DateTime dateTime = MyController.DateTime;

            yearField.Text = dateTime.Year.ToString();
            monthField.Text = dateTime.Month.ToString();
            dayField.Text = dateTime.Day.ToString();
            hourField.Text = dateTime.Hour.ToString();
            minuteField.Text = dateTime.Minute.ToString();
        }
	}
}
