using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.ContentAccessor.WritableDesignsService;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.ShoppingCart;
using StoryDocComLib;
using System.Diagnostics.CodeAnalysis;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using ContentLanguage = Velneto.RetailPlatform.ContentService.ServiceRef.Language;
using AssetType = Velneto.RetailPlatform.ContentServiceClient.AssetType;
using Language = Velneto.RetailPlatform.ContentService.ServiceRef.Language;
using ContentInfo = Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo;
namespace Velneto.RetailPlatform.GreetingCard
{       
    [Serializable]
    public class GreetingCardFace : SpecialtyProductPart, IGreetingCardFace
    {
        private static char[] semicolon = new char[] { ';' };
        private static char[] comma = new char[] { ',' };

        private static string GreyFillColor = Cfg.GetDouble("SimpleCTSWriter"
          , "DefaultFillColor0", 1.00).ToString() + "," + Cfg.GetDouble("SimpleCTSWriter"
          , "DefaultFillColor1", 1.00).ToString() + "," + Cfg.GetDouble("SimpleCTSWriter"
          , "DefaultFillColor2", 1.00).ToString();
        private static string
          // Keys for the safe region MetaDatum values
          SAFEREGIONS_ALLOWED = "SafeRegionsAllowed",
          SAFEREGIONS_ROI = "SafeRegions_Roi",
          SAFEREGIONS_HARDRESTRICTION = "SafeRegions_HardRestriction",
          SAFEREGIONS_NUMOFINPUTALLOWED = "SafeRegions_NumOfInputAllowed",
          SAFEREGIONS_SUGGESTEDINPUTROI = "FloatingImageAreas",
          SAFEREGIONS_SUGGESTEDTEXTBLOCKROI = "FloatingTextAreas";

        private string mCardFaceDescription;
        [NonSerialized]
        private CTSFile mOriginalCTSFileInMemory;
        private string mOriginalCTSFileName;
        private bool mHolesHasBeenInitialized;
        private string mDTMFilePath;
        private string mGeneratedWritableDesignImagePath;
        [NonSerialized]
        private IWritableDesignsService mWritableDesignTestClient;
        [NonSerialized]
        private string mFolder;

        private bool? mbIsLandscape = null;
        private List<string> mListOfWritableCaptions = new List<string>();

        #region Constructors
        public GreetingCardFace(IGreetingCard myCard, ICardFace cardFace, IProductInfo20 faceProductInfo, AdjustRoiOption adjustRoi, string language = null)
            : base((IUserSuppliedTextHelper)null)
        {
            Language = language;

            PartType = PartType.CardFace;
            PartLayoutType = PartLayoutType.Fixed;
            MySpecialtyProduct = myCard;

            Height = myCard.Height;
            Width = myCard.Width;
            AdjustRoiOption = adjustRoi;

            if (cardFace != null)
            {
                foreach (IAssetInfo ai in cardFace.AssetInfos)
                {
                    if (ai == null)
                    {
                        Log.LogErr("GreetingCardFace Constructor - null assertInfo.");
                        continue;
                    }

                    if (ai.Type == AssetType.CTS)
                    {
                        OriginalCTSFileName = ai.FilePath; // this.OriginalCTSFileName gets the file read into the CTSFile!
                        mCardFaceDescription = ai.Description;

                        Log.LogInfo("GreetingCardFace Constructor - OriginalCTSFileName:{0}.", OriginalCTSFileName);
                    }
                    else if (ai.Type == AssetType.WritableDesign)
                    {
                        mDTMFilePath = ai.FilePath;
                        Log.LogInfo("GreetingCardFace Constructor - WritableDesign DTM file :{0}.", mDTMFilePath);
                    }
                }
            }

            else
                Log.LogErr("GreetingCardFace Constructor - Null CardFace passed in");

            this.EnableBorders = false;
            this.EnableDropShadows = false;

            UserSuppliedTextHelper = new UserSuppliedTextHelperForCTS(this.OriginalCTSFileName, SpecialtyProductPart.CtsFileReadWrite);

            // This will call SpecializedCreateHoles() to create the available holes we can have in this card face
            //
            // Also, we need to make sure the product defined in Products.xml, which is a DTM GAFC product (not
            // a GAFF/CTS), is defined under fileTypeInfo in Xpedite.config. Otherwise, Initialize() will fail.
            try
            {
              Initialize(faceProductInfo, 0, Folder, true);
            }
            catch(Exception ex)
            {
              Log.LogErr("GreetingCardFace Constructor - Product does not exist in the database/Initialize failed. {0}", ex.ToString());
              // For example, if the product does not exist, Initialize() will fail. So put a try/catch block here.
            }
        }

        /// <summary>
        /// Construct a card face part from CTS file
        /// </summary>
        /// <param name="myCard"></param>
        /// <param name="ctsFilePath"></param>
        /// <param name="faceProductInfo"></param>
        /// <param name="adjustRoi"></param>
        /// <param name="language"></param>
        public GreetingCardFace(IGreetingCard myCard, string ctsFilePath, IProductInfo20 faceProductInfo, AdjustRoiOption adjustRoi, string language = null)
            : base((IUserSuppliedTextHelper)null)
        {
            Language = language;

            PartType = PartType.CardFace;
            PartLayoutType = PartLayoutType.Fixed;
            MySpecialtyProduct = myCard;

            Height = myCard.Height;
            Width = myCard.Width;
            AdjustRoiOption = adjustRoi;

            if (!ctsFilePath.IsNullOrEmpty())
            {
                OriginalCTSFileName = ctsFilePath;
                Log.LogInfo("GreetingCardFace Constructor - OriginalCTSFileName:{0}.", OriginalCTSFileName);
            }

            else
                Log.LogErr("GreetingCardFace Constructor - Null ctsFilePath passed in");

            this.EnableBorders = false;

            this.EnableDropShadows = false;

            UserSuppliedTextHelper = new UserSuppliedTextHelperForCTS(this.OriginalCTSFileName, SpecialtyProductPart.CtsFileReadWrite);

            // This will call SpecializedCreateHoles() to create the available holes we can have in this card face
            //
            // Also, we need to make sure the product defined in Products.xml, which is a DTM GAFC product (not
            // a GAFF/CTS), is defined under fileTypeInfo in Xpedite.config. Otherwise, Initialize() will fail.
            try
            {
              Initialize(faceProductInfo, 0, Folder, true);
            }
            catch(Exception ex)
            {
              Log.LogErr("GreetingCardFace Constructor - Product does not exist in the database/Initialize failed. {0}", ex.ToString());
              // For example, if the product does not exist, Initialize() will fail. So put a try/catch block here.
            }
        }
        #endregion

        #region Properties
        private bool IsLandscape
        {
            get
            {
                if (null == this.mbIsLandscape)
                {
                    this.mbIsLandscape = true;

                    if (null != OriginalCTSFileInMemory)
                    {
                        Canvas cs = OriginalCTSFileInMemory.Canvas[0];

                        if (null != cs)
                        {
                            mbIsLandscape = Convert.ToDouble(cs.Width) > Convert.ToDouble(cs.Height) ? true : false;
                        }
                    }
                }

                return mbIsLandscape.Value;
            }
        }

        private AdjustRoiOption AdjustRoiOption { get; set; }

        private CTSFile OriginalCTSFileInMemory
        {
            get
            {
                if (this.mOriginalCTSFileInMemory == null && !String.IsNullOrEmpty(OriginalCTSFileName))
                {
                    mOriginalCTSFileInMemory = ReadCTSFile(OriginalCTSFileName);
                }

                return mOriginalCTSFileInMemory;
            }
        }

        public string OriginalCTSFileName
        {
            get
            {
                return this.mOriginalCTSFileName;
            }
            private set
            {
                this.Dirty = true;
                this.mOriginalCTSFileName = value;
                this.mOriginalCTSFileInMemory = null;
            }
        }
        private bool HolesHasBeenInitialized
        {
            get { return this.mHolesHasBeenInitialized; }
            set
            {
                this.Dirty = true;
                this.mHolesHasBeenInitialized = value;
            }
        }

        private bool HasWritableDesignBackground
        {
            get { return !string.IsNullOrEmpty(this.mDTMFilePath); }
        }

        private void GenerateWritableDesignImage()
        {
            const float MAX_RESOLUTION = 300.0f; // Desired dpi for the resultant generated card file for lowlands (CED) to work its magic with this card
            // Get the text array that is used to generate the writable design image
            WritableDesignsServiceClient writableDesignClient = null;
            string[] captions = this.mListOfWritableCaptions.ToArray();
            string resultFilePath = null;

            // If all of the captions are null or the string is empty string, there is no meaning to generate the imagefile (the
            // image file would be just background image). Therefore, in thise case, try to delete the existing
            // generated image file and just return.
            bool bEmptyCaption = true;
            if (captions != null)
            {
                foreach (string s in captions)
                {
                    if (!String.IsNullOrEmpty(s))
                    {
                        bEmptyCaption = false;
                        break;
                    }
                }
            }
            if (bEmptyCaption)
            {
                // clean up.
                if (!String.IsNullOrEmpty(mGeneratedWritableDesignImagePath))
                {
                    if (File.Exists(mGeneratedWritableDesignImagePath))
                    {
                        File.Delete(mGeneratedWritableDesignImagePath);
                    }
                }
                mGeneratedWritableDesignImagePath = null;

                return;
            }

            try
            {
                Log.LogInfo("GenerateWritableDesignImage - start generating the writable design image.");

                // call the Writable Design service to get the path to the generated image file
                // we currently don't know this value. So just set this here.
                float resolution = MAX_RESOLUTION;
                RenderWritableDesignResponse response = null;

                // If the client is not created (if test was not set the design service for test purpose,) then create the client here.
                // Otherwise, it means unit test or functional test route so do not create it.
                if (this.mWritableDesignTestClient != null)
                {
                    response = this.mWritableDesignTestClient.RenderWritableDesign2(mDTMFilePath, captions, resolution);
                }

                else
                {
                    writableDesignClient = new WritableDesignsServiceClient();
                    response = writableDesignClient.RenderWritableDesign2(mDTMFilePath, captions, resolution);
                }
                string responseUrlAs_FilePathToGenerateImageFile = "";

                if (response == null)
                {
                    Log.LogErr("GenerateWritableDesignImage RenderWritableDesign call - null response");
                }
                else if (response.URL == null || response.URL.Length == 0)
                {
                    Log.LogErr("GenerateWritableDesignImage RenderWritableDesign call - null or empty response.URL");
                }
                else
                {
                    // convert result image to a file path.
                    responseUrlAs_FilePathToGenerateImageFile = FileHelper.GetFilePath(response.URL);

                    if (responseUrlAs_FilePathToGenerateImageFile == null)
                    {
                        Log.LogErr("GenerateWritableDesignImage RenderWritableDesign - Unsupported URI \"{0}\" - expected file:// protocol", response.URL);
                    }
                    else
                    {
                        // copy the image to the folder where the ctsfile is.
                        try
                        {
                            string copiedFilePath = Path.Combine(Path.GetDirectoryName(CTSFileName), Path.GetFileNameWithoutExtension(CTSFileName) + "_WritableDesign" + Path.GetExtension(responseUrlAs_FilePathToGenerateImageFile));

                            // copy the image returned to our working directory
                            File.Copy(responseUrlAs_FilePathToGenerateImageFile, copiedFilePath, true);

                            // make the new file writable
                            FileHelper.MakeFileWritable(copiedFilePath);

                            resultFilePath = copiedFilePath; // this file gets added to our ext refs in SpecializedCreateCTSFile
                            Log.LogInfo("GenerateWritableDesignImage - Writable design image has been generated successfully:{0}. This file has been copied to:{1}",
                                responseUrlAs_FilePathToGenerateImageFile, copiedFilePath);
                        }
                        catch (Exception ex)
                        {

                            Log.LogErr("GenerateWritableDesignImage CopyWritable caught an unexpected expection:{0}", ex.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("GreetingCardFace GenerateWritableDesignImage - Exception:{0}", ex.ToString());
            }
            finally
            {
                if (resultFilePath == null) this.mListOfWritableCaptions = new List<string>(); // not generated: try again next time
                if (null != writableDesignClient) writableDesignClient.Close();
            }

            this.mGeneratedWritableDesignImagePath = resultFilePath;
        }

        private bool HasWritableCaptionsChanged(out List<string> listOfWritableCaptions)
        {
            bool result = false;
            listOfWritableCaptions = new List<string>();

            // For each hole associated with a text box, read its corresponding editable text value to set up listOfWritableCaptions
            for (int i = 0; i < Holes.Count; i++)
            {
                IProductInputHole hole = Holes[i];

                // IsForATextBlock - Checks if the Height and Width match the TextBlockNonNormalizedRois values
                if (hole != null && hole.IsForATextBlock)
                {
                    IProductCompoundInput compoundInput = hole.Input;
                    if (compoundInput != null && compoundInput.TextBoxes.Count > 0) // regular holes use the default behavior with the first textbox
                    {
                        TextBoxRP textBox = compoundInput.TextBoxes[0] as TextBoxRP;
                        if (textBox != null)
                        {
                            listOfWritableCaptions.Add(textBox.Text);
                        }
                    }
                }
            }

            // Look through the caption list to see if there is at least one caption which has some string. If the entire lines do not have anything,
            // empty the caption list.
            bool bEmptyCaption = true;
            foreach (string s in listOfWritableCaptions)
            {
                if (!String.IsNullOrEmpty(s))
                {
                    bEmptyCaption = false;
                    break;
                }
            }

            if (bEmptyCaption)
            {
                listOfWritableCaptions.Clear();
            }

            // Determine if the list of captions has changed
            if (listOfWritableCaptions.Count != mListOfWritableCaptions.Count)
            {
                // The amount of text boxes changed
                result = true;
            }
            else
            {
                // Compare each caption in the list to see if it changed
                for (int i = 0, ic = listOfWritableCaptions.Count; i < ic; ++i)
                {
                    if (string.Compare(listOfWritableCaptions[i], mListOfWritableCaptions[i]) != 0)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        private string CustomerAssetWritableDesignFileName
        {
            get
            {
                if (string.IsNullOrEmpty(this.CustomerAssetFileName) || string.IsNullOrEmpty(this.mGeneratedWritableDesignImagePath))
                {
                    return null;
                }

                string folder = Path.GetDirectoryName(this.CustomerAssetFileName);
                return Path.Combine(folder, Path.GetFileName(this.mGeneratedWritableDesignImagePath));
            }
        }
        protected override string ClassName { get { return "GreetingCardFace"; } }

        public override string SpecialtyProductCfgKey
        {
            get { return "GreetingCardSettings"; }
        }

        public override int MaxNumInputs
        {
            get
            {//holes would be ProductInputCTSHole and ProductInputFFHole
                int numPredefinedHoles = Holes.Count(x => (x is ProductInputCTSHole));
                return numPredefinedHoles + this.MaxNumSafeRegionInputs;
            }
        }

        public int MaxNumPredefinedHoles(LayoutInputType inputType)
        {
            int numPredefinedByType = Holes.Count(x => ((x is ProductInputCTSHole) && ((inputType == LayoutInputType.Image) ? x.IsForAnImage :
              ((inputType == LayoutInputType.Text) ? x.IsForATextBlock : false))));
            return numPredefinedByType;
        }

        public int[] GetEmptyPredefinedHoles(LayoutInputType inputType)
        {
            List<int> indices = new List<int>();
            for (int i = 0; i < Holes.Count; ++i)
            {
                if (inputType == LayoutInputType.Image && Holes[i].IsForAnImage && Holes[i].Input == null)
                {
                    indices.Add(i);
                }
                else if (inputType == LayoutInputType.Text && Holes[i].IsForATextBlock)
                {
                    ITextBox theTextBox = (Holes[i].Input == null) ? null : (Holes[i].Input.TextBoxes.Count > 0) ? Holes[i].Input.TextBoxes[0] : null;
                    if (theTextBox == null || theTextBox.Text.IsNullOrEmpty())
                    {
                        indices.Add(i);
                    }
                }
            }
            return indices.ToArray();
        }

        protected override string Folder
        {
            get
            {
                if (string.IsNullOrEmpty(mFolder))
                {
                    mFolder = PathAccessor.Qualify(Cfg.GetString(SpecialtyProductCfgKey, "RootFolder", @"{system-base-root}\GreetingCards"));
                }

                return mFolder;
            }
            set
            {
                mFolder = value;
            }
        }
        #endregion

        #region Helpers

        protected override void SpecializedResetTextBoxes(List<IProductInputHole> holes)
        {
            // Create the CTS layers for the text holes
            if (null == holes || 0 == holes.Count) return;
            CTSProdPartHelper.CreateCTSLayersForAllText(null, OriginalCTSFileInMemory, null, holes, this.UserSuppliedTextHelper, null);
        }

        protected override void SpecializedCreateHoles()
        {
            if (true == HolesHasBeenInitialized)
            {
                // This call is here to avoid recreating the UI representation
                // of the card without losing the actual TextBoxes
                SpecializedResetTextBoxes(this.Holes);
                return;
            }

            if (this.Holes.Count == 0)
            {
                Holes = CTSProdPartHelper.CreateCTSHoles(OriginalCTSFileInMemory, (bool)EnableDropShadows, (bool)EnableBorders,
                  Width, Height, AdjustRoiOption, Language, HasWritableDesignBackground);
            }
            HolesHasBeenInitialized = true;
        }

        /// <summary>
        /// Adds a new input to the card part.
        /// The region indices determine which region in the product the corresponding input represents.
        /// If region indices are null or empty then the system is allowed to choose. The caller must know
        /// which cases will allow the system to decide.
        /// It is assumed that all indices are unique so that there are no duplicates.
        /// </summary>
        /// <param name="regionIndices">
        /// The region indices - which parts of the card an input should correspond to.
        /// </param>
        /// <param name="inputs">An array of ProductCompoundInputs. For cases where
        /// the regionIndices need to be calculated or for cases with sets there will be
        /// more inputs than there are regions. The inputs are indexed identical to the
        /// order found within the cts file.
        /// </param>
        /// <returns>true if inputs are added succesfully, false if not</returns>
        protected override bool SpecializedAddInputs(int[] regionIndices, params IProductCompoundInput[] inputs)
        {
            if (regionIndices != null
                && regionIndices.Length > 0
                && regionIndices.Length != inputs.Length)
            {
                throw new ArgumentException(string.Format(
                    "regionIndices with a length of {0} is not the same size as inputs with a length of {1}",
                    regionIndices.Length, inputs.Length));
            }

            for (int i = 0; i < inputs.Length; ++i)
            {
                if (regionIndices != null && regionIndices.Length > 0)
                {
                    if (regionIndices[i] < 0 || regionIndices[i] >= this.MaxNumInputs)
                    {
                        throw new IndexOutOfRangeException(string.Format(
                            "regionIndex of {0} is invalid, fyi number of regions is {1}", regionIndices[i], Holes.Count));
                    }
                }

                int regionToUse = (regionIndices == null || regionIndices.Length == 0) ? this.IndexOfEmptyHole : regionIndices[i];
                if (regionToUse == -1)
                {
                    if (this.CanAddSafeRegionInput)
                    {
                        AddFreeFormInput(GetFirstAvailableSafeRegion(), inputs[i], true);
                    }
                    else
                    {
                        throw new IndexOutOfRangeException(string.Format(
                            "Can't find a safe region (or one that has room for an input), fyi number of regions is {0}", Holes.Count));
                    }
                }
                else if (regionToUse < Holes.Count)
                {
                    InternalHole(regionToUse).Input = inputs[i];
                }
                else
                {
                    throw new IndexOutOfRangeException(string.Format(
                        "The regionToUse was {0}, fyi number of regions is {1}. Logic Error?", regionToUse, Holes.Count));
                }
            }

            return true;
        }

        private string GetFirstAvailableSafeRegion()
        {
            string emptySafeRegion = null;

            foreach (ISafeRegion sr in SafeRegions.Values)
            {
                if (sr.NumOwnedInputs < sr.NumOfInputAllowed)
                {
                    emptySafeRegion = sr.ID;
                    break;
                }
            }
            return emptySafeRegion;
        }
        /// <summary>
        /// We don't have to do anything with the CTS file.
        /// </summary>
        protected override void SpecializedSetupProductInfo()
        {
        }

        // overloaded Funcion, calls the base function, then can add objects as needed
        protected override void SpecializedCreateCTSFile()
        {
            // This file is where the new text boxes will be added to the product, the original CTS file has the original text boxes
            //
            // The path to the product CTS file is given by CTSFileName
            CTSFile ctsFileForProductAfterCircleCrop = ReadCTSFile(OriginalCTSFileName);

            CTSProdPartHelper.CTSFileReferenceOriginalImg(ctsFileForProductAfterCircleCrop, OriginalCTSFileName);
            CTSProdPartHelper.AdjustCoordsToPartSize(ctsFileForProductAfterCircleCrop, Width, Height, this.AdjustRoiOption);

            if (HasWritableDesignBackground)
            {
                // Determine if the list of captions has changed, and re-generate image layer when necessary
                List<string> listOfWritableCaptions;
                if (HasWritableCaptionsChanged(out listOfWritableCaptions))
                {
                    mListOfWritableCaptions = listOfWritableCaptions;
                    GenerateWritableDesignImage();
                }

                if (!string.IsNullOrEmpty(mGeneratedWritableDesignImagePath) && File.Exists(mGeneratedWritableDesignImagePath))
                {
                    // We need to set up the background for backend CTS file. We have to consider the background for UserSuppliedImage and
                    // the background for the choose background.
                    double docWidth = double.Parse(ctsFileForProductAfterCircleCrop.Canvas[0].Width);
                    double docHeight = double.Parse(ctsFileForProductAfterCircleCrop.Canvas[0].Height);
                    Layer backgroundImageLayer = null;

                    if (null != this.BackgroundUserImage)
                    {
                        backgroundImageLayer = CTSProdPartHelper.CreateImageBackgroundLayer(null, docWidth, docHeight, this.BackgroundOpacity);

                        // Due to the Country Sign greeting card, the default background color needs to be grey.
                        ctsFileForProductAfterCircleCrop.Canvas[0].FillColor = GreyFillColor;
                    }

                    else
                    {
                        string backgroundFile = this.mGeneratedWritableDesignImagePath;

                        if (this.TypeForSetupCTSFile == TypeOfCTSFileSetup.ForCustomerAssetCreation)
                        {
                            // When CED preview calculates the CTS files, we send the full name of CTS file, which we need to store the writable image
                            // and reference it. CED runs on the same machine so it doesn't affect anything.
                            // If this path is for customer asset creation, we need to copy the generated image to customer asset and
                            // add the path to the external reference list.
                            // We need to get a file name that no backend converter would delete.
                            backgroundFile = this.CustomerAssetWritableDesignFileName;
                            File.Copy(this.mGeneratedWritableDesignImagePath, backgroundFile, true);
                            ((IProductInfo18)this.ProductInfo).AddExternalFileRefs(new List<string>() { backgroundFile });
                        }

                        // For back-end converter, we need to refer to the image only with file name.
                        backgroundImageLayer = CTSProdPartHelper.CreateImageBackgroundLayer(Path.GetFileName(backgroundFile), docWidth, docHeight, this.BackgroundOpacity);

                        // Due to the Country Sign greeting card, the default background color needs to be white.
                        ctsFileForProductAfterCircleCrop.Canvas[0].FillColor = "1,1,1";
                    }

                    // Insert the generated background layer to the CTS file for this product

                    if (backgroundImageLayer != null)
                    {
                        int? indexOfBackgroundLayer = ctsFileForProductAfterCircleCrop.LayerIndexOfBackgroundLayer();
                        CTSProdPartHelper.InsertNewBackgroundLayer(indexOfBackgroundLayer, backgroundImageLayer, ctsFileForProductAfterCircleCrop);
                    }
                }
                else
                {
                    Log.LogWarn("GreetingCardFace SpecializedCreateCTSFile - Null GeneratedWritableDesignImageFile or the file does not exist.");
                }
            }
            else
            {
                // Create the CTS layers for the text holes
                CTSProdPartHelper.CreateCTSLayersForAllText(ctsFileForProductAfterCircleCrop, OriginalCTSFileInMemory, null, this.Holes, this.UserSuppliedTextHelper, null);
            }

            // Loop through all of the input holes that are not empty, for Image Inputs we add a Image CTSLayer and
            // we add the Text Layers that correspond to text boxes
            foreach (IProductInputHole hole in this.Holes)
            {
                if (hole.IsForAnImage && hole is ProductInputFFHole && hole.Input != null && hole.Input.ProductInputImage != null)
                {
                    SimpleCTSWriter.Image image = null;
                    if (SimpleCTSWriter.Image.SupportMetaDataForRotationAngleBorderAndShadow)
                    {
                        if (hole.EnableBorders && SimpleCTSWriter.Image.DefaultBorderStyleIsOuter)
                        {
                            image = new SimpleCTSWriter.Image(hole.ImageNonNormalizedRoi.XLoc, hole.ImageNonNormalizedRoi.YLoc,
                                                              hole.ImageNonNormalizedRoi.Width, hole.ImageNonNormalizedRoi.Height);
                        }
                        else
                        {
                            image = new SimpleCTSWriter.Image(hole.ImageWithBorderNonNormalizedRoi.XLoc, hole.ImageWithBorderNonNormalizedRoi.YLoc,
                                                              hole.ImageWithBorderNonNormalizedRoi.Width, hole.ImageWithBorderNonNormalizedRoi.Height);
                        }
                    }
                    else
                    {
                        image = new SimpleCTSWriter.Image(hole.ImageWithShadowNonNormalizedRoi.XLoc, hole.ImageWithShadowNonNormalizedRoi.YLoc,
                                                          hole.ImageWithShadowNonNormalizedRoi.Width, hole.ImageWithShadowNonNormalizedRoi.Height);
                    }
                    image.RotationAngle = hole.RotationAngle;

                    image.Border = hole.EnableBorders;
                    image.Shadow = hole.EnableDropShadows;

                    if (hole.EnableBorders)
                    {
                        image.BorderColor0 = 0.0;
                        image.BorderColor1 = 0.0;
                        image.BorderColor2 = 0.0;
                    }

                    if (hole.EnableDropShadows)
                    {
                        image.ShadowOutsideROI = false;
                    }

                    image.AddToCTSFile(ctsFileForProductAfterCircleCrop);

                    // Determine if the region has any captions to be added and add Layers and Metadata as appropriate
                    ITextBoxRois[] rois = hole.CaptionsNonNormalizedRois;
                    for (int i = 0; i < rois.Length; ++i)
                    {
                        CTSProdPartHelper.CreateCTSLayersForATextBoxIfWarranted(i, hole, rois[i], ctsFileForProductAfterCircleCrop);
                    }
                }
                else if (hole.IsForATextBlock && hole is ProductInputFFHole && hole.Input.TextBoxes != null)
                {
                    // Add the text layer
                    foreach (var tb in hole.Input.TextBoxes)
                    {
                        CTSProdPartHelper.CreateCTSLayersForATextBoxIfWarranted(0, hole, hole.TextBlockNonNormalizedRois, ctsFileForProductAfterCircleCrop);
                    }
                }
            }
            // Write out the CTSFile - all this also adds the file reference
            WriteCTSFile(ctsFileForProductAfterCircleCrop, CTSFileName);
        }

        protected override void SpecializedRemoveInput(IProductCompoundInput input)
        {
            // if it was a FF, remove the hole        
            // if it was a Text called "Text" clear the value, may have to traverse from the end of the list up because the regions dont match except for the default text hole which is always 0
            // if it was a Image called "Image" remove it, may have to traverse from the end of the list up because the regions dont match except for the default text hole which is always 0
            List<IProductInputHole> holesToRemove = new List<IProductInputHole>();
            for (int i = 0; i < Holes.Count; ++i)
            {
                if (object.ReferenceEquals(Holes[i].Input, input))
                {
                    //This is a free form hole. 
                    //The safe region needs to know to remove the input from its input list
                    //We need to set the input to null and the hole needs to be removed from the hole list
                    if (Holes[i] is ProductInputFFHole)
                    {
                        RemoveFromSafeRegion(input);
                        holesToRemove.Add(Holes[i]);
                    }
                    else if (Holes[i].IsForAnImage)
                    {
                        (InternalHole(i)).Input = null;
                    }
                    else if (input.TextBoxes.Count > 0 && input.TextBoxes[0] != null)
                    {
                        input.TextBoxes[0].Text = "";
                    }
                }
            }

            Holes.RemoveAll(x => holesToRemove.Contains(x));
        }

        protected void RemoveFromSafeRegion(IProductCompoundInput input)
        {
            string safeRegionFound = SafeRegionContainingInput(input);

            if (safeRegionFound != null)
            {
                this.SafeRegions[safeRegionFound].RemoveInput(input);
            }
        }

        protected override void CleanupTempFiles()
        {

            base.CleanupTempFiles();

            if (HasWritableDesignBackground && !String.IsNullOrEmpty(mGeneratedWritableDesignImagePath))
            {
                if (File.Exists(mGeneratedWritableDesignImagePath))
                {
                    FileHelper.DeleteFile(mGeneratedWritableDesignImagePath, Log);
                }
            }
        }
        #endregion

        public IGreetingCard MyCard
        {
            get
            {
                return (IGreetingCard)MySpecialtyProduct;
            }
        }
        public string Language { get; private set; }

        public IBackground BackgroundOverride { get; set; }

        public Color? BackgroundUserTint { get; set; }

        // includes sample text
        public System.Drawing.Image GetPreviewImageWithSampleText(uint maxWidth, uint maxHeight, bool prepSources = false, string postProductEditExclusions = null)
        {
            return GetPreviewImageWithSampleText_internal(maxWidth, maxHeight, null, prepSources, postProductEditExclusions);
        }

        // Does the same as GetPreviewImage but temporarily includes a user-supplied hole and sample text
        public System.Drawing.Image GetPreviewImageWithHoleAndSampleText(uint maxWidth, uint maxHeight, int inputHoleIndex, bool prepSources = false)
        {
            return GetPreviewImageWithSampleText_internal(maxWidth, maxHeight, inputHoleIndex, prepSources, null);
        }

        private System.Drawing.Image GetPreviewImageWithSampleText_internal(uint maxWidth, uint maxHeight, int? inputHoleIndex, bool prepSources, string postProductEditExclusions)
        {
            System.Drawing.Image result = null;

            // Find all of the empty text holes and fill them in with sample text
            List<ITextBox> listOfEditableTextBoxes = new List<ITextBox>();
            foreach (var hole in this.Holes)
            {
                if (hole.IsForATextBlock)
                {
                    ITextBox textBox = hole.Input.TextBoxes.Count > 0 ? hole.Input.TextBoxes[0] : null;
                    if (textBox != null && textBox.Text.IsNullOrEmpty() && textBox.SuggestedTextIsSampleTextOnly)
                    {
                        textBox.Text = textBox.SuggestedText;
                        listOfEditableTextBoxes.Add(textBox);
                    }
                }
            }

            // Do the preview generation
            if (inputHoleIndex.HasValue)
                result = GetPreviewImageWithHole(maxWidth, maxHeight, inputHoleIndex.Value, prepSources);
            else
                result = GetPreviewImage(maxWidth, maxHeight, prepSources, postProductEditExclusions);

            // Update the editable textboxes back to their original values
            foreach (var textBox in listOfEditableTextBoxes)
            {
                textBox.Text = "";
            }

            return result;
        }

        public void RecreateGlyph(string designId, string submitterId)
        {
          RecreateGlyph(designId, null, submitterId);
        }

        public void RecreateGlyph(string designId, string[] languageStrings, string submitterId)
        {
            // Find out if this is design or content
            bool bDesign = !String.IsNullOrEmpty(designId);

            // Call the content service to obtain the candidate storage location for the generated glyph image file and other configuration values
            // that we need from configuration (t0)
            bool overwriteExisting;
            uint glyphWidth;
            uint glyphHeight;
            Language[] convertedLanguages = null;

            try
            {
                if (bDesign)
                {
                    overwriteExisting = Cfg.GetBool(@"ContentService\GlyphConfiguration\Designs", "overwriteExisting");
                    glyphWidth = uint.Parse(Cfg.GetString(@"ContentService\GlyphConfiguration\Designs", "width"));
                    glyphHeight = uint.Parse(Cfg.GetString(@"ContentService\GlyphConfiguration\Designs", "height"));
                }
                else
                {
                    overwriteExisting = Cfg.GetBool(@"ContentService\GlyphConfiguration\Cards", "overwriteExisting");
                    glyphWidth = uint.Parse(Cfg.GetString(@"ContentService\GlyphConfiguration\Cards", "width"));
                    glyphHeight = uint.Parse(Cfg.GetString(@"ContentService\GlyphConfiguration\Cards", "height"));
                }

                // Find out from our configuration what kind of cards support glyphs for languages.
                // Right now, we may have Design, SocialStationery and CardSets.
                string[] languageSupportedClasses = Cfg.GetString(@"ContentService\SupportedGlyphLanguages", "SupportedClasses").Split(new char[] { ',' });

                // If our card class doesn't exist in .SupportedClasses, set languageStrings to null because we don't need to generate glyphs for languages.
                if (!languageSupportedClasses.Contains(MyCard.CardContent.Class))
                {
                    languageStrings = null;
                }

                // Convert the requested Language strings into the Language enum for consumption
                else
                {
                    // If languageStrings == null, we don't have any language list to generate with, but need to create card glyphs for all of the languages we currently support.
                    if (languageStrings == null)
                    {
                        // Set up the Language[] object representing all of the languages we currently support
                        languageStrings = Cfg.GetSubKeyNames(@"ContentService\SupportedGlyphLanguages");
                        convertedLanguages = new Language[languageStrings.Length];
                        for (int i = 0; i < languageStrings.Length; ++i)
                        {
                            string lcn = Cfg.GetString(@"ContentService\SupportedGlyphLanguages\" + languageStrings[i], "lcn");

                            if (lcn == null)
                            {
                                throw new Exception("The language key \"" + languageStrings[i] + "\" is missing config information in ContentService.xml");
                            }

                            convertedLanguages[i] = (Language)Enum.Parse(typeof(Language), lcn, true);
                        }
                    }

                    // Otherwise, we need to convert the languages passed in
                    else
                    {
                        // This is the options the app may want to use to figure out which languages we support
                        // ENV > LANGUAGE_SET: "Languages"
                        // ENV > SUPPORTED_LANGUAGE: "CV\SupportedLanguages" (exclude 999)
                        // ENV > DESIGN_CONTENT_LANGUAGE: "ContentService\SupportedGlyphLanguages" (exclude 999?)
                        // ENV > LANGUAGES: "LanguageDefaults\ConvertibleLanguageCode"
                        convertedLanguages = new Language[languageStrings.Length];
                        for (int i = 0; i < languageStrings.Length; ++i)
                        {
                            try
                            {
                                convertedLanguages[i] = (Language)Enum.Parse(typeof(Language), languageStrings[i], true);
                            }
                            catch
                            {
                                string lang = Cfg.GetString(@"LanguageDefaults\ConvertibleLanguageCode", languageStrings[i]);
                                if (lang == null)
                                {
                                    throw new Exception("Invalid language \"" + languageStrings[i] + "\" was passed into RecreateGlyphs");
                                }

                                convertedLanguages[i] = (Language)Enum.Parse(typeof(Language), lang, true);
                            }
                        }
                    }

                    // Remove dummy languages ("Unset" and "Multilingual")
                    int dummyLanguageIndex = Array.FindIndex(convertedLanguages, x => x == ContentLanguage.ALL || x == ContentLanguage.unknown);
                    if (dummyLanguageIndex > -1)
                    {
                        languageStrings = languageStrings.Where((s, idx) => convertedLanguages[idx] != ContentLanguage.ALL && convertedLanguages[idx] != ContentLanguage.unknown).ToArray();
                        List<Language> convertedLanguageList = convertedLanguages.ToList();
                        convertedLanguageList.RemoveAll(x => x == ContentLanguage.ALL || x == ContentLanguage.unknown);
                        convertedLanguages = convertedLanguageList.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Error trying to the configuration info needed to generate glyphs for: {0}", ex);
                throw ex;
            }

            // Determine if we need to re-create glyphs for all of the languages
            bool generateGlyphsForLanguages = (languageStrings != null && languageStrings.Length > 0);

            // (t1) (Optional) call the content service which will get all candidate storage folders and generate glyph file names for the specified language combos for design(s)
            // Obtain the ICardContent for the language we're currently using
            ICardContent card_UnspecificLanguage = null;
            List<object[]> listOfLanguageSpecificCards = null;

            ContentServiceClient.ContentServiceClient client = null;
            try
            {
                // Create the client and add the submitterId
                client = new ContentServiceClient.ContentServiceClient();
                client.ContentSubmitter = submitterId;

                // Obtain the non-localized ICardContent
                card_UnspecificLanguage = client.GetContentInfo(submitterId, ContentLanguage.ALL, MyCard.CardContent.Id, MyCard.CardContent.Usage) as ICardContent;
                
                // Obtain the path that we'll save our non-localized ICardContent glyph to
                card_UnspecificLanguage.GlyphURL = client.GetContentLocalPath(submitterId, ContentLanguage.ALL,
                    (bDesign ? designId : MyCard.CardContent.Id));
                
                // Only obtain the language-specific cards we are going to create glyphs for
                if (generateGlyphsForLanguages)
                {
                    // Check to see if we have already saved these languages so that we don't try to process them twice
                    #region Find previously created glyphs for specified languages. If the languages specified are supported, we don't need to re-process the content.

                    // Try and find previously generated content, so we don't retrieve the same content twice
                    ContentInfo designer_savedContentInfo = null;
                    bool nonloc_ciSupportsAll = card_UnspecificLanguage.SupportedLanguages != null && card_UnspecificLanguage.SupportedLanguages.Length > 0 && card_UnspecificLanguage.SupportedLanguages.Contains(ContentLanguage.ALL.ToString(), true);
                    if (bDesign)
                    {
                        designer_savedContentInfo = client.GetContentInfo(submitterId, ContentLanguage.unknown, designId);
                        nonloc_ciSupportsAll = designer_savedContentInfo.SupportedLanguages != null && designer_savedContentInfo.SupportedLanguages.Length > 0 && designer_savedContentInfo.SupportedLanguages.Contains(ContentLanguage.ALL.ToString(), true);
                    }
                    #endregion

                    // (t1.5) (Optional) call the content service which sets the following conditions in this order:
                    // - If the language we are creating glyphs for does not exist in the language-specific cardContent.SupportedLanguages, we check to see if
                    //   there is a culture-specific language that does if the language string we are passed in is a two-letter culture code contained in the
                    //    culture-specific language, e.g. "en" would match "en-GBP"

                    listOfLanguageSpecificCards = new List<object[]>();
                    for (int i = 0; i < languageStrings.Length; ++i)
                    {
                        Predicate<string> languageMatch = (x => x.StartsWith(languageStrings[i]));

                        Language language = convertedLanguages[i];
                        ICardContent cardContent_LanguageSpecific = client.GetContentInfo(submitterId, language, MyCard.CardContent.Id, MyCard.CardContent.Usage) as ICardContent;

                        // If there are supported languages to check, only generate our language-specific CardContent if it doesn't support all or 
                        // if this language is not contained in the design's supported languages or the card's supported languages
                        if (!nonloc_ciSupportsAll)
                        {
                            string[] supported_language_list = bDesign ? designer_savedContentInfo.SupportedLanguages : cardContent_LanguageSpecific.SupportedLanguages;
                            if (supported_language_list == null || supported_language_list.Length == 0)
                            {
                                continue;
                            }

                            if (!supported_language_list.Contains(language.ToString(), true))
                            {
                                // Try and match to a different culture, as described above
                                int matchingLanguageIndex;
                                if ((matchingLanguageIndex = Array.FindIndex(supported_language_list, languageMatch)) > -1)
                                {
                                    string otherLanguageForCultrure = supported_language_list[matchingLanguageIndex];
                                    Language otherLanguageEnum = (Language)Enum.Parse(typeof(Language), otherLanguageForCultrure);

                                    // Create the language-specific card content object
                                    cardContent_LanguageSpecific = client.GetContentInfo(submitterId, otherLanguageEnum, MyCard.CardContent.Id, MyCard.CardContent.Usage) as ICardContent;
                                    convertedLanguages[i] = otherLanguageEnum;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }

                        // (t2) call the Content service which will generate and return the repository where we need to store the glyph image file for the specified
                        // language combo(s) for design and/or content.
                        cardContent_LanguageSpecific.GlyphURL = client.GetContentLocalPath(submitterId, language,
                            (bDesign ? designId : MyCard.CardContent.Id));

                        // Create our object array to store our CardContent and corresponding language string and add it to our list
                        object[] ciAndLang = new object[] { cardContent_LanguageSpecific, language.ToString() };
                        listOfLanguageSpecificCards.Add(ciAndLang);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Error gathering Card Content for all of the languages for generating glyphs in: {0}", ex);
                throw ex;
            }
            finally
            {
                if (client != null)
                {
                    try
                    {
                        client.Close();
                    }
                    catch
                    { }
                }
            }

            // Create card instance which has all of the card content inputs and card actions
            IGreetingCardFace face_UnspecificLanguage = null;
            List<IGreetingCardFace> listOfFacesForDesignLanguages = new List<IGreetingCardFace>();
            try
            {
                // Create the non-Language card objects
                GreetingCard myCard = null;
                bool bPid = !String.IsNullOrEmpty(MyCard.ProductIdentifier);

                if (bPid)
                {
                    string pid = MyCard.ProductIdentifier;
                    myCard = new GreetingCard(card_UnspecificLanguage, pid, null, null);
                }
                else
                {
                    myCard = new GreetingCard(card_UnspecificLanguage, null, null, null);
                }
                face_UnspecificLanguage = myCard.GetFace(Index);

                // Create the Language-specific card objects
                if (generateGlyphsForLanguages)
                {
                    for (int i = 0; i < listOfLanguageSpecificCards.Count; ++i)
                    {
                        GreetingCard myCardForLanguage = null;

                        object[] obj = listOfLanguageSpecificCards[i];
                        ICardContent c = (ICardContent)obj[0];
                        string lang = (string)obj[1];

                        if (bPid)
                        {
                            string pid = MyCard.ProductIdentifier;
                            myCardForLanguage = new GreetingCard(c, pid, lang, null);
                        }
                        else
                        {
                            myCardForLanguage = new GreetingCard(c, null, lang, null);
                        }
                        listOfFacesForDesignLanguages.Add(myCardForLanguage.GetFace(Index));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Error creating the greeting cards: {0}", ex);
                throw ex;
            }

            // Add all of the inputs to add all of the input userdata for the card's CTS configs
            for (int i = 0; i < Holes.Count; ++i)
            {
                IProductInputHole h = Holes[i];

                if (h.IsForAnImage)
                {
                    face_UnspecificLanguage.AddInput(h.Input, i);

                    foreach (IGreetingCardFace faceForD in listOfFacesForDesignLanguages)
                    {
                        faceForD.AddInput(h.Input, i);
                    }
                }
                else if (h.IsForATextBlock)
                {
                    ITextBoxCollection textBoxes = face_UnspecificLanguage.Holes[i].Input.TextBoxes;
                    if (textBoxes != null)
                    {
                        foreach (ITextBox textBox in textBoxes)
                        {
                            textBox.Text = " ";
                        }
                    }
                }
            }

            // Add our unspecified language face so that we generate one as well
            listOfFacesForDesignLanguages.Add(face_UnspecificLanguage);

            // (t3) generates the necessary glyphs (location and names are configurable via Xpedite.config) (Could involve invoking RP-CED API so we can generate and save the card glyphs)
            // Generate a card glyph for every single card face in our list
            foreach (IGreetingCardFace cardFace in listOfFacesForDesignLanguages)
            {
                try
                {
                    // Obtain the file folder path
                    string resultPath = cardFace.MyCard.CardContent.GlyphURL;
                    resultPath = resultPath.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar);

                    // Generate the image preview by calling the preview functionality
                    System.Drawing.Image previewImage = null;
                    try
                    {
                        previewImage = cardFace.GetPreviewImage(glyphWidth, glyphHeight, null);
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("Error generating image preview for \"{0}\": {1}", StorageName, ex.Message);
                        throw ex;
                    }

                    // Make sure our image preview isn't null before continuing
                    if (previewImage == null)
                    {
                        Log.LogErr("Image preview is null for \"{0}\"", StorageName);
                        throw new Exception("Image preview is null");
                    }

                    // Save our image preview to the glyph asset file path and the detected extension if
                    // the file doesn't exist or we're overwriting existing glyphs
                    try
                    {
                        // Check the extension so we know what format to save our image as
                        string extension = resultPath.Substring(resultPath.LastIndexOf('.') + 1);

                        // Backup our existing files if we don't allow overwriting
                        if (File.Exists(resultPath) && !overwriteExisting)
                        {
                            string temp_result_path = resultPath.Substring(0, resultPath.LastIndexOf('.'));
                            temp_result_path += "_backup";

                            string new_filename = temp_result_path + "." + extension;
                            int uniqueIndex = 1;
                            while (File.Exists(new_filename))
                            {
                                new_filename = temp_result_path + uniqueIndex + "." + extension;
                                uniqueIndex++;
                            }

                            // Move our file out of the way so that we can create a new one
                            File.Move(resultPath, new_filename);
                        }

                        // Save our card glyph preview so that a service client can access it later
                        extension = extension.ToLower();
                        switch (extension)
                        {
                            case "jpg":
                                previewImage.Save(resultPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                                break;
                            case "png":
                                previewImage.Save(resultPath, System.Drawing.Imaging.ImageFormat.Png);
                                break;
                            case "tiff":
                                previewImage.Save(resultPath, System.Drawing.Imaging.ImageFormat.Tiff);
                                break;
                            case "bmp":
                                previewImage.Save(resultPath, System.Drawing.Imaging.ImageFormat.Bmp);
                                break;
                            default:
                                Log.LogErr("Unknown extension for " + MyCard.CardContent.Id + " extension " + extension + ":" + resultPath);
                                previewImage.Save(resultPath);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("Error trying to process card in language {0} at file \"{1}\": {2}", MyCard.CardContent.Language, resultPath, ex.Message);
                        throw ex;
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("Error trying to save glyphs for \"{0}\": {1}", MyCard.CardContent.Id, ex.Message);
                    throw ex;
                }
            }
        }

        public override String StorageName
        {
            get
            {
                return "GreetingCardFace";
            }
        }

        // Serialize
        public override void OnSaving(IObjectStore store, IObjectRecord record)
        {
            base.OnSaving(store, record);
            if (this.mSafeRegions != null)
            {
                foreach (string key in this.mSafeRegions.Keys)
                {
                    ((IPersistentObject)this.mSafeRegions[key]).OnSaving(store, record);
                }
            }
        }

        public override void OnSaved(IObjectStore store, IObjectRecord record)
        {
            base.OnSaved(store, record);
            if (this.mSafeRegions != null)
            {
                foreach (string key in this.mSafeRegions.Keys)
                {
                    ((IPersistentObject)this.mSafeRegions[key]).OnSaved(store, record);
                }
            }
            this.Dirty = false;
        }

        //deserialize
        public override void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            base.OnLoaded(store, record);
            if (this.mSafeRegions != null)
            {
                foreach (string key in this.mSafeRegions.Keys)
                {
                    ((IPersistentObject)this.mSafeRegions[key]).OnLoaded(store, record);
                }
            }
            this.Dirty = false;
        }

        public override bool CanAcceptInput(int? regionIndex = null)
        {
            if (regionIndex.HasValue)
                return regionIndex >= 0 && regionIndex < this.MaxNumInputs;

            return true;
        }

        public override string[] DoNotDeleteList
        {
            get
            {
                string[] result;
                if (null == this.CustomerAssetFileName)
                {
                    result = new string[0];
                }
                else if (null == this.CustomerAssetWritableDesignFileName)
                {
                    result = new string[] { this.CustomerAssetFileName };
                }
                else
                {
                    result = new string[] { this.CustomerAssetFileName, this.CustomerAssetWritableDesignFileName };
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a greeting card face part's "default" TextBox info.
        /// </summary>
        /// <returns>the "default" TextBox</returns>
        public override ITextBox GetDefaultTextBox()
        {
            ITextBox result = null;

            if (this.NumTextHoles - this.NumWritableDesignTextHoles > 0)
            {
                result = base.GetDefaultTextBox();
            }
            else if (this.MyCard.NumberOfParts > 2)
            {
                // We don't have any regular text holes -- let's see if any of our other faces have a normal text hole do this via GetDefautTextBox
                for (int i = 0; i < this.MyCard.NumberOfParts - 1; i++) // -1 to ignore the product part
                {
                    if (((IGreetingCardFace)this.MyCard.GetFace(i)).NumTextHoles - ((IGreetingCardFace)this.MyCard.GetFace(i)).NumWritableDesignTextHoles > 0)
                    {
                        result = ((IGreetingCardFace)this.MyCard.GetFace(i)).GetDefaultTextBox();
                        // default font color comes from configuration
                        result.TextColor = this.GetColorFromConfig(@"GreetingCardSettings\DefaultTextBoxRP\TextColor", result.TextColor.Value.R, result.TextColor.Value.G, result.TextColor.Value.B);
                        break;
                    }
                }
            }

            if (result == null)
            {
                // We still don't have anything? This would result from a configuration bug, but do something sane as a fallback
                result = this.SpecializedCreateDefaultTextBox();
            }

            ((TextBoxRP)result).SetDefaultSuggestedText();
            result.Text = result.SuggestedText;
            return result;
        }

        /// <summary>
        /// This is a card-specific method used by GetDefaultTextBox to create the intended TextBox instance.
        /// Subclasses may override this method to instantiate the appropriate subclass of ITextBox.
        /// </summary>
        /// <returns>a new ITextBox instance</returns>
        protected override ITextBox SpecializedCreateDefaultTextBox()
        {
            ITextBox result = base.SpecializedCreateDefaultTextBox();
            result.TypeOfTextBox = TextBoxType.Default;
            result.Language = this.Language;
            result.FontPointSize = null;
            result.FontName = Cfg.GetString(@"GreetingCardSettings\DefaultTextBoxRP", "FontName", result.FontName);
            result.FontPointSizeMin = (float)Cfg.GetDouble(@"GreetingCardSettings\DefaultTextBoxRP", "FontPointSizeMin", result.FontPointSizeMin.Value);
            result.FontPointSizeMax = (float)Cfg.GetDouble(@"GreetingCardSettings\DefaultTextBoxRP", "FontPointSizeMax", result.FontPointSizeMax.Value);
            result.FontStyleBold = Cfg.GetBool(@"GreetingCardSettings\DefaultTextBoxRP", "FontStyleBold", result.FontStyleBold.Value);
            result.FontStyleItalic = Cfg.GetBool(@"GreetingCardSettings\DefaultTextBoxRP", "FontStyleItalic", result.FontStyleItalic.Value);
            result.FontStyleUnderscore = Cfg.GetBool(@"GreetingCardSettings\DefaultTextBoxRP", "FontStyleUnderscore", result.FontStyleUnderscore.Value);
            result.FontStyleStrikeThrough = Cfg.GetBool(@"GreetingCardSettings\DefaultTextBoxRP", "FontStyleStrikeThrough", result.FontStyleStrikeThrough.Value);
            result.VerticalAlignment = (TextBoxTextVerticalAlignment)Enum.Parse(typeof(TextBoxTextVerticalAlignment), Cfg.GetString(@"GreetingCardSettings\DefaultTextBoxRP", "VerticalAlignment", result.VerticalAlignment.Value.ToString()), true);
            result.HorizontalAlignment = (TextBoxTextHorizontalAlignment)Enum.Parse(typeof(TextBoxTextHorizontalAlignment), Cfg.GetString(@"GreetingCardSettings\DefaultTextBoxRP", "HorizontalAlignment", result.HorizontalAlignment.Value.ToString()), true);
            result.Justification = (TextBoxTextJustification)Enum.Parse(typeof(TextBoxTextJustification), Cfg.GetString(@"GreetingCardSettings\DefaultTextBoxRP", "Justification", result.Justification.Value.ToString()), true);
            result.TextColor = this.GetColorFromConfig(@"GreetingCardSettings\DefaultTextBoxRP\TextColor", result.TextColor.Value.R, result.TextColor.Value.G, result.TextColor.Value.B);
            result.TextOpacity = Cfg.GetDouble(@"GreetingCardSettings\DefaultTextBoxRP", "TextOpacity", result.TextOpacity.Value);
            return result;
        }

        private Color GetColorFromConfig(string key, int defaultR, int defaultG, int defaultB)
        {
            int r = Cfg.GetInt(key, "Red", defaultR);
            int g = Cfg.GetInt(key, "Green", defaultG);
            int b = Cfg.GetInt(key, "Blue", defaultB);
            return Color.FromArgb(r, g, b);
        }

        //Safe Region Code
        private Dictionary<string, ISafeRegion> mSafeRegions;

        public Dictionary<string, ISafeRegion> SafeRegions
        {
            get
            {
                if (this.mSafeRegions != null)
                {
                    return this.mSafeRegions;
                }

                // Try to make sure the SafeRegions pass through this flow and cache the values gotten from SafeRegion MetaDatum Values. Otherwise, we will
                // encounter the clone entry failure later. We need to keep in mind which part of flows cache these values inside the GAFC object.
                try
                {
                    // Values found in the CTS file take priority; missing values fall back to the product properties.
                    // Hard restriction property which is true is the default value of safe regions.
                    Roi[] roiRegions = null;
                    Roi suggestedInputRois = null;
                    Roi suggestedTextRois = null;
                    bool[] bIsRestrictions = null;
                    int[] numOfInputAllowed = null;
                    var cts = this.OriginalCTSFileInMemory == null ? null : this.OriginalCTSFileInMemory.Canvas[0];
                    // If the SafeRegions attribute in Canvas has false, we don't need to do further parsing because we don't plan to support Safe Region.
                    string safeRegionSupported = null;
                    if (cts != null && cts.Items != null )
                    {
                        safeRegionSupported = this.GetMetaDatumStr(cts.Items, SAFEREGIONS_ALLOWED);
                        if (!string.IsNullOrEmpty(safeRegionSupported) && safeRegionSupported.Equals("false", StringComparison.CurrentCultureIgnoreCase))
                        {
                            this.mSafeRegions = new Dictionary<string, ISafeRegion>();
                            this.Dirty = true;
                            return this.mSafeRegions;
                        };
                    }


                    string roiRegionsString = cts == null || cts.Items == null ? null :
                        this.GetMetaDatumStr(cts.Items, SAFEREGIONS_ROI);
                    string hardRestrictionString = cts == null || cts.Items == null ? null :
                        this.GetMetaDatumStr(cts.Items, SAFEREGIONS_HARDRESTRICTION);
                    string numOfInputAllowedString = cts == null || cts.Items == null ? null :
                        this.GetMetaDatumStr(cts.Items, SAFEREGIONS_NUMOFINPUTALLOWED);
                    string SuggestedInputRoi = cts == null || cts.Items == null ? null :
                        this.GetMetaDatumStr(cts.Items, SAFEREGIONS_SUGGESTEDINPUTROI);
                    string SuggestedTextRoi = cts == null || cts.Items == null ? null :
                        this.GetMetaDatumStr(cts.Items, SAFEREGIONS_SUGGESTEDTEXTBLOCKROI);


                    RpBOOrderHelper boHelper = new RpBOOrderHelper();

                    if (string.IsNullOrEmpty(roiRegionsString))
                    {
                        roiRegionsString = boHelper.GetProductProperty(this.ProductIdentifier, null,
                            this.GetSafeRegionProductPropertyName(SAFEREGIONS_ROI), true);
                    }

                    if (string.IsNullOrEmpty(roiRegionsString))
                    {
                        this.mSafeRegions = new Dictionary<string, ISafeRegion>();
                        this.Dirty = true;
                        return this.mSafeRegions;
                    }

                    roiRegions = ParseRegionsROI(roiRegionsString);

                    if (string.IsNullOrEmpty(hardRestrictionString))
                    {
                        hardRestrictionString = boHelper.GetProductProperty(this.ProductIdentifier, null,
                            this.GetSafeRegionProductPropertyName(SAFEREGIONS_HARDRESTRICTION), true);
                    }

                    bIsRestrictions = ParseRegionsHardRestriction(hardRestrictionString);

                    if (string.IsNullOrEmpty(numOfInputAllowedString))
                    {
                        numOfInputAllowedString = boHelper.GetProductProperty(this.ProductIdentifier, null,
                            this.GetSafeRegionProductPropertyName(SAFEREGIONS_NUMOFINPUTALLOWED), true);
                    }

                    numOfInputAllowed = ParseRegionsNumOfInputAllowed(numOfInputAllowedString);

                    // Get suggested crop regions.
                    if (string.IsNullOrEmpty(SuggestedInputRoi))
                    {
                        SuggestedInputRoi = boHelper.GetProductProperty(this.ProductIdentifier, null,
                            this.GetSafeRegionProductPropertyName("SafeRegions_" + SAFEREGIONS_SUGGESTEDINPUTROI), true);
                    }

                    var rois = ParseRegionsROI(SuggestedInputRoi);

                    if (rois != null && rois.Length > 0)
                    {
                        suggestedInputRois = rois[0];
                    }

                    // Get suggested text regions.
                    if (string.IsNullOrEmpty(SuggestedTextRoi))
                    {
                        SuggestedTextRoi = boHelper.GetProductProperty(this.ProductIdentifier, null,
                            this.GetSafeRegionProductPropertyName("SafeRegions_" + SAFEREGIONS_SUGGESTEDTEXTBLOCKROI), true);
                    }

                    rois = ParseRegionsROI(SuggestedTextRoi);

                    if (rois != null && rois.Length > 0)
                    {
                        suggestedTextRois = rois[0];
                    }

                    this.mSafeRegions = new Dictionary<string, ISafeRegion>();
                    for (int i = 0; i < roiRegions.Length; i++)
                    {
                        SafeRegion sr = new SafeRegion(i.ToString(), roiRegions[i],
                            numOfInputAllowed == null || numOfInputAllowed.Length <= i ? 0 : numOfInputAllowed[i],
                            bIsRestrictions == null || bIsRestrictions.Length <= i ? true : bIsRestrictions[i],
                            suggestedInputRois, suggestedTextRois);
                        this.mSafeRegions[sr.ID] = sr;
                    }
                    this.Dirty = true;
                }
                catch (Exception ex)
                {
                    this.Log.LogErr("GreetingCardFace - Exception caught initializing SafeRegions: {0}", ex.ToString());
                }

                return this.mSafeRegions;
            }
        }
        public int AddFreeFormInput(string safeRegionID, IProductCompoundInput input, bool bSafeRegionOwnsIt)
        {
            return AddFreeFormInput(safeRegionID, input, null, bSafeRegionOwnsIt);
        }

        public int AddFreeFormInput(string safeRegionID, IProductCompoundInput input, Roi inputRoiRelativeToSafeRegion, bool bSafeRegionOwnsIt)
        {
            int holeIndex = -1;

            // Parameter checking
            if (safeRegionID == null)
            {
                throw new ArgumentNullException("SafeRegionID was null");
            }

            ISafeRegion sr = this.GetSafeRegion(safeRegionID);
            if (sr == null)
            {
                throw new ArgumentException("Do not have a SafeRegion with ID=" + safeRegionID, "SafeRegionID");
            }

            // OK, we know they want to add a free form input to region SafeRegionID
            // Ask if we can hold onto it/ask what the ROI should be, within SafeRegionID
            try
            {
                IHoleDescriptor hd = sr.AddInput(input, inputRoiRelativeToSafeRegion, bSafeRegionOwnsIt);
                if (hd != null)
                {
                    // OK, They accepted it, but what ROI did they specify?
                    hd.InputNonNormalizedRoi.XLoc += sr.ROI.XLoc;
                    hd.InputNonNormalizedRoi.YLoc += sr.ROI.YLoc;

                    holeIndex = this.AddFFHole(hd);
                }
            }
            catch (Exception ex)
            {
                this.Log.LogErr("AddFreeformInput failed with exception => " + ex.ToString());

                throw ex;
            }

            return holeIndex;
        }

        public bool CanAddSafeRegionInput
        {
            get { return this.MaxNumSafeRegionInputs - this.NumSafeRegionInputs > 0; }
        }

        public ISafeRegion GetSafeRegion(string safeRegionID)
        {
            if (this.SafeRegions == null || !this.SafeRegions.ContainsKey(safeRegionID))
            {
                return null;
            }

            return this.SafeRegions[safeRegionID];
        }

        public int MaxNumSafeRegionInputs
        {
            get
            {
                int maxSafeRegionInputs = 0;

                if (this.SafeRegions != null)
                {
                    foreach (var sr in this.SafeRegions.Values)
                    {
                        maxSafeRegionInputs += sr.NumOfInputAllowed;
                    }
                }

                return maxSafeRegionInputs;
            }
        }


        public int NumberOfSafeRegions
        {
            get
            {
                if (this.SafeRegions == null)
                {
                    return 0;
                }

                return this.SafeRegions.Count;
            }
        }

        public string[] SafeRegionIDs
        {
            get
            {
                if (this.SafeRegions == null || this.SafeRegions.Count == 0)
                {
                    return null;
                }

                string[] safeRegionIDs = new string[this.SafeRegions.Count];
                this.SafeRegions.Keys.CopyTo(safeRegionIDs, 0);

                return safeRegionIDs;
            }
        }
        public int NumSafeRegionInputs
        {
            get
            {
                int numInputs = 0;

                if (this.SafeRegions != null)
                {
                    foreach (var sr in this.SafeRegions.Values)
                    {
                        numInputs += sr.NumOwnedInputs;
                    }
                }

                return numInputs;
            }
        }



        public string SafeRegionContainingHole(int holeIndex)
        {
            if ((holeIndex < 0) || holeIndex >= this.Holes.Count)
            {
                throw new ArgumentOutOfRangeException("holeIndex");
            }

            return SafeRegionContainingInput(this.Holes[holeIndex].Input);
        }

        public string SafeRegionContainingInput(IProductCompoundInput input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            string safeRegionFound = null;

            foreach (string key in this.SafeRegions.Keys)
            {
                if (this.SafeRegions[key].OwnsInput(input))
                {
                    safeRegionFound = key;
                    break;
                }
            }

            return safeRegionFound;
        }

        private string GetSafeRegionProductPropertyName(string propertyName)
        {
            string result = propertyName;

            if (this.IsLandscape)
            {
                result += "_LANDSCAPE";
            }
            else
            {
                result += "_PORTRAIT";
            }

            if (!string.IsNullOrEmpty(this.mCardFaceDescription))
            {
                result = result + "_" + this.mCardFaceDescription;
            }

            return result;
        }

        private string GetMetaDatumStr<T>(T[] metaDatums, string tag)
        {
            if (metaDatums == null)
            {
                return null;
            }

            foreach (T t in metaDatums)
            {
                MetaDatum md = t as MetaDatum;
                if (md != null && tag == md.Tag)
                {
                    return md.Datum;
                }
            }

            return null;
        }

        // roiRegionsString is a semicolon-separated list of each region ROI
        // each region ROI is composed of comma-separated key=vlaue pairs x y w h
        // example:
        // x=0.07,y=0.04,w=0.61,h=0.55;x=0.07,y=0.04,w=0.88,h=0.28;
        private Roi[] ParseRegionsROI(string roiRegionsString, bool bNormalized = false)
        {
            if (string.IsNullOrEmpty(roiRegionsString))
            {
                return null;
            }

            var regionsAsStringArray = roiRegionsString.Split(GreetingCardFace.semicolon, System.StringSplitOptions.RemoveEmptyEntries);
            if (regionsAsStringArray.Length == 0)
            {
                throw new Exception(string.Format(
                    "Invalid SafeRegion MetaDatum \"{0}\". Format should be x=value,y=value,w=value,h=value;x=value,y=value,w=value,h=value;...",
                    roiRegionsString));
            }

            Roi[] regions = new Roi[regionsAsStringArray.Length];
            for (int i = 0; i != regionsAsStringArray.Length; ++i)
            {
                var components = regionsAsStringArray[i].Split(GreetingCardFace.comma, StringSplitOptions.RemoveEmptyEntries);

                if (components.Length != 4)
                {
                    throw new Exception(string.Format(
                        "Invalid SafeRegion MetaDatum \"{0}\". Format should be x=value,y=value,w=value,h=value;x=value,y=value,w=value,h=value;...",
                        roiRegionsString));
                }

                Double x = ParseRoiValue(components[0], "x");
                Double y = ParseRoiValue(components[1], "y");
                Double w = ParseRoiValue(components[2], "w");
                Double h = ParseRoiValue(components[3], "h");

                regions[i] = new Roi(x, y, w, h);
            }

            return regions;
        }

        private Double ParseRoiValue(string val, string lhs)
        {
            val = val.Trim();

            string[] keyValue = val.Split(new char[] { '=' });
            if (keyValue.Length != 2 || keyValue[0] != lhs)
            {
                throw new Exception(string.Format(
                    "Failed to parse \"{0}\" (expected a string of the form \"{1}=value\")",
                    val, lhs));
            }

            Double parsed = Double.Parse(keyValue[1]);
            if (parsed < 0.0)
            {
                throw new Exception(string.Format(
                    "Failed to parse \"{0}\" (value must be greater than or equal to 0.0)", val));
            }

            return parsed;
        }

        // regionsRestrictionString is a semicolon-separated list of hard restrictions for each SafeRegion
        // if SafeRegions in Roi break up as 4,3,2 element. SafeRegion restriction has to have 3 element
        // separated by semicolon.
        // example:
        // true;false;1
        // if the restrictions are omitted or formatted incorrectly then for safety default to a hard restriction
        private bool[] ParseRegionsHardRestriction(string regionsRestrictionString)
        {
            if (string.IsNullOrEmpty(regionsRestrictionString))
            {
                return null;
            }

            var regionsAsStringArray = regionsRestrictionString.Split(GreetingCardFace.semicolon, System.StringSplitOptions.RemoveEmptyEntries);
            if (regionsAsStringArray.Length == 0)
            {
                return null;
            }

            // this needs to have the proper number of entries that match the rois, it can however be LESS than the number of rois
            bool[] bIsHardRestriction = new bool[regionsAsStringArray.Length];

            for (int i = 0; i != regionsAsStringArray.Length; ++i)
            {
                string val = regionsAsStringArray[i];

                if (!string.IsNullOrEmpty(val))
                {
                    val = val.Trim();
                }

                // if they left the result blank, or its not 0 or 1,   lets make it a hard restrict (default to being safe)
                bIsHardRestriction[i] = ((string.IsNullOrEmpty(val)) || (string.Compare(val, "1") == 0) || (string.Compare(val, "true", true) == 0)) ? true : false;
            }

            return bIsHardRestriction;
        }

        // regionsNumOfInputString is a semicolon-separated list of maximum number of allowed input for each SafeRegion
        // example:
        // 1;2; ; ;
        // if the number of maximun allowed inputs is omitted then it is considered as 0 by default
        private int[] ParseRegionsNumOfInputAllowed(string regionsNumOfInputString)
        {
            if (string.IsNullOrEmpty(regionsNumOfInputString))
            {
                return null;
            }

            var regionsAsStringArray = regionsNumOfInputString.Split(GreetingCardFace.semicolon, System.StringSplitOptions.RemoveEmptyEntries);
            if (regionsAsStringArray.Length == 0)
            {
                return null;
            }

            int[] numOfInputAllowed = new int[regionsAsStringArray.Length];

            for (int i = 0; i != regionsAsStringArray.Length; ++i)
            {
                string val = regionsAsStringArray[i];

                if (!string.IsNullOrEmpty(val))
                {
                    val = val.Trim();
                    numOfInputAllowed[i] = val.Length == 0 ? 0 : Convert.ToInt32(val);
                }
                else
                {
                    numOfInputAllowed[i] = 0;
                }
            }

            return numOfInputAllowed;
        }
        //Called when we add free form inputs to SafeRegions to add them to the Holes array.
        //Once they are in the array we can do nearly everything the same as for the predefined holes.  
        private int AddFFHole(IHoleDescriptor hd)
        {
            ProductInputFFHole h = new ProductInputFFHole(hd, Width, Height);
            h.EnableDropShadows = this.EnableDropShadows;
            h.EnableBorders = this.EnableBorders;

            if (h.IsForATextBlock || this.Holes.Count == 0 || this.Holes.Count(x => x is ProductInputFFHole) == 0)
            {
                this.Holes.Add(h);
            }
            else if (this.Holes.Count(x => (x is ProductInputFFHole) && x.IsForATextBlock) == 0)
            {
                this.Holes.Add(h);
            }
            else
            {
                IProductInputHole lastFFHole = this.Holes.First(x => (x is ProductInputFFHole) && x.IsForATextBlock == true);
                int lastFFIndex = this.Holes.IndexOf(lastFFHole);

                this.Holes.Insert(lastFFIndex, h);
            }

            this.CreateHoles();

            return this.Holes.IndexOf(h);
        }


    }//class

}//Velneto.RetailPlatform.GreetingCard
