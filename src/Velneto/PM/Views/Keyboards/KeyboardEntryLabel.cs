/*
 * Draws a single-line text-entry label over its parent's background, with colour, alignment and
 * trimming set by an active flag. Setting Active recolours and repaints. OnPaint then measures the
 * text to pick how it is laid out.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    public class KeyboardEntryLabel : TransparentLabel
    {
        private bool active;
        private IMediaSupport media = MediaSupport.Instance;

        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                // OnPaint draws with ForeColor, so this sets the text colour: white while active,
                // gray otherwise.
                ForeColor = active ? Color.White : Color.Gray;
                // OnPaint reads the flag to pick alignment and trimming, so a change must trigger
                // a repaint.
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Image background = GuiUtils.GetBackground(this, true);
            graphics.DrawImage(background, 0, 0);

            using (StringFormat format = new StringFormat())
            {
                format.HotkeyPrefix = HotkeyPrefix.None;
                // NoWrap keeps long text on one line, so overflow is handled by the alignment and
                // trimming cases below.
                format.FormatFlags = StringFormatFlags.NoWrap;

                using (Font font = media.GetFontForCategory(FontCategory))
                {
                    // The width is truncated before the comparison: 100.6 becomes 100, so it fits
                    // a label 100 pixels wide.
                    int textWidth = (int)graphics.MeasureString(Text, font).Width;
                    bool fits = textWidth <= Width;

                    if (active && fits)
                    {
                        format.Alignment = StringAlignment.Near;
                        format.Trimming = StringTrimming.None;
                    }
                    else if (active)
                    {
                        // show the end of the text being typed when it is too long
                        format.Alignment = StringAlignment.Far;
                        format.Trimming = StringTrimming.None;
                    }
                    else
                    {
                        format.Alignment = StringAlignment.Near;
                        // Inactive text that is too long ends in an ellipsis. Inactive text that
                        // fits is drawn whole.
                        format.Trimming = StringTrimming.EllipsisCharacter;
                    }

                    using (SolidBrush brush = new SolidBrush(ForeColor))
                    {
                        graphics.DrawString(Text, font, brush, ClientRectangle, format);
                    }
                }
            }
        }
    }
}
