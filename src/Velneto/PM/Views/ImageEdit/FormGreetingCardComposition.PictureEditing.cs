/*
 * Drives the greeting card form's kiosk lifecycle and the callbacks its panels make into it.
 * Activation resets state, points CompositionEditor at the folded card editor, hooks the
 * creatives-loaded event and starts loading creatives with the view busy. Suspension closes the
 * edit panels, and removal stops the controller callbacks. Photos dropped from the pictures panel
 * are added, replaced or swapped under _renderLock, and edit-panel buttons pan, zoom, rotate or
 * hand off to the controller's edit methods. Editor layer changes go into a FIFO queue that
 * ProcessNextLayerEvent and ProcessLayerEvent drain one event at a time, and most enable flags
 * forward to the controller.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;


namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormGreetingCardComposition : KpkFormBase,
        IMorePicturesPanel, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings,
        IKioskNavigationPanelSettings, IDragWindowTarget, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        public override ViewChange InitializeKioskFormView()
        {
            return MyController.ShouldShowForm();
        }

        /// <summary>
        /// The order of steps matters here. State is reset and _formActive is set before
        /// EnteringForm and the event hook, the editor is chosen before PreviewSize is read from
        /// it, and the load starts last with ViewBusy set.
        /// </summary>
        public override void KioskViewActivated()
        {
            _logger.LogInfo("KioskViewActivated - Entering");
            Interval = 3000;
            StartCheckingForMediaGone();
            
            // Photo window doesn't have the text edit so have to make sure the Text Edit button is hidden
            imageButtonTextEdit.Hide();
            // Lets the first photo dropped into an empty image hole advance selection to the next
            // empty hole.
            _autoSelectEmptyImageHole = true;

            _renderErrorDialog = null;

            //Saved background size invalid
            _savedBackgroundSize.Width = -1;
            _savedBackgroundSize.Height = -1;

            ViewBusy = false;

            // The controller callbacks return early while this flag is false.
            _formActive = true;

            MyController.EnteringForm();

            //Set form visibility
            imageBoxCardBackground.Visible = MyController.ShowViews();

            CompositionEditor = foldedCardEditor;
            // The preview is sized from foldedCardEditor, so CompositionEditor must be assigned
            // first.
            MyController.PreviewSize = new Size(CompositionEditor.Width, CompositionEditor.Height);

            HookUpEventHandlers();

            InitializeForm();
            StartPreviewPleaseWaitMsg(false);

            ViewBusy = true;
            // If LoadCreatives returns false, the busy flag is cleared at once. Otherwise it stays
            // set, and the error path of MyController_CreativesLoaded is one place that clears it.
            if (!MyController.LoadCreatives())
            {
                ViewBusy = false;
            }

            this.PlayAudio();
        }

        private void SetDoingLengthyOperation(Boolean working)
        {
            if (this.InvokeRequired)
            {
                HelperDelegate d = new HelperDelegate(this.SetDoingLengthyOperation);
                object[] args = new object[] { working };
                this.Invoke(d, args);
            }
        }

        public void KioskViewReActivated()
        {
        }

        /// <summary>
        /// Uses the default DisposeEditPanels, so the pictures panel is hidden but kept, and both
        /// panels' visibility is recorded for ShowAnyPanels.
        /// </summary>
        public void KioskViewSuspended()
        {
            _logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
            DisposeEditPanels();
        }

        public override void KioskViewRemoved()
        {
            // With _formActive false, any late CreativesLoaded or WritableImageRendered callback
            // is ignored.
            _formActive = false;
            StopCheckingForMediaGone();
        }

        /// <summary>
        /// The kiosk action button is hidden for this view, although its graphic and text keys are
        /// still supplied.
        /// </summary>
        public bool ActionVisible { get { return false; } }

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
                return "PM2K_CONTINUE_LBL";
            }
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }
        #region IMorePicturesPanel Members

        /// <summary>
        /// Places photo imageIndex on the current face. The work holds _renderLock. Editor visual
        /// updates are suspended for the whole change and resumed afterwards, including after a
        /// logged exception, because the catch takes every Exception.
        /// </summary>
        public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
        {
            bool dialogUp = false;

            InitialDisplayImageIndex = imageIndex;

            CompositionEditor.SuspendVisualSynchronization();
            try
            {
                lock (FormGreetingCardComposition._renderLock)
                {
                    // On face 1, every image hole is selected in turn, so the last image hole on
                    // that face ends up selected and receives the photo.
                    if (CurrentFaceIndex == 1)
                    {
                        var holes = CurrentCardFace.Holes;
                        for (int i = 0; i < holes.Count; i++)
                        {
                            var hole = holes[i];
                            if (hole != null)
                            {
                                if (hole.IsForAnImage)
                                {
                                    OnHoleSelected(i);
                                }
                            }                           
                        }
                    }
                    // Four cases are checked in order. An empty ordinary image hole on a face
                    // without safe-region input gets the photo added in place. A face that accepts
                    // safe-region input gets the photo added and a full re-render. A
                    // ProductInputFFHole has its photo replaced, with a full re-render. Any other
                    // image hole has its photo replaced in place. With no image hole selected and
                    // no safe region, nothing is added.
                    if (!(SelectedInputHole is ProductInputFFHole) && SelectedInputHole != null && SelectedInputHole.IsForAnImage && MyController.ActiveContentHoleEmpty && !MyController.CurrentCardFace.CanAddSafeRegionInput)
                    {
                        MyController.AddPictureToPage(imageIndex);
                        // The layer object is fetched again after the controller has changed the
                        // hole, and reselecting the hole refreshes the form's view of it.
                        SelectedEditableLayer = MyController.CurrentCardFace.GetEditableInput(SelectedInputIndex);
                        OnHoleSelected(SelectedInputIndex);
                    }
                    else if (MyController.CurrentCardFace.CanAddSafeRegionInput)
                    {
                        EndEditOnCardFace(false);
                        MyController.AddPictureToPage(imageIndex);                       
                        // Because RenderPreview is posted to redraw the face, the selection is
                        // reset first: no input, layer 0 and no added text layer.
                        SelectedInputIndex = -1;
                        CardFaceLayerIndex = 0;
                        AddedTextLayerIndex = -1;
                        BeginInvoke(new MethodInvoker(RenderPreview));
                    }
                    else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && SelectedInputHole is ProductInputFFHole)
                    {
                        EndEditOnCardFace(false);
                        MyController.ReplacePictureOnPage(imageIndex);
                        SelectedInputIndex = - 1;
                        CardFaceLayerIndex = 0;
                        AddedTextLayerIndex = -1;
                        BeginInvoke(new MethodInvoker(RenderPreview));
                    }
                    else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
                    {
                        MyController.ReplacePictureOnPage(imageIndex);
                        SelectedEditableLayer = MyController.CurrentCardFace.GetEditableInput(SelectedInputIndex);
                        OnHoleSelected(SelectedInputIndex);
                    }
                    // Photo cards only, on the front. Once the selected hole is filled and
                    // auto-selection is on, selection moves to NextEmptyImageHole, both in the
                    // controller and in the editor's layer 0. A value of -1 means no empty hole is
                    // left, and selection stays put.
                    if (MyController.CardClass == MGCHelper.CardClass.Photo || MyController.CardClass == MGCHelper.CardClass.PhotoFlat)
                    {
                        if (CurrentFaceIndex == 0)
                        {
                            if (!MyController.ActiveContentHoleEmpty && _autoSelectEmptyImageHole)
                            {
                                if (MyController.NextEmptyImageHole != -1)
                                {
                                    MyController.ActiveContentHole = MyController.NextEmptyImageHole;
                                    CompositionEditor.SelectLayerContentHole(0, MyController.ActiveContentHole);
                                }
                            }
                        }
                    }                    

                    UpdateForm();
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormGreetingCardComposition::AddPictureToImageHole" + ex + ex.StackTrace);
            }
            CompositionEditor.ResumeVisualSynchronization();
            return dialogUp;
        }

        public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint)
        {
            //INTENTIONALLY LEFT BLANK
            return false;
        }

        /// <summary>
        /// Only the changeInput tag is handled. It asks for the photo list to pop up on return,
        /// leaves the form, resets the display index to 0 and opens the controller's picture
        /// selection. Other tags are ignored, though the render error dialog is still cleared.
        /// </summary>
        public void morePicturesButtonClick(string buttonTag)
        {
            _renderErrorDialog = null;

            switch (buttonTag)
            {
                case ("changeInput"):
                    MyController.AutoPopupPicturesPanelOnEntry = true;
                    LeavingForm(true);
                    InitialDisplayImageIndex = 0;
                    MyController.GetUserPictures();
                    break;
            }
        }

        /// <summary>
        /// The page buttons are disabled while the pictures panel is shown and re-enabled when it
        /// is hidden. The state is mirrored in the controller for ShowAnyPanels.
        /// </summary>
        public bool MorePicturesPanelVisible
        {
            set
            {
                EnableAllPageSelectionButtons(!value);
                MyController.MorePicturesPanelVisible = value;
            }
        }

        public bool ChangeBackgroundPanelVisible
        {
            set
            {
            }
        }

        public Rectangle previewerBounds
        {
            get { return CompositionEditor.Bounds; }
        }

        /// <summary>
        /// The scroller is reported as a fixed 1 by 1 rectangle at the origin.
        /// </summary>
        public Rectangle scrollerBounds
        {
            get
            {
                Rectangle scrollerBounds = new Rectangle(0, 0, 1, 1);
                return scrollerBounds;
            }
        }

        public void ShowMaxPicturesPerPageWarning(Form owner)
        {
            //INTENTIONALLY LEFT BLANK
        }

        #endregion

        #region IEditPicturePanel Members

        public bool rotateEnabled
        {
            get { return _rotateEnabled; }
            set { _rotateEnabled = value; }
        }

        /// <summary>
        /// Reading gives true. Assigning any value closes the panels: the page buttons are
        /// re-enabled, DisposeEditPanels runs and the editor returns to EditMode.None.
        /// </summary>
        public bool editPanelClosed
        {
            get
            {
                return true;
            }
            set
            {
                EnableAllPageSelectionButtons(true);
                DisposeEditPanels();
                CompositionEditor.MouseMode = ImaCompositionEditor.EditMode.None;
            }
        }

        /// <summary>
        /// Handles edit-panel buttons by tag. Nothing happens while the view is busy or when no
        /// layer is selected (-1), and unknown tags are ignored. Exceptions are logged, not
        /// rethrown.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            if (ViewBusy) return;
            if (CompositionEditor.SelectedLayerIndex == -1) return;

            try
            {
                switch (buttonTag)
                {
                    //when the user clicks a face..., zooms, pans
                    case ("ZoomIn"):
                        // The zoom buttons act only on image layers, through the editor's content
                        // zoom.
                        if (SelectedEditableLayer is EditableImageLayer)                        
                            CompositionEditor.ZoomLayerContentIn(CompositionEditor.SelectedLayerIndex);
                        break;
                    case ("ZoomOut"):
                        if (SelectedEditableLayer is EditableImageLayer)                        
                            CompositionEditor.ZoomLayerContentOut(CompositionEditor.SelectedLayerIndex);
                        break;
                    // Pans work on the content region in the 0 to 1 range, stepping by ZoomFactor
                    // - 1 and clamping at the edge. moveLeft and moveUp raise X and Y, while
                    // moveRight and moveDown lower them. For example, with ZoomFactor 1.2, X 0.7
                    // and width 0.25, X becomes 0.9; since 0.9 + 0.25 passes 1, it is clamped to
                    // 0.75. A ZoomFactor of 1 gives a step of 0, so nothing moves.
                    case ("moveLeft"):
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            int index = 0;
                            RectangleF roi = CompositionEditor.GetLayerContentRoi(CompositionEditor.SelectedLayerIndex, ref index);
                            roi.X += CompositionEditor.ZoomFactor - 1.0F;
                            if (roi.X + roi.Width > 1.0F)
                                roi.X = 1.0F - roi.Width;
                            CompositionEditor.SetLayerContentRoi(CompositionEditor.SelectedLayerIndex, roi);
                            // The new region is fed through the layer-change queue as a
                            // ContentRotation event carrying X and Y, which ProcessLayerEvent only
                            // uses to refresh the controls.
                            pagePreviewComposition_LayerChanged(CompositionEditor.SelectedLayerIndex, null,
                                           ImaCompositionEditor.LayerChangeMode.ContentRotation, roi.X, roi.Y);
                        }
                        break;
                    case ("moveRight"):
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            int indexright = 0;
                            RectangleF roiright = CompositionEditor.GetLayerContentRoi(CompositionEditor.SelectedLayerIndex, ref indexright);
                            // On the low side the value is clamped at 0, so X 0.1 with a step of
                            // 0.2 becomes 0.
                            roiright.X -= CompositionEditor.ZoomFactor - 1.0F;
                            if (roiright.X < 0.0F)
                                roiright.X = 0.0F;
                            CompositionEditor.SetLayerContentRoi(CompositionEditor.SelectedLayerIndex, roiright);
                            pagePreviewComposition_LayerChanged(CompositionEditor.SelectedLayerIndex, null,
                                           ImaCompositionEditor.LayerChangeMode.ContentRotation, roiright.X, roiright.Y);
                        }
                        break;
                    case ("moveUp"):
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            int indexUp = 0;
                            RectangleF roiUp = CompositionEditor.GetLayerContentRoi(CompositionEditor.SelectedLayerIndex, ref indexUp);
                            roiUp.Y += CompositionEditor.ZoomFactor - 1.0F;
                            if (roiUp.Y + roiUp.Height > 1.0F)
                                roiUp.Y = 1.0F - roiUp.Height;
                            CompositionEditor.SetLayerContentRoi(CompositionEditor.SelectedLayerIndex, roiUp);
                            pagePreviewComposition_LayerChanged(CompositionEditor.SelectedLayerIndex, null,
                                           ImaCompositionEditor.LayerChangeMode.ContentRotation, roiUp.X, roiUp.Y);
                        }
                        break;
                    case ("moveDown"):
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            int indexDown = 0;
                            RectangleF roiDown = CompositionEditor.GetLayerContentRoi(CompositionEditor.SelectedLayerIndex, ref indexDown);
                            roiDown.Y -= CompositionEditor.ZoomFactor - 1.0F;
                            if (roiDown.Y < 0.0F)
                                roiDown.Y = 0.0F;
                            CompositionEditor.SetLayerContentRoi(CompositionEditor.SelectedLayerIndex, roiDown);
                            pagePreviewComposition_LayerChanged(CompositionEditor.SelectedLayerIndex, null,
                                           ImaCompositionEditor.LayerChangeMode.ContentRotation, roiDown.X, roiDown.Y);
                        }
                        break;
                    case ("Rotate"):
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            MyController.RotatePicture();
                            // The controller rotates the stored picture and the editor rotates its
                            // displayed copy by Rotate270FlipNone (270 degrees clockwise), keeping
                            // the two in step without a re-render.
                            CompositionEditor.RotateFlipLayerContentImage(CompositionEditor.SelectedLayerIndex, RotateFlipType.Rotate270FlipNone);
                        }
                        break;
                    case ("Enhancement"):
                        // Each edit tool closes the panels first and then calls its controller
                        // method; VibrancyEditButton maps to ColorRestoreEdit.
                        DisposeEditPanels();
                        MyController.EnhancePictureEdit();
                        break;
                    case ("RetouchEditButton"):
                        DisposeEditPanels();
                        MyController.RetouchPictureEdit();
                        break;
                    case ("PetEyeEditButton"):
                        DisposeEditPanels();
                        MyController.PetEyePictureEdit();
                        break;
                    case ("RedEyeEditButton"):
                        DisposeEditPanels();
                        MyController.RedEyePictureEdit();
                        break;
                    case ("BritContEditButton"):
                        DisposeEditPanels();
                        MyController.BritContPictureEdit();
                        break;
                    case ("SepiaEditButton"):
                        DisposeEditPanels();
                        MyController.SepiaPictureEdit();
                        break;
                    case ("ColorAdjustEditButton"):
                        DisposeEditPanels();
                        MyController.ColorAdjustPictureEdit();
                        break;
                    case ("VibrancyEditButton"):
                        DisposeEditPanels();
                        MyController.ColorRestoreEdit();
                        break;
                    case ("ZoomCropEditButton"):
                        DisposeEditPanels();
                        MyController.ZoomCropPictureEdit();
                        break;
                    case ("DeletePictureButton"):  
                        DisposeEditPanels();

                        // For a ProductInputFFHole, the editor edit is ended with true. If the
                        // active content hole on this face is such a hole, it is also removed from
                        // the editor before the controller deletes the picture.
                        if (SelectedInputHole != null && SelectedInputHole is ProductInputFFHole)
                        {
                            EndEditOnCardFace(true);
                            bool selectedInputIsFullCoverPhotoHole = CurrentCardFace.Holes[
                                MyController.ActiveContentHole] is ProductInputFFHole;
                            if (selectedInputIsFullCoverPhotoHole)
                            {
                                OnHoleRemoved(MyController.ActiveContentHole);
                            }
                        }
                       
                        // The controller delete runs for every selected hole kind, not only the
                        // ProductInputFFHole case above.
                        MyController.DeletePictureFromPage();

                        // Render again so that changes to a full cover image show up without changing the card face
                        BeginInvoke(new MethodInvoker(RenderPreview));
                        break;
                }

            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception caught in anyButtonClick {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Text layers report the stored _moveDownEnabled flag. Image layers ask the editor which
        /// pan directions remain and test the Down bit of the returned flags. Any other layer type,
        /// or no selection, gives false. Assigning a value is ignored.
        /// </summary>
        public bool moveDownEnabled
        {
            get
            {
                bool result = false;

                if (CompositionEditor.SelectedLayerIndex == -1) return result;

                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    result = _moveDownEnabled;
                else if (SelectedEditableLayer is EditableImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection direct = CompositionEditor.CanPanLayerContentRoi(CompositionEditor.SelectedLayerIndex);
                    result = (direct & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down;
                }

                return result;
            }
            set
            {
                //INTENTIONALLY LEFT BLANK:
            }
        }

        /// <summary>
        /// Same pattern as moveDownEnabled, using _moveLeftEnabled and the Left bit.
        /// </summary>
        public bool moveLeftEnabled
        {
            get
            {
                bool result = false;

                if (CompositionEditor.SelectedLayerIndex == -1) return result;

                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    result = _moveLeftEnabled;
                else if (SelectedEditableLayer is EditableImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection direct = CompositionEditor.CanPanLayerContentRoi(CompositionEditor.SelectedLayerIndex);
                    result = (direct & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left;
                }

                return result;
            }
            set
            {
                //INTENTIONALLY LEFT BLANK:
            }
        }

        /// <summary>
        /// Same pattern as moveDownEnabled, using _moveRightEnabled and the Right bit.
        /// </summary>
        public bool moveRightEnabled
        {
            get
            {
                bool result = false;

                if (CompositionEditor.SelectedLayerIndex == -1) return result;

                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    result = _moveRightEnabled;
                else if (SelectedEditableLayer is EditableImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection direct = CompositionEditor.CanPanLayerContentRoi(CompositionEditor.SelectedLayerIndex);
                    result = (direct & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right;
                }

                return result;
            }
            set
            {
                //INTENTIONALLY LEFT BLANK:
            }
        }

        /// <summary>
        /// Same pattern as moveDownEnabled, using _moveUpEnabled and the Up bit.
        /// </summary>
        public bool moveUpEnabled
        {
            get
            {
                bool result = false;

                if (CompositionEditor.SelectedLayerIndex == -1) return result;

                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    result = _moveUpEnabled;
                else if (SelectedEditableLayer is EditableImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection direct = CompositionEditor.CanPanLayerContentRoi(CompositionEditor.SelectedLayerIndex);
                    result = (direct & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up;
                }

                return result;
            }
            set
            {
                //INTENTIONALLY LEFT BLANK:
            }
        }

        /// <summary>
        /// Text layers zoom the whole layer and image layers zoom their content, so each asks the
        /// matching editor check. No selection gives false, and zoomOutEnabled works the same way.
        /// </summary>
        public bool zoomInEnabled
        {
            get
            {
                bool result = false;

                if (CompositionEditor.SelectedLayerIndex == -1) return result;

                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    result = CompositionEditor.CanZoomLayerIn(CompositionEditor.SelectedLayerIndex);
                else if (SelectedEditableLayer is EditableImageLayer)
                    result = CompositionEditor.CanZoomContentIn(CompositionEditor.SelectedLayerIndex);

                return result;
            }
            set
            {
                //INTENTIONALLY LEFT BLANK:
            }
        }

        public bool zoomOutEnabled
        {
            get
            {
                bool result = false;

                if (CompositionEditor.SelectedLayerIndex == -1) return result;

                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    result = CompositionEditor.CanZoomLayerOut(CompositionEditor.SelectedLayerIndex);
                else if (SelectedEditableLayer is EditableImageLayer)
                    result = CompositionEditor.CanZoomContentOut(CompositionEditor.SelectedLayerIndex);

                return result;
            }
            set
            {
                //INTENTIONALLY LEFT BLANK:
            }
        }

        #endregion

        #region IGreetingCardPanel Members
        /// <summary>
        /// These flags live in the controller, so the form, UpdateTextControls and the panels all
        /// read and write the same values.
        /// </summary>
        public bool colorEnabled
        {
            get { return MyController.ColorEnabled; }
            set { MyController.ColorEnabled = value; }
        }

        public bool fontEnabled
        {
            get { return MyController.FontEnabled; }
            set { MyController.FontEnabled = value; }
        }

        public bool alignmentEnabled
        {
            get { return MyController.AlignmentEnabled; }
            set { MyController.AlignmentEnabled = value; }
        }

        public bool positionEnabled
        {
            get { return MyController.PositionEnabled; }
            set { MyController.PositionEnabled = value; }
        }
        #endregion

        #region ITextEditPanel Members
        public bool addTextEnabled
        {
            get { return MyController.AddTextEnabled; }
            set { MyController.AddTextEnabled = value; }
        }

        public bool editTextEnabled
        {
            get { return MyController.EditTextEnabled; }
            set { MyController.EditTextEnabled = value; }
        }

        public bool deleteTextEnabled
        {
            get { return MyController.DeleteTextEnabled; }
            set { MyController.DeleteTextEnabled = value; }
        }
        #endregion

        #region IDragWindowTarget Members

        /// <summary>
        /// Stores the drop point in screen coordinates. WasLetGo maps it with PointToClient and
        /// resets it to (0, 0) after each drop.
        /// </summary>
        public Point Position
        {
            set
            {
                _dropPosition = value;
            }
        }

        /// <summary>
        /// Called when a dragged picture is released. A drop inside the editor onto another layer
        /// swaps the two layers' pictures on the current face, as long as the selected layer is not
        /// layer 0 and the first layer hit is not the selected one. The drag window is disposed and
        /// the drop point reset whatever happened.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            bool dialogCreated = false;

            //If we do not have any pages, we can't do anything.
            if (CompositionEditor.LayerCount == 0)
                return;

            // The screen point is mapped to client coordinates for the bounds test, while
            // GetLayersAtScreenPoint is given the screen point unchanged.
            if (CompositionEditor.Bounds.Contains(PointToClient(_dropPosition)))
            {
                try
                {
                    // Only the first index returned is used as the target. The layers' tags carry
                    // the CreativePictureInfo objects the controller swaps.
                    int[] PicLayerIndex = CompositionEditor.GetLayersAtScreenPoint(_dropPosition);
                    if ((PicLayerIndex != null) && (PicLayerIndex.Length > 0)
                        && (CompositionEditor.SelectedLayerIndex != 0)
                        && (PicLayerIndex[0] != CompositionEditor.SelectedLayerIndex))
                    {
                        CreativePictureInfo sourcePicInfo =
                            CompositionEditor.GetLayerTag(CompositionEditor.SelectedLayerIndex) as CreativePictureInfo;
                        CreativePictureInfo destPicInfo = CompositionEditor.GetLayerTag(PicLayerIndex[0]) as CreativePictureInfo;
                        MyController.SwapPicturesInPage(CurrentFaceIndex, sourcePicInfo, destPicInfo);
                        BeginInvoke(new MethodInvoker(RenderPreview));
                        _logger.LogInfo("FormGreetingCardComposition--WasLetGo(): MyController.CurrentLayer:" + MyController.CurrentLayer + "destinationPicture:" + PicLayerIndex[0] + "Current Page:"+CurrentFaceIndex);
                    }
                }
                catch (Exception ucError)
                {
                    _logger.LogErr("FormGreetingCardComposition--WasLetGo(): Dropped on Preview Page" + ucError + ucError.StackTrace);
                }
            }
            _dropPosition = new Point(0, 0);
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }

            if (dialogCreated)
            {
                ShowMessageBoxWarning("FormMyGreetingComposition.MaxPicturesPerPageReached",
                        new string[] { MyController.MaxPicturesPerPage.ToString() }, this);
            }
        }

        #endregion

        public override bool QueueManagerButtonVisible
        {
            //INTENTIONALLY LEFT BLANK
            get { return false; }
        }

        public override bool QueueManagerButtonVisibleWhenIdle
        {
            //INTENTIONALLY LEFT BLANK
            get { return false; }
        }

        /// <summary>
        /// Modal warning placed at (10, 121) that closes itself with button 0 after 30 seconds.
        /// Without messageArgs the key is shown as stored; with them, the arguments are substituted
        /// into the localized text.
        /// </summary>
        protected void ShowMessageBoxWarning(string textKey, string[] messageArgs, Form owner)
        {
            //Show the Warning dialog
            KioskMessageBox dialogWarning = new KioskMessageBox();
            dialogWarning.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialogWarning.LabelDatabaseKeys = "Common.OK";
            dialogWarning.AutoDismissButtonIndex = 0;
            dialogWarning.AutoDismissSeconds = 30;

            if (messageArgs == null)
            {
                dialogWarning.MessageDatabaseKey = textKey;
            }
            else
            {
                dialogWarning.MessageText = _media.GetTextStringSubst(textKey, messageArgs);
            }

            dialogWarning.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialogWarning.Owner = owner;
            dialogWarning.StartPosition = FormStartPosition.Manual;
            dialogWarning.Location = new Point(
                10, 121);
            dialogWarning.ShowDialog();
        }

        /// <summary>
        /// Same dialog as ShowMessageBoxWarning, without argument substitution.
        /// </summary>
        protected void ShowMessageBoxError(string textKey, Form owner)
        {
            //Show the Error dialog
            KioskMessageBox dialogWarning = new KioskMessageBox();
            dialogWarning.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialogWarning.LabelDatabaseKeys = "Common.OK";
            dialogWarning.AutoDismissButtonIndex = 0;
            dialogWarning.AutoDismissSeconds = 30;
            dialogWarning.MessageDatabaseKey = textKey;
            dialogWarning.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialogWarning.Owner = owner;
            dialogWarning.StartPosition = FormStartPosition.Manual;
            dialogWarning.Location = new Point(
                10, 121);
            dialogWarning.ShowDialog();
        }

        /// <summary>
        /// Builds a one-line description of an editor event, for example "Index = 2, Event =
        /// LayerScaleChanged, val1 = 1.5, val2 = 0".
        /// </summary>
        private string FormatEditorEvent(int editorIndex, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            string retString = string.Format(
                "Index = {0}, Event = {1}, val1 = {2}, val2 = {3}",
                editorIndex, whatChanged.ToString(), val1, val2);

            return retString;
        }

        #region ImaCompositionEditor Event Handlers

        /// <summary>
        /// Every editor event is queued first and handled in arrival order. Processing starts at
        /// once only if no other event is being handled.
        /// </summary>
        private void pagePreviewComposition_LayerChanged(int layerIndex, object tag,
                            ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            layerChangedQueue.Enqueue(new LayerChangedEvent(layerIndex, tag, whatChanged, val1, val2));
            ProcessNextLayerEvent();
        }

        private void ProcessNextLayerEvent()
        {
            // The flag blocks re-entry: an event raised while ProcessLayerEvent runs stays queued,
            // and the BeginInvoke posted at the end of ProcessLayerEvent picks it up. Each call
            // handles at most one event.
            if (!_guiUpdateInProgress)
            {
                if (layerChangedQueue.Count > 0)
                {
                    _guiUpdateInProgress = true;
                    LayerChangedEvent layerChangedEvent = layerChangedQueue.Dequeue();
                    ProcessLayerEvent(layerChangedEvent);
                    _guiUpdateInProgress = false;
                }
            }
        }

        #endregion
    }
}
