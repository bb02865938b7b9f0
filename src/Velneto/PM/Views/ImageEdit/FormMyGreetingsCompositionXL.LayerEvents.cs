/*
 * Handles layer changes reported by the composition editor on the greeting-card composition form.
 * Each change mode updates the selected layer model, the controller state or LayeredComposite, and
 * the whole composite is then written back into Editor while _renderLock is held. The file also
 * builds the kiosk message dialogs used here. It creates and tears down the floating edit panels,
 * saving their state in the controller so ShowAnyPanels can restore them. Per-hole "please wait"
 * labels blink on a shared 500 ms timer. Controller callbacks are moved onto the UI thread, and
 * most paths queue RenderPreview with BeginInvoke so rendering runs after the current event has
 * finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormMyGreetingsCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2,
        IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel,
        ITextEditPanel, IEditPicturePanel
    {
        #region UI Event handlers

        /// <summary>
        /// Routes one editor change for layer layerIndex, whose tag is the layer's model object.
        /// Only background image, text and floating image layers are handled. For those, the
        /// mode-specific step runs first and LayeredComposite is then written back into Editor.
        /// val1 and val2 depend on the mode: a position for LButtonDown, an angle for Rotate, a
        /// scale factor for ZoomIn, and an image hole index in val1 for LayersReordered.
        /// anyButtonClick also calls this with FrameMove and PictureMove, which match no case and
        /// so only trigger the write-back.
        /// </summary>
        private void pagePreviewComposition_LayerChanged(int layerIndex, object tag,
            ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {

            // The cast sits outside the try, so a tag that is not an IEditableLayer throws
            // InvalidCastException to the caller instead of reaching the logging catch below.
            // LayeredObject is replaced even for layer types the check below ignores.
            LayeredObject = (IEditableLayer)tag;

            try
            {
                if (LayeredObject is ILayeredBackgroundImage || LayeredObject is ILayeredText ||
                    LayeredObject is FloatingImageLayer)
                {
                    switch (whatChanged)
                    {
                        case ImaCompositionEditor.LayerChangeMode.LButtonUp:
                            // A release on page 0 of a card, or on page 2 when the composite holds
                            // no layered objects, leaves this form for the add-text view. The misc
                            // text label is hidden and LeavingForm runs before the navigation.
                            if ((MyController.CardClass == MGCHelper.CardClass.Card
                                && MyController.CurrentPage == 0)
                                || (LayeredComposite.LayeredObjectCount == 0
                                && MyController.CurrentPage == 2))
                            {
                                transparentLabelMiscText.Hide();
                                LeavingForm();
                                MyController.NavigateAddText();
                            }
                            else if (MyController.CurrentPage == 1
                                && MyController.GetNumberOfPicturesOnCurrentPage() == 0 &&
                                LayeredComposite.LayeredObjectCount == 0)
                            {
                                // On page 1, when the page has no pictures and the composite no
                                // layered objects, a layer with a null ClientObj gets the
                                // photo-or-text choice dialog instead of being selected.
                                ILayeredObject ilo = (ILayeredObject)tag;
                                if (ilo.ClientObj == null) //This should only be true if it's the PhotoPosition_1 layer
                                {
                                    // Clearing CurrentLayer first means no layer counts as
                                    // selected while the user chooses between photo and text.
                                    MyController.CurrentLayer = -1;
                                    ShowAddPictureTextDialog();
                                    //We want the layer to be added before we update anything
                                    BeginInvoke(new MethodInvoker(RenderPreview));
                                }
                            }

                            else
                            {
                                // Any other release selects the clicked layer. For a text layer,
                                // the controller also takes the layer's color, font name and
                                // justification, so its current text settings match the selected
                                // layer.
                                MyController.CurrentLayer = layerIndex;
                                if (LayeredObject is ILayeredText)
                                {
                                    MyController.CurrentColor =
                                        ((IBaseLayeredText)LayeredObject).TextColor;
                                    MyController.CurrentFont =
                                        ((IBaseLayeredText)LayeredObject).TextFontName;
                                    MyController.Justification2 =
                                        ((IBaseLayeredText)LayeredObject).TextJustification;
                                }
                            }

                            // Runs after all three branches above, including after
                            // NavigateAddText.
                            UpdateControls(whatChanged);
                            break;

                        // A button-down on a layer's click target deletes it, except for the
                        // background at index 0. Only text layers are removed from the data: the
                        // layer's NodeInfo is taken out of the current page's _nodes, and the
                        // matching object is taken out of LayeredComposite. Other layers still get
                        // the control update, the deselection and the re-render, but they stay in
                        // the data.
                        case ImaCompositionEditor.LayerChangeMode.LayerClick_ButtonDown:

                            if (layerIndex != 0) //Don't let the user delete the background
                            {
                                if (LayeredObject is ILayeredText)
                                {
                                    ILayeredObject temp = (ILayeredObject)tag;
                                    MGCHelper.NodeInfo temp2 = temp.ClientObj as MGCHelper.NodeInfo;
                                    ((CreativePageInfo)currentEditor.Tag)._nodes.Remove(temp2);

                                    // Editor indices count image layers, while LayeredComposite
                                    // indexes only its layered objects, so every background and
                                    // floating image layer in the editor is counted and
                                    // subtracted. Example: editor layers are background 0,
                                    // floating image 1, text 2 and text 3; deleting layer 3 counts
                                    // 2 image layers and removes composite entry 1. The result
                                    // matches the composite position only while every image layer
                                    // sits below the text layers in editor order.
                                    int adjustedIndex = 0;

                                    for (int i = 0; i < currentEditor.LayerCount; i++)
                                    {
                                        IEditableLayer temp3 = (IEditableLayer)currentEditor.GetLayerTag(i);
                                        if (temp3 is ILayeredBackgroundImage || temp3 is FloatingImageLayer)
                                        {
                                            adjustedIndex += 1;
                                        }
                                    }

                                    LayeredComposite.RemoveLayeredObject(layerIndex - adjustedIndex);
                                }
                                UpdateControls(whatChanged);
                                MyController.CurrentLayer = -1;
                                // The re-render is queued, so it runs after this handler,
                                // including the composite write-back below, has finished.
                                BeginInvoke(new MethodInvoker(RenderPreview));
                            }
                            break;

                        // val1 and val2 are the new layer position, stored on the model before the
                        // controls are refreshed.
                        case ImaCompositionEditor.LayerChangeMode.LButtonDown:
                            LayeredObject.XLocation = val1;
                            LayeredObject.YLocation = val2;
                            UpdateControls(whatChanged);
                            break;
                        // val1 is the new rotation angle; only the model is updated here.
                        case ImaCompositionEditor.LayerChangeMode.Rotate:
                            LayeredObject.RotationAngle = val1;
                            break;
                        // val1 is the new scale factor. A text layer is re-rendered at the
                        // editor's long-side size and its editor image is replaced, anchored by
                        // justification value: 1 keeps the left edge, 2 keeps the right edge, and
                        // 3 uses SetLayerImage's default anchor. Any other value leaves the old
                        // image in place.
                        case ImaCompositionEditor.LayerChangeMode.ZoomIn:
                            LayeredObject.ScaleFactor = val1;
                            if (LayeredObject is ILayeredText)
                            {
                                Image buildImg = LayeredObject.GetImageForEditor(currentEditor.LongSideSize);
                                var lo = (ILayeredText)LayeredObject;
                                if (lo.TextJustification.Value == 3)
                                {
                                    currentEditor.SetLayerImage(layerIndex, buildImg, true);
                                }
                                else if (lo.TextJustification.Value == 1)
                                {
                                    currentEditor.SetLayerImage(layerIndex, buildImg, true,
                                        ImaCompositionEditor.LayerAnchorPoint.Left);
                                }
                                else if (lo.TextJustification.Value == 2)
                                {
                                    currentEditor.SetLayerImage(layerIndex, buildImg, true,
                                        ImaCompositionEditor.LayerAnchorPoint.Right);
                                }
                            }
                            break;
                        // Both frame-rectangle modes copy the editor's layer ROI into the model.
                        // The edit panel's buttons are refreshed because this form's move and zoom
                        // enable properties read pan and zoom limits that change with the ROI.
                        case ImaCompositionEditor.LayerChangeMode.CropRectChange:
                        case ImaCompositionEditor.LayerChangeMode.FlatRectChange:
                            LayeredObject.Roi = new Roi(currentEditor.GetLayerRoi(layerIndex));
                           
                            if (_editPicturePanel != null)
                            {
                                _editPicturePanel.UpdateButtons();
                            }
                            break;
                        // The content-rectangle modes change the crop inside an image hole rather
                        // than the layer frame. GetLayerContentRoi also reports, through
                        // imageHole, which hole the layer shows, and the ROI is stored on that
                        // hole's image data in the product. Nothing is stored when Editor is not a
                        // ProductInfo, or when the hole's item does not supply image data.
                        case ImaCompositionEditor.LayerChangeMode.FlatContentRectChange:
                        case ImaCompositionEditor.LayerChangeMode.CropContentRectChange:

                           //Update Backing Data
                           if (Editor is ProductInfo)
                           {
                               int imageHole = 0;
                               Roi editorROICrop = new Roi(currentEditor.GetLayerContentRoi(layerIndex,ref imageHole));

                               if (((ProductInfo)Editor)[imageHole] is IImageDataSupplier)
                               {
                                   ((IImageDataSupplier)((ProductInfo)Editor)[imageHole]).RegionOfInterest = editorROICrop;

                                   if (_editPicturePanel != null)
                                   {
                                       _editPicturePanel.UpdateButtons();
                                   } 
                               }
                           }
                           break;
                        // val1 is the image hole to make active. Visual synchronization is
                        // suspended and _addingPictureInProgress is set, which makes
                        // AddNewPictureToPageLargePreview refuse new pictures until the flag is
                        // cleared. The empty-hole auto-select flag follows whether the new active
                        // hole is empty, and the preview is then re-rendered.
                        case ImaCompositionEditor.LayerChangeMode.LayersReordered:
                            currentEditor.SuspendVisualSynchronization();
                            _addingPictureInProgress = true;
                            MyController.ActiveImageHole = (int)val1;
                            if (MyController.ActiveImageHoleEmpty)
                            {
                                _autoSelectEmptyImageHole = true;
                            }
                            else
                            {
                                _autoSelectEmptyImageHole = false;
                            }
                            BeginInvoke(new MethodInvoker(RenderPreview));
                            break;
                    }
                    // The write-back runs for every handled layer type, including modes that have
                    // no case above. It holds _renderLock, the same lock
                    // AddNewPictureToPageLargePreview takes, so these two sections cannot overlap.
                    // lockTaken makes sure Monitor.Exit runs only when Enter actually took the
                    // lock.
                    bool lockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(_renderLock, ref lockTaken);                      
                        // The helper is cast with as, so a different return type gives null. The
                        // next line then throws into the catch, after the finally has released the
                        // lock.
                        var helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                        helper.LayeredComposite = LayeredComposite;
                        Editor.EndEdit(true);
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            System.Threading.Monitor.Exit(_renderLock);
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the write-back, ends an edit still open on
                // Editor with false and clears _addingPictureInProgress so pictures can be added
                // again. The exception is then logged and not rethrown.
                if ((Editor != null) && ((Editor.CurrentEdit != null) && (Editor.CurrentEdit.Length > 0)))
                {
                    Editor.EndEdit(false);
                }
                _addingPictureInProgress = false;
                _logger.LogErr("Exception thrown in pagePreviewComposition_LayerChanged {0}", ex.ToString());
            }
        }

       

        /// <summary>
        /// Any mouse button release refreshes the controls the same way as an LButtonDown change.
        /// </summary>
        void pagePreviewComposition_MouseUp(object sender, MouseEventArgs e)
        {
            UpdateControls(ImaCompositionEditor.LayerChangeMode.LButtonDown);
        }

        /// <summary>
        /// A press on the preview hides the floating text-edit button if it is showing.
        /// </summary>
        void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
        {
            if (imageButtonTextEdit.Visible)
            {
                imageButtonTextEdit.Hide();
            }
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Modal one-button notice; the single button and label keys pair up, and ShowDialog blocks
        /// until the dialog closes.
        /// </summary>
        private void ShowPhotosNeededDialog()
        {
            var dialog = new KioskMessageBoxXL();
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "MyGreetings.PhotosNeeded";
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Offers photo, text or cancel. ButtonPressed is the zero-based position in the
        /// comma-separated key lists, so 0 runs yourPicture, 1 runs yourText and 2 returns. Any
        /// other value does nothing.
        /// </summary>
        private void ShowAddPictureTextDialog()
        {
            var dialog = new KioskMessageBoxXL();
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.ButtonDatabaseKeys = "FormOmOrderDetails.ChangeQty,FormBorderComposition.AddText,Dialog.Button.Cancel";
            dialog.LabelDatabaseKeys = "MyGreetings.YourPhoto,MyGreetings.YourText,Common.Cancel";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "MyGreetings.PlaceHolderMessage";
            dialog.Owner = this;
            dialog.ShowDialog();

            if (dialog.ButtonPressed == 2) //<--Cancel
            {
                return;
            }
            if (dialog.ButtonPressed == 1) //<--AddText
            {
                yourText();
            }
            if (dialog.ButtonPressed == 0) //<--AddPicture
            {
                yourPicture();
            }

        }

        /// <summary>
        /// Same one-button notice as ShowPhotosNeededDialog, with a different message key.
        /// </summary>
        private void ShowWritableTextNeededDialog()
        {
            var dialog = new KioskMessageBoxXL();
            dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
            dialog.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "MyGreetings.WritableTextNeeded";
            dialog.Owner = this;
            dialog.ShowDialog();
        }
        #endregion

        #region Panels
        /// <summary>
        /// Rebuilds the floating panels from the state DisposeEditPanels saved in the controller.
        /// An EditPicturePanelPage of 0 or more shows the edit panel on that page, creating it if
        /// needed, and switches the editor to MouseDragAll until editPanelClosed restores
        /// MoveLayer. The more-pictures panel is created once and then reused, because the default
        /// DisposeEditPanels only hides it.
        /// </summary>
        private void ShowAnyPanels()
        {
            if (MyController.EditPicturePanelPage >= 0)
            {
                if (_editPicturePanel == null)
                {
                    _editPicturePanel = new FormEditPicturePanelXL(this);

                }
                currentEditor.MouseMode = ImaCompositionEditor.EditMode.MouseDragAll;
                _editPicturePanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
                _editPicturePanel.Owner = this;
                _editPicturePanel.UpdateButtons();
                _editPicturePanel.Location = new Point(1480, 89);
                _editPicturePanel.Show();
            }

            if (MyController.MorePicturesPanelVisible)
            {
                if (_morePicturesPanel == null)
                {
                    // The panel's starting image is half the last InitialDisplayImageIndex by
                    // integer division, so 7 gives 3; the index is then reset to 0.
                    int tempimage = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, tempimage);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                    // Both panels open at this same fixed position.
                    _morePicturesPanel.Location = new Point(1480, 89);
                }
                _morePicturesPanel.Show();

                MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";

            }
        }

        /// <summary>
        /// Keeps the more-pictures panel alive, only hidden.
        /// </summary>
        private void DisposeEditPanels()
        {
            DisposeEditPanels(false);
        }

        /// <summary>
        /// Saves each panel's state into the controller for ShowAnyPanels, then tears the panels
        /// down. The edit panel's current page is saved when the panel is visible, otherwise -1,
        /// and the panel is always disposed. The more-pictures panel's visibility is saved and the
        /// panel is hidden, and it is disposed only when disposeEverything is true. The text
        /// option, color, position, font and alignment panels are disposed with nothing saved.
        /// </summary>
        private void DisposeEditPanels(bool disposeEverything)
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

            if (_morePicturesPanel != null)
            {
                if (_morePicturesPanel.Visible)
                {
                    MyController.MorePicturesPanelVisible = true;
                }
                else
                {
                    MyController.MorePicturesPanelVisible = false;
                }

                _morePicturesPanel.Hide();
                if (disposeEverything)
                {
                    _morePicturesPanel.Dispose();
                    _morePicturesPanel = null;
                }
            }

            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.Hide();
                _textOptionsPanel.Dispose();
                _textOptionsPanel = null;
            }

            if (_colorPanel != null)
            {
                _colorPanel.Hide();
                _colorPanel.Dispose();
                _colorPanel = null;
            }

            if (_positionPanel != null)
            {
                _positionPanel.Hide();
                _positionPanel.Dispose();
                _positionPanel = null;
            }

            if (_fontPanel != null)
            {
                _fontPanel.Hide();
                _fontPanel.Dispose();
                _fontPanel = null;
            }

            if (_alignmentPanel != null)
            {
                _alignmentPanel.Hide();
                _alignmentPanel.Dispose();
                _alignmentPanel = null;
            }
        }

        #endregion

        #region Please Wait

        /// <summary>
        /// Lays label i over image hole i. The hole rectangle is in editor coordinates and is
        /// shifted by the editor's location, so a hole at (20, 30) in an editor placed at (100, 50)
        /// puts the label at (120, 80). g is used only to measure the text. If the text is wider
        /// than the label, the font category drops to ButtonTinyText, and nothing here switches it
        /// back.
        /// </summary>
        void PositionPleaseWaitLabel(Graphics g, int i)
        {
            Rectangle rect = MyController.GetHoleRectangle(i);
            rect.X += currentEditor.Location.X;
            rect.Y += currentEditor.Location.Y;

            _imageHolePleaseWaitLabels[i].Location = new Point(rect.X, rect.Y);
            _imageHolePleaseWaitLabels[i].Size = new Size(rect.Width, rect.Height);

            //There are times where the text is too long for the label so we need to choose a smaller size font.
            string text = _imageHolePleaseWaitLabels[i].TextLoaded;
            if (g.MeasureString(text, _imageHolePleaseWaitLabels[i].TextFont).Width >
                _imageHolePleaseWaitLabels[i].Width)
            {
                _imageHolePleaseWaitLabels[i].FontCategory = TextCategory.ButtonTinyText;
            }
        }

        /// <summary>
        /// Shows the hole's label at once, with Update forcing an immediate paint, then registers
        /// the index under the list lock so the flash timer toggles it. Adding an index twice
        /// leaves a duplicate entry, which has no visible effect because each tick gives every
        /// entry the same value.
        /// </summary>
        void ActivateImageHolePleaseWait(int imageHole)
        {
            _imageHolePleaseWaitLabels[imageHole].RefreshBackground();
            _imageHolePleaseWaitLabels[imageHole].Visible = true;
            _imageHolePleaseWaitLabels[imageHole].Update();
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Add(imageHole);
            }
        }

        /// <summary>
        /// Copies the list under the lock and loops over the copy, so the lock is not held while
        /// labels change and an Add from another thread cannot disturb the loop. One shared flag
        /// flips per tick, so all active labels blink together; at 500 ms per tick, a full on-off
        /// cycle takes 1 second. Null label slots are skipped.
        /// </summary>
        void ImageHolePleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            ArrayList temp;
            lock (_activePleaseWaitLabels)
            {
                temp = (ArrayList)_activePleaseWaitLabels.Clone();
            }

            _imageHolePleaseWaitVisible = !_imageHolePleaseWaitVisible;
            foreach (int index in temp)
            {
                if (_imageHolePleaseWaitLabels[index] != null)
                {
                    _imageHolePleaseWaitLabels[index].Visible = _imageHolePleaseWaitVisible;
                }
            }
        }

        /// <summary>
        /// Creates the flash timer on first read and enables it there, so reading the property
        /// starts the blinking. Setting null stops, unhooks and disposes the timer; any non-null
        /// value is ignored. Both accessors lock on the form instance.
        /// </summary>
        private Timer ImageHolePleaseWaitFlashTimer
        {
            get
            {
                lock (this)
                {
                    if (_imageHolePleaseWaitFlashTimer == null)
                    {
                        _imageHolePleaseWaitFlashTimer = new Timer();
                        _imageHolePleaseWaitFlashTimer.Interval = 500;
                        _imageHolePleaseWaitFlashTimer.Tick +=
                            ImageHolePleaseWaitFlashTimer_Tick;
                        _imageHolePleaseWaitFlashTimer.Enabled = true;
                    }
                    return _imageHolePleaseWaitFlashTimer;
                }
            }

            set
            {
                lock (this)
                {
                    if (value == null && _imageHolePleaseWaitFlashTimer != null)
                    {
                        _imageHolePleaseWaitFlashTimer.Stop();
                        _imageHolePleaseWaitFlashTimer.Tick -=
                            ImageHolePleaseWaitFlashTimer_Tick;
                        _imageHolePleaseWaitFlashTimer.Dispose();
                        _imageHolePleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        #endregion

        #region Delegate Handlers

        /// <summary>
        /// Controller callback for a rendered writable image; it does nothing once the form is no
        /// longer active. From another thread it re-posts itself to the UI thread and returns. On
        /// the UI thread it still queues RenderPreview with BeginInvoke, so rendering runs after
        /// the current message. Exceptions are only logged as warnings.
        /// </summary>
        private void MyController_WritableImageRendered()
        {
            _logger.LogInfo("MyController_WritableImageRendered called");
            try
            {
                if (!_formActive)
                {
                    return;
                }
                if (InvokeRequired)
                {
                    BeginInvoke(new FormMyGreetingsComposition.CreativesLoadedHandler(MyController_WritableImageRendered));
                    return;
                }
                 BeginInvoke(new MethodInvoker(RenderPreview));
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Exception caught in MyController_WritableImageRendered.\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Controller callback after creatives load, moved to the UI thread the same way. A null
        /// CurrentCreative is thrown so the catch handles it like any other failure. The catch puts
        /// the form into its failure state: the view is no longer busy, the please-wait timer is
        /// cleared, page and edit buttons are disabled, the editor and please-wait label are
        /// hidden, and the could-not-display message is shown.
        /// </summary>
        private void MyController_CreativesLoaded()
        {
            _logger.LogInfo("MyController_CreativesLoaded - Entering");
            try
            {
                if (!_formActive)
                {
                    return;
                }
                if (InvokeRequired)
                {
                    BeginInvoke(new FormMyGreetingsComposition.CreativesLoadedHandler(MyController_CreativesLoaded));
                    return;
                }
                if (MyController.CurrentCreative != null)
                {
                    BeginInvoke(new MethodInvoker(RenderPreview));
                }
                else
                {
                    throw new Exception("Current creative is null. Creative Category Path: " + MyController.DisplayCreativeCategoryPath);
                }
            }
            catch (Exception ex)
            {
                ViewBusy = false;
                PleaseWaitFlashTimer = null;
                EnableAllPageSelectionButtons(false);
                imageButtonEditPhoto.Enabled = false;
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonTextEdit.Hide();
                currentEditor.Hide();
                transparentLabelPleaseWait.Hide();
                transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";
                transparentLabelMiscText.Show();

                _logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + ex.ToString());
            }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Reads the selected layer's scale factor through GetLayerInfo, ignoring the other values
        /// it returns, and reports whether the scale is still above minScale. A scale equal to
        /// minScale already counts as unable to shrink.
        /// </summary>
        private bool CanShrinkSelectedLayer()
        {
            //Look to see if we can shrink the image any more

            int i = currentEditor.SelectedLayerIndex;
            object tag = null;
            double posX = 0, posY = 0;
            double scaleFactor = 0, rotation = 0;
            currentEditor.GetLayerInfo(i, ref tag, ref posX, ref posY, ref scaleFactor, ref rotation);
            if (scaleFactor <= minScale)
                return false;
            else
                return true;
        }


        #endregion private methods

    }
}
