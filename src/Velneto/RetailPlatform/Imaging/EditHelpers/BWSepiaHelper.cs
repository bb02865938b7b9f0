using System;
using System.Collections.Generic;
using System.Linq;
using IMXIMAGECHAINHOLDERLib;
using ROX;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Common;
using Cfg = Velneto.RetailPlatform.Config.Cfg;
using PathAccessor = Velneto.RetailPlatform.Config.PathAccessor;
using Velneto.RetailPlatform.Imaging.Transforms;
using ImgTransform = Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;


namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
#region ColorEffectInfo

/// <summary>
/// Stores Info about a configured color effect used by the BWSepia Helper
/// </summary>
public class ColorEffectInfo
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="id">The ID field</param>
    /// <param name="effectName">The effect name</param>
    /// <param name="xformName">The effect transform name</param>
    /// <param name="glyphPath">The glyph path</param>
    public ColorEffectInfo(int id, string effectName, string xformName, string glyphPath, string editOpTag)
    {
        ID = id;
        EffectName = effectName;
        TransformName = xformName;
        GlyphPath = glyphPath;
        EditOpTag = editOpTag;
    }
    /// <summary>
    /// Gets or sets the ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// The color effect name.
    /// </summary>
    public string EffectName { get; set; }
    /// <summary>
    /// The color effect transform name.
    /// </summary>
    public string TransformName { get; set; }
    /// <summary>
    /// The color effect glyph path.
    /// </summary>
    public string GlyphPath { get; set; }
    /// <summary>
    /// The edit op tag.
    /// </summary>
    public string EditOpTag { get; set; }
}
#endregion ColorEffectInfo
/// <summary>
/// This class controls whether an image will be transformed by the transforms specified
/// in EditConfig.xml under the configured BWSepia edit.
/// It supports changing the effect at edit time without adding more transforms.
/// </summary>
[Serializable()]
[System.CLSCompliant(false)]
public class BWSepiaHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
{
#region Construction
        private static object mLock = new object();
        private static volatile Dictionary<int, ColorEffectInfo> mColorEffectInfos = null;
        private const int BWColorEffectID = 1;
        private const int SepiaColorEffectID = 2;
        private string mBWXformNameOverride = null;
        private string mSepiaXformNameOverride = null;
        /// <summary>
        /// Gets a dictionary of configured color effects
        /// </summary>
        private static Dictionary<int, ColorEffectInfo> ColorEffectInfos
        {
            get
            {
                if (mColorEffectInfos == null)
                {
                    lock (mLock)
                    {
                        string cfgpath = @"ColorEffectsConfig\ColorEffects";
                        if (mColorEffectInfos == null)
                        {
                            Dictionary<int, ColorEffectInfo> effectInfos = new Dictionary<int, ColorEffectInfo>();
                            string[] subKeys = Cfg.GetSubKeyNames(cfgpath);
                            foreach (string subKey in subKeys)
                            {
                                string entryPath = cfgpath + @"\" + subKey;
                                int id = Cfg.GetInt(entryPath, "ColorEffectID", 0);
                                string xformName = Cfg.GetString(entryPath, "XformName", null);
                                string glyphPath = Cfg.GetString(entryPath, "GlyphPath", null);
                                if (!String.IsNullOrEmpty(glyphPath))
                                {
                                    glyphPath = PathAccessor.Qualify(glyphPath, false);
                                }
                                string editOpTag = Cfg.GetString(entryPath, "EditOpTag", null);
                                effectInfos.Add(id, new ColorEffectInfo(id, subKey, xformName, glyphPath, editOpTag));
                            }
                            mColorEffectInfos = effectInfos;
                        }
                    }
                }
                return mColorEffectInfos;
            }
        }
        
#region properties
        /// <summary>
        /// Gets an array of configured color effects
        /// </summary>
        public static ColorEffectInfo[] ColorEffects
        {
                get { return ColorEffectInfos.Values.ToArray(); }
        }
#endregion

/// <summary>
/// BWSepiaHelper constructor.  Defaults to false (Black and White) for IsSepia.
/// Client must call Init and provide edit name that matches an edit defined in EditConfig.xml
/// </summary>
        private int mColorEffectID = BWColorEffectID;  // default to BW
        [NonSerialized()]
        private int mRevertColorEffectID = BWColorEffectID;
        [NonSerialized()]
        private TransformCollection mXformCollection = null;
        public BWSepiaHelper() 
            : base("ICE_BWSEPIA") // must match the name in the kpg.
        {
            string editCfg = "EditConfig\\" + this.Name; 
            bool defaultIsSepia = Cfg.GetBool(editCfg, "DefaultTypeIsSepia", false);
            mColorEffectID = defaultIsSepia? SepiaColorEffectID : BWColorEffectID;
        }

        public BWSepiaHelper(string editName)
            : base(editName)
        { 
            string editCfg = "EditConfig\\" + this.Name; 
            bool defaultIsSepia = Cfg.GetBool(editCfg, "DefaultTypeIsSepia", false);
            mColorEffectID = defaultIsSepia? SepiaColorEffectID : BWColorEffectID;
        }

        /// <summary>
        /// Edit name should match the reference in the kpg file and the edit name in EditConfig.xml
        /// </summary>
        public override void Init(string editName, Velneto.RetailPlatform.Imaging.ImageObjects.IImageDataSupplier imageDataSupplier)
        {
            if (imageDataSupplier == null)
            {
                base.Init(editName, imageDataSupplier);
                return;
            }
            string inputTypeIdentifierName = imageDataSupplier.InputTypeIdentifier;
            if (string.IsNullOrEmpty(inputTypeIdentifierName))
            {
                base.Init(editName, imageDataSupplier);
                return;
            }
            string overrideCfg = Cfg.GetString(@"InputTypes\Identifiers\" + inputTypeIdentifierName + @"\EditConfig", editName, "");
            if (!string.IsNullOrEmpty(overrideCfg))
            {
                mBWXformNameOverride = Cfg.GetString(overrideCfg, "BW Transform Label", "BWConversion");
                mSepiaXformNameOverride = Cfg.GetString(overrideCfg, "Sepia Transform Label", "SepiaConversion");
            }
            base.Init(editName, imageDataSupplier);
        }

        public override void BeginEdit(object transformList)
        {
            mRevertColorEffectID = mColorEffectID;
            GetTransformsForEditing((Velneto.RetailPlatform.Imaging.Transforms.ITransformList) transformList);
            base.BeginEdit(transformList);
        }

        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);
            if (!bCommit)
            {
                mColorEffectID = mRevertColorEffectID;
            }
            DiscardTransformReferences();
        }

		public override void DiscardTransformReferences()
		{
			if (mXformCollection != null)
			{
				ITransform temp = (ITransform)mXformCollection;
				mXformCollection = null;
				temp.Release();
			}
		}

		public override void GetTransformsForEditing(ImgTransform.ITransformList transformList)
		{
			DiscardTransformReferences();

			if (transformList != null)
			{
				mXformCollection = (TransformCollection) transformList["BWConversionCollection"];
			}
        }

        public override bool EditValuesChanged
        {
            get
            {
                if (!AreModifying)
                {
                    return false;
                }

                return (mColorEffectID != mRevertColorEffectID);
            }
        }

        /// <summary>
        /// Override of parent method; for debugging purposes.
        /// </summary>
        /// <returns>A string</returns>
        public override string GetSummary(int indentCount)
        {
            string indentString = "";
            if (indentCount > 0)
            {
                // string.Format is lacking but does the trick.
                indentString = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(indentString);
            sb.Append("BWSepiaHelper\n");
            sb.Append(base.GetSummary(indentCount+4));

            indentString += "    ";
            sb.Append("\n");
            sb.Append(indentString);
            sb.Append("ColorEffectID = ");
            sb.Append(mColorEffectID.ToString());
            sb.Append("\n");
            sb.Append(indentString);
            sb.Append("ColorEffectName = ");
            sb.Append(ColorEffectInfos[mColorEffectID].EffectName);

            if (AreModifying)
            {
                sb.Append("\n");
                sb.Append(indentString);
                sb.Append("ColorEffectIDRevertVal = ");
                sb.Append(mRevertColorEffectID.ToString());
                sb.Append("\n");
                sb.Append(indentString);
                sb.Append("ColorEffectNameRevertVal = ");
                sb.Append(ColorEffectInfos[mRevertColorEffectID].EffectName);
                sb.Append("\n");
                sb.Append(indentString);
                sb.Append("XformCollection = ");
                if (mXformCollection != null)
                {
                    sb.Append("{...}");
                }
                else
                {
                    sb.Append("null");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Set parameters.  The prerequisite for this method is like any of the setParameterXXX method,
        /// which is BeginModify must be called first.
        /// </summary>
        /// <remarks>You can call ((IEditHelper)obj).BeginModify</remarks>
        /// <param name="parmName">this.parmIsSepia, else if SepiaHelper, must also be called</param>
        /// <param name="parmValue">true if sepia, otherwise false for black and white</param>
        public override void WriteNamedBoolParameter(string parmName, bool parmValue)
        {
            if (parmName == parmIsSepia)
            {
                if (AreModifying)
                {
                    mColorEffectID = parmValue? SepiaColorEffectID : BWColorEffectID;
                    SetupCollection(mXformCollection);
                }
                else
                {
                    throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
                }
            }
            else
            {
                throw new System.ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        public override bool ReadNamedBoolParameter(string parmName)
        {
            if (parmName == parmIsSepia)
            {
                return (mColorEffectID == SepiaColorEffectID);
            }
            else
            {
                throw new System.ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        public override void WriteNamedIntParameter(string parmName, int parmValue)
        {
            if (parmName == parmColorEffectID)
            {
                if (AreModifying)
                {
                    if (ColorEffectInfos.Keys.Contains(parmValue))
                    {
                        if (string.IsNullOrEmpty(ColorEffectInfos[parmValue].TransformName))
                        {
                            throw new System.ArgumentException(String.Format("ColorEffectID {0} is not a valid configured color effect", parmValue));
                        }
                        else
                        {
                            mColorEffectID = parmValue;
                            SetupCollection(mXformCollection);
                        }
                    }
                    else
                    {
                        throw new System.ArgumentException("Parameter value is not a valid configured color effect in ColorEffectsConfig.xml", parmName);
                    }
                }
                else
                {
                    throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
                }
            }
            else
            {
                throw new System.ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        public override int ReadNamedIntParameter(string parmName)
        {
            if (parmName == parmColorEffectID)
            {
                return mColorEffectID;
            }
            else
            {
                throw new System.ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        public override string ReadNamedStringParameter(string parmName)
        {
            if (parmName == parmColorEffectName)
            {
                return ColorEffectInfos[mColorEffectID].EffectName;
            }
            else
            {
                throw new System.ArgumentException("The parameter name is invalid.", parmName);
            }
        }

        /// <summary>
        /// Returns names, types, and read/write status of user-changable parameters for this edit.
        /// Parameters is the customer facing API...
        /// </summary>
        public override EditParameterDescription[] Parameters
        {
            get
            {
                return new EditParameterDescription[] 
                {
                    new EditParameterDescription(parmIsSepia, typeof(Boolean), false), 
                    new EditParameterDescription(parmColorEffectID, typeof(int), false), 
                    new EditParameterDescription(parmColorEffectName, typeof(string), true) 
                };
            }
        }

        /// <summary>
        /// This method takes an instantiated transform list object and looks in it for its own transforms.
        /// </summary>
        /// <param name="xformList">An empty instantiated transform list object to be filled with edit transforms.</param>
        /// <param name="sourceRes">The source resolution of the image, not necessarily the original image.</param>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (Velneto.RetailPlatform.Imaging.Common.CSV.Contains(editExclusions, Name))
            {
                return;
            }
            ITransform tc = null;
            try
            {
                tc = xformList["BWConversionCollection"];
                SetupCollection((TransformCollection)tc);
            }
            finally
            {
                if (tc != null)
                {
                    tc.Release();
                    tc = null;
                }
            }
        }

        /// <summary>
        /// This method initializes IImageEditHelper2 transforms that have member vars
        /// such as resolution that needs to be set, but don't exist at the time of
        /// creation in IdentifyTransforms.
        /// </summary>
        /// <param name="xformList">Transform List</param>
        /// <param name="sourceRes">Image Resolution</param>
        /// <param name="editExclusions">List of CSV edit exclusions</param>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {  }

        public override object Clone()
        {
            BWSepiaHelper rval = new BWSepiaHelper();
            CloneBaseMembers(rval);
            rval.mColorEffectID = this.mColorEffectID;
            return rval;
        }

        #endregion
        /// <summary>
        /// Clears the transform collection and all transforms in it and re-adds the
        /// appropriate ones depending on the mColorEffectID value
        /// </summary>
        private void SetupCollection(TransformCollection collection)
        {
            if (collection == null)
            {
                return;
            }
            else
            {
                // remove all the transforms in a reverse loop
                while (collection.Count > 0)
                {
                    collection.RemoveAt(collection.Count-1);
                }
            }

            string xformName = ColorEffectInfos[mColorEffectID].TransformName;
            if (mColorEffectID == BWColorEffectID && mBWXformNameOverride != null)
            {
                xformName = mBWXformNameOverride;
            }
            else if (mColorEffectID == SepiaColorEffectID && mSepiaXformNameOverride != null)
            {
                xformName = mSepiaXformNameOverride;
            }

            // Add the appropriate color effect back in
            ITransform xform = null;
            try
            {
                xform = TransformPool.CheckOut(xformName);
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
        }

        /// <summary>
        /// Indicates that this modification type should appear in edit op usage logging.
        /// </summary>
        public override bool LoggableModification
        {
            get { return true; }
        }
        /// <summary>
        /// Initializes the edit helper from a loaded image chain.  Walks through the chain
        /// looking for this specific edit.  False if not found.
        /// </summary>
		public bool LoadFromChain(IImxImgChain2 imageChainHolder, IImageSource src, object order, Object busObj, object editOpsOnImageCollection)
		{
			// Find our edit.  If it's not in the chain, we don't do much here... And we're outta here!
			IMXRESSELECTOPERATIONCTRLLib.IImxTransform lastTransform = FindTransform(imageChainHolder, "BWConversionCollection_EXIT");
			if (lastTransform == null)
			{
				return false;
			}
			string label;
			lastTransform = GetUpstreamTransform(lastTransform, imageChainHolder, out label);
			if (label == null)
			{
				throw new Exception("BWSepiaHelper.LoadFromChain found exit point of BWConversionCollection in chain, but no entry point");
			}
			if (label == "BWConversionCollection_ENTRANCE")
			{
				return false;
			}
			// Found it? Initialize this object and harvest the settings...

			// our transform name/label is BWConversionCollection, so having found it, we know this edit was applied.
			// First we have to initialize the "edit helper" (this object) in some way, so we just initialize it as the
			// default type....
			Init(Name, (IImageDataSupplier)src);
			try
			{
				if (label == mBWXformNameOverride)
				{
					mColorEffectID = BWColorEffectID;
				}
				else if (label == mSepiaXformNameOverride)
				{
					mColorEffectID = SepiaColorEffectID;
				}
				else
				{
					ColorEffectInfo info = ColorEffectInfos.Values.First(x => x.TransformName == label);
					mColorEffectID = info.ID;
				}
			}
			catch (Exception)
			{
				throw new InvalidTransformException("LoadFromChain: Unable to load " + mEditName + " from chain because it contains a transform labeled " + label + " that does not corresponding to a configured color effect in ColorEffectsConfig.xml");
			}
			UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

			return true;
		}

		public override string GetEditOpTag()
		{
			// E.g. has the edit been applied
			string retval = null;
			if (base.GetEditOpTag() != null)
			{
				retval = ColorEffectInfos[mColorEffectID].EditOpTag;
			}
			return retval;
		}

        /// <summary>
        /// converts parentEdit under order into the association relationship, then return association
        /// </summary>
        /// <param name="order">order</param>
        /// <param name="relatedObj">the parentEdit under order related to this user edit</param>
        /// <param name="sessionData">session data</param>
        /// <param name="err">output conversion error type</param>
        /// <returns>the association obj (can be edit cycle)</returns>
        public override object ConvertToROXObject(Order order, object relatedObj, SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;

            EditCycle editCycle = new EditCycle();
            
            UpdateEditCycleWithUserAppliedSetting(editCycle);

            editCycle.Commit = true;
            editCycle.Renderable = false;
            editCycle.Name = new string[1];
            editCycle.Name[0] = this.Name;
            
            int opNum = 0;
            int neededOpNum = 1;
            if (!InChain)
            {
                neededOpNum++;
            }

            editCycle.Op = new EditOp[neededOpNum];
            // Add the pilot edit             
            editCycle.Op[opNum] = new EditOp();
            editCycle.Op[opNum].Name = parmColorEffectID;
            editCycle.Op[opNum++].Value = mColorEffectID.ToString();
            
            if (!InChain)
            {
                editCycle.Op[opNum] = new EditOp();
                editCycle.Op[opNum].Type = EditOpType.Add;
            }

            return editCycle;
        }

        /// <summary>
        /// Sets a named user-changeable parameter
        /// </summary>
        /// <param name="paramName">Parameter name</param>
        /// <param name="paramValue">New parameter value.  Conversion to internal storage type handled internally</param>
        public override void SetParameter(string paramName, string paramValue)
        {
            if (paramName == parmIsSepia)
            {
                this.WriteNamedBoolParameter(paramName, Boolean.Parse(paramValue));
            }
            else if (paramName == parmColorEffectID)
            {
                WriteNamedIntParameter(paramName, Int32.Parse(paramValue));
            }
            else
            {
                throw new Exception("Unrecognized param name \"" + paramName + "\" passed to BWSepiaHelper.SetParameter");
            }
        }

        #region PARAMETERS
        /// <summary>
        /// Parameter name for passing around the IsSepia boolean value
        /// </summary>
        public static readonly string parmIsSepia = ParameterNames.IsSepia;
        public static readonly string parmColorEffectID = "ColorEffectID";
        public static readonly string parmColorEffectName = "ColorEffectName";
        #endregion
    
        /// <summary>
        /// For unit tests
        /// </summary>
        internal static void SetConfiguredColorEffects_TDD(ColorEffectInfo[] effects)
        {
            lock(mLock)
            {
                if (effects == null)
                {
                    mColorEffectInfos = null;
                }
                else
                {
                    mColorEffectInfos = new Dictionary<int, ColorEffectInfo>();
                    foreach (ColorEffectInfo effect in effects)
                    {
                        mColorEffectInfos.Add(effect.ID, effect);
                    }
                }
            }
        }
}
}
