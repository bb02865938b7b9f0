using ImaCompositionEditor = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor;
using LocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode;
using Microsoft.ApplicationBlocks.UIProcess;
using Microsoft.ApplicationBlocks;
using OrderFields = Velneto.PM.GUIComponents.OrderInformationFields;
using PrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using System;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.PM.GUIComponentsXL;
using System.Runtime.InteropServices;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// The social print XL composition screen's image cells, edit panels and preview members: the same as
	/// the classic screen's (FormSocialPrintComposition), with the XL panels.
	/// </summary>
	public partial class FormSocialPrintCompositionXL
	{

		// from the classic screen (FormSocialPrintComposition)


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
            cell.EditsButtonVisible = false;
            cell.Expanded = false;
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

            Control control = (Control)cell;

            // initialize the cell.
            this.InitializeImageCell(cell, index);

            control.Location = this.HorizontalImageCellLocation(index, control);
            return cell;

        }


        protected IBatchSelectionImageCell3[] ImageCell
        {
            get
            {
                return this._imageCells;
            }
        }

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
            return new TNCollageCell();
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
            int cellWidth = cell.Width;
            int cellHeight = 100 + cell.Height;

            int row = index / cellsAcross;
            int col = index % cellsAcross;

            return new Point(2 + col * cellWidth, 552 + row * cellHeight);
        }


        protected virtual Point VerticalImageCellLocation(int index, Control cell)
        {
            // retrieve various dimensions.
            int cellsAcross = 7;
            int cellWidth = cell.Width;
            int cellHeight = 1 + cell.Height;

            int row = index / cellsAcross;
            int col = index % cellsAcross;

            return new Point(686 + row * cellWidth, 83 + col * cellHeight);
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
            TNCollageCell tn20cell = (TNCollageCell)cell;

            tn20cell.EditsButtonVisible = false;
            tn20cell.EditsButtonDatabaseKey = this.CellEditsAndEnlargementsButtonKey;
            tn20cell.RegularBackgroundDatabaseKey = "FormBorderComposition.ImageCellLandscapeBackground1";
            tn20cell.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
            tn20cell.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
            tn20cell.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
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



        private void PleaseWaitNextCell()
        {
            for (int i = 0; i < this._visibleImageCells; i++)
            {
                IBatchSelectionImageCell3 cell = this.ImageCell[i];
                if (!cell.PictureVisible)
                {
                    cell.PleaseWaitVisible = true;
                    break;
                }
            }
        }

        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (this.Controller is FormSocialPrintComposition.IController3)
            {
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    UserModeSetting setting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    if (setting.Hidden || !setting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    {
                        cell.MinimizedSelection = true;
                    }
                    cell.ShowVideoTimeLabel = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    cell.VideoSelectable = MyController3.IsVideoSelectable;
                    cell.ShowVideoGlyph = MyController3.IsVideoFrameExtractionSupported(cell.CellIndex);
                }
                else
                {
                    cell.ShowVideoTimeLabel = false;
                    cell.VideoMode = false;
                    cell.ToggleMode = _toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                }
            }
        }


        protected virtual int MaximumImageDimension
        {
            get { return 105; }
        }

        private void ShowEditPanel()
        {
            if (_editPicturePanel == null)
            {
                ArrayList labelDatabaseKeys = new ArrayList(_buttonArray.Length);
                foreach (string label in _buttonArray)
                {
                    labelDatabaseKeys.Add(label);
                }
                _editPicturePanel = new FormEditPicturePanelXL(this, labelDatabaseKeys);
            }
            if (MyController.EditPicturePanelPage != -1)
            {
                _editPicturePanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
            }
            _editPicturePanel.Owner = this;
            _editPicturePanel.UpdateButtons();
            SetEditingStatus(true);
            // Remember what image we're editing so that we can tell if user has
            // selected another image and we need to update the appearance.
            _editActiveImageHole = MyController.ActiveImageHole;
            _editPicturePanel.IsEditing = false;
            if (MyController.ShouldPlayEditPanelAudio)
            {
                MyController.ShouldPlayEditPanelAudio = false;
                MediaSupport.Instance.PlayAudio("FormBorderCompositionEditPanel.Audio", AudioCategory.Menu_Navigation);
            }
            MessageTextKey = "FormBorderCompositionEditPanel.Message";
            _editPicturePanel.Show();
            MessageTextKey = "FormBorderComposition.Message";
        }

        
        private void ShowFillHolesDialog()
        {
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


        private void smoothScrollBox1_ScrollEvent(int rownum)
        {
            UpdateThumbnailSelectedStatus();
        }


        private void SetupFormForProductsSet()
        {
            // show navigation controls
            this.previousProductButton.Visible = true;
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
            if (!TextTypePanelVisible())
            {
                this.previousProductButton.Enabled = this.MyController.ActiveProductIndex == 0 ? false : true;
                this.nextProductButton.Enabled = this.MyController.ActiveProductIndex >= (this.MyController.NumberOfProducts - 1) ? false : true;
                this.DeleteProductButton.Enabled = true;
            }
            this.XofYLabel.Visible = true;

            string textKey = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY",
                new string[] {
                    (this.MyController.ActiveProductIndex + 1).ToString(),
                    MyController.NumberOfProducts.ToString()
                });

            this.XofYLabel.DatabaseKey = textKey;
            this.XofYLabel.TextDatabaseKey = textKey;
        }


        /// <summary> 
        /// Show the user a dialog return true if yes, false if no
        /// </summary>
        /// <returns>True if the user selected yes to exit</returns>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = this;
            dialog.ShowDialog();
            return dialog.ButtonPressed == 1;


        }


        private void LeavingForm()
        {
            // this flag indicates we are currently leaving (or have left) the form,
            // and that requests to update thumbnail selection status should not be
            // serviced. Prevents exceptions when trying to update selection status
            // in between time that the array of ImageCells is nulled out and
            // form is null within this method, but the IC internals still exist.
            this._formActive = false;

            if (this.Editor != null)
            {
                try
                {
                    lock (_renderLock)
                    {
                        LayeredCompositeHelper layeredComposite = this.Editor.BeginEdit(Velneto.RetailPlatform.Imaging.Common.EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                        layeredComposite.LayeredComposite = this.LayeredComposite;
                        this.Editor.EndEdit(true);
                    }
                }
                catch (Exception ex)
                {
                    if ((this.Editor != null) && (this.Editor.CurrentEdit != null) && (this.Editor.CurrentEdit.Length > 0))
                    {
                        // roll back the edit.
                        this.Editor.EndEdit(false);
                    }
                    this._logger.LogErr("Exception thrown in Leaving Form {0}", ex.ToString());
                }
            }

            this.UnHookAllEventHandlers();

            // clear image cells on the first api that is called
            _imageCells = null;

            smoothScrollBox1.RemoveAllRows(true);

            this.previewComposition.Visible = false;
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Clear();
            }
            this.DisposeEditPanels();
            MyController.EditPicturePanelPage = -1;
        }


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
                _logger.LogWarn("Error stopping, unregistering, disposing and/or nulling out _delayActivateTimer in UnHookAllEventHandlers: {0}", ex.ToString());
            }
        }


        private void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            // If PleaseWait dialog was visible, turn it off.
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.Visible = false;
            }

            if (_delayActivateTimer == null)
            {
                return;
            }

            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;

            if (this.MyController.EditPicturePanelPage >= 0)
            {
                ShowEditPanel();
            }
            else if (this.MyController.ShouldPlayAudio)
            {
                PlayAudio();
            }
            try
            {
                UpdateThumbnailSelectedStatus();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception updating thumbnail selected status in _delayActivateTimer_Tick: {0}", ex.ToString());
            }
        }


        private void UpdateThumbnailSelectedStatus()
        {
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


        public bool moveUpEnabled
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
                        bRet = _moveUpEnabled;
                    }
                    else
                    {

                        ImaCompositionEditor.RoiPanDirection ctrlRoiPanDirection = this.previewComposition.CanPanLayerContentRoi(0);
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
                    case "Rotate":
                        this.MyController.RotateEnabled = false;
                        int activeImageHole = this.MyController.RotateActiveImage();
                        previewComposition.RotateFlipLayerContentImage(0, System.Drawing.RotateFlipType.Rotate270FlipNone);
                        smoothScrollBox1.FlushRender(activeImageHole, 0, 0);
                        break;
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
            get
            {
                return false;
            }
            set
            {
                if (_editPicturePanel != null)
                {
                    _editPicturePanel.Hide();
                    _editPicturePanel.Dispose();
                    _editPicturePanel = null;
                }

                SetEditingStatus(false);
                this.previewComposition.MouseMode = ImaCompositionEditor.EditMode.Program;
                try
                {
                    Int32 rotateValue = 0;
                    MyController.ActiveImageROI = this.previewComposition.GetLayerContentRoi(0, ref rotateValue); 
                }
                catch (Exception)
                {
                }
                MyController.CommitBorderProductCrop();
                previewComposition.SelectedLayerIndex = -1;

                MyController.GetPreview();
            }
        }



        public System.Drawing.Point Position
        {
            set
            {
                _dropPosition = value;
            }

        }


        private int GetImageIndex(object sender)
        {
            IBatchSelectionImageCell3 panel = sender as IBatchSelectionImageCell3;
            if (panel == null)
            {
                return 0;
            }

            return panel.CellIndex;
        }


        private void imaViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            lock (this)
            {
                isMouseDown = false;
                this.previewComposition.MouseMode = ImaCompositionEditor.EditMode.Program; // turn off move content within a frame functionality
                doNotDrag = true;
                if (noHighlights)
                {
                    doNotDrag = false;
                }
                if (_dragWindow != null)  // This is a drag operation, if so, cleanup after...
                {
                    doNotDrag = false;
                    _dragWindow.Dispose();
                    _dragWindow = null;
                }
            }
        }

		// from the classic screen (FormSocialPrintComposition)

  private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
  {
   ILayeredObject ret = null;
   int selectedLayer = editor.SelectedLayerIndex;
   if (selectedLayer >= 0)
   {
    ret = (editor.GetLayerTag(selectedLayer) as ILayeredObject);
   }
   return ret;
  }


  private void previewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
  {
   this.LayeredObject = (IEditableLayer)tag;

   try
   {
    if (this.LayeredObject is ILayeredBackgroundImage || this.LayeredObject is ILayeredText)
    {
     switch (whatChanged)
     {
      case ImaCompositionEditor.LayerChangeMode.LayerSelected:
       //Handle Background Drag
       if (isMouseDown)
       {
        isMouseDown = false;
        if (_dragWindow != null)
        {
         doNotDrag = false;
         _dragWindow.Dispose();
         _dragWindow = null;

        }
       }

       MyController.CurrentLayer = layerIndex;

       if (this.LayeredObject is ILayeredText)
       {
        MyController.CurrentColor = ((this.LayeredObject as ILayeredText)).TextColor;
        MyController.CurrentFont = ((this.LayeredObject as ILayeredText)).TextFontName;
        MyController.Justification2 = (this.LayeredObject as ILayeredText).TextJustification;
       }
       UpdateControls(whatChanged);
       break;
      case ImaCompositionEditor.LayerChangeMode.LayerDeleted:
       // This is to guard again delete for the background layer. Layer index of zero means it's background layer.
       if (layerIndex != 0)
       {
        if (this.LayeredObject is ILayeredText)
        {
         ILayeredObject layTextToRemove = (ILayeredObject)tag;
         MGCHelper.NodeInfo nodePagView = layTextToRemove.ClientObj as MGCHelper.NodeInfo;
         ((CreativePageInfo)this.previewComposition.Tag)._nodes.Remove(nodePagView);

         int backgroundLayerIndex = 0;
         for (int index = 0; index < this.previewComposition.LayerCount; index++)
         {
          IEditableLayer layer = (IEditableLayer)previewComposition.GetLayerTag(index);
          if (layer is ILayeredBackgroundImage || layer is FloatingImageLayer)
           backgroundLayerIndex++;
         }


         LayeredComposite.RemoveLayeredObject(layerIndex - backgroundLayerIndex);
        }
        UpdateControls(whatChanged);
        MyController.CurrentLayer = -1;
        // Causes exception due to missing images when rendered and LayeredObject.Render() called, so call it on invoke when all the images have been properly deleted.
        this.BeginInvoke((MethodInvoker)this.RenderPreview);
       }
       break;
      case ImaCompositionEditor.LayerChangeMode.LayerMoved:
       LayeredObject.XLocation = val1;
       LayeredObject.YLocation = val2;

       UpdateControls(whatChanged);

       break;
      case ImaCompositionEditor.LayerChangeMode.LayerRotated:
       this.LayeredObject.RotationAngle = val1;
       break;
      case ImaCompositionEditor.LayerChangeMode.LayerResized:

       this.LayeredObject.ScaleFactor = val1;

       //THIS LOOKS LIKE A HACK BUT IT IS TO FIX resizing for text objects properly
       if (this.LayeredObject is ILayeredText)
       {
        Image img = this.LayeredObject.GetImageForEditor(this.previewComposition.LongSideSize);

        ILayeredText text = this.LayeredObject as ILayeredText;
        if (text.TextJustification.Value == 3)
         previewComposition.SetLayerImage(layerIndex, img, true);
        else
        {
         if (text.TextJustification.Value == 1)
          previewComposition.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopCenter);
         else
         {
          if (text.TextJustification.Value == 2)
           previewComposition.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopRight);
         }
        }

       }
       break;


      case ImaCompositionEditor.LayerChangeMode.LayerImageChanged:
      case ImaCompositionEditor.LayerChangeMode.LayerContentPanned:
       LayeredObject.Roi = new Roi(this.previewComposition.GetLayerRoi(layerIndex));

       if (_editPicturePanel != null)
       {
        _editPicturePanel.UpdateButtons();
       }

       break;

      case ImaCompositionEditor.LayerChangeMode.LayerFromPhotoReplaced:
      case ImaCompositionEditor.LayerChangeMode.LayerFromSinglePhotoReplaced:

       //The photo is replaced at the front in the same entry
       if (Editor is ProductInfo)
       {
        int actualIndex = 0;
        Roi r = new Roi(this.previewComposition.GetLayerContentRoi(layerIndex, ref actualIndex));
        if ((r.XLoc == 0) && (r.YLoc == 0) && (r.Height == 0) && (r.Width == 0))
        {
         this._logger.LogErr("Error in pagePreviewComposition_LayerChanged: GetLayerContentRoi() returned all RegionOfInterest of 0,0,0,0");
         break;
        }
        ((IImageDataSupplier)(Editor as ProductInfo)[actualIndex]).RegionOfInterest = r;


        if (_editPicturePanel != null)
        {
         _editPicturePanel.UpdateButtons();
        }
       }
       break;
      case ImaCompositionEditor.LayerChangeMode.ActiveHoleChanged:
       previewComposition.SuspendVisualSynchronization();

       if ((_textOptionsPanel != null) && _textOptionsPanel.Visible)
       {
        UpdateTextPanelButtons();
       }

       MyController.ActiveImageHole = (int)val1;
       MyController.PreviousActiveImageHole = (int)val2;
       MyController.CurrentLayer = 0;
       this.noHighlights = false;
       if (MyController.ActiveImageHoleEmpty)
       {
        this.BeginInvoke((MethodInvoker)this.RenderPreview);
       }
       else
       {
        if (MyController.ActiveImageHole == (int)val2)
         this.BeginInvoke((MethodInvoker)this.RenderPreview);
        else
        {
         MyController.GetPreviewWithActiveHole();
        }
       }
       break;
     }

     //To move again I need this sync here as there are no more syncs for the texts. 
     bool locked = false;
     try
     {
      Monitor.Enter(_renderLock, ref locked);
      {
       LayeredCompositeHelper helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
       helper.LayeredComposite = LayeredComposite;
       Editor.EndEdit(true);
      }
     }
     finally
     {
      if (locked)
      {
       Monitor.Exit(_renderLock);
      }
     }
    }
   }
   catch (Exception ex)
   {
    if (Editor != null && Editor.CurrentEdit != null && Editor.CurrentEdit.Length > 0)
    {
     Editor.EndEdit(false);
    }
    _logger.LogErr("Exception thrown in pagePreviewComposition_LayerChanged {0}", ex.ToString());
   }
  }


  private void UpdateControls(ImaCompositionEditor.LayerChangeMode whatChanged)
  {
   if ((LayeredObject == null) || this.previewComposition.LayerCount == 0)
   {
    return;
   }

   if (LayeredObject is ILayeredText)
   {
    UpdateTextControls(whatChanged);
    return;
   }

   if (LayeredObject is ILayeredBackgroundImage || LayeredObject is FloatingImageLayer)
   {
    UpdatePictureControls(whatChanged);
    return;
   }
  }


  private void UpdateTextControls(ImaCompositionEditor.LayerChangeMode whatChanged)
  {
   switch (whatChanged)
   {
    case ImaCompositionEditor.LayerChangeMode.LayerSelected:
     editButton.Enabled = false;
     if (_editPicturePanel != null)
     {
      MyController.EditPicturePanelPage = -1;
      SetEditingStatus(false);
      _editPicturePanel.Hide();
      _editPicturePanel.Dispose();
      _editPicturePanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_textOptionsPanel != null)
     {
      ShowTextOptionsPanel();
     }
     UpdateTextPanelButtons();
     break;

    case ImaCompositionEditor.LayerChangeMode.LayerDeleted:
     //  Text is deleted
     MyController.FontEnabled = false;
     MyController.ColorEnabled = false;
     MyController.SizeDownEnabled = false;
     MyController.SizeUpEnabled = false;
     MyController.AlignmentEnabled = false;
     MyController.PositionEnabled = false;
     MyController.EditTextEnabled = false;
     MyController.DeleteTextEnabled = false;
     UpdatePanelButtons();
     break;
    case ImaCompositionEditor.LayerChangeMode.LayerRotated:
     UpdatePanelButtons();
     break;
    case ImaCompositionEditor.LayerChangeMode.LayerResized:
     UpdatePanelButtons();
     break;
    case ImaCompositionEditor.LayerChangeMode.LayerMoved:
     break;

    default:
     this.AddTextButton.Show();
     break;
   }
  }


  private void UpdatePictureControls(ImaCompositionEditor.LayerChangeMode whatChanged)
  {
   //last chance check to see if ActiveHole is empty
   if (MyController.ActiveImageHoleEmpty)
   {

    this.editButton.Enabled = false;
   }
   else
   {
    this.editButton.Enabled = true;
   }

   switch (whatChanged)
   {
    case ImaCompositionEditor.LayerChangeMode.LayerSelected:

     if (_textOptionsPanel != null)
     {
      _textOptionsPanel.Hide();
      _textOptionsPanel.Dispose();
      _textOptionsPanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_colorPanel != null)
     {
      _colorPanel.Hide();
      _colorPanel.Dispose();
      _colorPanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_positionPanel != null)
     {
      _positionPanel.Hide();
      _positionPanel.Dispose();
      _positionPanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_fontPanel != null)
     {
      _fontPanel.Hide();
      _fontPanel.Dispose();
      _fontPanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_alignmentPanel != null)
     {
      _alignmentPanel.Hide();
      _alignmentPanel.Dispose();
      _alignmentPanel = null;
      editPanelClosedNamed("dummy");
     }
     break;
   }

   UpdatePanelButtons();
  }


  public override void KioskViewActivated()
  {
   LayeredObject = null;
   LayeredComposite = null;

   _savedBackgroundSize.Width = -1;
   _savedBackgroundSize.Height = -1;

   // display please wait dialog
   if (_pleaseWaitDlg == null)
    _pleaseWaitDlg = new PleaseWaitDialog();

   if (_pleaseWaitDlg != null)
   {
    _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
    _pleaseWaitDlg.SetLabelFontCategory(TextCategory.DialogTitle);
    _pleaseWaitDlg.Owner = Form.ActiveForm;
    _pleaseWaitDlg.Visible = true;
    _pleaseWaitDlg.BringToFront();
    _pleaseWaitDlg.Update();
   }

   this.layout1.Visible = false;
   this.layout2.Visible = false;
   this.layout3.Visible = false;
   this.layout4.Visible = false;
   _formActive = true;
   _rendering = false;

   SetEditingStatus(false);

   this.previewComposition.Visible = false;

   MyController.CreativesLoaded -= new FormSocialPrintComposition.CreativesLoadedHandler(MyController_CreativesLoaded);
   MyController.CreativesLoaded += new FormSocialPrintComposition.CreativesLoadedHandler(MyController_CreativesLoaded);

   MyController.ThemesLoaded -= new FormSocialPrintComposition.ThemesLoadedHandler(MyController_ThemesLoaded);
   MyController.ThemesLoaded += new FormSocialPrintComposition.ThemesLoadedHandler(MyController_ThemesLoaded);

   MyController.NoBordersLoaded -= new FormSocialPrintComposition.NoBordersLoadedHandler(MyController_NoBordersLoaded);
   MyController.NoBordersLoaded += new FormSocialPrintComposition.NoBordersLoadedHandler(MyController_NoBordersLoaded);

   try
   {
    //recreate Viewer in case changes to file have occured
    this.initViewer();
   }
   catch (Exception ex)
   {
    this._logger.LogInfo("FormBorderComposition: Problem disposing and reinstantiating viewer" + ex.ToString() + ex.StackTrace);
   }

   try
   {
    System.Drawing.Image cornerZoomIcon = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Enabled);
    previewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.ResizeScale, cornerZoomIcon);
   }
   catch (System.Exception)
   {
   }

   if (this.previewComposition.Width >= this.previewComposition.Height)
   {
    MyController.MaxDimension = this.previewComposition.Width;
   }
   else
   {
    MyController.MaxDimension = this.previewComposition.Height;
   }

   MyController.PreviewSize = new Size(previewComposition.Width, previewComposition.Height);
   MyController.PagePreviewReady -= new FormSocialPrintComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);
   MyController.PagePreviewReady += new FormSocialPrintComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);


   MyController.EnteringForm();

   if (MyController.IsPricingEnabled)
    orderFields.OrderTotalVisible = true;
   else
    orderFields.OrderTotalVisible = false;

   _actionButtonVisible = true;
   this.ConfigureContainerGuiElements();

   this.DeleteProductButton.Enabled = true;
   this.changeTheme.Enabled = true;

   this.changeViewLabel.Visible = true;
   this.newSourceButton.Enabled = true;

   this.NoBordersLabel.Visible = false;

   this.editButton.Enabled = false;

   _curQuantity = MyController.ProductQuantity;
   this.UpdateQuantityControl();
   this.XofYLabel.Visible = true;




   if (1 > MyController.NumberOfSources && 1 > MyController.NumberOfThumbnails)
   {
    if (_pleaseWaitDlg != null)
    {
     _pleaseWaitDlg.Visible = false;
    }
    // 3472 issue fix
    _logger.LogWarn("BatchInformation contains no valid images - backing up");
    KioskMessageBoxXL descriptionDlg = new KioskMessageBoxXL();
    descriptionDlg.TextColor = System.Drawing.Color.White;
    descriptionDlg.LabelDatabaseKeys = "Common.OK";
    descriptionDlg.ButtonDatabaseKeys = "Dialog.Button.OK";
    descriptionDlg.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
    descriptionDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
    descriptionDlg.ShowDialog();
    this.BeginInvoke(new NoImagesFoundDelegate(this.NoImagesFound));
    return;
   }

   this.MessageTextKey = "FormSocialPrintComposition.Message";

   this.SetupSmoothScroller();
   this.SetupFormForProductsSet();

   this.UpdateProductNavigationGUI();
   _initialImage = 0;

   _delayActivateTimer = new System.Windows.Forms.Timer();
   _delayActivateTimer.Tick += new EventHandler(this._delayActivateTimer_Tick);
   _delayActivateTimer.Interval = 100;
   _delayActivateTimer.Start();
  }


  private void MyController_NoBordersLoaded()
  {
   _logger.LogDebug("MyController_NoBordersLoaded - Entering");
   try
   {
    if (_formActive == false) return;
    if (this.InvokeRequired == true)
    {
     this.BeginInvoke(new FormSocialPrintComposition.NoBordersLoadedHandler(MyController_NoBordersLoaded));
     return;
    }

    _actionButtonVisible = false;
    this.ConfigureContainerGuiElements();

    this.DeleteProductButton.Enabled = false;
    this.changeTheme.Enabled = false;

    this.changeViewLabel.Visible = false;
    this.newSourceButton.Enabled = false;
    this.AddTextButton.Enabled = false;
    this.quantityDownBtn.Enabled = false;
    this.quantityUpBtn.Enabled = false;

    this.NoBordersLabel.Visible = true;
    this.Update();
   }
   catch (Exception ex)
   {
    ViewBusy = false;
    _logger.LogErr("Exception caught in MyController_NoBordersLoaded.\n" + ex.ToString());
   }
  }


  private void MyController_CreativesLoaded()
  {
   try
   {
    if (_formActive == false) return;
    if (this.InvokeRequired == true)
    {
     this.BeginInvoke(new FormSocialPrintComposition.CreativesLoadedHandler(MyController_CreativesLoaded));
     return;
    }

    if (_isChangingLayout)
    {
     UpdateLayoutTheme();
    }
    else
    {
     SetUpLayouts();
    }

    if (null != MyController.CurrentCreative)
    {
     LayeredComposite = null;
     this.BeginInvoke((MethodInvoker)this.RenderPreview);
    }
    else
    {
     throw new System.Exception("Current creative is null. Creative Category Path: ");
    }

   }
   catch (Exception ex)
   {
    ViewBusy = false;
    _logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + ex.ToString());
   }

  }


  protected virtual void RenderPreview()
  {
   //We don't have access to the editor here.
   //Call IContorller to do that
   if (_formActive == false)
    return;
   try
   {
    this._rendering = true;
    if (!MyController.AllImageHolesFilled)
     MyController.GetPreviewWithActiveHole();
    else
     MyController.GetPreview();

   }
   catch (System.Exception e)
   {
    _logger.LogErr("Error in Render Preview when calling GetPreviewWithActiveHole or GetPreview: {0}", e.ToString());
   }

   //disable any buttons that shouldn't be enabled (pan mode)
   if (MyController.ActiveImageHoleEmpty)
   {
    this.editButton.Enabled = false;
    return;
   }
   this.editButton.Enabled = true;

  }


  private void SetUpLayouts()
  {
   MyController.SetInitialProduct();
   if (null != MyController.GetLayoutImage(0))
   {
    this.layout1.PreRenderedImageSource = MyController.GetLayoutImage(0);
    this.layout1.Visible = true;
    this.layout1.Update();
   }
   if (null != MyController.GetLayoutImage(1))
   {
    this.layout2.PreRenderedImageSource = MyController.GetLayoutImage(1);
    this.layout2.Visible = true;
    this.layout2.Update();
   }
   if (null != MyController.GetLayoutImage(2))
   {
    this.layout3.PreRenderedImageSource = MyController.GetLayoutImage(2);
    this.layout3.Visible = true;
    this.layout3.Update();
   }
   if (null != MyController.GetLayoutImage(3))
   {
    this.layout4.PreRenderedImageSource = MyController.GetLayoutImage(3);
    this.layout4.Visible = true;
    this.layout4.Update();
   }

   switch (MyController.CurrentLayoutIndex)
   {
    case 0:
     this.layout1.ShowCropBox = true;
     this.layout2.ShowCropBox = false;
     this.layout3.ShowCropBox = false;
     this.layout4.ShowCropBox = false;
     break;
    case 1:
     this.layout2.ShowCropBox = true;
     this.layout1.ShowCropBox = false;
     this.layout3.ShowCropBox = false;
     this.layout4.ShowCropBox = false;
     break;
    case 2:
     this.layout3.ShowCropBox = true;
     this.layout2.ShowCropBox = false;
     this.layout1.ShowCropBox = false;
     this.layout4.ShowCropBox = false;
     break;
    case 3:
     this.layout4.ShowCropBox = true;
     this.layout2.ShowCropBox = false;
     this.layout3.ShowCropBox = false;
     this.layout1.ShowCropBox = false;
     break;
    default:
     this.layout1.ShowCropBox = true;
     this.layout2.ShowCropBox = false;
     this.layout3.ShowCropBox = false;
     this.layout4.ShowCropBox = false;
     break;
   }
  }


  private bool CanShrinkSelectedLayer()
  {
   int selectedLayerIndex = previewComposition.SelectedLayerIndex;
   Object tag = null;
   double angle = 0;
   double locX = 0;
   double locY = 0;
   double scale = 0;
   previewComposition.GetLayerInfo(selectedLayerIndex, ref tag, ref locX, ref locY, ref scale, ref angle);
   if (scale <= minScale)
   {
    return false;
   }
   return true;
  }
	}
}
