/*
 * Shows a modal or modeless dialog with up to three buttons, whose keys, text and colours come
 * from comma-separated lists, and records which button closed it. SetupButtonsAndCoordinates
 * places a fixed set of buttons in a centred row and wires their click and Enter handlers. Both
 * Show methods run it before display, and UpdateButtonsAndLabels reruns it after removing the
 * buttons. A button press or the optional auto-dismiss timer stores an index in ButtonPressed and
 * closes the form. Only ShowDialog starts that timer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using System.Collections.Generic;
using System.Linq;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.SimpleAlerts
{
    public partial class FormSimpleDialog : DialogBaseForm, ISimpleDialogSettings  {
        private LoggingHelper _log = new LoggingHelper("FormSimpleDialog");

        /// <summary>
        /// Split on commas and read by position: _buttonKeys gives each button's DatabaseKey and
        /// Name, _labelKeys its text key, and _labelColorKeys its text colour key.
        /// </summary>
        protected string _buttonKeys;
        protected string _labelKeys;
        protected string _labelColorKeys;
        private int _buttonIndex;
        private System.Windows.Forms.Timer _autoDismissTimer = null;
        private int _autoDismissSeconds;
        /// <summary>
        /// Stays -1 until set, so an auto-dismiss with no index chosen reports -1 in ButtonPressed.
        /// </summary>
        private int _autoDismissButtonIndex = -1;
        private ImageButton[] _arrButtons;
        /// <summary>
        /// Matches the length of _arrButtons; any configured entries beyond it are ignored.
        /// </summary>
        private const int _nMaxButtons = 3;

        public FormSimpleDialog()
            : base()
        {
            InitializeComponent();
            // This order decides which controls are used: one configured button uses
            // btnSecondary1, and btnPrimary appears only when three are configured.
            _arrButtons = new ImageButton[] { btnSecondary1, btnSecondary2, btnPrimary };
        }

        #region ISimpleDialogSettings Members
        public string ButtonDatabaseKeys
        {
            get { return _buttonKeys; }
            set { _buttonKeys = value; }
        }
        public string LabelDatabaseKeys
        {
            get { return _labelKeys; }
            set { _labelKeys = value; }
        }
        public string LabelColorKeys
        {
            get { return _labelColorKeys; }
            set { _labelColorKeys = value; }
        }
        public virtual string MessageDatabaseKey
        {
            get { return lblMessage.DatabaseKey; }
            set { lblMessage.DatabaseKey = value; }
        }
        public virtual string TitleDatabaseKey
        {
            get { return lblTitle.DatabaseKey; }
            set { lblTitle.DatabaseKey = value; }
        }
        public virtual string MessageText
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }
        public virtual string TitleText
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }
        public int AutoDismissSeconds
        {
            get { return _autoDismissSeconds; }
            set { _autoDismissSeconds = value; }
        }
        public int AutoDismissButtonIndex
        {
            get { return _autoDismissButtonIndex; }
            set { _autoDismissButtonIndex = value; }
        }
        /// <summary>
        /// To dynamically update the buttons and labels
        /// </summary>
        public void UpdateButtonsAndLabels()
        {
            // To remove all the controls
            try
            {
                // Removal goes through a separate list because Controls can't change while it is
                // enumerated. Setup adds back only as many buttons as are now configured, so
                // buttons beyond a reduced count stay off the form.
                IList<Control> controlsToRemove = new List<Control>();
                foreach (Control c in this.Controls)
                {
                    if (c is ImageButton)
                    {
                        controlsToRemove.Add(c);
                    }
                    if (c is TransparentLabel && c.Name.StartsWith("buttonLabel")) // Label for the button names
                    {
                        controlsToRemove.Add(c);
                    }
                }
                foreach (Control ctrl2Rem in controlsToRemove) { this.Controls.Remove(ctrl2Rem); }
            }
            catch (System.Exception e)
            {
                _log.LogErr("Exception occurred while updating the buttons. {0}", e.ToString());
            }
            SetupButtonsAndCoordinates();
            this.Refresh();
        }
        #endregion
        /// <summary>
        /// Blocks until the form closes; read ButtonPressed afterwards. Errors are logged and
        /// swallowed, so a failed show leaves ButtonPressed at its previous value, which is 0 on a
        /// new form.
        /// </summary>
        public void ShowDialog()
        {
            try
            {
                _log.LogInfo("Showing modal dialog. MessageID={0}{1}", MessageDatabaseKey, (_autoDismissSeconds == 0) ? "" : " Dismiss=" + _autoDismissSeconds + " BtnIdx=" + _autoDismissButtonIndex);
                SetupButtonsAndCoordinates();
                StartAutoDismissTimer();

                base.ShowDialog();
            }
            catch (System.Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("Exception while showing a modal dialog. {0}", e.ToString());
                }
            }
        }
        /// <summary>
        /// Hides Form.Show so the buttons are laid out first. It returns at once and starts no
        /// auto-dismiss timer, so AutoDismissSeconds has no effect here.
        /// </summary>
        public new void Show()
        {
            try
            {
                _log.LogInfo("Showing modeless dialog. MessageID={0}{1}", MessageDatabaseKey, (_autoDismissSeconds == 0) ? "" : " Dismiss=" + _autoDismissSeconds + " BtnIdx=" + _autoDismissButtonIndex);
                SetupButtonsAndCoordinates();

                base.Show();
            }
            catch (System.Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("Exception while showing a modeless dialog. {0}", e.ToString());
                }
            }
        }

        #region Button Handling
        // Sets up X,Y for each individual button
        protected virtual void SetupButtonsAndCoordinates()
        {
            try
            {
                // All three lists must be set; otherwise the buttons are left as they are.
                if (_labelKeys == null || _buttonKeys == null || _labelColorKeys == null)
                    return;

                string[] buttonLabels = _labelKeys.Split(',');
                string[] buttonNames = _buttonKeys.Split(',');
                string[] colorNames = _labelColorKeys.Split(',');
                int nButtons = Math.Min(buttonLabels.Length, buttonNames.Length);
                if (nButtons == 0) { return; }

                if (nButtons > _nMaxButtons)
                {
                    nButtons = _nMaxButtons;    // Limit number of configurable buttons
                }

                int fullHeight = Height;
                int btnHeight = btnPrimary.Height;
                int btnWidth = btnPrimary.Width;
                // Buttons are laid out left to right in a row centred at x 350, y 336. For
                // example, three 100-pixel buttons with 15-pixel gaps span 330 pixels, so x starts
                // at 350 - 165 = 185 and the buttons sit at 185, 300 and 415.
                int centerX = 350;
                int space = 15;
                int y = 336;

                // Compute X for leftmost button. Other buttons are spaced to the right
                int x = centerX - (nButtons * btnWidth + (nButtons - 1) * space) / 2;

                for (int i = 0; i < nButtons; ++i)
                {
                    ImageButton btn = _arrButtons[i]; // Static button
                    if (!this.Controls.Contains(btn)) { this.Controls.Add(btn); }

                    btn.DatabaseKey = buttonNames[i];
                    btn.TextDatabaseKey = buttonLabels[i];

                    btn.TextColorKey = colorNames[i];

                    // The Tag is the index reported through ButtonPressed, so it follows the
                    // position in the configured lists.
                    btn.Tag = i;
                    btn.Name = buttonNames[i];
                    btn.Click += new EventHandler(button_Click);
                    btn.KeyPress += new KeyPressEventHandler(button_KeyPress);

                    btn.TabIndex = i;
                    btn.Visible = true;

                    btn.Location = new Point(x, y);
                    x += btnWidth + space;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while setting up the dialog buttons. {0}", ex.ToString());
            }
        }
        #endregion

        #region AutoDismiss
        /// <summary>
        /// The null check lets both the button path and the tick path call this. The newly built
        /// delegate removes the earlier subscription because delegates with the same target and
        /// method compare equal.
        /// </summary>
        void StopAutoDismissTimer()
        {
            if (_autoDismissTimer == null) { return; }
            _autoDismissTimer.Tick -= new EventHandler(_autoDismissTimer_Tick);
            _autoDismissTimer.Enabled = false;
            _autoDismissTimer.Dispose();
            _autoDismissTimer = null;
        }
        void StartAutoDismissTimer()
        {
            // Zero disables auto-dismiss. The interval is in milliseconds, so 30 seconds gives
            // 30000.
            if (AutoDismissSeconds == 0) { return; }

            _autoDismissTimer = new System.Windows.Forms.Timer();
            _autoDismissTimer.Interval = AutoDismissSeconds * 1000;
            _autoDismissTimer.Tick += new EventHandler(_autoDismissTimer_Tick);
            _autoDismissTimer.Enabled = true;
        }
        /// <summary>
        /// Restarts the countdown at its full length. It calls Stop on the timer directly, so the
        /// timer that ShowDialog started must still exist.
        /// </summary>
        protected void ResetAutoDismissTimer()
        {
            if (AutoDismissSeconds == 0) { return; }
            _autoDismissTimer.Stop();
            _autoDismissTimer.Start();
        }
        #endregion

        #region Virtual UI Event Handlers
        #region Select from list events
        protected virtual void button_Click(object sender, EventArgs e)
        {
            SelectButtonAndClose(sender as ImageButton);
        }
        protected virtual void button_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 13 is the carriage return that the Enter key produces.
            if (e.KeyChar == 13)
            {
                SelectButtonAndClose(sender as ImageButton);
            }
        }
        private void SelectButtonAndClose(ImageButton btn)
        {
            // Stopped first so that a tick can't overwrite the chosen index after a button press.
            StopAutoDismissTimer();
            // A sender that is not an ImageButton closes the form without changing ButtonPressed.
            if (btn != null)
            {
                ButtonPressed = (int)btn.Tag;
            }
            // Detaches every ImageButton on the form, so no further click or Enter reaches this
            // handler while the form closes.
            foreach (ImageButton button in this.Controls.OfType<ImageButton>())
            {
                button.Click -= new EventHandler(button_Click);
                button.KeyPress -= new KeyPressEventHandler(button_KeyPress);
            }
            this.Close();
        }
        public int ButtonPressed
        {
            get { return _buttonIndex; }
            set { _buttonIndex = value; }
        }

        /// <summary>
        /// Reports AutoDismissButtonIndex as if that button had been pressed. The timer is stopped
        /// first so that it fires only once.
        /// </summary>
        private void _autoDismissTimer_Tick(object sender, EventArgs e)
        {
            StopAutoDismissTimer();
            this.ButtonPressed = AutoDismissButtonIndex;
            this.Close();
        }
        #endregion
        #endregion
    }
}
