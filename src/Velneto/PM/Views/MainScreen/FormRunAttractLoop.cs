/*
 * Runs an attract loop through the view's controller and leaves the screen once the loop is
 * dismissed. On activation the view clears WillLaunchApp, subscribes to the controller's
 * AttractLoopDismissed event and starts the loop. A click on the full-screen transparent label or
 * on the form asks the controller to kill the loop. The dismissal handler moves onto the UI
 * thread, unsubscribes and, unless an app launch is pending, calls HandleAction. The FormActive
 * flag is shared by activation, reactivation and dismissal, so a dismissal that arrives after the
 * view has been left is ignored.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.MainScreen
{
    using Velneto.RetailPlatform.Gui.WinForm;
    using Media = Velneto.RetailPlatform.Media;

    /// <summary>
    /// Attract Loop view
    /// </summary>
    public class FormRunAttractLoop : KioskFormBase, IKioskViewTransition, IKioskViewTransition2
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set true on activation and false just before HandleAction, so a later dismissal event
        /// does not cause a second navigation.
        /// </summary>
        private bool FormActive = true;
        private ViewSettings _viewSettings;
        private TransparentLabel transparentLabel1;
        private TransparentLabel buttonLabel1;


        public FormRunAttractLoop(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            _viewSettings = viewSettings;
        }

        public override ViewChange  InitializeKioskFormView()
        {
            // The settings reach the controller only here, so they must be set before the
            // controller initializes.
            MyController.ViewSettings = _viewSettings;
            ViewChange rv = MyController.InitializeKioskFormView();
            return rv;
        }

        public void KioskViewActivated()
        {
            FormActive = true;
            MyController.WillLaunchApp = false;
            // The subscription made here is removed in the dismissal handler and in Dispose.
            StartWork( null, null );
        }

        #region SequenceWork
        private void StartWork(object sender, EventArgs e)
        {
            // Subscribing before starting means a dismissal raised while StartAttractLoop runs is
            // still handled.
            MyController.AttractLoopDismissed += MyController_AttractLoopDismissed;
            MyController.StartAttractLoop();
        }
        #endregion

        private Velneto.PM.Views.MainScreen.FormRunAttractLoop.IController MyController
        {
            // The cast throws InvalidCastException if the base controller does not implement
            // IController.
            get { return (IController)base.Controller; }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Detaching stops the controller from holding a reference to the disposed form.
                MyController.AttractLoopDismissed -= MyController_AttractLoopDismissed;

                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.buttonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // buttonLabel1
            // 
            this.buttonLabel1.DatabaseKey = null;
            this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel1.FontCategory = RetailPlatform.Media.TextCategory.HeadingOne;
            this.buttonLabel1.ForeColor = System.Drawing.Color.White;
            this.buttonLabel1.IdentifierForControl = null;
            this.buttonLabel1.Location = new System.Drawing.Point(0, 0);
            this.buttonLabel1.Name = "buttonLabel1";
            this.buttonLabel1.Size = new System.Drawing.Size(1024, 768);
            this.buttonLabel1.StaticContentControl = true;
            this.buttonLabel1.TabIndex = 0;
            this.buttonLabel1.Text = "label";
            this.buttonLabel1.TextAlignLocked = false;
            this.buttonLabel1.TextColorKey = null;
            this.buttonLabel1.TextDatabaseKey = null;
            this.buttonLabel1.TextFontCategory = RetailPlatform.Media.TextCategory.HeadingOne;
            this.buttonLabel1.TextMargin = 0;
            this.buttonLabel1.TextOpacity = ((byte)(255));
            this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel1.TextUseParentText = true;
            this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = null;
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = RetailPlatform.Media.TextCategory.GeneralText;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(0, 0);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(1024, 768);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 23;
            this.transparentLabel1.Text = " ";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = null;
            this.transparentLabel1.TextFontCategory = RetailPlatform.Media.TextCategory.GeneralText;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(0));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.Click += new EventHandler(this.transparentLabel1_Click);
            // 
            // FormRunAttractLoop
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel1);
            this.MessageText = "";
            this.Name = "FormRunAttractLoop";
            this.Click += new EventHandler(this.transparentLabel1_Click);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.ResumeLayout(false);

        }

        #region Interface implementations
        /// <summary>
        /// Empty override, so a timeout on this view takes no action.
        /// </summary>
        public override void HandleTimeout()
        {
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }
        #endregion

        #region Event Handlers

        private void MyController_AttractLoopDismissed(object sender, System.EventArgs e)
        {
            try
            {
                // If this formactive is false it means someone interrupted the controller state timeout without being told.
                if (!FormActive)
                    return;
                // A dismissal with a null sender is ignored.
                if (sender == null)
                    return;

                if (InvokeRequired)
                {
                    // Invoke re-runs this handler on the UI thread with the same arguments and
                    // waits for it; the return keeps the rest from running twice.
                    Invoke(new EventHandler(MyController_AttractLoopDismissed), sender, e);
                    return;
                }

                // Unsubscribing first keeps further dismissals from this loop from re-entering.
                MyController.AttractLoopDismissed -= MyController_AttractLoopDismissed;

                // While an app launch is pending, the form stays active and no navigation happens.
                if (!MyController.WillLaunchApp)
                {
                    FormActive = false;
                    this.Activate();
                    HandleAction();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged as warnings and not rethrown, so a failed dismissal leaves
                // the view where it is.
                LoggingHelper logger = new LoggingHelper();
                logger.LogWarn("Error during AttractLoopDismissed {0}", ex.ToString());
            }
        }
        #endregion

        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get
            {
                return false;
            }
        }

        #region IController Members

        public interface IController
        {
            ViewChange InitializeKioskFormView();
            event EventHandler AttractLoopDismissed;
            void StartAttractLoop();
            void KillAttractLoop();
            ViewSettings ViewSettings { set; }
            bool WillLaunchApp { get; set; }
            void StartTimeOutProcess();
        }
        #endregion

        /// <summary>
        /// This handler is wired to both the label and the form's Click, so a tap anywhere asks the
        /// controller to stop the loop.
        /// </summary>
        private void transparentLabel1_Click(object sender, EventArgs e)
        {
            MyController.KillAttractLoop();
        }

        public void KioskViewReActivated()
        {
            // force a kill
            FormActive = false;
            // Go to main menu, or resume flow
            HandleAction();
        }

        public void KioskViewSuspended()
        {
        }
    }
}
