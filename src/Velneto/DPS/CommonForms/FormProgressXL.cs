/*
 * Shows a kiosk progress dialog with a message, an optional progress bar and an optional cancel
 * button while an IProgressController runs its work, and ends the view once that work reports 100
 * percent. On activation it sets up the controls from the controller and the view's XML
 * attributes. It then subscribes to the controller's progress, failure and restart events, and
 * after a 100 ms timer calls DoBegin so the form can draw first. Events may arrive off the UI
 * thread and are marshalled with Invoke. The first progress message at 100 or more unsubscribes
 * the handlers and calls DoEnd with the failure flag, optionally after hiding the controls; a
 * failure message only sets that flag and may show a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.GUIComponents;
using Velneto.PM.CommonForms;

namespace Velneto.DPS.CommonForms
{
    /// <summary>
    /// Manages the display of feedback to the user during time-consuming
    /// processing, and provides for cancellation of that processing.
    /// <p><strong>To use:</strong>
    /// <ul>
    /// <li>
    /// The ProgressContext attribute in the form XML sets the initial message to 
    /// &lt;context&gt;.ProgressTextKey.
    /// </li>
    /// <li>
    /// 0, or more, percent-done messages can be fired from controller code as the 
    /// background processing proceeds. These should be increasing in percent done and 
    /// end at 100%.
    /// </li>
    /// <li>
    /// The context lets us set the place that we'll look for the DatabaseKey
    /// for the progress text.
    /// </li>
    /// </ul>
    /// </p>
    /// <p>
    /// A message can optionally be sent on failure.  If this message is sent,
    /// the string-table key lookup is of the form &lt;context&gt;.Failure.&lt;error&gt;
    /// </p>
    /// <p>
    /// The controller's <strong>DoEnd</strong> is called once the task reaches 100%.
    /// </p>
    /// </summary>
    public class FormProgressXL : FormDPSBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskQueueManagerButtonSettings
    {

        /// <summary>
        /// Delegate for dealing with the actual cleanup/exit of the form once we've been
        /// passed the 100% done message.
        /// </summary>
        private delegate void ReadyToEndHandler();
        private TransparentLabel ProgressText;
        private ProgressBar ProgressBar;
        /// <summary>
        /// Guards subscription so Setup attaches the three handlers only once and Unhook detaches
        /// only when attached; attaching twice would deliver every message twice.
        /// </summary>
        private bool ConnectedToProgressSource = false;
        private BorderPanel ProgressBkgnd;
        /// <summary>
        /// Created by each Setup(true) and released by ReadyToStart on its first tick.
        /// </summary>
        private System.Windows.Forms.Timer DelayTimer = null;
        /// <summary>
        /// Set by a failure message, cleared by Setup, and handed to DoEnd so the controller knows
        /// how the run ended.
        /// </summary>
        private bool bFailure = false;
        /// <summary>
        /// Prefix for string-table keys "&lt;context&gt;.ProgressTextKey" and
        /// "&lt;context&gt;.Failure[.&lt;error&gt;]"; taken from the XML attribute, or from the
        /// controller's ProgressContext at activation when the attribute is empty.
        /// </summary>
        private string currentContext = null;
        private ViewSettings mViewSettings;
        private bool _hideBeforeEnd = false;
        /// <summary>
        /// Ensures the end sequence runs once per activation even if several messages at 100 or
        /// more arrive; KioskViewActivated resets it.
        /// </summary>
        bool _alreadyGot100 = false;
        /// <summary>
        /// Holds the next end step. HideFirst and ReadyToEnd each remove themselves on entry, so
        /// the delegate carries one handler at a time.
        /// </summary>
        private ReadyToEndHandler OnReadyToEnd = null;
        private ImageButton cancelButton;
        private TransparentLabel cancelButtonLabel;
        private System.ComponentModel.Container components = null;


        /// <summary>
        /// Constructor reads the progress context and the hide-before-end setting.
        /// </summary>
        public FormProgressXL(ViewSettings viewSettings)
            : base(viewSettings)
        {

            InitializeComponent();

            Name = "VK_PROGRESS";

            mViewSettings = viewSettings;

            // An empty attribute leaves the context to be filled from the controller in
            // KioskViewActivated.
            currentContext = viewSettings.Navigator.GetAttribute("ProgressContext", "");

            string hideBeforeEnd = viewSettings.Navigator.GetAttribute("HideBeforeEnd", "");

            if (hideBeforeEnd != null && hideBeforeEnd.Length > 0)
            {
                // Only the exact spellings "true" and "True" turn hiding on; "TRUE" or "yes" leave
                // it off.
                if (hideBeforeEnd.Equals("true") || hideBeforeEnd.Equals("True"))
                {
                    HideBeforeEnd = true;
                }
            }

        }

        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {

                if (components != null)
                {
                    components.Dispose();
                }

                // Detaches from the controller events so a disposed form stops receiving progress
                // messages.
                Unhook();


            }

            base.Dispose(disposing);

        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            ProgressText = new TransparentLabel();
            ProgressBar = new ProgressBar();
            ProgressBkgnd = new BorderPanel();
            cancelButton = new ImageButton();
            cancelButtonLabel = new TransparentLabel();
            
            SuspendLayout();
            
            // 
            // ProgressText
            // 
            ProgressText.DatabaseKey = "VK_GENERIC_PROGRESS";
            ProgressText.Font = new Font("Arial", 16F, FontStyle.Bold);
            ProgressText.FontCategory = TextCategory.InstructionSub;
            ProgressText.ForeColor = Color.Black;
            ProgressText.IdentifierForControl = null;
            ProgressText.Location = new Point(696, 450);
            ProgressText.Name = "ProgressText";
            ProgressText.Size = new Size(530, 130);
            ProgressText.StaticContentControl = true;
            ProgressText.TabIndex = 5;
            ProgressText.Text = "ProgressText";
            ProgressText.TextAlign = ContentAlignment.TopCenter;
            ProgressText.TextAlignLocked = false;
            ProgressText.TextColorKey = "TextInput.Forecolor";
            ProgressText.TextDatabaseKey = "VK_GENERIC_PROGRESS";
            ProgressText.TextFontCategory = TextCategory.InstructionSub;
            ProgressText.TextMargin = 0;
            ProgressText.TextOpacity = 255;
            ProgressText.TextTrimming = StringTrimming.Word;
            ProgressText.TextUseParentText = true;
            ProgressText.Trimming = StringTrimming.Word;
            
            // 
            // ProgressBar
            // 
            ProgressBar.BackColor = SystemColors.Control;
            ProgressBar.Location = new Point(720, 590);
            ProgressBar.Name = "ProgressBar";
            ProgressBar.Size = new Size(480, 12);
            ProgressBar.TabIndex = 6;
            ProgressBar.Visible = false;
            
            // 
            // ProgressBkgnd
            // 
            ProgressBkgnd.DatabaseKey = "DialogXL.Background.Info";
            ProgressBkgnd.Location = new Point(660, 320);
            ProgressBkgnd.Name = "ProgressBkgnd";
            ProgressBkgnd.Size = new Size(600, 425);
            ProgressBkgnd.TabIndex = 7;
            
            // 
            // cancelButton
            // 
            cancelButton.DatabaseKey = "";
            cancelButton.FontCategory = TextCategory.Icons;
            cancelButton.Hilighted = false;
            cancelButton.IdentifierForControl = null;
            cancelButton.Location = new Point(936, 638);
            cancelButton.Name = "cancelButton";
            cancelButton.SecureLogging = false;
            cancelButton.Size = new Size(48, 48);
            cancelButton.StaticContentControl = true;
            cancelButton.TabIndex = 8;
            cancelButton.Text = null;
            cancelButton.TextAlignLocked = false;
            cancelButton.TextColorKey = null;
            cancelButton.TextDatabaseKey = null;
            cancelButton.TextFontCategory = TextCategory.Icons;
            cancelButton.TextMargin = 0;
            cancelButton.TextOpacity = 255;
            cancelButton.TextTrimming = StringTrimming.Word;
            cancelButton.TextUseParentText = false;
            cancelButton.Trimming = StringTrimming.Word;
            cancelButton.Visible = false;
            cancelButton.Click += new EventHandler(cancelButton_Click);

            // 
            // cancelButtonLabel
            // 
            cancelButtonLabel.DatabaseKey = null;
            cancelButtonLabel.Font = new Font("Arial", 10F);
            cancelButtonLabel.FontCategory = TextCategory.ButtonXL_Secondary;
            cancelButtonLabel.ForeColor = Color.White;
            cancelButtonLabel.IdentifierForControl = null;
            cancelButtonLabel.Location = new Point(902, 694);
            cancelButtonLabel.Name = "cancelButtonLabel";
            cancelButtonLabel.Size = new Size(116, 50);
            cancelButtonLabel.StaticContentControl = true;
            cancelButtonLabel.TabIndex = 9;
            cancelButtonLabel.Text = "cancel";
            cancelButtonLabel.TextAlign = ContentAlignment.TopCenter;
            cancelButtonLabel.TextAlignLocked = false;
            cancelButtonLabel.TextColorKey = null;
            cancelButtonLabel.TextDatabaseKey = null;
            cancelButtonLabel.TextFontCategory = TextCategory.ButtonXL_Secondary;
            cancelButtonLabel.TextMargin = 0;
            cancelButtonLabel.TextOpacity = 255;
            cancelButtonLabel.TextTrimming = StringTrimming.Word;
            cancelButtonLabel.TextUseParentText = true;
            cancelButtonLabel.Trimming = StringTrimming.Word;
            cancelButtonLabel.Visible = false;
            
            // 
            // FormProgressXL
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(1920, 1080);
            Controls.Add(ProgressBar);
            Controls.Add(cancelButtonLabel);
            Controls.Add(cancelButton);
            Controls.Add(ProgressText);
            Controls.Add(ProgressBkgnd);
            Name = "FormProgressXL";
            Text = "FormProgress";
            
            Controls.SetChildIndex(ProgressBkgnd, 0);
            Controls.SetChildIndex(ProgressText, 0);
            Controls.SetChildIndex(cancelButton, 0);
            Controls.SetChildIndex(cancelButtonLabel, 0);
            Controls.SetChildIndex(ProgressBar, 0);
            
            ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Showing the bar also brings it to the top of the z-order so it draws above the
        /// background panel.
        /// </summary>
        private void SetProgressBarVisibility(bool visible)
        {
            if (visible)
            {
                ProgressBar.Visible = true;
                ProgressBar.BringToFront();
            }
            else
            {
                ProgressBar.Visible = false;
            }
        }


        /// <summary>
        /// Called only when the view XML gives CancelButtonDatabaseKey; the label key may be empty.
        /// </summary>
        private void AddCancelButton(string buttonKey, string labelKey)
        {
            cancelButton.DatabaseKey = buttonKey;
            cancelButton.Visible = true;

            cancelButtonLabel.TextDatabaseKey = labelKey;
            cancelButtonLabel.Visible = true;

            return;
        }

        private bool HideBeforeEnd
        {
            get { return _hideBeforeEnd; }
            set { _hideBeforeEnd = value; }
        }



        #region IKioskView Members

        /// <summary>
        /// Cast on every access, so a controller that is not an IProgressController throws
        /// InvalidCastException.
        /// </summary>
        protected virtual IProgressController MyController
        {
            get { return (IProgressController)Controller; }
        }

        /// <inheritdoc />
        public override ViewChange InitializeKioskFormView()
        {
            // The controller gets the view settings before it initializes itself.
            MyController.SetViewSettings(mViewSettings);

            return MyController.InitializeKioskFormView();

        }
        #endregion
        #region IKioskActionSettings
        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return ""; }
        }

        public string ActionTextKey
        {
            get { return ""; }
        }
        #endregion
        #region IKioskViewTransition
        public void KioskViewActivated()
        {


            // Layout stays suspended while visibility, colors and keys change, and resumes before
            // base.ViewActivated.
            SuspendLayout();

            SetProgressBarVisibility(MyController.ShowProgressBar());

            ProgressText.Visible = MyController.ShowMessage();

            // Cleared so this activation's run can reach its end again.
            _alreadyGot100 = false;

            GuiUtils.SetProgressBarColors(ProgressBar,
                                    MediaSupport.Instance.GetColor("ProgressBarXL.Background", Color.Navy),
                                    MediaSupport.Instance.GetColor("ProgressBarXL.Foreground", Color.LightSkyBlue));

            // The XML attribute takes precedence; once filled, the context is kept for later
            // activations.
            if (currentContext == null || currentContext.Length <= 0)
            {
                currentContext = MyController.ProgressContext;
            }

            // Without a progress bar the dialog background switches to the alert style.
            if (!MyController.ShowProgressBar())
            {
                this.ProgressBkgnd.DatabaseKey = "DialogXL.Background.Alert";
            }

            string cancelButtonDatabaseKey = mViewSettings.Navigator.GetAttribute("CancelButtonDatabaseKey", "");
            string cancelLabelDatabaseKey = mViewSettings.Navigator.GetAttribute("CancelLabelDatabaseKey", "");
            
            if (cancelButtonDatabaseKey != null && cancelButtonDatabaseKey.Length > 0)
            {
                AddCancelButton(cancelButtonDatabaseKey, cancelLabelDatabaseKey);
            }

            // For example, context "Upload" gives the key "Upload.ProgressTextKey"; a null context
            // gives ".ProgressTextKey".
            StringBuilder progressTextKey = new StringBuilder(currentContext);
            progressTextKey.Append(".ProgressTextKey");
            ProgressText.DatabaseKey = progressTextKey.ToString();

            // True subscribes to the controller and starts the delay timer that leads to DoBegin.
            Setup(true);

            ResumeLayout();
            base.ViewActivated();
        }

        #endregion

        /// <summary>
        /// Setup is called both from KioskViewActivated and on receipt of an OnProgressRestart message.
        /// </summary>
        private void Setup(bool bCallDoBegin)
        {

            // A range of 0 to 100 maps percentDone straight onto the bar; Update repaints at once
            // rather than waiting for the message loop.
            ProgressBar.Minimum = 0;
            ProgressBar.Maximum = 100;
            ProgressBar.Value = 0;
            ProgressBar.Update();
            bFailure = false;

            if (!ConnectedToProgressSource)
            {
                //Enable the sending of progress messages to us.
                MyController.OnProgress += new ProgressHandler(MyController_OnProgress);
                MyController.OnProgressFailure += new ProgressFailureHandler(MyController_OnProgressFailure);
                MyController.OnProgressRestart += new ProgressRestartHandler(MyController_OnProgressRestart);

                ConnectedToProgressSource = true;
            }
            // Only activation passes true; on a restart the controller is already running, so
            // DoBegin is not called again.
            if (bCallDoBegin)
            {
                //allows us to come up and draw ourselves before the controller sends progress messages
                //to us.

                DelayTimer = new System.Windows.Forms.Timer();
                DelayTimer.Tick += new System.EventHandler(ReadyToStart);
                // A Forms timer ticks on the UI thread, so DoBegin runs there about 100 ms after
                // activation.
                DelayTimer.Interval = 100;
                DelayTimer.Start();
            }
        }

        private void ReadyToStart(Object myObject, EventArgs myEventArgs)
        {
            try
            {
                // The timer is stopped and dropped on its first tick so DoBegin runs once; the
                // finally block still calls DoBegin if stopping throws.
                DelayTimer.Stop();
                DelayTimer.Enabled = false;
                DelayTimer = null;
            }
            catch (Exception)
            {
            }
            finally
            {
                MyController.DoBegin();
            }

        }



        /// <summary>
        /// We got something from the controller
        /// </summary>
        /// <param name="controller">the sender of this OnProgress message</param>
        /// <param name="progressInfo">Our percent done value</param>
        private void MyController_OnProgress(object controller, ProgressEventArgs progressInfo)
        {
            // The controller may raise this from a worker thread; Invoke re-enters the method on
            // the UI thread with the same arguments and blocks the caller until it is handled.
            if (this.InvokeRequired)
            {
                ProgressHandler pH = new ProgressHandler(MyController_OnProgress);
                Object[] passInfo = new Object[2];
                passInfo[0] = controller; 
                passInfo[1] = progressInfo;
                this.Invoke(pH, passInfo);
                return;
            }


            SetProgressBarVisibility(MyController.ShowProgressBar());
            ProgressText.Visible = MyController.ShowMessage();

            // percentDone must lie within 0 to 100, the range set in Setup, because Value outside
            // Minimum..Maximum throws ArgumentOutOfRangeException.
            ProgressBar.Value = progressInfo.percentDone;
            ProgressBar.Update();

            //handle the case of possible multiple 100 % done messages.
            if (progressInfo.percentDone >= 100 && !_alreadyGot100)
            {
              // The flag stops messages already in flight; Unhook stops later ones, before DoEnd
              // is requested.
              _alreadyGot100 = true;
              Unhook();
              
              // With HideBeforeEnd the dialog's controls vanish and repaint before DoEnd runs;
              // otherwise DoEnd runs with them still shown.
              if (HideBeforeEnd)
              {
                OnReadyToEnd += new ReadyToEndHandler(HideFirst);
                Invoke(OnReadyToEnd, null);
              }
              else
              {
                OnReadyToEnd += new ReadyToEndHandler(ReadyToEnd);
                Invoke(OnReadyToEnd, null);
              }
            }

        }

        // Hides the controls first, then ends.
        private void HideFirst()
        {
            // Removes itself first so the chain delegate then holds only ReadyToEnd.
            OnReadyToEnd -= new ReadyToEndHandler(HideFirst);

            ProgressBkgnd.Visible = false;
            SetProgressBarVisibility(false);
            ProgressText.Visible = false;
            cancelButton.Visible  = false;
            cancelButtonLabel.Visible = false;
            // Forces an immediate repaint so the hidden controls disappear before DoEnd's work
            // starts.
            this.Update();

            OnReadyToEnd += new ReadyToEndHandler(ReadyToEnd);
            Invoke(OnReadyToEnd, null);
        }

        private void ReadyToEnd()
        {
            // Removes itself so a later run's end does not call DoEnd twice; bFailure reports any
            // failure seen since the last Setup.
            OnReadyToEnd -= new ReadyToEndHandler(ReadyToEnd);
            
            // note that we do NOT unhook here.  We wait until we're told again to start
            // and then re-hook up.
            MyController.DoEnd(bFailure);
        }


        /// <summary>
        /// Something happened that is bad.  We'll do what we can to clean up, and
        /// send a message about that bad thing.
        /// </summary>
        private void MyController_OnProgressFailure(object controller, ProgressFailureArgs failureInfo)
        {
            if (this.InvokeRequired)
            {
                ProgressFailureHandler pH = new ProgressFailureHandler(MyController_OnProgressFailure);
                Object[] passInfo = new Object[2];
                passInfo[0] = controller; 
                passInfo[1] = failureInfo;
                this.Invoke(pH, passInfo);
                return;
            }

            // Recorded before any dialog; the failure alone does not end the view, it only changes
            // what DoEnd receives.
            bFailure = true;

            if (MyController.ShowFailure())
            {
                StringBuilder key = new StringBuilder(currentContext);

                // For example, context "Upload" with error "Timeout" gives
                // "Upload.Failure.Timeout"; an empty error gives "Upload.Failure".
                if (failureInfo.error.Length > 0)
                {
                    key.Append(".Failure.");
                    key.Append(failureInfo.error);
                }
                else
                {
                    key.Append(".Failure");
                }

                APEXMessageBox msg = new APEXMessageBox();

                msg.LabelDatabaseKeys = "Common.OK";
                msg.ButtonDatabaseKeys = "DialogXL.Button.OK";

                msg.MessageDatabaseKey = key.ToString();
                msg.BackgroundDatabaseKey = "DialogXL.Background.Alert";

                // ShowDialog blocks the UI thread until OK; when entered through Invoke, the
                // controller's thread also waits.
                msg.ShowDialog();
            }

        }

        private void MyController_OnProgressRestart(object controller, EventArgs nullArgs)
        {
            if (this.InvokeRequired)
            {
                ProgressRestartHandler pH = new ProgressRestartHandler(MyController_OnProgressRestart);
                Object[] passInfo = new Object[2];
                passInfo[0] = controller; 
                passInfo[1] = nullArgs;
                this.Invoke(pH, passInfo);
                return;
            }

            // Resets the bar and failure flag and reattaches the handlers if Unhook has run,
            // without calling DoBegin again.
            Setup(false);

        }

        private void Unhook()
        {
            if (ConnectedToProgressSource)
            {
                // A new delegate instance removes the one added in Setup because delegate equality
                // compares target and method.
                MyController.OnProgress -= new ProgressHandler(MyController_OnProgress);
                MyController.OnProgressFailure -= new ProgressFailureHandler(MyController_OnProgressFailure);
                MyController.OnProgressRestart -= new ProgressRestartHandler(MyController_OnProgressRestart);
                ConnectedToProgressSource = false;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Cancel does nothing unless the controller also implements ICancelProgressController.
            ICancelProgressController cancelControl = MyController as ICancelProgressController;

            if (cancelControl != null)
            {
                cancelControl.DoCancel();
            }
        }

    }

}
