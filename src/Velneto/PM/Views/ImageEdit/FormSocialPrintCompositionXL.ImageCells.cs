/*
 * Builds and lays out the thumbnail image cells of a composition form, and runs the picture edit
 * panel that pans, zooms, rotates and hands off to edits for the selected layer of the preview
 * composition. Each cell gets neutral defaults, then per-form initialization, then a grid position
 * in the scroll box. Cell quantities are refreshed from the controller on scroll and when the
 * one-shot delay timer fires. The timer tick can also reopen the edit panel on a saved page.
 * LeavingForm clears the active flag first, commits the layered composite under the render lock,
 * and unhooks handlers before nulling the cell array, so that late events find no live cells.
 * Opening the edit panel disables product navigation and deletion; closing it re-enables them,
 * commits the crop and requests a new preview.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Social Print composition view: its image cells and its picture edit panel.
    /// </summary>
    public partial class FormSocialPrintCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskActionSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables, IChangeBackgroundPanel, ITextEditPanel, IProvideFontNameList
    {

        #region Image Cells
        /// <summary>
        /// creates and initialized an ImageCell based on the index.
        /// </summary>
        /// <param name="index">index of the imagecell.</param>
        /// <returns> the imagecell.</returns>
        private IBatchSelectionImageCell3 CreateImageCell(int index)
        {
            // create the imagecell
            IBatchSelectionImageCell3 cell = this.InstantiateImageCell();
            //
            // set defaults to account for flaws (shortcomings) in the API.
            //
            cell.CellIndex = 0;
            // Every cell starts from the same neutral state before InitializeImageCell runs.
            // CellIndex is set to 0 whatever index is passed, so here the index only feeds the
            // control name and the grid position. MaximumQuantity starts at -1 and Quantity at 0.
            cell.EditsButtonVisible = false;
            cell.Expanded = false;
            // Cells that implement IBatchSelectionImageCell4 have their Title cleared; for all
            // other cells the Filename is cleared instead.
            if (cell is IBatchSelectionImageCell4)
            {
                ((IBatchSelectionImageCell4)cell).Title = "";
            }
            else
            {
                cell.Filename = "";
            }
            cell.ImageID = "";
            cell.MaximumQuantity = -1;
            cell.PictureVisible = false;
            cell.ProductInfo = "";
            cell.Quantity = 0;
            cell.Selectable = true;
            cell.ToggleMode = true;
            cell.WarningVisible = false;

            // The cast to Control needs InstantiateImageCell to return a WinForms control, because
            // the location and size are read and set through it.
            Control control = (Control)cell;

            // initialize the cell.
            this.InitializeImageCell(cell, index);

            // The position is worked out after InitializeImageCell has run, so it uses the
            // control's Width and Height as they stand after initialization.
            control.Location = this.HorizontalImageCellLocation(index, control);
            return cell;

        }

        /// <summary>
        /// Subclasses may override this virtual count; the base form returns a fixed 7.
        /// </summary>
        protected virtual int ImageCellCount
        {
            get
            {
                return 7;
            }
        }

        /// <summary>
        /// Instantiates a new image cell against which editing can be performed.
        /// </summary>
        /// <returns>
        /// The new image cell.
        /// </returns>
        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
            // Any override of this method must also override InitializeImageCell, because the base
            // initializer casts the cell to TNCollageCellXL and would throw InvalidCastException
            // for any other cell type.
            return new TNCollageCellXL();
        }

        /// <summary>
        /// Indicates where the specified image cell should be placed, horzontally.
        /// </summary>
        /// <param name="index">
        /// The image cell's index.
        /// </param>
        /// <param name="cell">
        /// The image cell.
        /// </param>
        protected virtual Point HorizontalImageCellLocation(int index, Control cell)
        {
            // retrieve various dimensions.
            int cellsAcross = 7;
            // Cells fill rows seven across, left to right. Each row's pitch is the cell height
            // plus 100 pixels, and the column pitch is the cell width with no gap.
            int cellWidth = cell.Width;
            int cellHeight = 100 + cell.Height;

            // Worked example: index 8 with a 120×150 cell gives row 1 and col 1. The location is
            // then (51 + 120, 828 + 250), which is (171, 1078).
            int row = index / cellsAcross;
            int col = index % cellsAcross;

            // the cells stand in the scroller (smoothScrollBox1), 2 pixels in from its corner
            return new Point(51 + col * cellWidth, 828 + row * cellHeight);
        }

        /// <summary>
        /// Performs any initialization of the imagecell required of subclasses.
        /// </summary>
        /// <param name="cell">
        /// The image cell.
        /// </param>
        /// <param name="index">
        /// The image cell's indx.
        /// </param>
        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            // This hard cast ties the initializer to the cell type created by the base
            // InstantiateImageCell.
            TNCollageCellXL tn20cell = (TNCollageCellXL)cell;

            tn20cell.EditsButtonVisible = false;
            // The key for the edits button comes from a virtual property, so subclasses can change
            // that icon without overriding the whole initializer.
            tn20cell.EditsButtonDatabaseKey = this.CellEditsAndEnlargementsButtonKey;
            tn20cell.RegularBackgroundDatabaseKey = "FormBorderComposition.ImageCellLandscapeBackground1";
            tn20cell.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
            tn20cell.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
            tn20cell.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            // The control name is built from the grid index, so cell 3 becomes "imageCell3".
            tn20cell.Name = "imageCell" + index;
        }

        /// <summary>
        /// Retrieves the key indicating where edits and enlargments icon is stored.
        /// </summary>
        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get
            {
                return "TN6ImageCell.EditsEnlargements";
            }
        }

        #endregion

        /// <summary>
        /// Switches a cell between video presentation and normal presentation according to the
        /// controller's view of the cell's source. Nothing is changed when the controller does not
        /// implement IController3.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (this.Controller is FormSocialPrintComposition.IController3)
            {
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    // If the video extraction user-mode setting is hidden or disabled, the video
                    // cell is shown with a minimized selection.
                    UserModeSetting setting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    if (setting.Hidden || !setting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    {
                        cell.MinimizedSelection = true;
                    }
                    // Video cells always use toggle mode. Whether they can be selected, and
                    // whether the frame-extraction glyph is shown, are both asked of the
                    // controller for this cell index.
                    cell.ShowVideoTimeLabel = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    cell.VideoSelectable = MyController3.IsVideoSelectable;
                    cell.ShowVideoGlyph = MyController3.IsVideoFrameExtractionSupported(cell.CellIndex);
                }
                else
                {
                    // For non-video cells, toggle mode goes back to the form's _toggleMode value,
                    // selection is re-enabled, and the video time text and glyph are cleared.
                    cell.ShowVideoTimeLabel = false;
                    cell.VideoMode = false;
                    cell.ToggleMode = _toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                }
            }
        }

        private void ShowEditPanel()
        {
            // The panel is created lazily and reused afterwards. Its label database keys are
            // copied from _buttonArray into an ArrayList on first use only, so later changes to
            // _buttonArray do not reach an existing panel.
            if (_editPicturePanel == null)
            {
                ArrayList labelDatabaseKeys = new ArrayList(_buttonArray.Length);
                foreach (string label in _buttonArray)
                {
                    labelDatabaseKeys.Add(label);
                }
                _editPicturePanel = new FormEditPicturePanelXL(this, labelDatabaseKeys);
            }
            // A page of -1 means no saved page, so the panel keeps its current page; any other
            // value reopens the page that was recorded before.
            if (MyController.EditPicturePanelPage != -1)
            {
                _editPicturePanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
            }
            _editPicturePanel.Owner = this;
            _editPicturePanel.UpdateButtons();
            // Entering editing mode disables previous/next product navigation and product deletion
            // until editPanelClosed is set.
            SetEditingStatus(true);
            // Remember what image we're editing so that we can tell if user has
            // selected another image and we need to update the appearance.
            _editActiveImageHole = MyController.ActiveImageHole;
            // Storing the active image hole lets a later check notice that a different image was
            // chosen while the panel is open.
            _editPicturePanel.IsEditing = false;
            // The flag is cleared before the audio plays, so the edit panel prompt is heard once
            // until the controller sets the flag again.
            if (MyController.ShouldPlayEditPanelAudio)
            {
                MyController.ShouldPlayEditPanelAudio = false;
                MediaSupport.Instance.PlayAudio("FormBorderCompositionEditPanel.Audio", AudioCategory.Menu_Navigation);
            }
            // The edit-panel message key is in effect only for the span of the Show call; right
            // after it, the form's regular composition message key is put back.
            MessageTextKey = "FormBorderCompositionEditPanel.Message";
            _editPicturePanel.Show();
            MessageTextKey = "FormBorderComposition.Message";
        }
        
        private void ShowFillHolesDialog()
        {
            // This is a one-button alert: a single OK button, AutoDismissSeconds set to 0, and the
            // owner set to this form. It shares all its settings with ShowNoProductsDialog except
            // the message key.
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBorderComposition.LayoutNeedToFillHoles";
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        private void ShowNoProductsDialog()
        {
            // This uses the same one-button alert setup as ShowFillHolesDialog, with a different
            // message key.
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBorderComposition.NoProducts";
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        /// <summary>
        /// The row number is ignored. Any scroll refreshes the quantities of all visible cells,
        /// because scrolling can change which cells are visible.
        /// </summary>
        private void smoothScrollBox1_ScrollEvent(int rownum)
        {
            UpdateThumbnailSelectedStatus();
        }

        private void SetupFormForProductsSet()
        {
            // show navigation controls
            this.previousProductButton.Visible = true;
            // Only visibility is set here. Whether the buttons are enabled is decided in
            // UpdateProductNavigationGUI.
            this.nextProductButton.Visible = true;
            this.changeViewLabel.Visible = true;
            this.XofYLabel.Visible = true;
        }

        /// <summary>
        /// Updates the product navigation GUI based on the values of the properties
        /// <see cref="Controller.ActiveProductIndex"/> and <see cref="Controller.NumberOfProducts"/>.
        /// </summary>
        private void UpdateProductNavigationGUI()
        {
            // While the text type panel is visible, the enabled states of the navigation and
            // delete buttons are left as they are.
            if (!TextTypePanelVisible())
            {
                // Worked example with 3 products: at index 0, Previous is disabled and Next is
                // enabled. At index 2, Next is disabled because 2 >= 3 - 1. With 0 products, Next
                // is disabled because 0 >= -1.
                this.previousProductButton.Enabled = this.MyController.ActiveProductIndex == 0 ? false : true;
                this.nextProductButton.Enabled = this.MyController.ActiveProductIndex >= (this.MyController.NumberOfProducts - 1) ? false : true;
                this.DeleteProductButton.Enabled = true;
            }
            this.XofYLabel.Visible = true;

            // The label arguments are one-based, so index 0 of 3 products produces the arguments
            // "1" and "3".
            string textKey = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY",
                new string[] {
                    (this.MyController.ActiveProductIndex + 1).ToString(),
                    MyController.NumberOfProducts.ToString()
                });

            // The substituted text string is assigned to both key properties of the label.
            this.XofYLabel.DatabaseKey = textKey;
            this.XofYLabel.TextDatabaseKey = textKey;
        }

        /// <summary> 
        /// Show the user a dialog return true if yes, false if no
        /// </summary>
        /// <returns>True if the user selected yes to exit</returns>
        protected bool ShowDiscardChangesWarning()
        {
            // The buttons are in the order Cancel, then Continue, with labels matched by position.
            // AutoDismissSeconds is 0.
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = this;
            dialog.ShowDialog();
            // The method returns true only when button index 1 (Continue) was pressed; Cancel and
            // every other outcome return false.
            return dialog.ButtonPressed == 1;


        }

        /// <summary>
        /// Tears down the form's live state before navigating away. Callers such as NoImagesFound
        /// depend on it to run before the controller changes views.
        /// </summary>
        private void LeavingForm()
        {
            // this flag indicates we are currently leaving (or have left) the form,
            // and that requests to update thumbnail selection status should not be
            // serviced. Prevents exceptions when trying to update selection status
            // in between time that the array of ImageCells is nulled out and
            // form is null within this method, but the IC internals still exist.
            this._formActive = false;

            // The current layered composite is written back through an edit inside _renderLock, so
            // it cannot overlap another holder of that lock.
            if (this.Editor != null)
            {
                try
                {
                    lock (_renderLock)
                    {
                        // BeginEdit opens a LayeredCompositeName edit, and EndEdit(true) commits
                        // it.
                        LayeredCompositeHelper layeredComposite = this.Editor.BeginEdit(Velneto.RetailPlatform.Imaging.Common.EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                        layeredComposite.LayeredComposite = this.LayeredComposite;
                        this.Editor.EndEdit(true);
                    }
                }
                catch (Exception ex)
                {
                    // On failure, EndEdit(false) runs only when an edit name is still pending, so
                    // an edit that is open is not left behind. The exception is then logged and
                    // teardown goes on.
                    if ((this.Editor != null) && (this.Editor.CurrentEdit != null) && (this.Editor.CurrentEdit.Length > 0))
                    {
                        // roll back the edit.
                        this.Editor.EndEdit(false);
                    }
                    this._logger.LogErr("Exception thrown in Leaving Form {0}", ex.ToString());
                }
            }

            // Handlers are unhooked before the cell array is nulled. This stops scroll events from
            // reaching UpdateThumbnailSelectedStatus after the cells are gone.
            this.UnHookAllEventHandlers();

            // clear image cells on the first api that is called
            _imageCells = null;

            // The scroll box rows are removed after the field is cleared, so the cell controls are
            // gone both from the form's array and from the scroller.
            smoothScrollBox1.RemoveAllRows(true);

            this.previewComposition.Visible = false;
            // The please-wait label list is cleared under its own lock, since it is guarded by
            // that object.
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Clear();
            }
            this.DisposeEditPanels();
            // Resetting the page to -1 means the next activation does not reopen the edit panel.
            MyController.EditPicturePanelPage = -1;
        }

        /// <summary>
        /// Removing handlers with new delegate instances works because .NET delegate equality
        /// compares the target and the method. Each controller event handler added for this form is
        /// matched and removed.
        /// </summary>
        private void UnHookAllEventHandlers()
        {
            this.MyController.PagePreviewReady -= new FormSocialPrintComposition.PagePreviewReadyHandler(this.MyController_PagePreviewReady);
            this.MyController.CreativesLoaded -= new FormSocialPrintComposition.CreativesLoadedHandler(this.MyController_CreativesLoaded);
            this.MyController.ThemesLoaded -= new FormSocialPrintComposition.ThemesLoadedHandler(this.MyController_ThemesLoaded);
            this.MyController.NoBordersLoaded -= new FormSocialPrintComposition.NoBordersLoadedHandler(this.MyController_NoBordersLoaded);

            // unhook the scroll handler for activating/inactivating slots
            this.smoothScrollBox1.ScrollEvent -= new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);  

            // Attempt to unregister these handlers; if for some reason
            // they aren't registered isn't an error. The .NET FrameWork performs
            // error checking and ignores the request silently if not applicable;
            // no additional defensive code required.

            try
            {
               
                // unregister the delay activate timer.
                _delayActivateTimer.Tick -= new EventHandler(this._delayActivateTimer_Tick);

                // cease the timer.
                _delayActivateTimer.Stop();

                // dispose of and nullify the timer.
                _delayActivateTimer.Dispose(); _delayActivateTimer = null;
            }
            catch (Exception ex)
            {
                // If the timer tick has already disposed the timer and nulled the field, the first
                // statement in the try throws. That case ends here as a logged warning rather than
                // an error.
                _logger.LogWarn("Error stopping, unregistering, disposing and/or nulling out _delayActivateTimer in UnHookAllEventHandlers: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// One-shot handler for the delayed activation. It hides any please-wait dialog, retires
        /// the timer, and then either reopens the edit panel or plays the page audio.
        /// </summary>
        private void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            // If PleaseWait dialog was visible, turn it off.
            if (_pleaseWaitDlg != null)
            {
                // The please-wait dialog is hidden before the null-timer check, so it is hidden
                // even on a tick that arrives after the timer was retired.
                _pleaseWaitDlg.Visible = false;
            }

            // A null field means the timer has already been retired by an earlier tick or by
            // UnHookAllEventHandlers, so nothing more is done.
            if (_delayActivateTimer == null)
            {
                return;
            }

            // The timer is stopped, unhooked and disposed on its first tick, so everything after
            // this point runs at most once per timer.
            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;

            // A saved edit panel page (0 or more) takes precedence, and audio is played only when
            // no page is saved.
            if (this.MyController.EditPicturePanelPage >= 0)
            {
                ShowEditPanel();
            }
            else if (this.MyController.ShouldPlayAudio)
            {
                PlayAudio();
            }
            // A failure while refreshing quantities, for example when the cell array has already
            // been nulled, is logged and does not escape the timer tick.
            try
            {
                UpdateThumbnailSelectedStatus();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception updating thumbnail selected status in _delayActivateTimer_Tick: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Only non-null cells that are visible are refreshed. Each gets its quantity from the
        /// controller by its CellIndex and is then repainted. The array itself must not be null.
        /// </summary>
        private void UpdateThumbnailSelectedStatus()
        {
            // The length is read into i once, before the loop starts.
            for (int i = _imageCells.Length, ii = 0; ii < i; ii++)
            {
                if (_imageCells[ii] != null && _imageCells[ii].Visible)
                {
                    _imageCells[ii].Quantity = this.MyController.GetThumbnailQuantity(_imageCells[ii].CellIndex);
                    _imageCells[ii].Update();
                }
            }
        }
        
        /// <summary>
        /// Leaves the form and asks the controller to change the device when no images are found.
        /// </summary>
        protected void NoImagesFound()
        { 
            // Teardown runs before ChangeDevice, so the form's handlers and timer are gone before
            // the controller moves to another view.
            LeavingForm(); // Cleans up flags for navigation.
            this.MyController.ChangeDevice();
        }

        /// <summary>
        /// Sets the UI appropriately for editing or not.
        /// </summary>
        /// <param name="newStatus">
        /// If true, editing; If false, not editing
        /// </param>
        private void SetEditingStatus(bool newStatus)
        {
            // Editing and navigation are mutually exclusive. For example, passing true disables
            // previous/next and delete, and passing false enables them again.
            this._editing = newStatus;

            this.EnableNavProductButtons(!newStatus);

            if (newStatus)
            {
                this.DeleteProductButton.Enabled = false;
            }
            else
            {
                this.DeleteProductButton.Enabled = true;
            }
        }

        #region IEditPicturePanel contract
        /// <summary>
        /// The getter returns false when no layer is selected or when the check throws. For a text
        /// layer it returns the cached _moveUpEnabled flag. For other layers it tests the Up bit of
        /// the pan directions that layer 0 allows. The setter ignores its value.
        /// </summary>
        public bool moveUpEnabled
        {
            get
            {

                bool bRet = false;
                try
                {
                    // SelectedLayerIndex is -1 when no layer is selected, which means no movement
                    // is possible.
                    if (this.previewComposition.SelectedLayerIndex == -1)
                        return bRet;
                    if (LayeredObject is ILayeredText)
                    {
                        bRet = _moveUpEnabled;
                    }
                    else
                    {

                        ImaCompositionEditor.RoiPanDirection ctrlRoiPanDirection = this.previewComposition.CanPanLayerContentRoi(0);
                        // The pan result is a set of direction flags. If it holds both Up and
                        // Left, for example, this getter and moveLeftEnabled both return true.
                        bRet = (ctrlRoiPanDirection & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up;
                    }

                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if moveUpEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return bRet;
            }
            set { }
        }

        /// <summary>
        /// This mirrors moveUpEnabled, but tests the Down bit and the cached _moveDownEnabled flag
        /// for text layers.
        /// </summary>
        public bool moveDownEnabled
        {
            get
            {
                bool bRet = false;
                try
                {
                    if (this.previewComposition.SelectedLayerIndex == -1)
                        return bRet;
                    if (LayeredObject is ILayeredText)
                    {
                        bRet = _moveDownEnabled;
                    }
                    else
                    {

                        ImaCompositionEditor.RoiPanDirection ctrlRoiPanDirection = this.previewComposition.CanPanLayerContentRoi(0);
                        bRet = (ctrlRoiPanDirection & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down;
                    }

                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if moveUpEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return bRet;
            }
            set { }
        }
        /// <summary>
        /// Returns a flag indicating whether 'move' left is currently possible.
        /// </summary>
        public bool moveLeftEnabled
        {
            // This mirrors moveUpEnabled, but tests the Left bit and the cached _moveLeftEnabled
            // flag for text layers.
            get
            {
                bool bRet = false;
                try
                {
                    if (this.previewComposition.SelectedLayerIndex == -1)
                        return bRet;
                    if (LayeredObject is ILayeredText)
                    {
                        bRet = _moveLeftEnabled;
                    }
                    else
                    {

                        ImaCompositionEditor.RoiPanDirection ctrlRoiPanDirection = this.previewComposition.CanPanLayerContentRoi(0);
                        bRet = (ctrlRoiPanDirection & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left;
                    }

                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if moveLeftEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return bRet;
            }
            set { }
        }
        /// <summary>
        /// Returns a flag indicating whether 'move' right is currently possible.
        /// </summary>
        public bool moveRightEnabled
        {
            // This mirrors moveUpEnabled, but tests the Right bit and the cached _moveRightEnabled
            // flag for text layers.
            get
            {
                bool bRet = false;
                try
                {
                    if (this.previewComposition.SelectedLayerIndex == -1)
                        return bRet;
                    if (LayeredObject is ILayeredText)
                    {
                        bRet = _moveRightEnabled;
                    }
                    else
                    {
                        ImaCompositionEditor.RoiPanDirection ctrlRoiPanDirection = this.previewComposition.CanPanLayerContentRoi(0);
                        bRet = (ctrlRoiPanDirection & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right;
                    }

                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if moveRightEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return bRet;
            }
            set { }
        }
        /// <summary>
        /// Returns a flag indicating whether zooming in is currently possible.
        /// </summary>
        public bool zoomInEnabled
        {
            // The answer comes from the preview's zoom check for layer 0. Any exception is logged
            // and reported as false, and the setter ignores its value.
            get
            {
                bool bRet = false;
                try
                {
                    bRet = this.previewComposition.CanZoomContentIn(0);
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if zoomIn in FormBorderComposition: {0}", exc.ToString());
                }
                return bRet;
            }
            set { }
        }
        /// <summary>
        /// Returns a flag indicating whether zooming out is currently possible.
        /// </summary>
        public bool zoomOutEnabled
        {
            // The answer comes from the preview's zoom-out check for layer 0. Any exception is
            // logged and reported as false.
            get
            {
                bool bRet = false;
                try
                {
                    bRet = this.previewComposition.CanZoomContentOut(0);
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if zoomOutEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return bRet;
            }
            set { }
        }


        /// <summary>
        /// Routes an edit panel button by its tag string. Pan and zoom act on layer 0 of the
        /// preview in place. Edit buttons close the panels and hand control to the controller. A
        /// tag that matches no case does nothing, and exceptions are logged rather than thrown.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            try
            {
                switch (buttonTag)
                {
                    case "ZoomIn":
                        this.previewComposition.ZoomLayerContentIn(0);
                        break;
                    case "ZoomOut":
                        this.previewComposition.ZoomLayerContentOut(0);
                        break;
                    case "moveLeft":
                        this.previewComposition.PanLayerContentRoi(0, ImaCompositionEditor.RoiPanDirection.Left);
                        break;
                    case "moveRight":
                        this.previewComposition.PanLayerContentRoi(0, ImaCompositionEditor.RoiPanDirection.Right);
                        break;
                    case "moveUp":
                        this.previewComposition.PanLayerContentRoi(0, ImaCompositionEditor.RoiPanDirection.Up);
                        break;
                    case "moveDown":
                        this.previewComposition.PanLayerContentRoi(0, ImaCompositionEditor.RoiPanDirection.Down);
                        break;
                    // Rotation is disabled while it runs. The controller rotates the active image
                    // and returns its hole index. The preview is rotated with Rotate270FlipNone,
                    // and the scroll box render for that hole is flushed so its thumbnail is
                    // redrawn.
                    case "Rotate":
                        this.MyController.RotateEnabled = false;
                        int activeImageHole = this.MyController.RotateActiveImage();
                        previewComposition.RotateFlipLayerContentImage(0, System.Drawing.RotateFlipType.Rotate270FlipNone);
                        smoothScrollBox1.FlushRender(activeImageHole, 0, 0);
                        break;
                    // Before the enhancement edit starts, the current layer-0 region of interest
                    // is stored on the controller and the crop is committed. If reading the region
                    // fails, that is logged and the edit goes ahead anyway.
                    case "Enhancement":
                        DisposeEditPanels();
                        try
                        {
                            Int32 rotateValue = 0;
                            MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0, ref rotateValue);
                        }
                        catch (Exception exc)
                        {
                            _logger.LogErr("Error setting the active image ROI in Enhancement button press {0}", exc.ToString());
                        }

                        MyController.CommitBorderProductCrop();
                        MyController.EnhancePictureEdit();
                        break;
                    // Each of these edit buttons disposes the edit panels first and then asks the
                    // controller to start its edit, without committing the crop.
                    case "RetouchEditButton":
                        DisposeEditPanels();
                        MyController.RetouchPictureEdit();
                        break;
                    case "PetEyeEditButton":
                        DisposeEditPanels();
                        MyController.PetEyePictureEdit();
                        break;
                    case "RedEyeEditButton":
                        DisposeEditPanels();
                        MyController.RedEyePictureEdit();
                        break;
                    case "BritContEditButton":
                        DisposeEditPanels();
                        MyController.BritContPictureEdit();
                        break;
                    case "SepiaEditButton":
                        DisposeEditPanels();
                        MyController.SepiaPictureEdit();
                        break;
                    case "ColorAdjustEditButton":
                        DisposeEditPanels();
                        MyController.ColorAdjustPictureEdit();
                        break;
                    case "VibrancyEditButton":
                        DisposeEditPanels();
                        MyController.ColorRestoreEdit();
                        break;
                    case "ZoomCropEditButton":
                        DisposeEditPanels();
                        MyController.ZoomCropPictureEdit();
                        break;
                    case "AddTextEditButton":
                        DisposeEditPanels();
                        MyController.AddPictureTextEdit();
                        break;
                    // MoreEdits stores the layer-0 region of interest in the same way as
                    // Enhancement. It does not commit the crop before calling EditButtonClicked.
                    case "MoreEdits":
                        DisposeEditPanels();
                        try
                        {
                            Int32 rotateValue = 0;
                            MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0, ref rotateValue);
                        }
                        catch (Exception exc)
                        {
                            _logger.LogErr("Error setting the active image ROI in Enhancement button press {0}", exc.ToString());
                        }

                        MyController.EditButtonClicked();
                        break;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception in AnyButtonClicked {0}", e.ToString());
            }
        }

        /// <summary>
        /// editPanelClosed is the only property IEditPicturePanel has that view will set, not get.
        /// </summary>
        public bool editPanelClosed
        {
            // The getter always returns false. Only the setter has an effect, and it runs the same
            // way for true and for false.
            get
            {
                return false;
            }
            set
            {
                // The panel is hidden, disposed and nulled, so the next ShowEditPanel call builds
                // a fresh one.
                if (_editPicturePanel != null)
                {
                    _editPicturePanel.Hide();
                    _editPicturePanel.Dispose();
                    _editPicturePanel = null;
                }

                SetEditingStatus(false);
                // Mouse mode goes back to Program when the panel closes, so dragging no longer
                // moves content inside the frame.
                this.previewComposition.MouseMode = ImaCompositionEditor.EditMode.Program;
                try
                {
                    // The final region of interest is saved before the crop is committed. Failures
                    // while reading it are ignored, and the commit still runs.
                    Int32 rotateValue = 0;
                    MyController.ActiveImageROI = this.previewComposition.GetLayerContentRoi(0, ref rotateValue); 
                }
                catch (Exception)
                {
                }
                MyController.CommitBorderProductCrop();
                // The selection is cleared and a new preview is requested. With SelectedLayerIndex
                // at -1, all four move getters return false.
                previewComposition.SelectedLayerIndex = -1;

                MyController.GetPreview();
            }
        }

        #endregion //implementation of IEditPicturePanel contract

        #region IChangeBackgroundPanel Required Methods
        /// <summary>
        /// This property is write-only. The drop point is stored in _dropPosition for later use.
        /// </summary>
        public System.Drawing.Point Position
        {
            set
            {
                _dropPosition = value;
            }

        }
        #endregion IChangeBackgroundPanel Required Methods

        /// <summary>
        /// Returns the cell index of the sender, or 0 when the sender is not an image cell. That
        /// fallback is the same value a real first cell would return.
        /// </summary>
        private int GetImageIndex(object sender)
        {
            IBatchSelectionImageCell3 panel = sender as IBatchSelectionImageCell3;
            if (panel == null)
            {
                return 0;
            }

            return panel.CellIndex;
        }

        /// <summary>
        /// Ends a press on the preview under a lock on the form. It clears the mouse-down state and
        /// returns the mouse mode to Program. It then settles doNotDrag and disposes any drag
        /// window.
        /// </summary>
        private void imaViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            lock (this)
            {
                isMouseDown = false;
                this.previewComposition.MouseMode = ImaCompositionEditor.EditMode.Program; // turn off move content within a frame functionality
                // doNotDrag stays true unless highlights are off or a drag window existed. In
                // either of those cases it is reset to false.
                doNotDrag = true;
                if (noHighlights)
                {
                    doNotDrag = false;
                }
                // A non-null drag window means this mouse-up ends a drag, so the window is
                // disposed and cleared.
                if (_dragWindow != null)  // This is a drag operation, if so, cleanup after...
                {
                    doNotDrag = false;
                    _dragWindow.Dispose();
                    _dragWindow = null;
                }
            }
        }
        
    }

}
