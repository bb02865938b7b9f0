/*
 * Shows a configurable kiosk dialog: a message and a row of buttons inside a WPF container hosted
 * in a Windows Forms kiosk form. The constructor reads the button, label, message, auto-dismiss
 * and special-button settings from the view's navigator attributes. KioskViewActivated then builds
 * the message and the visible buttons through whichever optional controller interfaces the
 * controller implements, wires each button to ButtonClick and starts the auto-dismiss timer. A
 * click, a timer tick or a rejected show ends in DoButtonClick or ThinkAndNavigate, which pass the
 * chosen button index to the controller or to the base form's action, previous and start-over
 * handlers. The isRemoveMedia flag ties activation to invalidating the camera card cache before
 * the dialog is left.
 */
namespace Velneto.PM.CommonForms
{
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.FileCaptureDevice;
    using Velneto.RetailPlatform.Gui.WPF;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;

    /// <summary>
    /// The form itself drives the dialog; the controller only answers questions through the
    /// FormDialog controller interfaces, and each of those interfaces is optional.
    /// </summary>
    public class FormDialogXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        private ElementHost WPF_Host;
        protected KioskMessageContainerXL _container;
        private ViewSettings mViewSettings;
        private Color mTextColor = Color.Black;
        private string mButtonKeys;
        private string mLabelKeys;
        private string mButtonIndexValues;
        /// <summary>
        /// Created only by StartAutoDismissTimer and nulled by StopAutoDismissTimer, so a non-null
        /// value means an auto-dismiss may still fire.
        /// </summary>
        private System.Windows.Forms.Timer mAutoDismissTimer;
        /// <summary>
        /// Zero, the default when the attribute is absent, turns auto-dismiss off.
        /// </summary>
        private int mAutoDismissSeconds;
        private int mAutoDismissButtonIndex = -1;
        /// <summary>
        /// Index clicked on the dialog's behalf when the controller asks to back up instead of
        /// showing it; -1 means no such click.
        /// </summary>
        private int _rejectShowButtonIndex = -1;
        /// <summary>
        /// Once true, later activations skip rebuilding the message and buttons, unless
        /// IController7 resets it through CheckSetupDone.
        /// </summary>
        private bool setupDone;
        /// <summary>
        /// Set on each activation when the message key is "FormRemoveMedia.Message"; while set,
        /// leaving the dialog first invalidates the camera card cache.
        /// </summary>
        private bool isRemoveMedia;
        private FormDialogXL.DummyController _dummy;
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        /// <summary>
        /// Separate from _logger, which is created lazily and takes whichever name its first use
        /// gives it ("FormDialogXL" or "MediaRemoval").
        /// </summary>
        private LoggingHelper mLog = new LoggingHelper("FormDialog");

        // Used for new ButtonIndex-checking logic
        private int _previousButtonIndex = -1;
        /// <summary>
        /// Special indexes default to -1, which matches no real button, so the special handling in
        /// DoButtonClick is off unless the view configures it.
        /// </summary>
        private int _startOverButtonIndex = -1;
        private int _actionButtonIndex = -1;

        // New atributes
        private int _labelWidthDefault = 166; // default SK-1 label width
        private int _labelHeightDefault = 70; // default SK-1 label height
        private int _labelBaselineDefault = 433; // default SK-1 label baseline anchor
        /// <summary>
        /// Passed to the container at setup; it stays true unless the HasPrimaryButton attribute is
        /// present and not "true" in any letter case.
        /// </summary>
        private bool _hasPrimaryButton = true;

        public delegate void ClickHandler(int buttonNumber);

        public FormDialogXL(ViewSettings viewSettings) : base(viewSettings)
        {
            // Must run first, because it creates _container, which the MessageDatabaseKey step
            // below writes to.
            InitializeComponent();

            this.mViewSettings = viewSettings;
            base.Name= this.mViewSettings.Name;
            base.Text = this.mViewSettings.Name;
            this.mButtonKeys = this.mViewSettings.Navigator.GetAttribute("ButtonDatabaseKeys", "");
            // An absent or empty attribute falls back to one button style with one label key,
            // which gives a single-button dialog.
            if ((this.mButtonKeys == null) || (this.mButtonKeys.Length < 1))
            {
                this.mButtonKeys = "small yellow";
            }
            this.mLabelKeys = this.mViewSettings.Navigator.GetAttribute("LabelDatabaseKeys", "");
            if ((this.mLabelKeys == null) || (this.mLabelKeys.Length < 1))
            {
                this.mLabelKeys = "okay";
            }

            string _messageDatabaseKey = this.mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
            if ((_messageDatabaseKey != null) && (_messageDatabaseKey.Length > 0))
            {
                this._container.MessageDatabaseKey = _messageDatabaseKey;
            }

            string sAutoDismissSeconds = this.mViewSettings.Navigator.GetAttribute("AutoDismissSeconds", "");
            if ((sAutoDismissSeconds != null) && (sAutoDismissSeconds.Length > 0))
            {
                // int.Parse throws on a non-numeric value, so a bad attribute makes the
                // constructor fail instead of falling back to the default.
                this.mAutoDismissSeconds = int.Parse(sAutoDismissSeconds);
            }
            string sAutoDismissBtnIndex = this.mViewSettings.Navigator.GetAttribute("AutoDismissButtonIndex", "");
            if ((sAutoDismissBtnIndex != null) && (sAutoDismissBtnIndex.Length > 0))
            {
                this.mAutoDismissButtonIndex = int.Parse(sAutoDismissBtnIndex);
            }

            string sPrevBtnIndex = this.mViewSettings.Navigator.GetAttribute("PreviousButtonIndex", "");
            if ((sPrevBtnIndex != null) && (sPrevBtnIndex.Length > 0))
            {
                this._previousButtonIndex = int.Parse(sPrevBtnIndex);
            }
            string sStartOverBtnIndex = this.mViewSettings.Navigator.GetAttribute("StartOverButtonIndex", "");
            if ((sStartOverBtnIndex != null) && (sStartOverBtnIndex.Length > 0))
            {
                this._startOverButtonIndex = int.Parse(sStartOverBtnIndex);
            }
            string sActionBtnIndex = this.mViewSettings.Navigator.GetAttribute("ActionButtonIndex", "");
            if ((sActionBtnIndex != null) && (sActionBtnIndex.Length > 0))
            {
                this._actionButtonIndex = int.Parse(sActionBtnIndex);
            }
            string sRejectShowBtnIndex = this.mViewSettings.Navigator.GetAttribute("RejectShowButtonIndex", "");
            if ((sRejectShowBtnIndex != null) && (sRejectShowBtnIndex.Length > 0))
            {
                this._rejectShowButtonIndex = int.Parse(sRejectShowBtnIndex);
            }

            //Get new attributes from navigator
            string sLabelBaseline = this.mViewSettings.Navigator.GetAttribute("LabelBaselineDefault", "");
            if ((sLabelBaseline != null) && (sLabelBaseline.Length > 0))
            {
                this._labelBaselineDefault = int.Parse(sLabelBaseline);
            }

            string sLabelWidth = this.mViewSettings.Navigator.GetAttribute("LabelWidthDefault", "");
            if ((sLabelWidth != null) && (sLabelWidth.Length > 0))
            {
                this._labelWidthDefault = int.Parse(sLabelWidth);
            }
            string sLabelHeight = this.mViewSettings.Navigator.GetAttribute("LabelHeightDefault", "");
            if ((sLabelHeight != null) && (sLabelHeight.Length > 0))
            {
                this._labelHeightDefault = int.Parse(sLabelHeight);
            }

            string hasPrimaryButton = this.mViewSettings.Navigator.GetAttribute("HasPrimaryButton", "");
            if ((hasPrimaryButton != null) && (hasPrimaryButton.Length > 0))
            {
                // Only "true", in any case, gives true; for example "yes" or "1" gives false.
                this._hasPrimaryButton = hasPrimaryButton.ToLower().Equals("true");
            }

            // Left empty when absent, which SetupButtonsAndLabels reads as "use the positions of
            // the shown buttons as their indexes".
            this.mButtonIndexValues = this.mViewSettings.Navigator.GetAttribute("ButtonIndexValues", "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The handler is removed before the timer stops so that a queued tick cannot call
                // the controller on a form being disposed.
                if (mAutoDismissTimer != null)
                {
                    mAutoDismissTimer.Tick -= this.AutoDismissTimer_Tick;
                    mAutoDismissTimer.Stop();
                    mAutoDismissTimer.Dispose();
                    mAutoDismissTimer = null;
                }

                // Runs inside the disposing branch only, so the WPF host and container are torn
                // down only when Dispose is called explicitly.
                DisposeElementHostControls();
            }

            base.Dispose(disposing);
        }

        private void DisposeElementHostControls()
        {
            // Failures here are logged and swallowed so that base.Dispose still runs.
            try
            {
                if (WPF_Host != null)
                {
                    // unhook event handlers to avoid memory leaks, probably don't have any
                    // but should still do it as a defensive measure
                    if (WPF_Host.Child is FrameworkElement childFrameworkElement)
                    {
                        SizeChangedEventHandler handler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), WPF_Host, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= handler;
                    }

                    // The child is detached before the host is disposed, and _container is cleared
                    // afterward so no later call reaches the detached WPF container.
                    WPF_Host.Child = null;

                    WPF_Host.Dispose();
                    WPF_Host.Parent = null;
                    WPF_Host = null;
                }

                // hmm, could the container get recreated later?  Who knows? Set it to null just to be safe.
                _container = null;
            }
            catch (Exception ex)
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("FormDialogXL");
                }

                _logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.WPF_Host = new ElementHost();
            this._container = new KioskMessageContainerXL();

            SuspendLayout();
            this.WPF_Host.BackColor = System.Drawing.SystemColors.Control;
            this.WPF_Host.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.WPF_Host.Location = new System.Drawing.Point(295, 267);
            this.WPF_Host.Name = "WPF_Host";
            this.WPF_Host.Size = new System.Drawing.Size(1330, 452);
            this.WPF_Host.TabIndex = 1;
            this.WPF_Host.Text = "elementHost1";
            this.WPF_Host.Child = _container;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.WPF_Host);
            this.MessageTextKey = " ";
            this.Name = "FormDialog";
            this.Text = "FormDialog";
            this.Controls.SetChildIndex(this.WPF_Host, 0);
            this.ResumeLayout(false);
            

        }

        // ******************************************************************* //

        private FormDialog.IController MyController
        {
            get
            {
                // In debug mode with no controller, every MyController accessor shares one lazily
                // created DummyController, so the dialog can run stand-alone.
                if (base.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new FormDialogXL.DummyController(null);
                    }
                    return this._dummy;
                }
                return (base.Controller as FormDialog.IController);
            }
        }

        private FormDialog.IController2 MyController2
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new FormDialogXL.DummyController(null);
                    }
                    return this._dummy;
                }
                return (base.Controller as FormDialog.IController2);
            }
        }

        private FormDialog.IController3 MyController3
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new FormDialogXL.DummyController(null);
                    }
                    return this._dummy;
                }
                return (base.Controller as FormDialog.IController3);
            }
        }

        private FormDialog.IController4 MyController4
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new FormDialogXL.DummyController(null);
                    }
                    return this._dummy;
                }
                return (base.Controller as FormDialog.IController4);
            }
        }

        private FormDialog.IController5 MyController5
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new FormDialogXL.DummyController(null);
                    }
                    return this._dummy;
                }
                return (base.Controller as FormDialog.IController5);
            }
        }

        private FormDialog.IController6 MyController6
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new FormDialogXL.DummyController(null);
                    }
                    // The dummy is cast rather than returned directly, so this gives null unless
                    // the dummy also implements IController6; null selects the close-on-click path
                    // in ButtonClick.
                    return (this._dummy as FormDialog.IController6);
                }
                return (base.Controller as FormDialog.IController6);
            }
        }

        private FormDialog.IController7 MyController7
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new FormDialogXL.DummyController(null);
                    }
                    return (this._dummy as FormDialog.IController7);
                }
                return (base.Controller as FormDialog.IController7);
            }
        }

        /// <summary>
        /// Lets an IController7 controller decide, on each activation, whether the setup in
        /// KioskViewActivated is treated as done, which can force the message and buttons to be
        /// rebuilt.
        /// </summary>
        private void CheckSetupDone()
        {
            if (this.MyController7 != null)
            {
                this.setupDone = this.MyController7.ResetSetupDone();
            }
        }

        /// <summary>
        /// A do-nothing controller: it shows every button, substitutes no arguments, uses a blank
        /// message key and navigates nowhere.
        /// </summary>
        public class DummyController : KioskFormController, FormDialog.IController,
                                                               FormDialog.IController2,
                                                               FormDialog.IController3,
                                                               FormDialog.IController4,
                                                               FormDialog.IController5
        {
            public DummyController(Navigator navigator) : base(navigator)
            {
            }

            public ViewChange InitializeKioskFormView()
            {
                return ViewChange.ViewChanged;
            }

            public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
            {
            }

            public string DisplayedMessageText
            {
                get
                {
                    return " ";
                }
                set
                {
                }
            }

            public string MessageTextDBKey
            {
                get
                {
                    return " ";
                }
            }

            public string[] GetMessageArgs()
            {
                return null;
            }

            public bool ShouldShowButton(int index, string labelKey)
            {
                return true;
            }

            public string[] GetButtonLabelArgs(int index, string labelKey)
            {
                return null;
            }
        }

        /// <summary>
        /// Chooses the message key in order (attribute, then IController5's key, then a round trip
        /// through IController4's DisplayedMessageText) and, when the controller gives message
        /// arguments, substitutes them into the text.
        /// </summary>
        private void SetupMessage()
        {
            string[] messageArgsForSubstitution = this.MyController.GetMessageArgs();
            if ((messageArgsForSubstitution != null) && (messageArgsForSubstitution.Length != 0))
            {
                // The attribute key is reapplied here because a controller interface may have
                // changed the key on an earlier activation.
                string _messageDatabaseKey = this.mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
                if ((_messageDatabaseKey != null) && (_messageDatabaseKey.Length > 0))
                {
                    this._container.MessageDatabaseKey = _messageDatabaseKey;
                }

                if (this.MyController5 != null) // this overrides the static defined one above
                {
                    _container.MessageDatabaseKey = this.MyController5.MessageTextDBKey;
                }
                if (this.MyController4 != null)
                {
                    this.MyController4.DisplayedMessageText = this._container.MessageDatabaseKey;
                    _container.MessageDatabaseKey = this.MyController4.DisplayedMessageText; // roundabout right now but safer to have the same code SK2.5 vs XL
                }

                // Runs only when there are arguments; without them the container keeps the key
                // chosen above.
                this._container.MessageText = MediaSupport.Instance.GetTextStringSubst(this._container.MessageDatabaseKey, messageArgsForSubstitution); // modify the message by substitution from internal values
            }
            else
            {
                if (this.MyController5 != null) // this overrides the static defined one above
                {
                    _container.MessageDatabaseKey = this.MyController5.MessageTextDBKey;
                }
                if (this.MyController4 != null)
                {
                    this.MyController4.DisplayedMessageText = this._container.MessageDatabaseKey;
                    _container.MessageDatabaseKey = this.MyController4.DisplayedMessageText; // roundabout right now but safer to have the same code SK2.5 vs XL
                }
            }
        }
        /// <summary>
        /// Builds comma-joined button style keys and label keys for the visible buttons, closing
        /// gaps left by hidden ones, and when needed tells the container which logical index each
        /// shown button stands for.
        /// </summary>
        private void SetupButtonsAndLabels()
        {
            if ((this.mLabelKeys != null) && (this.mButtonKeys != null))
            {
                string[] splitLabels = this.mLabelKeys.Split(new[] { ',' });
                string[] splitButtons = this.mButtonKeys.Split(new[] { ',' });
                // Only the first count entries of each list are considered when a controller
                // decides visibility; with no IController2, both lists are passed through whole.
                int count = Math.Min(splitLabels.Length, splitButtons.Length);
                if (count != 0)
                {
                    string str = "";
                    string str2 = "";
                    if (this.MyController2 == null)
                    {
                        str = this.mButtonKeys;
                        str2 = this.mLabelKeys;
                    }
                    else
                    {
                        List<int> buttonIndexValues = new List<int>(); // 15.3 added
                        bool useConfiguredButtonIndex = !string.IsNullOrEmpty(this.mButtonIndexValues);
                        List<int> shownIndexes = new List<int>();
                        // This logic pushes back buttons from the right to fill in gaps
                        for (int index = 0; index < count; index++)
                        {
                            bool visible = MyController2.ShouldShowButton(index, splitLabels[index]);
                            if (visible)
                            {
                                shownIndexes.Add(index);
                                // Always true here, because index is below count and count is at
                                // most splitButtons.Length.
                                if (splitButtons.Length > index)
                                {
                                    str = str + splitButtons[index] + ",";
                                }

                                if (this.MyController3 == null)
                                {
                                    str2 = str2 + splitLabels[index] + ",";
                                }
                                else
                                {
                                    // A null argument array means the label key is used as it
                                    // stands; otherwise the label text is substituted and used in
                                    // place of the key.
                                    string[] messageArgsForSubstitution = this.MyController3.GetButtonLabelArgs(index, splitLabels[index]);
                                    if (messageArgsForSubstitution == null)
                                    {
                                        str2 = str2 + splitLabels[index] + ",";
                                    }
                                    else
                                    {
                                        str2 = str2 + MediaSupport.Instance.GetTextStringSubst(splitLabels[index], messageArgsForSubstitution) + ",";
                                    }
                                }

                                if (!useConfiguredButtonIndex)
                                {
                                    buttonIndexValues.Add(index);
                                }
                            }
                        } // loop thru all labels

                        if (useConfiguredButtonIndex)
                        {
                            // Each configured value is paired with a button by position; for
                            // "10,20,30" with buttons 0 and 2 shown, the indexes are [10,30].
                            string[] splitIndexes = this.mButtonIndexValues.Split(new[] { ',' });
                            int position = 0;
                            foreach (string strIndex in splitIndexes)
                            {
                                int value = 0;
                                // A value that does not parse leaves 0, so that button reports
                                // index 0.
                                Int32.TryParse(strIndex, out value);
                                if (shownIndexes.Contains(position++))
                                {
                                    buttonIndexValues.Add(value);
                                }
                            }
                            _container.ButtonIndexValues = buttonIndexValues;
                        }
                        else if (buttonIndexValues.Count < count) // we blanked out something in the middle
                        {
                            _container.ButtonIndexValues = buttonIndexValues;
                        }
                    } // if not useController2
                    // The trailing comma left by the loop is trimmed; if no button is visible both
                    // key lists end up empty.
                    this._container.LabelDatabaseKeys = str2.TrimEnd(new[] { ',' });
                    this._container.ButtonDatabaseKeys = str.TrimEnd(new[] { ',' });
                }
            }
        }

        // ******************************************************************* //

        private void ButtonClick()
        {
            // The index comes from the container's ButtonPressed rather than from the command
            // parameter, since every button shares this one handler.
            int buttonNumber = _container.ButtonPressed;

            // 17.15: changed the depedency on the controller vs debug mode so that it works in both cases
            // it was not working in the SK XL before
            if (this.MyController6 == null)
            {
                // With no IController6, the dialog closes: the timer is stopped and the dialog
                // hidden now, and the navigation is queued through BeginInvoke so that it runs
                // after the current WPF command handler returns.
                this.StopAutoDismissTimer();
                this.HideDialog();
                BeginInvoke(new ClickHandler(clickHelper), new object[] { buttonNumber });
            }
            else // updating the dialog text and buttons, work it out
            {
                // With IController6 the dialog stays open; cache invalidation runs on a worker
                // thread so the UI is not blocked, and only the message text is updated.
                if (isRemoveMedia)
                {
                    isRemoveMedia = false;
                    Thread invalidateProcess = new Thread(new ThreadStart(processInvalidateResult));
                    invalidateProcess.Start();
                }
                // 17.16.10: changed it to be sure that was overriding the values of the form 
                string newText = this.MyController6.ChangedTextMsg();
                if (!String.IsNullOrEmpty(newText))
                {
                   this._container.MessageText = MediaSupport.Instance.GetTextString(newText);
                }
            }
        }

        private void processInvalidateResult()
        {
            // If invalidation reports failure the flag is set again, so a later close retries it
            // in DoButtonClick or the timer tick.
            isRemoveMedia = !CameraCardCaptureDevice.InvalidateCache();
        }

        //Added to prevent the occasional issue with a partial screen update
        protected void HideDialog()
        {
            _container.Visibility = System.Windows.Visibility.Hidden;
            _container.UpdateLayout();
            Invalidate(true);
            Update();
        }
        
        private void clickHelper(int idx)
        {
            DoButtonClick(idx);
        }
        
        /// <summary>
        /// Cache invalidation comes before navigation so that the media is released before the next
        /// screen is shown.
        /// </summary>
        private void DoButtonClick(int buttonIndex)
        {
            if (isRemoveMedia)
            {
                CameraCardCaptureDevice.InvalidateCache();
                isRemoveMedia = false;
            }

            // The action index is checked first, then previous, then start over, so if one index
            // is configured for two roles the earlier check wins; any other index goes to the
            // controller.
            if (buttonIndex == _actionButtonIndex)
            {
                HandleAction();
                return;
            }

            if (buttonIndex == _previousButtonIndex)
            {
                HandlePrevious();
                return;
            }

            if (buttonIndex == _startOverButtonIndex)
            {
                HandleStartOver();
                return;
            }

            this.MyController.ThinkAndNavigate(this.mViewSettings, buttonIndex);
        }

        private void StopAutoDismissTimer()
        {
            if (this.mAutoDismissTimer != null)
            {
                // The handler is removed before disposal so that the disposed timer cannot call
                // back into the form.
                this.mAutoDismissTimer.Tick -= this.AutoDismissTimer_Tick;
                
                this.mAutoDismissTimer.Enabled = false;
                this.mAutoDismissTimer.Dispose();
                this.mAutoDismissTimer = null;
            }
        }

        private void StartAutoDismissTimer()
        {
            // Starts only when auto-dismiss is configured and no timer is running, so repeated
            // activations do not stack timers.
            if (((this.mAutoDismissSeconds != 0) && ((this.mAutoDismissTimer == null) || !this.mAutoDismissTimer.Enabled)))
            {
                // The interval is in milliseconds; for example, 5 seconds gives 5 * 1000 = 5000.
                this.mAutoDismissTimer = new System.Windows.Forms.Timer
                {
                    Interval = this.mAutoDismissSeconds * 0x3e8
                };
                this.mAutoDismissTimer.Tick += this.AutoDismissTimer_Tick;
                this.mAutoDismissTimer.Enabled = true;
            }
        }

        private void AutoDismissTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so that it fires only once even if navigation is slow.
            this.StopAutoDismissTimer();

            if (isRemoveMedia)
            {
                CameraCardCaptureDevice.InvalidateCache();
                isRemoveMedia = false;
            }

            //Pass button push to ThinkAndNavigate
            this.MyController.ThinkAndNavigate(this.mViewSettings, this.mAutoDismissButtonIndex);
        }


        /// <summary>
        /// Override of CartEnabled for KioskViewBase.
        /// </summary>
        /// <value>true if cart buttons should be enabled in this view.</value>
        override public bool CartEnabled { get { return false; } }

        /// <summary>
        /// Override of HasTips for KioskViewBase.
        /// </summary>
        /// <value>true if Tips support is enabled.</value>
        override public bool HasTips { get { return false; } }

        /// <summary>
        /// Asks the controller how to proceed, tells an IController6 controller the form is being
        /// entered, and then either activates the dialog or rejects it.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            ViewChange retval = this.MyController.InitializeKioskFormView();
            if(this.MyController6 != null)
            {
                MyController6.EnteringForm();
            }
            if (retval == ViewChange.BackupOnceThenNavigate)
            {
                // With no reject index configured, a BackupOnceThenNavigate result neither
                // activates the dialog nor clicks anything, and leaves the rest to the caller.
                if (_rejectShowButtonIndex >= 0)
                {
                    // The dialog is never shown; the configured button is clicked on its behalf
                    // and activation is skipped.
                    DoButtonClick(_rejectShowButtonIndex);
                    return retval;
                }
            }
            else
            {
                KioskViewActivated();
            }
            return retval;
        }

        // Implementation of IKioskActionSettings Interface
        public bool ActionVisible { get { return false; } }
        public string ActionGraphicKey { get { return ""; } }
        public string ActionTextKey { get { return ""; } }

        /// <summary>
        /// Builds the message and buttons at most once per setup cycle, refreshes the remove-media
        /// flag on every activation, and makes the container visible again after an earlier
        /// HideDialog.
        /// </summary>
        public void KioskViewActivated() // was SkGo_Activated
        {
            CheckSetupDone();
            if (!setupDone)
            {
                SetupMessage();
                SetupButtonsAndLabels();

                // This must be set before Initialize, which builds the button models from the
                // state set on the container.
                _container.HasPrimaryButton = this._hasPrimaryButton;

                _container.Initialize();
                if (_container.Buttons != null)
                {
                    foreach (DialogButtonModel button in _container.Buttons)
                    {
                        // Commands are attached after Initialize because Initialize creates the
                        // button models; a rebuild replaces them with new ones.
                        button.Command = new RpDelegateCommand(t => { ButtonClick(); }, t => true);
                    }
                }

                StartAutoDismissTimer();

                setupDone = true;
            }

            try
            {
                // A failure to read the attribute is logged as a warning and leaves isRemoveMedia
                // unchanged from the previous activation.
                string _messageDatabaseKey = this.mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
                if (!String.IsNullOrEmpty(_messageDatabaseKey))
                {
                    isRemoveMedia = _messageDatabaseKey.Equals("FormRemoveMedia.Message");
                }
                else
                {
                    isRemoveMedia = false;
                }
            }
            catch (Exception ex)
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("MediaRemoval");
                }
                _logger.LogWarn("exception getting MessageDatabaseKey:" + ex.Message);
            }

            // show the dialog
            _container.Visibility = System.Windows.Visibility.Visible;
            _container.UpdateLayout();
        }

        // added for START_OVER only to reset 
        public void KioskViewRemoved()
        {
            // Stops any pending auto-dismiss so that it cannot navigate after the view has been
            // removed.
            StopAutoDismissTimer();
        }

        override public bool PreviousVisible { get { return false; } }
        override public bool StartOverVisible { get { return false; } }
    }
}
