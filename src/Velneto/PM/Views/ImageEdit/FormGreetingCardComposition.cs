/*
 * Declares the fields, construction and disposal of the greeting card composition view, a form
 * based on KpkFormBase that implements the panel, view-transition, drag-target and font-list
 * interfaces. The fields hold the composition editor controls, navigation and side buttons, option
 * panels, please-wait labels with their flash timers, transform values, per-direction move and
 * rotate flags and a queue of layer change events. The constructor builds the designer controls
 * first, then creates the logger, takes the shared media instance and starts with no image editor
 * and an empty floating-layer map. Dispose detaches from and empties the composition editor before
 * it releases the component container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormGreetingCardComposition.  This class
    /// represents the view for editing a greeting card.
    /// </summary>
    public partial class FormGreetingCardComposition : KpkFormBase, IMorePicturesPanel, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        #region velneto
        /// <summary>
        /// Component container that Dispose releases only when disposing is true and the container
        /// is not null.
        /// </summary>
        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        private ImaCompositionEditor foldedCardEditor;
        private ImageBox navigationBackground;
        private ImageButton imageButtonSave;
        private ImageButton imageButtonPrevious;
        private ImageButton imageButtonStartOver;
        private TransparentLabel saveLabel;
        private TransparentLabel previousLabel;
        private TransparentLabel startOverLabel;
        private ImageButton imageButtonNextSide;
        private ImageButton imageButtonPreviousSide;
        private ImageButton imageButtonSide0;
        private ImageButton imageButtonSide1;
        private ImageButton imageButtonSide2;
        private ImageButton imageButtonSide3;
        private ImageButton imageButtonYourPicture;
        private ImageButton imageButtonEditPhoto;
        private ImageButton imageButtonYourText;
        private TransparentLabel transparentLabelYourText;
        private TransparentLabel transparentLabelEditPhoto;
        private TransparentLabel transparentLabelYourPhoto;
        private ImageBox imageBoxCardBackground;
        private TransparentLabel transparentLabelPleaseWait;
        private TextOptionsPanel _textOptionsPanel;
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer;
        protected bool _formActive;
        private bool _imageHolePleaseWaitVisible;
        private TransparentLabel[] _imageHolePleaseWaitLabels;
        private System.Windows.Forms.Timer _imageHolePleaseWaitFlashTimer;
        private FormMorePicturesPanel _morePicturesPanel;
        private FormEditPicturePanel _editPicturePanel;
        private PositionDialog _positionPanel;
        private ColorSelectionPanel2 _colorPanel;
        private CustomColorSelectionPanel _customColorPanel;
        private FontSelectionPanel2 _fontPanel;
        private AlignmentPanel2 _alignmentPanel;
        private DragWindow _dragWindow;
        private Point _dropPosition;
        private IMediaSupport _media;
        private TransparentLabel transparentLabelNavPath;
        private ImageButton imageButtonTextEdit;
        private TransparentLabel transparentLabelMiscText;
        private Object editorTag;
        private double x;
        private double y;
        private double scale;
        private TransparentLabel transparentLabelChangeView;
        private double angle;

        /// <summary>
        /// Created empty along with the form, so code that adds to or clears the list never meets a
        /// null reference.
        /// </summary>
        private ArrayList _activePleaseWaitLabels = new ArrayList();
        private KioskMessageBox _renderErrorDialog;
        private bool _forceStartOver;
        private ImaCompositionEditor currentEditor;

        private Size _savedBackgroundSize;
        private bool _guiUpdateInProgress;

        /// <summary>
        /// The constructor sets this to null, so it stays null until something assigns an editor.
        /// </summary>
        private IEditImage Editor { get; set; }
        /// <summary>
        /// Maps each floating image layer to its Layer; the constructor starts it as an empty
        /// dictionary rather than null.
        /// </summary>
        private Dictionary<FloatingImageLayer, Layer> FloatingImageHoleLayers { get; set; }
        private CTSFile ProductCTSFile { get; set; }

        /// <summary>
        /// Both controller views cast Controller with as, so each one is null when the controller
        /// does not implement that interface.
        /// </summary>
        private IController MyController { get { return Controller as IController; } }
        private IController2 MyController2 { get { return Controller as IController2; } }

        /// <summary>
        /// Rotation and all four move directions start enabled.
        /// </summary>
        private bool _rotateEnabled = true;
        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;

        private double minScale = .2;
        private bool _autoSelectEmptyImageHole = true;

        /// <summary>
        /// Created empty along with the form; as a Queue it hands layer change events back in the
        /// order they were added.
        /// </summary>
        private Queue<LayerChangedEvent> layerChangedQueue = new Queue<LayerChangedEvent>();

        #endregion

        /// <summary>
        /// Starts at -1 until a text layer index is stored.
        /// </summary>
        private int mAddedTextLayerIndex = -1;

        public FormGreetingCardComposition(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormGreetingCardComposition");

            // get the Media object
            _media = MediaSupport.Instance;

            Editor = null;
            // Starting with an empty map lets lookups and adds run without a null check.
            FloatingImageHoleLayers =
                new Dictionary<FloatingImageLayer, Layer>();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The editor steps run only when CompositionEditor is not null.
                if (CompositionEditor != null)
                {
                    // Detaching the LayerChanged handler first keeps the editor from calling back
                    // into this form while it is hidden and emptied.
                    CompositionEditor.LayerChanged -= pagePreviewComposition_LayerChanged;
                    CompositionEditor.Visible = false;
                    CompositionEditor.RemoveAllLayers(true);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            // base.Dispose runs whether or not disposing is true; only the managed cleanup above
            // depends on it.
            base.Dispose(disposing);
        }
    }
}
