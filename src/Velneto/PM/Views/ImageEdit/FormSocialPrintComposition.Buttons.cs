/*
 * Handles the text tools, layout choice, print quantity and order totals on a composition editing
 * screen, passing most state to the controller behind MyController. Text buttons come in as tag
 * strings to anybuttonclicked, which either acts on the selected layer of previewComposition or
 * opens a color, font, alignment or position panel owned by the form. Caption layers carry a Moved
 * flag: every move, rotate or resize sets it, and RenderImage checks it to decide whether to place
 * the text at its original location or its current one. Changing a layout, whether by clicking a
 * thumbnail or by deleting a product, sets _isChangingLayout; UpdateLayoutTheme then reads and
 * clears it. The quantity buttons, order fields and the one-time prints-exceeded warning all read
 * cart figures from the controller after each change.
 */
using Velneto.PM.GUIComponents;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
 
 
 




namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormSocialPrintComposition : KpkFormBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables, IChangeBackgroundPanel, ITextEditPanel, IProvideFontNameList
    {
        // This app interacts with the user interface to support the editing of
        // pictures and videos. Users can work with multiple layouts, where each
        // layout supports some number of picture and video positions - also called
        // holes. Clients can edit supported sources in those holes, select borders
        // to decorate the compositions, theme their compositions using background
        // templates, and add text.


        public interface IController
        {
            Image GetPageTextImage(int maxDimension);

            List<IProductItem> CurrentProductItems { get; } 
            
            void EnteringForm();

            int MaxDimension { get; set; }
            int NumberOfThumbnails { get; }
            Image GetImageInHole(int holeIndex);
            int GetThumbnailQuantity(int index);

            void EnhancePictureEdit();
            void RetouchPictureEdit();
            void PetEyePictureEdit();
            void RedEyePictureEdit();
            void BritContPictureEdit();
            void SepiaPictureEdit();
            void ColorAdjustPictureEdit();
            void ColorRestoreEdit();
            void ZoomCropPictureEdit();
            void AddPictureTextEdit();

            int RotateActiveImage();

            // This tracks the page when the client edit panels are
            // displayed where we want to return after returning from
            // an edit or something. This can happen if the client is
            // leaving the page and the edit panel needs to be unloaded
            // and then reloaded when they return. Using this allows us
            // to reload to the correct page.
            int EditPicturePanelPage { get; set; }

            void EditButtonClicked();

            int ActiveImageHole { get; set; }

            /// <remarks>
            /// This can make multiple ipc calls so the client can be somewhat slow
            /// </remarks>
            List<System.Drawing.RectangleF> ImageHoles { get; }

            void NeedPreviewImageWithActiveHole();
            void CommitBorderProductCrop();

            int GetNextEmptyImageHole();
            void NeedPreviewImageWithActiveHole(int x);

            System.Drawing.RectangleF ActiveImageROI { get; set; }
            Image GetImageInActiveHole();
            bool ActiveImageHoleEmpty { get; }

            void ImageSelected(int imageIndex);

            // When the cropping tool UI changes, let client controller get informed
            Size PreviewSize { set; }

            // Allows client to specify whether rotate button is enable or disable
            bool RotateEnabled { get; set; }
            // Checks to see if the client has a creative touch
            bool HasCreativeSet { get; }
            // See if all image holes are filled
            bool AllImageHolesFilled { get; }

            // This is called when coming back into this form to refresh the 
            // preview image in case the media was removed while we were away.
            // This can make multiple ipc calls so the client can be somewhat
            // slow.
            void RecoverFromMediaRemoved();

            bool PreviousProduct();
            bool NextProduct();

            IProductInfo18 CurrentProductInfo { get; }

            int NumberOfProducts { get; }

            int ActiveProductIndex { get; }
            void SetNextEmptyHole();
            int NumberOfImageHoles { get; }

            void ChangeDevice();

            Rectangle GetHoleRectangle(int holeIndex);

            //called on timeout navigation to determine whether this form
            //should play audio on timeout nav.
            //added to eliminate the need for this form to know what form it is
            bool ShouldPlayAudio { get; }

            // Any time we navigate to an edit picture panel, this gets set to
            // false in the forms on load
            bool ShouldPlayEditPanelAudio { get; set; }

            // Called at the end of populating the creative list.
            event CreativesLoadedHandler CreativesLoaded;

            event PagePreviewReadyHandler PagePreviewReady;

            event ThemesLoadedHandler ThemesLoaded;

            event NoBordersLoadedHandler NoBordersLoaded;

            int NumberOfSources { get; }
            void HandlePrevious();

            bool textEditInChain { get; }

            /// <summary>
            /// The form maps 0 to 3 onto the layout1 to layout4 thumbnails. DeleteCurrentProduct
            /// can change this value, and DeleteProductButton_Click checks for that.
            /// </summary>
            int CurrentLayoutIndex { get; set; }

            Image GetLayoutImage(int index);

            void SetInitialProduct();

            ICreative CurrentCreative { get; }
            int FixedImageHolesOnCurrentPage { get; }
            void GetPreviewWithActiveHole();
            bool ImageHoleEmpty(int i);
            /// <summary>
            /// Before navigating to add or edit text, the form copies
            /// previewComposition.SelectedLayerIndex into this property.
            /// </summary>
            int CurrentLayer { get; set; }
            Color CurrentColor { get; set; }
            String CurrentFont { get; set; }
            /// <summary>
            /// RenderImage turns this value's ToString name into a LayeredTextHorizontalAlignment
            /// with a case-insensitive Enum.Parse, so the two enums' names have to match.
            /// </summary>
            Velneto.RetailPlatform.Imaging.Common.TextJustification Justification2 { get; set; }
            void GetPreview();
            RectangleF LocationLimitModeROI { get; }
            void SwapPicturesInPage(int sourcePictureIndex, int destPictureIndex);
            int GetMyNumberOfPicturesOnCurrentPage();
            void AddPictureToPage(int imageIndex);
            void DeletePictureFromPage(int holeIndex, bool leaveHole);
            void ChangeBackground();
            void GetAllThemesForLayout();
            void ApplyBackground(int index);
            void NavigateAddText();
            void NavigateEditText();
void AddOneToCurrentLayer();
            int PrintsOrdered { get; }
            string OrderTotal { get; }
            /// <summary>
            /// The quantity buttons write the form's clamped _curQuantity here after each press.
            /// </summary>
            int ProductQuantity { get; set; }
            bool IsPricingEnabled { get; }
            /// <summary>
            /// The form treats -1 as no limit. MaximumPrintCountCheck returns early, and
            /// UpdateQuantityControl leaves the up button enabled.
            /// </summary>
            int MaximumPrintCount { get; }
            void RefreshCartTotals();
            int TotalImages { get; }
            /// <summary>
            /// Set to true once ShowPrintsExceededWarning's dialog has closed.
            /// MaximumPrintCountCheck reads it so the warning is shown only once while it stays
            /// true.
            /// </summary>
            bool PrintsExceededWarningDisplayed { get; set; }
            /// <summary>
            /// The returned string goes into KioskMessageBox.MessageDatabaseKey, so it is used as a
            /// database key and not as display text.
            /// </summary>
            string GetPrintsExceededMessage(int maximum);

            bool ColorEnabled { get; set; }
            bool FontEnabled { get; set; }
            bool AlignmentEnabled { get; set; }
            bool PositionEnabled { get; set; }
            bool AddTextEnabled { get; set; }
            bool EditTextEnabled { get; set; }
            bool DeleteTextEnabled { get; set; }
            bool SizeUpEnabled { get; set; }
            bool SizeDownEnabled { get; set; }
            void DeleteCurrentProduct();
            int PreviousActiveImageHole { get; set; }
            int CurrentThemeIndex { get; set; }
            bool ProductChanged { get; set; }
            int GetNextEmptyProduct();
            /// <summary>
            /// When this is null, the quantity buttons and the delete-product button do nothing.
            /// </summary>
            IProductInstance CurrentProduct
            {
                get;
                set;
            }
            List<string> FontNameList { get; }
        }


        // An extended interface to the Stationary form controller that supports
        // working with video sources.
        public interface IController3
        {
            bool IsVideoSource(int index);
            bool IsVideoSelectable { get; }
            void ExtractVideoThumbnailClicked(int index);
            int NumberOfSelectableThumbnails { get; }
            string VideoTime(int index);
            int InitialDisplayImageIndex { get; }
            bool IsVideoFrameExtractionSupported(int index);
        }


        protected static string[] _buttonArray = { "ZoomIn", "ZoomOut", "Rotate", "Enhancement", "MoreEdits" };


        public delegate void CreativesLoadedHandler();
        public delegate void PagePreviewReadyHandler(CreativePageInfo pageInfo, int holeIndex, bool highlight, Image img);
        public delegate void ThemesLoadedHandler(System.Collections.ArrayList themes, string layout);
        public delegate void NoBordersLoadedHandler();
        private delegate void NoImagesFoundDelegate();

        #region RotateActiveImage
        /// <summary>
        /// Handles a text tool button by its tag string. Nothing happens while ViewBusy is set,
        /// while no layered object is selected, or while the preview has no layers. An unknown tag
        /// reaches the default case and changes nothing.
        /// </summary>
        public void anybuttonclicked(String tag)
        {
            if (ViewBusy || LayeredObject == null || previewComposition.LayerCount == 0)
                return;
        // This localized default caption is used as preview text unless the selected object is
        // text, in which case that layer's caption replaces it. The color, font and custom color
        // panels receive it.
        string text = MediaSupport.Instance.GetTextString("MyGreetings.YourText");
            switch (tag)
            {
                case "addText":
                    // The selected layer index goes to the controller only when there are objects
                    // and the preview holds exactly one more layer than the composite has objects.
                    // For example, with 3 objects and 4 layers and layer 2 selected, CurrentLayer
                    // becomes 2 and is then increased by one.
                    if (LayeredComposite.LayeredObjectCount > 0)
                        if (previewComposition.LayerCount == (LayeredComposite.LayeredObjectCount + 1))
                        {
                            MyController.CurrentLayer = previewComposition.SelectedLayerIndex;
                            MyController.AddOneToCurrentLayer();
                        }

                    // LeavingForm is called before the controller navigates, so the form runs its
                    // exit steps before it is left.
                    LeavingForm();
                    MyController.NavigateAddText();
                    break;
                case "editText":
                    // The same layer-count test as addText, but the index is passed on without
                    // adding one, so the edit targets the selected layer.
                    if (LayeredComposite.LayeredObjectCount > 0)
                        if (previewComposition.LayerCount == (LayeredComposite.LayeredObjectCount + 1))
                        {
                            MyController.CurrentLayer = previewComposition.SelectedLayerIndex;
                        }

                    LeavingForm();
                    MyController.NavigateEditText();
                    break;
                case "deleteText":
                    // Only text layers are removed. Any other selected layer stays, but both sets
                    // of buttons are still refreshed.
                    IEditableLayer layer = (IEditableLayer)previewComposition.GetLayerTag(previewComposition.SelectedLayerIndex);
                    if (layer is ILayeredText)
                    {
                        previewComposition.RemoveLayer(previewComposition.SelectedLayerIndex, false);
                    }
                    UpdateTextPanelButtons();
                    UpdatePanelButtons();
                    break;
                case "textColor":
                    // Panels are cleared before a new one is built, as in the font, alignment and
                    // position cases. The selected text's color becomes the controller's current
                    // color.
                    DisposeEditPanels();
                    if (LayeredObject is ILayeredText)
                    {
                        ILayeredText text1 = (LayeredObject as ILayeredText);
                        MyController.CurrentColor = (text1 as IBaseLayeredText).TextColor;
                        text = (text1 as IBaseLayeredText).TextCaption;
                    }
                    // Collects the color of every text object in the composite, in object order,
                    // so the color panel can list the colors already in use.
                    List<Color> textColors = new List<Color>();
                    for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                    {
                        if (LayeredComposite.GetLayeredObject(i) is ILayeredText)
                        {
                            textColors.Add(((ILayeredText)LayeredComposite.GetLayeredObject(i)).TextColor);
                        }
                    }
                    _colorPanel = new ColorSelectionPanel2(this, textColors, text, false, false);

                    _colorPanel.Owner = this;
                    UpdatePanelButtons();
                    _colorPanel.Show();
                    break;
                case "textFont":
                    DisposeEditPanels();
                    if (LayeredObject is ILayeredText)
                    {
                        ILayeredText text2 = (LayeredObject as ILayeredText);
                        text = (text2 as IBaseLayeredText).TextCaption;
                    }

                    // Same scan as the color case, gathering the font name of each text object for
                    // the font panel.
                    List<String> textFonts = new List<String>();
                    for (int j = 0; j < LayeredComposite.LayeredObjectCount; j++)
                    {
                        if (LayeredComposite.GetLayeredObject(j) is ILayeredText)
                        {
                            textFonts.Add(((ILayeredText)LayeredComposite.GetLayeredObject(j)).TextFontName);
                        }
                    }
                    _fontPanel = new FontSelectionPanel2(this, textFonts, text, false);
                    _fontPanel.Owner = this;
                    UpdatePanelButtons();
                    _fontPanel.Show();

                    break;
                case "textAlignment":
                    DisposeEditPanels();

                    // This justification is kept when the selection is not text; otherwise it is
                    // replaced by the selected layer's current justification.
                    Velneto.RetailPlatform.Imaging.Common.TextJustification justification = new TextJustification(3);
                    if (LayeredObject is ILayeredText)
                    {
                        ILayeredText text3 = (LayeredObject as ILayeredText);
                        justification = (text3 as IBaseLayeredText).TextJustification;
                    }
                    _alignmentPanel = new AlignmentPanel2(this, justification, false);
                    _alignmentPanel.Owner = this;
                    UpdatePanelButtons();
                    _alignmentPanel.Show();
                    break;
                case "textPosition":
                    DisposeEditPanels();
                    _positionPanel = new PositionDialog(this, false);
                    _positionPanel.Owner = this;
                    UpdatePanelButtons();
                    _positionPanel.Show();
                    break;
                case "customColor":
                    // Unlike the other panel cases, this one does not call DisposeEditPanels
                    // first. It closes the text panel only after the custom color panel has been
                    // shown.
                    if (LayeredObject is ILayeredText)
                    {
                        ILayeredText text4 = (LayeredObject as ILayeredText);
                        text = (text4 as IBaseLayeredText).TextCaption;
                    }
                    _customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, text);
                    // The custom color panel opens at a fixed screen position, not one taken from
                    // the form's layout.
                    _customColorPanel.Location = new Point(1017, 46);
                    _customColorPanel.Owner = this;
                    UpdatePanelButtons();
                    _customColorPanel.Show();
                    DisposeTextPanel();
                    break;
                // Resizing uses LayerAnchorPoint.None. UpdatePanelButtons runs after each resize
                // or move so button states follow the new layer geometry.
                case "textLarger":
                    TextLarger();
                    UpdatePanelButtons();
                    break;
                case "textSmaller":
                    TextSmaller();
                    UpdatePanelButtons();
                    break;
                case "moveLeft":
                    MoveLeft();
                    UpdatePanelButtons();
                    break;
                case "moveRight":
                    MoveRight();
                    UpdatePanelButtons();
                    break;
                case "moveUp":
                    MoveUp();
                    UpdatePanelButtons();
                    break;
                case "moveDown":
                    MoveDown();
                    UpdatePanelButtons();
                    break;
                default:
                    break;
            }
        }
        private void TextLarger()
        {
            previewComposition.EnlargeSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.None);
        }
        private void TextSmaller()
        {
            previewComposition.ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.None);
        }


        /// <summary>
        /// Returns true only when the selected object's ClientObj is a NodeInfo whose text
        /// attribute name contains "Caption" and whose Moved flag is still false. Any exception
        /// while checking, such as a failed cast, is logged as a warning and the result is false.
        /// </summary>
        bool UseOriginalLocation()
        {
            bool useOriginal = false;
            ILayeredObject obj = LayeredObject as ILayeredObject;
            try {
                if (obj.ClientObj != null) {
                    MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)obj.ClientObj;
                    if (nodeInfo != null && nodeInfo.textAttributes != null && nodeInfo.textAttributes.Name != null && nodeInfo.textAttributes.Name.Contains("Caption") && !nodeInfo.textAttributes.Moved) {
                        useOriginal = true;
                    }
                }
            }
            catch (Exception) { 
                _logger.LogWarn ("Just in case I missed a null");
            }
            return useOriginal;

        }

        /// <summary>
        /// Reads the NodeInfo with no checks, so it is called only after UseOriginalLocation has
        /// returned true. OriginalYLocation works the same way.
        /// </summary>
        float OriginalXLocation()
        {
            float xLoc;
            ILayeredObject obj = LayeredObject as ILayeredObject;
            MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)obj.ClientObj;
            xLoc = nodeInfo.textAttributes.OriginalLocation.X;
            return xLoc;

        }
        float OriginalYLocation()
        {
            float yLoc;
            ILayeredObject obj = LayeredObject as ILayeredObject;
            MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)obj.ClientObj;
            yLoc = nodeInfo.textAttributes.OriginalLocation.Y;
            return yLoc;

        }


        /// <summary>
        /// Positions the selected text layer and applies the controller's color, font and
        /// justification. It returns at once while _rendering is set. An unmoved caption is placed
        /// at its original location with its maximum composed size; any other text uses its current
        /// position and composed size. It also assumes the selected object is a LayeredText.
        /// </summary>
        public void RenderImage()
        {
            if (_rendering)
                return;

            LayeredText layText = LayeredObject as LayeredText;
            Roi imageLocation = null;

            if (UseOriginalLocation())
            {
                imageLocation = new Roi(OriginalXLocation(), OriginalYLocation(), layText.MaxComposedWidth, layText.MaxComposedHeight);
            }
            else
            {
                imageLocation = new Roi(layText.XLocation, layText.YLocation, layText.ComposedWidth, layText.ComposedHeight);
            }

            // Color, font, alignment and justification are set in one block. If any step fails,
            // including Enum.Parse of the justification name, the error is logged and rendering is
            // still queued.
            try
            {
                (LayeredObject as ILayeredText).TextColor = MyController.CurrentColor;
                (LayeredObject as ILayeredText).TextFontName = MyController.CurrentFont;
                (LayeredObject as ILayeredTextHelper).SetTextAlignment(imageLocation, (LayeredTextHorizontalAlignment)Enum.Parse(typeof(LayeredTextHorizontalAlignment), MyController.Justification2.ToString(), true), LayeredTextVerticalAlignment.Top);
                (LayeredObject as ILayeredText).TextJustification = MyController.Justification2;
            }
            catch (Exception ex)
            { _logger.LogErr("Error in Render Image setting the color, font and justifcation on layered composite {0}", ex.ToString()); }
            // BeginInvoke queues RenderPreview on the form's message loop, so the preview is
            // redrawn after this call returns and not inside it.
            BeginInvoke(new MethodInvoker(RenderPreview));

        }


        /// <summary>
        /// These three properties keep no state of their own; reads and writes go straight to the
        /// controller's values, which RenderImage later applies.
        /// </summary>
        public Color CurrentColor
        {
            get { return MyController.CurrentColor; }
            set { MyController.CurrentColor = value; }
        }

        public String CurrentFont
        {
            get { return MyController.CurrentFont; }
            set { MyController.CurrentFont = value; }
        }

        public TextJustification Justification2
        {
            get { return MyController.Justification2; }
            set { MyController.Justification2 = value; }
        }


        #endregion RotateActiveImage

        #region IProvideIRenderables implementation
        /// <summary>
        /// Every member in this region returns 0 or an empty string and discards any value assigned
        /// to it.
        /// </summary>
        public double XLoc
        {
            get { return 0; }
            set { }
        }

        public double xLocation
        {
            get { return 0; }
            set { }
        }

        public double yLocation
        {
            get { return 0; }
            set {  }
        }

        public double YLoc
        {
            get { return 0; }
            set { }
        }

        public double MaxX
        {
            get { return 0; }
            set { }
        }

        public double MinX
        {
            get { return 0; }
            set { }
        }

        public double MaxY
        {
            get { return 0; }
            set { }
        }

        public double MinY
        {
            get {return 0; }
            set { }
        }
        public double PanAmt
        {
            get { return 0; }
            set { }
        }

        public double maxXLoc
        {
            get { return 0; }
            set { }
        }

        public double minXLoc
        {
            get { return 0; }
            set { }
        }

        public double maxYLoc
        {
            get { return 0; }
            set { }
        }

        public double minYLoc
        {
            get { return 0; }
            set { }
        }
        public string Caption
        {
            get { return ""; }
            set { }
        }

        public string CaptionSoFar
        {
            get { return ""; }
            set { }
        }

 
        #endregion IProvideIRenderables implementation


        #region 3 Question enabling
        //////////// Three question enablers

        public bool colorEnabled {
            // Each enabling flag forwards to the matching controller property, so the value lives
            // in the controller rather than in the form.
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



        /////////// End Three question enablers stuff
        #endregion

        public void RotateText()
        {
            // Marks a caption as moved, reads the selected layer's info into the fields editorTag,
            // x, y, scale and angle, then turns it 90 degrees, wrapping at 360. For example, 270
            // becomes 0. Errors are logged, not thrown.
            try { 
                SetMovedToTrue();
                previewComposition.GetLayerInfo(previewComposition.SelectedLayerIndex,
                	                    ref editorTag,
                                        ref x,
                                        ref y,
                                        ref scale,
                                        ref angle);

                angle = (angle + 90) % 360;

                previewComposition.SetLayerAngle(previewComposition.SelectedLayerIndex, angle);
            }
            catch (Exception ex) { _logger.LogErr("Error Rotating text {0}", ex.ToString()); }
        }

        /// <summary>
        /// Sets Moved on the selected text layer's NodeInfo when its name contains "Caption". After
        /// this, UseOriginalLocation returns false, so RenderImage places the text at its current
        /// location. Non-caption layers and failed casts leave the node unchanged, and the failure
        /// is logged as a warning.
        /// </summary>
        public void SetMovedToTrue()
        {
            try
            {
                if (LayeredObject != null)
                {
                    if (LayeredObject is ILayeredText)
                    {
                        ILayeredObject obj = LayeredObject as ILayeredObject;
                        MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)obj.ClientObj;
                        if (nodeInfo != null && nodeInfo.textAttributes != null && nodeInfo.textAttributes.Name != null && nodeInfo.textAttributes.Name.Contains("Caption"))
                        {
                            nodeInfo.textAttributes.Moved = true;
                        }
                    }
                }
            }
            catch (Exception) { _logger.LogWarn("cannot set to true since not a caption"); }
        }

        /// <summary>
        /// Each shift method marks the caption as moved before shifting the selected layer one step
        /// in its direction.
        /// </summary>
        public void MoveDown()
        {
            SetMovedToTrue();
            previewComposition.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);

        }

        public void MoveUp()
        {
            SetMovedToTrue();
            previewComposition.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);

        }

        public void MoveRight()
        {
            SetMovedToTrue();
            previewComposition.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
        }

        public void MoveLeft()
        {
            SetMovedToTrue();
            previewComposition.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
        }

        #region ITextEditPanel
        /// <summary>
        /// These members return fixed values and ignore assignments. Justification always returns
        /// null.
        /// </summary>
        public int CurrentColorNum
        {
            get { return 0; }
            set { }
        }

        public IEditParameter Justification
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// The color and font ranges are fixed constants; MinColorNum and MinFontNum are both 0.
        /// </summary>
        public int MaxColorNum
        {
            get { return 15; }

        }

        public int MinColorNum
        {
            get { return 0; }

        }

        public int MaxFontNum
        {
            get { return 10; }

        }

        public int MinFontNum
        {
            get { return 0; }

        }

        public int CurrentFontNum
        {
            get { return 0; }
            set { }
        }

        #endregion ITextEditPanel

        /// <summary>
        /// Ignored while editing, while the text options panel is open, or when there is no current
        /// product. The layout index is compared before and after the delete so that, if the
        /// controller moved to another layout, UpdateLayoutTheme will update the thumbnail
        /// highlight.
        /// </summary>
        private void DeleteProductButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_textOptionsPanel != null) return;
            if (MyController.CurrentProduct == null)
                return;

            int layoutIdx = MyController.CurrentLayoutIndex;

            MyController.DeleteCurrentProduct();

            if (layoutIdx != MyController.CurrentLayoutIndex)
                _isChangingLayout = true;

            // Drops the form's reference to the current composite before the preview render is
            // queued.
            LayeredComposite = null;
            BeginInvoke(new MethodInvoker(RenderPreview));
            
        }
        #region IChangeBackgroundPanel2
        /// <summary>
        /// Acts only while _isChangingLayout is set, and always clears the flag on exit. It
        /// highlights the thumbnail that matches the controller's layout index; an index outside 0
        /// to 3 leaves all four unhighlighted. If the background panel is open, it is closed and
        /// themes are reloaded for the new layout.
        /// </summary>
        public void UpdateLayoutTheme()
        {
            if (_isChangingLayout)
            {
                int idx = MyController.CurrentLayoutIndex;
                layout1.ShowCropBox = false;
                layout2.ShowCropBox = false;
                layout3.ShowCropBox = false;
                layout4.ShowCropBox = false;
                switch (idx)
                {
                    case 0:
                        layout1.ShowCropBox = true;
                        MyController.CurrentLayoutIndex = 0;
                        break;
                    case 1:
                        layout2.ShowCropBox = true;
                        MyController.CurrentLayoutIndex = 1;
                        break;

                    case 2:
                        layout3.ShowCropBox = true;
                        MyController.CurrentLayoutIndex = 2;
                        break;

                    case 3:
                        layout4.ShowCropBox = true;
                        MyController.CurrentLayoutIndex = 3;
                        break;
                }

                if (ChangeBackgroundPanelVisible)
                {
                    _changeBackgroundPanel.Close();
                    MyController.GetAllThemesForLayout();
                }
                UpdateThumbnailSelectedStatus();
            }
            _isChangingLayout = false;
        }
        /// <summary>
        /// The clicked thumbnail is highlighted right away. The controller is told to change
        /// background only if the layout is actually different, after the flag is set, so clicking
        /// the current layout just highlights it again. layout2 to layout4 follow the same steps
        /// with indexes 1 to 3.
        /// </summary>
        private void layout1_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_textOptionsPanel != null) return;
            layout1.ShowCropBox = true;
            layout2.ShowCropBox = false;
            layout3.ShowCropBox = false;
            layout4.ShowCropBox = false;

            if (MyController.CurrentLayoutIndex != 0)
            {

                MyController.CurrentLayoutIndex = 0;
                _isChangingLayout = true;
                MyController.ChangeBackground();
            }
        }

        private void layout2_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_textOptionsPanel != null) return;
            layout1.ShowCropBox = false;
            layout2.ShowCropBox = true;
            layout3.ShowCropBox = false;
            layout4.ShowCropBox = false;

            if (MyController.CurrentLayoutIndex != 1)
            {
                MyController.CurrentLayoutIndex = 1;
                _isChangingLayout = true;
                MyController.ChangeBackground();
            }
        }

        private void layout3_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_textOptionsPanel != null) return;
            layout1.ShowCropBox = false;
            layout2.ShowCropBox = false;
            layout3.ShowCropBox = true;
            layout4.ShowCropBox = false;

            if (MyController.CurrentLayoutIndex != 2)
            {
                MyController.CurrentLayoutIndex = 2;
                _isChangingLayout = true;
                MyController.ChangeBackground();
            }
        }

        private void layout4_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_textOptionsPanel != null) return;
            
            layout1.ShowCropBox = false;
            layout2.ShowCropBox = false;
            layout3.ShowCropBox = false;
            layout4.ShowCropBox = true;

            if (MyController.CurrentLayoutIndex != 3)
            {
                MyController.CurrentLayoutIndex = 3;
                _isChangingLayout = true;
                MyController.ChangeBackground();
            }
        }

        #endregion

        #region QuantityBox
        /// <summary>
        /// There is no upper clamp here. UpdateQuantityControl disables this button once the cart
        /// reaches the maximum print count.
        /// </summary>
        void quantityUpBtn_Click(object sender, EventArgs e)
        {
            if (MyController.CurrentProduct != null)
            {
                _curQuantity++;
                MyController.ProductQuantity = _curQuantity;
                UpdateQuantityControl();
            }
        }

        /// <summary>
        /// The quantity never goes below 0. Pressing down at 0 keeps it at 0 and still writes it to
        /// the controller.
        /// </summary>
        void quantityDownBtn_Click(object sender, EventArgs e)
        {
            if (MyController.CurrentProduct != null)
            {
                _curQuantity--;
                if (_curQuantity < 0)
                {
                    _curQuantity = 0;
                }
                MyController.ProductQuantity = _curQuantity;
                UpdateQuantityControl();
            }
        }

        /// <summary>
        /// Shows the quantity, disables the down button at 0, and disables the up button once the
        /// limit is reached. For example, with a maximum of 10 and 10 prints ordered, up is
        /// disabled; with a maximum of -1 it stays enabled.
        /// </summary>
        void UpdateQuantityControl()
        {
            quantityValue.Text = _curQuantity.ToString();

            if (_curQuantity == 0)
            {
                quantityDownBtn.Enabled = false;
            }
            else
            {
                quantityDownBtn.Enabled = true;

            }
            if (MyController.MaximumPrintCount != -1 && MyController.PrintsOrdered >= MyController.MaximumPrintCount)
            {
                quantityUpBtn.Enabled = false;
            }
            else
            {
                quantityUpBtn.Enabled = true;
            }
            // With pricing on, the total is set here and may be set again by UpdateOrderTotals
            // after the cart refresh.
            if (MyController.IsPricingEnabled)
            {
                this.orderFields.OrderTotal = MyController.OrderTotal;
            }
            UpdateOrderTotals();
        }
        #endregion

        #region OrderFields

        /// <summary>
        /// The cart totals are refreshed only when the order total or prints ordered field is
        /// visible. Each visible field is then updated from the controller, and the print limit is
        /// checked last.
        /// </summary>
        protected void UpdateOrderTotals()
        {
            if (this.orderFields.OrderTotalVisible || this.orderFields.PrintsOrderedVisible)
            {
                MyController.RefreshCartTotals();
            }
            if (this.orderFields.OrderTotalVisible)
            {
                this.orderFields.OrderTotal = MyController.OrderTotal;
            }
            if (this.orderFields.TotalPicturesVisible)
            {
                this.orderFields.TotalPictures = MyController.TotalImages.ToString();
            }
            if (this.orderFields.PrintsOrderedVisible)
            {
                this.orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
            }

            MaximumPrintCountCheck();
        }

        /// <summary>
        /// Returns without a warning when there is no limit (-1), when the count is within it, or
        /// when the warning has already been shown. For example, with a maximum of 20, 21 prints
        /// ordered and no earlier warning, the dialog appears.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            int maximum = MyController.MaximumPrintCount;
            if (maximum == -1)
            {
                return;
            }
            if (MyController.PrintsOrdered <= maximum)
            {
                return;
            }
            if (MyController.PrintsExceededWarningDisplayed)
            {
                return;
            }
            ShowPrintsExceededWarning(maximum);
        }
        #region Original Code
        /// <summary>
        /// Shows a modal dialog with one OK button. ShowDialog blocks until it is dismissed, and
        /// only then is the displayed flag set, so later checks skip the warning.
        /// </summary>
        private void ShowPrintsExceededWarning(int maximum)
        {
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox kioskMessageBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            kioskMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            kioskMessageBox.LabelDatabaseKeys = "Common.OK";
            kioskMessageBox.AutoDismissButtonIndex = 0;
            kioskMessageBox.AutoDismissSeconds = 0;
            string messageDatabaseKey = MyController.GetPrintsExceededMessage(maximum);
            kioskMessageBox.MessageDatabaseKey = messageDatabaseKey;
            kioskMessageBox.Owner = this;
            kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            kioskMessageBox.ShowDialog();
            MyController.PrintsExceededWarningDisplayed = true;
        }

        #endregion

        #endregion
        #region SourceTray
        /// <summary>
        /// Passing true lets UpdateProductNavigationGUI decide each button's state. Passing false
        /// disables next, previous and delete together.
        /// </summary>
        private void EnableNavProductButtons(bool enable)
        {
            if (enable)
            {
                // Enable image navigation. 
                UpdateProductNavigationGUI();
            }
            else
            {
                nextProductButton.Enabled = false;
                previousProductButton.Enabled = false;
                DeleteProductButton.Enabled = false;
            }
        }
        #endregion
        #region IEditPicturePanel

        /// <summary>
        /// The edit button is enabled only when the active image hole holds an image.
        /// </summary>
        private void UpdateEditPhotoButton()
        {
            if (MyController.ActiveImageHoleEmpty)
            {
                this.editButton.Enabled = false;
            }
            else
            {
                this.editButton.Enabled = true;
            }
        }

        #endregion IEditPicturePanel

        #region RenderImage
        /// <summary>
        /// Static, so one lock object is shared by every instance of the form.
        /// </summary>
        private static object _renderLock = new object();
        #endregion RenderImage

    }
}
