using System;
using System.Drawing;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using System.Windows;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.CompositionXL.Common;


namespace Velneto.PM.WPF.Views.CompositionXL {
    public partial class FormPhotoBookCompositionXLController : PhotoBookControllerBase, IThumbnailCacheSupport,
            FormPhotoBookCompositionXL.IController, IBackgroundSelection, ILayoutStyleSelection, IBottomTrayWithModesContent, IBottomTrayContent {

        #region Event handler

        /// <summary>
        /// This is an event handler to receive notifications from the ImaCompositionEditor that a layer or rectangular
        /// region has changed.  Note that this actually handles updates from either of the composition editors -- the
        /// left and right preview pages.
        /// </summary>
        /// <param name="layerIndex">The layer that was changed by the user.</param>
        /// <param name="tag">An opaque tag that can be used to identify what layer changed if we need to set up some metadata
        /// in the Edit Chains</param>
        /// <param name="whatChanged">A flag indicating what was changed about the specified layer or rectangular region.</param>
        /// <param name="val1">The first value reported with the change (the x location or the selected hole index).</param>
        /// <param name="val2">The second value reported with the change (the y location).</param>
        private void WpfImaCompositionEditor_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2) {
            if (_startingOver) {
                return;
            }
            // Capture information about the layer that was changed, if relevant.

            // Save this to the last layered object selected if the tag indicates it's a layer
            if (tag != null && tag is ILayeredObject) {
                LayeredObjectLastSelected = (IEditableLayer)tag;
            }
            if (CurrentPageModel.PageType == PhotoBookDisplayPageType.FrontCover && CurrentPageType != PhotoBookPageType.PhotoBookCover) {
                CurrentPageType = PhotoBookPageType.PhotoBookCover; ;
            }
            else if (CurrentPageModel.PageType == PhotoBookDisplayPageType.BackCover && CurrentPageType != PhotoBookPageType.BackCover) {
                CurrentPageType = PhotoBookPageType.BackCover; ;
            }

            switch (whatChanged) {
                case ImaCompositionEditor.LayerChangeMode.SelectedLayerChanged:
                    // First, get handles to some relevant stuff like the ImaCompositionEditor and the photobook storage, etc.

                    if (CurrentPageType == PhotoBookPageType.PhotoBookCover) {
                        if (_currentSideIsLeft) {
                            ShowProgress();
                            _currentSideIsLeft = false;
                        }
                        BusyMessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
                        _wpfImaCompositionCurrentSelectedImageLayerRight = WPFImaCompositionEditor.SelectedLayerIndex;
                        LayeredComposite = RightLayeredComposite;
                    }
                    else {
                        if (!_currentSideIsLeft) {
                            ShowProgress();
                            _currentSideIsLeft = true;
                        }
                        _wpfImaCompositionCurrentSelectedImageLayerLeft = WPFImaCompositionEditor.SelectedLayerIndex;
                        LayeredComposite = LeftLayeredComposite;
                    }

                    // Update controls to reflect what the current selected layer contains.
                    if (tag is LayeredText) {
                        CanEditImage = false;
                        ActiveTextLayer = layerIndex;
                    }
                    else {
                        CanEditImage = true;
                        FloatingEditTextButtonVisible = Visibility.Collapsed;
                    }

                    UpdateControls(whatChanged);

                    // Now resume synchronization so that drags can work correctly.
                    if (CurrentPageType == PhotoBookPageType.PhotoBookCover) {
                        if (WPFImaCompositionEditorRightPage != null) {
                            WPFImaCompositionEditorRightPage.ResumeVisualSynchronization();
                        }
                    }
                    else {
                        if (WPFImaCompositionEditorLeftPage != null) {
                            WPFImaCompositionEditorLeftPage.ResumeVisualSynchronization();
                        }
                    }
                    break;

                case ImaCompositionEditor.LayerChangeMode.AbsoluteLocationSet:
                    // Update the x/y location of the layer in the last layered object, then update the rest of the controls.
                    if (LayeredObjectLastSelected != null) {
                        LayeredObjectLastSelected.XLocation = val1;
                        LayeredObjectLastSelected.YLocation = val2;
                        UpdateControls(whatChanged);
                    }
                    break;

                case ImaCompositionEditor.LayerChangeMode.SizeByFactor:
                case ImaCompositionEditor.LayerChangeMode.SizeInitial:
                    if (LayeredObjectLastSelected != null)
                        LayeredObjectLastSelected.Roi = new Roi(WPFImaCompositionEditor.GetLayerRoi(layerIndex));
                    break;

                case ImaCompositionEditor.LayerChangeMode.ContentHoleSelected:
                case ImaCompositionEditor.LayerChangeMode.ImageChanged:
                    if (!_holeSelectionInProcess) {
                        IPhotoBookPage photoPage = GetMyPhotoBookPage();
                        if (photoPage != null) {
                            int contentHole = 0;
                            contentHole = this.WPFImaCompositionEditor.GetLayerSelectedContentHole(layerIndex);
                            Roi contentRoi = new Roi(this.WPFImaCompositionEditor.GetLayerContentRoi(layerIndex, ref contentHole));
                            if (contentRoi.XLoc == 0 && contentRoi.YLoc == 0 && contentRoi.Height == 0 && contentRoi.Width == 0) {
                                _logger.LogErr("Error in wpfImaCompositionEditor_LayerChanged: GetLayerContentRoi() returned all RegionOfInterest of 0,0,0,0");
                            }
                            else {
                                this.CropActivePicture(contentRoi); // crop either the page or the cover to the specified region of interest.
                                RefreshCurrentPageSetImages(); // refresh the UI so that the pan/zoom button has the current ROI
                            }
                        }
                    }
                    break;

                case ImaCompositionEditor.LayerChangeMode.HoleContentLinkSelected: // an image hole on the page was selected
                    _holeSelectionInProcess = true;
                    _selectingImageHole = true;
                    WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => ShowProgress()));
                    if (CurrentPageType == PhotoBookPageType.PhotoBookCover) {
                        _wpfImaCompositionEditorActiveImageHoleRight = (int)val1;
                    }
                    else {
                        _wpfImaCompositionEditorActiveImageHole = (int)val1;
                    }
                    DoPreviewPageReady(WPFImaCompositionEditor, CurrentPageModel);
                    FloatingEditTextButtonVisible = Visibility.Collapsed;
                    if (CurrentPageType == PhotoBookPageType.PhotoBookCover) {
                        if (WPFImaCompositionEditorRightPage != null) {
                            WPFImaCompositionEditorRightPage.ResumeVisualSynchronization();
                        }
                    }
                    else {
                        if (WPFImaCompositionEditorLeftPage != null) {
                            WPFImaCompositionEditorLeftPage.ResumeVisualSynchronization();
                        }
                    }
                    if (RefreshUI != null)
                        RefreshUI();
                    _selectingImageHole = false;
                    break;
                case ImaCompositionEditor.LayerChangeMode.LayerAdded:  // the layer is added to the stack
                    break;
                case ImaCompositionEditor.LayerChangeMode.LayerRemoved:
                    break;
                default:
                    break;
            }

            if (LayeredComposite != null) {
                lock (Velneto.PM.WPF.Views.CompositionXL.FormPhotoBookCompositionXLController._renderLock) {
                    IEditImage compositeProductObject = null;
                    try {
                        compositeProductObject = GetMyPhotoBookPage();
                        LayeredCompositeHelper layeredHelper = compositeProductObject.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                        layeredHelper.LayeredComposite = LayeredComposite;
                        compositeProductObject.EndEdit(true);
                    }
                    catch (Exception ex) {
                        if (compositeProductObject != null && compositeProductObject.CurrentEdit != null && compositeProductObject.CurrentEdit.Length > 0) {
                            compositeProductObject.EndEdit(false);
                        }
                        this._logger.LogErr("Exception thrown in wpfImaCompositionEditor_LayerChanged {0}", ex.ToString());
                    }
                }
                if (RefreshUI != null)
                    RefreshUI();
            }
        }

        public void CropActivePicture(Roi newRoi) {
            bool success = false;
            IEditImage productEdit = null;
            try {
                IProductInputHole heldInput = CurrentPictureInfo;
                if (heldInput != null && heldInput.Input != null) {
                    productEdit = (IEditImage)heldInput.Input;

                    IEditFormHelper cropEdit = productEdit.BeginEdit(EditNames.CropName, true);
                    success = true;

                    cropEdit.ReadNamedRoiParameter(ParameterNames.CropRegion);
                    cropEdit.WriteNamedRoiParameter(ParameterNames.CropRegion, newRoi);

                    productEdit.EndEdit(true);
                }
            }
            catch (Exception ex) {
                if (success && productEdit != null) {
                    productEdit.EndEdit(false);
                }
            }
        }


        /// <summary>
        /// Gets or sets a reference to the active layered composition for the page preview composition control (left or right side)
        /// </summary>
        private ILayeredComposite LayeredComposite { get; set; }

        /// <summary>
        /// Gets or sets a reference to the active layered composition for the unshared cover side (right)
        /// </summary>
        private ILayeredComposite RightLayeredComposite { get; set; }

        /// <summary>
        /// Gets or sets a reference to the active layered composition for the unshared cover side (left)
        /// </summary>
        private ILayeredComposite LeftLayeredComposite { get; set; }

        /// <summary>
        /// Gets or sets a reference to the last layered object that was selected (or modified)
        /// </summary>
        private IEditableLayer LayeredObjectLastSelected { get; set; }

        #endregion


        #region Update controls from selection change

        /// <summary>
        /// This function is internally called on this.wpfImaCompositionEditor_LayerChanged in several cases (noted below) to update the
        /// page control fields to save info from the last selected modified object.
        /// </summary>
        /// <param name="whatChanged">Note that updating occurs either when the WPFImaCompositionEditor selection layer changes or when
        /// the absolute location of the selection layer changes</param>
        private void UpdateControls(ImaCompositionEditor.LayerChangeMode whatChanged) {
            if (LayeredObjectLastSelected == null || WPFImaCompositionEditor.LayerCount == 0) {
                // No layer was selected by the API.  This is normal in some cases, e.g. when the user clicks on
                // the image without the pan/zoom button active.
                return;
            }

            if (LayeredObjectLastSelected is ILayeredText) {
                this.UpdateTextControls(whatChanged);
            }
            else if (LayeredObjectLastSelected is ILayeredBackgroundImage) {
                this.FloatingEditTextButtonVisible = Visibility.Collapsed;
            }

            RefreshCurrentPageSetImages(); // Refresh the page.
        }

        #endregion

        public bool ActiveImageHoleEmpty {
            get {
                int holeNumber = _wpfImaCompositionEditorActiveImageHole;
                if (CurrentPageType == PhotoBookPageType.PhotoBookCover)
                    holeNumber = _wpfImaCompositionEditorActiveImageHoleRight;
                ISpecialtyProductPart part = (ISpecialtyProductPart)_pbProdInstance.GetPhotoBookPage(CurrentPreviewPage);
                IProductInputHole hole = part.Holes[holeNumber];
                if (hole.Input == null) {
                    return true;
                }
                return false;
            }
        }

        #region Automatic Text Controls management

        private void UpdateTextControls(ImaCompositionEditor.LayerChangeMode whatChanged) {
            switch (whatChanged) {
                case ImaCompositionEditor.LayerChangeMode.SelectedLayerChanged: // this is the first time a layer has been selected
                    this.FloatingEditTextButtonVisible = Visibility.Visible;
                    this.PositionTextEditControl();
                    break;
                case ImaCompositionEditor.LayerChangeMode.AbsoluteLocationSet:
                    this.PositionTextEditControl();
                    break;
                case ImaCompositionEditor.LayerChangeMode.NoLayerSelected: // no layer was selected
                    this.FloatingEditTextButtonVisible = Visibility.Collapsed;
                    break;
            }
        }

        public double EditTextButtonHeight { get; set; }

        public System.Windows.Point LeftEditorLocation { get; set; }

        public System.Windows.Point RightEditorLocation { get; set; }


        /// <summary>
        /// This method handles locating the text editing button on top of the selected text layer on the preview and also handles showing
        /// the button if there has been no previous layer selection.  It is called from UpdateTextControls.
        /// </summary>
        private void PositionTextEditControl() {
            if (LayeredObjectLastSelected == null) {
                return; // Do nothing -- the control is not visible in this case.
                // This happens when the user clicks on an area _inside_ the photo that is not an image hole -- the is CORRECT
                // behavior, so no error is reported.
            }

            if (LayeredObjectLastSelected is ILayeredText == false) {
                // no layer selected, or wrong type
                return;
            }

            if (WPFImaCompositionEditor.SelectedLayerIndex == -1) {
                // Again, this is correct behavior.
                return;
            }

            double xLoc = LayeredObjectLastSelected.XLocation;
            double yLoc = LayeredObjectLastSelected.YLocation;

            // Bug fix:  Handle out-of-bounds flag (returns null) and or exceptions.
            Rectangle? selectedLayerScreenBox = null;
            try {
                selectedLayerScreenBox = this.WPFImaCompositionEditor.GetLayerScreenBoundingBox(WPFImaCompositionEditor.SelectedLayerIndex);
                if (selectedLayerScreenBox == null) {
                    _logger.LogErr("pagePreviewComposition.GetLayerScreenBoundingBox returned null");
                    return;
                }
            }
            catch (System.Exception ex) {
                _logger.LogWarn("Exception caught in UpdateTextControls. This may not be a problem if the user did not click on a layer.\n" + ex.ToString());
                return;
            }

            // This can throw exceptions if selectedLayerScreenBox is the zero matrix or an empty box, ignore those.
            try {
                Rectangle selectedBox = (Rectangle)selectedLayerScreenBox;
                double px = 0;
                double py = 0;
                if (CurrentPageModel.IsLeftPage) {
                    px = this.LeftEditorLocation.X;
                    py = this.LeftEditorLocation.Y;
                }
                else {
                    px = this.RightEditorLocation.X;
                    py = this.RightEditorLocation.Y;
                }
                double fTextButtonOffset = 0.66;
                double imgWidth = ((FrameworkElement)WPFImaCompositionEditor).ActualWidth;
                double imgHeight = ((FrameworkElement)WPFImaCompositionEditor).ActualHeight;
                double left = px + (xLoc * imgWidth) + fTextButtonOffset * selectedBox.Width;
                double top = py + (yLoc * imgHeight) + fTextButtonOffset * selectedBox.Height / 2.0 - this.EditTextButtonHeight / 2.0;
                if (SetTextEditButtonLocation != null)
                    SetTextEditButtonLocation(left, top);
            }
            catch (Exception ex) {
                _logger.LogErr("Exception caught in PositionTextEdit:  " + ex.ToString());
            }
        }

        #endregion

        #region Other actions of wpfImaCompositionEditor

        /// <summary>
        /// This function dumps all of the layers currently contained in the specified wpfImaCompositionEditor
        /// and then re-creates the layers from scratch.  It also adds a selectability object indicating which of the moveable layers are active.
        /// </summary>
        /// <param name="wpfImaCompositionEditor">The ImaCompositionEditor to be reset. </param>
        private void ResetWPFImaCompositionEditor(WpfImaCompositionEditor wpfImaCompositionEditor, PhotoBookPageViewModel pageModel) {
            if (_startingOver)
                return;
            if (wpfImaCompositionEditor != null && pageModel.Page != null) {
                if (pageModel.PageType == PhotoBookDisplayPageType.Title) {
                    ISpecialtyPage page = (ISpecialtyPage)pageModel.Page;
                    int index = page.PageIndex;
                    wpfImaCompositionEditor.SuspendVisualSynchronization();
                    int marginIndex = wpfImaCompositionEditor.GetLayerIndex("margin");
                    if (marginIndex >= 0)
                        wpfImaCompositionEditor.RemoveLayer(marginIndex, true, true, false);
                    int textIndex = wpfImaCompositionEditor.GetLayerIndex("text");
                    if (textIndex >= 0)
                        wpfImaCompositionEditor.RemoveLayer(textIndex, true, true, false);
                    int backgroundIndex = wpfImaCompositionEditor.GetLayerIndex("background");
                    for (int i = wpfImaCompositionEditor.LayerCount - 1; i >= 0; i--) {
                        if (i != backgroundIndex)
                            wpfImaCompositionEditor.RemoveLayer(i, true, true, false);
                    }
                    // add the default hole the  on left in composite
                    _wpfImaCompositionEditorActiveImageHole = 0;
                    _wpfImaCompositionEditorActiveImageHoleRight = 0;
                    _wpfImaCompositionCurrentSelectedImageLayerLeft = 0;
                    _wpfImaCompositionCurrentSelectedImageLayerRight = 0;
                    if (_titleBackground == null)
                        _titleBackground = page.GetPreviewImageWithoutInputs((uint)pageModel.PreviewWidth, (uint)pageModel.PreviewHeight, "ICE_TEXT");
                    if (_titleBackground != null) {
                        if (backgroundIndex < 0) {
                            wpfImaCompositionEditor.AddLayer(_titleBackground, "background", 0.0, 0.0, 1.0, 0.0, 0, Selectability.CannotSelect, Rotatability.CannotRotate, Movability.MoveOmnidirectionally, Sizeability.SizeOmnidirectionally);
                        }
                        else {
                            wpfImaCompositionEditor.SetLayerImage(backgroundIndex, _titleBackground, true);
                        }
                    }
                    foreach (IProductInputHole hole in page.Holes) {
                        float leftShadowSize = 0;
                        float rightShadowSize = 0;
                        float topShadowSize = 0;
                        float bottomShadowSize = 0;
                        double xloc;
                        double width;
                        double yLoc;
                        double height;
                        if (pageModel.Page is PhotoBookCTSPage) {
                            width = hole.ImageNormalizedRoi.Width;
                            height = hole.ImageNormalizedRoi.Height;
                            xloc = hole.ImageNormalizedRoi.XLoc;
                            yLoc = hole.ImageNormalizedRoi.YLoc;
                        }
                        else {
                            width = hole.ImageWithShadowNormalizedRoi.Width;
                            height = hole.ImageWithShadowNormalizedRoi.Height;
                            xloc = hole.ImageWithShadowNormalizedRoi.XLoc;
                            yLoc = hole.ImageWithShadowNormalizedRoi.YLoc;
                            leftShadowSize = (float)(hole.ImageNormalizedRoi.XLoc - hole.ImageWithShadowNormalizedRoi.XLoc);
                            rightShadowSize = (float)(hole.ImageWithShadowNormalizedRoi.Width - (leftShadowSize + hole.ImageNormalizedRoi.Width));
                            topShadowSize = (float)(hole.ImageNormalizedRoi.YLoc - hole.ImageWithShadowNormalizedRoi.YLoc);
                            bottomShadowSize = (float)(hole.ImageWithShadowNormalizedRoi.Height - (topShadowSize + hole.ImageNormalizedRoi.Height));
                        }
                        if (hole.Input != null) {
                            ProductEdits edit = hole.Input as ProductEdits;
                            if (pageModel.Page is PhotoBookCTSPage) {
                                if (edit.EditIsInChain(EditNames.CropName)) {
                                    Roi fullImage = new Roi(0, 0, 1, 1);
                                    if (edit.RegionOfInterest.Equals(fullImage)) {
                                        edit.DeleteEdit(EditNames.CropName);
                                        edit.ApplyDefaultCrop(hole.ImageNonNormalizedRoi.Width, hole.ImageNonNormalizedRoi.Height, false);
                                    }
                                }
                                else if (edit.EditIsInChain(EditNames.ProductInputCropName)) {
                                    Roi fullImage = new Roi(0, 0, 1, 1);
                                    if (edit.RegionOfInterest.Equals(fullImage)) {
                                        edit.DeleteEdit(EditNames.ProductInputCropName);
                                        edit.ApplyDefaultCrop(hole.ImageNonNormalizedRoi.Width, hole.ImageNonNormalizedRoi.Height, false);
                                    }
                                }
                                else {
                                    edit.ApplyDefaultCrop(hole.ImageNonNormalizedRoi.Width, hole.ImageNonNormalizedRoi.Height, false);
                                }
                            }
                            int layer;
                            layer = wpfImaCompositionEditor.AddFloatingLayer(GetImageInActiveHole(pageModel), hole, xloc, yLoc, width, 0.0, 1);
                            Movability movability = Movability.MoveOmnidirectionally;
                            Sizeability sizeability = Sizeability.SizeOmnidirectionally;
                            Rotatability rotatability = Rotatability.CannotRotate;
                            Selectability selectability = Selectability.CannotSelect;
                            wpfImaCompositionEditor.GetLayerProperties(layer, ref movability, ref sizeability, ref rotatability, ref selectability);
                            movability = Movability.MoveOmnidirectionally;
                            wpfImaCompositionEditor.SetLayerProperties(layer, movability, sizeability, rotatability, selectability);
                            if (!(pageModel.Page is PhotoBookCTSPage)) {
                                wpfImaCompositionEditor.SetLayerSolidMarginSettings(layer, true, Color.FromArgb(0, 0, 0, 0), null, 0.5f, leftShadowSize, rightShadowSize, topShadowSize, bottomShadowSize);
                            }
                            wpfImaCompositionEditor.SelectedLayerIndex = layer;
                            if (pageModel.PageType == PhotoBookDisplayPageType.FrontCover) {
                                _wpfImaCompositionCurrentSelectedImageLayerRight = layer;
                            }
                            else if (pageModel.PageType == PhotoBookDisplayPageType.BackCover) {
                                _wpfImaCompositionCurrentSelectedImageLayerLeft = layer;
                            }
                            RectangleF previewRoi = new RectangleF((float)edit.RegionOfInterest.XLoc, (float)edit.RegionOfInterest.YLoc, (float)edit.RegionOfInterest.Width, (float)edit.RegionOfInterest.Height);
                            wpfImaCompositionEditor.SetLayerRoi(layer, previewRoi); 
                            wpfImaCompositionEditor.SelectedLayerIndex = layer;
                        }
                    }
                    // finally, refresh the text on the page
                    Image pageBack;
                    pageBack = GetPageTextImage(CurrentPageModel, (int)Math.Max(((FrameworkElement)WPFImaCompositionEditor).ActualWidth, ((FrameworkElement)WPFImaCompositionEditor).ActualHeight));

                    if (pageBack != null) {
                        wpfImaCompositionEditor.AddLayer(pageBack, "text", 0.0, 0.0, 1.0, 0.0, 2, Selectability.CannotSelect, Rotatability.CannotRotate, Movability.MoveOmnidirectionally, Sizeability.SizeOmnidirectionally);
                    }
                    wpfImaCompositionEditor.ResumeVisualSynchronization();
                    return;
                }
                else if (pageModel.PageType == PhotoBookDisplayPageType.FrontCover || pageModel.PageType == PhotoBookDisplayPageType.BackCover) {
                    if (((IThemeableProductPart)pageModel.Page).Background != null) {
                        try {
                            wpfImaCompositionEditor.SuspendVisualSynchronization();
                            wpfImaCompositionEditor.RemoveAllLayers(true, false);
                            _wpfImaCompositionEditorActiveImageHole = 0;
                            _wpfImaCompositionEditorActiveImageHoleRight = 0;
                            _wpfImaCompositionCurrentSelectedImageLayerLeft = 0;
                            _wpfImaCompositionCurrentSelectedImageLayerRight = 0;
                            Image backgroundImageToAdd = Image.FromFile(((IThemeableProductPart)pageModel.Page).Background.BackgroundImagePath);
                            Image imageToUse = new Bitmap(10, 10);
                            imageToUse = GetImageInActiveHole(pageModel);
                            wpfImaCompositionEditor.AddBorderLayer(backgroundImageToAdd, CurrentPageHoleRectangles, CurrentPageHoleRotationAngles, LayeredComposite.Background, 0, imageToUse, ActiveImageROI);
                        }
                        finally {
                            wpfImaCompositionEditor.ResumeVisualSynchronization();
                        }
                    }
                    else {
                        try {
                            WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => ShowProgress()));
                            this.LayeredObjectLastSelected = null;
                            this.LayeredComposite = null;
                            FloatingEditTextButtonVisible = Visibility.Collapsed;
                            if (this.State.Contains("photobook-custom-cover-changed")) {
                                if (pageModel.PageType == PhotoBookDisplayPageType.BackCover) {
                                    WPFImaCompositionEditorLeftPage.RemoveAllLayers(true, false);
                                }
                                if (pageModel.PageType == PhotoBookDisplayPageType.FrontCover) {
                                    WPFImaCompositionEditorRightPage.RemoveAllLayers(true, false);
                                }
                                _wpfImaCompositionEditorActiveImageHole = 0;
                                _wpfImaCompositionEditorActiveImageHoleRight = 0;
                            }
                            if (pageModel.PageType == PhotoBookDisplayPageType.FrontCover)
                                CurrentPageType = PhotoBookPageType.PhotoBookCover;
                            else
                                CurrentPageType = PhotoBookPageType.BackCover;

                            wpfImaCompositionEditor.HighlightWidth = 2;
                            PrepPhotobookCovers();
                            DoPreviewPageReady(wpfImaCompositionEditor, pageModel);
                            WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => HideProgress()));
                        }
                        catch (Exception ex) {
                            _logger.LogErr("Could not Refresh WPF ImaComposition Editor:  " + ex);
                            WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => HideProgress()));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
