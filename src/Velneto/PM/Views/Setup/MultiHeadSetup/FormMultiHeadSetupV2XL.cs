/*
 * Runs a full-screen kiosk setup view where a kiosk is set up either as a single unit or as one
 * numbered slot in a networked group sharing a three-character group code. KioskViewActivated
 * builds one table row per slot, reads the current slot and group from the controller, registers
 * the valid-slot and search-finished callbacks, and in network mode starts a scan shortly
 * afterwards. The scan reports names, IP addresses and found/not-found status per slot through
 * callbacks that may arrive off the UI thread, so each one re-posts itself with BeginInvoke before
 * touching rows. The selected slot (_newSlot), the manual-mode slot (_manualSlot) and the per-slot
 * validity array (_validSlots) are the shared state that the arrow buttons, FixArrows and
 * HandleAction all read. HandleAction confirms, checks that a slot was picked, saves through the
 * controller and may restart the machine.
 */
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    using Velneto.PM.CommonForms;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.Views.Keyboards;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.MultiheadHelper;
    using Velneto.RetailPlatform.Network;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormMultiHeadSetupV2XL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskViewTransition3
    {
        /// <summary>
        /// Typed view of the base Controller; null when the controller does not implement
        /// FormMultiHeadSetupV2.IController, which is why PromptForVerify tests it before use.
        /// </summary>
        private FormMultiHeadSetupV2.IController MyController
        {
            get { return Controller as FormMultiHeadSetupV2.IController; }
        }

        private System.ComponentModel.Container components;

        private LoggingHelper _logger;

        private ImageToggleButton singleButton;
        private TransparentLabel singleKioskLabel;
        private TransparentPanel scanNetworkPanel;
        private ImageButtonWithLabel testConButton;
        private ImageToggleButton joinNetworkButton;
        private TransparentLabel joinNetworkLabel;
        private ImageButtonWithLabel shareMyDevicesCheckbox;
        private TransparentLabel networkSettingsLabel;
        private ImageButtonWithLabel ambiguityButton;
        private TransparentLabel slotNumberHeader;
        private TransparentLabel statusHeader;
        private ImageButton slotUp;
        private ImageButton slotDown;
        private TextField clusterKeyText;
        private ImageButtonWithLabel clusterKeyButton;
        /// <summary>
        /// Slot chosen in network mode and pushed to the controller by HighlightSlot; 0 means no
        /// slot is selected, since slot numbers start at 1.
        /// </summary>
        private int _newSlot;
        /// <summary>
        /// Indexed by slot number, so index 0 is never a real slot; sized to NumberOfSlots in
        /// CreateSlotLabels and filled by UpdateValidSlots. The arrow handlers and UpdateValidSlots
        /// lock on it while reading or writing.
        /// </summary>
        private bool[] _validSlots;
        /// <summary>
        /// Slot highlighted while the manual checkbox is on; it is kept apart from _newSlot so
        /// manual browsing does not change what the controller saves.
        /// </summary>
        private int _manualSlot;
        /// <summary>
        /// One-shot timer created per activation in network mode; kickoff_Tick disposes it and
        /// nulls the field before starting the scan.
        /// </summary>
        private System.Windows.Forms.Timer kickoff;
        /// <summary>
        /// Groups the single and networked radio buttons; AlwaysOneChecked is set in the
        /// constructor.
        /// </summary>
        private RadioGroup _modeButtons;
        /// <summary>
        /// True from StartScan until UpdateStatus sees no row still searching; it gates the
        /// one-time offer to remove missing systems.
        /// </summary>
        private bool _scanInProgress;
        /// <summary>
        /// Set once the host slot reports a non-empty name during the current scan, and cleared by
        /// StartScan.
        /// </summary>
        private bool _thereIsAKioskHost;
        /// <summary>
        /// Set by either arrow button so SearchFinished does not override a choice the user made by
        /// hand.
        /// </summary>
        private bool _arrowTouched;
        private int _oldSlotNumber;

        private ImageBox mapBackground;
        private TransparentLabel groupCodeLabel;
        private TextField oldNumberField;
        private TransparentLabel oldNumberLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox3;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
        private ImageButtonWithLabel manualCheckbox;
        private ImageButtonWithLabel enterNameButton;
        private ImageButtonWithLabel removeButton;
        private TransparentLabel warningLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox4;
        private TransparentLabel ipAddressHeader;
        private ImageButtonWithLabel diagnosticsButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox5;

#region LabelTableStuff
        /// <summary>
        /// Holds one TabularTransparentLabel per slot; entry i is the row for slot i + 1.
        /// </summary>
        protected ArrayList slotLabels;
        /// <summary>
        /// Column widths for the five row fields: a blank margin, slot number, system name, IP
        /// address and status. They add up to 881 pixels, inside the 954-pixel row width taken from
        /// mapBackground.
        /// </summary>
        private int[] tableWidths = new int[] { 16, 140, 250, 260, 215 };
        protected ContentAlignment[] tableAligns = new ContentAlignment[] {
                                                                              ContentAlignment.MiddleLeft,
                                                                              ContentAlignment.MiddleLeft,
                                                                              ContentAlignment.MiddleLeft,
                                                                              ContentAlignment.MiddleLeft,
                                                                              ContentAlignment.MiddleLeft};
        /// <summary>
        /// Blank starting text for each of the five fields; ResetSlotLabels assigns it again to
        /// clear every row.
        /// </summary>
        protected string[] tableValues = new string[] {" ", " ", " ", " ", " "};
#endregion

        public FormMultiHeadSetupV2XL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            _logger = new LoggingHelper("FormMultiHeadSetupV2");
            // Built after InitializeComponent because the two toggle buttons it groups must
            // already exist.
            _modeButtons = new RadioGroup(new ImageToggleButton[] { singleButton, joinNetworkButton });
            _modeButtons.AlwaysOneChecked = true;
         }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed disposal releases the designer container; the base class is always
            // called last.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the slot rows on first activation and only clears them on later ones, so the rows
        /// are created once per form instance.
        /// </summary>
        private void CreateSlotLabels()
        {
            if (slotLabels == null)
            {
                // One row fewer than NumberOfSlots is built, while _validSlots below gets limit +
                // 1 entries so it can be indexed directly by slot numbers 1..limit.
                int limit = MyController.NumberOfSlots - 1;
                for (int i = 0; i < limit; i++)
                {
                    TabularTransparentLabel ttl = new TabularTransparentLabel();
                    ttl.FieldAlignments = tableAligns;
                    ttl.FieldWidths = tableWidths;
                    ttl.Left = mapBackground.Left+1;
                    ttl.Width = mapBackground.Width-1;
                    ttl.Height = 33;
                    ttl.Text = " ";
                    ttl.TextColorKey = slotNumberHeader.TextColorKey;
                    ttl.TextFontCategory = slotNumberHeader.TextFontCategory;
                    ttl.Visible = true;
                    ttl.Name = "slotLabel" + i;
                    // Rows stack upward from the bottom of the map: mapBackground bottom is 494 +
                    // 499 = 993, so slot 1 (i = 0) sits at 993 - 2 - 33 = 958 and slot 2 at 925.
                    ttl.Top = mapBackground.Bottom - 2 - (i + 1)*ttl.Height ;
                    // I hate this ordering - the setting of the field values expects the fields to have been
                    // declared and initialized.
                    ttl.FieldValues = tableValues;
                    ttl.HighlightColorKey = "FormMultiHeadSetupV2.Highlight";
                    // Needed because the list is only created when the first row is added.
                    if (slotLabels == null)
                    {
                        slotLabels = new ArrayList();
                    }
                    slotLabels.Add(ttl);
                    this.Controls.Add(ttl);
                    ttl.BringToFront();
                    ttl.Update();
                }
                _validSlots = new bool[limit + 1];
            }
            else
            {
                // On later activations the existing rows are reused, so clearing them and
                // restoring the slot-number column brings them back to their initial look.
                ResetSlotLabels();
                ShowSlotNumbers();
            }
        }

        /// <summary>
        /// Blanks every field and drops the highlight on every row; slotLabels must already exist.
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

        /// <summary>
        /// Fills column 1 of each row. The host and DPS slots get a localized word instead of a
        /// number, and because tag starts empty the format yields that word with a leading space.
        /// </summary>
        private void ShowSlotNumbers()
        {
            for (int i = 0; i < slotLabels.Count; i++)
            {
                uint slot = (uint)(i + 1);
                string tag = "";
                if (slot == MultiheadHelper.HostSlot)
                {
                    tag = string.Format("{0} {1}", tag, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.Host"));
                }
                else if (slot == MultiheadHelper.DPSSlot)
                {
                    tag = string.Format("{0} {1}", tag, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.APEX"));
                }
                else
                {
                    tag = string.Format("{0}", slot);
                }
                // Goes through TTLChange, which passes every value through MediaSupport text
                // lookup before storing it.
                TTLChange(i + 1, 1, tag);
            }
        }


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
            this.scanNetworkPanel = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.clusterKeyText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.clusterKeyButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.testConButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.groupCodeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.shareMyDevicesCheckbox = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.networkSettingsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ambiguityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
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
            this.manualCheckbox = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.enterNameButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.removeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.warningLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ipAddressHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.diagnosticsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox5 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // joinNetworkButton
            // 
            this.joinNetworkButton.Checked = false;
            this.joinNetworkButton.DatabaseKey = "Common.Radio";
            this.joinNetworkButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_9POINT;
            this.joinNetworkButton.Hilighted = false;
            this.joinNetworkButton.IdentifierForControl = null;
            this.joinNetworkButton.Location = new System.Drawing.Point(369, 89);
            this.joinNetworkButton.Name = "joinNetworkButton";
            this.joinNetworkButton.SecureLogging = false;
            this.joinNetworkButton.Size = new System.Drawing.Size(62, 62);
            this.joinNetworkButton.StaticContentControl = true;
            this.joinNetworkButton.TabIndex = 86;
            this.joinNetworkButton.Text = null;
            this.joinNetworkButton.TextAlignLocked = false;
            this.joinNetworkButton.TextColorKey = null;
            this.joinNetworkButton.TextDatabaseKey = null;
            this.joinNetworkButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_9POINT;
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
            this.singleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_9POINT;
            this.singleButton.Hilighted = false;
            this.singleButton.IdentifierForControl = null;
            this.singleButton.Location = new System.Drawing.Point(26, 91);
            this.singleButton.Name = "singleButton";
            this.singleButton.SecureLogging = false;
            this.singleButton.Size = new System.Drawing.Size(62, 62);
            this.singleButton.StaticContentControl = true;
            this.singleButton.TabIndex = 85;
            this.singleButton.Text = null;
            this.singleButton.TextAlignLocked = false;
            this.singleButton.TextColorKey = null;
            this.singleButton.TextDatabaseKey = null;
            this.singleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_9POINT;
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
            this.joinNetworkLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.joinNetworkLabel.ForeColor = System.Drawing.Color.White;
            this.joinNetworkLabel.IdentifierForControl = null;
            this.joinNetworkLabel.Location = new System.Drawing.Point(449, 91);
            this.joinNetworkLabel.Name = "joinNetworkLabel";
            this.joinNetworkLabel.Size = new System.Drawing.Size(278, 73);
            this.joinNetworkLabel.StaticContentControl = true;
            this.joinNetworkLabel.TabIndex = 84;
            this.joinNetworkLabel.Text = "Host Kiosk";
            this.joinNetworkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.joinNetworkLabel.TextAlignLocked = false;
            this.joinNetworkLabel.TextColorKey = null;
            this.joinNetworkLabel.TextDatabaseKey = "FormMultiHeadSetupV2.NetworkedKiosk";
            this.joinNetworkLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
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
            this.singleKioskLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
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
            this.singleKioskLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.singleKioskLabel.TextMargin = 0;
            this.singleKioskLabel.TextOpacity = ((byte)(255));
            this.singleKioskLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.singleKioskLabel.TextUseParentText = true;
            this.singleKioskLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // scanNetworkPanel
            // 
            this.scanNetworkPanel.BorderColor = System.Drawing.Color.Yellow;
            this.scanNetworkPanel.BorderRoundedPercent = 0;
            this.scanNetworkPanel.BorderVisible = false;
            this.scanNetworkPanel.BorderWidth = 3F;
            this.scanNetworkPanel.IdentifierForControl = null;
            this.scanNetworkPanel.LocalizedCoordsLanguage = "";
            this.scanNetworkPanel.Location = new System.Drawing.Point(26, 494);
            this.scanNetworkPanel.Name = "scanNetworkPanel";
            this.scanNetworkPanel.Size = new System.Drawing.Size(850, 540);
            this.scanNetworkPanel.StaticContentControl = true;
            this.scanNetworkPanel.TabIndex = 92;
            // 
            // clusterKeyText
            // 
            this.clusterKeyText.CaretBackgroundColor = System.Drawing.Color.White;
            this.clusterKeyText.CaretColor = System.Drawing.Color.Black;
            this.clusterKeyText.CaretHeight = 20;
            this.clusterKeyText.CaretPosition = 0;
            this.clusterKeyText.CaretWidth = 2;
            this.clusterKeyText.DatabaseKey = "Edit.TextBackground";
            this.clusterKeyText.ForeColor = System.Drawing.Color.Black;
            this.clusterKeyText.Location = new System.Drawing.Point(53, 350);
            this.clusterKeyText.Name = "clusterKeyText";
            this.clusterKeyText.Size = new System.Drawing.Size(110, 29);
            this.clusterKeyText.SpaceWidth = 6;
            this.clusterKeyText.TabIndex = 138;
            this.clusterKeyText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.clusterKeyText.TextAlignLocked = false;
            this.clusterKeyText.TextColorKey = "Common.Color.Black";
            this.clusterKeyText.TextDatabaseKey = "";
            this.clusterKeyText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.clusterKeyText.TextMargin = 5;
            this.clusterKeyText.TextOpacity = ((byte)(255));
            this.clusterKeyText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyText.TextUseParentText = true;

			this.clusterKeyButton.AutoClickDelay = 5000;
            this.clusterKeyButton.AutoClickEnabled = true;
            this.clusterKeyButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.clusterKeyButton.Checked = false;
            this.clusterKeyButton.DatabaseKey = "TED.Button";
            this.clusterKeyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_16POINT_BOLD;
            this.clusterKeyButton.Hilighted = false;
            this.clusterKeyButton.IdentifierForControl = null;
            this.clusterKeyButton.Location = new System.Drawing.Point(241, 320);
            this.clusterKeyButton.Name = "clusterKeyButton";
            this.clusterKeyButton.SecureLogging = false;
            this.clusterKeyButton.Size = new System.Drawing.Size(75, 75);
            this.clusterKeyButton.StaticContentControl = true;
            this.clusterKeyButton.TabIndex = 139;
            this.clusterKeyButton.Text = null;
            this.clusterKeyButton.TextAlignLocked = false;
            this.clusterKeyButton.TextColorKey = null;
            this.clusterKeyButton.TextDatabaseKey = null;
            this.clusterKeyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_16POINT_BOLD;
            this.clusterKeyButton.TextImageRelation = System.Windows.Forms.TextImageRelation .ImageAboveText;
            this.clusterKeyButton.TextMargin = 50;
            this.clusterKeyButton.TextOpacity = ((byte)(255));
            this.clusterKeyButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyButton.TextUseParentText = true;
            this.clusterKeyButton.Trimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyButton.AutoClick += new System.EventHandler(this.LaunchSecretDebugForm);
            this.clusterKeyButton.Click += new System.EventHandler(this.clusterKeyButton_Click);
            // 
            // testConButton
            // 
            this.testConButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.testConButton.Checked = false;
            this.testConButton.DatabaseKey = "FormMultiHeadSetup.Refresh";
            this.testConButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.testConButton.Hilighted = false;
            this.testConButton.IdentifierForControl = null;
            this.testConButton.Location = new System.Drawing.Point(1076, 472);
            this.testConButton.Name = "testConButton";
            this.testConButton.SecureLogging = false;
            this.testConButton.Size = new System.Drawing.Size(150, 150);
            this.testConButton.StaticContentControl = true;
            this.testConButton.TabIndex = 140;
            this.testConButton.Text = "transparentLabel30";
            this.testConButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.testConButton.TextAlignLocked = false;
            this.testConButton.TextColorKey = null;
            this.testConButton.TextDatabaseKey = "FormMultiHeadSetupV2.Scan";
            this.testConButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.testConButton.TextImageRelation = System.Windows.Forms.TextImageRelation .ImageAboveText;
            this.testConButton.TextMargin = 0;
            this.testConButton.TextOpacity = ((byte)(255));
            this.testConButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testConButton.TextUseParentText = true;
            this.testConButton.Trimming = System.Drawing.StringTrimming.Word;
            this.testConButton.Click += new System.EventHandler(this.testConButton_Click);
            // 
            // groupCodeLabel
            // 
            this.groupCodeLabel.DatabaseKey = "FormMultiHeadSetupV2.GroupCode";
            this.groupCodeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.groupCodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.groupCodeLabel.ForeColor = System.Drawing.Color.White;
            this.groupCodeLabel.IdentifierForControl = null;
            this.groupCodeLabel.Location = new System.Drawing.Point(30, 295);
            this.groupCodeLabel.Name = "groupCodeLabel";
            this.groupCodeLabel.Size = new System.Drawing.Size(158, 50);
            this.groupCodeLabel.StaticContentControl = true;
            this.groupCodeLabel.TabIndex = 142;
            this.groupCodeLabel.Text = "transparentLabel31";
            this.groupCodeLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.groupCodeLabel.TextAlignLocked = false;
            this.groupCodeLabel.TextColorKey = null;
            this.groupCodeLabel.TextDatabaseKey = "FormMultiHeadSetupV2.GroupCode";
            this.groupCodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.groupCodeLabel.TextMargin = 0;
            this.groupCodeLabel.TextOpacity = ((byte)(255));
            this.groupCodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.groupCodeLabel.TextUseParentText = true;
            this.groupCodeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // shareMyDevicesCheckbox
            // 
            this.shareMyDevicesCheckbox.ButtonClickTogglesHighlight = true;
            this.shareMyDevicesCheckbox.ButtonSize = new System.Drawing.Size(61, 61);
            this.shareMyDevicesCheckbox.Checked = false;
            this.shareMyDevicesCheckbox.DatabaseKey = "Common.CheckBox";
            this.shareMyDevicesCheckbox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.shareMyDevicesCheckbox.Hilighted = false;
            this.shareMyDevicesCheckbox.IdentifierForControl = null;
            this.shareMyDevicesCheckbox.Location = new System.Drawing.Point(367, 162);
            this.shareMyDevicesCheckbox.Name = "shareMyDevicesCheckbox";
            this.shareMyDevicesCheckbox.SecureLogging = false;
            this.shareMyDevicesCheckbox.Size = new System.Drawing.Size(291, 79);
            this.shareMyDevicesCheckbox.StaticContentControl = true;
            this.shareMyDevicesCheckbox.TabIndex = 144;
            this.shareMyDevicesCheckbox.Text = "Tray Sensors in Use";
            this.shareMyDevicesCheckbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.shareMyDevicesCheckbox.TextAlignLocked = false;
            this.shareMyDevicesCheckbox.TextColorKey = null;
            this.shareMyDevicesCheckbox.TextDatabaseKey = "FormMultiHeadSetupV2.ShareDevices";
            this.shareMyDevicesCheckbox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.shareMyDevicesCheckbox.TextImageRelation = System.Windows.Forms.TextImageRelation .ImageBeforeText;
            this.shareMyDevicesCheckbox.TextMargin = 0;
            this.shareMyDevicesCheckbox.TextOpacity = ((byte)(255));
            this.shareMyDevicesCheckbox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.shareMyDevicesCheckbox.TextUseParentText = true;
            this.shareMyDevicesCheckbox.Trimming = System.Drawing.StringTrimming.Word;
            this.shareMyDevicesCheckbox.Click += new System.EventHandler(this.shareMyDevicesCheckbox_Click);
            // 
            // networkSettingsLabel
            // 
            this.networkSettingsLabel.DatabaseKey = "FormMultiHeadSetupV2.Settings";
            this.networkSettingsLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.networkSettingsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.networkSettingsLabel.ForeColor = System.Drawing.Color.White;
            this.networkSettingsLabel.IdentifierForControl = null;
            this.networkSettingsLabel.Location = new System.Drawing.Point(30, 260);
            this.networkSettingsLabel.Name = "networkSettingsLabel";
            this.networkSettingsLabel.Size = new System.Drawing.Size(580, 30);
            this.networkSettingsLabel.StaticContentControl = true;
            this.networkSettingsLabel.TabIndex = 145;
            this.networkSettingsLabel.Text = "transparentLabel1";
            this.networkSettingsLabel.TextAlignLocked = false;
            this.networkSettingsLabel.TextColorKey = null;
            this.networkSettingsLabel.TextDatabaseKey = "FormMultiHeadSetupV2.Settings";
            this.networkSettingsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.networkSettingsLabel.TextMargin = 0;
            this.networkSettingsLabel.TextOpacity = ((byte)(255));
            this.networkSettingsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.networkSettingsLabel.TextUseParentText = true;
            this.networkSettingsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ambiguityButton
            // 
            this.ambiguityButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.ambiguityButton.Checked = false;
            this.ambiguityButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
            this.ambiguityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.ambiguityButton.Hilighted = false;
            this.ambiguityButton.IdentifierForControl = null;
            this.ambiguityButton.Location = new System.Drawing.Point(1243, 716);
            this.ambiguityButton.Name = "ambiguityButton";
            this.ambiguityButton.SecureLogging = false;
            this.ambiguityButton.Size = new System.Drawing.Size(206, 165);
            this.ambiguityButton.StaticContentControl = true;
            this.ambiguityButton.TabIndex = 146;
            this.ambiguityButton.Text = "transparentLabel1";
            this.ambiguityButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ambiguityButton.TextAlignLocked = false;
            this.ambiguityButton.TextColorKey = null;
            this.ambiguityButton.TextDatabaseKey = "FormMultiHeadSetupV2.Resolve";
            this.ambiguityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.ambiguityButton.TextImageRelation = System.Windows.Forms.TextImageRelation .ImageAboveText;
            this.ambiguityButton.TextMargin = 0;
            this.ambiguityButton.TextOpacity = ((byte)(255));
            this.ambiguityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ambiguityButton.TextUseParentText = true;
            this.ambiguityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ambiguityButton.Click += new System.EventHandler(this.ambiguityButton_Click);
            // 
            // slotNumberHeader
            // 
            this.slotNumberHeader.DatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
            this.slotNumberHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.slotNumberHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.slotNumberHeader.ForeColor = System.Drawing.Color.White;
            this.slotNumberHeader.IdentifierForControl = null;
            this.slotNumberHeader.Location = new System.Drawing.Point(44, 422);
            this.slotNumberHeader.Name = "slotNumberHeader";
            this.slotNumberHeader.Size = new System.Drawing.Size(119, 69);
            this.slotNumberHeader.StaticContentControl = true;
            this.slotNumberHeader.TabIndex = 148;
            this.slotNumberHeader.Text = "transparentLabel1";
            this.slotNumberHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.slotNumberHeader.TextAlignLocked = false;
            this.slotNumberHeader.TextColorKey = null;
            this.slotNumberHeader.TextDatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
            this.slotNumberHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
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
            this.statusHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.statusHeader.ForeColor = System.Drawing.Color.White;
            this.statusHeader.IdentifierForControl = null;
            this.statusHeader.Location = new System.Drawing.Point(701, 455);
            this.statusHeader.Name = "statusHeader";
            this.statusHeader.Size = new System.Drawing.Size(165, 36);
            this.statusHeader.StaticContentControl = true;
            this.statusHeader.TabIndex = 150;
            this.statusHeader.Text = "transparentLabel1";
            this.statusHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.statusHeader.TextAlignLocked = false;
            this.statusHeader.TextColorKey = null;
            this.statusHeader.TextDatabaseKey = "FormMultiHeadSetupV2.StatusHeader";
            this.statusHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.statusHeader.TextMargin = 0;
            this.statusHeader.TextOpacity = ((byte)(255));
            this.statusHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusHeader.TextUseParentText = true;
            this.statusHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // slotUp
            // 
            this.slotUp.DatabaseKey = "Common.SmallArrowUp";
            this.slotUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_9POINT;
            this.slotUp.Hilighted = false;
            this.slotUp.IdentifierForControl = null;
            this.slotUp.Location = new System.Drawing.Point(991, 494);
            this.slotUp.Name = "slotUp";
            this.slotUp.SecureLogging = false;
            this.slotUp.Size = new System.Drawing.Size(79, 79);
            this.slotUp.StaticContentControl = true;
            this.slotUp.TabIndex = 153;
            this.slotUp.Text = null;
            this.slotUp.TextAlignLocked = false;
            this.slotUp.TextColorKey = null;
            this.slotUp.TextDatabaseKey = null;
            this.slotUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_9POINT;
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
            this.slotDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_9POINT;
            this.slotDown.Hilighted = false;
            this.slotDown.IdentifierForControl = null;
            this.slotDown.Location = new System.Drawing.Point(991, 944);
            this.slotDown.Name = "slotDown";
            this.slotDown.SecureLogging = false;
            this.slotDown.Size = new System.Drawing.Size(79, 79);
            this.slotDown.StaticContentControl = true;
            this.slotDown.TabIndex = 152;
            this.slotDown.Text = null;
            this.slotDown.TextAlignLocked = false;
            this.slotDown.TextColorKey = null;
            this.slotDown.TextDatabaseKey = null;
            this.slotDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ARIAL_9POINT;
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
            this.mapBackground.IdentifierForControl = "FormMultiHeadSetupV2.WideMapBackground";
            this.mapBackground.Location = new System.Drawing.Point(33, 494);
            this.mapBackground.Name = "mapBackground";
            this.mapBackground.Size = new System.Drawing.Size(955, 499);
            this.mapBackground.StaticContentControl = false;
            this.mapBackground.TabIndex = 154;
            // 
            // oldNumberField
            // 
            this.oldNumberField.CaretBackgroundColor = System.Drawing.Color.White;
            this.oldNumberField.CaretColor = System.Drawing.Color.Black;
            this.oldNumberField.CaretHeight = 20;
            this.oldNumberField.CaretPosition = 0;
            this.oldNumberField.CaretWidth = 2;
            this.oldNumberField.DatabaseKey = "Edit.TextBackground";
            this.oldNumberField.ForeColor = System.Drawing.Color.Black;
            this.oldNumberField.Location = new System.Drawing.Point(451, 350);
            this.oldNumberField.Name = "oldNumberField";
            this.oldNumberField.Size = new System.Drawing.Size(207, 29);
            this.oldNumberField.SpaceWidth = 6;
            this.oldNumberField.TabIndex = 155;
            this.oldNumberField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.oldNumberField.TextAlignLocked = false;
            this.oldNumberField.TextColorKey = "Common.Color.Black";
            this.oldNumberField.TextDatabaseKey = "";
            this.oldNumberField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.oldNumberField.TextMargin = 5;
            this.oldNumberField.TextOpacity = ((byte)(255));
            this.oldNumberField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.oldNumberField.TextUseParentText = true;
            // 
            // oldNumberLabel
            // 
            this.oldNumberLabel.DatabaseKey = "FormMultiHeadSetupV2.OldNumber";
            this.oldNumberLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.oldNumberLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.oldNumberLabel.ForeColor = System.Drawing.Color.White;
            this.oldNumberLabel.IdentifierForControl = null;
            this.oldNumberLabel.Location = new System.Drawing.Point(431, 298);
            this.oldNumberLabel.Name = "oldNumberLabel";
            this.oldNumberLabel.Size = new System.Drawing.Size(247, 47);
            this.oldNumberLabel.StaticContentControl = true;
            this.oldNumberLabel.TabIndex = 156;
            this.oldNumberLabel.Text = "transparentLabel31";
            this.oldNumberLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.oldNumberLabel.TextAlignLocked = false;
            this.oldNumberLabel.TextColorKey = null;
            this.oldNumberLabel.TextDatabaseKey = "FormMultiHeadSetupV2.OldNumber";
            this.oldNumberLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.oldNumberLabel.TextMargin = 0;
            this.oldNumberLabel.TextOpacity = ((byte)(255));
            this.oldNumberLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.oldNumberLabel.TextUseParentText = true;
            this.oldNumberLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Setup.VerticalLine";
            this.imageBox1.IdentifierForControl = "Setup.VerticalLine";
            this.imageBox1.Location = new System.Drawing.Point(724, 260);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(3, 138);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 157;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "Setup.HorizontalLine";
            this.imageBox3.IdentifierForControl = "Setup.HorizontalLine";
            this.imageBox3.Location = new System.Drawing.Point(28, 413);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(650, 3);
            this.imageBox3.StaticContentControl = false;
            this.imageBox3.TabIndex = 158;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormMultiHeadSetupV2.Name";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(187, 455);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(175, 36);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 159;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormMultiHeadSetupV2.Name";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // manualCheckbox
            // 
            this.manualCheckbox.ButtonClickTogglesHighlight = true;
            this.manualCheckbox.ButtonSize = new System.Drawing.Size(61, 61);
            this.manualCheckbox.Checked = false;
            this.manualCheckbox.DatabaseKey = "Common.CheckBox";
            this.manualCheckbox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.manualCheckbox.Hilighted = false;
            this.manualCheckbox.IdentifierForControl = null;
            this.manualCheckbox.Location = new System.Drawing.Point(821, 292);
            this.manualCheckbox.Name = "manualCheckbox";
            this.manualCheckbox.SecureLogging = false;
            this.manualCheckbox.Size = new System.Drawing.Size(221, 79);
            this.manualCheckbox.StaticContentControl = true;
            this.manualCheckbox.TabIndex = 160;
            this.manualCheckbox.Text = "transparentLabel1";
            this.manualCheckbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.manualCheckbox.TextAlignLocked = false;
            this.manualCheckbox.TextColorKey = null;
            this.manualCheckbox.TextDatabaseKey = "FormMultiHeadSetupV2.ManuallyConfigure";
            this.manualCheckbox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.manualCheckbox.TextImageRelation = System.Windows.Forms.TextImageRelation .ImageBeforeText;
            this.manualCheckbox.TextMargin = 0;
            this.manualCheckbox.TextOpacity = ((byte)(255));
            this.manualCheckbox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.manualCheckbox.TextUseParentText = false;
            this.manualCheckbox.Trimming = System.Drawing.StringTrimming.Word;
            this.manualCheckbox.Click += new System.EventHandler(this.manualCheckbox_Click);
            // 
            // enterNameButton
            // 
            this.enterNameButton.AutoClickDelay = 5000;
            this.enterNameButton.AutoClickEnabled = true;
            this.enterNameButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.enterNameButton.Checked = false;
            this.enterNameButton.DatabaseKey = "TED.Button";
            this.enterNameButton.Enabled = false;
            this.enterNameButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.enterNameButton.Hilighted = false;
            this.enterNameButton.IdentifierForControl = null;
            this.enterNameButton.Location = new System.Drawing.Point(1076, 248);
            this.enterNameButton.Name = "enterNameButton";
            this.enterNameButton.SecureLogging = false;
            this.enterNameButton.Size = new System.Drawing.Size(150, 150);
            this.enterNameButton.StaticContentControl = true;
            this.enterNameButton.TabIndex = 163;
            this.enterNameButton.Text = "transparentLabel1";
            this.enterNameButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.enterNameButton.TextAlignLocked = false;
            this.enterNameButton.TextColorKey = null;
            this.enterNameButton.TextDatabaseKey = "FormMultiHeadSetupV2.EnterName";
            this.enterNameButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.enterNameButton.TextImageRelation = System.Windows.Forms.TextImageRelation .ImageAboveText;
            this.enterNameButton.TextMargin = 0;
            this.enterNameButton.TextOpacity = ((byte)(255));
            this.enterNameButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enterNameButton.TextUseParentText = true;
            this.enterNameButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enterNameButton.Click += new System.EventHandler(this.enterNameButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.AutoClickDelay = 5000;
            this.removeButton.AutoClickEnabled = true;
            this.removeButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.removeButton.Checked = false;
            this.removeButton.DatabaseKey = "Edit.DeleteAllText";
            this.removeButton.Enabled = false;
            this.removeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.removeButton.Hilighted = false;
            this.removeButton.IdentifierForControl = null;
            this.removeButton.Location = new System.Drawing.Point(1271, 248);
            this.removeButton.Name = "removeButton";
            this.removeButton.SecureLogging = false;
            this.removeButton.Size = new System.Drawing.Size(150, 150);
            this.removeButton.StaticContentControl = true;
            this.removeButton.TabIndex = 164;
            this.removeButton.Text = "transparentLabel1";
            this.removeButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.removeButton.TextAlignLocked = false;
            this.removeButton.TextColorKey = null;
            this.removeButton.TextDatabaseKey = "FormMultiHeadSetupV2.RemoveName";
            this.removeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.removeButton.TextImageRelation = System.Windows.Forms.TextImageRelation .ImageAboveText;
            this.removeButton.TextMargin = 0;
            this.removeButton.TextOpacity = ((byte)(255));
            this.removeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.removeButton.TextUseParentText = true;
            this.removeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // warningLabel
            // 
            this.warningLabel.DatabaseKey = "FormMultiHeadSetupV2.NotConnected";
            this.warningLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.warningLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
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
            this.warningLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.warningLabel.TextMargin = 0;
            this.warningLabel.TextOpacity = ((byte)(255));
            this.warningLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.warningLabel.TextUseParentText = true;
            this.warningLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox4
            // 
            this.imageBox4.DatabaseKey = "Setup.HorizontalLine";
            this.imageBox4.IdentifierForControl = "Setup.HorizontalLine";
            this.imageBox4.Location = new System.Drawing.Point(780, 413);
            this.imageBox4.Name = "imageBox4";
            this.imageBox4.Size = new System.Drawing.Size(650, 3);
            this.imageBox4.StaticContentControl = false;
            this.imageBox4.TabIndex = 168;
            // 
            // ipAddressHeader
            // 
            this.ipAddressHeader.DatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
            this.ipAddressHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.ipAddressHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.ipAddressHeader.ForeColor = System.Drawing.Color.White;
            this.ipAddressHeader.IdentifierForControl = null;
            this.ipAddressHeader.Location = new System.Drawing.Point(438, 455);
            this.ipAddressHeader.Name = "ipAddressHeader";
            this.ipAddressHeader.Size = new System.Drawing.Size(175, 36);
            this.ipAddressHeader.StaticContentControl = true;
            this.ipAddressHeader.TabIndex = 149;
            this.ipAddressHeader.Text = "transparentLabel1";
            this.ipAddressHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ipAddressHeader.TextAlignLocked = false;
            this.ipAddressHeader.TextColorKey = null;
            this.ipAddressHeader.TextDatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
            this.ipAddressHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.ipAddressHeader.TextMargin = 0;
            this.ipAddressHeader.TextOpacity = ((byte)(255));
            this.ipAddressHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ipAddressHeader.TextUseParentText = true;
            this.ipAddressHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // diagnosticsButton
            // 
            this.diagnosticsButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.diagnosticsButton.Checked = false;
            this.diagnosticsButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
            this.diagnosticsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.diagnosticsButton.Hilighted = false;
            this.diagnosticsButton.IdentifierForControl = null;
            this.diagnosticsButton.Location = new System.Drawing.Point(1271, 472);
            this.diagnosticsButton.Name = "diagnosticsButton";
            this.diagnosticsButton.SecureLogging = false;
            this.diagnosticsButton.Size = new System.Drawing.Size(150, 150);
            this.diagnosticsButton.StaticContentControl = true;
            this.diagnosticsButton.TabIndex = 169;
            this.diagnosticsButton.Text = "transparentLabel30";
            this.diagnosticsButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.diagnosticsButton.TextAlignLocked = false;
            this.diagnosticsButton.TextColorKey = null;
            this.diagnosticsButton.TextDatabaseKey = "FormMultiHeadSetupV2.DetailDiagnostics";
            this.diagnosticsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HEADER_SECONDARY;
            this.diagnosticsButton.TextImageRelation = System.Windows.Forms.TextImageRelation .ImageAboveText;
            this.diagnosticsButton.TextMargin = 0;
            this.diagnosticsButton.TextOpacity = ((byte)(255));
            this.diagnosticsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.diagnosticsButton.TextUseParentText = true;
            this.diagnosticsButton.Trimming = System.Drawing.StringTrimming.Word;
            this.diagnosticsButton.Click += new System.EventHandler(this.LaunchSecretDebugForm);
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "Setup.HorizontalLine";
            this.imageBox2.IdentifierForControl = "Setup.HorizontalLine";
            this.imageBox2.Location = new System.Drawing.Point(28, 239);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(650, 3);
            this.imageBox2.StaticContentControl = false;
            this.imageBox2.TabIndex = 170;
            // 
            // imageBox5
            // 
            this.imageBox5.DatabaseKey = "Setup.HorizontalLine";
            this.imageBox5.IdentifierForControl = "Setup.HorizontalLine";
            this.imageBox5.Location = new System.Drawing.Point(780, 239);
            this.imageBox5.Name = "imageBox5";
            this.imageBox5.Size = new System.Drawing.Size(650, 3);
            this.imageBox5.StaticContentControl = false;
            this.imageBox5.TabIndex = 171;
            // 
            // FormMultiHeadSetupV2XL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.mapBackground);
            this.Controls.Add(this.imageBox5);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.diagnosticsButton);
            this.Controls.Add(this.imageBox4);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.joinNetworkLabel);
            this.Controls.Add(this.joinNetworkButton);
            this.Controls.Add(this.shareMyDevicesCheckbox);
            this.Controls.Add(this.singleKioskLabel);
            this.Controls.Add(this.singleButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.enterNameButton);
            this.Controls.Add(this.manualCheckbox);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.oldNumberLabel);
            this.Controls.Add(this.oldNumberField);
            this.Controls.Add(this.slotUp);
            this.Controls.Add(this.slotDown);
            this.Controls.Add(this.statusHeader);
            this.Controls.Add(this.ipAddressHeader);
            this.Controls.Add(this.slotNumberHeader);
            this.Controls.Add(this.ambiguityButton);
            this.Controls.Add(this.networkSettingsLabel);
            this.Controls.Add(this.groupCodeLabel);
            this.Controls.Add(this.testConButton);
            this.Controls.Add(this.clusterKeyButton);
            this.Controls.Add(this.clusterKeyText);
            this.Controls.Add(this.scanNetworkPanel);
            this.MessageTextKey = "FormMultiHeadSetupV2.Instructions";
            this.Name = "FormMultiHeadSetupV2XL";
            this.ShowInTaskbar = false;
            this.Text = "FormMultiHeadSetupV2";
            this.Controls.SetChildIndex(this.scanNetworkPanel, 0);
            this.Controls.SetChildIndex(this.clusterKeyText, 0);
            this.Controls.SetChildIndex(this.clusterKeyButton, 0);
            this.Controls.SetChildIndex(this.testConButton, 0);
            this.Controls.SetChildIndex(this.groupCodeLabel, 0);
            this.Controls.SetChildIndex(this.networkSettingsLabel, 0);
            this.Controls.SetChildIndex(this.ambiguityButton, 0);
            this.Controls.SetChildIndex(this.slotNumberHeader, 0);
            this.Controls.SetChildIndex(this.ipAddressHeader, 0);
            this.Controls.SetChildIndex(this.statusHeader, 0);
            this.Controls.SetChildIndex(this.slotDown, 0);
            this.Controls.SetChildIndex(this.slotUp, 0);
            this.Controls.SetChildIndex(this.oldNumberField, 0);
            this.Controls.SetChildIndex(this.oldNumberLabel, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.manualCheckbox, 0);
            this.Controls.SetChildIndex(this.enterNameButton, 0);
            this.Controls.SetChildIndex(this.removeButton, 0);
            this.Controls.SetChildIndex(this.singleButton, 0);
            this.Controls.SetChildIndex(this.singleKioskLabel, 0);
            this.Controls.SetChildIndex(this.shareMyDevicesCheckbox, 0);
            this.Controls.SetChildIndex(this.joinNetworkButton, 0);
            this.Controls.SetChildIndex(this.joinNetworkLabel, 0);
            this.Controls.SetChildIndex(this.warningLabel, 0);
            this.Controls.SetChildIndex(this.imageBox4, 0);
            this.Controls.SetChildIndex(this.diagnosticsButton, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.imageBox5, 0);
            this.Controls.SetChildIndex(this.mapBackground, 0);
            this.ResumeLayout(false);

        }
#endregion

        /// <summary>
        /// Called each time the view is shown. The order matters: rows must exist before any
        /// highlight, and the slot number is read only after EnteringForm has prepared the
        /// controller.
        /// </summary>
        public void KioskViewActivated()
        {
            warningLabel.Visible = false; // don't say it yet
            _newSlot = 0; // I'm not any slot in particular... yet
            CreateSlotLabels();
            MyController.EnteringForm();
            // Both the working slot and the slot at entry start from the controller's current
            // value.
            _oldSlotNumber = _newSlot = MyController.SlotNumber;
            // The kiosk counts as single only when its slot equals LocalSlot; any other value,
            // including 0, selects networked mode.
            singleButton.Checked = MyController.SlotNumber == (int)MultiheadHelper.LocalSlot;
            joinNetworkButton.Checked = !singleButton.Checked;
            _modeButtons.Initialize();
            // The share box starts checked only when this kiosk already holds the host slot and
            // not all slots share automatically; when every slot shares it is hidden entirely.
            shareMyDevicesCheckbox.Checked = !MyController.AllSlotsShare && MyController.SlotNumber == (int)MultiheadHelper.HostSlot;
            shareMyDevicesCheckbox.Enabled = (! MyController.AllSlotsShare && joinNetworkButton.Checked && MyController.CanIBeAHost);
            shareMyDevicesCheckbox.Visible = !MyController.AllSlotsShare;
            oldNumberField.Text = (_newSlot > 0) ? _newSlot.ToString() : "";
            clusterKeyText.Text = MyController.GroupCode;
            clusterKeyText.Update();
            manualCheckbox.Checked = false;
            manualCheckbox.Enabled = joinNetworkButton.Checked;
            enterNameButton.Enabled = removeButton.Enabled = manualCheckbox.Checked; // I think this must always be false here.
            diagnosticsButton.Enabled = MyController.IsServiceModuleActive;
            _manualSlot = 0; // No slot at first
				// With a slot already set, its row is shown highlighted straight away;
				// HighlightSlot also writes the same value back to the controller.
				if (_newSlot > 0)
				{
				    _logger.LogInfo("KVA highlighting current slot {0}", _newSlot);
				    HighlightSlot(_newSlot);
				}
            // See FB 20638: Don't allow "solve ambiguities" unless you're the host.
            ambiguityButton.Visible = MyController.ShowResolverButton;
            // See FB 20733: Don't allow the use of the ambiguity resolver at all (after it's removed)
            ambiguityButton.Enabled = false;
            // Registers the callbacks that the controller's scan later uses to report which slots
            // may be chosen and when searching ends.
            MyController.ValidSlots(new FormMultiHeadSetupV2.ValidSlotsDel(UpdateValidSlots));
            MyController.SearchFinished(new FormMultiHeadSetupV2.SearchFinishedDel(SearchFinished));
            try
            {
                // Any exception from the connectivity check or the subscription is only logged, so
                // the view still opens.
                warningLabel.Visible = !IPHelper.GetConnected();
                IPHelper.OnStatusChanged += new IPHelper.StatusChanged(IPHelper_OnStatusChanged);
            }
            catch (Exception e)
            {
                _logger.LogWarn("KioskViewActivated: IPHelper.GetConnected() exception: {0}", e.StackTrace);
            }
            // In network mode the scan is started from a 250 ms timer instead of directly, so it
            // begins after this activation call has returned.
            if (joinNetworkButton.Checked)
            {
                kickoff = new Timer();
                kickoff.Interval = 250;
                kickoff.Tick += new EventHandler(kickoff_Tick);
                kickoff.Start();
            }
            else
            {
                _logger.LogInfo("Calling KnownGroups");
                // In single mode no scan runs; the first known group, if any, is copied into the
                // group code box and into the controller.
                string[] groups = MyController.KnownGroups;
                if (groups != null && groups.Length > 0)
                {
                    _logger.LogInfo("KnownGroups: {0}", string.Join(", ", groups));
                    // until we support multiple groups, we'll just auto-select
                    // the first group.
                    clusterKeyText.Text = groups[0];
                    clusterKeyText.Update();
                    MyController.GroupCode = groups[0];
                    _logger.LogInfo("Set group code box to {0}", groups[0]);
                }
                _logger.LogInfo("after return from KnownGroups");
            }   
        }

        /// <summary>
        /// Parameterless delegate used to re-enter IPHelper_OnStatusChanged on the UI thread.
        /// </summary>
        protected delegate void NoArgsEventHandler();
        
        /// <summary>
        /// Shows or hides the not-connected warning when network status changes. Calls from other
        /// threads are marshalled with a blocking Invoke, then the method runs again on the UI
        /// thread.
        /// </summary>
        private void IPHelper_OnStatusChanged()
        {
            if (warningLabel.InvokeRequired)
            {
                warningLabel.Invoke(new NoArgsEventHandler(IPHelper_OnStatusChanged));
            }
            else
            {    
                warningLabel.Visible = !IPHelper.GetConnected();
            }
        }

        /// <summary>
        /// Disposes the timer on its first tick so the scan starts only once per activation.
        /// </summary>
        private void kickoff_Tick(object sender, EventArgs e)
        {
            kickoff.Enabled = false;
            kickoff.Dispose();
            kickoff = null;
            StartScan();
        }


        #region IKioskActionSettings Members

        /// <summary>
        /// The Save action is always shown; the two keys below choose its graphic and its text.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Navigate.Save"; }
        }
        #endregion

        /// <summary>
        /// Starts a fresh network scan: clears every row, restores slot numbers, sets each status
        /// to Searching and resets the scan flags before handing the three row-update callbacks to
        /// the controller.
        /// </summary>
        private void StartScan()
        {
            _scanInProgress = true;
            // Cleared so SearchFinished may auto-select a slot again after this scan.
            _arrowTouched = false;
            ResetSlotLabels();
            ShowSlotNumbers();
            for (int i = 1; i <= slotLabels.Count; i++)
            {
                TTLChange(i, 4, "FormMultiHeadSetupV2.Searching");
            }
            _thereIsAKioskHost = false;
            MyController.ScanNetwork(new FormMultiHeadSetupV2.MapUpdateIPAddressDel(UpdateIPAddress),
                new FormMultiHeadSetupV2.MapUpdateStatusDel(UpdateStatus), new FormMultiHeadSetupV2.NameFoundDel(UpdateName));
        }

        #region EventHandlers
        /// <summary>
        /// Moves the selection to the next valid slot above the current one. In manual mode it
        /// steps _manualSlot up by one with no validity check, and FixArrows enables this arrow
        /// there only on the DPS slot.
        /// </summary>
        private void slotUp_Click(object sender, EventArgs e)
        {
            _arrowTouched = true;
            if (! manualCheckbox.Checked)
            {
                int newGood = 0;
                bool lp = false;
                try                
                { 
                    System.Threading.Monitor.Enter(_validSlots = _validSlots, ref lp);
                    // Scans upward from just above the current slot. For example, with _newSlot =
                    // 2 and slots 3 and 4 valid only at 4, i = 3 is skipped and newGood becomes 4;
                    // if nothing valid lies above, newGood stays 0 and nothing changes.
                    for (int i = _newSlot + 1; i < _validSlots.Length; i++)
                    {
                        if (_validSlots[i])
                        {
                            newGood = i;
                            break;
                        }
                    }
                } finally { if (lp) System.Threading.Monitor.Exit(_validSlots); }
                if (newGood != 0)
                {
                    HighlightSlot(newGood);
                    FixArrows();
                }
            }
            else
            {
                HighlightSlot(_manualSlot + 1);
                FixArrows();
            }
        }

        /// <summary>
        /// Mirror of slotUp_Click going downward. In manual mode it steps _manualSlot down by one,
        /// and FixArrows enables this arrow there only on the host slot.
        /// </summary>
        private void slotDown_Click(object sender, EventArgs e)
        {
            _arrowTouched = true;
            if (! manualCheckbox.Checked)
            {
                int newGood = 0;

                bool lp = false;
                try                
                { 
                    System.Threading.Monitor.Enter(_validSlots=_validSlots, ref lp);
                    // Stops at 1 because index 0 is not a slot; with _newSlot = 0 the loop does
                    // not run.
                    for (int i = _newSlot - 1; i > 0; i--)
                    {
                        if (_validSlots[i])
                        {
                            newGood = i;
                            break;
                        }
                    }
                } finally { if (lp) System.Threading.Monitor.Exit(_validSlots); }
                if (newGood != 0)
                {
                    HighlightSlot(newGood);
                    FixArrows();
                }
            }
            else
            {
                HighlightSlot(_manualSlot - 1);
                FixArrows();
            }
        }
        /// <summary>
        /// Scan callback for a system name. It may come from a worker thread, so it re-posts itself
        /// asynchronously to the UI thread before writing column 2.
        /// </summary>
        private void UpdateName(int slot, string name)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormMultiHeadSetupV2.NameFoundDel(this.UpdateName), new object[] { slot, name });
            }
            else
            {
                TTLChange(slot, 2, name);
                // A non-empty name on the host slot means a host already exists in the group; the
                // ambiguity button's enabled state follows from that.
                if (slot == (int)MultiheadHelper.HostSlot && name != null && name.Length > 0)
                {
                    _thereIsAKioskHost = true;
                    ambiguityButton.Enabled = joinNetworkButton.Checked && !shareMyDevicesCheckbox.Checked;
                }
            }
        }

        /// <summary>
        /// Scan callback for an IP address, written to column 3. When the address matches this
        /// machine's own and no slot is chosen yet, that slot is selected automatically.
        /// </summary>
        private void UpdateIPAddress(int slot, string ipaddress)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormMultiHeadSetupV2.MapUpdateIPAddressDel(this.UpdateIPAddress), new object[] { slot, ipaddress });
            }
            else
            {
                TTLChange(slot, 3, ipaddress);
                if (MyController.MyIP == ipaddress && _newSlot == 0)
                {
                    HighlightSlot(slot);
                }
            }
        }

        /// <summary>
        /// Scan callback for one slot's presence. It sets the status column and, once every row has
        /// finished searching, offers once to remove systems that were named but not found.
        /// </summary>
        private void UpdateStatus(int slot, bool found)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormMultiHeadSetupV2.MapUpdateStatusDel(this.UpdateStatus), new object[] { slot, found });
            }
            else
            {
                string tag = "FormMultiHeadSetupV2.Searching";
                TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot - 1];

                if (found)
                {
                    tag = "FormMultiHeadSetupV2.Found";
                }
                else
                {
                    // Column 2 still holding the single-space placeholder (length 1 or less) marks
                    // an unused slot, shown as Available; the DPS slot is never shown as
                    // Available, even when empty.
                    string sn = ttl.FieldValues[2];
                    if(sn.Length <= 1 && slot != (int)MultiheadHelper.DPSSlot)
                    {
                        tag = "FormMultiHeadSetupV2.Available";
                    }
                    else
                    {
                        tag = "FormMultiHeadSetupV2.NotFound";
                    }
                }
                TTLChange(slot, 4, tag);
                if (_scanInProgress)
                {                      
                    bool stillSearching = false;
                    ArrayList missing = new ArrayList();
                    // Status cells hold localized text written by TTLChange, so they are compared
                    // against the localized strings, not against the keys.
                    for (int i = 0; i < slotLabels.Count; i++)
                    {
                        TabularTransparentLabel ttl2 = (TabularTransparentLabel)slotLabels[i];
                        string[] fields = ttl2.FieldValues;
                        string um = fields[4];
                        if (MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.Searching") == um)
                        {
                            _logger.LogDebug("Slot {0} still searching", i + 1);
                            stillSearching = true;
                        }
                        else if (MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.NotFound") == um)
                        {
                            if (fields[2] != null)
                            {
                                string sn = fields[2].Trim();
                                if (sn.Length > 0)
                                {
                                    _logger.LogDebug("Slot {0} system '{1}' not found", i + 1, sn);
                                    missing.Add(sn);
                                }
                            }
                        }
                    }
                    _logger.LogDebug("stillSearching={0} missing.Count={1}", stillSearching, missing.Count);
                    // Turning the flag off as soon as no row is still searching makes the removal
                    // offer appear at most once per scan.
                    _scanInProgress = stillSearching;
                    if (!stillSearching && missing.Count > 0)
                    {
                        string message = MediaSupport.Instance.GetTextStringSubst("FormMultiHeadSetupV2.OfferRemove",
                            string.Join(", ", (string[])missing.ToArray(typeof(string))));
                        bool yes = MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MMB_YESNO, message, "Dialog.Background.Alert");
                        if (yes)
                        {
                            bool success = true;
                            foreach (string x in missing)
                            {
                                // The && short-circuits: after the first failed removal, the
                                // remaining systems are not tried, and one error message covers
                                // them all.
                                success = success && MyController.RemoveSystem(x);
                            }
                            if (!success)
                            {
                                MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MMB_OK, "FormMultiHeadSetup.RemoveSlotFailed", "Dialog.Background.Alert");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Controller callback with the allowed slots, copied into _validSlots by index on the UI
        /// thread. slotValid must not be longer than _validSlots, or the copy throws.
        /// </summary>
        private void UpdateValidSlots(bool[] slotValid)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormMultiHeadSetupV2.ValidSlotsDel(this.UpdateValidSlots), new object[] { slotValid });
            }
            else
            {
                bool lp = false;
                try                
                { 
                    System.Threading.Monitor.Enter(_validSlots=_validSlots, ref lp);
                    string logString = "UpdateValidSlots\n";
                    for (int i = 0; i < slotValid.Length; i++)
                    {
                        _validSlots[i] = slotValid[i];
                        logString += i + " " + _validSlots[i] + "\n";
                    }
                    _logger.LogDebug(logString);
                    // If the selected slot just became invalid, it is cleared both on screen and
                    // in the controller.
                    if ((_newSlot != 0) && !_validSlots[_newSlot])
                    {
                        _logger.LogDebug("UpdateValidSlots unhighlighting slot {0}", _newSlot);
                        UnhighlightSlot(_newSlot);
                        _newSlot = 0;
                        MyController.SlotNumber = _newSlot;
                    }
                    if (joinNetworkButton.Checked)
                    {
                        shareMyDevicesCheckbox.Enabled = (!MyController.AllSlotsShare && _validSlots[(int)MultiheadHelper.HostSlot] && MyController.CanIBeAHost);
                    }
                    // Not sharing? Don't allow my slot to be used as a valid host!
                    if (!shareMyDevicesCheckbox.Checked && ! MyController.AllSlotsShare)
                    {
                        // Marking the host slot invalid here keeps the arrows and SearchFinished
                        // from landing on it when this kiosk is not sharing its devices.
                        _validSlots[(int)MultiheadHelper.HostSlot] = false;
                    }
                    FixArrows();
                }
                finally { if (lp) System.Threading.Monitor.Exit(_validSlots=_validSlots);}
            }
        }

        /// <summary>
        /// Called when the controller's search ends. If the scan was not interrupted, the user has
        /// not used the arrows, no slot is chosen and the kiosk is in network mode, the lowest
        /// valid slot is selected; for example, with slots 2 and 3 valid, slot 2 is picked.
        /// </summary>
        private void SearchFinished(bool interrupted)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormMultiHeadSetupV2.SearchFinishedDel(this.SearchFinished), new object[] { interrupted });
            }
            else
            {
                _logger.LogDebug("SearchFinished({0})", interrupted);
                if (!interrupted && !_arrowTouched && _newSlot == 0 && joinNetworkButton.Checked)
                {    
                    for (int x = 1; x < _validSlots.Length; x++)
                    {
                        if (_validSlots[x])
                        {
                            _logger.LogDebug("SearchFinished highlighting slot {0}", x);
                            HighlightSlot(x);
                            break;
                        }
                    }
                }
            }
        }
                
        /// <summary>
        /// Ensure that up and down arrows are okay.
        /// </summary>
        /// <remarks>
        /// Called from a delegate.
        /// </remarks>
        private void FixArrows()
        {
            // Both arrows stay disabled unless a rule below enables them, so single mode leaves
            // them both off.
            bool enableUp = false;
            bool enableDown = false;
            if (! manualCheckbox.Checked)
            {
                if (joinNetworkButton.Checked)
                {
                    // Down is enabled when any valid slot exists below the current one, and up
                    // when any exists above; with _newSlot = 0 only the upward search can succeed.
                    for (int i = 1; _validSlots != null && i < _validSlots.Length && i < _newSlot; i++)
                    {
                        if (_validSlots[i])
                        {
                            enableDown = true;
                            break;
                        }
                    }
                    for (int i = _newSlot + 1; _validSlots != null && i < _validSlots.Length; i++)
                    {
                        if (_validSlots[i])
                        {
                            enableUp = true;
                            break;
                        }
                    }
                }
            }
            else // Make up/down work but be ignored when Save is hit
            {
                // Manual mode lets the arrows move only between the host and DPS slots: down from
                // the host slot, up from the DPS slot.
                enableDown = _manualSlot == (int)MultiheadHelper.HostSlot;
                enableUp = _manualSlot == (int)MultiheadHelper.DPSSlot;
            }
            slotUp.Enabled = enableUp;
            slotDown.Enabled = enableDown;
        }

        /// <summary>
        /// Writes one field of a slot's row. Field 1 is the slot number, 2 the name, 3 the IP
        /// address and 4 the status. The value is looked up as a text key before it is stored, and
        /// slot is 1-based.
        /// </summary>
        private void TTLChange(int slot, int field, string tag)
        {
            TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot - 1];
            string[] values = ttl.FieldValues;
            values[field] = MediaSupport.Instance.GetTextString(tag);
            ttl.FieldValues = values;
            ttl.Update();
            // Redrawing a row can lose its highlight, so the selected row is highlighted again
            // after each change.
            if (slot == _newSlot)
            {
                HighlightSlot(slot);
            }
        }

        /// <summary>
        /// Restarts the scan by hand, stopping any scan still running first.
        /// </summary>
        private void testConButton_Click(object sender, EventArgs e)
        {
            MyController.StopScan();
            _scanInProgress = false;
            StartScan();
        }

        /// <summary>
        /// Switches to single mode: stops scanning, turns off every network-only control, clears
        /// both highlights and tells the controller there is no slot and no hosting.
        /// </summary>
        private void singleButton_Click(object sender, EventArgs e)
        {
            MyController.StopScan();
            _scanInProgress = false;
            joinNetworkButton.Checked = false;
            shareMyDevicesCheckbox.Enabled = shareMyDevicesCheckbox.Checked = false;
            ambiguityButton.Enabled = false;
            enterNameButton.Enabled = removeButton.Enabled = manualCheckbox.Enabled = false;
            manualCheckbox.Checked = false;
            UnhighlightSlot(_newSlot);
            UnhighlightSlot(_manualSlot);
            _newSlot = 0;
            MyController.SlotNumber = _newSlot;
            MyController.Hosting = false;
        }

        /// <summary>
        /// Switches to network mode. Sharing starts unchecked and can be enabled only when this
        /// kiosk may host, then a new scan fills the table.
        /// </summary>
        private void joinNetworkButton_Click(object sender, EventArgs e)
        {
            singleButton.Checked = false;
            shareMyDevicesCheckbox.Checked = false;
            shareMyDevicesCheckbox.Enabled = !MyController.AllSlotsShare && MyController.CanIBeAHost;
            ambiguityButton.Enabled = ! shareMyDevicesCheckbox.Checked && _thereIsAKioskHost;
            enterNameButton.Enabled = removeButton.Enabled = manualCheckbox.Checked = false;
            manualCheckbox.Enabled = true;
            StartScan();
        }

        /// <summary>
        /// Lets the user enter a new group code. Cancelling returns without restarting the stopped
        /// scan. A code is accepted only if it is exactly three letters or digits, so "A1b" passes,
        /// while "A-1" fails at index 1 and "AB" fails on length.
        /// </summary>
        private void clusterKeyButton_Click(object sender, EventArgs e)
        {
            MyController.StopScan();
            _scanInProgress = false;
            string name = showKeyboard(MyController.GroupCode, 3, true);
            if (name == null)
            {
                return;
            }
            bool flag = false;
            if (name.Length != 3)
            {
                flag = true;
                MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MMB_OK, "FormMultiHeadSetup.ClusterKeyLengthWrong", "Dialog.Background.Alert");
            }
            else
            {
                for (int i = 0; i < name.Length; i++)
                {
                    if (!char.IsLetterOrDigit(name, i))
                    {
                        flag = true;
                        MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MMB_OK, "FormMultiHeadSetup.ClusterKeyBadChar", "Dialog.Background.Alert");
                        break;
                    }
                }
            }
            if (!flag)
            {
                clusterKeyText.Text = name;
                MyController.GroupCode = name;
                // A new group makes the old slot meaningless, so the selection is cleared before
                // scanning the new group.
                _newSlot = 0;
                MyController.SlotNumber = 0;
                StartScan();
            }
        }


        /// <summary>
        /// Common method for show keyboard process and settings:
        ///     1) Normal on-screen keyboard
        /// </summary>
        /// <param name="inString"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        private string showKeyboard(string inString, int maxLength, bool required)
        {
            IKeyboard dialogBase = null;

            string name;

            try
            {
                dialogBase = KeyboardFactoryXL.getKeyboardDialog();
            }
            catch (Exception error)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, error.Message);
                return null;
            }

            dialogBase.setTextRequired(required);
            dialogBase.setNumberOfLines(1);
            dialogBase.setMaxLineLength(maxLength);
            dialogBase.setLineText(1, "");
            dialogBase.setLineText(2, inString);
            dialogBase.setLineText(3, "");
            dialogBase.setAudioTag(null);

            DialogResult bob;

            try
            {
                bob = dialogBase.doTheDialog(this);
            }
            catch (Exception error)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, error.Message);
                bob = DialogResult.Abort;
            }
            if (bob == DialogResult.OK)
            {
                name = dialogBase.getLineText(2);
            }
            else
            {
                name = null;
            }

            return name;

        }

        /// <summary>
        /// Selects a row. Outside manual mode it replaces _newSlot and updates the controller; in
        /// manual mode it moves only _manualSlot, which the controller never sees. slot must be
        /// from 1 to the number of rows.
        /// </summary>
        private void HighlightSlot(int slot)
        {
            if (!manualCheckbox.Checked)
            {
                if (_newSlot != 0)
                {
                    UnhighlightSlot(_newSlot);
                }
                _logger.LogDebug("HighlightSlot({0})", slot);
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
            TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot - 1];
            ttl.Highlighted = true;
            ttl.Update();
        }

        /// <summary>
        /// Slot 0 means nothing is selected and is ignored, so callers can pass _newSlot or
        /// _manualSlot unchecked.
        /// </summary>
        private void UnhighlightSlot(int slot)
        {
            if (slot > 0)
            {
                TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[slot - 1];
                ttl.Highlighted = false;
                ttl.Update();
            }
        }
        /// <summary>
        /// Save action. The user must confirm a warning first, and in network mode a slot must be
        /// chosen. The controller then saves, and on success the view either restarts the machine
        /// or just reports the new slot.
        /// </summary>
        public override void HandleAction()
        {
            KioskMessageBoxXL kioskMessageBoxXL = new KioskMessageBoxXL();
            kioskMessageBoxXL.TextColor = System.Drawing.Color.White;
            kioskMessageBoxXL.LabelDatabaseKeys = "Common.Yes,Common.No";
            kioskMessageBoxXL.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            kioskMessageBoxXL.MessageDatabaseKey = "FormMultiheadSetup.DeleteOrdersWarning";
            kioskMessageBoxXL.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kioskMessageBoxXL.ShowDialog();
            kioskMessageBoxXL.Dispose();
            // ButtonPressed 0 is the first button, Continue; any other answer cancels without
            // saving.
            if (kioskMessageBoxXL.ButtonPressed != 0)
            {
                return;
            }
            if (_newSlot == 0 && joinNetworkButton.Checked)
            {
                MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MMB_OK, "FormMultiHeadSetupV2.PickASlot", "Dialog.Background.Alert");
                return;
            }
            // Only _newSlot is saved; a slot picked in manual mode is ignored here.
            MyController.SlotNumber = _newSlot;
            if (MyController.BreakingSatellites)
            {
                bool wantToSave = MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MMB_YESNO, "FormMultiHeadSetup.SatellitesWillNotWork", "Dialog.Background.Alert");
                if (!wantToSave)
                {
                    return;
                }
            }
            PleaseWaitDialogXL pleaseWait = new PleaseWaitDialogXL();
            pleaseWait.SetLabelText("Dialog.PleaseWait");
            pleaseWait.SetLabelFontCategory(TextCategory.MSGDLGMESSAGETEXT);
            pleaseWait.Visible = true;
            pleaseWait.Update();
            _logger.LogInfo("Turning on File and Printer Sharing");
            // A failure to enable file and printer sharing is only logged and does not stop the
            // save.
            try
            {
                RetailPlatform.Network.BindingHelper.FileAndPrinterSharing = true;
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception while turning on File and Printer Sharing: {0}", e.ToString());
            }
            if (MyController.Save())
            {
                pleaseWait.Dispose();
                pleaseWait = null;
                // The status subscription is dropped once saving succeeds, because the view is
                // about to close or the machine to restart.
                IPHelper.OnStatusChanged -= new IPHelper.StatusChanged(IPHelper_OnStatusChanged);
                if (MyController.RestartRequired)
                {
                    kioskMessageBoxXL = new KioskMessageBoxXL();
                    if (_newSlot == (int)MultiheadHelper.LocalSlot)
                    {
                        kioskMessageBoxXL.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.SuccessRestartSingle");
                    }
                    else
                    {
                        kioskMessageBoxXL.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormMultiHeadSetupV2.SuccessRestart", MyController.SlotNumber.ToString());
                    }
                    kioskMessageBoxXL.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    kioskMessageBoxXL.LabelDatabaseKeys = "Common.OK";
                    kioskMessageBoxXL.ButtonDatabaseKeys = "Dialog.Button.OK";
                    // The restart notice closes itself after 60 seconds as if button 0 were
                    // pressed, so the restart goes ahead without anyone at the kiosk.
                    kioskMessageBoxXL.AutoDismissSeconds = 60;
                    kioskMessageBoxXL.AutoDismissButtonIndex = 0;
                    kioskMessageBoxXL.ShowDialog();
                    kioskMessageBoxXL.Dispose();
                    kioskMessageBoxXL = null;
                    // Database connections are closed right before the restart request so nothing
                    // is still holding them.
                    EPXCONFIGLib.IEpxConfig epxconfig = new EPXCONFIGLib.EpxConfigClass();
                    ((EPXCONFIGLib.IEpxConfigGoByeBye)epxconfig).CloseAllDatabaseConnectionsImmediately();
                    epxconfig = null;
                    AppObjects.SystemManagementUtils.ShutDown(AppObjects.ShutDownOption.RESTART_ONLY);
                }
                else
                {
                    kioskMessageBoxXL = new KioskMessageBoxXL();
                    kioskMessageBoxXL.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormMultiHeadSetupV2.SuccessNoRestart", MyController.SlotNumber.ToString());
                    kioskMessageBoxXL.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    kioskMessageBoxXL.LabelDatabaseKeys = "Common.OK";
                    kioskMessageBoxXL.ButtonDatabaseKeys = "Dialog.Button.OK";
                    kioskMessageBoxXL.ShowDialog();
                    kioskMessageBoxXL.Dispose();
                    kioskMessageBoxXL = null;
                }
                // Only a successful save goes on to the base action; after a failure the view
                // stays open with its message.
                base.HandleAction();
            }
            else
            {
                pleaseWait.Dispose();
                pleaseWait = null;
                kioskMessageBoxXL = new KioskMessageBoxXL();
                kioskMessageBoxXL.MessageDatabaseKey = "Setup.FailedToSave";
                kioskMessageBoxXL.BackgroundDatabaseKey = "Dialog.Background.Alert";
                kioskMessageBoxXL.LabelDatabaseKeys = "Common.OK";
                kioskMessageBoxXL.ButtonDatabaseKeys = "Dialog.Button.OK";
                kioskMessageBoxXL.ShowDialog();
                kioskMessageBoxXL.Dispose();
                kioskMessageBoxXL = null;
            }
         }

        #endregion

        /// <summary>
        /// Drops the status subscription when the view is removed. Removing with a new delegate
        /// instance works because delegates compare equal by target and method.
        /// </summary>
        public void KioskViewRemoved()
        {
            disconnect();
        }

        protected void disconnect()
        {
            IPHelper.OnStatusChanged -= new IPHelper.StatusChanged(IPHelper_OnStatusChanged);
        }


        #region IKioskViewTransition3 Members

        /// <summary>
        /// Stops any scan and asks for confirmation only when the controller reports unsaved
        /// changes; with no typed controller there is nothing to verify.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (MyController != null)
            {
                MyController.StopScan();
                _scanInProgress = false;
                if (MyController.ChangesMade)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }    
            else
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// When sharing is switched on, this kiosk becomes the host and takes the host slot without
        /// a new scan. When switched off, hosting is dropped, the selection is cleared and a new
        /// scan runs.
        /// </summary>
        private void shareMyDevicesCheckbox_Click(object sender, EventArgs e)
        {
            MyController.StopScan();
            _scanInProgress = false;
            if (shareMyDevicesCheckbox.Checked)
            {
                ambiguityButton.Enabled = false;
                MyController.Hosting = true;
                HighlightSlot((int)MultiheadHelper.HostSlot);
            }
            else
            {
                ambiguityButton.Enabled = false;
                MyController.Hosting = false;
                UnhighlightSlot(_newSlot);
                _newSlot = 0;
                MyController.SlotNumber = _newSlot;
                StartScan();
            }
            // _validSlots is updated in UpdateValidSlots()
            FixArrows();
        }

        /// <summary>
        /// Stops the scan before handing control to the controller's ambiguity resolver.
        /// </summary>
        private void ambiguityButton_Click(object sender, EventArgs e)
        {
            MyController.StopScan();
            _scanInProgress = false;
            MyController.LaunchResolver();
        }

        /// <summary>
        /// Handles both the diagnostics button's Click and the group code button's AutoClick: it
        /// stops scanning and navigates to the diagnostics view.
        /// </summary>
        private void LaunchSecretDebugForm(object sender, EventArgs e)
        {
            MyController.StopScan();
            Navigator.Navigate("MultiHeadDiagnostics");
        }

        /// <summary>
        /// Turning manual mode on hides the network selection and starts manual browsing on the DPS
        /// slot. _newSlot itself is kept, so turning manual mode off highlights it again.
        /// </summary>
        private void manualCheckbox_Click(object sender, EventArgs e)
        {
            enterNameButton.Enabled = manualCheckbox.Checked;
            removeButton.Enabled = manualCheckbox.Checked;
            if (manualCheckbox.Checked)
            {
                UnhighlightSlot(_newSlot);
                HighlightSlot((int)MultiheadHelper.DPSSlot);
            }
            else
            {
                UnhighlightSlot(_manualSlot);
                if (_newSlot > 0)
                {
                    HighlightSlot(_newSlot);
                }
            }
            FixArrows();
        }

        /// <summary>
        /// Rename a system, or try
        /// </summary>
        private void enterNameButton_Click(object sender, EventArgs e)
        {
            // Works on the row chosen in manual mode, so _manualSlot must be a real slot here.
            TabularTransparentLabel ttl = (TabularTransparentLabel)slotLabels[_manualSlot - 1];
            string[] values = ttl.FieldValues;
            string oldName = values[2].Trim(); // Trim trailing spaces
            string name = showKeyboard(oldName, 20, true);
            if (name != null)
            {
                name = name.Trim();
                // If the controller rejects the name, the row still shows it with a blank address
                // and NotFound status before the error message appears.
                if (!MyController.SetSystemNameForSlot(_manualSlot, name))
                {
                    TTLChange(_manualSlot, 2, name);
                    TTLChange(_manualSlot, 3, "");
                    TTLChange(_manualSlot, 4, "FormMultiHeadSetupV2.NotFound");
                    MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MMB_OK, "FormMultiHeadSetup.SetSlotFailed", "Dialog.Background.Alert");
                }
                else
                {
                    // After a name is accepted the group code box is refreshed from the
                    // controller, manual mode ends and a new scan shows the result.
                    clusterKeyText.Text = MyController.GroupCode;
                    clusterKeyText.Update();
                    UnhighlightSlot(_manualSlot);
                    manualCheckbox.Checked = false;
                    enterNameButton.Enabled = removeButton.Enabled = false;
                    StartScan();
                }
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {

            // On success this leaves manual mode and rescans so the emptied slot is shown again;
            // on failure the row is left unchanged.
            if (!MyController.RemoveSlot(_manualSlot))
            {
                MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.MMB_OK, "FormMultiHeadSetup.RemoveSlotFailed", "Dialog.Background.Alert");
            }
            else
            {
                UnhighlightSlot(_manualSlot);
                manualCheckbox.Checked = false;
                enterNameButton.Enabled = removeButton.Enabled = false;
                StartScan();
            }
        }
    }
}
