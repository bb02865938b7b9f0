/*
 * A kiosk screen for choosing a three-hour delay, a delay until a chosen time of day, or no delay,
 * and for saving that choice through the controller. On activation it reads the saved state from
 * the controller, saves an already-passed delay as disabled, and checks the matching choice
 * button. The choice buttons, the hour and minute arrows and the 12/24-hour toggles all lead to
 * UpdateExpTime and Redisplay, which refresh the preview expiration and the status text. The hour
 * and minute being edited live in the controller's DateTime, not on the form. Save (HandleAction)
 * stores the choice and leaves the screen, while Previous blanks the controller's time before
 * leaving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.DPS.GUIComponents;
using Velneto.DPS.Admin;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.Main
{
	public class FormRBMDelayXL : FormDPSBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		private System.ComponentModel.Container components;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _currentStatus;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _expirationTime;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _expirationTimeLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _3HourDelay;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _chooseTimeDelay;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _disabled;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel Button1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton hourDown;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton hourUp;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton minuteDown;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton minuteUp;
        private Velneto.RetailPlatform.Gui.WinForm.TextField hourField;
        private Velneto.RetailPlatform.Gui.WinForm.TextField minuteField;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel hourLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel minuteLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _clockLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _twelveHourButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _twelveHourLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _twentyFourHourButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _twentyFourHourLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton[] _hourToggleButtons;
		private Velneto.RetailPlatform.Gui.WinForm.RadioGroup _hourButtonGroup;


		private delegate void ShowMessageBoxHandler(string messagekey);
		private delegate void UpdateButtonStateHandler(ImageButtonWithLabel button);

		/// <summary>
		/// Expiration last computed by UpdateExpTime or HandleAction; it is only a preview until
		/// HandleAction passes it to SaveDelay.
		/// </summary>
		DateTime expTime;
		/// <summary>
		/// Set true by any click on a choice button and set false after each save in HandleAction.
		/// </summary>
		bool changeFlag;

		/// <summary>
		/// The cast yields null if the base Controller does not implement FormRBMDelay.IController,
		/// so every member access below would then throw NullReferenceException.
		/// </summary>
		private FormRBMDelay.IController MyController
		{
			get
			{
				return Controller as FormRBMDelay.IController;
			}
		}

		public FormRBMDelayXL (ViewSettings viewSettings):base(viewSettings)
        {
			// Requis pour la prise en charge du Concepteur Windows Form
			InitializeComponent();
			
			// The array order fixes the group indices that _hours_SelectionChanged switches on: 0
			// is twelve-hour and 1 is twenty-four-hour.
			_hourToggleButtons = new ImageToggleButton[] {_twelveHourButton,_twentyFourHourButton};
			_hourButtonGroup = new RadioGroup(_hourToggleButtons);
			_hourButtonGroup.SelectionChanged += new EventHandler(_hours_SelectionChanged);
			expTime = new DateTime();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Méthode requise pour la prise en charge du Concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			_currentStatus = new TransparentLabel();
			_expirationTimeLabel = new TransparentLabel();
			_expirationTime = new TransparentLabel();
			_3HourDelay = new ImageButtonWithLabel();
			_chooseTimeDelay = new ImageButtonWithLabel();
			Button1 = new ImageButtonWithLabel();
			hourDown = new ImageButton();
			hourUp = new ImageButton();
			minuteDown = new ImageButton();
			minuteUp = new ImageButton();
			hourField = new TextField();
			minuteField = new TextField();
			hourLabel = new TransparentLabel();
			minuteLabel = new TransparentLabel();
			_disabled = new ImageButtonWithLabel();
			_clockLabel = new TransparentLabel();
			_twelveHourButton = new ImageToggleButton();
			_twelveHourLabel = new TransparentLabel();
			_twentyFourHourButton = new ImageToggleButton();
			_twentyFourHourLabel = new TransparentLabel();
			SuspendLayout();
			// 
			// _currentStatus
			// 
			_currentStatus.Font = new Font("Arial", 13F, FontStyle.Bold);
			_currentStatus.FontCategory = TextCategory.StatusBar;
			_currentStatus.ForeColor = Color.White;
			_currentStatus.IdentifierForControl = null;
			_currentStatus.Location = new Point(26, 107);
			_currentStatus.Name = "_currentStatus";
			_currentStatus.Size = new Size(700, 55);
			_currentStatus.StaticContentControl = true;
			_currentStatus.TabIndex = 34;
			_currentStatus.TextAlign = ContentAlignment.MiddleLeft;
			_currentStatus.TextAlignLocked = false;
			_currentStatus.TextColorKey = null;
			_currentStatus.TextFontCategory = TextCategory.StatusBar;
			_currentStatus.TextMargin = 0;
			_currentStatus.TextOpacity = 255;
			_currentStatus.TextTrimming = StringTrimming.Word;
			_currentStatus.TextUseParentText = true;
			_currentStatus.Trimming = StringTrimming.Word;
			// 
			// _expirationTimeLabel
			// 
			_expirationTimeLabel.Font = new Font("Arial", 13F, FontStyle.Bold);
			_expirationTimeLabel.FontCategory = TextCategory.StatusBar;
			_expirationTimeLabel.ForeColor = Color.White;
			_expirationTimeLabel.IdentifierForControl = null;
			_expirationTimeLabel.Location = new Point(26, 157);
			_expirationTimeLabel.Size = new Size(210, 55);
			_expirationTimeLabel.StaticContentControl = true;
			_expirationTimeLabel.TabIndex = 34;
			_expirationTimeLabel.Text = "Delay Expiration Time: ";
			_expirationTimeLabel.TextAlign = ContentAlignment.MiddleLeft;
			_expirationTimeLabel.TextAlignLocked = false;
			_expirationTimeLabel.TextColorKey = null;
			_expirationTimeLabel.TextDatabaseKey = "FormRBMDelay.ExpirationTime";
			_expirationTimeLabel.TextFontCategory = TextCategory.StatusBar;
			_expirationTimeLabel.TextMargin = 0;
			_expirationTimeLabel.TextOpacity = 255;
			_expirationTimeLabel.TextTrimming = StringTrimming.Word;
			_expirationTimeLabel.TextUseParentText = true;
			_expirationTimeLabel.Trimming = StringTrimming.Word;
			// 
			// _expirationTime
			// 
			_expirationTime.Font = new Font("Arial", 13F, FontStyle.Bold);
			_expirationTime.FontCategory = TextCategory.StatusBar;
			_expirationTime.ForeColor = Color.White;
			_expirationTime.IdentifierForControl = null;
			_expirationTime.Location = new Point(240, 157);
			_expirationTime.Size = new Size(480, 55);
			_expirationTime.StaticContentControl = true;
			_expirationTime.TabIndex = 34;
			_expirationTime.TextAlign = ContentAlignment.MiddleLeft;
			_expirationTime.TextAlignLocked = false;
			_expirationTime.TextColorKey = null;
			_expirationTime.TextFontCategory = TextCategory.StatusBar;
			_expirationTime.TextMargin = 0;
			_expirationTime.TextOpacity = 255;
			_expirationTime.TextTrimming = StringTrimming.Word;
			_expirationTime.TextUseParentText = true;
			_expirationTime.Trimming = StringTrimming.Word;
			// 
			// _3HourDelay
			// 
			_3HourDelay.ButtonClickTogglesHighlight = true;
			_3HourDelay.ButtonSize = new Size(65, 65);
			_3HourDelay.Checked = false;
			_3HourDelay.DatabaseKey = "Common.Radio";
			_3HourDelay.FontCategory = TextCategory.Number;
			_3HourDelay.Hilighted = false;
			_3HourDelay.IdentifierForControl = null;
			_3HourDelay.Location = new Point(44, 218);
			_3HourDelay.Name = "_3HourDelay";
			_3HourDelay.SecureLogging = false;
			_3HourDelay.Size = new Size(476, 79);
			_3HourDelay.StaticContentControl = true;
			_3HourDelay.TabIndex = 38;
			_3HourDelay.Text = "transparentLabel1";
			_3HourDelay.TextAlign = ContentAlignment.MiddleLeft;
			_3HourDelay.TextAlignLocked = false;
			_3HourDelay.TextColorKey = null;
			_3HourDelay.TextDatabaseKey = "FormRBMDelay.3HourDelay";
			_3HourDelay.TextFontCategory = TextCategory.Number;
			_3HourDelay.TextImageRelation = TextImageRelation.ImageBeforeText;
			_3HourDelay.TextMargin = 0;
			_3HourDelay.TextOpacity = 255;
			_3HourDelay.TextTrimming = StringTrimming.Word;
			_3HourDelay.TextUseParentText = false;
			_3HourDelay.Trimming = StringTrimming.Word;
			_3HourDelay.UseVisualStyleBackColor = true;
			_3HourDelay.Click += new EventHandler(StateButtonToggled);
			// 
			// _chooseTimeDelay
			// 
			_chooseTimeDelay.ButtonClickTogglesHighlight = true;
			_chooseTimeDelay.ButtonSize = new Size(65, 65);
			_chooseTimeDelay.Checked = false;
			_chooseTimeDelay.DatabaseKey = "Common.Radio";
			_chooseTimeDelay.FontCategory = TextCategory.Number;
			_chooseTimeDelay.Hilighted = false;
			_chooseTimeDelay.IdentifierForControl = null;
			_chooseTimeDelay.Location = new Point(44, 300);
			_chooseTimeDelay.Name = "_chooseTimeDelay";
			_chooseTimeDelay.SecureLogging = false;
			_chooseTimeDelay.Size = new Size(476, 79);
			_chooseTimeDelay.StaticContentControl = true;
			_chooseTimeDelay.TabIndex = 39;
			_chooseTimeDelay.Text = "transparentLabel2";
			_chooseTimeDelay.TextAlign = ContentAlignment.MiddleLeft;
			_chooseTimeDelay.TextAlignLocked = false;
			_chooseTimeDelay.TextColorKey = null;
			_chooseTimeDelay.TextDatabaseKey = "FormRBMDelay.chooseTimeDelay";
			_chooseTimeDelay.TextFontCategory = TextCategory.Number;
			_chooseTimeDelay.TextImageRelation = TextImageRelation.ImageBeforeText;
			_chooseTimeDelay.TextMargin = 0;
			_chooseTimeDelay.TextOpacity = 255;
			_chooseTimeDelay.TextTrimming = StringTrimming.Word;
			_chooseTimeDelay.TextUseParentText = false;
			_chooseTimeDelay.Trimming = StringTrimming.Word;
			_chooseTimeDelay.UseVisualStyleBackColor = true;
			_chooseTimeDelay.Click += new EventHandler(StateButtonToggled);
			// 
			// hourDown
			// 
			hourDown.AutoClickEnabled = true;
			hourDown.AutoClicksPerSecond = 8F;
			hourDown.DatabaseKey = "Common.SmallArrowDown";
			hourDown.FontCategory = TextCategory.Setup;
			hourDown.Hilighted = false;
			hourDown.IdentifierForControl = null;
			hourDown.Location = new Point(108, 513);
			hourDown.Name = "hourDown";
			hourDown.SecureLogging = false;
			hourDown.Size = new Size(55, 46);
			hourDown.StaticContentControl = true;
			hourDown.TabIndex = 27;
			hourDown.Tag = "-1";
			hourDown.Text = "imageButton2";
			hourDown.TextAlignLocked = false;
			hourDown.TextColorKey = null;
			hourDown.TextDatabaseKey = null;
			hourDown.TextFontCategory = TextCategory.Setup;
			hourDown.TextMargin = 0;
			hourDown.TextOpacity = 255;
			hourDown.TextTrimming = StringTrimming.Word;
			hourDown.TextUseParentText = false;
			hourDown.Trimming = StringTrimming.Word;
			hourDown.AutoClick += new EventHandler(hour_Click);
			hourDown.Click += new EventHandler(hour_Click);
			// 
			// hourUp
			// 
			hourUp.AutoClickEnabled = true;
			hourUp.AutoClicksPerSecond = 8F;
			hourUp.DatabaseKey = "Common.SmallArrowUp";
			hourUp.FontCategory = TextCategory.Setup;
			hourUp.Hilighted = false;
			hourUp.IdentifierForControl = null;
			hourUp.Location = new Point(108, 422);
			hourUp.Name = "hourUp";
			hourUp.SecureLogging = false;
			hourUp.Size = new Size(55, 46);
			hourUp.StaticContentControl = true;
			hourUp.TabIndex = 26;
			hourUp.Tag = "1";
			hourUp.Text = "imageButton1";
			hourUp.TextAlignLocked = false;
			hourUp.TextColorKey = null;
			hourUp.TextDatabaseKey = null;
			hourUp.TextFontCategory = TextCategory.Setup;
			hourUp.TextMargin = 0;
			hourUp.TextOpacity = 255;
			hourUp.TextTrimming = StringTrimming.Word;
			hourUp.TextUseParentText = false;
			hourUp.Trimming = StringTrimming.Word;
			hourUp.AutoClick += new EventHandler(hour_Click);
			hourUp.Click += new EventHandler(hour_Click);
			// 
			// minuteDown
			// 
			minuteDown.AutoClickEnabled = true;
			minuteDown.AutoClicksPerSecond = 8F;
			minuteDown.DatabaseKey = "Common.SmallArrowDown";
			minuteDown.FontCategory = TextCategory.Setup;
			minuteDown.Hilighted = false;
			minuteDown.IdentifierForControl = null;
			minuteDown.Location = new Point(391, 513);
			minuteDown.Name = "minuteDown";
			minuteDown.SecureLogging = false;
			minuteDown.Size = new Size(55, 46);
			minuteDown.StaticContentControl = true;
			minuteDown.TabIndex = 29;
			minuteDown.Tag = "-1";
			minuteDown.Text = "imageButton2";
			minuteDown.TextAlignLocked = false;
			minuteDown.TextColorKey = null;
			minuteDown.TextDatabaseKey = null;
			minuteDown.TextFontCategory = TextCategory.Setup;
			minuteDown.TextMargin = 0;
			minuteDown.TextOpacity = 255;
			minuteDown.TextTrimming = StringTrimming.Word;
			minuteDown.TextUseParentText = false;
			minuteDown.Trimming = StringTrimming.Word;
			minuteDown.AutoClick += new EventHandler(minute_Click);
			minuteDown.Click += new EventHandler(minute_Click);
			// 
			// minuteUp
			// 
			minuteUp.AutoClickEnabled = true;
			minuteUp.AutoClicksPerSecond = 8F;
			minuteUp.DatabaseKey = "Common.SmallArrowUp";
			minuteUp.FontCategory = TextCategory.Setup;
			minuteUp.Hilighted = false;
			minuteUp.IdentifierForControl = null;
			minuteUp.Location = new Point(391, 422);
			minuteUp.Name = "minuteUp";
			minuteUp.SecureLogging = false;
			minuteUp.Size = new Size(55, 46);
			minuteUp.StaticContentControl = true;
			minuteUp.TabIndex = 28;
			minuteUp.Tag = "1";
			minuteUp.Text = "imageButton1";
			minuteUp.TextAlignLocked = false;
			minuteUp.TextColorKey = null;
			minuteUp.TextDatabaseKey = null;
			minuteUp.TextFontCategory = TextCategory.Setup;
			minuteUp.TextMargin = 0;
			minuteUp.TextOpacity = 255;
			minuteUp.TextTrimming = StringTrimming.Word;
			minuteUp.TextUseParentText = false;
			minuteUp.Trimming = StringTrimming.Word;
			minuteUp.AutoClick += new EventHandler(minute_Click);
			minuteUp.Click += new EventHandler(minute_Click);
			// 
			// hourField
			// 
			hourField.CaretBackgroundColor = Color.White;
			hourField.CaretColor = Color.Black;
			hourField.CaretHeight = 20;
			hourField.CaretPosition = 0;
			hourField.CaretWidth = 2;
			hourField.DatabaseKey = "Setup.TextFieldSmallUp";
			hourField.ForeColor = Color.White;
			hourField.Location = new Point(77, 467);
			hourField.Name = "hourField";
			hourField.Size = new Size(120, 40);
			hourField.SpaceWidth = 6;
			hourField.TabIndex = 16;
			hourField.TextAlign = ContentAlignment.MiddleCenter;
			hourField.TextAlignLocked = false;
			hourField.TextColorKey = null;
			hourField.TextDatabaseKey = null;
			hourField.TextFontCategory = TextCategory.StatusBar;
			hourField.TextMargin = 5;
			hourField.TextOpacity = 255;
			hourField.TextTrimming = StringTrimming.Word;
			hourField.TextUseParentText = true;
			// 
			// minuteField
			// 
			minuteField.CaretBackgroundColor = Color.White;
			minuteField.CaretColor = Color.Black;
			minuteField.CaretHeight = 20;
			minuteField.CaretPosition = 0;
			minuteField.CaretWidth = 2;
			minuteField.DatabaseKey = "Setup.TextFieldSmallUp";
			minuteField.ForeColor = Color.White;
			minuteField.Location = new Point(359, 467);
			minuteField.Name = "hourField";
			minuteField.Size = new Size(120, 40);
			minuteField.SpaceWidth = 6;
			minuteField.TabIndex = 16;
			minuteField.TextAlign = ContentAlignment.MiddleCenter;
			minuteField.TextAlignLocked = false;
			minuteField.TextColorKey = null;
			minuteField.TextDatabaseKey = null;
			minuteField.TextFontCategory = TextCategory.StatusBar;
			minuteField.TextMargin = 5;
			minuteField.TextOpacity = 255;
			minuteField.TextTrimming = StringTrimming.Word;
			minuteField.TextUseParentText = true;
			// 
			// hourLabel
			// 
			hourLabel.DatabaseKey = "FormSetupDateTime.Hour";
			hourLabel.Font = new Font("Arial", 10F);
			hourLabel.FontCategory = TextCategory.StatusBar;
			hourLabel.ForeColor = Color.White;
			hourLabel.IdentifierForControl = null;
			hourLabel.Location = new Point(31, 380);
			hourLabel.Name = "hourLabel";
			hourLabel.Size = new Size(203, 26);
			hourLabel.StaticContentControl = true;
			hourLabel.TabIndex = 38;
			hourLabel.Text = "transparentLabel4";
			hourLabel.TextAlign = ContentAlignment.BottomCenter;
			hourLabel.TextAlignLocked = false;
			hourLabel.TextColorKey = null;
			hourLabel.TextDatabaseKey = "FormSetupDateTime.Hour";
			hourLabel.TextFontCategory = TextCategory.StatusBar;
			hourLabel.TextMargin = 0;
			hourLabel.TextOpacity = 255;
			hourLabel.TextTrimming = StringTrimming.Word;
			hourLabel.TextUseParentText = true;
			hourLabel.Trimming = StringTrimming.Word;
			// 
			// minuteLabel
			// 
			minuteLabel.DatabaseKey = "FormSetupDateTime.Minute";
			minuteLabel.Font = new Font("Arial", 10F);
			minuteLabel.FontCategory = TextCategory.StatusBar;
			minuteLabel.ForeColor = Color.White;
			minuteLabel.IdentifierForControl = null;
			minuteLabel.Location = new Point(314, 380);
			minuteLabel.Name = "minuteLabel";
			minuteLabel.Size = new Size(203, 26);
			minuteLabel.StaticContentControl = true;
			minuteLabel.TabIndex = 39;
			minuteLabel.Text = "transparentLabel5";
			minuteLabel.TextAlign = ContentAlignment.BottomCenter;
			minuteLabel.TextAlignLocked = false;
			minuteLabel.TextColorKey = null;
			minuteLabel.TextDatabaseKey = "FormSetupDateTime.Minute";
			minuteLabel.TextFontCategory = TextCategory.StatusBar;
			minuteLabel.TextMargin = 0;
			minuteLabel.TextOpacity = 255;
			minuteLabel.TextTrimming = StringTrimming.Word;
			minuteLabel.TextUseParentText = true;
			minuteLabel.Trimming = StringTrimming.Word;
			// 
			// _disabled
			// 
			_disabled.ButtonClickTogglesHighlight = true;
			_disabled.ButtonSize = new Size(65, 65);
			_disabled.Checked = false;
			_disabled.DatabaseKey = "Common.Radio";
			_disabled.FontCategory = TextCategory.Number;
			_disabled.Hilighted = false;
			_disabled.IdentifierForControl = null;
			_disabled.Location = new Point(44, 570);
			_disabled.Name = "_disabled";
			_disabled.SecureLogging = false;
			_disabled.Size = new Size(476, 79);
			_disabled.StaticContentControl = true;
			_disabled.TabIndex = 39;
			_disabled.Text = "transparentLabel2";
			_disabled.TextAlign = ContentAlignment.MiddleLeft;
			_disabled.TextAlignLocked = false;
			_disabled.TextColorKey = null;
			_disabled.TextDatabaseKey = "FormRBMDelay.DisabledLabel";
			_disabled.TextFontCategory = TextCategory.Number;
			_disabled.TextImageRelation = TextImageRelation.ImageBeforeText;
			_disabled.TextMargin = 0;
			_disabled.TextOpacity = 255;
			_disabled.TextTrimming = StringTrimming.Word;
			_disabled.TextUseParentText = false;
			_disabled.Trimming = StringTrimming.Word;
			_disabled.UseVisualStyleBackColor = true;
			_disabled.Click += new EventHandler(StateButtonToggled);
			// 
			// _clockLabel
			// 
			_clockLabel.DatabaseKey = "FormSetupAutoShutdownStartupXL.Clock";
			_clockLabel.Font = new Font("Arial", 10F);
			_clockLabel.FontCategory = TextCategory.ToolBar;
			_clockLabel.ForeColor = Color.White;
			_clockLabel.IdentifierForControl = null;
			_clockLabel.Location = new Point(1170, 300);
			_clockLabel.Name = "_clockLabel";
			_clockLabel.Size = new Size(200, 70);
			_clockLabel.StaticContentControl = true;
			_clockLabel.TabIndex = 27;
			_clockLabel.Text = "Clock";
			_clockLabel.TextAlign = ContentAlignment.BottomLeft;
			_clockLabel.TextAlignLocked = false;
			_clockLabel.TextColorKey = null;
			_clockLabel.TextDatabaseKey = "FormSetupAutoShutdownStartupXL.Clock";
			_clockLabel.TextFontCategory = TextCategory.ToolBar;
			_clockLabel.TextMargin = 0;
			_clockLabel.TextOpacity = 255;
			_clockLabel.TextTrimming = StringTrimming.Word;
			_clockLabel.TextUseParentText = true;
			_clockLabel.Trimming = StringTrimming.Word;
			// 
			// _twelveHourButton
			// 
			_twelveHourButton.Checked = false;
			_twelveHourButton.DatabaseKey = "Common.Radio";
			_twelveHourButton.FontCategory = TextCategory.Setup;
			_twelveHourButton.Hilighted = false;
			_twelveHourButton.IdentifierForControl = null;
			_twelveHourButton.Location = new Point(1160, 410);
			_twelveHourButton.Name = "_twelveHourButton";
			_twelveHourButton.SecureLogging = false;
			_twelveHourButton.Size = new Size(62, 62);
			_twelveHourButton.StaticContentControl = true;
			_twelveHourButton.TabIndex = 28;
			_twelveHourButton.Text = "Twelve Hour Button";
			_twelveHourButton.TextAlignLocked = false;
			_twelveHourButton.TextColorKey = null;
			_twelveHourButton.TextDatabaseKey = null;
			_twelveHourButton.TextFontCategory = TextCategory.Setup;
			_twelveHourButton.TextMargin = 0;
			_twelveHourButton.TextOpacity = 255;
			_twelveHourButton.TextTrimming = StringTrimming.Word;
			_twelveHourButton.TextUseParentText = false;
			_twelveHourButton.Trimming = StringTrimming.Word;
			// 
			// _twelveHourLabel
			// 
			_twelveHourLabel.DatabaseKey = "FormSetupAutoShutdownStartupXL.TwelveHour";
			_twelveHourLabel.Font = new Font("Arial", 13F, FontStyle.Bold);
			_twelveHourLabel.FontCategory = TextCategory.StatusBar;
			_twelveHourLabel.ForeColor = Color.White;
			_twelveHourLabel.IdentifierForControl = null;
			_twelveHourLabel.Location = new Point(1240, 410);
			_twelveHourLabel.Name = "_twelveHourLabel";
			_twelveHourLabel.Size = new Size(200, 62);
			_twelveHourLabel.StaticContentControl = true;
			_twelveHourLabel.TabIndex = 31;
			_twelveHourLabel.Text = "12 Hour";
			_twelveHourLabel.TextAlign = ContentAlignment.MiddleLeft;
			_twelveHourLabel.TextAlignLocked = false;
			_twelveHourLabel.TextColorKey = null;
			_twelveHourLabel.TextDatabaseKey = "FormSetupAutoShutdownStartupXL.TwelveHour";
			_twelveHourLabel.TextFontCategory = TextCategory.StatusBar;
			_twelveHourLabel.TextMargin = 0;
			_twelveHourLabel.TextOpacity = 255;
			_twelveHourLabel.TextTrimming = StringTrimming.Word;
			_twelveHourLabel.TextUseParentText = true;
			_twelveHourLabel.Trimming = StringTrimming.Word;
			// 
			// _twentyFourHourButton
			// 
			_twentyFourHourButton.Checked = false;
			_twentyFourHourButton.DatabaseKey = "Common.Radio";
			_twentyFourHourButton.FontCategory = TextCategory.Setup;
			_twentyFourHourButton.Hilighted = false;
			_twentyFourHourButton.IdentifierForControl = null;
			_twentyFourHourButton.Location = new Point(1160, 500);
			_twentyFourHourButton.Name = "_twentyFourHourButton";
			_twentyFourHourButton.SecureLogging = false;
			_twentyFourHourButton.Size = new Size(62, 62);
			_twentyFourHourButton.StaticContentControl = true;
			_twentyFourHourButton.TabIndex = 29;
			_twentyFourHourButton.Text = "Twenty Four Hour Button";
			_twentyFourHourButton.TextAlignLocked = false;
			_twentyFourHourButton.TextColorKey = null;
			_twentyFourHourButton.TextDatabaseKey = null;
			_twentyFourHourButton.TextFontCategory = TextCategory.Setup;
			_twentyFourHourButton.TextMargin = 0;
			_twentyFourHourButton.TextOpacity = 255;
			_twentyFourHourButton.TextTrimming = StringTrimming.Word;
			_twentyFourHourButton.TextUseParentText = false;
			_twentyFourHourButton.Trimming = StringTrimming.Word;
			// 
			// _twentyFourHourLabel
			// 
			_twentyFourHourLabel.DatabaseKey = "FormSetupAutoShutdownStartupXL.TwentyFourHour";
			_twentyFourHourLabel.Font = new Font("Arial", 13F, FontStyle.Bold);
			_twentyFourHourLabel.FontCategory = TextCategory.StatusBar;
			_twentyFourHourLabel.ForeColor = Color.White;
			_twentyFourHourLabel.IdentifierForControl = null;
			_twentyFourHourLabel.Location = new Point(1240, 500);
			_twentyFourHourLabel.Name = "_twentyFourHourLabel";
			_twentyFourHourLabel.Size = new Size(200, 62);
			_twentyFourHourLabel.StaticContentControl = true;
			_twentyFourHourLabel.TabIndex = 31;
			_twentyFourHourLabel.Text = "24 Hour";
			_twentyFourHourLabel.TextAlign = ContentAlignment.MiddleLeft;
			_twentyFourHourLabel.TextAlignLocked = false;
			_twentyFourHourLabel.TextColorKey = null;
			_twentyFourHourLabel.TextDatabaseKey = "FormSetupAutoShutdownStartupXL.TwentyFourHour";
			_twentyFourHourLabel.TextFontCategory = TextCategory.StatusBar;
			_twentyFourHourLabel.TextMargin = 0;
			_twentyFourHourLabel.TextOpacity = 255;
			_twentyFourHourLabel.TextTrimming = StringTrimming.Word;
			_twentyFourHourLabel.TextUseParentText = true;
			_twentyFourHourLabel.Trimming = StringTrimming.Word;
			// 
			// FormRBMDelayXL
			// 
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(1920, 1080);
			Controls.Add(_chooseTimeDelay);
			Controls.Add(_3HourDelay);
			Controls.Add(_disabled);
			Controls.Add(_currentStatus);
			Controls.Add(_expirationTime);
			Controls.Add(_expirationTimeLabel);
			Controls.Add(minuteLabel);
			Controls.Add(hourLabel);
			Controls.Add(minuteField);
			Controls.Add(hourField);
			Controls.Add(minuteDown);
			Controls.Add(minuteUp);
			Controls.Add(hourDown);
			Controls.Add(hourUp);
			Controls.Add(_twentyFourHourLabel);
			Controls.Add(_twentyFourHourButton);
			Controls.Add(_twelveHourLabel);
			Controls.Add(_twelveHourButton);
			Controls.Add(_clockLabel);
			Name = "FormRBMDelayXL";
			ShowInTaskbar = false;
			Text = "FormRBMDelay";
			Controls.SetChildIndex(_currentStatus, 0);
			Controls.SetChildIndex(_expirationTime, 0);
			Controls.SetChildIndex(_expirationTimeLabel, 0);
			Controls.SetChildIndex(_3HourDelay, 0);
			Controls.SetChildIndex(_chooseTimeDelay, 0);
			Controls.SetChildIndex(_disabled, 0);
			Controls.SetChildIndex(hourUp, 0);
			Controls.SetChildIndex(hourDown, 0);
			Controls.SetChildIndex(minuteUp, 0);
			Controls.SetChildIndex(minuteDown, 0);
			Controls.SetChildIndex(hourField, 0);
			Controls.SetChildIndex(minuteField, 0);
			Controls.SetChildIndex(hourLabel, 0);
			Controls.SetChildIndex(minuteLabel, 0);
			Controls.SetChildIndex(_clockLabel, 0);
			Controls.SetChildIndex(_twelveHourButton, 0);
			Controls.SetChildIndex(_twelveHourLabel, 0);
			Controls.SetChildIndex(_twentyFourHourButton, 0);
			Controls.SetChildIndex(_twentyFourHourLabel, 0);
			ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// Clears the fields and disables the arrows first, so only the chosen-time branch below
		/// turns editing back on.
		/// </summary>
		public void KioskViewActivated()
		{
			hourField.Text = "";
			minuteField.Text = "";
			SetTimeEnabled(false);
			
			// EnteringForm is called before any of the controller queries that follow.
			MyController.EnteringForm();
			if (MyController.IsEnabled())
			{
				string time = MyController.GetExpTime();
				// An enabled delay whose expiration is still ahead is shown as saved; one that has
				// already passed goes to the else branch below.
				if (Convert.ToDateTime(time) > DateTime.Now)
				{
					if (MyController.Is3Hour())
					{
						_3HourDelay.Checked = true;
						_disabled.Checked = false;
						_chooseTimeDelay.Checked = false;
						_currentStatus.TextDatabaseKey = "FormRBMDelay.Status3HourEnabled";
						if (time != "")
						{
							if (MyController.IsTwelveHour)
							{
								_expirationTime.Text = Convert.ToDateTime(time).ToString("hh:mm tt");
							}
							else
							{
								_expirationTime.Text = Convert.ToDateTime(time).ToString("HH:mm");
							}
						}
			}
			else
			{
						_chooseTimeDelay.Checked = true;
						_3HourDelay.Checked = false;
						_disabled.Checked = false;
						_currentStatus.TextDatabaseKey = "FormRBMDelay.StatuschooseTimeEnabled";
						SetTimeEnabled(true);
						if (time != "")
						{
							// Redisplay with a non-empty string also writes the parsed time into
							// MyController.DateTime, so the arrows start from the saved time.
							Redisplay(time);
							if (MyController.IsTwelveHour)
							{
								_expirationTime.Text = Convert.ToDateTime(time).ToString("hh:mm tt");
							}
							else
							{
								_expirationTime.Text = Convert.ToDateTime(time).ToString("HH:mm");
							}
						}
					}
				}
				else
				{
					// Stores the passed delay as disabled, so the saved state matches what the
					// screen now shows.
					MyController.SaveDelay(false, false, "");

					_disabled.Checked = true;
					_3HourDelay.Checked = false;
					_chooseTimeDelay.Checked = false;
					_currentStatus.TextDatabaseKey = "FormRBMDelay.StatusDisabled";
					_expirationTime.Text = "";
				}
			}
			else
			{
				_disabled.Checked = true;
				_3HourDelay.Checked = false;
				_chooseTimeDelay.Checked = false;
				_currentStatus.TextDatabaseKey = "FormRBMDelay.StatusDisabled";
				_expirationTime.Text = "";
			}

			// Only one of the two format toggles is checked here, based on the controller's
			// setting, before the group is configured and initialized.
			if (MyController.IsTwelveHour)
			{
				_twelveHourButton.Checked = true;
			}
			else
			{
				_twentyFourHourButton.Checked = true;
			}
			_hourButtonGroup.AlwaysOneChecked = true;
			_hourButtonGroup.Initialize();
		}

		#endregion

		#region IKioskActionSettings Members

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

		/// <summary>
		/// Saves the delay that matches the checked choice button. Each saving path leaves through
		/// base.HandlePrevious, which skips this class's own override and its BlankTime call.
		/// </summary>
		public override void HandleAction()
		{
			if (_3HourDelay.Checked)
			{
				// AddHours carries over the date: saving at 22:30 gives an expiration of 01:30 the
				// next day.
				expTime = DateTime.Now.AddHours(3);
				MyController.SaveDelay(true, true, expTime.ToString("yyyy/MM/dd HH:mm:ss"));
				changeFlag = false;
				base.HandlePrevious();
			}
			else if (_chooseTimeDelay.Checked)
			{
				// The chosen time is always placed on today's date. For example, at 18:00 a choice
				// of 09:15 becomes 09:15 today, which is already past, so the else branch refuses
				// to save instead of moving it to tomorrow.
				expTime = new DateTime(
					DateTime.Now.Year,
					DateTime.Now.Month,
					DateTime.Now.Day,
					MyController.DateTime.Hour,
					MyController.DateTime.Minute,
					0);
 
				if (MyController.IsTwelveHour)
				{
					_expirationTime.Text = expTime.ToString("hh:mm tt");
				}
				else
				{
					_expirationTime.Text = expTime.ToString("HH:mm");
				}
				
				if (expTime > DateTime.Now)
				{
					MyController.SaveDelay(true, false, expTime.ToString("yyyy/MM/dd HH:mm:ss"));
					changeFlag = false;
					base.HandlePrevious();
				}
				else
				{
					_currentStatus.TextColorKey = "Common.VelnetoRed";
					_currentStatus.TextDatabaseKey = "FormRBMDelay.StatusInvalidExpTimeNoSave";
				}
			}
			else
			{
				// Saving as disabled sends both flags as false together with an empty time string.
				MyController.SaveDelay(false, false, "");
				
				changeFlag = false;
				base.HandlePrevious();
			}
		}

		#endregion

		#region IKioskPreviousButtonSettings Members

		/// <summary>
		/// Leaving without saving first blanks the controller's working time.
		/// </summary>
		public override void HandlePrevious()
		{
			MyController.BlankTime();
			base.HandlePrevious();
		}

		#endregion

		/// <summary>
		/// Gives radio behaviour by walking this form's direct child controls: the selected
		/// ImageButtonWithLabel is checked and every other one is unchecked. The three choice
		/// buttons are among those children.
		/// </summary>
		private void UpdateButtonState(ImageButtonWithLabel selectedButton)
		{
			foreach (Control c in this.Controls)
			{
				if (c is ImageButtonWithLabel)
				{
					ImageButtonWithLabel imageButton = (ImageButtonWithLabel)c;
					if (imageButton == selectedButton)
					{
						if (!imageButton.Checked)
						{
							imageButton.Checked = true;
						}
					}
					else
					{
						if (imageButton.Checked)
						{
							imageButton.Checked = false;
						}
					}
				} 
			}
		}

		/// <summary>
		/// Recomputes only the preview text and status; nothing is saved here.
		/// </summary>
		private void UpdateExpTime()
		{
			if (_3HourDelay.Checked)
			{
				expTime = DateTime.Now.AddHours(3);
				
				if (MyController.IsTwelveHour)
				{
					_expirationTime.Text = expTime.ToString("hh:mm tt");
				}
				else
				{
					_expirationTime.Text = expTime.ToString("HH:mm");
				}

			}
			else if(_chooseTimeDelay.Checked)
			{
						expTime = new DateTime(
				DateTime.Now.Year,
							DateTime.Now.Month,
				DateTime.Now.Day,
							MyController.DateTime.Hour,
							MyController.DateTime.Minute,
							0);
						if (MyController.IsTwelveHour)
						{
				_expirationTime.Text = expTime.ToString("hh:mm tt");
						}
						else
						{
				_expirationTime.Text = expTime.ToString("HH:mm");
						}
				// A chosen time earlier than now turns the status red; otherwise the status is
				// shown in grey with the matching "click save" message.
				if (expTime < System.DateTime.Now)
						{
							_currentStatus.TextColorKey = "Common.VelnetoRed";
							_currentStatus.TextDatabaseKey = "FormRBMDelay.StatusInvalidExpTime";
						}
						else
						{
							_currentStatus.TextColorKey = "Common.MediumGrey";
					if (_3HourDelay.Checked)
					{
								_currentStatus.TextDatabaseKey = "FormRBMDelay.Status3HourClickSave";
					}
					else if (_chooseTimeDelay.Checked)
					{
								_currentStatus.TextDatabaseKey = "FormRBMDelay.StatuschooseTimeClickSave";
							}
							else
							{
								_currentStatus.TextDatabaseKey = "FormRBMDelay.StatusDisabledClickSave";
							}
						}
						}
			else
						{
				// With no delay chosen, no expiration is shown.
				_expirationTime.Text = "";
			}
		}

		/// <summary>
		/// Shows a modal message box with the given message key and disposes it once the box
		/// closes.
		/// </summary>
		private void ShowMessageBox(string messageKey)
		{
			KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.MessageDatabaseKey = messageKey;
				messageBox.ShowDialog();
			messageBox.Dispose();
		}

		
		/// <summary>
		/// UpdateButtonState runs first, so UpdateExpTime sees the new Checked states when it
		/// builds the preview.
		/// </summary>
		private void StateButtonToggled(object sender, EventArgs e)
		{
			ImageButtonWithLabel selectedButton = (ImageButtonWithLabel)sender;
			
			UpdateButtonState((ImageButtonWithLabel)sender);

			_currentStatus.TextColorKey = "Common.MediumGrey";
			changeFlag = true;
			if (_3HourDelay == selectedButton)
			{
				_currentStatus.TextDatabaseKey = "FormRBMDelay.Status3HourClickSave";
				UpdateExpTime();
				SetTimeEnabled(false);

				hourField.Text = "";
				minuteField.Text = "";
		}						
			else if (_chooseTimeDelay == selectedButton)
			{
				_currentStatus.TextDatabaseKey = "FormRBMDelay.StatuschooseTimeClickSave";
				UpdateExpTime();
				SetTimeEnabled(true);
				// An empty string makes Redisplay show the controller's current DateTime without
				// changing it.
				Redisplay("");
		}
			else
		{
				_currentStatus.TextDatabaseKey = "FormRBMDelay.StatusDisabledClickSave";
				UpdateExpTime();
				SetTimeEnabled(false);

				hourField.Text = "";
				minuteField.Text = "";
			}
		}

        private void hour_Click(object sender, EventArgs e)
        {
            // The button's Tag, "1" or "-1", is the step size. AutoClick repeats the step about
            // eight times per second while the button is held, and the controller performs the
            // change.
            MyController.ChangeHour(int.Parse(((Control)sender).Tag.ToString()));
            Redisplay("");
			UpdateExpTime();
        }

        private void minute_Click(object sender, EventArgs e)
        {
            MyController.ChangeMinute(int.Parse(((Control)sender).Tag.ToString()));
            Redisplay("");
			UpdateExpTime();
        }
        /// <summary>
        /// A non-empty setTime is parsed and also stored in the controller; an empty one reads the
        /// controller's time. For example, 14:05 in twelve-hour mode shows "02 PM" and "05", and in
        /// 24-hour mode "14" and "05".
        /// </summary>
        private void Redisplay(string setTime)
        {
			DateTime dt;
			if (setTime != "")
			{
				dt = Convert.ToDateTime(setTime);
				MyController.DateTime = Convert.ToDateTime(setTime);
			}
			else
			{
				dt = MyController.DateTime;
			}

			if (MyController.IsTwelveHour)
				hourField.Text = dt.ToString("hh tt");
            else
				hourField.Text = dt.ToString("HH");

            minuteField.Text = dt.ToString("mm");
        }
		private void SetTimeEnabled(bool enabled)
		{
			hourDown.Enabled = enabled;
			hourUp.Enabled = enabled;
			minuteDown.Enabled = enabled;
			minuteUp.Enabled = enabled;
		}

		/// <summary>
		/// A negative index, meaning nothing is selected, is ignored. Each case acts only when the
		/// format really changes. It redraws the fields only while a chosen time is being edited,
		/// then refreshes the preview in the new format.
		/// </summary>
		private void _hours_SelectionChanged(object sender, EventArgs e)
		{
			if (_hourButtonGroup.CheckedButtonIndex >= 0)
			{
				
				switch (_hourButtonGroup.CheckedButtonIndex)
				{
					case 0:
						if (!MyController.IsTwelveHour)
								{
							MyController.IsTwelveHour = true;
							if (_chooseTimeDelay.Checked)
							{
								Redisplay("");
					}
							UpdateExpTime();
						}
						break;
					case 1:
						if (MyController.IsTwelveHour)
							{
							MyController.IsTwelveHour = false;
							if (_chooseTimeDelay.Checked)
							{
								Redisplay("");
							}
							UpdateExpTime();
						}
						break;
				}
			}
		}

	}
}
