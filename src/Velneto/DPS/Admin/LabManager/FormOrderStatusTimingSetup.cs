/*
 * Kiosk setup screen for a single integer refresh rate, which the spin control limits to 60–999.
 * On activation it tells the controller the form is being entered, loads the controller's current
 * rate into the spinner and disables Save. Any later spinner change enables Save again. Save
 * copies the spinner value into the controller and then calls the controller's Save, while Cancel
 * is handed straight to the controller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.DPS.Admin.LabManager
{
	public class FormOrderStatusTimingSetup : FormSetupBase, IKioskViewTransition
    {
        #region Instance data
        private System.ComponentModel.IContainer components;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl spnCtrlRefreshRate;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRefreshRate;
		#endregion

		#region Cleanup
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components!=null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Forms Designer generated code

        private void InitializeComponent()
		{
			this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.spnCtrlRefreshRate = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
			this.lblRefreshRate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			this.lblTitle.DatabaseKey = "LabManager.FormOrderStatusTiming.lblTitle";
			this.lblTitle.TextDatabaseKey = "LabManager.FormOrderStatusTiming.lblTitle";
			this.transparentLabel1.DatabaseKey = "LabManager.lblValues60To999";
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardText;
			this.transparentLabel1.ForeColor = System.Drawing.Color.White;
			this.transparentLabel1.IdentifierForControl = null;
			this.transparentLabel1.Location = new System.Drawing.Point(352, 151);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(100, 40);
			this.transparentLabel1.StaticContentControl = true;
			this.transparentLabel1.TabIndex = 364;
			this.transparentLabel1.Text = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = "LabManager.lblValues60To999";
			this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardText;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = 255;
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
			this.spnCtrlRefreshRate.BackColor = System.Drawing.Color.Transparent;
			this.spnCtrlRefreshRate.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
			this.spnCtrlRefreshRate.EditBoxImageKey = "CommonAdminForm.SetupField1";
			this.spnCtrlRefreshRate.LocalizedCoordsLanguage = "";
			this.spnCtrlRefreshRate.Location = new System.Drawing.Point(355, 95);
			this.spnCtrlRefreshRate.Max = 999;
			this.spnCtrlRefreshRate.MaxLength = 3;
			this.spnCtrlRefreshRate.Min = 60;
			this.spnCtrlRefreshRate.Name = "spnCtrlRefreshRate";
			this.spnCtrlRefreshRate.ReadOnly = false;
			this.spnCtrlRefreshRate.Size = new System.Drawing.Size(150, 74);
			this.spnCtrlRefreshRate.StepValue = 1;
			this.spnCtrlRefreshRate.TabIndex = 363;
			this.spnCtrlRefreshRate.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
			this.spnCtrlRefreshRate.Value = 999;
			this.spnCtrlRefreshRate.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spnCtrlRefreshRate_ValueChanged);
			this.lblRefreshRate.DatabaseKey = "LabManager.FormOrderStatusTiming.lblRefreshRate";
			this.lblRefreshRate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRefreshRate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardText;
			this.lblRefreshRate.ForeColor = System.Drawing.Color.White;
			this.lblRefreshRate.IdentifierForControl = null;
			this.lblRefreshRate.Location = new System.Drawing.Point(21, 95);
			this.lblRefreshRate.Name = "lblRefreshRate";
			this.lblRefreshRate.Size = new System.Drawing.Size(301, 74);
			this.lblRefreshRate.StaticContentControl = true;
			this.lblRefreshRate.TabIndex = 362;
			this.lblRefreshRate.Text = "label";
			this.lblRefreshRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblRefreshRate.TextAlignLocked = false;
			this.lblRefreshRate.TextColorKey = null;
			this.lblRefreshRate.TextDatabaseKey = "LabManager.FormOrderStatusTiming.lblRefreshRate";
			this.lblRefreshRate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardText;
			this.lblRefreshRate.TextMargin = 0;
			this.lblRefreshRate.TextOpacity = 255;
			this.lblRefreshRate.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblRefreshRate.TextUseParentText = true;
			this.lblRefreshRate.Trimming = System.Drawing.StringTrimming.Word;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.spnCtrlRefreshRate);
			this.Controls.Add(this.lblRefreshRate);
			this.Name = "FormOrderStatusTimingSetup";
			this.Text = "FormOrderStatusTimingSetup";
			this.Controls.SetChildIndex(this.btnSave, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.lblSave, 0);
			this.Controls.SetChildIndex(this.lblCancel, 0);
			this.Controls.SetChildIndex(this.rule, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.lblRefreshRate, 0);
			this.Controls.SetChildIndex(this.spnCtrlRefreshRate, 0);
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.ResumeLayout(false);
		}
		#endregion


		public interface IFormOrderStatusTimingSetupController
		{
			void Save();
			void Cancel();
			void EnteringForm();
			int CompletionTimeRefreshRate{ get; set; }
		}

		public FormOrderStatusTimingSetup(ViewSettings vs) : base(vs)
        {
            InitializeComponent();
        }
        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            MyController.EnteringForm();
			spnCtrlRefreshRate.Value = MyController.CompletionTimeRefreshRate;

			// Save is disabled after the value is loaded, so the form opens with Save off even if
			// that assignment raised ValueChanged.
			btnSave.Enabled = false;
		}

		#endregion

        #region Controller
        public IFormOrderStatusTimingSetupController MyController
        {
            get
            {
                // Throws InvalidCastException if the assigned Controller does not implement this
                // interface.
                return (IFormOrderStatusTimingSetupController)this.Controller;
            }
        }
        #endregion

        protected override void btnSave_Click(object sender, EventArgs e)
        {
            // The edited rate goes into the controller before its Save is called.
            MyController.CompletionTimeRefreshRate = spnCtrlRefreshRate.Value;
            MyController.Save();
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.Cancel();
        }

        private void spnCtrlRefreshRate_ValueChanged(object sender, EventArgs e)
        {
			btnSave.Enabled = true;
        }


    }
}
