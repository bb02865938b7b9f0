/*
 * Wraps a red-eye removal transform from the JalviRia library as an edit helper that keeps an
 * automatic defect correction level, an auto-detect switch and the detected defect vectors, and
 * also drives manual correction through a center point, a correction level, accept and undo
 * parameters. Configuration supplies the starting level, its allowed range and the auto-detect
 * setting when the helper is built. Within an edit, BeginEdit snapshots level, switch and vectors;
 * the named Write methods store new values and push them into the transform at index 1 of
 * RedeyeTransformCollection; SetUpTransform copies state into or out of that transform;
 * RevertEdits restores the snapshot. State is saved as ROX edit ops and restored through
 * SetParameter.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>Class AutomaticRedeyeV2Helper provides functionality to operate Omron red-eye detection &
    /// removal functionality. It alters defect correction level which affects detecting weak
    /// defects, and can globally enable/disable automatic red-eye detection. It also supports manual
    /// red-eye correction (setting an eye center and correction level, accepting it, and undoing the
    /// last manual correction).</summary>
    /// <seealso
    /// cref="Velneto.RetailPlatform.Imaging.EditHelpers.AutomaticRedeyeHelperAREABase"></seealso>
    [Serializable]
    [CLSCompliant(false)]
    public class AutomaticRedeyeV2Helper : AutomaticRedeyeHelperAREABase, IAutomaticRedeyeV2Helper
    {
        // Explicitly enumerate edit parameters to minimize typos
        public static readonly string parmDefectCorrectionLevel = "DefectCorrectionLevel";            // double
        public static readonly string parmMinDefectCorrectionLevel = "MinDefectCorrectionLevel";      // double, read only
        public static readonly string parmMaxDefectCorrectionLevel = "MaxDefectCorrectionLevel";      // double, read only
        public static readonly string parmDisableAutoDetect = "DisableAutoDetect";                    // bool
        /// <summary>
        /// Both coordinates of this parameter must lie in [0,1]; WriteNamedEditParameter rejects
        /// anything else, including the (-1,-1) value the helper uses internally for "no center".
        /// </summary>
        public static readonly string parmManualRedEyeCenter = "ManualRedEyeCenter";                  // NormalizedXYCoord
        public static readonly string parmManualRedEyeCorrectionLevel = "ManualRedEyeCorrectionLevel";   // double
        public static readonly string parmAcceptManualRedEyeCorrection = "AcceptManualRedEyeCorrection";  // bool
        public static readonly string parmNumManualDefectsFound = "NumManualDefectsFound";                // int
        public static readonly string parmUndoLastManualRedEyeCorrection = "UndoLastManualRedEyeCorrection";   // bool
        /// <summary>
        /// Carries the defect vectors as an opaque object holding a byte array; in text form, as
        /// used by SetParameter and DoConvertToROXObject, it travels as base64.
        /// </summary>
        public static readonly string parmDefectAndCorrectionLevelResults = "DefectAndCorrectionLevelResults"; // byte array
        public static readonly string parmCorrectionLevelOfLastAcceptedManualRedEyeCorrection = "CorrectionLevelOfLastAcceptedManualRedEyeCorrection"; // double

        /// <summary>
        /// Starts at 0.0 but ConstructMe always overwrites it from configuration; later writes are
        /// accepted only when CheckCorrectionLevelRange passes.
        /// </summary>
        private double mDefectCorrectionLevel = 0.0;
        /// <summary>
        /// The minimum and maximum are read from configuration by ConstructMe and never written
        /// afterwards; they bound both the automatic and the manual correction levels.
        /// </summary>
        private double mMinDefectCorrectionLevel;
        private double mMaxDefectCorrectionLevel;
        /// <summary>
        /// Replaced by the configured value in ConstructMe, so this initializer never survives
        /// construction.
        /// </summary>
        private bool mDisableAutoDetect = false;
        /// <summary>
        /// True once a manual center or manual level has actually reached the transform and has not
        /// yet been accepted, cleared or reset; it gates the manual part of GetSummary, the
        /// short-circuits for unchanged manual values and the branch taken by
        /// UndoLastManualRedEyeCorrection.
        /// </summary>
        private bool mDoingManualRedEyeEdit = false;
        /// <summary>
        /// Set when an accept reaches the transform; RevertEdits is the only place that clears it,
        /// so it outlives EndEdit and ResetManualRedEyeParameters. EditValuesChanged and
        /// LoggableModification both read it.
        /// </summary>
        private bool mOneOrMoreManualCorrectionsAccepted = false;
        /// <summary>
        /// ResetManualRedEyeParameters copies the automatic level into this, so a new manual
        /// correction starts from the current automatic level.
        /// </summary>
        private double mManualRedEyeCorrectionLevel = 0.0;
        /// <summary>
        /// (-1,-1) lies outside the [0,1] range that writes accept, so this value means no manual
        /// center has been chosen.
        /// </summary>
        private NormalizedXYCoord mManualRedEyeCenter = new NormalizedXYCoord(-1.0, -1.0);
        /// <summary>
        /// ResetManualRedEyeParameters assigns this very instance back to mManualRedEyeCenter
        /// rather than a new coordinate.
        /// </summary>
        private NormalizedXYCoord mDefaultManualRedEyeCenter = new NormalizedXYCoord(-1.0, -1.0);
        /// <summary>
        /// Mirrors the last value written to AcceptManualRedEyeCorrection; it is reset to false
        /// right after the accept or clear reaches the transform.
        /// </summary>
        private bool mAcceptManualRedEyeCorrection = false;
        /// <summary>
        /// Filled by VectorsToBytearray and handed back through BytearrayToVectors;
        /// DoConvertToROXObject treats it as a byte array. Null means no vectors are stored yet,
        /// which makes SetupTransformCollection run defect detection to fill it.
        /// </summary>
        private object mDefectVectors = null;

        /// <summary>
        /// The revert snapshot is not serialized, so a deserialized helper holds default values
        /// here until the next BeginEdit takes a fresh snapshot.
        /// </summary>
        [NonSerialized()]
        private double mRevertDefectCorrectionLevel = 0.0;
        [NonSerialized()]
        private bool mRevertDisableAutoDetect = false;
        [NonSerialized()]
        private object mRevertDefectVectors = null;

        /// <summary>Initializes a new instance of the <see
        /// cref="AutomaticRedeyeV2Helper"></see>
        /// class.</summary>
        public AutomaticRedeyeV2Helper()
            : this(EditNames.AREAName)
        {
        }

        /// <summary>Initializes a new instance of the <see
        /// cref="AutomaticRedeyeV2Helper"></see>
        /// class.</summary>
        /// <remarks>Normally, editName argument should be EditNames.AREAName, or entity that derives from
        /// this class should call this one with constant (EditName) that is unique to the derived
        /// class</remarks>
        public AutomaticRedeyeV2Helper(string editName)
            : base(editName, "AutoRedEyeV2")
        {
            // Construction fails with an exception when any of the four configuration values is
            // missing, so every instance, including clones, needs that configuration present.
            ConstructMe();
        }

        /// <summary>Fetch constant parameters from external configuration.</summary>
        private void ConstructMe()
        {
            string config_value;
            // Values are fetched one at a time and each missing one throws before the next is
            // read; a value that is present but not parsable makes the Convert call throw instead.
            config_value = ConfigData.FindByParmName(parmDisableAutoDetect);
            if (config_value == null)
            {
                throw new Exception("Invalid configuration data: can't find  DisableAutoDetect");
            }
            // Convert.ToBoolean accepts "True" or "False" in any letter case; any other text
            // throws a FormatException.
            mDisableAutoDetect = Convert.ToBoolean(config_value);

            config_value = ConfigData.FindByParmName(parmDefectCorrectionLevel);
            if (config_value == null)
            {
                throw new Exception("Invalid configuration data: can't find DefectCorrectionLevel");
            }
            // Parsing with the invariant culture means a configured "0.25" yields 0.25 whatever
            // the machine's regional settings are.
            mDefectCorrectionLevel = Convert.ToDouble(config_value, NumberFormatInfo.InvariantInfo);
            //Start TD21030
            config_value = ConfigData.FindByParmName(parmMinDefectCorrectionLevel);
            if (config_value == null)
            {
                throw new Exception("Invalid configuration data: can't find MinDefectCorrectionLevel");
            }
            // Together with the maximum this defines the inclusive range used by
            // CheckCorrectionLevelRange; nothing here checks that the minimum is not above the
            // maximum.
            mMinDefectCorrectionLevel = Convert.ToDouble(config_value,NumberFormatInfo.InvariantInfo);

            config_value = ConfigData.FindByParmName(parmMaxDefectCorrectionLevel);
            if (config_value == null)
            {
                throw new Exception("Invalid configuration data: can't find MaxDefectCorrectionLevel");
            }
            mMaxDefectCorrectionLevel = Convert.ToDouble(config_value, NumberFormatInfo.InvariantInfo);
            //End TD21030
        }

        /// <inheritdoc ></inheritdoc>
        public override void BeginEdit(object transformList)
        {
            // Remember current values - for reverting
            mRevertDefectCorrectionLevel = mDefectCorrectionLevel;
            // The snapshot is taken before base.BeginEdit runs, so anything the base class does
            // while starting the edit cannot leak into the values RevertEdits restores.
            mRevertDisableAutoDetect = mDisableAutoDetect;
            mRevertDefectVectors = mDefectVectors;

            base.BeginEdit(transformList);
        }


        /// <inheritdoc ></inheritdoc>
        public override void EndEdit(bool bCommit)
        {
            // The base class finishes the edit first; the manual parameters are then cleared
            // whether the edit was committed or cancelled, so the next edit starts with no manual
            // center.
            base.EndEdit(bCommit);

            // Always reset manual red-eye parameters after an edit (if we did manual red-eye repair, that is)
            ResetManualRedEyeParameters();
        }

        /// <inheritdoc ></inheritdoc>
        protected override void RevertEdits()
        {
            // The base class reverts first, then the snapshot taken in BeginEdit overwrites the
            // level, the auto-detect switch and the vector object.
            base.RevertEdits();

            // Only the helper's fields are restored here; any transform still holding newer values
            // receives the restored ones the next time SetUpTransform runs with bCommit false.
            mDefectCorrectionLevel = mRevertDefectCorrectionLevel;
            mDisableAutoDetect = mRevertDisableAutoDetect;
            mDefectVectors = mRevertDefectVectors;

            // Note that currently, the automatic red-eye helper will ignore accepted manual red-eye corrections
            // that occur before a call to BeginEdit which was then followed by a call to RevertEdits
            mOneOrMoreManualCorrectionsAccepted = false;
        }

        /// <inheritdoc ></inheritdoc>
        protected override bool SetUpTransform(bool bCommit)
        {
            // The red-eye transform is expected at index 1, so fewer than two entries means there
            // is nothing to set up and the method reports false.
            if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
            {
                return false;
            }

            // Declared outside the try so the finally block can release whatever was fetched, even
            // when the cast or a transform call throws.
            ITransform redEyeTransform = null;
            bool retVal = false;
            try
            {
                // normally this shouldn't be re-used; for TD16538 added counting method
                //  for perf. reasons...see comment in AutomaticRedeye()

                redEyeTransform = RedeyeTransformCollection[1];
                // might use larger interface for omron adv redeye in future:
                JalviRia.IImxAdvRedEyeRemovalOperation3 redEye
                    = (JalviRia.IImxAdvRedEyeRemovalOperation3)redEyeTransform.Xform;

                // Without commit, the helper's stored state is pushed into the transform; with
                // commit, the transform's current vectors are read back so they become the
                // helper's saved defect vectors.
                if (!bCommit)
                {
                    // Set current values on the omron object
                    System.Diagnostics.Debug.WriteLine("At {0} DefectCorrectionLevel: {1}", DateTime.Now.TimeOfDay, mDefectCorrectionLevel);
                    redEye.DefectCorrectionLevelForAll = mDefectCorrectionLevel;
                    redEye.DisableAutoDetect = mDisableAutoDetect;
                    // The stored vector object goes back into the transform as-is, which may be
                    // null when nothing has been stored.
                    redEye.BytearrayToVectors(mDefectVectors);
                }
                else
                {
                    // Commit the edit. Can't know for sure if something actually changed or not
                    redEye.VectorsToBytearray(out mDefectVectors);
                }

                // Reached only after the chosen branch finishes without throwing, including the
                // cast to IImxAdvRedEyeRemovalOperation3 at the top of the try.
                retVal = true;
            }
            catch (System.Exception ex)
            {
                // Any failure, an invalid cast included, is absorbed here, so the caller sees only
                // a false return value.
                ex.ToString();
            }
            finally
            {
                // The fetched transform is released on every path, success or failure, so each
                // fetch from the collection is paired with one Release.
                if (redEyeTransform != null)
                {
                    redEyeTransform.Release();
                    redEyeTransform = null;
                }
            }

            return retVal;
        }

        /// <inheritdoc ></inheritdoc>
        public override bool EditValuesChanged
        {
            get
            {
                // Outside an edit cycle the snapshot is stale, so no change is ever reported.
                if (!AreModifying)
                {
                    return false;
                }

                // The vectors are compared by reference, so a committed edit that stores a new
                // array with identical bytes still counts as a change; an accepted manual
                // correction always counts as a change too.
                if (!base.EditValuesChanged
                    && mDisableAutoDetect == mRevertDisableAutoDetect
                    && mDefectCorrectionLevel == mRevertDefectCorrectionLevel
                    && mDefectVectors == mRevertDefectVectors
                    && !mOneOrMoreManualCorrectionsAccepted)
                {
                    return false;
                }

                return true;
            }
        }

        /// <inheritdoc ></inheritdoc>
        public override string GetSummary(int indentCount)
        {
            // With indentCount 4 the format string becomes "{0,4}", which pads an empty string to
            // four spaces; zero or negative counts leave the indent empty.
            string indent = "";
            if (indentCount > 0)
            {
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            System.Text.StringBuilder summary = new System.Text.StringBuilder();

            // The following summary conforms to a summary of what the Cmd class returns.
            // If you modify the summary in some way that impact the Cmd summary itself, you'll also need to modify
            // this summary, and vice versa
            summary.Append(indent);
            summary.Append("AutomaticRedeyeV2Helper\n");
            // The base summary is nested four columns deeper, and the indent is widened by the
            // same four spaces for the helper's own lines below.
            summary.Append(base.GetSummary(indentCount + 4));
            indent += "    ";    // four spaces per indent level
            summary.Append("\n");
            summary.Append(indent);
            summary.Append("DisableAutoDetect = ");
            summary.Append(mDisableAutoDetect.ToString());
            summary.Append("\n");
            summary.Append(indent);
            summary.Append("DefectCorrectionLevel = ");
            summary.Append(mDefectCorrectionLevel.ToString());
            summary.Append("\n");
            summary.Append(indent);
            summary.Append("MinDefectCorrectionLevel = ");
            summary.Append(mMinDefectCorrectionLevel.ToString());
            summary.Append("\n");
            summary.Append(indent);
            summary.Append("MaxDefectCorrectionLevel = ");
            summary.Append(mMaxDefectCorrectionLevel.ToString());

            // Manual-correction values appear only while a manual edit is in progress, keeping the
            // summary in step with the Cmd summary described above.
            if (mDoingManualRedEyeEdit)
            {
                summary.Append("\n");
                summary.Append(indent);
                summary.Append("ManualRedEyeCenter = ");
                summary.Append(mManualRedEyeCenter.ToString());
                summary.Append("\n");
                summary.Append(indent);
                summary.Append("ManualRedEyeCorrectionLevel = ");
                summary.Append(mManualRedEyeCorrectionLevel.ToString());
                summary.Append("\n");
                summary.Append(indent);
                summary.Append("AcceptManualRedEyeCorrection = ");
                summary.Append(mAcceptManualRedEyeCorrection.ToString());
            }

            summary.Append("\n");
            summary.Append(indent);
            summary.Append("DefectVectors = ");
            // Vector contents are never printed; only whether a vector object exists is shown.
            if (mDefectVectors == null)
            {
                summary.Append("null");
            }
            else
            {
                summary.Append("{...}");
            }

            // Revert values are listed only during an edit, because that is the only time the
            // snapshot is meaningful.
            if (AreModifying)
            {
                summary.Append("\n");
                summary.Append(indent);
                summary.Append("RevertDisableAutoDetect = ");
                summary.Append(mRevertDisableAutoDetect.ToString());
                summary.Append("\n");
                summary.Append(indent);
                summary.Append("RevertDefectCorrectionLevel = ");
                summary.Append(mRevertDefectCorrectionLevel.ToString());
                summary.Append("\n");
                summary.Append(indent);
                summary.Append("RevertDefectVectors = ");
                if (mRevertDefectVectors == null)
                {
                    summary.Append("null");
                }
                else
                {
                    summary.Append("{...}");
                }
            }

            return summary.ToString();
        }

        /// <inheritdoc ></inheritdoc>
        protected override void DoLoadFromChainGetParameters(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform)
        {
            // A direct cast: a transform without IImxAdvRedEyeRemovalOperation3 throws
            // InvalidCastException here rather than being skipped.
            JalviRia.IImxAdvRedEyeRemovalOperation3 redEye
                = (JalviRia.IImxAdvRedEyeRemovalOperation3)xform;

            // member auto-detect depends solely on disable auto-detect:
            mDefectCorrectionLevel = redEye.DefectCorrectionLevelForAll;

            // Loading takes the level and the switch straight from the transform, without checking
            // the level against the configured range.
            mDisableAutoDetect = redEye.DisableAutoDetect;
            try
            {
                // Extraction failures are rethrown as a general Exception whose message carries
                // the original exception text.
                redEye.VectorsToBytearray(out mDefectVectors);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("AutomaticRedeyeV2Helper.LoadFromChain could not extract known defects. " + ex.ToString());
            }
        }

        #region IAutomaticRedeyeV2Helper and base helpers

        /// <inheritdoc ></inheritdoc>
        public override bool ReadNamedBoolParameter(string parmName)
        {
            // The name is validated before any comparison, so an unknown name fails here rather
            // than falling through to the base class.
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.ReadNamedBoolParameter");

            if (parmName == parmDisableAutoDetect)
            {
                return mDisableAutoDetect;
            }
            if (parmName == parmAcceptManualRedEyeCorrection) 
            {
                return mAcceptManualRedEyeCorrection;
            }
            // Undo is an action, not a state, so reading it always yields false.
            if (parmName == parmUndoLastManualRedEyeCorrection)
            {
                // The Undo operation is inherently write-only, so always read as false
                return false;
            }
            return base.ReadNamedBoolParameter(parmName);
        }


        /// <inheritdoc ></inheritdoc>
        public override int ReadNamedIntParameter(string parmName)
        {
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.ReadNamedIntParameter");

            // Reading this parameter triggers defect detection on the transform, so the call
            // blocks until detection finishes.
            if (parmName == AutomaticRedeyeHelperBase.parmNumDefectsFound)
            {
                // -1 is returned when no transform is available or it lacks the needed interface,
                // which keeps those cases apart from a real count of zero defects.
                int retVal = -1;
                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return retVal;
                }

                ITransform xform = null;
                try
                {
                    // normally, you should release & re-check-out here, but we're using a counting
                    //  checkout method now to fix TD16538 for performance reasons

                    xform = RedeyeTransformCollection[1];

                    JalviRia.IImxAdvRedEyeRemovalOperation xformInterface
                        = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation;

                    // A transform without IImxAdvRedEyeRemovalOperation leaves the result at -1
                    // instead of failing.
                    if (xformInterface != null)
                    {
                        retVal = xformInterface.DetectDefects();  // Wait for defect detection to finish:
                    }
                }
                catch (System.Exception ex)
                {
                    // The failure is logged under the helper's name and then thrown again to the
                    // caller.
                    Velneto.RetailPlatform.Logging.LoggingHelper logger =
                        new Velneto.RetailPlatform.Logging.LoggingHelper("AutomaticRedeyeV2Helper");
                    logger.LogErr("Error in AREA detecting defects: {0}", ex.ToString());
                    throw ex;
                }
                finally
                {
                    if (xform != null)
                    {
                        xform.Release();
                        xform = null;
                    }
                }

                return retVal;
            }

            if (parmName == parmNumManualDefectsFound) {
                // The manual defect count comes back through a short out parameter; it is widened
                // to int on return, and 0 is the result when there is no transform.
                short retVal = 0;
                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return retVal;
                }

                ITransform xform = null;
                try
                {
                    // normally, you should release & re-check-out here, but we're using a counting checkout
                    //  method now to fix TD16538 for performance reasons

                    xform = RedeyeTransformCollection[1];
                    JalviRia.IImxAdvRedEyeRemovalOperationManual xformInterface
                        = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperationManual;
                    // A transform without the manual interface leaves the count at 0.
                    if (xformInterface != null)
                    {
                        xformInterface.GetManualDefectCount(out retVal);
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
                return retVal;
            }
            return base.ReadNamedIntParameter(parmName);
        }

        /// <inheritdoc ></inheritdoc>
        public override double ReadNamedDoubleParameter(string parmName)
        {
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.ReadNamedDoubleParameter");

            if (parmName == parmDefectCorrectionLevel)
            {
                // The automatic level is served from the helper's field, not from the transform.
                return mDefectCorrectionLevel;
            }
            if (parmName == parmMinDefectCorrectionLevel)
            {
                return mMinDefectCorrectionLevel;
            }
            if (parmName == parmMaxDefectCorrectionLevel)
            {
                return mMaxDefectCorrectionLevel;
            }
            // Between manual corrections this holds the automatic level, because
            // ResetManualRedEyeParameters copies it in.
            if (parmName == parmManualRedEyeCorrectionLevel)
            {
                return mManualRedEyeCorrectionLevel;
            }
            // Unlike the other double parameters, this one is read live from the transform and
            // throws outside a renderable edit cycle.
            if (parmName == parmCorrectionLevelOfLastAcceptedManualRedEyeCorrection) {
                return GetLastAcceptedManualRedEyeCorrectionLevel();
            }
            return base.ReadNamedDoubleParameter(parmName);
        }

        /// <inheritdoc ></inheritdoc>
        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            // Writes are allowed only after BeginEdit, while reads above have no such check.
            VerifyEditsHaveBegun("AutomaticRedeyeV2Helper.WriteNamedBoolParameter");
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.WriteNamedBoolParameter");

            if (parmName == parmDisableAutoDetect)
            {
                // Writing an unchanged value returns before touching the transform.
                if (mDisableAutoDetect == parmValue)
                {
                    return; // Nothing to do here
                }

                // Record new value
                mDisableAutoDetect = parmValue;

                // The new value is already stored; when no transform exists it simply waits until
                // SetupTransformCollection or SetUpTransform passes it on.
                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return;
                }

                ITransform xform = null;
                try
                {
                    xform = RedeyeTransformCollection[1];
                    JalviRia.IImxAdvRedEyeRemovalOperation3 redEye
                        = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation3;
                    if (redEye != null)
                    {
                        // A transform without IImxAdvRedEyeRemovalOperation3 is skipped silently,
                        // keeping the helper's value but leaving the transform as it was.
                        redEye.DisableAutoDetect = mDisableAutoDetect;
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
                return;
            }

            if (parmName == parmAcceptManualRedEyeCorrection) 
            {
                // Stored before the transform is checked, so with no transform the flag stays set
                // and no accept or clear happens.
                mAcceptManualRedEyeCorrection = parmValue;
                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return;
                }

                ITransform xform = null;
                try
                {
                    xform = RedeyeTransformCollection[1];
                    JalviRia.IImxAdvRedEyeRemovalOperationManual redEyeManual
                        = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperationManual;
                    if (redEyeManual != null)
                    {
                        // True accepts the pending manual center into the transform and marks that
                        // at least one manual correction has been accepted; false discards the
                        // pending center.
                        if (mAcceptManualRedEyeCorrection)
                        {
                            redEyeManual.AcceptManualEyeCenter();
                            mOneOrMoreManualCorrectionsAccepted = true;
                        }
                        else
                        {
                            redEyeManual.ClearManualEyeCenter();
                        }
                        // Either way the manual center, level and accept flag are reset, which
                        // also ends the manual edit; this only happens when the transform offers
                        // the manual interface.
                        ResetManualRedEyeParameters();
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
                return;
            }
            if (parmName == parmUndoLastManualRedEyeCorrection)
            {
                // Writing false is a no-op; only true undoes a correction.
                if (parmValue) {
                    UndoLastManualRedEyeCorrection();
                }
                return;
            }
            base.WriteNamedBoolParameter(parmName, parmValue);
        }

        /// <inheritdoc ></inheritdoc>
        public override void WriteNamedDoubleParameter(string parmName, double parmValue)
        {
            // Same pre-conditions as the bool writes: an edit must be in progress and the name
            // must be known.
            VerifyEditsHaveBegun("AutomaticRedeyeV2Helper.WriteNamedDoubleParameter");
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.WriteNamedDoubleParameter");

            // TD21191
            if (parmName == parmDefectCorrectionLevel)
            {
                // Short circuit for non-effective changes
                if (parmValue == mDefectCorrectionLevel)
                {
                    return;
                }

                //Start TD21030
                string msg;
                // The range check runs before anything is stored, so an out-of-range value throws
                // and leaves both the field and the transform unchanged.
                if (!CheckCorrectionLevelRange(parmValue))
                {
                    msg = "the parameter  \"" + parmName + "\" is invalid for AutomaticRedeyeV2Helper.WriteNamedDoubleParameter. Value must be in range [-1,1]";
                    throw new ArgumentOutOfRangeException(parmName, parmValue.ToString(), msg);
                }
                else // Record new parameter
                {
                    mDefectCorrectionLevel = parmValue;
                }
                //End TD21030

                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return;
                }

                ITransform xform = null;
                try
                {
                    // The new automatic level is applied to every defect through
                    // DefectCorrectionLevelForAll.
                    xform = RedeyeTransformCollection[1];
                    JalviRia.IImxAdvRedEyeRemovalOperation redEye
                        = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation;
                    if (redEye != null)
                    {
                        redEye.DefectCorrectionLevelForAll = mDefectCorrectionLevel;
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
                return;
            }

            // An unchanged value is skipped only during a manual edit, so the first write of a
            // level, even one equal to the reset value, still reaches the transform and starts the
            // manual edit.
            if (parmName == parmManualRedEyeCorrectionLevel) {
                // Short circuit for non-effective changes
                // don't short circuit if we're not in the middle of a manual red-eye edit
                // (if we are in a manual edit, then still we should do the setmanualcorrectionlevel below)
                if (parmValue == mManualRedEyeCorrectionLevel && mDoingManualRedEyeEdit)
                {
                    return;
                }
                //Start TD21030
                string msg;
                // The manual level uses the same configured range as the automatic level.
                if (!CheckCorrectionLevelRange(parmValue))
                {
                    msg = "the parameter \"" + parmName + "\" is invalid for AutomaticRedeyeV2Helper.WriteNamedDoubleParameter. Value must be in range [-1,1]";
                    throw new ArgumentOutOfRangeException(parmName, parmValue.ToString(), msg);
                }
                else // Record new parameter
                {
                    mManualRedEyeCorrectionLevel = parmValue;
                }
                //End TD21030

                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return;
                }

                ITransform xform = null;
                try
                {
                    xform = RedeyeTransformCollection[1];
                    JalviRia.IImxAdvRedEyeRemovalOperationManual redEyeManual
                        = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperationManual;
                    if (redEyeManual != null)
                    {
                        // Only a successful hand-off to the manual interface marks a manual edit
                        // as started; without that interface the value is stored but no manual
                        // edit begins.
                        redEyeManual.SetManualCorrectionLevel(mManualRedEyeCorrectionLevel);
                        mDoingManualRedEyeEdit = true;  // Yes - there is at least one manual red-eye change going on here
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
                return;
            }
            // Passed on to the transform's last defect by
            // SetLastAcceptedManualRedEyeCorrectionLevel, which needs a renderable edit cycle.
            if (parmName == parmCorrectionLevelOfLastAcceptedManualRedEyeCorrection) {
                SetLastAcceptedManualRedEyeCorrectionLevel(parmValue);
                return;
            }
            base.WriteNamedDoubleParameter(parmName, parmValue);
        }


        /// <inheritdoc ></inheritdoc>
        public override EditParameterDescription[] Parameters
        {
            get
            {
                // The helper's ten descriptors come first; the boolean marks read-only entries,
                // which here are the two range limits and the manual defect count.
                List<EditParameterDescription> tmpList = new List<EditParameterDescription>();
                tmpList.Add(new EditParameterDescription(parmDefectCorrectionLevel, typeof(double), false));
                tmpList.Add(new EditParameterDescription(parmMinDefectCorrectionLevel, typeof(double), true));
                tmpList.Add(new EditParameterDescription(parmMaxDefectCorrectionLevel, typeof(double), true));
                tmpList.Add(new EditParameterDescription(parmDisableAutoDetect, typeof(bool), false));
                tmpList.Add(new EditParameterDescription(parmManualRedEyeCenter, typeof(NormalizedXYCoord), false));
                tmpList.Add(new EditParameterDescription(parmManualRedEyeCorrectionLevel, typeof(double), false));
                tmpList.Add(new EditParameterDescription(parmAcceptManualRedEyeCorrection, typeof(bool), false));
                tmpList.Add(new EditParameterDescription(parmNumManualDefectsFound, typeof(int), true));
                tmpList.Add(new EditParameterDescription(parmUndoLastManualRedEyeCorrection, typeof(bool), false));
                tmpList.Add(new EditParameterDescription(parmCorrectionLevelOfLastAcceptedManualRedEyeCorrection, typeof(double), false));

                // Base-class parameters are appended after the helper's own, so these names appear
                // first in the returned array.
                tmpList.AddRange(base.Parameters);
                return tmpList.ToArray();
            }
        }

        /// <inheritdoc ></inheritdoc>
        public override IEditParameter ReadNamedEditParameter(string parmName)
        {
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.ReadNamedEditParameter");

            if (parmName == parmManualRedEyeCenter)
            {
                // The stored coordinate instance itself is returned, not a copy.
                return mManualRedEyeCenter;
            }

            return base.ReadNamedEditParameter(parmName);
        }

        /// <inheritdoc ></inheritdoc>
        public override void WriteNamedEditParameter(string parmName, IEditParameter parmValue)
        {
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.WriteNamedEditParameter");
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.WriteNamedEditParameter");

            if (parmName == parmManualRedEyeCenter)
            {
                // A null value or one that is not a NormalizedXYCoord is rejected with the same
                // exception type used for out-of-range values.
                NormalizedXYCoord tmpCoord = parmValue as NormalizedXYCoord;
                if (tmpCoord == null)
                {
                    throw new ArgumentOutOfRangeException(parmName, "null", "the parameter name \"" + parmName + "\" is invalid for AutomaticRedeyeV2Helper.WriteNamedEditParameter");
                }
                // Bounds are inclusive: (1.0, 0.0) is accepted, while (0.5, 1.2) throws because Y
                // exceeds 1.
                if (tmpCoord.XCoord < 0.0 || tmpCoord.XCoord > 1.0 ||
                    tmpCoord.YCoord < 0.0 || tmpCoord.YCoord > 1.0)
                {
                    string msg = "the parameter name \"" + parmName + "\" is invalid for AutomaticRedeyeV2Helper.WriteNamedEditParameter. Both X & Y coord must be within [0,1]";
                    throw new ArgumentOutOfRangeException(parmName, tmpCoord.ToString(), msg);
                }

                // Short circuit for non-effective changes
                if (tmpCoord.Equals(mManualRedEyeCenter) && mDoingManualRedEyeEdit)
                {
                
                    return;
                }

                // The caller's instance is stored directly, so later changes to that object also
                // change the helper's center.
                mManualRedEyeCenter = tmpCoord;

                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return;
                }

                ITransform xform = null;
                try
                {
                    xform = RedeyeTransformCollection[1];
                    JalviRia.IImxAdvRedEyeRemovalOperationManual redEyeManual
                        = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperationManual;
                    if (redEyeManual != null)
                    {
                        // The normalized coordinates go to the transform unchanged;
                        // SetParameterDuringROXLoad renders an image afterwards so the transform
                        // can work with them when loading.
                        redEyeManual.SetManualEyeCenter(mManualRedEyeCenter.XCoord, mManualRedEyeCenter.YCoord);
                        mDoingManualRedEyeEdit = true;  // Yes - there is at least one manual red-eye change going on here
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
                return;
            }
            base.WriteNamedEditParameter(parmName, parmValue);
        }
        #endregion

        #region AutomaticRedeyeHelperBase overrides

        /// <inheritdoc ></inheritdoc>
        protected override void WriteNamedByteArrayParameter(string parmName, object parmValue)
        {
            VerifyEditsHaveBegun("AutomaticRedeyeV2Helper.WriteNamedByteArrayParameter");
            VerifyParameterName(parmName, "AutomaticRedeyeV2Helper.WriteNamedByteArrayParameter");

            // Vectors written here go only to the transform; mDefectVectors stays as it was until
            // SetUpTransform commits and reads them back.
            if (parmName == parmDefectAndCorrectionLevelResults)
            {
                if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                {
                    return;
                }

                ITransform xform = null;
                try
                {
                    xform = RedeyeTransformCollection[1];
                    JalviRia.IImxAdvRedEyeRemovalOperation3 redEye
                        = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation3;
                    if (redEye == null)
                    {
                        // The transform must support IImxAdvRedEyeRemovalOperation3 for this
                        // parameter, so its absence throws instead of being skipped.
                        throw new Exception("While in AutomaticRedeyeV2Helper.SetParameterDuringROXLoad, the transform for redeye does not implement IImxAdvRedEyeRemovalOperationManual");
                    }
                    redEye.BytearrayToVectors(parmValue);
                }
                finally
                {
                    if (xform != null)
                    {
                        xform.Release();
                        xform = null;
                    }
                }
                return;
            }
            base.WriteNamedByteArrayParameter(parmName, parmValue);
        }

        #endregion

        /// <summary>This helper has special handling in terms of removing specially a the one-click
        /// transform from xform list</summary>
        /// <param name="xformList">List of transforms</param>
        /// <param name="sourceRes">Image dimensions</param>
        /// <param name="editExclusions">Translation of non-activated automatic edits</param>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // The base class identifies the transforms first; afterwards the one named by
            // TransformToRemoveLabel is taken out of the list.
            base.IdentifyTransforms(xformList, sourceRes, editExclusions);

            // Remove transform that renders this helper un-renderable
            string transformToRemove = TransformToRemoveLabel;
            // Nothing is removed when the label is null or empty, or when the list does not
            // implement ITransformList3.
            if (transformToRemove != null && transformToRemove.Length > 0)
            {
                ITransformList3 transformList3 = xformList as ITransformList3;
                if (transformList3 != null)
                {
                    transformList3.Remove(transformToRemove);
                }
            }
        }


        /// <inheritdoc ></inheritdoc>
        public override object Clone()
        {
            // The default constructor reads configuration again, which is how the clone gets its
            // min and max levels, since CloneBaseMembers does not copy them; the revert snapshot
            // is not copied either.
            AutomaticRedeyeV2Helper vTmpClone = new AutomaticRedeyeV2Helper();
            CloneBaseMembers(vTmpClone);
            return vTmpClone;
        }

        /// <summary>Copies AutomaticRedeyeV2Helper's individual fields into the cloned object.</summary>
        /// <param name="clone">The object to copy into.</param>
        protected override void CloneBaseMembers(BaseUserEditHelper clone)
        {
            base.CloneBaseMembers(clone);

            ((AutomaticRedeyeV2Helper)clone).mDefectCorrectionLevel = mDefectCorrectionLevel;
            ((AutomaticRedeyeV2Helper)clone).mDisableAutoDetect = mDisableAutoDetect;
            ((AutomaticRedeyeV2Helper)clone).mOneOrMoreManualCorrectionsAccepted = mOneOrMoreManualCorrectionsAccepted;

            ((AutomaticRedeyeV2Helper)clone).mDoingManualRedEyeEdit = mDoingManualRedEyeEdit;
            ((AutomaticRedeyeV2Helper)clone).mManualRedEyeCenter = mManualRedEyeCenter;
            ((AutomaticRedeyeV2Helper)clone).mAcceptManualRedEyeCorrection = mAcceptManualRedEyeCorrection;
            ((AutomaticRedeyeV2Helper)clone).mManualRedEyeCorrectionLevel = mManualRedEyeCorrectionLevel;

            // With exactly two transforms the clone gets vectors freshly extracted from the live
            // transform, which may include uncommitted changes; otherwise it shares this helper's
            // vector object by reference.
            if (RedeyeTransformCollection != null && RedeyeTransformCollection.Count == 2)
            {
                ITransform redEyeTransform = null;
                try
                {
                    redEyeTransform = RedeyeTransformCollection[1];
                    JalviRia.IImxAdvRedEyeRemovalOperation3 redEye
                        = redEyeTransform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation3;
                    if (redEye != null)
                    {
                        // The clone's field is filled directly through the out parameter; when the
                        // transform lacks IImxAdvRedEyeRemovalOperation3 the clone's vectors stay
                        // at whatever the constructor left.
                        redEye.VectorsToBytearray(out ((AutomaticRedeyeV2Helper)clone).mDefectVectors);
                    }
                }
                finally
                {
                    if (redEyeTransform != null)
                    {
                        redEyeTransform.Release();
                        redEyeTransform = null;
                    }
                }
            }
            else
            {
                ((AutomaticRedeyeV2Helper)clone).mDefectVectors = mDefectVectors;
            }
        }


        /// <summary>
        /// Overrides LoggableModification
        /// </summary>
        public override bool LoggableModification
        {
            get
            {
                // If auto-detect is enabled, then any change to the defect correction level parameter
                // does not need to be logged since the auto-detect algorithm is based off of the
                // original pixels of the image.  A change in defect correction level with auto-detect
                // enabled will only be logged if the user has made a manual correction, since this
                // manual correction is based off of the defect correction level parameter.  If auto-detect
                // is not enabled, then a change in defect correction level is performed on a part of
                // an image that has mostly already been corrected by auto-detect, so that a change in
                // defect correction level will also then trigger a loggable modificaiton.
                
                if (mDisableAutoDetect)
                {
                    // A manual correction must have occurred for this to be a loggable modificiation
                    return mOneOrMoreManualCorrectionsAccepted;
                }

                // With auto-detect on, an accepted manual correction always makes the edit
                // loggable; otherwise the base-class fields mExplicitlyAccepted and mCorrectionVal
                // decide.
                if (mOneOrMoreManualCorrectionsAccepted)
                {
                    return true;
                }

                // true when the edit was explicitly accepted and defects were found
                return mExplicitlyAccepted && mCorrectionVal > 0;
            }
        }

        /// <summary>
        /// DoConvertToROXObject method. Implements IConvertToROXObject.
        /// </summary>
        /// <param name="editOps"></param>
        protected override void DoConvertToROXObject(List<ROX.EditOp> editOps)
        {
            // Base edit ops come first; the level and the switch are always written, the vectors
            // only when some exist.
            base.DoConvertToROXObject(editOps);
            ROX.EditOp tmp = null;

            tmp = new ROX.EditOp();
            tmp.Name = parmDefectCorrectionLevel;
            // The level is written with the current culture's ToString, and SetParameter reads it
            // back with Double.Parse, which also uses the current culture.
            tmp.Value = mDefectCorrectionLevel.ToString();
            editOps.Add(tmp);

            tmp = new ROX.EditOp();
            tmp.Name = parmDisableAutoDetect;
            tmp.Value = mDisableAutoDetect.ToString();
            editOps.Add(tmp);

            if (mDefectVectors != null)
            {
                tmp = new ROX.EditOp();
                tmp.Name = parmDefectAndCorrectionLevelResults;
                // The vector object is cast to a byte array and written as base64, matching the
                // decoding in SetParameter.
                tmp.Value = Convert.ToBase64String(mDefectVectors as byte[]);
                editOps.Add(tmp);
            }
        }

        /// <inheritdoc ></inheritdoc>
        public override void SetParameter(string paramName, string paramValue)
        {
            // Each value is routed through the matching Write method, so range checks,
            // short-circuits and transform updates apply just as for direct writes, including the
            // edit-in-progress checks those methods make.
            if (paramName == parmDefectCorrectionLevel)
            {
                WriteNamedDoubleParameter(paramName, Double.Parse(paramValue));
            }
            else if (paramName == parmDisableAutoDetect)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmManualRedEyeCenter)
            {
                // A throwaway coordinate is used only to call Parse; a null result means the text
                // could not be parsed.
                IEditParameter tmp = new NormalizedXYCoord();
                tmp = tmp.Parse(paramValue);
                if (tmp == null)
                {
                    throw new ArgumentOutOfRangeException(paramName, "null", "the parameter value is invalid for AutomaticRedeyeV2Helper.SetParameter");
                }
                WriteNamedEditParameter(paramName, tmp);
            }
            else if (paramName == parmAcceptManualRedEyeCorrection)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmManualRedEyeCorrectionLevel)
            {
                WriteNamedDoubleParameter(paramName, Double.Parse(paramValue));
            }
            else if (paramName == parmUndoLastManualRedEyeCorrection)
            {
                WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmDefectAndCorrectionLevelResults)
            {
                object tmp;
                try
                {
                    // Decoded bytes are passed on as an object, the same form VectorsToBytearray
                    // produces.
                    tmp = Convert.FromBase64String(paramValue);
                }
                catch (ArgumentNullException)
                {
                    throw new ArgumentNullException(paramName, "The parameter value is invalid for AutomaticRedeyeV2Helper.SetParameter");
                }
                catch (FormatException)
                {
                    // Decoding errors are rethrown with this helper's parameter name in the
                    // message.
                    throw new FormatException("The parameter value for " + paramName + " in AutomaticRedeyeV2Helper.SetParameter is not zero or a multiple of 4, or contains a non-base 64 character");
                }

                WriteNamedByteArrayParameter(paramName, tmp);
            }
            else if (paramName == parmCorrectionLevelOfLastAcceptedManualRedEyeCorrection) {
                // No range check happens on this path; the value goes straight to the last defect
                // in the transform.
                WriteNamedDoubleParameter(parmCorrectionLevelOfLastAcceptedManualRedEyeCorrection, Double.Parse(paramValue));
            }                
            else
            {
                base.SetParameter(paramName, paramValue);
            }
        }

        /// <inheritdoc ></inheritdoc>
        public override void SetParameterDuringROXLoad(string paramName, string paramValue)
        {
            // The value is applied normally first; only a manual center then needs the extra
            // rendering below.
            SetParameter(paramName, paramValue);

            // TD25800 was seen because the normalized parameters (e.g., manual red eye center) weren't being set
            // properly when loading asFiled carts.  The problem is that the area object doesn't know about the
            // images that it's working on so that it can handle normalized parameters itself.  So ... create
            // the kludge image memory sources for every resolution of the transform and sent it on the objects.
            // It is a kludge, but it works.

            // This kludge is only necessary when manually correcting red eye
            if (paramName == parmManualRedEyeCenter)
            {
                // A memory sink is created so the transform can be rendered once at full size
                // while loading, giving it the image dimensions it needs to apply the normalized
                // manual center.
                IMXMEMORYSINKCTRLLib.ImxMemorySinkClass pixlist = new IMXMEMORYSINKCTRLLib.ImxMemorySinkClass();
                try
                {
                    // The sink is set up for three-channel, 8-bit, interleaved pixels before any
                    // image source is attached.
                    pixlist.Channels = 3;
                    pixlist.DataType = IMXMEMORYSINKCTRLLib.ImxDataType.ImxDataType8U;
                    pixlist.PixelOrganization = IMXMEMORYSINKCTRLLib.ImxPixelOrganization.ImxPixelOrganizationInterleaved;
                    // Returning here still runs the outer finally, so the sink is released even
                    // when there is no transform.
                    if (RedeyeTransformCollection == null || RedeyeTransformCollection.Count < 2)
                    {
                        return;
                    }

                    ITransform xform = null;
                    try
                    {
                        xform = RedeyeTransformCollection[1];
                        JalviRia.IImxAdvRedEyeRemovalOperationManual redEyeManual
                            = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperationManual;
                        if (redEyeManual == null)
                        {
                            throw new Exception("While in AutomaticRedeyeV2Helper.SetParameterDuringROXLoad, the transform for redeye does not implement IImxAdvRedEyeRemovalOperationManual");
                        }

                        // Initial assumption: the image source given here is the highest resolution one this transform defines.
                        // This should be set where the manual redeye center edit parameter is set;
                        //  1. find the highest resolution this transform can know about
                        //  2. get the image dimensions of that resolution
                        //  3. construct a memory sink to give to the transform

                        int inumRes = 0;
                        int horzMax = 0;
                        int vertMax = 0;

                        // The largest resolution by pixel area wins; for example, with 640x480
                        // (307200 pixels) and 1024x768 (786432 pixels), the sink becomes 1024 by
                        // 768.
                        inumRes = redEyeManual.GetNumResolutions(0);
                        for (int lres = 0; lres < inumRes; lres++)
                        {
                            int horz = redEyeManual.GetHorzResolution(0, lres);
                            int vert = redEyeManual.GetVertResolution(0, lres);
                            // Strict less-than keeps the first resolution found when two have the
                            // same area.
                            if (horzMax * vertMax < horz * vert)
                            {
                                horzMax = horz;
                                vertMax = vert;
                            }
                        }
                        // Render an image of the right dims from the red-eye transform
                        pixlist.ImageWidth = horzMax;
                        pixlist.ImageHeight = vertMax;
                        // The sink takes the red-eye transform's control name as its source, so
                        // rendering pulls pixels through that transform.
                        pixlist.ImageSource = redEyeManual.ControlName();

                        // The rendered pixels are not used; the render exists only for its effect
                        // on the transform.
                        pixlist.Render();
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
                finally
                {
                    if (pixlist != null)
                    {
                        // ReleaseComObject returns the remaining reference count, so the loop
                        // repeats until the runtime wrapper holds no references to the sink.
                        do
                        {
                        } while (Marshal.ReleaseComObject(pixlist) > 0);
                        pixlist = null;
                    }
                }
            }
        }


        #region Protected and private methods
        /// <inheritdoc ></inheritdoc>
        protected override string CollectionName
        {
            get
            {
                // Gives this helper's transform collection its own name, distinct from other
                // red-eye helpers.
                return "AREAV2_Collection";
            }
        }


        /// <inheritdoc ></inheritdoc>
        protected override void SetupTransformCollection(TransformCollection collection, bool bForFulfillment)
        {
            ITransform xform = null;

            // The collection is emptied from the end before being rebuilt, so repeated setup never
            // leaves stale transforms behind.
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
            }

            // With red-eye removal off or no transform label, the collection stays empty, and
            // methods that need index 1 do nothing.
            if (!ApplyingRedeyeRemoval || mTransformLabel == null || mTransformLabel.Length == 0)
            {
                return;
            }

            // Outside fulfillment a resolution-select transform is always added ahead of the
            // red-eye transform; during fulfillment ForceFullResDuringFulfillment decides.
            bool forceFullRes = true;
            if (bForFulfillment)
            {
                forceFullRes = ForceFullResDuringFulfillment;
            }

            // Without this block the red-eye transform ends up alone at index 0, a case only the
            // last-accepted-level accessors handle.
            if (forceFullRes)
            {
                try
                {
                    // A null checkout throws; the local reference is released in finally whether
                    // or not it was added to the collection.
                    xform = TransformPool.CheckOut(TransformResSelectLabel);
                    if (xform == null)
                    {
                        throw new Exception("TransformPool.CheckOut(\"" + TransformResSelectLabel + "\") returned null");
                    }
                    collection.Add(xform);
                }
                finally
                {
                    if (xform != null)
                    {
                        xform.Release();
                        xform = null;
                    }
                }

                // This code adds large res select right after the resselect.
                SetupResSelect(collection, bForFulfillment);
            }

            try
            {
                // The red-eye transform is checked out and added after any resolution-select
                // entries added above, so with the single select it sits at index 1.
                xform = TransformPool.CheckOut(mTransformLabel);
                if (xform == null)
                {
                    throw new Exception("TransformPool.CheckOut(\"" + mTransformLabel + "\") returned null");
                }
                collection.Add(xform);
                // A direct cast: a pooled transform without IImxAdvRedEyeRemovalOperation3 throws
                // InvalidCastException.
                JalviRia.IImxAdvRedEyeRemovalOperation3 redEye
                    = (JalviRia.IImxAdvRedEyeRemovalOperation3)xform.Xform;
                // The helper's level and switch are applied before the vectors, so detection below
                // runs with the current settings.
                redEye.DefectCorrectionLevelForAll = mDefectCorrectionLevel;
                redEye.DisableAutoDetect = mDisableAutoDetect;

                // TD21864: If there is no defect vector saved, then call DetectDefects to fill it up before
                // setting it to the transformCollection (this is for cart with old recovery info). 
                if (mDefectVectors == null)
                {
                    // With no stored vectors, detection runs now and its result is saved, so later
                    // setups reuse those vectors instead of detecting again.
                    redEye.DetectDefects();
                    redEye.VectorsToBytearray(out mDefectVectors);
                }
                else
                {
                    // Stored vectors are handed back to the transform, restoring earlier detection
                    // and correction results without running detection again.
                    redEye.BytearrayToVectors(mDefectVectors);
                }
                // Asks the transform to keep its vectors, which the methods above rely on when
                // reading or writing them.
                redEye.RetainVectors = true;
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

        // Checks if correction level is within the given range
        bool CheckCorrectionLevelRange(double correctionLevel) 
        {
            // Both ends are inclusive; with a configured range of -1 to 1, a value of 1.0 passes
            // and 1.01 fails.
            if (mMinDefectCorrectionLevel <= correctionLevel && correctionLevel <= mMaxDefectCorrectionLevel)
            {
                return true;
            }
            return false;
        }

        // Resets manual redeye parameters; normally called when ending an edit
        void ResetManualRedEyeParameters() 
        {
            // The manual level restarts at the current automatic level, not at zero.
            mManualRedEyeCorrectionLevel = mDefectCorrectionLevel;
            // The default center is outside the valid range, marking that no manual center is
            // pending.
            mManualRedEyeCenter = mDefaultManualRedEyeCenter;
            mAcceptManualRedEyeCorrection = false;
            // Ending the manual edit means the next center or level write reaches the transform
            // even if its value is unchanged.
            mDoingManualRedEyeEdit = false;
        }

        // Removes the last manual redeye defect
        void UndoLastManualRedEyeCorrection() 
        {
            ITransform xform = null;
            try
            {
                // Index 1 is read without checking the collection's size first.
                xform = RedeyeTransformCollection[1];
                JalviRia.IImxAdvRedEyeRemovalOperationManual redEyeManual
                    = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperationManual;
                if (redEyeManual != null)
                {
                    // A pending, unaccepted correction is discarded first; only when none is
                    // pending is an already accepted manual defect removed.
                    if (mDoingManualRedEyeEdit)
                    {
                        redEyeManual.ClearManualEyeCenter();
                        ResetManualRedEyeParameters();
                    }
                    else 
                    {
                        short manualDefectCount = 0;
                        redEyeManual.GetManualDefectCount(out manualDefectCount);
                        if (manualDefectCount > 0) {
                            // Defect indices are zero-based, so with three manual defects index 2,
                            // the most recently added one, is removed.
                            short index = manualDefectCount;
                            index--;
                            redEyeManual.RemoveManualDefect(index);
                        }
                    }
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

        // Returns the correction level of the last accepted manual correction
        double GetLastAcceptedManualRedEyeCorrectionLevel() 
        {
            // Outside an edit cycle that set up renderable transforms there is no collection, so
            // reading this parameter is an error.
            if (RedeyeTransformCollection == null) {
                throw new Exception(string.Format("The edit parameter {0} can only be read when in an edit cycle that was " +
                    "started via a call to BeginEdit where the bRenderable argument was true", parmCorrectionLevelOfLastAcceptedManualRedEyeCorrection));
            }
            ITransform xform = null;
            try
            {
                // With an empty collection, meaning red-eye removal is off, the configured minimum
                // level is returned.
                if (RedeyeTransformCollection.Count == 0)
                {
                    return mMinDefectCorrectionLevel;
                }
                // A single entry means the red-eye transform was added without a resolution-select
                // transform ahead of it, so it sits at index 0.
                if (RedeyeTransformCollection.Count == 1)
                {
                    xform = RedeyeTransformCollection[0];
                }
                else
                {
                    xform = RedeyeTransformCollection[1];
                }

                JalviRia.IImxAdvRedEyeRemovalOperationManual redEyeManual
                    = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperationManual;

                if (redEyeManual == null) {
                    throw new Exception("Unexpectedly, the last transform in the red-eye transform collection does not implement IImxAdvRedEyeRemovalOperationManual");
                }
                short manualDefects;
                // GetManualDefectCount return 1 if 1 auto defect exists and 1 non accepted 
                //                              manual defect exists (bug or feature)
                // AreaRedEye3.ManualGetCorrectionLevel(-1) throws exception in this situation.
                redEyeManual.GetManualDefectCount(out manualDefects);
                // With no manual defects, the configured minimum level stands in as the answer.
                if (manualDefects < 1)
                {
                    return mMinDefectCorrectionLevel;
                }

                JalviRia.IImxAdvRedEyeRemovalOperation3 redEye
                    = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation3;
                if (redEye == null)
                {
                    throw new Exception("Unexpectedly, the last transform in the red-eye transform collection does not implement IImxAdvRedEyeRemovalOperation3");
                }
                Int32 numDefects = redEye.NumDefects;
                // Manual defects are expected to be counted within NumDefects; a smaller total
                // throws.
                if (numDefects < manualDefects)
                {
                    throw new Exception(string.Format("Expected area.NumDefects ({0}) to include manual defects ({1})", numDefects, manualDefects));
                }
                // The last defect in the list is taken as the last accepted manual one; with
                // NumDefects 5 and 2 manual defects, index 4 is read.
                return redEye.GetDefectCorrectionLevel(numDefects - 1);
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
        // Sets the correction level of the last accepted manual correction
        void SetLastAcceptedManualRedEyeCorrectionLevel(double val)
        {
            // The same rule as for reading: setting needs a collection built for a renderable edit
            // cycle.
            if (RedeyeTransformCollection == null)
            {
                throw new Exception(string.Format("The edit parameter {0} can only be set when in an edit cycle that was " +
                    "started via a call to BeginEdit where the bRenderable argument was true", parmCorrectionLevelOfLastAcceptedManualRedEyeCorrection));
            }
            ITransform xform = null;
            try
            {
                // With no transforms the value is dropped silently.
                if (RedeyeTransformCollection.Count == 0)
                {
                    return;
                }
                if (RedeyeTransformCollection.Count == 1)
                {
                    // As when reading, the transform is at index 0 when it stands alone and at
                    // index 1 otherwise.
                    xform = RedeyeTransformCollection[0];
                }
                else
                {
                    xform = RedeyeTransformCollection[1];
                }

                JalviRia.IImxAdvRedEyeRemovalOperationManual redEyeManual
                    = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperationManual;

                if (redEyeManual == null) {

                    throw new Exception("Unexpectedly, the last transform in the red-eye transform collection does not implement IImxAdvRedEyeRemovalOperationManual");
                }
                short manualDefects;
                // GetManualDefectCount return 1 if 1 auto defect exists and 1 non accepted 
                //                              manual defect exists (bug or feature)
                // AreaRedEye3.ManualGetCorrectionLevel(-1) throws exception in this situation.
                redEyeManual.GetManualDefectCount(out manualDefects);
                // Without any manual defects there is nothing to change, so the value is dropped.
                if (manualDefects < 1)
                {
                    return;
                }

                JalviRia.IImxAdvRedEyeRemovalOperation3 redEye
                    = xform.Xform as JalviRia.IImxAdvRedEyeRemovalOperation3;
                if (redEye == null)
                {
                    throw new Exception("Unexpectedly, the last transform in the red-eye transform collection does not implement IImxAdvRedEyeRemovalOperation3");
                }
                Int32 numDefects = redEye.NumDefects;
                if (numDefects < manualDefects)
                {
                    throw new Exception(string.Format("Expected area.NumDefects ({0}) to include manual defects ({1})", numDefects, manualDefects));
                }
                // The level is written to the final defect, the same index the read accessor uses;
                // no range check is applied.
                redEye.SetDefectCorrectionLevel(numDefects - 1, val);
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
        #endregion
    }
}
