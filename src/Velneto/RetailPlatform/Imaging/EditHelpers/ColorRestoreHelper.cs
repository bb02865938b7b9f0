using System;
using System.Text;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Color Restore the image - vibrancy correction.
    /// </summary>
    [Serializable]
    [System.CLSCompliant(false)]
    public class ColorRestoreHelper : BaseUserEditHelper,
                                        IImageEditHelper3, ISetParameter
    {
        // The xform name is always constant
        protected new const string mXformName = "CR_Vibrancy";

        // Cached values
        private int mButtonVal = 0;
        private int mMaxButtonVal = 0;
        private int mMinButtonVal = 0;

        // Cached values used during editing
        [NonSerialized]
        private int mRevertVal = 0;

        // Transform and operations used during editing
        [NonSerialized]
        private ITransform mVibrancyXform = null;
        [NonSerialized]
        private IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation mVibrancyOp = null;

        /// <summary>
        /// Color Restore parameter names
        /// Only color correction is user configurable
        /// </summary>
        public static readonly string parmCorrectionVal = ParameterNames.CorrectionValue;
        public static readonly string parmMinCorrectionVal = ParameterNames.MinCorrectionValue;
        public static readonly string parmMaxCorrectionVal = ParameterNames.MaxCorrectionValue;

        static EditConfigHelper mConfigData = null;

        #region Constructors

        /// <summary>
        /// color constructor
        /// </summary>
        public ColorRestoreHelper() : base("ICE_COLORRESTORE")
        {
            ConstructMe();
        }

        /// <summary>
        ///  Constructor - the specified name is discarded
        /// </summary>
        /// <param name="editName"></param>
        public ColorRestoreHelper(string editName) : base(editName)
        {
            ConstructMe();
        }

        /// <summary>
        /// Initialize values based on configuration data
        /// </summary>
        private void ConstructMe()
        {
            EditConfigHelper.Button btn;

            btn = ConfigData.FindByButtonName("CorrectionVal");
            if (btn == null)
                throw new Exception("Invalid configuration data: can't find Correction button data");
            mButtonVal = btn.StartingValue;
            mMaxButtonVal = btn.MaxValue;
            mMinButtonVal = btn.MinValue;
        }
        #endregion

        #region Configuration information

        /// <summary>
        /// Return the configuration data for the color restore edit
        /// </summary>
        private EditConfigHelper ConfigData
        {
            get
            {
                if (mConfigData == null)
                {
                    // Get the static configuration data
                    EditConfigHelper xmlData = new EditConfigHelper("ColorRestoreConfig");

                    mConfigData = xmlData;
                }

                return mConfigData;
            }
        }
        #endregion

        #region Implementation details

        /// <summary>
        /// Begin editing operation.
        /// </summary>
        public override void BeginEdit(object transformList)
        {
            // Save the starting values
            mRevertVal = mButtonVal;

            // Get references to the transforms for future editing
            GetTransformsForEditing((ITransformList)transformList);

            // Let the base class do its stuff
            base.BeginEdit(transformList);
        }

        /// <summary>
        /// End editing operation.
        /// </summary>
        public override void EndEdit(bool bCommit)
        {
            // Let the base class do its stuff
            base.EndEdit(bCommit);

            // Restore the previous value if our edit was discarded
            if (!bCommit && mButtonVal != mRevertVal)
            {
                mButtonVal = mRevertVal;
                
                try
                {
                    if (mVibrancyOp != null)
                        mVibrancyOp.Button = (short)ReadButtonValue(
                            parmCorrectionVal, ConfigData, mButtonVal);
                }
                catch (Exception)
                {
                    //ignored
                }
            }

            // Discard transform list references
            DiscardTransformReferences();
        }

        /// <summary>
        /// Release refs to transforms and transform ops
        /// </summary>
        public override void DiscardTransformReferences()
        {
            if (mVibrancyOp != null)
                mVibrancyOp = null;
            if (mVibrancyXform != null)
            {
                ITransform xform = mVibrancyXform;
                mVibrancyXform = null;
                xform.Release();
            }
        }

        /// <summary>
        /// replace the xformlist with an identical but cached xformlist and set
        /// up references to the transforms within that list
        /// </summary>
        /// <param name="transformList"></param>
        /// <remarks>
        /// To support editing, BaseEditHelper cache objects may not directly reference
        /// xforms or with other xform connected objects (e.g. ops) because of the huge
        /// amount of memory consumed and poor cache efficiency.  They must also be
        /// reloaded with GetTransformsForEditing if a call to BeginEdit is made after
        /// a call to EndEdit as the edit may be discarded.
        ///
        /// This routine should obtain the required xforms and xform ops based on the
        /// names internal to the derived edit helper.
        ///
        /// </remarks>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            // Discard any previous values
            DiscardTransformReferences();

            if (transformList != null)
            {
                // Find transform referencing our expression named by the derived edit helper
                mVibrancyXform = transformList[mXformName];
                if (mVibrancyXform != null)
                    mVibrancyOp = (IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation)mVibrancyXform.Xform;
            }
        }

        /// <summary>
        /// Have any of the edit values been modified?
        /// </summary>
        public override bool EditValuesChanged
        {
            get
            {
                if (!this.AreModifying)
                    return false;

                // See if button is different...
                return (mButtonVal != mRevertVal);
            }
        }

        /// <summary>
        /// Return a string summarizing the state of the derived edit helper
        /// </summary>
        public override string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
                indent = string.Format("{0," + indentCount.ToString() + "}", "");

            StringBuilder sb = new StringBuilder();
            sb.Append(indent);
            sb.Append("ColorRestoreHelper\n");

            // Add base class stuff
            sb.Append(base.GetSummary(indentCount + 4));

            indent = indent + "    ";
            sb.Append("\n");

            // Now add own stuff
            sb.Append(indent);
            sb.Append("ButtonVal = ");
            sb.Append(mButtonVal.ToString());
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("MaxButtonVal = ");
            sb.Append(mMaxButtonVal.ToString());
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("MinButtonVal = ");
            sb.Append(mMinButtonVal.ToString());
            
            if (this.AreModifying)
            {
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("ButtonRevertVal = ");
                sb.Append(mRevertVal.ToString());
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("VibrancyXform = ");
                if (mVibrancyXform != null)
                    sb.Append("{...}");
                else
                    sb.Append("null");
                sb.Append("\n");
                sb.Append(indent);

                sb.Append("VibrancyOperation = ");
                if (mVibrancyOp != null)
                {
                    sb.Append("\n");
                    sb.Append(indent);
                    sb.Append("{");
                    string indent2 = indent + "    ";

                    sb.Append("\n");
                    sb.Append(indent2);
                    sb.Append("Button = ");
                    sb.Append(mVibrancyOp.Button.ToString());
                    sb.Append("\n");
                    sb.Append(indent);
                    sb.Append("}");
                }
                else
                    sb.Append("null");
            }

            return sb.ToString();
        }


        /// <summary>
        /// Write the value of a named parameter for the derived edit
        /// and recalculate any affected transforms in the live chain.
        /// </summary>
        /// <param name="parmName">name of the parameter</param>
        /// <param name="parmValue">name of the parameter value</param>
        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (this.AreModifying)
            {
                if (parmName == parmCorrectionVal)
                {
                    mButtonVal = parmValue;

                    if (mVibrancyOp != null)
                        mVibrancyOp.Button = (short)ReadButtonValue(
                            parmCorrectionVal, ConfigData, mButtonVal);
                }
                else
                    throw new ArgumentException("The parameter name is invalid.", parmName);
            }
            else
                throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
        }

        /// <summary>
        /// Read the current value of a named parameter for the derived edit
        /// </summary>
        /// <param name="parmName">value name (must be the name of a variable control)</param>
        /// <remarks>
        /// Parameter names are always fixed (i.e. they don't depend on the names used in the
        /// underlying transforms).  For variable controls, min and max names are obtained by
        /// appending "Min" or "Max" to the value name.
        ///
        /// edit helpers should (but don't have to) expose the parameters defined by ParameterNames
        /// for standard editing functions such as brightness, contrast, sharpness, etc.
        ///
        /// </remarks>
        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == parmMaxCorrectionVal)
                return mMaxButtonVal;
            else if (parmName == parmMinCorrectionVal)
                return mMinButtonVal;
            else if (parmName == parmCorrectionVal)
                return mButtonVal;
            else
                throw new ArgumentException("The parameter name is invalid.", parmName);
        }

        /// <summary>
        /// Return the collection of int names and types that can be written/read
        /// for this edit.
        /// </summary>
        public override Common.EditParameterDescription[] Parameters
        {
            get
            {
                return
                    new Common.EditParameterDescription[] {
                        new Common.EditParameterDescription(parmCorrectionVal, typeof(int), false),
                        new Common.EditParameterDescription(parmMaxCorrectionVal, typeof(int), true),
                        new Common.EditParameterDescription(parmMinCorrectionVal, typeof(int), true)
                    };
            }
        }

        /// <summary>
        /// Identify transforms that relate to the specified edit, based on the
        /// current state of the edit helper.
        /// </summary>
        public override void IdentifyTransforms(ITransformList xformList, Common.ImageSize sourceRes, string editExclusions)
        {
            // Do nothing if this edit is excluded
            if (CSV.Contains(editExclusions, this.Name))
                return;
            
            // Get named transform
            ITransform xform = null;
            try
            {
                // Get the transform
                xform = xformList[mXformName];

                // Get the transform bin
                IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation op = (IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation)xform.Xform;

                // Set the button value
                op.Button = (short)ReadButtonValue(parmCorrectionVal, ConfigData, mButtonVal);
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
        /// Initialize transforms for which this edit helper is accessible
        /// via a secondary edit helper list.
        /// </summary>
        /// <param name="xformList">list of transforms</param>
        public override void InitTransforms(ITransformList xformList, Common.ImageSize sourceRes, string editExclusions)
        { /* nothing to do */ }

        /// <summary>
        /// Clone ourself...
        /// </summary>
        public override object Clone()
        {
            ColorRestoreHelper newObj = new ColorRestoreHelper();

            // Clone base class as well
            CloneBaseMembers(newObj);

            // Now clone derived members
            newObj.mButtonVal = mButtonVal;
            newObj.mMaxButtonVal = mMaxButtonVal;
            newObj.mMinButtonVal = mMinButtonVal;

            return newObj;
        }

        /// <summary>
        /// Has a loggable modification taken place (i.e. something other than a null
        /// edit such as zero brightness has taken place?)
        /// </summary>
        public override bool LoggableModification
        {
            get
            {
                return mButtonVal != mMinButtonVal ;
            }
        }

        #endregion

        #region Conversion
        /// <summary>
        /// Read edit settings from a live transform chain for conversion
        /// </summary>
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder,
                                    IImageSource src, object order,
                                    object busObj, object editOpsOnImageCollection)
        {
            // Do we have a transform of the known name?
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder, mXformName);
            if (xform == null)
                return false;

            // Get the button value from the transform bin operation
            IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation op = (IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation)xform;
            short theButtonVal = op.Button;

            // Get the values from it!
            mButtonVal = ReadParmValue(parmCorrectionVal, ConfigData, theButtonVal);

            // Do any common load processing if busObj is a MosaicItem via UpdateCachedBusObjReferencesDuringLoad
            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            
            return true;
        }
        #endregion

        #region ROX Conversion

        /// <summary>
        /// Returns the ROX.EditCycle for the current edit settings
        /// </summary>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            ROX.EditCycle ec = new ROX.EditCycle();

            // Update edit cycle with base settings
            UpdateEditCycleWithUserAppliedSetting(ec);

            ec.Commit = true;
            ec.Renderable = false;
            ec.Name = new string[] { this.Name };

            int opcount = 0;
            int maxOpcount = 1;
            if (this.InChain == false)
                maxOpcount += 1;

            ec.Op = new ROX.EditOp[maxOpcount];

            ec.Op[opcount] = new ROX.EditOp();
            ec.Op[opcount].Name = parmCorrectionVal;
            ec.Op[opcount++].Value = mButtonVal.ToString();

            if (this.InChain == false)
            {
                ec.Op[opcount] = new ROX.EditOp();
                ec.Op[opcount].Type = ROX.EditOpType.kReorderToLast;
            }

            return ec;
        }

        #endregion
        
        #region ISetParameter Members

        /// <summary>
        /// Set the specified parameter.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmCorrectionVal)
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            else
                throw new Exception("Unrecognized param name \"" + paramName +
                        "\" passed to ColorRestoreHelper.SetParameter");
        }

        #endregion
    }
}
