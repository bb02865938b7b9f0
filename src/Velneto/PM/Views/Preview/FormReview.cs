/*
 * Shows a kiosk screen where the user turns the current image by quarter turns, and supplies a mug
 * preview controller. On activation the form hides the viewer and starts a 100 ms timer. The first
 * tick renders the controller's current image, plays the screen's audio and turns on the OK
 * action. Leaving through action or previous stops any pending render. The mug controller creates
 * its preview helper by type name once, sizes the preview to keep the image's aspect ratio, and
 * then asks the helper for a new preview image on each call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using System.Drawing;
using IRenderable = Velneto.RetailPlatform.Input.IRenderable;
using RenderRequest = Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest;
using EventCategory = Velneto.RetailPlatform.Logging.EventCategory;
using EventSeverity = Velneto.RetailPlatform.Logging.EventSeverity;
using LoggingHelper = Velneto.RetailPlatform.Logging.LoggingHelper;
using ImageObjectSize = Velneto.RetailPlatform.Imaging.Common.ImageSize;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using System.CodeDom.Compiler;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using System.Runtime.CompilerServices;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.PM.OrderManagementSupport;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Render request that also carries an integer Index; all four constructor arguments go
	/// unchanged to the base request.
	/// </summary>
	internal class MyReviewRenderRequest : RenderRequest
	{
        private int _index;

		public MyReviewRenderRequest(string appName, Velneto.RetailPlatform.Input.IRenderable renderable, Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest.RenderDoneHandler doneHandler, uint maxSize)
			: base(appName, renderable, doneHandler, maxSize)
        { }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
	}

    public class FormOrientPicture : KioskFormBase, IKioskActionSettings, IKioskViewTransition
    {
        #region Private Member Variables

        private IContainer components;

        /// <summary>
        /// Shared media support instance that supplies the instruction text and the screen's audio.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;

        private ImaViewer axImxViewer2;

        private ImageButton buttonRotate;

        private ImageButton buttonRescan;

        private TransparentLabel RotateLabel;

        private TransparentLabel RescanLabel;

        private IRenderable _lastRendered;

        /// <summary>
        /// Cleared when the view is left through action or previous, and set again on activation;
        /// the delayed-render tick checks it so nothing renders after the user has moved on.
        /// </summary>
        private bool _viewShowing = true;

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        /// <summary>
        /// Read once in the constructor and passed to the controller on every activation.
        /// </summary>
        private bool _batchCapturePreviewMode = false;
        /// <summary>
        /// Backs ActionVisible; reset to false on each activation and set to true after the first
        /// render attempt.
        /// </summary>
        private bool _showActionButton;
        //Declare the log helper.
        private LoggingHelper m_EventLogger;

        /// <summary>
        /// Created in KioskViewActivated and set to null by DisposeTimer, so null means no render
        /// is pending.
        /// </summary>
        private System.Windows.Forms.Timer _delayActivateTimer;

        #endregion

        #region Public Properties

        /// <summary>
        /// Casts the base Controller, so an InvalidCastException follows if the view is paired with
        /// another controller type.
        /// </summary>
        private OrientPictureController MyController
        {
            get { return (OrientPictureController)this.Controller; }
        }

        #endregion

        #region Constructors / Destructors / Dispose

        public FormOrientPicture(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //Declare the log helper.
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormOrientPicture");
            // The check ignores case, so "True" or "TRUE" also turn preview mode on; null or any
            // other value leaves it off.
            string attribute = viewSettings.Navigator.GetAttribute("BatchCapturePreviewMode", "");
            if (attribute != null && attribute.ToLower().Equals("true"))
            {
                _batchCapturePreviewMode = true;
            }

            // Must run before the rescan lines below, because buttonRescan and RescanLabel are
            // created here.
            InitializeComponent();

            // This check is case-sensitive: only an exact "true" shows the rescan button, and its
            // label is shown or hidden with it.
            string rescanVisable = viewSettings.Navigator.GetAttribute("RescanVisable", "");
            buttonRescan.Visible = RescanLabel.Visible = (rescanVisable == "true");

            MessageText = _mm.GetTextString("ORIENT_PICTURE_INSTRUCTIONS");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// The timer is not held in components, so it is released separately; DisposeTimer
				// returns at once if no render is pending.
				this.DisposeTimer();
			}
			base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.axImxViewer2 = new ImaViewer();
            this.buttonRotate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonRescan = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.RotateLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.RescanLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();

            // axImxViewer2
            this.axImxViewer2.BackColor = Color.SteelBlue;
            this.axImxViewer2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.axImxViewer2.ForeColor = System.Drawing.Color.White;
            this.axImxViewer2.Location = new System.Drawing.Point(38, 98);
            this.axImxViewer2.Name = "axImxViewer2";
            this.axImxViewer2.Size = new System.Drawing.Size(644, 644);
            this.axImxViewer2.TabIndex = 4;

            // buttonRotate
            this.buttonRotate.DatabaseKey = "FormOrient.LargeRotate";
            this.buttonRotate.FontCategory = TextCategory.PrimaryLarge;
            this.buttonRotate.Hilighted = false;
            this.buttonRotate.IdentifierForControl = null;
            this.buttonRotate.Location = new System.Drawing.Point(804, 256);
            this.buttonRotate.Name = "buttonRotate";
            this.buttonRotate.Size = new System.Drawing.Size(128, 128);
            this.buttonRotate.StaticContentControl = true;
            this.buttonRotate.TabIndex = 5;
            this.buttonRotate.Text = "buttonRotate";
            this.buttonRotate.TextAlignLocked = false;
            this.buttonRotate.TextColorKey = null;
            this.buttonRotate.TextDatabaseKey = null;
            this.buttonRotate.TextFontCategory = TextCategory.PrimaryLarge;
            this.buttonRotate.TextMargin = 0;
            this.buttonRotate.TextOpacity = 255;
            this.buttonRotate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonRotate.TextUseParentText = false;
            this.buttonRotate.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonRotate.Click += new System.EventHandler(this.buttonRotate_ClickEvent);

            // buttonRescan
            this.buttonRescan.DatabaseKey = "FormOrient.Rescan";
            this.buttonRescan.FontCategory = TextCategory.PrimaryLarge;
            this.buttonRescan.Hilighted = false;
            this.buttonRescan.IdentifierForControl = null;
            this.buttonRescan.Location = new System.Drawing.Point(829, 504);
            this.buttonRescan.Name = "buttonRescan";
            this.buttonRescan.Size = new System.Drawing.Size(79, 79);
            this.buttonRescan.StaticContentControl = true;
            this.buttonRescan.TabIndex = 5;
            this.buttonRescan.Text = "buttonRescan";
            this.buttonRescan.TextAlignLocked = false;
            this.buttonRescan.TextColorKey = null;
            this.buttonRescan.TextDatabaseKey = null;
            this.buttonRescan.TextFontCategory = TextCategory.PrimaryLarge;
            this.buttonRescan.TextMargin = 0;
            this.buttonRescan.TextOpacity = 255;
            this.buttonRescan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonRescan.TextUseParentText = false;
            this.buttonRescan.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonRescan.Click += new System.EventHandler(this.buttonRescan_ClickEvent);

            // RotateLabel
            this.RotateLabel.DatabaseKey = "FormOrientPicture.RotateButton";
            this.RotateLabel.Font = new Font("Arial", 10);
            this.RotateLabel.FontCategory = TextCategory.Tertiary;
            this.RotateLabel.ForeColor = Color.Black;
            this.RotateLabel.IdentifierForControl = null;
            this.RotateLabel.Location = new Point(790, 390);
            this.RotateLabel.Name = "RotateLabel";
            this.RotateLabel.Size = new Size(164, 50);
            this.RotateLabel.StaticContentControl = true;
            this.RotateLabel.TabIndex = 10;
            this.RotateLabel.Text = "RotateLabel";
            this.RotateLabel.TextAlign = ContentAlignment.TopCenter;
            this.RotateLabel.TextAlignLocked = false;
            this.RotateLabel.TextColorKey = null;
            this.RotateLabel.TextDatabaseKey = "FormOrientPicture.RotateButton";
            this.RotateLabel.TextFontCategory = TextCategory.Tertiary;
            this.RotateLabel.TextMargin = 0;
            this.RotateLabel.TextOpacity = 255;
            this.RotateLabel.TextTrimming = StringTrimming.Word;
            this.RotateLabel.TextUseParentText = true;
            this.RotateLabel.Trimming = StringTrimming.Word;

            // RescanLabel
            this.RescanLabel.DatabaseKey = "FormOrientPicture.RescanButton";
            this.RescanLabel.Font = new Font("Arial", 10);
            this.RescanLabel.FontCategory = TextCategory.Quaternary;
            this.RescanLabel.ForeColor = Color.Black;
            this.RescanLabel.IdentifierForControl = null;
            this.RescanLabel.Location = new Point(808, 592);
            this.RescanLabel.Name = "RescanLabel";
            this.RescanLabel.Size = new Size(128, 36);
            this.RescanLabel.StaticContentControl = true;
            this.RescanLabel.TabIndex = 10;
            this.RescanLabel.Text = "RescanLabel";
            this.RescanLabel.TextAlign = ContentAlignment.TopCenter;
            this.RescanLabel.TextAlignLocked = false;
            this.RescanLabel.TextColorKey = null;
            this.RescanLabel.TextDatabaseKey = "FormOrientPicture.RescanButton";
            this.RescanLabel.TextFontCategory = TextCategory.Quaternary;
            this.RescanLabel.TextMargin = 0;
            this.RescanLabel.TextOpacity = 255;
            this.RescanLabel.TextTrimming = StringTrimming.Word;
            this.RescanLabel.TextUseParentText = true;
            this.RescanLabel.Trimming = StringTrimming.Word;

            //imageBox1
            this.imageBox1.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            this.imageBox1.Location = new System.Drawing.Point(5, 82);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(702, 678);
            this.imageBox1.TabIndex = 20;

            //FormOrientPicture
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.RotateLabel);
            this.Controls.Add(this.RescanLabel);
            this.Controls.Add(this.buttonRescan);
            this.Controls.Add(this.buttonRotate);
            this.Controls.Add(this.axImxViewer2);
            this.Controls.Add(this.imageBox1);
            this.Name = "FormOrientPicture";
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.axImxViewer2, 0);
            this.Controls.SetChildIndex(this.buttonRotate, 0);
            this.Controls.SetChildIndex(this.buttonRescan, 0);
            this.Controls.SetChildIndex(this.RescanLabel, 0);
            this.Controls.SetChildIndex(this.RotateLabel, 0);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Stays false until RenderCurrentImage runs in the current activation, which then calls
        /// ConfigureContainerGuiElements.
        /// </summary>
        public bool ActionVisible
        {
            get { return this._showActionButton; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.OK"; }
        }

        /// <summary>
        /// Stops any pending delayed render before the base class moves on, so a late tick cannot
        /// render into a view that has been left.
        /// </summary>
        public override void HandleAction()
        {
            DisposeTimer();
            _viewShowing = false;
            base.HandleAction();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Same teardown as HandleAction, done before the base navigates back.
        /// </summary>
        public override void HandlePrevious()
        {
            DisposeTimer();
            _viewShowing = false;
            base.HandlePrevious();
        }

        /// <summary>
        /// Going back proceeds only when the user presses the first button of the discard-changes
        /// dialog.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool verified = ShowDiscardChangesWarning();
            return verified;
        }

        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBox box = new KioskMessageBox();
            box.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            box.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            box.AutoDismissButtonIndex = 0;
            box.AutoDismissSeconds = 0;
            box.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            box.BackgroundDatabaseKey = "Dialog.Background.Alert";
            box.Owner = this;
            box.ShowDialog();
            // Index 0 is the first key in ButtonDatabaseKeys, the OK button; any other button
            // returns false and keeps the user on this screen.
            return box.ButtonPressed == 0;
        }

        public void KioskViewActivated()
        {
            axImxViewer2.Visible = false;
            //Rendering is done after screen is displayed.  Otherwise, TTS is not in sync with displayed image.
            _viewShowing = true;
            MyController.BatchCapturePreviewMode = _batchCapturePreviewMode;
            _showActionButton = false;
            // Each activation creates a new timer, so rendering starts 100 ms after activation
            // rather than during it.
            _delayActivateTimer = new Timer();
            _delayActivateTimer.Tick += new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Interval = 100;
            _delayActivateTimer.Start();
        }

        private void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            // Returns if the timer is already gone or the view was left before this tick ran.
            if (this._delayActivateTimer == null || !this._viewShowing)
                return;

            // The timer is disposed before rendering, so each activation renders at most once.
            DisposeTimer();
            RenderCurrentImage();
            _mm.PlayAudio(_mm.GetMultiMedia("AUDIO_FORMORIENTPICTURE"), false);
        }

        /// <summary>
        /// Each click turns the on-screen image left and tells the controller to rotate its own
        /// image by one step.
        /// </summary>
        private void buttonRotate_ClickEvent(object sender, System.EventArgs e)
        {
            axImxViewer2.RotateLeft();
            MyController.RotateCurrentImage();
        }

        private void buttonRescan_ClickEvent(object sender, System.EventArgs e)
        {
            MyController.DoRescan();
        }

        /// <summary>
        /// Splits the viewer into a 3x3 grid, and clicks in the middle cell of an edge set the
        /// number of rotations. For a 644x644 viewer, w = h = 214 and w2 = h2 = 429. A click at
        /// (100, 300) lands in the left-middle cell and gives 3 rotations; the top-middle cell
        /// gives 0. Corners, the centre and points exactly on a boundary return with no rotation.
        /// </summary>
        private void axImxViewer2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int numberOfRotations = 0;

            Size viewerSize = this.axImxViewer2.Size;
            int w = viewerSize.Width / 3;
            int w2 = 2 * viewerSize.Width / 3;
            int h = viewerSize.Height / 3;
            int h2 = 2 * viewerSize.Height / 3;
            if (e.X < w && e.Y > h && e.Y < h2)
            {
                // Rotate 3 times (270 degrees).
                numberOfRotations = 3;
            }
            else if (e.X > w2 && e.Y > h && e.Y < h2)
            {
                // Rotate 1 time (90 degrees).
                numberOfRotations = 1;
            }
            else if (e.X > w && e.X < w2 && e.Y < h)
            {
                // Rotate 0 times (0 degrees).
                numberOfRotations = 0;
            }
            else if (e.X > w && e.X < w2 && e.Y > h2)
            {
                // Rotate 2 times (180 degrees).
                numberOfRotations = 2;
            }
            else
            {
                return;
            }

            // Calls the rotate-button handler once per step, so the viewer and the controller turn
            // together. The null EventArgs is not read by that handler.
            for (int i = 0; i < numberOfRotations; i++)
            {
                this.buttonRotate_ClickEvent(this, null);
            }
        }

        /// <summary>
        /// Can be called any number of times; after the first call it returns at once. The Tick
        /// handler is detached before the timer is disposed.
        /// </summary>
        private void DisposeTimer()
        {
            if (_delayActivateTimer == null)
                return;

            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;
        }

        /// <summary>
        /// The viewer is made visible only when the controller returns an image; if it returns
        /// null, that is logged and the viewer stays hidden. An exception is logged by its message
        /// and not rethrown, so the completion entry is always logged. An exception thrown before
        /// the action-button step leaves that button off.
        /// </summary>
        private void RenderCurrentImage()
        {
            try
            {
                IRenderable currentImage = MyController.AccessCurrentImage();
                if (currentImage != null)
                {
                    axImxViewer2.Render("FormOrientPicture", currentImage, ImageObjectSize.eLarge, null);
                    axImxViewer2.Visible = true;
                }
                else
                {
                    //Log that get imageObject returned null
                    m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow,
                                           "RenderCurrentImage - the IRenderable object returned from the AccessCurrentImage() method was null");
                }

                if (!_showActionButton)
                {
                    _showActionButton = true;
                    this.ConfigureContainerGuiElements();
                }
            }
            catch (Exception ex)
            {
                //Log here.
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, ex.Message);
            }

            m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow,
                                   "RenderCurrentImage method complete");
        }

        #endregion
    }

    /// <summary>
    /// Mug variant of the greeting review controller: ShowPrintsOrdered is always false, and
    /// previews come from a helper created by type name.
    /// </summary>
    public class FormMugReviewController : FormGreetingReviewController
    {
        public FormMugReviewController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        { }

        public override bool ShowPrintsOrdered
        {
            get
            {
                return false;
            }
        }

        [System.CLSCompliant(false)]
        public override void AccessCurrentImage(int maxDimension)
        {
            // The helper is created and sized once and kept in duplexRenderHelper; later calls
            // only request a new preview.
            if (duplexRenderHelper == null)
            {
                //instantiate a new mug composition helper object
                string strClassFullName = "Velneto.PM.Views.ImageEdit.MugCompositionController, Velneto.PM.Views.ImageEdit, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null";
                // Type.GetType returns null when the type cannot be resolved, and
                // Activator.CreateInstance then throws ArgumentNullException.
                Type textRenderClass = Type.GetType(strClassFullName);
                object textRender = Activator.CreateInstance(textRenderClass);

                //pool this item reference
                duplexRenderHelper = (Velneto.PM.AppObjects.ICreateDuplexGreetingPreview)textRender;
                duplexRenderHelper.OnPreviewImageReady += new EventHandler(duplexRenderHelper_OnPreviewImageReady);
                duplexRenderHelper.Init(this.Navigator);

                // Fits the preview inside a maxDimension square while keeping the helper's aspect
                // ratio, using integer division. With maxDimension 600, an ideal size of 1200x800
                // gives 600x400 and 800x1200 gives 400x600. A square ideal size takes the else
                // branch and gives 600x600, and a zero width or height also falls back to 600x600.
                int width, height;
                Size idealPreviewSize = duplexRenderHelper.GetDesiredPreviewSize();
                if (idealPreviewSize.Width == 0 || idealPreviewSize.Height == 0)
                {
                    width = maxDimension;
                    height = maxDimension;
                }
                else if (idealPreviewSize.Width > idealPreviewSize.Height)
                {
                    width = maxDimension;
                    height = (width * idealPreviewSize.Height) / idealPreviewSize.Width;
                }
                else
                {
                    height = maxDimension;
                    width = (height * idealPreviewSize.Width) / idealPreviewSize.Height;
                }
                duplexRenderHelper.SetPreviewSize(width, height);
            }

            //request the re-render
            duplexRenderHelper.GeneratePreviewImage();
        }
    }
}
