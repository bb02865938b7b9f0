/*
 * DropList shows the selected item's text in its own box and, when clicked, opens a borderless
 * topmost Form just below itself, holding an optional top graphic, one row per key at the
 * control's own height, and an optional bottom graphic. The box and the popup rows are both
 * painted through DrawRow, which uses the ITextProperties fields with GuiUtils.DrawText. A
 * mouse-up in the popup is turned into a row index, that row is selected through SelectItem, and
 * the popup closes. Losing activation, a second click on the box, and disposal also close it.
 * _dropDown holds the one open popup and is null otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// What a DropList tells about the item the user picked.
	/// </summary>
	public class DropListArgs : EventArgs
	{
		private string _selectedDBKey;
		private int _selectedIndex;

		public DropListArgs(int selectedIndex, string selectedDBKey)
		{
			_selectedIndex = selectedIndex;
			_selectedDBKey = selectedDBKey;
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
		}

		public string SelectedDBKey
		{
			get { return _selectedDBKey; }
		}
	}

	/// <summary>
	/// A touch drop-down list: the box shows the text of the selected item's key; touching it opens the list
	/// of the items' texts (drawn on the top, item, selection and bottom graphics) under it, and touching an
	/// item selects it, closes the list and raises OnItemSelected.
	/// </summary>
	[CLSCompliant(false)]
	public class DropList : Control, ITextProperties
	{
		public delegate void OnItemSelectedHandler(object list, DropListArgs args);

		public event OnItemSelectedHandler OnItemSelected;

		/// <summary>
		/// Never null: the setter swaps a null list for an empty one.
		/// </summary>
		private List<string> _listItemDBKeys = new List<string>();
		/// <summary>
		/// -1 means no item is selected; the setter turns any out-of-range index into -1.
		/// </summary>
		private int _selectedIndex = -1;
		private string _listTopImageDBKey;
		private string _listItemImageDBKey;
		private string _listSelectionImageDBKey;
		private string _listBottomImageDBKey;
		private Form _dropDown;

		private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;
		private bool _textAlignLocked;
		private string _textDatabaseKey;
		private string _textLangLoaded;
		private string _textLoaded;
		private Font _textFont;
		private int _textOpacity = 255;
		private TextCategory _textFontCategory = TextCategory.FONTCAT_LABEL;
		private StringTrimming _textTrimming = StringTrimming.EllipsisCharacter;
		private bool _textUseParentText;
		private int _textMargin = 5;
		private string _textColorKey;

		public DropList()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) CloseList();
			base.Dispose(disposing);
		}

		#region List

		/// <summary>
		/// The text keys of the items.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<string> ListItemDBKeys
		{
			get { return _listItemDBKeys; }
			// Selection is reset because the old index may point past the end of, or at a
			// different item in, the new list.
			set { _listItemDBKeys = value == null ? new List<string>() : value; _selectedIndex = -1; Invalidate(); }
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				// With 3 keys, setting 2 keeps 2, while setting 3 or -5 gives -1.
				_selectedIndex = (value >= 0 && value < _listItemDBKeys.Count) ? value : -1;
				Invalidate();
			}
		}

		/// <summary>
		/// The text shown for the selected item ("" when none is selected).
		/// </summary>
		[Browsable(false)]
		public string SelectedText
		{
			get
			{
				if (_selectedIndex < 0 || _selectedIndex >= _listItemDBKeys.Count) return "";
				return ItemText(_selectedIndex);
			}
		}

		public string ListTopImageDBKey
		{
			get { return _listTopImageDBKey; }
			set { _listTopImageDBKey = value; }
		}

		public string ListItemImageDBKey
		{
			get { return _listItemImageDBKey; }
			set { _listItemImageDBKey = value; Invalidate(); }
		}

		public string ListSelectionImageDBKey
		{
			get { return _listSelectionImageDBKey; }
			set { _listSelectionImageDBKey = value; }
		}

		public string ListBottomImageDBKey
		{
			get { return _listBottomImageDBKey; }
			set { _listBottomImageDBKey = value; }
		}

		private string ItemText(int index)
		{
			// Text is looked up by key on every call, unlike the TextLoaded cache that
			// GuiUtils.GetDrawText uses.
			return MediaSupport.Instance.GetTextString(_listItemDBKeys[index]);
		}

		private static Image Graphic(string key)
		{
			// A null or empty key yields no graphic, so that row is drawn as text only.
			if (key == null || key.Length == 0) return null;
			return MediaSupport.Instance.GetBitmap(key);
		}

		#endregion

		#region Drawing

		private void DrawRow(Graphics g, Rectangle row, string graphicKey, string text)
		{
			Image graphic = Graphic(graphicKey);
			if (graphic != null) g.DrawImage(graphic, row);
			// The font is loaded on first draw. If MediaSupport has no font for the category,
			// TextFont stays null and DrawText falls back to Font.
			if (_textFont == null) GuiUtils.LoadTextFont(this);
			GuiUtils.DrawText(g, text, _textMargin, row, _textTrimming, _textAlignLocked, _textAlign,
				_textColorKey, ForeColor, _textOpacity, _textFont, Font);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The background image is built anew for every paint and disposed right after drawing.
			using (Image background = GuiUtils.GetBackground(this, true))
			{
				e.Graphics.DrawImage(background, 0, 0, background.Width, background.Height);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The closed box is drawn as one item row showing the selected text, or "" when
			// nothing is selected.
			DrawRow(e.Graphics, ClientRectangle, _listItemImageDBKey, SelectedText);
			base.OnPaint(e);
		}

		#endregion

		#region Touch

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// A click toggles the list. It opens only when enabled and holding at least one item,
			// so the row arithmetic always has rows to work with.
			if (_dropDown != null) CloseList();
			else if (Enabled && _listItemDBKeys.Count > 0) OpenList();
		}

		private void OpenList()
		{
			// Every row is as tall as the control. With Height 40, a 10-pixel top, a 12-pixel
			// bottom and 5 items, the popup is 10 + 200 + 12 = 222 pixels high.
			int rowHeight = Height;
			Image top = Graphic(_listTopImageDBKey);
			Image bottom = Graphic(_listBottomImageDBKey);
			int topHeight = top != null ? top.Height : 0;
			int bottomHeight = bottom != null ? bottom.Height : 0;

			_dropDown = new Form();
			_dropDown.FormBorderStyle = FormBorderStyle.None;
			_dropDown.ShowInTaskbar = false;
			_dropDown.StartPosition = FormStartPosition.Manual;
			_dropDown.TopMost = true;
			// A Form takes no transparent back colour, so a partly transparent BackColor is
			// replaced by white.
			_dropDown.BackColor = BackColor.A == 255 ? BackColor : Color.White;
			// Screen coordinates place the popup right under the box, at the same width.
			_dropDown.Bounds = new Rectangle(PointToScreen(new Point(0, Height)),
				new Size(Width, topHeight + rowHeight * _listItemDBKeys.Count + bottomHeight));
			// The top and bottom graphics are fetched once when the list opens and captured by
			// these handlers.
			_dropDown.Paint += delegate(object sender, PaintEventArgs e)
			{
				if (top != null) e.Graphics.DrawImage(top, new Rectangle(0, 0, Width, topHeight));
				for (int i = 0; i < _listItemDBKeys.Count; i++)
				{
					Rectangle row = new Rectangle(0, topHeight + i * rowHeight, Width, rowHeight);
					DrawRow(e.Graphics, row, i == _selectedIndex ? _listSelectionImageDBKey : _listItemImageDBKey, ItemText(i));
				}
				if (bottom != null) e.Graphics.DrawImage(bottom, new Rectangle(0, topHeight + rowHeight * _listItemDBKeys.Count, Width, bottomHeight));
			};
			_dropDown.MouseUp += delegate(object sender, MouseEventArgs e)
			{
				// With topHeight 10 and rowHeight 40, Y = 95 gives 85 / 40 = 2, the third item.
				// Integer division truncates toward zero, so Y = 5 also gives 0; the e.Y >=
				// topHeight test keeps a touch on the top graphic from selecting the first item.
				int index = (e.Y - topHeight) / rowHeight;
				if (e.Y >= topHeight && index >= 0 && index < _listItemDBKeys.Count)
				{
					SelectItem(index);
				}
				// Any touch on the popup closes it, including one on the top or bottom graphic.
				CloseList();
			};
			_dropDown.Deactivate += delegate { CloseList(); };
			_dropDown.Show(FindForm());
		}

		private void CloseList()
		{
			if (_dropDown == null) return;
			// The field is cleared before Close, so a CloseList reached again from the popup's own
			// events while it closes returns at once.
			Form dropDown = _dropDown;
			_dropDown = null;
			dropDown.Close();
			dropDown.Dispose();
		}

		/// <summary>
		/// Selects the item as if the user touched it.
		/// </summary>
		protected void SelectItem(int index)
		{
			// The index must be valid: the setter would clamp a bad one, but the event arguments
			// index the key list directly.
			SelectedIndex = index;
			if (OnItemSelected != null)
			{
				OnItemSelected(this, new DropListArgs(index, _listItemDBKeys[index]));
			}
		}

		#endregion

		#region ITextProperties

		public ContentAlignment TextAlign
		{
			get { return _textAlign; }
			set { _textAlign = value; Invalidate(); }
		}

		public bool TextAlignLocked
		{
			get { return _textAlignLocked; }
			set { _textAlignLocked = value; Invalidate(); }
		}

		public string TextDatabaseKey
		{
			get { return _textDatabaseKey; }
			// Clearing TextLoaded makes GuiUtils.GetDrawText fetch the text for the new key.
			set { _textDatabaseKey = value; TextLoaded = null; Invalidate(); }
		}

		public TextCategory TextFontCategory
		{
			get { return _textFontCategory; }
			// The font is reloaded at once so the next paint uses the new category.
			set { _textFontCategory = value; GuiUtils.LoadTextFont(this); Invalidate(); }
		}

		public int TextOpacity
		{
			get { return _textOpacity; }
			set { _textOpacity = value; Invalidate(); }
		}

		public StringTrimming TextTrimming
		{
			get { return _textTrimming; }
			set { _textTrimming = value; Invalidate(); }
		}

		public bool TextUseParentText
		{
			get { return _textUseParentText; }
			set { _textUseParentText = value; Invalidate(); }
		}

		public int TextMargin
		{
			get { return _textMargin; }
			set { _textMargin = value; Invalidate(); }
		}

		public string TextColorKey
		{
			get { return _textColorKey; }
			set { _textColorKey = value; Invalidate(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextLangLoaded
		{
			// Together with TextLoaded, this is GuiUtils.GetDrawText's cache: the text is fetched
			// again when the current language differs from this value.
			get { return _textLangLoaded; }
			set { _textLangLoaded = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextLoaded
		{
			get { return _textLoaded; }
			set { _textLoaded = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Font TextFont
		{
			get { return _textFont; }
			set { _textFont = value; }
		}

		#endregion
	}
}
