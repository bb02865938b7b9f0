/*
 * Holds one user edit's parameters, which are boolean capabilities and typed dynamic context
 * values, and applies them to a transform collection. The names, defaults and transform labels are
 * read once from configuration into static tables, and each instance keeps its own deep copies of
 * the values. BeginEdit snapshots the current values and takes the named collection from a
 * transform list. EndEdit(false) restores the snapshot. Every write that changes a value calls
 * SetupCollection, which empties the collection, re-inserts the main transform, pushes the
 * capability states and context values onto its Ansel operation, and appends extra transforms for
 * enabled capabilities. IdentifyTransforms does the same setup outside an edit, and
 * ConvertToROXObject writes the values out as edit ops.
 */
using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Only the current values and the resolution limits are serialized. The revert snapshot and
    /// the collection reference are NonSerialized, so a deserialized instance has neither until
    /// BeginEdit runs again.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public class RDIPHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
    {
        /// <summary>
        /// Value names under the RDIPEdit\Capabilities config key. Index i here lines up with index
        /// i in mCapabilityIsSBA, mCapabilityDefaultValues and every instance's
        /// mCapabilityParamValues. A non-null array is also what tells ReadConfigData that
        /// configuration is already loaded.
        /// </summary>
        private static string[] mCapabilityNames;
        /// <summary>
        /// True where the capability name equals "sba", ignoring case. SetupCollection also mirrors
        /// such a capability into the "_AnselUseSBA_" context bool.
        /// </summary>
        private static bool[] mCapabilityIsSBA;
        /// <summary>
        /// Per-capability defaults read from configuration, false when the value is absent. Each
        /// new instance clones this array, so writes never reach the defaults.
        /// </summary>
        private static bool[] mCapabilityDefaultValues;
        /// <summary>
        /// Only the context values whose configuration marks them dynamic. Their order fixes the
        /// order of every instance's value array and of the entries in Parameters.
        /// </summary>
        private static AnselContextValue[] mDynamicContextDefaultValues;
        /// <summary>
        /// Maps a capability name to the string[] of extra transform labels it brings in. A key is
        /// present only when its configured string was non-empty.
        /// </summary>
        private static Hashtable mAdditionalXforms;
        /// <summary>
        /// Name used to look the collection up in a transform list, in GetTransformsForEditing and
        /// IdentifyTransforms.
        /// </summary>
        private static string mRDIPEditCollectionName;
        /// <summary>
        /// Label of the main transform that SetupCollection inserts first. It is also the root of
        /// the config keys for the debug directories and the context values.
        /// </summary>
        private static string mRDIPEditXformName;
        /// <summary>
        /// Static, so it is shared by every instance. When set, an enabled capability is sent as
        /// state 2 instead of 1.
        /// </summary>
        private static bool mDiagModeEnabled;
        /// <summary>
        /// Caches the qualified directory. A null or empty value makes the getter read
        /// configuration again.
        /// </summary>
        private static string mDebugOutputDir;
        private static string mRDIPDebugDir;

        /// <summary>
        /// Current capability values of this instance, index-aligned with mCapabilityNames.
        /// </summary>
        private bool[] mCapabilityParamValues;
        /// <summary>
        /// Current dynamic context values, deep-copied per instance so that changing one instance
        /// never alters the static defaults.
        /// </summary>
        private AnselContextValue[] mDynamicContextValueParamValues;
        /// <summary>
        /// Stays zero until Init finds a resolution supplier. A zero width makes SetupCollection
        /// set the small-image context value to 0 instead of passing a size.
        /// </summary>
        private int mMaxResWidth;
        private int mMaxResHeight;

        /// <summary>
        /// Snapshot taken by BeginEdit and cleared by EndEdit. EditValuesChanged and GetSummary
        /// treat null as being outside an edit cycle.
        /// </summary>
        [NonSerialized]
        private bool[] mCapabilityParamRevertValues;
        [NonSerialized]
        private AnselContextValue[] mDynamicContextValueParamRevertValues;
        /// <summary>
        /// Collection held from GetTransformsForEditing until DiscardTransformReferences releases
        /// it. While it is non-null, every value change rebuilds it.
        /// </summary>
        [NonSerialized]
        private TransformCollection mCollection;

        /// <summary>
        /// Uses the default edit name. Clone also goes through this constructor.
        /// </summary>
        public RDIPHelper() : base(EditNames.RDIPName)
        {
            ConstructMe();
        }

        public RDIPHelper(string editName) : base(editName)
        {
            ConstructMe();
        }

        /// <summary>
        /// ReadConfigData has to run first, because the static default arrays stay null until it
        /// has loaded them. The capability array is cloned and each context value is copied through
        /// its copy constructor, so this instance owns values separate from the defaults and from
        /// other instances.
        /// </summary>
        private void ConstructMe()
        {
            ReadConfigData();
            mCapabilityParamValues = (bool[])mCapabilityDefaultValues.Clone();
            mDynamicContextValueParamValues = new AnselContextValue[mDynamicContextDefaultValues.Length];
            for (int i = 0; i < mDynamicContextDefaultValues.Length; i++)
            {
                mDynamicContextValueParamValues[i] = new AnselContextValue(mDynamicContextDefaultValues[i]);
            }
            mDynamicContextValueParamRevertValues = null;
        }

        /// <summary>
        /// Static switch read by ParamValToCapabilityVal each time a collection is set up. A change
        /// takes effect only at the next SetupCollection call.
        /// </summary>
        public static bool DiagModeEnabled
        {
            get { return mDiagModeEnabled; }
            set { mDiagModeEnabled = value; }
        }

        /// <summary>
        /// Returns the cached value when it is non-empty. Otherwise it reads
        /// AnselDebugOutputDirectory from the key "Transforms\&lt;transform name&gt;\Setup", for
        /// example "Transforms\X\Setup" for a transform named X. It then qualifies the result
        /// through PathAccessor and caches it.
        /// </summary>
        public static string DebugOutputDir
        {
            get
            {
                if (mDebugOutputDir != null && mDebugOutputDir.Length > 0)
                {
                    return mDebugOutputDir;
                }
                // The transform name is still null when this static getter runs before any
                // instance has been constructed, so configuration is loaded here to build the key.
                if (mRDIPEditXformName == null)
                {
                    ReadConfigData();
                }
                string configured = Cfg.GetString("Transforms\\" + mRDIPEditXformName + "\\Setup", "AnselDebugOutputDirectory");
                mDebugOutputDir = PathAccessor.Qualify(configured);
                return mDebugOutputDir;
            }
            // The stored value is always passed through PathAccessor.Qualify, including when the
            // input is null or empty.
            set
            {
                if (value == null || value.Length == 0)
                {
                    mDebugOutputDir = null;
                }
                mDebugOutputDir = PathAccessor.Qualify(value);
            }
        }

        /// <summary>
        /// Same lazy pattern as DebugOutputDir, reading the RdipDebug value under the same Setup
        /// key and qualifying it on read.
        /// </summary>
        public static string RDIPDebugDir
        {
            get
            {
                if (mRDIPDebugDir != null && mRDIPDebugDir.Length > 0)
                {
                    return mRDIPDebugDir;
                }
                if (mRDIPEditXformName == null)
                {
                    ReadConfigData();
                }
                string configured = Cfg.GetString("Transforms\\" + mRDIPEditXformName + "\\Setup", "RdipDebug");
                mRDIPDebugDir = PathAccessor.Qualify(configured);
                return mRDIPDebugDir;
            }
            // Unlike the DebugOutputDir setter, this one stores the value as given without
            // qualifying it.
            set
            {
                if (value == null || value.Length == 0)
                {
                    mRDIPDebugDir = null;
                }
                mRDIPDebugDir = value;
            }
        }

        /// <summary>
        /// Walks the supplier chain to find the resolution limits. It starts at the given supplier
        /// and follows Supplier until one implements IImageResolutionSupplier or the chain ends in
        /// null. The first match's maximum horizontal and vertical resolution are stored. If none
        /// is found, the earlier values stay. The base Init always runs afterwards, also for a null
        /// supplier.
        /// </summary>
        public override void Init(string editName, IImageDataSupplier imageDataSupplier)
        {
            if (imageDataSupplier != null)
            {
                IImageDataSupplier supplier = imageDataSupplier;
                IImageResolutionSupplier resolutionSupplier = supplier as IImageResolutionSupplier;
                while (supplier != null && resolutionSupplier == null)
                {
                    supplier = supplier.Supplier;
                    resolutionSupplier = supplier as IImageResolutionSupplier;
                }
                if (resolutionSupplier != null)
                {
                    mMaxResWidth = resolutionSupplier.MaxHorizontalResolution;
                    mMaxResHeight = resolutionSupplier.MaxVerticalResolution;
                }
            }
            base.Init(editName, imageDataSupplier);
        }

        /// <summary>
        /// The snapshot is deep-copied before anything else so that EndEdit(false) can restore
        /// exactly these values. The argument is cast to ITransformList, so another type throws
        /// InvalidCastException before the base BeginEdit runs. A null list leaves any held
        /// collection reference as it was.
        /// </summary>
        public override void BeginEdit(object transformList)
        {
            mCapabilityParamRevertValues = (bool[])mCapabilityParamValues.Clone();
            mDynamicContextValueParamRevertValues = new AnselContextValue[mDynamicContextValueParamValues.Length];
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                mDynamicContextValueParamRevertValues[i] = new AnselContextValue(mDynamicContextValueParamValues[i]);
            }
            GetTransformsForEditing((ITransformList)transformList);
            base.BeginEdit(transformList);
        }

        /// <summary>
        /// The base EndEdit runs first. On rollback the capability array is replaced by the
        /// snapshot array itself, while the context values are copied element by element into the
        /// existing array. In both cases the snapshot is cleared and the collection reference
        /// released, so the helper holds nothing after EndEdit.
        /// </summary>
        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);
            if (!bCommit)
            {
                mCapabilityParamValues = mCapabilityParamRevertValues;
                for (int i = 0; i < mDynamicContextValueParamRevertValues.Length; i++)
                {
                    mDynamicContextValueParamValues[i] = new AnselContextValue(mDynamicContextValueParamRevertValues[i]);
                }
                // The collection is rebuilt with the restored values only when its reference count
                // is above one.
                if (mCollection != null && ((Transform)mCollection).ReferenceCount > 1)
                {
                    SetupCollection(mCollection);
                }
            }
            mCapabilityParamRevertValues = null;
            mDynamicContextValueParamRevertValues = null;
            DiscardTransformReferences();
        }

        /// <summary>
        /// The field is cleared before Release, so the helper never keeps a pointer to a released
        /// transform, even if Release throws. A second call finds null and does nothing.
        /// </summary>
        public override void DiscardTransformReferences()
        {
            if (mCollection != null)
            {
                ITransform collection = mCollection;
                mCollection = null;
                collection.Release();
            }
        }

        /// <summary>
        /// A null list changes nothing. Otherwise any previously held collection is released first,
        /// then the configured collection name is looked up. The result is cast to
        /// TransformCollection, so a transform of another type under that name throws
        /// InvalidCastException.
        /// </summary>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            if (transformList != null)
            {
                DiscardTransformReferences();
                mCollection = (TransformCollection)transformList[mRDIPEditCollectionName];
            }
        }

        /// <summary>
        /// False outside an edit cycle. Inside one, it compares each capability with its snapshot
        /// by index, then each context value with its snapshot using !=. The arrays always have
        /// equal lengths because the snapshot was built from the current arrays.
        /// </summary>
        public override bool EditValuesChanged
        {
            get
            {
                if (mCapabilityParamRevertValues == null)
                {
                    return false;
                }
                for (int i = 0; i < mCapabilityParamValues.Length; i++)
                {
                    if (mCapabilityParamValues[i] != mCapabilityParamRevertValues[i])
                    {
                        return true;
                    }
                }
                for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
                {
                    if (mDynamicContextValueParamValues[i] != mDynamicContextValueParamRevertValues[i])
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Builds a multi-line text dump for diagnostics. The base summary is indented four more
        /// spaces, and this class's fields use the caller's indent plus four spaces. Reading
        /// DebugOutputDir and RDIPDebugDir here can trigger a configuration read when their caches
        /// are empty.
        /// </summary>
        public override string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
            {
                // Pads an empty string to the given width through a composite format, for example
                // indentCount 3 gives "{0,3}", which yields three spaces.
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(indent);
            sb.Append("RDIPHelper\n");
            sb.Append(base.GetSummary(indentCount + 4));
            indent += "    ";
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("DiagModeEnabled = ");
            sb.Append(DiagModeEnabled.ToString());
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("DebugOutputDir = \"");
            sb.Append(DebugOutputDir);
            sb.Append("\"");
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("RDIPDebugDir = \"");
            sb.Append(RDIPDebugDir);
            sb.Append("\"");
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("MaxResWidth = ");
            sb.Append(mMaxResWidth.ToString());
            sb.Append("\n");
            sb.Append(indent);
            sb.Append("MaxResHeight = ");
            sb.Append(mMaxResHeight.ToString());
            for (int i = 0; i < mCapabilityNames.Length; i++)
            {
                sb.Append("\n");
                sb.Append(indent);
                sb.Append(mCapabilityNames[i]);
                sb.Append(" = ");
                sb.Append(mCapabilityParamValues[i].ToString());
                // The "(originally …)" suffix appears only inside an edit cycle, when a snapshot
                // exists.
                if (mCapabilityParamRevertValues != null)
                {
                    sb.Append(" (originally ");
                    sb.Append(mCapabilityParamRevertValues[i].ToString());
                    sb.Append(")");
                }
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                sb.Append("\n");
                sb.Append(indent);
                sb.Append(mDynamicContextValueParamValues[i].ToString());
                if (mDynamicContextValueParamRevertValues != null)
                {
                    sb.Append("\n");
                    sb.Append(indent);
                    sb.Append(" (originally ");
                    sb.Append(mDynamicContextValueParamRevertValues[i].ToString());
                    sb.Append(")");
                }
            }
            // Lists the labels of the held collection in order, separated by commas, each on its
            // own line and indented four spaces further.
            if (mCollection != null)
            {
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("TransformCollection = ");
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("{");
                for (int i = 0; i < mCollection.Count; i++)
                {
                    if (i != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append("\n    ");
                    sb.Append(indent);
                    sb.Append(mCollection.LabelOf(i));
                }
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rejected outside an edit cycle. Capabilities are searched first with an exact,
        /// case-sensitive match, then dynamic context values case-insensitively. A name that
        /// matches in both therefore sets the capability. Writing the value already held returns
        /// without rebuilding the collection. An unknown name throws ArgumentException.
        /// </summary>
        public override void WriteNamedBoolParameter(string parmName, bool parValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed outside of a BeginEdit/EndEdit cycle");
            }
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.WriteNamedBoolParameter was null");
            }
            for (int i = 0; i < mCapabilityNames.Length; i++)
            {
                if (parmName == mCapabilityNames[i])
                {
                    if (parValue == mCapabilityParamValues[i])
                    {
                        return;
                    }
                    mCapabilityParamValues[i] = parValue;
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    // A null current value always counts as a change. A stored value that is not a
                    // boxed bool makes the unboxing cast throw InvalidCastException.
                    if (mDynamicContextValueParamValues[i].Value != null && parValue == (bool)mDynamicContextValueParamValues[i].Value)
                    {
                        return;
                    }
                    // The value is stored as BOOL, and the held collection is rebuilt at once so
                    // that the live transform matches.
                    mDynamicContextValueParamValues[i].ChangeContextValue(AnselContextValue.AnselContextValueType.BOOL, parValue);
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.WriteNamedBoolParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Reading needs no edit cycle. It uses the same lookup order as the write, and a context
        /// value with a null Value reads as false.
        /// </summary>
        public override bool ReadNamedBoolParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.ReadNamedBoolParameter was null");
            }
            for (int i = 0; i < mCapabilityNames.Length; i++)
            {
                if (parmName == mCapabilityNames[i])
                {
                    return mCapabilityParamValues[i];
                }
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    return mDynamicContextValueParamValues[i].Value != null && (bool)mDynamicContextValueParamValues[i].Value;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.ReadNamedBoolParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Only dynamic context values are searched, so a capability name gives ArgumentException
        /// here. A change is stored as DOUBLE and rebuilds the held collection.
        /// </summary>
        public override void WriteNamedDoubleParameter(string parmName, double parValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed outside of a BeginEdit/EndEdit cycle");
            }
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.WriteNamedDoubleParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    // Unboxing needs the exact stored type, so a value held as, for example, a
                    // boxed float makes this cast throw InvalidCastException.
                    if (mDynamicContextValueParamValues[i].Value != null && parValue == (double)mDynamicContextValueParamValues[i].Value)
                    {
                        return;
                    }
                    mDynamicContextValueParamValues[i].ChangeContextValue(AnselContextValue.AnselContextValueType.DOUBLE, parValue);
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.WriteNamedDoubleParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// A matched context value with a null Value reads as 0. A value stored as another type
        /// fails the unboxing cast.
        /// </summary>
        public override double ReadNamedDoubleParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.ReadNamedDoubleParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null)
                    {
                        return (double)mDynamicContextValueParamValues[i].Value;
                    }
                    return 0d;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.ReadNamedDoubleParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Only dynamic context values are searched. The comparison uses string equality, so equal
        /// text counts as unchanged. A null current value always leads to storing the new one as
        /// STRING.
        /// </summary>
        public override void WriteNamedStringParameter(string parmName, string parValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed outside of a BeginEdit/EndEdit cycle");
            }
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.WriteNamedDoubleParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null && parValue == (string)mDynamicContextValueParamValues[i].Value)
                    {
                        return;
                    }
                    mDynamicContextValueParamValues[i].ChangeContextValue(AnselContextValue.AnselContextValueType.STRING, parValue);
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.WriteNamedStringParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Returns null both when the stored Value is null and when a null string was written.
        /// </summary>
        public override string ReadNamedStringParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.ReadNamedStringParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null)
                    {
                        return (string)mDynamicContextValueParamValues[i].Value;
                    }
                    return null;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.ReadNamedStringParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Only dynamic context values are searched. A change is stored as INT and rebuilds the
        /// held collection, and the same value returns early.
        /// </summary>
        public override void WriteNamedIntParameter(string parmName, int parValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed outside of a BeginEdit/EndEdit cycle");
            }
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.WriteNamedIntParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null && parValue == (int)mDynamicContextValueParamValues[i].Value)
                    {
                        return;
                    }
                    mDynamicContextValueParamValues[i].ChangeContextValue(AnselContextValue.AnselContextValueType.INT, parValue);
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.WriteNamedIntParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// A null Value reads as 0. The stored value has to be a boxed int for the cast to succeed.
        /// </summary>
        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.ReadNamedIntParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null)
                    {
                        return (int)mDynamicContextValueParamValues[i].Value;
                    }
                    return 0;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.ReadNamedIntParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Built from the static tables, not the current values: capabilities first, all typed as
        /// bool, then the dynamic context values with their declared types. For example, three
        /// capabilities and two context values give five entries, with the context values at
        /// indexes 3 and 4.
        /// </summary>
        public override EditParameterDescription[] Parameters
        {
            get
            {
                EditParameterDescription[] result = new EditParameterDescription[mCapabilityNames.Length + mDynamicContextDefaultValues.Length];
                int capabilityIndex;
                for (capabilityIndex = 0; capabilityIndex < mCapabilityNames.Length; capabilityIndex++)
                {
                    result[capabilityIndex] = new EditParameterDescription(mCapabilityNames[capabilityIndex], typeof(bool), false);
                }
                for (int i = 0; i < mDynamicContextDefaultValues.Length; i++)
                {
                    // capabilityIndex is left equal to the capability count by the loop above, so
                    // the context entries follow directly after the capabilities.
                    result[capabilityIndex + i] = new EditParameterDescription(mDynamicContextDefaultValues[i].mName, mDynamicContextDefaultValues[i].mTypeOf, false);
                }
                return result;
            }
        }

        /// <summary>
        /// Only dynamic context values are searched. A change is stored as SHORT and rebuilds the
        /// held collection.
        /// </summary>
        public override void WriteNamedShortParameter(string parmName, short parValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed outside of a BeginEdit/EndEdit cycle");
            }
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.WriteNamedShortParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null && parValue == (short)mDynamicContextValueParamValues[i].Value)
                    {
                        return;
                    }
                    mDynamicContextValueParamValues[i].ChangeContextValue(AnselContextValue.AnselContextValueType.SHORT, parValue);
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.WriteNamedShortParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// A null Value reads as 0. The stored value has to be a boxed short.
        /// </summary>
        public override short ReadNamedShortParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.WriteNamedShortParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null)
                    {
                        return (short)mDynamicContextValueParamValues[i].Value;
                    }
                    return 0;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.WriteNamedShortParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Only dynamic context values are searched. A change is stored as FLOAT and rebuilds the
        /// held collection.
        /// </summary>
        public override void WriteNamedFloatParameter(string parmName, float parValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed outside of a BeginEdit/EndEdit cycle");
            }
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.WriteNamedFloatParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null && parValue == (float)mDynamicContextValueParamValues[i].Value)
                    {
                        return;
                    }
                    mDynamicContextValueParamValues[i].ChangeContextValue(AnselContextValue.AnselContextValueType.FLOAT, parValue);
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.WriteNamedFloatParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// A null Value reads as 0f. The stored value has to be a boxed float.
        /// </summary>
        public override float ReadNamedFloatParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.ReadNamedFloatParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null)
                    {
                        return (float)mDynamicContextValueParamValues[i].Value;
                    }
                    return 0f;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.ReadNamedFloatParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Compares the arrays by content rather than by reference. A null current value, a
        /// different length or any differing element counts as a change. For example, {1,2,3}
        /// against {1,2,4} is found at j = 2 and the loop stops there. Only a real change stores
        /// the array as ARR_SHORT and rebuilds the held collection.
        /// </summary>
        public override void WriteNamedArrayOfShortsParameter(string parmName, short[] parValue)
        {
            if (!AreModifying)
            {
                throw new InvalidOperationException("Parameter values may not be changed outside of a BeginEdit/EndEdit cycle");
            }
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.WriteNamedArrayOfShortsParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    bool changed = false;
                    if (mDynamicContextValueParamValues[i].Value == null)
                    {
                        changed = true;
                    }
                    else
                    {
                        short[] current = (short[])mDynamicContextValueParamValues[i].Value;
                        if (parValue.Length != current.Length)
                        {
                            changed = true;
                        }
                        else
                        {
                            for (int j = 0; j < parValue.Length; j++)
                            {
                                if (parValue[j] != current[j])
                                {
                                    changed = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!changed)
                    {
                        return;
                    }
                    mDynamicContextValueParamValues[i].ChangeContextValue(AnselContextValue.AnselContextValueType.ARR_SHORT, parValue);
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.WriteNamedArrayOfShortsParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Returns the stored array, or null when no value is set.
        /// </summary>
        public override short[] ReadNamedArrayOfShortsParameter(string parmName)
        {
            if (parmName == null)
            {
                throw new ArgumentNullException(parmName, "parmName passed to RDIPHelper.ReadNamedArrayOfShortsParameter was null");
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(parmName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    if (mDynamicContextValueParamValues[i].Value != null)
                    {
                        return (short[])mDynamicContextValueParamValues[i].Value;
                    }
                    return null;
                }
            }
            throw new ArgumentException("Unrecognized parmName \"" + parmName + "\" passed to RDIPHelper.ReadNamedArrayOfShortsParameter....is it missing from Transforms.xml?", "parmName");
        }

        /// <summary>
        /// Does nothing when the edit's Name appears in the comma-separated exclusion list.
        /// Otherwise it applies the current values to the list's collection, without touching
        /// mCollection. The finally block releases the looked-up reference even when setup throws.
        /// </summary>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, Name))
            {
                return;
            }
            ITransform transform = null;
            try
            {
                transform = xformList[mRDIPEditCollectionName];
                SetupCollection((TransformCollection)transform);
            }
            finally
            {
                if (transform != null)
                {
                    transform.Release();
                    transform = null;
                }
            }
        }

        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
        }

        /// <summary>
        /// The copy starts from the default constructor, so it gets the default edit name before
        /// CloneBaseMembers runs. The current values and resolution limits are deep-copied, while
        /// the revert snapshot and collection reference are not, so the copy holds no transform.
        /// </summary>
        public override object Clone()
        {
            RDIPHelper copy = new RDIPHelper();
            CloneBaseMembers(copy);
            copy.mCapabilityParamValues = (bool[])mCapabilityParamValues.Clone();
            copy.mDynamicContextValueParamValues = new AnselContextValue[mDynamicContextValueParamValues.Length];
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                copy.mDynamicContextValueParamValues[i] = new AnselContextValue(mDynamicContextValueParamValues[i]);
            }
            copy.mMaxResWidth = mMaxResWidth;
            copy.mMaxResHeight = mMaxResHeight;
            return copy;
        }

        public override bool LoggableModification
        {
            get { return true; }
        }

        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, IImageSource src, object order, object busObj, object editOpsOnImageCollection)
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform transform = FindTransform(imageChainHolder, mRDIPEditXformName);
            if (transform == null)
            {
                return false;
            }
            Init(Name, (IImageDataSupplier)src);
            throw new Exception("RDIPHelper.LoadFromChain cannot read capability settings from IMX Ansel Operation (no interface is provided to do that)");
        }

        /// <summary>
        /// Loads configuration once, with a non-null mCapabilityNames as the guard. It reads the
        /// collection and transform names, then for each capability its default, its "sba" flag and
        /// its extra transform labels. Finally it builds an AnselContextValue for every subkey
        /// under the transform's ContextValues key and keeps only the dynamic ones.
        /// </summary>
        private static void ReadConfigData()
        {
            if (mCapabilityNames != null)
            {
                return;
            }
            mRDIPEditCollectionName = Cfg.GetString("RDIPEdit", "CollectionName");
            mRDIPEditXformName = Cfg.GetString("RDIPEdit", "RDIPTransformName");
            mAdditionalXforms = new Hashtable();
            mCapabilityNames = Cfg.GetValueNames("RDIPEdit\\Capabilities");
            mCapabilityDefaultValues = new bool[mCapabilityNames.Length];
            mCapabilityIsSBA = new bool[mCapabilityNames.Length];
            for (int i = 0; i < mCapabilityNames.Length; i++)
            {
                mCapabilityIsSBA[i] = string.Compare(mCapabilityNames[i], "sba", true) == 0;
                mCapabilityDefaultValues[i] = Cfg.GetBool("RDIPEdit\\Capabilities", mCapabilityNames[i], false);
                string additional = Cfg.GetString("RDIPEdit\\AdditionalTransforms", mCapabilityNames[i], "");
                if (additional.Length > 0)
                {
                    // Split on commas only, without trimming, so "a,b" gives {"a","b"} while "a,
                    // b" gives {"a"," b"}.
                    string[] labels = additional.Split(new char[] { ',' });
                    mAdditionalXforms[mCapabilityNames[i]] = labels;
                }
            }
            string contextValuesKey = "Transforms\\" + mRDIPEditXformName + "\\Setup\\ContextValues";
            ArrayList dynamicValues = new ArrayList();
            foreach (string subKey in Cfg.GetSubKeyNames(contextValuesKey))
            {
                AnselContextValue contextValue = new AnselContextValue(contextValuesKey + "\\" + subKey);
                if (contextValue.mbIsDynamic)
                {
                    dynamicValues.Add(contextValue);
                }
            }
            mDynamicContextDefaultValues = new AnselContextValue[dynamicValues.Count];
            dynamicValues.CopyTo(mDynamicContextDefaultValues);
        }

        /// <summary>
        /// Maps a boolean to the capability state passed to the Ansel operation: false gives 0,
        /// true gives 1, or 2 when diagnostic mode is enabled.
        /// </summary>
        private short ParamValToCapabilityVal(bool val)
        {
            if (!val)
            {
                return 0;
            }
            if (!mDiagModeEnabled)
            {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// Rebuilds the collection from scratch, so the main transform always ends up at index 0.
        /// It then configures that transform's Ansel operation from the current values and releases
        /// its local reference in finally. Extra transforms for enabled capabilities are appended
        /// last.
        /// </summary>
        private void SetupCollection(TransformCollection collection)
        {
            // Removes the last element on each pass until the collection is empty.
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
            }
            InsertXform(mRDIPEditXformName, collection);
            ITransform transform = null;
            try
            {
                transform = collection[0];
                // The main transform has to implement IWrapAnselOperation, otherwise this cast
                // throws InvalidCastException and the finally block still releases the reference.
                IMXANSELOPERATIONCTRLLib.IImxAnselOperation anselOperation = ((IWrapAnselOperation)transform).GetAnselOperation();
                anselOperation.setAnselDebugOutputDirectory(DebugOutputDir);
                anselOperation.setAnselContextValueString("_RdipDebug_", RDIPDebugDir);
                for (int i = 0; i < mCapabilityNames.Length; i++)
                {
                    anselOperation.setCapabilityState(mCapabilityNames[i], ParamValToCapabilityVal(mCapabilityParamValues[i]));
                    if (mCapabilityIsSBA[i])
                    {
                        // An "sba" capability additionally sets the "_AnselUseSBA_" context bool
                        // to 1 or 0. This is independent of diagnostic mode.
                        anselOperation.setAnselContextValueBool("_AnselUseSBA_", mCapabilityParamValues[i] ? (short)1 : (short)0);
                    }
                }
                for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
                {
                    // A null Value removes that context value from the operation instead of
                    // setting it, so clearing a value also clears it on the transform.
                    if (mDynamicContextValueParamValues[i].Value == null)
                    {
                        mDynamicContextValueParamValues[i].RemoveContextValue(anselOperation);
                    }
                    else
                    {
                        mDynamicContextValueParamValues[i].SetContextValue(anselOperation);
                    }
                }
                // A size is passed only when the main transform implements IRdipTransform and Init
                // found a width above zero. In every other case "_PM_SmallImage_" is set to 0.
                IRdipTransform rdipTransform = transform as IRdipTransform;
                if (rdipTransform != null && mMaxResWidth > 0)
                {
                    rdipTransform.SetSmallImageParam(mMaxResWidth, mMaxResHeight);
                }
                else
                {
                    anselOperation.setAnselContextValueShort("_PM_SmallImage_", (short)0);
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
            // Appends the extra labels of each enabled capability, skipping any label already in
            // the collection. For example, capability A enabled with labels "x,y" and B enabled
            // with "y" give [main, x, y], because B's "y" is found by IndexOf.
            for (int i = 0; i < mCapabilityNames.Length; i++)
            {
                if (mCapabilityParamValues[i])
                {
                    string[] labels = mAdditionalXforms[mCapabilityNames[i]] as string[];
                    if (labels != null)
                    {
                        for (int j = 0; j < labels.Length; j++)
                        {
                            if (collection.IndexOf(labels[j]) == -1)
                            {
                                InsertXform(labels[j], collection);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the labelled transform out of the pool and throws if none is returned, then adds
        /// it to the collection. The finally block releases this method's own reference whether or
        /// not Add succeeds.
        /// </summary>
        private void InsertXform(string label, TransformCollection collection)
        {
            ITransform transform = null;
            try
            {
                transform = TransformPool.CheckOut(label);
                if (transform == null)
                {
                    throw new Exception("TransformPool.CheckOut(\"" + label + "\") returned null");
                }
                collection.Add(transform);
            }
            finally
            {
                if (transform != null)
                {
                    transform.Release();
                    transform = null;
                }
            }
        }

        /// <summary>
        /// Always reports Success. Produces one committed, non-renderable edit cycle named after
        /// this edit. It contains one op per capability, whose value is bool.ToString() ("True" or
        /// "False"), then one per dynamic context value. When the edit is not in the chain, a final
        /// op of type Remove is added. For example, two capabilities, one context value and not in
        /// the chain give four ops, with Remove at index 3.
        /// </summary>
        public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.Success;
            ROX.EditCycle editCycle = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(editCycle);
            editCycle.Commit = true;
            editCycle.Renderable = false;
            editCycle.Name = new string[1];
            editCycle.Name[0] = Name;
            int opCount = mCapabilityParamValues.Length + mDynamicContextValueParamValues.Length;
            if (!InChain)
            {
                opCount++;
            }
            editCycle.Op = new ROX.EditOp[opCount];
            int opIndex = 0;
            for (; opIndex < mCapabilityParamValues.Length; opIndex++)
            {
                editCycle.Op[opIndex] = new ROX.EditOp();
                editCycle.Op[opIndex].Name = mCapabilityNames[opIndex];
                editCycle.Op[opIndex].Value = mCapabilityParamValues[opIndex].ToString();
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++, opIndex++)
            {
                editCycle.Op[opIndex] = new ROX.EditOp();
                editCycle.Op[opIndex].Name = mDynamicContextValueParamValues[i].mName;
                editCycle.Op[opIndex].Value = mDynamicContextValueParamValues[i].ToString();
            }
            if (!InChain)
            {
                editCycle.Op[opIndex] = new ROX.EditOp();
                editCycle.Op[opIndex].Type = ROX.EditOpType.Remove;
            }
            return editCycle;
        }

        /// <summary>
        /// A name without a dot is handled as a boolean: the text goes through bool.Parse, which
        /// accepts "true" or "False" in any case and throws FormatException otherwise. It then goes
        /// through WriteNamedBoolParameter, including its edit-cycle check. A dotted name is
        /// matched case-insensitively against the dynamic context values, and this path does not
        /// check for an edit cycle.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName.IndexOf(".") == -1)
            {
                WriteNamedBoolParameter(paramName, bool.Parse(paramValue));
                if (mCollection != null)
                {
                    SetupCollection(mCollection);
                }
                return;
            }
            for (int i = 0; i < mDynamicContextValueParamValues.Length; i++)
            {
                if (string.Compare(paramName, mDynamicContextValueParamValues[i].mName, true) == 0)
                {
                    // The type is inferred from the text and has to equal the context value's
                    // declared type, otherwise this throws before any value is parsed.
                    AnselContextValue.AnselContextValueType parsedType = AnselContextValue.ParseType(paramValue);
                    if (parsedType != mDynamicContextValueParamValues[i].mType)
                    {
                        throw new Exception("Param name \"" + paramName + "\" passed to RDIPHelper.SetParameter has an invalid paramValue \"" + paramValue + "\" because its type doesn't match its corresponding mDynamicContextValueParamValues type of \"" + mDynamicContextValueParamValues[i].mType.ToString() + "\"");
                    }
                    object parsedValue = AnselContextValue.ParseValue(paramValue);
                    // Each listed type stores the parsed value under its declared type. An
                    // unlisted type value throws, and then nothing is stored and the collection is
                    // not rebuilt.
                    switch (mDynamicContextValueParamValues[i].mType)
                    {
                        case AnselContextValue.AnselContextValueType.ARR_SHORT:
                        case AnselContextValue.AnselContextValueType.BOOL:
                        case AnselContextValue.AnselContextValueType.DOUBLE:
                        case AnselContextValue.AnselContextValueType.FLOAT:
                        case AnselContextValue.AnselContextValueType.INT:
                        case AnselContextValue.AnselContextValueType.SHORT:
                        case AnselContextValue.AnselContextValueType.STRING:
                            mDynamicContextValueParamValues[i].ChangeContextValue(mDynamicContextValueParamValues[i].mType, parsedValue);
                            break;
                        default:
                            throw new Exception("Param name \"" + paramName + "\" passed to RDIPHelper.SetParameter has an invalid paramValue \"" + paramValue + "\" because its type in its corresponding mDynamicContextValueParamValues of \"" + mDynamicContextValueParamValues[i].mType.ToString() + "\" is unrecognized.");
                    }
                    if (mCollection != null)
                    {
                        SetupCollection(mCollection);
                    }
                    return;
                }
            }
            // Reached only for a dotted name that matches no dynamic context value.
            throw new Exception("Unrecognized param name \"" + paramName + "\" passed to RDIPHelper.SetParameter");
        }
    }
}
