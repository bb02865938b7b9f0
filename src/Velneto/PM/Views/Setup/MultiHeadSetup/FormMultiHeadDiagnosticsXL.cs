/*
 * Runs a kiosk screen that scans the multihead slots through a controller and shows each slot's
 * diagnostic results as one row of a table. On activation it builds the rows, shows the group code
 * and starts the scan from a one-shot timer, passing three callbacks. The callbacks may arrive off
 * the UI thread, so they re-post themselves with BeginInvoke before writing a field through
 * TTLChange. TTLChange also moves the selection to the changed row and refreshes the arrows and
 * buttons. The rescan, group code, help, shared devices and Done handlers all stop the running
 * scan first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	public class FormMultiHeadDiagnosticsXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Instance to be used to log messages to the Logging Service.
		/// </summary>
		private LoggingHelper _logger;

		private TextField clusterKeyText;
		private ImageButtonWithLabel clusterKeyButton;
		/// <summary>
		/// Returns the form's controller as the diagnostics interface. When no controller is set
		/// and DebugMode is on, it creates a single DummyController on first use and returns that
		/// same instance afterwards.
		/// </summary>
		private FormMultiHeadDiagnostics.IController MyController
		{
			get 
			{ 
				if ((this.Controller == null) && (DebugMode))
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy as FormMultiHeadDiagnostics.IController;
				}
				return this.Controller as FormMultiHeadDiagnostics.IController;
			}
		}
		private ImageButtonWithLabel testConButton;
		private TransparentLabel slotNumberHeader;
		private TransparentLabel ipAddressHeader;
		/// <summary>
		/// One-based slot number of the highlighted row; 0 means no row is selected yet, which
		/// UnhighlightSlot skips.
		/// </summary>
		private int _SlotSelected;
		private DummyController _dummy = null;
		private System.Windows.Forms.Timer kickoff;
		private ImageBox mapBackground;
		private TransparentLabel groupCodeLabel;
		private TransparentLabel ComputerNameLabel;
		private TransparentLabel PingLabel;
		private TransparentLabel IPVerifiedLabel;
		private TransparentLabel FileSharingLabel;
		private TransparentLabel DatabaseAccessibleLabel;
		private ImageButtonWithLabel helpButton;
		private ImageButtonWithLabel sharedDeviceButton;
		private ImageButton slotUp;
		private ImageButton slotDown;
		private TransparentLabel DevicesLabel;

		/// <summary>
		/// Pixel widths, alignments and blank start values for the ten fields of each row. Field 1
		/// holds the slot label, 2 the name, 3 the IP address or search state, and 4 onward the
		/// status details.
		/// </summary>
		private int[] tableWidths = {15, 110, 170, 180, 90, 200, 180, 170, 120,110};
		protected ContentAlignment[] tableAligns = {ContentAlignment.MiddleLeft,ContentAlignment.MiddleLeft,ContentAlignment.MiddleLeft,ContentAlignment.MiddleLeft,ContentAlignment.MiddleCenter,ContentAlignment.MiddleCenter,ContentAlignment.MiddleCenter,ContentAlignment.MiddleCenter,ContentAlignment.MiddleCenter,ContentAlignment.MiddleCenter};
		protected string[] tableValues = {" "," "," "," "," "," "," "," "," "," "};

		protected ArrayList slotLabels;

		public FormMultiHeadDiagnosticsXL(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormMultiHeadDiagnostics");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary>
		/// The first call builds the rows and returns without numbering them; StartScan numbers
		/// them later. Later calls only blank and renumber the existing rows.
		/// </summary>
		private void CreateSlotLabels()
		{
			if (slotLabels == null)
			{
				// Creates NumberOfSlots - 1 rows, one for each of slots 1 to NumberOfSlots - 1;
				// for example, a NumberOfSlots of 5 gives four rows.
				for (int idx = 0, count = MyController.NumberOfSlots - 1; idx < count; idx++)
				{
					TabularTransparentLabel newLabel = new TabularTransparentLabel();
					newLabel.FieldAlignments = tableAligns;
					newLabel.FieldWidths = tableWidths;
					newLabel.Left = this.mapBackground.Left + 1;
					newLabel.Width = this.mapBackground.Width - 1;
					newLabel.Height = 33;

					newLabel.Text = " ";
					newLabel.TextColorKey = slotNumberHeader.TextColorKey;
					newLabel.TextFontCategory = TextCategory.Default;
					newLabel.Visible = true;
					newLabel.Name = "slotLabel" + idx;
					// Rows stack upward from the bottom of mapBackground, so slot 1 is lowest.
					// With Bottom = 330 + 499 = 829, row 0 gets Top 829 - 2 - 33 = 794 and row 1
					// gets Top 761.
					newLabel.Top = this.mapBackground.Bottom - 2 - (idx+1) * newLabel.Height;
					newLabel.FieldValues = tableValues;
					newLabel.HighlightColorKey = "FormMultiHeadSetupV2.Highlight";


					if (slotLabels == null)
					{
						slotLabels = new ArrayList();
					}
					slotLabels.Add(newLabel);

					// Adding the row to Controls and bringing it to the front draws it above the
					// mapBackground image.
					this.Controls.Add(newLabel);
					newLabel.BringToFront();
					newLabel.Update();
				}
				return;
			}
			ResetSlotLabels();
			ShowSlotNumbers();
		}

		private void ResetSlotLabels()
		{
			for (int idx = 0 ; idx < slotLabels.Count; idx++)
			{
				TabularTransparentLabel curLabel = (TabularTransparentLabel)slotLabels[idx];
				curLabel.FieldValues = tableValues;
				curLabel.Highlighted = false;
			}
		}

		private void ShowSlotNumbers()
		{
			for (int idx = 0; idx < slotLabels.Count; idx++)
			{
				// Row index idx maps to slot idx + 1. The host and DPS slots show localized names
				// with a leading space, and other slots show their number.
				uint curSlot = (uint)(idx+1);

				string slotLabel = "";
				if (curSlot == Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.HostSlot)
				{
					slotLabel = slotLabel + " " +MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.Host");
                }
				else if (curSlot == Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot)
				{
					slotLabel = slotLabel + " " +MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.APEX");
				}
				else
				{
					slotLabel = String.Format("{0}", curSlot);
				}
				// TTLChange selects each row as it writes it, so after this loop the last row is
				// the selected one.
				TTLChange(idx+1, 1, slotLabel); 
			}
		}

		private void UpdateGuiControls(int slot)
		{
			// The old row must be unhighlighted before _SlotSelected is overwritten, or its
			// highlight would stay on.
			UnhighlightSlot(_SlotSelected);

			_SlotSelected = slot;

			HighlightSlot(_SlotSelected);

			FixArrows();

			UpdateButtons();
		}

		private void slotUp_Click(object sender, System.EventArgs e)
		{
			// No range check is done here; FixArrows disables whichever arrow would leave the
			// range from 1 to the row count.
			UpdateGuiControls(_SlotSelected + 1);
		}

		private void slotDown_Click(object sender, System.EventArgs e)
		{
			UpdateGuiControls(_SlotSelected - 1);

		}

		private void HighlightSlot(int slot)
		{
			TabularTransparentLabel labelToChange = (TabularTransparentLabel)slotLabels[slot -1];
			labelToChange.Highlighted = true;
			labelToChange.Update();
		}

		private void UnhighlightSlot(int slot)
		{
			if (slot > 0)
			{

				TabularTransparentLabel labelToChange = (TabularTransparentLabel)slotLabels[slot -1];
				labelToChange.Highlighted = false;
				labelToChange.Update();
			}
		}

		/// <summary>
		/// Enables down above slot 1 and up below the last row. With four rows and slot 4 selected,
		/// up is disabled and down is enabled.
		/// </summary>
		private void FixArrows()
		{
			if (_SlotSelected > 1)
			{
				slotDown.Enabled = true;
			}
			else
			{
				slotDown.Enabled = false;
			}

			if (_SlotSelected < slotLabels.Count)
			{
				slotUp.Enabled = true;
			}
			else
			{
				slotUp.Enabled = false;
			}
		}

		private void UpdateButtons()
		{
			// Help is offered only for a slot that was found and is in an error state.
			if (MyController.SlotFound(_SlotSelected) && (MyController.SlotInErrorState(_SlotSelected)))
			{
				this.helpButton.Enabled = true;
			}
			else
			{
				this.helpButton.Enabled = false;
			}

			if (MyController.SlotHasDevices(this._SlotSelected))
			{
				this.sharedDeviceButton.Enabled = true;
			}
			else
			{
				this.sharedDeviceButton.Enabled = false;
			}

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.clusterKeyText = new TextField();
			this.clusterKeyButton = new ImageButtonWithLabel();
			this.testConButton = new ImageButtonWithLabel();
			this.groupCodeLabel = new TransparentLabel();
			this.slotNumberHeader = new TransparentLabel();
			this.ipAddressHeader = new TransparentLabel();
			this.mapBackground = new ImageBox();
			this.ComputerNameLabel = new TransparentLabel();
			this.PingLabel = new TransparentLabel();
			this.IPVerifiedLabel = new TransparentLabel();
			this.FileSharingLabel = new TransparentLabel();
			this.DatabaseAccessibleLabel = new TransparentLabel();
			this.helpButton = new ImageButtonWithLabel();
			this.sharedDeviceButton = new ImageButtonWithLabel();
			this.slotUp = new ImageButton();
			this.slotDown = new ImageButton();
			this.DevicesLabel = new TransparentLabel();
			this.SuspendLayout();
			// 
			// clusterKeyText
			// 
			this.clusterKeyText.DatabaseKey = "Edit.TextBackground";
			this.clusterKeyText.ForeColor = System.Drawing.Color.Black;
			this.clusterKeyText.Location = new System.Drawing.Point(38, 154);
			this.clusterKeyText.Name = "clusterKeyText";
			this.clusterKeyText.Size = new System.Drawing.Size(159, 43);
			this.clusterKeyText.TabIndex = 138;
			this.clusterKeyText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.clusterKeyText.TextAlignLocked = false;
			this.clusterKeyText.TextColorKey = "Common.Color.Black";
			this.clusterKeyText.TextDatabaseKey = "";
			this.clusterKeyText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TEDEntry;
			this.clusterKeyText.TextMargin = 5;
			this.clusterKeyText.TextOpacity = 255;
			this.clusterKeyText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.clusterKeyText.TextUseParentText = true;
			// 
			// clusterKeyButton
			// 
			this.clusterKeyButton.AutoClickDelay = 5000;
			this.clusterKeyButton.AutoClickEnabled = true;
			this.clusterKeyButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.clusterKeyButton.Checked = false;
			this.clusterKeyButton.DatabaseKey = "TED.Button";
			this.clusterKeyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TEDControl;
			this.clusterKeyButton.Hilighted = false;
			this.clusterKeyButton.IdentifierForControl = null;
			this.clusterKeyButton.Location = new System.Drawing.Point(263, 101);
			this.clusterKeyButton.Name = "clusterKeyButton";
			this.clusterKeyButton.SecureLogging = false;
			this.clusterKeyButton.Size = new System.Drawing.Size(100, 107);
			this.clusterKeyButton.StaticContentControl = true;
			this.clusterKeyButton.TabIndex = 139;
			this.clusterKeyButton.Text = null;
			this.clusterKeyButton.TextAlignLocked = false;
			this.clusterKeyButton.TextColorKey = null;
			this.clusterKeyButton.TextDatabaseKey = null;
			this.clusterKeyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TEDControl;
			this.clusterKeyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.clusterKeyButton.TextMargin = 0;
			this.clusterKeyButton.TextOpacity = 255;
			this.clusterKeyButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.clusterKeyButton.TextUseParentText = false;
			this.clusterKeyButton.Trimming = System.Drawing.StringTrimming.Word;
			this.clusterKeyButton.Click += new System.EventHandler(this.clusterKeyButton_Click);
			// 
			// testConButton
			// 
			this.testConButton.ButtonSize = new System.Drawing.Size(79, 79);
			this.testConButton.Checked = false;
			this.testConButton.DatabaseKey = "FormMultiHeadSetup.Refresh";
			this.testConButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIText;
			this.testConButton.Hilighted = false;
			this.testConButton.IdentifierForControl = null;
			this.testConButton.Location = new System.Drawing.Point(1660, 260);
			this.testConButton.Name = "testConButton";
			this.testConButton.SecureLogging = false;
			this.testConButton.Size = new System.Drawing.Size(135, 135);
			this.testConButton.StaticContentControl = true;
			this.testConButton.TabIndex = 140;
			this.testConButton.Text = "transparentLabel30";
			this.testConButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.testConButton.TextAlignLocked = false;
			this.testConButton.TextColorKey = null;
			this.testConButton.TextDatabaseKey = "FormMultiHeadSetupV2.Scan";
			this.testConButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIText;
			this.testConButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.testConButton.TextMargin = 0;
			this.testConButton.TextOpacity = 255;
			this.testConButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.testConButton.TextUseParentText = false;
			this.testConButton.Trimming = System.Drawing.StringTrimming.Word;
			this.testConButton.Click += new System.EventHandler(this.testConButton_Click);
			// 
			// groupCodeLabel
			// 
			this.groupCodeLabel.DatabaseKey = "FormMultiHeadSetupV2.GroupCode";
			this.groupCodeLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.groupCodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.groupCodeLabel.ForeColor = System.Drawing.Color.White;
			this.groupCodeLabel.IdentifierForControl = null;
			this.groupCodeLabel.Location = new System.Drawing.Point(35, 101);
			this.groupCodeLabel.Name = "groupCodeLabel";
			this.groupCodeLabel.Size = new System.Drawing.Size(110, 36);
			this.groupCodeLabel.StaticContentControl = true;
			this.groupCodeLabel.TabIndex = 142;
			this.groupCodeLabel.Text = "transparentLabel31";
			this.groupCodeLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.groupCodeLabel.TextAlignLocked = false;
			this.groupCodeLabel.TextColorKey = null;
			this.groupCodeLabel.TextDatabaseKey = "FormMultiHeadSetupV2.GroupCode";
			this.groupCodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.groupCodeLabel.TextMargin = 0;
			this.groupCodeLabel.TextOpacity = 255;
			this.groupCodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.groupCodeLabel.TextUseParentText = true;
			this.groupCodeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// slotNumberHeader
			// 
			this.slotNumberHeader.DatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
			this.slotNumberHeader.Font = new System.Drawing.Font("Arial", 10F);
			this.slotNumberHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.slotNumberHeader.ForeColor = System.Drawing.Color.White;
			this.slotNumberHeader.IdentifierForControl = null;
			this.slotNumberHeader.Location = new System.Drawing.Point(35, 269);
			this.slotNumberHeader.Name = "slotNumberHeader";
			this.slotNumberHeader.Size = new System.Drawing.Size(120, 58);
			this.slotNumberHeader.StaticContentControl = true;
			this.slotNumberHeader.TabIndex = 148;
			this.slotNumberHeader.Text = "ID";
			this.slotNumberHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.slotNumberHeader.TextAlignLocked = false;
			this.slotNumberHeader.TextColorKey = null;
			this.slotNumberHeader.TextDatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
			this.slotNumberHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.slotNumberHeader.TextMargin = 0;
			this.slotNumberHeader.TextOpacity = 255;
			this.slotNumberHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slotNumberHeader.TextUseParentText = true;
			this.slotNumberHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// ipAddressHeader
			// 
			this.ipAddressHeader.DatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
			this.ipAddressHeader.Font = new System.Drawing.Font("Arial", 10F);
			this.ipAddressHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.ipAddressHeader.ForeColor = System.Drawing.Color.White;
			this.ipAddressHeader.IdentifierForControl = null;
			this.ipAddressHeader.Location = new System.Drawing.Point(325, 269);
			this.ipAddressHeader.Name = "ipAddressHeader";
			this.ipAddressHeader.Size = new System.Drawing.Size(180, 58);
			this.ipAddressHeader.StaticContentControl = true;
			this.ipAddressHeader.TabIndex = 149;
			this.ipAddressHeader.Text = "IPAddress";
			this.ipAddressHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.ipAddressHeader.TextAlignLocked = false;
			this.ipAddressHeader.TextColorKey = null;
			this.ipAddressHeader.TextDatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
			this.ipAddressHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.ipAddressHeader.TextMargin = 0;
			this.ipAddressHeader.TextOpacity = 255;
			this.ipAddressHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ipAddressHeader.TextUseParentText = true;
			this.ipAddressHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mapBackground
			// 
			this.mapBackground.DatabaseKey = "Setup.NetworkChart";
			this.mapBackground.IdentifierForControl = "Setup.NetworkChart";
			this.mapBackground.Location = new System.Drawing.Point(25, 330);
			this.mapBackground.Name = "mapBackground";
			this.mapBackground.Size = new System.Drawing.Size(1290, 499);
			this.mapBackground.StaticContentControl = false;
			this.mapBackground.TabIndex = 154;
			// 
			// ComputerNameLabel
			// 
			this.ComputerNameLabel.DatabaseKey = "FormMultiHeadSetupV2.Name";
			this.ComputerNameLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.ComputerNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.ComputerNameLabel.ForeColor = System.Drawing.Color.White;
			this.ComputerNameLabel.IdentifierForControl = null;
			this.ComputerNameLabel.Location = new System.Drawing.Point(155, 269);
			this.ComputerNameLabel.Name = "ComputerNameLabel";
			this.ComputerNameLabel.Size = new System.Drawing.Size(170, 58);
			this.ComputerNameLabel.StaticContentControl = true;
			this.ComputerNameLabel.TabIndex = 161;
			this.ComputerNameLabel.Text = "Name";
			this.ComputerNameLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.ComputerNameLabel.TextAlignLocked = false;
			this.ComputerNameLabel.TextColorKey = null;
			this.ComputerNameLabel.TextDatabaseKey = "FormMultiHeadSetupV2.Name";
			this.ComputerNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.ComputerNameLabel.TextMargin = 0;
			this.ComputerNameLabel.TextOpacity = 255;
			this.ComputerNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ComputerNameLabel.TextUseParentText = true;
			this.ComputerNameLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// PingLabel
			// 
			this.PingLabel.DatabaseKey = "FormMultiheadDiagnostics.Ping";
			this.PingLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.PingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.PingLabel.ForeColor = System.Drawing.Color.White;
			this.PingLabel.IdentifierForControl = null;
			this.PingLabel.Location = new System.Drawing.Point(505, 269);
			this.PingLabel.Name = "PingLabel";
			this.PingLabel.Size = new System.Drawing.Size(100, 58);
			this.PingLabel.StaticContentControl = true;
			this.PingLabel.TabIndex = 162;
			this.PingLabel.Text = "label";
			this.PingLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.PingLabel.TextAlignLocked = false;
			this.PingLabel.TextColorKey = null;
			this.PingLabel.TextDatabaseKey = "FormMultiheadDiagnostics.Ping";
			this.PingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.PingLabel.TextMargin = 0;
			this.PingLabel.TextOpacity = 255;
			this.PingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.PingLabel.TextUseParentText = true;
			this.PingLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// IPVerifiedLabel
			// 
			this.IPVerifiedLabel.DatabaseKey = "FormMultiheadDiagnostics.ComputerNameMisMatch";
			this.IPVerifiedLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.IPVerifiedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.IPVerifiedLabel.ForeColor = System.Drawing.Color.White;
			this.IPVerifiedLabel.IdentifierForControl = null;
			this.IPVerifiedLabel.Location = new System.Drawing.Point(605, 269);
			this.IPVerifiedLabel.Name = "IPVerifiedLabel";
			this.IPVerifiedLabel.Size = new System.Drawing.Size(180, 58);
			this.IPVerifiedLabel.StaticContentControl = true;
			this.IPVerifiedLabel.TabIndex = 163;
			this.IPVerifiedLabel.Text = "label";
			this.IPVerifiedLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.IPVerifiedLabel.TextAlignLocked = false;
			this.IPVerifiedLabel.TextColorKey = null;
			this.IPVerifiedLabel.TextDatabaseKey = "FormMultiheadDiagnostics.ComputerNameMisMatch";
			this.IPVerifiedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.IPVerifiedLabel.TextMargin = 0;
			this.IPVerifiedLabel.TextOpacity = 255;
			this.IPVerifiedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.IPVerifiedLabel.TextUseParentText = true;
			this.IPVerifiedLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FileSharingLabel
			// 
			this.FileSharingLabel.DatabaseKey = "FormMultiheadDiagnostics.FileSharing";
			this.FileSharingLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.FileSharingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.FileSharingLabel.ForeColor = System.Drawing.Color.White;
			this.FileSharingLabel.IdentifierForControl = null;
			this.FileSharingLabel.Location = new System.Drawing.Point(785, 269);
			this.FileSharingLabel.Name = "FileSharingLabel";
			this.FileSharingLabel.Size = new System.Drawing.Size(180, 58);
			this.FileSharingLabel.StaticContentControl = true;
			this.FileSharingLabel.TabIndex = 164;
			this.FileSharingLabel.Text = "label";
			this.FileSharingLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.FileSharingLabel.TextAlignLocked = false;
			this.FileSharingLabel.TextColorKey = null;
			this.FileSharingLabel.TextDatabaseKey = "FormMultiheadDiagnostics.FileSharing";
			this.FileSharingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.FileSharingLabel.TextMargin = 0;
			this.FileSharingLabel.TextOpacity = 255;
			this.FileSharingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.FileSharingLabel.TextUseParentText = true;
			this.FileSharingLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// DatabaseAccessibleLabel
			// 
			this.DatabaseAccessibleLabel.DatabaseKey = "FormMultiheadDiagnostics.DatabaseAccessed";
			this.DatabaseAccessibleLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.DatabaseAccessibleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.DatabaseAccessibleLabel.ForeColor = System.Drawing.Color.White;
			this.DatabaseAccessibleLabel.IdentifierForControl = null;
			this.DatabaseAccessibleLabel.Location = new System.Drawing.Point(965, 269);
			this.DatabaseAccessibleLabel.Name = "DatabaseAccessibleLabel";
			this.DatabaseAccessibleLabel.Size = new System.Drawing.Size(160, 58);
			this.DatabaseAccessibleLabel.StaticContentControl = true;
			this.DatabaseAccessibleLabel.TabIndex = 165;
			this.DatabaseAccessibleLabel.Text = "label";
			this.DatabaseAccessibleLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.DatabaseAccessibleLabel.TextAlignLocked = false;
			this.DatabaseAccessibleLabel.TextColorKey = null;
			this.DatabaseAccessibleLabel.TextDatabaseKey = "FormMultiheadDiagnostics.DatabaseAccessed";
			this.DatabaseAccessibleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.DatabaseAccessibleLabel.TextMargin = 0;
			this.DatabaseAccessibleLabel.TextOpacity = 255;
			this.DatabaseAccessibleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.DatabaseAccessibleLabel.TextUseParentText = true;
			this.DatabaseAccessibleLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// helpButton
			// 
			this.helpButton.ButtonSize = new System.Drawing.Size(79, 79);
			this.helpButton.Checked = false;
			this.helpButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
			this.helpButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIText;
			this.helpButton.Hilighted = false;
			this.helpButton.IdentifierForControl = null;
			this.helpButton.Location = new System.Drawing.Point(1660, 464);
			this.helpButton.Name = "helpButton";
			this.helpButton.SecureLogging = false;
			this.helpButton.Size = new System.Drawing.Size(135, 135);
			this.helpButton.StaticContentControl = true;
			this.helpButton.TabIndex = 168;
			this.helpButton.Text = "transparentLabel30";
			this.helpButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.helpButton.TextAlignLocked = false;
			this.helpButton.TextColorKey = null;
			this.helpButton.TextDatabaseKey = "FormMultiheadDiagnostics.Help";
			this.helpButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIText;
			this.helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.helpButton.TextMargin = 0;
			this.helpButton.TextOpacity = 255;
			this.helpButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.helpButton.TextUseParentText = false;
			this.helpButton.Trimming = System.Drawing.StringTrimming.Word;
			this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
			// 
			// sharedDeviceButton
			// 
			this.sharedDeviceButton.ButtonSize = new System.Drawing.Size(79, 79);
			this.sharedDeviceButton.Checked = false;
			this.sharedDeviceButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
			this.sharedDeviceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DIText;
			this.sharedDeviceButton.Hilighted = false;
			this.sharedDeviceButton.IdentifierForControl = null;
			this.sharedDeviceButton.Location = new System.Drawing.Point(1660, 668);
			this.sharedDeviceButton.Name = "sharedDeviceButton";
			this.sharedDeviceButton.SecureLogging = false;
			this.sharedDeviceButton.Size = new System.Drawing.Size(135, 135);
			this.sharedDeviceButton.StaticContentControl = true;
			this.sharedDeviceButton.TabIndex = 170;
			this.sharedDeviceButton.Text = "transparentLabel30";
			this.sharedDeviceButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.sharedDeviceButton.TextAlignLocked = false;
			this.sharedDeviceButton.TextColorKey = null;
			this.sharedDeviceButton.TextDatabaseKey = "FormMultiheadDiagnostics.SharedDevices";
			this.sharedDeviceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DIText;
			this.sharedDeviceButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.sharedDeviceButton.TextMargin = 0;
			this.sharedDeviceButton.TextOpacity = 255;
			this.sharedDeviceButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.sharedDeviceButton.TextUseParentText = true;
			this.sharedDeviceButton.Trimming = System.Drawing.StringTrimming.Word;
			this.sharedDeviceButton.Click += new System.EventHandler(this.SharedDevicesButton_Click);
			// 
			// slotUp
			// 
			this.slotUp.DatabaseKey = "Common.SmallArrowUp";
			this.slotUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TEDControl;
			this.slotUp.Hilighted = false;
			this.slotUp.IdentifierForControl = null;
			this.slotUp.Location = new System.Drawing.Point(1333, 330);
			this.slotUp.Name = "slotUp";
			this.slotUp.SecureLogging = false;
			this.slotUp.Size = new System.Drawing.Size(75, 43);
			this.slotUp.StaticContentControl = true;
			this.slotUp.TabIndex = 173;
			this.slotUp.Text = null;
			this.slotUp.TextAlignLocked = false;
			this.slotUp.TextColorKey = null;
			this.slotUp.TextDatabaseKey = null;
			this.slotUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TEDControl;
			this.slotUp.TextMargin = 0;
			this.slotUp.TextOpacity = 255;
			this.slotUp.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slotUp.TextUseParentText = false;
			this.slotUp.Trimming = System.Drawing.StringTrimming.Word;
			this.slotUp.Click += new System.EventHandler(this.slotUp_Click);
			// 
			// slotDown
			// 
			this.slotDown.DatabaseKey = "Common.SmallArrowDown";
			this.slotDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TEDControl;
			this.slotDown.Hilighted = false;
			this.slotDown.IdentifierForControl = null;
			this.slotDown.Location = new System.Drawing.Point(1333, 786);
			this.slotDown.Name = "slotDown";
			this.slotDown.SecureLogging = false;
			this.slotDown.Size = new System.Drawing.Size(75, 43);
			this.slotDown.StaticContentControl = true;
			this.slotDown.TabIndex = 172;
			this.slotDown.Text = null;
			this.slotDown.TextAlignLocked = false;
			this.slotDown.TextColorKey = null;
			this.slotDown.TextDatabaseKey = null;
			this.slotDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TEDControl;
			this.slotDown.TextMargin = 0;
			this.slotDown.TextOpacity = 255;
			this.slotDown.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slotDown.TextUseParentText = false;
			this.slotDown.Trimming = System.Drawing.StringTrimming.Word;
			this.slotDown.Click += new System.EventHandler(this.slotDown_Click);
			// 
			// DevicesLabel
			// 
			this.DevicesLabel.DatabaseKey = "FormMultiheadDiagnostics.NumberOfSharedDevices";
			this.DevicesLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.DevicesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.DevicesLabel.ForeColor = System.Drawing.Color.White;
			this.DevicesLabel.IdentifierForControl = null;
			this.DevicesLabel.Location = new System.Drawing.Point(1125, 269);
			this.DevicesLabel.Name = "DevicesLabel";
			this.DevicesLabel.Size = new System.Drawing.Size(120, 58);
			this.DevicesLabel.StaticContentControl = true;
			this.DevicesLabel.TabIndex = 167;
			this.DevicesLabel.Text = "Devices";
			this.DevicesLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.DevicesLabel.TextAlignLocked = false;
			this.DevicesLabel.TextColorKey = null;
			this.DevicesLabel.TextDatabaseKey = "FormMultiheadDiagnostics.NumberOfSharedDevices";
			this.DevicesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.DevicesLabel.TextMargin = 0;
			this.DevicesLabel.TextOpacity = 255;
			this.DevicesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.DevicesLabel.TextUseParentText = true;
			this.DevicesLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormMultiHeadDiagnosticsXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.slotUp);
			this.Controls.Add(this.slotDown);
			this.Controls.Add(this.sharedDeviceButton);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.DevicesLabel);
			this.Controls.Add(this.DatabaseAccessibleLabel);
			this.Controls.Add(this.FileSharingLabel);
			this.Controls.Add(this.IPVerifiedLabel);
			this.Controls.Add(this.PingLabel);
			this.Controls.Add(this.ComputerNameLabel);
			this.Controls.Add(this.mapBackground);
			this.Controls.Add(this.ipAddressHeader);
			this.Controls.Add(this.slotNumberHeader);
			this.Controls.Add(this.groupCodeLabel);
			this.Controls.Add(this.testConButton);
			this.Controls.Add(this.clusterKeyButton);
			this.Controls.Add(this.clusterKeyText);
			this.MessageTextKey = "FormMultiHeadDiagnostics.Instructions";
			this.Name = "FormMultiHeadDiagnosticsXL";
			this.ShowInTaskbar = false;
			this.Text = "FormMultiHeadDiagnostics";
			this.Controls.SetChildIndex(this.clusterKeyText, 0);
			this.Controls.SetChildIndex(this.clusterKeyButton, 0);
			this.Controls.SetChildIndex(this.testConButton, 0);
			this.Controls.SetChildIndex(this.groupCodeLabel, 0);
			this.Controls.SetChildIndex(this.slotNumberHeader, 0);
			this.Controls.SetChildIndex(this.ipAddressHeader, 0);
			this.Controls.SetChildIndex(this.mapBackground, 0);
			this.Controls.SetChildIndex(this.ComputerNameLabel, 0);
			this.Controls.SetChildIndex(this.PingLabel, 0);
			this.Controls.SetChildIndex(this.IPVerifiedLabel, 0);
			this.Controls.SetChildIndex(this.FileSharingLabel, 0);
			this.Controls.SetChildIndex(this.DatabaseAccessibleLabel, 0);
			this.Controls.SetChildIndex(this.DevicesLabel, 0);
			this.Controls.SetChildIndex(this.helpButton, 0);
			this.Controls.SetChildIndex(this.sharedDeviceButton, 0);
			this.Controls.SetChildIndex(this.slotDown, 0);
			this.Controls.SetChildIndex(this.slotUp, 0);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Called when the view is activated from a transition to the form.
		/// </summary>
		public void KioskViewActivated()
		{
			// Rows must exist before any callback or TTLChange runs, because those index into
			// slotLabels.
			CreateSlotLabels();

			MyController.EnteringForm();

			this.clusterKeyText.Text = MyController.GroupCode;
			this.clusterKeyText.Update();

			// Starts the scan from a 250 ms timer rather than directly, so this method returns
			// before scanning begins.
			kickoff = new System.Windows.Forms.Timer();
			this.kickoff.Interval = 250;
			this.kickoff.Tick += new EventHandler(this.kickoff_Tick);
			this.kickoff.Start();
		}

		private void kickoff_Tick(object sender,System.EventArgs e)
		{
			// Disables and disposes the timer on its first tick, which makes it one-shot; each
			// activation creates a new one.
			kickoff.Enabled = false;
			kickoff.Dispose();
			kickoff = null;

			this.StartScan();
		}

		private void StartScan()
		{
			ResetSlotLabels();
			ShowSlotNumbers();
			// Before the scan, fields 3 and 5 of every row show the searching and checking texts;
			// TTLChange resolves these keys through MediaSupport.
			for (int idx = 1; idx <= slotLabels.Count; idx++)
			{
				TTLChange(idx, 3, "FormMultiHeadSetupV2.Searching");
				TTLChange(idx, 5, "Common.Checking");
			}
			// The controller reports through three callbacks: the name goes into field 2, the IP
			// address into field 3, and the status details into field 4 onward.
			MyController.ScanNetwork(new FormMultiHeadDiagnostics.MapUpdateIPAddressDel(UpdateIPAddress), new FormMultiHeadDiagnostics.MapUpdateStatusDel(UpdateStatus),new FormMultiHeadDiagnostics.NameFoundDel(UpdateName));
		}

		private void UpdateName(int slot, string name)
		{
			// When the call comes from another thread, it queues the same method on the UI thread
			// and returns; the queued call then takes the direct path.
			if (this.InvokeRequired)
			{
				FormMultiHeadDiagnostics.NameFoundDel del = new FormMultiHeadDiagnostics.NameFoundDel(this.UpdateName);
				this.BeginInvoke(del,new object[] {slot, name});
				return;
			}

			TTLChange(slot, 2, name);
		}

		private void UpdateIPAddress(int slot,string ipaddress)
		{
			if (this.InvokeRequired)
			{
				FormMultiHeadDiagnostics.MapUpdateIPAddressDel del = new FormMultiHeadDiagnostics.MapUpdateIPAddressDel(this.UpdateIPAddress);
				this.BeginInvoke(del,new object[] {slot, ipaddress});
				return;
			}

			TTLChange(slot, 3, ipaddress);
		}

		private void UpdateStatus(int slot,bool found,ArrayList detail)
		{
			if (this.InvokeRequired)
			{
				FormMultiHeadDiagnostics.MapUpdateStatusDel del = new FormMultiHeadDiagnostics.MapUpdateStatusDel(this.UpdateStatus);
				this.BeginInvoke(del,new object[] {slot, found, detail});
				return;
			}
			TabularTransparentLabel labelToChange = (TabularTransparentLabel)slotLabels[slot - 1];
			// Found: the detail strings are treated as text keys and fill consecutive fields from
			// 4, so three details fill fields 4, 5 and 6. Not found: field 3 shows the not-found
			// text and field 5 is overwritten.
			if (found)
			{
				int fld = 4;
				foreach (string msg in detail)
				{
					TTLChange(slot, fld++, msg); 
				}

				// Sets the shared-devices button from the reported slot, not from whatever row is
				// selected.
				this.sharedDeviceButton.Enabled = MyController.SlotHasDevices(slot);
			}
			else
			{
				TTLChange(slot, 3, "Common.NotFound"); 
				TTLChange(slot, 5, "");
			}
		}

		/// <summary>
		/// The slot number is one-based and indexes rows by slot - 1. The value written is the
		/// localized text for tag. It reads the row's values, replaces one entry and assigns the
		/// array back so the label shows the change. It then selects that slot if it is not already
		/// selected.
		/// </summary>
		private void TTLChange(int slot,int fld,string tag)
		{
			TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot - 1]; 
			string [] vals = ttl.FieldValues;
			vals[fld] = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(tag);
			ttl.FieldValues = vals;
			ttl.Update();
			if (slot != this._SlotSelected)
			{
				this.UpdateGuiControls(slot);
			}
		}

		private void testConButton_Click(object sender, System.EventArgs e)
		{
			// Stops the current scan before starting again, so two scans do not report into the
			// rows at once.
			MyController.StopScan();
			StartScan();
		}

		private void clusterKeyButton_Click(object sender, System.EventArgs e)
		{
			MyController.StopScan();
			bool error = false;
			// Asks for a required entry of up to 3 characters. A null return means no keyboard
			// could be created, and the method exits. On cancel, the old code comes back and goes
			// through the same checks.
			string newKey = showKeyboard(MyController.GroupCode, 3, true);
			if (newKey == null)
			{
				return;
			}

			// The code must be exactly 3 characters, each a letter or digit by
			// Char.IsLetterOrDigit. For example, "A1b" passes and "A-1" fails at index 1. On any
			// error the scan stays stopped.
			if (newKey.Length != 3)
			{
				error = true;
				MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MsgDlgYes, "FormMultiHeadSetup.ClusterKeyLengthWrong", "Dialog.Background.Alert");
			}
			else
			{
				//check here for alpha numeric characters...
				for (int i = 0; i < newKey.Length; i++)
				{
					if (!Char.IsLetterOrDigit(newKey, i))
					{
						error = true;
						MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MsgDlgYes, "FormMultiHeadSetup.ClusterKeyBadChar", "Dialog.Background.Alert");
						break;
					}
				}
			}

			if (!error)
			{
				this.clusterKeyText.Text = newKey;
				MyController.GroupCode = newKey;
				this.StartScan();
			}

		}

		private void HelpButton_Click(object sender, System.EventArgs e)
		{
			MyController.StopScan();
			// Joins the localized error title and message for the selected slot, separated by a
			// blank line.
			string error = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(MyController.GetError(_SlotSelected)) + "\n\n" + Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(MyController.GetErrorMessage(_SlotSelected));
			ShowMessageBox(error);
		}

		/// <summary>
		/// Both callers pass text that is already resolved, which is given to the box as its
		/// message key.
		/// </summary>
		private void ShowMessageBox(string messageKey)
		{
			KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
			messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.MessageDatabaseKey = messageKey;
			messageBox.AllowLabelToExpand = true;
			messageBox.ShowDialog();
		}

		private void SharedDevicesButton_Click(object sender, System.EventArgs e)
		{
			MyController.StopScan();
			// Each device name becomes a text key under "FormSetupRouting.Device."; an empty list
			// shows nothing.
			ArrayList devices = MyController.GetSlotDevices(_SlotSelected);
			if (devices.Count > 0)
			{
				string message = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormMultiheadDiagnostics.SharedDevices")+":\n\n";
				foreach (string curDevice in devices)
				{
					message = message + Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormSetupRouting.Device."+curDevice) + "\n";
				}
				ShowMessageBox(message);
			}
		}


		private string showKeyboard(string inString, int maxLength, bool required)
		{
			IKeyboard key = null;
			string newText = null;
			try
			{
				// Get a Keyboard
				key = KeyboardFactoryXL.getKeyboardDialog();
			}
			catch (Exception exception)
			{
				// Error -  log and return null
				this._logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, exception.Message);
				return (null);
			}

			// set the required flag
			key.setTextRequired(required);

			key.setNumberOfLines(1);				// 1 line key
			key.setMaxLineLength(maxLength);		// max text string length

			key.setLineText(1,"");					// Clear the first line (should be blank already)
			key.setLineText(2,inString);			// set the value of the input string
			key.setLineText(3,"");					// Clear the third line (should be blank already)

			// don't play any message
			key.setAudioTag(null);

			DialogResult result;
			// Bring up the Keyboard
			try
			{
				result = key.doTheDialog(this);
			}
			catch (Exception exception)
			{
				// Error -  log and return null
				this._logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, exception.Message);
				result = DialogResult.Abort;
			}

			// return the new response string (only if "OK" was pressed)
			newText = inString;
			if (result == DialogResult.OK)
			{
				// Update the answer
				newText = key.getLineText(2);
			}

			return (newText);
		}

		#region IKioskActionSettings
		/// <summary>
		/// Gets a value indicating whether the action should be visible.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return (true);
			}
		}

		/// <summary>
		/// Gets the button's graphic database key.
		/// </summary>
		public string ActionGraphicKey
		{
			get
			{
				return ("Navigate.Action.Done");
			}
		}

		/// <summary>
		/// Gets the text database key.
		/// </summary>
		public string ActionTextKey
		{
			get
			{
				return ("Navigate.Done");
			}
		}
		#endregion

		public override void HandleAction()
		{
			// Stops the scan before the base class handles the Done action.
			this.MyController.StopScan();
			base.HandleAction ();
		}
	}
}
