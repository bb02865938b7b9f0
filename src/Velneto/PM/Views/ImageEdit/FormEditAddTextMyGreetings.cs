/*
 * Provides a kiosk screen for adding and editing text on a product page inside a composition
 * editor control, where text layers are selected, moved, scaled and rotated. Activation asks the
 * controller to begin editing and posts a preview request; when PagePreviewReady fires, the editor
 * is rebuilt from the controller's layered composite, background first, then one layer per layered
 * object, plus a new text layer in adding-text mode. Editor LayerChanged events write position,
 * rotation and scale back into the layered objects and refresh enable flags kept on the
 * controller. Navigation drops empty text layers before committing the composite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;


using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.MIKEObjects;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Hosts the text editing screen and implements the view transition and text edit panel
    /// callbacks, so option panels built with this form as owner can read and change the selected
    /// text through it; most of the state it reports is stored on the controller rather than in
    /// this form.
    /// </summary>
    public class FormEditAddTextMyGreetings : FormEditAddTextWithPreview, IKioskViewTransition, ITextEditPanel
    {
        #region Dummy controller

        /// <summary>
        /// Created lazily by MyController when no controller is attached and DebugMode is on, so
        /// the form can run without a real controller; it is reused on later reads.
        /// </summary>
        private DummyController _dummy;

        #endregion

        private PositionDialog _positionPanel;
        private ColorSelectionPanel2 _colorPanel;
        private FontSelectionPanel2 _fontPanel;
        private AlignmentPanel2 _alignmentPanel;
        private CustomColorSelectionPanel _customColorPanel;
        private TextOptionsPanel _textOptionsPanel;
        public ILayeredBackground _background;
        private LoggingHelper _logger;
        /// <summary>
        /// The editor control currently on the form; ResetImaCompositionEditor disposes and
        /// replaces this instance, so code must read the field at the time of use instead of
        /// holding an older reference.
        /// </summary>
        private ImaCompositionEditor imaCompositionEditor1;
        /// <summary>
        /// Set on activation and cleared by NavigateOne and NavigateTwo; RenderPreview and the
        /// preview-ready handler return early while it is false, which drops previews that arrive
        /// after the user has left the screen.
        /// </summary>
        private bool _formActive;
        /// <summary>
        /// True while the text box holds sample text selected as a whole; the first keystroke after
        /// that replaces or clears the sample before the base class handles the key.
        /// </summary>
        private bool _isSampleText;
        /// <summary>
        /// Buffers filled by GetLayerInfo in RotateText; after the call only the angle is used, to
        /// compute the next rotation.
        /// </summary>
        private object editorTag;
        private double x;
        private double y;
        private double scale;
        private double angle;
        /// <summary>
        /// Lets VerifyPrevious return true without the base check so a failed start of editing can
        /// go back to the previous screen; set just before HandlePrevious and cleared again later
        /// in KioskViewActivated.
        /// </summary>
        private bool _forcePrevious;
        /// <summary>
        /// Gates SetMovedToTrue in the Offset branch of the layer-changed handler;
        /// SetupImaCompositionEditor clears it around SetLayerMaxScale so an offset reported while
        /// the scale limit is applied is not recorded as a user move of a caption.
        /// </summary>
        private bool textMovedByMouse;
        private System.ComponentModel.IContainer components;
        private ImageButton textOptionsBtn;
        private TransparentLabel textOptionsLbl;
        private TransparentLabel suggestedTextLbl;
        private System.Windows.Forms.TextBox suggestedTextField;
        private TransparentLabel nextTextAreaLbl;
        private ImageButton nextTextAreaBtn;
        /// <summary>
        /// The layered object from the most recent LayerChanged event; UseOriginalLocation,
        /// OriginalXLocation, OriginalYLocation and SetMovedToTrue read its client node, so those
        /// methods act on the last layer the editor reported rather than on the current selection.
        /// </summary>
        private ILayeredObject lo
        {
            get;
            set;
        }
        /// <summary>
        /// Source of localized strings; the constructor reads the placeholder caption from it.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Results of CanShiftSelectedLayer, refreshed in UpdatePanelButtons and RenderImage and
        /// reported by the move*Enabled properties; they stay true until the first refresh.
        /// </summary>
        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;
        /// <summary>
        /// Placeholder caption used for a new text layer when the controller has no default
        /// caption; loaded in the constructor.
        /// </summary>
        private string defaultYourText = "";
        /// <summary>
        /// Page width and height in inches, 6.5 by 4.5 until FindProductDimensions reads the
        /// product; passed to ConvertToTextSize so a font size becomes a text size for this page.
        /// </summary>
        private double width = 6.5;
        private double height = 4.5;
        /// <summary>
        /// Upper scale limit handed to text layers; FindProductDimensions sets it to at least 1,
        /// and a location limit region replaces it with the region width during setup.
        /// </summary>
        private double maxScale = 1d;
        /// <summary>
        /// CanShrinkSelectedLayer reports false once the selected layer's scale is at or below this
        /// value.
        /// </summary>
        private double minScale = 0.2;
        /// <summary>
        /// Pan step reported through PanAmt.
        /// </summary>
        private float _panAmt = 0.01f;
        /// <summary>
        /// Pushed to the controller on activation; the layer-changed handler raises the
        /// controller's line limit above this when a suggested text has this many lines or more.
        /// </summary>
        private int _maxLines = 40;
        private int _maxCharacters = 100;

        /// <summary>
        /// Signature of PagePreviewReady; the handler re-posts itself through this delegate when
        /// called off the UI thread.
        /// </summary>
        public delegate void PagePreviewReadyHandler(int page, CreativePageInfo pageIfo);

        /// <summary>
        /// Controller contract needed on top of the base one: the product page and its layered
        /// composite, the selected layer indexes, enable flags that this form's properties expose
        /// to the panels, and a preview request whose result arrives through PagePreviewReady.
        /// </summary>
        public interface IController : FormEditAddTextWithPreview.IController
        {
            ViewChange ShouldShowForm();  
            /// <summary>
            /// ActiveTextLayer is an index into the layered composite while CurrentLayer is an
            /// editor layer index; since the editor holds the background ahead of the text layers,
            /// the code keeps ActiveTextLayer equal to CurrentLayer minus 1.
            /// </summary>
            int ActiveTextLayer { get; set; }
            Image BackgroundImage { get; set; }
            CreativePageInfo CurrentProduct { get; set; }
           
            IMultiPageProductInstance3 CurrentProduct2 { get; }   
            IEditImage Editor { get; set; }
            ILayeredComposite LayeredComposite { get; set; }

            /// <summary>
            /// Attributes of the text hole being edited; its sample-text and appendable flags
            /// decide whether the caption is selected as sample text, and its size flag decides
            /// whether the size buttons work.
            /// </summary>
            MGCHelper.TextAttributes CurrentTextHoleAttrs { get; }
            /// <summary>
            /// Set from the editor's size before each rebuild so previews match the editor
            /// currently shown.
            /// </summary>
            Size PreviewSize { set; }

            event PagePreviewReadyHandler PagePreviewReady;
            IProductInfo9 CurrentProductInfo { get; }
            void GetPreview();
            int CurrentLayer
            {
                get;
                set;
            }
            /// <summary>
            /// When true at setup, a new text layer is created and appended, and the flag is reset
            /// to false so a later setup does not add another.
            /// </summary>
            bool addingText
            {
                get;
                set;
            }
            TextJustification Justification2
            {
                get;
                set;
            }

            /// <summary>
            /// Get the current card class.
            /// </summary>
            /// 
            MGCHelper.CardClass CardClass { get; }

            /// <summary>
            /// Get the current page.
            /// </summary>
            int CurrentPage { get; }
            bool ColorEnabled { get; set; }
            bool FontEnabled { get; set; }
            bool AlignmentEnabled { get; set; }
            bool PositionEnabled { get; set; }
            bool AddTextEnabled { get; set; }
            bool EditTextEnabled { get; set; }
            bool DeleteTextEnabled { get; set; }
            bool SizeUpEnabled { get; set; }
            bool SizeDownEnabled { get; set; }
            /// <summary>
            /// When non-null, text layers are confined to this region with their centre kept inside
            /// it, new text is placed at its vertical middle, and the scale limit becomes its
            /// width.
            /// </summary>
            RectangleF? LocationLimitModeRoi { get; }

            /// <summary>
            /// Checked before GetDefaultCaption when a text layer is added; without a default
            /// caption the localized placeholder is used.
            /// </summary>
            bool HasDefaultCaption();
            string GetDefaultCaption();
            /// <summary>
            /// Optional font name and colour for new text; a null value keeps the built-in font or
            /// black, and colour components are multiplied by 255.
            /// </summary>
            string SuggestedTextFont { get; }
            double[] SuggestedTextColor { get; }
        }
        /// <summary>
        /// Static, so setup is serialized across instances of this form as well as within one;
        /// SetupImaCompositionEditor holds it while it rebuilds the editor layers.
        /// </summary>
        private static object _renderLock = new object();

        /// <summary>
        /// Add/edit text view for MyGreetings product. 
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormEditAddTextMyGreetings(ViewSettings viewSettings)
            : base(viewSettings)
        {

            InitializeComponent();
            _logger = new LoggingHelper("FormEditAddTextMyGreetings");
            // InitializeComponent has already created the editor, so these settings apply to that
            // first instance; editors created later by ResetImaCompositionEditor are configured in
            // that method instead.
            imaCompositionEditor1.DefaultScaleApplicationMode = ScaleApplicationMode.LayeredObjectWidthOrHeight;
            imaCompositionEditor1.LayerHitTestMode = ImaCompositionEditor.HitTestMode.ContainerRoi;
            imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.NotifyOnly;
            // Read once here; SetupImaCompositionEditor uses it for new text when the controller
            // has no default caption.
            defaultYourText = _mm.GetTextString("MyGreetings.YourTextHere");  
        }
        /// <summary>
        /// Falls back to the dummy controller only when no controller is attached and DebugMode is
        /// on; otherwise the attached controller is cast with as, which gives null if it does not
        /// implement this form's IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (this.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy as IController;
                }
                else
                {
                    return this.Controller as IController;
                }
            }
        }
        /// <summary>
        /// Disposes and clears whichever of the text options, colour, alignment, font and position
        /// panels exist; UpdatePanelButtons then skips the cleared ones, and the next open creates
        /// a fresh instance.
        /// </summary>
        private void DisposeEditPanels()
        {
            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.Dispose();
                _textOptionsPanel = null;
            }
            if (_colorPanel != null)
            {
                _colorPanel.Dispose();
                _colorPanel = null;
            }
            if (_alignmentPanel != null)
            {
                _alignmentPanel.Dispose();
                _alignmentPanel = null;
            }
            if (_fontPanel != null)
            {
                _fontPanel.Dispose();
                _fontPanel = null;
            }
            if (_positionPanel != null)
            {
                _positionPanel.Dispose();
                _positionPanel = null;
            }
        }

        /// <summary>
        /// Replaces the editor with a new hidden instance at the given location and size. The old
        /// one is unhooked from LayerChanged before disposal so it cannot call back into this form,
        /// and the new one is hooked before return. The caller must add it to Controls and run
        /// SetupImaCompositionEditor, since it starts with no layers.
        /// </summary>
        public void ResetImaCompositionEditor(Point location, Size size)
        {
            if (imaCompositionEditor1 != null)
            {
                imaCompositionEditor1.LayerChanged -= imaCompositionEditor1_layerchanged;
                imaCompositionEditor1.Visible = false;
                imaCompositionEditor1.RemoveAllLayers(false);
                imaCompositionEditor1.Dispose();
                imaCompositionEditor1 = null;
            }
            imaCompositionEditor1 = new ImaCompositionEditor();
            imaCompositionEditor1.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)(((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.CornerLo | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.CornerHi) | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.CornerX) | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.CornerY))));
            imaCompositionEditor1.BackColor = System.Drawing.Color.White;
            imaCompositionEditor1.DefaultDropShadowAngle = 135F;
            imaCompositionEditor1.DefaultDropShadowBlurWidth = 0.01F;
            imaCompositionEditor1.DefaultDropShadowColor = System.Drawing.Color.Black;
            imaCompositionEditor1.DefaultDropShadowOffset = 0.01F;
            imaCompositionEditor1.DefaultDropShadowOpacity = 0.5F;
            imaCompositionEditor1.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.KeepContentInContainerRoi;
            imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.NotifyOnly;
            imaCompositionEditor1.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.LayeredObjectWidthOrHeight;
            imaCompositionEditor1.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.PreventContentScaleBelowMinimum;
            imaCompositionEditor1.DefaultSolidMarginColor = System.Drawing.Color.White;
            imaCompositionEditor1.DefaultSolidMarginCropBias = 0.2F;
            imaCompositionEditor1.DefaultSolidMarginWidth = 0.005F;
            imaCompositionEditor1.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            imaCompositionEditor1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            imaCompositionEditor1.HighlightWidth = 1F;
            imaCompositionEditor1.HilightColor = System.Drawing.Color.Gold;
            imaCompositionEditor1.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.ContainerRoi;
            imaCompositionEditor1.Location = location;
            imaCompositionEditor1.MinimumContentRoiWH = 0F;
            imaCompositionEditor1.MinimumLayerRoiWH = 0F;
            imaCompositionEditor1.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.ControlLayerScale;
            imaCompositionEditor1.MouseWheelRotateSnaps = false;
            imaCompositionEditor1.Name = "imaCompositionEditor1";
            imaCompositionEditor1.RoiPanFactor = 0.1F;
            imaCompositionEditor1.RotateSnapDegrees = 0F;
            imaCompositionEditor1.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Never;
            imaCompositionEditor1.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.NoWhenSelectedLayerClicked;
            imaCompositionEditor1.Selectable = false;
            imaCompositionEditor1.Size = size;
            imaCompositionEditor1.SizeHandleDimension = 150;
            imaCompositionEditor1.TabIndex = 10;
            imaCompositionEditor1.Text = "imaCompositionEditor1";
            // Stays hidden until SetupImaCompositionEditor shows it after adding layers, or the
            // implode-finished handler makes it visible.
            imaCompositionEditor1.Visible = false;
            imaCompositionEditor1.ZoomFactor = 1.05F;
            this.imaCompositionEditor1.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(imaCompositionEditor1_layerchanged);
          
        }
        /// <summary>
        /// Make text one unit smaller every time clicked
        /// </summary>
        public override void mBtnSmaller_Click(object sender, EventArgs e)
        {
            // Acts on the editor's selected layer; if the editor reports the change through
            // LayerChanged, the Scale branch re-renders the text and UpdateButtons rechecks the
            // size limits.
            TextSmaller();
        }//end shrink text

        /// <summary>
        /// Make text one unit larger every time clicked.
        /// </summary>
        public override void mBtnLarger_Click(object sender, EventArgs e)
        {
            TextLarger();
        }

        public override void closebutton_Click(object sender, EventArgs e)
        {
            // Leaves the enlarged view: rebuilds the editor in its normal 180 by 180 slot at (340,
            // 90), brings it to the front, refills it from the current product, then lets the base
            // class finish closing.
            ResetImaCompositionEditor(new System.Drawing.Point(340, 90), new System.Drawing.Size(180, 180));
            this.Controls.Add(imaCompositionEditor1);
            this.Controls.SetChildIndex(imaCompositionEditor1, 0);
            MyController.PreviewSize = imaCompositionEditor1.Size;
            SetupImaCompositionEditor(imaCompositionEditor1, MyController.CurrentProduct);

            base.closebutton_Click(sender, e);
        }


        /// <summary>
        /// showing everything related to explosion viewer.
        /// </summary>
        /// <param name="panelSize"></param>
        public override void showExplosionViewerCloseButton(Size panelSize, Point panelPoint)
        {
            // Builds the enlarged view with a close button: the screen capture and its greyscale
            // copy are made once and reused on later calls, the editor is rebuilt at 644 by 644 at
            // the origin, and the grey box, editor and close button become the viewer's controls.
            ResetExplodingViewer();
            _explosiveViewer.FinalSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            _explosiveViewer.FinalLocation = new Point(0, 0);
            if (newBackgroundImage2 == null)
                newBackgroundImage2 = _explosiveViewer.CreateNewScreenCapture();
            list.Clear();
            //Add the close button on top of the rendered image to allow the end user to close the bottom
            // screen.
            closeButton.DatabaseKey = "Navigate.Action.Done";
            closeButton.Name = "closeButton";
            closeButton.Size = new System.Drawing.Size(104, 104);
            closeButton.Visible = true;
            closeButton.Click += new EventHandler(closeButton_Click);
            // The old editor is taken off the form before ResetImaCompositionEditor disposes it;
            // the new one joins the form through the viewer's control list.
            this.Controls.Remove(imaCompositionEditor1);
            this.Controls.Remove(box);
            
            ResetImaCompositionEditor(new System.Drawing.Point(0, 0), new System.Drawing.Size(644, 644));

            MyController.PreviewSize = imaCompositionEditor1.Size;
            SetupImaCompositionEditor(imaCompositionEditor1, MyController.CurrentProduct);
            list.Add(new ExplosiveControls(box, new Point(0, 0)));
            list.Add(new ExplosiveControls(imaCompositionEditor1, new Point(0, 0)));
            // Places the close button at the editor's top right; for a 644-wide editor and a
            // 104-wide button, x = 644 - 104 = 540.
            list.Add(new ExplosiveControls(closeButton, new Point(imaCompositionEditor1.Width - closeButton.Width, imaCompositionEditor1.Location.Y)));
            _explosiveViewer.ControlList = list;
            _explosiveViewer.FinalSize = new Size(imaCompositionEditor1.Width, imaCompositionEditor1.Height);
            // For the square 644 by 644 editor the else branch runs; on a 1024 by 768 screen with
            // a 300-wide panel, x = (1024 - 300 - 644) / 2 = 40 and y = 81 + (768 - 81 - 644) / 2
            // = 102 with integer division.
            if (imaCompositionEditor1.Width > imaCompositionEditor1.Height)
            {
                _explosiveViewer.FinalLocation = new Point((Screen.PrimaryScreen.Bounds.Width - panelSize.Width - _explosiveViewer.FinalSize.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - _explosiveViewer.FinalSize.Height) / 2 + 40);
            }
            else
            {
                _explosiveViewer.FinalLocation = new Point((Screen.PrimaryScreen.Bounds.Width - panelSize.Width - _explosiveViewer.FinalSize.Width) / 2, (81 + (Screen.PrimaryScreen.Bounds.Height - 81 - _explosiveViewer.FinalSize.Height) / 2));
            }
            // FinalSize and FinalLocation are set again from explodeViewer's size; these later
            // values are the ones in place when the animation starts.
            _explosiveViewer.ControlList = list;
            _explosiveViewer.FinalSize = new Size(explodeViewer.Width, explodeViewer.Height);
            if (this.explodeViewer.Width > this.explodeViewer.Height)
            {
                _explosiveViewer.FinalLocation = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - _explosiveViewer.FinalSize.Width) / 2, (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - _explosiveViewer.FinalSize.Height) / 2 + 40);
            }
            else
            {
                _explosiveViewer.FinalLocation = new Point((Screen.PrimaryScreen.Bounds.Width - panelSize.Width - _explosiveViewer.FinalSize.Width) / 2, 81);
            }
            if (newGreyBackgroundImage2 == null)
                newGreyBackgroundImage2 = ConvertToGrayscale(newBackgroundImage2, panelPoint);
            box.BackgroundImage = newGreyBackgroundImage2;
            box.Visible = true;
            this.Controls.Add(_explosiveViewer);
            this.Controls.SetChildIndex(_explosiveViewer, 0);
            // Starting location equals final location and one step is used, so the viewer starts
            // where it ends.
            _explosiveViewer.Speed = 1;
            _explosiveViewer.Steps = 1;
            _explosiveViewer.StartingLocation = _explosiveViewer.FinalLocation;
            _explosiveViewer.StartExploding();
        }

        /// <summary>
        /// Show that the previewSection is visible
        /// </summary>
        public override void ExplodingViewerImploding()
        {
            // Detaches the mouse handlers from explodeViewer before imploding; the text boxes
            // hidden by showExplosionViewer are shown again whether or not a viewer exists.
            if (_explosiveViewer != null)
            {
                explodeViewer.MouseMove -= previewViewer_MouseUp;
                explodeViewer.MouseUp -= previewViewer_MouseUp;
                _explosiveViewer.StartImploding();
            }
            textField.Visible = true;
            _field.Visible = true;

        }
        /// <summary>
        /// Called when the form is activated.
        /// </summary>
        public override void KioskViewActivated()
        {
            // Must be true before the preview is posted, since RenderPreview and the preview-ready
            // handler drop work while it is false.
            _formActive = true;
            HookUpEventHandlers();

            imaCompositionEditor1.Visible = false;
            this.imaCompositionEditor1.Visible = false;

            // Notify controller.
            try
            {
                // If the controller fails to enter the form, the user sees an alert and is sent
                // back; _forcePrevious lets VerifyPrevious accept that move without the base
                // check.
                MyController.EnteringForm();
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in FormEditAddTextMyGreetings.EnteringForm() : {0}.", e.ToString());

                // Inform user the page image is not available because of some other error.
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = System.Drawing.Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();
                messageBox.Dispose();
                messageBox = null;

                _forcePrevious = true;
                // No return follows HandlePrevious, so the remaining activation steps still run on
                // this form afterwards.
                HandlePrevious();
            }

            // The line and character limits are pushed before BeginEditing is called.
            MyController.MaxLines = _maxLines;
            MyController.MaxCharacters = _maxCharacters;
            // Notify controller.
            try
            {
                MyController.BeginEditing();
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in FormEditAddTextMyGreetings.BeginEditing() : {0}.", e.ToString());

                // Inform user the page image is not available because of some other error.
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = System.Drawing.Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();
                messageBox.Dispose();
                messageBox = null;

                _forcePrevious = true;
                HandlePrevious();
            }

            // Cleared here so later navigation goes through the base VerifyPrevious check.
            _forcePrevious = false;
            MyController.PreviewSize = imaCompositionEditor1.Size;
            // A fresh list for the explosion views; the show methods clear and refill it.
            list = new List<ExplosiveControls>();
                      
            ConfigurePreview();
            ConfigureIMEControls();
            // Posted rather than called, so the preview request runs from the message loop after
            // activation returns.
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Hook up the event handlers.
        /// </summary>
        private void HookUpEventHandlers()
        {
            // Removing before adding keeps a single subscription when the form is activated more
            // than once; Dispose removes it at the end.
            MyController.PagePreviewReady -= MyController_PagePreviewReady;
            MyController.PagePreviewReady += MyController_PagePreviewReady;
        }
        /// <summary>
        /// Request preview.
        /// </summary>
        protected virtual void RenderPreview()
        {
            // Often reached through BeginInvoke and may run late, so it returns once the form has
            // been left; otherwise it plays the screen audio and asks for a preview, whose result
            // comes back through PagePreviewReady.
            if (!_formActive)
                return;

            this.PlayAudio();

            MyController.GetPreview();
        }
        private void FindProductDimensions()
        {
            try
            {
                // Landscape keeps width as the page width and sets maxScale to height over width;
                // other orientations swap width and height and use width over height; maxScale is
                // at least 1. Example: width 7, height 5 gives landscape maxScale max(1, 5/7) = 1,
                // width 7, height 5, and otherwise maxScale 1.4, width 5, height 7.
                if (MyController.CurrentProduct._orientation == MGCHelper.Orientation.Landscape)
                {
                    maxScale = Math.Max(1, MyController.CurrentProduct._pageHeightInInches / MyController.CurrentProduct._pageWidthInInches);
                    width = MyController.CurrentProduct._pageWidthInInches;
                    height = MyController.CurrentProduct._pageHeightInInches;
                }
                else
                {
                    maxScale = Math.Max(1, MyController.CurrentProduct._pageWidthInInches / MyController.CurrentProduct._pageHeightInInches);
                    width = MyController.CurrentProduct._pageHeightInInches;
                    height = MyController.CurrentProduct._pageWidthInInches;
                }
            }
            catch (Exception e)
            {
                // On failure the previous values remain, starting from 6.5 by 4.5 with a limit of
                // 1.
                _logger.LogErr("Error setting max scale of imaCompositionEditor {0}", e.ToString());
            }
        }
        /// <summary>
        /// Setup the image composition editor: match dimensions to product size, add background layer, add new 
        /// text layer for available text windows not yet used. 
        /// </summary>
        private void SetupImaCompositionEditor(ImaCompositionEditor editor, CreativePageInfo pageInfo)
        {
            // Lock becomes true only when Monitor.Enter acquires the lock, and the finally block
            // releases it only in that case, so an exception before acquisition never calls Exit
            // on a lock this thread does not hold.
            bool Lock = false;
            try
            {
                Monitor.Enter(_renderLock, ref Lock);
                // Runs first so maxScale and the page size are current for the layers below; a
                // location limit region may overwrite maxScale afterwards.
                FindProductDimensions();
                // Setting the tag!
                editor.Tag = pageInfo;

                // The editor is emptied first, so setup is a full rebuild and can be repeated
                // after a reset or a new preview.
                editor.SuspendVisualSynchronization();
                editor.RemoveAllLayers(false);

                // Add background layer.
                editor.AddLayer(MyController.LayeredComposite.Background.GetImageForEditor(editor.LongSideSize),
                    MyController.LayeredComposite.Background);
                editor.ResumeVisualSynchronization();

                // Add text layers.
                editor.SuspendVisualSynchronization();

                // One editor layer per layered object in composite order; the ClientObj of each
                // object is cast to MGCHelper.NodeInfo without a check, so it must hold one.
                for (int index = 0; index < MyController.LayeredComposite.LayeredObjectCount; index++)
                {
                    ILayeredObject layeredObject = MyController.LayeredComposite.GetLayeredObject(index);
                    int layerIndex = editor.AddLayer(layeredObject.GetImageForEditor(editor.LongSideSize), layeredObject);
                    MGCHelper.NodeInfo node = (MGCHelper.NodeInfo)layeredObject.ClientObj;
                    // With a limit region the layer may move only while its centre stays in the
                    // region and scales by its own width or height; without one it scales against
                    // the container height.
                    if (MyController.LocationLimitModeRoi != null)
                    {
                        RectangleF roi = (RectangleF)(MyController.LocationLimitModeRoi);
                        editor.SetLayerContainRoi(layerIndex, roi);
                        editor.SetLayerLocationLimitMode(layerIndex, ImaCompositionEditor.LocationLimitMode.KeepContentCenterInContainerRoi);
                        editor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.LayeredObjectWidthOrHeight);
                        // The scale limit becomes the region width, e.g. a region 0.6 wide limits
                        // this layer and those after it to 0.6.
                        maxScale = roi.Width;
                    }
                    else
                    {
                        editor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.ContainerHeight);
                    }
                    // Cleared while the limit is applied so a resulting offset report does not
                    // mark a caption as moved, then set again for user moves.
                    textMovedByMouse = false;
                    editor.SetLayerMaxScale(layerIndex, maxScale);
                    textMovedByMouse = true;
                    // Fix the selection bounds.
                    if (!node.textAttributes.SuggestedTextReadonly)
                    {
                        editor.EnableLayerBoundsHighlight(layerIndex, System.Drawing.Color.FromArgb(255, System.Drawing.Color.Gray), System.Drawing.Color.FromArgb(128, System.Drawing.Color.White), DashStyle.Dot, new float[] { 2, 2 });
                    }
                    // Read-only suggested text is fixed and unselectable; a read-only position
                    // leaves the layer selectable but neither movable nor rotatable; otherwise it
                    // can be moved and rotated. Sizing is limited to the layered object in all
                    // three cases.
                    if (node.textAttributes.SuggestedTextReadonly)
                    {
                        editor.SetLayerProperties(layerIndex, Movability.Unmoveable, Sizeability.OnLayeredObjectOnly, Rotatability.Unrotateable, Selectability.Unselectable);
                    }
                    else
                    {
                        if (node.textAttributes.PositionReadonly)
                        {
                            editor.SetLayerProperties(layerIndex, Movability.Unmoveable, Sizeability.OnLayeredObjectOnly, Rotatability.Unrotateable, Selectability.Selectable);
                        }
                        else
                        {
                            editor.SetLayerProperties(layerIndex, Movability.Moveable, Sizeability.OnLayeredObjectOnly, Rotatability.Rotateable, Selectability.Selectable);

                        }
                    }
                }
                // Adds one new text layer. The default hole is 0.5 wide and 0.15 high at (0.25,
                // 0.75); with a limit region only y changes, to the region's vertical middle, e.g.
                // region Y 0.2 and height 0.4 give y = 0.2 + 0.2 = 0.4.
                if (MyController.addingText)
                {
                    string userText = "";	// User text string
                    string myFont = "Arial";		// Text font
                    // These locals hide the width and height fields; ConvertToTextSize below reads
                    // the page-size fields through this.
                    double width = 0.5F;		// Hole width
                    double height = 0.15F;	// Hole height
                    double x = 0.25F;		// X coordinate of hole center.
                    double y = 0.75F;		// Y coordinate of hole center.
                    if (MyController.LocationLimitModeRoi != null)
                    {
                        var boxRange = (System.Drawing.RectangleF)(MyController.LocationLimitModeRoi);
                        width = 0.5f; 
                        height = 0.15f;
                        x = 0.25f;
                        y = boxRange.Y + boxRange.Height/ 2;
                    }
                    RectangleF roiDefaultHole = new RectangleF((float)x, (float)y, (float)width, (float)height);

                    MGCHelper.NodeInfo currentProd = new MGCHelper.NodeInfo();
                    MGCHelper.TextAttributes textAttrs = new MGCHelper.TextAttributes();

                    if (MyController.HasDefaultCaption())
                    {
                        userText = MyController.GetDefaultCaption();
                    }
                    else
                    {
                        //set the userText
                        userText = defaultYourText;
                    }
                    int red = 0;
                    int blue = 0;
                    int green = 0;
                    // Replaces the initial font name; the controller's suggested font takes
                    // precedence when present.
                    myFont = "Comic Sans MS";
                    if (MyController.SuggestedTextFont != null)
                    {
                        myFont = MyController.SuggestedTextFont;
                    }

                    // Components are scaled by 255 and truncated, e.g. {0.5, 0, 1} gives red 127,
                    // green 0, blue 255; without a suggested colour all three stay 0.
                    if (MyController.SuggestedTextColor != null)
                    {
                        var suggestedTextColor = MyController.SuggestedTextColor;
                        red = (int)(suggestedTextColor[0] * 255);
                        green = (int)(suggestedTextColor[1] * 255);
                        blue = (int)(suggestedTextColor[2] * 255);
                    }
                    // Setup default node information for adding text layer:
                    currentProd.imageAttributes = null;
                    currentProd.nodeType = MGCHelper.NodeType.Text;
                    currentProd.userFilled = false;
                    textAttrs.Location = roiDefaultHole;
                    textAttrs.Font = myFont;
                    textAttrs.FontColor = new double[] { red, green, blue };
                    textAttrs.FontColorReadonly = false;
                    textAttrs.FontReadonly = false;
                    textAttrs.FontSize = 36.0d;
                    textAttrs.FontSizeReadonly = false;
                    // Value 3 is the case that the Scale handler and render methods later redraw
                    // with the default anchor.
                    TextJustification justification = new TextJustification(3);
                    textAttrs.Justification = justification;
                    textAttrs.JustificationReadonly = false;
                    textAttrs.PositionReadonly = false;
                    textAttrs.SuggestedText = userText;
                    textAttrs.SuggestedTextIsAppendable = false;
                    // Marked sample-only, so the caption stays null and the text appears as a
                    // suggested caption; NavigateOne and NavigateTwo remove layers whose caption
                    // is still null or empty.
                    textAttrs.SuggestedTextIsSampleTextOnly = true;
                    textAttrs.SuggestedTextReadonly = false;
                    currentProd.textAttributes = textAttrs;
                    // The node joins the page's node list as well as the composite, so the page
                    // info describes the new text hole too.
                    pageInfo._nodes.Add(currentProd);
                    // Container region used for the text's alignment: the hole's corner with the
                    // local hole size.
                    Roi roi = new Roi(textAttrs.Location.X, textAttrs.Location.Y, width, height);
                    LayeredText newLayer = new LayeredText(userText, System.Drawing.Color.FromArgb(red, green, blue),
                                                    myFont, textAttrs.Justification, false, false, false);
                    // Converts FontSize 36 to a text size using the page dimensions found by
                    // FindProductDimensions.
                    newLayer.TextSize = newLayer.ConvertToTextSize((int)textAttrs.FontSize, this.width, this.height);
                    newLayer.ClientObj = currentProd;

                    if (currentProd.textAttributes.SuggestedTextIsSampleTextOnly)
                    {
                        newLayer.TextCaption = null;
                        newLayer.SuggestedTextCaption = currentProd.textAttributes.SuggestedText;
                        newLayer.EnableSuggestedText = true;
                    }

                    // The layer joins the composite before its editor layer is added, which keeps
                    // the composite index at the editor row minus 1.
                    MyController.LayeredComposite.AddLayeredObject(newLayer);
                    // Set the text's gravity based on the selected justification.
                    newLayer.SetTextAlignmentToJustification(roi);
                    // Compute location in editor.        
                    int row = editor.AddLayer(newLayer.GetImageForEditor(editor.LongSideSize), newLayer);
                    editor.EnableLayerBoundsHighlight(row, System.Drawing.Color.FromArgb(255, System.Drawing.Color.Gray), System.Drawing.Color.FromArgb(128, System.Drawing.Color.White), DashStyle.Dot, new float[] { 2, 2 });


                    // At this point, the origin is offset from the top left corner because of the extra margin added
                    // around the text when computing the bitmap.  Setting the gravity above correctly justifies the
                    // text.
                    editor.SetLayerProperties(row, Movability.Moveable, Sizeability.OnLayeredObjectOnly, Rotatability.Rotateable, Selectability.Selectable);
                    //set the max scale for all text
                    if (MyController.LocationLimitModeRoi != null)
                    {
                        var boxRange = (System.Drawing.RectangleF)(MyController.LocationLimitModeRoi);
                        editor.SetLayerContainRoi(row, boxRange);
                        editor.SetLayerLocationLimitMode(row, ImaCompositionEditor.LocationLimitMode.KeepContentCenterInContainerRoi);
                        editor.SetLayerScaleApplicationMode(row, ScaleApplicationMode.LayeredObjectWidthOrHeight);
                        maxScale = boxRange.Width;

                    }
                    else
                    {
                        editor.SetLayerScaleApplicationMode(row, ScaleApplicationMode.ContainerHeight);
                    }
                    // The new row becomes the current editor layer and, one lower, the active
                    // composite layer; clearing addingText stops a later setup from adding another
                    // text layer.
                    editor.SetLayerMaxScale(row, maxScale);
                    MyController.CurrentLayer = row;
                    MyController.ActiveTextLayer = row-1; 
                    MyController.addingText = false;
                    MyController.Caption = userText;
                }
                // Restores the selection to the controller's current editor layer; ActiveTextLayer
                // is refreshed only when that index is below the editor's layer count.
                editor.SelectedLayerIndex = MyController.CurrentLayer;
                if (editor.LayerCount > MyController.CurrentLayer)
                {
                    MyController.ActiveTextLayer = MyController.CurrentLayer - 1;
                }
                // Visual updates resume after the layers are in place, and the editor is shown if
                // a reset left it hidden.
                editor.ResumeVisualSynchronization();
                if (!editor.Visible) {
                    editor.Show();
                }
            }
            finally
            {
                if (Lock)
                {
                    Monitor.Exit(_renderLock);
                }
            }

            // The next-text-area button is enabled when the composite holds two or more
            // LayeredText objects, e.g. a single text layer leaves it disabled.
            int numTextLayers = 0;
            for (int layeredObjectCnt = 0; layeredObjectCnt < MyController.LayeredComposite.LayeredObjectCount; layeredObjectCnt++)
            {
                if (MyController.LayeredComposite.GetLayeredObject(layeredObjectCnt) is LayeredText)
                {
                    numTextLayers++;
                }
            }
            if (numTextLayers > 1)
            {
                nextTextAreaBtn.Enabled = true;
            }
            else
            {
                nextTextAreaBtn.Enabled = false;
            }
            MessageTextKey = "FormEditAddTextMyGreetings.Message";
        } //end setup ImaCompositionEditor


        /// <summary>
        /// Updates enabled state of larger and smaller buttons.
        /// </summary>
        private void UpdateButtons()
        {
            // Set state of smaller and larger buttons.
            if (MyController.LayeredComposite.LayeredObjectCount == 0 || !(SelectedLayer(imaCompositionEditor1) is ILayeredText) || MyController.CurrentTextHoleAttrs.FontSizeReadonly)
            {
                // Both size buttons are off when there are no layered objects, the selected layer
                // is not text, or the hole's size is read-only; otherwise enlarging asks the
                // editor and shrinking compares the scale with minScale.
                mBtnLarger.Enabled = false;
                mBtnSmaller.Enabled = false;
            }
            else
            {
                if (imaCompositionEditor1.LayerCount > 0)
                {
                    mBtnLarger.Enabled = imaCompositionEditor1.CanEnlargeSelectedLayer();
                    mBtnSmaller.Enabled = CanShrinkSelectedLayer();
                }
            }
            // Returns keyboard focus to the text box after the buttons change state.
            _field.Focus();
        }

        /// <summary>
        /// Sets the controller's option flags from the selected layer, then tells each open panel
        /// to refresh; this form's enable properties expose the same flags.
        /// </summary>
        private void UpdatePanelButtons()
        {
            try
            {
                // With no text selected, adding text is the one action left on; font, colour,
                // size, alignment, position, edit and delete are turned off.
                if ((MyController.LayeredComposite.LayeredObjectCount == 0 ||
                    !(SelectedLayer(imaCompositionEditor1) is ILayeredText)))
                {
                    MessageTextKey = "FormEditAddTextMyGreetings.Message";
                    MessageTextKey = "FormEditAddTextMyGreetings.MessagePanelUp";
                    // Invalidate followed by Update repaints at once, so the new message shows
                    // before the flags change.
                    this.Invalidate();
                    this.Update();
                    // Font button does nothing.
                    MyController.FontEnabled = false;
                    // Color button brings up color scheme dialog.
                    MyController.ColorEnabled = false;
                    // Size buttons do nothing.
                    MyController.SizeUpEnabled = false;
                    MyController.SizeDownEnabled = false;
                    // Alignment button brings up alignment dialog.
                    MyController.AlignmentEnabled = false;
                    // Position button brings up alignment dialog.
                    MyController.PositionEnabled = false;
                    MyController.AddTextEnabled = true;
                    MyController.EditTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                }
                else
                {
                    // Each option follows the matching read-only flag of the selected node; add,
                    // edit and delete are turned off while text is selected.
                    MGCHelper.NodeInfo textNode = (MGCHelper.NodeInfo)SelectedLayer(imaCompositionEditor1).ClientObj;
                    if (textNode.textAttributes.FontReadonly)
                    {
                        MyController.FontEnabled = false;
                    }
                    else
                    {
                        MyController.FontEnabled = true;
                    }
                    // Color panel.
                    if (textNode.textAttributes.FontColorReadonly)
                    {
                        MyController.ColorEnabled = false;
                    }
                    else
                    {
                        MyController.ColorEnabled = true;
                    }

                    if (textNode.textAttributes.FontSizeReadonly)
                    {
                        // Size buttons do nothing.
                        MyController.SizeUpEnabled = false;
                        MyController.SizeDownEnabled = false;
                    }
                    else
                    {
                        // The final size flags come from the editor's enlarge check and the
                        // minScale check.
                        MyController.SizeUpEnabled = true;
                        MyController.SizeDownEnabled = true;
                        MyController.SizeUpEnabled = imaCompositionEditor1.CanEnlargeSelectedLayer();
                        MyController.SizeDownEnabled = CanShrinkSelectedLayer();
                    }
                    if (textNode.textAttributes.JustificationReadonly)
                    {
                        // Alignment button brings up alignment dialog.
                        MyController.AlignmentEnabled = false;
                    }
                    else
                    {
                        MyController.AlignmentEnabled = true;
                    }
                    if (textNode.textAttributes.PositionReadonly)
                    {
                        // Position button brings up position dialog.
                        MyController.PositionEnabled = false;
                    }
                    else
                    {
                        MyController.PositionEnabled = true;
                    }
                    MyController.AddTextEnabled = false;
                    MyController.EditTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error setting the state for the edit panels {0}", e.ToString()); // Just to be safe
            }


            // Refreshes only panels that are open; disposed panels have been set to null.
            if (_colorPanel != null)
            {
                _colorPanel.UpdateButtons();
            }
            if (_alignmentPanel != null)
            {
                _alignmentPanel.UpdateButtons();
            }
            if (_fontPanel != null)
            {
                _fontPanel.UpdateButtons();
            }
            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.UpdateButtons();
            }
            if (_positionPanel != null)
            {
                // The shift flags are refreshed first, so the move*Enabled properties report
                // current values when the position panel updates.
                imaCompositionEditor1.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
                _positionPanel.UpdateButtons();
            }
        }
        /// <summary>
        /// Preview from controller is ready.
        /// </summary>
        /// <param name="page">Page number.</param>
        /// <param name="pageInfo">Page information.</param>
        private void MyController_PagePreviewReady(int page, CreativePageInfo pageInfo)
        {
            // The whole handler is wrapped so a preview arriving while the form is being left is
            // logged as a warning instead of escaping.
            try
            {
                // May be called asynchronously; check whether cancelled form by leaving.
                if (!_formActive)
                    return;
                // May not be on UI thread; check.
                if (this.InvokeRequired)
                {
                    // Re-posts itself to the UI thread with the same arguments and returns; the
                    // posted call passes the InvokeRequired check.
                    this.BeginInvoke(new PagePreviewReadyHandler(MyController_PagePreviewReady), new object[] { page, pageInfo });
                    return;
                }
                // The preview's page becomes the current product and the editor is rebuilt from
                // it.
                MyController.CurrentProduct = pageInfo;
                SetupImaCompositionEditor(imaCompositionEditor1, pageInfo);

                // Do a few more things on first time into UI.
                suggestedTextField.TextAlign = _field.TextAlign; 
                
                // The caption is selected in full when it equals the hole's suggested text, the
                // suggestion is sample-only and it cannot be appended to; KeyboardKeystroke then
                // replaces it on the next key.
                if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) && MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
                {
                    _isSampleText = true;
                    // Select whole text.
                    try
                    {
                        string[] newLines;
                        string newText;
                        int newTextBoxSelectionStart;


                        // The controller splits the caption into text and lines and returns a
                        // position, used here as the selection length from 0.
                        MyController.ParseTextLines(out newText, out newLines, out newTextBoxSelectionStart);
                        _field.Text = newText;
                        _field.Lines = newLines;
                        _field.SelectionStart = 0;
                        _field.SelectionLength = newTextBoxSelectionStart;
                        MyController.textBoxSelectionStart = newTextBoxSelectionStart;
                        this._field.Focus();
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Error trying to select all the text {0}", e.ToString()); // Just to be safe
                    }
                }
                hidePleaseWait();
              

            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + e.ToString());
            }
        }

        protected override void UpdateAlignment()
        {
            try
            {
                // Maps the controller's justification name onto the text box alignment; names
                // other than Center, Right and Left leave it unchanged, while _changesMade is set
                // whenever a justification exists.
                if (MyController.Justification2 != null)
                {
                    switch (MyController.Justification2.ToString())
                    {
                        case "Center":
                            _field.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                            break;
                        case "Right":
                            _field.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                            break;
                        case "Left":
                            _field.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                            break;

                    }
                    _changesMade = true;
                }

            }
            catch (Exception exception)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Error Updating Alignment" + exception + exception.StackTrace);
            }

        }

        protected override void ConfigurePreview()
        {
            // Hides the base screen's preview and single-step option buttons, since options here
            // are reached through the text options panel, and places the large preview button and
            // label at fixed spots.
            previewViewer.Visible = false; 
            mBtnNextColor.Visible = false;
            mBtnNextFont.Visible = false;
            mBtnPosition.Visible = false;
            mBtnAlignment.Visible = false;
            mLblNextFont.Visible = false;
            mLblPosition.Visible = false;
            mLblAlignment.Visible = false;
            mLblNextColor.Visible = false;

            _field.Visible = true;
            textField.Visible = true;

            suggestedTextField.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            largePreviewButton.Visible = true;
            largePreviewLabel.Visible = true;
            this.largePreviewButton.Location = new System.Drawing.Point(578, 181);
            this.largePreviewLabel.Location = new System.Drawing.Point(575, 259);
            this.largePreviewLabel.Size = new System.Drawing.Size(103, 38);
        }

        protected override bool VerifyPrevious()
        {
            // Set after a failed start of editing so the move back is accepted without the base
            // check.
            if (_forcePrevious)
                return true;

            return base.VerifyPrevious();
        }

        protected override void NavigateOne()
        {
            // Drops each layered object whose caption is null or empty; the index steps back after
            // a removal so the object that moved into that slot is checked too. Example: captions
            // "Hi", "", "" remove index 1, recheck index 1 and remove it, leaving "Hi". Every
            // layered object is cast to ILayeredText here.
            for (int layeredObjectCnt = 0; layeredObjectCnt < MyController.LayeredComposite.LayeredObjectCount; layeredObjectCnt++)
            {
                if (string.IsNullOrEmpty(((ILayeredText)MyController.LayeredComposite.GetLayeredObject(layeredObjectCnt)).TextCaption))
                {
                    MyController.LayeredComposite.RemoveLayeredObject(layeredObjectCnt);
                    layeredObjectCnt--;
                }
            }
            // The cleaned composite is assigned inside an edit session on the controller's editor,
            // closed with EndEdit(true).
            var helper = MyController.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
            helper.LayeredComposite = MyController.LayeredComposite;
            MyController.Editor.EndEdit(true);
            // Layers are cleared and _formActive dropped before HandleAction, so late previews are
            // ignored.
            imaCompositionEditor1.RemoveAllLayers(false);
            _formActive = false;
            HandleAction();
        }
        protected override void NavigateTwo()
        {
            // Same cleanup and commit as NavigateOne before the base action handler runs.
            for (int layeredObjectCnt = 0; layeredObjectCnt < MyController.LayeredComposite.LayeredObjectCount; layeredObjectCnt++)
            {
                if (string.IsNullOrEmpty(((ILayeredText)MyController.LayeredComposite.GetLayeredObject(layeredObjectCnt)).TextCaption))
                {
                    MyController.LayeredComposite.RemoveLayeredObject(layeredObjectCnt);
                    layeredObjectCnt--;
                }
            }
            var helper = MyController.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
            helper.LayeredComposite = MyController.LayeredComposite;
            MyController.Editor.EndEdit(true);
            imaCompositionEditor1.RemoveAllLayers(false);
            _formActive = false;
            HandleAction();
        }

        public override void KeyboardKeystroke(object sender, KeyboardControlEventType eventType, string data)
        {
            // Runs only while sample text is selected: typing, backspace, return or space deselect
            // it and reload the text from the controller's parse; any other event also empties the
            // caption first. The base class then handles the keystroke in both cases.
            if (_isSampleText)
            {
                switch (eventType)
                {
                    case KeyboardControlEventType.AlphaNumeric:
                    case KeyboardControlEventType.Backspace:
                    case KeyboardControlEventType.Return:
                    case KeyboardControlEventType.Space:
                        {
                            _isSampleText = false; //make it false.  
                            _field.SelectionLength = 0;
                            {

                                string newText;
                                string[] newLines;
                                int newTextBoxSelectionStart;
                                MyController.ParseTextLines(out newText, out newLines, out newTextBoxSelectionStart);

                                _field.Text = newText;
                                _field.Lines = newLines;
                                // The cursor goes to the position returned by the parse, and the
                                // controller gets the same position.
                                _field.SelectionStart = newTextBoxSelectionStart;
                                MyController.textBoxSelectionStart = newTextBoxSelectionStart;
                            }
                        } //handle as real text now
                        break;

                    default:
                        _isSampleText = false; //make it false.  
                        MyController.Caption = "";
                        {

                            string newText;
                            string[] newLines;
                            int newTextBoxSelectionStart;

                            MyController.ParseTextLines(out newText, out newLines, out newTextBoxSelectionStart);

                            _field.Text = newText;
                            _field.Lines = newLines;
                            _field.SelectionStart = newTextBoxSelectionStart;
                            MyController.textBoxSelectionStart = newTextBoxSelectionStart;
                        }
                        break;
                }
            }
            base.KeyboardKeystroke(sender, eventType, data);
        }
        /// <summary>
        /// Overrides the base method with no action; the image is shown through the composition
        /// editor's layers.
        /// </summary>
        public override void SetRenderedImageInViewer(System.Drawing.Image img)
        {
        }

    public override void showExplosionViewer(Size panelSize, Point panelPoint)
        {
            // Enlarged view without a close button: the screen capture and its greyscale copy are
            // made once and cached, the editor is rebuilt at 644 by 644 as the viewer's only
            // control, and the text boxes stay hidden until ExplodingViewerImploding shows them.
            ResetExplodingViewer();
            if (closeButton != null) closeButton.Visible = false;
                _explosiveViewer.FinalSize = new Size(Screen.PrimaryScreen.Bounds.Width,Screen.PrimaryScreen.Bounds.Height);
            _explosiveViewer.FinalLocation = new Point(0, 0);
            if (newBackgroundImage == null)
                newBackgroundImage = _explosiveViewer.CreateNewScreenCapture();
            this.Controls.Remove(imaCompositionEditor1);
            ResetImaCompositionEditor(new System.Drawing.Point(0, 0), new System.Drawing.Size(644, 644));

            MyController.PreviewSize = imaCompositionEditor1.Size;
            SetupImaCompositionEditor(imaCompositionEditor1, MyController.CurrentProduct);
            list.Clear();
            list.Add(new ExplosiveControls(imaCompositionEditor1, new Point(0, 0)));
            _explosiveViewer.ControlList = list;
            _explosiveViewer.FinalSize = new Size(imaCompositionEditor1.Width, imaCompositionEditor1.Height);

            // Same placement rule as the close-button variant; for the square editor the else
            // branch centres the view between y 81 and the bottom of the screen.
            if (imaCompositionEditor1.Width > imaCompositionEditor1.Height)
            {
                _explosiveViewer.FinalLocation = new Point((Screen.PrimaryScreen.Bounds.Width - panelSize.Width - _explosiveViewer.FinalSize.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - _explosiveViewer.FinalSize.Height) / 2 + 40);
            }
            else
            {
                _explosiveViewer.FinalLocation = new Point((Screen.PrimaryScreen.Bounds.Width - panelSize.Width - _explosiveViewer.FinalSize.Width) / 2, (81 + (Screen.PrimaryScreen.Bounds.Height - 81 - _explosiveViewer.FinalSize.Height) / 2));
            }
            if (newGreyBackgroundImage == null)
                newGreyBackgroundImage = ConvertToGrayscale(newBackgroundImage, new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height));
            box.BackgroundImage = newGreyBackgroundImage;
            box.Visible = true;
            // The grey box is brought forward first and the viewer after it, so the viewer ends up
            // in front of the box.
            this.Controls.SetChildIndex(box, 0);
            this.Controls.Add(_explosiveViewer);
            this.Controls.SetChildIndex(_explosiveViewer, 0);
            _explosiveViewer.Speed = 1;
            _explosiveViewer.Steps = 1;
            _explosiveViewer.StartingLocation = _explosiveViewer.FinalLocation;
            _explosiveViewer.StartExploding();
            textField.Visible = false;
            _field.Visible = false;
        }
        public override void ResetExplodingViewer()
        {
            // Empties the old viewer's control list and replaces it with a new hidden viewer whose
            // finish events are hooked to this form; callers rely on _explosiveViewer already
            // existing.
            if (_explosiveViewer.ControlList != null)
            {
                _explosiveViewer.ControlList.Clear();
                _explosiveViewer.ControlList = null;
            }
            _explosiveViewer = null;
            _explosiveViewer = new ExplosiveControlViewer();

            _explosiveViewer.ControlList = null;

            _explosiveViewer.FinalLocation = new System.Drawing.Point(0, 0);
            // Defaults only; the show methods set size, location, speed and steps again before
            // exploding.
            _explosiveViewer.FinalSize = new System.Drawing.Size(1024, 768);
            _explosiveViewer.Location = new System.Drawing.Point(285, 435);
            _explosiveViewer.Name = "_explosiveViewer";
            _explosiveViewer.Size = new System.Drawing.Size(197, 150);
            _explosiveViewer.Speed = 10;
            _explosiveViewer.StartingLocation = new System.Drawing.Point(0, 0);
            _explosiveViewer.Steps = 10;
            _explosiveViewer.TabIndex = 49;
            _explosiveViewer.Visible = false;
            _explosiveViewer.ExplodeFinishedEvent += new ExplodeFinishedEventHandler(_explosiveViewer_ExplodeFinishedEvent);
            _explosiveViewer.ImplodeFinishedEvent += new ImplodeFinishedEventHandler(_explosiveViewer_ImplodeFinishedEvent);
            
        }
        /// <summary>
        /// Make text one unit larger every time clicked.
        /// </summary>
        private void TextLarger()
        {
            // Call enlarge on editor.
            imaCompositionEditor1.EnlargeSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
        }//end TextLarger

        /// <summary>
        /// Make text one unit smaller every time clicked
        /// </summary>
        private void TextSmaller()
        {
            // Call shrink on editor.
            imaCompositionEditor1.ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
        }

        /// <summary>
        /// Show the text options panel, creating it if necessary
        /// </summary>
        /// 
        private void ShowTextOptionsPanel()
        {
            // The panel is created once and reused until DisposeEditPanels clears it; flags are
            // refreshed before showing so it opens with current state.
            if (_textOptionsPanel == null)
            {
                _textOptionsPanel = new TextOptionsPanel(this);
                _textOptionsPanel.Owner = this;
            }
            UpdatePanelButtons();
            // Opens the enlarged view beside the panel when the controller asks for it and the
            // viewer is not already visible, sizing the view against the panel.
            if (!this._explosiveViewer.Visible && MyController.ExplodingViewer)
            {
                showExplosionViewer(_textOptionsPanel.Size, _textOptionsPanel.Location);
            }
            _textOptionsPanel.Show();
        }

        private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
        {
            // Returns null when nothing is selected or when the selected layer's tag is not an
            // ILayeredObject.
            int selectedLayerIndex = editor.SelectedLayerIndex;
            if (selectedLayerIndex < 0)
                return null;
            object tag = editor.GetLayerTag(selectedLayerIndex);
            return tag as ILayeredObject;
        }
        private ILayeredObject SelectedLayer(ImaCompositionEditor editor, int selectedLayerIndex)
        {
            // Same lookup for an explicit editor index.
            if (selectedLayerIndex < 0)
                return null;
            object tag = editor.GetLayerTag(selectedLayerIndex);
            return tag as ILayeredObject;
        }



        public override void _explosiveViewer_ImplodeFinishedEvent()
        {
            // Once imploded, the grey backdrop is hidden, the editor is shown and the exploded
            // flag cleared, so later renders take the normal editor path.
            box.Visible = false;
            imaCompositionEditor1.Visible = true;
            _explodingViewerExploded = false;
        }

        public override void _explosiveViewer_ExplodeFinishedEvent()
        {
            // From here RenderImage and the layer-changed handler take their enlarged-view paths.
            _explodingViewerExploded = true;
        }

        /// <summary>
        /// Open up the text options panel when the large preview button is clicked.
        /// </summary>
        public override void largePreviewButton_Click(object sender, System.EventArgs e)
        {
            ShowTextOptionsPanel();
        }

        private void textOptionsBtn_Click(System.Object sender, System.EventArgs e)
        {
            ShowTextOptionsPanel();
        }

        private void nextTextAreaBtn_Click(object sender, EventArgs e)
        {
            // Suspending around the call lets the editor redraw once after the selection moves to
            // the next layer.
            imaCompositionEditor1.SuspendVisualSynchronization();
            imaCompositionEditor1.SelectNextLayerForward(true);
            imaCompositionEditor1.ResumeVisualSynchronization();
        }

        private bool CanShrinkSelectedLayer()
        {
            ImaCompositionEditor editor = imaCompositionEditor1;
            int selectedLayerIndex = editor.SelectedLayerIndex;
            object tag = null;
            double positionX = 0.0;
            double positionY = 0.0;
            double scale = 0.0;
            double angle = 0.0;

            editor.GetLayerInfo(selectedLayerIndex, ref tag, ref positionX, ref positionY, ref scale, ref angle);

            // Shrinking stays allowed while the scale is above minScale: 0.2 returns false, 0.21
            // returns true.
            if (scale <= minScale)
                return false;

            return true;
        }
        private void imaCompositionEditor1_layerchanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            // The tag is cast to ILayeredObject and kept in lo for later caption and move checks;
            // only text layers are handled, and after a handled change the panel flags, size
            // buttons and alignment are refreshed.
            lo = (ILayeredObject)tag;
            if (lo is ILayeredText)
            {
                switch (whatChanged)
                {
                    case ImaCompositionEditor.LayerChangeMode.ContentEmpty:
                        // Takes both layer indexes from the reported editor index, the composite
                        // index one lower, then loads the selected layer's caption into the
                        // controller.
                        MyController.ActiveTextLayer = layerIndex - 1;
                        MyController.CurrentLayer = layerIndex;
                        if (SelectedLayer(imaCompositionEditor1) as ILayeredText != null)
                        {
                            // The caption comes from TextCaption when it is the literal "Caption"
                            // or has been set; otherwise the suggested caption is used, e.g. a new
                            // sample-only layer yields its suggested text.
                            if (((IBaseLayeredText)SelectedLayer(imaCompositionEditor1)).TextCaption.ToString().Equals("Caption"))
                            {
                                MyController.Caption = ((IBaseLayeredText)SelectedLayer(imaCompositionEditor1)).TextCaption.ToString();
                            }
                            else if (!((IBaseLayeredText)SelectedLayer(imaCompositionEditor1)).TextCaptionSet)
                            {
                                MyController.Caption = ((ILayeredText)SelectedLayer(imaCompositionEditor1)).SuggestedTextCaption.ToString();
                            }
                            else
                            {
                                MyController.Caption = ((IBaseLayeredText)SelectedLayer(imaCompositionEditor1)).TextCaption.ToString();
                            }
                            if (((MGCHelper.NodeInfo)lo.ClientObj).textAttributes.SuggestedText != null)
                            {
                                // Suggested text is split on newlines into the read-only field,
                                // e.g. "A\nB" shows two lines; a text with 40 or more lines raises
                                // the controller's line limit to its line count.
                                string[] sMping = Regex.Split(((MGCHelper.NodeInfo)lo.ClientObj).textAttributes.SuggestedText.ToString(), "\n");
                                if (sMping.Length >= _maxLines)
                                {
                                    MyController.MaxLines = sMping.Length;
                                }
                                suggestedTextField.Lines = sMping;
                            }
                            else
                            {
                                // With no suggested text the field shows a single space.
                                suggestedTextField.Text = " ";
                            }
                            // In the normal view only the selected layer's image is redrawn; in
                            // the enlarged view the editor is also forced back to 644 by 644 at
                            // the origin, the sample text is reselected or the lines reparsed, and
                            // the viewer's first control is pinned to the origin.
                            if (!_explodingViewerExploded)
                            {
                                imaCompositionEditor1.SuspendVisualSynchronization();
                                imaCompositionEditor1.SetLayerImage(imaCompositionEditor1.SelectedLayerIndex, ((IEditableLayer)SelectedLayer(imaCompositionEditor1)).GetImageForEditor(imaCompositionEditor1.LongSideSize));
                                imaCompositionEditor1.ResumeVisualSynchronization();
                            }
                            else
                            {
                                imaCompositionEditor1.SuspendVisualSynchronization();
                                imaCompositionEditor1.Size = new System.Drawing.Size(644, 644);
                                imaCompositionEditor1.Location = new Point(0, 0);

                                imaCompositionEditor1.SetLayerImage(imaCompositionEditor1.SelectedLayerIndex, ((IEditableLayer)SelectedLayer(imaCompositionEditor1)).GetImageForEditor(imaCompositionEditor1.LongSideSize));
                               
                                //render the sample text highlighted 
                                if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) && MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
                                {
                                    _isSampleText = true;
                                    try
                                    {
                                        string newText;
                                        string[] newLines;
                                        int newTextBoxSelectionStart;

                                        MyController.ParseTextLines(out newText, out newLines, out newTextBoxSelectionStart);
                                        _field.Text = newText;
                                        _field.Lines = newLines;
                                        _field.SelectionStart = 0;
                                        _field.SelectionLength = newTextBoxSelectionStart;

                                        MyController.textBoxSelectionStart = newTextBoxSelectionStart;
                                        this._field.Focus();
                                    }
                                    catch (Exception e)
                                    {
                                        _logger.LogErr("Error trying to select all the text {0}", e.ToString()); // Just to be safe
                                    }
                                }
                                else
                                {
                                    ParseTextLines();
                                }
                                try
                                {
                                    // A missing or empty control list is tolerated; an exception
                                    // here is swallowed.
                                    if (_explosiveViewer.ControlList.Count != 0)
                                    {
                                        _explosiveViewer.ControlList[0].theControl.Location = new System.Drawing.Point(0, 0);
                                    }
                                }
                                catch (Exception)
                                {

                                }
                                imaCompositionEditor1.ResumeVisualSynchronization();
                                imaCompositionEditor1.Location = new Point(0, 0);
                                try
                                {
                                    if (_explosiveViewer.ControlList.Count != 0)
                                    {
                                        _explosiveViewer.ControlList[0].theControl.Location = new System.Drawing.Point(0, 0);
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                            if (lo is ILayeredText)
                            {
                                // The selected text's colour, font and justification become the
                                // controller's current values, which CurrentColor, CurrentFont and
                                // Justification2 report.
                                MyController.CurrentColor = ((IBaseLayeredText)(ILayeredText)lo).TextColor;
                                MyController.CurrentFont = ((IBaseLayeredText)(ILayeredText)lo).TextFontName;
                                MyController.Justification2 = ((IBaseLayeredText)(ILayeredText)lo).TextJustification;
                                // Clears the sample flag for sample-only, non-appendable holes;
                                // the check below sets it again when the caption still equals the
                                // suggestion, so that check decides the final value.
                                if (MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
                                {
                                    _isSampleText = false;
                                }
                            }
                            if (MyController.Caption.Equals(MyController.CurrentTextHoleAttrs.SuggestedText) && MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
                            {
                                _isSampleText = true;
                                try
                                {
                                    string newText;
                                    string[] newLines;
                                    int newTextBoxSelectionStart;

                                    MyController.ParseTextLines(out newText, out newLines, out newTextBoxSelectionStart);
                                    _field.Text = newText;
                                    _field.Lines = newLines;
                                    _field.SelectionStart = 0;
                                    _field.SelectionLength = newTextBoxSelectionStart;

                                    MyController.textBoxSelectionStart = newTextBoxSelectionStart;
                                    this._field.Focus();
                                }
                                catch (Exception e)
                                {
                                    _logger.LogErr("Error trying to select all the text {0}", e.ToString()); // Just to be safe
                                }
                            }
                            else
                            {
                                ParseTextLines();
                            }
                        }
                        break;
                    // Marks a caption node as moved when the change comes from a user drag, then
                    // stores the new x and y carried in val1 and val2.
                    case ImaCompositionEditor.LayerChangeMode.Offset:
                        {
                            if (textMovedByMouse)
                            {
                                SetMovedToTrue();
                            }
                            lo.XLocation = val1;
                            lo.YLocation = val2;
                        } break;
                    case ImaCompositionEditor.LayerChangeMode.Rotation:
                        // val1 carries the new angle.
                        lo.RotationAngle = val1;
                        break;
                    // Stores the factor and redraws the text image anchored by justification
                    // value: 3 with the default anchor, 1 at CornerLo, 2 at CornerHi; other values
                    // keep the old image.
                    case ImaCompositionEditor.LayerChangeMode.Scale:
                        {
                            lo.ScaleFactor = val1;
                            if (lo is ILayeredText)
                            {
                                Image i = ((IEditableLayer)lo).GetImageForEditor(imaCompositionEditor1.LongSideSize);
                                ILayeredText ilt = (ILayeredText)lo;
                                if (((IBaseLayeredText)ilt).TextJustification.Value == 3)
                                    imaCompositionEditor1.SetLayerImage(layerIndex, i, true);
                                else if (((IBaseLayeredText)ilt).TextJustification.Value == 1)
                                    imaCompositionEditor1.SetLayerImage(layerIndex, i, true, ImaCompositionEditor.LayerAnchorPoint.CornerLo);
                                else if (((IBaseLayeredText)ilt).TextJustification.Value == 2)
                                    imaCompositionEditor1.SetLayerImage(layerIndex, i, true, ImaCompositionEditor.LayerAnchorPoint.CornerHi);
                            }
                        }
                        break;
                    case ImaCompositionEditor.LayerChangeMode.ContentRoiChanged:
                    case ImaCompositionEditor.LayerChangeMode.ContentCornerChanged:
                        // Content region changes are written to the image supplier the editor
                        // reports by index, and only when the controller's editor is a
                        // ProductInfo.
                        if (MyController.Editor is ProductInfo)
                        {
                            int i = 0;
                            Roi roi = new Roi(imaCompositionEditor1.GetLayerContentRoi(layerIndex, ref i));
                            ((IImageDataSupplier)((ProductInfo)MyController.Editor)[i]).RegionOfInterest = roi;
                        }
                        break;
                }
                // Run after each handled change on a text layer.
                UpdatePanelButtons();
                UpdateButtons();
                UpdateAlignment();
            }
        }
        public void RenderCompositionEditor(ImaCompositionEditor editor)
        {
            // Redraws the selected text in the normal view. A new caption from SetNewCaption, when
            // not null, is stored in the controller and the layer; the layer's caption is then
            // copied to Caption and its image regenerated with the justification anchor. Errors
            // are logged and synchronization still resumes.
            if (editor == null)
                return;

            editor.SuspendVisualSynchronization();
            try
            {

                string newCaption = SetNewCaption();
                // A selected layer that is not text makes this cast throw; the catch logs it.
                ILayeredText ilt = (ILayeredText)SelectedLayer(editor);
                if (newCaption != null)
                {
                    MyController.CaptionSoFar = newCaption;
                    ((IBaseLayeredText)ilt).TextCaption = MyController.CaptionSoFar;
                }
                if (SelectedLayer(editor) as ILayeredText != null)
                {
                    MyController.Caption = ((IBaseLayeredText)SelectedLayer(editor)).TextCaption.ToString();
                    Image i = ((IEditableLayer)SelectedLayer(editor)).GetImageForEditor(editor.LongSideSize);
                    if (((IBaseLayeredText)ilt).TextJustification.Value == 3)
                        editor.SetLayerImage(editor.SelectedLayerIndex, i, true);
                    else if (((IBaseLayeredText)ilt).TextJustification.Value == 1)
                        editor.SetLayerImage(editor.SelectedLayerIndex, i, true, ImaCompositionEditor.LayerAnchorPoint.CornerLo);
                    else if (((IBaseLayeredText)ilt).TextJustification.Value == 2)
                        editor.SetLayerImage(editor.SelectedLayerIndex, i, true, ImaCompositionEditor.LayerAnchorPoint.CornerHi);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in RenderCompositionEditor FEATMyGreetings: {0}", e.ToString());
            }
            editor.ResumeVisualSynchronization();
        }

        public void RenderCompositionEditorLargePreview(ImaCompositionEditor editor)
        {
            if (editor == null)
                return;

            // Set only on the unmoved-caption path; it then posts RenderPreview after the editor
            // is redrawn.
            bool shouldRender = false;
            editor.SuspendVisualSynchronization();
            try
            {
                ILayeredObject I = SelectedLayer(editor);
                LayeredText lt = I as LayeredText;
                Roi layerContainerRegion = null;
                // An unmoved caption is aligned in a region at its original location with its
                // largest composed size; otherwise the region is the layer's current location and
                // composed size.
                if (UseOriginalLocation())
                {
                    layerContainerRegion = new Roi(OriginalXLocation(), OriginalYLocation(), lt.MaxComposedWidth, lt.MaxComposedHeight);
                }
                else
                {  
                    //We first need to get an old position as well as old container information.  This has shown to be the best way.  
                    layerContainerRegion = new Roi(lt.XLocation, lt.YLocation, lt.ComposedWidth, lt.ComposedHeight);
                }
                if (I is ILayeredText)
                {
                    if (UseOriginalLocation())
                    {
                        ((IBaseLayeredText)(ILayeredText)I).TextColor = MyController.CurrentColor;
                        ((IBaseLayeredText)(ILayeredText)I).TextFontName = MyController.CurrentFont;
                        ((ILayeredTextHelper)I).SetTextAlignment(layerContainerRegion, (LayeredTextHorizontalAlignment)System.Enum.Parse(typeof(LayeredTextHorizontalAlignment), MyController.Justification2.ToString(), true), LayeredTextVerticalAlignment.Top);

                        ((IBaseLayeredText)(ILayeredText)I).TextJustification = MyController.Justification2;
                        shouldRender = true;
                    }
                    else
                    {
                        ((IBaseLayeredText)(ILayeredText)I).TextColor = MyController.CurrentColor;
                        ((IBaseLayeredText)(ILayeredText)I).TextFontName = MyController.CurrentFont;
                        ((LayeredText)I).TextJustification = MyController.Justification2;
                        ((LayeredText)I).SetTextAlignmentToJustification(layerContainerRegion);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", e.ToString());
            }
            try
            {
                string newCaption = SetNewCaption();
                if (newCaption != null)
                {
                    MyController.CaptionSoFar = newCaption;
                    ((IBaseLayeredText)(ILayeredText)SelectedLayer(editor)).TextCaption = MyController.CaptionSoFar;
                }

                ILayeredText ilt = (ILayeredText)SelectedLayer(editor);

                //Render the layered composite to make sure image look correct;
                if (SelectedLayer(editor) as ILayeredText != null)
                {
                    MyController.Caption = ((IBaseLayeredText)SelectedLayer(editor)).TextCaption.ToString();
                    // One side becomes the longer side minus 1; see GetEditorSize.
                    editor.Size = GetEditorSize(editor);
                    editor.Location = new Point(0, 0);

                    Image i = ((IEditableLayer)SelectedLayer(editor)).GetImageForEditor(editor.LongSideSize);
                    if (((IBaseLayeredText)ilt).TextJustification.Value == 3)
                        editor.SetLayerImage(editor.SelectedLayerIndex, i, true);
                    else if (((IBaseLayeredText)ilt).TextJustification.Value == 1)
                        editor.SetLayerImage(editor.SelectedLayerIndex, i, true, ImaCompositionEditor.LayerAnchorPoint.CornerLo);
                    else if (((IBaseLayeredText)ilt).TextJustification.Value == 2)
                        editor.SetLayerImage(editor.SelectedLayerIndex, i, true, ImaCompositionEditor.LayerAnchorPoint.CornerHi);

                    double positionX = 0.0d;
                    double positionY = 0.0d;
                    double scale = 0.0d;
                    double angle = 0.0d;
                    object tag = null;
                    // The editor's scale after the redraw is copied back into the layer so the
                    // layered object matches what is shown.
                    editor.GetLayerInfo(editor.SelectedLayerIndex, ref tag, ref positionX, ref positionY, ref scale, ref angle);
                    ((IEditableLayer)SelectedLayer(editor)).ScaleFactor = scale;
                    editor.Location = new Point(0, 0);
                    try
                    {
                        if (_explosiveViewer.ControlList.Count != 0)
                        {
                            _explosiveViewer.ControlList[0].theControl.Location = new System.Drawing.Point(0, 0);
                        }
                    }
                    catch (Exception hr)
                    {
                        _logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", hr.ToString());
                    }

                }

            }
            catch (Exception e)
            {
                _logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", e.ToString());
            }
            editor.ResumeVisualSynchronization();

            // Location is reset again after synchronization resumes, and the viewer's first
            // control is pinned to the origin once more.
            editor.Location = new Point(0, 0);
            try
            {
                if (_explosiveViewer.ControlList.Count != 0)
                {
                    _explosiveViewer.ControlList[0].theControl.Location = new System.Drawing.Point(0, 0);

                }
            }
            catch (Exception error)
            {
                _logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", error.ToString());
            }
            if (shouldRender)
            {
                this.BeginInvoke(new MethodInvoker(RenderPreview));
            }
          

        }
        private Size GetEditorSize(ImaCompositionEditor editor)
        {
            // Sets one side to the longer side minus 1: width for landscape, height otherwise.
            // Example: 644 by 644 gives 643 by 644 for landscape and 644 by 643 otherwise.
            int size = Math.Max(editor.Width, editor.Height) - 1;
            int width = editor.Width;
            int height = editor.Height;
            if (MyController.CurrentProduct._orientation == MGCHelper.Orientation.Landscape)
            {
                width = size;
            }
            else
            {
                height = size;
            }
            return new Size(width, height);
        }
       
        private bool UseOriginalLocation()
       {
            // True for a layer whose node name contains "Caption" and is not marked moved; an
            // exception, such as ClientObj not being a NodeInfo, is logged as a warning and gives
            // false.
            bool returnResult = false;
            try
            {
                if (lo != null && lo.ClientObj != null)
                {
                    if ((MGCHelper.NodeInfo)lo.ClientObj != null && ((MGCHelper.NodeInfo)lo.ClientObj).textAttributes != null && ((MGCHelper.NodeInfo)lo.ClientObj).textAttributes.Name != null && ((MGCHelper.NodeInfo)lo.ClientObj).textAttributes.Name.Contains("Caption") && !((MGCHelper.NodeInfo)lo.ClientObj).textAttributes.Moved)
                    {
                        returnResult = true;
                    }
                }
            }
            catch (Exception)
            {
                _logger.LogWarn("Just in case I missed a null");
            }
            return returnResult;
        }
        private float OriginalXLocation()
        {
            float originalX;
            // Reads the node's original location; the caller first checks UseOriginalLocation,
            // which confirms lo and its node exist.
            MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)lo.ClientObj;
            originalX = ni.textAttributes.OriginalLocation.X;
            return originalX;
        }
        private float OriginalYLocation()
        {
            float originalY;
            MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)lo.ClientObj;
            originalY = ni.textAttributes.OriginalLocation.Y;
            return originalY;
        }
        /// <summary>
        /// Update preview image, and resynchronize prev|next buttons.
        /// </summary>
        public override void RenderImage()
        {
            // Picks the redraw path by view state; afterwards the shift flags are refreshed, the
            // controller's justification is written onto the active composite layer, and the
            // buttons and panel flags are updated.
            if (imaCompositionEditor1 != null)
            {

                if (!_explodingViewerExploded)
                {
                    
                    RenderCompositionEditor(imaCompositionEditor1);
                }
                else
                {
                    //When the image is exploded
                    RenderCompositionEditorLargePreview(imaCompositionEditor1);
                }
            }
            imaCompositionEditor1.CanShiftSelectedLayer(out this._moveUpEnabled, out this._moveDownEnabled, out this._moveLeftEnabled, out this._moveRightEnabled);
            // ActiveTextLayer indexes the composite, not the editor; a failed cast or bad index is
            // logged and rendering continues.
            try
            {
                ((IBaseLayeredText)(ILayeredText)MyController.LayeredComposite.GetLayeredObject(MyController.ActiveTextLayer)).TextJustification = MyController.Justification2;
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in Render Image setting justification on layered composite {0}",e.ToString());
            }
            UpdateButtons();
            UpdatePanelButtons();
        }
        /// <summary>
        /// Small fix.  In the render by default a text could be moved by the user OR by the suggested test function.
        /// In the event handler, it assume moving is done by the user.. Sorry this is a fix
        /// </summary>
        public void SetMovedToTrue()
        {
            try
            {
                // Marks caption nodes as moved so later enlarged renders use the layer's current
                // location instead of its original one; other nodes are left alone.
                if (this.lo != null)
                {
                    MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)lo.ClientObj;
                    if (ni != null && ni.textAttributes != null && ni.textAttributes.Name != null && ni.textAttributes.Name.Contains("Caption"))
                    {
                        ni.textAttributes.Moved = true;
                    }
                }
            }
            catch (Exception)
            {
                _logger.LogWarn("cannot set to true since not a caption");
            }
        }
        public override void MoveDown()
        {
            // The caption is marked as moved before the editor shifts the selected layer one step.
            SetMovedToTrue();
            imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);
        }

        public override void MoveUp()
        {

            SetMovedToTrue();
            imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);
        }

        public override void MoveRight()
        {
            SetMovedToTrue();
            imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
        }

        public override void MoveLeft()
        {
            SetMovedToTrue();
            imaCompositionEditor1.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
        }//end move left

        public override void RotateText()
        {
            try
            {
                SetMovedToTrue();
                imaCompositionEditor1.GetLayerInfo(imaCompositionEditor1.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);
                // Turns the selected layer 90 degrees and wraps at 360, e.g. 270 becomes 0; the
                // enlarged preview is rendered again whether or not the rotation succeeded.
                angle = (angle + 90) % 360;
                imaCompositionEditor1.SetLayerAngle(imaCompositionEditor1.SelectedLayerIndex, angle);
            }
            catch (Exception e)
            {
                _logger.LogErr("Error Rotating text {0}", e.ToString());
            }
            RenderCompositionEditorLargePreview(imaCompositionEditor1);
        }

        /// <summary>
        /// IMexplsion panel resources.
        /// </summary>
        /// <returns></returns>
        
        public override bool sizeUpEnabled
        {
            get
            {
                return MyController.SizeUpEnabled;
            }
            set
            {
                MyController.SizeUpEnabled = value;
            }
        }
        /// <summary>
        /// Size flags are stored on the controller; this form passes reads and writes through.
        /// </summary>
        public override bool sizeDownEnabled
        {
            get
            {
                return MyController.SizeDownEnabled;
            }
            set
            {
                MyController.SizeDownEnabled = value;
            }
        }
        /// <summary>
        /// Move flags come from the last CanShiftSelectedLayer result; writes are ignored.
        /// </summary>
        public override bool moveDownEnabled
        {
            get
            {
                return _moveDownEnabled;
            }
            set
            {
            }
        }
        public override bool moveLeftEnabled
        {
            get
            {
                return _moveLeftEnabled;
            }
            set
            {
            }
        }
        public override bool moveRightEnabled
        {
            get
            {
                return _moveRightEnabled;
            }
            set
            {
            }
        }
        public override bool moveUpEnabled
        {
            get
            {
                return _moveUpEnabled;
            }
            set
            {
            }
        }

        /// <summary>
        /// Asks the editor using ActiveTextLayer as the layer index; writes are ignored.
        /// </summary>
        public override bool zoomInEnabled
        {
            get
            {
                return imaCompositionEditor1.CanZoomLayerIn(MyController.ActiveTextLayer);
            }
            set
            {

            }
        }

        public override bool zoomOutEnabled
        {
            get
            {
                return imaCompositionEditor1.CanZoomLayerOut(MyController.ActiveTextLayer);
            }
            set
            {

            }
        }
        /// <summary>
        /// Option flags are stored on the controller and set by UpdatePanelButtons.
        /// </summary>
        public override bool colorEnabled
        {
            get
            {
                return MyController.ColorEnabled;
            }
            set
            {
                MyController.ColorEnabled = value;
            }
        }
        public override bool fontEnabled
        {
            get
            {
                return MyController.FontEnabled;
            }
            set
            {
                MyController.FontEnabled = value;
            }
        }
        public override bool alignmentEnabled
        {
            get
            {
                return MyController.AlignmentEnabled;
            }
            set
            {
                MyController.AlignmentEnabled = value;
            }
        }
        public override bool positionEnabled
        {
            get
            {
                return MyController.PositionEnabled;
            }
            set
            {
                MyController.PositionEnabled = value;
            }
        }
        public override bool addTextEnabled
        {
            get
            {
                return MyController.AddTextEnabled;
            }
            set
            {
                MyController.AddTextEnabled = value;
            }
        }
        public override bool editTextEnabled
        {
            get
            {
                return MyController.EditTextEnabled;
            }
            set
            {
                MyController.EditTextEnabled = value;
            }
        }
        public override bool deleteTextEnabled
        {
            get
            {
                return MyController.DeleteTextEnabled;
            }
            set
            {
                MyController.DeleteTextEnabled = value;
            }
        }
        /// <summary>
        /// Current colour, justification and font are held by the controller; layer selection sets
        /// them and RenderCompositionEditorLargePreview applies them to the selected layer.
        /// </summary>
        public override System.Drawing.Color CurrentColor
        {
            get
            {
                return MyController.CurrentColor;
            }
            set
            {
                MyController.CurrentColor = value;
            }
        }
        public override TextJustification Justification2
        {
            get
            {
                return MyController.Justification2;
            }
            set
            {
                MyController.Justification2 = value;
            }
        }
        public override string CurrentFont
        {
            get
            {
                return MyController.CurrentFont;
            }
            set
            {
                MyController.CurrentFont = value;
            }
        }
        /// <summary>
        /// Colour numbering range is read from the controller.
        /// </summary>
        public override int MinColorNum
        {
            get
            {
                return MyController.MinColorNum;
            }
        }
        public override int MaxColorNum
        {
            get
            {
                return MyController.MaxColorNum;
            }
        }
        public override int CurrentColorNum
        {
            get
            {
                return MyController.CurrentColorNum;
            }
            set
            {
                MyController.CurrentColorNum = value;
            }
        }
        public override int CurrentFontNum
        {
            get
            {
                return MyController.CurrentFontNum;
            }
            set
            {
                MyController.CurrentFontNum = value;
            }
        }
        /// <summary>
        /// Location values and limits are read from the controller; writes are ignored.
        /// </summary>
        public override double XLoc
        {
            get
            {
                return MyController.XLoc;
            }
            set
            {
            }
        }
        public override double YLoc
        {
            get
            {
                return MyController.YLoc;
            }
            set
            {
            }
        }
        public override double MaxX
        {
            get
            {
                return MyController.MaxX;
            }
            set
            {
            }
        }
        public override double MinX
        {
            get
            {
                return MyController.MinX;
            }
            set
            {
            }
        }
        public override double MaxY
        {
            get
            {
                return MyController.MaxY;
            }
            set
            {
            }
        }
        public override double MinY
        {
            get
            {
                return MyController.MinY;
            }
            set
            {
            }
        }

        public override double PanAmt
        {
            get
            {
                // Returns the fixed step of 0.01; writes are ignored.
                return _panAmt;
            }
            set
            {
            }
        }

        /// <summary>
        /// Edit Panel is closed.
        /// </summary>
        /// 
        public override bool editPanelClosed
        {
            get
            {
                // Reports false on every read; setting any value reopens the text options panel.
                return false;  // was not used in this case from the original FeatMyGreeting
            }
            set
            {
                ShowTextOptionsPanel();
            }
        }
        /// <summary>
        /// Edit Panel is closed.
        /// </summary>
        /// 
        public override void editPanelClosedNamed(string name)
        {
            // Closing the text options panel clears the exploded flag; with an exploding view it
            // implodes and rebuilds the small editor, otherwise it leaves the switch and rebuilds
            // the current editor. Closing another named panel reopens the text options panel;
            // unknown names do nothing.
            switch (name)
            {
                case "TextOptionsPanel":
                    this._explodingViewerExploded = false;
                    if (MyController.ExplodingViewer)
                    {
                        ExplodingViewerImploding();

                        // Small editor at (340, 90), 180 by 180, the designer's layout.
                        ResetImaCompositionEditor(new System.Drawing.Point(340, 90), new System.Drawing.Size(180, 180));
                        this.Controls.Add(imaCompositionEditor1);
                        this.Controls.SetChildIndex(imaCompositionEditor1, 0);
                        MyController.PreviewSize = imaCompositionEditor1.Size;
                        SetupImaCompositionEditor(imaCompositionEditor1, MyController.CurrentProduct);
                        return;
                    }
                    break;
                case "ColorSelectionPanel2":
                    ShowTextOptionsPanel();
                    return;
                case "PositionDialog":
                    ShowTextOptionsPanel();
                    return;
                case "AlignmentDialog":
                    ShowTextOptionsPanel();
                    return;
                case "ColorSelectionDialog2":
                    ShowTextOptionsPanel();
                    return;
                case "FontSelectionPanel2":
                    ShowTextOptionsPanel();
                    return;
                default:
                    return;
            }
            SetupImaCompositionEditor(imaCompositionEditor1, MyController.CurrentProduct);
        }

        /// <summary>
        /// Handles the buttons of the edit panels.
        /// </summary>
        /// <param name="tag"></param>
        public override void anybuttonclicked(string tag)
        {
            // Starts from the localized text and switches to the current caption when the
            // controller has one; the result is passed to the panels that take text.
            string userInput = MediaSupport.Instance.GetTextString("MyGreetings.YourText");
            switch (tag)
            {
                case "textColor":
                    {
                        if (MyController.Caption != null)
                            userInput = MyController.Caption;
                        // Other panels are closed first so the new one takes their place.
                        DisposeEditPanels();
                        List<Color> usedColors = new List<Color>();
                        // Collects the colour of each text layer, duplicates included, and takes
                        // the selected layer's colour as current; a non-text selection makes the
                        // cast throw.
                        for (int layeredObjectCnt = 0; layeredObjectCnt < MyController.LayeredComposite.LayeredObjectCount; layeredObjectCnt++)
                        {
                            if (MyController.LayeredComposite.GetLayeredObject(layeredObjectCnt) is ILayeredText)
                            {
                                usedColors.Add(((IBaseLayeredText)(ILayeredText)MyController.LayeredComposite.GetLayeredObject(layeredObjectCnt)).TextColor);
                            }
                        }
                        MyController.CurrentColor = ((IBaseLayeredText)(ILayeredText)SelectedLayer(imaCompositionEditor1)).TextColor;
                        _colorPanel = new ColorSelectionPanel2(this, usedColors, userInput, false, false);
                        _colorPanel.Owner = this;
                        UpdatePanelButtons();
                        _colorPanel.Show();
                        break;
                    }
                case "textFont":
                    {
                        if (MyController.Caption != null)
                            userInput = MyController.Caption;
                        DisposeEditPanels();
                        
                        List<string> usedFonts = new List<string>();  // Anticipate finding all fields.  Other used fonts.
                        // Collects the font name of each text layer, duplicates included, for the
                        // font panel.
                        for (int layeredObjectCnt = 0; layeredObjectCnt < MyController.LayeredComposite.LayeredObjectCount; layeredObjectCnt++)
                        {
                            if (MyController.LayeredComposite.GetLayeredObject(layeredObjectCnt) is ILayeredText)
                            {
                                usedFonts.Add(((IBaseLayeredText)(ILayeredText)MyController.LayeredComposite.GetLayeredObject(layeredObjectCnt)).TextFontName);
                            }
                        }
                        _fontPanel = new FontSelectionPanel2(this, usedFonts, userInput, false);
                        _fontPanel.Owner = this;
                        UpdatePanelButtons();
                        _fontPanel.Show();

                        break;
                    }
                case "textAlignment":
                    {
                        DisposeEditPanels();

                        TextJustification justification = MyController.Justification2;

                        _alignmentPanel = new AlignmentPanel2(this, justification, false);
                        _alignmentPanel.Owner = this;
                        UpdatePanelButtons();
                        _alignmentPanel.Show();
                        break;
                    }
                case "textPosition":
                    {
                        DisposeEditPanels();
                        _positionPanel = new PositionDialog(this, false);
                        _positionPanel.Owner = this;
                        UpdatePanelButtons();
                        _positionPanel.Show();
                        break;
                    }
                case "customColor":
                    {
                        // Uses CaptionSoFar, not Caption, and leaves other panels open; the custom
                        // colour panel opens at a fixed screen spot.
                        if (MyController.CaptionSoFar != null)
                            userInput = MyController.CaptionSoFar;
                        _customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, userInput);
                        _customColorPanel.Location = new System.Drawing.Point(1017, 46);
                        _customColorPanel.Owner = this;
                        UpdatePanelButtons();
                        _customColorPanel.Show();

                        break;
                    }
                // Size and move tags act on the selected layer without opening a panel; unknown
                // tags are ignored.
                case "textLarger":
                    TextLarger();
                    break;
                case "textSmaller":
                    TextSmaller();
                    break;
                case "moveLeft":
                    MoveLeft();
                    break;
                case "moveRight":
                    MoveRight();
                    break;
                case "moveUp":
                    MoveUp();
                    break;
                case "moveDown":
                    MoveDown();
                    break;
                default:
                    break;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the editor, close button, controller and viewer events before disposing,
                // so no callback arrives at a disposed form.
                if (imaCompositionEditor1 != null)
                {
                    imaCompositionEditor1.LayerChanged -= imaCompositionEditor1_layerchanged;
                    imaCompositionEditor1.Visible = false;
                    imaCompositionEditor1.RemoveAllLayers(true);
                    imaCompositionEditor1.Dispose();
                    imaCompositionEditor1 = null;
                }
                if (closeButton != null)
                {
                    closeButton.Click -= new EventHandler(closeButton_Click);
                }
                // Reads MyController, so a controller or the debug dummy must still be reachable
                // when disposing.
                MyController.PagePreviewReady -= MyController_PagePreviewReady;
                if (_explosiveViewer != null)
                {
                    _explosiveViewer.ExplodeFinishedEvent -= new ExplodeFinishedEventHandler(_explosiveViewer_ExplodeFinishedEvent);
                    _explosiveViewer.ImplodeFinishedEvent -= new ImplodeFinishedEventHandler(_explosiveViewer_ImplodeFinishedEvent);
                }
                if (explodeViewer != null)
                {
                    explodeViewer.MouseMove -= previewViewer_MouseUp;
                    explodeViewer.MouseUp -= previewViewer_MouseUp;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textOptionsBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textOptionsLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imaCompositionEditor1 = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.suggestedTextLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.suggestedTextField = new System.Windows.Forms.TextBox();
            this.nextTextAreaLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.nextTextAreaBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // textOptionsBtn
            // 
            this.textOptionsBtn.DatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.textOptionsBtn.Hilighted = false;
            this.textOptionsBtn.IdentifierForControl = null;
            this.textOptionsBtn.Location = new System.Drawing.Point(86, 298);
            this.textOptionsBtn.Name = "textOptionsBtn";
            this.textOptionsBtn.SecureLogging = false;
            this.textOptionsBtn.Size = new System.Drawing.Size(79, 79);
            this.textOptionsBtn.StaticContentControl = true;
            this.textOptionsBtn.TabIndex = 8;
            this.textOptionsBtn.Text = "imageButton1";
            this.textOptionsBtn.TextAlignLocked = false;
            this.textOptionsBtn.TextColorKey = null;
            this.textOptionsBtn.TextDatabaseKey = null;
            this.textOptionsBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.textOptionsBtn.TextMargin = 0;
            this.textOptionsBtn.TextOpacity = ((byte)(255));
            this.textOptionsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textOptionsBtn.TextUseParentText = false;
            this.textOptionsBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.textOptionsBtn.UseVisualStyleBackColor = true;
            this.textOptionsBtn.Click += new System.EventHandler(this.textOptionsBtn_Click);
            // 
            // textOptionsLbl
            // 
            this.textOptionsLbl.DatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.textOptionsLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.textOptionsLbl.ForeColor = System.Drawing.Color.White;
            this.textOptionsLbl.IdentifierForControl = null;
            this.textOptionsLbl.Location = new System.Drawing.Point(31, 385);
            this.textOptionsLbl.Name = "textOptionsLbl";
            this.textOptionsLbl.Size = new System.Drawing.Size(201, 34);
            this.textOptionsLbl.StaticContentControl = true;
            this.textOptionsLbl.TabIndex = 9;
            this.textOptionsLbl.Text = "label";
            this.textOptionsLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.textOptionsLbl.TextAlignLocked = false;
            this.textOptionsLbl.TextColorKey = null;
            this.textOptionsLbl.TextDatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.textOptionsLbl.TextMargin = 0;
            this.textOptionsLbl.TextOpacity = ((byte)(255));
            this.textOptionsLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textOptionsLbl.TextUseParentText = true;
            this.textOptionsLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imaCompositionEditor1
            // 
            this.imaCompositionEditor1.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.CornerLo | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.CornerHi) 
            | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.CornerX) 
            | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.CornerY)));
            this.imaCompositionEditor1.BackColor = System.Drawing.Color.White;
            this.imaCompositionEditor1.DefaultDropShadowAngle = 135F;
            this.imaCompositionEditor1.DefaultDropShadowBlurWidth = 0.01F;
            this.imaCompositionEditor1.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.imaCompositionEditor1.DefaultDropShadowOffset = 0.01F;
            this.imaCompositionEditor1.DefaultDropShadowOpacity = 0.5F;
            this.imaCompositionEditor1.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.KeepContentInContainerRoi;
            this.imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.NotifyOnly;
            this.imaCompositionEditor1.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.LayeredObjectWidthOrHeight;
            this.imaCompositionEditor1.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.PreventContentScaleBelowMinimum;
            this.imaCompositionEditor1.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.imaCompositionEditor1.DefaultSolidMarginCropBias = 0.2F;
            this.imaCompositionEditor1.DefaultSolidMarginWidth = 0.005F;
            this.imaCompositionEditor1.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.imaCompositionEditor1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.imaCompositionEditor1.HighlightWidth = 1F;
            this.imaCompositionEditor1.HilightColor = System.Drawing.Color.Gold;
            this.imaCompositionEditor1.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.ContainerRoi;
            this.imaCompositionEditor1.Location = new System.Drawing.Point(340, 90);
            this.imaCompositionEditor1.MinimumContentRoiWH = 0F;
            this.imaCompositionEditor1.MinimumLayerRoiWH = 0F;
            this.imaCompositionEditor1.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.ControlLayerScale;
            this.imaCompositionEditor1.MouseWheelRotateSnaps = false;
            this.imaCompositionEditor1.Name = "imaCompositionEditor1";
            this.imaCompositionEditor1.RoiPanFactor = 0.1F;
            this.imaCompositionEditor1.RotateSnapDegrees = 0F;
            this.imaCompositionEditor1.Selectable = false;
            this.imaCompositionEditor1.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Never;
            this.imaCompositionEditor1.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.NoWhenSelectedLayerClicked;
            this.imaCompositionEditor1.ShiftFactor = 0.01F;
            this.imaCompositionEditor1.Size = new System.Drawing.Size(180, 180);
            this.imaCompositionEditor1.SizeHandleDimension = 150;
            this.imaCompositionEditor1.TabIndex = 10;
            this.imaCompositionEditor1.Text = "imaCompositionEditor1";
            this.imaCompositionEditor1.ZoomFactor = 1.05F;
            this.imaCompositionEditor1.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor1_layerchanged);
            // 
            // suggestedTextLbl
            // 
            this.suggestedTextLbl.DatabaseKey = "FormEditAddTextMyGreetings.SuggestedText";
            this.suggestedTextLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.suggestedTextLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.suggestedTextLbl.ForeColor = System.Drawing.Color.White;
            this.suggestedTextLbl.IdentifierForControl = null;
            this.suggestedTextLbl.Location = new System.Drawing.Point(22, 81);
            this.suggestedTextLbl.Name = "suggestedTextLbl";
            this.suggestedTextLbl.Size = new System.Drawing.Size(204, 34);
            this.suggestedTextLbl.StaticContentControl = true;
            this.suggestedTextLbl.TabIndex = 11;
            this.suggestedTextLbl.Text = "label";
            this.suggestedTextLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.suggestedTextLbl.TextAlignLocked = false;
            this.suggestedTextLbl.TextColorKey = null;
            this.suggestedTextLbl.TextDatabaseKey = "FormEditAddTextMyGreetings.SuggestedText";
            this.suggestedTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.suggestedTextLbl.TextMargin = 0;
            this.suggestedTextLbl.TextOpacity = ((byte)(255));
            this.suggestedTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.suggestedTextLbl.TextUseParentText = true;
            this.suggestedTextLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // suggestedTextField
            // 
            this.suggestedTextField.BackColor = System.Drawing.Color.Gainsboro;
            this.suggestedTextField.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.suggestedTextField.Enabled = false;
            this.suggestedTextField.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.suggestedTextField.ForeColor = System.Drawing.Color.Black;
            this.suggestedTextField.Location = new System.Drawing.Point(12, 118);
            this.suggestedTextField.Multiline = true;
            this.suggestedTextField.Name = "suggestedTextField";
            this.suggestedTextField.ReadOnly = true;
            this.suggestedTextField.Size = new System.Drawing.Size(242, 158);
            this.suggestedTextField.TabIndex = 12;
            this.suggestedTextField.Text = "Happy Birthday";
            this.suggestedTextField.WordWrap = false;
            // 
            // nextTextAreaLbl
            // 
            this.nextTextAreaLbl.DatabaseKey = "FormEditAddTextMyGreetings.NextTextArea";
            this.nextTextAreaLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.nextTextAreaLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.nextTextAreaLbl.ForeColor = System.Drawing.Color.White;
            this.nextTextAreaLbl.IdentifierForControl = null;
            this.nextTextAreaLbl.Location = new System.Drawing.Point(546, 165);
            this.nextTextAreaLbl.Name = "nextTextAreaLbl";
            this.nextTextAreaLbl.Size = new System.Drawing.Size(142, 34);
            this.nextTextAreaLbl.StaticContentControl = true;
            this.nextTextAreaLbl.TabIndex = 14;
            this.nextTextAreaLbl.Text = "label";
            this.nextTextAreaLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.nextTextAreaLbl.TextAlignLocked = false;
            this.nextTextAreaLbl.TextColorKey = null;
            this.nextTextAreaLbl.TextDatabaseKey = "FormEditAddTextMyGreetings.NextTextArea";
            this.nextTextAreaLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.nextTextAreaLbl.TextMargin = 0;
            this.nextTextAreaLbl.TextOpacity = ((byte)(255));
            this.nextTextAreaLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextTextAreaLbl.TextUseParentText = true;
            this.nextTextAreaLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nextTextAreaBtn
            // 
            this.nextTextAreaBtn.DatabaseKey = "FormEditAddTextMyGreetings.NextTextNode";
            this.nextTextAreaBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.nextTextAreaBtn.Hilighted = false;
            this.nextTextAreaBtn.IdentifierForControl = null;
            this.nextTextAreaBtn.Location = new System.Drawing.Point(578, 81);
            this.nextTextAreaBtn.Name = "nextTextAreaBtn";
            this.nextTextAreaBtn.SecureLogging = false;
            this.nextTextAreaBtn.Size = new System.Drawing.Size(75, 81);
            this.nextTextAreaBtn.StaticContentControl = true;
            this.nextTextAreaBtn.TabIndex = 13;
            this.nextTextAreaBtn.Text = "imageButton1";
            this.nextTextAreaBtn.TextAlignLocked = false;
            this.nextTextAreaBtn.TextColorKey = null;
            this.nextTextAreaBtn.TextDatabaseKey = null;
            this.nextTextAreaBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.nextTextAreaBtn.TextMargin = 0;
            this.nextTextAreaBtn.TextOpacity = ((byte)(255));
            this.nextTextAreaBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextTextAreaBtn.TextUseParentText = false;
            this.nextTextAreaBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextTextAreaBtn.UseVisualStyleBackColor = true;
            this.nextTextAreaBtn.Click += new System.EventHandler(this.nextTextAreaBtn_Click);
            // 
            // FormEditAddTextMyGreetings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.nextTextAreaLbl);
            this.Controls.Add(this.nextTextAreaBtn);
            this.Controls.Add(this.suggestedTextField);
            this.Controls.Add(this.suggestedTextLbl);
            this.Controls.Add(this.imaCompositionEditor1);
            this.Controls.Add(this.textOptionsLbl);
            this.Controls.Add(this.textOptionsBtn);
            this.Name = "FormEditAddTextMyGreetings";
            this.Text = "FormEditAddTextMyGreetings";
            this.Controls.SetChildIndex(this.textOptionsBtn, 0);
            this.Controls.SetChildIndex(this.textOptionsLbl, 0);
            this.Controls.SetChildIndex(this.imaCompositionEditor1, 0);
            this.Controls.SetChildIndex(this.suggestedTextLbl, 0);
            this.Controls.SetChildIndex(this.suggestedTextField, 0);
            this.Controls.SetChildIndex(this.nextTextAreaBtn, 0);
            this.Controls.SetChildIndex(this.nextTextAreaLbl, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    
    }
}
