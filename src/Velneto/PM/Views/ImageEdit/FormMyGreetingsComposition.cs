/*
 * Declares the state of the greetings composition form and manages its lifetime. The constructor
 * builds the designer controls, a logger, the media singleton and an empty floating-hole map, with
 * no Editor yet. Dispose detaches the editor's LayerChanged handler and clears its layers before
 * releasing designer components. The fields hold the two composition editors and the one in use,
 * the floating edit panels, please-wait timers and labels, and scratch layer values used when
 * rotating text. Controller access goes through two interface views of the same Controller.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using ILayeredComposite = Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredComposite;
using IEditableLayer = Velneto.RetailPlatform.Imaging.ImageObjects.IEditableLayer;
using IEditImage = Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormMyGreetingsComposition : KpkFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings,
        IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private LoggingHelper _logger;
        private ImaCompositionEditor foldedCardEditor;
        private ImaCompositionEditor flatCardEditor;
        private ImageBox navigationBackground;
        private TransparentLabel transparentLabelNavPath;
        private ImaViewer Viewer;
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
        private ImageButton imageButtonTextEdit;
        private TransparentLabel transparentLabelYourText;
        private TransparentLabel transparentLabelEditPhoto;
        private TransparentLabel transparentLabelYourPhoto;
        private TransparentLabel transparentLabelMiscText;
        private ImageBox imageBoxCardBackground;
        private TransparentLabel transparentLabelPleaseWait;
        private TextOptionsPanel _textOptionsPanel;
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer;
        /// <summary>
        /// Also serves as the lock object when the labels are cleared.
        /// </summary>
        private System.Collections.ArrayList _activePleaseWaitLabels = new System.Collections.ArrayList();
        private Bitmap _placeHolderBmp;
        private Bitmap _emptyHoleBmp;

        /// <summary>
        /// Scratch values filled by GetLayerInfo when text is rotated; only the angle is written
        /// back.
        /// </summary>
        private object editorTag;
        private double x;
        private double y;
        private double scale;
        private TransparentLabel transparentLabelChangeView;

        private double angle;
        private KioskMessageBox _renderErrorDialog;

        protected bool _formActive;
        private bool _imageHolePleaseWaitVisible;
        private TransparentLabel[] _imageHolePleaseWaitLabels;
        private System.Windows.Forms.Timer _imageHolePleaseWaitFlashTimer;

        /// <summary>
        /// When true, start-over skips the base confirmation.
        /// </summary>
        private bool _forceStartOver = false;

        private FormMorePicturesPanel _morePicturesPanel;
        private FormEditPicturePanel _editPicturePanel;
        private PositionDialog _positionPanel;
        private ColorSelectionPanel2 _colorPanel;
        private CustomColorSelectionPanel _customColorPanel;
		private FontSelectionPanel2 _fontPanel;
        private AlignmentPanel2 _alignmentPanel;

        // drag & drop
        private DragWindow _dragWindow;
        private Point _dropPosition;
        /// <summary>
        /// media instance.
        /// </summary>
        private IMediaSupport _media;

        /// <summary>
        /// Editor used by all selection, shift, size and layer queries in the editing code; Dispose
        /// unhooks and clears only this one.
        /// </summary>
        private ImaCompositionEditor currentEditor;
        private Size _savedBackgroundSize;
        private bool _addingPictureInProgress;

        private ILayeredComposite LayeredComposite { get; set; }
        private IEditableLayer LayeredObject { get; set; }
        private IEditImage Editor { get; set; }
        /// <summary>
        /// Created empty in the constructor, so it is never null afterwards.
        /// </summary>
        private Dictionary<FloatingImageLayer, Layer> FloatingImageHoleLayers { get; set; }
        private CTSFile ProductCTSFile { get; set; }
        
        private bool _rotateEnabled = true;
        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;

        double minScale = 0.2;

        private bool _autoSelectEmptyImageHole = true;

        /// <summary>
        /// InitializeComponent runs first so the designer controls exist before anything else is
        /// set. Editor starts null, which makes LeavingForm skip the composite write-back until it
        /// is assigned.
        /// </summary>
        public FormMyGreetingsComposition(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _logger = new LoggingHelper("FormMyGreetingsComposition");

            _media = MediaSupport.Instance;

            Editor = null;
            FloatingImageHoleLayers = new Dictionary<FloatingImageLayer, Layer>();
        }

        /// <summary>
        /// Both are casts with as, so each is null when Controller does not implement that
        /// interface.
        /// </summary>
        IController MyController { get { return Controller as IController; } }

        IController2 MyController2 { get { return Controller as IController2; } }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup happens only when disposing is true. The handler is removed before
            // the layers are cleared, so any LayerChanged raised while clearing no longer reaches
            // this form. base.Dispose always runs last.
            if( disposing )
            {
                if (currentEditor != null)
                {
                    currentEditor.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(pagePreviewComposition_LayerChanged);
                    currentEditor.Visible = false;
                    currentEditor.RemoveAllLayers(true);
                }

                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
    }
}
