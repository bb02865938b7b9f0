/*
 * Handles dragging pictures around the composition preview and in from the thumbnail strip, feeds
 * that strip through the renderable-provider callbacks, and drives the background and text editing
 * panels. Mouse-down or mouse-move over a filled hole in Pan mode opens a half-transparent
 * DragWindow tagged with the hole index. Mouse-down on a thumbnail cell opens one tagged with the
 * cell and sets _replacingPicture. WasLetGo then reads _dropPosition and that tag to swap holes,
 * replace a picture or discard the drag. These handlers share _dragWindow, isMouseDown, doNotDrag
 * and noHighlights, and only start a new drag while _dragWindow is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using ImaCompositionEditor = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormSocialPrintComposition : KpkFormBase, IKioskViewTransition, IKioskActionSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables, IChangeBackgroundPanel, IProvideFontNameList, ITextEditPanel
    {
        /// <summary>
        /// Holds the form's monitor for the whole handler, so the highlight toggle and drag start
        /// below run as one step against other code that also locks the form.
        /// </summary>
        private void imaViewer_MouseDown(object sender, MouseEventArgs e)
        {
            lock (this)
            {
                // While a layer is being edited, a click only puts the editor back into Normal
                // mode and clears doNotDrag; no selection or drag happens.
                if (_editing)
                {
                    previewComposition.MouseMode = ImaCompositionEditor.EditMode.Normal;
                    doNotDrag = false;
                    return;
                }

                try
                {
                    // Nothing happens unless every image hole on the page is filled and the editor
                    // is in Pan mode; control then falls through to the doNotDrag reset at the
                    // end.
                    if (MyController.AllImageHolesFilled && previewComposition.MouseMode == ImaCompositionEditor.EditMode.Pan)
                    {
                        // noHighlights toggles selection. When nothing is highlighted, a click on
                        // a hole re-highlights it and may start a drag. Otherwise, a second click
                        // on the same hole clears the highlight (see the else branch).
                        if (noHighlights)
                        {
                            noHighlights = false;

                            bool isContent;
                            // Hit-tests layer 0 at the click point; a null result means the click
                            // missed every content hole.
                            Nullable<int> holeIndex = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out isContent);
                            if (holeIndex != null)
                            {
                                // Remembers the current active hole so the next click can tell
                                // whether the same hole was clicked twice.
                                MyController.PreviousActiveImageHole = MyController.ActiveImageHole;

                                int[] i = previewComposition.GetLayersAtPoint(e.Location);
                                if (i != null && i.Length > 0)
                                {
                                    if (!doNotDrag)
                                    {
                                        // Only one drag window may exist; if one is already open,
                                        // this click starts nothing new.
                                        if (_dragWindow == null)
                                        {
                                            _dragWindow = new DragWindow();
                                            _dragWindow.Opacity = 0.5;

                                            // The boxed hole index is what WasLetGo later reads
                                            // back as the dragged hole when swapping.
                                            _dragWindow.Tag = holeIndex;

                                            var mouseEventArgs = e;
                                            // Converts the click from preview coordinates to form
                                            // client coordinates by adding the preview's offset,
                                            // then to screen coordinates. For example, a preview
                                            // at (100,50) and a click at (20,30) give client point
                                            // (120,80).
                                            var x = previewComposition.Location.X + mouseEventArgs.X;
                                            var y = previewComposition.Location.Y + mouseEventArgs.Y;
                                            _dragWindow.Image = MyController.GetImageInHole(holeIndex.Value);
                                            // The ghost image is a quarter of the picture's size,
                                            // truncated by integer division, so an 800x600 picture
                                            // gives a 200x150 window.
                                            _dragWindow.Width = _dragWindow.Image.Width / 4;
                                            _dragWindow.Height = _dragWindow.Image.Height / 4;
                                            _dragWindow.Location = PointToScreen(new Point(x, y));
                                            _dragWindow.TopMost = true;
                                            _dragWindow.Show();

                                            _dragWindow.BringToFront();

                                            // The form is handed in as the drag target; its
                                            // WasLetGo handles the release.
                                            _dragWindow.StartDragging(this);
                                        }
                                    }
                                }
                            }
                            // since it was clicked, we need to get everything back into synch with the HoleIndex 
                            // if a picture isn't selected, then don't highlight anything (i.e. HoleIndex == null)
                            MyController.GetPreviewWithActiveHole();
                        }
                        else
                        {
                            bool isContent;
                            Nullable<int> holeIndex = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out isContent);
                            if (holeIndex != null)
                            {
                                // The same hole was clicked on two consecutive clicks. This clears
                                // the highlight everywhere: PreviousActiveImageHole, the editor's
                                // selected layer and the controller's current layer all become -1,
                                // and the preview is re-rendered.
                                if (MyController.PreviousActiveImageHole == MyController.ActiveImageHole)
                                {
                                    noHighlights = true;

                                    MyController.PreviousActiveImageHole = -1;
                                    previewComposition.SelectedLayerIndex = -1;
                                    MyController.CurrentLayer = -1;
                                    // BeginInvoke queues the render as a separate message instead
                                    // of rendering inside the lock and the mouse handler.
                                    this.BeginInvoke(new MethodInvoker(RenderPreview));
                                }
                                else
                                {
                                    // A different hole was clicked: keep highlighting, record it,
                                    // and start a drag exactly as in the first branch.
                                    noHighlights = false;
                                    MyController.PreviousActiveImageHole = MyController.ActiveImageHole;

                                    int[] i = previewComposition.GetLayersAtPoint(e.Location);
                                    if (i != null && i.Length > 0)
                                    {
                                        if (!doNotDrag)
                                        {
                                            if (_dragWindow == null)
                                            {
                                                _dragWindow = new DragWindow();
                                                _dragWindow.Opacity = 0.5;

                                                _dragWindow.Tag = holeIndex;

                                                var mouseEventArgs = e;
                                                var x = previewComposition.Location.X + mouseEventArgs.X;
                                                var y = previewComposition.Location.Y + mouseEventArgs.Y;
                                                _dragWindow.Image = MyController.GetImageInHole(holeIndex.Value);
                                                _dragWindow.Width = _dragWindow.Image.Width / 4;
                                                _dragWindow.Height = _dragWindow.Image.Height / 4;
                                                _dragWindow.Location = PointToScreen(new Point(x, y));
                                                _dragWindow.TopMost = true;
                                                _dragWindow.Show();

                                                _dragWindow.BringToFront();

                                                _dragWindow.StartDragging(this);
                                            }
                                        }
                                    }

                                }
                                // Set only when the click hit a hole in this branch; it lets
                                // MouseMove start the drag if no window was opened here.
                                isMouseDown = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }

                // Runs after every click that passes the editing check, including after a
                // swallowed exception, so doNotDrag suppresses at most one mouse-down.
                doNotDrag = false;
            }
        }

        /// <summary>
        /// Lets a drag begin on movement after a press over a filled hole. It needs isMouseDown
        /// from MouseDown, no doNotDrag, no open drag window, Pan mode and all holes filled.
        /// </summary>
        private void imaViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (_editing == true)
            {
                return;
            }
            try
            {
                if (MyController.AllImageHolesFilled && previewComposition.MouseMode == ImaCompositionEditor.EditMode.Pan)
                {
                    bool isContent;
                    Nullable<int> holeIndex = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out isContent);
                    if (holeIndex != null)
                    {
                        int[] i = previewComposition.GetLayersAtPoint(e.Location);
                        if (i != null && i.Length > 0)
                        {
                            // Without a pending press, moving over a hole only clears doNotDrag.
                            if (isMouseDown && !doNotDrag)
                            {
                                if (_dragWindow == null)
                                {
                                    _dragWindow = new DragWindow();
                                    _dragWindow.Opacity = 0.5;

                                    _dragWindow.Tag = holeIndex;

                                    var mouseEventArgs = e;
                                    var x = previewComposition.Location.X + mouseEventArgs.X;
                                    var y = previewComposition.Location.Y + mouseEventArgs.Y;
                                    _dragWindow.Image = MyController.GetImageInHole(holeIndex.Value);
                                    _dragWindow.Width = _dragWindow.Image.Width / 4;
                                    _dragWindow.Height = _dragWindow.Image.Height / 4;
                                    _dragWindow.Location = PointToScreen(new Point(x, y));
                                    _dragWindow.TopMost = true;
                                    _dragWindow.Show();

                                    _dragWindow.BringToFront();

                                    _dragWindow.StartDragging(this);
                                }
                            }
                            else
                            {
                                doNotDrag = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception creating drag window! - " + ex.ToString());
            }
        }

        /// <summary>
        /// Called on release of a drag window. _dropPosition holds the release point in screen
        /// coordinates, as the PointToClient and screen-point hit tests below use it.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            // Clears the press state first, so a later mouse move cannot start another drag from
            // this press.
            isMouseDown = false;
            doNotDrag = false;

            // Splits drops that land inside the composition preview from drops anywhere else on
            // the form.
            if (previewComposition.Bounds.Contains(this.PointToClient(_dropPosition)))
            {
                bool isContent;

                // A thumbnail was dragged onto the preview. The hole under the drop becomes
                // active, then the drop is handled as a touch on the dragged cell.
                if (_replacingPicture == true)
                {
                    try
                    {
                        Nullable<int> holeIndex = previewComposition.GetLayerContentHoleAtScreenPoint(0, _dropPosition, out isContent);

                        // The tag is read before the window is disposed and the field is nulled.
                        object o = _dragWindow.Tag;

                        if (_dragWindow != null)
                        {
                            _dragWindow.Dispose();
                            _dragWindow = null;
                        }

                        // If the drop misses every hole, or hits the hole that is already active,
                        // the active hole stays as it was.
                        if (holeIndex != null && holeIndex.Value != MyController.ActiveImageHole)
                        {
                            MyController.ActiveImageHole = holeIndex.Value;
                        }

                        // The tag, which here is the dragged TNCollageCell, is passed as the
                        // sender with no event args.
                        imageCell_ImageCellTouched(o, null);
                        _replacingPicture = false;
                        LayeredComposite = null;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception in WasLetGo in FormBorderComposition: {0}", ex.ToString());
                    }
                }
                else
                {
                    //figure out which image we dragged over                
                    try
                    {
                        // A hole was dragged within the preview. Dropping it on a different hole
                        // swaps the two pictures: dragging hole 0 onto hole 2 calls
                        // SwapPicturesInPage(0, 2) and makes hole 2 active.
                        Nullable<int> holeIndex = previewComposition.GetLayerContentHoleAtScreenPoint(0, _dropPosition, out isContent);
                        // The tag set by the preview mouse handlers is a boxed int, which the
                        // as-cast turns back into a nullable int.
                        var draggedHole = _dragWindow.Tag as Nullable<int>;
                        if (holeIndex != null && holeIndex.Value != draggedHole.Value)
                        {
                            MyController.SwapPicturesInPage(draggedHole.Value, holeIndex.Value);

                            this.BeginInvoke(new MethodInvoker(RenderPreview));

                            MyController.ActiveImageHole = holeIndex.Value;
                        }
                        else
                        {
                            // A drop on the same hole or outside any hole cancels the drag; the
                            // active hole is recorded as the previous one, so the next click on it
                            // clears the highlight.
                            if (_dragWindow != null)
                            {
                                _dragWindow.Dispose();
                                _dragWindow = null;
                            }
                            MyController.PreviousActiveImageHole = MyController.ActiveImageHole;
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Error in WasLetGo in FormBorderComposition (swapping): {0}", ex.ToString());
                    }
                }
            }
            else
            {
                try
                {
                    // A drop outside the preview only counts if it lands on a thumbnail cell in
                    // the scroll box. The tag, which is a hole index or a cell depending on where
                    // the drag began, is then handled as a cell touch.
                    Point p = smoothScrollBox1.PointToClient(_dropPosition);

                    Control c = smoothScrollBox1.GetControlAtPoint(p);
                    if (c != null && c is TNCollageCell)
                    {
                        object o = _dragWindow.Tag;

                        if (_dragWindow != null)
                        {
                            _dragWindow.Dispose();
                            _dragWindow = null;
                        }

                        imageCell_ImageCellTouched(o, null);
                        _replacingPicture = false;
                        LayeredComposite = null;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Final cleanup on every path, including the swap path that does not dispose the
            // window. The next mouse-down can then create a new one.
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }
        }

        /// <summary>
        /// Under _renderLock, adds the picture to the next free hole if the page has room. For
        /// example, 3 pictures on a page with 4 fixed holes means room. When the page is full, it
        /// replaces the active hole's picture, but only if the selected layered object is a
        /// background or floating image. Returns true when a picture was added; returns false when
        /// neither case applies or an exception is logged.
        /// </summary>
        public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
        {
            bool retVal = false;
            try
            {
                lock (_renderLock)
                {
                    if (MyController.GetMyNumberOfPicturesOnCurrentPage() < MyController.FixedImageHolesOnCurrentPage)
                    {
                        // just add the picture to the next open hole
                        MyController.AddPictureToPage(imageIndex);

                        this.BeginInvoke(new MethodInvoker(RenderPreview));

                        return true;
                    }
                    else if (this.LayeredObject is ILayeredBackgroundImage || this.LayeredObject is FloatingImageLayer)
                    {
                        // a background image is selected, replace the background image and re-render
                        MyController.DeletePictureFromPage(MyController.ActiveImageHole, true);
                        MyController.AddPictureToPage(imageIndex);

                        this.BeginInvoke(new MethodInvoker(RenderPreview));

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormMyGreetingsComposition: Error adding the image to the page:" + ex + ex.StackTrace);
            }
            return retVal;
        }

        /// <summary>
        /// Rebuilds the thumbnail strip from scratch. The cell array must be allocated before
        /// AddPsuedoControls, because its GetControl(0) argument is evaluated first and writes into
        /// _imageCells[0].
        /// </summary>
        protected virtual void SetupSmoothScroller()
        {
            _imageCells = null;
            smoothScrollBox1.RemoveAllRows();
            _imageCells = new IBatchSelectionImageCell3[MyController.NumberOfThumbnails];
            smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, GetControl(0), this, this);
        }


        public bool RenderImagesByControl(Control control, int controlnum)
        {
            return true;
        }

        /// <summary>
        /// Thumbnails are rendered at the large size, scaled so their larger side is at most 105
        /// pixels (see MaxDimension), with one render per control.
        /// </summary>
        public ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            return global::Velneto.RetailPlatform.Imaging.Common.ImageSize.Large;
        }

        /// <summary>
        /// Delivers a finished thumbnail. Calls arriving off the UI thread are re-posted to it with
        /// the same arguments and return at once.
        /// </summary>
        public void ImageReady(Image img, Control control, int controlnum, int imagenum)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new IProvideIRenderablesReadyHandler(ImageReady), img, control, controlnum, imagenum);
                return;
            }

            try
            {
                // A control that is not an image cell leaves imageCell null; the resulting
                // exception is caught and logged.
                var imageCell = control as IBatchSelectionImageCell3;
                imageCell.PleaseWaitVisible = false;

                // The old picture is cleared before the new one is assigned.
                imageCell.Picture = null;
                imageCell.Picture = img;

                imageCell.PictureVisible = true;

                // A cell with no image cannot be selected.
                imageCell.Selectable = (img == null) ? false : true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Image Ready threw an error. " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method called through IProvideIRenderables2
        /// </summary>
        public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            // See if the product item creates the renderable.
            IRenderable renderObject = MyController.CurrentProductItems[controlnum].RenderProductItem();

            // If not. then see if we have a simple renderable source.
            if (renderObject != null)
                return renderObject;

            // Fallback when the product item renders nothing: its input source, if that source is
            // itself renderable; otherwise null. controlnum indexes CurrentProductItems directly.
            renderObject = MyController.CurrentProductItems[controlnum].InputSource.Source as IRenderable;

            return renderObject;
        }

        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            return 105;
        }

        public int NumberofRenders(Control control, int controlnum)
        {
            return 1;
        }

        /// <summary>
        /// Called when the scroller drops a control. The cell's slot is cleared when controlnum is
        /// inside the array, and the control is disposed.
        /// </summary>
        public void DoneWithControl(Control control, int controlnum)
        {
            if (_imageCells != null && (controlnum + 1 <= _imageCells.Length))
                _imageCells[controlnum] = null;
            if (control != null)
                control.Dispose();
        }

        /// <summary>
        /// Starts dragging a thumbnail in Pan mode. _replacingPicture makes WasLetGo treat a drop
        /// on the preview as a picture replacement instead of a swap.
        /// </summary>
        protected virtual void imageCell_MouseIsDown(object sender, EventArgs e)
        {
            TNCollageCell tnCollageCell = sender as TNCollageCell;
            try
            {
                if (previewComposition.MouseMode == ImaCompositionEditor.EditMode.Pan && tnCollageCell != null)
                {
                    if (_dragWindow == null)
                    {
                        _replacingPicture = true;

                        _dragWindow = new DragWindow();
                        _dragWindow.Opacity = 0.5;

                        _dragWindow.Tag = tnCollageCell;

                        _dragWindow.Image = tnCollageCell.Picture;
                        Point p;
                        p = new Point();
                        // GetCursorPos fills p with the cursor's screen position; the window is
                        // centred on it. For example, cursor (500,300) and a 100x80 picture give
                        // location (450,260).
                        GetCursorPos(ref p);
                        _dragWindow.Location = new Point(p.X - _dragWindow.Image.Width / 2, p.Y - _dragWindow.Image.Height / 2);

                        _dragWindow.TopMost = true;
                        _dragWindow.Show();
                        // Unlike preview drags, the window takes the thumbnail's full size, and it
                        // is sized after it is shown.
                        _dragWindow.Width = tnCollageCell.Picture.Width;
                        _dragWindow.Height = tnCollageCell.Picture.Height;
                        _dragWindow.BringToFront();

                        _dragWindow.StartDragging(this);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception creating drag window! - " + ex.ToString());
            }
        }


        /// <summary>
        /// Builds one thumbnail cell for the scroller. CellIndex is zero-based while ImageID is
        /// one-based, so controlnum 0 shows "1". The cell is stored in _imageCells, so
        /// SetupSmoothScroller must have allocated the array.
        /// </summary>
        public Control GetControl(int controlnum)
        {
            IBatchSelectionImageCell3 imageCell = CreateImageCell(controlnum);

            imageCell.CellIndex = controlnum;

            imageCell.ShowProductLabel = false;

            imageCell.ImageID = (controlnum + 1).ToString();

            imageCell.ImageCellTouched += imageCell_ImageCellTouched;
            ((TNCollageCell)imageCell).MouseIsDown += imageCell_MouseIsDown;
            imageCell.ExtractVideoButtonClicked += imageCell_ExtractVideoButtonClicked;

            SetVideoMode(imageCell);

            _imageCells[controlnum] = imageCell;

            return (Control)imageCell;
        }

        /// <summary>
        /// Up to 10 thumbnail renders may be queued at once.
        /// </summary>
        public int NumOutstandingRendersToQueue()
        {
            return 10;
        }

        /// <summary>
        /// Passes rotate enabling straight through to the controller.
        /// </summary>
        public bool rotateEnabled
        {
            get
            {
                return MyController.RotateEnabled;
            }
            set
            {
                MyController.RotateEnabled = value;
            }
        }

        private void changeTheme_Click(object sender, EventArgs e)
        {
            // Load the list of themes from the template
            MyController.GetAllThemesForLayout();
        }

        /// <summary>
        /// Opens a fresh background panel when themes arrive. It does nothing if the form is
        /// inactive, and re-posts itself to the UI thread when needed.
        /// </summary>
        private void MyController_ThemesLoaded(System.Collections.ArrayList themes, string layoutDesign)
        {
            try
            {
                // check to see if the form is active
                // if it's NOT active, just return
                if (this._formActive == false)
                {
                    return;
                }

                // check to see if we need to marshal the call
                if (this.InvokeRequired == true)
                {
                    // marshal to the UI thread
                    this.BeginInvoke(new ThemesLoadedHandler(this.MyController_ThemesLoaded),
                                new object[] { themes, layoutDesign });
                }
                else
                {
                    // Saves the theme index current when the panel opens.
                    _backgroundPanelThemeIndex = MyController.CurrentThemeIndex;

                    _changeBackgroundPanel = null;
                    // Each load builds a new panel; the previous reference is dropped, not reused.
                    _changeBackgroundPanel = new FormChangeBackgroundPanel(this, themes, true, true);
                    _changeBackgroundPanel.Owner = this;
                    _changeBackgroundPanel.Show();

                    ChangeBackgroundPanelVisible = true;
                }
            }
            catch (Exception e)
            {
                // On failure the view is released from its busy state before logging.
                this.ViewBusy = false;
                _logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + e.ToString());
            }
        }

        /// <summary>
        /// Both bounds properties report the preview's bounds.
        /// </summary>
        public Rectangle previewerBounds
        {
            get
            {
                return previewComposition.Bounds;
            }
        }

        public Rectangle scrollerBounds
        {
            get
            {
                return previewComposition.Bounds;
            }
        }
        /// <summary>
        /// These background-panel mouse handlers, and the scroller and picture-background members
        /// below, do nothing.
        /// </summary>
        public void backgroundPanelImaViewer_MouseMove(object sender, MouseEventArgs m) { }

        public void backgroundPanelImaViewer_MouseDown(object sender, MouseEventArgs m) { }

        public void backgroundPanelImaViewer_MouseUp(object sender, MouseEventArgs m) { }

        public void backgroundPanelImaViewer_Click(object sender, EventArgs e) { }

        public void ApplyBackgroundToLargePreview(int backgroundIndex)
        {
            MyController.ApplyBackground(backgroundIndex);
        }

        /// <summary>
        /// Graphic backgrounds go through the same controller call as plain ones.
        /// </summary>
        public void ApplyGraphicBackgroundToLargePreview(int backgroundIndex)
        {
            MyController.ApplyBackground(backgroundIndex);
        }
        public void ApplyBackgroundToSmoothScroller(int backgroundIndex, Point _dropPosition)
        {
        }

        public void ApplyPictureBackgroundToLargePreview(int imageIndex)
        {
        }

        public void ApplyPictureBackgroundToSmoothScroller(int imageIndex, Point _dropPosition)
        {
        }

        public void changeBackgroundButtonClick(string buttonTag)
        {
        }

        /// <summary>
        /// Only stores a flag; setting it neither shows nor hides a panel.
        /// </summary>
        public bool ChangeBackgroundPanelVisible
        {
            get
            {
                return _panelVisible;
            }

            set
            {
                _panelVisible = value;
            }
        }
        /// <summary>
        /// Picks the text layer to edit. If selectedLayer is a text layer, it is kept; otherwise
        /// the lowest-index text layer is chosen; with none, -1. With text at layers 2 and 5:
        /// selected 5 gives 5, selected 3 gives 2.
        /// </summary>
        private int GetTextLayerToEdit(int selectedLayer)
        {
            int retVal = -1;

            for (int layer = 0; layer < previewComposition.LayerCount; layer++)
            {
                // Every layer tag is cast to IEditableLayer, so a tag of another type throws.
                IEditableLayer editableLayer = (IEditableLayer)previewComposition.GetLayerTag(layer);
                if (editableLayer is ILayeredText)
                {
                    MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)((ILayeredObject)editableLayer).ClientObj;

                    if (layer == selectedLayer) // this layer is selected; nothing to change
                    {
                        retVal = selectedLayer;
                    }
                    else if (retVal == -1) // don't know if text is selceted yet; keep trying to find one.
                    {
                        retVal = layer;
                    }
                }
            }

            return retVal;
        }

        private void AddTextButton_Click(object sender, EventArgs e)
        {
            yourText();
        }

        /// <summary>
        /// Entry point of the add-text button. It does nothing while the view is busy or there is
        /// no composite.
        /// </summary>
        private void yourText()
        {
            if (ViewBusy == true)
                return;

            if (LayeredComposite == null)
            {
                return;
            }

            // An empty composite has nothing to edit, so the form is left for the add-text screen
            // with layer 0 current.
            if (LayeredComposite!=null && LayeredComposite.LayeredObjectCount == 0)
            {
                MyController.CurrentLayer = 0;
                LeavingForm();
                MyController.NavigateAddText();
                return;
            }


            // currently selected layer is not text; switch to an appropriate layer
            int textLayer = GetTextLayerToEdit(previewComposition.SelectedLayerIndex);
            // Moves the selection only when needed. With no text layer, textLayer is -1 and the
            // selection is cleared.
            if (textLayer != previewComposition.SelectedLayerIndex)
            {
                MyController.CurrentLayer = textLayer;
                previewComposition.SelectedLayerIndex = textLayer;
            }

            ShowTextOptionsPanel();
        }

        /// <summary>
        /// Maps the selected text object's read-only flags to the controller's button states; it
        /// does nothing until the text panel exists.
        /// </summary>
        private void UpdateTextPanelButtons()
        {
            if (_textOptionsPanel == null)
                return;

            //Collection is empty 
            if (LayeredComposite.LayeredObjectCount == 0 || !(LayeredObject is ILayeredText))
            {
                MyController.FontEnabled = false;
                MyController.ColorEnabled = false;
                MyController.SizeUpEnabled = false;
                MyController.SizeDownEnabled = false;
                MyController.AlignmentEnabled = false;
                MyController.PositionEnabled = false;
                MyController.AddTextEnabled = true;
                MyController.EditTextEnabled = false;
                MyController.DeleteTextEnabled = false;
            }
            else
            {
                // The selected object's client data carries the text attributes whose read-only
                // flags gate each button.
                MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)((ILayeredObject)LayeredObject).ClientObj;

                if (nodeInfo.textAttributes.FontReadonly)
                {
                    MyController.FontEnabled = false;
                }
                else
                {
                    MyController.FontEnabled = true;
                }

                if (nodeInfo.textAttributes.FontColorReadonly)
                {
                    MyController.ColorEnabled = false;
                }
                else
                {
                    MyController.ColorEnabled = true;
                }
                if (nodeInfo.textAttributes.FontSizeReadonly)
                {
                    MyController.SizeUpEnabled = false;
                    MyController.SizeDownEnabled = false;
                }
                else
                {
                    // The final size states come from whether the selected layer can actually grow
                    // or shrink.
                    MyController.SizeUpEnabled = true;
                    MyController.SizeDownEnabled = true;
                    MyController.SizeUpEnabled = previewComposition.CanEnlargeSelectedLayer();
                    MyController.SizeDownEnabled = CanShrinkSelectedLayer();
                }

                if (nodeInfo.textAttributes.JustificationReadonly)
                {
                    MyController.AlignmentEnabled = false;
                }
                else
                {
                    MyController.AlignmentEnabled = true;
                }

                if (nodeInfo.textAttributes.PositionReadonly)
                {
                    MyController.PositionEnabled = false;
                }
                else
                {
                    MyController.PositionEnabled = true;
                }

                // Add, edit and delete stay enabled whenever a text object is selected; add is
                // also enabled with no selection.
                MyController.AddTextEnabled = true;
                MyController.EditTextEnabled = true;
                MyController.DeleteTextEnabled = true;
            }

            // The panel then picks up the new states from the controller.
            _textOptionsPanel.UpdateButtons();
        }

        /// <summary>
        /// Creates the text panel once, owned by the form, and refreshes both button sets before
        /// showing it, so it never appears with stale states.
        /// </summary>
        private void ShowTextOptionsPanel()
        {
            if (_textOptionsPanel == null)
            {
                _textOptionsPanel = new TextOptionsPanel(this, true);
                _textOptionsPanel.Owner = this;
            }

            UpdateTextPanelButtons();

            UpdatePanelButtons();

            _textOptionsPanel.Show();
        }

        /// <summary>
        /// Move and size buttons are enabled only when a text layer is selected. Any open edit
        /// panel is refreshed and also disables the product navigation and delete buttons. For
        /// example, with only the text options panel open, navigation is disabled.
        /// </summary>
        private void UpdatePanelButtons()
        {
            bool enableDisplayMyreminderButtons = true;
            if ((previewComposition.SelectedLayerIndex != -1) && (LayeredObject is ILayeredText))
            {
                // The four move flags are filled by the editor from the selected layer's current
                // position.
                previewComposition.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
                MyController.SizeUpEnabled = previewComposition.CanEnlargeSelectedLayer();
                MyController.SizeDownEnabled = CanShrinkSelectedLayer();
            }
            else
            {
                _moveUpEnabled = false;
                _moveDownEnabled = false;
                _moveLeftEnabled = false;
                _moveRightEnabled = false;
                MyController.SizeDownEnabled = false;
                MyController.SizeUpEnabled = false;
            }

            if (_colorPanel != null)
            {
                _colorPanel.UpdateButtons();
                enableDisplayMyreminderButtons = false;
            }
            if (_alignmentPanel != null)
            {
                _alignmentPanel.UpdateButtons();
                enableDisplayMyreminderButtons = false;
            }
            if (_fontPanel != null)
            {
                _fontPanel.UpdateButtons();
                enableDisplayMyreminderButtons = false;
            }
            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.UpdateButtons();
                enableDisplayMyreminderButtons = false;
            }
            if (_positionPanel != null)
            {
                _positionPanel.UpdateButtons();
                enableDisplayMyreminderButtons = false;
            }
            if (_editPicturePanel != null)
            {
                _editPicturePanel.UpdateButtons();
                enableDisplayMyreminderButtons = false;
            }

            EnableNavProductButtons(enableDisplayMyreminderButtons);
            DeleteProductButton.Enabled = enableDisplayMyreminderButtons;

        }

        /// <summary>
        /// These properties forward to the controller.
        /// </summary>
        public List<string> FontNameList
        {
            get
            {
                return MyController.FontNameList;
            }
        }

        public bool sizeUpEnabled
        {
            get { return MyController.SizeUpEnabled; }
            set { MyController.SizeUpEnabled = value; }
        }

        public bool sizeDownEnabled
        {
            get { return MyController.SizeDownEnabled; }
            set { MyController.SizeDownEnabled = value; }
        }

        /// <summary>
        /// Reacts to a named panel closing. Text sub-dialogs return to the text options panel.
        /// Closing the text options panel disposes the edit panels and then refreshes buttons, so
        /// the refresh sees the panels as DisposeEditPanels leaves them. Unknown names are ignored.
        /// </summary>
        public new void editPanelClosedNamed(string name)
        {
            switch (name)
            {
                case "FormMorePicturesPanel": MessageTextKey = "FormMyGreetingsComposition.Message"; break;
                case "TextOptionsPanel":
                    DisposeEditPanels();
                    UpdatePanelButtons();
                    break;
                case "ColorSelectionPanel2":
                case "PositionDialog":
                case "AlignmentDialog":
                case "ColorSelectionDialog2":
                case "FontSelectionPanel2":
                    ShowTextOptionsPanel();
                    break;
            }
        }
    }
}
