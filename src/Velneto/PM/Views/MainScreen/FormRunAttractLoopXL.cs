/*
 * Runs the attract loop while the kiosk is idle and hands control on when the loop ends. On
 * activation the form subscribes to the controller's AttractLoopDismissed event and starts the
 * loop. A click on the form or its transparent overlay asks the controller to kill the loop. The
 * dismissal handler moves to the UI thread and unsubscribes itself. Unless the controller reports
 * an app launch, it then clears FormActive and calls HandleAction. FormActive is shared by
 * activation, reactivation and the handler, so a late dismissal is ignored.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.MainScreen
{
	public class FormRunAttractLoopXL : Velneto.PM.GUIComponents.KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition2
	{
		#region init

		private System.ComponentModel.IContainer components;
		private ViewSettings _viewSettings;

        public FormRunAttractLoopXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _viewSettings = viewSettings;
        }


        public override ViewChange InitializeKioskFormView()
        {
            // The controller is given the view settings before it builds the initial view change.
            MyController.ViewSettings = _viewSettings;
            return MyController.InitializeKioskFormView();
        }

        public void KioskViewActivated()
        {
			FormActive = true;
			// Reset on every activation so a launch flag from an earlier loop cannot stop
			// HandleAction after this loop is dismissed.
			MyController.WillLaunchApp = false;

			//Crack it back open to trigger the attract loop start
            StartWork(null, null);
        }

		private void StartWork(object sender, System.EventArgs e)
		{
			// The handler removes itself after the first dismissal it acts on, so each activation
			// adds it again.
			MyController.AttractLoopDismissed += MyController_AttractLoopDismissed;
			MyController.StartAttractLoop();
		}
		
		private FormRunAttractLoop.IController MyController
		{
			get { return (FormRunAttractLoop.IController)Controller; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				MyController.AttractLoopDismissed -= MyController_AttractLoopDismissed;

				if (components != null) 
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
            
            this.buttonLabel1.DatabaseKey = null;
            this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabel1.FontCategory = RetailPlatform.Media.TextCategory.Unknown;
            this.buttonLabel1.ForeColor = System.Drawing.Color.White;
            this.buttonLabel1.IdentifierForControl = null;
            this.buttonLabel1.Location = new System.Drawing.Point(0, 0);
            this.buttonLabel1.Name = "buttonLabel1";
            this.buttonLabel1.Size = new System.Drawing.Size(1920, 1080);
            this.buttonLabel1.StaticContentControl = true;
            this.buttonLabel1.TabIndex = 0;
            this.buttonLabel1.Text = "label";
            this.buttonLabel1.TextAlignLocked = false;
            this.buttonLabel1.TextColorKey = null;
            this.buttonLabel1.TextDatabaseKey = null;
            this.buttonLabel1.TextFontCategory = RetailPlatform.Media.TextCategory.Unknown;
            this.buttonLabel1.TextMargin = 0;
            this.buttonLabel1.TextOpacity = 255;
            this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel1.TextUseParentText = true;
            this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = null;
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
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
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 0;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.Click += new System.EventHandler(this.transparentLabel1_Click);


            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.transparentLabel1);
            MessageText = "";
            this.Name = "FormRunAttractLoopXL";
            this.Click += new System.EventHandler(this.transparentLabel1_Click);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);


            this.ResumeLayout(false);

		}
		#endregion

		
		/// <summary>
		/// Empty override, so the base timeout handling never runs while this view shows.
		/// </summary>
		public override void HandleTimeout()
		{
			// do nothing...
			return;
		}

		public override bool PreviousVisible
		{
			get
			{
				return false;
			}
		}
		

		public override bool StartOverVisible
		{
			get { return false; }
		}

		#region attract loop control events
		private void MyController_AttractLoopDismissed(object sender, System.EventArgs e)
		{
            try
            {
                // Dismissals that arrive after the view was reactivated or already handled are
                // dropped, as is one with a null sender.
                if (!FormActive)
                    return;
                
                if (sender == null)
                    return;

                if (InvokeRequired)
                {
					// Re-enters on the UI thread with the same arguments; this call then returns
					// without acting.
					Invoke(new EventHandler( MyController_AttractLoopDismissed), new object[] { sender, e });
					return;
				}

				MyController.AttractLoopDismissed -= MyController_AttractLoopDismissed;
				// When the controller is launching an app, the form stays active and takes no
				// action, though the handler is already unsubscribed.
				if (!MyController.WillLaunchApp)
				{
					FormActive = false;
					Activate();
					HandleAction();
				}
            }
            catch(Exception ex)
            {
                // Any exception is logged as a warning instead of being thrown back to whoever
                // raised the event.
                Velneto.RetailPlatform.Logging.LoggingHelper log = new Velneto.RetailPlatform.Logging.LoggingHelper();
                log.LogWarn("Error during AttractLoopDismissed {0}", ex.ToString());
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
        
        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel1;
        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;


        /// <summary>
        /// Wired to both the overlay label and the form itself, so a touch anywhere asks the
        /// controller to end the loop.
        /// </summary>
        private void transparentLabel1_Click(object sender, EventArgs e)
        {
            MyController.KillAttractLoop();
        }

        /// <summary>
        /// Starts true. It is cleared when a dismissal is handled or the view is reactivated, and
        /// set again on activation.
        /// </summary>
        bool FormActive = true;
        public void KioskViewReActivated()
        {
            // Reactivation acts at once without restarting the loop; clearing FormActive turns a
            // late dismissal from the earlier loop into a no-op.
            FormActive = false;
            HandleAction();
        }

        public void KioskViewSuspended()
        {
        }
    }
}
