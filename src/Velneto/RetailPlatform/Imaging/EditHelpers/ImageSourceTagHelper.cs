/*
 * Finds the image source tag of an image pipeline and writes it into a user image aggregation
 * transform when edits are applied. Init walks the chain of data suppliers until one is an
 * IImageSource and keeps that source's tag. IdentifyTransforms later copies the stored tag into
 * the transform named by mUserImageAggName, and LoadFromChain reads the tag back from an existing
 * chain. The helper has no editable parameters: EditValuesChanged is always false, SetParameter
 * rejects every name, and the edit-session transform hooks do nothing.
 */
using System;
using System.Text;
using IMXDIWUSERIMAGEAGGLib;
using IMXIMAGECHAINHOLDERLib;
using IMXRESSELECTOPERATIONCTRLLib;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;
using IImxTransform = IMXRESSELECTOPERATIONCTRLLib.IImxTransform;
using CSV = Velneto.RetailPlatform.Imaging.Common.CSV;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	[Serializable]
	[CLSCompliant(false)]
    public class ImageSourceTagHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
	{
        /// <summary>
        /// Transform name used both when writing the tag in IdentifyTransforms and when reading it
        /// back in LoadFromChain, so the two stay in step.
        /// </summary>
        protected static string mUserImageAggName = "DEF_UserImageAgg";
        /// <summary>
        /// Set only by Init or LoadFromChain and null until one of them runs; GetSummary prints
        /// null in that case.
        /// </summary>
        protected string mImageSourceTag;

        public ImageSourceTagHelper()
			: base("ImageSourceTagEdit")
		{
		}

        public override void Init(string editName, IImageDataSupplier imageDataSupplier)
        {
            // With a null supplier no tag is looked up and the field keeps its current value, but
            // base.Init still runs.
            if (imageDataSupplier != null)
            {
                // Climb down the pipeline until we find an image source
                // Get the image source tag from that image source
                IImageDataSupplier imgDataSupplier = imageDataSupplier;
                IImageSource imageSource = imgDataSupplier as IImageSource;
   
                // If the given supplier is itself an IImageSource the loop is skipped; otherwise
                // each pass moves one step up through Supplier, and reaching a null supplier first
                // ends in the exception.
                while (imageSource == null)
                {
                    imgDataSupplier = imgDataSupplier.Supplier;

                    if (imgDataSupplier == null)
                        throw new Exception("ImageSourceTagHelper.Init could not find an IImageSource in its chain of image data suppliers");

                    imageSource = imgDataSupplier as IImageSource;
                }

                mImageSourceTag = imageSource.ImageSourceTag;

                // After a successful Init with a supplier, the stored tag is therefore non-empty.
                if (mImageSourceTag == null || mImageSourceTag.Length == 0)
                    throw new Exception("IImageSource returned null or empty ImageSourceTag in ImageSourceTagHelper.Init");
            }

            // The base class is initialised only after the tag lookup, so either exception above
            // leaves base.Init uncalled.
            base.Init(editName, imageDataSupplier);
        }

        public override void DiscardTransformReferences()
        {
        }

        public override void GetTransformsForEditing(ITransformList transformList)
        {
        }

		public override bool EditValuesChanged
		{
			get 
			{
				return false;
            }
		}

		public override string GetSummary(int indentCount)
		{
			string indent = "";
			if (indentCount > 0)
			{
				// The "{0,N}" alignment pads an empty string to N spaces, e.g. indentCount 4
				// builds "{0,4}" and yields four spaces.
				indent = string.Format("{0," + indentCount.ToString() + "}", "");
			}
			StringBuilder summaryBldr = new StringBuilder();
			summaryBldr.Append(indent);
			summaryBldr.Append("ImageSourceTagHelper\n");
            // The base summary is indented four more columns so it nests under this helper's
            // heading line.
            summaryBldr.Append(base.GetSummary(indentCount + 4));
			indent += "    ";
            summaryBldr.Append("\n");
            summaryBldr.Append(indent);
            summaryBldr.Append("ImageSourceTag = ");
            if (mImageSourceTag != null)
            {
                summaryBldr.Append("\"");
                summaryBldr.Append(mImageSourceTag);
                summaryBldr.Append("\"");
            }
            else
            {
                summaryBldr.Append("null");
            }
            return summaryBldr.ToString();
        }

        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
	    {
            // Nothing is written when this edit's Name is listed in editExclusions, as
            // CSV.Contains judges it.
            if (CSV.Contains(editExclusions, Name))
                return;

            ITransform xform = null;
            // The finally block releases the looked-up transform even when the cast or the
            // assignment throws.
            try
            {
                xform = xformList[mUserImageAggName];
                IImxUserImageAgg userImageAgg = (IImxUserImageAgg)xform.Xform;
                userImageAgg.ImageSourceTag = mImageSourceTag;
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
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
        }

        public override object Clone()
        {
            ImageSourceTagHelper clonedObj = new ImageSourceTagHelper();
            CloneBaseMembers(clonedObj);
            clonedObj.mImageSourceTag = mImageSourceTag;

            return clonedObj;
        }

        public override bool LoggableModification { get { return true; } }

        public bool LoadFromChain(IImxImgChain2 imageChainHolder,
                                    IImageSource src,
                                    object order,
                                    object busObj,
                                    object editOpsOnImageCollection)
        {
            // The ImageSourceTag xform is translated into a DEF_UserImageAgg transform when edits are applied.
            // For an Edit to be "in chain", the transform must exist and the image source tag must not be an empty string.

            IImxTransform xform = FindTransform(imageChainHolder, mUserImageAggName);

            if (xform == null)
                return false;

            // The transform is cast straight to IImxUserImageAgg; a transform of another kind
            // throws InvalidCastException here.
            IImxUserImageAgg userImgAggXform = (IImxUserImageAgg)xform;
            // The tag is read before it is checked, so the field is overwritten even when the
            // method then returns false.
            mImageSourceTag = userImgAggXform.ImageSourceTag;

            if (mImageSourceTag == null || mImageSourceTag.Length == 0)
                return false;

            // Business-object references are cached only when the edit counts as in chain.
            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            return true;
        }

        public override object ConvertToROXObject(Order order, object relatedObj, SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            EditCycle editCycle = new ROX.EditCycle();

            UpdateEditCycleWithUserAppliedSetting(editCycle);

            editCycle.Commit = true;
            editCycle.Renderable = false;

            editCycle.Name = new string[1];
            editCycle.Name[0] = Name;

            // An op of type Other is added only when the edit is not in chain; otherwise Op is
            // left unset.
            if (!InChain)
            {
                editCycle.Op = new ROX.EditOp[1];
                editCycle.Op[0] = new ROX.EditOp();
                editCycle.Op[0].Type = EditOpType.Other;
            }

            return editCycle;
        }

        public override void SetParameter(string paramName, string paramValue)
        {
            // The helper has no settable parameters, so every name ends here.
            throw new Exception("Unrecognized param name \"" + paramName + "\" passed to ImageSourceTagHelper.SetParameter");
        }
	}
}
