using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// A cell of the creative product screens (cards, calendars, collage backgrounds, photobook styles): the
	/// platform graphic (BackgroundDBKey), the creative's picture in its view rectangle (or a please-wait graphic
	/// while the picture is made), its label (a text key, or CreativeLabelText), an extra graphic over the picture
	/// and a line of additional information. Touching a selectable cell raises CreativeClicked; CellIndex tells
	/// the screen which creative the cell shows.
	/// </summary>
	public class CreativeThumb : KioskUserControlBase
	{
		private readonly ImageBox _platform = new ImageBox();
		private readonly PictureBox _picture = new PictureBox();
		private readonly ImageBox _extra = new ImageBox();
		private readonly ImageBox _pleaseWait = new ImageBox();
		private readonly TransparentLabel _label = new TransparentLabel();
		private readonly TransparentLabel _additionalInfo = new TransparentLabel();
		private int _cellIndex = -1;
		private bool _selectable = true;

		public event EventHandler CreativeClicked;

		public CreativeThumb()
		{
			_platform.Dock = DockStyle.Fill;
			_picture.SizeMode = PictureBoxSizeMode.Zoom;
			_picture.BackColor = Color.Transparent;
			_extra.Visible = false;
			_pleaseWait.DatabaseKey = "Common.PleaseWait";
			_pleaseWait.Visible = false;
			_label.TextAlign = ContentAlignment.MiddleCenter;
			_label.ForeColor = Color.White;
			_additionalInfo.TextAlign = ContentAlignment.MiddleCenter;
			_additionalInfo.ForeColor = Color.White;
			_additionalInfo.Visible = false;

			Controls.Add(_label);
			Controls.Add(_additionalInfo);
			Controls.Add(_extra);
			Controls.Add(_pleaseWait);
			Controls.Add(_picture);
			Controls.Add(_platform);

			foreach (Control control in Controls)
				control.Click += new EventHandler(Part_Click);
			Click += new EventHandler(Part_Click);
		}

		private void Part_Click(object sender, EventArgs e)
		{
			if (_selectable && CreativeClicked != null)
				CreativeClicked(this, e);
		}

		/// <summary>The graphic of the cell's platform.</summary>
		public string BackgroundDBKey
		{
			get { return _platform.DatabaseKey; }
			set { _platform.DatabaseKey = value; }
		}

		public Size CellSize
		{
			get { return Size; }
			set { Size = value; }
		}

		/// <summary>The creative shown (null: none yet).</summary>
		public Image Picture
		{
			get { return _picture.Image; }
			set { _picture.Image = value; }
		}

		public bool PictureVisible
		{
			get { return _picture.Visible; }
			set { _picture.Visible = value; }
		}

		/// <summary>Shows the please-wait graphic in place of the picture while it is made.</summary>
		public bool PleaseWaitVisible
		{
			get { return _pleaseWait.Visible; }
			set { _pleaseWait.Visible = value; }
		}

		public Point ViewLocation
		{
			get { return _picture.Location; }
			set { _picture.Location = value; _extra.Location = value; _pleaseWait.Location = value; }
		}

		public Size ViewSize
		{
			get { return _picture.Size; }
			set { _picture.Size = value; _extra.Size = value; _pleaseWait.Size = value; }
		}

		public Point LabelLocation
		{
			get { return _label.Location; }
			set { _label.Location = value; }
		}

		public Size LabelSize
		{
			get { return _label.Size; }
			set { _label.Size = value; }
		}

		/// <summary>The text key of the creative's name.</summary>
		public string CreativeLabelDatabaseKey
		{
			get { return _label.TextDatabaseKey; }
			set { _label.TextDatabaseKey = value; }
		}

		/// <summary>The creative's name as text.</summary>
		public string CreativeLabelText
		{
			get { return _label.Text; }
			set { _label.Text = value; }
		}

		/// <summary>The color key of the creative's name.</summary>
		public string CreativeLabelColorKey
		{
			get { return _label.TextColorKey; }
			set { _label.TextColorKey = value; }
		}

		/// <summary>A graphic drawn over the picture (e.g. a sample or new badge); null for none.</summary>
		public string ExtraCreativeDBKey
		{
			get { return _extra.DatabaseKey; }
			set
			{
				_extra.DatabaseKey = value;
				_extra.Visible = !string.IsNullOrEmpty(value);
			}
		}

		public string AdditionalInfoText
		{
			get { return _additionalInfo.Text; }
			set { _additionalInfo.Text = value; }
		}

		/// <summary>Shows the additional information under the creative's name.</summary>
		public bool AdditionalInfoVisible
		{
			get { return _additionalInfo.Visible; }
			set
			{
				_additionalInfo.Visible = value;
				_additionalInfo.Bounds = new Rectangle(_label.Left, _picture.Bottom, _label.Width, Math.Max(20, Height - _picture.Bottom));
			}
		}

		/// <summary>
		/// The platform graphic the screens draw under a creative they compose themselves (a blank of the view's
		/// size when the key has no graphic).
		/// </summary>
		public Image creativeBackgroundImage
		{
			get
			{
				Image background = string.IsNullOrEmpty(BackgroundDBKey) ? null : MediaSupport.Instance.GetBitmap(BackgroundDBKey);
				return background ?? new Bitmap(Math.Max(1, ViewSize.Width), Math.Max(1, ViewSize.Height));
			}
		}

		/// <summary>Which creative of the screen's list the cell shows.</summary>
		public int CellIndex
		{
			get { return _cellIndex; }
			set { _cellIndex = value; }
		}

		/// <summary>Whether a touch raises CreativeClicked.</summary>
		public bool Selectable
		{
			get { return _selectable; }
			set { _selectable = value; }
		}
	}
}
