using System.Drawing;
using System.Windows.Forms;

namespace Velneto.DPS.SimpleAlerts
{
    /// <summary>
    /// The dark, half-transparent cover that SimpleDialogHelper shows over the station (over the dialog's owner, else
    /// the whole screen) while a simple-mode dialog is up; the helper closes it with the dialog.
    /// </summary>
    public class FormShadedBackground : Form
    {
        public FormShadedBackground()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            Opacity = 0.6;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            Bounds = (Owner != null) ? Owner.Bounds : Screen.PrimaryScreen.Bounds;
            base.OnLoad(e);
        }
    }
}
