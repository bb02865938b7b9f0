/*
 * Hosts a web browser in a kiosk form for a third-party payment flow and hands navigation to a
 * controller. On activation it turns off navigation dialogs, subscribes to the controller's OK and
 * error events, resets navigation and runs the base activation. It then posts browser setup to run
 * later on the form's thread. Timeout and start-over only proceed when the controller's
 * PerformTimeOut agrees, or on a second timeout in a row. In debug mode with no controller
 * attached, a DummyController supplies the IController calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Chromium;
using Velneto.PM.WebBrowser;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Payment Processing Instructions form to handle 3rd party WebMoney End user workflow
    /// This class inherits from WebLoginFormXL
    /// </summary>
    public class FormWebMoneyPaymentProcessingInstructionsXL : WebLoginFormXL, IKioskViewTransition3
    {
        /// <summary>
        /// Holds only 0 or 1. It is set to 1 when a timeout is deferred and set back to 0 when a
        /// timeout goes through.
        /// </summary>
        private int _pageLoadedId;
        private ViewSettings _viewSettings = null;
        private ILoggingHelper _log = new LoggingHelper("FormWebMoneyPaymentProcessingInstructionsXL");
        private IMediaSupport _mm = MediaSupport.Instance;
        private DummyController _dummy;

        public FormWebMoneyPaymentProcessingInstructionsXL()
        {
            _pageLoadedId = 0;
            _keyboard.SecureLogging = true;
        }

        public FormWebMoneyPaymentProcessingInstructionsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _viewSettings = viewSettings;
            _pageLoadedId = 0;

            _keyboard.SecureLogging = true;
        }

        public override void KioskViewActivated()
        {
            _model.ShowNavigationDialogs = false;


            // Removing the handler before adding it keeps exactly one subscription per event.
            // Without this, each repeat activation would add another handler, and one controller
            // event would run NavOK several times.
            MyController.NavOKEvent -= NavOK;
            MyController.NavOKEvent += NavOK;

            MyController.NavErrorEvent -= NavError;
            MyController.NavErrorEvent += NavError;

            MyController.ResetNavigation();

            base.KioskViewActivated();

            
             // BeginInvoke queues browser setup on the form's message loop. It therefore runs
             // after base activation has returned, not inside it.
             this.BeginInvoke(new MethodInvoker(() =>
            {
                MyController.InitializeBrowser(_browser);
            }));

        }

        public override void HandleTimeout()
        {
            // Example: the controller returns false and the flag is 0, so the flag becomes 1 and
            // the continue-working dialog is shown. At the next timeout the flag is 1, so it is
            // reset to 0 and the base timeout runs even if the controller still returns false.
            if (MyController.PerformTimeOut() || _pageLoadedId == 1)  // after login some events will take it to page load complete and continue work should not be there
            {
                _pageLoadedId = 0;
                base.HandleTimeout();
            }
            else
            {
                _pageLoadedId = 1;
                TimeoutDialogContinueWorking();
            }


        }

        public override bool HandleStartOver()
        {
            // When the controller declines, this returns false and the base start-over never runs.
            if (MyController.PerformTimeOut())
                return base.HandleStartOver();

            return false;

        }

        protected override bool VerifyPrevious()
        {
            KioskMessageWindowXL messageBox = new KioskMessageWindowXL();

            messageBox.TextColor = Color.White;
            messageBox.LabelDatabaseKeys = "START_OVER_NO,Common.Yes";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
            messageBox.MessageDatabaseKey = "Payment.CancelPayment";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";

            messageBox.ShowDialog();
            // Returns true when ButtonPressed converts to any value other than 0. Both key lists
            // put the No choice first.
            return ((int)messageBox.ButtonPressed != 0);
        }

        void NavOK(object sender, EventArgs e)
        {
            // A call from another thread re-posts this same handler through BeginInvoke, so the
            // controller is only called on the form's thread. The three handlers below follow the
            // same pattern.
            if (InvokeRequired)
            {
                EventHandler d = new EventHandler(NavOK);
                BeginInvoke(d, new object[] { sender, e });
            }
            else
            {
                MyController.NavOK();
            }
        }

        void NavError(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler d = new EventHandler(NavError);
                BeginInvoke(d, new object[] { sender, e });
            }
            else
            {
                MyController.NavError();
            }
        }

        void NavPrev(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler d = new EventHandler(NavPrev);
                BeginInvoke(d, new object[] { sender, e });
            }
            else
            {
                MyController.NavPrev();
            }
        }

        void NavRollback(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler d = new EventHandler(NavRollback);
                BeginInvoke(d, new object[] { sender, e });
            }
            else
            {
                 MyController.NavRollback();
            }
        }


        #region IController Implementation

        private IController MyController
        {
            get
            {
                // Only in debug mode with no controller is a DummyController created; it is made
                // once and reused. Otherwise the `as` cast gives null when Controller does not
                // implement IController.
                if ((Controller == null) && DebugMode)
                {
                    if (_dummy == null) _dummy = new DummyController(null);
                    return _dummy;
                }
                else
                    return (Controller as IController);
            }
        }

        /// <summary>
        /// Defines the calls and events the form needs from whichever controller drives it.
        /// </summary>
        public interface IController
        {
            IWebBrowserController WebBrowserController { get; }

            
            bool CanelButtonSupported();

            void InitializeBrowser(IWebControl webControl);
            bool PerformTimeOut();
            void NavError();
            void NavOK();
            void NavPrev();
            void NavRollback();
            void ResetNavigation();

            event EventHandler NavOKEvent;
            event EventHandler NavErrorEvent;
        }

        public class DummyController : KioskFormController, IController
        {
            #region IController Members

            public bool CanelButtonSupported()
            {
                return false;
            }

            /// <summary>
            /// Always true, so with this controller timeout and start-over always reach the base
            /// handling.
            /// </summary>
            public bool PerformTimeOut()
            {
                return true;
            }

            public void NavError()
            {
                NavErrorEvent(this, new EventArgs());
            }

            public void NavOK()
            {
                NavOKEvent(this, new EventArgs());
            }

            public void NavPrev()
            {
                
            }

            public void NavRollback()
            {
                
            }

            public void ResetNavigation()
            {
                
            }

            public void InitializeBrowser(IWebControl webControl)
            {
                
            }


            #endregion 

            public event EventHandler NavOKEvent;

            public event EventHandler NavErrorEvent;

            public IWebBrowserController WebBrowserController
            {
                get { return null; }
            }

            /// <summary>
            /// The form builds this with a null navigator.
            /// </summary>
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }
        }


        #endregion
    }
}
