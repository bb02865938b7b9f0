/*
 * Kiosk screen that shows the current image in a crop viewer, with buttons to change the picture
 * or open more edits. Activation hides the viewer, tells the controller the form is being entered,
 * enables the change-picture button only when a consumer image is available, and starts a 100 ms
 * one-shot timer. The timer's tick renders the controller's current image and then shows the
 * viewer. Button clicks and removal of the view are passed on to the controller, and going back
 * first asks the user to confirm losing changes in a modal message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.Preview
{
    [CLSCompliant(false)]
    public class FormCoverPageComposition : KioskFormBase, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        protected bool _playAudio = true;
        /// <summary>
        /// Non-null only from activation until the first tick or disposal; the tick handler and
        /// DisposeTimer treat null as "already fired".
        /// </summary>
        private Timer _delayRenderTimer;
        protected LoggingHelper _logger;

        IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// Used both as the logger's source name and as the identifier passed to the viewer's
        /// Render call.
        /// </summary>
        string _name = "FormCoverPageComposition";

        #region Construction / Destruction

        public FormCoverPageComposition(ViewSettings viewSettings)
          : base(viewSettings)
        {
            _logger = new LoggingHelper(_name);
            InitializeComponent();
        }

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
        /// Do not change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            previewBackground = new ImageBox();
            buttonBkrd = new ImageBox();
            moreEditsBtn = new ImageButton();
            EditLabel = new TransparentLabel();
            changePictureBtn = new ImageButton();
            changePictureLabel = new TransparentLabel();
            axImxViewer1 = new ImaCropViewer();
            SuspendLayout();
            // 
            // previewBackground
            // 
            previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            previewBackground.Location = new Point(0, 82);
            previewBackground.Name = "previewBackground";
            previewBackground.Size = new Size(702, 679);
            previewBackground.TabIndex = 6;
            // 
            // buttonBkrd
            // 
            buttonBkrd.DatabaseKey = "FormBatchSelectTN.4ButtonPlatform";
            buttonBkrd.Location = new Point(712, 241);
            buttonBkrd.Name = "buttonBkrd";
            buttonBkrd.Size = new Size(312, 277);
            buttonBkrd.TabIndex = 7;
            // 
            // moreEditsBtn
            // 
            moreEditsBtn.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            moreEditsBtn.FontCategory = TextCategory.SmallButton;
            moreEditsBtn.Hilighted = false;
            moreEditsBtn.IdentifierForControl = null;
            moreEditsBtn.Location = new Point(756, 376);
            moreEditsBtn.Name = "moreEditsBtn";
            moreEditsBtn.Size = new Size(79, 79);
            moreEditsBtn.StaticContentControl = true;
            moreEditsBtn.TabIndex = 35;
            moreEditsBtn.Text = null;
            moreEditsBtn.TextAlignLocked = false;
            moreEditsBtn.TextColorKey = null;
            moreEditsBtn.TextDatabaseKey = null;
            moreEditsBtn.TextFontCategory = TextCategory.SmallButton;
            moreEditsBtn.TextMargin = 0;
            moreEditsBtn.TextOpacity = 255;
            moreEditsBtn.TextTrimming = StringTrimming.Word;
            moreEditsBtn.TextUseParentText = false;
            moreEditsBtn.Trimming = StringTrimming.Word;
            moreEditsBtn.Click += new EventHandler(moreEditsBtn_Click);
            // 
            // EditLabel
            // 
            EditLabel.DatabaseKey = "Edit.EditPicture";
            EditLabel.Font = new Font("Arial", 10F);
            EditLabel.FontCategory = TextCategory.Normal;
            EditLabel.ForeColor = Color.White;
            EditLabel.Location = new Point(727, 456);
            EditLabel.Name = "EditLabel";
            EditLabel.Size = new Size(137, 46);
            EditLabel.TabIndex = 52;
            EditLabel.Text = "transparentLabel4";
            EditLabel.TextAlign = ContentAlignment.TopCenter;
            EditLabel.TextAlignLocked = false;
            EditLabel.TextColorKey = null;
            EditLabel.TextDatabaseKey = "Edit.EditPicture";
            EditLabel.TextFontCategory = TextCategory.Normal;
            EditLabel.TextMargin = 0;
            EditLabel.TextOpacity = 255;
            EditLabel.TextTrimming = StringTrimming.Word;
            EditLabel.TextUseParentText = true;
            EditLabel.Trimming = StringTrimming.Word;
            // 
            // changePictureBtn
            // 
            changePictureBtn.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            changePictureBtn.FontCategory = TextCategory.SmallButton;
            changePictureBtn.Hilighted = false;
            changePictureBtn.IdentifierForControl = null;
            changePictureBtn.Location = new Point(756, 246);
            changePictureBtn.Name = "changePictureBtn";
            changePictureBtn.Size = new Size(79, 79);
            changePictureBtn.StaticContentControl = true;
            changePictureBtn.TabIndex = 53;
            changePictureBtn.Text = null;
            changePictureBtn.TextAlignLocked = false;
            changePictureBtn.TextColorKey = null;
            changePictureBtn.TextDatabaseKey = null;
            changePictureBtn.TextFontCategory = TextCategory.SmallButton;
            changePictureBtn.TextMargin = 0;
            changePictureBtn.TextOpacity = 255;
            changePictureBtn.TextTrimming = StringTrimming.Word;
            changePictureBtn.TextUseParentText = false;
            changePictureBtn.Trimming = StringTrimming.Word;
            changePictureBtn.Click += new EventHandler(changePictureBtn_Click);
            // 
            // changePictureLabel
            // 
            changePictureLabel.DatabaseKey = "Photobook.ChangePicture";
            changePictureLabel.Font = new Font("Arial", 10F);
            changePictureLabel.FontCategory = TextCategory.Normal;
            changePictureLabel.ForeColor = Color.White;
            changePictureLabel.Location = new Point(727, 326);
            changePictureLabel.Name = "changePictureLabel";
            changePictureLabel.Size = new Size(137, 46);
            changePictureLabel.TabIndex = 54;
            changePictureLabel.Text = "transparentLabel4";
            changePictureLabel.TextAlign = ContentAlignment.TopCenter;
            changePictureLabel.TextAlignLocked = false;
            changePictureLabel.TextColorKey = null;
            changePictureLabel.TextDatabaseKey = "Photobook.ChangePicture";
            changePictureLabel.TextFontCategory = TextCategory.Normal;
            changePictureLabel.TextMargin = 0;
            changePictureLabel.TextOpacity = 255;
            changePictureLabel.TextTrimming = StringTrimming.Word;
            changePictureLabel.TextUseParentText = true;
            changePictureLabel.Trimming = StringTrimming.Word;
            // 
            // axImxViewer1
            // 
            axImxViewer1.BackColor = Color.SteelBlue;
            axImxViewer1.Location = new Point(43, 121);
            axImxViewer1.Name = "axImxViewer1";
            axImxViewer1.Size = new Size(618, 618);
            axImxViewer1.TabIndex = 55;
            axImxViewer1.CropHeight = 1;
            axImxViewer1.CropLineColor = Color.Red;
            axImxViewer1.CropLineWidth = 3;
            axImxViewer1.CropMaxHeight = 1;
            axImxViewer1.CropMaxWidth = 1;
            axImxViewer1.CropMinHeight = 0;
            axImxViewer1.CropMinWidth = 0;
            axImxViewer1.CropWidth = 1;
            axImxViewer1.CropX = 0;
            axImxViewer1.CropY = 0;
            axImxViewer1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            axImxViewer1.ForeColor = Color.White;
            axImxViewer1.MaintainAspectRatio = true;
            axImxViewer1.Text = "axImxViewer1";
            axImxViewer1.ShadeAlpha = 150;
            axImxViewer1.ShadeColor = Color.Gray;
            axImxViewer1.ShowCropBox = false;
            // 
            // FormCoverPageComposition
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(1024, 768);
            Controls.Add(axImxViewer1);
            Controls.Add(changePictureLabel);
            Controls.Add(changePictureBtn);
            Controls.Add(EditLabel);
            Controls.Add(moreEditsBtn);
            Controls.Add(buttonBkrd);
            Controls.Add(previewBackground);
            Name = "FormCoverPageComposition";
            Controls.SetChildIndex(previewBackground, 0);
            Controls.SetChildIndex(buttonBkrd, 0);
            Controls.SetChildIndex(moreEditsBtn, 0);
            Controls.SetChildIndex(EditLabel, 0);
            Controls.SetChildIndex(changePictureBtn, 0);
            Controls.SetChildIndex(changePictureLabel, 0);
            Controls.SetChildIndex(axImxViewer1, 0);
            ResumeLayout(false);
        }
        #endregion
        #region IKioskFormView
        /// <summary>
        /// The controller decides whether this form is shown or a different view change is
        /// returned.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            return MyController.ShouldShowForm();
        }

        public void KioskViewActivated()
        {
            // The viewer stays hidden until the timer tick has rendered the current image into it;
            // if rendering throws, it stays hidden.
            axImxViewer1.Visible = false;

            MyController.EnteringForm();

            changePictureBtn.Enabled = MyController2.ConsumerImageAvailable;

            // Each activation creates a new timer. A Windows Forms timer ticks on the UI thread's
            // message loop, so rendering runs after this method has returned rather than inside
            // it.
            _delayRenderTimer = new Timer();
            _delayRenderTimer.Tick += new EventHandler(_delayRenderTimer_Tick);
            _delayRenderTimer.Interval = 100;
            _delayRenderTimer.Start();

            // When the controller returns null, the message and audio keys already set are kept.
            string instructions = MyController.Instructions;
            if (instructions != null)
                MessageTextKey = instructions;

            string audio = MyController.AudioKey;
            if (audio != null)
                AudioKey = audio;

            PlayAudio();
        }

        private void _delayRenderTimer_Tick(object sender, System.EventArgs e)
        {
            // A tick that arrives after the timer has been disposed is ignored.
            if (_delayRenderTimer == null)
                return;

            // Disposing before rendering makes the timer one-shot: one render attempt per
            // activation, even if rendering is slow or fails.
            DisposeTimer();

            try
            {
                IRenderable imaToRender = MyController.AccessCurrentImage();
                axImxViewer1.Render(_name, imaToRender, ImageSize.Normal, null);

                axImxViewer1.DisablePrintFullImage();

                axImxViewer1.Visible = true;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the viewer is left hidden.
                _logger.LogEvent(EventSeverity.Error, EventCategory.Undefined, ex.Message);
            }

        }

        /// <summary>
        /// Stops, unhooks and disposes the timer; a second call does nothing because of the null
        /// check.
        /// </summary>
        private void DisposeTimer()
        {
            if (_delayRenderTimer == null)
                return;

            _delayRenderTimer.Stop();
            _delayRenderTimer.Tick -= new EventHandler(_delayRenderTimer_Tick);
            _delayRenderTimer.Dispose();
            _delayRenderTimer = null;
        }
        #endregion

        #region IKioskActionSettings Members
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "FormBatchSelectTN.ActionLabel"; }
        }
        #endregion



        public override void HandleAction()
        {
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }
        /// <summary>
        /// Returns true only when the user presses the first button, OK; Cancel, at index 1, gives
        /// false.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool res = ShowDiscardChangesWarning();
            return res;
        }
        private bool ShowDiscardChangesWarning()
        {
            KioskMessageBox msgBox = new KioskMessageBox();

            msgBox.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            msgBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;
            msgBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgBox.Owner = this;
            // ShowDialog blocks until a button closes the box; setting Owner keeps the box above
            // this form.
            msgBox.ShowDialog();

            return msgBox.ButtonPressed == 0;
        }
        protected override bool VerifyStartOver()
        {
            bool res = base.VerifyStartOver();
            return res;
        }
        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }
        #region Properties
        /// <summary>
        /// A hard cast, which throws InvalidCastException for any other controller type;
        /// MyController2 and MyController3 use "as" and give null instead.
        /// </summary>
        private FormCoverPageCompositionController MyController
        {
            get { return (FormCoverPageCompositionController)Controller; }
        }
        private IController2 MyController2
        {
            get { return Controller as IController2; }
        }
        private IController3 MyController3
        {
            get { return Controller as IController3; }
        }

        #endregion
        #region IController       
        public delegate void CacheReadyHandler();

        public interface IController
        {       
            bool needTP();
            string Instructions { get; }
        }

        public interface IController2
        {
            bool ConsumerImageAvailable { get; }
        }

        /// <summary>
        /// Adds LeavingForm to IController2; it is called when this view is removed.
        /// </summary>
        public interface IController3 : IController2
        {
            void LeavingForm();
        }
        #endregion
        private void changePictureBtn_Click(object sender, EventArgs e)
        {
            MyController.ChangeImageButtonClicked();
        }

        private void moreEditsBtn_Click(object sender, EventArgs e)
        {
            MyController.EditButtonClicked();
        }

        /// <summary>
        /// Counterpart of KioskViewActivated: tells the controller the form is being left.
        /// </summary>
        public void KioskViewRemoved()
        {
            MyController3.LeavingForm();
        }
        private IContainer components;
        private ImageBox previewBackground;
        private ImageBox buttonBkrd;
        private ImaCropViewer axImxViewer1;
        private ImageButton moreEditsBtn;
        private TransparentLabel EditLabel;
        private ImageButton changePictureBtn;
        private TransparentLabel changePictureLabel;
    }
}
