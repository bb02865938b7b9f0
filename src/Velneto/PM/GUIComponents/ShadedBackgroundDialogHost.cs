using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Shades its owner with a dark, half-transparent cover and shows the hosted form modally on top of it.
    /// Closes (with the hosted form's result) when the hosted form closes.
    /// </summary>
    public class ShadedBackgroundDialogHost : Form
    {
        private Form _hostedForm;

        public ShadedBackgroundDialogHost()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            Opacity = 0.6;
        }

        /// <summary>
        /// The dialog shown over the shaded background.
        /// </summary>
        public Form HostedForm
        {
            get { return _hostedForm; }
            set { _hostedForm = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            Bounds = (Owner != null) ? Owner.Bounds : Screen.PrimaryScreen.Bounds;
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_hostedForm == null)
            {
                Close();
                return;
            }
            _hostedForm.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = _hostedForm.ShowDialog(this);
            DialogResult = result;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _hostedForm != null)
            {
                _hostedForm.Dispose();
                _hostedForm = null;
            }
            base.Dispose(disposing);
        }
    }
}
