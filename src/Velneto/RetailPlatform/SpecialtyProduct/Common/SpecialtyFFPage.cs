/*
 * Manages a free-form specialty page, where each input sits in its own hole placed by a rectangle
 * in page units rather than by a template. The page keeps a list of hole descriptors parallel to
 * its Holes collection, index for index: replacing, adding, removing and swapping inputs change
 * both lists together, and SpecializedCreateHoles builds holes from the descriptors only while the
 * hole list is empty. A private flag, whose setter also marks the page dirty, defers the
 * recalculation of caption text rectangles until the next SpecializedCreateHoles call. Descriptors
 * are also converted to and loaded from ROX objects, and the CTS file is rendered in memory
 * without a template.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Image = System.Drawing.Image;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// Derived class to base class - SpecialtyPage
    /// </summary>
    [Serializable]
    public abstract class SpecialtyFFPage : SpecialtyPage
    {
        /// <summary>
        /// Backing field for ResetTextRoisIsNeeded; starts false, so a new page does no text
        /// recalculation until something sets the flag.
        /// </summary>
        private bool mResetTextRoisIsNeeded = false;

        /// <summary>
        /// Entry i describes Holes[i], and the add, remove and swap methods keep that pairing. It
        /// is null after replacing inputs with a null descriptor array.
        /// </summary>
        private List<HoleDescriptor> HoleDescriptors { get; set; }

        /// <summary>
        /// Only stored by SetLayoutMargins and returned by GetLayoutMargins; nothing else in this
        /// class reads these margins.
        /// </summary>
        private double LeftLayoutMargin { get; set; }
        private double RightLayoutMargin { get; set; }
        private double TopLayoutMargin { get; set; }
        private double BottomLayoutMargin { get; set; }

        /// <summary>
        /// Marks that caption text rectangles must be recalculated on the next
        /// SpecializedCreateHoles call. Any assignment, including clearing the flag, also sets
        /// Dirty.
        /// </summary>
        private bool ResetTextRoisIsNeeded
        {
            get { return this.mResetTextRoisIsNeeded; }
            set
            {
                this.Dirty = true;

                this.mResetTextRoisIsNeeded = value;
            }
        }

        /// <summary>
        /// The empty params array reaches SpecializedReplaceInputs as an empty, non-null array, so
        /// the page starts with an empty descriptor list rather than null.
        /// </summary>
        public SpecialtyFFPage(IProductInfo20 productInfo, int pageIndex, string folder)
            : this(productInfo, pageIndex, folder, true)
        {
        }


        /// <summary>
        /// The base page is created with the FreeForm layout type before the product details are
        /// applied in InitializePage.
        /// </summary>
        public SpecialtyFFPage(IProductInfo20 productInfo, int pageIndex, string folder, bool createPageHoles, params HoleDescriptor[] inputDescriptors) :
            base(productInfo.ProductTag, PartLayoutType.FreeForm, null)
        {
            this.InitializePage(productInfo, pageIndex, folder, createPageHoles, inputDescriptors);
        }

        /// <summary>
        /// Base initialization must run first; SpecializedReplaceInputs then clears any holes and
        /// rebuilds them from the given descriptors.
        /// </summary>
        protected void InitializePage(IProductInfo20 productInfo, int pageIndex, string folder, bool createPageHoles, params HoleDescriptor[] inputDescriptors)
        {
            this.InitializeSpecialtyPage(productInfo, pageIndex, folder, createPageHoles);

            this.SpecializedReplaceInputs(inputDescriptors);
        }

        /// <summary>
        /// Clearing Holes first is what lets SpecializedCreateHoles rebuild, since it only creates
        /// holes when the hole list is empty.
        /// </summary>
        protected override void SpecializedReplaceInputs(params HoleDescriptor[] holeDescriptors)
        {
            this.Holes.Clear();
            this.ResetTextRoisIsNeeded = true;

            //Make a deep copy of holeDescriptors and store them on the page
            if (holeDescriptors == null)
            {
                this.HoleDescriptors = null;
           }
            else
            {
                // Each copy gets its own Roi for the input rectangle, so later in-place edits such
                // as a swap do not move the caller's descriptors. The rotation angle and its
                // client flag are carried over, while the input object itself is shared.
                this.HoleDescriptors = holeDescriptors.Select(x => new HoleDescriptor(x.HoleType, x.Input, x.InputNonNormalizedRoi == null ? null : new Roi(x.InputNonNormalizedRoi), null, ((HoleDescriptorBase)x).RotationAngle, ((HoleDescriptorBase)x).ClientSetTheRotationAngle, false, false, false)).ToList();

                // Text box defaults are applied to the callers' inputs, which are the same objects
                // the copies refer to.
                foreach (HoleDescriptor h in holeDescriptors)
                {
                    if (h.Input != null)
                    {
                        this.SetDefaultTextBoxPropertiesForInput(h.Input);
                    }
                }
            }

            this.SpecializedCreateHoles();
        }

        /// <summary>
        /// Holes are built only when descriptors exist and no holes do, so repeated calls do not
        /// duplicate them. Building sets the flag so new holes get their text rectangles. The
        /// recalculation pass then runs over every hole whenever the flag is set, including after
        /// an add or a relayout that left the hole list non-empty.
        /// </summary>
        protected override void SpecializedCreateHoles()
        {
            if (this.HoleDescriptors != null && this.HoleDescriptors.Count > 0 && this.Holes.Count == 0)
            {
                this.ResetTextRoisIsNeeded = true;
                
                foreach (HoleDescriptor h in this.HoleDescriptors)
                {
                    // Each hole takes the page size so it can place its descriptor's rectangle on
                    // the page.
                    ProductInputFFHole hole = new ProductInputFFHole(h, this.PageWidth, this.PageHeight);
                    hole.EnableDropShadows = this.EnableDropShadows;
                    hole.EnableBorders = this.EnableBorders;
                    this.Holes.Add(hole);
                }
            }

            if (this.ResetTextRoisIsNeeded)
            {
                foreach (IProductInputHole h in this.Holes)
                {
                    ((IProductInputManualHole)h).HoleDescriptor.CalcTextRoisAndDisplayableText(2, h.EnableDropShadows);
                }

                // Clearing the flag also marks the page dirty, through the property setter.
                this.ResetTextRoisIsNeeded = false;
            }
        }

        protected override void SpecializedCreateCTSFile()
        {
            // Since we're not using templates we need to take care of rending to the grx,
            // then write the CTS file for the page
            CTSFile ctsFile = NonTemplatedPageHelper.CreateInMemoryCTSFile(this, this.RenderWithInputs);

            // The in-memory file is written under this page's CTSFileName.
            this.WriteCTSFile(ctsFile, this.CTSFileName);
        }

        /// <summary>
        /// Background defaults are applied first. Only a box that is docked at the bottom and
        /// placed outside the image then gets the page's own default bottom gap.
        /// </summary>
        protected override void SpecializedSetDefaultTextBoxPropertiesOnTextBox(ITextBox tBox)
        {
            this.SetDefaultTextBoxPropertiesForBackground(tBox);

            if (tBox.DockingEdge == TextBoxDockingEdge.Bottom && tBox.DockingEdge != null)
            {
                if (tBox.RelativePlacement == TextBoxRelativePlacement.OutsideImage)
                {
                    tBox.DockingEdgeGapInInchesByDefault = this.BottomOutsideTextDockingEdgeGapInInchesByDefault;
                }
            }
        }

        /// <summary>
        /// Matches by reference identity. It throws when there are no descriptors, when no entry
        /// matches, or, through SingleOrDefault, when more than one entry matches. The descriptor
        /// is removed before the hole is looked up.
        /// </summary>
        protected override void SpecializedRemoveInput(IProductCompoundInput input)
        {
            if (this.HoleDescriptors == null)
            { 
                throw new Exception("Cannot remove input from ff page b/c it has no hole descriptors");
            }

            HoleDescriptor targetHoleDescriptor = this.HoleDescriptors.SingleOrDefault(x => Object.ReferenceEquals(x.Input, input));

            if (targetHoleDescriptor == null)
            {
                throw new Exception("Could not find a HoleDescriptor for the given input");
            }

            this.HoleDescriptors.Remove(targetHoleDescriptor);

            IProductInputHole target = this.Holes.SingleOrDefault(x => Object.ReferenceEquals(x.Input, input));

            if (target == null)
            {
                throw new Exception("Could not find a Hole for the given input");
            }

            this.Holes.Remove(target);
        }

        /// <summary>
        /// With null or empty regionIndices each input is appended. Otherwise there must be one
        /// index per input, and each input is inserted at that position in both lists, where 0 to
        /// Count is valid and Count appends. Example: with 3 descriptors, index 1 inserts before
        /// the old second entry, 3 appends, and 4 throws. Later inputs are checked against the
        /// count after earlier insertions.
        /// </summary>
        protected override bool SpecializedAddInputs(int[] regionIndices, params IProductCompoundInput[] inputs)
        {
            foreach (IProductCompoundInput input in inputs)
            {
                this.SetDefaultTextBoxPropertiesForInput(input);
            }

            // The new holes join a non-empty list, so the next SpecializedCreateHoles skips
            // rebuilding but still recalculates text rectangles because of this flag.
            this.ResetTextRoisIsNeeded = true;

            for (int i = 0; i < inputs.Length; i++)
            {
                if (regionIndices != null && regionIndices.Length > 0)
                {
                    // The upper bound is checked only when descriptors exist; Count itself is
                    // allowed because Insert at Count appends.
                    if (regionIndices[i] < 0 || (this.HoleDescriptors != null && regionIndices[i] > this.HoleDescriptors.Count))
                    {
                        throw new IndexOutOfRangeException(String.Format("regionIndex of {0} is invalid, fyi number of hole descriptions is {1}", regionIndices[i], this.HoleDescriptors == null ? 0 : this.HoleDescriptors.Count));
                    }
                }

                int index = regionIndices == null || regionIndices.Length == 0 ? this.HoleDescriptors.Count : regionIndices[i];

                // The new input starts centred on the page; see CalcInputRoi for its size.
                Roi nonNormalizedRoi = this.CalcInputRoi(inputs[i]);

                //Create a HoleDescriptor for this input and insert it into our list
                if (inputs[i].ProductInputImage == null)
                {
                    // An input with no image becomes a user-supplied text hole; one with an image
                    // becomes an image hole. Both start with rotation 0.
                    this.HoleDescriptors.Insert(index, new HoleDescriptor(HoleTypeEnum.UserSuppliedText, inputs[i], nonNormalizedRoi, null, 0, false, false, false, false));
                }
                else
                {
                    this.HoleDescriptors.Insert(index, new HoleDescriptor(HoleTypeEnum.InputImage, inputs[i], nonNormalizedRoi, null, 0, false, false, false, false));
                }

                //Create a Hole and insert it into our list
                var flexFormHole = new ProductInputFFHole(this.HoleDescriptors[index], this.PageWidth, this.PageHeight);
                // The hole wraps the descriptor just inserted at index, so the two lists share
                // that object and stay aligned.
                flexFormHole.EnableDropShadows = this.EnableDropShadows;
                flexFormHole.EnableBorders = this.EnableBorders;
                this.Holes.Insert(index, flexFormHole);
            }

            return true;
        }

        /// <summary>
        /// Returns a rectangle centred on the page, in the same units as PageWidth and PageHeight.
        /// Text-only inputs get half the page in each dimension; for example, an 8x10 page gives
        /// 4x5 at (2, 2.5). Image inputs are sized to a configured fraction of the page while
        /// keeping their aspect ratio.
        /// </summary>
        private Roi CalcInputRoi(IProductCompoundInput input)
        {
            double roiWidth;
            double roiHeight;

            if (input.ProductInputImage != null)
            {
                // Fraction of the page dimension given to a new image; defaults to 0.25 when the
                // config key is absent.
                double allowedMaxWidthPercentageForROILessPresenceInPage = Cfg.GetDouble(SpecialtyProductCfgKey, "DimPercentageForRoiLessInputAddedToFFPage", 0.25);

                var origWidth = input.ProductInputImage.GetAttribute("Width");
                if (origWidth == null)
                {
                    throw new Exception("input.ProductInputImage.GetAttribute for \"Width\" returned null");
                }
                
                var origHeight = input.ProductInputImage.GetAttribute("Height");
                if (origHeight == null)
                {
                    throw new Exception("input.ProductInputImage.GetAttribute for \"Height\" returned null");
                }

                var roiWidthFactor = input.ProductInputImage.GetAttribute("ROIWidth");
                if (roiWidthFactor == null)
                {
                    throw new Exception("input.ProductInputImage.GetAttribute for \"ROIWidth\" returned null");
                }

                var roiHeightFactor = input.ProductInputImage.GetAttribute("ROIHeight");
                if (roiHeightFactor == null)
                {
                    throw new Exception("input.ProductInputImage.GetAttribute for \"ROIHeight\" returned null");
                }

                // The image size is Width and Height scaled by the ROIWidth and ROIHeight factors;
                // when both factors are 1 the scaling is skipped, giving the same result.
                double inpImgWidth = (double)origWidth;
                double inpImgHeight = (double)origHeight;
                if ((double)roiWidthFactor != 1d || (double)roiHeightFactor != 1d)
                {
                    inpImgWidth = (double)origWidth * (double)roiWidthFactor;
                    inpImgHeight = (double)origHeight * (double)roiHeightFactor;
                }

                // Candidate one fixes the height at the fraction of the page height and derives
                // the width from the aspect ratio. Candidate two fixes the width at the fraction
                // of the page width and derives the height.
                double imgPercentOfPageHeight = this.PageHeight * allowedMaxWidthPercentageForROILessPresenceInPage;
                double roiWidthCorrespondingToHeight = inpImgWidth / inpImgHeight * imgPercentOfPageHeight;
                double imageAreaIfScaledByHeight = imgPercentOfPageHeight * roiWidthCorrespondingToHeight;

                double imgPercentOfPageWidth = this.PageWidth * allowedMaxWidthPercentageForROILessPresenceInPage;
                double roiHeightCorrespondingToWidth = inpImgHeight / inpImgWidth * imgPercentOfPageWidth;
                double imageAreaIfScaledByWidth = roiHeightCorrespondingToWidth * imgPercentOfPageWidth;

                // The candidate with the smaller area wins, and a tie goes to the width-based one.
                // Example: an 8x10 page, fraction 0.25 and a 300x200 image give 3.75x2.5 (area
                // 9.375) against 2x1.333 (area 2.667), so the result is 2x1.333 at (3, 4.333).
                roiWidth = imageAreaIfScaledByHeight < imageAreaIfScaledByWidth ?
                    roiWidthCorrespondingToHeight : imgPercentOfPageWidth;

                roiHeight = imageAreaIfScaledByHeight < imageAreaIfScaledByWidth ?
                    imgPercentOfPageHeight : roiHeightCorrespondingToWidth;
            }
            else
            {
                roiWidth = this.PageWidth/2;
                roiHeight = this.PageHeight/2;
            }

            double xLoc;
            double yLoc;

            xLoc = (this.PageWidth - roiWidth) / 2;
            yLoc = (this.PageHeight - roiHeight) / 2;

            Roi normalizedRoi = new Roi(xLoc, yLoc, roiWidth, roiHeight);

            return normalizedRoi;
        }

        /// <summary>
        /// FindIndex returns -1 for an input not on the page, which makes the indexed swap below
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        protected override void SpecializedSwapInputs(IProductCompoundInput[] inputs)
        {
            int fromIndex = this.Holes.FindIndex(x => Object.ReferenceEquals(x.Input, inputs[0]));
            int toIndex = this.Holes.FindIndex(x => Object.ReferenceEquals(x.Input, inputs[1]));

            this.SpecializedSwapInputs(fromIndex, toIndex);
        }

        /// <summary>
        /// Only the top-left corners of the two input rectangles are exchanged; each keeps its own
        /// width and height, and its captions move by the same offset. Example: A at (1,1) and B at
        /// (5,3) end with A at (5,3) and B at (1,1), and A's captions shift by (+4,+2). The list
        /// entries are then swapped so order follows position.
        /// </summary>
        protected override void SpecializedSwapInputs(int indexA, int indexB)
        {
            // Copies are taken first because the rectangles are changed in place below. The reads
            // go through the holes and the writes through HoleDescriptors, so this relies on both
            // referring to the same descriptor objects.
            Roi origANonNormalizedImageRoi = new Roi(((IProductInputManualHole)this.Holes[indexA]).HoleDescriptor.InputNonNormalizedRoi);
            Roi origBNonNormalizedImageRoi = new Roi(((IProductInputManualHole)this.Holes[indexB]).HoleDescriptor.InputNonNormalizedRoi);

            this.HoleDescriptors[indexA].InputNonNormalizedRoi.XLoc = origBNonNormalizedImageRoi.XLoc;
            this.HoleDescriptors[indexA].InputNonNormalizedRoi.YLoc = origBNonNormalizedImageRoi.YLoc;
            this.HoleDescriptors[indexB].InputNonNormalizedRoi.XLoc = origANonNormalizedImageRoi.XLoc;
            this.HoleDescriptors[indexB].InputNonNormalizedRoi.YLoc = origANonNormalizedImageRoi.YLoc;

            // Must run after the locations change, since the offset is the old corner minus the
            // new one.
            this.AdjustCaptionOrigin(this.HoleDescriptors[indexA], origANonNormalizedImageRoi);
            this.AdjustCaptionOrigin(this.HoleDescriptors[indexB], origBNonNormalizedImageRoi);

            //Swap the HoleDescriptors
            HoleDescriptor temp = this.HoleDescriptors[indexA];
            this.HoleDescriptors[indexA] = this.HoleDescriptors[indexB];
            this.HoleDescriptors[indexB] = temp;

            //Swap the Holes
            IProductInputHole tempHole = this.Holes[indexA];
            this.Holes[indexA] = this.Holes[indexB];
            this.Holes[indexB] = tempHole;
        }

        /// <summary>
        /// Subtracting old minus new moves both the outer and inner caption rectangles by exactly
        /// the distance the input moved. Null caption entries are skipped.
        /// </summary>
        private void AdjustCaptionOrigin(HoleDescriptor holeDescriptor, Roi origNonNormalizedImageRoi)
        {
            double xDiff = origNonNormalizedImageRoi.XLoc - holeDescriptor.InputNonNormalizedRoi.XLoc;
            double yDiff = origNonNormalizedImageRoi.YLoc - holeDescriptor.InputNonNormalizedRoi.YLoc;

            if (holeDescriptor.CaptionsNonNormalizedRois != null)
            {
                foreach (ITextBoxRois textBoxRoi in holeDescriptor.CaptionsNonNormalizedRois)
                {
                    if (textBoxRoi != null)
                    {
                        textBoxRoi.OuterRoi.XLoc -= xDiff;
                        textBoxRoi.OuterRoi.YLoc -= yDiff;

                        textBoxRoi.InnerRoi.XLoc -= xDiff;
                        textBoxRoi.InnerRoi.YLoc -= yDiff;
                    }
                }
            }
        }

        /// <summary>
        /// Cycling and resizing inputs are not supported on this page; each of these overrides
        /// returns false.
        /// </summary>
        protected override bool SpecializedCycleInputs(bool forward)
        {
            return false;
        }

        protected override bool SpecializedCanMakeInputBigger(IProductCompoundInput input)
        {
            return false;
        }

        protected override bool SpecializedCanMakeInputSmaller(IProductCompoundInput input)
        {
            return false;
        }

        protected override bool SpecializedMakeInputBigger(IProductCompoundInput input)
        {
            return false;
        }

        protected override bool SpecializedMakeInputSmaller(IProductCompoundInput input)
        {
            return false;
        }

        /// <summary>
        /// If FlexForm page to be ok, we need to be able to rotate
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        protected override bool SpecializedCanRotateInput(IProductCompoundInput input)
        {
            return true;
        }

        /// <summary>
        /// Positions are left as they are and bStickToCurrentLayout is not used; only text box
        /// defaults are reset and caption rectangles flagged for recalculation.
        /// </summary>
        protected override void SpecializedRecalculateLayout(bool bStickToCurrentLayout)
        {
            foreach (IProductInputHole h in this.Holes)
            {
                this.SetDefaultTextBoxPropertiesForInput(h.Input);
            }

            this.ResetTextRoisIsNeeded = true;
        }

        /// <summary>
        /// Page To ROX Conversions
        /// </summary>
        /// <param name="roxSpecialtyPage"></param>
        protected override void SpecializedConvertToRoxObject(ROX.SpecialtyPage roxSpecialtyPage, out ROX.ProductCompoundInput[] productInputColl, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            // The array gets one null slot per hole; no inputs are converted here.
            productInputColl = new ROX.ProductCompoundInput[this.Holes.Count()];
        }

        /// <summary>
        /// Descriptors whose conversion reports an error are left out. err holds the result of the
        /// last descriptor converted, and the ROX page keeps null descriptors if none convert.
        /// </summary>
        protected override void SpecializedConvertHoleDescriptorsToROXObject(ROX.SpecialtyPage roxSpecialtyPage, ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            roxSpecialtyPage.HoleDescriptors = null;

            if (this.HoleDescriptors != null && this.HoleDescriptors.Count > 0)
            {
                List<ROX.HoleDescriptor> convertedHoleDescriptors = new List<ROX.HoleDescriptor>();

                foreach (HoleDescriptor hd in this.HoleDescriptors)
                {
                    ROX.HoleDescriptor convertedHoleDescriptor = (hd as HoleDescriptorBase).ConvertToROXObject(order, relatedObj, sessionData, check, out err) as ROX.HoleDescriptor;

                    if (err == ConversionErrorType.NoError)
                    {
                        convertedHoleDescriptors.Add(convertedHoleDescriptor);
                    }
                }

                if (convertedHoleDescriptors.Count > 0)
                {
                    roxSpecialtyPage.HoleDescriptors = convertedHoleDescriptors.ToArray();
                }
            }
        }

        protected override void SpecializedLoadFromROXObjectPreCreatePageHoles(List<IProductCompoundInput> inputs, string identifier, IHoleDescriptorBase[] holeDescriptors)
        {
            if (holeDescriptors != null && holeDescriptors.Length > 0)
            {
                // Cast throws InvalidCastException if any element is not a HoleDescriptor; the
                // elements are used as they are, not copied.
                this.HoleDescriptors = holeDescriptors.Cast<HoleDescriptor>().ToList();
            }
            else
            {
                this.HoleDescriptors.Clear();
            }
        }

        protected override string SpecializedGetPageIdentifierFmRox(ROX.SpecialtyPage roxPage)
        {
            // Free-form pages carry no page identifier, matching the null LayoutIdentifier.
            return null;
        }


        protected override IHoleDescriptorBase[] SpecializedGetHoleDescriptorsFromROX(ROX.SpecialtyPage obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // Returns null rather than an empty array when the ROX page has no descriptors.
            if (obj.HoleDescriptors == null || obj.HoleDescriptors.Length == 0)
            {
                return null;
            }

            List<IHoleDescriptorBase> holeDescriptors = new List<IHoleDescriptorBase>();

            foreach (ROX.HoleDescriptor holeDescriptor in obj.HoleDescriptors)
            {
                // Each descriptor is created with Unknown type and a 0,0,1,1 rectangle before the
                // ROX data is loaded into it.
                HoleDescriptor hd = new HoleDescriptor(HoleTypeEnum.Unknown, new Roi(0f, 0f, 1f, 1f));
                (hd as HoleDescriptorBase).LoadFromROXObject(holeDescriptor, order, sessionData, tracker);
                holeDescriptors.Add(hd);
            }

            return holeDescriptors.ToArray();
        }

        public override Image GetPreviewImage(uint maxWidth, uint maxHeight, string postProductEditExclusions = null)
        {
            // The UseGDIForPreviewImages flag selects the GDI preview path or the base preview;
            // the GDI path ignores postProductEditExclusions.
            if (this.UseGDIForPreviewImages == false)
            {
                return base.GetPreviewImage(maxWidth, maxHeight, postProductEditExclusions);
            }
            else
            {
                return this.GetPreviewImageViaGDI(maxWidth, maxHeight);
            }
        }

        public override bool HoleWithNoInputIsAllowed
        {
            get
            {
                // Every hole on this page must hold an input.
                return false;
            }
        }

        public override bool SupportsAddingAnInputToASpecificRegion
        {
            get { return true; }
        }

        public override int NumInputsToAddToFillPage
        {
            get
            {
                // Never negative; for example, a maximum of 6 with 4 descriptors gives 2, and a
                // null list counts as 0.
                return Math.Max(0, this.ProductMaxNumInputsPerPage - (this.HoleDescriptors == null ? 0 : this.HoleDescriptors.Count));
            }
        }

        public override int MaxNumInputs
        {
            get
            {
                return this.ProductMaxNumInputsPerPage;
            }
        }

        // see interface comment
        public override void GetLayoutMargins(ref double left, ref double top, ref double right, ref double bottom)
        {
            left = this.LeftLayoutMargin;
            top = this.TopLayoutMargin;
            right = this.RightLayoutMargin;
            bottom = this.BottomLayoutMargin;
        }

        // see interface comment
        public override void SetLayoutMargins(double left, double top, double right, double bottom)
        {
            // Marks the page dirty before storing the four margins.
            this.Dirty = true;
            
            this.LeftLayoutMargin = left;
            this.TopLayoutMargin = top;
            this.RightLayoutMargin = right;
            this.BottomLayoutMargin = bottom;
        }

        public override string LayoutIdentifier
        {
            get { return null; }
        }

        public override bool CanAcceptInput(int? regionIndex = null)
        {
            // A null region means "append anywhere", which is always accepted.
            if (regionIndex == null) return true;

            // Otherwise the region must lie in 0 to Count inclusive, the same range
            // SpecializedAddInputs accepts; with no descriptor list only a null region is
            // accepted.
            if (regionIndex != null && regionIndex > -1 && this.HoleDescriptors != null && regionIndex <= this.HoleDescriptors.Count)
            {
                return true;
            }

            return false;
        }
    }
}
