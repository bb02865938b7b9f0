/*
 * Shows one toggle that pauses or releases the printers through its controller. Activation loads
 * PrintersPaused into the toggle. Save is relabelled Done and only goes back, and Cancel is
 * hidden.
 */
using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.Tools
{
	/// <summary>
	/// The small format printers: their print jobs released or paused (the Tools tab's manage printers button).
	/// </summary>
	public class FormManagePrinters : FormSetupBase, IKioskViewTransition
	{
		private ImageToggleButton btnPausePrinters;
		private TransparentLabel lblPausePrinters;

		public FormManagePrinters(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			lblSave.TextDatabaseKey = "Common.Done";
			btnCancel.Visible = false;
			lblCancel.Visible = false;
		}

		private IController MyController
		{
			get { return (IController)Controller; }
		}

		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			btnPausePrinters.Checked = MyController.PrintersPaused;
			btnSave.Enabled = true;
		}

		protected override void btnSave_Click(object sender, EventArgs e)
		{
			HandlePrevious();
		}

		private void btnPausePrinters_Click(object sender, EventArgs e)
		{
			MyController.PrintersPaused = btnPausePrinters.Checked;
			// Reading the value back makes the toggle show what the controller holds after the
			// assignment, not just what was clicked.
			btnPausePrinters.Checked = MyController.PrintersPaused;
		}

		private void InitializeComponent()
		{
			this.btnPausePrinters = new ImageToggleButton();
			this.lblPausePrinters = new TransparentLabel();
			this.SuspendLayout();
			this.lblTitle.DatabaseKey = "FormManagePrinters.lblTitle";
			this.lblTitle.TextDatabaseKey = "FormManagePrinters.lblTitle";

			this.btnPausePrinters.Name = "btnPausePrinters";
			this.btnPausePrinters.DatabaseKey = "CommonAdminForm.Checkbox";
			this.btnPausePrinters.Location = new Point(21, 95);
			this.btnPausePrinters.Size = new Size(43, 43);
			this.btnPausePrinters.Click += new EventHandler(this.btnPausePrinters_Click);

			this.lblPausePrinters.Name = "lblPausePrinters";
			this.lblPausePrinters.DatabaseKey = "FormManagePrinters.lblPausePrinters";
			this.lblPausePrinters.TextDatabaseKey = "FormManagePrinters.lblPausePrinters";
			this.lblPausePrinters.FontCategory = TextCategory.NoCategory;
			this.lblPausePrinters.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.lblPausePrinters.ForeColor = Color.White;
			this.lblPausePrinters.TextAlign = ContentAlignment.MiddleLeft;
			this.lblPausePrinters.Location = new Point(80, 95);
			this.lblPausePrinters.Size = new Size(600, 43);

			this.Controls.Add(this.btnPausePrinters);
			this.Controls.Add(this.lblPausePrinters);
			this.Controls.SetChildIndex(this.btnPausePrinters, 0);
			this.Controls.SetChildIndex(this.lblPausePrinters, 0);
			this.Name = "FormManagePrinters";
			this.ResumeLayout(false);
		}

		#region IController
		public interface IController
		{
			void EnteringForm();
			bool PrintersPaused { get; set; }
		}
		#endregion
	}
}
