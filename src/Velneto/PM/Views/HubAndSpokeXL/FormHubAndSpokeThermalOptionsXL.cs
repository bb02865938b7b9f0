/*
 * Shows a setup screen with two groups of three toggle buttons, one for print finish and one for
 * white border, and makes each group act like a radio group. When the view is activated, the
 * controller decides whether each group is shown, and a shown group is checked from the
 * controller's stored string value. Each click writes the chosen string straight back to the
 * controller. Pressing the action button asks the controller to save, then to leave the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.HubAndSpoke;
using static Velneto.PM.Views.HubAndSpoke.FormHubAndSpokeThermalOptions;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.HubAndSpokeXL
{
    public class FormHubAndSpokeThermalOptionsXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
		#region UI Widgets
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrintFinish;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _toggleFinishGlossy;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _toggleFinishAsk;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelFinishGlossy;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelFinishAsk;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _toggleFinishSatin;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelFinishSatin;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelClearCaptionAskCustomer;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelWhiteBorder;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelBorderYes;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelBorderNo;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelBorderAsk;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _toggleBorderAsk;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _toggleBorderNo;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _toggleBorderYes;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel2;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel5;
        private System.ComponentModel.Container components;
		#endregion

		#region Constructor and Destructor
		public FormHubAndSpokeThermalOptionsXL(ViewSettings viewSettings) : base(viewSettings)
		{
			// The toggle fields are null until InitializeComponent creates them, so it must run
			// before the Text assignments below.
			InitializeComponent();
			
			_toggleFinishSatin.Text = "Matte / Satin";
			_toggleFinishGlossy.Text = "Glossy";
			_toggleFinishAsk.Text = "AskCustomer";
		    BorderPanelVisible = false;
		}		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Properties
		/// <summary>
		/// Because the cast uses "as", this is null when Controller is not an IController. Every
		/// handler below dereferences it without a check, so a suitable controller must be attached
		/// before the view is activated or clicked.
		/// </summary>
		private IController MyController 
		{ 
			get { return Controller as IController; } 
		}
		#endregion

		#region UI generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelPrintFinish = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._toggleFinishSatin = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleFinishGlossy = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleFinishAsk = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.labelFinishSatin = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelFinishGlossy = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelFinishAsk = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelClearCaptionAskCustomer = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelWhiteBorder = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelBorderYes = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelBorderNo = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelBorderAsk = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._toggleBorderYes = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleBorderNo = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._toggleBorderAsk = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel5 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // labelPrintFinish
            // 
            this.labelPrintFinish.DatabaseKey = "labelPrintFinish";
            this.labelPrintFinish.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrintFinish.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
            this.labelPrintFinish.ForeColor = System.Drawing.Color.White;
            this.labelPrintFinish.IdentifierForControl = null;
            this.labelPrintFinish.Location = new System.Drawing.Point(222, 655);
            this.labelPrintFinish.Name = "labelPrintFinish";
            this.labelPrintFinish.Size = new System.Drawing.Size(454, 40);
            this.labelPrintFinish.StaticContentControl = true;
            this.labelPrintFinish.TabIndex = 24;
            this.labelPrintFinish.Text = "labelPrintFinish";
            this.labelPrintFinish.TextAlignLocked = false;
            this.labelPrintFinish.TextColorKey = null;
            this.labelPrintFinish.TextDatabaseKey = "labelPrintFinish";
            this.labelPrintFinish.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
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
            this._toggleFinishSatin.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this._toggleFinishSatin.Hilighted = false;
            this._toggleFinishSatin.IdentifierForControl = null;
            this._toggleFinishSatin.Location = new System.Drawing.Point(215, 696);
            this._toggleFinishSatin.Name = "_toggleFinishSatin";
            this._toggleFinishSatin.SecureLogging = false;
            this._toggleFinishSatin.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishSatin.StaticContentControl = true;
            this._toggleFinishSatin.TabIndex = 28;
            this._toggleFinishSatin.Text = null;
            this._toggleFinishSatin.TextAlignLocked = false;
            this._toggleFinishSatin.TextColorKey = null;
            this._toggleFinishSatin.TextDatabaseKey = null;
            this._toggleFinishSatin.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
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
            this._toggleFinishGlossy.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this._toggleFinishGlossy.Hilighted = false;
            this._toggleFinishGlossy.IdentifierForControl = null;
            this._toggleFinishGlossy.Location = new System.Drawing.Point(215, 776);
            this._toggleFinishGlossy.Name = "_toggleFinishGlossy";
            this._toggleFinishGlossy.SecureLogging = false;
            this._toggleFinishGlossy.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishGlossy.StaticContentControl = true;
            this._toggleFinishGlossy.TabIndex = 29;
            this._toggleFinishGlossy.Text = null;
            this._toggleFinishGlossy.TextAlignLocked = false;
            this._toggleFinishGlossy.TextColorKey = null;
            this._toggleFinishGlossy.TextDatabaseKey = null;
            this._toggleFinishGlossy.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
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
            this._toggleFinishAsk.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this._toggleFinishAsk.Hilighted = false;
            this._toggleFinishAsk.IdentifierForControl = null;
            this._toggleFinishAsk.Location = new System.Drawing.Point(215, 855);
            this._toggleFinishAsk.Name = "_toggleFinishAsk";
            this._toggleFinishAsk.SecureLogging = false;
            this._toggleFinishAsk.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishAsk.StaticContentControl = true;
            this._toggleFinishAsk.TabIndex = 30;
            this._toggleFinishAsk.Text = null;
            this._toggleFinishAsk.TextAlignLocked = false;
            this._toggleFinishAsk.TextColorKey = null;
            this._toggleFinishAsk.TextDatabaseKey = null;
            this._toggleFinishAsk.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this._toggleFinishAsk.TextMargin = 0;
            this._toggleFinishAsk.TextOpacity = ((byte)(255));
            this._toggleFinishAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishAsk.TextUseParentText = false;
            this._toggleFinishAsk.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishAsk.Click += new System.EventHandler(this._toggleFinishAsk_Click);
            // 
            // labelFinishSatin
            // 
            this.labelFinishSatin.DatabaseKey = "";
            this.labelFinishSatin.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelFinishSatin.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
            this.labelFinishSatin.ForeColor = System.Drawing.Color.White;
            this.labelFinishSatin.IdentifierForControl = null;
            this.labelFinishSatin.Location = new System.Drawing.Point(283, 706);
            this.labelFinishSatin.Name = "labelFinishSatin";
            this.labelFinishSatin.Size = new System.Drawing.Size(464, 40);
            this.labelFinishSatin.StaticContentControl = true;
            this.labelFinishSatin.TabIndex = 31;
            this.labelFinishSatin.Text = "Matte / Satin";
            this.labelFinishSatin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishSatin.TextAlignLocked = false;
            this.labelFinishSatin.TextColorKey = null;
            this.labelFinishSatin.TextDatabaseKey = "";
            this.labelFinishSatin.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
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
            this.labelFinishGlossy.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
            this.labelFinishGlossy.ForeColor = System.Drawing.Color.White;
            this.labelFinishGlossy.IdentifierForControl = null;
            this.labelFinishGlossy.Location = new System.Drawing.Point(283, 786);
            this.labelFinishGlossy.Name = "labelFinishGlossy";
            this.labelFinishGlossy.Size = new System.Drawing.Size(464, 40);
            this.labelFinishGlossy.StaticContentControl = true;
            this.labelFinishGlossy.TabIndex = 32;
            this.labelFinishGlossy.Text = "labelFinishGlossy";
            this.labelFinishGlossy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishGlossy.TextAlignLocked = false;
            this.labelFinishGlossy.TextColorKey = null;
            this.labelFinishGlossy.TextDatabaseKey = "labelFinishGlossy";
            this.labelFinishGlossy.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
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
            this.labelFinishAsk.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
            this.labelFinishAsk.ForeColor = System.Drawing.Color.White;
            this.labelFinishAsk.IdentifierForControl = null;
            this.labelFinishAsk.Location = new System.Drawing.Point(283, 865);
            this.labelFinishAsk.Name = "labelFinishAsk";
            this.labelFinishAsk.Size = new System.Drawing.Size(464, 40);
            this.labelFinishAsk.StaticContentControl = true;
            this.labelFinishAsk.TabIndex = 33;
            this.labelFinishAsk.Text = "labelFinishAsk";
            this.labelFinishAsk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishAsk.TextAlignLocked = false;
            this.labelFinishAsk.TextColorKey = null;
            this.labelFinishAsk.TextDatabaseKey = "labelFinishAsk";
            this.labelFinishAsk.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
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
            this.labelClearCaptionAskCustomer.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(0));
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
            this.labelClearCaptionAskCustomer.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(0));
            this.labelClearCaptionAskCustomer.TextMargin = 0;
            this.labelClearCaptionAskCustomer.TextOpacity = ((byte)(255));
            this.labelClearCaptionAskCustomer.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelClearCaptionAskCustomer.TextUseParentText = true;
            this.labelClearCaptionAskCustomer.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelWhiteBorder
            // 
            this.labelWhiteBorder.DatabaseKey = "labelWhiteBorder";
            this.labelWhiteBorder.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelWhiteBorder.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
            this.labelWhiteBorder.ForeColor = System.Drawing.Color.White;
            this.labelWhiteBorder.IdentifierForControl = null;
            this.labelWhiteBorder.Location = new System.Drawing.Point(222, 172);
            this.labelWhiteBorder.Name = "labelWhiteBorder";
            this.labelWhiteBorder.Size = new System.Drawing.Size(303, 40);
            this.labelWhiteBorder.StaticContentControl = true;
            this.labelWhiteBorder.TabIndex = 30;
            this.labelWhiteBorder.Text = "labelWhiteBorder";
            this.labelWhiteBorder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelWhiteBorder.TextAlignLocked = false;
            this.labelWhiteBorder.TextColorKey = null;
            this.labelWhiteBorder.TextDatabaseKey = "labelWhiteBorder";
            this.labelWhiteBorder.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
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
            this.labelBorderYes.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
            this.labelBorderYes.ForeColor = System.Drawing.Color.White;
            this.labelBorderYes.IdentifierForControl = null;
            this.labelBorderYes.Location = new System.Drawing.Point(283, 222);
            this.labelBorderYes.Name = "labelBorderYes";
            this.labelBorderYes.Size = new System.Drawing.Size(464, 40);
            this.labelBorderYes.StaticContentControl = true;
            this.labelBorderYes.TabIndex = 31;
            this.labelBorderYes.Text = "labelBorderYes";
            this.labelBorderYes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderYes.TextAlignLocked = false;
            this.labelBorderYes.TextColorKey = null;
            this.labelBorderYes.TextDatabaseKey = "labelBorderYes";
            this.labelBorderYes.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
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
            this.labelBorderNo.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
            this.labelBorderNo.ForeColor = System.Drawing.Color.White;
            this.labelBorderNo.IdentifierForControl = null;
            this.labelBorderNo.Location = new System.Drawing.Point(283, 302);
            this.labelBorderNo.Name = "labelBorderNo";
            this.labelBorderNo.Size = new System.Drawing.Size(464, 40);
            this.labelBorderNo.StaticContentControl = true;
            this.labelBorderNo.TabIndex = 32;
            this.labelBorderNo.Text = "labelBorderNo";
            this.labelBorderNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderNo.TextAlignLocked = false;
            this.labelBorderNo.TextColorKey = null;
            this.labelBorderNo.TextDatabaseKey = "labelBorderNo";
            this.labelBorderNo.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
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
            this.labelBorderAsk.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
            this.labelBorderAsk.ForeColor = System.Drawing.Color.White;
            this.labelBorderAsk.IdentifierForControl = null;
            this.labelBorderAsk.Location = new System.Drawing.Point(283, 381);
            this.labelBorderAsk.Name = "labelBorderAsk";
            this.labelBorderAsk.Size = new System.Drawing.Size(464, 40);
            this.labelBorderAsk.StaticContentControl = true;
            this.labelBorderAsk.TabIndex = 33;
            this.labelBorderAsk.Text = "labelBorderAsk";
            this.labelBorderAsk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderAsk.TextAlignLocked = false;
            this.labelBorderAsk.TextColorKey = null;
            this.labelBorderAsk.TextDatabaseKey = "labelBorderAsk";
            this.labelBorderAsk.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(16));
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
            this._toggleBorderYes.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this._toggleBorderYes.Hilighted = false;
            this._toggleBorderYes.IdentifierForControl = null;
            this._toggleBorderYes.Location = new System.Drawing.Point(215, 212);
            this._toggleBorderYes.Name = "_toggleBorderYes";
            this._toggleBorderYes.SecureLogging = false;
            this._toggleBorderYes.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderYes.StaticContentControl = true;
            this._toggleBorderYes.TabIndex = 34;
            this._toggleBorderYes.Text = "_toggleBorderYes";
            this._toggleBorderYes.TextAlignLocked = false;
            this._toggleBorderYes.TextColorKey = null;
            this._toggleBorderYes.TextDatabaseKey = null;
            this._toggleBorderYes.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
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
            this._toggleBorderNo.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this._toggleBorderNo.Hilighted = false;
            this._toggleBorderNo.IdentifierForControl = null;
            this._toggleBorderNo.Location = new System.Drawing.Point(215, 292);
            this._toggleBorderNo.Name = "_toggleBorderNo";
            this._toggleBorderNo.SecureLogging = false;
            this._toggleBorderNo.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderNo.StaticContentControl = true;
            this._toggleBorderNo.TabIndex = 35;
            this._toggleBorderNo.Text = "_toggleBorderNo";
            this._toggleBorderNo.TextAlignLocked = false;
            this._toggleBorderNo.TextColorKey = null;
            this._toggleBorderNo.TextDatabaseKey = null;
            this._toggleBorderNo.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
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
            this._toggleBorderAsk.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this._toggleBorderAsk.Hilighted = false;
            this._toggleBorderAsk.IdentifierForControl = null;
            this._toggleBorderAsk.Location = new System.Drawing.Point(215, 371);
            this._toggleBorderAsk.Name = "_toggleBorderAsk";
            this._toggleBorderAsk.SecureLogging = false;
            this._toggleBorderAsk.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderAsk.StaticContentControl = true;
            this._toggleBorderAsk.TabIndex = 40;
            this._toggleBorderAsk.Text = "_toggleBorderAsk";
            this._toggleBorderAsk.TextAlignLocked = false;
            this._toggleBorderAsk.TextColorKey = null;
            this._toggleBorderAsk.TextDatabaseKey = null;
            this._toggleBorderAsk.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this._toggleBorderAsk.TextMargin = 0;
            this._toggleBorderAsk.TextOpacity = ((byte)(255));
            this._toggleBorderAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderAsk.TextUseParentText = false;
            this._toggleBorderAsk.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderAsk.Click += new System.EventHandler(this._toggleBorderAsk_Click);
            // 
            // borderPanel2
            // 
            this.borderPanel2.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel2.Location = new System.Drawing.Point(201, 564);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(610, 3);
            this.borderPanel2.TabIndex = 47;
            // 
            // borderPanel5
            // 
            this.borderPanel5.DatabaseKey = "Setup.VerticalLine";
            this.borderPanel5.Location = new System.Drawing.Point(808, 132);
            this.borderPanel5.Name = "borderPanel5";
            this.borderPanel5.Size = new System.Drawing.Size(3, 912);
            this.borderPanel5.TabIndex = 50;
            // 
            // FormHubAndSpokeThermalOptionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.borderPanel5);
            this.Controls.Add(this.borderPanel2);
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
            this.Name = "FormHubAndSpokeThermalOptionsXL";
            this.Text = "FormSetupThermalOptions";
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
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this.borderPanel5, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#region IKioskActionSettings
		/// <summary>
		/// The action button is shown on every activation, with the Done graphic and the Save text
		/// key.
		/// </summary>
		public bool ActionVisible { get { return true; } }
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
        public string ActionTextKey { get { return "Navigate.Save"; } }
		#endregion

		#region IKioskViewTransition
		public void KioskViewActivated()
		{
			// The controller is told the form is being entered before its PrintFinishing,
			// WhiteBorder and group-visibility values are read.
			MyController.EnteringForm();
			
			// Each group is handled separately. A hidden group has its toggles and labels hidden
			// and its value is not read.
			if (!MyController.ShouldShowControlGroup(SettingType.Finish))
				HidePrintFinishControls();
			else
				UpdatePrintFinishChoice(MyController.PrintFinishing);

            if (!MyController.ShouldShowControlGroup(SettingType.Border))
                HideWhiteBorderControls();
            else
                UpdateWhiteBorderChoice(MyController.WhiteBorder);
		}		
		#endregion

		#region Handle Actions
		public override void HandleAction() 
		{
			// Settings are saved first, then the controller is told the form is being left, and
			// only then does the base class handle the action.
			MyController.SaveSettings();
			MyController.LeavingForm();
			base.HandleAction();
		}
        #endregion

        #region KioskFormBaseXL Overrides
        protected override bool PromptForVerify()
        {
            // The controller's SettingsChanged flag is passed back as the answer to whether a
            // verify prompt is needed.
            return MyController.SettingsChanged;
        }
        #endregion

		#region Helper Methods
		/// <summary>
		/// Makes the whole group visible again, since HidePrintFinishControls may have hidden it on
		/// an earlier activation. It then checks the toggle whose value matches.
		/// </summary>
		private void UpdatePrintFinishChoice(string finish)
		{
			//Reset Controls
			this._toggleFinishAsk.Visible = true;
			this._toggleFinishGlossy.Visible = true;
			this._toggleFinishSatin.Visible = true;
			
			this.labelPrintFinish.Visible = true;
			this.labelFinishAsk.Visible = true;
			this.labelFinishGlossy.Visible = true;
			this.labelFinishSatin.Visible = true;

			//Update value
			this._toggleFinishGlossy.Checked = ("Glossy" == finish);
			this._toggleFinishSatin.Checked = ("Satin" == finish);
			this._toggleFinishAsk.Checked = ("AskCustomer" == finish);
		}

        /// <summary>
        /// This mirrors UpdatePrintFinishChoice for the border group. It matches "Yes", "No" and
        /// "AskCustomer", and any other value leaves no toggle checked.
        /// </summary>
        private void UpdateWhiteBorderChoice(string border)
        {
            //Reset Controls
            this._toggleBorderAsk.Visible = true;
            this._toggleBorderNo.Visible = true;
            this._toggleBorderYes.Visible = true;

            this.labelBorderAsk.Visible = true;
            this.labelBorderNo.Visible = true;
            this.labelBorderYes.Visible = true;

            this.labelWhiteBorder.Visible = true;
            
	        //Update value
            this._toggleBorderAsk.Checked = ("AskCustomer" == border);
            this._toggleBorderNo.Checked = ("No" == border);
            this._toggleBorderYes.Checked = ("Yes" == border);
		}

		/// <summary>
		/// This is the counterpart of UpdatePrintFinishChoice, and it hides the heading label as
		/// well as the options.
		/// </summary>
		private void HidePrintFinishControls()
		{
			//Reset Controls
			this._toggleFinishAsk.Visible = false;
			this._toggleFinishGlossy.Visible = false;
			this._toggleFinishSatin.Visible = false;
			
			this.labelPrintFinish.Visible = false;
			this.labelFinishAsk.Visible = false;
			this.labelFinishGlossy.Visible = false;
			this.labelFinishSatin.Visible = false;
		}

        private void HideWhiteBorderControls()
        {
            //Reset Controls
            this._toggleBorderAsk.Visible = false;
            this._toggleBorderNo.Visible = false;
            this._toggleBorderYes.Visible = false;

            this.labelBorderAsk.Visible = false;
            this.labelBorderNo.Visible = false;
            this.labelBorderYes.Visible = false;

            this.labelWhiteBorder.Visible = false;
        }
		#endregion

		#region Button Click Methods
		/// <summary>
		/// The ImageToggleButtons are not grouped, so each click handler clears the other two
		/// toggles itself to keep exactly one checked.
		/// </summary>
		private void _toggleFinishSatin_Click(object sender, EventArgs e)
		{
            _toggleFinishSatin.Checked = true;
			_toggleFinishGlossy.Checked = false;
			_toggleFinishAsk.Checked = false;

			// These strings must stay the same as the ones compared in UpdatePrintFinishChoice.
			// Otherwise the choice would not show as checked on the next activation. The value
			// reaches storage only when HandleAction calls SaveSettings.
			MyController.PrintFinishing = "Satin";
        }

        private void _toggleFinishGlossy_Click(object sender, EventArgs e)
        {
			_toggleFinishSatin.Checked = false;
            _toggleFinishGlossy.Checked = true;
			_toggleFinishAsk.Checked = false;

			MyController.PrintFinishing = "Glossy";
		}

		private void _toggleFinishAsk_Click(object sender, EventArgs e)
		{
			_toggleFinishSatin.Checked = false;
			_toggleFinishGlossy.Checked = false;
			_toggleFinishAsk.Checked = true;

			MyController.PrintFinishing = "AskCustomer";
        }

		/// <summary>
		/// The border handlers follow the same one-checked rule as the finish handlers.
		/// </summary>
		private void _toggleBorderYes_Click(object sender, EventArgs e)
		{
            _toggleBorderYes.Checked = true;
			_toggleBorderNo.Checked = false;
			_toggleBorderAsk.Checked = false;
            // "Yes", "No" and "AskCustomer" are the values UpdateWhiteBorderChoice matches when
            // the view is activated again.
            MyController.WhiteBorder = "Yes";
		}

		private void _toggleBorderNo_Click(object sender, EventArgs e)
		{
            _toggleBorderYes.Checked = false;
			_toggleBorderNo.Checked = true;
			_toggleBorderAsk.Checked = false;
            MyController.WhiteBorder = "No";
		}

		private void _toggleBorderAsk_Click(object sender, EventArgs e)
		{
			_toggleBorderYes.Checked = false;
			_toggleBorderNo.Checked = false;
            _toggleBorderAsk.Checked = true;
			MyController.WhiteBorder = "AskCustomer";
        }
		#endregion
	}
}
