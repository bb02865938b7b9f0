/*
 * Shows a kiosk setup screen that scans a multihead network and lists each slot as one tabular row
 * of name, address and check results. On activation it builds one row label per slot from the
 * controller's slot count. A one-shot timer then starts the scan and hands the controller three
 * callbacks; these may arrive on other threads and are marshalled back to the UI thread. Every
 * cell write goes through TTLChange, which also moves the highlighted selection to the row just
 * written, so the arrow, help and shared-device buttons follow it. The group-code, help,
 * shared-device and Done actions each stop the running scan before acting, and a valid new group
 * code restarts it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Multihead Network Troubleshooting
	/// </summary>
	public class FormMultiHeadDiagnostics : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		private System.ComponentModel.Container components = null;
		LoggingHelper _logger = null;

		/// <summary>
		/// Scan callback that writes a slot's address into field 3 of its row; slots are numbered
		/// from 1.
		/// </summary>
		public delegate void MapUpdateIPAddressDel(int slot, string ipaddress );
		/// <summary>
		/// Scan callback for a slot's result; when found is true, the detail strings fill fields 4
		/// onward in order.
		/// </summary>
		public delegate void MapUpdateStatusDel(int slot, bool found, ArrayList detail);

		private Velneto.RetailPlatform.Gui.WinForm.ImageBox setupPanal;
		private Velneto.RetailPlatform.Gui.WinForm.TextField clusterKeyText;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton clusterKeyButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton testConButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel slotNumberHeader;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ipAddressHeader;
		/// <summary>
		/// Number of the highlighted row, counted from 1; 0 means no row is selected, and
		/// UnhighlightSlot then has nothing to clear.
		/// </summary>
		private int _SlotSelected;
		/// <summary>
		/// Created lazily by MyController when debug mode is on and no controller is attached.
		/// </summary>
		private DummyController _dummy = null;
		/// <summary>
		/// One-shot timer created in KioskViewActivated and disposed on its first tick.
		/// </summary>
		private System.Windows.Forms.Timer kickoff;

		public delegate void ValidSlotsDel(bool[] slotValid);
		public delegate void NameFoundDel(int slot, string name);

		private Velneto.RetailPlatform.Gui.WinForm.ImageBox mapBackground;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel refreshButtonLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel groupCodeLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ComputerNameLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel PingLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel IPVerifiedLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel FileSharingLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel DatabaseAccessibleLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel apexDetailLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton helpButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel sharedDevicesLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton sharedDeviceButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton slotUp;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton slotDown;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel DevicesLabel;
        /// <summary>
        /// One TabularTransparentLabel per row, with slot n at element n-1; null until
        /// CreateSlotLabels adds its first row.
        /// </summary>
        protected ArrayList slotLabels = null;

		#region Controller Interface
		/// <summary>
		/// Operations the form needs from its controller; every slot argument uses the same 1-based
		/// numbers as the rows.
		/// </summary>
		public interface IController
		{
			void EnteringForm();

			int NumberOfSlots { get; }
			string GroupCode { get; set; }

			void ScanNetwork(MapUpdateIPAddressDel m1,MapUpdateStatusDel m2, NameFoundDel m3);
			void StopScan();
			bool SlotFound(int slot);
			bool SlotInErrorState(int slot);
			bool SlotHasDevices(int slot);
			string GetError(int slot);
			string GetErrorMessage(int slot);
			System.Collections.ArrayList GetSlotDevices(int slot);
		}
		#endregion //Controller Interface

		#region Controller Interface Accessor
		private IController MyController
		{
			get
			{ 
				// A single DummyController is used only when no controller is set and DebugMode is
				// on; otherwise a controller that does not implement IController yields null.
				if (null == Controller && DebugMode)
				{
					if (null == _dummy)
						_dummy = new DummyController(null);
					return _dummy; 
				}
				
				return Controller as IController; 
			}
		}
		#endregion //Controller Interface Accessor

		#region Form Constructor
		public FormMultiHeadDiagnostics(ViewSettings viewSettings) : base (viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormMultiHeadDiagnostics");
		}
		#endregion //Form Constructor
        
		#region Form Destructor
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
        #endregion //Form Destructor

		#region TableWidths member definition
		/// <summary>
		/// Pixel widths of the ten row fields, with field 0 a 10-pixel lead. The header labels sit
		/// at x = 35, 125, 260 and 385, steps of 90, 135 and 125 that match fields 1 to 3 (slot,
		/// name, address).
		/// </summary>
		private Int32[]	tableWidths = new Int32[] {10,90,135,125,80,110,90,130,110,60};

        /// <summary>
        /// One alignment per field, in the same order as tableWidths: fields 0 to 3 are
        /// left-aligned, and fields 4 onward, where status details go, are centred.
        /// </summary>
        protected ContentAlignment[] tableAligns =
            new ContentAlignment[10] {ContentAlignment.MiddleLeft,
				                      ContentAlignment.MiddleLeft,
				                      ContentAlignment.MiddleLeft,
				                      ContentAlignment.MiddleLeft,
				                      ContentAlignment.MiddleCenter,
				                      ContentAlignment.MiddleCenter,
				                      ContentAlignment.MiddleCenter,
				                      ContentAlignment.MiddleCenter,
				                      ContentAlignment.MiddleCenter,
				                      ContentAlignment.MiddleCenter};

        /// <summary>
        /// Starting values assigned to each new or reset row, one space per field.
        /// </summary>
        protected string[]	tableValues = new string[10] {" "," "," "," "," "," "," "," "," "," "};
		#endregion //TableWidths member definition

		#region Table Utilities
		private void CreateSlotLabels()
		{
			if (null == slotLabels)
			{
				// Creates NumberOfSlots - 1 rows: with 13 slots, i is 12 and j runs from 0 to 11.
				for (int i = (int)MyController.NumberOfSlots - 1, j=0 ; j < i; j++)
				{
					TabularTransparentLabel myTtl = new TabularTransparentLabel();
					myTtl.FieldAlignments			= tableAligns;
					myTtl.FieldWidths				= tableWidths;

					// compute the x-offset for this row
					myTtl.Left						= mapBackground.Left+1;
					myTtl.Width						= mapBackground.Width-1;
					// compute the y-offset for this row
					myTtl.Height					= 19; 
					myTtl.Text						= " ";
					myTtl.TextColorKey				= slotNumberHeader.TextColorKey;
					myTtl.TextFontCategory			= TextCategory.Map;
					myTtl.Visible					= true;
					myTtl.Name						= "slotLabel" + j;
					// Rows stack upward from the bottom of the chart. mapBackground spans y 330 to
					// 617, so row j=0 gets Top 615 - 19 = 596 and j=1 gets 577; higher slot
					// numbers are drawn higher on screen.
					myTtl.Top						= (mapBackground.Bottom-2)-((j+1)*myTtl.Height);
					myTtl.FieldValues				= tableValues;
					myTtl.HighlightColorKey			= "FormMultiHeadSetupV2.Highlight";
					
					if (null == slotLabels)
						slotLabels = new ArrayList();
					slotLabels.Add(myTtl);

					Controls.Add(myTtl);
					myTtl.BringToFront();
					myTtl.Update();

				}
			}
			else
			{
				// The rows already exist from an earlier activation, so they are blanked and
				// renumbered instead of being created again.
				ResetSlotLabels();
				ShowSlotNumbers();
			}
		}
		#endregion //Table Methods

		#region Map Utilities
		private void ResetSlotLabels()
		{
			for(int slot = 0; slot < slotLabels.Count; slot++)
			{
				TabularTransparentLabel aLabel = (TabularTransparentLabel)slotLabels[slot];
				aLabel.FieldValues = tableValues;
				aLabel.Highlighted = false;
			}
		}
		private void ShowSlotNumbers()
		{
			for(int slot = 0; slot < slotLabels.Count; slot++)
			{
				// Rows are indexed from 0 but slots are numbered from 1, so row 0 shows slot 1.
				uint num = (uint)slot + 1;
				String s = "";
				// The host and DPS slots show a text instead of their number; formatting with the
				// empty s puts a leading space before that text.
				if(num == Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.HostSlot)
					s = String.Format("{0} {1}", s, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.Host"));
				else if(num == Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot)
					s = String.Format("{0} {1}", s, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.APEX"));
				else
					s = String.Format("{0}", num);
				// Writes into field 1. Because TTLChange selects each row it writes to, the last
				// row is left selected after this loop.
				TTLChange(slot+1, 1, s);
			}
		}
		/// <summary>
		/// Moves the highlight from the old row to slot, then refreshes the arrows and buttons;
		/// slot must lie between 1 and slotLabels.Count, because HighlightSlot reads element
		/// slot-1.
		/// </summary>
		private void UpdateGuiControls(int slot)
		{
			UnhighlightSlot(_SlotSelected);
			_SlotSelected = slot;
			HighlightSlot(_SlotSelected);
			FixArrows();
			UpdateButtons();
		}
		/// <summary>
		/// Up moves to the next higher slot, the row drawn just above; FixArrows disables this
		/// button once the top row is reached.
		/// </summary>
		private void slotUp_Click(object sender, System.EventArgs e)
		{
			UpdateGuiControls(_SlotSelected+1);
		}
		private void slotDown_Click(object sender, System.EventArgs e)
		{
			UpdateGuiControls(_SlotSelected-1);
		}
		private void HighlightSlot(int slot)
		{
			TabularTransparentLabel aLabel = (TabularTransparentLabel)slotLabels[slot-1];
			aLabel.Highlighted = true;
			aLabel.Update();
		}
		private void UnhighlightSlot(int slot)
		{
			if(slot > 0)
			{
                TabularTransparentLabel aLabel = (TabularTransparentLabel)slotLabels[slot - 1];
                aLabel.Highlighted = false;
                aLabel.Update();
			}
		}
		#endregion //Map Utilities

		#region GUI Updates
		private void FixArrows()
		{
			// Down is enabled only above slot 1 and up only below the last row: with 12 rows and
			// slot 12 selected, only down stays enabled.
			if(_SlotSelected > 1)
				slotDown.Enabled = true;
			else
				slotDown.Enabled = false;
			if(_SlotSelected < slotLabels.Count)
				slotUp.Enabled = true;
			else
				slotUp.Enabled = false;
		}

		private void UpdateButtons()
		{
			// Help is offered only for a slot that the controller both found and reports in an
			// error state.
			if(MyController.SlotFound(_SlotSelected) && MyController.SlotInErrorState(_SlotSelected))
				helpButton.Enabled = true;
			else
				helpButton.Enabled = false;

			if(MyController.SlotHasDevices(_SlotSelected))
				sharedDeviceButton.Enabled = true;
			else
				sharedDeviceButton.Enabled = false;			
		}
		#endregion //GUI Updates

		#region Initialization/Destroy
		private void InitializeComponent()
		{
            this.setupPanal = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.clusterKeyText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.clusterKeyButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.testConButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.refreshButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.groupCodeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slotNumberHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ipAddressHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mapBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ComputerNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.IPVerifiedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.FileSharingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.DatabaseAccessibleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.apexDetailLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.helpButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.sharedDevicesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.sharedDeviceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.slotUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.slotDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.DevicesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // setupPanal
            // 
            this.setupPanal.DatabaseKey = "FormMultiHeadSetupV2.WidePlatform";
            this.setupPanal.Location = new System.Drawing.Point(10, 251);
            this.setupPanal.Name = "setupPanal";
            this.setupPanal.Size = new System.Drawing.Size(1004, 509);
            this.setupPanal.TabIndex = 87;
            // 
            // clusterKeyText
            // 
            ((Velneto.RetailPlatform.Gui.WinForm.BorderPanel)this.clusterKeyText).DatabaseKey = "Edit.TextBackground";
            this.clusterKeyText.ForeColor = System.Drawing.Color.White;
            this.clusterKeyText.Location = new System.Drawing.Point(348, 144);
            this.clusterKeyText.Name = "clusterKeyText";
            this.clusterKeyText.Size = new System.Drawing.Size(72, 29);
            this.clusterKeyText.TabIndex = 138;
            this.clusterKeyText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.clusterKeyText.TextAlignLocked = false;
            this.clusterKeyText.TextColorKey = null;
            this.clusterKeyText.TextDatabaseKey = "";
            this.clusterKeyText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Display;
            this.clusterKeyText.TextMargin = 5;
            this.clusterKeyText.TextOpacity = 255;
            this.clusterKeyText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyText.TextUseParentText = true;
            // 
            // clusterKeyButton
            // 
            this.clusterKeyButton.AutoClickDelay = 5000;
            this.clusterKeyButton.AutoClickEnabled = true;
            this.clusterKeyButton.DatabaseKey = "TED.Button";
            this.clusterKeyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.clusterKeyButton.Hilighted = false;
            this.clusterKeyButton.IdentifierForControl = null;
            this.clusterKeyButton.Location = new System.Drawing.Point(461, 112);
            this.clusterKeyButton.Name = "clusterKeyButton";
            this.clusterKeyButton.Size = new System.Drawing.Size(75, 75);
            this.clusterKeyButton.StaticContentControl = true;
            this.clusterKeyButton.TabIndex = 139;
            this.clusterKeyButton.Text = null;
            this.clusterKeyButton.TextAlignLocked = false;
            this.clusterKeyButton.TextColorKey = null;
            this.clusterKeyButton.TextDatabaseKey = null;
            this.clusterKeyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.clusterKeyButton.TextMargin = 0;
            this.clusterKeyButton.TextOpacity = 255;
            this.clusterKeyButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyButton.TextUseParentText = false;
            this.clusterKeyButton.Trimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyButton.Click += new System.EventHandler(this.clusterKeyButton_Click);
            // 
            // testConButton
            // 
            this.testConButton.DatabaseKey = "FormMultiHeadSetup.Refresh";
            this.testConButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.testConButton.Hilighted = false;
            this.testConButton.IdentifierForControl = null;
            this.testConButton.Location = new System.Drawing.Point(587, 110);
            this.testConButton.Name = "testConButton";
            this.testConButton.Size = new System.Drawing.Size(79, 79);
            this.testConButton.StaticContentControl = true;
            this.testConButton.TabIndex = 140;
            this.testConButton.Text = null;
            this.testConButton.TextAlignLocked = false;
            this.testConButton.TextColorKey = null;
            this.testConButton.TextDatabaseKey = null;
            this.testConButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.testConButton.TextMargin = 0;
            this.testConButton.TextOpacity = 255;
            this.testConButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testConButton.TextUseParentText = false;
            this.testConButton.Trimming = System.Drawing.StringTrimming.Word;
            this.testConButton.Click += new System.EventHandler(this.testConButton_Click);
            // 
            // refreshButtonLabel
            // 
            this.refreshButtonLabel.DatabaseKey = "FormMultiHeadSetupV2.Scan";
            this.refreshButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.refreshButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ResultPageTitle;
            this.refreshButtonLabel.ForeColor = System.Drawing.Color.White;
            this.refreshButtonLabel.IdentifierForControl = null;
            this.refreshButtonLabel.Location = new System.Drawing.Point(578, 191);
            this.refreshButtonLabel.Name = "refreshButtonLabel";
            this.refreshButtonLabel.Size = new System.Drawing.Size(96, 46);
            this.refreshButtonLabel.StaticContentControl = true;
            this.refreshButtonLabel.TabIndex = 141;
            this.refreshButtonLabel.Text = "transparentLabel30";
            this.refreshButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.refreshButtonLabel.TextAlignLocked = false;
            this.refreshButtonLabel.TextColorKey = null;
            this.refreshButtonLabel.TextDatabaseKey = "FormMultiHeadSetupV2.Scan";
            this.refreshButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ResultPageTitle;
            this.refreshButtonLabel.TextMargin = 0;
            this.refreshButtonLabel.TextOpacity = 255;
            this.refreshButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.refreshButtonLabel.TextUseParentText = true;
            this.refreshButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // groupCodeLabel
            // 
            this.groupCodeLabel.DatabaseKey = "FormMultiHeadSetupV2.GroupCode";
            this.groupCodeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.groupCodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.groupCodeLabel.ForeColor = System.Drawing.Color.White;
            this.groupCodeLabel.IdentifierForControl = null;
            this.groupCodeLabel.Location = new System.Drawing.Point(348, 101);
            this.groupCodeLabel.Name = "groupCodeLabel";
            this.groupCodeLabel.Size = new System.Drawing.Size(110, 36);
            this.groupCodeLabel.StaticContentControl = true;
            this.groupCodeLabel.TabIndex = 142;
            this.groupCodeLabel.Text = "transparentLabel31";
            this.groupCodeLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.groupCodeLabel.TextAlignLocked = false;
            this.groupCodeLabel.TextColorKey = null;
            this.groupCodeLabel.TextDatabaseKey = "FormMultiHeadSetupV2.GroupCode";
            this.groupCodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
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
            this.slotNumberHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.slotNumberHeader.ForeColor = System.Drawing.Color.White;
            this.slotNumberHeader.IdentifierForControl = null;
            this.slotNumberHeader.Location = new System.Drawing.Point(35, 269);
            this.slotNumberHeader.Name = "slotNumberHeader";
            this.slotNumberHeader.Size = new System.Drawing.Size(90, 58);
            this.slotNumberHeader.StaticContentControl = true;
            this.slotNumberHeader.TabIndex = 148;
            this.slotNumberHeader.Text = "ID";
            this.slotNumberHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.slotNumberHeader.TextAlignLocked = false;
            this.slotNumberHeader.TextColorKey = null;
            this.slotNumberHeader.TextDatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
            this.slotNumberHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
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
            this.ipAddressHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.ipAddressHeader.ForeColor = System.Drawing.Color.White;
            this.ipAddressHeader.IdentifierForControl = null;
            this.ipAddressHeader.Location = new System.Drawing.Point(260, 269);
            this.ipAddressHeader.Name = "ipAddressHeader";
            this.ipAddressHeader.Size = new System.Drawing.Size(125, 58);
            this.ipAddressHeader.StaticContentControl = true;
            this.ipAddressHeader.TabIndex = 149;
            this.ipAddressHeader.Text = "IPAddress";
            this.ipAddressHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ipAddressHeader.TextAlignLocked = false;
            this.ipAddressHeader.TextColorKey = null;
            this.ipAddressHeader.TextDatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
            this.ipAddressHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.ipAddressHeader.TextMargin = 0;
            this.ipAddressHeader.TextOpacity = 255;
            this.ipAddressHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ipAddressHeader.TextUseParentText = true;
            this.ipAddressHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mapBackground
            // 
            this.mapBackground.DatabaseKey = "Setup.NetworkChart";
            this.mapBackground.Location = new System.Drawing.Point(25, 330);
            this.mapBackground.Name = "mapBackground";
            this.mapBackground.Size = new System.Drawing.Size(884, 287);
            this.mapBackground.TabIndex = 154;
            // 
            // ComputerNameLabel
            // 
            this.ComputerNameLabel.DatabaseKey = "FormMultiHeadSetupV2.Name";
            this.ComputerNameLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ComputerNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.ComputerNameLabel.ForeColor = System.Drawing.Color.White;
            this.ComputerNameLabel.IdentifierForControl = null;
            this.ComputerNameLabel.Location = new System.Drawing.Point(125, 269);
            this.ComputerNameLabel.Name = "ComputerNameLabel";
            this.ComputerNameLabel.Size = new System.Drawing.Size(135, 58);
            this.ComputerNameLabel.StaticContentControl = true;
            this.ComputerNameLabel.TabIndex = 161;
            this.ComputerNameLabel.Text = "Name";
            this.ComputerNameLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ComputerNameLabel.TextAlignLocked = false;
            this.ComputerNameLabel.TextColorKey = null;
            this.ComputerNameLabel.TextDatabaseKey = "FormMultiHeadSetupV2.Name";
            this.ComputerNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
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
            this.PingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.PingLabel.ForeColor = System.Drawing.Color.White;
            this.PingLabel.IdentifierForControl = null;
            this.PingLabel.Location = new System.Drawing.Point(385, 269);
            this.PingLabel.Name = "PingLabel";
            this.PingLabel.Size = new System.Drawing.Size(85, 58);
            this.PingLabel.StaticContentControl = true;
            this.PingLabel.TabIndex = 162;
            this.PingLabel.Text = "label";
            this.PingLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PingLabel.TextAlignLocked = false;
            this.PingLabel.TextColorKey = null;
            this.PingLabel.TextDatabaseKey = "FormMultiheadDiagnostics.Ping";
            this.PingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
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
            this.IPVerifiedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.IPVerifiedLabel.ForeColor = System.Drawing.Color.White;
            this.IPVerifiedLabel.IdentifierForControl = null;
            this.IPVerifiedLabel.Location = new System.Drawing.Point(470, 269);
            this.IPVerifiedLabel.Name = "IPVerifiedLabel";
            this.IPVerifiedLabel.Size = new System.Drawing.Size(100, 58);
            this.IPVerifiedLabel.StaticContentControl = true;
            this.IPVerifiedLabel.TabIndex = 163;
            this.IPVerifiedLabel.Text = "label";
            this.IPVerifiedLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.IPVerifiedLabel.TextAlignLocked = false;
            this.IPVerifiedLabel.TextColorKey = null;
            this.IPVerifiedLabel.TextDatabaseKey = "FormMultiheadDiagnostics.ComputerNameMisMatch";
            this.IPVerifiedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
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
            this.FileSharingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.FileSharingLabel.ForeColor = System.Drawing.Color.White;
            this.FileSharingLabel.IdentifierForControl = null;
            this.FileSharingLabel.Location = new System.Drawing.Point(575, 269);
            this.FileSharingLabel.Name = "FileSharingLabel";
            this.FileSharingLabel.Size = new System.Drawing.Size(85, 58);
            this.FileSharingLabel.StaticContentControl = true;
            this.FileSharingLabel.TabIndex = 164;
            this.FileSharingLabel.Text = "label";
            this.FileSharingLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.FileSharingLabel.TextAlignLocked = false;
            this.FileSharingLabel.TextColorKey = null;
            this.FileSharingLabel.TextDatabaseKey = "FormMultiheadDiagnostics.FileSharing";
            this.FileSharingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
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
            this.DatabaseAccessibleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.DatabaseAccessibleLabel.ForeColor = System.Drawing.Color.White;
            this.DatabaseAccessibleLabel.IdentifierForControl = null;
            this.DatabaseAccessibleLabel.Location = new System.Drawing.Point(688, 269);
            this.DatabaseAccessibleLabel.Name = "DatabaseAccessibleLabel";
            this.DatabaseAccessibleLabel.Size = new System.Drawing.Size(85, 58);
            this.DatabaseAccessibleLabel.StaticContentControl = true;
            this.DatabaseAccessibleLabel.TabIndex = 165;
            this.DatabaseAccessibleLabel.Text = "label";
            this.DatabaseAccessibleLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.DatabaseAccessibleLabel.TextAlignLocked = false;
            this.DatabaseAccessibleLabel.TextColorKey = null;
            this.DatabaseAccessibleLabel.TextDatabaseKey = "FormMultiheadDiagnostics.DatabaseAccessed";
            this.DatabaseAccessibleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.DatabaseAccessibleLabel.TextMargin = 0;
            this.DatabaseAccessibleLabel.TextOpacity = 255;
            this.DatabaseAccessibleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DatabaseAccessibleLabel.TextUseParentText = true;
            this.DatabaseAccessibleLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // apexDetailLabel
            // 
            this.apexDetailLabel.DatabaseKey = "FormMultiheadDiagnostics.Help";
            this.apexDetailLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.apexDetailLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ResultPageTitle;
            this.apexDetailLabel.ForeColor = System.Drawing.Color.White;
            this.apexDetailLabel.IdentifierForControl = null;
            this.apexDetailLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.apexDetailLabel.Location = new System.Drawing.Point(148, 705);
            this.apexDetailLabel.Name = "apexDetailLabel";
            this.apexDetailLabel.Size = new System.Drawing.Size(156, 46);
            this.apexDetailLabel.StaticContentControl = true;
            this.apexDetailLabel.TabIndex = 169;
            this.apexDetailLabel.Text = "transparentLabel30";
            this.apexDetailLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.apexDetailLabel.TextAlignLocked = false;
            this.apexDetailLabel.TextColorKey = null;
            this.apexDetailLabel.TextDatabaseKey = "FormMultiheadDiagnostics.Help";
            this.apexDetailLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ResultPageTitle;
            this.apexDetailLabel.TextMargin = 0;
            this.apexDetailLabel.TextOpacity = 255;
            this.apexDetailLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.apexDetailLabel.TextUseParentText = true;
            this.apexDetailLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // helpButton
            // 
            this.helpButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
            this.helpButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.helpButton.Hilighted = false;
            this.helpButton.IdentifierForControl = null;
            this.helpButton.Location = new System.Drawing.Point(187, 623);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(79, 79);
            this.helpButton.StaticContentControl = true;
            this.helpButton.TabIndex = 168;
            this.helpButton.Text = null;
            this.helpButton.TextAlignLocked = false;
            this.helpButton.TextColorKey = null;
            this.helpButton.TextDatabaseKey = null;
            this.helpButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.helpButton.TextMargin = 0;
            this.helpButton.TextOpacity = 255;
            this.helpButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.helpButton.TextUseParentText = false;
            this.helpButton.Trimming = System.Drawing.StringTrimming.Word;
            this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // sharedDevicesLabel
            // 
            this.sharedDevicesLabel.DatabaseKey = "FormMultiheadDiagnostics.SharedDevices";
            this.sharedDevicesLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.sharedDevicesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ResultPageTitle;
            this.sharedDevicesLabel.ForeColor = System.Drawing.Color.White;
            this.sharedDevicesLabel.IdentifierForControl = null;
            this.sharedDevicesLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.sharedDevicesLabel.Location = new System.Drawing.Point(565, 705);
            this.sharedDevicesLabel.Name = "sharedDevicesLabel";
            this.sharedDevicesLabel.Size = new System.Drawing.Size(118, 46);
            this.sharedDevicesLabel.StaticContentControl = true;
            this.sharedDevicesLabel.TabIndex = 171;
            this.sharedDevicesLabel.Text = "transparentLabel30";
            this.sharedDevicesLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.sharedDevicesLabel.TextAlignLocked = false;
            this.sharedDevicesLabel.TextColorKey = null;
            this.sharedDevicesLabel.TextDatabaseKey = "FormMultiheadDiagnostics.SharedDevices";
            this.sharedDevicesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ResultPageTitle;
            this.sharedDevicesLabel.TextMargin = 0;
            this.sharedDevicesLabel.TextOpacity = 255;
            this.sharedDevicesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.sharedDevicesLabel.TextUseParentText = true;
            this.sharedDevicesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // sharedDeviceButton
            // 
            this.sharedDeviceButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
            this.sharedDeviceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.sharedDeviceButton.Hilighted = false;
            this.sharedDeviceButton.IdentifierForControl = null;
            this.sharedDeviceButton.Location = new System.Drawing.Point(587, 623);
            this.sharedDeviceButton.Name = "sharedDeviceButton";
            this.sharedDeviceButton.Size = new System.Drawing.Size(79, 79);
            this.sharedDeviceButton.StaticContentControl = true;
            this.sharedDeviceButton.TabIndex = 170;
            this.sharedDeviceButton.Text = null;
            this.sharedDeviceButton.TextAlignLocked = false;
            this.sharedDeviceButton.TextColorKey = null;
            this.sharedDeviceButton.TextDatabaseKey = null;
            this.sharedDeviceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.sharedDeviceButton.TextMargin = 0;
            this.sharedDeviceButton.TextOpacity = 255;
            this.sharedDeviceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.sharedDeviceButton.TextUseParentText = false;
            this.sharedDeviceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.sharedDeviceButton.Click += new System.EventHandler(this.SharedDevicesButton_Click);
            // 
            // slotUp
            // 
            this.slotUp.DatabaseKey = "Common.SmallArrowUp";
            this.slotUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.slotUp.Hilighted = false;
            this.slotUp.IdentifierForControl = null;
            this.slotUp.Location = new System.Drawing.Point(929, 330);
            this.slotUp.Name = "slotUp";
            this.slotUp.Size = new System.Drawing.Size(75, 43);
            this.slotUp.StaticContentControl = true;
            this.slotUp.TabIndex = 173;
            this.slotUp.Text = null;
            this.slotUp.TextAlignLocked = false;
            this.slotUp.TextColorKey = null;
            this.slotUp.TextDatabaseKey = null;
            this.slotUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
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
            this.slotDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.slotDown.Hilighted = false;
            this.slotDown.IdentifierForControl = null;
            this.slotDown.Location = new System.Drawing.Point(929, 574);
            this.slotDown.Name = "slotDown";
            this.slotDown.Size = new System.Drawing.Size(75, 43);
            this.slotDown.StaticContentControl = true;
            this.slotDown.TabIndex = 172;
            this.slotDown.Text = null;
            this.slotDown.TextAlignLocked = false;
            this.slotDown.TextColorKey = null;
            this.slotDown.TextDatabaseKey = null;
            this.slotDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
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
            this.DevicesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.DevicesLabel.ForeColor = System.Drawing.Color.White;
            this.DevicesLabel.IdentifierForControl = null;
            this.DevicesLabel.Location = new System.Drawing.Point(803, 269);
            this.DevicesLabel.Name = "DevicesLabel";
            this.DevicesLabel.Size = new System.Drawing.Size(85, 58);
            this.DevicesLabel.StaticContentControl = true;
            this.DevicesLabel.TabIndex = 167;
            this.DevicesLabel.Text = "Devices";
            this.DevicesLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.DevicesLabel.TextAlignLocked = false;
            this.DevicesLabel.TextColorKey = null;
            this.DevicesLabel.TextDatabaseKey = "FormMultiheadDiagnostics.NumberOfSharedDevices";
            this.DevicesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Map;
            this.DevicesLabel.TextMargin = 0;
            this.DevicesLabel.TextOpacity = 255;
            this.DevicesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DevicesLabel.TextUseParentText = true;
            this.DevicesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormMultiHeadDiagnostics
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.slotUp);
            this.Controls.Add(this.slotDown);
            this.Controls.Add(this.sharedDevicesLabel);
            this.Controls.Add(this.sharedDeviceButton);
            this.Controls.Add(this.apexDetailLabel);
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
            this.Controls.Add(this.refreshButtonLabel);
            this.Controls.Add(this.testConButton);
            this.Controls.Add(this.clusterKeyButton);
            this.Controls.Add(this.clusterKeyText);
            this.Controls.Add(this.setupPanal);
            this.MessageTextKey = "FormMultiHeadDiagnostics.Instructions";
            this.Name = "FormMultiHeadDiagnostics";
            this.ShowInTaskbar = false;
            this.Text = "FormMultiHeadDiagnostics";
            this.Controls.SetChildIndex(this.setupPanal, 0);
            this.Controls.SetChildIndex(this.clusterKeyText, 0);
            this.Controls.SetChildIndex(this.clusterKeyButton, 0);
            this.Controls.SetChildIndex(this.testConButton, 0);
            this.Controls.SetChildIndex(this.refreshButtonLabel, 0);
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
            this.Controls.SetChildIndex(this.apexDetailLabel, 0);
            this.Controls.SetChildIndex(this.sharedDeviceButton, 0);
            this.Controls.SetChildIndex(this.sharedDevicesLabel, 0);
            this.Controls.SetChildIndex(this.slotDown, 0);
            this.Controls.SetChildIndex(this.slotUp, 0);
            this.ResumeLayout(false);
		}

		#endregion //Initialization/Destroy

		#region View Callbacks
		/// <summary>
		/// Called when this form becomes the active view. This event tells you that your view is becoming 
		/// visible to the user. Use this event to start up any activities that you want to run when your view
		/// is visible. Examples might be to start a timer that updates a seven segment display or start
		/// an animated sequence for an attract screen. (Typically, this will be paired with logic in a KioskViewDeactivated()
		/// method that tears down any state created in KioskViewActivated()).
		/// </summary>
		public void KioskViewActivated()
		{
			/* call this first before doing the check to make sure we have the correct amount
			 * of slot labels, which is depended on the slotCount
			 */
			CreateSlotLabels();

            MyController.EnteringForm();
            clusterKeyText.Text = MyController.GroupCode;
            clusterKeyText.Update();

            // A 250 ms one-shot timer starts the scan from the message loop after this method
            // returns, instead of from inside activation.
            kickoff = new System.Windows.Forms.Timer();
            kickoff.Interval = 250;
            kickoff.Tick += new EventHandler(kickoff_Tick);
            kickoff.Start();
		}

		private void kickoff_Tick(object sender, EventArgs e)
		{
			// Stopped and disposed on its first tick, so each activation starts the scan exactly
			// once.
			kickoff.Enabled = false;
			kickoff.Dispose();
			kickoff = null;
			StartScan();
		}

		private void StartScan()
		{
			// Blanks every row and restores the slot numbers, then marks field 3 Searching and
			// field 5 Checking on each row before the controller reports any results.
			ResetSlotLabels();

			ShowSlotNumbers();

			for(int tag = 1; tag <= slotLabels.Count; tag++)
			{
				TTLChange(tag, 3, "FormMultiHeadSetupV2.Searching");
				TTLChange(tag, 5, "Common.Checking");
			}

			// start the scan
			MyController.ScanNetwork(new MapUpdateIPAddressDel(UpdateIPAddress), new MapUpdateStatusDel(UpdateStatus), new NameFoundDel(this.UpdateName));
		}

		private void UpdateName(int slot, string name)
		{
			// check for threads
			if (this.InvokeRequired)
			{
				// When called from a non-UI thread, the call is re-posted to the UI thread with
				// BeginInvoke, and this call returns at once without waiting; UpdateIPAddress and
				// UpdateStatus do the same.
				NameFoundDel mud = new NameFoundDel(this.UpdateName);
				this.BeginInvoke(mud,new object [] {slot,name});
				return;
			}
			TTLChange(slot, 2, name);
		}

		private void UpdateIPAddress(int slot, string ipaddress)
		{
			// check for threads
			if (this.InvokeRequired)
			{
				MapUpdateIPAddressDel mud = new MapUpdateIPAddressDel(this.UpdateIPAddress);
				this.BeginInvoke(mud,new object [] {slot,ipaddress});
				return;
			}
			TTLChange(slot, 3, ipaddress);
		}

		private void UpdateStatus(int slot, bool found, ArrayList detail)
		{
			// check for threads
			if (this.InvokeRequired)
			{
				MapUpdateStatusDel mud = new MapUpdateStatusDel(this.UpdateStatus);
				this.BeginInvoke(mud,new object [] {slot,found,detail});
				return;
			}

			// Detail strings fill consecutive fields starting at 4: three strings land in fields
			// 4, 5 and 6.
			int column = 4;

			if(found)
			{
				foreach(string s in detail)
					TTLChange(slot, column++, s);

                // Checked for this slot, which TTLChange has just made the selected slot if detail
                // held at least one string.
                sharedDeviceButton.Enabled = MyController.SlotHasDevices(slot);
			}
			else
			{
				// A slot that was not found has its Searching text in field 3 replaced and its
				// Checking text in field 5 cleared.
				TTLChange(slot, 3, "Common.NotFound");
				TTLChange(slot, 5, "");
			}
			return;
		}

        /// <summary>
        /// Single write path for a cell: tag goes through MediaSupport.GetTextString, so callers
        /// pass text keys, and the same lookup is applied to the names, addresses and slot numbers
        /// passed in. slot counts from 1, and field indexes the ten-field row.
        /// </summary>
        private void TTLChange(int slot, int field, string tag)
        {
            TabularTransparentLabel pLabel = (TabularTransparentLabel)slotLabels[slot - 1];
            string[] s = (string[])pLabel.FieldValues;
            s[field] = MediaSupport.Instance.GetTextString(tag);
            pLabel.FieldValues = s;
            pLabel.Update();
            // The selection follows the latest write, so during a scan the highlight jumps to
            // whichever slot reported last.
            if (slot != _SlotSelected)
                UpdateGuiControls(slot);
        }

		private void testConButton_Click(object sender, System.EventArgs e)
		{
			// The running scan is stopped before a new one begins with fresh row contents.
			MyController.StopScan();
			StartScan();

		}

		private void clusterKeyButton_Click(object sender, System.EventArgs e)
		{
			MyController.StopScan();

			bool fail = false;
			// Input is limited to 3 characters and required. A cancelled keyboard returns the
			// current GroupCode, and a keyboard that cannot be created returns null.
			string keybooktext = showKeyboard(MyController.GroupCode, 3, true);

			// Accepts exactly three letters or digits: "A1b" passes, "A1" fails the length check
			// and "A-1" fails the character check. On either failure an error is shown and the
			// scan stays stopped.
			if(keybooktext == null || keybooktext.Length != 3)
			{
				fail = true;
				MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK, "FormMultiHeadSetup.ClusterKeyLengthWrong", "Dialog.Background.Alert");
			}
			else
			{
				for(int i=0; i<keybooktext.Length; i++)
					if(!Char.IsLetterOrDigit(keybooktext,i))
					{
						fail = true;
						MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK, "FormMultiHeadSetup.ClusterKeyBadChar", "Dialog.Background.Alert");
						break;
					}
			}

			// Only a valid code is stored in the text field and the controller, after which the
			// scan restarts with it.
			if(!fail)
			{
				this.clusterKeyText.Text = keybooktext;
				MyController.GroupCode = keybooktext;
				StartScan();
			}
		}

		private void HelpButton_Click(object sender, System.EventArgs e)
		{
			MyController.StopScan();

			// Shows the selected slot's error text and its message, separated by a blank line.
			ShowMessageBox(MediaSupport.Instance.GetTextString(MyController.GetError(_SlotSelected)) + "\n\n" 
				+ MediaSupport.Instance.GetTextString(MyController.GetErrorMessage(_SlotSelected)));
		}

		private void ShowMessageBox(string messageKey)
		{
			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.MessageDatabaseKey = messageKey;
			messageBox.AllowLabelToExpand = true;
			messageBox.ShowDialog();
		}

		private void SharedDevicesButton_Click(object sender, System.EventArgs e)
		{
			MyController.StopScan();

			ArrayList arrayList= MyController.GetSlotDevices(_SlotSelected);
			// Nothing is shown when the slot has no devices. Otherwise each device name is looked
			// up under the FormSetupRouting.Device. prefix and listed one per line.
			if(arrayList.Count > 0)
			{
				string messageString = MediaSupport.Instance.GetTextString("FormMultiheadDiagnostics.SharedDevices") + ":\n\n";

				foreach(string s in arrayList)
					messageString += MediaSupport.Instance.GetTextString("FormSetupRouting.Device." + s) + "\n";

				ShowMessageBox(messageString);

			}
		}

		private string showKeyboard(string inString, int maxLength, bool required)
		{
			IKeyboard multiLineKeyboardDialog = null;
			string outString = null;

			try 
			{
				multiLineKeyboardDialog = KeyboardFactory.getKeyboardDialog();
			} 
			catch (Exception ex)
			{
				this._logger.LogEvent(EventSeverity.Error,EventCategory.ControlFlow , ex.Message);
				return null;
			}

			multiLineKeyboardDialog.setTextRequired(required);
			multiLineKeyboardDialog.setNumberOfLines(1);
			multiLineKeyboardDialog.setMaxLineLength(maxLength);
			multiLineKeyboardDialog.setLineText(1, "");
			multiLineKeyboardDialog.setLineText(2, inString);
			multiLineKeyboardDialog.setLineText(3, "");
			multiLineKeyboardDialog.setAudioTag(null);

			System.Windows.Forms.DialogResult result;
			try 
			{
				result = multiLineKeyboardDialog.doTheDialog(this);
			} 
			catch (Exception ex) 
			{
				this._logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, ex.Message);
				// A failure inside the dialog is logged and then treated like a cancel.
				result = DialogResult.Abort;
			}

			// Any result other than OK returns the original string unchanged.
			outString = inString;  // in case the user cancelled
			if (result == DialogResult.OK) 
			{
				outString = multiLineKeyboardDialog.getLineText(2);
			} 
			return outString;
		}

		#endregion //View Callbacks

		#region Form Delegates Methods

		public bool ActionVisible { get { return true; } }
		public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
		public string ActionTextKey { get { return "Navigate.Done"; } }

		public override void HandleAction()
		{
			// The scan is stopped before the Done action is passed to the base class, so callbacks
			// stop writing to rows.
			MyController.StopScan();
			base.HandleAction();
		}

		#endregion

		#region DummyController
		/// <summary>
		/// Controller that MyController uses in debug mode. It reports zero slots and returns null
		/// for the group code, error strings and device list. Its scan calls do nothing, and it
		/// says every slot is found, in error and has devices.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{
			}

			#region IController Members

			public void EnteringForm()
			{
			}

			public ViewChange ShouldShowForm()
			{
				return ViewChange.Show;
			}

			public int NumberOfSlots
			{
				get
				{
					// With zero slots, CreateSlotLabels creates no rows.
					return 0;
				}
			}

			public string GroupCode
			{
				get
				{
					return null;
				}
				set
				{
				}
			}

			public void ScanNetwork(MapUpdateIPAddressDel m1, MapUpdateStatusDel m2, NameFoundDel m3)
			{
			}

			public void StopScan()
			{
			}

			public bool SlotFound(int slot)
			{
				return true;
			}

			public bool SlotInErrorState(int slot)
			{
				return true;
			}

			public bool SlotHasDevices(int slot)
			{
				return true;
			}

			public string GetError(int slot)
			{
				return null;
			}

			public string GetErrorMessage(int slot)
			{
				return null;
			}

			public System.Collections.ArrayList GetSlotDevices(int slot)
			{
				return null;
			}

			#endregion
		}
		#endregion //DummyController
	} // End Class
} // End Namespace
