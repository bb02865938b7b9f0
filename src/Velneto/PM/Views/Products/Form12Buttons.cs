/*
 * A paged kiosk selection screen fills twelve fixed image buttons and their labels from a
 * controller, which supplies the item count and the content keys for each item. On activation the
 * controller is told the form is entering, the count is read and paging restarts at item zero.
 * DisplayButtons maps slot i to item i + indexOfFirstButton and hides any slot past the count. The
 * arrow handlers shift that offset by one page and then refresh the arrows. A click turns a slot
 * back into an absolute item index for the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Logger = Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Products {
	/// <summary>
	/// Workflow form showing up to twelve selection buttons per page.
	/// </summary>
	public class Form12Buttons : FormGenericWorkflow2, IKioskViewTransition {
		private System.ComponentModel.Container components = null;

		// Declare the buttons.
		private ImageButton button1;
		private ImageButton button2;
		private ImageButton button3;
		private ImageButton button4;
		private ImageButton button5;
		private ImageButton button6;
		private ImageButton button7;
		private ImageButton button8;
		private ImageButton button9;
		private ImageButton button10;
		private ImageButton button11;
		private ImageButton button12;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton prevButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextButton; 
		private TransparentLabel buttonLabel1;
		private TransparentLabel buttonLabel2;
		private TransparentLabel buttonLabel3;
		private TransparentLabel buttonLabel4;
		private TransparentLabel buttonLabel5;
		private TransparentLabel buttonLabel6;
		private TransparentLabel buttonLabel7;
		private TransparentLabel buttonLabel8;
		private TransparentLabel buttonLabel9;
		private TransparentLabel buttonLabel10;
		private TransparentLabel buttonLabel11;
		private TransparentLabel buttonLabel12;

		protected ImageBox arrowPlatform;
		protected ImageButton[] _buttons;
		protected TransparentLabel[] _labels; 
		/// <summary>
		/// The page size, and also the step used by the next and previous arrows.
		/// </summary>
		private int numberOfButtons = 12; // Set since max 12 buttons on each page.
		private int buttonCount; // Varies.
		/// <summary>
		/// The absolute item index shown in slot 0. It starts at 0 and only moves in steps of
		/// numberOfButtons, so it is always a whole page boundary.
		/// </summary>
		private int indexOfFirstButton;

 

		protected LoggingHelper _logger;

		bool m_PageWrappingEnabled = false;
		

		/// <summary>
		/// When no Controller is set in DebugMode, this creates one DummyController on first use
		/// and reuses it. Otherwise the `as` cast yields null if the controller does not implement
		/// IController.
		/// </summary>
		private IController MyController
		{
			get
			{
				if ((Controller == null) && DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}

					return _dummy;
				}
				return Controller as IController;
			}
		}

		/// <summary>
		/// Every index the form passes here is an absolute item index (slot plus page offset), not
		/// a slot number.
		/// </summary>
		public interface IController {

			void EnteringForm();
			void ButtonSelected(int index);
			string LabelDatabaseKey(int index);
			string ButtonDatabaseKey(int index);
			int ButtonCount { get;}
		}

		public class DummyController : KioskFormController,IController {
			public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator):base(navigator)
			{
			}

			public void EnteringForm(){}

			public void ButtonSelected(int index){}

			public string LabelDatabaseKey( int index )
			{
				return "4X6";
			}

			public string ButtonDatabaseKey( int index )
			{
				return "4X6";
			}

			public int ButtonCount
			{
				// With 13 items the first page is full and a second page shows a single button in
				// slot 0.
				get { return 13; }
			}
		}

		private DummyController _dummy;

		public Form12Buttons(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("Form12Buttons");

			// Slot i pairs _buttons[i] with _labels[i]. Array order, not control names, decides
			// which grid position shows which item.
			_buttons = new ImageButton[] {button1, button2, button3,
				button4, button5, button6, button7, button8, button9,
				button10, button11, button12};

			_labels = new TransparentLabel[] {buttonLabel1, buttonLabel2, buttonLabel3,
				buttonLabel4, buttonLabel5, buttonLabel6, buttonLabel7, buttonLabel8, buttonLabel9,
				buttonLabel10, buttonLabel11, buttonLabel12};
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components are disposed only on an explicit dispose, not from the finalizer
			// path.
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
			this.button1 = new ImageButton();
			this.button2 = new ImageButton();
			this.button3 = new ImageButton();
			this.button4 = new ImageButton();
			this.button5 = new ImageButton();
			this.button6 = new ImageButton();
			this.button7 = new ImageButton();
			this.button8 = new ImageButton();
			this.button9 = new ImageButton();
			this.button10 = new ImageButton();
			this.button11 = new ImageButton();
			this.button12 = new ImageButton();
			this.arrowPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.prevButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.nextButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();

			this.buttonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel9 =new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();;
			this.buttonLabel10 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel11 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel12 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();

			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button1.DatabaseKey = "FormKioskMenu.Blank";
			this.button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button1.Hilighted = false;
			this.button1.IdentifierForControl = null;
			this.button1.Location = new System.Drawing.Point(50, 98);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(128, 128);
			this.button1.StaticContentControl = false;
			this.button1.TabIndex = 13;
			this.button1.Text = "imageButton1";
			this.button1.TextAlignLocked = false;
			this.button1.TextColorKey = null;
			this.button1.TextDatabaseKey = null;
			this.button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button1.TextMargin = 0;
			this.button1.TextOpacity = ((byte)(255));
			this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button1.TextUseParentText = false;
			this.button1.Trimming = System.Drawing.StringTrimming.Word;
			this.button1.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button2
			// 
			this.button2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button2.DatabaseKey = "FormKioskMenu.Blank";
			this.button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button2.Hilighted = false;
			this.button2.IdentifierForControl = null;
			this.button2.Location = new System.Drawing.Point(250, 98);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(128, 128);
			this.button2.StaticContentControl = false;
			this.button2.TabIndex = 14;
			this.button2.Text = "imageButton1";
			this.button2.TextAlignLocked = false;
			this.button2.TextColorKey = null;
			this.button2.TextDatabaseKey = null;
			this.button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button2.TextMargin = 0;
			this.button2.TextOpacity = ((byte)(255));
			this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button2.TextUseParentText = false;
			this.button2.Trimming = System.Drawing.StringTrimming.Word;
			this.button2.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button3
			// 
			this.button3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button3.DatabaseKey = "FormKioskMenu.Blank";
			this.button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button3.Hilighted = false;
			this.button3.IdentifierForControl = null;
			this.button3.Location = new System.Drawing.Point(450, 98);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(128, 128);
			this.button3.StaticContentControl = false;
			this.button3.TabIndex = 15;
			this.button3.Text = "imageButton2";
			this.button3.TextAlignLocked = false;
			this.button3.TextColorKey = null;
			this.button3.TextDatabaseKey = null;
			this.button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button3.TextMargin = 0;
			this.button3.TextOpacity = ((byte)(255));
			this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button3.TextUseParentText = false;
			this.button3.Trimming = System.Drawing.StringTrimming.Word;
			this.button3.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button4
			// 
			this.button4.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button4.DatabaseKey = "FormKioskMenu.Blank";
			this.button4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button4.Hilighted = false;
			this.button4.IdentifierForControl = null;
			this.button4.Location = new System.Drawing.Point(650, 98);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(128, 128);
			this.button4.StaticContentControl = false;
			this.button4.TabIndex = 16;
			this.button4.Text = "imageButton3";
			this.button4.TextAlignLocked = false;
			this.button4.TextColorKey = null;
			this.button4.TextDatabaseKey = null;
			this.button4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button4.TextMargin = 0;
			this.button4.TextOpacity = ((byte)(255));
			this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button4.TextUseParentText = false;
			this.button4.Trimming = System.Drawing.StringTrimming.Word;
			this.button4.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button5
			// 
			this.button5.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button5.DatabaseKey = "FormKioskMenu.Blank";
			this.button5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button5.Hilighted = false;
			this.button5.IdentifierForControl = null;
			this.button5.Location = new System.Drawing.Point(50, 295);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(128, 128);
			this.button5.StaticContentControl = false;
			this.button5.TabIndex = 17;
			this.button5.Text = "imageButton4";
			this.button5.TextAlignLocked = false;
			this.button5.TextColorKey = null;
			this.button5.TextDatabaseKey = null;
			this.button5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button5.TextMargin = 0;
			this.button5.TextOpacity = ((byte)(255));
			this.button5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button5.TextUseParentText = false;
			this.button5.Trimming = System.Drawing.StringTrimming.Word;
			this.button5.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button6
			// 
			this.button6.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button6.DatabaseKey = "FormKioskMenu.Blank";
			this.button6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button6.Hilighted = false;
			this.button6.IdentifierForControl = null;
			this.button6.Location = new System.Drawing.Point(250, 295);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(128, 128);
			this.button6.StaticContentControl = false;
			this.button6.TabIndex = 18;
			this.button6.Text = "imageButton5";
			this.button6.TextAlignLocked = false;
			this.button6.TextColorKey = null;
			this.button6.TextDatabaseKey = null;
			this.button6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button6.TextMargin = 0;
			this.button6.TextOpacity = ((byte)(255));
			this.button6.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button6.TextUseParentText = false;
			this.button6.Trimming = System.Drawing.StringTrimming.Word;
			this.button6.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button7
			// 
			this.button7.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button7.DatabaseKey = "FormKioskMenu.Blank";
			this.button7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button7.Hilighted = false;
			this.button7.IdentifierForControl = null;
			this.button7.Location = new System.Drawing.Point(450, 295);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(128, 128);
			this.button7.StaticContentControl = false;
			this.button7.TabIndex = 19;
			this.button7.Text = "imageButton6";
			this.button7.TextAlignLocked = false;
			this.button7.TextColorKey = null;
			this.button7.TextDatabaseKey = null;
			this.button7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button7.TextMargin = 0;
			this.button7.TextOpacity = ((byte)(255));
			this.button7.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button7.TextUseParentText = false;
			this.button7.Trimming = System.Drawing.StringTrimming.Word;
			this.button7.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button8
			// 
			this.button8.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button8.DatabaseKey = "FormKioskMenu.Blank";
			this.button8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button8.Hilighted = false;
			this.button8.IdentifierForControl = null;
			this.button8.Location = new System.Drawing.Point(650, 295);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(128, 128);
			this.button8.StaticContentControl = false;
			this.button8.TabIndex = 20;
			this.button8.Text = "imageButton7";
			this.button8.TextAlignLocked = false;
			this.button8.TextColorKey = null;
			this.button8.TextDatabaseKey = null;
			this.button8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button8.TextMargin = 0;
			this.button8.TextOpacity = ((byte)(255));
			this.button8.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button8.TextUseParentText = false;
			this.button8.Trimming = System.Drawing.StringTrimming.Word;
			this.button8.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button9
			// 
			this.button9.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button9.DatabaseKey = "FormKioskMenu.Blank";
			this.button9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button9.Hilighted = false;
			this.button9.IdentifierForControl = null;
			this.button9.Location = new System.Drawing.Point(50, 493);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(128, 128);
			this.button9.StaticContentControl = false;
			this.button9.TabIndex = 21;
			this.button9.Text = "imageButton8";
			this.button9.TextAlignLocked = false;
			this.button9.TextColorKey = null;
			this.button9.TextDatabaseKey = null;
			this.button9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button9.TextMargin = 0;
			this.button9.TextOpacity = ((byte)(255));
			this.button9.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button9.TextUseParentText = false;
			this.button9.Trimming = System.Drawing.StringTrimming.Word;
			this.button9.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button10
			// 
			this.button10.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button10.DatabaseKey = "FormKioskMenu.Blank";
			this.button10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button10.Hilighted = false;
			this.button10.IdentifierForControl = null;
			this.button10.Location = new System.Drawing.Point(250, 493);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(128, 128);
			this.button10.StaticContentControl = false;
			this.button10.TabIndex = 22;
			this.button10.Text = "imageButton9";
			this.button10.TextAlignLocked = false;
			this.button10.TextColorKey = null;
			this.button10.TextDatabaseKey = null;
			this.button10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button10.TextMargin = 0;
			this.button10.TextOpacity = ((byte)(255));
			this.button10.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button10.TextUseParentText = false;
			this.button10.Trimming = System.Drawing.StringTrimming.Word;
			this.button10.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button11
			// 
			this.button11.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button11.DatabaseKey = "FormKioskMenu.Blank";
			this.button11.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button11.Hilighted = false;
			this.button11.IdentifierForControl = null;
			this.button11.Location = new System.Drawing.Point(450, 493);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(128, 128);
			this.button11.StaticContentControl = false;
			this.button11.TabIndex = 23;
			this.button11.Text = "imageButton10";
			this.button11.TextAlignLocked = false;
			this.button11.TextColorKey = null;
			this.button11.TextDatabaseKey = null;
			this.button11.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button11.TextMargin = 0;
			this.button11.TextOpacity = ((byte)(255));
			this.button11.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button11.TextUseParentText = false;
			this.button11.Trimming = System.Drawing.StringTrimming.Word;
			this.button11.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button12
			// 
			this.button12.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Screen;
			this.button12.DatabaseKey = "FormKioskMenu.Blank";
			this.button12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button12.Hilighted = false;
			this.button12.IdentifierForControl = null;
			this.button12.Location = new System.Drawing.Point(650, 493);
			this.button12.Name = "button12";
			this.button12.Size = new System.Drawing.Size(128, 128);
			this.button12.StaticContentControl = false;
			this.button12.TabIndex = 24;
			this.button12.Text = "imageButton11";
			this.button12.TextAlignLocked = false;
			this.button12.TextColorKey = null;
			this.button12.TextDatabaseKey = null;
			this.button12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.button12.TextMargin = 0;
			this.button12.TextOpacity = ((byte)(255));
			this.button12.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button12.TextUseParentText = false;
			this.button12.Trimming = System.Drawing.StringTrimming.Word;
			this.button12.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// prevButton
			// 
			this.prevButton.DatabaseKey = "Common.LongArrowPrev";
			this.prevButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.prevButton.Hilighted = false;
			this.prevButton.IdentifierForControl = null;
			this.prevButton.Location = new System.Drawing.Point(300, 700);
			this.prevButton.Name = "prevButton";
			this.prevButton.Size = new System.Drawing.Size(76, 56);
			this.prevButton.StaticContentControl = true;
			this.prevButton.TabIndex = 24;
			this.prevButton.Text = "prevButton";
			this.prevButton.TextAlignLocked = false;
			this.prevButton.TextColorKey = null;
			this.prevButton.TextDatabaseKey = null;
			this.prevButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.prevButton.TextMargin = 0;
			this.prevButton.TextOpacity = ((byte)(255));
			this.prevButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prevButton.TextUseParentText = false;
			this.prevButton.Trimming = System.Drawing.StringTrimming.Word;
			this.prevButton.Click += new System.EventHandler(this.prevButton_click);
			// 
			// nextButton
			// 
			this.nextButton.DatabaseKey = "Common.LongArrowNext";
			this.nextButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.nextButton.Hilighted = false;
			this.nextButton.IdentifierForControl = null;
			this.nextButton.Location = new System.Drawing.Point(453, 700);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(76, 56);
			this.nextButton.StaticContentControl = true;
			this.nextButton.TabIndex = 24;
			this.nextButton.Text = "nextButton";
			this.nextButton.TextAlignLocked = false;
			this.nextButton.TextColorKey = null;
			this.nextButton.TextDatabaseKey = null;
			this.nextButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.nextButton.TextMargin = 0;
			this.nextButton.TextOpacity = ((byte)(255));
			this.nextButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.nextButton.TextUseParentText = false;
			this.nextButton.Trimming = System.Drawing.StringTrimming.Word;
			this.nextButton.Click += new System.EventHandler(this.nextButton_click);

		

			// 
			// buttonLabel1
			// 
			this.buttonLabel1.DatabaseKey = null;
			this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel1.ForeColor = System.Drawing.Color.White;
			this.buttonLabel1.IdentifierForControl = null;
			this.buttonLabel1.Location = new System.Drawing.Point(25, 229);
			this.buttonLabel1.Name = "buttonLabel1";
			this.buttonLabel1.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel1.StaticContentControl = true;
			this.buttonLabel1.TabIndex = 25;
			this.buttonLabel1.Text = "label";
			this.buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel1.TextAlignLocked = false;
			this.buttonLabel1.TextColorKey = null;
			this.buttonLabel1.TextDatabaseKey = null;
			this.buttonLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel1.TextMargin = 0;
			this.buttonLabel1.TextOpacity = ((byte)(255));
			this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel1.TextUseParentText = true;
			this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel2
			// 
			this.buttonLabel2.DatabaseKey = null;
			this.buttonLabel2.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel2.ForeColor = System.Drawing.Color.White;
			this.buttonLabel2.IdentifierForControl = null;
			this.buttonLabel2.Location = new System.Drawing.Point(225, 229);
			this.buttonLabel2.Name = "buttonLabel2";
			this.buttonLabel2.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel2.StaticContentControl = true;
			this.buttonLabel2.TabIndex = 26;
			this.buttonLabel2.Text = "label";
			this.buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel2.TextAlignLocked = false;
			this.buttonLabel2.TextColorKey = null;
			this.buttonLabel2.TextDatabaseKey = null;
			this.buttonLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel2.TextMargin = 0;
			this.buttonLabel2.TextOpacity = ((byte)(255));
			this.buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel2.TextUseParentText = true;
			this.buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel3
			// 
			this.buttonLabel3.DatabaseKey = null;
			this.buttonLabel3.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel3.ForeColor = System.Drawing.Color.White;
			this.buttonLabel3.IdentifierForControl = null;
			this.buttonLabel3.Location = new System.Drawing.Point(425, 229);
			this.buttonLabel3.Name = "buttonLabel3";
			this.buttonLabel3.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel3.StaticContentControl = true;
			this.buttonLabel3.TabIndex = 27;
			this.buttonLabel3.Text = "label";
			this.buttonLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel3.TextAlignLocked = false;
			this.buttonLabel3.TextColorKey = null;
			this.buttonLabel3.TextDatabaseKey = null;
			this.buttonLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel3.TextMargin = 0;
			this.buttonLabel3.TextOpacity = ((byte)(255));
			this.buttonLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel3.TextUseParentText = true;
			this.buttonLabel3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel4
			// 
			this.buttonLabel4.DatabaseKey = null;
			this.buttonLabel4.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel4.ForeColor = System.Drawing.Color.White;
			this.buttonLabel4.IdentifierForControl = null;
			this.buttonLabel4.Location = new System.Drawing.Point(625, 229);
			this.buttonLabel4.Name = "buttonLabel4";
			this.buttonLabel4.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel4.StaticContentControl = true;
			this.buttonLabel4.TabIndex = 28;
			this.buttonLabel4.Text = "label";
			this.buttonLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel4.TextAlignLocked = false;
			this.buttonLabel4.TextColorKey = null;
			this.buttonLabel4.TextDatabaseKey = null;
			this.buttonLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel4.TextMargin = 0;
			this.buttonLabel4.TextOpacity = ((byte)(255));
			this.buttonLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel4.TextUseParentText = true;
			this.buttonLabel4.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel5
			// 
			this.buttonLabel5.DatabaseKey = null;
			this.buttonLabel5.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel5.ForeColor = System.Drawing.Color.White;
			this.buttonLabel5.IdentifierForControl = null;
			this.buttonLabel5.Location = new System.Drawing.Point(12, 425);
			this.buttonLabel5.Name = "buttonLabel5";
			this.buttonLabel5.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel5.StaticContentControl = true;
			this.buttonLabel5.TabIndex = 29;
			this.buttonLabel5.Text = "label";
			this.buttonLabel5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel5.TextAlignLocked = false;
			this.buttonLabel5.TextColorKey = null;
			this.buttonLabel5.TextDatabaseKey = null;
			this.buttonLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel5.TextMargin = 0;
			this.buttonLabel5.TextOpacity = ((byte)(255));
			this.buttonLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel5.TextUseParentText = true;
			this.buttonLabel5.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel6
			// 
			this.buttonLabel6.DatabaseKey = null;
			this.buttonLabel6.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel6.ForeColor = System.Drawing.Color.White;
			this.buttonLabel6.IdentifierForControl = null;
			this.buttonLabel6.Location = new System.Drawing.Point(225, 425);
			this.buttonLabel6.Name = "buttonLabel6";
			this.buttonLabel6.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel6.StaticContentControl = true;
			this.buttonLabel6.TabIndex = 30;
			this.buttonLabel6.Text = "label";
			this.buttonLabel6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel6.TextAlignLocked = false;
			this.buttonLabel6.TextColorKey = null;
			this.buttonLabel6.TextDatabaseKey = null;
			this.buttonLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel6.TextMargin = 0;
			this.buttonLabel6.TextOpacity = ((byte)(255));
			this.buttonLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel6.TextUseParentText = true;
			this.buttonLabel6.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel7
			// 
			this.buttonLabel7.DatabaseKey = null;
			this.buttonLabel7.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel7.ForeColor = System.Drawing.Color.White;
			this.buttonLabel7.IdentifierForControl = null;
			this.buttonLabel7.Location = new System.Drawing.Point(425, 425);
			this.buttonLabel7.Name = "buttonLabel7";
			this.buttonLabel7.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel7.StaticContentControl = true;
			this.buttonLabel7.TabIndex = 31;
			this.buttonLabel7.Text = "label";
			this.buttonLabel7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel7.TextAlignLocked = false;
			this.buttonLabel7.TextColorKey = null;
			this.buttonLabel7.TextDatabaseKey = null;
			this.buttonLabel7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel7.TextMargin = 0;
			this.buttonLabel7.TextOpacity = ((byte)(255));
			this.buttonLabel7.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel7.TextUseParentText = true;
			this.buttonLabel7.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel8
			// 
			this.buttonLabel8.DatabaseKey = null;
			this.buttonLabel8.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel8.ForeColor = System.Drawing.Color.White;
			this.buttonLabel8.IdentifierForControl = null;
			this.buttonLabel8.Location = new System.Drawing.Point(625, 425);
			this.buttonLabel8.Name = "buttonLabel8";
			this.buttonLabel8.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel8.StaticContentControl = true;
			this.buttonLabel8.TabIndex = 32;
			this.buttonLabel8.Text = "label";
			this.buttonLabel8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel8.TextAlignLocked = false;
			this.buttonLabel8.TextColorKey = null;
			this.buttonLabel8.TextDatabaseKey = null;
			this.buttonLabel8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel8.TextMargin = 0;
			this.buttonLabel8.TextOpacity = ((byte)(255));
			this.buttonLabel8.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel8.TextUseParentText = true;
			this.buttonLabel8.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel9
			// 
			this.buttonLabel9.DatabaseKey = null;
			this.buttonLabel9.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel9.ForeColor = System.Drawing.Color.White;
			this.buttonLabel9.IdentifierForControl = null;
			this.buttonLabel9.Location = new System.Drawing.Point(25, 625);
			this.buttonLabel9.Name = "buttonLabel9";
			this.buttonLabel9.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel9.StaticContentControl = true;
			this.buttonLabel9.TabIndex = 33;
			this.buttonLabel9.Text = "label";
			this.buttonLabel9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel9.TextAlignLocked = false;
			this.buttonLabel9.TextColorKey = null;
			this.buttonLabel9.TextDatabaseKey = null;
			this.buttonLabel9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel9.TextMargin = 0;
			this.buttonLabel9.TextOpacity = ((byte)(255));
			this.buttonLabel9.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel9.TextUseParentText = true;
			this.buttonLabel9.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel10
			// 
			this.buttonLabel10.DatabaseKey = null;
			this.buttonLabel10.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel10.ForeColor = System.Drawing.Color.White;
			this.buttonLabel10.IdentifierForControl = null;
			this.buttonLabel10.Location = new System.Drawing.Point(225, 625);
			this.buttonLabel10.Name = "buttonLabel10";
			this.buttonLabel10.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel10.StaticContentControl = true;
			this.buttonLabel10.TabIndex = 34;
			this.buttonLabel10.Text = "label";
			this.buttonLabel10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel10.TextAlignLocked = false;
			this.buttonLabel10.TextColorKey = null;
			this.buttonLabel10.TextDatabaseKey = null;
			this.buttonLabel10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel10.TextMargin = 0;
			this.buttonLabel10.TextOpacity = ((byte)(255));
			this.buttonLabel10.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel10.TextUseParentText = true;
			this.buttonLabel10.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel11
			// 
			this.buttonLabel11.DatabaseKey = null;
			this.buttonLabel11.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel11.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel11.ForeColor = System.Drawing.Color.White;
			this.buttonLabel11.IdentifierForControl = null;
			this.buttonLabel11.Location = new System.Drawing.Point(425, 625);
			this.buttonLabel11.Name = "buttonLabel11";
			this.buttonLabel11.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel11.StaticContentControl = true;
			this.buttonLabel11.TabIndex = 35;
			this.buttonLabel11.Text = "label";
			this.buttonLabel11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel11.TextAlignLocked = false;
			this.buttonLabel11.TextColorKey = null;
			this.buttonLabel11.TextDatabaseKey = null;
			this.buttonLabel11.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel11.TextMargin = 0;
			this.buttonLabel11.TextOpacity = ((byte)(255));
			this.buttonLabel11.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel11.TextUseParentText = true;
			this.buttonLabel11.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonLabel12
			// 
			this.buttonLabel12.DatabaseKey = null;
			this.buttonLabel12.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel12.ForeColor = System.Drawing.Color.White;
			this.buttonLabel12.IdentifierForControl = null;
			this.buttonLabel12.Location = new System.Drawing.Point(625, 625);
			this.buttonLabel12.Name = "buttonLabel12";
			this.buttonLabel12.Size = new System.Drawing.Size(175, 60);
			this.buttonLabel12.StaticContentControl = true;
			this.buttonLabel12.TabIndex = 36;
			this.buttonLabel12.Text = "label";
			this.buttonLabel12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel12.TextAlignLocked = false;
			this.buttonLabel12.TextColorKey = null;
			this.buttonLabel12.TextDatabaseKey = null;
			this.buttonLabel12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.buttonLabel12.TextMargin = 0;
			this.buttonLabel12.TextOpacity = ((byte)(255));
			this.buttonLabel12.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel12.TextUseParentText = true;
			this.buttonLabel12.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// arrowPlatform
			// 
			this.arrowPlatform.DatabaseKey = "Common.ArrowBar";
			this.arrowPlatform.Location = new System.Drawing.Point(5, 693);
			this.arrowPlatform.Name = "arrowPlatform";
			this.arrowPlatform.Size = new System.Drawing.Size(818, 66);
			this.arrowPlatform.TabIndex = 2;
			// 
			// Form12Buttons
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.prevButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.buttonLabel9);
			this.Controls.Add(this.buttonLabel8);
			this.Controls.Add(this.buttonLabel7);
			this.Controls.Add(this.buttonLabel6);
			this.Controls.Add(this.buttonLabel5);
			this.Controls.Add(this.buttonLabel4);
			this.Controls.Add(this.buttonLabel3);
			this.Controls.Add(this.buttonLabel2);
			this.Controls.Add(this.buttonLabel12);
			this.Controls.Add(this.buttonLabel11);
			this.Controls.Add(this.buttonLabel10);
			this.Controls.Add(this.buttonLabel1);
			this.Controls.Add(this.button9);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button12);
			this.Controls.Add(this.button11);
			this.Controls.Add(this.button10);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.arrowPlatform);
			this.MessageTextKey = "Common.TOUCH_OPTION";
			this.Name = "Form12Buttons";
			this.ShowInTaskbar = false;
			this.Text = "Form12Buttons";
			this.Controls.SetChildIndex(this.navPanel, 0);
			this.Controls.SetChildIndex(this.arrowPlatform, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.button10, 0);
			this.Controls.SetChildIndex(this.button11, 0);
			this.Controls.SetChildIndex(this.button12, 0);
			this.Controls.SetChildIndex(this.button2, 0);
			this.Controls.SetChildIndex(this.button3, 0);
			this.Controls.SetChildIndex(this.button4, 0);
			this.Controls.SetChildIndex(this.button5, 0);
			this.Controls.SetChildIndex(this.button6, 0);
			this.Controls.SetChildIndex(this.button7, 0);
			this.Controls.SetChildIndex(this.button8, 0);
			this.Controls.SetChildIndex(this.button9, 0);
			this.Controls.SetChildIndex(this.buttonLabel1, 0);
			this.Controls.SetChildIndex(this.buttonLabel10, 0);
			this.Controls.SetChildIndex(this.buttonLabel11, 0);
			this.Controls.SetChildIndex(this.buttonLabel12, 0);
			this.Controls.SetChildIndex(this.buttonLabel2, 0);
			this.Controls.SetChildIndex(this.buttonLabel3, 0);
			this.Controls.SetChildIndex(this.buttonLabel4, 0);
			this.Controls.SetChildIndex(this.buttonLabel5, 0);
			this.Controls.SetChildIndex(this.buttonLabel6, 0);
			this.Controls.SetChildIndex(this.buttonLabel7, 0);
			this.Controls.SetChildIndex(this.buttonLabel8, 0);
			this.Controls.SetChildIndex(this.buttonLabel9, 0);
			this.Controls.SetChildIndex(this.nextButton, 0);
			this.Controls.SetChildIndex(this.prevButton, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Form Events
		public override void KioskViewActivated()
		{
			base.KioskViewActivated ();
			MyController.EnteringForm();

			// The count is read after EnteringForm, so the controller can prepare its items first.
			buttonCount = MyController.ButtonCount;
			indexOfFirstButton = 0;
			// For example, a count of 12 fits on one page and the arrows stay hidden, while 13
			// turns paging on.
			if(numberOfButtons >= buttonCount) {
				m_PageWrappingEnabled = false;
			} else {
				m_PageWrappingEnabled = true;
			}

			// show the arrows only when there is more than one page
			prevButton.Visible = m_PageWrappingEnabled;
			nextButton.Visible = m_PageWrappingEnabled;

			DisplayButtons();
			setPrevNextButtonEnabled ();
		}

		private void menuButton_Click(object sender, System.EventArgs e)
		{
			// The Tag holds the slot number set by SetupButton. On the second page, slot 2 reports
			// item 2 + 12 = 14.
			int index = (int)((ImageButton)sender).Tag;
			// Add indexOfFirstButton to handle 2nd or more page of the buttons.
			index += indexOfFirstButton;

			MyController.ButtonSelected (index);
		}
		private void PreviousButton_Click(object sender, System.EventArgs e)
		{
			HandlePrevious();
		} 
		private void StartoverButton_Click(object sender, System.EventArgs e)
		{
			HandleStartOver ();
		} 
		#endregion

		#region Methods

		// Based on the value of the indexOfFirstButton (0 or a number),
		// properly display the buttons.
		private void DisplayButtons()
		{
			SuspendLayout();

			// For example, with 13 items and an offset of 12, slot 0 shows item 12 and slots 1 to
			// 11 are hidden.
			for (int i = 0; i < numberOfButtons; i++)
			{
				// if it is a valid button, call SetupButton.
				if ( (i + indexOfFirstButton) < buttonCount )
				{
					SetupButton(i);
				}
					// else, set the button and its label invisible.
				else
				{
					ShowButton(i, false);
				}
			}

			ResumeLayout();
		}

		protected virtual void SetupButton(int index)
		{
			// The label and the button both take their keys from the same absolute index, index +
			// indexOfFirstButton.
			_labels[index].TextDatabaseKey   = MyController.LabelDatabaseKey(index + indexOfFirstButton);
			_buttons[index].DatabaseKey = MyController.ButtonDatabaseKey(index + indexOfFirstButton);
			// Only the slot number is stored, so menuButton_Click must add the current offset when
			// the button is clicked.
			_buttons[index].Tag = index;
			ShowButton(index, true);
		}

		protected void ShowButton(int index, bool show)
		{
			_buttons[index].Visible     = show;
			_labels[index].Visible      = show;	
		}

		////////////////////////////////////////////////////////////
		// User Input Handling
		////////////////////////////////////////////////////////////
		// Not if there is another button group. Then increment the index value. 
		private void nextButton_click(object source, System.EventArgs e)
		{
			// This handler does no bounds check of its own. The offset stays valid because
			// setPrevNextButtonEnabled disables this arrow on the last page.
			indexOfFirstButton += numberOfButtons;

			DisplayButtons();
			setPrevNextButtonEnabled ();
		}
		private void prevButton_click(object source, System.EventArgs e)
		{
			indexOfFirstButton -= numberOfButtons;

			DisplayButtons();
			setPrevNextButtonEnabled ();
		}
		private void setPrevNextButtonEnabled ()
		{
			// When everything fits on one page the arrows are hidden, so their Enabled state is
			// left as it is.
			if(m_PageWrappingEnabled)
			{
				//determine if and where the previous button is visible is valid

				if (indexOfFirstButton == 0 )
				{
					prevButton.Enabled = false;
				} 
				else 
				{
					prevButton.Enabled = true;
				}
  

				//determine if and where the next button is visible is valid

				if ((indexOfFirstButton + numberOfButtons) >= buttonCount )
				{
					// For example, an offset of 12 plus 12 gives 24, which is at least 13 items,
					// so there is no further page.
					nextButton.Enabled = false;
				} 
				else 
				{
					nextButton.Enabled = true; 
				}
				
			} 
		}

		#endregion
	}
}
