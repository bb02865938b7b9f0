/*
 * Runs the kiosk's multi-head setup screen. On it the operator chooses single-kiosk or networked
 * mode, enters a three-character group code and picks a slot from a table that a network scan
 * fills in. All data and network work goes through an IController taken from the base class's
 * Controller. That controller reports back through the delegates declared at the end of the class,
 * and the handlers move those calls onto the UI thread before touching controls. On activation the
 * form builds the slot table, copies the controller's state into the controls, registers the scan
 * callbacks and, in networked mode, starts a scan from a short timer. _newSlot holds the selection
 * in normal mode, _manualSlot holds it in manual mode, and _validSlots decides where the arrow
 * buttons can move; HandleAction confirms, saves and then restarts the application or reports
 * success.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Views.Keyboards;
using EPXCONFIGLib;


namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    /// <summary>
    /// This is the View for Multihead.
    /// 
    /// It plays the role of View in the MVP pattern for FormMultiHeadSetup.
    /// </summary>
	public class FormMultiHeadSetupV2 : 
        SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings, 
        IKioskViewTransition3
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Logger named after this view, used to trace scan callbacks, highlighting and save steps.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private ImageToggleButton singleButton;
        private TransparentLabel singleKioskLabel;
        private ImageBox setupPanal;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel scanNetworkPanel;
        private TextField clusterKeyText;
        private ImageButton clusterKeyButton;
        private ImageButton testConButton;
        private ImageToggleButton joinNetworkButton;
        private TransparentLabel joinNetworkLabel;
        private TransparentLabel shareMyDevicesLabel;
        private ImageToggleButton shareMyDevicesCheckbox;
        private TransparentLabel networkSettingsLabel;
        private ImageButton ambiguityButton;
        private TransparentLabel slotNumberHeader;
        private TransparentLabel statusHeader;
        private ImageButton slotUp;
        private ImageButton slotDown;

        /// <summary>
        /// Casts the base class's Controller on every access and gives null when it does not
        /// implement IController, a case PromptForVerify checks for.
        /// </summary>
        private IController MyController { get { return Controller as IController; } }
        /// <summary>
        /// One-based slot highlighted in normal mode, kept equal to MyController.SlotNumber by
        /// HighlightSlot; 0 means no slot is chosen.
        /// </summary>
        private int _newSlot = 0;
        /// <summary>
        /// Indexed by slot number, so index 0 is never a slot. CreateSlotLabels sizes it,
        /// UpdateValidSlots fills it, and it is also the lock object taken by the arrows and by
        /// UpdateValidSlots.
        /// </summary>
        private bool[] _validSlots = null;
        /// <summary>
        /// Slot highlighted while manualCheckbox is checked. It is kept apart from _newSlot so that
        /// leaving manual mode can restore the scanned selection.
        /// </summary>
        private int _manualSlot = 0;
        /// <summary>
        /// One-shot timer created in KioskViewActivated and disposed on its first tick.
        /// </summary>
        private System.Windows.Forms.Timer kickoff;
        /// <summary>
        /// Wraps singleButton and joinNetworkButton so checking one unchecks the other.
        /// </summary>
        private RadioGroup _modeButtons;
        /// <summary>
        /// True from StartScan until UpdateStatus finds no row still showing Searching. Only while
        /// it is set does UpdateStatus look for missing systems, and every handler that stops the
        /// scan clears it.
        /// </summary>
        private bool _scanInProgress = false;
        /// <summary>
        /// Set when UpdateName reports a non-empty name for the host slot and cleared by each
        /// StartScan; joinNetworkButton_Click uses it to enable the resolver button.
        /// </summary>
        private bool _thereIsAKioskHost = false;
        /// <summary>
        /// Set by either arrow and cleared by StartScan. Once set, SearchFinished no longer picks a
        /// slot on its own.
        /// </summary>
        private bool _arrowTouched = false;
        /// <summary>
        /// Slot number read from the controller each time the view is activated.
        /// </summary>
        private int _oldSlotNumber = 0;
        /// <summary>
        /// One TabularTransparentLabel per row, where entry i shows slot i+1; built once and reused
        /// on later activations.
        /// </summary>
        protected ArrayList slotLabels;
        private ImageBox mapBackground;
        private TransparentLabel refreshButtonLabel;
        private TransparentLabel groupCodeLabel;
        private TransparentLabel resolveButtonLabel;
        private TextField oldNumberField;
        private TransparentLabel oldNumberLabel;
        private ImageBox imageBox1;
        private ImageBox imageBox3;
        private TransparentLabel transparentLabel1;
        private ImageToggleButton manualCheckbox;
        private TransparentLabel manualLabel;
        private TransparentLabel enterNameLabel;
        private ImageButton enterNameButton;
        private ImageButton removeButton;
        private TransparentLabel transparentLabel2;
        private ImageBox imageBox2;
        private TransparentLabel warningLabel;
        private ImageBox imageBox4;
        private TransparentLabel ipAddressHeader;
        private TransparentLabel transparentLabel3;
        private ImageButton diagnosticsButton;

        /// <summary>
        /// Pixel widths of the five columns. Column 0 is a narrow margin, and columns 1 to 4 hold
        /// slot number, name, IP address and status, matching the field indexes passed to
        /// TTLChange.
        /// </summary>
        private int [] tableWidths = { 12, 100, 185, 185, 165 };
        protected ContentAlignment[] tableAligns = { 
            ContentAlignment.MiddleLeft, 
            ContentAlignment.MiddleLeft, 
            ContentAlignment.MiddleLeft, 
            ContentAlignment.MiddleLeft, 
            ContentAlignment.MiddleLeft,
        };
        /// <summary>
        /// Placeholder cell values, a single space each. UpdateStatus treats a name of length one
        /// or less as no name, which covers this placeholder.
        /// </summary>
        protected string[] tableValues = { " ", " ", " ", " ", " " };
		
		/// <summary>
		/// InitializeComponent must run first because the radio group below wraps singleButton and
		/// joinNetworkButton, which are null until the designer code creates them.
		/// </summary>
		public FormMultiHeadSetupV2(ViewSettings viewSettings) : base(viewSettings)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // 
            // Set up our logger
            // 
            _logger = new LoggingHelper("FormMultiHeadSetupV2");

            // 
            // Set up radio group
            // 
            _modeButtons = new RadioGroup(new ImageToggleButton[] { singleButton, joinNetworkButton });
            // Keeps one of the two mode buttons checked at all times, so the form is always in
            // either single or networked mode.
            _modeButtons.AlwaysOneChecked = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose; on the finalizer path
			// only the base class runs.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Methods For Rendering Data To Our Transparent Label =============

        /// <summary>
        /// On the first activation this builds the row labels and the _validSlots array. Later
        /// activations only blank the rows and rewrite the slot numbers, so the table size stays
        /// fixed by the slot count read the first time.
        /// </summary>
        private void CreateSlotLabels()
        {
            if (slotLabels == null)
            {
                // create a label for each slot. The labels form a table that we
                // will fill in with information scanned from the network
                // create enough labels to describe slots in this system
                int slotsUsed = MyController.NumberOfSlots - 1;
                // Example: NumberOfSlots of 5 gives slotsUsed 4, so four rows for slots 1 to 4 and
                // a five-entry _validSlots with index 0 unused.
                for (int i = 0; ((i < slotsUsed)); i++)
                {
                    // make the column header a TabularTransparentLabel
                    TabularTransparentLabel tablabel = new TabularTransparentLabel();
                    // Every row shares the same alignment and width arrays, so changing a column
                    // here changes it in all rows.
                    tablabel.FieldAlignments = tableAligns;
                    tablabel.FieldWidths = tableWidths;
                    tablabel.Left = mapBackground.Left+1;
                    tablabel.Width = mapBackground.Width-1;
                    tablabel.Height = 19;
                    tablabel.Text = " ";
                    tablabel.TextColorKey = slotNumberHeader.TextColorKey;
                    tablabel.TextFontCategory = slotNumberHeader.TextFontCategory;
                    tablabel.Visible = true;
                    tablabel.Name = "slotLabel"+i;
                    // Rows stack upward from the bottom of mapBackground, so slot 1 is lowest.
                    // With height 19, i=0 puts the top at Bottom-21 and i=1 at Bottom-40.
                    tablabel.Top = mapBackground.Bottom - 2 - (i + 1) * tablabel.Height;  
                    tablabel.FieldValues = tableValues;
                    // Colour key used when HighlightSlot sets Highlighted on this row.
                    tablabel.HighlightColorKey = "FormMultiHeadSetupV2.Highlight";
                    if (slotLabels == null)
                    {
                        slotLabels = new ArrayList();
                    }
                    slotLabels.Add(tablabel);
                    // The row is added to the form itself, not to mapBackground, and brought to
                    // the front so it draws over the background image.
                    Controls.Add(tablabel);
                    tablabel.BringToFront();
                    tablabel.Update();
                }
                // One extra entry so that slot numbers index the array directly.
                _validSlots = new bool[slotsUsed+1];
            }
            else
            {
                // On a return visit, blank every cell and highlight before ShowSlotNumbers
                // rewrites column 1.
                ResetSlotLabels();
                ShowSlotNumbers();
            }
        }


        /// <summary>
        /// Puts every row back to the placeholder values and clears its highlight. _newSlot and
        /// _manualSlot are left untouched, so callers that keep a selection must highlight it
        /// again.
        /// </summary>
        private void ResetSlotLabels()
        {
            for (int i = 0; i < slotLabels.Count; i++)
            {
                TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[i];
                ttl.FieldValues = tableValues;
                ttl.Highlighted = false;
            }
        }

        private void ShowSlotNumbers()
        {
            // Row i is slot i+1. The host and DPS slots show localized labels from MediaSupport
            // instead of their numbers.
            for (uint i = 0; (i < slotLabels.Count); i++)
            {
                uint slotnumber = i + 1;
                string text = "";
                if (slotnumber == MultiheadHelper.HostSlot)
                {
                    // With an empty first argument the result is the label text preceded by one
                    // space.
                    text = string.Format("{0} {1}", text, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.Host"));
                }
                else if (slotnumber == MultiheadHelper.DPSSlot)
                {
                    text = string.Format("{0} {1}", text, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.APEX"));
                }
                else
                {
                    text = string.Format("{0}", slotnumber);
                }
                // Writes column 1. TTLChange highlights the row again if it is the current
                // selection.
                TTLChange((int)(i + 1), 1, text);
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
            this.joinNetworkButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.singleButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.joinNetworkLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.singleKioskLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.setupPanal = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.scanNetworkPanel = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.clusterKeyText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.clusterKeyButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.testConButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.refreshButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.groupCodeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.shareMyDevicesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.shareMyDevicesCheckbox = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.networkSettingsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resolveButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ambiguityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.slotNumberHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.statusHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slotUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.slotDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mapBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.oldNumberField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.oldNumberLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.manualCheckbox = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.manualLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enterNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enterNameButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.removeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.warningLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ipAddressHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.diagnosticsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // joinNetworkButton
            // 
            this.joinNetworkButton.Checked = false;
            this.joinNetworkButton.DatabaseKey = "Common.Radio";
            this.joinNetworkButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.joinNetworkButton.Hilighted = false;
            this.joinNetworkButton.IdentifierForControl = null;
            this.joinNetworkButton.Location = new System.Drawing.Point(350, 91);
            this.joinNetworkButton.Name = "joinNetworkButton";
            this.joinNetworkButton.Size = new System.Drawing.Size(62, 62);
            this.joinNetworkButton.StaticContentControl = true;
            this.joinNetworkButton.TabIndex = 86;
            this.joinNetworkButton.Text = null;
            this.joinNetworkButton.TextAlignLocked = false;
            this.joinNetworkButton.TextColorKey = null;
            this.joinNetworkButton.TextDatabaseKey = null;
            this.joinNetworkButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.joinNetworkButton.TextMargin = 0;
            this.joinNetworkButton.TextOpacity = ((byte)(255));
            this.joinNetworkButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.joinNetworkButton.TextUseParentText = false;
            this.joinNetworkButton.Trimming = System.Drawing.StringTrimming.Word;
            this.joinNetworkButton.Click += new System.EventHandler(this.joinNetworkButton_Click);
            // 
            // singleButton
            // 
            this.singleButton.Checked = false;
            this.singleButton.DatabaseKey = "Common.Radio";
            this.singleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.singleButton.Hilighted = false;
            this.singleButton.IdentifierForControl = null;
            this.singleButton.Location = new System.Drawing.Point(26, 91);
            this.singleButton.Name = "singleButton";
            this.singleButton.Size = new System.Drawing.Size(62, 62);
            this.singleButton.StaticContentControl = true;
            this.singleButton.TabIndex = 85;
            this.singleButton.Text = null;
            this.singleButton.TextAlignLocked = false;
            this.singleButton.TextColorKey = null;
            this.singleButton.TextDatabaseKey = null;
            this.singleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.singleButton.TextMargin = 0;
            this.singleButton.TextOpacity = ((byte)(255));
            this.singleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.singleButton.TextUseParentText = false;
            this.singleButton.Trimming = System.Drawing.StringTrimming.Word;
            this.singleButton.Click += new System.EventHandler(this.singleButton_Click);
            // 
            // joinNetworkLabel
            // 
            this.joinNetworkLabel.DatabaseKey = "FormMultiHeadSetupV2.NetworkedKiosk";
            this.joinNetworkLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.joinNetworkLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmallBold;
            this.joinNetworkLabel.ForeColor = System.Drawing.Color.White;
            this.joinNetworkLabel.IdentifierForControl = null;
            this.joinNetworkLabel.Location = new System.Drawing.Point(414, 91);
            this.joinNetworkLabel.Name = "joinNetworkLabel";
            this.joinNetworkLabel.Size = new System.Drawing.Size(278, 73);
            this.joinNetworkLabel.StaticContentControl = true;
            this.joinNetworkLabel.TabIndex = 84;
            this.joinNetworkLabel.Text = "Host Kiosk";
            this.joinNetworkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.joinNetworkLabel.TextAlignLocked = false;
            this.joinNetworkLabel.TextColorKey = null;
            this.joinNetworkLabel.TextDatabaseKey = "FormMultiHeadSetupV2.NetworkedKiosk";
            this.joinNetworkLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmallBold;
            this.joinNetworkLabel.TextMargin = 0;
            this.joinNetworkLabel.TextOpacity = ((byte)(255));
            this.joinNetworkLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.joinNetworkLabel.TextUseParentText = true;
            this.joinNetworkLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // singleKioskLabel
            // 
            this.singleKioskLabel.DatabaseKey = "FormMultiHeadSetup.SingleKioskLabel";
            this.singleKioskLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.singleKioskLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmallBold;
            this.singleKioskLabel.ForeColor = System.Drawing.Color.White;
            this.singleKioskLabel.IdentifierForControl = null;
            this.singleKioskLabel.Location = new System.Drawing.Point(90, 91);
            this.singleKioskLabel.Name = "singleKioskLabel";
            this.singleKioskLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.singleKioskLabel.Size = new System.Drawing.Size(230, 62);
            this.singleKioskLabel.StaticContentControl = true;
            this.singleKioskLabel.TabIndex = 83;
            this.singleKioskLabel.Text = "Single Kiosk";
            this.singleKioskLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.singleKioskLabel.TextAlignLocked = false;
            this.singleKioskLabel.TextColorKey = null;
            this.singleKioskLabel.TextDatabaseKey = "FormMultiHeadSetup.SingleKioskLabel";
            this.singleKioskLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmallBold;
            this.singleKioskLabel.TextMargin = 0;
            this.singleKioskLabel.TextOpacity = ((byte)(255));
            this.singleKioskLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.singleKioskLabel.TextUseParentText = true;
            this.singleKioskLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // setupPanal
            // 
            this.setupPanal.DatabaseKey = "FormMultiHeadSetupV2.WidePlatform";
            this.setupPanal.Location = new System.Drawing.Point(10, 251);
            this.setupPanal.Name = "setupPanal";
            this.setupPanal.Size = new System.Drawing.Size(1004, 509);
            this.setupPanal.TabIndex = 87;
            // 
            // scanNetworkPanel
            // 
            this.scanNetworkPanel.BorderColor = System.Drawing.Color.Yellow;
            this.scanNetworkPanel.BorderRoundedPercent = 0D;
            this.scanNetworkPanel.BorderVisible = false;
            this.scanNetworkPanel.BorderWidth = 3F;
            this.scanNetworkPanel.LocalizedCoordsLanguage = "";
            this.scanNetworkPanel.Location = new System.Drawing.Point(56, 400);
            this.scanNetworkPanel.Name = "scanNetworkPanel";
            this.scanNetworkPanel.Size = new System.Drawing.Size(616, 336);
            this.scanNetworkPanel.TabIndex = 92;
            // 
            // clusterKeyText
            // 
            this.clusterKeyText.DatabaseKey = "Edit.TextBackground";
            this.clusterKeyText.ForeColor = System.Drawing.Color.White;
            this.clusterKeyText.Location = new System.Drawing.Point(53, 335);
            this.clusterKeyText.Name = "clusterKeyText";
            this.clusterKeyText.Size = new System.Drawing.Size(72, 29);
            this.clusterKeyText.TabIndex = 138;
            this.clusterKeyText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.clusterKeyText.TextAlignLocked = false;
            this.clusterKeyText.TextColorKey = null;
            this.clusterKeyText.TextDatabaseKey = "";
            this.clusterKeyText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextMedium;
            this.clusterKeyText.TextMargin = 5;
            this.clusterKeyText.TextOpacity = ((byte)(255));
            this.clusterKeyText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyText.TextUseParentText = true;
            // 
            // clusterKeyButton
            // 
            this.clusterKeyButton.AutoClickDelay = 5000;
            this.clusterKeyButton.AutoClickEnabled = true;
            this.clusterKeyButton.DatabaseKey = "TED.Button";
            this.clusterKeyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.clusterKeyButton.Hilighted = false;
            this.clusterKeyButton.IdentifierForControl = null;
            this.clusterKeyButton.Location = new System.Drawing.Point(166, 303);
            this.clusterKeyButton.Name = "clusterKeyButton";
            this.clusterKeyButton.Size = new System.Drawing.Size(75, 75);
            this.clusterKeyButton.StaticContentControl = true;
            this.clusterKeyButton.TabIndex = 139;
            this.clusterKeyButton.Text = null;
            this.clusterKeyButton.TextAlignLocked = false;
            this.clusterKeyButton.TextColorKey = null;
            this.clusterKeyButton.TextDatabaseKey = null;
            this.clusterKeyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.clusterKeyButton.TextMargin = 0;
            this.clusterKeyButton.TextOpacity = ((byte)(255));
            this.clusterKeyButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyButton.TextUseParentText = false;
            this.clusterKeyButton.Trimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyButton.Click += new System.EventHandler(this.clusterKeyButton_Click);
            this.clusterKeyButton.AutoClick += new System.EventHandler(LaunchSecretDebugForm);
            // 
            // testConButton
            // 
            this.testConButton.DatabaseKey = "FormMultiHeadSetup.Refresh";
            this.testConButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.testConButton.Hilighted = false;
            this.testConButton.IdentifierForControl = null;
            this.testConButton.Location = new System.Drawing.Point(780, 443);
            this.testConButton.Name = "testConButton";
            this.testConButton.Size = new System.Drawing.Size(79, 79);
            this.testConButton.StaticContentControl = true;
            this.testConButton.TabIndex = 140;
            this.testConButton.Text = null;
            this.testConButton.TextAlignLocked = false;
            this.testConButton.TextColorKey = null;
            this.testConButton.TextDatabaseKey = null;
            this.testConButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.testConButton.TextMargin = 0;
            this.testConButton.TextOpacity = ((byte)(255));
            this.testConButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testConButton.TextUseParentText = false;
            this.testConButton.Trimming = System.Drawing.StringTrimming.Word;
            this.testConButton.Click += new System.EventHandler(this.testConButton_Click);
            // 
            // refreshButtonLabel
            // 
            this.refreshButtonLabel.DatabaseKey = "FormMultiHeadSetupV2.Scan";
            this.refreshButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.refreshButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.refreshButtonLabel.ForeColor = System.Drawing.Color.White;
            this.refreshButtonLabel.IdentifierForControl = null;
            this.refreshButtonLabel.Location = new System.Drawing.Point(771, 525);
            this.refreshButtonLabel.Name = "refreshButtonLabel";
            this.refreshButtonLabel.Size = new System.Drawing.Size(96, 46);
            this.refreshButtonLabel.StaticContentControl = true;
            this.refreshButtonLabel.TabIndex = 141;
            this.refreshButtonLabel.Text = "transparentLabel30";
            this.refreshButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.refreshButtonLabel.TextAlignLocked = false;
            this.refreshButtonLabel.TextColorKey = null;
            this.refreshButtonLabel.TextDatabaseKey = "FormMultiHeadSetupV2.Scan";
            this.refreshButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.refreshButtonLabel.TextMargin = 0;
            this.refreshButtonLabel.TextOpacity = ((byte)(255));
            this.refreshButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.refreshButtonLabel.TextUseParentText = true;
            this.refreshButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // groupCodeLabel
            // 
            this.groupCodeLabel.DatabaseKey = "FormMultiHeadSetupV2.GroupCode";
            this.groupCodeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.groupCodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VEKeyboardLabel;
            this.groupCodeLabel.ForeColor = System.Drawing.Color.White;
            this.groupCodeLabel.IdentifierForControl = null;
            this.groupCodeLabel.Location = new System.Drawing.Point(53, 292);
            this.groupCodeLabel.Name = "groupCodeLabel";
            this.groupCodeLabel.Size = new System.Drawing.Size(110, 36);
            this.groupCodeLabel.StaticContentControl = true;
            this.groupCodeLabel.TabIndex = 142;
            this.groupCodeLabel.Text = "transparentLabel31";
            this.groupCodeLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.groupCodeLabel.TextAlignLocked = false;
            this.groupCodeLabel.TextColorKey = null;
            this.groupCodeLabel.TextDatabaseKey = "FormMultiHeadSetupV2.GroupCode";
            this.groupCodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VEKeyboardLabel;
            this.groupCodeLabel.TextMargin = 0;
            this.groupCodeLabel.TextOpacity = ((byte)(255));
            this.groupCodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.groupCodeLabel.TextUseParentText = true;
            this.groupCodeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // shareMyDevicesLabel
            // 
            this.shareMyDevicesLabel.DatabaseKey = "FormMultiHeadSetupV2.ShareDevices";
            this.shareMyDevicesLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.shareMyDevicesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmallBold;
            this.shareMyDevicesLabel.ForeColor = System.Drawing.Color.White;
            this.shareMyDevicesLabel.IdentifierForControl = null;
            this.shareMyDevicesLabel.Location = new System.Drawing.Point(413, 164);
            this.shareMyDevicesLabel.Name = "shareMyDevicesLabel";
            this.shareMyDevicesLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.shareMyDevicesLabel.Size = new System.Drawing.Size(279, 72);
            this.shareMyDevicesLabel.StaticContentControl = true;
            this.shareMyDevicesLabel.TabIndex = 143;
            this.shareMyDevicesLabel.Text = "Tray Sensors in Use";
            this.shareMyDevicesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.shareMyDevicesLabel.TextAlignLocked = false;
            this.shareMyDevicesLabel.TextColorKey = null;
            this.shareMyDevicesLabel.TextDatabaseKey = "FormMultiHeadSetupV2.ShareDevices";
            this.shareMyDevicesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmallBold;
            this.shareMyDevicesLabel.TextMargin = 0;
            this.shareMyDevicesLabel.TextOpacity = ((byte)(255));
            this.shareMyDevicesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.shareMyDevicesLabel.TextUseParentText = true;
            this.shareMyDevicesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // shareMyDevicesCheckbox
            // 
            this.shareMyDevicesCheckbox.Checked = false;
            this.shareMyDevicesCheckbox.DatabaseKey = "Setup.CheckboxSmall";
            this.shareMyDevicesCheckbox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.shareMyDevicesCheckbox.Hilighted = false;
            this.shareMyDevicesCheckbox.IdentifierForControl = null;
            this.shareMyDevicesCheckbox.Location = new System.Drawing.Point(352, 160);
            this.shareMyDevicesCheckbox.Name = "shareMyDevicesCheckbox";
            this.shareMyDevicesCheckbox.Size = new System.Drawing.Size(55, 55);
            this.shareMyDevicesCheckbox.StaticContentControl = true;
            this.shareMyDevicesCheckbox.TabIndex = 144;
            this.shareMyDevicesCheckbox.Text = null;
            this.shareMyDevicesCheckbox.TextAlignLocked = false;
            this.shareMyDevicesCheckbox.TextColorKey = null;
            this.shareMyDevicesCheckbox.TextDatabaseKey = null;
            this.shareMyDevicesCheckbox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.shareMyDevicesCheckbox.TextMargin = 0;
            this.shareMyDevicesCheckbox.TextOpacity = ((byte)(255));
            this.shareMyDevicesCheckbox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.shareMyDevicesCheckbox.TextUseParentText = false;
            this.shareMyDevicesCheckbox.Trimming = System.Drawing.StringTrimming.Word;
            this.shareMyDevicesCheckbox.Click += new System.EventHandler(this.shareMyDevicesCheckbox_Click);
            // 
            // networkSettingsLabel
            // 
            this.networkSettingsLabel.DatabaseKey = "FormMultiHeadSetupV2.Settings";
            this.networkSettingsLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.networkSettingsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.networkSettingsLabel.ForeColor = System.Drawing.Color.White;
            this.networkSettingsLabel.IdentifierForControl = null;
            this.networkSettingsLabel.Location = new System.Drawing.Point(33, 263);
            this.networkSettingsLabel.Name = "networkSettingsLabel";
            this.networkSettingsLabel.Size = new System.Drawing.Size(480, 24);
            this.networkSettingsLabel.StaticContentControl = true;
            this.networkSettingsLabel.TabIndex = 145;
            this.networkSettingsLabel.Text = "transparentLabel1";
            this.networkSettingsLabel.TextAlignLocked = false;
            this.networkSettingsLabel.TextColorKey = null;
            this.networkSettingsLabel.TextDatabaseKey = "FormMultiHeadSetupV2.Settings";
            this.networkSettingsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.networkSettingsLabel.TextMargin = 0;
            this.networkSettingsLabel.TextOpacity = ((byte)(255));
            this.networkSettingsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.networkSettingsLabel.TextUseParentText = true;
            this.networkSettingsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // resolveButtonLabel
            // 
            this.resolveButtonLabel.DatabaseKey = "FormMultiHeadSetupV2.Resolve";
            this.resolveButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.resolveButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.resolveButtonLabel.ForeColor = System.Drawing.Color.White;
            this.resolveButtonLabel.IdentifierForControl = null;
            this.resolveButtonLabel.Location = new System.Drawing.Point(892, 671);
            this.resolveButtonLabel.Name = "resolveButtonLabel";
            this.resolveButtonLabel.Size = new System.Drawing.Size(96, 65);
            this.resolveButtonLabel.StaticContentControl = true;
            this.resolveButtonLabel.TabIndex = 147;
            this.resolveButtonLabel.Text = "transparentLabel1";
            this.resolveButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.resolveButtonLabel.TextAlignLocked = false;
            this.resolveButtonLabel.TextColorKey = null;
            this.resolveButtonLabel.TextDatabaseKey = "FormMultiHeadSetupV2.Resolve";
            this.resolveButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.resolveButtonLabel.TextMargin = 0;
            this.resolveButtonLabel.TextOpacity = ((byte)(255));
            this.resolveButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resolveButtonLabel.TextUseParentText = true;
            this.resolveButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ambiguityButton
            // 
            this.ambiguityButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
            this.ambiguityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.ambiguityButton.Hilighted = false;
            this.ambiguityButton.IdentifierForControl = null;
            this.ambiguityButton.Location = new System.Drawing.Point(903, 590);
            this.ambiguityButton.Name = "ambiguityButton";
            this.ambiguityButton.Size = new System.Drawing.Size(79, 79);
            this.ambiguityButton.StaticContentControl = true;
            this.ambiguityButton.TabIndex = 146;
            this.ambiguityButton.Text = null;
            this.ambiguityButton.TextAlignLocked = false;
            this.ambiguityButton.TextColorKey = null;
            this.ambiguityButton.TextDatabaseKey = null;
            this.ambiguityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.ambiguityButton.TextMargin = 0;
            this.ambiguityButton.TextOpacity = ((byte)(255));
            this.ambiguityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ambiguityButton.TextUseParentText = false;
            this.ambiguityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ambiguityButton.Click += new System.EventHandler(this.ambiguityButton_Click);
            // 
            // slotNumberHeader
            // 
            this.slotNumberHeader.DatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
            this.slotNumberHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.slotNumberHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.slotNumberHeader.ForeColor = System.Drawing.Color.White;
            this.slotNumberHeader.IdentifierForControl = null;
            this.slotNumberHeader.Location = new System.Drawing.Point(45, 413);
            this.slotNumberHeader.Name = "slotNumberHeader";
            this.slotNumberHeader.Size = new System.Drawing.Size(100, 45);
            this.slotNumberHeader.StaticContentControl = true;
            this.slotNumberHeader.TabIndex = 148;
            this.slotNumberHeader.Text = "transparentLabel1";
            this.slotNumberHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.slotNumberHeader.TextAlignLocked = false;
            this.slotNumberHeader.TextColorKey = null;
            this.slotNumberHeader.TextDatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
            this.slotNumberHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.slotNumberHeader.TextMargin = 0;
            this.slotNumberHeader.TextOpacity = ((byte)(255));
            this.slotNumberHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slotNumberHeader.TextUseParentText = true;
            this.slotNumberHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // statusHeader
            // 
            this.statusHeader.DatabaseKey = "FormMultiHeadSetupV2.StatusHeader";
            this.statusHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.statusHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.statusHeader.ForeColor = System.Drawing.Color.White;
            this.statusHeader.IdentifierForControl = null;
            this.statusHeader.Location = new System.Drawing.Point(520, 422);
            this.statusHeader.Name = "statusHeader";
            this.statusHeader.Size = new System.Drawing.Size(165, 36);
            this.statusHeader.StaticContentControl = true;
            this.statusHeader.TabIndex = 150;
            this.statusHeader.Text = "transparentLabel1";
            this.statusHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.statusHeader.TextAlignLocked = false;
            this.statusHeader.TextColorKey = null;
            this.statusHeader.TextDatabaseKey = "FormMultiHeadSetupV2.StatusHeader";
            this.statusHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.statusHeader.TextMargin = 0;
            this.statusHeader.TextOpacity = ((byte)(255));
            this.statusHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusHeader.TextUseParentText = true;
            this.statusHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // slotUp
            // 
            this.slotUp.DatabaseKey = "Common.SmallArrowUp";
            this.slotUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.slotUp.Hilighted = false;
            this.slotUp.IdentifierForControl = null;
            this.slotUp.Location = new System.Drawing.Point(687, 461);
            this.slotUp.Name = "slotUp";
            this.slotUp.Size = new System.Drawing.Size(75, 43);
            this.slotUp.StaticContentControl = true;
            this.slotUp.TabIndex = 153;
            this.slotUp.Text = null;
            this.slotUp.TextAlignLocked = false;
            this.slotUp.TextColorKey = null;
            this.slotUp.TextDatabaseKey = null;
            this.slotUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.slotUp.TextMargin = 0;
            this.slotUp.TextOpacity = ((byte)(255));
            this.slotUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slotUp.TextUseParentText = false;
            this.slotUp.Trimming = System.Drawing.StringTrimming.Word;
            this.slotUp.Click += new System.EventHandler(this.slotUp_Click);
            // 
            // slotDown
            // 
            this.slotDown.DatabaseKey = "Common.SmallArrowDown";
            this.slotDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.slotDown.Hilighted = false;
            this.slotDown.IdentifierForControl = null;
            this.slotDown.Location = new System.Drawing.Point(687, 705);
            this.slotDown.Name = "slotDown";
            this.slotDown.Size = new System.Drawing.Size(75, 43);
            this.slotDown.StaticContentControl = true;
            this.slotDown.TabIndex = 152;
            this.slotDown.Text = null;
            this.slotDown.TextAlignLocked = false;
            this.slotDown.TextColorKey = null;
            this.slotDown.TextDatabaseKey = null;
            this.slotDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.slotDown.TextMargin = 0;
            this.slotDown.TextOpacity = ((byte)(255));
            this.slotDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slotDown.TextUseParentText = false;
            this.slotDown.Trimming = System.Drawing.StringTrimming.Word;
            this.slotDown.Click += new System.EventHandler(this.slotDown_Click);
            // 
            // mapBackground
            // 
            this.mapBackground.DatabaseKey = "FormMultiHeadSetupV2.WideMapBackground";
            this.mapBackground.Location = new System.Drawing.Point(33, 461);
            this.mapBackground.Name = "mapBackground";
            this.mapBackground.Size = new System.Drawing.Size(655, 287);
            this.mapBackground.TabIndex = 154;
            // 
            // oldNumberField
            // 
            this.oldNumberField.DatabaseKey = "Edit.TextBackground";
            this.oldNumberField.ForeColor = System.Drawing.Color.White;
            this.oldNumberField.Location = new System.Drawing.Point(304, 335);
            this.oldNumberField.Name = "oldNumberField";
            this.oldNumberField.Size = new System.Drawing.Size(143, 29);
            this.oldNumberField.TabIndex = 155;
            this.oldNumberField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.oldNumberField.TextAlignLocked = false;
            this.oldNumberField.TextColorKey = null;
            this.oldNumberField.TextDatabaseKey = "";
            this.oldNumberField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextMedium;
            this.oldNumberField.TextMargin = 5;
            this.oldNumberField.TextOpacity = ((byte)(255));
            this.oldNumberField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.oldNumberField.TextUseParentText = true;
            // 
            // oldNumberLabel
            // 
            this.oldNumberLabel.DatabaseKey = "FormMultiHeadSetupV2.OldNumber";
            this.oldNumberLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.oldNumberLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VEKeyboardLabel;
            this.oldNumberLabel.ForeColor = System.Drawing.Color.White;
            this.oldNumberLabel.IdentifierForControl = null;
            this.oldNumberLabel.Location = new System.Drawing.Point(304, 281);
            this.oldNumberLabel.Name = "oldNumberLabel";
            this.oldNumberLabel.Size = new System.Drawing.Size(210, 47);
            this.oldNumberLabel.StaticContentControl = true;
            this.oldNumberLabel.TabIndex = 156;
            this.oldNumberLabel.Text = "transparentLabel31";
            this.oldNumberLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.oldNumberLabel.TextAlignLocked = false;
            this.oldNumberLabel.TextColorKey = null;
            this.oldNumberLabel.TextDatabaseKey = "FormMultiHeadSetupV2.OldNumber";
            this.oldNumberLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VEKeyboardLabel;
            this.oldNumberLabel.TextMargin = 0;
            this.oldNumberLabel.TextOpacity = ((byte)(255));
            this.oldNumberLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.oldNumberLabel.TextUseParentText = true;
            this.oldNumberLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Setup.VerticalLine";
            this.imageBox1.Location = new System.Drawing.Point(527, 266);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(3, 138);
            this.imageBox1.TabIndex = 157;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "Common.DividerLine";
            this.imageBox3.Location = new System.Drawing.Point(28, 413);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(649, 3);
            this.imageBox3.TabIndex = 158;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormMultiHeadSetupV2.Name";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(150, 422);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(175, 36);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 159;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormMultiHeadSetupV2.Name";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // manualCheckbox
            // 
            this.manualCheckbox.Checked = false;
            this.manualCheckbox.DatabaseKey = "Common.CheckBox";
            this.manualCheckbox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.manualCheckbox.Hilighted = false;
            this.manualCheckbox.IdentifierForControl = null;
            this.manualCheckbox.Location = new System.Drawing.Point(564, 281);
            this.manualCheckbox.Name = "manualCheckbox";
            this.manualCheckbox.Size = new System.Drawing.Size(79, 79);
            this.manualCheckbox.StaticContentControl = true;
            this.manualCheckbox.TabIndex = 160;
            this.manualCheckbox.Text = null;
            this.manualCheckbox.TextAlignLocked = false;
            this.manualCheckbox.TextColorKey = null;
            this.manualCheckbox.TextDatabaseKey = null;
            this.manualCheckbox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.manualCheckbox.TextMargin = 0;
            this.manualCheckbox.TextOpacity = ((byte)(255));
            this.manualCheckbox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.manualCheckbox.TextUseParentText = false;
            this.manualCheckbox.Trimming = System.Drawing.StringTrimming.Word;
            this.manualCheckbox.Click += new System.EventHandler(this.manualCheckbox_Click);
            // 
            // manualLabel
            // 
            this.manualLabel.DatabaseKey = "FormMultiHeadSetupV2.ManuallyConfigure";
            this.manualLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.manualLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.manualLabel.ForeColor = System.Drawing.Color.White;
            this.manualLabel.IdentifierForControl = null;
            this.manualLabel.Location = new System.Drawing.Point(651, 285);
            this.manualLabel.Name = "manualLabel";
            this.manualLabel.Size = new System.Drawing.Size(121, 71);
            this.manualLabel.StaticContentControl = true;
            this.manualLabel.TabIndex = 161;
            this.manualLabel.Text = "transparentLabel1";
            this.manualLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.manualLabel.TextAlignLocked = false;
            this.manualLabel.TextColorKey = null;
            this.manualLabel.TextDatabaseKey = "FormMultiHeadSetupV2.ManuallyConfigure";
            this.manualLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.manualLabel.TextMargin = 0;
            this.manualLabel.TextOpacity = ((byte)(255));
            this.manualLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.manualLabel.TextUseParentText = true;
            this.manualLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enterNameLabel
            // 
            this.enterNameLabel.DatabaseKey = "FormMultiHeadSetupV2.EnterName";
            this.enterNameLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.enterNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.enterNameLabel.ForeColor = System.Drawing.Color.White;
            this.enterNameLabel.IdentifierForControl = null;
            this.enterNameLabel.Location = new System.Drawing.Point(771, 362);
            this.enterNameLabel.Name = "enterNameLabel";
            this.enterNameLabel.Size = new System.Drawing.Size(96, 46);
            this.enterNameLabel.StaticContentControl = true;
            this.enterNameLabel.TabIndex = 162;
            this.enterNameLabel.Text = "transparentLabel1";
            this.enterNameLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.enterNameLabel.TextAlignLocked = false;
            this.enterNameLabel.TextColorKey = null;
            this.enterNameLabel.TextDatabaseKey = "FormMultiHeadSetupV2.EnterName";
            this.enterNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.enterNameLabel.TextMargin = 0;
            this.enterNameLabel.TextOpacity = ((byte)(255));
            this.enterNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enterNameLabel.TextUseParentText = true;
            this.enterNameLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enterNameButton
            // 
            this.enterNameButton.AutoClickDelay = 5000;
            this.enterNameButton.AutoClickEnabled = true;
            this.enterNameButton.DatabaseKey = "TED.Button";
            this.enterNameButton.Enabled = false;
            this.enterNameButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.enterNameButton.Hilighted = false;
            this.enterNameButton.IdentifierForControl = null;
            this.enterNameButton.Location = new System.Drawing.Point(780, 281);
            this.enterNameButton.Name = "enterNameButton";
            this.enterNameButton.Size = new System.Drawing.Size(79, 79);
            this.enterNameButton.StaticContentControl = true;
            this.enterNameButton.TabIndex = 163;
            this.enterNameButton.Text = null;
            this.enterNameButton.TextAlignLocked = false;
            this.enterNameButton.TextColorKey = null;
            this.enterNameButton.TextDatabaseKey = null;
            this.enterNameButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.enterNameButton.TextMargin = 0;
            this.enterNameButton.TextOpacity = ((byte)(255));
            this.enterNameButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enterNameButton.TextUseParentText = false;
            this.enterNameButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enterNameButton.Click += new System.EventHandler(this.enterNameButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.AutoClickDelay = 5000;
            this.removeButton.AutoClickEnabled = true;
            this.removeButton.DatabaseKey = "Edit.DeleteAllText";
            this.removeButton.Enabled = false;
            this.removeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.removeButton.Hilighted = false;
            this.removeButton.IdentifierForControl = null;
            this.removeButton.Location = new System.Drawing.Point(909, 281);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(79, 79);
            this.removeButton.StaticContentControl = true;
            this.removeButton.TabIndex = 164;
            this.removeButton.Text = null;
            this.removeButton.TextAlignLocked = false;
            this.removeButton.TextColorKey = null;
            this.removeButton.TextDatabaseKey = null;
            this.removeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.removeButton.TextMargin = 0;
            this.removeButton.TextOpacity = ((byte)(255));
            this.removeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.removeButton.TextUseParentText = false;
            this.removeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "FormMultiHeadSetupV2.RemoveName";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(900, 358);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(96, 52);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 165;
            this.transparentLabel2.Text = "transparentLabel1";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "FormMultiHeadSetupV2.RemoveName";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "FormMultiHeadSetupV2.UpperPlatform";
            this.imageBox2.Location = new System.Drawing.Point(10, 80);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(692, 166);
            this.imageBox2.TabIndex = 166;
            // 
            // warningLabel
            // 
            this.warningLabel.DatabaseKey = "FormMultiHeadSetupV2.NotConnected";
            this.warningLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.warningLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.warningLabel.ForeColor = System.Drawing.Color.White;
            this.warningLabel.IdentifierForControl = null;
            this.warningLabel.Location = new System.Drawing.Point(23, 164);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(323, 72);
            this.warningLabel.StaticContentControl = true;
            this.warningLabel.TabIndex = 167;
            this.warningLabel.Text = "transparentLabel1";
            this.warningLabel.TextAlignLocked = false;
            this.warningLabel.TextColorKey = "Common.Color.Red";
            this.warningLabel.TextDatabaseKey = "FormMultiHeadSetupV2.NotConnected";
            this.warningLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.warningLabel.TextMargin = 0;
            this.warningLabel.TextOpacity = ((byte)(255));
            this.warningLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.warningLabel.TextUseParentText = true;
            this.warningLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox4
            // 
            this.imageBox4.DatabaseKey = "Common.DividerLine";
            this.imageBox4.Location = new System.Drawing.Point(676, 413);
            this.imageBox4.Name = "imageBox4";
            this.imageBox4.Size = new System.Drawing.Size(321, 3);
            this.imageBox4.TabIndex = 168;
            // 
            // ipAddressHeader
            // 
            this.ipAddressHeader.DatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
            this.ipAddressHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.ipAddressHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.ipAddressHeader.ForeColor = System.Drawing.Color.White;
            this.ipAddressHeader.IdentifierForControl = null;
            this.ipAddressHeader.Location = new System.Drawing.Point(335, 422);
            this.ipAddressHeader.Name = "ipAddressHeader";
            this.ipAddressHeader.Size = new System.Drawing.Size(175, 36);
            this.ipAddressHeader.StaticContentControl = true;
            this.ipAddressHeader.TabIndex = 149;
            this.ipAddressHeader.Text = "transparentLabel1";
            this.ipAddressHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ipAddressHeader.TextAlignLocked = false;
            this.ipAddressHeader.TextColorKey = null;
            this.ipAddressHeader.TextDatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
            this.ipAddressHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VELanguageLabel;
            this.ipAddressHeader.TextMargin = 0;
            this.ipAddressHeader.TextOpacity = ((byte)(255));
            this.ipAddressHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ipAddressHeader.TextUseParentText = true;
            this.ipAddressHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormMultiHeadSetupV2.DetailDiagnostics";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(892, 525);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(96, 46);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 170;
            this.transparentLabel3.Text = "transparentLabel30";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormMultiHeadSetupV2.DetailDiagnostics";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintIdentificationLabel;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = ((byte)(255));
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // diagnosticsButton
            // 
            this.diagnosticsButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
            this.diagnosticsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.diagnosticsButton.Hilighted = false;
            this.diagnosticsButton.IdentifierForControl = null;
            this.diagnosticsButton.Location = new System.Drawing.Point(903, 443);
            this.diagnosticsButton.Name = "diagnosticsButton";
            this.diagnosticsButton.Size = new System.Drawing.Size(79, 79);
            this.diagnosticsButton.StaticContentControl = true;
            this.diagnosticsButton.TabIndex = 169;
            this.diagnosticsButton.Text = null;
            this.diagnosticsButton.TextAlignLocked = false;
            this.diagnosticsButton.TextColorKey = null;
            this.diagnosticsButton.TextDatabaseKey = null;
            this.diagnosticsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VETextSmall;
            this.diagnosticsButton.TextMargin = 0;
            this.diagnosticsButton.TextOpacity = ((byte)(255));
            this.diagnosticsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.diagnosticsButton.TextUseParentText = false;
            this.diagnosticsButton.Trimming = System.Drawing.StringTrimming.Word;
            this.diagnosticsButton.Click += new System.EventHandler(this.LaunchSecretDebugForm);
            // 
            // FormMultiHeadSetupV2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.diagnosticsButton);
            this.Controls.Add(this.imageBox4);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.joinNetworkLabel);
            this.Controls.Add(this.joinNetworkButton);
            this.Controls.Add(this.shareMyDevicesLabel);
            this.Controls.Add(this.shareMyDevicesCheckbox);
            this.Controls.Add(this.singleKioskLabel);
            this.Controls.Add(this.singleButton);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.enterNameButton);
            this.Controls.Add(this.enterNameLabel);
            this.Controls.Add(this.manualLabel);
            this.Controls.Add(this.manualCheckbox);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.oldNumberLabel);
            this.Controls.Add(this.oldNumberField);
            this.Controls.Add(this.mapBackground);
            this.Controls.Add(this.slotUp);
            this.Controls.Add(this.slotDown);
            this.Controls.Add(this.statusHeader);
            this.Controls.Add(this.ipAddressHeader);
            this.Controls.Add(this.slotNumberHeader);
            this.Controls.Add(this.resolveButtonLabel);
            this.Controls.Add(this.ambiguityButton);
            this.Controls.Add(this.networkSettingsLabel);
            this.Controls.Add(this.groupCodeLabel);
            this.Controls.Add(this.refreshButtonLabel);
            this.Controls.Add(this.testConButton);
            this.Controls.Add(this.clusterKeyButton);
            this.Controls.Add(this.clusterKeyText);
            this.Controls.Add(this.scanNetworkPanel);
            this.Controls.Add(this.setupPanal);
            this.MessageTextKey = "FormMultiHeadSetupV2.Instructions";
            this.Name = "FormMultiHeadSetupV2";
            this.ShowInTaskbar = false;
            this.Text = "FormMultiHeadSetupV2";
            this.Controls.SetChildIndex(this.setupPanal, 0);
            this.Controls.SetChildIndex(this.scanNetworkPanel, 0);
            this.Controls.SetChildIndex(this.clusterKeyText, 0);
            this.Controls.SetChildIndex(this.clusterKeyButton, 0);
            this.Controls.SetChildIndex(this.testConButton, 0);
            this.Controls.SetChildIndex(this.refreshButtonLabel, 0);
            this.Controls.SetChildIndex(this.groupCodeLabel, 0);
            this.Controls.SetChildIndex(this.networkSettingsLabel, 0);
            this.Controls.SetChildIndex(this.ambiguityButton, 0);
            this.Controls.SetChildIndex(this.resolveButtonLabel, 0);
            this.Controls.SetChildIndex(this.slotNumberHeader, 0);
            this.Controls.SetChildIndex(this.ipAddressHeader, 0);
            this.Controls.SetChildIndex(this.statusHeader, 0);
            this.Controls.SetChildIndex(this.slotDown, 0);
            this.Controls.SetChildIndex(this.slotUp, 0);
            this.Controls.SetChildIndex(this.mapBackground, 0);
            this.Controls.SetChildIndex(this.oldNumberField, 0);
            this.Controls.SetChildIndex(this.oldNumberLabel, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.manualCheckbox, 0);
            this.Controls.SetChildIndex(this.manualLabel, 0);
            this.Controls.SetChildIndex(this.enterNameLabel, 0);
            this.Controls.SetChildIndex(this.enterNameButton, 0);
            this.Controls.SetChildIndex(this.removeButton, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.singleButton, 0);
            this.Controls.SetChildIndex(this.singleKioskLabel, 0);
            this.Controls.SetChildIndex(this.shareMyDevicesCheckbox, 0);
            this.Controls.SetChildIndex(this.shareMyDevicesLabel, 0);
            this.Controls.SetChildIndex(this.joinNetworkButton, 0);
            this.Controls.SetChildIndex(this.joinNetworkLabel, 0);
            this.Controls.SetChildIndex(this.warningLabel, 0);
            this.Controls.SetChildIndex(this.imageBox4, 0);
            this.Controls.SetChildIndex(this.diagnosticsButton, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Members


        /// <summary>
        /// Fired off when this particular view is about to be presented.
        /// </summary>
        public void KioskViewActivated()
        {
            // make sure warning isn't showing. We will do this every time we come into this view
            warningLabel.Visible = false;

            // don't highlight anything
            _newSlot = 0;

            // Ensure that the slot labels are built in the UI.
            CreateSlotLabels();

            // make sure controller is initialized
            MyController.EnteringForm();

            // Both values are read after EnteringForm, so they reflect the controller's
            // initialized slot.
            _oldSlotNumber = _newSlot = MyController.SlotNumber;

            // The local slot means single-kiosk mode. Any other value, including 0, checks the
            // networked button instead.
            singleButton.Checked = MyController.SlotNumber == (int)MultiheadHelper.LocalSlot;
            joinNetworkButton.Checked = !singleButton.Checked;
            // Lets the radio group pick up the checked states just assigned.
            _modeButtons.Initialize();

            // Checked only when this kiosk already holds the host slot. When every slot shares its
            // devices, both the box and its label are hidden.
            shareMyDevicesCheckbox.Checked = !MyController.AllSlotsShare && MyController.SlotNumber == (int)MultiheadHelper.HostSlot;
            // The share box can be used only in networked mode and only when the controller says
            // this kiosk can host.
            shareMyDevicesCheckbox.Enabled = !MyController.AllSlotsShare && joinNetworkButton.Checked && MyController.CanIBeAHost;
            shareMyDevicesCheckbox.Visible = !MyController.AllSlotsShare;
            shareMyDevicesLabel.Visible = !MyController.AllSlotsShare;

            // 0 means no slot and is shown as an empty field.
            oldNumberField.Text = (_newSlot > 0) ? _newSlot.ToString() : "";

            // Update forces an immediate repaint of the field.
            clusterKeyText.Text = MyController.GroupCode;
            clusterKeyText.Update();

            // Manual mode always starts off. Its name and remove buttons follow it, so both start
            // disabled.
            manualCheckbox.Checked = false;
            manualCheckbox.Enabled = joinNetworkButton.Checked;
            enterNameButton.Enabled = removeButton.Enabled = manualCheckbox.Checked;
            // Diagnostics are offered only when the controller reports its service module active.
            diagnosticsButton.Enabled = MyController.IsServiceModuleActive;
            _manualSlot = 0;

            // highlight the previously used slot
            if (_newSlot > 0)
            {
                _logger.LogInfo("KVA highlighting current slot {0}", _newSlot);
                // Manual mode is off here, so this sets _newSlot and MyController.SlotNumber to
                // the same value and draws the highlight.
                HighlightSlot(_newSlot);
            }

            // show the resolve test button, disabled until a host is found
            ambiguityButton.Visible = MyController.ShowResolverButton;
            // Stays disabled until UpdateName reports a named host slot.
            ambiguityButton.Enabled = false;

            // show the resolve test button
            resolveButtonLabel.Visible = MyController.ShowResolverButton;

            // set ourself up to get the results of the network scan
            MyController.ValidSlots(new ValidSlotsDel(UpdateValidSlots));
            // Both callbacks are registered before any scan can begin, because the scan started by
            // the timer reports through them.
            MyController.SearchFinished(new SearchFinishedDel(SearchFinished));

            // show warning if we are not connected
            try
            {
                // An IPHelper exception is only logged. The view still opens, but then without the
                // warning state or the status subscription.
                warningLabel.Visible = !IPHelper.GetConnected();
               // This subscription is removed again in disconnect and after a successful save.
               IPHelper.OnStatusChanged += new Velneto.RetailPlatform.Network.IPHelper.StatusChanged(IPHelper_OnStatusChanged);
            }
            catch (Exception e)
            {
                _logger.LogWarn("KioskViewActivated: IPHelper.GetConnected() exception: {0}", e.StackTrace);
            }

            // scan network after picture in fully displayed
            if (joinNetworkButton.Checked)
            {
                // The scan starts 250 ms later from the timer's tick on the UI thread, which lets
                // the form finish drawing first.
                kickoff = new System.Windows.Forms.Timer();
                kickoff.Interval = 250;
                kickoff.Tick += new EventHandler(kickoff_Tick);
                kickoff.Start();
            }
            // or look for previous slot group code
            else
            {
                _logger.LogInfo("Calling KnownGroups");
                // In single mode no scan runs. If the controller knows earlier groups, the first
                // one replaces both the text box and the controller's group code.
                string[] knownGroups = MyController.KnownGroups;
                if (knownGroups != null && knownGroups.Length > 0)
                {
                    _logger.LogInfo("KnownGroups: {0}", string.Join(", ", knownGroups));
                    clusterKeyText.Text = knownGroups[0];
                    clusterKeyText.Update();
                    MyController.GroupCode = knownGroups[0];
                    _logger.LogInfo("Set group code box to {0}",knownGroups[0]);
                }
                _logger.LogInfo("after return from KnownGroups");
            }
        }

        private void IPHelper_OnStatusChanged()
        {
            // The status event may arrive off the UI thread. The handler then calls itself through
            // Invoke, waiting for the UI thread, and returns.
            if (warningLabel.InvokeRequired)
            {
                warningLabel.Invoke(new NoArgsEventHandler(IPHelper_OnStatusChanged));
                return;
            }
            warningLabel.Visible = !IPHelper.GetConnected();
        }

        private void kickoff_Tick(object sender, EventArgs e)
        {
                // Stops and discards the timer on its first tick so each activation starts exactly
                // one scan.
                kickoff.Enabled = false;
                kickoff.Dispose();
                kickoff = null;
                StartScan();
        }

        /// <summary>
        /// Clears the table, rewrites the slot numbers and marks every row Searching. It then hands
        /// three callbacks to the controller, and the rows refill as results arrive.
        /// </summary>
        private void StartScan()
        {
            _scanInProgress = true;
            _arrowTouched = false;
            ResetSlotLabels();
            ShowSlotNumbers();
            // Rows are one-based; column 4 is the status, and TTLChange localizes the key.
            for (int i = 1; (i <= slotLabels.Count); ++i)
            {
                // set status to Searching
                TTLChange(i, 4, "FormMultiHeadSetupV2.Searching");
            }
            // Forgets any host seen in an earlier scan until UpdateName reports one again.
            _thereIsAKioskHost = false;
            MyController.ScanNetwork(
                new MapUpdateIPAddressDel(UpdateIPAddress),
                new MapUpdateStatusDel(UpdateStatus),
                new NameFoundDel(UpdateName));
        }

        private void slotUp_Click(object sender, System.EventArgs e)
        {
            // From here on SearchFinished will not move the selection, even if this click changes
            // nothing.
            _arrowTouched = true;
            if (!manualCheckbox.Checked)
            {
                int slotToHighlight = 0;
                // Reads the flags under the same lock that UpdateValidSlots holds while rewriting
                // them.
                lock (_validSlots)
                {
                    // Example: with _newSlot 2 and a valid flag only at 4, the loop skips 3 and
                    // highlights 4; with none valid above 2 nothing changes.
                    for (int i = _newSlot + 1; i < _validSlots.Length; i++)
                    {
                        if (_validSlots[i])
                        {
                            slotToHighlight = i;
                            break;
                        }
                    }
                }
                if (slotToHighlight != 0)
                {
                    HighlightSlot(slotToHighlight);
                    FixArrows();
                }
            }
            else
            {
                // In manual mode the step is a single slot with no validity check; FixArrows
                // decides when this arrow is enabled.
                HighlightSlot(_manualSlot + 1);
                FixArrows();
            }
        }

        private void slotDown_Click(object sender, System.EventArgs e)
        {
            _arrowTouched = true;
            if (!manualCheckbox.Checked)
            {
                int slotToHighlight = 0;
                lock (_validSlots)
                {
                    // Searches downward and stops before index 0, which is not a slot. Example:
                    // _newSlot 4 with valid flags at 1 and 3 selects 3.
                    for (int i = _newSlot - 1; i > 0; i--)
                    {
                        if (_validSlots[i])
                        {
                            slotToHighlight = i;
                            break;
                        }
                    }
                }
                if (slotToHighlight != 0)
                {
                    HighlightSlot(slotToHighlight);
                    FixArrows();
                }
            }
            else
            {
                // Steps the manual selection down one slot; FixArrows enables this arrow only from
                // the host slot.
                HighlightSlot(_manualSlot - 1);
                FixArrows();
            }
        }

        private void UpdateName(int slot, string name)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call, so the scanning thread does not wait for the UI.
                BeginInvoke(new NameFoundDel(UpdateName), new object[] {slot, name});
                return;
            }
            // Column 2 holds the system name.
            TTLChange(slot, 2, name);
            // A non-empty name in the host slot means a host exists. The resolver is offered only
            // in networked mode and only while this kiosk is not itself sharing as host.
            if (slot == (int)MultiheadHelper.HostSlot && name != null && name.Length > 0)
            {
                _thereIsAKioskHost = true;
                ambiguityButton.Enabled = joinNetworkButton.Checked && !shareMyDevicesCheckbox.Checked;
            }
        }

        private void UpdateIPAddress(int slot, string ipaddress)
        {
            if (this.InvokeRequired)
            {
                // Queued onto the UI thread; the else branch runs when the queued call arrives.
                BeginInvoke(new MapUpdateIPAddressDel(UpdateIPAddress), new object[] {slot, ipaddress});
            }
            else
            {
                // Writes column 3. If the address equals this kiosk's own IP and nothing is
                // selected yet, that row becomes the selection.
                TTLChange(slot, 3, ipaddress);
                if ((MyController.MyIP == ipaddress) && (_newSlot == 0))
                {
                    HighlightSlot(slot);
                }
            }
        }

        private void UpdateStatus(int slot, bool found)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MapUpdateStatusDel(UpdateStatus), new object[] {slot, found});
                return;
            }

            // A found slot reads Found. Otherwise the result depends on whether the row already
            // has a name.
            string foundOrNot = "FormMultiHeadSetupV2.Searching";
            TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot - 1];
            if (found)
            {
                foundOrNot = "FormMultiHeadSetupV2.Found";
            }
            else
            {
                // A slot that is not found and has no real name (the one-space placeholder counts
                // as none) is offered as Available. The DPS slot is the exception and always reads
                // Not Found.
                string systemName = ttl.FieldValues[2];
                if ((systemName.Length <= 1) && (slot != MultiheadHelper.DPSSlot))
                {
                    foundOrNot = "FormMultiHeadSetupV2.Available";
                }
                else
                {
                    foundOrNot = "FormMultiHeadSetupV2.NotFound";
                }
            }
            TTLChange(slot, 4, foundOrNot);
            // While a scan runs, every status update rechecks all rows. When none still shows
            // Searching the scan is treated as over, and named rows that were not found are
            // collected.
            if (_scanInProgress)
            {
                bool stillSearching = false;
                ArrayList missing = new ArrayList();
                for (int i = 0; i < slotLabels.Count; i++)
                {
                    TabularTransparentLabel labelx = (TabularTransparentLabel)slotLabels[i];
                    string[] fields = labelx.FieldValues;
                    string status = fields[4];
                    // Compares localized text, because TTLChange stores the translated string
                    // rather than the key.
                    if (MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.Searching") == status)
                    {
                        _logger.LogDebug("Slot {0} still searching",i+1);
                        stillSearching = true;
                    }
                    else if (MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.NotFound") == status)
                    {
                        // slot had a system name, but is not available now
                        string missingSystem = fields[2];
                        if (missingSystem != null)
                        {
                            // Trimming drops the placeholder space, so unnamed rows are not
                            // collected.
                            string missingSys = missingSystem.Trim();
                            if (missingSys.Length > 0)
                            {
                                _logger.LogDebug("Slot {0} system '{1}' not found",i+1,missingSys);
                                missing.Add(missingSys);
                            }
                        }
                    }
                }
                _logger.LogDebug("stillSearching={0} missing.Count={1}",stillSearching,missing.Count);
                // Clearing the flag once no row is searching makes the removal offer appear at
                // most once per scan.
                _scanInProgress = stillSearching;
                if (!stillSearching && missing.Count > 0)
                {
                    // check with user if missing slots should be deleted from
                    //  plant database
                    string s = MediaSupport.Instance.GetTextStringSubst("FormMultiHeadSetupV2.OfferRemove", new string[]{string.Join(", ",(string[])missing.ToArray(typeof(string)))});
                    // Example: missing systems A and B are joined as "A, B" into the OfferRemove
                    // text, and a yes answer tries to remove each one.
                    if (MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_ALL, s, "Dialog.Background.Alert"))
                    {
                        // remove them
                        bool allRemoved = true;
                        foreach (string system in missing)
                        {
                            // The && short-circuits, so once one removal fails the remaining
                            // systems are not attempted.
                            allRemoved = allRemoved && MyController.RemoveSystem(system);
                        }
                        if (!allRemoved)
                        {
                            // report if there was a problem
                            MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK, "FormMultiHeadSetup.RemoveSlotFailed", "Dialog.Background.Alert");
                        }
                    }
                }
            }
        }

        private void UpdateValidSlots(bool[] slotValid)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new ValidSlotsDel(UpdateValidSlots), new object[] { slotValid });
                return;
            }
            // Holding the lock keeps the arrow handlers from reading a half-copied array.
            lock (_validSlots)
            {
                string str = "UpdateValidSlots\n";
                for (int i = 0; i < slotValid.Length; i++)
                {
                    _validSlots[i] = slotValid[i];
                    str += string.Format("  [{0}] = {1}\n", i, _validSlots[i]);
                }
                _logger.LogDebug(str);
                // If the selected slot is no longer valid, the selection is dropped and the
                // controller is set to slot 0.
                if (_newSlot != 0 && !_validSlots[_newSlot])
                {
                    _logger.LogDebug("UpdateValidSlots unhighlighting slot {0}",_newSlot);
                    UnhighlightSlot(_newSlot);
                    _newSlot = 0;
                    MyController.SlotNumber = _newSlot;
                }
                if (joinNetworkButton.Checked)
                {
                    // In networked mode the share box becomes usable only when the host slot is
                    // valid.
                    shareMyDevicesCheckbox.Enabled = !MyController.AllSlotsShare && _validSlots[MultiheadHelper.HostSlot] && MyController.CanIBeAHost;
                }
                // Unless this kiosk shares as host or all slots share, the host slot is removed
                // from arrow navigation and from automatic selection in SearchFinished.
                if (!shareMyDevicesCheckbox.Checked && !MyController.AllSlotsShare)
                {
                    // don't consider HostSlot as valid in this case
                    _validSlots[MultiheadHelper.HostSlot] = false;
                }
                // Recomputes the arrows against the new flags while the lock is still held.
                FixArrows();
            }
        }

        private void SearchFinished(bool interrupted)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new SearchFinishedDel(SearchFinished), new object[] { interrupted });
                return;
            }
            _logger.LogDebug("SearchFinished({0})",interrupted);
            // The lowest valid slot is selected only when the scan ended normally in networked
            // mode and the user has neither picked a slot nor used the arrows.
            if (!interrupted && !_arrowTouched && (_newSlot == 0) && joinNetworkButton.Checked)
            {
                for (int i = 1; i < _validSlots.Length; i++)
                {
                    if (_validSlots[i])
                    {
                        _logger.LogDebug("SearchFinished highlighting slot {0}",i);
                        HighlightSlot(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Enables each arrow only if a move in that direction exists; in single mode both arrows
        /// stay off.
        /// </summary>
        private void FixArrows()
        {
            bool up = false;
            bool down = false;
            if (!manualCheckbox.Checked)
            {
                if (joinNetworkButton.Checked)
                {
                    // Example: _newSlot 3 with valid slots 1 and 4 enables both arrows. With
                    // _newSlot 0 this loop never runs, so only up can be enabled.
                    for (int i = 1; _validSlots != null && i < _validSlots.Length && i < _newSlot; ++i)
                    {
                        if (_validSlots[i])
                        {
                            down = true;
                            break;
                        }
                    }

                    for (int i = _newSlot + 1; _validSlots != null && i < _validSlots.Length; ++i)
                    {
                        if (_validSlots[i])
                        {
                            up = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                // In manual mode down is offered only while the manual selection is the host slot,
                // and up only while it is the DPS slot.
                down = _manualSlot == (int)MultiheadHelper.HostSlot;
                up = _manualSlot == (int)MultiheadHelper.DPSSlot;
            }
            slotUp.Enabled = up;
            slotDown.Enabled = down;
        }

		/// <summary>
		/// Helper method for updating the value in a slot label.
		/// </summary>
		/// <param name="slot">row to fill in, one based</param>
		/// <param name="field">column to fill in, zero based</param>
		/// <param name="tag">Text to place in table cell</param>
		private void TTLChange( int slot, int field, String tag)
		{
			// slot is one-based and indexes slotLabels directly; field is a column index from 0 to
			// 4.
			TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot-1];

			// update the cell
			string [] fv = ttl.FieldValues;
			// Every value, keys and plain text alike, passes through MediaSupport.GetTextString
			// before it is stored.
			fv[field] = MediaSupport.Instance.GetTextString(tag);
			// Assigning the array back to the property is what hands the edited cell to the label.
			ttl.FieldValues = fv;
			ttl.Update();
			// Rewriting any cell of the selected row applies its highlight again through
			// HighlightSlot.
			if (slot == _newSlot)
			{
				HighlightSlot(slot);
			}
		}
		#endregion

        private void testConButton_Click(object sender, EventArgs e)
        {
            // Stops the current scan and clears the flag before StartScan blanks the table and
            // begins again.
            MyController.StopScan();
            _scanInProgress = false;
            StartScan();
        }

        private void singleButton_Click(object sender, EventArgs e)
        {
            // Switching to single mode stops the scan, disables every networked control, drops
            // both highlights and sets slot 0 with hosting off.
            MyController.StopScan();
            _scanInProgress = false;
            joinNetworkButton.Checked = false;
            shareMyDevicesCheckbox.Enabled = false;
            shareMyDevicesCheckbox.Checked = false;
            ambiguityButton.Enabled = false;
            enterNameButton.Enabled = removeButton.Enabled = manualCheckbox.Enabled = false;
            manualCheckbox.Checked = false;
            // UnhighlightSlot ignores 0, so an empty selection is harmless here.
            UnhighlightSlot(_newSlot);
            UnhighlightSlot(_manualSlot);
            _newSlot = 0;
            MyController.SlotNumber = _newSlot;
            MyController.Hosting = false;
        }

        private void joinNetworkButton_Click(object sender, EventArgs e)
        {
            singleButton.Checked = false;
            // The share box is cleared first, so the resolver button depends only on whether an
            // earlier scan saw a host.
            shareMyDevicesCheckbox.Checked = false;
            shareMyDevicesCheckbox.Enabled = !MyController.AllSlotsShare && MyController.CanIBeAHost;
            ambiguityButton.Enabled = !shareMyDevicesCheckbox.Checked && _thereIsAKioskHost;
            // The chained assignment unchecks manual mode and disables its name and remove buttons
            // together.
            enterNameButton.Enabled = removeButton.Enabled = manualCheckbox.Checked = false;
            manualCheckbox.Enabled =true;
            StartScan();
        }

        private void clusterKeyButton_Click(object sender, EventArgs e)
        {
            // The scan is stopped before the keyboard opens, even if the user then cancels.
            MyController.StopScan();
            _scanInProgress = false;
            
            bool error = false;
            // The keyboard is limited to 3 characters. null means the user cancelled or the
            // keyboard could not be shown.
            string cc = showKeyboard(MyController.GroupCode, 3, true);

            // if Cancel...
            if (cc == null)
            {
                return;
            }

            // check length
            if (cc.Length != 3)
            {
                // Only exactly three characters are accepted.
                error = true;
                MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK, "FormMultiHeadSetup.ClusterKeyLengthWrong", "Dialog.Background.Alert");
            }
            else
            {
                // check letters/digits restriction
                for (int i = 0; i < cc.Length; i++)
                {
                    // Example: "A1B" passes, while "A-B" fails at index 1 and shows a single
                    // message.
                    if (!Char.IsLetterOrDigit(cc, i))
                    {
                        error = true;
                        MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK, "FormMultiHeadSetup.ClusterKeyBadChar", "Dialog.Background.Alert");
                        break;
                    }
                }
            }

            if (!error)
            {
                // A valid code clears the selection and rescans for slots in that group.
                clusterKeyText.Text = cc;
                MyController.GroupCode = cc;
                _newSlot = 0;
                MyController.SlotNumber = 0;
                StartScan();
            }
        }

        private string showKeyboard(string inString, int maxLength, bool required)
        {         
            // Returns the edited text only when the dialog closes with OK. Failures creating or
            // running the keyboard are logged and return null, the same as cancel.
            IKeyboard skb = null;
            string param = null;

            try
            {
                skb = KeyboardFactory.getKeyboardDialog();
            }
            catch (Exception e)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                return null;
            }

            skb.setTextRequired(required);
            skb.setNumberOfLines(1);
            skb.setMaxLineLength(maxLength);
            skb.setLineText(1, "");
            skb.setLineText(2, inString);
            skb.setLineText(3, "");
            skb.setAudioTag(null);

            DialogResult sr;

            try
            {
                sr = skb.doTheDialog(this);
            }
            catch (Exception e)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                // Treated as a non-OK result, so the method returns null.
                sr = DialogResult.Abort;
            }

            if (sr == DialogResult.OK)
            {
                param = skb.getLineText(2);
            }
            return param;
        }


        private void HighlightSlot(int slot)
        {
            // In normal mode the highlight moves to slot and is recorded in _newSlot and the
            // controller. In manual mode only _manualSlot changes, and the controller's slot is
            // left alone.
            if (!manualCheckbox.Checked)
            {
                if (_newSlot != 0)
                {
                    UnhighlightSlot(_newSlot);
                }
                _logger.LogDebug("HighlightSlot({0})",slot);
                _newSlot = slot;
                MyController.SlotNumber = _newSlot;
            }
            else
            {
                if (_manualSlot != 0)
                {
                    UnhighlightSlot(_manualSlot);
                }
                _manualSlot = slot;
            }
            // slot must lie between 1 and the row count.
            TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot - 1];
            ttl.Highlighted = true;
            ttl.Update();
        }

        private void UnhighlightSlot(int slot)
        {
            // Ignores 0 so callers can pass an empty selection.
            if (slot > 0)
            {
                TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot - 1];
                ttl.Highlighted = false;
                ttl.Update();
            }
        }

        #region IKioskActionSettings Members

        /// <summary>
        /// The action button is always shown, with the Done graphic and Save text.
        /// </summary>
        public bool ActionVisible { get { return true; } }

        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }

        public string ActionTextKey { get { return "Navigate.Save"; } }

        /// <summary>
        /// Saving runs in this order: confirmation dialog, slot check, optional satellites warning,
        /// then a please-wait box while File and Printer Sharing is enabled and the controller
        /// saves.
        /// </summary>
        public override void HandleAction()
        {
            // ask if they want to delete printed orders from the queue
            KioskMessageBox kmb = new KioskMessageBox();
            kmb.TextColor = System.Drawing.Color.White;
            kmb.LabelDatabaseKeys = "Common.Yes,Common.No";
            kmb.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            kmb.MessageDatabaseKey = "FormMultiheadSetup.DeleteOrdersWarning";
            kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kmb.ShowDialog();
            kmb.Dispose();
            // user pressed continue
            if (kmb.ButtonPressed == 0){
                // also check if a slot is chozen
                if (_newSlot == 0 && joinNetworkButton.Checked)
                {
                    // Networked mode needs a chosen slot. In single mode no slot check is made.
                    MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK, "FormMultiHeadSetupV2.PickASlot", "Dialog.Background.Alert");
                    return;
                }
                // no errors -- proceed ----
                MyController.SlotNumber = _newSlot;
                // If the controller reports that satellites would break, a no answer abandons the
                // save.
                if (MyController.BreakingSatellites)
                {
                    if (!MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_ALL, 
                        "FormMultiHeadSetup.SatellitesWillNotWork", 
                       "Dialog.Background.Alert"))
                    {
                        return;
                    }
                }
                KioskMessageBox pleaseWait = new KioskMessageBox();
                pleaseWait.MessageDatabaseKey = "Dialog.PleaseWait";
                pleaseWait.BackgroundDatabaseKey = "Dialog.Background.Info";
                // Shown modelessly and repainted at once so it is visible during the blocking
                // save.
                pleaseWait.Show();
                pleaseWait.Visible = true;
                pleaseWait.BringToFront();
                pleaseWait.Update();
                // Turn on File And Printer sharing in case system networking changes
                //  make bindings stale
                _logger.LogInfo("Turning on File and Printer Sharing");
                try
                {
                    // A failure here is only logged, and the save still goes ahead.
                    BindingHelper.FileAndPrinterSharing = true;
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception while turning on File and Printer Sharing: {0}",ex.ToString());
                }
                // Success closes the wait box and drops the status subscription before any
                // message.
                if (MyController.Save())
                {
                    pleaseWait.Dispose();
                    pleaseWait = null;
                    Velneto.RetailPlatform.Network.IPHelper.OnStatusChanged -= new Velneto.RetailPlatform.Network.IPHelper.StatusChanged(IPHelper_OnStatusChanged);

                    if (MyController.RestartRequired)
                    {
                        // notify user that a restart is required and why
                        pleaseWait = new KioskMessageBox();
                        // The local slot gets the single-kiosk restart message; any other slot
                        // gets the networked one with the slot number.
                        if (_newSlot == (int)MultiheadHelper.LocalSlot)
                        {
                            pleaseWait.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.SuccessRestartSingle");
                        }
                        else
                        {
                            pleaseWait.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormMultiHeadSetupV2.SuccessRestart", new string[] { MyController.SlotNumber.ToString() });
                        }
                        pleaseWait.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        pleaseWait.ButtonDatabaseKeys = "Dialog.Button.OK";
                        pleaseWait.LabelDatabaseKeys = "Common.OK";
                        // The restart notice closes by itself after 60 seconds by pressing its
                        // first button, so the restart is not blocked.
                        pleaseWait.AutoDismissSeconds = 60;
                        pleaseWait.AutoDismissButtonIndex = 0;
                        pleaseWait.ShowDialog();
                        pleaseWait.Dispose();
                        pleaseWait = null;

                        // shut down all connections to the plant database so that 
                        // they will be closed when we restart.
                        IEpxConfig epx = new EpxConfigClass();
                        ((IEpxConfigGoByeBye)epx).CloseAllDatabaseConnectionsImmediately();
                        epx = null;

                        // restart the application to complete the settings changes
                        SystemManagementUtils.ShutDown(ShutDownOption.RestartApplication);
                    }
                    else
                    {
                        // notify the user that the save was successful and no reboot
                        // is required.
                        pleaseWait = new KioskMessageBox();
                        pleaseWait.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormMultiHeadSetupV2.SuccessNoRestart", new string[] { MyController.SlotNumber.ToString() });
                        pleaseWait.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        pleaseWait.ButtonDatabaseKeys = "Dialog.Button.OK";
                        pleaseWait.LabelDatabaseKeys = "Common.OK";
                        pleaseWait.ShowDialog();
                        pleaseWait.Dispose();
                        pleaseWait = null;
                    }
                    // The base action runs only after a successful save; on failure the form stays
                    // open with its settings.
                    base.HandleAction();
                }
                else
                {
                    // The wait box is replaced by a failure notice that the user must dismiss.
                    pleaseWait.Dispose();
                    pleaseWait = new KioskMessageBox();
                    pleaseWait.MessageDatabaseKey = "Setup.FailedToSave";
                    pleaseWait.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    pleaseWait.ButtonDatabaseKeys = "Dialog.Button.OK";
                    pleaseWait.LabelDatabaseKeys = "Common.OK";
                    pleaseWait.ShowDialog();
                    pleaseWait.Dispose();
                    pleaseWait = null;
                }
            }
        }

        #endregion

        #region IKioskViewTransition2 Members

        public void KioskViewRemoved()
        {
            // Leaving the view removes the network status subscription made at activation.
            disconnect();
        }

        protected void disconnect()
        {
           // Removing a handler that was never added does nothing, so this is harmless after a
           // save has already unsubscribed.
           Velneto.RetailPlatform.Network.IPHelper.OnStatusChanged -= new Velneto.RetailPlatform.Network.IPHelper.StatusChanged(IPHelper_OnStatusChanged);
        }


        #endregion

        #region SetupKioskFormBase Members

        protected override bool PromptForVerify()
        {
            if (MyController != null)
            {
                // Any running scan is stopped first, then the method reports whether the
                // controller has unsaved changes. With no controller it reports false.
                MyController.StopScan();
                _scanInProgress = false;
                if (MyController.ChangesMade)
                {
                    return true;
                }
                return false;
            }
            return false;

        }

        #endregion

        private void shareMyDevicesCheckbox_Click(object sender, EventArgs e)
        {
            MyController.StopScan();
            _scanInProgress = false;
            // Checking makes this kiosk the host and selects the host slot. Unchecking drops
            // hosting and the selection and rescans.
            if (shareMyDevicesCheckbox.Checked)
            {
                // say no to ResolveAmbiguities
                ambiguityButton.Enabled = false;

                // turn on host mode
                MyController.Hosting = true;

                // highlight host
                HighlightSlot((int)MultiheadHelper.HostSlot);
            }
            else
            {
                // say no to ResolveAmbiguities
                ambiguityButton.Enabled = false;

                // turn off host mode
                MyController.Hosting = false;
 
                // cancel all highlights
                UnhighlightSlot(_newSlot);
                _newSlot = 0;
                MyController.SlotNumber = _newSlot;

                // redo scan
                StartScan();
            }
            // The arrows are updated in both branches to match the new selection.
            FixArrows();
        }

        private void ambiguityButton_Click(object sender, EventArgs e)
        {
            // Stops the scan before the controller opens its resolver.
            MyController.StopScan();
            _scanInProgress = false;
            MyController.LaunchResolver();
        }

        private void LaunchSecretDebugForm(object sender, EventArgs e)
        {
            // Reached from the diagnostics button and from the group-code button's AutoClick
            // event. It stops the scan and navigates to the diagnostics view.
            MyController.StopScan();
            Navigator.Navigate("MultiHeadDiagnostics");
        }

        private void manualCheckbox_Click(object sender, EventArgs e)
        {
            // The name and remove buttons are usable only in manual mode.
            enterNameButton.Enabled = manualCheckbox.Checked;
            removeButton.Enabled = manualCheckbox.Checked;
            if (manualCheckbox.Checked)
            {
                // Entering manual mode hides the scanned highlight and starts the manual cursor at
                // the DPS slot; _newSlot itself is kept.
                UnhighlightSlot(_newSlot);
                HighlightSlot((int)MultiheadHelper.DPSSlot);
            }
            else
            {
                // Leaving manual mode removes the manual highlight and restores the scanned
                // selection, if there is one.
                UnhighlightSlot(_manualSlot);
                if (_newSlot > 0)
                {
                    HighlightSlot(_newSlot);
                }
            }
            FixArrows();
        }

        private void enterNameButton_Click(object sender, EventArgs e)
        {
            // The current name in column 2 of the manual row is the keyboard's starting text, up
            // to 20 characters.
            TabularTransparentLabel tl = (TabularTransparentLabel)slotLabels[_manualSlot - 1];
            string[] fields = tl.FieldValues;
            string currentName = fields[2].Trim();
            string name = showKeyboard(currentName, 20, true);
            if (name != null)
            {
                name = name.Trim();
                // On failure the typed name is still shown, with a blank address and Not Found
                // status, before the error message.
                if (!MyController.SetSystemNameForSlot(_manualSlot, name))
                {
                    TTLChange(_manualSlot, 2, name);
                    TTLChange(_manualSlot, 3, "");
                    TTLChange(_manualSlot, 4, "FormMultiHeadSetupV2.NotFound");
                    MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK, "FormMultiHeadSetup.SetSlotFailed", "Dialog.Background.Alert");
                    return;
                }
                // After a successful name change the group code box is reloaded from the
                // controller, manual mode ends and a rescan starts.
                clusterKeyText.Text = MyController.GroupCode;
                clusterKeyText.Update();
                UnhighlightSlot(_manualSlot);
                manualCheckbox.Checked = false;
                enterNameButton.Enabled = removeButton.Enabled = false;
                StartScan();
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Removes the manual row's slot through the controller. Only on success does it leave
            // manual mode and rescan.
            if (!MyController.RemoveSlot(_manualSlot))
            {
                MultiHeadSupport.Sup.ShowErrorMsg(MsgDlgYesNo.ID_OK, "FormMultiHeadSetup.RemoveSlotFailed", "Dialog.Background.Alert");
                return;
            }
            UnhighlightSlot(_manualSlot);
            manualCheckbox.Checked = false;
            enterNameButton.Enabled = removeButton.Enabled = false;
            StartScan();
        }





        /// <summary>
        /// Everything the view needs from its controller, reached through MyController. Scan
        /// results come back through the delegates below, possibly from another thread.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            bool ChangesMade { get; }
            int NumberOfSlots { get; }
            int SlotNumber { get; set; }
            string GroupCode { get; set; }
            bool Hosting { get; set; }
            bool CanIBeAHost { get; }
            string[] KnownGroups { get; }
            bool IsServiceModuleActive { get; }
            void ScanNetwork(MapUpdateIPAddressDel m1, MapUpdateStatusDel m2, NameFoundDel m3);
            void StopScan();
            void ValidSlots(ValidSlotsDel m1);
            void Reset();
            bool Save();
            bool RestartRequired { get; }
            void LaunchResolver();
            bool SetSystemNameForSlot(int slot, string systemname);
            bool RemoveSlot(int slot);
            bool RemoveSystem(string system);
            bool ShowResolverButton { get; }
            bool AllSlotsShare { get; }
            bool BreakingSatellites { get; }
            void SearchFinished(FormMultiHeadSetupV2.SearchFinishedDel cb);
            string MyIP { get; }
        }
        /// <summary>
        /// The scan callbacks below are given to ScanNetwork, ValidSlots and SearchFinished; each
        /// handler re-posts itself to the UI thread when needed.
        /// </summary>
        public delegate void MapUpdateIPAddressDel(int slot, string ipaddress);
        public delegate void MapUpdateStatusDel(int slot, bool found);
        public delegate void NameFoundDel(int slot, string name);
        /// <summary>
        /// Signature used to invoke IPHelper_OnStatusChanged on the label's thread.
        /// </summary>
        protected delegate void NoArgsEventHandler();
        public delegate void SearchFinishedDel(bool interrupted);
        /// <summary>
        /// The array is indexed by slot number and is copied element by element into _validSlots.
        /// </summary>
        public delegate void ValidSlotsDel(bool[] slotValid);
	}
}
