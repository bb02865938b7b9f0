/*
 * Extends the base automatic red-eye helper with an integer correction level whose transform label
 * comes from configuration. Init reads the allowed minimum, maximum and default levels and turns
 * the level into a label through keys "CorrectionVal<n>". DoLoadFromChain maps a label back to a
 * level. BeginEdit snapshots the level and label so RevertEdits and EditValuesChanged can compare
 * against them or restore them. Named-parameter reads and writes expose the level, its bounds and
 * a defect count, and a level change rebuilds the transform collection. SetupResSelect sets the
 * resolution-select transform differently for previews and for fulfillment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Level bounds and the current level are serialized; revert snapshots and lazily read
    /// configuration values are marked NonSerialized and are not.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public abstract class AutomaticRedeyeHelperAREABase : AutomaticRedeyeHelperBase
    {
        /// <summary>
        /// Parameter names handled by the named-parameter methods below; parmCorrectionVal is also
        /// the name of the ROX edit op written by DoConvertToROXObject.
        /// </summary>
        public static readonly string parmCorrectionVal = "CorrectionVal";
        public static readonly string parmMinCorrectionVal = "PARM_MIN_CORRECTION";
        public static readonly string parmMaxCorrectionVal = "PARM_MAX_CORRECTION";

        /// <summary>
        /// Allowed range read in Init; TransformLabel rejects nonzero levels outside it, so both
        /// must be loaded before any label is computed.
        /// </summary>
        protected int mMinCorrectionVal;
        protected int mMaxCorrectionVal;
        /// <summary>
        /// Current level; 0 means no correction and maps to an empty label.
        /// </summary>
        protected int mCorrectionVal;
        [NonSerialized]
        protected int mRevertCorrectionVal;
        [NonSerialized]
        protected string mRevertTransformLabel;
        [NonSerialized]
        private string mTransformToRemoveLabel;
        [NonSerialized]
        protected string mTransformResSelectLabel;
        [NonSerialized]
        private int mTransformMinPreviewRes;

        public AutomaticRedeyeHelperAREABase(string configKeyPath)
            : this(EditNames.AREAName, configKeyPath)
        {
        }

        [NonSerialized]
        protected bool? mForceFullResDuringFulfillment = null;

        public AutomaticRedeyeHelperAREABase(string editName, string configKeyPath)
            : base(editName, configKeyPath)
        {
        }

        #region IEditFormHelper2 Members

        /// <summary>
        /// base.Init runs first; the bounds are then read before TransformLabel is called, because
        /// that method checks the level against them.
        /// </summary>
        public override void Init(string editName, IImageDataSupplier imageDataSupplier)
        {
            base.Init(editName, imageDataSupplier);

            mMinCorrectionVal = Cfg.GetInt(ConfigKeyPath, "MinCorrectionVal");
            mMaxCorrectionVal = Cfg.GetInt(ConfigKeyPath, "MaxCorrectionVal");
            // With no DefaultCorrectionVal configured, the default is the maximum level, e.g. max
            // 5 gives a starting level of 5 and label key "CorrectionVal5".
            mCorrectionVal = Cfg.GetInt(ConfigKeyPath, "DefaultCorrectionVal", mMaxCorrectionVal);

            mTransformLabel = TransformLabel(mCorrectionVal);
        }

        #endregion

        #region IImageEditHelper

        public override void BeginEdit(Object transformList)
        {
            // Taken before base.BeginEdit, so the revert values match the state at the start of
            // the edit.
            mRevertCorrectionVal = mCorrectionVal;
            mRevertTransformLabel = mTransformLabel;

            base.BeginEdit(transformList);
        }

        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);
        }

        #endregion

        #region BaseUserEditHelper

        protected override void RevertEdits()
        {
            base.RevertEdits();

            mCorrectionVal = mRevertCorrectionVal;
            mTransformLabel = mRevertTransformLabel;
        }

        /// <summary>
        /// False outside an edit; inside one, true if the base reports a change or the level or
        /// label differs from the BeginEdit snapshot.
        /// </summary>
        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                {
                    return false;
                }
                else if (!base.EditValuesChanged &&
                          mCorrectionVal == mRevertCorrectionVal &&
                          mTransformLabel == mRevertTransformLabel)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public override string GetSummary(int indentCount)
        {
            string indent = "";

            if (indentCount > 0)
            {
                // The format "{0,N}" right-aligns an empty string in N characters, e.g.
                // indentCount 3 yields three spaces.
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(indent);
            sb.Append("AutomaticRedeyeHelperAREABase\n");
            // Base lines are nested four spaces deeper; the fields below use the same extra
            // indent.
            sb.Append(base.GetSummary(indentCount + 4));

            indent += "    ";  // comparable to adding 4 above

            sb.Append("\n");
            sb.Append(indent);
            sb.Append("MaxCorrectionVal = ");
            sb.Append(mMaxCorrectionVal.ToString());
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("MinCorrectionVal = ");
            sb.Append(mMinCorrectionVal.ToString());
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("CorrectionVal = ");
            sb.Append(mCorrectionVal.ToString());
            // The revert value is printed only during an edit, the only time the snapshot is
            // meaningful.
            if (AreModifying)
            {
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("RevertCorrectionVal = ");
                sb.Append(mRevertCorrectionVal.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reverse of TransformLabel: a null label means level 0; otherwise each level from min to
        /// max is tried and the first whose label equals the current one is taken. If two levels
        /// share a label, the lower one wins.
        /// </summary>
        protected override bool DoLoadFromChain(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform)
        {
            if (mTransformLabel == null)
            {
                mCorrectionVal = 0;
            }
            else
            {
                bool bFound = false;
                // Levels in range with no configured key yield "", so an empty current label
                // matches the first such level.
                for (int tryLevel = mMinCorrectionVal; tryLevel <= mMaxCorrectionVal; ++tryLevel)
                {
                    string tryLabel = TransformLabel(tryLevel);
                    if (tryLabel == mTransformLabel)
                    {
                        mCorrectionVal = tryLevel;
                        // Runs only after a match, so subclasses read extra parameters with the
                        // level already set.
                        DoLoadFromChainGetParameters(xform);
                        bFound = true;
                        break;
                    }
                }
                // No level in the configured range produces this label, so loading fails instead
                // of guessing a level.
                if (!bFound)
                {
                    // The transform label was not on the list, but we don't have enough info to figure out
                    // what to do, so just throw;
                    throw new Exception("AutomaticRedeyeHelperAREABase.LoadFromChain could not find an AREA correction level associated with the transform label \"" + mTransformLabel + "\"");
                }
            }

            if (mCorrectionVal == 0)
            {
                // Don't count correcting at zero level as having accepted the prompt
                mExplicitlyAccepted = false;
                mExplicitlyRejected = false;
            }
            else
            {
                // Correcting at nonzero level means we have accepted the prompt
                mExplicitlyAccepted = true;
                mExplicitlyRejected = false;
            }

            return true;
        }

        /// <summary>
        /// Hook for subclasses; does nothing here.
        /// </summary>
        protected virtual void DoLoadFromChainGetParameters(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform)
        {
        }

        public override bool ReadNamedBoolParameter(string parmName)
        {
            VerifyParameterName(parmName, "AutomaticRedeyeHelperAREABase.ReadNamedBoolParameter");

            return base.ReadNamedBoolParameter(parmName);
        }

        public override int ReadNamedIntParameter(string parmName)
        {
            VerifyParameterName(parmName, "AutomaticRedeyeHelperAREABase.ReadNamedIntParameter");

            if (parmName == parmCorrectionVal)
            {
                return mCorrectionVal;
            }

            if (parmName == parmMinCorrectionVal)
            {
                return mMinCorrectionVal;
            }

            if (parmName == parmMaxCorrectionVal)
            {
                return mMaxCorrectionVal;
            }

            // Defect count is read from the transform at index 1. It is -1 when there is no
            // collection, the collection has fewer than two entries, or that entry is not an
            // advanced red-eye removal operation.
            if (parmName == AutomaticRedeyeHelperBase.parmNumDefectsFound)
            {
                int retVal = -1;

                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return retVal;
                }

                JalviRia.IImxAdvRedEyeRemovalOperation AREAXform = null;

                ITransform transform = null;
                // The transform taken from the collection is released in finally, so it is
                // released even if the cast or the NumDefects read throws.
                try
                {
                    transform = RedeyeTransformCollection[1];
                    AREAXform = transform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation;
                    if (AREAXform != null)
                    {
                        retVal = AREAXform.NumDefects;
                    }
                }
                finally
                {
                    if (transform != null)
                    {
                        transform.Release();
                        transform = null;
                    }
                }

                return retVal;
            }

            return base.ReadNamedIntParameter(parmName);
        }

        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            VerifyEditsHaveBegun("AutomaticRedeyeHelperAREABase.WriteNamedBoolParameter");

            VerifyParameterName(parmName, "AutomaticRedeyeHelperAREABase.WriteNamedBoolParameter");


            base.WriteNamedBoolParameter(parmName, parmValue);
        }

        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            // Writes are allowed only between BeginEdit and EndEdit.
            VerifyEditsHaveBegun("AutomaticRedeyeHelperAREABase.WriteNamedIntParameter");

            VerifyParameterName(parmName, "AutomaticRedeyeHelperAREABase.WriteNamedIntParameter");

            if (parmName == parmCorrectionVal)
            {
                // Writing the current value changes nothing and avoids rebuilding the collection.
                if (parmValue == mCorrectionVal)
                {
                    return;
                }

                // The label is computed before the level is stored, so an out-of-range value
                // throws and leaves both fields unchanged.
                mTransformLabel = TransformLabel(parmValue);
                mCorrectionVal = parmValue;

                // The collection is rebuilt only when one exists; otherwise the new label is used
                // when one is created.
                if (RedeyeTransformCollection != null)
                {
                    SetupTransformCollection(RedeyeTransformCollection, false);
                }

                return;
            }

            base.WriteNamedIntParameter(parmName, parmValue);
        }

        public override EditParameterDescription[] Parameters
        {
            get
            {
                List<EditParameterDescription> parameters = new List<EditParameterDescription>();
                // Only the correction level is passed false; the bounds and defect count are
                // passed true, and of these four only CorrectionVal is handled by
                // WriteNamedIntParameter.
                parameters.Add(new EditParameterDescription(parmCorrectionVal, typeof(int), false));
                parameters.Add(new EditParameterDescription(parmMaxCorrectionVal, typeof(int), true));
                parameters.Add(new EditParameterDescription(parmMinCorrectionVal, typeof(int), true));
                parameters.Add(new EditParameterDescription(parmNumDefectsFound, typeof(int), true));
                parameters.AddRange(base.Parameters);

                return parameters.ToArray();
            }
        }

        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmCorrectionVal)
            {
                // int.Parse throws on non-integer text; parsed values go through the same checks
                // and relabeling as a direct write.
                WriteNamedIntParameter(paramName, int.Parse(paramValue));
            }
            else
            {
                base.SetParameter(paramName, paramValue);
            }
        }

        /// <summary>
        /// Only the serialized level fields are copied; the revert snapshot and cached
        /// configuration values are left for the clone to fill.
        /// </summary>
        protected override void CloneBaseMembers(BaseUserEditHelper clone)
        {
            base.CloneBaseMembers(clone);

            ((AutomaticRedeyeHelperAREABase)clone).mMinCorrectionVal = this.mMinCorrectionVal;
            ((AutomaticRedeyeHelperAREABase)clone).mMaxCorrectionVal = this.mMaxCorrectionVal;
            ((AutomaticRedeyeHelperAREABase)clone).mCorrectionVal = this.mCorrectionVal;
        }

        protected override void DoConvertToROXObject(List<ROX.EditOp> editOps)
        {
            base.DoConvertToROXObject(editOps);

            ROX.EditOp editOp = null;

            // Save the correction val
            editOp = new ROX.EditOp();
            editOp.Name = parmCorrectionVal;
            // Stored as decimal text under the parameter name, after any ops the base added.
            editOp.Value = mCorrectionVal.ToString();
            editOps.Add(editOp);
        }

        #endregion

        /// <summary>
        /// Level 0 always gives "", whatever the bounds. Other levels must be within [min, max] and
        /// read key "CorrectionVal" + level, e.g. level 4 reads "CorrectionVal4", with "" when that
        /// key is unset.
        /// </summary>
        protected override string TransformLabel(int correctionLevel)
        {
            if (correctionLevel == 0)
            {
                return "";
            }
            else if (correctionLevel < mMinCorrectionVal)
            {
                throw new ArgumentOutOfRangeException("correctionLevel", correctionLevel, "correctionLevel " + correctionLevel.ToString() + " passed to AutomaticRedeyeHelperAREABase.TransformLabel is less than the minimum allowable value, " + mMinCorrectionVal.ToString());
            }
            else if (correctionLevel > mMaxCorrectionVal)
            {
                throw new ArgumentOutOfRangeException("correctionLevel", correctionLevel, "correctionLevel " + correctionLevel.ToString() + " passed to AutomaticRedeyeHelperAREABase.TransformLabel is greater than the maximum allowable value, " + mMaxCorrectionVal.ToString());
            }
            else
            {
                string configVarName = "CorrectionVal" + correctionLevel.ToString();
                string transformLabel = Cfg.GetString(ConfigKeyPath, configVarName, "");
                return transformLabel;
            }
        }

        /// <summary>
        /// When exactly one of the current and revert labels is null this reports no change;
        /// otherwise it compares the strings.
        /// </summary>
        protected override bool TransformLabelChanged
        {
            get
            {
                if (mTransformLabel == null)
                {
                    if (mRevertTransformLabel != null)
                    {
                        return false;
                    }
                }
                else if (mRevertTransformLabel == null)
                {
                    return false;
                }
                return (mTransformLabel != mRevertTransformLabel);
            }
        }

        // If bForFulfillment is true, we allow binning res select.  Otherwise, for previews,
        // we require it to only do true scaling, NOT binning.
        protected virtual void SetupResSelect(TransformCollection collection, bool bForFulfillment)
        {
            ITransform transform = null;

            try
            {
                // The res-select operation is taken from index 0 of the collection.
                transform = collection[0];
                IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation resSelectXform = transform.Xform as IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation;
                resSelectXform.UseFixedResolution = false;

                // By default, binning is probably on.  Fulfillment likes this, since
                // we want it to produce the same output size as non-edited fulfillment
                resSelectXform.RelativeResolution = 0;

                // For previews, the output size at relative resolution 0 is recorded, then
                // relative resolution starts at -1 and is stepped up by one until both dimensions
                // exceed the minimum preview size or the size equals the default.
                if (!bForFulfillment)
                {
                    // By default, fulfillment is probably using relative resolution 0,
                    // which means result will be equal or slightly larger in at least one
                    // dimension than the effective target specified in Cart.xml.
                    int defaultResX = resSelectXform.GetHorzResolution(0, 0);
                    int defaultResY = resSelectXform.GetVertResolution(0, 0);

                    // Try alternative, without the binning that may inevitably be coupled
                    // with scaling under the 0 scale setting.
                    // (NOTE: When turning of "BinResSelectAutoBin" in config, the -1 scaling
                    // still performs the default 2x4 binning.)
                    resSelectXform.RelativeResolution = -1;
                    int unBinnedScaledResX = resSelectXform.GetHorzResolution(0, 0);
                    int unBinnedScaledResY = resSelectXform.GetVertResolution(0, 0);

                    int minPreviewRes = TransformMinPreviewRes;

                    // Example with minimum 500: if -1 gives 1200x900, the loop breaks and keeps
                    // -1; if -1 gives 400x300, it steps to 0, the size equals the default, and the
                    // loop stops.
                    while (unBinnedScaledResX != defaultResX || unBinnedScaledResY != defaultResY)
                    {
                        if (unBinnedScaledResX > minPreviewRes && unBinnedScaledResY > minPreviewRes)
                        {
                            break;
                        }
                        else
                        {
                            resSelectXform.RelativeResolution = resSelectXform.RelativeResolution + 1;
                            unBinnedScaledResX = resSelectXform.GetHorzResolution(0, 0);
                            unBinnedScaledResY = resSelectXform.GetVertResolution(0, 0);
                        }
                    }

                    // If there is no unBinned -1 scaling resolution that works out
                    // exactly like default resolution, then must take the default
                    // resolution, with binning.
                    if (unBinnedScaledResX == defaultResX && unBinnedScaledResY == defaultResY)
                    {
                        resSelectXform.RelativeResolution = 0;
                    }
                }
            }
            finally
            {
                // Released in finally, so the transform is released even when a resolution call
                // throws.
                if (transform != null)
                {
                    transform.Release();
                    transform = null;
                }
            }
        }

        /// <summary>
        /// Read from configuration on first access and cached, defaulting to "" when the key is
        /// unset.
        /// </summary>
        protected virtual string TransformToRemoveLabel
        {
            get
            {
                if (mTransformToRemoveLabel == null)
                {
                    mTransformToRemoveLabel = Cfg.GetString(ConfigKeyPath, "TransformToRemoveLabel", "");
                }

                return mTransformToRemoveLabel;
            }
        }

        /// <summary>
        /// Read from configuration once and cached like TransformToRemoveLabel.
        /// </summary>
        protected virtual string TransformResSelectLabel
        {
            get
            {
                if (mTransformResSelectLabel == null)
                {
                    mTransformResSelectLabel = Cfg.GetString(ConfigKeyPath, "TransformResSelectLabel", "");
                }

                return mTransformResSelectLabel;
            }
        }

        /// <summary>
        /// Used by SetupResSelect as the size both preview dimensions must exceed; defaults to 500
        /// when unset.
        /// </summary>
        protected virtual int TransformMinPreviewRes
        {
            get
            {
                if (mTransformMinPreviewRes == 0)
                {
                    mTransformMinPreviewRes = Cfg.GetInt(ConfigKeyPath, "MinPreviewRes", 500);
                }

                return mTransformMinPreviewRes;
            }
        }

        /// <summary>
        /// Defaults to true when unset; the nullable field keeps a configured false from being
        /// reread.
        /// </summary>
        protected virtual bool ForceFullResDuringFulfillment
        {
            get
            {
                if (mForceFullResDuringFulfillment == null)
                {
                    mForceFullResDuringFulfillment = Cfg.GetBool(ConfigKeyPath, "ForceFullResDuringFulfillment", true);
                }

                return (mForceFullResDuringFulfillment == true);
            }
        }
    }
}
