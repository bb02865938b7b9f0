/*
 * Setup screen for a kiosk that lays out checkboxes, spin buttons and number fields for what
 * happens when an order starts printing, with text drawn from database keys. When the view is
 * activated, it forwards to its controller's EnteringForm. In debug mode with no controller
 * attached, a lazily created DummyController stands in. It also reports a visible action button
 * whose graphic and text are fixed keys.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Printer;
using Velneto.PM.SaveLoadSettings;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Config;
using Velneto.PM.ModuleSupport;


namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	public class FormPrintReleaseStartingPrintsOptions : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger = null;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel headerLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox horzLine;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel movieLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton movieToggle;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton trigger1Down;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton trigger1Up;
		private Velneto.RetailPlatform.Gui.WinForm.TextField triggerQty1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton imageToggleButton1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton imageToggleButton2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButton1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButton2;
		private Velneto.RetailPlatform.Gui.WinForm.TextField textField1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel4;

		#region Controller Interface

		/// <summary>
		/// The only call this form makes on its controller, through MyController, when the view is
		/// activated.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
		}

		/// <summary>
		/// Empty controller built with a null navigator. It lets the form run in debug mode without
		/// a real controller; its EnteringForm does nothing.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			public DummyController(Navigator navigator) : base(navigator){}
			public void EnteringForm(){}
			/// <summary>
			/// Returns the default value of ViewChange, so it never asks for a view change of its
			/// own.
			/// </summary>
			public ViewChange ShouldShowForm(){ return default(ViewChange); }
		}

		private DummyController _dummy = null;
		/// <summary>
		/// Resolves the controller the form talks to. The dummy is created once and reused, and
		/// only when no controller is set and DebugMode is true.
		/// </summary>
		private IController MyController
		{
			get
			{
				if (Controller == null && DebugMode == true)
				{
					if (_dummy == null)
						_dummy = new DummyController(null);
					return _dummy;
				}
				// The as cast yields null when the attached controller does not implement
				// IController.
				return Controller as IController;
			}
		}

		#endregion

		public FormPrintReleaseStartingPrintsOptions(ViewSettings viewSettings) : base(viewSettings) 
		{
			// Creates and places every child control before the logger is set up.
			InitializeComponent();
			_logger = new LoggingHelper("FormPrintReleaseStartingPrintsOptions");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here, and only on an explicit dispose.
			if( disposing && components != null )
			{
				components.Dispose();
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
            this.headerLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.horzLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.movieLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.movieToggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.trigger1Down = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.trigger1Up = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.triggerQty1 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageToggleButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageToggleButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imageButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textField1 = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            this.headerLabel.DatabaseKey = "FormPrintReleaseStartingPrintsOptions.Header";
            this.headerLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.headerLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.headerLabel.ForeColor = System.Drawing.Color.White;
            this.headerLabel.Location = new System.Drawing.Point(16, 96);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(632, 48);
            this.headerLabel.TabIndex = 26;
            this.headerLabel.Text = "When starting to print an order";
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.headerLabel.TextAlignLocked = false;
            this.headerLabel.TextColorKey = null;
            this.headerLabel.TextDatabaseKey = "FormPrintReleaseStartingPrintsOptions.Header";
            this.headerLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.headerLabel.TextMargin = 0;
            this.headerLabel.TextOpacity = 255;
            this.headerLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.headerLabel.TextUseParentText = true;
            this.headerLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // horzLine
            // 
            this.horzLine.DatabaseKey = "Common.DividerLine";
            this.horzLine.Location = new System.Drawing.Point(16, 152);
            this.horzLine.Name = "horzLine";
            this.horzLine.Size = new System.Drawing.Size(649, 3);
            this.horzLine.TabIndex = 69;
            // 
            // movieLabel
            // 
            this.movieLabel.DatabaseKey = "FormPrintReleaseStartingPrintsOptions.ShowRemovePrints";
            this.movieLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.movieLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.movieLabel.ForeColor = System.Drawing.Color.White;
            this.movieLabel.Location = new System.Drawing.Point(80, 176);
            this.movieLabel.Name = "movieLabel";
            this.movieLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.movieLabel.Size = new System.Drawing.Size(559, 46);
            this.movieLabel.TabIndex = 70;
            this.movieLabel.Text = "Show Remove Prints dialog if printer trays are not empty";
            this.movieLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.movieLabel.TextAlignLocked = false;
            this.movieLabel.TextColorKey = null;
            this.movieLabel.TextDatabaseKey = "FormPrintReleaseStartingPrintsOptions.ShowRemovePrints";
            this.movieLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.movieLabel.TextMargin = 0;
            this.movieLabel.TextOpacity = 255;
            this.movieLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.movieLabel.TextUseParentText = true;
            this.movieLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // movieToggle
            // 
            this.movieToggle.Checked = false;
            this.movieToggle.DatabaseKey = "Setup.CheckboxSmall";
            this.movieToggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.movieToggle.Hilighted = false;
            this.movieToggle.Location = new System.Drawing.Point(16, 168);
            this.movieToggle.Name = "movieToggle";
            this.movieToggle.Size = new System.Drawing.Size(55, 55);
            this.movieToggle.TabIndex = 71;
            this.movieToggle.TextAlignLocked = false;
            this.movieToggle.TextColorKey = null;
            this.movieToggle.TextDatabaseKey = null;
            this.movieToggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.movieToggle.TextMargin = 0;
            this.movieToggle.TextOpacity = 255;
            this.movieToggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.movieToggle.TextUseParentText = false;
            this.movieToggle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormPrintReleaseStartingPrintsOptions.DismissAfter";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.Location = new System.Drawing.Point(80, 240);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.transparentLabel1.Size = new System.Drawing.Size(280, 46);
            this.transparentLabel1.TabIndex = 72;
            this.transparentLabel1.Text = "Dismiss after (seconds)";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormPrintReleaseStartingPrintsOptions.DismissAfter";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // trigger1Down
            // 
            this.trigger1Down.AutoClickEnabled = true;
            this.trigger1Down.AutoClicksPerSecond = 10F;
            this.trigger1Down.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
            this.trigger1Down.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.trigger1Down.Hilighted = false;
            this.trigger1Down.Location = new System.Drawing.Point(472, 272);
            this.trigger1Down.Name = "trigger1Down";
            this.trigger1Down.Size = new System.Drawing.Size(67, 38);
            this.trigger1Down.TabIndex = 121;
            this.trigger1Down.TextAlignLocked = false;
            this.trigger1Down.TextColorKey = null;
            this.trigger1Down.TextDatabaseKey = null;
            this.trigger1Down.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.trigger1Down.TextMargin = 0;
            this.trigger1Down.TextOpacity = 255;
            this.trigger1Down.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trigger1Down.TextUseParentText = false;
            this.trigger1Down.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // trigger1Up
            // 
            this.trigger1Up.AutoClickEnabled = true;
            this.trigger1Up.AutoClicksPerSecond = 10F;
            this.trigger1Up.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
            this.trigger1Up.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.trigger1Up.Hilighted = false;
            this.trigger1Up.Location = new System.Drawing.Point(472, 232);
            this.trigger1Up.Name = "trigger1Up";
            this.trigger1Up.Size = new System.Drawing.Size(67, 38);
            this.trigger1Up.TabIndex = 120;
            this.trigger1Up.TextAlignLocked = false;
            this.trigger1Up.TextColorKey = null;
            this.trigger1Up.TextDatabaseKey = null;
            this.trigger1Up.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.trigger1Up.TextMargin = 0;
            this.trigger1Up.TextOpacity = 255;
            this.trigger1Up.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trigger1Up.TextUseParentText = false;
            this.trigger1Up.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // triggerQty1
            // 
            this.triggerQty1.DatabaseKey = "Setup.LongTextField";
            this.triggerQty1.ForeColor = System.Drawing.Color.White;
            this.triggerQty1.Location = new System.Drawing.Point(368, 248);
            this.triggerQty1.Name = "triggerQty1";
            this.triggerQty1.Size = new System.Drawing.Size(96, 40);
            this.triggerQty1.TabIndex = 119;
            this.triggerQty1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.triggerQty1.TextAlignLocked = false;
            this.triggerQty1.TextColorKey = null;
            this.triggerQty1.TextDatabaseKey = null;
            this.triggerQty1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Headline;
            this.triggerQty1.TextMargin = 0;
            this.triggerQty1.TextOpacity = 255;
            this.triggerQty1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.triggerQty1.TextUseParentText = true;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "FormPrintReleaseStartingPrintsOptions.ShowStartingPrints";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.Location = new System.Drawing.Point(80, 320);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.transparentLabel2.Size = new System.Drawing.Size(559, 46);
            this.transparentLabel2.TabIndex = 122;
            this.transparentLabel2.Text = "Show Starting Order dialog";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "FormPrintReleaseStartingPrintsOptions.ShowStartingPrints";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = 255;
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageToggleButton1
            // 
            this.imageToggleButton1.Checked = false;
            this.imageToggleButton1.DatabaseKey = "Setup.CheckboxSmall";
            this.imageToggleButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.imageToggleButton1.Hilighted = false;
            this.imageToggleButton1.Location = new System.Drawing.Point(16, 312);
            this.imageToggleButton1.Name = "imageToggleButton1";
            this.imageToggleButton1.Size = new System.Drawing.Size(55, 55);
            this.imageToggleButton1.TabIndex = 123;
            this.imageToggleButton1.TextAlignLocked = false;
            this.imageToggleButton1.TextColorKey = null;
            this.imageToggleButton1.TextDatabaseKey = null;
            this.imageToggleButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.imageToggleButton1.TextMargin = 0;
            this.imageToggleButton1.TextOpacity = 255;
            this.imageToggleButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton1.TextUseParentText = false;
            this.imageToggleButton1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormPrintReleaseStartingPrintsOptions.IfNotCurrent";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.Location = new System.Drawing.Point(136, 392);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.transparentLabel3.Size = new System.Drawing.Size(559, 46);
            this.transparentLabel3.TabIndex = 124;
            this.transparentLabel3.Text = "But not if the order belongs to the current user";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormPrintReleaseStartingPrintsOptions.IfNotCurrent";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageToggleButton2
            // 
            this.imageToggleButton2.Checked = false;
            this.imageToggleButton2.DatabaseKey = "Setup.CheckboxSmall";
            this.imageToggleButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.imageToggleButton2.Hilighted = false;
            this.imageToggleButton2.Location = new System.Drawing.Point(72, 384);
            this.imageToggleButton2.Name = "imageToggleButton2";
            this.imageToggleButton2.Size = new System.Drawing.Size(55, 55);
            this.imageToggleButton2.TabIndex = 125;
            this.imageToggleButton2.TextAlignLocked = false;
            this.imageToggleButton2.TextColorKey = null;
            this.imageToggleButton2.TextDatabaseKey = null;
            this.imageToggleButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.imageToggleButton2.TextMargin = 0;
            this.imageToggleButton2.TextOpacity = 255;
            this.imageToggleButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageToggleButton2.TextUseParentText = false;
            this.imageToggleButton2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageButton1
            // 
            this.imageButton1.AutoClickEnabled = true;
            this.imageButton1.AutoClicksPerSecond = 10F;
            this.imageButton1.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
            this.imageButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.imageButton1.Hilighted = false;
            this.imageButton1.Location = new System.Drawing.Point(472, 496);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Size = new System.Drawing.Size(67, 38);
            this.imageButton1.TabIndex = 129;
            this.imageButton1.TextAlignLocked = false;
            this.imageButton1.TextColorKey = null;
            this.imageButton1.TextDatabaseKey = null;
            this.imageButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.imageButton1.TextMargin = 0;
            this.imageButton1.TextOpacity = 255;
            this.imageButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButton1.TextUseParentText = false;
            this.imageButton1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageButton2
            // 
            this.imageButton2.AutoClickEnabled = true;
            this.imageButton2.AutoClicksPerSecond = 10F;
            this.imageButton2.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
            this.imageButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.imageButton2.Hilighted = false;
            this.imageButton2.Location = new System.Drawing.Point(472, 456);
            this.imageButton2.Name = "imageButton2";
            this.imageButton2.Size = new System.Drawing.Size(67, 38);
            this.imageButton2.TabIndex = 128;
            this.imageButton2.TextAlignLocked = false;
            this.imageButton2.TextColorKey = null;
            this.imageButton2.TextDatabaseKey = null;
            this.imageButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonMessage;
            this.imageButton2.TextMargin = 0;
            this.imageButton2.TextOpacity = 255;
            this.imageButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButton2.TextUseParentText = false;
            this.imageButton2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // textField1
            // 
            this.textField1.DatabaseKey = "Setup.LongTextField";
            this.textField1.ForeColor = System.Drawing.Color.White;
            this.textField1.Location = new System.Drawing.Point(368, 472);
            this.textField1.Name = "textField1";
            this.textField1.Size = new System.Drawing.Size(96, 40);
            this.textField1.TabIndex = 127;
            this.textField1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textField1.TextAlignLocked = false;
            this.textField1.TextColorKey = null;
            this.textField1.TextDatabaseKey = null;
            this.textField1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Headline;
            this.textField1.TextMargin = 0;
            this.textField1.TextOpacity = 255;
            this.textField1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textField1.TextUseParentText = true;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = "FormPrintReleaseStartingPrintsOptions.DismissAfter";
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.Location = new System.Drawing.Point(80, 464);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.transparentLabel4.Size = new System.Drawing.Size(280, 46);
            this.transparentLabel4.TabIndex = 126;
            this.transparentLabel4.Text = "Dismiss after (seconds)";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "FormPrintReleaseStartingPrintsOptions.DismissAfter";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = 255;
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormPrintReleaseStartingPrintsOptions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.imageButton1);
            this.Controls.Add(this.imageButton2);
            this.Controls.Add(this.textField1);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.imageToggleButton2);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.imageToggleButton1);
            this.Controls.Add(this.trigger1Down);
            this.Controls.Add(this.trigger1Up);
            this.Controls.Add(this.triggerQty1);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.movieLabel);
            this.Controls.Add(this.movieToggle);
            this.Controls.Add(this.horzLine);
            this.Controls.Add(this.headerLabel);
            this.MessageTextKey = "What would you like the kiosk to do when it is about to begin printing an order?";
            this.Name = "FormPrintReleaseStartingPrintsOptions";
            this.ShowInTaskbar = false;
            this.Text = "FormPrintReleaseDialogOptions";
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.horzLine, 0);
            this.Controls.SetChildIndex(this.movieToggle, 0);
            this.Controls.SetChildIndex(this.movieLabel, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.triggerQty1, 0);
            this.Controls.SetChildIndex(this.trigger1Up, 0);
            this.Controls.SetChildIndex(this.trigger1Down, 0);
            this.Controls.SetChildIndex(this.imageToggleButton1, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.imageToggleButton2, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.textField1, 0);
            this.Controls.SetChildIndex(this.imageButton2, 0);
            this.Controls.SetChildIndex(this.imageButton1, 0);
            this.ResumeLayout(false);

        }
		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// Called on activation; goes through MyController, so in debug mode with no controller it
		/// reaches the dummy's no-op.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
		}

		#endregion

		#region IKioskActionSettings Members

		/// <summary>
		/// Always shows the action button, with the fixed keys below for its graphic and text.
		/// </summary>
		public bool ActionVisible
		{
			get { return true; }
		}
		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; } 
		}
		public string ActionTextKey
		{
			get { return "Navigate.Save"; }
		}

		#endregion

    }
}
