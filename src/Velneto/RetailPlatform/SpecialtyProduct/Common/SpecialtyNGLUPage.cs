#region using directives

using System;
using System.Linq;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.CommonDefs;
using System.Collections.Generic;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.Styles;

#endregion

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    [Serializable]
    public abstract class SpecialtyNGLUPage : SpecialtyPage
    {
        /// <summary>
        /// The NGLU layout selector for this page
        /// </summary>
        protected ObjRef<INGLULayoutSelector> mNGLULayoutSelector = new ObjRef<INGLULayoutSelector>();

        /// <summary>
        /// The page layout
        /// </summary>
        private string mLayoutTitle;

        ///<summary>
        /// When we need to create a new page by the constructor, we don't want to create the holes
        /// until after the layout selector is created. We need this optional argument
        /// so we can defer filling in the holes until the assignment of the result of the 
        /// constructor is complete, in which case the layout selector will be available.
        /// </summary>
        public SpecialtyNGLUPage(string pageProductIdentifier, INGLULayoutSelector ngluLayoutSelector, int pageIndex, string folder)
            : this(pageProductIdentifier, ngluLayoutSelector, pageIndex, folder, true)
        {
        }

        /// <summary>
        /// When we need to create a new page by the constructor, we don't want to create the holes
        /// until after the layout selector is created. We need this optional argument
        /// so we can defer filling in the holes until the assignment of the result of the 
        /// constructor is complete, in which case the layout selector will be available.
        /// </summary>
        public SpecialtyNGLUPage(string pageProductIdentifier, INGLULayoutSelector ngluLayoutSelector, int pageIndex, string folder, bool createPageHoles)
            : base(pageProductIdentifier, PartLayoutType.Auto, null)
        {
            InitializePage(new ProductInfo(pageProductIdentifier), ngluLayoutSelector, pageIndex, folder, createPageHoles);
        }

        public SpecialtyNGLUPage(IProductInfo20 productInfo, INGLULayoutSelector ngluLayoutSelector, int pageIndex, string folder)
            : base(productInfo.ProductTag, PartLayoutType.Auto, null)
        {
            InitializePage(productInfo, ngluLayoutSelector, pageIndex, folder, true);
        }

        protected void InitializePage(IProductInfo20 productInfo, INGLULayoutSelector ngluLayoutSelector,
            int pageIndex, string folder, bool createPageHoles)
        {
            if (ngluLayoutSelector == null)
            {
                throw new ArgumentNullException("ngluLayoutSelector");
            }

            NGLULayoutSelector = ngluLayoutSelector;
            InitializeSpecialtyPage(productInfo, 
                pageIndex, folder, createPageHoles);
        }

        protected INGLULayoutSelector NGLULayoutSelector
        {
            get
            {
                if (mNGLULayoutSelector == null)
                {
                    return null;
                }

                if (!GotLayoutSelector)
                {
                    // INGLULayoutSelector is a composite psuedo-persistent object that was just deserialized. In recent versions of NGLU
                    // anytime any method is called with a nglu layout selector, the layout selector will check to make
                    // sure it is up-to-date with the NGLU layout server, and if not, it will modify itself (using it's depersisted data) accordingly.
                    // However, before calling methods on depersisted objects, it is extremely important that you give it an opportunity to activate
                    // itself, which happens when you access it through the ObjRef object.
                    
                    // Regenerate the NGLU Layout Selector
                    INGLULayoutSelector layoutSelector = mNGLULayoutSelector.p;
                    
                    // If there is already a page with this page index, delete it
                    if (PageIndex < layoutSelector.GetNumberOfPages())
                    {
                        layoutSelector.DeletePage(PageIndex);
                    }

                    // Recreate the page with the inputs in the same order, using the stored layout title and style,
                    // then restore the image order by region id.
                    var ngluInputs = Holes.Select(x => x.Input).ToArray();
                    if (LayoutTitle == null && LayoutStyle == null)
                        throw new Exception("LayoutTitle AND LayoutStyle can't be null at the same time!");
                    layoutSelector.InsertPage(ngluInputs, PageIndex, LayoutTitle, LayoutStyle);
                    var ngluImages = Holes.Select(x => ((ISpecialtyPageNGLUHole)x).NGLURegion.RegionID).ToArray();
                    layoutSelector.SetImageOrder(ngluInputs, PageIndex, ngluImages);

                    CreateHoles();
                }

                return mNGLULayoutSelector.p;
            }

            set
            {
                Dirty = true;
                mNGLULayoutSelector = (value == null ? (ObjRef<INGLULayoutSelector>)null : new ObjRef<INGLULayoutSelector>(value));
            }
        }

        protected bool GotLayoutSelector
        {
            get
            {
                return ((mNGLULayoutSelector != null) && mNGLULayoutSelector.GotIt);
            }
        }

        private string LayoutTitle
        {
            get
            {
                if (string.IsNullOrEmpty(mLayoutTitle))
                {
                    // If the layout has not been set externally via xml then we need to retrieve it
                    // from the layout selector.  If we have retrieved it, we cache it for future use.

                    mLayoutTitle = this.NGLULayoutSelector.GetPageLayout(this.PageIndex).Title;
                }

                return mLayoutTitle;
            }

            set
            {
                mLayoutTitle = value;
                Dirty = true;
            }
        }

        protected override void SpecializedCreateHoles()
        {
            var layout = NGLULayoutSelector.GetPageLayout(PageIndex);
            layout.CalculateImageSize(Margin.IsLeft(PageIndex), true);
            int numRegions = layout.GetNumberOfRegions();
            var newHoles = new List<IProductInputHole>();
            List<IProductInputHole> inputNotInZorderHoles = null;
            var inputsInZOrder = ZOrderWasDone ? Holes.Select(x => x.Input).ToList() : null;

            for (int i = 0; i < numRegions; i++)
            {
                var region = layout.GetRegionInterface(i);
                var hole = new SpecialtyPageNGLUHole(region, PageWidth, PageHeight);
                hole.EnableDropShadows = EnableDropShadows;
                hole.EnableBorders = EnableBorders;

                // OMNI-135850
                if (region.HasAttribute("Rotation"))
                    hole.RotationAngle = (double)region.GetAttribute("Rotation");

                //merge the rotation angle
                var oldHoleWithInput = this.Holes.Find(x => x.Input == hole.Input);
                if (oldHoleWithInput != null)
                {
                    if (oldHoleWithInput.ClientSetTheRotationAngle)
                            hole.RotationAngle = oldHoleWithInput.RotationAngle;
                    hole.ClientSetTheRotationAngle = oldHoleWithInput.ClientSetTheRotationAngle;
                }

                if (ZOrderWasDone && oldHoleWithInput == null)
                {
                    if (inputNotInZorderHoles == null)
                        inputNotInZorderHoles = new List<IProductInputHole>();
                    inputNotInZorderHoles.Add(hole);
                }
                else
                    newHoles.Add(hole);
            }

            Holes.Clear();

            if (inputsInZOrder != null)
            {
                // OMNI-98305 : we need to preserve the Z-order 
                foreach (var input in inputsInZOrder)
                {
                    var hole = newHoles.Find(x => x.Input == input);
                    if (hole != null)
                        Holes.Add(hole);
                }
                if (inputNotInZorderHoles != null)
                    Holes.AddRange(inputNotInZorderHoles);
            }
            else
            {
                Holes.AddRange(newHoles);
            }

            if (Holes.Count <= 1 && ZOrderWasDone)
                ZOrderWasDone = false;
        }

        protected override void SpecializedCreateCTSFile()
        {
            CTSFile ctsFile = NonTemplatedPageHelper.CreateInMemoryCTSFile(this, RenderWithInputs);
            WriteCTSFile(ctsFile, CTSFileName);
        }

        protected override void SpecializedSetDefaultTextBoxPropertiesOnTextBox(ITextBox tBox)
        {
            SetDefaultTextBoxPropertiesForBackground(tBox);

            //OMNI SPEC: 110.016
            if (tBox.DockingEdge == TextBoxDockingEdge.Bottom &&
                tBox.DockingEdge.HasValue == true &&
                tBox.RelativePlacement == TextBoxRelativePlacement.OutsideEdgeOfPage)
            {
                tBox.DockingEdgeGapInInchesByDefault = BottomOutsideTextDockingEdgeGapInInchesByDefault;
            }
        }

        #region Abstract Methods

        protected override void SpecializedRemoveInput(IProductCompoundInput input)
        {
            // HACK: NGLU expects an array of inputs to remove, 
            // but in our case we're always just removing 1 so just pass it in an array of 1
            if (!NGLULayoutSelector.RemoveImageFromPage(new IProductCompoundInput[] { input }, PageIndex))
            {
                throw new Exception("NGLULayoutSelector.RemoveImageFromPage returned false");
            }

            LayoutTitle = this.NGLULayoutSelector.GetPageLayout(this.PageIndex).Title;
        }

        protected override bool SpecializedAddInputs(int[] regionIndices, params IProductCompoundInput[] inputs)
        {
            if ((regionIndices != null) && (regionIndices.Length > 0))
            {
                return false;
            }

            foreach (var input in inputs)
            {
                SetDefaultTextBoxPropertiesForInput(input);
            }

            if (!NGLULayoutSelector.AddImageToPage(inputs, PageIndex))
            {
                throw new Exception("NGLULayoutSelector.AddImageToPage returned false");
            }

            LayoutTitle = NGLULayoutSelector.GetPageLayout(PageIndex).Title;
            
            return true;
        }

        protected override void SpecializedReplaceInputs(params HoleDescriptor[] holeDescriptors)
        {
            // the page is laid out again by the layout engine with the new inputs only
            IProductCompoundInput[] inputs = holeDescriptors == null ? new IProductCompoundInput[0]
                : holeDescriptors.Where(x => x.Input != null).Select(x => x.Input).ToArray();
            foreach (var input in inputs)
            {
                SetDefaultTextBoxPropertiesForInput(input);
            }
            NGLULayoutSelector.DeletePage(PageIndex);
            if (!NGLULayoutSelector.InsertPage(inputs, PageIndex, LayoutStyle))
            {
                throw new Exception("NGLULayoutSelector.InsertPage returned false");
            }
            LayoutTitle = NGLULayoutSelector.GetPageLayout(PageIndex).Title;
        }

        protected override void SpecializedSwapInputs(IProductCompoundInput[] inputs)
        {
            if (!NGLULayoutSelector.SwapImages(inputs, PageIndex))
            {
                throw new Exception("NGLULayoutSelector.SwapInputs returned false");
            }

            LayoutTitle = NGLULayoutSelector.GetPageLayout(PageIndex).Title;
        }

        protected override void SpecializedSwapInputs(int indexA, int indexB)
        {
            SpecializedSwapInputs(new IProductCompoundInput[] { Holes[indexA].Input, Holes[indexB].Input });
        }

        protected override bool SpecializedCycleInputs(bool forward)
        {
            bool result = false;

            if (forward)
            {
                result = NGLULayoutSelector.CycleImages(PageIndex);
            }
            else
            {
                result = NGLULayoutSelector.ReverseCycleImages(PageIndex);
            }

            LayoutTitle = NGLULayoutSelector.GetPageLayout(PageIndex).Title;
            
            return result;
        }

        protected override bool SpecializedSetZOrder(int[] indices)
        {
            var listOfHoles = new List<IProductInputHole>();

            // NGLU does not change the ZOrder of the holes
            // so we just update the SpecialtyNGLUPage.Holes instead
            listOfHoles = indices.Select(i => Holes[i]).ToList();

            Holes = listOfHoles;
            return true;
        }

        protected override bool SpecializedCanMakeInputBigger(IProductCompoundInput input)
        {
            return NGLULayoutSelector.CanMakeImageBigger(input, PageIndex, Margin.IsLeft(PageIndex));
        }

        protected override bool SpecializedCanMakeInputSmaller(IProductCompoundInput input)
        {
            return NGLULayoutSelector.CanMakeImageSmaller(input, PageIndex, Margin.IsLeft(PageIndex));
        }

        protected override bool SpecializedMakeInputBigger(IProductCompoundInput input)
        {
            var returnValue = (NGLULayoutSelector.MakeImageBigger(input, PageIndex, this.Margin.IsLeft(PageIndex)) != null);
            LayoutTitle = NGLULayoutSelector.GetPageLayout(PageIndex).Title;
            return returnValue;
        }

        protected override bool SpecializedMakeInputSmaller(IProductCompoundInput input)
        {
            var returnValue = (NGLULayoutSelector.MakeImageSmaller(input, PageIndex, this.Margin.IsLeft(PageIndex), -1) != null);
            LayoutTitle = NGLULayoutSelector.GetPageLayout(PageIndex).Title;
            return returnValue;
        }

        protected override bool SpecializedCanRotateInput(IProductCompoundInput input)
        {
            // We always support rotation of display NGLU specialty pages.
            // Not every product supports rotation, but we do here, so we return true in all cases.
            return true;
        }

        protected override bool SpecializedRotateInput(IProductCompoundInput input, double angle)
        {
            var pageHoleRotateIndex = Holes.FindIndex(x => object.ReferenceEquals(x.Input, input));
            Holes[pageHoleRotateIndex].RotationAngle = angle;
            Holes[pageHoleRotateIndex].ClientSetTheRotationAngle = true;
            return true;
        }

        protected override void SpecializedRecalculateLayout(bool bStickToCurrentLayout)
        {
            foreach (var hole in Holes)
            {
                // Set the text boxes from piiquery
                SetDefaultTextBoxPropertiesForInput(hole.Input);
            }
            if (bStickToCurrentLayout)
            {
                NGLULayoutSelector.ReAnalyzeInputs(PageIndex);
                return;
            }
            else
            {
                // Pass new input to the layout engine
                NGLULayoutSelector.DeletePage(PageIndex);
                NGLULayoutSelector.InsertPage(Holes.Select(x => x.Input).ToArray(), PageIndex, LayoutStyle);
            }
            LayoutTitle = this.NGLULayoutSelector.GetPageLayout(this.PageIndex).Title;
        }

        protected override void SpecializedUseNextLayout()
        {
            // This prevents us from throwing unnecessary exceptions when NGLU does not have 
            // enough layouts for the specialty page
            if (NumberOfLayouts > 1)
            {
                if (NGLULayoutSelector.GetNextPageLayout(PageIndex) == null)
                {
                    throw new Exception(string.Format("NGLULayoutSelector.GetNextPageLayout returned null when PageIndex is {0} and number of available layouts is {1}",
                        this.PageIndex.ToString(), this.NumberOfLayouts.ToString()));
                }
                this.LayoutTitle = this.NGLULayoutSelector.GetPageLayout(this.PageIndex).Title;
            }
        }

        protected override void SpecializedUsePreviousLayout()
        {
            if (NGLULayoutSelector.GetPreviousPageLayout(PageIndex) == null)
            {
                throw new Exception(string.Format("NGLULayoutSelector.GetPreviousPageLayout returned null when PageIndex is {0} and number of available layouts is {1}",
                    this.PageIndex.ToString(), this.NumberOfLayouts.ToString()));
            }

            this.LayoutTitle = this.NGLULayoutSelector.GetPageLayout(this.PageIndex).Title;
        }

        /// <summary>
        /// Uses the layout based on the layoutTitle title this will generate a new layout for the page
        /// 
        /// </summary>
        /// <param name="layoutTitle"></param>
        protected override void SpecializedUseLayout(string layoutTitle)
        {
            string pureLayoutTitle = null;

            if (layoutTitle.StartsWith("NGLU_"))
            {
                pureLayoutTitle = layoutTitle.Substring(5);
            }
            else
            {
                pureLayoutTitle = layoutTitle;
            }

            if (NGLULayoutSelector.GetPageLayout(this.PageIndex, pureLayoutTitle) == null)
            {
                if (NumberOfLayouts == 1)
                {
                    // OMNI-65506: with only one layout available, re-create the page so the
                    // requested layout can be looked up again.
                    SpecializedRecalculateLayout(false);
                }

                if (NGLULayoutSelector.GetPageLayout(this.PageIndex, pureLayoutTitle) == null)
                {
                    throw new ArgumentException(
                        string.Format("NGLULayoutSelector.GetPageLayout returned null when PageIndex is {0} and number of available layouts is {1}", 
                        this.PageIndex.ToString(), this.NumberOfLayouts.ToString()));
                }
            }

            this.LayoutTitle = this.NGLULayoutSelector.GetPageLayout(this.PageIndex, pureLayoutTitle).Title;
        }

        /// <summary>
        /// Uses the layout based on what layout index it is. This will generate a new layout for the page
        /// 
        /// </summary>
        /// <param name="layoutIndex"></param>
        protected void SpecializedUseLayout(int layoutIndex)
        {
            if (this.NGLULayoutSelector.GetPageLayout(this.PageIndex, layoutIndex) == null)
            {
                throw new Exception(string.Format("NGLULayoutSelector.GetPageLayout returned null when PageIndex is {0} and number of available layouts is {1}",
                    this.PageIndex.ToString(), this.NumberOfLayouts.ToString()));
            }
            this.LayoutTitle = this.NGLULayoutSelector.GetPageLayout(this.PageIndex, layoutIndex).Title;

        }

        protected override List<SpecialtyPageLayoutInfo> SpecializedGetAllLayouts()
        {
            var layouts = new List<SpecialtyPageLayoutInfo>();
            
            var origLayout = new SpecialtyPageLayoutInfo();
            var origTitle = this.LayoutTitle;
            
            // We always store the "NGLU_" prefix in this object.
            // This object will only be used for its title and the holes contained within it.  When someone uses
            // this list of IProductInputHoles, it should never be used to set a layout on a SpecialtyPage,
            // but should only be used to inspect the properties of the list of holes.

            origLayout.Title = "NGLU_" + this.LayoutTitle;
            origLayout.Holes = new List<IProductInputHole>(this.Holes);
            layouts.Add(origLayout);

            // OMNI-144337
            SpecializedRecalculateLayout(false);


            for (var i = 0; i < NumberOfLayouts; i++)
            {
                if (NGLULayoutSelector.GetPageLayout(PageIndex, i).Title != origTitle)
                {
                    this.Dirty = true;
                    SpecializedUseLayout(i);
                    CreateHoles();
                    var layout = new SpecialtyPageLayoutInfo();

                    // Since these holes are being stored in a separate list and never being used to set a layout on a SpecialtyPage, 
                    // we need to make sure the LayoutTitle of the layout is set to include the "NGLU_" prefix.

                    layout.Title = "NGLU_" + this.LayoutTitle;
                    layout.Holes = new List<IProductInputHole>(this.Holes);
                    layouts.Add(layout);
                }
            }

            // Set the specialty page back to the original layout.
            this.Dirty = true;
            SpecializedUseLayout(origTitle);
            this.CreateHoles();

            return layouts;
        }

        protected override void SpecializedConvertHoleDescriptorsToROXObject(
            ROX.SpecialtyPage roxSpecialtyPage,
            ROX.Order order,
            object relatedObj,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            // setup default return value for functions that this one depends on

            roxSpecialtyPage.HoleDescriptors = null;
            if (Holes != null && Holes.Count > 0)
            {
                var holeDescriptroList = new List<ROX.HoleDescriptor>();
                foreach (var hole in Holes)
                {
                    // convert our hole descriptor
                    var holeDescriptor = new HoleDescriptorNGLU(hole.RotationAngle, hole.ClientSetTheRotationAngle, ((ISpecialtyPageNGLUHole)hole).NGLURegion.RegionID);

                    var convertedObj = holeDescriptor.ConvertToROXObject(order, relatedObj, sessionData, check, out err) as ROX.HoleDescriptor;
                    if (err != ConversionErrorType.NoError)
                    {
                        return;
                    }
                    holeDescriptroList.Add(convertedObj);
                }

                if (holeDescriptroList.Count > 0)
                {
                    roxSpecialtyPage.HoleDescriptors = holeDescriptroList.ToArray();
                }
            }
        }

        protected override void SpecializedConvertToRoxObject(ROX.SpecialtyPage roxSpecialtyPage, out ROX.ProductCompoundInput[] productInputColl, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            // We already set the productInputColl in the base class
            productInputColl = new ROX.ProductCompoundInput[Holes.Count()];

            roxSpecialtyPage.LayoutIdentifier = this.LayoutTitle;
        }

        protected override IHoleDescriptorBase[] SpecializedGetHoleDescriptorsFromROX(ROX.SpecialtyPage obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            if ((obj.HoleDescriptors == null) || (obj.HoleDescriptors.Length == 0))
            {
                return null;
            }

            var holeDescriptors = new List<IHoleDescriptorBase>();
            foreach (var holeDescriptor in obj.HoleDescriptors)
            {
                var hole = new HoleDescriptorNGLU(0, false, null);
                hole.LoadFromROXObject(holeDescriptor, order, sessionData, tracker);

                holeDescriptors.Add(hole);
            }

            return holeDescriptors.ToArray();
        }

        protected override void SpecializedLoadFromROXObjectPreCreatePageHoles(List<IProductCompoundInput> inputs, string identifier, IHoleDescriptorBase[] holeDescriptors)
        {
            // We always prompt NGLU to create a new page with the correct number of holes (equal to the number of inputs we are trying to load)
            // using the layout selection choosen in that session.
            var inputArr = inputs.ToArray();
            NGLULayoutSelector.InsertPage(inputArr, PageIndex);
            LayoutTitle = identifier;
            var layout = NGLULayoutSelector.GetPageLayout(this.PageIndex, identifier);

            this.Holes.Clear();

            if (inputArr != null && inputArr.Count() > 0)
            {
                for (int i = 0; i < inputArr.Count(); i++)
                {
                    this.Holes.Add(new SpecialtyPageNGLUHole(layout.GetRegionInterface(i), this.PageWidth, this.PageHeight));
                }

                // Only use the image order if we are also given a list of hole descriptors
                // There are some cases where hole descriptors aren't present (CTS2FWX).
                string[] ngluImageOrder = null;
                if (holeDescriptors != null && holeDescriptors.Length > 0 && !String.IsNullOrEmpty(((IHoleDescriptorNGLU)holeDescriptors[0]).RegionID))
                {
                    ngluImageOrder = holeDescriptors.Select(hd => ((IHoleDescriptorNGLU)hd).RegionID).ToArray();
                }

                // Tell NGLU the order in which images are stored on that page (by region id)
                // If we were never given hole descriptors (or we have the wrong type), pass null and
                // NGLU will give us a default image order.
                NGLULayoutSelector.SetImageOrder(inputArr, this.PageIndex, ngluImageOrder);
            }

            // OMNI-98305: when the Z-order was set, re-use the original order of the inputs
            // as they were loaded
            var inputsInZOrder = ZOrderWasDone && this.Holes.Count() > 1
                ? new List<IProductInputHole>(this.Holes.Count())
                : null;
            for (var i = 0; i < inputArr.Count(); i++)
            {
                var pageHoleIndex = this.Holes.FindIndex(x => object.ReferenceEquals(inputArr[i], x.Input));
                if (pageHoleIndex < 0)
                    throw new Exception("Failed to find the input's hole when loading NGLU page from ROX");

                // rotation
                if (holeDescriptors != null && holeDescriptors.Length > 0)
                {
                    this.Holes[pageHoleIndex].RotationAngle = holeDescriptors[i].RotationAngle;
                    this.Holes[pageHoleIndex].ClientSetTheRotationAngle = holeDescriptors[i].ClientSetTheRotationAngle;
                }

                if (inputsInZOrder != null)
                {
                    inputsInZOrder.Insert(i, this.Holes[pageHoleIndex]);
                }
            }
            if (inputsInZOrder != null)
                this.Holes = inputsInZOrder;
        }

        protected override string SpecializedGetPageIdentifierFmRox(ROX.SpecialtyPage roxPage)
        {
            return roxPage.LayoutIdentifier;
        }

        public override void OnSpreadSideChanged()
        {
            var layout = NGLULayoutSelector.GetPageLayout(this.PageIndex);
            var isPageLeft = Margin.IsLeft(PageIndex);
            layout.Shift(isPageLeft);
        }

        public override System.Drawing.Image GetPreviewImage(uint maxWidth, uint maxHeight, string postProductEditExclusions = null)
        {
            if (!UseGDIForPreviewImages)
                return base.GetPreviewImage(maxWidth, maxHeight, postProductEditExclusions);

            return GetPreviewImageViaGDI(maxWidth, maxHeight);
        }

        public override bool HoleWithNoInputIsAllowed
        {
            get
            {
                return false;
            }
        }

        //OMNI-3925
        public override bool SupportsAddingAnInputToASpecificRegion
        {
            get
            {
                return false;
            }
        }

        public override int NumberOfLayouts
        {
            get
            {
                return NGLULayoutSelector.GetNumberOfNGLUPageLayouts(PageIndex);
            }
        }

        public override int LayoutIndex
        {
            get
            {
                return NGLULayoutSelector.GetCurrentLayoutIndex(PageIndex);
            }
        }

        public override string LayoutIdentifier
        {
            get 
            {
                return this.LayoutTitle;  
            }
        }

        #endregion

        public override void Delete()
        {
            base.Delete();

            if (GotLayoutSelector)
            {
                NGLULayoutSelector.DeletePage(PageIndex);
            }

            NGLULayoutSelector = null;
        }

        public override void MoveTo(int toPageIndex)
        {
            base.MoveTo(toPageIndex);
            if (GotLayoutSelector)
            {
                // There are times when the order of pages we append to NGLU doesn't match the executed
                // reordering of pages from the client. Fill in any empty slots with placeholder
                // pages until we have enough to move the page to the index specified.
                while (NGLULayoutSelector.GetNumberOfPages() - 1 < toPageIndex)
                {
                    NGLULayoutSelector.InsertDummyPlaceHolderPage(NGLULayoutSelector.GetNumberOfPages());
                }
                if (!NGLULayoutSelector.MovePage(PageIndex, toPageIndex))
                {
                    throw new System.Exception(string.Format("NGLULayoutSelector.MovePage from index {0} to {1} failed",
                        PageIndex, toPageIndex));
                }
            }
        }

        public override int NumInputsToAddToFillPage
        {
            get
            {
                // totalNumberOfImagesInPage is an estimate (max # of images in the page/current number of images) - need to
                // reduce the # to calculate the accurate number of images in the page
                return Math.Min(this.MaxNumInputs, NGLULayoutSelector.MaxNumImagesPerPage()) - Holes.Count;
            }
        }

        public override int MaxNumInputs
        {
            get
            {
                // OMNIA-108336 - No need to restrict the count to MaxNumImagesPerPage here since we're just
                // calling products GetMaxNumInputsPerPage to find the count anyways.
                return ProductMaxNumInputsPerPage;
            }
        }

        #region Margins
        /// <summary>
        /// Returns the desired NGLU layout margin overrides based on the region assigned by
        /// the Specialty Framework. If no overrides are received
        /// then 0 is returned for all values.
        /// </summary>
        /// <param name="left">Value in millimeters of left layout margin</param>
        /// <param name="top">Value in millimeters of top layout margin</param>
        /// <param name="right">Value in millimeters of right layout margin</param>
        /// <param name="bottom">Value in millimeters of bottom layout margin</param>
        public override void GetLayoutMargins(ref double left, ref double top, ref double right, ref double bottom)
        {
            INGLUPageLayout layout = this.NGLULayoutSelector.GetPageLayout(this.PageIndex);
            layout.GetLayoutMargin(ref left, ref top, ref right, ref bottom);

            // OMNIA-57386 - If the layout margin is the no-override value, set it to 0
            if (left == SpecialtyProduct.LayoutMarginNoOverrideValue)
                left = 0;
            
            if (top == SpecialtyProduct.LayoutMarginNoOverrideValue)
                top = 0;
            
            if (right == SpecialtyProduct.LayoutMarginNoOverrideValue)
                right = 0;
            
            if (bottom == SpecialtyProduct.LayoutMarginNoOverrideValue)
                bottom = 0;
        }

        /// <summary>
        /// Sets the NGLU layout margins that will be passed to the 
        /// region calculation. You need to call CreateHoles again to view the changes.
        /// </summary>
        /// <param name="left">Value in millimeters</param>
        /// <param name="top">Value in millimeters</param>
        /// <param name="right">Value in millimeters</param>
        /// <param name="bottom">Value in millimeters</param>
        public override void SetLayoutMargins(double left, double top, double right, double bottom)
        {
            INGLUPageLayout layout = this.NGLULayoutSelector.GetPageLayout(this.PageIndex);
            if (left == 0)
                left = SpecialtyProduct.LayoutMarginNoOverrideValue;
            if (top == 0)
                top = SpecialtyProduct.LayoutMarginNoOverrideValue;
            if (right == 0)
                right = SpecialtyProduct.LayoutMarginNoOverrideValue;
            if (bottom == 0)
                bottom = SpecialtyProduct.LayoutMarginNoOverrideValue;

            layout.SetLayoutMargin(left, top, right, bottom);
        }

        protected override bool SpecializedSetLayoutStyle(ILayoutStyle layoutStyle)
        {
            if (mLayoutStyle == null && layoutStyle == null)
                return false;
            if (mLayoutStyle != null && layoutStyle != null && mLayoutStyle.Equals(layoutStyle))
                return false;
            mLayoutStyle = layoutStyle;
            NGLULayoutSelector.GetPageLayout(PageIndex).LayoutStyle = layoutStyle;
            LayoutTitle = null;
            return true;
        }
        #endregion

        #region Persistence

        public override void OnSaving(IObjectStore store, IObjectRecord record)
        {
            base.OnSaving(store, record);

            // OMNIA-69024 - If we never got a layout selector, no need to store it.
            if (GotLayoutSelector == true)
            {
                LayoutTitle = this.NGLULayoutSelector.GetPageLayout(PageIndex).Title;
                LayoutStyle = this.NGLULayoutSelector.GetPageLayout(PageIndex).LayoutStyle;
                mNGLULayoutSelector.OnSaving(store);
            }
        }

        public override void OnSaved(IObjectStore store, IObjectRecord record)
        {
            base.OnSaved(store, record);

            if (GotLayoutSelector == true)
            {
                mNGLULayoutSelector.OnSaved();
            }
            
            this.Dirty = false;
        }

        public override void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            base.OnLoaded(store, record);

            if (mNGLULayoutSelector == null)
            {
                throw new Exception("Depersisted SpecialtyNGLUPage does not have a layout selector -- was this page previously Deleted?");
            }

            mNGLULayoutSelector.OnLoaded(store);

            this.Dirty = false;
        }

        #endregion

        public override bool CanAcceptInput(int? regionIndex = null)
        {
            return !regionIndex.HasValue && NumInputsToAddToFillPage > 0;
        }
    }
}
