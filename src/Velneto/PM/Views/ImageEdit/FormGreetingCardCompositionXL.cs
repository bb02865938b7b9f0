using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;               //for StringBuilder

using Velneto.PM.AppObjects;
using Velneto.PM.CommonFormsXL;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.PM.Views.Keyboards; //For KeyboardAttachedEvent

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.PM.Views.Preview;
using Velneto.PM.MIKEObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Setting up Greetings Cards
    /// This class is used for both greeetings cards and folded greeting cards
    ///====================================
    /// Greeting Card Setup Sequence
    ///====================================
    /// 1) Create an ImaEditor object. For Greeting Cards, only a single page needs to be defined.
    ///
    /// 2) Attach the ImaEditor object with the desired card information to a FormGreetingCardComposition
    ///    object and display the form.
    ///
    /// 3) Add the greeting card page represented by the ImaEditor to the form.
    ///
    /// 4) If it exists, load the clear panel during the Show() method of the
    ///    greeting card page you wish to edit, usually performed in the form Controller.
    ///    A clear panel is optional for some products, but usually needed for greeting beards,
    ///    greeting cards, and FCC_7s products
    ///
    /// 5) Define the card border using the function DefineCardBorder() and the appropriate card dimensions.
    ///
    /// 6) Define the editable image area(s) using the function DefineImageArea() and the appropriate image region dimensions.
    ///    First set up any floating images.
    ///    Next set up the non-floating image, using the 'last' parameter of DefineImageArea() to tell
    ///    the dialog when the image setup is complete.
    ///
    /// 7) Call the function GreetingCardComposeFront() to build and draw the current version (easy) or
    ///    call the function GreetingCardRenderFront() to create the high resolution final version (takes longer).
    ///
    ///</summary>
    public partial class FormGreetingCardCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        private System.ComponentModel.Container components = null;
        LoggingHelper _logger;

        #region CONFIGURATION SETTINGS
        private bool _rotateEnabled = true;
        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;
        private double minScale = 0.2;
        private bool _autoSelectEmptyImageHole = true;
        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor foldedCardEditor;
        private ArrayList _activePleaseWaitLabels = new ArrayList();

        private Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor CompositionEditor { get; set; }
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonNextSide;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonPreviousSide;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonSide0;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonSide1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonSide2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonSide3;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxCardBackground;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelPleaseWait;
        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage Editor { get; set; }
        private Dictionary<FloatingImageLayer,Layer> FloatingImageHoleLayers {get;set;}
        private CTSFile ProductCTSFile { get; set; }
        private TextOptionsPanelXL _textOptionsPanel;
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer;

        private FormGreetingCardComposition.IController MyController
        {
            get { return base.Controller as FormGreetingCardComposition.IController; }
        }

        private FormGreetingCardComposition.IController2 MyController2
        {
            get { return base.Controller as FormGreetingCardComposition.IController2; }
        }

        // derived constructors must set this value after base.InitializeComponent() is called
        protected bool _formActive = false;

        private bool _imageHolePleaseWaitVisible = false;
        private TransparentLabel[] _imageHolePleaseWaitLabels;
        private System.Windows.Forms.Timer _imageHolePleaseWaitFlashTimer;

        private FormMorePicturesPanelXL _morePicturesPanel;
        private FormEditPicturePanelXL _editPicturePanel;
        private PositionDialogXL _positionPanel;
        private ColorSelectionPanel2XL _colorPanel;
        private CustomColorSelectionPanel _customColorPanel;
        private FontSelectionPanel2XL _fontPanel;
        private AlignmentPanel2XL _alignmentPanel;
        private Velneto.PM.GUIComponents.DragWindow _dragWindow;
        private Point _dropPosition;
        IMediaSupport _media;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelNavPath;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonTextEdit;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelMiscText;

        private object editorTag;
        private double x;
        private double y;
        private double scale;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelChangeView;
        // used in SetupEditPicturePanel (OPP and FDC)
        private double angle;
        private Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL _renderErrorDialog;
        private bool _forceStartOver = false;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButtonYourText;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButtonEditPhoto;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButtonYourPicture;
        private Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor currentEditor;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel imageBoxBorderLessCardBackground;
        private Size _savedBackgroundSize;  // used by FCC_3441 to take off the trucated bottom
        private bool _guiUpdateInProgress = false;

        // Concept for queuing layer changed events
        // This code was added to act as an 'event driver' when simple tasks like deleteing a seperate image hole layer
        // to make a combined image hole needed to be performed.
        #region LayerChangedEvent Queue FOR TEXT AND IMAGE SITUATIONS
        Queue<LayerChangedEvent> layerChangedQueue = new Queue<LayerChangedEvent>();
        #endregion

        int mAddedTextLayerIndex = -1;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormGreetingCardCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            // setup loggers
            this._logger = new LoggingHelper("FormGreetingCardComposition");

            _media = MediaSupport.Instance;
            Editor = null;
            FloatingImageHoleLayers = new Dictionary<FloatingImageLayer, Layer>();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Clean up any resources being used.
            if (disposing)
            {
                // prevent any filghting with getting perference or applying perferences, which can 
                // crash if object disposed events occur on background threads
                if (null != CompositionEditor)
                {
                    CompositionEditor.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(pagePreviewComposition_LayerChanged);
                    CompositionEditor.Visible = false;
                    CompositionEditor.RemoveAllLayers(true);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
