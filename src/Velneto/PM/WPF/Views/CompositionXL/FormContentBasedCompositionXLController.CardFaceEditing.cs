/*
 * Edits card faces and manages the product for the content-based composition screen.
 * BeginEditOnCardFace loads the face preview and the selected hole's content, as image content or
 * an added text layer, into the WPF editor. EndEditOnCardFace later commits or discards that edit
 * according to _doCommitEdit and resets the shared layer fields. Product items are placed into
 * free-form safe regions or into fixed holes. On cube faces, fixed holes are rotated by hints read
 * once from the face's CTS XML file. Other helpers clear the product and session State before
 * navigation, save State, hide edit buttons from filters, auto-add selected images per card class,
 * and open or close the edit and text trays.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    using Velneto.MITETEC.Helpers;
    using Velneto.PM.AppObjects;
    using Velneto.PM.MIKEObjects;
    using Velneto.PM.Views.ImageEdit;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Gui.WPF;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.SpecialtyProduct;
    using Velneto.RetailPlatform.SpecialtyProduct.Common;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Text;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Velneto.RetailPlatform.GreetingCard;
    using Velneto.PM.WPF.Models;
    using Velneto.RetailPlatform.Collage;
    using Velneto.RetailPlatform.Imaging.EditHelpers;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.PM.WPF.Views.SelectionXL;
    using SharpVectors.Dom.Resources;
    using Velneto.PM.Common.Session;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Velneto.PM.WPF.Views.CompositionXL.Common;
    using MessageWindowType = Velneto.RetailPlatform.Gui.WPF.MessageWindowType;

    public partial class FormContentBasedCompositionXLController : CompositionControllerBase, FormContentBasedCompositionXL.IController, IBottomTrayContent, Velneto.PM.WPF.Models.IBackgroundSelection
    {
        /// <summary>
        /// Layer 0 always gets the face preview. An image hole adds its picture as layer 0's
        /// content, and a text hole adds a separate editor layer. _doCommitEdit stays false on each
        /// early return, so a later EndEditOnCardFace discards instead of committing. Progress is
        /// hidden through a dispatcher BeginInvoke, which queues it after the current UI work.
        /// </summary>
        private void BeginEditOnCardFace()
        {
            ShowProgress();

            // Batches the layer changes below into one visual update; the finally block resumes
            // synchronization even on early return or exception.
            MyWpfEditor.SuspendVisualSynchronization();

            try
            {
                _doCommitEdit = false;

                if (CurrentCardFace != null)
                {
                    IProductInputHole productInputHole = SelectedInputHole;
                    if (productInputHole == null)
                    {
                        // Returning inside try still runs the finally block. The progress hide is
                        // queued here because the one at the end of the method is skipped.
                        WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() =>
                        {
                            HideProgress();
                        }));
                        return;
                    }

                    // An empty hole or one holding a placeholder image shows only the face
                    // preview, with no content layer and no commit.
                    if ((productInputHole.Input == null) ||
                        ((productInputHole.Input != null) && (IsPlaceholderImage(((IProductCompoundInputLayoutInfo)productInputHole.Input).ProductInputImage))) )
                    {
                        System.Drawing.Image bgCardFace = GetCardFacePreview(false, true);
                        MyWpfEditor.SetLayerImage(0, bgCardFace, true);
                        
                        WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() =>
                        {
                            HideProgress();
                        }));
                        return;
                    }

                    // roi is captured only when the layer is fetched here. If a layer was already
                    // selected it stays null, and the layer's own Roi is used.
                    Roi roi = null;
                    if (SelectedEditableLayer == null)
                    {
                        SelectedEditableLayer = CurrentCardFace.GetEditableInput(SelectedInputIndex);
                        roi = SelectedEditableLayer?.Roi;

                        if (SelectedEditableLayer == null)
                        {
                            hq.LogDebug("TEST - BeginEdit - GetEditable SelectedEditableLayer FAILED!!");
                        }
                        else
                        {
                            hq.LogDebug("TEST - BeginEdit - GetEditable SelectedEditableLayer is fine.");
                        }
                    }

                    // Set once an editable layer has been sought, so EndEditOnCardFace will
                    // commit.
                    _doCommitEdit = true;

                    if (productInputHole.IsForAnImage)
                    {
                        System.Drawing.Image layerImage = SelectedEditableLayer.GetImageForEditor(_maxLayerDimension);
                        System.Drawing.Image bgCardFace = GetCardFacePreview(true, true);

                        if (roi != null)
                            MyWpfEditor.SetLayerImageAndContent(0, bgCardFace, true, layerImage, true, roi.ToRectangleF());
                        else
                            MyWpfEditor.SetLayerImageAndContent(0, bgCardFace, true, layerImage, true, SelectedEditableLayer.Roi.ToRectangleF());

                        // If the layer's Roi no longer equals the one captured at fetch time, the
                        // captured region is applied again to both the editor content and the
                        // layer.
                        if (roi != null)
                        {
                            if ((SelectedEditableLayer.Roi.XLoc != roi.XLoc) ||
                                (SelectedEditableLayer.Roi.YLoc != roi.YLoc) ||
                                (SelectedEditableLayer.Roi.Height != roi.Height) ||
                                (SelectedEditableLayer.Roi.Width != roi.Width))
                            {
                                MyWpfEditor.SetLayerImageAndContent(0, bgCardFace, true, layerImage, true, roi.ToRectangleF());
                                SelectedEditableLayer.Roi = roi;
                            }
                        }
                    }
                    else if (productInputHole.IsForATextBlock)
                    {
                        System.Drawing.Image cardFaceImage = null;
                        // The cached writable face image is reused only for a writable text layer;
                        // every other case renders a fresh preview.
                        if ((_writableCardFaceImage != null) &&
                            (SelectedEditableLayer != null) &&
                            (SelectedEditableLayer is IEditableWritableTextLayer))
                        {
                            cardFaceImage = _writableCardFaceImage;
                        }
                        else
                        {
                            cardFaceImage = GetCardFacePreview(false, true);
                        }
                        MyWpfEditor.SetLayerImage(0, cardFaceImage, true);
                        
                        if (SelectedEditableLayer != null)
                        {
                            System.Drawing.Image layerImage = ((IEditableLayer)SelectedEditableLayer).GetImageForEditor(_maxLayerDimension);
                            
                            // The region is normalized to 0..1 of the face size; see NormalizeRoi.
                            Roi safeRegionRoi = GetSafeRegionRoi(CurrentCardFace, true);

                            // AddLayer returns the new layer's index, which becomes both the
                            // selected layer and AddedTextLayerIndex; EndEditOnCardFace resets the
                            // latter to -1.
                            MyWpfEditor.SelectedLayerIndex = AddedTextLayerIndex = MyWpfEditor.AddLayer(layerImage, SelectedEditableLayer);

                            if (safeRegionRoi != null)
                            {
                                // Confines the text layer to the face's first safe region, when
                                // the face has one.
                                MyWpfEditor.SetLayerContainRoi(AddedTextLayerIndex, safeRegionRoi.ToRectangleF());
                            }

                        }
                    }
                }
            }
            finally
            {
                MyWpfEditor.ResumeVisualSynchronization();

                // The editor is shown only while Continue has not been pressed.
                if (_continuePressed == false)
                    WpfEditorVisible = Visibility.Visible;
                
                if (EditorReady != null) EditorReady();
            }
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() =>
            {
                HideProgress();
            }));
        }

        /// <summary>
        /// Ends the edit begun by BeginEditOnCardFace: the layer commits when _doCommitEdit is true
        /// and discards otherwise. It then clears the selection, resets the layer indices to 0 and
        /// -1, optionally redraws the face, and refreshes the face buttons. It does nothing when no
        /// layer is selected.
        /// </summary>
        private void EndEditOnCardFace(bool bRedrawCardFace)
        {
            if (SelectedEditableLayer != null)
            {
                SelectedEditableLayer.EndEdit(_doCommitEdit);

                SelectedEditableLayer = null;

                CardFaceLayerIndex = 0;
                AddedTextLayerIndex = -1;

                if (bRedrawCardFace == true)
                {
                    UpdateGreetingCardFace();
                }

                UpdateSmallFaceSelectionButtons();
                
            }
        }

        /// <summary>
        /// Re-renders the face preview into editor layer 0 using the same suspend, resume and
        /// EditorReady pattern as BeginEditOnCardFace.
        /// </summary>
        public void UpdateGreetingCardFace()
        {
            MyWpfEditor.SuspendVisualSynchronization();
            try
            {
                if (CurrentCardFace != null)
                {
                    System.Drawing.Image bgCardFace = GetCardFacePreview(false, true);
                    MyWpfEditor.SetLayerImage(0, bgCardFace, true);
                }
            }
            finally
            {
                MyWpfEditor.ResumeVisualSynchronization();
                if (_continuePressed == false)
                    WpfEditorVisible = Visibility.Visible;

                if (EditorReady != null) EditorReady();
            }
        }

        /// <summary>
        /// Only the first safe region ID is used. Returns null when the face lists no IDs.
        /// </summary>
        private static Roi GetSafeRegionRoi(IGreetingCardFace cardFace, bool bNormalizeIt)
        {
            if (cardFace.SafeRegionIDs == null)
            {
                return null;
            }

            Roi roi = cardFace.GetSafeRegion(cardFace.SafeRegionIDs[0]).ROI;

            if (bNormalizeIt)
            {
                roi = NormalizeRoi(roi, cardFace.Width, cardFace.Height);
            }

            return roi;
        }

        /// <summary>
        /// Converts pixel coordinates to fractions of the face. Example: on a 1000 x 2000 face, a
        /// region at (100, 200) sized 500 x 1000 becomes (0.1, 0.1, 0.5, 0.5).
        /// </summary>
        private static Roi NormalizeRoi(Roi roi, double width, double height)
        {
            return new Roi((double)roi.XLoc / width, (double)roi.YLoc / height, (double)roi.Width / width, (double)roi.Height / height);
        }

        /// <summary>
        /// The item is placed on the face first, because free-form placement updates
        /// SelectedInputIndex. The face and hole indices are then recorded in the item's ClientData
        /// before the item joins the product. Exceptions are logged and not rethrown, so the steps
        /// after a failure are skipped.
        /// </summary>
        protected virtual void AddProductItemToFaceAndProduct(IProductItem item)
        {
            try
            {
                AddProductItemToFace(item);
                item.ClientData.Add(CARDFACE_INDEX_HASH_KEY, CardFaceIndex);
                item.ClientData.Add(IMAGEHOLE_INDEX_HASH_KEY, SelectedInputIndex);
                _gcpi.AddProductItem(item);

            }
            catch (Exception ex)
            {
                hq.LogErr("Error adding product item to product. {0}", ex.ToString());
            }
        }

        private void AddProductItemToFace(IProductItem item)
        {
            IProductItem3 productItem3 = item as IProductItem3;

            if (CanAddFFImage)
            {
                // The loop keeps overwriting safeRegionId, so the last region enumerated wins; it
                // stays null when there are no regions.
                System.Collections.Generic.Dictionary<string, ISafeRegion> safeRegions = ((IHaveSafeRegions)CurrentCardFace).SafeRegions;

                string safeRegionId = null; 

                if (safeRegions != null && safeRegions.Count > 0)
                    foreach (string key in safeRegions.Keys)
                        safeRegionId = safeRegions[key].ID;

                // AddFreeFormInput returns the index of the new input, which becomes the selected
                // hole.
                SelectedInputIndex = ((IHaveSafeRegions)CurrentCardFace).AddFreeFormInput(safeRegionId, productItem3.AsIProductCompoundInput, null, true);
            }
            else
            {
                // On cube faces, the item is rotated by the hint for the selected hole before
                // being added; without a hint the angle stays 0.
                if (IsCubeCardFace)
                {
                    // use the face index to get the CTSFilename, and call ReadCTSFile
                    string ctsFileName = ((GreetingCardFace)MyGreetingCard.GetFace(CardFaceIndex)).OriginalCTSFileName;

                    // ReadCTSFile returns at once once RotationAngleHintList exists, so hints read
                    // for the first cube face are reused for later faces.
                    ReadCTSFile(ctsFileName);
                    CubeRotationAngle = 0;

                    if (RotationAngleHintList != null)
                    {
                        // The first dictionary that holds the selected hole index supplies the
                        // angle.
                        foreach (Dictionary<int, int> angleList in RotationAngleHintList)
                        {
                            if (angleList.ContainsKey(SelectedInputIndex))
                            {
                                // Example: a hint of 90 becomes 270 and a hint of 270 becomes 90;
                                // 0 and 180 pass through unchanged.
                                CubeRotationAngle = angleList[SelectedInputIndex];

                                //IProductItem.RotateAngle is a clockwise angle, so 90 and 270 degrees are swapped.
                                if (CubeRotationAngle == 90 || CubeRotationAngle == 270)
                                    CubeRotationAngle = 360 - CubeRotationAngle;

                                break;
                            }
                        }
                    }

                    // Rotation is applied on every cube face, including an angle of 0.
                    MIKE.RotateItem(item, CubeRotationAngle, true);
                }

                // Fixed-hole faces take the input at the current SelectedInputIndex.
                CurrentCardFace.AddInput(productItem3.AsIProductCompoundInput, SelectedInputIndex);
            }
        }

        /// <summary>
        /// Holds the angle from the most recent cube placement.
        /// </summary>
        private int CubeRotationAngle { get; set; } = 0;

        /// <summary>
        /// Case-sensitive substring match on the card's product usage.
        /// </summary>
        private bool IsCubeCardFace
        {
            get
            {
                return CurrentCardFace.MyCard.ProductUsage.Contains("Cube");
            }
        }

        /// <summary>
        /// Null until the first ReadCTSFile call creates it.
        /// </summary>
        private List<Dictionary<int, int>> RotationAngleHintList { get; set; } = null;

        //scans the cts file for the angle rotation hints
        //in the format of a list of a Dictionary of int, int; the key is the design placeholder array index,
        //the value is the hint
        private bool ReadCTSFile(string filepathName)
        {
            // Returns true when hints were already loaded, or when at least one image layer
            // carried metadata; otherwise false.
            bool bRet = false;

            if (RotationAngleHintList == null)
                RotationAngleHintList = new List<Dictionary<int, int>>();
            else
                return true;

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(RetailPlatform.Imaging.Common.CTS.CTSFile));

            FileStream fs = new FileStream(filepathName, FileMode.Open, FileAccess.Read);

            RetailPlatform.Imaging.Common.CTS.CTSFile ctsFile = (RetailPlatform.Imaging.Common.CTS.CTSFile)serializer.Deserialize(fs);

            // Counts image layers across all canvases in document order; starting at -1 makes the
            // first image index 0.
            int curIndex = -1;

            for (int i = 0; i < ctsFile.Canvas.Length; i++)
            {
                RetailPlatform.Imaging.Common.CTS.Canvas canvas = ctsFile.Canvas[i];

                if (canvas != null)
                {
                    if (canvas.Layer != null)
                    {
                        for (int j = 0; j < canvas.Layer.Length; j++)
                        {
                            RetailPlatform.Imaging.Common.CTS.Layer layer = canvas.Layer[j];

                            if (layer != null && layer.Item != null)
                            {
                                if (layer.Item is RetailPlatform.Imaging.Common.CTS.Image)
                                {
                                    curIndex++;

                                    RetailPlatform.Imaging.Common.CTS.Image image = layer.Item as RetailPlatform.Imaging.Common.CTS.Image;

                                    // Only images that carry metadata add a dictionary, so list
                                    // positions need not match image positions.
                                    if (image.ImageSource.MetaDatum != null && image.ImageSource.MetaDatum.Length > 0)
                                    {
                                        Dictionary<int, int> angleHintList = new Dictionary<int, int>();
                                        RotationAngleHintList.Add(angleHintList);

                                        for (int k = 0; k < image.ImageSource.MetaDatum.Length; k++)
                                        {
                                            // A missing Tag, a non-numeric Datum (FormatException)
                                            // or a duplicate key (ArgumentException) is silently
                                            // skipped.
                                            try
                                            {
                                                if (image.ImageSource.MetaDatum[k].Tag.Contains("RotateAngleHint"))
                                                    angleHintList.Add(curIndex - 1, Convert.ToInt32(image.ImageSource.MetaDatum[k].Datum));
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        bRet = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            fs.Close();
            return bRet;
        }

        /// <summary>
        /// Removes each item from the product and deletes it, zeroes the quantity, then removes and
        /// deletes the product. It drops the product and card references and the State keys that
        /// point at them, so later screens cannot find them. An exception is logged and leaves the
        /// remaining steps undone.
        /// </summary>
        private void CleanOutProduct()
        {
            try
            {
                IProductItem[] items = _gcpi.GetProductItems();

                if (items != null)
                {
                    foreach (IProductItem item in items)
                    {
                        _gcpi.RemoveProductItem(item);
                        _mike.DeleteItem(item);
                    }
                    items = null;
                }

                // Quantity is zeroed before the product is removed and deleted.
                _gcpi.Quantity = 0;

                _mike.RemoveProduct(_gcpi);
                _mike.DeleteProduct(_gcpi);

                _gcpi = null;

                MyGreetingCard = null;

                if (State != null)
                {
                    if (State.Contains("GreetingCard-Product-Instance-Identifier"))
                        State.Remove("GreetingCard-Product-Instance-Identifier");
                    if (State.Contains("current-product-instance"))
                        State.Remove("current-product-instance");
                }
                ShowResolutionWarning = false;
            }
            catch (Exception e)
            {
                hq.LogErr("Error in CleanOutProduct: {0}", e);
            }
        }

        /// <summary>
        /// The royalty flag is copied into State before being reset, and IsRoyalty's change is
        /// raised explicitly. Passing false keeps the current product and wrapping paper product.
        /// Timers are always stopped, the selected set is emptied, and its cache is disposed.
        /// </summary>
        protected override void PrepareToNavigate(bool cleanOutProduct = true)
        {
            State["is-royalty-based"] = _isRoyalty;
            IsRoyalty = false;
            WpfEditorVisible = Visibility.Hidden;
            if (CollapseTextEditTrayItemsStackPanel != null)
            {
                CollapseTextEditTrayItemsStackPanel();
            }
            RaisePropertyChanged("IsRoyalty");

            if (EditHelperInstance != null)
                EditHelperInstance.CurrentProductItem = null;

            YourTextButtonEnabled = EditPictureButtonEnabled = FloatingEditTextButtonVisible =  false;

            if (cleanOutProduct)
            {
                CleanOutProduct();
                DestroyOldWrappingPaperProduct();
            }
            StopHideProgressBarTimer();
            StopRefreshSmallCardFaceTimer();
            StopEnableEditorTimer();
            SelectedSet.Clear();
            SelectedSetCount = 0;

            if (ChangeDesignTrayOpen)
            {
                CloseChangeDesignTrays();
            }

            if (SelectedSetCache != null)
            {
                SelectedSetCache.Dispose();
                SelectedSetCache = null;
            }

        }

        /// <summary>
        /// Stores face index, hole index, face, product instance, card class and orientation under
        /// fixed State keys. Wrapping paper additionally sets the BambooProduct flag.
        /// </summary>
        private void SaveState()
        {
            State["GreetingCard-Card-Face-Index"] = CardFaceIndex;
            State["GreetingCard-Current-Hole-Index"] = SelectedInputIndex;
            State["GreetingCard-Cardface"] = CurrentCardFace;
            State["current-product-instance"] = _gcpi;
            State["GreetingCard-Card-Class"] = CardClass;
            State["card-orientation"] = _cardOrientation.ToString();

            if (_cardClass == MGCHelper.CardClass.WrappingPaper)
            {
                State["BambooProduct"] = true;
            }
        }

        /// <summary>
        /// Fallback chain: the current capture device; else the last selected device, which is also
        /// promoted to current; else FILEFOLDERREADERDEVICE. Example: if the current device is
        /// stored as null, deviceID is null, the empty-string test fails, and the default is used.
        /// Any exception also yields the default.
        /// </summary>
        protected virtual string CurrentDeviceIdentifier
        {
            get
            {
                string deviceID = String.Empty;
                try
                {
                    if (SessionState.ContainsKey("current-capture-device")) deviceID = (string)SessionState["current-capture-device"];
                    if (deviceID == String.Empty)
                    {
                        if (SessionState.ContainsKey("last-selected-capture-device"))
                        {
                            deviceID = (string)SessionState["last-selected-capture-device"];
                            SessionState["current-capture-device"] = deviceID;
                        }
                    }
                    if (string.IsNullOrEmpty(deviceID))
                        deviceID = "FILEFOLDERREADERDEVICE";
                }
                catch (Exception ex)
                {
                    deviceID = "FILEFOLDERREADERDEVICE";
                    hq.LogErr("get_CurrentDeviceIdentifier - exception.{0}{1}", Environment.NewLine, ex);
                }
                return deviceID;
            }
        }

        /// <summary>
        /// Counts product items whose source ID equals the given source's ID; true when at least
        /// one matches.
        /// </summary>
        public override bool ImageUsedInProduct(IInputSource source, out int useCount)
        {
            useCount = 0;

            IProductItem[] items = _gcpi.GetProductItems();

            foreach (IProductItem item in items)
            {
                if (source.Identifier.SourceID == item.InputSourceID.SourceID)
                {
                    useCount++;
                }
            }

            return useCount > 0;
        }

        private void ShowMaxImagesWarning()
        {
            // The text resource is filled in with the product's MaxItems value.
            ShowMessage(new MessageBoxModel()
            {
                ContentText = MediaSupport.Instance.GetTextStringSubst("FormContentBasedCompositionXL.TooManyImages",
                    new string[] { _gcpi.MaxItems.ToString() }),
                Type = MessageWindowType.OK,
            });
        }

        /// <summary>
        /// Writes a checkpoint only when checkpoints are enabled.
        /// </summary>
        protected override void UpdateCrashRecoveryData()
        {
            if (CrashCheckpointSupport.Instance.CreateCrashCheckpointsEnabled)
            {
                CrashCheckpointSupport.Instance.CreateCrashCheckpoint();
            }
        }

        /// <summary>
        /// State "image-edit-filter" is a comma-separated list, and entries must match exactly
        /// because Split does not trim spaces. A button is hidden when its flag is listed or the
        /// edit helper disables that edit. Buttons are only ever turned off here, never back on.
        /// </summary>
        private void BuildEditExclusionList()
        {
            List<string> filters = new List<string>();
            if (State.Contains("image-edit-filter"))
            {
                string filterList = State["image-edit-filter"].ToString();
                foreach (string filter in filterList.Split(','))
                {
                    filters.Add(filter);
                }
            }
            if ((filters.Contains("UM_AUTO_ENHANCE_ENABLED")) || (!EditHelperInstance.ShowEditEnhancement))
            {
                ShowEditEnhancementButton = false;
            }
            if ((filters.Contains("UM_EDIT_SEPIA_ENABLED")) || (!EditHelperInstance.ShowEditColorEffects))
            {
                ShowEditColorEffectsButton = false;
            }
            if ((filters.Contains("UM_EDIT_BRITCONT_ENABLED")) || (!EditHelperInstance.ShowEditBrightnessContrast))
            {
                ShowEditBrightnessContrastButton = false;
            }
            // Color adjust is hidden by the filter only when both color flags are listed.
            if ((filters.Contains("UM_EDIT_COLOR_ENABLED") && filters.Contains("UM_EDIT_COLOR_RESTORE_ENABLED")) || (!EditHelperInstance.ShowEditColorAdjust))
            {
                ShowEditColorAdjustButton = false;
            }
            if ((filters.Contains("UM_EDIT_REDEYE_ENABLED")) || (!EditHelperInstance.ShowEditRedeye))
            {
                ShowEditRedeyeButton = false;
            }
            if ((filters.Contains("UM_EDIT_PETEYE_ENABLED")) || (!EditHelperInstance.ShowEditPeteye))
            {
                ShowEditPeteyeButton = false;
            }
            if ((filters.Contains("UM_EDIT_RETOUCH_ENABLED")) || (!EditHelperInstance.ShowEditRetouch))
            {
                ShowEditRetouchButton = false;
            }
            if ((filters.Contains("UM_EDIT_ZOOMCROP_ENABLED")) || (!EditHelperInstance.ShowEditZoomCrop))
            {
                ShowEditZoomCropButton = false;
            }
            if ((filters.Contains("UM_EDIT_TEXT_ENABLED")) || (!EditHelperInstance.ShowEditText))
            {
                ShowAddTextToPictureButton = false;
            }
        }

        /// <summary>
        /// Fills holes from the selected set by card class. A single calendar page takes the first
        /// image. A collage passes one image to ImageTapped twice, or the first two images once
        /// each. A bifold puts the second image on face 1 and the first on face 0, or the only
        /// image on both. Other classes, or an empty set, add nothing and leave
        /// _alreadyAutoAddedImages untouched.
        /// </summary>
        private void AutoAddImagesForDIY()
        {
            if (CardClass == MGCHelper.CardClass.SingleCalendarPage && SelectedSetCount > 0)
            {
                ImageTapped(SelectedSet.First() as SelectionImageViewModel);
                _alreadyAutoAddedImages = true;
            }
            else if ((CardClass == MGCHelper.CardClass.Collage2Up ||
                   CardClass == MGCHelper.CardClass.Collage3Up ||
                   CardClass == MGCHelper.CardClass.Collage4Up ||
                   CardClass == MGCHelper.CardClass.CollageCub) && SelectedSetCount == 1)
            {
                ImageTapped(SelectedSet.First() as SelectionImageViewModel);
                ImageTapped(SelectedSet.First() as SelectionImageViewModel);
                _alreadyAutoAddedImages = true;
            }
            else if ((CardClass == MGCHelper.CardClass.Collage2Up ||
                   CardClass == MGCHelper.CardClass.Collage3Up ||
                   CardClass == MGCHelper.CardClass.Collage4Up ||
                   CardClass == MGCHelper.CardClass.CollageCub) && SelectedSetCount > 1)
            {
                ImageTapped(SelectedSet.First() as SelectionImageViewModel);
                ImageTapped(SelectedSet.ElementAt(1) as SelectionImageViewModel);
                _alreadyAutoAddedImages = true;
            }
            else if (CardClass == MGCHelper.CardClass.Bifold && SelectedSetCount == 1)
            {
                // CardFaceIndex is set before each tap so the tap lands on that face; it ends at
                // face 0.
                CardFaceIndex = 1;
                ImageTapped(SelectedSet.First() as SelectionImageViewModel);
                CardFaceIndex = 0;
                ImageTapped(SelectedSet.First() as SelectionImageViewModel);
                _alreadyAutoAddedImages = true;
            }
            else if (CardClass == MGCHelper.CardClass.Bifold && SelectedSetCount > 1)
            {
                CardFaceIndex = 1;
                ImageTapped(SelectedSet.ElementAt(1) as SelectionImageViewModel);
                CardFaceIndex = 0;
                ImageTapped(SelectedSet.First() as SelectionImageViewModel);
                _alreadyAutoAddedImages = true;
            }
        }

        private bool ShouldShowMugColorsButton()
        {
            // True only when State holds MugProductSelectionShown set to true.
            bool rc = false;

            if (State.Contains("MugProductSelectionShown"))
            {
                if ((bool)State["MugProductSelectionShown"] == true)
                {
                    rc = true;
                }
            }

            return rc;
        }


        /// <summary>
        /// Maps each listed identifier to the resource key "CompositionImage." followed by that
        /// identifier; any other identifier leaves ProductImage unchanged.
        /// </summary>
        private void SetProductImage()
        {
            if (ProductIdentifier == "Mug3.5x8")
            {
                ProductImage = "CompositionImage.Mug3.5x8";
            }
            else if (ProductIdentifier == "Mug3.5x8_Alt1")
            {
                ProductImage = "CompositionImage.Mug3.5x8_Alt1";
            }
            else if (ProductIdentifier == "Mug3.5x8_Large")
            {
                ProductImage = "CompositionImage.Mug3.5x8_Large";
            }
            else if (ProductIdentifier == "Mug3.5x8_Large_Alt1")
            {
                ProductImage = "CompositionImage.Mug3.5x8_Large_Alt1";
            }
            else if (ProductIdentifier == "Drinkware_TravelMug")
            {
                ProductImage = "CompositionImage.Drinkware_TravelMug";
            }
            else if (ProductIdentifier == "Mug3.5x8_Color1")
            {
                ProductImage = "CompositionImage.Mug3.5x8_Color1";
            }
            else if (ProductIdentifier == "Mug3.5x8_Color2")
            {
                ProductImage = "CompositionImage.Mug3.5x8_Color2";
            }
            else if (ProductIdentifier == "Mug3.5x8_Color3")
            {
                ProductImage = "CompositionImage.Mug3.5x8_Color3";
            }
        }

        private void DoEditPicture()
        {
            // Each edit action below runs SetupImageEdit; this one also opens the edits tray.
            SetupImageEdit();
            EditsTrayOpen = true;
        }

        private void DoBritCont()
        {
            SetupImageEdit();
        }

        private void DoColorBalance()
        {
            SetupImageEdit();
        }
        
        private void DoColorEffects()
        {
            SetupImageEdit();
        }
        
        private void DoEnhance()
        {
            SetupImageEdit();
        }
        
        private void DoZoomCrop()
        {
            // The zoom/crop tray opens before the edit is set up.
            ZoomCropTrayOpen = true;
            SetupImageEdit();
        }

        /// <summary>
        /// Finds the product item behind the selected hole's edits by its unique ID and hands it to
        /// the edit helper, opening the crop preview when requested. If either lookup fails it logs
        /// and sets nothing, though the aspect ratio flag is already set.
        /// </summary>
        private void SetupImageEdit(bool openCropPreview = true)
        {
            EditHelperInstance.PreserveCropAspectRatio = true;

            ProductEdits productEdits = SelectedInputHole.Input as ProductEdits;

            if (productEdits != null)
            {
                IProductItem item = FindItemWithProductEditsID(productEdits.UniqueID);
                if (item != null)
                {
                    EditHelperInstance.CurrentProductItem = item;
                    CropPreviewOpen = openCropPreview;
                }
                else
                {
                    hq.LogErr("Null product item in SetupImageEdit()");
                }
            }
            else
            {
                hq.LogErr("Null product edits in SetupImageEdit()");
            }
        }

        private void DoCloseZoomCropTray()
        {
            ZoomCropTrayOpen = false;
        }

        /// <summary>
        /// Releases the edited item from the helper, closes both trays, and re-renders the selected
        /// layer over a fresh face preview so the edits show. It then resets the editor and queues
        /// the progress hide.
        /// </summary>
        private void DoCloseEditsTray()
        {
            ShowProgress();
            _ = EditHelperInstance.CurrentProductItem;
            EditHelperInstance.CurrentProductItem = null;
            EditsTrayOpen = false;
            CropPreviewOpen = false;
            _editButtonPressed = false;

            // Uses the selected layer and its Roi, so a layer must still be selected when the tray
            // closes.
            System.Drawing.Image layerImage = SelectedEditableLayer.GetImageForEditor(_maxLayerDimension);
            System.Drawing.Image bgCardFace = GetCardFacePreview(true, true);
            MyWpfEditor.SetLayerImageAndContent(0, bgCardFace, true, layerImage, true, SelectedEditableLayer.Roi.ToRectangleF());

            ResetWPFImaCompositionEditor();

            WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => {
                HideProgress();
            }));
        }

        /// <summary>
        /// Profanity in the caption keeps the tray open and shows a dialog instead. Otherwise the
        /// keyboard and tray close, and the image set tray is shown when the card has image holes.
        /// It is also shown when the face is free-form with no predefined image holes.
        /// </summary>
        private void DoCloseYourTextTray()
        {
            if (TextCaptionContainsProfanity(true, false) == true)
            {
                ShowProfanityDialog();
            }
            else
            {
                if (HideKeyboard != null)
                {
                    HideKeyboard();
                }

                YourTextTrayOpen = false;
                _editButtonPressed = false;

                if(SelectedSetTrayVisible == false)
                {
                    if ((NumberFFImageHolesInCard > 0) || (NumberFixedImageHolesInCard > 0))
                    {
                        SelectedSetTrayVisible = true;
                    }
                }

                // if there is freeform and no image holes, always want to show image set regardless of what the user does.
                if (CurrentCardFace != null)
                    if (CurrentCardFace.CanAddSafeRegionInput) 
                        if (CurrentCardFace.MaxNumPredefinedHoles(LayoutInputType.Image) == 0)
                            SelectedSetTrayVisible = true;

                // For an image hole, the edit, delete and rotate buttons are enabled only when the
                // hole holds an input.
                if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
                {
                    if (SelectedSetTrayVisible == false)
                    {
                        SelectedSetTrayVisible = true;
                    }
                    if ((SelectedInputHole.Input == null))
                    {
                        EditPictureButtonEnabled = DeletePictureButtonEnabled = RotatePictureButtonEnabled = false;
                    }
                    else
                    {
                        EditPictureButtonEnabled = DeletePictureButtonEnabled = RotatePictureButtonEnabled = true;
                    }
                }
            }
        }
    }
}
