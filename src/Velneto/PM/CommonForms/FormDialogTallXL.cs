/*
 * Shows a tall kiosk dialog whose message and buttons are drawn by a WPF message container hosted
 * inside a WinForms ElementHost. The constructor reads view attributes from the navigator: button
 * and label keys, height, auto-dismiss, reject and start-over button indexes, and the
 * primary-button flag. KioskViewActivated then fills the message, filters buttons through the
 * controller, initializes the container and routes every button to ButtonClick. Clicks and the
 * auto-dismiss timer end in the controller's ThinkAndNavigate with a button index, unless the
 * index matches the start-over button. The setupDone flag gates that setup and is cleared on each
 * click, so the next activation rebuilds the container.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using static Velneto.PM.CommonForms.FormDialogTall;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Automation;
using System.Runtime;
using System.Windows.Forms.Integration;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using System.Reflection;




namespace Velneto.PM.CommonForms
{
    /// <summary>
    /// Tall dialog form hosting a WPF message container.
    /// </summary>
    public class FormDialogTallXL : Velneto.PM.GUIComponents.KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// C# UI nav does not work with this form only.
        /// 
        /// Hackery fields to use when using Jelly.
        /// </summary>
        DummyController _dummy;

        /// <summary>
        /// This converts an IController or a Jelly controller back to IController.
        /// </summary>
        IController MyController
        {
            // When no controller is attached and DebugMode is on, one DummyController is created
            // lazily and reused. Otherwise the controller is cast, which yields null if it does
            // not implement IController.
            get
            {
                if (Controller == null)
                {
                    if (DebugMode)
                    {
                        // Return a dummy controller if we come through here.
                        if (_dummy == null)
                        {
                            _dummy = new DummyController(null);
                        }
                        return _dummy;
                    }
                }
                return Controller as IController;
            }
        }

        /// <summary>
        /// Works like MyController and shares the same _dummy instance, but casts to IController2.
        /// A null result makes SetupButtonsAndLabels show every configured button unfiltered.
        /// </summary>
        IController2 MyController2
        {
            get
            {
                if (Controller == null)
                {
                    if (DebugMode)
                    {
                        // Return a dummy controller if we come through here.
                        if (_dummy == null)
                        {
                            _dummy = new DummyController(null);
                        }
                        return _dummy;
                    }
                }
                return Controller as IController2;
            }
        }


        /// <summary>
        /// Hosts _container as its child; DisposeElementHostControls detaches the child, disposes
        /// the host and clears this field.
        /// </summary>
        ElementHost WPF_Host;

        protected KioskMessageContainerXL _container;
        Color mTextColor = Color.Black;
        /// <summary>
        /// -1 is the unset value; if auto-dismiss fires while still unset, -1 is passed to
        /// ThinkAndNavigate as the button index.
        /// </summary>
        int mAutoDismissButtonIndex = -1;
        /// <summary>
        /// -1 disables the start-over check in ButtonClick.
        /// </summary>
        int mStartOverButtonIndex = -1;
        bool _hasPrimaryButton = true;
        private System.ComponentModel.Container components;

        private string mButtonKeys = null;
        private string mLabelKeys = null;
        private string mButtonIndexValues = null;
        private System.Windows.Forms.Timer mAutoDismissTimer = null;
        /// <summary>
        /// Zero disables auto-dismiss, since StartAutoDismissTimer returns early on 0.
        /// </summary>
        private int mAutoDismissSeconds = 0;
        /// <summary>
        /// Passed to ThinkAndNavigate when the controller rejects the view in
        /// InitializeKioskFormView.
        /// </summary>
        private int mRejectShowButtonIndex = -1;

        // Logging...
        LoggingHelper mLog = null;

        ViewSettings mViewSettings;Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        /// <summary>
        /// Makes KioskViewActivated build the container only once per display; ButtonClick resets
        /// it so the next activation rebuilds.
        /// </summary>
        bool setupDone = false;

        public FormDialogTallXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            mLog = new LoggingHelper("FormDialogTallXL");
            MessageText = "";

            ButtonPlatformVisible = false;

            mViewSettings = viewSettings;
            // A missing or empty attribute falls back to the defaults below, which hold a single
            // key each, giving one button.
            mButtonKeys = mViewSettings.Navigator.GetAttribute("ButtonDatabaseKeys", "");
            if (mButtonKeys == null || mButtonKeys.Length < 1)
            {
                mButtonKeys = "small yellow"; //change to make default small yellow instead of pill yellow
            }
            mLabelKeys = mViewSettings.Navigator.GetAttribute("LabelDatabaseKeys", "");
            if (mLabelKeys == null || mLabelKeys.Length < 1)
            {
                mLabelKeys = "okay";
            }

            //Sets View MessageTextKey on Container
            string messageDatabaseKey= mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
            // The same key is applied again in SetupMessage when message arguments are present.
            if (messageDatabaseKey != null && messageDatabaseKey.Length > 0)
                {
                _container.MessageDatabaseKey = messageDatabaseKey;
            }
            string height = mViewSettings.Navigator.GetAttribute("Height", "");
            if (height != null && height.Length > 0)
            {
                // The current height seeds the variable, but the assignment below runs only when
                // TryParse succeeds, so non-numeric text leaves the host height unchanged.
                int newHeight = WPF_Host.Height;
                if (Int32.TryParse(height, out newHeight))
                {
                    WPF_Host.Height = newHeight;
                }
            }

            String autoDismissSeconds = mViewSettings.Navigator.GetAttribute("AutoDismissSeconds", "");
            if (autoDismissSeconds != null && autoDismissSeconds.Length > 0)
            {
                // The value must be a plain integer because int.Parse throws on other text; "5"
                // gives a 5000 ms timer.
                mAutoDismissSeconds = int.Parse(autoDismissSeconds);
            }

            String autoDismissButtonIndex = mViewSettings.Navigator.GetAttribute("AutoDismissButtonIndex", "");
            if (autoDismissButtonIndex != null && autoDismissButtonIndex.Length > 0)
            {
                mAutoDismissButtonIndex = int.Parse(autoDismissButtonIndex);
            }

            String rejectShowButtonIndex = mViewSettings.Navigator.GetAttribute("RejectShowButtonIndex", "");
            if (rejectShowButtonIndex != null && rejectShowButtonIndex.Length > 0)
            {
                mRejectShowButtonIndex = int.Parse(rejectShowButtonIndex);
            }

            String startOverButtonIndex = mViewSettings.Navigator.GetAttribute("StartOverButtonIndex", "");
            if (startOverButtonIndex != null && startOverButtonIndex.Length > 0)
            {
                mStartOverButtonIndex = int.Parse(startOverButtonIndex);
            }

            //flag to determine if primary button should be visible
            String hasPrimarybutton = mViewSettings.Navigator.GetAttribute("HasPrimaryButton", "");
            if (hasPrimarybutton != null && hasPrimarybutton.Length > 0)
            {
                // The comparison ignores case, so "True" enables the button while any other value,
                // such as "yes", hides it.
                _hasPrimaryButton = hasPrimarybutton.ToLower().Equals("true");
            }


            // Left empty when absent; SetupButtonsAndLabels then uses the raw positions as index
            // values.
            mButtonIndexValues = mViewSettings.Navigator.GetAttribute("ButtonIndexValues", "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped first so a pending tick cannot navigate from a form that is
                // being torn down.
                StopAutoDismissTimer();

                if (components != null)
                {
                    components.Dispose();
                }

                // Dispose ElementHost and its associated child controls
                DisposeElementHostControls();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles cleanup of ElementHost and its WPF child controls during disposal
        /// </summary>
        private void DisposeElementHostControls()
        {
            // Any exception during teardown is logged rather than rethrown, so base.Dispose still
            // runs afterwards.
            try
            {
                if (WPF_Host != null)
                { // Remove event handlers from child controls before disposal
                    if (WPF_Host.Child is System.Windows.FrameworkElement childFrameworkElement)
                    {
                        // Remove SizeChanged event handler using reflection
                        var eventInfo = childFrameworkElement.GetType().GetEvent("SizeChanged");
                        if (eventInfo != null)
                        {
                            // Binds a delegate by method name to the WPF_Host instance so the
                            // matching SizeChanged subscription can be removed from the child
                            // element.
                            var handler = Delegate.CreateDelegate(
                                eventInfo.EventHandlerType,
                                WPF_Host,
                                "childFrameworkElement_SizeChanged"
                            );
                            eventInfo.RemoveEventHandler(childFrameworkElement, handler);
                        }
                    }

                    // Clear the child to break circular references
                    WPF_Host.Child = null;

                    // Dispose the ElementHost
                    WPF_Host.Dispose();
                    WPF_Host.Parent = null;
                    WPF_Host = null;
                }

                // Clear reference to container (don't dispose - it's managed by WPF_Host)
                _container = null;
            }
            catch (Exception ex)
            {
                // The logger is created only on this error path; mLog is not used here.
                if (_logger == null)
                {
                    _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormDialogTallXL");
                }
                _logger.LogErr($"Error disposing ElementHost and associated controls: {ex.Message}");
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.WPF_Host = new ElementHost(); // Moved to class level
            this._container = new Velneto.RetailPlatform.Gui.WPF.KioskMessageContainerXL();
            this.SuspendLayout();
            // 
            // WPF_Host
            // 
            this.WPF_Host.BackColor = System.Drawing.SystemColors.Control;
            this.WPF_Host.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.WPF_Host.Location = new System.Drawing.Point(295, 267); // This may be overriden by UISettings.xml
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
            this.Name = "FormDialogTall";
            this.Text = "FormDialogTall";
            this.Controls.SetChildIndex(this.WPF_Host, 0);
            this.ResumeLayout(false);

        }
        #endregion

        private void SetupMessage()
        {
            // With null or empty arguments, the message keeps whatever key and text the
            // constructor set.
            string[] args = MyController.GetMessageArgs();

            if (args != null && args.Length != 0)
            {
                //Sets Message Args on Container clone of container
                String messageDatabaseKey = mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
                if (messageDatabaseKey != null && messageDatabaseKey.Length > 0)
                {
                    _container.MessageDatabaseKey = messageDatabaseKey;
                }
                // The container's database key text is looked up and the arguments are substituted
                // into it.
                _container.MessageText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst(_container.MessageDatabaseKey, args);
            }
        }

        /// <summary>
        /// Example: labels "okay,cancel,help" and buttons "small yellow,pill" give count 2, so
        /// "help" is dropped. If ShouldShowButton rejects index 1, the keys become "okay" and
        /// "small yellow", and ButtonIndexValues is [0].
        /// </summary>
        private void SetupButtonsAndLabels()
        {
            if (mLabelKeys != null && mButtonKeys != null)
            {
                string[] labels = mLabelKeys.Split(',');
                string[] buttons = mButtonKeys.Split(',');
                int count = Math.Min(labels.Length, buttons.Length);
                if (count > 0)
                {
                    string buttonKeyList = "";
                    string labelKeyList = "";
                    // Null when the controller lacks IController2 and no debug dummy applies, so
                    // all keys pass through unchanged and no index values are set.
                    if (MyController2 == null)
                    {
                        //old behavior where all buttons and labels are shown
                        buttonKeyList = mButtonKeys;
                        labelKeyList = mLabelKeys;
                    }
                    else
                    {
                        //new behavior to filter out buttons and labels from display
                        List<int> buttonIndexValues = new List<int>();
                        bool customButtonIndex = !string.IsNullOrEmpty(mButtonIndexValues);
                        List<int> shownIndexes = new List<int>();
                        for (int i = 0; i < count; i++)
                        {
                            if (MyController2.ShouldShowButton(i, labels[i]))
                            {
                                shownIndexes.Add(i);
                                // Because count is at most buttons.Length, this holds for every i
                                // in the loop.
                                if (buttons.Length > i)
                                {
                                    buttonKeyList += buttons[i] + ",";
                                }
                                labelKeyList += labels[i] + ",";
                                if (!customButtonIndex)
                                {
                                    buttonIndexValues.Add(i);
                                }
                            }
                        }
                        if (customButtonIndex)
                        {
                            // Entries are matched by their position in the attribute, not by shown
                            // order. Unparsable entries become 0. Example: "3,7" with only index 0
                            // shown yields [3].
                            string[] indexValues = mButtonIndexValues.Split(',');
                            int position = 0;
                            foreach (string indexStr in indexValues)
                            {
                                int indexValue = 0;
                                Int32.TryParse(indexStr, out indexValue);
                                if (shownIndexes.Contains(position++))
                                {
                                    buttonIndexValues.Add(indexValue);
                                }
                            }
                            _container.ButtonIndexValues = buttonIndexValues;
                        }
                        else if (buttonIndexValues.Count < count)
                        {
                            _container.ButtonIndexValues = buttonIndexValues;
                        }
                    }
                    // Each kept key was appended with a trailing comma, so the last one is trimmed
                    // off.
                    _container.LabelDatabaseKeys = labelKeyList.TrimEnd(',');
                    _container.ButtonDatabaseKeys = buttonKeyList.TrimEnd(',');
                }
            }
        }
       
        private void ButtonClick()
        {
            // Clearing the flag makes the next KioskViewActivated rebuild the message and buttons.
            setupDone = false;
            int buttonPressed = _container.ButtonPressed;
            // Stopping the timer before navigating prevents a later tick from issuing a second
            // navigation.
            StopAutoDismissTimer();

            // Check to see if this button is, in fact, the start-over button
            if (mStartOverButtonIndex != -1 && mStartOverButtonIndex == buttonPressed)
            {
                // If HandleStartOver returns false, the dialog stays up and the auto-dismiss
                // countdown restarts from its full interval.
                if (!HandleStartOver())
                {
                    StartAutoDismissTimer();
                }
                return;
            }

            MyController.ThinkAndNavigate(mViewSettings, buttonPressed);
        }


        private void StopAutoDismissTimer()
        {
            if (mAutoDismissTimer == null)
            {
                return;
            }
            mAutoDismissTimer.Tick -= AutoDismissTimer_Tick;
            mAutoDismissTimer.Enabled = false;
            mAutoDismissTimer.Dispose();
            mAutoDismissTimer = null;
        }

        /// <summary>
        /// A zero interval disables the timer, and a timer that is already running is not replaced.
        /// After a tick, StopAutoDismissTimer nulls the field, so a later call creates a fresh
        /// timer.
        /// </summary>
        private void StartAutoDismissTimer()
        {
            // No need to restart the timer if it just went off...
            if (mAutoDismissSeconds == 0 ||
                 (mAutoDismissTimer != null && mAutoDismissTimer.Enabled))
            {
                return;
            }


            mAutoDismissTimer = new System.Windows.Forms.Timer();
            // Seconds are converted to milliseconds; 30 becomes 30000.
            mAutoDismissTimer.Interval = mAutoDismissSeconds * 1000;
            mAutoDismissTimer.Tick += AutoDismissTimer_Tick;
            mAutoDismissTimer.Enabled = true;
        }

        private void AutoDismissTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes the timer fire once only, then the configured auto-dismiss
            // index is navigated as if it were pressed.
            StopAutoDismissTimer();
            MyController.ThinkAndNavigate(mViewSettings, mAutoDismissButtonIndex);
        }

        public override ViewChange InitializeKioskFormView()
        {
            // On Reject, the dialog navigates with the reject index and is never activated. Any
            // other result activates the view.
            ViewChange change = MyController.InitializeKioskFormView();
            if (change == ViewChange.Reject)
            {
                MyController.ThinkAndNavigate(mViewSettings, mRejectShowButtonIndex);
                return change;
            }

            KioskViewActivated();
            return change;
        }

        protected override bool VerifyStartOver()
        {
            // This is a FormDialogTall hack until we determine a solution with Central
            // to fix Bug 133698.
            // Dynamically verify Start Over (exit transaction) based on the ViewSetting attribute
            // at runtime when the start over button is pressed.
            String verifyStartOver = mViewSettings.Navigator.GetAttribute("VerifyStartOverValue", "");
            // Convert.ToBoolean accepts "true" or "false" in any letter case. Other text throws,
            // is ignored, and falls through to the base decision.
            if (!String.IsNullOrEmpty(verifyStartOver))
            {
                try
                {
                    return Convert.ToBoolean(verifyStartOver);
                }
                catch
                {
                    // Ignore, and call base VerifyStartOver to determine if we
                    // should verify the request to start over.
                }
            }
            return base.VerifyStartOver(); 
        }

        //IKioskActionSettings
        public bool ActionVisible
        {
            // The action area is always hidden for this dialog.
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

        public void KioskViewActivated()
        {
            // EnteringForm runs on every activation, even when the setup below is skipped because
            // setupDone is already set.
            MyController.EnteringForm();
            if (!setupDone)
            {
                SetupMessage();
                SetupButtonsAndLabels();
                // The message, keys, index values and primary-button flag are all assigned before
                // Initialize is called.
                _container.HasPrimaryButton = _hasPrimaryButton;


                //Need to call this because we are recreating a new clone of the container for each new message attributes   
                _container.Initialize();

                //Set Button OnClickHandler
                if (_container.Buttons != null)
                {
                    System.Collections.ObjectModel.ObservableCollection<DialogButtonModel> buttons = _container.Buttons;
                    foreach (DialogButtonModel button in buttons)
                    {
                        // Every button gets the same command, and ButtonClick reads the pressed
                        // index from _container.ButtonPressed rather than from the command
                        // parameter. CanExecute is always true.
                        button.Command = new RpDelegateCommand(o => ButtonClick(), o => true);
                    }
                }
                StartAutoDismissTimer();
                setupDone = true;
            }

        }

        /// <summary>
        /// Previous and start-over navigation are hidden; start-over is reachable only through the
        /// configured dialog button.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }


        /// <summary>
        /// Accepts every view, shows every button, supplies no message arguments and ignores
        /// navigation. In DebugMode, the dialog therefore displays all configured buttons, and
        /// clicks do nothing.
        /// </summary>
        public class DummyController : KioskFormController, FormDialogTall.IController, FormDialogTall.IController2
        {

            public DummyController(Navigator navigator)
                : base(navigator)
            { }

            public void EnteringForm()
            { }
            public ViewChange InitializeKioskFormView()
            { return ViewChange.Accept; }
            public ViewChange ShouldShowForm()
            { return ViewChange.Accept; }
            public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
            { }
            public string[] GetMessageArgs()
            { return null; }


            public bool ShouldShowButton(int index, string labelKey)
            { return true; }
        }


    }
}
