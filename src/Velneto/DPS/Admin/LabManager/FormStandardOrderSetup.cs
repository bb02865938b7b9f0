/*
 * Kiosk admin screen for editing one average order time value. On activation it has the controller
 * load the stored value, shows it in a spinner limited to 0–99, and disables Save until the
 * spinner changes. Save copies the spinner value into the controller and then calls the
 * controller's Save; Cancel goes straight to the controller.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.LabMgr;
using Velneto.DPS.Admin;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.Admin.LabManager
{
	public class FormStandardOrderSetup : FormSetupBase, IKioskViewTransition
	{
		private System.ComponentModel.IContainer components;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl spnCtrlAvgOrderTime;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblAvgOrderTime;

		public FormStandardOrderSetup(ViewSettings vs) : base(vs)
		{
			InitializeComponent();
		}

		/// <summary>
		/// EnteringForm must run before AvgOrderTime is read, because it refreshes the controller's
		/// cached value from the stored setting.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			spnCtrlAvgOrderTime.Value = MyController.AvgOrderTime;
			// Disabled after the spinner is loaded, so any ValueChanged raised by that load does
			// not leave Save enabled.
			btnSave.Enabled = false;
		}

		/// <summary>
		/// The cast throws if the base Controller is not this interface's implementation.
		/// </summary>
		public IFormStandardOrderSetupController MyController 
		{
			get { return (IFormStandardOrderSetupController) Controller; } 
		}

		protected override void btnSave_Click(object sender, EventArgs e)
		{
			// Must come before Save, because Save writes the controller's field and not the
			// spinner.
			MyController.AvgOrderTime = spnCtrlAvgOrderTime.Value;
			MyController.Save();
		}

		protected override void btnCancel_Click(object sender, EventArgs e)
		{
			MyController.Cancel();
		}

		private void spinCtrl_ValueChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlAvgOrderTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.lblAvgOrderTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "LabManager.FormStandardOrder.lblTitle";
            this.lblTitle.Text = "";
            this.lblTitle.TextDatabaseKey = "LabManager.FormStandardOrder.lblTitle";
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "LabManager.lblValuesTo99";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NoCategory;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(352, 151);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 361;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "LabManager.lblValuesTo99";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NoCategory;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlAvgOrderTime
            // 
            this.spnCtrlAvgOrderTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlAvgOrderTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlAvgOrderTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlAvgOrderTime.LocalizedCoordsLanguage = "";
            this.spnCtrlAvgOrderTime.Location = new System.Drawing.Point(355, 95);
            this.spnCtrlAvgOrderTime.Max = 99;
            this.spnCtrlAvgOrderTime.MaxLength = 2;
            this.spnCtrlAvgOrderTime.Min = 0;
            this.spnCtrlAvgOrderTime.Name = "spnCtrlAvgOrderTime";
            this.spnCtrlAvgOrderTime.ReadOnly = false;
            this.spnCtrlAvgOrderTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlAvgOrderTime.StepValue = 1;
            this.spnCtrlAvgOrderTime.TabIndex = 360;
            this.spnCtrlAvgOrderTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlAvgOrderTime.Value = 0;
            this.spnCtrlAvgOrderTime.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // lblAvgOrderTime
            // 
            this.lblAvgOrderTime.DatabaseKey = "LabManager.FormStandardOrder.lblAvgTime";
            this.lblAvgOrderTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblAvgOrderTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NoCategory;
            this.lblAvgOrderTime.ForeColor = System.Drawing.Color.White;
            this.lblAvgOrderTime.IdentifierForControl = null;
            this.lblAvgOrderTime.Location = new System.Drawing.Point(21, 95);
            this.lblAvgOrderTime.Name = "lblAvgOrderTime";
            this.lblAvgOrderTime.Size = new System.Drawing.Size(301, 74);
            this.lblAvgOrderTime.StaticContentControl = true;
            this.lblAvgOrderTime.TabIndex = 359;
            this.lblAvgOrderTime.Text = "label";
            this.lblAvgOrderTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAvgOrderTime.TextAlignLocked = false;
            this.lblAvgOrderTime.TextColorKey = null;
            this.lblAvgOrderTime.TextDatabaseKey = "LabManager.FormStandardOrder.lblAvgTime";
            this.lblAvgOrderTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NoCategory;
            this.lblAvgOrderTime.TextMargin = 0;
            this.lblAvgOrderTime.TextOpacity = ((byte)(255));
            this.lblAvgOrderTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblAvgOrderTime.TextUseParentText = true;
            this.lblAvgOrderTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormStandardOrderSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.spnCtrlAvgOrderTime);
            this.Controls.Add(this.lblAvgOrderTime);
            this.Name = "FormStandardOrderSetup";
            this.Text = "FormStandardOrderSetup";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.lblAvgOrderTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlAvgOrderTime, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#region IFormStandardOrderSetupController
		public interface IFormStandardOrderSetupController
		{
			void Save();
			void Cancel();
			void EnteringForm();
			int AvgOrderTime { get; set; }			
		}
		#endregion
	}
}
