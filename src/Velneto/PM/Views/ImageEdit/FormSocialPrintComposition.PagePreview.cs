/*
 * Rebuilds the large page preview of a print composition and handles the form's navigation,
 * product switching and thumbnail-cell input. The controller's page-preview callback is marshalled
 * onto the UI thread and takes _renderLock. It then clears the ImaCompositionEditor and rebuilds
 * it: first a border layer holding the active hole's photo, or the plain background, then one
 * layer per layered object. After that it picks the selected layer and refreshes buttons, totals
 * and panels. Product buttons null LayeredComposite and post RenderPreview so the next render
 * fetches a fresh composite. The flags _editing, _rendering, _formActive, _isChangingProduct and
 * _isChangingLayout, and whether _textOptionsPanel or _editPicturePanel exist, gate most handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormSocialPrintComposition : KpkFormBase, IKioskViewTransition, IKioskActionSettings,
        IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4, IChangeBackgroundPanel,
        ITextEditPanel, IProvideFontNameList
    {
        /// <summary>
        /// Callback for a finished page preview. It can arrive on a worker thread, and it rebuilds
        /// every layer of previewComposition from scratch on each call. The outer catch turns any
        /// failure, including the two thrown null-image exceptions, into a logged error with the
        /// preview hidden and ViewBusy cleared. _rendering is cleared at the end whether the
        /// rebuild succeeded or was caught.
        /// </summary>
        private void MyController_PagePreviewReady(CreativePageInfo pageInfo, int holeIndex, bool highLight,
                                                   System.Drawing.Image img)
        {
            try
            {
                // Previews that arrive after KioskViewRemoved has cleared _formActive are dropped.
                // Returning here also skips the _rendering reset at the end of the method.
                if (_formActive == false) return;
                //check if this is on the UI thread or not and call begin invoke if it is not
                if (this.InvokeRequired)
                {
                    // The same arguments are re-posted to this method on the UI thread. The
                    // re-posted call is the one that later clears _rendering, since this return
                    // skips that step.
                    this.BeginInvoke(new PagePreviewReadyHandler(MyController_PagePreviewReady),
                                     new object[] {pageInfo, holeIndex, highLight, img});
                    return;
                }
                // ViewBusy stays true for the whole rebuild and is reset both on success and in
                // the outer catch.
                ViewBusy = true;
                // The rebuild runs under _renderLock, so any other code that takes the same lock
                // cannot interleave with the layer removal and re-adding below.
                lock (_renderLock)
                {
                    // The page being shown is kept in the editor's Tag.
                    previewComposition.Tag = pageInfo;
                    
                    // _isChangingLayout is set by the product buttons when the layout index
                    // changed. The editor stays hidden through the rebuild and is shown again near
                    // the end.
                    if (_isChangingLayout)
                    {
                        previewComposition.Visible = false;
                    }

                    // Paired with the ResumeVisualSynchronization call near the end, so that every
                    // layer is removed and re-added between the two calls.
                    previewComposition.SuspendVisualSynchronization();
                    previewComposition.RemoveAllLayers(true, false);

                    previewComposition.ForeColor = previewComposition.BackColor; //needed so the onscreen navigates fade to gray

                    // The current product is used through IEditImage. The fixed-hole branch later
                    // casts the same object to ProductInfo.
                    Editor = MyController.CurrentProductInfo as IEditImage;

                    LayeredCompositeHelper layeredCompositeHelper;
                    // LayeredComposite is fetched only when it is null. The product buttons null
                    // it, so switching products fetches the new product's composite, while other
                    // renders reuse the cached one. BeginEdit and EndEdit bracket the read.
                    try
                    {
                        if (LayeredComposite == null)
                        {
                            layeredCompositeHelper =
                                Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;

                            if (layeredCompositeHelper != null)
                                LayeredComposite = layeredCompositeHelper.LayeredComposite;

                            Editor.EndEdit(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // If BeginEdit left an edit open before throwing, it is closed so the
                        // editor is not left in an edit. The error is then logged and the rebuild
                        // continues.
                        if (Editor != null && Editor.CurrentEdit != null && Editor.CurrentEdit.Length > 0)
                        {
                            Editor.EndEdit(false);
                        }
                        //Since this is the main rendering function, and this can be called after leaving the form
                        // if the rendering is not finished. Need to catch the throw.
                        _logger.LogErr("Exception thrown in pagePreviewReady {0}", ex.ToString());
                    }

                    // Pages with fixed image holes use one border layer that holds the photo
                    // inside a hole. Other pages use the composite's background image as their
                    // first layer.
                    if (MyController.FixedImageHolesOnCurrentPage > 0)
                    {
                        Image layoutImage = null;
                        Image holeContentImage = null;
                        // Default content ROI in normalized units, covering the whole content
                        // image. The filled-hole branch replaces it with the controller's ROI.
                        RectangleF holeContentROI = new RectangleF(0, 0, 1, 1);
                        List<System.Drawing.RectangleF> holeBorders = pageInfo.FixedImageNodeLocations;
                        var isEmptyHole = MyController.ActiveImageHoleEmpty;
                        
                        // The galley uses a "null" content image when the hole is empty.
                        // However, the composition erases any layer assigned with a
                        // null content image. So we need to assign something, such as the
                        // layer image itself, rather than a null value.
                        if (isEmptyHole)
                        {
                            // For an empty hole, the delivered preview image serves as the layout
                            // image, and a 10x10 bitmap created once and cached in _emptyHoleBmp
                            // stands in as content. The existing comment explains why the content
                            // cannot be null.
                            layoutImage = img;
                            if (_emptyHoleBmp == null) { _emptyHoleBmp = new Bitmap(10, 10); }
                            holeContentImage = _emptyHoleBmp;
                            holeContentROI = new RectangleF(0, 0, 1, 1);
                        }
                        else
                        {

                            ProductInfo productInfo = Editor as ProductInfo;
                            IImageDataSupplier photo = (IImageDataSupplier)productInfo[MyController.ActiveImageHole];

                            // The border image is requested at the editor's long-side size so it
                            // matches the other layer images rendered below.
                            layoutImage = ProductInfoExtensions.GetBorderImage(productInfo, MyController.ActiveImageHole, previewComposition.LongSideSize);

                            if (layoutImage == null)
                            {
                                // The outer catch handles this exception, so the preview ends up
                                // hidden and the error is logged.
                                throw new Exception(
                                    "productInfo.GetBorderImage returned a null image. Creative Category Path: ");
                            }

                            holeContentROI = MyController.ActiveImageROI;

                            // The hole content is requested at the larger editor dimension. For
                            // example, with the 408x408 editor from initViewer it is requested at
                            // 408.
                            holeContentImage = productInfo.GetHoleContentImage(MyController.ActiveImageHole, ((uint)Math.Max(previewComposition.Width, previewComposition.Height)),
                                      default(ImageSize));
                        }

                        // With no layers present, the border layer is added at index 0 with the
                        // hole rectangles from pageInfo. Otherwise layer 0's image and hole
                        // content are replaced in place, using the delivered img rather than
                        // layoutImage.
                        if (previewComposition.LayerCount == 0)
                        {

                            previewComposition.AddBorderLayer(layoutImage, holeBorders.ToArray(),
                                                              LayeredComposite.Background, 0,
                                                              holeContentImage, holeContentROI);
                            // _savedBackgroundSize records the last border-image size. This
                            // resume/suspend pair therefore runs only when that size changes, such
                            // as on the first render or after switching to a layout whose border
                            // has other dimensions.
                            if (this._savedBackgroundSize != layoutImage.Size)
                            {
                                this._savedBackgroundSize = layoutImage.Size;
                                previewComposition.ResumeVisualSynchronization();
                                previewComposition.SuspendVisualSynchronization();
                            }
                            // The active hole inside layer 0 becomes the selected content hole.
                            previewComposition.SelectLayerContentHole(0, MyController.ActiveImageHole);
                        }
                        else
                        {
                            int i = 0;
                            previewComposition.SetLayerImageAndContent(i, img, true, holeContentImage, true, holeContentROI);
                        }
                    }
                    else
                    {
                        // Without fixed holes, the background rendered at the long-side size
                        // becomes the first layer.
                        Image img4 = LayeredComposite.Background.GetImageForEditor(previewComposition.LongSideSize);

                        if (img4 == null)
                        {
                            throw new Exception(
                                "LayeredComposite.Background.GetImageForEditor returned a null image. Creative Category Path: ");
                        }

                        previewComposition.AddLayer(img4, LayeredComposite.Background);

                    }
                    // Each layered object becomes one editor layer added after the first layer, in
                    // object order. The loop casts every object's ClientObj to MGCHelper.NodeInfo
                    // and every object to IEditableLayer.
                    for (int j = 0; j < LayeredComposite.LayeredObjectCount; j++)
                    {
                        ILayeredObject layeredObject = LayeredComposite.GetLayeredObject(j);
                        MGCHelper.NodeInfo nodeObject = layeredObject.ClientObj as MGCHelper.NodeInfo;
                        if (nodeObject.textAttributes.SuggestedTextIsSampleTextOnly == true)
                        {
                            // This value will not set the suggest text message in the
                            // ImageObjects DLL because the LogopKitLib sets the CoreText value.
                            // We have to set it here
                            ((ILayeredText) layeredObject).EnableSuggestedText = true;
                        }
                        _logger.LogInfo("MyController_PagePreviewReady, before call to GetImageForEditor");
                        System.Drawing.Image img5 = ((IEditableLayer) layeredObject).GetImageForEditor(previewComposition.LongSideSize);
                        _logger.LogInfo("MyController_PagePreviewReady, after call to GetImageForEditor");

                        // AddLayer returns the new layer's index. Every per-layer setting below is
                        // applied through this index.
                        int i5 = this.previewComposition.AddLayer(img5, ((IEditableLayer) layeredObject));
                        double val = 1;
                        // Each layer must stay wholly inside the controller's location-limit ROI.
                        // Its maximum scale equals that ROI's width, measured relative to the
                        // short side. For example, an ROI width of 0.8 caps the layer at 0.8. The
                        // initial val of 1 is always overwritten.
                        RectangleF layerContainRoi = MyController.LocationLimitModeROI;
                        previewComposition.SetLayerContainRoi(i5, layerContainRoi);
                        previewComposition.SetLayerLocationLimitMode(i5, ImaCompositionEditor.LocationLimitMode.WhollyContainRoi);
                        previewComposition.SetLayerScaleApplicationMode(i5, ScaleApplicationMode.RelativeToShortSide);
                        val = layerContainRoi.Width;
                        previewComposition.SetLayerMaxScale(i5, val);
                        // The ILayeredText casts throw for non-text objects, and that error is
                        // only logged. The controller therefore ends up holding the font, color
                        // and justification of the last layer whose values could be read.
                        try
                        {
                            //current values should be reported as the code in
                            //the galley changes have already been done.
                            MyController.CurrentFont = ((ILayeredText)layeredObject).TextFontName;
                            MyController.CurrentColor = ((ILayeredText)layeredObject).TextColor;
                            MyController.Justification2 = ((ILayeredText)layeredObject).TextJustification;
                        }
                        catch (Exception ex)
                        {
                            _logger.LogErr("Error trying to update the color, font and justification for the now selected node {0}", ex.ToString ());
                        }

                        // Layers whose suggested text can be edited get a dotted, half-transparent
                        // light gray outline, so they can be found on the page.
                        if (nodeObject.textAttributes.SuggestedTextReadonly == false)
                        {
                            previewComposition.EnableLayerBoundsHighlight(i5, Color.FromArgb(128, Color.LightGray),
                                                                        DashStyle.Dot, new float[] { 2, 2 });
                        }
                        // There are three permission levels. Read-only suggested text cannot be
                        // moved, rotated or selected. Position-read-only text can be selected but
                        // not moved or rotated. All other layers can be moved and rotated freely.
                        // Every level allows stretching.
                        if (nodeObject.textAttributes.SuggestedTextReadonly)
                        {
                            previewComposition.SetLayerProperties(i5, Movability.Locked,
                                                                Sizeability.Stretch,
                                                                Rotatability.Prohibited,
                                                                Selectability.Disabled);
                        }
                        else if (nodeObject.textAttributes.PositionReadonly)
                        {
                            previewComposition.SetLayerProperties(i5, Movability.Locked,
                                                         Sizeability.Stretch,
                                                         Rotatability.Prohibited,
                                                         Selectability.Enabled);
                        }
                        else
                        {
                            previewComposition.SetLayerProperties(i5, Movability.Free,
                                                                Sizeability.Stretch,
                                                                Rotatability.Free,
                                                                Selectability.Enabled);
                        }
                    }

                    //These two variables are updated if a layer is found while examining the composition's layers and
                    //are used later to set the current layer if the controller does not have one set.  If the background
                    //is found, then the text layer will have a higher precidence, meaning that if it is found, it will
                    //be set as the current layer rather than the background, even if the background is encountered later
                    int bgIndex = -1;
                    int textIndex = -1;

                    // Local copy of the controller's current layer. The loops below may replace it
                    // before it is applied to the editor.
                    int ctrlCurLayer = MyController.CurrentLayer;
                    // An empty hole clears the current layer both in the controller and locally.
                    // This guarantees that the scan below records candidate indices whenever any
                    // hole is empty.
                    for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
                    {
                        if (MyController.ImageHoleEmpty(i))
                        {
                            MyController.CurrentLayer = -1;
                            ctrlCurLayer = -1;
                        }
                    }

                    //If the current layer has been set, do not changed it
                    for (int i = 0; i < previewComposition.LayerCount; i++)
                    {
                        IEditableLayer layer = (IEditableLayer) previewComposition.GetLayerTag(i);
                        if (layer is ILayeredText)
                        {
                            MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo) ((ILayeredObject) layer).ClientObj;
                            if (nodeInfo.textAttributes.SuggestedTextReadonly == false
                                && ctrlCurLayer == -1
                                && textIndex == -1)
                            {
                                textIndex = i;
                            }
                        }
                        else if (layer is ILayeredBackgroundImage)
                        {
                            if (ctrlCurLayer == -1
                                && bgIndex == -1)
                            {
                                bgIndex = i;
                            }
                        }
                    }
                    // A text layer wins over the background. The background is used only if a
                    // previous active hole exists. For example, with no current layer, the
                    // background at 0 and editable text at 1, layer 1 is chosen.
                    if (ctrlCurLayer == -1)
                    {
                        if (textIndex != -1)
                        {
                            ctrlCurLayer = textIndex;
                        }
                        else if (bgIndex != -1 && MyController.PreviousActiveImageHole != -1)
                        {
                            ctrlCurLayer = bgIndex;
                        }
                    }
                    // Any empty hole overrides the choice above: the background layer is selected
                    // if the scan found one. Otherwise the earlier choice is kept.
                    for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
                    {
                        if (MyController.ImageHoleEmpty(i))
                        {
                            if (bgIndex == -1)
                            {
                                break;
                            }
                            ctrlCurLayer = bgIndex;
                            break;
                        }
                    }

                    // SelectedLayerIndex is only assigned when it differs from the chosen layer.
                    if (previewComposition.SelectedLayerIndex != ctrlCurLayer)
                    {
                        previewComposition.SelectedLayerIndex = ctrlCurLayer;
                    }

                    // The first empty hole becomes the controller's active hole and is selected
                    // inside layer 0, so the next photo picked fills that hole. Later empty holes
                    // are not examined.
                    bool haseEmptyHole = false;
                    for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
                    {
                        if(MyController.ImageHoleEmpty(i))
                        {
                            MyController.ActiveImageHole = i;
                            haseEmptyHole = true;
                            previewComposition.SelectLayerContentHole(0, MyController.ActiveImageHole);
                            break;
                        }
                    }
                    
                    // When every hole is filled and no highlight was requested, the selection is
                    // cleared. The only exception is a visible text panel editing a text layer.
                    if (!haseEmptyHole  && highLight == false)
                    {
                        // clear the selection if text has been stamped/nulled
                        if (!TextTypePanelVisible() || !(LayeredObject is ILayeredText))
                        {
                            previewComposition.SelectedLayerIndex = -1;
                        }
                    }

                    // The controller's current layer is synced to the final selection, which is -1
                    // when nothing is selected.
                    this.MyController.CurrentLayer = this.previewComposition.SelectedLayerIndex;
                    if (!previewComposition.Visible) previewComposition.Show();

                    // This ends the suspension started before the layers were removed.
                    previewComposition.ResumeVisualSynchronization();
                    if (_editPicturePanel != null)
                    {
                        _editPicturePanel.UpdateButtons();
                    }
                    UpdateProductNavigationGUI();

                    // The quantity is re-read from the controller before the quantity control and
                    // totals are refreshed, so they match the product now shown.
                    _curQuantity = MyController.ProductQuantity;
                    UpdateQuantityControl();
                    UpdateOrderTotals();

                    UpdateLayoutTheme();
                    UpdateEditPhotoButton();

                    UpdatePanelButtons();

                    // The layout-change flag is cleared only after a rebuild that reached this
                    // point. After a caught failure it stays set, and the next render hides the
                    // editor again.
                    if (_isChangingLayout)
                        _isChangingLayout = false;

                    ViewBusy = false;
                }
            }
            catch (Exception ex)
            {
                // ViewBusy is reset here because the try block's reset was skipped. Hiding the
                // editor keeps a partly rebuilt composition off screen.
                ViewBusy = false;
                previewComposition.Hide();
                _logger.LogErr("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + ex.ToString ());
            } 
            _rendering = false;
        }

        /// <summary>
        /// Returns true if any of the five text-related panels exists and is visible. It returns
        /// false when all of them are null or hidden. _editPicturePanel is not considered.
        /// </summary>
        bool TextTypePanelVisible ()
        {
            bool isVisible = false;
            if (_colorPanel != null)
            {
                if (_colorPanel.Visible) {isVisible = true;}
            }
            if (_positionPanel != null)
            {
                if (_positionPanel.Visible){ isVisible = true;}
            }
            if(_fontPanel != null) 
            {
                if (_fontPanel.Visible){ isVisible = true;}
            }
            if( _alignmentPanel != null)
            {
                if (_alignmentPanel.Visible) { isVisible = true; }
            }
            if (_textOptionsPanel != null)
            {
                if (_textOptionsPanel.Visible){ isVisible = true;}
            }
            return isVisible;
        }
        /// <summary>
        /// Before it is disposed, the edit-picture panel's state is stored in the controller: the
        /// page it shows if it is visible, or -1 otherwise. Every panel is then hidden, disposed
        /// and set to null. Clearing the fields matters because several handlers refuse input while
        /// _textOptionsPanel is non-null.
        /// </summary>
        private void DisposeEditPanels()
        {
            if (_editPicturePanel != null)
            {
                if (_editPicturePanel.Visible)
                {
                    MyController.EditPicturePanelPage = _editPicturePanel.CurrentPagePanel;
                    _editPicturePanel.Hide();
                }
                else
                {
                    MyController.EditPicturePanelPage = -1;
                }
                _editPicturePanel.Dispose();
                _editPicturePanel = null;
            }

            if (_textOptionsPanel != null)
            {
                if (_textOptionsPanel.Visible)
                {
                    _textOptionsPanel.Hide();
                }
                _textOptionsPanel.Dispose();
                _textOptionsPanel = null;
            }

            if (_colorPanel != null)
            {
                if (_colorPanel.Visible)
                {
                    _colorPanel.Hide();
                }
                _colorPanel.Dispose();
                _colorPanel = null;
            }

            if (_positionPanel != null)
            {
                if (_positionPanel.Visible)
                {
                    _positionPanel.Hide();
                }
                _positionPanel.Dispose();
                _positionPanel = null;
            }

            if (_fontPanel != null)
            {
                if (_fontPanel.Visible)
                {
                    _fontPanel.Hide();
                }
                _fontPanel.Dispose();
                _fontPanel = null;

            }

            if (_alignmentPanel != null)
            {
                if (_alignmentPanel.Visible)
                {
                    _alignmentPanel.Hide();
                }
                _alignmentPanel.Dispose();
                _alignmentPanel = null;
            }



            DisposeTextPanel();
        }

        /// <summary>
        /// Disposes only the text options panel. When that panel was hidden, the controller's
        /// EditPicturePanelPage is also reset to -1.
        /// </summary>
        private void DisposeTextPanel()
        {
            if (_textOptionsPanel != null)
            {
                if (_textOptionsPanel.Visible)
                {
                    _textOptionsPanel.Hide();
                }
                else
                {
                    MyController.EditPicturePanelPage = -1;
                }
                _textOptionsPanel.Dispose();
                _textOptionsPanel = null;
            }
        }

        #region KioskForm Overrides
        /// <summary>
        /// Clearing _formActive makes MyController_PagePreviewReady ignore previews that complete
        /// after the view is gone.
        /// </summary>
        public void KioskViewRemoved()
        {
            _formActive = false; 
        }
        #endregion

        #region BralarenBaseForm Overrides
        /// <summary>
        /// Mirrors _actionButtonVisible. The graphic and text keys below are fixed.
        /// </summary>
        public bool ActionVisible
        {
            get { return _actionButtonVisible; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Continue"; }
        }

        /// <summary>
        /// LeavingForm runs only when the base class agrees to start over.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool result = base.VerifyStartOver();
            if (result)
            {
                LeavingForm();
            }
            return result;
        }

        /// <summary>
        /// The form is left only if the user accepts the discard-changes warning. Otherwise
        /// navigating back is refused.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (ShowDiscardChangesWarning())
            {
                LeavingForm();
                return true;
            }
            return false;
        }

        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The action is refused while editing. With no products it shows a dialog. If no product
        /// has an empty hole, the form is left through the base action. Otherwise the user is
        /// prompted to fill holes and a new preview highlighting the active hole is requested.
        /// </summary>
        public override void HandleAction()
        {
            if (_editing) return;

            if (_editPicturePanel != null)
            {
                if (_editPicturePanel.IsEditing)
                {
                    return;
                }
            }

            if (MyController.NumberOfProducts == 0)
            {
                ShowNoProductsDialog();
                return;
            }
            if (MyController.GetNextEmptyProduct() == -1)
            {
                LeavingForm();
                base.HandleAction();
                return;
            }
            else
            {
                ShowFillHolesDialog();
            }

            // The preview is requested at the larger editor dimension. For example, for a 408x300
            // editor it is requested at 408.
            int size;
            if (previewComposition.Width >= previewComposition.Height)
            {
                size = previewComposition.Width;
            }
            else
            {
                size = previewComposition.Height;
            }
            MyController.NeedPreviewImageWithActiveHole(size);

            UpdateProductNavigationGUI();
        }

        /// <summary>
        /// Back navigation is refused while an edit is in progress or the edit-picture panel is
        /// editing.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_editing) return;

            if (_editPicturePanel != null)
            {
                if (_editPicturePanel.IsEditing)
                {
                    return;
                }
            }

            base.HandlePrevious();
        }

        /// <summary>
        /// Returns false without starting over under the same editing conditions that block the
        /// other navigation handlers.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_editing) return false;

            if (_editPicturePanel != null)
            {
                if (_editPicturePanel.IsEditing)
                {
                    return false;
                }
            }

            return base.HandleStartOver();
        }
        #endregion

        /// <summary>
        /// Changing the picture source leaves the form first and then hands control to the
        /// controller's device change. It is blocked while editing.
        /// </summary>
        private void newSourceButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;

            if (_editPicturePanel != null)
            {
                if (_editPicturePanel.IsEditing)
                {
                    return;
                }
            }

            LeavingForm();
            this.MyController.ChangeDevice();
        }

        /// <summary>
        /// _isChangingProduct blocks re-entry while the switch runs. When the product move fails,
        /// the flag is cleared and nothing else changes.
        /// </summary>
        private void previousProductButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_textOptionsPanel != null) return;
            if (_isChangingProduct) return;

            _isChangingProduct = true;

            int currentLayoutIndex = MyController.CurrentLayoutIndex;
            if (!MyController.PreviousProduct())
            {
                _isChangingProduct = false;
                return;
            }
            // A different layout index marks a layout change, so the next render keeps the editor
            // hidden until it is rebuilt.
            if (currentLayoutIndex != MyController.CurrentLayoutIndex)
            {
                _isChangingLayout = true;
            }

            // Nulling the composite makes the next render fetch the new product's composite.
            // RenderPreview is posted, so it runs after this handler returns.
            LayeredComposite = null;
            BeginInvoke(new MethodInvoker(RenderPreview));
            _isChangingProduct = false;
        }

        /// <summary>
        /// Same sequence as the previous-product handler, moving forward through the products.
        /// </summary>
        private void nextProductButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_textOptionsPanel != null) return;
            if (_isChangingProduct) return;

            _isChangingProduct = true;

            int currentLayoutIndex = MyController.CurrentLayoutIndex;
            if (!MyController.NextProduct())
            {
                _isChangingProduct = false;
                return;
            }
            if (currentLayoutIndex != MyController.CurrentLayoutIndex)
            {
                _isChangingLayout = true;
            }

            LayeredComposite = null;
            BeginInvoke(new MethodInvoker(RenderPreview));
            _isChangingProduct = false;
        }



        #region SocialPrint IMA Specific
        /// <summary>
        /// Replaces any existing editor with a new, fully configured ImaCompositionEditor. The new
        /// editor gets fixed placement, drop-shadow, limit, hit-test and cursor defaults and its
        /// event handlers. It starts hidden.
        /// </summary>
        private void initViewer()
        {
            if (previewComposition != null)
            {
                this.previewComposition.Dispose();
                this.previewComposition = null;
            }
            this.previewComposition = new ImaCompositionEditor();

            // The editor stays hidden until MyController_PagePreviewReady shows it after the first
            // rebuild.
            this.previewComposition.Visible = false;
            this.previewComposition.MouseMode = ImaCompositionEditor.EditMode.LayerMove;

            this.previewComposition.Location = new System.Drawing.Point(151, 95);
            this.previewComposition.Size = new System.Drawing.Size(408, 408);
            this.previewComposition.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.TR | ImaCompositionEditor.LayerCorners.TL | ImaCompositionEditor.LayerCorners.BR | ImaCompositionEditor.LayerCorners.BL;
            this.previewComposition.BackColor = System.Drawing.Color.White;
            this.previewComposition.DefaultDropShadowAngle = 135F;
            this.previewComposition.DefaultDropShadowBlurWidth = ((float)(0.01));
            this.previewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.previewComposition.DefaultDropShadowOffset = ((float)(0.01));
            this.previewComposition.DefaultDropShadowOpacity = ((float)(0.5));
            this.previewComposition.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.CenterContainRoi;
            this.previewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.PerformScaleRotate;
            this.previewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.RelativeToShortSide;
            this.previewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.PreserveLayerAspect;
            this.previewComposition.DefaultSolidMarginCropBias = ((float)(.2));
            this.previewComposition.DefaultSolidMarginWidth = ((float)(0.005));
            this.previewComposition.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
            this.previewComposition.ForeColor = System.Drawing.Color.White;
            this.previewComposition.HighlightWidth = 3.0F;
            this.previewComposition.HilightColor = System.Drawing.Color.Red;
            this.previewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.OpaqueArea;
            this.previewComposition.MinimumContentRoiWH = 0.3F;
            this.previewComposition.MinimumLayerRoiWH = 0.3F;
            this.previewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.None;
            this.previewComposition.MouseWheelRotateSnaps = false;
            this.previewComposition.Name = "previewComposition";
            this.previewComposition.RoiPanFactor = 0.05f;
            this.previewComposition.RotateSnapDegrees = 0F;
            this.previewComposition.SetCursor(ImaCompositionEditor.MouseCursorContext.Cursor_Hover, System.Windows.Forms.Cursors.Hand);
            this.previewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Visible;
            this.previewComposition.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.SelectNone;
            this.previewComposition.SizeHandleDimension = 25;
            this.previewComposition.TabIndex = 90;
            this.previewComposition.Text = "previewComposition";
            this.previewComposition.ZoomFactor = 1.05f;

            // The handlers are attached to this new instance only. The previous editor was
            // disposed above.
            previewComposition.LayerChanged +=new ImaCompositionEditor.LayerChangedEvent(previewComposition_LayerChanged);
            previewComposition.MouseUp += new MouseEventHandler(imaViewer_MouseUp);
            previewComposition.MouseDown += new MouseEventHandler(imaViewer_MouseDown);
            this.Controls.Add(previewComposition);
            // In Windows Forms, child index 0 is the front of the z-order, so the editor is drawn
            // above the other controls.
            this.Controls.SetChildIndex(previewComposition, 0);
        }
        #endregion

        #region Gui events

        /// <summary>
        /// A touched thumbnail is ignored while editing, while the text options panel exists, while
        /// rendering, without a current product, or while layout1 is hidden. A selectable non-video
        /// cell places its picture on the page. Any other cell toggles its expanded state.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_textOptionsPanel != null) return;
            if (_rendering) return;

            if (this.MyController.CurrentProduct == null)
            {
                return;
            }

            if (!layout1.Visible)
            {
                return;
            }

            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell == null)
            {
                return;
            }

            if (!cell.VideoMode && cell.Selectable)
            {
                CollapseAllCells(cell);
                int imageIndex = GetImageIndex(sender);

                // Filling an empty hole sets the cell's quantity to 1 and forces an immediate
                // repaint of the form and its children before the image is selected and added to
                // the page.
                if (MyController.ActiveImageHoleEmpty)
                {
                    cell.Quantity = 1;
                    this.Invalidate(true);
                    this.Update();

                    this.MyController.ImageSelected(cell.CellIndex);
                    AddNewPictureToPageLargePreview(imageIndex, _dropPosition);

                    UpdateThumbnailSelectedStatus();
                }
                else
                {
                    // When the first layer is selected, the photo in the active hole is deleted
                    // before the new picture is added, which replaces the photo.
                    if (previewComposition.SelectedLayerIndex == 0)
                        MyController.DeletePictureFromPage(MyController.ActiveImageHole, true);

                    this.MyController.ImageSelected(cell.CellIndex);
                    AddNewPictureToPageLargePreview(imageIndex, _dropPosition);

                    UpdateThumbnailSelectedStatus();

                    this.Invalidate(true);
                    this.Update();

                    // The hole is read after the new picture was added. If it is still empty, the
                    // code treats the selection as failed, reassigns that hole and returns.
                    int hole = MyController.ActiveImageHole;
                    if (MyController.ActiveImageHoleEmpty && !_editing)
                    {
                        //We have just selected an image for the current hole, and it failed.
                        //Select the previously selected image, and exit out
                        MyController.ActiveImageHole = hole;

                        return;
                    }
                }
            }
            else
            {
                // Expanding a cell first collapses all the others. Touching an already expanded
                // cell collapses every cell.
                if (!cell.Expanded)
                {
                    CollapseAllCells(cell);
                    cell.Expanded = true;
                }
                else
                {
                    CollapseAllCells(null);
                }
            }
        }

        /// <summary>
        /// Clears Expanded on every non-null, visible cell, including the one passed in. Callers
        /// that want a cell open set it again afterwards.
        /// </summary>
        protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            int count = _imageCells.Length;

            for (int i = 0; i < count; i++)
            {
                if (_imageCells[i] != null && _imageCells[i].Visible)
                {
                    _imageCells[i].Expanded = false;
                }
            }
        }

        /// <summary>
        /// Passes the touched cell's index to MyController3. Senders that are not
        /// IBatchSelectionImageCell3 are ignored.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell != null)
            {
                MyController3.ExtractVideoThumbnailClicked(cell.CellIndex);
            }
        }

        /// <summary>
        /// With an empty active hole the user is asked to fill it. Otherwise the first layer and
        /// hole 0 are selected before the edit panel is shown.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (MyController.ActiveImageHoleEmpty)
            {
                ShowFillHolesDialog();
            }
            else
            {

                if (previewComposition.SelectedLayerIndex != 0)
                {
                    previewComposition.SelectedLayerIndex = 0;
                    MyController.ActiveImageHole = 0;
                }

                // only create it once then use the same page panel for the life of this form
                if (_editPicturePanel == null)
                {
                    ArrayList choices = new ArrayList(_buttonArray.Length);
                    foreach (string choice in _buttonArray)
                    {
                        choices.Add(choice);
                    }

                    _editPicturePanel = new FormEditPicturePanel(this, choices);
                }

                ShowEditPanel();
            }
        }

        /// <summary>
        /// Creates ImageCellCount cells and adds each one to the form. Each cell is placed at child
        /// index 1, directly behind whatever control holds index 0 at that moment.
        /// </summary>
        private IBatchSelectionImageCell3[] CreateImageCells()
        {
            IBatchSelectionImageCell3[] spca = new IBatchSelectionImageCell3[ImageCellCount];
            for (int index = 0; index < ImageCellCount; index++)
            {
                spca[index] = CreateImageCell(index);
                Controls.Add((Control)spca[index]);
                Controls.SetChildIndex((Control)spca[index], 1);
            }
            return spca;
        }
        #endregion
    }
}
