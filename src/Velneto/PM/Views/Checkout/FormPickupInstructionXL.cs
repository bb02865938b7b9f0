/*
 * Shows a full-screen pickup instruction screen whose WPF content is hosted inside a Windows Forms
 * kiosk form. The constructor reads navigator attributes for a message key, a timeout, a "When"
 * value and a continue-button delay. InitializeKioskFormView passes the "When" value to the
 * controller and asks whether to show the screen, skipping it through HandleAction if not. On
 * activation the controller becomes the WPF data context and two one-shot WinForms timers start:
 * one moves on by calling HandleAction, the other makes the print-receipt option visible after the
 * delay. Removal stops both timers, and DisposeElementHostControls tears down the hosted WPF tree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Logging;
using System.Windows.Forms.Integration;

namespace Velneto.PM.Views.Checkout
{
    public class FormPickupInstructionXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Seconds before the print-receipt option is shown; stays 3 unless the
        /// ContinueButtonDeferSeconds attribute parses to a positive integer.
        /// </summary>
        private int _continueButtonDeferSeconds = 3;

        // Store instance variables

        private int _dismissAfterSeconds = 0;

        /// <summary>
        /// Created on activation only when a positive timeout is known; its first tick disposes it,
        /// so it fires at most once per activation.
        /// </summary>
        private System.Windows.Forms.Timer _dismissTimer;

        /// <summary>
        /// Set back to null after it fires or when timers stop, so a later activation creates a
        /// fresh one.
        /// </summary>
        private System.Windows.Forms.Timer _continueButtonTimer;

        /// <summary>
        /// Raw "When" attribute, passed to the controller only when non-empty.
        /// </summary>
        private String _when;

        private LoggingHelper _logger = new LoggingHelper("FormPickupInstructionXL");

        private System.ComponentModel.IContainer _components;
        private ElementHost _elementHost;
        private FormPickupInstructionContainer _container;

        // Constructor

        public FormPickupInstructionXL(ViewSettings viewSettings) :
          base(viewSettings)
        {

            // Required for Windows Form Designer support
            InitializeComponent();
            _logger = new LoggingHelper("FormPickupInstructionsXL");

            String messageTextKey;

            messageTextKey = viewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
            if ((messageTextKey != null) && (messageTextKey.Length > 0))
            {
                MessageTextKey = messageTextKey;
            }

            var timeoutVal = viewSettings.Navigator.GetAttribute("Timeout", "");
            if ((timeoutVal != null) && (timeoutVal.Length > 0))
            {
                // int.Parse throws on a non-numeric value, so a malformed Timeout fails
                // construction, unlike a malformed defer value; for example "5" later gives a 5000
                // ms dismiss timer.
                _dismissAfterSeconds = int.Parse(timeoutVal);
            }

            _when = viewSettings.Navigator.GetAttribute("When", "");

            string deferVal = viewSettings.Navigator.GetAttribute("ContinueButtonDeferSeconds", "");
            if ((deferVal != null) && (0 < deferVal.Length))
            {
                int deferSeconds;
                // Zero, negative or unparsable values are ignored, keeping the default of 3
                // seconds.
                if (int.TryParse(deferVal, out deferSeconds) && (deferSeconds > 0))
                {
                    _continueButtonDeferSeconds = deferSeconds;
                }
            }

            bool isApex21 = MultiheadHelper.IsApex21;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The host sits at y=90 with size 1920x990, filling the 1080-high client area below a
        /// 90-pixel band; SetChildIndex 0 puts it at the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            _elementHost = new ElementHost();
            _container = new FormPickupInstructionContainer();
            SuspendLayout();
            // 
            // elementHost
            // 
            _elementHost.BackColor = System.Drawing.SystemColors.Control;
            _elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            _elementHost.Location = new System.Drawing.Point(0, 90);
            _elementHost.Name = "elementHost";
            _elementHost.Size = new Size(1920, 990);
            _elementHost.TabIndex = 1;
            _elementHost.Text = "elementHost";
            _elementHost.Child = _container;


            // 
            // FormPickupInstructionXL
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1920, 1080);
            Controls.Add(_elementHost);
            Name = "FormPickupInstructionXL";
            Text = "FormPickupInstructionXL";
            Controls.SetChildIndex(_elementHost, 0);
            ResumeLayout(false);
        }

        #region Interface IKioskViewTransition

        public interface IController
        {
            ViewChange ShouldShowForm();

            // Called whenever we try to enter this form for real
            void EnteringForm();

            // Called whenever user try to leave this form
            void LeavingForm();

            //Scan Your Card into Kiosk Video
            String ScanCardVideo { get; set; }
        }

        /// <summary>
        /// Null when the controller does not implement FormPickupInstructions.IController.
        /// </summary>
        private FormPickupInstructions.IController MyController
        {
            get { return Controller as FormPickupInstructions.IController; }
        }

        /// <summary>
        /// Called by the navigator after the view is instantiated, but
        /// before it is brought to the front.  Return values are:
        ///    - Continue
        ///    - Cancel
        ///    - Ignore
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            if (MyController != null)
            {
                if ((_when != null) && (_when.Length > 0))
                {
                    MyController.TellWhen(_when);
                }
            }

            // Check with the controller to determine whether we show this screen
            // in this situation.

            bool bContinue = MyController.ShouldShowForm;

            // When the controller declines, HandleAction runs at once and Ignore is returned, so
            // the screen is skipped rather than shown.
            if (!bContinue)
            {
                HandleAction();
            }

            return ((bContinue) ? ViewChange.Continue : ViewChange.Ignore);
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// The timer is unhooked and disposed before HandleAction, so it cannot tick again and
        /// navigate a second time.
        /// </summary>
        void _dismissTimer_Tick(object sender, EventArgs e)
        {
            _logger.LogInfo("AutoContinue timer fired");
            if (_dismissTimer != null)
            {
                _dismissTimer.Tick -= new EventHandler(_dismissTimer_Tick);
                _dismissTimer.Enabled = false;
                _dismissTimer.Dispose();
                _dismissTimer = null;
            }

            HandleAction();
        }

        void _continueButtonTimer_Tick(object sender, EventArgs e)
        {
            // Reveals the print-receipt option once the defer delay has elapsed; the timer is then
            // torn down, so this happens once per activation.
            MyController.PrintReceiptVisibility = true;
            if (_continueButtonTimer != null)
            {
                _continueButtonTimer.Tick -= new EventHandler(_continueButtonTimer_Tick);
                _continueButtonTimer.Enabled = false;
                _continueButtonTimer.Dispose();
                _continueButtonTimer = null;
            }
        }

        #endregion

        public override void KioskViewRemoved()
        {
            // Stopping the timers first keeps a pending tick from navigating or changing
            // visibility after the view is gone.
            StopTimers();
            _container.KioskViewRemoved();
        }


        public override void KioskViewActivated()
        {
            // EnteringForm runs before the controller is bound as the data context.
            MyController.EnteringForm();

            // Apply data context given to us by the controller
            _container.DataContext = MyController;

            String messageTextKey;

            // A null Instructions value keeps the key taken from the MessageDatabaseKey attribute;
            // any non-null value replaces it.
            messageTextKey = MyController.Instructions;
            if (messageTextKey != null)
            {
                MessageTextKey = messageTextKey;
            }

            // Zero means no Timeout attribute was given, so the controller's AutoContinueInSec is
            // used; because it is stored in the field, later activations reuse it without asking
            // again.
            if (_dismissAfterSeconds == 0)
            {
                _dismissAfterSeconds = MyController.AutoContinueInSec;
            }

            // Very simple timer which will unconditionally dismiss this
            // screen and move on to the next screen after a specified 
            // length of time. 

            if ((_dismissTimer == null) && (_dismissAfterSeconds > 0))
            {
                _dismissTimer = new System.Windows.Forms.Timer();
                _dismissTimer.Tick += new EventHandler(_dismissTimer_Tick);
                _dismissTimer.Interval = (1000 * _dismissAfterSeconds);
                _dismissTimer.Enabled = true;

            }
            // Unlike the dismiss timer, this one is always created when missing; the default of 3
            // seconds gives a 3000 ms interval.
            if (_continueButtonTimer == null)
            {
                _continueButtonTimer = new System.Windows.Forms.Timer();
                _continueButtonTimer.Tick += new EventHandler(_continueButtonTimer_Tick);
                _continueButtonTimer.Interval = (1000 * _continueButtonDeferSeconds);
                _continueButtonTimer.Enabled = true;
            }

            // The container receives the dismiss timer, which is null when no positive timeout
            // applies.
            _container.KioskViewActivated(_dismissTimer);

        }

        protected override void DisposeElementHostControls()
        {
            try
            {
                if (_elementHost != null)
                {
                    System.Windows.FrameworkElement childFrameworkElement = _elementHost.Child as System.Windows.FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        // Builds a handler bound by name to the host's
                        // childFrameworkElement_SizeChanged method so it can be removed from the
                        // child's SizeChanged event; if that method cannot be bound,
                        // CreateDelegate throws and the catch below logs the error.
                        System.Windows.SizeChangedEventHandler sizeChangedHandler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), _elementHost, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= sizeChangedHandler;
                    }

                    // The WPF child is detached before the host is disposed, and the host is then
                    // taken out of its parent and dropped.
                    _elementHost.Child = null;
                    _elementHost.Dispose();
                    _elementHost.Parent = null;
                    _elementHost = null;
                }

                if (_container != null)
                {
                    _container = null;
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller's teardown continues.
                _logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary>
        /// Left empty, so no timeout handling runs here; automatic navigation comes only from the
        /// dismiss timer.
        /// </summary>
        public override void HandleTimeout()
        {
        }
        /// <summary>
        /// Each timer is unhooked, disabled, disposed and nulled only if present, so a second call
        /// does nothing.
        /// </summary>
        private void StopTimers()
        {
            if (_dismissTimer != null)
            {
                _dismissTimer.Tick -= new EventHandler(_dismissTimer_Tick);
                _dismissTimer.Enabled = false;
                _dismissTimer.Dispose();
                _dismissTimer = null;
            }
            if (_continueButtonTimer != null)
            {
                _continueButtonTimer.Tick -= new EventHandler(_continueButtonTimer_Tick);
                _continueButtonTimer.Enabled = false;
                _continueButtonTimer.Dispose();
                _continueButtonTimer = null;
            }
        }
    }
}
