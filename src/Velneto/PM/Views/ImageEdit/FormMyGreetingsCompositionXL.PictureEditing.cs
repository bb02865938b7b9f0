/*
 * Provides the kiosk view lifecycle and the panel-facing interfaces of the greeting-card
 * composition form. KioskViewActivated resets per-visit state, picks the flat or folded editor by
 * card usage, hooks events and starts loading creatives; the results come back through the
 * controller callbacks, which queue RenderPreview. Edit panel clicks are routed by tag through
 * anyButtonClick, which pans, zooms, rotates, deletes or starts a controller edit, and moves are
 * fed back into pagePreviewComposition_LayerChanged so the composite is written back. The enable
 * properties query the editor's pan and zoom limits by layer type, the text flags pass through to
 * the controller, and a drag released over the preview swaps two pictures.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using static Velneto.PM.Views.ImageEdit.FormMyGreetingsComposition;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormMyGreetingsCompositionXL : KpkFormBaseXL, IKioskViewTransition,
                                                  IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings,IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {
        #region KioskViewTransition3 Members

        /// <summary> 
        /// Group Cards feature
        /// </summary>
        /// <returns>Suppress the function if the order is a Group Card order.</returns> 
        public override ViewChange InitializeKioskFormView()
        {
            // The controller alone decides the view change for this form.
            return MyController.ShouldShowForm();
        }

        /// <summary>
        /// Runs each time the view comes to the front. The order matters: state is reset first,
        /// then currentEditor is chosen, and PreviewSize is read from it before the handlers are
        /// hooked, the form is shown and creative loading starts.
        /// </summary>
        public void KioskViewActivated()
        {
            _logger.LogInfo("KioskViewActivated - Entering");

            Interval = 3000; //we can wait a little longer the first time...
            StartCheckingForMediaGone();

            // Per-visit resets: auto-select of an empty hole is on, new pictures are accepted
            // again, any earlier render error dialog is forgotten, and -1 by -1 marks the saved
            // background size as unset. The layer selection and the composite are cleared as well.
            _autoSelectEmptyImageHole = true;
            _addingPictureInProgress = false;
            _renderErrorDialog = null;
            _savedBackgroundSize.Width = -1; //set invalid
            _savedBackgroundSize.Height = -1; //set invalid

            ViewBusy = false;
            _formActive = true;
            LayeredObject = null;
            LayeredComposite = null;
           
            MyController.EnteringForm();

            // The card background image box is shown only when the controller's ShowViews allows
            // it.
            imageBoxCardBackground.Visible = MyController.ShowViews();

            //We need to hide the editor we don't want to use because it might block the mouse events while invisible
            if (MyController.CardUsage == MGCHelper.Usage.Gatefold)
            {
                // Gatefold and ProductGridFoldedHorizontal cards use flatCardEditor, and every
                // other usage uses foldedCardEditor. The unused editor is hidden, and all later
                // calls go through currentEditor.
                foldedCardEditor.Hide();
                currentEditor = flatCardEditor;
            }
            else if (MyController.CardUsage == MGCHelper.Usage.ProductGridFoldedHorizontal)
            {
                foldedCardEditor.Hide();
                currentEditor = flatCardEditor;
            }
            else
            {
                // there are no issues using the frame card editor  
                flatCardEditor.Hide();
                currentEditor = foldedCardEditor;

            }

            // tell the controller the size of the current compositor
            MyController.PreviewSize = new Size(currentEditor.Width, currentEditor.Height);

            //setup all the event handlers
            HookUpEventHandlers();

            //show the form and all the pictures
            InitializeForm();

            //all done...
            StartPreviewPleaseWaitMsg(false);
            // ViewBusy stays true while creatives load, so anyButtonClick ignores edit panel
            // clicks. If LoadCreatives reports false, the flag is cleared straight away.
            ViewBusy = true;

            // now get the creatives and eventually the ThemeFillInsComplete function will get called
            if(!MyController.LoadCreatives())
            {
                ViewBusy = false;
                
            }
        }
        #endregion

        /// <summary>
        /// From a non-UI thread it re-runs itself on the UI thread through the synchronous Invoke,
        /// passing working along, and then returns.
        /// </summary>
        private void SetDoingLengthyOperation(bool working)
        {
            if (InvokeRequired)
            {
                HelperDelegate doWork = SetDoingLengthyOperation;
                object[] parms = { working };
                Invoke(doWork, parms); //blocks thread in UI thread until done...
                return;
            }
        }

        #region KioskViewTransition Members

        public void KioskViewReActivated()
        {
        }

        /// <summary>
        /// DisposeEditPanels(false) saves the panel state and only hides the more-pictures panel,
        /// so ShowAnyPanels can bring the panels back later.
        /// </summary>
        public void KioskViewSuspended()
        {
            _logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
            DisposeEditPanels();
        }

        /// <summary>
        /// Clearing _formActive makes later controller callbacks return without rendering.
        /// </summary>
        public override void KioskViewRemoved()
        {
            _formActive = false;
            StopCheckingForMediaGone();
        }

        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// Fixed kiosk action settings: the action button is always shown with the Done graphic and
        /// text keys, and Previous and Start Over are shown as well.
        /// </summary>
        public bool ActionVisible
        {
            get	{return true;}
        }

        public string ActionGraphicKey
        {
            get	{return "Navigate.Action.Done";}
        }

        public string ActionTextKey
        {
            get	{return "Common.Done";}
        }

        public override bool PreviousVisible
        {
            get	{return true;}
        }

        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IMorePicturesPanel Members

        /// <summary>
        /// Add  a new user picture at the right page.
        /// </summary>
        /// <param name="imageIndex"></param>
        /// <param name="dropPoint"></param>
        /// <returns></returns>
        public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
        {
            // Places gallery image imageIndex on the page. It returns false while
            // _addingPictureInProgress is set by an earlier add or a layer reorder. The work runs
            // under _renderLock, which is shared with the composite write-back in
            // pagePreviewComposition_LayerChanged. An empty active hole receives the picture;
            // otherwise the selected layer's picture is replaced only when that layer is a
            // background or floating image. Errors are logged and the method returns whatever
            // imagePlaced held at that point.
            bool imagePlaced = false;
            if (_addingPictureInProgress)
            {
                return false;
            }

            // Stored even when nothing gets placed; ShowAnyPanels later halves it when it builds
            // the more-pictures panel.
            InitialDisplayImageIndex = imageIndex;
            try
            {
                lock (_renderLock)
                {
                    if (MyController.ActiveImageHoleEmpty)
                    {
                        // this is required to be empty so we know where the picture goes
                        // it will also add it to the current empty active image hole
                        MyController.AddPictureToPage(imageIndex);
                        // this gets the picture drawn on the canvas
                        BeginInvoke(new System.Windows.Forms.MethodInvoker(RenderPreview));
                        // imagePlaced and the in-progress flag are set only after the render is
                        // queued; the catch in pagePreviewComposition_LayerChanged is one place
                        // that clears the flag.
                        imagePlaced = true;
                        _addingPictureInProgress = true;
                    }
                    else
                    {
                        // A selected text layer, or any layer that is not an image layer, is not
                        // replaced, and the method returns false.
                        IEditableLayer selectedLayer = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                        if (selectedLayer is ILayeredBackgroundImage || selectedLayer is FloatingImageLayer)
                        {
                            MyController.ReplacePictureOnPage(imageIndex);
                            BeginInvoke(new System.Windows.Forms.MethodInvoker(RenderPreview));
                            imagePlaced = true;
                            _addingPictureInProgress = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                _logger.LogErr("FormMyGreetingsComposition: Error adding the image to the page:" + error + error.StackTrace);
            }

            return imagePlaced;
        }
        /// <summary>
        /// No applicable for myGreetings!
        /// </summary>
        /// <param name="imageIndex"></param>
        /// <param name="dropPoint"></param>
        /// <returns></returns>
        public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint)
        {
            return false;
        }

        /// <summary>
        /// Only the changeInput tag acts, though every tag clears _renderErrorDialog. The steps set
        /// the auto-popup flag, leave the form, reset the display index to 0, and then ask the
        /// controller for the user pictures.
        /// </summary>
        public void morePicturesButtonClick(string buttonTag)
        {
            _renderErrorDialog = null;

            switch (buttonTag)
            {
                case "changeInput":
                    {
                        // Need to turn on the MorePicturesPanel for the user picture
                        // page is just over 15 pictures long at this time so we need to start
                        // on page one since they can click on the "More Pictures" on page 2
                        MyController.AutoPopupPicturesPanelOnEntry = true;
                        LeavingForm(true);				  //want to actually send the exit to avoid crash on image edit form.
                        InitialDisplayImageIndex = 0;
                        MyController.GetUserPictures(); //leaving this form will launch the user pictures.
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Write-only. Page selection buttons are disabled while the panel is visible and
        /// re-enabled when it hides, and the value is stored in the controller, where
        /// DisposeEditPanels later overwrites it with the panel's real visibility.
        /// </summary>
        public bool MorePicturesPanelVisible
        {
            set
            {
                EnableAllPageSelectionButtons(!value);

                MyController.MorePicturesPanelVisible = value;
            }
        }

        #endregion

        /// <summary>
        /// Write-only, with no effect on this form.
        /// </summary>
        public bool ChangeBackgroundPanelVisible
        {
            set{}
        }

        #region IEditPicturePanel Members

        //When the form is significantly resized, remember to add any accompanying properties ;)
        public Rectangle previewerBounds
        {
            // Have to return the bounds dependent on the current editor
            get {return currentEditor.Bounds;}
        }


        public Rectangle scrollerBounds
        {
            get
            {
                //we don't have a scroller on this form so returning
                //the rectangle where is where it used to be on the LLP
                Rectangle unused = new Rectangle(0,0,1,1);
                return  unused;
            }
        }

        public void ShowMaxPicturesPerPageWarning(Form owner)
        {
        }

        public bool rotateEnabled
        {
            get { return _rotateEnabled; }
            set { _rotateEnabled = value; }
        }


        /// <summary>
        /// The getter always returns true. Any assignment, true or false, re-enables the page
        /// buttons, tears the panels down through DisposeEditPanels(false), and returns the editor
        /// from MouseDragAll, set in ShowAnyPanels, to MoveLayer.
        /// </summary>
        public bool editPanelClosed 
        { 
            get {return true;}  
            set
            {
                EnableAllPageSelectionButtons(true);
                DisposeEditPanels();
                currentEditor.MouseMode = ImaCompositionEditor.EditMode.MoveLayer;
            }
        }

        /// <summary>
        /// This routine deals with all button clicks for both picture and text controls.
        /// This is the event handler for the Edit Panel's buttons' (lclick) event.
        /// It is this form's responsibility to watch for this event, interpret it, and pass it along.
        /// The buttonTag is used to identify the required action to perform.
        /// </summary>
        /// <param name="buttonTag">The descriptor of the action selected in the tool bar.</param>
        public void anyButtonClick(string buttonTag)
        {
            // Clicks are dropped while the view is busy, for example while the creatives started
            // in KioskViewActivated are loading.
            if (ViewBusy)
            {
                return;
            }

            // The action depends on the type of the selected layer:
            // ILayeredBackgroundImage a hole that is designed to fit an image
            // the FloatingImageLayer is the layer that always has the user picture as an overlay.  This is
            //                          of a different type as well.


            RectangleF sizeRect;
            #region switch
            // The layer type is read from LayeredObject, the object last passed to
            // pagePreviewComposition_LayerChanged, while the layer index comes from the editor's
            // current selection.
            switch (buttonTag)
            {
                #region Zoom, move and rotate

                // A floating image scales its whole frame; every other layer type zooms the
                // content inside its frame.
                case "ZoomIn":
                    {
                        if (LayeredObject is FloatingImageLayer)
                        {
                            currentEditor.ZoomLayerIn(currentEditor.SelectedLayerIndex);
                        }
                        else
                        {
                            currentEditor.ZoomLayerContentIn(currentEditor.SelectedLayerIndex);
                        }
                        break;
                    }

                case "ZoomOut":
                    {
                        if (LayeredObject is FloatingImageLayer)
                        {
                            currentEditor.ZoomLayerOut(currentEditor.SelectedLayerIndex);
                        }
                        else
                        {
                            currentEditor.ZoomLayerContentOut(currentEditor.SelectedLayerIndex);
                        }

                        break;
                    }

                // ROI values are kept within 0 to 1, and each step is ZoomFactor minus 1, so a
                // ZoomFactor of exactly 1 gives a step of 0 and no movement. moveLeft raises X and
                // clamps it so the ROI's right edge stays at 1. Example: with ZoomFactor 1.05 and
                // width 0.5, X 0.30 becomes 0.35, while X 0.48 would reach 0.53, past 0.5, so it
                // is clamped to 0.5.
                case "moveLeft":
                    {
                        int index = 0;
                        if (LayeredObject is FloatingImageLayer)
                        {
                            sizeRect = currentEditor.GetLayerRoi(currentEditor.SelectedLayerIndex);
                        }
                        else
                        {
                            sizeRect = currentEditor.GetLayerContentRoi(currentEditor.SelectedLayerIndex, ref index);
                        }

                        sizeRect.X += (currentEditor.ZoomFactor - 1.0f);
                        if (sizeRect.X + sizeRect.Width > 1)
                        {
                            sizeRect.X = 1.0f - sizeRect.Width;
                        }

                        // After the ROI is set, the change is reported as FrameMove or
                        // PictureMove. Neither mode has a case in
                        // pagePreviewComposition_LayerChanged, so the call only writes
                        // LayeredComposite back into Editor.
                        if (LayeredObject is FloatingImageLayer)
                        {
                            currentEditor.SetLayerRoi(currentEditor.SelectedLayerIndex, sizeRect);
                            pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject,
                                                                ImaCompositionEditor.LayerChangeMode.FrameMove,
                                                                sizeRect.X, sizeRect.Y);
                        }
                        else
                        {
                            currentEditor.SetLayerContentRoi(currentEditor.SelectedLayerIndex, sizeRect);
                            pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject,
                                                                ImaCompositionEditor.LayerChangeMode.PictureMove,
                                                                sizeRect.X, sizeRect.Y);
                        }

                        break;
                    }

                // moveRight lowers X by the same step and clamps at 0, so X 0.02 with a step of
                // 0.05 gives -0.03, which is stored as 0.
                case "moveRight":
                    {
                        int index = 0;
                        if (LayeredObject is FloatingImageLayer)
                        {
                            sizeRect = currentEditor.GetLayerRoi(currentEditor.SelectedLayerIndex);
                        }
                        else
                        {
                            sizeRect = currentEditor.GetLayerContentRoi(currentEditor.SelectedLayerIndex, ref index);
                        }

                        sizeRect.X -= (currentEditor.ZoomFactor - 1.0f);
                        if (sizeRect.X < 0)
                        {
                            sizeRect.X = 0.0f;
                        }

                        if (LayeredObject is FloatingImageLayer)
                        {
                            currentEditor.SetLayerRoi(currentEditor.SelectedLayerIndex, sizeRect);
                            pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject,
                                                                ImaCompositionEditor.LayerChangeMode.FrameMove,
                                                                sizeRect.X, sizeRect.Y);
                        }
                        else
                        {
                            currentEditor.SetLayerContentRoi(currentEditor.SelectedLayerIndex, sizeRect);
                            pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject,
                                                                ImaCompositionEditor.LayerChangeMode.PictureMove,
                                                                sizeRect.X, sizeRect.Y);
                        }

                        break;
                    }

                // moveUp raises Y and clamps it so Y plus Height stays at most 1, mirroring
                // moveLeft.
                case "moveUp":
                    {
                        int index = 0;
                        if (LayeredObject is FloatingImageLayer)
                        {
                            sizeRect = currentEditor.GetLayerRoi(currentEditor.SelectedLayerIndex);
                        }
                        else
                        {
                            sizeRect = currentEditor.GetLayerContentRoi(currentEditor.SelectedLayerIndex, ref index);
                        }

                        sizeRect.Y += (currentEditor.ZoomFactor - 1.0f);
                        if (sizeRect.Y + sizeRect.Height > 1)
                        {
                            sizeRect.Y = 1.0f - sizeRect.Height;
                        }

                        if (LayeredObject is FloatingImageLayer)
                        {
                            currentEditor.SetLayerRoi(currentEditor.SelectedLayerIndex, sizeRect);
                            pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject,
                                                                ImaCompositionEditor.LayerChangeMode.FrameMove,
                                                                sizeRect.X, sizeRect.Y);
                        }
                        else
                        {
                            currentEditor.SetLayerContentRoi(currentEditor.SelectedLayerIndex, sizeRect);
                            pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject,
                                                                ImaCompositionEditor.LayerChangeMode.PictureMove,
                                                                sizeRect.X, sizeRect.Y);
                        }

                        break;
                    }

                // moveDown lowers Y and clamps at 0, mirroring moveRight.
                case "moveDown":
                    {
                        int index = 0;
                        if (LayeredObject is FloatingImageLayer)
                        {
                            sizeRect = currentEditor.GetLayerRoi(currentEditor.SelectedLayerIndex);
                        }
                        else
                        {
                            sizeRect = currentEditor.GetLayerContentRoi(currentEditor.SelectedLayerIndex, ref index);
                        }

                        sizeRect.Y -= (currentEditor.ZoomFactor - 1.0f);
                        if (sizeRect.Y < 0)
                        {
                            sizeRect.Y = 0.0f;
                        }

                        if (LayeredObject is FloatingImageLayer)
                        {
                            currentEditor.SetLayerRoi(currentEditor.SelectedLayerIndex, sizeRect);
                            pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject,
                                                                ImaCompositionEditor.LayerChangeMode.FrameMove,
                                                                sizeRect.X, sizeRect.Y);
                        }
                        else
                        {
                            currentEditor.SetLayerContentRoi(currentEditor.SelectedLayerIndex, sizeRect);
                            pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject,
                                                                ImaCompositionEditor.LayerChangeMode.PictureMove,
                                                                sizeRect.X, sizeRect.Y);
                        }

                        break;
                    }


                // For a hole image, the controller rotates the stored picture and the editor
                // rotates the shown content in place with Rotate270FlipNone, without a full
                // render. A floating image is rotated by the controller and then re-rendered.
                // Other layer types are left alone.
                case "Rotate":
                    {
                        if (LayeredObject is ILayeredBackgroundImage)
                        {
                            MyController.RotatePicture();
                            currentEditor.RotateFlipLayerContentImage(currentEditor.SelectedLayerIndex, RotateFlipType.Rotate270FlipNone);
                        }
                        else if (LayeredObject is FloatingImageLayer)
                        {
                            MyController.RotateFloatingPicture();
                            BeginInvoke(new System.Windows.Forms.MethodInvoker(RenderPreview));
                        }
                        break;
                    }
                #endregion

                // Each photo edit tool tears the panels down first, saving their state for
                // ShowAnyPanels, and then calls the matching controller edit; VibrancyEditButton
                // maps to ColorRestoreEdit.
                case "Enhancement":
                {
                    DisposeEditPanels();
                    MyController.EnhancePictureEdit();
                    break;
                }

                case "RetouchEditButton":
                {
                    DisposeEditPanels();
                    MyController.RetouchPictureEdit();
                    break;
                }

                case "PetEyeEditButton":
                {
                    DisposeEditPanels();
                    MyController.PetEyePictureEdit();
                    break;
                }

                case "RedEyeEditButton":
                {
                    DisposeEditPanels();
                    MyController.RedEyePictureEdit();
                    break;
                }

                case "BritContEditButton":
                {
                    DisposeEditPanels();
                    MyController.BritContPictureEdit();
                    break;
                }

                case "SepiaEditButton":
                {
                    DisposeEditPanels();
                    MyController.SepiaPictureEdit();
                    break;
                }

                case "ColorAdjustEditButton":
                {
                    DisposeEditPanels();
                    MyController.ColorAdjustPictureEdit();
                    break;
                }

                case "VibrancyEditButton":
                {
                    DisposeEditPanels();
                    MyController.ColorRestoreEdit();
                    break;
                }

                case "ZoomCropEditButton":
                {
                    DisposeEditPanels();
                    MyController.ZoomCropPictureEdit();
                    break;
                }

                // The picture is removed from the controller's page data before the selected
                // editor layer is removed; the selection is then cleared and a re-render queued.
                case "DeletePictureButton":
                {
                    DisposeEditPanels();
                    MyController.DeletePictureFromPage(false);
                    currentEditor.RemoveLayer(currentEditor.SelectedLayerIndex, false);
                    MyController.CurrentLayer = -1;
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(RenderPreview));
                    break;
                }
            }
            #endregion

        }

        /// <summary>
        /// Move-down enable state, following the same pattern as the other move properties. It is
        /// false with no selection, uses the layer ROI's pan flags for a floating image and the
        /// content ROI's pan flags for a hole image, reads a stored field for text, and is false
        /// for any other type. Setting it has no effect.
        /// </summary>
        public bool moveDownEnabled
        {
            get
            {
                bool enableMoveDown = false;
                if (currentEditor.SelectedLayerIndex == -1)
                {
                    return enableMoveDown;
                }

                if (LayeredObject is FloatingImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection panDirections = currentEditor.CanPanLayerRoi(currentEditor.SelectedLayerIndex);
                    // RoiPanDirection is a set of flags; the AND keeps only the RoiPanDown bit.
                    enableMoveDown = ((panDirections & ImaCompositionEditor.RoiPanDirection.RoiPanDown) == ImaCompositionEditor.RoiPanDirection.RoiPanDown);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    ImaCompositionEditor.RoiPanDirection panDirections = currentEditor.CanPanLayerContentRoi(currentEditor.SelectedLayerIndex);
                    enableMoveDown = ((panDirections & ImaCompositionEditor.RoiPanDirection.RoiPanDown) == ImaCompositionEditor.RoiPanDirection.RoiPanDown);
                }
                else if (LayeredObject is ILayeredText)
                {
                    enableMoveDown = _moveDownEnabled;
                }

                return enableMoveDown;
            }
            set { }
        }

        /// <summary>
        /// Same rules as moveDownEnabled, for the left direction.
        /// </summary>
        public bool moveLeftEnabled
        {
            get
            {
                bool enableMoveLeft = false;
                if (currentEditor.SelectedLayerIndex == -1)
                {
                    return enableMoveLeft;
                }

                if (LayeredObject is FloatingImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection panDirections = currentEditor.CanPanLayerRoi(currentEditor.SelectedLayerIndex);
                    enableMoveLeft = ((panDirections & ImaCompositionEditor.RoiPanDirection.RoiPanLeft) == ImaCompositionEditor.RoiPanDirection.RoiPanLeft);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    ImaCompositionEditor.RoiPanDirection panDirections = currentEditor.CanPanLayerContentRoi(currentEditor.SelectedLayerIndex);
                    enableMoveLeft = ((panDirections & ImaCompositionEditor.RoiPanDirection.RoiPanLeft) == ImaCompositionEditor.RoiPanDirection.RoiPanLeft);
                }
                else if (LayeredObject is ILayeredText)
                {
                    enableMoveLeft = _moveLeftEnabled;
                }

                return enableMoveLeft;
            }
            set { }
        }

        /// <summary>
        /// Same rules as moveDownEnabled, for the right direction.
        /// </summary>
        public bool moveRightEnabled
        {
            get
            {
                bool enableMoveRight = false;
                if (currentEditor.SelectedLayerIndex == -1)
                {
                    return enableMoveRight;
                }

                if (LayeredObject is FloatingImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection panDirections = currentEditor.CanPanLayerRoi(currentEditor.SelectedLayerIndex);
                    enableMoveRight = ((panDirections & ImaCompositionEditor.RoiPanDirection.RoiPanRight) == ImaCompositionEditor.RoiPanDirection.RoiPanRight);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    ImaCompositionEditor.RoiPanDirection panDirections = currentEditor.CanPanLayerContentRoi(currentEditor.SelectedLayerIndex);
                    enableMoveRight = ((panDirections & ImaCompositionEditor.RoiPanDirection.RoiPanRight) == ImaCompositionEditor.RoiPanDirection.RoiPanRight);
                }
                else if (LayeredObject is ILayeredText)
                {
                    enableMoveRight = _moveRightEnabled;
                }

                return enableMoveRight;
            }
            set { }
        }

        /// <summary>
        /// Same rules as moveDownEnabled, for the up direction.
        /// </summary>
        public bool moveUpEnabled
        {
            get
            {
                bool enableMoveUp = false;
                if (currentEditor.SelectedLayerIndex == -1)
                {
                    return enableMoveUp;
                }

                if (LayeredObject is FloatingImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection panDirections = currentEditor.CanPanLayerRoi(currentEditor.SelectedLayerIndex);
                    enableMoveUp = ((panDirections & ImaCompositionEditor.RoiPanDirection.RoiPanUp) == ImaCompositionEditor.RoiPanDirection.RoiPanUp);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    ImaCompositionEditor.RoiPanDirection panDirections = currentEditor.CanPanLayerContentRoi(currentEditor.SelectedLayerIndex);
                    enableMoveUp = ((panDirections & ImaCompositionEditor.RoiPanDirection.RoiPanUp) == ImaCompositionEditor.RoiPanDirection.RoiPanUp);
                }
                else if (LayeredObject is ILayeredText)
                {
                    enableMoveUp = _moveUpEnabled;
                }
                return enableMoveUp;
            }
            set { }
        }

        /// <summary>
        /// Text layers use the whole-layer zoom limit, as floating images do, while hole images use
        /// the content zoom limit; with no selection the result is false.
        /// </summary>
        public bool zoomInEnabled
        {
            get
            {
                bool enableZoomIn = false;
                if (currentEditor.SelectedLayerIndex == -1)
                {
                    return enableZoomIn;
                }

                if (LayeredObject is FloatingImageLayer)
                {
                    enableZoomIn = currentEditor.CanZoomLayerIn(currentEditor.SelectedLayerIndex);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    enableZoomIn = currentEditor.CanZoomContentIn(currentEditor.SelectedLayerIndex);
                }
                else if (LayeredObject is ILayeredText)
                {
                    enableZoomIn = currentEditor.CanZoomLayerIn(currentEditor.SelectedLayerIndex);
                }

                return enableZoomIn;
            }
            set { }
        }

        /// <summary>
        /// Uses the same choice of limits as zoomInEnabled, for zooming out.
        /// </summary>
        public bool zoomOutEnabled
        {
            get
            {
                bool enableZoomOut = false;
                if (currentEditor.SelectedLayerIndex == -1)
                {
                    return enableZoomOut;
                }

                if (LayeredObject is FloatingImageLayer)
                {
                    enableZoomOut = currentEditor.CanZoomLayerOut(currentEditor.SelectedLayerIndex);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    enableZoomOut = currentEditor.CanZoomContentOut(currentEditor.SelectedLayerIndex);
                }
                else if (LayeredObject is ILayeredText)
                {
                    enableZoomOut = currentEditor.CanZoomLayerOut(currentEditor.SelectedLayerIndex);
                }

                return enableZoomOut;
            }
            set { }
        }

        #endregion

        #region ITextEditPanel Members

        /// <summary>
        /// The text option flags live in the controller; each property here only passes reads and
        /// writes through to it.
        /// </summary>
        public bool colorEnabled
        {
            get { return MyController.ColorEnabled; }
            set
            {
                MyController.ColorEnabled = value;
            }
        }

        public bool fontEnabled
        {
            get { return MyController.FontEnabled; }
            set { MyController.FontEnabled = value;}
        }

        public bool alignmentEnabled
        {
            get { return MyController.AlignmentEnabled; }
            set { MyController.AlignmentEnabled = value;}
        }

        public bool positionEnabled
        {
            get { return MyController.PositionEnabled; }
            set
            {
                MyController.PositionEnabled = value;
            }
        }

        public bool addTextEnabled
        {
            get { return MyController.AddTextEnabled;}
            set
            {
                MyController.AddTextEnabled = value;
            }
        }

        public bool editTextEnabled
        {
            get { return MyController.EditTextEnabled;}
            set
            {
                MyController.EditTextEnabled = value;
            }
        }

        public bool deleteTextEnabled
        {
            get { return MyController.DeleteTextEnabled;}
            set
            {
                MyController.DeleteTextEnabled = value;
            }
        }

        #endregion

        #region IDragWindowTarget Members

        /// <summary>
        /// Write-only drop point in screen coordinates, read by WasLetGo.
        /// </summary>
        public System.Drawing.Point Position
        {
            set { _dropPosition = value; }
        }

        /// <summary>
        /// Handles the end of a thumbnail drag. With no layered object or no layers it returns
        /// early, which also skips the reset and disposal at the end. A drop inside the editor's
        /// bounds, tested after converting the screen point to form coordinates, swaps the selected
        /// picture with the first layer found under the point. No swap happens when the selection
        /// is the background layer 0 or that same layer. Failures are logged.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            if (LayeredObject == null || currentEditor.LayerCount == 0)
            {
                return;
            }

            //figure out where the drop took place and whether it was on the preview screen
            if (currentEditor.Bounds.Contains(PointToClient(_dropPosition)))
            {
                // see if there is a goog layer at the drop point and if so then swap the pictures
                // so the one that's there moved where we just came from and the one we're dragging
                // goes to the new location

                try
                {
                    // The lookup takes the screen point as is; only entry 0 of the result is used.
                    int[] destinationPictures = currentEditor.GetLayersAtScreenPoint(_dropPosition);

                    if (destinationPictures != null && destinationPictures.Length > 0                       // Found at least one layer under the dragged thumb
                        && currentEditor.SelectedLayerIndex != 0                                            // Don't swap the background layer
                        && destinationPictures[0] != currentEditor.SelectedLayerIndex)                      // No need to swap a layer with it's self
                    {
                        // swap with the picture we found
                        CreativePictureInfo sourcePicture = currentEditor.GetLayerTag(
                            currentEditor.SelectedLayerIndex) as CreativePictureInfo;
                        // Both tags are cast with as, so a layer whose tag is not a
                        // CreativePictureInfo reaches the controller as null.
                        CreativePictureInfo destPicture = currentEditor.GetLayerTag(destinationPictures[0]) as CreativePictureInfo;

                        MyController.SwapPicturesInPage(MyController.CurrentPage, sourcePicture, destPicture);
                        BeginInvoke(new System.Windows.Forms.MethodInvoker(RenderPreview));
                        _logger.LogInfo("FormMyGreetingsComposition--WasLetGo(): MyController.CurrentLayer:" + MyController.CurrentLayer.ToString()
                                        + "destinationPicture:" + destinationPictures[0].ToString() + "Current Page:" + MyController.CurrentPage);
                    }
                }
                catch (Exception error)
                {
                    _logger.LogErr("FormMyGreetingsComposition--WasLetGo(): Dropped on Preview Page" + error + error.StackTrace);
                }

            }

            // Once a drop has been handled, the drop point is cleared and the drag window
            // disposed.
            _dropPosition = new Point(0, 0);
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }
        }

        #endregion

        /// <summary>
        /// The queue manager button stays hidden on this form, whether busy or idle.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }

        #region HelperRoutines

        /// <summary>
        /// Display the specified warning message in a message box.
        /// </summary>
        /// <param name="textKey">The location of the message text in the database.</param>
        /// <param name="owner">The form that "owns" this message box (happens fo form to be visible to MB as well).</param>
        protected void ShowMessageBoxWarning(string textKey, string[] messageArgs, Form owner)
        {
            // Modal alert with one OK button, set to auto-dismiss with button 0 after 30 seconds.
            // Without messageArgs the text comes from textKey directly; with them, the media text
            // for textKey is filled in with the arguments. The dialog opens at the fixed location
            // (10, 121).
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 30;
            if (messageArgs == null)
            {
                dialog.MessageDatabaseKey = textKey;
            }
            else
            {
                dialog.MessageText = _media.GetTextStringSubst(textKey, messageArgs);
            }
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = owner;
            dialog.StartPosition = FormStartPosition.Manual;
            // This is the hack to set dialog location for WIDE screens
            dialog.Location = new Point(10, 121);
            dialog.ShowDialog();
        }

        protected void ShowMessageBoxError(string textKey, Form owner)
        {
            // Same alert as ShowMessageBoxWarning, always taking its text straight from textKey.
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 30;
            dialog.MessageDatabaseKey = textKey;
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
           
            dialog.Owner = owner;

            dialog.StartPosition = FormStartPosition.Manual;
            // This is the hack to set dialog location for WIDE screens
            dialog.Location = new Point(10, 121);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Return the ILayeredObject for the selected layer
        /// </summary>
        /// <returns>ILayeredObject</returns>
        private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
        {
            // Returns null when nothing is selected (negative index) or when the selected layer's
            // tag is not an ILayeredObject.
            int index = editor.SelectedLayerIndex;
            if (index < 0)
                return null;
            return editor.GetLayerTag(index) as ILayeredObject;
        }

        #endregion
    }
}
