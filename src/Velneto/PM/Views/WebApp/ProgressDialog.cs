/*
 * Moves the progress bar of the kiosk progress box 30 pixels up before the base class lays out its
 * buttons and coordinates. It reaches the base class's private "_progress" field by reflection,
 * and a flag makes the shift happen only on the first layout call.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Velneto.PM.Views.WebApp
{
    public class ProgressDialog : KioskProgressBox
    {
        private bool _progressBarLocationChanged;

        protected override void SetupButtonsAndCoordinates()
        {
            // Later calls skip the shift, so the bar is not moved up again on each layout; if the
            // field is missing or holds no ProgressBar, nothing moves.
            if (!_progressBarLocationChanged)
            {
                _progressBarLocationChanged = true;
                Type progressDlg = typeof(KioskProgressBox);

                FieldInfo fi = progressDlg.GetField("_progress", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null)
                {
                    ProgressBar progressbar = fi.GetValue(this) as ProgressBar;
                    if (progressbar != null)
                    {
                        // Current vertical location - 30 pixel = new vertical location
                        progressbar.Location = new Point(progressbar.Location.X, progressbar.Location.Y - 30);
                    }
                }
            }

            base.SetupButtonsAndCoordinates();
        }
    }
}
