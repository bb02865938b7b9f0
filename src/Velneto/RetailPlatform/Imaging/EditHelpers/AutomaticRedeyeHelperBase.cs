using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Base of the automatic red-eye edit helpers (AREA, Omron, V2). The red-eye removal lives in a transform collection
    /// of the image chain (CollectionName); the derived helper fills it (SetupTransformCollection) when red-eye removal
    /// applies: the customer accepted it, or it is a default edit (Edits\&lt;edit&gt; IsDefaultEdit) the customer did not
    /// reject. Settings come from the helper's config key (ConfigKeyPath): TransformLabel, and the Params the derived
    /// helper reads through ConfigData.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public abstract class AutomaticRedeyeHelperBase : BaseUserEditHelper, IImageEditHelper3, IDisposable
    {
        public static readonly string parmExplicitlyAccepted = "ExplicitlyAccepted";
        public static readonly string parmExplicitlyRejected = "ExplicitlyRejected";
        public static readonly string parmNumDefectsFound = "NumDefectsFound";

        /// <summary>The customer said yes to red-eye removal.</summary>
        protected bool mExplicitlyAccepted;
        /// <summary>The customer said no to red-eye removal.</summary>
        protected bool mExplicitlyRejected;
        /// <summary>The label of the red-eye transform; null or empty when there is none to apply.</summary>
        protected string mTransformLabel;

        [NonSerialized]
        private bool mRevertExplicitlyAccepted;
        [NonSerialized]
        private bool mRevertExplicitlyRejected;
        [NonSerialized]
        private TransformCollection mRedeyeTransformCollection;
        [NonSerialized]
        private EditConfigHelper mConfigData;

        private readonly string mConfigKeyPath;

        protected AutomaticRedeyeHelperBase(string editName, string configKeyPath)
            : base(editName)
        {
            mConfigKeyPath = configKeyPath;
        }

        #region Configuration and transforms

        /// <summary>The config key of the helper's settings.</summary>
        protected string ConfigKeyPath
        {
            get { return mConfigKeyPath; }
        }

        /// <summary>The helper's settings read as edit configuration (ConfigKeyPath\Params, buttons).</summary>
        protected EditConfigHelper ConfigData
        {
            get
            {
                if (mConfigData == null)
                {
                    mConfigData = new EditConfigHelper(ConfigKeyPath);
                }
                return mConfigData;
            }
        }

        /// <summary>The name of the transform collection that holds the red-eye removal in the image chain.</summary>
        protected abstract string CollectionName { get; }

        /// <summary>The red-eye transform collection while the helper is being edited; null otherwise.</summary>
        protected TransformCollection RedeyeTransformCollection
        {
            get { return mRedeyeTransformCollection; }
        }

        /// <summary>Red-eye removal applies: accepted, added to the picture's edits (the red eye screen's) or a default edit, not rejected.</summary>
        protected virtual bool ApplyingRedeyeRemoval
        {
            get
            {
                if (mExplicitlyRejected)
                {
                    return false;
                }
                return mExplicitlyAccepted || InChain || Cfg.GetBool(@"Edits\" + Name, "IsDefaultEdit", false);
            }
        }

        /// <summary>The label of the red-eye transform for a correction level (the configured TransformLabel).</summary>
        protected virtual string TransformLabel(int correctionLevel)
        {
            return Cfg.GetString(ConfigKeyPath, "TransformLabel", "");
        }

        /// <summary>Whether the edit cycle changed which red-eye transform applies.</summary>
        protected virtual bool TransformLabelChanged
        {
            get { return false; }
        }

        /// <summary>Fills <paramref name="collection"/> with the transforms of the red-eye removal (empties it when none applies).</summary>
        protected abstract void SetupTransformCollection(TransformCollection collection, bool bForFulfillment);

        /// <summary>Brings the red-eye transform in line with the helper at the end of an edit cycle; false when there is none.</summary>
        protected virtual bool SetUpTransform(bool bCommit)
        {
            return RedeyeTransformCollection != null;
        }

        /// <summary>Called when the helper gets the transforms of a chain being edited.</summary>
        protected virtual void HandleEditingDuringRendering()
        {
        }

        /// <summary>Takes the helper's values from the red-eye transform found in a loaded chain (null when the collection is empty).</summary>
        protected virtual bool DoLoadFromChain(IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform)
        {
            return true;
        }

        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, Name))
            {
                return;
            }
            xformList.Add(CollectionName);
        }

        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, Name))
            {
                return;
            }
            TransformCollection collection = null;
            try
            {
                collection = (TransformCollection)xformList[CollectionName];
                if (collection != null)
                {
                    SetupTransformCollection(collection, sourceRes == ImageSize.HighRes || sourceRes == ImageSize.Target);
                }
            }
            finally
            {
                if (collection != null)
                {
                    collection.Release();
                    collection = null;
                }
            }
        }

        public override void GetTransformsForEditing(ITransformList transformList)
        {
            DiscardTransformReferences();
            if (transformList != null)
            {
                mRedeyeTransformCollection = (TransformCollection)transformList[CollectionName];
                HandleEditingDuringRendering();
            }
        }

        public override void DiscardTransformReferences()
        {
            if (mRedeyeTransformCollection != null)
            {
                TransformCollection collection = mRedeyeTransformCollection;
                mRedeyeTransformCollection = null;
                collection.Release();
            }
        }

        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, IImageSource src, object order, object busObj, object editOpsOnImageCollection)
        {
            if (src == null)
            {
                return false;
            }

            Init(Name, (IImageDataSupplier)src);

            IMXRESSELECTOPERATIONCTRLLib.IImxTransform exit = FindTransform(imageChainHolder, CollectionName + "_EXIT");
            if (exit == null)
            {
                return false;
            }

            string label;
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform redeye = GetUpstreamTransform(exit, imageChainHolder, out label);
            if (label == null || label == CollectionName + "_ENTRANCE")
            {
                mTransformLabel = null;
                redeye = null;
            }
            else
            {
                mTransformLabel = label;
            }

            if (!DoLoadFromChain(redeye))
            {
                return false;
            }

            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            return true;
        }

        #endregion

        #region Edit cycle

        public override void BeginEdit(object transformList)
        {
            mRevertExplicitlyAccepted = mExplicitlyAccepted;
            mRevertExplicitlyRejected = mExplicitlyRejected;

            GetTransformsForEditing(transformList as ITransformList);

            base.BeginEdit(transformList);
        }

        public override void EndEdit(bool bCommit)
        {
            bool labelChanged = TransformLabelChanged;

            base.EndEdit(bCommit);

            if (RedeyeTransformCollection != null)
            {
                if (!bCommit && labelChanged)
                {
                    SetupTransformCollection(RedeyeTransformCollection, false);
                }
                else
                {
                    SetUpTransform(bCommit);
                }
            }
            DiscardTransformReferences();
        }

        protected override void RevertEdits()
        {
            base.RevertEdits();

            mExplicitlyAccepted = mRevertExplicitlyAccepted;
            mExplicitlyRejected = mRevertExplicitlyRejected;
        }

        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                {
                    return false;
                }
                return mExplicitlyAccepted != mRevertExplicitlyAccepted || mExplicitlyRejected != mRevertExplicitlyRejected;
            }
        }

        /// <summary>Throws when the helper is not in an edit cycle.</summary>
        protected void VerifyEditsHaveBegun(string caller)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException(caller + " called outside of a BeginEdit/EndEdit cycle");
            }
        }

        /// <summary>Throws for a missing parameter name.</summary>
        protected void VerifyParameterName(string parmName, string caller)
        {
            if (string.IsNullOrEmpty(parmName))
            {
                throw new ArgumentException(caller + " was given no parameter name", "parmName");
            }
        }

        /// <summary>Throws when <paramref name="parmValue"/> is no value of <paramref name="enumType"/>.</summary>
        protected void VerifyIntParameterValueToEnumType(string parmName, int parmValue, Type enumType)
        {
            if (!Enum.IsDefined(enumType, parmValue))
            {
                throw new ArgumentOutOfRangeException(parmName, parmValue, "Value " + parmValue.ToString() + " of parameter \"" + parmName + "\" is no " + enumType.Name);
            }
        }

        #endregion

        #region Parameters

        public override bool ReadNamedBoolParameter(string parmName)
        {
            if (parmName == parmExplicitlyAccepted)
            {
                return mExplicitlyAccepted;
            }
            if (parmName == parmExplicitlyRejected)
            {
                return mExplicitlyRejected;
            }
            return base.ReadNamedBoolParameter(parmName);
        }

        /// <summary>Accepting red-eye removal clears a rejection and the other way round; the collection follows.</summary>
        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            if (parmName == parmExplicitlyAccepted || parmName == parmExplicitlyRejected)
            {
                bool accepted = parmName == parmExplicitlyAccepted ? parmValue : (parmValue ? false : mExplicitlyAccepted);
                bool rejected = parmName == parmExplicitlyRejected ? parmValue : (parmValue ? false : mExplicitlyRejected);
                if (accepted == mExplicitlyAccepted && rejected == mExplicitlyRejected)
                {
                    return;
                }
                mExplicitlyAccepted = accepted;
                mExplicitlyRejected = rejected;
                if (RedeyeTransformCollection != null)
                {
                    SetupTransformCollection(RedeyeTransformCollection, false);
                }
                return;
            }
            base.WriteNamedBoolParameter(parmName, parmValue);
        }

        /// <summary>A parameter given as the bytes of a byte array (none here).</summary>
        protected virtual void WriteNamedByteArrayParameter(string parmName, object parmValue)
        {
            throw new ArgumentException("The parameter name is invalid.", parmName);
        }

        public override EditParameterDescription[] Parameters
        {
            get
            {
                List<EditParameterDescription> parameters = new List<EditParameterDescription>();
                parameters.Add(new EditParameterDescription(parmExplicitlyAccepted, typeof(bool), false));
                parameters.Add(new EditParameterDescription(parmExplicitlyRejected, typeof(bool), false));
                parameters.AddRange(base.Parameters);
                return parameters.ToArray();
            }
        }

        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmExplicitlyAccepted || paramName == parmExplicitlyRejected)
            {
                WriteNamedBoolParameter(paramName, bool.Parse(paramValue));
                return;
            }
            base.SetParameter(paramName, paramValue);
        }

        #endregion

        #region Clone, summary, ROX

        protected override void CloneBaseMembers(BaseUserEditHelper clone)
        {
            base.CloneBaseMembers(clone);

            AutomaticRedeyeHelperBase redeye = (AutomaticRedeyeHelperBase)clone;
            redeye.mExplicitlyAccepted = mExplicitlyAccepted;
            redeye.mExplicitlyRejected = mExplicitlyRejected;
            redeye.mTransformLabel = mTransformLabel;
        }

        public override string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
            {
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(indent);
            sb.Append("AutomaticRedeyeHelperBase\n");
            sb.Append(base.GetSummary(indentCount + 4));
            indent += "    ";
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("TransformLabel = ");
            sb.Append(mTransformLabel == null ? "null" : "\"" + mTransformLabel + "\"");
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("ExplicitlyAccepted = ");
            sb.Append(mExplicitlyAccepted.ToString());
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("ExplicitlyRejected = ");
            sb.Append(mExplicitlyRejected.ToString());
            return sb.ToString();
        }

        /// <summary>Adds the helper's values to the edit operations of its ROX edit cycle.</summary>
        protected virtual void DoConvertToROXObject(List<ROX.EditOp> editOps)
        {
            ROX.EditOp editOp = new ROX.EditOp();
            editOp.Name = parmExplicitlyAccepted;
            editOp.Value = mExplicitlyAccepted.ToString();
            editOps.Add(editOp);

            editOp = new ROX.EditOp();
            editOp.Name = parmExplicitlyRejected;
            editOp.Value = mExplicitlyRejected.ToString();
            editOps.Add(editOp);
        }

        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            ROX.EditCycle editCycle = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(editCycle);
            editCycle.Commit = true;
            editCycle.Renderable = false;
            editCycle.Name = new string[] { Name };

            List<ROX.EditOp> editOps = new List<ROX.EditOp>();
            DoConvertToROXObject(editOps);
            if (!InChain)
            {
                ROX.EditOp uncommit = new ROX.EditOp();
                uncommit.Type = ROX.EditOpType.Uncommit;
                editOps.Add(uncommit);
            }
            editCycle.Op = editOps.ToArray();

            err = ConversionErrorType.Success;
            return editCycle;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Lets go of the engine objects the helper holds.</summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }

    /// <summary>The automatic red-eye edit helper that drives the Omron red-eye removal.</summary>
    public interface IAutomaticRedeyeOmronHelper : IEditFormHelper
    {
    }

    /// <summary>The automatic red-eye edit helper (second version) that also repairs red eyes the customer points at.</summary>
    public interface IAutomaticRedeyeV2Helper : IEditFormHelper
    {
    }
}
