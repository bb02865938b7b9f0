/*
 * Lets this kiosk choose, for each of nine named destinations, whether that destination is served
 * by its own slot or by the host slot. Destinations are shown six to a page, each as a two-button
 * radio row. On activation the form asks its controller for the possible and the selected
 * fulfillers, reads element 1 of each Hashtable array, marks which choices each destination can
 * use, and restores a starting choice. Toggle clicks record choices in a per-destination
 * ButtonInfo array that survives paging, and ShowPage redraws the rows from it. The action button
 * writes the choices back to the controller and, if the controller says so, shows a restart
 * notice, closes database connections and reboots.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Kiosk Form
	/// </summary>
	public class FormResolveAmbiguities : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		/// <summary>Interface to provide view data/options/etc from the controller</summary>
		public interface IController
		{
			/// <summary>
			/// Called first in KioskViewActivated, before any fulfiller table is read.
			/// </summary>
			void EnteringForm();
			ViewChange ShouldShowForm();

			/// <summary>
			/// Each element is a Hashtable keyed by destination name, but this form reads only
			/// element 1, whose values are int arrays of slot numbers able to serve that
			/// destination.
			/// </summary>
			Hashtable[] PossibleFulfillers
			{
				get;
			}
			Hashtable[] DefaultFulfillers
			{
				get;
			}

			/// <summary>
			/// Element 1 maps a destination name to one boxed int slot number; HandleAction
			/// overwrites entries in it and assigns the array back through this setter.
			/// </summary>
			Hashtable[] SelectedFulfillers
			{
				get;
				set;
			}

			/// <summary>
			/// This kiosk's own slot, compared with fulfiller slots to decide whether the LOCAL
			/// choice applies.
			/// </summary>
			int SlotNumber
			{
				get;
			}

			/// <summary>
			/// When true, HandleAction shows a restart notice and reboots instead of calling the
			/// base action.
			/// </summary>
			bool NeedToReboot
			{
				get;
			}
		}

		/// <summary>
		/// Fixed-value controller that MyController uses only when no controller is attached and
		/// DebugMode is on: it returns Re_eval, slot 1, reboot needed, and null for every fulfiller
		/// table.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			public DummyController(Navigator navigator)
				: base(navigator)
			{ }
			public void EnteringForm()
			{ }
			public ViewChange ShouldShowForm()
			{
				return ViewChange.Re_eval;
			}

			public Hashtable[] PossibleFulfillers
			{
				get
				{
					return null;
				}
			}
			public Hashtable[] DefaultFulfillers
			{
				get
				{
					return null;
				}
			}

			public Hashtable[] SelectedFulfillers
			{
				get
				{
					return null;
				}
				set
				{ }
			}

			public int SlotNumber
			{
				get
				{
					return 1;
				}
			}

			public bool NeedToReboot
			{
				get
				{
					return true;
				}
			}
		}

		public FormResolveAmbiguities(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormResolveAmbiguities");

			// Row i holds the device(i+1) controls; column LOCAL (0) gets the Toggle1/Label1 pair
			// and column HOST (1) gets the Toggle2/Label2 pair.
			_buttons = new ImageToggleButton[NUM_OF_FORM_BUTTONS, 2];
			_labels = new TransparentLabel[NUM_OF_FORM_BUTTONS, 2];
			_buttons[0, 0] = device1Toggle1;
			_buttons[0, 1] = device1Toggle2;
			_buttons[1, 0] = device2Toggle1;
			_buttons[1, 1] = device2Toggle2;
			_buttons[2, 0] = device3Toggle1;
			_buttons[2, 1] = device3Toggle2;
			_buttons[3, 0] = device4Toggle1;
			_buttons[3, 1] = device4Toggle2;
			_buttons[4, 0] = device5Toggle1;
			_buttons[4, 1] = device5Toggle2;
			_buttons[5, 0] = device6Toggle1;
			_buttons[5, 1] = device6Toggle2;
			_labels[0, 0] = device1Label1;
			_labels[0, 1] = device1Label2;
			_labels[1, 0] = device2Label1;
			_labels[1, 1] = device2Label2;
			_labels[2, 0] = device3Label1;
			_labels[2, 1] = device3Label2;
			_labels[3, 0] = device4Label1;
			_labels[3, 1] = device4Label2;
			_labels[4, 0] = device5Label1;
			_labels[4, 1] = device5Label2;
			_labels[5, 0] = device6Label1;
			_labels[5, 1] = device6Label2;
			// _radios must exist before ClearPage runs, because ClearPage sizes its loop by
			// _radios.Length and fills every slot.
			_radios = new RadioGroup[NUM_OF_FORM_BUTTONS];
			ClearPage();

			// Field initializers have already filled _destinations, so this gives one ButtonInfo
			// per destination (nine). It is indexed by absolute destination index, not by row.
			_allDestinationInfo = new ButtonInfo[_destinations.Length];
			for (int i = 0; i < _destinations.Length; i++)
			{
				_allDestinationInfo[i] = new ButtonInfo(_destinations[i]);
			}

			// One heading per row; ShowPage replaces their designer text keys with the keys for
			// the current page.
			_radioLabels = new TransparentLabel[] {
				device1Label,
				device2Label,
				device3Label,
				device4Label,
				device5Label,
				device6Label
			};
		}

		/// <summary>
		/// Resets every row to disabled, unchecked buttons with the disabled label colour. It then
		/// builds a fresh RadioGroup over the row's two buttons, with AlwaysOneChecked set,
		/// replacing any group made by an earlier call.
		/// </summary>
		private void ClearPage()
		{
			for (int i = 0; i < _radios.Length; i++)
			{
				ImageToggleButton[] buttons = new ImageToggleButton[2];
				for (int j = 0; j < 2; j++)
				{
					_labels[i, j].TextColorKey = ColorDisabled;
					_buttons[i, j].Enabled = _buttons[i, j].Checked = false;
					buttons[j] = _buttons[i, j];
				}
				_radios[i] = new RadioGroup(buttons);
				_radios[i].AlwaysOneChecked = true;
				_radios[i].Initialize();
			}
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
		/// Colour key for a choice label whose button is disabled; ColorEnabled is used otherwise.
		/// </summary>
		private const string ColorDisabled = "FormResolveAmbiguities.Disabled";
		private const string ColorEnabled = "default";
		/// <summary>
		/// Column indexes into _buttons and _labels, also used as choice codes in
		/// KioskViewActivated.
		/// </summary>
		private const int LOCAL = 0;
		private const int HOST = 1;
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;
		private ImageBox setupPanel;
		private ImageToggleButton device1Toggle1;
		private TransparentLabel device1Label1;
		private ImageToggleButton device1Toggle2;
		private TransparentLabel device1Label2;
		private TransparentLabel device1Label;
		private TransparentLabel device2Label;
		private ImageToggleButton device2Toggle2;
		private TransparentLabel device2Label2;
		private ImageToggleButton device2Toggle1;
		private TransparentLabel device2Label1;
		private TransparentLabel device3Label;
		private ImageToggleButton device3Toggle2;
		private TransparentLabel device3Label2;
		private ImageToggleButton device3Toggle1;
		private TransparentLabel device3Label1;
		private TransparentLabel device4Label;
		private ImageToggleButton device4Toggle2;
		private TransparentLabel device4Label2;
		private ImageToggleButton device4Toggle1;
		private TransparentLabel device4Label1;
		private DummyController _dummy;

		/// <summary>
		/// Lazily creates and reuses a DummyController only when Controller is null and DebugMode
		/// is on. Otherwise it casts Controller, which gives null if that controller does not
		/// implement IController.
		/// </summary>
		private IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
						_dummy = new DummyController(null);
					return _dummy;
				}
				else
				{
					return Controller as IController;
				}
			}
		}

		/// <summary>
		/// Info about all destinations, including those that are not available
		/// </summary>
		private ButtonInfo[] _allDestinationInfo;

		/// <summary>
		/// Keys into both fulfiller tables; the order must match _destinationsLabels and
		/// _allDestinationInfo index for index.
		/// </summary>
		private string[] _destinations = new string[] {
			"68XXLP",
			"8XXXLP",
			"8xDuplexThermalLP",
			"DuplexEPLP",
			"LocalCD",
			"ArchiveDVD",
			"Scanner",
			"PosterLP",
			"RapidScanner"
		};

		/// <summary>
		/// Text keys for the Device Labels(Standard desinations)
		/// </summary>
		private string[] _destinationsLabels = new string[] {
			"FormResolveAmbiguities.68XXLP",
			"FormResolveAmbiguities.8XXXLP",
			"FormResolveAmbiguities.8xDuplexThermalLP",
			"FormResolveAmbiguities.DuplexEPLP",
			"FormResolveAmbiguities.LocalCD",
			"FormResolveAmbiguities.ArchiveDVD",
			"FormResolveAmbiguities.Scanner",
			"FormResolveAmbiguities.PosterLP",
			"FormResolveAmbiguities.RapidScanner"
		};

		/// <summary>
		/// Kept from KioskViewActivated until HandleAction, which edits element 1 of
		/// _selectedFulfillers in place.
		/// </summary>
		private Hashtable[] _possibleFulfillers;
		private Hashtable[] _selectedFulfillers;

		private ImageToggleButton[,] _buttons;

		private RadioGroup[] _radios;

		private TransparentLabel[,] _labels;
		private TransparentLabel device5Label;
		private ImageToggleButton device5Toggle2;
		private TransparentLabel device5Label2;
		private ImageToggleButton device5Toggle1;
		private TransparentLabel device5Label1;
		private TransparentLabel device6Label;
		private ImageToggleButton device6Toggle2;
		private TransparentLabel device6Label2;
		private ImageToggleButton device6Toggle1;
		private TransparentLabel device6Label1;

		/// <summary>
		/// Rows per page, matching the six designer rows; paging moves _pageStartIndex by this
		/// amount.
		/// </summary>
		private static int NUM_OF_FORM_BUTTONS = 6;
		private ImageButton nextBtn;
		private ImageButton previousBtn;
		/// <summary>
		/// Absolute index of the destination shown in row 0; it stays a multiple of
		/// NUM_OF_FORM_BUTTONS.
		/// </summary>
		private int _pageStartIndex = 0;
		private TransparentLabel[] _radioLabels;


		/// <summary>
		/// Lays out six rows, each with a heading, a left toggle and label at x 28/92, and a right
		/// toggle and label at x 350/413, plus previous and next buttons. Each toggle's Click is
		/// wired to its handler below.
		/// </summary>
		private void InitializeComponent()
		{
			this.setupPanel = new ImageBox();
			this.device1Toggle1 = new ImageToggleButton();
			this.device1Label1 = new TransparentLabel();
			this.device1Toggle2 = new ImageToggleButton();
			this.device1Label2 = new TransparentLabel();
			this.device1Label = new TransparentLabel();
			this.device2Label = new TransparentLabel();
			this.device2Toggle2 = new ImageToggleButton();
			this.device2Label2 = new TransparentLabel();
			this.device2Toggle1 = new ImageToggleButton();
			this.device2Label1 = new TransparentLabel();
			this.device3Label = new TransparentLabel();
			this.device3Toggle2 = new ImageToggleButton();
			this.device3Label2 = new TransparentLabel();
			this.device3Toggle1 = new ImageToggleButton();
			this.device3Label1 = new TransparentLabel();
			this.device4Label = new TransparentLabel();
			this.device4Toggle2 = new ImageToggleButton();
			this.device4Label2 = new TransparentLabel();
			this.device4Toggle1 = new ImageToggleButton();
			this.device4Label1 = new TransparentLabel();
			this.device5Label = new TransparentLabel();
			this.device5Toggle2 = new ImageToggleButton();
			this.device5Label2 = new TransparentLabel();
			this.device5Toggle1 = new ImageToggleButton();
			this.device5Label1 = new TransparentLabel();
			this.device6Label = new TransparentLabel();
			this.device6Toggle2 = new ImageToggleButton();
			this.device6Label2 = new TransparentLabel();
			this.device6Toggle1 = new ImageToggleButton();
			this.device6Label1 = new TransparentLabel();
			this.nextBtn = new ImageButton();
			this.previousBtn = new ImageButton();
			this.SuspendLayout();
			// 
			// setupPanel
			// 
			this.setupPanel.DatabaseKey = "Setup.Panel";
			this.setupPanel.Location = new System.Drawing.Point(0, 81);
			this.setupPanel.Name = "setupPanel";
			this.setupPanel.Size = new System.Drawing.Size(704, 679);
			this.setupPanel.TabIndex = 7;
			// 
			// device1Toggle1
			// 
			this.device1Toggle1.Checked = false;
			this.device1Toggle1.DatabaseKey = "Common.Radio2";
			this.device1Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device1Toggle1.Hilighted = false;
			this.device1Toggle1.IdentifierForControl = null;
			this.device1Toggle1.Location = new System.Drawing.Point(28, 114);
			this.device1Toggle1.Name = "device1Toggle1";
			this.device1Toggle1.Size = new System.Drawing.Size(62, 62);
			this.device1Toggle1.StaticContentControl = true;
			this.device1Toggle1.TabIndex = 87;
			this.device1Toggle1.Text = null;
			this.device1Toggle1.TextAlignLocked = false;
			this.device1Toggle1.TextColorKey = null;
			this.device1Toggle1.TextDatabaseKey = null;
			this.device1Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device1Toggle1.TextMargin = 0;
			this.device1Toggle1.TextOpacity = ((byte)(255));
			this.device1Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device1Toggle1.TextUseParentText = false;
			this.device1Toggle1.Trimming = System.Drawing.StringTrimming.Word;
			this.device1Toggle1.Click += new System.EventHandler(this.device1Toggle1_Click);
			// 
			// device1Label1
			// 
			this.device1Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device1Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device1Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device1Label1.ForeColor = System.Drawing.Color.White;
			this.device1Label1.IdentifierForControl = null;
			this.device1Label1.Location = new System.Drawing.Point(92, 122);
			this.device1Label1.Name = "device1Label1";
			this.device1Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device1Label1.Size = new System.Drawing.Size(240, 46);
			this.device1Label1.StaticContentControl = true;
			this.device1Label1.TabIndex = 86;
			this.device1Label1.Text = "Single Kiosk";
			this.device1Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device1Label1.TextAlignLocked = false;
			this.device1Label1.TextColorKey = null;
			this.device1Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device1Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device1Label1.TextMargin = 0;
			this.device1Label1.TextOpacity = ((byte)(255));
			this.device1Label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device1Label1.TextUseParentText = true;
			this.device1Label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device1Toggle2
			// 
			this.device1Toggle2.Checked = false;
			this.device1Toggle2.DatabaseKey = "Common.Radio2";
			this.device1Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device1Toggle2.Hilighted = false;
			this.device1Toggle2.IdentifierForControl = null;
			this.device1Toggle2.Location = new System.Drawing.Point(350, 114);
			this.device1Toggle2.Name = "device1Toggle2";
			this.device1Toggle2.Size = new System.Drawing.Size(62, 62);
			this.device1Toggle2.StaticContentControl = true;
			this.device1Toggle2.TabIndex = 89;
			this.device1Toggle2.Text = null;
			this.device1Toggle2.TextAlignLocked = false;
			this.device1Toggle2.TextColorKey = null;
			this.device1Toggle2.TextDatabaseKey = null;
			this.device1Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device1Toggle2.TextMargin = 0;
			this.device1Toggle2.TextOpacity = ((byte)(255));
			this.device1Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device1Toggle2.TextUseParentText = false;
			this.device1Toggle2.Trimming = System.Drawing.StringTrimming.Word;
			this.device1Toggle2.Click += new System.EventHandler(this.device1Toggle2_Click);
			// 
			// device1Label2
			// 
			this.device1Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device1Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device1Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device1Label2.ForeColor = System.Drawing.Color.White;
			this.device1Label2.IdentifierForControl = null;
			this.device1Label2.Location = new System.Drawing.Point(413, 122);
			this.device1Label2.Name = "device1Label2";
			this.device1Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device1Label2.Size = new System.Drawing.Size(240, 46);
			this.device1Label2.StaticContentControl = true;
			this.device1Label2.TabIndex = 88;
			this.device1Label2.Text = "Single Kiosk";
			this.device1Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device1Label2.TextAlignLocked = false;
			this.device1Label2.TextColorKey = null;
			this.device1Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device1Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device1Label2.TextMargin = 0;
			this.device1Label2.TextOpacity = ((byte)(255));
			this.device1Label2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device1Label2.TextUseParentText = true;
			this.device1Label2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device1Label
			// 
			this.device1Label.DatabaseKey = "FormResolveAmbiguities.68XXLP";
			this.device1Label.Font = new System.Drawing.Font("Arial", 10F);
			this.device1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device1Label.ForeColor = System.Drawing.Color.White;
			this.device1Label.IdentifierForControl = null;
			this.device1Label.Location = new System.Drawing.Point(34, 84);
			this.device1Label.Name = "device1Label";
			this.device1Label.Size = new System.Drawing.Size(600, 24);
			this.device1Label.StaticContentControl = true;
			this.device1Label.TabIndex = 90;
			this.device1Label.Text = "transparentLabel1";
			this.device1Label.TextAlignLocked = false;
			this.device1Label.TextColorKey = null;
			this.device1Label.TextDatabaseKey = "FormResolveAmbiguities.68XXLP";
			this.device1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device1Label.TextMargin = 0;
			this.device1Label.TextOpacity = ((byte)(255));
			this.device1Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device1Label.TextUseParentText = true;
			this.device1Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device2Label
			// 
			this.device2Label.DatabaseKey = "FormResolveAmbiguities.8XXXLP";
			this.device2Label.Font = new System.Drawing.Font("Arial", 10F);
			this.device2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device2Label.ForeColor = System.Drawing.Color.White;
			this.device2Label.IdentifierForControl = null;
			this.device2Label.Location = new System.Drawing.Point(34, 195);
			this.device2Label.Name = "device2Label";
			this.device2Label.Size = new System.Drawing.Size(600, 24);
			this.device2Label.StaticContentControl = true;
			this.device2Label.TabIndex = 95;
			this.device2Label.Text = "transparentLabel1";
			this.device2Label.TextAlignLocked = false;
			this.device2Label.TextColorKey = null;
			this.device2Label.TextDatabaseKey = "FormResolveAmbiguities.8XXXLP";
			this.device2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device2Label.TextMargin = 0;
			this.device2Label.TextOpacity = ((byte)(255));
			this.device2Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device2Label.TextUseParentText = true;
			this.device2Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device2Toggle2
			// 
			this.device2Toggle2.Checked = false;
			this.device2Toggle2.DatabaseKey = "Common.Radio2";
			this.device2Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device2Toggle2.Hilighted = false;
			this.device2Toggle2.IdentifierForControl = null;
			this.device2Toggle2.Location = new System.Drawing.Point(350, 224);
			this.device2Toggle2.Name = "device2Toggle2";
			this.device2Toggle2.Size = new System.Drawing.Size(62, 62);
			this.device2Toggle2.StaticContentControl = true;
			this.device2Toggle2.TabIndex = 94;
			this.device2Toggle2.Text = null;
			this.device2Toggle2.TextAlignLocked = false;
			this.device2Toggle2.TextColorKey = null;
			this.device2Toggle2.TextDatabaseKey = null;
			this.device2Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device2Toggle2.TextMargin = 0;
			this.device2Toggle2.TextOpacity = ((byte)(255));
			this.device2Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device2Toggle2.TextUseParentText = false;
			this.device2Toggle2.Trimming = System.Drawing.StringTrimming.Word;
			this.device2Toggle2.Click += new System.EventHandler(this.device2Toggle2_Click);
			// 
			// device2Label2
			// 
			this.device2Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device2Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device2Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device2Label2.ForeColor = System.Drawing.Color.White;
			this.device2Label2.IdentifierForControl = null;
			this.device2Label2.Location = new System.Drawing.Point(413, 232);
			this.device2Label2.Name = "device2Label2";
			this.device2Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device2Label2.Size = new System.Drawing.Size(240, 46);
			this.device2Label2.StaticContentControl = true;
			this.device2Label2.TabIndex = 93;
			this.device2Label2.Text = "Single Kiosk";
			this.device2Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device2Label2.TextAlignLocked = false;
			this.device2Label2.TextColorKey = null;
			this.device2Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device2Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device2Label2.TextMargin = 0;
			this.device2Label2.TextOpacity = ((byte)(255));
			this.device2Label2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device2Label2.TextUseParentText = true;
			this.device2Label2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device2Toggle1
			// 
			this.device2Toggle1.Checked = false;
			this.device2Toggle1.DatabaseKey = "Common.Radio2";
			this.device2Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device2Toggle1.Hilighted = false;
			this.device2Toggle1.IdentifierForControl = null;
			this.device2Toggle1.Location = new System.Drawing.Point(28, 224);
			this.device2Toggle1.Name = "device2Toggle1";
			this.device2Toggle1.Size = new System.Drawing.Size(62, 62);
			this.device2Toggle1.StaticContentControl = true;
			this.device2Toggle1.TabIndex = 92;
			this.device2Toggle1.Text = null;
			this.device2Toggle1.TextAlignLocked = false;
			this.device2Toggle1.TextColorKey = null;
			this.device2Toggle1.TextDatabaseKey = null;
			this.device2Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device2Toggle1.TextMargin = 0;
			this.device2Toggle1.TextOpacity = ((byte)(255));
			this.device2Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device2Toggle1.TextUseParentText = false;
			this.device2Toggle1.Trimming = System.Drawing.StringTrimming.Word;
			this.device2Toggle1.Click += new System.EventHandler(this.device2Toggle1_Click);
			// 
			// device2Label1
			// 
			this.device2Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device2Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device2Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device2Label1.ForeColor = System.Drawing.Color.White;
			this.device2Label1.IdentifierForControl = null;
			this.device2Label1.Location = new System.Drawing.Point(92, 232);
			this.device2Label1.Name = "device2Label1";
			this.device2Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device2Label1.Size = new System.Drawing.Size(240, 46);
			this.device2Label1.StaticContentControl = true;
			this.device2Label1.TabIndex = 91;
			this.device2Label1.Text = "Single Kiosk";
			this.device2Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device2Label1.TextAlignLocked = false;
			this.device2Label1.TextColorKey = null;
			this.device2Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device2Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device2Label1.TextMargin = 0;
			this.device2Label1.TextOpacity = ((byte)(255));
			this.device2Label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device2Label1.TextUseParentText = true;
			this.device2Label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device3Label
			// 
			this.device3Label.DatabaseKey = "FormResolveAmbiguities.DuplexEPLP";
			this.device3Label.Font = new System.Drawing.Font("Arial", 10F);
			this.device3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device3Label.ForeColor = System.Drawing.Color.White;
			this.device3Label.IdentifierForControl = null;
			this.device3Label.Location = new System.Drawing.Point(34, 305);
			this.device3Label.Name = "device3Label";
			this.device3Label.Size = new System.Drawing.Size(600, 24);
			this.device3Label.StaticContentControl = true;
			this.device3Label.TabIndex = 100;
			this.device3Label.Text = "transparentLabel1";
			this.device3Label.TextAlignLocked = false;
			this.device3Label.TextColorKey = null;
			this.device3Label.TextDatabaseKey = "FormResolveAmbiguities.DuplexEPLP";
			this.device3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device3Label.TextMargin = 0;
			this.device3Label.TextOpacity = ((byte)(255));
			this.device3Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device3Label.TextUseParentText = true;
			this.device3Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device3Toggle2
			// 
			this.device3Toggle2.Checked = false;
			this.device3Toggle2.DatabaseKey = "Common.Radio2";
			this.device3Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device3Toggle2.Hilighted = false;
			this.device3Toggle2.IdentifierForControl = null;
			this.device3Toggle2.Location = new System.Drawing.Point(350, 334);
			this.device3Toggle2.Name = "device3Toggle2";
			this.device3Toggle2.Size = new System.Drawing.Size(62, 62);
			this.device3Toggle2.StaticContentControl = true;
			this.device3Toggle2.TabIndex = 99;
			this.device3Toggle2.Text = null;
			this.device3Toggle2.TextAlignLocked = false;
			this.device3Toggle2.TextColorKey = null;
			this.device3Toggle2.TextDatabaseKey = null;
			this.device3Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device3Toggle2.TextMargin = 0;
			this.device3Toggle2.TextOpacity = ((byte)(255));
			this.device3Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device3Toggle2.TextUseParentText = false;
			this.device3Toggle2.Trimming = System.Drawing.StringTrimming.Word;
			this.device3Toggle2.Click += new System.EventHandler(this.device3Toggle2_Click);
			// 
			// device3Label2
			// 
			this.device3Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device3Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device3Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device3Label2.ForeColor = System.Drawing.Color.White;
			this.device3Label2.IdentifierForControl = null;
			this.device3Label2.Location = new System.Drawing.Point(413, 342);
			this.device3Label2.Name = "device3Label2";
			this.device3Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device3Label2.Size = new System.Drawing.Size(240, 46);
			this.device3Label2.StaticContentControl = true;
			this.device3Label2.TabIndex = 98;
			this.device3Label2.Text = "Single Kiosk";
			this.device3Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device3Label2.TextAlignLocked = false;
			this.device3Label2.TextColorKey = null;
			this.device3Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device3Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device3Label2.TextMargin = 0;
			this.device3Label2.TextOpacity = ((byte)(255));
			this.device3Label2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device3Label2.TextUseParentText = true;
			this.device3Label2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device3Toggle1
			// 
			this.device3Toggle1.Checked = false;
			this.device3Toggle1.DatabaseKey = "Common.Radio2";
			this.device3Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device3Toggle1.Hilighted = false;
			this.device3Toggle1.IdentifierForControl = null;
			this.device3Toggle1.Location = new System.Drawing.Point(28, 334);
			this.device3Toggle1.Name = "device3Toggle1";
			this.device3Toggle1.Size = new System.Drawing.Size(62, 62);
			this.device3Toggle1.StaticContentControl = true;
			this.device3Toggle1.TabIndex = 97;
			this.device3Toggle1.Text = null;
			this.device3Toggle1.TextAlignLocked = false;
			this.device3Toggle1.TextColorKey = null;
			this.device3Toggle1.TextDatabaseKey = null;
			this.device3Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device3Toggle1.TextMargin = 0;
			this.device3Toggle1.TextOpacity = ((byte)(255));
			this.device3Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device3Toggle1.TextUseParentText = false;
			this.device3Toggle1.Trimming = System.Drawing.StringTrimming.Word;
			this.device3Toggle1.Click += new System.EventHandler(this.device3Toggle1_Click);
			// 
			// device3Label1
			// 
			this.device3Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device3Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device3Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device3Label1.ForeColor = System.Drawing.Color.White;
			this.device3Label1.IdentifierForControl = null;
			this.device3Label1.Location = new System.Drawing.Point(92, 342);
			this.device3Label1.Name = "device3Label1";
			this.device3Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device3Label1.Size = new System.Drawing.Size(240, 46);
			this.device3Label1.StaticContentControl = true;
			this.device3Label1.TabIndex = 96;
			this.device3Label1.Text = "Single Kiosk";
			this.device3Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device3Label1.TextAlignLocked = false;
			this.device3Label1.TextColorKey = null;
			this.device3Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device3Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device3Label1.TextMargin = 0;
			this.device3Label1.TextOpacity = ((byte)(255));
			this.device3Label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device3Label1.TextUseParentText = true;
			this.device3Label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device4Label
			// 
			this.device4Label.DatabaseKey = "FormResolveAmbiguities.LocalCD";
			this.device4Label.Font = new System.Drawing.Font("Arial", 10F);
			this.device4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device4Label.ForeColor = System.Drawing.Color.White;
			this.device4Label.IdentifierForControl = null;
			this.device4Label.Location = new System.Drawing.Point(34, 415);
			this.device4Label.Name = "device4Label";
			this.device4Label.Size = new System.Drawing.Size(600, 24);
			this.device4Label.StaticContentControl = true;
			this.device4Label.TabIndex = 105;
			this.device4Label.Text = "transparentLabel1";
			this.device4Label.TextAlignLocked = false;
			this.device4Label.TextColorKey = null;
			this.device4Label.TextDatabaseKey = "FormResolveAmbiguities.LocalCD";
			this.device4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device4Label.TextMargin = 0;
			this.device4Label.TextOpacity = ((byte)(255));
			this.device4Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device4Label.TextUseParentText = true;
			this.device4Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device4Toggle2
			// 
			this.device4Toggle2.Checked = false;
			this.device4Toggle2.DatabaseKey = "Common.Radio2";
			this.device4Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device4Toggle2.Hilighted = false;
			this.device4Toggle2.IdentifierForControl = null;
			this.device4Toggle2.Location = new System.Drawing.Point(350, 444);
			this.device4Toggle2.Name = "device4Toggle2";
			this.device4Toggle2.Size = new System.Drawing.Size(62, 62);
			this.device4Toggle2.StaticContentControl = true;
			this.device4Toggle2.TabIndex = 104;
			this.device4Toggle2.Text = null;
			this.device4Toggle2.TextAlignLocked = false;
			this.device4Toggle2.TextColorKey = null;
			this.device4Toggle2.TextDatabaseKey = null;
			this.device4Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device4Toggle2.TextMargin = 0;
			this.device4Toggle2.TextOpacity = ((byte)(255));
			this.device4Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device4Toggle2.TextUseParentText = false;
			this.device4Toggle2.Trimming = System.Drawing.StringTrimming.Word;
			this.device4Toggle2.Click += new System.EventHandler(this.device4Toggle2_Click);
			// 
			// device4Label2
			// 
			this.device4Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device4Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device4Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device4Label2.ForeColor = System.Drawing.Color.White;
			this.device4Label2.IdentifierForControl = null;
			this.device4Label2.Location = new System.Drawing.Point(413, 452);
			this.device4Label2.Name = "device4Label2";
			this.device4Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device4Label2.Size = new System.Drawing.Size(240, 46);
			this.device4Label2.StaticContentControl = true;
			this.device4Label2.TabIndex = 103;
			this.device4Label2.Text = "Single Kiosk";
			this.device4Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device4Label2.TextAlignLocked = false;
			this.device4Label2.TextColorKey = null;
			this.device4Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device4Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device4Label2.TextMargin = 0;
			this.device4Label2.TextOpacity = ((byte)(255));
			this.device4Label2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device4Label2.TextUseParentText = true;
			this.device4Label2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device4Toggle1
			// 
			this.device4Toggle1.Checked = false;
			this.device4Toggle1.DatabaseKey = "Common.Radio2";
			this.device4Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device4Toggle1.Hilighted = false;
			this.device4Toggle1.IdentifierForControl = null;
			this.device4Toggle1.Location = new System.Drawing.Point(28, 444);
			this.device4Toggle1.Name = "device4Toggle1";
			this.device4Toggle1.Size = new System.Drawing.Size(62, 62);
			this.device4Toggle1.StaticContentControl = true;
			this.device4Toggle1.TabIndex = 102;
			this.device4Toggle1.Text = null;
			this.device4Toggle1.TextAlignLocked = false;
			this.device4Toggle1.TextColorKey = null;
			this.device4Toggle1.TextDatabaseKey = null;
			this.device4Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device4Toggle1.TextMargin = 0;
			this.device4Toggle1.TextOpacity = ((byte)(255));
			this.device4Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device4Toggle1.TextUseParentText = false;
			this.device4Toggle1.Trimming = System.Drawing.StringTrimming.Word;
			this.device4Toggle1.Click += new System.EventHandler(this.device4Toggle1_Click);
			// 
			// device4Label1
			// 
			this.device4Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device4Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device4Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device4Label1.ForeColor = System.Drawing.Color.White;
			this.device4Label1.IdentifierForControl = null;
			this.device4Label1.Location = new System.Drawing.Point(92, 452);
			this.device4Label1.Name = "device4Label1";
			this.device4Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device4Label1.Size = new System.Drawing.Size(240, 46);
			this.device4Label1.StaticContentControl = true;
			this.device4Label1.TabIndex = 101;
			this.device4Label1.Text = "Single Kiosk";
			this.device4Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device4Label1.TextAlignLocked = false;
			this.device4Label1.TextColorKey = null;
			this.device4Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device4Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device4Label1.TextMargin = 0;
			this.device4Label1.TextOpacity = ((byte)(255));
			this.device4Label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device4Label1.TextUseParentText = true;
			this.device4Label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device5Label
			// 
			this.device5Label.DatabaseKey = "FormResolveAmbiguities.Scanner";
			this.device5Label.Font = new System.Drawing.Font("Arial", 10F);
			this.device5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device5Label.ForeColor = System.Drawing.Color.White;
			this.device5Label.IdentifierForControl = null;
			this.device5Label.Location = new System.Drawing.Point(34, 525);
			this.device5Label.Name = "device5Label";
			this.device5Label.Size = new System.Drawing.Size(600, 24);
			this.device5Label.StaticContentControl = true;
			this.device5Label.TabIndex = 110;
			this.device5Label.Text = "transparentLabel1";
			this.device5Label.TextAlignLocked = false;
			this.device5Label.TextColorKey = null;
			this.device5Label.TextDatabaseKey = "FormResolveAmbiguities.Scanner";
			this.device5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device5Label.TextMargin = 0;
			this.device5Label.TextOpacity = ((byte)(255));
			this.device5Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device5Label.TextUseParentText = true;
			this.device5Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device5Toggle2
			// 
			this.device5Toggle2.Checked = false;
			this.device5Toggle2.DatabaseKey = "Common.Radio2";
			this.device5Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device5Toggle2.Hilighted = false;
			this.device5Toggle2.IdentifierForControl = null;
			this.device5Toggle2.Location = new System.Drawing.Point(350, 554);
			this.device5Toggle2.Name = "device5Toggle2";
			this.device5Toggle2.Size = new System.Drawing.Size(62, 62);
			this.device5Toggle2.StaticContentControl = true;
			this.device5Toggle2.TabIndex = 109;
			this.device5Toggle2.Text = null;
			this.device5Toggle2.TextAlignLocked = false;
			this.device5Toggle2.TextColorKey = null;
			this.device5Toggle2.TextDatabaseKey = null;
			this.device5Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device5Toggle2.TextMargin = 0;
			this.device5Toggle2.TextOpacity = ((byte)(255));
			this.device5Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device5Toggle2.TextUseParentText = false;
			this.device5Toggle2.Trimming = System.Drawing.StringTrimming.Word;
			this.device5Toggle2.Click += new System.EventHandler(this.device5Toggle2_Click);
			// 
			// device5Label2
			// 
			this.device5Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device5Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device5Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device5Label2.ForeColor = System.Drawing.Color.White;
			this.device5Label2.IdentifierForControl = null;
			this.device5Label2.Location = new System.Drawing.Point(413, 562);
			this.device5Label2.Name = "device5Label2";
			this.device5Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device5Label2.Size = new System.Drawing.Size(240, 46);
			this.device5Label2.StaticContentControl = true;
			this.device5Label2.TabIndex = 108;
			this.device5Label2.Text = "Single Kiosk";
			this.device5Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device5Label2.TextAlignLocked = false;
			this.device5Label2.TextColorKey = null;
			this.device5Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device5Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device5Label2.TextMargin = 0;
			this.device5Label2.TextOpacity = ((byte)(255));
			this.device5Label2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device5Label2.TextUseParentText = true;
			this.device5Label2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device5Toggle1
			// 
			this.device5Toggle1.Checked = false;
			this.device5Toggle1.DatabaseKey = "Common.Radio2";
			this.device5Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device5Toggle1.Hilighted = false;
			this.device5Toggle1.IdentifierForControl = null;
			this.device5Toggle1.Location = new System.Drawing.Point(28, 554);
			this.device5Toggle1.Name = "device5Toggle1";
			this.device5Toggle1.Size = new System.Drawing.Size(62, 62);
			this.device5Toggle1.StaticContentControl = true;
			this.device5Toggle1.TabIndex = 107;
			this.device5Toggle1.Text = null;
			this.device5Toggle1.TextAlignLocked = false;
			this.device5Toggle1.TextColorKey = null;
			this.device5Toggle1.TextDatabaseKey = null;
			this.device5Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device5Toggle1.TextMargin = 0;
			this.device5Toggle1.TextOpacity = ((byte)(255));
			this.device5Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device5Toggle1.TextUseParentText = false;
			this.device5Toggle1.Trimming = System.Drawing.StringTrimming.Word;
			this.device5Toggle1.Click += new System.EventHandler(this.device5Toggle1_Click);
			// 
			// device5Label1
			// 
			this.device5Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device5Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device5Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device5Label1.ForeColor = System.Drawing.Color.White;
			this.device5Label1.IdentifierForControl = null;
			this.device5Label1.Location = new System.Drawing.Point(92, 562);
			this.device5Label1.Name = "device5Label1";
			this.device5Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device5Label1.Size = new System.Drawing.Size(240, 46);
			this.device5Label1.StaticContentControl = true;
			this.device5Label1.TabIndex = 106;
			this.device5Label1.Text = "Single Kiosk";
			this.device5Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device5Label1.TextAlignLocked = false;
			this.device5Label1.TextColorKey = null;
			this.device5Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device5Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device5Label1.TextMargin = 0;
			this.device5Label1.TextOpacity = ((byte)(255));
			this.device5Label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device5Label1.TextUseParentText = true;
			this.device5Label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device6Label
			// 
			this.device6Label.DatabaseKey = "FormSetupRouting.Device.PosterLP";
			this.device6Label.Font = new System.Drawing.Font("Arial", 10F);
			this.device6Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device6Label.ForeColor = System.Drawing.Color.White;
			this.device6Label.IdentifierForControl = null;
			this.device6Label.Location = new System.Drawing.Point(34, 622);
			this.device6Label.Name = "device6Label";
			this.device6Label.Size = new System.Drawing.Size(600, 24);
			this.device6Label.StaticContentControl = true;
			this.device6Label.TabIndex = 115;
			this.device6Label.Text = "label";
			this.device6Label.TextAlignLocked = false;
			this.device6Label.TextColorKey = null;
			this.device6Label.TextDatabaseKey = "FormSetupRouting.Device.PosterLP";
			this.device6Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device6Label.TextMargin = 0;
			this.device6Label.TextOpacity = ((byte)(255));
			this.device6Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device6Label.TextUseParentText = true;
			this.device6Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device6Toggle2
			// 
			this.device6Toggle2.Checked = false;
			this.device6Toggle2.DatabaseKey = "Common.Radio2";
			this.device6Toggle2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device6Toggle2.Hilighted = false;
			this.device6Toggle2.IdentifierForControl = null;
			this.device6Toggle2.Location = new System.Drawing.Point(350, 651);
			this.device6Toggle2.Name = "device6Toggle2";
			this.device6Toggle2.Size = new System.Drawing.Size(62, 62);
			this.device6Toggle2.StaticContentControl = true;
			this.device6Toggle2.TabIndex = 114;
			this.device6Toggle2.Text = null;
			this.device6Toggle2.TextAlignLocked = false;
			this.device6Toggle2.TextColorKey = null;
			this.device6Toggle2.TextDatabaseKey = null;
			this.device6Toggle2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device6Toggle2.TextMargin = 0;
			this.device6Toggle2.TextOpacity = ((byte)(255));
			this.device6Toggle2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device6Toggle2.TextUseParentText = false;
			this.device6Toggle2.Trimming = System.Drawing.StringTrimming.Word;
			this.device6Toggle2.Click += new System.EventHandler(this.device6Toggle2_Click);
			// 
			// device6Label2
			// 
			this.device6Label2.DatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device6Label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device6Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device6Label2.ForeColor = System.Drawing.Color.White;
			this.device6Label2.IdentifierForControl = null;
			this.device6Label2.Location = new System.Drawing.Point(413, 659);
			this.device6Label2.Name = "device6Label2";
			this.device6Label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device6Label2.Size = new System.Drawing.Size(240, 46);
			this.device6Label2.StaticContentControl = true;
			this.device6Label2.TabIndex = 113;
			this.device6Label2.Text = "Single Kiosk";
			this.device6Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device6Label2.TextAlignLocked = false;
			this.device6Label2.TextColorKey = null;
			this.device6Label2.TextDatabaseKey = "FormResolveAmbiguities.KioskHost";
			this.device6Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device6Label2.TextMargin = 0;
			this.device6Label2.TextOpacity = ((byte)(255));
			this.device6Label2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device6Label2.TextUseParentText = true;
			this.device6Label2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// device6Toggle1
			// 
			this.device6Toggle1.Checked = false;
			this.device6Toggle1.DatabaseKey = "Common.Radio2";
			this.device6Toggle1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device6Toggle1.Hilighted = false;
			this.device6Toggle1.IdentifierForControl = null;
			this.device6Toggle1.Location = new System.Drawing.Point(28, 651);
			this.device6Toggle1.Name = "device6Toggle1";
			this.device6Toggle1.Size = new System.Drawing.Size(62, 62);
			this.device6Toggle1.StaticContentControl = true;
			this.device6Toggle1.TabIndex = 112;
			this.device6Toggle1.Text = null;
			this.device6Toggle1.TextAlignLocked = false;
			this.device6Toggle1.TextColorKey = null;
			this.device6Toggle1.TextDatabaseKey = null;
			this.device6Toggle1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.device6Toggle1.TextMargin = 0;
			this.device6Toggle1.TextOpacity = ((byte)(255));
			this.device6Toggle1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device6Toggle1.TextUseParentText = false;
			this.device6Toggle1.Trimming = System.Drawing.StringTrimming.Word;
			this.device6Toggle1.Click += new System.EventHandler(this.device6Toggle1_Click);
			// 
			// device6Label1
			// 
			this.device6Label1.DatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device6Label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.device6Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device6Label1.ForeColor = System.Drawing.Color.White;
			this.device6Label1.IdentifierForControl = null;
			this.device6Label1.Location = new System.Drawing.Point(92, 659);
			this.device6Label1.Name = "device6Label1";
			this.device6Label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.device6Label1.Size = new System.Drawing.Size(240, 46);
			this.device6Label1.StaticContentControl = true;
			this.device6Label1.TabIndex = 111;
			this.device6Label1.Text = "Single Kiosk";
			this.device6Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.device6Label1.TextAlignLocked = false;
			this.device6Label1.TextColorKey = null;
			this.device6Label1.TextDatabaseKey = "FormResolveAmbiguities.ThisKiosk";
			this.device6Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PartRetouchFinishDescription;
			this.device6Label1.TextMargin = 0;
			this.device6Label1.TextOpacity = ((byte)(255));
			this.device6Label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.device6Label1.TextUseParentText = true;
			this.device6Label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// nextBtn
			// 
			this.nextBtn.AutoClickEnabled = true;
			this.nextBtn.DatabaseKey = "Common.LongArrowNext";
			this.nextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.nextBtn.Hilighted = false;
			this.nextBtn.IdentifierForControl = null;
			this.nextBtn.Location = new System.Drawing.Point(307, 714);
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.Size = new System.Drawing.Size(76, 56);
			this.nextBtn.StaticContentControl = true;
			this.nextBtn.TabIndex = 117;
			this.nextBtn.Text = "nextBtn";
			this.nextBtn.TextAlignLocked = false;
			this.nextBtn.TextColorKey = null;
			this.nextBtn.TextDatabaseKey = null;
			this.nextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.nextBtn.TextMargin = 0;
			this.nextBtn.TextOpacity = ((byte)(255));
			this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.nextBtn.TextUseParentText = false;
			this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			// 
			// previousBtn
			// 
			this.previousBtn.AutoClickEnabled = true;
			this.previousBtn.DatabaseKey = "Common.LongArrowPrev";
			this.previousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.previousBtn.Hilighted = false;
			this.previousBtn.IdentifierForControl = null;
			this.previousBtn.Location = new System.Drawing.Point(151, 714);
			this.previousBtn.Name = "previousBtn";
			this.previousBtn.Size = new System.Drawing.Size(76, 56);
			this.previousBtn.StaticContentControl = true;
			this.previousBtn.TabIndex = 116;
			this.previousBtn.Text = "previousBtn";
			this.previousBtn.TextAlignLocked = false;
			this.previousBtn.TextColorKey = null;
			this.previousBtn.TextDatabaseKey = null;
			this.previousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageWindowSubheading;
			this.previousBtn.TextMargin = 0;
			this.previousBtn.TextOpacity = ((byte)(255));
			this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previousBtn.TextUseParentText = false;
			this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
			// 
			// FormResolveAmbiguities
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = true;
			this.ClientSize = new System.Drawing.Size(1024, 768);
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
			this.Controls.Add(this.setupPanel);
			this.MessageTextKey = "FormResolveAmbiguities.Instructions";
			this.Name = "FormResolveAmbiguities";
			this.ShowInTaskbar = false;
			this.Text = "FormResolveAmbiguities";
			this.Controls.SetChildIndex(this.setupPanel, 0);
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
			this.ResumeLayout(false);

		}

		#region IKioskViewTransition Members

		/// <summary>
		/// Must run before HandleAction, because it loads both fulfiller arrays and sets the
		/// availability flags that HandleAction reads.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			_possibleFulfillers = MyController.PossibleFulfillers;
			_selectedFulfillers = MyController.SelectedFulfillers;
			Hashtable possibles = _possibleFulfillers[1];
			Hashtable selected = _selectedFulfillers[1];
			int mySlot = MyController.SlotNumber;
			// Rebuilds the radio groups before choices are restored, so ShowPage then checks
			// buttons purely from the ButtonInfo state set below.
			ClearPage();
			for (int i = 0; i < _destinations.Length; i++)
			{
				// A missing value, or one that is not an int array, leaves the destination with no
				// availability change and no restored choice.
				int[] fulfillers = possibles[_destinations[i]] as int[];
				if (fulfillers != null)
				{
					for (int j = 0; j < fulfillers.Length; j++)
					{
						// A slot equal to both mySlot and the host slot counts only as LOCAL,
						// because this test runs first.
						if (fulfillers[j] == mySlot)
						{
							_allDestinationInfo[i].LocalAvailable = true;
						}
						else if (fulfillers[j] == (int)MultiheadHelper.HostSlot)
						{
							_allDestinationInfo[i].HostAvailable = true;
						}
					}
					if (selected[_destinations[i]] != null)
					{ // There should be one always but just to be safe...
						// Unboxes the value, so the stored value must be an int. A slot that is
						// neither mySlot nor the host slot leaves buttonIdx at -1, so only the
						// fallback branches can enable a choice.
						int slotNumber = (int)selected[_destinations[i]];
						int buttonIdx = -1;
						if (slotNumber == mySlot)
						{
							buttonIdx = LOCAL;
						}
						else if (slotNumber == (int)MultiheadHelper.HostSlot)
						{
							buttonIdx = HOST;
						}
						// Example: selected names the host, but only the local slot is available.
						// The HOST test fails and the fallback enables LOCAL.
						if (buttonIdx == LOCAL && _allDestinationInfo[i].LocalAvailable)
							_allDestinationInfo[i].EnableLocal();
						else if ( HOST == buttonIdx && _allDestinationInfo[i].HostAvailable)
							_allDestinationInfo[i].EnableHost();
						
						// neither is enabled and a default update may be missed, take anything available
						else if (_allDestinationInfo[i].LocalAvailable)
							_allDestinationInfo[i].EnableLocal();
						else if (_allDestinationInfo[i].HostAvailable)
							_allDestinationInfo[i].EnableHost();
					}
				}
			}
			ShowPage();
		}

		public override void HandleAction()
		{
			// send back our fulfillment information
			Hashtable table = _selectedFulfillers[1];
			// LOCAL wins when both choices are enabled; a destination with neither choice
			// available keeps whatever value the table already held.
			for (int i = 0; i < _destinations.Length; i++)
			{
				if (_allDestinationInfo[i].LocalAvailable && _allDestinationInfo[i].IsLocalEnabled())
				{
					table[_destinations[i]] = MyController.SlotNumber;
				}
				else if (_allDestinationInfo[i].HostAvailable && _allDestinationInfo[i].IsHostEnabled())
				{
					table[_destinations[i]] = (int)MultiheadHelper.HostSlot;
				}
			}
			// Assigns the edited array back even though it was changed in place, so the
			// controller's setter receives the new selections.
			MyController.SelectedFulfillers = _selectedFulfillers;

			// show restart message if necessary
			if (MyController.NeedToReboot)
			{
                // Modal dialog; the reboot steps below run only after it is closed.
                KioskMessageBox msgAlert = new KioskMessageBox();
                msgAlert.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormMultiHeadSetup.MustRestart");
                msgAlert.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgAlert.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgAlert.LabelDatabaseKeys = "Common.OK";
                msgAlert.ShowDialog();
                msgAlert.Dispose();
                msgAlert = null;

				// Release locks
				EPXCONFIGLib.IEpxConfig config = new EPXCONFIGLib.EpxConfigClass();
				((EPXCONFIGLib.IEpxConfigGoByeBye)config).CloseAllDatabaseConnectionsImmediately();
				config = null;

				// The reboot path returns here and never reaches base.HandleAction.
				SystemManagementUtils.ShutDown(ShutDownOption.Reboot);
				return;
			}

			base.HandleAction();
		}

		/// <summary>
		/// Whether this view is shown is decided entirely by the controller's ShouldShowForm.
		/// </summary>
		public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
		{
			return MyController.ShouldShowForm();
		}

		#endregion IKioskViewTransition Members

		#region IKioskActionSettings Members

		/// <summary>
		/// The action button is always shown, with the done graphic and save text keys.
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
		#endregion IKioskActionSettings Members

		/// <summary>
		/// Steps back one page and clamps at 0; from index 6 this returns to 0.
		/// </summary>
		private void previousBtn_Click(object sender, System.EventArgs e)
		{
			_pageStartIndex -= NUM_OF_FORM_BUTTONS;
			if (_pageStartIndex < 0)
			{
				_pageStartIndex = 0;
			}
			ShowPage();
		}

		/// <summary>
		/// No upper clamp here; ShowPage disables nextBtn once no later page exists, so with nine
		/// destinations the index only ever takes the values 0 and 6.
		/// </summary>
		private void nextBtn_Click(object sender, System.EventArgs e)
		{
			_pageStartIndex += NUM_OF_FORM_BUTTONS;
			ShowPage();
		}

		/// <summary>
		/// Redraws the six rows for the destinations starting at _pageStartIndex, hiding and
		/// disabling rows past the end of the list. For the page at 6, rows 0 to 2 show
		/// destinations 6 to 8 and rows 3 to 5 are hidden.
		/// </summary>
		private void ShowPage()
		{
			for (int i = 0; i < NUM_OF_FORM_BUTTONS; i++)
			{
				if (_pageStartIndex + i >= _destinations.Length)
				{
					_buttons[i, LOCAL].Enabled = false;
					_buttons[i, HOST].Enabled = false;
					_buttons[i, LOCAL].Visible = false;
					_buttons[i, HOST].Visible = false;
					_labels[i, LOCAL].Visible = false;
					_labels[i, LOCAL].TextColorKey = ColorDisabled;
					_labels[i, HOST].Visible = false;
					_labels[i, HOST].TextColorKey = ColorDisabled;
					_radioLabels[i].Visible = false;
				}
				else
				{
					// Enabled comes from availability and Checked from the stored ButtonInfo
					// choice, so a page shows choices made earlier, even after paging away and
					// back.
					_buttons[i, HOST].Enabled = _allDestinationInfo[
						_pageStartIndex + i].HostAvailable;
					_buttons[i, HOST].Checked = _allDestinationInfo[
						_pageStartIndex + i].IsHostEnabled();

					_buttons[i, LOCAL].Enabled = _allDestinationInfo[
						_pageStartIndex + i].LocalAvailable;
					_buttons[i, LOCAL].Checked = _allDestinationInfo[
						_pageStartIndex + i].IsLocalEnabled();
					
					_buttons[i, LOCAL].Visible = true;
					_buttons[i, HOST].Visible = true;

					_radioLabels[i].TextDatabaseKey = _destinationsLabels[_pageStartIndex + i];

					// A label takes the enabled colour only when its button is enabled, so an
					// unavailable choice reads as greyed.
					_labels[i, LOCAL].TextColorKey = _buttons[i, LOCAL].Enabled ? 
						ColorEnabled : ColorDisabled;
					_labels[i, HOST].TextColorKey = _buttons[i, HOST].Enabled ? 
						ColorEnabled : ColorDisabled;
					_labels[i, LOCAL].Visible = true;
					_labels[i, HOST].Visible = true;
					_radioLabels[i].Visible = true;
				}
			}
			// Previous is enabled on every page after the first.
			previousBtn.Enabled = _pageStartIndex > 0;
			// Next is enabled only while a later page holds at least one destination: 0+6<9 is
			// true, and 6+6<9 is false.
			nextBtn.Enabled = _pageStartIndex + NUM_OF_FORM_BUTTONS < _destinations.Length;
		}

		/// <summary>
		/// Toggle2 in each row is the HOST choice and Toggle1 the LOCAL one. Each handler records
		/// the choice for destination _pageStartIndex plus the row's offset, which runs from 0 here
		/// to 5 for row six.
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
			_allDestinationInfo[_pageStartIndex + 1].EnableHost();
		}

		private void device2Toggle1_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 1].EnableLocal();
		}

		private void device3Toggle2_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 2].EnableHost();
		}

		private void device3Toggle1_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 2].EnableLocal();
		}

		private void device4Toggle2_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 3].EnableHost();
		}

		private void device4Toggle1_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 3].EnableLocal();
		}

		private void device5Toggle2_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 4].EnableHost();
		}

		private void device5Toggle1_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 4].EnableLocal();
		}

		private void device6Toggle2_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 5].EnableHost();
		}

		private void device6Toggle1_Click(object sender, System.EventArgs e)
		{
			_allDestinationInfo[_pageStartIndex + 5].EnableLocal();
		}
	}
}
