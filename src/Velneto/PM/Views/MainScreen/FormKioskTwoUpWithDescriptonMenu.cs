/*
 * A kiosk menu screen showing at most two selectable items, each with a button, caption label,
 * picture, title and up to five bulleted description lines. All display keys and actions come from
 * the controller reached through MyController; in debug mode with no controller attached, it falls
 * back to a DummyController that returns empty values. On activation the form reads the shopping
 * mode, passes it to the controller, sets up the order indicator and fills the menu. A click on an
 * item's button or picture sends that control's Tag index to the controller, and the menu is
 * redrawn when the controller returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.OnlineHelp;


namespace Velneto.PM.Views.MainScreen
{
	//===========================================================================
	// Single-level menu form
	//===========================================================================
	/// <summary>
	/// Provides a form for navigating a two-item menu where each item also has a description of up to five lines.
	/// </summary>
	public class FormKioskTwoUpWithDescriptonMenu : KioskFormBase, IKioskViewTransition
	{
		#region Private fields

		private System.ComponentModel.Container components;

		LoggingHelper _logger;
		/// <summary>
		/// Created lazily by MyController on first use and then reused, so repeated reads return
		/// the same dummy instance.
		/// </summary>
		private DummyController _dummy;

		private TransparentLabel buttonLabel1;
		private TransparentLabel buttonLabel2;
		private ImageButton button1;
		private ImageButton button2;
		private ImageBox imageBox1;
		private ImageBox imageBox2;
		private CurrentOrderIndicator currentOrderIndicator;
		private ImageBox imageBox5;
		private TransparentLabel button1Title;
		private TransparentLabel button2Title;
		private ImageBox separater;
		private TransparentLabel Button1Description1;
		private TransparentLabel Button2Description1;
		private TransparentLabel Button1Description2;
		private TransparentLabel Button1Description3;
		private TransparentLabel Button1Description4;
		private TransparentLabel Button1Description5;
		private TransparentLabel Button2Description2;
		private TransparentLabel Button2Description3;
		private TransparentLabel Button2Description4;
		private TransparentLabel Button2Description5;
		private TransparentLabel button1Dash1;
		private TransparentLabel button1Dash2;
		private TransparentLabel button1Dash3;
		private TransparentLabel button1Dash4;
		private TransparentLabel button1Dash5;
		private TransparentLabel button2Dash1;
		private TransparentLabel button2Dash2;
		private TransparentLabel button2Dash3;
		private TransparentLabel button2Dash4;
		private TransparentLabel button2Dash5;
		private ImageBox imageBox3;

		/// <summary>
		/// These arrays run in parallel, indexed by item 0 or 1. The constructor fills them after
		/// InitializeComponent, so they are null before that call completes.
		/// </summary>
		ImageButton[] _buttons;
		TransparentLabel[] _labels;
		ImageBox[] _images;
        TransparentLabel[] _descriptionTitle;
        TransparentLabel[] _description;
        TransparentLabel[] _descriptionBullets;

		/// <summary>
		/// Refreshed from the controller on each activation. It picks which timeout handling runs
		/// and whether the order indicator may show.
		/// </summary>
		bool	_moreShoppingMode;
		string _menuName;
		#endregion 

		#region Controller
		//-------------------------------------------------------
		// Controller-related declarations
		//-------------------------------------------------------

		private IController MyController
		{
			get
			{
				// Without a controller outside debug mode this returns null, and every
				// MyController call in the form would then throw NullReferenceException.
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
						_dummy = new DummyController(null);
					return _dummy;
				}
				// Returns null when the attached controller does not implement IController.
				return Controller as IController;
			}
		}

		/// <summary>
		/// Required API of controller that manages this form
		/// </summary>
		public interface IController
		{
			// called when we're created
			void EnteringForm(string menuName, bool moreShoppingMode);  

			// user has pressed a button
			bool MenuButtonPressed(int index);

			// Attributes used for setting up menu buttons with specific captions and images
			string LabelDatabaseKey(int index);
			string ButtonDatabaseKey(int index);
			string ImageDatabaseKey(int index);

            string DescriptionTitleDatabaseKey(int index);
            
			// Description for each of 5 lines per item
			string DescriptionDatabaseKey(int index, int linenumber);

			// Menu item count (0, 1, or 2)
			int MenuItemCount { get; }

			// Navigation navigation
			bool StartOverClicked();
			bool PreviousClicked();

			// Instructions key
			string MenuInstructionsKey { get; }

			// Current order message
			string CurrentOrderMessage { get; }

			// Which mode we're in
			bool IsMoreShopping();
		}

		/// <summary>
		/// dummy controller to support debugging form in designer
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			/// <summary>
			/// Every member returns empty keys and a zero item count, so DisplayMenu hides both
			/// items when running on the dummy.
			/// </summary>
			public DummyController(Navigator navigator) : base(navigator) { }
			public void EnteringForm(string menuName, bool moreShoppingMode) { }
			public bool MenuButtonPressed(int index) { return true; }
			public string LabelDatabaseKey(int index) { return ""; }
			public string ButtonDatabaseKey(int index) { return ""; }
			public string ImageDatabaseKey(int index) { return ""; }
            public string DescriptionTitleDatabaseKey(int index) { return ""; }
			public string DescriptionDatabaseKey(int index, int linenumber) { return ""; }
			public int MenuItemCount { get { return 0; } }
			public bool StartOverClicked() { return true;}
			public bool PreviousClicked() { return true; }
			public string MenuInstructionsKey { get { return ""; } }
			public string CurrentOrderMessage { get { return ""; } }
			public bool IsMoreShopping() { return false; }
		}
		#endregion 

		#region FormKioskMenu
		public FormKioskTwoUpWithDescriptonMenu(ViewSettings viewSettings)
			: base(viewSettings)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			_logger = new LoggingHelper("FormKioskTwoUpWithDescriptonMenu");
			// The Navigator XML may include a new attribute, StartMenu, that
			// is intended to override any defaults that the base class might set.
			// Specifying an StartMenu in the Navigator XML primarily a Design-time
			// convenience so that a designer can inspect the generated UI without
			// running the app's startup screens.
			_menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
			// A missing or empty StartMenu attribute falls back to the fixed default menu name, so
			// EnteringForm always receives a non-empty name.
			if (_menuName == null || _menuName.Length == 0)
				_menuName = "[digi-prints-minutes]";

			// These must be built after InitializeComponent, because the controls are created
			// there; any earlier, the arrays would hold nulls.
			_buttons = new ImageButton[2] { button1, button2 };
			_labels = new TransparentLabel[2] { buttonLabel1, buttonLabel2 };
			_images = new ImageBox[2] { imageBox1, imageBox2 };
            _descriptionTitle = new TransparentLabel[2] { button1Title, button2Title };
		    _description = new TransparentLabel[10] { Button1Description1, Button1Description2,Button1Description3,Button1Description4,Button1Description5,Button2Description1,Button2Description2,Button2Description3,Button2Description4,Button2Description5 };
            _descriptionBullets = new TransparentLabel[10] { button1Dash1, button1Dash2, button1Dash3, button1Dash4, button1Dash5, button2Dash1, button2Dash2, button2Dash3, button2Dash4, button2Dash5 };

		}
	#endregion		

		#region Dispose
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
#endregion 

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox5 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.separater = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.button1Title = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2Title = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button1Description1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button2Description1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button1Description2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button1Description3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button1Description4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button1Description5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button2Description2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button2Description3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button2Description4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button2Description5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button1Dash1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button1Dash2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button1Dash3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button1Dash4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button1Dash5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2Dash1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2Dash2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2Dash3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2Dash4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2Dash5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.currentOrderIndicator = new Velneto.PM.Views.MainScreen.CurrentOrderIndicator();
            this.SuspendLayout();
            // 
            // buttonLabel1
            // 
            this.buttonLabel1.DatabaseKey = null;
            this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Description + (int)Velneto.RetailPlatform.Media.TextCategory.Pricing) 
            + (int)Velneto.RetailPlatform.Media.TextCategory.Text)));
            this.buttonLabel1.ForeColor = System.Drawing.Color.White;
            this.buttonLabel1.IdentifierForControl = null;
            this.buttonLabel1.Location = new System.Drawing.Point(252, 299);
            this.buttonLabel1.Name = "buttonLabel1";
            this.buttonLabel1.Size = new System.Drawing.Size(160, 94);
            this.buttonLabel1.StaticContentControl = true;
            this.buttonLabel1.TabIndex = 26;
            this.buttonLabel1.Text = "label";
            this.buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel1.TextAlignLocked = false;
            this.buttonLabel1.TextColorKey = null;
            this.buttonLabel1.TextDatabaseKey = null;
            this.buttonLabel1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Description + (int)Velneto.RetailPlatform.Media.TextCategory.Pricing) 
            + (int)Velneto.RetailPlatform.Media.TextCategory.Text)));
            this.buttonLabel1.TextMargin = 0;
            this.buttonLabel1.TextOpacity = 255;
            this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel1.TextUseParentText = true;
            this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button1
            // 
            this.button1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Help;
            this.button1.DatabaseKey = "FormKioskMenu.Blank";
            this.button1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)((Velneto.RetailPlatform.Media.TextCategory.ButtonFace | Velneto.RetailPlatform.Media.TextCategory.Text)));
            this.button1.Hilighted = false;
            this.button1.IdentifierForControl = null;
            this.button1.Location = new System.Drawing.Point(256, 168);
            this.button1.Name = "button1";
            this.button1.SecureLogging = false;
            this.button1.Size = new System.Drawing.Size(128, 128);
            this.button1.StaticContentControl = false;
            this.button1.TabIndex = 25;
            this.button1.Text = "imageButton2";
            this.button1.TextAlignLocked = false;
            this.button1.TextColorKey = null;
            this.button1.TextDatabaseKey = null;
            this.button1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)((Velneto.RetailPlatform.Media.TextCategory.ButtonFace | Velneto.RetailPlatform.Media.TextCategory.Text)));
            this.button1.TextMargin = 0;
            this.button1.TextOpacity = 255;
            this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1.TextUseParentText = false;
            this.button1.Trimming = System.Drawing.StringTrimming.Word;
            this.button1.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // buttonLabel2
            // 
            this.buttonLabel2.DatabaseKey = null;
            this.buttonLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Description + (int)Velneto.RetailPlatform.Media.TextCategory.Pricing) 
            + (int)Velneto.RetailPlatform.Media.TextCategory.Text)));
            this.buttonLabel2.ForeColor = System.Drawing.Color.White;
            this.buttonLabel2.IdentifierForControl = null;
            this.buttonLabel2.Location = new System.Drawing.Point(252, 634);
            this.buttonLabel2.Name = "buttonLabel2";
            this.buttonLabel2.Size = new System.Drawing.Size(160, 94);
            this.buttonLabel2.StaticContentControl = true;
            this.buttonLabel2.TabIndex = 28;
            this.buttonLabel2.Text = "label";
            this.buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel2.TextAlignLocked = false;
            this.buttonLabel2.TextColorKey = null;
            this.buttonLabel2.TextDatabaseKey = null;
            this.buttonLabel2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Description + (int)Velneto.RetailPlatform.Media.TextCategory.Pricing) 
            + (int)Velneto.RetailPlatform.Media.TextCategory.Text)));
            this.buttonLabel2.TextMargin = 0;
            this.buttonLabel2.TextOpacity = 255;
            this.buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel2.TextUseParentText = true;
            this.buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2
            // 
            this.button2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Help;
            this.button2.DatabaseKey = "FormKioskMenu.Blank";
            this.button2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)((Velneto.RetailPlatform.Media.TextCategory.ButtonFace | Velneto.RetailPlatform.Media.TextCategory.Text)));
            this.button2.Hilighted = false;
            this.button2.IdentifierForControl = null;
            this.button2.Location = new System.Drawing.Point(256, 503);
            this.button2.Name = "button2";
            this.button2.SecureLogging = false;
            this.button2.Size = new System.Drawing.Size(128, 128);
            this.button2.StaticContentControl = false;
            this.button2.TabIndex = 27;
            this.button2.Text = "imageButton2";
            this.button2.TextAlignLocked = false;
            this.button2.TextColorKey = null;
            this.button2.TextDatabaseKey = null;
            this.button2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)((Velneto.RetailPlatform.Media.TextCategory.ButtonFace | Velneto.RetailPlatform.Media.TextCategory.Text)));
            this.button2.TextMargin = 0;
            this.button2.TextOpacity = 255;
            this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2.TextUseParentText = false;
            this.button2.Trimming = System.Drawing.StringTrimming.Word;
            this.button2.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = null;
            this.imageBox1.Location = new System.Drawing.Point(12, 92);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(246, 323);
            this.imageBox1.TabIndex = 33;
            this.imageBox1.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = null;
            this.imageBox2.Location = new System.Drawing.Point(12, 426);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(246, 323);
            this.imageBox2.TabIndex = 34;
            this.imageBox2.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // imageBox5
            // 
            this.imageBox5.DatabaseKey = "FormKioskMenu.WidePlatform";
            this.imageBox5.Location = new System.Drawing.Point(5, 82);
            this.imageBox5.Name = "imageBox5";
            this.imageBox5.Size = new System.Drawing.Size(818, 677);
            this.imageBox5.TabIndex = 40;
            // 
            // separater
            // 
            this.separater.DatabaseKey = "Common.HorizontalLine";
            this.separater.Location = new System.Drawing.Point(32, 419);
            this.separater.Name = "separater";
            this.separater.Size = new System.Drawing.Size(600, 3);
            this.separater.TabIndex = 41;
            // 
            // button1Title
            // 
            this.button1Title.DatabaseKey = null;
            this.button1Title.Font = new System.Drawing.Font("Arial", 10F);
            this.button1Title.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.button1Title.ForeColor = System.Drawing.Color.White;
            this.button1Title.IdentifierForControl = null;
            this.button1Title.Location = new System.Drawing.Point(419, 130);
            this.button1Title.Name = "button1Title";
            this.button1Title.Size = new System.Drawing.Size(387, 45);
            this.button1Title.StaticContentControl = true;
            this.button1Title.TabIndex = 42;
            this.button1Title.Text = "DescriptionTitle1";
            this.button1Title.TextAlignLocked = false;
            this.button1Title.TextColorKey = null;
            this.button1Title.TextDatabaseKey = null;
            this.button1Title.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.button1Title.TextMargin = 0;
            this.button1Title.TextOpacity = 255;
            this.button1Title.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1Title.TextUseParentText = true;
            this.button1Title.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2Title
            // 
            this.button2Title.DatabaseKey = null;
            this.button2Title.Font = new System.Drawing.Font("Arial", 10F);
            this.button2Title.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.button2Title.ForeColor = System.Drawing.Color.White;
            this.button2Title.IdentifierForControl = null;
            this.button2Title.Location = new System.Drawing.Point(419, 465);
            this.button2Title.Name = "button2Title";
            this.button2Title.Size = new System.Drawing.Size(387, 45);
            this.button2Title.StaticContentControl = true;
            this.button2Title.TabIndex = 43;
            this.button2Title.Text = "DescriptionTitle2";
            this.button2Title.TextAlignLocked = false;
            this.button2Title.TextColorKey = null;
            this.button2Title.TextDatabaseKey = null;
            this.button2Title.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.button2Title.TextMargin = 0;
            this.button2Title.TextOpacity = 255;
            this.button2Title.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2Title.TextUseParentText = true;
            this.button2Title.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button1Description1
            // 
            this.Button1Description1.DatabaseKey = null;
            this.Button1Description1.Font = new System.Drawing.Font("Arial", 10F);
            this.Button1Description1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description1.ForeColor = System.Drawing.Color.White;
            this.Button1Description1.IdentifierForControl = null;
            this.Button1Description1.Location = new System.Drawing.Point(464, 176);
            this.Button1Description1.Name = "Button1Description1";
            this.Button1Description1.Size = new System.Drawing.Size(345, 45);
            this.Button1Description1.StaticContentControl = true;
            this.Button1Description1.TabIndex = 44;
            this.Button1Description1.Text = "Description1";
            this.Button1Description1.TextAlignLocked = false;
            this.Button1Description1.TextColorKey = null;
            this.Button1Description1.TextDatabaseKey = null;
            this.Button1Description1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description1.TextMargin = 0;
            this.Button1Description1.TextOpacity = 255;
            this.Button1Description1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1Description1.TextUseParentText = true;
            this.Button1Description1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button2Description1
            // 
            this.Button2Description1.DatabaseKey = null;
            this.Button2Description1.Font = new System.Drawing.Font("Arial", 10F);
            this.Button2Description1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description1.ForeColor = System.Drawing.Color.White;
            this.Button2Description1.IdentifierForControl = null;
            this.Button2Description1.Location = new System.Drawing.Point(464, 511);
            this.Button2Description1.Name = "Button2Description1";
            this.Button2Description1.Size = new System.Drawing.Size(345, 45);
            this.Button2Description1.StaticContentControl = true;
            this.Button2Description1.TabIndex = 45;
            this.Button2Description1.Text = "Description2";
            this.Button2Description1.TextAlignLocked = false;
            this.Button2Description1.TextColorKey = null;
            this.Button2Description1.TextDatabaseKey = null;
            this.Button2Description1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description1.TextMargin = 0;
            this.Button2Description1.TextOpacity = 255;
            this.Button2Description1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button2Description1.TextUseParentText = true;
            this.Button2Description1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button1Description2
            // 
            this.Button1Description2.DatabaseKey = null;
            this.Button1Description2.Font = new System.Drawing.Font("Arial", 10F);
            this.Button1Description2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description2.ForeColor = System.Drawing.Color.White;
            this.Button1Description2.IdentifierForControl = null;
            this.Button1Description2.Location = new System.Drawing.Point(464, 221);
            this.Button1Description2.Name = "Button1Description2";
            this.Button1Description2.Size = new System.Drawing.Size(345, 45);
            this.Button1Description2.StaticContentControl = true;
            this.Button1Description2.TabIndex = 46;
            this.Button1Description2.Text = "Description1";
            this.Button1Description2.TextAlignLocked = false;
            this.Button1Description2.TextColorKey = null;
            this.Button1Description2.TextDatabaseKey = null;
            this.Button1Description2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description2.TextMargin = 0;
            this.Button1Description2.TextOpacity = 255;
            this.Button1Description2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1Description2.TextUseParentText = true;
            this.Button1Description2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button1Description3
            // 
            this.Button1Description3.DatabaseKey = null;
            this.Button1Description3.Font = new System.Drawing.Font("Arial", 10F);
            this.Button1Description3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description3.ForeColor = System.Drawing.Color.White;
            this.Button1Description3.IdentifierForControl = null;
            this.Button1Description3.Location = new System.Drawing.Point(464, 266);
            this.Button1Description3.Name = "Button1Description3";
            this.Button1Description3.Size = new System.Drawing.Size(345, 45);
            this.Button1Description3.StaticContentControl = true;
            this.Button1Description3.TabIndex = 47;
            this.Button1Description3.Text = "Description1";
            this.Button1Description3.TextAlignLocked = false;
            this.Button1Description3.TextColorKey = null;
            this.Button1Description3.TextDatabaseKey = null;
            this.Button1Description3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description3.TextMargin = 0;
            this.Button1Description3.TextOpacity = 255;
            this.Button1Description3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1Description3.TextUseParentText = true;
            this.Button1Description3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button1Description4
            // 
            this.Button1Description4.DatabaseKey = null;
            this.Button1Description4.Font = new System.Drawing.Font("Arial", 10F);
            this.Button1Description4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description4.ForeColor = System.Drawing.Color.White;
            this.Button1Description4.IdentifierForControl = null;
            this.Button1Description4.Location = new System.Drawing.Point(464, 311);
            this.Button1Description4.Name = "Button1Description4";
            this.Button1Description4.Size = new System.Drawing.Size(355, 45);
            this.Button1Description4.StaticContentControl = true;
            this.Button1Description4.TabIndex = 48;
            this.Button1Description4.Text = "Description1";
            this.Button1Description4.TextAlignLocked = false;
            this.Button1Description4.TextColorKey = null;
            this.Button1Description4.TextDatabaseKey = null;
            this.Button1Description4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description4.TextMargin = 0;
            this.Button1Description4.TextOpacity = 255;
            this.Button1Description4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1Description4.TextUseParentText = true;
            this.Button1Description4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button1Description5
            // 
            this.Button1Description5.DatabaseKey = null;
            this.Button1Description5.Font = new System.Drawing.Font("Arial", 10F);
            this.Button1Description5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description5.ForeColor = System.Drawing.Color.White;
            this.Button1Description5.IdentifierForControl = null;
            this.Button1Description5.Location = new System.Drawing.Point(464, 356);
            this.Button1Description5.Name = "Button1Description5";
            this.Button1Description5.Size = new System.Drawing.Size(345, 45);
            this.Button1Description5.StaticContentControl = true;
            this.Button1Description5.TabIndex = 49;
            this.Button1Description5.Text = "Description1";
            this.Button1Description5.TextAlignLocked = false;
            this.Button1Description5.TextColorKey = null;
            this.Button1Description5.TextDatabaseKey = null;
            this.Button1Description5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button1Description5.TextMargin = 0;
            this.Button1Description5.TextOpacity = 255;
            this.Button1Description5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1Description5.TextUseParentText = true;
            this.Button1Description5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button2Description2
            // 
            this.Button2Description2.DatabaseKey = null;
            this.Button2Description2.Font = new System.Drawing.Font("Arial", 10F);
            this.Button2Description2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description2.ForeColor = System.Drawing.Color.White;
            this.Button2Description2.IdentifierForControl = null;
            this.Button2Description2.Location = new System.Drawing.Point(464, 556);
            this.Button2Description2.Name = "Button2Description2";
            this.Button2Description2.Size = new System.Drawing.Size(345, 45);
            this.Button2Description2.StaticContentControl = true;
            this.Button2Description2.TabIndex = 50;
            this.Button2Description2.Text = "Description2";
            this.Button2Description2.TextAlignLocked = false;
            this.Button2Description2.TextColorKey = null;
            this.Button2Description2.TextDatabaseKey = null;
            this.Button2Description2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description2.TextMargin = 0;
            this.Button2Description2.TextOpacity = 255;
            this.Button2Description2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button2Description2.TextUseParentText = true;
            this.Button2Description2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button2Description3
            // 
            this.Button2Description3.DatabaseKey = null;
            this.Button2Description3.Font = new System.Drawing.Font("Arial", 10F);
            this.Button2Description3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description3.ForeColor = System.Drawing.Color.White;
            this.Button2Description3.IdentifierForControl = null;
            this.Button2Description3.Location = new System.Drawing.Point(464, 601);
            this.Button2Description3.Name = "Button2Description3";
            this.Button2Description3.Size = new System.Drawing.Size(345, 45);
            this.Button2Description3.StaticContentControl = true;
            this.Button2Description3.TabIndex = 51;
            this.Button2Description3.Text = "Description2";
            this.Button2Description3.TextAlignLocked = false;
            this.Button2Description3.TextColorKey = null;
            this.Button2Description3.TextDatabaseKey = null;
            this.Button2Description3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description3.TextMargin = 0;
            this.Button2Description3.TextOpacity = 255;
            this.Button2Description3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button2Description3.TextUseParentText = true;
            this.Button2Description3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button2Description4
            // 
            this.Button2Description4.DatabaseKey = null;
            this.Button2Description4.Font = new System.Drawing.Font("Arial", 10F);
            this.Button2Description4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description4.ForeColor = System.Drawing.Color.White;
            this.Button2Description4.IdentifierForControl = null;
            this.Button2Description4.Location = new System.Drawing.Point(464, 646);
            this.Button2Description4.Name = "Button2Description4";
            this.Button2Description4.Size = new System.Drawing.Size(345, 45);
            this.Button2Description4.StaticContentControl = true;
            this.Button2Description4.TabIndex = 52;
            this.Button2Description4.Text = "Description2";
            this.Button2Description4.TextAlignLocked = false;
            this.Button2Description4.TextColorKey = null;
            this.Button2Description4.TextDatabaseKey = null;
            this.Button2Description4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description4.TextMargin = 0;
            this.Button2Description4.TextOpacity = 255;
            this.Button2Description4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button2Description4.TextUseParentText = true;
            this.Button2Description4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button2Description5
            // 
            this.Button2Description5.DatabaseKey = null;
            this.Button2Description5.Font = new System.Drawing.Font("Arial", 10F);
            this.Button2Description5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description5.ForeColor = System.Drawing.Color.White;
            this.Button2Description5.IdentifierForControl = null;
            this.Button2Description5.Location = new System.Drawing.Point(464, 691);
            this.Button2Description5.Name = "Button2Description5";
            this.Button2Description5.Size = new System.Drawing.Size(345, 45);
            this.Button2Description5.StaticContentControl = true;
            this.Button2Description5.TabIndex = 53;
            this.Button2Description5.Text = "Description2";
            this.Button2Description5.TextAlignLocked = false;
            this.Button2Description5.TextColorKey = null;
            this.Button2Description5.TextDatabaseKey = null;
            this.Button2Description5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WizardPromotion;
            this.Button2Description5.TextMargin = 0;
            this.Button2Description5.TextOpacity = 255;
            this.Button2Description5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button2Description5.TextUseParentText = true;
            this.Button2Description5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button1Dash1
            // 
            this.button1Dash1.DatabaseKey = null;
            this.button1Dash1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1Dash1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash1.ForeColor = System.Drawing.Color.White;
            this.button1Dash1.IdentifierForControl = null;
            this.button1Dash1.Location = new System.Drawing.Point(440, 160);
            this.button1Dash1.Name = "button1Dash1";
            this.button1Dash1.Size = new System.Drawing.Size(12, 45);
            this.button1Dash1.StaticContentControl = true;
            this.button1Dash1.TabIndex = 54;
            this.button1Dash1.Text = ".";
            this.button1Dash1.TextAlignLocked = false;
            this.button1Dash1.TextColorKey = null;
            this.button1Dash1.TextDatabaseKey = null;
            this.button1Dash1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash1.TextMargin = 0;
            this.button1Dash1.TextOpacity = 255;
            this.button1Dash1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1Dash1.TextUseParentText = true;
            this.button1Dash1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button1Dash2
            // 
            this.button1Dash2.DatabaseKey = null;
            this.button1Dash2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1Dash2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash2.ForeColor = System.Drawing.Color.White;
            this.button1Dash2.IdentifierForControl = null;
            this.button1Dash2.Location = new System.Drawing.Point(440, 205);
            this.button1Dash2.Name = "button1Dash2";
            this.button1Dash2.Size = new System.Drawing.Size(12, 45);
            this.button1Dash2.StaticContentControl = true;
            this.button1Dash2.TabIndex = 55;
            this.button1Dash2.Text = ".";
            this.button1Dash2.TextAlignLocked = false;
            this.button1Dash2.TextColorKey = null;
            this.button1Dash2.TextDatabaseKey = null;
            this.button1Dash2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash2.TextMargin = 0;
            this.button1Dash2.TextOpacity = 255;
            this.button1Dash2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1Dash2.TextUseParentText = true;
            this.button1Dash2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button1Dash3
            // 
            this.button1Dash3.DatabaseKey = null;
            this.button1Dash3.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1Dash3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash3.ForeColor = System.Drawing.Color.White;
            this.button1Dash3.IdentifierForControl = null;
            this.button1Dash3.Location = new System.Drawing.Point(440, 250);
            this.button1Dash3.Name = "button1Dash3";
            this.button1Dash3.Size = new System.Drawing.Size(12, 45);
            this.button1Dash3.StaticContentControl = true;
            this.button1Dash3.TabIndex = 56;
            this.button1Dash3.Text = ".";
            this.button1Dash3.TextAlignLocked = false;
            this.button1Dash3.TextColorKey = null;
            this.button1Dash3.TextDatabaseKey = null;
            this.button1Dash3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash3.TextMargin = 0;
            this.button1Dash3.TextOpacity = 255;
            this.button1Dash3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1Dash3.TextUseParentText = true;
            this.button1Dash3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button1Dash4
            // 
            this.button1Dash4.DatabaseKey = null;
            this.button1Dash4.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1Dash4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash4.ForeColor = System.Drawing.Color.White;
            this.button1Dash4.IdentifierForControl = null;
            this.button1Dash4.Location = new System.Drawing.Point(440, 295);
            this.button1Dash4.Name = "button1Dash4";
            this.button1Dash4.Size = new System.Drawing.Size(12, 45);
            this.button1Dash4.StaticContentControl = true;
            this.button1Dash4.TabIndex = 57;
            this.button1Dash4.Text = ".";
            this.button1Dash4.TextAlignLocked = false;
            this.button1Dash4.TextColorKey = null;
            this.button1Dash4.TextDatabaseKey = null;
            this.button1Dash4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash4.TextMargin = 0;
            this.button1Dash4.TextOpacity = 255;
            this.button1Dash4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1Dash4.TextUseParentText = true;
            this.button1Dash4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button1Dash5
            // 
            this.button1Dash5.DatabaseKey = null;
            this.button1Dash5.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1Dash5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash5.ForeColor = System.Drawing.Color.White;
            this.button1Dash5.IdentifierForControl = null;
            this.button1Dash5.Location = new System.Drawing.Point(440, 340);
            this.button1Dash5.Name = "button1Dash5";
            this.button1Dash5.Size = new System.Drawing.Size(12, 45);
            this.button1Dash5.StaticContentControl = true;
            this.button1Dash5.TabIndex = 58;
            this.button1Dash5.Text = ".";
            this.button1Dash5.TextAlignLocked = false;
            this.button1Dash5.TextColorKey = null;
            this.button1Dash5.TextDatabaseKey = null;
            this.button1Dash5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button1Dash5.TextMargin = 0;
            this.button1Dash5.TextOpacity = 255;
            this.button1Dash5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1Dash5.TextUseParentText = true;
            this.button1Dash5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2Dash1
            // 
            this.button2Dash1.DatabaseKey = null;
            this.button2Dash1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2Dash1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash1.ForeColor = System.Drawing.Color.White;
            this.button2Dash1.IdentifierForControl = null;
            this.button2Dash1.Location = new System.Drawing.Point(440, 495);
            this.button2Dash1.Name = "button2Dash1";
            this.button2Dash1.Size = new System.Drawing.Size(12, 45);
            this.button2Dash1.StaticContentControl = true;
            this.button2Dash1.TabIndex = 59;
            this.button2Dash1.Text = ".";
            this.button2Dash1.TextAlignLocked = false;
            this.button2Dash1.TextColorKey = null;
            this.button2Dash1.TextDatabaseKey = null;
            this.button2Dash1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash1.TextMargin = 0;
            this.button2Dash1.TextOpacity = 255;
            this.button2Dash1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2Dash1.TextUseParentText = true;
            this.button2Dash1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2Dash2
            // 
            this.button2Dash2.DatabaseKey = null;
            this.button2Dash2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2Dash2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash2.ForeColor = System.Drawing.Color.White;
            this.button2Dash2.IdentifierForControl = null;
            this.button2Dash2.Location = new System.Drawing.Point(440, 540);
            this.button2Dash2.Name = "button2Dash2";
            this.button2Dash2.Size = new System.Drawing.Size(12, 45);
            this.button2Dash2.StaticContentControl = true;
            this.button2Dash2.TabIndex = 60;
            this.button2Dash2.Text = ".";
            this.button2Dash2.TextAlignLocked = false;
            this.button2Dash2.TextColorKey = null;
            this.button2Dash2.TextDatabaseKey = null;
            this.button2Dash2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash2.TextMargin = 0;
            this.button2Dash2.TextOpacity = 255;
            this.button2Dash2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2Dash2.TextUseParentText = true;
            this.button2Dash2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2Dash3
            // 
            this.button2Dash3.DatabaseKey = null;
            this.button2Dash3.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2Dash3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash3.ForeColor = System.Drawing.Color.White;
            this.button2Dash3.IdentifierForControl = null;
            this.button2Dash3.Location = new System.Drawing.Point(440, 585);
            this.button2Dash3.Name = "button2Dash3";
            this.button2Dash3.Size = new System.Drawing.Size(12, 45);
            this.button2Dash3.StaticContentControl = true;
            this.button2Dash3.TabIndex = 61;
            this.button2Dash3.Text = ".";
            this.button2Dash3.TextAlignLocked = false;
            this.button2Dash3.TextColorKey = null;
            this.button2Dash3.TextDatabaseKey = null;
            this.button2Dash3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash3.TextMargin = 0;
            this.button2Dash3.TextOpacity = 255;
            this.button2Dash3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2Dash3.TextUseParentText = true;
            this.button2Dash3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2Dash4
            // 
            this.button2Dash4.DatabaseKey = null;
            this.button2Dash4.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2Dash4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash4.ForeColor = System.Drawing.Color.White;
            this.button2Dash4.IdentifierForControl = null;
            this.button2Dash4.Location = new System.Drawing.Point(440, 630);
            this.button2Dash4.Name = "button2Dash4";
            this.button2Dash4.Size = new System.Drawing.Size(12, 45);
            this.button2Dash4.StaticContentControl = true;
            this.button2Dash4.TabIndex = 62;
            this.button2Dash4.Text = ".";
            this.button2Dash4.TextAlignLocked = false;
            this.button2Dash4.TextColorKey = null;
            this.button2Dash4.TextDatabaseKey = null;
            this.button2Dash4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash4.TextMargin = 0;
            this.button2Dash4.TextOpacity = 255;
            this.button2Dash4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2Dash4.TextUseParentText = true;
            this.button2Dash4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2Dash5
            // 
            this.button2Dash5.DatabaseKey = null;
            this.button2Dash5.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2Dash5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash5.ForeColor = System.Drawing.Color.White;
            this.button2Dash5.IdentifierForControl = null;
            this.button2Dash5.Location = new System.Drawing.Point(440, 675);
            this.button2Dash5.Name = "button2Dash5";
            this.button2Dash5.Size = new System.Drawing.Size(12, 45);
            this.button2Dash5.StaticContentControl = true;
            this.button2Dash5.TabIndex = 63;
            this.button2Dash5.Text = ".";
            this.button2Dash5.TextAlignLocked = false;
            this.button2Dash5.TextColorKey = null;
            this.button2Dash5.TextDatabaseKey = null;
            this.button2Dash5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.button2Dash5.TextMargin = 0;
            this.button2Dash5.TextOpacity = 255;
            this.button2Dash5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2Dash5.TextUseParentText = true;
            this.button2Dash5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "Common.HorizontalLine";
            this.imageBox3.Location = new System.Drawing.Point(632, 419);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(162, 3);
            this.imageBox3.TabIndex = 64;
            // 
            // currentOrderIndicator
            // 
            this.currentOrderIndicator.LocalizedCoordsLanguage = "";
            this.currentOrderIndicator.Location = new System.Drawing.Point(820, 240);
            this.currentOrderIndicator.Name = "currentOrderIndicator";
            this.currentOrderIndicator.Size = new System.Drawing.Size(204, 230);
            this.currentOrderIndicator.TabIndex = 39;
            // 
            // FormKioskTwoUpWithDescriptonMenu
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.button2Dash5);
            this.Controls.Add(this.button2Dash4);
            this.Controls.Add(this.button2Dash3);
            this.Controls.Add(this.button2Dash2);
            this.Controls.Add(this.button2Dash1);
            this.Controls.Add(this.button1Dash5);
            this.Controls.Add(this.button1Dash4);
            this.Controls.Add(this.button1Dash3);
            this.Controls.Add(this.button1Dash2);
            this.Controls.Add(this.button1Dash1);
            this.Controls.Add(this.Button2Description5);
            this.Controls.Add(this.Button2Description4);
            this.Controls.Add(this.Button2Description3);
            this.Controls.Add(this.Button2Description2);
            this.Controls.Add(this.Button1Description5);
            this.Controls.Add(this.Button1Description4);
            this.Controls.Add(this.Button1Description3);
            this.Controls.Add(this.Button1Description2);
            this.Controls.Add(this.Button2Description1);
            this.Controls.Add(this.Button1Description1);
            this.Controls.Add(this.button2Title);
            this.Controls.Add(this.button1Title);
            this.Controls.Add(this.separater);
            this.Controls.Add(this.buttonLabel2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.buttonLabel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.imageBox5);
            this.Controls.Add(this.currentOrderIndicator);
            this.MessageTextKey = "FormKioskTwoUpWithDescriptonMenu.Message";
            this.Name = "FormKioskTwoUpWithDescriptonMenu";
            this.ShowInTaskbar = false;
            this.Text = "FormKioskTwoUpWithDescriptonMenu";
            this.Controls.SetChildIndex(this.currentOrderIndicator, 0);
            this.Controls.SetChildIndex(this.imageBox5, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.buttonLabel1, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.Controls.SetChildIndex(this.buttonLabel2, 0);
            this.Controls.SetChildIndex(this.separater, 0);
            this.Controls.SetChildIndex(this.button1Title, 0);
            this.Controls.SetChildIndex(this.button2Title, 0);
            this.Controls.SetChildIndex(this.Button1Description1, 0);
            this.Controls.SetChildIndex(this.Button2Description1, 0);
            this.Controls.SetChildIndex(this.Button1Description2, 0);
            this.Controls.SetChildIndex(this.Button1Description3, 0);
            this.Controls.SetChildIndex(this.Button1Description4, 0);
            this.Controls.SetChildIndex(this.Button1Description5, 0);
            this.Controls.SetChildIndex(this.Button2Description2, 0);
            this.Controls.SetChildIndex(this.Button2Description3, 0);
            this.Controls.SetChildIndex(this.Button2Description4, 0);
            this.Controls.SetChildIndex(this.Button2Description5, 0);
            this.Controls.SetChildIndex(this.button1Dash1, 0);
            this.Controls.SetChildIndex(this.button1Dash2, 0);
            this.Controls.SetChildIndex(this.button1Dash3, 0);
            this.Controls.SetChildIndex(this.button1Dash4, 0);
            this.Controls.SetChildIndex(this.button1Dash5, 0);
            this.Controls.SetChildIndex(this.button2Dash1, 0);
            this.Controls.SetChildIndex(this.button2Dash2, 0);
            this.Controls.SetChildIndex(this.button2Dash3, 0);
            this.Controls.SetChildIndex(this.button2Dash4, 0);
            this.Controls.SetChildIndex(this.button2Dash5, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code
		
		#region IKioskViewTransition implementation
		/// <summary>
		/// IKioskViewTransition implementation
		/// </summary>
		// Initialize for displaying and navigating an (optionally small) menu
		public void KioskViewActivated()
		{
		    // The mode is stored before EnteringForm and SetupCurrentOrderIndicator, because both
		    // read MoreShoppingMode and would otherwise see the previous activation's value.
		    MoreShoppingMode = MyController.IsMoreShopping();
			MyController.EnteringForm(_menuName, MoreShoppingMode);
			SetupCurrentOrderIndicator();
			DisplayMenu();
			PlayAudio();
		}
#endregion 

		private void menuButton_Click(object sender, System.EventArgs e)
		{
			// Tag holds the boxed item index that SetupMenuButton set. An item's button and
			// picture share this handler and the same index, so either click reports the same
			// item.
			int index = (int)((Control)sender).Tag;
			// A true result triggers a redraw, because the press may have changed the item count
			// or keys the controller returns.
			if (MyController.MenuButtonPressed(index))
				DisplayMenu();	// Button index could be interpreted as post-play step if
								// menu consists of just a single item - we'll need to update the menu.
		}

		public override bool QueueManagerButtonVisible { get { return true; } }
		public override bool QueueManagerButtonVisibleWhenIdle { get { return true; } }
		public override void HandleTimeout()
		{
		    // In more-shopping mode the base form handles the timeout. Otherwise the controller
		    // handles it only if it implements IKioskTimeoutHandler; if not, the timeout is
		    // ignored.
		    if (MoreShoppingMode)
		        base.HandleTimeout();
		    else if (Controller is IKioskTimeoutHandler)
		        (Controller as IKioskTimeoutHandler).HandleTimeout();
		}

		public override void HandlePrevious()
		{
			// The controller's bool result is discarded.
			MyController.PreviousClicked();
		}
		public override bool HandleStartOver()
		{
			MyController.StartOverClicked();
			// Reports start-over as handled whatever StartOverClicked returns.
			return true;
		}

		private void DisplayMenu()
		{		
			// Just use the Controller to determine the number of buttons that should be visible
			// and what each button does and what it should look like
			MessageTextKey = MyController.MenuInstructionsKey;

			// Items below the count are filled and shown, and the rest are hidden. A count of 1
			// sets up item 0 and hides item 1; a count of 0 hides both. The loop bound of 2 caps
			// larger counts.
			int itemCount = MyController.MenuItemCount;

			// We need to account for three possible item counts
			for (int i = 0; i < 2; i++)
			{
				if (i < itemCount)
					SetupMenuButton(i);
				else
					ShowMenuButton(i, false);
			}
		}

		/// <summary>
		/// Get values form controller for menu item at specified index to set up
		/// an active button for the specified menu item.
		/// </summary>
		private void SetupMenuButton(int index)
		{
			_buttons[index].DatabaseKey = MyController.ButtonDatabaseKey(index);
			_labels[index].TextDatabaseKey = MyController.LabelDatabaseKey(index);
			_images[index].DatabaseKey = MyController.ImageDatabaseKey(index);

			// Both clickable controls get the index so menuButton_Click can recover it. Hidden
			// items keep any Tag from an earlier setup.
			_buttons[index].Tag = index;
			_images[index].Tag = index;
            _descriptionTitle[index].TextDatabaseKey = MyController.DescriptionTitleDatabaseKey(index);
			for(int i = 0; i < 5;  i++)
			{
				_description[index*5+i].TextDatabaseKey = MyController.DescriptionDatabaseKey(index, i);
			    // A null or empty key hides the line and its bullet. Otherwise both are set
			    // visible explicitly, since an earlier DisplayMenu or ShowMenuButton(false) may
			    // have hidden them.
			    if (_description[index*5 + i].TextDatabaseKey == null ||
			        _description[index*5 + i].TextDatabaseKey.Length <= 0)
			    {
			        _description[index*5 + i].Visible = false;
			        _descriptionBullets[index*5 + i].Visible = false;
                }
			    else
			    {
                    _description[index * 5 + i].Visible = true;
                    _descriptionBullets[index * 5 + i].Visible = true;			        
			    }

			}
			// This shows the button, label, picture and title but leaves each description line's
			// visibility as decided in the loop above.
			ShowMenuButton(index, true);
		}

		/// <summary>
		/// Show or hide a menu button
		/// </summary>
		/// <param name="index">Zero-based index of button</param>
		/// <param name="show">If true, make the menu button visible</param>
		private void ShowMenuButton(int index, bool show)
		{ 
			_buttons[index].Visible = show;
			_labels[index].Visible = show;
			_images[index].Visible = show;
			_descriptionTitle[index].Visible = show;
			// Hiding clears all five lines and bullets of the item. Showing leaves them untouched,
			// because SetupMenuButton sets them per line before it calls this.
			if (!show)
			{
				for (int i = 0; i < 5; i++)
				{
					_description[index*5 + i].Visible = false;
					_descriptionBullets[index*5 + i].Visible = false;
				}
			}
		}

		/// <summary>
		/// Indicator of which mode we're in.
		/// </summary>
		private bool MoreShoppingMode
		{
			get { return _moreShoppingMode; }
			set { _moreShoppingMode = value; }
		}

		/// <summary>
		/// Set up the main indicator that tells whether there is a current order
		/// (and what's in it) when we're in the "More Shoppings" mode.
		/// </summary>
		private void SetupCurrentOrderIndicator()
		{
			string currentOrderMessage = MyController.CurrentOrderMessage;
			// The indicator appears only in more-shopping mode with a non-null message; an empty
			// string still shows it. In any other case it is hidden, so a message left from a
			// previous activation does not stay on screen.
			if (MoreShoppingMode && currentOrderMessage != null)
			{
				currentOrderIndicator.Visible = true;
				currentOrderIndicator.Message = currentOrderMessage;
			}
			else
			{
				currentOrderIndicator.Visible = false;
			}
		}
	}
}
