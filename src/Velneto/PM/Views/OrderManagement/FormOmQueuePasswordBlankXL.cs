/*
 * A kiosk view with no controls of its own; it shows the message keyed "PrintPassword.Message" and
 * lets its controller decide what happens. When the view is initialized, InitializeKioskFormView
 * asks the controller's ShouldShowForm whether to keep this form or move to another view.
 * KioskViewActivated then lets the controller run its entry logic through EnteringForm.
 * MyController resolves the controller on each access and falls back to a do-nothing
 * DummyController in debug mode. The cart, previous, start-over and queue-manager buttons are
 * hidden, and a timeout goes to the base start-over handling.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.Views.OnlineHelp;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Net2RetailServices;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.OrderManagement {
    public partial class FormOmQueuePasswordBlankXL : Velneto.PM.GUIComponents.KioskFormBaseXL , Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition {
        /// <summary>
        /// Interface used by the controller
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Function to call when we enter the form
            /// </summary>
            void EnteringForm();

            /// <summary>
            /// Function to determine if something other than the password
            /// prompt should be displayed
            /// </summary>
            /// <returns>None if we should display the password form, otherwise
            /// return a ViewChange indicating what we should display.</returns>
            ViewChange ShouldShowForm();
        }
        /// <summary>
        /// Controller with no behaviour, used by MyController only in debug mode when no real
        /// controller is attached.
        /// </summary>
        public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormOmQueuePasswordBlank.IController {

            public DummyController(Navigator navigator) : base(navigator) {
            }
            #region IController Members

            public void EnteringForm() {
            }

            public ViewChange ShouldShowForm() {
                // None keeps this form on screen, so the debug dummy always shows the password
                // prompt.
                return ViewChange.None;
            }
            #endregion
        }
        /// <summary>
        /// Designer component container; Dispose checks it for null before disposing it.
        /// </summary>
        private IContainer components;

        public FormOmQueuePasswordBlankXL(ViewSettings viewSettings) : base(viewSettings) {
            // This call is required by the Win Form Designer.
            InitializeComponent();
            _logger = new LoggingHelper("FormOmQueuePasswordBlankXL");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Owned components are released only on an explicit Dispose(true), not on the
            // finalizer path.
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
                      
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = true;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.MessageText = "";
            this.MessageTextKey = "PrintPassword.Message";
            this.Name = "FormOmQueuePasswordBlankXL";
            this.ShowInTaskbar = false;
            this.Text = "FormOmQueuePasswordBlankXL";
        }
        #endregion

        private LoggingHelper _logger;
        private DummyController _dummy;
        /// <summary>
        /// Each access returns the attached Controller cast to
        /// FormOmQueuePasswordBlank.IController. If no controller is attached and DebugMode is set,
        /// a DummyController is created once, cached in _dummy and reused. Without debug mode, or
        /// when the controller does not implement that interface, the result is null, and the calls
        /// through it throw.
        /// </summary>
        private FormOmQueuePasswordBlank.IController MyController {
            get {
                if (Controller == null && DebugMode) {
                    if (_dummy == null) {
                        // A null navigator is passed because the dummy never navigates.
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                } else {
                    return this.Controller as FormOmQueuePasswordBlank.IController;
                }
            }
        }

        #region IKioskViewTransition Members

        public override bool CartVisible {
            get {
                return false;
            }
        }

        /// <summary>
        /// Runs when the view becomes active, after InitializeKioskFormView has chosen to keep this
        /// form.
        /// </summary>
        public void KioskViewActivated() {
            MyController.EnteringForm();
        }
        #endregion

        /// <summary>
        /// The controller decides: ViewChange.None keeps this form, and any other value redirects
        /// before the prompt is shown.
        /// </summary>
        public override ViewChange InitializeKioskFormView() {
            return MyController.ShouldShowForm();
        }
        #region Navigation stuff
		/// <summary>
		/// With these buttons hidden, the user has no on-screen way back; only a timeout leaves the
		/// view through HandleTimeout.
		/// </summary>
		public override bool PreviousVisible{
			get{return false;}
		}
		public override bool StartOverVisible{
			get{return false;}
        }
        public override bool QueueManagerButtonVisible {
            get { return false; }
        }
        public override bool QueueManagerButtonVisibleWhenIdle {
            get { return false; }
        }

        /// <summary>
        /// Returning true accepts start-over and previous requests without any extra checks from
        /// this form.
        /// </summary>
        protected override bool VerifyStartOver(){
			return true;
		}

		protected override bool VerifyPrevious(){
			return true;
		}
		
		public override void HandlePrevious(){
            base.HandleStartOver();
		}

		public override bool HandleStartOver(){
            base.HandlePrevious();
			return true;
		}

        /// <summary>
        /// Calls the base start-over directly, so it skips this class's HandleStartOver override.
        /// </summary>
        public override void HandleTimeout() {
            base.HandleStartOver();
        }
		#endregion /* Navigation stuff */

    }
}
