/*
 * A full-screen kiosk form that renders a red-eye correction preview and lets the user accept it
 * or reject it. When the view is activated, the form hides its controls, subscribes to the
 * controller's PreviewReady event and starts a one-shot timer. On the timer's tick the form shows
 * a progress dialog and asks the controller for a preview. When the preview arrives, the form
 * either shows it with the accept and reject buttons, or, if no defects were found, takes the
 * reject path itself. The _rendering flag blocks Done, Previous and Start Over until the preview
 * arrives, and each exit path unsubscribes from PreviewReady first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;


using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.ImageEdit;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditRedEyeChoicesXL : KioskEditFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        #region private variables
        private Container components = null;
        private LoggingHelper _logger;
        private ImaViewer previewViewer;
        private ImageBox previewBackground;
        private TransparentLabel informationMessage;
        private DummyController _dummy;
        private System.Windows.Forms.Timer _renderTimer;
        /// <summary>
        /// True from the start of a render until the preview is handled, or until starting the
        /// render fails; the navigation overrides do nothing while it is set.
        /// </summary>
        private bool _rendering;
        private FormEditRedEyeChoices.PreviewReadyHandler _previewReady;
        private ImageButtonWithLabel acceptAndDoMoreButton;
        private ImageButtonWithLabel rejectAndDoMoreButton;
        /// <summary>
        /// Created on each timer tick and hidden and disposed in MyController_PreviewReady.
        /// </summary>
        private RenderProgressDialogXL _renderProgressDialog;
        #endregion


        #region private properties
        private System.Windows.Forms.Timer RenderTimer
        {
            // Creates the timer on first access, under a lock, with a 200 ms interval, so each
            // render after a disposal gets a fresh timer.
            get { lock (this) { if (_renderTimer == null) { _renderTimer = new System.Windows.Forms.Timer(); _renderTimer.Interval = 200; _renderTimer.Tick += new System.EventHandler(_renderTimer_Tick); } return _renderTimer; } }
            // Only null is acted on: it stops the timer, unhooks the tick handler, disposes it and
            // clears the field; assigning a non-null timer is ignored.
            set { lock (this) { if ((value == null) && (_renderTimer != null)) { _renderTimer.Stop(); _renderTimer.Tick -= new System.EventHandler(_renderTimer_Tick); _renderTimer.Dispose(); _renderTimer = null; } } }
        }

        /// <summary>
        /// Uses the DummyController only when no controller is set and DebugMode is on; otherwise
        /// the result of the as-cast is returned, which is null if the controller lacks the
        /// interface.
        /// </summary>
        private FormEditRedEyeChoices.IController MyController { get { if (Controller == null && DebugMode) { if (_dummy == null) { _dummy = new DummyController(null); } return _dummy; } else { return Controller as FormEditRedEyeChoices.IController; } } }
        #endregion

        private Velneto.RetailPlatform.Media.IMediaSupport _mm = MediaSupport.Instance;

        public FormEditRedEyeChoicesXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormEditRedEyeChoices");
            // Kept in a field so the same handler instance is added in KioskViewActivated and
            // removed in RemoveCallbackHandlers.
            _previewReady = new FormEditRedEyeChoices.PreviewReadyHandler(MyController_PreviewReady);
        }

        #region dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.previewViewer = new ImaViewer();
            this.previewBackground = new ImageBox();
            this.informationMessage = new TransparentLabel();
            this.acceptAndDoMoreButton = new ImageButtonWithLabel();
            this.rejectAndDoMoreButton = new ImageButtonWithLabel();
            this.SuspendLayout();

            // 
            // previewViewer
            // 
            this.previewViewer.BackColor = Color.SteelBlue;
            this.previewViewer.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            this.previewViewer.ForeColor = Color.White;
            this.previewViewer.Location = new Point(317, 158);
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.Size = new System.Drawing.Size(854, 854);
            this.previewViewer.TabIndex = 10;

            //
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "Common.LargeBackground";
            this.previewBackground.IdentifierForControl = "Common.LargeBackground";
            this.previewBackground.Location = new System.Drawing.Point(129, 108);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(1226, 950);
            this.previewBackground.StaticContentControl = false;
            this.previewBackground.TabIndex = 11;
            // 
            // informationMessage
            // 
            this.informationMessage.DatabaseKey = "FormEditRedEyeChoices.InformationMessage";
            this.informationMessage.Font = new Font("Arial", 10F);
            this.informationMessage.FontCategory = TextCategory.Generic;
            this.informationMessage.ForeColor = Color.White;
            this.informationMessage.IdentifierForControl = null;
            this.informationMessage.Location = new System.Drawing.Point(188, 108);
            this.informationMessage.Name = "informationMessage";
            this.informationMessage.Size = new System.Drawing.Size(1129, 47);
            this.informationMessage.StaticContentControl = true;
            this.informationMessage.TabIndex = 18;
            this.informationMessage.Text = "transparentLabel1";
            this.informationMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.informationMessage.TextAlignLocked = false;
            this.informationMessage.TextColorKey = "ImageCell.Filename";
            this.informationMessage.TextDatabaseKey = "FormEditRedEyeChoices.InformationMessage";
            this.informationMessage.TextFontCategory = TextCategory.Generic;
            this.informationMessage.TextMargin = 0;
            this.informationMessage.TextOpacity = 255;
            this.informationMessage.TextTrimming = StringTrimming.Word;
            this.informationMessage.TextUseParentText = true;
            this.informationMessage.Trimming = StringTrimming.Word;
            // 
            // acceptAndDoMoreButton
            // 
            this.acceptAndDoMoreButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.acceptAndDoMoreButton.Checked = false;
            this.acceptAndDoMoreButton.DatabaseKey = "Edit.RedEye";
            this.acceptAndDoMoreButton.FontCategory = TextCategory.Generic;
            this.acceptAndDoMoreButton.Hilighted = false;
            this.acceptAndDoMoreButton.IdentifierForControl = null;
            this.acceptAndDoMoreButton.Location = new System.Drawing.Point(1505, 248);
            this.acceptAndDoMoreButton.Name = "acceptAndDoMoreButton";
            this.acceptAndDoMoreButton.SecureLogging = false;
            this.acceptAndDoMoreButton.Size = new System.Drawing.Size(191, 173);
            this.acceptAndDoMoreButton.StaticContentControl = true;
            this.acceptAndDoMoreButton.TabIndex = 19;
            this.acceptAndDoMoreButton.Tag = "";
            this.acceptAndDoMoreButton.Text = "acceptAndDoMoreButton";
            this.acceptAndDoMoreButton.TextAlignLocked = false;
            this.acceptAndDoMoreButton.TextColorKey = "Dialog.ButtonText";
            this.acceptAndDoMoreButton.TextDatabaseKey = "FormEditRedEyeChoices.AcceptAndDoMore";
            this.acceptAndDoMoreButton.TextFontCategory = TextCategory.Generic;
            this.acceptAndDoMoreButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.acceptAndDoMoreButton.TextMargin = 0;
            this.acceptAndDoMoreButton.TextOpacity = 255;
            this.acceptAndDoMoreButton.TextTrimming = StringTrimming.Word;
            this.acceptAndDoMoreButton.TextUseParentText = false;
            this.acceptAndDoMoreButton.Trimming = StringTrimming.Word;
            this.acceptAndDoMoreButton.Click += new EventHandler(acceptAndDoMoreButton_Click);
            // 
            // rejectAndDoMoreButton
            // 
            this.rejectAndDoMoreButton.ButtonSize = new System.Drawing.Size(50, 50);
            this.rejectAndDoMoreButton.Checked = false;
            this.rejectAndDoMoreButton.DatabaseKey = "FormEditRedEyeChoices.CancelRedEye";
            this.rejectAndDoMoreButton.FontCategory = TextCategory.Generic;
            this.rejectAndDoMoreButton.Hilighted = false;
            this.rejectAndDoMoreButton.IdentifierForControl = null;
            this.rejectAndDoMoreButton.Location = new System.Drawing.Point(1708, 248);
            this.rejectAndDoMoreButton.Name = "rejectAndDoMoreButton";
            this.rejectAndDoMoreButton.SecureLogging = false;
            this.rejectAndDoMoreButton.Size = new System.Drawing.Size(191, 173);
            this.rejectAndDoMoreButton.StaticContentControl = true;
            this.rejectAndDoMoreButton.TabIndex = 20;
            this.rejectAndDoMoreButton.Tag = "";
            this.rejectAndDoMoreButton.Text = "rejectAndDoMoreButton";
            this.rejectAndDoMoreButton.TextAlignLocked = false;
            this.rejectAndDoMoreButton.TextColorKey = "Dialog.ButtonText";
            this.rejectAndDoMoreButton.TextDatabaseKey = "FormEditRedEyeChoices.RejectAndDoMore";
            this.rejectAndDoMoreButton.TextFontCategory = TextCategory.Generic;
            this.rejectAndDoMoreButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.rejectAndDoMoreButton.TextMargin = 0;
            this.rejectAndDoMoreButton.TextOpacity = 255;
            this.rejectAndDoMoreButton.TextTrimming = StringTrimming.Word;
            this.rejectAndDoMoreButton.TextUseParentText = false;
            this.rejectAndDoMoreButton.Trimming = StringTrimming.Word;
            this.rejectAndDoMoreButton.Click += new EventHandler(rejectAndDoMoreButton_Click);
            // 
            // FormEditRedEyeChoicesXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.rejectAndDoMoreButton);
            this.Controls.Add(this.acceptAndDoMoreButton);
            this.Controls.Add(this.informationMessage);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.previewBackground);
            this.MessageTextKey = "FormEditRedEyeChoices.Message";
            this.Name = "FormEditRedEyeChoicesXL";
            this.ShowInTaskbar = false;
            this.Text = "FormEditRedEyeChoices";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.previewViewer, 0);
            this.Controls.SetChildIndex(this.informationMessage, 0);
            this.Controls.SetChildIndex(this.acceptAndDoMoreButton, 0);
            this.Controls.SetChildIndex(this.rejectAndDoMoreButton, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #region Kiosk events

        /// <summary>
        /// Subscribes to PreviewReady before editing and rendering begin, so the preview raised
        /// after NeedPreviewImage reaches this form.
        /// </summary>
        public void KioskViewActivated()
        {
            _rendering = false;
            ShowControls(false);
            MyController.EnteringForm();
            MyController.PreviewReady += _previewReady;
            MyController.BeginEditing();
            RenderCurrentImage();
        }

        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        { return MyController.ShouldShowForm(); }

        public bool ActionVisible { get { return true; } }
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
        public string ActionTextKey { get { return "Common.Done"; } }

        #endregion

        #region public methods

        /// <summary>
        /// Unsubscribes before handing control to the controller, so a late preview no longer
        /// updates this form.
        /// </summary>
        public override void HandleAction()
        {
            if (_rendering)
            {
                return;
            }

            RemoveCallbackHandlers();
            MyController.AcceptAndDoneButtonPressed();
        }

        public override void HandlePrevious()
        {
            if (_rendering)
            {
                return;
            }
            base.HandlePrevious();
        }

        /// <summary>
        /// Returning false refuses Start Over while a preview is pending.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_rendering)
            {
                return false;
            }
            return base.HandleStartOver();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Only sets the flag and starts the timer; the preview is requested on the first tick,
        /// about 200 ms later. If starting fails, an OK dialog is shown and the flag is cleared so
        /// navigation works again.
        /// </summary>
        private void RenderCurrentImage()
        {
            try
            {
                _rendering = true;
                RenderTimer.Start();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred in FormEditRedEyeChoices.RenderCurrentImage() : {0}.", ex.ToString());

                KioskMessageBoxXL msg = new KioskMessageBoxXL();
                msg.TextColor = Color.White;
                msg.LabelDatabaseKeys = "Common.OK";
                msg.ButtonDatabaseKeys = "Dialog.Button.OK";
                msg.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msg.ShowDialog();
                msg.Dispose();
                msg = null;

                _rendering = false;
            }
        }
        #endregion

        #region event handlers

        private void _renderTimer_Tick(object sender, System.EventArgs e)
        {
            // Disposing the timer on its first tick makes it fire once per render.
            RenderTimer = null;
            Cursor.Current = Cursors.WaitCursor;
            _renderProgressDialog = new RenderProgressDialogXL();
            // want to play this message while rendering the red Eye choices for preview,just as its done at Specialty FormEditCrop screens
            _mm.PlayAudio(_mm.GetMultiMedia("Common.PleaseWait"), AudioCategory.ButtonClick);
            _renderProgressDialog.ShowThisDialog();
            // Passes the larger side of the viewer; for the 854 x 854 viewer set in
            // InitializeComponent, that value is 854.
            MyController.NeedPreviewImage(previewViewer.Height > previewViewer.Width ? previewViewer.Height : previewViewer.Width);
        }

        /// <summary>
        /// The event may arrive on another thread; in that case the handler re-posts itself to the
        /// UI thread with the same image and returns.
        /// </summary>
        private void MyController_PreviewReady(Image img)
        {
            if (InvokeRequired)
            {
                FormEditRedEyeChoices.PreviewReadyHandler d = new FormEditRedEyeChoices.PreviewReadyHandler(MyController_PreviewReady);
                BeginInvoke(d, new object[] { img });
            }
            else
            {
                _renderProgressDialog.HideThisDialog();
                _renderProgressDialog.Dispose();
                _renderProgressDialog = null;
                Cursor.Current = Cursors.Default;

                // With zero defects, the image is disposed and the reject path is taken at once,
                // so the preview controls are never shown.
                if (MyController.NumberOfDefects < 1)
                {
                    if (img != null)
                    {
                        img.Dispose();
                        img = null;
                    }

                    RemoveCallbackHandlers();
                    MyController.RejectAndDoMoreButtonPressed();
                }
                else
                {
                    // The image is disposed right after it is handed to the viewer and the
                    // controls are made visible.
                    previewViewer.PreRenderedImageSource = img;
                    ShowControls(true);
                    PlayAudio();
                    if (img != null)
                    {
                        img.Dispose();
                        img = null;
                    }
                }
                // Cleared in both branches, which re-enables navigation.
                _rendering = false;
            }
        }

        /// <summary>
        /// Unsubscribes only when the base class allows going back.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool retVal = base.VerifyPrevious();
            if (retVal)
            {
                RemoveCallbackHandlers();
            }
            return retVal;
        }

        private void acceptAndDoMoreButton_Click(object sender, System.EventArgs e)
        {
            RemoveCallbackHandlers();
            MyController.AcceptAndDoMoreButtonPressed();
        }

        private void rejectAndDoMoreButton_Click(object sender, System.EventArgs e)
        {
            RemoveCallbackHandlers();
            MyController.RejectAndDoMoreButtonPressed();
        }

        #endregion

        /// <summary>
        /// Shows or hides every preview control and the base form's message together; it is hidden
        /// while a render is pending.
        /// </summary>
        private void ShowControls(bool showThem)
        {
            previewBackground.Visible = showThem;
            previewViewer.Visible = showThem;
            acceptAndDoMoreButton.Visible = showThem;
            rejectAndDoMoreButton.Visible = showThem;
            informationMessage.Visible = showThem;
            MessageVisible = showThem;
        }

        private void RemoveCallbackHandlers()
        {
            MyController.PreviewReady -= _previewReady;
        }

        /// <summary>
        /// A no-op controller: it reports one defect, returns ViewChange.Back from ShouldShowForm
        /// and ignores every button and preview request.
        /// </summary>
        public class DummyController : KioskFormController, FormEditRedEyeChoices.IController
        {
            #region IController memebers
            public event FormEditRedEyeChoices.PreviewReadyHandler PreviewReady;
            public int NumberOfDefects { get { return 1; } }
            public void EnteringForm() { }
            public ViewChange ShouldShowForm() { return ViewChange.Back; }
            public void BeginEditing() { }
            public void EndEditing(bool commit) { }
            public void AcceptAndDoneButtonPressed() { }
            public void AcceptAndDoMoreButtonPressed() { }
            public void RejectAndDoMoreButtonPressed() { }
            public void NeedPreviewImage(int maxDimension) { }
            #endregion

            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            /// <summary>
            /// Raises PreviewReady with a null image, and only when a handler is attached; since
            /// one defect is reported, the form takes the branch that shows the controls with a
            /// null image.
            /// </summary>
            public void RaisePreviewReady()
            {
                if (PreviewReady != null)
                {
                    PreviewReady(null);
                }
            }
        }
    }
}
