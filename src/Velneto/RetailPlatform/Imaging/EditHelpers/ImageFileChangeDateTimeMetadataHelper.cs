/*
 * Stamps the time an image was rendered into its metadata when the image is rendered for
 * fulfillment, and otherwise acts as a placeholder edit with no user-editable values.
 * IdentifyTransforms does the work: it looks up a transform by the shared name in mXformName and
 * writes a formatted date and time through that transform's metadata writer. LoadFromChain uses
 * the same name to confirm the transform exists in a loaded chain. ConvertToROXObject turns the
 * helper into an order edit cycle. The editing hooks run in a fixed order, but both hooks here are
 * empty.
 */
using System;


namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    [Serializable, System.CLSCompliant(false)]
    public class ImageFileChangeDateTimeMetadataHelper : BaseUserEditHelper, Velneto.RetailPlatform.Imaging.ImageObjects.IImageEditHelper3, Velneto.RetailPlatform.Imaging.ImageObjects.ISetParameter
    {
        #region Constructor/dispose/clone

        public ImageFileChangeDateTimeMetadataHelper()
            : base(Velneto.RetailPlatform.Imaging.Common.EditNames.ImageFileChangeDateTimeMetadataName)
        {
        }

        public ImageFileChangeDateTimeMetadataHelper(string editName)
            : base(editName)
        {
        }

        public override void BeginEdit(object transformList)
        {
            // Transforms are gathered before the base class starts its edit, so base logic sees
            // references that are already set up.
            GetTransformsForEditing((Velneto.RetailPlatform.Imaging.Transforms.ITransformList)transformList);
            base.BeginEdit(transformList);
        }

        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);
            // References are dropped only after the base commit or rollback has finished using
            // them.
            DiscardTransformReferences();
        }

        public override void DiscardTransformReferences()
        {
        }

        public override void GetTransformsForEditing(Velneto.RetailPlatform.Imaging.Transforms.ITransformList transformList)
        {
        }


        #endregion


        #region EditHelper Overrides

        public override bool EditValuesChanged
        {
            get
            {
                return false;
            }
        }

        public override string GetSummary(int indentCount)
        {
            string strIndent = "";

            if (indentCount > 0)
            {
                // A dynamic alignment pads an empty string to the given width; for example,
                // indentCount 4 builds "{0,4}" and yields four spaces, while zero or a negative
                // count leaves no indent.
                strIndent = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(strIndent);
            sb.Append("ImageFileChangeDateTimeMetadataHelper\n");
            // Base lines are nested four columns deeper than this helper's own header line.
            sb.Append(base.GetSummary(indentCount + 4));

            return sb.ToString();
        }


        public override void IdentifyTransforms(Velneto.RetailPlatform.Imaging.Transforms.ITransformList xformList, Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes, string editExclusions)
        {
            // if specifically called out in exclude list
            if (Velneto.RetailPlatform.Imaging.Common.CSV.Contains(editExclusions, Name))
            {
                // An exclusion list that names this edit suppresses the stamp entirely.
                return;
            }

            if (!xformList.IsForFulfillment)
            {
                // Only fulfillment renders are stamped; previews and other renders leave the
                // metadata untouched.
                return;
            }

            // Put the current datetime in the image metadata so we can track when the image was finally rendered
            System.DateTime thisDateTime = System.DateTime.Now;
            string strDate = thisDateTime.ToString("yyyy:MM:dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            // Under invariant culture, "T" is the HH:mm:ss pattern, so the combined value has the
            // form "yyyy:MM:dd HH:mm:ss".
            string strTime = thisDateTime.ToString("T", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            string strDateTime = strDate + " " + strTime;

            Velneto.RetailPlatform.Imaging.Transforms.ITransform thistransform = null;

            try
            {
                thistransform = xformList[mXformName];  // Retrieve the ImageFileChangeDateTime transform
                // If this cast throws, the finally block still releases the transform that was
                // already fetched.
                IMXNOPOPERATIONCTRLLib.IEKCMetaDataWrite imgxpr_Writer = (IMXNOPOPERATIONCTRLLib.IEKCMetaDataWrite)thistransform.Xform;
                imgxpr_Writer.SetMetaData("DigitalProcess.ImageFileChangeDateTime", strDateTime);
                    // Put the current datetime in the "DigitalProcess" metadata so we can track when the image was finally rendered

            }
            finally
            {
                if (thistransform != null)
                {
                    // The transform is released on both success and failure; if the lookup itself
                    // threw, it is still null and nothing is released.
                    thistransform.Release();
                    thistransform = null;
                }
            }
        }


        public override void InitTransforms(Velneto.RetailPlatform.Imaging.Transforms.ITransformList xformList, Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes, string editExclusions)
        {
            /* Not applicable since there is only one transform here */
        }



        public override object Clone()
        {
            // The copy is built with the parameterless constructor and then receives the base
            // state from CloneBaseMembers.
            ImageFileChangeDateTimeMetadataHelper newObj = new ImageFileChangeDateTimeMetadataHelper();

            CloneBaseMembers(newObj);

            return newObj;
        }


        public override bool LoggableModification
        {
            get { return false; }
        }


        public bool LoadFromChain(
            IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder
            , Velneto.RetailPlatform.Imaging.ImageObjects.IImageSource src
            , object order
            , object busObj
            , object editOpsOnImageCollection
            )
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder, mXformName);

            if (null == xform)
            {
                // With no matching transform in the chain, the load fails and the cached
                // business-object references are left unchanged.
                return false;
            }

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

            return true;
        }


        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, Velneto.RetailPlatform.ShoppingCart.Conversion.ICheckConversionCancellation check, out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            // This conversion never reports an error.
            err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.NoError;
            ROX.EditCycle ec = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(ec);

            ec.Commit = true;
            // The cycle is committed but marked non-renderable, because the stamp is applied at
            // fulfillment rather than through this edit cycle.
            ec.Renderable = false;

            ec.Name = new string[1];
            ec.Name[0] = Name;

            if (!InChain)
            {
                ec.Op = new ROX.EditOp[1];
                ec.Op[0] = new ROX.EditOp();
                // When the edit is absent from the chain, a single op asks the receiver to apply
                // preset settings as well.
                ec.Op[0].Type = ROX.EditOpType.Always_also_use_preset_settings;
            }

            return ec;
        }


        public override void SetParameter(string paramName, string paramValue)
        {
            // This helper accepts no parameters, so every name, including a null one, ends in an
            // exception.
            throw new System.Exception("Unrecognized param name \"" + paramName + "\" passed to ImageFileChangeDateTimeMetadataHelper.SetParameter");
        }

        #endregion



        #region Private data

        /// <summary>
        /// This static name is the shared key that both IdentifyTransforms and LoadFromChain use to
        /// find the transform.
        /// </summary>
        static private string mXformName = "ImageFileChangeDateTimeMetadata";
        #endregion
    }
}
