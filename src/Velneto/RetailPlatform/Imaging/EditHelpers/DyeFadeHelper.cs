using System;
using System.Text;
using ROX;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// DyeFadeHelper
    /// </summary>
    [Serializable()]
    [CLSCompliant (false)]
    public class DyeFadeHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
    {
        static private string mXformName = "DyeFade";

        
        public DyeFadeHelper() : base(EditNames.DyeFadeName)
        {
        }

        /// <summary>
        /// DiscardTransformReferences
        /// </summary>
        public override void DiscardTransformReferences()
        {
            //No transforms associated

        }

        /// <summary>
        /// GetTransformsForEditing
        /// </summary>
        /// <param name="transformList"></param>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            //No transforms associated

        }

        /// <summary>
        /// EditValuesChanged
        /// </summary>
        public override bool EditValuesChanged
        {
            get 
            {
                return false;//never modifies
            }
        }

        /// <summary>
        /// GetSummary
        /// </summary>
        /// <param name="indentCount"></param>
        public override string GetSummary(int indentCount)
        {
            String spaces = "";
            if (indentCount > 0)
            {
                spaces = String.Format("{0," + indentCount.ToString() + "}", "");
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(spaces);
            sb.Append("DyeFadeHelper\n");
            sb.Append(base.GetSummary(indentCount + 4));
            
            return (sb.ToString());
        }

        /// <summary>
        /// Parameters
        /// </summary>
        public override EditParameterDescription[] Parameters
        {
            get
            {
                EditParameterDescription[] list = new EditParameterDescription[0];
                return list;
            }
        }
		
		public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, this.Name))
                return;

            //Add transform
            xformList.Add(mXformName);
        }

        /// <summary>
        /// Initializes transforms based on other current edit helpers
        /// chain.
        /// </summary>
        /// <param name="xformList"></param>
        /// <param name="sourceRes"></param>
        /// <param name="editExclusions"></param>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
        }

        /// <summary>
        /// Clone
        /// </summary>

        public override object Clone()
        {
            DyeFadeHelper ret = new DyeFadeHelper();
            CloneBaseMembers(ret);

            return ret;
        }

        public bool LoadFromChain (IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder,
            IImageSource src, object order, object busObj, object editOpsOnImageCollection)
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder, mXformName);
            if (xform == null)
                return false;

            //update editname reference in bus obj
            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

            return true;
        }

        /// <summary>
        /// ConvertToROXObject
        /// 
        /// </summary>
        /// <param name="order"></param>
        /// <param name="relatedObj"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData,
            ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            ROX.EditCycle ecycle = new ROX.EditCycle();

            //Remember that there is no adjust. Only the toggle status is relavant...
            UpdateEditCycleWithUserAppliedSetting(ecycle);

            ecycle.Commit = true;
            ecycle.Renderable = false;

            ecycle.Name = new string[1];
            ecycle.Name[0] = Name;

            if (!InChain) // must add on EditOp here that doesn't seem to be in other helpers' usage, so we can stand alone
            {
                ecycle.Op = new ROX.EditOp[1];
                ecycle.Op[0] = new ROX.EditOp();
                ecycle.Op[0].Type = ROX.EditOpType.enzuser;            
            }

            return ecycle;
        }

        /// <summary>
        /// SetParameter
        /// 
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramValue"></param>
        public override void SetParameter(string paramName, string paramValue)
        {
            throw new Exception("Unrecognized param name \"" + paramName + "\" passed to DyeFadeHelper.SetParameter");        
        }
    }
}
