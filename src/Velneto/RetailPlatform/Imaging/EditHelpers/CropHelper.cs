/*
 * Manages a user crop edit: a normalized region of interest plus a print-full-image flag, loaded
 * at construction from a shared "CropConfig" configuration along with zoom and move amounts.
 * BeginEdit snapshots the region and flag and fetches the image-aggregation transform from the
 * transform list, parameter writes change the live values and push the region to that transform,
 * and EndEdit either keeps the changes or restores the snapshot before dropping the transform
 * references. The region is validated so that it lies inside the unit square. The helper can also
 * rebuild its state from an image chain and business row (LoadFromChain), and can export itself as
 * an edit cycle of name/value operations (ConvertToROXObject).
 */
using System;
using System.Text;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;

using NSROI = Velneto.RetailPlatform.Imaging.Common.Roi;


using ROX;


namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Do not allow thumbnail resolution when this is user applied
    /// </summary>
    
    [Serializable]
    [System.CLSCompliant(false)]
    public class CropHelper : BaseUserEditHelper, IImageEditHelper3,
                                IDoNotAllowThumbnailRes,
                                ISetParameter
    {
        /// <summary>
        /// Shared by every CropHelper instance and created lazily on first access, so the
        /// configuration is read from "CropConfig" only once per process.
        /// </summary>
        private static EditConfigHelper mConfigData = null;
        private EditConfigHelper ConfigData { 
            get {
                if (mConfigData == null)
                    mConfigData = new EditConfigHelper("CropConfig");
                return mConfigData;
            }
        }


        /// <summary>
        /// Parameter keys taken from ParameterNames. They serve both as configuration lookup keys
        /// in ConstructMe and as names compared by string value in the
        /// ReadNamed/WriteNamed/SetParameter methods.
        /// </summary>
        public static readonly string parmCropMoveAmount    = ParameterNames.CropMoveAmount;
        public static readonly string parmCropRegion        = ParameterNames.CropRegion;
        public static readonly string parmMaxZoomCropRatio  = ParameterNames.MaxZoomCropRatio;
        public static readonly string parmMinZoomAmount     = ParameterNames.MinZoomAmount;
        public static readonly string parmMinZoomCropRatio  = ParameterNames.MinZoomCropRatio;
        public static readonly string parmZoomInAmount      = ParameterNames.ZoomInAmount;
        public static readonly string parmZoomOutAmount     = ParameterNames.ZoomOutAmount;
        public static readonly string parmPrintFullImage    = ParameterNames.PrintFullImage;
        public static readonly string parmRoiHeight         = ParameterNames.RoiHeight;
        public static readonly string parmRoiWidth          = ParameterNames.RoiWidth;
        public static readonly string parmRoiXLoc           = ParameterNames.RoiXLoc;
        public static readonly string parmRoiYLoc           = ParameterNames.RoiYLoc;

        /// <summary>
        /// The default constructor uses the edit name "ICE_CROP". Like the named constructor, it
        /// loads configuration, so it throws if any required value is missing or the default region
        /// is out of range.
        /// </summary>
        public CropHelper() : base("ICE_CROP") 
        {
            ConstructMe();
        }
        
        public CropHelper(string editName) : base(editName)
        {
            ConstructMe();
        }

        /// <summary>
        /// Reads the four default region values first and validates them as a group. It then reads
        /// the six zoom and move amounts; any missing key throws. Values are parsed with the
        /// invariant culture, so "0.25" parses the same on every machine locale.
        /// </summary>
        private void ConstructMe() {
            string val = null;

            val = ConfigData.FindByParmName(parmRoiXLoc);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find ROI data");
            mROI.XLoc = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            val = ConfigData.FindByParmName(parmRoiYLoc);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find ROI data");
            mROI.YLoc = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            val = ConfigData.FindByParmName(parmRoiWidth);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find ROI data");
            mROI.Width = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            val = ConfigData.FindByParmName(parmRoiHeight);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find ROI data");
            mROI.Height = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            // The region must lie inside the unit square: its origin is in [0,1), its size is
            // positive, and its far edges are at most 1. For example, XLoc 0.25 with Width 0.75
            // gives 1.0 and passes, but Width 0.8 gives 1.05 and throws.
            if (mROI.XLoc < 0.0 || mROI.XLoc >= 1.0 ||
                mROI.YLoc < 0.0 || mROI.YLoc >= 1.0 ||
                mROI.Width <= 0.0 || mROI.Height <= 0.0 ||
                mROI.XLoc + mROI.Width > 1.0 || mROI.YLoc + mROI.Height > 1.0)
                throw new Exception("Default region of interest read from CropConfig.xml is invalid");

            // These six amounts are only stored here. They are read back through
            // ReadNamedDoubleParameter, copied by Clone and listed by GetSummary.
            val = ConfigData.FindByParmName(parmMinZoomAmount);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find Zoom Percent data");
            mMinZoomSize = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            val = ConfigData.FindByParmName(parmZoomInAmount);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find Zoom Percent data");
            mZoomInAmt = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            val = ConfigData.FindByParmName(parmZoomOutAmount);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find Zoom Percent data");
            mZoomOutAmt = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            val = ConfigData.FindByParmName(parmCropMoveAmount);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find Zoom Percent data");
            mCropMoveAmt = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            val = ConfigData.FindByParmName(parmMaxZoomCropRatio);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find Crop Ratio data");
            mMaxZoomRatio = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);

            val = ConfigData.FindByParmName(parmMinZoomCropRatio);
            if (val == null)
                throw new Exception("Invalid configuration data: can't find Crop Ratio data");
            mMinZoomRatio = Convert.ToDouble(val, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Key of the image-aggregation transform, looked up both in transform lists and in image
        /// chains.
        /// </summary>
        static string mXformName = "DEF_UserImageAgg";

        /// <summary>
        /// Snapshot taken by BeginEdit for rollback and change detection. Field initializers do not
        /// run on deserialization, so this [NonSerialized] field arrives null afterwards; BeginEdit
        /// checks for that.
        /// </summary>
        [NonSerialized]
        private NSROI mROIRevert = new NSROI();
        /// <summary>
        /// Live crop region, in fractions of the image (0..1). It is the only region state that is
        /// serialized.
        /// </summary>
        private NSROI mROI = new NSROI();

        /// <summary>
        /// Held only between GetTransformsForEditing and DiscardTransformReferences. mCropOp is the
        /// same transform viewed through its aggregation interface.
        /// </summary>
        [NonSerialized]
        private ITransform mCropXform;
        [NonSerialized]
        private IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg mCropOp;

        /// <summary>
        /// Print-full-image flag. mRevertPrintFullImage is its edit-cycle snapshot.
        /// </summary>
        private bool mPrintFullImage;
        [NonSerialized] 
        private bool mRevertPrintFullImage;

        private double mZoomInAmt;
        private double mZoomOutAmt;
        private double mCropMoveAmt;
        private double mMinZoomSize;
        private double mMaxZoomRatio;
        private double mMinZoomRatio;

        /// <summary>
        /// The snapshot must be taken before any parameter write in the cycle, since EndEdit
        /// compares against it and restores from it. Transforms are fetched before base.BeginEdit
        /// runs.
        /// </summary>
        public override void BeginEdit(object transformList)
        {
            if (mROIRevert == null)
                mROIRevert = new Common.Roi();
            mROIRevert.XLoc = mROI.XLoc;
            mROIRevert.YLoc = mROI.YLoc;
            mROIRevert.Width = mROI.Width;
            mROIRevert.Height = mROI.Height;
            mRevertPrintFullImage = mPrintFullImage;

            GetTransformsForEditing((ITransformList)transformList);

            base.BeginEdit(transformList);
        }

        /// <summary>
        /// Keep the order here: the user-applied flag is adjusted before base.EndEdit sees it. The
        /// rollback uses the snapshot and mCropOp, so it must happen before the references are
        /// discarded.
        /// </summary>
        public override void EndEdit(bool bCommit)
        {
            // Suppose a committed cycle turned user-applied on (mRevertUserApplied was false) but
            // left the region and flag exactly equal to the snapshot. The flag is then cleared, so
            // an unchanged crop does not count as applied.
            if (bCommit && mUserApplied && !mRevertUserApplied
                && mROIRevert.XLoc == mROI.XLoc && mROIRevert.YLoc == mROI.YLoc
                && mROIRevert.Width == mROI.Width && mROIRevert.Height == mROI.Height
                && mRevertPrintFullImage == mPrintFullImage )
                mUserApplied = false;

            base.EndEdit(bCommit);

            // On cancel, the region and flag are restored from the snapshot. The restored region
            // is pushed back to the aggregation transform if one is still held, undoing any
            // earlier SetCrop.
            if (bCommit == false)
            {
                if (mROIRevert.XLoc != mROI.XLoc) mROI.XLoc = mROIRevert.XLoc; 
                if (mROIRevert.YLoc != mROI.YLoc) mROI.YLoc = mROIRevert.YLoc; 
                if (mROIRevert.Width != mROI.Width) mROI.Width = mROIRevert.Width; 
                if (mROIRevert.Height != mROI.Height) mROI.Height = mROIRevert.Height; 
                mPrintFullImage = mRevertPrintFullImage;
                if (mCropOp != null)
                    SetCrop(mCropOp);
            }

            DiscardTransformReferences();
        }

        /// <summary>
        /// The interface view is dropped without Release, and only the transform itself is
        /// released. The field is nulled before Release, so even if Release throws, the helper no
        /// longer holds the released object.
        /// </summary>
        public override void DiscardTransformReferences()
        {
            if (mCropOp != null)
                mCropOp = null;

            if (mCropXform != null)
            {
                ITransform tmp = mCropXform;
                mCropXform = null;
                tmp.Release();
            }
        }

        /// <summary>
        /// A null list leaves the current references untouched. Otherwise the old references are
        /// released first, so repeated calls do not hold two transforms. If the key is absent,
        /// mCropOp stays null, and later writes then only update mROI.
        /// </summary>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            if (transformList != null)
            {
                DiscardTransformReferences();

                mCropXform = transformList[mXformName];
                if (mCropXform != null)
                    mCropOp = (IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg)mCropXform.Xform;
            }
        }

        /// <summary>
        /// Outside an edit cycle this always reports false, because the snapshot is only meaningful
        /// between BeginEdit and EndEdit. Comparisons use exact floating-point equality.
        /// </summary>
        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                    return false;

                if (mROIRevert.XLoc != mROI.XLoc) return true;
                if (mROIRevert.YLoc != mROI.YLoc) return true;
                if (mROIRevert.Width != mROI.Width) return true;
                if (mROIRevert.Height != mROI.Height) return true;
                if (mRevertPrintFullImage != mPrintFullImage) return true;

                return false;
            }
        }


        /// <summary>
        /// The format "{0,N}" right-aligns an empty string in N characters, so indentCount 4 yields
        /// four spaces. Nested lines get four more spaces, and the base summary is given
        /// indentCount + 4.
        /// </summary>
        public override string GetSummary(int indentCount)
        {
            string indentStr = "";
            if (indentCount > 0)
                indentStr = string.Format("{0," + indentCount.ToString() + "}", "");


            StringBuilder summary = new StringBuilder();

            summary.Append(indentStr);
            summary.Append("CropHelper\n");

            summary.Append(base.GetSummary(indentCount + 4));

            indentStr += "    ";

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("CropX = ");
            summary.Append(mROI.XLoc.ToString());
            
            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("CropY = ");
            summary.Append(mROI.YLoc.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("CropW = ");
            summary.Append(mROI.Width.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("CropH = ");
            summary.Append(mROI.Height.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("PrintFullImage = ");
            summary.Append(mPrintFullImage.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("ZoomInAmt = ");
            summary.Append(mZoomInAmt.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("ZoomOutAmt = ");
            summary.Append(mZoomOutAmt.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("CropMoveAmt = ");
            summary.Append(mCropMoveAmt.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("MinZoomSize = ");
            summary.Append(mMinZoomSize.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("MaxZoomRatio = ");
            summary.Append(mMaxZoomRatio.ToString());

            summary.Append("\n");
            summary.Append(indentStr);
            summary.Append("MinZoomRatio = ");
            summary.Append(mMinZoomRatio.ToString());

            // Snapshot values and the region currently set on the live transform are shown only
            // during an edit cycle, the only time they are held.
            if (AreModifying)
            {
                summary.Append("\n");
                summary.Append(indentStr);
                summary.Append("RevertCropX = ");
                summary.Append(mROIRevert.XLoc.ToString());

                summary.Append("\n");
                summary.Append(indentStr);
                summary.Append("RevertCropY = ");
                summary.Append(mROIRevert.YLoc.ToString());

                summary.Append("\n");
                summary.Append(indentStr);
                summary.Append("RevertCropW = ");
                summary.Append(mROIRevert.Width.ToString());

                summary.Append("\n");
                summary.Append(indentStr);
                summary.Append("RevertCropH = ");
                summary.Append(mROIRevert.Height.ToString());

                summary.Append("\n");
                summary.Append(indentStr);
                summary.Append("RevertPrintFullImage = ");
                summary.Append(mRevertPrintFullImage.ToString());

                summary.Append("\n");
                summary.Append(indentStr);
                summary.Append("CropXform = ");
                if (mCropXform != null)
                    summary.Append("{...}");
                else
                    summary.Append("null");

                summary.Append("\n");
                summary.Append(indentStr);
                summary.Append("UserImageAgg = ");
                if (mCropOp != null)
                {
                    summary.Append("\n");
                    summary.Append(indentStr);
                    summary.Append("{");

                    string innerIndent = indentStr + "    ";

                    summary.Append("\n");
                    summary.Append(innerIndent);
                    summary.Append("RoiXLoc = ");
                    summary.Append(mCropOp.RoiXLoc.ToString());

                    summary.Append("\n");
                    summary.Append(innerIndent);
                    summary.Append("RoiYLoc = ");
                    summary.Append(mCropOp.RoiYLoc.ToString());

                    summary.Append("\n");
                    summary.Append(innerIndent);
                    summary.Append("RoiWidth = ");
                    summary.Append(mCropOp.RoiWidth.ToString());

                    summary.Append("\n");
                    summary.Append(innerIndent);
                    summary.Append("RoiHeight = ");
                    summary.Append(mCropOp.RoiHeight.ToString());

                    summary.Append("\n");
                    summary.Append(indentStr);
                    summary.Append("}");
                }
                else
                    summary.Append("null");
            }

            return summary.ToString();
        }

        #region IUserEditHelperWithParms Members

        /// <summary>
        /// Names are compared by string value. Only the six configuration amounts are served here;
        /// any other name, including the region and flag keys, throws ArgumentException with the
        /// name as its parameter name.
        /// </summary>
        public override double ReadNamedDoubleParameter(string parmName)
        {
            if (parmName == parmZoomInAmount)
                return mZoomInAmt;

            if (parmName == parmZoomOutAmount)
                return mZoomOutAmt;

            if (parmName == parmMinZoomAmount)
                return mMinZoomSize;

            if (parmName == parmCropMoveAmount)
                return mCropMoveAmt;

            if (parmName == parmMaxZoomCropRatio)
                return mMaxZoomRatio;

            if (parmName == parmMinZoomCropRatio)
                return mMinZoomRatio;

            throw new ArgumentException("The parameter name is invalid.", parmName);
        }

        /// <summary>
        /// Returns a new NSROI built from mROI rather than the field itself.
        /// </summary>
        public override NSROI ReadNamedRoiParameter(string parmName)
        {
            if (parmName == parmCropRegion)
            {
                NSROI roi = new NSROI(mROI);
                return roi;
            }

            throw new ArgumentException("The parameter name is invalid.", parmName);
        }

        /// <summary>
        /// Uses the same unit-square rule as ConstructMe. Invalid input is logged with its four
        /// values and then rejected. No edit cycle is required here, unlike
        /// WriteNamedBoolParameter.
        /// </summary>
        public override void WriteNamedRoiParameter(string parmName, NSROI parmValue)
        {
            if (parmName == parmCropRegion)
            {
                if (parmValue.XLoc < 0.0 || parmValue.XLoc >= 1.0 ||
                    parmValue.YLoc < 0.0 || parmValue.YLoc >= 1.0 ||
                    parmValue.Width <= 0.0 || parmValue.Height <= 0.0 ||
                    parmValue.XLoc + parmValue.Width > 1.0 ||
                    parmValue.YLoc + parmValue.Height > 1.0)
                {
                    StringBuilder sb = new StringBuilder("Region of interest passed " +
                        "to CropHelper.WriteNamedRoiParameter is invalid.");
                    sb.AppendFormat("  XLoc = {0} YLoc = {1} Width = {2} Height = {3}", 
                        parmValue.XLoc, parmValue.YLoc, parmValue.Width, parmValue.Height);
                    Velneto.RetailPlatform.BusinessObjects.Logger.LogError(sb.ToString());
                    throw new Exception("Region of interest passed " +
                        "to CropHelper.WriteNamedRoiParameter is invalid");
                }

                // Fields are assigned into the existing mROI object. The region is then applied
                // immediately to the aggregation transform, if one is held.
                mROI.XLoc = parmValue.XLoc;
                mROI.YLoc = parmValue.YLoc;
                mROI.Width = parmValue.Width;
                mROI.Height = parmValue.Height;

                if (mCropOp != null)
                    SetCrop(mCropOp);
            }
            else
            {
                throw new ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        /// <summary>
        /// Only the print-full-image key is recognized. A null name is rejected before comparison.
        /// </summary>
        public override bool ReadNamedBoolParameter(string parmName)
        {
            if (parmName == null)
                throw new ArgumentNullException("parmName", "Null parameter name passed " +
                    "to CropHelper.ReadNamedBoolParameter");

            if (parmName == parmPrintFullImage)
                return mPrintFullImage;

            throw new ArgumentException("Unrecognized parameter name \"" + 
                parmName + "\" passed to CropHelper.ReadNamedBoolParameter", "parmName");
        }

        /// <summary>
        /// Writes are allowed only between BeginEdit and EndEdit, so EndEdit can always restore the
        /// flag from the snapshot taken in BeginEdit.
        /// </summary>
        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            if (!AreModifying)
                throw new Exception("Cannot call CropHelper.WriteNamedBoolParameter " +
                    "when not in a BeginEdit/EndEdit edit cycle");

            if (parmName == null)
                throw new ArgumentNullException("parmName", "Null parameter name passed " +
                    "to CropHelper.WriteNamedBoolParameter");

            if (parmName == parmPrintFullImage) 
                mPrintFullImage = parmValue;
            else
                throw new ArgumentException("Unrecognized parameter name \"" + 
                    parmName + "\" passed to CropHelper.ReadNamedBoolParameter", "parmName");
        }
        #endregion

        #region IUserEditHelperWithParms interface methods
        public override EditParameterDescription[] Parameters
        {
            get
            {
                return new EditParameterDescription[] { 
                    new EditParameterDescription(parmCropMoveAmount, typeof(double), true),
                    new EditParameterDescription(parmCropRegion, typeof(NSROI), false), 
                    new EditParameterDescription(parmMaxZoomCropRatio, typeof(double), true),
                    new EditParameterDescription(parmMinZoomAmount, typeof(double), true),
                    new EditParameterDescription(parmMinZoomCropRatio, typeof(double), true),
                    new EditParameterDescription(parmZoomInAmount, typeof(double), true),
                    new EditParameterDescription(parmZoomOutAmount, typeof(double), true),
                    new EditParameterDescription(parmPrintFullImage, typeof(bool), false)
                };
            }
        }
        #endregion

        #region IImageEditHelper3 Members


        /// <summary>
        /// Returns without touching the list when editExclusions names this edit, as decided by
        /// CSV.Contains. Otherwise it applies the current region to the transform from the list and
        /// releases its own lookup in the finally block, whether or not SetCrop succeeded.
        /// </summary>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, Name))
                return;

            ITransform xform = null;
            try
            {
                xform = xformList[mXformName];
                IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg cropOp = (IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg)xform.Xform;
                if (cropOp != null)
                    SetCrop(cropOp);
            }
            finally
            {
                if (xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }
        }

        /// <summary>
        /// Intentionally a no-op: the crop is applied in IdentifyTransforms.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            return;
        }

        /// <summary>
        /// new CropHelper() reloads configuration, which is then overwritten with this instance's
        /// amounts. The edit snapshot and transform references are not carried over, so the clone
        /// starts outside any edit cycle.
        /// </summary>
        public override object Clone()
        {
            CropHelper tmp = new CropHelper();
            CloneBaseMembers(tmp);

            tmp.mROI = new NSROI(mROI);

            tmp.mZoomInAmt = mZoomInAmt;
            tmp.mZoomOutAmt = mZoomOutAmt;
            tmp.mCropMoveAmt = mCropMoveAmt;
            tmp.mMinZoomSize = mMinZoomSize;
            tmp.mMaxZoomRatio = mMaxZoomRatio;
            tmp.mMinZoomRatio = mMinZoomRatio;

            tmp.mPrintFullImage = mPrintFullImage;

            return tmp;
        }

        #endregion

        #region IDoNotAllowThumbnailRes Members

        /// <summary>
        /// Follows UserApplied directly: once the crop is applied by the user, thumbnail resolution
        /// is refused.
        /// </summary>
        public bool DoNotAllowThumbnailRes
        {
            get 
            { 
                return UserApplied; 
            }
        }

        #endregion

        /// <summary>
        /// Sends the four region values to the aggregation operation. Any exception it raises is
        /// caught here and not passed to the caller, so EndEdit, WriteNamedRoiParameter and
        /// IdentifyTransforms continue after a failed update.
        /// </summary>
        private void SetCrop(IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg cropOp)
        {
            try
            {
                cropOp.SetRegionOfInterest(mROI.XLoc, mROI.YLoc, mROI.Width, mROI.Height);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        public override bool LoggableModification { get { return true; } }


        /// <summary>
        /// Returns false when the chain has no aggregation transform. The flag is read from the
        /// business row's "printfullimage" column; a failed lookup, null or DBNull all count as
        /// false.
        /// </summary>
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, IImageSource src,
                                    object order, object busObj, object editOpsOnImageCollection)
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder, mXformName);
            if (xform == null)
                return false;

            IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg iua = (IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg)xform;

            double xLoc = iua.RoiXLoc;
            double yLoc = iua.RoiYLoc;
            double width = iua.RoiWidth;
            double height = iua.RoiHeight;

            object printFullImageObj = null;
            try {
                printFullImageObj = ((IRow)busObj)["printfullimage"];
            } catch (Exception) {
                printFullImageObj = null;
            }

            if (printFullImageObj == null || Convert.IsDBNull(printFullImageObj))
                mPrintFullImage = false;
            else
                mPrintFullImage = (bool)printFullImageObj;

            // A full-frame region (0,0,1,1) without print-full-image means no crop was applied, so
            // nothing else is loaded and false is returned. mPrintFullImage has already been set
            // to false by then.
            if (!mPrintFullImage && xLoc == 0.0 && yLoc == 0.0 && width == 1.0 && height == 1.0)
                return false;

            // A new region is built from the transform's values. Unlike WriteNamedRoiParameter, it
            // is not range-checked here.
            mROI = new NSROI(xLoc, yLoc, width, height);

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

            return true;
        }


        /// <summary>
        /// Builds a committed, non-renderable edit cycle for this edit. It contains the flag op,
        /// then the region op when mROI is non-null, then an EndOfOps marker when the helper is not
        /// in a chain. For example, with a region and InChain false, the array has three ops:
        /// PrintFullImage, CropRegion, EndOfOps. err is always NoError.
        /// </summary>
        public override object ConvertToROXObject(Order order, 
                    object relatedObj, SessionData sessionData, 
                    Velneto.RetailPlatform.ShoppingCart.Conversion.ICheckConversionCancellation check, 
                    out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.NoError;
            EditCycle editCycle = new EditCycle();
            UpdateEditCycleWithUserAppliedSetting(editCycle);
            editCycle.Commit = true;
            editCycle.Renderable = false;
            editCycle.Name = new string[] { Name };

            int editIndex = 0;
            // editOpsLen must match the ops written below, because editIndex walks the array in
            // the same order.
            int editOpsLen = 1;
            if (mROI != null)
                editOpsLen++;

            if (!InChain)   // then we must add "EndOfOps" edit op
                editOpsLen += 1;

            editCycle.Op = new EditOp[editOpsLen];

            editCycle.Op[editIndex] = new EditOp();
            editCycle.Op[editIndex].Name = parmPrintFullImage;
            editCycle.Op[editIndex++].Value = mPrintFullImage.ToString();

            if (mROI != null)
            {
                editCycle.Op[editIndex] = new EditOp();
                editCycle.Op[editIndex].Name = parmCropRegion;
                editCycle.Op[editIndex++].Value = mROI.ToString();
            }

            if (!InChain)
            {
                editCycle.Op[editIndex] = new EditOp();
                editCycle.Op[editIndex].Type = EditOpType.EndOfOps;
            }

            return editCycle;
        }

        #region ISetParameter Members

        /// <summary>
        /// Text entry point. A region string is parsed and its size clamped to fit the unit square
        /// before validation. For example, XLoc 0.6 with Width 0.5 becomes Width 0.4. A negative or
        /// out-of-range origin is still rejected by WriteNamedRoiParameter. A flag value goes
        /// through bool.Parse, which accepts "True"/"false" in any case and throws FormatException
        /// otherwise; it also needs an open edit cycle.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmCropRegion)
            {
                NSROI roi = NSROI.Parse(paramValue);
                if (roi.XLoc + roi.Width > 1.0)
                    roi.Width = 1.0 - roi.XLoc;

                if (roi.YLoc + roi.Height > 1.0)
                    roi.Height = 1.0 - roi.YLoc;

                WriteNamedRoiParameter(paramName, roi);
            }
            else if (paramName == parmPrintFullImage)
            {
                WriteNamedBoolParameter(paramName, bool.Parse(paramValue));
            }
            else
            {
                throw new Exception("Unrecognized param name \"" + paramName
                    + "\" passed to CropHelper.SetParameter");
            }
        }

        #endregion
    }
}
