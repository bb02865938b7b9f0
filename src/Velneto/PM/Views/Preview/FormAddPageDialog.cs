/*
 * A kiosk message box that offers two choices, adding a blank page or the page-layout option, as a
 * pair of radio-style toggle buttons. Each constructor builds the designer controls and then calls
 * myInitialize, which groups the toggles, moves the message label and sets the label text keys.
 * When a button is clicked, the base handler records which one was pressed, and button_Click then
 * remaps that value into a three-way result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	public class FormAddPageDialog : KioskMessageBox
	{

		private ViewSettings mViewSettings;

		private ImageToggleButton addBlank;
		private ImageToggleButton addBalance;
        private RadioGroup radioGroup;
		private TransparentLabel addBlankLabel;
		private TransparentLabel addBalanceLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private void myInitialize()
		{
			// Create the RadioGroup that governs the selection method
			ImageToggleButton[] modeButtons = new ImageToggleButton[] {addBlank, addBalance};
			// The blank option is checked before the group is initialized, so the dialog opens
			// with it selected, and AlwaysOneChecked stops the user from clearing both.
			addBlank.Checked = true;
			radioGroup = new RadioGroup(modeButtons);
			radioGroup.AlwaysOneChecked = true;
			radioGroup.Initialize();	
		
			// The label sits in a band above the first toggle, which starts at y=112.
			messageLabel.Location = new Point(118, 45);
			messageLabel.Size = new Size(500, 52);
			messageLabel.TextAlign = ContentAlignment.TopCenter;
        
			// Load the appropriate labels for each selection
			addBlankLabel.TextDatabaseKey = "PhotoBook.AddBlankPage";
			addBalanceLabel.TextDatabaseKey = "PhotoBook.AddPageDoLayout";

			// set the allow baseline move and BaselineOffsetFromHeight 
			// for PictureBook@Library US_ERR00000473
			AllowBaselineToMove = true; 
			//Allocate space for the button offset
			//for PictureBook@Library US_ERR00000489
			BaselineOffsetFromHeight = 54;
		}

		public FormAddPageDialog():base()
		{
			m_EventLogger = new LoggingHelper("FormAddPageDialog");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This must follow InitializeComponent, because it uses the controls created there.
			myInitialize();
		}
	
		public FormAddPageDialog(ViewSettings viewSettings):base(viewSettings)
		{
			m_EventLogger = new LoggingHelper("FormAddPageDialog");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			myInitialize();
		
			// Store m_viewSettings to variable local to subclass.  This is needed for unit testing			
			mViewSettings = viewSettings;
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.addBlank = new ImageToggleButton();
			this.addBalance = new ImageToggleButton();
			this.addBlankLabel = new TransparentLabel();
			this.addBalanceLabel = new TransparentLabel();
			this.SuspendLayout();
			// 
			// addBlank
			// 
			this.addBlank.Checked = false;
			this.addBlank.DatabaseKey = "Common.Radio";
			this.addBlank.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.addBlank.Hilighted = false;
			this.addBlank.IdentifierForControl = null;
			this.addBlank.Location = new System.Drawing.Point(83, 112);
			this.addBlank.Name = "addBlank";
			this.addBlank.Size = new System.Drawing.Size(62, 62);
			this.addBlank.StaticContentControl = true;
			this.addBlank.TabIndex = 2;
			this.addBlank.Text = "addBlank";
			this.addBlank.TextAlignLocked = false;
			this.addBlank.TextColorKey = null;
			this.addBlank.TextDatabaseKey = null;
			this.addBlank.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.addBlank.TextMargin = 0;
			this.addBlank.TextOpacity = 255;
			this.addBlank.TextTrimming = System.Drawing.StringTrimming.Word;
			this.addBlank.TextUseParentText = false;
			this.addBlank.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// addBalance
			// 
			this.addBalance.Checked = false;
			this.addBalance.DatabaseKey = "Common.Radio";
			this.addBalance.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.addBalance.Hilighted = false;
			this.addBalance.IdentifierForControl = null;
			this.addBalance.Location = new System.Drawing.Point(83, 199);
			this.addBalance.Name = "addBalance";
			this.addBalance.Size = new System.Drawing.Size(62, 62);
			this.addBalance.StaticContentControl = true;
			this.addBalance.TabIndex = 2;
			this.addBalance.Text = "addBalance";
			this.addBalance.TextAlignLocked = false;
			this.addBalance.TextColorKey = null;
			this.addBalance.TextDatabaseKey = null;
			this.addBalance.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.addBalance.TextMargin = 0;
			this.addBalance.TextOpacity = 255;
			this.addBalance.TextTrimming = System.Drawing.StringTrimming.Word;
			this.addBalance.TextUseParentText = false;
			this.addBalance.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// addBlankLabel
			// 
			this.addBlankLabel.DatabaseKey = null;
			this.addBlankLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.addBlankLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
			this.addBlankLabel.ForeColor = System.Drawing.Color.White;
			this.addBlankLabel.IdentifierForControl = null;
			this.addBlankLabel.Location = new System.Drawing.Point(159, 104);
			this.addBlankLabel.Name = "addBlankLabel";
			this.addBlankLabel.Size = new System.Drawing.Size(478, 78);
			this.addBlankLabel.StaticContentControl = true;
			this.addBlankLabel.TabIndex = 3;
			this.addBlankLabel.Text = "addBlankLabel";
			this.addBlankLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.addBlankLabel.TextAlignLocked = false;
			this.addBlankLabel.TextColorKey = null;
			this.addBlankLabel.TextDatabaseKey = null;
			this.addBlankLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
			this.addBlankLabel.TextMargin = 0;
			this.addBlankLabel.TextOpacity = 255;
			this.addBlankLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.addBlankLabel.TextUseParentText = true;
			this.addBlankLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// addBalanceLabel
			// 
			this.addBalanceLabel.DatabaseKey = null;
			this.addBalanceLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.addBalanceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
			this.addBalanceLabel.ForeColor = System.Drawing.Color.White;
			this.addBalanceLabel.IdentifierForControl = null;
			this.addBalanceLabel.Location = new System.Drawing.Point(159, 191);
			this.addBalanceLabel.Name = "addBalanceLabel";
			this.addBalanceLabel.Size = new System.Drawing.Size(478, 78);
			this.addBalanceLabel.StaticContentControl = true;
			this.addBalanceLabel.TabIndex = 2;
			this.addBalanceLabel.Text = "addBalanceLabel";
			this.addBalanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.addBalanceLabel.TextAlignLocked = false;
			this.addBalanceLabel.TextColorKey = null;
			this.addBalanceLabel.TextDatabaseKey = null;
			this.addBalanceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
			this.addBalanceLabel.TextMargin = 0;
			this.addBalanceLabel.TextOpacity = 255;
			this.addBalanceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.addBalanceLabel.TextUseParentText = true;
			this.addBalanceLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormAddPageDialog
			// 
			this.ClientSize = new System.Drawing.Size(666, 416);
			this.Controls.Add(this.addBalanceLabel);
			this.Controls.Add(this.addBlankLabel);
			this.Controls.Add(this.addBalance);
			this.Controls.Add(this.addBlank);
			this.Name = "FormAddPageDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Location = new System.Drawing.Point(5,113);
			this.Text = "FormAddPageDialog";
			this.Controls.SetChildIndex(this.messageLabel, 0);
			this.Controls.SetChildIndex(this.addBlank, 0);
			this.Controls.SetChildIndex(this.addBalance, 0);
			this.Controls.SetChildIndex(this.addBlankLabel, 0);
			this.Controls.SetChildIndex(this.addBalanceLabel, 0);
			this.ResumeLayout(false);
		}
		#endregion

		protected override void button_Click(object sender, EventArgs e)
		{
			base.button_Click(sender, e);
			// A base value of 1 (cancel) becomes 2. Otherwise the chosen toggle decides the
			// result: 0 for blank, 1 for the other option. For example, confirming with the second
			// toggle selected gives 1.
			if (this.ButtonPressed == 1)
				// If pressed 'cancel' already then pass through immediately.
			{	
				this.ButtonPressed = 2;
			}
			else if (addBlank.Checked == true)
			{
				this.ButtonPressed = 0;
			}			
			else
			{
				this.ButtonPressed = 1;
			}
		}

		protected override void SetupButtonsAndCoordinates()
		{
			base.SetupButtonsAndCoordinates();
		
			// set start position
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			// This replaces the location of (5,113) set in InitializeComponent.
			this.Location = new System.Drawing.Point(10, 121);						
		}	
	}
}
