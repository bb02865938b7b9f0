/*
 * Shows a kiosk view where the customer checks a picture's orientation, turns it in quarter steps
 * and can optionally rescan. Activation hides the viewer and starts a 100 ms timer whose single
 * tick renders the controller's current image and plays audio. Leaving through HandleAction or
 * HandlePrevious clears _viewShowing and disposes that timer, so a late tick does nothing. The
 * first render attempt sets _showActionButton and reconfigures the container so the OK action
 * appears. Each rotation is applied to both the on-screen viewer and the controller's image, and
 * backing out first asks for confirmation in a blocking dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.Preview
{
    public class FormOrientPictureXL : Velneto.PM.GUIComponents.KioskFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, IKioskViewTransition
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Read from the navigator attribute when the view is constructed, then pushed to the
        /// controller on each activation.
        /// </summary>
        private bool _batchCapturePreviewMode;
        private Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;
        /// <summary>
        /// Backs ActionVisible. It is reset to false on each activation and set to true during the
        /// first RenderCurrentImage pass.
        /// </summary>
        private bool _showActionButton = false;
        IMediaSupport _mm = MediaSupport.Instance;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer axImxViewer2;
        private ImageBox imageBox1;
        /// <summary>
        /// Cleared when the view is left, so a pending tick of the activation timer returns without
        /// rendering.
        /// </summary>
        private bool _viewShowing = true;
        public FormOrientPictureXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            this.m_EventLogger = new LoggingHelper("FormOrientPicture");
            string bcpm = viewSettings.Navigator.GetAttribute("BatchCapturePreviewMode", "");
            // The match ignores case, so "True" also enables the mode; an empty attribute leaves
            // it false.
            if (bcpm != null && (bcpm.ToLower().Equals("true")))
            {
                this._batchCapturePreviewMode = true;
            }
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // This runs after InitializeComponent because buttonRescan only exists once that call
            // has created it. The comparison is case-sensitive, so only the exact string "true"
            // shows the button.
            string visable = viewSettings.Navigator.GetAttribute("RescanVisable", "");
            buttonRescan.Visible = ("true" == visable);
           
            base.MessageText = _mm.GetTextString("ORIENT_PICTURE_INSTRUCTIONS");
        }

        #region KioskViewActivate_Handling

        public void KioskViewActivated()
        {
            // The viewer stays hidden until RenderCurrentImage gets a non-null image; otherwise it
            // remains hidden for this activation.
            this.axImxViewer2.Visible = false;
            _viewShowing = true;
            // This is necessary first in case we got here directly from a Picpick start (skipping NumberInput)
            MyController.BatchCapturePreviewMode = _batchCapturePreviewMode;
            _showActionButton = false;
            // Rendering is deferred through a WinForms timer, which ticks on the UI thread, so the
            // work runs after activation has returned.
            _delayActivateTimer = new Timer();
            _delayActivateTimer.Tick+=new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Interval = 100;
            _delayActivateTimer.Start();
        }

        void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            // A tick can still arrive after the view was left; the null check and the flag turn it
            // into a no-op. Disposing before rendering makes the timer one-shot, so render and
            // audio run once per activation.
            if (_delayActivateTimer == null || !_viewShowing)
                return;
            DisposeTimer();
            RenderCurrentImage();
            PlayAudio();
        }

        #endregion

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get { return _showActionButton; }
        }

        public string  ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.OK"; }
        }
  
        #endregion

        

        #region IKioskViewTransition Members

        /// <summary>
        /// Stopping the timer and clearing the flag before the base call keeps a deferred render
        /// from running after navigation away.
        /// </summary>
        public override void HandleAction()
        {
            DisposeTimer();
            _viewShowing = false;
            base.HandleAction();
        }


        /// <summary>
        /// Same teardown as HandleAction, done before the base class navigates back.
        /// </summary>
        public override void HandlePrevious()
        {
            DisposeTimer();
            _viewShowing = false;
            base.HandlePrevious();
        }

        /// <summary>
        /// If the user generated keyboard input, verify that the intended destination is correct. 
        /// If the back up, cancel, or close buttons were pressed, this will get invoked.
        /// </summary>
        /// <returns>true to allow backup to continue. false will prevent the current View from backing up.</returns>
        protected override bool VerifyPrevious()
        {
            return    ShowDiscardChangesWarning();
        }

        #endregion

        #region Private members

        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
            msgBox.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel"; // Yes and No buttons
            msgBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";  // YES and NO labels
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;
            msgBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgBox.Owner = this;

            msgBox.ShowDialog(); // blocking function call; will not return until the user touches a button
            // Index 0 is the OK button, listed first in ButtonDatabaseKeys. Only that button
            // returns true and lets the backup proceed; any other button keeps the user on this
            // view.
            return (msgBox.ButtonPressed == 0 ?  true : false); 
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
                // The timer is not held in the designer's components container, so it has to be
                // released here separately.
                DisposeTimer();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.axImxViewer2 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.buttonRotate = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonRescan = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            //
            // axImxViewer2
            //
            this.axImxViewer2.BackColor = System.Drawing.Color.SteelBlue;
            this.axImxViewer2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axImxViewer2.ForeColor = System.Drawing.Color.White;
            ( (System.Windows.Forms.Control)(this.axImxViewer2) ).Location = new System.Drawing.Point(349, 158);
            this.axImxViewer2.Name = "axImxViewer2";
            ( (System.Windows.Forms.Control)(this.axImxViewer2) ).Size = new System.Drawing.Size(854, 854);
            this.axImxViewer2.TabIndex = 4;
            //
            // imageBox1
            //
            this.imageBox1.DatabaseKey = "Common.LargeBackground";
            this.imageBox1.IdentifierForControl = "Common.LargeBackground";
            this.imageBox1.Location = new System.Drawing.Point(129, 108);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(1225, 950);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 20;
            //
            // buttonRotate
            //
            this.buttonRotate.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonRotate.Checked = false;
            this.buttonRotate.DatabaseKey = "Edit.Rotate";
            this.buttonRotate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TertiaryTextOnDark;
            this.buttonRotate.Hilighted = false;
            this.buttonRotate.IdentifierForControl = null;
            this.buttonRotate.Location = new System.Drawing.Point(1605, 335);
            this.buttonRotate.Name = "buttonRotate";
            this.buttonRotate.SecureLogging = false;
            this.buttonRotate.Size = new System.Drawing.Size(191, 153);
            this.buttonRotate.StaticContentControl = true;
            this.buttonRotate.TabIndex = 21;
            this.buttonRotate.Text = "buttonRotate";
            this.buttonRotate.TextAlignLocked = false;
            this.buttonRotate.TextColorKey = "Dialog.ButtonText";
            this.buttonRotate.TextDatabaseKey = "FormOrientPicture.RotateButton";
            this.buttonRotate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TertiaryTextOnDark;
            this.buttonRotate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonRotate.TextMargin = 0;
            this.buttonRotate.TextOpacity = ((byte)(255));
            this.buttonRotate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonRotate.TextUseParentText = false;
            this.buttonRotate.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonRotate.UseVisualStyleBackColor = true;
            this.buttonRotate.Click += new System.EventHandler(this.buttonRotate_ClickEvent);
            //
            // buttonRescan
            //
            this.buttonRescan.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonRescan.Checked = false;
            this.buttonRescan.DatabaseKey = "FormOrient.Rescan";
            this.buttonRescan.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TertiaryTextOnDark;
            this.buttonRescan.Hilighted = false;
            this.buttonRescan.IdentifierForControl = null;
            this.buttonRescan.Location = new System.Drawing.Point(1605, 569);
            this.buttonRescan.Name = "buttonRescan";
            this.buttonRescan.SecureLogging = false;
            this.buttonRescan.Size = new System.Drawing.Size(191, 153);
            this.buttonRescan.StaticContentControl = true;
            this.buttonRescan.TabIndex = 22;
            this.buttonRescan.Text = "buttonRescan";
            this.buttonRescan.TextAlignLocked = false;
            this.buttonRescan.TextColorKey = "Dialog.ButtonText";
            this.buttonRescan.TextDatabaseKey = "FormOrientPicture.RescanButton";
            this.buttonRescan.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TertiaryTextOnDark;
            this.buttonRescan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonRescan.TextMargin = 0;
            this.buttonRescan.TextOpacity = ((byte)(255));
            this.buttonRescan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonRescan.TextUseParentText = false;
            this.buttonRescan.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonRescan.UseVisualStyleBackColor = true;
            this.buttonRescan.Click += new System.EventHandler(this.buttonRescan_ClickEvent);
            
            //
            // FormOrientPicture
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.buttonRescan);
            this.Controls.Add(this.buttonRotate);
            this.Controls.Add(this.axImxViewer2);
            this.Controls.Add(this.imageBox1);
            this.Name = "FormOrientPictureXL";
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.axImxViewer2, 0);
            this.Controls.SetChildIndex(this.buttonRotate, 0);
            this.Controls.SetChildIndex(this.buttonRescan, 0);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Timer _delayActivateTimer;

        private OrientPictureController  MyController
        {
            // This is a direct cast, so it throws InvalidCastException on use if the base
            // controller is some other type.
            get { return (OrientPictureController)base.Controller; }
        }

        private void DisposeTimer()
        {
            // Returns at once when no timer exists, so each caller can invoke this without
            // checking first.
            if (this._delayActivateTimer == null)
                return;
            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            // Nulling the field is what lets the tick handler recognize a timer that has been torn
            // down.
            _delayActivateTimer = null;
        }

        private ImageButtonWithLabel buttonRotate;
        private ImageButtonWithLabel buttonRescan;

        private void RenderCurrentImage()
        {
            // Check to see if anything is displayed.

            try
            {
                IRenderable image = MyController.AccessCurrentImage();
                    
                // When the image is null, the viewer stays hidden and only an error is logged.
                if (image != null)
                {
                    axImxViewer2.Render("FormOrientPicture", image, Velneto.RetailPlatform.Imaging.Common.ImageSize.Display, null);
                    axImxViewer2.Visible = true;
                }
                else
                    m_EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, "RenderCurrentImage - the IRenderable object returned from the AccessCurrentImage() method was null");

                // This runs whether or not an image was rendered, so the OK action appears even
                // for a null image. The flag limits ConfigureContainerGuiElements to once per
                // activation.
                if (!_showActionButton)
                {
                    _showActionButton = true;
                    ConfigureContainerGuiElements();
                }
             }
            catch (System.Exception exc)
            {
                // Only the message is logged and the exception is swallowed. If it was thrown
                // before the flag was set, the action button stays hidden, and the completion
                // entry below is still written.
                m_EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, exc.Message);
            }

            m_EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Informational, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, "RenderCurrentImage method complete");
        }

        private void buttonRotate_ClickEvent(object sender, EventArgs e)
        {
            // The viewer and the controller each turn one step left per press, which keeps the
            // displayed picture in step with the stored one.
            axImxViewer2.RotateLeft();
            MyController.RotateCurrentImage();
        }

        private void buttonRescan_ClickEvent(object sender, EventArgs e)
        {
            // Rescanning is left entirely to the controller; this view changes none of its own
            // state here.
            MyController.DoRescan();
        }

        /// <summary>
        /// Rotate the image by 90 degrees for each button press.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axImxViewer2_MouseDown(object sender, MouseEventArgs e)
        {
            int numButtonRotates = 0;

            Size imageSize = axImxViewer2.Size;
            // The viewer is split into a 3x3 grid. At the designer size of 854 by 854, both thirds
            // are 284 and both two-thirds are 569, so a press at (100, 400) falls in the
            // left-middle cell.
            int xThird = imageSize.Width / 3;
            int xTwoThird = 2 * imageSize.Width / 3;
            int yThird = imageSize.Height / 3;
            int yTwoThird = 2 * imageSize.Height / 3;

            // rotate left once
            if (e.X < xThird && e.Y > yThird && e.Y < yTwoThird)
            {
                // Three calls to the left-turning click handler, applied to both the viewer and
                // the controller.
                numButtonRotates = 3;
            }
            // rotate right once
            else if (e.X > xTwoThird && e.Y > yThird && e.Y < yTwoThird)
            {
                numButtonRotates = 1;
            }
            // no rotation
            else if (e.X > xThird && e.X < xTwoThird && e.Y < yThird)
            {
                numButtonRotates = 0;
            }
            // rotate 180
            else if (e.X > xThird && e.X < xTwoThird && e.Y > yTwoThird)
            {
                numButtonRotates = 2;
            }

            // Corners, the centre cell, the top-middle cell, and presses exactly on a boundary all
            // leave the count at 0, because every comparison is strict.
            if (numButtonRotates == 0)
            {
                return;
            }

            for (int i = 0; i < numButtonRotates; i++)
            {
                // Passing null EventArgs works because buttonRotate_ClickEvent reads neither of
                // its arguments.
                buttonRotate_ClickEvent(this, null);
            }
        }
   }
}
