/*
 * Shows one large preview of the selected image beside up to five thumbnails of related products,
 * with controls for print quantity, edits and enlargement sizes, all driven by a controller
 * reached through MyController. On activation the form subscribes to the controller's
 * PreviewReady, ThumbnailReady and ShowPassiveUpsell events, sets control visibility from the
 * controller's flags, and starts one-shot 200 ms timers that ask the controller for the preview
 * and the thumbnails. The controller answers through those events, possibly from another thread,
 * and the handlers marshal onto the UI thread before touching controls. A 500 ms timer blinks a
 * please-wait label until the preview arrives. The action, start-over, previous and edit or size
 * button paths all call LeavingFormCleanup and then RemoveCallbackHandlers, so no timer fires and
 * no controller event reaches the form after it hands control back.
 */
namespace Velneto.PM.Views.Selection
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;

	using Velneto.RetailPlatform;
    using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.Input.Grouping;
	using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
	using Velneto.PM.CommonForms;
	using Velneto.PM.GUIComponents;

	/// <summary>
	/// Summary description for FormBatchCustomSelect.
	/// </summary>
	public class FormBatchCustomSelect2XL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		#region Designer

        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        /// <summary>
        /// The five tiny cells are gathered in the constructor into _thumbnailCells in the order 1
        /// to 5, so cell n shows the controller's product index n-1.
        /// </summary>
        private ImageCellTinyXL imageCellTiny2;
        private ImageCellTinyXL imageCellTiny3;
        private ImageCellTinyXL imageCellTiny4;
        private ImageCellTinyXL imageCellTiny5;
        /// <summary>
        /// The larger of this viewer's width and height is the maxDimension passed when requesting
        /// a preview; at 720x720 that is 720.
        /// </summary>
        private ImaViewer imaViewer1;
        private TransparentLabel imageIndexLbl;
        private ImageBox resolutionWarnIcon;
        private ImageButton quantityUpBtn;
        private ImageButton quantityDownBtn;
        private TextField quantityValue;
        private ImageButtonWithLabel rotateBtn;
        private ImageButtonWithLabel zoomCropBtn;
        private ImageButtonWithLabel enhancementBtn;
        private ImageButtonWithLabel moreEditsBtn;
        private ImageButtonWithLabel favorite1Btn;
        private ImageButtonWithLabel favorite2Btn;
        private ImageButtonWithLabel moreSizesBtn;
        private TransparentLabel enlargementsLbl;
        private TransparentLabel highlightTextLbl;
        private ImageBox viewerBkrd;
        private ImageBox selectedIcon;
        private TransparentLabel filenameLbl;
        private OrderInformationFieldsXL orderFields;
        private ImageCellTinyXL imageCellTiny1;
        private TransparentLabel quantityLabel;
        /// <summary>
        /// Blinked on and off by PleaseWaitFlashTimer while a preview is outstanding and hidden
        /// once PreviewReady delivers an image.
        /// </summary>
        private TransparentLabel pleaseWaitLbl;
        private System.Windows.Forms.PictureBox panelLine2;

		#endregion

        #region Internal classes

        /// <summary>
        /// Returns fixed values for every query and ignores every command, so the form can be laid
        /// out when no real controller is attached in debug mode; nothing in this class raises its
        /// three events.
        /// </summary>
        public class DummyController : KioskFormController, FormBatchCustomSelect2.IController
        {
            #region Private members

            /// <summary>
            /// Reported as NumRelatedProducts; being equal to the form's own NumThumbnails, it
            /// makes KioskViewActivated hide the enlargement section.
            /// </summary>
            private const int NumThumbnails = 5;

            #endregion

            /// <summary>
            /// MyController creates this with a null navigator, which is passed straight to the
            /// base class.
            /// </summary>
            public DummyController(Navigator navigator) : base (navigator) { }
            #region IController Members


            public event FormBatchCustomSelect2.ThumbNailReadyHandler ThumbnailReady;

            public event FormBatchCustomSelect2.PreviewReadyHandler PreviewReady;

            public event FormBatchCustomSelect2.ShowPassiveUpsellHandler ShowPassiveUpsell;

            public void EnteringForm()
            {
                
            }

            public int NumRelatedProducts
            {
                get { return NumThumbnails; }
            }

            public int InitialImageIndex
            {
                get { return 0; }
            }

            public string GetThumbnailID(int index)
            {
                return "888A";
            }

            public string GetThumbnailFilename(int index)
            {
                return "TestFileName.jpg";
            }

            public int GetThumbnailQuantity(int index)
            {
                return 100;
            }

            public void SetThumbnailQuantity(int index, int quantity)
            {
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.Forward;
            }

            public int PrintsOrdered
            {
                get { return 999; }
            }

            public int TotalImages
            {
                get { return 999; }
            }

            public bool ShowOrderTotal
            {
                get { return true; }
            }

            public string OrderTotal
            {
                get { return "$15.25"; }
            }

            /// <summary>
            /// With PrintsOrdered at 999 this limit is exceeded, and because the warning flag below
            /// always reads false, MaximumPrintCountCheck shows the warning on each
            /// UpdateQuantityControl call when NotifyMaxPrints is true.
            /// </summary>
            public int MaximumPrintCount
            {
                get { return 500; }
            }

            public bool PrintsExceededWarningDisplayed
            {
                get { return false; }
                // The assigned value is discarded, so the getter keeps returning false.
                set { }
            }

            public bool ShowEditsButton
            {
                get { return true; }
            }

            public bool ShowZoomCropButton
            {
                get { return true; }
            }

            public bool ShowEnhancementButton
            {
                get { return true; }
            }

            public string GetEnhancementText
            {
                get { return "Edit.Enhancement"; }
            }

            public void RotateImage(int index)
            {
            }

            public void ZoomCropButtonPressed(int index)
            {
            }

            public void EnhancementButtonPressed(int index)
            {
            }

            public void MoreEditsButtonPressed(int index)
            {
            }

            public void Favorite1ButtonPressed(int index)
            {
            }

            public void Favorite2ButtonPressed(int index)
            {
            }

            public void MoreSizesButtonPressed(int index)
            {
            }

            public bool ShowWarningForThumbnail(int index)
            {
                return true;
            }

            public void NeedPreviewImage(int index, int maxDimension)
            {
            }

            public string GetThumbnailInfo(int index)
            {
                return "4x6\"";
            }

            public void NeedThumbnailImage(int index, int maxDimension)
            {
            }

            public bool ShowQuantityControl
            {
                get { return true; }
            }

            public void RefreshCartTotals()
            {
            }

            public bool EnlargementsEnabled
            {
                get { return true; }
            }

            public bool NotifyMaxPrints
            {
                get { return true; }
            }

            public string FavoriteSize1
            {
                get { return "5x7"; }
            }

            public string FavoriteSize2
            {
                get { return "8x10"; }
            }

            /// <summary>
            /// Null here, as with AudioIDOverride, means the form keeps its own message and audio
            /// key choice.
            /// </summary>
            public string MessageTextIDOverride
            {
                get { return null; }
            }

            public string AudioIDOverride
            {
                get { return null; }
            }

            public void SetCurrentProductID(int index)
            {
            }

            public void SetCurrentProduct(int index)
            {
            }

            public bool IsWide()
            {
                return false;
            }

            #endregion

        }
        #endregion

        #region Private data members

        /// <summary>
        /// Must equal the number of cells listed in the constructor's array initializer, since C#
        /// rejects a sized array whose initializer has a different count.
        /// </summary>
        private const int NumThumbnails = 5;
        /// <summary>
        /// -1 means no thumbnail is selected; UpdatePreview treats any other index as a change and
        /// only deselects the old cell when this is 0 or more.
        /// </summary>
        private int _curPreviewIndex = -1;
        private ImageCellTinyXL[] _thumbnailCells;
        private ImageButtonWithLabel[] _enlargementButtons;
        /// <summary>
        /// The three timers are created lazily by their properties and torn down by assigning null
        /// to them.
        /// </summary>
        private Timer _renderTimer;
        private Timer _thumbnailRenderTimer;
        private DummyController _dummy = null;
        /// <summary>
        /// Quantity of the image in the preview; changed by the up and down buttons and reloaded
        /// from the controller on activation and whenever a preview arrives.
        /// </summary>
        private int _curQuantity = 0;
        /// <summary>
        /// These keys are read from navigator attributes in the constructor and stay null when an
        /// attribute is missing or empty.
        /// </summary>
        protected string _noEnlargementsAudioKey;
        protected string _noEnlargementsTextKey;
        protected string _messageTextKey;
        protected string _noEnlargementsTitleKey;
        protected string _titleTextKey;
        /// <summary>
        /// Copied from the controller on each activation; when false MaximumPrintCountCheck never
        /// warns.
        /// </summary>
        private bool _notifyMaxPrints = true;
        /// <summary>
        /// True from KioskViewActivated until LeavingFormCleanup; MyController_ThumbnailReady drops
        /// callbacks while it is false.
        /// </summary>
        private bool _formActive = false;
        private Timer _pleaseWaitFlashTimer;
        IMediaSupport _mm = MediaSupport.Instance;

        #endregion

        #region Properties

        /// <summary>
        /// The getter creates a 200 ms timer on first use, and the setter accepts only null, which
        /// stops, unhooks, disposes and forgets the timer; a non-null value is ignored. The tick
        /// handler assigns null first, so each started timer fires at most once and the next read
        /// builds a fresh one.
        /// </summary>
        private Timer RenderTimer
        {
            get
            {
                // Creation and teardown share one lock so a read cannot see a timer that a
                // concurrent null assignment is disposing.
                lock (this)
                {
                    if (_renderTimer == null)
                    {
                        _renderTimer = new Timer();
                        _renderTimer.Interval = 200;
                        _renderTimer.Tick += new EventHandler(_renderTimer_Tick);
                    }
                    return _renderTimer;
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null)
                    {
                        if (_renderTimer != null)
                        {
                            _renderTimer.Stop();
                            _renderTimer.Tick -= new EventHandler(_renderTimer_Tick);
                            _renderTimer.Dispose();
                            _renderTimer = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy create and null-to-dispose pattern as RenderTimer, used once per activation to
        /// request every thumbnail after 200 ms.
        /// </summary>
        private Timer ThumbnailRenderTimer
        {
            get
            {
                lock (this)
                {
                    if (_thumbnailRenderTimer == null)
                    {
                        _thumbnailRenderTimer = new Timer();
                        _thumbnailRenderTimer.Interval = 200;
                        _thumbnailRenderTimer.Tick += new EventHandler(_thumbnailRenderTimer_Tick);
                    }
                    return _thumbnailRenderTimer;
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null)
                    {
                        if (_thumbnailRenderTimer != null)
                        {
                            _thumbnailRenderTimer.Stop();
                            _thumbnailRenderTimer.Tick -= new EventHandler(_thumbnailRenderTimer_Tick);
                            _thumbnailRenderTimer.Dispose();
                            _thumbnailRenderTimer = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the render timers its tick handler does not reset it, so it keeps toggling the
        /// label every 500 ms until it is set to null by UpdatePreview, MyController_PreviewReady
        /// or LeavingFormCleanup.
        /// </summary>
        private Timer PleaseWaitFlashTimer
        {
            get
            {
                lock (this)
                {
                    if (_pleaseWaitFlashTimer == null)
                    {
                        _pleaseWaitFlashTimer = new Timer();
                        _pleaseWaitFlashTimer.Interval = 500;
                        _pleaseWaitFlashTimer.Tick += new EventHandler(_pleaseWaitFlashTimer_Tick);
                    }
                    return _pleaseWaitFlashTimer;
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null)
                    {
                        if (_pleaseWaitFlashTimer != null)
                        {
                            _pleaseWaitFlashTimer.Stop();
                            _pleaseWaitFlashTimer.Tick -= new EventHandler(_pleaseWaitFlashTimer_Tick);
                            _pleaseWaitFlashTimer.Dispose();
                            _pleaseWaitFlashTimer = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the attached controller through an as cast; only when no controller is attached and
        /// DebugMode is on does it create one DummyController, which is then reused for the life of
        /// the form.
        /// </summary>
        private FormBatchCustomSelect2.IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                else
                    return Controller as FormBatchCustomSelect2.IController;
            }
        }

        /// <summary>
        /// Priority is the controller's audio override, then NoEnlargementsAudioKey when
        /// enlargements are off, then the base key; with enlargements off and no
        /// NoEnlargementsAudioKey attribute the result is null.
        /// </summary>
        protected override string AudioKey
        {
            get
            {
                if (MyController.AudioIDOverride != null)
                    return MyController.AudioIDOverride;
                else if (MyController.EnlargementsEnabled == false)
                    return NoEnlargementsAudioKey;
                else
                    return base.AudioKey;
            }
            // Writes go straight to the base, so the override only changes what is read.
            set
            {
                base.AudioKey = value;
            }
        }

        /// <summary>
        /// Virtual so a derived form can supply the key; by default it returns the attribute read
        /// in the constructor.
        /// </summary>
        protected virtual string NoEnlargementsAudioKey
        {
            get { return _noEnlargementsAudioKey; }
        }

        #endregion
        #region Constructors
		public FormBatchCustomSelect2XL(ViewSettings viewSettings) : base(viewSettings)
		{                        
			// Has to run before the arrays below are built, because their elements are the
			// controls it creates; built earlier the arrays would hold nulls.
			InitializeComponent();

            _logger = new LoggingHelper("FormBatchCustomSelect2");

			// Get the sound file (if any) to playback when the form is displayed. Typically formClass elements only 
			// have a AudioKey attribute which the base class uses for the audio file. But this form has 
			// an optional second audio file that it plays if enlargements are not available.

            string audioKey = viewSettings.Navigator.GetAttribute("NoEnlargementsAudioKey", string.Empty);
            // An absent or empty attribute leaves the field null, and KioskViewActivated then
            // keeps the designer or base key instead.
            if ((audioKey != null) && (audioKey.Length > 0))
                _noEnlargementsAudioKey = audioKey;

            string messageKey = viewSettings.Navigator.GetAttribute("MessageTextKey", String.Empty);
			if ((messageKey != null) && (messageKey.Length > 0))
				_messageTextKey = messageKey;

            string noEnlargeMessageKey = viewSettings.Navigator.GetAttribute("MessageTextKeyNoEnlargements", String.Empty);
			if ((noEnlargeMessageKey != null) && (noEnlargeMessageKey.Length > 0))
				_noEnlargementsTextKey = noEnlargeMessageKey;

            // Unlike the message keys, the title keys are assigned on activation without a null
            // check, so a missing attribute sets ScreenTitleTextKey to null.
            string titleKey = viewSettings.Navigator.GetAttribute("ScreenTitleTextKey", String.Empty);
			if ((titleKey != null) && (titleKey.Length > 0))
				_titleTextKey = titleKey;

            string noEnlargeTitleKey = viewSettings.Navigator.GetAttribute("ScreenTitleTextKeyNoEnlargements", String.Empty);
			if ((noEnlargeTitleKey != null) && (noEnlargeTitleKey.Length > 0))
				_noEnlargementsTitleKey = noEnlargeTitleKey;

            // The position in this array is the product index the click handlers pass on, so
            // reordering it changes which product each cell selects.
            _thumbnailCells = new ImageCellTinyXL[NumThumbnails] { imageCellTiny1, imageCellTiny2, imageCellTiny3, imageCellTiny4, imageCellTiny5 };
            _enlargementButtons = new ImageButtonWithLabel[] { favorite1Btn, favorite2Btn, moreSizesBtn };
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageCellTiny2 = new Velneto.PM.GUIComponents.ImageCellTinyXL();
            this.imageCellTiny3 = new Velneto.PM.GUIComponents.ImageCellTinyXL();
            this.imageCellTiny4 = new Velneto.PM.GUIComponents.ImageCellTinyXL();
            this.imageCellTiny5 = new Velneto.PM.GUIComponents.ImageCellTinyXL();
            this.imaViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.filenameLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageIndexLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resolutionWarnIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.highlightTextLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.viewerBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.selectedIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.pleaseWaitLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageCellTiny1 = new Velneto.PM.GUIComponents.ImageCellTinyXL();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.rotateBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.zoomCropBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.enhancementBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.moreEditsBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.favorite1Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.favorite2Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.moreSizesBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.enlargementsLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.panelLine2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).BeginInit();
            this.SuspendLayout();
            // 
            // imageCellTiny2
            // 
            this.imageCellTiny2.IdentifierForControl = null;
            this.imageCellTiny2.LocalizedCoordsLanguage = "";
            this.imageCellTiny2.Location = new System.Drawing.Point(672, 918);
            this.imageCellTiny2.MaxProductQuantity = 999;
            this.imageCellTiny2.Name = "imageCellTiny2";
            this.imageCellTiny2.ProductNameLabel = "";
            this.imageCellTiny2.ProductQuantity = 0;
            this.imageCellTiny2.ResWarnIconKey = "TN32ImageCellXL.WarningGlyph";
            this.imageCellTiny2.Selected = false;
            this.imageCellTiny2.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND1";
            this.imageCellTiny2.ShowProductName = true;
            this.imageCellTiny2.ShowResolutionWarning = true;
            this.imageCellTiny2.Size = new System.Drawing.Size(133, 143);
            this.imageCellTiny2.StaticContentControl = true;
            this.imageCellTiny2.TabIndex = 8;
            this.imageCellTiny2.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
            this.imageCellTiny2.Click += new System.EventHandler(this.imageCellTiny2_Click);
            this.imageCellTiny2.ImageCellClicked += new System.EventHandler(this.imageCellTiny2_Click);
            // 
            // imageCellTiny3
            // 
            this.imageCellTiny3.IdentifierForControl = null;
            this.imageCellTiny3.LocalizedCoordsLanguage = "";
            this.imageCellTiny3.Location = new System.Drawing.Point(810, 918);
            this.imageCellTiny3.MaxProductQuantity = 999;
            this.imageCellTiny3.Name = "imageCellTiny3";
            this.imageCellTiny3.ProductNameLabel = "";
            this.imageCellTiny3.ProductQuantity = 0;
            this.imageCellTiny3.ResWarnIconKey = "TN32ImageCellXL.WarningGlyph";
            this.imageCellTiny3.Selected = false;
            this.imageCellTiny3.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND1";
            this.imageCellTiny3.ShowProductName = true;
            this.imageCellTiny3.ShowResolutionWarning = true;
            this.imageCellTiny3.Size = new System.Drawing.Size(133, 143);
            this.imageCellTiny3.StaticContentControl = true;
            this.imageCellTiny3.TabIndex = 9;
            this.imageCellTiny3.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
            this.imageCellTiny3.Click += new System.EventHandler(this.imageCellTiny3_Click);
            this.imageCellTiny3.ImageCellClicked += new System.EventHandler(this.imageCellTiny3_Click);
            // 
            // imageCellTiny4
            // 
            this.imageCellTiny4.IdentifierForControl = null;
            this.imageCellTiny4.LocalizedCoordsLanguage = "";
            this.imageCellTiny4.Location = new System.Drawing.Point(946, 918);
            this.imageCellTiny4.MaxProductQuantity = 999;
            this.imageCellTiny4.Name = "imageCellTiny4";
            this.imageCellTiny4.ProductNameLabel = "";
            this.imageCellTiny4.ProductQuantity = 0;
            this.imageCellTiny4.ResWarnIconKey = "TN32ImageCellXL.WarningGlyph";
            this.imageCellTiny4.Selected = false;
            this.imageCellTiny4.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND1";
            this.imageCellTiny4.ShowProductName = true;
            this.imageCellTiny4.ShowResolutionWarning = true;
            this.imageCellTiny4.Size = new System.Drawing.Size(133, 143);
            this.imageCellTiny4.StaticContentControl = true;
            this.imageCellTiny4.TabIndex = 10;
            this.imageCellTiny4.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
            this.imageCellTiny4.Click += new System.EventHandler(this.imageCellTiny4_Click);
            this.imageCellTiny4.ImageCellClicked += new System.EventHandler(this.imageCellTiny4_Click);
            // 
            // imageCellTiny5
            // 
            this.imageCellTiny5.IdentifierForControl = null;
            this.imageCellTiny5.LocalizedCoordsLanguage = "";
            this.imageCellTiny5.Location = new System.Drawing.Point(1084, 918);
            this.imageCellTiny5.MaxProductQuantity = 999;
            this.imageCellTiny5.Name = "imageCellTiny5";
            this.imageCellTiny5.ProductNameLabel = "";
            this.imageCellTiny5.ProductQuantity = 0;
            this.imageCellTiny5.ResWarnIconKey = "TN32ImageCellXL.WarningGlyph";
            this.imageCellTiny5.Selected = false;
            this.imageCellTiny5.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND1";
            this.imageCellTiny5.ShowProductName = true;
            this.imageCellTiny5.ShowResolutionWarning = true;
            this.imageCellTiny5.Size = new System.Drawing.Size(133, 143);
            this.imageCellTiny5.StaticContentControl = true;
            this.imageCellTiny5.TabIndex = 11;
            this.imageCellTiny5.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
            this.imageCellTiny5.Click += new System.EventHandler(this.imageCellTiny5_Click);
            this.imageCellTiny5.ImageCellClicked += new System.EventHandler(this.imageCellTiny5_Click);
            // 
            // imaViewer1
            // 
            this.imaViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer1.ForeColor = System.Drawing.Color.White;
            this.imaViewer1.Location = new System.Drawing.Point(378, 151);
            this.imaViewer1.Name = "imaViewer1";
            this.imaViewer1.Size = new System.Drawing.Size(720, 720);
            this.imaViewer1.TabIndex = 12;
            // 
            // filenameLbl
            // 
            this.filenameLbl.DatabaseKey = null;
            this.filenameLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.filenameLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCell;
            this.filenameLbl.ForeColor = System.Drawing.Color.White;
            this.filenameLbl.IdentifierForControl = null;
            this.filenameLbl.Location = new System.Drawing.Point(378, 120);
            this.filenameLbl.Name = "filenameLbl";
            this.filenameLbl.Size = new System.Drawing.Size(720, 28);
            this.filenameLbl.StaticContentControl = true;
            this.filenameLbl.TabIndex = 14;
            this.filenameLbl.Text = "filenameLbl";
            this.filenameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.filenameLbl.TextAlignLocked = false;
            this.filenameLbl.TextColorKey = "ImageCell.Filename";
            this.filenameLbl.TextDatabaseKey = null;
            this.filenameLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCell;
            this.filenameLbl.TextMargin = 0;
            this.filenameLbl.TextOpacity = ((short)(255));
            this.filenameLbl.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
            this.filenameLbl.TextUseParentText = true;
            this.filenameLbl.Trimming = System.Drawing.StringTrimming.EllipsisPath;
            // 
            // imageIndexLbl
            // 
            this.imageIndexLbl.BackColor = System.Drawing.Color.White;
            this.imageIndexLbl.DatabaseKey = null;
            this.imageIndexLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.imageIndexLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCell;
            this.imageIndexLbl.ForeColor = System.Drawing.Color.White;
            this.imageIndexLbl.IdentifierForControl = null;
            this.imageIndexLbl.Location = new System.Drawing.Point(1171, 120);
            this.imageIndexLbl.Name = "imageIndexLbl";
            this.imageIndexLbl.Size = new System.Drawing.Size(170, 28);
            this.imageIndexLbl.StaticContentControl = true;
            this.imageIndexLbl.TabIndex = 15;
            this.imageIndexLbl.Text = "8888A";
            this.imageIndexLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.imageIndexLbl.TextAlignLocked = false;
            this.imageIndexLbl.TextColorKey = "ImageCell.ID";
            this.imageIndexLbl.TextDatabaseKey = null;
            this.imageIndexLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCell;
            this.imageIndexLbl.TextMargin = 0;
            this.imageIndexLbl.TextOpacity = ((short)(255));
            this.imageIndexLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageIndexLbl.TextUseParentText = true;
            this.imageIndexLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // resolutionWarnIcon
            // 
            this.resolutionWarnIcon.DatabaseKey = "TN8ImageCellXL.WarningGlyph";
            this.resolutionWarnIcon.IdentifierForControl = "TN8ImageCellXL.WarningGlyph";
            this.resolutionWarnIcon.Location = new System.Drawing.Point(142, 873);
            this.resolutionWarnIcon.Name = "resolutionWarnIcon";
            this.resolutionWarnIcon.Size = new System.Drawing.Size(25, 23);
            this.resolutionWarnIcon.StaticContentControl = false;
            this.resolutionWarnIcon.TabIndex = 16;
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "TN8ImageCellXL.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_SmallButtonLabel;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(295, 936);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 17;
            this.quantityUpBtn.Text = "quantityUpBtn";
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_SmallButtonLabel;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = ((short)(255));
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            this.quantityUpBtn.AutoClick += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "TN8ImageCellXL.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_SmallButtonLabel;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(295, 1004);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 18;
            this.quantityDownBtn.Text = "imageButton1";
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_SmallButtonLabel;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = ((short)(255));
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            this.quantityDownBtn.AutoClick += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // highlightTextLbl
            // 
            this.highlightTextLbl.DatabaseKey = "FormBatchCustomSelect2.EnlargeUpsellText";
            this.highlightTextLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.highlightTextLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog_Prompt;
            this.highlightTextLbl.ForeColor = System.Drawing.Color.White;
            this.highlightTextLbl.IdentifierForControl = null;
            this.highlightTextLbl.Location = new System.Drawing.Point(1561, 765);
            this.highlightTextLbl.Name = "highlightTextLbl";
            this.highlightTextLbl.Size = new System.Drawing.Size(277, 96);
            this.highlightTextLbl.StaticContentControl = true;
            this.highlightTextLbl.TabIndex = 41;
            this.highlightTextLbl.Text = "highlightText";
            this.highlightTextLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.highlightTextLbl.TextAlignLocked = false;
            this.highlightTextLbl.TextColorKey = null;
            this.highlightTextLbl.TextDatabaseKey = "FormBatchCustomSelect2.EnlargeUpsellText";
            this.highlightTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog_Prompt;
            this.highlightTextLbl.TextMargin = 0;
            this.highlightTextLbl.TextOpacity = ((short)(255));
            this.highlightTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.highlightTextLbl.TextUseParentText = true;
            this.highlightTextLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // viewerBkrd
            // 
            this.viewerBkrd.DatabaseKey = "TN1ImageCell.RegularBackground";
            this.viewerBkrd.IdentifierForControl = "TN1ImageCell.RegularBackground";
            this.viewerBkrd.Location = new System.Drawing.Point(126, 110);
            this.viewerBkrd.Name = "viewerBkrd";
            this.viewerBkrd.Size = new System.Drawing.Size(1225, 795);
            this.viewerBkrd.StaticContentControl = false;
            this.viewerBkrd.TabIndex = 42;
            // 
            // selectedIcon
            // 
            this.selectedIcon.DatabaseKey = "TN1ImageCellXL.UnSelectedIcon";
            this.selectedIcon.IdentifierForControl = "TN1ImageCellXL.UnSelectedIcon";
            this.selectedIcon.Location = new System.Drawing.Point(126, 110);
            this.selectedIcon.Name = "selectedIcon";
            this.selectedIcon.Size = new System.Drawing.Size(32, 32);
            this.selectedIcon.StaticContentControl = false;
            this.selectedIcon.TabIndex = 44;
            // 
            // orderFields
            // 
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(1491, 890);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 45;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // pleaseWaitLbl
            // 
            this.pleaseWaitLbl.DatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.pleaseWaitLbl.ForeColor = System.Drawing.Color.White;
            this.pleaseWaitLbl.IdentifierForControl = null;
            this.pleaseWaitLbl.Location = new System.Drawing.Point(540, 369);
            this.pleaseWaitLbl.Name = "pleaseWaitLbl";
            this.pleaseWaitLbl.Size = new System.Drawing.Size(400, 288);
            this.pleaseWaitLbl.StaticContentControl = true;
            this.pleaseWaitLbl.TabIndex = 46;
            this.pleaseWaitLbl.Text = "pleaseWaitLbl";
            this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pleaseWaitLbl.TextAlignLocked = false;
            this.pleaseWaitLbl.TextColorKey = "ImageCell1.PleaseWait";
            this.pleaseWaitLbl.TextDatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.pleaseWaitLbl.TextMargin = 0;
            this.pleaseWaitLbl.TextOpacity = ((short)(255));
            this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.TextUseParentText = true;
            this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageCellTiny1
            // 
            this.imageCellTiny1.IdentifierForControl = null;
            this.imageCellTiny1.LocalizedCoordsLanguage = "";
            this.imageCellTiny1.Location = new System.Drawing.Point(535, 918);
            this.imageCellTiny1.MaxProductQuantity = 999;
            this.imageCellTiny1.Name = "imageCellTiny1";
            this.imageCellTiny1.ProductNameLabel = "";
            this.imageCellTiny1.ProductQuantity = 0;
            this.imageCellTiny1.ResWarnIconKey = "TN32ImageCellXL.WarningGlyph";
            this.imageCellTiny1.Selected = false;
            this.imageCellTiny1.SelectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND1";
            this.imageCellTiny1.ShowProductName = true;
            this.imageCellTiny1.ShowResolutionWarning = true;
            this.imageCellTiny1.Size = new System.Drawing.Size(133, 143);
            this.imageCellTiny1.StaticContentControl = true;
            this.imageCellTiny1.TabIndex = 47;
            this.imageCellTiny1.UnSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
            this.imageCellTiny1.Click += new System.EventHandler(this.imageCellTiny1_Click);
            this.imageCellTiny1.ImageCellClicked += new System.EventHandler(this.imageCellTiny1_Click);
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(383, 936);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(109, 114);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 49;
            this.quantityLabel.Text = "Number of 4 x 6\" Prints";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = "Form.SmallButtonLabel";
            this.quantityLabel.TextDatabaseKey = "";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = ((short)(255));
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityValue
            // 
            this.quantityValue.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            this.quantityValue.ForeColor = System.Drawing.Color.White;
            this.quantityValue.Location = new System.Drawing.Point(296, 980);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(53, 26);
            this.quantityValue.TabIndex = 53;
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = "ImageCell.Quantity";
            this.quantityValue.TextDatabaseKey = "";
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.quantityValue.TextMargin = 5;
            this.quantityValue.TextOpacity = ((short)(255));
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            // 
            // rotateBtn
            // 
            this.rotateBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.rotateBtn.Checked = false;
            this.rotateBtn.DatabaseKey = "Edit.Rotate";
            this.rotateBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.rotateBtn.Hilighted = false;
            this.rotateBtn.IdentifierForControl = null;
            this.rotateBtn.Location = new System.Drawing.Point(1505, 248);
            this.rotateBtn.Name = "rotateBtn";
            this.rotateBtn.SecureLogging = false;
            this.rotateBtn.Size = new System.Drawing.Size(150, 150);
            this.rotateBtn.StaticContentControl = true;
            this.rotateBtn.TabIndex = 54;
            this.rotateBtn.Text = "rotateBtn";
            this.rotateBtn.TextAlignLocked = false;
            this.rotateBtn.TextColorKey = "Form.SmallButtonLabel";
            this.rotateBtn.TextDatabaseKey = "FormBatchCustomSelect2.RotateButton";
            this.rotateBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.rotateBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rotateBtn.TextMargin = 0;
            this.rotateBtn.TextOpacity = ((short)(255));
            this.rotateBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateBtn.TextUseParentText = false;
            this.rotateBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateBtn.UseVisualStyleBackColor = true;
            this.rotateBtn.Click += new System.EventHandler(this.rotateBtn_Click);
            // 
            // zoomCropBtn
            // 
            this.zoomCropBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.zoomCropBtn.Checked = false;
            this.zoomCropBtn.DatabaseKey = "Edit.ZoomCrop";
            this.zoomCropBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.zoomCropBtn.Hilighted = false;
            this.zoomCropBtn.IdentifierForControl = null;
            this.zoomCropBtn.Location = new System.Drawing.Point(1708, 248);
            this.zoomCropBtn.Name = "zoomCropBtn";
            this.zoomCropBtn.SecureLogging = false;
            this.zoomCropBtn.Size = new System.Drawing.Size(150, 150);
            this.zoomCropBtn.StaticContentControl = true;
            this.zoomCropBtn.TabIndex = 55;
            this.zoomCropBtn.Text = "zoomCropBtn";
            this.zoomCropBtn.TextAlignLocked = false;
            this.zoomCropBtn.TextColorKey = "Form.SmallButtonLabel";
            this.zoomCropBtn.TextDatabaseKey = "FormBatchCustomSelect2.ZoomCropButton";
            this.zoomCropBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.zoomCropBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.zoomCropBtn.TextMargin = 0;
            this.zoomCropBtn.TextOpacity = ((short)(255));
            this.zoomCropBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomCropBtn.TextUseParentText = false;
            this.zoomCropBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomCropBtn.UseVisualStyleBackColor = true;
            this.zoomCropBtn.Click += new System.EventHandler(this.zoomCropBtn_Click);
            // 
            // enhancementBtn
            // 
            this.enhancementBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.enhancementBtn.Checked = false;
            this.enhancementBtn.DatabaseKey = "Edit.Enhancement";
            this.enhancementBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.enhancementBtn.Hilighted = false;
            this.enhancementBtn.IdentifierForControl = null;
            this.enhancementBtn.Location = new System.Drawing.Point(1505, 401);
            this.enhancementBtn.Name = "enhancementBtn";
            this.enhancementBtn.SecureLogging = false;
            this.enhancementBtn.Size = new System.Drawing.Size(150, 150);
            this.enhancementBtn.StaticContentControl = true;
            this.enhancementBtn.TabIndex = 56;
            this.enhancementBtn.Text = "enhancementBtn";
            this.enhancementBtn.TextAlignLocked = false;
            this.enhancementBtn.TextColorKey = "Form.SmallButtonLabel";
            this.enhancementBtn.TextDatabaseKey = "FormBatchCustomSelect2.EnhancementButton";
            this.enhancementBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.enhancementBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.enhancementBtn.TextMargin = 0;
            this.enhancementBtn.TextOpacity = ((short)(255));
            this.enhancementBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enhancementBtn.TextUseParentText = false;
            this.enhancementBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enhancementBtn.UseVisualStyleBackColor = true;
            this.enhancementBtn.Click += new System.EventHandler(this.enhancementBtn_Click);
            // 
            // moreEditsBtn
            // 
            this.moreEditsBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.moreEditsBtn.Checked = false;
            this.moreEditsBtn.DatabaseKey = "FormBatchCustomSelect2.MoreEdits";
            this.moreEditsBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.moreEditsBtn.Hilighted = false;
            this.moreEditsBtn.IdentifierForControl = null;
            this.moreEditsBtn.Location = new System.Drawing.Point(1708, 401);
            this.moreEditsBtn.Name = "moreEditsBtn";
            this.moreEditsBtn.SecureLogging = false;
            this.moreEditsBtn.Size = new System.Drawing.Size(150, 150);
            this.moreEditsBtn.StaticContentControl = true;
            this.moreEditsBtn.TabIndex = 57;
            this.moreEditsBtn.Text = "moreEditsBtn";
            this.moreEditsBtn.TextAlignLocked = false;
            this.moreEditsBtn.TextColorKey = "Form.SmallButtonLabel";
            this.moreEditsBtn.TextDatabaseKey = "FormBatchCustomSelect2.MoreEditsButton";
            this.moreEditsBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.moreEditsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.moreEditsBtn.TextMargin = 0;
            this.moreEditsBtn.TextOpacity = ((short)(255));
            this.moreEditsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreEditsBtn.TextUseParentText = false;
            this.moreEditsBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.moreEditsBtn.UseVisualStyleBackColor = true;
            this.moreEditsBtn.Click += new System.EventHandler(this.moreEditsBtn_Click);
            // 
            // favorite1Btn
            // 
            this.favorite1Btn.ButtonSize = new System.Drawing.Size(111, 91);
            this.favorite1Btn.Checked = false;
            this.favorite1Btn.DatabaseKey = "FormBatchCustomSelect2.Favorite1";
            this.favorite1Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.favorite1Btn.Hilighted = false;
            this.favorite1Btn.IdentifierForControl = null;
            this.favorite1Btn.Location = new System.Drawing.Point(1495, 598);
            this.favorite1Btn.Name = "favorite1Btn";
            this.favorite1Btn.SecureLogging = false;
            this.favorite1Btn.Size = new System.Drawing.Size(133, 153);
            this.favorite1Btn.StaticContentControl = true;
            this.favorite1Btn.TabIndex = 58;
            this.favorite1Btn.Text = "favorite1Btn";
            this.favorite1Btn.TextAlignLocked = false;
            this.favorite1Btn.TextColorKey = "Dialog.ButtonText";
            this.favorite1Btn.TextDatabaseKey = "";
            this.favorite1Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.favorite1Btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.favorite1Btn.TextMargin = 0;
            this.favorite1Btn.TextOpacity = ((short)(255));
            this.favorite1Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favorite1Btn.TextUseParentText = true;
            this.favorite1Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.favorite1Btn.UseVisualStyleBackColor = true;
            this.favorite1Btn.Click += new System.EventHandler(this.favorite1Btn_Click);
            // 
            // favorite2Btn
            // 
            this.favorite2Btn.ButtonSize = new System.Drawing.Size(111, 91);
            this.favorite2Btn.Checked = false;
            this.favorite2Btn.DatabaseKey = "FormBatchCustomSelect2.Favorite2";
            this.favorite2Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.favorite2Btn.Hilighted = false;
            this.favorite2Btn.IdentifierForControl = null;
            this.favorite2Btn.Location = new System.Drawing.Point(1633, 598);
            this.favorite2Btn.Name = "favorite2Btn";
            this.favorite2Btn.SecureLogging = false;
            this.favorite2Btn.Size = new System.Drawing.Size(133, 153);
            this.favorite2Btn.StaticContentControl = true;
            this.favorite2Btn.TabIndex = 59;
            this.favorite2Btn.Text = "favorite2Btn";
            this.favorite2Btn.TextAlignLocked = false;
            this.favorite2Btn.TextColorKey = "Dialog.ButtonText";
            this.favorite2Btn.TextDatabaseKey = "";
            this.favorite2Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.favorite2Btn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.favorite2Btn.TextMargin = 0;
            this.favorite2Btn.TextOpacity = ((short)(255));
            this.favorite2Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.favorite2Btn.TextUseParentText = true;
            this.favorite2Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.favorite2Btn.UseVisualStyleBackColor = true;
            this.favorite2Btn.Click += new System.EventHandler(this.favorite2Btn_Click);
            // 
            // moreSizesBtn
            // 
            this.moreSizesBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.moreSizesBtn.Checked = false;
            this.moreSizesBtn.DatabaseKey = "FormBatchCustomSelect2.MoreSizes";
            this.moreSizesBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.moreSizesBtn.Hilighted = false;
            this.moreSizesBtn.IdentifierForControl = null;
            this.moreSizesBtn.Location = new System.Drawing.Point(1772, 598);
            this.moreSizesBtn.Name = "moreSizesBtn";
            this.moreSizesBtn.SecureLogging = false;
            this.moreSizesBtn.Size = new System.Drawing.Size(133, 153);
            this.moreSizesBtn.StaticContentControl = true;
            this.moreSizesBtn.TabIndex = 60;
            this.moreSizesBtn.Text = "moreSizesBtn";
            this.moreSizesBtn.TextAlignLocked = false;
            this.moreSizesBtn.TextColorKey = "Dialog.ButtonText";
            this.moreSizesBtn.TextDatabaseKey = "FormBatchCustomSelect2.MoreSizesButton";
            this.moreSizesBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextPrompt;
            this.moreSizesBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.moreSizesBtn.TextMargin = 0;
            this.moreSizesBtn.TextOpacity = ((short)(255));
            this.moreSizesBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreSizesBtn.TextUseParentText = false;
            this.moreSizesBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.moreSizesBtn.UseVisualStyleBackColor = true;
            this.moreSizesBtn.Click += new System.EventHandler(this.moreSizesBtn_Click);
            // 
            // enlargementsLbl
            // 
            this.enlargementsLbl.DatabaseKey = "FormBatchCustomSelect2.EnlargementsLabel";
            this.enlargementsLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.enlargementsLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextMessage;
            this.enlargementsLbl.ForeColor = System.Drawing.Color.White;
            this.enlargementsLbl.IdentifierForControl = null;
            this.enlargementsLbl.Location = new System.Drawing.Point(1504, 560);
            this.enlargementsLbl.Name = "enlargementsLbl";
            this.enlargementsLbl.Size = new System.Drawing.Size(390, 31);
            this.enlargementsLbl.StaticContentControl = true;
            this.enlargementsLbl.TabIndex = 28;
            this.enlargementsLbl.Text = "enlargementsLbl";
            this.enlargementsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enlargementsLbl.TextAlignLocked = false;
            this.enlargementsLbl.TextColorKey = null;
            this.enlargementsLbl.TextDatabaseKey = "FormBatchCustomSelect2.EnlargementsLabel";
            this.enlargementsLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form_BottomTextMessage;
            this.enlargementsLbl.TextMargin = 0;
            this.enlargementsLbl.TextOpacity = ((short)(255));
            this.enlargementsLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enlargementsLbl.TextUseParentText = true;
            this.enlargementsLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // panelLine2
            // 
            this.panelLine2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelLine2.Location = new System.Drawing.Point(1489, 875);
            this.panelLine2.Name = "panelLine2";
            this.panelLine2.Size = new System.Drawing.Size(421, 1);
            this.panelLine2.TabIndex = 61;
            this.panelLine2.TabStop = false;
            // 
            // FormBatchCustomSelect2XL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelLine2);
            this.Controls.Add(this.moreSizesBtn);
            this.Controls.Add(this.favorite2Btn);
            this.Controls.Add(this.favorite1Btn);
            this.Controls.Add(this.moreEditsBtn);
            this.Controls.Add(this.enhancementBtn);
            this.Controls.Add(this.zoomCropBtn);
            this.Controls.Add(this.rotateBtn);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.enlargementsLbl);
            this.Controls.Add(this.highlightTextLbl);
            this.Controls.Add(this.imageCellTiny4);
            this.Controls.Add(this.imageCellTiny1);
            this.Controls.Add(this.imageCellTiny5);
            this.Controls.Add(this.imageCellTiny3);
            this.Controls.Add(this.imageCellTiny2);
            this.Controls.Add(this.imaViewer1);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.pleaseWaitLbl);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.imageIndexLbl);
            this.Controls.Add(this.selectedIcon);
            this.Controls.Add(this.resolutionWarnIcon);
            this.Controls.Add(this.filenameLbl);
            this.Controls.Add(this.viewerBkrd);
            this.MessageTextKey = "FormBatchCustomSelect2.Message";
            this.Name = "FormBatchCustomSelect2XL";
            this.ScreenTitleTextKey = "FormBatchCustomSelect2XL.ScreenTitle";
            this.ShowInTaskbar = false;
            this.Text = "FormBatchCustomSelect2";
            this.Controls.SetChildIndex(this.viewerBkrd, 0);
            this.Controls.SetChildIndex(this.filenameLbl, 0);
            this.Controls.SetChildIndex(this.resolutionWarnIcon, 0);
            this.Controls.SetChildIndex(this.selectedIcon, 0);
            this.Controls.SetChildIndex(this.imageIndexLbl, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.imaViewer1, 0);
            this.Controls.SetChildIndex(this.imageCellTiny2, 0);
            this.Controls.SetChildIndex(this.imageCellTiny3, 0);
            this.Controls.SetChildIndex(this.imageCellTiny5, 0);
            this.Controls.SetChildIndex(this.imageCellTiny1, 0);
            this.Controls.SetChildIndex(this.imageCellTiny4, 0);
            this.Controls.SetChildIndex(this.highlightTextLbl, 0);
            this.Controls.SetChildIndex(this.enlargementsLbl, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.rotateBtn, 0);
            this.Controls.SetChildIndex(this.zoomCropBtn, 0);
            this.Controls.SetChildIndex(this.enhancementBtn, 0);
            this.Controls.SetChildIndex(this.moreEditsBtn, 0);
            this.Controls.SetChildIndex(this.favorite1Btn, 0);
            this.Controls.SetChildIndex(this.favorite2Btn, 0);
            this.Controls.SetChildIndex(this.moreSizesBtn, 0);
            this.Controls.SetChildIndex(this.panelLine2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // Set before anything else so thumbnail callbacks triggered during activation are
            // accepted.
            _formActive = true;
            // The viewer and every cell stay hidden until the controller delivers an image for
            // them.
            HideViewers();
            ShowPassiveUpsell(false);
            // Forces UpdatePreview below to see a change and request the preview even if the same
            // index was shown on the previous visit.
            _curPreviewIndex = -1;
            // Subscribed before EnteringForm and before any image request, so replies the
            // controller raises afterwards reach the form; RemoveCallbackHandlers undoes all
            // three.
            MyController.PreviewReady += new FormBatchCustomSelect2.PreviewReadyHandler(MyController_PreviewReady);
            MyController.ThumbnailReady += new FormBatchCustomSelect2.ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ShowPassiveUpsell += new FormBatchCustomSelect2.ShowPassiveUpsellHandler(MyController_ShowPassiveUpsell);
            MyController.EnteringForm();

            // Order totals
            orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
            orderFields.MaxSelectableVisible = false;

            // Enlargement section
            bool enlargementsEnabled = MyController.EnlargementsEnabled;
            enlargementsLbl.Visible = enlargementsEnabled;
            moreSizesBtn.Visible = enlargementsEnabled;
            // The enlargement branch picks the normal message and title keys, the other branch the
            // no-enlargement ones; a null message key keeps the current MessageTextKey.
            if (enlargementsEnabled)
            {
                if (_messageTextKey != null)
                    MessageTextKey = _messageTextKey;
                ScreenTitleTextKey = _titleTextKey;
                string favorite = MyController.FavoriteSize1;
                // A null favourite size hides its button; otherwise the size text, for example
                // 5x7, goes through GetMetricOrEnglishKey and then GetTextString to become the
                // button label.
                if (favorite != null)
                {
                    favorite1Btn.Text = _mm.GetTextString(_mm.GetMetricOrEnglishKey(favorite));
                    favorite1Btn.Show();
                }
                else
                    favorite1Btn.Hide();

                favorite = MyController.FavoriteSize2;
                if (favorite != null)
                {
                    favorite2Btn.Text = _mm.GetTextString(_mm.GetMetricOrEnglishKey(favorite));
                    favorite2Btn.Show();
                }
                else
                    favorite2Btn.Hide();

            }
            else
            {
                if (_noEnlargementsTextKey != null)
                    MessageTextKey = _noEnlargementsTextKey;
                ScreenTitleTextKey = _noEnlargementsTitleKey;
                favorite1Btn.Hide();
                favorite2Btn.Hide();
            }
            // Applied after both branches so a controller override wins over either message key.
            if (MyController.MessageTextIDOverride != null)
                MessageTextKey = MyController.MessageTextIDOverride;

            // Quantity section
            bool showQuantity = MyController.ShowQuantityControl;
            quantityUpBtn.Visible = showQuantity;
            quantityDownBtn.Visible = showQuantity;
            quantityLabel.Visible = showQuantity;
            quantityValue.Visible = showQuantity;

            // Edits section
            bool visible = MyController.ShowEditsButton;
            moreEditsBtn.Visible = visible;

            // Zoom Crop section
            visible = MyController.ShowZoomCropButton;
            zoomCropBtn.Visible = visible;

            // Enhancement section
            visible = MyController.ShowEnhancementButton;
            enhancementBtn.TextDatabaseKey = MyController.GetEnhancementText;
            enhancementBtn.Visible = visible;

            _notifyMaxPrints = MyController.NotifyMaxPrints;

            // Loaded before UpdateControls so the quantity buttons start in the right enabled
            // state for the initial image.
            _curQuantity = MyController.GetThumbnailQuantity(MyController.InitialImageIndex);

            // Hide enlargement section if there are too many products
            if (MyController.NumRelatedProducts >= NumThumbnails)
            {
                enlargementsLbl.Hide();
                favorite1Btn.Hide();
                favorite2Btn.Hide();
                moreSizesBtn.Hide();
            }

            // Make sure these guys aren't visible right away. They are pretty buggy, you don't want to
            // see them flash right as the form displays
            filenameLbl.Text = "";
            // Blanked here and filled in by MyController_PreviewReady once the image arrives.
            imageIndexLbl.Text = "";
            quantityValue.Text = "";
            quantityLabel.Text = "";

            // Update the preview image
            UpdatePreview(MyController.InitialImageIndex);
            MyController.SetCurrentProduct(MyController.InitialImageIndex);
            UpdateControls();
            UpdateThumbnails();

            // If we are showing the Prints Ordered amount and it is wide Format then use "Poster Prints Ordered"
            if ((orderFields.PrintsOrderedVisible) && (MyController.IsWide()))
            {
                // Only the label key changes; the value shown still comes from PrintsOrdered in
                // UpdateControls.
                orderFields.setPrintsOrderedLabel = "OrderInformation.PosterPrintsOrdered";
            }
        }
        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// The Done action is shown on every visit and leads to HandleAction.
        /// </summary>
        public bool ActionVisible { get { return true; } }
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
        public string ActionTextKey { get { return "Common.Done"; } }

        #endregion

        #region IKioskForm Overrides

        public override void HandleAction()
        {
            // Timers and event handlers are torn down before the base navigates, so no tick or
            // controller callback runs against the form after it has been left.
            LeavingFormCleanup();
            RemoveCallbackHandlers();

            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            // VerifyPrevious does the cleanup itself when the base allows going back; when it
            // refuses, the form stays active with its timers and handlers intact.
            if (VerifyPrevious())
                MyController.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            LeavingFormCleanup();
            RemoveCallbackHandlers();

            return base.HandleStartOver();
        }

        protected override bool VerifyPrevious()
        {
            // Cleanup only happens once the base has agreed, so a refused back keeps the form
            // working.
            bool ret = base.VerifyPrevious();

            if (ret)
            {
                LeavingFormCleanup();
                RemoveCallbackHandlers();
            }
            return ret;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Walks a chain of early returns and shows the warning only when all pass; with a maximum
        /// of 500, 501 prints ordered and no earlier warning it shows, while 500 ordered does not.
        /// A maximum of -1 means unlimited, and wide-format orders are never checked.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            // Is the message disabled?
            if ((_notifyMaxPrints == false) || (MyController.IsWide()))
                return;

            int maximumPrints = MyController.MaximumPrintCount;

            // Unlimited prints
            if (maximumPrints == -1)
                return;

            // Not over the max
            if (MyController.PrintsOrdered <= maximumPrints)
                return;

            // Have we already alerted the user?
            if (MyController.PrintsExceededWarningDisplayed)
                return;

            ShowPrintsExceededWarning(maximumPrints);
        }

        /// <summary>
        /// Shows a modal box whose text substitutes the maximum and the current print count into
        /// FormBatchSelectTN.TooManyPictures; ShowDialog blocks until it is dismissed, then the
        /// controller is told the warning was shown so MaximumPrintCountCheck can skip it next
        /// time.
        /// </summary>
        private void ShowPrintsExceededWarning(int maximum)
        {
            KioskMessageBoxXL msgBox = new KioskMessageBoxXL();

            msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgBox.LabelDatabaseKeys = "Common.OK";
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;

            string msg = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPictures", new string[] { maximum.ToString(), MyController.PrintsOrdered.ToString() });
            msgBox.MessageDatabaseKey = msg;

            msgBox.Owner = this;
            DialogResult ret = msgBox.ShowDialog();
            int selection = msgBox.ButtonPressed;

            msgBox.Dispose();
            msgBox = null;

            MyController.PrintsExceededWarningDisplayed = true;
        }

        /// <summary>
        /// Hides the preview, the please-wait label and all five cells, whatever the number of
        /// related products.
        /// </summary>
        private void HideViewers()
        {
            imaViewer1.Hide();
            pleaseWaitLbl.Hide();
            for (int index = 0; index < NumThumbnails; index++)
                _thumbnailCells[index].Hide();
        }

        private void UpdateControls()
        {
            // Cart totals are refreshed only when the order total or prints ordered is shown,
            // since those are the values read from the cart.
            if (orderFields.OrderTotalVisible || orderFields.PrintsOrderedVisible)
                MyController.RefreshCartTotals();

            if (orderFields.OrderTotalVisible)
                orderFields.OrderTotal = MyController.OrderTotal;
            if (orderFields.TotalPicturesVisible)
                orderFields.TotalPictures = MyController.TotalImages.ToString();
            if (orderFields.PrintsOrderedVisible)
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();

            // Runs last so the quantity buttons and the print limit check see the refreshed
            // totals.
            UpdateQuantityControl();
        }

        /// <summary>
        /// Always cancels any pending render and flash and hides the label; only for a new index
        /// does it hide the viewer, start the flash, move the selection and start a new 200 ms
        /// render. Passing the current index again therefore just stops the flashing and drops any
        /// render not yet fired.
        /// </summary>
        private void UpdatePreview(int index)
        {
            RenderTimer = null;
            PleaseWaitFlashTimer = null;
            pleaseWaitLbl.Hide();
            if (_curPreviewIndex != index)
            {
                imaViewer1.Hide();
                PleaseWaitFlashTimer.Start();
                if(_curPreviewIndex >= 0)
                    _thumbnailCells[_curPreviewIndex].Selected = false;
                _curPreviewIndex = index;
                _thumbnailCells[_curPreviewIndex].Selected = true;
                RenderTimer.Start();
            }
        }

        /// <summary>
        /// Any pending thumbnail request is discarded first; with one related product or none no
        /// thumbnail is requested, so the cells stay hidden.
        /// </summary>
        private void UpdateThumbnails()
        {
            ThumbnailRenderTimer = null;
            if (MyController.NumRelatedProducts > 1)
                ThumbnailRenderTimer.Start();
        }

        #endregion

        #region All your event handler methods

        /// <summary>
        /// Like every edit and size button except rotate, it tears down timers and handlers before
        /// handing the current index to the controller.
        /// </summary>
        private void zoomCropBtn_Click(object sender, EventArgs e)
        {
            LeavingFormCleanup();
            RemoveCallbackHandlers();
            MyController.ZoomCropButtonPressed(_curPreviewIndex);
        }

        private void rotateBtn_Click(object sender, EventArgs e)
        {
            // Stays disabled until MyController_PreviewReady re-enables it, so a second rotation
            // cannot be asked for before the rotated preview arrives.
            rotateBtn.Enabled = false;
            MyController.RotateImage(_curPreviewIndex);
            // The thumbnail is refreshed only when thumbnails are shown at all, matching the
            // more-than-one test in UpdateThumbnails.
            MyController.NeedPreviewImage(_curPreviewIndex, imaViewer1.Height > imaViewer1.Width ? imaViewer1.Height : imaViewer1.Width);
            if (MyController.NumRelatedProducts > 1)
                MyController.NeedThumbnailImage(_curPreviewIndex, (int)_thumbnailCells[_curPreviewIndex].MaxImageSize);
        }

        private void moreEditsBtn_Click(object sender, EventArgs e)
        {
            LeavingFormCleanup();
            RemoveCallbackHandlers();
            MyController.MoreEditsButtonPressed(_curPreviewIndex);
        }

        private void enhancementBtn_Click(object sender, EventArgs e)
        {
            LeavingFormCleanup();
            RemoveCallbackHandlers();
            MyController.EnhancementButtonPressed(_curPreviewIndex);
        }

        private void favorite1Btn_Click(object sender, EventArgs e)
        {
            LeavingFormCleanup();
            RemoveCallbackHandlers();
            MyController.Favorite1ButtonPressed(_curPreviewIndex);
        }

        private void favorite2Btn_Click(object sender, EventArgs e)
        {
            LeavingFormCleanup();
            RemoveCallbackHandlers();
            MyController.Favorite2ButtonPressed(_curPreviewIndex);
        }

        private void moreSizesBtn_Click(object sender, EventArgs e)
        {
            LeavingFormCleanup();
            RemoveCallbackHandlers();
            MyController.MoreSizesButtonPressed(_curPreviewIndex);
        }

        private void imageCellTiny1_Click(object sender, EventArgs e)
        {
            // The preview is updated before the controller is told which product is current; cells
            // 2 to 5 follow the same pattern with indexes 1 to 4.
            UpdatePreview(0);
            MyController.SetCurrentProductID(0);
        }

        private void imageCellTiny2_Click(object sender, EventArgs e)
        {
            UpdatePreview(1);
            MyController.SetCurrentProductID(1);
        }

        private void imageCellTiny3_Click(object sender, EventArgs e)
        {
            UpdatePreview(2);
            MyController.SetCurrentProductID(2);
        }

        private void imageCellTiny4_Click(object sender, EventArgs e)
        {
            UpdatePreview(3);
            MyController.SetCurrentProductID(3);
        }

        private void imageCellTiny5_Click(object sender, EventArgs e)
        {
            UpdatePreview(4);
            MyController.SetCurrentProductID(4);
        }

        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            // UpdateQuantityControl disables this button once the maximum is reached, so with a
            // limit of 500 the count cannot be raised past 500 from here.
            _curQuantity++;
            quantityValue.Text = _curQuantity.ToString();
            MyController.SetThumbnailQuantity(_curPreviewIndex, _curQuantity);
            // The controller, the text field and the cell's badge are all updated so they agree
            // before UpdateControls refreshes totals.
            _thumbnailCells[_curPreviewIndex].ProductQuantity = _curQuantity;
            UpdateControls();
        }

        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            // The down button is disabled at zero by UpdateQuantityControl, so this never takes
            // the count below 0 from the screen.
            _curQuantity--;
            quantityValue.Text = _curQuantity.ToString();
            MyController.SetThumbnailQuantity(_curPreviewIndex, _curQuantity);
            _thumbnailCells[_curPreviewIndex].ProductQuantity = _curQuantity;
            UpdateControls();
        }

        private void _renderTimer_Tick(object sender, EventArgs e)
        {
            // Nulling the timer first makes it one-shot; the wait cursor covers the controller
            // call, which may return before the image is ready since the image comes back through
            // PreviewReady.
            RenderTimer = null;
            Cursor.Current = Cursors.WaitCursor;
            MyController.NeedPreviewImage(_curPreviewIndex, imaViewer1.Height > imaViewer1.Width ? imaViewer1.Height : imaViewer1.Width);
            Cursor.Current = Cursors.Default;
        }

        private void _thumbnailRenderTimer_Tick(object sender, EventArgs e)
        {
            ThumbnailRenderTimer = null;
            Cursor.Current = Cursors.WaitCursor;
            // Requests stop at the smaller of the product count and the cell count; with 3
            // products indexes 0 to 2 are requested and cells 4 and 5 stay hidden.
            for (int index = 0; (index < MyController.NumRelatedProducts) && (index < NumThumbnails); index++)
            {
                // Selection is reapplied here because the selected index may have changed during
                // the 200 ms delay.
                if (index == _curPreviewIndex)
                    _thumbnailCells[index].Selected = true;
                else
                    _thumbnailCells[index].Selected = false;
                MyController.NeedThumbnailImage(index, (int)_thumbnailCells[index].MaxImageSize);
            }
            Cursor.Current = Cursors.Default;
        }

        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            // Each 500 ms tick flips visibility, giving half a second shown and half a second
            // hidden.
            if (pleaseWaitLbl.Visible == true)
                pleaseWaitLbl.Hide();
            else
                pleaseWaitLbl.Show();
        }

        private void MyController_PreviewReady(int index, Image img)
        {
            // The controller may raise this from another thread; Invoke runs the same method on
            // the UI thread and waits for it.
            if (this.InvokeRequired)
            {
                this.Invoke(new FormBatchCustomSelect2.PreviewReadyHandler(MyController_PreviewReady), new object[] { index, img });
            }
            else
            {
                // The flash timer is disposed and the label hidden before the image is shown, so
                // the label cannot reappear over it.
                PleaseWaitFlashTimer = null;
                pleaseWaitLbl.Hide();
                imaViewer1.PreRenderedImageSource = img;
                imaViewer1.Show();
                filenameLbl.Text = MyController.GetThumbnailFilename(index);
                imageIndexLbl.Text = MyController.GetThumbnailID(index);
                quantityValue.Text = MyController.GetThumbnailQuantity(index).ToString();
                // The controller's size text, for example 4x6", is turned into a localized product
                // name and placed into the quantity label text.
                string productName = _mm.GetTextString(_mm.GetMetricOrEnglishKey(MyController.GetThumbnailInfo(index)));
                quantityLabel.Text = _mm.GetTextStringSubst("FormBatchCustomSelect2.QuantityLabel", new string[] { productName });
                // Reloaded so the up and down buttons act on the newly shown image's quantity.
                _curQuantity = MyController.GetThumbnailQuantity(index);
                UpdateControls();
                if (MyController.GetThumbnailQuantity(index) > 0)
                    selectedIcon.DatabaseKey = "TN1ImageCellXL.SelectedIcon";
                else
                    selectedIcon.DatabaseKey = "TN1ImageCellXL.UnSelectedIcon";
                resolutionWarnIcon.Visible = MyController.ShowWarningForThumbnail(index);
                // Re-enables rotation after a rotate click, which disabled it until this new
                // preview arrived.
                rotateBtn.Enabled = true;
            }
        }

        private void MyController_ThumbnailReady(int index, Image img)
        {
            // Dirty hack to prevent a flicker that was occuring since this
            // callback is called asynchronously
            if (_formActive == false)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new FormBatchCustomSelect2.ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
            }
            else
            {
                // The index is used directly into the five cells, so the controller must only
                // report indexes 0 to 4.
                _thumbnailCells[index].PreRenderedImageSource = img;
                _thumbnailCells[index].ShowResolutionWarning = MyController.ShowWarningForThumbnail(index);
                string productName = _mm.GetTextString(_mm.GetMetricOrEnglishKey(MyController.GetThumbnailInfo(index)));
                _thumbnailCells[index].ProductNameLabel = productName;
                _thumbnailCells[index].ProductQuantity = MyController.GetThumbnailQuantity(index);
                _thumbnailCells[index].Show();
            }
        }

        private void MyController_ShowPassiveUpsell()
        {
            // The highlight text stays visible until the next activation hides it again.
            ShowPassiveUpsell(true);
        }

        private void UpdateQuantityControl()
        {
            // Example: with a limit of 500 the up button is disabled at 500 and above; a limit of
            // -1 leaves it enabled at any count.
            if (MyController.MaximumPrintCount != -1 && _curQuantity >= MyController.MaximumPrintCount)
                quantityUpBtn.Enabled = false;
            else
                quantityUpBtn.Enabled = true;
            // Zero or less disables the down button and shows the unselected icon over the
            // preview; any positive count shows the selected icon.
            if (_curQuantity <= 0)
            {
                quantityDownBtn.Enabled = false;
                selectedIcon.DatabaseKey = "TN1ImageCellXL.UnSelectedIcon";
            }
            else
            {
                quantityDownBtn.Enabled = true;
                selectedIcon.DatabaseKey = "TN1ImageCellXL.SelectedIcon";
            }
            // Runs on each quantity change and totals refresh, so the limit warning can appear
            // right after a click.
            MaximumPrintCountCheck();
        }

        private void ShowPassiveUpsell(bool showIt)
        {
            // Shown only when the controller raises ShowPassiveUpsell; hidden on each activation.
            if (showIt)
                highlightTextLbl.Show();
            else
            { 
                highlightTextLbl.Hide();
                // Hack to force the controls to redraw in the correct location
                favorite1Btn.RefreshBackground();
                favorite1Btn.Update();
                favorite2Btn.RefreshBackground();
                favorite2Btn.Update();
                moreSizesBtn.RefreshBackground();
                moreSizesBtn.Update();
            }
        }

        private void RemoveCallbackHandlers()
        {
            // Removing with new delegate instances works because delegates compare equal when they
            // have the same target and method.
            MyController.PreviewReady -= new FormBatchCustomSelect2.PreviewReadyHandler(MyController_PreviewReady);
            MyController.ThumbnailReady -= new FormBatchCustomSelect2.ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ShowPassiveUpsell -= new FormBatchCustomSelect2.ShowPassiveUpsellHandler(MyController_ShowPassiveUpsell);
        }

        private void LeavingFormCleanup()
        {
            // Cleared first so thumbnail callbacks arriving during or after teardown are ignored.
            _formActive = false;

            // Make sure all of our timers are stopped
            PleaseWaitFlashTimer.Stop();
            PleaseWaitFlashTimer = null;
            RenderTimer.Stop();
            RenderTimer = null;
            ThumbnailRenderTimer.Stop();
            ThumbnailRenderTimer = null;
        }

        #endregion

        /// <summary>
        /// This form hides the queue manager button, both normally and when idle.
        /// </summary>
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
    }
}
