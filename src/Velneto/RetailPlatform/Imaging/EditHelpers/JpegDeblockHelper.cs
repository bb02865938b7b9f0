using System;
using System.Text;

using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;

using IMXPRODUCTCTSCTRLLib;
using IMXIMAGECHAINHOLDERLib;

using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    [Serializable, System.CLSCompliant(false)]
    public class JpegDeblockHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
    {
        // <summary>
        // Default constructor.
        // </summary>
        public JpegDeblockHelper()
            : base(EditNames.JpegDeblockName)
        {
        }

        #region IImageEditHelper methods overridden

        //============================================================
        // Discard transforms reference.	(IImageEditHelper)
        public override void DiscardTransformReferences()
        {
        }


        //============================================================
        // Get Transforms for editing		(IImageEditHelper)
        public override void GetTransformsForEditing(ITransformList transformList)
        {
        }

        //============================================================
        // Edit values changed				(IImageEditHelper)
        public override bool EditValuesChanged
        {
            get
            {
                return false;
            }
        }

        // <summary>
        // Get an informative summary of this edit helper instance.
        // </summary>
        // <param name="indentCount">
        // Number of spaces for text indenting when constructing a multiple-line summary.
        // 0 (zero) results in no indenting.
        // </param>
        public override string GetSummary(int indentCount)
        {
            String indent = "";
            if (indentCount > 0)
                indent = String.Format("{0," + indentCount.ToString() + "}", "");

            StringBuilder result = new StringBuilder();
            result.Append(indent);
            result.Append("JpegDeblockHelper\n");
            result.Append(base.GetSummary(indentCount + 4));

            return result.ToString();
        }

        #endregion //IImageEditHelper methods overridden

        #region IImageEditHelper3 methods overriden
        //============================================================
        // Edit Parameters					(IImageEditHelper3)
        public override EditParameterDescription[] Parameters
        {
            get
            {
                EditParameterDescription[] desc = new EditParameterDescription[0];
                return desc;
            }
        }

        //============================================================
        // Identify transforms				(IImageEditHelper3)
        public override void IdentifyTransforms(ITransformList xformList,
            ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, this.Name))
                return;

            xformList.Add(mXformName);
        }

        //============================================================
        // Initialize transforms			(IImageEditHelper3)
        public override void InitTransforms(ITransformList xformList,
            ImageSize sourceRes, string editExclusions)
        {
        }

        //============================================================
        // Clone							(IImageEditHelper3)
        //
        // Called from IImageEditHelperList::Clone(), which itself clones an edit list.
        public override object Clone()
        {
            JpegDeblockHelper alt = new JpegDeblockHelper();
            CloneBaseMembers(alt);
            return alt;
        }

        //============================================================
        // Load from chain with jobOpts.	(IImageEditHelper3)
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder,
            IImageSource src, Object order, Object busObj, Object editOpsOnImageCollection)
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder,
                JpegDeblockHelper.mXformName);

            if (xform == null)
                return false;

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            return true;
        }

        //============================================================
        // Convert to ROX					(IImageEditHelper3)
        public override object ConvertToROXObject(ROX.Order order, Object relatedObj,
            ROX.SessionData sessionData, ICheckConversionCancellation check,
            out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.NoError;

            ROX.EditCycle editCycle = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(editCycle);
            editCycle.Commit = true;
            editCycle.Renderable = false;

            editCycle.Name = new string[1];
            editCycle.Name[0] = this.Name;

            // No EditOps on the EditCycle itself.
            // However, if our edit does not already exist within AppliedEdit then we need
            // a dummy EditOp to allow the Create to occur.
            // If the edit already exists within AppliedEdit then we can't have any EditOps
            // or else we'll wipe the old values out.
            if (!InChain)
            {
                editCycle.Op = new ROX.EditOp[1];
                editCycle.Op[0] = new ROX.EditOp();
                editCycle.Op[0].Type = ROX.EditOpType.Create;
            }

            return editCycle;
        }

        //============================================================
        // Set parameter					(ISetParameter)
        //
        // For use by JobOpts, before the editHelper is in an image chain.
        public override void SetParameter(string paramName, string paramValue)
        {
            throw new Exception("Unrecognized param name \"" + paramName + "\" passed to JpegDeblockHelper.SetParameter");
        }

        # endregion //IImageEditHelper3 methods overridden

        #region private data members

        private static string mXformName = "JpegDeblock";

        #endregion //private data members

    } // class JpegDeblockHelper
}
