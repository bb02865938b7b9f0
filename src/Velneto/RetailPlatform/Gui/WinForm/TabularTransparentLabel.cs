using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// A label that can render columns of text (arranged
    /// horizontally). Each column can have its own width, text value,
    /// and alignment. Highlighting is supported, which changes the
    /// background color. A new background bitmap can be assigned as
    /// well.
    /// </summary>
    public class TabularTransparentLabel : TransparentLabel
    {
        private int[] _fieldWidths;
        private string[] _fieldValues;
        private ContentAlignment[] _fieldAlignments;
        private string _hilightColorKey = "TabularTransparentLabel.Hilight";
        private bool _hilighted;
        private Image _backgroundImage;
        private string _backgroundImageKey;
        private Container components;
        private bool _allowTextWrap = true;

        public TabularTransparentLabel()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                DisposeImage(ref _backgroundImage);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Draws the label's text onto the graphics object.
        /// </summary>
        /// <remarks>
        /// If the text cannot be drawn (perhaps due to missing
        /// configuration), nothing is drawn.
        /// </remarks>
        /// <param name="g">The graphics object to be manipulated.</param>
        /// <param name="parent">
        /// The parent of the label. This is used to determine the text to display,
        /// if the label's TextUseParentText property is true.
        /// </param>
        protected override void DrawTransparentLabelText(Graphics g, Control parent)
        {
            if (TabularPropertiesOkay)
            {
                DrawTabular(g, parent);
            }
            else
            {
                // this shouldn't happen, but if it does ...
                base.DrawTransparentLabelText(g, parent);
            }
        }

        /// <summary>
        /// Obtains and returns the Transparent Label's "natural" background. This
        /// takes into account the highlighted state. Thus, if the label is
        /// highlighted, a background based on the highlighted property is returned.
        /// Otherwise, the (possibly transparent) base class version is called to
        /// obtain the "natural" background.
        /// </summary>
        /// <param name="showBackground">
        /// A value specifying whether or not to incorporate a Background Color or bitmap into
        /// the resulting image.
        /// </param>
        /// <returns>The Transparent Label's background image.</returns>
        protected override Image GetTransparentLabelBackground(bool showBackground)
        {
            Image img = null;

            if (!_hilighted)
            {
                // get the natural background, perhaps using a transparency
                // image obtained from the parent Form. NB: This will
                // incorporate the base class background bitmap, IF any.
                img = base.GetTransparentLabelBackground(showBackground);

                // if this TabularLabel has a different background, draw it
                if (null != _backgroundImage)
                {
                    using (Graphics g = Graphics.FromImage(img))
                    {
                        g.DrawImage(_backgroundImage,
                                    new Rectangle(0, 0, img.Width, img.Height),
                                    new Rectangle(0, 0, _backgroundImage.Width, _backgroundImage.Height),
                                    GraphicsUnit.Pixel);
                    }
                }

                return img;
            }
            
            // construct a background, based on the highlight color key
            img = new Bitmap(Width, Height);
            Color bkgColor = MediaSupport.Instance.GetColor(_hilightColorKey,
                                                            BackColor);

            using (Graphics g = Graphics.FromImage(img))
            {
                using (Brush brush = new SolidBrush(bkgColor))
                {
                    g.FillRectangle(brush, 0, 0, Width, Height);
                }
            }

            return img;
        }

        /// <summary>
        /// Draws the tabular-specific content.
        /// </summary>
        /// <param name="g">The graphics in which to draw.</param>
        /// <param name="parent">The parent control (if any).</param>
        protected virtual void DrawTabular(Graphics g, Control parent)
        {
            int numFields = _fieldWidths.Length;
            int xValFld = 0;
            int idx;
            Rectangle bounds;

            for (idx = 0; idx < numFields; idx++)
            {
                bounds = new Rectangle(xValFld, 0, _fieldWidths[idx], Height);
                GuiUtils.LoadTextFont(this);

                MyDrawText(g,                                   // gfx object
                           _fieldValues[idx],                   // text to draw
                           TextMargin,                          // margin
                           bounds,                              // bounds
                           TextTrimming,                        // trimming
                           TextAlignLocked,                     // align locked
                           _fieldAlignments[idx],               // text alignment
                           TextColorKey,                        // text color key
                           ForeColor,                           // default text color
                           TextOpacity,                         // text opacity
                           TextFont,                            // text font
                           Font);                               // default font

                xValFld = xValFld + _fieldWidths[idx];
            }
        }
        
        private bool TabularPropertiesOkay
        {
            get
            {
                if (null == _fieldWidths 
                    || null == _fieldAlignments
                    || null == _fieldValues)
                {
                    return false;
                }

                int numFelds = _fieldWidths.Length;
                int numFeldAlignments = _fieldAlignments.Length;
                int numFeldValues = _fieldValues.Length;
                
                if (numFelds != numFeldAlignments 
                    || numFelds != numFeldValues)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Null-safe disposal of images, etc. That is, if img is null, no attempt
        /// is made to dispose of it. Also, if img is not null, it is always read
        /// and set to null (for exclusively-owned image), even if exceptions are
        /// thrown by the Image object's Dispose method.
        /// </summary>
        /// <param name="img">Image to be disposed. The reference is set to null.</param>
        private void DisposeImage(ref Image img)
        {
            Image disposedImage = img;

            // prevent access shared image
            img = null;

            // if not null, dispose of it
            if (null != disposedImage)
            {
                // catch exceptions from disposal; nothing can be done anyway
                try
                {
                    disposedImage.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// An "overloaded" version of GuiUtils.DrawText() that allows passing
        /// a specific font (but not, as with the versions of GuiUtils.DrawText()
        /// a specific control).
        /// </summary>
        /// <param name="g">The graphics in which to draw.</param>
        /// <param name="text">The text to draw.</param>
        /// <param name="margin">Minimum amount of space between the RectangleF and the text.</param>
        /// <param name="bounds">The drawing space the text occupies.</param>
        /// <param name="trimming">Enumeration that indicates how text should be treated when it 
        /// exceeds the maximum width of the line or the maximum height of the text.</param>
        /// <param name="textAlignLocked">Boolean that forces left-alignment for all text in a box.</param>
        /// <param name="textAlign">Character alignment in the drawing space.</param>
        /// <param name="textColorKey">Database key of the text color to be used.</param>
        /// <param name="defaultColor">Color to use if textColorKey cannot be resolved.</param>
        /// <param name="textOpacity">Opacity of the drawn text in database format.</param>
        /// <param name="textFont">The Font to use to draw the text the label's text.</param>
        /// <param name="defaultFont">Font to use if no text Font exists in the category. This
        /// font often is the Font associated with the label itself.</param>
        private void MyDrawText(Graphics g, 
                              string text, 
                              int margin, 
                              Rectangle bounds,
                              StringTrimming trimming,
                              bool textAlignLocked,
                              ContentAlignment textAlign,
                              string textColorKey,
                              Color defaultColor,
                              int textOpacity,
                              Font textFont,
                              Font defaultFont)
        {
            Font zFont = null;
            Brush zBrush = null;
            RectangleF zRectF = new RectangleF(0.0F, 0.0F, 0.0F, 0.0F);
            StringFormat zStrFormat = null;

            // If no valid text to draw, nothing to do
            if (null == text)
            {
                return;
            }

            // don't bother with empty strings
            string theText = text.Trim();
            if (0 == theText.Length)
            {
                return;
            }

            GuiUtils.SetupToDrawText(margin,
                                     bounds,
                                     trimming,
                                     textAlignLocked,
                                     textAlign,
                                     textColorKey,
                                     defaultColor,
                                     textOpacity,
                                     textFont,
                                     defaultFont,
                                     ref zFont,
                                     ref zBrush,
                                     ref zRectF,
                                     ref zStrFormat);

            // finally, draw it
            
            // We see improved results on a TransparentLabel when
            // using TextRenderingHint.ClearTypeGridFit instead of AntiAliasGridFit.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            if (! _allowTextWrap)
            {
                zStrFormat.Trimming = StringTrimming.EllipsisCharacter;
                zStrFormat.FormatFlags = zStrFormat.FormatFlags | StringFormatFlags.NoWrap;
            }

            g.DrawString(theText, zFont, zBrush, zRectF, zStrFormat);

            zBrush.Dispose();
            zStrFormat.Dispose();
        }

        // hide from designer
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int[] FieldWidths 
        { 
            get
            {
                if (null == _fieldWidths)
                {
                    return null;
                }

                // clone to prevent access to unprotected member
                return (int[]) _fieldWidths.Clone();
            }
            set
            {
                _fieldWidths = value;
                Invalidate();
            }
        }

        // hide from designer
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContentAlignment[] FieldAlignments 
        { 
            get
            {
                if (null == _fieldAlignments)
                {
                    return null;
                }

                // clone to prevent access to unprotected member
                return (ContentAlignment[]) _fieldAlignments.Clone();
            }
            set
            {
                _fieldAlignments = value;
                Invalidate();
            }
        }

        // hide from designer
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] FieldValues 
        { 
            get
            {
                if (null == _fieldValues)
                {
                    return null;
                }

                // clone to prevent access to unprotected member
                return (string[]) _fieldValues.Clone();
            }
            set
            {
                _fieldValues = value;
                Invalidate();
            }
        }

        public bool Highlighted
        {
            get
            {
                return _hilighted;
            }
            set
            {
                if (value == _hilighted)
                {
                    return;
                }

                _hilighted = value;
                RefreshBackground();
            }
        }

        public string HighlightColorKey
        {
            get
            {
                return _hilightColorKey;
            }
            set
            {
                if (value.Equals(_hilightColorKey))
                {
                    return;
                }

                _hilightColorKey = value;

                // only re-create image if highlighted
                if (_hilighted)
                {
                    RefreshBackground();
                }
            }
        }

        public string BackgroundBitmapKey
        {
            get
            {
                return _backgroundImageKey;
            }
            set
            {
                _backgroundImageKey = value;

                // destroy existing background image
                DisposeImage(ref _backgroundImage);

                if (null != _backgroundImageKey)
                {
                    _backgroundImage = MediaSupport.Instance.GetBitmap(value);
                }

                // update the visibility state
                RefreshBackground();
            }
        }

        /// <summary>
        /// Allows or disables text wrapping.
        /// </summary>
        public bool AllowTextWrap
        {
            get { return _allowTextWrap; }
            set 
            { 
                _allowTextWrap = value;

                Invalidate();
            }
        }

        private void InitializeComponent()
        {
            Name = "TabularTransparentLabel";
            Size = new Size(407, 35);
        }
    }
}
