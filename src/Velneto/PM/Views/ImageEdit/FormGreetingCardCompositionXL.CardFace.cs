using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.Common;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This view Greeting card composition editor: the card face, its holes and text boxes.
    /// </summary>
    public partial class FormGreetingCardCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        /// <summary>
        /// The faces of a card, in the order of the side buttons (0 = front ... 3 = back).
        /// </summary>
        private enum eGreetingCardFace
        {
            Front = 0,
            Inside_Front = 1,
            Inside_Back = 2,
            Back = 3
        }

        // Where the card editor stands for each card kind. The designer's editor is the folded portrait card's; the classic
        // form keeps one editor box for both orientations, and its flat card box is here scaled by the classic-to-XL folded box.
        private static readonly Point FOLDED_CARD_PORTRAIT_LOC = new Point(358, 282);
        private static readonly Size FOLDED_CARD_PORTRAIT_SIZE = new Size(465, 706);
        private static readonly Point FOLDED_CARD_LANDSCAPE_LOC = FOLDED_CARD_PORTRAIT_LOC;
        private static readonly Size FOLDED_CARD_LANDSCAPE_SIZE = FOLDED_CARD_PORTRAIT_SIZE;
        private static readonly Point FLAT_CARD_PORTRAIT_LOC = new Point(269, 201);
        private static readonly Size FLAT_CARD_PORTRAIT_SIZE = new Size(617, 844);
        private static readonly Point FLAT_CARD_LANDSCAPE_LOC = FLAT_CARD_PORTRAIT_LOC;
        private static readonly Size FLAT_CARD_LANDSCAPE_SIZE = FLAT_CARD_PORTRAIT_SIZE;
        private static readonly Point FLAT_DUPLEX_CARD_PORTRAIT_LOC = FLAT_CARD_PORTRAIT_LOC;
        private static readonly Size FLAT_DUPLEX_CARD_PORTRAIT_SIZE = FLAT_CARD_PORTRAIT_SIZE;
        private static readonly Point FLAT_DUPLEX_CARD_LANDSCAPE_LOC = FLAT_CARD_LANDSCAPE_LOC;
        private static readonly Size FLAT_DUPLEX_CARD_LANDSCAPE_SIZE = FLAT_CARD_LANDSCAPE_SIZE;
        private static readonly Point FLAT_CARD_BORDERLESS_BACKGROUND_LOC = new Point(272, 151);
        private static readonly Point FLAT_DUPLEX_CARD_BORDERLESS_BACKGROUND_LOC = FLAT_CARD_BORDERLESS_BACKGROUND_LOC;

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

                // The editor is made visible once its image is drawn (see the classic form).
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

            // Remove highlighting around the last selected content hole.
            ShowContentHoleHighlights(this.SelectedInputIndex, true);

            this.SelectedInputIndex = holeIndex;
            if (this.SelectedInputIndex >= 0)
            {
                // Selecting the hole again removes the highlight around the inner segments of the border pieces.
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
                        Image greetingCardImage = GetCardFacePreview(false, true /* Don't draw sample text on the Greeting Card Face - we will use the IProductInputHole for text !*/);
                        // Replace card face layer image,
                        this.CompositionEditor.SetLayerImage(0, greetingCardImage, true /* Select the card face layer !*/);
                        return;
                    }

                    if (SelectedEditableLayer == null)
                        SelectedEditableLayer = CurrentCardFace.GetEditableInput(this.SelectedInputIndex);

                    // Commit the edit by default (against flickering text).
                    this.DoCommitEdit = true;

                    if (hole.IsForAnImage)
                    {
                        // Get current editable image for editor.
                        Image userImage = SelectedEditableLayer.GetImageForEditor(this.MaxImageSize);
                        // Get card face image.
                        Image greetingCardImage = GetCardFacePreview(true, true /* Don't draw sample text on the Greeting Card Face - we will use the IProductInputHole for text !*/);
                        // Replace card face layer image, and add input layer under test; use card layer info.
                        this.CompositionEditor.SetLayerImageAndContent(0, greetingCardImage, true, userImage, true /* Select the hole: this updates the menus (OnHoleSelected calls UpdateControls) */,
                            SelectedEditableLayer.Roi.ToRectangleF());
                    }
                    else if (hole.IsForATextBlock)
                    {
                        // Replace card face layer image, and clear input.
                        Image greetingCardImage = GetCardFacePreview(false, true /* Don't draw sample text on the Greeting Card Face - we will use the IProductInputHole for text !*/);
                        this.CompositionEditor.SetLayerImage(0, greetingCardImage, true /* Select the card face layer: this updates the menus (OnHoleSelected calls UpdateControls) */);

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
                return ((max < 500) ? (int)(max * 2) : (int)(max * 1.5));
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

            // The text goes into the last safe region of the card face.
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

        #endregion
    }
}
