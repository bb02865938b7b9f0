/*
 * Shows the numbered help pages for a help table and error code. OnLoad counts the pages that
 * exist, then shows page 1. Previous and Next move within that count, and each page shows its
 * text, with any arguments substituted, and its picture. Texts and pictures come from a
 * HelpMediaSupport created on first use. It reads the help text database when that file is
 * configured and exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.OnlineHelp
{
	/// <summary>
	/// The on-line help dialog that a screen opens for a device problem: the help pages of a help table
	/// (the device's) and an error code. Page n is the text "&lt;table&gt;.&lt;code&gt;.&lt;n&gt;" of the help text database
	/// (path help-text-database; the kiosk's texts without it), with the picture of the same key; the
	/// arguments are put into the texts. Previous and next page through them, OK and Cancel close.
	/// </summary>
	public class PopUpHelp : DialogBaseForm
	{
		protected PictureBox backgroundPanel;
		protected PictureBox picPlatform;
		protected ImageButton previousBtn;
		protected ImageButton okButton;
		protected ImageButton nextButton;
		protected ImageButton cancelButton;
		protected TransparentLabel pageInfoLabel;
		protected ImageBox borderPanel1;
		protected TransparentLabel transparentLabel1;
		protected TransparentLabel transparentLabel2;
		protected TransparentLabel transparentLabel3;
		protected TransparentLabel cancelLabel;
		protected TransparentLabel helpTextLabel;

		/// <summary>
		/// Left null until Helpmedia creates it, so a subclass can assign its own media before the
		/// first page is read.
		/// </summary>
		protected MediaSupport helpmedia;

		private string _helpTable;
		private int _errorCode;
		private string[] _args;
		/// <summary>
		/// Number of pages found from 1 up to the first missing one; a later page after a gap is
		/// never counted.
		/// </summary>
		private int _pageCount;
		/// <summary>
		/// Current page, from 1; stays 1 when there are no pages.
		/// </summary>
		private int _page;

		public PopUpHelp(string helpTable)
			: this(helpTable, 0)
		{
		}

		public PopUpHelp(string device, int errorCode, params string[] args)
		{
			// A null device becomes empty, so its keys start with a dot, such as ".0.1".
			_helpTable = device == null ? "" : device;
			_errorCode = errorCode;
			_args = args;
			InitializeComponent();
		}

		/// <summary>
		/// The texts and pictures of the help pages.
		/// </summary>
		protected MediaSupport Helpmedia
		{
			get
			{
				if (helpmedia == null)
				{
					helpmedia = new HelpMediaSupport();
				}
				return helpmedia;
			}
		}

		/// <summary>
		/// Buttons and labels are added first and backgroundPanel last; later controls lie further
		/// back, so the background stays behind everything.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			backgroundPanel = new PictureBox();
			picPlatform = new PictureBox();
			previousBtn = NewButton("previousBtn", "Common.Previous", new Point(200, 500));
			nextButton = NewButton("nextButton", "Common.Next", new Point(480, 500));
			okButton = NewButton("okButton", "Common.OK", new Point(620, 500));
			cancelButton = NewButton("cancelButton", "Common.Cancel", new Point(60, 500));
			pageInfoLabel = NewLabel("pageInfoLabel", new Rectangle(300, 515, 160, 30));
			transparentLabel1 = NewLabel("transparentLabel1", new Rectangle(600, 560, 100, 30));
			transparentLabel1.TextDatabaseKey = "Common.OK";
			transparentLabel2 = NewLabel("transparentLabel2", new Rectangle(180, 560, 100, 30));
			transparentLabel2.TextDatabaseKey = "CommonForm.Previous";
			transparentLabel3 = NewLabel("transparentLabel3", new Rectangle(460, 560, 100, 30));
			transparentLabel3.TextDatabaseKey = "CommonForm.Next";
			cancelLabel = NewLabel("cancelLabel", new Rectangle(40, 560, 100, 30));
			cancelLabel.TextDatabaseKey = "Common.Cancel";
			helpTextLabel = NewLabel("helpTextLabel", new Rectangle(40, 300, 680, 170));
			helpTextLabel.TextAlign = ContentAlignment.TopLeft;
			borderPanel1 = new ImageBox();
			borderPanel1.Name = "borderPanel1";
			borderPanel1.Bounds = new Rectangle(40, 485, 680, 3);

			backgroundPanel.Name = "backgroundPanel";
			backgroundPanel.Bounds = new Rectangle(0, 0, 760, 600);
			backgroundPanel.BackColor = Color.Transparent;
			picPlatform.Name = "picPlatform";
			picPlatform.Bounds = new Rectangle(180, 30, 400, 260);
			picPlatform.SizeMode = PictureBoxSizeMode.Zoom;
			picPlatform.BackColor = Color.Transparent;

			previousBtn.Click += new EventHandler(previousBtn_Click);
			nextButton.Click += new EventHandler(nextButton_Click);
			okButton.Click += new EventHandler(okButton_Click);
			cancelButton.Click += new EventHandler(cancelButton_Click);

			Controls.Add(picPlatform);
			Controls.Add(borderPanel1);
			Controls.Add(backgroundPanel);
			ClientSize = new Size(760, 600);
			BackgroundDatabaseKey = "Dialog.PopUpHelpDialog.Background";
			Name = "PopUpHelp";
			ResumeLayout(false);
		}

		private ImageButton NewButton(string name, string databaseKey, Point location)
		{
			ImageButton button = new ImageButton();
			button.Name = name;
			button.DatabaseKey = databaseKey;
			button.Bounds = new Rectangle(location, new Size(56, 56));
			Controls.Add(button);
			return button;
		}

		private TransparentLabel NewLabel(string name, Rectangle bounds)
		{
			TransparentLabel label = new TransparentLabel();
			label.Name = name;
			label.Bounds = bounds;
			label.ForeColor = Color.White;
			label.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(label);
			return label;
		}

		#region Layout set by the screens that show the help

		/// <summary>The text key of the OK button's label.</summary>
		public string ButtonLabelKey { get { return transparentLabel1.TextDatabaseKey; } set { transparentLabel1.TextDatabaseKey = value; } }
		public Point ButtonLocation { get { return okButton.Location; } set { okButton.Location = value; } }
		public Point ButtonLabelLocation { get { return transparentLabel1.Location; } set { transparentLabel1.Location = value; } }
		public Size ButtonLabelSize { get { return transparentLabel1.Size; } set { transparentLabel1.Size = value; } }

		/// <summary>The graphic key of the cancel button.</summary>
		public string CancelButtonKey { get { return cancelButton.DatabaseKey; } set { cancelButton.DatabaseKey = value; } }
		public string CancelButtonLabelKey { get { return cancelLabel.TextDatabaseKey; } set { cancelLabel.TextDatabaseKey = value; } }
		public Point CancelButtonLocation { get { return cancelButton.Location; } set { cancelButton.Location = value; } }
		public Point CancelButtonLabelLocation { get { return cancelLabel.Location; } set { cancelLabel.Location = value; } }
		public Size CancelButtonLabelSize { get { return cancelLabel.Size; } set { cancelLabel.Size = value; } }
		public bool CancelButtonVisible
		{
			get { return cancelButton.Visible; }
			// Hides the label together with the button so no caption is left without its button.
			set { cancelButton.Visible = value; cancelLabel.Visible = value; }
		}

		/// <summary>The graphic key of the dialog's background.</summary>
		public string BackgroundKey { get { return BackgroundDatabaseKey; } set { BackgroundDatabaseKey = value; } }

		/// <summary>The height of the help page's picture.</summary>
		public int ImageHeight { get { return picPlatform.Height; } set { picPlatform.Height = value; } }

		/// <summary>Puts the help text right under the picture, as wide as it.</summary>
		public void AlignTextWithImage()
		{
			// Leaves 10 pixels above and below the text. With the default layout the picture ends
			// at 290 and the border starts at 485, so the text runs from 300 with height 175; a
			// negative height becomes 0.
			helpTextLabel.Bounds = new Rectangle(picPlatform.Left, picPlatform.Bottom + 10,
				picPlatform.Width, Math.Max(0, borderPanel1.Top - picPlatform.Bottom - 20));
		}

		#endregion

		/// <summary>
		/// The key of page n (from 1) of the help.
		/// </summary>
		protected string PageKey(int page)
		{
			// Table X, error code 7 and page 2 give "X.7.2".
			return _helpTable + "." + _errorCode + "." + page;
		}

		private bool PageExists(int page)
		{
			string key = PageKey(page);
			string text = Helpmedia.GetTextStringDef(key, null);
			// A page exists if its text is non-empty and differs from the key, or if a picture has
			// that key; a picture alone is enough.
			return (text != null && text.Length > 0 && text != key) || Helpmedia.IsValidBitmap(key);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_pageCount = 0;
			// Counts from page 1 upward and stops at the first page that does not exist.
			while (PageExists(_pageCount + 1))
			{
				_pageCount++;
			}
			ShowPage(1);
		}

		private void ShowPage(int page)
		{
			// Clamps to 1..page count; with 3 pages, 5 becomes 3 and 0 becomes 1; with no pages it
			// is 1.
			_page = Math.Max(1, Math.Min(page, Math.Max(1, _pageCount)));
			string key = PageKey(_page);
			DisplayHelpTextLabel(key, _args);
			// Clears the picture when the page has none, so the previous page's picture does not
			// stay.
			picPlatform.Image = Helpmedia.IsValidBitmap(key) ? Helpmedia.GetBitmap(key) : null;
			// With no pages it shows "0 / 0", and both navigation buttons are disabled below.
			pageInfoLabel.Text = (_pageCount == 0 ? 0 : _page) + " / " + _pageCount;
			previousBtn.Enabled = _page > 1;
			nextButton.Enabled = _page < _pageCount;
		}

		/// <summary>
		/// Shows the text of the help page (its arguments put in) in the help text label.
		/// </summary>
		protected virtual void DisplayHelpTextLabel(string textID, params string[] args)
		{
			if (textID != null && textID.Length > 0)
			{
				// An explicit null or empty argument list reads the text as is.
				if (args != null && args.Length > 0)
				{
					helpTextLabel.Text = Helpmedia.GetTextStringSubst(textID, args);
				}
				else
				{
					helpTextLabel.Text = Helpmedia.GetTextString(textID);
				}
				helpTextLabel.Invalidate();
			}
		}

		private void previousBtn_Click(object sender, EventArgs e)
		{
			ShowPage(_page - 1);
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			ShowPage(_page + 1);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Setting DialogResult before closing lets the caller that showed the dialog modally
			// see which button closed it.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// The texts and pictures of the help database (path help-text-database).
		/// </summary>
		private class HelpMediaSupport : MediaSupport
		{
			protected override void Initialize()
			{
				base.Initialize();
				string path = PathAccessor.GetPath("help-text-database");
				// Without a configured, existing file the base media's texts are kept.
				if (path != null && path.Length > 0 && System.IO.File.Exists(path))
				{
					// The base text database is closed before it is replaced by the one at the
					// help path.
					m_txtAccessor.CloseDataBase("");
					m_txtAccessor = new TextAccessor();
					m_txtAccessor.ReplaceNewlines = true;
					m_txtAccessor.OpenDataBase(path);
				}
			}
		}
	}
}
