/*
 * Shows a kiosk main menu of up to nine image buttons with captions, rebuilt from a nested
 * controller interface each time the view is activated or reactivated. The constructor reads
 * navigator attributes to choose the start menu and the roles of the left and right navigation
 * buttons. ShowMenu hides every control, tells the controller which menu is being entered, then
 * DisplayMenu places top items from slot 0 and bottom items from slot 6 or later. The layout moves
 * to a second grid when a banner separates the two groups. A click hands the button's Tag back to
 * the controller, and the left and right buttons switch between language/previous and
 * setup/start-over behaviour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.MainScreen
{
	public class FormKioskMainMenu : KioskFormBase, IKioskViewTransition, IKioskViewTransition2
	{
		#region Button and Labels

		/// <summary>
		/// Index of the first slot available to bottom items; unused top slots below it are hidden,
		/// so bottom items start no earlier than the seventh button.
		/// </summary>
		private const int TopButtonsCount = 6;
		/// <summary>
		/// Captured from the controller in ShowMenu; it chooses the timeout path and whether the
		/// cart indicator is shown.
		/// </summary>
		private bool _moreShoppingMode;
		private Container components = null;
		private ImageButton button1;
		private ImageButton button2;
		private ImageButton button3;
		private ImageButton button4;
		private ImageButton button5;
		private ImageButton button6;
		private ImageButton button7;
		private ImageButton button8;
		private ImageButton button9;
		private TransparentLabel buttonLabel1;
		private TransparentLabel buttonLabel2;
		private TransparentLabel buttonLabel3;
		private TransparentLabel buttonLabel4;
		private TransparentLabel buttonLabel5;
		private TransparentLabel buttonLabel6;
		private TransparentLabel buttonLabel7;
		private TransparentLabel buttonLabel8;
		private TransparentLabel buttonLabel9;
		/// <summary>
		/// Parallel to _labels: slot i pairs button i with caption i, and every layout helper
		/// indexes both arrays with the same index.
		/// </summary>
		private ImageButton[] _buttons;
		private TransparentLabel[] _labels;
		private string _menuName;
		private TransparentLabel additionalProdsLabel;
		private ImageBox widePlatform;
		private ImageBox additionalProductsBanner;
		private LoggingHelper _logger;
		private ImageBox KKCPlatform;
		private ImageButton KKCButton;
		private TransparentLabel KKCLabel;

		#endregion

		#region Buttons layout configuration

		private CurrentOrderIndicator currentOrderIndicator;
		/// <summary>
		/// Lowercased configuration values; only the exact strings "language" and "setup" select
		/// the special behaviour, and anything else selects previous and start over.
		/// </summary>
		private string _leftButtonMode = "language";
		private string _rightButtonMode = "setup";
		/// <summary>
		/// Defaults for language and setup mode; the constructor swaps in the previous and
		/// start-over keys when the modes differ.
		/// </summary>
		private string _previousKey = "Navigate.ChangeLanguage";
		private string _previousLabelKey = "Language";
		private string _startOverKey = "Navigate.Setup";
		private string _startOverLabelKey = "MenuItem.Setup";

		#endregion

		#region Construction

		public FormKioskMainMenu(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormKioskMainMenu");

			string moreShopping = viewSettings.Navigator.GetAttribute("MoreShoppingMode", "");
			_menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
			// A missing or empty start menu, or any name containing "root" in any case (for
			// example "MainRoot"), falls back to the manager's root menu.
			if (_menuName == null || _menuName.Length == 0 || _menuName != null && _menuName.ToLower().Contains("root"))
			{
				_menuName = KioskMenuManager.Mgr.RootMenu;
			}

			string tmp = viewSettings.Navigator.GetAttribute("LeftButtonMode", "");
			// Blank or whitespace-only values keep the default; others are trimmed and lowercased,
			// so " Language " becomes "language".
			if (tmp != null && tmp.Trim().Length > 0)
			{
				_leftButtonMode = tmp.Trim().ToLower();
			}

			tmp = viewSettings.Navigator.GetAttribute("RightButtonMode", "");
			if (tmp != null && tmp.Trim().Length > 0)
			{
				_rightButtonMode = tmp.Trim().ToLower();
			}

			// Must run after InitializeComponent, because the button and label fields are null
			// until the designer code creates them.
			_buttons = new ImageButton[] {button1, button2, button3, button4, button5, button6, button7, button8, button9};
			_labels = new TransparentLabel[]
			          {
			          	buttonLabel1, buttonLabel2, buttonLabel3, buttonLabel4, buttonLabel5, buttonLabel6, buttonLabel7,
			          	buttonLabel8, buttonLabel9
			          };

			// Runs after the mode attributes are read, so the override keys match the final modes.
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
		}

		#endregion

		#region Form overrides and helper functions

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

		private void InitializeComponent()
		{
			widePlatform = new ImageBox();
			button1 = new ImageButton();
			button2 = new ImageButton();
			button3 = new ImageButton();
			button4 = new ImageButton();
			button5 = new ImageButton();
			button6 = new ImageButton();
			button7 = new ImageButton();
			button8 = new ImageButton();
			button9 = new ImageButton();
			buttonLabel1 = new TransparentLabel();
			buttonLabel2 = new TransparentLabel();
			buttonLabel3 = new TransparentLabel();
			buttonLabel4 = new TransparentLabel();
			buttonLabel5 = new TransparentLabel();
			buttonLabel6 = new TransparentLabel();
			buttonLabel7 = new TransparentLabel();
			buttonLabel8 = new TransparentLabel();
			buttonLabel9 = new TransparentLabel();
			additionalProductsBanner = new ImageBox();
			additionalProdsLabel = new TransparentLabel();
			KKCPlatform = new ImageBox();
			KKCButton = new ImageButton();
			KKCLabel = new TransparentLabel();
			currentOrderIndicator = new CurrentOrderIndicator();
			SuspendLayout();
			// 
			// widePlatform
			// 
			widePlatform.DatabaseKey = "FormKioskMenu.WidePlatform";
			widePlatform.Location = new Point(5, 82);
			widePlatform.Name = "widePlatform";
			widePlatform.Size = new Size(818, 677);
			widePlatform.TabIndex = 7;
			// 
			// button1
			// 
			button1.StaticContentControl = false;
			button1.AudioCategory = AudioCategory.NavigationDestination;
			button1.DatabaseKey = "FormKioskMenu.Blank";
			button1.FontCategory = TextCategory.NavigationBar;
			button1.Hilighted = false;
			button1.Location = new Point(92, 99);
			button1.Name = "button1";
			button1.Size = new Size(128, 128);
			button1.TabIndex = 13;
			button1.Text = "KKCButton";
			button1.TextAlignLocked = false;
			button1.TextColorKey = null;
			button1.TextDatabaseKey = null;
			button1.TextFontCategory = TextCategory.NavigationBar;
			button1.TextMargin = 0;
			button1.TextOpacity = 255;
			button1.TextTrimming = StringTrimming.Word;
			button1.TextUseParentText = false;
			button1.Trimming = StringTrimming.Word;
			button1.Click += new EventHandler(menuButton_Click);
			// 
			// button2
			// 
			button2.StaticContentControl = false;
			button2.AudioCategory = AudioCategory.NavigationDestination;
			button2.DatabaseKey = "FormKioskMenu.Blank";
			button2.FontCategory = TextCategory.NavigationBar;
			button2.Hilighted = false;
			button2.Location = new Point(357, 99);
			button2.Name = "button2";
			button2.Size = new Size(128, 128);
			button2.TabIndex = 14;
			button2.Text = "KKCButton";
			button2.TextAlignLocked = false;
			button2.TextColorKey = null;
			button2.TextDatabaseKey = null;
			button2.TextFontCategory = TextCategory.NavigationBar;
			button2.TextMargin = 0;
			button2.TextOpacity = 255;
			button2.TextTrimming = StringTrimming.Word;
			button2.TextUseParentText = false;
			button2.Trimming = StringTrimming.Word;
			button2.Click += new EventHandler(menuButton_Click);
			// 
			// button3
			// 
			button3.StaticContentControl = false;
			button3.AudioCategory = AudioCategory.NavigationDestination;
			button3.DatabaseKey = "FormKioskMenu.Blank";
			button3.FontCategory = TextCategory.NavigationBar;
			button3.Hilighted = false;
			button3.Location = new Point(622, 99);
			button3.Name = "button3";
			button3.Size = new Size(128, 128);
			button3.TabIndex = 15;
			button3.Text = "imageButton2";
			button3.TextAlignLocked = false;
			button3.TextColorKey = null;
			button3.TextDatabaseKey = null;
			button3.TextFontCategory = TextCategory.NavigationBar;
			button3.TextMargin = 0;
			button3.TextOpacity = 255;
			button3.TextTrimming = StringTrimming.Word;
			button3.TextUseParentText = false;
			button3.Trimming = StringTrimming.Word;
			button3.Click += new EventHandler(menuButton_Click);
			// 
			// button4
			// 
			button4.StaticContentControl = false;
			button4.AudioCategory = AudioCategory.NavigationDestination;
			button4.DatabaseKey = "FormKioskMenu.Blank";
			button4.FontCategory = TextCategory.NavigationBar;
			button4.Hilighted = false;
			button4.Location = new Point(92, 298);
			button4.Name = "button4";
			button4.Size = new Size(128, 128);
			button4.TabIndex = 16;
			button4.Text = "imageButton3";
			button4.TextAlignLocked = false;
			button4.TextColorKey = null;
			button4.TextDatabaseKey = null;
			button4.TextFontCategory = TextCategory.NavigationBar;
			button4.TextMargin = 0;
			button4.TextOpacity = 255;
			button4.TextTrimming = StringTrimming.Word;
			button4.TextUseParentText = false;
			button4.Trimming = StringTrimming.Word;
			button4.Click += new EventHandler(menuButton_Click);
			// 
			// button5
			// 
			button5.StaticContentControl = false;
			button5.AudioCategory = AudioCategory.NavigationDestination;
			button5.DatabaseKey = "FormKioskMenu.Blank";
			button5.FontCategory = TextCategory.NavigationBar;
			button5.Hilighted = false;
			button5.Location = new Point(357, 298);
			button5.Name = "button5";
			button5.Size = new Size(128, 128);
			button5.TabIndex = 17;
			button5.Text = "imageButton4";
			button5.TextAlignLocked = false;
			button5.TextColorKey = null;
			button5.TextDatabaseKey = null;
			button5.TextFontCategory = TextCategory.NavigationBar;
			button5.TextMargin = 0;
			button5.TextOpacity = 255;
			button5.TextTrimming = StringTrimming.Word;
			button5.TextUseParentText = false;
			button5.Trimming = StringTrimming.Word;
			button5.Click += new EventHandler(menuButton_Click);
			// 
			// button6
			// 
			button6.StaticContentControl = false;
			button6.AudioCategory = AudioCategory.NavigationDestination;
			button6.DatabaseKey = "FormKioskMenu.Blank";
			button6.FontCategory = TextCategory.NavigationBar;
			button6.Hilighted = false;
			button6.Location = new Point(622, 298);
			button6.Name = "button6";
			button6.Size = new Size(128, 128);
			button6.TabIndex = 18;
			button6.Text = "imageButton5";
			button6.TextAlignLocked = false;
			button6.TextColorKey = null;
			button6.TextDatabaseKey = null;
			button6.TextFontCategory = TextCategory.NavigationBar;
			button6.TextMargin = 0;
			button6.TextOpacity = 255;
			button6.TextTrimming = StringTrimming.Word;
			button6.TextUseParentText = false;
			button6.Trimming = StringTrimming.Word;
			button6.Click += new EventHandler(menuButton_Click);
			// 
			// button7
			// 
			button7.StaticContentControl = false;
			button7.AudioCategory = AudioCategory.NavigationDestination;
			button7.DatabaseKey = "FormKioskMenu.Blank";
			button7.FontCategory = TextCategory.NavigationBar;
			button7.Hilighted = false;
			button7.Location = new Point(92, 556);
			button7.Name = "button7";
			button7.Size = new Size(128, 128);
			button7.TabIndex = 19;
			button7.Text = "imageButton6";
			button7.TextAlignLocked = false;
			button7.TextColorKey = null;
			button7.TextDatabaseKey = null;
			button7.TextFontCategory = TextCategory.NavigationBar;
			button7.TextMargin = 0;
			button7.TextOpacity = 255;
			button7.TextTrimming = StringTrimming.Word;
			button7.TextUseParentText = false;
			button7.Trimming = StringTrimming.Word;
			button7.Click += new EventHandler(menuButton_Click);
			// 
			// button8
			// 
			button8.StaticContentControl = false;
			button8.AudioCategory = AudioCategory.NavigationDestination;
			button8.DatabaseKey = "FormKioskMenu.Blank";
			button8.FontCategory = TextCategory.NavigationBar;
			button8.Hilighted = false;
			button8.Location = new Point(357, 556);
			button8.Name = "button8";
			button8.Size = new Size(128, 128);
			button8.TabIndex = 20;
			button8.Text = "imageButton7";
			button8.TextAlignLocked = false;
			button8.TextColorKey = null;
			button8.TextDatabaseKey = null;
			button8.TextFontCategory = TextCategory.NavigationBar;
			button8.TextMargin = 0;
			button8.TextOpacity = 255;
			button8.TextTrimming = StringTrimming.Word;
			button8.TextUseParentText = false;
			button8.Trimming = StringTrimming.Word;
			button8.Click += new EventHandler(menuButton_Click);
			// 
			// button9
			// 
			button9.StaticContentControl = false;
			button9.AudioCategory = AudioCategory.NavigationDestination;
			button9.DatabaseKey = "FormKioskMenu.Blank";
			button9.FontCategory = TextCategory.NavigationBar;
			button9.Hilighted = false;
			button9.Location = new Point(622, 556);
			button9.Name = "button9";
			button9.Size = new Size(128, 128);
			button9.TabIndex = 21;
			button9.Text = "imageButton8";
			button9.TextAlignLocked = false;
			button9.TextColorKey = null;
			button9.TextDatabaseKey = null;
			button9.TextFontCategory = TextCategory.NavigationBar;
			button9.TextMargin = 0;
			button9.TextOpacity = 255;
			button9.TextTrimming = StringTrimming.Word;
			button9.TextUseParentText = false;
			button9.Trimming = StringTrimming.Word;
			button9.Click += new EventHandler(menuButton_Click);
			// 
			// buttonLabel1
			// 
			buttonLabel1.DatabaseKey = null;
			buttonLabel1.Font = new Font("Arial", 10F);
			buttonLabel1.FontCategory = TextCategory.Application_1;
			buttonLabel1.ForeColor = Color.White;
			buttonLabel1.Location = new Point(48, 227);
			buttonLabel1.Name = "buttonLabel1";
			buttonLabel1.Size = new Size(216, 70);
			buttonLabel1.TabIndex = 22;
			buttonLabel1.Text = "label";
			buttonLabel1.TextAlign = ContentAlignment.TopCenter;
			buttonLabel1.TextAlignLocked = false;
			buttonLabel1.TextColorKey = null;
			buttonLabel1.TextDatabaseKey = null;
			buttonLabel1.TextFontCategory = TextCategory.Application_1;
			buttonLabel1.TextMargin = 0;
			buttonLabel1.TextOpacity = 255;
			buttonLabel1.TextTrimming = StringTrimming.Word;
			buttonLabel1.TextUseParentText = true;
			buttonLabel1.Trimming = StringTrimming.Word;
			// 
			// buttonLabel2
			// 
			buttonLabel2.DatabaseKey = null;
			buttonLabel2.Font = new Font("Arial", 10F);
			buttonLabel2.FontCategory = TextCategory.Application_1;
			buttonLabel2.ForeColor = Color.White;
			buttonLabel2.Location = new Point(313, 227);
			buttonLabel2.Name = "buttonLabel2";
			buttonLabel2.Size = new Size(216, 70);
			buttonLabel2.TabIndex = 23;
			buttonLabel2.Text = "label";
			buttonLabel2.TextAlign = ContentAlignment.TopCenter;
			buttonLabel2.TextAlignLocked = false;
			buttonLabel2.TextColorKey = null;
			buttonLabel2.TextDatabaseKey = null;
			buttonLabel2.TextFontCategory = TextCategory.Application_1;
			buttonLabel2.TextMargin = 0;
			buttonLabel2.TextOpacity = 255;
			buttonLabel2.TextTrimming = StringTrimming.Word;
			buttonLabel2.TextUseParentText = true;
			buttonLabel2.Trimming = StringTrimming.Word;
			// 
			// buttonLabel3
			// 
			buttonLabel3.DatabaseKey = null;
			buttonLabel3.Font = new Font("Arial", 10F);
			buttonLabel3.FontCategory = TextCategory.Application_1;
			buttonLabel3.ForeColor = Color.White;
			buttonLabel3.Location = new Point(578, 227);
			buttonLabel3.Name = "buttonLabel3";
			buttonLabel3.Size = new Size(216, 70);
			buttonLabel3.TabIndex = 24;
			buttonLabel3.Text = "label";
			buttonLabel3.TextAlign = ContentAlignment.TopCenter;
			buttonLabel3.TextAlignLocked = false;
			buttonLabel3.TextColorKey = null;
			buttonLabel3.TextDatabaseKey = null;
			buttonLabel3.TextFontCategory = TextCategory.Application_1;
			buttonLabel3.TextMargin = 0;
			buttonLabel3.TextOpacity = 255;
			buttonLabel3.TextTrimming = StringTrimming.Word;
			buttonLabel3.TextUseParentText = true;
			buttonLabel3.Trimming = StringTrimming.Word;
			// 
			// buttonLabel4
			// 
			buttonLabel4.DatabaseKey = null;
			buttonLabel4.Font = new Font("Arial", 10F);
			buttonLabel4.FontCategory = TextCategory.Application_1;
			buttonLabel4.ForeColor = Color.White;
			buttonLabel4.Location = new Point(48, 426);
			buttonLabel4.Name = "buttonLabel4";
			buttonLabel4.Size = new Size(216, 70);
			buttonLabel4.TabIndex = 25;
			buttonLabel4.Text = "label";
			buttonLabel4.TextAlign = ContentAlignment.TopCenter;
			buttonLabel4.TextAlignLocked = false;
			buttonLabel4.TextColorKey = null;
			buttonLabel4.TextDatabaseKey = null;
			buttonLabel4.TextFontCategory = TextCategory.Application_1;
			buttonLabel4.TextMargin = 0;
			buttonLabel4.TextOpacity = 255;
			buttonLabel4.TextTrimming = StringTrimming.Word;
			buttonLabel4.TextUseParentText = true;
			buttonLabel4.Trimming = StringTrimming.Word;
			// 
			// buttonLabel5
			// 
			buttonLabel5.DatabaseKey = null;
			buttonLabel5.Font = new Font("Arial", 10F);
			buttonLabel5.FontCategory = TextCategory.Application_1;
			buttonLabel5.ForeColor = Color.White;
			buttonLabel5.Location = new Point(313, 426);
			buttonLabel5.Name = "buttonLabel5";
			buttonLabel5.Size = new Size(216, 70);
			buttonLabel5.TabIndex = 26;
			buttonLabel5.Text = "label";
			buttonLabel5.TextAlign = ContentAlignment.TopCenter;
			buttonLabel5.TextAlignLocked = false;
			buttonLabel5.TextColorKey = null;
			buttonLabel5.TextDatabaseKey = null;
			buttonLabel5.TextFontCategory = TextCategory.Application_1;
			buttonLabel5.TextMargin = 0;
			buttonLabel5.TextOpacity = 255;
			buttonLabel5.TextTrimming = StringTrimming.Word;
			buttonLabel5.TextUseParentText = true;
			buttonLabel5.Trimming = StringTrimming.Word;
			// 
			// buttonLabel6
			// 
			buttonLabel6.DatabaseKey = null;
			buttonLabel6.Font = new Font("Arial", 10F);
			buttonLabel6.FontCategory = TextCategory.Application_1;
			buttonLabel6.ForeColor = Color.White;
			buttonLabel6.Location = new Point(578, 426);
			buttonLabel6.Name = "buttonLabel6";
			buttonLabel6.Size = new Size(216, 70);
			buttonLabel6.TabIndex = 27;
			buttonLabel6.Text = "label";
			buttonLabel6.TextAlign = ContentAlignment.TopCenter;
			buttonLabel6.TextAlignLocked = false;
			buttonLabel6.TextColorKey = null;
			buttonLabel6.TextDatabaseKey = null;
			buttonLabel6.TextFontCategory = TextCategory.Application_1;
			buttonLabel6.TextMargin = 0;
			buttonLabel6.TextOpacity = 255;
			buttonLabel6.TextTrimming = StringTrimming.Word;
			buttonLabel6.TextUseParentText = true;
			buttonLabel6.Trimming = StringTrimming.Word;
			// 
			// buttonLabel7
			// 
			buttonLabel7.DatabaseKey = null;
			buttonLabel7.Font = new Font("Arial", 10F);
			buttonLabel7.FontCategory = TextCategory.Application_1;
			buttonLabel7.ForeColor = Color.White;
			buttonLabel7.Location = new Point(48, 684);
			buttonLabel7.Name = "buttonLabel7";
			buttonLabel7.Size = new Size(216, 70);
			buttonLabel7.TabIndex = 28;
			buttonLabel7.Text = "label";
			buttonLabel7.TextAlign = ContentAlignment.TopCenter;
			buttonLabel7.TextAlignLocked = false;
			buttonLabel7.TextColorKey = null;
			buttonLabel7.TextDatabaseKey = null;
			buttonLabel7.TextFontCategory = TextCategory.Application_1;
			buttonLabel7.TextMargin = 0;
			buttonLabel7.TextOpacity = 255;
			buttonLabel7.TextTrimming = StringTrimming.Word;
			buttonLabel7.TextUseParentText = true;
			buttonLabel7.Trimming = StringTrimming.Word;
			// 
			// buttonLabel8
			// 
			buttonLabel8.DatabaseKey = null;
			buttonLabel8.Font = new Font("Arial", 10F);
			buttonLabel8.FontCategory = TextCategory.Application_1;
			buttonLabel8.ForeColor = Color.White;
			buttonLabel8.Location = new Point(313, 684);
			buttonLabel8.Name = "buttonLabel8";
			buttonLabel8.Size = new Size(216, 70);
			buttonLabel8.TabIndex = 29;
			buttonLabel8.Text = "label";
			buttonLabel8.TextAlign = ContentAlignment.TopCenter;
			buttonLabel8.TextAlignLocked = false;
			buttonLabel8.TextColorKey = null;
			buttonLabel8.TextDatabaseKey = null;
			buttonLabel8.TextFontCategory = TextCategory.Application_1;
			buttonLabel8.TextMargin = 0;
			buttonLabel8.TextOpacity = 255;
			buttonLabel8.TextTrimming = StringTrimming.Word;
			buttonLabel8.TextUseParentText = true;
			buttonLabel8.Trimming = StringTrimming.Word;
			// 
			// buttonLabel9
			// 
			buttonLabel9.DatabaseKey = null;
			buttonLabel9.Font = new Font("Arial", 10F);
			buttonLabel9.FontCategory = TextCategory.Application_1;
			buttonLabel9.ForeColor = Color.White;
			buttonLabel9.Location = new Point(578, 684);
			buttonLabel9.Name = "buttonLabel9";
			buttonLabel9.Size = new Size(216, 70);
			buttonLabel9.TabIndex = 30;
			buttonLabel9.Text = "label";
			buttonLabel9.TextAlign = ContentAlignment.TopCenter;
			buttonLabel9.TextAlignLocked = false;
			buttonLabel9.TextColorKey = null;
			buttonLabel9.TextDatabaseKey = null;
			buttonLabel9.TextFontCategory = TextCategory.Application_1;
			buttonLabel9.TextMargin = 0;
			buttonLabel9.TextOpacity = 255;
			buttonLabel9.TextTrimming = StringTrimming.Word;
			buttonLabel9.TextUseParentText = true;
			buttonLabel9.Trimming = StringTrimming.Word;
			// 
			// additionalProductsBanner
			// 
			additionalProductsBanner.DatabaseKey = "FormKioskMainMenu.AdditionalBanner";
			additionalProductsBanner.Location = new Point(9, 498);
			additionalProductsBanner.Name = "additionalProductsBanner";
			additionalProductsBanner.Size = new Size(807, 43);
			additionalProductsBanner.TabIndex = 32;
			// 
			// additionalProdsLabel
			// 
			additionalProdsLabel.DatabaseKey = "FormKioskMainMenu.AdditionalProducts";
			additionalProdsLabel.Font = new Font("Arial", 10F);
			additionalProdsLabel.FontCategory = TextCategory.Additional_Products;
			additionalProdsLabel.ForeColor = Color.White;
			additionalProdsLabel.Location = new Point(9, 498);
			additionalProdsLabel.Name = "additionalProdsLabel";
			additionalProdsLabel.Size = new Size(807, 43);
			additionalProdsLabel.TabIndex = 33;
			additionalProdsLabel.Text = "KKCLabel";
			additionalProdsLabel.TextAlign = ContentAlignment.MiddleCenter;
			additionalProdsLabel.TextAlignLocked = false;
			additionalProdsLabel.TextColorKey = null;
			additionalProdsLabel.TextDatabaseKey = "FormKioskMainMenu.AdditionalProducts";
			additionalProdsLabel.TextFontCategory = TextCategory.Additional_Products;
			additionalProdsLabel.TextMargin = 0;
			additionalProdsLabel.TextOpacity = 255;
			additionalProdsLabel.TextTrimming = StringTrimming.Word;
			additionalProdsLabel.TextUseParentText = true;
			additionalProdsLabel.Trimming = StringTrimming.Word;
			// 
			// KKCPlatform
			// 
			KKCPlatform.DatabaseKey = "FormKioskMainMenu.KKCPlatform";
			KKCPlatform.Location = new Point(820, 240);
			KKCPlatform.Name = "KKCPlatform";
			KKCPlatform.Size = new Size(204, 168);
			KKCPlatform.TabIndex = 34;
			// 
			// KKCButton
			// 
			KKCButton.StaticContentControl = false;
			KKCButton.AudioCategory = AudioCategory.NavigationDestination;
			KKCButton.DatabaseKey = "FormKioskMainMenu.KKC";
			KKCButton.FontCategory = TextCategory.NavigationBar;
			KKCButton.Hilighted = false;
			KKCButton.Location = new Point(888, 254);
			KKCButton.Name = "KKCButton";
			KKCButton.Size = new Size(79, 79);
			KKCButton.TabIndex = 35;
			KKCButton.Text = "KKCButton";
			KKCButton.TextAlignLocked = false;
			KKCButton.TextColorKey = null;
			KKCButton.TextDatabaseKey = null;
			KKCButton.TextFontCategory = TextCategory.NavigationBar;
			KKCButton.TextMargin = 0;
			KKCButton.TextOpacity = 255;
			KKCButton.TextTrimming = StringTrimming.Word;
			KKCButton.TextUseParentText = false;
			KKCButton.Trimming = StringTrimming.Word;
			KKCButton.Click += new EventHandler(KKCButton_Click);
			// 
			// KKCLabel
			// 
			KKCLabel.DatabaseKey = "FormKioskMainMenu.KKC";
			KKCLabel.Font = new Font("Arial", 10F);
			KKCLabel.FontCategory = TextCategory.Application_1;
			KKCLabel.ForeColor = Color.White;
			KKCLabel.Location = new Point(843, 330);
			KKCLabel.Name = "KKCLabel";
			KKCLabel.Size = new Size(168, 46);
			KKCLabel.TabIndex = 36;
			KKCLabel.Text = "label";
			KKCLabel.TextAlign = ContentAlignment.TopCenter;
			KKCLabel.TextAlignLocked = false;
			KKCLabel.TextColorKey = null;
			KKCLabel.TextDatabaseKey = "FormKioskMainMenu.KKC";
			KKCLabel.TextFontCategory = TextCategory.Application_1;
			KKCLabel.TextMargin = 0;
			KKCLabel.TextOpacity = 255;
			KKCLabel.TextTrimming = StringTrimming.Word;
			KKCLabel.TextUseParentText = true;
			KKCLabel.Trimming = StringTrimming.Word;
			// 
			// currentOrderIndicator
			// 
			currentOrderIndicator.LocalizedCoordsLanguage = "";
			currentOrderIndicator.Location = new Point(820, 240);
			currentOrderIndicator.Name = "currentOrderIndicator";
			currentOrderIndicator.Size = new Size(204, 230);
			currentOrderIndicator.TabIndex = 37;
			// 
			// FormKioskMainMenu
			// 
			AutoScaleBaseSize = new Size(5, 13);
			ButtonPlatformVisible = false;
			ClientSize = new Size(1024, 768);
			Controls.Add(KKCButton);
			Controls.Add(KKCLabel);
			Controls.Add(KKCPlatform);
			Controls.Add(currentOrderIndicator);
			Controls.Add(additionalProdsLabel);
			Controls.Add(buttonLabel6);
			Controls.Add(buttonLabel5);
			Controls.Add(buttonLabel4);
			Controls.Add(additionalProductsBanner);
			Controls.Add(buttonLabel9);
			Controls.Add(buttonLabel8);
			Controls.Add(buttonLabel7);
			Controls.Add(buttonLabel3);
			Controls.Add(buttonLabel2);
			Controls.Add(buttonLabel1);
			Controls.Add(button9);
			Controls.Add(button8);
			Controls.Add(button7);
			Controls.Add(button6);
			Controls.Add(button5);
			Controls.Add(button4);
			Controls.Add(button3);
			Controls.Add(button2);
			Controls.Add(button1);
			Controls.Add(widePlatform);
			MessageTextKey = "FormKioskMenu.Message";
			Name = "FormKioskMainMenu";
			ShowInTaskbar = false;
			Text = "FormKioskMenu";
			Controls.SetChildIndex(widePlatform, 0);
			Controls.SetChildIndex(button1, 0);
			Controls.SetChildIndex(button2, 0);
			Controls.SetChildIndex(button3, 0);
			Controls.SetChildIndex(button4, 0);
			Controls.SetChildIndex(button5, 0);
			Controls.SetChildIndex(button6, 0);
			Controls.SetChildIndex(button7, 0);
			Controls.SetChildIndex(button8, 0);
			Controls.SetChildIndex(button9, 0);
			Controls.SetChildIndex(buttonLabel1, 0);
			Controls.SetChildIndex(buttonLabel2, 0);
			Controls.SetChildIndex(buttonLabel3, 0);
			Controls.SetChildIndex(buttonLabel7, 0);
			Controls.SetChildIndex(buttonLabel8, 0);
			Controls.SetChildIndex(buttonLabel9, 0);
			Controls.SetChildIndex(additionalProductsBanner, 0);
			Controls.SetChildIndex(buttonLabel4, 0);
			Controls.SetChildIndex(buttonLabel5, 0);
			Controls.SetChildIndex(buttonLabel6, 0);
			Controls.SetChildIndex(additionalProdsLabel, 0);
			Controls.SetChildIndex(currentOrderIndicator, 0);
			Controls.SetChildIndex(KKCPlatform, 0);
			Controls.SetChildIndex(KKCLabel, 0);
			Controls.SetChildIndex(KKCButton, 0);
			ResumeLayout(false);
		}

		#endregion

		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
			ShowMenu();
			PlayAudio();
		}

		#endregion

		#region IKioskViewTransition2 Members

		/// <summary>
		/// Shown again after a task it launched ended (e.g. More Shopping): the menu as it is once the task's end is
		/// done (its session carried over or cancelled by the task's shutdown listeners, which come after the views).
		/// </summary>
		public void KioskViewReActivated()
		{
			BeginInvoke(new MethodInvoker(delegate
			{
				// The call is queued with BeginInvoke, so by the time it runs the form may be
				// disposed or another view may be current; in either case nothing is redrawn.
				if (!IsDisposed && Controller != null && Controller.State != null && Controller.State.CurrentView == ViewName)
				{
					KioskViewActivated();
					// Re-applies the base form's navigation elements after the menu is rebuilt, so
					// their keys and visibility match the controller's current state.
					ConfigureContainerGuiElements();
				}
			}));
		}

		public void KioskViewSuspended()
		{
		}

		#endregion

		#region Controller Accessors

		/// <summary>
		/// Null when the controller does not implement IController; every member below dereferences
		/// it without a check.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}

		#endregion

		/// <summary>
		/// Hiding first keeps the previous menu's buttons from showing. The mode is read before
		/// EnteringForm because it is passed in, and DisplayMenu reads its counts and keys only
		/// after the controller has been told the menu and mode.
		/// </summary>
		private void ShowMenu()
		{
			Cursor.Current = Cursors.WaitCursor;
			HideAllControls();
			Invalidate(true);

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
			additionalProdsLabel.Visible = false;
			additionalProductsBanner.Visible = false;
			// Chained assignment sets all three controls to the same value.
			KKCPlatform.Visible = KKCButton.Visible = KKCLabel.Visible = false;
			currentOrderIndicator.Visible = false;
		}

		/// <summary>
		/// The Tag was set by SetupMenuButton from ButtonTag, so the controller receives its own
		/// value for that item. When launching is not allowed, a modal error is shown instead.
		/// </summary>
		private void menuButton_Click(object sender, EventArgs e)
		{
			if (MyController.OKtoLaunch)
			{
				object tag = ((ImageButton) sender).Tag;
				MyController.MenuButtonPressed(tag);
			}
			else
			{
				OktoLaunchError();
			}
		}

		private void KKCButton_Click(object sender, EventArgs e)
		{
			MyController.KKCButtonPressed();
		}

		/// <summary>
		/// Modal: ShowDialog blocks until the user dismisses the box, and the box is then disposed;
		/// the message text key comes from the controller.
		/// </summary>
		private void OktoLaunchError()
		{
			KioskMessageBox error = new KioskMessageBox();
			error.TextColor = MediaSupport.Instance.GetColor("Common.DialogText", Color.White);
			error.LabelDatabaseKeys = "Common.OK";
			error.ButtonDatabaseKeys = "Dialog.Button.OK";
			error.MessageDatabaseKey = MyController.OKtoLaunchErrorMsg;
			error.BackgroundDatabaseKey = "Dialog.Background.Alert";
			error.ShowDialog();
			error.Dispose();
			error = null;
		}

		#region Overrides of KioskFormBase Navigation Methods

		public override string StartOverBtnKey
		{
			get { return _startOverKey; }
		}

		// use Setup or Start Over depending on config
		public override string StartOverTextKey
		{
			get { return _startOverLabelKey; }
		}

		public override string PreviousBtnKey
		{
			get { return _previousKey; }
		}

		public override string PreviousTextKey
		{
			get
			{
				// In language mode without a separate selection screen, the left button toggles
				// the language, so its caption key comes from the controller.
				if (_leftButtonMode.Equals("language") && !MyController.ShowLanguageSelectionButton())
				{
					return MyController.LanguageButtonLabelKey;
				}

				return _previousLabelKey;
			}
		}

		public override bool PreviousVisible
		{
			get
			{
				// In language mode, the button is visible if either the toggle or the selection
				// screen is available.
				if (_leftButtonMode.Equals("language"))
				{
					return MyController.LanguageVisible || MyController.ShowLanguageSelectionButton();
				}

				return base.PreviousVisible;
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

		public override void HandleTimeout()
		{
			// In more-shopping mode the base timeout applies. Otherwise the controller handles it
			// if it implements IKioskTimeoutHandler, and if it does not, nothing happens.
			if (MoreShoppingMode)
			{
				base.HandleTimeout();
			}
			else
			{
				IKioskTimeoutHandler h = Controller as IKioskTimeoutHandler;
				if (h != null)
				{
					h.HandleTimeout();
				}
			}
		}

		/// <summary>
		/// Three cases: language mode with a selection screen opens it; language mode without one
		/// toggles the language and redraws and replays audio; any other mode falls back to the
		/// base Previous.
		/// </summary>
		public override void HandlePrevious()
		{
			// Left Button is config'd for Language Selection instead of Previous
			if (_leftButtonMode.Equals("language") && MyController.ShowLanguageSelectionButton())
			{
				// Language selection screen
				MyController.LanguageSelectionClicked();
			}
			else if (_leftButtonMode.Equals("language"))
			{
				// Change the Language
				MyController.LanguageClicked();
				_previousLabelKey = MyController.LanguageButtonLabelKey;
				// Refresh the form
				ConfigureContainerGuiElements();
				Invalidate(true);
				// Replay the audio
				PlayAudio();
			}
			else
			{
				base.HandlePrevious();
			}
		}

		/// <summary>
		/// Every path returns false. In setup mode with a password, the keyboard is shown
		/// repeatedly until Cancel (which returns without calling setup) or an exact match. After
		/// the first wrong entry the title switches to the invalid-password prompt: a wrong entry
		/// followed by a right one shows two keyboards, and the second has the invalid title.
		/// </summary>
		public override bool HandleStartOver()
		{
			// the Right Button is config'd for Setup instead of Start Over
			if (_rightButtonMode.Equals("setup"))
			{
				if (MyController.SetupPasswordRequired)
				{
					bool invalidCheck = true;
					string dbKey = "Keyboard.SetupPasswordPrompt";
					while (invalidCheck)
					{
						NumericKeyboard d = new NumericKeyboard();
						d.SetPasswordMode(true);
						d.TitleDatabaseKey = dbKey;
						d.ShowDialog();

						if (d.DialogResult == DialogResult.Cancel)
						{
							return false;
						}
						if (d.GetPlainText().Equals(MyController.SetupPassword))
						{
							invalidCheck = false;
						}
						dbKey = "Keyboard.InvalidSetupPassword";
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
		/// Example: with 4 top and 2 bottom items, slots 0-3 get items 0-3, slots 4-5 are hidden,
		/// slots 6-7 get items 4-5, and slot 8 is hidden; split mode is on, so the banner shows.
		/// With no items at all, every slot is hidden.
		/// </summary>
		private void DisplayMenu()
		{
			MessageTextKey = MyController.MenuInstructionsKey;

			int bottomCount = MyController.BottomMenuItemCount;

			// split mode is when there are bottom menu items below the banner
			bool splitMode = bottomCount > 0;

			additionalProdsLabel.Visible = splitMode;
			additionalProductsBanner.Visible = splitMode;
			KKCPlatform.Visible = KKCButton.Visible = KKCLabel.Visible = MyController.ShowKKCButton();
			SetupCurrentOrderIndicator();

			int buttonIndex = 0;
			for (int i = 0; i < MyController.TopMenuItemCount; i++)
			{
				SetupMenuButton(buttonIndex, i, splitMode);
				buttonIndex++;
			}

			// now show the extra blanks as hidden
			for (; buttonIndex < TopButtonsCount; buttonIndex++)
			{
				ShowMenuButton(buttonIndex, false);
			}

			// next we set up the Bottom Buttons
			int bottomMenuItemStart = MyController.TopMenuItemCount;
			int bottomMenuItemEnd = bottomMenuItemStart + bottomCount;
			// Stops at the ninth slot, so bottom items beyond the remaining slots are not shown.
			while (buttonIndex < _buttons.Length && bottomMenuItemStart < bottomMenuItemEnd)
			{
				SetupMenuButton(buttonIndex, bottomMenuItemStart, splitMode);
				buttonIndex++;
				bottomMenuItemStart++;
			}

			// finally, hide any unused buttons/labels
			for (; buttonIndex < _buttons.Length; buttonIndex++)
			{
				ShowMenuButton(buttonIndex, false);
			}
		}

		private void SetupMenuButton(int buttonIndex, int menuItemIndex, bool splitMode)
		{
			PositionButton(buttonIndex, splitMode);
			_buttons[buttonIndex].DatabaseKey = MyController.ButtonDatabaseKey(menuItemIndex);
			_labels[buttonIndex].TextDatabaseKey = MyController.LabelDatabaseKey(menuItemIndex);
			_buttons[buttonIndex].Tag = MyController.ButtonTag(menuItemIndex);
			ShowMenuButton(buttonIndex, true);
		}

		private void ShowMenuButton(int index, bool show)
		{
			_buttons[index].Visible = show;
			_labels[index].Visible = show;
		}

		/// <summary>
		/// Three columns 265 px apart, with each caption 44 px left of and 128 px below its button.
		/// Split mode uses rows 199 apart and pushes the third row down 59 to clear the banner at y
		/// 498: index 7 gives (348, 556). Without the banner, rows are 214 apart: index 4 gives
		/// (357, 322), with its caption at (313, 450).
		/// </summary>
		private void PositionButton(int index, bool splitMode)
		{
			int x = 0, lx = 0, y = 0, ly = 0;

			if (splitMode)
			{
				x = 83 + (index%3)*265;
				lx = 39 + (index%3)*265;
				y = 99 + (index/3)*199;
				ly = 227 + (index/3)*199;

				if (index >= 6)
				{
					y += 59;
					ly += 59;
				}
			}
			else
			{
				x = 92 + (index%3)*265;
				lx = 48 + (index%3)*265;
				y = 108 + (index/3)*214;
				ly = 236+(index/3)*214;
			}

			_buttons[index].Location = new Point(x, y);
			_labels[index].Location = new Point(lx, ly);
		}

		private bool MoreShoppingMode
		{
			get { return _moreShoppingMode; }
			set { _moreShoppingMode = value; }
		}

		private void SetupCurrentOrderIndicator()
		{
			// The indicator is shown only in more-shopping mode.
			if (MoreShoppingMode)
			{
				currentOrderIndicator.Visible = true;
				int itemsInCart = 0;
				string orderTotal = "";
				MyController.GetCartData(ref itemsInCart, ref orderTotal);
				string message;
				string msgTextKey;
				// Exactly one item selects the singular text; zero or several select the plural.
				// The count and total are substituted into the text, which is also handed back to
				// the controller.
				if (itemsInCart == 1)
				{
					msgTextKey = "FormKioskMainMenu.CurrentOrderTextSingle";
				}
				else
				{
					msgTextKey = "FormKioskMainMenu.CurrentOrderTextMultiple";
				}
				message = MediaSupport.Instance.GetTextStringSubst(msgTextKey,
				                                                   new string[]
				                                                   	{itemsInCart.ToString(), orderTotal});
				currentOrderIndicator.Message = message;
				MyController.CurrentOrderMessage = message;
			}
			else
			{
				currentOrderIndicator.Visible = false;
			}
		}

		/// <summary>
		/// Contract the form reaches through MyController. Index parameters are menu item indexes:
		/// top items come first (0 to TopMenuItemCount-1), and bottom items follow.
		/// </summary>
		public interface IController
		{
			#region Menu Navigation

			void EnteringForm(string menuName, bool moreShoppingMode);

			bool MenuButtonPressed(object tag);

			// button 1 to 6
			int TopMenuItemCount { get; }

			// button 7 to 9
			int BottomMenuItemCount { get; }

			string LabelDatabaseKey(int index);

			string ButtonDatabaseKey(int index);

			string SlideShowKey(int index);

			int SlideShowRate(int index);

			string MarketingText(int index);

			string MarketingTextContent(int index);

			/// <summary>
			/// Stored on the button's Tag and passed back unchanged to MenuButtonPressed when that
			/// button is clicked.
			/// </summary>
			object ButtonTag(int index);

			#endregion

			#region Configuration: Left Button

			void LanguageClicked();

			bool LanguageVisible { get; }

			string LanguageButtonLabelKey { get; }

			#endregion

			#region Configuration: Right Button

			void StartOverClicked();

			void SetupClicked();
			bool SetupPasswordRequired { get; }

			bool SetupHidden();

			/// <summary>
			/// Compared with Equals against the plain text typed on the numeric keyboard.
			/// </summary>
			string SetupPassword { get; }

			#endregion

			#region Extra Behavior

			bool CMSEnabled { get; }

			bool CMSLocked { get; }

			bool CMSGUIVisible { get; }

			string CMSDaysRemaining { get; }

			string MenuInstructionsKey { get; }

			#endregion

			void KKCButtonPressed();
			bool ShowKKCButton();

			bool PricingEnabled { get; }

			/// <summary>
			/// The form passes 0 and an empty string in, then uses whatever values the controller
			/// writes back.
			/// </summary>
			void GetCartData(ref int itemsInCart, ref string orderTotal);
			/// <summary>
			/// Receives the same text shown in the current order indicator.
			/// </summary>
			string CurrentOrderMessage { set; }

			// Language selection button
			bool ShowLanguageSelectionButton();
			void LanguageSelectionClicked();

			// Support for Double Banner
			bool DoubleButtonAppExists();
			bool DoubleQuadAppExists(int menuIndex);

			string PanelBitmap { get; }
			string PanelMoreBitmap { get; }
			string PanelLabel { get; }
			void StartTask(string taskName);
			bool IsMoreShopping();

			bool OKtoLaunch { get; }
			string OKtoLaunchErrorMsg { get; }
			bool StartedRecoveryTask();
		}
	}
}
