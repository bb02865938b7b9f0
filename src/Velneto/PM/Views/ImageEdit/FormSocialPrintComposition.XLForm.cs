using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.EditHelpers;

using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Social Print composition view
    /// </summary>
    [System.CLSCompliant(false)]
    public partial class FormSocialPrintCompositionXL : GUIComponents.KpkFormBaseXL,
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
                                              IProvideFontNameList
    {
        #region Private Members

        private ImaCropViewer layout1;
        private ImaCropViewer layout2;
        private ImaCropViewer layout3;
        private ImaCropViewer layout4;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox yellowReflect;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel previousProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel nextProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel changeViewLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor previewComposition;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel pleaseWaitLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel editButton;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScrollBox1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel newSourceButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel changeTheme;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel AddTextButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel XofYLabel;

        /// <summary>
        /// Variable to manage Panel Visibility
        /// </summary>
        private bool _panelVisible;

        /// <summary>
        /// Variable to manage Layout Change Process
        /// </summary>
        private bool _isChangingLayout;

        /// <summary>
        /// Track current theme index
        /// </summary>
        private int _backgroundPanelThemeIndex;

        /// <summary>
        /// this is used to detect clicks in the holes portion of the backgrounds
        /// </summary>
        private bool doNotDrag;
        private bool noHighlights;

        /// <summary>
        /// a workaround for the composition editor SetCurrentLayer method taking a scary long time to complete
        /// </summary>
        private bool _rendering;

        private LoggingHelper _logger;

        private bool _replacingPicture;

        /// <summary>
        /// index into _imgArray of the image we will currently be editing as a result of edit
        /// button clicked, set to our initial image when form loads
        /// </summary>
        protected int _initialImage;

        /// <summary>
        /// Variable to track if the form is active/focused
        /// </summary>
        protected bool _formActive;

        /// <summary>Panel used for edit functionality</summary>
        private FormEditPicturePanelXL _editPicturePanel;

        /// <summary>
        /// Please wait labels shown over the image holes
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] _imageHolePleaseWaitLabels;

        /// <summary>
        /// Variable to track if an edit is in progress
        /// </summary>
        private bool _editing;

        /// <summary>
        /// Timer used to delay activation
        /// </summary>
        private System.Windows.Forms.Timer _delayActivateTimer;

        /// <summary>
        /// Variable to manage Product Change Process
        /// </summary>
        private bool _isChangingProduct;

        /// <summary>Panel used for Change Background Product</summary>
        private FormChangeBackgroundPanelXL _changeBackgroundPanel;

        private TextOptionsPanelXL _textOptionsPanel;
        private object editorTag;
        private double x;
        private double y;
        private double scale;
        private double angle;
        /// <summary>Panel used for Position functionality</summary>
        private PositionDialogXL _positionPanel;
        
        /// <summary>Panel used for Text Color functionality</summary>
        private ColorSelectionPanel2XL _colorPanel;

        /// <summary>Panel used for Text Color functionality</summary>
        private CustomColorSelectionPanel _customColorPanel;

        /// <summary>
        /// Panel used for selecting fonts
        /// </summary>
        private FontSelectionPanel2XL _fontPanel;

        /// <summary>
        /// Panel used for selecting alignment
        /// </summary>
        private AlignmentPanel2XL _alignmentPanel;

        /// <summary>
        /// index into holes and images of the currently active hole self a viewButtonPressed
        /// </summary>
        private int _editActiveImageHole = -1;

        private ViewSettings _viewSettings;

        /// <summary>
        /// Current form orientation based on Shopping Cart
        /// </summary>
        protected OrientationEnum _currentFormOrientation = OrientationEnum.Portrait;

        // the following references for controls whose existence is optional
        private bool _actionButtonVisible = true;

        /// <summary>
        /// switch to indicate Move Down button should be enabled or not
        /// </summary>
        private bool _moveDownEnabled = true;

        /// <summary>
        /// switch to indicate Move Up button should be enabled or not
        /// </summary>
        private bool _moveUpEnabled = true;

        /// <summary>
        /// switch to indicate Move Left button should be enabled or not
        /// </summary>
        private bool _moveLeftEnabled = true;

        /// <summary>
        /// switch to indicate Move Right button should be enabled or not
        /// </summary>
        private bool _moveRightEnabled = true;

        /// <summary>
        /// Current quantity being displayed
        /// </summary>
        private int _curQuantity = 1;

        protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;

        /// <summary>minimum magnification level enabled</summary>
        private double minScale = 0.1;

        /// <summary>
        /// Array holding all active instances of the Please Wait Dialog, for SPC aggressive preload
        /// </summary>
        private ArrayList _activePleaseWaitLabels = new ArrayList();

        private Velneto.PM.CommonForms.PleaseWaitDialog _pleaseWaitDlg = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityValue;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel DeleteProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel NoBordersLabel;

        /// <summary>
        /// Array of currently displayed image cells, for SPC aggressive preload
        /// </summary>
        private IBatchSelectionImageCell3[] _imageCells;

        private bool _toggleMode = false;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Position where an item was dropped
        /// </summary>
        private System.Drawing.Point _dropPosition;

        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        private static extern bool GetCursorPos(ref System.Drawing.Point lpPoint);

        /// <summary>
        /// make it easier to find the current product in the shopping cart
        /// </summary>
        private FormSocialPrintComposition.IController MyController
        {
            get
            {
                if (Controller == null)
                    return null;

                return Controller as FormSocialPrintComposition.IController;
            }
        } // MyController

        private FormSocialPrintComposition.IController3 MyController3
        {
            get
            {
                return Controller as FormSocialPrintComposition.IController3;
            }
        } // MyController3

        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage Editor
        {
            get;
            set;
        }

        private Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredComposite LayeredComposite
        {
            get;
            set;
        }

        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditableLayer LayeredObject
        {
            get;
            set;
        }

        private GUIComponents.DragWindow _dragWindow;

        private bool isMouseDown;
        private System.Drawing.Size _savedBackgroundSize;
        private System.Drawing.Bitmap _emptyHoleBmp;

        /// <summary>
        /// player index to keep track of which page is showing
        /// </summary>
        private int _page = -1;

        /// <summary>
        /// Get the number of image holes currently visible.  This is needed so that
        /// we don't try to create objects for currently non-visible holes.
        /// </summary>
        private int _visibleImageCells = 6;

        #endregion

        #region OverRides
        /// <summary>
        /// Initializes a new instance of the <see cref="FormSocialPrintCompositionXL"/> class
        /// </summary>
        /// <param name="viewSettings">
        /// A reference to the view's settings.
        /// It will include the starting page index into the Images array if this
        /// view is being reloaded after returning to the BatchSelection view.
        /// </param>
        /// <remarks>
        /// Since the designer functions are have limitations, this is the constructor
        /// that will be called as we enter this view.
        /// </remarks>
        public FormSocialPrintCompositionXL(ViewSettings viewSettings) : base(viewSettings)
        {
            _viewSettings = viewSettings;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _logger = new LoggingHelper("FormSocialPrintComposition");

            _pleaseWaitDlg = new Velneto.PM.CommonForms.PleaseWaitDialog();

            if (null != _pleaseWaitDlg)
            {
                _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.PrimaryFontBold);
            }
        }

        #region Disposal
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //Un-hook Event handlers.
                UnHookAllEventHandlers();
                
                ((Control)previewComposition).MouseDown -= new MouseEventHandler(imaViewer_MouseDown);
                ((Control)previewComposition).MouseUp -= new MouseEventHandler(imaViewer_MouseUp);
                ((Control)previousProductButton).Click -= new EventHandler(previousProductButton_Click);
                ((Control)nextProductButton).Click -= new EventHandler(nextProductButton_Click);
                ((Control)newSourceButton).Click -= new EventHandler(newSourceButton_Click);
                ((Control)editButton).Click -= new EventHandler(buttonEdit_Click);

                if (null != _pleaseWaitDlg)
                {
                    ((Control)_pleaseWaitDlg).Visible = false;
                    ((Component)_pleaseWaitDlg).Dispose();
                    _pleaseWaitDlg = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion
    }
}
