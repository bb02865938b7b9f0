/*
 * Lets an administrator set the large-volume print threshold with a spin control bound to a
 * controller. When the kiosk view activates, the form asks the controller to reload, copies the
 * controller's threshold into the spin control, and disables Save until the user changes the
 * value. Save pushes the spin value into the controller's property before calling SaveBtnClicked,
 * because the controller persists the value it holds. Cancel only notifies the controller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
   /// Form for selecting the large volume print threshold
	/// </summary>
	public class FormPrinterSetupLargeVolume : FormSetupBase, IKioskViewTransition
   {
		private System.ComponentModel.Container components = null;
		private TransparentLabel lblLargeVolumeThreshold;
		private NumberSpinControl spinLargeVolumeThreshold;
		private TransparentLabel txtInstructions;
		private TransparentLabel txtInstructionTitle;
		private ImageBox imageBox;

		private LoggingHelper _logger;
		/// <summary>
		/// True once the user has changed the spin value since the last activation; RefreshView
		/// mirrors it onto btnSave.Enabled.
		/// </summary>
		private bool _bValueChanged;

		public interface IController
		{
			void EnteringForm();
			void SaveBtnClicked();
			void CancelBtnClicked();
			int LargeVolumeThreshold { get; set; }
		}

		private IController MyController
		{
			// The `as` cast yields null if the assigned controller does not implement IController,
			// and every call through MyController would then throw NullReferenceException.
			get{ return Controller as IController; }
		}

		public FormPrinterSetupLargeVolume(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormPrinterSetupLargeVolume");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
         this.lblLargeVolumeThreshold = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.spinLargeVolumeThreshold = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
			this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.txtInstructionTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.DatabaseKey = "FormPrinterSetupLargeVolume.lblTitle";
			this.lblTitle.TextDatabaseKey = "FormPrinterSetupLargeVolume.lblTitle";
			// 
			// lblLargeVolumeThreshold
			// 
			this.lblLargeVolumeThreshold.DatabaseKey = "FormPrinterSetupLargeVolume.lblLargeVolumeThreshold";
			this.lblLargeVolumeThreshold.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLargeVolumeThreshold.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Headline1;
			this.lblLargeVolumeThreshold.ForeColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(72)))), ((System.Int32)(((System.Byte)(72)))), ((System.Int32)(((System.Byte)(72)))));
			this.lblLargeVolumeThreshold.IdentifierForControl = null;
			this.lblLargeVolumeThreshold.Location = new System.Drawing.Point(54, 105);
			this.lblLargeVolumeThreshold.Name = "lblLargeVolumeThreshold";
			this.lblLargeVolumeThreshold.Size = new System.Drawing.Size(222, 40);
			this.lblLargeVolumeThreshold.StaticContentControl = true;
			this.lblLargeVolumeThreshold.TabIndex = 227;
			this.lblLargeVolumeThreshold.Text = "lblLargeVolumeThreshold";
			this.lblLargeVolumeThreshold.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblLargeVolumeThreshold.TextAlignLocked = false;
			this.lblLargeVolumeThreshold.TextColorKey = null;
			this.lblLargeVolumeThreshold.TextDatabaseKey = "FormPrinterSetupLargeVolume.lblLargeVolumeThreshold";
			this.lblLargeVolumeThreshold.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Headline1;
			this.lblLargeVolumeThreshold.TextMargin = 0;
			this.lblLargeVolumeThreshold.TextOpacity = 255;
			this.lblLargeVolumeThreshold.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblLargeVolumeThreshold.TextUseParentText = true;
			this.lblLargeVolumeThreshold.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// spinLargeVolumeThreshold
			// 
			this.spinLargeVolumeThreshold.BackColor = System.Drawing.Color.Transparent;
			this.spinLargeVolumeThreshold.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
			this.spinLargeVolumeThreshold.EditBoxImageKey = "CommonAdminForm.SetupField1";
			this.spinLargeVolumeThreshold.IdentifierForControl = null;
			this.spinLargeVolumeThreshold.LocalizedCoordsLanguage = "";
			this.spinLargeVolumeThreshold.Location = new System.Drawing.Point(58, 148);
			this.spinLargeVolumeThreshold.Max = 99999;
			this.spinLargeVolumeThreshold.MaxLength = 5;
			this.spinLargeVolumeThreshold.Min = 0;
			this.spinLargeVolumeThreshold.Name = "spinLargeVolumeThreshold";
			this.spinLargeVolumeThreshold.ReadOnly = false;
			this.spinLargeVolumeThreshold.Size = new System.Drawing.Size(150, 74);
			this.spinLargeVolumeThreshold.StaticContentControl = true;
			this.spinLargeVolumeThreshold.StepValue = 1;
			this.spinLargeVolumeThreshold.TabIndex = 365;
			this.spinLargeVolumeThreshold.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
			this.spinLargeVolumeThreshold.Value = 0;
			this.spinLargeVolumeThreshold.ValueChanged += new ValueChangedEventHandler(this.spinLargeVolumeThreshold_ValueChanged);
			// 
			// txtInstructions
			// 
			this.txtInstructions.DatabaseKey = "FormPrinterSetupLargeVolume.Instructions";
			this.txtInstructions.Font = new System.Drawing.Font("Arial", 10F);
			this.txtInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBody;
			this.txtInstructions.ForeColor = System.Drawing.Color.Black;
			this.txtInstructions.IdentifierForControl = null;
			this.txtInstructions.Location = new System.Drawing.Point(683, 118);
			this.txtInstructions.Name = "txtInstructions";
			this.txtInstructions.Size = new System.Drawing.Size(323, 365);
			this.txtInstructions.StaticContentControl = true;
			this.txtInstructions.TabIndex = 366;
			this.txtInstructions.Text = "label";
			this.txtInstructions.TextAlignLocked = false;
			this.txtInstructions.TextColorKey = null;
			this.txtInstructions.TextDatabaseKey = "FormPrinterSetupLargeVolume.Instructions";
			this.txtInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBody;
			this.txtInstructions.TextMargin = 0;
			this.txtInstructions.TextOpacity = 255;
			this.txtInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
			this.txtInstructions.TextUseParentText = true;
			this.txtInstructions.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// txtInstructionTitle
			// 
			this.txtInstructionTitle.DatabaseKey = "FormCalibratePrinter.lblInstructions";
			this.txtInstructionTitle.Font = new System.Drawing.Font("Arial", 10F);
			this.txtInstructionTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBody;
			this.txtInstructionTitle.ForeColor = System.Drawing.Color.Black;
			this.txtInstructionTitle.IdentifierForControl = null;
			this.txtInstructionTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtInstructionTitle.Location = new System.Drawing.Point(674, 76);
			this.txtInstructionTitle.Name = "txtInstructionTitle";
			this.txtInstructionTitle.Size = new System.Drawing.Size(331, 24);
			this.txtInstructionTitle.StaticContentControl = true;
			this.txtInstructionTitle.TabIndex = 368;
			this.txtInstructionTitle.Text = "label";
			this.txtInstructionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtInstructionTitle.TextAlignLocked = false;
			this.txtInstructionTitle.TextColorKey = null;
			this.txtInstructionTitle.TextDatabaseKey = "FormCalibratePrinter.lblInstructions";
			this.txtInstructionTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBody;
			this.txtInstructionTitle.TextMargin = 0;
			this.txtInstructionTitle.TextOpacity = 255;
			this.txtInstructionTitle.TextTrimming = System.Drawing.StringTrimming.Word;
			this.txtInstructionTitle.TextUseParentText = true;
			this.txtInstructionTitle.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox
			// 
			this.imageBox.DatabaseKey = "FormScanFilm.TabBase-long";
			this.imageBox.IdentifierForControl = "FormScanFilm.TabBase-long";
			this.imageBox.Location = new System.Drawing.Point(657, 60);
			this.imageBox.Name = "imageBox";
			this.imageBox.Size = new System.Drawing.Size(367, 690);
			this.imageBox.StaticContentControl = false;
			this.imageBox.TabIndex = 367;
			// 
			// FormPrinterSetupLargeVolume
			// 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.txtInstructions);
			this.Controls.Add(this.txtInstructionTitle);
			this.Controls.Add(this.imageBox);
			this.Controls.Add(this.spinLargeVolumeThreshold);
			this.Controls.Add(this.lblLargeVolumeThreshold);
			this.Name = "FormPrinterSetupLargeVolume";
			this.ShowInTaskbar = false;
			this.Text = "FormPrinterSetupLargeVolume";
			this.Controls.SetChildIndex(this.platform, 0);
			this.Controls.SetChildIndex(this.VersionLabel, 0);
			this.Controls.SetChildIndex(this.rule, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.lblLargeVolumeThreshold, 0);
			this.Controls.SetChildIndex(this.spinLargeVolumeThreshold, 0);
			this.Controls.SetChildIndex(this.imageBox, 0);
			this.Controls.SetChildIndex(this.txtInstructionTitle, 0);
			this.Controls.SetChildIndex(this.txtInstructions, 0);
			this.Controls.SetChildIndex(this.lblCancel, 0);
			this.Controls.SetChildIndex(this.lblSave, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnSave, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Members
		public void KioskViewActivated()
		{
			// Runs first so the controller reloads the threshold from the printer attributes
			// before it is read on the next line.
			MyController.EnteringForm();
			spinLargeVolumeThreshold.Value = MyController.LargeVolumeThreshold;
			// Cleared after the assignment above, in case setting Value raises ValueChanged and
			// marks the form as edited before the user touches it.
			_bValueChanged = false;
			this.RefreshView();
		}
		#endregion

		protected override void btnSave_Click(object sender, EventArgs e)
		{
			// Set before SaveBtnClicked, which saves whatever value the controller holds; the
			// designer limits the spin control to 0–99999.
			MyController.LargeVolumeThreshold = spinLargeVolumeThreshold.Value;
			MyController.SaveBtnClicked();
		}

		protected override void btnCancel_Click(object sender, EventArgs e)
		{
			MyController.CancelBtnClicked();
		}

		private void spinLargeVolumeThreshold_ValueChanged(object sender, EventArgs e)
		{
			_bValueChanged = true;
			this.RefreshView();
		}

		/// <summary>
		/// Enables the save button once the value has changed
		/// </summary>
		private void RefreshView()
		{
			btnSave.Enabled = _bValueChanged;
		}
	}
}
