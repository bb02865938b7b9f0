/*
 * Drives a kiosk screen where the customer fills the picture holes of a bordered composition.
 * Thumbnails appear in a paged strip of image cells, and the chosen layout is previewed in a large
 * viewer. Touching a cell puts its image into the active hole. Touching the viewer selects a hole,
 * and the customer can then edit or replace its picture. The controller does the rendering and
 * raises ThumbnailReady, PreviewStart and PreviewReady, possibly off the UI thread; the handlers
 * marshal back to the UI thread and ignore calls once _formActive is false. KioskViewActivated
 * wires the handlers, the cells and the please-wait labels, and LeavingForm tears them down again.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

using Velneto.PM.GUIComponents;

using static Velneto.RetailPlatform.Config.UserModeSettings;

#endregion

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// FormBorderCompositionPictureBorderXL.
	/// </summary>
	[CLSCompliant(false)]
    public class FormBorderCompositionPictureBorderXL : KioskEditFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IEditPicturePanel
	{
        #region Attributes

        /// <summary>
        /// Created in the constructor and used to log warnings from the controller callbacks, which
        /// catch their exceptions rather than rethrow them.
        /// </summary>
        LoggingHelper _logger;

        /// <summary>
        /// Each of these accessors casts Controller with "as", so each returns null when the
        /// controller lacks that interface; only SetVideoMode checks for that before use.
        /// </summary>
        private FormBorderCompositionPictureBorder.IController MyController
        {
            get { return Controller as FormBorderCompositionPictureBorder.IController; }
        }
        private FormBorderCompositionPictureBorder.IController2 MyController2
        {
            get { return Controller as FormBorderCompositionPictureBorder.IController2; }
        }
        private FormBorderCompositionPictureBorder.IController3 MyController3
        {
            get { return Controller as FormBorderCompositionPictureBorder.IController3; }
        }
        private FormBorderCompositionEditPanel.IController EditController
        {
            get { return Controller as FormBorderCompositionEditPanel.IController; }
        }
		
		// Current cell display page
		private int _page = -1;
        /// <summary>
        /// Absolute index of the first image on the shown page, set by ShowPage to page times cells
        /// per page; KioskViewActivated then overwrites it with the controller's initial display
        /// index.
        /// </summary>
        protected int _initialImage;

        //Used to track if this form is active or not.
        protected bool _formActive = false;
		
		// Position text used in retailing.txt database (mapping - FormBatchSelectTN.ScrollPosition=From {0} to {1} of {2})
		private string _positionText;

        //The current orientation of the form image cells.
        private OrientationEnum _currentFormOrientation = OrientationEnum.Landscape;

        //The number of image cells expecting to be shown on the form page
        private int _visibleImageCells = 10;

        // Edit panel dialog
		private FormEditPicturePanelXL _editPanelDlg;

        // Timer variables
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer;
        /// <summary>
        /// Drives the blinking of the per-hole "please wait" labels; it is created lazily by its
        /// property getter and stopped and disposed by setting the property to null.
        /// </summary>
        private System.Windows.Forms.Timer _imageHolePleaseWaitFlashTimer;
        /// <summary>
        /// Hole indices whose please-wait label is blinking. The UI timer tick, PreviewReady,
        /// ActivateImageHolePleaseWait and LeavingForm all take a Monitor lock on this list before
        /// touching it.
        /// </summary>
        private ArrayList _activePleaseWaitLabels = new ArrayList();
        /// <summary>
        /// Holds one label per image hole of the current layout, indexed by hole number;
        /// LeavingForm disposes the labels and sets the array to null, and CreatePleaseWaitLabels
        /// rebuilds it.
        /// </summary>
        private TransparentLabel[] _imageHolePleaseWaitLabels; // set to size of ImageHoles
        /// <summary>
        /// Records the controller's active hole at the moment the edit panel was opened.
        /// </summary>
        private int _editActiveImageHole = -1;
        /// <summary>
        /// Shared on/off phase for all blinking hole labels, so labels added mid-cycle blink in
        /// step with the others.
        /// </summary>
        private bool _imageHolePleaseWaitVisible;

        /// <summary>
        /// Kept so the form holds the settings it was constructed with; the base constructor also
        /// receives them.
        /// </summary>
        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings _viewSettings;
        /// <summary>
        /// True while a hole is being edited; the click and touch handlers check this flag, and
        /// HandleAction, HandlePrevious and HandleStartOver refuse to act while it or the panel's
        /// IsEditing is set.
        /// </summary>
        private bool _editing = false;
        /// <summary>
        /// One-shot timer created on each activation; its first tick finishes activation after the
        /// message loop has run once.
        /// </summary>
        private Timer _delayActivateTimer = null;

        // since getting thumbnails is not thread safe, we pause the thread till future releases have a threadsafe call
        private bool _mustResumeThumbnailCaching;
        /// <summary>
        /// Guards the product arrow handlers against re-entry while a product change and its
        /// preview request are in progress.
        /// </summary>
        private bool _isChangingProduct = false;

        // Please wait dialog
        Velneto.PM.CommonForms.PleaseWaitDialogXL _pleaseWaitDlg;

        // for batch select support
        IBatchSelectionImageCell3[] _imageCells;
        /// <summary>
        /// Toggle mode restored on non-video cells by SetVideoMode; nothing in this class changes
        /// it from false.
        /// </summary>
        bool _toggleMode = false;

        // whether the user is currently editing the image
        bool _rendering = false;

        /// <summary>
        /// Designer component container; Dispose disposes it when it is not null.
        /// </summary>
        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx _trackBar;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel XofYLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer _imaViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPagePrevious;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel pleaseWaitLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel newSourceButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel editButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageNext;

		#endregion

		#region Construction, destruction
		
		/// <summary>
		/// Builds the designer controls first, because the event subscriptions, the image cells and
		/// the please-wait dialog all depend on them.
		/// </summary>
		public FormBorderCompositionPictureBorderXL(ViewSettings viewSettings) : base(viewSettings)
		{
			// This call is required by the Windows.Forms Form Designer.
			_viewSettings = viewSettings;

			InitializeComponent();
            // Subscribes both page arrows to the track bar's ImageChanged event; Dispose removes
            // these same subscriptions.
            _trackBar.ImageChanged += buttonPagePrevious.UnderlyingImageChangedHandler;
            _trackBar.ImageChanged += buttonPageNext.UnderlyingImageChangedHandler;

            _imaViewer.ImageChanged += XofYLabel.UnderlyingImageChangedHandler;

            // set up logging helper
            _logger = new LoggingHelper("FormBorderCompositionPictureBorder");

            // Cells are created once here and reused for every page; ShowPage only re-points their
            // CellIndex.
            _imageCells = CreateImageCells();

            // Create please wait dialog
            _pleaseWaitDlg = new Velneto.PM.CommonForms.PleaseWaitDialogXL();
            // The dialog is made here and shown during KioskViewActivated; if it is null by then,
            // KioskViewActivated creates it again.
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Common.PreparingPreview");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.Heading);
            }
		}
		
		/// <summary>
		/// Removes every subscription made in the constructor, the designer and KioskViewActivated,
		/// so that no controller callback or control event reaches a disposed form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // Detaches the controller and cell events first, before any child dialog is
                // disposed.
                UnHookAllEventHandlers();

                _trackBar.ImageChanged -= buttonPagePrevious.UnderlyingImageChangedHandler;
                _trackBar.ImageChanged -= buttonPageNext.UnderlyingImageChangedHandler;

                _imaViewer.ImageChanged -= XofYLabel.UnderlyingImageChangedHandler;

                _trackBar.ValueModified -= new EventHandler(trackBar_ValueModified);
				_trackBar.PositionTextNeeded -= new KioskTrackBarEx.StringRequest(trackBar_PositionTextNeeded);
				buttonPagePrevious.Click -= new EventHandler(buttonPageLeft_Click);
				buttonPagePrevious.AutoClick -= new EventHandler(buttonPageLeft_Click);
				buttonPageNext.Click -= new EventHandler(buttonPageRight_Click);
				buttonPageNext.AutoClick -= new EventHandler(buttonPageRight_Click);
                _imaViewer.MouseUp -= new MouseEventHandler(imaViewer_MouseUp);
                previousProductButton.Click -= new EventHandler(previousProductButton_Click);
                nextProductButton.Click -= new EventHandler(nextProductButton_Click);
                newSourceButton.Click -= new EventHandler(newSourceButton_Click);
                this.editButton.Click -= new EventHandler(buttonEdit_Click);

				// Dispose of please wait dialog
                if (_pleaseWaitDlg != null)
                {
                    // Hides the dialog before disposing it and clears the field, so a later
                    // activation will create a new one.
                    _pleaseWaitDlg.Visible = false;
                    _pleaseWaitDlg.Dispose();
                    _pleaseWaitDlg = null;
                }

				// Close and dispose edit panel
                if (_editPanelDlg != null)
                {
                    _editPanelDlg.Visible = false;
                    _editPanelDlg.Dispose();
                    _editPanelDlg = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
			// The base dispose runs for both the disposing and finalizing paths; only managed
			// cleanup is conditional.
			base.Dispose( disposing );
        }

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
            this.buttonPagePrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.XofYLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.nextProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.pleaseWaitLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.newSourceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.editButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // _trackBar
            // 
            this._trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this._trackBar.DrawBarToLength = true;
            this._trackBar.FireMouseEvents = false;
            this._trackBar.HideKnob = false;
            this._trackBar.IdentifierForControl = null;
            this._trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this._trackBar.LocalizedCoordsLanguage = "";
            this._trackBar.Location = new System.Drawing.Point(99, 1009);
            this._trackBar.Maximum = 100;
            this._trackBar.Minimum = 0;
            this._trackBar.Name = "_trackBar";
            this._trackBar.OverlapsPeers = true;
            this._trackBar.PositionTextBackgroundVisible = true;
            this._trackBar.PositionTextBorderVisible = true;
            this._trackBar.Size = new System.Drawing.Size(1282, 44);
            this._trackBar.StaticContentControl = true;
            this._trackBar.TabIndex = 7;
            this._trackBar.Value = 50;
            this._trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this._trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(this.trackBar_PositionTextNeeded);
            // 
            // buttonPagePrevious
            // 
            this.buttonPagePrevious.AutoClickEnabled = true;
            this.buttonPagePrevious.AutoClicksPerSecond = 10F;
            this.buttonPagePrevious.DatabaseKey = "Common.LongArrowPrev";
            this.buttonPagePrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.buttonPagePrevious.Hilighted = false;
            this.buttonPagePrevious.IdentifierForControl = null;
            this.buttonPagePrevious.Location = new System.Drawing.Point(49, 1009);
            this.buttonPagePrevious.Name = "buttonPagePrevious";
            this.buttonPagePrevious.SecureLogging = false;
            this.buttonPagePrevious.Size = new System.Drawing.Size(44, 44);
            this.buttonPagePrevious.StaticContentControl = true;
            this.buttonPagePrevious.TabIndex = 15;
            this.buttonPagePrevious.Text = "PagePrevious";
            this.buttonPagePrevious.TextAlignLocked = false;
            this.buttonPagePrevious.TextColorKey = null;
            this.buttonPagePrevious.TextDatabaseKey = null;
            this.buttonPagePrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.buttonPagePrevious.TextMargin = 0;
            this.buttonPagePrevious.TextOpacity = 255;
            this.buttonPagePrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.TextUseParentText = false;
            this.buttonPagePrevious.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.AutoClick += new System.EventHandler(this.buttonPageLeft_Click);
            this.buttonPagePrevious.Click += new System.EventHandler(this.buttonPageLeft_Click);
            // 
            // buttonPageNext
            // 
            this.buttonPageNext.AutoClickEnabled = true;
            this.buttonPageNext.AutoClicksPerSecond = 10F;
            this.buttonPageNext.DatabaseKey = "Common.LongArrowNext";
            this.buttonPageNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.buttonPageNext.Hilighted = false;
            this.buttonPageNext.IdentifierForControl = null;
            this.buttonPageNext.Location = new System.Drawing.Point(1387, 1009);
            this.buttonPageNext.Name = "buttonPageNext";
            this.buttonPageNext.SecureLogging = false;
            this.buttonPageNext.Size = new System.Drawing.Size(44, 44);
            this.buttonPageNext.StaticContentControl = true;
            this.buttonPageNext.TabIndex = 16;
            this.buttonPageNext.Text = "buttonPageNext";
            this.buttonPageNext.TextAlignLocked = false;
            this.buttonPageNext.TextColorKey = null;
            this.buttonPageNext.TextDatabaseKey = null;
            this.buttonPageNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.buttonPageNext.TextMargin = 0;
            this.buttonPageNext.TextOpacity = 255;
            this.buttonPageNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.TextUseParentText = false;
            this.buttonPageNext.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.AutoClick += new System.EventHandler(this.buttonPageRight_Click);
            this.buttonPageNext.Click += new System.EventHandler(this.buttonPageRight_Click);
            // 
            // _imaViewer
            // 
            this._imaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._imaViewer.ForeColor = System.Drawing.Color.White;
            this._imaViewer.Location = new System.Drawing.Point(401, 134);
            this._imaViewer.LookupForeAndBackColors = false;
            this._imaViewer.Name = "_imaViewer";
            this._imaViewer.Size = new System.Drawing.Size(680, 680);
            this._imaViewer.TabIndex = 17;
            this._imaViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
            // 
            // XofYLabel
            // 
            this.XofYLabel.DatabaseKey = null;
            this.XofYLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.XofYLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.XofYLabel.ForeColor = System.Drawing.Color.White;
            this.XofYLabel.IdentifierForControl = null;
            this.XofYLabel.Location = new System.Drawing.Point(268, 98);
            this.XofYLabel.Name = "XofYLabel";
            this.XofYLabel.Size = new System.Drawing.Size(1040, 31);
            this.XofYLabel.StaticContentControl = true;
            this.XofYLabel.TabIndex = 85;
            this.XofYLabel.Text = "X of Y";
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.XofYLabel.TextAlignLocked = false;
            this.XofYLabel.TextColorKey = null;
            this.XofYLabel.TextDatabaseKey = null;
            this.XofYLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.XofYLabel.TextMargin = 0;
            this.XofYLabel.TextOpacity = 255;
            this.XofYLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.XofYLabel.TextUseParentText = true;
            this.XofYLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousProductButton
            // 
            this.previousProductButton.DatabaseKey = "Common.LongArrowPrev";
            this.previousProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new System.Drawing.Point(49, 452);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.SecureLogging = false;
            this.previousProductButton.Size = new System.Drawing.Size(44, 44);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 63;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = 255;
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new System.EventHandler(this.previousProductButton_Click);
            // 
            // nextProductButton
            // 
            this.nextProductButton.DatabaseKey = "Common.LongArrowNext";
            this.nextProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new System.Drawing.Point(1387, 452);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.SecureLogging = false;
            this.nextProductButton.Size = new System.Drawing.Size(44, 44);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 64;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = 255;
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new System.EventHandler(this.nextProductButton_Click);
            // 
            // pleaseWaitLbl
            // 
            this.pleaseWaitLbl.DatabaseKey = "Common.PreparingPreview";
            this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Informative;
            this.pleaseWaitLbl.ForeColor = System.Drawing.Color.White;
            this.pleaseWaitLbl.IdentifierForControl = null;
            this.pleaseWaitLbl.Location = new System.Drawing.Point(462, 308);
            this.pleaseWaitLbl.Name = "pleaseWaitLbl";
            this.pleaseWaitLbl.Size = new System.Drawing.Size(571, 360);
            this.pleaseWaitLbl.StaticContentControl = true;
            this.pleaseWaitLbl.TabIndex = 86;
            this.pleaseWaitLbl.Text = "transparentLabel1";
            this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pleaseWaitLbl.TextAlignLocked = false;
            this.pleaseWaitLbl.TextColorKey = "";
            this.pleaseWaitLbl.TextDatabaseKey = "Common.PreparingPreview";
            this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Informative;
            this.pleaseWaitLbl.TextMargin = 0;
            this.pleaseWaitLbl.TextOpacity = 255;
            this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.TextUseParentText = true;
            this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.Visible = false;
            // 
            // newSourceButton
            // 
            this.newSourceButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.newSourceButton.Checked = false;
            this.newSourceButton.DatabaseKey = "EditPanel.GetMorePictures";
            this.newSourceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.newSourceButton.Hilighted = false;
            this.newSourceButton.IdentifierForControl = null;
            this.newSourceButton.Location = new System.Drawing.Point(1706, 260);
            this.newSourceButton.Name = "newSourceButton";
            this.newSourceButton.SecureLogging = false;
            this.newSourceButton.Size = new System.Drawing.Size(186, 159);
            this.newSourceButton.StaticContentControl = true;
            this.newSourceButton.TabIndex = 94;
            this.newSourceButton.Text = "newSourceButton";
            this.newSourceButton.TextAlignLocked = false;
            this.newSourceButton.TextColorKey = "Form.SmallButtonLabel";
            this.newSourceButton.TextDatabaseKey = "EditPanel.GetMorePictures";
            this.newSourceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.newSourceButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.newSourceButton.TextMargin = 0;
            this.newSourceButton.TextOpacity = 255;
            this.newSourceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.TextUseParentText = false;
            this.newSourceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.UseVisualStyleBackColor = true;
            this.newSourceButton.Click += new System.EventHandler(this.newSourceButton_Click);
            // 
            // editButton
            // 
            this.editButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.editButton.Checked = false;
            this.editButton.DatabaseKey = "Edit.EditPicture";
            this.editButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.editButton.Hilighted = false;
            this.editButton.IdentifierForControl = null;
            this.editButton.Location = new System.Drawing.Point(1512, 260);
            this.editButton.Name = "editButton";
            this.editButton.SecureLogging = false;
            this.editButton.Size = new System.Drawing.Size(186, 159);
            this.editButton.StaticContentControl = true;
            this.editButton.TabIndex = 93;
            this.editButton.Text = "editButton";
            this.editButton.TextAlignLocked = false;
            this.editButton.TextColorKey = "Form.SmallButtonLabel";
            this.editButton.TextDatabaseKey = "FormBorderComposition.edit";
            this.editButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.editButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editButton.TextMargin = 0;
            this.editButton.TextOpacity = 255;
            this.editButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editButton.TextUseParentText = false;
            this.editButton.Trimming = System.Drawing.StringTrimming.Word;
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // FormBorderCompositionPictureBorderXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.buttonPageNext);
            this.Controls.Add(this.buttonPagePrevious);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.newSourceButton);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.pleaseWaitLbl);
            this.Controls.Add(this.XofYLabel);
            this.Controls.Add(this._trackBar);
            this.Controls.Add(this.previousProductButton);
            this.Controls.Add(this._imaViewer);
            this.MessageTextKey = "FormBorderComposition.Message";
            this.Name = "FormBorderCompositionPictureBorderXL";
            this.ShowInTaskbar = false;
            this.Text = "FormBorderCompositionPictureBorder";
            this.Controls.SetChildIndex(this._imaViewer, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this._trackBar, 0);
            this.Controls.SetChildIndex(this.XofYLabel, 0);
            this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
            this.Controls.SetChildIndex(this.editButton, 0);
            this.Controls.SetChildIndex(this.newSourceButton, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this.buttonPagePrevious, 0);
            this.Controls.SetChildIndex(this.buttonPageNext, 0);
            this.ResumeLayout(false);

        }
		#endregion

        #region Show and hide events

        /// <summary>
        /// Runs each time the view becomes active. It shows a please-wait dialog and validates that
        /// there are images, or else leaves through NoImagesFound. It then lays out the form,
        /// subscribes to the controller events, shows the page holding the initial image, builds
        /// the hole labels and starts a 100 ms timer. The preview request and the audio happen
        /// later, in _delayActivateTimer_Tick.
        /// </summary>
        public override void KioskViewActivated()
        {
            _logger.LogInfo("KioskViewActivated - Entering");
            base.Interval = 3000;
            StartCheckingForMediaGone();

            // now create the dlg if need be.
            if (_pleaseWaitDlg == null)
            {
                // The dialog may have been disposed and nulled by Dispose, so it is recreated on
                // demand.
                _pleaseWaitDlg = new Velneto.PM.CommonForms.PleaseWaitDialogXL();
            }

            // Show please wait dialog
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Common.PreparingPreview");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.Heading);
                // Owning the dialog to this form and forcing Update paints it immediately, before
                // the slower setup below blocks the UI thread.
                _pleaseWaitDlg.Owner = this;
                _pleaseWaitDlg.Visible = true;
                _pleaseWaitDlg.BringToFront();
                _pleaseWaitDlg.Update();
            }

            // Set before the controller is told about entry so that callbacks raised during setup
            // are not discarded by the _formActive checks.
            _formActive = true;

            _editing = false;
            // The viewer stays hidden until MyController_PreviewReady assigns the first preview.
            _imaViewer.Visible = false;

            // Must precede the source and thumbnail counts below, which are read from the
            // controller afterwards.
            this.MyController.EnteringForm();

            // Make sure items are still in the media manager
            if (MyController.NumberOfSources < 1 &&
                MyController.NumberOfThumbnails < 1)
            {
                // Hide please wait
                if (_pleaseWaitDlg != null)
                {
                    // The blocking message box below must not sit behind the please-wait dialog.
                    _pleaseWaitDlg.Visible = false;
                }

                _logger.LogWarn("BatchInformation contains no valid images - backing up");
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL noImagesFoundDialog
                    = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
                noImagesFoundDialog.TextColor = System.Drawing.Color.White;
                noImagesFoundDialog.LabelDatabaseKeys = "Common.OK";
                noImagesFoundDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                noImagesFoundDialog.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                noImagesFoundDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                noImagesFoundDialog.ShowDialog();

                // Cannot do a HandlePrevious here as the last form is not quite shut down yet.  We need to give
                // the control back to the Windows message loop before calling the change device and backing up.
                BeginInvoke( new NoImagesFoundDelegate(NoImagesFound) );

                return;
            }

            // The message may need to be changed
            if (MyController.NeedText && !MyController.textEditInChain)
            {
                MessageTextKey = "FormBorderComposition.AddTextMessage";
            }
            else
            {
                MessageTextKey = "FormBorderComposition.Message";
            }

            // Repositions every cell in its row and makes every cell visible; ShowPage later hides
            // the cells beyond the image count.
            SetupFormForLandscapeProduct();

            if (MyController.HasCreativeSet)
            {
                SetupFormForProductsSet();
            }
            else
            {
                SetupFormForSingleCreative();
            }

            UpdateProductNavigationGUI();

            // Tells the controller the thumbnail size bound (105 by default), the page size (10
            // cells) and the preview size (the viewer's 680 by 680), before any page is requested.
            MyController.ThumbnailSize = MaximumImageDimension;
            MyController.PageSize = _visibleImageCells;
			MyController.PreviewSize = new Size(_imaViewer.Width, _imaViewer.Height);

            // Each subscription is removed before it is added, so repeated activations leave
            // exactly one handler per event.
            MyController.ThumbnailReady -= new FormBorderCompositionPictureBorder.ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.ThumbnailReady += new FormBorderCompositionPictureBorder.ThumbNailReadyHandler(MyController_ThumbnailReady);

            MyController.PreviewReady -= new FormBorderCompositionPictureBorder.PreviewReadyHandler(MyController_PreviewReady);
			MyController.PreviewReady += new FormBorderCompositionPictureBorder.PreviewReadyHandler(MyController_PreviewReady);

            MyController.PreviewStart -= new FormBorderCompositionPictureBorder.PreviewStartHandler(MyController_PreviewStart);
            MyController.PreviewStart += new FormBorderCompositionPictureBorder.PreviewStartHandler(MyController_PreviewStart);

            MyController.EditingDoneEvent -= new FormBorderCompositionPictureBorder.EditingDoneHandler(MyController_EditingDone);
            MyController.EditingDoneEvent += new FormBorderCompositionPictureBorder.EditingDoneHandler(MyController_EditingDone);

            MyController.NavigatingToEditEvent -= new FormBorderCompositionPictureBorder.NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            MyController.NavigatingToEditEvent += new FormBorderCompositionPictureBorder.NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            EditController.ZoomPanPropertiesReady -= new FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler(MyController_ZoomPanPropertiesReady);
            EditController.ZoomPanPropertiesReady += new FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler(MyController_ZoomPanPropertiesReady);

            // Setup image cells
            // it's important to make sure the event handlers aren't already there
            UnHookImageCellEvents();
            HookUpImageCellEvents();

            // The page is the initial index divided by cells per page; for example index 27 with
            // 10 cells gives page 2, and ForceShowPage redraws it even if _page already equals 2.
            int currentImage = MyController3.InitialDisplayImageIndex;
            ForceShowPage(currentImage / _visibleImageCells);

            _initialImage = currentImage;

            // Create edit panel dialog if it does not exist
            if (_editPanelDlg == null)
            {
                // The edit panel is created once with the five names in _buttonArray and is reused
                // on later activations.
                ArrayList buttonNames = new ArrayList(_buttonArray.Length);
                foreach (string s in _buttonArray)
                    buttonNames.Add(s);
                _editPanelDlg = new FormEditPicturePanelXL(this, buttonNames);
            }

            // The getter creates and enables the timer on first use; Start has no further effect
            // on an already running timer.
            ImageHolePleaseWaitFlashTimer.Start();

            // just in case - for instance, navigation back going through edit panel stuff
            _activePleaseWaitLabels.Clear();
            // The labels are rebuilt every activation because LeavingForm disposes them and sets
            // the array to null, and they must exist before PreviewStart calls
            // ActivateImageHolePleaseWait.
            CreatePleaseWaitLabels();

            // Restores the editing flag when the view is re-entered while the panel still reports
            // an edit in progress.
            _editing = _editPanelDlg.IsEditing;

            // verify over on next update - allows caching thread to start working
            _delayActivateTimer = new Timer();
            // The first tick hides the dialog and issues the preview request, giving the thumbnail
            // caching work a chance to start first.
            this._delayActivateTimer.Tick += new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Interval = 100;
            _delayActivateTimer.Start();
        }

        /// <summary> Show specified cell page, ignoring current page index </summary>
        private void ForceShowPage( int page )
        {
            // Resetting _page defeats ShowPage's "same page" early return, so the cells are
            // refreshed even when the page number has not changed.
            _page = -1;
            ShowPage( page );
        }

        /// <summary> Show specified cell page </summary>
        /// <param name="page">Page to show</param>
        private void ShowPage( int page )
        {
            // Nothing to do if no changes required
            if( _page == page ) return;
            
            // Assigned before the cells are updated because MyController_ThumbnailReady uses _page
            // to map absolute indices onto cells.
            _page = page;

            // Make sure previously cached data is updated.
            _initialImage = _page * _visibleImageCells;

            // Disable buttonLeft and buttonRight if last page is same as current 
            // page.  LastPage is set to 0 if no images are loaded.  This is
            // a hack to disable edit and auto enhance buttons.
            bool enabelMoveButtons = LastPage != 0;
            // LastPage is -1 when there are no thumbnails and 0 when they fit on one page; both
            // cases disable the arrows and the track bar.
            if (LastPage < 0)
                enabelMoveButtons = false;
            buttonPageNext.Enabled = enabelMoveButtons;
            buttonPagePrevious.Enabled = enabelMoveButtons;

            // Update track bar settings
            if( enabelMoveButtons )
            {
                _trackBar.Minimum = 0;
                // The track bar value is the page number, so its range is 0 to LastPage.
                _trackBar.Maximum = LastPage;
                _trackBar.Value = page;
                _trackBar.Enabled = true;
            }
            else // disable track bar
            {
                _trackBar.Enabled = false;
            }

            // Update the cells
            int numImages  = MyController.NumberOfThumbnails;
            // Cell i shows absolute image page times 10 plus i; for example page 2, cell 3 shows
            // image 23. Cells at or past the thumbnail count are hidden. Every picture is hidden
            // until ThumbnailReady supplies it.
            for( int i=0; i < _visibleImageCells; i++ )
            {
                IBatchSelectionImageCell3 cell = this.ImageCell[i];
                cell.PleaseWaitVisible = false;
                cell.Selectable = true;
                cell.CellIndex = _page * _visibleImageCells + i;
                // The thumbnail ID is requested for every cell index, including cells that are
                // about to be hidden.
                cell.AlternateProductText = MyController.GetThumbnailID(cell.CellIndex);

                // don't show the cell if there aren't enough images
                cell.Visible = cell.CellIndex < numImages;
                cell.Expanded = false;
                cell.PictureVisible = false;
                if (cell.Visible)
                {
                    cell.Quantity = MyController.GetThumbnailQuantity (cell.CellIndex);
                }

                // this must be after all quantity related calls
                this.SetVideoMode(cell);
                cell.Update();
            }

			// Notifies the controller of the new page, presumably so it can produce this page's
			// thumbnails, which come back through ThumbnailReady.
			MyController.PageChanged(page);

            // Update form
            this.Update();

            // Start the first please wait message flashing
            PleaseWaitNextCell();

        }

        // lastpage CAN be 0.
        // if it's less than 0, there are no pages available.
        private int LastPage 
		{ 
			// Uses ceiling division minus one. With 23 thumbnails and 10 cells: 23/10 is 2; 23
			// exceeds 20, so 3; the result is 2. With 20 thumbnails: 20/10 is 2; 20 does not
			// exceed 20; the result is 1. With 0 thumbnails the result is -1.
			get 
			{ 
				int imageCount = MyController.NumberOfThumbnails;
                int lastPage = imageCount / _visibleImageCells;
                if (imageCount > lastPage* _visibleImageCells)
				{
					lastPage++;
				}
				return lastPage - 1;
			}
		}

        /// <summary>
        /// Only clears the active flag and stops the media checks. Unhooking the events and
        /// disposing the labels is done by LeavingForm on the navigation paths that call it.
        /// </summary>
        public override void KioskViewRemoved()
        {
            _formActive = false;
            StopCheckingForMediaGone();
        }

        #endregion

        #region Action Panel

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }
        public string ActionTextKey
        {
            get
            {
                // Matches the message choice in KioskViewActivated, so the action button reads
                // "add text" exactly when the screen message asks for text.
                if( MyController.NeedText && !MyController.textEditInChain )
                {
                    return "Edit.AddText";
                }

                return "Common.Done";
            }
        }

        #endregion

		#region Base overrides

        protected override bool VerifyStartOver()
        {
            // Cleanup runs only when the base confirms that the user is actually starting over.
            bool leaving = base.VerifyStartOver();
            if (leaving)
			{
				LeavingForm();
			}
            return leaving;
        }

        protected override bool VerifyPrevious()
        {
            // Returns true only when the user presses the second button of the discard warning;
            // any other result keeps the user on this form.
            bool leaving = ShowDiscardChangesWarning();
            if (leaving)
			{
                StopCheckingForMediaGone();
				LeavingForm();
			}
            return leaving;
        }

        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Finishes the composition only when every hole has an image. Otherwise it shows the
        /// fill-holes alert, moves the controller to the next empty hole, and refreshes the preview
        /// and the product arrows so the user sees that hole.
        /// </summary>
        public override void HandleAction()
        {
            // prevent handling when not permitted to do so
            if (this._editing || _editPanelDlg.IsEditing)
            {
                return;
            }

            if (this.MyController.AllImageHolesFilled)
            {
                // LeavingForm runs before the base action, so the callbacks are already detached
                // when navigation starts.
                this.LeavingForm();
                base.HandleAction();
            }
            else
            {
                // alert need for filling holes
                this.ShowFillHolesDialog();

                // go to that hole
                this.MyController.SetNextEmptyHole();
                this.MyController.NeedPreviewImage();
                this.UpdateProductNavigationGUI();
            }
        }

        /// <summary>
        /// Blocked during editing so the edit panel is not left orphaned over a form that is
        /// navigating away.
        /// </summary>
        public override void HandlePrevious()
        {
            // prevent handling when not permitted to do so
            if (this._editing || _editPanelDlg.IsEditing)
            {
                return;
            }
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            // prevent handling when not permitted to do so
            if (this._editing || _editPanelDlg.IsEditing)
            {
                return false;
            }

            return base.HandleStartOver();
        }

        #endregion

		#region Events

        /// <summary>
        /// Hides and repaints every cell before leaving, so stale thumbnails are not visible while
        /// the controller switches to a new picture source.
        /// </summary>
        private void newSourceButton_Click(object sender, EventArgs e)
        {
            if (this._editing || _editPanelDlg.IsEditing)
            {
                return;
            }

            for (int i = 0; i < ImageCellCount; i++)
            {
                IBatchSelectionImageCell cell = ImageCell[i];
                cell.Visible = false;
                cell.PictureVisible = false;
                cell.Update();
            }

            this.LeavingForm();
            this.MyController.ChangeDevice();
        }

        /// <summary>
        /// Steps to the previous product of a creative set. When the controller refuses the move,
        /// the guard flag is cleared and nothing else changes.
        /// </summary>
        private void previousProductButton_Click(object sender, EventArgs e)
        {
            if (this._editing || _editPanelDlg.IsEditing)
            {
                return;
            }

            if (this._isChangingProduct)
            {
                return;
            }

            this._isChangingProduct = true;

            // Move to the previous image
            if (!MyController.PreviousProduct())
            {
                _isChangingProduct = false;
                return;
            }

            // Label 0 is re-positioned because the new product's hole layout may place hole 0
            // elsewhere; the Graphics object is disposed by the using block.
            using (Graphics g = CreateGraphics())
            {
                this.PositionPleaseWaitLabel(g, 0);
            }
            MyController.NeedPreviewImage();

            this.UpdateProductNavigationGUI();

            _isChangingProduct = false;

		}

        /// <summary>
        /// Mirror of previousProductButton_Click for the next product, with the same re-entry guard
        /// and early exit.
        /// </summary>
        private void nextProductButton_Click(object sender, EventArgs e)
        {
            if (this._editing || _editPanelDlg.IsEditing)
            {
                return;
            }

            if (this._isChangingProduct)
            {
                return;
            }

            this._isChangingProduct = true;

            // Move to the next image
            if (!MyController.NextProduct())
            {
                _isChangingProduct = false;
                return;
            }

            using (Graphics g = CreateGraphics())
            {
                this.PositionPleaseWaitLabel(g, 0);
            }

            MyController.NeedPreviewImage();

            this.UpdateProductNavigationGUI();

            _isChangingProduct = false;
		}

        /// <summary>
        /// Maps the click to an image hole. The controller receives the click position and the
        /// viewer size, so it can scale into layout coordinates. An empty hole closes any open edit
        /// panel. A filled hole offers edit (result 0), replace (result 1) or cancel (any other
        /// result), in the button order of ShowEditReplaceDialog.
        /// </summary>
        private void imaViewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (this._editing)
                return;

            // Setup for ImageHoleSelected
            double x = e.X;
            double y = e.Y;
            // Active image hole that was active before a new hole was selected
            int activePreviousHole = MyController.ActiveImageHole;
            double viewWidth = (double)_imaViewer.Width;
            double viewHeight = (double)_imaViewer.Height;

			MyController.ImageHoleSelected(x, y, viewWidth, viewHeight);

			MyController.NeedPreviewImage();

            if (MyController.ActiveImageHoleEmpty)
            {
                if (_editPanelDlg != null && _editPanelDlg.Visible)
                {
                    // Hide edit panel
                    _editPanelDlg.Hide();
                    _editing = false;
                }
            }
            else
            {
                // Display dialog
                int result = this.ShowEditReplaceDialog();
                switch (result)
                {
                    case 0: // edit
                        _editing = true;
                        if (!MyController.HasCreativeSet)
                            MyController.NeedPreviewImage2(true);
                        ShowEditPanel();
                        break;
                    case 1: // replace
                        // Replacing empties the hole, after which the cell quantities are re-read
                        // so the strip shows the image as no longer used.
                        MyController.RemoveActiveImage();
                        UpdateThumbnailSelectedStatus();
                        this.Invalidate(true);
                        this.Update();
                        MyController.NeedPreviewImage();
                        break;
                    default:
                        // do nothing
                        break;
                }
            }
		}

        /// <summary> Image cell toucehd event handler. Currently only handles the selection mode</summary>
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            if (this._editing)
            {
                return;
            }

            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell == null)
            {
                return;
            }

            // For a still image, any expanded cell is collapsed first. If the active hole is
            // empty, the image goes in directly. Otherwise the user must confirm the replace
            // (button 0). Either path pauses thumbnail caching and stores the controller's answer,
            // so that MyController_PreviewReady can resume caching after the new preview arrives.
            if (!cell.VideoMode)
            {
                // older behavior for regular images
                this.CollapseAllCells(cell);
                if (MyController.ActiveImageHoleEmpty)
                {
                    // replace the image directly
                    FormBorderCompositionPictureBorder.IController2 controller2 = MyController as FormBorderCompositionPictureBorder.IController2;
                    if (controller2 != null)
                        _mustResumeThumbnailCaching = controller2.PauseThumbnailCaching();
                    // new select to open an image hole 
                    cell.Quantity = 1;
                    this.Invalidate(true);
                    this.Update();
                    MyController.ImageSelected(cell.CellIndex);
                    UpdateThumbnailSelectedStatus();
                    MyController.NeedPreviewImage2(true);
                    MyController.EditingDone();
                }
                else
                {
                    // Display dialog
                    int result = this.ShowReplaceDialog();
                    if (result == 0) // replace
                    {
                        FormBorderCompositionPictureBorder.IController2 controller2 = MyController as FormBorderCompositionPictureBorder.IController2;
                        if (controller2 != null)
                            _mustResumeThumbnailCaching = controller2.PauseThumbnailCaching();
                        MyController.RemoveActiveImage();
                        MyController.ImageSelected(cell.CellIndex);
                        UpdateThumbnailSelectedStatus();
                        this.Invalidate(true);
                        this.Update();
                        MyController.NeedPreviewImage2(true);
                    }
                }
            }
            else
            {
                // new mode for videos - first touch shows the minimized image and video glyph
                // second touch replaces the content with non-minimized image and
                // touching again removes the image.
                // To avoid overlaps, minimum numbers of cells are forced to go to
                // the non-minimized mode.
                if (!cell.Expanded)
                {
                    this.CollapseAllCells(cell);
                    cell.Expanded = true;
                }
                else
                {
                    this.CollapseAllCells(null);
                }
            }
        }

        /// <summary>
        /// Collapses every cell except the one passed; passing null collapses them all, since no
        /// cell equals null.
        /// </summary>
        protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            for (int i = 0; i < ImageCellCount; i++)
            {
                if (ImageCell[i] != cell)
                {
                    ImageCell[i].Expanded = false;
                }
            }
        }

        /// <summary>
        /// Forwards the cell's absolute index, not its position on the page, to the controller.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell != null)
            {
                MyController3.ExtractVideoThumbnailClicked(cell.CellIndex);
            }
        }

        /// <summary>
        /// The edit panel is opened only for a filled hole; for an empty one the fill-holes alert
        /// is shown instead.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (MyController.ActiveImageHoleEmpty)
            {
                this.ShowFillHolesDialog();
            }
            else
            {
                ShowEditPanel();
            }
        }

        private void buttonPageLeft_Click(object sender, EventArgs e)
        {
            if (this._editing)
                return;
            
            int page;
            // Paging wraps around: left from page 0 goes to LastPage. With one page, LastPage is 0
            // and ShowPage returns at once, since the page is unchanged.
            if( _page == 0 )
                page = LastPage;
            else
                page = _page - 1;
            ShowPage( page );
        }
        
		private void buttonPageRight_Click(object sender, EventArgs e)
		{
            if (this._editing)
                return;
            int page;
            // Right from LastPage wraps back to page 0.
            if( _page == LastPage )
                page = 0;
            else
                page = _page + 1;
            ShowPage( page );
        }

        // starts the image hole cycling thing.
       private void MyController_PreviewStart(int[] imageHoles)
        {
            // Raised when the controller begins rendering a preview, with the holes whose images
            // are being prepared. It marks the view busy and starts a blinking please-wait label
            // over each hole. ViewBusy stays set until MyController_PreviewReady clears it.
            try
            {
                if (imageHoles == null)
                    return;
                if (!_formActive)
                    return;

                // Invoke is synchronous, so the labels are active before the controller's render
                // proceeds.
                if (this.InvokeRequired)
                {
                    FormBorderCompositionPictureBorder.PreviewStartHandler cb =
                        new FormBorderCompositionPictureBorder.PreviewStartHandler(MyController_PreviewStart);
                    Invoke(cb, new object[] { imageHoles });
                    return;
                }

                this.ViewBusy = true;
                for (int i = 0; i < imageHoles.Length; i++)
                {
                    this.ActivateImageHolePleaseWait(imageHoles[i]);
                }
                if (!this.MyController.HasCreativeSet)
                {
                    return;
                }
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in MyController_PreviewStart, may be rendering a file as we leave form.\n" + e.ToString());
            }
        }

        /// <summary>
        /// Receives a finished preview on the UI thread. It stops the general please-wait flash,
        /// hides every blinking hole label under the list lock, shows the image and clears
        /// ViewBusy. It also resumes thumbnail caching if a cell touch paused it, and enables the
        /// edit button only when the active hole holds an image.
        /// </summary>
        private void MyController_PreviewReady(Image img)
        {
            try
            {
                if (!_formActive)
                {
                    return;
                }

                if (this.InvokeRequired)
                {
                    FormBorderCompositionPictureBorder.PreviewReadyHandler cb = 
                        new FormBorderCompositionPictureBorder.PreviewReadyHandler(MyController_PreviewReady);
                    Invoke(cb, new object[] { img });
                    return;
                }

                // Setting the property to null stops and disposes the timer; a later read of the
                // getter creates a new one.
                this.PleaseWaitFlashTimer = null;
                this.pleaseWaitLbl.Hide();
                bool lockTaken = false;
                try
                {
                    // Locking the list keeps ImageHolePleaseWaitFlashTimer_Tick from copying it
                    // while it is being cleared.
                    System.Threading.Monitor.Enter(_activePleaseWaitLabels, ref lockTaken);
                    // Resetting the phase means the next labels to be activated blink in step from
                    // the off state.
                    this._imageHolePleaseWaitVisible = false;
                    foreach (int hole in _activePleaseWaitLabels)
                    {
                        this._imageHolePleaseWaitLabels[hole].Visible = false;
                    }
                    _activePleaseWaitLabels.Clear();
                }
                finally
                {
                    if (lockTaken)
                        System.Threading.Monitor.Exit(_activePleaseWaitLabels);
                }

                _imaViewer.PreRenderedImageSource = img;
                _imaViewer.Visible = true;

                if (img != null && img is IDisposable)
                {
                    img.Dispose();
                    img = null;
                }

                this.ViewBusy = false;

                // resume the caching if it had been paused
                if (this._mustResumeThumbnailCaching)
                {
                    this._mustResumeThumbnailCaching = false;
                    FormBorderCompositionPictureBorder.IController2 controller2 = MyController as FormBorderCompositionPictureBorder.IController2;
                    if (controller2 != null)
                        controller2.ResumeThumbnailCaching();
                }
                if (MyController.ActiveImageHoleEmpty)
                {
                    editButton.Enabled = false;
                }
                else
                {
                    editButton.Enabled = true;
                }
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in MyController_PreviewReady, may be rendering a file as we leave form.\n" + e.ToString());
            }
        }

        /// <summary>
        /// Places a ready thumbnail into its cell when it belongs to the shown page. BeginInvoke is
        /// used here, so the producer is not blocked waiting for the UI thread. After placing the
        /// picture, the please-wait marker moves on to the next visible cell still waiting.
        /// </summary>
        private void MyController_ThumbnailReady(int index, Image img)
        {
            try
            {
                if (!_formActive)
                    return;

                if (this.InvokeRequired)
                {
                    Preview.ThumbNailReadyHandler cb =
                        new Velneto.PM.Views.Preview.ThumbNailReadyHandler(MyController_ThumbnailReady);
                    BeginInvoke(cb, new object[] { index, img });
                    return;
                }

                // Convert the absolute image index into one relative to current page
                int cellIndex = index - _page * _visibleImageCells;

                // Ignore if cell is not within current page range
                if (cellIndex < 0 || cellIndex >= _visibleImageCells)
                    return;

                IBatchSelectionImageCell3 ImageCell = this.ImageCell[cellIndex];

                ImageCell.PleaseWaitVisible = false;
                ImageCell.Picture = img;
                ImageCell.PictureVisible = true;
                // A null image still reveals the cell but makes it unselectable.
                ImageCell.Selectable = (img != null) ; // not selectable if image is null

                if (this.MyController3.IsVideoSource(ImageCell.CellIndex))
                {
                    ImageCell.VideoTime = this.MyController3.VideoTime(ImageCell.CellIndex);
                }

                // Setup the please wait indicator for the next empty cell
                int nextCell = cellIndex + 1;
                // Only the following cell is considered; PleaseWaitNextCell then marks the first
                // cell whose picture is still hidden.
                if (nextCell < _visibleImageCells)
                {
                    if (this.ImageCell[nextCell].Visible)
                    {
                        this.PleaseWaitNextCell();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in MyController_ThumbnailReady, may be rendering a file as we leave form.\n" + e.ToString());
            }
		}
		
		#endregion

        #region CellContainer support

        /// <summary>
        /// Creates an array of cells that will be added to the form.
        /// </summary>
        private IBatchSelectionImageCell3[] CreateImageCells()
        {
            // Runs from the constructor, so it uses ImageCellCount before any page is shown. Each
            // cell is added to Controls at child index 1.
            IBatchSelectionImageCell3[] cellArray = new IBatchSelectionImageCell3[ImageCellCount];

            for (int i = 0; i < ImageCellCount; i++)
            {
                cellArray[i] = CreateImageCell(i);
                Controls.Add(cellArray[i] as Control);
                Controls.SetChildIndex(cellArray[i] as Control, 1);
            }

            return cellArray;
        }

        /// <summary>
        /// Creates an image cell at the specified index in the cell array. 
        /// </summary>
        /// <param name="index">The index to place the cell in.</param>
        private IBatchSelectionImageCell3 CreateImageCell(int index)
        {
            // Starts every cell empty, unselected and collapsed; InitializeImageCell and
            // HorizontalImageCellLocation then customise and place it.
            IBatchSelectionImageCell3 newCell = this.InstantiateImageCell();

            newCell.CellIndex = 0;
            newCell.EditsButtonVisible = false;
            newCell.Expanded = false;
            if (newCell is IBatchSelectionImageCell4)
            {
                ((IBatchSelectionImageCell4)newCell).Title = "";
            }
            else
            {
                newCell.Filename = "";
            }
            newCell.ImageID = "";
            newCell.MaximumQuantity = -1;
            newCell.PictureVisible = false;
            newCell.ProductInfo = "";
            newCell.Quantity = 0;
            newCell.Selectable = true;
            newCell.ToggleMode = true;
            newCell.WarningVisible = false;
            Control imageCell = newCell as Control;

            this.InitializeImageCell(newCell, index);

            // Set the location of the image cell based upon the specified index and current container type
            imageCell.Location = this.HorizontalImageCellLocation(index, imageCell);

            return newCell;
        }

        /// <summary>
        /// Plugs all of the events from the cells to the form.
        /// </summary>
        private void HookUpImageCellEvents()
        {
            // Attaches the touch and video-extract handlers to every cell; KioskViewActivated
            // calls UnHookImageCellEvents first, so each handler is attached once.
            if (this.ImageCell != null || this.ImageCell.Length > 0)
            {
                for (int i = 0; i < this.ImageCell.Length; i++)
                {
                    this.ImageCell[i].ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
                    this.ImageCell[i].ExtractVideoButtonClicked += new EventHandler(this.imageCell_ExtractVideoButtonClicked);
                }
            }
        }

        /// <summary>
        /// ensures that there's nothing calling event handlers after this particular
        /// form has been removed from active status.
        /// </summary>
        private void UnHookImageCellEvents()
        {
            if (this.ImageCell != null || this.ImageCell.Length > 0)
            {
                // Removes the same two handlers from every cell; removing a handler that is not
                // attached does nothing.
                for (int i = 0; i < this._imageCells.Length; i++)
                {
                    this._imageCells[i].ImageCellTouched -= new System.EventHandler(this.imageCell_ImageCellTouched);
                    this._imageCells[i].ExtractVideoButtonClicked -= new EventHandler(this.imageCell_ExtractVideoButtonClicked);
                }
            }
        }

        /// <summary>
        /// returns the array of image cells created.
        /// </summary>
        protected IBatchSelectionImageCell3[] ImageCell
        {
            get
            {
                return _imageCells;
            }
        }

        /// <summary>
        /// Number of cell contained in the form, override in the derived classes
        /// </summary>
        protected virtual int ImageCellCount
        {
            // Defaults to the page size of ten; derived classes may override it, and
            // CreateImageCells relies on it.
            get
            {
                return _visibleImageCells;
            }
        }

        /// <summary>
        /// Creates an instance of an image cell. Override this to change the instantiated class.
        /// </summary>
        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
            return new TNCollageCellXL();
        }

        /// <summary>
        /// Determines the position of the image cell indexed. Override this to place image cells differently on the form
        /// </summary>
        protected virtual Point HorizontalImageCellLocation(int index, Control cell)
        {
            // The column count equals the page size, so with the default ten cells every index
            // falls in row 0. For example index 3 gets x equal to 49 plus three cell widths and y
            // equal to 826. A row step would be the cell height plus 100.
            int columns = this._visibleImageCells;
            int cellWidth = cell.Width;
            int cellHeight = 100 + cell.Height;
            int row = index / columns;
            int col = index % columns;
            Point point = new Point(49 + col * cellWidth, 826 + row * cellHeight);
            return point;
        }

        /// <summary>
        /// Initializes the indexed image cell in the array.
        /// </summary>
        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            // Casts directly, so the cell type from InstantiateImageCell must be TNCollageCellXL
            // unless this method is also overridden.
            TNCollageCellXL typedCell = (TNCollageCellXL)cell;
            typedCell.EditsButtonVisible = false;
            typedCell.UseAlternateProductText = true;
            typedCell.ShowProductLabel = true;

            // Gives every cell a unique control name built from its index, such as imageCell0.
            typedCell.Name = "imageCell" + index.ToString();
        }

        /// <summary>
        /// Returns a string data base key for the image cell edits and enlargements button.
        /// </summary>
        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get
            {
                return "TN6ImageCell.EditsEnlargements";
            }
        }

        /// <summary> Start the please wait indicator for the next empty cell </summary>
        private void PleaseWaitNextCell()
        {
            // Start the first please wait message flashing
            IBatchSelectionImageCell3 cell;
            // Shows the marker on the first cell, in page order, whose picture is still hidden,
            // and stops there; if every picture is visible, nothing is shown.
            for( int i=0; i < _visibleImageCells; i++ )
            {
                cell = this.ImageCell[i];
                if( !cell.PictureVisible )
                {
                    cell.PleaseWaitVisible = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Applied on every ShowPage because cells are reused across pages and may switch between
        /// video and still-image sources. It does nothing when the controller lacks IController3.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (this.Controller is FormBorderCompositionPictureBorder.IController3)
            {
                // special case code for videos. Ideally, this should be 
                // part of the cell creation code. because we are dynamically
                // changing the cell without re-creating it, this is needed
                // during the showpage action. Also, user mode dependent.
                if (this.MyController3.IsVideoSource(cell.CellIndex)) // video source
                {
                    // Video cells use minimized selection when the extraction user-mode setting is
                    // hidden or not enabled.
                    UserModeSetting umv = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    if (umv.Hidden || !umv.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    {
                        cell.MinimizedSelection = true;
                    }
                    cell.ShowVideoTimeLabel = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    cell.VideoSelectable = this.MyController3.IsVideoSelectable;
                    cell.ShowVideoGlyph = this.MyController3.IsVideoFrameExtractionSupported(cell.CellIndex);
                }
                else // OK, shouldn't this be in imageCell_ImageCellTouched? side effect! All it's needed by it, but in every UpdatePage
                {
                    cell.ShowVideoTimeLabel = false;
                    cell.VideoMode = false;
                    cell.ToggleMode = this._toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                }
            }
        }

		protected virtual int MaximumImageDimension
		{
			get
			{
				// Passed to the controller as ThumbnailSize during activation.
				return 105;
			}
		}

        #endregion

        #region Batch Thumbnail Selection controller handlers - are called only during form navigation

        /// <summary>
        /// Leaving for the full editor runs the form's cleanup on the UI thread before the next
        /// view takes over.
        /// </summary>
        private void MyController_NavigatingToEditEvent()
		{
			if (this.InvokeRequired)
			{
				Invoke(new FormBorderCompositionPictureBorder.EditingDoneHandler(MyController_NavigatingToEditEvent));
				return;
			}
			this.LeavingForm();
		}

		/// <summary>
		/// Refreshes the product arrows and the X of Y label once the controller reports that
		/// editing is done.
		/// </summary>
		private void MyController_EditingDone()
		{
			if (this.InvokeRequired)
			{
				Invoke(new FormBorderCompositionPictureBorder.EditingDoneHandler(MyController_EditingDone));
				return;
			}
			this.UpdateProductNavigationGUI();
		}

        /// <summary>
        /// Lets the open edit panel re-read the move and zoom enable states, which it gets from the
        /// properties at the end of this class.
        /// </summary>
        private void MyController_ZoomPanPropertiesReady()
		{
			if (this.InvokeRequired)
			{
                Invoke(new FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler(MyController_ZoomPanPropertiesReady));
				return;
			}
            if (_editPanelDlg != null)
              _editPanelDlg.UpdateButtons();
		}

        /// <summary>
        /// Unlocks the knob of the track bar.
        /// </summary>
        private void trackBar_Click(object sender, EventArgs e)
		{
			_trackBar.KnobLocked = false;
		}

		/// <summary>
		/// The user's dragged value is a page number; ShowPage then writes the same value back, and
		/// its "same page" check stops any loop.
		/// </summary>
		private void trackBar_ValueModified(object sender, EventArgs e)
		{
			ShowPage(_trackBar.Value);
		}
		
		/// <summary>
		/// Builds the track bar caption from the thumbnail IDs at the ends of the page given by the
		/// bar's current value; the position argument is not used. With 23 images and 10 cells,
		/// page 1 spans indices 10 to 19, while the last page, 2, ends at index 22.
		/// </summary>
		private string trackBar_PositionTextNeeded(object sender, int position)			
		{
			int firstImage = _trackBar.Value;
			string firstImageID = MyController.GetThumbnailID(firstImage * this._visibleImageCells);
			string lastImageID;
			if (firstImage < LastPage)
			{
				lastImageID = this.MyController.GetThumbnailID((firstImage + 1) * this._visibleImageCells - 1);
			}
			else
			{
				lastImageID = this.MyController.GetThumbnailID(this.MyController.NumberOfThumbnails- 1);
			}
			
			// When a page holds one image, or the first and last IDs are equal, only that ID is
			// shown.
			if (lastImageID.Equals(firstImageID))
			{
				return lastImageID;
			}
			else
			{
				// Display text with first and last IDs
				if ( _positionText == null )
				{
					// Lazy inititialize text used for position
					_positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
				}
				// The format string is loaded once and cached; the first and last IDs fill its
				// first two placeholders.
				return string.Format(_positionText, firstImageID, lastImageID);
			}
		}

		#endregion
		
		#region Methods
		
		/// <summary>
		/// Opens the non-modal edit panel beside the viewer for the active hole. The panel's
		/// IsEditing is cleared first, so it starts from the panel state rather than a sub-editor.
		/// The intro audio plays once, because the controller flag is cleared on first use. The
		/// screen message finally returns to the add-text or normal key.
		/// </summary>
		private void ShowEditPanel()
		{
			_editing = true;
            _editActiveImageHole = MyController.ActiveImageHole;

            _editPanelDlg.IsEditing = false;

            if (MyController.ShouldPlayEditPanelAudio)
            {
                MyController.ShouldPlayEditPanelAudio = false;
                MediaSupport.Instance.PlayAudio("FormBorderCompositionEditPanel.Audio", AudioCategory.Interface);
            }

            MessageTextKey = "FormBorderCompositionEditPanel.Message";
            _editPanelDlg.Location = new System.Drawing.Point(1480, 89);
            _editPanelDlg.Owner = this;
            _editPanelDlg.Show();
            if (MyController.NeedText)
            {
                MessageTextKey = "FormBorderComposition.AddTextMessage";
            }
            else
            {
                MessageTextKey = "FormBorderComposition.Message";
            }

            _editing = false;
		}

		/// <summary>
		/// Returns the pressed button index: 0 means replace and 1 means cancel, in the order of
		/// ButtonDatabaseKeys.
		/// </summary>
		private int ShowReplaceDialog()
        {
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL kioskMessageBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
            kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            kioskMessageBox.ButtonDatabaseKeys = "FormBorderComposition.ReplacePicture,Dialog.Button.CancelPopUp";
            kioskMessageBox.LabelDatabaseKeys = "FormBorderComposition.Replace,FormBorderComposition.Cancel";
            kioskMessageBox.AutoDismissButtonIndex = 0; // replace
            kioskMessageBox.AutoDismissSeconds = 0;
            kioskMessageBox.MessageDatabaseKey = "FormBorderComposition.ReplacePicture";
            kioskMessageBox.Owner = this;
            kioskMessageBox.ShowDialog();
            return kioskMessageBox.ButtonPressed;
		}

		/// <summary>
		/// Returns 0 for edit, 1 for replace and 2 for cancel; imaViewer_MouseUp treats anything
		/// other than 0 or 1 as cancel.
		/// </summary>
		private int ShowEditReplaceDialog()
		{
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL kioskMessageBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
            kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            kioskMessageBox.ButtonDatabaseKeys = "FormBorderComposition.EditPicture,FormBorderComposition.ReplacePicture,Dialog.Button.CancelPopUp";
            kioskMessageBox.LabelDatabaseKeys = "FormBorderComposition.Edit,FormBorderComposition.Replace,FormBorderComposition.Cancel";
            kioskMessageBox.AutoDismissButtonIndex = 0; // edit
            kioskMessageBox.AutoDismissSeconds = 0;
            kioskMessageBox.MessageDatabaseKey = "FormBorderComposition.EditReplacePicture";
            kioskMessageBox.Owner = this;
            kioskMessageBox.ShowDialog();
            return kioskMessageBox.ButtonPressed;
		}
			
		/// <summary>
		/// Modal alert with only an OK button; its result is not read.
		/// </summary>
		private void ShowFillHolesDialog()
		{
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL fillHolesDialog = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
            fillHolesDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            fillHolesDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            fillHolesDialog.LabelDatabaseKeys = "Common.OK";
            fillHolesDialog.AutoDismissButtonIndex = 0; // OK
            fillHolesDialog.AutoDismissSeconds = 0;
            fillHolesDialog.MessageDatabaseKey = "FormBorderComposition.LayoutNeedToFillHoles";
            fillHolesDialog.Owner = this;
            fillHolesDialog.ShowDialog();
		}

		/// <summary>
		/// Go through all of the thumbnails and see if their state has changed by repopulating them
		/// </summary>
		private void UpdateThumbnailSelectedStatus()
		{
			// Only visible cells are refreshed, because hidden cells may point past the last
			// thumbnail.
			for( int i=0, count= _imageCells.Length;  i < count; i++)
			{
				if (_imageCells[i].Visible)
				{
					// Repopulate thumbnail
					_imageCells[i].Quantity = MyController.GetThumbnailQuantity(_imageCells[i].CellIndex);
				}
			}
		}

		/// <summary>
		/// Layout form elements for a landscape-oriented image
		/// </summary>
		private void SetupFormForLandscapeProduct()
		{

			//create the new position of the collage cells for landscape
			for (int i = 0; i < _imageCells.Length; i++ )
			{
                // Re-places each cell with HorizontalImageCellLocation and makes it visible;
                // ShowPage afterwards hides cells beyond the image count.
                Control cell = _imageCells[i] as Control;
				cell.Location = this.HorizontalImageCellLocation(i, cell);
				//Set it visible
                cell.Visible = true;
			}
			pleaseWaitLbl.Location = new Point(80,96);
			pleaseWaitLbl.Size = new Size(728, 440);
			_currentFormOrientation = OrientationEnum.Landscape;
		}

        /// <summary>
        /// Product arrows and the X of Y label are shown only when the controller holds a set of
        /// creatives.
        /// </summary>
        private void SetupFormForProductsSet()
        {
            previousProductButton.Visible = true;
            nextProductButton.Visible = true;
            this.XofYLabel.Visible = true;
        }

        private void SetupFormForSingleCreative()
        {
            previousProductButton.Visible = false;
            nextProductButton.Visible = false;
            this.XofYLabel.Visible = false;
        }

        /// <summary>
        /// Enables the arrows according to the active product's position, and hides the navigation
        /// when neither arrow can move. For example, product index 0 of 3 disables the previous
        /// arrow and shows the label with 1 and 3 substituted. A set of one disables both arrows,
        /// so they and the label are hidden.
        /// </summary>
        private void UpdateProductNavigationGUI()
        {
            if (MyController.HasCreativeSet)
            {
                previousProductButton.Enabled = true;
                nextProductButton.Enabled = true;

                if (MyController.ActiveProductIndex == 0)
                {
                    previousProductButton.Enabled = false;
                }
                if (MyController.ActiveProductIndex == (MyController.NumberOfProducts - 1))
                {
                    nextProductButton.Enabled = false;
                }

                if (!previousProductButton.Enabled && !nextProductButton.Enabled)
                {
                    previousProductButton.Visible = false;
                    nextProductButton.Visible = false;
                    nextProductButton.Visible = false;
                    this.XofYLabel.Visible = false;
                }
                else
                {
                    string label = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY",
                        new string[2] { (MyController.ActiveProductIndex + 1).ToString(), MyController.NumberOfProducts.ToString()});

                    this.XofYLabel.Text = label;
                }
            }
        }

        /// <summary>
        /// Returns true only for button 1, the continue choice.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL kioskMessageBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
            kioskMessageBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            kioskMessageBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            kioskMessageBox.AutoDismissButtonIndex = 0; // NO
            kioskMessageBox.AutoDismissSeconds = 0;
            kioskMessageBox.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kioskMessageBox.Owner = this;
            kioskMessageBox.ShowDialog();
            return (kioskMessageBox.ButtonPressed == 1);
        }

		/// <summary>
		/// Performs cleanup when leaving the form: unhooks events, hides the
		/// please wait indicators and stops the timers.
		/// </summary>
		private void LeavingForm()
		{
		    // Cleared first so that any controller callback that is still queued returns at its
		    // _formActive check instead of touching controls being torn down.
		    _formActive = false;
            
			UnHookAllEventHandlers();

            // Hide Please Wait
            int i;
            for (i = 0; i < this.ImageCellCount; i++)
            {
                this.ImageCell[i].PleaseWaitVisible = false;
            }

            _imaViewer.Visible = false;

            // Clear all the active please wait labels
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(_activePleaseWaitLabels, ref lockTaken);
                // Cleared under the same lock the blink timer and PreviewReady use, so no label
                // index survives into a tick after the labels are disposed.
                _activePleaseWaitLabels.Clear();
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(_activePleaseWaitLabels);
            }
            // Stop all the flashing
            ImageHolePleaseWaitFlashTimer = null;
            // Assigning null stops, unhooks and disposes each timer; a later read of the getter
            // creates a fresh one.
            PleaseWaitFlashTimer = null;

            // Hide and remove all of the please wait LABEL objects
            if (_imageHolePleaseWaitLabels != null)
            {
                for (i = 0; i < _imageHolePleaseWaitLabels.Length; i++)
                {
                    // Each label is hidden, disposed and removed from Controls; the array is then
                    // nulled, and CreatePleaseWaitLabels must run before any hole label is used
                    // again.
                    _imageHolePleaseWaitLabels[i].Visible = false;
                    _imageHolePleaseWaitLabels[i].Dispose();
                    this.Controls.Remove(_imageHolePleaseWaitLabels[i]);
                    _imageHolePleaseWaitLabels[i] = null;
                }
                _imageHolePleaseWaitLabels = null;
            }
		}

        /// <summary>
        /// Ensures that no callbacks get called after the form has been deactivated
        /// </summary>
		private void UnHookAllEventHandlers()
		{
            // Removes every controller and cell subscription made in KioskViewActivated; Dispose
            // and LeavingForm both rely on this.
            MyController.ThumbnailReady -= new FormBorderCompositionPictureBorder.ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.PreviewReady -= new FormBorderCompositionPictureBorder.PreviewReadyHandler(MyController_PreviewReady);
            MyController.PreviewStart -= new FormBorderCompositionPictureBorder.PreviewStartHandler(MyController_PreviewStart);
            MyController.EditingDoneEvent -= new FormBorderCompositionPictureBorder.EditingDoneHandler(MyController_EditingDone);
            MyController.NavigatingToEditEvent -= new FormBorderCompositionPictureBorder.NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            EditController.ZoomPanPropertiesReady -= new FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler(MyController_ZoomPanPropertiesReady);
            UnHookImageCellEvents();
		}
		
		#endregion

		#region Please Wait Flash Timer
        /// <summary>
        /// Flips the general please-wait label on each tick, so it shows for 500 ms and hides for
        /// 500 ms.
        /// </summary>
        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
		{
			if( pleaseWaitLbl.Visible )
			{
				pleaseWaitLbl.Hide();
			}
			else
			{
				pleaseWaitLbl.Show();
			}
		}

		private  System.Windows.Forms.Timer PleaseWaitFlashTimer
		{
			get
			{
				// The getter creates, hooks and enables the timer on first read, so reading the
				// property is enough to start it.
				lock(this)
				{
					if (_pleaseWaitFlashTimer == null)
					{
                        _pleaseWaitFlashTimer = new System.Windows.Forms.Timer();
                        _pleaseWaitFlashTimer.Interval = 500;  // 0.5 secs
						_pleaseWaitFlashTimer.Tick += new EventHandler(this._pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Enabled = true;
					}
					return _pleaseWaitFlashTimer;
				}
            }
			set
			{
				lock(this)
				{
					// Only a null assignment has an effect; assigning any other timer is ignored.
					if(value == null && _pleaseWaitFlashTimer != null)
					{
						_pleaseWaitFlashTimer.Stop();
					    _pleaseWaitFlashTimer.Tick  -= new EventHandler(_pleaseWaitFlashTimer_Tick);
						_pleaseWaitFlashTimer.Dispose();
						_pleaseWaitFlashTimer = null;
					}
				}
			}
		}
		#endregion

		#region Image Hole Please Wait Flash Timer
		/// <summary>
		/// Flips the shared phase and applies it to every active hole label. The list is cloned
		/// under the lock, so PreviewReady or LeavingForm can clear the original while the labels
		/// are updated outside the lock.
		/// </summary>
		private void ImageHolePleaseWaitFlashTimer_Tick(object sender, EventArgs e)
		{
            ArrayList copy;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(_activePleaseWaitLabels, ref lockTaken);
                copy = (ArrayList)(_activePleaseWaitLabels.Clone());	// make a copy to protect against PreviewReady
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(_activePleaseWaitLabels);
            }

            this._imageHolePleaseWaitVisible = !this._imageHolePleaseWaitVisible;
			foreach (int hole in copy)
			{
                // Label slots set to null are skipped.
                if (this._imageHolePleaseWaitLabels[hole] != null)
                {
                    this._imageHolePleaseWaitLabels[hole].Visible = this._imageHolePleaseWaitVisible;
                }
            }
		}
		
		private  System.Windows.Forms.Timer ImageHolePleaseWaitFlashTimer
		{
			get
			{
				lock(this)
				{
                    if (_imageHolePleaseWaitFlashTimer == null)
                    {
                        // Runs on the UI thread as a Windows Forms timer, so the label updates in
                        // its tick need no Invoke.
                        _imageHolePleaseWaitFlashTimer = new System.Windows.Forms.Timer();
                        _imageHolePleaseWaitFlashTimer.Interval = 500;  // 0.5 secs
                        _imageHolePleaseWaitFlashTimer.Tick += new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
                        _imageHolePleaseWaitFlashTimer.Enabled = true;
                    }
                    return _imageHolePleaseWaitFlashTimer;
				}
            }
			set
			{
				lock(this)
				{
                    if (value == null && _imageHolePleaseWaitFlashTimer != null)
                    {
                        _imageHolePleaseWaitFlashTimer.Stop();
                        _imageHolePleaseWaitFlashTimer.Tick -= new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
                        _imageHolePleaseWaitFlashTimer.Dispose();
                        _imageHolePleaseWaitFlashTimer = null;
                    }
				}
			}
		}
		#endregion

		#region Methods supporting Image Hole Please Wait label
		private void CreatePleaseWaitLabels()
		{
			Graphics g = this.CreateGraphics();
			// One label per image hole of the current layout. Each is added to Controls,
			// positioned over its hole and brought to the front, then left hidden until
			// ActivateImageHolePleaseWait shows it.
			_imageHolePleaseWaitLabels = new TransparentLabel[MyController.NumberOfImageHoles];
			for (int i = 0; i < _imageHolePleaseWaitLabels.Length; i++)
			{
				//create a new label
				_imageHolePleaseWaitLabels[i] = new TransparentLabel();
				this.Controls.Add(_imageHolePleaseWaitLabels[i]);
			
				_imageHolePleaseWaitLabels[i].DatabaseKey = "Dialog.PleaseWait";
				_imageHolePleaseWaitLabels[i].Font = new System.Drawing.Font("Arial", 10F);
                _imageHolePleaseWaitLabels[i].FontCategory = TextCategory.Secondary;
				_imageHolePleaseWaitLabels[i].ForeColor = System.Drawing.Color.White;
				_imageHolePleaseWaitLabels[i].Name = "pleaseWaitLbl";
				_imageHolePleaseWaitLabels[i].TabIndex = 86;
				_imageHolePleaseWaitLabels[i].Text = "transparentLabel1";
				_imageHolePleaseWaitLabels[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				_imageHolePleaseWaitLabels[i].TextAlignLocked = false;
				_imageHolePleaseWaitLabels[i].TextColorKey = null;
				_imageHolePleaseWaitLabels[i].TextDatabaseKey = "Dialog.PleaseWait";
				_imageHolePleaseWaitLabels[i].TextMargin = 0;
				_imageHolePleaseWaitLabels[i].TextOpacity = 255;
				_imageHolePleaseWaitLabels[i].TextTrimming = System.Drawing.StringTrimming.Word;
				_imageHolePleaseWaitLabels[i].TextUseParentText = true;
				_imageHolePleaseWaitLabels[i].Trimming = System.Drawing.StringTrimming.Word;
				// The label is visible while it is positioned and brought to front, then hidden
				// again below.
				_imageHolePleaseWaitLabels[i].Visible = true;
				//position the new label
				this.PositionPleaseWaitLabel(g, i);
				_imageHolePleaseWaitLabels[i].BringToFront();
				
				//leave hidden at the end of the day
				_imageHolePleaseWaitLabels[i].Visible = false;
			}

			g.Dispose();
		}

		/// <summary>
		/// Moves label i over hole i. The hole rectangle is relative to the viewer and is offset by
		/// the viewer's location. For example, hole (20, 30, 200, 150) with the viewer at (401,
		/// 134) gives a label at (421, 164) sized 200 by 150. If the loaded text measures wider
		/// than the label, the font category is set to Secondary.
		/// </summary>
		private void PositionPleaseWaitLabel(Graphics g, int i)
		{
			Rectangle rc = MyController.GetHoleRectangle(i);
			rc.X += this._imaViewer.Location.X;
			rc.Y += this._imaViewer.Location.Y;
			this._imageHolePleaseWaitLabels[i].Location = new System.Drawing.Point(rc.X, rc.Y);
			this._imageHolePleaseWaitLabels[i].Size = new System.Drawing.Size(rc.Width, rc.Height);
			// see if we need to lower the font size
			string s = this._imageHolePleaseWaitLabels[i].TextLoaded;
			SizeF size = g.MeasureString(s, this._imageHolePleaseWaitLabels[i].TextFont);
			if (size.Width > this._imageHolePleaseWaitLabels[i].Width)
			{
				this._imageHolePleaseWaitLabels[i].FontCategory = TextCategory.Secondary;
			}
		}

		/// <summary>
		/// Requires the labels from CreatePleaseWaitLabels and a valid hole index. The label is
		/// shown and repainted at once, and then its index is added under the lock so the blink
		/// timer starts toggling it.
		/// </summary>
		private void ActivateImageHolePleaseWait(int imageHole)
		{
			this._imageHolePleaseWaitLabels[imageHole].RefreshBackground();
			this._imageHolePleaseWaitLabels[imageHole].Visible = true;
			
			this.Invalidate(true);
			this.Update();

            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(_activePleaseWaitLabels, ref lockTaken);
                _activePleaseWaitLabels.Add(imageHole); 
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(_activePleaseWaitLabels);
            }
		}
		#endregion
		
		#region Start Preview Please Wait Message
        /// <summary>
        /// Replaces the general please-wait flash timer: the old one is disposed, the label is
        /// hidden and its background refreshed, and reading the getter creates and starts a new
        /// timer.
        /// </summary>
        private void StartPreviewPleaseWaitMsg()
        {
            PleaseWaitFlashTimer = null;

            pleaseWaitLbl.Hide();

            pleaseWaitLbl.RefreshBackground(); // causes the background to be redrawned
            
            
            PleaseWaitFlashTimer.Start();
        }

        /// <summary>
        /// One-shot completion of KioskViewActivated. It hides the please-wait dialog and disposes
        /// this timer on the first tick, so later ticks return early. It then requests a preview
        /// and either reopens the edit panel, when the panel reports an edit in progress (as after
        /// navigating back from an editor), or plays the form audio when the controller asks for
        /// it.
        /// </summary>
        private void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.Visible = false;
            }

            if (_delayActivateTimer == null)
                return;

            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;
            // if we're currently editing, then we need to do a different
            // kind of preview request
            if (this._editPanelDlg.IsEditing)
            {
                MyController.NeedPreviewImage2(true);
            }
            else
            {
                MyController.NeedPreviewImage();
            }
            // if this is coming in as a result of a navigate back action,  we
            // actually want to get back to editing
            if (_editPanelDlg.IsEditing)
            {
                ShowEditPanel();
            }
            else if (MyController.ShouldPlayAudio)
            {

                // The text prompt audio uses the same add-text condition as the message and the
                // action button.
                if (MyController.NeedText && !MyController.textEditInChain)
                {
                    MediaSupport.Instance.PlayAudio("FormBorderCompositionCalendar.Audio", AudioCategory.Interface);
                }
                else
                {
                    this.PlayAudio();
                }
            }
        }


        #endregion

        /// <summary>
        /// Called through BeginInvoke from KioskViewActivated when there are no images: it cleans
        /// up, then asks the controller to change to another picture source.
        /// </summary>
        protected void NoImagesFound()
        {
            LeavingForm();
            this.MyController.ChangeDevice();
        }

        private delegate void NoImagesFoundDelegate();

        #region IEditPicturePanel Members

        /// <summary>
        /// The move, zoom and rotate properties below are read by the edit panel to enable its
        /// buttons. Their getters ask EditController, except rotate, which is always true. Their
        /// setters ignore the value.
        /// </summary>
        public bool moveUpEnabled
        {
            get
            {
                return this.EditController.CanMoveUp;
            }
            set
            {
                // not supported.
            }
        }

        public bool moveDownEnabled
        {
            get
            {
                 return this.EditController.CanMoveDown;
            }
            set
            {
                // not supported.
            }
        }

        public bool moveLeftEnabled
        {
            get
            {
                return this.EditController.CanMoveLeft;
            }
            set
            {
                // not supported.
            }
        }

        public bool moveRightEnabled
        {
            get
            {
                return this.EditController.CanMoveRight;
            }
            set
            {
                // not supported.
            }
        }

        public bool zoomInEnabled
        {
            get
            {
                return this.EditController.CanZoomIn;
            }
            set
            {
                // not supported.
            }
        }

        public bool zoomOutEnabled
        {
            get
            {
                return  this.EditController.CanZoomOut;
            }
            set
            {
                // not supported.
            }
        }

        public bool rotateEnabled
        {
            get
            {
                return true;
            }
            set
            {
                // not supported.
            }
        }

        /// <summary>
        /// Dispatches an edit panel button by its tag. The _rendering flag makes a second press
        /// return at once while a zoom, move or rotate call is running, and the finally block
        /// clears it even if the call throws. Enhancement and MoreEdits hide the panel and leave
        /// both editing flags set until editPanelClosed is assigned.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            if (_rendering)
            {
                return;
            }

            try
            {
                switch (buttonTag)
                {
                    case "ZoomIn":
                        _rendering = true;
                        EditController.ZoomIn();
                        _rendering = false;
                        break;

                    case "ZoomOut":
                        _rendering = true;
                        EditController.ZoomOut();
                        _rendering = false;
                        break;

                    case "moveLeft":
                        _rendering = true;
                        EditController.MoveLeft();
                        _rendering = false;
                        break;

                    case "moveRight":
                        _rendering = true;
                        EditController.MoveRight();
                        _rendering = false;
                        break;

                    case "moveUp":
                        _rendering = true;
                        EditController.MoveUp();
                        _rendering = false;
                        break;

                    case "moveDown":
                        _rendering = true;
                        EditController.MoveDown();
                        _rendering = false;
                        break;

                    case "Rotate":
                        _rendering = true;
                        EditController.RotateActiveImage();
                        _rendering = false;
                        break;

                    case "Enhancement":
                        _editPanelDlg.IsEditing = true;
                        _editPanelDlg.Hide();
                        _editing = true;
                        EditController.AutoEnhanceButtonClicked();
                        break;

                    case "MoreEdits":
                        _editPanelDlg.IsEditing = true;
                        _editPanelDlg.Hide();
                        _editing = true;
                        EditController.EditButtonClicked();
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the edit controller are logged as errors and not rethrown, so a
                // failing button leaves the panel usable.
                _logger.LogErr("Exception in AnyButtonClicked {0}", e.ToString());
            }
            finally
            {
                _rendering = false;
            }
        }

        /// <summary>
        /// The getter returns whether the panel is visible. Assigning any value clears both editing
        /// flags and tells the edit controller that editing is done.
        /// </summary>
        public bool editPanelClosed
        {
            get
            {
                return _editPanelDlg.Visible;
            }
            set
            {
                _editing = false;
                _editPanelDlg.IsEditing = false;
                EditController.EditingDone();
            }
        }

        #endregion

        /// <summary>
        /// Names passed to FormEditPicturePanelXL when it is created; four of them match the tags
        /// handled in anyButtonClick: ZoomIn, ZoomOut, Rotate, Enhancement and MoreEdits.
        /// </summary>
        protected static string[] _buttonArray = { 
                                  "ZoomIn", 
                                  "ZoomOut", 
                                  "Rotate", 
                                  "Enhancement", 
                                  "MoreEdits"
                              };

    }
}
