/*
 * Shows the printers one at a time and hands every action to a controller that implements the
 * nested IController, reached through the base form's Controller property. On activation the
 * controller is told the form is entering, then ShowPrinter loads the current printer and sets
 * each button from the controller's flags. Next Printer asks for the current index plus one, and
 * ShowPrinter wraps it so the last printer leads back to the first. Save calls DoneButtonClick,
 * and Cancel is hidden.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// The DPS printer setup menu: the healthy printers one at a time (Next Printer), their state, and the buttons
	/// of the printer screens (test print, calibrate, reset calibration, modify, backprinter, large volume threshold),
	/// and with a 6950 the reset of its trim tray count. Save (Done) returns to the setup menu.
	/// </summary>
	public class FormPrinterSetup : FormSetupBase, IKioskViewTransition
	{
		private TransparentLabel lblPrinterInfo;
		private ImageButton btnNextPrinter;
		private ImageButton btnTestPrint;
		private ImageButton btnCalibrate;
		private ImageButton btnResetCal;
		private ImageButton btnDisablePrinter;
		private ImageButton btnModifyPrinter;
		private ImageButton btnBackprinter;
		private ImageButton btnLargeVolume;
		private ImageButton btnResetTrimTray;

		public interface IController
		{
			void EnteringForm();
			void DoneButtonClick();
			ViewChange ShouldShowForm();
			int getNumberOfPrinters();
			int GetCurrentIndex();
			void SetPrinterParameters(int ptrIndex);
			string getPrinterName();
			string getSerialNumber();
			string getRibbonRemain();
			string getPaperRemain();
			bool IsTestPrintCapable { get; }
			bool IsCalibrationCapable { get; }
			bool IsResetCalCapable { get; }
			bool IsChangeStateCapable { get; }
			bool IsModifyCapable { get; }
			bool IsBackprinterButtonVisible { get; }
			bool IsBackprinterCapable { get; }
			bool LargeVolumeThresholdVisible { get; }
			void doTestPrint();
			void doCalibrate();
			void doResetCal();
			bool doDisablePrinter();
			void doModifyPrinter();
			void doBackprinterModify();
			void doLargeVolumeThresholdModify();
			bool ResetTrimTrayCountButtonVisible { get; }
			bool ResetTrimTrayCount();
		}

		/// <summary>
		/// Cast with as, so this is null when Controller does not implement IController.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}

		public FormPrinterSetup(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Places a button at x 40, 300 by 56, with its look keyed by the form's name plus the
		/// button name. Child index 0 puts it at the front of the z-order, above the base form's
		/// controls.
		/// </summary>
		private ImageButton NewButton(string name, int top, EventHandler click)
		{
			ImageButton button = new ImageButton();
			button.DatabaseKey = "FormPrinterSetup." + name;
			button.Name = name;
			button.Location = new System.Drawing.Point(40, top);
			button.Size = new System.Drawing.Size(300, 56);
			button.Click += click;
			this.Controls.Add(button);
			this.Controls.SetChildIndex(button, 0);
			return button;
		}

		/// <summary>
		/// The buttons stack 66 pixels apart (56 high plus a 10 pixel gap), from top 130 down to
		/// 658. The info label stands to their right at x 400.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.lblTitle.DatabaseKey = "FormPrinterSetup.lblTitle";
			this.lblTitle.TextDatabaseKey = "FormPrinterSetup.lblTitle";
			this.lblPrinterInfo = new TransparentLabel();
			this.lblPrinterInfo.Name = "lblPrinterInfo";
			this.lblPrinterInfo.ForeColor = System.Drawing.Color.White;
			this.lblPrinterInfo.Location = new System.Drawing.Point(400, 130);
			this.lblPrinterInfo.Size = new System.Drawing.Size(600, 300);
			this.Controls.Add(this.lblPrinterInfo);
			this.Controls.SetChildIndex(this.lblPrinterInfo, 0);
			this.btnNextPrinter = NewButton("btnNextPrinter", 130, new EventHandler(this.btnNextPrinter_Click));
			this.btnTestPrint = NewButton("btnTestPrint", 196, new EventHandler(this.btnTestPrint_Click));
			this.btnCalibrate = NewButton("btnCalibrate", 262, new EventHandler(this.btnCalibrate_Click));
			this.btnResetCal = NewButton("btnResetCal", 328, new EventHandler(this.btnResetCal_Click));
			this.btnDisablePrinter = NewButton("btnDisablePrinter", 394, new EventHandler(this.btnDisablePrinter_Click));
			this.btnModifyPrinter = NewButton("btnModifyPrinter", 460, new EventHandler(this.btnModifyPrinter_Click));
			this.btnBackprinter = NewButton("btnBackprinter", 526, new EventHandler(this.btnBackprinter_Click));
			this.btnLargeVolume = NewButton("btnLargeVolume", 592, new EventHandler(this.btnLargeVolume_Click));
			this.btnResetTrimTray = NewButton("btnResetTrimTray", 658, new EventHandler(this.btnResetTrimTray_Click));
			this.btnCancel.Visible = false;
			this.lblCancel.Visible = false;
			this.Name = "FormPrinterSetup";
			this.Text = "FormPrinterSetup";
			this.ResumeLayout(false);
		}

		public override ViewChange InitializeKioskFormView()
		{
			return MyController.ShouldShowForm();
		}

		#region IKioskViewTransition Members
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			ShowPrinter(MyController.GetCurrentIndex());
		}
		#endregion

		/// <summary>
		/// SetPrinterParameters runs before the name, serial, ribbon, paper and capability reads,
		/// which take no index of their own.
		/// </summary>
		private void ShowPrinter(int index)
		{
			int count = MyController.getNumberOfPrinters();
			btnLargeVolume.Visible = MyController.LargeVolumeThresholdVisible;
			btnResetTrimTray.Visible = MyController.ResetTrimTrayCountButtonVisible;
			// With no printers the modulo would divide by zero, so SetPrinterParameters is
			// skipped, yet the label still reads the getters. With 3 printers, index 3 becomes 0
			// and 4 becomes 1.
			if (count > 0)
			{
				MyController.SetPrinterParameters(index % count);
			}
			// Next Printer shows only when there is another printer to move to.
			btnNextPrinter.Visible = count > 1;
			lblPrinterInfo.Text = MyController.getPrinterName() + "\n" + MyController.getSerialNumber() + "\n"
				+ MyController.getRibbonRemain() + "\n" + MyController.getPaperRemain();
			btnTestPrint.Visible = MyController.IsTestPrintCapable;
			btnCalibrate.Visible = MyController.IsCalibrationCapable;
			btnResetCal.Visible = MyController.IsResetCalCapable;
			btnDisablePrinter.Visible = MyController.IsChangeStateCapable;
			btnModifyPrinter.Visible = MyController.IsModifyCapable;
			// The backprinter button can show while disabled, because its visibility and its
			// enabling come from two separate flags.
			btnBackprinter.Visible = MyController.IsBackprinterButtonVisible;
			btnBackprinter.Enabled = MyController.IsBackprinterCapable;
		}

		private void btnNextPrinter_Click(object sender, EventArgs e)
		{
			// An index past the last printer is wrapped back by ShowPrinter.
			ShowPrinter(MyController.GetCurrentIndex() + 1);
		}

		private void btnTestPrint_Click(object sender, EventArgs e)
		{
			MyController.doTestPrint();
		}

		private void btnCalibrate_Click(object sender, EventArgs e)
		{
			MyController.doCalibrate();
		}

		private void btnResetCal_Click(object sender, EventArgs e)
		{
			MyController.doResetCal();
		}

		private void btnDisablePrinter_Click(object sender, EventArgs e)
		{
			// Redraws the same printer so its text and buttons are read again after the state
			// change.
			MyController.doDisablePrinter();
			ShowPrinter(MyController.GetCurrentIndex());
		}

		private void btnModifyPrinter_Click(object sender, EventArgs e)
		{
			MyController.doModifyPrinter();
		}

		private void btnBackprinter_Click(object sender, EventArgs e)
		{
			MyController.doBackprinterModify();
		}

		private void btnLargeVolume_Click(object sender, EventArgs e)
		{
			MyController.doLargeVolumeThresholdModify();
		}

		private void btnResetTrimTray_Click(object sender, EventArgs e)
		{
			MyController.ResetTrimTrayCount();
		}

		protected override void btnSave_Click(object sender, EventArgs e)
		{
			MyController.DoneButtonClick();
		}
	}
}
