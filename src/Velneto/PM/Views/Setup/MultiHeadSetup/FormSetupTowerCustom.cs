/*
 * Lets the user lay out a cabinet as columns of stacked devices, held in CabinetConfig as one
 * string array per column that lists device tags from bottom to top. KioskViewActivated has the
 * controller prepare, copies its CabinetConfig and draws one toggle button per device. It also
 * adds an outline button for a free slot while a column holds fewer than three devices and while
 * there are fewer than five columns. Clicking a slot records its column and row through
 * ChangeLocation: an outline enables the device buttons, while a device enables the remove button.
 * devButton_Click and removeButton_Click then edit CabinetConfig, redraw every button and clear
 * the selection, and HandleAction writes the edited layout back to the controller.
 */
using System;
using System.Collections;
using System.Drawing;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.ModuleSupport;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;


namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Setup screen for arranging the devices of a custom tower cabinet.
	/// </summary>
	public class FormSetupTowerCustom : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		#region Constructors

		public FormSetupTowerCustom(ViewSettings viewSettings): base(viewSettings)
		{
			//
			// Required for Designer support
			//
			InitializeComponent();

			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupTowerCustom");
			// Order here matches DeviceLabels below; EnableDisableButtons toggles every entry,
			// including the duplex button that the designer leaves invisible.
			DeviceButtons = new Velneto.RetailPlatform.Gui.WinForm.ImageButton[] { dev6xButton, dev8xButton, devDuplexButton, devDispenserButton, devEmptyButton };
			DeviceLabels = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] { dev6xLabel, dev8xLabel, devDuplexLabel, devDispenserLabel, devEmptyLabel };
		}

		#endregion
		/// <summary>
		/// Outline slots are drawn only below these counts: a new column while columns &lt; 5, a
		/// new device on top while a column holds &lt; 3.
		/// </summary>
		const int COLUMN_LIMIT = 5;
		const int ROW_LIMIT = 3;
		const int PadWidth = 4, PadHeight = 4;
		const int BlockWidth = 103, BlockHeight = 123;
		/// <summary>
		/// Each step is the block size plus the 4-pixel gap (103+4, 123+4), so neighbouring buttons
		/// never overlap.
		/// </summary>
		const int MoveWidth = 107, MoveHeight = 127;
		const string Outline = "outline";
		/// <summary>
		/// Outer index is the column, inner index the row counted from the bottom; rebuilt as new
		/// arrays on every add or remove.
		/// </summary>
		string[][] CabinetConfig;
		Velneto.RetailPlatform.Gui.WinForm.ImageButton[] DeviceButtons;
		Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] DeviceLabels;
		/// <summary>
		/// Same shape as CabinetConfig, plus one outline slot per column that has room and one
		/// extra outline column.
		/// </summary>
		Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton[][] LocationButtons;
		Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton LastLocation;
		RadioGroup AllLocationButtons;
		/// <summary>
		/// X is the column and Y the row of the selected slot; X is set to -1 when nothing is
		/// selected.
		/// </summary>
		System.Drawing.Point LocationIndex;

		private System.ComponentModel.Container components;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton dev6xButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel dev6xLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel dev8xLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton dev8xButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel devDuplexLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton devDuplexButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel devDispenserLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton devDispenserButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel devEmptyLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton devEmptyButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel removeLabel;
		private System.Windows.Forms.Panel cabinetPanel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox cabinetBackgroundImage;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton removeButton;

		private IController MyController
		{
			// Null when the assigned controller does not implement the nested IController, so
			// KioskViewActivated and HandleAction need one that does.
			get { return this.Controller as IController; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only reachable with a device selected, because ChangeLocation enables this button only
		/// for non-outline slots.
		/// </summary>
		private void removeButton_Click(object sender, EventArgs e)
		{
			// if last device in a (sorta) empty location, but there are other locations
			if (LocationIndex.Y == 0 && CabinetConfig[LocationIndex.X].Length == 1)
			{
				// remove old location from array
				string[][] temp = new string[CabinetConfig.Length - 1][];
				// j falls back one step at the skipped index so later columns close the gap; e.g.
				// removing column 0 of [[6x],[8x]] leaves [[8x]].
				for (int i = 0, j = 0; i < CabinetConfig.Length; i++, j++)
				{
					if (i == LocationIndex.X)
						j--;
					else
						temp[j] = CabinetConfig[i];
				}
				CabinetConfig = temp;
			}
			// otherwise just remove device at location
			else
			{
				// Devices above the removed one shift down a row; e.g. removing row 0 of [8x,
				// dispenser] leaves [dispenser] at the bottom.
				string[] temp = new string[CabinetConfig[LocationIndex.X].Length - 1];
				for (int i = 0, j = 0; i < CabinetConfig[LocationIndex.X].Length; i++, j++)
				{
					if (i == LocationIndex.Y)
						j--;
					else
						temp[j] = CabinetConfig[LocationIndex.X][i];
				}
				CabinetConfig[LocationIndex.X] = temp;
			}
			// The rebuild discards every old button, so the selection is cleared and all edit
			// buttons are disabled until a new slot is chosen.
			CreateLocationButtonsFromConfig();
			LocationIndex.X = -1;
			LastLocation = null;
			EnableDisableButtons(false, false);
		}

		/// <summary>
		/// Device buttons are enabled only while an outline is selected, so this always fills a
		/// free slot.
		/// </summary>
		private void devButton_Click(object sender, EventArgs e)
		{
			string device = (string)((Velneto.RetailPlatform.Gui.WinForm.ImageButton)sender).Tag;

			// if hitting an outline button
			if (LocationIndex.Y == 0)
			{
				string[][] temp = new string[CabinetConfig.Length + 1][];
				for (int i = 0; i < CabinetConfig.Length; i++)
				{
					temp[i] = CabinetConfig[i];
				}
				temp[temp.Length - 1] = new string[] { device };
				CabinetConfig = temp;
			}
			// otherwise just add device at location
			else
			{
				string[] temp = new string[CabinetConfig[LocationIndex.X].Length + 1];
				for (int i = 0; i < CabinetConfig[LocationIndex.X].Length; i++)
				{
					temp[i] = CabinetConfig[LocationIndex.X][i];
				}
				// For a column outline Y equals the old length, so the device lands on top of the
				// stack.
				temp[LocationIndex.Y] = device;
				CabinetConfig[LocationIndex.X] = temp;
			}
			CreateLocationButtonsFromConfig();
			LocationIndex.X = -1;
			LastLocation = null;
			EnableDisableButtons(false, false);
		}

		private void EnableDisableButtons(bool devices, bool remove)
		{
			foreach (Velneto.RetailPlatform.Gui.WinForm.ImageButton b in DeviceButtons)
				b.Enabled = devices;
			removeButton.Enabled = remove;				
		}

		/// <summary>
		/// Looks up the clicked button in LocationButtons to turn it back into column and row
		/// indices.
		/// </summary>
		private void ChangeLocation(object sender, EventArgs e)
		{
			Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton clickedButton = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)sender;

			bool found = false;
			int i, j;
			for (i = 0; !found && i < LocationButtons.Length; i++)
				for (j = 0; !found && j < LocationButtons[i].Length; j++)
					if (LocationButtons[i][j] == clickedButton)
					{
						// Recorded inside the body because both loop counters advance once more
						// after the match before the !found test stops them.
						LocationIndex = new System.Drawing.Point(i, j);
						LastLocation = clickedButton;
						found = true;
					}
			// Outline slots can only receive a device and device slots can only be removed, so
			// exactly one side is enabled.
			bool isOutline = ((string)clickedButton.Tag == Outline);
			EnableDisableButtons(isOutline, !isOutline);
		}

		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton CreateLocationButton(string dev, System.Drawing.Point loc)
		{
			// create and locate button with corresponding image
			Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			button.Size = new System.Drawing.Size(BlockWidth, BlockHeight);
			// Rows grow upward from the panel bottom: with height 385, row 0 sits at y 258 and row
			// 2 at y 4; column 4 starts at x 432.
			button.Location = new Point((PadWidth) + loc.X * MoveWidth, (cabinetPanel.Height - (loc.Y + 1) * MoveHeight));
			button.Tag = dev;
			// The image key is derived from the device tag, so outline slots use the "outline"
			// tag.
			button.DatabaseKey = "CabDev." + dev;
			button.Click += new EventHandler(ChangeLocation);

			// make sure controls are in front
			cabinetPanel.Controls.Add(button);
			button.BringToFront();

			return button;
		}

		private void CreateLocationButtonsFromConfig()
		{
			ArrayList temp = new ArrayList();

			// Clearing the panel removes the previous buttons, so the background image has to be
			// added again before the new ones are brought in front of it.
			cabinetPanel.Controls.Clear();
			cabinetPanel.Controls.Add(cabinetBackgroundImage);

			int locations = CabinetConfig.Length;
			bool needOutline = false;
			if (locations < COLUMN_LIMIT)
				needOutline = true;


			LocationButtons = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton[locations + (needOutline ? 1 : 0)][];
			for (int i = 0; i < CabinetConfig.Length; i++)
			{
				int dCount = CabinetConfig[i].Length;
				bool needDeviceOutline = false;
				if (dCount < ROW_LIMIT)
					needDeviceOutline = true;

				LocationButtons[i] = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton[dCount + (needDeviceOutline ? 1 : 0)];
				for (int j = 0; j < CabinetConfig[i].Length; j++)
				{
					// create and locate button with corresponding image
					LocationButtons[i][j] = CreateLocationButton(CabinetConfig[i][j], new System.Drawing.Point(i, j));
					// Every created button, outlines included, is collected so that all of them
					// share one RadioGroup.
					temp.Add(LocationButtons[i][j]);
				}

				// if room for more devices
				if (needDeviceOutline)
				{
					LocationButtons[i][dCount] = CreateLocationButton(Outline, new System.Drawing.Point(i, dCount));
					temp.Add(LocationButtons[i][dCount]);
				}
			}
			// if room for more locations
			if (needOutline)
			{
				// The extra column gets a single outline at row 0, which devButton_Click treats as
				// "add a column".
				LocationButtons[locations] = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton[1];
				LocationButtons[locations][0] = CreateLocationButton(Outline, new System.Drawing.Point(locations, 0));
				temp.Add(LocationButtons[locations][0]);
			}
			// redo now that their location is set
			cabinetPanel.Update();
			
			LocationIndex.X = -1;
			LastLocation = null;

			// turn array list to array
			Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton[] allButtons = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton[])temp.ToArray(typeof(Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton));
			AllLocationButtons = new RadioGroup(allButtons);
			AllLocationButtons.Initialize();
		}




		public void KioskViewActivated()
		{
			foreach (Velneto.RetailPlatform.Gui.WinForm.ImageButton b in DeviceButtons)
				b.Enabled = false;
			removeButton.Enabled = false;

			// get data
			MyController.EnteringForm();
			// EnteringForm runs first so the controller can prepare the configuration this form
			// then edits in place.
			CabinetConfig = MyController.CabinetConfig;

			// create real buttons
			CreateLocationButtonsFromConfig();
			EnableDisableButtons(false, false);
		}

		public override void HandleAction()
		{
			Velneto.PM.CommonForms.PleaseWaitDialog dialog = new Velneto.PM.CommonForms.PleaseWaitDialog();
			dialog.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.Information);
			dialog.SetLabelText("Dialog.PleaseWait");
			dialog.Visible = true;
			dialog.BringToFront();
			dialog.Update();

			// The edited layout is handed back before base.HandleAction runs; the wait dialog
			// stays shown for the whole call.
			MyController.CabinetConfig = CabinetConfig;
			base.HandleAction();

			dialog.Visible = false;
			dialog.Dispose();
			dialog = null;
		}

		#region IKioskActionSettings Members

		/// <summary>
		/// The action button is always shown, using the "Done" graphic and the "Save" text keys.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return true;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "Navigate.Save";
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cabinetPanel = new System.Windows.Forms.Panel();
			this.removeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.removeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.devEmptyButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.devEmptyLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.devDispenserButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.devDispenserLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.devDuplexButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.devDuplexLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.dev8xButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.dev8xLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.dev6xButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.dev6xLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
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
			// removeButton
			//
			this.removeButton.DatabaseKey = "FormSetupTowerCustom.remove";
			this.removeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.removeButton.Hilighted = false;
			this.removeButton.IdentifierForControl = null;
			this.removeButton.Location = new System.Drawing.Point(535, 527);
			this.removeButton.Name = "removeButton";
			this.removeButton.OverlappedPeers = null;
			this.removeButton.Size = new System.Drawing.Size(79, 79);
			this.removeButton.StaticContentControl = true;
			this.removeButton.TabIndex = 19;
			this.removeButton.Text = "imageButton1";
			this.removeButton.TextAlignLocked = false;
			this.removeButton.TextColorKey = null;
			this.removeButton.TextDatabaseKey = null;
			this.removeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.removeButton.TextMargin = 0;
			this.removeButton.TextOpacity = 255;
			this.removeButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.removeButton.TextUseParentText = false;
			this.removeButton.Trimming = System.Drawing.StringTrimming.Word;
			this.removeButton.UseVisualStyleBackColor = true;
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// removeLabel
			// 
			this.removeLabel.DatabaseKey = "FormSetupTowerCustom.Remove";
			this.removeLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.removeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.removeLabel.ForeColor = System.Drawing.Color.White;
			this.removeLabel.IdentifierForControl = null;
			this.removeLabel.Location = new System.Drawing.Point(538, 619);
			this.removeLabel.Name = "removeLabel";
			this.removeLabel.OverlappedPeers = null;
			this.removeLabel.Size = new System.Drawing.Size(72, 42);
			this.removeLabel.StaticContentControl = true;
			this.removeLabel.TabIndex = 20;
			this.removeLabel.Text = "label";
			this.removeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.removeLabel.TextAlignLocked = false;
			this.removeLabel.TextColorKey = null;
			this.removeLabel.TextDatabaseKey = "FormSetupTowerCustom.Remove";
			this.removeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.removeLabel.TextMargin = 0;
			this.removeLabel.TextOpacity = 255;
			this.removeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.removeLabel.TextUseParentText = true;
			this.removeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// devEmptyButton
			// 
			this.devEmptyButton.DatabaseKey = "FormSetupTowerCustom.Add.empty";
			this.devEmptyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.devEmptyButton.Hilighted = false;
			this.devEmptyButton.IdentifierForControl = null;
			this.devEmptyButton.Location = new System.Drawing.Point(367, 527);
			this.devEmptyButton.Name = "devEmptyButton";
			this.devEmptyButton.OverlappedPeers = null;
			this.devEmptyButton.Size = new System.Drawing.Size(79, 79);
			this.devEmptyButton.StaticContentControl = true;
			this.devEmptyButton.TabIndex = 17;
			this.devEmptyButton.Tag = "empty";
			this.devEmptyButton.Text = "imageButton1";
			this.devEmptyButton.TextAlignLocked = false;
			this.devEmptyButton.TextColorKey = null;
			this.devEmptyButton.TextDatabaseKey = null;
			this.devEmptyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.devEmptyButton.TextMargin = 0;
			this.devEmptyButton.TextOpacity = 255;
			this.devEmptyButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.devEmptyButton.TextUseParentText = false;
			this.devEmptyButton.Trimming = System.Drawing.StringTrimming.Word;
			this.devEmptyButton.UseVisualStyleBackColor = true;
			this.devEmptyButton.Click += new System.EventHandler(this.devButton_Click);
			// 
			// devEmptyLabel
			// 
			this.devEmptyLabel.DatabaseKey = "FormSetupTowerCustom.Empty";
			this.devEmptyLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.devEmptyLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.devEmptyLabel.ForeColor = System.Drawing.Color.White;
			this.devEmptyLabel.IdentifierForControl = null;
			this.devEmptyLabel.Location = new System.Drawing.Point(370, 619);
			this.devEmptyLabel.Name = "devEmptyLabel";
			this.devEmptyLabel.OverlappedPeers = null;
			this.devEmptyLabel.Size = new System.Drawing.Size(72, 42);
			this.devEmptyLabel.StaticContentControl = true;
			this.devEmptyLabel.TabIndex = 18;
			this.devEmptyLabel.Text = "label";
			this.devEmptyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.devEmptyLabel.TextAlignLocked = false;
			this.devEmptyLabel.TextColorKey = null;
			this.devEmptyLabel.TextDatabaseKey = "FormSetupTowerCustom.Empty";
			this.devEmptyLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.devEmptyLabel.TextMargin = 0;
			this.devEmptyLabel.TextOpacity = 255;
			this.devEmptyLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.devEmptyLabel.TextUseParentText = true;
			this.devEmptyLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// devDispenserButton
			// 
			this.devDispenserButton.DatabaseKey = "FormSetupTowerCustom.Add.dispenser";
			this.devDispenserButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.devDispenserButton.Hilighted = false;
			this.devDispenserButton.IdentifierForControl = null;
			this.devDispenserButton.Location = new System.Drawing.Point(266, 527);
			this.devDispenserButton.Name = "devDispenserButton";
			this.devDispenserButton.OverlappedPeers = null;
			this.devDispenserButton.Size = new System.Drawing.Size(79, 79);
			this.devDispenserButton.StaticContentControl = true;
			this.devDispenserButton.TabIndex = 15;
			this.devDispenserButton.Tag = "dispenser";
			this.devDispenserButton.Text = "imageButton1";
			this.devDispenserButton.TextAlignLocked = false;
			this.devDispenserButton.TextColorKey = null;
			this.devDispenserButton.TextDatabaseKey = null;
			this.devDispenserButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.devDispenserButton.TextMargin = 0;
			this.devDispenserButton.TextOpacity = 255;
			this.devDispenserButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.devDispenserButton.TextUseParentText = false;
			this.devDispenserButton.Trimming = System.Drawing.StringTrimming.Word;
			this.devDispenserButton.UseVisualStyleBackColor = true;
			this.devDispenserButton.Click += new System.EventHandler(this.devButton_Click);
			// 
			// devDispenserLabel
			// 
			this.devDispenserLabel.DatabaseKey = "FormSetupTowerCustom.Dispenser";
			this.devDispenserLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.devDispenserLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.devDispenserLabel.ForeColor = System.Drawing.Color.White;
			this.devDispenserLabel.IdentifierForControl = null;
			this.devDispenserLabel.Location = new System.Drawing.Point(269, 619);
			this.devDispenserLabel.Name = "devDispenserLabel";
			this.devDispenserLabel.OverlappedPeers = null;
			this.devDispenserLabel.Size = new System.Drawing.Size(72, 42);
			this.devDispenserLabel.StaticContentControl = true;
			this.devDispenserLabel.TabIndex = 16;
			this.devDispenserLabel.Text = "label";
			this.devDispenserLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.devDispenserLabel.TextAlignLocked = false;
			this.devDispenserLabel.TextColorKey = null;
			this.devDispenserLabel.TextDatabaseKey = "FormSetupTowerCustom.Dispenser";
			this.devDispenserLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.devDispenserLabel.TextMargin = 0;
			this.devDispenserLabel.TextOpacity = 255;
			this.devDispenserLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.devDispenserLabel.TextUseParentText = true;
			this.devDispenserLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// devDuplexButton
			// 
			this.devDuplexButton.DatabaseKey = "FormSetupTowerCustom.Add.duplex";
			this.devDuplexButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.devDuplexButton.Hilighted = false;
			this.devDuplexButton.IdentifierForControl = null;
			this.devDuplexButton.Location = new System.Drawing.Point(723, 643);
			this.devDuplexButton.Name = "devDuplexButton";
			this.devDuplexButton.OverlappedPeers = null;
			this.devDuplexButton.Size = new System.Drawing.Size(79, 79);
			this.devDuplexButton.StaticContentControl = true;
			this.devDuplexButton.TabIndex = 13;
			this.devDuplexButton.Tag = "duplex";
			this.devDuplexButton.Text = "imageButton1";
			this.devDuplexButton.TextAlignLocked = false;
			this.devDuplexButton.TextColorKey = null;
			this.devDuplexButton.TextDatabaseKey = null;
			this.devDuplexButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.devDuplexButton.TextMargin = 0;
			this.devDuplexButton.TextOpacity = 255;
			this.devDuplexButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.devDuplexButton.TextUseParentText = false;
			this.devDuplexButton.Trimming = System.Drawing.StringTrimming.Word;
			this.devDuplexButton.UseVisualStyleBackColor = true;
			this.devDuplexButton.Visible = false;
			this.devDuplexButton.Click += new System.EventHandler(this.devButton_Click);
			// 
			// devDuplexLabel
			// 
			this.devDuplexLabel.DatabaseKey = "FormSetupTowerCustom.Duplex";
			this.devDuplexLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.devDuplexLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.devDuplexLabel.ForeColor = System.Drawing.Color.White;
			this.devDuplexLabel.IdentifierForControl = null;
			this.devDuplexLabel.Location = new System.Drawing.Point(716, 714);
			this.devDuplexLabel.Name = "devDuplexLabel";
			this.devDuplexLabel.OverlappedPeers = null;
			this.devDuplexLabel.Size = new System.Drawing.Size(72, 42);
			this.devDuplexLabel.StaticContentControl = true;
			this.devDuplexLabel.TabIndex = 14;
			this.devDuplexLabel.Text = "label";
			this.devDuplexLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.devDuplexLabel.TextAlignLocked = false;
			this.devDuplexLabel.TextColorKey = null;
			this.devDuplexLabel.TextDatabaseKey = "FormSetupTowerCustom.Duplex";
			this.devDuplexLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.devDuplexLabel.TextMargin = 0;
			this.devDuplexLabel.TextOpacity = 255;
			this.devDuplexLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.devDuplexLabel.TextUseParentText = true;
			this.devDuplexLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.devDuplexLabel.Visible = false;
			// 
			// dev8xButton
			// 
			this.dev8xButton.DatabaseKey = "FormSetupTowerCustom.Add.8x";
			this.dev8xButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.dev8xButton.Hilighted = false;
			this.dev8xButton.IdentifierForControl = null;
			this.dev8xButton.Location = new System.Drawing.Point(165, 527);
			this.dev8xButton.Name = "dev8xButton";
			this.dev8xButton.OverlappedPeers = null;
			this.dev8xButton.Size = new System.Drawing.Size(79, 79);
			this.dev8xButton.StaticContentControl = true;
			this.dev8xButton.TabIndex = 11;
			this.dev8xButton.Tag = "8x";
			this.dev8xButton.Text = "imageButton1";
			this.dev8xButton.TextAlignLocked = false;
			this.dev8xButton.TextColorKey = null;
			this.dev8xButton.TextDatabaseKey = null;
			this.dev8xButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.dev8xButton.TextMargin = 0;
			this.dev8xButton.TextOpacity = 255;
			this.dev8xButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dev8xButton.TextUseParentText = false;
			this.dev8xButton.Trimming = System.Drawing.StringTrimming.Word;
			this.dev8xButton.UseVisualStyleBackColor = true;
			this.dev8xButton.Click += new System.EventHandler(this.devButton_Click);
			// 
			// dev8xLabel
			// 
			this.dev8xLabel.DatabaseKey = "FormSetupTowerCustom.8x";
			this.dev8xLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.dev8xLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.dev8xLabel.ForeColor = System.Drawing.Color.White;
			this.dev8xLabel.IdentifierForControl = null;
			this.dev8xLabel.Location = new System.Drawing.Point(168, 619);
			this.dev8xLabel.Name = "dev8xLabel";
			this.dev8xLabel.OverlappedPeers = null;
			this.dev8xLabel.Size = new System.Drawing.Size(72, 42);
			this.dev8xLabel.StaticContentControl = true;
			this.dev8xLabel.TabIndex = 12;
			this.dev8xLabel.Text = "label";
			this.dev8xLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.dev8xLabel.TextAlignLocked = false;
			this.dev8xLabel.TextColorKey = null;
			this.dev8xLabel.TextDatabaseKey = "FormSetupTowerCustom.8x";
			this.dev8xLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.dev8xLabel.TextMargin = 0;
			this.dev8xLabel.TextOpacity = 255;
			this.dev8xLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dev8xLabel.TextUseParentText = true;
			this.dev8xLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// dev6xButton
			// 
			this.dev6xButton.DatabaseKey = "FormSetupTowerCustom.Add.6x";
			this.dev6xButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.dev6xButton.Hilighted = false;
			this.dev6xButton.IdentifierForControl = null;
			this.dev6xButton.Location = new System.Drawing.Point(64, 527);
			this.dev6xButton.Name = "dev6xButton";
			this.dev6xButton.OverlappedPeers = null;
			this.dev6xButton.Size = new System.Drawing.Size(79, 79);
			this.dev6xButton.StaticContentControl = true;
			this.dev6xButton.TabIndex = 9;
			this.dev6xButton.Tag = "6x";
			this.dev6xButton.Text = "imageButton1";
			this.dev6xButton.TextAlignLocked = false;
			this.dev6xButton.TextColorKey = null;
			this.dev6xButton.TextDatabaseKey = null;
			this.dev6xButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Values;
			this.dev6xButton.TextMargin = 0;
			this.dev6xButton.TextOpacity = 255;
			this.dev6xButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dev6xButton.TextUseParentText = false;
			this.dev6xButton.Trimming = System.Drawing.StringTrimming.Word;
			this.dev6xButton.UseVisualStyleBackColor = true;
			this.dev6xButton.Click += new System.EventHandler(this.devButton_Click);
			// 
			// dev6xLabel
			// 
			this.dev6xLabel.DatabaseKey = "FormSetupTowerCustom.6x";
			this.dev6xLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.dev6xLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.dev6xLabel.ForeColor = System.Drawing.Color.White;
			this.dev6xLabel.IdentifierForControl = null;
			this.dev6xLabel.Location = new System.Drawing.Point(67, 619);
			this.dev6xLabel.Name = "dev6xLabel";
			this.dev6xLabel.OverlappedPeers = null;
			this.dev6xLabel.Size = new System.Drawing.Size(72, 42);
			this.dev6xLabel.StaticContentControl = true;
			this.dev6xLabel.TabIndex = 10;
			this.dev6xLabel.Text = "label";
			this.dev6xLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.dev6xLabel.TextAlignLocked = false;
			this.dev6xLabel.TextColorKey = null;
			this.dev6xLabel.TextDatabaseKey = "FormSetupTowerCustom.6x";
			this.dev6xLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.dev6xLabel.TextMargin = 0;
			this.dev6xLabel.TextOpacity = 255;
			this.dev6xLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dev6xLabel.TextUseParentText = true;
			this.dev6xLabel.Trimming = System.Drawing.StringTrimming.Word;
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
			// FormSetupTowerCustom
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.cabinetPanel);
			this.Controls.Add(this.removeLabel);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.devEmptyLabel);
			this.Controls.Add(this.devEmptyButton);
			this.Controls.Add(this.devDispenserLabel);
			this.Controls.Add(this.devDispenserButton);
			this.Controls.Add(this.devDuplexLabel);
			this.Controls.Add(this.devDuplexButton);
			this.Controls.Add(this.dev8xLabel);
			this.Controls.Add(this.dev8xButton);
			this.Controls.Add(this.dev6xLabel);
			this.Controls.Add(this.dev6xButton);
			this.MessageTextKey = "Setup.TowerCustomInstructions";
			this.Name = "FormSetupTowerCustom";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupTowerCustom";
			this.Controls.SetChildIndex(this.dev6xButton, 0);
			this.Controls.SetChildIndex(this.dev6xLabel, 0);
			this.Controls.SetChildIndex(this.dev8xButton, 0);
			this.Controls.SetChildIndex(this.dev8xLabel, 0);
			this.Controls.SetChildIndex(this.devDuplexButton, 0);
			this.Controls.SetChildIndex(this.devDuplexLabel, 0);
			this.Controls.SetChildIndex(this.devDispenserButton, 0);
			this.Controls.SetChildIndex(this.devDispenserLabel, 0);
			this.Controls.SetChildIndex(this.devEmptyButton, 0);
			this.Controls.SetChildIndex(this.devEmptyLabel, 0);
			this.Controls.SetChildIndex(this.removeButton, 0);
			this.Controls.SetChildIndex(this.removeLabel, 0);
			this.Controls.SetChildIndex(this.cabinetPanel, 0);
			this.cabinetPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Contract this form needs from its controller: a preparation call on entry and read/write
		/// access to the cabinet layout.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			string[][] CabinetConfig { get; set; }
		}
	}
}
