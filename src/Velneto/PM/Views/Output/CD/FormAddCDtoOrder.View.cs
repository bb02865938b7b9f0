/*
 * Builds the disc choice screen in code, fills the message and the index print choice from the
 * controller on activation, and starts an optional timer from the AutoDismissSeconds attribute. A
 * button press or the timer's tick stops the timer first, so Timeout does not follow a choice and
 * fires at most once per activation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Output.CD
{
    /// <summary>
    /// The screen of FormAddCDtoOrder: the message, a button for a disc of all the pictures (archive), one for a
    /// disc of the selected pictures, one for no disc, and the index print choice while the controller offers it.
    /// Each button hands the choice and the index print's check to the controller (ThinkAndNavigate); the view's
    /// AutoDismissSeconds (attribute) end the screen through the controller's Timeout.
    /// </summary>
    public partial class FormAddCDtoOrder : IKioskViewTransition
    {
        private ViewSettings _settings;
        private Timer _autoDismissTimer;
        /// <summary>
        /// 0, when the attribute is missing or empty, means no timer.
        /// </summary>
        private int _autoDismissSeconds;

        protected TransparentLabel messageLabel;
        protected ImageButton allButton;
        protected ImageButton selectedButton;
        protected ImageButton cancelButton;
        protected TransparentLabel indexLabel;
        protected ImageToggleButton indexButton;

        public FormAddCDtoOrder(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _settings = viewSettings;
            InitializeComponent();

            string seconds = viewSettings.Navigator.GetAttribute("AutoDismissSeconds", "");
            if (seconds != null && seconds.Length > 0)
            {
                // A value that is not a whole number makes int.Parse throw from the constructor.
                _autoDismissSeconds = int.Parse(seconds);
            }
        }

        /// <summary>
        /// The three choice buttons sit in one row, 310 px apart; the index check box and its label
        /// start hidden until KioskViewActivated shows them.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageLabel = new TransparentLabel();
            this.allButton = new ImageButton();
            this.selectedButton = new ImageButton();
            this.cancelButton = new ImageButton();
            this.indexLabel = new TransparentLabel();
            this.indexButton = new ImageToggleButton();
            this.SuspendLayout();
            //
            // messageLabel
            //
            this.messageLabel.Location = new Point(60, 60);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(900, 80);
            this.messageLabel.FontCategory = TextCategory.Message;
            //
            // allButton
            //
            this.allButton.Location = new Point(60, 180);
            this.allButton.Name = "allButton";
            this.allButton.Size = new Size(280, 120);
            this.allButton.DatabaseKey = "FormAddCDtoOrder.ChoiceButton";
            this.allButton.TextDatabaseKey = "FormAddCDtoOrder.AllImages";
            this.allButton.Click += new EventHandler(this.allButton_Click);
            //
            // selectedButton
            //
            this.selectedButton.Location = new Point(370, 180);
            this.selectedButton.Name = "selectedButton";
            this.selectedButton.Size = new Size(280, 120);
            this.selectedButton.DatabaseKey = "FormAddCDtoOrder.ChoiceButton";
            this.selectedButton.TextDatabaseKey = "FormAddCDtoOrder.SelectedImages";
            this.selectedButton.Click += new EventHandler(this.selectedButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Location = new Point(680, 180);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(280, 120);
            this.cancelButton.DatabaseKey = "FormAddCDtoOrder.ChoiceButton";
            this.cancelButton.TextDatabaseKey = "FormAddCDtoOrder.NoThanks";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            //
            // indexButton
            //
            this.indexButton.Location = new Point(60, 340);
            this.indexButton.Name = "indexButton";
            this.indexButton.Size = new Size(60, 60);
            this.indexButton.DatabaseKey = "Common.CheckBox";
            this.indexButton.Visible = false;
            //
            // indexLabel
            //
            this.indexLabel.Location = new Point(140, 350);
            this.indexLabel.Name = "indexLabel";
            this.indexLabel.Size = new Size(820, 40);
            this.indexLabel.TextDatabaseKey = "FormAddCDtoOrder.IndexPrints";
            this.indexLabel.Visible = false;
            //
            // FormAddCDtoOrder
            //
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.allButton);
            this.Controls.Add(this.selectedButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.indexButton);
            this.Controls.Add(this.indexLabel);
            this.Name = "FormAddCDtoOrder";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops and disposes a timer that is still running so it cannot tick on a disposed
                // view.
                StopAutoDismissTimer();
            }
            base.Dispose(disposing);
        }

        #region IKioskViewTransition Members
        /// <summary>
        /// The picture CD's message (its arguments from the controller) and the index print choice when offered.
        /// </summary>
        public virtual void KioskViewActivated()
        {
            this.messageLabel.Text = MediaSupport.Instance.GetTextStringSubst("FormAddCDtoOrder.Message", MyController.GetMessageArgs());

            // With an additional charge the label switches to the text key that states it.
            if (MyController.ShowIndexPrints() && MyController.ShowIndexPrintsAdditionalCharge)
            {
                this.indexLabel.TextDatabaseKey = "FormAddCDtoOrder.IndexPrintsAddlCharge";
            }
            this.indexLabel.Visible = MyController.ShowIndexPrints();
            this.indexButton.Visible = MyController.ShowIndexPrints();
            // The index print starts checked whenever it is offered.
            this.indexButton.Checked = MyController.ShowIndexPrints();

            StartAutoDismissTimer();
        }
        #endregion

        protected void StartAutoDismissTimer()
        {
            // Stopping first keeps a reactivation from leaving two timers running; 30 seconds, for
            // example, gives an interval of 30000 ms.
            StopAutoDismissTimer();
            if (_autoDismissSeconds > 0)
            {
                _autoDismissTimer = new Timer();
                _autoDismissTimer.Interval = _autoDismissSeconds * 1000;
                _autoDismissTimer.Tick += new EventHandler(this.autoDismissTimer_Tick);
                _autoDismissTimer.Start();
            }
        }

        private void StopAutoDismissTimer()
        {
            if (_autoDismissTimer != null)
            {
                _autoDismissTimer.Stop();
                _autoDismissTimer.Dispose();
                _autoDismissTimer = null;
            }
        }

        private void autoDismissTimer_Tick(object sender, EventArgs e)
        {
            // Stopped before Timeout so it runs once rather than on every interval.
            StopAutoDismissTimer();
            MyController.Timeout();
        }

        private void ButtonPressed(AddCDDialogEventType buttonPressed)
        {
            StopAutoDismissTimer();
            // The index print counts only when its check box is both shown and checked, so a
            // hidden box never adds one.
            MyController.ThinkAndNavigate(_settings, buttonPressed, this.indexButton.Visible && this.indexButton.Checked);
        }

        private void allButton_Click(object sender, EventArgs e)
        {
            ButtonPressed(AddCDDialogEventType.AllImages);
        }

        private void selectedButton_Click(object sender, EventArgs e)
        {
            ButtonPressed(AddCDDialogEventType.SelectedImages);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            ButtonPressed(AddCDDialogEventType.Cancel);
        }
    }
}
