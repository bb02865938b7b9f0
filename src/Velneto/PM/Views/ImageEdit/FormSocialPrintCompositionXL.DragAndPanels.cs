/*
 * Handles dragging pictures between the large composition preview and the thumbnail scroller,
 * feeds thumbnails to the scroller through the renderable callbacks, and manages the background
 * and text side panels. A press or move on previewComposition opens a half-transparent DragWindow
 * tagged with the hole index, while a press on a scroller cell opens one tagged with the cell and
 * sets _replacingPicture. When the window is released, WasLetGo reads the stored screen point
 * _dropPosition and then swaps two holes, replaces a picture through imageCell_ImageCellTouched,
 * or just disposes the window. The mouse handlers and WasLetGo coordinate through the shared
 * fields _dragWindow, isMouseDown, doNotDrag, noHighlights, _editing and _replacingPicture. The
 * text tools choose a text layer, open TextOptionsPanelXL and set the controller's enable flags
 * from that layer's read-only text attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Diagnostics;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.ImageEdit;

using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using FieldInfo=System.Reflection.FieldInfo;
using Video=Velneto.RetailPlatform.Media;
using MGCHelper=Velneto.PM.Views.ImageEdit.MGCHelper;
using NodeInfo=Velneto.PM.Views.ImageEdit.MGCHelper.NodeInfo;

namespace Velneto.PM.Views.ImageEdit {
	public partial class FormSocialPrintCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskActionSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, 
        IProvideIRenderables4
        , IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables, IChangeBackgroundPanel, ITextEditPanel, IProvideFontNameList
	{
        #region IDragWindow Interface Implementation

        /// <summary>
        /// Handles a press on the composition preview. When every hole is filled and the editor is
        /// in edit mode, noHighlights selects one of two branches. With no hole highlighted, a
        /// press on a hole records the previous active hole, may start a drag, and always requests
        /// a preview with the active hole. Otherwise, a second press on the active hole clears the
        /// selection, and a press on another hole may start a drag.
        /// </summary>
        private void imaViewer_MouseDown(object sender, MouseEventArgs e)
        {
            lock (this) //These events all seem to get called at the same time, many times, in order to make the control more responsive
            {

                // While _editing is set, the press only forces view mode and clears doNotDrag, so
                // neither the selection nor the drag state changes.
                if (_editing) //We don't want to do anything here if we are expecting the edit window to be opened
                {
                    previewComposition.MouseMode = ImaCompositionEditor.EditMode.imaModeView;
                    doNotDrag = false;
                    return;
                }

                try
                {
                    // Nothing happens unless every image hole already holds a picture and the
                    // editor is in edit mode; other presses fall through to the doNotDrag reset
                    // below.
                    if (MyController.AllImageHolesFilled && previewComposition.MouseMode == ImaCompositionEditor.EditMode.imaModeEdit)
                    {
                        if (noHighlights)
                        {
                            noHighlights = false;
                            bool flag = false;
                            // Looks up the content hole under the press in layer 0 using the
                            // control's client coordinates; null means no hole was hit, and the
                            // out flag is not read afterwards.
                            int? imageHoleIndex = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out flag, null);
                            //Was one of the holes touched?
                            if (imageHoleIndex != null)
                            {
                                // Saved before a drag can begin, so a later press can tell whether
                                // the same hole was hit twice.
                                MyController.PreviousActiveImageHole = MyController.ActiveImageHole;
                                int[] layersAtPoint = previewComposition.GetLayersAtPoint(e.Location);
                                // A drag starts only if some layer lies at the point and dragging
                                // is not suppressed; an existing _dragWindow is left alone, so one
                                // press never opens a second window.
                                if (layersAtPoint != null && layersAtPoint.Length > 0 && !doNotDrag)
                                {
                                    if (_dragWindow == null)
                                    {
                                        _dragWindow = new DragWindow();
                                        _dragWindow.Opacity = 0.5;
                                        // The tag carries the boxed hole index, which WasLetGo
                                        // later reads back as int? to find the hole the drag came
                                        // from.
                                        _dragWindow.Tag = imageHoleIndex;
                                        MouseEventArgs ev = e;
                                        // The press is in previewComposition client coordinates,
                                        // and adding the control's location converts it to form
                                        // coordinates for PointToScreen. For example, a control at
                                        // (20, 30) and a press at (100, 50) give the form point
                                        // (120, 80).
                                        int x = this.previewComposition.Location.X + ev.X;
                                        int y = this.previewComposition.Location.Y + ev.Y;
                                        _dragWindow.Image = MyController.GetImageInHole(imageHoleIndex.Value);
                                        // The window shows the hole's picture at a quarter of its
                                        // size in each dimension, so an 800×600 picture gives a
                                        // 200×150 window.
                                        _dragWindow.Width = _dragWindow.Image.Width / 4;
                                        _dragWindow.Height = _dragWindow.Image.Height / 4;
                                        _dragWindow.Location = this.PointToScreen(new Point(x, y));
                                        _dragWindow.TopMost = true;
                                        _dragWindow.Show();
                                        _dragWindow.BringToFront();
                                        _dragWindow.StartDragging(this);
                                    }
                                }
                                
                            }
                            // Runs whether or not a hole was hit, so leaving highlight-free mode
                            // always refreshes the preview.
                            MyController.GetPreviewWithActiveHole();
                        }
                        else
                        {
                            bool flag = false;
                            int? imageHoleIndex = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out flag, null);
                            // check to see if there is already an active image hole
                            if (imageHoleIndex != null) //Check all of the image holes...
                            {
                                //If they clicked on the active image hole!!!
                                if (MyController.PreviousActiveImageHole == MyController.ActiveImageHole)
                                {
                                    // A second press on the same hole switches back to
                                    // highlight-free mode. The remembered hole, the selected layer
                                    // and the controller's current layer all become -1, and the
                                    // preview is re-rendered later on the UI thread.
                                    noHighlights = true;
                                    MyController.PreviousActiveImageHole = -1;
                                    previewComposition.SelectedLayerIndex = -1;
                                    MyController.CurrentLayer = -1;
                                    this.BeginInvoke(new MethodInvoker(RenderPreview));
                                }
                                else
                                {
                                    // A press on a different hole keeps highlighting on and saves
                                    // the active hole as the previous one before a possible drag,
                                    // the same way the first branch does.
                                    noHighlights = false;
                                    MyController.PreviousActiveImageHole = MyController.ActiveImageHole;

                                    int[] layersAtPoint = previewComposition.GetLayersAtPoint(e.Location);
                                    if (layersAtPoint != null && layersAtPoint.Length > 0 && !doNotDrag)
                                    {
                                        if (_dragWindow == null)
                                        {
                                            _dragWindow = new DragWindow();
                                            _dragWindow.Opacity = 0.5;
                                            _dragWindow.Tag = imageHoleIndex;
                                            MouseEventArgs ev = e;
                                            int x = this.previewComposition.Location.X + ev.X;
                                            int y = this.previewComposition.Location.Y + ev.Y;
                                            _dragWindow.Image = MyController.GetImageInHole(imageHoleIndex.Value);
                                            _dragWindow.Width = _dragWindow.Image.Width / 4;
                                            _dragWindow.Height = _dragWindow.Image.Height / 4;
                                            _dragWindow.Location = this.PointToScreen(new Point(x, y));
                                            _dragWindow.TopMost = true;
                                            _dragWindow.Show();
                                            _dragWindow.BringToFront();
                                            _dragWindow.StartDragging(this);
                                        }
                                    }
                                }
                                // Set only here, and only when a hole was hit. imaViewer_MouseMove
                                // waits for this flag before it opens a drag window.
                                isMouseDown = true;
                            }
                        }
                        
                    }
                }
                catch (Exception)
                {}
                // Runs after the try block whether or not it threw, so a drag suppression lasts
                // for at most one press.
                doNotDrag = false;
            }
        }

        /// Event signifying movement of the cursor over the imaViewer control
        private void imaViewer_MouseMove(object sender, MouseEventArgs e)
        {
            // Unlike the press handler, this handler takes no lock, and while _editing is set it
            // ignores movement entirely.
            if (_editing) return;

            try
            {
                    // Uses the same gate as the press handler: all holes filled and edit mode.
                    if (MyController.AllImageHolesFilled && previewComposition.MouseMode == ImaCompositionEditor.EditMode.imaModeEdit)
                    {
                        bool flag = false;
                        int? imageHoleIndex = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out flag, null);

                        //Was one of the holes touched?
                        if (imageHoleIndex != null)
                        {
                            int[] layersAtPoint = previewComposition.GetLayersAtPoint(e.Location);
                            if (layersAtPoint != null && layersAtPoint.Length > 0)
                            {
                                // Without a recorded press, a move is only hovering. The move also
                                // clears doNotDrag, so a suppression lasts only until the pointer
                                // next moves over a hole.
                                if (!isMouseDown || doNotDrag)
                                {
                                    doNotDrag = false; //this tells us we don't have to wait for a mouse down anymore
                                    return;
                                }
                                // the mouse moved, start dragging the picture
                                if (_dragWindow == null)
                                {
                                    //Create a new window that describes our selection that can be dragged around
                                    _dragWindow = new DragWindow();
                                    _dragWindow.Opacity = 0.5; //Without this statement, we get a blank drag completely covering preview
                                    _dragWindow.Tag = imageHoleIndex; //We get a holder for our tagged image index through the DragWindow.Tag property
                                    MouseEventArgs ev = e;
                                    // Uses the same client-to-form-to-screen conversion as the
                                    // press handler, so the window appears at the pointer's screen
                                    // position.
                                    int x = this.previewComposition.Location.X + ev.X;
                                    int y = this.previewComposition.Location.Y + ev.Y;
                                    _dragWindow.Image = MyController.GetImageInHole(imageHoleIndex.Value); //Get the image for the window FROM the control
                                    _dragWindow.Width = _dragWindow.Image.Width / 4;
                                    _dragWindow.Height = _dragWindow.Image.Height / 4;
                                    _dragWindow.Location = this.PointToScreen(new Point(x, y));
                                    _dragWindow.TopMost = true;
                                    _dragWindow.Show();
                                    _dragWindow.BringToFront();
                                    _dragWindow.StartDragging(this);
                                }
                            }
                        }
                    }
                
            }
            catch (Exception ex)
            {
                // Failures are logged rather than rethrown, so an image problem does not stop
                // further mouse handling.
                _logger.LogErr("Exception creating drag window! - " + ex.ToString());
            }
        }

        /// <summary>
        /// Called by the DragWindow when it is released, with the drop point taken from
        /// _dropPosition in screen coordinates. Inside the preview, a drag that started in the
        /// scroller makes the hole under the drop active and passes the dragged cell to
        /// imageCell_ImageCellTouched. A drag that started from a hole swaps the two pictures when
        /// dropped on a different hole. Outside the preview, a drop onto a TNCollageCellXL also
        /// goes to imageCell_ImageCellTouched.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            // Both drag flags are reset first, so the next press starts from a clean state however
            // this drop is handled.
            isMouseDown = false; //Reset the mouse flag
            doNotDrag = false; 

            // _dropPosition is a screen point, so it is converted to form coordinates before being
            // tested against the preview's Bounds, which use the form's coordinate space.
            if (previewComposition.Bounds.Contains(this.PointToClient(_dropPosition)))
            {
                bool out1 = false;
                if (_replacingPicture)
                {

                    try
                    {

                        // Takes the screen point directly, while the press and move handlers pass
                        // client points.
                        int? imageHoleIndex = previewComposition.GetLayerContentHoleAtScreenPoint(0, _dropPosition,
                                                                                                  out out1,
                                                                                                  null);
                        // The tag is read before the window is disposed because it holds the only
                        // reference to what was dragged.
                        object imageToAdd = _dragWindow.Tag;
                        if (_dragWindow != null)
                        {
                            _dragWindow.Dispose();
                            _dragWindow = null;
                        }

                        // Setting ActiveImageHole first means the following call sees the hole
                        // under the pointer as the active one. A drop outside any hole leaves the
                        // current active hole unchanged.
                        if (imageHoleIndex != null && imageHoleIndex.Value != MyController.ActiveImageHole)
                        {
                            MyController.ActiveImageHole = imageHoleIndex.Value;
                        }

                        imageCell_ImageCellTouched(imageToAdd, null);

                        // Clearing the flag means the next drag that starts in the preview is
                        // handled as a hole swap again.
                        _replacingPicture = false;
                        LayeredComposite = null;
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Exception in WasLetGo in FormBorderComposition: {0}", e.ToString());
                    }
                }

                else //We are dragging a hole
                {

                    try
                    {
                        int? imageHoleIndex = previewComposition.GetLayerContentHoleAtScreenPoint(0, _dropPosition,
                                                                                                  out out1,
                                                                                                  null);
                        // For a drag that started in the preview, the tag holds the source hole
                        // index set when the window was created.
                        int? firstImageHoleIndex = _dragWindow.Tag as int?;
                        // Dropping a hole onto itself or onto no hole is treated as a cancel. Only
                        // a different target hole triggers SwapPicturesInPage, after which a
                        // re-render is queued and the target becomes the active hole.
                        if (imageHoleIndex != null && imageHoleIndex.Value != firstImageHoleIndex.Value)
                        {
                            MyController.SwapPicturesInPage(firstImageHoleIndex.Value, imageHoleIndex.Value);
                            this.BeginInvoke(new MethodInvoker(RenderPreview));
                            MyController.ActiveImageHole = imageHoleIndex.Value;
                        }

                        else
                        {
                            //There was no hole in the preview that the drag window was let go on
                            if (_dragWindow != null)
                            {
                                _dragWindow.Dispose();
                                _dragWindow = null;
                            }
                            // Recording the unchanged active hole as the previous one means the
                            // next press on it counts as a second press and clears highlighting.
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
                    // Drops outside the preview are converted into smoothScrollBox1's client space
                    // to find the control under the pointer.
                    Point targetCoords = smoothScrollBox1.PointToClient(_dropPosition);
                    Control targetControl = smoothScrollBox1.GetControlAtPoint(targetCoords);
                    // Only a collage cell accepts the drop; any other control or empty space just
                    // leads to the window being disposed below.
                    if (targetControl != null && targetControl is TNCollageCellXL)
                    {
                        object imageToAdd = _dragWindow.Tag;
                        if (_dragWindow != null)
                        {
                            _dragWindow.Dispose();
                            _dragWindow = null;
                        }

                        // Same replacement path as a drop inside the preview, but the active hole
                        // is not changed first.
                        imageCell_ImageCellTouched(imageToAdd, null);

                        _replacingPicture = false;
                        LayeredComposite = null;
                    }
                }
                catch (Exception)
                {}

            }


            // Disposes the window on the swap path and on paths that threw before disposing it, so
            // no drag window remains after the release.
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }

        }

        /// <summary>
        /// Adds the picture at imageIndex to the current page and reports whether it did. If the
        /// page has fewer pictures than fixed holes, the picture fills a free hole. If the page is
        /// full and the selected layered object is a background image or a floating image, that
        /// hole's picture is replaced. Any other case, or an exception, returns false.
        /// </summary>
        public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
        {
            bool applied = false;

            try
            {
                lock (_renderLock)
                {
                    //First check if there is an empty image hole in the preview - if there is, then we will use the next available image hole
                    if (MyController.GetMyNumberOfPicturesOnCurrentPage() < MyController.FixedImageHolesOnCurrentPage)
                    {
                        // For example, with 2 pictures on a page of 3 fixed holes the count test
                        // passes, and the picture is added without touching the other two.
                        MyController.AddPictureToPage(imageIndex);
                        this.BeginInvoke(new MethodInvoker(RenderPreview));
                        applied = true;
                        return applied;
                    }
                    
                    else if (LayeredObject is ILayeredBackgroundImage || LayeredObject is FloatingImageLayer)
                    {
                        // With every hole full, the active hole's picture is deleted first, which
                        // frees a hole for the add that follows.
                        MyController.DeletePictureFromPage(MyController.ActiveImageHole, true);
                        MyController.AddPictureToPage(imageIndex);
                        this.BeginInvoke(new MethodInvoker(RenderPreview));
                        applied = true;
                        return applied;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("FormMyGreetingsComposition: Error adding the image to the page:" + e + e.StackTrace);
            }

            return applied;
        }

        #endregion

        #region SmoothScroller Stuff
        /// <summary>
        /// Rebuilds the scroller rows for the current thumbnail count. GetControl(0) is evaluated
        /// as an argument before AddPsuedoControls runs, and it stores its cell in _imageCells. For
        /// that reason the new array must exist before that line.
        /// </summary>
        protected virtual void SetupSmoothScroller()
        {
            _imageCells = null; //This must happen before the AddPsuedoControls, since it updates this object.
            smoothScrollBox1.RemoveAllRows();
            // One slot per thumbnail, indexed by controlnum; GetControl fills the slots and
            // DoneWithControl clears them.
            _imageCells = new IBatchSelectionImageCell3[MyController.NumberOfThumbnails];
            smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, GetControl(0), this, this);
        }
        #endregion


        #region IProvideIRenderables Implementation 

        /// <summary>
        /// Together these callbacks tell the scroller to render one image per control, at preview
        /// size, with a maximum dimension of 105, and to keep up to 10 renders queued.
        /// </summary>
        public bool RenderImagesByControl(Control control, int controlnum)
        {
            return true;
        }

        public ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.Preview;
        }

        /// <summary>
        /// Delivers a finished thumbnail to its cell. Calls from other threads are posted again to
        /// the UI thread with the same arguments before any cell is touched. On the UI thread, the
        /// wait indicator is hidden and the picture is shown.
        /// </summary>
        public void ImageReady(System.Drawing.Image img, System.Windows.Forms.Control control, int controlnum, int imagenum)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new IProvideIRenderablesReadyHandler(ImageReady), new object[] { img, control, controlnum, imagenum });
                return;
            }
            try
            {
                                                               
                IBatchSelectionImageCell3 cell = control as IBatchSelectionImageCell3;                
                cell.PleaseWaitVisible = false;
                cell.Picture = img;
                
                cell.PictureVisible = true;
                // A cell becomes selectable only when a non-null image arrived.
                cell.Selectable = (img != null);
                
            }
            catch (Exception e)
            {
                _logger.LogErr("Image Ready threw an error. " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Uses the product item's own rendering when that returns one. Otherwise it falls back to
        /// the item's input source if that source is itself an IRenderable, and returns null if
        /// not. controlnum indexes CurrentProductItems directly, so it must be within that list.
        /// </summary>
        public Velneto.RetailPlatform.Input.IRenderable ImageRenderable(System.Windows.Forms.Control control, int controlnum, int imagenum)
        {
            IRenderable ir = MyController.CurrentProductItems[controlnum].RenderProductItem();
            if (ir != null)
                return ir;
            else
            {
                ir = MyController.CurrentProductItems[controlnum].InputSource.Source as IRenderable;
                return ir;
            }
        }

        public int MaxDimension(System.Windows.Forms.Control control, int controlnum, int imagenum)
        {
            return 105;
        }

        public int NumberofRenders(System.Windows.Forms.Control control, int controlnum)
        {
            return 1;
        }

        /// <summary>
        /// Called when the scroller releases a cell. The array slot is cleared only when controlnum
        /// is in range (controlnum + 1 &lt;= Length, so index 4 needs a length of at least 5), and
        /// the control is then disposed.
        /// </summary>
        public void DoneWithControl(System.Windows.Forms.Control control, int controlnum)
        {
            if (_imageCells != null && controlnum + 1 <= _imageCells.Length) 
                _imageCells[controlnum] = null;
            if (control != null)
                control.Dispose();
        }

        #endregion

        #region TN32ImageCellXL events
        /// <summary>
        /// Starts a replacement drag from a scroller cell. In edit mode, with no drag already open,
        /// it creates a DragWindow tagged with the cell itself rather than a hole index. It sets
        /// _replacingPicture so WasLetGo handles the drop as a replacement instead of a swap.
        /// </summary>
        protected virtual void imageCell_MouseIsDown(object sender, EventArgs e)
        {
            TNCollageCellXL cell = sender as TNCollageCellXL;
            try
            {
                if (previewComposition.MouseMode == ImaCompositionEditor.EditMode.imaModeEdit && cell != null)
                {
                    if (_dragWindow == null)
                    {
                        _replacingPicture = true; //We don't want to allow swapping of the holes in the preview if we are starting
                                                  //the drag from the smoothScroller...
                        _dragWindow = new DragWindow();
                        _dragWindow.Opacity = 0.5;
                        _dragWindow.Tag = cell;
                        _dragWindow.Image = cell.Picture;
                        Point cursorPosition = new Point();
                        GetCursorPos(ref cursorPosition);
                        // Centres the window on the cursor using the picture's size; a cursor at
                        // (500, 400) and a 100×80 picture place the window's corner at (450, 360).
                        _dragWindow.Location = new Point(cursorPosition.X - _dragWindow.Image.Width / 2, cursorPosition.Y - _dragWindow.Image.Height / 2);
                        _dragWindow.TopMost = true;
                        _dragWindow.Show();
                        // The size is set after Show, using the cell picture's full size rather
                        // than the quarter size used for hole drags.
                        _dragWindow.Width = cell.Picture.Width;
                        _dragWindow.Height = cell.Picture.Height;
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
        /// Creates the scroller cell at position controlnum, wires its touch, mouse-down and
        /// video-extraction events, applies the video mode and records it in _imageCells. The cast
        /// to TNCollageCellXL throws unless CreateImageCell returns that type.
        /// </summary>
        public Control GetControl(int controlnum)
        {

            IBatchSelectionImageCell3 cell = CreateImageCell(controlnum);
            cell.CellIndex = controlnum;
            // The label is 1-based, so controlnum 0 shows "1".
            cell.AlternateProductText = (controlnum + 1).ToString();
            cell.UseAlternateProductText = true;
            cell.ShowProductLabel = true;
            cell.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            ((TNCollageCellXL)cell).MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            cell.ExtractVideoButtonClicked += new EventHandler(imageCell_ExtractVideoButtonClicked);
            SetVideoMode(cell);
            _imageCells[controlnum] = cell;

            return cell as Control;
        }

        #endregion
       
        public int NumOutstandingRendersToQueue()
        {
            return 10;
        }

        /// <summary>
        /// Forwards straight to the controller; the form keeps no copy of this state.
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
        #region FontPanelEvents
        /// <summary>
        /// Only asks the controller for the layout's themes; the panel is opened by
        /// MyController_ThemesLoaded, not here.
        /// </summary>
        private void changeTheme_Click(object sender, EventArgs e)
        {
            MyController.GetAllThemesForLayout();
        }

        /// <summary>
        /// Opens the change-background panel with the loaded themes. It does nothing while the form
        /// is inactive and re-posts calls from other threads to the UI thread. On failure it clears
        /// ViewBusy so the view is not left busy.
        /// </summary>
        private void MyController_ThemesLoaded(System.Collections.ArrayList themes, string layoutDesign)
        {
            try
            {
                if (!_formActive)
                    return;
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new FormSocialPrintComposition.ThemesLoadedHandler(MyController_ThemesLoaded), new object[] { themes, layoutDesign });
                    return;
                }

                // The current theme index is recorded before the new panel is built.
                _backgroundPanelThemeIndex = MyController.CurrentThemeIndex;

                _changeBackgroundPanel = null;

                // The previous panel reference is replaced by a new panel owned by this form; the
                // visibility flag is then set by hand.
                _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, themes, true, true);
                _changeBackgroundPanel.Owner = this;
                _changeBackgroundPanel.Show();
                ChangeBackgroundPanelVisible = true;
            }
            catch (Exception e)
            {
                ViewBusy = false;
                _logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + e.ToString());
            }

        }

        /// <summary>
        /// Both bounds properties return previewComposition.Bounds in the form's coordinate space.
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

        public void backgroundPanelImaViewer_MouseMove(object sender, MouseEventArgs m)
        {
        }

        public void backgroundPanelImaViewer_MouseDown(object sender, MouseEventArgs m)
        {

        }

        public void backgroundPanelImaViewer_MouseUp(object sender, MouseEventArgs m)
        {
        }

        public void backgroundPanelImaViewer_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both apply methods pass the index to the same controller call.
        /// </summary>
        public void ApplyBackgroundToLargePreview(int backgroundIndex)
        {
            MyController.ApplyBackground(backgroundIndex);
        }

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
        /// Only stores a flag; setting it does not show or hide any panel.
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

        #endregion

        #region TextPanelEvents

        /// <summary>
        /// Chooses the text layer to edit. It returns selectedLayer if that layer is text,
        /// otherwise the lowest-indexed text layer, or -1 if there is none. For example, with text
        /// at layers 1 and 3, a selection of 3 gives 3 and a selection of 0 gives 1. Every layer
        /// tag must be an IEditableLayer, or the cast throws.
        /// </summary>
        private int GetTextLayerToEdit(int selectedLayer)
        {
            int bestFound = -1;
            for (int i = 0; i < previewComposition.LayerCount; i++)
            {
                IEditableLayer layer = (IEditableLayer)previewComposition.GetLayerTag(i);
                if (layer is ILayeredText)
                {
                    MGCHelper.NodeInfo nodeText = (NodeInfo)((ILayeredObject)(ILayeredText)layer).ClientObj;
                    if (i == selectedLayer)
                        bestFound = selectedLayer;
                    else if (bestFound == -1)
                        bestFound = i;
                }
            }
            return bestFound;
        }


        private void AddTextButton_Click(object sender, EventArgs e)
        {
            yourText();     
        }

        /// <summary>
        /// Opens text editing and does nothing while the view is busy or no composite is loaded. A
        /// composite with no layered objects goes straight to the add-text screen with current
        /// layer 0. Otherwise the text layer chosen by GetTextLayerToEdit is selected and the text
        /// options panel is shown.
        /// </summary>
        private void yourText()
        {
            if (ViewBusy)
                return;

            if (LayeredComposite == null)
                return;

            if (LayeredComposite.LayeredObjectCount == 0)
            {
                MyController.CurrentLayer = 0;
                LeavingForm();
                MyController.NavigateAddText();
                return;
            }

            int found = GetTextLayerToEdit(previewComposition.SelectedLayerIndex);

            // The selection is changed only when it differs. If there is no text layer, found is
            // -1, which clears the selection before the panel opens.
            if (found != previewComposition.SelectedLayerIndex)
            {
                MyController.CurrentLayer = found;
                previewComposition.SelectedLayerIndex = found;
            }

            ShowTextOptionsPanel();

        }

        /// <summary>
        /// Maps the selected layer's text attributes to the controller's enable flags, then
        /// refreshes the panel from them. It does nothing until the text options panel exists.
        /// </summary>
        private void UpdateTextPanelButtons()
        {
            if (_textOptionsPanel == null)
                return;

            // With no objects or a non-text selection, only Add Text stays enabled and every
            // formatting control is disabled.
            if (LayeredComposite.LayeredObjectCount == 0 ||
                !(LayeredObject is ILayeredText))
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
                // The text layer's ClientObj is cast to NodeInfo, and each read-only flag in its
                // textAttributes disables the matching control.
                NodeInfo node = (NodeInfo)((ILayeredObject)LayeredObject).ClientObj;
                if (node.textAttributes.FontReadonly)
                    MyController.FontEnabled = false;
                else
                    MyController.FontEnabled = true;

                if (node.textAttributes.FontColorReadonly)
                    MyController.ColorEnabled = false;
                else
                    MyController.ColorEnabled = true;

                if (node.textAttributes.FontSizeReadonly)
                {
                    MyController.SizeUpEnabled = false;
                    MyController.SizeDownEnabled = false;
                }
                else
                {
                    // Both size buttons are enabled first, then limited by whether the selected
                    // layer can actually grow or shrink.
                    MyController.SizeUpEnabled = true;
                    MyController.SizeDownEnabled = true;
                    MyController.SizeUpEnabled = previewComposition.CanEnlargeSelectedLayer();
                    MyController.SizeDownEnabled = CanShrinkSelectedLayer();
                }

                if (node.textAttributes.JustificationReadonly)
                    MyController.AlignmentEnabled = false;
                else
                    MyController.AlignmentEnabled = true;

                if (node.textAttributes.PositionReadonly)
                    MyController.PositionEnabled = false;
                else
                    MyController.PositionEnabled = true;

                MyController.AddTextEnabled = true;
                MyController.EditTextEnabled = true;
                MyController.DeleteTextEnabled = true;

            }
            _textOptionsPanel.UpdateButtons();
        }

        /// <summary>
        /// Creates the text options panel once, owned by this form at a fixed location, and reuses
        /// it afterwards. The flags are refreshed before Show, so the panel opens with current
        /// buttons.
        /// </summary>
        private void ShowTextOptionsPanel()
        {
            if (_textOptionsPanel == null)
            {
                _textOptionsPanel = new TextOptionsPanelXL(this, true);
                _textOptionsPanel.Owner = this;
                _textOptionsPanel.Location = new Point(1480, 89);
            }
            UpdateTextPanelButtons();
            // UpdatePanelButtons then recomputes the move and size flags from the selection and
            // refreshes every open panel, including this one.
            UpdatePanelButtons();
            _textOptionsPanel.Show();            
        }

        /// <summary>
        /// Recomputes the move and size flags for the selected text layer; they are all false when
        /// nothing or non-text is selected. It then refreshes each edit panel that exists.
        /// </summary>
        private void UpdatePanelButtons()
        {
            bool noPanelVisible = true;
            if (previewComposition.SelectedLayerIndex != -1 && (LayeredObject is ILayeredText))
            {
                // Writes the four move flags through out parameters directly into the form's
                // fields.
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
                noPanelVisible = false;
            }
            if (_alignmentPanel != null)
            {
                _alignmentPanel.UpdateButtons();
                noPanelVisible = false;
            }
            if (_fontPanel != null)
            {
                _fontPanel.UpdateButtons();
                noPanelVisible = false;
            }
            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.UpdateButtons();
                noPanelVisible = false;
            }
            if (_positionPanel != null)
            {
                _positionPanel.UpdateButtons();
                noPanelVisible = false;
            }

            if (_editPicturePanel != null)
            {
                _editPicturePanel.UpdateButtons();
                noPanelVisible = false;
            }

            // Product navigation and the delete button are enabled only when every panel field
            // checked above is null.
            EnableNavProductButtons(noPanelVisible);
            DeleteProductButton.Enabled = noPanelVisible;
        }

        #endregion

      
        #region IProvideFontNameList Members

        /// <summary>
        /// The font list and size properties forward to the controller, so the panels and the form
        /// share one set of flags.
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
            get
            {
                return MyController.SizeUpEnabled;
            }
            set
            {
                MyController.SizeUpEnabled = value;
            }
        }

        public bool sizeDownEnabled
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
        /// Reacts to a child panel closing, chosen by its name. Closing the more-pictures panel
        /// restores the default message key. Closing the text options panel disposes the remaining
        /// edit panels and recomputes the buttons. Closing any text sub-dialog returns to the text
        /// options panel, and unknown names are ignored.
        /// </summary>
        public void editPanelClosedNamed(string name)
        {
            switch (name)
            {
                #region MorePicturesPanel
                case "FormMorePicturesPanel":
                    MessageTextKey = "FormMyGreetingsComposition.Message";
                    break;
                #endregion

                #region TextPanel Management
                    
                #region TextOptionsPanelXL
                case "TextOptionsPanelXL":
                    // make sure all the edit panels are disposed if they were not already
                    DisposeEditPanels();
                    UpdatePanelButtons();
                    break;
                #endregion

                #region ColorSelectionPanel2XL
                case "ColorSelectionPanel2XL":
                    ShowTextOptionsPanel();
                    break;
                #endregion

                #region PositionDialogXL
                case "PositionDialogXL":
                    ShowTextOptionsPanel();
                    break;
                #endregion
                    
                #region AlignmentDialog2XL
                case "AlignmentDialog2XL":
                    ShowTextOptionsPanel();
                    break;
                #endregion

                #region ColorSelectionDialog2XL
                case "ColorSelectionDialog2XL":
                    ShowTextOptionsPanel();
                    break;
                #endregion

                #region FontSelectionPanel2XL
                case "FontSelectionPanel2XL":
                    ShowTextOptionsPanel();
                    break;
                #endregion

                #endregion
            }
        }
        #endregion
	}
}
