namespace Velneto.PM.Views.WebApp
{
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Windows.Forms;
    using Velneto.RetailPlatform.Logging;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Config;


    public partial class FormWebAppMediaCDDetectXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        #region Fields
        LoggingHelper _logger;
        private bool bTimeoutStartover;
        #endregion //Fields

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the FormWebAppMediaCDDetectXL class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public FormWebAppMediaCDDetectXL(ViewSettings settings) : base(settings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormWebAppMediaCDDetectXL");

            // set initial state
            panelBkgnd.Visible = true;
            panelBkgnd.Invalidate(true);
            panelBkgnd.BringToFront();
            panelBkgnd.Update();
            panelBkgnd.Refresh();

            // set initial state
            panelText.DatabaseKey = "FormWebAppMediaCDDetectXL.DetectingCD";
            panelText.Visible = true;
            panelText.BringToFront();
            panelText.Invalidate(true);
            panelText.Update();
            panelText.Refresh();

        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the controller.
        /// </summary>
        /// <value>The controller.</value>
        private IController MyController
        {
            get
            {
                return (IController)Controller;
            }
        }

        protected System.Windows.Forms.Form MyPleaseWaitDialog
        {
            get;
            set;
        }

        protected Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL MyPleaseInsertCD
        {
            get;
            set;
        }
        #endregion

        protected virtual void RemoveMessageBox()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(RemoveMessageBox));
            }
            else
            {

                if (MyPleaseWaitDialog != null)
                {
                    MyPleaseWaitDialog.Hide();
                    MyPleaseWaitDialog.Dispose();
                    MyPleaseWaitDialog = null;
                }

                if (MyPleaseInsertCD != null)
                {
                    MyPleaseInsertCD.Hide();
                    MyPleaseInsertCD = null;
                }
            }
        }


        /// <summary>
        /// Kiosks the view activated.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.ViewActivated();

            try
            {
                if (!bTimeoutStartover)
                {
                    MyController.StartDetectMediaThread();
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception Thrown: " + e.Message);
            }
        }

        #region mediaEvent
        public void MyController_OnMediaFoundHandler()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(MyController_OnMediaFoundHandler));
            }
            else
            {
                if (MyPleaseInsertCD != null)
                {
                    MyPleaseInsertCD.Hide();
                    MyPleaseInsertCD.Close();
                    MyPleaseInsertCD = null;
                }
            }
        }
        #endregion

        #region IKioskViewTransition Members
        /// <summary>
        /// Gets a value indicating whether [start over visible].
        /// </summary>
        /// <value><c>true</c> if [start over visible]; otherwise, <c>false</c>.</value>
        public override bool StartOverVisible
        {
            get
            {
                return (Cfg.GetBool("WebApp", "StartOverEnabled", true));
            }
        }

        /// <summary>
        /// Handles the action.
        /// </summary>
        public override void HandleAction()
        {
            RemoveMessageBox();
            base.HandleAction();
        }

        /// <summary>
        /// Handles the timeout.
        /// </summary>
        public override void HandleTimeout()
        {
            bTimeoutStartover = true;
            MyController.SetTimeoutStartover(bTimeoutStartover);
            RemoveMessageBox();
            MyController.OpenCDDrawer();
            base.HandleTimeout();
        }

        /// <summary>
        /// Called when [handle previous].
        /// </summary>
        public override void HandlePrevious()
        {
            RemoveMessageBox();
            MyController.SetTimeoutStartover(true);
            MyController.OpenCDDrawer();
            base.HandlePrevious();
        }

        /// <summary>
        /// Gets a value indicating whether [previous visible].
        /// </summary>
        /// <value><c>true</c> if [previous visible]; otherwise, <c>false</c>.</value>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        #endregion



        #region IKioskViewTransition3 Members

        /// <summary>
        /// Method should be called immediately before navigating forward or back to another form
        /// </summary>
        public virtual void LeavingForm()
        {
            RemoveMessageBox();
        }

        #endregion


        #region IKioskViewTransition Members

        /// <summary>
        /// Kiosks the view removed.
        /// </summary>
        public void KioskViewRemoved()
        {
            RemoveMessageBox();
        }

        #endregion


        public interface IController
        {
            /// <summary>
            /// Called when [media found].
            /// </summary>
            event MediaFoundHandler OnMediaFound;

            /// <summary>
            /// Views the activated.
            /// </summary>
            void ViewActivated();

            /// <summary>
            /// Starts the detect media thread.
            /// </summary>
            void StartDetectMediaThread();

            /// <summary>
            /// Sets the timeout startover.
            /// </summary>
            /// <param name="bSet">if set to <c>true</c> [b set].</param>
            void SetTimeoutStartover(bool bSet);

            /// <summary>
            /// Opens the CD drawer.
            /// </summary>
            void OpenCDDrawer();

            /// <summary>
            /// Detects the media.
            /// </summary>
            /// <returns></returns>
            CDStatus DetectMedia(ref string driveLetter);

            /// <summary>
            /// Media the found navigate.
            /// </summary>
            /// <param name="CDFound">if set to <c>true</c> [CD found].</param>
            void MediaFoundNavigate(bool CDFound, string drive);
        }
    }
}
