/*
 * A kiosk screen for scanning film into an order, driven by a ScannerDeviceInterface controller
 * taken from the base class's Controller. On activation it subscribes to the controller's
 * StatusUpdate and ProcessNavigation events and turns scan mode on; on removal it unsubscribes and
 * clears the tab indicator. Both events may arrive off the UI thread, so each handler re-posts
 * itself with BeginInvoke before touching controls. Every status update re-reads the controller's
 * enable and show flags, its state string, tab indicator and media keys, then shows either a video
 * in the WPF ElementHost or a still image. Button clicks forward film and order commands to the
 * controller, and Delete asks for confirmation first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Logging;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WPF;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
namespace Velneto.DPS.EnterOrder
{
    /// <summary>
    /// Summary description for FormScanFilm.
    /// </summary>
    public class FormScanFilm : FormDPSBase, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Holds the text key last shown in the status label. Activation resets it to the
        /// initializing key, and each StatusUpdate replaces it unless the update carries "None", in
        /// which case the previous instruction stays.
        /// </summary>
        private string _instructionskey;

		/// <summary>
		/// Resolves text keys to strings, substitutes the order number and maps video keys to
		/// playable file names.
		/// </summary>
		IMediaSupport _mm = MediaSupport.Instance;
        private TransparentLabel StatusUpdateLabel;
        private ImageButton ContinueButton;
        protected ImageButton ReverseFilmButton;
        protected ImageButton ForwardFilmButton;
        protected ImageButton PauseFilmButton;
        private TransparentLabel ordernumberlabel;
        private TransparentLabel transparentLabel3;
        protected TransparentLabel lblAdvanceFilm;
        protected TransparentLabel lblReverseFilm;
        private ImageButton DeleteOrderButton;
        private ImageBox imageBox1;
        private TransparentLabel InstructionTitleText;
        private ImageBox imageBox3;

        private ImageBox StillImgBox;
        protected ImageButton RetryOrderButton;
        private TransparentLabel lblDone;
        private TransparentLabel lblDelete;
        protected TransparentLabel lblRetry;
        private ImageBox verticalline;
        private TransparentLabel txtTotalScanned;
        protected TransparentLabel lblNumScanned;
        protected TransparentLabel lblNumAccepted;
        protected TransparentLabel txtTotalAccepted;
        protected ImageBox ibMoviePlatform;
        /// <summary>
        /// Created only when a video key first appears, reused across updates, and set back to null
        /// when the controller reports no video.
        /// </summary>
        protected RpMediaElement mediaElement;
        protected System.Windows.Forms.Integration.ElementHost elementHost;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Places the form at the origin and hides the accepted-count label and value, so only the
        /// scanned count can ever be shown.
        /// </summary>
        public FormScanFilm(ViewSettings viewSettings): base (viewSettings)
        {
            InitializeComponent();

            Location = new System.Drawing.Point(0, 0);
            this.lblNumAccepted.Visible = false;
            this.txtTotalAccepted.Visible = false;

        }

        /// <summary>
        /// Builds the controls only; the location and the hidden accepted count are left at their
        /// designer values.
        /// </summary>
        public FormScanFilm()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Designer components and the WPF host are released only when disposing is true. The base
        /// class is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                DisposeElementHostControls();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Uses an as-cast, so this is null when the controller is some other type.
        /// UpdateOrderLabel checks for null; the other methods dereference it directly.
        /// </summary>
        private ScannerDeviceInterface MyController
        {
            get
            {
                return Controller as ScannerDeviceInterface;
            }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScanFilm));
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.StatusUpdateLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ContinueButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ReverseFilmButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ForwardFilmButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.PauseFilmButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.DeleteOrderButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblDone = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblDelete = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ordernumberlabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblAdvanceFilm = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblReverseFilm = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.InstructionTitleText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.verticalline = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.StillImgBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblRetry = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.RetryOrderButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.txtTotalScanned = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblNumScanned = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblNumAccepted = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtTotalAccepted = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ibMoviePlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.Location = new System.Drawing.Point(28, 112);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(611, 608);
            this.elementHost.TabIndex = 20;
            this.elementHost.Text = "elementHost";
            this.elementHost.Visible = false;
            // 
            // StatusUpdateLabel
            // 
            this.StatusUpdateLabel.DatabaseKey = "FormScanFilm.Initializing";
            this.StatusUpdateLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.StatusUpdateLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.StatusUpdateLabel.ForeColor = System.Drawing.Color.Black;
            this.StatusUpdateLabel.IdentifierForControl = null;
            this.StatusUpdateLabel.Location = new System.Drawing.Point(675, 152);
            this.StatusUpdateLabel.Name = "StatusUpdateLabel";
            this.StatusUpdateLabel.Size = new System.Drawing.Size(327, 220);
            this.StatusUpdateLabel.StaticContentControl = true;
            this.StatusUpdateLabel.TabIndex = 19;
            this.StatusUpdateLabel.Text = "label";
            this.StatusUpdateLabel.TextAlignLocked = false;
            this.StatusUpdateLabel.TextColorKey = null;
            this.StatusUpdateLabel.TextDatabaseKey = "FormScanFilm.Initializing";
            this.StatusUpdateLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.StatusUpdateLabel.TextMargin = 0;
            this.StatusUpdateLabel.TextOpacity = 255;
            this.StatusUpdateLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.StatusUpdateLabel.TextUseParentText = true;
            this.StatusUpdateLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ContinueButton
            // 
            this.ContinueButton.DatabaseKey = "CommonForm.Continue";
            this.ContinueButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ContinueButton.Hilighted = false;
            this.ContinueButton.IdentifierForControl = null;
            this.ContinueButton.Location = new System.Drawing.Point(903, 627);
            this.ContinueButton.Name = "ContinueButton";
            this.ContinueButton.Size = new System.Drawing.Size(85, 85);
            this.ContinueButton.StaticContentControl = true;
            this.ContinueButton.TabIndex = 21;
            this.ContinueButton.Text = null;
            this.ContinueButton.TextAlignLocked = false;
            this.ContinueButton.TextColorKey = null;
            this.ContinueButton.TextDatabaseKey = null;
            this.ContinueButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ContinueButton.TextMargin = 0;
            this.ContinueButton.TextOpacity = 255;
            this.ContinueButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ContinueButton.TextUseParentText = false;
            this.ContinueButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ContinueButton.Click += new System.EventHandler(this.ContinueButton_Click);
            // 
            // ReverseFilmButton
            // 
            this.ReverseFilmButton.DatabaseKey = "FormScanFilm.btnLeft";
            this.ReverseFilmButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.ReverseFilmButton.Hilighted = false;
            this.ReverseFilmButton.IdentifierForControl = null;
            this.ReverseFilmButton.Location = new System.Drawing.Point(708, 395);
            this.ReverseFilmButton.Name = "ReverseFilmButton";
            this.ReverseFilmButton.Size = new System.Drawing.Size(42, 64);
            this.ReverseFilmButton.StaticContentControl = true;
            this.ReverseFilmButton.TabIndex = 22;
            this.ReverseFilmButton.Text = null;
            this.ReverseFilmButton.TextAlignLocked = false;
            this.ReverseFilmButton.TextColorKey = null;
            this.ReverseFilmButton.TextDatabaseKey = null;
            this.ReverseFilmButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.ReverseFilmButton.TextMargin = 0;
            this.ReverseFilmButton.TextOpacity = 255;
            this.ReverseFilmButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ReverseFilmButton.TextUseParentText = false;
            this.ReverseFilmButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ReverseFilmButton.Click += new System.EventHandler(ReverseFilmButton_Click);
            // 
            // ForwardFilmButton
            // 
            this.ForwardFilmButton.DatabaseKey = "FormScanFilm.btnRight";
            this.ForwardFilmButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.ForwardFilmButton.Hilighted = false;
            this.ForwardFilmButton.IdentifierForControl = null;
            this.ForwardFilmButton.Location = new System.Drawing.Point(918, 395);
            this.ForwardFilmButton.Name = "ForwardFilmButton";
            this.ForwardFilmButton.Size = new System.Drawing.Size(42, 64);
            this.ForwardFilmButton.StaticContentControl = true;
            this.ForwardFilmButton.TabIndex = 23;
            this.ForwardFilmButton.Text = null;
            this.ForwardFilmButton.TextAlignLocked = false;
            this.ForwardFilmButton.TextColorKey = null;
            this.ForwardFilmButton.TextDatabaseKey = null;
            this.ForwardFilmButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.ForwardFilmButton.TextMargin = 0;
            this.ForwardFilmButton.TextOpacity = 255;
            this.ForwardFilmButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ForwardFilmButton.TextUseParentText = false;
            this.ForwardFilmButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ForwardFilmButton.Click += new System.EventHandler(ForwardFilmButton_Click);
            // 
            // PauseFilmButton
            // 
            this.PauseFilmButton.DatabaseKey = "FormScanFilm.CancelScan";
            this.PauseFilmButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.PauseFilmButton.Hilighted = false;
            this.PauseFilmButton.IdentifierForControl = null;
            this.PauseFilmButton.Location = new System.Drawing.Point(810, 399);
            this.PauseFilmButton.Name = "PauseFilmButton";
            this.PauseFilmButton.Size = new System.Drawing.Size(56, 56);
            this.PauseFilmButton.StaticContentControl = true;
            this.PauseFilmButton.TabIndex = 24;
            this.PauseFilmButton.Text = null;
            this.PauseFilmButton.TextAlignLocked = false;
            this.PauseFilmButton.TextColorKey = null;
            this.PauseFilmButton.TextDatabaseKey = null;
            this.PauseFilmButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.PauseFilmButton.TextMargin = 0;
            this.PauseFilmButton.TextOpacity = 255;
            this.PauseFilmButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PauseFilmButton.TextUseParentText = false;
            this.PauseFilmButton.Trimming = System.Drawing.StringTrimming.Word;
            this.PauseFilmButton.Click += new System.EventHandler(this.PauseFilmButton_Click);
            // 
            // DeleteOrderButton
            // 
            this.DeleteOrderButton.DatabaseKey = "FormPreviewOrder.btnDeleteOrder";
            this.DeleteOrderButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.DeleteOrderButton.Hilighted = false;
            this.DeleteOrderButton.IdentifierForControl = null;
            this.DeleteOrderButton.Location = new System.Drawing.Point(746, 645);
            this.DeleteOrderButton.Name = "DeleteOrderButton";
            this.DeleteOrderButton.Size = new System.Drawing.Size(56, 56);
            this.DeleteOrderButton.StaticContentControl = true;
            this.DeleteOrderButton.TabIndex = 25;
            this.DeleteOrderButton.Text = null;
            this.DeleteOrderButton.TextAlignLocked = false;
            this.DeleteOrderButton.TextColorKey = null;
            this.DeleteOrderButton.TextDatabaseKey = null;
            this.DeleteOrderButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.DeleteOrderButton.TextMargin = 0;
            this.DeleteOrderButton.TextOpacity = 255;
            this.DeleteOrderButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DeleteOrderButton.TextUseParentText = false;
            this.DeleteOrderButton.Trimming = System.Drawing.StringTrimming.Word;
            this.DeleteOrderButton.Click += new System.EventHandler(this.DeleteOrderButton_Click);
            // 
            // lblDone
            // 
            this.lblDone.DatabaseKey = "FormScanFilm.Done";
            this.lblDone.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblDone.ForeColor = System.Drawing.Color.Black;
            this.lblDone.IdentifierForControl = null;
            this.lblDone.Location = new System.Drawing.Point(882, 717);
            this.lblDone.Name = "lblDone";
            this.lblDone.Size = new System.Drawing.Size(122, 22);
            this.lblDone.StaticContentControl = true;
            this.lblDone.TabIndex = 26;
            this.lblDone.Text = "Done";
            this.lblDone.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblDone.TextAlignLocked = false;
            this.lblDone.TextColorKey = null;
            this.lblDone.TextDatabaseKey = "FormScanFilm.Done";
            this.lblDone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblDone.TextMargin = 0;
            this.lblDone.TextOpacity = 255;
            this.lblDone.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDone.TextUseParentText = true;
            this.lblDone.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblDelete
            // 
            this.lblDelete.DatabaseKey = "FormScanFilm.DeleteOrder";
            this.lblDelete.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblDelete.ForeColor = System.Drawing.Color.Black;
            this.lblDelete.IdentifierForControl = null;
            this.lblDelete.Location = new System.Drawing.Point(727, 704);
            this.lblDelete.Name = "lblDelete";
            this.lblDelete.Size = new System.Drawing.Size(96, 40);
            this.lblDelete.StaticContentControl = true;
            this.lblDelete.TabIndex = 27;
            this.lblDelete.Text = "Delete Order";
            this.lblDelete.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblDelete.TextAlignLocked = false;
            this.lblDelete.TextColorKey = null;
            this.lblDelete.TextDatabaseKey = "FormScanFilm.DeleteOrder";
            this.lblDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblDelete.TextMargin = 0;
            this.lblDelete.TextOpacity = 255;
            this.lblDelete.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDelete.TextUseParentText = true;
            this.lblDelete.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ordernumberlabel
            // 
            this.ordernumberlabel.DatabaseKey = "FormScanFilm.OrderNumber";
            this.ordernumberlabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ordernumberlabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ordernumberlabel.ForeColor = System.Drawing.Color.Black;
            this.ordernumberlabel.IdentifierForControl = null;
            this.ordernumberlabel.Location = new System.Drawing.Point(16, 64);
            this.ordernumberlabel.Name = "ordernumberlabel";
            this.ordernumberlabel.Size = new System.Drawing.Size(480, 24);
            this.ordernumberlabel.StaticContentControl = true;
            this.ordernumberlabel.TabIndex = 28;
            this.ordernumberlabel.Text = "Order Number: xxx";
            this.ordernumberlabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ordernumberlabel.TextAlignLocked = false;
            this.ordernumberlabel.TextColorKey = null;
            this.ordernumberlabel.TextDatabaseKey = "FormScanFilm.OrderNumber";
            this.ordernumberlabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ordernumberlabel.TextMargin = 0;
            this.ordernumberlabel.TextOpacity = 255;
            this.ordernumberlabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ordernumberlabel.TextUseParentText = true;
            this.ordernumberlabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormScanFilm.CancelScan";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.transparentLabel3.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(783, 455);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(110, 54);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 29;
            this.transparentLabel3.Text = "Cancel Scan";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormScanFilm.CancelScan";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblAdvanceFilm
            // 
            this.lblAdvanceFilm.DatabaseKey = "FormScanFilm.AdvanceFilm";
            this.lblAdvanceFilm.Font = new System.Drawing.Font("Arial", 10F);
            this.lblAdvanceFilm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblAdvanceFilm.ForeColor = System.Drawing.Color.Black;
            this.lblAdvanceFilm.IdentifierForControl = null;
            this.lblAdvanceFilm.Location = new System.Drawing.Point(898, 468);
            this.lblAdvanceFilm.Name = "lblAdvanceFilm";
            this.lblAdvanceFilm.Size = new System.Drawing.Size(96, 49);
            this.lblAdvanceFilm.StaticContentControl = true;
            this.lblAdvanceFilm.TabIndex = 30;
            this.lblAdvanceFilm.Text = "Advance Film ";
            this.lblAdvanceFilm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAdvanceFilm.TextAlignLocked = false;
            this.lblAdvanceFilm.TextColorKey = null;
            this.lblAdvanceFilm.TextDatabaseKey = "FormScanFilm.AdvanceFilm";
            this.lblAdvanceFilm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblAdvanceFilm.TextMargin = 0;
            this.lblAdvanceFilm.TextOpacity = 255;
            this.lblAdvanceFilm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblAdvanceFilm.TextUseParentText = true;
            this.lblAdvanceFilm.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblReverseFilm
            // 
            this.lblReverseFilm.DatabaseKey = "FormScanFilm.ReverseFilm";
            this.lblReverseFilm.Font = new System.Drawing.Font("Arial", 10F);
            this.lblReverseFilm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblReverseFilm.ForeColor = System.Drawing.Color.Black;
            this.lblReverseFilm.IdentifierForControl = null;
            this.lblReverseFilm.Location = new System.Drawing.Point(674, 468);
            this.lblReverseFilm.Name = "lblReverseFilm";
            this.lblReverseFilm.Size = new System.Drawing.Size(96, 49);
            this.lblReverseFilm.StaticContentControl = true;
            this.lblReverseFilm.TabIndex = 31;
            this.lblReverseFilm.Text = "Reverse Film";
            this.lblReverseFilm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblReverseFilm.TextAlignLocked = false;
            this.lblReverseFilm.TextColorKey = null;
            this.lblReverseFilm.TextDatabaseKey = "FormScanFilm.ReverseFilm";
            this.lblReverseFilm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblReverseFilm.TextMargin = 0;
            this.lblReverseFilm.TextOpacity = 255;
            this.lblReverseFilm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblReverseFilm.TextUseParentText = true;
            this.lblReverseFilm.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormScanFilm.InstructionBox";
            this.imageBox1.Location = new System.Drawing.Point(673, 149);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(333, 225);
            this.imageBox1.TabIndex = 32;
            // 
            // InstructionTitleText
            // 
            this.InstructionTitleText.DatabaseKey = "FormScanFilm.ScanState.PREP";
            this.InstructionTitleText.Font = new System.Drawing.Font("Arial", 10F);
            this.InstructionTitleText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.InstructionTitleText.ForeColor = System.Drawing.Color.Black;
            this.InstructionTitleText.IdentifierForControl = null;
            this.InstructionTitleText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.InstructionTitleText.Location = new System.Drawing.Point(674, 120);
            this.InstructionTitleText.Name = "InstructionTitleText";
            this.InstructionTitleText.Size = new System.Drawing.Size(331, 24);
            this.InstructionTitleText.StaticContentControl = true;
            this.InstructionTitleText.TabIndex = 33;
            this.InstructionTitleText.Text = "Initializing";
            this.InstructionTitleText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.InstructionTitleText.TextAlignLocked = false;
            this.InstructionTitleText.TextColorKey = null;
            this.InstructionTitleText.TextDatabaseKey = "FormScanFilm.ScanState.PREP";
            this.InstructionTitleText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.InstructionTitleText.TextMargin = 0;
            this.InstructionTitleText.TextOpacity = 255;
            this.InstructionTitleText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.InstructionTitleText.TextUseParentText = true;
            this.InstructionTitleText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // verticalline
            // 
            this.verticalline.DatabaseKey = "FormScan.VerticalLine";
            this.verticalline.Location = new System.Drawing.Point(873, 620);
            this.verticalline.Name = "verticalline";
            this.verticalline.Size = new System.Drawing.Size(3, 100);
            this.verticalline.TabIndex = 34;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "FormScanFilm.TabBase-medium";
            this.imageBox3.Location = new System.Drawing.Point(657, 105);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(367, 645);
            this.imageBox3.TabIndex = 35;
            // 
            // StillImgBox
            // 
            this.StillImgBox.DatabaseKey = null;
            this.StillImgBox.Location = new System.Drawing.Point(28, 112);
            this.StillImgBox.Name = "StillImgBox";
            this.StillImgBox.Size = new System.Drawing.Size(611, 608);
            this.StillImgBox.TabIndex = 36;
            this.StillImgBox.Visible = false;
            // 
            // lblRetry
            // 
            this.lblRetry.DatabaseKey = "FormScanFilm.RetryOrder";
            this.lblRetry.Font = new System.Drawing.Font("Arial", 10F);
            this.lblRetry.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblRetry.ForeColor = System.Drawing.Color.Black;
            this.lblRetry.IdentifierForControl = null;
            this.lblRetry.Location = new System.Drawing.Point(793, 575);
            this.lblRetry.Name = "lblRetry";
            this.lblRetry.Size = new System.Drawing.Size(90, 38);
            this.lblRetry.StaticContentControl = true;
            this.lblRetry.TabIndex = 38;
            this.lblRetry.Text = "Delete Order";
            this.lblRetry.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRetry.TextAlignLocked = false;
            this.lblRetry.TextColorKey = null;
            this.lblRetry.TextDatabaseKey = "FormScanFilm.RetryOrder";
            this.lblRetry.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Micro;
            this.lblRetry.TextMargin = 0;
            this.lblRetry.TextOpacity = 255;
            this.lblRetry.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRetry.TextUseParentText = true;
            this.lblRetry.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // RetryOrderButton
            // 
            this.RetryOrderButton.DatabaseKey = "FormScanFilm.RetryScan";
            this.RetryOrderButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.RetryOrderButton.Hilighted = false;
            this.RetryOrderButton.IdentifierForControl = null;
            this.RetryOrderButton.Location = new System.Drawing.Point(810, 516);
            this.RetryOrderButton.Name = "RetryOrderButton";
            this.RetryOrderButton.Size = new System.Drawing.Size(56, 56);
            this.RetryOrderButton.StaticContentControl = true;
            this.RetryOrderButton.TabIndex = 37;
            this.RetryOrderButton.Text = null;
            this.RetryOrderButton.TextAlignLocked = false;
            this.RetryOrderButton.TextColorKey = null;
            this.RetryOrderButton.TextDatabaseKey = null;
            this.RetryOrderButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Short;
            this.RetryOrderButton.TextMargin = 0;
            this.RetryOrderButton.TextOpacity = 255;
            this.RetryOrderButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.RetryOrderButton.TextUseParentText = false;
            this.RetryOrderButton.Trimming = System.Drawing.StringTrimming.Word;
            this.RetryOrderButton.Click += new System.EventHandler(this.RetryOrderButton_Click);
            // 
            // txtTotalScanned
            // 
            this.txtTotalScanned.DatabaseKey = "";
            this.txtTotalScanned.Font = new System.Drawing.Font("Arial", 10F);
            this.txtTotalScanned.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalScanned.ForeColor = System.Drawing.Color.Black;
            this.txtTotalScanned.IdentifierForControl = null;
            this.txtTotalScanned.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTotalScanned.Location = new System.Drawing.Point(290, 86);
            this.txtTotalScanned.Name = "txtTotalScanned";
            this.txtTotalScanned.Size = new System.Drawing.Size(46, 23);
            this.txtTotalScanned.StaticContentControl = true;
            this.txtTotalScanned.TabIndex = 39;
            this.txtTotalScanned.Text = "9999";
            this.txtTotalScanned.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.txtTotalScanned.TextAlignLocked = false;
            this.txtTotalScanned.TextColorKey = null;
            this.txtTotalScanned.TextDatabaseKey = "";
            this.txtTotalScanned.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalScanned.TextMargin = 0;
            this.txtTotalScanned.TextOpacity = 255;
            this.txtTotalScanned.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtTotalScanned.TextUseParentText = true;
            this.txtTotalScanned.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblNumScanned
            // 
            this.lblNumScanned.DatabaseKey = "FormScanFilm.TotalScanned";
            this.lblNumScanned.Font = new System.Drawing.Font("Arial", 10F);
            this.lblNumScanned.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblNumScanned.ForeColor = System.Drawing.Color.Black;
            this.lblNumScanned.IdentifierForControl = null;
            this.lblNumScanned.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNumScanned.Location = new System.Drawing.Point(19, 86);
            this.lblNumScanned.Name = "lblNumScanned";
            this.lblNumScanned.Size = new System.Drawing.Size(263, 23);
            this.lblNumScanned.StaticContentControl = true;
            this.lblNumScanned.TabIndex = 40;
            this.lblNumScanned.Text = "Initializing";
            this.lblNumScanned.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.lblNumScanned.TextAlignLocked = false;
            this.lblNumScanned.TextColorKey = null;
            this.lblNumScanned.TextDatabaseKey = "FormScanFilm.TotalScanned";
            this.lblNumScanned.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblNumScanned.TextMargin = 0;
            this.lblNumScanned.TextOpacity = 255;
            this.lblNumScanned.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblNumScanned.TextUseParentText = true;
            this.lblNumScanned.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblNumAccepted
            // 
            this.lblNumAccepted.DatabaseKey = "FormScanFilm.TotalAccepted";
            this.lblNumAccepted.Font = new System.Drawing.Font("Arial", 10F);
            this.lblNumAccepted.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblNumAccepted.ForeColor = System.Drawing.Color.Black;
            this.lblNumAccepted.IdentifierForControl = null;
            this.lblNumAccepted.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNumAccepted.Location = new System.Drawing.Point(336, 86);
            this.lblNumAccepted.Name = "lblNumAccepted";
            this.lblNumAccepted.Size = new System.Drawing.Size(264, 23);
            this.lblNumAccepted.StaticContentControl = true;
            this.lblNumAccepted.TabIndex = 42;
            this.lblNumAccepted.Text = "Initializing";
            this.lblNumAccepted.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.lblNumAccepted.TextAlignLocked = false;
            this.lblNumAccepted.TextColorKey = null;
            this.lblNumAccepted.TextDatabaseKey = "FormScanFilm.TotalAccepted";
            this.lblNumAccepted.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.lblNumAccepted.TextMargin = 0;
            this.lblNumAccepted.TextOpacity = 255;
            this.lblNumAccepted.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblNumAccepted.TextUseParentText = true;
            this.lblNumAccepted.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtTotalAccepted
            // 
            this.txtTotalAccepted.DatabaseKey = "";
            this.txtTotalAccepted.Font = new System.Drawing.Font("Arial", 10F);
            this.txtTotalAccepted.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalAccepted.ForeColor = System.Drawing.Color.Black;
            this.txtTotalAccepted.IdentifierForControl = null;
            this.txtTotalAccepted.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTotalAccepted.Location = new System.Drawing.Point(603, 86);
            this.txtTotalAccepted.Name = "txtTotalAccepted";
            this.txtTotalAccepted.Size = new System.Drawing.Size(58, 23);
            this.txtTotalAccepted.StaticContentControl = true;
            this.txtTotalAccepted.TabIndex = 41;
            this.txtTotalAccepted.Text = "9999";
            this.txtTotalAccepted.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.txtTotalAccepted.TextAlignLocked = false;
            this.txtTotalAccepted.TextColorKey = null;
            this.txtTotalAccepted.TextDatabaseKey = "";
            this.txtTotalAccepted.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtTotalAccepted.TextMargin = 0;
            this.txtTotalAccepted.TextOpacity = 255;
            this.txtTotalAccepted.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtTotalAccepted.TextUseParentText = true;
            this.txtTotalAccepted.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ibMoviePlatform
            // 
            this.ibMoviePlatform.DatabaseKey = "FormScanFilm.MovieBackground";
            this.ibMoviePlatform.Location = new System.Drawing.Point(27, 111);
            this.ibMoviePlatform.Name = "ibMoviePlatform";
            this.ibMoviePlatform.Size = new System.Drawing.Size(613, 610);
            this.ibMoviePlatform.TabIndex = 43;
            // 
            // FormScanFilm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.StillImgBox);
            this.Controls.Add(this.ibMoviePlatform);
            this.Controls.Add(this.lblNumAccepted);
            this.Controls.Add(this.txtTotalAccepted);
            this.Controls.Add(this.lblNumScanned);
            this.Controls.Add(this.txtTotalScanned);
            this.Controls.Add(this.InstructionTitleText);
            this.Controls.Add(this.lblRetry);
            this.Controls.Add(this.RetryOrderButton);
            this.Controls.Add(this.verticalline);
            this.Controls.Add(this.StatusUpdateLabel);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.lblReverseFilm);
            this.Controls.Add(this.lblAdvanceFilm);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.lblDelete);
            this.Controls.Add(this.lblDone);
            this.Controls.Add(this.DeleteOrderButton);
            this.Controls.Add(this.PauseFilmButton);
            this.Controls.Add(this.ForwardFilmButton);
            this.Controls.Add(this.ReverseFilmButton);
            this.Controls.Add(this.ContinueButton);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.ordernumberlabel);
            this.Controls.Add(this.elementHost);
            this.Name = "FormScanFilm";
            this.Text = "FormScanFilm";
            this.Controls.SetChildIndex(this.ordernumberlabel, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.ContinueButton, 0);
            this.Controls.SetChildIndex(this.ReverseFilmButton, 0);
            this.Controls.SetChildIndex(this.ForwardFilmButton, 0);
            this.Controls.SetChildIndex(this.PauseFilmButton, 0);
            this.Controls.SetChildIndex(this.DeleteOrderButton, 0);
            this.Controls.SetChildIndex(this.lblDone, 0);
            this.Controls.SetChildIndex(this.lblDelete, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.lblAdvanceFilm, 0);
            this.Controls.SetChildIndex(this.lblReverseFilm, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.StatusUpdateLabel, 0);
            this.Controls.SetChildIndex(this.verticalline, 0);
            this.Controls.SetChildIndex(this.RetryOrderButton, 0);
            this.Controls.SetChildIndex(this.lblRetry, 0);
            this.Controls.SetChildIndex(this.InstructionTitleText, 0);
            this.Controls.SetChildIndex(this.txtTotalScanned, 0);
            this.Controls.SetChildIndex(this.lblNumScanned, 0);
            this.Controls.SetChildIndex(this.txtTotalAccepted, 0);
            this.Controls.SetChildIndex(this.lblNumAccepted, 0);
            this.Controls.SetChildIndex(this.ibMoviePlatform, 0);
            this.Controls.SetChildIndex(this.StillImgBox, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Called When KioskView Is Activated
        /// </summary>
        public virtual new void KioskViewActivated()
        {
            // disable the Scanner Tab
            ScannerTabEnabled = false;

            // Reset before subscribing so that an early update carrying "None" falls back to the
            // initializing text instead of a key left over from a previous visit.
            _instructionskey = "FormScanFilm.Initializing";
            // These subscriptions must be matched one for one in KioskViewRemoved; otherwise the
            // controller would keep calling into a form that is no longer shown.
            this.MyController.StatusUpdate += new StatusUpdateHandler(this.StatusUpdate);
            this.MyController.ProcessNavigation += new ProcessNavigationHandler(newNav);
            this.MyController.SetScanMode(true);
            this.MyController.EnteringForm();

            // The label and button refresh runs after the controller has entered the form, so it
            // reflects the state the controller has just set up.
            ViewActivated();
            UpdateOrderLabel();
            UpdateButtonStatus();
        }

        /// <summary>
        /// Marshals navigation requests onto the form's thread. A call from another thread posts
        /// this same method back asynchronously, so ProcessNavigationCallInUIThread only ever runs
        /// on the UI thread.
        /// </summary>
        private void newNav(String destination)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ProcessNavigationHandler(newNav), new object[] { destination});

            }
            else
                this.MyController.ProcessNavigationCallInUIThread(destination);
        }
        /// <summary>
        /// Called When KioskView Is Removed
        /// </summary>
        public virtual new void KioskViewRemoved()
        {
            // release link
            this.MyController.StatusUpdate -= new StatusUpdateHandler(this.StatusUpdate);
            // Removing through a new delegate works because delegates compare equal when their
            // target and method match.
            this.MyController.ProcessNavigation -= new ProcessNavigationHandler(newNav);

            // Clears any error or warning indicator set by UpdateButtonStatus so it does not
            // outlive this screen.
            if (GetFrontMostForm() != null) { GetFrontMostForm().UpdateOrderEntryTabErrorIndicator(false, false); }

            // enable the Scanner Tab
            ScannerTabEnabled = true;
        }
        private void ContinueButton_Click(object sender, EventArgs e)
        {
            // The controller decides where to go next; the form only forwards the press.
            this.MyController.ThinkAndNavigate();

        }
        /// Propogated update of all buttons, etc. based on incoming information.
        protected virtual void StatusUpdate(string DatabaseKey, int TotalScanned)
        {
            // Like newNav, this re-posts itself to the UI thread with the same arguments before
            // any control is touched.
            if (InvokeRequired)
            {
                BeginInvoke(new StatusUpdateHandler(StatusUpdate), new object[] { DatabaseKey, TotalScanned});
            }
            else
            {
                UpdateButtonStatus();

                // "None" means the update carries no new instruction.
                if (DatabaseKey != "None")
                {
                    _instructionskey = DatabaseKey;
                }

                // The disclaimer is appended only when all of these hold. For example, with scan
                // mode on, Done shown but not yet enabled, state "IDLE" and TotalScanned 3, the
                // label gets the instruction text, a blank line and the disclaimer. Once
                // TotalScanned is 0 or the state is "SCANNING", the plain instruction key is used.
                if (this.MyController.GetScanMode() && this.MyController.ShowDoneScanning() && !this.MyController.EnableDoneScanningKey() && this.MyController.StateString() != "SCANNING" && TotalScanned > 0)
                {
                    // Here the label is given already resolved text rather than a key, because the
                    // two strings have to be joined first.
                    string doneMessage = _mm.GetTextString(_instructionskey) + "\n\n" + _mm.GetTextString("FormScanFilm.DoneDisclaimer");
                    StatusUpdateLabel.TextDatabaseKey = doneMessage;

                }
                else
                {
                    StatusUpdateLabel.TextDatabaseKey = _instructionskey;
                }

                // The count is shown as plain digits; the designer placeholder is replaced on the
                // first update.
                txtTotalScanned.TextDatabaseKey = TotalScanned.ToString();

            }
        }
        private void ReverseFilmButton_Click(object sender, EventArgs e)
        {
            this.MyController.ReverseFilm();
        }

        private void PauseFilmButton_Click(object sender, EventArgs e)
        {
            this.MyController.PauseFilm();
        }

        private void ForwardFilmButton_Click(object sender, EventArgs e)
        {
            this.MyController.ForwardFilm();
        }

        private void DeleteOrderButton_Click(object sender, EventArgs e)
        {
            KioskMessageBox dialogBox = new KioskMessageBox();
            dialogBox.TextColor = Color.FromArgb(72,72,72);
            // Labels and buttons are matched by position, so index 0 is the No button.
            dialogBox.LabelDatabaseKeys = "FormManageOrders.lblNoDelete,FormManageOrders.lblYesDelete";
            dialogBox.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
            dialogBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialogBox.MessageDatabaseKey = "FormManageOrders.msgConfirmDelete";
            dialogBox.TopMost = true;
            // ShowDialog blocks until the dialog closes. A result of index 0 returns without
            // cancelling, and any other index cancels the order.
            dialogBox.ShowDialog();
            if (dialogBox.ButtonPressed == 0)
            {
                return;
            }
                this.MyController.CancelOrder();

        }
        protected virtual void RetryOrderButton_Click(object sender, EventArgs e)
        {
            this.MyController.RetryOrder();
        }

        /// <summary>
        /// Refreshes the order number on every invalidation so the label follows the controller's
        /// current order ID.
        /// </summary>
        protected override void OnInvalidated(System.Windows.Forms.InvalidateEventArgs e)
        {
            UpdateOrderLabel();
            base.OnInvalidated(e);
        }

        /// <summary>
        /// Call when ScanMode changed to update button status
        /// </summary>
        private void UpdateButtonStatus()
        {
            // Each enable and visibility flag is read from the controller on every refresh; the
            // form keeps none of them itself.
            ContinueButton.Enabled = this.MyController.EnableDoneScanningKey();
            RetryOrderButton.Enabled = this.MyController.EnableRetryOrderKey();
            DeleteOrderButton.Enabled = this.MyController.EnableDeleteOrderKey();
            ForwardFilmButton.Enabled = this.MyController.EnableFilmMovementKeys();
            ReverseFilmButton.Enabled = this.MyController.EnableFilmMovementKeys();
            this.PauseFilmButton.Enabled = this.MyController.EnableStopFilmKey();

            ContinueButton.Visible = this.MyController.ShowDoneScanning();
            lblNumScanned.Visible = this.MyController.ShowNumScanned();
            txtTotalScanned.Visible = this.MyController.ShowNumScanned();
            lblDone.Visible = this.MyController.ShowDoneScanning();
            verticalline.Visible = this.MyController.ShowDoneScanning();

            // The title key is built from the controller state. For example, "SCANNING" gives
            // "FormScanFilm.ScanState.SCANNING", and the designer default is the PREP key.
            InstructionTitleText.TextDatabaseKey = "FormScanFilm.ScanState." + this.MyController.StateString();

            // "Error" sets both indicator flags, "Warning" sets only the second, and "None" clears
            // both. Any other string leaves the indicator as it was.
            string tabIndicator = this.MyController.TabIndictor();
            switch (tabIndicator)
            {
                case "Error": // Error
                    if (GetFrontMostForm() != null) { GetFrontMostForm().UpdateOrderEntryTabErrorIndicator(true, true); }
                    break;
                case "Warning": // Warning
                    if (GetFrontMostForm() != null) { GetFrontMostForm().UpdateOrderEntryTabErrorIndicator(false, true); }
                    break;
                case "None": // Good
                    if (GetFrontMostForm() != null) { GetFrontMostForm().UpdateOrderEntryTabErrorIndicator(false, false); }
                    break;
                default:
                    break;
            }

            // Exceptions from media handling are swallowed so that a refresh never fails the
            // status update or activation that called it.
            try
            {
                // Depending on state, show current movie, image, or nothing.
                string state = this.MyController.VideoDatabaseKey();
                string image = this.MyController.ImageDatabaseKey();

                // With no video key, the media element is dropped and the host hidden. A non-empty
                // image key then shows the still image on top; an empty one hides it too.
                if (state.Length == 0)
                {

                    if (state.Length == 0 && elementHost != null)
                    {
                        mediaElement = null;
                        elementHost.Child = null;
                        elementHost.Visible = false;
                    }
                    if (image.Length == 0)
                    {
                        StillImgBox.Visible = false;
                    }
                    else
                    {
                        StillImgBox.DatabaseKey = image;
                        StillImgBox.Visible = true;
                        StillImgBox.BringToFront();
                    }
                }
                else
                {
                    // The video key is replaced by the media file name before it is handed to the
                    // element.
                    state = _mm.GetMultiMedia(state);
                    if (mediaElement == null)
                    {
                        mediaElement = new RpMediaElement();
                    }

                    mediaElement.FileName = state;
                    // The element is sized to the host each time, so a resized host is followed on
                    // the next refresh.
                    mediaElement.Width = elementHost.Width;
                    mediaElement.Height = elementHost.Height;
                    elementHost.Child = mediaElement;
                    //Reordering the elements to fix overlapping issue.
                    elementHost.BringToFront();
                    elementHost.Visible = true;

                    // Play is called on every refresh while a video key is present.
                    mediaElement.Play();
                }
            }

            catch (System.Exception)
            {
                // Possible to fail if the element was closing as we went to play
            }
        }

        /// <summary>
        /// Substitutes the controller's order ID into the order-number text. Without a controller,
        /// the label shows the raw key.
        /// </summary>
        private void UpdateOrderLabel()
        {
            if (MyController != null)
            {
                string [] arg = new string [1];
                arg[0] = MyController.OrderID();
                if (arg.Length != 0)
                    ordernumberlabel.DatabaseKey = _mm.GetTextStringSubst("FormScanFilm.OrderNumber", arg);
            }
            else
            {
                ordernumberlabel.DatabaseKey = "FormScanFilm.OrderNumber";
            }

        }
        #region Dispose WPF objects
        /// <summary>
        /// Tears down the WPF host: it detaches the child's SizeChanged handler, clears the child,
        /// disposes the host, clears its parent and nulls the field. Because the field ends up
        /// null, a second call does nothing.
        /// </summary>
        private void DisposeElementHostControls()
        {
            try
            {
                // Dispose ElementHost
                // Need to remove the event first
                if (elementHost != null)
                {
                    System.Windows.FrameworkElement fe = elementHost.Child as System.Windows.FrameworkElement;
                    if (fe != null)
                    {
                        // Binds by name to the host's instance method so that the same handler can
                        // be removed from the child. CreateDelegate throws if no method of that
                        // name exists, and the catch below logs it.
                        System.Windows.SizeChangedEventHandler sizechangehandler = (System.Windows.SizeChangedEventHandler)System.Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        fe.SizeChanged -= sizechangehandler;
                    }

                    elementHost.Child = null;

                    // Dispose ElementHost
                    elementHost.Dispose();

                    // Need to also dispose its Parent from within C# code per WPF/Winforms Interop docs
                    elementHost.Parent = null;
                    elementHost = null;
                }

            }
            catch(Exception ex)
            {
                // Failures during teardown are logged with their message and not rethrown, so
                // Dispose still reaches base.Dispose.
                LoggingHelper logObj = new LoggingHelper("FormScanFilm");
                logObj.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }
        #endregion

    }
}
