/*
 * Shows a kiosk screen with a heading and two large image buttons, one for premium prints and one
 * for basic prints. When the view is activated, the controller supplies each button's image key,
 * each caption and the heading. InitializeKioskFormView lets the controller decide whether the
 * form is shown at all. A click reports the choice to the controller (true for premium, false for
 * basic) and then navigates on with "continue".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Summary description for FormPremiumPrintsOption.
	/// </summary>
	public class FormPremiumPrintsOptionXL : KioskFormBaseXL, IKioskViewTransition
	{
	
		private LoggingHelper _logger;
		/// <summary>
		/// Every member below resolves its controller here. With no controller attached and
		/// DebugMode on, it returns one DummyController, created on first use and reused
		/// afterwards. Otherwise it casts Controller, which gives null if the attached controller
		/// does not implement FormPremiumPrintsOption.IController.
		/// </summary>
		private FormPremiumPrintsOption.IController MyController
		{
			get
			{
                if (Controller == null && DebugMode)
                {
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
                return Controller as FormPremiumPrintsOption.IController;
			}
		}
		private DummyController _dummy;



		/// <summary>
		/// Answers the IController calls with fixed strings chosen by the premium flag and ignores
		/// entry and selection. Its ShouldShowForm always returns Refresh, so the form is
		/// displayed.
		/// </summary>
		public class DummyController : KioskFormController, FormPremiumPrintsOption.IController
		{
			public DummyController(Navigator navigator)
				: base(navigator) { }

			#region IController Members
			public void EnteringForm() { }
			public ViewChange ShouldShowForm() { return ViewChange.Refresh; }
			public string LabelDatabaseText(bool prem)
			{
				if (prem)
					return "Premium XxX Prints";
				else
					return "Basic XxX Prints";
			}
			public string ButtonDatabaseKey(bool prem)
			{
				if (prem)
					return "Common.BlankMenuLarge";
				else
					return "4x6";
			}
			public void PrintOptionSelected(bool prem) { }
			public string ScreenLabelDatabaseText() { return "XxX Print Options"; }
			#endregion IController Members
		}




		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel screenLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel PremiumBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel BasicBtn;
    
		public FormPremiumPrintsOptionXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			//Logging
			//
			_logger = new LoggingHelper("FormPremiumPrintsOptionXL");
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.screenLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.PremiumBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.BasicBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// screenLabel
			// 
			this.screenLabel.DatabaseKey = null;
			this.screenLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.screenLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SubTitle;
			this.screenLabel.ForeColor = System.Drawing.Color.White;
			this.screenLabel.IdentifierForControl = null;
			this.screenLabel.Location = new System.Drawing.Point(384, 130);
			this.screenLabel.Name = "screenLabel";
			this.screenLabel.Size = new System.Drawing.Size(800, 32);
			this.screenLabel.StaticContentControl = true;
			this.screenLabel.TabIndex = 12;
			this.screenLabel.Text = "transparentLabel1";
			this.screenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.screenLabel.TextAlignLocked = false;
			this.screenLabel.TextColorKey = "Form.Subtitle.Text";
			this.screenLabel.TextDatabaseKey = null;
			this.screenLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SubTitle;
			this.screenLabel.TextMargin = 0;
			this.screenLabel.TextOpacity = ((System.Byte)(255));
			this.screenLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.screenLabel.TextUseParentText = true;
			this.screenLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// PremiumBtn
			// 
			this.PremiumBtn.ButtonSize = new System.Drawing.Size(180, 180);
			this.PremiumBtn.Checked = false;
			this.PremiumBtn.DatabaseKey = "FormKioskMenu.Blank";
			this.PremiumBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.PremiumBtn.Hilighted = false;
			this.PremiumBtn.IdentifierForControl = null;
			this.PremiumBtn.Location = new System.Drawing.Point(490, 174);
			this.PremiumBtn.Name = "PremiumBtn";
			this.PremiumBtn.SecureLogging = false;
			this.PremiumBtn.Size = new System.Drawing.Size(280, 260);
			this.PremiumBtn.StaticContentControl = true;
			this.PremiumBtn.TabIndex = 13;
			this.PremiumBtn.Text = "PremiumBtn";
			this.PremiumBtn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.PremiumBtn.TextAlignLocked = false;
			this.PremiumBtn.TextColorKey = "Form.BigButtonLabel";
			this.PremiumBtn.TextDatabaseKey = null;
			this.PremiumBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.PremiumBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.PremiumBtn.TextMargin = 0;
			this.PremiumBtn.TextOpacity = ((System.Byte)(255));
			this.PremiumBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.PremiumBtn.TextUseParentText = true;
			this.PremiumBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.PremiumBtn.UseVisualStyleBackColor = true;
			this.PremiumBtn.Click += new System.EventHandler(this.Premium_Click);
            // 
            // BasicBtn
            // 
            this.BasicBtn.ButtonSize = new System.Drawing.Size(180, 180);
            this.BasicBtn.Checked = false;
            this.BasicBtn.DatabaseKey = "FormKioskMenu.Blank";
            this.BasicBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.BasicBtn.Hilighted = false;
            this.BasicBtn.IdentifierForControl = null;
            this.BasicBtn.Location = new System.Drawing.Point(810, 174);
            this.BasicBtn.Name = "BasicBtn";
            this.BasicBtn.SecureLogging = false;
            this.BasicBtn.Size = new System.Drawing.Size(280, 260);
            this.BasicBtn.StaticContentControl = true;
            this.BasicBtn.TabIndex = 14;
            this.BasicBtn.Text = "BasicBtn";
            this.BasicBtn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BasicBtn.TextAlignLocked = false;
            this.BasicBtn.TextColorKey = "Form.BigButtonLabel";
            this.BasicBtn.TextDatabaseKey = null;
            this.BasicBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.BasicBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BasicBtn.TextMargin = 0;
            this.BasicBtn.TextOpacity = ((System.Byte)(255));
            this.BasicBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BasicBtn.TextUseParentText = true;
            this.BasicBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.BasicBtn.UseVisualStyleBackColor = true;
            this.BasicBtn.Click += new System.EventHandler(this.Basic_Click);
            // 
            // FormPremiumPrintsOptionXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.BasicBtn);
            this.Controls.Add(this.PremiumBtn);
            this.Controls.Add(this.screenLabel);
            this.MessageTextKey = "FormPremiumPrintsOption.Message";
            this.Name = "FormPremiumPrintsOptionXL";
            this.ShowInTaskbar = false;
            this.Text = "FormPremiumPrintsOption";
            this.Controls.SetChildIndex(this.screenLabel, 0);
            this.Controls.SetChildIndex(this.PremiumBtn, 0);
            this.Controls.SetChildIndex(this.BasicBtn, 0);
            this.ResumeLayout(false);
        }
		#endregion

		#region Implemented Interface Methods
      
		public void KioskViewActivated()
		{
			// ViewBusy stays set while EnteringForm runs and every text is filled in, and is
			// cleared only at the end.
			ViewBusy = true;

			MyController.EnteringForm();
			// Both buttons are filled from the same controller methods: true asks for the premium
			// entry and false for the basic one.
			PremiumBtn.DatabaseKey = MyController.ButtonDatabaseKey(true);
			BasicBtn.DatabaseKey = MyController.ButtonDatabaseKey(false);
			PremiumBtn.Text = MyController.LabelDatabaseText(true);
			BasicBtn.Text = MyController.LabelDatabaseText(false);
            
			screenLabel.Text = MyController.ScreenLabelDatabaseText();

			ViewBusy = false;
		}
    
		public override ViewChange InitializeKioskFormView()
		{
			return MyController.ShouldShowForm();
		}

        private void Premium_Click(object sender, EventArgs e)
        {
            _logger.LogDebug("Premium");
            MyController.PrintOptionSelected(true);
            // The controller records the choice before navigation starts, so the value is in place
            // when the next view runs.
            Navigator.Navigate("continue");
        }

        private void Basic_Click(object sender, EventArgs e)
        {
            _logger.LogDebug("Basic");
            MyController.PrintOptionSelected(false);
            Navigator.Navigate("continue");
        }

		#endregion Implemented Interface Methods
	}

}
