/*
 * Lets the operator choose, for each of nine fixed destinations, whether this kiosk's slot or the
 * host slot fulfills it, and writes that choice back to the controller. When the view is
 * activated, the controller's possible and selected fulfiller tables are read, and each
 * destination's ButtonInfo records which sides are offered and which side is chosen. ShowPage then
 * copies that state into a grid of two-button radio rows. Row clicks update the ButtonInfo at
 * _pageStartIndex plus the row number, so the buttons and the ButtonInfo array are brought back in
 * step only by ShowPage. HandleAction copies the chosen sides into the selected table and either
 * reboots or runs the base action.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// View that presents, for each destination, two radio buttons for selecting whether
	/// this kiosk or the host kiosk fulfills it.
	/// </summary>
	public class FormResolveAmbiguitiesXL : SetupKioskFormBaseXL,IKioskViewTransition,IKioskActionSettings
	{
        /// <summary>
        /// Rows per page; the constructor fills exactly nine rows of _buttons and _labels, so
        /// raising this without wiring more rows leaves null entries. With nine destinations one
        /// page shows them all and the next button stays disabled, since 0 + 9 &lt; 9 is false.
        /// </summary>
        static private int		NUM_OF_FORM_BUTTONS = 9;
        /// <summary>
        /// Text color key for a side label whose button is disabled; ColorEnabled is used when the
        /// button is enabled.
        /// </summary>
        private const String    ColorDisabled = "FormResolveAmbiguities.Disabled";
        private const String    ColorEnabled = "default";
		private System.ComponentModel.Container components = null;
        private LoggingHelper   _logger;

        /// <summary>
        /// Keys into the controller's fulfiller tables, kept parallel to _destinationsLabels and
        /// _allDestinationInfo, so all three must list the same destinations in the same order.
        /// </summary>
        private string[]        _destinations = {"68XXLP", "8XXXLP", "8xDuplexThermalLP", "DuplexEPLP", "LocalCD", 
                                                 "ArchiveDVD", "Scanner", "PosterLP", "RapidScanner"};
        // _destinationsLabels only exists to provide the key for the label to update
        private string[]        _destinationsLabels = {"FormResolveAmbiguities.68XXLP", "FormResolveAmbiguities.8XXXLP", 
                                                       "FormResolveAmbiguities.8xDuplexThermalLP", "FormResolveAmbiguities.DuplexEPLP", 
                                                       "FormResolveAmbiguities.LocalCD", "FormResolveAmbiguities.ArchiveDVD",
                                                       "FormResolveAmbiguities.Scanner", "FormResolveAmbiguities.PosterLP", 
                                                       "FormResolveAmbiguities.RapidScanner"};
        private ImageToggleButton   device1Toggle1;
        private TransparentLabel    device1Label1;
        private ImageToggleButton   device1Toggle2;
        private TransparentLabel    device1Label2;
        private TransparentLabel    device1Label;
        private TransparentLabel    device2Label;
        private ImageToggleButton   device2Toggle2;
        private TransparentLabel    device2Label2;
        private ImageToggleButton   device2Toggle1;
        private TransparentLabel    device2Label1;
        private TransparentLabel    device3Label;
        private ImageToggleButton   device3Toggle2;
        private TransparentLabel    device3Label2;
        private ImageToggleButton   device3Toggle1;
        private TransparentLabel    device3Label1;
        private TransparentLabel    device4Label;
        private ImageToggleButton   device4Toggle2;
        private TransparentLabel    device4Label2;
        private ImageToggleButton   device4Toggle1;
        private TransparentLabel    device4Label1;
		private DummyController		_dummy;
        /// <summary>
        /// One entry per destination, created once in the constructor; it holds which sides are
        /// offered and which side is chosen, and it survives paging, so choices made on other pages
        /// are kept.
        /// </summary>
        private ButtonInfo[]        _allDestinationInfo;
        // Destination, slot
        private Hashtable[]			_possibleFulfillers;
        /// <summary>
        /// Arrays taken from the controller on activation; only element 1 of each is read or
        /// written here, and HandleAction changes that Hashtable in place before handing the array
        /// back.
        /// </summary>
        private Hashtable[]			_selectedFulfillers;
        /// <summary>
        /// Indexed [row, side]: side 0 is this kiosk's button and side 1 the host's, matching the
        /// EnableLocal and EnableHost calls in the click handlers.
        /// </summary>
        private ImageToggleButton[,]    _buttons;
        /// <summary>
        /// One group per row, rebuilt by ClearPage with AlwaysOneChecked set.
        /// </summary>
        private RadioGroup[]			_radios;	

        private TransparentLabel[,]     _labels;
        private TransparentLabel    device5Label;
        private ImageToggleButton   device5Toggle2;
        private TransparentLabel    device5Label2;
        private ImageToggleButton   device5Toggle1;
        private TransparentLabel    device5Label1;
        private TransparentLabel    device6Label;
        private ImageToggleButton   device6Toggle2;
        private TransparentLabel    device6Label2;
        private ImageToggleButton   device6Toggle1;
        private TransparentLabel    device6Label1;
        private ImageButton         nextBtn;
        private ImageButton         previousBtn;
        /// <summary>
        /// Index in _destinations of the destination shown in row 0; row i shows destination
        /// _pageStartIndex + i.
        /// </summary>
        private int                 _pageStartIndex;
        // Used to show/hide radioLabel
        private TransparentLabel[]  _radioLabels;
        private TransparentLabel    device7Label;
        private ImageToggleButton   device7Toggle1;
        private TransparentLabel    device7Label1;
        private ImageToggleButton   device7Toggle2;
        private TransparentLabel    device7Label2;
        private TransparentLabel    device8Label;
        private ImageToggleButton   device8Toggle1;
        private TransparentLabel    device8Label1;
        private ImageToggleButton   device8Toggle2;
        private TransparentLabel    device8Label2;
        private TransparentLabel    device9Label;
        private ImageToggleButton   device9Toggle1;
        private TransparentLabel    device9Label1;
        private ImageToggleButton   device9Toggle2;
        private TransparentLabel    device9Label2;
        /// <summary>
        /// Falls back to a lazily created DummyController only when no controller is attached and
        /// DebugMode is set, reusing that instance afterwards; otherwise it returns the attached
        /// controller cast with as, which yields null if it does not implement IController.
        /// </summary>
        private FormResolveAmbiguities.IController         MyController
        {
            get
            {
                if(null == Controller && DebugMode)
		        {
			        // Leave this code until done testing
			        if(_dummy == null)
			        {
				        _dummy = new DummyController(null);
			        }

			        return _dummy as FormResolveAmbiguities.IController;
		        }

		        return Controller as FormResolveAmbiguities.IController;
            }
        }
		public FormResolveAmbiguitiesXL(ViewSettings viewSettings): base(viewSettings)
		{
			// Must run first, because the arrays below copy references to controls that exist only
			// after the designer code creates them.
			InitializeComponent();
            _logger = new LoggingHelper("FormResolveAmbiguities");

            _buttons = new ImageToggleButton[NUM_OF_FORM_BUTTONS,2];
            _labels = new TransparentLabel[NUM_OF_FORM_BUTTONS,2];

            _buttons[0,0] = device1Toggle1;
            _buttons[0,1] = device1Toggle2;

            _buttons[1,0] = device2Toggle1;
            _buttons[1,1] = device2Toggle2;

            _buttons[2,0] = device3Toggle1;
            _buttons[2,1] = device3Toggle2;

            _buttons[3,0] = device4Toggle1;
            _buttons[3,1] = device4Toggle2;

            _buttons[4,0] = device5Toggle1;
            _buttons[4,1] = device5Toggle2;

            _buttons[5,0] = device6Toggle1;
            _buttons[5,1] = device6Toggle2;

            _buttons[6,0] = device7Toggle1;
            _buttons[6,1] = device7Toggle2;

            _buttons[7,0] = device8Toggle1;
            _buttons[7,1] = device8Toggle2;

            _buttons[8,0] = device9Toggle1;
            _buttons[8,1] = device9Toggle2;

            _labels[0,0] = device1Label1;
            _labels[0,1] = device1Label2;

            _labels[1,0] = device2Label1;
            _labels[1,1] = device2Label2;

            _labels[2,0] = device3Label1;
            _labels[2,1] = device3Label2;

            _labels[3,0] = device4Label1;
            _labels[3,1] = device4Label2;

            _labels[4,0] = device5Label1;
            _labels[4,1] = device5Label2;

            _labels[5,0] = device6Label1;
            _labels[5,1] = device6Label2;

            // In rows 7 to 9 the "this kiosk" label is Label2 and the host label is Label1
            _labels[6,0] = device7Label2;
            _labels[6,1] = device7Label1;

            _labels[7,0] = device8Label2;
            _labels[7,1] = device8Label1;

            _labels[8,0] = device9Label2;
            _labels[8,1] = device9Label1;

            // Must be allocated before ClearPage, whose loop is bounded by this array's length.
            _radios = new RadioGroup[NUM_OF_FORM_BUTTONS];

            ClearPage();
            _allDestinationInfo = new ButtonInfo[_destinations.Length];
            for(int i=0;i<_destinations.Length;i++)
            {
                _allDestinationInfo[i] = new ButtonInfo(_destinations[i]);
            }

            _radioLabels = new TransparentLabel[] {device1Label, device2Label, device3Label, device4Label, device5Label,
                                                      device6Label, device7Label, device8Label, device9Label};

        }
        /// <summary>
        /// Resets every row to disabled and unchecked with the disabled label color, and replaces
        /// each row's RadioGroup with a new one over that row's two buttons; ShowPage later
        /// re-enables rows from ButtonInfo.
        /// </summary>
        private void ClearPage()
        {
            for(int i=0;i<_radios.Length;i++)
            {
                ImageToggleButton[] group = new ImageToggleButton[2];
                for(int j=0;j<2;j++)
                {
                    _labels[i,j].TextColorKey = ColorDisabled;
                    _buttons[i,j].Enabled = _buttons[i,j].Checked = false;
                    group[j] = _buttons[i,j];
                }
                _radios[i] = new RadioGroup(group);
                _radios[i].AlwaysOneChecked = true;
                _radios[i].Initialize();
        }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.device1Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device1Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device1Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device1Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device2Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device2Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device2Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device2Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device3Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device3Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device3Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device3Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device4Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device4Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device4Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device4Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device5Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device5Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device5Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device5Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device6Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device6Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device6Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device6Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device6Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.nextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.device7Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device7Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device7Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device7Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device7Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device8Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device8Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device8Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device8Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device8Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device9Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device9Toggle1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device9Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.device9Toggle2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.device9Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // device1Toggle1
            // 
            this.device1Toggle1.Checked = false;
            this.device1Toggle1.DatabaseKey = "Common.Radio2";
            this.device1Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Toggle1.Hilighted = false;
            this.device1Toggle1.IdentifierForControl = null;
            this.device1Toggle1.Location = new System.Drawing.Point(115, 116);
            this.device1Toggle1.Name = "device1Toggle1";
            this.device1Toggle1.SecureLogging = false;
            this.device1Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device1Toggle1.StaticContentControl = false;
            this.device1Toggle1.TabIndex = 87;
            this.device1Toggle1.Text = null;
            this.device1Toggle1.TextAlignLocked = false;
            this.device1Toggle1.TextColorKey = null;
            this.device1Toggle1.TextDatabaseKey = null;
            this.device1Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Toggle1.TextMargin = 0;
            this.device1Toggle1.TextOpacity = 255;
            this.device1Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device1Toggle1.TextUseParentText = false;
            this.device1Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device1Toggle1.Click += new System.EventHandler(this.device1Toggle1_Click);
            // 
            // device1Label1
            // 
            this.device1Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device1Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device1Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Label1.ForeColor = System.Drawing.Color.White;
            this.device1Label1.IdentifierForControl = null;
            this.device1Label1.Location = new System.Drawing.Point(179, 124);
            this.device1Label1.Name = "device1Label1";
            this.device1Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device1Label1.Size = new System.Drawing.Size(240, 46);
            this.device1Label1.StaticContentControl = false;
            this.device1Label1.TabIndex = 86;
            this.device1Label1.Text = "Single Kiosk";
            this.device1Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device1Label1.TextAlignLocked = false;
            this.device1Label1.TextColorKey = null;
            this.device1Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device1Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Label1.TextMargin = 0;
            this.device1Label1.TextOpacity = 255;
            this.device1Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device1Label1.TextUseParentText = true;
            this.device1Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device1Toggle2
            // 
            this.device1Toggle2.Checked = false;
            this.device1Toggle2.DatabaseKey = "Common.Radio2";
            this.device1Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Toggle2.Hilighted = false;
            this.device1Toggle2.IdentifierForControl = null;
            this.device1Toggle2.Location = new System.Drawing.Point(437, 116);
            this.device1Toggle2.Name = "device1Toggle2";
            this.device1Toggle2.SecureLogging = false;
            this.device1Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device1Toggle2.StaticContentControl = false;
            this.device1Toggle2.TabIndex = 89;
            this.device1Toggle2.Text = null;
            this.device1Toggle2.TextAlignLocked = false;
            this.device1Toggle2.TextColorKey = null;
            this.device1Toggle2.TextDatabaseKey = null;
            this.device1Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Toggle2.TextMargin = 0;
            this.device1Toggle2.TextOpacity = 255;
            this.device1Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device1Toggle2.TextUseParentText = false;
            this.device1Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device1Toggle2.Click += new System.EventHandler(this.device1Toggle2_Click);
            // 
            // device1Label2
            // 
            this.device1Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device1Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device1Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Label2.ForeColor = System.Drawing.Color.White;
            this.device1Label2.IdentifierForControl = null;
            this.device1Label2.Location = new System.Drawing.Point(500, 124);
            this.device1Label2.Name = "device1Label2";
            this.device1Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device1Label2.Size = new System.Drawing.Size(240, 46);
            this.device1Label2.StaticContentControl = false;
            this.device1Label2.TabIndex = 88;
            this.device1Label2.Text = "Single Kiosk";
            this.device1Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device1Label2.TextAlignLocked = false;
            this.device1Label2.TextColorKey = null;
            this.device1Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device1Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Label2.TextMargin = 0;
            this.device1Label2.TextOpacity = 255;
            this.device1Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device1Label2.TextUseParentText = true;
            this.device1Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device1Label
            // 
            this.device1Label.DatabaseKey = "FormResolveAmbiguities.68XXLP";
            this.device1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Label.ForeColor = System.Drawing.Color.White;
            this.device1Label.IdentifierForControl = null;
            this.device1Label.Location = new System.Drawing.Point(121, 86);
            this.device1Label.Name = "device1Label";
            this.device1Label.Size = new System.Drawing.Size(600, 24);
            this.device1Label.StaticContentControl = false;
            this.device1Label.TabIndex = 90;
            this.device1Label.Text = "device7Label";
            this.device1Label.TextAlignLocked = false;
            this.device1Label.TextColorKey = null;
            this.device1Label.TextDatabaseKey = "FormResolveAmbiguities.68XXLP";
            this.device1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device1Label.TextMargin = 0;
            this.device1Label.TextOpacity = 255;
            this.device1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device1Label.TextUseParentText = true;
            this.device1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device2Label
            // 
            this.device2Label.DatabaseKey = "FormResolveAmbiguities.8XXXLP";
            this.device2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Label.ForeColor = System.Drawing.Color.White;
            this.device2Label.IdentifierForControl = null;
            this.device2Label.Location = new System.Drawing.Point(121, 196);
            this.device2Label.Name = "device2Label";
            this.device2Label.Size = new System.Drawing.Size(600, 24);
            this.device2Label.StaticContentControl = false;
            this.device2Label.TabIndex = 95;
            this.device2Label.Text = "device7Label";
            this.device2Label.TextAlignLocked = false;
            this.device2Label.TextColorKey = null;
            this.device2Label.TextDatabaseKey = "FormResolveAmbiguities.8XXXLP";
            this.device2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Label.TextMargin = 0;
            this.device2Label.TextOpacity = 255;
            this.device2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device2Label.TextUseParentText = true;
            this.device2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device2Toggle2
            // 
            this.device2Toggle2.Checked = false;
            this.device2Toggle2.DatabaseKey = "Common.Radio2";
            this.device2Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Toggle2.Hilighted = false;
            this.device2Toggle2.IdentifierForControl = null;
            this.device2Toggle2.Location = new System.Drawing.Point(437, 226);
            this.device2Toggle2.Name = "device2Toggle2";
            this.device2Toggle2.SecureLogging = false;
            this.device2Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device2Toggle2.StaticContentControl = false;
            this.device2Toggle2.TabIndex = 94;
            this.device2Toggle2.Text = null;
            this.device2Toggle2.TextAlignLocked = false;
            this.device2Toggle2.TextColorKey = null;
            this.device2Toggle2.TextDatabaseKey = null;
            this.device2Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Toggle2.TextMargin = 0;
            this.device2Toggle2.TextOpacity = 255;
            this.device2Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device2Toggle2.TextUseParentText = false;
            this.device2Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device2Toggle2.Click += new System.EventHandler(this.device2Toggle2_Click);
            // 
            // device2Label2
            // 
            this.device2Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device2Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device2Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Label2.ForeColor = System.Drawing.Color.White;
            this.device2Label2.IdentifierForControl = null;
            this.device2Label2.Location = new System.Drawing.Point(500, 234);
            this.device2Label2.Name = "device2Label2";
            this.device2Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device2Label2.Size = new System.Drawing.Size(240, 46);
            this.device2Label2.StaticContentControl = false;
            this.device2Label2.TabIndex = 93;
            this.device2Label2.Text = "Single Kiosk";
            this.device2Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device2Label2.TextAlignLocked = false;
            this.device2Label2.TextColorKey = null;
            this.device2Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device2Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Label2.TextMargin = 0;
            this.device2Label2.TextOpacity = 255;
            this.device2Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device2Label2.TextUseParentText = true;
            this.device2Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device2Toggle1
            // 
            this.device2Toggle1.Checked = false;
            this.device2Toggle1.DatabaseKey = "Common.Radio2";
            this.device2Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Toggle1.Hilighted = false;
            this.device2Toggle1.IdentifierForControl = null;
            this.device2Toggle1.Location = new System.Drawing.Point(115, 226);
            this.device2Toggle1.Name = "device2Toggle1";
            this.device2Toggle1.SecureLogging = false;
            this.device2Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device2Toggle1.StaticContentControl = false;
            this.device2Toggle1.TabIndex = 92;
            this.device2Toggle1.Text = null;
            this.device2Toggle1.TextAlignLocked = false;
            this.device2Toggle1.TextColorKey = null;
            this.device2Toggle1.TextDatabaseKey = null;
            this.device2Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Toggle1.TextMargin = 0;
            this.device2Toggle1.TextOpacity = 255;
            this.device2Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device2Toggle1.TextUseParentText = false;
            this.device2Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device2Toggle1.Click += new System.EventHandler(this.device2Toggle1_Click);
            // 
            // device2Label1
            // 
            this.device2Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device2Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device2Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Label1.ForeColor = System.Drawing.Color.White;
            this.device2Label1.IdentifierForControl = null;
            this.device2Label1.Location = new System.Drawing.Point(179, 234);
            this.device2Label1.Name = "device2Label1";
            this.device2Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device2Label1.Size = new System.Drawing.Size(240, 46);
            this.device2Label1.StaticContentControl = false;
            this.device2Label1.TabIndex = 91;
            this.device2Label1.Text = "Single Kiosk";
            this.device2Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device2Label1.TextAlignLocked = false;
            this.device2Label1.TextColorKey = null;
            this.device2Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device2Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device2Label1.TextMargin = 0;
            this.device2Label1.TextOpacity = 255;
            this.device2Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device2Label1.TextUseParentText = true;
            this.device2Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device3Label
            // 
            this.device3Label.DatabaseKey = "FormResolveAmbiguities.8xDuplexThermalLP";
            this.device3Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Label.ForeColor = System.Drawing.Color.White;
            this.device3Label.IdentifierForControl = null;
            this.device3Label.Location = new System.Drawing.Point(121, 306);
            this.device3Label.Name = "device3Label";
            this.device3Label.Size = new System.Drawing.Size(600, 24);
            this.device3Label.StaticContentControl = false;
            this.device3Label.TabIndex = 100;
            this.device3Label.Text = "device7Label";
            this.device3Label.TextAlignLocked = false;
            this.device3Label.TextColorKey = null;
            this.device3Label.TextDatabaseKey = "FormResolveAmbiguities.8xDuplexThermalLP";
            this.device3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Label.TextMargin = 0;
            this.device3Label.TextOpacity = 255;
            this.device3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device3Label.TextUseParentText = true;
            this.device3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device3Toggle2
            // 
            this.device3Toggle2.Checked = false;
            this.device3Toggle2.DatabaseKey = "Common.Radio2";
            this.device3Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Toggle2.Hilighted = false;
            this.device3Toggle2.IdentifierForControl = null;
            this.device3Toggle2.Location = new System.Drawing.Point(437, 336);
            this.device3Toggle2.Name = "device3Toggle2";
            this.device3Toggle2.SecureLogging = false;
            this.device3Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device3Toggle2.StaticContentControl = false;
            this.device3Toggle2.TabIndex = 99;
            this.device3Toggle2.Text = null;
            this.device3Toggle2.TextAlignLocked = false;
            this.device3Toggle2.TextColorKey = null;
            this.device3Toggle2.TextDatabaseKey = null;
            this.device3Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Toggle2.TextMargin = 0;
            this.device3Toggle2.TextOpacity = 255;
            this.device3Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device3Toggle2.TextUseParentText = false;
            this.device3Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device3Toggle2.Click += new System.EventHandler(this.device3Toggle2_Click);
            // 
            // device3Label2
            // 
            this.device3Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device3Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device3Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Label2.ForeColor = System.Drawing.Color.White;
            this.device3Label2.IdentifierForControl = null;
            this.device3Label2.Location = new System.Drawing.Point(500, 344);
            this.device3Label2.Name = "device3Label2";
            this.device3Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device3Label2.Size = new System.Drawing.Size(240, 46);
            this.device3Label2.StaticContentControl = false;
            this.device3Label2.TabIndex = 98;
            this.device3Label2.Text = "Single Kiosk";
            this.device3Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device3Label2.TextAlignLocked = false;
            this.device3Label2.TextColorKey = null;
            this.device3Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device3Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Label2.TextMargin = 0;
            this.device3Label2.TextOpacity = 255;
            this.device3Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device3Label2.TextUseParentText = true;
            this.device3Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device3Toggle1
            // 
            this.device3Toggle1.Checked = false;
            this.device3Toggle1.DatabaseKey = "Common.Radio2";
            this.device3Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Toggle1.Hilighted = false;
            this.device3Toggle1.IdentifierForControl = null;
            this.device3Toggle1.Location = new System.Drawing.Point(115, 336);
            this.device3Toggle1.Name = "device3Toggle1";
            this.device3Toggle1.SecureLogging = false;
            this.device3Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device3Toggle1.StaticContentControl = false;
            this.device3Toggle1.TabIndex = 97;
            this.device3Toggle1.Text = null;
            this.device3Toggle1.TextAlignLocked = false;
            this.device3Toggle1.TextColorKey = null;
            this.device3Toggle1.TextDatabaseKey = null;
            this.device3Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Toggle1.TextMargin = 0;
            this.device3Toggle1.TextOpacity = 255;
            this.device3Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device3Toggle1.TextUseParentText = false;
            this.device3Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device3Toggle1.Click += new System.EventHandler(this.device3Toggle1_Click);
            // 
            // device3Label1
            // 
            this.device3Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device3Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device3Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Label1.ForeColor = System.Drawing.Color.White;
            this.device3Label1.IdentifierForControl = null;
            this.device3Label1.Location = new System.Drawing.Point(179, 344);
            this.device3Label1.Name = "device3Label1";
            this.device3Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device3Label1.Size = new System.Drawing.Size(240, 46);
            this.device3Label1.StaticContentControl = false;
            this.device3Label1.TabIndex = 96;
            this.device3Label1.Text = "Single Kiosk";
            this.device3Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device3Label1.TextAlignLocked = false;
            this.device3Label1.TextColorKey = null;
            this.device3Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device3Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device3Label1.TextMargin = 0;
            this.device3Label1.TextOpacity = 255;
            this.device3Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device3Label1.TextUseParentText = true;
            this.device3Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device4Label
            // 
            this.device4Label.DatabaseKey = "FormResolveAmbiguities.DuplexEPLP";
            this.device4Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Label.ForeColor = System.Drawing.Color.White;
            this.device4Label.IdentifierForControl = null;
            this.device4Label.Location = new System.Drawing.Point(121, 416);
            this.device4Label.Name = "device4Label";
            this.device4Label.Size = new System.Drawing.Size(600, 24);
            this.device4Label.StaticContentControl = false;
            this.device4Label.TabIndex = 105;
            this.device4Label.Text = "device7Label";
            this.device4Label.TextAlignLocked = false;
            this.device4Label.TextColorKey = null;
            this.device4Label.TextDatabaseKey = "FormResolveAmbiguities.DuplexEPLP";
            this.device4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Label.TextMargin = 0;
            this.device4Label.TextOpacity = 255;
            this.device4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device4Label.TextUseParentText = true;
            this.device4Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device4Toggle2
            // 
            this.device4Toggle2.Checked = false;
            this.device4Toggle2.DatabaseKey = "Common.Radio2";
            this.device4Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Toggle2.Hilighted = false;
            this.device4Toggle2.IdentifierForControl = null;
            this.device4Toggle2.Location = new System.Drawing.Point(437, 446);
            this.device4Toggle2.Name = "device4Toggle2";
            this.device4Toggle2.SecureLogging = false;
            this.device4Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device4Toggle2.StaticContentControl = false;
            this.device4Toggle2.TabIndex = 104;
            this.device4Toggle2.Text = null;
            this.device4Toggle2.TextAlignLocked = false;
            this.device4Toggle2.TextColorKey = null;
            this.device4Toggle2.TextDatabaseKey = null;
            this.device4Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Toggle2.TextMargin = 0;
            this.device4Toggle2.TextOpacity = 255;
            this.device4Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device4Toggle2.TextUseParentText = false;
            this.device4Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device4Toggle2.Click += new System.EventHandler(this.device4Toggle2_Click);
            // 
            // device4Label2
            // 
            this.device4Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device4Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device4Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Label2.ForeColor = System.Drawing.Color.White;
            this.device4Label2.IdentifierForControl = null;
            this.device4Label2.Location = new System.Drawing.Point(500, 454);
            this.device4Label2.Name = "device4Label2";
            this.device4Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device4Label2.Size = new System.Drawing.Size(240, 46);
            this.device4Label2.StaticContentControl = false;
            this.device4Label2.TabIndex = 103;
            this.device4Label2.Text = "Single Kiosk";
            this.device4Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device4Label2.TextAlignLocked = false;
            this.device4Label2.TextColorKey = null;
            this.device4Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device4Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Label2.TextMargin = 0;
            this.device4Label2.TextOpacity = 255;
            this.device4Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device4Label2.TextUseParentText = true;
            this.device4Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device4Toggle1
            // 
            this.device4Toggle1.Checked = false;
            this.device4Toggle1.DatabaseKey = "Common.Radio2";
            this.device4Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Toggle1.Hilighted = false;
            this.device4Toggle1.IdentifierForControl = null;
            this.device4Toggle1.Location = new System.Drawing.Point(115, 446);
            this.device4Toggle1.Name = "device4Toggle1";
            this.device4Toggle1.SecureLogging = false;
            this.device4Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device4Toggle1.StaticContentControl = false;
            this.device4Toggle1.TabIndex = 102;
            this.device4Toggle1.Text = null;
            this.device4Toggle1.TextAlignLocked = false;
            this.device4Toggle1.TextColorKey = null;
            this.device4Toggle1.TextDatabaseKey = null;
            this.device4Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Toggle1.TextMargin = 0;
            this.device4Toggle1.TextOpacity = 255;
            this.device4Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device4Toggle1.TextUseParentText = false;
            this.device4Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device4Toggle1.Click += new System.EventHandler(this.device4Toggle1_Click);
            // 
            // device4Label1
            // 
            this.device4Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device4Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device4Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Label1.ForeColor = System.Drawing.Color.White;
            this.device4Label1.IdentifierForControl = null;
            this.device4Label1.Location = new System.Drawing.Point(179, 454);
            this.device4Label1.Name = "device4Label1";
            this.device4Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device4Label1.Size = new System.Drawing.Size(240, 46);
            this.device4Label1.StaticContentControl = false;
            this.device4Label1.TabIndex = 101;
            this.device4Label1.Text = "Single Kiosk";
            this.device4Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device4Label1.TextAlignLocked = false;
            this.device4Label1.TextColorKey = null;
            this.device4Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device4Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device4Label1.TextMargin = 0;
            this.device4Label1.TextOpacity = 255;
            this.device4Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device4Label1.TextUseParentText = true;
            this.device4Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device5Label
            // 
            this.device5Label.DatabaseKey = "FormResolveAmbiguities.LocalCD";
            this.device5Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Label.ForeColor = System.Drawing.Color.White;
            this.device5Label.IdentifierForControl = null;
            this.device5Label.Location = new System.Drawing.Point(121, 526);
            this.device5Label.Name = "device5Label";
            this.device5Label.Size = new System.Drawing.Size(600, 24);
            this.device5Label.StaticContentControl = false;
            this.device5Label.TabIndex = 110;
            this.device5Label.Text = "device5Label";
            this.device5Label.TextAlignLocked = false;
            this.device5Label.TextColorKey = null;
            this.device5Label.TextDatabaseKey = "FormResolveAmbiguities.LocalCD";
            this.device5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Label.TextMargin = 0;
            this.device5Label.TextOpacity = 255;
            this.device5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device5Label.TextUseParentText = true;
            this.device5Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device5Toggle2
            // 
            this.device5Toggle2.Checked = false;
            this.device5Toggle2.DatabaseKey = "Common.Radio2";
            this.device5Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Toggle2.Hilighted = false;
            this.device5Toggle2.IdentifierForControl = null;
            this.device5Toggle2.Location = new System.Drawing.Point(437, 556);
            this.device5Toggle2.Name = "device5Toggle2";
            this.device5Toggle2.SecureLogging = false;
            this.device5Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device5Toggle2.StaticContentControl = false;
            this.device5Toggle2.TabIndex = 109;
            this.device5Toggle2.Text = null;
            this.device5Toggle2.TextAlignLocked = false;
            this.device5Toggle2.TextColorKey = null;
            this.device5Toggle2.TextDatabaseKey = null;
            this.device5Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Toggle2.TextMargin = 0;
            this.device5Toggle2.TextOpacity = 255;
            this.device5Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device5Toggle2.TextUseParentText = false;
            this.device5Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device5Toggle2.Click += new System.EventHandler(this.device5Toggle2_Click);
            // 
            // device5Label2
            // 
            this.device5Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device5Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device5Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Label2.ForeColor = System.Drawing.Color.White;
            this.device5Label2.IdentifierForControl = null;
            this.device5Label2.Location = new System.Drawing.Point(500, 564);
            this.device5Label2.Name = "device5Label2";
            this.device5Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device5Label2.Size = new System.Drawing.Size(240, 46);
            this.device5Label2.StaticContentControl = false;
            this.device5Label2.TabIndex = 108;
            this.device5Label2.Text = "Single Kiosk";
            this.device5Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device5Label2.TextAlignLocked = false;
            this.device5Label2.TextColorKey = null;
            this.device5Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device5Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Label2.TextMargin = 0;
            this.device5Label2.TextOpacity = 255;
            this.device5Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device5Label2.TextUseParentText = true;
            this.device5Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device5Toggle1
            // 
            this.device5Toggle1.Checked = false;
            this.device5Toggle1.DatabaseKey = "Common.Radio2";
            this.device5Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Toggle1.Hilighted = false;
            this.device5Toggle1.IdentifierForControl = null;
            this.device5Toggle1.Location = new System.Drawing.Point(115, 556);
            this.device5Toggle1.Name = "device5Toggle1";
            this.device5Toggle1.SecureLogging = false;
            this.device5Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device5Toggle1.StaticContentControl = false;
            this.device5Toggle1.TabIndex = 107;
            this.device5Toggle1.Text = null;
            this.device5Toggle1.TextAlignLocked = false;
            this.device5Toggle1.TextColorKey = null;
            this.device5Toggle1.TextDatabaseKey = null;
            this.device5Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Toggle1.TextMargin = 0;
            this.device5Toggle1.TextOpacity = 255;
            this.device5Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device5Toggle1.TextUseParentText = false;
            this.device5Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device5Toggle1.Click += new System.EventHandler(this.device5Toggle1_Click);
            // 
            // device5Label1
            // 
            this.device5Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device5Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device5Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Label1.ForeColor = System.Drawing.Color.White;
            this.device5Label1.IdentifierForControl = null;
            this.device5Label1.Location = new System.Drawing.Point(179, 564);
            this.device5Label1.Name = "device5Label1";
            this.device5Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device5Label1.Size = new System.Drawing.Size(240, 46);
            this.device5Label1.StaticContentControl = false;
            this.device5Label1.TabIndex = 106;
            this.device5Label1.Text = "Single Kiosk";
            this.device5Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device5Label1.TextAlignLocked = false;
            this.device5Label1.TextColorKey = null;
            this.device5Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device5Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device5Label1.TextMargin = 0;
            this.device5Label1.TextOpacity = 255;
            this.device5Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device5Label1.TextUseParentText = true;
            this.device5Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device6Label
            // 
            this.device6Label.DatabaseKey = "FormResolveAmbiguities.ArchiveDVD";
            this.device6Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device6Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Label.ForeColor = System.Drawing.Color.White;
            this.device6Label.IdentifierForControl = null;
            this.device6Label.Location = new System.Drawing.Point(121, 636);
            this.device6Label.Name = "device6Label";
            this.device6Label.Size = new System.Drawing.Size(600, 24);
            this.device6Label.StaticContentControl = false;
            this.device6Label.TabIndex = 115;
            this.device6Label.Text = "label";
            this.device6Label.TextAlignLocked = false;
            this.device6Label.TextColorKey = null;
            this.device6Label.TextDatabaseKey = "FormResolveAmbiguities.ArchiveDVD";
            this.device6Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Label.TextMargin = 0;
            this.device6Label.TextOpacity = 255;
            this.device6Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device6Label.TextUseParentText = true;
            this.device6Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device6Toggle2
            // 
            this.device6Toggle2.Checked = false;
            this.device6Toggle2.DatabaseKey = "Common.Radio2";
            this.device6Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Toggle2.Hilighted = false;
            this.device6Toggle2.IdentifierForControl = null;
            this.device6Toggle2.Location = new System.Drawing.Point(437, 666);
            this.device6Toggle2.Name = "device6Toggle2";
            this.device6Toggle2.SecureLogging = false;
            this.device6Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device6Toggle2.StaticContentControl = false;
            this.device6Toggle2.TabIndex = 114;
            this.device6Toggle2.Text = null;
            this.device6Toggle2.TextAlignLocked = false;
            this.device6Toggle2.TextColorKey = null;
            this.device6Toggle2.TextDatabaseKey = null;
            this.device6Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Toggle2.TextMargin = 0;
            this.device6Toggle2.TextOpacity = 255;
            this.device6Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device6Toggle2.TextUseParentText = false;
            this.device6Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device6Toggle2.Click += new System.EventHandler(this.device6Toggle2_Click);
            // 
            // device6Label2
            // 
            this.device6Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device6Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device6Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Label2.ForeColor = System.Drawing.Color.White;
            this.device6Label2.IdentifierForControl = null;
            this.device6Label2.Location = new System.Drawing.Point(500, 674);
            this.device6Label2.Name = "device6Label2";
            this.device6Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device6Label2.Size = new System.Drawing.Size(240, 46);
            this.device6Label2.StaticContentControl = false;
            this.device6Label2.TabIndex = 113;
            this.device6Label2.Text = "Single Kiosk";
            this.device6Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device6Label2.TextAlignLocked = false;
            this.device6Label2.TextColorKey = null;
            this.device6Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device6Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Label2.TextMargin = 0;
            this.device6Label2.TextOpacity = 255;
            this.device6Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device6Label2.TextUseParentText = true;
            this.device6Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device6Toggle1
            // 
            this.device6Toggle1.Checked = false;
            this.device6Toggle1.DatabaseKey = "Common.Radio2";
            this.device6Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Toggle1.Hilighted = false;
            this.device6Toggle1.IdentifierForControl = null;
            this.device6Toggle1.Location = new System.Drawing.Point(115, 666);
            this.device6Toggle1.Name = "device6Toggle1";
            this.device6Toggle1.SecureLogging = false;
            this.device6Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device6Toggle1.StaticContentControl = false;
            this.device6Toggle1.TabIndex = 112;
            this.device6Toggle1.Text = null;
            this.device6Toggle1.TextAlignLocked = false;
            this.device6Toggle1.TextColorKey = null;
            this.device6Toggle1.TextDatabaseKey = null;
            this.device6Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Toggle1.TextMargin = 0;
            this.device6Toggle1.TextOpacity = 255;
            this.device6Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device6Toggle1.TextUseParentText = false;
            this.device6Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device6Toggle1.Click += new System.EventHandler(this.device6Toggle1_Click);
            // 
            // device6Label1
            // 
            this.device6Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device6Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device6Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Label1.ForeColor = System.Drawing.Color.White;
            this.device6Label1.IdentifierForControl = null;
            this.device6Label1.Location = new System.Drawing.Point(179, 674);
            this.device6Label1.Name = "device6Label1";
            this.device6Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device6Label1.Size = new System.Drawing.Size(240, 46);
            this.device6Label1.StaticContentControl = false;
            this.device6Label1.TabIndex = 111;
            this.device6Label1.Text = "Single Kiosk";
            this.device6Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device6Label1.TextAlignLocked = false;
            this.device6Label1.TextColorKey = null;
            this.device6Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device6Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device6Label1.TextMargin = 0;
            this.device6Label1.TextOpacity = 255;
            this.device6Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device6Label1.TextUseParentText = true;
            this.device6Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nextBtn
            // 
            this.nextBtn.AutoClickEnabled = true;
            this.nextBtn.DatabaseKey = "Common.LongArrowNext";
            this.nextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.nextBtn.Hilighted = false;
            this.nextBtn.IdentifierForControl = null;
            this.nextBtn.Location = new System.Drawing.Point(765, 1024);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.SecureLogging = false;
            this.nextBtn.Size = new System.Drawing.Size(76, 56);
            this.nextBtn.StaticContentControl = false;
            this.nextBtn.TabIndex = 117;
            this.nextBtn.Text = "nextBtn";
            this.nextBtn.TextAlignLocked = false;
            this.nextBtn.TextColorKey = null;
            this.nextBtn.TextDatabaseKey = null;
            this.nextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.nextBtn.TextMargin = 0;
            this.nextBtn.TextOpacity = 255;
            this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.TextUseParentText = false;
            this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // previousBtn
            // 
            this.previousBtn.AutoClickEnabled = true;
            this.previousBtn.DatabaseKey = "Common.LongArrowPrev";
            this.previousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.previousBtn.Hilighted = false;
            this.previousBtn.IdentifierForControl = null;
            this.previousBtn.Location = new System.Drawing.Point(12, 1024);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.SecureLogging = false;
            this.previousBtn.Size = new System.Drawing.Size(76, 56);
            this.previousBtn.StaticContentControl = false;
            this.previousBtn.TabIndex = 116;
            this.previousBtn.Text = "previousBtn";
            this.previousBtn.TextAlignLocked = false;
            this.previousBtn.TextColorKey = null;
            this.previousBtn.TextDatabaseKey = null;
            this.previousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.previousBtn.TextMargin = 0;
            this.previousBtn.TextOpacity = 255;
            this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.TextUseParentText = false;
            this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
            // 
            // device7Label
            // 
            this.device7Label.DatabaseKey = "FormResolveAmbiguities.Scanner";
            this.device7Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device7Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Label.ForeColor = System.Drawing.Color.White;
            this.device7Label.IdentifierForControl = null;
            this.device7Label.Location = new System.Drawing.Point(121, 746);
            this.device7Label.Name = "device7Label";
            this.device7Label.Size = new System.Drawing.Size(600, 24);
            this.device7Label.StaticContentControl = false;
            this.device7Label.TabIndex = 132;
            this.device7Label.Text = "label";
            this.device7Label.TextAlignLocked = false;
            this.device7Label.TextColorKey = null;
            this.device7Label.TextDatabaseKey = "FormResolveAmbiguities.Scanner";
            this.device7Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Label.TextMargin = 0;
            this.device7Label.TextOpacity = 255;
            this.device7Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device7Label.TextUseParentText = true;
            this.device7Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device7Toggle1
            // 
            this.device7Toggle1.Checked = false;
            this.device7Toggle1.DatabaseKey = "Common.Radio2";
            this.device7Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Toggle1.Hilighted = false;
            this.device7Toggle1.IdentifierForControl = null;
            this.device7Toggle1.Location = new System.Drawing.Point(115, 776);
            this.device7Toggle1.Name = "device7Toggle1";
            this.device7Toggle1.SecureLogging = false;
            this.device7Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device7Toggle1.StaticContentControl = false;
            this.device7Toggle1.TabIndex = 131;
            this.device7Toggle1.Text = null;
            this.device7Toggle1.TextAlignLocked = false;
            this.device7Toggle1.TextColorKey = null;
            this.device7Toggle1.TextDatabaseKey = null;
            this.device7Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Toggle1.TextMargin = 0;
            this.device7Toggle1.TextOpacity = 255;
            this.device7Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device7Toggle1.TextUseParentText = false;
            this.device7Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device7Toggle1.Click += new System.EventHandler(this.device7Toggle1_Click);
            // 
            // device7Label1
            // 
            this.device7Label1.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device7Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device7Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Label1.ForeColor = System.Drawing.Color.White;
            this.device7Label1.IdentifierForControl = null;
            this.device7Label1.Location = new System.Drawing.Point(500, 784);
            this.device7Label1.Name = "device7Label1";
            this.device7Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device7Label1.Size = new System.Drawing.Size(240, 46);
            this.device7Label1.StaticContentControl = false;
            this.device7Label1.TabIndex = 130;
            this.device7Label1.Text = "Single Kiosk";
            this.device7Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device7Label1.TextAlignLocked = false;
            this.device7Label1.TextColorKey = null;
            this.device7Label1.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device7Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Label1.TextMargin = 0;
            this.device7Label1.TextOpacity = 255;
            this.device7Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device7Label1.TextUseParentText = true;
            this.device7Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device7Toggle2
            // 
            this.device7Toggle2.Checked = false;
            this.device7Toggle2.DatabaseKey = "Common.Radio2";
            this.device7Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Toggle2.Hilighted = false;
            this.device7Toggle2.IdentifierForControl = null;
            this.device7Toggle2.Location = new System.Drawing.Point(437, 776);
            this.device7Toggle2.Name = "device7Toggle2";
            this.device7Toggle2.SecureLogging = false;
            this.device7Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device7Toggle2.StaticContentControl = false;
            this.device7Toggle2.TabIndex = 129;
            this.device7Toggle2.Text = null;
            this.device7Toggle2.TextAlignLocked = false;
            this.device7Toggle2.TextColorKey = null;
            this.device7Toggle2.TextDatabaseKey = null;
            this.device7Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Toggle2.TextMargin = 0;
            this.device7Toggle2.TextOpacity = 255;
            this.device7Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device7Toggle2.TextUseParentText = false;
            this.device7Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device7Toggle2.Click += new System.EventHandler(this.device7Toggle2_Click);
            // 
            // device7Label2
            // 
            this.device7Label2.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device7Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device7Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Label2.ForeColor = System.Drawing.Color.White;
            this.device7Label2.IdentifierForControl = null;
            this.device7Label2.Location = new System.Drawing.Point(179, 784);
            this.device7Label2.Name = "device7Label2";
            this.device7Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device7Label2.Size = new System.Drawing.Size(240, 46);
            this.device7Label2.StaticContentControl = false;
            this.device7Label2.TabIndex = 128;
            this.device7Label2.Text = "Single Kiosk";
            this.device7Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device7Label2.TextAlignLocked = false;
            this.device7Label2.TextColorKey = null;
            this.device7Label2.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device7Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device7Label2.TextMargin = 0;
            this.device7Label2.TextOpacity = 255;
            this.device7Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device7Label2.TextUseParentText = true;
            this.device7Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device8Label
            // 
            this.device8Label.DatabaseKey = "FormResolveAmbiguities.PosterLP";
            this.device8Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device8Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Label.ForeColor = System.Drawing.Color.White;
            this.device8Label.IdentifierForControl = null;
            this.device8Label.Location = new System.Drawing.Point(121, 856);
            this.device8Label.Name = "device8Label";
            this.device8Label.Size = new System.Drawing.Size(600, 24);
            this.device8Label.StaticContentControl = false;
            this.device8Label.TabIndex = 127;
            this.device8Label.Text = "device7Label";
            this.device8Label.TextAlignLocked = false;
            this.device8Label.TextColorKey = null;
            this.device8Label.TextDatabaseKey = "FormResolveAmbiguities.PosterLP";
            this.device8Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Label.TextMargin = 0;
            this.device8Label.TextOpacity = 255;
            this.device8Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device8Label.TextUseParentText = true;
            this.device8Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device8Toggle1
            // 
            this.device8Toggle1.Checked = false;
            this.device8Toggle1.DatabaseKey = "Common.Radio2";
            this.device8Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Toggle1.Hilighted = false;
            this.device8Toggle1.IdentifierForControl = null;
            this.device8Toggle1.Location = new System.Drawing.Point(115, 886);
            this.device8Toggle1.Name = "device8Toggle1";
            this.device8Toggle1.SecureLogging = false;
            this.device8Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device8Toggle1.StaticContentControl = false;
            this.device8Toggle1.TabIndex = 126;
            this.device8Toggle1.Text = null;
            this.device8Toggle1.TextAlignLocked = false;
            this.device8Toggle1.TextColorKey = null;
            this.device8Toggle1.TextDatabaseKey = null;
            this.device8Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Toggle1.TextMargin = 0;
            this.device8Toggle1.TextOpacity = 255;
            this.device8Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device8Toggle1.TextUseParentText = false;
            this.device8Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device8Toggle1.Click += new System.EventHandler(this.device8Toggle1_Click);
            // 
            // device8Label1
            // 
            this.device8Label1.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device8Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device8Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Label1.ForeColor = System.Drawing.Color.White;
            this.device8Label1.IdentifierForControl = null;
            this.device8Label1.Location = new System.Drawing.Point(500, 894);
            this.device8Label1.Name = "device8Label1";
            this.device8Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device8Label1.Size = new System.Drawing.Size(240, 46);
            this.device8Label1.StaticContentControl = false;
            this.device8Label1.TabIndex = 125;
            this.device8Label1.Text = "Single Kiosk";
            this.device8Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device8Label1.TextAlignLocked = false;
            this.device8Label1.TextColorKey = null;
            this.device8Label1.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device8Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Label1.TextMargin = 0;
            this.device8Label1.TextOpacity = 255;
            this.device8Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device8Label1.TextUseParentText = true;
            this.device8Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device8Toggle2
            // 
            this.device8Toggle2.Checked = false;
            this.device8Toggle2.DatabaseKey = "Common.Radio2";
            this.device8Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Toggle2.Hilighted = false;
            this.device8Toggle2.IdentifierForControl = null;
            this.device8Toggle2.Location = new System.Drawing.Point(437, 886);
            this.device8Toggle2.Name = "device8Toggle2";
            this.device8Toggle2.SecureLogging = false;
            this.device8Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device8Toggle2.StaticContentControl = false;
            this.device8Toggle2.TabIndex = 124;
            this.device8Toggle2.Text = null;
            this.device8Toggle2.TextAlignLocked = false;
            this.device8Toggle2.TextColorKey = null;
            this.device8Toggle2.TextDatabaseKey = null;
            this.device8Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Toggle2.TextMargin = 0;
            this.device8Toggle2.TextOpacity = 255;
            this.device8Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device8Toggle2.TextUseParentText = false;
            this.device8Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device8Toggle2.Click += new System.EventHandler(this.device8Toggle2_Click);
            // 
            // device8Label2
            // 
            this.device8Label2.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device8Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device8Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Label2.ForeColor = System.Drawing.Color.White;
            this.device8Label2.IdentifierForControl = null;
            this.device8Label2.Location = new System.Drawing.Point(179, 894);
            this.device8Label2.Name = "device8Label2";
            this.device8Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device8Label2.Size = new System.Drawing.Size(240, 46);
            this.device8Label2.StaticContentControl = false;
            this.device8Label2.TabIndex = 123;
            this.device8Label2.Text = "Single Kiosk";
            this.device8Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device8Label2.TextAlignLocked = false;
            this.device8Label2.TextColorKey = null;
            this.device8Label2.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device8Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device8Label2.TextMargin = 0;
            this.device8Label2.TextOpacity = 255;
            this.device8Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device8Label2.TextUseParentText = true;
            this.device8Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device9Label
            // 
            this.device9Label.DatabaseKey = "FormResolveAmbiguities.RapidScanner";
            this.device9Label.Font = new System.Drawing.Font("Arial", 10F);
            this.device9Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Label.ForeColor = System.Drawing.Color.White;
            this.device9Label.IdentifierForControl = null;
            this.device9Label.Location = new System.Drawing.Point(121, 966);
            this.device9Label.Name = "device9Label";
            this.device9Label.Size = new System.Drawing.Size(600, 24);
            this.device9Label.StaticContentControl = false;
            this.device9Label.TabIndex = 122;
            this.device9Label.Text = "device7Label";
            this.device9Label.TextAlignLocked = false;
            this.device9Label.TextColorKey = null;
            this.device9Label.TextDatabaseKey = "FormResolveAmbiguities.RapidScanner";
            this.device9Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Label.TextMargin = 0;
            this.device9Label.TextOpacity = 255;
            this.device9Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device9Label.TextUseParentText = true;
            this.device9Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device9Toggle1
            // 
            this.device9Toggle1.Checked = false;
            this.device9Toggle1.DatabaseKey = "Common.Radio2";
            this.device9Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Toggle1.Hilighted = false;
            this.device9Toggle1.IdentifierForControl = null;
            this.device9Toggle1.Location = new System.Drawing.Point(115, 996);
            this.device9Toggle1.Name = "device9Toggle1";
            this.device9Toggle1.SecureLogging = false;
            this.device9Toggle1.Size = new System.Drawing.Size(62, 62);
            this.device9Toggle1.StaticContentControl = false;
            this.device9Toggle1.TabIndex = 121;
            this.device9Toggle1.Text = null;
            this.device9Toggle1.TextAlignLocked = false;
            this.device9Toggle1.TextColorKey = null;
            this.device9Toggle1.TextDatabaseKey = null;
            this.device9Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Toggle1.TextMargin = 0;
            this.device9Toggle1.TextOpacity = 255;
            this.device9Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device9Toggle1.TextUseParentText = false;
            this.device9Toggle1.Trimming = System.Drawing.StringTrimming.Word;
            this.device9Toggle1.Click += new System.EventHandler(this.device9Toggle1_Click);
            // 
            // device9Label1
            // 
            this.device9Label1.DatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device9Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device9Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Label1.ForeColor = System.Drawing.Color.White;
            this.device9Label1.IdentifierForControl = null;
            this.device9Label1.Location = new System.Drawing.Point(500, 1004);
            this.device9Label1.Name = "device9Label1";
            this.device9Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device9Label1.Size = new System.Drawing.Size(240, 46);
            this.device9Label1.StaticContentControl = false;
            this.device9Label1.TabIndex = 120;
            this.device9Label1.Text = "Single Kiosk";
            this.device9Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device9Label1.TextAlignLocked = false;
            this.device9Label1.TextColorKey = null;
            this.device9Label1.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
            this.device9Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Label1.TextMargin = 0;
            this.device9Label1.TextOpacity = 255;
            this.device9Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device9Label1.TextUseParentText = true;
            this.device9Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // device9Toggle2
            // 
            this.device9Toggle2.Checked = false;
            this.device9Toggle2.DatabaseKey = "Common.Radio2";
            this.device9Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Toggle2.Hilighted = false;
            this.device9Toggle2.IdentifierForControl = null;
            this.device9Toggle2.Location = new System.Drawing.Point(437, 996);
            this.device9Toggle2.Name = "device9Toggle2";
            this.device9Toggle2.SecureLogging = false;
            this.device9Toggle2.Size = new System.Drawing.Size(62, 62);
            this.device9Toggle2.StaticContentControl = false;
            this.device9Toggle2.TabIndex = 119;
            this.device9Toggle2.Text = null;
            this.device9Toggle2.TextAlignLocked = false;
            this.device9Toggle2.TextColorKey = null;
            this.device9Toggle2.TextDatabaseKey = null;
            this.device9Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Toggle2.TextMargin = 0;
            this.device9Toggle2.TextOpacity = 255;
            this.device9Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device9Toggle2.TextUseParentText = false;
            this.device9Toggle2.Trimming = System.Drawing.StringTrimming.Word;
            this.device9Toggle2.Click += new System.EventHandler(this.device9Toggle2_Click);
            // 
            // device9Label2
            // 
            this.device9Label2.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device9Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.device9Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Label2.ForeColor = System.Drawing.Color.White;
            this.device9Label2.IdentifierForControl = null;
            this.device9Label2.Location = new System.Drawing.Point(179, 1004);
            this.device9Label2.Name = "device9Label2";
            this.device9Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.device9Label2.Size = new System.Drawing.Size(240, 46);
            this.device9Label2.StaticContentControl = false;
            this.device9Label2.TabIndex = 118;
            this.device9Label2.Text = "Single Kiosk";
            this.device9Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.device9Label2.TextAlignLocked = false;
            this.device9Label2.TextColorKey = null;
            this.device9Label2.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
            this.device9Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ToggleButtonText;
            this.device9Label2.TextMargin = 0;
            this.device9Label2.TextOpacity = 255;
            this.device9Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.device9Label2.TextUseParentText = true;
            this.device9Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormResolveAmbiguitiesXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.device7Label);
            this.Controls.Add(this.device7Toggle1);
            this.Controls.Add(this.device7Label1);
            this.Controls.Add(this.device7Toggle2);
            this.Controls.Add(this.device7Label2);
            this.Controls.Add(this.device8Label);
            this.Controls.Add(this.device8Toggle1);
            this.Controls.Add(this.device8Label1);
            this.Controls.Add(this.device8Toggle2);
            this.Controls.Add(this.device8Label2);
            this.Controls.Add(this.device9Label);
            this.Controls.Add(this.device9Toggle1);
            this.Controls.Add(this.device9Label1);
            this.Controls.Add(this.device9Toggle2);
            this.Controls.Add(this.device9Label2);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.previousBtn);
            this.Controls.Add(this.device6Label);
            this.Controls.Add(this.device6Toggle2);
            this.Controls.Add(this.device6Label2);
            this.Controls.Add(this.device6Toggle1);
            this.Controls.Add(this.device6Label1);
            this.Controls.Add(this.device5Label);
            this.Controls.Add(this.device5Toggle2);
            this.Controls.Add(this.device5Label2);
            this.Controls.Add(this.device5Toggle1);
            this.Controls.Add(this.device5Label1);
            this.Controls.Add(this.device4Label);
            this.Controls.Add(this.device4Toggle2);
            this.Controls.Add(this.device4Label2);
            this.Controls.Add(this.device4Toggle1);
            this.Controls.Add(this.device4Label1);
            this.Controls.Add(this.device3Label);
            this.Controls.Add(this.device3Toggle2);
            this.Controls.Add(this.device3Label2);
            this.Controls.Add(this.device3Toggle1);
            this.Controls.Add(this.device3Label1);
            this.Controls.Add(this.device2Label);
            this.Controls.Add(this.device2Toggle2);
            this.Controls.Add(this.device2Label2);
            this.Controls.Add(this.device2Toggle1);
            this.Controls.Add(this.device2Label1);
            this.Controls.Add(this.device1Label);
            this.Controls.Add(this.device1Toggle2);
            this.Controls.Add(this.device1Label2);
            this.Controls.Add(this.device1Toggle1);
            this.Controls.Add(this.device1Label1);
            this.MessageTextKey = "FormResolveAmbiguities.Instructions";
            this.Name = "FormResolveAmbiguitiesXL";
            this.ShowInTaskbar = false;
            this.Text = "FormResolveAmbiguities";
            this.Controls.SetChildIndex(this.device1Label1, 0);
            this.Controls.SetChildIndex(this.device1Toggle1, 0);
            this.Controls.SetChildIndex(this.device1Label2, 0);
            this.Controls.SetChildIndex(this.device1Toggle2, 0);
            this.Controls.SetChildIndex(this.device1Label, 0);
            this.Controls.SetChildIndex(this.device2Label1, 0);
            this.Controls.SetChildIndex(this.device2Toggle1, 0);
            this.Controls.SetChildIndex(this.device2Label2, 0);
            this.Controls.SetChildIndex(this.device2Toggle2, 0);
            this.Controls.SetChildIndex(this.device2Label, 0);
            this.Controls.SetChildIndex(this.device3Label1, 0);
            this.Controls.SetChildIndex(this.device3Toggle1, 0);
            this.Controls.SetChildIndex(this.device3Label2, 0);
            this.Controls.SetChildIndex(this.device3Toggle2, 0);
            this.Controls.SetChildIndex(this.device3Label, 0);
            this.Controls.SetChildIndex(this.device4Label1, 0);
            this.Controls.SetChildIndex(this.device4Toggle1, 0);
            this.Controls.SetChildIndex(this.device4Label2, 0);
            this.Controls.SetChildIndex(this.device4Toggle2, 0);
            this.Controls.SetChildIndex(this.device4Label, 0);
            this.Controls.SetChildIndex(this.device5Label1, 0);
            this.Controls.SetChildIndex(this.device5Toggle1, 0);
            this.Controls.SetChildIndex(this.device5Label2, 0);
            this.Controls.SetChildIndex(this.device5Toggle2, 0);
            this.Controls.SetChildIndex(this.device5Label, 0);
            this.Controls.SetChildIndex(this.device6Label1, 0);
            this.Controls.SetChildIndex(this.device6Toggle1, 0);
            this.Controls.SetChildIndex(this.device6Label2, 0);
            this.Controls.SetChildIndex(this.device6Toggle2, 0);
            this.Controls.SetChildIndex(this.device6Label, 0);
            this.Controls.SetChildIndex(this.previousBtn, 0);
            this.Controls.SetChildIndex(this.nextBtn, 0);
            this.Controls.SetChildIndex(this.device9Label2, 0);
            this.Controls.SetChildIndex(this.device9Toggle2, 0);
            this.Controls.SetChildIndex(this.device9Label1, 0);
            this.Controls.SetChildIndex(this.device9Toggle1, 0);
            this.Controls.SetChildIndex(this.device9Label, 0);
            this.Controls.SetChildIndex(this.device8Label2, 0);
            this.Controls.SetChildIndex(this.device8Toggle2, 0);
            this.Controls.SetChildIndex(this.device8Label1, 0);
            this.Controls.SetChildIndex(this.device8Toggle1, 0);
            this.Controls.SetChildIndex(this.device8Label, 0);
            this.Controls.SetChildIndex(this.device7Label2, 0);
            this.Controls.SetChildIndex(this.device7Toggle2, 0);
            this.Controls.SetChildIndex(this.device7Label1, 0);
            this.Controls.SetChildIndex(this.device7Toggle1, 0);
            this.Controls.SetChildIndex(this.device7Label, 0);
            this.ResumeLayout(false);

		}
		#endregion

        #region IKioskViewTransition
        public void KioskViewActivated()
		{
            // Called before the fulfiller tables are read; moving it after the reads would take
            // the tables before this step runs.
            MyController.EnteringForm();

            _possibleFulfillers = MyController.PossibleFulfillers;
            _selectedFulfillers = MyController.SelectedFulfillers;

            // Only element 1 of each table array is used: destinations maps a destination key to
            // an int[] of slots able to fulfill it, and selectedFulfillers maps it to a boxed int
            // slot.
            Hashtable destinations = _possibleFulfillers[1];
            Hashtable selectedFulfillers = _selectedFulfillers[1];

            int slotNumber = MyController.SlotNumber;
            
            ClearPage();
            // A destination absent from the table (slots null) keeps whatever flags its ButtonInfo
            // already had and gets no selection here.
            for(int i=0;i<_destinations.Length;i++)
            {
                int[] slots = destinations[_destinations[i]] as int[];
                if(null != slots)
                {
                    for(int j=0;j<slots.Length;j++)
                    {
                        // Example: with SlotNumber 2 and slots {2, HostSlot}, both LocalAvailable
                        // and HostAvailable become true; a slot matching neither is ignored.
                        if(slots[j] == slotNumber)
                        {
                            _allDestinationInfo[i].LocalAvailable = true;
                        }
                        else if(slots[j] == (int)MultiheadHelper.HostSlot)
                        {
                            _allDestinationInfo[i].HostAvailable = true;
                        }
                    }

                    // Was destination supported before so select that button. Otherwise select default advertised
                    if(null != selectedFulfillers[_destinations[i]])
                    {
                        // The unboxing cast requires the stored value to be an int. slot2 maps
                        // that slot to a side: 0 for this kiosk, 1 for the host, and -1 for any
                        // other slot.
                        int slot = (int)selectedFulfillers[_destinations[i]];
                        int slot2 = -1;
                        if(slot == slotNumber)
                        {
                            slot2 = 0;
                        }
                        else if (slot == (int)MultiheadHelper.HostSlot)
                        {
                            slot2 = 1;
                        } 

                        // Prefers the earlier choice while that side is still offered, then falls
                        // back to local, then host. Example: the earlier choice was host but only
                        // local is offered now, so slot2 is 1, the host test fails and EnableLocal
                        // runs. When no earlier entry exists, this block enables neither side.
                        if(0 == slot2 && _allDestinationInfo[i].LocalAvailable)
                        {
                            _allDestinationInfo[i].EnableLocal();
                        }
                        else if(1 == slot2 && _allDestinationInfo[i].HostAvailable)
                        {
                            _allDestinationInfo[i].EnableHost();
                        }
                        else if(_allDestinationInfo[i].LocalAvailable)
                        {
                            _allDestinationInfo[i].EnableLocal();
                        }
                        else if(_allDestinationInfo[i].HostAvailable)
                        {
                            _allDestinationInfo[i].EnableHost();
                        }
                    }
                }
                
                    
            }

            // Refreshes the rows from the ButtonInfo state just computed; _pageStartIndex is not
            // reset, so the page last shown stays current.
            ShowPage();
		}
        /// <summary>
        /// Writes each destination's chosen side into the selected table, then reboots if the
        /// controller requires it and otherwise runs the base action.
        /// </summary>
        public override void HandleAction()
        {
            Hashtable selectedFulfillers = _selectedFulfillers[1];
            for(int i=0;i<_destinations.Length;i++)
            {
                // Local is tested first, so if both sides report enabled the local slot wins; a
                // destination with neither side enabled keeps its existing table entry.
                if(_allDestinationInfo[i].LocalAvailable && _allDestinationInfo[i].IsLocalEnabled())
                {
                    selectedFulfillers[_destinations[i]] = MyController.SlotNumber;
                }
                else if (_allDestinationInfo[i].HostAvailable && _allDestinationInfo[i].IsHostEnabled())
                {
                    selectedFulfillers[_destinations[i]] = (int)MultiheadHelper.HostSlot;
                }
            }

            // The whole array is assigned back even though element 1 was changed in place, so the
            // controller's setter runs with the updated table.
            MyController.SelectedFulfillers = _selectedFulfillers;
            // On the reboot path base.HandleAction is never called; the modal box blocks until
            // dismissed, and the database connections are closed before ShutDown is requested.
            if(MyController.NeedToReboot)
            {
                // Display a view that informs them they have to reboot
                KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
                msgBox.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormMultiHeadSetup.MustRestart");
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ShowDialog();
                msgBox.Dispose();
                msgBox = null;

                 // Close down the database because we are about to shut down.
                 EPXCONFIGLib.IEpxConfig oEpxConfig = new EPXCONFIGLib.EpxConfigClass();
                 ((EPXCONFIGLib.IEpxConfigGoByeBye)oEpxConfig).CloseAllDatabaseConnectionsImmediately();
                 oEpxConfig = null;

                 Velneto.PM.AppObjects.SystemManagementUtils.ShutDown(Velneto.PM.AppObjects.ShutDownOption.Reboot);
            }
            else
            {
                base.HandleAction ();
            }
        }

		/// <summary>
		/// The view change comes entirely from the controller; the form applies no test of its own.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			// If no destination was ambiguous don't show form
			return MyController.ShouldShowForm();
		}

		#endregion

		#region IKioskActionSettings
		/// <summary>
		/// Constant action settings: the action button is always shown, with the done graphic key
		/// and the save text key.
		/// </summary>
		public bool ActionVisible
		{
			get{return true;}
		}
		public string ActionGraphicKey
		{
			get{return "Navigate.Action.Done";}
		}
		public string ActionTextKey
		{
			get{return "Navigate.Save";}
		}
		#endregion

        /// <summary>
        /// Steps back one page and clamps at 0, so with nine destinations and nine rows a click
        /// from 0 stays on 0.
        /// </summary>
        private void previousBtn_Click(object sender, System.EventArgs e)
        {
            _pageStartIndex-=NUM_OF_FORM_BUTTONS;
            if(_pageStartIndex < 0)
            {
                _pageStartIndex = 0;
            }
            ShowPage();
        }

        /// <summary>
        /// Has no upper clamp; ShowPage disables nextBtn once _pageStartIndex + 9 reaches the
        /// destination count, and it hides rows past the end.
        /// </summary>
        private void nextBtn_Click(object sender, System.EventArgs e)
        {
            _pageStartIndex+=NUM_OF_FORM_BUTTONS;
            ShowPage();
        }

        /// <summary>
        /// Copies ButtonInfo state for destinations _pageStartIndex through _pageStartIndex + 8
        /// into the rows: enabled follows availability, checked follows the chosen side, and label
        /// color follows enabled. Rows past the last destination are hidden, disabled and given the
        /// disabled color.
        /// </summary>
        private void ShowPage()
        {
            for(int i=0;i<NUM_OF_FORM_BUTTONS;i++)
            {
                if(_pageStartIndex+i >= _destinations.Length)
                {
                    _buttons[i,0].Enabled = false;
                    _buttons[i,1].Enabled = false;
                    _buttons[i,0].Visible = false;
                    _buttons[i,1].Visible = false;
                    _labels[i,0].Visible = false;
                    _labels[i,0].TextColorKey = ColorDisabled;
                    _labels[i,1].Visible = false;
                    _labels[i,1].TextColorKey = ColorDisabled;
                    _radioLabels[i].Visible = false;
                }
                else
                {
                    _buttons[i,1].Enabled = _allDestinationInfo[_pageStartIndex+i].HostAvailable;
                    _buttons[i,1].Checked = _allDestinationInfo[_pageStartIndex+i].IsHostEnabled();

                    _buttons[i,0].Enabled = _allDestinationInfo[_pageStartIndex+i].LocalAvailable;
                    _buttons[i,0].Checked = _allDestinationInfo[_pageStartIndex+i].IsLocalEnabled();

                    _buttons[i,0].Visible = true;
                    _buttons[i,1].Visible = true;
                    // The row caption is taken from the label key list, so it follows the
                    // destination shown on this page rather than the key set in the designer.
                    _radioLabels[i].TextDatabaseKey = _destinationsLabels[_pageStartIndex+i];
                    _labels[i,0].TextColorKey = _buttons[i,0].Enabled ? ColorEnabled : ColorDisabled;
                    _labels[i,1].TextColorKey = _buttons[i,1].Enabled ? ColorEnabled : ColorDisabled;
                    _labels[i,0].Visible = true;
                    _labels[i,1].Visible = true;
                    _radioLabels[i].Visible = true;
                }

                // Runs for every row, hidden or not, after Checked has been set, so each radio
                // group is re-initialized from the new button states.
                _radios[i].Initialize();
            }

            // Example: a start of 0 with 9 destinations disables previous (0 > 0 is false) and
            // next (9 < 9 is false).
            previousBtn.Enabled = _pageStartIndex > 0;
            nextBtn.Enabled = _pageStartIndex + NUM_OF_FORM_BUTTONS < _destinations.Length;
        }

        /// <summary>
        /// Each handler maps its row to destination _pageStartIndex plus the row offset; Toggle2
        /// selects the host side and Toggle1 the local side in every row, including rows 7 to 9
        /// whose labels are swapped.
        /// </summary>
        private void device1Toggle2_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex].EnableHost();
        }

        private void device1Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex].EnableLocal();
        }

        private void device2Toggle2_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+1].EnableHost();
        }

        private void device2Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+1].EnableLocal();
        }

        private void device3Toggle2_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+2].EnableHost();
        }

        private void device3Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+2].EnableLocal();
        }

        private void device4Toggle2_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+3].EnableHost();
        }

        private void device4Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+3].EnableLocal();
        }

        private void device5Toggle2_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+4].EnableHost();
        }

        private void device5Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+4].EnableLocal();
        }

        private void device6Toggle2_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+5].EnableHost();
        }

        private void device6Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+5].EnableLocal();
        }

        private void device7Toggle2_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+6].EnableHost();
        }

        private void device7Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+6].EnableLocal();
        }

        private void device8Toggle2_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+7].EnableHost();
        }

        private void device8Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+7].EnableLocal();
        }

        private void device9Toggle2_Click(object sender, System.EventArgs e)
        {
            // Last row, offset 8; these offsets must stay in step with the row order the
            // constructor uses for _buttons.
            _allDestinationInfo[_pageStartIndex+8].EnableHost();
        }

        private void device9Toggle1_Click(object sender, System.EventArgs e)
        {
            _allDestinationInfo[_pageStartIndex+8].EnableLocal();
        }
	}
}
