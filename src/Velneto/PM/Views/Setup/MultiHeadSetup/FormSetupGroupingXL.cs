/*
 * Drives the kiosk grouping setup screen, where the kiosk is set up either alone or as a member of
 * a group at a chosen slot. KioskViewActivated builds one table row per slot the first time, loads
 * the current group code and slot from the controller, and asks it for the valid slots. In join
 * mode it also starts a network scan. Scan and valid-slot callbacks may arrive off the UI thread;
 * they are re-posted with BeginInvoke and then written into the rows through TTLChange or
 * UpdateValidSlots. The chosen slot lives in _newSlot, and HighlightSlot keeps it in step with the
 * controller's SlotNumber and the proposed label. HandleAction confirms with the user, saves
 * through the controller and may reboot.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using ImageBox = Velneto.RetailPlatform.Gui.WinForm.ImageBox;

using EPXCONFIGLib; //GoByeBye

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    /// <summary>
    /// Summary description for FormSetupGrouping.
    /// </summary>
    public class FormSetupGroupingXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IButtonPlatform
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Uses "as", so it is null when Controller is not a FormSetupGrouping.IController; only
        /// PromptForVerify checks for that.
        /// </summary>
        private FormSetupGrouping.IController MyController { get { return Controller as FormSetupGrouping.IController; } }
        private LoggingHelper _logger;
        /// <summary>
        /// The selected slot, counted from 1 to the row count; 0 means no slot is chosen, which
        /// MakeStateString shows as the single-kiosk state.
        /// </summary>
        private int _newSlot;
        /// <summary>
        /// Indexed by slot number, so it has one more entry than there are rows; entry 0 is written
        /// but no read in this class uses it.
        /// </summary>
        private bool[] _validSlots;
        /// <summary>
        /// One-shot timer, created only in join mode, that starts the first scan just after
        /// activation.
        /// </summary>
        private System.Windows.Forms.Timer kickoff;

        private RadioGroup _modeButtons;
        private TransparentLabel warningLabel;
        private TransparentLabel currentHeader;
        private TransparentLabel proposedHeader;
        private TransparentLabel currentLabel;
        private TransparentLabel proposedLabel;
        private TransparentLabel groupCodeLabel;
        private ImageButtonWithLabel clusterKeyButton;
        private TextField clusterKeyText;
        private TransparentLabel transparentLabel1;
        private ImageBox mapBackground;
        private ImageButton slotUp;
        private ImageButton slotDown;
        private TransparentLabel statusHeader;
        private TransparentLabel ipAddressHeader;
        private TransparentLabel slotNumberHeader;
        private ImageButtonWithLabel testConButton;
        private ImageButtonWithLabel singleButton;
        private ImageButtonWithLabel joinNetworkButton;
        private ImageButtonWithLabel advancedButton;
        private ImageBox horzLine;
        private ImageBox imageBox2;

        /// <summary>
        /// Pixel widths of the five row fields. Field 1 holds the slot number, 2 the name, 3 the
        /// address and 4 the status; nothing here writes field 0.
        /// </summary>
        private int[] tableWidths = new int[] { 16, 140, 250, 260, 215 };
        protected ArrayList slotLabels;
        protected System.Drawing.ContentAlignment[] tableAligns = new System.Drawing.ContentAlignment[] { System.Drawing.ContentAlignment.MiddleLeft, System.Drawing.ContentAlignment.MiddleLeft, System.Drawing.ContentAlignment.MiddleLeft, System.Drawing.ContentAlignment.MiddleLeft, System.Drawing.ContentAlignment.MiddleLeft };
        /// <summary>
        /// Single-space placeholders used to fill and to reset every row's fields.
        /// </summary>
        protected string[] tableValues = new string[] { " ", " ", " ", " ", " " };

        public FormSetupGroupingXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormSetupGrouping");
            // Groups the two mode buttons; the click handlers below also uncheck the other button
            // themselves.
            _modeButtons = new RadioGroup(new ImageToggleButton[] { singleButton, joinNetworkButton });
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

        /// <summary>
        /// On first use, builds the rows and sizes _validSlots. Later calls reuse the rows,
        /// blanking them and writing the slot numbers again.
        /// </summary>
        private void CreateSlotLabels()
        {
            if(slotLabels == null)
            {
                // One row is made for each slot except one. If this is zero or less, no row is
                // added and slotLabels stays null.
                int max = MyController.NumberOfSlots - 1;
                for(int x = 0; x < max; ++x)
                {
                    TabularTransparentLabel l = new TabularTransparentLabel();
                    l.FieldAlignments = this.tableAligns;
                    l.FieldWidths = this.tableWidths;
                    l.Left = this.mapBackground.Left + 1;
                    l.Width = this.mapBackground.Width - 1;
                    l.Height = 33;
                    l.Text = " ";
                    // Rows borrow the slot-number header's colour and font so the table matches
                    // its headers.
                    l.TextColorKey = slotNumberHeader.TextColorKey;
                    l.TextFontCategory = slotNumberHeader.TextFontCategory;
                    l.Visible = true;
                    l.Name = "slotLabel" + x;
                    // Rows stack upward from the map's bottom edge, so slot 1 sits lowest. With
                    // the map at Y 494 and 499 high, its bottom is 993, which puts row 0 at 958
                    // and row 1 at 925.
                    l.Top = this.mapBackground.Bottom - 2 - (x+1) * l.Height;
                    l.FieldValues = this.tableValues;
                    l.HighlightColorKey="FormMultiHeadSetupV2.Highlight";
                    if(slotLabels == null)
                    {
                        slotLabels = new System.Collections.ArrayList();
                    }
                    slotLabels.Add(l);
                    this.Controls.Add(l);
                    l.BringToFront();
                    l.Update();
                }
                // max rows plus the unused entry 0, so slot n maps to _validSlots[n] and to
                // slotLabels[n - 1].
                _validSlots = new bool[max + 1];
            }
            else
            {
                ResetSlotLabels();
                ShowSlotNumbers();
            }
        }
        /// <summary>
        /// Puts the placeholder values back in every row and clears any highlight; it does not
        /// change _newSlot.
        /// </summary>
        private void ResetSlotLabels()
        {
            for(int x = 0; x < slotLabels.Count; x++)
            {
                TabularTransparentLabel l = (TabularTransparentLabel)slotLabels[x];
                l.FieldValues = this.tableValues;
                l.Highlighted = false;
            }
        }
        /// <summary>
        /// Writes each row's label into field 1. The host and DPS slots get their localized names,
        /// and every other slot gets its number.
        /// </summary>
        private void ShowSlotNumbers()
        {
            for(int x = 0; x < slotLabels.Count; ++x)
            {
                uint slot = (uint)(x + 1);
                string numString = "";
                if(slot == MultiheadHelper.HostSlot)
                {
                    // Formatting the empty prefix leaves a leading space before the host text.
                    numString = string.Format("{0} {1}", numString, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.Host"));
                }
                else if(slot == MultiheadHelper.DPSSlot)
                {
                    numString = string.Format("{0} {1}", numString, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.APEX"));
                }
                else
                {
                    numString = string.Format("{0}", slot); 
                }
                TTLChange( x + 1, 1, numString );
            }
        }

        private void InitializeComponent()
        {
            this.warningLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.currentHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.proposedHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.currentLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.proposedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.groupCodeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.clusterKeyButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.clusterKeyText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mapBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.slotUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.slotDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.statusHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ipAddressHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slotNumberHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.testConButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.singleButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.joinNetworkButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.advancedButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.horzLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // warningLabel
            // 
            this.warningLabel.DatabaseKey = "FormMultiHeadSetupV2.NotConnected";
            this.warningLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.warningLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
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
            this.warningLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.warningLabel.TextMargin = 0;
            this.warningLabel.TextOpacity = 255;
            this.warningLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.warningLabel.TextUseParentText = true;
            this.warningLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // currentHeader
            // 
            this.currentHeader.DatabaseKey = "FormSetupGrouping.Current";
            this.currentHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.currentHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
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
            this.currentHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.currentHeader.TextMargin = 0;
            this.currentHeader.TextOpacity = 255;
            this.currentHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.currentHeader.TextUseParentText = true;
            this.currentHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // proposedHeader
            // 
            this.proposedHeader.DatabaseKey = "FormSetupGrouping.Proposed";
            this.proposedHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.proposedHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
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
            this.proposedHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.proposedHeader.TextMargin = 0;
            this.proposedHeader.TextOpacity = 255;
            this.proposedHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.proposedHeader.TextUseParentText = true;
            this.proposedHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // currentLabel
            // 
            this.currentLabel.DatabaseKey = "";
            this.currentLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.currentLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.currentLabel.ForeColor = System.Drawing.Color.White;
            this.currentLabel.IdentifierForControl = null;
            this.currentLabel.Location = new System.Drawing.Point(24, 194);
            this.currentLabel.Name = "currentLabel";
            this.currentLabel.Size = new System.Drawing.Size(315, 24);
            this.currentLabel.StaticContentControl = true;
            this.currentLabel.TabIndex = 171;
            this.currentLabel.Text = "Group ABC, Slot 1";
            this.currentLabel.TextAlignLocked = false;
            this.currentLabel.TextColorKey = null;
            this.currentLabel.TextDatabaseKey = "";
            this.currentLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.currentLabel.TextMargin = 0;
            this.currentLabel.TextOpacity = 255;
            this.currentLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.currentLabel.TextUseParentText = true;
            this.currentLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // proposedLabel
            // 
            this.proposedLabel.DatabaseKey = "";
            this.proposedLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.proposedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.proposedLabel.ForeColor = System.Drawing.Color.White;
            this.proposedLabel.IdentifierForControl = null;
            this.proposedLabel.Location = new System.Drawing.Point(350, 194);
            this.proposedLabel.Name = "proposedLabel";
            this.proposedLabel.Size = new System.Drawing.Size(315, 24);
            this.proposedLabel.StaticContentControl = true;
            this.proposedLabel.TabIndex = 172;
            this.proposedLabel.Text = "Group ABC, Slot 1";
            this.proposedLabel.TextAlignLocked = false;
            this.proposedLabel.TextColorKey = null;
            this.proposedLabel.TextDatabaseKey = "";
            this.proposedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.proposedLabel.TextMargin = 0;
            this.proposedLabel.TextOpacity = 255;
            this.proposedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.proposedLabel.TextUseParentText = true;
            this.proposedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // groupCodeLabel
            // 
            this.groupCodeLabel.DatabaseKey = "FormMultiHeadSetupV2.GroupCode";
            this.groupCodeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.groupCodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.groupCodeLabel.ForeColor = System.Drawing.Color.White;
            this.groupCodeLabel.IdentifierForControl = null;
            this.groupCodeLabel.Location = new System.Drawing.Point(444, 272);
            this.groupCodeLabel.Name = "groupCodeLabel";
            this.groupCodeLabel.Size = new System.Drawing.Size(135, 36);
            this.groupCodeLabel.StaticContentControl = true;
            this.groupCodeLabel.TabIndex = 175;
            this.groupCodeLabel.Text = "transparentLabel31";
            this.groupCodeLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.groupCodeLabel.TextAlignLocked = false;
            this.groupCodeLabel.TextColorKey = null;
            this.groupCodeLabel.TextDatabaseKey = "FormMultiHeadSetupV2.GroupCode";
            this.groupCodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.groupCodeLabel.TextMargin = 0;
            this.groupCodeLabel.TextOpacity = 255;
            this.groupCodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.groupCodeLabel.TextUseParentText = true;
            this.groupCodeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // clusterKeyButton
            // 
            this.clusterKeyButton.AutoClickDelay = 5000;
            this.clusterKeyButton.AutoClickEnabled = true;
            this.clusterKeyButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.clusterKeyButton.Checked = false;
            this.clusterKeyButton.DatabaseKey = "TED.Button";
            this.clusterKeyButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.XXSmall;
            this.clusterKeyButton.Hilighted = false;
            this.clusterKeyButton.IdentifierForControl = null;
            this.clusterKeyButton.Location = new System.Drawing.Point(672, 289);
            this.clusterKeyButton.Name = "clusterKeyButton";
            this.clusterKeyButton.SecureLogging = false;
            this.clusterKeyButton.Size = new System.Drawing.Size(115, 91);
            this.clusterKeyButton.StaticContentControl = true;
            this.clusterKeyButton.TabIndex = 174;
            this.clusterKeyButton.Text = null;
            this.clusterKeyButton.TextAlignLocked = false;
            this.clusterKeyButton.TextColorKey = null;
            this.clusterKeyButton.TextDatabaseKey = null;
            this.clusterKeyButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.XXSmall;
            this.clusterKeyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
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
            this.clusterKeyText.ForeColor = System.Drawing.Color.Black;
            this.clusterKeyText.Location = new System.Drawing.Point(441, 315);
            this.clusterKeyText.Name = "clusterKeyText";
            this.clusterKeyText.Size = new System.Drawing.Size(138, 49);
            this.clusterKeyText.TabIndex = 173;
            this.clusterKeyText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.clusterKeyText.TextAlignLocked = false;
            this.clusterKeyText.TextColorKey = "Common.Color.Black";
            this.clusterKeyText.TextDatabaseKey = "";
            this.clusterKeyText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.clusterKeyText.TextMargin = 5;
            this.clusterKeyText.TextOpacity = 255;
            this.clusterKeyText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.clusterKeyText.TextUseParentText = true;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormMultiHeadSetupV2.Name";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(187, 455);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(175, 36);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 182;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormMultiHeadSetupV2.Name";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mapBackground
            // 
            this.mapBackground.DatabaseKey = "FormMultiHeadSetupV2.WideMapBackground";
            this.mapBackground.IdentifierForControl = "FormMultiHeadSetupV2.WideMapBackground";
            this.mapBackground.Location = new System.Drawing.Point(33, 494);
            this.mapBackground.Name = "mapBackground";
            this.mapBackground.Size = new System.Drawing.Size(955, 499);
            this.mapBackground.StaticContentControl = false;
            this.mapBackground.TabIndex = 181;
            // 
            // slotUp
            // 
            this.slotUp.DatabaseKey = "Common.SmallArrowUp";
            this.slotUp.Enabled = false;
            this.slotUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.XXSmall;
            this.slotUp.Hilighted = false;
            this.slotUp.IdentifierForControl = null;
            this.slotUp.Location = new System.Drawing.Point(1056, 494);
            this.slotUp.Name = "slotUp";
            this.slotUp.SecureLogging = false;
            this.slotUp.Size = new System.Drawing.Size(75, 43);
            this.slotUp.StaticContentControl = true;
            this.slotUp.TabIndex = 180;
            this.slotUp.Text = null;
            this.slotUp.TextAlignLocked = false;
            this.slotUp.TextColorKey = null;
            this.slotUp.TextDatabaseKey = null;
            this.slotUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.XXSmall;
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
            this.slotDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.XXSmall;
            this.slotDown.Hilighted = false;
            this.slotDown.IdentifierForControl = null;
            this.slotDown.Location = new System.Drawing.Point(1056, 937);
            this.slotDown.Name = "slotDown";
            this.slotDown.SecureLogging = false;
            this.slotDown.Size = new System.Drawing.Size(75, 43);
            this.slotDown.StaticContentControl = true;
            this.slotDown.TabIndex = 179;
            this.slotDown.Text = null;
            this.slotDown.TextAlignLocked = false;
            this.slotDown.TextColorKey = null;
            this.slotDown.TextDatabaseKey = null;
            this.slotDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.XXSmall;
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
            this.statusHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.statusHeader.ForeColor = System.Drawing.Color.White;
            this.statusHeader.IdentifierForControl = null;
            this.statusHeader.Location = new System.Drawing.Point(701, 455);
            this.statusHeader.Name = "statusHeader";
            this.statusHeader.Size = new System.Drawing.Size(200, 36);
            this.statusHeader.StaticContentControl = true;
            this.statusHeader.TabIndex = 178;
            this.statusHeader.Text = "transparentLabel1";
            this.statusHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.statusHeader.TextAlignLocked = false;
            this.statusHeader.TextColorKey = null;
            this.statusHeader.TextDatabaseKey = "FormMultiHeadSetupV2.StatusHeader";
            this.statusHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.statusHeader.TextMargin = 0;
            this.statusHeader.TextOpacity = 255;
            this.statusHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusHeader.TextUseParentText = true;
            this.statusHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ipAddressHeader
            // 
            this.ipAddressHeader.DatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
            this.ipAddressHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.ipAddressHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.ipAddressHeader.ForeColor = System.Drawing.Color.White;
            this.ipAddressHeader.IdentifierForControl = null;
            this.ipAddressHeader.Location = new System.Drawing.Point(438, 455);
            this.ipAddressHeader.Name = "ipAddressHeader";
            this.ipAddressHeader.Size = new System.Drawing.Size(175, 36);
            this.ipAddressHeader.StaticContentControl = true;
            this.ipAddressHeader.TabIndex = 177;
            this.ipAddressHeader.Text = "transparentLabel1";
            this.ipAddressHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ipAddressHeader.TextAlignLocked = false;
            this.ipAddressHeader.TextColorKey = null;
            this.ipAddressHeader.TextDatabaseKey = "FormMultiHeadSetupV2.IPAddressHeader";
            this.ipAddressHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.ipAddressHeader.TextMargin = 0;
            this.ipAddressHeader.TextOpacity = 255;
            this.ipAddressHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ipAddressHeader.TextUseParentText = true;
            this.ipAddressHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // slotNumberHeader
            // 
            this.slotNumberHeader.DatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
            this.slotNumberHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.slotNumberHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.slotNumberHeader.ForeColor = System.Drawing.Color.White;
            this.slotNumberHeader.IdentifierForControl = null;
            this.slotNumberHeader.Location = new System.Drawing.Point(44, 422);
            this.slotNumberHeader.Name = "slotNumberHeader";
            this.slotNumberHeader.Size = new System.Drawing.Size(119, 69);
            this.slotNumberHeader.StaticContentControl = true;
            this.slotNumberHeader.TabIndex = 176;
            this.slotNumberHeader.Text = "transparentLabel1";
            this.slotNumberHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.slotNumberHeader.TextAlignLocked = false;
            this.slotNumberHeader.TextColorKey = null;
            this.slotNumberHeader.TextDatabaseKey = "FormMultiHeadSetupV2.SlotNumberHeader";
            this.slotNumberHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.slotNumberHeader.TextMargin = 0;
            this.slotNumberHeader.TextOpacity = 255;
            this.slotNumberHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slotNumberHeader.TextUseParentText = true;
            this.slotNumberHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // testConButton
            // 
            this.testConButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.testConButton.Checked = false;
            this.testConButton.DatabaseKey = "FormMultiHeadSetup.Refresh";
            this.testConButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.testConButton.Hilighted = false;
            this.testConButton.IdentifierForControl = null;
            this.testConButton.Location = new System.Drawing.Point(1645, 302);
            this.testConButton.Name = "testConButton";
            this.testConButton.SecureLogging = false;
            this.testConButton.Size = new System.Drawing.Size(141, 114);
            this.testConButton.StaticContentControl = true;
            this.testConButton.TabIndex = 183;
            this.testConButton.Text = "transparentLabel30";
            this.testConButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.testConButton.TextAlignLocked = false;
            this.testConButton.TextColorKey = null;
            this.testConButton.TextDatabaseKey = "FormMultiHeadSetupV2.Scan";
            this.testConButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.testConButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.testConButton.TextMargin = 0;
            this.testConButton.TextOpacity = 255;
            this.testConButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testConButton.TextUseParentText = true;
            this.testConButton.Trimming = System.Drawing.StringTrimming.Word;
            this.testConButton.Click += new System.EventHandler(this.testConButton_Click);
            // 
            // singleButton
            // 
            this.singleButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.singleButton.Checked = false;
            this.singleButton.DatabaseKey = "Common.Radio";
            this.singleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.singleButton.Hilighted = false;
            this.singleButton.IdentifierForControl = null;
            this.singleButton.Location = new System.Drawing.Point(15, 258);
            this.singleButton.Name = "singleButton";
            this.singleButton.SecureLogging = false;
            this.singleButton.Size = new System.Drawing.Size(379, 62);
            this.singleButton.StaticContentControl = true;
            this.singleButton.TabIndex = 185;
            this.singleButton.Text = "Single Kiosk";
            this.singleButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.singleButton.TextAlignLocked = false;
            this.singleButton.TextColorKey = null;
            this.singleButton.TextDatabaseKey = "FormMultiHeadSetup.SingleKioskLabel";
            this.singleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.singleButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.singleButton.TextMargin = 0;
            this.singleButton.TextOpacity = 255;
            this.singleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.singleButton.TextUseParentText = true;
            this.singleButton.Trimming = System.Drawing.StringTrimming.Word;
            this.singleButton.Click += new System.EventHandler(this.singleButton_Click);
            // 
            // joinNetworkButton
            // 
            this.joinNetworkButton.ButtonSize = new System.Drawing.Size(65, 65);
            this.joinNetworkButton.Checked = false;
            this.joinNetworkButton.DatabaseKey = "Common.Radio";
            this.joinNetworkButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.joinNetworkButton.Hilighted = false;
            this.joinNetworkButton.IdentifierForControl = null;
            this.joinNetworkButton.Location = new System.Drawing.Point(15, 341);
            this.joinNetworkButton.Name = "joinNetworkButton";
            this.joinNetworkButton.SecureLogging = false;
            this.joinNetworkButton.Size = new System.Drawing.Size(379, 62);
            this.joinNetworkButton.StaticContentControl = true;
            this.joinNetworkButton.TabIndex = 187;
            this.joinNetworkButton.Text = "Host Kiosk";
            this.joinNetworkButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.joinNetworkButton.TextAlignLocked = false;
            this.joinNetworkButton.TextColorKey = null;
            this.joinNetworkButton.TextDatabaseKey = "FormMultiHeadSetupV2.NetworkedKiosk";
            this.joinNetworkButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.joinNetworkButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.joinNetworkButton.TextMargin = 0;
            this.joinNetworkButton.TextOpacity = 255;
            this.joinNetworkButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.joinNetworkButton.TextUseParentText = true;
            this.joinNetworkButton.Trimming = System.Drawing.StringTrimming.Word;
            this.joinNetworkButton.Click += new System.EventHandler(this.joinNetworkButton_Click);
            // 
            // advancedButton
            // 
            this.advancedButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.advancedButton.Checked = false;
            this.advancedButton.DatabaseKey = "FormMultiHeadSetup.ResolveAmbiguities";
            this.advancedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.advancedButton.Hilighted = false;
            this.advancedButton.IdentifierForControl = null;
            this.advancedButton.Location = new System.Drawing.Point(1645, 530);
            this.advancedButton.Name = "advancedButton";
            this.advancedButton.SecureLogging = false;
            this.advancedButton.Size = new System.Drawing.Size(163, 129);
            this.advancedButton.StaticContentControl = true;
            this.advancedButton.TabIndex = 189;
            this.advancedButton.Text = "transparentLabel1";
            this.advancedButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.advancedButton.TextAlignLocked = false;
            this.advancedButton.TextColorKey = null;
            this.advancedButton.TextDatabaseKey = "FormSetupGrouping.Advanced";
            this.advancedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.advancedButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.advancedButton.TextMargin = 0;
            this.advancedButton.TextOpacity = 255;
            this.advancedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.advancedButton.TextUseParentText = true;
            this.advancedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.advancedButton.Click += new System.EventHandler(this.advancedButton_Click);
            // 
            // horzLine
            // 
            this.horzLine.DatabaseKey = "Common.DividerLine";
            this.horzLine.IdentifierForControl = "Common.DividerLine";
            this.horzLine.Location = new System.Drawing.Point(17, 181);
            this.horzLine.Name = "horzLine";
            this.horzLine.Size = new System.Drawing.Size(649, 3);
            this.horzLine.StaticContentControl = false;
            this.horzLine.TabIndex = 191;
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "FormMultiHeadSetupV2.UpperPlatform";
            this.imageBox2.IdentifierForControl = "FormMultiHeadSetupV2.UpperPlatform";
            this.imageBox2.Location = new System.Drawing.Point(10, 80);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(692, 166);
            this.imageBox2.StaticContentControl = false;
            this.imageBox2.TabIndex = 193;
            // 
            // FormSetupGroupingXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.horzLine);
            this.Controls.Add(this.advancedButton);
            this.Controls.Add(this.joinNetworkButton);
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
            this.Controls.Add(this.imageBox2);
            this.MessageTextKey = "FormSetupGrouping.Message";
            this.Name = "FormSetupGroupingXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupGrouping";
            this.Controls.SetChildIndex(this.imageBox2, 0);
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
            this.Controls.SetChildIndex(this.joinNetworkButton, 0);
            this.Controls.SetChildIndex(this.advancedButton, 0);
            this.Controls.SetChildIndex(this.horzLine, 0);
            this.ResumeLayout(false);
        }
        #region IKioskViewTransition Members
        /// <summary>
        /// Runs each time the view is shown and rebuilds the screen state from the controller.
        /// </summary>
        public void KioskViewActivated()
        {
            warningLabel.Visible = false;
            // Cleared before the rows are refilled so that TTLChange does not re-highlight a
            // previous selection while the slot numbers are written.
            _newSlot = 0;
            CreateSlotLabels();
            MyController.EnteringForm();

            // The mode comes from the controller's slot, while the selection below comes from
            // MultiheadHelper.SlotNumber.
            singleButton.Checked = MyController.SlotNumber == MultiheadHelper.LocalSlot;
            joinNetworkButton.Checked = !singleButton.Checked;
            _modeButtons.Initialize();

            _newSlot = (int)MultiheadHelper.SlotNumber;
            this.currentLabel.Text = MakeStateString(MyController.GroupCode, _newSlot);
            proposedLabel.Text = currentLabel.Text;
            this.clusterKeyText.Text = MyController.GroupCode;
            clusterKeyText.Update();
            // A slot above 0 must have a row, since HighlightSlot indexes slotLabels[slot - 1].
            if(_newSlot > 0)
            {
                _logger.LogInfo("KVA highlighting current slot {0}", _newSlot);
                HighlightSlot(_newSlot);
            }

            // The controller reports the valid slots later through UpdateValidSlots, which may
            // select a slot and set the arrows.
            MyController.ValidSlots(new FormSetupGrouping.ValidSlotsDel(UpdateValidSlots));

            try
            {
                // If GetConnected throws, the status handler is not subscribed either, because the
                // subscription follows it in the same try.
                warningLabel.Visible = !IPHelper.GetConnected();
                IPHelper.OnStatusChanged += new IPHelper.StatusChanged(IPHelper_OnStatusChanged);
            }
            catch(Exception e)
            {
                _logger.LogWarn("KioskViewActivated: IPHelper.GetConnected() exception: {0}", e.StackTrace);
            }

            if(joinNetworkButton.Checked) // in join mode
            {
                // The Tick runs on the UI thread after activation returns, so the scan starts once
                // the message loop is running.
                kickoff = new System.Windows.Forms.Timer();
                kickoff.Interval = 250;
                kickoff.Tick += new EventHandler(kickoff_Tick);
                kickoff.Start();
            }
            else
            {
                _logger.LogInfo("Calling KnownGroups");
                string[] groups = MyController.KnownGroups;
                // In single mode, the first known group replaces the group code that was loaded
                // from the controller.
                if(groups != null && groups.Length > 0)
                {
                    _logger.LogInfo("KnownGroups: {0}", string.Join(", ", groups)); 
                    clusterKeyText.Text = groups[0];
                    clusterKeyText.Update();
                    MyController.GroupCode = groups[0];
                    _logger.LogInfo("Set group code box to {0}", groups[0]);
                }
                _logger.LogInfo("after return from KnownGroups"); 
            }
        }

        public bool ActionVisible
        {
            get{return true;}
        }
        public string ActionGraphicKey
        {
            get {return "Navigate.Action.Done";}
        }
        public string ActionTextKey
        {
            get{return "Navigate.Save";}
        }
        #endregion
        public bool AlwaysUseWideButtonPlatform
        {
            get{return true;}
        }

        private void IPHelper_OnStatusChanged()
        {
            warningLabel.Visible = !IPHelper.GetConnected();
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
        /// <summary>
        /// Blanks every row, numbers it and marks it as searching. The scan then fills in name,
        /// address and status through the three callbacks.
        /// </summary>
        private void StartScan()
        {
            ResetSlotLabels();
            ShowSlotNumbers();
            for(int x = 1; x <= slotLabels.Count; ++x)
            {
                TTLChange(x, 4, "FormMultiHeadSetupV2.Searching");
            }
            MyController.ScanNetwork(
                new FormSetupGrouping.MapUpdateIPAddressDel(UpdateIPAddress), 
                new FormSetupGrouping.MapUpdateStatusDel(UpdateStatus), 
                new FormSetupGrouping.NameFoundDel(UpdateName));
        }
        /// <summary>
        /// Moves the selection to the nearest valid slot above the current one. With _newSlot 2 and
        /// only slot 4 valid above it, slot 4 is chosen; if none is found, the selection stays.
        /// </summary>
        private void slotUp_Click(object sender, EventArgs e)
        {
            // The arrows start disabled and FixArrows enables them only when _validSlots is set,
            // so the lock object is not null here.
            lock(_validSlots)
            {
                for(int slot = _newSlot + 1; slot < _validSlots.Length; slot++)
                {
                    if(_validSlots[slot])
                    {
                        HighlightSlot(slot);
                        break;
                    }
                }
                FixArrows();
            }
        }

        /// <summary>
        /// Searches downward to slot 1 and never reaches entry 0.
        /// </summary>
        private void slotDown_Click(object sender, EventArgs e)
        {
            lock(_validSlots)
            {
                for(int slot = _newSlot - 1; slot > 0; slot--)
                {
                    if(_validSlots[slot])
                    {
                        HighlightSlot(slot);
                        break;
                    }
                }
                FixArrows();
            }
        }
        /// <summary>
        /// Re-posts itself to the UI thread when called from the scan, then writes the name into
        /// field 2.
        /// </summary>
        private void UpdateName(int slot, string name)
        {
            if(this.InvokeRequired)
            {
                FormSetupGrouping.NameFoundDel d = new FormSetupGrouping.NameFoundDel(UpdateName);
                object[] args = {slot, name};
                BeginInvoke(d, args);
            }
            else
            {
                TTLChange(slot,2, name);
            }
        }
        /// <summary>
        /// Same re-posting as UpdateName; the address goes into field 3.
        /// </summary>
        private void UpdateIPAddress(int slot, string ipaddress)
        {
            if(this.InvokeRequired)
            {
                FormSetupGrouping.MapUpdateIPAddressDel d = new FormSetupGrouping.MapUpdateIPAddressDel(UpdateIPAddress);
                object[] args = {slot, ipaddress};
                BeginInvoke(d, args);
            }
            else
            {
                TTLChange(slot,3,ipaddress);
            }
        }
        /// <summary>
        /// Sets the status field to Found, Available or NotFound; the initial Searching value is
        /// replaced on every path.
        /// </summary>
        private void UpdateStatus(int slot, bool found)
        {
            if(this.InvokeRequired)
            {
                FormSetupGrouping.MapUpdateStatusDel d = new FormSetupGrouping.MapUpdateStatusDel(UpdateStatus);
                object[] args = {slot, found};
                BeginInvoke(d, args);
            }
            else
            {
                string msg = "FormMultiHeadSetupV2.Searching";
                TabularTransparentLabel label = (TabularTransparentLabel)slotLabels[slot - 1];
                if(found)
                {
                    msg = "FormMultiHeadSetupV2.Found";
                }
                else
                {
                    // An unfilled field holds the one-space placeholder, so a length of 1 or less
                    // counts as empty.
                    string ip = label.FieldValues[2];
                    // if ip isn't there and it isn't the DPS slot, mark the slot as available
                    if(ip.Length <= 1 && slot != MultiheadHelper.DPSSlot)
                    {
                        msg = "FormMultiHeadSetupV2.Available";
                    }
                    else
                    {
                        msg = "FormMultiHeadSetupV2.NotFound";
                    }
                }
                TTLChange(slot, 4, msg);
            }
        }
        /// <summary>
        /// Copies the controller's flags into _validSlots. slotValid must not be longer than
        /// _validSlots; if it is shorter, the extra entries keep their old values.
        /// </summary>
        private void UpdateValidSlots(bool[] slotValid)
        {
            if(this.InvokeRequired)
            {
                FormSetupGrouping.ValidSlotsDel d = new FormSetupGrouping.ValidSlotsDel(UpdateValidSlots);
                object [] args = {slotValid};
                BeginInvoke(d, args);
                return;
            }

            lock(_validSlots)
            {
                string p = "UpdateValidSlots\n";
                for(int x = 0; x < slotValid.Length; ++x)
                {
                    _validSlots[x] = slotValid[x];
                    p += x + " " + _validSlots[x] + "\n";
                }
                _logger.LogDebug(p);

                // Drops a selection that is no longer valid. For example, with _newSlot 3 and
                // slotValid {F, T, F, F}, slot 3 is cleared here and slot 1 is picked below in
                // join mode.
                if(_newSlot != 0 && !_validSlots[_newSlot])
                {
                    _logger.LogDebug("UpdateValidSlots unhighlighting slot {0}", _newSlot);
                    UnhighlightSlot(_newSlot);
                    _newSlot = 0;
                    // Keeps the controller and the proposed label on "no slot" so a later save
                    // does not use the rejected slot.
                    MyController.SlotNumber = _newSlot;
                    proposedLabel.Text = MakeStateString(MyController.GroupCode, _newSlot);
                }
                // In join mode with nothing chosen, the lowest valid slot is selected
                // automatically.
                if(_newSlot == 0 && joinNetworkButton.Checked)
                {
                    for(int i = 1; i < _validSlots.Length; ++i)
                    {
                        if(_validSlots[i])
                        {
                            _logger.LogDebug("UpdateValidSlots highlighting slot {0}", i);
                            HighlightSlot(i);
                            break;  // we found our slot, bail out of here
                        }
                    }
                }
                FixArrows();
            }
        }
        /// <summary>
        /// Enables each arrow only in join mode, and only when a valid slot exists below or above
        /// _newSlot. With _newSlot 0, the down check does not run and the up check scans from slot
        /// 1.
        /// </summary>
        private void FixArrows()
        {
            bool enableDn = false;
            bool enableUp = false;

            if(joinNetworkButton.Checked)
            {
                for(int slot = 1; _validSlots != null && slot < _validSlots.Length && slot < _newSlot; slot++)
                {
                    if(_validSlots[slot])
                    {
                        enableDn = true;
                        break;
                    }
                }
                
                for(int slot = _newSlot + 1; _validSlots != null && slot < _validSlots.Length; slot++)
                {
                    if(_validSlots[slot])
                    {
                        enableUp = true;
                        break;
                    }
                }
            }
            slotUp.Enabled = enableUp;
            slotDown.Enabled = enableDn;
        }
        /// <summary>
        /// Resolves tag to display text and stores it in one field of the row for slot, counted
        /// from 1; slot must be between 1 and the row count.
        /// </summary>
        private void TTLChange(int slot, int field, string tag)
        {
            TabularTransparentLabel l = (TabularTransparentLabel)slotLabels[slot - 1];
            string[] data = l.FieldValues;
            data[field] = MediaSupport.Instance.GetTextString(tag);
            l.FieldValues = data;
            l.Update();
            // When the chosen row changes, HighlightSlot runs again; this re-applies its highlight
            // and also refreshes the controller slot and the proposed text.
            if(slot == _newSlot)
            {
                HighlightSlot(slot);
            }
        }
        /// <summary>
        /// Stops the running scan before StartScan resets the rows and begins a new one.
        /// </summary>
        private void testConButton_Click(object sender, EventArgs e)
        {
            MyController.StopScan();
            StartScan();
        }
        /// <summary>
        /// Switching to single mode stops scanning and clears the selection. The controller slot
        /// becomes 0, so the proposed label shows the single state.
        /// </summary>
        private void singleButton_Click(object sender, EventArgs e)
        {
            MyController.StopScan();
            joinNetworkButton.Checked = false;
            UnhighlightSlot(_newSlot);
            _newSlot = 0;
            MyController.SlotNumber = _newSlot;
            proposedLabel.Text = MakeStateString(MyController.GroupCode, _newSlot);
        }
        private void joinNetworkButton_Click(object sender, EventArgs e)
        {
            singleButton.Checked = false;
            // _newSlot is usually 0 here, so the proposed label shows the single state until the
            // scan or the valid-slot callback picks a slot.
            proposedLabel.Text = MakeStateString(MyController.GroupCode, _newSlot);
            StartScan();
        }
        private void clusterKeyButton_Click(object sender, EventArgs e)
        {
            bool bogoValue = false;
            // The scan stays stopped if the keyboard is cancelled or the code is rejected; only an
            // accepted code starts a new scan.
            MyController.StopScan();
            string retValue = showKeyboard(MyController.GroupCode, 3, true);
            if(retValue == null)
            {
                return;
            }
            // The code must be exactly three letters or digits. "A1B" is accepted, while "A-B"
            // fails at index 1 and shows the bad-character message.
            if(retValue.Length != 3)
            {
                bogoValue = true;
                MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.NO, "FormMultiHeadSetup.ClusterKeyLengthWrong", "Dialog.Background.Alert");
            }
            else
            {
                for(int i=0; i<retValue.Length; i++)
                {
                    if(!Char.IsLetterOrDigit(retValue,i))
                    {
                        bogoValue = true;
                        MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.NO, "FormMultiHeadSetup.ClusterKeyBadChar", "Dialog.Background.Alert");
                        break;
                    }
                }
            }
            if(!bogoValue)
            {
                clusterKeyText.Text = retValue;
                MyController.GroupCode = retValue;
                StartScan();
            }
        }
        private string showKeyboard(string inString, int maxLength, bool required)
        {
            Velneto.PM.Views.Keyboards.IKeyboard keyboard = null;
            try
            {
                 keyboard = Velneto.PM.Views.Keyboards.KeyboardFactoryXL.getKeyboardDialog();
            }
            catch(Exception ex)
            {
                _logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, ex.Message);
                return null;
            }

            keyboard.setTextRequired(required);
            keyboard.setNumberOfLines(1);
            keyboard.setMaxLineLength(maxLength);
            keyboard.setLineText(1, "");
            keyboard.setLineText(2, inString);
            keyboard.setLineText(3, "");
            keyboard.setAudioTag(null);
            DialogResult result;
            try
            {
                result = keyboard.doTheDialog(this);
            }
            catch (Exception exc)
            {
                _logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, exc.Message);
                // A dialog that throws is treated as aborted, so the caller gets null.
                result = DialogResult.Abort;
            }
            if(result == DialogResult.OK)
            {
                return keyboard.getLineText(2);
            }
            return null;
        }
        /// <summary>
        /// Moves the highlight to slot and makes it the selection, pushing it to the controller and
        /// to the proposed label. slot must be between 1 and the row count.
        /// </summary>
        private void HighlightSlot(int slot)
        {
            if(_newSlot != 0)
            {
                UnhighlightSlot(_newSlot); // unhighlight whatever slot is currently highlighted
            }
            _newSlot = slot;
            MyController.SlotNumber = _newSlot;
            proposedLabel.Text = MakeStateString(MyController.GroupCode, _newSlot);
            TabularTransparentLabel l = (TabularTransparentLabel)slotLabels[slot - 1];
            l.Highlighted = true;
        }
        private void UnhighlightSlot(int slot)
        {
            // Slot 0 means no selection, so there is no row to clear.
            if(slot > 0)
            {
                TabularTransparentLabel l = (TabularTransparentLabel)slotLabels[slot - 1];
                l.Highlighted = false;
            }
        }
        //
        // overrides the base to ask for verification before commiting
        //
        public override void HandleAction()
        {
            // Join mode cannot be saved without a chosen slot.
            if(_newSlot == 0 && joinNetworkButton.Checked)
            {
                MultiHeadSupportXL.Sup.ShowErrorMsg(MsgDlgYesNo.NO, "FormMultiHeadSetupV2.PickASlot", "Dialog.Background.Alert");
                return;
            }
            KioskMessageBoxXL dlg = new KioskMessageBoxXL();
            dlg.TextColor = Color.White;
            dlg.LabelDatabaseKeys = "Common.Yes,Common.No";
            dlg.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            dlg.MessageDatabaseKey = "FormMultiheadSetup.DeleteOrdersWarning";
            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert" ;
            dlg.ShowDialog();
            dlg.Dispose();
            // Continues only when the first button, Continue, was pressed.
            if(0 != dlg.ButtonPressed) return;

            PleaseWaitDialogXL waitDlg = new PleaseWaitDialogXL();
            waitDlg.SetLabelText("Dialog.PleaseWait");
            waitDlg.SetLabelFontCategory(TextCategory.Large);
            waitDlg.Visible = true;
            waitDlg.Update();

            _logger.LogInfo("Turning on File and Printer Sharing");
            try
            {
                // A failure here is only logged, and the save still goes ahead.
                BindingHelper.FileAndPrinterSharing = true;
            }
            catch(Exception e)
            {
                _logger.LogErr("Exception while turning on File and Printer Sharing: {0}", e.ToString());
            }

            // Pushes the selection again right before saving, so the controller saves the slot
            // shown on screen.
            MyController.SlotNumber = _newSlot;
            if(MyController.Save())
            {
                // The status handler is removed only after a successful save; a failed save leaves
                // it subscribed and the user stays on this screen.
                IPHelper.OnStatusChanged -= new IPHelper.StatusChanged(IPHelper_OnStatusChanged);
              
                waitDlg.Dispose();
                waitDlg = null;
                if(MyController.RestartRequired)
                {
                    KioskMessageBoxXL request = new KioskMessageBoxXL();
                    // Only a restart into the local slot closes the database connections and
                    // reboots here; other cases fall through to the base action.
                    if(_newSlot == MultiheadHelper.LocalSlot)
                    {
                        request.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.SuccessRestartSingle");
                        request.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        request.ButtonDatabaseKeys = "Dialog.Button.OK";
                        request.LabelDatabaseKeys = "Common.OK";
                        request.ShowDialog();
                        request.Dispose();
                        request = null;
                        IEpxConfig epxConfig = new EpxConfigClass();
                        ((IEpxConfigGoByeBye)epxConfig).CloseAllDatabaseConnectionsImmediately();
                        epxConfig = null;
                        SystemManagementUtils.ShutDown(ShutDownOption.REBOOT);

                    }
                }
                base.HandleAction();
                return;
            }
            else
            {
                waitDlg.Dispose();
                waitDlg = null;
                KioskMessageBoxXL failedDlg = new KioskMessageBoxXL();
                failedDlg.MessageDatabaseKey = "Setup.FailedToSave";
                failedDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                failedDlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                failedDlg.LabelDatabaseKeys = "Common.OK";
                failedDlg.ShowDialog();
                failedDlg.Dispose();
                failedDlg = null;
            }
        }
        /// <summary>
        /// Stops any scan whenever a controller is present, and asks for verification only when the
        /// controller reports changes.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if(MyController != null)
            {
                MyController.StopScan();
                if(MyController.ChangesMade)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// A slot of 0 or less gives the single-kiosk text. Otherwise the group and slot are
        /// substituted into the state text, so group "ABC" with slot 2 passes "ABC" and "2".
        /// </summary>
        private string MakeStateString(string group, int slot)
        {
            if(slot <= 0)
            {
                return MediaSupport.Instance.GetTextString("FormSetupGrouping.StateSingle");
            }
            return MediaSupport.Instance.GetTextStringSubst("FormSetupGrouping.State", new string[] {group, slot.ToString()});
        }
        private void advancedButton_Click(object sender, EventArgs e)
        {
            // Resets the controller before moving to the advanced view.
            MyController.Reset();
            Navigator.Navigate("advanced");
        }
    }
}
