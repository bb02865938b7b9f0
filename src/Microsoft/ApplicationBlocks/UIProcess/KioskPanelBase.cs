using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Base of the floating tool panels shown over a kiosk view (editing panels, position dialog...):
	/// a borderless top-most window with a title from a text key, a background graphic from a key and
	/// an OK button that hides the panel.
	/// </summary>
	public class KioskPanelBase : Form
	{
		private TransparentLabel _titleLabel;
		private ImageButton _okButton;

		public KioskPanelBase()
		{
			InitializeComponent();
		}

		protected virtual int TitleHeight
		{
			get { return 50; }
		}

		private void InitializeComponent()
		{
			_titleLabel = new TransparentLabel();
			_okButton = new ImageButton();
			SuspendLayout();
			_okButton.DatabaseKey = "KioskPanel.OkButton";
			_okButton.Name = "okButton";
			_okButton.Size = new Size(TitleHeight - 6, TitleHeight - 6);
			_okButton.Location = new Point(ClientSize.Width - TitleHeight, 3);
			_okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_okButton.Click += new EventHandler(okButton_Click);
			_titleLabel.Name = "titleLabel";
			_titleLabel.ForeColor = Color.White;
			_titleLabel.FontCategory = TextCategory.FONTCAT_SCREEN_LABEL;
			_titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			_titleLabel.Location = new Point(10, 0);
			_titleLabel.Size = new Size(ClientSize.Width - TitleHeight - 20, TitleHeight);
			_titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(_okButton);
			Controls.Add(_titleLabel);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
			ResumeLayout(false);
		}

		/// <summary>
		/// The text key of the panel's title.
		/// </summary>
		public string setTitle
		{
			set { _titleLabel.TextDatabaseKey = value; }
		}

		/// <summary>
		/// The key of the panel's background graphic.
		/// </summary>
		public string setBackground
		{
			set
			{
				BackgroundImage = (value == null || value.Length == 0) ? null : MediaSupport.Instance.GetBitmap(value);
				BackgroundImageLayout = ImageLayout.Stretch;
				_titleLabel.RefreshBackground();
			}
		}

		public ContentAlignment setLabelAlignment
		{
			set { _titleLabel.TextAlign = value; }
		}

		/// <summary>
		/// The OK button closes (hides) the panel.
		/// </summary>
		public virtual void okButton_Click(object sender, EventArgs e)
		{
			Visible = false;
		}
	}
}
