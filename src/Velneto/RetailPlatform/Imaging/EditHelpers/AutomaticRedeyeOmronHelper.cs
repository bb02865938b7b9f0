/*
 * Holds the tuning parameters of a redeye-removal transform and keeps them in step with the
 * transform that the base class keeps in its redeye collection. Construction checks a transform
 * out of TransformPool, copies its values in as the effective defaults, and releases it. BeginEdit
 * snapshots every value so that EditValuesChanged can compare against it and RevertEdits can
 * restore it. Each parameter write marks the cached correction count as stale, and may clear the
 * cached face data, before pushing the single value into the collected transform. The count and
 * face data are cached so that FindCorrections runs only when needed. Values go out as ROX edit
 * ops and come back in through SetParameter.
 */
using System;
using System.Collections.Generic;
using System.Text;          // needed for StringBuilder

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;

using IMXOMRONREDEYEREMOVALOPERATIONCTRLLib;
using IMXRESSELECTOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    #region AutomaticRedeyeOmronHelper class

    // we need this class to be serializable so that it can be
    // included in imaging-internal EditOpeerationCollection in the ImageTransform
    // in the case where all of the edits are made in the AP, and the image is not rotated
    // afterwards by IDW.

    /// <summary>
    ///   AutomaticRedeyeOmronHelper supports automatically correction of redeyes via
    ///   the Omron Automatic Redeye Error Correction transform.
    /// </summary>
    [System.CLSCompliant(false)]
    [Serializable()]
    public class AutomaticRedeyeOmronHelper : AutomaticRedeyeHelperBase, IAutomaticRedeyeOmronHelper
    {
        // the constructor
        public AutomaticRedeyeOmronHelper() : this(EditNames.OmronRedEyeObliteratorName)
        {
        }

        /// <summary>
        /// Passes the edit name and a fixed label to the base, then loads defaults from a pooled
        /// transform. Construction therefore throws whenever the pool cannot supply a usable
        /// transform.
        /// </summary>
        public AutomaticRedeyeOmronHelper(string editName) : base(editName, "AutoRedEyeOmron")
        {
            ConstructMe();
        }

        // manage 0-10
        public static readonly String parmCorrectionColorLuminanceMode = "CorrectionColorLuminanceMode";
        // manage 0-1
        public static readonly String parmDbgMarkCorrection = "DbgMarkCorrection";
        // manage 0-6
        public static readonly String parmDetectionAngle = "DetectionAngle";
        // manage 0-0x3000 default 500
        public static readonly String parmDetectionThreshold = "DetectionThreshold";
        // manage 0-2
        public static readonly String parmHalationCorrectionMode = "HalationCorrectionMode";
        // manage 0-0x7fffffff default 768
        public static readonly String parmMaxFaceSize = "MaxFaceSize";
        // manage 0-0x7fffffff default 25
        public static readonly String parmMinFaceSize = "MinFaceSize";
        // manage 0-0x7fffffff default 768
        public static readonly String parmMinMajDimension = "MinMajDimension";
        // manage 0-1500
        public static readonly String parmReductionAreaCoefficient = "ReductionAreaCoefficient";
        // not modifiable yet
        public static readonly String parmSingleEyeCorrectionMode = "SingleEyeCorrectionMode";
        // read-only access to the number of faces found in FindCorrections
        public static readonly String parmNumFacesFound = "NumFacesFound";
        // not readable
        public static readonly String parmFaceDetectionData = "FaceDetectionData";

        // factory defaults are set in ConstructMe receiving them from
        // the transform
        #region OmronRedeye params
        private ImxOmronCorrectionColorLuminanceMode mCorrectionColorLuminanceMode;
        private bool mDbgMarkCorrection;
        /// <summary>
        /// These initializers are overwritten by LoadDataFromTransform during construction, so the
        /// transform's own values become the real defaults. Only mNumCorrections and
        /// mFaceDetectionData keep their initial values.
        /// </summary>
        private ImxOmronDetectionAngle mDetectionAngle = ImxOmronDetectionAngle.IMX_OREO_DETECT_UP_DOWN_THEN_SLANT_LEVEL1_IN_THRESHOLDRANGE;
        private int mDetectionThreshold = 500;
        private ImxOmronHalationCorrectionMode mHalationCorrectionMode;
        private int mMaxFaceSize = 768; // mm
        private int mMinFaceSize = 25;  // mm
        private int mMinMajDimension = 768; // mm
        /// <summary>
        /// Cache of the detected correction count with three states. CORRECTIONS_NEVER_REQUESTED
        /// (-99) means detection has not been run. CORRECTIONS_UNKNOWN (-1) means the count is
        /// stale and should be read back from the transform. Zero or more is a known count.
        /// </summary>
        private int mNumCorrections = CORRECTIONS_NEVER_REQUESTED;
        private int mReductionAreaCoefficient = 100;
        private ImxOmronSingleEyeCorrectionMode mSingleEyeCorrectionMode;
        /// <summary>
        /// Opaque face-detection result taken from the transform's FaceDetectionResults and handed
        /// back to it later so detection need not repeat. It is cleared whenever a parameter that
        /// affects detection changes.
        /// </summary>
        private object mFaceDetectionData;

        // user edit member variables

        [NonSerialized]
        private ImxOmronCorrectionColorLuminanceMode mRevertCorrectionColorLuminanceMode;
        /// <summary>
        /// The mRevert fields are NonSerialized snapshots that BeginEdit fills. They mean something
        /// only while an edit is open, and mNumCorrections has no snapshot.
        /// </summary>
        [NonSerialized]
        private bool mRevertDbgMarkCorrection;
        [NonSerialized]
        private ImxOmronDetectionAngle mRevertDetectionAngle = ImxOmronDetectionAngle.IMX_OREO_DETECT_UP_DOWN_THEN_SLANT_LEVEL1_IN_THRESHOLDRANGE;
        [NonSerialized]
        private int mRevertDetectionThreshold = 500;
        [NonSerialized]
        private ImxOmronHalationCorrectionMode mRevertHalationCorrectionMode;
        [NonSerialized]
        private int mRevertMaxFaceSize = 768;
        [NonSerialized]
        private int mRevertMinFaceSize = 25;
        [NonSerialized]
        private int mRevertMinMajDimension = 768;
        [NonSerialized]
        private int mRevertReductionAreaCoefficient = 100;
        [NonSerialized]
        private ImxOmronSingleEyeCorrectionMode mRevertSingleEyeCorrectionMode;
        [NonSerialized]
        private object mRevertFaceDetectionData;
        #endregion

        // for optimization of actual redeye checking
        private const int CORRECTIONS_NEVER_REQUESTED = -99;
        /// <summary>
        /// Set after a parameter change once a count had existed. The NumCorrections getter then
        /// reads the transform's own NumCorrections instead of running FindCorrections again.
        /// </summary>
        private const int CORRECTIONS_UNKNOWN = -1;

        /// <summary>
        /// Checks out a fresh transform and copies its ten parameter values into the fields. Any
        /// failure, including a null checkout or a missing interface, is rethrown as a plain
        /// Exception with the inner error's text. The finally block releases the checkout in every
        /// case.
        /// </summary>
        private void ConstructMe()
        {
            ITransform xform = null;
            try
            {
                xform = CheckOutRedeyeTransform();
                IImxOmronRedEyeRemovalOperation2 oreo = GetOREO(xform); // this should exist. If not, exception will be thrown
                LoadDataFromTransform(oreo);
            }
            catch (Exception ex)
            {
                throw new Exception("AutomaticRedeyeOmronHelper.ConstructMe could not load parameters. " + ex.ToString());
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

        #region BeginEdit
        /// <summary>
        /// Snapshots must be taken before the base call so they hold the pre-edit values.
        /// RevertEdits restores exactly these fields and EditValuesChanged compares against them.
        /// </summary>
        public override void BeginEdit(object transformList)
        {
            mRevertCorrectionColorLuminanceMode = mCorrectionColorLuminanceMode;
            mRevertDbgMarkCorrection = mDbgMarkCorrection;
            mRevertDetectionAngle = mDetectionAngle;
            mRevertDetectionThreshold = mDetectionThreshold;
            mRevertHalationCorrectionMode = mHalationCorrectionMode;
            mRevertMaxFaceSize = mMaxFaceSize;
            mRevertMinFaceSize = mMinFaceSize;
            mRevertMinMajDimension = mMinMajDimension;
            mRevertReductionAreaCoefficient = mReductionAreaCoefficient;
            mRevertSingleEyeCorrectionMode = mSingleEyeCorrectionMode;
            mRevertFaceDetectionData = mFaceDetectionData;

            base.BeginEdit(transformList);
        }
        #endregion

        #region EndEdit
        /// <summary>
        /// Only forwards to the base class. The commit or revert work happens through the
        /// SetUpTransform and RevertEdits overrides below.
        /// </summary>
        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);
        }
        #endregion

        // easier to check if none of the relevant variables have been modified
        #region EditValuesChanged
        public override bool EditValuesChanged
        {
            get
            {
                // Outside an edit the snapshots may be stale or never filled, so no change is
                // reported.
                if (!AreModifying) return false;

                // The face-data comparison is by reference, because the field is object. Replacing
                // or clearing the data counts as a change even if the bytes would be equal.
                if (base.EditValuesChanged ||
                   mCorrectionColorLuminanceMode != mRevertCorrectionColorLuminanceMode ||
                   mDbgMarkCorrection != mRevertDbgMarkCorrection ||
                   mDetectionAngle != mRevertDetectionAngle ||
                   mDetectionThreshold != mRevertDetectionThreshold ||
                   mFaceDetectionData != mRevertFaceDetectionData ||
                   mHalationCorrectionMode != mRevertHalationCorrectionMode ||
                   mMaxFaceSize != mRevertMaxFaceSize ||
                   mMinFaceSize != mRevertMinFaceSize ||
                   mMinMajDimension != mRevertMinMajDimension ||
                   mReductionAreaCoefficient != mRevertReductionAreaCoefficient ||
                   mSingleEyeCorrectionMode != mRevertSingleEyeCorrectionMode)
                    return true;

                return false; // all values are the same
            }
        }
        #endregion

        // returns an outline of the entire helper object
        #region GetSummary
        public override string GetSummary(int indentCount)
        {
            // The composite format pads an empty string to the given width. For example,
            // indentCount 3 builds "{0,3}", which yields three spaces. A count of zero or less
            // leaves no indent.
            string indent = "";
            string parmEq = " = ";
            if (indentCount > 0)
                indent = string.Format("{0," + indentCount.ToString() + "}", "");

            StringBuilder strBuild = new StringBuilder();

            strBuild.Append(indent);
            strBuild.Append("AutomaticRedeyeOmronHelper\n");

            // output baseclass values
            strBuild.Append(base.GetSummary(indentCount + 4));

            // Parameter lines sit four columns deeper than the header, matching the indentCount +
            // 4 passed to the base summary.
            indent += "    "; // 4 speces

            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmCorrectionColorLuminanceMode + parmEq);
            strBuild.Append(mCorrectionColorLuminanceMode.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmDbgMarkCorrection + parmEq);
            strBuild.Append(mDbgMarkCorrection.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmDetectionAngle + parmEq);
            strBuild.Append(mDetectionAngle.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmDetectionThreshold + parmEq);
            strBuild.Append(mDetectionThreshold.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmHalationCorrectionMode + parmEq);
            strBuild.Append(mHalationCorrectionMode.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmMaxFaceSize + parmEq);
            strBuild.Append(mMaxFaceSize.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmMinFaceSize + parmEq);
            strBuild.Append(mMinFaceSize.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmMinMajDimension + parmEq);
            strBuild.Append(mMinMajDimension.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmReductionAreaCoefficient + parmEq);
            strBuild.Append(mReductionAreaCoefficient.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append(parmSingleEyeCorrectionMode + parmEq);
            strBuild.Append(mSingleEyeCorrectionMode.ToString());
            
            strBuild.Append("\n");
            strBuild.Append(indent);
            strBuild.Append("FaceDetectionData" + parmEq);
            // Face data is opaque, so only its presence is shown, as null or {...}.
            if (mFaceDetectionData == null)
                strBuild.Append("null");
            else
                strBuild.Append("{...}");

            // The revert snapshot is printed only during an edit, when it is meaningful.
            if (AreModifying)
            {
                strBuild.Append("\n");
                strBuild.Append(indent);
                strBuild.Append("RevertFaceDetectionData" + parmEq);
                if (mRevertFaceDetectionData == null)
                    strBuild.Append("null");
                else
                    strBuild.Append("{...}");
            }

            return strBuild.ToString();
        }
        #endregion
        #region DoLoadFromChain
        /// <summary>
        /// Returns false without reading anything when no transform label is set. Otherwise it
        /// casts the chain transform directly to the redeye interface and copies its ten values
        /// into the fields, returning true.
        /// </summary>
        protected override bool DoLoadFromChain(IImxTransform xform)
        {
            // since it's not really a specified multi-instance transform, then we shouldn't
            // be able to get into this method unless the mTransformLabel has been set
            // this cast will throw an exception if xform is null or OmronRemoval interface is
            // not supported
            if (mTransformLabel == null) return false;

            IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 oreo = (IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2)xform;
            // the transform object is passed back by IDW serialized. qi for the operation wiull not always succeed
           
            try
            {
                // Read failures are rethrown with this method's name as prefix, so the caller sees
                // which load path failed.
                LoadDataFromTransform(oreo);
            }
            catch (Exception ex)
            {
                throw new Exception("AutomaticRedeyeOmronHelper.DoLoadFromChain could not load parameters. " + ex.ToString());
            }

            return true;
        }
        #endregion
        #region ReadNamedBoolParameter
        /// <summary>
        /// The name is validated first. Only DbgMarkCorrection is answered here, and every other
        /// name goes to the base.
        /// </summary>
        public override bool ReadNamedBoolParameter(string parmName)
        {
            VerifyParameterName(parmName, "AutomaticRedeyeOmronHelper.ReadNamedBoolParameter");

            if (parmName == AutomaticRedeyeOmronHelper.parmDbgMarkCorrection)
            {
                return mDbgMarkCorrection;
            }
            else
                return base.ReadNamedBoolParameter(parmName);
        }

        #endregion
        #region ReadNamedIntParameter
        /// <summary>
        /// Enum-valued parameters are returned as their underlying int values. This is the same
        /// form WriteNamedIntParameter accepts back.
        /// </summary>
        public override int ReadNamedIntParameter(string parmName)
        {
            VerifyParameterName(parmName, "AutomaticRedeyeOmronHelper.ReadNamedIntParameter");

            if (parmName == AutomaticRedeyeOmronHelper.parmCorrectionColorLuminanceMode)
            {
                return (int)mCorrectionColorLuminanceMode;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmDetectionAngle)
            {
                return (int)mDetectionAngle;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmDetectionThreshold)
            {
                return mDetectionThreshold;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmHalationCorrectionMode)
            {
                return (int)mHalationCorrectionMode;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmMaxFaceSize)
            {
                return mMaxFaceSize;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmMinFaceSize)
            {
                return mMinFaceSize;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmMinMajDimension)
            {
                return mMinMajDimension;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmReductionAreaCoefficient)
            {
                return mReductionAreaCoefficient;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmSingleEyeCorrectionMode)
            {
                return (int)mSingleEyeCorrectionMode;
            }

            // The defect count is computed lazily. If detection was never requested, it runs
            // FindCorrections on the collected transform through SetUpFaceDetectionResults. A
            // missing transform or interface returns -1 without changing the cached state.
            if (parmName == AutomaticRedeyeHelperBase.parmNumDefectsFound)
            {
                // try to find this out
                if (NumCorrections == CORRECTIONS_NEVER_REQUESTED)
                {
                    ITransform xform = null;
                    try
                    {
                        xform = GetRedeyeTransformFromCollection();
                        if (xform == null)
                            return CORRECTIONS_UNKNOWN;
                        IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 oreo = xform.Xform as IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2;
                        if (oreo == null)
                            return CORRECTIONS_UNKNOWN;
                        SetUpFaceDetectionResults(oreo, true);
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
                // If the state is -1, the getter reads the count from the transform. With no
                // transform in the collection, -1 is returned and the state stays unknown.
                return NumCorrections;
            }

            return base.ReadNamedIntParameter(parmName);
        }

        #endregion
        #region WriteNamedBoolParameter
        /// <summary>
        /// Writes require an open edit. A write equal to the current value changes nothing, so the
        /// transform is not touched.
        /// </summary>
        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            VerifyEditsHaveBegun("AutomaticRedeyeOmronHelper.WriteNamedBoolParameter");
            VerifyParameterName(parmName, "AutomaticRedeyeOmronHelper.WriteNamedBoolParameter");

            if (parmName == AutomaticRedeyeOmronHelper.parmDbgMarkCorrection)
            {
                if (mDbgMarkCorrection != parmValue)
                {
                    mDbgMarkCorrection = parmValue;
                    SetUpTransformForParameter(parmName);
                }
            }
            else
                base.WriteNamedBoolParameter(parmName, parmValue); // throws unknown parameter
        }
        #endregion
        #region WriteNamedIntParameter
        /// <summary>
        /// Enum parameters are range-checked against their enum type, while plain ints are stored
        /// as given. Each handled branch returns, so only unrecognised names reach the base, which
        /// rejects them.
        /// </summary>
        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            VerifyEditsHaveBegun("AutomaticRedeyeOmronHelper.WriteNamedIntParameter");
            VerifyParameterName(parmName, "AutomaticRedeyeOmronHelper.WriteNamedIntParameter");

            if (parmName == AutomaticRedeyeOmronHelper.parmCorrectionColorLuminanceMode)
            {
                VerifyIntParameterValueToEnumType(parmName, parmValue, typeof(ImxOmronCorrectionColorLuminanceMode));
                // Comparing as int skips same-value writes, which keeps the cached count and face
                // data valid.
                if ((int)mCorrectionColorLuminanceMode != parmValue)
                {
                    mCorrectionColorLuminanceMode = (ImxOmronCorrectionColorLuminanceMode)parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmDetectionAngle)
            {
                VerifyIntParameterValueToEnumType(parmName, parmValue, typeof(ImxOmronDetectionAngle));
                if ((int)mDetectionAngle != parmValue)
                {
                    mDetectionAngle = (ImxOmronDetectionAngle)parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmDetectionThreshold)
            {
                // no legal value checking
                if (mDetectionThreshold != parmValue)
                {
                    // Example: with the threshold at 500, writing 600 stores it and then calls
                    // SetUpTransformForParameter. That drops the face data and marks a known count
                    // as -1 before pushing 600 into the transform.
                    mDetectionThreshold = parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmHalationCorrectionMode)
            {
                VerifyIntParameterValueToEnumType(parmName, parmValue, typeof(ImxOmronHalationCorrectionMode));
                if ((int)mHalationCorrectionMode != parmValue)
                {
                    mHalationCorrectionMode = (ImxOmronHalationCorrectionMode)parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmMaxFaceSize)
            {
                // no verification
                if (mMaxFaceSize != parmValue)
                {
                    mMaxFaceSize = parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmMinFaceSize)
            {
                // no verification
                if (mMinFaceSize != parmValue)
                {
                    mMinFaceSize = parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmMinMajDimension)
            {
                // no verification
                if (mMinMajDimension != parmValue)
                {
                    mMinMajDimension = parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmReductionAreaCoefficient)
            {
                // no verification
                if (mReductionAreaCoefficient != parmValue)
                {
                    mReductionAreaCoefficient = parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            if (parmName == AutomaticRedeyeOmronHelper.parmSingleEyeCorrectionMode)
            {
                VerifyIntParameterValueToEnumType(parmName, parmValue, typeof(ImxOmronSingleEyeCorrectionMode));
                if ((int)mSingleEyeCorrectionMode != parmValue)
                {
                    mSingleEyeCorrectionMode = (ImxOmronSingleEyeCorrectionMode)parmValue;
                    SetUpTransformForParameter(parmName);
                }
                return;
            }

            base.WriteNamedIntParameter(parmName, parmValue); // throws unknown parameter

        }
        #endregion

        #region Parameters
        public override EditParameterDescription[] Parameters
        {
            get
            {
                // Helper-specific descriptions come first, followed by the base ones.
                // NumFacesFound and FaceDetectionData are not listed.
                List<EditParameterDescription> parms = new List<EditParameterDescription>();
                parms.Add(new EditParameterDescription(parmCorrectionColorLuminanceMode, typeof(int), false));
                parms.Add(new EditParameterDescription(parmDbgMarkCorrection, typeof(bool), false));
                parms.Add(new EditParameterDescription(parmDetectionAngle, typeof(int), false));
                parms.Add(new EditParameterDescription(parmDetectionThreshold, typeof(int), false));
                parms.Add(new EditParameterDescription(parmHalationCorrectionMode, typeof(int), false));
                parms.Add(new EditParameterDescription(parmMaxFaceSize, typeof(int), false));
                parms.Add(new EditParameterDescription(parmMinFaceSize, typeof(int), false));
                parms.Add(new EditParameterDescription(parmMinMajDimension, typeof(int), false));
                parms.Add(new EditParameterDescription(parmReductionAreaCoefficient, typeof(int), false));
                parms.Add(new EditParameterDescription(parmSingleEyeCorrectionMode, typeof(int), false));
                
                parms.AddRange(base.Parameters);
                
                return parms.ToArray();
            }
        }

        #endregion
        #region Clone
        /// <summary>
        /// The default constructor checks out a transform and loads its defaults. CloneBaseMembers
        /// then overwrites those defaults with this instance's current values.
        /// </summary>
        public override Object Clone()
        {
            AutomaticRedeyeOmronHelper omronHelper = new AutomaticRedeyeOmronHelper();
            CloneBaseMembers(omronHelper);
            return omronHelper;

        }

        /// <summary>
        /// Copies current values, not revert snapshots. Reading this.NumCorrections may query the
        /// collected transform when the count is -1. Face data is copied element by element when it
        /// is a byte array and becomes null otherwise.
        /// </summary>
        protected override void CloneBaseMembers(BaseUserEditHelper clone)
        {
            base.CloneBaseMembers(clone);   // calls baseclasses all the way up
            ((AutomaticRedeyeOmronHelper)clone).mCorrectionColorLuminanceMode = mCorrectionColorLuminanceMode;
            ((AutomaticRedeyeOmronHelper)clone).mDbgMarkCorrection = mDbgMarkCorrection;
            ((AutomaticRedeyeOmronHelper)clone).mDetectionAngle = mDetectionAngle;
            ((AutomaticRedeyeOmronHelper)clone).mDetectionThreshold = mDetectionThreshold;
            ((AutomaticRedeyeOmronHelper)clone).mHalationCorrectionMode = mHalationCorrectionMode;
            ((AutomaticRedeyeOmronHelper)clone).mMaxFaceSize = mMaxFaceSize;
            ((AutomaticRedeyeOmronHelper)clone).mMinFaceSize = mMinFaceSize;
            ((AutomaticRedeyeOmronHelper)clone).mMinMajDimension = mMinMajDimension;
            ((AutomaticRedeyeOmronHelper)clone).mReductionAreaCoefficient = mReductionAreaCoefficient;
            ((AutomaticRedeyeOmronHelper)clone).mSingleEyeCorrectionMode = mSingleEyeCorrectionMode;
            ((AutomaticRedeyeOmronHelper)clone).NumCorrections = this.NumCorrections;
            ((AutomaticRedeyeOmronHelper)clone).mFaceDetectionData = CopyFaceDetectionDataArray();
        }

                #endregion
        #region LoggableModification
        /// <summary>
        /// Where will this editHelper object reside and be available to
        /// event logging for search, navigation and inclusion.
        /// AP staging orders and print jobs use this property to determine in
        /// which event logs users and events should be logged.
        /// Event log entries describing the edits performed by a user are not included
        /// in log entries in stores unless the staging order has been accepted.
        /// </summary>
        public override bool LoggableModification
        {
            get
            {
                // Requires explicit acceptance and a positive count. Both -99 and -1 make this
                // false, though reading the count may first resolve -1 from the transform.
                return mExplicitlyAccepted && (this.NumCorrections > 0);
            }
        }
        #endregion

        /// <summary>
        /// Each parameter is written as its name plus its ToString text, so enums go out by name.
        /// The count and face data are not written, so a reloaded helper must detect again.
        /// </summary>
        protected override void DoConvertToROXObject(List<ROX.EditOp> editOps)
        {
            // base saves transform label
            base.DoConvertToROXObject(editOps);

            ROX.EditOp edit = null;

            edit = new ROX.EditOp();
            edit.Name = parmCorrectionColorLuminanceMode;
            edit.Value = mCorrectionColorLuminanceMode.ToString();
            editOps.Add(edit);


            edit = new ROX.EditOp();
            edit.Name = parmDbgMarkCorrection;
            edit.Value = mDbgMarkCorrection.ToString();
            editOps.Add(edit);

            edit = new ROX.EditOp();
            edit.Name = parmDetectionAngle;
            edit.Value = mDetectionAngle.ToString();
            editOps.Add(edit);

            edit = new ROX.EditOp();
            edit.Name = parmDetectionThreshold;
            edit.Value = mDetectionThreshold.ToString();
            editOps.Add(edit);

            edit = new ROX.EditOp();
            edit.Name = parmHalationCorrectionMode;
            edit.Value = mHalationCorrectionMode.ToString();
            editOps.Add(edit);

            edit = new ROX.EditOp();
            edit.Name = parmMaxFaceSize;
            edit.Value = mMaxFaceSize.ToString();
            editOps.Add(edit);

            edit = new ROX.EditOp();
            edit.Name = parmMinFaceSize;
            edit.Value = mMinFaceSize.ToString();
            editOps.Add(edit);

            edit = new ROX.EditOp();
            edit.Name = parmMinMajDimension;
            edit.Value = mMinMajDimension.ToString();
            editOps.Add(edit);

            edit = new ROX.EditOp();
            edit.Name = parmReductionAreaCoefficient;
            edit.Value = mReductionAreaCoefficient.ToString();
            editOps.Add(edit);

            edit = new ROX.EditOp();
            edit.Name = parmSingleEyeCorrectionMode;
            edit.Value = mSingleEyeCorrectionMode.ToString();
            editOps.Add(edit);
        }

        /// <summary>
        /// Writes during load can leave the count at -1. Forcing it back to -99 makes the next
        /// count request run FindCorrections instead of reading a transform count that may not
        /// match.
        /// </summary>
        public override void SetParameterDuringROXLoad(string paramName, string paramValue)
        {
            SetParameter(paramName, paramValue);
            if (mNumCorrections == CORRECTIONS_UNKNOWN)
                mNumCorrections = CORRECTIONS_NEVER_REQUESTED;
        }

        /// <summary>
        /// Every branch writes through WriteNamed*Parameter, so it passes their
        /// VerifyEditsHaveBegun check. Enum text is parsed ignoring case, and ints use Int32.Parse.
        /// Malformed text throws from the parse call before anything is stored.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmDbgMarkCorrection)
            {
                WriteNamedBoolParameter(paramName, bool.Parse(paramValue));
            }
            else if (paramName == parmCorrectionColorLuminanceMode)
            {
                WriteNamedIntParameter(paramName, (int)Enum.Parse(typeof(ImxOmronCorrectionColorLuminanceMode),  paramValue, true));
            }
            else if (paramName == parmDetectionAngle)
            {
                WriteNamedIntParameter(paramName, (int)Enum.Parse(typeof(ImxOmronDetectionAngle), paramValue, true));
            }
            else if (paramName == parmHalationCorrectionMode)
            {
                WriteNamedIntParameter(paramName, (int)Enum.Parse(typeof(ImxOmronHalationCorrectionMode), paramValue, true));

            }
            else if (paramName == parmSingleEyeCorrectionMode)
            {
                WriteNamedIntParameter(paramName, (int)Enum.Parse(typeof(ImxOmronSingleEyeCorrectionMode), paramValue, true));
            }
            else if (paramName == parmDetectionThreshold || 
                paramName == parmMaxFaceSize || 
                paramName == parmMinFaceSize || 
                paramName == parmMinMajDimension || 
                paramName == parmReductionAreaCoefficient)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else
            {
                base.SetParameter(paramName, paramValue);
            }
        }

        protected override string CollectionName
        {
            // Fixed name returned to the base class for this helper's transform collection.
            get { return "OREO_Collection"; }
        }
        protected override void SetupTransformCollection(Transforms.TransformCollection collection, bool bForFulfillment)
        {
            // Whether the collection started empty is recorded before clearing, because it decides
            // below whether the helper's values are pushed into the new transform.
            bool bEmptyWhenStarting = collection.Count == 0;
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1); // do it this way since ItemCollection.Clear wouldn't destroy transform objects
            }

            // When redeye removal is off, the collection is left empty and no transform is checked
            // out.
            if (!ApplyingRedeyeRemoval)
                return;
            ITransform xform = null;
            try
            {
                xform = CheckOutRedeyeTransform();
                IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 oreo = GetOREO(xform);
                collection.Add(xform);
                if (bEmptyWhenStarting)
                {
                    SetDataToTransform(oreo);
                }
                // With fetch set, this runs FindCorrections if detection was never requested, or
                // reads the transform's count if it is -1.
                SetUpFaceDetectionResults(oreo, true);

                // A zero count removes the transform again, so the collection ends empty and no
                // correction is applied.
                if (NumCorrections == 0)
                {
                    collection.Remove(xform);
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
        /// The base revert runs first, then every snapshotted field is restored. mNumCorrections is
        /// not restored and keeps whatever state the edits left.
        /// </summary>
        protected override void RevertEdits()
        {
            base.RevertEdits();

            mCorrectionColorLuminanceMode = mRevertCorrectionColorLuminanceMode;
            mDbgMarkCorrection = mRevertDbgMarkCorrection;
            mDetectionAngle = mRevertDetectionAngle;
            mDetectionThreshold = mRevertDetectionThreshold;
            mHalationCorrectionMode = mRevertHalationCorrectionMode;
            mMaxFaceSize = mRevertMaxFaceSize;
            mMinFaceSize = mRevertMinFaceSize;
            mMinMajDimension = mRevertMinMajDimension;
            mReductionAreaCoefficient = mRevertReductionAreaCoefficient;
            mSingleEyeCorrectionMode = mRevertSingleEyeCorrectionMode;
            mFaceDetectionData = mRevertFaceDetectionData;
        }

        /// <summary>
        /// On commit, only face data is synced, without forcing detection. Otherwise all ten values
        /// are pushed into the transform. It returns false when the collection has no transform or
        /// the transform lacks the interface, and true after a successful update. The transform is
        /// released either way.
        /// </summary>
        protected override bool SetUpTransform(bool bCommit)
        {
            ITransform xform = null;
            bool channelGood = false;

            try
            {
                xform = GetRedeyeTransformFromCollection();
                if (xform == null)
                    return false;
                IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 oreo = xform.Xform as IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2;
                if (oreo == null)
                    return false;

                if (bCommit)
                    SetUpFaceDetectionResults(oreo, false);
                else
                    SetDataToTransform(oreo);
                channelGood = true;
            }
            finally
            {
                if (xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }
            return channelGood;
        }

        /// <summary>
        /// The getter resolves -1 by reading the collected transform's count. With no transform the
        /// state stays -1. The direct cast throws if the transform lacks the interface. The setter
        /// stores the raw value with no checks.
        /// </summary>
        private int NumCorrections
        {
            get
            {
                if (mNumCorrections == CORRECTIONS_UNKNOWN)
                {
                    ITransform xform = GetRedeyeTransformFromCollection();
                    if (xform != null)
                    {
                        try
                        {
                            mNumCorrections = ((IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2)xform.Xform).NumCorrections;
                        }
                        finally
                        {
                            xform.Release();
                        }
                    }
                    // else it will remain unknown
                }
                return mNumCorrections;
            }
            set
            {
                mNumCorrections = value;
            }
        }

        #region Utility Methods
        /// <summary>
        /// Always checks out under the first transform label. A null result throws, and the caller
        /// must Release the returned transform.
        /// </summary>
        private ITransform CheckOutRedeyeTransform()
        {
            ITransform xform = TransformPool.CheckOut(TransformLabel(0));
            if (xform == null)
            {
                throw new Exception("TransformPool.CheckOut(\"" + TransformLabel(0) + "\") returned null");
            }
            return xform;
        }

        /// <summary>
        /// Converts a checked-out transform to the redeye interface. It throws on a null argument
        /// or a missing interface instead of returning null.
        /// </summary>
        private IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 GetOREO(ITransform xformRedeye)
        {
            if (xformRedeye == null)
                throw new ArgumentNullException("GetOREO received null redeye transform");

            IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 oreo = xformRedeye.Xform as IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2;           
            if (oreo == null)
            {
                throw new Exception("While in AutomaticRedeyeOmronHelper.SetupTransformCollection, the transform for redeye does not implement IImxOmronRedEyeRemovalOperation2");
            }

            return oreo;
        }

        /// <summary>
        /// Returns the first element of the redeye collection, or null when the collection is
        /// missing or empty. Callers release the result in their finally blocks.
        /// </summary>
        private ITransform GetRedeyeTransformFromCollection()
        {
            if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 1)
            {
                return null;
            }
            return RedeyeTransformCollection[0];
        }

        /// <summary>
        /// Copies the same ten parameters that SetDataToTransform writes. The count and face data
        /// are left untouched.
        /// </summary>
        private void LoadDataFromTransform(IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 oreo)
        {
            mCorrectionColorLuminanceMode = oreo.CorrectionColorLuminanceMode;
            mDbgMarkCorrection = oreo.DbgMarkCorrection;
            mDetectionAngle = oreo.DetectionAngle;
            mDetectionThreshold = oreo.DetectionThreshold;
            mHalationCorrectionMode = oreo.HalationCorrectionMode;
            mMaxFaceSize = oreo.MaxFaceSize;
            mMinFaceSize = oreo.MinFaceSize;
            mMinMajDimension = oreo.MinMajDimension;
            mReductionAreaCoefficient = oreo.ReductionAreaCoefficient;
            mSingleEyeCorrectionMode = oreo.SingleEyeCorrectionMode;
        }

        /// <summary>
        /// Mirror of LoadDataFromTransform. It pushes all ten parameters at once, as SetUpTransform
        /// and SetupTransformCollection need.
        /// </summary>
        private void SetDataToTransform(IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 oreo)
        {
            oreo.CorrectionColorLuminanceMode = mCorrectionColorLuminanceMode;
            oreo.DbgMarkCorrection = mDbgMarkCorrection;
            oreo.DetectionAngle = mDetectionAngle;
            oreo.DetectionThreshold = mDetectionThreshold;
            oreo.HalationCorrectionMode = mHalationCorrectionMode;
            oreo.MaxFaceSize = mMaxFaceSize;
            oreo.MinFaceSize = mMinFaceSize;
            oreo.MinMajDimension = mMinMajDimension;
            oreo.ReductionAreaCoefficient = mReductionAreaCoefficient;
            oreo.SingleEyeCorrectionMode = mSingleEyeCorrectionMode;
        }

        /// <summary>
        /// Parameters that change detection (angle, threshold, face sizes, MinMajDimension) drop
        /// the face data and mark the count stale. Correction-only parameters keep the face data
        /// but mark the count stale. DbgMarkCorrection invalidates nothing. A count of -99 stays
        /// -99, so detection still runs fresh later.
        /// </summary>
        private void SetUpTransformForParameter(string parmName)
        {
            // if we set any of these parameters manually, let's at least zero out those
            // internal values we are storing, for debugging purpose to prove the transform
            // object has these values at commit time
            if (parmName == parmDetectionAngle ||
                parmName == parmDetectionThreshold ||
                parmName == parmMaxFaceSize ||
                parmName == parmMinFaceSize ||
                parmName == parmMinMajDimension)
            {
                mFaceDetectionData = null;
                // Example: with a known count of 3, changing MinFaceSize clears the data and sets
                // -1. The next defect-count read then takes oreo.NumCorrections from the
                // transform.
                if (NumCorrections != CORRECTIONS_NEVER_REQUESTED)
                    NumCorrections = -1;
            }
            else if (parmName == parmCorrectionColorLuminanceMode ||
                parmName == parmHalationCorrectionMode ||
                parmName == parmReductionAreaCoefficient ||
                parmName == parmSingleEyeCorrectionMode)
            {
                if (NumCorrections != CORRECTIONS_NEVER_REQUESTED)
                    NumCorrections = -1;
            }

            IImxOmronRedEyeRemovalOperation2 oreo = null;
            ITransform xform = null;

            try
            {
                xform = GetRedeyeTransformFromCollection();
                // With no collected transform, the value lives only in the helper until
                // SetDataToTransform pushes it later.
                if (xform == null)
                    return;
                oreo = xform.Xform as IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2;
                if (oreo == null)
                    return;

                if (parmName == AutomaticRedeyeOmronHelper.parmCorrectionColorLuminanceMode)
                {
                    oreo.CorrectionColorLuminanceMode = mCorrectionColorLuminanceMode;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmDbgMarkCorrection)
                {
                    oreo.DbgMarkCorrection = mDbgMarkCorrection;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmDetectionAngle)
                {
                    oreo.DetectionAngle = mDetectionAngle;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmDetectionThreshold)
                {
                    oreo.DetectionThreshold = mDetectionThreshold;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmHalationCorrectionMode)
                {
                    oreo.HalationCorrectionMode = mHalationCorrectionMode;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmMaxFaceSize)
                {
                    oreo.MaxFaceSize = mMaxFaceSize;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmMinFaceSize)
                {
                    oreo.MinFaceSize = mMinFaceSize;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmMinMajDimension)
                {
                    oreo.MinMajDimension = mMinMajDimension;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmReductionAreaCoefficient)
                {
                    oreo.ReductionAreaCoefficient = mReductionAreaCoefficient;
                }
                else if (parmName == AutomaticRedeyeOmronHelper.parmSingleEyeCorrectionMode)
                {
                    oreo.SingleEyeCorrectionMode = mSingleEyeCorrectionMode;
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
        /// Works through the count states. With fetch set, -99 turns on retention and runs
        /// FindCorrections, while -1 reads the transform's count. Afterwards, a still-unknown count
        /// with no data turns retention off. A known count either captures the transform's results
        /// the first time or feeds cached results back, and leaves retention on.
        /// </summary>
        private void SetUpFaceDetectionResults(IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.IImxOmronRedEyeRemovalOperation2 oreo, bool fetchNumCorrections)
        {
            if (fetchNumCorrections)
            {
                if (mNumCorrections == CORRECTIONS_NEVER_REQUESTED)
                {
                    // Retention must be on before FindCorrections, or the face results are not
                    // kept for the FaceDetectionResults read below.
                    oreo.RetainFaceDetectionResults = true;
                    mNumCorrections = oreo.FindCorrections();
                }
                else if (mNumCorrections == CORRECTIONS_UNKNOWN)
                {
                    mNumCorrections = oreo.NumCorrections;
                }
            }

            // if we only want data, but don't know number
            if (mNumCorrections == CORRECTIONS_UNKNOWN)
            {
                if (mFaceDetectionData == null)
                {
                    // only when we don't have data do we want to tell omron to quit returning it
                    oreo.RetainFaceDetectionResults = false;
                    return;
                }
            }
            // else if mNumCorrections is known
            else if (mNumCorrections >= 0)
            {
                if (mFaceDetectionData == null)
                {
                    // Example: on the first run FindCorrections returns 2 with no cached data. The
                    // results are read here and kept for later calls and clones.
                    mFaceDetectionData = oreo.FaceDetectionResults;
                }
                else
                {
                    // Giving the cached results back lets the transform reuse them instead of
                    // detecting faces again.
                    oreo.FaceDetectionResults = mFaceDetectionData;
                }
                oreo.RetainFaceDetectionResults = true;
            }
        }

        /// <summary>
        /// Produces a separate byte array so a clone never shares the original's buffer.
        /// Non-byte-array data yields null, as does missing data.
        /// </summary>
        private Object CopyFaceDetectionDataArray()
        {
            if (mFaceDetectionData == null)
            {
                return null;
            }

            byte[] bytes = mFaceDetectionData as byte[];
            if (bytes == null)
            {
                return null;
            }

            byte[] dest = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                dest[i] = bytes[i];
            }
            return dest;
        }

        #endregion
    }

    #endregion
}
