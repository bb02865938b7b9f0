/*
 * Draws a touch keyboard key that shows up to three labels and carries key codes and IME strings
 * for the keyboard that owns it. OnPaint puts Text in the centre of the inset face and puts Text2
 * and Text3 in stacked boxes in the middle third, dimming one of those two according to the
 * noShift flag. Every label setter calls Invalidate, so the key repaints. A mouse hook can send
 * presses to the key through OnHookMouseDown, which checks the press against the key's screen
 * rectangle and queues OnMouseDown on the control's thread. The KeyCode, IME text and Case
 * properties only hold values for other code to read.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Common;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Summary description for KeyButton.
    /// </summary>
    public class KeyButton : MockImageButtonEx, IHookEventsHandler // added this for glitch control
    {
        /// <summary>
        /// Three key codes that pair with the three label lines; the properties below store and
        /// return them without checks.
        /// </summary>
        byte keyCode; // added for KeyButton
        byte keyCode2;
        byte keyCode3;

        [DllImport("imm32.dll", EntryPoint = "ImmSetOpenStatus")]
        private static extern bool ImmSetOpenStatus(int hImc, bool open);

        [DllImport("imm32.dll", EntryPoint = "ImmGetContext")]
        private static extern int ImmGetContext(int hWnd);

        [DllImport("imm32.dll", EntryPoint = "ImmReleaseContext")]
        private static extern bool ImmReleaseContext(int hWnd, int hImc);

        [DllImport("imm32.dll", EntryPoint = "ImmGetOpenStatus")]
        private static extern bool ImmGetOpenStatus(int hImc);

        /// <summary>
        /// Shared media service that supplies the font and text colour in OnPaint.
        /// </summary>
        IMediaSupport media = MediaSupport.Instance; 

        //  Variables that will be used to hold the various glyph character values.
        string text = "";

        /// <summary>
        /// Backing text for the second and third label lines, drawn in the boxes set up in OnPaint.
        /// Both start empty, so an unset line draws nothing.
        /// </summary>
        string text2 = "";
        string text3 = "";

        // Variables to hold the IME strings for the conversion mode keyboards
        string imeKeyText = "";
        string imeShiftKeyText = "";

        // Variables to hold the IME strings for the conversion mode keyboards
        string imeKeyText1 = "";
        string imeKeyText2 = "";
        string imeKeyText3 = "";

        /// <summary>
        /// These fields keep the last values given to the Glyph properties. Each Glyph setter also
        /// copies its value into the matching Text property, so Glyph and Text stay equal until
        /// Text is set on its own.
        /// </summary>
        string _glyph = "";
        string _glyph2 = "";
        string _glyph3 = "";

        /// <summary>
        /// Starts true, so by default Text2 is dimmed and Text3 is drawn at full strength.
        /// </summary>
        bool notShift = true;

        // The keyButton's glyph has been overridden by the text of the button. the text of the button
        // is the glyph on the first line of the button.
        public string Glyph
        {
            get
            {
                return _glyph;
            }
            set
            {
                _glyph = value;
                this.Text = value;
                Invalidate();
            }
        }

        public string Glyph2
        {
            get
            {
                return _glyph2;
            }
            set
            {
                _glyph2 = value;
                Text2 = value;
                Invalidate();
            }
        }

        public string Glyph3
        {
            get
            {
                return _glyph3;
            }
            set
            {
                _glyph3 = value;
                Text3 = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Text is overridden to use a private field, so the main label drawn in OnPaint comes from
        /// here and not from the base button's text; the setter repaints.
        /// </summary>
        public override string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                Invalidate();
            }
        }

        public string Text2
        {
            get
            {
                return text2;
            }
            set
            {
                text2 = value;
                Invalidate();
            }
        }

        public string Text3
        {
            get
            {
                return text3;
            }
            set
            {
                text3 = value;
                Invalidate();
            }
        }

        // added for KeyButton
        public byte KeyCode
        {
            get
            {
                return this.keyCode;
            }
            set
            {
                this.keyCode = value;
            }
        }

        public byte KeyCode2
        {
            get
            {
                return this.keyCode2;
            }
            set
            {
                this.keyCode2 = value;
            }
        }

        public byte KeyCode3
        {
            get
            {
                return this.keyCode3;
            }
            set
            {
                this.keyCode3 = value;
            }
        }

        // added for the conversion mode keyboard.
        // IME keys are the keys that control the actual IME (like punctuation/symbol, space) and do not add
        // to the actual text. These need to be properly handled when key is entryd from a touch screen.

        public string IMEKeyText
        {
            get
            {
                return this.imeKeyText;
            }
            set
            {
                this.imeKeyText = value;
            }
        }

        public string IMEShiftKeyText
        {
            get
            {
                return this.imeShiftKeyText;
            }
            set
            {
                this.imeShiftKeyText = value;
            }
        }

        // Add for the conversion mode keyboard
        public string IMEKeyText1
        {
            get
            {
                return this.imeKeyText1;
            }
            set
            {
                this.imeKeyText1 = value;
            }
        }

        public string IMEKeyText2
        {
            get
            {
                return this.imeKeyText2;
            }
            set
            {
                this.imeKeyText2 = value;
            }
        }

        public string IMEKeyText3
        {
            get
            {
                return this.imeKeyText3;
            }
            set
            {
                this.imeKeyText3 = value;
            }
        }


        /// <summary>
        /// Returns the same value as Text; getString2 and getString3 likewise match Text2 and
        /// Text3.
        /// </summary>
        public string getString()
        {
            String s = text;

            return s;
        }

        public string getString2()
        {
            String s = text2;

            return s;
        }

        public string getString3()
        {
            String s = text3;

            return s;
        }

        // added for KeyButton
        public System.Windows.Forms.Keys MyKey
        {
            get;
            set;            
        }

        /// <summary>
        /// Sends a double click into the base click handler, so two quick taps on the key raise
        /// Click twice and the second tap is not taken as a double click.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// Called when the mouse enters the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter( EventArgs e )
        {
            // Each mouse handler repaints after the base handler runs, so the key is redrawn after
            // every change in mouse state.
            base.OnMouseEnter(e);
            Invalidate();
        }

        /// <summary>
        /// Called when the mouse leaves the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave( EventArgs e )
        {
            base.OnMouseLeave(e);
            Invalidate();
        }

        /// <summary>
        /// Called when the mouse goes down on the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Invalidate();
        }

        /// <summary>
        /// Called when the mouse goes up on the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Invalidate();
        }

        /// <summary>
        /// When true, Text2 is drawn at alpha 170 and Text3 at full colour; when false, the two are
        /// swapped.
        /// </summary>
        public bool noShift
        {
            get
            {
                return notShift;
            }
            set
            {
                notShift = value;
            }
        }

        int currentCase;

        /// <summary>
        /// Accessor for the key text Case
        /// </summary>
        public int Case
        {
            get 
            {
                return currentCase;
            }
            set
            {
                currentCase = value;
            }
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn over the base painting when Text is null, or when all three labels
            // are null or empty. A key with only Text2 set still passes this check.
            if (text == null || (((text.Length == 0) && (text2 == null || text2.Length == 0) && (text3 == null || text3.Length == 0))))
                return;

            // Get the graphics object
            Graphics g = e.Graphics;
            // format1 centres the main label in both directions. format2 centres only across, so
            // Text2 and Text3 start at the top of their boxes.
            StringFormat format1 = new StringFormat();
            StringFormat format2 = new StringFormat();
            format1.Alignment = StringAlignment.Center;
            format1.LineAlignment = StringAlignment.Center;
            format1.Trimming = StringTrimming.Word;

            format2.Alignment = StringAlignment.Center;
            format2.Trimming = StringTrimming.Word;

            //Get the reset the keyboard font
            using (Font font = media.GetFontForCategory(this.FontCategory))
            {
                //Content sizes for the upper (first) line, and the lower (second) line
                Rectangle box = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
                // For a 60 by 80 key, box2 is (19, 8, 19, 36) and box3 is (19, 40, 19, 36). Both
                // side labels sit in the middle third, with a 4-pixel overlap between the two
                // boxes.
                Rectangle box2 = new Rectangle(
                                    (int)(box.Width * 0.33F),
                                    (int)(box.Height * 0.1F),
                                    (int)(box.Width * 0.33F),
                                    (int)(box.Height * 0.45F));
                Rectangle box3 = new Rectangle(
                                    (int)(box.Width * 0.33F),
                                    (int)(box.Height * 0.50F),
                                    (int)(box.Width * 0.33F),
                                    (int)(box.Height * 0.45F));

                // Shrinks the main box by a tenth of its size on each side, so for 60 by 80 it
                // becomes (6, 8, 48, 64). box2 and box3 are inflated by zero and keep their sizes.
                box.Inflate((int)(box.Width * -0.1F), (int)(box.Height * -0.1F));
                box2.Inflate(0, 0);
                box3.Inflate(0, 0);

                //Set the font color
                SolidBrush solidBrush1 = new SolidBrush(media.GetColor(TextColorKey));

                //Draw string
                g.DrawString(text, font, solidBrush1, box, format1);
                // Each brush is created and disposed right around its own DrawString, and the
                // using block disposes the font at the end of every paint.
                solidBrush1.Dispose();

                if (noShift)
                {
                    // An alpha of 170 out of 255 draws this line about two-thirds opaque, so it
                    // reads lighter than the other side line.
                    SolidBrush bBush2 = new SolidBrush(Color.FromArgb(170, media.GetColor(TextColorKey)));
                    g.DrawString(text2, font, bBush2, box2, format2);
                    bBush2.Dispose();

                    SolidBrush bBush3 = new SolidBrush(media.GetColor(TextColorKey));
                    g.DrawString(text3, font, bBush3, box3, format2);
                    bBush3.Dispose();
                }
                else
                {
                    SolidBrush bBush2 = new SolidBrush(media.GetColor(TextColorKey));
                    g.DrawString(text2, font, bBush2, box2, format2);
                    bBush2.Dispose();

                    SolidBrush bBush3 = new SolidBrush(Color.FromArgb(170, media.GetColor(TextColorKey)));
                    g.DrawString(text3, font, bBush3, box3, format2);
                    bBush3.Dispose();
                }
   
                format1.Dispose();
                format2.Dispose();
            }
        }

        Point ScreenUpperLeft
        {
            get
            {
                // Location is relative to Parent, so converting through Parent gives the key's
                // top-left corner in screen coordinates. This needs a parent, and the value is
                // recomputed on every read.
                return Parent.PointToScreen(this.Location);
            }
        }

        public bool IsMyLocation(int mouseLocationX, int mouseLocationY)
        {
            int left, right, top, bottom;

            // Creating the control first ensures its handle exists before the position is worked
            // out. BeginInvoke in OnHookMouseDown also needs that handle.
            if (this.IsHandleCreated == false)
            {
                this.CreateControl();
            }

            left = ScreenUpperLeft.X;
            right = ScreenUpperLeft.X + this.Width;
            top = ScreenUpperLeft.Y;
            bottom = ScreenUpperLeft.Y + this.Height;

            // Both edges are inclusive. A 60-pixel-wide key at screen x 100 accepts x from 100 to
            // 160, which is 61 columns, so a press on a shared edge can match two neighbouring
            // keys.
            if ((mouseLocationX >= left && mouseLocationX <= right) &&
                (mouseLocationY >= top && mouseLocationY <= bottom))
            {
                return true;
            }

            return false;
        }

        public bool OnHookMouseDown(MouseEventArgs args)
        {
            // args must carry screen coordinates, because IsMyLocation compares them with the
            // key's screen rectangle.
            if (IsMyLocation(args.X, args.Y) == false)
            {
                return false;
            }

            MouseArgsHandler d = new MouseArgsHandler(OnMouseDown);
            // BeginInvoke queues OnMouseDown, with the same args, on the thread that owns the
            // control and returns at once, so the hook does not wait for the key's handling.
            // Returning true tells the hook caller that this key took the press.
            BeginInvoke(d, new object[] {args});
            return true;
        }

        public bool OnHookMouseUp(MouseEventArgs args)
        {
            // Always returns false, the same value OnHookMouseDown gives for a press outside the
            // key, and queues nothing.
            return false;
        }

        /// <summary>
        /// Matches OnMouseDown's signature, so BeginInvoke can call it with the event args as its
        /// one argument.
        /// </summary>
        private delegate void MouseArgsHandler(MouseEventArgs args);
    }
}
