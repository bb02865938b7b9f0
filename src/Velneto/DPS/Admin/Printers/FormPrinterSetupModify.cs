/*
 * Lets an administrator change one printer's output location and priority, working through a
 * controller that supplies and stores the values. KioskViewActivated reads the current settings
 * from the controller. It pages the output locations six at a time onto a fixed set of toggle and
 * label slots, and fills up to four priority slots. Clicking a toggle records an absolute location
 * index or a priority value and marks the form as changed. Save writes both values back, but only
 * when something changed; otherwise it acts as Cancel. While the form is shown it listens to the
 * controller's tray-sensor signal and shows each reading, and each reading also counts as a
 * change.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SensorDevice;

namespace Velneto.DPS.Admin.Printers
{
    /// <summary>
    /// Setup screen for modifying a printer's output location and priority.
    /// </summary>
    public class FormPrinterSetupModify : FormSetupBase, IKioskViewTransition, IKioskViewTransition3
    {
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollRight;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollLeft;
        private ImageBox pannel_Location1;
        private TransparentLabel lbl_PriorityHigh;
        private ImageToggleButton imgToggle_PriorityHigh;
        private TransparentLabel lbl_PriorityStandard;
        private ImageToggleButton imgToggle_PriorityStandard;
        private TransparentLabel lbl_Priority_Header;
        private TransparentLabel lbl_PrnterName_Header;
        private TransparentLabel lbl_SerialNumber_Header;
        private TransparentLabel lbl_Location_Header;
        private ImageToggleButton imgToggle_LocationNone;
        private TransparentLabel lbl_LocationNone;
        private ImageToggleButton imgToggle_Location1;
        private ImageToggleButton imgToggle_Location2;
        private ImageToggleButton imgToggle_Location3;
        private ImageToggleButton imgToggle_Location4;
        private TransparentLabel lbl_Location1;
        private TransparentLabel lbl_Location2;
        private TransparentLabel lbl_Location3;
        private TransparentLabel lbl_Location4;
        private TransparentLabel lbl_Location5;
        private ImageToggleButton imgToggle_Location5;
        private TransparentLabel lbl_Location6;
        private ImageToggleButton imgToggle_Location6;
        private TransparentLabel lbl_PrnterName;
        private TransparentLabel lbl_SerialNumber;
        /// <summary>
        /// Set only by SettingChanged and reset on each activation; btnSave_Click uses it to choose
        /// between saving and cancelling.
        /// </summary>
        private bool m_haveChanges = false;
        /// <summary>
        /// Absolute index into _OutputLocationsList, not a slot on the page; -1 means no location
        /// is selected.
        /// </summary>
        private int m_nSelectedItem = -1;
        private ArrayList _OutputLocationsList;
        private ArrayList _OutputLocationsInUseList;
        private string _OutputLocation;
        /// <summary>
        /// Must equal the number of location slots wired in the constructor, because
        /// PopulateLocations and SetToggleState index the slot arrays up to this count.
        /// </summary>
        private const int NUM_LOCATIONS_PER_PAGE = 6;
        private const int NUM_PRIORITY_PER_PAGE = 4;
        /// <summary>
        /// Absolute index of the location shown in slot 0. Every assignment keeps it a multiple of
        /// NUM_LOCATIONS_PER_PAGE: 0, a page number times six, or a step of six.
        /// </summary>
        private int m_nFirstItem = 0;
        private ImageToggleButton[] _arr_Locations_btn;
        private BorderPanel horzLine1;
        private BorderPanel borderPanel1;
        private ImageToggleButton imgToggle_Priority3;
        private ImageToggleButton imgToggle_Priority4;
        private TransparentLabel lbl_Priority3;
        private TransparentLabel lbl_Priority4;
        private TransparentLabel[] _arr_Locations_lbl;
        private ImageToggleButton[] _arr_Priority_btn;
        private TransparentLabel[] _arr_Priority_lbl;
        private ArrayList _priorityNumList;
        private ArrayList _priorityStringList;
        private TransparentLabel traySensorHeader;
        private TransparentLabel traySensorValue;
        /// <summary>
        /// Priority value (an entry of _priorityNumList), not a slot index; this is what Save
        /// writes back.
        /// </summary>
        private int _currentPriority;
        /// <summary>
        /// Is null if the injected controller does not implement IController, and every member
        /// access below then throws.
        /// </summary>
        private IController MyController { get { return Controller as IController; } }

        public FormPrinterSetupModify(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            lblTitle.DatabaseKey = "Setup.PrinterModify.lblTitle";
            _logger = new LoggingHelper("FormPrinterSetupModify");
            // Slot order matters: slot N here is the idx passed by the matching click handler, and
            // PopulateLocations fills slot N with location m_nFirstItem + N.
            _arr_Locations_btn = new ImageToggleButton[NUM_LOCATIONS_PER_PAGE]
                 { imgToggle_Location1
                 , imgToggle_Location2
                 , imgToggle_Location3
                 , imgToggle_Location4
                 , imgToggle_Location5
                 , imgToggle_Location6
                 };
            _arr_Locations_lbl = new TransparentLabel[NUM_LOCATIONS_PER_PAGE]
                 { lbl_Location1
                 , lbl_Location2
                 , lbl_Location3
                 , lbl_Location4
                 , lbl_Location5
                 , lbl_Location6
                 };

            // Slot order matches the idx that the priority click handlers pass, and it is also the
            // index used into _priorityNumList and _priorityStringList.
            _arr_Priority_btn = new ImageToggleButton[NUM_PRIORITY_PER_PAGE]
                 { imgToggle_PriorityHigh
                 , imgToggle_PriorityStandard
                 , imgToggle_Priority3
                 , imgToggle_Priority4
                 };
            _arr_Priority_lbl = new TransparentLabel[NUM_PRIORITY_PER_PAGE]
                 { lbl_PriorityHigh
                 , lbl_PriorityStandard
                 , lbl_Priority3
                 , lbl_Priority4
                 };
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pannel_Location1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lbl_PriorityHigh = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_PriorityHigh = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_PriorityStandard = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_PriorityStandard = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_Priority_Header = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_PrnterName_Header = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_SerialNumber_Header = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnScrollRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnScrollLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lbl_Location_Header = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_LocationNone = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_LocationNone = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_Location1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_Location1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_Location2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_Location2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_Location3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_Location3 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_Location4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_Location4 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_Location5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_Location5 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_Location6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgToggle_Location6 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_PrnterName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_SerialNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.horzLine1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.imgToggle_Priority3 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imgToggle_Priority4 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lbl_Priority3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_Priority4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.traySensorHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.traySensorValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "Setup.PrinterModify.lblTitle";
            this.lblTitle.TextDatabaseKey = "Setup.PrinterModify.lblTitle";
            // 
            // pannel_Location1
            // 
            this.pannel_Location1.DatabaseKey = "CommonAdminForm.SetupPlatform6";
            this.pannel_Location1.IdentifierForControl = "CommonAdminForm.SetupPlatform6";
            this.pannel_Location1.Location = new System.Drawing.Point(41, 168);
            this.pannel_Location1.Name = "pannel_Location1";
            this.pannel_Location1.Size = new System.Drawing.Size(458, 352);
            this.pannel_Location1.StaticContentControl = false;
            this.pannel_Location1.TabIndex = 190;
            this.pannel_Location1.TabStop = false;
            // 
            // lbl_PriorityHigh
            // 
            this.lbl_PriorityHigh.DatabaseKey = "Setup.PrinterModify.Priority.High";
            this.lbl_PriorityHigh.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_PriorityHigh.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_PriorityHigh.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_PriorityHigh.IdentifierForControl = null;
            this.lbl_PriorityHigh.Location = new System.Drawing.Point(637, 186);
            this.lbl_PriorityHigh.Name = "lbl_PriorityHigh";
            this.lbl_PriorityHigh.Size = new System.Drawing.Size(161, 44);
            this.lbl_PriorityHigh.StaticContentControl = true;
            this.lbl_PriorityHigh.TabIndex = 211;
            this.lbl_PriorityHigh.Text = "label";
            this.lbl_PriorityHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PriorityHigh.TextAlignLocked = false;
            this.lbl_PriorityHigh.TextColorKey = null;
            this.lbl_PriorityHigh.TextDatabaseKey = "Setup.PrinterModify.Priority.High";
            this.lbl_PriorityHigh.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_PriorityHigh.TextMargin = 0;
            this.lbl_PriorityHigh.TextOpacity = 255;
            this.lbl_PriorityHigh.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_PriorityHigh.TextUseParentText = true;
            this.lbl_PriorityHigh.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_PriorityHigh
            // 
            this.imgToggle_PriorityHigh.Checked = false;
            this.imgToggle_PriorityHigh.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_PriorityHigh.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_PriorityHigh.Hilighted = false;
            this.imgToggle_PriorityHigh.IdentifierForControl = null;
            this.imgToggle_PriorityHigh.Location = new System.Drawing.Point(589, 190);
            this.imgToggle_PriorityHigh.Name = "imgToggle_PriorityHigh";
            this.imgToggle_PriorityHigh.SecureLogging = false;
            this.imgToggle_PriorityHigh.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_PriorityHigh.StaticContentControl = true;
            this.imgToggle_PriorityHigh.TabIndex = 212;
            this.imgToggle_PriorityHigh.Text = null;
            this.imgToggle_PriorityHigh.TextAlignLocked = false;
            this.imgToggle_PriorityHigh.TextColorKey = null;
            this.imgToggle_PriorityHigh.TextDatabaseKey = null;
            this.imgToggle_PriorityHigh.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_PriorityHigh.TextMargin = 0;
            this.imgToggle_PriorityHigh.TextOpacity = 255;
            this.imgToggle_PriorityHigh.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_PriorityHigh.TextUseParentText = false;
            this.imgToggle_PriorityHigh.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_PriorityHigh.Click += new System.EventHandler(this.imgToggle_PriorityHigh_Click);
            // 
            // lbl_PriorityStandard
            // 
            this.lbl_PriorityStandard.DatabaseKey = "Setup.PrinterModify.Priority.Standard";
            this.lbl_PriorityStandard.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_PriorityStandard.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_PriorityStandard.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_PriorityStandard.IdentifierForControl = null;
            this.lbl_PriorityStandard.Location = new System.Drawing.Point(637, 261);
            this.lbl_PriorityStandard.Name = "lbl_PriorityStandard";
            this.lbl_PriorityStandard.Size = new System.Drawing.Size(136, 44);
            this.lbl_PriorityStandard.StaticContentControl = true;
            this.lbl_PriorityStandard.TabIndex = 213;
            this.lbl_PriorityStandard.Text = "label";
            this.lbl_PriorityStandard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PriorityStandard.TextAlignLocked = false;
            this.lbl_PriorityStandard.TextColorKey = null;
            this.lbl_PriorityStandard.TextDatabaseKey = "Setup.PrinterModify.Priority.Standard";
            this.lbl_PriorityStandard.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_PriorityStandard.TextMargin = 0;
            this.lbl_PriorityStandard.TextOpacity = 255;
            this.lbl_PriorityStandard.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_PriorityStandard.TextUseParentText = true;
            this.lbl_PriorityStandard.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_PriorityStandard
            // 
            this.imgToggle_PriorityStandard.Checked = true;
            this.imgToggle_PriorityStandard.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_PriorityStandard.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_PriorityStandard.Hilighted = true;
            this.imgToggle_PriorityStandard.IdentifierForControl = null;
            this.imgToggle_PriorityStandard.Location = new System.Drawing.Point(589, 264);
            this.imgToggle_PriorityStandard.Name = "imgToggle_PriorityStandard";
            this.imgToggle_PriorityStandard.SecureLogging = false;
            this.imgToggle_PriorityStandard.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_PriorityStandard.StaticContentControl = true;
            this.imgToggle_PriorityStandard.TabIndex = 214;
            this.imgToggle_PriorityStandard.Text = null;
            this.imgToggle_PriorityStandard.TextAlignLocked = false;
            this.imgToggle_PriorityStandard.TextColorKey = null;
            this.imgToggle_PriorityStandard.TextDatabaseKey = null;
            this.imgToggle_PriorityStandard.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_PriorityStandard.TextMargin = 0;
            this.imgToggle_PriorityStandard.TextOpacity = 255;
            this.imgToggle_PriorityStandard.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_PriorityStandard.TextUseParentText = false;
            this.imgToggle_PriorityStandard.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_PriorityStandard.Click += new System.EventHandler(this.imgToggle_PriorityStandard_Click);
            // 
            // lbl_Priority_Header
            // 
            this.lbl_Priority_Header.DatabaseKey = "Setup.PrinterModify.Priority.Heading";
            this.lbl_Priority_Header.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Priority_Header.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Priority_Header.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Priority_Header.IdentifierForControl = null;
            this.lbl_Priority_Header.Location = new System.Drawing.Point(560, 136);
            this.lbl_Priority_Header.Name = "lbl_Priority_Header";
            this.lbl_Priority_Header.Size = new System.Drawing.Size(200, 33);
            this.lbl_Priority_Header.StaticContentControl = true;
            this.lbl_Priority_Header.TabIndex = 215;
            this.lbl_Priority_Header.Text = "label";
            this.lbl_Priority_Header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Priority_Header.TextAlignLocked = false;
            this.lbl_Priority_Header.TextColorKey = null;
            this.lbl_Priority_Header.TextDatabaseKey = "Setup.PrinterModify.Priority.Heading";
            this.lbl_Priority_Header.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Priority_Header.TextMargin = 0;
            this.lbl_Priority_Header.TextOpacity = 255;
            this.lbl_Priority_Header.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Priority_Header.TextUseParentText = true;
            this.lbl_Priority_Header.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_PrnterName_Header
            // 
            this.lbl_PrnterName_Header.DatabaseKey = "Setup.PrinterModify.PrinterName";
            this.lbl_PrnterName_Header.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_PrnterName_Header.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_PrnterName_Header.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_PrnterName_Header.IdentifierForControl = null;
            this.lbl_PrnterName_Header.Location = new System.Drawing.Point(42, 56);
            this.lbl_PrnterName_Header.Name = "lbl_PrnterName_Header";
            this.lbl_PrnterName_Header.Size = new System.Drawing.Size(190, 20);
            this.lbl_PrnterName_Header.StaticContentControl = true;
            this.lbl_PrnterName_Header.TabIndex = 216;
            this.lbl_PrnterName_Header.Text = "label";
            this.lbl_PrnterName_Header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrnterName_Header.TextAlignLocked = false;
            this.lbl_PrnterName_Header.TextColorKey = null;
            this.lbl_PrnterName_Header.TextDatabaseKey = "Setup.PrinterModify.PrinterName";
            this.lbl_PrnterName_Header.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_PrnterName_Header.TextMargin = 0;
            this.lbl_PrnterName_Header.TextOpacity = 255;
            this.lbl_PrnterName_Header.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_PrnterName_Header.TextUseParentText = true;
            this.lbl_PrnterName_Header.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_SerialNumber_Header
            // 
            this.lbl_SerialNumber_Header.DatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.lbl_SerialNumber_Header.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_SerialNumber_Header.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_SerialNumber_Header.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_SerialNumber_Header.IdentifierForControl = null;
            this.lbl_SerialNumber_Header.Location = new System.Drawing.Point(42, 85);
            this.lbl_SerialNumber_Header.Name = "lbl_SerialNumber_Header";
            this.lbl_SerialNumber_Header.Size = new System.Drawing.Size(190, 20);
            this.lbl_SerialNumber_Header.StaticContentControl = true;
            this.lbl_SerialNumber_Header.TabIndex = 217;
            this.lbl_SerialNumber_Header.Text = "label";
            this.lbl_SerialNumber_Header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SerialNumber_Header.TextAlignLocked = false;
            this.lbl_SerialNumber_Header.TextColorKey = null;
            this.lbl_SerialNumber_Header.TextDatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.lbl_SerialNumber_Header.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_SerialNumber_Header.TextMargin = 0;
            this.lbl_SerialNumber_Header.TextOpacity = 255;
            this.lbl_SerialNumber_Header.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_SerialNumber_Header.TextUseParentText = true;
            this.lbl_SerialNumber_Header.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnScrollRight
            // 
            this.btnScrollRight.BackColor = System.Drawing.Color.Transparent;
            this.btnScrollRight.DatabaseKey = "FormManageOrders.btnScrollRight";
            this.btnScrollRight.Enabled = false;
            this.btnScrollRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.btnScrollRight.Hilighted = false;
            this.btnScrollRight.IdentifierForControl = null;
            this.btnScrollRight.Location = new System.Drawing.Point(448, 480);
            this.btnScrollRight.Name = "btnScrollRight";
            this.btnScrollRight.SecureLogging = false;
            this.btnScrollRight.Size = new System.Drawing.Size(51, 41);
            this.btnScrollRight.StaticContentControl = true;
            this.btnScrollRight.TabIndex = 228;
            this.btnScrollRight.Text = null;
            this.btnScrollRight.TextAlignLocked = false;
            this.btnScrollRight.TextColorKey = null;
            this.btnScrollRight.TextDatabaseKey = null;
            this.btnScrollRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.btnScrollRight.TextMargin = 0;
            this.btnScrollRight.TextOpacity = 255;
            this.btnScrollRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollRight.TextUseParentText = false;
            this.btnScrollRight.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollRight.UseVisualStyleBackColor = false;
            this.btnScrollRight.Click += new System.EventHandler(this.btnScrollRight_Click);
            // 
            // btnScrollLeft
            // 
            this.btnScrollLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnScrollLeft.DatabaseKey = "FormManageOrders.btnScrollLeft";
            this.btnScrollLeft.Enabled = false;
            this.btnScrollLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.btnScrollLeft.Hilighted = false;
            this.btnScrollLeft.IdentifierForControl = null;
            this.btnScrollLeft.Location = new System.Drawing.Point(40, 480);
            this.btnScrollLeft.Name = "btnScrollLeft";
            this.btnScrollLeft.SecureLogging = false;
            this.btnScrollLeft.Size = new System.Drawing.Size(51, 41);
            this.btnScrollLeft.StaticContentControl = true;
            this.btnScrollLeft.TabIndex = 227;
            this.btnScrollLeft.Text = null;
            this.btnScrollLeft.TextAlignLocked = false;
            this.btnScrollLeft.TextColorKey = null;
            this.btnScrollLeft.TextDatabaseKey = null;
            this.btnScrollLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.btnScrollLeft.TextMargin = 0;
            this.btnScrollLeft.TextOpacity = 255;
            this.btnScrollLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollLeft.TextUseParentText = false;
            this.btnScrollLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollLeft.UseVisualStyleBackColor = false;
            this.btnScrollLeft.Click += new System.EventHandler(this.btnScrollLeft_Click);
            // 
            // lbl_Location_Header
            // 
            this.lbl_Location_Header.DatabaseKey = "Setup.PrinterModify.OutputLocation.Heading";
            this.lbl_Location_Header.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Location_Header.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location_Header.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Location_Header.IdentifierForControl = null;
            this.lbl_Location_Header.Location = new System.Drawing.Point(44, 136);
            this.lbl_Location_Header.Name = "lbl_Location_Header";
            this.lbl_Location_Header.Size = new System.Drawing.Size(400, 33);
            this.lbl_Location_Header.StaticContentControl = true;
            this.lbl_Location_Header.TabIndex = 229;
            this.lbl_Location_Header.Text = "label";
            this.lbl_Location_Header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Location_Header.TextAlignLocked = false;
            this.lbl_Location_Header.TextColorKey = null;
            this.lbl_Location_Header.TextDatabaseKey = "Setup.PrinterModify.OutputLocation.Heading";
            this.lbl_Location_Header.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location_Header.TextMargin = 0;
            this.lbl_Location_Header.TextOpacity = 255;
            this.lbl_Location_Header.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Location_Header.TextUseParentText = true;
            this.lbl_Location_Header.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_LocationNone
            // 
            this.imgToggle_LocationNone.Checked = true;
            this.imgToggle_LocationNone.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_LocationNone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_LocationNone.Hilighted = true;
            this.imgToggle_LocationNone.IdentifierForControl = null;
            this.imgToggle_LocationNone.Location = new System.Drawing.Point(64, 190);
            this.imgToggle_LocationNone.Name = "imgToggle_LocationNone";
            this.imgToggle_LocationNone.SecureLogging = false;
            this.imgToggle_LocationNone.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_LocationNone.StaticContentControl = true;
            this.imgToggle_LocationNone.TabIndex = 230;
            this.imgToggle_LocationNone.Text = null;
            this.imgToggle_LocationNone.TextAlignLocked = false;
            this.imgToggle_LocationNone.TextColorKey = null;
            this.imgToggle_LocationNone.TextDatabaseKey = null;
            this.imgToggle_LocationNone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_LocationNone.TextMargin = 0;
            this.imgToggle_LocationNone.TextOpacity = 255;
            this.imgToggle_LocationNone.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_LocationNone.TextUseParentText = false;
            this.imgToggle_LocationNone.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_LocationNone.Click += new System.EventHandler(this.imgToggle_LocationNone_Click);
            // 
            // lbl_LocationNone
            // 
            this.lbl_LocationNone.DatabaseKey = "PrinterSetup2.lblOutputLocationUndefined";
            this.lbl_LocationNone.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_LocationNone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_LocationNone.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_LocationNone.IdentifierForControl = null;
            this.lbl_LocationNone.Location = new System.Drawing.Point(112, 189);
            this.lbl_LocationNone.Name = "lbl_LocationNone";
            this.lbl_LocationNone.Size = new System.Drawing.Size(200, 44);
            this.lbl_LocationNone.StaticContentControl = true;
            this.lbl_LocationNone.TabIndex = 231;
            this.lbl_LocationNone.Text = "label";
            this.lbl_LocationNone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_LocationNone.TextAlignLocked = false;
            this.lbl_LocationNone.TextColorKey = null;
            this.lbl_LocationNone.TextDatabaseKey = "PrinterSetup2.lblOutputLocationUndefined";
            this.lbl_LocationNone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_LocationNone.TextMargin = 0;
            this.lbl_LocationNone.TextOpacity = 255;
            this.lbl_LocationNone.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_LocationNone.TextUseParentText = true;
            this.lbl_LocationNone.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_Location1
            // 
            this.lbl_Location1.DatabaseKey = "";
            this.lbl_Location1.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Location1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Location1.IdentifierForControl = null;
            this.lbl_Location1.Location = new System.Drawing.Point(112, 262);
            this.lbl_Location1.Name = "lbl_Location1";
            this.lbl_Location1.Size = new System.Drawing.Size(136, 44);
            this.lbl_Location1.StaticContentControl = true;
            this.lbl_Location1.TabIndex = 234;
            this.lbl_Location1.Text = "1";
            this.lbl_Location1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Location1.TextAlignLocked = false;
            this.lbl_Location1.TextColorKey = null;
            this.lbl_Location1.TextDatabaseKey = "";
            this.lbl_Location1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location1.TextMargin = 0;
            this.lbl_Location1.TextOpacity = 255;
            this.lbl_Location1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Location1.TextUseParentText = true;
            this.lbl_Location1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_Location1
            // 
            this.imgToggle_Location1.Checked = false;
            this.imgToggle_Location1.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_Location1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location1.Hilighted = false;
            this.imgToggle_Location1.IdentifierForControl = null;
            this.imgToggle_Location1.Location = new System.Drawing.Point(64, 264);
            this.imgToggle_Location1.Name = "imgToggle_Location1";
            this.imgToggle_Location1.SecureLogging = false;
            this.imgToggle_Location1.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_Location1.StaticContentControl = true;
            this.imgToggle_Location1.TabIndex = 233;
            this.imgToggle_Location1.Text = null;
            this.imgToggle_Location1.TextAlignLocked = false;
            this.imgToggle_Location1.TextColorKey = null;
            this.imgToggle_Location1.TextDatabaseKey = null;
            this.imgToggle_Location1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location1.TextMargin = 0;
            this.imgToggle_Location1.TextOpacity = 255;
            this.imgToggle_Location1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location1.TextUseParentText = false;
            this.imgToggle_Location1.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location1.Click += new System.EventHandler(this.imgToggle_Location1_Click);
            // 
            // lbl_Location2
            // 
            this.lbl_Location2.DatabaseKey = "";
            this.lbl_Location2.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Location2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Location2.IdentifierForControl = null;
            this.lbl_Location2.Location = new System.Drawing.Point(112, 333);
            this.lbl_Location2.Name = "lbl_Location2";
            this.lbl_Location2.Size = new System.Drawing.Size(136, 44);
            this.lbl_Location2.StaticContentControl = true;
            this.lbl_Location2.TabIndex = 236;
            this.lbl_Location2.Text = "2";
            this.lbl_Location2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Location2.TextAlignLocked = false;
            this.lbl_Location2.TextColorKey = null;
            this.lbl_Location2.TextDatabaseKey = "";
            this.lbl_Location2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location2.TextMargin = 0;
            this.lbl_Location2.TextOpacity = 255;
            this.lbl_Location2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Location2.TextUseParentText = true;
            this.lbl_Location2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_Location2
            // 
            this.imgToggle_Location2.Checked = false;
            this.imgToggle_Location2.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_Location2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location2.Hilighted = false;
            this.imgToggle_Location2.IdentifierForControl = null;
            this.imgToggle_Location2.Location = new System.Drawing.Point(64, 336);
            this.imgToggle_Location2.Name = "imgToggle_Location2";
            this.imgToggle_Location2.SecureLogging = false;
            this.imgToggle_Location2.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_Location2.StaticContentControl = true;
            this.imgToggle_Location2.TabIndex = 235;
            this.imgToggle_Location2.Text = null;
            this.imgToggle_Location2.TextAlignLocked = false;
            this.imgToggle_Location2.TextColorKey = null;
            this.imgToggle_Location2.TextDatabaseKey = null;
            this.imgToggle_Location2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location2.TextMargin = 0;
            this.imgToggle_Location2.TextOpacity = 255;
            this.imgToggle_Location2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location2.TextUseParentText = false;
            this.imgToggle_Location2.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location2.Click += new System.EventHandler(this.imgToggle_Location2_Click);
            // 
            // lbl_Location3
            // 
            this.lbl_Location3.DatabaseKey = "";
            this.lbl_Location3.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Location3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Location3.IdentifierForControl = null;
            this.lbl_Location3.Location = new System.Drawing.Point(112, 406);
            this.lbl_Location3.Name = "lbl_Location3";
            this.lbl_Location3.Size = new System.Drawing.Size(136, 44);
            this.lbl_Location3.StaticContentControl = true;
            this.lbl_Location3.TabIndex = 238;
            this.lbl_Location3.Text = "3";
            this.lbl_Location3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Location3.TextAlignLocked = false;
            this.lbl_Location3.TextColorKey = null;
            this.lbl_Location3.TextDatabaseKey = "";
            this.lbl_Location3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location3.TextMargin = 0;
            this.lbl_Location3.TextOpacity = 255;
            this.lbl_Location3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Location3.TextUseParentText = true;
            this.lbl_Location3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_Location3
            // 
            this.imgToggle_Location3.Checked = false;
            this.imgToggle_Location3.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_Location3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location3.Hilighted = false;
            this.imgToggle_Location3.IdentifierForControl = null;
            this.imgToggle_Location3.Location = new System.Drawing.Point(64, 408);
            this.imgToggle_Location3.Name = "imgToggle_Location3";
            this.imgToggle_Location3.SecureLogging = false;
            this.imgToggle_Location3.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_Location3.StaticContentControl = true;
            this.imgToggle_Location3.TabIndex = 237;
            this.imgToggle_Location3.Text = null;
            this.imgToggle_Location3.TextAlignLocked = false;
            this.imgToggle_Location3.TextColorKey = null;
            this.imgToggle_Location3.TextDatabaseKey = null;
            this.imgToggle_Location3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location3.TextMargin = 0;
            this.imgToggle_Location3.TextOpacity = 255;
            this.imgToggle_Location3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location3.TextUseParentText = false;
            this.imgToggle_Location3.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location3.Click += new System.EventHandler(this.imgToggle_Location3_Click);
            // 
            // lbl_Location4
            // 
            this.lbl_Location4.DatabaseKey = "";
            this.lbl_Location4.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Location4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Location4.IdentifierForControl = null;
            this.lbl_Location4.Location = new System.Drawing.Point(312, 262);
            this.lbl_Location4.Name = "lbl_Location4";
            this.lbl_Location4.Size = new System.Drawing.Size(136, 44);
            this.lbl_Location4.StaticContentControl = true;
            this.lbl_Location4.TabIndex = 240;
            this.lbl_Location4.Text = "4";
            this.lbl_Location4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Location4.TextAlignLocked = false;
            this.lbl_Location4.TextColorKey = null;
            this.lbl_Location4.TextDatabaseKey = "";
            this.lbl_Location4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location4.TextMargin = 0;
            this.lbl_Location4.TextOpacity = 255;
            this.lbl_Location4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Location4.TextUseParentText = true;
            this.lbl_Location4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_Location4
            // 
            this.imgToggle_Location4.Checked = false;
            this.imgToggle_Location4.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_Location4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location4.Hilighted = false;
            this.imgToggle_Location4.IdentifierForControl = null;
            this.imgToggle_Location4.Location = new System.Drawing.Point(264, 264);
            this.imgToggle_Location4.Name = "imgToggle_Location4";
            this.imgToggle_Location4.SecureLogging = false;
            this.imgToggle_Location4.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_Location4.StaticContentControl = true;
            this.imgToggle_Location4.TabIndex = 239;
            this.imgToggle_Location4.Text = null;
            this.imgToggle_Location4.TextAlignLocked = false;
            this.imgToggle_Location4.TextColorKey = null;
            this.imgToggle_Location4.TextDatabaseKey = null;
            this.imgToggle_Location4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location4.TextMargin = 0;
            this.imgToggle_Location4.TextOpacity = 255;
            this.imgToggle_Location4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location4.TextUseParentText = false;
            this.imgToggle_Location4.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location4.Click += new System.EventHandler(this.imgToggle_Location4_Click);
            // 
            // lbl_Location5
            // 
            this.lbl_Location5.DatabaseKey = "";
            this.lbl_Location5.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Location5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Location5.IdentifierForControl = null;
            this.lbl_Location5.Location = new System.Drawing.Point(312, 334);
            this.lbl_Location5.Name = "lbl_Location5";
            this.lbl_Location5.Size = new System.Drawing.Size(136, 44);
            this.lbl_Location5.StaticContentControl = true;
            this.lbl_Location5.TabIndex = 242;
            this.lbl_Location5.Text = "5";
            this.lbl_Location5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Location5.TextAlignLocked = false;
            this.lbl_Location5.TextColorKey = null;
            this.lbl_Location5.TextDatabaseKey = "";
            this.lbl_Location5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location5.TextMargin = 0;
            this.lbl_Location5.TextOpacity = 255;
            this.lbl_Location5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Location5.TextUseParentText = true;
            this.lbl_Location5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_Location5
            // 
            this.imgToggle_Location5.Checked = false;
            this.imgToggle_Location5.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_Location5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location5.Hilighted = false;
            this.imgToggle_Location5.IdentifierForControl = null;
            this.imgToggle_Location5.Location = new System.Drawing.Point(264, 336);
            this.imgToggle_Location5.Name = "imgToggle_Location5";
            this.imgToggle_Location5.SecureLogging = false;
            this.imgToggle_Location5.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_Location5.StaticContentControl = true;
            this.imgToggle_Location5.TabIndex = 241;
            this.imgToggle_Location5.Text = null;
            this.imgToggle_Location5.TextAlignLocked = false;
            this.imgToggle_Location5.TextColorKey = null;
            this.imgToggle_Location5.TextDatabaseKey = null;
            this.imgToggle_Location5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location5.TextMargin = 0;
            this.imgToggle_Location5.TextOpacity = 255;
            this.imgToggle_Location5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location5.TextUseParentText = false;
            this.imgToggle_Location5.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location5.Click += new System.EventHandler(this.imgToggle_Location5_Click);
            // 
            // lbl_Location6
            // 
            this.lbl_Location6.DatabaseKey = "";
            this.lbl_Location6.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Location6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location6.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Location6.IdentifierForControl = null;
            this.lbl_Location6.Location = new System.Drawing.Point(312, 406);
            this.lbl_Location6.Name = "lbl_Location6";
            this.lbl_Location6.Size = new System.Drawing.Size(136, 44);
            this.lbl_Location6.StaticContentControl = true;
            this.lbl_Location6.TabIndex = 244;
            this.lbl_Location6.Text = "6";
            this.lbl_Location6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Location6.TextAlignLocked = false;
            this.lbl_Location6.TextColorKey = null;
            this.lbl_Location6.TextDatabaseKey = "";
            this.lbl_Location6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Location6.TextMargin = 0;
            this.lbl_Location6.TextOpacity = 255;
            this.lbl_Location6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Location6.TextUseParentText = true;
            this.lbl_Location6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgToggle_Location6
            // 
            this.imgToggle_Location6.Checked = false;
            this.imgToggle_Location6.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_Location6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location6.Hilighted = false;
            this.imgToggle_Location6.IdentifierForControl = null;
            this.imgToggle_Location6.Location = new System.Drawing.Point(264, 408);
            this.imgToggle_Location6.Name = "imgToggle_Location6";
            this.imgToggle_Location6.SecureLogging = false;
            this.imgToggle_Location6.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_Location6.StaticContentControl = true;
            this.imgToggle_Location6.TabIndex = 243;
            this.imgToggle_Location6.Text = null;
            this.imgToggle_Location6.TextAlignLocked = false;
            this.imgToggle_Location6.TextColorKey = null;
            this.imgToggle_Location6.TextDatabaseKey = null;
            this.imgToggle_Location6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Location6.TextMargin = 0;
            this.imgToggle_Location6.TextOpacity = 255;
            this.imgToggle_Location6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location6.TextUseParentText = false;
            this.imgToggle_Location6.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Location6.Click += new System.EventHandler(this.imgToggle_Location6_Click);

            // 
            // lbl_PrnterName
            // 
            this.lbl_PrnterName.DatabaseKey = "";
            this.lbl_PrnterName.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_PrnterName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_PrnterName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_PrnterName.IdentifierForControl = null;
            this.lbl_PrnterName.Location = new System.Drawing.Point(248, 56);
            this.lbl_PrnterName.Name = "lbl_PrnterName";
            this.lbl_PrnterName.Size = new System.Drawing.Size(400, 20);
            this.lbl_PrnterName.StaticContentControl = true;
            this.lbl_PrnterName.TabIndex = 245;
            this.lbl_PrnterName.Text = "label";
            this.lbl_PrnterName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrnterName.TextAlignLocked = false;
            this.lbl_PrnterName.TextColorKey = null;
            this.lbl_PrnterName.TextDatabaseKey = "";
            this.lbl_PrnterName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_PrnterName.TextMargin = 0;
            this.lbl_PrnterName.TextOpacity = 255;
            this.lbl_PrnterName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_PrnterName.TextUseParentText = true;
            this.lbl_PrnterName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_SerialNumber
            // 
            this.lbl_SerialNumber.DatabaseKey = "";
            this.lbl_SerialNumber.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_SerialNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_SerialNumber.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_SerialNumber.IdentifierForControl = null;
            this.lbl_SerialNumber.Location = new System.Drawing.Point(248, 85);
            this.lbl_SerialNumber.Name = "lbl_SerialNumber";
            this.lbl_SerialNumber.Size = new System.Drawing.Size(272, 20);
            this.lbl_SerialNumber.StaticContentControl = true;
            this.lbl_SerialNumber.TabIndex = 246;
            this.lbl_SerialNumber.Text = "label";
            this.lbl_SerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SerialNumber.TextAlignLocked = false;
            this.lbl_SerialNumber.TextColorKey = null;
            this.lbl_SerialNumber.TextDatabaseKey = "";
            this.lbl_SerialNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_SerialNumber.TextMargin = 0;
            this.lbl_SerialNumber.TextOpacity = 255;
            this.lbl_SerialNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_SerialNumber.TextUseParentText = true;
            this.lbl_SerialNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // horzLine1
            // 
            this.horzLine1.DatabaseKey = "FormPreview.HorizontalLine";
            this.horzLine1.Location = new System.Drawing.Point(40, 120);
            this.horzLine1.Name = "horzLine1";
            this.horzLine1.Size = new System.Drawing.Size(944, 3);
            this.horzLine1.TabIndex = 247;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormPreview.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(64, 240);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(416, 3);
            this.borderPanel1.TabIndex = 248;
            // 
            // imgToggle_Priority3
            // 
            this.imgToggle_Priority3.Checked = false;
            this.imgToggle_Priority3.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_Priority3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Priority3.Hilighted = false;
            this.imgToggle_Priority3.IdentifierForControl = null;
            this.imgToggle_Priority3.Location = new System.Drawing.Point(589, 336);
            this.imgToggle_Priority3.Name = "imgToggle_Priority3";
            this.imgToggle_Priority3.SecureLogging = false;
            this.imgToggle_Priority3.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_Priority3.StaticContentControl = true;
            this.imgToggle_Priority3.TabIndex = 249;
            this.imgToggle_Priority3.Text = null;
            this.imgToggle_Priority3.TextAlignLocked = false;
            this.imgToggle_Priority3.TextColorKey = null;
            this.imgToggle_Priority3.TextDatabaseKey = null;
            this.imgToggle_Priority3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Priority3.TextMargin = 0;
            this.imgToggle_Priority3.TextOpacity = 255;
            this.imgToggle_Priority3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Priority3.TextUseParentText = false;
            this.imgToggle_Priority3.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Priority3.Click += new System.EventHandler(this.imgToggle_Priority3_Click);

            this.imgToggle_Priority4.Checked = false;
            this.imgToggle_Priority4.DatabaseKey = "CommonAdminForm.RadioButton";
            this.imgToggle_Priority4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Priority4.Hilighted = false;
            this.imgToggle_Priority4.IdentifierForControl = null;
            this.imgToggle_Priority4.Location = new System.Drawing.Point(589, 408);
            this.imgToggle_Priority4.Name = "imgToggle_Priority4";
            this.imgToggle_Priority4.SecureLogging = false;
            this.imgToggle_Priority4.Size = new System.Drawing.Size(40, 40);
            this.imgToggle_Priority4.StaticContentControl = true;
            this.imgToggle_Priority4.TabIndex = 250;
            this.imgToggle_Priority4.Text = null;
            this.imgToggle_Priority4.TextAlignLocked = false;
            this.imgToggle_Priority4.TextColorKey = null;
            this.imgToggle_Priority4.TextDatabaseKey = null;
            this.imgToggle_Priority4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryBold;
            this.imgToggle_Priority4.TextMargin = 0;
            this.imgToggle_Priority4.TextOpacity = 255;
            this.imgToggle_Priority4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Priority4.TextUseParentText = false;
            this.imgToggle_Priority4.Trimming = System.Drawing.StringTrimming.Word;
            this.imgToggle_Priority4.Click += new System.EventHandler(this.imgToggle_Priority4_Click);


            this.lbl_Priority3.DatabaseKey = "";
            this.lbl_Priority3.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Priority3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Priority3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Priority3.IdentifierForControl = null;
            this.lbl_Priority3.Location = new System.Drawing.Point(637, 332);
            this.lbl_Priority3.Name = "lbl_Priority3";
            this.lbl_Priority3.Size = new System.Drawing.Size(136, 44);
            this.lbl_Priority3.StaticContentControl = true;
            this.lbl_Priority3.TabIndex = 251;
            this.lbl_Priority3.Text = "label";
            this.lbl_Priority3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Priority3.TextAlignLocked = false;
            this.lbl_Priority3.TextColorKey = null;
            this.lbl_Priority3.TextDatabaseKey = "";
            this.lbl_Priority3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Priority3.TextMargin = 0;
            this.lbl_Priority3.TextOpacity = 255;
            this.lbl_Priority3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Priority3.TextUseParentText = true;
            this.lbl_Priority3.Trimming = System.Drawing.StringTrimming.Word;

            this.lbl_Priority4.DatabaseKey = "";
            this.lbl_Priority4.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_Priority4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Priority4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lbl_Priority4.IdentifierForControl = null;
            this.lbl_Priority4.Location = new System.Drawing.Point(637, 403);
            this.lbl_Priority4.Name = "lbl_Priority4";
            this.lbl_Priority4.Size = new System.Drawing.Size(136, 44);
            this.lbl_Priority4.StaticContentControl = true;
            this.lbl_Priority4.TabIndex = 252;
            this.lbl_Priority4.Text = "label";
            this.lbl_Priority4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Priority4.TextAlignLocked = false;
            this.lbl_Priority4.TextColorKey = null;
            this.lbl_Priority4.TextDatabaseKey = "";
            this.lbl_Priority4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.lbl_Priority4.TextMargin = 0;
            this.lbl_Priority4.TextOpacity = 255;
            this.lbl_Priority4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_Priority4.TextUseParentText = true;
            this.lbl_Priority4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // traySensorHeader
            // 
            this.traySensorHeader.DatabaseKey = "TraySensor.Instructions";
            this.traySensorHeader.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.traySensorHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.traySensorHeader.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.traySensorHeader.IdentifierForControl = null;
            this.traySensorHeader.Location = new System.Drawing.Point(36, 558);
            this.traySensorHeader.Name = "traySensorHeader";
            this.traySensorHeader.Size = new System.Drawing.Size(463, 71);
            this.traySensorHeader.StaticContentControl = true;
            this.traySensorHeader.TabIndex = 253;
            this.traySensorHeader.Text = "label";
            this.traySensorHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.traySensorHeader.TextAlignLocked = false;
            this.traySensorHeader.TextColorKey = null;
            this.traySensorHeader.TextDatabaseKey = "TraySensor.Instructions";
            this.traySensorHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.traySensorHeader.TextMargin = 0;
            this.traySensorHeader.TextOpacity = 255;
            this.traySensorHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.traySensorHeader.TextUseParentText = true;
            this.traySensorHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // traySensorValue
            // 
            this.traySensorValue.DatabaseKey = "";
            this.traySensorValue.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.traySensorValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.traySensorValue.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.traySensorValue.IdentifierForControl = null;
            this.traySensorValue.Location = new System.Drawing.Point(36, 689);
            this.traySensorValue.Name = "traySensorValue";
            this.traySensorValue.Size = new System.Drawing.Size(463, 35);
            this.traySensorValue.StaticContentControl = true;
            this.traySensorValue.TabIndex = 255;
            this.traySensorValue.Text = "label";
            this.traySensorValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.traySensorValue.TextAlignLocked = false;
            this.traySensorValue.TextColorKey = null;
            this.traySensorValue.TextDatabaseKey = "";
            this.traySensorValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title2;
            this.traySensorValue.TextMargin = 0;
            this.traySensorValue.TextOpacity = 255;
            this.traySensorValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.traySensorValue.TextUseParentText = true;
            this.traySensorValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormPrinterSetupModify
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.traySensorValue);
            this.Controls.Add(this.traySensorHeader);
            this.Controls.Add(this.lbl_Priority4);
            this.Controls.Add(this.lbl_Priority3);
            this.Controls.Add(this.imgToggle_Priority4);
            this.Controls.Add(this.imgToggle_Priority3);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.horzLine1);
            this.Controls.Add(this.lbl_Location1);
            this.Controls.Add(this.lbl_SerialNumber);
            this.Controls.Add(this.lbl_PrnterName);
            this.Controls.Add(this.btnScrollRight);
            this.Controls.Add(this.btnScrollLeft);
            this.Controls.Add(this.lbl_Location6);
            this.Controls.Add(this.imgToggle_Location6);
            this.Controls.Add(this.lbl_Location5);
            this.Controls.Add(this.imgToggle_Location5);
            this.Controls.Add(this.lbl_Location4);
            this.Controls.Add(this.imgToggle_Location4);
            this.Controls.Add(this.lbl_Location3);
            this.Controls.Add(this.imgToggle_Location3);
            this.Controls.Add(this.lbl_Location2);
            this.Controls.Add(this.imgToggle_Location2);
            this.Controls.Add(this.imgToggle_Location1);
            this.Controls.Add(this.lbl_LocationNone);
            this.Controls.Add(this.imgToggle_LocationNone);
            this.Controls.Add(this.lbl_Location_Header);
            this.Controls.Add(this.lbl_SerialNumber_Header);
            this.Controls.Add(this.lbl_PrnterName_Header);
            this.Controls.Add(this.lbl_Priority_Header);
            this.Controls.Add(this.lbl_PriorityStandard);
            this.Controls.Add(this.imgToggle_PriorityStandard);
            this.Controls.Add(this.lbl_PriorityHigh);
            this.Controls.Add(this.imgToggle_PriorityHigh);
            this.Controls.Add(this.pannel_Location1);
            this.Name = "FormPrinterSetupModify";
            this.ShowInTaskbar = false;
            this.Text = "FormPrinterSetupModify";
            this.Controls.SetChildIndex(this.platform, 0);
            this.Controls.SetChildIndex(this.VersionLabel, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.pannel_Location1, 0);
            this.Controls.SetChildIndex(this.imgToggle_PriorityHigh, 0);
            this.Controls.SetChildIndex(this.lbl_PriorityHigh, 0);
            this.Controls.SetChildIndex(this.imgToggle_PriorityStandard, 0);
            this.Controls.SetChildIndex(this.lbl_PriorityStandard, 0);
            this.Controls.SetChildIndex(this.lbl_Priority_Header, 0);
            this.Controls.SetChildIndex(this.lbl_PrnterName_Header, 0);
            this.Controls.SetChildIndex(this.lbl_SerialNumber_Header, 0);
            this.Controls.SetChildIndex(this.lbl_Location_Header, 0);
            this.Controls.SetChildIndex(this.imgToggle_LocationNone, 0);
            this.Controls.SetChildIndex(this.lbl_LocationNone, 0);
            this.Controls.SetChildIndex(this.imgToggle_Location1, 0);
            this.Controls.SetChildIndex(this.imgToggle_Location2, 0);
            this.Controls.SetChildIndex(this.lbl_Location2, 0);
            this.Controls.SetChildIndex(this.imgToggle_Location3, 0);
            this.Controls.SetChildIndex(this.lbl_Location3, 0);
            this.Controls.SetChildIndex(this.imgToggle_Location4, 0);
            this.Controls.SetChildIndex(this.lbl_Location4, 0);
            this.Controls.SetChildIndex(this.imgToggle_Location5, 0);
            this.Controls.SetChildIndex(this.lbl_Location5, 0);
            this.Controls.SetChildIndex(this.imgToggle_Location6, 0);
            this.Controls.SetChildIndex(this.lbl_Location6, 0);
            this.Controls.SetChildIndex(this.btnScrollLeft, 0);
            this.Controls.SetChildIndex(this.btnScrollRight, 0);
            this.Controls.SetChildIndex(this.lbl_PrnterName, 0);
            this.Controls.SetChildIndex(this.lbl_SerialNumber, 0);
            this.Controls.SetChildIndex(this.lbl_Location1, 0);
            this.Controls.SetChildIndex(this.horzLine1, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.imgToggle_Priority3, 0);
            this.Controls.SetChildIndex(this.imgToggle_Priority4, 0);
            this.Controls.SetChildIndex(this.lbl_Priority3, 0);
            this.Controls.SetChildIndex(this.lbl_Priority4, 0);
            this.Controls.SetChildIndex(this.traySensorHeader, 0);
            this.Controls.SetChildIndex(this.traySensorValue, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public void KioskViewActivated()
        {
            // The controller is told the form is being entered before any of its properties are
            // read below.
            MyController.EnteringForm();

            traySensorHeader.Visible = traySensorValue.Visible = MyController.TraySensorAvailable;
            // Placeholder shown until the first SignalChanged reading arrives.
            traySensorValue.Text = "----";
            // Subscribed on every activation and removed in KioskViewRemoved; the two must stay
            // paired, or each reading would be handled more than once.
            MyController.SignalChanged += new SignalChangedEventHandler(MyController_SignalChanged);
    
            // Each activation starts unchanged, so Save stays disabled until a toggle is clicked
            // or a sensor reading arrives.
            m_haveChanges = false; 
            btnSave.Enabled = false;
  
            lbl_PrnterName.TextDatabaseKey = MyController.PrinterName;
            lbl_SerialNumber.Text = MyController.SerialNumber;
            _OutputLocation = MyController.OutputLocation;
            _OutputLocationsList = MyController.OutputLocationsList;
            _OutputLocationsInUseList = MyController.OutputLocationsInUseList;

            // Opens on the page that holds the current location. For example, index 8 gives page 8
            // / 6 = 1, so m_nFirstItem is 6 and the location sits in slot 2. An index of 0 or
            // below opens the first page.
            m_nSelectedItem = MyController.GetOutputLocationIndex(_OutputLocation);
            if (m_nSelectedItem > 0)
            {
                int intPage = m_nSelectedItem / NUM_LOCATIONS_PER_PAGE;
                m_nFirstItem = intPage * NUM_LOCATIONS_PER_PAGE;
            }
            else
            {
                m_nFirstItem = 0;
            }

            // Must run after _OutputLocation and both lists are loaded, because it reads all
            // three.
            PopulateLocations();

            _currentPriority = MyController.PrinterPriority;                 
            _priorityNumList = MyController.PossiblePriorityList;
            _priorityStringList = MyController.PossiblePriorityStringsList;
            PopulatePriorities();
            _logger.LogInfo("Device:[{0}]\nLocation:[{1}]\nSN:[{2}]\nPriority:[{3}]", new object[] { lbl_PrnterName.TextDatabaseKey, _OutputLocation, lbl_SerialNumber.Text, _currentPriority });
        }

        public void KioskViewRemoved()
        {
            // A fresh delegate for the same target and method compares equal, so this removes the
            // handler added on activation.
            MyController.SignalChanged -= new SignalChangedEventHandler(MyController_SignalChanged);

            MyController.LeavingForm();
        }

        private void MyController_SignalChanged(SignalInfo signal, int value)
        {
            // Readings may arrive on another thread. The call is re-posted to the UI thread, and
            // the return stops this call from touching the labels.
            if (UIPManager.InvokeRequired())
            {
                UIPManager.InvokeControl.Invoke(new SignalChangedEventHandler(MyController_SignalChanged), new object[] { signal, value });
                return;
            }
            // For example, name "T", serial "S1", bit 3 and value 1 give "(T) S1/3 = 1"; a null
            // name drops the parenthesised prefix.
            traySensorValue.Text = string.Format("{0}{1}/{2} = {3}",
                               signal.Name != null ? string.Format("({0}) ", signal.Name) : "",
                               signal.SerialNumber,
                               signal.BitPosition,
                               value);
            // Any sensor reading enables Save, even if no location or priority was touched.
            SettingChanged();
        }

        #region BUTTON HANDLERS
        protected override void btnSave_Click(object sender, System.EventArgs e)
        {
            // With nothing changed, Save only leaves the form, just as Cancel does.
            if (!m_haveChanges)
            {
                MyController.CancelBtnClicked();
                return;
            }

            // Both values are handed over before SaveBtnClicked, so the controller has them when
            // it stores. The index is absolute, or -1 for no location.
            MyController.SetOutputLocationIndex(m_nSelectedItem);
            MyController.PrinterPriority = _currentPriority;	
            MyController.SaveBtnClicked();
        }

        protected override void btnCancel_Click(object sender, System.EventArgs e)
        {
            MyController.CancelBtnClicked();
        }

        #endregion

        #region HELPER

        private void SettingChanged()
        {
            btnSave.Enabled = true;
            m_haveChanges = true;
        }

        private void PopulatePriorities()
        {
            // Everything is hidden first, so slots left over from a longer priority list do not
            // stay visible.
            lbl_Priority_Header.Visible = false;
            for (int idx = 0; idx < NUM_PRIORITY_PER_PAGE; idx++)
            {
                _arr_Priority_btn[idx].Visible = false;
                _arr_Priority_lbl[idx].Visible = false;
            }

            // The priority section stays hidden when there is at most one choice or the controller
            // reports a large-volume printer.
            if ((_priorityNumList.Count > 1) && (!MyController.IsLargeVolume)) // Don't need priority controls if there's only 1 choice
            {
                lbl_Priority_Header.Visible = true;

                for (int idx = 0; idx < _priorityNumList.Count; idx++)
                {
                    // Entries after the fourth have no slot and cannot be chosen.
                    if (idx >= NUM_PRIORITY_PER_PAGE) break;  // no ui for more than 4

                    _arr_Priority_btn[idx].Visible = true;
                    _arr_Priority_lbl[idx].Visible = true;
                    // The string list is read at the same index as the number list, so the two
                    // controller lists must be parallel.
                    _arr_Priority_lbl[idx].DatabaseKey = MyController.GetPrinterPriorityTag((string)_priorityStringList[idx]);
                    // A slot is checked when its value equals the current priority; if none match,
                    // no priority toggle is checked.
                    _arr_Priority_btn[idx].Checked = (_currentPriority == ((int)_priorityNumList[idx]));
                }
            }
        }
        private void PopulateLocations()
        {
            // None is checked only when the printer has no output location.
            imgToggle_LocationNone.Checked = _OutputLocation == null;

            for (int idx = 0; idx < NUM_LOCATIONS_PER_PAGE; idx++)
            {
                int printerIdx = idx + m_nFirstItem;

                // Slots past the end of the list are hidden, for example slots 2 to 5 on the last
                // page of eight locations.
                if (printerIdx >= _OutputLocationsList.Count)
                {
                    _arr_Locations_btn[idx].Visible = false;
                    _arr_Locations_lbl[idx].Visible = false;
                    continue;
                }
                _arr_Locations_btn[idx].Visible = true;
                _arr_Locations_lbl[idx].Visible = true;

                string tempTag = (string)_OutputLocationsList[printerIdx];

                bool isEnabled = true;

                // A location used by another printer is disabled, but the printer's own current
                // location stays selectable even though it also appears in the in-use list.
                if (_OutputLocationsInUseList.Contains(tempTag) && !tempTag.Equals(_OutputLocation)) 
                {
                    isEnabled = false;
                }

                bool isDefaulted = false; 
                // The checked state comes from the stored location, not from m_nSelectedItem.
                // After a click and a page change, the original location shows as checked again.
                if (tempTag.Equals(_OutputLocation))
                {
                    isDefaulted = true;
                }

                _arr_Locations_btn[idx].Enabled = isEnabled;
                _arr_Locations_btn[idx].Checked = isDefaulted;
                _arr_Locations_lbl[idx].TextDatabaseKey = tempTag;
                _arr_Locations_lbl[idx].TextColorKey = isEnabled ? "default" : "FormSetupPassword.disabled";
            }
            // Called on each repopulate, so paging visibility follows the current list and printer
            // count.
            setPagingButtonVisibility();
        }

        /// <summary>
        /// Clears None and every location slot before checking the clicked toggle, so at most one
        /// location appears selected. It converts the slot index to an absolute index.
        /// </summary>
        private void SetToggleState(Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton itb, int idx)
        {
            SettingChanged();

            imgToggle_LocationNone.Checked = false;
            for (int i = 0; i < NUM_LOCATIONS_PER_PAGE; i++)
            {
                _arr_Locations_btn[i].Checked = false;
            }

            itb.Checked = true;

            // Slot 2 on a page starting at 6 records location 8.
            m_nSelectedItem = idx + m_nFirstItem;
        }

        /// <summary>
        /// Priority counterpart of SetToggleState; idx is the slot, which maps straight to
        /// _priorityNumList.
        /// </summary>
        private void SetPriorityToggleState(Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton itb, int idx)
        {
            SettingChanged();

            for (int i = 0; i < NUM_PRIORITY_PER_PAGE; i++)
            {
                _arr_Priority_btn[i].Checked = false;
            }

            itb.Checked = true;

            _currentPriority = ((int)_priorityNumList[idx]);
        }
        #endregion

        #region Location events 

        private void imgToggle_Location1_Click(object sender, System.EventArgs e)
        {
            SetToggleState(imgToggle_Location1, 0);

        }

        private void imgToggle_Location2_Click(object sender, System.EventArgs e)
        {
            SetToggleState(imgToggle_Location2, 1);
        }

        private void imgToggle_Location3_Click(object sender, System.EventArgs e)
        {
            SetToggleState(imgToggle_Location3, 2);


        }

        private void imgToggle_Location4_Click(object sender, System.EventArgs e)
        {
            SetToggleState(imgToggle_Location4, 3);


        }

        private void imgToggle_Location5_Click(object sender, System.EventArgs e)
        {
            SetToggleState(imgToggle_Location5, 4);


        }

        private void imgToggle_Location6_Click(object sender, System.EventArgs e)
        {
            SetToggleState(imgToggle_Location6, 5);

        }

        private void imgToggle_LocationNone_Click(object sender, System.EventArgs e)
        {
            SetToggleState(imgToggle_LocationNone, -1);
            // Needed because SetToggleState adds the page offset to -1. On the second page it
            // would record 5 instead of none.
            m_nSelectedItem = -1;

        }

        private void imgToggle_PriorityHigh_Click(object sender, System.EventArgs e)
        {
            SetPriorityToggleState(imgToggle_PriorityHigh, 0);

        }

        private void imgToggle_PriorityStandard_Click(object sender, System.EventArgs e)
        {
            SetPriorityToggleState(imgToggle_PriorityStandard, 1);

        }

        private void imgToggle_Priority3_Click(object sender, System.EventArgs e)
        {
            SetPriorityToggleState(imgToggle_Priority3, 2);

        }

        private void imgToggle_Priority4_Click(object sender, System.EventArgs e)
        {
            SetPriorityToggleState(imgToggle_Priority4, 3);

        }

        private void btnScrollLeft_Click(object sender, System.EventArgs e)
        {
            // Stepping back from the first page wraps to the last page. With 14 locations, 0 - 6 <
            // 0 gives (13 / 6) * 6 = 12.
            m_nFirstItem -= NUM_LOCATIONS_PER_PAGE;
            if (m_nFirstItem < 0 ) 
            {
                m_nFirstItem = ((MyController.OutputLocationsList.Count-1) / NUM_LOCATIONS_PER_PAGE) * NUM_LOCATIONS_PER_PAGE;

            }

            PopulateLocations();
        }

        private void btnScrollRight_Click(object sender, System.EventArgs e)
        {
            // Stepping past the last page wraps to the first. With 14 locations, 12 + 6 >= 14
            // resets to 0.
            if ((m_nFirstItem + NUM_LOCATIONS_PER_PAGE) >= MyController.OutputLocationsList.Count)
            {
                m_nFirstItem = 0;
            }
            else
            {
                m_nFirstItem += NUM_LOCATIONS_PER_PAGE;
            }

            PopulateLocations();
        }
        #endregion

        #region visibility methods
        private void setPagingButtonVisibility()
        {
            // Paging appears only when both the printer count and the location count exceed one
            // page.
            if ((MyController.NumPrinters > NUM_LOCATIONS_PER_PAGE)&&
                (_OutputLocationsList.Count > NUM_LOCATIONS_PER_PAGE))
            {
                // The designer creates both buttons disabled, so they are enabled here when paging
                // is needed.
                btnScrollRight.Enabled = btnScrollLeft.Enabled = true;
                btnScrollRight.Visible = btnScrollLeft.Visible= true;
            }
            else
            {
                btnScrollRight.Visible = btnScrollLeft.Visible = false;
            }
        }

        #endregion
        /// <summary>
        /// Everything the form needs from its controller: lifecycle calls, printer identity,
        /// location lists, priority choices and tray-sensor readings. GetOutputLocationIndex and
        /// SetOutputLocationIndex work in absolute list indexes, with -1 used for no location.
        /// SignalChanged may be raised off the UI thread, because its handler re-posts itself to
        /// the UI thread.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void LeavingForm();

            ViewChange ShouldShowForm();

            void SaveBtnClicked();
            void CancelBtnClicked();

            int NumPrinters { get; }

            string PrinterName { get; }
            string SerialNumber { get; }
            string OutputLocation { get; }

            int GetOutputLocationIndex(string loc);
            void SetOutputLocationIndex(int idx);

            ArrayList OutputLocationsList { get; }
            ArrayList OutputLocationsInUseList { get; }

            int PrinterPriority { get; set; }
            ArrayList PossiblePriorityList { get; }
            ArrayList PossiblePriorityStringsList { get; }
            string GetPrinterPriorityTag(string priorityString);

            bool IsLargeVolume { get; }

            bool TraySensorAvailable { get; }
            event SignalChangedEventHandler SignalChanged;
        }

    }
}
