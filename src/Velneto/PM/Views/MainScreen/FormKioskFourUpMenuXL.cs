/*
 * Drives a 1920x1080 kiosk menu with up to four clickable tiles, each an image over a label, and
 * the separator lines between them. The constructor reads the menu name from the navigator and
 * fills index-ordered arrays of labels, images and separators. On activation the form reads the
 * more-shopping mode, tells the controller which menu it is entering, then redraws from the
 * controller's item count and database keys. A tile click sends its slot index to the controller
 * and redraws if the controller returns true. Timeouts go to the base class in more-shopping mode,
 * and otherwise to the controller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.MainScreen;

public class FormKioskFourUpMenuXL : KioskFormBaseXL, IKioskViewTransition
{
	private System.ComponentModel.Container components;

	private LoggingHelper _logger;

	private TransparentLabel buttonLabel1;

	private TransparentLabel buttonLabel2;

	private TransparentLabel buttonLabel3;

	private TransparentLabel buttonLabel4;

	private ImageBox imageBox1;

	private ImageBox imageBox2;

	private ImageBox imageBox3;

	private ImageBox imageBox4;

	private ImageBox separater2;

	private ImageBox separater4;

	private ImageBox separater1;

	private ImageBox separater3;

	private DummyController _dummy;

	private bool _moreShoppingMode;

	private TransparentLabel[] _labels;

	private ImageBox[] _images;

	private ImageBox[] _separaters;

	private string _menuName;

	/// <summary>
	/// When no controller is attached and DebugMode is on, a dummy is created once and reused.
	/// Otherwise the cast yields null if the controller lacks this interface.
	/// </summary>
	private FormKioskFourUpMenu.IController MyController
	{
		get
		{
			if ((object)base.Controller == null && base.DebugMode)
			{
				if ((object)_dummy == null)
				{
					_dummy = new DummyController((Navigator)null);
				}
				return _dummy;
			}
			return (object)base.Controller as FormKioskFourUpMenu.IController;
		}
	}

	public FormKioskFourUpMenuXL(ViewSettings viewSettings)
		: base(viewSettings)
	{
		InitializeComponent();
		_logger = new LoggingHelper("FormKioskFourUpMenuXL");
		_menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
		// A missing or empty StartMenu attribute falls back to the fixed default menu name.
		if (_menuName == null || _menuName.Length == 0)
		{
			_menuName = "[digi-prints-minutes]";
		}
		// Array slot i matches controller item index i. DisplayMenu and SetupMenuButton index
		// these arrays with the same value, so the order here sets which tile shows which item.
		_labels = new TransparentLabel[4] { buttonLabel1, buttonLabel2, buttonLabel3, buttonLabel4 };
		_images = new ImageBox[4] { imageBox1, imageBox2, imageBox3, imageBox4 };
		_separaters = new ImageBox[4] { separater1, separater2, separater3, separater4 };
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		buttonLabel1 = new TransparentLabel();
		buttonLabel2 = new TransparentLabel();
		buttonLabel3 = new TransparentLabel();
		buttonLabel4 = new TransparentLabel();
		imageBox1 = new ImageBox();
		imageBox2 = new ImageBox();
		imageBox3 = new ImageBox();
		imageBox4 = new ImageBox();
		separater2 = new ImageBox();
		separater4 = new ImageBox();
		separater1 = new ImageBox();
		separater3 = new ImageBox();
		base.SuspendLayout();
		buttonLabel1.DatabaseKey = null;
		buttonLabel1.Font = new System.Drawing.Font("Arial", 10f);
		buttonLabel1.FontCategory = (TextCategory)1;
		buttonLabel1.ForeColor = System.Drawing.Color.White;
		buttonLabel1.IdentifierForControl = null;
		buttonLabel1.Location = new System.Drawing.Point(264, 404);
		buttonLabel1.Name = "buttonLabel1";
		buttonLabel1.Size = new System.Drawing.Size(216, 100);
		buttonLabel1.StaticContentControl = true;
		buttonLabel1.TabIndex = 26;
		buttonLabel1.Text = "label";
		buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		buttonLabel1.TextAlignLocked = false;
		buttonLabel1.TextColorKey = "MainMenu.NUpText";
		buttonLabel1.TextDatabaseKey = null;
		buttonLabel1.TextFontCategory = (TextCategory)1;
		buttonLabel1.TextMargin = 0;
		buttonLabel1.TextOpacity = 255;
		buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
		buttonLabel1.TextUseParentText = true;
		buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
		buttonLabel1.Click += new System.EventHandler(menuButton_Click);
		buttonLabel2.DatabaseKey = null;
		buttonLabel2.Font = new System.Drawing.Font("Arial", 10f);
		buttonLabel2.FontCategory = (TextCategory)1;
		buttonLabel2.ForeColor = System.Drawing.Color.White;
		buttonLabel2.IdentifierForControl = null;
		buttonLabel2.Location = new System.Drawing.Point(1002, 404);
		buttonLabel2.Name = "buttonLabel2";
		buttonLabel2.Size = new System.Drawing.Size(216, 100);
		buttonLabel2.StaticContentControl = true;
		buttonLabel2.TabIndex = 28;
		buttonLabel2.Text = "label";
		buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		buttonLabel2.TextAlignLocked = false;
		buttonLabel2.TextColorKey = "MainMenu.NUpText";
		buttonLabel2.TextDatabaseKey = null;
		buttonLabel2.TextFontCategory = (TextCategory)1;
		buttonLabel2.TextMargin = 0;
		buttonLabel2.TextOpacity = 255;
		buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
		buttonLabel2.TextUseParentText = true;
		buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
		buttonLabel2.Click += new System.EventHandler(menuButton_Click);
		buttonLabel3.DatabaseKey = null;
		buttonLabel3.Font = new System.Drawing.Font("Arial", 10f);
		buttonLabel3.FontCategory = (TextCategory)1;
		buttonLabel3.ForeColor = System.Drawing.Color.White;
		buttonLabel3.IdentifierForControl = null;
		buttonLabel3.Location = new System.Drawing.Point(264, 867);
		buttonLabel3.Name = "buttonLabel3";
		buttonLabel3.Size = new System.Drawing.Size(216, 100);
		buttonLabel3.StaticContentControl = true;
		buttonLabel3.TabIndex = 30;
		buttonLabel3.Text = "label";
		buttonLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		buttonLabel3.TextAlignLocked = false;
		buttonLabel3.TextColorKey = "MainMenu.NUpText";
		buttonLabel3.TextDatabaseKey = null;
		buttonLabel3.TextFontCategory = (TextCategory)1;
		buttonLabel3.TextMargin = 0;
		buttonLabel3.TextOpacity = 255;
		buttonLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
		buttonLabel3.TextUseParentText = true;
		buttonLabel3.Trimming = System.Drawing.StringTrimming.Word;
		buttonLabel3.Click += new System.EventHandler(menuButton_Click);
		buttonLabel4.DatabaseKey = null;
		buttonLabel4.Font = new System.Drawing.Font("Arial", 10f);
		buttonLabel4.FontCategory = (TextCategory)1;
		buttonLabel4.ForeColor = System.Drawing.Color.White;
		buttonLabel4.IdentifierForControl = null;
		buttonLabel4.Location = new System.Drawing.Point(1002, 867);
		buttonLabel4.Name = "buttonLabel4";
		buttonLabel4.Size = new System.Drawing.Size(216, 100);
		buttonLabel4.StaticContentControl = true;
		buttonLabel4.TabIndex = 32;
		buttonLabel4.Text = "label";
		buttonLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		buttonLabel4.TextAlignLocked = false;
		buttonLabel4.TextColorKey = "MainMenu.NUpText";
		buttonLabel4.TextDatabaseKey = null;
		buttonLabel4.TextFontCategory = (TextCategory)1;
		buttonLabel4.TextMargin = 0;
		buttonLabel4.TextOpacity = 255;
		buttonLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
		buttonLabel4.TextUseParentText = true;
		buttonLabel4.Trimming = System.Drawing.StringTrimming.Word;
		buttonLabel4.Click += new System.EventHandler(menuButton_Click);
		imageBox1.DatabaseKey = null;
		imageBox1.IdentifierForControl = null;
		imageBox1.Location = new System.Drawing.Point(128, 110);
		imageBox1.Name = "imageBox1";
		imageBox1.Size = new System.Drawing.Size(488, 294);
		imageBox1.StaticContentControl = false;
		imageBox1.TabIndex = 33;
		imageBox1.Click += new System.EventHandler(menuButton_Click);
		imageBox2.DatabaseKey = null;
		imageBox2.IdentifierForControl = null;
		imageBox2.Location = new System.Drawing.Point(867, 110);
		imageBox2.Name = "imageBox2";
		imageBox2.Size = new System.Drawing.Size(488, 294);
		imageBox2.StaticContentControl = false;
		imageBox2.TabIndex = 34;
		imageBox2.Click += new System.EventHandler(menuButton_Click);
		imageBox3.DatabaseKey = null;
		imageBox3.IdentifierForControl = null;
		imageBox3.Location = new System.Drawing.Point(128, 573);
		imageBox3.Name = "imageBox3";
		imageBox3.Size = new System.Drawing.Size(488, 294);
		imageBox3.StaticContentControl = false;
		imageBox3.TabIndex = 35;
		imageBox3.Click += new System.EventHandler(menuButton_Click);
		imageBox4.DatabaseKey = null;
		imageBox4.IdentifierForControl = null;
		imageBox4.Location = new System.Drawing.Point(867, 573);
		imageBox4.Name = "imageBox4";
		imageBox4.Size = new System.Drawing.Size(488, 294);
		imageBox4.StaticContentControl = false;
		imageBox4.TabIndex = 36;
		imageBox4.Click += new System.EventHandler(menuButton_Click);
		separater2.DatabaseKey = "Setup.HorizontalLine";
		separater2.IdentifierForControl = "Setup.HorizontalLine";
		separater2.Location = new System.Drawing.Point(52, 533);
		separater2.Name = "separater2";
		separater2.Size = new System.Drawing.Size(668, 3);
		separater2.StaticContentControl = false;
		separater2.TabIndex = 41;
		separater4.DatabaseKey = "Setup.HorizontalLine";
		separater4.IdentifierForControl = "Setup.HorizontalLine";
		separater4.Location = new System.Drawing.Point(759, 533);
		separater4.Name = "separater4";
		separater4.Size = new System.Drawing.Size(668, 3);
		separater4.StaticContentControl = false;
		separater4.TabIndex = 42;
		separater1.DatabaseKey = "Setup.VerticalLine";
		separater1.IdentifierForControl = "Setup.VerticalLine";
		separater1.Location = new System.Drawing.Point(739, 112);
		separater1.Name = "separater1";
		separater1.Size = new System.Drawing.Size(3, 411);
		separater1.StaticContentControl = false;
		separater1.TabIndex = 43;
		separater3.DatabaseKey = "Setup.VerticalLine";
		separater3.IdentifierForControl = "Setup.VerticalLine";
		separater3.Location = new System.Drawing.Point(739, 554);
		separater3.Name = "separater3";
		separater3.Size = new System.Drawing.Size(3, 411);
		separater3.StaticContentControl = false;
		separater3.TabIndex = 44;
		base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		base.ClientSize = new System.Drawing.Size(1920, 1080);
		base.Controls.Add(separater3);
		base.Controls.Add(separater1);
		base.Controls.Add(separater4);
		base.Controls.Add(separater2);
		base.Controls.Add(buttonLabel4);
		base.Controls.Add(buttonLabel3);
		base.Controls.Add(buttonLabel2);
		base.Controls.Add(imageBox4);
		base.Controls.Add(imageBox3);
		base.Controls.Add(imageBox2);
		base.Controls.Add(buttonLabel1);
		base.Controls.Add(imageBox1);
		base.MessageTextKey = "FormKioskFourUpMenu.Message";
		base.Name = "FormKioskFourUpMenuXL";
		base.ShowInTaskbar = false;
		base.Text = "FormKioskFourUpMenu";
		base.Controls.SetChildIndex(imageBox1, 0);
		base.Controls.SetChildIndex(buttonLabel1, 0);
		base.Controls.SetChildIndex(imageBox2, 0);
		base.Controls.SetChildIndex(imageBox3, 0);
		base.Controls.SetChildIndex(imageBox4, 0);
		base.Controls.SetChildIndex(buttonLabel2, 0);
		base.Controls.SetChildIndex(buttonLabel3, 0);
		base.Controls.SetChildIndex(buttonLabel4, 0);
		base.Controls.SetChildIndex(separater2, 0);
		base.Controls.SetChildIndex(separater4, 0);
		base.Controls.SetChildIndex(separater1, 0);
		base.Controls.SetChildIndex(separater3, 0);
		base.ResumeLayout(false);
	}

	public void KioskViewActivated()
	{
		// The mode is stored before EnteringForm so it can be passed along, and DisplayMenu runs
		// last so it reads the controller's state after entry.
		MoreShoppingMode = MyController.IsMoreShopping();
		MyController.EnteringForm(_menuName, MoreShoppingMode);
		DisplayMenu();
	}

	private void menuButton_Click(object sender, EventArgs e)
	{
		// This unboxes the int that SetupMenuButton stored in Tag. Only tiles that have been set
		// up carry one.
		int tag = (int)((Control)sender).Tag;
		if (MyController.MenuButtonPressed(tag))
		{
			DisplayMenu();
		}
	}

	public override bool QueueManagerButtonVisible => true;

	public override bool QueueManagerButtonVisibleWhenIdle => true;

	public override void HandleTimeout()
	{
		if (MoreShoppingMode)
		{
			base.HandleTimeout();
			return;
		}
		// When the controller does not implement IKioskTimeoutHandler, the timeout is ignored.
		IKioskTimeoutHandler kioskTimeoutHandler = (object)base.Controller as IKioskTimeoutHandler;
		if ((object)kioskTimeoutHandler != null)
		{
			kioskTimeoutHandler.HandleTimeout();
		}
	}

	public override void HandlePrevious()
	{
		MyController.PreviousClicked();
	}

	public override bool HandleStartOver()
	{
		MyController.StartOverClicked();
		return true;
	}

	private void DisplayMenu()
	{
		base.MessageTextKey = MyController.MenuInstructionsKey;
		int menuItemCount = MyController.MenuItemCount;
		// With 2 items, slots 0 and 1 are filled and shown, and slots 2 and 3 are hidden.
		for (int i = 0; i < 4; i++)
		{
			if (i < menuItemCount)
			{
				SetupMenuButton(i);
			}
			else
			{
				ShowMenuButton(i, show: false);
			}
		}
		// Index 0 is the upper vertical line, 1 the left horizontal, 2 the lower vertical and 3
		// the right horizontal. With 3 items, only the upper vertical and left horizontal lines
		// show. A count outside 1–4 leaves them unchanged.
		switch (menuItemCount)
		{
		case 1:
			_separaters[0].Visible = false;
			_separaters[1].Visible = false;
			_separaters[2].Visible = false;
			_separaters[3].Visible = false;
			break;
		case 2:
			_separaters[0].Visible = true;
			_separaters[1].Visible = false;
			_separaters[2].Visible = false;
			_separaters[3].Visible = false;
			break;
		case 3:
			_separaters[0].Visible = true;
			_separaters[1].Visible = true;
			_separaters[2].Visible = false;
			_separaters[3].Visible = false;
			break;
		case 4:
			_separaters[0].Visible = true;
			_separaters[1].Visible = true;
			_separaters[2].Visible = true;
			_separaters[3].Visible = true;
			break;
		}
	}

	private void SetupMenuButton(int index)
	{
		_labels[index].TextDatabaseKey = MyController.LabelDatabaseKey(index);
		_images[index].DatabaseKey = MyController.ImageDatabaseKey(index);
		_images[index].Tag = index;
		_labels[index].Tag = index;
		ShowMenuButton(index, show: true);
	}

	private void ShowMenuButton(int index, bool show)
	{
		_labels[index].Visible = show;
		_images[index].Visible = show;
		if (show)
		{
			// The label's background is refreshed only when it is being shown.
			_labels[index].RefreshBackground();
		}
	}

	private bool MoreShoppingMode
	{
		get
		{
			return _moreShoppingMode;
		}
		set
		{
			_moreShoppingMode = value;
		}
	}
}
