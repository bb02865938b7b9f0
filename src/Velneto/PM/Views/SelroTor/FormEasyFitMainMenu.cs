/*
 * Kiosk main-menu form that opens on a full-screen Flash attract loop. Once the loop is touched,
 * it switches to a looping barcode-scanner instruction movie, and it starts the EasyFit task when
 * a scanned barcode matches an EasyFit border set. The constructor reads the button modes and
 * start menu from the navigator and subscribes to the scanner. KioskViewActivated then resets the
 * page, shows the menu, starts the attract loop and re-arms the scanner each time the view comes
 * up. Tab, quadrant, setup, language and start-over actions are handed to the FormKPKMainMenu
 * controller, and scanner events are marshalled back to the UI thread with BeginInvoke.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ProductSupport;
using KioskMenuManagement = Velneto.PM.KioskMenuManagement;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.SelroTor
{
	public class FormEasyFitMainMenu : KioskFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskVersionLabelSettings
	{
		/// <summary>
		/// Left and right modes default to language and setup. The constructor may replace them
		/// with trimmed, lower-cased navigator attributes, and every later check compares against
		/// these exact lower-case words.
		/// </summary>
		string _leftButtonMode = "language";
		string _rightButtonMode = "setup";
		/// <summary>
		/// Tag value of the tab that pages to the next set of start-menu items instead of opening a
		/// submenu.
		/// </summary>
		string _moreproductsstring = "moreproducts";
		/// <summary>
		/// The previous and start-over key pairs start in language and setup form; the constructor
		/// swaps each pair to its previous or start-over keys when its side's mode is anything
		/// else.
		/// </summary>
		string _previousKey="Navigate.ChangeLanguage";
		string _previousLabelKey="Language";
		string _startOverKey = "Navigate.Setup";
		string _startOverLabelKey="";
		private bool _moreShoppingMode = false;

        IMediaSupport _mm = MediaSupport.Instance;


		private System.ComponentModel.Container components = null;

        private TopScreenTab button1;
        private TopScreenTab button2;
        private TopScreenTab button3;
        private TopScreenTab button4;
        private TopScreenTab button5;
        private TopScreenTab button6;
        private TopScreenTab button7;
        private TopScreenTab button8;
        private TopScreenTab button9;
        private TopScreenTab doubleButton1;
		private TransparentLabel currentOrderIndicator;

        private TransparentLabel hiddenSetupButton;
        private ImageButton languageButton;
        private ImageButton languageSelectionButton;
        private ImageButton KKCButton;

        private AppDoubleQuadrantControl DoubleControl1;
        private AppDoubleQuadrantControl DoubleControl2;
        private AppQuadrantControl QuadControl1;
        private AppQuadrantControl QuadControl2;
        private AppQuadrantControl QuadControl3;
        private AppQuadrantControl QuadControl4;



        private TransparentLabel SelectedTabTitle;
		private ImageBox TopScreenBG;
		private ImageBox WelcomePanel;
        private ImageBox BottomPanel;
        private TransparentLabel WelcomeLabel;
        /// <summary>
        /// _buttons holds the nine single tabs that menuButton_Click checks and unchecks;
        /// _allButtons puts doubleButton1 in front of those nine so HideAllControls resets every
        /// tab.
        /// </summary>
        private TopScreenTab[] _buttons;
        private TopScreenTab[] _allButtons;
		/// <summary>
		/// _appbuttons holds the four quadrant controls, while _allAppbuttons adds both double-size
		/// controls so hiding covers all six.
		/// </summary>
		private IQuadControl[] _appbuttons;
        private IQuadControl[] _allAppbuttons;
        private string _menuName;
		/// <summary>
		/// Page of the start menu being shown; zeroed on each activation and advanced by the
		/// more-products tab.
		/// </summary>
		private int _currentmenupage;
		private LoggingHelper _logger;
		private AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
		private AxShockwaveFlashObjects.AxShockwaveFlash flashViewerScanner;
		/// <summary>
		/// Restart timer for the scanner movie. It is non-null only while a restart is pending, and
		/// both StopScannerMovie and _timer_Tick dispose and clear it.
		/// </summary>
		System.Windows.Forms.Timer _timer;
		/// <summary>
		/// Becomes TaskRunning once a scan has queued the EasyFit task, so further scans do not
		/// queue it again; only KioskViewActivated sets it back.
		/// </summary>
		Task _task = Task.TaskNotRunning;

		private delegate void StartEasyFitAppTaskDelegate();
		private delegate void StartTemplatePhotoBookAppTaskDelegate();


		/// <summary>
		/// Together with _enableCount, detects two taps on the hidden setup area within one second.
		/// </summary>
		private System.Windows.Forms.Timer _enableTimer;
		private int _enableCount = 0;
		private bool Initialized = false;
		public enum Task
		{
			TaskRunning,
			TaskNotRunning
		}

		private IBarcodeScannerDevice bcDevice;
		private IBarcodeScannerEvents barcodeScannerEvents;
		/// <summary>
		/// Cast with as, so this is null when the base Controller does not implement
		/// FormKPKMainMenu.IController.
		/// </summary>
		private FormKPKMainMenu.IController MyController
		{
			get { return Controller as FormKPKMainMenu.IController; }
		}
		public FormEasyFitMainMenu (ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			// Add our control
			Controls.Add(flashViewer);
			Controls.Add(flashViewerScanner);

			// Set the flashaViewer correctly in the z order so that 
			// the card will display the video correctly
			Controls.SetChildIndex(flashViewer, 0);
			Controls.SetChildIndex(flashViewerScanner, 1);


            _logger = new LoggingHelper("FormEasyFitMainMenu");
			String moreShoppingMode = viewSettings.Navigator.GetAttribute("MoreShoppingMode", "");

			_menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
			// An empty start menu, or any name containing root in any letter case, falls back to
			// the manager's root menu; for example StartMenu=RootMenu resolves to
			// KioskMenuManager.Mgr.RootMenu.
			if (_menuName == null || _menuName.Length == 0 || (_menuName != null && _menuName.ToLower().Contains("root")))
			{
				_menuName = PM.KioskMenuManagement.KioskMenuManager.Mgr.RootMenu;
			}
			moreShoppingMode = viewSettings.Navigator.GetAttribute("LeftButtonMode", "");
			if (moreShoppingMode != null && moreShoppingMode.Trim().Length > 0)
			{
				_leftButtonMode = moreShoppingMode.Trim().ToLower();
			}
			moreShoppingMode = viewSettings.Navigator.GetAttribute("RightButtonMode", "");
			if (moreShoppingMode != null && moreShoppingMode.Trim().Length > 0)
			{
				_rightButtonMode = moreShoppingMode.Trim().ToLower();
			}
			
			_buttons = new TopScreenTab[] {button1, button2, button3, button4, button5, button6, button7, button8, button9};
			_allButtons = new TopScreenTab[] {doubleButton1, button1, button2, button3, button4, button5, button6, button7, button8, button9};
			_appbuttons = new AppQuadrantControl[]{QuadControl1, QuadControl2, QuadControl3, QuadControl4};
			_allAppbuttons = new IQuadControl[] {QuadControl1, QuadControl2, QuadControl3, QuadControl4, DoubleControl1, DoubleControl2};

			// Any right mode other than setup, such as startover, gives the right button
			// start-over keys; any left mode other than language gives the left button previous
			// keys.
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
			try
			{
				_logger.LogEvent(EventSeverity.Informational,
					EventCategory.ControlFlow,
					"FormKioskMainMenu2 constructor - About to hook up to IBarcodeScannerDevice");

				// A missing or failing scanner is only logged, so the form still builds without
				// one; the catch also covers a failed cast of the device.
				bcDevice = (IBarcodeScannerDevice) DeviceManager.Instance.GetDevice("BARCODESCANNERDEVICE");
				_logger.LogEvent(EventSeverity.Informational,
					EventCategory.ControlFlow,
					"FormKioskMainMenu2 constructor - Got IBarcodeScannerDevice");

				if (bcDevice != null)
				{
					bcDevice.ArmBarcodeScanner();

					_logger.LogEvent(EventSeverity.Informational,
						EventCategory.ControlFlow,
						"FormKioskMainMenu2 constructor - Armed IBarcodeScannerDevice");

					barcodeScannerEvents = bcDevice as IBarcodeScannerEvents;

					_logger.LogEvent(EventSeverity.Informational,
						EventCategory.ControlFlow,
						"FormKioskMainMenu2 constructor - Got IBarcodeScannerEvents");

					// Removing before adding keeps at most one copy of this handler attached, even
					// when activation subscribes again later.
					barcodeScannerEvents.BarCodeScanned -= new BarCodeScannedHandler(barcodeScannerEvents_EasyFitBarCodeScanned);
					barcodeScannerEvents.BarCodeScanned += new BarCodeScannedHandler(barcodeScannerEvents_EasyFitBarCodeScanned);

					_logger.LogEvent(EventSeverity.Debug,
						EventCategory.ControlFlow,
						"FormKioskMainMenu2 constructor - Added barcode event callback");
				}
			}
			catch(Exception)
			{
				_logger.LogEvent(EventSeverity.Informational,
					EventCategory.ControlFlow,
					"FormKPKMainMenu constructor - Failed to add barcode event callback");

			}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		 private void InitializeComponent()
		 {
			 System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEasyFitMainMenu));
			 this.currentOrderIndicator = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			 this.hiddenSetupButton = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			 this.languageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			 this.languageSelectionButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			 this.KKCButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			 this.SelectedTabTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			 this.TopScreenBG = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			 this.WelcomePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			 this.WelcomeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			 this.BottomPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			 this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
			 this.flashViewerScanner = new AxShockwaveFlashObjects.AxShockwaveFlash();
			 this.QuadControl4 = new Velneto.PM.Views.SelroTor.AppQuadrantControl();
			 this.QuadControl3 = new Velneto.PM.Views.SelroTor.AppQuadrantControl();
			 this.QuadControl2 = new Velneto.PM.Views.SelroTor.AppQuadrantControl();
			 this.QuadControl1 = new Velneto.PM.Views.SelroTor.AppQuadrantControl();
			 this.DoubleControl2 = new Velneto.PM.Views.SelroTor.AppDoubleQuadrantControl();
			 this.DoubleControl1 = new Velneto.PM.Views.SelroTor.AppDoubleQuadrantControl();
			 this.doubleButton1 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button9 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button8 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button7 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button6 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button5 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button4 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button3 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button2 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 this.button1 = new Velneto.PM.Views.SelroTor.TopScreenTab();
			 ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
			 ((System.ComponentModel.ISupportInitialize)(this.flashViewerScanner)).BeginInit();
			 this.SuspendLayout();
			 // 
			 // currentOrderIndicator
			 // 
			 this.currentOrderIndicator.DatabaseKey = "FormKioskMainMenu.CurrentOrderTextSingle";
			 this.currentOrderIndicator.Font = new System.Drawing.Font("Arial", 10F);
			 this.currentOrderIndicator.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatTitleFont;
			 this.currentOrderIndicator.ForeColor = System.Drawing.Color.Black;
			 this.currentOrderIndicator.IdentifierForControl = null;
			 this.currentOrderIndicator.Location = new System.Drawing.Point(400, 167);
			 this.currentOrderIndicator.Name = "currentOrderIndicator";
			 this.currentOrderIndicator.Size = new System.Drawing.Size(404, 220);
			 this.currentOrderIndicator.StaticContentControl = true;
			 this.currentOrderIndicator.TabIndex = 55;
			 this.currentOrderIndicator.Text = "label";
			 this.currentOrderIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			 this.currentOrderIndicator.TextAlignLocked = false;
			 this.currentOrderIndicator.TextColorKey = null;
			 this.currentOrderIndicator.TextDatabaseKey = "FormKioskMainMenu.CurrentOrderTextSingle";
			 this.currentOrderIndicator.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatTitleFont;
			 this.currentOrderIndicator.TextMargin = 0;
			 this.currentOrderIndicator.TextOpacity = 255;
			 this.currentOrderIndicator.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.currentOrderIndicator.TextUseParentText = true;
			 this.currentOrderIndicator.Trimming = System.Drawing.StringTrimming.Word;
			 // 
			 // hiddenSetupButton
			 // 
			 this.hiddenSetupButton.DatabaseKey = "";
			 this.hiddenSetupButton.Font = new System.Drawing.Font("Arial", 10F);
			 this.hiddenSetupButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatRedFont;
			 this.hiddenSetupButton.ForeColor = System.Drawing.Color.Black;
			 this.hiddenSetupButton.IdentifierForControl = null;
			 this.hiddenSetupButton.Location = new System.Drawing.Point(0, 0);
			 this.hiddenSetupButton.Name = "hiddenSetupButton";
			 this.hiddenSetupButton.Size = new System.Drawing.Size(115, 72);
			 this.hiddenSetupButton.StaticContentControl = true;
			 this.hiddenSetupButton.TabIndex = 74;
			 this.hiddenSetupButton.Text = " ";
			 this.hiddenSetupButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			 this.hiddenSetupButton.TextAlignLocked = false;
			 this.hiddenSetupButton.TextColorKey = null;
			 this.hiddenSetupButton.TextDatabaseKey = "";
			 this.hiddenSetupButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatRedFont;
			 this.hiddenSetupButton.TextMargin = 0;
			 this.hiddenSetupButton.TextOpacity = 255;
			 this.hiddenSetupButton.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.hiddenSetupButton.TextUseParentText = true;
			 this.hiddenSetupButton.Trimming = System.Drawing.StringTrimming.Word;
			 this.hiddenSetupButton.DoubleClick += new System.EventHandler(this.hiddenSetupButton_Click);
			 this.hiddenSetupButton.Click += new System.EventHandler(this.hiddenSetupButton_Click);
			 // 
			 // languageButton
			 // 
			 this.languageButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.languageButton.DatabaseKey = "TabbedTopScreen.LanguageButton";
			 this.languageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.languageButton.Hilighted = false;
			 this.languageButton.IdentifierForControl = null;
			 this.languageButton.Location = new System.Drawing.Point(494, 702);
			 this.languageButton.Name = "languageButton";
			 this.languageButton.Size = new System.Drawing.Size(153, 60);
			 this.languageButton.StaticContentControl = true;
			 this.languageButton.TabIndex = 50;
			 this.languageButton.Text = "KKCButton";
			 this.languageButton.TextAlignLocked = false;
			 this.languageButton.TextColorKey = null;
			 this.languageButton.TextDatabaseKey = "";
			 this.languageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.languageButton.TextMargin = 0;
			 this.languageButton.TextOpacity = 255;
			 this.languageButton.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.languageButton.TextUseParentText = false;
			 this.languageButton.Trimming = System.Drawing.StringTrimming.Word;
			 this.languageButton.Click += new System.EventHandler(this.languageButton_Click);
			 // 
			 // languageSelectionButton
			 // 
			 this.languageSelectionButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.languageSelectionButton.DatabaseKey = "TabbedTopScreen.LanguageButton";
			 this.languageSelectionButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.languageSelectionButton.Hilighted = false;
			 this.languageSelectionButton.IdentifierForControl = null;
			 this.languageSelectionButton.Location = new System.Drawing.Point(649, 702);
			 this.languageSelectionButton.Name = "languageSelectionButton";
			 this.languageSelectionButton.Size = new System.Drawing.Size(153, 60);
			 this.languageSelectionButton.StaticContentControl = true;
			 this.languageSelectionButton.TabIndex = 50;
			 this.languageSelectionButton.Text = "LanguageSelectButton";
			 this.languageSelectionButton.TextAlignLocked = false;
			 this.languageSelectionButton.TextColorKey = null;
			 this.languageSelectionButton.TextDatabaseKey = "LANGUAGE_SELECTION_BUTTON_LABEL";
			 this.languageSelectionButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.languageSelectionButton.TextMargin = 0;
			 this.languageSelectionButton.TextOpacity = 255;
			 this.languageSelectionButton.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.languageSelectionButton.TextUseParentText = false;
			 this.languageSelectionButton.Trimming = System.Drawing.StringTrimming.Word;
			 this.languageSelectionButton.Click += new System.EventHandler(this.languageSelectionButton_Click);
			 // 
			 // KKCButton
			 // 
			 this.KKCButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.KKCButton.DatabaseKey = "TabbedTopScreen.KKCButton";
			 this.KKCButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.KKCButton.Hilighted = false;
			 this.KKCButton.IdentifierForControl = null;
			 this.KKCButton.Location = new System.Drawing.Point(804, 702);
			 this.KKCButton.Name = "KKCButton";
			 this.KKCButton.Size = new System.Drawing.Size(93, 60);
			 this.KKCButton.StaticContentControl = false;
			 this.KKCButton.TabIndex = 49;
			 this.KKCButton.Text = "KKCButton";
			 this.KKCButton.TextAlignLocked = false;
			 this.KKCButton.TextColorKey = null;
			 this.KKCButton.TextDatabaseKey = "FormKioskMainMenu.KKC";
			 this.KKCButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.KKCButton.TextMargin = 0;
			 this.KKCButton.TextOpacity = 255;
			 this.KKCButton.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.KKCButton.TextUseParentText = false;
			 this.KKCButton.Trimming = System.Drawing.StringTrimming.Word;
			 this.KKCButton.Click += new System.EventHandler(this.KKCButton_Click);
			 // 
			 // SelectedTabTitle
			 // 
			 this.SelectedTabTitle.DatabaseKey = "FormTabbedTopScreen.Welcome";
			 this.SelectedTabTitle.Font = new System.Drawing.Font("Arial", 10F);
			 this.SelectedTabTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatTitleFont;
			 this.SelectedTabTitle.ForeColor = System.Drawing.Color.White;
			 this.SelectedTabTitle.IdentifierForControl = null;
			 this.SelectedTabTitle.Location = new System.Drawing.Point(343, 89);
			 this.SelectedTabTitle.Name = "SelectedTabTitle";
			 this.SelectedTabTitle.Size = new System.Drawing.Size(624, 16);
			 this.SelectedTabTitle.StaticContentControl = true;
			 this.SelectedTabTitle.TabIndex = 55;
			 this.SelectedTabTitle.Text = "label";
			 this.SelectedTabTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			 this.SelectedTabTitle.TextAlignLocked = false;
			 this.SelectedTabTitle.TextColorKey = null;
			 this.SelectedTabTitle.TextDatabaseKey = "FormTabbedTopScreen.Welcome";
			 this.SelectedTabTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatTitleFont;
			 this.SelectedTabTitle.TextMargin = 0;
			 this.SelectedTabTitle.TextOpacity = 255;
			 this.SelectedTabTitle.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.SelectedTabTitle.TextUseParentText = true;
			 this.SelectedTabTitle.Trimming = System.Drawing.StringTrimming.Word;
			 // 
			 // TopScreenBG
			 // 
			 this.TopScreenBG.DatabaseKey = "FormTabbedTopScreen.BGImage";
			 this.TopScreenBG.Location = new System.Drawing.Point(0, 79);
			 this.TopScreenBG.Name = "TopScreenBG";
			 this.TopScreenBG.Size = new System.Drawing.Size(1024, 689);
			 this.TopScreenBG.TabIndex = 58;
			 this.TopScreenBG.DoubleClick += new System.EventHandler(this.TopScreenBG_DoubleClick);
			 this.TopScreenBG.Click += new System.EventHandler(this.TopScreenBG_Click);
			 // 
			 // WelcomePanel
			 // 
			 this.WelcomePanel.DatabaseKey = "FormTabbedTopScreen.WelcomeScreen";
			 this.WelcomePanel.Location = new System.Drawing.Point(333, 109);
			 this.WelcomePanel.Name = "WelcomePanel";
			 this.WelcomePanel.Size = new System.Drawing.Size(692, 587);
			 this.WelcomePanel.TabIndex = 59;
			 // 
			 // WelcomeLabel
			 // 
			 this.WelcomeLabel.DatabaseKey = "MenuItem.BTS.MainPanelMessage";
			 this.WelcomeLabel.Font = new System.Drawing.Font("Arial", 10F);
			 this.WelcomeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatRedFont;
			 this.WelcomeLabel.ForeColor = System.Drawing.Color.Black;
			 this.WelcomeLabel.IdentifierForControl = null;
			 this.WelcomeLabel.Location = new System.Drawing.Point(390, 410);
			 this.WelcomeLabel.Name = "WelcomeLabel";
			 this.WelcomeLabel.Size = new System.Drawing.Size(250, 186);
			 this.WelcomeLabel.StaticContentControl = true;
			 this.WelcomeLabel.TabIndex = 60;
			 this.WelcomeLabel.Text = "label";
			 this.WelcomeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			 this.WelcomeLabel.TextAlignLocked = false;
			 this.WelcomeLabel.TextColorKey = null;
			 this.WelcomeLabel.TextDatabaseKey = "MenuItem.BTS.MainPanelMessage";
			 this.WelcomeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatRedFont;
			 this.WelcomeLabel.TextMargin = 0;
			 this.WelcomeLabel.TextOpacity = 255;
			 this.WelcomeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.WelcomeLabel.TextUseParentText = true;
			 this.WelcomeLabel.Trimming = System.Drawing.StringTrimming.Word;
			 // 
			 // BottomPanel
			 // 
			 this.BottomPanel.DatabaseKey = "MainMenu.2UpPanel";
			 this.BottomPanel.Location = new System.Drawing.Point(333, 402);
			 this.BottomPanel.Name = "BottomPanel";
			 this.BottomPanel.Size = new System.Drawing.Size(692, 293);
			 this.BottomPanel.TabIndex = 60;
			 // 
			 // flashViewer
			 // 
			 this.flashViewer.Enabled = true;
			 this.flashViewer.Location = new System.Drawing.Point(0, 0);
			 this.flashViewer.Name = "flashViewer";
			 this.flashViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("flashViewer.OcxState")));
			 this.flashViewer.Size = new System.Drawing.Size(192, 192);
			 this.flashViewer.TabIndex = 0;
			 // 
			 // flashViewerScanner
			 // 
			 this.flashViewerScanner.Enabled = true;
			 this.flashViewerScanner.Location = new System.Drawing.Point(0, 0);
			 this.flashViewerScanner.Name = "flashViewerScanner";
			 this.flashViewerScanner.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("flashViewer.OcxState")));			 
			 this.flashViewerScanner.Size = new System.Drawing.Size(192, 192);
			 this.flashViewerScanner.TabIndex = 0;
			 // 
			 // QuadControl4
			 // 
			 this.QuadControl4.BackColor = System.Drawing.SystemColors.Control;
			 this.QuadControl4.IdentifierForControl = "imageButton1";
			 this.QuadControl4.Location = new System.Drawing.Point(679, 403);
			 this.QuadControl4.Name = "QuadControl4";
			 this.QuadControl4.Size = new System.Drawing.Size(345, 293);
			 this.QuadControl4.StaticContentControl = true;
			 this.QuadControl4.TabIndex = 54;
			 this.QuadControl4.Click += new System.EventHandler(this.appButton_Click);
			 // 
			 // QuadControl3
			 // 
			 this.QuadControl3.BackColor = System.Drawing.SystemColors.Control;
			 this.QuadControl3.IdentifierForControl = "imageButton1";
			 this.QuadControl3.Location = new System.Drawing.Point(333, 403);
			 this.QuadControl3.Name = "QuadControl3";
			 this.QuadControl3.Size = new System.Drawing.Size(345, 293);
			 this.QuadControl3.StaticContentControl = true;
			 this.QuadControl3.TabIndex = 53;
			 this.QuadControl3.Click += new System.EventHandler(this.appButton_Click);
			 // 
			 // QuadControl2
			 // 
			 this.QuadControl2.BackColor = System.Drawing.SystemColors.Control;
			 this.QuadControl2.IdentifierForControl = "imageButton1";
			 this.QuadControl2.Location = new System.Drawing.Point(679, 109);
			 this.QuadControl2.Name = "QuadControl2";
			 this.QuadControl2.Size = new System.Drawing.Size(345, 293);
			 this.QuadControl2.StaticContentControl = true;
			 this.QuadControl2.TabIndex = 52;
			 this.QuadControl2.Click += new System.EventHandler(this.appButton_Click);
			 // 
			 // QuadControl1
			 // 
			 this.QuadControl1.BackColor = System.Drawing.SystemColors.Control;
			 this.QuadControl1.IdentifierForControl = "imageButton1";
			 this.QuadControl1.Location = new System.Drawing.Point(333, 109);
			 this.QuadControl1.Name = "QuadControl1";
			 this.QuadControl1.Size = new System.Drawing.Size(345, 293);
			 this.QuadControl1.StaticContentControl = true;
			 this.QuadControl1.TabIndex = 51;
			 this.QuadControl1.Click += new System.EventHandler(this.appButton_Click);
			 // 
			 // DoubleControl2
			 // 
			 this.DoubleControl2.BackColor = System.Drawing.SystemColors.Control;
			 this.DoubleControl2.IdentifierForControl = "applicationButton1";
			 this.DoubleControl2.Location = new System.Drawing.Point(333, 402);
			 this.DoubleControl2.Name = "DoubleControl2";
			 this.DoubleControl2.Size = new System.Drawing.Size(692, 293);
			 this.DoubleControl2.StaticContentControl = true;
			 this.DoubleControl2.TabIndex = 62;
			 this.DoubleControl2.Click += new System.EventHandler(this.appButton_Click);
			 // 
			 // DoubleControl1
			 // 
			 this.DoubleControl1.BackColor = System.Drawing.SystemColors.Control;
			 this.DoubleControl1.IdentifierForControl = "applicationButton1";
			 this.DoubleControl1.Location = new System.Drawing.Point(333, 109);
			 this.DoubleControl1.Name = "DoubleControl1";
			 this.DoubleControl1.Size = new System.Drawing.Size(692, 293);
			 this.DoubleControl1.StaticContentControl = true;
			 this.DoubleControl1.TabIndex = 61;
			 this.DoubleControl1.Click += new System.EventHandler(this.appButton_Click);
			 // 
			 // doubleButton1
			 // 
			 this.doubleButton1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.doubleButton1.Checked = false;
			 this.doubleButton1.DatabaseKey = "TabbedTopScreen.TabPrintsAndEnlarge";
			 this.doubleButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.doubleButton1.Hilighted = false;
			 this.doubleButton1.IdentifierForControl = null;
			 this.doubleButton1.Location = new System.Drawing.Point(0, 114);
			 this.doubleButton1.Name = "doubleButton1";
			 this.doubleButton1.Size = new System.Drawing.Size(328, 112);
			 this.doubleButton1.StaticContentControl = false;
			 this.doubleButton1.TabIndex = 13;
			 this.doubleButton1.Text = "DoubleButton";
			 this.doubleButton1.TextAlignLocked = false;
			 this.doubleButton1.TextColorKey = null;
			 this.doubleButton1.TextDatabaseKey = null;
			 this.doubleButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.doubleButton1.TextMargin = 0;
			 this.doubleButton1.TextOpacity = 255;
			 this.doubleButton1.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.doubleButton1.TextUseParentText = false;
			 this.doubleButton1.Trimming = System.Drawing.StringTrimming.Word;
			 this.doubleButton1.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button9
			 // 
			 this.button9.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button9.Checked = false;
			 this.button9.DatabaseKey = "TabbedTopScreen.TabMoreProducts";
			 this.button9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button9.Hilighted = false;
			 this.button9.IdentifierForControl = null;
			 this.button9.Location = new System.Drawing.Point(0, 669);
			 this.button9.Name = "button9";
			 this.button9.Size = new System.Drawing.Size(332, 73);
			 this.button9.StaticContentControl = false;
			 this.button9.TabIndex = 21;
			 this.button9.Text = "imageButton8";
			 this.button9.TextAlignLocked = false;
			 this.button9.TextColorKey = null;
			 this.button9.TextDatabaseKey = null;
			 this.button9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button9.TextMargin = 0;
			 this.button9.TextOpacity = 255;
			 this.button9.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button9.TextUseParentText = false;
			 this.button9.Trimming = System.Drawing.StringTrimming.Word;
			 this.button9.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button8
			 // 
			 this.button8.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button8.Checked = false;
			 this.button8.DatabaseKey = "TabbedTopScreen.TabCalenderPrints";
			 this.button8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button8.Hilighted = false;
			 this.button8.IdentifierForControl = null;
			 this.button8.Location = new System.Drawing.Point(0, 596);
			 this.button8.Name = "button8";
			 this.button8.Size = new System.Drawing.Size(332, 73);
			 this.button8.StaticContentControl = false;
			 this.button8.TabIndex = 20;
			 this.button8.Text = "imageButton7";
			 this.button8.TextAlignLocked = false;
			 this.button8.TextColorKey = null;
			 this.button8.TextDatabaseKey = null;
			 this.button8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button8.TextMargin = 0;
			 this.button8.TextOpacity = 255;
			 this.button8.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button8.TextUseParentText = false;
			 this.button8.Trimming = System.Drawing.StringTrimming.Word;
			 this.button8.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button7
			 // 
			 this.button7.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button7.Checked = false;
			 this.button7.DatabaseKey = "TabbedTopScreen.TabCardsInvites";
			 this.button7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button7.Hilighted = false;
			 this.button7.IdentifierForControl = null;
			 this.button7.Location = new System.Drawing.Point(0, 523);
			 this.button7.Name = "button7";
			 this.button7.Size = new System.Drawing.Size(332, 73);
			 this.button7.StaticContentControl = false;
			 this.button7.TabIndex = 19;
			 this.button7.Text = "imageButton6";
			 this.button7.TextAlignLocked = false;
			 this.button7.TextColorKey = null;
			 this.button7.TextDatabaseKey = null;
			 this.button7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button7.TextMargin = 0;
			 this.button7.TextOpacity = 255;
			 this.button7.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button7.TextUseParentText = false;
			 this.button7.Trimming = System.Drawing.StringTrimming.Word;
			 this.button7.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button6
			 // 
			 this.button6.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button6.Checked = false;
			 this.button6.DatabaseKey = "TabbedTopScreen.TabCollage";
			 this.button6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button6.Hilighted = false;
			 this.button6.IdentifierForControl = null;
			 this.button6.Location = new System.Drawing.Point(0, 450);
			 this.button6.Name = "button6";
			 this.button6.Size = new System.Drawing.Size(332, 73);
			 this.button6.StaticContentControl = false;
			 this.button6.TabIndex = 18;
			 this.button6.Text = "imageButton5";
			 this.button6.TextAlignLocked = false;
			 this.button6.TextColorKey = null;
			 this.button6.TextDatabaseKey = null;
			 this.button6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button6.TextMargin = 0;
			 this.button6.TextOpacity = 255;
			 this.button6.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button6.TextUseParentText = false;
			 this.button6.Trimming = System.Drawing.StringTrimming.Word;
			 this.button6.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button5
			 // 
			 this.button5.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button5.Checked = false;
			 this.button5.DatabaseKey = "TabbedTopScreen.TabSavePictures";
			 this.button5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button5.Hilighted = false;
			 this.button5.IdentifierForControl = null;
			 this.button5.Location = new System.Drawing.Point(0, 377);
			 this.button5.Name = "button5";
			 this.button5.Size = new System.Drawing.Size(332, 73);
			 this.button5.StaticContentControl = false;
			 this.button5.TabIndex = 17;
			 this.button5.Text = "imageButton4";
			 this.button5.TextAlignLocked = false;
			 this.button5.TextColorKey = null;
			 this.button5.TextDatabaseKey = null;
			 this.button5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button5.TextMargin = 0;
			 this.button5.TextOpacity = 255;
			 this.button5.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button5.TextUseParentText = false;
			 this.button5.Trimming = System.Drawing.StringTrimming.Word;
			 this.button5.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button4
			 // 
			 this.button4.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button4.Checked = false;
			 this.button4.DatabaseKey = "TabbedTopScreen.TabMovieDVD";
			 this.button4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button4.Hilighted = false;
			 this.button4.IdentifierForControl = null;
			 this.button4.Location = new System.Drawing.Point(0, 304);
			 this.button4.Name = "button4";
			 this.button4.Size = new System.Drawing.Size(332, 73);
			 this.button4.StaticContentControl = false;
			 this.button4.TabIndex = 16;
			 this.button4.Text = "imageButton3";
			 this.button4.TextAlignLocked = false;
			 this.button4.TextColorKey = null;
			 this.button4.TextDatabaseKey = null;
			 this.button4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button4.TextMargin = 0;
			 this.button4.TextOpacity = 255;
			 this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button4.TextUseParentText = false;
			 this.button4.Trimming = System.Drawing.StringTrimming.Word;
			 this.button4.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button3
			 // 
			 this.button3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button3.Checked = false;
			 this.button3.DatabaseKey = "TabbedTopScreen.TabCyteraPrints";
			 this.button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button3.Hilighted = false;
			 this.button3.IdentifierForControl = null;
			 this.button3.Location = new System.Drawing.Point(0, 231);
			 this.button3.Name = "button3";
			 this.button3.Size = new System.Drawing.Size(332, 73);
			 this.button3.StaticContentControl = false;
			 this.button3.TabIndex = 15;
			 this.button3.Text = "imageButton2";
			 this.button3.TextAlignLocked = false;
			 this.button3.TextColorKey = null;
			 this.button3.TextDatabaseKey = null;
			 this.button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button3.TextMargin = 0;
			 this.button3.TextOpacity = 255;
			 this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button3.TextUseParentText = false;
			 this.button3.Trimming = System.Drawing.StringTrimming.Word;
			 this.button3.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button2
			 // 
			 this.button2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button2.Checked = false;
			 this.button2.DatabaseKey = "TabbedTopScreen.TabSpecialDeals";
			 this.button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button2.Hilighted = false;
			 this.button2.IdentifierForControl = null;
			 this.button2.Location = new System.Drawing.Point(0, 158);
			 this.button2.Name = "button2";
			 this.button2.Size = new System.Drawing.Size(332, 73);
			 this.button2.StaticContentControl = false;
			 this.button2.TabIndex = 14;
			 this.button2.Text = "button2";
			 this.button2.TextAlignLocked = false;
			 this.button2.TextColorKey = null;
			 this.button2.TextDatabaseKey = null;
			 this.button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button2.TextMargin = 0;
			 this.button2.TextOpacity = 255;
			 this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button2.TextUseParentText = false;
			 this.button2.Trimming = System.Drawing.StringTrimming.Word;
			 this.button2.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // button1
			 // 
			 this.button1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acatButton;
			 this.button1.Checked = false;
			 this.button1.DatabaseKey = "TabbedTopScreen.TabPrintsAndEnlarge";
			 this.button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button1.Hilighted = false;
			 this.button1.IdentifierForControl = null;
			 this.button1.Location = new System.Drawing.Point(0, 85);
			 this.button1.Name = "button1";
			 this.button1.Size = new System.Drawing.Size(332, 73);
			 this.button1.StaticContentControl = false;
			 this.button1.TabIndex = 13;
			 this.button1.Text = "button1";
			 this.button1.TextAlignLocked = false;
			 this.button1.TextColorKey = null;
			 this.button1.TextDatabaseKey = null;
			 this.button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.txtCatBtnTabbedTopScreen;
			 this.button1.TextMargin = 0;
			 this.button1.TextOpacity = 255;
			 this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
			 this.button1.TextUseParentText = false;
			 this.button1.Trimming = System.Drawing.StringTrimming.Word;
			 this.button1.Click += new System.EventHandler(this.menuButton_Click);
			 // 
			 // FormEasyFitMainMenu
			 // 
			 this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			 this.ButtonPlatformVisible = false;
			 this.ClientSize = new System.Drawing.Size(1024, 768);
			 this.Controls.Add(this.TopScreenBG);
			 this.Controls.Add(this.currentOrderIndicator);
			 this.Controls.Add(this.WelcomeLabel);
			 this.Controls.Add(this.BottomPanel);
			 this.Controls.Add(this.WelcomePanel);
			 this.Controls.Add(this.SelectedTabTitle);
			 this.Controls.Add(this.QuadControl4);
			 this.Controls.Add(this.QuadControl3);
			 this.Controls.Add(this.QuadControl2);
			 this.Controls.Add(this.QuadControl1);
			 this.Controls.Add(this.DoubleControl2);
			 this.Controls.Add(this.DoubleControl1);
			 this.Controls.Add(this.languageSelectionButton);
			 this.Controls.Add(this.languageButton);
			 this.Controls.Add(this.hiddenSetupButton);
			 this.Controls.Add(this.KKCButton);
			 this.Controls.Add(this.doubleButton1);
			 this.Controls.Add(this.button9);
			 this.Controls.Add(this.button8);
			 this.Controls.Add(this.button7);
			 this.Controls.Add(this.button6);
			 this.Controls.Add(this.button5);
			 this.Controls.Add(this.button4);
			 this.Controls.Add(this.button3);
			 this.Controls.Add(this.button2);
			 this.Controls.Add(this.button1);
			 this.MessageTextKey = "FormKioskMenu.Message";
			 this.Name = "FormEasyFitMainMenu";
			 this.ShowInTaskbar = false;
			 this.Text = "FormKioskMenu";
			 this.LostFocus += new System.EventHandler(this.FormKioskMainMenu2_LostFocus);
			 this.GotFocus += new System.EventHandler(this.FormKioskMainMenu2_GotFocus);
			 this.Controls.SetChildIndex(this.button1, 0);
			 this.Controls.SetChildIndex(this.button2, 0);
			 this.Controls.SetChildIndex(this.button3, 0);
			 this.Controls.SetChildIndex(this.button4, 0);
			 this.Controls.SetChildIndex(this.button5, 0);
			 this.Controls.SetChildIndex(this.button6, 0);
			 this.Controls.SetChildIndex(this.button7, 0);
			 this.Controls.SetChildIndex(this.button8, 0);
			 this.Controls.SetChildIndex(this.button9, 0);
			 this.Controls.SetChildIndex(this.doubleButton1, 0);
			 this.Controls.SetChildIndex(this.KKCButton, 0);			 
			 this.Controls.SetChildIndex(this.hiddenSetupButton, 0);
			 this.Controls.SetChildIndex(this.languageButton, 0);
			 this.Controls.SetChildIndex(this.languageSelectionButton, 0);
			 this.Controls.SetChildIndex(this.DoubleControl1, 0);
			 this.Controls.SetChildIndex(this.DoubleControl2, 0);
			 this.Controls.SetChildIndex(this.QuadControl1, 0);
			 this.Controls.SetChildIndex(this.QuadControl2, 0);
			 this.Controls.SetChildIndex(this.QuadControl3, 0);
			 this.Controls.SetChildIndex(this.QuadControl4, 0);
			 this.Controls.SetChildIndex(this.SelectedTabTitle, 0);
			 this.Controls.SetChildIndex(this.WelcomePanel, 0);
			 this.Controls.SetChildIndex(this.BottomPanel, 0);
			 this.Controls.SetChildIndex(this.WelcomeLabel, 0);
			 this.Controls.SetChildIndex(this.currentOrderIndicator, 0);
			 this.Controls.SetChildIndex(this.TopScreenBG, 0);
			 ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
			 ((System.ComponentModel.ISupportInitialize)(this.flashViewerScanner)).EndInit();
			 this.ResumeLayout(false);

		 }

		 #endregion
        
        #region IKioskViewTransition Implementation
        // these 2 methods required for UI Process Framework List that does not display
        // all lists correctly when resuming the app from suspension.
		public void KioskViewReActivated()
		{
			// Resuming re-runs the full activation, then stops the scanner movie again so only the
			// attract loop plays.
			KioskViewActivated();
			StopScannerMovie();
		}

		public void KioskViewSuspended()
		{
			// Suspending stops the instructions movie and cancels any pending restart, so its
			// timer does not replay it while another view is in front.
			StopScannerMovie();
		}
        #endregion

		/// <summary>
		/// Event-handler wrapper around KioskViewActivated with the same trailing stop of the
		/// scanner movie.
		/// </summary>
		private void DoKioskViewActivated(object sender, EventArgs args)
		{
			KioskViewActivated();
			StopScannerMovie();
		}

		/// <summary>
		/// Runs each time the view is shown: back to page 0, menu rebuilt, audio played, the task
		/// flag cleared so a new scan can start EasyFit, then the attract loop started and the
		/// scanner re-armed.
		/// </summary>
		public void KioskViewActivated()
		{
			_currentmenupage = 0;
			ShowMenu();
			PlayAudio();
			_task = Task.TaskNotRunning;
			Initialized = true;

			try
			{
				_logger.LogEvent(EventSeverity.Informational,
					EventCategory.ControlFlow,
					"FormKioskMainMenu2 constructor - About to hook up to IBarcodeScannerDevice");

				// This local device is only armed here; the subscription below goes through the
				// barcodeScannerEvents field captured in the constructor.
				IBarcodeScannerDevice device = (IBarcodeScannerDevice) DeviceManager.Instance.GetDevice("BARCODESCANNERDEVICE");
				_logger.LogEvent(EventSeverity.Informational,
					EventCategory.ControlFlow,
					"FormKioskMainMenu2 constructor - Got IBarcodeScannerDevice");
				// The attract loop starts before the device null check, so it plays even when no
				// scanner is found.
				StartMovie();

				if (device != null)
				{
					device.ArmBarcodeScanner();

					barcodeScannerEvents.BarCodeScanned -= new BarCodeScannedHandler(barcodeScannerEvents_EasyFitBarCodeScanned);
					barcodeScannerEvents.BarCodeScanned += new BarCodeScannedHandler(barcodeScannerEvents_EasyFitBarCodeScanned);

				}
			}
			catch (Exception ex)
			{
				_logger.LogEvent(EventSeverity.Informational,
					EventCategory.ControlFlow,
					"FormKPKMainMenu::KioskViewActivated() - Failed to get BarcodeScanner and add barcode event callback {0}", ex.Message);

			}
			// Stopping the scanner movie last leaves only the attract loop running after
			// activation.
			StopScannerMovie();
		}

		/// <summary>
		/// Shows the attract loop as a 1024 by 768 Flash control on top of everything and plays it.
		/// Focus entering the control hands over to AttractionLoopPlayer_Enter. A failure is only
		/// logged, and ConfigureContainerGuiElements runs either way so container buttons follow
		/// the new visibility.
		/// </summary>
		void StartMovie()
		{
			try
			{

				flashViewer.BeginInit();
				flashViewer.Enabled = true;
				flashViewer.Name = "flashViewer";
				flashViewer.TabIndex = 0;

				// Add our control
				Controls.Add(flashViewer);
				Controls.SetChildIndex(flashViewer, 4);
				flashViewer.EndInit();


				_logger.LogEvent(EventSeverity.Debug,
					EventCategory.ControlFlow,
					"FormKPKMainMenu::StartMovie() - before GetMultiMedia() call");
                this.flashViewer.Movie = FlashVars.GetMultiMedia(_mm, "FormEasyFitMainMenu.AttractLoop");
				_logger.LogEvent(EventSeverity.Debug,
					EventCategory.ControlFlow,
					"FormKPKMainMenu::StartMovie() - after GetMultiMedia() call");
				FlashVars.SetFlashVars(this.flashViewer);
				this.flashViewer.Size = new System.Drawing.Size(1024, 768);
				this.flashViewer.Location = new System.Drawing.Point(0,0);
				this.flashViewer.ScaleMode = 2;
				this.flashViewer.Visible = true;
				this.flashViewer.BringToFront();

				// Removing first keeps a single Enter handler when activation runs more than once.
				this.flashViewer.Enter -= new EventHandler(AttractionLoopPlayer_Enter);
				this.flashViewer.Enter += new EventHandler(AttractionLoopPlayer_Enter);

				// Start playing   
				flashViewer.Play();

			}
			catch(Exception exe)
			{
				_logger.LogEvent(EventSeverity.Informational,
					EventCategory.ControlFlow,
					"FormKPKMainMenu::StartMovie() - flash player failed to start{0}", exe.Message);
			}
			ConfigureContainerGuiElements();
		}

		/// <summary>
		/// Plays the scanner instructions at 893 by 688, below the top 80 pixels. It then starts a
		/// three-second timer whose tick calls this method again, so the movie replays every 3
		/// seconds until StopScannerMovie clears the timer.
		/// </summary>
		void StartScannerMovie()
		{
			// Calls from another thread are posted to the UI thread with BeginInvoke and return at
			// once; the posted call does the work.
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(StartScannerMovie));
				return;
			}


			flashViewerScanner.BeginInit();
			flashViewerScanner.Enabled = true;
			flashViewerScanner.Name = "flashViewerScanner";
			flashViewer.TabIndex = 0;

			// Add our control
			Controls.Add(flashViewerScanner);
			Controls.SetChildIndex(flashViewerScanner, 5);
			flashViewerScanner.EndInit();

            string path = FlashVars.GetMultiMedia(_mm, "FormEasyFitMainMenu.BarcodeScannerInstructions");
			this.flashViewerScanner.Movie = path;

			FlashVars.SetFlashVars(this.flashViewerScanner);
			this.flashViewerScanner.Size = new System.Drawing.Size(893, 688);
			this.flashViewerScanner.Location = new System.Drawing.Point(0,80);

			this.flashViewerScanner.ScaleMode = 2;
			this.flashViewerScanner.Visible = true;
			this.flashViewerScanner.BringToFront();

			// Start playing   
			flashViewerScanner.Play();

			// restart after 3 seconds
			_timer = new System.Windows.Forms.Timer();

			// Hook up the Tick event for the timer.
			_timer.Interval = 3000;
			_timer.Tick -= new EventHandler(_timer_Tick);
			_timer.Tick += new EventHandler(_timer_Tick);
			_timer.Enabled = true;
			_timer.Start();

		}
		/// <summary>
		/// The firing timer is detached and disposed before the restart, so each restart creates
		/// exactly one new timer.
		/// </summary>
		private void _timer_Tick(object sender, EventArgs e)
		{
			if(_timer != null)
			{
				_timer.Tick -= new EventHandler(_timer_Tick);
				_timer.Enabled = false;
				_timer.Dispose();
				_timer = null;

				StartScannerMovie();
			}
		}
		/// <summary>
		/// Cancels a pending restart before stopping playback; it can be called repeatedly because
		/// the timer is checked for null.
		/// </summary>
		void StopScannerMovie()
		{
			if(_timer != null)
			{
				_timer.Enabled = false;
				_timer.Dispose();
				_timer = null;
			}
			flashViewerScanner.StopPlay();
		}
        /// <summary>
        /// Rebuilds the menu screen: the left button takes its keys from the Previous* properties,
        /// every tab and quadrant is hidden, and the controller is told which menu is being
        /// entered.
        /// </summary>
        private void ShowMenu()
        {
            Cursor.Current = Cursors.WaitCursor;

			languageButton.TextDatabaseKey = this.PreviousTextKey;
			languageButton.DatabaseKey = this.PreviousBtnKey;
          

            HideAllControls();
            this.Invalidate(true);

            // The cart state is read before EnteringForm so the same flag is passed in;
            // HandleTimeout uses it later.
            MoreShoppingMode = MyController.IsMoreShopping();
            MyController.EnteringForm(_menuName, MoreShoppingMode);

           
            DisplayMenu();
            Cursor.Current = Cursors.Default;
        }

		/// <summary>
		/// Hides and unchecks all ten tabs, hides all six quadrant controls, and also hides the
		/// order banner, KKC button and bottom panel.
		/// </summary>
		private void HideAllControls()
        {
			foreach(TopScreenTab button in _allButtons)
                button.Visible = false;
			foreach(TopScreenTab button in _allButtons)
                button.Checked = false; 
			foreach(IQuadControl button in  _allAppbuttons)
				button.HideQuadrant();

            currentOrderIndicator.Visible = false;
			KKCButton.Visible = false;
			BottomPanel.Visible = false;
        }

		private void DetermineAppButtonLayout(int numApps)
		{
		}

        private void menuButton_Click(object sender, EventArgs e)
        {
            TopScreenTab clickedButton = sender as TopScreenTab;
			BottomPanel.Visible = false;
			// Only the clicked tab among the nine stays checked, and its label becomes the section
			// title. doubleButton1 is not in _buttons, so clicking it unchecks all nine and leaves
			// the title as it was.
			for(int ndx = 0; ndx < _buttons.Length; ++ndx)
            {
                if(clickedButton != _buttons[ndx])
                    _buttons[ndx].Checked = false;
                else
                { 
                    SelectedTabTitle.TextDatabaseKey = _buttons[ndx].TextDatabaseKey;
                    _buttons[ndx].Checked = true;
                }
            }		

			HideAppButtons();

            // get the button identifier
            object btnIdentifier = ((Control)sender).Tag;
			// The more-products tab pages forward: it stays unchecked, the page counter goes up
			// and the start menu is entered again rather than a submenu.
			if(btnIdentifier.ToString() == _moreproductsstring)
			{
				clickedButton.Checked = false;
				_currentmenupage++;
				MyController.EnteringForm( _menuName, MoreShoppingMode);
				DisplayMenu();
				return;
			}

			// Any other tag names a submenu, and its top plus bottom item counts give the number
			// of apps. For example, 1 top and 0 bottom gives 1, which also shows the wide bottom
			// panel.
			MyController.EnteringForm(btnIdentifier.ToString(), MoreShoppingMode);
			int apps = MyController.TopMenuItemCount + MyController.BottomMenuItemCount;
			DetermineAppButtonLayout(apps);
            for(int ndx = 0; ndx < apps; ++ndx) 
                SetupAppButton(ndx, ndx);
			if(apps == 1)
				BottomPanel.Visible = true;

			WelcomePanel.Visible = false;
			WelcomeLabel.Visible = false;
			currentOrderIndicator.Visible = false;
        }

		private void appButton_Click(object sender, EventArgs e)
		{
			// Quadrant tags go to the controller unchanged, so the controller decides what each
			// one starts.
			object btnIdentifier = ((Control)sender).Tag;
			MyController.MenuButtonPressed(btnIdentifier); 
		}

        private void KKCButton_Click(object sender, EventArgs e)
        {
			MyController.KKCButtonPressed();
        }

        /// <summary>
        /// Detaches the scanner and attract-loop handlers before leaving, so scans and touches no
        /// longer reach this form.
        /// </summary>
        private void setupButton_Click(object sender, EventArgs e)
        {
			barcodeScannerEvents.BarCodeScanned -= new BarCodeScannedHandler(barcodeScannerEvents_EasyFitBarCodeScanned);
			this.flashViewer.Enter -= new EventHandler(AttractionLoopPlayer_Enter);
			HandleStartOver();
        }

        /// <summary>
        /// Opens setup on two taps within one second. The first tap of a window starts a one-second
        /// timer, replacing any old one, and each tap raises the count.
        /// </summary>
        private void hiddenSetupButton_Click(object sender, EventArgs e)
        {
			if(_enableCount == 0)
			{
				//Initialize the Timer
				if(_enableTimer != null)
				{
					_enableTimer.Stop();
					_enableTimer.Tick -= new EventHandler(_enableTimer_Tick);
					_enableTimer.Dispose();
				}

				_enableTimer = new System.Windows.Forms.Timer();

				// Use a 1 second Interval
				_enableTimer.Interval = 1000;
				_enableTimer.Tick += new EventHandler(_enableTimer_Tick);
				_enableTimer.Start();
			}
			_enableCount++;

			// Only the second tap fires, and a third tap in the same second just raises the count.
			// Example: taps at 0.0 s and 0.6 s reach 2 and run HandleStartOver, while a tap at 1.2
			// s follows the tick's reset to 0 and opens a new window.
			if(_enableCount == 2)
			{
				barcodeScannerEvents.BarCodeScanned -= new BarCodeScannedHandler(barcodeScannerEvents_EasyFitBarCodeScanned);
				this.flashViewer.Enter -= new EventHandler(AttractionLoopPlayer_Enter);
				HandleStartOver();
			}
        }
		/// <summary>
		/// Ends the one-second window by disposing the timer and setting the tap count back to 0.
		/// </summary>
		private void _enableTimer_Tick(object sender, EventArgs e)
		{
			_enableTimer.Stop();
			_enableTimer.Tick -= new EventHandler(_enableTimer_Tick);
			_enableTimer.Dispose();
			_enableCount = 0;


		}

        /// <summary>
        /// The left button goes through HandlePrevious, which switches language in language mode;
        /// the separate selection button asks the controller for a language choice.
        /// </summary>
        private void languageButton_Click(object sender, EventArgs e)
        {
			HandlePrevious();
        }
        private void languageSelectionButton_Click(object sender, EventArgs e)
        {
			MyController.LanguageSelectionClicked();
        }

		/// <summary>
		/// The right button image follows the right mode: the setup image in setup mode, the
		/// start-over image otherwise.
		/// </summary>
		public override string StartOverBtnKey
		{
			get 
			{
				if(this._rightButtonMode.Equals("setup"))
				{
					return "TabbedTopScreen.SetupButton";
				}
				return "TabbedTopScreen.StartoverButton"; 
			}
		}

		public override string StartOverTextKey
		{
			get 
			{ 
				return _startOverLabelKey;
			}
		}
		public override string PreviousBtnKey
		{
			get 
			{ 
				if(this._leftButtonMode.Equals("language"))
				{
					return "TabbedTopScreen.LanguageButton";
				}
				return "TabbedTopScreen.PreviousButton";
			}
		}

		/// <summary>
		/// In language mode the label key comes from the controller, so it follows the change
		/// HandlePrevious makes through LanguageClicked.
		/// </summary>
		public override string PreviousTextKey
		{
			get 
			{ 
				if(this._leftButtonMode.Equals("language"))
				{
					return MyController.LanguageButtonLabelKey;
				}
				return this._previousLabelKey;
			}
		}		
		/// <summary>
		/// Both base navigation buttons stay hidden; this form shows its own language and KKC
		/// buttons instead.
		/// </summary>
		public override bool PreviousVisible
		{
			get { return false; }
		}
		public override bool StartOverVisible
		{
			get 
			{
				return false;
			}
		}
		/// <summary>
		/// The queue manager button, both here and when idle, and the version label show only while
		/// the attract loop is hidden.
		/// </summary>
		public override bool QueueManagerButtonVisible
		{
			get
			{
				return !flashViewer.Visible;
			}
		}
		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return !flashViewer.Visible;
			}
		}

        public bool VersionLabelVisible
        {
			get { return !flashViewer.Visible; }
        }

		/// <summary>
		/// With a cart in progress the base timeout runs. Otherwise the timeout goes to the
		/// controller when it implements IKioskTimeoutHandler, and nothing happens when it does
		/// not.
		/// </summary>
		public override void HandleTimeout()
		{
			if(MoreShoppingMode)
			{
				base.HandleTimeout ();
				return;
			}
			IKioskTimeoutHandler theForm = Controller as IKioskTimeoutHandler;
			if(theForm != null)
				theForm.HandleTimeout();
		}
		/// <summary>
		/// In language mode this switches language through the controller, reloads the label key,
		/// reconfigures the container and redraws before playing audio again; any other mode uses
		/// the base previous behaviour.
		/// </summary>
		public override void HandlePrevious()
		{
			// Language
			if(this._leftButtonMode.Equals("language"))
			{
                
				MyController.LanguageClicked();
				this._previousLabelKey = MyController.LanguageButtonLabelKey;
				ConfigureContainerGuiElements();
				languageButton.TextDatabaseKey = this._previousLabelKey;
				this.Invalidate(true);
				PlayAudio();
				return;
			}
			// Previous
			base.HandlePrevious();
		}

		/// <summary>
		/// In setup mode this may ask for the setup password before calling SetupClicked; otherwise
		/// it calls StartOverClicked. It returns false on every path.
		/// </summary>
		public override bool HandleStartOver()
		{
			// Setup
			if(_rightButtonMode.Equals("setup"))
			{
				if ( MyController.SetupPasswordRequired )
				{
					bool getPassword = true;                                   

					string messageKey = "Keyboard.SetupPasswordPrompt";

					// A new numeric keyboard is shown modally on each pass until the typed text
					// equals the controller's setup password.
					while ( getPassword )
					{
						NumericKeyboard keyboard = new NumericKeyboard();
						keyboard.SetPasswordMode ( true );                                
						keyboard.TitleDatabaseKey = messageKey;
						keyboard.ShowDialog();
						if ( keyboard.DialogResult == DialogResult.Cancel )
						{
							return false;
						}
						else
						{
							if (keyboard.GetPlainText().Equals(MyController.SetupPassword))
							{
								getPassword = false;
							}
						}
						// After any wrong entry the next keyboard shows the invalid-password
						// prompt. Cancel at any pass returns without calling SetupClicked.
						messageKey = "Keyboard.InvalidSetupPassword";
					}
				}
				MyController.SetupClicked ();
				return false;
			}
			// start over
			MyController.StartOverClicked ();
			return false;
		}

		private void DisplayMenu() 
		{
		}


		/// <summary>
		/// Fills one tab from a controller menu item (image key, label key and tag) and makes it
		/// visible; menuButton_Click later reads that tag.
		/// </summary>
		private void SetupMenuButton(int buttonIndex, int menuItemIndex)
        {
            _buttons[buttonIndex].DatabaseKey = MyController.ButtonDatabaseKey(menuItemIndex);
            _buttons[buttonIndex].TextDatabaseKey = MyController.LabelDatabaseKey(menuItemIndex);
			_buttons[buttonIndex].Tag = MyController.ButtonTag(menuItemIndex);
			ShowMenuButton(buttonIndex, true);
        }

        private void ShowMenuButton(int index, bool show)
        {
            _buttons[index].Visible = show;        
        }

        private void SetupAppButton(int buttonIndex, int menuItemIndex)
		{
		}
		/// <summary>
		/// Hides all six quadrant controls so a newly chosen tab starts from an empty panel.
		/// </summary>
		private void HideAppButtons()
		{
			foreach(IQuadControl button in _allAppbuttons)
				button.HideQuadrant();
		}
		#region CurrentOrderIndicator
        /// <summary>
        /// Determines whether to show Current Order Indicator banner.  
        /// Reflects the cart status
        /// </summary>
        private bool MoreShoppingMode
        {
            get { return this._moreShoppingMode; }
            set { this._moreShoppingMode = value; }
        }
        /// <summary>
        /// With a cart in progress, this replaces the welcome label with a banner showing the cart
        /// count and oldest cart, and hands the same message back to the controller.
        /// </summary>
        private void SetupCurrentOrderIndicator()
        { 

            if ( MoreShoppingMode )
            {
                WelcomeLabel.Visible = false;
                int cartCount = 0;
                string  oldestCart = "";
                MyController.GetCartData( ref cartCount, ref oldestCart );

                string request;
                // Only a count of exactly 1 uses the singular text; 0 and 2 or more use the plural
                // text.
                if ( cartCount == 1 )
                {
                    request = "FormKioskMainMenu.CurrentOrderTextSingle";
                }
                else
                {
                    request = "FormKioskMainMenu.CurrentOrderTextMultiple";
                }

                //Format the message
                string message = MediaSupport.Instance.GetTextStringSubst(request, new string[]{cartCount.ToString(), oldestCart});
                // The text property gets the finished text (title, blank line, then message)
                // instead of a lookup key.
                currentOrderIndicator.TextDatabaseKey = MediaSupport.Instance.GetTextString( "FormKioskMainMenu.CurrentOrderTitle" ) + "\n\n" + message;
                MyController.CurrentOrderMessage = message;

                currentOrderIndicator.Visible = true;
            }
            else
            {
                currentOrderIndicator.Visible = false;

            }
        }
        #endregion

		/// <summary>
		/// Scanner events are posted to the UI thread first. A usable EasyFit barcode queues the
		/// task once, and the handler runs later through BeginInvoke, after _task is already marked
		/// running.
		/// </summary>
		private void barcodeScannerEvents_EasyFitBarCodeScanned(IBarcodeType barcodeType, string code)
		{
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new BarCodeScannedHandler(barcodeScannerEvents_EasyFitBarCodeScanned), new object[]{barcodeType, code});
				return;
			}

			if (this.LaunchEasyFit())
			{
				if (this._task == Task.TaskNotRunning)
				{
					StartEasyFitAppTaskDelegate del = new StartEasyFitAppTaskDelegate(StartEasyFitAppTaskHandler);
					_logger.LogEvent(EventSeverity.Debug,
						EventCategory.ControlFlow,
						"FormKioskMainMenu2:TopScreenBG_DoubleClick() called");
					this.BeginInvoke(del);
					this._task = Task.TaskRunning;
				}
			
			}
			else
			{
				// A barcode without a usable EasyFit match re-arms the scanner for the next scan.
				this.bcDevice.ArmBarcodeScanner();
			}
		}
		/// <summary>
		/// Runs on the first focus entry into the attract loop: detaches itself, then shrinks,
		/// stops and hides the loop. The instructions movie starts next, and reconfiguring the
		/// container then shows the queue manager button and version label that depend on the loop
		/// being hidden.
		/// </summary>
		private void AttractionLoopPlayer_Enter(object sender, EventArgs e)
		{


			this.flashViewer.Enter -= new EventHandler(this.AttractionLoopPlayer_Enter);
			this.flashViewer.Size = new System.Drawing.Size(0,0);
			this.flashViewer.Location = new System.Drawing.Point(0,0);
			this.flashViewer.Visible = false;
			this.flashViewer.StopPlay();
			this.flashViewer.Stop();
			this.flashViewer.Hide();
			this.flashViewer.Refresh();
			_logger.LogEvent(EventSeverity.Informational,
				EventCategory.ControlFlow,
				"FormKioskMainMenu2::AttractionLoopPlayer_Enter - About to call StartScannerMovie()");

			StartScannerMovie();
			ConfigureContainerGuiElements();
		}

		private void TopScreenBG_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Detaches the scan and attract-loop handlers so later scans and touches no longer reach
		/// this form.
		/// </summary>
		public void HandleClickEvent()
		{
			barcodeScannerEvents.BarCodeScanned -= new BarCodeScannedHandler(barcodeScannerEvents_EasyFitBarCodeScanned);
			this.flashViewer.Enter -= new EventHandler(AttractionLoopPlayer_Enter);

		}

		private void FormKioskMainMenu2_LostFocus(object o, EventArgs e)
		{

		}

		private void FormKioskMainMenu2_GotFocus(object o, EventArgs e)
		{
		}

		private void TopScreenBG_DoubleClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Queued by the scan handler; stops the instructions movie before asking the controller to
		/// start the EasyFitApp task.
		/// </summary>
		private void StartEasyFitAppTaskHandler()
		{
			StopScannerMovie();
			this._logger.LogEvent ( 
				EventSeverity.Debug, 
				EventCategory.ControlFlow, 
				"FormKioskMainMenu2:StartEasyFitAppTaskHandler() called");
			MyController.StartTask("EasyFitApp");
		}

		/// <summary>
		/// Maps the scanner's current barcode to an EasyFit border set and checks its products for
		/// thermal destinations. It returns false when there is no barcode, no match or too few
		/// items, which re-arms the scanner, and true otherwise.
		/// </summary>
		private bool LaunchEasyFit()
		{
			StopScannerMovie();
			_logger.LogEvent (
				EventSeverity.Debug,
				EventCategory.ControlFlow,
				"LaunchEasyFit");

			string productId = null;
			try
			{
				IBarcodeScannerDevice barcodeScannerDevice = (IBarcodeScannerDevice)DeviceManager.Instance.GetDevice("BARCODESCANNERDEVICE");
				if (barcodeScannerDevice != null)
				{
					productId = barcodeScannerDevice.GetCurrentBarcode();
				}
			}
			catch (Exception) 
			{	
			}

			if ( (null != productId) && (productId.Length > 0) )
			{
				// For example, barcode 123 becomes EasyFit_123, which must equal the first item's
				// ProductID in one of the EasyFit border sets.
				string borderSetName = "EasyFit_" + Convert.ToString(productId);
				ArrayList productSelections = ProductSupportMgr.Mgr.GetBorderSetsFor( null, "EasyFit", "English - US", null, null, null);
				int productSelectionIndex = -1;
				// Every selection is checked and the last match wins; a selection whose first item
				// throws is skipped.
				for (int n=0; n < productSelections.Count; n++)
				{
					ProductSelectionList productSelection = (ProductSelectionList)productSelections[n];
 
					try
					{
						if ( productSelection.Item(0).ProductID.CompareTo(borderSetName) == 0)
						{
							productSelectionIndex = n;
						}
					}
					catch(Exception)
					{  }
				}

				if (productSelectionIndex == -1)
				{
					return false;
				}

				// Have the product selection
				ProductSelectionList productSelection2 = (ProductSelectionList)productSelections[productSelectionIndex];
				String[] itemIds = productSelection2.getProductIDs();

				// Verify there are enough items!
				if (itemIds.Length <= 1)
				{  
					return false;
				}

				// Go through the rest of the products
				bool bDestinationsAvailable = true;
				for (int n=1; n < itemIds.Length; n++)
				{
					_logger.LogEvent (
						EventSeverity.Debug,
						EventCategory.ControlFlow,
						"FormKioskMainMenu2:LaunchEasyFit() called - itemIDs[n] is {0}", itemIds[n]); 

					String[] destinations = null;
					// The first product with a null thermal destination list stops the check. For
					// IDs a, b and c, only b and c are checked.
					ProductSupportMgr.Mgr.GetProductDestinationsAvailable(itemIds[n], "thermal", false, out destinations);
					_logger.LogEvent (
						EventSeverity.Debug,
						EventCategory.ControlFlow,
						"FormKioskMainMenu2:LaunchEasyFit() called - ProductSupportMgr.Mgr.GetProductDestinationsAvailable called.");

                    if (destinations == null)
                    {
                        bDestinationsAvailable = false;
                        _logger.LogEvent(
                            EventSeverity.Debug,
                            EventCategory.ControlFlow,
                            "FormKioskMainMenu2:LaunchEasyFit() called - bDestinationsAvailable was false on itemID[{0}].", Convert.ToString(n));
                        break;
                    }
				}

				// If all printers aren't available, show a message.
				if (bDestinationsAvailable == false)
				{
					// The alert dismisses itself after 30 seconds. Returning true afterwards means
					// the scan handler still queues the EasyFit task.
					KioskMessageBox messageBox = new KioskMessageBox();
					messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
					messageBox.LabelDatabaseKeys = "Common.OK";
					messageBox.AutoDismissButtonIndex = 30;
					messageBox.AutoDismissSeconds = 30;
					messageBox.MessageDatabaseKey = "FormKioskMainMenu2.EasyFitPrinterNotAvailable";
					messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
					messageBox.Owner = this;
					messageBox.ShowDialog();
					return true;
				}

				return true;
			}
			return false;
		}
	}
}
