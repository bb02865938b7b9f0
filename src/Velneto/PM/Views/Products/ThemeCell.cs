using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// One theme on the photo book theme screen (FormSelectTheme): the rendered pages of the theme side by side on
	/// the cell's background (its selected or unselected graphic), the theme's name and its number of designs.
	/// Touching the cell raises ThemeCellClicked; the screen then marks it Selected.
	/// </summary>
	public class ThemeCell : KioskUserControlBase
	{
		/// <summary>The pages of a theme the cell shows at most.</summary>
		private const int PagesShown = 3;

		private int _cellIndex;
		private int _numberOfDesigns;
		private string _themeName = "";
		private List<Image> _pageImages;
		private bool _selected;
		private string _backGroundDatabaseKeyUnSelected;
		private string _backGroundDatabaseKeySelected;

		/// <summary>The cell was touched.</summary>
		public event EventHandler ThemeCellClicked;

		public ThemeCell()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			Click += delegate(object sender, EventArgs e)
			{
				if (ThemeCellClicked != null)
				{
					ThemeCellClicked(this, e);
				}
			};
		}

		/// <summary>The index of the theme in its category that the cell shows.</summary>
		public int CellIndex
		{
			get { return _cellIndex; }
			set { _cellIndex = value; }
		}

		public int MaxPagesDisplayed
		{
			get { return PagesShown; }
		}

		public int NumberOfDesigns
		{
			get { return _numberOfDesigns; }
			set { _numberOfDesigns = value; Invalidate(); }
		}

		public string ThemeName
		{
			get { return _themeName; }
			set { _themeName = value ?? ""; Invalidate(); }
		}

		/// <summary>The theme's rendered pages, in order; null while none is rendered.</summary>
		public List<Image> PageImages
		{
			get { return _pageImages; }
			set { _pageImages = value; Invalidate(); }
		}

		public bool Selected
		{
			get { return _selected; }
			set { _selected = value; Invalidate(); }
		}

		public string BackGroundDatabaseKeyUnSelected
		{
			get { return _backGroundDatabaseKeyUnSelected; }
			set { _backGroundDatabaseKeyUnSelected = value; Invalidate(); }
		}

		public string BackGroundDatabaseKeySelected
		{
			get { return _backGroundDatabaseKeySelected; }
			set { _backGroundDatabaseKeySelected = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			string backgroundKey = _selected ? _backGroundDatabaseKeySelected : _backGroundDatabaseKeyUnSelected;
			Bitmap background = string.IsNullOrEmpty(backgroundKey) ? null : MediaSupport.Instance.GetBitmap(backgroundKey);
			if (background != null)
			{
				g.DrawImage(background, ClientRectangle);
			}
			else if (_selected)
			{
				g.FillRectangle(SystemBrushes.Highlight, ClientRectangle);
			}

			int textHeight = Font.Height * 2 + 8;
			Rectangle pagesArea = new Rectangle(8, 8, Width - 16, Height - textHeight - 16);
			if (_pageImages != null && _pageImages.Count > 0 && pagesArea.Width > 0 && pagesArea.Height > 0)
			{
				int count = Math.Min(_pageImages.Count, PagesShown);
				int pageWidth = pagesArea.Width / count;
				for (int i = 0; i < count; i++)
				{
					Image page = _pageImages[i];
					if (page == null)
					{
						continue;
					}
					float scale = Math.Min((float)(pageWidth - 4) / page.Width, (float)pagesArea.Height / page.Height);
					int w = (int)(page.Width * scale);
					int h = (int)(page.Height * scale);
					g.DrawImage(page, pagesArea.X + i * pageWidth + (pageWidth - w) / 2, pagesArea.Y + (pagesArea.Height - h) / 2, w, h);
				}
			}

			using (Brush text = new SolidBrush(ForeColor))
			{
				g.DrawString(_themeName, Font, text, 8, Height - textHeight);
				if (_numberOfDesigns > 0)
				{
					g.DrawString(_numberOfDesigns.ToString(), Font, text, 8, Height - textHeight + Font.Height + 4);
				}
			}
		}
	}
}
