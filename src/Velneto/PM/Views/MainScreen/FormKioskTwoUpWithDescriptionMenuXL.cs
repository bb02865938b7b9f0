/*
 * Kiosk menu screen with two slots. Each slot shows an image, a caption, a title and up to five
 * bulleted description lines, all filled from database keys that the controller supplies. When the
 * view is activated, it reads the more-shopping flag from the controller, tells the controller
 * which menu is being entered, and then lays out the slots. Each visible control in a slot stores
 * the slot index in its Tag, so one click handler can pass the index back to the controller.
 * Timeout, previous and start-over are handed on to the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;


namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// Summary description for FormKioskTwoUpWithDescriptionMenuXL.
	/// </summary>
	public class FormKioskTwoUpWithDescriptionMenuXL : KioskFormBaseXL, IKioskViewTransition
	{
		#region Controller Properties

		/// <summary>
		/// With no controller attached and DebugMode on, this returns a DummyController that is
		/// created once and then reused, so the form still has empty keys and zero items to work
		/// with. Otherwise it casts Controller, which gives null when the controller does not
		/// implement the interface.
		/// </summary>
		private FormKioskTwoUpWithDescriptonMenu.IController MyController 
		{
			get 
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}

					return _dummy;
				}

				return Controller as FormKioskTwoUpWithDescriptonMenu.IController;
			}
		}

		#endregion

		#region Construction

		public FormKioskTwoUpWithDescriptionMenuXL(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormKioskTwoUpWithDescriptionMenuXL");

			// The menu name comes from the navigator's StartMenu attribute. If the attribute is
			// missing or empty, the fixed default below is used instead.
			_menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");

			if (_menuName == null || _menuName.Length == 0)
			{
				_menuName = "[digi-prints-minutes]";
			}

			_labels = new TransparentLabel[] {buttonLabel1, buttonLabel2 };

			_images = new ImageBox[] {imageBox1, imageBox2 };

			_descriptionTitle = new TransparentLabel[] {button1Title, button2Title };

			_description = new TransparentLabel[] {Button1Description1, Button1Description2, Button1Description3, Button1Description4, Button1Description5,
												 Button2Description1, Button2Description2, Button2Description3, Button2Description4, Button2Description5 };

			_descriptionBullets = new TransparentLabel[] {button1Dash1, button1Dash2, button1Dash3, button1Dash4, button1Dash5,
												 button2Dash1, button2Dash2, button2Dash3, button2Dash4, button2Dash5 };

		}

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

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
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
			this.divider = new System.Windows.Forms.PictureBox();
			this.buttonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			((System.ComponentModel.ISupportInitialize)(this.divider)).BeginInit();
			this.SuspendLayout();
			// 
			// imageBox1
			// 
			this.imageBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.imageBox1.DatabaseKey = null;
			this.imageBox1.IdentifierForControl = null;
			this.imageBox1.Location = new System.Drawing.Point(128, 110);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(488, 294);
			this.imageBox1.StaticContentControl = false;
			this.imageBox1.TabIndex = 33;
			this.imageBox1.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// imageBox2
			// 
			this.imageBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.imageBox2.DatabaseKey = null;
			this.imageBox2.IdentifierForControl = null;
			this.imageBox2.Location = new System.Drawing.Point(128, 553);
			this.imageBox2.Name = "imageBox2";
			this.imageBox2.Size = new System.Drawing.Size(488, 294);
			this.imageBox2.StaticContentControl = false;
			this.imageBox2.TabIndex = 34;
			this.imageBox2.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button1Title
			// 
			this.button1Title.DatabaseKey = null;
			this.button1Title.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1Title.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryTextTitle;
			this.button1Title.ForeColor = System.Drawing.Color.White;
			this.button1Title.IdentifierForControl = null;
			this.button1Title.Location = new System.Drawing.Point(739, 165);
			this.button1Title.Name = "button1Title";
			this.button1Title.Size = new System.Drawing.Size(650, 55);
			this.button1Title.StaticContentControl = true;
			this.button1Title.TabIndex = 42;
			this.button1Title.Text = "DescriptionTitle1";
			this.button1Title.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.button1Title.TextAlignLocked = false;
			this.button1Title.TextColorKey = "MainMenu.QuadText";
			this.button1Title.TextDatabaseKey = null;
			this.button1Title.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryTextTitle;
			this.button1Title.TextMargin = 0;
			this.button1Title.TextOpacity = ((short)(255));
			this.button1Title.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button1Title.TextUseParentText = true;
			this.button1Title.Trimming = System.Drawing.StringTrimming.Word;
			this.button1Title.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button2Title
			// 
			this.button2Title.DatabaseKey = null;
			this.button2Title.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2Title.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryTextTitle;
			this.button2Title.ForeColor = System.Drawing.Color.White;
			this.button2Title.IdentifierForControl = null;
			this.button2Title.Location = new System.Drawing.Point(739, 606);
			this.button2Title.Name = "button2Title";
			this.button2Title.Size = new System.Drawing.Size(650, 55);
			this.button2Title.StaticContentControl = true;
			this.button2Title.TabIndex = 43;
			this.button2Title.Text = "DescriptionTitle2";
			this.button2Title.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.button2Title.TextAlignLocked = false;
			this.button2Title.TextColorKey = "MainMenu.QuadText";
			this.button2Title.TextDatabaseKey = null;
			this.button2Title.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryTextTitle;
			this.button2Title.TextMargin = 0;
			this.button2Title.TextOpacity = ((short)(255));
			this.button2Title.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button2Title.TextUseParentText = true;
			this.button2Title.Trimming = System.Drawing.StringTrimming.Word;
			this.button2Title.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button1Description1
			// 
			this.Button1Description1.DatabaseKey = null;
			this.Button1Description1.Font = new System.Drawing.Font("Arial", 10F);
			this.Button1Description1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description1.ForeColor = System.Drawing.Color.White;
			this.Button1Description1.IdentifierForControl = null;
			this.Button1Description1.Location = new System.Drawing.Point(784, 246);
			this.Button1Description1.Name = "Button1Description1";
			this.Button1Description1.Size = new System.Drawing.Size(640, 55);
			this.Button1Description1.StaticContentControl = true;
			this.Button1Description1.TabIndex = 44;
			this.Button1Description1.Text = "Description1";
			this.Button1Description1.TextAlignLocked = false;
			this.Button1Description1.TextColorKey = "MainMenu.QuadText";
			this.Button1Description1.TextDatabaseKey = null;
			this.Button1Description1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description1.TextMargin = 0;
			this.Button1Description1.TextOpacity = ((short)(255));
			this.Button1Description1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button1Description1.TextUseParentText = true;
			this.Button1Description1.Trimming = System.Drawing.StringTrimming.Word;
			this.Button1Description1.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button2Description1
			// 
			this.Button2Description1.DatabaseKey = null;
			this.Button2Description1.Font = new System.Drawing.Font("Arial", 10F);
			this.Button2Description1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description1.ForeColor = System.Drawing.Color.White;
			this.Button2Description1.IdentifierForControl = null;
			this.Button2Description1.Location = new System.Drawing.Point(784, 689);
			this.Button2Description1.Name = "Button2Description1";
			this.Button2Description1.Size = new System.Drawing.Size(640, 55);
			this.Button2Description1.StaticContentControl = true;
			this.Button2Description1.TabIndex = 45;
			this.Button2Description1.Text = "Description2";
			this.Button2Description1.TextAlignLocked = false;
			this.Button2Description1.TextColorKey = "MainMenu.QuadText";
			this.Button2Description1.TextDatabaseKey = null;
			this.Button2Description1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description1.TextMargin = 0;
			this.Button2Description1.TextOpacity = ((short)(255));
			this.Button2Description1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button2Description1.TextUseParentText = true;
			this.Button2Description1.Trimming = System.Drawing.StringTrimming.Word;
			this.Button2Description1.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button1Description2
			// 
			this.Button1Description2.DatabaseKey = null;
			this.Button1Description2.Font = new System.Drawing.Font("Arial", 10F);
			this.Button1Description2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description2.ForeColor = System.Drawing.Color.White;
			this.Button1Description2.IdentifierForControl = null;
			this.Button1Description2.Location = new System.Drawing.Point(784, 303);
			this.Button1Description2.Name = "Button1Description2";
			this.Button1Description2.Size = new System.Drawing.Size(640, 55);
			this.Button1Description2.StaticContentControl = true;
			this.Button1Description2.TabIndex = 46;
			this.Button1Description2.Text = "Description1";
			this.Button1Description2.TextAlignLocked = false;
			this.Button1Description2.TextColorKey = "MainMenu.QuadText";
			this.Button1Description2.TextDatabaseKey = null;
			this.Button1Description2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description2.TextMargin = 0;
			this.Button1Description2.TextOpacity = ((short)(255));
			this.Button1Description2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button1Description2.TextUseParentText = true;
			this.Button1Description2.Trimming = System.Drawing.StringTrimming.Word;
			this.Button1Description2.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button1Description3
			// 
			this.Button1Description3.DatabaseKey = null;
			this.Button1Description3.Font = new System.Drawing.Font("Arial", 10F);
			this.Button1Description3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description3.ForeColor = System.Drawing.Color.White;
			this.Button1Description3.IdentifierForControl = null;
			this.Button1Description3.Location = new System.Drawing.Point(784, 360);
			this.Button1Description3.Name = "Button1Description3";
			this.Button1Description3.Size = new System.Drawing.Size(640, 55);
			this.Button1Description3.StaticContentControl = true;
			this.Button1Description3.TabIndex = 47;
			this.Button1Description3.Text = "Description1";
			this.Button1Description3.TextAlignLocked = false;
			this.Button1Description3.TextColorKey = "MainMenu.QuadText";
			this.Button1Description3.TextDatabaseKey = null;
			this.Button1Description3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description3.TextMargin = 0;
			this.Button1Description3.TextOpacity = ((short)(255));
			this.Button1Description3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button1Description3.TextUseParentText = true;
			this.Button1Description3.Trimming = System.Drawing.StringTrimming.Word;
			this.Button1Description3.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button1Description4
			// 
			this.Button1Description4.DatabaseKey = null;
			this.Button1Description4.Font = new System.Drawing.Font("Arial", 10F);
			this.Button1Description4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description4.ForeColor = System.Drawing.Color.White;
			this.Button1Description4.IdentifierForControl = null;
			this.Button1Description4.Location = new System.Drawing.Point(784, 417);
			this.Button1Description4.Name = "Button1Description4";
			this.Button1Description4.Size = new System.Drawing.Size(640, 55);
			this.Button1Description4.StaticContentControl = true;
			this.Button1Description4.TabIndex = 48;
			this.Button1Description4.Text = "Description1";
			this.Button1Description4.TextAlignLocked = false;
			this.Button1Description4.TextColorKey = "MainMenu.QuadText";
			this.Button1Description4.TextDatabaseKey = null;
			this.Button1Description4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description4.TextMargin = 0;
			this.Button1Description4.TextOpacity = ((short)(255));
			this.Button1Description4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button1Description4.TextUseParentText = true;
			this.Button1Description4.Trimming = System.Drawing.StringTrimming.Word;
			this.Button1Description4.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button1Description5
			// 
			this.Button1Description5.DatabaseKey = null;
			this.Button1Description5.Font = new System.Drawing.Font("Arial", 10F);
			this.Button1Description5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description5.ForeColor = System.Drawing.Color.White;
			this.Button1Description5.IdentifierForControl = null;
			this.Button1Description5.Location = new System.Drawing.Point(784, 474);
			this.Button1Description5.Name = "Button1Description5";
			this.Button1Description5.Size = new System.Drawing.Size(640, 55);
			this.Button1Description5.StaticContentControl = true;
			this.Button1Description5.TabIndex = 49;
			this.Button1Description5.Text = "Description1";
			this.Button1Description5.TextAlignLocked = false;
			this.Button1Description5.TextColorKey = "MainMenu.QuadText";
			this.Button1Description5.TextDatabaseKey = null;
			this.Button1Description5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button1Description5.TextMargin = 0;
			this.Button1Description5.TextOpacity = ((short)(255));
			this.Button1Description5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button1Description5.TextUseParentText = true;
			this.Button1Description5.Trimming = System.Drawing.StringTrimming.Word;
			this.Button1Description5.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button2Description2
			// 
			this.Button2Description2.DatabaseKey = null;
			this.Button2Description2.Font = new System.Drawing.Font("Arial", 10F);
			this.Button2Description2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description2.ForeColor = System.Drawing.Color.White;
			this.Button2Description2.IdentifierForControl = null;
			this.Button2Description2.Location = new System.Drawing.Point(784, 746);
			this.Button2Description2.Name = "Button2Description2";
			this.Button2Description2.Size = new System.Drawing.Size(640, 55);
			this.Button2Description2.StaticContentControl = true;
			this.Button2Description2.TabIndex = 50;
			this.Button2Description2.Text = "Description2";
			this.Button2Description2.TextAlignLocked = false;
			this.Button2Description2.TextColorKey = "MainMenu.QuadText";
			this.Button2Description2.TextDatabaseKey = null;
			this.Button2Description2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description2.TextMargin = 0;
			this.Button2Description2.TextOpacity = ((short)(255));
			this.Button2Description2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button2Description2.TextUseParentText = true;
			this.Button2Description2.Trimming = System.Drawing.StringTrimming.Word;
			this.Button2Description2.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button2Description3
			// 
			this.Button2Description3.DatabaseKey = null;
			this.Button2Description3.Font = new System.Drawing.Font("Arial", 10F);
			this.Button2Description3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description3.ForeColor = System.Drawing.Color.White;
			this.Button2Description3.IdentifierForControl = null;
			this.Button2Description3.Location = new System.Drawing.Point(784, 803);
			this.Button2Description3.Name = "Button2Description3";
			this.Button2Description3.Size = new System.Drawing.Size(640, 55);
			this.Button2Description3.StaticContentControl = true;
			this.Button2Description3.TabIndex = 51;
			this.Button2Description3.Text = "Description2";
			this.Button2Description3.TextAlignLocked = false;
			this.Button2Description3.TextColorKey = "MainMenu.QuadText";
			this.Button2Description3.TextDatabaseKey = null;
			this.Button2Description3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description3.TextMargin = 0;
			this.Button2Description3.TextOpacity = ((short)(255));
			this.Button2Description3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button2Description3.TextUseParentText = true;
			this.Button2Description3.Trimming = System.Drawing.StringTrimming.Word;
			this.Button2Description3.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button2Description4
			// 
			this.Button2Description4.DatabaseKey = null;
			this.Button2Description4.Font = new System.Drawing.Font("Arial", 10F);
			this.Button2Description4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description4.ForeColor = System.Drawing.Color.White;
			this.Button2Description4.IdentifierForControl = null;
			this.Button2Description4.Location = new System.Drawing.Point(784, 860);
			this.Button2Description4.Name = "Button2Description4";
			this.Button2Description4.Size = new System.Drawing.Size(640, 55);
			this.Button2Description4.StaticContentControl = true;
			this.Button2Description4.TabIndex = 52;
			this.Button2Description4.Text = "Description2";
			this.Button2Description4.TextAlignLocked = false;
			this.Button2Description4.TextColorKey = "MainMenu.QuadText";
			this.Button2Description4.TextDatabaseKey = null;
			this.Button2Description4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description4.TextMargin = 0;
			this.Button2Description4.TextOpacity = ((short)(255));
			this.Button2Description4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button2Description4.TextUseParentText = true;
			this.Button2Description4.Trimming = System.Drawing.StringTrimming.Word;
			this.Button2Description4.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// Button2Description5
			// 
			this.Button2Description5.DatabaseKey = null;
			this.Button2Description5.Font = new System.Drawing.Font("Arial", 10F);
			this.Button2Description5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description5.ForeColor = System.Drawing.Color.White;
			this.Button2Description5.IdentifierForControl = null;
			this.Button2Description5.Location = new System.Drawing.Point(784, 917);
			this.Button2Description5.Name = "Button2Description5";
			this.Button2Description5.Size = new System.Drawing.Size(640, 55);
			this.Button2Description5.StaticContentControl = true;
			this.Button2Description5.TabIndex = 53;
			this.Button2Description5.Text = "Description2";
			this.Button2Description5.TextAlignLocked = false;
			this.Button2Description5.TextColorKey = "MainMenu.QuadText";
			this.Button2Description5.TextDatabaseKey = null;
			this.Button2Description5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.Button2Description5.TextMargin = 0;
			this.Button2Description5.TextOpacity = ((short)(255));
			this.Button2Description5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Button2Description5.TextUseParentText = true;
			this.Button2Description5.Trimming = System.Drawing.StringTrimming.Word;
			this.Button2Description5.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button1Dash1
			// 
			this.button1Dash1.DatabaseKey = null;
			this.button1Dash1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1Dash1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash1.ForeColor = System.Drawing.Color.White;
			this.button1Dash1.IdentifierForControl = null;
			this.button1Dash1.Location = new System.Drawing.Point(762, 234);
			this.button1Dash1.Name = "button1Dash1";
			this.button1Dash1.Size = new System.Drawing.Size(12, 45);
			this.button1Dash1.StaticContentControl = true;
			this.button1Dash1.TabIndex = 54;
			this.button1Dash1.Text = ".";
			this.button1Dash1.TextAlignLocked = false;
			this.button1Dash1.TextColorKey = "MainMenu.QuadText";
			this.button1Dash1.TextDatabaseKey = null;
			this.button1Dash1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash1.TextMargin = 0;
			this.button1Dash1.TextOpacity = ((short)(255));
			this.button1Dash1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button1Dash1.TextUseParentText = true;
			this.button1Dash1.Trimming = System.Drawing.StringTrimming.Word;
			this.button1Dash1.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button1Dash2
			// 
			this.button1Dash2.DatabaseKey = null;
			this.button1Dash2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1Dash2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash2.ForeColor = System.Drawing.Color.White;
			this.button1Dash2.IdentifierForControl = null;
			this.button1Dash2.Location = new System.Drawing.Point(762, 290);
			this.button1Dash2.Name = "button1Dash2";
			this.button1Dash2.Size = new System.Drawing.Size(12, 45);
			this.button1Dash2.StaticContentControl = true;
			this.button1Dash2.TabIndex = 55;
			this.button1Dash2.Text = ".";
			this.button1Dash2.TextAlignLocked = false;
			this.button1Dash2.TextColorKey = "MainMenu.QuadText";
			this.button1Dash2.TextDatabaseKey = null;
			this.button1Dash2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash2.TextMargin = 0;
			this.button1Dash2.TextOpacity = ((short)(255));
			this.button1Dash2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button1Dash2.TextUseParentText = true;
			this.button1Dash2.Trimming = System.Drawing.StringTrimming.Word;
			this.button1Dash2.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button1Dash3
			// 
			this.button1Dash3.DatabaseKey = null;
			this.button1Dash3.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1Dash3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash3.ForeColor = System.Drawing.Color.White;
			this.button1Dash3.IdentifierForControl = null;
			this.button1Dash3.Location = new System.Drawing.Point(762, 346);
			this.button1Dash3.Name = "button1Dash3";
			this.button1Dash3.Size = new System.Drawing.Size(12, 45);
			this.button1Dash3.StaticContentControl = true;
			this.button1Dash3.TabIndex = 56;
			this.button1Dash3.Text = ".";
			this.button1Dash3.TextAlignLocked = false;
			this.button1Dash3.TextColorKey = "MainMenu.QuadText";
			this.button1Dash3.TextDatabaseKey = null;
			this.button1Dash3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash3.TextMargin = 0;
			this.button1Dash3.TextOpacity = ((short)(255));
			this.button1Dash3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button1Dash3.TextUseParentText = true;
			this.button1Dash3.Trimming = System.Drawing.StringTrimming.Word;
			this.button1Dash3.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button1Dash4
			// 
			this.button1Dash4.DatabaseKey = null;
			this.button1Dash4.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1Dash4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash4.ForeColor = System.Drawing.Color.White;
			this.button1Dash4.IdentifierForControl = null;
			this.button1Dash4.Location = new System.Drawing.Point(762, 402);
			this.button1Dash4.Name = "button1Dash4";
			this.button1Dash4.Size = new System.Drawing.Size(12, 45);
			this.button1Dash4.StaticContentControl = true;
			this.button1Dash4.TabIndex = 57;
			this.button1Dash4.Text = ".";
			this.button1Dash4.TextAlignLocked = false;
			this.button1Dash4.TextColorKey = "MainMenu.QuadText";
			this.button1Dash4.TextDatabaseKey = null;
			this.button1Dash4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash4.TextMargin = 0;
			this.button1Dash4.TextOpacity = ((short)(255));
			this.button1Dash4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button1Dash4.TextUseParentText = true;
			this.button1Dash4.Trimming = System.Drawing.StringTrimming.Word;
			this.button1Dash4.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button1Dash5
			// 
			this.button1Dash5.DatabaseKey = null;
			this.button1Dash5.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1Dash5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash5.ForeColor = System.Drawing.Color.White;
			this.button1Dash5.IdentifierForControl = null;
			this.button1Dash5.Location = new System.Drawing.Point(762, 460);
			this.button1Dash5.Name = "button1Dash5";
			this.button1Dash5.Size = new System.Drawing.Size(12, 45);
			this.button1Dash5.StaticContentControl = true;
			this.button1Dash5.TabIndex = 58;
			this.button1Dash5.Text = ".";
			this.button1Dash5.TextAlignLocked = false;
			this.button1Dash5.TextColorKey = "MainMenu.QuadText";
			this.button1Dash5.TextDatabaseKey = null;
			this.button1Dash5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button1Dash5.TextMargin = 0;
			this.button1Dash5.TextOpacity = ((short)(255));
			this.button1Dash5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button1Dash5.TextUseParentText = true;
			this.button1Dash5.Trimming = System.Drawing.StringTrimming.Word;
			this.button1Dash5.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button2Dash1
			// 
			this.button2Dash1.DatabaseKey = null;
			this.button2Dash1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2Dash1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash1.ForeColor = System.Drawing.Color.White;
			this.button2Dash1.IdentifierForControl = null;
			this.button2Dash1.Location = new System.Drawing.Point(762, 675);
			this.button2Dash1.Name = "button2Dash1";
			this.button2Dash1.Size = new System.Drawing.Size(12, 45);
			this.button2Dash1.StaticContentControl = true;
			this.button2Dash1.TabIndex = 59;
			this.button2Dash1.Text = ".";
			this.button2Dash1.TextAlignLocked = false;
			this.button2Dash1.TextColorKey = "MainMenu.QuadText";
			this.button2Dash1.TextDatabaseKey = null;
			this.button2Dash1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash1.TextMargin = 0;
			this.button2Dash1.TextOpacity = ((short)(255));
			this.button2Dash1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button2Dash1.TextUseParentText = true;
			this.button2Dash1.Trimming = System.Drawing.StringTrimming.Word;
			this.button2Dash1.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button2Dash2
			// 
			this.button2Dash2.DatabaseKey = null;
			this.button2Dash2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2Dash2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash2.ForeColor = System.Drawing.Color.White;
			this.button2Dash2.IdentifierForControl = null;
			this.button2Dash2.Location = new System.Drawing.Point(762, 732);
			this.button2Dash2.Name = "button2Dash2";
			this.button2Dash2.Size = new System.Drawing.Size(12, 45);
			this.button2Dash2.StaticContentControl = true;
			this.button2Dash2.TabIndex = 60;
			this.button2Dash2.Text = ".";
			this.button2Dash2.TextAlignLocked = false;
			this.button2Dash2.TextColorKey = "MainMenu.QuadText";
			this.button2Dash2.TextDatabaseKey = null;
			this.button2Dash2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash2.TextMargin = 0;
			this.button2Dash2.TextOpacity = ((short)(255));
			this.button2Dash2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button2Dash2.TextUseParentText = true;
			this.button2Dash2.Trimming = System.Drawing.StringTrimming.Word;
			this.button2Dash2.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button2Dash3
			// 
			this.button2Dash3.DatabaseKey = null;
			this.button2Dash3.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2Dash3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash3.ForeColor = System.Drawing.Color.White;
			this.button2Dash3.IdentifierForControl = null;
			this.button2Dash3.Location = new System.Drawing.Point(762, 789);
			this.button2Dash3.Name = "button2Dash3";
			this.button2Dash3.Size = new System.Drawing.Size(12, 45);
			this.button2Dash3.StaticContentControl = true;
			this.button2Dash3.TabIndex = 61;
			this.button2Dash3.Text = ".";
			this.button2Dash3.TextAlignLocked = false;
			this.button2Dash3.TextColorKey = "MainMenu.QuadText";
			this.button2Dash3.TextDatabaseKey = null;
			this.button2Dash3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash3.TextMargin = 0;
			this.button2Dash3.TextOpacity = ((short)(255));
			this.button2Dash3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button2Dash3.TextUseParentText = true;
			this.button2Dash3.Trimming = System.Drawing.StringTrimming.Word;
			this.button2Dash3.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button2Dash4
			// 
			this.button2Dash4.DatabaseKey = null;
			this.button2Dash4.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2Dash4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash4.ForeColor = System.Drawing.Color.White;
			this.button2Dash4.IdentifierForControl = null;
			this.button2Dash4.Location = new System.Drawing.Point(762, 846);
			this.button2Dash4.Name = "button2Dash4";
			this.button2Dash4.Size = new System.Drawing.Size(12, 45);
			this.button2Dash4.StaticContentControl = true;
			this.button2Dash4.TabIndex = 62;
			this.button2Dash4.Text = ".";
			this.button2Dash4.TextAlignLocked = false;
			this.button2Dash4.TextColorKey = "MainMenu.QuadText";
			this.button2Dash4.TextDatabaseKey = null;
			this.button2Dash4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash4.TextMargin = 0;
			this.button2Dash4.TextOpacity = ((short)(255));
			this.button2Dash4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button2Dash4.TextUseParentText = true;
			this.button2Dash4.Trimming = System.Drawing.StringTrimming.Word;
			this.button2Dash4.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// button2Dash5
			// 
			this.button2Dash5.DatabaseKey = null;
			this.button2Dash5.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2Dash5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash5.ForeColor = System.Drawing.Color.White;
			this.button2Dash5.IdentifierForControl = null;
			this.button2Dash5.Location = new System.Drawing.Point(762, 903);
			this.button2Dash5.Name = "button2Dash5";
			this.button2Dash5.Size = new System.Drawing.Size(12, 45);
			this.button2Dash5.StaticContentControl = true;
			this.button2Dash5.TabIndex = 63;
			this.button2Dash5.Text = ".";
			this.button2Dash5.TextAlignLocked = false;
			this.button2Dash5.TextColorKey = "MainMenu.QuadText";
			this.button2Dash5.TextDatabaseKey = null;
			this.button2Dash5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
			this.button2Dash5.TextMargin = 0;
			this.button2Dash5.TextOpacity = ((short)(255));
			this.button2Dash5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button2Dash5.TextUseParentText = true;
			this.button2Dash5.Trimming = System.Drawing.StringTrimming.Word;
			this.button2Dash5.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// divider
			// 
			this.divider.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(51)), ((System.Byte)(51)));
			this.divider.Location = new System.Drawing.Point(52, 533);
			this.divider.Name = "divider";
			this.divider.Size = new System.Drawing.Size(1374, 1);
			this.divider.TabIndex = 66;
			this.divider.TabStop = false;
			// 
			// buttonLabel1
			// 
			this.buttonLabel1.DatabaseKey = null;
			this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.buttonLabel1.ForeColor = System.Drawing.Color.White;
			this.buttonLabel1.IdentifierForControl = null;
			this.buttonLabel1.Location = new System.Drawing.Point(178, 413);
			this.buttonLabel1.Name = "buttonLabel1";
			this.buttonLabel1.Size = new System.Drawing.Size(388, 60);
			this.buttonLabel1.StaticContentControl = true;
			this.buttonLabel1.TabIndex = 67;
			this.buttonLabel1.Text = "buttonLabel1";
			this.buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel1.TextAlignLocked = false;
			this.buttonLabel1.TextColorKey = "MainMenu.QuadText";
			this.buttonLabel1.TextDatabaseKey = null;
			this.buttonLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.buttonLabel1.TextMargin = 0;
			this.buttonLabel1.TextOpacity = ((short)(255));
			this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel1.TextUseParentText = true;
			this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel1.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// buttonLabel2
			// 
			this.buttonLabel2.DatabaseKey = null;
			this.buttonLabel2.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.buttonLabel2.ForeColor = System.Drawing.Color.White;
			this.buttonLabel2.IdentifierForControl = null;
			this.buttonLabel2.Location = new System.Drawing.Point(178, 856);
			this.buttonLabel2.Name = "buttonLabel2";
			this.buttonLabel2.Size = new System.Drawing.Size(388, 60);
			this.buttonLabel2.StaticContentControl = true;
			this.buttonLabel2.TabIndex = 68;
			this.buttonLabel2.Text = "buttonLabel2";
			this.buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel2.TextAlignLocked = false;
			this.buttonLabel2.TextColorKey = "MainMenu.QuadText";
			this.buttonLabel2.TextDatabaseKey = null;
			this.buttonLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KosPrimaryText;
			this.buttonLabel2.TextMargin = 0;
			this.buttonLabel2.TextOpacity = ((short)(255));
			this.buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel2.TextUseParentText = true;
			this.buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel2.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// FormKioskTwoUpWithDescriptionMenuXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.imageBox1);
			this.Controls.Add(this.buttonLabel1);
			this.Controls.Add(this.Button1Description5);
			this.Controls.Add(this.button1Dash5);
			this.Controls.Add(this.Button1Description4);
			this.Controls.Add(this.button1Dash4);
			this.Controls.Add(this.Button1Description3);
			this.Controls.Add(this.button1Dash3);
			this.Controls.Add(this.Button1Description2);
			this.Controls.Add(this.button1Dash2);
			this.Controls.Add(this.Button1Description1);
			this.Controls.Add(this.button1Dash1);
			this.Controls.Add(this.button1Title);
			this.Controls.Add(this.button2Title);
			this.Controls.Add(this.Button2Description5);
			this.Controls.Add(this.button2Dash5);
			this.Controls.Add(this.Button2Description4);
			this.Controls.Add(this.button2Dash4);
			this.Controls.Add(this.Button2Description3);
			this.Controls.Add(this.button2Dash3);
			this.Controls.Add(this.Button2Description2);
			this.Controls.Add(this.button2Dash2);
			this.Controls.Add(this.Button2Description1);
			this.Controls.Add(this.button2Dash1);
			this.Controls.Add(this.buttonLabel2);
			this.Controls.Add(this.imageBox2);
			this.Controls.Add(this.divider);
			this.MessageTextKey = "FormKioskTwoUpWithDescriptonMenu.Message";
			this.Name = "FormKioskTwoUpWithDescriptionMenuXL";
			this.ShowInTaskbar = false;
			this.Text = "FormKioskTwoUpWithDescriptonMenu";
			this.Controls.SetChildIndex(this.divider, 0);
			this.Controls.SetChildIndex(this.imageBox2, 0);
			this.Controls.SetChildIndex(this.buttonLabel2, 0);
			this.Controls.SetChildIndex(this.button2Dash1, 0);
			this.Controls.SetChildIndex(this.Button2Description1, 0);
			this.Controls.SetChildIndex(this.button2Dash2, 0);
			this.Controls.SetChildIndex(this.Button2Description2, 0);
			this.Controls.SetChildIndex(this.button2Dash3, 0);
			this.Controls.SetChildIndex(this.Button2Description3, 0);
			this.Controls.SetChildIndex(this.button2Dash4, 0);
			this.Controls.SetChildIndex(this.Button2Description4, 0);
			this.Controls.SetChildIndex(this.button2Dash5, 0);
			this.Controls.SetChildIndex(this.Button2Description5, 0);
			this.Controls.SetChildIndex(this.button2Title, 0);
			this.Controls.SetChildIndex(this.button1Title, 0);
			this.Controls.SetChildIndex(this.button1Dash1, 0);
			this.Controls.SetChildIndex(this.Button1Description1, 0);
			this.Controls.SetChildIndex(this.button1Dash2, 0);
			this.Controls.SetChildIndex(this.Button1Description2, 0);
			this.Controls.SetChildIndex(this.button1Dash3, 0);
			this.Controls.SetChildIndex(this.Button1Description3, 0);
			this.Controls.SetChildIndex(this.button1Dash4, 0);
			this.Controls.SetChildIndex(this.Button1Description4, 0);
			this.Controls.SetChildIndex(this.button1Dash5, 0);
			this.Controls.SetChildIndex(this.Button1Description5, 0);
			this.Controls.SetChildIndex(this.buttonLabel1, 0);
			this.Controls.SetChildIndex(this.imageBox1, 0);
			((System.ComponentModel.ISupportInitialize)(this.divider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition_Members

		public void KioskViewActivated()
		{
			// The flag is read before EnteringForm so it can be passed along. It is also kept in a
			// field because HandleTimeout depends on it.
			MoreShoppingMode = MyController.IsMoreShopping();
			MyController.EnteringForm(_menuName, MoreShoppingMode);

			SetupCurrentOrderIndicator();

			DisplayMenu();
		}

		private void menuButton_Click(object sender, System.EventArgs e)
		{
			// The Tag holds the slot index set by SetupMenuButton. The controller returns true
			// when the slots should be filled again.
			int index = (int)((Control)sender).Tag;

			if (MyController.MenuButtonPressed(index))
			{
				DisplayMenu();
			}
		}

		public override bool QueueManagerButtonVisible
		{
			get
			{
				return true;
			}
		}

		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// In more-shopping mode the base timeout behaviour runs. Otherwise the timeout goes to the
		/// controller only if it implements IKioskTimeoutHandler, and nothing happens if it does
		/// not.
		/// </summary>
		public override void HandleTimeout()
		{
			if (MoreShoppingMode)
			{
				base.HandleTimeout();
				return;
			}

			IKioskTimeoutHandler handler = Controller as IKioskTimeoutHandler;

			if (handler != null)
			{
				handler.HandleTimeout();
			}
		}

		public override void HandlePrevious()
		{
			MyController.PreviousClicked();
		}

		public override bool HandleStartOver()
		{
			// Reports the start-over as handled, whatever the controller returns.
			MyController.StartOverClicked();
			return true;
		}

		#endregion
		
		#region private methods

		/// <summary>
		/// The loop is bounded by the number of slots, so items beyond two are never shown. For
		/// example, an item count of 1 fills slot 0 and hides slot 1, and a count of 0 (as from the
		/// dummy controller) hides both.
		/// </summary>
		private void DisplayMenu()
		{
			MessageTextKey = MyController.MenuInstructionsKey;
			
			int itemCount = MyController.MenuItemCount;

			for (int i = 0; i < _labels.Length; i++)
			{
				if (i < itemCount)
				{
					SetupMenuButton(i);
				}
				else
				{
					ShowMenuButton(i, false);	
				}
			}
		}

		/// <summary>
		/// Labels, images, titles, descriptions and bullets all get the slot index as their Tag, so
		/// a click on any part of the slot reports the same index.
		/// </summary>
		private void SetupMenuButton(int index)
		{
			_labels[index].TextDatabaseKey = MyController.LabelDatabaseKey(index);
			_images[index].DatabaseKey = MyController.ImageDatabaseKey(index);

			_labels[index].Tag = index;
			_images[index].Tag = index;

			_descriptionTitle[index].TextDatabaseKey = MyController.DescriptionTitleDatabaseKey(index);

			_descriptionTitle[index].Tag = index;
			
			for (int i = 0; i < 5; i++)
			{
				_description[index*5 + i].TextDatabaseKey = MyController.DescriptionDatabaseKey(index, i);

				_description[index * 5 + i].Tag = index;
				_descriptionBullets[index * 5 + i].Tag = index;

				// A description line and its bullet are shown only when the controller returns a
				// non-empty key. This is decided again on every redraw, so lines that have become
				// empty are hidden.
				if (_description[index*5+i].TextDatabaseKey != null && _description[index * 5 + i].TextDatabaseKey.Length > 0)
					{
						_description[index*5+i].Visible = true;
						_descriptionBullets[index * 5 + i].Visible = true;
					}
				else
					{
						_description[index*5+i].Visible = false;
						_descriptionBullets[index * 5 + i].Visible = false;
				}
      
			}
			
			// Showing the slot changes only the label, image and title, leaving the description
			// lines with the visibility set in the loop above.
			ShowMenuButton(index, true);
		}

		/// <summary>
		/// Hiding a slot also hides all five of its description lines and bullets. Showing a slot
		/// leaves those lines as they are.
		/// </summary>
		private void ShowMenuButton(int index, bool show)
		{
			_labels[index].Visible = show;
			_images[index].Visible = show;
			_descriptionTitle[index].Visible = show;
			if (!show)
			{
				for (int i = 0; i < 5; i++)
				{
					_description[index*5 + i].Visible = false;
					_descriptionBullets[index*5 + i].Visible = false;
				}
			}
		}
		#endregion

		#region Data Members

		private bool MoreShoppingMode
		{
			get { return _moreShoppingMode;}
			set {_moreShoppingMode = value;}
		}


		/// <summary>
		/// Every key it returns is empty and its item count is zero. With it in use, DisplayMenu
		/// hides both slots and clicks always ask for a redraw.
		/// </summary>
		public class DummyController : KioskFormController, FormKioskTwoUpWithDescriptonMenu.IController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{
			}

			#region IController Members

			public void EnteringForm(string menuName, bool moreShoppingMode)
			{
			}

			public bool MenuButtonPressed(int index)
			{
				return true;
			}

			public string LabelDatabaseKey(int index)
			{
				return "";
			}

			public string ButtonDatabaseKey(int index)
			{
				return "";
			}

			public string ImageDatabaseKey(int index)
			{
				return "";
			}

			public string DescriptionTitleDatabaseKey(int index)
			{
				return "";
			}

			public string DescriptionDatabaseKey(int index, int linenumber)
			{
				return "";
			}

			public int MenuItemCount
			{
				get
				{
				return 0;
				}
			}

			public bool StartOverClicked()
			{
				return true;
			}

			public bool PreviousClicked()
			{
				return true;
			}

			public string MenuInstructionsKey
			{
				get
				{
					return "";
				}
			}

			public string CurrentOrderMessage
			{
				get
				{
					return "";
				}
			}

			public bool IsMoreShopping()
			{
				return false;
			}

			#endregion
		}

		private void SetupCurrentOrderIndicator()
		{
			string orderMessage = MyController.CurrentOrderMessage;
			
			if (MoreShoppingMode)
			{
			}
		}
		#endregion
		
		private System.ComponentModel.Container components;

		private LoggingHelper _logger;

		//controls
		private ImageBox imageBox1;
		private ImageBox imageBox2;

		//data members
		private DummyController _dummy;
		/// <summary>
		/// Set from the controller on each activation and read by HandleTimeout.
		/// </summary>
		private bool _moreShoppingMode;

		//other
		private TransparentLabel[] _labels;
		private ImageBox[] _images;

		private TransparentLabel[] _descriptionTitle;
		private TransparentLabel[] _description;
		private TransparentLabel[] _descriptionBullets;

		private TransparentLabel button1Title;
		private TransparentLabel button2Title;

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
		private PictureBox divider;
		private TransparentLabel buttonLabel1;
		private TransparentLabel buttonLabel2;

		private string _menuName;
	}
}
