/*
 * Shows a kiosk screen with up to four image buttons in a two-by-two grid, each with a caption
 * label. The buttons' content and behaviour come from a controller that implements IController.
 * When the view is activated, the controller is told the form is being entered. DisplayMenu then
 * fills the slots from the controller's item count and database keys, hides the unused slots, and
 * audio plays. A click sends the slot index to GoNavigate and redraws the menu. When no controller
 * is attached and DebugMode is on, a placeholder controller with one item is used instead.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Products
{
	public class FormKiosk4UpSelection : KioskFormBase, IKioskViewTransition
	{
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger = null;
		private TransparentLabel buttonLabel1;
		protected ImageButton button1;
		private TransparentLabel buttonLabel2;
		protected ImageButton button2;
		private TransparentLabel buttonLabel3;
		protected ImageButton button3;
		private TransparentLabel buttonLabel4;
		protected ImageButton button4;
		private ImageBox imageBox5;
		private ImageBox separater2;
		private ImageBox separater4;
		private ImageBox separater1;
		private ImageBox separater3;
		private DummyController _dummy;
		private ImageButton[] _buttons;
		private TransparentLabel[] _labels;
		private ImageBox[] _separaters;
        private String inString = null;
		private Microsoft.ApplicationBlocks.UIProcess.ViewSettings mViewSettings;

		/// <summary>
		/// Contract for the form's controller; every index it receives is a slot number from 0 to
		/// 3.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			bool GoNavigate(int index);
			string LabelDatabaseKey(int index);
			string ButtonDatabaseKey(int index);
			int MenuItemCount{get;}
			void SetViewSettings(Microsoft.ApplicationBlocks.UIProcess.ViewSettings vs);
			ViewChange ShouldShowForm();
		}

		/// <summary>
		/// Placeholder controller that reports a single menu item and asks for no view change.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{ 
			public DummyController(Navigator navigator)
				: base(navigator)
			{
			}
			
			public void EnteringForm()
			{
			}

			public bool GoNavigate(int index)
			{
				return true;
			}

			public string LabelDatabaseKey(int index)
			{
				return "foo";
			}
			public string ButtonDatabaseKey(int index)
			{
				return "foo";
			}

			public int MenuItemCount
			{
				get
				{
					return 1;
				}
			}
			public void SetViewSettings(Microsoft.ApplicationBlocks.UIProcess.ViewSettings vs)
			{
			}
            public ViewChange ShouldShowForm()
			{
				return ViewChange.None;
			}
		}

		public override ViewChange InitializeKioskFormView()
		{	
			// Settings are passed first so the controller has them when ShouldShowForm decides.
			MyController.SetViewSettings(mViewSettings);
			return MyController.ShouldShowForm();
		}
		
		/// <summary>
		/// Returns null when no controller is attached outside DebugMode, or when the attached
		/// controller does not implement IController.
		/// </summary>
		private IController MyController
		{ 
			get
			{
				if((Controller==null) && DebugMode)
				{
					if(_dummy==null)
					{ 
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				else return Controller as IController; 
			}
		}

		public FormKiosk4UpSelection(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
			: base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			mViewSettings = viewSettings;
			InitializeComponent();

			_logger = new LoggingHelper("FormKiosk4UpSelection");

            // This must run after InitializeComponent, which assigns the default message key; a
            // non-empty navigator attribute then replaces that default.
            inString = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            if ((inString != null) && (inString.Length > 0))
            {
                MessageTextKey = inString;
            }

			// Slot order is button1 to button4, so index 0 is the top-left button and index 3 the
			// bottom-right.
			_buttons = new ImageButton[] { button1, button2, button3, button4};
			_labels = new TransparentLabel[] { buttonLabel1,buttonLabel2,buttonLabel3,buttonLabel4 };
			_separaters = new ImageBox[] { separater1, separater2, separater3, separater4};
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false, only the base class cleanup runs.
			if( disposing )
			{
				foreach(ImageButton button in _buttons)
				{
					button.Dispose();
				}
				foreach(TransparentLabel label in _labels)
				{
					label.Dispose();
				}
				foreach(ImageBox separater in _separaters)
				{
					separater.Dispose();
				}

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
			this.separater2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.separater4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.separater1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.separater3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox5 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// buttonLabel1
			// 
			this.buttonLabel1.DatabaseKey = null;
			this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructivePromptLarge;
			this.buttonLabel1.ForeColor = System.Drawing.Color.White;
			this.buttonLabel1.IdentifierForControl = null;
			this.buttonLabel1.Location = new System.Drawing.Point(107, 296);
			this.buttonLabel1.Name = "buttonLabel1";
			this.buttonLabel1.Size = new System.Drawing.Size(216, 70);
			this.buttonLabel1.StaticContentControl = true;
			this.buttonLabel1.TabIndex = 26;
			this.buttonLabel1.Text = "label";
			this.buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel1.TextAlignLocked = false;
			this.buttonLabel1.TextColorKey = null;
			this.buttonLabel1.TextDatabaseKey = null;
			this.buttonLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructivePromptLarge;
			this.buttonLabel1.TextMargin = 0;
			this.buttonLabel1.TextOpacity = 255;
			this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel1.TextUseParentText = true;
			this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// button1
			// 
			this.button1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GlobalOptions;
			this.button1.DatabaseKey = "FormKioskMenu.Blank";
			this.button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
			this.button1.Hilighted = false;
			this.button1.IdentifierForControl = null;
			this.button1.Location = new System.Drawing.Point(151, 168);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(128, 128);
			this.button1.StaticContentControl = false;
			this.button1.TabIndex = 25;
			this.button1.Text = "imageButton2";
			this.button1.TextAlignLocked = false;
			this.button1.TextColorKey = null;
			this.button1.TextDatabaseKey = null;
			this.button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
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
			this.buttonLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructivePromptLarge;
			this.buttonLabel2.ForeColor = System.Drawing.Color.White;
			this.buttonLabel2.IdentifierForControl = null;
			this.buttonLabel2.Location = new System.Drawing.Point(509, 296);
			this.buttonLabel2.Name = "buttonLabel2";
			this.buttonLabel2.Size = new System.Drawing.Size(216, 70);
			this.buttonLabel2.StaticContentControl = true;
			this.buttonLabel2.TabIndex = 28;
			this.buttonLabel2.Text = "label";
			this.buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel2.TextAlignLocked = false;
			this.buttonLabel2.TextColorKey = null;
			this.buttonLabel2.TextDatabaseKey = null;
			this.buttonLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructivePromptLarge;
			this.buttonLabel2.TextMargin = 0;
			this.buttonLabel2.TextOpacity = 255;
			this.buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel2.TextUseParentText = true;
			this.buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// button2
			// 
			this.button2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GlobalOptions;
			this.button2.DatabaseKey = "FormKioskMenu.Blank";
			this.button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
			this.button2.Hilighted = false;
			this.button2.IdentifierForControl = null;
			this.button2.Location = new System.Drawing.Point(553, 168);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(128, 128);
			this.button2.StaticContentControl = false;
			this.button2.TabIndex = 27;
			this.button2.Text = "imageButton2";
			this.button2.TextAlignLocked = false;
			this.button2.TextColorKey = null;
			this.button2.TextDatabaseKey = null;
			this.button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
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
			this.buttonLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructivePromptLarge;
			this.buttonLabel3.ForeColor = System.Drawing.Color.White;
			this.buttonLabel3.IdentifierForControl = null;
			this.buttonLabel3.Location = new System.Drawing.Point(107, 632);
			this.buttonLabel3.Name = "buttonLabel3";
			this.buttonLabel3.Size = new System.Drawing.Size(216, 70);
			this.buttonLabel3.StaticContentControl = true;
			this.buttonLabel3.TabIndex = 30;
			this.buttonLabel3.Text = "label";
			this.buttonLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel3.TextAlignLocked = false;
			this.buttonLabel3.TextColorKey = null;
			this.buttonLabel3.TextDatabaseKey = null;
			this.buttonLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructivePromptLarge;
			this.buttonLabel3.TextMargin = 0;
			this.buttonLabel3.TextOpacity = 255;
			this.buttonLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel3.TextUseParentText = true;
			this.buttonLabel3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// button3
			// 
			this.button3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GlobalOptions;
			this.button3.DatabaseKey = "FormKioskMenu.Blank";
			this.button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
			this.button3.Hilighted = false;
			this.button3.IdentifierForControl = null;
			this.button3.Location = new System.Drawing.Point(151, 503);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(128, 128);
			this.button3.StaticContentControl = false;
			this.button3.TabIndex = 29;
			this.button3.Text = "imageButton2";
			this.button3.TextAlignLocked = false;
			this.button3.TextColorKey = null;
			this.button3.TextDatabaseKey = null;
			this.button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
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
			this.buttonLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructivePromptLarge;
			this.buttonLabel4.ForeColor = System.Drawing.Color.White;
			this.buttonLabel4.IdentifierForControl = null;
			this.buttonLabel4.Location = new System.Drawing.Point(509, 632);
			this.buttonLabel4.Name = "buttonLabel4";
			this.buttonLabel4.Size = new System.Drawing.Size(216, 70);
			this.buttonLabel4.StaticContentControl = true;
			this.buttonLabel4.TabIndex = 32;
			this.buttonLabel4.Text = "label";
			this.buttonLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonLabel4.TextAlignLocked = false;
			this.buttonLabel4.TextColorKey = null;
			this.buttonLabel4.TextDatabaseKey = null;
			this.buttonLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructivePromptLarge;
			this.buttonLabel4.TextMargin = 0;
			this.buttonLabel4.TextOpacity = 255;
			this.buttonLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel4.TextUseParentText = true;
			this.buttonLabel4.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// button4
			// 
			this.button4.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GlobalOptions;
			this.button4.DatabaseKey = "FormKioskMenu.Blank";
			this.button4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
			this.button4.Hilighted = false;
			this.button4.IdentifierForControl = null;
			this.button4.Location = new System.Drawing.Point(553, 503);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(128, 128);
			this.button4.StaticContentControl = false;
			this.button4.TabIndex = 31;
			this.button4.Text = "imageButton2";
			this.button4.TextAlignLocked = false;
			this.button4.TextColorKey = null;
			this.button4.TextDatabaseKey = null;
			this.button4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
			this.button4.TextMargin = 0;
			this.button4.TextOpacity = 255;
			this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.button4.TextUseParentText = false;
			this.button4.Trimming = System.Drawing.StringTrimming.Word;
			this.button4.Click += new System.EventHandler(this.menuButton_Click);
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
			// imageBox5
			// 
			this.imageBox5.DatabaseKey = "FormKioskMenu.WidePlatform";
			this.imageBox5.Location = new System.Drawing.Point(5, 82);
			this.imageBox5.Name = "imageBox5";
			this.imageBox5.Size = new System.Drawing.Size(818, 677);
			this.imageBox5.TabIndex = 40;
			// 
			// FormKiosk4UpSelection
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
			this.Controls.Add(this.buttonLabel1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.imageBox5);
			this.MessageTextKey = "FormKioskFourUpMenu.Message";
			this.Name = "FormKiosk4UpSelection";
			this.ShowInTaskbar = false;
			this.Text = "FormKiosk4UpSelection";
			this.Controls.SetChildIndex(this.imageBox5, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.buttonLabel1, 0);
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

		#region IKioskView Members
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			DisplayMenu();
			PlayAudio();
		}
		#endregion

		private void menuButton_Click(object sender, System.EventArgs e)
		{
			// Tag holds the slot index written by SetupMenuButton. The result of GoNavigate is
			// ignored, and the menu is redrawn either way.
			int number = (int)((Control)sender).Tag;
			MyController.GoNavigate(number);
			DisplayMenu();
		}

		private void DisplayMenu()
		{
			int itemCount = MyController.MenuItemCount;
			// For example, with MenuItemCount 2, slots 0 and 1 are filled and slots 2 and 3 are
			// hidden; a count above 4 still shows only four buttons.
			for(int i=0; i<4; i++)
			{
				if(i<itemCount)
				{
					SetupMenuButton(i);
				}
				else
				{
					ShowMenuButton(i,false);
				}
			}
		}
		
		private void SetupMenuButton(int index)
		{
			_buttons[index].DatabaseKey = MyController.ButtonDatabaseKey(index);
			string dbKey = MyController.LabelDatabaseKey(index);
			// An empty label key hides only the caption; the button itself is still shown.
			if(dbKey.Length > 0)
			{
				_labels[index].TextDatabaseKey = MyController.LabelDatabaseKey(index);
				_labels[index].Visible = true;
			}
			else
			{
				_labels[index].Visible = false;
			}
			_buttons[index].Tag = index;
			_buttons[index].Visible = true;
			return;
		}

		private void ShowMenuButton(int index, bool show)
		{
			_buttons[index].Visible = show;
			_labels[index].Visible = show;
		}
	}
}
