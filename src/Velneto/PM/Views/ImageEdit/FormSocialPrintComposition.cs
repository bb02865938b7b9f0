/*
 * Declares the state and lifetime handling of a kiosk form for editing a composition: layout
 * thumbnails, product navigation and quantity buttons, text-editing panels, a drag window, and a
 * preview composition editor that takes mouse input. The constructor hands the view settings to
 * the base form, builds the designer controls, then creates a logger and a please-wait dialog.
 * Dispose detaches the mouse and click handlers, disposes the wait dialog and the designer
 * container, and then calls the base Dispose. Controller access goes through two properties that
 * cast the base Controller to the interface each caller needs.
 */
namespace Velneto.PM.Views.ImageEdit {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using Velneto.PM.AppObjects;
    using Velneto.PM.CommonForms;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.EditHelpers;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;

    using Velneto.PM.Views.SelectionViews;
    using Velneto.PM.Views.Preview;




    [CLSCompliant(false)]
    public partial class FormSocialPrintComposition :
        KpkFormBase,
        IKioskViewTransition,
        IKioskActionSettings,
        IEditPicturePanel,
        IDragWindowTarget,
		IProvideScrollingControls,
        IProvideIRenderables4,
        IProvideIRenderables3,
        IProvideIRenderables2,
        IProvideIRenderables,
        IChangeBackgroundPanel,
        ITextEditPanel,
        IProvideFontNameList {
        
        /// <summary>
        /// Starts at -1, so no zero-based page index is selected before one is assigned.
        /// </summary>
        private int _page = -1;
        private int _visibleImageCells = 6;
        
        protected Velneto.PM.GUIComponents.OrderInformationFields orderFields = null;

        #region Private/Protected Variables

        Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        private bool _replacingPicture = false;
        
        // Keeps track of the hole that the picture being edited belongs to.
        protected int _initialImage = 0; 
        /// <summary>
        /// Starts false; nothing in this constructor sets it.
        /// </summary>
        protected bool _formActive = false;

        // For determining gui localization.
        protected OrientationEnum _currentFormOrientation = OrientationEnum.Landscape;

        FormEditPicturePanel _editPicturePanel;

        /// <summary>
        /// Left null here; the array of per-hole wait labels is created elsewhere, while the
        /// ArrayList below starts out empty.
        /// </summary>
        TransparentLabel[] _imageHolePleaseWaitLabels = null;
        
        ArrayList _activePleaseWaitLabels = new ArrayList();

        ViewSettings _viewSettings = null;

        // SEE: ITextEditPanel interface in case you wondered about 'text editing'
        // state variables go here
        private FormChangeBackgroundPanel           _changeBackgroundPanel;
        private int                                 _backgroundPanelThemeIndex = 0;
        private TextOptionsPanel                    _textOptionsPanel;
        private bool                                _editing = false;
        
        private object                              editorTag = null;
        /// <summary>
        /// Starts at -1, which is never a valid array index, so no image hole is marked active for
        /// text editing at construction.
        /// </summary>
        private int                                 _editActiveImageHole = -1; 

        /// <summary>
        /// Scratch values for one layer's position, scale and angle, kept as fields so several
        /// methods can share them.
        /// </summary>
        private double                              x, y, scale, angle;
        private PositionDialog                      _positionPanel;
        private ColorSelectionPanel2                _colorPanel;
        private CustomColorSelectionPanel           _customColorPanel;
        private FontSelectionPanel2                 _fontPanel;
        private AlignmentPanel2                     _alignmentPanel;

        private bool                                _panelVisible   = false;

        //hold the current background size
        private System.Drawing.Size                 _savedBackgroundSize;
        //hold the background bitmap that won't rotate because the layered comp is rotated
        private System.Drawing.Bitmap               _emptyHoleBmp = null;

        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so its handler may touch
        /// controls directly.
        /// </summary>
        private System.Windows.Forms.Timer          _delayActivateTimer;

        /// <summary>
        /// Designer component container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container     components;
        
        private ImageBox yellowReflect;
        private ImageBox blueReflection1;
        private ImageBox blueReflection2;
        private ImageButton newSourceButton;
        private TransparentLabel newSourceLabel;
        private ImageButton previousProductButton;
        private ImageButton nextProductButton;
        private TransparentLabel changeViewLabel;
        private TransparentLabel DeleteLayoutLabel;
        private ImaCompositionEditor previewComposition;
        private TransparentLabel pleaseWaitLbl;
        /// <summary>
        /// Set while a layout or product change is under way, so the code that runs afterwards can
        /// tell the change apart from an ordinary refresh.
        /// </summary>
        private bool         _isChangingLayout   = false;
        private bool         _isChangingProduct  = false;

        private PleaseWaitDialog _pleaseWaitDlg = null;
        private ImageButton editButton;
        private TransparentLabel editLabel;

        private bool                _toggleMode = false;
        /// <summary>
        /// Pointer to the selection "Nervous System"
        /// </summary>
        private IBatchSelectionImageCell3[] _imageCells;

        /// <summary>
        /// This class serves as a DragWindowTarget via its Implementation of IDragWindowTarget
        /// </summary>
        private DragWindow _dragWindow;
        /// <summary>
        /// Handle to Capture Mouse for CompositionViewer Drag Event
        /// </summary>
        private bool isMouseDown = false;
        private bool doNotDrag = false;
        private bool noHighlights = false;
        private SmoothScrollBox smoothScrollBox1;
        private ImageBox navigationBackground;
        private ImageButton changeTheme;
        private TransparentLabel changeThemeLabel;
        private ImageButton AddTextButton;
        private TransparentLabel AddTextLabel;
        private TransparentLabel XofYLabel;
        private ImaCropViewer layout1;
        private ImaCropViewer layout2;
        private ImaCropViewer layout3;
        private ImaCropViewer layout4;

        private ImageButton quantityUpBtn;
        private TransparentLabel quantityValue;
        private ImageButton quantityDownBtn;
        private TransparentLabel quantityLabel;
        private ImageButton DeleteProductButton;
        private TransparentLabel NoBordersLabel;
        private Point _dropPosition;

        /// <summary>
        /// The four move flags start true, and minScale starts at 0.1, the smallest scale value
        /// held for a layer.
        /// </summary>
        private bool _actionButtonVisible = true;
        private int _curQuantity = 1;
        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;
        private double minScale = 0.1;

        /// <summary>
        /// Starts false; it marks a render as already running.
        /// </summary>
        private bool _rendering = false;
        #endregion

        /// <summary>
        /// Win32 GetCursorPos fills the point with the cursor position in screen coordinates and
        /// returns false if the call fails.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        private static extern bool GetCursorPos(ref Point lpPoint);

        #region IProvideIRenderables Members
        /// <summary>
        /// Private auto-properties that hold the editor, the layered composite and the selected
        /// editable layer, so methods can share them without extra fields.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage Editor { get; set; }
        private Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredComposite LayeredComposite { get; set; }
        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditableLayer LayeredObject { get; set; }
        #endregion
        
        #region Public Interfaces

        /// <summary>
        /// Returns null when there is no controller; otherwise the 'as' cast also yields null if
        /// the controller does not implement IController.
        /// </summary>
        private IController MyController {
            get {
                if (Controller == null) {
                   return null; 
                }

                return Controller as IController;
            }
        }

        /// <summary>
        /// The 'as' cast returns null both when Controller is null and when it does not implement
        /// IController3, so callers must check the result.
        /// </summary>
        private IController3 MyController3 {
            get {
                return Controller as IController3; 
            }
        }

        #endregion
        
        #region Constructors, Life Cycle, Dispose

        /// <summary>
        /// The view settings go to the base form and are also kept in _viewSettings;
        /// InitializeComponent has to run before any code that touches the designer controls.
        /// </summary>
        public FormSocialPrintComposition(ViewSettings viewSettings)
            : base(viewSettings) {
            _viewSettings = viewSettings;

            // Required for Win Form Designer support
            InitializeComponent();

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSocialPrintComposition");

            // The dialog label gets the text key "Dialog.PleaseWait" and the dialog-text font
            // category.
            _pleaseWaitDlg = new PleaseWaitDialog();
            if (_pleaseWaitDlg != null) {
                _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.DialogText);
            }
        }

        /// <summary>
        /// Managed cleanup runs only when disposing is true; base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                UnHookAllEventHandlers();

                // Remove all mouse listenters
                previewComposition.MouseDown -= new MouseEventHandler(imaViewer_MouseDown);
                // Removing a handler with a new delegate instance works because delegates compare
                // equal when their target and method match.
                previewComposition.MouseMove -= new MouseEventHandler(imaViewer_MouseMove);
                previewComposition.MouseUp   -= new MouseEventHandler(imaViewer_MouseUp);

                // Remove Click2Event from the Product Selection Buttons
                previousProductButton.Click  -= new EventHandler(previousProductButton_Click);
                nextProductButton.Click      -= new EventHandler(nextProductButton_Click);
        		newSourceButton.Click        -= new EventHandler(newSourceButton_Click);
                editButton.Click             -= new EventHandler(buttonEdit_Click);

                // The dialog is hidden before it is disposed, and the field is set to null so
                // later null checks treat it as gone.
                if (_pleaseWaitDlg != null) {
                    _pleaseWaitDlg.Visible	        = false;
                    _pleaseWaitDlg.Dispose();
			        _pleaseWaitDlg			        = null;
                }

                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

    }
}
