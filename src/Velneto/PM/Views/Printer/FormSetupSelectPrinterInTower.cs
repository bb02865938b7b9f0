/*
 * Shows the printer tower as a grid of image buttons, one per cabinet location, and lets the user
 * pick a printer by touching one. Each activation has the controller load the cabinet settings,
 * then reads the device grid and rebuilds every button from it. A button is enabled only for a
 * "6x" or "8x" device whose location maps to a physical printer name. That name is kept in the
 * button's Tag and passed to the controller's SelectPrinter on click.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Printer
{
	public class FormSetupSelectPrinterInTower : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		#region IController

		public interface IController
		{
			void EnteringForm();

			string[][] CabinetConfig { get; }
			string GetPhysicalDeviceName(Point location);
			string GetSerialNumber(Point location);
			bool ShowSerialNumbers { get; }

			void SelectPrinter(string physicalPrinter);
		}

		private IController MyController { get { return this.Controller as IController; } }

		#endregion

		// Constants
		const int COLUMN_LIMIT = 5;
		const int ROW_LIMIT = 3;
		const int PadWidth = 4;
		const int PadHeight = 4;
		const int BlockWidth = 103;
		const int BlockHeight = 123;
		/// <summary>
		/// Step between neighbouring buttons: 107 pixels across and 127 pixels down.
		/// </summary>
		const int MoveWidth = BlockWidth + PadWidth;
		const int MoveHeight = BlockHeight + PadHeight;

		RetailPlatform.Logging.LoggingHelper _logger;	

		string[][] CabinetConfig = null;
		ImageToggleButton[][] LocationButtons = null;
		Point LocationIndex;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox cabinetBackgroundImage;
		private System.Windows.Forms.Panel cabinetPanel;


		public FormSetupSelectPrinterInTower(ViewSettings viewSettings)
			: base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_logger = new RetailPlatform.Logging.LoggingHelper("FormSetupSelectPrinterInTower");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wired only to enabled buttons, whose Tag came from GetPhysicalDeviceName and is not
		/// null.
		/// </summary>
		private void SelectPrinter(object sender, System.EventArgs e)
		{
			ImageToggleButton btn = (ImageToggleButton)sender;

			// The tag must contain a fully specified physical printer
			string physPrinter = (string)btn.Tag;
			MyController.SelectPrinter(physPrinter);
		}

		private ImageToggleButton CreateLocationButton(string dev, Point loc)
		{
			ImageToggleButton it = new ImageToggleButton();

			it.Size = new Size(BlockWidth, BlockHeight);
			// Columns run left to right from a 4-pixel margin, and rows stack upward from the
			// bottom of the panel. With the designer's panel height of 385, location (2,0) lands
			// at (218,258) and location (0,2) at (4,4).
			it.Location = new Point(PadWidth + (loc.X) * MoveWidth, cabinetPanel.Height - ((loc.Y + 1) * (MoveHeight)));
			it.Tag = MyController.GetPhysicalDeviceName(loc);
			// The image key is built from the device code, so each device type shows its own
			// picture.
			it.DatabaseKey = "CabDev." + dev;
			if ((dev == "6x") || (dev == "8x"))
			{
				if (it.Tag != null)
				{
					if (MyController.ShowSerialNumbers)
					{
						it.Text = MyController.GetSerialNumber(loc);
						it.TextFontCategory = TextCategory.Item1;
						it.TextColorKey = "FormSetupTowerLocate.SerialNumber";
					}
					it.TextUseParentText = true;

					it.Click += new System.EventHandler(this.SelectPrinter);
				}
				else
				{
					it.Enabled = false;
				}
			}
			else
			{
				it.Enabled = false;
			}
			cabinetPanel.Controls.Add(it);
			// Keeps the button above the background image, which was added to the panel first.
			it.BringToFront();
			return it;
		}

		private void CreateLocationButtonsFromConfig( )
		{
			ArrayList buttons = new ArrayList();
			// Clearing the panel and then re-adding the background gives each activation an empty
			// panel, so no buttons from a previous visit remain.
			cabinetPanel.Controls.Clear();
			cabinetPanel.Controls.Add(cabinetBackgroundImage);
			int maxR = CabinetConfig.Length;
			LocationButtons = new ImageToggleButton[maxR][];
			for (int r = 0; r < CabinetConfig.Length; r++)
			{
				int maxC = CabinetConfig[r].Length;
				LocationButtons[r] = new ImageToggleButton[maxC];
				for (int c = 0; c < CabinetConfig[r].Length; c++)
				{
					// The outer index becomes the horizontal position and the inner index the
					// vertical one.
					LocationButtons[r][c] = CreateLocationButton(CabinetConfig[r][c], new Point(r, c));
					buttons.Add(LocationButtons[r][c]);
				}
			}

			// Force to repaint
			cabinetPanel.Update();

			LocationIndex.X = -1;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cabinetPanel = new System.Windows.Forms.Panel();
			this.cabinetBackgroundImage = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.cabinetPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cabinetPanel
			// 
			this.cabinetPanel.BackColor = System.Drawing.Color.Black;
			this.cabinetPanel.Controls.Add(this.cabinetBackgroundImage);
			this.cabinetPanel.Location = new System.Drawing.Point(115, 100);
			this.cabinetPanel.Name = "cabinetPanel";
			this.cabinetPanel.Size = new System.Drawing.Size(539, 385);
			this.cabinetPanel.TabIndex = 21;
			// 
			// cabinetBackgroundImage
			// 
			this.cabinetBackgroundImage.DatabaseKey = "CabDev.WhiteBackground";
			this.cabinetBackgroundImage.Location = new System.Drawing.Point(0, 0);
			this.cabinetBackgroundImage.Name = "cabinetBackgroundImage";
			this.cabinetBackgroundImage.OverlappedPeers = null;
			this.cabinetBackgroundImage.Size = new System.Drawing.Size(539, 385);
			this.cabinetBackgroundImage.TabIndex = 0;
			// 
			// FormSetupSelectPrinterInTower
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.cabinetPanel);
			this.MessageTextKey = "Setup.SelectPrinterInTowerInstructions";
			this.Name = "FormSetupSelectPrinterInTower";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupSelectPrinterInTower";
			this.Controls.SetChildIndex(this.cabinetPanel, 0);
			this.cabinetPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void KioskViewActivated()
		{
			// EnteringForm runs first so that the controller has loaded its cabinet settings
			// before CabinetConfig is read.
			MyController.EnteringForm();
			CabinetConfig = MyController.CabinetConfig;
			CreateLocationButtonsFromConfig( );
		}

		public bool ActionVisible
		{
			get { return false; }
		}

		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		public string ActionTextKey
		{
			get { return "Navigate.Save"; }
		}
	}
}
