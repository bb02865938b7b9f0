using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.Common;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using System.Drawing.Drawing2D;
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This view Greeting card composition editor.
    /// </summary>
    public partial class FormGreetingCardComposition : KpkFormBase, IMorePicturesPanel, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        private void DrawGreetingCardFaceImage()
        {
            // Begin bulk update.
            CompositionEditor.SuspendVisualSynchronization();

            try
            {
                AddedTextLayerIndex = mAddedTextLayerIndex = -1;

                // Clear existing layers and any added text.

                CompositionEditor.RemoveAllLayers(true, false);

                if (CurrentCardFace != null)
                {
                    Image greetingCardImage = GetCardFacePreview(false, true /* Don't draw sample text on the Greeting Card Face - we will use the IProductInputHole for text !*/);
                    this.CardFaceLayerIndex = this.CompositionEditor.AddBorderLayer(greetingCardImage, this.MyController.HoleInfosForCurrentCardFace, null,
                        0, null, RectangleF.Empty);

                    CompositionEditor.EnableLayerBoundsHighlight(this.CardFaceLayerIndex, Color.FromArgb(255, Color.Gray), Color.FromArgb(128, Color.White),
                        DashStyle.Dot, new float[] { 2.0f, 2.0f });

                    for (int holeIndex = 0; holeIndex < CurrentCardFace.Holes.Count; holeIndex++)
                        ShowContentHoleHighlights(holeIndex, true);
         
                    CompositionEditor.EnableControlSelectAllHighlight(false);
                    CompositionEditor.DisableLayerBoundsHilight(0, true);
                    CompositionEditor.SelectedLayerIndex = CardFaceLayerIndex;
                }
            }
            finally
            {
                PleaseWaitFlashTimer = null;
                transparentLabelPleaseWait.Hide();
                CompositionEditor.ResumeVisualSynchronization();

                // NOTE: We do this here, rather than in ShowEvent(), because we need the editor to be visible while drawing
                // - the drawing can happen before the ShowEvent() is called (ok, we could call it ourselves), and then there 
                // is a period of about 1/5 sec where the editor is visible but the image not yet drawn in it. It is much more
                // visually pleasing if the Draw function makes the editor visible after the visualization is updated.
                if (!CompositionEditor.Visible)
                    CompositionEditor.Visible = true;

                int holeIndex = (this.SelectedInputIndex >= 0) ? this.SelectedInputIndex : ((CurrentCardFace != null) && (CurrentCardFace.Holes.Count > 0)) ? 0 : -1;		// Select the first hole to start
                this.OnHoleSelected(holeIndex);

                UpdateForm();
            }
        }

        public void UpdateGreetingCardFace()
        {
            // Begin bulk update.
            CompositionEditor.SuspendVisualSynchronization();

            try
            {
                if (CurrentCardFace != null)
                {
                    Image greetingCardImage = GetCardFacePreview(false, true /* Don't draw sample text on the Greeting Card Face - we will use the IProductInputHole for text !*/);
                    // Replace card face layer image,
                    this.CompositionEditor.SetLayerImage(0, greetingCardImage, true);
                }
            }
            finally
            {
                // End bulk update.
                CompositionEditor.ResumeVisualSynchronization();
                UpdateForm();
            }
        }
        #region ************** Hole methods - they use the holeIndex parameter. *******************
        
        private IProductInputHole SelectedInputHole
        {
            get
            {
                IProductInputHole hole = null;
                if ((CurrentCardFace != null) && (SelectedInputIndex >= 0) && (SelectedInputIndex < CurrentCardFace.Holes.Count))
                    hole = CurrentCardFace.Holes[SelectedInputIndex];
                return hole;
            }
        }

        private IProductInputHole InputHole(int holeIndex)
        {
            IProductInputHole hole = null;
            if ((CurrentCardFace != null) && (holeIndex >= 0) && (holeIndex < CurrentCardFace.Holes.Count))
                hole = CurrentCardFace.Holes[holeIndex];
            return hole;
        }

        private IEditableLayer2 SelectedEditableLayer
        {
            get;
            set;
        }

        private ILayeredTextBoxProperties SelectedTextBox
        {
            get { return (ILayeredTextBoxProperties)this.SelectedEditableLayer; }
        }

        private int NumTextBoxes
        {
            get
            {
                return this.EditableTextAreasOnCurrentPage;
            }
        }

        #region IMorePicturesPanel Members

        public int NumberOfSelectableThumbnails
        {
            get { return this.MyController2.NumberOfSelectableThumbnails; }
        }

        #endregion

        public int EditableTextAreasOnCurrentPage
        {
            get
            {
                int numHoles = 0;
                foreach (IProductInputHole hole in this.MyController.CurrentCardFace.Holes)
                    if (hole.IsForATextBlock)
                    {
                        ITextBoxCollection textBoxCollection = (hole.Input as ITextBoxCollection);
                        ITextBox textBox = textBoxCollection[0];
                        if (!textBox.SuggestedTextReadOnly)
                            numHoles++;
                    }
                return numHoles;
            }
        }

        public int NumImages
        {
            get
            {
                int numHoles = 0;
                foreach (IProductInputHole hole in this.MyController.CurrentCardFace.Holes)
                    if (hole.IsForAnImage)
                        numHoles++;
                return numHoles;
            }
        }
        
        #endregion

        #region ***************Everything Else *************************

        /// <summary>
        /// The index of the textbox layer that has been added to the composition editor for the current layout hole
        /// The default is no layer
        /// </summary>
        private int AddedTextLayerIndex
        {
            get
            {
                return this.mAddedTextLayerIndex;
            }
            set
            {
                if (this.mAddedTextLayerIndex != value)
                {
                    if (this.mAddedTextLayerIndex >= 0)
                        this.CompositionEditor.RemoveLayer(this.AddedTextLayerIndex, false, true);
                    this.mAddedTextLayerIndex = value;
                }
            }
        }

        /// <summary>
        /// The layer index of the card layer
        /// </summary>
        private int CardFaceLayerIndex
        {
            get { return this.MyController.CurrentLayer; }
            set { this.MyController.CurrentLayer = value; }
        }

        /// <summary>
        /// The current IGreetingCardFace instance.
        /// </summary>
        public IGreetingCardFace CurrentCardFace
        {
            get { return this.MyController.CurrentCardFace; }
        }



        private int SelectedInputIndex
        {
            get { return this.MyController.ActiveContentHole; }
            set { this.MyController.ActiveContentHole = value; }
        }


        #region ***************Hole Methods - these are the old single hole functions *****************

        public void OnHoleSelected(int holeIndex)
        {
            if (this.SelectedEditableLayer != null)		// Don't exit if we aren't editing. Only used at launch.
                this.EndEditOnCardFace(holeIndex < 0);

            // Remove highlighting around the last selected content hole - this is &&just to be consistent with the PC app.
            ShowContentHoleHighlights(this.SelectedInputIndex, true);

            this.SelectedInputIndex = holeIndex;
            if (this.SelectedInputIndex >= 0)
            {
                // This is a &&hack necessary in order to remove highlighting around the inner segments of the border pieces
                // - otherwise it remains because of not receiving mouse events (the ImaCompositionEditor does not process mouse 
                // down events if the part is already selected). Actually this workaround does not suffice either, as when
                // clicking on a border, the above selection logic deselects the hole that was selected, redraws the panel, then
                // selects it again, which draws the highlight. This obviously causes a flicker.
                this.CompositionEditor.SelectLayerContentHole(0, this.SelectedInputIndex, false);

                
                if (this.SelectedInputHole.IsForATextBlock)
                    this.UpdateControls(ImaCompositionEditor.LayerChangeMode.MiscTextMode);
                else
                    this.UpdateControls(ImaCompositionEditor.LayerChangeMode.CommitAndNone);

                ShowContentHoleHighlights(this.SelectedInputIndex, false);
                
                this.BeginEditOnCardFace();
            }
        }

        private void ShowContentHoleHighlights(int holeIndex, bool bShowHighlight)
        {
            if ((holeIndex >= 0) && (CurrentCardFace.Holes[holeIndex].IsForATextBlock))	// Show the highlights of the textual holes only because we don't support the composition editor highlight functionality for layer content holes.
            {
                Roi normalizedRoi = CurrentCardFace.Holes[holeIndex].InputNormalizedRoi;
                // convert angle so that it will be correct for use with the ImaCompositionEditor
                double angle = CurrentCardFace.Holes[holeIndex].RotationAngle;
                angle *= -1;

                normalizedRoi = GetRotatedHoleRoi(CurrentCardFace, CurrentCardFace.Holes[holeIndex], angle);
                CompositionEditor.SetLayerContentHoleProperties(0, holeIndex, normalizedRoi.ToRectangleF(), null, bShowHighlight, null, null, false);
            }
        }

        public void OnHoleAdded(int holeIndex)
        {
            IProductInputHole hole = CurrentCardFace.Holes[holeIndex];
            ImaCompositionEditor.HoleInfo holeInfo = new ImaCompositionEditor.HoleInfo(hole.InputNormalizedRoi.ToRectangleF(), 0f, holeIndex, false);
            CompositionEditor.AppendLayerContentHole(0, holeInfo);
        }

        public void OnHoleRoiChange(int holeIndex, Roi newRoi)
        {
            CompositionEditor.SetLayerContentHoleProperties(0, holeIndex, newRoi.ToRectangleF(), null, null, null, null, false);
        }

        private Roi RotateRoi(IGreetingCardFace cardFace, Roi roi, double angle)
        {
            if (Math.Abs(angle) == 90 || Math.Abs(angle) == 270)
            {
                Roi nROi = new Roi(roi.XLoc * cardFace.Width, roi.YLoc * cardFace.Height, roi.Width * cardFace.Width,
                    roi.Height * cardFace.Height);
                nROi = nROi.ReorientRoi(Orientation.Deg90);
                roi = Roi.CreateNormalizedRoi(nROi.XLoc, nROi.YLoc, nROi.Width, nROi.Height, cardFace.Width,
                    cardFace.Height);
                return roi;
            }
            return roi;
        }



        public void OnHoleRemoved(int holeIndex)
        {
            for (int nIndex = holeIndex + 1; nIndex < CurrentCardFace.Holes.Count; nIndex++)
            {
                CompositionEditor.SetLayerContentHoleProperties(0, nIndex, null, null, null, nIndex - 1, null, false);
            }

            CompositionEditor.RemoveLayerContentHole(0, holeIndex);
        }

        public void OnHoleRotated(int holeIndex, double angle)
        {
            Roi normalizedRoi = CurrentCardFace.Holes[holeIndex].InputNormalizedRoi;

            if (CurrentCardFace.Holes[holeIndex].IsForATextBlock)
                normalizedRoi = GetRotatedHoleRoi(CurrentCardFace, CurrentCardFace.Holes[holeIndex], angle);
            
            CompositionEditor.SetLayerContentHoleProperties(0, holeIndex, normalizedRoi.ToRectangleF(), null, null, null, null, false);
            CurrentCardFace.Holes[holeIndex].RotationAngle = (angle * -1);
        }

        private Roi GetRotatedHoleRoi(IGreetingCardFace cardFace, IProductInputHole hole, double angle)
        {
            if (Math.Abs(angle) == 90 || Math.Abs(angle) == 270)
            {
                Roi nROi = hole.InputNonNormalizedRoi.ReorientRoi(Orientation.Deg90);
                nROi = Roi.CreateNormalizedRoi(nROi.XLoc, nROi.YLoc, nROi.Width, nROi.Height, cardFace.Width, cardFace.Height);
                return nROi;
            }
            return hole.InputNormalizedRoi;
        }
        
        #endregion

        #region ***************Single Hole Methods****************

        private void BeginEditOnCardFace()
        {
            // Begin bulk update.
            this.CompositionEditor.SuspendVisualSynchronization();

            try
            {
                if (CurrentCardFace != null)
                {
                    // Get selected product input hole.
                    IProductInputHole hole = this.SelectedInputHole;
                    if (hole == null)
                        return;
                    if (hole.Input == null)
                    {
                        // DNA Bug Fix:: 57180
                        Image greetingCardImage = GetCardFacePreview(false, true /* Don't draw sample text on the Greeting Card Face - we will use the IProductInputHole for text !*/);
                        // Replace card face layer image,
                        this.CompositionEditor.SetLayerImage(0, greetingCardImage, true /* Select the card face layer !*/);
                        return;
                    }
                    
                    if (SelectedEditableLayer == null)
                        SelectedEditableLayer = CurrentCardFace.GetEditableInput(this.SelectedInputIndex);

                    // Bug fix. flickering text issue: Set it as a default!
                    this.DoCommitEdit = true;

                    if (hole.IsForAnImage)
                    {
                        // Get current editable image for editor.
                        Image userImage = SelectedEditableLayer.GetImageForEditor(this.MaxImageSize);
                        // Get card face image.
                        Image greetingCardImage = GetCardFacePreview(true, true /* Don't draw sample text on the Greeting Card Face - we will use the IProductInputHole for text !*/);
                        // Replace card face layer image, and add input layer under test; use card layer info.
                        this.CompositionEditor.SetLayerImageAndContent(0, greetingCardImage, true, userImage, true /* Select the hole !!! - NOTE: This makes sure that the menus get updated (it calls OnHoleSelected() which calls UpdateControls() !*/,
                            SelectedEditableLayer.Roi.ToRectangleF());
                    }
                    else if (hole.IsForATextBlock)
                    {
                        // Replace card face layer image, and clear input.
                        Image greetingCardImage = GetCardFacePreview(false, true /* Don't draw sample text on the Greeting Card Face - we will use the IProductInputHole for text !*/);
                        this.CompositionEditor.SetLayerImage(0, greetingCardImage, true /* Select the card face layer !! NOTE: This makes sure that the menus get updated (it calls OnHoleSelected() which calls UpdateControls() !*/);

                        if (SelectedEditableLayer != null)
                        {
                            // Get current editable image for editor.
                            Image textImage = SelectedEditableLayer.GetImageForEditor(this.EditorMaxSize);
                            // Add text layer.
                            this.AddedTextLayerIndex = CompositionEditor.AddLayer(textImage, SelectedEditableLayer);
                            CompositionEditor.SelectedLayerIndex = this.AddedTextLayerIndex;

                            Roi safeRegionNormalized = GetSafeRegionRoi(this.CurrentCardFace, true);
                            // Set auto containment region of added text layer.
                            if (safeRegionNormalized != null)
                                CompositionEditor.SetLayerContainRoi(this.AddedTextLayerIndex, safeRegionNormalized.ToRectangleF());
                        }
                    }
                }
            }
            finally
            {
                CompositionEditor.ResumeVisualSynchronization();
            }
        }

        public void EndEditOnCardFace(bool bRedrawCardFace)
        {
            if (this.SelectedEditableLayer != null)
            {
                this.SelectedEditableLayer.EndEdit(this.DoCommitEdit);
                this.SelectedEditableLayer = null;
                this.CardFaceLayerIndex = 0;
                this.AddedTextLayerIndex = -1;

                if (bRedrawCardFace)
                    this.UpdateGreetingCardFace();
            }
        }

        private Image GetCardFacePreview(bool bWithHole, bool bWithSampleText)
        {
            Image image = null;

            if (bWithSampleText)
                if (bWithHole)
                    image = CurrentCardFace.GetPreviewImageWithHoleAndSampleText((uint)EditorWidth, (uint)EditorHeight, SelectedInputIndex, false);
                else
                    image = CurrentCardFace.GetPreviewImageWithSampleText((uint)EditorWidth, (uint)EditorHeight, false, null);
            else
                if (bWithHole)
                image = CurrentCardFace.GetPreviewImageWithHole((uint)EditorWidth, (uint)EditorHeight, SelectedInputIndex);
            else
                image = CurrentCardFace.GetPreviewImage((uint)EditorWidth, (uint)EditorHeight, null);

            return image;
        }

        /// <summary>
        /// This flag is attribute indicates whether the edit transaction on a selected layer should be committed or not.
        /// </summary>
        private bool DoCommitEdit
        {
            get;
            set;
        }

        #endregion

        private int EditorWidth
        {
            get { return CompositionEditor.Width; }
        }

        private int EditorHeight
        {
            get { return CompositionEditor.Height; }
        }

        private int EditorMaxSize
        {
            get { return Math.Max(EditorWidth, EditorHeight); }
        }

        private int MaxImageSize
        {
            get
            {
                // Set maximum size of image to 2x the resolution of editor in the larger dimension (1.5x from 500 pixels on).
                double max = Math.Max(this.EditorWidth, this.EditorHeight);
                return ((max < 500) ? (int)(max*2) : (int)(max*1.5));
            }
        }

        /// <summary>
        /// Utiltiy to get the normalized roi for the safe region id.
        /// </summary>
        private static Roi GetSafeRegionRoi(IGreetingCardFace cardFace, bool bNormalizeIt)
        {
            if (cardFace.SafeRegionIDs == null)
                return null;
            Roi safeRegionRoi = cardFace.GetSafeRegion(cardFace.SafeRegionIDs[0]).ROI;
            if (bNormalizeIt)
                safeRegionRoi = NormalizeRoi(safeRegionRoi, cardFace.Width, cardFace.Height);
            return safeRegionRoi;
        }

        /// <summary>
        /// Utility to normalize the specified roi given the view width and height.
        /// </summary>
        private static Roi NormalizeRoi(Roi roi, double width, double height)
        {
            return new Roi(roi.XLoc / width, roi.YLoc / height, roi.Width / width, roi.Height / height);
        }

        /// <summary>
        /// The composition editor.
        /// </summary>
        private ImaCompositionEditor CompositionEditor
        {
            get { return currentEditor; }
            set { currentEditor = value; }
        }

        #region *** Text Button methods ******************************
        private void DeleteText()
        {
            this.EndEditOnCardFace(true);
            int holeIndex = this.SelectedInputIndex;
            IProductCompoundInput input = CurrentCardFace.Holes[holeIndex].Input;
            this.CurrentCardFace.MyCard.RemoveFromPart(input, true, this.CurrentFaceIndex);
            this.SelectedInputIndex = -1;
            this.CardFaceLayerIndex = -1;
            this.AddedTextLayerIndex = -1;

            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.RenderPreview));
        }

        private void AddText()
        {
            this.EndEditOnCardFace(true);

            //Find an open hole on the card face and add the text there.
            ITextBox textBox = CurrentCardFace.GetDefaultTextBox();
            TextBoxCollection textBoxCollection = new TextBoxCollection();
            textBoxCollection.Add(textBox);

            // Select a default safe region for now - ideally, we would key off the position of the touch point, OR allow the user to 
            // resize and drag the text hole by starting with a rectangle, or an arrow and a point.
            // For now, just use the last safe region we can find.
            System.Collections.Generic.Dictionary<string, ISafeRegion> safeRegions = CurrentCardFace.SafeRegions;
            string safeRegionId = null;
            if (safeRegions != null && safeRegions.Count > 0)
            {
                foreach (string key in safeRegions.Keys)
                {
                    ISafeRegion safeRegion = safeRegions[key];
                    safeRegionId = safeRegion.ID;
                }
            }

            MyController.ActiveContentHole = CurrentCardFace.AddFreeFormInput(safeRegionId, textBoxCollection, null, false);
            OnHoleAdded(this.MyController.ActiveContentHole);
            OnHoleSelected(this.MyController.ActiveContentHole);

            this.UpdateGreetingCardFace();

            transparentLabelMiscText.Hide();
            LeavingForm();

            this.EndEditOnCardFace(false);
            MyController.NavigateAddText();
        }

        /// <summary>
        /// Gets or sets the index of the card face that is currently being edited.
        /// </summary>
        public int CurrentFaceIndex
        {
            get
            {
                return this.MyController.CurrentCardFaceIndex;
            }
            set 
            {
                this.MyController.CurrentCardFaceIndex = value;
            }
        }
        #endregion



        private void TextLarger()
        {
            if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                ILayeredTextBoxProperties layerTextBox = (ILayeredTextBoxProperties)this.SelectedEditableLayer;
                
                ITextBoxCollection textBoxCollection = (this.SelectedInputHole.Input as ITextBoxCollection);
                ITextBox textBox = textBoxCollection[0];
                float? MaxFontSize = (textBox.MaxFontSizeForHeight < layerTextBox.FontPointSizeMax) ?
                    textBox.MaxFontSizeForHeight : layerTextBox.FontPointSizeMax;
                MaxFontSize = (float)Math.Floor(MaxFontSize.Value);
            
                // Added fix for preventing the font from going larger than the max.
                // key off of the font point size if we are fixed, rather than the best fit.
                float? newFontSize = (layerTextBox.UseFixedTextSize) ? layerTextBox.FontPointSize + 2 : layerTextBox.FontPointSizeBestFit + 2;
                if (newFontSize > MyController.ApplicationMaxFontSize)
                {
                    newFontSize = MyController.ApplicationMaxFontSize;
                }
                if (newFontSize > MaxFontSize)
                {
                    newFontSize = MaxFontSize;
                }
                layerTextBox.FontPointSize = newFontSize;

                if (!layerTextBox.UseFixedTextSize)
                     layerTextBox.UseFixedTextSize = true;

                RefreshLayerInEditor(AddedTextLayerIndex, SelectedEditableLayer);
                UpdatePanelButtons();
            }
        }
        private void TextSmaller()
        {
            if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                ILayeredTextBoxProperties layerTextBox = (ILayeredTextBoxProperties)this.SelectedEditableLayer;

                // Added fix for preventing the font from going smaller than the min.
                // key off of the font point size if we are fixed, rather than the best fit.
                float? minSize = layerTextBox.FontPointSizeMin;
                float? newSize = (layerTextBox.UseFixedTextSize) ? layerTextBox.FontPointSize - 1 : layerTextBox.FontPointSizeBestFit - 1;
                if (newSize < minSize)
                {
                    newSize = minSize;
                }

                layerTextBox.FontPointSize = newSize;
                if (!layerTextBox.UseFixedTextSize)
                    layerTextBox.UseFixedTextSize = true;

                RefreshLayerInEditor(AddedTextLayerIndex, this.SelectedEditableLayer);

                UpdatePanelButtons();
            }
        }

        // BUG FIX UP00557484 - Created a new function to check if 
        // the font can be shrunk more than the MIN size. This was
        // otherwise done in the UpdateButton() method and it was
        // giving us incorrect results so the value of SmallerSize
        // was to be forced to TRUE always.
        private bool CanShrinkSelectedLayer()
        {
            if (this.CompositionEditor.SelectedLayerIndex < 0)
                return false;

            if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                ILayeredTextBoxProperties layerTextBox = (ILayeredTextBoxProperties)this.SelectedEditableLayer;

                ITextBoxCollection textBoxCollection = (this.SelectedInputHole.Input as ITextBoxCollection);
                ITextBox textBox = textBoxCollection[0];
                if (textBox.FontSizeReadOnly)
                    return false;

                if ((layerTextBox.FontPointSizeMin != null))
                {
                    float? minSize = layerTextBox.FontPointSizeMin;
                    if (layerTextBox.FontPointSizeBestFit != null)
                    {
                        if (layerTextBox.FontPointSizeBestFit > minSize && layerTextBox.FontPointSizeMin != null)
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        if (layerTextBox.UseFixedTextSize)
                            if ((layerTextBox.FontPointSize > minSize) && layerTextBox.FontPointSizeMin != null)
                                return true;
                            else
                                return false;
                    }
                }
                else
                {
                    _logger.LogErr("CanShrinkSelectedLayer encountered null FontPointSizeMin, using FontPointSize: {0} . Text sizing disabled for CardContent.Id; {1} ", layerTextBox.FontPointSize.ToString(), CurrentCardFace.MyCard.CardContent.Id.ToString());
                    return false;
                }
            }
            return false;
        }

        #endregion
    }
}
