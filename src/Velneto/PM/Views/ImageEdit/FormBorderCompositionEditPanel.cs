/*
 * Side panel form that turns button presses into calls on a controller and keeps its arrow and
 * zoom buttons in step with the state the controller reports. Each time the form is activated it
 * subscribes to the controller's ZoomPanPropertiesReady event, refreshes the edit buttons and asks
 * the controller to recompute its zoom and pan state. Each later raise of that event enables or
 * disables the arrows and zoom buttons. The OK, auto-enhance and more-edits buttons unsubscribe
 * and hide the form before handing control back to the controller. Two timer handlers slide the
 * form in from, or out past, the right edge of the primary screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Side panel for zooming, panning, rotating and enhancing an image in a bordered composition.
	/// </summary>
	public partial class FormBorderCompositionEditPanel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Contract the panel drives: commands the buttons call, Can* flags that decide which
		/// buttons are enabled, and an event that signals fresh zoom and pan state.
		/// </summary>
		public interface IController
		{
            /// <summary>
            /// Called when the panel closes through the OK button or at the end of the slide-out in
            /// easeOut.
            /// </summary>
            void EditingDone();
            void RotateActiveImage();
            void NeedPreviewImage();
            void NeedPreviewImage2(bool refresh);

            /// <summary>
            /// Read on each activation by SetupEditButtons; each flag shows or hides a button
            /// together with its label, and the text is used as the enhance label's text key.
            /// </summary>
            bool ShowEnhancementButton { get; }
            bool ShowMoreEditsButton { get; }
            string GetEnhancementText { get; }

            /// <summary>
            /// Zooms the activeImage by a significant factor.  The delta needs to be big 
            /// so the user can see the change right away.
            /// </summary>
            void ZoomIn();

            /// <summary>
            /// Zooms the activeImage by a significant factor.  The delta needs to be big 
            /// so the user can see the change right away.
            /// </summary>
            void ZoomOut();
		    void MoveLeft();
            void MoveRight();
            void MoveUp();
            void MoveDown();

            /// <summary>
            /// Read by SetupButtons; each flag sets the Enabled state of the matching arrow or zoom
            /// button.
            /// </summary>
            bool CanZoomOut { get; }
            bool CanZoomIn { get; }

            bool CanMoveLeft { get;  }
            bool CanMoveRight { get; }
            bool CanMoveUp { get; }
            bool CanMoveDown { get; }

            /// <summary>
            /// Called on each activation to recompute the zoom and pan state that the Can* flags
            /// report.
            /// </summary>
            void UpdateZoomPanProperties();
            void EditButtonClicked();
            void AutoEnhanceButtonClicked();
            /// <summary>
            /// The panel handles this by rerunning SetupButtons, marshalled to the UI thread when
            /// needed.
            /// </summary>
            event ZoomPanPropertiesReadyHandler ZoomPanPropertiesReady;
        }

		/// <summary>
		/// Set to true when the auto-enhance or more-edits button hands off to the controller;
		/// nothing in this class resets it, only the IsEditing setter can.
		/// </summary>
		private bool _isEditing;
		/// <summary>
		/// Re-entrancy guard for the rotate, zoom and move handlers: a click that arrives while one
		/// controller call is still running is dropped, not queued.
		/// </summary>
		private bool _rendering;

		#region Writeable Properties
        
		/// <summary>
		/// Lets the owner read or clear the flag set by the enhance and more-edits buttons.
		/// </summary>
		public bool IsEditing
		{
            get{ return _isEditing;}
            set{_isEditing = value;}
		}

		#endregion
		#region Constructors, Dispose
		/// <summary>
		/// The controller must be non-null, since every handler and the activation logic call it
		/// without a check.
		/// </summary>
		public FormBorderCompositionEditPanel(IController controller)
		{
			_controller = controller;
            _logger = new LoggingHelper("FormBorderCompositionEditPanel");
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                // Unsubscribing is wrapped so that a failure there still lets the component
                // container and the base form be disposed; the exception is discarded.
                try
                {
                    DisconnectFromEvents();
                }
                catch (Exception)
                {
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose( disposing );
		}
		#endregion
		#region Event Handling

        private void okButton_Click(object sender, EventArgs e)
        {
            // Unsubscribes first so that controller events raised while editing finishes no longer
            // update this hidden panel's buttons.
            DisconnectFromEvents();
            // Close the form, do the delayed finish editing, and return the focus back to the Main Form.
            this.Visible = false;
            _controller.EditingDone();
        }

        /// <summary>
        /// Timer1 tick handler that slides the form left by 30 pixels per tick, pinned to the
        /// bottom of the primary screen, until its right edge meets the screen's right edge. With a
        /// 1920-pixel-wide screen and the 300-pixel-wide form, the target X is 1620, so starting
        /// from X 1920 takes ten ticks.
        /// </summary>
        public void easeIn(object sender, EventArgs e)
        {
            if (this.Location.X > Screen.PrimaryScreen.Bounds.Width - this.Width)
            {

                // Clamps the last step: from X 1640 a 30-pixel step would land at 1610, so the
                // form snaps to 1620 instead.
                if (this.Location.X - 30 < Screen.PrimaryScreen.Bounds.Width - this.Width)
                {
                    this.Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width - this.Width, Screen.PrimaryScreen.Bounds.Height - this.Height);
                } 
                else
                {
                    this.Location = new System.Drawing.Point(this.Location.X - 30, Screen.PrimaryScreen.Bounds.Height - this.Height);	
                }

            }
            else
            {
                // The tick after the form reaches its place stops timer1, so moving and stopping
                // happen on separate ticks.
                if (this.Location.X <= Screen.PrimaryScreen.Bounds.Width - this.Width)
                {
                    timer1.Stop();
                }
            }

        }

        /// <summary>
        /// Timer2 tick handler that slides the form right by 30 pixels per tick until its left edge
        /// reaches the screen width, which puts it fully off screen, then hides it and ends
        /// editing.
        /// </summary>
        public void easeOut(object sender, EventArgs e)
        {
            if (this.Location.X < Screen.PrimaryScreen.Bounds.Width)
            {
                // Clamps the last step: on a 1920-pixel screen, X 1900 goes to 1920 rather than
                // 1930.
                if (this.Location.X + 30 > Screen.PrimaryScreen.Bounds.Width)
                {
                    this.Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - this.Height);
                }
                else
                {
                    this.Location = new System.Drawing.Point(this.Location.X + 30, Screen.PrimaryScreen.Bounds.Height - this.Height);
                }
            }
            else
            {
                // Reached only once X is at or past the screen width; timer2 is stopped so that
                // later ticks do not hide the form and call EditingDone again.
                if (this.Location.X >= Screen.PrimaryScreen.Bounds.Width)
                {
                    timer2.Stop();
                    this.Visible = false;
					_controller.EditingDone();
					}
			}
            
        }

        /// <summary>
        /// Rotates through the controller under the _rendering guard. The zoom and move handlers
        /// below use the same pattern and are wired to both Click and AutoClick, so holding one of
        /// those buttons repeats the step.
        /// </summary>
        private void rotateImageButton_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            _controller.RotateActiveImage();
            _rendering = false;
        }

        private void zoomIn_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            _controller.ZoomIn();
            _rendering = false;
        }

        private void zoomOut_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            _controller.ZoomOut();
            _rendering = false;
        }

        private void moveLeft_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            _controller.MoveLeft();
            _rendering = false;
        }

        private void moveRight_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            _controller.MoveRight();
            _rendering = false;
        }

        private void moveUp_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            _controller.MoveUp();
            _rendering = false;
        }

        private void moveDown_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            _controller.MoveDown();
            _rendering = false;
        }

        private delegate void AutoEnhanceDelegate();

        /// <summary>
        /// Unsubscribes, hides the panel and marks it as editing before handing off;
        /// moreEditsButton_Click follows the same steps with EditButtonClicked.
        /// </summary>
        private void autoEnhanceButton_Click(object sender, System.EventArgs e)
        {
            DisconnectFromEvents();
            this.Visible = false;
            _isEditing = true;
            AutoEnhance();
        }

        private delegate void MoreEditsDelegate();
        private void moreEditsButton_Click(object sender, System.EventArgs e)
        {
            DisconnectFromEvents();
            this.Visible = false;
            _isEditing = true;
            MoreEdits();
        }
		#endregion
		#region Private Methods
		/// <summary>
		/// Runs on every activation, so the subscription and the button states are rebuilt each
		/// time focus returns to the panel.
		/// </summary>
		private void FormBorderCompositionEditPanel_Activated(object sender, System.EventArgs e)
		{
            ConnectToEvents();

            // Setup the state of the enhance and morw edit buttons
            SetupEditButtons();
            // The event is hooked before this call, so a ZoomPanPropertiesReady raised
            // synchronously by it is handled. SetupButtons also runs directly, so the buttons are
            // refreshed even when no event comes.
            _controller.UpdateZoomPanProperties();
            SetupButtons();
		}

        /// <summary>
        /// Copies the controller's visibility flags and enhance text key onto the auto-enhance and
        /// more-edits controls, then reapplies their designer names.
        /// </summary>
        private void SetupEditButtons()
        {
            // Setup the Auto Enhance labels
            this.autoEnhanceLabel.TextDatabaseKey = _controller.GetEnhancementText;

            // Setup if the Enhance button and label are visible
            this.autoEnhanceButton.Visible = _controller.ShowEnhancementButton;
            this.autoEnhanceLabel.Visible = _controller.ShowEnhancementButton;

            // Setup if the More Edits button and label are visible
            this.moreEditsButton.Visible = _controller.ShowMoreEditsButton;
            this.moreEditsLabel.Visible = _controller.ShowMoreEditsButton;

            this.autoEnhanceButton.Name = "autoEnhanceButton";
            this.moreEditsButton.Name = "moreEditsButton";
        }

        /// <summary>
        /// Mirrors each Can* flag into its button's Enabled state. If a controller property throws,
        /// the error is logged and the buttons not yet reached keep their previous state.
        /// </summary>
        private void SetupButtons()
        {
            try
            {
                if (_controller.CanMoveUp)
                {
                    this.moveUp.Enabled = true;
                }
                else
                {
                    this.moveUp.Enabled = false;
                }

				if (_controller.CanMoveDown)
                {
                    this.moveDown.Enabled = true;
                }
                else
                {
                    this.moveDown.Enabled = false;
                }

                if (_controller.CanMoveLeft)
                {
                    this.moveLeft.Enabled = true;
                }
                else
                {
                    this.moveLeft.Enabled = false;
                }

				if (_controller.CanMoveRight)
                {
                    this.moveRight.Enabled = true;
                }
                else
                {
                    this.moveRight.Enabled = false;
                }

				if (_controller.CanZoomOut)
                {
                    this.zoomOut.Enabled = true;
                }
                else
                {
                    this.zoomOut.Enabled = false;
                }

				if (_controller.CanZoomIn)
                {
                    this.zoomIn.Enabled = true;
                }
                else
                {
                    this.zoomIn.Enabled = false;
                }

				this.moveUp.Name = "moveUp";
				this.moveRight.Name = "moveRight";
				this.moveDown.Name = "moveDown";
				this.moveLeft.Name = "moveLeft";
				this.zoomIn.Name = "zoomIn";
				this.zoomOut.Name = "zoomOut";
				this.rotateImageButton.Name = "rotateImageButton";
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in FormBorderCompositionEditPanel::SetupButtons() : {0}.", e.ToString());
            }
        }
            
        private void MoreEdits()
        {
            _controller.EditButtonClicked();
        }

        private void AutoEnhance()
        {
            _controller.AutoEnhanceButtonClicked();
        }

        public delegate void ZoomPanPropertiesReadyHandler();
        private void MyController_ZoomPanPropertiesReady()
        {
            // The controller event may be raised off the UI thread, so marshal before updating the UI
            if (this.InvokeRequired)
            {
                try
                {
                    // Invoke is synchronous, so this reruns the handler on the UI thread, where
                    // InvokeRequired is false and SetupButtons runs.
                    this.Invoke(new ZoomPanPropertiesReadyHandler(MyController_ZoomPanPropertiesReady), new object[] { });
                }
                catch (Exception e)
                {
                    _logger.LogWarn("Invoking MyController_ZoomPanPropertiesReady failed. This is because the form is in the process of disposing. Not much we can do. " + e.ToString());
                }
                // Returns whether or not Invoke succeeded, so the controls are never touched from
                // the calling thread.
                return;
            }

            SetupButtons();
        }

        private void ConnectToEvents()
        {
            // With a standard event, removing before adding keeps a single subscription even
            // though Activated can fire many times while the panel is open.
            _controller.ZoomPanPropertiesReady -= new ZoomPanPropertiesReadyHandler(MyController_ZoomPanPropertiesReady);
            _controller.ZoomPanPropertiesReady += new ZoomPanPropertiesReadyHandler(MyController_ZoomPanPropertiesReady);
        }

        private void DisconnectFromEvents()
        {
            // Called from the OK, enhance and more-edits handlers and from Dispose; with a
            // standard event, removing a handler that is not attached has no effect.
            _controller.ZoomPanPropertiesReady -= new ZoomPanPropertiesReadyHandler(MyController_ZoomPanPropertiesReady);
        }
        #endregion
        #region Private Members

        /// <summary>
        /// Set once in the constructor and used by every handler.
        /// </summary>
        FormBorderCompositionEditPanel.IController _controller;
        /// <summary>
        /// Used by SetupButtons and the marshalling path to log failures.
        /// </summary>
        private LoggingHelper _logger;

        #endregion
    }
}
