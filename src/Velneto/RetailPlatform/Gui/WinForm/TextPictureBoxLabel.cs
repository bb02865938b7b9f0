using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
/// <summary>
/// A label designed to display an autosizing text area.
/// </summary>
	[TypeConverter(typeof(TextPictureBoxLabelConverter))]
	public class TextPictureBoxLabel : ITextPictureBoxItem
	{
		public TextPictureBoxLabel()
		{
			Text = "label";
			Font = new Font("Arial", 10F);
			FontCategory = TextCategory.Unspecified;
			DatabaseKey = null;
			Location = new Point( 0, 0 );
			Size = new Size( 0,0 );
			ForeColor = Color.White;
			TextAlign = ContentAlignment.TopLeft;
			Visible = true;
			Name = "name";
		}

		public TextPictureBoxLabel( string text, string databaseKey, Point loc, Size size, Font font, TextCategory fontCategory, Color foregroundColor, ContentAlignment textAlignment, bool visible, string name )
		{
			Text = text;
			Font = font;
			FontCategory = fontCategory;
			DatabaseKey = databaseKey;
			Location = loc;
			Size = size;
			ForeColor = foregroundColor;
			TextAlign = textAlignment;
			Visible = visible;
			Name  = name;
		}
		
		/// <summary>
		/// Private method called to update the display when a property on this stamp changes
		/// </summary>
		private void UpdateDisplay()
		{
			
			// if the owner is assigned, invalidate the owner's display 
			// region covered by this stamp.
			if( m_owner != null  )
			{
				m_owner.Invalidate();				
			}
		}
		
		public void Draw(Graphics g)
		{
            Point loc = this.Location;
			RectangleF rect = new RectangleF(loc.X,loc.Y, Size.Width, Size.Height);
			StringFormat stringformat = (StringFormat)StringFormat.GenericTypographic.Clone();
			stringformat.Trimming = StringTrimming.Word;

			switch (this.TextAlign)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					stringformat.Alignment = Languages.RightToLeft ? StringAlignment.Far : StringAlignment.Near;
					break;
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					stringformat.Alignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					stringformat.Alignment = Languages.RightToLeft ? StringAlignment.Near : StringAlignment.Far;
					break;
			}
			switch (this.TextAlign)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					stringformat.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					stringformat.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					stringformat.LineAlignment = StringAlignment.Far;
					break;
			}
					
			// precondition the graphics for Cleartype
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

			Brush brush = new SolidBrush(ForeColor);

			// resove the text to draw it
			string theText = GetDrawText();

			if (theText == null)
			{
				theText = "";
			}
			else
			{
				theText = theText.Trim();
			}

			// draw the string
			g.DrawString(theText, Font, brush, rect, stringformat);
			brush.Dispose();
			stringformat.Dispose();
		}

		/// <summary>
		/// Gets the draw text, first examining the database key if it is defined.
		/// </summary>
		/// <returns></returns>
		private string GetDrawText()
		{
			if (DatabaseKey != null && DatabaseKey.Length > 0)
			{
				// if the text expired from a multi-language perspective,
				// reload it now.
				if (this._langLoaded != Languages.Current)
				{
					this._textLoaded = LoadText(DatabaseKey);
				}
				return _textLoaded;
			}
			else
			{
				return Text;
			}
		}

		/// <summary>
		/// Loads a text value from the media given a database key, returning the string of text for the drawing
		/// system.
		/// </summary>
		/// <param name="dbKey"></param>
		/// <returns></returns>
		private string LoadText(string dbKey)
		{
			if (dbKey == null || dbKey.Length == 0)
			{
				return "";
			}

			IMediaSupport media = MediaSupport.Instance;

			// note the current language that this text was loaded for
			_langLoaded = Languages.Current;

			return media.GetTextString(dbKey);
		}

		// Property members
		public bool Visible
		{
			get { return m_visible; }
			set
			{
				m_visible = value;
				UpdateDisplay();
			}
		}
		public string Text
		{
			get { return m_text; }
			set
			{
				m_text = value;
				UpdateDisplay();
			}
		}

		public string Name
		{
			get { return m_name; }
			set
			{
				m_name = value;
				// no need to draw as its irrelevant.
			}
		}

		public Font Font
		{
			get { return m_font; }
			set
			{
				if( value != null )
				{
					m_font = value;
				}
				UpdateDisplay();
			}
		}
		public Point Location
		{
			get { return m_location; }
			set
			{
				m_location = value;
				UpdateDisplay();
			}
		}
		public Size Size
		{
			get { return m_size; }
			set
			{
				m_size = value;
				UpdateDisplay();
			}
		}
		public Color ForeColor
		{
			get { return m_color; }
			set
			{
				m_color = value;
				UpdateDisplay();
			}
		}
		public ContentAlignment TextAlign
		{
			get { return m_align; }
			set
			{
				m_align = value;
				UpdateDisplay();
			}
		}

		[ 
			RefreshProperties(RefreshProperties.Repaint)]
		public string DatabaseKey
		{
			get { return m_dbKey; }
			set
			{
				m_dbKey = value;
				this._textLoaded = LoadText(value);
				UpdateDisplay();
			}
		}

        [
            RefreshProperties(RefreshProperties.Repaint)]
        public TextCategory FontCategory
        {
            get { return m_fontCategory; }
            set 
            { 
                m_fontCategory = value;
                TextCategory fontCategory = m_fontCategory;

                if (fontCategory != TextCategory.Unspecified)
                {
                    this.Font = MediaSupport.Instance.GetFontForCategory(m_fontCategory);
                }
            }
        }

	    // set only
	    public TextPictureBox Owner
	    {
	        set { m_owner = value; }
	    }

		// internal members
		private string m_text;
		private Font m_font;
		private Point m_location;
		private Size m_size;
		private Color m_color;
		private ContentAlignment m_align;
		private string m_name;
		private bool m_visible;
		private string m_dbKey;
	    private TextCategory m_fontCategory;

		private Control m_owner;
		private string _langLoaded;
		private string _textLoaded;
	}
}
