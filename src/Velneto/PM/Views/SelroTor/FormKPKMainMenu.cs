/*
 * Kiosk main-menu screen that lays out up to nine menu buttons, with labels, from a controller and
 * forwards touches, navigation-bar presses, timeouts and barcode scans back to it. The constructor
 * reads navigator settings that pick the starting menu and what the left and right navigation
 * buttons do, then arms the barcode scanner. Each activation hides every control, sets the
 * shopping mode and calls EnteringForm on the controller, then asks it for item counts and keys to
 * fill and place the slots. The controller must implement IController before the view is
 * activated, because every menu step goes through MyController.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.Views.MainScreen;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.SelroTor
{
    public class FormKPKMainMenu : KioskFormBase, IKioskViewTransition, IKioskViewTransition2
	{
		#region Controller

		/// <summary>
		/// Contract the form uses both to read menu content and to report user actions. The index
		/// methods take one running index across top items and then bottom items, so valid values
		/// are 0 to TopMenuItemCount + BottomMenuItemCount - 1.
		/// </summary>
		public interface IController
		{
			void EnteringForm(string menuName, bool moreShoppingMode);
			bool MenuButtonPressed( object tag );
			
			int TopMenuItemCount { get; }
			int BottomMenuItemCount { get; }
			string LabelDatabaseKey( int index );
			string ButtonDatabaseKey( int index );
			string ImageDatabaseKey( int index );
			object ButtonTag( int index );

			void LanguageClicked();
			bool LanguageVisible { get; }
			string LanguageButtonLabelKey { get; }

			void StartOverClicked();
			void SetupClicked();
			bool SetupPasswordRequired { get; }
			string SetupPassword { get; }
			bool SetupHidden();

			string MenuInstructionsKey { get; }

			void KKCButtonPressed();
			bool ShowKKCButton();
			bool PricingEnabled { get; }
			/// <summary>
			/// Both values are filled in by the controller; the form starts them at 0 and an empty
			/// string.
			/// </summary>
			void GetCartData(ref int itemsInCart, ref string orderTotal);
			string CurrentOrderMessage { set; }

			void LanguageSelectionClicked();
			bool ShowLanguageSelectionButton();

			string SlideShowKey(int index);
			int SlideShowRate(int index);

			void StartTask(string taskName);
			bool IsMoreShopping();
		}

		#endregion

		private bool _moreShoppingMode;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Resolved with "as", so it is null when the assigned controller does not implement
		/// IController, and the first member call then throws NullReferenceException.
		/// </summary>
		private FormKPKMainMenu.IController MyController { get { return this.Controller as IController; } }
		/// <summary>
		/// Slots 0-5 are the two upper rows for top items; slots 6-8 are the bottom row, and only
		/// those slots have example image boxes.
		/// </summary>
		private const int TopButtonsCount = 6;
		/// <summary>
		/// Both modes are stored trimmed and lowercased; any value other than "language" or "setup"
		/// switches that button to its alternate keys.
		/// </summary>
		private string _leftButtonMode = "language"; //"language" or "blank";
		private string _rightButtonMode = "setup";  //"setup" or "startover";
		/// <summary>
		/// These defaults suit language and setup modes; the constructor replaces them when a mode
		/// differs.
		/// </summary>
		private string _previousKey = "Navigate.ChangeLanguage";
		private string _previousLabelKey = "Language";
		private string _startOverKey = "Navigate.Setup";
		private string _startOverLabelKey = "MenuItem.Setup";

		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button4;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button5;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button6;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button7;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button8;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button9;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel2;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel3;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel4;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel5;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel6;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel7;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel8;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel9;
        private ImageBox button7Example;
        private ImageBox button8Example;
        private ImageBox button9Example;

		/// <summary>
		/// Parallel arrays indexed by slot; _examples is indexed by slot minus TopButtonsCount.
		/// </summary>
		private ImageButton[] _buttons;
		private TransparentLabel[] _labels;
        private ImageBox[] _examples;

		string _menuName;

        private TransparentLabel additionalProdsLabel;
        private ImageBox widePlatform;
        private ImageBox additionalProductsBanner;
        LoggingHelper _logger;
        private ImageBox KKCPlatform;
        private ImageButton KKCButton;
        private TransparentLabel KKCLabel;
        private CurrentOrderIndicator currentOrderIndicator;

		public FormKPKMainMenu(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _logger = new LoggingHelper("FormKPKMainMenu");

            string moreShoppingStr = viewSettings.Navigator.GetAttribute("MoreShoppingMode", "");

            // A missing or empty StartMenu attribute falls back to the "root" menu.
            _menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
            if (((_menuName == null) || (_menuName.Length == 0)))
            {
                _menuName = "root";
            }

            string settingValue = viewSettings.Navigator.GetAttribute("LeftButtonMode", "");
            // A whitespace-only value keeps the default, and a value such as " Blank " is stored
            // as "blank".
            if(!string.IsNullOrEmpty(settingValue) && settingValue.Trim().Length > 0)
                _leftButtonMode = settingValue.Trim().ToLower();
            
            settingValue = viewSettings.Navigator.GetAttribute("RightButtonMode", "");
            if (!string.IsNullOrEmpty(settingValue)  && settingValue.Trim().Length > 0)
                _rightButtonMode = settingValue.Trim().ToLower();

            // Array order must follow the grid reading order, because PositionButton derives each
            // slot's row and column from its index.
            _buttons = new ImageButton[] { button1, button2, button3, button4, button5, button6,
                                           button7, button8, button9 };

            _labels = new TransparentLabel[] { buttonLabel1, buttonLabel2, buttonLabel3, buttonLabel4, buttonLabel5,
											   buttonLabel6, buttonLabel7, buttonLabel8, buttonLabel9 };


            _examples = new ImageBox[] { button7Example, button8Example, button9Example };

			// The value is already lowercased, so this case-sensitive comparison still matches
			// "Setup" from configuration.
			if (!_rightButtonMode.Equals("setup"))
			{
				_startOverKey = "Navigate.StartOver";
				_startOverLabelKey = "ICE_BTN_STARTOVER";
			}

			if (!_leftButtonMode.Equals("language"))
			{
				_previousKey = "Navigate.Previous";
				_previousLabelKey = "ICE_BTN_PREVIOUS";
			}

            // Any failure while getting, casting, arming or subscribing to the scanner is only
            // logged, so the form still builds without scan support.
            try
            {
                IBarcodeScannerDevice barcodeScannerDevice = (IBarcodeScannerDevice)DeviceManager.Instance.GetDevice("BARCODESCANNERDEVICE");

                if (barcodeScannerDevice != null)
                {
                    barcodeScannerDevice.ArmBarcodeScanner();

                    IBarcodeScannerEvents barcodeScannerEvents = (IBarcodeScannerEvents)barcodeScannerDevice;
                    barcodeScannerEvents.BarCodeScanned += new BarCodeScannedHandler(barcodeScannerEvents_BarCodeScanned);

                    _logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, "FormKPKMainMenu constructor - Added barcode event callback");
                }
            }
            catch
            {
                _logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, "FormKPKMainMenu constructor - Failed to arm and add barcode event callback");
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
            this.widePlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.button1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button7 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button8 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button9 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel9 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.additionalProductsBanner = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.additionalProdsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.KKCPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.KKCButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.KKCLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.currentOrderIndicator = new Velneto.PM.Views.MainScreen.CurrentOrderIndicator();
            this.button7Example = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.button8Example = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.button9Example = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // widePlatform
            // 
            this.widePlatform.DatabaseKey = "FormKioskMenu.WidePlatform";
            this.widePlatform.Location = new System.Drawing.Point(5, 82);
            this.widePlatform.Name = "widePlatform";
            this.widePlatform.Size = new System.Drawing.Size(818, 677);
            this.widePlatform.TabIndex = 7;
            // 
            // button1
            // 
            this.button1.StaticContentControl = false;
            this.button1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button1.DatabaseKey = "FormKioskMenu.Blank";
            this.button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button1.Hilighted = false;
            this.button1.Location = new System.Drawing.Point(83, 99);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(128, 128);
            this.button1.TabIndex = 13;
            this.button1.Text = "KKCButton";
            this.button1.TextAlignLocked = false;
            this.button1.TextColorKey = null;
            this.button1.TextDatabaseKey = null;
            this.button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button1.TextMargin = 0;
            this.button1.TextOpacity = 255;
            this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1.TextUseParentText = false;
            this.button1.Trimming = System.Drawing.StringTrimming.Word;
            this.button1.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button2
            // 
            this.button2.StaticContentControl = false;
            this.button2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button2.DatabaseKey = "FormKioskMenu.Blank";
            this.button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button2.Hilighted = false;
            this.button2.Location = new System.Drawing.Point(348, 99);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(128, 128);
            this.button2.TabIndex = 14;
            this.button2.Text = "KKCButton";
            this.button2.TextAlignLocked = false;
            this.button2.TextColorKey = null;
            this.button2.TextDatabaseKey = null;
            this.button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button2.TextMargin = 0;
            this.button2.TextOpacity = 255;
            this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2.TextUseParentText = false;
            this.button2.Trimming = System.Drawing.StringTrimming.Word;
            this.button2.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button3
            // 
            this.button3.StaticContentControl = false;
            this.button3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button3.DatabaseKey = "FormKioskMenu.Blank";
            this.button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button3.Hilighted = false;
            this.button3.Location = new System.Drawing.Point(613, 99);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(128, 128);
            this.button3.TabIndex = 15;
            this.button3.Text = "imageButton2";
            this.button3.TextAlignLocked = false;
            this.button3.TextColorKey = null;
            this.button3.TextDatabaseKey = null;
            this.button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button3.TextMargin = 0;
            this.button3.TextOpacity = 255;
            this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button3.TextUseParentText = false;
            this.button3.Trimming = System.Drawing.StringTrimming.Word;
            this.button3.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button4
            // 
            this.button4.StaticContentControl = false;
            this.button4.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button4.DatabaseKey = "FormKioskMenu.Blank";
            this.button4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button4.Hilighted = false;
            this.button4.Location = new System.Drawing.Point(83, 298);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(128, 128);
            this.button4.TabIndex = 16;
            this.button4.Text = "imageButton3";
            this.button4.TextAlignLocked = false;
            this.button4.TextColorKey = null;
            this.button4.TextDatabaseKey = null;
            this.button4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button4.TextMargin = 0;
            this.button4.TextOpacity = 255;
            this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button4.TextUseParentText = false;
            this.button4.Trimming = System.Drawing.StringTrimming.Word;
            this.button4.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button5
            // 
            this.button5.StaticContentControl = false;
            this.button5.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button5.DatabaseKey = "FormKioskMenu.Blank";
            this.button5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button5.Hilighted = false;
            this.button5.Location = new System.Drawing.Point(348, 298);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(128, 128);
            this.button5.TabIndex = 17;
            this.button5.Text = "imageButton4";
            this.button5.TextAlignLocked = false;
            this.button5.TextColorKey = null;
            this.button5.TextDatabaseKey = null;
            this.button5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button5.TextMargin = 0;
            this.button5.TextOpacity = 255;
            this.button5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button5.TextUseParentText = false;
            this.button5.Trimming = System.Drawing.StringTrimming.Word;
            this.button5.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button6
            // 
            this.button6.StaticContentControl = false;
            this.button6.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button6.DatabaseKey = "FormKioskMenu.Blank";
            this.button6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button6.Hilighted = false;
            this.button6.Location = new System.Drawing.Point(613, 298);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(128, 128);
            this.button6.TabIndex = 18;
            this.button6.Text = "imageButton5";
            this.button6.TextAlignLocked = false;
            this.button6.TextColorKey = null;
            this.button6.TextDatabaseKey = null;
            this.button6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button6.TextMargin = 0;
            this.button6.TextOpacity = 255;
            this.button6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button6.TextUseParentText = false;
            this.button6.Trimming = System.Drawing.StringTrimming.Word;
            this.button6.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button7
            // 
            this.button7.StaticContentControl = false;
            this.button7.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button7.DatabaseKey = "FormKioskMenu.Blank";
            this.button7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button7.Hilighted = false;
            this.button7.Location = new System.Drawing.Point(45, 549);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(128, 128);
            this.button7.TabIndex = 19;
            this.button7.Text = "imageButton6";
            this.button7.TextAlignLocked = false;
            this.button7.TextColorKey = null;
            this.button7.TextDatabaseKey = null;
            this.button7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button7.TextMargin = 0;
            this.button7.TextOpacity = 255;
            this.button7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button7.TextUseParentText = false;
            this.button7.Trimming = System.Drawing.StringTrimming.Word;
            this.button7.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button8
            // 
            this.button8.StaticContentControl = false;
            this.button8.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button8.DatabaseKey = "FormKioskMenu.Blank";
            this.button8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button8.Hilighted = false;
            this.button8.Location = new System.Drawing.Point(307, 549);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(128, 128);
            this.button8.TabIndex = 20;
            this.button8.Text = "imageButton7";
            this.button8.TextAlignLocked = false;
            this.button8.TextColorKey = null;
            this.button8.TextDatabaseKey = null;
            this.button8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button8.TextMargin = 0;
            this.button8.TextOpacity = 255;
            this.button8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button8.TextUseParentText = false;
            this.button8.Trimming = System.Drawing.StringTrimming.Word;
            this.button8.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button9
            // 
            this.button9.StaticContentControl = false;
            this.button9.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.button9.DatabaseKey = "FormKioskMenu.Blank";
            this.button9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button9.Hilighted = false;
            this.button9.Location = new System.Drawing.Point(568, 549);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(128, 128);
            this.button9.TabIndex = 21;
            this.button9.Text = "imageButton8";
            this.button9.TextAlignLocked = false;
            this.button9.TextColorKey = null;
            this.button9.TextDatabaseKey = null;
            this.button9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.button9.TextMargin = 0;
            this.button9.TextOpacity = 255;
            this.button9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button9.TextUseParentText = false;
            this.button9.Trimming = System.Drawing.StringTrimming.Word;
            this.button9.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // buttonLabel1
            // 
            this.buttonLabel1.DatabaseKey = null;
            this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel1.ForeColor = System.Drawing.Color.White;
            this.buttonLabel1.Location = new System.Drawing.Point(39, 227);
            this.buttonLabel1.Name = "buttonLabel1";
            this.buttonLabel1.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel1.TabIndex = 22;
            this.buttonLabel1.Text = "label";
            this.buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel1.TextAlignLocked = false;
            this.buttonLabel1.TextColorKey = null;
            this.buttonLabel1.TextDatabaseKey = null;
            this.buttonLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel1.TextMargin = 0;
            this.buttonLabel1.TextOpacity = 255;
            this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel1.TextUseParentText = true;
            this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel2
            // 
            this.buttonLabel2.DatabaseKey = null;
            this.buttonLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel2.ForeColor = System.Drawing.Color.White;
            this.buttonLabel2.Location = new System.Drawing.Point(304, 227);
            this.buttonLabel2.Name = "buttonLabel2";
            this.buttonLabel2.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel2.TabIndex = 23;
            this.buttonLabel2.Text = "label";
            this.buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel2.TextAlignLocked = false;
            this.buttonLabel2.TextColorKey = null;
            this.buttonLabel2.TextDatabaseKey = null;
            this.buttonLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel2.TextMargin = 0;
            this.buttonLabel2.TextOpacity = 255;
            this.buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel2.TextUseParentText = true;
            this.buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel3
            // 
            this.buttonLabel3.DatabaseKey = null;
            this.buttonLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel3.ForeColor = System.Drawing.Color.White;
            this.buttonLabel3.Location = new System.Drawing.Point(569, 227);
            this.buttonLabel3.Name = "buttonLabel3";
            this.buttonLabel3.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel3.TabIndex = 24;
            this.buttonLabel3.Text = "label";
            this.buttonLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel3.TextAlignLocked = false;
            this.buttonLabel3.TextColorKey = null;
            this.buttonLabel3.TextDatabaseKey = null;
            this.buttonLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel3.TextMargin = 0;
            this.buttonLabel3.TextOpacity = 255;
            this.buttonLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel3.TextUseParentText = true;
            this.buttonLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel4
            // 
            this.buttonLabel4.DatabaseKey = null;
            this.buttonLabel4.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel4.ForeColor = System.Drawing.Color.White;
            this.buttonLabel4.Location = new System.Drawing.Point(39, 426);
            this.buttonLabel4.Name = "buttonLabel4";
            this.buttonLabel4.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel4.TabIndex = 25;
            this.buttonLabel4.Text = "label";
            this.buttonLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel4.TextAlignLocked = false;
            this.buttonLabel4.TextColorKey = null;
            this.buttonLabel4.TextDatabaseKey = null;
            this.buttonLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel4.TextMargin = 0;
            this.buttonLabel4.TextOpacity = 255;
            this.buttonLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel4.TextUseParentText = true;
            this.buttonLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel5
            // 
            this.buttonLabel5.DatabaseKey = null;
            this.buttonLabel5.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel5.ForeColor = System.Drawing.Color.White;
            this.buttonLabel5.Location = new System.Drawing.Point(304, 426);
            this.buttonLabel5.Name = "buttonLabel5";
            this.buttonLabel5.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel5.TabIndex = 26;
            this.buttonLabel5.Text = "label";
            this.buttonLabel5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel5.TextAlignLocked = false;
            this.buttonLabel5.TextColorKey = null;
            this.buttonLabel5.TextDatabaseKey = null;
            this.buttonLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel5.TextMargin = 0;
            this.buttonLabel5.TextOpacity = 255;
            this.buttonLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel5.TextUseParentText = true;
            this.buttonLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel6
            // 
            this.buttonLabel6.DatabaseKey = null;
            this.buttonLabel6.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel6.ForeColor = System.Drawing.Color.White;
            this.buttonLabel6.Location = new System.Drawing.Point(569, 426);
            this.buttonLabel6.Name = "buttonLabel6";
            this.buttonLabel6.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel6.TabIndex = 27;
            this.buttonLabel6.Text = "label";
            this.buttonLabel6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel6.TextAlignLocked = false;
            this.buttonLabel6.TextColorKey = null;
            this.buttonLabel6.TextDatabaseKey = null;
            this.buttonLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel6.TextMargin = 0;
            this.buttonLabel6.TextOpacity = 255;
            this.buttonLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel6.TextUseParentText = true;
            this.buttonLabel6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel7
            // 
            this.buttonLabel7.DatabaseKey = null;
            this.buttonLabel7.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel7.ForeColor = System.Drawing.Color.White;
            this.buttonLabel7.Location = new System.Drawing.Point(8, 684);
            this.buttonLabel7.Name = "buttonLabel7";
            this.buttonLabel7.Size = new System.Drawing.Size(200, 68);
            this.buttonLabel7.TabIndex = 28;
            this.buttonLabel7.Text = "label";
            this.buttonLabel7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel7.TextAlignLocked = false;
            this.buttonLabel7.TextColorKey = null;
            this.buttonLabel7.TextDatabaseKey = null;
            this.buttonLabel7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel7.TextMargin = 0;
            this.buttonLabel7.TextOpacity = 255;
            this.buttonLabel7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel7.TextUseParentText = true;
            this.buttonLabel7.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel8
            // 
            this.buttonLabel8.DatabaseKey = null;
            this.buttonLabel8.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel8.ForeColor = System.Drawing.Color.White;
            this.buttonLabel8.Location = new System.Drawing.Point(272, 684);
            this.buttonLabel8.Name = "buttonLabel8";
            this.buttonLabel8.Size = new System.Drawing.Size(200, 68);
            this.buttonLabel8.TabIndex = 29;
            this.buttonLabel8.Text = "label";
            this.buttonLabel8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel8.TextAlignLocked = false;
            this.buttonLabel8.TextColorKey = null;
            this.buttonLabel8.TextDatabaseKey = null;
            this.buttonLabel8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel8.TextMargin = 0;
            this.buttonLabel8.TextOpacity = 255;
            this.buttonLabel8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel8.TextUseParentText = true;
            this.buttonLabel8.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel9
            // 
            this.buttonLabel9.DatabaseKey = null;
            this.buttonLabel9.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel9.ForeColor = System.Drawing.Color.White;
            this.buttonLabel9.Location = new System.Drawing.Point(536, 684);
            this.buttonLabel9.Name = "buttonLabel9";
            this.buttonLabel9.Size = new System.Drawing.Size(200, 68);
            this.buttonLabel9.TabIndex = 30;
            this.buttonLabel9.Text = "label";
            this.buttonLabel9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel9.TextAlignLocked = false;
            this.buttonLabel9.TextColorKey = null;
            this.buttonLabel9.TextDatabaseKey = null;
            this.buttonLabel9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.buttonLabel9.TextMargin = 0;
            this.buttonLabel9.TextOpacity = 255;
            this.buttonLabel9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel9.TextUseParentText = true;
            this.buttonLabel9.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // additionalProductsBanner
            // 
            this.additionalProductsBanner.DatabaseKey = "FormKioskMainMenu.AdditionalBanner";
            this.additionalProductsBanner.Location = new System.Drawing.Point(9, 488);
            this.additionalProductsBanner.Name = "additionalProductsBanner";
            this.additionalProductsBanner.Size = new System.Drawing.Size(808, 267);
            this.additionalProductsBanner.TabIndex = 32;
            // 
            // additionalProdsLabel
            // 
            this.additionalProdsLabel.DatabaseKey = "FormKioskMainMenu.AdditionalProducts";
            this.additionalProdsLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.additionalProdsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainMenuHeader;
            this.additionalProdsLabel.ForeColor = System.Drawing.Color.White;
            this.additionalProdsLabel.Location = new System.Drawing.Point(9, 496);
            this.additionalProdsLabel.Name = "additionalProdsLabel";
            this.additionalProdsLabel.Size = new System.Drawing.Size(807, 40);
            this.additionalProdsLabel.TabIndex = 33;
            this.additionalProdsLabel.Text = "KKCLabel";
            this.additionalProdsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.additionalProdsLabel.TextAlignLocked = false;
            this.additionalProdsLabel.TextColorKey = null;
            this.additionalProdsLabel.TextDatabaseKey = "FormKioskMainMenu.AdditionalProducts";
            this.additionalProdsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainMenuHeader;
            this.additionalProdsLabel.TextMargin = 0;
            this.additionalProdsLabel.TextOpacity = 255;
            this.additionalProdsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.additionalProdsLabel.TextUseParentText = true;
            this.additionalProdsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // KKCPlatform
            // 
            this.KKCPlatform.DatabaseKey = "FormKioskMainMenu.KKCPlatform";
            this.KKCPlatform.Location = new System.Drawing.Point(820, 240);
            this.KKCPlatform.Name = "KKCPlatform";
            this.KKCPlatform.Size = new System.Drawing.Size(204, 168);
            this.KKCPlatform.TabIndex = 34;
            // 
            // KKCButton
            // 
            this.KKCButton.StaticContentControl = false;
            this.KKCButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonCenter;
            this.KKCButton.DatabaseKey = "FormKioskMainMenu.KKC";
            this.KKCButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.KKCButton.Hilighted = false;
            this.KKCButton.Location = new System.Drawing.Point(888, 254);
            this.KKCButton.Name = "KKCButton";
            this.KKCButton.Size = new System.Drawing.Size(79, 79);
            this.KKCButton.TabIndex = 35;
            this.KKCButton.Text = "KKCButton";
            this.KKCButton.TextAlignLocked = false;
            this.KKCButton.TextColorKey = null;
            this.KKCButton.TextDatabaseKey = null;
            this.KKCButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.KKCButton.TextMargin = 0;
            this.KKCButton.TextOpacity = 255;
            this.KKCButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.KKCButton.TextUseParentText = false;
            this.KKCButton.Trimming = System.Drawing.StringTrimming.Word;
            this.KKCButton.Click += new System.EventHandler(this.KKCButton_Click);
            // 
            // KKCLabel
            // 
            this.KKCLabel.DatabaseKey = "FormKioskMainMenu.KKC";
            this.KKCLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.KKCLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.KKCLabel.ForeColor = System.Drawing.Color.White;
            this.KKCLabel.Location = new System.Drawing.Point(843, 330);
            this.KKCLabel.Name = "KKCLabel";
            this.KKCLabel.Size = new System.Drawing.Size(168, 62);
            this.KKCLabel.TabIndex = 36;
            this.KKCLabel.Text = "label";
            this.KKCLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.KKCLabel.TextAlignLocked = false;
            this.KKCLabel.TextColorKey = null;
            this.KKCLabel.TextDatabaseKey = "FormKioskMainMenu.KKC";
            this.KKCLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuItem;
            this.KKCLabel.TextMargin = 0;
            this.KKCLabel.TextOpacity = 255;
            this.KKCLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.KKCLabel.TextUseParentText = true;
            this.KKCLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // currentOrderIndicator
            // 
            this.currentOrderIndicator.LocalizedCoordsLanguage = "";
            this.currentOrderIndicator.Location = new System.Drawing.Point(820, 240);
            this.currentOrderIndicator.Name = "currentOrderIndicator";
            this.currentOrderIndicator.Size = new System.Drawing.Size(204, 230);
            this.currentOrderIndicator.TabIndex = 37;
            // 
            // button7Example
            // 
            this.button7Example.DatabaseKey = null;
            this.button7Example.Location = new System.Drawing.Point(45, 531);
            this.button7Example.Name = "button7Example";
            this.button7Example.Size = new System.Drawing.Size(236, 156);
            this.button7Example.TabIndex = 38;
            this.button7Example.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button8Example
            // 
            this.button8Example.DatabaseKey = null;
            this.button8Example.Location = new System.Drawing.Point(307, 531);
            this.button8Example.Name = "button8Example";
            this.button8Example.Size = new System.Drawing.Size(236, 156);
            this.button8Example.TabIndex = 39;
            this.button8Example.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button9Example
            // 
            this.button9Example.DatabaseKey = null;
            this.button9Example.Location = new System.Drawing.Point(568, 531);
            this.button9Example.Name = "button9Example";
            this.button9Example.Size = new System.Drawing.Size(236, 156);
            this.button9Example.TabIndex = 40;
            this.button9Example.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // FormKPKMainMenu
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.additionalProdsLabel);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.buttonLabel9);
            this.Controls.Add(this.button9Example);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.buttonLabel8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.buttonLabel7);
            this.Controls.Add(this.button8Example);
            this.Controls.Add(this.button7Example);
            this.Controls.Add(this.KKCButton);
            this.Controls.Add(this.KKCLabel);
            this.Controls.Add(this.KKCPlatform);
            this.Controls.Add(this.currentOrderIndicator);
            this.Controls.Add(this.buttonLabel6);
            this.Controls.Add(this.buttonLabel5);
            this.Controls.Add(this.buttonLabel4);
            this.Controls.Add(this.additionalProductsBanner);
            this.Controls.Add(this.buttonLabel3);
            this.Controls.Add(this.buttonLabel2);
            this.Controls.Add(this.buttonLabel1);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.widePlatform);
            this.MessageTextKey = "Testing KPK Main Menu";
            this.Name = "FormKPKMainMenu";
            this.ShowInTaskbar = false;
            this.Text = "FormKioskMenu";
            this.Controls.SetChildIndex(this.widePlatform, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.Controls.SetChildIndex(this.button3, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.button5, 0);
            this.Controls.SetChildIndex(this.button6, 0);
            this.Controls.SetChildIndex(this.buttonLabel1, 0);
            this.Controls.SetChildIndex(this.buttonLabel2, 0);
            this.Controls.SetChildIndex(this.buttonLabel3, 0);
            this.Controls.SetChildIndex(this.additionalProductsBanner, 0);
            this.Controls.SetChildIndex(this.buttonLabel4, 0);
            this.Controls.SetChildIndex(this.buttonLabel5, 0);
            this.Controls.SetChildIndex(this.buttonLabel6, 0);
            this.Controls.SetChildIndex(this.currentOrderIndicator, 0);
            this.Controls.SetChildIndex(this.KKCPlatform, 0);
            this.Controls.SetChildIndex(this.KKCLabel, 0);
            this.Controls.SetChildIndex(this.KKCButton, 0);
            this.Controls.SetChildIndex(this.button7Example, 0);
            this.Controls.SetChildIndex(this.button8Example, 0);
            this.Controls.SetChildIndex(this.buttonLabel7, 0);
            this.Controls.SetChildIndex(this.button7, 0);
            this.Controls.SetChildIndex(this.buttonLabel8, 0);
            this.Controls.SetChildIndex(this.button8, 0);
            this.Controls.SetChildIndex(this.button9Example, 0);
            this.Controls.SetChildIndex(this.buttonLabel9, 0);
            this.Controls.SetChildIndex(this.button9, 0);
            this.Controls.SetChildIndex(this.additionalProdsLabel, 0);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A first activation rebuilds the menu and plays audio; KioskViewReActivated rebuilds it
		/// without audio.
		/// </summary>
		public void KioskViewActivated()
		{
            ActivateView(true);
		}

        private void ActivateView(bool playAudio)
        {
            ShowMenu();
            if (playAudio)
                PlayAudio();
        }

		private void ShowMenu()
		{
			Cursor.Current = Cursors.WaitCursor;

			// Hiding first keeps slots from a previously shown menu from staying visible when the
			// new menu has fewer items.
			HideAllControls();
			Invalidate( true );

			// Set before EnteringForm and DisplayMenu, because SetupCurrentOrderIndicator and
			// HandleTimeout read this flag.
			MoreShoppingMode = MyController.IsMoreShopping();
			MyController.EnteringForm(_menuName, MoreShoppingMode);
			DisplayMenu();

			Cursor.Current = Cursors.Default;
		}

		private void HideAllControls()
		{
			foreach (ImageButton button in _buttons)
			{
				button.Visible = false;
			}
			foreach (TransparentLabel label in _labels)
			{
				label.Visible = false;
			}
			foreach (ImageBox example in _examples)
			{
				example.Visible = false;
			}

			additionalProdsLabel.Visible = false;
			additionalProductsBanner.Visible = false;
			KKCPlatform.Visible = KKCButton.Visible = KKCLabel.Visible = false;
			currentOrderIndicator.Visible = false;
		}

        private void menuButton_Click(object sender, EventArgs e)
        {
            // SetupMenuButton gives each button and its example image the same Tag, so tapping
            // either one sends the same item to the controller.
            object tag = ((Control)sender).Tag;
            MyController.MenuButtonPressed(tag);
        }

        private void KKCButton_Click(object sender, EventArgs e)
        {
            MyController.KKCButtonPressed();
        }

		#region IKioskForm overrides

		public override string StartOverBtnKey
		{
			get { return _startOverKey; }
		}

		public override string StartOverTextKey
		{
			get { return _startOverLabelKey; }
		}

		public override string PreviousBtnKey
		{
			get { return _previousKey; }
		}

		/// <summary>
		/// In language mode the label key comes from the controller, so it follows the current
		/// language.
		/// </summary>
		public override string PreviousTextKey
		{
			get 
			{
				if(!_leftButtonMode.Equals("language"))
					return _previousLabelKey;
				else
					return MyController.LanguageButtonLabelKey;

			}
		}

		public override bool PreviousVisible
		{
			get 
			{
				if(!_leftButtonMode.Equals("language"))
					return base.PreviousVisible;
				else
					return MyController.LanguageVisible;
			}
		}

		public override bool QueueManagerButtonVisible
		{
			get { return true; }
		}

		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get { return true; }
		}

		/// <summary>
		/// In more-shopping mode the base timeout handling runs; otherwise the timeout goes to the
		/// controller only if it implements IKioskTimeoutHandler, and is dropped if not.
		/// </summary>
		public override void HandleTimeout()
		{
			if (MoreShoppingMode)
			{ 
				//Allow base class to handle timer timeout.
				base.HandleTimeout(); 
			}
			else
			{ 
				IKioskTimeoutHandler handler = Controller as IKioskTimeoutHandler;
				if (handler != null)
					handler.HandleTimeout();
			}
		}

		/// <summary>
		/// In language mode the press switches the language on the controller, then re-applies
		/// localized container elements, repaints and replays audio on the same screen.
		/// </summary>
		public override void HandlePrevious()
		{
            if (_leftButtonMode.Equals("language"))
            {
                MyController.LanguageClicked();
                _previousLabelKey = MyController.LanguageButtonLabelKey;

                ConfigureContainerGuiElements();
                Invalidate(true);
                PlayAudio();
            }
            else
            {
                base.HandlePrevious();
            }
            
		}

		/// <summary>
		/// Every path returns false. In setup mode with a password, the numeric keyboard is shown
		/// again until the text exactly matches SetupPassword or the user cancels; cancel returns
		/// without calling SetupClicked.
		/// </summary>
		public override bool HandleStartOver()
		{
			if (_rightButtonMode.Equals("setup"))
			{ 
				if (MyController.SetupPasswordRequired)
				{
					bool tryAgain = true;
					string message = "Keyboard.SetupPasswordPrompt";
					while (tryAgain)
					{
						Velneto.PM.Views.Keyboards.NumericKeyboard kb = new NumericKeyboard();
						kb.SetPasswordMode(true);
						kb.TitleDatabaseKey = message;
						kb.ShowDialog();
						if (kb.DialogResult == DialogResult.Cancel)
						{
							return false;
						}
						else
						{
							if (kb.GetPlainText().Equals(MyController.SetupPassword))
							{
								tryAgain = false; // if correct exit loop
							}
							// From the second prompt on, the title shows the invalid-password
							// text; on a match the loop ends before that is seen.
							message = "Keyboard.InvalidSetupPassword";
						}
					}
				}
				
				MyController.SetupClicked();
				return false;
			}
			else
			{ 	
				MyController.StartOverClicked();
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Top items fill slots from 0 and unused upper slots are hidden; bottom items then
		/// continue into slots 6-8. For example, with 4 top and 2 bottom items, slots 0-3 get items
		/// 0-3, slots 4-5 are hidden, slots 6-7 get items 4-5 and slot 8 is hidden.
		/// </summary>
		private void DisplayMenu()
		{
            MessageTextKey = MyController.MenuInstructionsKey;

			// Any bottom item switches on split mode, which shows the additional-products banner
			// and uses the tighter split layout.
			bool splitMode = (MyController.BottomMenuItemCount > 0);

            this.additionalProdsLabel.Visible = splitMode;
            this.additionalProductsBanner.Visible = splitMode;
            
            // Display KKC Platform
            KKCPlatform.Visible = KKCButton.Visible = KKCLabel.Visible = MyController.ShowKKCButton();
            SetupCurrentOrderIndicator();
            
			int destButtonIndex = 0;
			int i = 0;
			for (; i < MyController.TopMenuItemCount; i++)
			{
				SetupMenuButton(destButtonIndex, i, splitMode);
				destButtonIndex++;
			}
			//hide the rest if any
			for (; destButtonIndex < TopButtonsCount; destButtonIndex++)
			{
				ShowMenuButton(destButtonIndex, false);
			}

			int total_items = MyController.TopMenuItemCount + MyController.BottomMenuItemCount;
			// Stops at the ninth slot, so with 6 top and 5 bottom items only items 6-8 are shown.
			for (; (destButtonIndex < _buttons.Length && i < total_items); destButtonIndex++, i++)
			{
				SetupMenuButton(destButtonIndex, i, splitMode);
				this._buttons[destButtonIndex].RefreshBackground();
			}
			for (; destButtonIndex < _buttons.Length; destButtonIndex++)
			{
				ShowMenuButton(destButtonIndex, false);
			}

            if (splitMode)
                additionalProdsLabel.RefreshBackground();
		}

		private void SetupMenuButton(int buttonIndex, int menuItemIndex, bool splitMode)
		{
			PositionButton(buttonIndex, splitMode);

			_buttons[buttonIndex].DatabaseKey = MyController.ButtonDatabaseKey(menuItemIndex);
            _labels[buttonIndex].TextDatabaseKey = MyController.LabelDatabaseKey(menuItemIndex);
                        
            // Bottom-row slots also get an example picture keyed by ImageDatabaseKey, carrying the
            // same tag as the button.
            if (buttonIndex >= TopButtonsCount)
            {
                _examples[buttonIndex - TopButtonsCount].DatabaseKey = MyController.ImageDatabaseKey(menuItemIndex);
                _examples[buttonIndex - TopButtonsCount].Tag = MyController.ButtonTag(menuItemIndex);
            }
            
			_buttons[buttonIndex].Tag = MyController.ButtonTag(menuItemIndex);

			ShowMenuButton(buttonIndex, true);
		}

		private void ShowMenuButton(int index, bool show)
		{
			if (index >= TopButtonsCount)
                _examples[index - TopButtonsCount].Visible = show;

			_buttons[index].Visible = show;
			_labels[index].Visible = show;
		}

		/// <summary>
		/// Computes button and label positions from column index % 3 and row index / 3. In split
		/// mode, slot 4 gives button (348, 298) and label (304, 426); slot 7 also gets the
		/// bottom-row shift, giving button (310, 556) and label (281, 684). Without split mode,
		/// slot 4 gives button (357, 322) and label (313, 450). Example image boxes are not moved
		/// here.
		/// </summary>
		private void PositionButton(int index, bool splitMode)
		{
			int orgX = 0;
			int orgY = 0;
			int orgLX = 0;
			int orgLY = 0;

			if (splitMode)
			{
				orgX = 83 + (index % 3) * (128 + 137);
				orgY = 99 + (index / 3) * (128 + 71);
				orgLX = 39 + (index % 3) * (216 + 49);
				orgLY = 227 + (index / 3) * (128 + 71);
                
                if (index >= TopButtonsCount)
                {
                    orgY += 59;
                    orgLY += 59;
                    orgX -= 38;
                    orgLX -= 23;
                }
			}
			else
			{
				orgX = 92 + (index % 3) * (128 + 137);
				orgY = 108 + (index / 3) * (128 + 86);

				orgLX = 48 + (index % 3) * (216 + 49);
				orgLY = 236 + (index / 3) * (128 + 86);
			}
            this._buttons[index].Location = new Point(orgX, orgY);
            this._labels[index].Location = new Point(orgLX, orgLY);
		}

		private bool MoreShoppingMode
		{
			get { return _moreShoppingMode; }
			set 
			{ 
				_moreShoppingMode = value; 
			}
		}

        /// <summary>
        /// Shown only in more-shopping mode. One item selects the singular text key and any other
        /// count selects the plural key; for example, 3 items fills the plural key with "3" and the
        /// order total. The same message goes to the indicator and to the controller.
        /// </summary>
        private void SetupCurrentOrderIndicator()
        {
            if (MoreShoppingMode)
            {
                currentOrderIndicator.Visible = true;
                                
                int itemsInCart = 0;
                string orderTotal = "";
                MyController.GetCartData(ref itemsInCart, ref orderTotal);

                string itemFormatKey;
                if (itemsInCart == 1)
                    itemFormatKey = "FormKioskMainMenu.CurrentOrderTextSingle";
                else
                    itemFormatKey = "FormKioskMainMenu.CurrentOrderTextMultiple";

                string message = MediaSupport.Instance.GetTextStringSubst(itemFormatKey, new string[] { itemsInCart.ToString(), orderTotal });
                currentOrderIndicator.Message = message;
                MyController.CurrentOrderMessage = message;
            }
            else
            {
                currentOrderIndicator.Visible = false;
            }
        }

    private delegate void NoArgDelegate();
    private delegate void StartTemplatePhotoBookAppTaskDelegate();

    /// <summary>
    /// The handler uses BeginInvoke so the task starts on the form's thread; every scan starts the
    /// same task, whatever the barcode type or code.
    /// </summary>
    private void barcodeScannerEvents_BarCodeScanned(IBarcodeType barcodeType, string code)
    {
      StartTemplatePhotoBookAppTaskDelegate del = new StartTemplatePhotoBookAppTaskDelegate(StartTemplatePhotoBookAppTaskHandler);
      _logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, "FormKPKMainMenu:barcodeScannerEvents_BarCodeScanned() called" );
      this.BeginInvoke(del);
    }

    private void StartTemplatePhotoBookAppTaskHandler()
    {
      _logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, "FormKPKMainMenu:StartTemplatePhotoBookAppTaskHandler() called" );
      MyController.StartTask("TemplatePhotoBookApp");
    }

    /// <summary>
    /// Suspending does nothing, so the scanner subscription made in the constructor stays in place.
    /// </summary>
    public void KioskViewSuspended()
    {
    }

    /// <summary>
    /// Queued with BeginInvoke so the rebuild runs on the form's thread after the current message
    /// finishes, without replaying audio.
    /// </summary>
    public void KioskViewReActivated()
    {
      this.BeginInvoke(new NoArgDelegate(doit));
    }

    private void doit()
    {
      ActivateView(false);
    }
  }
}
