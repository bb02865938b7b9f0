





/*
 * Declares the composition form's controls, editors, panels and state fields, builds the form, and
 * releases its editor on disposal. The constructor sets up the designer controls, a logger, the
 * shared media support and an empty floating-image map, and leaves Editor null. Dispose detaches
 * the layer change handler from the current editor and clears its layers before the base form is
 * disposed. The text panel part of the class reads these fields, creating panels and timers on
 * demand and clearing them when the form is left.
 */
using Velneto.PM.Views.Keyboards;












using Velneto.PM.GUIComponentsXL;



using Velneto.PM.Views.Preview;



using System.Collections.Generic;






using System.Collections;



using Velneto.RetailPlatform.Gui.WinForm;






using Microsoft.ApplicationBlocks.UIProcess;



using Velneto.PM.GUIComponents;






using Velneto.PM.AppObjects;



using Velneto.RetailPlatform.Imaging.Common;






using Velneto.RetailPlatform.Imaging.Common.CTS;



using Velneto.RetailPlatform.Imaging.ImageObjects;



using Velneto.RetailPlatform.Media;



using Velneto.RetailPlatform.Input;



using Velneto.RetailPlatform.LayeredCompositeUtilities;



using Velneto.RetailPlatform.Logging;



using Velneto.PM.MIKEObjects;



using Velneto.RetailPlatform.Imaging.EditHelpers;



using Velneto.RetailPlatform.Imaging.Transforms;



using System.Windows.Forms;



using System.Drawing;



using System.Threading;










using Velneto.PM.CommonForms;







namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormMyGreetingsCompositionXL : KpkFormBaseXL, IKioskViewTransition3, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = null;
        /// <summary>
        /// The composite being edited; LeavingForm writes it back into Editor.
        /// </summary>
        private ILayeredComposite LayeredComposite { get; set; }
        /// <summary>
        /// The selected layer object; the text code checks it for ILayeredText before using any
        /// text members.
        /// </summary>
        private IEditableLayer LayeredObject { get; set; }
        private ImaCompositionEditor foldedCardEditor;
        private ImaCompositionEditor flatCardEditor;
        private ImageButton imageButtonNextSide;
        private ImageButton imageButtonPreviousSide;
        /// <summary>
        /// Null after construction; LeavingForm skips the write-back while it stays null.
        /// </summary>
        private IEditImage Editor { get; set; }
        private ImageButton imageButtonSide0;
        private ImageButton imageButtonSide1;
        private ImageButton imageButtonSide2;
        private ImageButton imageButtonSide3;
        private ImageBox imageBoxCardBackground;
        private TransparentLabel transparentLabelPleaseWait;

        /// <summary>
        /// Created on the first ShowTextOptionsPanel call and reused after that.
        /// </summary>
        private TextOptionsPanelXL _textOptionsPanel = null;
        /// <summary>
        /// Backing field for PleaseWaitFlashTimer, read and written under lock(this).
        /// </summary>
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer = null;
        /// <summary>
        /// Cleared at the start of LeavingForm.
        /// </summary>
        protected bool _formActive = false;
        private bool _imageHolePleaseWaitVisible = false;
        private TransparentLabel[] _imageHolePleaseWaitLabels = null;
        private System.Windows.Forms.Timer _imageHolePleaseWaitFlashTimer = null;
        private FormMorePicturesPanelXL _morePicturesPanel;
        private bool _rotateEnabled = true; // question about whether or not to activate rotate right/left/center
        /// <summary>
        /// The four move flags are set by UpdatePanelButtons from the editor's shift limits.
        /// </summary>
        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;
        private FormEditPicturePanelXL _editPicturePanel;
        private PositionDialogXL _positionPanel;
        private ColorSelectionPanel2XL _colorPanel;
        private CustomColorSelectionPanel _customColorPanel;
	    private FontSelectionPanel2XL _fontPanel;
        private AlignmentPanel2XL _alignmentPanel;
        private DragWindow _dragWindow;
        private System.Drawing.Point _dropPosition;
        private IMediaSupport _media;
        private TransparentLabel transparentLabelNavPath;
        private ImageButton imageButtonTextEdit;
        private TransparentLabel transparentLabelMiscText;
        private double minScale = 0.2;
        private Bitmap _placeHolderBmp = null, _emptyHoleBmp = null;
        private object editorTag = null;
        private double x;
        private double y;
        private double scale;
        private TransparentLabel transparentLabelChangeView;
        private double angle;
        private KioskMessageBoxXL _renderErrorDialog;
        /// <summary>
        /// When true, VerifyStartOver leaves without asking the base confirmation.
        /// </summary>
        private bool _forceStartOver = false;
        private bool _autoSelectEmptyImageHole = true; // Set to false to disable automatic selection of first empty image hole.
        private ImageButtonWithLabel imageButtonYourText;
        private ImageButtonWithLabel imageButtonEditPhoto;
        private ImageButtonWithLabel imageButtonYourPicture;
        /// <summary>
        /// The editor used by every text and picture action; Dispose detaches only from this one.
        /// </summary>
        private ImaCompositionEditor currentEditor;
        private ImageBox imageBoxBorderLessCardBackground;
        private Size _savedBackgroundSize;
        /// <summary>
        /// Used as its own lock object; LeavingForm clears it under that lock.
        /// </summary>
        private ArrayList _activePleaseWaitLabels = new ArrayList();
        /// <summary>
        /// Holds mappings between floating images and their placeholder layers.
        /// </summary>
        private Dictionary<FloatingImageLayer, Layer> FloatingImageHoleLayers { get; set; }

        /// <summary>
        /// The currently active .CTS file.
        /// </summary>
        private CTSFile ProductCTSFile { get; set; }

        /// <summary>
        /// Null when the controller does not implement this interface, since as is used rather than
        /// a cast.
        /// </summary>
        private FormMyGreetingsComposition.IController MyController
        {
            get { return this.Controller as FormMyGreetingsComposition.IController; }
        }
        private FormMyGreetingsComposition.IController2 MyController2
        {
            get { return this.Controller as FormMyGreetingsComposition.IController2; }
        }
        #region Constructor

        /// <summary>
        /// InitializeComponent runs first so the designer controls exist before the rest of the
        /// setup.
        /// </summary>
        public FormMyGreetingsCompositionXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormMyGreetingsComposition");
            _media = MediaSupport.Instance;
            Editor = null;
            this.FloatingImageHoleLayers = new Dictionary<FloatingImageLayer, Layer>();
        }
        #endregion
        private bool _addingPictureInProgress = false;
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on explicit disposal: the LayerChanged handler is removed
            // with an equal delegate, and the editor is hidden and its layers removed before the
            // base dispose.
            if (disposing)
            {
                if (null != currentEditor)
                {
                    currentEditor.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(pagePreviewComposition_LayerChanged);
                    currentEditor.Visible = false;
                    currentEditor.RemoveAllLayers(true);
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
