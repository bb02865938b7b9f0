/*
 * Runs a kiosk setup screen where the operator chooses between single-kiosk mode and joining a
 * network group, which is named by a three-character group code and a slot number. All lasting
 * state sits behind the nested IController. The form reads that state on activation, updates it
 * whenever the highlighted slot or the group code changes, and asks it to scan the network and to
 * save. Scan and slot-validity results arrive through delegates, and each handler re-posts itself
 * to the UI thread with BeginInvoke before it touches the slot table. The table has one
 * TabularTransparentLabel row per slot, addressed by slot number minus one. KioskViewActivated
 * must run before the arrow buttons or the callbacks, because it creates the rows and the
 * valid-slot array they use.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.SaveLoadSettings;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Besides the setup base, supplies the action-button settings and asks for the wide button
	/// platform through the three interfaces.
	/// </summary>
	public class FormSetupGrouping : SetupKioskFormBase,
		IKioskViewTransition, IKioskActionSettings, IButtonPlatform
	{
		/// <summary>
		/// Contract the form drives; the form writes SlotNumber on every highlight change, and
		/// writes 0 when single-kiosk mode is chosen or no slot is selected.
		/// </summary>
		public interface IController
		{
			void EnteringForm();

			bool ChangesMade
			{
				get;
			}

			int NumberOfSlots
			{
				get;
			}

			int SlotNumber
			{
				get;
				set;
			}

			string GroupCode
			{
				get;
				set;
			}

			string[] KnownGroups
			{
				get;
			}

			/// <summary>
			/// Reports each slot's IP address, found state and name through the three callbacks,
			/// which the form marshals to the UI thread.
			/// </summary>
			void ScanNetwork(MapUpdateIPAddressDel m1,
				MapUpdateStatusDel m2,
				NameFoundDel m3);

			void StopScan();

			/// <summary>
			/// Reports, per slot number, whether that slot may be chosen; the array is copied index
			/// for index into _validSlots, so it must be no longer than NumberOfSlots.
			/// </summary>
			void ValidSlots(ValidSlotsDel m1);

			void Reset();

			bool Save();

			bool RestartRequired
			{
				get;
			}
		}

		/// <summary>
		/// Callback signatures handed to the controller; slot is 1-based, matching the row labels
		/// addressed as slotLabels[slot-1].
		/// </summary>
		public delegate void MapUpdateIPAddressDel(int slot, string ipaddress);
		public delegate void MapUpdateStatusDel(int slot, bool found);
		public delegate void NameFoundDel(int slot, string name);
		public delegate void ValidSlotsDel(bool[] slotValid);

		/// <summary>
		/// Base Controller cast with as, so it is null when the assigned controller does not
		/// implement IController; only PromptForVerify checks for that.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}
		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		/// <summary>
		/// Slot number currently highlighted and proposed; 0 means none, which is also the
		/// single-kiosk state.
		/// </summary>
		private int _newSlot;
		/// <summary>
		/// Indexed by slot number, with index 0 never selected; it is also the lock object for the
		/// arrow handlers and UpdateValidSlots, so CreateSlotLabels must create it before any of
		/// them run.
		/// </summary>
		private bool[] _validSlots;
		/// <summary>
		/// One-shot timer, created only when the form opens in networked mode and disposed on its
		/// first tick.
		/// </summary>
		private System.Windows.Forms.Timer kickoff;
		/// <summary>
		/// Pairs the two radio buttons with one always checked; the click handlers still clear the
		/// other button themselves.
		/// </summary>
		private RadioGroup _modeButtons;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel warningLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel currentHeader;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel proposedHeader;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel currentLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel proposedLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel groupCodeLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton clusterKeyButton;
		private Velneto.RetailPlatform.Gui.WinForm.TextField clusterKeyText;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox mapBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton slotUp;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton slotDown;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel statusHeader;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ipAddressHeader;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel slotNumberHeader;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton testConButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel singleKioskLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton singleButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel joinNetworkLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton joinNetworkButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel refreshButtonLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel advancedButtonLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton advancedButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox horzLine;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox setupPanal;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
		/// <summary>
		/// One row label per selectable slot, in slot order, created once and reused on later
		/// activations.
		/// </summary>
		protected ArrayList slotLabels;
		/// <summary>
		/// Column widths for slot rows: spacer, slot number, name, IP address, status. They add up
		/// to 769, the width of mapBackground.
		/// </summary>
		private int[] tableWidths = {20,187,187,187,188};
		protected System.Drawing.ContentAlignment[] tableAligns = {
																	  System.Drawing.ContentAlignment.MiddleLeft,
																	  System.Drawing.ContentAlignment.MiddleLeft,
																	  System.Drawing.ContentAlignment.MiddleLeft,
																	  System.Drawing.ContentAlignment.MiddleLeft,
																	  System.Drawing.ContentAlignment.MiddleLeft};
		/// <summary>
		/// Blank placeholder for each column; a single space has length 1, which UpdateStatus reads
		/// as a row with no kiosk name.
		/// </summary>
		protected string[] tableValues = {" "," "," "," "," "};

		public FormSetupGrouping(ViewSettings viewSettings): base(viewSettings)
		{
			// The radio group below wraps designer-created buttons, so it must come after
			// InitializeComponent.
			InitializeComponent();

			_logger = new LoggingHelper("FormSetupGrouping");

			_modeButtons = new RadioGroup(singleButton, joinNetworkButton);
			_modeButtons.AlwaysOneChecked = true;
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

		private void CreateSlotLabels()
		{
			if(slotLabels == null)
			{
				// Rows cover slots 1 to NumberOfSlots - 1. With NumberOfSlots = 5 this makes four
				// rows, and _validSlots gets five entries so it can be indexed by slot number
				// directly.
				int lastSlot = MyController.NumberOfSlots - 1;
				for(int i = 0; i < lastSlot; ++i)
				{
					TabularTransparentLabel l = new TabularTransparentLabel();
					l.FieldAlignments = tableAligns;
					l.FieldWidths = tableWidths;
					l.Left = mapBackground.Left+1;
					l.Width = mapBackground.Width - 1;
					l.Height = 19;
					l.Text = " ";
					l.TextColorKey = slotNumberHeader.TextColorKey;
					l.TextFontCategory = slotNumberHeader.TextFontCategory;
					l.Visible = true;
					l.Name = "slotLabel" + i;
					// Rows stack upward from the map's bottom at 19 pixels each: slot 1 (i = 0)
					// sits at Bottom - 21, slot 2 at Bottom - 40, so higher slots appear higher,
					// matching the up arrow.
					l.Top = mapBackground.Bottom - 2 - (i+1)
						* l.Height;
					l.FieldValues = tableValues;
					l.HighlightColorKey = "FormMultiHeadSetupV2.Highlight";

					if(slotLabels == null) slotLabels = new ArrayList();

					slotLabels.Add(l);
					this.Controls.Add(l);
					l.BringToFront();
					l.Update();
				}
				_validSlots = new bool[lastSlot+1];
			}
			else
			{
				// On reactivation the existing rows are blanked and renumbered instead of rebuilt;
				// on first creation they stay blank until a scan calls ShowSlotNumbers.
				ResetSlotLabels();
				ShowSlotNumbers();
			}
		}

		private void ResetSlotLabels()
		{
			for(int i = 0; i < slotLabels.Count; ++i)
			{
				TabularTransparentLabel l =
					(TabularTransparentLabel)slotLabels[i];

				// Restores the placeholder values and drops any highlight without changing
				// _newSlot.
				l.FieldValues = this.tableValues;
				l.Highlighted = false;
			}
		}

		private void ShowSlotNumbers()
		{
			for(int i = 0; i < slotLabels.Count; ++i)
			{
				uint slot = (uint) i + 1;
				string value = "";

				// The host slot and DPSSlot get a translated name instead of their number; value
				// starts empty, so the format yields a leading space.
				if(slot == MultiheadHelper.HostSlot)
				{
					value = String.Format("{0} {1}", value,
						MediaSupport.Instance.GetTextString(
						"FormMultiHeadSetupV2.Host"));
				}
				else if(slot == MultiheadHelper.DPSSlot)
				{
					value = String.Format("{0} {1}", value,
						MediaSupport.Instance.GetTextString(
						"FormMultiHeadSetupV2.APEX"));
				}
				else
				{
					value = String.Format("{0}", slot);
				}

				// Column 1 holds the slot label; TTLChange passes the value through GetTextString
				// like any other tag.
				TTLChange(i+1, 1, value);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.warningLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.currentHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.proposedHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.currentLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.proposedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.groupCodeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.clusterKeyButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.clusterKeyText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mapBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.slotUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.slotDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.statusHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.ipAddressHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.slotNumberHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.testConButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.singleKioskLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.singleButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.joinNetworkLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.joinNetworkButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.refreshButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.advancedButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.advancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.horzLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.setupPanal = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// warningLabel
			// 
			this.warningLabel.DatabaseKey = "FormMultiHeadSetupV2.NotConnected";
			this.warningLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.warningLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.warningLabel.ForeColor = System.Drawing.Color.White;
			this.warningLabel.IdentifierForControl = null;
			this.warningLabel.Location = new System.Drawing.Point(22, 87);
			this.warningLabel.Name = "warningLabel";
			this.warningLabel.Size = new System.Drawing.Size(666, 52);
			this.warningLabel.StaticContentControl = true;
			this.warningLabel.TabIndex = 168;
			this.warningLabel.Text = "transparentLabel1";
			this.warningLabel.TextAlignLocked = false;
			this.warningLabel.TextColorKey = "Common.Color.Red";
			this.warningLabel.TextDatabaseKey = "FormMultiHeadSetupV2.NotConnected";
			this.warningLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.warningLabel.TextMargin = 0;
			this.warningLabel.TextOpacity = ((byte)(255));
			this.warningLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.warningLabel.TextUseParentText = true;
			this.warningLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// currentHeader
			// 
			this.currentHeader.DatabaseKey = "FormSetupGrouping.Current";
			this.currentHeader.Font = new System.Drawing.Font("Arial", 10F);
			this.currentHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.currentHeader.ForeColor = System.Drawing.Color.White;
			this.currentHeader.IdentifierForControl = null;
			this.currentHeader.Location = new System.Drawing.Point(24, 154);
			this.currentHeader.Name = "currentHeader";
			this.currentHeader.Size = new System.Drawing.Size(315, 24);
			this.currentHeader.StaticContentControl = true;
			this.currentHeader.TabIndex = 169;
			this.currentHeader.Text = "transparentLabel1";
			this.currentHeader.TextAlignLocked = false;
			this.currentHeader.TextColorKey = null;
			this.currentHeader.TextDatabaseKey = "FormSetupGrouping.Current";
			this.currentHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.currentHeader.TextMargin = 0;
			this.currentHeader.TextOpacity = ((byte)(255));
			this.currentHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.currentHeader.TextUseParentText = true;
			this.currentHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// proposedHeader
			// 
			this.proposedHeader.DatabaseKey = "FormSetupGrouping.Proposed";
			this.proposedHeader.Font = new System.Drawing.Font("Arial", 10F);
			this.proposedHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.proposedHeader.ForeColor = System.Drawing.Color.White;
			this.proposedHeader.IdentifierForControl = null;
			this.proposedHeader.Location = new System.Drawing.Point(350, 154);
			this.proposedHeader.Name = "proposedHeader";
			this.proposedHeader.Size = new System.Drawing.Size(315, 24);
			this.proposedHeader.StaticContentControl = true;
			this.proposedHeader.TabIndex = 170;
			this.proposedHeader.Text = "transparentLabel1";
			this.proposedHeader.TextAlignLocked = false;
			this.proposedHeader.TextColorKey = null;
			this.proposedHeader.TextDatabaseKey = "FormSetupGrouping.Proposed";
			this.proposedHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.proposedHeader.TextMargin = 0;
			this.proposedHeader.TextOpacity = ((byte)(255));
			this.proposedHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.proposedHeader.TextUseParentText = true;
			this.proposedHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// currentLabel
			// 
			this.currentLabel.DatabaseKey = "";
			this.currentLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.currentLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.currentLabel.ForeColor = System.Drawing.Color.White;
			this.currentLabel.IdentifierForControl = null;
			this.currentLabel.Location = new System.Drawing.Point(24, 194);
			this.currentLabel.Name = "currentLabel";
			this.currentLabel.Size = new System.Drawing.Size(315, 24);
			this.currentLabel.StaticContentControl = true;
			this.currentLabel.TabIndex = 171;
			this.currentLabel.Text = "Group KPK, Slot 1";
			this.currentLabel.TextAlignLocked = false;
			this.currentLabel.TextColorKey = null;
			this.currentLabel.TextDatabaseKey = "";
			this.currentLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.currentLabel.TextMargin = 0;
			this.currentLabel.TextOpacity = ((byte)(255));
			this.currentLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.currentLabel.TextUseParentText = true;
			this.currentLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// proposedLabel
			// 
			this.proposedLabel.DatabaseKey = "";
			this.proposedLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.proposedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.proposedLabel.ForeColor = System.Drawing.Color.White;
			this.proposedLabel.IdentifierForControl = null;
			this.proposedLabel.Location = new System.Drawing.Point(350, 194);
			this.proposedLabel.Name = "proposedLabel";
			this.proposedLabel.Size = new System.Drawing.Size(315, 24);
			this.proposedLabel.StaticContentControl = true;
			this.proposedLabel.TabIndex = 172;
			this.proposedLabel.Text = "Group KPK, Slot 1";
			this.proposedLabel.TextAlignLocked = false;
			this.proposedLabel.TextColorKey = null;
			this.proposedLabel.TextDatabaseKey = "";
			this.proposedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.proposedLabel.TextMargin = 0;
			this.proposedLabel.TextOpacity = ((byte)(255));
			this.proposedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.proposedLabel.TextUseParentText = true;
			this.proposedLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// groupCodeLabel
			// 
			this.groupCodeLabel.DatabaseKey = "FormMultiHeadSetupV2.GroupCode";
			this.groupCodeLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.groupCodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.groupCodeLabel.ForeColor = System.Drawing.Color.White;
			this.groupCodeLabel.IdentifierForControl = null;
			this.groupCodeLabel.Location = new System.Drawing.Point(323, 272);
			this.groupCodeLabel.Name = "groupCodeLabel";
			this.groupCodeLabel.Size = new System.Drawing.Size(135, 36);
			this.groupCodeLabel.StaticContentControl = true;
			this.groupCodeLabel.TabIndex = 175;
			this.groupCodeLabel.Text = "transparentLabel31";
			this.groupCodeLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.groupCodeLabel.TextAlignLocked = false;
			this.groupCodeLabel.TextColorKey = null;
			this.groupCodeLabel.TextDatabaseKey = "FormMultiHeadSetupV2.GroupCode";
			this.groupCodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsXLarge;
			this.groupCodeLabel.TextMargin = 0;
			this.groupCodeLabel.TextOpacity = ((byte)(255));
			this.groupCodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.groupCodeLabel.TextUseParentText = true;
			this.groupCodeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// clusterKeyButton
			// 
			this.clusterKeyButton.AutoClickDelay = 5000;
			this.clusterKeyButton.AutoClickEnabled = true;
			this.clusterKeyButton.DatabaseKey = "TED.Button";
			this.clusterKeyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.clusterKeyButton.Hilighted = false;
			this.clusterKeyButton.IdentifierForControl = null;
			this.clusterKeyButton.Location = new System.Drawing.Point(464, 272);
			this.clusterKeyButton.Name = "clusterKeyButton";
			this.clusterKeyButton.Size = new System.Drawing.Size(75, 75);
			this.clusterKeyButton.StaticContentControl = true;
			this.clusterKeyButton.TabIndex = 174;
			this.clusterKeyButton.Text = null;
			this.clusterKeyButton.TextAlignLocked = false;
			this.clusterKeyButton.TextColorKey = null;
			this.clusterKeyButton.TextDatabaseKey = null;
			this.clusterKeyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.clusterKeyButton.TextMargin = 0;
			this.clusterKeyButton.TextOpacity = 255;
			this.clusterKeyButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.clusterKeyButton.TextUseParentText = false;
			this.clusterKeyButton.Trimming = System.Drawing.StringTrimming.Word;
			this.clusterKeyButton.Click += new System.EventHandler(this.clusterKeyButton_Click);
			// 
			// clusterKeyText
			// 
			this.clusterKeyText.DatabaseKey = "Edit.TextBackground";
			this.clusterKeyText.ForeColor = System.Drawing.Color.White;
			this.clusterKeyText.Location = new System.Drawing.Point(354, 315);
			this.clusterKeyText.Name = "clusterKeyText";
			this.clusterKeyText.Size = new System.Drawing.Size(72, 29);
			this.clusterKeyText.TabIndex = 173;
			this.clusterKeyText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.clusterKeyText.TextAlignLocked = false;
			this.clusterKeyText.TextColorKey = null;
			this.clusterKeyText.TextDatabaseKey = "";
			this.clusterKeyText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsText;
			this.clusterKeyText.TextMargin = 5;
			this.clusterKeyText.TextOpacity = ((byte)(255));
			this.clusterKeyText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.clusterKeyText.TextUseParentText = true;
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = "FormMultiHeadSetupV2.Name";
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.transparentLabel1.ForeColor = System.Drawing.Color.White;
			this.transparentLabel1.IdentifierForControl = null;
			this.transparentLabel1.Location = new System.Drawing.Point(222, 386);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(175, 36);
			this.transparentLabel1.StaticContentControl = true;
			this.transparentLabel1.TabIndex = 182;
			this.transparentLabel1.Text = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = "FormMultiHeadSetupV2.Name";
			this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = ((byte)(255));
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mapBackground
			// 
			this.mapBackground.DatabaseKey = "FormMultiHeadSetupV2.WideMapBackground";
			this.mapBackground.Location = new System.Drawing.Point(15, 425);
			this.mapBackground.Name = "mapBackground";
			this.mapBackground.Size = new System.Drawing.Size(769, 287);
			this.mapBackground.TabIndex = 181;
			// 
			// slotUp
			// 
			this.slotUp.DatabaseKey = "Common.SmallArrowUp";
			this.slotUp.Enabled = false;
			this.slotUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.slotUp.Hilighted = false;
			this.slotUp.IdentifierForControl = null;
			this.slotUp.Location = new System.Drawing.Point(782, 425);
			this.slotUp.Name = "slotUp";
			this.slotUp.Size = new System.Drawing.Size(75, 43);
			this.slotUp.StaticContentControl = true;
			this.slotUp.TabIndex = 180;
			this.slotUp.Text = null;
			this.slotUp.TextAlignLocked = false;
			this.slotUp.TextColorKey = null;
			this.slotUp.TextDatabaseKey = null;
			this.slotUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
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
			this.slotDown.Enabled = false;
			this.slotDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.slotDown.Hilighted = false;
			this.slotDown.IdentifierForControl = null;
			this.slotDown.Location = new System.Drawing.Point(782, 669);
			this.slotDown.Name = "slotDown";
			this.slotDown.Size = new System.Drawing.Size(75, 43);
			this.slotDown.StaticContentControl = true;
			this.slotDown.TabIndex = 179;
			this.slotDown.Text = null;
			this.slotDown.TextAlignLocked = false;
			this.slotDown.TextColorKey = null;
			this.slotDown.TextDatabaseKey = null;
			this.slotDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.slotDown.TextMargin = 0;
			this.slotDown.TextOpacity = 255;
			this.slotDown.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slotDown.TextUseParentText = false;
			this.slotDown.Trimming = System.Drawing.StringTrimming.Word;
			this.slotDown.Click += new System.EventHandler(this.slotDown_Click);
			// 
			// statusHeader
			// 
			this.statusHeader.DatabaseKey = "FormMultiHeadSetupV2.StatusHeader";
			this.statusHeader.Font = new System.Drawing.Font("Arial", 10F);
			this.statusHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.statusHeader.ForeColor = System.Drawing.Color.White;
			this.statusHeader.IdentifierForControl = null;
			this.statusHeader.Location = new System.Drawing.Point(596, 386);
			this.statusHeader.Name = "statusHeader";
			this.statusHeader.Size = new System.Drawing.Size(200, 36);
			this.statusHeader.StaticContentControl = true;
			this.statusHeader.TabIndex = 178;
			this.statusHeader.Text = "transparentLabel1";
			this.statusHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.statusHeader.TextAlignLocked = false;
			this.statusHeader.TextColorKey = null;
			this.statusHeader.TextDatabaseKey = "FormMultiHeadSetupV2.StatusHeader";
			this.statusHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.statusHeader.TextMargin = 0;
			this.statusHeader.TextOpacity = ((byte)(255));
			this.statusHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.statusHeader.TextUseParentText = true;
			this.statusHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// ipAddressHeader
			// 
			this.ipAddressHeader.DatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
			this.ipAddressHeader.Font = new System.Drawing.Font("Arial", 10F);
			this.ipAddressHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.ipAddressHeader.ForeColor = System.Drawing.Color.White;
			this.ipAddressHeader.IdentifierForControl = null;
			this.ipAddressHeader.Location = new System.Drawing.Point(409, 386);
			this.ipAddressHeader.Name = "ipAddressHeader";
			this.ipAddressHeader.Size = new System.Drawing.Size(175, 36);
			this.ipAddressHeader.StaticContentControl = true;
			this.ipAddressHeader.TabIndex = 177;
			this.ipAddressHeader.Text = "transparentLabel1";
			this.ipAddressHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.ipAddressHeader.TextAlignLocked = false;
			this.ipAddressHeader.TextColorKey = null;
			this.ipAddressHeader.TextDatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
			this.ipAddressHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.ipAddressHeader.TextMargin = 0;
			this.ipAddressHeader.TextOpacity = ((byte)(255));
			this.ipAddressHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ipAddressHeader.TextUseParentText = true;
			this.ipAddressHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// slotNumberHeader
			// 
			this.slotNumberHeader.DatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
			this.slotNumberHeader.Font = new System.Drawing.Font("Arial", 10F);
			this.slotNumberHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.slotNumberHeader.ForeColor = System.Drawing.Color.White;
			this.slotNumberHeader.IdentifierForControl = null;
			this.slotNumberHeader.Location = new System.Drawing.Point(35, 386);
			this.slotNumberHeader.Name = "slotNumberHeader";
			this.slotNumberHeader.Size = new System.Drawing.Size(175, 36);
			this.slotNumberHeader.StaticContentControl = true;
			this.slotNumberHeader.TabIndex = 176;
			this.slotNumberHeader.Text = "transparentLabel1";
			this.slotNumberHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.slotNumberHeader.TextAlignLocked = false;
			this.slotNumberHeader.TextColorKey = null;
			this.slotNumberHeader.TextDatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
			this.slotNumberHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentInstructions;
			this.slotNumberHeader.TextMargin = 0;
			this.slotNumberHeader.TextOpacity = ((byte)(255));
			this.slotNumberHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slotNumberHeader.TextUseParentText = true;
			this.slotNumberHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// testConButton
			// 
			this.testConButton.DatabaseKey = "FormMultiHeadSetup.Refresh";
			this.testConButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.testConButton.Hilighted = false;
			this.testConButton.IdentifierForControl = null;
			this.testConButton.Location = new System.Drawing.Point(599, 270);
			this.testConButton.Name = "testConButton";
			this.testConButton.Size = new System.Drawing.Size(79, 79);
			this.testConButton.StaticContentControl = true;
			this.testConButton.TabIndex = 183;
			this.testConButton.Text = null;
			this.testConButton.TextAlignLocked = false;
			this.testConButton.TextColorKey = null;
			this.testConButton.TextDatabaseKey = null;
			this.testConButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.testConButton.TextMargin = 0;
			this.testConButton.TextOpacity = 255;
			this.testConButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.testConButton.TextUseParentText = false;
			this.testConButton.Trimming = System.Drawing.StringTrimming.Word;
			this.testConButton.Click += new System.EventHandler(this.testConButton_Click);
			// 
			// singleKioskLabel
			// 
			this.singleKioskLabel.DatabaseKey = "FormMultiHeadSetup.SingleKioskLabel";
			this.singleKioskLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.singleKioskLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsMedium;
			this.singleKioskLabel.ForeColor = System.Drawing.Color.White;
			this.singleKioskLabel.IdentifierForControl = null;
			this.singleKioskLabel.Location = new System.Drawing.Point(79, 267);
			this.singleKioskLabel.Name = "singleKioskLabel";
			this.singleKioskLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.singleKioskLabel.Size = new System.Drawing.Size(230, 45);
			this.singleKioskLabel.StaticContentControl = true;
			this.singleKioskLabel.TabIndex = 184;
			this.singleKioskLabel.Text = "Single Kiosk";
			this.singleKioskLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.singleKioskLabel.TextAlignLocked = false;
			this.singleKioskLabel.TextColorKey = null;
			this.singleKioskLabel.TextDatabaseKey = "FormMultiHeadSetup.SingleKioskLabel";
			this.singleKioskLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsMedium;
			this.singleKioskLabel.TextMargin = 0;
			this.singleKioskLabel.TextOpacity = ((byte)(255));
			this.singleKioskLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.singleKioskLabel.TextUseParentText = true;
			this.singleKioskLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// singleButton
			// 
			this.singleButton.Checked = false;
			this.singleButton.DatabaseKey = "Common.Radio";
			this.singleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.singleButton.Hilighted = false;
			this.singleButton.IdentifierForControl = null;
			this.singleButton.Location = new System.Drawing.Point(15, 258);
			this.singleButton.Name = "singleButton";
			this.singleButton.Size = new System.Drawing.Size(62, 62);
			this.singleButton.StaticContentControl = true;
			this.singleButton.TabIndex = 185;
			this.singleButton.Text = null;
			this.singleButton.TextAlignLocked = false;
			this.singleButton.TextColorKey = null;
			this.singleButton.TextDatabaseKey = null;
			this.singleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.singleButton.TextMargin = 0;
			this.singleButton.TextOpacity = 255;
			this.singleButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.singleButton.TextUseParentText = false;
			this.singleButton.Trimming = System.Drawing.StringTrimming.Word;
			this.singleButton.Click += new System.EventHandler(this.singleButton_Click);
			// 
			// joinNetworkLabel
			// 
			this.joinNetworkLabel.DatabaseKey = "FormMultiHeadSetupV2.NetworkedKiosk";
			this.joinNetworkLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.joinNetworkLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsMedium;
			this.joinNetworkLabel.ForeColor = System.Drawing.Color.White;
			this.joinNetworkLabel.IdentifierForControl = null;
			this.joinNetworkLabel.Location = new System.Drawing.Point(79, 339);
			this.joinNetworkLabel.Name = "joinNetworkLabel";
			this.joinNetworkLabel.Size = new System.Drawing.Size(230, 45);
			this.joinNetworkLabel.StaticContentControl = true;
			this.joinNetworkLabel.TabIndex = 186;
			this.joinNetworkLabel.Text = "Host Kiosk";
			this.joinNetworkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.joinNetworkLabel.TextAlignLocked = false;
			this.joinNetworkLabel.TextColorKey = null;
			this.joinNetworkLabel.TextDatabaseKey = "FormMultiHeadSetupV2.NetworkedKiosk";
			this.joinNetworkLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsMedium;
			this.joinNetworkLabel.TextMargin = 0;
			this.joinNetworkLabel.TextOpacity = ((byte)(255));
			this.joinNetworkLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.joinNetworkLabel.TextUseParentText = true;
			this.joinNetworkLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// joinNetworkButton
			// 
			this.joinNetworkButton.Checked = false;
			this.joinNetworkButton.DatabaseKey = "Common.Radio";
			this.joinNetworkButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.joinNetworkButton.Hilighted = false;
			this.joinNetworkButton.IdentifierForControl = null;
			this.joinNetworkButton.Location = new System.Drawing.Point(15, 330);
			this.joinNetworkButton.Name = "joinNetworkButton";
			this.joinNetworkButton.Size = new System.Drawing.Size(62, 62);
			this.joinNetworkButton.StaticContentControl = true;
			this.joinNetworkButton.TabIndex = 187;
			this.joinNetworkButton.Text = null;
			this.joinNetworkButton.TextAlignLocked = false;
			this.joinNetworkButton.TextColorKey = null;
			this.joinNetworkButton.TextDatabaseKey = null;
			this.joinNetworkButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.joinNetworkButton.TextMargin = 0;
			this.joinNetworkButton.TextOpacity = 255;
			this.joinNetworkButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.joinNetworkButton.TextUseParentText = false;
			this.joinNetworkButton.Trimming = System.Drawing.StringTrimming.Word;
			this.joinNetworkButton.Click += new System.EventHandler(this.joinNetworkButton_Click);
			// 
			// refreshButtonLabel
			// 
			this.refreshButtonLabel.DatabaseKey = "FormMultiHeadSetupV2.Scan";
			this.refreshButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.refreshButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsLarge;
			this.refreshButtonLabel.ForeColor = System.Drawing.Color.White;
			this.refreshButtonLabel.IdentifierForControl = null;
			this.refreshButtonLabel.Location = new System.Drawing.Point(590, 353);
			this.refreshButtonLabel.Name = "refreshButtonLabel";
			this.refreshButtonLabel.Size = new System.Drawing.Size(96, 46);
			this.refreshButtonLabel.StaticContentControl = true;
			this.refreshButtonLabel.TabIndex = 188;
			this.refreshButtonLabel.Text = "transparentLabel30";
			this.refreshButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.refreshButtonLabel.TextAlignLocked = false;
			this.refreshButtonLabel.TextColorKey = null;
			this.refreshButtonLabel.TextDatabaseKey = "FormMultiHeadSetupV2.Scan";
			this.refreshButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsLarge;
			this.refreshButtonLabel.TextMargin = 0;
			this.refreshButtonLabel.TextOpacity = ((byte)(255));
			this.refreshButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.refreshButtonLabel.TextUseParentText = true;
			this.refreshButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// advancedButtonLabel
			// 
			this.advancedButtonLabel.DatabaseKey = "FormSetupGrouping.Advanced";
			this.advancedButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.advancedButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsLarge;
			this.advancedButtonLabel.ForeColor = System.Drawing.Color.White;
			this.advancedButtonLabel.IdentifierForControl = null;
			this.advancedButtonLabel.Location = new System.Drawing.Point(771, 353);
			this.advancedButtonLabel.Name = "advancedButtonLabel";
			this.advancedButtonLabel.Size = new System.Drawing.Size(96, 46);
			this.advancedButtonLabel.StaticContentControl = true;
			this.advancedButtonLabel.TabIndex = 190;
			this.advancedButtonLabel.Text = "transparentLabel1";
			this.advancedButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.advancedButtonLabel.TextAlignLocked = false;
			this.advancedButtonLabel.TextColorKey = null;
			this.advancedButtonLabel.TextDatabaseKey = "FormSetupGrouping.Advanced";
			this.advancedButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsLarge;
			this.advancedButtonLabel.TextMargin = 0;
			this.advancedButtonLabel.TextOpacity = ((byte)(255));
			this.advancedButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.advancedButtonLabel.TextUseParentText = true;
			this.advancedButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// advancedButton
			// 
			this.advancedButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
			this.advancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.advancedButton.Hilighted = false;
			this.advancedButton.IdentifierForControl = null;
			this.advancedButton.Location = new System.Drawing.Point(780, 270);
			this.advancedButton.Name = "advancedButton";
			this.advancedButton.Size = new System.Drawing.Size(79, 79);
			this.advancedButton.StaticContentControl = true;
			this.advancedButton.TabIndex = 189;
			this.advancedButton.Text = null;
			this.advancedButton.TextAlignLocked = false;
			this.advancedButton.TextColorKey = null;
			this.advancedButton.TextDatabaseKey = null;
			this.advancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CurrentOptionsSmall;
			this.advancedButton.TextMargin = 0;
			this.advancedButton.TextOpacity = 255;
			this.advancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.advancedButton.TextUseParentText = false;
			this.advancedButton.Trimming = System.Drawing.StringTrimming.Word;
			this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
			// 
			// horzLine
			// 
			this.horzLine.DatabaseKey = "Common.DividerLine";
			this.horzLine.Location = new System.Drawing.Point(17, 181);
			this.horzLine.Name = "horzLine";
			this.horzLine.Size = new System.Drawing.Size(649, 3);
			this.horzLine.TabIndex = 191;
			// 
			// setupPanal
			// 
			this.setupPanal.DatabaseKey = "FormMultiHeadSetupV2.WidePlatform";
			this.setupPanal.Location = new System.Drawing.Point(10, 251);
			this.setupPanal.Name = "setupPanal";
			this.setupPanal.Size = new System.Drawing.Size(1004, 509);
			this.setupPanal.TabIndex = 192;
			// 
			// imageBox2
			// 
			this.imageBox2.DatabaseKey = "FormMultiHeadSetupV2.UpperPlatform";
			this.imageBox2.Location = new System.Drawing.Point(10, 80);
			this.imageBox2.Name = "imageBox2";
			this.imageBox2.Size = new System.Drawing.Size(692, 166);
			this.imageBox2.TabIndex = 193;
			// 
			// FormSetupGrouping
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.horzLine);
			this.Controls.Add(this.advancedButtonLabel);
			this.Controls.Add(this.advancedButton);
			this.Controls.Add(this.refreshButtonLabel);
			this.Controls.Add(this.joinNetworkLabel);
			this.Controls.Add(this.joinNetworkButton);
			this.Controls.Add(this.singleKioskLabel);
			this.Controls.Add(this.singleButton);
			this.Controls.Add(this.testConButton);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.mapBackground);
			this.Controls.Add(this.slotUp);
			this.Controls.Add(this.slotDown);
			this.Controls.Add(this.statusHeader);
			this.Controls.Add(this.ipAddressHeader);
			this.Controls.Add(this.slotNumberHeader);
			this.Controls.Add(this.groupCodeLabel);
			this.Controls.Add(this.clusterKeyButton);
			this.Controls.Add(this.clusterKeyText);
			this.Controls.Add(this.proposedLabel);
			this.Controls.Add(this.currentLabel);
			this.Controls.Add(this.proposedHeader);
			this.Controls.Add(this.currentHeader);
			this.Controls.Add(this.warningLabel);
			this.Controls.Add(this.setupPanal);
			this.Controls.Add(this.imageBox2);
			this.MessageTextKey = "FormSetupGrouping.Message";
			this.Name = "FormSetupGrouping";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupGrouping";
			this.Controls.SetChildIndex(this.imageBox2, 0);
			this.Controls.SetChildIndex(this.setupPanal, 0);
			this.Controls.SetChildIndex(this.warningLabel, 0);
			this.Controls.SetChildIndex(this.currentHeader, 0);
			this.Controls.SetChildIndex(this.proposedHeader, 0);
			this.Controls.SetChildIndex(this.currentLabel, 0);
			this.Controls.SetChildIndex(this.proposedLabel, 0);
			this.Controls.SetChildIndex(this.clusterKeyText, 0);
			this.Controls.SetChildIndex(this.clusterKeyButton, 0);
			this.Controls.SetChildIndex(this.groupCodeLabel, 0);
			this.Controls.SetChildIndex(this.slotNumberHeader, 0);
			this.Controls.SetChildIndex(this.ipAddressHeader, 0);
			this.Controls.SetChildIndex(this.statusHeader, 0);
			this.Controls.SetChildIndex(this.slotDown, 0);
			this.Controls.SetChildIndex(this.slotUp, 0);
			this.Controls.SetChildIndex(this.mapBackground, 0);
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.Controls.SetChildIndex(this.testConButton, 0);
			this.Controls.SetChildIndex(this.singleButton, 0);
			this.Controls.SetChildIndex(this.singleKioskLabel, 0);
			this.Controls.SetChildIndex(this.joinNetworkButton, 0);
			this.Controls.SetChildIndex(this.joinNetworkLabel, 0);
			this.Controls.SetChildIndex(this.refreshButtonLabel, 0);
			this.Controls.SetChildIndex(this.advancedButton, 0);
			this.Controls.SetChildIndex(this.advancedButtonLabel, 0);
			this.Controls.SetChildIndex(this.horzLine, 0);
			this.ResumeLayout(false);
		}

		#endregion

		public void KioskViewActivated()
		{
			warningLabel.Visible = false;
			// _newSlot is zeroed before the rows are refreshed so TTLChange cannot re-highlight a
			// stale slot while they are renumbered.
			_newSlot = 0;

			CreateSlotLabels();

			MyController.EnteringForm();

			// The mode comes from the controller's slot, while the selected slot below comes from
			// MultiheadHelper.SlotNumber.
			singleButton.Checked = (MyController.SlotNumber ==
				(int)MultiheadHelper.LocalSlot);
			joinNetworkButton.Checked = !singleButton.Checked;
			_modeButtons.Initialize();

			_newSlot = (int) MultiheadHelper.SlotNumber;
			currentLabel.Text = MakeStateString(MyController.GroupCode,
				_newSlot);
			proposedLabel.Text = currentLabel.Text;

			clusterKeyText.Text = MyController.GroupCode;
			clusterKeyText.Update();

			// Only a positive slot has a row to highlight; HighlightSlot also writes the slot back
			// to the controller.
			if(_newSlot > 0)
			{
				_logger.LogInfo("KVA highlighting current slot {0}",
					_newSlot);
				HighlightSlot(_newSlot);
			}

			// Validity arrives through UpdateValidSlots, possibly later; it may drop the slot
			// highlighted above if that slot is not valid.
			MyController.ValidSlots(new ValidSlotsDel(UpdateValidSlots));

			try
			{
				// If reading the connection state throws, the exception is logged, the warning
				// stays hidden and the status handler is not subscribed.
				this.warningLabel.Visible =
					!IPHelper.GetConnected();

				// Subscribed on each activation; removed only after a successful save in
				// HandleAction.
				IPHelper.OnStatusChanged +=
					new IPHelper.StatusChanged(
					IPHelper_OnStatusChanged);
			}
			catch(Exception e)
			{
				_logger.LogWarn(
					"KioskViewActivated: " +
					"IPHelper.GetConnected() exception: {0}",
					e.StackTrace);
			}

			// In networked mode the scan starts from a 250 ms Windows Forms timer, whose tick runs
			// on the UI thread after activation has returned.
			if(joinNetworkButton.Checked)
			{
				kickoff = new System.Windows.Forms.Timer();
				kickoff.Interval = 250;
				kickoff.Tick +=
					new EventHandler(kickoff_Tick);
				kickoff.Start();
			}
			else
			{
				_logger.LogInfo("Calling KnownGroups");

				// In single-kiosk mode the first known group, if any, becomes both the displayed
				// and the controller's group code, replacing the code read above.
				string[] gr = MyController.KnownGroups;

				if(gr != null && gr.Length > 0)
				{
					_logger.LogInfo("KnownGroups: {0}",
						String.Join(", ", gr));

					clusterKeyText.Text = gr[0];
					clusterKeyText.Update();
					MyController.GroupCode = gr[0];

					_logger.LogInfo("Set group code box to {0}",
						gr[0]);
				}

				_logger.LogInfo("after return from KnownGroups");
			}
		}

		// IKioskActionSettings
		public bool ActionVisible
		{ get { return true; } }
		public string ActionGraphicKey
		{ get { return "Navigate.Action.Done"; } }
		public string ActionTextKey
		{ get { return "Navigate.Save"; } }

		// IButtonPlatform
		public bool AlwaysUseWideButtonPlatform
		{ get { return true; } }

		// Delegate to handle connection changes

		private void IPHelper_OnStatusChanged()
		{
			// Keeps the not-connected warning in step with each connection change IPHelper
			// reports.
			this.warningLabel.Visible = !IPHelper.GetConnected();
		}

		/// <summary>
		/// Kick off the scan to find other kiosks on the network
		/// </summary>
		#region Mode Buttons

		private void kickoff_Tick(object sender, EventArgs e)
		{
			// Disabling and disposing on the first tick makes the timer fire once; the field is
			// nulled so a later activation creates a fresh one.
			kickoff.Enabled = false;
			kickoff.Dispose();
			kickoff = null;
			StartScan();
		}

		private void StartScan()
		{
			// Every scan starts from blank, renumbered rows with Searching in column 4; the
			// callbacks then fill columns 2 to 4.
			ResetSlotLabels();
			ShowSlotNumbers();

			// Fill in the missing data

			for(int i = 1; i <= slotLabels.Count; i++)
			{
				TTLChange(i, 4, "FormMultiHeadSetupV2.Searching");
			}

			MyController.ScanNetwork(new MapUpdateIPAddressDel(
				UpdateIPAddress), new MapUpdateStatusDel(
				UpdateStatus), new NameFoundDel(UpdateName));
		}

		#endregion

		private void slotUp_Click(object sender, EventArgs e)
		{
			// Up means a higher slot number: the search starts just above _newSlot and stops at
			// the first valid slot, skipping invalid ones. With no valid slot above, the selection
			// is unchanged.
			lock(_validSlots)
			{
				for(int i = _newSlot + 1; i < _validSlots.Length; ++i)
				{
					if(_validSlots[i])
					{
						HighlightSlot(i);
						break;
					}
				}
				FixArrows();
			}
		}

		private void slotDown_Click(object sender, EventArgs e)
		{
			lock(_validSlots)
			{
				// Searches downward and stops before index 0. Example: _newSlot 4 with slot 3
				// invalid and slot 2 valid moves the highlight to 2.
				for(int i = _newSlot - 1; i > 0; --i)
				{
					if(_validSlots[i])
					{
						HighlightSlot(i);
						break;
					}
				}
				FixArrows();
			}
		}

		/// <summary>
		/// Update the display with the correct name of a kiosk
		/// found in the scan.
		/// </summary>
		/// <param name="slot">kiosk's slot number</param>
		/// <param name="name">name of the kiosk</param>

		private void UpdateName(int slot, string name)
		{
			if(InvokeRequired)
			{
				// BeginInvoke queues the call on the UI thread and returns at once, so the row is
				// updated after the calling thread moves on.
				BeginInvoke(new NameFoundDel(UpdateName),
					slot, name);
			}
			else
			{
				TTLChange(slot, 2, name);
			}
		}

		/// <summary>
		/// Update the display with the actual IP address
		/// of a kiosk found in the scan.
		/// </summary>
		/// <param name="slot">kiosk's slot number</param>
		/// <param name="ipaddress">kiosk's IP address</param>

		private void UpdateIPAddress(int slot, string ipaddress)
		{
			if(InvokeRequired)
			{
				// Same marshalling as UpdateName; the IP address goes to column 3.
				BeginInvoke(new MapUpdateIPAddressDel(
					UpdateIPAddress), slot, ipaddress);
			}
			else
			{
				TTLChange(slot, 3, ipaddress);
			}
		}

		/// <summary>
		/// Update the status of a kiosk found in the scan.  It
		/// is either found or not found.
		/// </summary>
		/// <param name="slot">kiosk's slot number</param>
		/// <param name="found">kiosk was found if true</param>

		private void UpdateStatus(int slot, bool found)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new MapUpdateStatusDel(UpdateStatus),
					slot, found);
				return;
			}

			// Decide how the value should get shown.

			string tag = "FormMultiHeadSetupV2.Searching";

			// A reported find gives Found. Otherwise, a name of at most one character, the blank
			// placeholder, gives Available, except on the DPS slot, which, like a named slot,
			// gives NotFound.
			TabularTransparentLabel target =
				(TabularTransparentLabel)slotLabels[slot-1];

			if(found) tag = "FormMultiHeadSetupV2.Found";
			else
			{
				string name = target.FieldValues[2];

				if(name.Length <= 1 &&
					slot != MultiheadHelper.DPSSlot)
				{
					tag = "FormMultiHeadSetupV2.Available";
				}
				else
				{
					tag = "FormMultiHeadSetupV2.NotFound";
				}
			}

			TTLChange(slot, 4, tag);
		}

		private void UpdateValidSlots(bool[] slotValid)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new ValidSlotsDel(UpdateValidSlots),
					slotValid);
				return;
			}

			lock(_validSlots)
			{
				string logmsg = "UpdateValidSlots\n";

				// Entries are copied index for index; a slotValid longer than _validSlots throws,
				// and a shorter one leaves the remaining entries as they were.
				for(int i = 0; i < slotValid.Length; ++i)
				{
					_validSlots[i] = slotValid[i];
					logmsg = logmsg + i + " " +
						_validSlots[i] + "\n";
				}

				_logger.LogDebug(logmsg);

				// A selected slot that is no longer valid is dropped, and the controller and the
				// proposal return to slot 0.
				if(_newSlot != 0 && !_validSlots[_newSlot])
				{
					_logger.LogDebug(
						"UpdateValidSlots unhighlighting " +
						"slot {0}", _newSlot);
					UnhighlightSlot(_newSlot);
					_newSlot = 0;
					MyController.SlotNumber = _newSlot;
					proposedLabel.Text = MakeStateString(
						MyController.GroupCode, _newSlot);
				}

				// In networked mode with nothing selected, the lowest valid slot is chosen
				// automatically. Example: validity [F, F, T, T] selects slot 2.
				if(_newSlot == 0 && joinNetworkButton.Checked)
				{
					for(int i = 1; i < _validSlots.Length; ++i)
					{
						if(_validSlots[i])
						{
							_logger.LogDebug(
								"UpdateValidSlots " +
								"highlighting " +
								"slot {0}", i);
							HighlightSlot(i);
							break;
						}
					}
				}

				FixArrows();
			}
		}

		private void FixArrows()
		{
			bool upok = false;
			bool downok = false;

			if(this.joinNetworkButton.Checked)
			{
				// Arrows are enabled only in networked mode, each only if a valid slot lies on its
				// side of _newSlot. Example: validity [F, T, F, T] with _newSlot 1 enables up
				// (slot 3) and disables down.
				for(int i = 1; _validSlots != null &&
					i < _validSlots.Length && i < _newSlot; ++i)
				{
					if(_validSlots[i])
					{
						downok = true;
						break;
					}
				}

				for(int i = _newSlot + 1; _validSlots != null &&
					i < _validSlots.Length; ++i)
				{
					if(_validSlots[i])
					{
						upok = true;
						break;
					}
				}
			}

			this.slotUp.Enabled = upok;
			this.slotDown.Enabled = downok;
		}

		/// <summary>
		/// Change one of the lines in a target label
		/// </summary>
		/// <param name="slot">slot number for the target label</param>
		/// <param name="field">field in the target label to change</param>
		/// <param name="tag">tag of the new string to show (translated)</param>

		private void TTLChange(int slot, int field, string tag)
		{
			TabularTransparentLabel target =
				(TabularTransparentLabel)slotLabels[slot-1];

			// The row's values are fetched, one column is replaced by the translated tag, and the
			// values are assigned back so the label redraws.
			string[] values = target.FieldValues;
			values[field] = MediaSupport.Instance.GetTextString(tag);

			target.FieldValues = values;
			target.Update();

			// If this is the same slot # as newslot, update its strings

			if(slot == _newSlot)
			{
				// When the changed row is the selected slot, the proposal text is refreshed and
				// the controller's slot rewritten.
				HighlightSlot(slot);
			}
		}

		private void testConButton_Click(object sender, EventArgs e)
		{
			// Stops the running scan before starting a new one on the same rows.
			MyController.StopScan();
			StartScan();
		}

		private void singleButton_Click(object sender, EventArgs e)
		{
			// Choosing single-kiosk mode stops scanning and clears the selection, so the
			// controller gets slot 0 and the proposal shows the single-kiosk text.
			MyController.StopScan();
			joinNetworkButton.Checked = false;
			UnhighlightSlot(_newSlot);
			_newSlot = 0;
			MyController.SlotNumber = _newSlot;
			proposedLabel.Text = MakeStateString(
				MyController.GroupCode, _newSlot);
		}

		private void joinNetworkButton_Click(object sender, EventArgs e)
		{
			singleButton.Checked = false;
			// Uses the current _newSlot, which is 0 after a switch from single mode, until a slot
			// is highlighted; HandleAction refuses to save networked mode with slot 0.
			proposedLabel.Text = MakeStateString(
				MyController.GroupCode, _newSlot);

			StartScan();
		}

		/// <summary>
		/// Get the KPK field of the screen.  If the field has a valid
		/// item (and it has changed), rebroadcast
		/// </summary>

		private void clusterKeyButton_Click(object sender, EventArgs e)
		{
			// The scan stays stopped if the keyboard is cancelled or the code rejected; only an
			// accepted code starts a new scan.
			MyController.StopScan();

			bool error = false;
			// showKeyboard returns null both on cancel and when the keyboard fails, and both end
			// the handler here.
			string text = showKeyboard(MyController.GroupCode, 3, true);

			if(text == null)
			{
				// cancelled

				return;
			}

			// Validate

			if(text.Length != 3)
			{
				// Codes must be exactly three letters or digits: "A1B" is accepted, "AB" fails the
				// length check and "A-1" fails at the hyphen.
				error = true;

				MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK,
					"FormMultiHeadSetup.ClusterKeyLengthWrong",
					"Dialog.Background.Alert");
			}
			else
			{
				for(int i = 0; i < text.Length; i++)
				{
					if(!Char.IsLetterOrDigit(text, i))
					{
						error = true;

						MultiHeadSupport.Sup.ShowErrorMsg(
							MsgDlgYesNo.ID_OK,
							"FormMultiHeadSetup.ClusterKeyBadChar",
							"Dialog.Background.Alert");
						break;
					}
				}
			}

			if(!error)
			{
				// An accepted code updates the box and the controller and rescans, even in
				// single-kiosk mode.
				clusterKeyText.Text = text;
				MyController.GroupCode = text;
				StartScan();
			}
		}


		/// <summary>
		/// Invoke the keyboard to change the value of an edit field.
		/// </summary>
		/// <param name="inString">current string value</param>
		/// <param name="maxLength">maximum length to accept</param>
		/// <returns>new string value, null if cancelled</returns>

		private string showKeyboard(string inString,
			int maxLength, bool required)
		{
			IKeyboard keyboard = null;
			string outString = null;

			try
			{
				// If no keyboard can be created, the failure is logged and null returned, which
				// the caller treats as a cancel.
				keyboard = KeyboardFactory.getKeyboardDialog();
			}
			catch(Exception e)
			{
				_logger.LogEvent(EventSeverity.Warning,
					EventCategory.ControlFlow,
					e.Message);

				return null;
			}

			keyboard.setTextRequired(required);
			keyboard.setNumberOfLines(1);
			keyboard.setMaxLineLength(maxLength);
			keyboard.setLineText(1, "");
			keyboard.setLineText(2, inString);
			keyboard.setLineText(3, "");
			keyboard.setAudioTag(null); // no need to play full screen again

			System.Windows.Forms.DialogResult result;
			try
			{
				result = keyboard.doTheDialog(this);
			}
			catch(Exception e)
			{
				_logger.LogEvent(EventSeverity.Warning,
					EventCategory.ControlFlow,
					e.Message);

				// A failure during the dialog counts as Abort, so null is returned.
				result = DialogResult.Abort;
			}

			if(result == DialogResult.OK)
			{
				outString = keyboard.getLineText(2);
			}

			return outString;
		}

		private void HighlightSlot(int slot)
		{
			// Only one row is highlighted at a time, so the previous selection is cleared first;
			// each highlight also writes the slot to the controller and refreshes the proposal.
			if(_newSlot != 0)
			{
				UnhighlightSlot(_newSlot);
			}

			_newSlot = slot;
			MyController.SlotNumber = _newSlot;
			proposedLabel.Text = MakeStateString(MyController.GroupCode,
				_newSlot);

			TabularTransparentLabel l =
				(TabularTransparentLabel)slotLabels[slot-1];
			l.Highlighted = true;
		}

		private void UnhighlightSlot(int slot)
		{
			// Slot 0 means no selection, so there is no row to clear.
			if(slot > 0)
			{
				TabularTransparentLabel l =
					(TabularTransparentLabel)slotLabels[slot-1];
				l.Highlighted = false;
			}
		}

		public override void HandleAction()
		{
			// Networked mode needs a chosen slot before anything is saved.
			if(_newSlot == 0 && joinNetworkButton.Checked)
			{
				MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK,
					"FormMultiHeadSetupV2.PickASlot",
					"Dialog.Background.Alert");
			}
			else
			{
				// Confirmation comes first; ButtonPressed 0 is the first button, Continue.
				KioskMessageBox deldialog = new KioskMessageBox();
				deldialog.TextColor = System.Drawing.Color.White;
				deldialog.LabelDatabaseKeys =
					"Common.Yes,Common.No";
				deldialog.ButtonDatabaseKeys =
					"Dialog.Button.Continue,Dialog.Button.Cancel";
 				deldialog.MessageDatabaseKey =
					"FormMultiheadSetup.DeleteOrdersWarning";
				deldialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
				deldialog.ShowDialog();
				deldialog.Dispose();

				if(deldialog.ButtonPressed == 0)
				{
					// Ok button selected

					KioskMessageBox dialog = new KioskMessageBox();
					dialog.MessageDatabaseKey =
						"Dialog.PleaseWait";
					dialog.BackgroundDatabaseKey =
						"Dialog.Background.Info";
					// The wait dialog is modeless and painted with Update because the steps that
					// follow run on the UI thread before the message loop can redraw.
					dialog.Show();
					dialog.Visible = true;
					dialog.BringToFront();
					dialog.Update();

					_logger.LogInfo(
						"Turning on File and Printer Sharing");

					try
					{
						// A failure to turn on sharing is logged, and the save still goes ahead.
						BindingHelper.FileAndPrinterSharing = true;
					}
					catch(Exception xx)
					{
						_logger.LogErr(
							"Exception while turning on File and Printer Sharing: {0}",
							xx.ToString());
					}

					// The slot is written again just before Save so the stored value matches the
					// highlighted row.
					MyController.SlotNumber = _newSlot;

					if(MyController.Save())
					{
						// After a successful save the connection handler is removed before leaving
						// the form.
						IPHelper.OnStatusChanged -=
							new IPHelper.StatusChanged(
							IPHelper_OnStatusChanged);

						dialog.Dispose();
						dialog = null;

						if(MyController.RestartRequired)
						{
							// Restart kiosk if
							// needed

							dialog = new KioskMessageBox();

							// The restart prompt appears only when a restart is required and the
							// chosen slot is the local one; database connections are then closed
							// and the application exits.
							if(_newSlot == (int)
								MultiheadHelper.LocalSlot)
							{
								dialog.MessageDatabaseKey =
									MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.SuccessRestartSingle");
								dialog.BackgroundDatabaseKey =
									"Dialog.Background.Alert";
								dialog.ButtonDatabaseKeys =
									"Dialog.Button.OK";
		 						dialog.LabelDatabaseKeys =
									"Common.OK";
								dialog.ShowDialog();
								dialog.Dispose();
								dialog = null;

								// close all database connections before shutting down
								EPXCONFIGLib.IEpxConfig config = new EPXCONFIGLib.EpxConfigClass();
								((EPXCONFIGLib.IEpxConfigGoByeBye)config).CloseAllDatabaseConnectionsImmediately();
								config = null;
								Velneto.PM.AppObjects.SystemManagementUtils.ShutDown(Velneto.PM.AppObjects.ShutDownOption.Exit);
							}
						}

						base.HandleAction();
					}
					else
					{
						// On failure the wait dialog is replaced by an error, and the user stays
						// on the form with the choices intact.
						dialog.Dispose();

						dialog = new KioskMessageBox();
						dialog.MessageDatabaseKey =
							"Setup.FailedToSave";
						dialog.BackgroundDatabaseKey =
							"Dialog.Background.Alert";
						dialog.ButtonDatabaseKeys =
							"Dialog.Button.OK";
	 					dialog.LabelDatabaseKeys =
							"Common.OK";
						dialog.ShowDialog();
						dialog.Dispose();
						dialog = null;
					}
				}
			}
		}

		protected override bool PromptForVerify()
		{
			// Stops the scan before reporting whether the controller holds unsaved changes; with
			// no IController, none are reported.
			if(MyController != null)
			{
				MyController.StopScan();

				if(MyController.ChangesMade) return true;

				else return false;
			}
			else return false;
		}

		/// <summary>
		/// Utility function to take a group and slot, and
		/// return a properly formatted string
		/// </summary>
		/// <param name="group">group to use</param>
		/// <param name="slot"></param>
		/// <returns>string to show the user</returns>

		private string MakeStateString(string group, int slot)
		{
			// Slot 0 or below gives the single-kiosk text and ignores the group; otherwise the
			// group and slot, for example A1B and 2, are substituted into the State text.
			if(slot > 0)
			{
				return MediaSupport.Instance.GetTextStringSubst(
					"FormSetupGrouping.State",
					new String[] { group, slot.ToString() });
			}

			return MediaSupport.Instance.GetTextString(
				"FormSetupGrouping.StateSingle");
		}

		private void advancedButton_Click(object sender, EventArgs e)
		{
			// Abandon changes
			MyController.Reset();
			// Moves to the view registered as advanced through the base navigator.
			base.Navigator.Navigate("advanced");
		}
	}
}
