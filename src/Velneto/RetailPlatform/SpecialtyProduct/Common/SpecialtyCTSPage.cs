using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
	/// <summary>
	/// so to get around the fact that netrender can't handle the roi scaling, some things had to be added to make the client work correctly, this main layout builder class is used if the client was to
	/// build the preview, the SpecialtyProductPartLayoutSelectors.cs class is used by the roxmil factory on the server to build the roi rx for the correct layout for roi scaling purposes
	/// </summary>
    [Serializable]
    public abstract class SpecialtyCTSPage : SpecialtyPage
    {
        private ObjRef<ICTSLayoutSelector> mCTSLayoutSelector;
        [NonSerialized] private CTSFile mOriginalCTSFileInMemory;
        private string mOriginalCTSFileName;
        private bool mHolesHasBeenInitialized;
        protected bool mbHaveCutoutRois;
        protected Roi[] mCutoutRois;

        /// <summary>
        ///     In checking our code in Specialty builder, there's only one place I can find where the inputs are built and uses this constructor,
        ///     the other two constructors are used in the case of deserialization and we see that inputs can be empty
        ///     (specifically in the scenario where the constructor HoleBasedPost is invoked).
        ///     In any case, the problem occurs on trying to save the session into a server.  If the inputs are empty, we save this as an array of
        ///     size 0 and we try to save some more variables related to a copy. IsForCopy is valid.  But TemplateName is null based on this scenario.
        ///     Checking the code in SpecialtyProductPage.Save (String folder) function, we see that if de folder is set and the IsForCopy is true,
        ///     the TemplateName MUST exist. Doing further research, we can see that TemplateName is a setting in the part's ctso file saved
        ///     in folder PartsData.  So in our case, the partCTSoLoader object's function TryGetSetting returns null checking the value built
        ///     from key TemplateName in section TemplateSettings.
        ///     Checking the case to return an array of proper size, we have our second constructor. One BIG thing is added - a new parameter for
        ///     a SpecialtyCTSPage derived object. That is the CTS File which we highly associate as the inputs layout.
        ///     In our case, since we need a special CTS File, this will be additional file being appended as a new parameter for this constructor.
        /// </summary>
        /// <param name="ctsFileName">Cts file which consists of the inputs layout needed by this Specialty CTS page</param>
        /// <param name="pageIndex">page index to deserialize a ProductIdentifier for MyProductInfo in base SpecialtyProductPage page if the input productInfo server object is null</param>
        /// <param name="folder">folder to access the .ctso file of the specialty page</param>
        /// <param name="CTSLayoutSelector">CTS Layout Selector</param>
				public SpecialtyCTSPage(string pageProductIdentifier, string ctsFileName, int pageIndex, string folder, ICTSLayoutSelector CTSLayoutSelector = null) : this(pageProductIdentifier, ctsFileName, pageIndex, folder, true, CTSLayoutSelector) { }
				public SpecialtyCTSPage(string pageProductIdentifier, string ctsFileName, int pageIndex, string folder, bool createPageHoles, ICTSLayoutSelector ctsLayoutSelector = null) : base(pageProductIdentifier, PartLayoutType.Fixed, new UserSuppliedTextHelperForCTS(ctsFileName, SpecialtyProductPart.CtsFileReadWrite))
        {
            CTSLayoutSelector = ctsLayoutSelector;
            InitializePage(new ProductInfo(pageProductIdentifier), ctsFileName, pageIndex, folder, createPageHoles);
        }
            public SpecialtyCTSPage(IProductInfo20 productInfo, string ctsFileName, int pageIndex, string folder, ICTSLayoutSelector ctsLayoutSelector = null)
                : this(productInfo, ctsFileName, pageIndex, folder, null, null, ctsLayoutSelector) { }
			public SpecialtyCTSPage(IProductInfo20 productInfo, string ctsFileName, int pageIndex, string folder, double? pageWidthOverride = null, double? pageHeightOverride = null, ICTSLayoutSelector ctsLayoutSelector = null)
          : this(productInfo, ctsFileName, pageIndex, folder, true, pageWidthOverride, pageHeightOverride, ctsLayoutSelector) { }
        public SpecialtyCTSPage(IProductInfo20 productInfo, string ctsFileName, int pageIndex, string folder, bool createPageHoles, double? pageWidthOverride = null, double? pageHeightOverride = null, ICTSLayoutSelector ctsLayoutSelector = null) : base(productInfo, PartLayoutType.Fixed, new UserSuppliedTextHelperForCTS(ctsFileName, SpecialtyProductPart.CtsFileReadWrite))
        {
            CTSLayoutSelector = ctsLayoutSelector;
            if (pageWidthOverride.HasValue)
            {
                Width = pageWidthOverride.Value;
            }
            if (pageHeightOverride.HasValue)
            {
                Height = pageHeightOverride.Value;
            }
            InitializePage(productInfo, ctsFileName, pageIndex, folder, createPageHoles);
        }

        //was used to handle the fact that we could get a null productInfo server object, so we have to pick up the ProductIdentifier from page index
        protected void InitializePage(IProductInfo20 productInfo, string ctsFileName, int pageIndex, string folder, bool createPageHoles)
        {
            if (string.IsNullOrEmpty(ctsFileName))
            {
                throw new ArgumentNullException("ctsFileName");
            }
            if (!File.Exists(ctsFileName))
            {
                throw new ArgumentException(string.Format("ctsFile \"{0}\" does not exist", ctsFileName), "ctsFileName");
            }
            OriginalCTSFileName = ctsFileName;
            HolesHasBeenInitialized = false;
            ((IUserSuppliedCTSTextHelper)UserSuppliedTextHelper).CTSFileInMemory = OriginalCTSFileInMemory;

            InitializeSpecialtyPage(productInfo, pageIndex, folder, createPageHoles);
        }
        protected ICTSLayoutSelector CTSLayoutSelector
        {
            get { return mCTSLayoutSelector == null ? null : mCTSLayoutSelector.p; }
            set
            {
                Dirty = true;
                mCTSLayoutSelector = value == null ? null : new ObjRef<ICTSLayoutSelector>(value);
            }
        }
        /// <summary>
        /// loads the inputs layout from this file (cts)
        /// </summary>
        protected CTSFile OriginalCTSFileInMemory
        {
          get
          {
            if (mOriginalCTSFileInMemory == null && !string.IsNullOrEmpty(OriginalCTSFileName))
            {
              mOriginalCTSFileInMemory = ReadCTSFile(OriginalCTSFileName);
            }
            return mOriginalCTSFileInMemory;
          }
        }

        protected string OriginalCTSFileName
        {
            get { return mOriginalCTSFileName; }
            set
            {
                Dirty = true;
                mOriginalCTSFileName = value;
                mOriginalCTSFileInMemory = null;
                mbHaveCutoutRois = false;
                mCutoutRois = null;
            }
        }
        // indicates that the holes are created, this is used by the server roxmil factory so if the user wants to call LoadFromRox on the roxmil factory, it could be called multiple times
        // and the holes would be created correctly every time, since the inputs might have changed (if this was false we would crash if a different template than the last was to be loaded)
        protected bool HolesHasBeenInitialized
        {
            get { return mHolesHasBeenInitialized; }
            private set
            {
                Dirty = true;
                mHolesHasBeenInitialized = value;
            }
        }

        protected override void SpecializedCreateHoles()
        {
            if (HolesHasBeenInitialized)
            {
                SpecializedResetTextBoxes(Holes);
                return;
            }
            Holes = CTSProdPartHelper.CreateCTSHoles(OriginalCTSFileInMemory, EnableDropShadows, EnableBorders, PageWidth, PageHeight);

            CanAcceptABackground = OriginalCTSFileInMemory.Canvas[0].FindBoolMetaDatum("CanAcceptABackground", true);
            HolesHasBeenInitialized = true;
        }

        private int? LayerIndexOfBackgroundLayer(CTSFile ctsFile)
        {
            int? retVal = null;
            if (ctsFile.Canvas == null || ctsFile.Canvas.Length == 0 || ctsFile.Canvas[0].Layer == null || ctsFile.Canvas[0].Layer.Length == 0)
            {
                return retVal;
            }
            if (!ctsFile.LayerIsSolidOrImageFileBackgroundLayer(0))
            {
                return retVal;
            }
            int index = 0;
            if (ctsFile.Canvas[0].Layer.Length > 1 && ctsFile.LayerIsSolidOrImageFileBackgroundLayer(1))
            {
                index = 1;
            }
            return index;
        }

        /// <summary>
        /// The page's CTS file: its layout's CTS file scaled to the page, with the background (the user's picture, an input,
        /// or the theme's picture) in place of the layout's own and the text layers of its holes
        /// </summary>
        protected override void SpecializedCreateCTSFile()
        {
            CTSFile ctsFile = ReadCTSFile(OriginalCTSFileName);
            CTSProdPartHelper.CTSFileReferenceOriginalImg(ctsFile, OriginalCTSFileName);
            CTSProdPartHelper.AdjustCoordsToPartSize(ctsFile, PageWidth, PageHeight);
            if (!EnableBorders)
            {
                CTSProdPartHelper.DisableBorders(ctsFile);
            }
            if (!EnableDropShadows)
            {
                CTSProdPartHelper.DisableDropShadows(ctsFile);
            }

            double docWidth = double.Parse(ctsFile.Canvas[0].Width, System.Globalization.CultureInfo.InvariantCulture);
            double docHeight = double.Parse(ctsFile.Canvas[0].Height, System.Globalization.CultureInfo.InvariantCulture);
            Layer backgroundLayer = null;
            if (BackgroundUserImage != null)
            {
                backgroundLayer = CTSProdPartHelper.CreateImageBackgroundLayer(null, docWidth, docHeight, BackgroundOpacity);
            }
            else if (Background != null && !string.IsNullOrEmpty(Background.BackgroundImagePath))
            {
                backgroundLayer = CTSProdPartHelper.CreateImageBackgroundLayer(Background.BackgroundImagePath, docWidth, docHeight, BackgroundOpacity);
            }
            if (backgroundLayer != null)
            {
                CTSProdPartHelper.InsertNewBackgroundLayer(LayerIndexOfBackgroundLayer(ctsFile), backgroundLayer, ctsFile);
            }

            CTSProdPartHelper.CreateCTSLayersForAllText(
                ctsFile,
                OriginalCTSFileInMemory,
                Background != null && Background.GetTextBox() != null ? Background.GetTextBox() : null,
                Holes,
                UserSuppliedTextHelper,
                BackgroundUserImage != null ? DefTBOverridesForBackgroundUserImage : null);

            WriteCTSFile(ctsFile, CTSFileName);
        }

        /// <summary>
        /// The holes are the layout's: the inputs go into them in order, holes beyond the inputs are emptied
        /// </summary>
        protected override void SpecializedReplaceInputs(params HoleDescriptor[] holeDescriptors)
        {
            for (int i = 0; i < Holes.Count; ++i)
            {
                IProductCompoundInput input = (holeDescriptors != null && i < holeDescriptors.Length) ? holeDescriptors[i].Input : null;
                if (input != null)
                {
                    SetDefaultTextBoxPropertiesForInput(input);
                }
                InternalHole(i).Input = input;
            }
        }

        protected override void SpecializedRemoveInput(IProductCompoundInput input)
        {
            if (input != null)
            {
                int regionIndex = GetRegionIndex(input);
                InternalHole(regionIndex).Input = null;
                //For Calendar Filler Holes, we will assume we created the Hole so we clean it off. Not sure of another way to do it.
                if (InternalHole(regionIndex) is ProductInputCalendarGridCellHole)
                {
                    Holes.RemoveAt(regionIndex);
                }
            }
        }

        protected override bool SpecializedAddInputs(int[] regionIndices, params IProductCompoundInput[] inputs)
        {
            if (regionIndices != null && regionIndices.Length > 0 && regionIndices.Length != inputs.Length)
            {
                throw new ArgumentException(string.Format("regionIndices with a length of {0} is not the same size as inputs with a length of {1}", regionIndices.Length, inputs.Length));
            }

            for (int idx = 0; idx < inputs.Length; ++idx)
            {
                if (regionIndices != null &&
                    regionIndices.Length > 0)
                {
                    if (regionIndices[idx] < 0 || regionIndices[idx] >= Holes.Count)
                    {
                        throw new IndexOutOfRangeException(String.Format("regionIndex of {0} is invalid, fyi number of regions is {1}", regionIndices[idx], Holes.Count));
                    }
                }
                int regionIndex = regionIndices == null || regionIndices.Length == 0 ? IndexOfEmptyHole : regionIndices[idx];
                if (regionIndex == -1)
                {
                    throw new IndexOutOfRangeException(String.Format("Can't find an empty hole for the input, fyi number of regions is {0}", Holes.Count));
                }

                InternalHole(regionIndex).Input = inputs[idx];
            }

            return true;
        }

        protected override void SpecializedRecalculateLayout(bool bStickToCurrentLayout)
        {
            // we intentionally do nothing here, the calculation is done in the CreatePageHoles function on this class.
            // we only do the code below because we want to make sure the inputs are associated with the holes.
            // we call this to clean the input's layout only if the input is an image and still we created it. to make sure
            // the input is rendered correctly according to the hole.
            foreach (IProductInputHole hole in Holes)
            {
                IProductInputManualHole h = hole as IProductInputManualHole;

                if (h != null)
                {
                    IHoleDescriptor holeDescriptor = h.HoleDescriptor;

                    if(hole.IsForAnImage &&
                        holeDescriptor.EnableDefaultCrop &&
                        holeDescriptor.EnableChangeHoleRoiPerCropThreshold)
                    {
                        if (hole.Input != null)
                        {
                            IProductCompoundInput input = hole.Input;
                            IProductInputHoleInternal h2 = (IProductInputHoleInternal)hole;
                            h2.Input = null;
                            h2.Input = input;
                        }
                    }
                }
            }
        }

        protected override void SpecializedResetTextBoxes(List<IProductInputHole> holes)
        {
            if (holes == null || holes.Count == 0)
            {
                return;
            }

            //lets update our in memory CTSFile and MyCTSFile and update our IUserSuppliedTextHelper

            CTSProdPartHelper.CreateCTSLayersForAllText(
                null,
                OriginalCTSFileInMemory,
                Background != null && Background.GetTextBox() != null ? Background.GetTextBox() : null,
                holes,
                UserSuppliedTextHelper,
                BackgroundUserImage != null ? DefTBOverridesForBackgroundUserImage : null);
        }

        protected override void SpecializedSwapInputs(IProductCompoundInput[] inputs)
        {
            //we could be calling this as part of MySpecialtyProduct.ReplaceInputs from ZoomToPage, need to make sure inputs are in same location, cut casting them
            // so the file image editor can access certain things like templated_imagefile
            int index1 = GetRegionIndex(inputs[0]);
            int index2 = GetRegionIndex(inputs[1]);
            InternalHole(index1).Input = inputs[1];
            InternalHole(index2).Input = inputs[0];
            if (InternalHole(index1).Input != null)
            {
                foreach (ITextBox textBox in InternalHole(index1).Input.TextBoxes)
                {
                    textBox.DefaultTextBoxProperties = null;
                }
            }
            if (InternalHole(index2).Input != null)
            {
                foreach (ITextBox textBox in InternalHole(index2).Input.TextBoxes)
                {
                    textBox.DefaultTextBoxProperties = null;
                }
            }
        }

        protected override void SpecializedSwapInputs(int indexA, int indexB)
        {
            IProductInputHole holeA = Holes[indexA];
            IProductInputHole holeB = Holes[indexB];
            if (!(holeA.IsForACalendarGrid && holeB.IsForACalendarGrid) &&
                !(holeA.IsForAnImage && holeB.IsForAnImage) &&
                !(holeA.IsForATextBlock && holeB.IsForATextBlock))
            {
                throw new ArgumentException("swapping inputs in holes of different types is not allowed");
            }
            IProductCompoundInput inputA = Holes[indexA].Input;
            InternalHole(indexA).Input = Holes[indexB].Input;
            InternalHole(indexB).Input = inputA;
            if (InternalHole(indexA).Input != null)
            {
                foreach (ITextBox textBox in InternalHole(indexA).Input.TextBoxes)
                {
                    textBox.DefaultTextBoxProperties = null;
                }
            }
            if (InternalHole(indexB).Input != null)
            {
                foreach (ITextBox textBox in InternalHole(indexB).Input.TextBoxes)
                {
                    textBox.DefaultTextBoxProperties = null;
                }
            }
        }
        protected override bool SpecializedCycleInputs(bool forward)
        {
            bool retVal = true;

            List<IProductInputHoleInternal> holes = new List<IProductInputHoleInternal>();
            foreach (IProductInputHole hole in Holes)
            {
                if (hole.IsForAnImage)
                {
                    holes.Add((IProductInputHoleInternal)hole);
                }
            }

            if (holes.Count < 2)
            {
                return retVal;
            }

            int? firstInputHoleIndex = null;
            IProductCompoundInput tempInput = null;
            if (forward)
            {
                for (int ii = 0; ii < holes.Count; ++ii)
                {
                    if (ii == 0)
                    {
                        firstInputHoleIndex = ii;
                        tempInput = holes[ii].Input;
                    }
                    else
                    {
                        IProductCompoundInput nextInput = holes[ii].Input;
                        holes[ii].Input = tempInput;
                        tempInput = nextInput;
                    }
                }
            }
            else
            {
                for (int ii = holes.Count - 1; ii >= 0; --ii)
                {
                    if (ii == holes.Count - 1)
                    {
                        firstInputHoleIndex = ii;
                        tempInput = holes[ii].Input;
                    }
                    else
                    {
                        IProductCompoundInput nextInput = holes[ii].Input;
                        holes[ii].Input = tempInput;
                        tempInput = nextInput;
                    }
                }
            }

            // put the hold input from the beginning in the end, but don't do this if the first then last inputs are the same
            if (firstInputHoleIndex.HasValue && !object.ReferenceEquals(holes[firstInputHoleIndex.Value].Input, tempInput))
            {
                holes[firstInputHoleIndex.Value].Input = tempInput;
            }

            foreach (IProductInputHoleInternal hole in holes)
            {
                if (hole.Input != null)
                {
                    foreach (ITextBox textBox in hole.Input.TextBoxes)
                    {
                        textBox.DefaultTextBoxProperties = null;
                    }
                }
            }

            return retVal;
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

        protected override void SpecializedConvertToRoxObject(ROX.SpecialtyPage roxSpecialtyPage,
                                                              out ROX.ProductCompoundInput[] productInputColl,
                                                              out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            int numInputCompounds = Holes.Count();
            for (int ii = Holes.Count() - 1; ii >= 0; --ii)
            {
                if (Holes[ii].Input != null)
                {
                    break;
                }
                --numInputCompounds;
            }
            productInputColl = new ROX.ProductCompoundInput[numInputCompounds];
            roxSpecialtyPage.CTSFileName = OriginalCTSFileName;
        }

        protected override string SpecializedGetPageIdentifierFmRox(ROX.SpecialtyPage roxPage)
        {
            return null;
        }

        //used by the roxmil factory, to set the inputs after the holes are created.
        protected override void SpecializedLoadFromROXObjectPostCreatePageHoles(List<IProductCompoundInput> inputs)
        {
            for(int ii=0; ii<inputs.Count; ii++)
            {
                InternalHole(ii).Input = inputs[ii];
            }
        }
        /// <summary>
        /// is true
        /// </summary>
        public override bool HoleWithNoInputIsAllowed
        {
            get
            {
                return true;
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
                return Holes.Count(x => x.Input == null);
            }
        }

        public override int MinNumInputs
        {
            get
            {
                return Holes.Count;
            }
        }

        public override int MaxNumInputs
        {
            get { return Holes.Count; }
        }

        public override Roi[] CutoutNonNormalizedRois
        {
          get
          {
            if (mbHaveCutoutRois)
            {
              return mCutoutRois;
            }

            mCutoutRois = null;

            if (OriginalCTSFileInMemory.Canvas.Length == 0 || OriginalCTSFileInMemory.Canvas[0] == null || OriginalCTSFileInMemory.Canvas[0].Items == null)
            {              
              return mCutoutRois;
            }

            try
            {
              Roi[] cutoutROIs = OriginalCTSFileInMemory.GetCutoutNonNormalizedRois();

              if (cutoutROIs == null)
              {
                return mCutoutRois;
              }

              List<Roi> rois = new List<Roi>(cutoutROIs.Length);

              foreach (Roi tmpRoi in cutoutROIs)
              {
                rois.Add(CTSProdPartHelper.ScaleToPartSize(OriginalCTSFileInMemory.Canvas[0], null, tmpRoi, PageWidth, PageHeight));
              }

              mCutoutRois = rois.ToArray();
            }
            catch(Exception ex)
            {
              // broad catch because even syntax errors can present exceptions 
              // when parsing metadata
              Log.LogErr("SpecialtyCTSPage.CutoutNonNormalizedRois unable to parse metadata"
                + " tag, CutoutNonNormalizedRois, exception => " + ex.ToString());

              // ignore the metadata value, treat as if it wasn't there
              mCutoutRois = null;
            }

            mbHaveCutoutRois = true;

            Dirty = true;

            return mCutoutRois;
          }
        }

        public override string LayoutIdentifier
        {
            get { return OriginalCTSFileName; }
        }

        //Used if you need to alter the CTS that page holds at any time.
        public override void AlterPage(string pageFileName, string productIdentifierOverride)
        {
            base.AlterPage(pageFileName, productIdentifierOverride);

            if (!pageFileName.IsNullOrEmpty())
            {
                OriginalCTSFileName = pageFileName;

                var oldHoles = Holes;
                var newHoles = CTSProdPartHelper.CreateCTSHoles(OriginalCTSFileInMemory, EnableDropShadows, EnableBorders,
                                                        PageWidth, PageHeight);

                //First remove all inputs that are lingering if the new hole count is smaller.
                var newHoleCount = newHoles.Count;
                var numPopulatedHoles = 0;
                for (var i = 0; i < Holes.Count; i++)
                {
                    var input = InternalHole(i).Input;
                    if (input != null)
                    {
                        numPopulatedHoles++;
                    }

                    if (numPopulatedHoles <= newHoleCount)
                    {
                        continue;
                    }

                    MySpecialtyProduct.RemoveFromPart(input);
                }

                HolesHasBeenInitialized = false;
                //First remove the current holes from the page
                CreateHoles();
                var oldHolesInputIndex = 0;
                for (var i = 0; i < Holes.Count; i++)
                {
                    for (var j = oldHolesInputIndex; j < oldHoles.Count; j++)
                    {
                        var input = oldHoles[j].Input;
                        if (input == null)
                        {
                            continue;
                        }

                        InternalHole(i).Input = input;
                        oldHolesInputIndex = j + 1;
                        break;
                    }
                }

                SpecializedResetTextBoxes(Holes);   // Reset to insure the MyCTSFile accurately reflects the State of the current inputs and userSuppliedText

                var ct = UserSuppliedTextHelper as IUserSuppliedCTSTextHelper;

                if (ct != null)
                {
                    var userSuppliedTextDictionary = new Dictionary<string,string>();
                    if (MySpecialtyProduct != null)
                    {
                        var usedSuppliedTextLabels = MySpecialtyProduct.UserSuppliedTextLabels;
                        if (usedSuppliedTextLabels != null)
                        {
                            foreach (var usedSuppliedTextLabel in usedSuppliedTextLabels)
                            {
                                userSuppliedTextDictionary[usedSuppliedTextLabel] = MySpecialtyProduct.GetUserSuppliedTextValue(usedSuppliedTextLabel);
                            }
                        }
                    }

                    ct.AlterUserSuppliedCTSTextHelper(pageFileName, userSuppliedTextDictionary);
                }
            }
            else
            {
                Log.LogErr("SpecialtyCTSPage.AlterPage - Null filename is passed in.");
            }
        }

        public override void OnSaving(CommonDefs.IObjectStore store, IObjectRecord record)
        {
            base.OnSaving(store, record);

            if (mCTSLayoutSelector != null)
            {
                mCTSLayoutSelector.OnSaving(store);
            }
        }

        public override void OnSaved(CommonDefs.IObjectStore store, IObjectRecord record)
        {
            base.OnSaved(store, record);

            if (mCTSLayoutSelector != null)
            {
                mCTSLayoutSelector.OnSaved();
            }

            Dirty = false;
        }

        public override void OnLoaded(CommonDefs.IObjectStore store, IObjectRecord record)
        {
            base.OnLoaded(store, record);

            if (mCTSLayoutSelector != null)
            {
                mCTSLayoutSelector.OnLoaded(store);
            }

            Dirty = false;
        }

        public override bool CanAcceptInput(int? regionIndex = null)
        {
            if (regionIndex == null)
            {
                return IndexOfEmptyHole != -1;
            }

            return Holes != null && regionIndex < Holes.Count;
        }

        [NonSerialized]
        static string GreyFillColor =
          Cfg.GetDouble("SimpleCTSWriter", "DefaultFillColor0", 1d) + "," + Cfg.GetDouble("SimpleCTSWriter", "DefaultFillColor1", 1d) + "," + Cfg.GetDouble("SimpleCTSWriter", "DefaultFillColor2", 1d);
    }
}
