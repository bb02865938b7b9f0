/*
 * A panel that draws its text through GuiUtils and runs its own Win32 caret for typing. It tracks
 * the caret's pixel position with a list of per-character pixel widths kept in text order.
 * CreateCaret builds the caret bitmap and puts the caret after the last recorded character.
 * InsertCharacter, BackSpace, MoveCaretLeft and MoveCaretRight then move the caret by adding or
 * subtracting stored widths, and CleanUpCaret destroys the caret and frees its bitmap. The
 * ITextProperties members mostly store a value and repaint.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// The TextField class encapsulates the text field text drawing, and associated functionality: the blinking caret, etc.
    /// </summary>
    public class TextField : BorderPanel, ITextProperties
    {
        [DllImport("user32.dll", SetLastError=true)]
        private static extern bool CreateCaret(IntPtr hWnd, IntPtr hBmp, int w, int h);
        [DllImport("user32.dll", SetLastError=true)]
        private static extern bool SetCaretPos(int x, int y);
        [DllImport("user32.dll", SetLastError=true)]
        private static extern bool ShowCaret(IntPtr hWnd);
        [DllImport("user32.dll", SetLastError=true)]
        private static extern bool DestroyCaret();
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// GDI bitmap handle drawn as the caret; it is deleted with DeleteObject by the next
        /// CreateCaret or by CleanUpCaret.
        /// </summary>
        private IntPtr _caretBitmap = IntPtr.Zero;

        /// <summary>Raised once, when the control is first created (as UserControl.Load; 217 DialogPrintSizeSelectionXL).</summary>
        public event EventHandler Load;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Runs after base.OnCreateControl, so subscribers see a created control; with no
            // subscribers nothing is raised.
            if (Load != null)
                Load(this, EventArgs.Empty);
        }

        /// <summary>
        /// Boxed int pixel widths, one entry per inserted character, in text order; the caret
        /// arithmetic below adds and subtracts these entries.
        /// </summary>
        private ArrayList _characterSizeArray = new ArrayList();
        /// <summary>
        /// Index of the width entry just left of the caret; -1 means the caret is before the first
        /// entry. With widths [7, 8] and index 1 the caret sits after the second character.
        /// </summary>
        private int _charSizeArrayIndex = -1;

        private int _caretWidth = 2;

        private int _caretHeight = 20;

        private int _spaceWidth = 6;

        private Color _caretColor = Color.Black;

        private Color _caretBackgroundColor = Color.White;

        /// <summary>
        /// Pixel width of the text as measured or accumulated, not a character count.
        /// </summary>
        private int _textStringLength;

        /// <summary>
        /// Caret x coordinate in client pixels, measured from the control's left edge and including
        /// TextMargin.
        /// </summary>
        private int _currentCaretPosition;

        private int _textOpacity = 0xFF;
        private TextCategory _textFontCategory = TextCategory.TransparentLabel;
        private StringTrimming _textTrimming = StringTrimming.Word;
        private bool _textUseParentText = true;
        private int _textMargin = 5;
        private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;
    
        private Container components = null;

        public TextField()
        {
            // little to no precendent is set in this method.
            // this sets up windows specific actions.
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // paint button border primatives.
            base.OnPaint(e); 
             
            // draw the graphics for the text onto the button
            GuiUtils.DrawText(e.Graphics, this); 
        }

        /// <summary>
        /// The setter repaints, so InsertCharacter and BackSpace show their change just by
        /// assigning Text.
        /// </summary>
        public override string Text
        {         
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }
        
        /// <summary>
        /// The font held in TextFont is disposed with the control and the field cleared.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }

                if(_textFont != null)
                    _textFont.Dispose();
                        
                _textFont = null;
            }

            base.Dispose( disposing );
        }

        public int CaretPosition
        {
            get { return _currentCaretPosition; }
            set { _currentCaretPosition = value; }
        }

        public int CaretWidth
        {
            get { return _caretWidth; }
            set { _caretWidth = value; }
        }
        
        public int CaretHeight
        {
            get { return _caretHeight; }
            set { _caretHeight = value; }
        }

        public int SpaceWidth
        {
            get { return _spaceWidth; }
            set { _spaceWidth = value; }
        }

        public System.Drawing.Color CaretColor
        {
            get	{return _caretColor;}
            set	{_caretColor = value;}
        }

        public System.Drawing.Color CaretBackgroundColor
        {
            get	{return _caretBackgroundColor;}
            set	{_caretBackgroundColor = value;}
        }
        
        /// <summary>
        /// Reading Handle needs a window handle, and Windows keeps one caret per thread, so this
        /// caret replaces whichever caret existed.
        /// </summary>
        public void CreateCaret()
        {
            Bitmap bitmap = new Bitmap(CaretWidth, CaretHeight);

            Graphics g = Graphics.FromImage(bitmap);

            // Each channel is the XOR of caret and background colours, because Windows shows a
            // bitmap caret by XOR-ing it onto the screen. A black caret (0,0,0) on white
            // (255,255,255) gives a white bitmap, which XORed onto white shows black.
            int newCaretColorR = CaretColor.R ^ CaretBackgroundColor.R;
            int newCaretColorG = CaretColor.G ^ CaretBackgroundColor.G;
            int newCaretColorB = CaretColor.B ^ CaretBackgroundColor.B;

            SolidBrush sb = new SolidBrush(Color.FromArgb(255, newCaretColorR, newCaretColorG, newCaretColorB));

            // FillRectangle covers the whole bitmap, so the XOR colour sets every pixel.
            g.Clear(Color.Black);
            g.FillRectangle(sb, 0, 0, CaretWidth, CaretHeight);

            // The old handle is freed only after CreateCaret has switched to the new bitmap.
            IntPtr oldCaretBitmap = _caretBitmap;
            _caretBitmap = bitmap.GetHbitmap();
            CreateCaret(this.Handle, _caretBitmap ,CaretWidth, CaretHeight);
            if (oldCaretBitmap != IntPtr.Zero)
                DeleteObject(oldCaretBitmap);

            // Puts the caret at the end of the measured text: with TextMargin 5 and a width of 40
            // it goes to x = 45. The y coordinate also uses TextMargin.
            _currentCaretPosition = this.TextMargin + _textStringLength;
            // Points the index at the last width entry, matching a caret at the end.
            _charSizeArrayIndex = _characterSizeArray.Count - 1;
            SetCaretPos(_currentCaretPosition, this.TextMargin);

            ShowCaret(this.Handle);
        }

        /// <summary>
        /// Inserts newText right of the caret (at index + 1) and records one width entry for it.
        /// </summary>
        public void InsertCharacter(string newText)
        {
            _charSizeArrayIndex++;
            // Text is changed before measuring, so the measurement includes the new character.
            this.Text = Text.Insert(_charSizeArrayIndex, newText);
            
            int stringWidth = 0;
            int characterWidth = 0;

            // A space typed at the end takes SpaceWidth instead of a measured width.
            if (newText.Equals(" ") && _charSizeArrayIndex == this.Text.Length - 1)
            {
                characterWidth = SpaceWidth;
                stringWidth = (_textStringLength + SpaceWidth);
            }
            else
            {
                // The whole text is measured again, and the new character's width is the growth.
                // If the old width was 40 and the new one 47, the character is 7 pixels and the
                // caret moves right by 7.
                stringWidth = GetTextBoxStringLengthInPixels();
                characterWidth = stringWidth - _textStringLength;
            }
            _currentCaretPosition = _currentCaretPosition + characterWidth;
            _textStringLength = stringWidth;

            _characterSizeArray.Insert(_charSizeArrayIndex, characterWidth);

            SetCaretPos(_currentCaretPosition, this.TextMargin);

        }

        /// <summary>
        /// Measures the whole text with GuiUtils on a new Graphics, subtracts a fixed 17 and
        /// truncates to int; InsertCharacter compares this with _textStringLength.
        /// </summary>
        public int GetTextBoxStringLengthInPixels()
        {
            Graphics gfx = this.CreateGraphics();
            SizeF strSize = GuiUtils.MeasureText(gfx, this);
            return (int)strSize.Width - 17;
        }

        /// <summary>
        /// Removes the character left of the caret and takes its stored width off both the caret x
        /// and the total width. Nothing happens on empty text or with the caret before the first
        /// character.
        /// </summary>
        public void BackSpace()
        {
            if (Text.Length > 0 && _charSizeArrayIndex > -1)
            {
                Text = Text.Remove(_charSizeArrayIndex, 1);
                _currentCaretPosition = _currentCaretPosition - (int)_characterSizeArray[_charSizeArrayIndex];
                _textStringLength = _textStringLength - (int)_characterSizeArray[_charSizeArrayIndex];   
                // The entry is read twice before removal, so caret x and total width shrink by the
                // same amount.
                _characterSizeArray.RemoveAt(_charSizeArrayIndex);
                _charSizeArrayIndex--;
                SetCaretPos(_currentCaretPosition, this.TextMargin);
            }
        }

        /// <summary>
        /// Steps the caret back by the width of the character to its left. A space that is the last
        /// character is removed through BackSpace instead of being stepped over.
        /// </summary>
        public void MoveCaretLeft()
        {
            if ((_charSizeArrayIndex) > -1)
            {
                // determine if the current index is pointing to a space while at the end of the text.
                if (_charSizeArrayIndex == Text.Length-1 && Text[_charSizeArrayIndex] == ' ')
                {
                    // physically backspace the text box, since part of the text is the desired space.
                    BackSpace();
                }
                else
                {
                    // With widths [7, 8], index 1 and caret x 20, the caret goes to 12 and the
                    // index to 0.
                    _currentCaretPosition = _currentCaretPosition - (int)_characterSizeArray[_charSizeArrayIndex];
                    _charSizeArrayIndex--;
                    SetCaretPos(_currentCaretPosition, this.TextMargin);
                }                
            }
        }

        /// <summary>
        /// Steps right by the next stored width; nothing happens once the index is on the last
        /// entry.
        /// </summary>
        public void MoveCaretRight()
        {
            if (_charSizeArrayIndex < _characterSizeArray.Count - 1)
            {
                _charSizeArrayIndex++;
                _currentCaretPosition = _currentCaretPosition + (int)_characterSizeArray[_charSizeArrayIndex];
                SetCaretPos(_currentCaretPosition, this.TextMargin);
            }
        }

        /// <summary>
        /// The caret is destroyed before its bitmap is deleted. Zeroing the handle stops a second
        /// call or a later CreateCaret from deleting it again.
        /// </summary>
        public void CleanUpCaret()
        {
            DestroyCaret();
            if (_caretBitmap != IntPtr.Zero)
            {
                DeleteObject(_caretBitmap);
                _caretBitmap = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Sets the panel's database key, white text colour and a 176 x 40 default size.
        /// </summary>
        private void InitializeComponent()
        {
            this.DatabaseKey = "BORDER_PANEL_TEXTFIELD";
            this.ForeColor = Color.White;
            // 
            // TextField
            // 
            Name = "TextField";
            Size = new System.Drawing.Size(176, 40);
        }

        /// <summary>
        /// Setting a key clears TextLoaded and repaints.
        /// </summary>
        public string TextDatabaseKey
        {
            get { return _textDatabaseKey; }
            set
            {
                _textDatabaseKey = value;
                TextLoaded = null;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The font is reloaded through GuiUtils before the repaint, so drawing uses a font for the
        /// new category.
        /// </summary>
        public TextCategory TextFontCategory
        {
            get { return _textFontCategory; }
            set
            {
                _textFontCategory = value;
                GuiUtils.LoadTextFont(this);
                this.Invalidate();
            }
        }

        public int TextOpacity
        {
            get { return _textOpacity; }
            set
            {
                _textOpacity = value;
                this.Invalidate();
            }
        }

        public StringTrimming TextTrimming
        {
            get { return _textTrimming; }
            set
            {
                _textTrimming = value;
                this.Invalidate();
            }
        }

        public bool TextUseParentText
        {
            get { return _textUseParentText; }
            set
            {
                _textUseParentText = value;
                this.Invalidate();
            }
        }

        public int TextMargin
        {
            get { return _textMargin; }
            set
            {
                _textMargin = value;
                this.Invalidate();
            }
        }

        public bool TextAlignLocked
        {
            get { return _textAlignLocked; }
            set
            {
                _textAlignLocked = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The setter does not repaint; a new key shows at the next paint.
        /// </summary>
        public string TextColorKey
        {
            get { return _textColorKey; }
            set { _textColorKey = value; }
        }
        
        /// <summary>
        /// Hidden from the designer and not serialized, so it exists only at run time.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextLangLoaded
        {
            get { return _textLangLoaded; }
            set { _textLangLoaded = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextLoaded
        {
            get { return _textLoaded; }
            set { _textLoaded = value; }
        }

        /// <summary>
        /// The setter does not dispose the font it replaces.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font TextFont
        {
            get { return _textFont; }
            set { _textFont = value; }
        }

        public System.Drawing.ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Backing fields for the ITextProperties members above.
        /// </summary>
        private bool _textAlignLocked = false;
        private string _textDatabaseKey;
        private string _textLangLoaded;
        private string _textLoaded;
        private Font _textFont;
        private string _textColorKey;
     }
}
