/*
 * A kiosk setup screen for editing up to five custom receipt text values. When the view is
 * activated it reads each value from the controller, along with one shared maximum length and a
 * visibility flag for each of fields 2 to 5. The button beside each field opens an on-screen
 * keyboard, and the result is written back into that text box. The text boxes hold the only
 * working copy of the values: HandleAction and PromptForVerify both push all five into the
 * controller before asking it whether anything changed. HandleAction then also saves.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.Receipt
{
	/// <summary>
	/// Form View for the Form Receipt Custom Information form.
	/// </summary>
	public class FormReceiptCustomInfoXL : SetupKioskFormBaseXL,
		IKioskViewTransition,
		IKioskActionSettings
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Local reference to LoggingHelper, initialized in the constructor.
		/// </summary>
		private LoggingHelper _logger = null;		
		private TransparentLabel titleTextLabel;
		private TransparentLabel customText1Label;
		private TransparentLabel customText2Label;
		private TransparentLabel customText3Label;
		private TransparentLabel customText4Label;
		private TransparentLabel customText5Label;
		private System.Windows.Forms.TextBox customText1;
		private System.Windows.Forms.TextBox customText2;
		private System.Windows.Forms.TextBox customText3;
		private System.Windows.Forms.TextBox customText4;
		private System.Windows.Forms.TextBox customText5;
		private ImageButton customText1Btn;
		private ImageButton customText2Btn;
		private ImageButton customText3Btn;
		private ImageButton customText4Btn;
		private ImageButton customText5Btn;
		private ImageBox horizRule;

		/// <summary>
		/// The 'as' cast yields null when the controller is missing or does not implement
		/// FormReceiptCustomInfo.IController. HandleAction and PromptForVerify check for that case;
		/// KioskViewActivated and the click handlers use it directly.
		/// </summary>
		private FormReceiptCustomInfo.IController MyController
		{
			get { return this.Controller as FormReceiptCustomInfo.IController; }
		}

		public FormReceiptCustomInfoXL( ViewSettings viewSettings ) : base( viewSettings )
		{
			// This must run first. It creates titleTextLabel, which the heading override below
			// writes to. It also sets the designer default MessageTextKey, which would otherwise
			// overwrite the navigator's value.
			InitializeComponent();
			_logger = new LoggingHelper("FormReceiptCustomInfo");

			try
			{
				// An attribute that is missing or empty keeps the designer key. Any exception
				// while reading attributes is caught and ignored, so the form still opens with its
				// default texts.
				string messageText = viewSettings.Navigator.GetAttribute("MessageText", "");
				if (messageText != null && messageText.Length > 0)
				{
					this.MessageTextKey = messageText;
				}
				
				string headingText = viewSettings.Navigator.GetAttribute("HeadingText", "");
				if (headingText != null && headingText.Length > 0)
				{
					this.titleTextLabel.TextDatabaseKey = headingText;
				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.titleTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText1 = new System.Windows.Forms.TextBox();
            this.customText2 = new System.Windows.Forms.TextBox();
            this.customText3 = new System.Windows.Forms.TextBox();
            this.customText4 = new System.Windows.Forms.TextBox();
            this.customText5 = new System.Windows.Forms.TextBox();
            this.customText1Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.customText2Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.customText3Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.customText4Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.customText5Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.horizRule = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // titleTextLabel
            // 
            this.titleTextLabel.DatabaseKey = "FormReceiptCustomInfo.titleTextLabel";
            this.titleTextLabel.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold);
            this.titleTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.titleTextLabel.ForeColor = System.Drawing.Color.White;
            this.titleTextLabel.IdentifierForControl = null;
            this.titleTextLabel.Location = new System.Drawing.Point(52, 99);
            this.titleTextLabel.Name = "titleTextLabel";
            this.titleTextLabel.Size = new System.Drawing.Size(1190, 53);
            this.titleTextLabel.StaticContentControl = true;
            this.titleTextLabel.TabIndex = 0;
            this.titleTextLabel.Text = "titleTextLabel";
            this.titleTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.titleTextLabel.TextAlignLocked = false;
            this.titleTextLabel.TextColorKey = null;
            this.titleTextLabel.TextDatabaseKey = "FormReceiptCustomInfo.titleTextLabel";
            this.titleTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.titleTextLabel.TextMargin = 0;
            this.titleTextLabel.TextOpacity = 255;
            this.titleTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.titleTextLabel.TextUseParentText = true;
            this.titleTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText1Label
            // 
            this.customText1Label.DatabaseKey = "FormReceiptCustomInfo.customText1Label";
            this.customText1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText1Label.ForeColor = System.Drawing.Color.White;
            this.customText1Label.IdentifierForControl = null;
            this.customText1Label.Location = new System.Drawing.Point(55, 188);
            this.customText1Label.Name = "customText1Label";
            this.customText1Label.Size = new System.Drawing.Size(508, 24);
            this.customText1Label.StaticContentControl = true;
            this.customText1Label.TabIndex = 0;
            this.customText1Label.Text = "customText1Label";
            this.customText1Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText1Label.TextAlignLocked = false;
            this.customText1Label.TextColorKey = null;
            this.customText1Label.TextDatabaseKey = "FormReceiptCustomInfo.customText1Label";
            this.customText1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText1Label.TextMargin = 0;
            this.customText1Label.TextOpacity = 255;
            this.customText1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText1Label.TextUseParentText = true;
            this.customText1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText2Label
            // 
            this.customText2Label.DatabaseKey = "FormReceiptCustomInfo.customText2Label";
            this.customText2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText2Label.ForeColor = System.Drawing.Color.White;
            this.customText2Label.IdentifierForControl = null;
            this.customText2Label.Location = new System.Drawing.Point(55, 306);
            this.customText2Label.Name = "customText2Label";
            this.customText2Label.Size = new System.Drawing.Size(508, 24);
            this.customText2Label.StaticContentControl = true;
            this.customText2Label.TabIndex = 0;
            this.customText2Label.Text = "customText2Label";
            this.customText2Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText2Label.TextAlignLocked = false;
            this.customText2Label.TextColorKey = null;
            this.customText2Label.TextDatabaseKey = "FormReceiptCustomInfo.customText2Label";
            this.customText2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText2Label.TextMargin = 0;
            this.customText2Label.TextOpacity = 255;
            this.customText2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText2Label.TextUseParentText = true;
            this.customText2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText3Label
            // 
            this.customText3Label.DatabaseKey = "FormReceiptCustomInfo.customText3Label";
            this.customText3Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText3Label.ForeColor = System.Drawing.Color.White;
            this.customText3Label.IdentifierForControl = null;
            this.customText3Label.Location = new System.Drawing.Point(55, 423);
            this.customText3Label.Name = "customText3Label";
            this.customText3Label.Size = new System.Drawing.Size(508, 24);
            this.customText3Label.StaticContentControl = true;
            this.customText3Label.TabIndex = 0;
            this.customText3Label.Text = "customText3Label";
            this.customText3Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText3Label.TextAlignLocked = false;
            this.customText3Label.TextColorKey = null;
            this.customText3Label.TextDatabaseKey = "FormReceiptCustomInfo.customText3Label";
            this.customText3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText3Label.TextMargin = 0;
            this.customText3Label.TextOpacity = 255;
            this.customText3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText3Label.TextUseParentText = true;
            this.customText3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText4Label
            // 
            this.customText4Label.DatabaseKey = "FormReceiptCustomInfo.customText4Label";
            this.customText4Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText4Label.ForeColor = System.Drawing.Color.White;
            this.customText4Label.IdentifierForControl = null;
            this.customText4Label.Location = new System.Drawing.Point(55, 541);
            this.customText4Label.Name = "customText4Label";
            this.customText4Label.Size = new System.Drawing.Size(508, 24);
            this.customText4Label.StaticContentControl = true;
            this.customText4Label.TabIndex = 0;
            this.customText4Label.Text = "customText4Label";
            this.customText4Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText4Label.TextAlignLocked = false;
            this.customText4Label.TextColorKey = null;
            this.customText4Label.TextDatabaseKey = "FormReceiptCustomInfo.customText4Label";
            this.customText4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText4Label.TextMargin = 0;
            this.customText4Label.TextOpacity = 255;
            this.customText4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText4Label.TextUseParentText = true;
            this.customText4Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText5Label
            // 
            this.customText5Label.DatabaseKey = "FormReceiptCustomInfo.customText5Label";
            this.customText5Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText5Label.ForeColor = System.Drawing.Color.White;
            this.customText5Label.IdentifierForControl = null;
            this.customText5Label.Location = new System.Drawing.Point(55, 659);
            this.customText5Label.Name = "customText5Label";
            this.customText5Label.Size = new System.Drawing.Size(508, 24);
            this.customText5Label.StaticContentControl = true;
            this.customText5Label.TabIndex = 0;
            this.customText5Label.Text = "customText5Label";
            this.customText5Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText5Label.TextAlignLocked = false;
            this.customText5Label.TextColorKey = null;
            this.customText5Label.TextDatabaseKey = "FormReceiptCustomInfo.customText5Label";
            this.customText5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticTextControl;
            this.customText5Label.TextMargin = 0;
            this.customText5Label.TextOpacity = 255;
            this.customText5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText5Label.TextUseParentText = true;
            this.customText5Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText1
            // 
            this.customText1.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.customText1.Location = new System.Drawing.Point(55, 219);
            this.customText1.Name = "customText1";
            this.customText1.Size = new System.Drawing.Size(610, 40);
            this.customText1.TabIndex = 0;
            // 
            // customText2
            // 
            this.customText2.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.customText2.Location = new System.Drawing.Point(55, 337);
            this.customText2.Name = "customText2";
            this.customText2.Size = new System.Drawing.Size(610, 40);
            this.customText2.TabIndex = 0;
            // 
            // customText3
            // 
            this.customText3.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.customText3.Location = new System.Drawing.Point(55, 454);
            this.customText3.Name = "customText3";
            this.customText3.Size = new System.Drawing.Size(610, 40);
            this.customText3.TabIndex = 0;
            // 
            // customText4
            // 
            this.customText4.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.customText4.Location = new System.Drawing.Point(55, 572);
            this.customText4.Name = "customText4";
            this.customText4.Size = new System.Drawing.Size(610, 40);
            this.customText4.TabIndex = 0;
            // 
            // customText5
            // 
            this.customText5.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.customText5.Location = new System.Drawing.Point(55, 689);
            this.customText5.Name = "customText5";
            this.customText5.Size = new System.Drawing.Size(610, 40);
            this.customText5.TabIndex = 0;
            // 
            // customText1Btn
            // 
            this.customText1Btn.DatabaseKey = "TED.Button";
            this.customText1Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText1Btn.Hilighted = false;
            this.customText1Btn.IdentifierForControl = null;
            this.customText1Btn.Location = new System.Drawing.Point(710, 200);
            this.customText1Btn.Name = "customText1Btn";
            this.customText1Btn.SecureLogging = false;
            this.customText1Btn.Size = new System.Drawing.Size(79, 79);
            this.customText1Btn.StaticContentControl = true;
            this.customText1Btn.TabIndex = 5;
            this.customText1Btn.TabStop = false;
            this.customText1Btn.Text = null;
            this.customText1Btn.TextAlignLocked = false;
            this.customText1Btn.TextColorKey = null;
            this.customText1Btn.TextDatabaseKey = null;
            this.customText1Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText1Btn.TextMargin = 0;
            this.customText1Btn.TextOpacity = 255;
            this.customText1Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText1Btn.TextUseParentText = false;
            this.customText1Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText1Btn.Click += new System.EventHandler(this.customText1Btn_Click);
            // 
            // customText2Btn
            // 
            this.customText2Btn.DatabaseKey = "TED.Button";
            this.customText2Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText2Btn.Hilighted = false;
            this.customText2Btn.IdentifierForControl = null;
            this.customText2Btn.Location = new System.Drawing.Point(710, 316);
            this.customText2Btn.Name = "customText2Btn";
            this.customText2Btn.SecureLogging = false;
            this.customText2Btn.Size = new System.Drawing.Size(79, 79);
            this.customText2Btn.StaticContentControl = true;
            this.customText2Btn.TabIndex = 5;
            this.customText2Btn.TabStop = false;
            this.customText2Btn.Text = null;
            this.customText2Btn.TextAlignLocked = false;
            this.customText2Btn.TextColorKey = null;
            this.customText2Btn.TextDatabaseKey = null;
            this.customText2Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText2Btn.TextMargin = 0;
            this.customText2Btn.TextOpacity = 255;
            this.customText2Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText2Btn.TextUseParentText = false;
            this.customText2Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText2Btn.Click += new System.EventHandler(this.customText2Btn_Click);
            // 
            // customText3Btn
            // 
            this.customText3Btn.DatabaseKey = "TED.Button";
            this.customText3Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText3Btn.Hilighted = false;
            this.customText3Btn.IdentifierForControl = null;
            this.customText3Btn.Location = new System.Drawing.Point(710, 433);
            this.customText3Btn.Name = "customText3Btn";
            this.customText3Btn.SecureLogging = false;
            this.customText3Btn.Size = new System.Drawing.Size(79, 79);
            this.customText3Btn.StaticContentControl = true;
            this.customText3Btn.TabIndex = 5;
            this.customText3Btn.TabStop = false;
            this.customText3Btn.Text = null;
            this.customText3Btn.TextAlignLocked = false;
            this.customText3Btn.TextColorKey = null;
            this.customText3Btn.TextDatabaseKey = null;
            this.customText3Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText3Btn.TextMargin = 0;
            this.customText3Btn.TextOpacity = 255;
            this.customText3Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText3Btn.TextUseParentText = false;
            this.customText3Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText3Btn.Click += new System.EventHandler(this.customText3Btn_Click);
            // 
            // customText4Btn
            // 
            this.customText4Btn.DatabaseKey = "TED.Button";
            this.customText4Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText4Btn.Hilighted = false;
            this.customText4Btn.IdentifierForControl = null;
            this.customText4Btn.Location = new System.Drawing.Point(710, 551);
            this.customText4Btn.Name = "customText4Btn";
            this.customText4Btn.SecureLogging = false;
            this.customText4Btn.Size = new System.Drawing.Size(79, 79);
            this.customText4Btn.StaticContentControl = true;
            this.customText4Btn.TabIndex = 5;
            this.customText4Btn.TabStop = false;
            this.customText4Btn.Text = null;
            this.customText4Btn.TextAlignLocked = false;
            this.customText4Btn.TextColorKey = null;
            this.customText4Btn.TextDatabaseKey = null;
            this.customText4Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText4Btn.TextMargin = 0;
            this.customText4Btn.TextOpacity = 255;
            this.customText4Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText4Btn.TextUseParentText = false;
            this.customText4Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText4Btn.Click += new System.EventHandler(this.customText4Btn_Click);
            // 
            // customText5Btn
            // 
            this.customText5Btn.DatabaseKey = "TED.Button";
            this.customText5Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText5Btn.Hilighted = false;
            this.customText5Btn.IdentifierForControl = null;
            this.customText5Btn.Location = new System.Drawing.Point(710, 668);
            this.customText5Btn.Name = "customText5Btn";
            this.customText5Btn.SecureLogging = false;
            this.customText5Btn.Size = new System.Drawing.Size(79, 79);
            this.customText5Btn.StaticContentControl = true;
            this.customText5Btn.TabIndex = 5;
            this.customText5Btn.TabStop = false;
            this.customText5Btn.Text = null;
            this.customText5Btn.TextAlignLocked = false;
            this.customText5Btn.TextColorKey = null;
            this.customText5Btn.TextDatabaseKey = null;
            this.customText5Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.customText5Btn.TextMargin = 0;
            this.customText5Btn.TextOpacity = 255;
            this.customText5Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText5Btn.TextUseParentText = false;
            this.customText5Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText5Btn.Click += new System.EventHandler(this.customText5Btn_Click);
            // 
            // horizRule
            // 
            this.horizRule.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule.IdentifierForControl = "Setup.HorizontalLine";
            this.horizRule.Location = new System.Drawing.Point(33, 166);
            this.horizRule.Name = "horizRule";
            this.horizRule.Size = new System.Drawing.Size(649, 3);
            this.horizRule.StaticContentControl = false;
            this.horizRule.TabIndex = 0;
            this.horizRule.TabStop = false;
            // 
            // FormReceiptCustomInfoXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.customText5Label);
            this.Controls.Add(this.customText4Label);
            this.Controls.Add(this.customText3Label);
            this.Controls.Add(this.customText2Label);
            this.Controls.Add(this.customText1Label);
            this.Controls.Add(this.titleTextLabel);
            this.Controls.Add(this.customText5Btn);
            this.Controls.Add(this.customText4Btn);
            this.Controls.Add(this.customText3Btn);
            this.Controls.Add(this.customText2Btn);
            this.Controls.Add(this.customText1Btn);
            this.Controls.Add(this.horizRule);
            this.Controls.Add(this.customText1);
            this.Controls.Add(this.customText2);
            this.Controls.Add(this.customText3);
            this.Controls.Add(this.customText4);
            this.Controls.Add(this.customText5);
            this.MessageTextKey = "FormReceiptCustomInfo.Message";
            this.Name = "FormReceiptCustomInfoXL";
            this.ShowInTaskbar = false;
            this.Text = "FormReceiptCustomInfo";
            this.Controls.SetChildIndex(this.customText5, 0);
            this.Controls.SetChildIndex(this.customText4, 0);
            this.Controls.SetChildIndex(this.customText3, 0);
            this.Controls.SetChildIndex(this.customText2, 0);
            this.Controls.SetChildIndex(this.customText1, 0);
            this.Controls.SetChildIndex(this.horizRule, 0);
            this.Controls.SetChildIndex(this.customText1Btn, 0);
            this.Controls.SetChildIndex(this.customText2Btn, 0);
            this.Controls.SetChildIndex(this.customText3Btn, 0);
            this.Controls.SetChildIndex(this.customText4Btn, 0);
            this.Controls.SetChildIndex(this.customText5Btn, 0);
            this.Controls.SetChildIndex(this.titleTextLabel, 0);
            this.Controls.SetChildIndex(this.customText1Label, 0);
            this.Controls.SetChildIndex(this.customText2Label, 0);
            this.Controls.SetChildIndex(this.customText3Label, 0);
            this.Controls.SetChildIndex(this.customText4Label, 0);
            this.Controls.SetChildIndex(this.customText5Label, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#region IKioskViewTransition Members

		/// <summary>
		/// Implementation of IKioskViewTransition.KioskViewActivated
		/// This method gets called by the PresentationManger each time before this
		/// view is shown.
		/// </summary>
		public void KioskViewActivated()
		{
            // The controller is told the form is being entered before any value is read from it.
            this.MyController.EnteringForm();
			
			this.customText1.Text = this.MyController.getCustomInfoValue1();
			this.customText2.Text = this.MyController.getCustomInfoValue2();
			this.customText3.Text = this.MyController.getCustomInfoValue3();
			this.customText4.Text = this.MyController.getCustomInfoValue4();
			this.customText5.Text = this.MyController.getCustomInfoValue5();
			
			// All five boxes get the same limit. The click handlers pass each box's MaxLength on
			// to the keyboard, so typed and keyboard-entered text share one bound.
			this.customText1.MaxLength = this.MyController.getMaxCustomInfoLength();
			this.customText2.MaxLength = this.MyController.getMaxCustomInfoLength();
			this.customText3.MaxLength = this.MyController.getMaxCustomInfoLength();
			this.customText4.MaxLength = this.MyController.getMaxCustomInfoLength();
			this.customText5.MaxLength = this.MyController.getMaxCustomInfoLength();
			
			// The chained assignment gives the box, its keyboard button and its label one shared
			// flag. Field 1 has no flag here and is never hidden by this method.
			this.customText2.Visible = this.customText2Btn.Visible = customText2Label.Visible = this.MyController.ShowCustomInfoValue2;
			this.customText3.Visible = this.customText3Btn.Visible = customText3Label.Visible = this.MyController.ShowCustomInfoValue3;
			this.customText4.Visible = this.customText4Btn.Visible = customText4Label.Visible = this.MyController.ShowCustomInfoValue4;
			this.customText5.Visible = this.customText5Btn.Visible = customText5Label.Visible = this.MyController.ShowCustomInfoValue5;
			
			this.customText1.Focus();
		}

		#endregion

		#region IKioskActionSettings Members

		/// <summary>
		/// The action button is always shown, with the done graphic and the save text key.
		/// </summary>
		public bool ActionVisible
		{
			get{ return true; }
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

		/// <summary>
		/// Implements ActionType.Custom handler for this page
		/// </summary>
		public override void HandleAction()
		{
			// The box contents are copied in before ChangesMadeVerify, so the check compares what
			// is currently on screen. Saving comes last. base.HandleAction runs even when there is
			// no controller.
			if( this.MyController != null ) 
			{
				this.MyController.setCustomInfoValue1( this.customText1.Text );
				this.MyController.setCustomInfoValue2( this.customText2.Text );
				this.MyController.setCustomInfoValue3( this.customText3.Text );
				this.MyController.setCustomInfoValue4( this.customText4.Text );
				this.MyController.setCustomInfoValue5( this.customText5.Text );
				this.MyController.ChangesMadeVerify();
				this.MyController.SaveAllSettings();
			}
			base.HandleAction ();
		}

		/// <summary>
		/// Returns true only when the controller reports changes after the current box contents are
		/// copied in. With no controller it returns false. The values stay in the controller
		/// whether or not the user goes on to save.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if( this.MyController != null )
			{
				this.MyController.setCustomInfoValue1( this.customText1.Text );
				this.MyController.setCustomInfoValue2( this.customText2.Text );
				this.MyController.setCustomInfoValue3( this.customText3.Text );
				this.MyController.setCustomInfoValue4( this.customText4.Text );
				this.MyController.setCustomInfoValue5( this.customText5.Text );
				this.MyController.ChangesMadeVerify();
				if( this.MyController.ChangesMade == true )
					return true;
				else
					return false;
			}
			return false;
		}
		/// <summary>
		/// Override the HandlePrevious method to clean up before navigating to the previous view).
		/// </summary>
		public override void HandlePrevious()
		{
			// Adds nothing to the base navigation.
			base.HandlePrevious();
		}

		/// <summary>
		/// Cleans up variables and "resets" this view.
		/// </summary>
		public override bool HandleStartOver()
		{
			// Adds nothing to the base reset.
			return base.HandleStartOver();
		}
		
		/// <summary>
		/// showKeyboard returns the old text when the dialog is not confirmed, and null only when
		/// no keyboard could be created. In both cases the box ends up holding its previous text.
		/// </summary>
		private void customText1Btn_Click(object sender, System.EventArgs e)
		{
		   _logger.LogInfo("FormReceiptCustomInfo : Custom Text1 button clicked");

		   // Make a keyboard.
		   string newText = null;
		   string oldText = customText1.Text;

		   newText = showKeyboard(oldText, this.customText1.MaxLength, false);
		   if (newText != null)
		   {
				this.customText1.Text = newText;
		   }
		}

		/// <summary>
		/// Same flow as field 1, for field 2.
		/// </summary>
		private void customText2Btn_Click(object sender, System.EventArgs e)
		{
		   _logger.LogInfo("FormReceiptCustomInfo : Custom Text2 button clicked");

		   // Make a keyboard.
		   string newText = null;
		   string oldText = customText2.Text;

		   newText = showKeyboard(oldText, this.customText2.MaxLength, false);
		   if (newText != null)
		   {
				this.customText2.Text = newText;
		   }
		}
		
		/// <summary>
		/// Same flow as field 1, for field 3.
		/// </summary>
		private void customText3Btn_Click(object sender, System.EventArgs e)
		{
		   _logger.LogInfo("FormReceiptCustomInfo : Custom Text3 button clicked");

		   // Make a keyboard.
		   string newText = null;
		   string oldText = customText3.Text;

		   newText = showKeyboard(oldText, this.customText3.MaxLength, false);
		   if (newText != null)
		   {
				this.customText3.Text = newText;
		   }
		}
		
		/// <summary>
		/// Same flow as field 1, for field 4.
		/// </summary>
		private void customText4Btn_Click(object sender, System.EventArgs e)
		{
		   _logger.LogInfo("FormReceiptCustomInfo : Custom Text4 button clicked");

		   // Make a keyboard.
		   string newText = null;
		   string oldText = customText4.Text;

		   newText = showKeyboard(oldText, this.customText4.MaxLength, false);
		   if (newText != null)
		   {
				this.customText4.Text = newText;
		   }
		}
		
		/// <summary>
		/// Same flow as field 1, for field 5.
		/// </summary>
		private void customText5Btn_Click(object sender, System.EventArgs e)
		{
		   _logger.LogInfo("FormReceiptCustomInfo : Custom Text5 button clicked");

		   // Make a keyboard.
		   string newText = null;
		   string oldText = customText5.Text;

		   newText = showKeyboard(oldText, this.customText5.MaxLength, false);
		   if (newText != null)
		   {
				this.customText5.Text = newText;
		   }
		}
		
		private string showKeyboard(string inString, int maxLength, bool required)
		{
			IKeyboard keyboard = null;
			string outString = null;

			try
			{
				keyboard = Velneto.PM.Views.Keyboards.KeyboardFactoryXL.getKeyboardDialog();
			}
			catch (Exception exc)
			{
				_logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, exc.Message);
				return null;
			}

			keyboard.setTextRequired(required);
			keyboard.setNumberOfLines(1);
			keyboard.setMaxLineLength(maxLength);
			keyboard.setLineText(1, "");
			keyboard.setLineText(2, inString);
			keyboard.setLineText(3, "");
			keyboard.setAudioTag(null);
			
			DialogResult res;
			try
			{
				res = keyboard.doTheDialog(this);
			}
			catch (Exception exc)
			{
				_logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, exc.Message);
				// Setting Abort lets control fall through to the code below, which returns the
				// original text.
				res = DialogResult.Abort;
			}

			// Use the edited value.
			outString = inString;

			// Any result other than OK, including Cancel and Abort, keeps inString.
			if( res == DialogResult.OK )
			{
				outString = keyboard.getLineText(2);
			}
			
			return outString;
		}
	}
}
