/*
 * Wraps a layered composite editor, which holds one background and an ordered list of layered
 * objects, as an editable image that adds its own post-composite edits. It also converts itself to
 * ROX and to order business objects, and saves itself to and loads itself from archive items.
 * Every change to the layers goes through mCompositeEditor, and each change releases the cached
 * post-composite chain and transform list so that FrameworkGetChain rebuilds them.
 * FrameworkGetChain takes the composite chain from the editor and, when ApplyPostCompositeEdits is
 * set, links the chain built from the in-chain edit helpers on top of it. Conversion keeps
 * per-order state (mLastOrder, mLastBO, mLastErr, mLastInputErrs), and ROX conversion keeps an
 * artifact label in mROXLabel until DumpROXLabels clears it. Every load path, whether from a
 * business object, ROX or an archive item, builds the background first and then the layers in
 * order.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Collections;
using System.Threading;

using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.CommonDefs;

using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Layered composite is composed of 1 background object (ILayeredBackground) 
	/// and a variable number of layered objects. This class will 
	/// provide interfaces to work with the class above in the station. 
	/// </summary>

	[Serializable]
	public class LayeredComposite : BaseImageEditor, ILayeredComposite, IEditImage3, Transforms.IInitTransforms,
        IConvertArtifact, IConvertObject, IConvertProductInput, IHaveMetadataOnImageItems, ILoadFromBusinessObject,
        IConvertToROXObject, ILoadFromROXObject<ROX.Artifact>, IConvertToROXProductInput, IArchivable,
        Velneto.RetailPlatform.Input.IRenderable, ISaveToArchiveItem, ISummarize, ISaveToArchiveItemBoost,
        IProductInputImage, IEditImage, IConvertToROXProductInputImage, IConvertToROXProductCompoundInput,
        IPrepareForConversion, IProductCompoundInput
    {

        /// <summary>
        /// Holds the background and the layer list, and builds the composite chain. It is
        /// serialized with the object, so the boost archive path can restore it by swapping in the
        /// deserialized editor.
        /// </summary>
        LayeredCompositeEditor mCompositeEditor;

		/// <summary>
		/// Not serialized, so it is null after deserialization; the Log property creates it again
		/// when it is first needed.
		/// </summary>
		[NonSerialized] LoggingHelper mEventLogger;

        // Always keep TOTAL_LAYERS up-to-date with the number of members in the ILayeredComposite interface,
        // or else all methods that relate to individual layers will break!!!
        static readonly int TOTAL_LAYERS = 2;

		// Members to implement ipersist, shopping cart conversion, and imagedb conversion interfaces
        [NonSerialized] IBusinessObj mLastOrder;
        /// <summary>
        /// mLastOrder and mLastBO tie conversion work to one order instance, compared by reference.
        /// When a call arrives for the same order, the earlier result is reused instead of making a
        /// new artifact row. DumpCachedBOReferences clears them.
        /// </summary>
        [NonSerialized] IBusinessObj mLastBO;
        [NonSerialized] ConversionErrorType mLastErr;
        /// <summary>
        /// One entry per conversion input, indexed like the TOTAL_LAYERS loops: 0 is the background
        /// and 1 is the composite editor. It is null until a conversion has run, and
        /// GetLastConversionErrorForArtifactInput reads it.
        /// </summary>
        [NonSerialized] ConversionErrorType[] mLastInputErrs;
        /// <summary>
        /// Label of the ROX artifact already emitted for the current session. While it is set,
        /// DoConvertToROXObject returns a reference to that label instead of building the composite
        /// again.
        /// </summary>
        [NonSerialized] string mROXLabel;

        /// <summary>
        /// Shared by all instances and only ever changed through Interlocked.Increment in UniqueID,
        /// so each instance that asks gets its own sequence number even across threads.
        /// </summary>
        static int mNextUniqueIntForID = 0;

        #region Public methods

		/// <summary>
		/// Starts with no background; ROX and archive loading set one later through the Background
		/// property.
		/// </summary>
		public LayeredComposite ()
            : this ( null )
        {
        }

        /// <summary>
        /// Defaults to true, so a new composite links its own edit helpers after the composite
        /// unless this is turned off.
        /// </summary>
        bool mApplyPostCompositeEdits = true;
        public LayeredComposite ( ILayeredBackground bkgnd )
        {
            // The editor is created first because Background is stored on it rather than on this
            // object.
            mCompositeEditor = new LayeredCompositeEditor();
            mCompositeEditor.Background = bkgnd;

            // Starts empty. LoadFromBusinessObject replaces the list when it reads a ProductInput
            // row, and AddProductInputToOrder passes it to the product inserter.
            MetadataOnImageItems = new List<KeyValuePair<string, object>>();
        }

		#region ILayeredComposite Members

        /// <summary>
        /// The clone gets a cloned editor, so its layers are separate from this object's. The
        /// editor made by the default constructor is thrown away and replaced. Base members such as
        /// the edit helpers are copied through CloneBaseMembers.
        /// </summary>
        public ILayeredComposite Clone()
        {
            LayeredComposite obj = new LayeredComposite();
            obj.mCompositeEditor = ( LayeredCompositeEditor ) mCompositeEditor.Clone();
            obj.ApplyPostCompositeEdits = ApplyPostCompositeEdits;
            CloneBaseMembers( obj );
            return obj;
        }

        /// <summary>
        /// Reads and writes go straight to the editor. Setting this does not clear the
        /// post-composite cache, unlike the layer methods.
        /// </summary>
        public ILayeredBackground Background
        {
            get { return mCompositeEditor.Background; }
            set { mCompositeEditor.Background = value; }
        }

        public bool ApplyPostCompositeEdits
        {
            get { return mApplyPostCompositeEdits; }
            set { mApplyPostCompositeEdits = value; }
        }

		/// <summary>
		/// This will connect the given layer to the bottom of the stack, whether the layer is valid or not
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>false if something fails, true if it succeeds</returns>
		public bool AddLayeredObject ( ILayeredObject obj )
		{
			bool rslt = false;

			try
			{
				// The cache is cleared only when the editor reports success. Any exception is
				// logged and turned into false, so callers see no difference between an exception
				// and a rejected add.
				rslt = mCompositeEditor.AddLayeredObject( obj );
                if (rslt)
                {
                    // adding an object to the list will change the output of the image
                    ClearPostCompositeEditsCache();
                }
			}
			catch ( Exception e )
			{
				Log.LogErr( "AddLayeredObject exception {0}", e.Message );
				return false;
			}

            return rslt;
		}

        public bool InsertLayeredObject(ILayeredObject obj, int index)
        {
            bool rslt = false;

            try
            {
                // Follows the same pattern as AddLayeredObject; which index values are accepted is
                // decided by the editor.
                rslt = mCompositeEditor.InsertLayeredObject(obj, index);
                if ( rslt )
                {
                    ClearPostCompositeEditsCache();
                }
            }
            catch (Exception e)
            {
                Log.LogErr("InsertLayeredObject exception {0}", e.Message);
                return false;
            }

            return rslt;
        }

		public bool RemoveLayeredObject( int index )
		{
			bool rslt = false;

			try
			{
				rslt = mCompositeEditor.RemoveLayeredObject( index );
				// Unlike add and insert, the cache is cleared whether or not the removal
				// succeeded.
				ClearPostCompositeEditsCache();
			}
			catch ( Exception e )
			{
				Log.LogErr( "RemoveLayeredObject exception {0}", e.Message );
				return false;
			}

			return rslt;
		}

		public bool RemoveLayeredObjects()
		{
			bool rslt = false;

			try
			{
				// Clears every layer but leaves the background. LoadFromROXObject pairs this with
				// Background = null to start from an empty composite.
				rslt = mCompositeEditor.RemoveLayeredObjects();
				ClearPostCompositeEditsCache();
			}
			catch ( Exception e )
			{
				Log.LogErr( "RemoveLayeredObjects exception {0}", e.Message );
				return false;
			}

			return rslt;
		}

		public ILayeredObject GetLayeredObject( int index )
		{
			try
			{
				// An out-of-range index or any other exception from the editor is logged and
				// returned as null.
				return mCompositeEditor.GetLayeredObject( index );
			}
			catch ( Exception e )
			{
				Log.LogErr( "GetLayeredObject exception {0}", e.Message );
				return null;
			}
		}

        public int GetLayeredObject ( ILayeredObject obj )
        {
            try
            {
                // Reverse lookup from an object to its index. An exception is logged and returned
                // as -1.
                return mCompositeEditor.GetLayeredObject(obj);
            }
            catch ( Exception e )
            {
                Log.LogErr("GetLayeredObject exception {0}", e.Message);
                return -1;
            }
        }

        public bool MoveLayeredObject(int objectIndex, int numLayersToMove)
        {
            try
            {
                // The editor's result is not inspected, so this returns true whenever the call
                // does not throw. The cache is cleared because the layer order changes the output.
                mCompositeEditor.MoveLayeredObject(objectIndex, numLayersToMove);
                
                ClearPostCompositeEditsCache();
            }
            catch (Exception e)
            {
                Log.LogErr("MoveLayeredObject exception {0}", e.Message);
                return false;
            }

            return true;
        }

		/// <summary>
		/// Tell us how many layers are currently being used
		/// </summary>
		public int LayeredObjectCount
		{
			get 
            { 
                return mCompositeEditor.LayeredObjectCount; 
            }
		}

        #endregion ILayeredObject

		#region IEditImage3 Members

        public override void EndEdit(bool commit)
        {
            // we need to call edit begin/commit on the individual edits
            // so we kind of defeat the set up here.

            foreach (System.Collections.DictionaryEntry item in Helpers)
            {
                // Helpers holds entries of more than one kind, so only entries that are
                // IImageEditHelper and still editing are ended, each with the same commit flag.
                IImageEditHelper imageEditHelper = item.Value as IImageEditHelper;
                if (imageEditHelper != null)
                {
                    if (imageEditHelper.Editing)
                    {
                        imageEditHelper.EndEdit( commit );
                    }
                }
            }

            // Cleared before the original state is restored, so that the next chain request
            // reflects either the committed or the restored helpers.
            ClearPostCompositeEditsCache();

            if ( !commit )
            {
                // A cancelled edit cycle puts the helpers back to the state they had before
                // BeginEdit.
                RestoreEditHelperOriginalState();
            }

            if (DiagnosticsOn)
            {
                DumpDiagnostics("EndEdit-" + mCurrentEdits, null);
            }
            // Any resolution chosen for rendering during the edit is reset to Full before the base
            // class closes the cycle.
            mSourceRes = ImageSize.Full;

            base.EndEdit( commit );
        }

        // removes an edit from the chain, but keeps it in the list of active edits
        public override void RemoveEdit(string editName)
        {
            // Preconditions: a non-empty name, an open BeginEdit/EndEdit cycle, and a helper that
            // is editing. Breaking any of them throws instead of returning.
            if (editName == null || editName.Length == 0)
            {
                throw new Exception("Null or empty string passed to LayeredComposite.RemoveEdit");
            }

            if (mCurrentEdits == null || mCurrentEdits.Length == 0)
            {
                throw new Exception("LayeredComposite.RemoveEdit(\"" + editName + "\") called, but the LayeredComposite object is not in a BeginEdit/EndEdit edit cycle");
            }

            IImageEditHelper helper = (IImageEditHelper)Helpers[editName];
            if (helper == null || !helper.Editing)
            {
                throw new Exception("LayeredComposite.RemoveEdit(\"" + editName + "\") called, but this edit is not active in the current BeginEdit/EndEdit edit cycle");
            }

            // it's already out of the chain, so if that's the case, just return
            if (!helper.InChain)
            {
                return;
            }

            // The helper stays in the active edit list and only leaves the chain. The revert rules
            // for its name run afterwards, and AddEdit can put it back.
            helper.InChain = false;
            OnRemovedHelperFromChain(helper);

            ExecuteRevertEditRules(helper.Name);

            if (mRenderDuringEdit)
            {
                // The chain is rebuilt right away only while rendering during the edit; otherwise
                // the change takes effect the next time the chain is built.
                RegenerateTransformChain(mSourceRes);
            }
        }

        // takes an edit that has been removed from the chain, but is still in the active edits
        // list, and puts it back in
        public override void AddEdit(string editName)
        {
            if (editName == null || editName.Length == 0)
            {
                throw new Exception("Null or empty string passed to LayeredComposite.RemoveEdit");
            }

            if (mCurrentEdits == null || mCurrentEdits.Length == 0)
            {
                throw new Exception("LayeredComposite.RemoveEdit(\"" + editName + "\") called, but the LayeredComposite object is not in a BeginEdit/EndEdit edit cycle");
            }

            IImageEditHelper helper = (IImageEditHelper)Helpers[editName];
            // Unlike RemoveEdit, membership is checked against the names in mCurrentEdits rather
            // than the helper's Editing flag.
            if (helper == null || !InList(mCurrentEdits, editName))
            {
                throw new Exception("LayeredComposite.AddEdit(\"" + editName + "\") called, but this edit is not active in the current BeginEdit/EndEdit edit cycle");
            }

            // it's already in the chain, just return
            if (helper.InChain)
            {
                return;
            }

            // This mirrors RemoveEdit: the helper is marked as in the chain, the add notification
            // is raised, and the replace rules run for its name.
            helper.InChain = true;
            OnAddedHelperToChain(helper);

            ExecuteReplaceEditRules(helper.Name);

            if (mRenderDuringEdit)
            {
                RegenerateTransformChain(mSourceRes);
            }
        }

		/// <summary>
		/// LayeredComposite implements this interface in such a way that it will allow one of its
		/// contained EditHelper objects to have its ownership transfered from the LayeredComposite
		/// to some other object.  LayeredComposite will lose all knowledge of the helper, and the
		/// affect of the edit will be removed from the LayeredComposite's transform chain.  Use
		/// AttachHelper to rehome the detached helper to some other object.
		/// </summary>		
		public IImageEditHelper DetachHelper(string editName)
		{
            // An empty name or an unknown helper gives null instead of an exception. Being inside
            // an edit cycle does throw.
            if (editName == null || editName.Length == 0)
			{
				return null;
			}

			// Helpers cannot be detached while any edit is open; the check is a non-empty
			// mCurrentEdits.
			if (mCurrentEdits != null && mCurrentEdits.Length > 0)
			{
				throw new Exception("LayeredComposite.DetachHelper cannot be called while the LayeredComposite object is in an active edit cycle");
			}

			if (mHelpers == null)
				return null;

			object o = mHelpers[editName];
			if (o == null)
				return null;

			IImageEditHelper helper = o as IImageEditHelper;
			if (helper == null)
			{
				throw new Exception("While in LayeredComposite.DetachHelper(\"" + editName + "\") the specified edit helper does not implement IImageEditHelper (this should never, ever, happen)");
			}

			// After removal this object keeps no reference, so the caller owns the helper and can
			// pass it to AttachHelper on another object.
			mHelpers.Remove(editName);
			return helper;
		}

		public void AttachHelper(IImageEditHelper helper)
		{
            // Attaching requires a non-null helper with a non-empty name, and is refused during an
            // open edit cycle.
            if (helper == null)
			{
				throw new ArgumentNullException("helper", "The edit helper passed to LayeredComposite.AttachHelper must not be null");
			}

			if (mCurrentEdits != null && mCurrentEdits.Length > 0)
			{
				throw new Exception("LayeredComposite.AttachHelper cannot be called while the LayeredComposite object is in an active edit cycle");
			}

			string name = helper.Name;
			if (name == null || name.Length == 0)
			{
				throw new Exception("Helper object passed to LayeredComposite.AttachHelper has no name");
			}

			if (mHelpers == null)
			{
				mHelpers = new SortedList();
			}

			// The SortedList indexer replaces any helper already stored under the same name
			// instead of adding a duplicate.
			mHelpers[name] = helper;
		}

        public override Transforms.ITransform FrameworkGetChain(string colorSpace, ImageSize res, string editExclusions, bool bFullChain, bool bSaveTransformList, bool bForFulfillment, object clientData)
		{
            // This function combines all the internal chains to form the final chain for the given uncompiled work item

            lock (TransformChainLock)
            {
                // A cached chain is returned with an extra reference, so the caller must Release
                // what it gets.
                if (mTransformChain != null)
                {
                    mTransformChain.AddRef();
                    return mTransformChain;
                }
            }

            // since we're getting the chain, the TransformChainLock lock must NOT really be locked
            // when we make this call
            if (Velneto.RetailPlatform.Imaging.Transforms.TransformHostThread.DoesGetChain)
            {
                // When the host thread builds chains, the whole request is handed to it and this
                // method does no more work here.
                return Velneto.RetailPlatform.Imaging.Transforms.TransformHostThread.FrameworkGetChain(this, colorSpace, res, editExclusions, bFullChain, bSaveTransformList, bForFulfillment, clientData);
            }

            lock (TransformChainLock)
            {
                // The cache is checked again under the lock because another thread may have stored
                // a chain between the first check and this point.
                if (mTransformChain != null)
                {
                    mTransformChain.AddRef();
                    return mTransformChain;
                }

                Velneto.RetailPlatform.Imaging.Transforms.ITransform compositeChainHead = null;

                ITransform returnChainHead = null;

                // When bFullChain is false the composite part is skipped, and only the
                // post-composite edit chain (or null) can be returned.
                if ( bFullChain )
                    compositeChainHead = GetCompositeChain(colorSpace, res, editExclusions);

                returnChainHead = compositeChainHead;

                if (mApplyPostCompositeEdits)
                {
                    Transforms.ITransform chainEditsHead = null;
                    Transforms.ITransform chainEditsTail = null;
                    // The edit chain is built from this object's own in-chain helpers, from head
                    // to tail. Both outputs are null when no helper adds a transform.
                    GetPostCompositeEditsChain(colorSpace, res, editExclusions,  bSaveTransformList,  bForFulfillment,  out chainEditsHead,  out chainEditsTail);

                    if (bFullChain)
                    {
                        // without post-composite edits, return the composite chain alone
                        if ( chainEditsHead == null || chainEditsTail == null )
                        {
                            // With no post-composite edits the composite chain is returned as it
                            // is. With bFullChain false this returns null.
                            return compositeChainHead;
                        }

                        // connect the post-composite edit chain to the composite chain
                        chainEditsHead.SetSource( compositeChainHead );
                        // Once the edits head takes the composite chain as its source, the local
                        // references to both heads are released. The caller receives only the
                        // tail, and the linked chain is reached through it.
                        compositeChainHead.Release();
                        compositeChainHead = null;
                        chainEditsHead.Release();
                        chainEditsHead = null;
                    }

                    // The tail is the output end of the linked chain. With bFullChain false it is
                    // the edit chain alone, without a source.
                    returnChainHead = chainEditsTail;
                    
                }

                
                // When ApplyPostCompositeEdits is false this is the bare composite chain.
                return returnChainHead;

                
            }
		}

        public void IdentifyTransforms(Velneto.RetailPlatform.Imaging.Transforms.ITransformList xformList, Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes, string editExclusions)
        {
            // Identification uses only this object's own edit helpers (see DoIdentifyTransforms);
            // the layers' transforms come from the composite editor's chain.
            DoIdentifyTransforms(xformList, sourceRes, editExclusions);
        }

        public void InitTransforms(Velneto.RetailPlatform.Imaging.Transforms.ITransformList xformList, Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes, string editExclusions)
        {
            DoInitTransforms(xformList, sourceRes, editExclusions);
        }

        
        // returns the image composite's summary combined with its background and each
        // of its components
		public override string GetSummary(int indentCount)
		{
			StringBuilder sb = new StringBuilder();

			string indent = "";

			if (indentCount > 0)
			{
				// A padded format of an empty string gives indentCount spaces. For example,
				// indentCount 2 gives "  ", so the header reads "  LayeredComposite" and the
				// editor summary follows six spaces in.
				indent = string.Format("{0," + indentCount.ToString() + "}", "");
			}

			sb.Append(indent);
			sb.Append("LayeredComposite\n");

			indent += "    ";

			sb.Append(indent);
			// The editor is passed the original indentCount, not the increased indent string; only
			// its first line is pushed further in by the indent appended just before.
			sb.Append(mCompositeEditor.GetSummary(indentCount));

			// The base summary (the edit helpers) is indented four columns deeper than the header.
			sb.Append(base.GetSummary(indentCount + 4));

			return sb.ToString();

        }

		#endregion IEditImage3

        #endregion


        #region IHasImageProperties members

        public override double Width
        {
            get
            {
                // Width passes no edit name to ReadDoubleValueFromChain; ProductInputWidth passes
                // the crop edit's name. The two readers give the horizontal value for a transform
                // and for a source.
                System.Func<IMXDIWUSERIMAGEAGGLib.IImxTransform, double> transformReaderFunction = (transform) => transform.GetHorzResolution(0, 0);
                System.Func<IMXCOMIMAGESOURCECTRLLib.IImxSource, double> sourceReaderFunction = (source) => source.GetHorzResolution(0, 0);

                return ReadDoubleValueFromChain(null, transformReaderFunction, sourceReaderFunction);
            }
        }
        
        public override double Height
        {
            get 
            { 
                // For a transform the reader calls GetHeight(0), while for a source it calls
                // GetVertResolution(0, 0).
                System.Func<IMXDIWUSERIMAGEAGGLib.IImxTransform, double> transformReaderFunction = (transform) => transform.GetHeight(0);
                System.Func<IMXCOMIMAGESOURCECTRLLib.IImxSource, double> sourceReaderFunction = (source) => source.GetVertResolution(0,0);

                return ReadDoubleValueFromChain(null,  transformReaderFunction, sourceReaderFunction  );
            }
        }

        /// <summary>
        /// Returning null means the composite offers no list of resolutions.
        /// </summary>
        public override Velneto.RetailPlatform.Imaging.Common.ImageSize[] GetAvailableResolutions()
        {
            // don't think this one can be supported, just return null
            return null;
        }

        /// <summary>
        /// The crop region is the propagated crop edit
        /// </summary>
        public override Velneto.RetailPlatform.Imaging.Common.Roi RegionOfInterest
        {
            get
            {
                // The region is the crop rectangle stored on the product-input crop helper. With
                // no such helper an empty Roi is returned.
                IEditFormHelper helper = ( IEditFormHelper ) Helpers[EditNames.ProductInputCropName];

                if ( helper == null )
                    return new Roi();
                else
                    return helper.ReadNamedRoiParameter( ParameterNames.CropRegion );
            }
            set
            {

                try
                {
                    IImageEditHelper editHelper = (IImageEditHelper)Helpers[EditNames.ProductInputCropName];

                    IEditFormHelper helper = null;

                    // When a crop edit is already open, the region is written into it and is
                    // committed or cancelled with that edit.
                    if (editHelper != null && editHelper.Editing)
                    {
                        helper = editHelper as IEditFormHelper;
                        helper.WriteNamedRoiParameter(ParameterNames.CropRegion, value);
                    }
                    else
                    {
                        // Otherwise a full crop edit cycle runs here: begin, write the region,
                        // then EndEdit(true) to commit, which also clears the cached chain.
                        helper = BeginEdit(EditNames.ProductInputCropName, false);
                        editHelper = helper as IImageEditHelper;

                        helper.WriteNamedRoiParameter(ParameterNames.CropRegion, value);

                        EndEdit(true);

                        // A crop applied through this property is marked as not applied by the
                        // user.
                        editHelper.UserApplied = false;
                    }
                    
                }
                catch (Exception e)
                {

                    Log.LogErr("Exception caught in LayeredComposite.set_RegionOfInterest when trying to perform crop edit: {0}", e.ToString());
                    // The exception is logged and thrown again, so the caller sees the failure.
                    throw;
                }
            }
        }

        public override Orientation Orientation
        {
            get
            {
                return Orientation.NotSpecified;
            }
        }

        public override IImageDataSupplier Supplier
        {
            get
            {
                return null;
            }
        }

        public override string GetMetaData(string keyName)
        {
            // No meta data is needed for the composite; this method is part of the
            // image properties interface
            return null;
        }

        #endregion IHasImageProperties members.


        #region BaseImageEditor methods

        /// <summary>
        /// Should return something like "Local", "FTP", "Roll", etc. to
        /// indicate the source of the image.
        /// </summary>
        public override string InputTypeIdentifier
        {
            // The composite has no single input source, so it reports this fixed value.
            get { return "Unknown"; }
        }

        /// <summary>
        /// Device source type this image data was generated for.
        /// </summary>
        public override DeviceSourceType CaptureDeviceType
        {
            get { return DeviceSourceType.Unknown; }
        }

        public override double ProductInputHeight
        {
            get
            {
                // The product-input size is read with the crop edit's name, which is how it
                // differs from the plain Width and Height properties.
                string cropName = EditNames.ProductInputCropName;

                System.Func<IMXDIWUSERIMAGEAGGLib.IImxTransform, double> transformReaderFunction = (transform) => transform.GetVertResolution(0, 0);
                System.Func<IMXCOMIMAGESOURCECTRLLib.IImxSource, double> sourceReaderFunction = (source) => source.GetVertResolution(0, 0);

                return ReadDoubleValueFromChain(cropName, transformReaderFunction, sourceReaderFunction);
            }
        }
        
        public override double ProductInputWidth
        {
            get
            {
                string cropName = EditNames.ProductInputCropName;

                System.Func<IMXDIWUSERIMAGEAGGLib.IImxTransform, double> transformReaderFunction = (transform) => transform.GetHorzResolution(0, 0);
                System.Func<IMXCOMIMAGESOURCECTRLLib.IImxSource, double> sourceReaderFunction = (source) => source.GetHorzResolution(0, 0);

                return ReadDoubleValueFromChain(cropName, transformReaderFunction, sourceReaderFunction);
            }
        }

        #endregion BaseImageEditor methods


        #region IConvertLayeredObject members


        public BusinessObjects.IBusinessObj PrepareForConversion(
            BusinessObjects.IBusinessObj order,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            // if conversion is cancelled by the queue operator, then that's the error return type
            // we need to return
            if (check.ConversionCancelled)
            {
                // On cancellation mLastErr becomes eCancel only if no earlier result is stored, so
                // an earlier error or success is kept.
                if (mLastErr == default(ConversionErrorType))
                    mLastErr = ConversionErrorType.eCancel;

                err = ConversionErrorType.eCancel;
                return null;
            }

            // If we're already have a layeredcomposite BO for the given RP order, we can return early
            if (mLastOrder != null && Object.ReferenceEquals(mLastOrder, order))
            {
                // For an order already prepared, the stored result is returned and the layers are
                // not prepared again. Null is returned in every case.
                err = mLastErr;
                return null;
            }

            // Layered composite conerter is hard coded to accept
            // transform from background to composite editor;

            mLastOrder = order;
            // mLastErr is set to a failure value before the work starts, so an early return leaves
            // it as a failure rather than success.
            mLastErr = ConversionErrorType.eExtendedErrorInformation;
            err = mLastErr;

            int errorCount = 0;

            // The error array is rebuilt on each new preparation, so input errors from an earlier
            // order never remain.
            mLastInputErrs = new ConversionErrorType[TOTAL_LAYERS];
            for ( int i = 0; i < mLastInputErrs.Length; i++ )
                mLastInputErrs[i] = default(ConversionErrorType);

            for (int i = 0; i < TOTAL_LAYERS; i++)
            {
                IPrepareForConversion converter = null;
                // Index 0 is the background, which is used only if it implements
                // IPrepareForConversion. Index 1 is always the composite editor, which prepares
                // all the layered objects.
                if (i == 0)
                {
                    converter = this.Background as IPrepareForConversion;
                }
                else if (i == 1)
                {
                    converter = mCompositeEditor;
                }
                else
                {
                    mLastErr = ConversionErrorType.eExtendedErrorInformation;
                    err = mLastErr;
                    // Should never reach here!
                    Log.LogErr("Error in PrepareForConversion for layer {0} to layered composite for order with id = {1} " +
                               "because we only support a Background and a CompositeEditor",
                              i, order.Id);
                    return null;
                }

                if (converter != null)
                {
                    try
                    {
                        // Each input writes its result straight into its own slot in
                        // mLastInputErrs.
                        converter.PrepareForConversion(order, check, out mLastInputErrs[i]);
                        if (mLastInputErrs[i] == ConversionErrorType.eCancel)
                        {
                            // A cancel clears mLastOrder so the next call for this order starts
                            // over instead of returning the cached cancel.
                            mLastOrder = null;
                            mLastErr = ConversionErrorType.eCancel;
                            err = mLastErr;
                            return null;
                        }
                        if (mLastInputErrs[i] != ConversionErrorType.eNoError)
                        {
                            Log.LogErr("Error in PrepareForConversion for layer {0} to layered composite for order with id = {1} (conversion error = {2})",
                                      i, order.Id, mLastInputErrs[i]);
                            errorCount++;
                        }
                    }
                    catch (Exception e)
                    {
                        mLastInputErrs[i] = ConversionErrorType.eExtendedErrorInformation;
                        Log.LogErr("Exception caught PrepareForConversion for layer {0} to layered composite for order with id = {1}: {2})",
                                  i, order.Id, e.ToString());
                        errorCount++;
                    }
                }
                else
                {
                    // An input with nothing to prepare counts as success.
                    mLastInputErrs[i] = ConversionErrorType.eNoError;
                }

            }

            // return null - we don't actually create Product business objects for our layers
            // but to conversion proper that's okay - we'll call back to this converter
            // for each layer in AddObjectToOrder

            err = (errorCount > 0) ? ConversionErrorType.eConversionPartialFailure : ConversionErrorType.eNoError;
            // Example: the background returns eNoError and the editor returns an error, so
            // errorCount is 1 and the result is eConversionPartialFailure. The method still
            // returns null, so callers must read err.
            mLastErr = err;
            return null;
        }


        // Will add another transform tag to the ArtifactCollection business object list of the BusinessObjects.Product object
        // Will add layered composite product business object at the RP order level
        // Call to each layer to convert themselves to their own business objects
        public BusinessObjects.IBusinessObj AddObjectToOrder(
            BusinessObjects.IBusinessObj order,
            BusinessObjects.IBusinessObj product,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            // err starts as success so that a path which finds nothing wrong reports eNoError.
            err = ConversionErrorType.eNoError;

            // May have to try passing ConversionErrorType.eNoError in downstream, otherwise we might return already.
            if (check.ConversionCancelled)
            {
                err = ConversionErrorType.eCancel;
                return null;
            }

            // Get the ArtifactCollection list to add the layer business object to
            Velneto.RetailPlatform.BusinessObjects.IRowCollection artifactColl
                = ((Velneto.RetailPlatform.BusinessObjects.IRow)order).GetChild("ArtifactCollection") as Velneto.RetailPlatform.BusinessObjects.IRowCollection;

            // When this order is being continued, layers are added under the row made earlier,
            // held in mLastBO.
            Velneto.RetailPlatform.BusinessObjects.IRow newArtifactRow = (Velneto.RetailPlatform.BusinessObjects.IRow)mLastBO;
            
            // If it's a new LayeredComposite edit (order is different), create the business object
            // and do things to it.
            bool bIsContinueFromPrevious = true;
            // A new row is made only when mLastOrder is not this exact order instance.
            // PrepareForConversion also sets mLastOrder, so after it runs for the same order no
            // row is created here and mLastBO is used.
            if (mLastOrder == null || !Object.ReferenceEquals(mLastOrder, order))
            {
                mLastOrder = order;
                mLastBO = null;

                mLastErr = ConversionErrorType.eExtendedErrorInformation;
                err = mLastErr;

                // The row is added with the LayeredComposite name before anything is stored in it;
                // every later failure in this block deletes it again.
                newArtifactRow = artifactColl.AddRow("LayeredComposite");
                bIsContinueFromPrevious = false;

                // START------ ADD ROXDEF ATTRIBUTE TO COMPOSITE EDIT BUSINESS OBJECT ------------
                {
                    ROX.SessionData sessionData = ROX.SessionData.Empty;
                    // Conversion writes into a fresh session. The serialized session becomes the
                    // row's RoxDef, and the labels are dumped afterwards so a later conversion
                    // starts without them.
                    ConvertToROXObject(null, null, sessionData, check, out err);
                    if (err != ConversionErrorType.eNoError)
                    {
                        mLastErr = err;
                        return null;
                    }
                    // Serialized only after conversion succeeded, so a row never holds a partial
                    // session.
                    newArtifactRow["RoxDef"] = ROX.SessionSaver.Serialize(sessionData.Session);
                }
                // END-------- ADD ROXDEF ATTRIBUTE TO COMPOSITE EDIT BUSINESS OBJECT ------------

                DumpROXLabels();

                // START-------- ADD EDIT CHAIN TO COMPOSITE EDIT BUSINESS OBJECT -------
                Velneto.RetailPlatform.Imaging.Transforms.ITransform chain = null;
                try
                {

                    // The chain is requested for fulfillment at full resolution in sRGB 8 with
                    // nothing excluded. The row keeps only the chain's Xform, and the local
                    // reference is released in the finally block.
                    chain = this.FrameworkGetChain(ColorSpaceNames.Srgb8, ImageSize.Full, null, true, false, true, null);

                    if (chain == null)
                    {
                        Log.LogErr("While in LayeredComposite.AddObjectToOrder, could not get edit chain");
                        err = ConversionErrorType.eExtendedErrorInformation;
                        mLastErr = err;
                        // Without a chain the new row is deleted and the method fails with no
                        // layers added.
                        artifactColl.DeleteRow(newArtifactRow);
                        return null;
                    }

                    newArtifactRow["imageChain"] = chain.Xform;
                }
                catch( System.Exception e )
                {
                    Log.LogErr("Exception caught in LayeredComposite.AddObjectToOrder, while getting edit chain: {0}", e.ToString());
                    err = ConversionErrorType.eExtendedErrorInformation;
                    mLastErr = err;
                    try
                    {
                        artifactColl.DeleteRow(newArtifactRow);
                    }
                    catch (Exception)
                    {
                    }
                    return null;
                }
                finally
                {
                    // The chain is released on every path, including success, since the row stores
                    // the Xform and not the chain.
                    if ( chain != null )
                    {
                        chain.Release();
                        chain = null;
                    }
                }
                
                // END----- ADD EDIT CHAIN TO COMPOSITE EDIT BUSINESS OBJECT ------
            }

            // Add children to the composite edit business object
            int totalWorkingLayers = 0;  // Number of layers that have been converted and have been added to
            // the artifact list collection at the order level
            int successfulLayers = 0;  // Number of layers that have successfully been added as BOs at the
            // RP order level
            mLastInputErrs = new ConversionErrorType[TOTAL_LAYERS];
            for (int i = 0; i < TOTAL_LAYERS; i++)
            {
                mLastInputErrs[i] = default(ConversionErrorType);
            }

            // Layer 0 is the background; every other index goes to the composite editor, which
            // adds all the layered objects under the artifact row.
            for (int i = 0; i < TOTAL_LAYERS; i++)
            {
                IConvertLayeredObject layeredObjectConverter = null;
                if (i == 0)
                {
                    // layer 0 is the background object
                    layeredObjectConverter = this.Background as IConvertLayeredObject;
                }
                else
                {
                    // The rest of the layer operations happen in the CompositeEditor
                    layeredObjectConverter = mCompositeEditor;
                }

                if (layeredObjectConverter == null)
                {
                    // An input that cannot convert counts neither as a failure nor as a success.
                    mLastInputErrs[i] = ConversionErrorType.eNoError;
                    continue;
                }

                ConversionErrorType conversionErr;
                // Each input gets the order, the product and the artifact row as the layered
                // object, and reports its result through conversionErr.
                layeredObjectConverter.AddLayeredObjectToOrder(order, product, newArtifactRow, check, out conversionErr);
                
                mLastInputErrs[i] = conversionErr;
                
                if (mLastInputErrs[i] == ConversionErrorType.eCancel)
                {
                    mLastErr = mLastInputErrs[i];
                    err = mLastInputErrs[i];
                    // erase redundant BO from the QuickView since part of conversion finished
                    if (!bIsContinueFromPrevious)
                    {
                        try
                        {
                            // On cancel, only a row created in this call is deleted; a row carried
                            // over from an earlier call is kept. An exception while deleting is
                            // logged and swallowed.
                            artifactColl.DeleteRow(newArtifactRow);
                        }
                        catch (Exception e)
                        {
                            Log.LogErr("Exception caught in LayeredComposite.AddObjectToOrder when deleting artifact business object after conversion was cancelled: {0}",
                                e.ToString());
                        }
                    }

                    return null;  // return must be after possible BO deletion of
                    // partially completed work
                }
                else if (mLastInputErrs[i] != ConversionErrorType.eNoError)
                {
                    // totalWorkingLayers counts the inputs that returned an error.
                    Log.LogErr("Error adding layer {0} to layered composite for order with id = {1} (conversion error = {2})",
                               i - 1, order.Id, mLastInputErrs[i]);
                    // if totalWorkingLayers = 0 for complete error, if any number < totalLayers
                    // for partial failure
                    totalWorkingLayers++;
                }
                // in the case when conversion is okay
                else
                {
                    // Counts the inputs that converted without error.
                    successfulLayers++;
                }

                
            }

            // Examples with two inputs: 1 failure and 1 success keeps the row as mLastBO and
            // reports partial failure. 2 failures on a new row delete it, leave mLastBO null and
            // still report partial failure. 0 failures report eNoError.
            if (totalWorkingLayers > 0)
            {
                if (successfulLayers > 0)
                {
                    // The row is kept as the result because at least one input made it in.
                    mLastBO = newArtifactRow;
                }
                // When artifact layered composite business object isn't referenced elsewhere (a QuickView),
                // destroy the redundant BO.
                else if ((!bIsContinueFromPrevious))
                {
                    try
                    {
                        // A row created here that no input managed to fill is removed, since
                        // nothing else refers to it.
                        artifactColl.DeleteRow(newArtifactRow);
                    }
                    catch (Exception e)
                    {
                        Log.LogErr("Exception caught in LayeredComposite.AddObjectToOrder when deleting layered composite artifact business object after all inputs failed to be added: {0}",
                            e.ToString());
                    }
                }

                // The case when at least one layer failed to create.
                err = ConversionErrorType.eConversionPartialFailure;
            }
            else
            {
                // The case where all layers were converted successfully.
                err = ConversionErrorType.eNoError;
                // With no failures the row becomes the cached result for this order.
                mLastBO = newArtifactRow;
            }

            mLastErr = err;
            // Callers get null when nothing was converted, and the artifact row otherwise.
            return mLastBO;
        }

        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            // Clearing these four fields makes the next conversion treat any order as new.
            mLastOrder = null;
            mLastBO = null;
            mLastErr = default(ConversionErrorType);
            mLastInputErrs = null;

            int numInputs = 2;  // This is really incorrect when accounting for the
            // number of layers
            for (int i = 0; i < numInputs; i++)
            {
                IConvertLayeredObject converter = null;
                if (i == 0)
                {
                    converter = this.Background as IConvertLayeredObject;
                }
                else
                {
                    converter = mCompositeEditor;
                }

                if (converter != null)
                {
                    // The background, if it can convert, and the composite editor are each asked
                    // to drop their own cached references, passing the forwarding flag on.
                    converter.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
                }
            }
        }

        public ConversionErrorType LastConversionError
        {
            get
            {
                return mLastErr;
            }
        }
        public ConversionErrorType GetLastConversionErrorForArtifactInput(int index)
        {
            if (index < 0)
            {
                throw
                    new System.ArgumentOutOfRangeException(
                        "index", 
                        "Negative value " + index.ToString() + " passed to LayeredComposite.GetLastConversionErrorForArtifactInput");
            }
            // An index outside the stored array does not throw. It gives the default value if no
            // conversion has run and eNoError otherwise. Only a negative index throws.
            if (mLastInputErrs == null || index >= mLastInputErrs.Length)
            {
                if (mLastErr == default(ConversionErrorType))
                {
                    return default(ConversionErrorType);
                }
                return ConversionErrorType.eNoError;
            }

            return mLastInputErrs[index];
        }

        /// <summary>
        /// Adds the composite (its artifact and layers, see AddObjectToOrder) to the order and makes it an input of <paramref name="product"/>.
        /// </summary>
        public BusinessObjects.IBusinessObj AddProductInputToOrder(
            BusinessObjects.IBusinessObj order,
            BusinessObjects.IBusinessObj product,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            // When the artifact cannot be made, err is left as AddObjectToOrder set it and null is
            // returned.
            BusinessObjects.IBusinessObj artifactBO = AddObjectToOrder(order, product, check, out err);
            if (artifactBO == null)
            {
                return null;
            }

            BusinessObjects.IBusinessObj productInputBO = null;
            try
            {
                BusinessObjects.Inserters.IInsertProductInput inserter = new BusinessObjects.Inserters.ProductInserter();
                // The artifact row becomes an input node of the product, along with
                // MetadataOnImageItems. Any exception is logged and gives a null result.
                productInputBO = (BusinessObjects.IBusinessObj)inserter.AddInputNodeToProduct(order, product, artifactBO, null, MetadataOnImageItems);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in LayeredComposite.AddProductInputToOrder, while calling ProductInserter.AddInputNodeToProduct: {0}", e.ToString());
            }
            // A missing input node is reported as a failure even if the artifact was added.
            if (productInputBO == null)
            {
                err = ConversionErrorType.eExtendedErrorInformation;
            }
            return productInputBO;
        }

        public void RemoveObjectFromOrder()
        {
            // Removing a composite from an order is not supported; calls always throw.
            throw new NotImplementedException("LayeredComposite does not implement IConvertObject.RemoveObjectFromOrder()");
        }

        public void DumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects)
        {
            // There are no separate input caches, so this does the same as DumpCachedBOReferences.
            DumpCachedBOReferences(bForwardCallToUpstreamObjects);
        }

        #endregion // IConvertLayeredObject members

        #region ILoadFromBusinessObject members

        public void LoadFromBusinessObject(
            object orderObj,
            object busObj,
            object parentObj,
            ITrackLoadProgress tracker,
            LoadedData ld)
        {
            // busObj must be an IRow; the cast throws for any other type.
            Velneto.RetailPlatform.BusinessObjects.IRow artifact = (Velneto.RetailPlatform.BusinessObjects.IRow)busObj;

            
            // A ProductInput row only supplies the metadata list; the composite itself is loaded
            // when the artifact row is passed in.
            if (artifact.Name == "ProductInput")
            {
                MetadataOnImageItems = ((IHaveMetadataOnImageChildren)busObj).LoadMetadataOnImageItems();
                
                return;
            }

            // The artifact row must hold a ROX session as a string; otherwise a
            // ROXDataMissingException names the row and its id.
            string roxDef = artifact["roxDef"] as string;

            if (roxDef == null)
            {
                throw new ROXDataMissingException(artifact.Name, (int)artifact.Id);
            }

            // The session is loaded and copied into fresh session data, so that artifact
            // references in it can be resolved.
            ROX.Session session = ROX.SessionLoader.LoadXmlString(roxDef);
            ROX.SessionData sessionData = new ROX.SessionData();
            session.UpdateSessionData(sessionData);
            ROX.Artifact[] artifacts = session.ArtifactDefinitions;

            // Only the first artifact definition is used, resolved through the session data in
            // case it is a reference.
            ROX.Artifact calLayer = artifacts[0].Resolve(sessionData);

            LoadFromROXObject(calLayer, null, sessionData, null);

            // The loaded object is registered under the row's id and name, so other objects being
            // loaded can find it.
            ld.sourceObjs.Add(BOKey.Key((int)artifact.Id, artifact.Name), this);

            if (tracker != null)
            {
                tracker.ObjectLoaded();
            }

        }

        #endregion // ILoadFromBusinessObject members

        #region IConvertToROXObject members
        public ROX.ProductInputImage ConvertToROXProductInputImage(
            ROX.Order order,
            object relatedObj,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.eNoError;

            try
            {
                // A missing cancellation checker is reported as an error instead of throwing.
                if (check == null)
                {
                    Log.LogErr("LayeredComposite.ConvertToROXProductInputImage received null ICheckConversionCancellation checker");
                    err = ConversionErrorType.eExtendedErrorInformation;
                    return null;
                }

                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.eCancel;
                    return null;
                }

                ROX.ProductInputImage productInput = new ROX.ProductInputImage();

                // need object cast here to resolve ConvertToROXProductInputImage to ConvertToROXObject
                productInput.Artifact = (ROX.Artifact)ConvertToROXObject(order, relatedObj, sessionData, check, out err);

                // A cancel and other errors are both logged as warnings and both return null, with
                // err left as the inner call set it.
                if (err == ConversionErrorType.eCancel)
                {
                    Log.LogWarn("LayeredComposite.ConvertToROXProductInputImage is returning null, because the operation was canceled during our call to ConvertToROXObject");
                    return null;
                }

                if (err != ConversionErrorType.eNoError)
                {
                    Log.LogWarn("LayeredComposite.ConvertToROXProductInputImage is returning null, because our call to ConvertToROXObject returned error code {0}",
                            err);
                    return null;
                }

                return productInput;
            }
            catch (Exception e)
            {
                Log.LogErr("Unexpected exception in LayeredComposite.ConvertToROXProductInputImage: {0}", e.ToString());
                err = ConversionErrorType.eExtendedErrorInformation;
            }

            return null;
        }
        public ROX.ProductInput ConvertToROXProductInput(
            ROX.Order order,
            ROX.Product product,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.eNoError;

            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.eCancel;
                    return null;
                }

                // Same as ConvertToROXProductInputImage but builds a ProductInput, passes the
                // product as the related object, and does not check for a null checker.
                ROX.ProductInput productInput = new ROX.ProductInput();

                // need object cast here to resolve ConvertToROXProductInputImage to ConvertToROXObject
                productInput.Artifact = (ROX.Artifact)ConvertToROXObject(order, product, sessionData, check, out err);

                if (err == ConversionErrorType.eCancel)
                {
                    Log.LogWarn("LayeredComposite.ConvertToROXProductInput is returning null, because the operation was canceled during our call to ConvertToROXObject");
                    return null;
                }

                if (err != ConversionErrorType.eNoError)
                {
                    Log.LogWarn("LayeredComposite.ConvertToROXProductInput is returning null, because our call to ConvertToROXObject returned error code {0}",
                            err);
                    return null;
                }

                return productInput;
            }
            catch (Exception e)
            {
                Log.LogErr("Unexpected exception in LayeredComposite.ConvertToROXProductInput: {0}", e.ToString());
                err = ConversionErrorType.eExtendedErrorInformation;
            }

            return null;
        }
        public object ConvertToROXObject(
            ROX.Order order,
            object relatedObj,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            // DoConvertToROXObject runs twice. The first call builds the artifact, adds it to the
            // session and stores its label. The second call finds the label set, so on success the
            // caller gets a new artifact that only references that label.
            object rslt = DoConvertToROXObject(order, relatedObj, sessionData, check, out err );
            if (err != ConversionErrorType.eNoError)
            {
                return rslt;
            }
            // If the first call failed, its result and error are returned without a second call.
            return DoConvertToROXObject(order, relatedObj, sessionData, check, out err);
        }
        public object DoConvertToROXObject(
            ROX.Order order,
            object relatedObj,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            // A ROX.Artifact will be returned, not a ROX.Transform
            err = ConversionErrorType.eNoError;

            try
            {

                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.eCancel;
                    return null;
                }

                // Once this composite has been emitted in the session, only a reference is
                // returned; DumpROXLabels clears the label so the full artifact is built again.
                if (mROXLabel != null)
                {
                    return new ROX.Artifact { Reference = mROXLabel };
                }


                {
                    ROX.LayeredComposite composite = (ROX.LayeredComposite)DoConvertToROXLayeredCompositeObject(order, relatedObj, sessionData, check, out err);
                    if (err != ConversionErrorType.eNoError)
                    {
                        return null;
                    }

                    {
                        ROX.Artifact artifact = new ROX.Artifact();

                        artifact.LayeredComposite = composite;
                        // The label comes from the session's artifact list and is kept in
                        // mROXLabel, so later conversions in the same session refer back to it.
                        mROXLabel = sessionData.Artifacts.GenerateLabel();
                        artifact.Label = mROXLabel;

                        // The artifact is added both to the artifact list and to the session,
                        // which is what SessionSaver.Serialize writes out.
                        sessionData.Artifacts.Add(artifact);

                        sessionData.Session.Add(artifact);

                        return artifact;
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogErr("Unexpected exception in LayeredComposite.ConvertToROXObject: {0}", e.ToString());
                err = ConversionErrorType.eExtendedErrorInformation;
            }

            return null;
        }

        /// <summary>
        /// Do the logic of converting a layered composite object to the ROX
        /// object model. RP's in memory layer object model to that, has to take into 
        /// account that possible only the background and some layers 
        /// exist. For example,
        ///  - background + 3 layered graphics
        /// OR
        ///  - background +  2 layered graphics + layered image
        /// In this case, a ROX 'layer' strucure will be created, with empty fields
        /// where there are layers that don't exist.
        /// </summary>
        /// <param name="order"></param>
        /// <param name="relatedObj"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public object DoConvertToROXLayeredCompositeObject(
            ROX.Order order,
            object relatedObj,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out Velneto.RetailPlatform.ShoppingCart.Conversion.ConversionErrorType err)
        {
            err = ConversionErrorType.eNoError;

            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.eCancel;
                    return null;
                }

                // A composite without a background cannot be converted and fails with eAborting.
                if (mCompositeEditor.Background == null)
                {
                    Log.LogErr("While in LayeredComposite.ConvertToROXObject, the Background is null");
                    err = ConversionErrorType.eAborting;
                    return null;
                }

                IConvertToROXObject ctr = mCompositeEditor.Background as IConvertToROXObject;
                if (ctr == null)
                {
                    Log.LogErr("While in LayeredComposite.ConvertToROXObject, the Background object does not implement IConvertToROXObject");
                    err = ConversionErrorType.eExtendedErrorInformation;
                    return null;
                }

                // The background is converted first and must give a ROX.LayeredBackgroundScene;
                // any error stops the conversion.
                ROX.LayeredBackgroundScene bgScene = (ROX.LayeredBackgroundScene)ctr.ConvertToROXObject(order, null, sessionData, check, out err);
                if (err != ConversionErrorType.eNoError)
                {
                    return null;
                }

                // One slot more than the layer count: slot 0 holds the background and layer i goes
                // in slot i + 1. For example, 3 layers give an array of 4.
                ROX.Layer[] layers = new ROX.Layer[mCompositeEditor.LayeredObjectCount + 1];

                ROX.Layer layerUnion = new ROX.Layer();
                layerUnion.LayeredBackgroundScene = bgScene;

                layers[0] = layerUnion;

                for (int i = 0; i < mCompositeEditor.LayeredObjectCount; i++)
                {
                    ctr = mCompositeEditor.GetLayeredObject(i) as IConvertToROXObject;

                    if (ctr == null)
                    {
                        Log.LogErr("While in LayeredComposite.ConvertToROXObject, the layered object does not implement IConvertToROXObject");
                        err = ConversionErrorType.eExtendedErrorInformation;
                        return null;
                    }

                    layerUnion = new ROX.Layer();
                    // err is set to a failure before the type checks, so a layer that is none of
                    // the four known types leaves it set and the conversion returns null.
                    err = ConversionErrorType.eExtendedErrorInformation;

                    // The Transform union will only ever have one 'Transform' object
                    // in it, since it's a union of other objs
                    if (ctr is LayeredForegroundScene)
                    {
                        layerUnion.LayeredForegroundScene = (ROX.LayeredForegroundScene)ctr.ConvertToROXObject(order, null, sessionData, check, out err);
                    }
                    else if (ctr is LayeredGraphic)
                    {
                        layerUnion.LayeredGraphic = (ROX.LayeredGraphic)ctr.ConvertToROXObject(order, null, sessionData, check, out err);
                    }
                    else if (ctr is LayeredText)
                    {
                        layerUnion.LayeredText = (ROX.LayeredText)ctr.ConvertToROXObject(order, null, sessionData, check, out err);
                    }
                    else if (ctr is LayeredImage)
                    {
                        layerUnion.LayeredImage = (ROX.LayeredImage)ctr.ConvertToROXObject(order, null, sessionData, check, out err);
                    }
                    
                    if (err != ConversionErrorType.eNoError)
                    {
                        return null;
                    }

                    // Each ROX layer fills only the member that matches its object's type.
                    layers[i + 1] = layerUnion;
                }

                // The composite's own edit helpers become the edit set. A failure here also stops
                // the conversion, after the layers have been converted.
                ROX.EditSet editSet = (ROX.EditSet)ConvertEditHelpersToROXObject(order, sessionData, check, out err);
                if (err != ConversionErrorType.eNoError)
                {
                    Log.LogErr("During LayeredComposite.DoConvertToROXObject, the Edit Helpers failed to convert to a ROX object.");
                    return null;
                }

                // The flag travels with the layers and edits so that loading restores whether
                // post-composite edits are applied.
                return new ROX.LayeredComposite
                {
                    Layers = layers,
                    Edits = editSet,
                    ApplyPostCompositeEdits = this.ApplyPostCompositeEdits
                };


            }
            catch (Exception e)
            {
                Log.LogErr("Unexpected exception in LayeredComposite.DoConvertToROXLayeredCompositeObject: {0}", e.ToString());
                err = ConversionErrorType.eExtendedErrorInformation;
            }

            return null;

        }

        public void DumpROXLabels()
        {
            // need to do a DumpROXLabels() on background and each layer object	

            mROXLabel = null;

            // The background's label is cleared too, so the next conversion emits it again instead
            // of a reference.
            if ( mCompositeEditor.Background != null )
            {
                IConvertToROXObject ctr = mCompositeEditor.Background as IConvertToROXObject;
                if ( ctr != null )
                {
                    ctr.DumpROXLabels();
                }
            }

            // Layers that do not implement IConvertToROXObject are skipped.
            for (int i = 0; i < mCompositeEditor.LayeredObjectCount; i++)
            {
                // the cast for a layered object can return null when the interface is not implemented
                IConvertToROXObject ctr = mCompositeEditor.GetLayeredObject(i) as IConvertToROXObject;

                if (ctr != null)
                {
                    ctr.DumpROXLabels();
                }
            }
        }

        public void LoadFromROXObject(ROX.Artifact roxArtifact, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            // The current layers, background and labels are cleared first, so the load replaces
            // the composite rather than merging with it.
            RemoveLayeredObjects();
            Background = null;
            DumpROXLabels();

            
            ROX.LayeredComposite composite = roxArtifact.LayeredComposite;

            if (composite == null)
            {
                throw new ROXFormatException("ROX.Artifact", "ROX.LayeredComposite");
            }


            ROX.Layer[] layers = composite.Layers;

            if (layers == null)
            {
                throw new Exception("LayeredComposite.LoadFromROXObject called with a ROX.LayeredComposite that has no LayeredObjectSet");
            }

            // parse the background first
            ROX.Layer layer = layers[0];

            // Layer 0 must be a background scene; any other content in that slot throws
            // ROXFormatException.
            if (layer.LayeredBackgroundScene != null)
            {
                ILoadFromROXObject<ROX.LayeredBackgroundScene> lb = new LayeredBackgroundScene();

                lb.LoadFromROXObject(layer.LayeredBackgroundScene, order, sessionData, tracker);

                Background = (ILayeredBackground)lb;
            }
            else
            {
                // The background is checked before any layer is loaded, so a bad layer 0 leaves
                // the composite empty.
                throw new ROXFormatException("ROX.Layer", "ROX.LayeredBackgroundScene");
            }

            // go thru the objects list
            for (int i = 1; i < layers.GetLength(0); i++)
            {
                layer = layers[i];

                // Layers are added in array order, which rebuilds the same stacking. A ROX layer
                // with no known member set is skipped.
                if (layer.LayeredForegroundScene != null)
                {
                    ILoadFromROXObject<ROX.LayeredForegroundScene> ls = new LayeredForegroundScene();

                    ls.LoadFromROXObject(layer.LayeredForegroundScene, order, sessionData, tracker);
                    // add the object to the list
                    AddLayeredObject((ILayeredObject)ls);

                }
                else if (layer.LayeredGraphic != null)
                {
                    ILoadFromROXObject<ROX.LayeredGraphic> lg = new LayeredGraphic();

                    lg.LoadFromROXObject(layer.LayeredGraphic, order, sessionData, tracker);
                    // add the object to the list
                    AddLayeredObject((ILayeredObject)lg);
                }
                else if (layer.LayeredText != null)
                {
                    ILoadFromROXObject<ROX.LayeredText> lt = new LayeredText();

                    lt.LoadFromROXObject(layer.LayeredText, order, sessionData, tracker);
                    // add the object to the list
                    AddLayeredObject((ILayeredObject)lt);
                }
                else if (layer.LayeredImage != null)
                {
                    ILoadFromROXObject<ROX.LayeredImage> li = new LayeredImage();

                    li.LoadFromROXObject(layer.LayeredImage, order, sessionData, tracker);
                    // add the object to the list
                    AddLayeredObject((ILayeredObject)li);
                }

            }

            // Moved next lines up to before Load and Apply EditHelpers because relative xforms are set in those methods 
            // with assume layered composite has its composite topology set.
            // Load the composite topology.
            ApplyPostCompositeEdits = roxArtifact.LayeredComposite.ApplyPostCompositeEdits;

            // Load the edit helpers
            BaseImageEditor.LoadROXEditSet(this, roxArtifact.LayeredComposite.Edits, sessionData);

            // Links the ROX artifact back to the object built from it.
            roxArtifact.RetailObject = this;
        }

        #endregion IConvertToROXObject

        #region ISaveToArchiveItem members

        public bool ValidForSaveToArchiveItem
        {
            get
            {
                // A background is the only requirement; layers are optional.
                return Background != null;
            }
        }

        private void SaveToArchiveItemWithoutPersisting(
            Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO,
            IArchiveItemClientData clientData)
        {
            if (!ValidForSaveToArchiveItem)
            {
                throw new InvalidForSaveToArchiveItemException(this.ToString() + " is not valid for performing a SaveToArchiveItem.");
            }

            // Only layers that implement ISaveToArchiveItem write to the item; the background
            // writes nothing here.
            for (int i = 0; i < mCompositeEditor.LayeredObjectCount; i++)
            {
                ISaveToArchiveItem saver = mCompositeEditor.GetLayeredObject(i) as ISaveToArchiveItem;

                if (saver != null)
                {
                    saver.SaveToArchiveItem(archiveItemBO, clientData);
                }

            }            
        }

        public void SaveToArchiveItem(Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO)
        {
            SaveToArchiveItem(archiveItemBO, null);
        }

        public void SaveToArchiveItem(Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO, IArchiveItemClientData clientData)
        {
            // Layers save themselves first; an invalid composite throws before anything is
            // written.
            SaveToArchiveItemWithoutPersisting(archiveItemBO, clientData);

            ConversionErrorType err;
            ROX.SessionData sessionData = ROX.SessionData.Empty; 
            // This uses a fresh session and a checker that never cancels, so any error other than
            // eNoError throws ConversionToROXException and RoxDef is not written.
            DoConvertToROXObject(null, null, sessionData, new NullCheckConversionCancellation(), out err);
            if ( err != ConversionErrorType.eNoError )
            {
                throw new ConversionToROXException( ToString() + "::SaveToArchiveItem, ConvertToROXObject returned the error = " + err);
            }

            // The RoxDef holds the whole session, with the composite as its first artifact
            // definition, which the load path reads back.
            archiveItemBO["RoxDef"] = ROX.SessionSaver.Serialize(sessionData.Session);
            // Labels are cleared so that a later conversion into another session builds the full
            // artifact instead of a reference.
            DumpROXLabels();
        }
        public void SaveToArchiveItemBoost(Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO)
        {
            SaveToArchiveItemBoost( archiveItemBO, null );
        }

        public void SaveToArchiveItemBoost(Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO, IArchiveItemClientData clientData)
        {
            SaveToArchiveItemWithoutPersisting(archiveItemBO, clientData );

            // The boost path saves the binary serialized object in Persist instead of a ROX
            // definition; an empty or null result leaves Persist unchanged.
            byte[] latestObject = new Serializer(Log).Serialize(this);

            if (latestObject != null && latestObject.Length > 0)
            {
                archiveItemBO["Persist"] = latestObject;
            }
        }

        private void LoadFromArchiveItemWithoutDepersisting(
            Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO)
        {
            // Tell sub layers to Load from archive item BO
            for (int i = 0; i < mCompositeEditor.LayeredObjectCount; i++)
            {
                // Every layer that implements ISaveToArchiveItem reads its own data from the same
                // archive item.
                ILayeredObject layeredObject = mCompositeEditor.GetLayeredObject(i);

                if (layeredObject is ISaveToArchiveItem)
                {

                    ((ISaveToArchiveItem)layeredObject).LoadFromArchiveItem(archiveItemBO);
                }
            }        
        }

        /// <summary>
        /// Accepts simple archiveItemBO with only this layered composite in it.
        /// </summary>
        /// <param name="archiveItemBO"></param>
        public void LoadFromArchiveItem(Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO)
        {
            LoadFromArchiveItem(archiveItemBO, false);
        }

        /// <summary>
        /// Accepts simple archiveItemBO with only this layered composite in it.
        /// </summary>
        /// <param name="archiveItemBO"></param>
        public void LoadFromArchiveItemBoost(Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO)
        {
            LoadFromArchiveItem(archiveItemBO, true);
        }

        /// <summary>
        /// Accepts simple archiveItemBO with only this layered composite in it.
        /// </summary>
        /// <param name="archiveItemBO"></param>
        private void LoadFromArchiveItem(Velneto.RetailPlatform.BusinessObjects.IRow archiveItemBO, bool boost)
        {
            object roxObject = null;

            // The preferred column depends on the mode: Persist for boost and RoxDef otherwise.
            // The other column is read when the preferred one is empty.
            if (boost)
            {
                roxObject = archiveItemBO["Persist"];
            }
            else
            {
                roxObject = archiveItemBO["RoxDef"];
            }

            if (roxObject == null)
            {
                if ( boost )
                {
                    roxObject = archiveItemBO["RoxDef"];
                }
                else
                {
                    roxObject = archiveItemBO["Persist"];
                }
            }

            // Throws only when both columns are empty.
            if (roxObject == null)
            {
                throw new ROXDataMissingException("ArchiveItem", (int)archiveItemBO.Id);
            }

            if (roxObject is byte[])
            {
                // Byte array indicates persist count attribute was non-zero
                byte[] latestObject = (byte[])roxObject;
                LayeredComposite loadedLC = null;
                try
                {
                    // A failed deserialization is swallowed here and handled below by falling back
                    // to RoxDef.
                    loadedLC = new Serializer(Log).Deserialize(latestObject) as LayeredComposite;
                }
                catch (Exception)
                {
                }

                if (loadedLC != null)
                {
                    // Only the editor, the post-composite flag and the base members are taken from
                    // the loaded copy; fields that are not serialized stay as they are.
                    mCompositeEditor = loadedLC.mCompositeEditor;
                    mApplyPostCompositeEdits = loadedLC.mApplyPostCompositeEdits;
                    LoadFromArchiveItemBaseMembers(loadedLC);
                }
                else
                {
                    // If RoxDef is also missing, neither load branch runs and only the per-layer
                    // load below follows.
                    roxObject = archiveItemBO["RoxDef"];
                }
            }

            // Skipped after a successful binary load, because roxObject is then still the byte
            // array.
            if (roxObject is String)
            {
                // String indicates persist count attribute was 0

                // Reads away Layer Composite
                string roxDef = (string) roxObject;

                ROX.Session session = ROX.SessionLoader.LoadXmlString(roxDef);
                ROX.SessionData sessionData = new ROX.SessionData();
                session.UpdateSessionData(sessionData);
                ROX.Artifact[] artifacts = session.ArtifactDefinitions;

                // A session with no artifact definitions cannot hold a composite and throws.
                if (artifacts.Length == 0)
                {
                    throw new ROXFormatException("ROX.Artifact", "ROX.LayeredComposite");
                }
                // Loads the first artifact with an empty order and no progress tracker.
                LoadFromROXObject(artifacts[0], new ROX.Order(), sessionData, null );

            }

            // Tell sub layers to Load from archive item BO
            LoadFromArchiveItemWithoutDepersisting(archiveItemBO);
        }

        #endregion // ISaveToArchiveItem members

        public List<KeyValuePair<string, object>> MetadataOnImageItems { get; private set; }

        #region BaseImageEditor Members

        protected override LoggingHelper Log
        {
            get
            {
                // Created on first use, because a deserialized composite has no logger.
                if (mEventLogger == null)
                {
                    mEventLogger = new LoggingHelper("LayeredComposite");
                }
                return mEventLogger;
            }
        }

        protected override bool IsImageEdits
        {
            get
            {
                // Both flags are fixed to true for this editor.
                return true;
            }
        }

        protected override bool IsProductEdits
        {
            get
            {
                return true;
            }
        }

        #endregion // eof BaseImageEditor Members

        /// <summary>
        /// This function was extrapolated from CreativeAlbum.Load( Order order, BusinessObjects.IRow busObj, LoadedData ld)
        /// </summary>
        /// <returns/>
        public static object Load(
            object orderObj,
            object busObj,
            ITrackLoadProgress tracker,
            LoadedData ld)
        {
            // busobj is a layeredcomposite
            string name = ((IBusinessObj)busObj).Name;
            if (name == null || name.Length == 0)
            {
                throw new Exception("Name function called against business object passed to LayeredComposite.Load returned null or empty string");
            }

            // The business object's name selects a type name from configuration. With no entry, a
            // LayeredComposite is used.
            string typeName = Config.Cfg.GetString(@"ShoppingCartConversion\LoadTypes", name, null);
            ILoadFromBusinessObject lfbo = null;
            if (typeName == null || typeName.Length == 0)
            {
                lfbo = new LayeredComposite();
            }
            else
            {
                // Type.GetType needs a name it can resolve from here. A failed lookup or creation
                // throws and names both the type and the business object name.
                Type type = Type.GetType(typeName);
                if (type == null)
                {
                    throw new Exception("While in LayeredComposite.Load, System.Type.GetType(\"" + typeName + "\") returned null (bus. obj. factory ID = \"" + name + "\")");
                }

                object o = Activator.CreateInstance(type);
                if (o == null)
                {
                    throw new Exception("While in LayeredComposite.Load, System.Activator.CreateInstance failed for \"" + typeName + "\" (bus. obj. factory ID = \"" + name + "\")");
                }

                lfbo = (ILoadFromBusinessObject)o;
            }

            // The created object loads itself from the business object with no parent object.
            lfbo.LoadFromBusinessObject(orderObj, busObj, null, tracker, ld);
            return lfbo;
        }

        #region IGetChainForFulfillment Members

        public virtual Transforms.ITransform GetChainForFulfillment(string colorSpace)
        {
            // The fulfillment chain is the full composite plus post-composite edits at full
            // resolution, with no exclusions and without saving the transform list.
            return FrameworkGetChain(colorSpace, ImageSize.Full, null, true, false, true, null );
        }

        #endregion

        #region Private methods

		/// <summary>
		/// Connects each layerd object together to form the chain. Also, sets the first layered
        /// object's source to the background object.
		/// </summary>
        private void SetLayeredObjectSources(
            int indexStart,
            int endIndex )
        {
            try
            {
                // Covers indexStart up to but not including endIndex, limited to the layer count.
                // For example, (0, 3) with two layers links layer 0 to the background and layer 1
                // to layer 0.
                for (int i = indexStart; i < endIndex && i < mCompositeEditor.LayeredObjectCount; i++)
                {
                    if (i == 0)
                    {
                        // Start of the chain, set the source to be the background object
                        ILayeredObject layeredObject = mCompositeEditor.GetLayeredObject(i);

                        // Layer 0 reads from the background.
                        layeredObject.Source = mCompositeEditor.Background;
                    }
                    else
                    {
                        // set the source to be the previous layer
                        ILayeredObject prevObject = mCompositeEditor.GetLayeredObject(i - 1);

                        ILayeredObject nextObject = mCompositeEditor.GetLayeredObject(i);

                        // Each later layer reads from the layer below it, which gives background
                        // to layer 0 to layer 1 and so on.
                        nextObject.Source = prevObject;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops the linking where it happened, and the error is only logged.
                Log.LogErr("SetLayeredObjectSources - Exception {0}", e.Message);
            }
        }

        /// <summary>
        /// Encapsuling code of for the composite editor to return a composite chain.  When FrameworkGetChain
        /// is being called, mCompositeEditor will alreayd have a transform chain but FrameworkGetChain is more
        /// aggressive about checking for an edit chain from the parent object.  (mTransformChain)
        /// </summary>
        /// <returns>Transform chain representing the composite work.  Caller classes should not to hold to
        /// reference to this object.  Its useful life is only guarenteed for the current usage.</returns>
        private Velneto.RetailPlatform.Imaging.Transforms.ITransform GetCompositeChain(string colorSpace, ImageSize res, string editExclusions)
        {
            // The editor builds the chain. Per the summary above, the caller should not keep it
            // beyond the current use.
            return mCompositeEditor.GetChain(colorSpace, res, editExclusions);
        }

        /// <summary>
        /// Walks the edit helpers for edits which are not contained in the mCompositeEditor object.
        /// These edits are "post"-composite edits like restore and tone correction.
        /// </summary>
        /// <param name="colorSpace"></param>
        /// <param name="res"></param>
        /// <param name="editExclusions"></param>
        /// <param name="chainEditsHead"></param>
        /// <param name="chainEditsTail"></param>
        private void GetPostCompositeEditsChain(string colorSpace, ImageSize res, string editExclusions, bool bSaveTransformList, bool bForFulfillment, out Velneto.RetailPlatform.Imaging.Transforms.ITransform chainEditsHead, out Velneto.RetailPlatform.Imaging.Transforms.ITransform chainEditsTail)
        {
            chainEditsHead = null;
            chainEditsTail = null;

            Transforms.TransformList transformList = null;
            try
            {
                // The list is marked for fulfillment so helpers can choose their transforms to
                // match.
                transformList = new Transforms.TransformList();
                transformList.IsForFulfillment = bForFulfillment;

                // Only in-chain helpers identify transforms; with none, both outputs stay null.
                DoIdentifyTransforms(transformList, res, editExclusions);

                if (transformList.Count == 0)
                {
                    return;
                }

                // The chain is built from the list, with colorSpace and sRGB 8 as the two color
                // spaces passed to MakeChain, and the tail is returned.
                chainEditsTail = transformList.MakeChain( colorSpace, ColorSpaceNames.Srgb8 );

                // The head is found by walking sources back from the tail, and it is where
                // FrameworkGetChain attaches the composite.
                chainEditsHead = GetHeadOfChain( chainEditsTail );

                // Initialization runs after the chain exists, so helpers set parameters on
                // transforms that are already built.
                DoInitTransforms(transformList, res, editExclusions);

                if (bSaveTransformList)
                {
                    if (mTransformList != null)
                    {
                        mTransformList.Dispose();
                    }
                    
                    // Ownership passes to mTransformList and the local is set to null, so the
                    // finally block does not dispose the saved list. The previous list is disposed
                    // first.
                    mTransformList = transformList;
                    transformList = null;
                }
            }
            finally
            {
                // clean up if there was a problem that caused execution to skip
                // the above "transfer of ownership" code
                if ( transformList != null )
                {
                    // Disposes the list when it was not kept, including after an exception.
                    transformList.Dispose();
                    transformList = null;
                }
            }


        }
        
        /// <summary>
        /// Walks from the given tail up to the head of the chain
        /// </summary>
        /// <param name="tail"></param>
        /// <returns></returns>
        private Velneto.RetailPlatform.Imaging.Transforms.ITransform GetHeadOfChain(Velneto.RetailPlatform.Imaging.Transforms.ITransform tail)
        {
            if (tail == null)
                return null;

            Velneto.RetailPlatform.Imaging.Transforms.ITransform prevSource = null;
            Velneto.RetailPlatform.Imaging.Transforms.ITransform source = null;
            try
            {
                // walk up the chain through the source connections
                source = tail;
                // An extra reference is taken on the tail, so the loop can release each node as it
                // moves past it without dropping the caller's reference.
                source.AddRef();

                while (true)
                {
                    // Example: for A feeding B feeding C, starting at C the loop gets B, releases
                    // C, gets A, releases B, and stops when A has no source, returning A.
                    prevSource = source.GetSource();

                    // stop at the head
                    if (prevSource == null)
                        break;

                    // Exactly one reference, on the current node, is held at a time.
                    source.Release();
                    source = prevSource;
                    prevSource = null;
                }
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in ProductInfo.GetHeadOfChain: " + e.ToString());
                if (source != null)
                    source.Release();
            }
            finally
            {
                if (prevSource != null)
                    prevSource.Release();
            }

            // The head comes back with a reference that the caller must Release.
            return source;

        }

        private void DoIdentifyTransforms(Velneto.RetailPlatform.Imaging.Transforms.ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            // When thumbnails are not allowed, the request is raised to FullMedium;
            // DoInitTransforms does the same, so both passes agree.
            if (sourceRes == ImageSize.Thumbnail && DoNotAllowThumbnailRes)
                sourceRes = ImageSize.FullMedium;

            // Helpers are visited in the order they are stored; helpers taken out of the chain by
            // RemoveEdit are skipped.
            foreach (IImageEditHelper helper in Helpers.Values)
            {
                // don't use helpers that aren't in the chain
                if (helper.InChain)
                    helper.IdentifyTransforms(xformList, sourceRes, editExclusions);
            }
        }
        
        private void DoInitTransforms(Velneto.RetailPlatform.Imaging.Transforms.ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            if (sourceRes == ImageSize.Thumbnail && DoNotAllowThumbnailRes)
                sourceRes = ImageSize.FullMedium;


            // this really isn't necessary since helpers will have ordinal values set.  I'll leave it for now, though
            // since there no reason for us to insist upon the sorted list being sorted upon our disagreement
            // with its behavior.
            ArrayList imageEditHelpers = new ArrayList(Helpers.Count);
            // The helpers are copied into a list so they can be sorted with this object as the
            // comparer, without changing Helpers.
            foreach (object o in Helpers.Values)
            {
                imageEditHelpers.Add(o);
            }

            // Sorting with this object as the comparer sets the order in which helpers initialize
            // their transforms.
            imageEditHelpers.Sort(this);

            foreach (IImageEditHelper helper in imageEditHelpers)
            {
                // don't use helpers that aren't in the chain
                if (helper.InChain)
                    helper.InitTransforms(xformList, sourceRes, editExclusions);
            }
        }

        private void ClearPostCompositeEditsCache()
        {
            // Releasing the cached chain makes FrameworkGetChain build a new one on its next call.
            if (mTransformChain != null)
			{
				mTransformChain.Release();
				mTransformChain = null;
			}

            // The saved transform list belongs to the old chain, so it is disposed along with it.
            if (mTransformList != null)
			{
				mTransformList.Dispose();
				mTransformList = null;
			}
        }

        // returns the ProductIdentifier from the CreativeAlbum, if that data is there
        string CreativeIdentifier
        {
            get
            {
                try
                {
                    // The identifier is read only from the creative compose edit; any missing
                    // piece along the way gives null.
                    object compose = GetEdit(EditNames.CreativeComposeName);

                    if (compose == null)
                        return null;

                    IImageEditHelper helper = compose as IImageEditHelper;

                    if (helper == null)
                        return null;

                    // A compose edit that has been taken out of the chain does not count.
                    if (!helper.InChain)
                        return null;

                    IEditFormHelper editForm = compose as IEditFormHelper;

                    if (editForm == null)
                        return null;

                    string id = editForm.ReadNamedStringParameter("ProductIdentifier");

                    // An empty string is turned into null, so callers only need to check for null.
                    if (id != null && id.Length == 0)
                        id = null;

                    return id;
                }
                catch (Exception bigE)
                {
                    Log.LogErr("Exception caught in LayeredComposite.CreativeIdentifier: {0}", bigE.ToString());
                }

                return null;
            }
        }


        public object GetAttribute(string keyname)
        {
            // Attributes are described in configuration under the ProductInputImage key; a name
            // with no configuration entry gives null.
            string key = @"\ProductInputImage\" + keyname;

            if (!Cfg.KeyExists(key))
                return null;

            try
            {

                // Only attributes configured with "direct" access are answered from this object;
                // the comparison ignores case.
                if (String.Compare(Cfg.GetString(key, "Access"), "direct", true) == 0)
                {
                    if (String.Compare("Width", keyname, true) == 0)
                        return ProductInputWidth;

                    else if (String.Compare("Height", keyname, true) == 0)
                        return ProductInputHeight;

                    else if (String.Compare("ROIWidth", keyname, true) == 0)
                        return RegionOfInterest.Width;

                    else if (String.Compare("ROIHeight", keyname, true) == 0)
                        return RegionOfInterest.Height;

                    else if (String.Compare("MaxHorizontalResolution", keyname, true) == 0)
                    {
                        // Without a background, the maximum resolutions fall through to the final
                        // null.
                        if (Background != null)
                            return Width;
                    }
                    else if (String.Compare("MaxVerticalResolution", keyname, true) == 0)
                    {
                        if (Background != null)
                            return Height;
                    }

                    else if (String.Compare("OriginalFileName", keyname, true) == 0)
                    {
                        // A composite has no original file, so this is an empty string rather than
                        // null.
                        return "";
                    }
                }
            }
            catch (Exception)
            {
            }

            // Unknown names, other access types and any exception give null.
            return null;
        }

        protected string mMyUniqueID = null;
        public string UniqueID
        {
            get
            {
                // Built once and then kept, so the ID stays the same for the life of the object.
                if (mMyUniqueID == null)
                {
                    // Format D7 pads the counter to seven digits, and the GUID in N format is 32
                    // hex digits with no hyphens. For example, counter 42 gives
                    // "LayeredComposite_0000042_" followed by those 32 digits.
                    mMyUniqueID = new StringBuilder(64).Append("LayeredComposite_")
                                                          .Append(Interlocked.Increment(ref mNextUniqueIntForID).ToString("D7"))
                                                          .Append("_")
                                                          .Append(Guid.NewGuid().ToString("N"))
                                                          .ToString();

                }
                return mMyUniqueID;
            }
        }

        #region IProductCompoundInput Members
        // a composite is an image input of a product (it converts to a ProductCompoundInput holding its artifact)
        private ITextBoxCollection mTextBoxes;

        /// <summary>
        /// The composite serves as its own image input.
        /// </summary>
        public IProductInputImage ProductInputImage { get { return this; } }

        public ITextBoxCollection TextBoxes
        {
            get
            {
                // Created on first use, so it is never null.
                if (mTextBoxes == null)
                {
                    mTextBoxes = new TextBoxCollection();
                }
                return mTextBoxes;
            }
        }

        public IEnumerable<ITextBoxLayoutInfo> TextBoxLayoutInfos
        {
            get { return TextBoxes.TextBoxLayoutInfos; }
        }

        public IImageAnalysis ImageAnalysis { get; set; }

        /// <summary>
        /// The composite always reports itself as an image input.
        /// </summary>
        public LayoutInputType InputType
        {
            get { return LayoutInputType.ImageInput; }
        }

        public int? Emphasis { get; set; }

        public double? Priority { get; set; }
        #endregion

        /// <summary>
        /// Works like ConvertToROXProductInput, but wraps the converted artifact
        /// in a ProductCompoundInput.
        /// </summary>
        /// <param name="order"></param>
        /// <param name="relatedObj"></param>
        /// <param name="sessionData"></param>
        /// <param name="check"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public ROX.ProductCompoundInput ConvertToROXProductCompoundInput(
            ROX.Order order,
            object relatedObj,
            ROX.SessionData sessionData,
            ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.eNoError;

            try
            {
                // Checks for a null checker like ConvertToROXProductInputImage, then puts the
                // artifact inside a ProductInputImage inside the compound input.
                if (check == null)
                {
                    Log.LogErr("LayeredComposite.ConvertToROXProductCompoundInput received null ICheckConversionCancellation checker");
                    err = ConversionErrorType.eExtendedErrorInformation;
                    return null;
                }

                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.eCancel;
                    return null;
                }

                ROX.ProductCompoundInput productInput = new ROX.ProductCompoundInput();
                productInput.ProductInputImage = new ROX.ProductInputImage();

                // On success this is the artifact returned by ConvertToROXObject; a cancel or
                // error below returns null instead of a partly filled input.
                productInput.ProductInputImage.Artifact = (ROX.Artifact)ConvertToROXObject(order, relatedObj, sessionData, check, out err);

                if (err == ConversionErrorType.eCancel)
                {
                    Log.LogWarn("LayeredComposite.ConvertToROXProductCompoundInput is returning null, because the operation was canceled during our call to ConvertToROXObject");
                    return null;
                }

                if (err != ConversionErrorType.eNoError)
                {
                    Log.LogWarn("LayeredComposite.ConvertToROXProductCompoundInput is returning null, because our call to ConvertToROXObject returned error code {0}",
                            err);
                    return null;
                }

                return productInput;
            }
            catch (Exception e)
            {
                Log.LogErr("Unexpected exception in LayeredComposite.ConvertToROXProductCompoundInput: {0}", e.ToString());
                err = ConversionErrorType.eExtendedErrorInformation;
            }

            return null;
        }

        public List<IDisposable> DisposableSources
        {
            get
            {
                // A new list is built on each read.
                List<IDisposable> disposableSources = new List<IDisposable>();

                for (int ind = 0; ind < this.LayeredObjectCount; ++ind)
                {
                    ILayeredObject lo = this.GetLayeredObject(ind);

                    // Only LayeredImage layers add sources; other layer types are ignored.
                    if (lo is LayeredImage)
                    {
                        LayeredImage li = (LayeredImage)lo;
                        // The input image is added when it is itself disposable, and then its
                        // chain of suppliers is searched.
                        if ( li.InputImage is IDisposable )
                        {
                            disposableSources.Add( ( IDisposable ) li.InputImage );
                        }

                        // The search starts at the input image's supplier. When the input image is
                        // not an IImageDataSupplier, the cast gives null and nothing more is
                        // added.
                        FindDisposableSources( ( ( LayeredImage ) lo ).InputImage as IImageDataSupplier, disposableSources );
                    }
                }

                return disposableSources;
            }
        }

        private void FindDisposableSources( IImageDataSupplier imageDataSupplier, List<IDisposable> disposableSources )
        {
            // The recursion ends at the first null supplier.
            if ( imageDataSupplier == null )
            {
                return;
            }

            // Each disposable supplier is added in chain order, from nearest to farthest.
            if ( imageDataSupplier.Supplier is IDisposable )
            {
                disposableSources.Add( ( IDisposable ) imageDataSupplier.Supplier );
            }

            // Moves to the next supplier down the chain until one is null.
            FindDisposableSources( imageDataSupplier.Supplier, disposableSources );
        }
        #endregion
    }
}
