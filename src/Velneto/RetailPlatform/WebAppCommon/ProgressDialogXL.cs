using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.RetailPlatform.WebAppCommon
{
    /// <summary>
    /// The web app's progress dialog of the XL screens (FormGetFilesXL2): a message, a progress bar between a minimum
    /// and a maximum, and a cancel button; ButtonPressed is -1 until a button closes it.
    /// </summary>
    public class ProgressDialogXL : KioskProgressBox
    {
        private int _minimum;
        private int _maximum = 100;
        private int _value;

        /// <summary>The cancel button was pressed (the dialog then closes).</summary>
        public event EventHandler CancelPressed;

        public ProgressDialogXL()
        {
            ButtonDatabaseKeys = "Dialog.Button.Cancel";
            LabelDatabaseKeys = "Common.Cancel";
            ButtonPressed = -1;
            ShowProgressBar();
            FormClosing += ProgressDialogXL_FormClosing;
        }

        public int ProgressValue
        {
            get { return _value; }
        }

        public void SetMessageTextDatabaseKey(string key)
        {
            MessageDatabaseKey = key;
        }

        public void SetProgressMinimum(int minimum)
        {
            _minimum = minimum;
            UpdateProgress();
        }

        public void SetProgressMaximum(int maximum)
        {
            _maximum = maximum;
            UpdateProgress();
        }

        public void SetProgressValue(int value)
        {
            _value = value;
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            SetProgress(_value - _minimum, _maximum - _minimum);
        }

        private void ProgressDialogXL_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // the box's only button is the cancel button: a press leaves its index in ButtonPressed
            if (ButtonPressed >= 0 && CancelPressed != null)
            {
                CancelPressed(this, EventArgs.Empty);
            }
        }
    }
}
