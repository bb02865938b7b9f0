/*
 * A kiosk setup screen for thermal print options in six groups: separator print, print ejector,
 * white border, service type, print finish and clear caption. When the view is activated, it asks
 * the controller whether each group applies. It then either hides that group's controls or sets
 * its toggles from the controller's current value, and afterwards shows only the divider lines
 * that sit between visible groups. Each click writes its string or bool straight back to the
 * controller, and the three-way groups are kept exclusive by their click handlers. HandleAction
 * saves through the controller, and PromptForVerify reports whether the controller saw any change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Thermal
{
	/// <summary>
	/// Implements IKioskActionSettings to describe the action button, and IKioskViewTransition so
	/// that KioskViewActivated runs when the view is entered.
	/// </summary>
	public class FormSetupThermalOptionsXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
		private TransparentLabel transparentLabel1;
		/// <summary>
		/// Checkbox whose Checked state mirrors the controller's UseSeparatorPrint; it is laid out
		/// with transparentLabel1 as its caption.
		/// </summary>
		private ImageToggleButton SeparatorPrintCheck; 
		private TransparentLabel labelPrintFinish;
		private ImageToggleButton _toggleFinishGlossy;
		private ImageToggleButton _toggleFinishAsk;
		private TransparentLabel labelFinishGlossy;
		private TransparentLabel labelFinishAsk;
		private ImageToggleButton _toggleFinishSatin;
		private TransparentLabel labelFinishSatin;
		private TransparentLabel labelClearCaption;
		private ImageToggleButton _toggleClearCaptionOff;
		private ImageToggleButton _toggleClearCaptionDate;
		private ImageToggleButton _toggleClearCaptionAskCustomer;
		private TransparentLabel labelClearCaptionOff;
		private TransparentLabel labelClearCaptionDate;
		private TransparentLabel labelClearCaptionAskCustomer;
		/// <summary>
		/// transparentLabel5 is the caption drawn beside the clear-caption ask toggle and reuses
		/// the finish-ask text key. labelClearCaptionAskCustomer is laid out at size zero at the
		/// origin, so it shows nothing.
		/// </summary>
		private TransparentLabel transparentLabel5;
		private ImageToggleButton _toggleServiceTypeLater;
		private ImageToggleButton _toggleServiceTypeImmediate;
		private ImageToggleButton _toggleServiceTypeOneHour;
		private TransparentLabel labelServiceType;
		private TransparentLabel labelLaterServiceType;
		private TransparentLabel labelOneHourServiceType;
		private TransparentLabel labelImmediateServiceType;
		private TransparentLabel labelWhiteBorder;
		private TransparentLabel labelBorderYes;
		private TransparentLabel labelBorderNo;
		private TransparentLabel labelBorderAsk;
		private ImageToggleButton _toggleBorderAsk;
		private ImageToggleButton _toggleBorderNo;
		private ImageToggleButton _toggleBorderYes;
		/// <summary>
		/// Panels 1 to 4 are horizontal lines inside the left and right columns, and panel 5 is the
		/// vertical divider between the columns; ShowNeededSeparators sets all their visibility.
		/// </summary>
		private BorderPanel borderPanel1;
		private BorderPanel borderPanel2;
		private BorderPanel borderPanel3;
		private BorderPanel borderPanel4;
		private BorderPanel borderPanel5;
		private TransparentLabel ejectorLabel;
		private ImageToggleButton ejectorToggle;
	
        private System.ComponentModel.Container components;

		/// <summary>
		/// The designer leaves these toggle Texts null, so they are set here, after
		/// InitializeComponent has created the fields.
		/// </summary>
		public FormSetupThermalOptionsXL(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_toggleFinishSatin.Text = "Satin";
			_toggleFinishGlossy.Text = "Glossy";
			_toggleFinishAsk.Text = "AskCustomer";

			_toggleClearCaptionOff.Text = "Off";
			_toggleClearCaptionDate.Text = "Date";
			_toggleClearCaptionAskCustomer.Text = "AskCustomer";

			BorderPanelVisible=false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose releases the designer's component container; the base call
			// runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private Velneto.PM.Views.Thermal.FormSetupThermalOptions.IController MyController
		{
			// Uses an "as" cast, so this is null when the base Controller is not a
			// FormSetupThermalOptions.IController, and every member access below would then throw
			// NullReferenceException.
			get { return Controller as FormSetupThermalOptions.IController; }
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-maintained layout for a 1920x1080 client. The left column near x=215 holds
		/// separator print, white border and finish, and the right column near x=886 holds ejector,
		/// service type and clear caption. Hand edits here may be rewritten by the designer.
		/// </summary>
		private void InitializeComponent()
		{
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SeparatorPrintCheck = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.labelPrintFinish = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._toggleFinishSatin = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleFinishGlossy = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleFinishAsk = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.labelFinishSatin = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelFinishGlossy = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelFinishAsk = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelClearCaptionAskCustomer = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelClearCaptionDate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelClearCaptionOff = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._toggleClearCaptionOff = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleClearCaptionDate = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.labelClearCaption = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._toggleClearCaptionAskCustomer = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.labelLaterServiceType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._toggleServiceTypeLater = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.labelOneHourServiceType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelImmediateServiceType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._toggleServiceTypeImmediate = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleServiceTypeOneHour = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.labelServiceType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelWhiteBorder = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelBorderYes = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelBorderNo = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelBorderAsk = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._toggleBorderYes = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleBorderNo = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleBorderAsk = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel3 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel4 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel5 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.ejectorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ejectorToggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.SuspendLayout();
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormSetupThermalOptions.SepartorPrint";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(283, 184);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(464, 40);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 16;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormSetupThermalOptions.SepartorPrint";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SeparatorPrintCheck
            // 
            this.SeparatorPrintCheck.Checked = false;
            this.SeparatorPrintCheck.DatabaseKey = "Common.Checkbox";
            this.SeparatorPrintCheck.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this.SeparatorPrintCheck.Hilighted = false;
            this.SeparatorPrintCheck.IdentifierForControl = null;
            this.SeparatorPrintCheck.Location = new System.Drawing.Point(215, 170);
            this.SeparatorPrintCheck.Name = "SeparatorPrintCheck";
            this.SeparatorPrintCheck.SecureLogging = false;
            this.SeparatorPrintCheck.Size = new System.Drawing.Size(61, 61);
            this.SeparatorPrintCheck.StaticContentControl = true;
            this.SeparatorPrintCheck.TabIndex = 15;
            this.SeparatorPrintCheck.Text = null;
            this.SeparatorPrintCheck.TextAlignLocked = false;
            this.SeparatorPrintCheck.TextColorKey = null;
            this.SeparatorPrintCheck.TextDatabaseKey = null;
            this.SeparatorPrintCheck.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this.SeparatorPrintCheck.TextMargin = 0;
            this.SeparatorPrintCheck.TextOpacity = ((byte)(255));
            this.SeparatorPrintCheck.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SeparatorPrintCheck.TextUseParentText = false;
            this.SeparatorPrintCheck.Trimming = System.Drawing.StringTrimming.Word;
            this.SeparatorPrintCheck.Click += new System.EventHandler(this.SeparatorPrintCheck_Click);
            // 
            // labelPrintFinish
            // 
            this.labelPrintFinish.DatabaseKey = "labelPrintFinish";
            this.labelPrintFinish.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrintFinish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelPrintFinish.ForeColor = System.Drawing.Color.White;
            this.labelPrintFinish.IdentifierForControl = null;
            this.labelPrintFinish.Location = new System.Drawing.Point(222, 746);
            this.labelPrintFinish.Name = "labelPrintFinish";
            this.labelPrintFinish.Size = new System.Drawing.Size(454, 40);
            this.labelPrintFinish.StaticContentControl = true;
            this.labelPrintFinish.TabIndex = 24;
            this.labelPrintFinish.Text = "labelPrintFinish";
            this.labelPrintFinish.TextAlignLocked = false;
            this.labelPrintFinish.TextColorKey = null;
            this.labelPrintFinish.TextDatabaseKey = "labelPrintFinish";
            this.labelPrintFinish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelPrintFinish.TextMargin = 0;
            this.labelPrintFinish.TextOpacity = ((byte)(255));
            this.labelPrintFinish.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintFinish.TextUseParentText = true;
            this.labelPrintFinish.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _toggleFinishSatin
            // 
            this._toggleFinishSatin.Checked = false;
            this._toggleFinishSatin.DatabaseKey = "Common.Radio";
            this._toggleFinishSatin.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleFinishSatin.Hilighted = false;
            this._toggleFinishSatin.IdentifierForControl = null;
            this._toggleFinishSatin.Location = new System.Drawing.Point(215, 787);
            this._toggleFinishSatin.Name = "_toggleFinishSatin";
            this._toggleFinishSatin.SecureLogging = false;
            this._toggleFinishSatin.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishSatin.StaticContentControl = true;
            this._toggleFinishSatin.TabIndex = 28;
            this._toggleFinishSatin.Text = null;
            this._toggleFinishSatin.TextAlignLocked = false;
            this._toggleFinishSatin.TextColorKey = null;
            this._toggleFinishSatin.TextDatabaseKey = null;
            this._toggleFinishSatin.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleFinishSatin.TextMargin = 0;
            this._toggleFinishSatin.TextOpacity = ((byte)(255));
            this._toggleFinishSatin.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishSatin.TextUseParentText = false;
            this._toggleFinishSatin.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishSatin.Click += new System.EventHandler(this._toggleFinishSatin_Click);
            // 
            // _toggleFinishGlossy
            // 
            this._toggleFinishGlossy.Checked = false;
            this._toggleFinishGlossy.DatabaseKey = "Common.Radio";
            this._toggleFinishGlossy.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleFinishGlossy.Hilighted = false;
            this._toggleFinishGlossy.IdentifierForControl = null;
            this._toggleFinishGlossy.Location = new System.Drawing.Point(215, 867);
            this._toggleFinishGlossy.Name = "_toggleFinishGlossy";
            this._toggleFinishGlossy.SecureLogging = false;
            this._toggleFinishGlossy.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishGlossy.StaticContentControl = true;
            this._toggleFinishGlossy.TabIndex = 29;
            this._toggleFinishGlossy.Text = null;
            this._toggleFinishGlossy.TextAlignLocked = false;
            this._toggleFinishGlossy.TextColorKey = null;
            this._toggleFinishGlossy.TextDatabaseKey = null;
            this._toggleFinishGlossy.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleFinishGlossy.TextMargin = 0;
            this._toggleFinishGlossy.TextOpacity = ((byte)(255));
            this._toggleFinishGlossy.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishGlossy.TextUseParentText = false;
            this._toggleFinishGlossy.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishGlossy.Click += new System.EventHandler(this._toggleFinishGlossy_Click);
            // 
            // _toggleFinishAsk
            // 
            this._toggleFinishAsk.Checked = false;
            this._toggleFinishAsk.DatabaseKey = "Common.Radio";
            this._toggleFinishAsk.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleFinishAsk.Hilighted = false;
            this._toggleFinishAsk.IdentifierForControl = null;
            this._toggleFinishAsk.Location = new System.Drawing.Point(215, 946);
            this._toggleFinishAsk.Name = "_toggleFinishAsk";
            this._toggleFinishAsk.SecureLogging = false;
            this._toggleFinishAsk.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishAsk.StaticContentControl = true;
            this._toggleFinishAsk.TabIndex = 30;
            this._toggleFinishAsk.Text = null;
            this._toggleFinishAsk.TextAlignLocked = false;
            this._toggleFinishAsk.TextColorKey = null;
            this._toggleFinishAsk.TextDatabaseKey = null;
            this._toggleFinishAsk.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleFinishAsk.TextMargin = 0;
            this._toggleFinishAsk.TextOpacity = ((byte)(255));
            this._toggleFinishAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishAsk.TextUseParentText = false;
            this._toggleFinishAsk.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishAsk.Click += new System.EventHandler(this._toggleFinishAsk_Click);
            // 
            // labelFinishSatin
            // 
            this.labelFinishSatin.DatabaseKey = "labelFinishSatin";
            this.labelFinishSatin.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelFinishSatin.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelFinishSatin.ForeColor = System.Drawing.Color.White;
            this.labelFinishSatin.IdentifierForControl = null;
            this.labelFinishSatin.Location = new System.Drawing.Point(283, 797);
            this.labelFinishSatin.Name = "labelFinishSatin";
            this.labelFinishSatin.Size = new System.Drawing.Size(464, 40);
            this.labelFinishSatin.StaticContentControl = true;
            this.labelFinishSatin.TabIndex = 31;
            this.labelFinishSatin.Text = "labelFinishSatin";
            this.labelFinishSatin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishSatin.TextAlignLocked = false;
            this.labelFinishSatin.TextColorKey = null;
            this.labelFinishSatin.TextDatabaseKey = "labelFinishSatin";
            this.labelFinishSatin.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelFinishSatin.TextMargin = 0;
            this.labelFinishSatin.TextOpacity = ((byte)(255));
            this.labelFinishSatin.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelFinishSatin.TextUseParentText = true;
            this.labelFinishSatin.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelFinishGlossy
            // 
            this.labelFinishGlossy.DatabaseKey = "labelFinishGlossy";
            this.labelFinishGlossy.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelFinishGlossy.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelFinishGlossy.ForeColor = System.Drawing.Color.White;
            this.labelFinishGlossy.IdentifierForControl = null;
            this.labelFinishGlossy.Location = new System.Drawing.Point(283, 877);
            this.labelFinishGlossy.Name = "labelFinishGlossy";
            this.labelFinishGlossy.Size = new System.Drawing.Size(464, 40);
            this.labelFinishGlossy.StaticContentControl = true;
            this.labelFinishGlossy.TabIndex = 32;
            this.labelFinishGlossy.Text = "labelFinishGlossy";
            this.labelFinishGlossy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishGlossy.TextAlignLocked = false;
            this.labelFinishGlossy.TextColorKey = null;
            this.labelFinishGlossy.TextDatabaseKey = "labelFinishGlossy";
            this.labelFinishGlossy.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelFinishGlossy.TextMargin = 0;
            this.labelFinishGlossy.TextOpacity = ((byte)(255));
            this.labelFinishGlossy.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelFinishGlossy.TextUseParentText = true;
            this.labelFinishGlossy.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelFinishAsk
            // 
            this.labelFinishAsk.DatabaseKey = "labelFinishAsk";
            this.labelFinishAsk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelFinishAsk.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelFinishAsk.ForeColor = System.Drawing.Color.White;
            this.labelFinishAsk.IdentifierForControl = null;
            this.labelFinishAsk.Location = new System.Drawing.Point(283, 956);
            this.labelFinishAsk.Name = "labelFinishAsk";
            this.labelFinishAsk.Size = new System.Drawing.Size(464, 40);
            this.labelFinishAsk.StaticContentControl = true;
            this.labelFinishAsk.TabIndex = 33;
            this.labelFinishAsk.Text = "labelFinishAsk";
            this.labelFinishAsk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishAsk.TextAlignLocked = false;
            this.labelFinishAsk.TextColorKey = null;
            this.labelFinishAsk.TextDatabaseKey = "labelFinishAsk";
            this.labelFinishAsk.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelFinishAsk.TextMargin = 0;
            this.labelFinishAsk.TextOpacity = ((byte)(255));
            this.labelFinishAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelFinishAsk.TextUseParentText = true;
            this.labelFinishAsk.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelClearCaptionAskCustomer
            // 
            this.labelClearCaptionAskCustomer.DatabaseKey = null;
            this.labelClearCaptionAskCustomer.Font = new System.Drawing.Font("Arial", 10F);
            this.labelClearCaptionAskCustomer.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.labelClearCaptionAskCustomer.ForeColor = System.Drawing.Color.White;
            this.labelClearCaptionAskCustomer.IdentifierForControl = null;
            this.labelClearCaptionAskCustomer.Location = new System.Drawing.Point(0, 0);
            this.labelClearCaptionAskCustomer.Name = "labelClearCaptionAskCustomer";
            this.labelClearCaptionAskCustomer.Size = new System.Drawing.Size(0, 0);
            this.labelClearCaptionAskCustomer.StaticContentControl = true;
            this.labelClearCaptionAskCustomer.TabIndex = 0;
            this.labelClearCaptionAskCustomer.Text = "label";
            this.labelClearCaptionAskCustomer.TextAlignLocked = false;
            this.labelClearCaptionAskCustomer.TextColorKey = null;
            this.labelClearCaptionAskCustomer.TextDatabaseKey = null;
            this.labelClearCaptionAskCustomer.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.labelClearCaptionAskCustomer.TextMargin = 0;
            this.labelClearCaptionAskCustomer.TextOpacity = ((byte)(255));
            this.labelClearCaptionAskCustomer.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelClearCaptionAskCustomer.TextUseParentText = true;
            this.labelClearCaptionAskCustomer.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelClearCaptionDate
            // 
            this.labelClearCaptionDate.DatabaseKey = "labelClearCaptionDate";
            this.labelClearCaptionDate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelClearCaptionDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelClearCaptionDate.ForeColor = System.Drawing.Color.White;
            this.labelClearCaptionDate.IdentifierForControl = null;
            this.labelClearCaptionDate.Location = new System.Drawing.Point(954, 877);
            this.labelClearCaptionDate.Name = "labelClearCaptionDate";
            this.labelClearCaptionDate.Size = new System.Drawing.Size(464, 40);
            this.labelClearCaptionDate.StaticContentControl = true;
            this.labelClearCaptionDate.TabIndex = 40;
            this.labelClearCaptionDate.Text = "labelClearCaptionDate";
            this.labelClearCaptionDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelClearCaptionDate.TextAlignLocked = false;
            this.labelClearCaptionDate.TextColorKey = null;
            this.labelClearCaptionDate.TextDatabaseKey = "labelClearCaptionDate";
            this.labelClearCaptionDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelClearCaptionDate.TextMargin = 0;
            this.labelClearCaptionDate.TextOpacity = ((byte)(255));
            this.labelClearCaptionDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelClearCaptionDate.TextUseParentText = true;
            this.labelClearCaptionDate.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelClearCaptionOff
            // 
            this.labelClearCaptionOff.DatabaseKey = "labelClearCaptionOff";
            this.labelClearCaptionOff.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelClearCaptionOff.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelClearCaptionOff.ForeColor = System.Drawing.Color.White;
            this.labelClearCaptionOff.IdentifierForControl = null;
            this.labelClearCaptionOff.Location = new System.Drawing.Point(954, 797);
            this.labelClearCaptionOff.Name = "labelClearCaptionOff";
            this.labelClearCaptionOff.Size = new System.Drawing.Size(464, 40);
            this.labelClearCaptionOff.StaticContentControl = true;
            this.labelClearCaptionOff.TabIndex = 39;
            this.labelClearCaptionOff.Text = "labelClearCaptionOff";
            this.labelClearCaptionOff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelClearCaptionOff.TextAlignLocked = false;
            this.labelClearCaptionOff.TextColorKey = null;
            this.labelClearCaptionOff.TextDatabaseKey = "labelClearCaptionOff";
            this.labelClearCaptionOff.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelClearCaptionOff.TextMargin = 0;
            this.labelClearCaptionOff.TextOpacity = ((byte)(255));
            this.labelClearCaptionOff.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelClearCaptionOff.TextUseParentText = true;
            this.labelClearCaptionOff.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _toggleClearCaptionOff
            // 
            this._toggleClearCaptionOff.Checked = false;
            this._toggleClearCaptionOff.DatabaseKey = "Common.Radio";
            this._toggleClearCaptionOff.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleClearCaptionOff.Hilighted = false;
            this._toggleClearCaptionOff.IdentifierForControl = null;
            this._toggleClearCaptionOff.Location = new System.Drawing.Point(886, 787);
            this._toggleClearCaptionOff.Name = "_toggleClearCaptionOff";
            this._toggleClearCaptionOff.SecureLogging = false;
            this._toggleClearCaptionOff.Size = new System.Drawing.Size(62, 62);
            this._toggleClearCaptionOff.StaticContentControl = true;
            this._toggleClearCaptionOff.TabIndex = 38;
            this._toggleClearCaptionOff.Text = null;
            this._toggleClearCaptionOff.TextAlignLocked = false;
            this._toggleClearCaptionOff.TextColorKey = null;
            this._toggleClearCaptionOff.TextDatabaseKey = null;
            this._toggleClearCaptionOff.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleClearCaptionOff.TextMargin = 0;
            this._toggleClearCaptionOff.TextOpacity = ((byte)(255));
            this._toggleClearCaptionOff.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleClearCaptionOff.TextUseParentText = false;
            this._toggleClearCaptionOff.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleClearCaptionOff.Click += new System.EventHandler(this._toggleClearCaptionOff_Click);
            // 
            // _toggleClearCaptionDate
            // 
            this._toggleClearCaptionDate.Checked = false;
            this._toggleClearCaptionDate.DatabaseKey = "Common.Radio";
            this._toggleClearCaptionDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleClearCaptionDate.Hilighted = false;
            this._toggleClearCaptionDate.IdentifierForControl = null;
            this._toggleClearCaptionDate.Location = new System.Drawing.Point(886, 867);
            this._toggleClearCaptionDate.Name = "_toggleClearCaptionDate";
            this._toggleClearCaptionDate.SecureLogging = false;
            this._toggleClearCaptionDate.Size = new System.Drawing.Size(62, 62);
            this._toggleClearCaptionDate.StaticContentControl = true;
            this._toggleClearCaptionDate.TabIndex = 37;
            this._toggleClearCaptionDate.Text = null;
            this._toggleClearCaptionDate.TextAlignLocked = false;
            this._toggleClearCaptionDate.TextColorKey = null;
            this._toggleClearCaptionDate.TextDatabaseKey = null;
            this._toggleClearCaptionDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleClearCaptionDate.TextMargin = 0;
            this._toggleClearCaptionDate.TextOpacity = ((byte)(255));
            this._toggleClearCaptionDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleClearCaptionDate.TextUseParentText = false;
            this._toggleClearCaptionDate.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleClearCaptionDate.Click += new System.EventHandler(this._toggleClearCaptionDate_Click);
            // 
            // labelClearCaption
            // 
            this.labelClearCaption.DatabaseKey = "FormSelectClearCaption.Message";
            this.labelClearCaption.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelClearCaption.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelClearCaption.ForeColor = System.Drawing.Color.White;
            this.labelClearCaption.IdentifierForControl = null;
            this.labelClearCaption.Location = new System.Drawing.Point(886, 747);
            this.labelClearCaption.Name = "labelClearCaption";
            this.labelClearCaption.Size = new System.Drawing.Size(506, 40);
            this.labelClearCaption.StaticContentControl = true;
            this.labelClearCaption.TabIndex = 35;
            this.labelClearCaption.Text = "labelClearCaption";
            this.labelClearCaption.TextAlignLocked = false;
            this.labelClearCaption.TextColorKey = null;
            this.labelClearCaption.TextDatabaseKey = "FormSelectClearCaption.Message";
            this.labelClearCaption.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelClearCaption.TextMargin = 0;
            this.labelClearCaption.TextOpacity = ((byte)(255));
            this.labelClearCaption.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelClearCaption.TextUseParentText = true;
            this.labelClearCaption.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.DatabaseKey = "labelFinishAsk";
            this.transparentLabel5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.transparentLabel5.ForeColor = System.Drawing.Color.White;
            this.transparentLabel5.IdentifierForControl = null;
            this.transparentLabel5.Location = new System.Drawing.Point(954, 956);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(464, 40);
            this.transparentLabel5.StaticContentControl = true;
            this.transparentLabel5.TabIndex = 43;
            this.transparentLabel5.Text = "transparentLabel5";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = "labelFinishAsk";
            this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.transparentLabel5.TextMargin = 0;
            this.transparentLabel5.TextOpacity = ((byte)(255));
            this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel5.TextUseParentText = true;
            this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _toggleClearCaptionAskCustomer
            // 
            this._toggleClearCaptionAskCustomer.Checked = false;
            this._toggleClearCaptionAskCustomer.DatabaseKey = "Common.Radio";
            this._toggleClearCaptionAskCustomer.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleClearCaptionAskCustomer.Hilighted = false;
            this._toggleClearCaptionAskCustomer.IdentifierForControl = null;
            this._toggleClearCaptionAskCustomer.Location = new System.Drawing.Point(886, 946);
            this._toggleClearCaptionAskCustomer.Name = "_toggleClearCaptionAskCustomer";
            this._toggleClearCaptionAskCustomer.SecureLogging = false;
            this._toggleClearCaptionAskCustomer.Size = new System.Drawing.Size(62, 62);
            this._toggleClearCaptionAskCustomer.StaticContentControl = true;
            this._toggleClearCaptionAskCustomer.TabIndex = 42;
            this._toggleClearCaptionAskCustomer.Text = null;
            this._toggleClearCaptionAskCustomer.TextAlignLocked = false;
            this._toggleClearCaptionAskCustomer.TextColorKey = null;
            this._toggleClearCaptionAskCustomer.TextDatabaseKey = null;
            this._toggleClearCaptionAskCustomer.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleClearCaptionAskCustomer.TextMargin = 0;
            this._toggleClearCaptionAskCustomer.TextOpacity = ((byte)(255));
            this._toggleClearCaptionAskCustomer.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleClearCaptionAskCustomer.TextUseParentText = false;
            this._toggleClearCaptionAskCustomer.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleClearCaptionAskCustomer.Click += new System.EventHandler(this._toggleClearCaptionAskCustomer_Click);
            // 
            // labelLaterServiceType
            // 
            this.labelLaterServiceType.DatabaseKey = "FormSetupThermalOptions.LaterServiceLevel";
            this.labelLaterServiceType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelLaterServiceType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelLaterServiceType.ForeColor = System.Drawing.Color.White;
            this.labelLaterServiceType.IdentifierForControl = null;
            this.labelLaterServiceType.Location = new System.Drawing.Point(954, 553);
            this.labelLaterServiceType.Name = "labelLaterServiceType";
            this.labelLaterServiceType.Size = new System.Drawing.Size(464, 40);
            this.labelLaterServiceType.StaticContentControl = true;
            this.labelLaterServiceType.TabIndex = 52;
            this.labelLaterServiceType.Text = "transparentLabel2";
            this.labelLaterServiceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLaterServiceType.TextAlignLocked = false;
            this.labelLaterServiceType.TextColorKey = null;
            this.labelLaterServiceType.TextDatabaseKey = "FormSetupThermalOptions.LaterServiceLevel";
            this.labelLaterServiceType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelLaterServiceType.TextMargin = 0;
            this.labelLaterServiceType.TextOpacity = ((byte)(255));
            this.labelLaterServiceType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelLaterServiceType.TextUseParentText = true;
            this.labelLaterServiceType.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _toggleServiceTypeLater
            // 
            this._toggleServiceTypeLater.Checked = false;
            this._toggleServiceTypeLater.DatabaseKey = "Common.Radio";
            this._toggleServiceTypeLater.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleServiceTypeLater.Hilighted = false;
            this._toggleServiceTypeLater.IdentifierForControl = null;
            this._toggleServiceTypeLater.Location = new System.Drawing.Point(886, 543);
            this._toggleServiceTypeLater.Name = "_toggleServiceTypeLater";
            this._toggleServiceTypeLater.SecureLogging = false;
            this._toggleServiceTypeLater.Size = new System.Drawing.Size(62, 62);
            this._toggleServiceTypeLater.StaticContentControl = true;
            this._toggleServiceTypeLater.TabIndex = 51;
            this._toggleServiceTypeLater.Text = null;
            this._toggleServiceTypeLater.TextAlignLocked = false;
            this._toggleServiceTypeLater.TextColorKey = null;
            this._toggleServiceTypeLater.TextDatabaseKey = null;
            this._toggleServiceTypeLater.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleServiceTypeLater.TextMargin = 0;
            this._toggleServiceTypeLater.TextOpacity = ((byte)(255));
            this._toggleServiceTypeLater.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleServiceTypeLater.TextUseParentText = false;
            this._toggleServiceTypeLater.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleServiceTypeLater.Click += new System.EventHandler(this._toggleServiceTypeLater_Click);
            // 
            // labelOneHourServiceType
            // 
            this.labelOneHourServiceType.DatabaseKey = "FormSetupThermalOptions.OneHourServiceLevel";
            this.labelOneHourServiceType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelOneHourServiceType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelOneHourServiceType.ForeColor = System.Drawing.Color.White;
            this.labelOneHourServiceType.IdentifierForControl = null;
            this.labelOneHourServiceType.Location = new System.Drawing.Point(954, 474);
            this.labelOneHourServiceType.Name = "labelOneHourServiceType";
            this.labelOneHourServiceType.Size = new System.Drawing.Size(464, 40);
            this.labelOneHourServiceType.StaticContentControl = true;
            this.labelOneHourServiceType.TabIndex = 50;
            this.labelOneHourServiceType.Text = "transparentLabel3";
            this.labelOneHourServiceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelOneHourServiceType.TextAlignLocked = false;
            this.labelOneHourServiceType.TextColorKey = null;
            this.labelOneHourServiceType.TextDatabaseKey = "FormSetupThermalOptions.OneHourServiceLevel";
            this.labelOneHourServiceType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelOneHourServiceType.TextMargin = 0;
            this.labelOneHourServiceType.TextOpacity = ((byte)(255));
            this.labelOneHourServiceType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelOneHourServiceType.TextUseParentText = true;
            this.labelOneHourServiceType.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelImmediateServiceType
            // 
            this.labelImmediateServiceType.DatabaseKey = "FormSetupThermalOptions.ImmediateServiceLevel";
            this.labelImmediateServiceType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelImmediateServiceType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelImmediateServiceType.ForeColor = System.Drawing.Color.White;
            this.labelImmediateServiceType.IdentifierForControl = null;
            this.labelImmediateServiceType.Location = new System.Drawing.Point(954, 394);
            this.labelImmediateServiceType.Name = "labelImmediateServiceType";
            this.labelImmediateServiceType.Size = new System.Drawing.Size(464, 40);
            this.labelImmediateServiceType.StaticContentControl = true;
            this.labelImmediateServiceType.TabIndex = 49;
            this.labelImmediateServiceType.Text = "transparentLabel4";
            this.labelImmediateServiceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelImmediateServiceType.TextAlignLocked = false;
            this.labelImmediateServiceType.TextColorKey = null;
            this.labelImmediateServiceType.TextDatabaseKey = "FormSetupThermalOptions.ImmediateServiceLevel";
            this.labelImmediateServiceType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelImmediateServiceType.TextMargin = 0;
            this.labelImmediateServiceType.TextOpacity = ((byte)(255));
            this.labelImmediateServiceType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelImmediateServiceType.TextUseParentText = true;
            this.labelImmediateServiceType.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _toggleServiceTypeImmediate
            // 
            this._toggleServiceTypeImmediate.Checked = false;
            this._toggleServiceTypeImmediate.DatabaseKey = "Common.Radio";
            this._toggleServiceTypeImmediate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleServiceTypeImmediate.Hilighted = false;
            this._toggleServiceTypeImmediate.IdentifierForControl = null;
            this._toggleServiceTypeImmediate.Location = new System.Drawing.Point(886, 384);
            this._toggleServiceTypeImmediate.Name = "_toggleServiceTypeImmediate";
            this._toggleServiceTypeImmediate.SecureLogging = false;
            this._toggleServiceTypeImmediate.Size = new System.Drawing.Size(62, 62);
            this._toggleServiceTypeImmediate.StaticContentControl = true;
            this._toggleServiceTypeImmediate.TabIndex = 48;
            this._toggleServiceTypeImmediate.Text = null;
            this._toggleServiceTypeImmediate.TextAlignLocked = false;
            this._toggleServiceTypeImmediate.TextColorKey = null;
            this._toggleServiceTypeImmediate.TextDatabaseKey = null;
            this._toggleServiceTypeImmediate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleServiceTypeImmediate.TextMargin = 0;
            this._toggleServiceTypeImmediate.TextOpacity = ((byte)(255));
            this._toggleServiceTypeImmediate.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleServiceTypeImmediate.TextUseParentText = false;
            this._toggleServiceTypeImmediate.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleServiceTypeImmediate.Click += new System.EventHandler(this._toggleServiceTypeImmediate_Click);
            // 
            // _toggleServiceTypeOneHour
            // 
            this._toggleServiceTypeOneHour.Checked = false;
            this._toggleServiceTypeOneHour.DatabaseKey = "Common.Radio";
            this._toggleServiceTypeOneHour.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleServiceTypeOneHour.Hilighted = false;
            this._toggleServiceTypeOneHour.IdentifierForControl = null;
            this._toggleServiceTypeOneHour.Location = new System.Drawing.Point(886, 464);
            this._toggleServiceTypeOneHour.Name = "_toggleServiceTypeOneHour";
            this._toggleServiceTypeOneHour.SecureLogging = false;
            this._toggleServiceTypeOneHour.Size = new System.Drawing.Size(62, 62);
            this._toggleServiceTypeOneHour.StaticContentControl = true;
            this._toggleServiceTypeOneHour.TabIndex = 47;
            this._toggleServiceTypeOneHour.Text = null;
            this._toggleServiceTypeOneHour.TextAlignLocked = false;
            this._toggleServiceTypeOneHour.TextColorKey = null;
            this._toggleServiceTypeOneHour.TextDatabaseKey = null;
            this._toggleServiceTypeOneHour.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleServiceTypeOneHour.TextMargin = 0;
            this._toggleServiceTypeOneHour.TextOpacity = ((byte)(255));
            this._toggleServiceTypeOneHour.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleServiceTypeOneHour.TextUseParentText = false;
            this._toggleServiceTypeOneHour.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleServiceTypeOneHour.Click += new System.EventHandler(this._toggleServiceTypeOneHour_Click);
            // 
            // labelServiceType
            // 
            this.labelServiceType.DatabaseKey = "FormSetupThermalOptions.ServiceLevelType";
            this.labelServiceType.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelServiceType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelServiceType.ForeColor = System.Drawing.Color.White;
            this.labelServiceType.IdentifierForControl = null;
            this.labelServiceType.Location = new System.Drawing.Point(886, 344);
            this.labelServiceType.Name = "labelServiceType";
            this.labelServiceType.Size = new System.Drawing.Size(506, 40);
            this.labelServiceType.StaticContentControl = true;
            this.labelServiceType.TabIndex = 46;
            this.labelServiceType.Text = "transparentLabel6";
            this.labelServiceType.TextAlignLocked = false;
            this.labelServiceType.TextColorKey = null;
            this.labelServiceType.TextDatabaseKey = "FormSetupThermalOptions.ServiceLevelType";
            this.labelServiceType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelServiceType.TextMargin = 0;
            this.labelServiceType.TextOpacity = ((byte)(255));
            this.labelServiceType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelServiceType.TextUseParentText = true;
            this.labelServiceType.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelWhiteBorder
            // 
            this.labelWhiteBorder.DatabaseKey = "labelWhiteBorder";
            this.labelWhiteBorder.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelWhiteBorder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelWhiteBorder.ForeColor = System.Drawing.Color.White;
            this.labelWhiteBorder.IdentifierForControl = null;
            this.labelWhiteBorder.Location = new System.Drawing.Point(222, 344);
            this.labelWhiteBorder.Name = "labelWhiteBorder";
            this.labelWhiteBorder.Size = new System.Drawing.Size(303, 40);
            this.labelWhiteBorder.StaticContentControl = true;
            this.labelWhiteBorder.TabIndex = 30;
            this.labelWhiteBorder.Text = "labelWhiteBorder";
            this.labelWhiteBorder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelWhiteBorder.TextAlignLocked = false;
            this.labelWhiteBorder.TextColorKey = null;
            this.labelWhiteBorder.TextDatabaseKey = "labelWhiteBorder";
            this.labelWhiteBorder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelWhiteBorder.TextMargin = 0;
            this.labelWhiteBorder.TextOpacity = ((byte)(255));
            this.labelWhiteBorder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelWhiteBorder.TextUseParentText = true;
            this.labelWhiteBorder.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelBorderYes
            // 
            this.labelBorderYes.DatabaseKey = "labelBorderYes";
            this.labelBorderYes.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBorderYes.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelBorderYes.ForeColor = System.Drawing.Color.White;
            this.labelBorderYes.IdentifierForControl = null;
            this.labelBorderYes.Location = new System.Drawing.Point(283, 394);
            this.labelBorderYes.Name = "labelBorderYes";
            this.labelBorderYes.Size = new System.Drawing.Size(464, 40);
            this.labelBorderYes.StaticContentControl = true;
            this.labelBorderYes.TabIndex = 31;
            this.labelBorderYes.Text = "labelBorderYes";
            this.labelBorderYes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderYes.TextAlignLocked = false;
            this.labelBorderYes.TextColorKey = null;
            this.labelBorderYes.TextDatabaseKey = "labelBorderYes";
            this.labelBorderYes.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelBorderYes.TextMargin = 0;
            this.labelBorderYes.TextOpacity = ((byte)(255));
            this.labelBorderYes.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBorderYes.TextUseParentText = true;
            this.labelBorderYes.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelBorderNo
            // 
            this.labelBorderNo.DatabaseKey = "labelBorderNo";
            this.labelBorderNo.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBorderNo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelBorderNo.ForeColor = System.Drawing.Color.White;
            this.labelBorderNo.IdentifierForControl = null;
            this.labelBorderNo.Location = new System.Drawing.Point(283, 474);
            this.labelBorderNo.Name = "labelBorderNo";
            this.labelBorderNo.Size = new System.Drawing.Size(464, 40);
            this.labelBorderNo.StaticContentControl = true;
            this.labelBorderNo.TabIndex = 32;
            this.labelBorderNo.Text = "labelBorderNo";
            this.labelBorderNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderNo.TextAlignLocked = false;
            this.labelBorderNo.TextColorKey = null;
            this.labelBorderNo.TextDatabaseKey = "labelBorderNo";
            this.labelBorderNo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelBorderNo.TextMargin = 0;
            this.labelBorderNo.TextOpacity = ((byte)(255));
            this.labelBorderNo.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBorderNo.TextUseParentText = true;
            this.labelBorderNo.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelBorderAsk
            // 
            this.labelBorderAsk.DatabaseKey = "labelBorderAsk";
            this.labelBorderAsk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBorderAsk.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelBorderAsk.ForeColor = System.Drawing.Color.White;
            this.labelBorderAsk.IdentifierForControl = null;
            this.labelBorderAsk.Location = new System.Drawing.Point(283, 553);
            this.labelBorderAsk.Name = "labelBorderAsk";
            this.labelBorderAsk.Size = new System.Drawing.Size(464, 40);
            this.labelBorderAsk.StaticContentControl = true;
            this.labelBorderAsk.TabIndex = 33;
            this.labelBorderAsk.Text = "labelBorderAsk";
            this.labelBorderAsk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderAsk.TextAlignLocked = false;
            this.labelBorderAsk.TextColorKey = null;
            this.labelBorderAsk.TextDatabaseKey = "labelBorderAsk";
            this.labelBorderAsk.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.labelBorderAsk.TextMargin = 0;
            this.labelBorderAsk.TextOpacity = ((byte)(255));
            this.labelBorderAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBorderAsk.TextUseParentText = true;
            this.labelBorderAsk.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _toggleBorderYes
            // 
            this._toggleBorderYes.Checked = false;
            this._toggleBorderYes.DatabaseKey = "Common.Radio";
            this._toggleBorderYes.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleBorderYes.Hilighted = false;
            this._toggleBorderYes.IdentifierForControl = null;
            this._toggleBorderYes.Location = new System.Drawing.Point(215, 384);
            this._toggleBorderYes.Name = "_toggleBorderYes";
            this._toggleBorderYes.SecureLogging = false;
            this._toggleBorderYes.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderYes.StaticContentControl = true;
            this._toggleBorderYes.TabIndex = 34;
            this._toggleBorderYes.Text = "_toggleBorderYes";
            this._toggleBorderYes.TextAlignLocked = false;
            this._toggleBorderYes.TextColorKey = null;
            this._toggleBorderYes.TextDatabaseKey = null;
            this._toggleBorderYes.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleBorderYes.TextMargin = 0;
            this._toggleBorderYes.TextOpacity = ((byte)(255));
            this._toggleBorderYes.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderYes.TextUseParentText = false;
            this._toggleBorderYes.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderYes.Click += new System.EventHandler(this._toggleBorderYes_Click);
            // 
            // _toggleBorderNo
            // 
            this._toggleBorderNo.Checked = false;
            this._toggleBorderNo.DatabaseKey = "Common.Radio";
            this._toggleBorderNo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleBorderNo.Hilighted = false;
            this._toggleBorderNo.IdentifierForControl = null;
            this._toggleBorderNo.Location = new System.Drawing.Point(215, 464);
            this._toggleBorderNo.Name = "_toggleBorderNo";
            this._toggleBorderNo.SecureLogging = false;
            this._toggleBorderNo.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderNo.StaticContentControl = true;
            this._toggleBorderNo.TabIndex = 35;
            this._toggleBorderNo.Text = "_toggleBorderNo";
            this._toggleBorderNo.TextAlignLocked = false;
            this._toggleBorderNo.TextColorKey = null;
            this._toggleBorderNo.TextDatabaseKey = null;
            this._toggleBorderNo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleBorderNo.TextMargin = 0;
            this._toggleBorderNo.TextOpacity = ((byte)(255));
            this._toggleBorderNo.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderNo.TextUseParentText = false;
            this._toggleBorderNo.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderNo.Click += new System.EventHandler(this._toggleBorderNo_Click);
            // 
            // _toggleBorderAsk
            // 
            this._toggleBorderAsk.Checked = false;
            this._toggleBorderAsk.DatabaseKey = "Common.Radio";
            this._toggleBorderAsk.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleBorderAsk.Hilighted = false;
            this._toggleBorderAsk.IdentifierForControl = null;
            this._toggleBorderAsk.Location = new System.Drawing.Point(215, 543);
            this._toggleBorderAsk.Name = "_toggleBorderAsk";
            this._toggleBorderAsk.SecureLogging = false;
            this._toggleBorderAsk.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderAsk.StaticContentControl = true;
            this._toggleBorderAsk.TabIndex = 40;
            this._toggleBorderAsk.Text = "_toggleBorderAsk";
            this._toggleBorderAsk.TextAlignLocked = false;
            this._toggleBorderAsk.TextColorKey = null;
            this._toggleBorderAsk.TextDatabaseKey = null;
            this._toggleBorderAsk.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this._toggleBorderAsk.TextMargin = 0;
            this._toggleBorderAsk.TextOpacity = ((byte)(255));
            this._toggleBorderAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderAsk.TextUseParentText = false;
            this._toggleBorderAsk.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderAsk.Click += new System.EventHandler(this._toggleBorderAsk_Click);
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(198, 286);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(610, 3);
            this.borderPanel1.TabIndex = 46;
            // 
            // borderPanel2
            // 
            this.borderPanel2.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel2.Location = new System.Drawing.Point(198, 674);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(610, 3);
            this.borderPanel2.TabIndex = 47;
            // 
            // borderPanel3
            // 
            this.borderPanel3.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel3.Location = new System.Drawing.Point(808, 286);
            this.borderPanel3.Name = "borderPanel3";
            this.borderPanel3.Size = new System.Drawing.Size(610, 3);
            this.borderPanel3.TabIndex = 48;
            // 
            // borderPanel4
            // 
            this.borderPanel4.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel4.Location = new System.Drawing.Point(808, 674);
            this.borderPanel4.Name = "borderPanel4";
            this.borderPanel4.Size = new System.Drawing.Size(610, 3);
            this.borderPanel4.TabIndex = 49;
            // 
            // borderPanel5
            // 
            this.borderPanel5.DatabaseKey = "Setup.VerticalLine";
            this.borderPanel5.Location = new System.Drawing.Point(808, 132);
            this.borderPanel5.Name = "borderPanel5";
            this.borderPanel5.Size = new System.Drawing.Size(3, 912);
            this.borderPanel5.TabIndex = 50;
            // 
            // ejectorLabel
            // 
            this.ejectorLabel.DatabaseKey = "FormSetupThermalOptions.Ejector";
            this.ejectorLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ejectorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.ejectorLabel.ForeColor = System.Drawing.Color.White;
            this.ejectorLabel.IdentifierForControl = null;
            this.ejectorLabel.Location = new System.Drawing.Point(954, 184);
            this.ejectorLabel.Name = "ejectorLabel";
            this.ejectorLabel.Size = new System.Drawing.Size(464, 40);
            this.ejectorLabel.StaticContentControl = true;
            this.ejectorLabel.TabIndex = 54;
            this.ejectorLabel.Text = "transparentLabel2";
            this.ejectorLabel.TextAlignLocked = false;
            this.ejectorLabel.TextColorKey = null;
            this.ejectorLabel.TextDatabaseKey = "FormSetupThermalOptions.Ejector";
            this.ejectorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.ejectorLabel.TextMargin = 0;
            this.ejectorLabel.TextOpacity = ((byte)(255));
            this.ejectorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ejectorLabel.TextUseParentText = true;
            this.ejectorLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ejectorToggle
            // 
            this.ejectorToggle.Checked = false;
            this.ejectorToggle.DatabaseKey = "Common.Checkbox";
            this.ejectorToggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this.ejectorToggle.Hilighted = false;
            this.ejectorToggle.IdentifierForControl = null;
            this.ejectorToggle.Location = new System.Drawing.Point(886, 170);
            this.ejectorToggle.Name = "ejectorToggle";
            this.ejectorToggle.SecureLogging = false;
            this.ejectorToggle.Size = new System.Drawing.Size(61, 61);
            this.ejectorToggle.StaticContentControl = true;
            this.ejectorToggle.TabIndex = 53;
            this.ejectorToggle.Text = null;
            this.ejectorToggle.TextAlignLocked = false;
            this.ejectorToggle.TextColorKey = null;
            this.ejectorToggle.TextDatabaseKey = null;
            this.ejectorToggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItem;
            this.ejectorToggle.TextMargin = 0;
            this.ejectorToggle.TextOpacity = ((byte)(255));
            this.ejectorToggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ejectorToggle.TextUseParentText = false;
            this.ejectorToggle.Trimming = System.Drawing.StringTrimming.Word;
            this.ejectorToggle.Click += new System.EventHandler(this.ejectorToggle_Click);
            // 
            // FormSetupThermalOptionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.ejectorLabel);
            this.Controls.Add(this.ejectorToggle);
            this.Controls.Add(this.borderPanel5);
            this.Controls.Add(this.borderPanel4);
            this.Controls.Add(this.borderPanel3);
            this.Controls.Add(this.borderPanel2);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.SeparatorPrintCheck);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this._toggleClearCaptionAskCustomer);
            this.Controls.Add(this.labelClearCaptionDate);
            this.Controls.Add(this.labelClearCaptionOff);
            this.Controls.Add(this._toggleClearCaptionOff);
            this.Controls.Add(this._toggleClearCaptionDate);
            this.Controls.Add(this.labelClearCaption);
            this.Controls.Add(this._toggleBorderAsk);
            this.Controls.Add(this._toggleBorderNo);
            this.Controls.Add(this._toggleBorderYes);
            this.Controls.Add(this.labelBorderAsk);
            this.Controls.Add(this.labelBorderNo);
            this.Controls.Add(this.labelBorderYes);
            this.Controls.Add(this.labelWhiteBorder);
            this.Controls.Add(this._toggleFinishAsk);
            this.Controls.Add(this._toggleFinishGlossy);
            this.Controls.Add(this._toggleFinishSatin);
            this.Controls.Add(this.labelPrintFinish);
            this.Controls.Add(this.labelFinishAsk);
            this.Controls.Add(this.labelFinishGlossy);
            this.Controls.Add(this.labelFinishSatin);
            this.Controls.Add(this.labelLaterServiceType);
            this.Controls.Add(this._toggleServiceTypeLater);
            this.Controls.Add(this.labelOneHourServiceType);
            this.Controls.Add(this.labelImmediateServiceType);
            this.Controls.Add(this._toggleServiceTypeImmediate);
            this.Controls.Add(this._toggleServiceTypeOneHour);
            this.Controls.Add(this.labelServiceType);
            this.Name = "FormSetupThermalOptionsXL";
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(this.labelServiceType, 0);
            this.Controls.SetChildIndex(this._toggleServiceTypeOneHour, 0);
            this.Controls.SetChildIndex(this._toggleServiceTypeImmediate, 0);
            this.Controls.SetChildIndex(this.labelImmediateServiceType, 0);
            this.Controls.SetChildIndex(this.labelOneHourServiceType, 0);
            this.Controls.SetChildIndex(this._toggleServiceTypeLater, 0);
            this.Controls.SetChildIndex(this.labelLaterServiceType, 0);
            this.Controls.SetChildIndex(this.labelFinishSatin, 0);
            this.Controls.SetChildIndex(this.labelFinishGlossy, 0);
            this.Controls.SetChildIndex(this.labelFinishAsk, 0);
            this.Controls.SetChildIndex(this.labelPrintFinish, 0);
            this.Controls.SetChildIndex(this._toggleFinishSatin, 0);
            this.Controls.SetChildIndex(this._toggleFinishGlossy, 0);
            this.Controls.SetChildIndex(this._toggleFinishAsk, 0);
            this.Controls.SetChildIndex(this.labelWhiteBorder, 0);
            this.Controls.SetChildIndex(this.labelBorderYes, 0);
            this.Controls.SetChildIndex(this.labelBorderNo, 0);
            this.Controls.SetChildIndex(this.labelBorderAsk, 0);
            this.Controls.SetChildIndex(this._toggleBorderYes, 0);
            this.Controls.SetChildIndex(this._toggleBorderNo, 0);
            this.Controls.SetChildIndex(this._toggleBorderAsk, 0);
            this.Controls.SetChildIndex(this.labelClearCaption, 0);
            this.Controls.SetChildIndex(this._toggleClearCaptionDate, 0);
            this.Controls.SetChildIndex(this._toggleClearCaptionOff, 0);
            this.Controls.SetChildIndex(this.labelClearCaptionOff, 0);
            this.Controls.SetChildIndex(this.labelClearCaptionDate, 0);
            this.Controls.SetChildIndex(this._toggleClearCaptionAskCustomer, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.SeparatorPrintCheck, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this.borderPanel3, 0);
            this.Controls.SetChildIndex(this.borderPanel4, 0);
            this.Controls.SetChildIndex(this.borderPanel5, 0);
            this.Controls.SetChildIndex(this.ejectorToggle, 0);
            this.Controls.SetChildIndex(this.ejectorLabel, 0);
            this.ResumeLayout(false);

		}
		#endregion
		
		#region IKioskActionSettings contributions

		/// <summary>
		/// The action button is always shown, and it takes its graphic and text from the resource
		/// keys returned by the two properties below.
		/// </summary>
		public bool ActionVisible
		{
			get {return true;}
		}

		public string ActionGraphicKey
		{
			get {return "Navigate.Action.Done";}
		}

		public string ActionTextKey
		{
			get {return "Navigate.Save";}
		}

		#endregion IKioskActionSettings contributions

		#region IKioskViewTransition Methods
		public void KioskViewActivated()
		{
			// Called before any group is queried or read, so the controller is told of entry
			// first.
			MyController.EnteringForm();

			if (!MyController.ShouldShowControlGroup(FormSetupThermalOptions.SettingType.Finishing))
			{
				HidePrintFinishControls();
			}
			else
			{
				UpdatePrintFinishChoice(MyController.PrintFinishing);
			}

			if (!MyController.ShouldShowControlGroup(FormSetupThermalOptions.SettingType.CaptionBinding))
			{
				HideClearCaptionControls();
			}
			else
			{
				UpdateClearCaptionChoice(MyController.ClearCaption);
			}

			if (!MyController.ShouldShowControlGroup(FormSetupThermalOptions.SettingType.ServiceLevelType))
			{
				HideServiceTypeControls();
			}
			else
			{
				UpdateServiceTypeChoice(MyController.ServiceType);
			}

			if (!MyController.ShouldShowControlGroup(FormSetupThermalOptions.SettingType.SeparatorPrint))
			{
				HideOrderSummaryControls();
			}
			else
			{
				UpdateOrderSummaryChoice(MyController.UseSeparatorPrint);
			}

            if (!MyController.ShouldShowControlGroup(FormSetupThermalOptions.SettingType.NoPrintEjector))
            {
                HidePrintEjectorControls();
            }
            else
            {
                UpdatePrintEjectorChoice(MyController.UsePrintEjector);
            }

            if (!MyController.ShouldShowControlGroup(FormSetupThermalOptions.SettingType.WhiteBorder))
            {
                HideWhiteBorderControls();
            }
            else
            {
                UpdateWhiteBorderChoice(MyController.WhiteBorder);
            }

            // Must run after all six groups have been hidden or filled, because it decides line
            // visibility from the Visible flags set above.
            ShowNeededSeparators();

		}
		#endregion

		#region IKioskActionHandler Methods

		public override void HandleAction()
		{
			// The settings are saved before LeavingForm is called, and both happen before
			// base.HandleAction.
			MyController.SaveSettings();

			MyController.LeavingForm();

			base.HandleAction();
		}

		#endregion IKioskActionHandler Methods

		#region IKioskLogicalCancel

		protected override bool PromptForVerify()
		{
			// Answers the base class's verify check with the controller's SettingsChanged flag.
			return MyController.SettingsChanged;
		}

		#endregion   IKioskLogicalCancel Methods

		#region private stuff

		private void SeparatorPrintCheck_Click(Object sender, EventArgs e)
		{
			// Copies the checkbox's Checked value as it stands when Click is raised.
			MyController.UseSeparatorPrint = SeparatorPrintCheck.Checked;
		}

		private void ejectorToggle_Click(Object sender, EventArgs e)
		{
			MyController.UsePrintEjector = ejectorToggle.Checked;
		}

		/// <summary>
		/// Each toggle is checked only on an exact, case-sensitive string match, so a null or
		/// unknown value leaves all three unchecked. For example, "Glossy" checks only the glossy
		/// toggle.
		/// </summary>
		private void UpdatePrintFinishChoice(string finish)
		{
			_toggleFinishGlossy.Checked = ("Glossy" == finish);
			_toggleFinishSatin.Checked = ("Satin" == finish);
			_toggleFinishAsk.Checked = ("AskCustomer" == finish);
		}

        /// <summary>
        /// The matched strings "AskCustomer", "No" and "Yes" are the same ones the border click
        /// handlers write.
        /// </summary>
        private void UpdateWhiteBorderChoice(string border)
        {
            _toggleBorderAsk.Checked = ("AskCustomer" == border);
            _toggleBorderNo.Checked = ("No" == border);
            _toggleBorderYes.Checked = ("Yes" == border);
        }

		/// <summary>
		/// The stored values are "NoDate", "Date" and "Ask", which differ from the toggle Texts
		/// "Off" and "AskCustomer" set in the constructor. The clear-caption handlers write these
		/// same stored values.
		/// </summary>
		private void UpdateClearCaptionChoice(string CCOpt)
		{
			_toggleClearCaptionOff.Checked = ("NoDate" == CCOpt);
			_toggleClearCaptionDate.Checked = ("Date" == CCOpt);
			_toggleClearCaptionAskCustomer.Checked = ("Ask" == CCOpt);
		}

		/// <summary>
		/// These phrases, spaces included, must match exactly what the service-type handlers write,
		/// or no toggle will show as selected.
		/// </summary>
		private void UpdateServiceTypeChoice(string serviceTypeOption)
		{
			_toggleServiceTypeImmediate.Checked = (serviceTypeOption == "Immediate Service");
			_toggleServiceTypeOneHour.Checked = (serviceTypeOption == "One Hour Service");
			_toggleServiceTypeLater.Checked = (serviceTypeOption == "Pick Up Later");
		}

		private void UpdateOrderSummaryChoice(bool orderSummaryValue)
		{
			SeparatorPrintCheck.Checked = orderSummaryValue;
		}

        private void UpdatePrintEjectorChoice(bool choice)
        {
            ejectorToggle.Checked = choice;
        }

		/// <summary>
		/// Each column, from top to bottom, is separator print, white border, finish on the left
		/// and ejector, service type, clear caption on the right. A horizontal line shows only when
		/// both neighbouring groups show, and the vertical line shows only when each column has at
		/// least one group. For example, with only ejector and service type visible, panel 3 shows,
		/// panel 4 is hidden, and panel 5 is hidden because the left column is empty.
		/// </summary>
		private void ShowNeededSeparators()
		{
			borderPanel1.Visible = SeparatorPrintCheck.Visible && labelWhiteBorder.Visible;
			borderPanel2.Visible = labelWhiteBorder.Visible && labelPrintFinish.Visible;
			borderPanel3.Visible = ejectorLabel.Visible && labelServiceType.Visible;
			borderPanel4.Visible = labelServiceType.Visible && labelClearCaption.Visible;
			borderPanel5.Visible = (SeparatorPrintCheck.Visible || labelWhiteBorder.Visible || labelPrintFinish.Visible) && (ejectorLabel.Visible || labelServiceType.Visible || labelClearCaption.Visible);
		}

		private void HidePrintFinishControls()
		{
			_toggleFinishAsk.Visible = false;
			_toggleFinishGlossy.Visible = false;
			_toggleFinishSatin.Visible = false;
			labelPrintFinish.Visible = false;
	        labelFinishAsk.Visible = false;
	        labelFinishGlossy.Visible = false;
	        labelFinishSatin.Visible = false;
		}

		/// <summary>
		/// transparentLabel5 is hidden here because it is the caption that is actually visible for
		/// the ask option.
		/// </summary>
		private void HideClearCaptionControls()
		{
			_toggleClearCaptionOff.Visible = false;
			_toggleClearCaptionDate.Visible = false;
			_toggleClearCaptionAskCustomer.Visible = false;
			labelClearCaption.Visible = false;
            labelClearCaptionOff.Visible = false;
		    labelClearCaptionDate.Visible = false;
		    labelClearCaptionAskCustomer.Visible = false;
		    transparentLabel5.Visible = false;
		}

        private void HideWhiteBorderControls()
        {
            _toggleBorderAsk.Visible = false;
            _toggleBorderNo.Visible = false;
            _toggleBorderYes.Visible = false;
            labelBorderAsk.Visible = false;
            labelBorderNo.Visible = false;
            labelBorderYes.Visible = false;
            labelWhiteBorder.Visible = false;
        } 

		private void HideServiceTypeControls()
		{
			labelServiceType.Visible = false;
			_toggleServiceTypeImmediate.Visible = false;
			_toggleServiceTypeOneHour.Visible = false;
			_toggleServiceTypeLater.Visible = false;
			labelImmediateServiceType.Visible = false;
			labelOneHourServiceType.Visible = false;
			labelLaterServiceType.Visible = false;
		}

		/// <summary>
		/// Hides the separator print checkbox and its caption, which clears both of the flags that
		/// ShowNeededSeparators reads for the top-left group.
		/// </summary>
		private void HideOrderSummaryControls()
		{
			SeparatorPrintCheck.Visible = false;
			transparentLabel1.Visible = false;
		}

        private void HidePrintEjectorControls()
        {
            ejectorToggle.Visible = false;
            ejectorLabel.Visible = false;
        }

        /// <summary>
        /// Each radio handler checks its own toggle, clears the other two through a chained
        /// assignment, and then pushes the matching value to the controller. The values written
        /// must stay equal to the strings tested in the Update methods.
        /// </summary>
        private void _toggleFinishSatin_Click(object sender, System.EventArgs e)
        {
            _toggleFinishSatin.Checked = true;
            _toggleFinishGlossy.Checked = _toggleFinishAsk.Checked = false;
            MyController.PrintFinishing = "Satin";
        }

        private void _toggleFinishGlossy_Click(object sender, System.EventArgs e)
        {
            _toggleFinishSatin.Checked = _toggleFinishAsk.Checked = false;
            _toggleFinishGlossy.Checked = true;
            MyController.PrintFinishing = "Glossy";
        }

        private void _toggleFinishAsk_Click(object sender, System.EventArgs e)
        {
            _toggleFinishSatin.Checked = _toggleFinishGlossy.Checked = false;
            _toggleFinishAsk.Checked = true;
            MyController.PrintFinishing = "AskCustomer";
        }

        /// <summary>
        /// Writes "Yes", the value that UpdateWhiteBorderChoice matches to this toggle.
        /// </summary>
        private void _toggleBorderYes_Click(object sender, System.EventArgs e)
        {
            _toggleBorderYes.Checked = true;
            _toggleBorderNo.Checked = _toggleBorderAsk.Checked = false;
            MyController.WhiteBorder = "Yes";
        }

        private void _toggleBorderNo_Click(object sender, System.EventArgs e)
        {
            _toggleBorderYes.Checked = _toggleBorderAsk.Checked = false;
            _toggleBorderNo.Checked = true;
            MyController.WhiteBorder = "No";
        }

        private void _toggleBorderAsk_Click(object sender, System.EventArgs e)
        {
            _toggleBorderYes.Checked = _toggleBorderNo.Checked = false;
            _toggleBorderAsk.Checked = true;
            MyController.WhiteBorder = "AskCustomer";
        }

        /// <summary>
        /// These service strings are the same ones UpdateServiceTypeChoice compares against when
        /// the view is activated.
        /// </summary>
        private void _toggleServiceTypeImmediate_Click(object sender, System.EventArgs e)
        {
            _toggleServiceTypeImmediate.Checked = true;
            _toggleServiceTypeOneHour.Checked = _toggleServiceTypeLater.Checked = false;
            MyController.ServiceType = "Immediate Service";
        }

        private void _toggleServiceTypeOneHour_Click(object sender, System.EventArgs e)
        {
            _toggleServiceTypeImmediate.Checked = _toggleServiceTypeLater.Checked = false;
            _toggleServiceTypeOneHour.Checked = true;
            MyController.ServiceType = "One Hour Service";
        }

        private void _toggleServiceTypeLater_Click(object sender, System.EventArgs e)
        {
            _toggleServiceTypeImmediate.Checked = _toggleServiceTypeOneHour.Checked = false;
            _toggleServiceTypeLater.Checked = true;
            MyController.ServiceType = "Pick Up Later";
        }

        /// <summary>
        /// The toggle labelled "Off" stores "NoDate", not "Off".
        /// </summary>
        private void _toggleClearCaptionOff_Click(object sender, System.EventArgs e)
        {
            _toggleClearCaptionOff.Checked = true;
            _toggleClearCaptionDate.Checked = _toggleClearCaptionAskCustomer.Checked = false;
            MyController.ClearCaption = "NoDate";
        }

        private void _toggleClearCaptionDate_Click(object sender, System.EventArgs e)
        {
            _toggleClearCaptionOff.Checked = _toggleClearCaptionAskCustomer.Checked = false;
            _toggleClearCaptionDate.Checked = true;
            MyController.ClearCaption = "Date";
        }

        /// <summary>
        /// Stores "Ask", not the "AskCustomer" text shown on this toggle.
        /// </summary>
        private void _toggleClearCaptionAskCustomer_Click(object sender, System.EventArgs e)
        {
            _toggleClearCaptionOff.Checked = _toggleClearCaptionDate.Checked = false;
            _toggleClearCaptionAskCustomer.Checked = true;
            MyController.ClearCaption = "Ask";
        }
		#endregion
	}
}
