/*
 * Kiosk admin setup screen where an operator chooses which of five service types are enabled, with
 * at most three allowed. When the view activates, it reads each slot's enabled state and label key
 * from its controller by index 0 to 4. It then clears its change flag and disables Save. Each
 * toggle click marks the form changed and passes the button's state to the controller at once, so
 * the controller holds the pending selection. Save counts the checked buttons and shows an alert,
 * staying on the form, unless one to three are checked. Otherwise it asks the controller to save,
 * or to cancel when no toggle was clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
	/// <summary>
	/// Summary description for FormSetupServiceLevels.
	/// </summary>
	public class FormSetupServiceLevels : FormSetupBase, IKioskViewTransition
	{
		#region IController

		/// <summary>
		/// Contract the form drives. Every int index is a slot number from 0 to 4, in the same
		/// order as the five toggle buttons and labels.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			ViewChange ShouldShowForm();

			void SaveBtnClicked();
			void CancelBtnClicked();
			bool GetServiceTypeEnabled(int index);
			void SetServiceTypeEnabled(int index, bool check);
			string GetServiceTypeName(int index);
		}

		#endregion

		#region Properties

		private IController MyController
		{
			// The as cast yields null when the assigned controller does not implement IController,
			// so every call through this property needs a matching controller.
			get { return Controller as IController; }
		}

		#endregion

		#region Constructors

		public FormSetupServiceLevels(ViewSettings viewSettings)
			:
			base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormSetupServiceLevels");
			// Slot order here must match the controller indexes. btnSave_Click reads entries 0
			// through _nTotalServiceLevels - 1, so the array needs at least that many buttons.
			_arrServiceBtns = new ImageToggleButton[] { btnServiceType1, btnServiceType2, btnServiceType3, btnServiceType4, btnServiceType5 };
		}

		#endregion

		#region Overridden Base methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.lblServiceType4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblServiceType3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblServiceType2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblServiceType1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblServiceTypeHeading = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnServiceType1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.btnServiceType2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.btnServiceType3 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.btnServiceType4 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.imgServiceTypePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.lblPick = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblServiceType5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnServiceType5 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.DatabaseKey = "Setup.ServiceLevels.lblTitle";
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.TextDatabaseKey = "Setup.ServiceLevels.lblTitle";
			// 
			// btnSave
			// 
			this.btnSave.Name = "btnSave";
			// 
			// lblSave
			// 
			this.lblSave.Name = "lblSave";
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			// 
			// lblCancel
			// 
			this.lblCancel.Name = "lblCancel";
			// 
			// rule
			// 
			this.rule.Name = "rule";
			// 
			// lblServiceType4
			// 
			this.lblServiceType4.DatabaseKey = "";
			this.lblServiceType4.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblServiceType4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblServiceType4.Location = new System.Drawing.Point(113, 336);
			this.lblServiceType4.Name = "lblServiceType4";
			this.lblServiceType4.Size = new System.Drawing.Size(300, 40);
			this.lblServiceType4.TabIndex = 198;
			this.lblServiceType4.Text = "ServiceType4Lbl";
			this.lblServiceType4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblServiceType4.TextAlignLocked = false;
			this.lblServiceType4.TextColorKey = null;
			this.lblServiceType4.TextDatabaseKey = "";
			this.lblServiceType4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType4.TextMargin = 0;
			this.lblServiceType4.TextOpacity = (byte)(255);
			this.lblServiceType4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblServiceType4.TextUseParentText = true;
			this.lblServiceType4.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblServiceType3
			// 
			this.lblServiceType3.DatabaseKey = "";
			this.lblServiceType3.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblServiceType3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblServiceType3.Location = new System.Drawing.Point(113, 276);
			this.lblServiceType3.Name = "lblServiceType3";
			this.lblServiceType3.Size = new System.Drawing.Size(300, 40);
			this.lblServiceType3.TabIndex = 197;
			this.lblServiceType3.Text = "ServiceType3Lbl";
			this.lblServiceType3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblServiceType3.TextAlignLocked = false;
			this.lblServiceType3.TextColorKey = null;
			this.lblServiceType3.TextDatabaseKey = "";
			this.lblServiceType3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType3.TextMargin = 0;
			this.lblServiceType3.TextOpacity = (byte)(255);
			this.lblServiceType3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblServiceType3.TextUseParentText = true;
			this.lblServiceType3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblServiceType2
			// 
			this.lblServiceType2.DatabaseKey = "";
			this.lblServiceType2.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblServiceType2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblServiceType2.Location = new System.Drawing.Point(113, 216);
			this.lblServiceType2.Name = "lblServiceType2";
			this.lblServiceType2.Size = new System.Drawing.Size(300, 40);
			this.lblServiceType2.TabIndex = 195;
			this.lblServiceType2.Text = "ServiceType2Lbl";
			this.lblServiceType2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblServiceType2.TextAlignLocked = false;
			this.lblServiceType2.TextColorKey = null;
			this.lblServiceType2.TextDatabaseKey = "";
			this.lblServiceType2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType2.TextMargin = 0;
			this.lblServiceType2.TextOpacity = (byte)(255);
			this.lblServiceType2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblServiceType2.TextUseParentText = true;
			this.lblServiceType2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblServiceType1
			// 
			this.lblServiceType1.DatabaseKey = "";
			this.lblServiceType1.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblServiceType1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblServiceType1.Location = new System.Drawing.Point(113, 156);
			this.lblServiceType1.Name = "lblServiceType1";
			this.lblServiceType1.Size = new System.Drawing.Size(300, 40);
			this.lblServiceType1.TabIndex = 193;
			this.lblServiceType1.Text = "ServiceType1Lbl";
			this.lblServiceType1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblServiceType1.TextAlignLocked = false;
			this.lblServiceType1.TextColorKey = null;
			this.lblServiceType1.TextDatabaseKey = "";
			this.lblServiceType1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType1.TextMargin = 0;
			this.lblServiceType1.TextOpacity = (byte)(255);
			this.lblServiceType1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblServiceType1.TextUseParentText = true;
			this.lblServiceType1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblServiceTypeHeading
			// 
			this.lblServiceTypeHeading.DatabaseKey = "FormSetupServiceLevels.lblServiceTypeHeading";
			this.lblServiceTypeHeading.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblServiceTypeHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceTypeHeading.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblServiceTypeHeading.Location = new System.Drawing.Point(43, 55);
			this.lblServiceTypeHeading.Name = "lblServiceTypeHeading";
			this.lblServiceTypeHeading.Size = new System.Drawing.Size(456, 29);
			this.lblServiceTypeHeading.TabIndex = 190;
			this.lblServiceTypeHeading.Text = "ServiceTypeHeadingLbl";
			this.lblServiceTypeHeading.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblServiceTypeHeading.TextAlignLocked = false;
			this.lblServiceTypeHeading.TextColorKey = null;
			this.lblServiceTypeHeading.TextDatabaseKey = "FormSetupServiceLevels.lblServiceTypeHeading";
			this.lblServiceTypeHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceTypeHeading.TextMargin = 3;
			this.lblServiceTypeHeading.TextOpacity = (byte)(255);
			this.lblServiceTypeHeading.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblServiceTypeHeading.TextUseParentText = true;
			this.lblServiceTypeHeading.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnServiceType1
			// 
			this.btnServiceType1.Checked = false;
			this.btnServiceType1.DatabaseKey = "CommonAdminForm.Checkbox";
			this.btnServiceType1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType1.Hilighted = false;
			this.btnServiceType1.IdentifierForControl = null;
			this.btnServiceType1.Location = new System.Drawing.Point(61, 154);
			this.btnServiceType1.Name = "btnServiceType1";
			this.btnServiceType1.Size = new System.Drawing.Size(43, 43);
			this.btnServiceType1.StaticContentControl = true;
			this.btnServiceType1.TabIndex = 192;
			this.btnServiceType1.Text = null;
			this.btnServiceType1.TextAlignLocked = false;
			this.btnServiceType1.TextColorKey = null;
			this.btnServiceType1.TextDatabaseKey = null;
			this.btnServiceType1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType1.TextMargin = 0;
			this.btnServiceType1.TextOpacity = (byte)(255);
			this.btnServiceType1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType1.TextUseParentText = false;
			this.btnServiceType1.Trimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType1.Click += new System.EventHandler(this.btnServiceType1_Click);
			// 
			// btnServiceType2
			// 
			this.btnServiceType2.Checked = false;
			this.btnServiceType2.DatabaseKey = "CommonAdminForm.Checkbox";
			this.btnServiceType2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType2.Hilighted = false;
			this.btnServiceType2.IdentifierForControl = null;
			this.btnServiceType2.Location = new System.Drawing.Point(61, 214);
			this.btnServiceType2.Name = "btnServiceType2";
			this.btnServiceType2.Size = new System.Drawing.Size(43, 43);
			this.btnServiceType2.StaticContentControl = true;
			this.btnServiceType2.TabIndex = 194;
			this.btnServiceType2.Text = null;
			this.btnServiceType2.TextAlignLocked = false;
			this.btnServiceType2.TextColorKey = null;
			this.btnServiceType2.TextDatabaseKey = null;
			this.btnServiceType2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType2.TextMargin = 0;
			this.btnServiceType2.TextOpacity = (byte)(255);
			this.btnServiceType2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType2.TextUseParentText = false;
			this.btnServiceType2.Trimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType2.Click += new System.EventHandler(this.btnServiceType2_Click);
			// 
			// btnServiceType3
			// 
			this.btnServiceType3.Checked = false;
			this.btnServiceType3.DatabaseKey = "CommonAdminForm.Checkbox";
			this.btnServiceType3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType3.Hilighted = false;
			this.btnServiceType3.IdentifierForControl = null;
			this.btnServiceType3.Location = new System.Drawing.Point(61, 274);
			this.btnServiceType3.Name = "btnServiceType3";
			this.btnServiceType3.Size = new System.Drawing.Size(43, 43);
			this.btnServiceType3.StaticContentControl = true;
			this.btnServiceType3.TabIndex = 196;
			this.btnServiceType3.Text = null;
			this.btnServiceType3.TextAlignLocked = false;
			this.btnServiceType3.TextColorKey = null;
			this.btnServiceType3.TextDatabaseKey = null;
			this.btnServiceType3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType3.TextMargin = 0;
			this.btnServiceType3.TextOpacity = (byte)(255);
			this.btnServiceType3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType3.TextUseParentText = false;
			this.btnServiceType3.Trimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType3.Click += new System.EventHandler(this.btnServiceType3_Click);
			// 
			// btnServiceType4
			// 
			this.btnServiceType4.Checked = false;
			this.btnServiceType4.DatabaseKey = "CommonAdminForm.Checkbox";
			this.btnServiceType4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType4.Hilighted = false;
			this.btnServiceType4.IdentifierForControl = null;
			this.btnServiceType4.Location = new System.Drawing.Point(61, 334);
			this.btnServiceType4.Name = "btnServiceType4";
			this.btnServiceType4.Size = new System.Drawing.Size(43, 43);
			this.btnServiceType4.StaticContentControl = true;
			this.btnServiceType4.TabIndex = 199;
			this.btnServiceType4.Text = null;
			this.btnServiceType4.TextAlignLocked = false;
			this.btnServiceType4.TextColorKey = null;
			this.btnServiceType4.TextDatabaseKey = null;
			this.btnServiceType4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType4.TextMargin = 0;
			this.btnServiceType4.TextOpacity = (byte)(255);
			this.btnServiceType4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType4.TextUseParentText = false;
			this.btnServiceType4.Trimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType4.Click += new System.EventHandler(this.btnServiceType4_Click);
			// 
			// imgServiceTypePanel
			// 
			this.imgServiceTypePanel.DatabaseKey = "CommonAdminForm.SetupPlatform10";
			this.imgServiceTypePanel.Location = new System.Drawing.Point(32, 88);
			this.imgServiceTypePanel.Name = "imgServiceTypePanel";
			this.imgServiceTypePanel.Size = new System.Drawing.Size(458, 367);
			this.imgServiceTypePanel.TabIndex = 191;
			this.imgServiceTypePanel.TabStop = false;
			// 
			// lblPick
			// 
			this.lblPick.DatabaseKey = "FormSetupServiceLEvels.lblPick";
			this.lblPick.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPick.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblPick.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblPick.Location = new System.Drawing.Point(56, 104);
			this.lblPick.Name = "lblPick";
			this.lblPick.Size = new System.Drawing.Size(424, 29);
			this.lblPick.TabIndex = 200;
			this.lblPick.Text = "ServiceTypeHeadingLbl";
			this.lblPick.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblPick.TextAlignLocked = false;
			this.lblPick.TextColorKey = null;
			this.lblPick.TextDatabaseKey = "FormSetupServiceLEvels.lblPick";
			this.lblPick.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblPick.TextMargin = 3;
			this.lblPick.TextOpacity = (byte)(255);
			this.lblPick.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPick.TextUseParentText = true;
			this.lblPick.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblServiceType5
			// 
			this.lblServiceType5.DatabaseKey = "";
			this.lblServiceType5.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblServiceType5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblServiceType5.Location = new System.Drawing.Point(113, 396);
			this.lblServiceType5.Name = "lblServiceType5";
			this.lblServiceType5.Size = new System.Drawing.Size(300, 40);
			this.lblServiceType5.TabIndex = 201;
			this.lblServiceType5.Text = "ServiceType4Lbl";
			this.lblServiceType5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblServiceType5.TextAlignLocked = false;
			this.lblServiceType5.TextColorKey = null;
			this.lblServiceType5.TextDatabaseKey = "";
			this.lblServiceType5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UseDefaultFont;
			this.lblServiceType5.TextMargin = 0;
			this.lblServiceType5.TextOpacity = (byte)(255);
			this.lblServiceType5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblServiceType5.TextUseParentText = true;
			this.lblServiceType5.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnServiceType5
			// 
			this.btnServiceType5.Checked = false;
			this.btnServiceType5.DatabaseKey = "CommonAdminForm.Checkbox";
			this.btnServiceType5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType5.Hilighted = false;
			this.btnServiceType5.IdentifierForControl = null;
			this.btnServiceType5.Location = new System.Drawing.Point(61, 394);
			this.btnServiceType5.Name = "btnServiceType5";
			this.btnServiceType5.Size = new System.Drawing.Size(43, 43);
			this.btnServiceType5.StaticContentControl = true;
			this.btnServiceType5.TabIndex = 202;
			this.btnServiceType5.Text = null;
			this.btnServiceType5.TextAlignLocked = false;
			this.btnServiceType5.TextColorKey = null;
			this.btnServiceType5.TextDatabaseKey = null;
			this.btnServiceType5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnServiceType5.TextMargin = 0;
			this.btnServiceType5.TextOpacity = (byte)(255);
			this.btnServiceType5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType5.TextUseParentText = false;
			this.btnServiceType5.Trimming = System.Drawing.StringTrimming.Word;
			this.btnServiceType5.Click += new System.EventHandler(this.btnServiceType5_Click);
			// 
			// FormSetupServiceLevels
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.lblServiceType5);
			this.Controls.Add(this.btnServiceType5);
			this.Controls.Add(this.lblPick);
			this.Controls.Add(this.lblServiceType4);
			this.Controls.Add(this.lblServiceType3);
			this.Controls.Add(this.lblServiceType2);
			this.Controls.Add(this.lblServiceType1);
			this.Controls.Add(this.lblServiceTypeHeading);
			this.Controls.Add(this.btnServiceType1);
			this.Controls.Add(this.btnServiceType2);
			this.Controls.Add(this.btnServiceType3);
			this.Controls.Add(this.btnServiceType4);
			this.Controls.Add(this.imgServiceTypePanel);
			this.Name = "FormSetupServiceLevels";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupThermalOptions";
			this.Controls.SetChildIndex(this.btnSave, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.lblSave, 0);
			this.Controls.SetChildIndex(this.lblCancel, 0);
			this.Controls.SetChildIndex(this.rule, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.imgServiceTypePanel, 0);
			this.Controls.SetChildIndex(this.btnServiceType4, 0);
			this.Controls.SetChildIndex(this.btnServiceType3, 0);
			this.Controls.SetChildIndex(this.btnServiceType2, 0);
			this.Controls.SetChildIndex(this.btnServiceType1, 0);
			this.Controls.SetChildIndex(this.lblServiceTypeHeading, 0);
			this.Controls.SetChildIndex(this.lblServiceType1, 0);
			this.Controls.SetChildIndex(this.lblServiceType2, 0);
			this.Controls.SetChildIndex(this.lblServiceType3, 0);
			this.Controls.SetChildIndex(this.lblServiceType4, 0);
			this.Controls.SetChildIndex(this.lblPick, 0);
			this.Controls.SetChildIndex(this.btnServiceType5, 0);
			this.Controls.SetChildIndex(this.lblServiceType5, 0);
			this.ResumeLayout(false);

        }

        #endregion

		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
			// Called before any getter, so the controller can prepare the values the following
			// reads return.
			MyController.EnteringForm();
			this.btnServiceType1.Checked = MyController.GetServiceTypeEnabled(0);
			// The controller supplies a database key rather than display text; the label resolves
			// its text through that key.
			this.lblServiceType1.TextDatabaseKey = MyController.GetServiceTypeName(0);
		
			this.btnServiceType2.Checked = MyController.GetServiceTypeEnabled(1);
			this.lblServiceType2.TextDatabaseKey = MyController.GetServiceTypeName(1);
			
			this.btnServiceType3.Checked = MyController.GetServiceTypeEnabled(2);
			this.lblServiceType3.TextDatabaseKey = MyController.GetServiceTypeName(2);
			
			this.btnServiceType4.Checked = MyController.GetServiceTypeEnabled(3);
			this.lblServiceType4.TextDatabaseKey = MyController.GetServiceTypeName(3);

			this.btnServiceType5.Checked = MyController.GetServiceTypeEnabled(4);
			this.lblServiceType5.TextDatabaseKey = MyController.GetServiceTypeName(4);
			
			// Reset after loading so that pressing Save with no toggle clicks takes the cancel
			// path instead of saving.
			this.m_haveChanges = false;
			this.btnSave.Enabled = false;
		}

		#endregion

		#region Overridden Button handlers

		protected override void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				// If they ignored the required selection, display a message to them.
				int iNbrLevelsSelected = 0;
				// Counts checked slots. For example, with slots 1, 3, 4 and 5 checked the count is
				// 4, which exceeds 3, so errTooManyPicked is shown.
				for (int iLvl=0; iLvl<_nTotalServiceLevels; ++iLvl)
				{
					if (_arrServiceBtns[iLvl].Checked)
						++iNbrLevelsSelected;
				}
				if (iNbrLevelsSelected <= 0)
				{
					HandleError("FormSetupServiceLevels.errNeedAtLeastOne");
					return;
				}
				else if (iNbrLevelsSelected > _nAllowedServiceLevels)
				{
					HandleError("FormSetupServiceLevels.errTooManyPicked");
					return;
				}
			}
			catch(Exception ex)
			{
				// An exception here is only logged, and the code below still runs and goes on to
				// save or cancel.
				_logger.LogErr("Exception occurred while validating the selected service levels. {0}", ex.ToString());
			}

			// m_haveChanges is set only by a toggle click, so an unchanged form closes through the
			// controller's cancel path.
			if (!m_haveChanges)
			{
				MyController.CancelBtnClicked();
			}
			else
			{
				MyController.SaveBtnClicked();
			}
		}

		protected override void btnCancel_Click(object sender, EventArgs e)
		{
			MyController.CancelBtnClicked();
		}

		#endregion

		#region private helper methods

		/// <summary>
		/// Shared by all five click handlers. It is never cleared except by KioskViewActivated.
		/// </summary>
		private void SettingChanged()
		{
			this.btnSave.Enabled = true;
			this.m_haveChanges = true;
		}


		#endregion


		#region Event Handlers

		private void btnServiceType1_Click(object sender, System.EventArgs e)
		{
			SettingChanged();
			// Passes this button's Checked state to the controller under slot 0. The other
			// handlers do the same for slots 1 to 4.
			MyController.SetServiceTypeEnabled(0, this.btnServiceType1.Checked);
		}

		private void btnServiceType2_Click(object sender, System.EventArgs e)
		{
			SettingChanged();
			MyController.SetServiceTypeEnabled(1, this.btnServiceType2.Checked);
		}

		private void btnServiceType3_Click(object sender, System.EventArgs e)
		{
			SettingChanged();
			MyController.SetServiceTypeEnabled(2, this.btnServiceType3.Checked);
		}

		private void btnServiceType4_Click(object sender, System.EventArgs e)
		{
			SettingChanged();
			MyController.SetServiceTypeEnabled(3, this.btnServiceType4.Checked);
		}


		private void btnServiceType5_Click(object sender, System.EventArgs e)
		{
			SettingChanged();
			MyController.SetServiceTypeEnabled(4, this.btnServiceType5.Checked);
		}

		#endregion

		#region Privates

		/// <summary>
		/// Shows a modal alert with a single OK button; strMsgKey is a database key for the
		/// message, not literal text.
		/// </summary>
		private void HandleError(string strMsgKey)
		{
			KioskMessageBox dialog = new KioskMessageBox();

			dialog.TextColor = Color.Black;	
			dialog.LabelDatabaseKeys="Dialog.Button.OK";
			dialog.ButtonDatabaseKeys="Dialog.Button.OK";
			dialog.BackgroundDatabaseKey=( string )"Dialog.Background.Alert";			
			dialog.MessageDatabaseKey=strMsgKey;
			dialog.ShowDialog();		
		}
		#endregion

		#region Data members

		/// <summary>
		/// Number of slots validated on Save; it must not exceed the length of _arrServiceBtns.
		/// </summary>
		private const int _nTotalServiceLevels = 5;
		/// <summary>
		/// Upper bound on checked slots accepted by Save; the lower bound of one is fixed in
		/// btnSave_Click.
		/// </summary>
		private const int _nAllowedServiceLevels = 3;
		private Container components = null;
		private TransparentLabel lblServiceType4;
		private TransparentLabel lblServiceType3;
		private TransparentLabel lblServiceType2;
		private TransparentLabel lblServiceType1;
		private TransparentLabel lblServiceTypeHeading;
		private ImageToggleButton btnServiceType1;
		private ImageToggleButton btnServiceType2;
		private ImageToggleButton btnServiceType3;
		private ImageToggleButton btnServiceType4;
		private ImageBox imgServiceTypePanel;
		private TransparentLabel lblPick;
		private TransparentLabel lblServiceType5;
		private ImageToggleButton btnServiceType5;
		private ImageToggleButton[] _arrServiceBtns;
		private bool m_haveChanges = false;
		private LoggingHelper _logger = null;

		#endregion
	}
}
