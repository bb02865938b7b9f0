/*
 * Keeps the red, green and blue settings of a color shift edit as integer button values. Their
 * starting values and limits come from configuration shared by every instance, and the settings
 * are pushed onto a color adjust operation found by name in a transform list. An edit session runs
 * BeginEdit, which saves revert copies and takes the transform, then WriteNamedIntParameter calls,
 * which update the fields and any held operation, then EndEdit, which restores the saved values on
 * rollback and drops the references. IdentifyTransforms applies the values without keeping the
 * transform, LoadFromChain reads them back from an image chain, and ConvertToROXObject emits one
 * edit op per channel.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;

using IMXPRODUCTCTSCTRLLib;
using IMXIMAGECHAINHOLDERLib;
using IMXCOLORADJUSTOPERATIONCTRLLib;

using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Only the nine int settings are serialized; the revert values and transform references are
    /// NonSerialized, so a deserialized instance has them as zero and null until BeginEdit runs
    /// again.
    /// </summary>
    [Serializable, System.CLSCompliant(false)]
    public class ColorShiftHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
    {

        // <summary>
        // Default constructor.
        // </summary>
        public ColorShiftHelper()
            : base("ICE_COLORSHIFT")
        {
            // Loads the starting values and limits, so a missing button entry in the configuration
            // makes construction itself throw.
            ConstructMe();
        }

        // <summary>
        // Constructor for derived classes to use with their own edit names.
        // </summary>
        public ColorShiftHelper(string editName)
            : base(editName)
        {
            // Runs the same configuration load as the default constructor, looking buttons up by
            // the fixed red, green and blue parameter names regardless of editName.
            ConstructMe();
        }

        /// <summary>
        /// Reads each channel's button entry in the order red, green, blue, so a configuration
        /// missing red fails before green or blue is looked at. The starting value becomes the
        /// current button value, and MaxValue and MinValue are kept only for ReadNamedIntParameter
        /// and GetSummary.
        /// </summary>
        public void ConstructMe()
        {
            // These should only be accessed once on construct
            EditConfigHelper.Button myBtn;
            // ConfigData is created lazily on first access, so this first lookup may also be what
            // builds the shared configuration object.
            myBtn = ConfigData.FindByButtonName(ColorShiftHelper.parmRed);
            if (myBtn == null)
                throw new Exception("Invalid configuration data: can't find Red button data");
            this.mRedButtonVal = myBtn.StartingValue;
            this.mMaxRedButtonVal = myBtn.MaxValue;
            this.mMinRedButtonVal = myBtn.MinValue;

            myBtn = ConfigData.FindByButtonName(ColorShiftHelper.parmGreen);
            if (myBtn == null)
                throw new Exception("Invalid configuration data: can't find Green button data");
            this.mGreenButtonVal = myBtn.StartingValue;
            this.mMaxGreenButtonVal = myBtn.MaxValue;
            this.mMinGreenButtonVal = myBtn.MinValue;

            myBtn = ConfigData.FindByButtonName(ColorShiftHelper.parmBlue);
            if (myBtn == null)
                throw new Exception("Invalid configuration data: can't find Blue button data");
            this.mBlueButtonVal = myBtn.StartingValue;
            this.mMaxBlueButtonVal = myBtn.MaxValue;
            this.mMinBlueButtonVal = myBtn.MinValue;
        }

        #region IImageEditHelper methods overriden
        //============================================================
        // Begin editing transform			(IImageEditHelper)
        public override void BeginEdit(object transformList)
        {
            //cache all the revert to values
            mRedRevertVal = mRedButtonVal;
            // The revert copies must be taken before anything in the session can write the button
            // fields, since EndEdit and EditValuesChanged compare against them.
            mGreenRevertVal = mGreenButtonVal;
            mBlueRevertVal = mBlueButtonVal;

            // Takes the transform and its operation before the base BeginEdit runs, so the
            // references already exist once the base marks the helper as modifying.
            this.GetTransformsForEditing((ITransformList)transformList);

            base.BeginEdit(transformList);
        }

        //============================================================
        // End editing transform			(IImageEditHelper)
        public override void EndEdit(bool bCommit)
        {
            // The base EndEdit runs first; the rollback below then writes the fields directly and
            // does not depend on the modifying state.
            base.EndEdit(bCommit);

            // On rollback, only channels whose value differs from the saved copy are restored and
            // re-applied, so unchanged channels cause no write to the operation.
            if (!bCommit)   //rollback changes
            {
                if (mRedButtonVal != mRedRevertVal)
                {
                    mRedButtonVal = mRedRevertVal;
                    // Each channel has its own try block, so a failure while writing red still
                    // lets green and blue be restored; the exception is discarded.
                    try
                    {
                        if (this.mColorShiftOp != null)
                        {
                            // The stored button value is passed through ReadButtonValue with the
                            // configuration data before being assigned to the operation's channel.
                            mColorShiftOp.Red = ReadButtonValue(parmRed, ConfigData, mRedButtonVal);
                        }
                    }
                    catch (System.Exception e)
                    {
                        e.ToString();
                    }
                }
                if (mGreenButtonVal != mGreenRevertVal)
                {
                    mGreenButtonVal = mGreenRevertVal;
                    try
                    {
                        if (this.mColorShiftOp != null)
                        {
                            mColorShiftOp.Green = ReadButtonValue(parmGreen, ConfigData, mGreenButtonVal);
                        }
                    }
                    catch (System.Exception e)
                    {
                        e.ToString();
                    }
                }
                if (mBlueButtonVal != mBlueRevertVal)
                {
                    mBlueButtonVal = mBlueRevertVal;
                    try
                    {
                        if (this.mColorShiftOp != null)
                        {
                            mColorShiftOp.Blue = ReadButtonValue(parmBlue, ConfigData, mBlueButtonVal);
                        }
                    }
                    catch (System.Exception e)
                    {
                        e.ToString();
                    }
                }
            }

            // Runs whether or not the edit was committed, so no transform or operation reference
            // outlives the session.
            DiscardTransformReferences();
        }

        //============================================================
        // Discard transforms reference.	(IImageEditHelper)
        public override void DiscardTransformReferences()
        {
            if (mColorShiftOp != null)
            {
                // The operation is only dropped, not released; it was obtained through the
                // transform, which is released below.
                mColorShiftOp = null;
            }

            if (mColorShiftXform != null)
            {
                // Clear mColorShiftXform first, so no other threads try to use it once we've called Release().
                ITransform xform_to_release = mColorShiftXform;
                mColorShiftXform = null;
                xform_to_release.Release();
            }
        }


        //============================================================
        // Get Transforms for editing		(IImageEditHelper)
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            //Release all old transform references
            this.DiscardTransformReferences();


            // A null list leaves both references null, so later writes only change the button
            // fields and no operation is touched.
            if (transformList != null)
            {
                // Looked up by the fixed name "CA_ColorShift"; if the list has no such entry, both
                // references stay null.
                mColorShiftXform = transformList[mXformName];

                if (mColorShiftXform != null)
                {
                    // A plain cast, so a transform whose Xform is not a color adjust operation
                    // throws InvalidCastException here.
                    mColorShiftOp = (IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation)mColorShiftXform.Xform;
                }
            }
        }

        //============================================================
        // Edit values changed				(IImageEditHelper)
        public override bool EditValuesChanged {
            get {
                // Outside an edit session the revert values are stale, so no change is ever
                // reported.
                if (!AreModifying)
                    return false;

                bool bChanged = false;

                // The checks stop at the first channel that differs; for example, with red 5 and
                // revert 0, green and blue are not compared.
                bChanged = mRedButtonVal != mRedRevertVal;

                if (!bChanged)
                    bChanged = mGreenButtonVal != mGreenRevertVal;

                if (!bChanged)
                    bChanged = mBlueButtonVal != mBlueRevertVal;

                return bChanged;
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
            // The format string "{0,N}" right-aligns an empty string in a field N wide; for
            // example, indentCount 4 gives "{0,4}" and four spaces. Zero or negative counts keep
            // no indent.
            if (indentCount > 0)
                indent = String.Format("{0," + indentCount.ToString() + "}", "");

            StringBuilder result = new StringBuilder();
            result.Append(indent);
            result.Append("ColorShiftHelper\n");
            // The base summary is indented four more spaces than this header, the same depth the
            // field lines below use.
            result.Append(base.GetSummary(indentCount + 4));

            indent += "    ";

            result.Append("\n"); result.Append(indent);
            result.Append("RedButtonVal = "); result.Append(mRedButtonVal);
            result.Append("\n"); result.Append(indent);
            result.Append("GreenButtonVal = "); result.Append(mGreenButtonVal);
            result.Append("\n"); result.Append(indent);
            result.Append("BlueButtonVal = "); result.Append(mBlueButtonVal);

            result.Append("\n"); result.Append(indent);
            result.Append("MaxRedButtonVal = "); result.Append(mMaxRedButtonVal);
            result.Append("\n"); result.Append(indent);
            result.Append("MinRedButtonVal = "); result.Append(mMinRedButtonVal);
            result.Append("\n"); result.Append(indent);
            result.Append("MaxGreenButtonVal = "); result.Append(mMaxGreenButtonVal);
            result.Append("\n"); result.Append(indent);
            result.Append("MinGreenButtonVal = "); result.Append(mMinGreenButtonVal);
            result.Append("\n"); result.Append(indent);
            result.Append("MaxBlueButtonVal = "); result.Append(mMaxBlueButtonVal);
            result.Append("\n"); result.Append(indent);
            result.Append("MinBlueButtonVal = "); result.Append(mMinBlueButtonVal);

            // Revert values and transform state are only listed during an edit session, the only
            // time they are set.
            if (AreModifying)
            {
                result.Append("\n"); result.Append(indent);
                result.Append("RedRevertVal = "); result.Append(mRedRevertVal);
                result.Append("\n"); result.Append(indent);
                result.Append("GreenRevertVal = "); result.Append(mGreenRevertVal);
                result.Append("\n"); result.Append(indent);
                result.Append("BlueRevertVal = "); result.Append(mBlueRevertVal);

                result.Append("\n"); result.Append(indent);
                result.Append("ColorShiftXform = "); 
                // The transform's contents are not printed; only whether a reference is held.
                if (mColorShiftXform != null) 
                    result.Append("{...}"); 
                else result.Append("null");

                result.Append("\n"); result.Append(indent);
                result.Append("ColorAdjustOperation = ");
                if (mColorShiftOp != null)
                {
                    result.Append("\n"); result.Append(indent);
                    result.Append("{");
                    string innerIndent = indent + "    ";

                    result.Append("\n"); result.Append(innerIndent);
                    result.Append("Red = ");
                    // These channel values are read live from the operation, so they show what
                    // ReadButtonValue produced, not the raw button values listed above.
                    result.Append(mColorShiftOp.Red);

                    result.Append("\n"); result.Append(innerIndent);
                    result.Append("Green = ");
                    result.Append(mColorShiftOp.Green);

                    result.Append("\n"); result.Append(innerIndent);
                    result.Append("Blue = ");
                    result.Append(mColorShiftOp.Blue);

                    result.Append("\n"); result.Append(indent);
                    result.Append("}");
                }
                else
                    result.Append("null");
            }

            return result.ToString();
        }

        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            // Writes are accepted only inside an edit session, so SetParameter, which calls this
            // method, has the same requirement.
            if (!AreModifying)
                throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");

            if (parmName == ColorShiftHelper.parmBlue)
            {
                // The value is stored as given; the min and max fields are not consulted here.
                mBlueButtonVal = parmValue;
                // Without a held operation only the field changes; the value still reaches a
                // transform later through IdentifyTransforms.
                if (mColorShiftOp != null)
                {
                    mColorShiftOp.Blue = ReadButtonValue(parmBlue, ConfigData, mBlueButtonVal);
                }
            }
            else if (parmName == ColorShiftHelper.parmGreen)
            {
                mGreenButtonVal = parmValue;
                if (mColorShiftOp != null)
                {
                    mColorShiftOp.Green = ReadButtonValue(parmGreen, ConfigData, mGreenButtonVal);
                }
            }
            else if (parmName == ColorShiftHelper.parmRed)
            {
                mRedButtonVal = parmValue;
                if (mColorShiftOp != null)
                {
                    mColorShiftOp.Red = ReadButtonValue(parmRed, ConfigData, mRedButtonVal);
                }
            }
            else
            {
                // Min and max names land here too, so the limits can be read but not written; the
                // rejected name is passed as the exception's parameter name.
                throw new System.ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        /// <summary>
        /// Works in or out of an edit session and accepts all nine names, the six limits and the
        /// three current values.
        /// </summary>
        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == ColorShiftHelper.parmMinBlue)
                return mMinBlueButtonVal;
            if (parmName == ColorShiftHelper.parmMaxBlue)
                return mMaxBlueButtonVal;
            if (parmName == ColorShiftHelper.parmMinGreen)
                return mMinGreenButtonVal;
            if (parmName == ColorShiftHelper.parmMaxGreen)
                return mMaxGreenButtonVal;
            if (parmName == ColorShiftHelper.parmMinRed)
                return mMinRedButtonVal;
            if (parmName == ColorShiftHelper.parmMaxRed)
                return mMaxRedButtonVal;
            if (parmName == ColorShiftHelper.parmGreen)
                return mGreenButtonVal;
            if (parmName == ColorShiftHelper.parmRed)
                return mRedButtonVal;
            if (parmName == ColorShiftHelper.parmBlue)
                return mBlueButtonVal;
            throw new System.ArgumentException("The parameter name is invalid.", parmName);
        }

        #endregion //IImageEditHelper methods overriden

        #region IImageEditHelper3 methods overrriden
        //============================================================
        // Edit Parameters					(IImageEditHelper3)
        //
        public override EditParameterDescription[] Parameters
        {
            get
            {
                // The third argument is true for exactly the six Min and Max entries and false for
                // Red, Green and Blue, the only names WriteNamedIntParameter accepts.
                EditParameterDescription[] desc = new EditParameterDescription[9] 
                { 
                    new EditParameterDescription(ParameterNames.Blue, typeof(int), false),
                    new EditParameterDescription(ParameterNames.Green, typeof(int), false),
                    new EditParameterDescription(ParameterNames.MaxBlue, typeof(int), true),
                    new EditParameterDescription(ParameterNames.MaxGreen, typeof(int), true),
                    new EditParameterDescription(ParameterNames.MaxRed, typeof(int), true),
                    new EditParameterDescription(ParameterNames.MinBlue, typeof(int), true),
                    new EditParameterDescription(ParameterNames.MinGreen, typeof(int), true),
                    new EditParameterDescription(ParameterNames.MinRed, typeof(int), true),
                    new EditParameterDescription(ParameterNames.Red, typeof(int), false)
                };

                return desc;
            }
        }

        //============================================================
        // Identify transforms				(IImageEditHelper3)
        public override void IdentifyTransforms(ITransformList xformList,
            ImageSize sourceRes, string editExclusions)
        {
            // When this edit's name appears in the comma-separated exclusion list, the transform
            // keeps whatever values it already had.
            if (CSV.Contains(editExclusions, this.Name))
                return;

            // Declared outside the try so the finally block can release whatever was obtained,
            // even if the cast or a channel write throws.
            ITransform xform = null;
            try
            {
                // This reference is released in the finally block instead of being kept in the
                // fields, so it does not disturb an edit session's held transform.
                xform = xformList[mXformName];
                IImxColorAdjustOperation colorShiftOp = (IImxColorAdjustOperation)xform.Xform;
                // All three channels are written on every call, using the current button values
                // passed through ReadButtonValue.
                colorShiftOp.Red = ReadButtonValue(ColorShiftHelper.parmRed, ConfigData, mRedButtonVal);
                colorShiftOp.Green = ReadButtonValue(ColorShiftHelper.parmGreen, ConfigData, mGreenButtonVal);
                colorShiftOp.Blue = ReadButtonValue(ColorShiftHelper.parmBlue, ConfigData, mBlueButtonVal);
            }
            finally
            {
                // Released and cleared only if the lookup returned something, so an exception
                // before assignment leaves nothing to release.
                if (xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }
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
            // Built with the parameterless constructor, so ConstructMe runs again and loads
            // starting values that the copies below then overwrite.
            ColorShiftHelper alt = new ColorShiftHelper();

            CloneBaseMembers(alt);

            // Only the serialized settings are copied; the clone has no revert values or transform
            // references and starts outside any edit session.
            alt.mRedButtonVal = this.mRedButtonVal;
            alt.mGreenButtonVal = this.mGreenButtonVal;
            alt.mBlueButtonVal = this.mBlueButtonVal;
            alt.mMaxRedButtonVal = this.mMaxRedButtonVal;
            alt.mMinRedButtonVal = this.mMinRedButtonVal;
            alt.mMaxGreenButtonVal = this.mMaxGreenButtonVal;
            alt.mMinGreenButtonVal = this.mMinGreenButtonVal;
            alt.mMaxBlueButtonVal = this.mMaxBlueButtonVal;
            alt.mMinBlueButtonVal = this.mMinBlueButtonVal;

            return alt;
        }

        //============================================================
        // Loggable							(IImagewEditHelper3)
        //
        // Only return TRUE if the color shifts are non-zero.
        public override bool LoggableModification
        {
            get
            {
                // Zero on a channel counts as no shift; for example, red 0, green 0 and blue 5 is
                // loggable, while all three at 0 is not.
                return mRedButtonVal != 0 || mGreenButtonVal != 0 || mBlueButtonVal != 0;
            }
        }

        //============================================================
        // Load from chain with order.		(IImageEditHelper3)
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder,
            IImageSource src, Object order, Object busObj, Object editOpsOnImageCollection)
        {
            // Searched by the same "CA_ColorShift" name the transform list lookups use; if no
            // match is found the button values stay as they were.
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder, 
                ColorShiftHelper.mXformName);

            if (xform == null)
                return false;

            // Unlike the transform list path, which casts the Xform property, this casts the
            // chain's transform object itself.
            IImxColorAdjustOperation   colorShiftOp = (IImxColorAdjustOperation)xform;
            double red_var = colorShiftOp.Red;
            double green_var = colorShiftOp.Green;
            double blue_var = colorShiftOp.Blue;

            // these should only be accessed once after loading from chain

            this.mRedButtonVal = ReadParmValue(ColorShiftHelper.parmRed, ConfigData, (float)red_var);
            // Each channel's double is narrowed to float and passed through ReadParmValue with the
            // configuration data to produce the int stored as the button value.
            this.mGreenButtonVal = ReadParmValue(ColorShiftHelper.parmGreen, ConfigData, (float)green_var);	
            this.mBlueButtonVal = ReadParmValue(ColorShiftHelper.parmBlue, ConfigData, (float)blue_var);

            // Runs only after a matching transform is found and all three values are read; a false
            // return leaves the cached references untouched.
            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            return true;
        }

        //============================================================
        // Convert to ROX					(IImageEditHelper3)
        //
        public override object ConvertToROXObject(ROX.Order order, Object relatedObj,
            ROX.SessionData sessionData, ICheckConversionCancellation check,
            out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            // No error value other than NoError is set anywhere in this method.
            err = Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType.NoError;

            ROX.EditCycle editCycle = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(editCycle);
            editCycle.Commit = true;
            editCycle.Renderable = false;

            editCycle.Name = new string[1];
            editCycle.Name[0] = this.Name;

            int nOps = 0;
            // Three ops for the channels, plus one for the Create op when the edit is not yet in
            // the chain; for example, an edit outside the chain gets an array of 4, one inside
            // gets 3.
            int row = 3;
            if (!InChain)
                ++row;
            editCycle.Op = new ROX.EditOp[row];

            // Red op
            editCycle.Op[nOps] = new ROX.EditOp();
            editCycle.Op[nOps].Name = parmRed;
            // The post-increment moves nOps to the next slot only after Name and Value are set, so
            // red, green and blue fill slots 0, 1 and 2.
            editCycle.Op[nOps++].Value = mRedButtonVal.ToString();

            // Green op
            editCycle.Op[nOps] = new ROX.EditOp();
            editCycle.Op[nOps].Name = parmGreen;
            editCycle.Op[nOps++].Value = mGreenButtonVal.ToString();

            // Blue op
            editCycle.Op[nOps] = new ROX.EditOp();
            editCycle.Op[nOps].Name = parmBlue;
            // Values are written as decimal strings of the button values, not the operation values
            // that ReadButtonValue produces.
            editCycle.Op[nOps++].Value = mBlueButtonVal.ToString();

            if (!InChain)
            {
                // Uses slot 3, the extra slot added above; this op carries only a Create type,
                // with no name or value.
                editCycle.Op[nOps] = new ROX.EditOp();
                editCycle.Op[nOps].Type = ROX.EditOpType.Create;
            }

            return editCycle;
        }

        //============================================================
        // Set parameter					(ISetParameter)
        //
        // For use by JobOpts, before the editHelper is in an image chain.
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == ColorShiftHelper.parmRed)
            {
                // int.Parse throws on a null, non-numeric or out-of-range string, before any field
                // is changed.
                this.WriteNamedIntParameter(paramName, int.Parse(paramValue));
                return;
            }

            if (paramName == ColorShiftHelper.parmGreen)
            {
                this.WriteNamedIntParameter(paramName, int.Parse(paramValue));
                return;
            }

            if (paramName == ColorShiftHelper.parmBlue)
            {
                this.WriteNamedIntParameter(paramName, int.Parse(paramValue));
                return;
            }

            // Parameter name not recognized.
            throw new Exception("Unrecognized param name \"" + paramName + "\" passed to ColorShiftHelper.SetParameter");
        }

        # endregion //IImageEditHelper3 methods overrriden


        /// <summary>
        /// The configuration is held in a static field, so the first access from any instance
        /// creates it and every instance then shares the same "ColorShiftConfig" data.
        /// </summary>
        private EditConfigHelper ConfigData
        {
            get 
            {
                if (mConfigData == null)
                {      
                    EditConfigHelper cfg = new EditConfigHelper("ColorShiftConfig");
                    mConfigData = cfg;
                }

                return mConfigData;
            }
        }

        /// <summary>
        /// The current channel settings in button units; they are what gets serialized, cloned,
        /// logged and converted.
        /// </summary>
        private int mRedButtonVal;
        private int mGreenButtonVal;
        private int mBlueButtonVal;

        /// <summary>
        /// Limits taken from configuration at construction; they can be read by name but are never
        /// written after construction except by Clone.
        /// </summary>
        private int mMaxRedButtonVal;
        private int mMinRedButtonVal;
        private int mMaxGreenButtonVal;
        private int mMinGreenButtonVal;
        private int mMaxBlueButtonVal;
        private int mMinBlueButtonVal;

        /// <summary>
        /// Saved by BeginEdit and compared against by EditValuesChanged and EndEdit; not
        /// serialized, so they read zero after deserialization.
        /// </summary>
        [NonSerialized]
        private int mRedRevertVal;
        [NonSerialized]
        private int mGreenRevertVal;
        [NonSerialized]
        private int mBlueRevertVal;

        /// <summary>
        /// Held only between GetTransformsForEditing and DiscardTransformReferences; this is the
        /// reference that gets released.
        /// </summary>
        [NonSerialized]
        private ITransform mColorShiftXform;

        /// <summary>
        /// Obtained from the held transform's Xform and cleared alongside it; it is never released
        /// on its own.
        /// </summary>
        [NonSerialized]
        private IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation mColorShiftOp;

        /// <summary>
        /// These mirror ParameterNames, so the names used for configuration lookups, named reads
        /// and writes, and edit ops are the same strings.
        /// </summary>
        public static readonly string parmBlue		= ParameterNames.Blue;
        public static readonly string parmGreen		= ParameterNames.Green;
        public static readonly string parmMaxBlue   = ParameterNames.MaxBlue;
        public static readonly string parmMaxGreen  = ParameterNames.MaxGreen;
        public static readonly string parmMaxRed    = ParameterNames.MaxRed;
        public static readonly string parmMinBlue   = ParameterNames.MinBlue;
        public static readonly string parmMinGreen  = ParameterNames.MinGreen;
        public static readonly string parmMinRed    = ParameterNames.MinRed;
        public static readonly string parmRed		= ParameterNames.Red;

        /// <summary>
        /// The transform name used by GetTransformsForEditing, IdentifyTransforms and
        /// LoadFromChain.
        /// </summary>
        private static string mXformName = "CA_ColorShift";

        /// <summary>
        /// Static and shared by all instances; filled lazily by the ConfigData property.
        /// </summary>
        private static EditConfigHelper mConfigData = null;

    } // class ColorShiftHelper
}
