/*
 * Builds the image-transform chain for one layer and keeps the layer's cached dimensions in step
 * with its source. A chain request either goes to TransformHostThread or is built here in a fixed
 * order: IdentifyTransforms fills a TransformList, MakeChain links its entries, InitTransforms
 * adjusts them, and ConnectSource attaches the source layer's own chain at the far end. Two flags
 * guard attribute setup. Replacing Source clears the read-only flag, so source sizes and composed
 * width and height are read again. The layer can also be turned into a ROX.LayeredObject and
 * loaded back from one; both directions carry only name, height and width.
 */
using System;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;

using ROX;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public abstract class LayeredObject : LayeredObjectBase, IGetChains, IInitTransforms,
        ISummarize, IConvertToROXObject, ILoadFromROXObject<ROX.LayeredObject>
    {
        /// <summary>
        /// Set through the Source property, which compares by reference and starts attribute setup
        /// again when a different object is assigned.
        /// </summary>
        private Object mSource;

 
        #region Protected State Variables

        /// <summary>
        /// Names handed to the transform list's indexer by IdentifyTransforms; it must be non-null
        /// before a chain is built on this thread, or reading Length throws NullReferenceException.
        /// </summary>
        protected string[] mXformNames = null;

        /// <summary>
        /// Once true, InitReadOnlyAttributes returns at once; the Source setter clears it, and
        /// GetSourceDimensions can set it.
        /// </summary>
        protected bool mReadOnlyAttributesInitialized = false;
        /// <summary>
        /// Once true, InitWritableAttributes returns at once; loading from ROX and cloning both set
        /// it.
        /// </summary>
        protected bool mWritableAttributesInitialized = false;

        private double mSourceWidth = 0.0;
        private double mSourceHeight = 0.0;
        /// <summary>
        /// Filled only by InitConditionalAttributes; it stays 0.0 when there is no source or
        /// reading the resolution fails.
        /// </summary>
        protected double mWidth = 0.0;
        protected double mHeight = 0.0;

        #endregion Protected State Variables

        #region Constructors

        public LayeredObject()
        {
            // The base constructor has already run here, so Name and ImageSize are set. Source is
            // still null, so only zero defaults are stored and no chain is built.
            InitAttributes();

            // Reads the per-type config key, defaulting to Selectable; matching ignores case, and
            // a value that is not a member name makes Enum.Parse throw.
            Selectability = (Selectability)Enum.Parse(typeof(Selectability),
                                              Cfg.GetString(ConfigKeyPath, "Selectability", 
                                              Selectability.Selectable.ToString()),
                                              true);
        }

        #endregion Constructors


        #region Abstract Member Handling - Chain creation and cloning

        protected string[] XformNames
        {
            get
            {
                return mXformNames;
            }
            set
            {
                mXformNames = value;
            }
        }

        #endregion Abstract Member Handling - Chain creation and cloning


        #region IRenderable Implementation

        public override RenderRequest.RenderImageType RenderImageType
        {
            get
            {
                return RenderRequest.RenderImageType.CompositeViewBaseline;
            }
        }
        
        #endregion IRenderable Implementation

        #region ILayeredObject Members

        public override double ComposedHeight
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override double ComposedWidth
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Layers that use this one as their source reach it here from their ConnectSource.
        /// </summary>
        public override ITransform GetChainForLayer(string colorSpace, Velneto.RetailPlatform.Imaging.Common.ImageSize res, string editExclusions) {
            return GetChain(colorSpace, res, editExclusions);
        }

        public override double Height
        {
            get
            {
                return mHeight;
            }
            // The assigned value is discarded; height comes only from attribute initialization.
            set
            {
            }
        }

        public override object Source
        {
            get
            {
                return mSource;
            }
            set
            {
                // Reference comparison, so assigning the same object again does not reinitialize.
                if (mSource != value)
                {
                    mSource = value;
                    // The writable flag is left as it is, so only source-dependent values are
                    // recomputed by the next call.
                    mReadOnlyAttributesInitialized = false;

                    // Note that the call to InitAttributes defends against the case where the
                    // attributes have been initialized for a source that has been replaced
                    InitAttributes();
                }
            }
        }

        public override double SourceHeight
        {
            get
            {
                return mSourceHeight;
            }
        }

        public override double SourceWidth
        {
            get
            {
                return mSourceWidth;
            }
        }

        public override double Width
        {
            get
            {
                return mWidth;
            }
            // The assigned value is discarded; width comes only from attribute initialization.
            set
            {
            }
        }

        #endregion ILayeredObject Members

        #region IRenderable Implementation

        public override ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            // Example: "Sharpen" becomes "Sharpen," followed by the crop edit name; if the list
            // already holds that name it is passed on unchanged. A null list becomes a leading
            // comma plus the name.
            string layerEditExclusions = editExclusions;

            // Always exclude the ProductInputCrop
            if (!CSV.Contains(layerEditExclusions, EditNames.ProductInputCropName))
            {
                layerEditExclusions += ",";
                layerEditExclusions += EditNames.ProductInputCropName;
            }

            // Always asks for the full chain, with no saved transform list, no fulfillment mode
            // and no client data.
            return FrameworkGetChain(colorSpace, res, layerEditExclusions, true, false, false, null);
        }

        public override Image GetImage(uint maxSize)
        {
            throw new NotImplementedException("GetImage() not implemented by LayeredObject...use GetChain() instead");
        }

        public override bool SuppliesChain
        {
            get
            {
                return true;
            }
        }

        #endregion IRenderable Implementation

        #region Chain creation and cloning

        public virtual ITransform FrameworkGetChain(string colorSpace, ImageSize res, string editExclusions, bool bFullChain,
            bool bSaveTransformList, bool bForFulfillment, object clientData)
        {
            // If isn't in the transform thread, invoke it and let TransformHostThread allocate the main composite,
            //  parcel up sections for threading, and do final aggregation and scaling.
            if (TransformHostThread.DoesGetChain)
            {
                return TransformHostThread.FrameworkGetChain(this, colorSpace, res, editExclusions, bFullChain,
                    bSaveTransformList, bForFulfillment, clientData);
            }

            // This object will be doing the chain construction itself.
            //
            ITransform framedResult = null;
            // The list is disposed in every case. The head returned by MakeChain keeps its own
            // reference, so the chain outlives the list; if a step throws, the exception leaves
            // this method after the list is disposed.
            TransformList xformList = null;
            try
            {
                xformList = new TransformList();

                IdentifyTransforms(xformList, res, editExclusions);

                // make the transform chain, initialize it, and connect it to its source
                framedResult = MakeChain(xformList);
                // Runs after linking and before the source is attached, so overrides see a linked
                // chain that has no input yet.
                InitTransforms(xformList, res, editExclusions); // override this method for layer-specific transform initialization
                ConnectSource(xformList, colorSpace, res, editExclusions); // override this method for custom source connection
            }
            finally
            {
                if (xformList != null)
                {
                    xformList.Dispose();
                    xformList = null;
                }
            }
            return framedResult;
        }

        public virtual void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes,
            string editExclusions)
        {
            // Each name is passed to the list's indexer, and the reference it returns is released
            // at once. The entries the list holds afterward are what MakeChain links, in list
            // order.
            for (int i = 0; i < mXformNames.Length; i++)
            {
                string xformName = mXformNames[i];
                ITransform t = xformList[xformName];
                // Release our reference since transforms are ref counted
                t.Release();
                t = null;
            }
        }

        /// <summary>
        /// Empty hook; subclasses override it to set up their own transforms once they are linked.
        /// </summary>
        public virtual void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
        }

        #endregion Chain creation and cloning


        #region ISummarize Members

        public virtual string GetSummary(int indentCount)
        {
            StringBuilder sb = new StringBuilder();
            string s = "";
            if (indentCount > 0)
            {
                // A format such as "{0,4}" right-aligns an empty string to that width, giving four
                // spaces; zero or negative counts leave no indent.
                s = string.Format("{0," + indentCount.ToString() + "}", "");
            }
            sb.Append(s);
            sb.Append(Name + "\n");
            // Detail lines sit four spaces deeper than the name. With indentCount 2 the name gets
            // 2 spaces and each detail line gets 6.
            s += "    ";

            sb.Append(s);
            sb.Append("Height = " + Height.ToString() + "\n");
            sb.Append(s);
            sb.Append("Width = " + Width.ToString() + "\n");

            return sb.ToString();
        }

        #endregion ISummarize Members

        #region IConvertToROXObject Members

        public virtual Object ConvertToROXObject(Order order, object relatedObj, 
            SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.Success;

            try
            {
                // Cancellation is checked before the name. If check is null, the resulting
                // exception is caught below and reported as InternalError.
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.Cancelled;
                    return null;
                }
                if (Name == null)
                {
                    err = ConversionErrorType.NameRequired;
                    return null;
                }

                return new ROX.LayeredObject
                {
                    Name = Name,
                    Height = Height,
                    Width = Width
                };
            }
            catch (Exception exc)
            {
                this.Log.LogErr("Unexpected exception in LayeredObject.ConvertToROXObject: {0}",
                    exc.ToString());
                err = ConversionErrorType.InternalError;
            }
            return null;
        }

        public virtual void DumpROXLabels()
        {
            return;
        }
        #endregion IConvertToROXObject Members

        #region ILoadFromROXObject<ROX.LayeredObject> Members

        /// <summary>
        /// Only the name is taken from the ROX object; dimensions are recomputed from the source.
        /// Setting the flag stops InitWritableAttributes from running afterward.
        /// </summary>
        public void LoadFromROXObject(ROX.LayeredObject roxLayeredObj, Order order,
            SessionData sessionData, ITrackLoadProgress tracker)
        {
            Name = roxLayeredObj.Name;

            mWritableAttributesInitialized = true;
        }

        #endregion ILoadFromROXObject<ROX.LayeredObject> Members


        /// <summary>
        /// Copies source width and height from the transform's tramp data only when both keys exist
        /// and both values are non-null. The values must be boxed doubles, or the casts throw. On
        /// success the read-only flag is set, so a later InitReadOnlyAttributes keeps these values
        /// rather than resetting them.
        /// </summary>
        protected void GetSourceDimensions(IMXRESSELECTOPERATIONCTRLLib.IImxTransform imx)
        {
            IMXRESSELECTOPERATIONCTRLLib.IImxTrampData trampData = imx as IMXRESSELECTOPERATIONCTRLLib.IImxTrampData;
            if (imx == null)
            {
                return;
            }

            bool containsKey = false;
            trampData.ContainsKey("SourceWidth", ref containsKey);
            bool isReady = false;
            trampData.ContainsKey("SourceHeight", ref isReady);

            if (containsKey && isReady)
            {
                object sourceWidth = null;
                trampData.GetTrampData("SourceWidth", ref sourceWidth);
                object sourceHeight = null;
                trampData.GetTrampData("SourceHeight", ref sourceHeight);

                if (sourceWidth != null && sourceHeight != null)
                {
                    mSourceWidth = (double)sourceWidth;
                    mSourceHeight = (double)sourceHeight;
                    mReadOnlyAttributesInitialized = true;
                }
            }
        }


        #region Attribute Initializers

        protected virtual void InitAttributes()
        {
            InitAttributes(null);
        }

        /// <summary>
        /// Read-only values come first, then writable ones; each step returns at once if its flag
        /// is already set.
        /// </summary>
        protected virtual void InitAttributes(ITransform xform)
        {
            InitReadOnlyAttributes(xform);
            InitWritableAttributes(xform);
        }

        protected virtual void InitReadOnlyAttributes(ITransform xform)
        {
            if (mReadOnlyAttributesInitialized == true)
            {
                return;
            }

            bool createdChain = false;

            // Values are reset before reading, so a source that is not a layer leaves them at 0.0.
            mSourceWidth = 0.0;
            mSourceHeight = 0.0;

            try
            {
                // Init source attributes
                if (mSource != null && (mSource is ILayeredObject))
                {
                    ILayeredObject layer = (ILayeredObject)mSource;
                    mSourceWidth = layer.SourceWidth;
                    mSourceHeight = layer.SourceHeight;
                }

                InitConditionalAttributes(xform);

                // Set only when nothing above throws, so a failed attempt runs again on the next
                // call.
                mReadOnlyAttributesInitialized = true;
            }
            finally
            {
                if (createdChain)
                {
                    if (xform != null)
                    {
                        xform.Release();
                        xform = null;
                    }
                }
            }
        }

        /// <summary>
        /// This method would be overriden if infomation to be initialized is
        /// in between of the chain, or the information is such that we could
        /// simply take advantage of the source object for a better performance.
        /// </summary>
        /// <param name="xform">needed to initialized non source attributes</param>
        protected virtual void InitConditionalAttributes(ITransform xform)
        {
            bool createdChain = false;
            
            mWidth = 0.0;
            mHeight = 0.0;
            
            // A background image supplies its own width and height. Any other source has the whole
            // chain built and its output resolution read, so the result reflects every transform
            // in this layer.
            if (mSource != null)
            {
                if (mSource is LayeredBackgroundImage)
                {
                    // this is where the background image is initialized
                    LayeredBackgroundImage image = (LayeredBackgroundImage)mSource;
                    mWidth = image.Width;
                    mHeight = image.Height;
                }
                else
                {
                    try
                    {
                        // For all subclasses of LayeredObject, the image is initialized for the composited
                        // object. The inside layer object is taken into consideration.
                        if (xform == null)
                        {
                            createdChain = true;
                            // Builds a chain just to measure it, using 8-bit sRGB and the
                            // configured ImageSize. Only a chain created here is released in
                            // finally; a caller's xform is left alone.
                            xform = GetChain(ColorSpaceNames.Srgb8, ImageSize, null);
                            ((IMXRESSELECTOPERATIONCTRLLib.IImxTransform)xform.Xform).StatusOK();
                        }

                        IMXRESSELECTOPERATIONCTRLLib.IImxTransform x =
                            (IMXRESSELECTOPERATIONCTRLLib.IImxTransform)xform.Xform;
                        mWidth = x.GetHorzResolution(0, 0);
                        mHeight = x.GetVertResolution(0, 0);
                    }
                    catch (Exception exc)
                    {
                        // The exception is logged and not rethrown, so width and height stay 0.0.
                        Log.LogErr("Problem reading horzResolution and vertResolution off the xform. Exc = " + exc);
                    }
                    finally
                    {
                        if (createdChain)
                        {
                            if (xform != null)
                            {
                                xform.Release();
                                xform = null;
                            }
                        }
                    }
                }
            }
        }

        protected virtual void InitWritableAttributes(ITransform xform)
        {
            if (mWritableAttributesInitialized == true)
            {
                return;
            }

            mWritableAttributesInitialized = true;
        }

        #endregion Attribute Initializers

        #region Chain Construction Methods

        /// <summary>
        /// Element 0 is the far end of the chain and the last element is the output returned. Trace
        /// with 3 entries: t0 is fetched and released. t1 gets t0 as its source, then the second t0
        /// reference is released and t1 is released. t2 gets t1 as its source, t1 is released, and
        /// t2 is returned still holding the accessor's reference. An empty list returns null, and a
        /// single entry is returned unreleased.
        /// </summary>
        protected virtual ITransform MakeChain(ITransformList xformList)
        {
            ITransform head = null;
            for (int i = 0, count = xformList.Count; i < count; i++)
            {
                head = xformList.At(i);
                if (0 < i)
                {
                    ITransform prevXform = xformList.At(i - 1);
                    head.SetSource(prevXform);
                    prevXform.Release();
                }
                if (i < count - 1)
                {
                    // If we're anything but the head of the list, we release the reference we got
                    // back from calling the list accessor (which increments the transform reference count).
                    head.Release();
                }
            }
            return head;
        }

        protected virtual void ConnectSource(ITransformList xformList, string colorSpace, ImageSize sourceRes,
            string editExclusions)
        {
            if (xformList.Count == 0)
            {
                return;
            }

            // Element 0 is the far end that MakeChain left without a source, so the source chain
            // attaches there.
            ITransform back = xformList.At(0);

            // We're responsible for releasing this reference to the transform
            ITransform src = null;
            try
            {
                ILayeredObject layer = mSource as ILayeredObject;
                if (layer != null)
                {
                    // The source layer builds its chain with the same color space, size and
                    // exclusions. A source that is not an ILayeredObject leaves element 0 without
                    // input.
                    src = layer.GetChainForLayer(colorSpace, sourceRes, editExclusions);
                    if (src != null)
                    {
                        back.SetSource(src);
                    }
                }
            }
            finally
            {
                if (src != null)
                {
                    // Release reference
                    src.Release();
                    src = null;
                }
                if (back != null)
                {
                    // Release reference
                    back.Release();
                    back = null;
                }
            }
        }

        #endregion Chain Construction Methods

        #region Clone Implementation

        protected override void CloneMembers(ILayeredObject clone)
        {
            // The base method calls WeakCloneMembers through virtual dispatch, so this class's
            // override first sets the flag false; it ends true only because of the assignment
            // after the base call.
            base.CloneMembers(clone);

            mWritableAttributesInitialized = true;
        }

        protected override void WeakCloneMembers(ILayeredObject clone)
        {
            base.WeakCloneMembers(clone);

            mWritableAttributesInitialized = false;
        }

        #endregion Clone Implementation
        
        #region Log Handling

        /// <summary>
        /// Not serialized, so after deserialization the getter creates a new helper.
        /// </summary>
        [NonSerialized]
        private Logging.LoggingHelper m_EventLogger = null;

        protected Logging.LoggingHelper Log
        {
            get
            {
                if (m_EventLogger == null)
                {
                    // Created on first use and named after Name at that moment; later renames do
                    // not change it.
                    m_EventLogger = new LoggingHelper(Name);
                }

                return m_EventLogger;
            }
        }

        #endregion Log Handling
    }
}
