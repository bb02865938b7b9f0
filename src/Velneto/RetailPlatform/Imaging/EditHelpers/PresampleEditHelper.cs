/*
 * Holds a target output width and height in pixels for a prefiltered resample transform named
 * "Presample", and keeps them in step with that transform while an edit is open. BeginEdit
 * snapshots the values and binds to the transform from the list; WriteNamedIntParameter and
 * SetParameter update the fields and any bound operation; EndEdit(false) restores the snapshot,
 * and every EndEdit drops the references. LoadFromChain reads the values back from an image chain,
 * IdentifyTransforms writes them into a transform list, and ConvertToROXObject emits them as a ROX
 * edit cycle. A static helper uses limits loaded once from config to decide whether an input image
 * must be shrunk first, and to what size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using ITransform = Velneto.RetailPlatform.Imaging.Transforms.ITransform;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ProductDefinitions;

using IMXIMAGECHAINHOLDERLib;                               //for IImxImgChain2
using IMXRESSELECTOPERATIONCTRLLib;                         //for IImxTransform2, IImxPrefilteredResampleOperation
using IMXPREFILTEREDRESAMPLEOPERATIONCTRLLib;

using ROX;  //for Rox.Order

using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>
	/// Only the output width and height (plus base state) serialize; the revert snapshots and
	/// transform references are NonSerialized, so a deserialized helper holds no transform until
	/// GetTransformsForEditing binds one.
	/// </summary>
	[Serializable]
	[CLSCompliant(false)]
    public class PresampleEditHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
	{
        /// <summary>
        /// Current target width; set by WriteNamedIntParameter and LoadFromChain, restored by
        /// EndEdit(false) and copied by Clone.
        /// </summary>
        private int mOutputPixelWidthVal = 0;
        private int mOutputPixelHeightVal = 0;

        /// <summary>
        /// Snapshot taken in BeginEdit; EndEdit(false) restores from it and EditValuesChanged
        /// compares against it.
        /// </summary>
        [NonSerialized] private int mOutputPixelWidthRevertVal = 0;
        [NonSerialized] private int mOutputPixelHeightRevertVal = 0;

        /// <summary>
        /// Reference obtained from the transform list; DiscardTransformReferences calls Release on
        /// it.
        /// </summary>
        [NonSerialized] private ITransform mPresampleXform = null;

        /// <summary>
        /// The Xform of mPresampleXform cast to the resample operation; it is cleared but not
        /// released separately.
        /// </summary>
        [NonSerialized] private IImxPrefilteredResampleOperation mPrefilterResampleOp = null;
        /// <summary>
        /// Source size cap in pixels (config megapixels × 1,048,576); 0 means no cap. Static, so
        /// shared by every instance.
        /// </summary>
        private static int mMaxSourceSizeInPixels = 0;
        /// <summary>
        /// Maps output-area thresholds to maximum input ROI areas, both in pixels, kept in
        /// ascending key order; null when config has no entries.
        /// </summary>
        private static SortedList<int, int> mMaxImageOutputToMaxInputROIMap = null;

        /// <summary>
        /// LoadConfig rethrows on failure, so a bad config makes type initialization fail with
        /// TypeInitializationException and the type cannot be used.
        /// </summary>
        static PresampleEditHelper()
        {
            LoadConfig();
        }

        public PresampleEditHelper() 
            : this(EditNames.PresampleName)
        {
        }

        /// <summary>
        /// Name used to look up the transform in transform lists and in the image chain.
        /// </summary>
        private string mXformName = "Presample";

        public PresampleEditHelper(string editName)
            : base(editName)
        {
        }

        public override void BeginEdit(object transformList)
        {
            // The snapshot is taken before binding, so a later EndEdit(false) can restore the
            // values the edit started with.
            mOutputPixelWidthRevertVal = mOutputPixelWidthVal;
            mOutputPixelHeightRevertVal = mOutputPixelHeightVal;

            // A null argument casts to null and leaves the helper unbound; any other object that
            // is not an ITransformList throws InvalidCastException.
            GetTransformsForEditing((ITransformList)transformList);

            base.BeginEdit(transformList);            
        }
        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);

            // On rollback each dimension is restored only if it changed, and pushed back into the
            // bound operation; a failed push is swallowed so the other dimension and the reference
            // discard still run.
            if (false == bCommit)
            {
                if (mOutputPixelWidthVal != mOutputPixelWidthRevertVal)
                {
                    mOutputPixelWidthVal = mOutputPixelWidthRevertVal;

                    try
                    {
                        if (null != mPrefilterResampleOp)
                        {
                            mPrefilterResampleOp.ImageWidth = mOutputPixelWidthVal;
                        }
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                    }
                }
                if (mOutputPixelHeightVal != mOutputPixelHeightRevertVal)
                {
                    mOutputPixelHeightVal = mOutputPixelHeightRevertVal;

                    try
                    {
                        if (null != mPrefilterResampleOp)
                        {
                            mPrefilterResampleOp.ImageHeight = mOutputPixelHeightVal;
                        }
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                    }
                }
            }//~if bCommit==false

            // References are dropped on commit and rollback alike, so after EndEdit the helper no
            // longer touches the transform until it is bound again.
            DiscardTransformReferences();
        }

        public override void DiscardTransformReferences()
        {
            if (null != mPrefilterResampleOp)
            {
                mPrefilterResampleOp = null;
            }
            if (null != mPresampleXform)
            {
                ITransform tempXform = mPresampleXform;
                // The field is cleared before Release is called, so even if Release throws the
                // helper holds no stale reference.
                mPresampleXform = null;
                tempXform.Release();
            }
        }

        public override void GetTransformsForEditing(ITransformList transformList)
        {
            // Releasing earlier references first keeps a re-bind from holding the previous
            // transform.
            DiscardTransformReferences();//release references...

            if (null != transformList)
            {
                mPresampleXform = transformList[mXformName];//Presample transform
                if (null != mPresampleXform)
                {
                    // Throws InvalidCastException if the named transform's Xform is not a
                    // prefiltered resample operation.
                    mPrefilterResampleOp = (IMXPREFILTEREDRESAMPLEOPERATIONCTRLLib.IImxPrefilteredResampleOperation)mPresampleXform.Xform;
                }
            }
        }

        /// <summary>
        /// Always false outside an edit. During an edit, changing width from 0 to 640 makes it
        /// true; setting it back to 0 makes it false again.
        /// </summary>
        public override bool EditValuesChanged
        {
            get 
            {
                if (!AreModifying)
                {
                    return false;
                }

                return ((mOutputPixelWidthVal != mOutputPixelWidthRevertVal) ||
                    (mOutputPixelHeightVal != mOutputPixelHeightRevertVal) ||
                    false);
            }
        }

        public override string GetSummary(int indentCount)
        {
            string leadingSpaces = "";
            if (indentCount > 0)
            {
                // The format "{0,N}" pads an empty string to width N, so indentCount 4 gives
                // "{0,4}" and four spaces.
                leadingSpaces = string.Format("{0," + indentCount + "}", "");
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(leadingSpaces);
            builder.Append("PresampleHelper\n");

            builder.Append(base.GetSummary(indentCount + 4));

            leadingSpaces += "    ";

            builder.Append("\n");
            builder.Append(leadingSpaces + "OutputPixelWidthVal = " + mOutputPixelWidthVal + "\n");
            builder.Append(leadingSpaces + "OutputPixelHeightVal = " + mOutputPixelHeightVal);

            // Snapshots and transform state are appended only while modifying; the width and
            // height shown for the operation are read live from it.
            if (this.AreModifying)
            {
                builder.Append("\n");
                builder.Append(leadingSpaces + "OutputPixelWidthRevertVal = " + mOutputPixelWidthRevertVal + "\n");
                builder.Append(leadingSpaces + "OutputPixelHeightRevertVal = " + mOutputPixelHeightRevertVal + "\n");
                builder.Append(leadingSpaces + "PresampleXform = ");
                if (null != mPresampleXform)
                {
                    builder.Append("{...}");
                }
                else
                {
                    builder.Append("null");
                }
                builder.Append("\n");
                builder.Append(leadingSpaces + "PrefilterResampleOp = ");
                if (null != mPrefilterResampleOp)
                {
                    builder.Append("\n");
                    builder.Append(leadingSpaces + "{");
                    string leadingSpaces2 = leadingSpaces + "    ";
                    builder.Append("\n");
                    builder.Append(leadingSpaces2 + "Image Width = " +
                                    mPrefilterResampleOp.ImageWidth);
                    builder.Append("\n");
                    builder.Append(leadingSpaces2 + "Image Height = " +
                                    mPrefilterResampleOp.ImageHeight);
                    builder.Append("\n");
                    builder.Append(leadingSpaces + "}");
                }
                else
                {
                    builder.Append("null");
                }
            }

            return builder.ToString();
        }

        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (AreModifying)
            {
                // The value is checked before the name, so a negative value with an unknown name
                // throws ArgumentOutOfRangeException; zero is accepted.
                if (0 > parmValue)
                {
                    throw new ArgumentOutOfRangeException("parmValue", parmValue, "must be greater than or equal to zero");
                }

                if (ParameterNames.ImageOutputPixelWidth == parmName)
                {
                    // The field changes even when no operation is bound; IdentifyTransforms later
                    // pushes it into a transform list.
                    mOutputPixelWidthVal = parmValue;
                    if (null != mPrefilterResampleOp)
                    {
                        mPrefilterResampleOp.ImageWidth = mOutputPixelWidthVal;
                    }
                }
                else if (ParameterNames.ImageOutputPixelHeight == parmName)
                {
                    mOutputPixelHeightVal = parmValue;
                    if (null != mPrefilterResampleOp)
                    {
                        mPrefilterResampleOp.ImageHeight = mOutputPixelHeightVal;
                    }
                }
                else
                {
                    throw new System.ArgumentException("The parameter name is invalid.", parmName);
                }
            }
            else
            {
                throw new System.InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
            }
        }
        public override int ReadNamedIntParameter(string parmName)
        {
            // Reads need no open modification, unlike writes.
            if (ParameterNames.ImageOutputPixelWidth == parmName)
            {
                return mOutputPixelWidthVal;
            }
            else if (ParameterNames.ImageOutputPixelHeight == parmName)
            {
                return mOutputPixelHeightVal;
            }
            else
            {
                throw new System.ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        public override EditParameterDescription[] Parameters
        {
            get
            {
                // A new array is built on each get, describing the two integer parameters this
                // helper accepts.
                return (new EditParameterDescription[]
                {    
                    new EditParameterDescription(ParameterNames.ImageOutputPixelWidth, typeof(int), false),
                    new EditParameterDescription(ParameterNames.ImageOutputPixelHeight, typeof(int), false)
                });
            }
        }

        public override void IdentifyTransforms(ITransformList xformList, 
            Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes,
            string editExclusions)
        {
            // Skipped when CSV.Contains finds this edit's Name in editExclusions.
            if (CSV.Contains(editExclusions, Name))
                return;

            ITransform imgChainXform = null;
            try
            {
                // The reference from the indexer is released in the finally block whether the cast
                // or the property sets succeed or throw.
                imgChainXform = xformList[mXformName];//actually, the presample transform

                IImxPrefilteredResampleOperation prefilterResampleOp =
                    (IImxPrefilteredResampleOperation)imgChainXform.Xform;

                prefilterResampleOp.ImageWidth = mOutputPixelWidthVal;
                prefilterResampleOp.ImageHeight = mOutputPixelHeightVal;
            }
            finally
            {
                if (null != imgChainXform)
                {
                    imgChainXform.Release();
                    imgChainXform = null;
                }
            }
        }

        /// <summary>
        /// Does nothing; the values reach the transform through IdentifyTransforms instead.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, 
            Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes,
            string editExclusions)
        {
        }

        public override object Clone()
        {
            // Only base members and the current width and height are copied; revert snapshots and
            // transform references are not, so the clone holds no transform.
            PresampleEditHelper clone = new PresampleEditHelper();
    
            CloneBaseMembers(clone);

            clone.mOutputPixelWidthVal = mOutputPixelWidthVal;
            clone.mOutputPixelHeightVal = mOutputPixelHeightVal;

            return clone;
        }

        public bool LoadFromChain(IImxImgChain2 imageChainHolder, IImageSource src, object order, object busObj, object editOpsOnImageCollection)
        {            
            // When the chain has no transform by this name the method returns false and leaves the
            // fields unchanged.
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform foundTransform = FindTransform(imageChainHolder, mXformName);
            if (null == foundTransform) 
                return false;

            // Throws InvalidCastException if the found transform is not a prefiltered resample
            // operation.
            IImxPrefilteredResampleOperation prefilterResampleOp = (IImxPrefilteredResampleOperation)foundTransform;

            mOutputPixelWidthVal = (int)prefilterResampleOp.ImageWidth;
            mOutputPixelHeightVal = (int)prefilterResampleOp.ImageHeight;

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

            return true;
        }

        /// <summary>
        /// Adds this operation to the ROX order.
        /// </summary>
        /// <param name="order">ROX order to add this operation to.</param>
        /// <param name="relatedObj"></param>
        /// <param name="sessionData"></param>
        /// <param name="check">Reference to the current ICheckConversionCancellation. In principle, a shopping cart may be converted multiple times by multiple printers. If the object being converted is in another thread in the middle of the conversion when ConvertToROX is called again, this reference will be used to check if it is safe to continue. This checker may NOT be the same checker which is used by that object while it is in the utility chain.</param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, 
            ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            
            ROX.EditCycle rox_EditCycle = new ROX.EditCycle();
            
            //*** set member vars

            UpdateEditCycleWithUserAppliedSetting(rox_EditCycle);
            // The cycle is committed, not renderable, and carries this helper's Name as its single
            // name.
            rox_EditCycle.Commit = true;
            rox_EditCycle.Renderable = false;
            rox_EditCycle.Name = new string[1];
            rox_EditCycle.Name[0] = this.Name;

            // The array size must match the ops filled below: two when InChain, three otherwise.
            int numExtraOps = 2;//for output pixel width and height
            if (!InChain)
            {
                ++numExtraOps;//For commit comfirm
            }
            rox_EditCycle.Op = new ROX.EditOp[numExtraOps];
            int opIndex = 0;
            //edit cycle's Op[0] (n/a for Size)  
            rox_EditCycle.Op[opIndex] = new ROX.EditOp();                        
            rox_EditCycle.Op[opIndex].Name = ParameterNames.ImageOutputPixelWidth;
            rox_EditCycle.Op[opIndex++].Value = mOutputPixelWidthVal.ToString();
            //edit cycle's Op[1] (n/a for Size)
            rox_EditCycle.Op[opIndex] = new ROX.EditOp();            
            rox_EditCycle.Op[opIndex].Name = ParameterNames.ImageOutputPixelHeight;
            rox_EditCycle.Op[opIndex++].Value = mOutputPixelHeightVal.ToString();      
            
            if (!InChain)
            {
                //edit cycle's Op[2]
                rox_EditCycle.Op[opIndex] = new ROX.EditOp();
                // The commit op sets only its Type; it has no Name or Value.
                rox_EditCycle.Op[opIndex].Type = ROX.EditOpType.commit;
            }

            return rox_EditCycle;
        }

        public override void SetParameter(string paramName, string paramValue)
        {
            if ((ParameterNames.ImageOutputPixelWidth == paramName) ||
                (ParameterNames.ImageOutputPixelHeight == paramName))
            {
                // int.Parse throws FormatException for text like "abc" and OverflowException for
                // "99999999999"; WriteNamedIntParameter then applies the modifying and
                // non-negative checks.
                WriteNamedIntParameter(paramName, int.Parse(paramValue));
            }
            else
            {
                throw new Exception("Unrecognized param name \"" + paramName + "\" passed to PresampleEditHelper.SetParameter");
            }
            return;
        }
        public static bool PresampleIsNeeded(double inputROINormalizedWidth, double inputROINormalizedHeight,
            int inputImageWidth, int inputImageHeight, int outputImageWidthNoPad, int outputImageHeightNoPad,
            out int newInputImageWidth, out int newInputImageHeight)
        {
            // Outputs start at the input size, so every early return reports the unchanged size.
            newInputImageWidth = inputImageWidth;
            newInputImageHeight = inputImageHeight;

            // With neither a cap nor a map configured, no presample is ever requested.
            if (mMaxSourceSizeInPixels == 0 && mMaxImageOutputToMaxInputROIMap == null)
            {
                return false;
            }
            int areaOut = outputImageWidthNoPad * outputImageHeightNoPad;
            int inputROIPixelCount = (int)Math.Round(inputImageWidth * inputROINormalizedWidth) * (int)Math.Round(inputImageHeight * inputROINormalizedHeight);
            double arGuess = Math.Round(inputImageWidth * inputROINormalizedWidth) / Math.Round(inputImageHeight * inputROINormalizedHeight);
            // With no map, or no threshold above the output area, the limit equals the ROI count
            // itself, so the shrink branch below is skipped.
            int maxAllowedROIPixelCount = FindMaxAllowedAreaROI(areaOut, inputROIPixelCount);
            HoleFillerCalculator holeFillerCalc = null;
            int damageHeight;
            int damageWidth;
            if (inputROIPixelCount > maxAllowedROIPixelCount)
            {
                holeFillerCalc = new HoleFillerCalculator();
                // Example: limit 8,388,608 and a 6000×4000 full ROI (arGuess 1.5) give
                // damageHeight round(√12,582,912)=3547 and damageWidth round(8,388,608/3547)=2365,
                // which are passed to the calculator to derive the new input size.
                damageHeight = (int)Math.Round(Math.Sqrt(maxAllowedROIPixelCount * arGuess));
                damageWidth = (int)Math.Round((double)maxAllowedROIPixelCount / (double)damageHeight);
                holeFillerCalc.SetImageSize(inputImageWidth, inputImageHeight);
                holeFillerCalc.SetRegionOfInterest(0, 0, inputROINormalizedWidth, inputROINormalizedHeight);
                holeFillerCalc.SetHoleSize(damageHeight, damageWidth);
                holeFillerCalc.Calculate_OutputSize(true, false, out newInputImageWidth, out newInputImageHeight);
            }

            int newInputImagePixelCount = newInputImageWidth * newInputImageHeight;
            // The result here reports a change by comparing widths only.
            if (mMaxSourceSizeInPixels == 0 || newInputImagePixelCount <= mMaxSourceSizeInPixels)
            {
                return (newInputImageWidth != inputImageWidth);
            }
            // Over the cap, the size is rescaled to the cap keeping the aspect ratio: cap
            // 2,097,152 and 4000×3000 give width round(√(2,097,152×1.3333))=1672 and height
            // round(2,097,152/1672)=1254.
            arGuess = (double)newInputImageWidth / newInputImageHeight;
            damageHeight = newInputImageWidth = (int)Math.Round(Math.Sqrt(mMaxSourceSizeInPixels * arGuess));
            newInputImageHeight = (int)Math.Round((double)mMaxSourceSizeInPixels / damageHeight);
            return true;
        }//~PresampleIsNeeded

        private static void LoadConfig()
        {
            string configRoot = "PresampleEdit";
            // 1024 × 1024 = 1,048,576, so a config value of 2.5 becomes 2,621,440 pixels.
            int bytesPerMegaPixel = 1024 * 1024;
            try
            {
                double tempDouble = Config.Cfg.GetDouble(configRoot, "MaxSourceSizeInMPixels", 0d); 
                mMaxSourceSizeInPixels = (int)(tempDouble * bytesPerMegaPixel);
                // Each value name under this subkey is a megapixel threshold and its string value
                // the matching maximum ROI in megapixels.
                configRoot += "\\MaxImageOutputToMaxInputROIMap";
                string[] keyValueNames = Config.Cfg.GetValueNames(configRoot);
                if (keyValueNames != null && keyValueNames.Length > 0)
                {
                    mMaxImageOutputToMaxInputROIMap = new SortedList<int, int>(keyValueNames.Length);
                    double tempKey;
                    int tempKeyInt;
                    double tempVal;
                    int tempValInt;
                    foreach (string keyStr in keyValueNames)
                    {
                        tempKey = double.Parse(keyStr);
                        tempKeyInt = (int)(tempKey * bytesPerMegaPixel);
                        tempVal = double.Parse(Config.Cfg.GetString(configRoot, keyStr));
                        tempValInt = (int)(tempVal * bytesPerMegaPixel);
                        // Two names that convert to the same pixel count, such as "1" and "1.0",
                        // make Add throw, which the catch below handles.
                        mMaxImageOutputToMaxInputROIMap.Add(tempKeyInt, tempValInt);
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure resets both limits, disabling presampling, and rethrows with
                // configRoot as it stood, which may already include the subkey.
                mMaxSourceSizeInPixels = 0;
                mMaxImageOutputToMaxInputROIMap = null;
                throw new Exception("Error caught while reading config data from \"" + configRoot + "\" : ", e);
            }
            return;
        }//~LoadConfig

        /// <summary>
        /// Walks keys in ascending order and returns the value of the first key strictly above
        /// areaOut. With keys 1,048,576 and 4,194,304, an area of 2,000,000 matches the second key;
        /// an area of exactly 4,194,304 matches none and gets the default.
        /// </summary>
        private static int FindMaxAllowedAreaROI(int areaOut, int defaultMaxAreaROI)
        {
            if (mMaxImageOutputToMaxInputROIMap != null)
            {
                foreach (KeyValuePair<int, int> pair in mMaxImageOutputToMaxInputROIMap)
                {
                    if (areaOut < pair.Key) 
                    {
                        return pair.Value;
                    }
                }
            }
            return defaultMaxAreaROI;
        }
    }//~class PresampleEditHelper
}//~namespace
