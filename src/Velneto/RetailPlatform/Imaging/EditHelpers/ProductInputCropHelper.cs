/*
 * Keeps a crop rectangle, stored as fractions of the image, and pushes it onto a crop transform
 * that is looked up by a fixed name in a transform list or image chain. An edit session runs in
 * order: BeginEdit snapshots the rectangle and acquires the transform, then WriteNamedRoiParameter
 * or SetParameter change it, then EndEdit restores the snapshot on cancel and releases the
 * transform. SetCrop is the one place the rectangle is copied into the crop operation, and it
 * always uses fractional units. The rectangle can also be written out as a ROX EditCycle or read
 * back from an existing chain's crop operation.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;

using IMXCROPOPERATIONCTRLLib;
using ROX;



namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    [Serializable]
    [CLSCompliant(false)]
    public class ProductInputCropHelper : BaseUserEditHelper,
                                          IImageEditHelper3
    {
        /// <summary>
        /// Uses the default edit name; Clone always builds its copy through this constructor.
        /// </summary>
        public ProductInputCropHelper()
            : base(EditNames.ProductInputCropName)
        {
        }


        public ProductInputCropHelper(string editName)
            : base(editName)
        {
        }



        #region IImageEditHelper3 Members

        /// <summary>
        /// Snapshots the current rectangle before acquiring the transform, so EndEdit(false) and
        /// EditValuesChanged compare against the values from session start; mROIRevert is created
        /// here if missing because it is not serialized.
        /// </summary>
        public override void BeginEdit(object transformList)
        {

            if (mROIRevert == null)
                mROIRevert = new Roi();

            mROIRevert.XLoc = mROI.XLoc;
            mROIRevert.YLoc = mROI.YLoc;
            mROIRevert.Width = mROI.Width;
            mROIRevert.Height = mROI.Height;

            GetTransformsForEditing((ITransformList)transformList);

            base.BeginEdit(transformList);
        }


        /// <summary>
        /// The base call runs first; the rectangle is then restored while mCropOp is still held,
        /// since SetCrop needs it and DiscardTransformReferences clears it at the end on both
        /// commit and cancel.
        /// </summary>
        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);

            if (bCommit == false)
            {
                if (mROIRevert.XLoc != mROI.XLoc)
                    mROI.XLoc = mROIRevert.XLoc;

                if (mROIRevert.YLoc != mROI.YLoc)
                    mROI.YLoc = mROIRevert.YLoc;

                if (mROIRevert.Width != mROI.Width)
                    mROI.Width = mROIRevert.Width;

                if (mROIRevert.Height != mROI.Height)
                    mROI.Height = mROIRevert.Height;

                if (mCropOp != null)
                {
                    // Reapplies the restored rectangle so the live transform matches the reverted
                    // values.
                    SetCrop(mCropOp);
                }
            }

            DiscardTransformReferences();
        }


        /// <summary>
        /// The field is cleared before Release is called, so mCropXform never points at a released
        /// transform even if Release throws.
        /// </summary>
        public override void DiscardTransformReferences()
        {
            if (mCropOp != null)
                mCropOp = null;

            if (mCropXform != null)
            {
                ITransform xformToRelease = mCropXform;
                mCropXform = null;
                xformToRelease.Release();
            }
        }


        /// <summary>
        /// Any previously held references are released first, so repeated calls do not leave an
        /// earlier transform held; mCropOp is taken from the transform's Xform and stays null when
        /// no transform has that name.
        /// </summary>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            if (transformList != null)
            {
                DiscardTransformReferences();

                mCropXform = transformList[mXformName];
                if (mCropXform != null)
                    mCropOp = (IImxCropOperation)mCropXform.Xform;
            }
        }


        /// <summary>
        /// Reports false outside an edit session; during one, any of the four fields differing from
        /// the BeginEdit snapshot counts as a change.
        /// </summary>
        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                    return false;

                if (mROIRevert.XLoc != mROI.XLoc)
                    return true;

                if (mROIRevert.YLoc != mROI.YLoc)
                    return true;

                if (mROIRevert.Width != mROI.Width)
                    return true;

                if (mROIRevert.Height != mROI.Height)
                    return true;


                return false;
            }
        }


        public override string GetSummary(int indentCount)
        {
            string spaces = "";
            // A format like "{0,4}" pads the empty string to width 4, so indentCount 4 yields four
            // spaces; zero or negative leaves no indent.
            if (indentCount > 0)
                spaces = String.Format("{0," + indentCount.ToString() + "}", "");


            StringBuilder retStr = new StringBuilder();

            retStr.Append(spaces);
            retStr.Append("ProductInputCropHelper\n");
            // The base summary is indented four columns deeper than this helper's header line.
            retStr.Append(base.GetSummary(indentCount + 4));


            spaces += "    ";
            retStr.Append("\n");
            retStr.Append(spaces);
            retStr.Append("CropX = ");
            retStr.Append(this.mROI.XLoc.ToString());
            retStr.Append("\n");
            retStr.Append(spaces);
            retStr.Append("CropY = ");
            retStr.Append(this.mROI.YLoc.ToString());
            retStr.Append("\n");
            retStr.Append(spaces);
            retStr.Append("CropW = ");
            retStr.Append(this.mROI.Width.ToString());
            retStr.Append("\n");
            retStr.Append(spaces);
            retStr.Append("CropH = ");
            retStr.Append(this.mROI.Height.ToString());

            // Revert values and transform state are only meaningful during an edit session, so
            // they are listed only then.
            if (this.AreModifying)
            {
                retStr.Append("\n");
                retStr.Append(spaces);
                retStr.Append("RevertCropX = ");
                retStr.Append(this.mROIRevert.XLoc.ToString());
                retStr.Append("\n");
                retStr.Append(spaces);
                retStr.Append("RevertCropY = ");
                retStr.Append(this.mROIRevert.YLoc.ToString());
                retStr.Append("\n");
                retStr.Append(spaces);
                retStr.Append("RevertCropW = ");
                retStr.Append(this.mROIRevert.Width.ToString());
                retStr.Append("\n");
                retStr.Append(spaces);
                retStr.Append("RevertCropH = ");
                retStr.Append(this.mROIRevert.Height.ToString());

                retStr.Append("\n");
                retStr.Append(spaces);
                retStr.Append("CropXform = ");
                if (this.mCropXform != null)
                    retStr.Append("{...}");
                else
                    retStr.Append("null");

                retStr.Append("\n");
                retStr.Append(spaces);
                retStr.Append("IImxCropOperation = ");
                if (this.mCropOp != null)
                {
                    retStr.Append("\n");
                    retStr.Append(spaces);
                    retStr.Append("{");
                    string moreSpaces = spaces + "    ";
                    retStr.Append("\n");
                    retStr.Append(moreSpaces);
                    retStr.Append("Xorigin = ");
                    retStr.Append(mCropOp.Xorigin.ToString());

                    retStr.Append("\n");
                    retStr.Append(moreSpaces);
                    retStr.Append("Yorigin = ");
                    retStr.Append(mCropOp.Yorigin.ToString());

                    retStr.Append("\n");
                    retStr.Append(moreSpaces);
                    retStr.Append("ImageWidth = ");
                    retStr.Append(mCropOp.ImageWidth.ToString());

                    retStr.Append("\n");
                    retStr.Append(moreSpaces);
                    retStr.Append("ImageHeight = ");
                    retStr.Append(mCropOp.ImageHeight.ToString());

                    retStr.Append("\n");
                    retStr.Append(spaces);
                    retStr.Append("}");
                }
                else
                    retStr.Append("null");
            }

            return retStr.ToString();
        }


        /// <summary>
        /// Returns a new Roi built from mROI rather than the field itself; any other name throws
        /// ArgumentException.
        /// </summary>
        public override Roi ReadNamedRoiParameter(string parmName)
        {
            if (parmName == ProductInputCropHelper.parmCropRegion)
            {
                Roi retVal = new Roi(mROI);
                return retVal;
            }

            throw new ArgumentException("The parameter name is invalid.", parmName);
        }


        public override void WriteNamedRoiParameter(string parmName, Roi parmValue)
        {
            if (parmName == ProductInputCropHelper.parmCropRegion)
            {
                // Every value is a fraction of the image: origin in [0,1), positive size, and the
                // far edge at most 1. For example XLoc 0.25 with Width 0.75 ends at 1.0 and
                // passes, while Width 0.8 ends at 1.05 and fails.
                bool roiIsValid = (parmValue.XLoc >= 0.0) && (parmValue.XLoc < 1.0) &&
                                   (parmValue.YLoc >= 0.0) && (parmValue.YLoc < 1.0) &&
                                   (parmValue.Width > 0.0) && (parmValue.Height > 0.0) &&
                                   ((parmValue.XLoc + parmValue.Width) <= 1.0) &&
                                   ((parmValue.YLoc + parmValue.Height) <= 1.0);

                if (!roiIsValid)
                {
                    StringBuilder msg = new StringBuilder("Region of interest passed to ProductInputCropHelper.WriteNamedRoiParameter is invalid.");
                    msg.AppendFormat("  XLoc = {0} YLoc = {1} Width = {2} Height = {3}", parmValue.XLoc, parmValue.YLoc, parmValue.Width, parmValue.Height);

                    throw new Exception("Region of interest passed to ProductInputCropHelper.WriteNamedRoiParameter is invalid");
                }

                mROI.XLoc = parmValue.XLoc;
                mROI.YLoc = parmValue.YLoc;
                mROI.Width = parmValue.Width;
                mROI.Height = parmValue.Height;

                // Outside an edit session mCropOp is null, so only the stored rectangle changes
                // and no transform is touched.
                if (mCropOp != null)
                {
                    SetCrop(mCropOp);
                }
            }
            else
            {
                throw new ArgumentException("The parameter name is invalid.", parmName);
            }
        }


        public override EditParameterDescription[] Parameters
        {
            get
            {
                // Exposes a single parameter, the crop region, typed as Roi.
                return new EditParameterDescription[] { new EditParameterDescription(parmCropRegion, typeof(Roi), false)};
            }
        }


        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // Does nothing when this edit's name appears in the comma-separated exclusion list.
            if (CSV.Contains(editExclusions, this.Name))
                return;

            // Find the crop transform.
            ITransform xform = null;
            // The transform is held only for this call and released in finally, unlike
            // GetTransformsForEditing, which keeps it until DiscardTransformReferences.
            try
            {
                xform = xformList[mXformName];

                IImxCropOperation cropOp = (IImxCropOperation)xform.Xform;
                if (cropOp != null)
                {
                    SetCrop(cropOp);
                }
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
        /// Intentionally a no-op for this edit.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            return;
        }

        /// <summary>
        /// Only base members and the crop rectangle are carried over; transform references and the
        /// revert snapshot stay at their defaults in the copy.
        /// </summary>
        public override object Clone()
        {
            ProductInputCropHelper retVal = new ProductInputCropHelper();

            CloneBaseMembers(retVal);

            retVal.mROI = new Roi(this.mROI);

            return retVal;
        }

        /// <summary>
        /// Any exception raised while writing to the crop operation is caught and not rethrown, so
        /// callers continue with mROI already updated.
        /// </summary>
        private void SetCrop(IImxCropOperation cropOp)
        {
            // specify the crop origin and size
            try
            {
                cropOp.Xorigin = mROI.XLoc;
                cropOp.Yorigin = mROI.YLoc;
                cropOp.ImageWidth = mROI.Width;
                cropOp.ImageHeight = mROI.Height;
                // Units are set to fractions to match how mROI is validated and stored.
                cropOp.UnitOfMeasure = ImxSpatialUnit.eImxFraction;

            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        #endregion

        #region ILogEdit Members

        public override bool LoggableModification
        {
            // Always reports that this edit should be logged.
            get { return true;}
        }


        #endregion

        #region ISerialize Member s


        /// <summary>
        /// Returns false when the chain has no transform with the crop name; otherwise mROI is
        /// replaced by the operation's current origin and size before the cached business object
        /// references are updated.
        /// </summary>
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, IImageSource src, Object order, Object busObj, Object editOpsOnImageCollection)
        {
            IMXCROPOPERATIONCTRLLib.IImxTransform xform = (IMXCROPOPERATIONCTRLLib.IImxTransform)FindTransform(imageChainHolder, ProductInputCropHelper.mXformName);
            if (xform == null)
                return false;

            IImxCropOperation cropOp = (IImxCropOperation)xform;

            double x = cropOp.Xorigin;
            double y = cropOp.Yorigin;
            double w = cropOp.ImageWidth;
            double h = cropOp.ImageHeight;

            //Since when user clicks [Crop] or [Zoom] to RESTORE  EditState , CropXForm doesn't exist to save Roi parameter
            // So we have to save these info when we load from OC.

            mROI = new Roi(x, y, w, h);

            this.UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

            return true;
        }

        #endregion

        #region IUserApplied Members

        /// <summary>
        /// Builds a committed, non-renderable EditCycle whose op count depends on state: with mROI
        /// set and the edit not yet in the chain there are two ops, the crop region string followed
        /// by an add-transform op; with it already in the chain there is one.
        /// </summary>
        public override object ConvertToROXObject(ROX.Order order, Object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            EditCycle ec = new EditCycle();

            UpdateEditCycleWithUserAppliedSetting(ec);

            ec.Commit     = true;
            ec.Renderable = false;

            ec.Name    = new string[1];
            ec.Name[0] = Name;

            int idx = 0;
            int nMax = 0;

            if (mROI != null)
                nMax++;

            // don't add an op for the crop transform - nothing would be done with it.

            if (this.InChain == false)
                nMax++;      // need to add the transform

            ec.Op = new EditOp[nMax];

            //---- crop region
            if (mROI != null)
            {
                ec.Op[idx] = new EditOp();
                ec.Op[idx].Name = parmCropRegion;
                // The post-increment moves idx to 1, so the add-transform op lands in the
                // following slot.
                ec.Op[idx++].Value = mROI.ToString();
            }

            // the following flag is only used during staging
            if (this.InChain == false)
            {
                ec.Op[idx] = new EditOp();
                ec.Op[idx].Type = EditOpType.kEdAddXform;
            }

            return ec;
        }


        #endregion

        #region Deserialization

        /// <summary>
        /// Oversized regions are clipped to the image edge before validation: XLoc 0.3 with Width
        /// 0.8 becomes Width 0.7. Negative origins or non-positive sizes are not adjusted, so
        /// WriteNamedRoiParameter still rejects them.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmCropRegion)
            {
                Roi roi = Roi.Parse(paramValue);
                // snap into the [0..1] boundaries
                if ((roi.XLoc + roi.Width) > 1.0)
                    roi.Width = 1.0 - roi.XLoc;
                if ((roi.YLoc + roi.Height) > 1.0)
                    roi.Height = 1.0 - roi.YLoc;

                WriteNamedRoiParameter(paramName, roi);
            }
            else
            {
                throw new Exception("Unrecognized param name \"" + paramName + "\" passed to ProductInputCropHelper.SetParameter");
            }
        }

       

        #endregion
        //-------------------------------------------------------------------------
        // private instance data

        private static string mXformName = "PE_ProductInputCrop";

        /// <summary>
        /// Transform references and the revert snapshot are marked NonSerialized, so only mROI and
        /// base state survive serialization; the references are reacquired through
        /// GetTransformsForEditing.
        /// </summary>
        [NonSerialized]
        private ITransform mCropXform;
        [NonSerialized]
        private IImxCropOperation mCropOp;

        /// <summary>
        /// Crop rectangle as fractions of the image, kept between edit sessions and copied by
        /// Clone.
        /// </summary>
        private Roi mROI = new Roi();

        /// <summary>
        /// Snapshot taken at BeginEdit, used by EndEdit(false), EditValuesChanged and GetSummary.
        /// </summary>
        [NonSerialized]
        private Roi mROIRevert = new Roi();



        //-------------------------------------------------------------------------
        // parameter names
        public static readonly string parmCropRegion = ParameterNames.CropRegion;
    }
}
