/*
 * Keeps a background image plus an ordered list of layer objects, and connects them to an imaging
 * transform pipeline, to order conversion and to ROX edit messages. Init builds the background
 * from an image data supplier and fills the map of supported layer types from config. SetParameter
 * and LoadFromChain both depend on that map, so Init must run before either of them. Layers come
 * from two sources: SetParameter calls in sequence, or a walk over a transform chain between
 * labelled entrance and exit transforms. IdentifyTransforms registers the named collection and
 * InitTransforms fills it with one chain per layer. BeginEdit holds a reference to that collection
 * and EndEdit releases it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Fields marked NonSerialized are lost when this helper is serialized: the held transform
    /// collection, the layer being parameterised and the changed flag. The composite, the
    /// collection name and the supported-type map are kept.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public class LayeredCompositeHelper
        : BaseUserEditHelper, IEditFormHelper, IImageEditHelper5, IImageEditHelper3
    {
        #region constructors
        /// <summary>
        /// Passes the standard LayeredComposite edit name to the other constructor.
        /// </summary>
        public LayeredCompositeHelper()
            : this(EditNames.LayeredCompositeName)
        {
        }
        /// <summary>
        /// Starts with an empty composite that has no background yet; Init or the ImageDataSupplier
        /// setter supplies it.
        /// </summary>
        public LayeredCompositeHelper(string editName)
            : base(editName)
        {
            mLayeredComposite = new LayeredBackgroundImageComposite();
            // ConfigPath is built from Name, so this reads the collection name under the edit name
            // given to base. If config has no value, "LayeredCompositeCollection" is used.
            mCollectionName = Cfg.GetString(ConfigPath, "TransformCollectionName",
                                            "LayeredCompositeCollection");
        }
        #endregion

        #region public methods

        /// <summary>
        /// gets the LayeredBackgroundImage that is the background image in this helper
        /// </summary>
        public LayeredBackgroundImage BackgroundImage
        {
            get
            {
                // Yields null when no background is set or when the background is some other image
                // type.
                return mLayeredComposite.Background as LayeredBackgroundImage;
            }
            private set
            {
                mLayeredComposite.Background = value;
            }
             
        }

        public ILayeredComposite LayeredComposite
        {
            // Each get returns a fresh clone, so a caller who changes the result does not change
            // this helper's layers until it assigns the result back through the setter.
            get 
            {
                if (mLayeredComposite != null)
                    return mLayeredComposite.Clone(); //return a clone for good OOP practice (client code can trust an object isn't weakened if it has permission to set and get the same member 
                else
                    return null;
            }
            // A new composite is accepted only when none is held yet or when its background Source
            // equals the current one. A value that is not a LayeredBackgroundImageComposite is
            // stored as null by the 'as' cast.
            set 
            {
                // background source must be specified and must be the same
                if (mLayeredComposite == null)
                {
                    mLayeredComposite = value as LayeredBackgroundImageComposite;
                }
                else if(value.Background.Source.Equals(mLayeredComposite.Background.Source))//currently can't unset the background image source
                {
                    mLayeredComposite = value as LayeredBackgroundImageComposite;
                }
                else
                {
                    // A different background source is rejected as an unrecognized edit parameter.
                    throw new UnrecognizedEditParamException("LayeredComposite");
                }
            }
        }

        /// <summary>
        /// Drops the collection reference taken by GetTransformsForEditing. Any exception from
        /// Release is swallowed, so the field is cleared in every case.
        /// </summary>
        public override void DiscardTransformReferences()
        {
            if (mXformCollection != null)
            {
                try
                {
                    mXformCollection.Release();
                }
                catch{}
                mXformCollection = null;
            }
        }

        /// <summary>
        /// Releases any earlier reference first, so at most one collection reference is held. A
        /// null list leaves the field null.
        /// </summary>
        public override void GetTransformsForEditing(ITransformList transformList)
        {
            DiscardTransformReferences();
            if (transformList != null)
            {
                mXformCollection = (TransformCollection)transformList[mCollectionName];
            }
        }

        /// <summary>
        /// Registers only the collection name; InitTransforms later looks it up in the same list
        /// and fills it.
        /// </summary>
        public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            xformList.Add(mCollectionName);
        }

        /// <summary>
        /// Does nothing when this edit's Name is in the comma-separated exclusions or when the
        /// composite has no layers. Otherwise each layer adds one transform chain to the named
        /// collection, in layer order; three layers add three chains.
        /// </summary>
        public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (CSV.Contains(editExclusions, Name))
            {
                return;
            }
            if (mLayeredComposite.LayeredObjectCount == 0)
            {
                return;
            }
            TransformCollection xformCollection = null;
            try
            {
                xformCollection = (TransformCollection)xformList[mCollectionName];
                ITransformList layeredComponent = null;
                
                for (int i = 0; i < mLayeredComposite.LayeredObjectCount; i++)
                {
                    ITransform xformChain = null;
                    try
                    {
                        // A new TransformList is made for each layer, so the chains of different
                        // layers do not mix.
                        layeredComponent = new TransformList();
                        LayeredObject layeredObj = (LayeredObject)mLayeredComposite.GetLayeredObject(i);
                        layeredObj.IdentifyTransforms(layeredComponent, sourceRes, editExclusions);
                        layeredObj.InitTransforms(layeredComponent, sourceRes, editExclusions);
                        // Only the first entry is taken, so each layer must put its whole chain at
                        // index 0.
                        xformChain = (ITransform)(layeredComponent.At(0));
                        xformCollection.Add(xformChain);
                    }
                    finally
                    {
                        // The finally block runs even when a layer throws, so the per-layer list
                        // is disposed and the local chain reference is released after Add.
                        if (layeredComponent != null && layeredComponent is IDisposable)
                        {
                            ((IDisposable)layeredComponent).Dispose();
                            layeredComponent = null;
                        }
                        if (xformChain != null)
                        {
                            xformChain.Release();
                            xformChain = null;
                        }
                    }
                }
            }
            finally
            {
                // Releases the reference obtained from the list indexer, whether the loop finished
                // or threw.
                if (xformCollection != null)
                {
                    xformCollection.Release();
                    xformCollection = null;
                }
            }
        }

        /// <summary>
        /// Not copied to the clone: the held transform collection, the current layer and the
        /// changed flag.
        /// </summary>
        public override object Clone()
        {
            LayeredCompositeHelper clone = new LayeredCompositeHelper();
            CloneBaseMembers(clone);
            // Goes through the LayeredComposite getter, so the clone owns a copy of the composite.
            // The supported-type dictionary below is the same instance in both objects.
            clone.mLayeredComposite = LayeredComposite;
            clone.mSupportedLayerTypes = mSupportedLayerTypes;
            clone.mCollectionName = mCollectionName; 
            return clone;
        }
        /// <summary>
        /// Rebuilds the background on every call. The supported layer map is built only while the
        /// field is null, so a clone or a second Init reuses the existing map.
        /// </summary>
        public override void Init(string editName, IImageDataSupplier imageDataSupplier)
        {
            base.Init(editName, imageDataSupplier);
            mCollectionName = Cfg.GetString(ConfigPath, "TransformCollectionName",
                                            "LayeredCompositeCollection");
            string exclusions = getExclusionListForEdit(editName);
            LayeredBackgroundImage background = new LayeredBackgroundImage(imageDataSupplier, exclusions);
            mLayeredComposite.Background = background;
            //read supported layer types, instantiate them and map name to type
            //and be sure they imply ILayeredObject and ISetParameter
            if (mSupportedLayerTypes == null)
            {
                mSupportedLayerTypes = new Dictionary<string, string>();
                // Each value name under this key is a layer name, and its value is a type
                // description that Type.GetType must resolve.
                string key = ConfigPath + "\\SupportedLayers";
                string[] names = Cfg.GetValueNames(key);
                string LayerTypeDesc = null;
                foreach (string name in names)
                {
                    LayerTypeDesc = Cfg.GetString(key, name);
                    // Each configured type is instantiated once, only to check that it implements
                    // all four required interfaces. A type that fails this check stops Init with
                    // InvalidLayerTypeException.
                    object layerObj = InstantiateLayerObject(LayerTypeDesc);
                    //must be an instantiated gailure to be added to the mapping
                    if (layerObj != null &&
                        layerObj is ILayeredObject &&
                        layerObj is IConvertToEditOps &&
                        layerObj is ISetParameter &&
                        layerObj is ILoadFromImxTransform)
                    {
                        mSupportedLayerTypes.Add(name, LayerTypeDesc);
                    }
                    else
                    {
                        throw new InvalidLayerTypeException("LayeredCompositeHelper", "Init", name);
                    }
                }
            }
            // Hands the same map to the composite, which also uses it, when the composite is the
            // expected type.
            LayeredBackgroundImageComposite LayeredBackgroundImageComposite =
                mLayeredComposite as LayeredBackgroundImageComposite;
            if (LayeredBackgroundImageComposite != null)
                LayeredBackgroundImageComposite.SupportedLayerTypes = mSupportedLayerTypes;
        }

        
        /// <summary>
        /// Always excludes LayeredCompositeAfterBorder. For the LayeredComposite edit name it also
        /// adds LayeredComposite and CreativeCompose, giving three names joined by commas.
        /// </summary>
        private static string getExclusionListForEdit(string editName)
        {
            //assumption prior to font data we will explicitly use LayeredComposite to apply
            //LayeredCompositeAfterBorder and CreativeCompose
            string exclusions = EditNames.LayeredCompositeAfterBorderName;
            if (editName == EditNames.LayeredCompositeName)
            {
                exclusions = exclusions + "," + EditNames.LayeredCompositeName + "," + EditNames.CreativeComposeName;
            }
            return exclusions;
        }
        /// <summary>Whether a parameter was set since the edit cycle began.</summary>
        public override bool EditValuesChanged
        {
            // True only while base reports an edit in progress and SetParameter has run since the
            // last BeginEdit.
            get { return AreModifying && mValuesChanged; }
        }

        /// <summary>
        /// The flag is cleared and the collection fetched before base.BeginEdit runs.
        /// </summary>
        public override void BeginEdit(object transformList)
        {
            mValuesChanged = false;
            GetTransformsForEditing((ITransformList)transformList);
            base.BeginEdit(transformList);
        }

        /// <summary>
        /// base.EndEdit runs while the collection reference is still held; it is released
        /// afterwards.
        /// </summary>
        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);
            DiscardTransformReferences();
        }
        public override string GetSummary(int indentCount)
        {
            string indent = "";
            if (indentCount > 0)
            {
                // Builds a blank field as wide as indentCount; for example, 3 gives "{0,3}", which
                // formats as three spaces.
                indent = String.Format("{0," + indentCount.ToString() + "}", "");
            }
            StringBuilder summary = new StringBuilder();
            summary.Append(indent);
            summary.Append(Name + "\n");
            summary.Append(base.GetSummary(indentCount+4));
            indent = indent + "    ";
            summary.Append("\n");
            summary.Append(indent);
            // The cast requires the composite to be a LayeredBackgroundImageComposite; any other
            // type throws InvalidCastException here.
            summary.Append(((LayeredBackgroundImageComposite)mLayeredComposite).GetSummary(indentCount + 4));
            return summary.ToString();
        }
        /// <summary>
        /// Reads the supplier from the background. Returns null if no composite or background is
        /// set, or if the background is not a LayeredBackgroundImage.
        /// </summary>
        public IImageDataSupplier ImageDataSupplier
        {
            get
            {
                if (mLayeredComposite != null && mLayeredComposite.Background != null)
                {
                    LayeredBackgroundImage layeredBackgroundImage = mLayeredComposite.Background as LayeredBackgroundImage;
                    if (layeredBackgroundImage != null)
                        return layeredBackgroundImage.Supplier;
                }
                return null;
            }
            // Replaces the background with a new one for the given supplier, using the same
            // exclusion rule as Init applied to the current Name. Existing layers are kept.
            set
            {
                string exclusions = getExclusionListForEdit(Name);
                LayeredBackgroundImage background = new LayeredBackgroundImage(value, exclusions);
                mLayeredComposite.Background = background;
            }
        }
        #endregion
        #region ROX methods and  members
        public override IBusinessObj AddObjectToOrder(IBusinessObj order, 
                                                      IBusinessObj relatedObject,
                                                      ICheckConversionCancellation check,
                                                      out ConversionErrorType err)
        {

            //grandchild needs added before parent since many parents rely on caching grandchild objects
            IConvertLayeredObject convertLayeredObject = mLayeredComposite as IConvertLayeredObject;
            if (convertLayeredObject != null)
            {
                 // Null is passed as the third argument. The err produced here is overwritten by
                 // the base call below.
                 convertLayeredObject.AddLayeredObjectToOrder(order, relatedObject, null, check, out err);
            }
            return base.AddObjectToOrder(order, relatedObject, check, out err);
        }

        public override void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            // The composite's cached references are dumped before the base helper's own.
            IConvertLayeredObject convertLayeredObject = mLayeredComposite as IConvertLayeredObject;
            if (convertLayeredObject != null)
                convertLayeredObject.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
            base.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
        }

        public override object ConvertToROXObject(ROX.Order order,
                                                  object relatedObj,
                                                  ROX.SessionData sessionData,
                                                  ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError; //default
            // The cycle holds one entry per layer that has edit ops: a "Layer" op carrying the
            // layer's name, then that layer's ops. Layers A with 2 ops and B with none give
            // Layer=A, op1, op2.
            ROX.EditCycle ret = new ROX.EditCycle();
            UpdateEditCycleWithUserAppliedSetting(ret);
            ret.Commit = true;//always true since actual value
            ret.Renderable = true; //not important - save message would have been transformed already
            ret.Name = new string[] { Name }; //add name for summary labels
            List<ROX.EditOp> editOps = new List<ROX.EditOp>();
            
            ROX.EditOp[] layerEditOps = null;
            ROX.EditOp editOp = null;
            for(int i = 0; i < mLayeredComposite.LayeredObjectCount;i++)
            {
                // Layers that do not implement IConvertToEditOps, or that return null or an empty
                // array, add nothing.
                IConvertToEditOps convertToEdits = mLayeredComposite.GetLayeredObject(i) as IConvertToEditOps;
                if (convertToEdits != null)
                {
                    layerEditOps = convertToEdits.GetEditOps();
                    if (layerEditOps != null && layerEditOps.Length > 0)
                    {
                        editOp = new ROX.EditOp();
                        editOp.Name = "Layer";
                        editOp.Value = mLayeredComposite.GetLayeredObject(i).Name;
                        editOps.Add(editOp);//there will always be at least 1 parm
                        editOps.AddRange(layerEditOps);
                    }
                }
            }
            // When no layer produced ops, Op is left unset rather than set to an empty array.
            if (editOps.Count > 0)
            {
                ret.Op = editOps.ToArray();
            }
            return ret;
        }
        /// <summary>
        /// A "Layer" parameter creates a new layer of that configured name and appends it to the
        /// composite at once. Later parameters go to that layer until the next "Layer". Any other
        /// parameter before the first "Layer" throws.
        /// </summary>
        public override void SetParameter(string paramName, string paramValue)
        {
            mValuesChanged = true;
            if (paramName == "Layer")
            {
                if(mCurrentLayer != null)
                {
                    mCurrentLayer = null;//discard current layer
                }
               
                // mSupportedLayerTypes is filled by Init, so Init must have run first.
                if (mSupportedLayerTypes.ContainsKey(paramValue))
                {
                    string layerTypeDesc = mSupportedLayerTypes[paramValue];
                    object tmpCunt = InstantiateLayerObject(layerTypeDesc);
                    mCurrentLayer = tmpCunt as ILayeredObject;
                }
                else
                {
                    throw new InvalidLayerTypeException("LayeredCompositeHelper", "SetParameter", paramValue);
                }
                mLayeredComposite.AddLayeredObject(mCurrentLayer);
            }
            else if(mCurrentLayer != null)
            {
                ISetParameter setParamsLayer = mCurrentLayer as ISetParameter;
                if(setParamsLayer != null )
                {
                    setParamsLayer.SetParameter(paramName, paramValue);
                }
                else
                {
                    throw new Exception("The layer type \"" + mCurrentLayer.Name 
                                       + "\" does not implement ISetParameter");
                }
            }
            else
            {
                throw new Exception("Unrecognized param name \"" + paramName 
                                   + "\" passed to LayeredCompositeHelper.SetParameter");
            }
        }




        /// <summary>
        /// Returns false when the chain has no exit-labelled transform; the current layers are kept
        /// in that case. Otherwise the layers are cleared and rebuilt from the transforms between
        /// the entrance and exit labels.
        /// </summary>
        public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, 
                                   IImageSource src, object order, object busObj, object editOpsOnImageCollection)
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform(imageChainHolder, mCollectionName + "_EXIT");
            if (xform == null)
            {
                return false; // constructor inited this eidt-type and mLayeredComposite won't be removed here
            }
            if (mLayeredComposite != null)
            {//should always be created in constructor
                mLayeredComposite.RemoveLayeredObjects();
            }
            else
            {
                throw new Exception("LayeredCompositeHelper.LoadFromChain has a null LayeredComposite member");
            }
            List<IMXRESSELECTOPERATIONCTRLLib.IImxTransform> transformLayerChain = new List<IMXRESSELECTOPERATIONCTRLLib.IImxTransform>();
            string startLabel = mCollectionName + "_ENTRANCE";
            string label;
            // The walk goes upstream from the exit and stops at the entrance label, which is not
            // collected, or at a null label. A null label means the start of the chain was reached
            // without finding the entrance.
            xform = GetUpstreamTransform(xform, imageChainHolder, out label);
            while(label != null &&  label != startLabel )
            {
                transformLayerChain.Add(xform);
                xform = GetUpstreamTransform(xform, imageChainHolder, out label);

            }
            if (label == null)//chain has the exit points label but not the entrance's 
            {
                throw new Exception("LayeredCompositeHelper.LoadFromChain found transform with label " + mCollectionName + "_EXIT, but not " + startLabel);
            }
            if(transformLayerChain.Count < 1)
            { //only label-delineation bookends were found in the chain - effectively no layers
                // At this point the layers were already cleared, so the composite is left empty.
                return false;
            }   
            // Chain ENTRANCE→A→B→EXIT is collected as B, A. Reversing it gives A, B, so layers are
            // added in pipeline order.
            transformLayerChain.Reverse(); // retrieved in backwards order (for label bookends)

            //instantiate applicable layer object, copy settings from value 
            ILayeredObject layeredObject = null;
            ILoadFromImxTransform readerLayeredObject = null;
            for (int i = 0; i < transformLayerChain.Count; i++)
            {
                xform = (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)transformLayerChain[i];
                label = xform.Label;
                // A transform's label must equal a layer name from the config SupportedLayers key.
                if (mSupportedLayerTypes.ContainsKey(label))
                {
                    string layerTypeDesc = mSupportedLayerTypes[label];
                    object tmpCunt = InstantiateLayerObject(layerTypeDesc);
                    layeredObject = tmpCunt as ILayeredObject; 
                }
                else
                {
                    throw new InvalidLayerTypeException("LayeredCompositeHelper", "LoadFromChain", label);
                }
                readerLayeredObject = layeredObject as ILoadFromImxTransform;
                if (readerLayeredObject == null)
                {
                    throw new Exception("LayeredCompositeHelper.LoadFromChain found layer " + label 
                                       + "that does not load from an ImxTransform");
                }
                // The flag is true only while the layer loads and is added to the composite. An
                // exception in between leaves it set.
                readerLayeredObject.IsLoadingFromChain = true;
                readerLayeredObject.LoadFromImxTransform(xform);
                //don't want LoadFromImxTransform to be called anywhere but here and instantiate 
                //only layers with no args
                //now stick the loaded layer into the LayeredComposite
                mLayeredComposite.AddLayeredObject(layeredObject);
                readerLayeredObject.IsLoadingFromChain = false;
            }
            transformLayerChain.Clear();
            // Business object references are updated only after every layer has been added.
            UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);
            return true;
        }
        #endregion
        #region private methods
        /// <summary>
        /// For example, an edit named X reads config under "LayeredCompositeConfig\X".
        /// </summary>
        private string ConfigPath
        {
            get
            {
                return mConfigPathRoot + Name;
            }
        }

        /// <summary>
        /// Type.GetType returns null for a name it cannot resolve, and CreateInstance then throws.
        /// Every failure here is rethrown as InvalidLayerTypeException, with the exception text
        /// appended to the type description. Passing true allows a non-public parameterless
        /// constructor.
        /// </summary>
        private object InstantiateLayerObject(string layerTypeDesc)
        {
            object ret = null;
            try
            {
                Type tmpType = Type.GetType(layerTypeDesc);
                ret = Activator.CreateInstance(tmpType, true);
            }
            catch (Exception ex)
            {
                throw new InvalidLayerTypeException("LayeredCompositeHelper",
                                                    "InstantiateLayerObject",
                                                    layerTypeDesc + ex.ToString());
            }
            return ret;
        }
        #endregion
        #region members
        [NonSerialized]
        public static readonly string mConfigPathRoot = @"LayeredCompositeConfig\";
        private ILayeredComposite mLayeredComposite;
        [NonSerialized]
        private TransformCollection mXformCollection;
        [NonSerialized]
        private ILayeredObject mCurrentLayer; // the current bullet or RGB holder whose parameters are being set or extracted

        // should always be LayeredCompositeCollection, but we don't want to force everyone other than the persist layer to be aware of that
        private string mCollectionName;
        /// <summary>
        /// Set by any SetParameter call and cleared by BeginEdit; EditValuesChanged reads it.
        /// </summary>
        [NonSerialized]
        private bool mValuesChanged;

        // since SetParameter is called from the context of an ImagingRequest based off an ROX message and the helper doesn't
        // parse an XML "schema" config file, we wan to maintain the mapping between the types and the config objects outside
        // the the LayeredBackgroundImageComposite
        private Dictionary<string, string> mSupportedLayerTypes;
        #endregion
    }
}
