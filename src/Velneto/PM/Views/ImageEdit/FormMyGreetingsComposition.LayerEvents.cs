/*
 * Handles events from the composition editor on the greeting-card page, plus the dialogs, side
 * panels and flashing please-wait labels that follow from them. The layer-change handler casts the
 * layer tag and applies the change to the layered object, the controller or the editor. It then
 * writes the layered composite back into the edit session under a lock. Controller callbacks
 * switch to the UI thread and queue RenderPreview through BeginInvoke. Panel visibility and page
 * are saved into the controller when panels are torn down, so ShowAnyPanels can restore them
 * later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;

using System.Threading;
using Velneto.PM.Views.SelectionViews;
using Timer = System.Windows.Forms.Timer;

using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;

using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;

using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormMyGreetingsComposition : KpkFormBase, IKioskViewTransition, IKioskViewTransition2,
                                              IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings,IDragWindowTarget,
                                              IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {
        /// <summary>
        /// The editor calls this for each layer change. What val1 and val2 mean depends on
        /// whatChanged: X and Y for location, the angle or scale in val1, or an image hole index in
        /// val1 for DownArrowPressed. Location and ROI modes are unused.
        /// </summary>
        private void pagePreviewComposition_LayerChanged(int layerIndex,
            object tag, ImaCompositionEditor.LayerChangeMode whatChanged,
            double val1, double val2)
        {
            LayeredObject = (IEditableLayer)tag;
            try
            {
                // Only background, text and floating image layers are handled. For any other tag,
                // the switch and the composite write-back below are both skipped.
                if (LayeredObject is ILayeredBackgroundImage || LayeredObject is ILayeredText || LayeredObject is FloatingImageLayer)
                {
                    switch (whatChanged)
                    {
                        case ImaCompositionEditor.LayerChangeMode.FinishedModifyingLayer:
                            {
                                // On page 0 of a writable card, or on page 2 with no layered
                                // objects at all, finishing a modification leaves this form for
                                // add-text navigation. The misc text label is hidden first so it
                                // is not left showing.
                                if ((MyController.CardClass == MGCHelper.CardClass.Writable && MyController.CurrentPage == 0)
                                        || (LayeredComposite.LayeredObjectCount == 0 && MyController.CurrentPage == 2))//Message when there are no layers at all
                                {
                                    transparentLabelMiscText.Hide();
                                    LeavingForm();
                                    MyController.NavigateAddText();
                                }
                                else if (MyController.CurrentPage == 1 && MyController.GetNumberOfPicturesOnCurrentPage() == 0 &&
                                        LayeredComposite.LayeredObjectCount == 0)
                                {
                                    // On page 1 with no pictures and no layered objects, a layer
                                    // whose ClientObj is null is a placeholder. The current layer
                                    // is cleared to -1, the user picks photo or text, and the
                                    // preview is re-rendered asynchronously.
                                    ILayeredObject obj = (ILayeredObject)tag;
                                    if (obj.ClientObj == null)
                                    {
                                        MyController.CurrentLayer = -1;
                                        ShowAddPictureTextDialog();
                                        BeginInvoke(new MethodInvoker(RenderPreview));
                                    }
                                }
                                else
                                {
                                    // In the normal case the touched layer becomes current.
                                    MyController.CurrentLayer = layerIndex;

                                    if (LayeredObject is ILayeredText)
                                    {
                                        // For text layers, the colour, font and justification are
                                        // copied into the controller so the text controls show the
                                        // settings of the selected layer.
                                        MyController.CurrentColor = ((ILayeredText)LayeredObject).TextColor;
                                        MyController.CurrentFont = ((ILayeredText)LayeredObject).TextFontName;
                                        MyController.Justification2 = ((ILayeredText)LayeredObject).TextJustification;

                                    }
                                }
                                // Reached by all three branches above, including the one that
                                // navigates away.
                                UpdateControls(whatChanged);
                                break;
                            }   
                        // Layer index 0 is ignored. For text layers, the node is removed from the
                        // page's node list and from the layered composite.
                        case ImaCompositionEditor.LayerChangeMode.DeleteButtonPressed:
                            {
                                // Don't do anything if index is zero
                                if (layerIndex != 0)
                                {
                                    if (LayeredObject is ILayeredText)
                                    {
                                        ILayeredObject o = (ILayeredObject)tag;
                                        MGCHelper.NodeInfo n = o.ClientObj as MGCHelper.NodeInfo;
                                        ((CreativePageInfo)currentEditor.Tag)._nodes.Remove(n); 
                                        // The editor's layer list includes background and floating
                                        // image layers, but the composite does not, so the editor
                                        // index is shifted down by how many such layers exist.
                                        // Example: editor layers [background, floating, text,
                                        // text]; deleting layerIndex 3 counts 2 and removes
                                        // composite index 1.
                                        int lastSpecial = 0;
                                        // Search through the current layers to see if 
                                        // there are any of the special layers
                                        for (int i = 0; i < currentEditor.LayerCount; i++)
                                        {
                                            IEditableLayer editableLayer = (IEditableLayer)currentEditor.GetLayerTag(i);
                                            if (editableLayer is ILayeredBackgroundImage || editableLayer is FloatingImageLayer)
                                            {
                                                lastSpecial++;
                                            }
                                        }

                                        // Remove the layered object of the composite
                                        LayeredComposite.RemoveLayeredObject(layerIndex - lastSpecial); //the layer composite index does not get the background layer
                                    }

                                    // Runs for any non-zero delete, text or not. The current layer
                                    // is then cleared and a re-render is queued.
                                    UpdateControls(whatChanged);
                                    MyController.CurrentLayer = -1;
                                    BeginInvoke(new MethodInvoker(RenderPreview));
                                }
                                break;
                            }
                        case ImaCompositionEditor.LayerChangeMode.XLocation_and_YLocation:
                            {
                                // The editor has already moved the layer visually; this stores the
                                // new position on the model object.
                                LayeredObject.XLocation = val1;
                                LayeredObject.YLocation = val2;
                                UpdateControls(whatChanged);
                                break;
                            }
                        case ImaCompositionEditor.LayerChangeMode.RotationAngle:
                            {
                                LayeredObject.RotationAngle = val1;
                                break;
                            }
                        case ImaCompositionEditor.LayerChangeMode.ScaleFactor:
                            {
                                // A text layer's image is re-rendered at the editor's long side
                                // size and put back anchored by its justification, so resizing
                                // keeps the aligned edge fixed. A justification value outside the
                                // three listed leaves the old image in place.
                                LayeredObject.ScaleFactor = val1;
                
                                if (LayeredObject is ILayeredText)
                                {
                                    Image layerImage = LayeredObject.GetImageForEditor((int)currentEditor.LongSideSize);
                                    ILayeredText text = (ILayeredText)LayeredObject; 
                                    if (text.TextJustification.Value == (int)LayeredText.TextJustificationValues.CENTERJUSTIFIED)
                                        currentEditor.SetLayerImage(layerIndex, layerImage, true);
                                    else if (text.TextJustification.Value == (int)LayeredText.TextJustificationValues.LEFTJUSTIFIED)
                                        currentEditor.SetLayerImage(layerIndex, layerImage, true, ImaCompositionEditor.LayerAnchorPoint.Left);
                                    else if (text.TextJustification.Value == (int)LayeredText.TextJustificationValues.RIGHTJUSTIFIED)
                                        currentEditor.SetLayerImage(layerIndex, layerImage, true, ImaCompositionEditor.LayerAnchorPoint.Right);
                                }                 
                                break;
                            }
                        
                        case ImaCompositionEditor.LayerChangeMode.XLocationLayerROI_and_YLocationLayerROI:
                        case ImaCompositionEditor.LayerChangeMode.LayerROI:
                        {
                            // Both ROI modes read the crop back from the editor for this layer
                            // rather than using val1 and val2. The picture panel, if open,
                            // refreshes its buttons to match.
                            LayeredObject.Roi = new Roi(currentEditor.GetLayerRoi(layerIndex)); 
                            
                            if (_editPicturePanel != null)
                                _editPicturePanel.UpdateButtons();
                            break;
                        }
                       case ImaCompositionEditor.LayerChangeMode.XLocationRendererROI_and_YLocationRendererROI:
                       case ImaCompositionEditor.LayerChangeMode.RendererROI:
                        {
                            // Applies only when Editor is a ProductInfo. GetLayerContentRoi
                            // returns through slotIndex which slot the layer shows, and the ROI is
                            // stored on the image in that slot, provided the slot is filled.
                            if (Editor is ProductInfo)
                            {
                                int slotIndex = 0;
                                Roi roi = new Roi(currentEditor.GetLayerContentRoi(layerIndex, ref slotIndex));
                                
                                // Set the ROI of the image in the slot of this layer
                                if (((ProductInfo)Editor)[slotIndex] != null)
                                {
                                    ((IImageDataSupplier)((ProductInfo)Editor)[slotIndex]).RegionOfInterest = roi;
                                    if (_editPicturePanel != null)
                                        _editPicturePanel.UpdateButtons();
                                }
                            }
                            break;
                        }
                    case ImaCompositionEditor.LayerChangeMode.DownArrowPressed:
                            {
                                // Visual sync is suspended and the adding-picture flag is set
                                // before the render is queued. val1 is truncated to an int and
                                // used as the active image hole.
                                currentEditor.SuspendVisualSynchronization();
                                _addingPictureInProgress = true;
                                MyController.ActiveImageHole = (int)val1;

                                // Records whether the chosen hole was empty, for later automatic
                                // selection of an empty hole.
                                if (MyController.ActiveImageHoleEmpty)
                                    _autoSelectEmptyImageHole = true;
                                else
                                    _autoSelectEmptyImageHole = false;

                                // Queued rather than called, so rendering runs after this handler
                                // returns.
                                BeginInvoke(new MethodInvoker(RenderPreview));
                                break;
                            }
                    }

                    // After any handled mode, the composite is pushed into a layered-composite
                    // edit and committed with EndEdit(true). The lock keeps this apart from other
                    // code that takes _renderLock.
                    lock (_renderLock)
                    {
                        LayeredCompositeHelper helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                        helper.LayeredComposite = LayeredComposite;
                        Editor.EndEdit(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // If a layer change fails partway, an edit still open on Editor is ended with
                // false so the session is not left mid-edit. The exception is logged and not
                // rethrown.
                if (Editor != null && Editor.CurrentEdit != null && Editor.CurrentEdit.Length > 0)
                    Editor.EndEdit(false);

                _addingPictureInProgress = true;
                _logger.LogErr("Exception thrown in pagePreviewComposition_LayerChanged {0}", ex.ToString());
            }            
        }
                
        private void pagePreviewComposition_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse is treated as a position change, so the controls refresh after a
            // drag.
            UpdateControls(ImaCompositionEditor.LayerChangeMode.XLocation_and_YLocation);
        }

        private void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
        {
            // The text edit button is hidden while the user presses on the preview.
            if (imageButtonTextEdit.Visible)
                imageButtonTextEdit.Hide();
        }

        private void ShowPhotosNeededDialog()
        {
            // A single-button modal message with one OK label. ShowDialog blocks until it closes,
            // and the result is not read.
            KioskMessageBox dlg = new KioskMessageBox();
            dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            dlg.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.AutoDismissButtonIndex = 0;
            dlg.AutoDismissSeconds = 0;
            dlg.MessageDatabaseKey = "MyGreetings.PhotosNeeded";
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void ShowAddPictureTextDialog()
        {
            KioskMessageBox dlg = new KioskMessageBox();
            dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            // The button and label key lists line up by position: index 0 runs yourPicture, index
            // 1 runs yourText, and index 2 does nothing.
            dlg.ButtonDatabaseKeys = "FormOmOrderDetails.ChangeQty,FormBorderComposition.AddText,Dialog.Button.Cancel";
            dlg.LabelDatabaseKeys = "MyGreetings.YourPhoto,MyGreetings.YourText,Common.Cancel";
            dlg.AutoDismissButtonIndex = 0;
            dlg.AutoDismissSeconds = 0;
            dlg.MessageDatabaseKey = "MyGreetings.PlaceHolderMessage";
            dlg.Owner = this;
            dlg.ShowDialog();
            if (dlg.ButtonPressed == 2) { }
            else if (dlg.ButtonPressed == 1)
            {
                yourText();
            }
            else if (dlg.ButtonPressed == 0)
            {
                yourPicture();
            }
        }

        private void ShowWritableTextNeededDialog()
        {
            KioskMessageBox dlg = new KioskMessageBox();
            dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            dlg.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.AutoDismissButtonIndex = 0;
            dlg.AutoDismissSeconds = 0;
            dlg.MessageDatabaseKey = "MyGreetings.WritableTextNeeded";
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void ShowAnyPanels()
        {
            // A page of 0 or more means the edit picture panel should show on that page.
            // DisposeEditPanels stores -1 there when the panel was hidden. An existing panel is
            // reused, and the mouse mode is reset to Default first.
            if (MyController.EditPicturePanelPage >= 0)
            {
                if (_editPicturePanel == null)
                {
                    _editPicturePanel = new FormEditPicturePanel(this);
                }

                currentEditor.MouseMode = ImaCompositionEditor.EditMode.Default;
                _editPicturePanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
                _editPicturePanel.Owner = this;
                _editPicturePanel.UpdateButtons();
                _editPicturePanel.Show();
            }

            if (MyController.MorePicturesPanelVisible)
            {
                if (_morePicturesPanel == null)
                {
                    // The more pictures panel is built only once. Its start page is
                    // InitialDisplayImageIndex / 2, so index 5 gives page 2. The index is then
                    // reset to 0.
                    int page = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0;

                    _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems, page);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                }

                _morePicturesPanel.Show();
                // The message key changes only when the more pictures panel is shown.
                base.MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }
        }

        private void DisposeEditPanels()
        {
            // Keeps the more pictures panel alive and only hides it.
            DisposeEditPanels(false);
        }
        /// <summary>
        /// Dispose of all permanent object edit panels
        /// </summary>
        /// <param name="disposeEverything">If true, the more pictures panel is disposed as well
        /// If false, the more pictures panel is only hidden</param>
        private void DisposeEditPanels (bool disposeEverything)
        {
            if (_editPicturePanel != null)
            {
                if (_editPicturePanel.Visible)
                {
                    // The panel's visible page, or -1 when it was hidden, is saved before
                    // disposal, so a later ShowAnyPanels can rebuild it on the same page. The edit
                    // picture panel is disposed whatever the argument.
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
                    // Visibility is saved before hiding, because Hide would otherwise make the
                    // saved state always false.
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
                // The text options, colour, position, font and alignment panels are always hidden,
                // disposed and cleared, whatever the argument.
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
        
        private void PositionPleaseWaitLabel(Graphics g, int i)
        {
            // The hole rectangle is in editor coordinates, so the editor's location is added to
            // place the label on the form. Example: hole at (10,20) in an editor at (100,50) puts
            // the label at (110,70), sized to the hole.
            Rectangle r = MyController.GetHoleRectangle(i);
            r.X = r.X + currentEditor.Location.X;
            r.Y = r.Y + currentEditor.Location.Y;

            _imageHolePleaseWaitLabels[i].Location = new Point(r.X, r.Y);
            _imageHolePleaseWaitLabels[i].Size = new Size(r.Width, r.Height);

            // If the text is wider than the label, use the smaller text category
            String textTooLarge = _imageHolePleaseWaitLabels[i].TextLoaded;
            // g is used only to measure text. The smaller category is chosen once here, and
            // nothing switches back if the text later fits.
            if (g.MeasureString(textTooLarge, _imageHolePleaseWaitLabels[i].TextFont).Width > _imageHolePleaseWaitLabels[i].Width)
            {
                _imageHolePleaseWaitLabels[i].FontCategory = TextCategory.ImageHolePleaseWaitTextCategory;
            }
        }

        private void ActivateImageHolePleaseWait(int imageHole)
        {
            // The background is refreshed before the label becomes visible, and Update paints it
            // at once instead of waiting for the message loop.
            _imageHolePleaseWaitLabels[imageHole].RefreshBackground();
            _imageHolePleaseWaitLabels[imageHole].Visible = true;
            _imageHolePleaseWaitLabels[imageHole].Update();
            // The hole is added under the list's lock because the flash timer reads the list on
            // its ticks.
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Add(imageHole);
            }
        }

        private void ImageHolePleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            ArrayList ActivePleaseWaitLabelsTemp;
            lock (_activePleaseWaitLabels)
            {
                // A copy is taken under the lock so the loop below never iterates a list that
                // ActivateImageHolePleaseWait is changing.
                ActivePleaseWaitLabelsTemp = (ArrayList)_activePleaseWaitLabels.Clone();
            }

            // One shared flag is flipped per tick and applied to every active label, so all labels
            // blink together. Null label slots are skipped.
            _imageHolePleaseWaitVisible = !_imageHolePleaseWaitVisible;
            foreach (int imageHole in ActivePleaseWaitLabelsTemp)
            {
                if (_imageHolePleaseWaitLabels[imageHole] != null)
                {
                    _imageHolePleaseWaitLabels[imageHole].Visible = _imageHolePleaseWaitVisible;
                }
            }
        }

        private Timer ImageHolePleaseWaitFlashTimer
        {
            get
            {
                // The getter creates and starts the timer on first read, so reading this property
                // is enough to start flashing, with a toggle every 500 ms.
                lock (this)
                {
                    if (_imageHolePleaseWaitFlashTimer == null)
                    {
                        _imageHolePleaseWaitFlashTimer = new Timer();
                        _imageHolePleaseWaitFlashTimer.Interval = 500;
                        _imageHolePleaseWaitFlashTimer.Tick += new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
                        _imageHolePleaseWaitFlashTimer.Enabled = true;
                    }

                    return _imageHolePleaseWaitFlashTimer;
                }
            }
            set
            {
                lock (this)
                {
                    // Only null is acted on: the timer is stopped, unhooked and disposed.
                    // Assigning a non-null timer is ignored.
                    if (value == null && _imageHolePleaseWaitFlashTimer != null)
                    {
                        _imageHolePleaseWaitFlashTimer.Stop();
                        _imageHolePleaseWaitFlashTimer.Tick -= ImageHolePleaseWaitFlashTimer_Tick;
                        _imageHolePleaseWaitFlashTimer.Dispose();
                        _imageHolePleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        #region MC Callbacks

        private void MyController_WritableImageRendered()
        {
            _logger.LogDebug("MyController_WritableImageRendered called");
            try
            {
                // Calls that arrive after the form is no longer active are dropped.
                if (!_formActive)
                    return;

                // When called off the UI thread, the callback posts itself to the UI thread and
                // returns. The second pass then queues the render.
                if (InvokeRequired)
                {
                    BeginInvoke(new CreativesLoadedHandler(MyController_WritableImageRendered));
                    return;
                }

                BeginInvoke(new MethodInvoker(RenderPreview));
            }
            catch (Exception exc)
            {
                _logger.LogWarn("Exception caught in MyController_WritableImageRendered.\n" + exc.ToString());
            }
        }

        private void MyController_CreativesLoaded()
        {
            _logger.LogDebug("MyController_CreativesLoaded - Entering");
            try
            {
                if (!_formActive)
                    return;

                if (InvokeRequired)
                {
                    BeginInvoke(new CreativesLoadedHandler(MyController_CreativesLoaded));
                    return;
                }

                // A null current creative is thrown on purpose so the catch below puts the form
                // into its error display.
                if (MyController.CurrentCreative != null)
                    BeginInvoke(new MethodInvoker(RenderPreview));
                else
                    throw new Exception("Current creative is null. Creative Category Path: " + MyController.DisplayCreativeCategoryPath);
            }
            catch (Exception exc)
            {
                // Error state: busy and please-wait are cleared, page buttons and edit buttons are
                // disabled, the editor is hidden, and the could-not-display message is shown in
                // the misc label.
                ViewBusy = false;
                PleaseWaitFlashTimer = null;
                EnableAllPageSelectionButtons(false);
                imageButtonEditPhoto.Enabled = false;
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonSave.Enabled = false;
                imageButtonTextEdit.Hide();
                currentEditor.Hide();
                transparentLabelPleaseWait.Hide();

                transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";
                transparentLabelMiscText.Show();
                
                _logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + exc.ToString());    
            }                        
        }

        #endregion

        #region Misc Methods

        private bool CanShrinkSelectedLayer()
        {
            // Reads the scale of the selected layer. Shrinking is refused once it is at or below
            // minScale; for example, with minScale 0.2 a scale of 0.2 returns false and 0.25
            // returns true.
            int i = currentEditor.SelectedLayerIndex;
            Object tag = null;
            double x = 0, y = 0, s = 0, a = 0;

            currentEditor.GetLayerInfo(i, ref tag, ref x, ref y, ref s, ref a);

            if (s <= minScale)
                return false;

            return true;
        }

        #endregion
    }
}
