/*
 * Shows a kiosk menu of up to four items in a two-by-two grid, where each slot has a button, a
 * caption label and an image, with thin separator lines between the slots. When the view is
 * activated, the form reads more-shopping mode from its controller and tells the controller which
 * menu to enter. It then fills the slots from database keys the controller supplies. A click on a
 * slot's button or image sends the slot index, kept in the control's Tag, back to the controller,
 * and the grid is redrawn when the controller asks for it. Timeout, previous and start-over
 * actions go to the controller; timeout goes to the base form only in more-shopping mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views;
using Velneto.RetailPlatform.Logging;
namespace Velneto.PM.Views.MainScreen
{
	public class FormKioskFourUpMenu : KioskFormBase, IKioskViewTransition
	{
		private System.ComponentModel.Container components = null ;
		private LoggingHelper _logger;

		#region Controller

		/// <summary>
		/// Per-item methods get a slot index below both MenuItemCount and four, because DisplayMenu
		/// stops at the smaller of the two.
		/// </summary>
		public interface IController
		{
			void EnteringForm( string menuName, bool moreShoppingMode ); 

			/// <summary>
			/// A true result makes the form call DisplayMenu again, so the grid is rebuilt from the
			/// controller's current item list.
			/// </summary>
			bool MenuButtonPressed( int index ) ;
			string LabelDatabaseKey( int index );
			string ButtonDatabaseKey( int index );
			string ImageDatabaseKey( int index );
			int MenuItemCount { get; }

			bool StartOverClicked() ;
			bool PreviousClicked() ;
			string MenuInstructionsKey { get; }
			string CurrentOrderMessage { get; }

			bool IsMoreShopping();
		}

		#endregion

#region Controller property

		/// <summary>
		/// With no controller attached and DebugMode on, one DummyController is created on first
		/// use and reused after that. Otherwise the cast gives null if the attached controller does
		/// not implement IController.
		/// </summary>
		private IController MyController
		{
			get
			{

				if ( Controller == null && DebugMode )
				{
					if ( _dummy == null )
					{
						_dummy = new DummyController( null );
					}
					return _dummy;
				}

				return Controller as IController;
			}
		}

		private DummyController _dummy;

#endregion

		/// <summary>
		/// Parallel arrays indexed by slot 0 to 3, so slot i's button, label and image can be set
		/// and shown together.
		/// </summary>
		private ImageButton[] _buttons;
		private TransparentLabel[] _labels;
		private ImageBox[] _images;

		/// <summary>
		/// The array holds, in order, the top vertical line, the left horizontal line, the bottom
		/// vertical line and the right horizontal line.
		/// </summary>
		private ImageBox[] _separaters;

		private TransparentLabel buttonLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button1;
		private TransparentLabel buttonLabel2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button2;
		private TransparentLabel buttonLabel3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button3;
		private TransparentLabel buttonLabel4;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton button4;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox4;
		private CurrentOrderIndicator currentOrderIndicator;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox5;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater4;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater3;

		private bool _moreShoppingMode;
		private string _menuName ;

		public FormKioskFourUpMenu(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormKioskFourUpMenu");

			// look for platform
			_menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
			// A missing or empty StartMenu attribute falls back to a built-in menu name.
			if (_menuName == null || _menuName.Length == 0)
			{
				// no platform to display
				_menuName = "[digi-prints-minutes]";
			}
			// set up arrays
			_buttons = new ImageButton[]{ button1, button2, button3, button4 };
			// These arrays can only be built after InitializeComponent, because the control fields
			// are null until it runs.
			_labels = new TransparentLabel[]{ buttonLabel1, buttonLabel2,buttonLabel3, buttonLabel4 };
			_images = new ImageBox[]{ imageBox1, imageBox2, imageBox3, imageBox4 };

			_separaters = new ImageBox[]{ separater1, separater2, separater3, separater4 } ;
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
            this.buttonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.currentOrderIndicator = new Velneto.PM.Views.MainScreen.CurrentOrderIndicator();
            this.imageBox5 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.separater2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.separater4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.separater1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.separater3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // buttonLabel1
            // 
            this.buttonLabel1.DatabaseKey = null;
            this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DigiPrint;
            this.buttonLabel1.ForeColor = System.Drawing.Color.White;
            this.buttonLabel1.Location = new System.Drawing.Point(9, 296);
            this.buttonLabel1.Name = "buttonLabel1";
            this.buttonLabel1.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel1.TabIndex = 26;
            this.buttonLabel1.Text = "label";
            this.buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel1.TextAlignLocked = false;
            this.buttonLabel1.TextColorKey = null;
            this.buttonLabel1.TextDatabaseKey = null;
            this.buttonLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DigiPrint;
            this.buttonLabel1.TextMargin = 0;
            this.buttonLabel1.TextOpacity = 255;
            this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel1.TextUseParentText = true;
            this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button1
            // 
            this.button1.StaticContentControl = false;
            this.button1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.DigiPrint;
            this.button1.DatabaseKey = "FormKioskMenu.Blank";
            this.button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Promotion;
            this.button1.Hilighted = false;
            this.button1.Location = new System.Drawing.Point(53, 168);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(128, 128);
            this.button1.TabIndex = 25;
            this.button1.Text = "imageButton2";
            this.button1.TextAlignLocked = false;
            this.button1.TextColorKey = null;
            this.button1.TextDatabaseKey = null;
            this.button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Promotion;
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
            this.buttonLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DigiPrint;
            this.buttonLabel2.ForeColor = System.Drawing.Color.White;
            this.buttonLabel2.Location = new System.Drawing.Point(412, 296);
            this.buttonLabel2.Name = "buttonLabel2";
            this.buttonLabel2.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel2.TabIndex = 28;
            this.buttonLabel2.Text = "label";
            this.buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel2.TextAlignLocked = false;
            this.buttonLabel2.TextColorKey = null;
            this.buttonLabel2.TextDatabaseKey = null;
            this.buttonLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DigiPrint;
            this.buttonLabel2.TextMargin = 0;
            this.buttonLabel2.TextOpacity = 255;
            this.buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel2.TextUseParentText = true;
            this.buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2
            // 
            this.button2.StaticContentControl = false;
            this.button2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.DigiPrint;
            this.button2.DatabaseKey = "FormKioskMenu.Blank";
            this.button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Promotion;
            this.button2.Hilighted = false;
            this.button2.Location = new System.Drawing.Point(456, 168);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(128, 128);
            this.button2.TabIndex = 27;
            this.button2.Text = "imageButton2";
            this.button2.TextAlignLocked = false;
            this.button2.TextColorKey = null;
            this.button2.TextDatabaseKey = null;
            this.button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Promotion;
            this.button2.TextMargin = 0;
            this.button2.TextOpacity = 255;
            this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2.TextUseParentText = false;
            this.button2.Trimming = System.Drawing.StringTrimming.Word;
            this.button2.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // buttonLabel3
            // 
            this.buttonLabel3.DatabaseKey = null;
            this.buttonLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DigiPrint;
            this.buttonLabel3.ForeColor = System.Drawing.Color.White;
            this.buttonLabel3.Location = new System.Drawing.Point(9, 632);
            this.buttonLabel3.Name = "buttonLabel3";
            this.buttonLabel3.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel3.TabIndex = 30;
            this.buttonLabel3.Text = "label";
            this.buttonLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel3.TextAlignLocked = false;
            this.buttonLabel3.TextColorKey = null;
            this.buttonLabel3.TextDatabaseKey = null;
            this.buttonLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DigiPrint;
            this.buttonLabel3.TextMargin = 0;
            this.buttonLabel3.TextOpacity = 255;
            this.buttonLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel3.TextUseParentText = true;
            this.buttonLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button3
            // 
            this.button3.StaticContentControl = false;
            this.button3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.DigiPrint;
            this.button3.DatabaseKey = "FormKioskMenu.Blank";
            this.button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Promotion;
            this.button3.Hilighted = false;
            this.button3.Location = new System.Drawing.Point(53, 503);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(128, 128);
            this.button3.TabIndex = 29;
            this.button3.Text = "imageButton2";
            this.button3.TextAlignLocked = false;
            this.button3.TextColorKey = null;
            this.button3.TextDatabaseKey = null;
            this.button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Promotion;
            this.button3.TextMargin = 0;
            this.button3.TextOpacity = 255;
            this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button3.TextUseParentText = false;
            this.button3.Trimming = System.Drawing.StringTrimming.Word;
            this.button3.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // buttonLabel4
            // 
            this.buttonLabel4.DatabaseKey = null;
            this.buttonLabel4.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DigiPrint;
            this.buttonLabel4.ForeColor = System.Drawing.Color.White;
            this.buttonLabel4.Location = new System.Drawing.Point(412, 632);
            this.buttonLabel4.Name = "buttonLabel4";
            this.buttonLabel4.Size = new System.Drawing.Size(216, 70);
            this.buttonLabel4.TabIndex = 32;
            this.buttonLabel4.Text = "label";
            this.buttonLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel4.TextAlignLocked = false;
            this.buttonLabel4.TextColorKey = null;
            this.buttonLabel4.TextDatabaseKey = null;
            this.buttonLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DigiPrint;
            this.buttonLabel4.TextMargin = 0;
            this.buttonLabel4.TextOpacity = 255;
            this.buttonLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel4.TextUseParentText = true;
            this.buttonLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button4
            // 
            this.button4.StaticContentControl = false;
            this.button4.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.DigiPrint;
            this.button4.DatabaseKey = "FormKioskMenu.Blank";
            this.button4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Promotion;
            this.button4.Hilighted = false;
            this.button4.Location = new System.Drawing.Point(456, 503);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(128, 128);
            this.button4.TabIndex = 31;
            this.button4.Text = "imageButton2";
            this.button4.TextAlignLocked = false;
            this.button4.TextColorKey = null;
            this.button4.TextDatabaseKey = null;
            this.button4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Promotion;
            this.button4.TextMargin = 0;
            this.button4.TextOpacity = 255;
            this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button4.TextUseParentText = false;
            this.button4.Trimming = System.Drawing.StringTrimming.Word;
            this.button4.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = null;
            this.imageBox1.Location = new System.Drawing.Point(163, 92);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(246, 323);
            this.imageBox1.TabIndex = 33;
            this.imageBox1.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = null;
            this.imageBox2.Location = new System.Drawing.Point(565, 92);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(246, 323);
            this.imageBox2.TabIndex = 34;
            this.imageBox2.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = null;
            this.imageBox3.Location = new System.Drawing.Point(163, 426);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(246, 323);
            this.imageBox3.TabIndex = 35;
            this.imageBox3.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // imageBox4
            // 
            this.imageBox4.DatabaseKey = null;
            this.imageBox4.Location = new System.Drawing.Point(565, 426);
            this.imageBox4.Name = "imageBox4";
            this.imageBox4.Size = new System.Drawing.Size(246, 323);
            this.imageBox4.TabIndex = 36;
            this.imageBox4.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // currentOrderIndicator
            // 
            this.currentOrderIndicator.LocalizedCoordsLanguage = "";
            this.currentOrderIndicator.Location = new System.Drawing.Point(820, 240);
            this.currentOrderIndicator.Name = "currentOrderIndicator";
            this.currentOrderIndicator.Size = new System.Drawing.Size(204, 230);
            this.currentOrderIndicator.TabIndex = 39;
            // 
            // imageBox5
            // 
            this.imageBox5.DatabaseKey = "FormKioskMenu.WidePlatform";
            this.imageBox5.Location = new System.Drawing.Point(5, 82);
            this.imageBox5.Name = "imageBox5";
            this.imageBox5.Size = new System.Drawing.Size(818, 677);
            this.imageBox5.TabIndex = 40;
            // 
            // separater2
            // 
            this.separater2.DatabaseKey = "Setup.HorizontalLine";
            this.separater2.Location = new System.Drawing.Point(32, 419);
            this.separater2.Name = "separater2";
            this.separater2.Size = new System.Drawing.Size(367, 3);
            this.separater2.TabIndex = 41;
            // 
            // separater4
            // 
            this.separater4.DatabaseKey = "Setup.HorizontalLine";
            this.separater4.Location = new System.Drawing.Point(426, 419);
            this.separater4.Name = "separater4";
            this.separater4.Size = new System.Drawing.Size(367, 3);
            this.separater4.TabIndex = 42;
            // 
            // separater1
            // 
            this.separater1.DatabaseKey = "Setup.VerticalLine";
            this.separater1.Location = new System.Drawing.Point(410, 102);
            this.separater1.Name = "separater1";
            this.separater1.Size = new System.Drawing.Size(3, 303);
            this.separater1.TabIndex = 43;
            // 
            // separater3
            // 
            this.separater3.DatabaseKey = "Setup.VerticalLine";
            this.separater3.Location = new System.Drawing.Point(410, 435);
            this.separater3.Name = "separater3";
            this.separater3.Size = new System.Drawing.Size(3, 303);
            this.separater3.TabIndex = 44;
            // 
            // FormKioskFourUpMenu
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.separater3);
            this.Controls.Add(this.separater1);
            this.Controls.Add(this.separater4);
            this.Controls.Add(this.separater2);
            this.Controls.Add(this.buttonLabel4);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.buttonLabel3);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.buttonLabel2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.imageBox4);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.buttonLabel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.imageBox5);
            this.Controls.Add(this.currentOrderIndicator);
            this.MessageTextKey = "FormKioskFourUpMenu.Message";
            this.Name = "FormKioskFourUpMenu";
            this.ShowInTaskbar = false;
            this.Text = "FormKioskFourUpMenu";
            this.Controls.SetChildIndex(this.currentOrderIndicator, 0);
            this.Controls.SetChildIndex(this.imageBox5, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.buttonLabel1, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.imageBox4, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.Controls.SetChildIndex(this.buttonLabel2, 0);
            this.Controls.SetChildIndex(this.button3, 0);
            this.Controls.SetChildIndex(this.buttonLabel3, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.buttonLabel4, 0);
            this.Controls.SetChildIndex(this.separater2, 0);
            this.Controls.SetChildIndex(this.separater4, 0);
            this.Controls.SetChildIndex(this.separater1, 0);
            this.Controls.SetChildIndex(this.separater3, 0);
            this.ResumeLayout(false);

        }
		#endregion


		
		#region IKioskViewTransition Members

		/// <summary>
		/// MoreShoppingMode is set first because EnteringForm receives it and
		/// SetupCurrentOrderIndicator tests it.
		/// </summary>
		public void KioskViewActivated()
		{
			MoreShoppingMode = MyController.IsMoreShopping();

			// get menu and current item
			MyController.EnteringForm( _menuName , MoreShoppingMode );

			// current order indicator
			SetupCurrentOrderIndicator();

			// display         

			DisplayMenu();
			PlayAudio();
		}



		#endregion



		

#region Event Handlers

		// Called when a menu button or its image is clicked
		private void menuButton_Click(object sender, EventArgs e)
		{
			// The Tag is written by SetupMenuButton, so it gives the same slot index for both the
			// button and its image.
			int index = (int) (((Control)sender).Tag);
			if ( MyController.MenuButtonPressed( index ) )
			{
				// need to redisplay menu
				DisplayMenu();
			}

		}
#endregion

#region custom overrides

		public override bool QueueManagerButtonVisible
		{
			get{ return true; }
		}

		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get{ return true; }
		}

		/// <summary>
		/// Outside more-shopping mode, the timeout goes to the controller if it implements
		/// IKioskTimeoutHandler; otherwise nothing happens.
		/// </summary>
		public override void HandleTimeout()
		{
			if (MoreShoppingMode)
				base.HandleTimeout();
			else
			{
				IKioskTimeoutHandler timeoutController = Controller as IKioskTimeoutHandler;
				if (timeoutController != null)
					timeoutController.HandleTimeout();
			}
		}

		public override void HandlePrevious()
		{
			MyController.PreviousClicked();
		}

		public override bool HandleStartOver()
		{
			MyController.StartOverClicked();
			// Returns true whatever StartOverClicked returns.
			return true;
		}

#endregion

#region support functions
		// display menu on screen
		private void DisplayMenu()
		{
			// get message
			MessageTextKey =   MyController.MenuInstructionsKey;

			// get count of menu items
			int count = MyController.MenuItemCount;

			// set up buttones
			for (int i=0;i<_buttons.Length;i++)
			{
				// Slots past the item count are hidden; for example, a count of 3 fills slots 0 to
				// 2 and hides slot 3.
				if (i<count)
					SetupMenuButton(i);
				else
					ShowMenuButton(i, false);
			}

			// adjust separaters
			switch (count)
			{
				// A count of 2 shows only the top vertical line, 3 adds the left horizontal line,
				// and 4 shows all four. Any other count, including 0, leaves the lines as they
				// were.
				case 1 : _separaters[0].Visible = false;  
					_separaters[1].Visible = false;  
					_separaters[2].Visible = false;  
					_separaters[3].Visible = false;  
					break;
				case 2 : _separaters[0].Visible = true;  
					_separaters[1].Visible = false;  
					_separaters[2].Visible = false;  
					_separaters[3].Visible = false;  
					break;
				case 3 : _separaters[0].Visible = true;  
					_separaters[1].Visible = true;  
					_separaters[2].Visible = false;  
					_separaters[3].Visible = false;  
					break;
				case 4 : _separaters[0].Visible = true;  
					_separaters[1].Visible = true;  
					_separaters[2].Visible = true;  
					_separaters[3].Visible = true;  
					break;
			}
		}

		// set up button info
		private void SetupMenuButton(int index)
		{
			_buttons[index].DatabaseKey =    MyController.ButtonDatabaseKey( index );
			_labels[index].TextDatabaseKey = MyController.LabelDatabaseKey( index );
			_images[index].DatabaseKey = MyController.ImageDatabaseKey( index );
			// Tags are set on the button and the image only, since those two controls are wired to
			// menuButton_Click.
			_buttons[index].Tag = index;
			_images[index].Tag = index;
			ShowMenuButton(index, true);
		}

		// show/hide button
		private void ShowMenuButton(int index, bool show)
		{
			_buttons[index].Visible = show;
			_labels[index].Visible = show;
			_images[index].Visible = show;
			// update label so it has the right background
			if (show)
				_labels[index].RefreshBackground();
		}

		#region  current order indicator
		private bool MoreShoppingMode
		{
			get{ return _moreShoppingMode; }
			set{ _moreShoppingMode = value; }
		}

		private void SetupCurrentOrderIndicator()
		{
			string currentOrderMessage = MyController.CurrentOrderMessage;
			// The indicator appears only in more-shopping mode when the controller gives a
			// non-null message; otherwise it is hidden.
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
#endregion

#endregion
	}
}
