/*
 * Runs a kiosk setup screen where an operator chooses which customer-information fields are
 * collected, which are required, and which can send notifications. The constructor maps each field
 * name to its row of controls. KioskViewActivated reads each field's settings from the controller
 * into those controls. The click handlers write each change back to the controller, and
 * HandleAction asks the controller to save everything. All reads and writes go through the
 * controller, so the form keeps no settings of its own beyond the checkbox states.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Thermal
{
	/// <summary>
	/// Setup view for customer-info fields; it also supplies its own action button and decides
	/// whether leaving the form needs a verify prompt.
	/// </summary>
	public class FormSetupThermalCustomerInfoXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		private System.ComponentModel.Container components;
		private TransparentLabel enabledLabel;
		private TransparentLabel infoLabel;
		private TransparentLabel requiredLabel;
		private ImageToggleButton firstNameEnabledButton;
		private TransparentLabel firstNameLabel;
		private ImageToggleButton firstNameRequiredButton;
		private ImageToggleButton lastNameEnabledButton;
		private TransparentLabel lastNameLabel;
		private ImageToggleButton lastNameRequiredButton;
		private ImageToggleButton streetAdd1EnabledButton;
		private TransparentLabel streetAdd1Label;
		private ImageToggleButton streetAdd1RequiredButton;
		private ImageToggleButton streetAdd2EnabledButton;
		private TransparentLabel streetAdd2Label;
		private ImageToggleButton streetAdd2RequiredButton;
		private ImageToggleButton cityEnabledButton;
		private TransparentLabel cityLabel;
		private ImageToggleButton cityRequiredButton;
		private ImageToggleButton stateEnabledButton;
		private TransparentLabel stateLabel;
		private ImageToggleButton stateRequiredButton;
		private ImageToggleButton zipEnabledButton;
		private TransparentLabel zipLabel;
		private ImageToggleButton zipRequiredButton;
		private ImageToggleButton emailEnabledButton;
		private TransparentLabel emailLabel;
		private ImageToggleButton emailRequiredButton;
		private ImageToggleButton privNoteEnabledButton;
		private TransparentLabel privNoteLabel;
		private LoggingHelper _logger;

		/// <summary>
		/// Positions within each Control[] stored in _fieldCheckboxes: enabled checkbox, required
		/// checkbox, label, then notify checkbox or null.
		/// </summary>
		private const int _ENABLED_INDEX = 0;
		private const int _REQUIRED_INDEX = 1;
		private const int _LABEL_INDEX = 2;
		private const int _NOTIFY_INDEX = 3;

		ImageToggleButton phoneEnabledButton;
		TransparentLabel phoneLabel;
		ImageToggleButton phoneRequiredButton;
		/// <summary>
		/// Config group read from the view settings and passed to the controller when the view is
		/// activated; empty when the attribute is absent.
		/// </summary>
		string _configGroup = String.Empty;

		TransparentLabel notifyLabel;
		ImageToggleButton mobilePhoneNotifyButton;
		ImageToggleButton mobilePhoneRequiredButton;
		TransparentLabel mobilePhoneLabel;
		ImageToggleButton mobilePhoneEnabledButton;
		ImageToggleButton emailNotifyButton;

		// The label/checkbox pairs for each field on the form
		System.Collections.Generic.Dictionary<string, Control[]> _fieldCheckboxes = new System.Collections.Generic.Dictionary<string, Control[]>();

		/// <summary>
		/// Uses an 'as' cast, so this is null when the controller does not implement IController3,
		/// and callers that check for null then skip all controller work.
		/// </summary>
		FormSetupThermalCustomerInfo.IController3 MyController
		{
			get
			{
				return Controller as FormSetupThermalCustomerInfo.IController3;
			}
		}

		/// <summary>
		/// Builds the controls, hides the platform button, and records which controls belong to
		/// each field before reading the config group.
		/// </summary>
		public FormSetupThermalCustomerInfoXL(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			base.ButtonPlatformVisible = false;

			_logger = new LoggingHelper("FormSetupThermalCustomerInfo");

			// hook up the user controls to the information they control
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.City.ToString(), new Control[] { cityEnabledButton, cityRequiredButton, cityLabel, null });
			// Only Email and MobilePhone carry a notify checkbox; every other row stores null at
			// _NOTIFY_INDEX, which the handlers and KioskViewActivated check for.
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.Email.ToString(), new Control[] { emailEnabledButton, emailRequiredButton, emailLabel, emailNotifyButton });
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.FirstName.ToString(), new Control[] { firstNameEnabledButton, firstNameRequiredButton, firstNameLabel, null });
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.LastName.ToString(), new Control[] { lastNameEnabledButton, lastNameRequiredButton, lastNameLabel, null });
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.Phone.ToString(), new Control[] { phoneEnabledButton, phoneRequiredButton, phoneLabel, null });
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.MobilePhone.ToString(), new Control[] { mobilePhoneEnabledButton, mobilePhoneRequiredButton, mobilePhoneLabel, mobilePhoneNotifyButton});
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.State.ToString(), new Control[] { stateEnabledButton, stateRequiredButton, stateLabel, null });
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.StreetAddress1.ToString(), new Control[] { streetAdd1EnabledButton, streetAdd1RequiredButton, streetAdd1Label, null });
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.StreetAddress2.ToString(), new Control[] { streetAdd2EnabledButton, streetAdd2RequiredButton, streetAdd2Label, null });
			_fieldCheckboxes.Add(CustomerInfoHelper.CustomerInfoFields.Zip.ToString(), new Control[] { zipEnabledButton, zipRequiredButton, zipLabel, null });

			// A missing config group is only logged, so construction still completes.
			_configGroup = viewSettings.Navigator.GetAttribute("configgroup", "");
			if (String.IsNullOrEmpty(_configGroup))
			{
				_logger.LogErr("FormSetupThermalCustomerInfo - no configgroup value passed to us by the viewSettings. Bad things are going to happen!");
			}
		}


		protected override void Dispose( bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer Generated Code
		/// <summary>
		/// Lays out three checkbox columns (enabled, required, notify) around a label column and
		/// wires each column to its own handler; the privacy checkbox has its own handler.
		/// </summary>
		void InitializeComponent()
		{
			enabledLabel = new TransparentLabel();
			infoLabel = new TransparentLabel();
			requiredLabel = new TransparentLabel();
			firstNameEnabledButton = new ImageToggleButton();
			firstNameLabel = new TransparentLabel();
			firstNameRequiredButton = new ImageToggleButton();
			lastNameEnabledButton = new ImageToggleButton();
			lastNameLabel = new TransparentLabel();
			lastNameRequiredButton = new ImageToggleButton();
			streetAdd1EnabledButton = new ImageToggleButton();
			streetAdd1Label = new TransparentLabel();
			streetAdd1RequiredButton = new ImageToggleButton();
			streetAdd2EnabledButton = new ImageToggleButton();
			streetAdd2Label = new TransparentLabel();
			streetAdd2RequiredButton = new ImageToggleButton();
			cityEnabledButton = new ImageToggleButton();
			cityLabel = new TransparentLabel();
			cityRequiredButton = new ImageToggleButton();
			stateEnabledButton = new ImageToggleButton();
			stateLabel = new TransparentLabel();
			stateRequiredButton = new ImageToggleButton();
			zipEnabledButton = new ImageToggleButton();
			zipLabel = new TransparentLabel();
			zipRequiredButton = new ImageToggleButton();
			emailEnabledButton = new ImageToggleButton();
			emailLabel = new TransparentLabel();
			emailRequiredButton = new ImageToggleButton();
			privNoteEnabledButton = new ImageToggleButton();
			privNoteLabel = new TransparentLabel();
			phoneEnabledButton = new ImageToggleButton();
			phoneLabel = new TransparentLabel();
			phoneRequiredButton = new ImageToggleButton();
			notifyLabel = new TransparentLabel();
			mobilePhoneNotifyButton = new ImageToggleButton();
			mobilePhoneRequiredButton = new ImageToggleButton();
			mobilePhoneLabel = new TransparentLabel();
			mobilePhoneEnabledButton = new ImageToggleButton();
			emailNotifyButton = new ImageToggleButton();
			SuspendLayout();
			// 
			// enabledLabel
			// 
			enabledLabel.DatabaseKey = "Common.Select";
			enabledLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			enabledLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Black;
			enabledLabel.ForeColor = System.Drawing.Color.White;
			enabledLabel.IdentifierForControl = null;
			enabledLabel.Location = new System.Drawing.Point(43, 115);
			enabledLabel.Name = "enabledLabel";
			enabledLabel.Size = new System.Drawing.Size(144, 32);
			enabledLabel.StaticContentControl = true;
			enabledLabel.TabIndex = 4;
			enabledLabel.Text = "Select";
			enabledLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			enabledLabel.TextAlignLocked = false;
			enabledLabel.TextColorKey = null;
			enabledLabel.TextDatabaseKey = "Common.Select";
			enabledLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Black;
			enabledLabel.TextMargin = 0;
			enabledLabel.TextOpacity = 255;
			enabledLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			enabledLabel.TextUseParentText = true;
			enabledLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// infoLabel
			// 
			infoLabel.DatabaseKey = "Common.Information";
			infoLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			infoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Black;
			infoLabel.ForeColor = System.Drawing.Color.White;
			infoLabel.IdentifierForControl = null;
			infoLabel.Location = new System.Drawing.Point(218, 115);
			infoLabel.Name = "infoLabel";
			infoLabel.Size = new System.Drawing.Size(280, 33);
			infoLabel.StaticContentControl = true;
			infoLabel.TabIndex = 5;
			infoLabel.Text = "Information";
			infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			infoLabel.TextAlignLocked = false;
			infoLabel.TextColorKey = null;
			infoLabel.TextDatabaseKey = "Common.Information";
			infoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Black;
			infoLabel.TextMargin = 0;
			infoLabel.TextOpacity = 255;
			infoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			infoLabel.TextUseParentText = true;
			infoLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// requiredLabel
			// 
			requiredLabel.DatabaseKey = "Common.Required";
			requiredLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			requiredLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Black;
			requiredLabel.ForeColor = System.Drawing.Color.White;
			requiredLabel.IdentifierForControl = null;
			requiredLabel.Location = new System.Drawing.Point(536, 115);
			requiredLabel.Name = "requiredLabel";
			requiredLabel.Size = new System.Drawing.Size(144, 33);
			requiredLabel.StaticContentControl = true;
			requiredLabel.TabIndex = 6;
			requiredLabel.Text = "Required";
			requiredLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			requiredLabel.TextAlignLocked = false;
			requiredLabel.TextColorKey = null;
			requiredLabel.TextDatabaseKey = "Common.Required";
			requiredLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Black;
			requiredLabel.TextMargin = 0;
			requiredLabel.TextOpacity = 255;
			requiredLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			requiredLabel.TextUseParentText = true;
			requiredLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// firstNameEnabledButton
			// 
			firstNameEnabledButton.Checked = false;
			firstNameEnabledButton.DatabaseKey = "Common.CheckBox";
			firstNameEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			firstNameEnabledButton.Hilighted = false;
			firstNameEnabledButton.IdentifierForControl = null;
			firstNameEnabledButton.Location = new System.Drawing.Point(44, 160);
			firstNameEnabledButton.Name = "firstNameEnabledButton";
			firstNameEnabledButton.SecureLogging = false;
			firstNameEnabledButton.Size = new System.Drawing.Size(55, 55);
			firstNameEnabledButton.StaticContentControl = true;
			firstNameEnabledButton.TabIndex = 7;
			firstNameEnabledButton.Text = "firstNameEnabledButton";
			firstNameEnabledButton.TextAlignLocked = false;
			firstNameEnabledButton.TextColorKey = null;
			firstNameEnabledButton.TextDatabaseKey = null;
			firstNameEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			firstNameEnabledButton.TextMargin = 0;
			firstNameEnabledButton.TextOpacity = 255;
			firstNameEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			firstNameEnabledButton.TextUseParentText = false;
			firstNameEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			firstNameEnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// firstNameLabel
			// 
			firstNameLabel.DatabaseKey = "Prompt.FirstName";
			firstNameLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			firstNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			firstNameLabel.ForeColor = System.Drawing.Color.White;
			firstNameLabel.IdentifierForControl = null;
			firstNameLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			firstNameLabel.Location = new System.Drawing.Point(202, 166);
			firstNameLabel.Name = "firstNameLabel";
			firstNameLabel.Size = new System.Drawing.Size(313, 40);
			firstNameLabel.StaticContentControl = true;
			firstNameLabel.TabIndex = 8;
			firstNameLabel.Text = "First Name";
			firstNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			firstNameLabel.TextAlignLocked = false;
			firstNameLabel.TextColorKey = null;
			firstNameLabel.TextDatabaseKey = "Prompt.FirstName";
			firstNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			firstNameLabel.TextMargin = 0;
			firstNameLabel.TextOpacity = 255;
			firstNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			firstNameLabel.TextUseParentText = true;
			firstNameLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// firstNameRequiredButton
			// 
			firstNameRequiredButton.Checked = false;
			firstNameRequiredButton.DatabaseKey = "Common.CheckBox";
			firstNameRequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			firstNameRequiredButton.Hilighted = false;
			firstNameRequiredButton.IdentifierForControl = null;
			firstNameRequiredButton.Location = new System.Drawing.Point(620, 160);
			firstNameRequiredButton.Name = "firstNameRequiredButton";
			firstNameRequiredButton.SecureLogging = false;
			firstNameRequiredButton.Size = new System.Drawing.Size(55, 55);
			firstNameRequiredButton.StaticContentControl = true;
			firstNameRequiredButton.TabIndex = 9;
			firstNameRequiredButton.Text = "firstNameRequiredButton";
			firstNameRequiredButton.TextAlignLocked = false;
			firstNameRequiredButton.TextColorKey = null;
			firstNameRequiredButton.TextDatabaseKey = null;
			firstNameRequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			firstNameRequiredButton.TextMargin = 0;
			firstNameRequiredButton.TextOpacity = 255;
			firstNameRequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			firstNameRequiredButton.TextUseParentText = false;
			firstNameRequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			firstNameRequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// lastNameEnabledButton
			// 
			lastNameEnabledButton.Checked = false;
			lastNameEnabledButton.DatabaseKey = "Common.CheckBox";
			lastNameEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			lastNameEnabledButton.Hilighted = false;
			lastNameEnabledButton.IdentifierForControl = null;
			lastNameEnabledButton.Location = new System.Drawing.Point(44, 215);
			lastNameEnabledButton.Name = "lastNameEnabledButton";
			lastNameEnabledButton.SecureLogging = false;
			lastNameEnabledButton.Size = new System.Drawing.Size(55, 55);
			lastNameEnabledButton.StaticContentControl = true;
			lastNameEnabledButton.TabIndex = 10;
			lastNameEnabledButton.Text = "lastNameEnabledButton";
			lastNameEnabledButton.TextAlignLocked = false;
			lastNameEnabledButton.TextColorKey = null;
			lastNameEnabledButton.TextDatabaseKey = null;
			lastNameEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			lastNameEnabledButton.TextMargin = 0;
			lastNameEnabledButton.TextOpacity = 255;
			lastNameEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			lastNameEnabledButton.TextUseParentText = false;
			lastNameEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			lastNameEnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// lastNameLabel
			// 
			lastNameLabel.DatabaseKey = "Prompt.LastName";
			lastNameLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			lastNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			lastNameLabel.ForeColor = System.Drawing.Color.White;
			lastNameLabel.IdentifierForControl = null;
			lastNameLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lastNameLabel.Location = new System.Drawing.Point(202, 221);
			lastNameLabel.Name = "lastNameLabel";
			lastNameLabel.Size = new System.Drawing.Size(313, 40);
			lastNameLabel.StaticContentControl = true;
			lastNameLabel.TabIndex = 11;
			lastNameLabel.Text = "Last Name";
			lastNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lastNameLabel.TextAlignLocked = false;
			lastNameLabel.TextColorKey = null;
			lastNameLabel.TextDatabaseKey = "Prompt.LastName";
			lastNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			lastNameLabel.TextMargin = 0;
			lastNameLabel.TextOpacity = 255;
			lastNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			lastNameLabel.TextUseParentText = true;
			lastNameLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lastNameRequiredButton
			// 
			lastNameRequiredButton.Checked = false;
			lastNameRequiredButton.DatabaseKey = "Common.CheckBox";
			lastNameRequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			lastNameRequiredButton.Hilighted = false;
			lastNameRequiredButton.IdentifierForControl = null;
			lastNameRequiredButton.Location = new System.Drawing.Point(620, 215);
			lastNameRequiredButton.Name = "lastNameRequiredButton";
			lastNameRequiredButton.SecureLogging = false;
			lastNameRequiredButton.Size = new System.Drawing.Size(55, 55);
			lastNameRequiredButton.StaticContentControl = true;
			lastNameRequiredButton.TabIndex = 12;
			lastNameRequiredButton.Text = "lastNameRequiredButton";
			lastNameRequiredButton.TextAlignLocked = false;
			lastNameRequiredButton.TextColorKey = null;
			lastNameRequiredButton.TextDatabaseKey = null;
			lastNameRequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			lastNameRequiredButton.TextMargin = 0;
			lastNameRequiredButton.TextOpacity = 255;
			lastNameRequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			lastNameRequiredButton.TextUseParentText = false;
			lastNameRequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			lastNameRequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// streetAdd1EnabledButton
			// 
			streetAdd1EnabledButton.Checked = false;
			streetAdd1EnabledButton.DatabaseKey = "Common.CheckBox";
			streetAdd1EnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd1EnabledButton.Hilighted = false;
			streetAdd1EnabledButton.IdentifierForControl = null;
			streetAdd1EnabledButton.Location = new System.Drawing.Point(44, 270);
			streetAdd1EnabledButton.Name = "streetAdd1EnabledButton";
			streetAdd1EnabledButton.SecureLogging = false;
			streetAdd1EnabledButton.Size = new System.Drawing.Size(55, 55);
			streetAdd1EnabledButton.StaticContentControl = true;
			streetAdd1EnabledButton.TabIndex = 13;
			streetAdd1EnabledButton.Text = "streetAdd1EnabledButton";
			streetAdd1EnabledButton.TextAlignLocked = false;
			streetAdd1EnabledButton.TextColorKey = null;
			streetAdd1EnabledButton.TextDatabaseKey = null;
			streetAdd1EnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd1EnabledButton.TextMargin = 0;
			streetAdd1EnabledButton.TextOpacity = 255;
			streetAdd1EnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			streetAdd1EnabledButton.TextUseParentText = false;
			streetAdd1EnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			streetAdd1EnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// streetAdd1Label
			// 
			streetAdd1Label.DatabaseKey = "Prompt.StreetAddr1";
			streetAdd1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			streetAdd1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd1Label.ForeColor = System.Drawing.Color.White;
			streetAdd1Label.IdentifierForControl = null;
			streetAdd1Label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			streetAdd1Label.Location = new System.Drawing.Point(202, 276);
			streetAdd1Label.Name = "streetAdd1Label";
			streetAdd1Label.Size = new System.Drawing.Size(313, 40);
			streetAdd1Label.StaticContentControl = true;
			streetAdd1Label.TabIndex = 14;
			streetAdd1Label.Text = "Street Address 1";
			streetAdd1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			streetAdd1Label.TextAlignLocked = false;
			streetAdd1Label.TextColorKey = null;
			streetAdd1Label.TextDatabaseKey = "Prompt.StreetAddr1";
			streetAdd1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd1Label.TextMargin = 0;
			streetAdd1Label.TextOpacity = 255;
			streetAdd1Label.TextTrimming = System.Drawing.StringTrimming.Word;
			streetAdd1Label.TextUseParentText = true;
			streetAdd1Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// streetAdd1RequiredButton
			// 
			streetAdd1RequiredButton.Checked = false;
			streetAdd1RequiredButton.DatabaseKey = "Common.CheckBox";
			streetAdd1RequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd1RequiredButton.Hilighted = false;
			streetAdd1RequiredButton.IdentifierForControl = null;
			streetAdd1RequiredButton.Location = new System.Drawing.Point(620, 270);
			streetAdd1RequiredButton.Name = "streetAdd1RequiredButton";
			streetAdd1RequiredButton.SecureLogging = false;
			streetAdd1RequiredButton.Size = new System.Drawing.Size(55, 55);
			streetAdd1RequiredButton.StaticContentControl = true;
			streetAdd1RequiredButton.TabIndex = 15;
			streetAdd1RequiredButton.Text = "streetAdd1RequiredButton";
			streetAdd1RequiredButton.TextAlignLocked = false;
			streetAdd1RequiredButton.TextColorKey = null;
			streetAdd1RequiredButton.TextDatabaseKey = null;
			streetAdd1RequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd1RequiredButton.TextMargin = 0;
			streetAdd1RequiredButton.TextOpacity = 255;
			streetAdd1RequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			streetAdd1RequiredButton.TextUseParentText = false;
			streetAdd1RequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			streetAdd1RequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// streetAdd2EnabledButton
			// 
			streetAdd2EnabledButton.Checked = false;
			streetAdd2EnabledButton.DatabaseKey = "Common.CheckBox";
			streetAdd2EnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd2EnabledButton.Hilighted = false;
			streetAdd2EnabledButton.IdentifierForControl = null;
			streetAdd2EnabledButton.Location = new System.Drawing.Point(44, 325);
			streetAdd2EnabledButton.Name = "streetAdd2EnabledButton";
			streetAdd2EnabledButton.SecureLogging = false;
			streetAdd2EnabledButton.Size = new System.Drawing.Size(55, 55);
			streetAdd2EnabledButton.StaticContentControl = true;
			streetAdd2EnabledButton.TabIndex = 16;
			streetAdd2EnabledButton.Text = "streetAdd2EnabledButton";
			streetAdd2EnabledButton.TextAlignLocked = false;
			streetAdd2EnabledButton.TextColorKey = null;
			streetAdd2EnabledButton.TextDatabaseKey = null;
			streetAdd2EnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd2EnabledButton.TextMargin = 0;
			streetAdd2EnabledButton.TextOpacity = 255;
			streetAdd2EnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			streetAdd2EnabledButton.TextUseParentText = false;
			streetAdd2EnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			streetAdd2EnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// streetAdd2Label
			// 
			streetAdd2Label.DatabaseKey = "Prompt.StreetAddr2";
			streetAdd2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			streetAdd2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd2Label.ForeColor = System.Drawing.Color.White;
			streetAdd2Label.IdentifierForControl = null;
			streetAdd2Label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			streetAdd2Label.Location = new System.Drawing.Point(202, 331);
			streetAdd2Label.Name = "streetAdd2Label";
			streetAdd2Label.Size = new System.Drawing.Size(313, 40);
			streetAdd2Label.StaticContentControl = true;
			streetAdd2Label.TabIndex = 17;
			streetAdd2Label.Text = "Street Address 2";
			streetAdd2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			streetAdd2Label.TextAlignLocked = false;
			streetAdd2Label.TextColorKey = null;
			streetAdd2Label.TextDatabaseKey = "Prompt.StreetAddr2";
			streetAdd2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd2Label.TextMargin = 0;
			streetAdd2Label.TextOpacity = 255;
			streetAdd2Label.TextTrimming = System.Drawing.StringTrimming.Word;
			streetAdd2Label.TextUseParentText = true;
			streetAdd2Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// streetAdd2RequiredButton
			// 
			streetAdd2RequiredButton.Checked = false;
			streetAdd2RequiredButton.DatabaseKey = "Common.CheckBox";
			streetAdd2RequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd2RequiredButton.Hilighted = false;
			streetAdd2RequiredButton.IdentifierForControl = null;
			streetAdd2RequiredButton.Location = new System.Drawing.Point(620, 325);
			streetAdd2RequiredButton.Name = "streetAdd2RequiredButton";
			streetAdd2RequiredButton.SecureLogging = false;
			streetAdd2RequiredButton.Size = new System.Drawing.Size(55, 55);
			streetAdd2RequiredButton.StaticContentControl = true;
			streetAdd2RequiredButton.TabIndex = 18;
			streetAdd2RequiredButton.Text = "streetAdd2RequiredButton";
			streetAdd2RequiredButton.TextAlignLocked = false;
			streetAdd2RequiredButton.TextColorKey = null;
			streetAdd2RequiredButton.TextDatabaseKey = null;
			streetAdd2RequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			streetAdd2RequiredButton.TextMargin = 0;
			streetAdd2RequiredButton.TextOpacity = 255;
			streetAdd2RequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			streetAdd2RequiredButton.TextUseParentText = false;
			streetAdd2RequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			streetAdd2RequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// cityEnabledButton
			// 
			cityEnabledButton.Checked = false;
			cityEnabledButton.DatabaseKey = "Common.CheckBox";
			cityEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			cityEnabledButton.Hilighted = false;
			cityEnabledButton.IdentifierForControl = null;
			cityEnabledButton.Location = new System.Drawing.Point(44, 380);
			cityEnabledButton.Name = "cityEnabledButton";
			cityEnabledButton.SecureLogging = false;
			cityEnabledButton.Size = new System.Drawing.Size(55, 55);
			cityEnabledButton.StaticContentControl = true;
			cityEnabledButton.TabIndex = 19;
			cityEnabledButton.Text = "cityEnabledButton";
			cityEnabledButton.TextAlignLocked = false;
			cityEnabledButton.TextColorKey = null;
			cityEnabledButton.TextDatabaseKey = null;
			cityEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			cityEnabledButton.TextMargin = 0;
			cityEnabledButton.TextOpacity = 255;
			cityEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			cityEnabledButton.TextUseParentText = false;
			cityEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			cityEnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// cityLabel
			// 
			cityLabel.DatabaseKey = "Prompt.City";
			cityLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			cityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			cityLabel.ForeColor = System.Drawing.Color.White;
			cityLabel.IdentifierForControl = null;
			cityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			cityLabel.Location = new System.Drawing.Point(202, 386);
			cityLabel.Name = "cityLabel";
			cityLabel.Size = new System.Drawing.Size(313, 40);
			cityLabel.StaticContentControl = true;
			cityLabel.TabIndex = 20;
			cityLabel.Text = "City";
			cityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			cityLabel.TextAlignLocked = false;
			cityLabel.TextColorKey = null;
			cityLabel.TextDatabaseKey = "Prompt.City";
			cityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			cityLabel.TextMargin = 0;
			cityLabel.TextOpacity = 255;
			cityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			cityLabel.TextUseParentText = true;
			cityLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// cityRequiredButton
			// 
			cityRequiredButton.Checked = false;
			cityRequiredButton.DatabaseKey = "Common.CheckBox";
			cityRequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			cityRequiredButton.Hilighted = false;
			cityRequiredButton.IdentifierForControl = null;
			cityRequiredButton.Location = new System.Drawing.Point(620, 380);
			cityRequiredButton.Name = "cityRequiredButton";
			cityRequiredButton.SecureLogging = false;
			cityRequiredButton.Size = new System.Drawing.Size(55, 55);
			cityRequiredButton.StaticContentControl = true;
			cityRequiredButton.TabIndex = 21;
			cityRequiredButton.Text = "cityRequiredButton";
			cityRequiredButton.TextAlignLocked = false;
			cityRequiredButton.TextColorKey = null;
			cityRequiredButton.TextDatabaseKey = null;
			cityRequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			cityRequiredButton.TextMargin = 0;
			cityRequiredButton.TextOpacity = 255;
			cityRequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			cityRequiredButton.TextUseParentText = false;
			cityRequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			cityRequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// stateEnabledButton
			// 
			stateEnabledButton.Checked = false;
			stateEnabledButton.DatabaseKey = "Common.CheckBox";
			stateEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			stateEnabledButton.Hilighted = false;
			stateEnabledButton.IdentifierForControl = null;
			stateEnabledButton.Location = new System.Drawing.Point(44, 435);
			stateEnabledButton.Name = "stateEnabledButton";
			stateEnabledButton.SecureLogging = false;
			stateEnabledButton.Size = new System.Drawing.Size(55, 55);
			stateEnabledButton.StaticContentControl = true;
			stateEnabledButton.TabIndex = 22;
			stateEnabledButton.Text = "stateEnabledButton";
			stateEnabledButton.TextAlignLocked = false;
			stateEnabledButton.TextColorKey = null;
			stateEnabledButton.TextDatabaseKey = null;
			stateEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			stateEnabledButton.TextMargin = 0;
			stateEnabledButton.TextOpacity = 255;
			stateEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			stateEnabledButton.TextUseParentText = false;
			stateEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			stateEnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// stateLabel
			// 
			stateLabel.DatabaseKey = "Prompt.StateOrProvince";
			stateLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			stateLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			stateLabel.ForeColor = System.Drawing.Color.White;
			stateLabel.IdentifierForControl = null;
			stateLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			stateLabel.Location = new System.Drawing.Point(202, 441);
			stateLabel.Name = "stateLabel";
			stateLabel.Size = new System.Drawing.Size(313, 40);
			stateLabel.StaticContentControl = true;
			stateLabel.TabIndex = 23;
			stateLabel.Text = "State";
			stateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			stateLabel.TextAlignLocked = false;
			stateLabel.TextColorKey = null;
			stateLabel.TextDatabaseKey = "Prompt.StateOrProvince";
			stateLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			stateLabel.TextMargin = 0;
			stateLabel.TextOpacity = 255;
			stateLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			stateLabel.TextUseParentText = true;
			stateLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// stateRequiredButton
			// 
			stateRequiredButton.Checked = false;
			stateRequiredButton.DatabaseKey = "Common.CheckBox";
			stateRequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			stateRequiredButton.Hilighted = false;
			stateRequiredButton.IdentifierForControl = null;
			stateRequiredButton.Location = new System.Drawing.Point(620, 435);
			stateRequiredButton.Name = "stateRequiredButton";
			stateRequiredButton.SecureLogging = false;
			stateRequiredButton.Size = new System.Drawing.Size(55, 55);
			stateRequiredButton.StaticContentControl = true;
			stateRequiredButton.TabIndex = 24;
			stateRequiredButton.Text = "stateRequiredButton";
			stateRequiredButton.TextAlignLocked = false;
			stateRequiredButton.TextColorKey = null;
			stateRequiredButton.TextDatabaseKey = null;
			stateRequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			stateRequiredButton.TextMargin = 0;
			stateRequiredButton.TextOpacity = 255;
			stateRequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			stateRequiredButton.TextUseParentText = false;
			stateRequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			stateRequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// zipEnabledButton
			// 
			zipEnabledButton.Checked = false;
			zipEnabledButton.DatabaseKey = "Common.CheckBox";
			zipEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			zipEnabledButton.Hilighted = false;
			zipEnabledButton.IdentifierForControl = null;
			zipEnabledButton.Location = new System.Drawing.Point(44, 490);
			zipEnabledButton.Name = "zipEnabledButton";
			zipEnabledButton.SecureLogging = false;
			zipEnabledButton.Size = new System.Drawing.Size(55, 55);
			zipEnabledButton.StaticContentControl = true;
			zipEnabledButton.TabIndex = 25;
			zipEnabledButton.Text = "zipEnabledButton";
			zipEnabledButton.TextAlignLocked = false;
			zipEnabledButton.TextColorKey = null;
			zipEnabledButton.TextDatabaseKey = null;
			zipEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			zipEnabledButton.TextMargin = 0;
			zipEnabledButton.TextOpacity = 255;
			zipEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			zipEnabledButton.TextUseParentText = false;
			zipEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			zipEnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// zipLabel
			// 
			zipLabel.DatabaseKey = "Prompt.PostalCode";
			zipLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			zipLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			zipLabel.ForeColor = System.Drawing.Color.White;
			zipLabel.IdentifierForControl = null;
			zipLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			zipLabel.Location = new System.Drawing.Point(202, 496);
			zipLabel.Name = "zipLabel";
			zipLabel.Size = new System.Drawing.Size(313, 40);
			zipLabel.StaticContentControl = true;
			zipLabel.TabIndex = 26;
			zipLabel.Text = "Postal Code";
			zipLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			zipLabel.TextAlignLocked = false;
			zipLabel.TextColorKey = null;
			zipLabel.TextDatabaseKey = "Prompt.PostalCode";
			zipLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			zipLabel.TextMargin = 0;
			zipLabel.TextOpacity = 255;
			zipLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			zipLabel.TextUseParentText = true;
			zipLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// zipRequiredButton
			// 
			zipRequiredButton.Checked = false;
			zipRequiredButton.DatabaseKey = "Common.CheckBox";
			zipRequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			zipRequiredButton.Hilighted = false;
			zipRequiredButton.IdentifierForControl = null;
			zipRequiredButton.Location = new System.Drawing.Point(620, 490);
			zipRequiredButton.Name = "zipRequiredButton";
			zipRequiredButton.SecureLogging = false;
			zipRequiredButton.Size = new System.Drawing.Size(55, 55);
			zipRequiredButton.StaticContentControl = true;
			zipRequiredButton.TabIndex = 27;
			zipRequiredButton.Text = "zipRequiredButton";
			zipRequiredButton.TextAlignLocked = false;
			zipRequiredButton.TextColorKey = null;
			zipRequiredButton.TextDatabaseKey = null;
			zipRequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			zipRequiredButton.TextMargin = 0;
			zipRequiredButton.TextOpacity = 255;
			zipRequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			zipRequiredButton.TextUseParentText = false;
			zipRequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			zipRequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// emailEnabledButton
			// 
			emailEnabledButton.Checked = false;
			emailEnabledButton.DatabaseKey = "Common.CheckBox";
			emailEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			emailEnabledButton.Hilighted = false;
			emailEnabledButton.IdentifierForControl = null;
			emailEnabledButton.Location = new System.Drawing.Point(44, 545);
			emailEnabledButton.Name = "emailEnabledButton";
			emailEnabledButton.SecureLogging = false;
			emailEnabledButton.Size = new System.Drawing.Size(55, 55);
			emailEnabledButton.StaticContentControl = true;
			emailEnabledButton.TabIndex = 28;
			emailEnabledButton.Text = "emailEnabledButton";
			emailEnabledButton.TextAlignLocked = false;
			emailEnabledButton.TextColorKey = null;
			emailEnabledButton.TextDatabaseKey = null;
			emailEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			emailEnabledButton.TextMargin = 0;
			emailEnabledButton.TextOpacity = 255;
			emailEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			emailEnabledButton.TextUseParentText = false;
			emailEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			emailEnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// emailLabel
			// 
			emailLabel.DatabaseKey = "Prompt.Email";
			emailLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			emailLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			emailLabel.ForeColor = System.Drawing.Color.White;
			emailLabel.IdentifierForControl = null;
			emailLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			emailLabel.Location = new System.Drawing.Point(202, 551);
			emailLabel.Name = "emailLabel";
			emailLabel.Size = new System.Drawing.Size(313, 40);
			emailLabel.StaticContentControl = true;
			emailLabel.TabIndex = 29;
			emailLabel.Text = "Email Address";
			emailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			emailLabel.TextAlignLocked = false;
			emailLabel.TextColorKey = null;
			emailLabel.TextDatabaseKey = "Prompt.Email";
			emailLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			emailLabel.TextMargin = 0;
			emailLabel.TextOpacity = 255;
			emailLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			emailLabel.TextUseParentText = true;
			emailLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// emailRequiredButton
			// 
			emailRequiredButton.Checked = false;
			emailRequiredButton.DatabaseKey = "Common.CheckBox";
			emailRequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			emailRequiredButton.Hilighted = false;
			emailRequiredButton.IdentifierForControl = null;
			emailRequiredButton.Location = new System.Drawing.Point(620, 545);
			emailRequiredButton.Name = "emailRequiredButton";
			emailRequiredButton.SecureLogging = false;
			emailRequiredButton.Size = new System.Drawing.Size(55, 55);
			emailRequiredButton.StaticContentControl = true;
			emailRequiredButton.TabIndex = 30;
			emailRequiredButton.Text = "emailRequiredButton";
			emailRequiredButton.TextAlignLocked = false;
			emailRequiredButton.TextColorKey = null;
			emailRequiredButton.TextDatabaseKey = null;
			emailRequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			emailRequiredButton.TextMargin = 0;
			emailRequiredButton.TextOpacity = 255;
			emailRequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			emailRequiredButton.TextUseParentText = false;
			emailRequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			emailRequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// privNoteEnabledButton
			// 
			privNoteEnabledButton.Checked = false;
			privNoteEnabledButton.DatabaseKey = "Common.CheckBox";
			privNoteEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			privNoteEnabledButton.Hilighted = false;
			privNoteEnabledButton.IdentifierForControl = null;
			privNoteEnabledButton.Location = new System.Drawing.Point(44, 710);
			privNoteEnabledButton.Name = "privNoteEnabledButton";
			privNoteEnabledButton.SecureLogging = false;
			privNoteEnabledButton.Size = new System.Drawing.Size(55, 55);
			privNoteEnabledButton.StaticContentControl = true;
			privNoteEnabledButton.TabIndex = 32;
			privNoteEnabledButton.Text = "privNoteEnabledButton";
			privNoteEnabledButton.TextAlignLocked = false;
			privNoteEnabledButton.TextColorKey = null;
			privNoteEnabledButton.TextDatabaseKey = null;
			privNoteEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			privNoteEnabledButton.TextMargin = 0;
			privNoteEnabledButton.TextOpacity = 255;
			privNoteEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			privNoteEnabledButton.TextUseParentText = false;
			privNoteEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			privNoteEnabledButton.Click += new System.EventHandler(privNoteEnabledButton_Click);
			// 
			// privNoteLabel
			// 
			privNoteLabel.DatabaseKey = "FormSetupCustomerInfo.EnablePrivacy";
			privNoteLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			privNoteLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			privNoteLabel.ForeColor = System.Drawing.Color.White;
			privNoteLabel.IdentifierForControl = null;
			privNoteLabel.Location = new System.Drawing.Point(202, 716);
			privNoteLabel.Name = "privNoteLabel";
			privNoteLabel.Size = new System.Drawing.Size(284, 43);
			privNoteLabel.StaticContentControl = true;
			privNoteLabel.TabIndex = 33;
			privNoteLabel.Text = "privNoteLabel";
			privNoteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			privNoteLabel.TextAlignLocked = false;
			privNoteLabel.TextColorKey = null;
			privNoteLabel.TextDatabaseKey = "FormSetupCustomerInfo.EnablePrivacy";
			privNoteLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			privNoteLabel.TextMargin = 0;
			privNoteLabel.TextOpacity = 255;
			privNoteLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			privNoteLabel.TextUseParentText = true;
			privNoteLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// phoneEnabledButton
			// 
			phoneEnabledButton.Checked = false;
			phoneEnabledButton.DatabaseKey = "Common.CheckBox";
			phoneEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			phoneEnabledButton.Hilighted = false;
			phoneEnabledButton.IdentifierForControl = null;
			phoneEnabledButton.Location = new System.Drawing.Point(44, 600);
			phoneEnabledButton.Name = "phoneEnabledButton";
			phoneEnabledButton.SecureLogging = false;
			phoneEnabledButton.Size = new System.Drawing.Size(55, 55);
			phoneEnabledButton.StaticContentControl = true;
			phoneEnabledButton.TabIndex = 34;
			phoneEnabledButton.Text = "phoneEnabledButton";
			phoneEnabledButton.TextAlignLocked = false;
			phoneEnabledButton.TextColorKey = null;
			phoneEnabledButton.TextDatabaseKey = null;
			phoneEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			phoneEnabledButton.TextMargin = 0;
			phoneEnabledButton.TextOpacity = 255;
			phoneEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			phoneEnabledButton.TextUseParentText = false;
			phoneEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			phoneEnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// phoneLabel
			// 
			phoneLabel.DatabaseKey = "Prompt.PhoneNumber";
			phoneLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			phoneLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			phoneLabel.ForeColor = System.Drawing.Color.White;
			phoneLabel.IdentifierForControl = null;
			phoneLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			phoneLabel.Location = new System.Drawing.Point(202, 606);
			phoneLabel.Name = "phoneLabel";
			phoneLabel.Size = new System.Drawing.Size(313, 40);
			phoneLabel.StaticContentControl = true;
			phoneLabel.TabIndex = 35;
			phoneLabel.Text = "Phone Number";
			phoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			phoneLabel.TextAlignLocked = false;
			phoneLabel.TextColorKey = null;
			phoneLabel.TextDatabaseKey = "Prompt.PhoneNumber";
			phoneLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			phoneLabel.TextMargin = 0;
			phoneLabel.TextOpacity = 255;
			phoneLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			phoneLabel.TextUseParentText = true;
			phoneLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// phoneRequiredButton
			// 
			phoneRequiredButton.Checked = false;
			phoneRequiredButton.DatabaseKey = "Common.CheckBox";
			phoneRequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			phoneRequiredButton.Hilighted = false;
			phoneRequiredButton.IdentifierForControl = null;
			phoneRequiredButton.Location = new System.Drawing.Point(620, 600);
			phoneRequiredButton.Name = "phoneRequiredButton";
			phoneRequiredButton.SecureLogging = false;
			phoneRequiredButton.Size = new System.Drawing.Size(55, 55);
			phoneRequiredButton.StaticContentControl = true;
			phoneRequiredButton.TabIndex = 36;
			phoneRequiredButton.Text = "phoneRequiredButton";
			phoneRequiredButton.TextAlignLocked = false;
			phoneRequiredButton.TextColorKey = null;
			phoneRequiredButton.TextDatabaseKey = null;
			phoneRequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			phoneRequiredButton.TextMargin = 0;
			phoneRequiredButton.TextOpacity = 255;
			phoneRequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			phoneRequiredButton.TextUseParentText = false;
			phoneRequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			phoneRequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// notifyLabel
			// 
			notifyLabel.DatabaseKey = "Common.Notify";
			notifyLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			notifyLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BlackText;
			notifyLabel.ForeColor = System.Drawing.Color.White;
			notifyLabel.IdentifierForControl = null;
			notifyLabel.Location = new System.Drawing.Point(770, 262);
			notifyLabel.Name = "notifyLabel";
			notifyLabel.Size = new System.Drawing.Size(215, 67);
			notifyLabel.StaticContentControl = true;
			notifyLabel.TabIndex = 38;
			notifyLabel.Text = "Required";
			notifyLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			notifyLabel.TextAlignLocked = false;
			notifyLabel.TextColorKey = null;
			notifyLabel.TextDatabaseKey = "Common.Notify";
			notifyLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BlackText;
			notifyLabel.TextMargin = 0;
			notifyLabel.TextOpacity = 255;
			notifyLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			notifyLabel.TextUseParentText = true;
			notifyLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mobilePhoneNotifyButton
			// 
			mobilePhoneNotifyButton.Checked = false;
			mobilePhoneNotifyButton.DatabaseKey = "Common.CheckBox";
			mobilePhoneNotifyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			mobilePhoneNotifyButton.Hilighted = false;
			mobilePhoneNotifyButton.IdentifierForControl = null;
			mobilePhoneNotifyButton.Location = new System.Drawing.Point(808, 655);
			mobilePhoneNotifyButton.Name = "mobilePhoneNotifyButton";
			mobilePhoneNotifyButton.SecureLogging = false;
			mobilePhoneNotifyButton.Size = new System.Drawing.Size(55, 55);
			mobilePhoneNotifyButton.StaticContentControl = true;
			mobilePhoneNotifyButton.TabIndex = 42;
			mobilePhoneNotifyButton.Text = "imageToggleButton1";
			mobilePhoneNotifyButton.TextAlignLocked = false;
			mobilePhoneNotifyButton.TextColorKey = null;
			mobilePhoneNotifyButton.TextDatabaseKey = null;
			mobilePhoneNotifyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			mobilePhoneNotifyButton.TextMargin = 0;
			mobilePhoneNotifyButton.TextOpacity = 255;
			mobilePhoneNotifyButton.TextTrimming = System.Drawing.StringTrimming.Word;
			mobilePhoneNotifyButton.TextUseParentText = false;
			mobilePhoneNotifyButton.Trimming = System.Drawing.StringTrimming.Word;
			mobilePhoneNotifyButton.Click += new System.EventHandler(NotifyButtonClicked);
			// 
			// mobilePhoneRequiredButton
			// 
			mobilePhoneRequiredButton.Checked = false;
			mobilePhoneRequiredButton.DatabaseKey = "Common.CheckBox";
			mobilePhoneRequiredButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			mobilePhoneRequiredButton.Hilighted = false;
			mobilePhoneRequiredButton.IdentifierForControl = null;
			mobilePhoneRequiredButton.Location = new System.Drawing.Point(620, 655);
			mobilePhoneRequiredButton.Name = "mobilePhoneRequiredButton";
			mobilePhoneRequiredButton.SecureLogging = false;
			mobilePhoneRequiredButton.Size = new System.Drawing.Size(55, 55);
			mobilePhoneRequiredButton.StaticContentControl = true;
			mobilePhoneRequiredButton.TabIndex = 41;
			mobilePhoneRequiredButton.Text = "imageToggleButton2";
			mobilePhoneRequiredButton.TextAlignLocked = false;
			mobilePhoneRequiredButton.TextColorKey = null;
			mobilePhoneRequiredButton.TextDatabaseKey = null;
			mobilePhoneRequiredButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			mobilePhoneRequiredButton.TextMargin = 0;
			mobilePhoneRequiredButton.TextOpacity = 255;
			mobilePhoneRequiredButton.TextTrimming = System.Drawing.StringTrimming.Word;
			mobilePhoneRequiredButton.TextUseParentText = false;
			mobilePhoneRequiredButton.Trimming = System.Drawing.StringTrimming.Word;
			mobilePhoneRequiredButton.Click += new System.EventHandler(RequiredButtonClicked);
			// 
			// mobilePhoneLabel
			// 
			mobilePhoneLabel.DatabaseKey = "Prompt.MobilePhoneNumber";
			mobilePhoneLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			mobilePhoneLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			mobilePhoneLabel.ForeColor = System.Drawing.Color.White;
			mobilePhoneLabel.IdentifierForControl = null;
			mobilePhoneLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			mobilePhoneLabel.Location = new System.Drawing.Point(202, 661);
			mobilePhoneLabel.Name = "mobilePhoneLabel";
			mobilePhoneLabel.Size = new System.Drawing.Size(313, 40);
			mobilePhoneLabel.StaticContentControl = true;
			mobilePhoneLabel.TabIndex = 40;
			mobilePhoneLabel.Text = "Phone Number";
			mobilePhoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			mobilePhoneLabel.TextAlignLocked = false;
			mobilePhoneLabel.TextColorKey = null;
			mobilePhoneLabel.TextDatabaseKey = "Prompt.MobilePhoneNumber";
			mobilePhoneLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			mobilePhoneLabel.TextMargin = 0;
			mobilePhoneLabel.TextOpacity = 255;
			mobilePhoneLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			mobilePhoneLabel.TextUseParentText = true;
			mobilePhoneLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mobilePhoneEnabledButton
			// 
			mobilePhoneEnabledButton.Checked = false;
			mobilePhoneEnabledButton.DatabaseKey = "Common.CheckBox";
			mobilePhoneEnabledButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			mobilePhoneEnabledButton.Hilighted = false;
			mobilePhoneEnabledButton.IdentifierForControl = null;
			mobilePhoneEnabledButton.Location = new System.Drawing.Point(44, 655);
			mobilePhoneEnabledButton.Name = "mobilePhoneEnabledButton";
			mobilePhoneEnabledButton.SecureLogging = false;
			mobilePhoneEnabledButton.Size = new System.Drawing.Size(55, 55);
			mobilePhoneEnabledButton.StaticContentControl = true;
			mobilePhoneEnabledButton.TabIndex = 39;
			mobilePhoneEnabledButton.Text = "imageToggleButton3";
			mobilePhoneEnabledButton.TextAlignLocked = false;
			mobilePhoneEnabledButton.TextColorKey = null;
			mobilePhoneEnabledButton.TextDatabaseKey = null;
			mobilePhoneEnabledButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			mobilePhoneEnabledButton.TextMargin = 0;
			mobilePhoneEnabledButton.TextOpacity = 255;
			mobilePhoneEnabledButton.TextTrimming = System.Drawing.StringTrimming.Word;
			mobilePhoneEnabledButton.TextUseParentText = false;
			mobilePhoneEnabledButton.Trimming = System.Drawing.StringTrimming.Word;
			mobilePhoneEnabledButton.Click += new System.EventHandler(EnabledButtonClicked);
			// 
			// emailNotifyButton
			// 
			emailNotifyButton.Checked = false;
			emailNotifyButton.DatabaseKey = "Common.CheckBox";
			emailNotifyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			emailNotifyButton.Hilighted = false;
			emailNotifyButton.IdentifierForControl = null;
			emailNotifyButton.Location = new System.Drawing.Point(808, 545);
			emailNotifyButton.Name = "emailNotifyButton";
			emailNotifyButton.SecureLogging = false;
			emailNotifyButton.Size = new System.Drawing.Size(55, 55);
			emailNotifyButton.StaticContentControl = true;
			emailNotifyButton.TabIndex = 43;
			emailNotifyButton.Text = "imageToggleButton1";
			emailNotifyButton.TextAlignLocked = false;
			emailNotifyButton.TextColorKey = null;
			emailNotifyButton.TextDatabaseKey = null;
			emailNotifyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainButton;
			emailNotifyButton.TextMargin = 0;
			emailNotifyButton.TextOpacity = 255;
			emailNotifyButton.TextTrimming = System.Drawing.StringTrimming.Word;
			emailNotifyButton.TextUseParentText = false;
			emailNotifyButton.Trimming = System.Drawing.StringTrimming.Word;
			emailNotifyButton.Click += new System.EventHandler(NotifyButtonClicked);
			// 
			// FormSetupThermalCustomerInfoXL
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(1920, 1080);
			Controls.Add(emailNotifyButton);
			Controls.Add(mobilePhoneNotifyButton);
			Controls.Add(mobilePhoneRequiredButton);
			Controls.Add(mobilePhoneLabel);
			Controls.Add(mobilePhoneEnabledButton);
			Controls.Add(notifyLabel);
			Controls.Add(phoneRequiredButton);
			Controls.Add(phoneLabel);
			Controls.Add(phoneEnabledButton);
			Controls.Add(privNoteLabel);
			Controls.Add(privNoteEnabledButton);
			Controls.Add(emailRequiredButton);
			Controls.Add(emailLabel);
			Controls.Add(emailEnabledButton);
			Controls.Add(zipRequiredButton);
			Controls.Add(zipLabel);
			Controls.Add(zipEnabledButton);
			Controls.Add(stateRequiredButton);
			Controls.Add(stateLabel);
			Controls.Add(stateEnabledButton);
			Controls.Add(cityRequiredButton);
			Controls.Add(cityLabel);
			Controls.Add(cityEnabledButton);
			Controls.Add(streetAdd2RequiredButton);
			Controls.Add(streetAdd2Label);
			Controls.Add(streetAdd2EnabledButton);
			Controls.Add(streetAdd1RequiredButton);
			Controls.Add(streetAdd1Label);
			Controls.Add(streetAdd1EnabledButton);
			Controls.Add(lastNameRequiredButton);
			Controls.Add(lastNameLabel);
			Controls.Add(lastNameEnabledButton);
			Controls.Add(firstNameRequiredButton);
			Controls.Add(firstNameLabel);
			Controls.Add(firstNameEnabledButton);
			Controls.Add(requiredLabel);
			Controls.Add(infoLabel);
			Controls.Add(enabledLabel);
			MessageTextKey = "FormSetupCustomerInfo.Message";
			Name = "FormSetupThermalCustomerInfoXL";
			Text = "FormSetupLabsCustomerInfo";
			Controls.SetChildIndex(enabledLabel, 0);
			Controls.SetChildIndex(infoLabel, 0);
			Controls.SetChildIndex(requiredLabel, 0);
			Controls.SetChildIndex(firstNameEnabledButton, 0);
			Controls.SetChildIndex(firstNameLabel, 0);
			Controls.SetChildIndex(firstNameRequiredButton, 0);
			Controls.SetChildIndex(lastNameEnabledButton, 0);
			Controls.SetChildIndex(lastNameLabel, 0);
			Controls.SetChildIndex(lastNameRequiredButton, 0);
			Controls.SetChildIndex(streetAdd1EnabledButton, 0);
			Controls.SetChildIndex(streetAdd1Label, 0);
			Controls.SetChildIndex(streetAdd1RequiredButton, 0);
			Controls.SetChildIndex(streetAdd2EnabledButton, 0);
			Controls.SetChildIndex(streetAdd2Label, 0);
			Controls.SetChildIndex(streetAdd2RequiredButton, 0);
			Controls.SetChildIndex(cityEnabledButton, 0);
			Controls.SetChildIndex(cityLabel, 0);
			Controls.SetChildIndex(cityRequiredButton, 0);
			Controls.SetChildIndex(stateEnabledButton, 0);
			Controls.SetChildIndex(stateLabel, 0);
			Controls.SetChildIndex(stateRequiredButton, 0);
			Controls.SetChildIndex(zipEnabledButton, 0);
			Controls.SetChildIndex(zipLabel, 0);
			Controls.SetChildIndex(zipRequiredButton, 0);
			Controls.SetChildIndex(emailEnabledButton, 0);
			Controls.SetChildIndex(emailLabel, 0);
			Controls.SetChildIndex(emailRequiredButton, 0);
			Controls.SetChildIndex(privNoteEnabledButton, 0);
			Controls.SetChildIndex(privNoteLabel, 0);
			Controls.SetChildIndex(phoneEnabledButton, 0);
			Controls.SetChildIndex(phoneLabel, 0);
			Controls.SetChildIndex(phoneRequiredButton, 0);
			Controls.SetChildIndex(notifyLabel, 0);
			Controls.SetChildIndex(mobilePhoneEnabledButton, 0);
			Controls.SetChildIndex(mobilePhoneLabel, 0);
			Controls.SetChildIndex(mobilePhoneRequiredButton, 0);
			Controls.SetChildIndex(mobilePhoneNotifyButton, 0);
			Controls.SetChildIndex(emailNotifyButton, 0);
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Does nothing without an IController3, so the checkboxes keep their designer defaults.
		/// </summary>
		public void KioskViewActivated()
		{
			if( MyController != null)
			{
				// Called before any GetCustomerInfo read so the controller loads the settings for
				// this config group first.
				MyController.EnteringForm(_configGroup);

				// hide the notify column,
				// it will be shown only if we're notificationSelectForm
				notifyLabel.Visible = false;

				// Walks every enum name and indexes _fieldCheckboxes with it, so each enum name
				// needs an entry registered in the constructor or the dictionary lookup throws.
				string[] fieldKeys = Enum.GetNames(typeof(CustomerInfoHelper.CustomerInfoFields));

				bool fieldEnabled = false;
				bool fieldRequired = false;
				bool isReadOnly = false;
				bool supportsNotify = false;
				ImageToggleButton enabledButton;
				ImageToggleButton requiredButton;
				ImageToggleButton notifyButton;

				// Fill up the check boxes from the apps info
				foreach (string field in fieldKeys)
				{
					enabledButton = (ImageToggleButton)_fieldCheckboxes[field][_ENABLED_INDEX];
					requiredButton = (ImageToggleButton)_fieldCheckboxes[field][_REQUIRED_INDEX];
					notifyButton = (ImageToggleButton)_fieldCheckboxes[field][_NOTIFY_INDEX];


					fieldEnabled = MyController.GetCustomerInfo(field, "enabled");
					enabledButton.Checked = fieldEnabled;

					// The required checkbox can only be changed while its field is enabled.
					requiredButton.Enabled = fieldEnabled;

					fieldRequired = MyController.GetCustomerInfo(field, "required");
					requiredButton.Checked = fieldRequired;

					if( notifyButton != null)
					{
						// Notify checkboxes start hidden and appear only when the controller
						// allows notify and the field reports supportsNotify; the shared notify
						// label appears if any field qualifies.
						notifyButton.Visible = false;

						if( MyController.ShouldShowNotify)
						{
							supportsNotify = MyController.GetPrivateCustomerInfo(field, "supportsNotify");
							if( supportsNotify)
							{
								notifyLabel.Visible = true;
								notifyButton.Visible = true;
								// A visible notify checkbox stays disabled while its field is
								// disabled, matching the rule in EnabledButtonClicked.
								notifyButton.Enabled = fieldEnabled;
								notifyButton.Checked = MyController.GetCustomerInfo(field, "notify");
							}
						}
					}


					// Check if its read only
					isReadOnly = MyController.GetPrivateCustomerInfo(field, "readonly");
					// Read-only fields lock all their checkboxes, even after the enabled-based
					// settings above, and show a read-only image for any box that is checked.
					if( isReadOnly)
					{
						enabledButton.Enabled = false;
						requiredButton.Enabled = false;
						if( notifyButton != null)
						{
							notifyButton.Enabled = false;
						}

						// Put read-only check-boxes if the fields are enabled
						if( fieldEnabled)
						{
							enabledButton.DatabaseKey = "Setup.CheckboxSmallReadOnly";
						}
						if( fieldRequired)
						{
							requiredButton.DatabaseKey = "Setup.CheckboxSmallReadOnly";
						}
					}
				}

				// now privacy notice.......
				bool isEnabled = MyController.GetCustomerInfo("PrivacyNoticeButton", "enabled");
				// The PrivacyNoticeButton setting only controls whether the privacy row is shown;
				// its checked state comes from the separate PrivacyNotice setting below.
				if( isEnabled)
				{
					privNoteEnabledButton.Show();
					privNoteLabel.Show();
				}
				else
				{
					privNoteEnabledButton.Hide();
					privNoteLabel.Hide();
				}

				bool isPrivNoteEnabled = MyController.GetCustomerInfo("PrivacyNotice", "enabled");
				privNoteEnabledButton.Checked = isPrivNoteEnabled;
			}
		}

		#region IKioskActionSettings Members

		/// <summary>
		/// Always shows the action button, with the Done graphic and Save text.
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

		/// <summary>
		/// Saves through the controller; with no controller, succ stays false and the failure
		/// dialog appears.
		/// </summary>
		public override void HandleAction()
		{
			bool succ = false;
			if( MyController != null)
			{
				// siply save the information.
				succ = MyController.SaveAllSettings();
			}

			if( ! succ)
			{
				KioskMessageBoxXL box = new KioskMessageBoxXL();
				box.LabelDatabaseKeys = "Common.OK,Common.Cancel";
				box.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.Cancel"; 
				box.MessageDatabaseKey = "Setup.FailedToSave";
				box.BackgroundDatabaseKey = "Dialog.Background.Alert";
				box.ShowDialog();

				// Button 0 (the first button) continues with the base action although the save
				// failed; any other button returns and leaves the user on this form.
				if(box.ButtonPressed == 0)
				{
					base.HandleAction();
					return;
				}

				// Cancel keeps the user on the form
				return;
			}

			// go back to main menu
			base.HandleAction();
		}

		/// <summary>
		/// Asks for verification only when a controller exists and reports unsaved changes.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if( MyController == null)
				return false;

			return MyController.ChangesMade;
		}
		#endregion


		/// <summary>
		/// Writes the privacy checkbox state straight to the controller; unlike KioskViewActivated,
		/// this handler does not check MyController for null.
		/// </summary>
		private void privNoteEnabledButton_Click(object sender, System.EventArgs e)
		{
			MyController.SetCustomerInfo("PrivacyNotice", "enabled", privNoteEnabledButton.Checked);
		}

		/// <summary>
		/// Finds the sender's row by scanning every entry for a matching enabled checkbox and stops
		/// at the first match.
		/// </summary>
		private void EnabledButtonClicked(object sender, System.EventArgs e)
		{
			// Find out if we've gotten a click from one of our senders
			// if so update our controller appropriately
			foreach (string key in _fieldCheckboxes.Keys)
			{
				Control[] ctrls = (Control[]) _fieldCheckboxes[key];

				if (ctrls[_ENABLED_INDEX] == (ImageToggleButton) sender)
				{
					// Turning a field on also marks it required, and turning it off clears
					// required; for example, checking City sends enabled=true and required=true
					// and leaves the City required box checked and clickable.
					bool isEnabled = ((ImageToggleButton) sender).Checked;

					// set the enabled value.
					MyController.SetCustomerInfo(key, "enabled", isEnabled);
					// if the field is getting enabled..... then also required must be check-marked.
					MyController.SetCustomerInfo(key, "required", isEnabled);

					ctrls[_REQUIRED_INDEX].Enabled = isEnabled;
					((ImageToggleButton) ctrls[_REQUIRED_INDEX]).Checked = isEnabled;

					ImageToggleButton notify = (ImageToggleButton) ctrls[_NOTIFY_INDEX];
					if( notify != null)
					{
						notify.Enabled = isEnabled;

						// Disabling a field also clears its notify setting, but enabling it does
						// not switch notify back on.
						if( ! isEnabled)
						{
							notify.Checked = false;
							MyController.SetCustomerInfo(key, "notify", false);
						}
					}

					// exit the loop
					break;
				}
			}
		}

		private void RequiredButtonClicked(object sender, System.EventArgs e)
		{
			// Find out if we've gotten a click from one of our senders
			// if so update our controller appropriately
			foreach (string key in _fieldCheckboxes.Keys)
			{
				Control[] ctrls = (Control[]) _fieldCheckboxes[key];
				// Only the required column is compared, so a sender from another column never
				// updates required.
				if (ctrls[_REQUIRED_INDEX] == (ImageToggleButton) sender)
				{
					bool isRequired = ((ImageToggleButton) sender).Checked;
					MyController.SetCustomerInfo(key, "required", isRequired);
					break;
				}
			}
		}

		private void NotifyButtonClicked(object sender, System.EventArgs e)
		{
			// Find out if we've gotten a click from one of our senders
			// if so update our controller appropriately
			foreach (string key in _fieldCheckboxes.Keys)
			{
				Control[] ctrls = (Control[]) _fieldCheckboxes[key];
				// Rows with a null notify entry never match a checkbox, so only the Email and
				// MobilePhone rows can be updated here.
				if (ctrls[_NOTIFY_INDEX] == (ImageToggleButton) sender)
				{
					// Holds the notify checkbox state, despite the variable name.
					bool isRequired = ((ImageToggleButton) sender).Checked;
					MyController.SetCustomerInfo(key, "notify", isRequired);
					break;
				}
			}
		}
	}
}
