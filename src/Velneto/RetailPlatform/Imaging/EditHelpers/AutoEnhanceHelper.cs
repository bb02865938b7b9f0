/*
 * Turns one integer enhance level into a configured, comma-separated list of transforms that fills
 * a named transform collection, and keeps an automatic red-eye edit in step with that level. Init
 * resolves the config root, the level range, a starting level and the maximum image resolution.
 * BeginEdit2 caches the edit container and the red-eye helper, and BeginEdit snapshots the level
 * and grabs the collection. Level changes made through WriteNamedIntParameter or SetParameter
 * rebuild the collection and re-run the red-eye rules, and EndEdit restores the snapshot on cancel
 * before dropping every cycle reference. IdentifyTransforms builds the collection for rendering,
 * LoadFromChain recovers the level from an existing chain, and ConvertToROXObject writes the level
 * and flags back out.
 */
namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    using System;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.ShoppingCart.Conversion;
    using System.Collections.Generic;

    /// <summary>
    /// Fields marked NonSerialized (the revert snapshot, the collection, the red-eye helper and the
    /// container) live only inside an edit cycle and are not carried through serialization.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public class AutoEnhanceHelper : BaseUserEditHelper, IImageEditHelper2, IApplyRDIP, IImageEditHelper3, ISetParameter
    {
        /// <summary>
        /// Every level lookup is made under this root, as "&lt;root&gt;\EnhanceLevel&lt;n&gt;".
        /// Init replaces the default with a per-input-type value before any other config is read.
        /// </summary>
        protected string mConfigRoot = "AutoEnhanceConfig";

        /// <summary>
        /// This value selects the config section for the current level. For example, a value of 2
        /// reads the Enhance and ApplyAutoRedeye keys from "&lt;root&gt;\EnhanceLevel2".
        /// </summary>
        protected int mCorrectionVal;

        /// <summary>
        /// This bound and the maximum below are inclusive. WriteNamedIntParameter enforces them,
        /// and LoadFromChain scans every level between them.
        /// </summary>
        protected int mMinCorrectionVal;

        protected int mMaxCorrectionVal;

        /// <summary>
        /// Cleared in Init when the config sets SkipAREAIfNoFlash and the supplier reports that no
        /// flash was used. ApplyAutomaticRedeye then removes the red-eye edit unless a default flag
        /// or an explicit user choice takes precedence.
        /// </summary>
        protected bool mApplyRedEye = true;

        /// <summary>
        /// When either of these flags is true, ApplyAutomaticRedeye and RemoveAutomaticRedeye never
        /// add the red-eye edit. They can still remove it, but only when it is in the chain without
        /// having started there. The constructor sets the flags from config, and tramp data in
        /// LoadFromChain or SetParameter can override them.
        /// </summary>
        protected bool mAREAisADefaultEdit;
        protected bool mOREOisADefaultEdit;
       
        /// <summary>
        /// Taken from the first IImageResolutionSupplier found along the supplier chain. A width of
        /// zero means none was found, and ApplyEnhancement then skips SetSmallImageParam.
        /// </summary>
        private int mMaxResWidth;
        private int mMaxResHeight;

        /// <summary>
        /// The level captured at BeginEdit. EndEdit restores it on cancel, and EditValuesChanged
        /// compares the current level against it.
        /// </summary>
        [NonSerialized]
        protected int mRevertCorrectionVal;

        /// <summary>
        /// Held from GetTransformsForEditing until DiscardTransformReferences, which releases it.
        /// </summary>
        [NonSerialized]
        private TransformCollection mEnhanceCollectionXform;

        protected string mAREAName = EditNames.AREAName;
        protected string mOREOName = EditNames.OmronRedEyeObliteratorName;

        /// <summary>
        /// Init overwrites this from the AutoRedeyeSelector config, falling back to "OREO". The
        /// name is used for AddEdit, RemoveEdit and ConcurrentEdits. An AREA correction value is
        /// written only when this name equals mAREAName.
        /// </summary>
        protected string mAutoRedeyeName = EditNames.OmronRedEyeObliteratorName;
        protected string mAREAparmCorrectionVal = AutomaticRedeyeHelperAREABase.parmCorrectionVal;
        protected string mRedEyeparmExplicitlyAccepted = AutomaticRedeyeHelperBase.parmExplicitlyAccepted;
        protected string mRedEyeparmExplicitlyRejected = AutomaticRedeyeHelperBase.parmExplicitlyRejected;

        /// <summary>
        /// Fetched from the container in BeginEdit2 and cleared in EndEdit. ApplyAutomaticRedeye
        /// and RemoveAutomaticRedeye throw while it is null, whereas the InChain setter simply
        /// skips the red-eye step.
        /// </summary>
        [NonSerialized]
        private IEditFormHelper mAutoRedeyeHelper;

        /// <summary>
        /// Set by BeginEdit2 and cleared in EndEdit. All add and remove calls for the red-eye edit
        /// go through it.
        /// </summary>
        [NonSerialized]
        private IEditImage mEditContainer;

        /// <summary>
        /// These strings serve three roles: tramp-data keys, ROX EditOp names and SetParameter
        /// names. Because of that, the flags round-trip through both
        /// IdentifyTransforms/LoadFromChain and ConvertToROXObject/SetParameter.
        /// </summary>
        private const string AREAisADefaultEdit_TrampDataKey = "AREAisADefaultEdit";
        private const string OREOisADefaultEdit_TrampDataKey = "OREOisADefaultEdit";

        /// <summary>
        /// Each flag reads IsDefaultEdit under "Edits\&lt;name&gt;" and falls back to false when
        /// the key is missing.
        /// </summary>
        public AutoEnhanceHelper() : base("ICE_AUTOENHANCE")
        {
            mAREAisADefaultEdit = Cfg.GetBool("Edits\\" + mAREAName, "IsDefaultEdit", false);
            mOREOisADefaultEdit = Cfg.GetBool("Edits\\" + mOREOName, "IsDefaultEdit", false);
        }

        #region IImageEditHelper Members

        /// <summary>
        /// When the supplier is null, only base.Init runs and every field keeps its current value.
        /// Otherwise the config root must be resolved first, because every later lookup in this
        /// method is made under it.
        /// </summary>
        public override void Init(string editName, IImageDataSupplier imageDataSupplier)
        {
            if (null != imageDataSupplier)
            {
                string td = imageDataSupplier.InputTypeIdentifier;
                // A null or empty identifier would produce a malformed config path, so Init
                // refuses it by throwing.
                if ((null == td) || (0 == td.Length))
                {
                    throw new Exception("Image Data Supplier passed to AutoEnhanceHelper.Init returned null or empty string for input type identifier");
                }
                // Looks up "InputTypes\Identifiers\<td>\EditConfig" under the key editName,
                // keeping the current root when that key is absent.
                mConfigRoot = Cfg.GetString("InputTypes\\Identifiers\\" + td + "\\EditConfig", editName, mConfigRoot);
                // When SkipAREAIfNoFlash is false, mApplyRedEye keeps whatever value it already
                // holds.
                if (Cfg.GetBool(mConfigRoot, "SkipAREAIfNoFlash", false))
                {
                    mApplyRedEye = !imageDataSupplier.FlashDefinitelyNotUsed();
                }

                // The starting level is taken from DefaultEnhanceLevels before the min and max are
                // read. It is not compared with that range at this point.
                mCorrectionVal = GetInitialCorrectionVal(editName, imageDataSupplier);
                mMinCorrectionVal = Cfg.GetInt(mConfigRoot, "MinEnhanceLevel");
                mMaxCorrectionVal = Cfg.GetInt(mConfigRoot, "MaxEnhanceLevel");

                mAutoRedeyeName = mOREOName;
                mAutoRedeyeName = Cfg.GetString("AutoRedeyeSelector", "AutoRedeyeEditName", "OREO");

                // Walks outward through each Supplier link and stops at the first supplier that
                // also implements IImageResolutionSupplier, or at the end of the chain.
                IImageResolutionSupplier ires = null;
                for (IImageDataSupplier se = imageDataSupplier; (null != se) && (null == ires); se = se.Supplier)
                {
                    ires = se as IImageResolutionSupplier;
                }
                if (null != ires)
                {
                    mMaxResWidth = ires.MaxHorizontalResolution;
                    mMaxResHeight = ires.MaxVerticalResolution;
                }
            }
            base.Init(editName, imageDataSupplier);
        }

        /// <summary>
        /// Chooses a starting level from another edit's RDIP. It scans the container's edits,
        /// skipping this one, for the first IApplyRDIP with a non-empty CurrentRDIP, then reads
        /// DefaultEnhanceLevels under that name, falling back to "Some" and then "None". For
        /// example, if the other edit reports R, there is no key R, and Some=2, the result is 2.
        /// When the supplier is not an IEditImage, has no edit names, or no edit qualifies, the
        /// "None" level is used.
        /// </summary>
        private int GetInitialCorrectionVal(string editName, IImageDataSupplier imageDataSupplier)
        {
            // Falling back to Name ensures this helper's own entry is still skipped during the
            // scan.
            if ((null == editName) || (0 == editName.Length))
            {
                editName = Name;
            }

            IEditImage editContainer = imageDataSupplier as IEditImage;
            if (null == editContainer)
            {
                return Cfg.GetInt(mConfigRoot + "\\DefaultEnhanceLevels", "None");
            }

            string[] editNames = editContainer.GetEditNames();
            if (null == editNames)
            {
                return Cfg.GetInt(mConfigRoot + "\\DefaultEnhanceLevels", "None");
            }

            for (int nameIndex = 0; nameIndex < editNames.Length; nameIndex++)
            {
                if (editNames[nameIndex] == editName)
                {
                    continue;
                }

                object editObject = editContainer.GetEdit(editNames[nameIndex]);
                if (null == editObject)
                {
                    continue;
                }

                IApplyRDIP rdipHelper = editObject as IApplyRDIP;
                if (null == rdipHelper)
                {
                    continue;
                }

                string currRDIP = rdipHelper.CurrentRDIP;
                if ((null == currRDIP) || (0 == currRDIP.Length))
                {
                    continue;
                }

                // int.MinValue serves as the marker for a missing key, so a level that is actually
                // configured as int.MinValue would be treated as absent.
                int lvl = Cfg.GetInt(mConfigRoot + "\\DefaultEnhanceLevels", currRDIP, int.MinValue);
                if (int.MinValue == lvl)
                {
                    lvl = Cfg.GetInt(mConfigRoot + "\\DefaultEnhanceLevels", "Some", int.MinValue);
                }
                if (int.MinValue == lvl)
                {
                    lvl = Cfg.GetInt(mConfigRoot + "\\DefaultEnhanceLevels", "None");
                }

                // The return sits inside the loop, so only the first qualifying edit is ever
                // considered.
                return lvl;
            }

            return Cfg.GetInt(mConfigRoot + "\\DefaultEnhanceLevels", "None");
        }

        /// <summary>
        /// The setter acts only on a real change of state. Red-eye is applied when the edit joins
        /// the chain and removed when it leaves, but only while a red-eye helper is cached, that
        /// is, between BeginEdit2 and EndEdit.
        /// </summary>
        public override bool InChain
        {
            get
            {
                return mInChain;
            }
            set
            {
                if (((mInChain == true) && (value == false)) ||
                    ((mInChain == false) && (value == true)))
                {
                    mInChain = value;
                    if (null != mAutoRedeyeHelper)
                    {
                        if (mInChain == true)
                        {
                            ApplyAutomaticRedeye();
                        }
                        else
                        {
                            RemoveAutomaticRedeye();
                        }
                    }
                }
            }
        }

        public override void BeginEdit(object transformList)
        {
            // The snapshot is taken before the transforms are fetched. When BeginEdit2 is the
            // caller, it has already stored the container.
            mRevertCorrectionVal = mCorrectionVal;

            GetTransformsForEditing((ITransformList) transformList);

            base.BeginEdit(transformList);
        }

        public override void EndEdit(bool bCommit)
        {
            // The base EndEdit runs first. On cancel with a changed level, the snapshot is
            // restored and the collection is rebuilt for it. References are cleared afterwards
            // whether or not the edit was committed.
            base.EndEdit(bCommit);

            if (!bCommit && (mCorrectionVal != mRevertCorrectionVal))
            {
                mCorrectionVal = mRevertCorrectionVal;
                if (null != mEnhanceCollectionXform)
                {
                    ApplyEnhancement(mEnhanceCollectionXform);
                }
            }

            mAutoRedeyeHelper = null;
            mEditContainer = null;
            DiscardTransformReferences();
        }

        /// <summary>
        /// The collection is released and then nulled, so calling this again does nothing.
        /// </summary>
        public override void DiscardTransformReferences()
        {
            if (null != mEnhanceCollectionXform)
            {
                mEnhanceCollectionXform.Release();
                mEnhanceCollectionXform = null;
            }
        }

        /// <summary>
        /// Any collection already held is discarded first, so at most one is held at a time. The
        /// collection's name is read from the EnhanceCollection config key, and the cast throws if
        /// the entry is not a TransformCollection.
        /// </summary>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            DiscardTransformReferences();
            if (null != transformList)
            {
                mEnhanceCollectionXform = (TransformCollection)transformList[Cfg.GetString(mConfigRoot, "EnhanceCollection")];
            }
        }

        /// <summary>
        /// Returns false outside an edit cycle. Inside a cycle, it reports whether the level
        /// differs from the BeginEdit snapshot.
        /// </summary>
        public override bool EditValuesChanged
        {
            get
            {
                if (false == AreModifying)
                {
                    return false;
                }

                return (mCorrectionVal != mRevertCorrectionVal) ? true : false;
            }
        }

        /// <summary>
        /// Builds diagnostic text. The indent uses a composite-format width: indentCount 4 gives
        /// "{0,4}", which pads "" to four spaces. Field lines sit four spaces deeper than the
        /// header. Fields that exist only during an edit cycle are appended only while
        /// AreModifying.
        /// </summary>
        public override string GetSummary(int indentCount)
        {
            string indent = "";
            if (0 < indentCount)
            {
                indent = String.Format("{0," + indentCount.ToString() + "}", "");
            }

            System.Text.StringBuilder res = new System.Text.StringBuilder();
            res.Append(indent);
            res.Append("AutoEnhanceHelper\n");
            res.Append(base.GetSummary(indentCount + 4));

            indent += "    ";
            res.Append("\n");
            res.Append(indent);
            res.Append("ConfigRoot = ");
            if (null != mConfigRoot)
            {
                res.Append("\"");
                res.Append(mConfigRoot);
                res.Append("\"");
            }
            else
            {
                res.Append("null");
            }
            res.Append("\n");
            res.Append(indent);
            res.Append("CorrectionVal = ");
            res.Append(mCorrectionVal.ToString());
            res.Append("\n");
            res.Append(indent);
            res.Append("MinCorrectionVal = ");
            res.Append(mMinCorrectionVal.ToString());
            res.Append("\n");
            res.Append(indent);
            res.Append("MaxCorrectionVal = ");
            res.Append(mMaxCorrectionVal.ToString());
            res.Append("\n");
            res.Append(indent);
            res.Append("ApplyRedeye = ");
            res.Append(mApplyRedEye.ToString());
            res.Append("\n");
            res.Append(indent);
            res.Append("AREAisADefaultEdit = ");
            res.Append(mAREAisADefaultEdit.ToString());
            res.Append("\n");
            res.Append(indent);
            res.Append("OREOisADefaultEdit = ");
            res.Append(mOREOisADefaultEdit.ToString());
            res.Append("\n");
            res.Append(indent);
            res.Append("AREAName = ");
            res.Append("\"");
            res.Append(mAREAName.ToString());
            res.Append("\"");
            res.Append("\n");
            res.Append(indent);
            res.Append("OREOName = ");
            res.Append("\"");
            res.Append(mOREOName.ToString());
            res.Append("\"");
            res.Append("\n");
            res.Append(indent);
            res.Append("AutoRedeyeName = ");
            res.Append("\"");
            res.Append(mAutoRedeyeName.ToString());
            res.Append("\"");
            res.Append("\n");
            res.Append(indent);
            res.Append("AREAparmCorrectionVal (name) = ");
            res.Append("\"");
            res.Append(mAREAparmCorrectionVal.ToString());
            res.Append("\"");
            res.Append("\n");
            res.Append(indent);
            res.Append("RedEyeparmExplicitlyAccepted (name) = ");
            res.Append("\"");
            res.Append(mRedEyeparmExplicitlyAccepted.ToString());
            res.Append("\"");
            res.Append("\n");
            res.Append(indent);
            res.Append("RedEyeparmExplicitlyRejected (name) = ");
            res.Append("\"");
            res.Append(mRedEyeparmExplicitlyRejected.ToString());
            res.Append("\"");
            res.Append("\n");
            res.Append(indent);
            res.Append("MaxResWidth = ");
            res.Append(mMaxResWidth.ToString());
            res.Append("\n");
            res.Append(indent);
            res.Append("MaxResHeight = ");
            res.Append(mMaxResHeight.ToString());

            if (AreModifying)
            {

                res.Append("\n");
                res.Append(indent);
                res.Append("RevertCorrectionVal = ");
                res.Append(mRevertCorrectionVal.ToString());

                res.Append("\n");
                res.Append(indent);
                res.Append("EnhanceCollectionXform = ");
                if (null != mEnhanceCollectionXform)
                {
                    res.Append("\n");
                    res.Append(indent);
                    res.Append("{");
                    // Each element returned by the indexer is released in the finally block, so
                    // listing labels leaves no extra references behind, even when Label throws.
                    for (int i = 0; i < mEnhanceCollectionXform.Count; i++)
                    {
                        res.Append("\n");
                        res.Append(indent);
                        res.Append("    ");

                        ITransform xform = null;
                        try
                        {
                            xform = mEnhanceCollectionXform[i];
                            if (null == xform)
                            {
                                res.Append("null");
                            }
                            else
                            {
                                res.Append(xform.Label);
                            }
                        }
                        finally
                        {
                            if (null != xform)
                            {
                                xform.Release();
                                xform = null;
                            }
                        }
                    }
                    res.Append("\n");
                    res.Append(indent);
                    res.Append("}");
                }
                else
                {
                    res.Append("null");
                }

                res.Append("\n");
                res.Append(indent);
                res.Append("AutomaticRedeyeEditHelper = ");
                if (null != mAutoRedeyeHelper)
                {
                    IImageEditHelper helper = (IImageEditHelper)mAutoRedeyeHelper;
                    // Only an AREA-based helper has a correction value to show. The accept and
                    // reject flags and the chain state are shown for any red-eye helper.
                    if (mAutoRedeyeHelper is AutomaticRedeyeHelperAREABase)
                    {
                        res.Append("{...,CorrectionVal=");
                        res.Append(mAutoRedeyeHelper.ReadNamedIntParameter(mAREAparmCorrectionVal).ToString());
                    }
                    res.Append(",ExAcc=");
                    res.Append(mAutoRedeyeHelper.ReadNamedBoolParameter(mRedEyeparmExplicitlyAccepted));
                    res.Append(",ExRej=");
                    res.Append(mAutoRedeyeHelper.ReadNamedBoolParameter(mRedEyeparmExplicitlyRejected));
                    res.Append(",");
                    res.Append(helper.InChain ? "InChain" : "NotInChain");
                    res.Append("}");
                }
                else
                {
                    res.Append("null");
                }

                res.Append("\n");
                res.Append(indent);
                res.Append("EditContainer = ");
                if (null != mEditContainer)
                {
                    res.Append("{...}");
                }
                else
                {
                    res.Append("null");
                }
            }

            return res.ToString();
        }

        /// <summary>
        /// Only the correction level can be written, and only inside an edit cycle. Writing the
        /// current value returns at once without rebuilding anything. The range check is inclusive:
        /// with min 0 and max 3, values 0 through 3 are accepted and 4 throws.
        /// </summary>
        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (false == AreModifying)
            {
                throw new Exception("AutoEnhanceHelper.WriteNamedIntParameter called, but the edit helper is not within a BeginEdit/EndEdit edit cycle");
            }

            if ((null == parmName) || (0 == parmName.Length))
            {
                throw new ArgumentNullException("parmName", "AutoEnhanceHelper.WriteNamedIntParameter called with null or empty paramName argument");
            }

            if (parmName == parmCorrectionVal)
            {
                if (mCorrectionVal == parmValue)
                {
                    return;
                }

                if (parmValue < mMinCorrectionVal)
                {
                    throw new ArgumentOutOfRangeException("parmValue", parmValue, "The value " + parmValue.ToString() + " passed to AutoEnhanceHelper.WriteNamedIntParameter for parameter \"" + parmCorrectionVal + "\" is less than the minimum allowable value " + mMinCorrectionVal.ToString());
                }

                if (parmValue > mMaxCorrectionVal)
                {
                    throw new ArgumentOutOfRangeException("parmValue", parmValue, "The value " + parmValue.ToString() + " passed to AutoEnhanceHelper.WriteNamedIntParameter for parameter \"" + parmCorrectionVal + "\" is greater than the maximum allowable value " + mMaxCorrectionVal.ToString());
                }

                // The order is: store the level, rebuild the collection, then re-run the red-eye
                // rules. The last step needs the helper cached by BeginEdit2 and throws if it is
                // missing.
                mCorrectionVal = parmValue;
                if (null != mEnhanceCollectionXform)
                {
                    ApplyEnhancement(mEnhanceCollectionXform);
                }
                ApplyAutomaticRedeye();
                return;
            }

            throw new ArgumentException("AutoEnhanceHelper.WriteNamedIntParameter called with unexpected paramName \"" + parmName + "\"", parmName);
        }

        /// <summary>
        /// Reading is allowed at any time, not only during an edit cycle. Unknown names throw
        /// ArgumentException.
        /// </summary>
        public override int ReadNamedIntParameter(string parmName)
        {
            if ((null == parmName) || (0 == parmName.Length))
            {
                throw new ArgumentNullException("parmName", "AutoEnhanceHelper.ReadNamedIntParameter called with null or empty paramName argument");
            }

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

            throw new ArgumentException("AutoEnhanceHelper.ReadNamedIntParameter called with unexpected paramName \"" + parmName + "\"", parmName);
        }

        public override EditParameterDescription[] Parameters
        {
            get
            {
                // Every call returns a new array describing the three integer parameters.
                return new EditParameterDescription[] { new EditParameterDescription(AutoEnhanceHelper.parmCorrectionVal, typeof(int)),
                                                        new EditParameterDescription(AutoEnhanceHelper.parmMaxCorrectionVal, typeof(int), true),
                                                        new EditParameterDescription(AutoEnhanceHelper.parmMinCorrectionVal, typeof(int), true)};
            }
        }

        /// <summary>
        /// Returns without doing anything when Name appears in the comma-separated exclusions.
        /// Otherwise it fetches the collection from the given list and stamps both default flags as
        /// tramp data on the collection's transform. LoadFromChain later reads these keys from the
        /// "&lt;collection&gt;_EXIT" transform. It then rebuilds the transforms for the current
        /// level and releases the collection in the finally block.
        /// </summary>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (true == CSV.Contains(editExclusions, Name))
            {
                return;
            }

            TransformCollection tc = null;
            try
            {
                tc = (TransformCollection)xformList[Cfg.GetString(mConfigRoot, "EnhanceCollection")];
                IMXNOPOPERATIONCTRLLib.IImxTrampData xf = tc.Xform as IMXNOPOPERATIONCTRLLib.IImxTrampData;
                if (null != xf)
                {
                    xf.SetTrampData(AREAisADefaultEdit_TrampDataKey, mAREAisADefaultEdit.ToString());
                    xf.SetTrampData(OREOisADefaultEdit_TrampDataKey, mOREOisADefaultEdit.ToString());
                }
                ApplyEnhancement(tc);
            }
            finally
            {
                if (null != tc)
                {
                    tc.Release();
                    tc = null;
                }
            }
        }

        /// <summary>
        /// The body is empty, so this helper adds no transforms at this stage.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
        }

        /// <summary>
        /// Returns a clone of this instance.  The clone will be in the State=Committed state.
        /// It will have the same CorrectionVal as the source instance.
        /// </summary>
        public override object Clone()
        {
            AutoEnhanceHelper res = new AutoEnhanceHelper();

            // Edit-cycle state (the snapshot, the collection, the red-eye helper and the
            // container) is not copied, so the clone holds no references. The AREA and OREO names
            // and the parameter-name fields keep their constructor defaults.
            CloneBaseMembers(res);

            res.mCorrectionVal = mCorrectionVal;
            res.mMinCorrectionVal = mMinCorrectionVal;
            res.mMaxCorrectionVal = mMaxCorrectionVal;
            res.mConfigRoot = mConfigRoot;
            res.mApplyRedEye = mApplyRedEye;
            res.mAutoRedeyeName = mAutoRedeyeName;
            res.mAREAisADefaultEdit = mAREAisADefaultEdit;
            res.mOREOisADefaultEdit = mOREOisADefaultEdit;
            res.mMaxResWidth = mMaxResWidth;
            res.mMaxResHeight = mMaxResHeight;
  
            return res;
        }

        #endregion

        #region IImageEditHelper2 Members

        /// <summary>
        /// The container must be stored before BeginEdit runs. The red-eye helper is fetched
        /// afterwards, and the cast throws if the edit is not an IEditFormHelper. BeginEditComplete
        /// then applies the red-eye rules for the current level.
        /// </summary>
        public void BeginEdit2(IEditImage editContainer, object transformList)
        {
            mEditContainer = editContainer;
            BeginEdit(transformList);

            mAutoRedeyeHelper = (IEditFormHelper)editContainer.GetEdit(mAutoRedeyeName);
        }

        public void BeginEditComplete()
        {
            ApplyAutomaticRedeye();
        }

        /// <summary>
        /// Names the red-eye edit that this helper adds and removes alongside itself.
        /// </summary>
        public string ConcurrentEdits
        {
            get 
            {
                return mAutoRedeyeName;
            }
        }

        #endregion

        /// <summary>
        /// Checks run in this order. If a default flag is set or the user explicitly accepted
        /// red-eye, the edit is left alone, except that it is removed if it is in the chain but did
        /// not start there. An explicit rejection is handled the same way. If the flash check
        /// cleared mApplyRedEye, the edit is removed. Otherwise the level's ApplyAutoRedeye config
        /// decides whether the edit is added or removed.
        /// </summary>
        private void ApplyAutomaticRedeye()
        {
            if (null == mAutoRedeyeHelper)
            {
                throw new Exception("AutoEnhanceHelper.ApplyAutoRedeye called, but the AutoEnhanceHelper does not have a reference to an AutomaticRedeye helper");
            }

            bool bDefAREAedit = mAREAisADefaultEdit || mOREOisADefaultEdit;

            if (bDefAREAedit ||
                (mAutoRedeyeHelper.ReadNamedBoolParameter(mRedEyeparmExplicitlyAccepted)))
            {
                IImageEditHelper helper = (IImageEditHelper)mAutoRedeyeHelper;
                if (false != helper.InChain)
                {
                    if (helper.OriginalState != EditHelperOriginalState.InChain)
                    {
                        mEditContainer.RemoveEdit(mAutoRedeyeName);
                    }
                }
                return;
            }
            if (bDefAREAedit ||
                (mAutoRedeyeHelper.ReadNamedBoolParameter(mRedEyeparmExplicitlyRejected)))
            {
                IImageEditHelper helper = (IImageEditHelper)mAutoRedeyeHelper;
                if (false != helper.InChain)
                {
                    if (helper.OriginalState != EditHelperOriginalState.InChain)
                    {
                        mEditContainer.RemoveEdit(mAutoRedeyeName);
                    }
                }
                return;
            }

            if (false == mApplyRedEye)
            {
                mEditContainer.RemoveEdit(mAutoRedeyeName);
                return;
            }

            // For example, with level 2, no flags and ApplyAutoRedeye=true under EnhanceLevel2,
            // the edit is added. For AREA, its correction is also set from AREACorrectionVal in
            // that same section.
            if (Cfg.GetBool(mConfigRoot + "\\EnhanceLevel" + mCorrectionVal.ToString(), "ApplyAutoRedeye"))
            {
                mEditContainer.AddEdit(mAutoRedeyeName);
                if (mAutoRedeyeName == mAREAName)
                {
                    int correction = Cfg.GetInt(mConfigRoot + "\\EnhanceLevel" + mCorrectionVal.ToString(), "AREACorrectionVal");
                    mAutoRedeyeHelper.WriteNamedIntParameter(mAREAparmCorrectionVal, correction);
                }
            }
            else
            {
                mEditContainer.RemoveEdit(mAutoRedeyeName);
            }
        }

        /// <summary>
        /// Applies the same two guards as ApplyAutomaticRedeye, so default or explicitly chosen
        /// red-eye is left in place. In every other case the red-eye edit is removed.
        /// </summary>
        private void RemoveAutomaticRedeye()
        {
            if (null == mAutoRedeyeHelper)
            {
                throw new Exception("AutoEnhanceHelper.ApplyAutoRedeye called, but the AutoEnhanceHelper does not have a reference to an AutomaticRedeye helper");
            }

            bool bDefAREAedit = mAREAisADefaultEdit || mOREOisADefaultEdit;
            
            if (bDefAREAedit ||
                (mAutoRedeyeHelper.ReadNamedBoolParameter(mRedEyeparmExplicitlyAccepted)))
            {
                IImageEditHelper helper = (IImageEditHelper)mAutoRedeyeHelper;
                if (false != helper.InChain)
                {
                    if (helper.OriginalState != EditHelperOriginalState.InChain)
                    {
                        mEditContainer.RemoveEdit(mAutoRedeyeName);
                    }
                }
                return;
            }
            if (bDefAREAedit ||
                (mAutoRedeyeHelper.ReadNamedBoolParameter(mRedEyeparmExplicitlyRejected)))
            {
                IImageEditHelper helper = (IImageEditHelper)mAutoRedeyeHelper;
                if (false != helper.InChain)
                {
                    if (helper.OriginalState != EditHelperOriginalState.InChain)
                    {
                        mEditContainer.RemoveEdit(mAutoRedeyeName);
                    }
                }
                return;
            }

            mEditContainer.RemoveEdit(mAutoRedeyeName);
        }

        /// <summary>
        /// Rebuilds the collection from nothing for the current level. The configured names are
        /// added in list order, and RDIP transforms receive the maximum resolution when it is
        /// known.
        /// </summary>
        private void ApplyEnhancement(TransformCollection collection)
        {
            // Remove any existing transforms
            while (0 < collection.Count)
            {
                // Items are removed from the end until the collection is empty, so no transforms
                // from the previous level survive.
                collection.RemoveAt(collection.Count - 1);
            }

            // A missing or empty Enhance value leaves the collection empty. This happens for a
            // level configured with no transforms.
            string transformsCSV = Cfg.GetString(mConfigRoot + "\\EnhanceLevel" + mCorrectionVal.ToString(), "Enhance");
            if ((null == transformsCSV) || (0 == transformsCSV.Length))
            {
                return;
            }

            string[] transformsList = transformsCSV.Split(comma);
            if (0 == transformsList.Length)
            {
                return;
            }

            for (int i = 0; i < transformsList.Length; i++)
            {
                // Empty entries are skipped, so "A,,B" checks out A and then B.
                if ((null != transformsList[i]) &&
                    (0 != transformsList[i].Length))
                {
                    ITransform xform = null;
                    try
                    {
                        // Each transform is checked out from TransformPool by its configured name.
                        // The local reference is released in the finally block even if adding it
                        // or setting its parameters throws.
                        xform = TransformPool.CheckOut(transformsList[i]);
                        collection.Add(xform);
                        IRdipTransform rdipXf = xform as IRdipTransform;
                        if ((null != rdipXf) && (0 < mMaxResWidth))
                        {
                            rdipXf.SetSmallImageParam(mMaxResWidth, mMaxResHeight);
                        }
                    }
                    finally
                    {
                        if (null != xform)
                        {
                            xform.Release();
                            xform = null;
                        }
                    }
                }
            }
        }

        #region IImageEditHelper3 Members

        /// <summary>
        /// Always true: changes made by this helper are always reported as loggable.
        /// </summary>
        public override bool LoggableModification
        {
            get { return true; }
        }

        /// <summary>
        /// Returns null when not in the chain or when the level lists no transforms. Otherwise it
        /// returns the first listed name whose "Transforms\&lt;name&gt;" config has ImxType
        /// ImxAnselOperation.ImxAnselOperation, or a FactoryType that begins with the
        /// RdipTransformFactory type name. GetInitialCorrectionVal in other helpers reads this
        /// through IApplyRDIP.
        /// </summary>
        public string CurrentRDIP
        {
            get
            {
                if (!InChain)
                {
                    return null;
                }

                string rdipStr = Cfg.GetString(mConfigRoot + "\\EnhanceLevel" + mCorrectionVal.ToString(), "Enhance");
                if ((null == rdipStr) || (0 == rdipStr.Length))
                {
                    return null;
                }

                string[] elements = rdipStr.Split(comma);
                if ((null == elements) || (0 == elements.Length))
                {
                    return null;
                }

                for (int i = 0; i < elements.Length; i++)
                {
                    string transformPathKey = "Transforms\\" + elements[i];
                    string configOpType = Cfg.GetString(transformPathKey, "ImxType", "");
                    if ("ImxAnselOperation.ImxAnselOperation" == configOpType)
                    {
                        return elements[i];
                    }

                    string configFactoryType = Cfg.GetString(transformPathKey, "FactoryType", "");
                    // An IndexOf result of 0 means the configured FactoryType starts with this
                    // type name, so longer values such as assembly-qualified names also match.
                    if (0 == configFactoryType.IndexOf("Velneto.RetailPlatform.Imaging.Transforms.RdipTransformFactory"))
                    {
                        return elements[i];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Rebuilds this helper's state from an existing image chain. It returns false when src is
        /// null or no "&lt;collection&gt;_EXIT" transform exists. Init runs first, which resets the
        /// config root, the range and the starting level from src.
        /// </summary>
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, IImageSource src, object order, object busObj, object editOpsOnImageCollection)
        {
            if (null == src)
            {
                return false;
            }

            Init(Name, (IImageDataSupplier)src);

            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xformEXIT = FindTransform(imageChainHolder, Cfg.GetString(mConfigRoot, "EnhanceCollection") + "_EXIT");

            if (null == xformEXIT)
            {
                return false;
            }

            IMXNOPOPERATIONCTRLLib.IImxTrampData trampDataXform = xformEXIT as IMXNOPOPERATIONCTRLLib.IImxTrampData;

            // The flags are reset from config first, then overridden by tramp data on the exit
            // transform when the keys are present. The comparison ignores case, so the "True" and
            // "False" strings written by IdentifyTransforms are read back correctly.
            mAREAisADefaultEdit = Cfg.GetBool("Edits\\" + mAREAName, "IsDefaultEdit", false);
            mOREOisADefaultEdit = Cfg.GetBool("Edits\\" + mOREOName, "IsDefaultEdit", false);

            if (null != trampDataXform)
            {
                bool bDefaultHolder;
                trampDataXform.ContainsKey(AREAisADefaultEdit_TrampDataKey, out bDefaultHolder);
                if (bDefaultHolder)
                {
                    object isADefaultEditObj;
                    trampDataXform.GetTrampData(AREAisADefaultEdit_TrampDataKey, out isADefaultEditObj);
                    if (null != isADefaultEditObj)
                    {
                        mAREAisADefaultEdit = String.Compare(isADefaultEditObj.ToString(), "true", true) == 0;
                    }
                }
                trampDataXform.ContainsKey(OREOisADefaultEdit_TrampDataKey, out bDefaultHolder);
                if (bDefaultHolder)
                {
                    object isADefaultEditObj;
                    trampDataXform.GetTrampData(OREOisADefaultEdit_TrampDataKey, out isADefaultEditObj);
                    if (null != isADefaultEditObj)
                    {
                        mOREOisADefaultEdit = String.Compare(isADefaultEditObj.ToString(), "true", true) == 0;
                    }
                }
            }

            // Walks upstream from the exit until the collection's entrance is reached or the chain
            // ends, prepending each ID so the result lists transforms in chain order. For example,
            // ENTRANCE, A, B, EXIT is visited as B and then A, giving "B" and then "A,B".
            string expectedEntranceID = Cfg.GetString(mConfigRoot, "EnhanceCollection") + "_ENTRANCE";
            string upstreamXformID;
            xformEXIT = GetUpstreamTransform(xformEXIT, imageChainHolder, out upstreamXformID);

            string transformsCSV = null;
            while ((null != upstreamXformID) && (expectedEntranceID != upstreamXformID))
            {
                // An ID that starts with "RDIP" and ends with "_EXIT" marks a nested sub-chain.
                // The suffix is stripped, the walk skips upstream to the matching "_ENTRANCE", and
                // only the stripped name is recorded. For example, "RDIPx_EXIT" records "RDIPx".
                // If the walk reaches the chain start or the collection entrance first, the loop
                // ends without recording it.
                if (0 == upstreamXformID.IndexOf("RDIP", 0))
                {
                    if (upstreamXformID.EndsWith("_EXIT"))
                    {
                        upstreamXformID = upstreamXformID.Substring(0, upstreamXformID.Length - "_EXIT".Length);

                        string upstreamEntranceID = upstreamXformID + "_ENTRANCE";
                        string xformEntranceID = "";
                        while ((null != xformEntranceID) &&
                               (xformEntranceID != upstreamEntranceID) &&
                               (xformEntranceID != expectedEntranceID))
                        {
                            xformEXIT = GetUpstreamTransform(xformEXIT, imageChainHolder, out xformEntranceID);
                        }

                        if ((null == xformEntranceID) || (xformEntranceID == expectedEntranceID))
                        {
                            break;
                        }
                    }
                }

                if (null == transformsCSV)
                {
                    transformsCSV = upstreamXformID;
                }
                else
                {
                    transformsCSV = upstreamXformID + "," + transformsCSV;
                }

                // After a nested skip, xformEXIT points at that sub-chain's entrance, so the next
                // step continues from just above it.
                xformEXIT = GetUpstreamTransform(xformEXIT, imageChainHolder, out upstreamXformID);
            }

            // An empty walk is normalized to "", so the matching below compares strings instead of
            // null.
            if (null == transformsCSV)
            {
                transformsCSV = "";
            }

            // Scans every level from min to max, inclusive, for one whose Enhance string matches
            // the rebuilt list exactly. The first match wins.
            bool found = false;
            for (int i = mMinCorrectionVal; i <= mMaxCorrectionVal; i++)
            {
                string compareSettings = Cfg.GetString(mConfigRoot + "\\EnhanceLevel" + i.ToString(), "Enhance");
                if (compareSettings == transformsCSV)
                {
                    mCorrectionVal = i;
                    found = true;
                    break;
                }
            }

            // Fallbacks when no level matches: a single-level range uses that level, a list with
            // no "RDIP" (checked case-insensitively) uses min, and any other list uses min+1. For
            // example, with min 0, max 3 and an unmatched "RDIPx,Y", the level becomes 1.
            if (false == found)
            {
                if (mMinCorrectionVal == mMaxCorrectionVal)
                {
                    mCorrectionVal = mMinCorrectionVal;
                }
                else if (-1 == transformsCSV.ToUpper().IndexOf("RDIP"))
                {
                    mCorrectionVal = mMinCorrectionVal;
                }
                else
                {
                    mCorrectionVal = mMinCorrectionVal + 1;
                }
            }

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

            return true;
        }

        /// <summary>
        /// Produces a committed, non-renderable EditCycle named by Name. Its ops carry both default
        /// flags as "True" or "False" under their tramp-data keys, plus the level as text. An
        /// Uncommit op is added when the helper is not in the chain. These op names are the same
        /// ones SetParameter accepts.
        /// </summary>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            ROX.EditCycle res = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(res);

            res.Commit = true;
            res.Renderable = false;
            res.Name = new string[] { Name };

            List<ROX.EditOp> roxObjects = new List<ROX.EditOp>();
            ROX.EditOp roxObject = null;

            roxObject = new ROX.EditOp();
            roxObject.Name = AREAisADefaultEdit_TrampDataKey;
            roxObject.Value = mAREAisADefaultEdit.ToString();
            roxObjects.Add(roxObject);

            roxObject = new ROX.EditOp();
            roxObject.Name = OREOisADefaultEdit_TrampDataKey;
            roxObject.Value = mOREOisADefaultEdit.ToString();
            roxObjects.Add(roxObject);

            roxObject = new ROX.EditOp();
            roxObject.Name = parmCorrectionVal;
            roxObject.Value = mCorrectionVal.ToString();
            roxObjects.Add(roxObject);

            if (!InChain)
            {
                roxObject = new ROX.EditOp();
                roxObject.Type = ROX.EditOpType.Uncommit;
                roxObjects.Add(roxObject);
            }

            res.Op = roxObjects.ToArray();
            return res;
        }

        /// <summary>
        /// The default flags are parsed with bool.Parse, which throws on any text other than true
        /// or false in any case. The red-eye rules are re-run immediately, which needs a cached
        /// red-eye helper. The level goes through WriteNamedIntParameter, so the edit-cycle and
        /// range rules apply, and int.Parse throws on non-numeric text.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == AREAisADefaultEdit_TrampDataKey)
            {
                mAREAisADefaultEdit = bool.Parse(paramValue);
                ApplyAutomaticRedeye();
            }
            else if (paramName == OREOisADefaultEdit_TrampDataKey)
            {
                mOREOisADefaultEdit = bool.Parse(paramValue);
                ApplyAutomaticRedeye();
            }
            else if (paramName == parmCorrectionVal)
            {
                WriteNamedIntParameter(paramName, int.Parse(paramValue));
            }
            else
            {
                throw new Exception("Unrecognized param name \"" + paramName + "\" passed to AutoEnhanceHelper.SetParameter");
            }
        }

        #endregion

        /// <summary>
        /// These names are taken from ParameterNames. They are the only names recognised by
        /// ReadNamedIntParameter and listed in Parameters.
        /// </summary>
        public static readonly string parmCorrectionVal = ParameterNames.CorrectionValue;
        public static readonly string parmMinCorrectionVal = ParameterNames.MinCorrectionValue;
        public static readonly string parmMaxCorrectionVal = ParameterNames.MaxCorrectionValue;

        /// <summary>
        /// This shared separator splits the Enhance config lists in ApplyEnhancement and
        /// CurrentRDIP.
        /// </summary>
        private static char[] comma = new char[] { ',' };
    }
}
