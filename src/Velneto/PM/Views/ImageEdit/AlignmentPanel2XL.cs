/*
 * A panel pinned to the right edge of the primary screen that sets the controller's Justification2
 * through three toggle buttons: left, center and right. Each click stores a new TextJustification,
 * checks only its own button and asks the controller to render the image again. UpdateButtons goes
 * the other way, reading Justification2 back into the button states. Clicks are ignored while the
 * inherited _rendering flag is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static Velneto.RetailPlatform.Imaging.Common.TextJustification;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.ImageEdit
{
	public class AlignmentPanel2XL : AlignmentPanelXL
	{
        public AlignmentPanel2XL(ITextEditPanel textPanelController, TextJustification justify, bool slidingPanels)
            : base(textPanelController, justify, slidingPanels)
        {
            _logger = new LoggingHelper("AlignmentPanel2XL");
            // Puts the panel's right edge on the screen's right edge, 89 pixels down; for example,
            // a 1920-wide screen and a 300-wide panel give X = 1620. Width is read after the base
            // constructor has run.
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 89);
            this.Name = "AlignmentPanel2XL";
        }
        /// <summary>
        /// Leaves exactly one button checked to match Justification2; if Justification2 is null,
        /// the buttons keep their current states.
        /// </summary>
        public virtual void UpdateButtons()
        {
            if (_textPanelController.Justification2 != null)
            {
                switch (_textPanelController.Justification2.Value)
                {
                    case Justify.Center:
                        fontButton2.Checked = true;
                        fontButton1.Checked = false;
                        fontButton3.Checked = false;
                        break;
                    case Justify.Left:
                        fontButton2.Checked = false;
                        fontButton1.Checked = true;
                        fontButton3.Checked = false;
                        break;
                    case Justify.Right:
                        fontButton2.Checked = false;
                        fontButton1.Checked = false;
                        fontButton3.Checked = true;
                        break;
                    // Any other Justify value shows as center, the same as Justify.Center.
                    default:
                        fontButton2.Checked = true;
                        fontButton1.Checked = false;
                        fontButton3.Checked = false;
                        break;
                }
            }
        }

        #region fontButtons
        protected override void fontButton1_click(object sender, System.EventArgs e)
        {
            // Drops the click without changing the justification while a render is under way.
            if (_rendering == true)
                return;

            // Saved so the cursor can be put back once RenderImage returns.
            Cursor currCursor = Cursor.Current;
            TextJustification oldJustification = _textPanelController.Justification2;
            _textPanelController.Justification2 = new TextJustification() { Value=Justify.Left};
            fontButton1.Checked = true;
            fontButton2.Checked = false;
            fontButton3.Checked = false;
            // Justification2 has already been replaced, so this render uses the new alignment.
            _textPanelController.RenderImage();
            Cursor.Current = currCursor;
            // Repaints the panel now so the new checked states show at once.
            this.Update();
        }

        protected override void fontButton2_click(object sender, System.EventArgs e)
        {
            if (_rendering == true)
                return;

            Cursor currCursor = Cursor.Current;
            TextJustification oldJustification = _textPanelController.Justification2;
            // A new TextJustification is assigned rather than the existing one being changed.
            _textPanelController.Justification2 = new TextJustification() { Value = Justify.Center };

            fontButton1.Checked = false;
            fontButton2.Checked = true;
            fontButton3.Checked = false;
            _textPanelController.RenderImage();
            Cursor.Current = currCursor;
            this.Update();
        }
        protected override void fontButton3_click(object sender, System.EventArgs e)
        {
            if (_rendering == true)
                return;

            Cursor currCursor = Cursor.Current;
            TextJustification oldJustification = _textPanelController.Justification2;
            // Right alignment maps to fontButton3, matching the Right case in UpdateButtons.
            _textPanelController.Justification2 = new TextJustification() { Value = Justify.Right };
            fontButton1.Checked = false;
            fontButton2.Checked = false;
            fontButton3.Checked = true;
            _textPanelController.RenderImage();
            Cursor.Current = currCursor;
            this.Update();
        }
        #endregion
    }
}
