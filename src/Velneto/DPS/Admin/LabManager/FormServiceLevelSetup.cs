/*
 * Kiosk admin screen for editing three pickup-time settings with spin controls, while a controller
 * reached through the base Controller holds and stores the values. On activation the form asks the
 * controller to load settings, copies three values into the spinners and turns Save off. Any
 * spinner change turns Save back on. Save writes the spinner values to the controller and then
 * calls its Save. Cancel hands straight to the controller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.LabManager
{
	public class FormServiceLevelSetup : FormSetupBase, IKioskViewTransition
	{
		#region IFormServiceLevelSetupController
		public interface IFormServiceLevelSetupController
		{
			void Save();
			void Cancel();
			void EnteringForm();

			int MinutesMinimumTime
			{
				get;
				set;
			}
			int OneHourMinimumTime
			{
				get;
				set;
			}
			DateTime SameDayPickupTime
			{
				get;
				set;
			}
			int MultiDayTurnaround
			{
				get;
				set;
			}
			DateTime MultiNextCutoffTime
			{
				get;
				set;
			}
		}
		#endregion


		private System.ComponentModel.IContainer components = null;

        private TransparentLabel lblMinutesMin;
        private TransparentLabel lblHourMin;
        private TransparentLabel lblMultiDayInterval;
        private NumberSpinControl spnCtrlHourMin;
        private NumberSpinControl spnCtrlMultiDayInterval;
        private NumberSpinControl spnCtrlMinutesMin;
        private TransparentLabel transparentLabel1;
        private TransparentLabel transparentLabel2;
        private TransparentLabel transparentLabel3;
        
        public FormServiceLevelSetup(ViewSettings vs)
            : base(vs)
		{
			InitializeComponent();
		}

		#region IKioskViewTransition Members

		/// <summary>
		/// EnteringForm must run before the property reads, because the controller loads its
		/// settings there. Save is disabled last, after the assignments, so the screen opens with
		/// Save off until spinCtrl_ValueChanged runs.
		/// </summary>
		public void KioskViewActivated()
		{
            this.MyController.EnteringForm();

            spnCtrlMinutesMin.Value = this.MyController.MinutesMinimumTime;
            spnCtrlHourMin.Value = this.MyController.OneHourMinimumTime;
            spnCtrlMultiDayInterval.Value = this.MyController.MultiDayTurnaround;
            btnSave.Enabled = false;
		}

		#endregion

		/// <summary>
		/// The cast throws InvalidCastException if the attached controller does not implement the
		/// nested interface.
		/// </summary>
		public IFormServiceLevelSetupController MyController
		{
			get
			{
				return (IFormServiceLevelSetupController)this.Controller;
			}
		}

		/// <summary>
		/// The values are written before Save because Save persists them and then navigates away
		/// from this form.
		/// </summary>
		protected override void btnSave_Click(object sender, System.EventArgs e)
		{
			//update with values
			this.MyController.MinutesMinimumTime = spnCtrlMinutesMin.Value;
            this.MyController.OneHourMinimumTime = spnCtrlHourMin.Value;
            this.MyController.MultiDayTurnaround = spnCtrlMultiDayInterval.Value;

			this.MyController.Save();
			
		}

		protected override void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.MyController.Cancel();
		}

		#region Dispose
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

		#endregion
		/// <summary>
		/// All three spinners share this handler, so any edit enables Save.
		/// </summary>
		private void spinCtrl_ValueChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		/// <summary>
		/// Both minute spinners allow 5 to 60 in steps of 5, and the multi-day spinner allows 2 to
		/// 7 in steps of 1. Each SetChildIndex(…, 0) moves a control to the front, so lblTitle,
		/// called last, ends frontmost.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblMinutesMin = new TransparentLabel();
            this.lblHourMin = new TransparentLabel();
            this.lblMultiDayInterval = new TransparentLabel();
            this.spnCtrlHourMin = new NumberSpinControl();
            this.spnCtrlMultiDayInterval = new NumberSpinControl();
            this.spnCtrlMinutesMin = new NumberSpinControl();
            this.transparentLabel1 = new TransparentLabel();
            this.transparentLabel2 = new TransparentLabel();
            this.transparentLabel3 = new TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "LabManager.FormServiceLevelSettings.lblTitle";
            this.lblTitle.Text = "";
            this.lblTitle.TextDatabaseKey = "LabManager.FormServiceLevelSettings.lblTitle";
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            // 
            // lblMinutesMin
            // 
            this.lblMinutesMin.DatabaseKey = "LabManager.FormServiceLevelSettings.lblMinutesMinTime";
            this.lblMinutesMin.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinutesMin.FontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.lblMinutesMin.ForeColor = System.Drawing.Color.White;
            this.lblMinutesMin.IdentifierForControl = null;
            this.lblMinutesMin.Location = new System.Drawing.Point(21, 95);
            this.lblMinutesMin.Name = "lblMinutesMin";
            this.lblMinutesMin.Size = new System.Drawing.Size(301, 74);
            this.lblMinutesMin.StaticContentControl = true;
            this.lblMinutesMin.TabIndex = 346;
            this.lblMinutesMin.Text = "Round Delivery time up to nearest:";
            this.lblMinutesMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMinutesMin.TextAlignLocked = false;
            this.lblMinutesMin.TextColorKey = null;
            this.lblMinutesMin.TextDatabaseKey = "LabManager.FormServiceLevelSettings.lblMinutesMinTime";
            this.lblMinutesMin.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.lblMinutesMin.TextMargin = 0;
            this.lblMinutesMin.TextOpacity = 255;
            this.lblMinutesMin.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMinutesMin.TextUseParentText = true;
            this.lblMinutesMin.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblHourMin
            // 
            this.lblHourMin.DatabaseKey = "LabManager.FormServiceLevelSettings.lblHourMinTime";
            this.lblHourMin.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHourMin.FontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.lblHourMin.ForeColor = System.Drawing.Color.White;
            this.lblHourMin.IdentifierForControl = null;
            this.lblHourMin.Location = new System.Drawing.Point(21, 191);
            this.lblHourMin.Name = "lblHourMin";
            this.lblHourMin.Size = new System.Drawing.Size(301, 74);
            this.lblHourMin.StaticContentControl = true;
            this.lblHourMin.TabIndex = 348;
            this.lblHourMin.Text = "Round Delivery time up to nearest:";
            this.lblHourMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHourMin.TextAlignLocked = false;
            this.lblHourMin.TextColorKey = null;
            this.lblHourMin.TextDatabaseKey = "LabManager.FormServiceLevelSettings.lblHourMinTime";
            this.lblHourMin.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.lblHourMin.TextMargin = 0;
            this.lblHourMin.TextOpacity = 255;
            this.lblHourMin.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblHourMin.TextUseParentText = true;
            this.lblHourMin.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblMultiDayInterval
            // 
            this.lblMultiDayInterval.DatabaseKey = "LabManager.FormServiceLevelSettings.lblMultiDay";
            this.lblMultiDayInterval.Enabled = false;
            this.lblMultiDayInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMultiDayInterval.FontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.lblMultiDayInterval.ForeColor = System.Drawing.Color.White;
            this.lblMultiDayInterval.IdentifierForControl = null;
            this.lblMultiDayInterval.Location = new System.Drawing.Point(21, 287);
            this.lblMultiDayInterval.Name = "lblMultiDayInterval";
            this.lblMultiDayInterval.Size = new System.Drawing.Size(301, 74);
            this.lblMultiDayInterval.StaticContentControl = true;
            this.lblMultiDayInterval.TabIndex = 352;
            this.lblMultiDayInterval.Text = "Round Delivery time up to nearest:";
            this.lblMultiDayInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMultiDayInterval.TextAlignLocked = false;
            this.lblMultiDayInterval.TextColorKey = null;
            this.lblMultiDayInterval.TextDatabaseKey = "LabManager.FormServiceLevelSettings.lblMultiDay";
            this.lblMultiDayInterval.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.lblMultiDayInterval.TextMargin = 0;
            this.lblMultiDayInterval.TextOpacity = 255;
            this.lblMultiDayInterval.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMultiDayInterval.TextUseParentText = true;
            this.lblMultiDayInterval.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlHourMin
            // 
            this.spnCtrlHourMin.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlHourMin.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlHourMin.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlHourMin.LocalizedCoordsLanguage = "";
            this.spnCtrlHourMin.Location = new System.Drawing.Point(355, 191);
            this.spnCtrlHourMin.Max = 60;
            this.spnCtrlHourMin.MaxLength = 2;
            this.spnCtrlHourMin.Min = 5;
            this.spnCtrlHourMin.Name = "spnCtrlHourMin";
            this.spnCtrlHourMin.ReadOnly = false;
            this.spnCtrlHourMin.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlHourMin.StepValue = 5;
            this.spnCtrlHourMin.TabIndex = 355;
            this.spnCtrlHourMin.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlHourMin.Value = 5;
            this.spnCtrlHourMin.ValueChanged += new ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // spnCtrlMultiDayInterval
            // 
            this.spnCtrlMultiDayInterval.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlMultiDayInterval.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlMultiDayInterval.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlMultiDayInterval.LocalizedCoordsLanguage = "";
            this.spnCtrlMultiDayInterval.Location = new System.Drawing.Point(355, 287);
            this.spnCtrlMultiDayInterval.Max = 7;
            this.spnCtrlMultiDayInterval.MaxLength = 1;
            this.spnCtrlMultiDayInterval.Min = 2;
            this.spnCtrlMultiDayInterval.Name = "spnCtrlMultiDayInterval";
            this.spnCtrlMultiDayInterval.ReadOnly = false;
            this.spnCtrlMultiDayInterval.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlMultiDayInterval.StepValue = 1;
            this.spnCtrlMultiDayInterval.TabIndex = 356;
            this.spnCtrlMultiDayInterval.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlMultiDayInterval.Value = 2;
            this.spnCtrlMultiDayInterval.ValueChanged += new ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // spnCtrlMinutesMin
            // 
            this.spnCtrlMinutesMin.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlMinutesMin.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlMinutesMin.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlMinutesMin.LocalizedCoordsLanguage = "";
            this.spnCtrlMinutesMin.Location = new System.Drawing.Point(355, 95);
            this.spnCtrlMinutesMin.Max = 60;
            this.spnCtrlMinutesMin.MaxLength = 2;
            this.spnCtrlMinutesMin.Min = 5;
            this.spnCtrlMinutesMin.Name = "spnCtrlMinutesMin";
            this.spnCtrlMinutesMin.ReadOnly = false;
            this.spnCtrlMinutesMin.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlMinutesMin.StepValue = 5;
            this.spnCtrlMinutesMin.TabIndex = 357;
            this.spnCtrlMinutesMin.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlMinutesMin.Value = 5;
            this.spnCtrlMinutesMin.ValueChanged += new ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "LabManager.lblValuesTo60";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(352, 151);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 358;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "LabManager.lblValuesTo60";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "LabManager.lblValuesTo60";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(352, 246);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 359;
            this.transparentLabel2.Text = "transparentLabel2";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "LabManager.lblValuesTo60";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = 255;
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "LabManager.lblValuesTo7";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(352, 342);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 360;
            this.transparentLabel3.Text = "transparentLabel3";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "LabManager.lblValuesTo7";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RESOURCE;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormServiceLevelSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.spnCtrlMinutesMin);
            this.Controls.Add(this.spnCtrlHourMin);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.lblHourMin);
            this.Controls.Add(this.lblMinutesMin);
            this.Controls.Add(this.spnCtrlMultiDayInterval);
            this.Controls.Add(this.lblMultiDayInterval);
            this.Name = "FormServiceLevelSetup";
            this.Text = "FormServiceLevelSetup";
            this.Controls.SetChildIndex(this.lblMultiDayInterval, 0);
            this.Controls.SetChildIndex(this.spnCtrlMultiDayInterval, 0);
            this.Controls.SetChildIndex(this.lblMinutesMin, 0);
            this.Controls.SetChildIndex(this.lblHourMin, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.spnCtrlHourMin, 0);
            this.Controls.SetChildIndex(this.spnCtrlMinutesMin, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.ResumeLayout(false);

		}
	}
}
