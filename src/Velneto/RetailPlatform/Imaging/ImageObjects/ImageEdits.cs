/*
 * Ties one image source to an ordered set of edit helpers and turns them into transform chains,
 * business objects and saved forms. A chain request first asks the source for its transforms, then
 * the helpers for theirs. At screen resolution the lower-precedence part of the chain can instead
 * come from a rendered in-memory cache, which adding, removing or committing an edit at or below
 * the cached precedence releases. The on-ramp helper and the configured default edits are set up
 * lazily on first use. Conversion results are cached per order and reused on repeat calls. For the
 * object store, OnSaving must be followed by OnSaved, and OnLoaded runs after loading.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using IMXNOPOPERATIONCTRLLib;
using IMXMEMORYSOURCECTRLLib;
using IMXMEMORYSINKCTRLLib;
using IMXDIWUSERIMAGEAGGLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXCOMFILESINKCTRLLib;
using IMXIMAGECHAINHOLDERLib;
using IMXCROPOPERATIONCTRLLib;
using IMXRESAMPLEOPERATIONCTRLLib;
using IMXRESSELECTOPERATIONCTRLLib;
using StoryDocComLib;
using EPXCROPCALCULATORLib;
using IMXPNGIMAGESINKCTRLLib;
using IMXCKEYTAGIMAGESOURCECTRLLib;
using IMXCKEYCHROMACUTOPERATIONCTRLLib;
using IMXCKEYANALYSISOPERATIONCTRLLib;
using IMXCKEYCHROMAEDITOPERATIONCTRLLib;
using FileReaderLib;
using IMXRAWIMAGESOURCECTRLLib;
using IMXPNGIMAGESOURCECTRLLib;
using IMXREORIENTOPERATIONCTRLLib;
using IMXFILESOURCECTRLLib;
using IMXDISPLAYABLEIMAGECTRLLib;
using IMXDIWBGSCENECOMPOSEAGGLib;
using IMXDIWTEXTRENDERCOMPOSEAGGLib;
using IMXDIWFGSCENECOMPOSEAGGLib;
using IMXDIWGRAPHICCOMPOSEAGGLib;
using IMXDIWCREATIVETEXTCOMPOSEAGGLib;
using IMXVIDEOFRAMESOURCECTRLLib;
using IMXLUTOPERATIONCTRLLib;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.BusinessObjects.Inserters;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// This object supplies edits for digital photo output.
	/// </summary>
	[global::System.Serializable]
	public class ImageEdits : BaseImageEditor, IImageEdits, ILoadFromROXObject<ROX.ImageEdits>, ICacheScreenResImageData, IConvertObject, IConvertToCustomerProject, IConvertToROXObject,
        IImageDataSupplier, IInitTransforms, IInitTransforms2, ILoadFromBusinessObject, IRenderable, IGetChains, ISaveToArchiveItem, ISuppressOnRampEdits, IImageSource3, ISupplyMaskEditor, IPersistentObject,
		IPrepareForConversion, IPrepareForPreview
    {
        #region non-serialiazed member data; not saved when ImageEdits objects are serialized
        /// <summary>
        /// Binary serialization skips this field and does not run its initializer, so a
        /// deserialized object starts with Dirty false; only a newly constructed one starts dirty.
        /// </summary>
        [NonSerialized]
        private bool mDirty = true;
        #endregion

        /// <summary>
        /// Set from the static counter at construction and again in OnLoaded; only GetSummary
        /// prints it.
        /// </summary>
        private int mImageEditsID;
        /// <summary>
        /// The edited image; chain building, on-ramp setup and conversion all go through it. It is
        /// null between OnSaving and OnSaved, and after the parameterless constructor until a load
        /// or SetSource supplies one.
        /// </summary>
        private ImageSource mImageSource;

        /// <summary>
        /// While false, Helpers, GetEdit, GetEditNames, BeginEditImpl and the slave edit path call
        /// SetupOnRampEdits first. LoadFromBusinessObject sets it to true directly;
        /// LoadFromROXObject resets it to false.
        /// </summary>
        private bool mOnRampEditsSet;
        /// <summary>
        /// When true, the on-ramp edit's name is appended to the edit exclusions of every chain
        /// built here (see UpdateEditExclusionsForOnRampSuppression).
        /// </summary>
        private bool mSuppressOnRamp;
        /// <summary>
        /// Key in the helper list of the edit helper the source supplied, or null when the source
        /// supplied none.
        /// </summary>
        private string mOnRampEditsName;

        /// <summary>
        /// True between BeginSlaveEdit and EndSlaveEdit; BeginEditImpl refuses to start while it is
        /// set.
        /// </summary>
        [NonSerialized]
		private bool mInSlaveEdit;
        /// <summary>
        /// The object that opened the slave edit; only another call passing the same reference may
        /// join the running slave edit.
        /// </summary>
        [NonSerialized]
		private object mOwnerProductEdits;
        /// <summary>
        /// Created on first use by Log, so a deserialized object gets a new logger.
        /// </summary>
        [NonSerialized]
		private LoggingHelper m_EventLogger;
        /// <summary>
        /// Order of the last conversion call. Together with mBO and mLastErr it forms a repeat-call
        /// cache: a second call for the same order returns the stored result without converting
        /// again.
        /// </summary>
        [NonSerialized]
		private IBusinessObj mLastOrder;
        /// <summary>
        /// Business object made for mLastOrder, returned unchanged on repeat AddObjectToOrder
        /// calls.
        /// </summary>
        [NonSerialized]
		private IBusinessObj mBO;
        /// <summary>
        /// Outcome of the last conversion for mLastOrder; Unknown means no outcome is recorded yet.
        /// </summary>
        [NonSerialized]
		private ConversionErrorType mLastErr;
        /// <summary>
        /// Memory source transform holding the screen-resolution rendering of the source plus every
        /// in-chain edit up to mCachePrecedence; null when no cache exists.
        /// </summary>
        [NonSerialized]
        private ITransform mScreenResCache;
        /// <summary>
        /// Highest MaxPrecedence among the helpers rendered into the cache, or 0 when there is no
        /// cache; helpers above it are applied after the cache.
        /// </summary>
        [NonSerialized]
        private int mCachePrecedence;

        /// <summary>
        /// Shared by all instances; Interlocked.Increment gives concurrent constructors distinct
        /// ids, the first being 1.
        /// </summary>
        private static int mLastImageEditsID;

        #region IConvertToCustomerProject Members

        /// <summary>
        /// Delegates to the source and registers the returned SDK object in the context under this
        /// ImageEdits, so later lookups for this object find the source's object; the edit helpers
        /// take no part here.
        /// </summary>
        public StoryDocComLib.ISdkObject AddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context)
        {
            IConvertToCustomerProject source = this.mImageSource as IConvertToCustomerProject;

            // A source that does not implement the interface is logged and raised as an error
            // before anything is added.
            if (null == source)
                Log.LogErrAndThrow(new Exception("While in ImageEdits.AddToCustomerProject, mImageSource does not implement IConvertToCustomerProject"));

            try
            {
                StoryDocComLib.ISdkObject retval =
                    source.AddObjectToCustomerProject(segment, context);
                if (null == retval)
                    throw new Exception(String.Format("Source's AddObjectToCustomerProject returned null"));
                // Registered only after a non-null result, so the context never maps this object
                // to null.
                context.AddSdkObjectForObj(this, retval);
                return retval;
            }
            catch (Exception e)
            {
                Log.LogErrAndThrow(e, "Exception caught in ImageEdits.AddToCustomerProject.");
            }

            // Reached only if LogErrAndThrow returns instead of throwing.
            return null;
        }

        #endregion

        #region IPrepareForPreview Members

        /// <summary>
        /// Preview preparation belongs entirely to the source; without the interface (or without a
        /// source) there is nothing to prepare and null is returned.
        /// </summary>
        public string PrepareForPreview()
        {
            IPrepareForPreview source = Source as IPrepareForPreview;
            
            if(null != source )
                return source.PrepareForPreview();

            return null;
        }

        /// <summary>
        /// Counterpart of PrepareForPreview, forwarded to the same source under the same condition.
        /// </summary>
        public void CleanupFromPreview()
        {
            IPrepareForPreview source = Source as IPrepareForPreview;

            if (null != source)
                source.CleanupFromPreview( );
        }

        #endregion

        #region ImageEdits constructors

		/// <summary>
		/// Constructor for specifying ImageSource.
		/// </summary>
		/// <param name="imageSource">The specific image source.</param>
		public ImageEdits(ImageSource imageSource)
		{
			// Each instance takes the next counter value, so ids stay unique even across threads.
			mImageEditsID = Interlocked.Increment(ref mLastImageEditsID);
			mImageSource = imageSource;
		}

		/// <summary>
		/// Constructor for no ImageSource.
		/// </summary>
		public ImageEdits( )
		{
			mImageEditsID = Interlocked.Increment(ref mLastImageEditsID);
			// Without a source, SetupOnRampEdits and chain building throw until SetSource or a
			// load supplies one.
			mImageSource = null;
		}
        #endregion

        #region frequently used ImageEdits values

        /// <summary>
        /// Screen-resolution sizes shared by all instances; MakeScreenResCache reads each from
        /// configuration the first time it finds it still 0 (defaults 600, 400, 200 and 800).
        /// </summary>
        private static int mTargetScreenResSize;
        private static int mMinScreenResSize;
        private static int mShortDimMinSize;
        private static int mMaxScreenResSize;
        /// <summary>
        /// Numbers each cache render so the optional chain dump files of different renders get
        /// different names.
        /// </summary>
        private static int mScreenResCacheRenderNumber;

        #endregion

        /// <summary>
        /// Factory for loading from a saved order: the business object's name selects, through the
        /// ShoppingCartConversion\LoadTypes configuration key, the type to create, and ImageEdits
        /// is used when no entry exists. The chosen type needs a public parameterless constructor
        /// and must implement ILoadFromBusinessObject, or the cast at the end throws.
        /// </summary>
        public static Object Load(Object orderObj, Object busObj, ImageSource src, ITrackLoadProgress tracker, LoadedData ld)
        {
			string busObjName = ((IBusinessObj)busObj).Name;

			if (null == busObjName || 0 == busObjName.Length)
				{
				throw (new Exception("Name function called against business object passed to ImageEdits.Load returned null or empty string"));
				}

            ILoadFromBusinessObject newLoadObj = null;

			// An empty or missing entry falls back to a plain ImageEdits below.
			string pickLoadObjectTypeBasedOnBOName = Velneto.RetailPlatform.Config.Cfg.GetString("ShoppingCartConversion\\LoadTypes", busObjName, null);

			if (null == pickLoadObjectTypeBasedOnBOName || 0 == pickLoadObjectTypeBasedOnBOName.Length)
			{
				newLoadObj = new ImageEdits();
			}
			else
			{
				// Type.GetType returns null for a name it cannot resolve, which is turned into an
				// error naming both the type and the business object.
				Type loadObjType = Type.GetType(pickLoadObjectTypeBasedOnBOName);

				if (null == loadObjType)
				{
					throw (new Exception("While in ImageEdits.Load, System.Type.GetType(\"" + pickLoadObjectTypeBasedOnBOName + "\") returned null (bus. obj. factory ID = \"" + busObjName + "\")"));
				}

				Object newObj = Activator.CreateInstance(loadObjType);
				if (null == newObj)
				{
					throw (new Exception("While in ImageEdits.Load, System.Activator.CreateInstance failed for \"" + pickLoadObjectTypeBasedOnBOName + "\" (bus. obj. factory ID = \"" + busObjName + "\")"));
				}

				newLoadObj = (ILoadFromBusinessObject)newObj;
			}
   
            // The new object fills itself from the business object; src becomes its image source.
            newLoadObj.LoadFromBusinessObject(orderObj, busObj, src, tracker, ld);

            return newLoadObj;
        }
        #region IConvertObject Methods
        /// <summary>
        /// Returns null on every path; the outcome is reported only through err and remembered in
        /// mLastErr. Example: the first call with order A stores A and starts from OtherError; a
        /// source without IPrepareForConversion needs no work and ends with OK. A second call with
        /// A returns that stored error without touching the source.
        /// </summary>
        public IBusinessObj PrepareForConversion(IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            //  check for conversion cancellation
            if (check.ConversionCancelled)
            {
                // Only an Unknown state is replaced, so an error already recorded for an earlier
                // call survives a cancellation.
                if (ConversionErrorType.Unknown == mLastErr)
                {
                    mLastErr = ConversionErrorType.ConversionCancelled;
                }
                err = ConversionErrorType.ConversionCancelled;
                return null;
            }

            //	check for repeat call
            if (null != mLastOrder && order == mLastOrder)
            {
                err = mLastErr;
                return null;
            }
            // The call is recorded before any work and failure is assumed, so an early return
            // below leaves OtherError for repeat calls to report.
            mLastOrder = order;
            mLastErr = ConversionErrorType.OtherError;
            err = mLastErr;
            if (null == mImageSource)
            {
                Log.LogErr("While in ImageEdits.PrepareForConversion, reference to mImageSource object is null for order with id = {0}", order.Id);
                return null;
            }

            //	convert the image source
            IPrepareForConversion source = mImageSource as IPrepareForConversion;
            if (null != source)
            {
                try
                {
                    source.PrepareForConversion(order, check, out err);
                    // Clearing mLastOrder on cancellation makes the next call for the same order
                    // try again instead of reusing the cancelled result.
                    if (ConversionErrorType.ConversionCancelled == err)
                        mLastOrder = null;
                    else if (ConversionErrorType.OK != err)
                    {
                        Log.LogErr("While in ImageEdits.PrepareForConversion, my source failed to PrepareForConversion for order with id = {0}", order.Id);
                    }
                }
                catch (Exception e)
                {
                    // err keeps whatever value it held when the exception left the source
                    // (OtherError unless the source had changed it), and that value is stored
                    // below.
                    Log.LogErr("Exception caught in ImageEdits.PrepareForConversion, when calling PrepareForConversion against ImageSource for order with id = {0} : {1}", order.Id, e.ToString());
                }
            }
            else
            {
                err = ConversionErrorType.OK;
            }

            mLastErr = err;
            return null;
        }

        /// <summary>
        /// Adds an image rendition of this object to the order. The source is converted first so
        /// its business object exists. Then the full chain at maximum resolution is built and
        /// inserted through ImageInserter as an "ImageRendition", and finally the edit helpers are
        /// converted against the new business object. Each outcome is stored for repeat calls.
        /// </summary>
        public IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            //  check for conversion cancellation
            if (check.ConversionCancelled)
            {
                if (ConversionErrorType.Unknown == mLastErr)
                {
                    mLastErr = ConversionErrorType.ConversionCancelled;
                }
                err = ConversionErrorType.ConversionCancelled;
                return null;
            }

			//	check for repeat call
			if (null != mLastOrder && order == mLastOrder)
			{
				err = mLastErr;
				// A repeat call for the same order returns the business object made the first
				// time, so an ImageEdits used by several products yields one rendition.
				return mBO;
			}
			mLastOrder = order;
			mBO = null;
			mLastErr = ConversionErrorType.OtherError;
			err = mLastErr;

            IBusinessObj source = null;
            ConversionErrorType sourceErr = ConversionErrorType.OtherError;

			// relatedObject is not passed on; the source always receives null as its related
			// object.
			IConvertObject sourceConvert = mImageSource as IConvertObject;
			if (null == sourceConvert)
				{
				Log.LogErr("While in ImageEdits.AddObjectToOrder, image source does not implement IConvertObject");
				return null;
				}
			try
				{
				source = sourceConvert.AddObjectToOrder(order, null, check, out sourceErr);
                // A null result caused by cancellation is expected and not logged.
                if (null == source && ConversionErrorType.ConversionCancelled != sourceErr)
					{
					Log.LogErr("While in ImageEdits.AddObjectToOrder, call to AddObjectToOrder against image source returned null");
					}
				}
			catch (System.Exception e)
				{
				Log.LogErr("Exception caught in ImageEdits.AddObjectToOrder, while calling AddObjectToOrder against image source: {0}", e.ToString());
				}
			// The source's error becomes this object's error, so callers see the original reason.
			if (null == source)
                {
                mLastErr = sourceErr;
                err = sourceErr;

                //  check for conversion cancellation
                if (ConversionErrorType.ConversionCancelled == sourceErr)
                {
                    // As in PrepareForConversion, cancellation clears the cache so the same order
                    // can be converted again later.
                    mLastOrder = null;
                    mBO = null;
                }

				return null;
                }

			//	create a business object for this object
			//		use the image inserter object
			IInsertUserInput inserter = null;
			try
				{
				inserter = new ImageInserter();
				}
			catch (Exception e)
				{
				Log.LogErr("Exception caught in ImageEdits.AddObjectToOrder when creating new instance of ImageInserter: {0}", e.ToString());
				return null;
				}

			//	get chain transform
			ITransform chainXform = null;
			IMXREORIENTOPERATIONCTRLLib.IImxTrampData trampData = null;
			try
				{
				try
					{
					// Same settings as GetChainForFulfillment: sRGB 8-bit, maximum resolution, no
					// exclusions, full chain, transform list not kept, marked for fulfillment.
					chainXform = FrameworkGetChain(ColorSpaceNames.Srgb8, ImageSize.MaximumResolution, null, true, false, true, null);
					}
				catch (Exception e)
					{
					Log.LogErr("Exception caught in ImageEdits.AddObjectToOrder when calling FrameworkGetChain: {0}", e.ToString());
					return null;
					}

				// The helper list is attached to the chain's tramp data only while the rendition
				// is inserted; the finally block detaches it.
				AddEditHelperListToTrampData(mHelpers, chainXform, out trampData);

				//	create BO
				try
					{
					mBO = (IBusinessObj)inserter.AddUserInputRenditionToOrder((Object)order, (Object)source, "ImageRendition", chainXform.Xform, null);
					}
				catch (Exception e)
					{
					Log.LogErr("Exception caught in ImageEdits.AddObjectToOrder when calling ImageInserter.AddUserInputRenditionToOrder: {0}", e.ToString());
					return null;
					}

				// Helpers are converted only after mBO exists, because they are attached to it.
				ConvertEditHelpers(order, mBO);
				}
			finally
				{
                // The finally block also runs on the early returns above, so tramp data is
                // detached and the chain reference released on failure as well as on success.
                if(null != trampData)
				    RemoveEditHelperListFromTrampData(trampData);

				if (null != chainXform)
					{
					// Balances the one reference FrameworkGetChain handed out, whether it built a
					// new chain or AddRef'd the edit-cycle chain.
					chainXform.Release();
					chainXform = null;
					}
				}

			// Only the full success path records OK; every earlier return leaves OtherError or the
			// source's error.
			mLastErr = ConversionErrorType.OK;
            err = mLastErr;
			return mBO;
        }

        public void RemoveObjectFromOrder()
        {
            throw new NotImplementedException("Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits does not implement IConvertObject.RemoveObjectFromOrder");
        }

        /// <summary>
        /// Forgets the conversion results so the next conversion call builds new business objects
        /// even for the same order.
        /// </summary>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            //  all checks on "repeat call" cache valid state - i.e. mLastOrder, mBO, mLastErr - are checked by the code that uses
            //      these members for that purpose for consistency - i.e. they are all set in tandem
            //  by unilaterally clearing just mLastOrder, the containers will never think a cached state is valid
            mLastOrder = null;

            //  ...but, to be safe, do the following too...
            mBO = null;
            mLastErr = ConversionErrorType.Unknown;


            // Helpers drop their own cached references, forwarded upstream or not according to the
            // flag.
            DumpHelperCachedBOReferences(bForwardCallToUpstreamObjects);

            if(bForwardCallToUpstreamObjects && null != mImageSource)
            {
                IConvertObject io = mImageSource as IConvertObject;
                if(null != io)
                {
                    // Once forwarding starts, the source is always told to forward further.
                    io.DumpCachedBOReferences(true);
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

        /// <summary>
        /// Rebuilds this object from a saved order. parentObj must be an ImageSource and becomes
        /// the source; the business object must hold an "imagechain" value. Helpers in the saved
        /// chain replace the current ones. The on-ramp and default edits are marked as set up so
        /// lazy setup cannot alter the saved chain, and any of them missing from it are added out
        /// of the chain. The order and business object fill the repeat-call cache, so a later
        /// AddObjectToOrder for the same order returns this business object.
        /// </summary>
        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
        {
            IBusinessObj bo = (IBusinessObj)busObj;
            int boId = (int)bo.Id;
            string boName = bo.Name;

            mImageSource = (ImageSource)parentObj;

            object imageChain = ((IRow)busObj)["imagechain"];
            if (null == imageChain)
            {
                throw (new Exception("While in ImageEdits.LoadFromBusinessObject, null image chain returned from bus. obj. with ID = " + boId.ToString() + "(" + boName + ")"));
            }

            // A null result keeps the existing helpers; a new list releases the screen-resolution
            // cache first because it was rendered from the old helpers.
            SortedList loadedHelpers = EditHelperLoader.LoadEditHelpers(imageChain, ld.imageChainHolder, true, mImageSource, orderObj, busObj, this);
            if (null != loadedHelpers)
            {
                ReleaseCachedData();
                mHelpers = loadedHelpers;
            }

            // Setting both flags before Helpers is read below keeps its getter from running
            // SetupOnRampEdits or SetupDefaultEdits, which would add edits into the chain.
            mOnRampEditsSet = true;
            mDefaultEditsSet = true;
            mOnRampEditsName = null;
            mSuppressOnRamp = false;

            //	the on-ramp edit is kept, but out of the chain, if the saved chain does not hold it
            IImageEditHelper helper = mImageSource.EditHelper;
            // The on-ramp helper is tracked by name even when the saved chain already holds it; it
            // is added, out of the chain and not user applied, only when missing.
            if (null != helper)
            {
                mOnRampEditsName = helper.Name;
                if (!Helpers.ContainsKey(helper.Name))
                {
                    helper.UserApplied = false;
                    helper.InChain = false;
                    Helpers.Add(helper.Name, helper);
                }
            }

            //	default image edits missing from the saved chain are added, out of the chain
            string[] editEntries = Cfg.GetSubKeyNames("Edits");
            foreach (string editType in editEntries)
            {
                // A configured edit counts only when both IsDefaultEdit and IsImageEdit are true
                // and the saved chain lacks it; it is then kept but left out of the chain.
                if (!mHelpers.ContainsKey(editType)
                    && Cfg.GetBool("Edits\\" + editType, "IsDefaultEdit", false)
                    && Cfg.GetBool("Edits\\" + editType, "IsImageEdit", false))
                {
                    helper = (IImageEditHelper)CreateHelper(editType, this);
                    helper.UserApplied = false;
                    helper.InChain = false;
                    Helpers.Add(editType, helper);
                }
            }

            // The loaded state counts as a successful conversion for this order.
            mLastOrder = (IBusinessObj)orderObj;
            mBO = bo;
            mLastErr = ConversionErrorType.OK;

            // Registers this object under the business object's id and name so other loaded
            // objects can find it.
            ld.imageEditsObjs[BOKey.Key(boId, boName)] = this;
            if (null != tracker)
                tracker.ObjectLoaded();
        }

        #endregion

        #region IImageEdits summaries and properties

		/// <summary>
		/// The image source as an IImageSource; null when none is set.
		/// </summary>
		public IImageSource Source
		{
			get
			{
                return mImageSource;
			}
        }
        public IBusinessObj BO
        {
            get
            {
                return mBO;
            }
        }
        /// <summary>
        /// Every access first completes any pending on-ramp and default edit setup, so callers
        /// always see those helpers once the source is healthy. If the source reports not OK, the
        /// flags stay false and setup is tried again on the next access.
        /// </summary>
        protected override SortedList Helpers
        {
            get
            {
                if (!mOnRampEditsSet)
                    {
                    SetupOnRampEdits();
                    }
                if (!mDefaultEditsSet)
                {
                    SetupDefaultEdits();
                }
                return base.Helpers;
            }
        }
		/// <summary>
		/// m_EventLogger is not serialized, so the logger is created on demand.
		/// </summary>
		protected override LoggingHelper Log
		{
			get
			{
				if (null == m_EventLogger)
				{
					m_EventLogger = new LoggingHelper("ImageEdits");
				}
				return m_EventLogger;
			}
		}
        protected override bool IsImageEdits
        {
            get
            {
                return true;
            }
        }
        protected override bool IsProductEdits
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the image source associated with this object
        /// </summary>
        /// <param name="replacementSource">The new image source</param>
        /// <param name="bCallerKnowsWhatHeIsDoing">set to true, or else exception is thrown</param>
        public virtual void SetSource(ImageSource replacementSource, bool bCallerKnowsWhatHeIsDoing)
        {
            if (false == bCallerKnowsWhatHeIsDoing)
            {
                throw (new Exception("ImageEdits.SetSource called, but the caller does not know what he is doing"));
            }
            if (null == replacementSource)
            {
                Log.LogWarn("ImageEdits.SetSource(null) is being called (this is not necessarily an error, but it is extremely highly unusual");
            }
            else
            {
                Log.LogWarn("ImageEdits.SetSource is being called (this is not necessarily an error, but it is unusual");
            }

            mImageSource = replacementSource;
        }

        /// <summary>
        /// Make a copy of this object
        /// </summary>
        /// <returns>The copy</returns>
        public virtual IImageEdits Clone2()
        {
            ImageEdits newGuy = new ImageEdits((ImageSource)Source);
            CloneImageEditsMembers(newGuy);
            return newGuy;
        }

		///<returns> Returns this object cast to ImageEdits type if successful else returns a null. </returns>
		///<internaldoc> This is not an interface function. 
		///C# does not allow overiding of methods with differenr return types if that is what is needed, please use method clone2.</internaldoc>
		public virtual ImageEdits Clone()
        {
            // Returns null if an override of Clone2 returns an object that is not an ImageEdits.
            return Clone2() as ImageEdits;
        }

        /// <summary>
        /// Utility method - clone the base-object members into another instance of this object, used usually (only)
        /// by Clone2()
        /// </summary>
        /// <param name="newGuy">object into which the base-object members are cloned</param>
        protected void CloneImageEditsMembers(ImageEdits newGuy)
        {
            // Copies whatever CloneBaseMembers copies, which includes the helper state the clone
            // will use.
            CloneBaseMembers(newGuy);
            newGuy.mOnRampEditsSet = mOnRampEditsSet;
            newGuy.mDefaultEditsSet = mDefaultEditsSet;
            newGuy.mOnRampEditsName = mOnRampEditsName;
        }
        #endregion

        #region "slave" edit support
        //	the reason that the "slave" approach is used rather than "invoke" is for building businessObject representations of productEdits.  This approach doesn't make any sense with productEdits but is easy to do and during the conversion process there isn't any reentrancy coming up from the ImageEdits.  A more general approach needs to be developed though if this set of APIs is going to be exposed to other developers on the platform.
        public IImageEditHelper BeginSlaveEdit(string editName, object ownerProductEdits)
        {
            // Opens an image-level edit on behalf of a ProductEdits. A second request from the
            // same owner joins the running slave edit. A request from another owner, or while an
            // application-started edit cycle is open, throws. Slave edits never render; their
            // effects reach the screen-resolution cache only through the commit handling in
            // EndSlaveEdit.
            if (mInSlaveEdit)
            {
                if (object.ReferenceEquals(mOwnerProductEdits, ownerProductEdits))
                {
                    //  this is potentially a "the cat's out of the bag" situation, so "handle" it
                    if (InList(mCurrentEdits, editName))
                        return GetEditHelperForBeginEdit(editName);
                    // mCurrentEdits is a comma-separated list; example: "Crop" becomes
                    // "Crop,Redeye" when Redeye joins.
                    mCurrentEdits += "," + editName;
                    // The lowest precedence under edit decides later whether the cache must be
                    // released on commit, so it is lowered when a joining edit reaches lower.
                    int minPrecedence = MinPrecedence(editName);
                    if (minPrecedence < mMinEditingPrecedence)
                        mMinEditingPrecedence = minPrecedence;
                    return GetEditHelperForBeginEdit(editName);
                }
                throw (new Exception("A ProductEdits object has requested us to begin an edit as its slave, when we are already "
                    + "performing a slave edit for a different ProductEdits object.  This can happen when BeginEdit, BeginEdit2, or "
                    + "BeginEdits is called against two ProductEdits objects that refer to the same ImageEdits, and both edits involve "
                    + "work on an image-level edit helper.  This is not supported."));
            }
            //	Is this an image editing cycle that was started from an ImageEdits object?  If so, we cannot proceed because
            //		trampoline render data setup happens at BeginEdit time; better to let the application find out based on this 
            //		exception.
            if (null != mCurrentEdits && 0 < mCurrentEdits.Length)
                throw(new Exception("One of the forms of BeginEdit was called against a ProductEdits object and the operation includes an image-level edit -- but the corresponding ImageEdits object is already involved in another edit cycle started by the application."));

            //	it looks like this is an "image editing" cycle started by a product; proceed with "slave" edit setup

			//	create the on-ramp edit - must do it here because there is no earlier opportunity
			if (false == mOnRampEditsSet)
            {
                // The on-ramp and default edits must exist before the helper state is saved below,
                // or a rollback would not know them.
                SetupOnRampEdits();
            }
            if(false == mDefaultEditsSet)
            {
                SetupDefaultEdits();
            }

            // From here on BeginEditImpl throws until EndSlaveEdit clears the flag.
            mInSlaveEdit = true;
            mOwnerProductEdits = ownerProductEdits;
            mCurrentEdits = editName;

            //	slave edits do not render
            mRenderDuringEdit = false;

            // Saved before the helper is handed out, so EndSlaveEdit(false) can restore every
            // helper as it was.
            SaveEditHelperOriginalState();

            IImageEditHelper editHelper = null;
            editHelper = GetEditHelperForBeginEdit(editName);

			//	get the source resolution for the edit
			mSourceRes = GetSourceRes(editName);

			// Used by EndSlaveEdit and CanUseCache to tell whether the edit reaches into the
			// cached part of the chain.
			mMinEditingPrecedence = MinPrecedence(editName);
            return editHelper;
        }
        /// <summary>
        /// Mirrors EndEdit for a slave cycle: a commit that touched precedence at or below the
        /// cache releases it and marks the object dirty. A rollback restores the saved helper
        /// state. The slave state is then cleared, and a shallow cache is dropped when
        /// configuration asks for it.
        /// </summary>
        public void EndSlaveEdit(bool bCommit)
        {
            //	bookkeeping for screen res cache
            if (bCommit && null != mScreenResCache && mMinEditingPrecedence <= mCachePrecedence)
            {
                ReleaseCachedData();
            }

            //	bookkeeping for the slave dirty bit
            if (bCommit)
                Dirty = true;

            //	restore editHelpers
            if (false == bCommit)
            {
                RestoreEditHelperOriginalState();
            }

            //	end slave edit
            mInSlaveEdit = false;
            mOwnerProductEdits = null;
            mCurrentEdits = null;
            mSourceRes = 0;
            // Int32.MaxValue means no edit is open, which lets CanUseCache accept the cache again.
            mMinEditingPrecedence = Int32.MaxValue;

            //	bookkeeping for screen res cache
            if (null != mScreenResCache && Cfg.GetBool("Transforms", "EndEditDumpsShallowCache", true) && CacheIsShallow)
            {
                ReleaseCachedData();
            }
       }
        #endregion

        #region IEditImage summaries and properties
        #region "cache" support
        /// <summary>
        /// True when there is no cache or it holds less than it could. False when mCachePrecedence
        /// equals the configured threshold, before or after split adjustment. Otherwise it is true
        /// as soon as an in-chain helper whose MaxPrecedence is within the adjusted threshold
        /// exceeds mCachePrecedence. Example: threshold 50, cache built at 20 while an edit was
        /// excluded, in-chain helper with MaxPrecedence 30: 30 is at most 50 and above 20, so true.
        /// </summary>
        protected bool CacheIsShallow
        {
            get
            {
                if (null == mScreenResCache)
                    return true;
                // The default -1 leaves no positive threshold, so without configuration no cache
                // is built in IdentifyTransforms2.
                int precedenceThreshold = Cfg.GetInt("Transforms", "ScreenResCachingPrecedenceThreshold", -1);
                if (precedenceThreshold == mCachePrecedence)
                    return false;
                AdjustPrecedenceThresholdToPreventSplit(ref precedenceThreshold);
                if (precedenceThreshold == mCachePrecedence)
                    return false;
                //  the cache is deep if there is an currently in-chain edit that was left out of the cache due to split conflicts related
                //  to a different current in-chain edit that IS represented in the cache, and BOTH have higher precedence than what the cache depth would
                //  be if the precedence thereshold were lowered to exclude the unrepresented one
                int maxPrecedenceOfOutsiders = 0;
                foreach (IImageEditHelper helper in this.Helpers.Values)
                {
                    if (helper.InChain)
                    {
                        int maxPrecedence = MaxPrecedence(helper.Name);
                        if (maxPrecedence <= precedenceThreshold && maxPrecedence > maxPrecedenceOfOutsiders)
                        {
                            maxPrecedenceOfOutsiders = maxPrecedence;
                            if(maxPrecedenceOfOutsiders > mCachePrecedence)
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same full, maximum-resolution fulfillment chain that AddObjectToOrder inserts; the
        /// caller owns the returned reference and must Release it.
        /// </summary>
        public virtual ITransform GetChainForFulfillment(string colorSpace)
        {
            return this.FrameworkGetChain(colorSpace, ImageSize.MaximumResolution, null, true, false, true, null);
        }
        #endregion
        #region handle "OnRamp" edits
        /// <summary>
        /// Replaces the on-ramp edit with a fresh helper from the source. Nothing happens until
        /// on-ramp setup has run. The old edit is taken out of the chain in its own edit cycle and
        /// then deleted. The new one is added through another cycle, so revert and replace rules
        /// and cache handling run as for a user edit.
        /// </summary>
        public void ResetOnRamp()
        {
            if (!mOnRampEditsSet)
                return;
            if (null != mOnRampEditsName)
            {
                BeginEdit(mOnRampEditsName, false);
                RemoveEdit(mOnRampEditsName);
                EndEdit(true);
                DeleteEdit(mOnRampEditsName);
                mOnRampEditsName = null;
            }
            // A source that now supplies no helper leaves mOnRampEditsName null and no on-ramp
            // edit in the chain.
            IImageEditHelper helper = mImageSource.EditHelper;
            if (null != helper)
            {
                mOnRampEditsName = helper.Name;
                Helpers.Add(helper.Name, helper);
                // InChain is set false first because AddEdit returns without doing anything for a
                // helper already in the chain.
                helper.InChain = false;
                this.OnAddedHelperToChain(helper);
                BeginEdit(mOnRampEditsName, false);
                AddEdit(mOnRampEditsName);
                EndEdit(true);
            }
        }

        /// <summary>
        /// Reads and writes the source's on-ramp enhance mode; a source without IImageSource3
        /// reports "None" and ignores writes.
        /// </summary>
        public string OnRampEnhanceModeOverride
        {
            get
            {
                if (null == mImageSource)
                {
                    throw (new Exception("ImageEdits.OnRampEnhanceModeOverride called, but the ImageEdits object does not have an ImageSource"));
                }
                IImageSource3 source = mImageSource as IImageSource3;
                if (null != source)
                    return source.OnRampEnhanceModeOverride;
                return "None";
            }
            set
            {
                if (null == mImageSource)
                {
                    throw (new Exception("ImageEdits.OnRampEnhanceModeOverride called, but the ImageEdits object does not have an ImageSource"));
                }
                IImageSource3 source = mImageSource as IImageSource3;
                if (null == source)
                    return;
                // Case-insensitive, so writing "auto" over "Auto" changes nothing and keeps the
                // current on-ramp edit.
                if (0 == String.Compare(source.OnRampEnhanceModeOverride, value, true))
                    return;
                // The on-ramp helper is replaced below, which cannot happen while an edit cycle
                // holds helpers.
                if (null != mCurrentEdits && 0 < mCurrentEdits.Length)
                {
                    throw (new Exception("ImageEdits.OnRampEnhanceModeOverride: an edit cycle is in progress -- you must call EndEdit before calling OnRampEnhanceModeOverride"));
                }
                //	take the current on-ramp edit out of the chain before the source changes it
                if (mOnRampEditsSet && null != mOnRampEditsName)
                {
                    BeginEdit(mOnRampEditsName, false);
                    RemoveEdit(mOnRampEditsName);
                    EndEdit(true);
                    DeleteEdit(mOnRampEditsName);
                }
                source.OnRampEnhanceModeOverride = value;
                // Takes the new helper from the source and puts it directly in the chain;
                // SetupOnRampEdits also resets mOnRampEditsName.
                SetupOnRampEdits();
            }
        }

        public string OnRampEditsName
        {
            get
            {
                return mOnRampEditsName;
            }
        }
        #endregion

        #region accessor and extractor methods
        ///<summary>
        ///Returns a string representing a summary of this object
        ///</summary>
        /// <param name="indentCount">amount of indentation to do when generating the string</param>
        public override string GetSummary(int indentCount)
		{
			string indentString = "";
			if (indentCount > 0)
			{
				// A composite format width pads the empty string: with indentCount 4 the format is
				// "{0,4}", giving four spaces; zero or negative gives no indent.
				indentString = System.String.Format("{0," + indentCount.ToString() + "}", "");
			}
			StringBuilder o = new StringBuilder();
			o.Append(indentString);				//"    "
			o.Append("ImageEdits\n");
			indentString += "    ";
			o.Append(indentString);				//"        "
			o.Append("ImageEdits ID = ");
			o.Append(mImageEditsID.ToString());
			o.Append("\n");
            o.Append(base.GetSummary(indentCount + 4));
            o.Append("\n");
			o.Append(indentString);				//"        "
			o.Append("ImageSource = ");
			if (null == mImageSource)
			{
				o.Append("null\n");
			}
			else
			{
                o.Append("\n");
				o.Append(((ISummarize)mImageSource).GetSummary(indentString.Length + 4));
            }
			o.Append("\n");
            o.Append(indentString);
            o.Append("OnRampEditsSet = ");
			o.Append(mOnRampEditsSet.ToString());
			o.Append("\n");
            o.Append(indentString);
            o.Append("DefaultEditsSet = ");
			o.Append(mDefaultEditsSet.ToString());
			o.Append("\n");
            o.Append(indentString);
			o.Append("SuppressOnRamp = ");
			o.Append(mSuppressOnRamp.ToString());
			o.Append("\n");
            o.Append(indentString);
			o.Append("OnRampEditsName = ");
			if (null != mOnRampEditsName)
			{
				o.Append("\"");
				o.Append(mOnRampEditsName);
				o.Append("\"");
			}
			else
				o.Append("null");
			o.Append("\n");
            o.Append(indentString);
            o.Append("InSlaveEdit = ");
			o.Append(mInSlaveEdit.ToString());
			o.Append("\n");
            o.Append(indentString);
            o.Append("SlaveEditOwner = ");
			// Only whether an owner exists is printed, not its contents.
			if (null != mOwnerProductEdits)
				o.Append("{...}");
			else
				o.Append("null");
			o.Append("\n");
            o.Append(indentString);
            o.Append("LastOrder = ");
			if (null != mLastOrder)
			{
				o.Append("{...,id=");
				o.Append(mLastOrder.Id.ToString());
				o.Append("}");
			}
			else
				o.Append("null");
			o.Append("\n");
            o.Append(indentString);
            o.Append("BO = ");
			if (null != mBO)
			{
				o.Append("{...,id=");
				o.Append(mBO.Id.ToString());
				o.Append("}");
			}
			else
				o.Append("null");
			o.Append("\n");
			o.Append(indentString);
			o.Append("LastErr = ");
			o.Append(mLastErr.ToString());

			string s = o.ToString();
			return (s);
		}

        /// <summary>
        /// Runs the pending on-ramp and default setup before looking up the edit, like Helpers.
        /// </summary>
        public override object GetEdit(string editName)
        {
            if (!mOnRampEditsSet)
            {
                SetupOnRampEdits();
            }
            if (!mDefaultEditsSet)
            {
                SetupDefaultEdits();
            }
            return base.GetEdit(editName);
        }

        public override string[] GetEditNames()
        {
            if (!mOnRampEditsSet)
            {
                SetupOnRampEdits();
            }
            if (!mDefaultEditsSet)
            {
                SetupDefaultEdits();
            }
            return base.GetEditNames();
        }

        /// <summary>
        /// Calls the base lookup without running the on-ramp or default setup itself.
        /// </summary>
        public object GetEditForUnitTesting(string editName)
        {
            return base.GetEdit(editName);
        }

        /// <summary>
        /// The resolutions, sizes, metadata, input type and device type below all come from the
        /// source. Without a source they fall back to null, 0.0, null, "Unknown" and the enum
        /// default.
        /// </summary>
        public override ImageSize[] GetAvailableResolutions()
        {
            if (null != mImageSource)
                return mImageSource.GetAvailableResolutions();
            return null;
        }

        public override double Width
        {
            get
            {
                if (null != mImageSource)
                    return mImageSource.Width;
                return 0.0;
            }
        }

        public override double Height
        {
            get
            {
                if (null != mImageSource)
                    return mImageSource.Height;
                return 0.0;
            }
        }

        /// <summary>
        /// Always a new, empty Roi; region of interest belongs to ProductEdits, so setting it here
        /// throws.
        /// </summary>
        public override Roi RegionOfInterest
        {
            get
            {
                Roi roi = new Roi();
                return roi;
            }
            set
            {
                throw new InvalidOperationException("ROI may not be set through the ImageEdits object; use ProductEdits.");
            }
        }

        public override Orientation Orientation
        {
            get
            {
                // SortedList's indexer returns null for a missing key, so without a reorient
                // helper the default orientation is reported.
                IEditFormHelper reorientHelper = (IEditFormHelper)Helpers[EditNames.ReorientName];
                if (null == reorientHelper)
                    return default(Orientation);
                return reorientHelper.ReadNamedOrientationParameter(ParameterNames.Orientation);
            }
        }

        public override string GetMetaData(string keyName)
        {
            if (null != mImageSource)
                return mImageSource.GetMetaData(keyName);
            return null;
        }

        /// <summary>
        /// The source supplies the image data directly; the edits do not wrap it.
        /// </summary>
        public override IImageDataSupplier Supplier
        {
            get
            {
                return mImageSource;
            }
        }

        public override string InputTypeIdentifier
        {
            get
            {
                if (null != mImageSource)
                    return mImageSource.InputTypeIdentifier;
                return "Unknown";
            }
        }

        public override DeviceSourceType CaptureDeviceType
        {
            get
            {
                if (null != mImageSource)
                    return mImageSource.CaptureDeviceType;
                return default(DeviceSourceType);
            }
        }
        #endregion

        #region edit cycle
        /// <summary>
        /// Refuses to start while a slave edit is open, completes pending setup, then lets the base
        /// open the cycle. SetupDefaultEdits itself calls BeginEdit, which is safe because it sets
        /// mDefaultEditsSet before doing so.
        /// </summary>
        public override IEditFormHelper[] BeginEditImpl(string editNames, bool bRenderable, string editExclusions)
        {
            if (mInSlaveEdit)
            {
                throw (new Exception("Cannot BeginEdit.  An edit was implicitly started on this ImageEdits object via a BeginEdit call against one of its subordinate ProductEdits objects for an image-level edit, and that edit cycle has not yet been ended."));
            }
            if (!mOnRampEditsSet)
            {
                SetupOnRampEdits();
            }
            if (!mDefaultEditsSet)
            {
                SetupDefaultEdits();
            }
            return base.BeginEditImpl(editNames, bRenderable, editExclusions);
        }

        /// <summary>
        /// Ends an application edit cycle. The order matters: the cache is checked against
        /// mMinEditingPrecedence before the base ends the cycle, every editing helper ends its
        /// part, and the chain and transform list built during the edit are released. A rollback
        /// then restores helper state before the base finishes.
        /// </summary>
        public override void EndEdit(bool commit)
        {
            //	bookkeeping for screen res cache
            if (commit && null != mScreenResCache && mMinEditingPrecedence <= mCachePrecedence)
            {
                ReleaseCachedData();
            }

            if (commit)
                Dirty = true;

            //	end the edit on every helper taking part in it
            foreach (DictionaryEntry entry in Helpers)
            {
                IImageEditHelper helper = entry.Value as IImageEditHelper;
                // Only helpers still in an editing state take part; others are left alone.
                if (null != helper && helper.Editing)
                    helper.EndEdit(commit);
            }

            //	drop the chain built for the edit
            if (null != mTransformChain)
            {
                mTransformChain.Release();
                mTransformChain = null;
            }
            if (null != mTransformList)
            {
                mTransformList.Dispose();
                mTransformList = null;
            }

            if (!commit)
            {
                RestoreEditHelperOriginalState();
            }

            // The dump is named after the edits listed in mCurrentEdits.
            if (DiagnosticsOn)
            {
                DumpDiagnostics("EndEdit-" + mCurrentEdits, null);
            }

            mSourceRes = 0;
            base.EndEdit(commit);

            //	bookkeeping for screen res cache
            if (null != mScreenResCache && Cfg.GetBool("Transforms", "EndEditDumpsShallowCache", true) && CacheIsShallow)
            {
                ReleaseCachedData();
            }
        }

        /// <summary>
        /// Takes an edit out of the chain during a cycle; the helper must be editing. A helper
        /// already out of the chain is left as is. Otherwise OnRemovedHelperFromChain marks the
        /// object dirty and may release the cache, the revert rules run, and the chain is rebuilt
        /// when the cycle renders and is not a slave edit.
        /// </summary>
        public override void RemoveEdit(string editName)
        {
            if (null == editName || 0 == editName.Length)
            {
                throw (new Exception("Null or empty string passed to ImageEdits.RemoveEdit"));
            }
            if (null == mCurrentEdits || 0 == mCurrentEdits.Length)
            {
                throw (new Exception("ImageEdits.RemoveEdit(\"" + editName + "\") called, but the ImageEdits object is not in a BeginEdit/EndEdit edit cycle"));
            }
            IImageEditHelper helper = (IImageEditHelper)Helpers[editName];
            if (null == helper || !helper.Editing)
            {
                throw (new Exception("ImageEdits.RemoveEdit(\"" + editName + "\") called, but this edit is not active in the current BeginEdit/EndEdit edit cycle"));
            }
            if (!helper.InChain)
                return;
            helper.InChain = false;
            OnRemovedHelperFromChain(helper);
            ExecuteRevertEditRules(helper.Name);
            if (mRenderDuringEdit && !mInSlaveEdit)
            {
                RegenerateTransformChain(mSourceRes);
            }
        }

        /// <summary>
        /// Puts an edit into the chain during a cycle. The name must appear in the comma-separated
        /// mCurrentEdits, e.g. "Redeye" passes for "Crop,Redeye". A helper already in the chain is
        /// left as is; otherwise replace rules run and the chain is rebuilt when rendering.
        /// </summary>
        public override void AddEdit(string editName)
        {
            if (null == editName || 0 == editName.Length)
            {
                throw (new Exception("Null or empty string passed to ImageEdits.AddEdit"));
            }
            if (null == mCurrentEdits || 0 == mCurrentEdits.Length)
            {
                throw (new Exception("ImageEdits.AddEdit(\"" + editName + "\") called, but the ImageEdits object is not in a BeginEdit/EndEdit edit cycle"));
            }
            IImageEditHelper helper = (IImageEditHelper)Helpers[editName];
            if (null == helper || !InList(mCurrentEdits, editName))
            {
                throw (new Exception("ImageEdits.AddEdit(\"" + editName + "\") called, but this edit is not active in the current BeginEdit/EndEdit edit cycle"));
            }
            if (helper.InChain)
                return;
            helper.InChain = true;
            OnAddedHelperToChain(helper);
            ExecuteReplaceEditRules(helper.Name);
            if (mRenderDuringEdit && !mInSlaveEdit)
            {
                RegenerateTransformChain(mSourceRes);
            }
        }
        #endregion

        #endregion

        #region SupplyTransforms
        /// <summary>
        /// Returns a chain the caller must Release. While an edit cycle holds a chain, that chain
        /// is shared with one more reference. Otherwise the request may be handed to the transform
        /// host thread, or a new chain is built under the lock by identifying transforms, linking
        /// them and then initializing them.
        /// </summary>
        override public ITransform FrameworkGetChain(
            string colorSpace, 
            ImageSize res, 
            string editExclusions, 
            bool bFullChain,
            bool bSaveTransformList, 
            bool bForFulfillment,
            object clientData)
        {
            lock(TransformChainLock)
            {
                if (null != mTransformChain)
                {
                    mTransformChain.AddRef( );
                    return mTransformChain;
                }
            }
            // The lock is released around this hand-off, which is why the cycle chain is checked
            // again under the second lock.
            if (TransformHostThread.DoesGetChain)
            {
                return TransformHostThread.FrameworkGetChain(this, colorSpace, res, editExclusions, bFullChain, bSaveTransformList, bForFulfillment, clientData);
            }

            lock(TransformChainLock)
            {
                if (null != mTransformChain)
                {
                    mTransformChain.AddRef();
                    return mTransformChain;
                }

                TransformList  transforms = null;
                ITransform     transform  = null;

                try
	                {
	                transforms = new TransformList();
	                transforms.IsForFulfillment = bForFulfillment;
	                IdentifyTransforms2(transforms, res, editExclusions, clientData);
                    // The chain is made before initialization; InitTransforms2 looks for the cache
                    // transform in the list to decide which helpers still need initializing.
                    transform = transforms.MakeChain(colorSpace, null);
	                InitTransforms2(transforms, res, editExclusions, clientData);
	                if (bSaveTransformList)
	                    {
	                    // A kept list replaces any earlier one, which is disposed first.
	                    if (null != mTransformList)
	                        mTransformList.Dispose();
	                    mTransformList = transforms;
	                    // Nulling the local hands ownership to mTransformList so the finally block
	                    // does not dispose it.
	                    transforms = null;
	                    }
	                }
                finally
                    {
                    if (null != transforms)
                    {
                        transforms.Dispose();
                        transforms = null;
                    }
                    }

                return transform;
            }
        }
        /// <summary>
        /// Same as IdentifyTransforms2 without client data.
        /// </summary>
        public void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            IdentifyTransforms2(xformList, sourceRes, editExclusions, null);
        }
        public void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
        {
            InitTransforms2(xformList, sourceRes, editExclusions, null);
        }
        /// <summary>
        /// Adds the transforms for one chain to the list. With on-ramp suppression the on-ramp edit
        /// is excluded, and a thumbnail video request is raised to screen resolution when
        /// thumbnails are not allowed. At screen resolution, unless the client data marks a
        /// SnapshotZoo or FulfillmentWatermark chain, a cache can stand in for the source and the
        /// lower-precedence edits. Otherwise the source's transforms come first, then each helper
        /// that ShouldProcessEdit accepts.
        /// </summary>
        public void IdentifyTransforms2(ITransformList xformList, ImageSize sourceRes, string editExclusions, object clientData)
        {
            //  see if special "no-on-ramp" needs to compute alternate edit-exclusions

            UpdateEditExclusionsForOnRampSuppression(ref editExclusions);

            //	check for request for the smallest possible source decoding
            //	the exact size needed for a streamed video source (for example) should have been requested up front
            //	other sources (files, etc) get this call and act on it here.
            if(ImageSize.ThumbnailVideoSize == sourceRes && this.DoNotAllowThumbnailRes)
            {
                sourceRes = ImageSize.ScreenResolution;
            }

            if (null == mImageSource)
            {
                throw (new Exception("ImageEdits.IdentifyTransforms called (usually in response to a GetChain request), but the ImageEdits object does not have an ImageSource"));
            }

            //	a file source may disallow the screen res cache
            bool allowScreenResCache = true;
            // Only a FileImageSource can refuse the cache; every other source allows it.
            FileImageSource source = mImageSource as FileImageSource;
            if(null != source)
                allowScreenResCache = source.AllowScreenResCache;

            // Non-null client data must be a ChainSourceType for these unboxing casts to succeed.
            if (ImageSize.ScreenResolution == sourceRes && allowScreenResCache
                //  do not cache data for fulfillment source
                && (null == clientData || ((ChainSourceType)clientData != ChainSourceType.SnapshotZoo && (ChainSourceType)clientData != ChainSourceType.FulfillmentWatermark)))
            {
                //  check condition under which we might try and build screen res cache
                int editExclusionPrecedence = GetEditExclusionPrecedence(editExclusions);
                // An existing cache that no longer fits, as decided by CanUseCache, is released so
                // a new one can be built.
                if (null != mScreenResCache && !CanUseCache(editExclusionPrecedence))
                {
                    ReleaseCachedData();
                }
                if (null == mScreenResCache)
                {
                    // Example of the threshold: configured 50, lowest excluded precedence 40 gives
                    // 39, an open edit starting at 30 gives 29, and split adjustment may lower it
                    // further; only a positive result builds a cache.
                    int precedenceThreshold = Cfg.GetInt("Transforms", "ScreenResCachingPrecedenceThreshold", -1);
                    if (precedenceThreshold >= editExclusionPrecedence)
                        precedenceThreshold = editExclusionPrecedence - 1;
                    if (precedenceThreshold >= mMinEditingPrecedence)
                        precedenceThreshold = mMinEditingPrecedence - 1;
                    if (0 < precedenceThreshold)
                        AdjustPrecedenceThresholdToPreventSplit(ref precedenceThreshold);
                    if (0 < precedenceThreshold)
                        MakeScreenResCache(sourceRes, editExclusions, precedenceThreshold);
                }
                if (null != mScreenResCache)
                {
                    // The cache replaces the source and every in-chain edit up to
                    // mCachePrecedence.
                    xformList.Insert(mScreenResCache);
                    foreach (IImageEditHelper helper in this.Helpers.Values)
                    {
                        if (helper.InChain)
                        {
                            //  only the edits not already represented in the cache are added after it
                            string name = helper.Name;
                            // Example: with mCachePrecedence 20, a helper whose MaxPrecedence is
                            // 30 is still applied after the cache, one at 15 is already in it.
                            if (MaxPrecedence(name) > mCachePrecedence)
                                helper.IdentifyTransforms(xformList, sourceRes, editExclusions);
                        }
                    }
                    // The source's own transforms are skipped here because the cache already
                    // contains them.
                    return;
                }
            }

            mImageSource.IdentifyTransforms2(xformList, sourceRes, editExclusions, clientData);

            foreach (IImageEditHelper helper in this.Helpers.Values)
            {
                if (ShouldProcessEdit(clientData, helper))
                    helper.IdentifyTransforms(xformList, sourceRes, editExclusions);
            }
        }
        /// <summary>
        /// Lowest MinPrecedence among the comma-separated exclusions; empty entries are skipped,
        /// and Int32.MaxValue means nothing is excluded. Example: "Crop,,Redeye" looks only at Crop
        /// and Redeye.
        /// </summary>
        private int GetEditExclusionPrecedence(string editExclusions)
        {
            int precedence = Int32.MaxValue;
            if (null != editExclusions && 0 < editExclusions.Length)
            {
                char[] token = { ',' };
                string[] names = editExclusions.Split(token);
                foreach(string name in names)
                {
                    if (null != name && 0 < name.Length)
                    {
                        int minPrecedenceForThisExclusion = MinPrecedence(name);
                        if (minPrecedenceForThisExclusion < precedence)
                            precedence = minPrecedenceForThisExclusion;
                    }
                }
            }
            return (precedence);
        }
        private bool CanUseCache(int editExclusionPrecedence)
        {
            //	use cache if:
            //		(1) there is a cache
            if (null == mScreenResCache)
                return false;
            //		(2) the references count is not greater than 1
            //      this condition could arise if a composition cache was attempted and failed, and then another GetChain was started later;
            //          or, if "PreviewPage" was called
            if (1 < mScreenResCache.ReferenceCount)
                return false;
            //		(3) the cache precedence is less than the minModifiedPrecedence
            if (mMinEditingPrecedence <= mCachePrecedence)
                return false;
            //		(4) the cache precedence is less than the excludePrecedence
            if (editExclusionPrecedence <= mCachePrecedence)
                return false;
            // Reached only when all four conditions pass.
            return true;
        }
        /// <summary>
        /// Lowers the threshold until no in-chain helper straddles it (MinPrecedence at or below,
        /// MaxPrecedence above), so every edit lies wholly inside or outside the cache. Each change
        /// restarts the scan because the new value may split another helper. Example: 50 with a
        /// helper spanning 40..60 becomes 39; a helper spanning 35..45 then makes it 34. The value
        /// only decreases, so the scan stops once nothing straddles it.
        /// </summary>
        protected void AdjustPrecedenceThresholdToPreventSplit(ref int precedenceThreshold)
        {
            bool dirty = true;
            while (dirty)
            {
            dirty = false;
            foreach (IImageEditHelper helper in this.Helpers.Values)
            {
                if (helper.InChain)
                {
                    string name = helper.Name;
                    int minPrecedence = MinPrecedence(name);
                    if (precedenceThreshold >= minPrecedence)
                    {
                        int maxPrecedence = MaxPrecedence(name);
                        if (precedenceThreshold < maxPrecedence)
                        {
                            precedenceThreshold = minPrecedence - 1;
                            dirty = true;
                            break;
                        }

                    }
                }
            }
            }
        }
        /// <summary>
        /// Builds the cache: the source and the in-chain edits up to the threshold are rendered
        /// once at screen resolution into memory, and the result is wrapped in a memory source
        /// transform. Without a pool token nothing is built. On any failure the token is returned
        /// and mCachePrecedence goes back to 0, so callers simply get the uncached chain.
        /// </summary>
        private void MakeScreenResCache(ImageSize sourceRes, string editExclusions, int precedenceThreshold)
        {
			if (null != mScreenResCache)
                ReleaseCachedData();

            if (false == ScreenResCachePool.GetPoolToken(this))
                return;

		//	render the chain up to precedenceThreshold at screen resolution into a memory sink,
		//	then wrap the rendered image in a memory source that serves as the cache

            ITransform newXform = null;
            ITransform resampleXform = null;
            ITransform xform = null;
            ITransform sinkXform = null;

            try
            {
                using (TransformList xformList = new TransformList())
                {
                    // The helpers selected here are exactly those initialized by
                    // InitTransforms_impl below, because split adjustment keeps any in-chain
                    // helper from straddling the threshold.
                    mImageSource.IdentifyTransforms(xformList, sourceRes, editExclusions);
                    // Raised to the highest MaxPrecedence actually rendered, which may be below
                    // the threshold.
                    mCachePrecedence = 0;
                    foreach (IImageEditHelper helper in this.Helpers.Values)
                    {
                        if (helper.InChain)
                        {
                            int maxPrecedence = MaxPrecedence(helper.Name);
                            if (maxPrecedence <= precedenceThreshold)
                            {
                                helper.IdentifyTransforms(xformList, sourceRes, editExclusions);
                                if (maxPrecedence > mCachePrecedence)
                                    mCachePrecedence = maxPrecedence;
                            }
                        }
                    }
                    newXform = xformList.MakeChain(ColorSpaceNames.Srgb8, null);
                    // Called with 0 and the threshold, so the source and only helpers whose
                    // MinPrecedence is within the threshold are initialized.
                    InitTransforms_impl(xformList, sourceRes, editExclusions, 0, precedenceThreshold, null);
                }
                if (0 == mTargetScreenResSize)
                    mTargetScreenResSize = Cfg.GetInt("Transforms", "ScreenResSize", 600);
                if (0 == mMinScreenResSize)
                    mMinScreenResSize = Cfg.GetInt("Transforms", "MinScreenResSize", 400);
                if (0 == mShortDimMinSize)
                    mShortDimMinSize = Cfg.GetInt("Transforms", "ShortDimMinScreenResSize", 200);
                int srcWidth = 0;
                int srcHeight = 0;
                // Picks the source size to render from; when no size can be selected the pool
                // token is returned and no cache is made.
                if (!ImagingHelperFuncs.SelectResolution(newXform.Xform as IMXDIWUSERIMAGEAGGLib.IImxTransform, newXform.Xform as IMXCOMIMAGESOURCECTRLLib.IImxSource, mTargetScreenResSize, mMinScreenResSize, mShortDimMinSize, out srcWidth, out srcHeight))
                {
                    ScreenResCachePool.ReleasePoolToken(this);
                    mCachePrecedence = 0;
                    return;
                }
                int maxSourceDimension = srcWidth > srcHeight ? srcWidth : srcHeight;
                if (0 == mMaxScreenResSize)
                    mMaxScreenResSize = Cfg.GetInt("Transforms", "MaxScreenResSize", 800);
                // Example with defaults: a selected size of 1200x900 exceeds 800, so it is
                // resampled into a square letterbox target of the larger computed dimension and
                // the actual size is read back; 600x450 is within 800 and is taken as is through
                // the resolution selector.
                if (maxSourceDimension > mMaxScreenResSize)
                {
                    int resampleWidth = 0;
                    int resampleHeight = 0;
                    ImagingHelperFuncs.CalculateResolution(mTargetScreenResSize, mShortDimMinSize, (double)srcWidth, (double)srcHeight, out resampleWidth, out resampleHeight);
                    int maxResampleDimension = resampleWidth > resampleHeight ? resampleWidth : resampleHeight;
                    xform = TransformPool.CheckOut("CachingResample");
                    xform.SetSource(newXform);
                    IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation resampleOp = (IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation)xform.Xform;
                    resampleOp.UnitOfMeasure = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit.isuPixels;
                    resampleOp.Mode = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingMode.irmLetterbox;	// Preserve aspect ratio, pad with black.
                    resampleOp.FixedScaling = true;
                    resampleOp.ImageWidth = maxResampleDimension;
                    resampleOp.ImageHeight = maxResampleDimension;
                    resampleOp.Type = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.irtBicubicCsc;
                    srcWidth = resampleOp.GetHorzResolution(0, 0);
                    srcHeight = resampleOp.GetVertResolution(0, 0);
                }
                else
                {
                    resampleXform = TransformPool.CheckOut("CachingResSelect");
                    resampleXform.SetSource(newXform);
                    IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation selectOp = (IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation)resampleXform.Xform;
                    selectOp.UseFixedResolution = true;
                    selectOp.XResolution = srcWidth;
                    selectOp.YResolution = srcHeight;
                }
                // The sink reads from whichever of the two transforms was set up above.
                sinkXform = TransformPool.CheckOut("MemSink");
                sinkXform.SetSource(xform != null ? xform : resampleXform);
                IMXMEMORYSINKCTRLLib.IImxMemorySink memorySinkObj = (IMXMEMORYSINKCTRLLib.IImxMemorySink)sinkXform.Xform;
                // Three-channel, pixel-packed unsigned integer data; the memory source below is
                // given the same layout and a 0..255 range so it reads the rendered pixels as they
                // were written.
                memorySinkObj.Channels = 3;
                memorySinkObj.ImageWidth = srcWidth;
                memorySinkObj.ImageHeight = srcHeight;
                memorySinkObj.DataType = IMXMEMORYSINKCTRLLib.ImxDataType.idtUnsignedInteger;
                memorySinkObj.PixelOrganization = IMXMEMORYSINKCTRLLib.ImxPixelOrganization.ipoPixelPacked;
                memorySinkObj.Offset = 0;
                // Interlocked keeps render numbers distinct across threads for the dump file
                // names.
                int renderNumber = Interlocked.Increment(ref mScreenResCacheRenderNumber);
                this.HandleScreenResDumpChain(renderNumber, sinkXform, true);
                memorySinkObj.Render();
                this.HandleScreenResDumpChain(renderNumber, sinkXform, false);
                mScreenResCache = TransformPool.CheckOut("ScreenResCacheMemorySource");
                IMXMEMORYSOURCECTRLLib.IImxMemorySource memorySourceObj = (IMXMEMORYSOURCECTRLLib.IImxMemorySource)mScreenResCache.Xform;
                memorySourceObj.Channels = 3;
                memorySourceObj.ColorSpace = IMXMEMORYSOURCECTRLLib.ImxColorSpace.iclRgb;
                memorySourceObj.DataType = IMXMEMORYSOURCECTRLLib.ImxDataType.idtUnsignedInteger;
                memorySourceObj.PixelOrganization = IMXMEMORYSOURCECTRLLib.ImxPixelOrganization.ipoPixelPacked;
                memorySourceObj.ImageWidth = srcWidth;
                memorySourceObj.ImageHeight = srcHeight;
                memorySourceObj.MinRangeVal = 0.0;
                memorySourceObj.MaxRangeVal = 255.0;
                memorySourceObj.Offset = 0;
                // The cache reads the sink's rendered image through this handle; the sink
                // transform itself is released in the finally block.
                memorySourceObj.ImageHandle = memorySinkObj.ImageHandle;
                ScreenResCacheMemSourceTransform cacheXform = mScreenResCache as ScreenResCacheMemSourceTransform;
                if (null != cacheXform)
                {
                    // Size in kilobytes: 600x450 gives 600*450*3 = 810000 bytes, and 810000/1024 =
                    // 791.
                    cacheXform.NewCache((int)((srcWidth * srcHeight * 3) / 1024));
                }
            }
            catch (Exception e)
            {
                Log.LogErr("EXCEPTION caught in ImageEdits.MakeScreenResCache({0},\"{1}\"): {2}", sourceRes, null == editExclusions ? "[null-ptr]" : editExclusions, e.ToString());
                // Once the cache exists, ReleaseCachedData also returns the token and resets the
                // precedence; before that they are reset here.
                if (null != mScreenResCache)
                {
                    ReleaseCachedData();
                }
                else
                {
                    ScreenResCachePool.ReleasePoolToken(this);
                    mCachePrecedence = 0;
                }
            }
            finally
            {
                // The intermediate transforms are released on every path.
                if (null != newXform)
                    newXform.Release();
                if (null != resampleXform)
                    resampleXform.Release();
                if (null != xform)
                    xform.Release();
                if (null != sinkXform)
                    sinkXform.Release();
            }
		}

        /// <summary>
        /// Writes a graph dump of the cache chain before or after rendering when the
        /// DumpChainBeforeRender or DumpChainAfterRender setting is on; both default to off. The
        /// file name carries the render number padded to six digits, e.g. 42 becomes 000042, and
        /// the dump header is this object's summary.
        /// </summary>
        private void HandleScreenResDumpChain(int renderNumber, ITransform chain, bool beforeRender)
        {
            //  this code is inside its own try/catch so it can absolutely never throw, but can still include general exception handlers,
            //  which we believe is important here, given we don't know all the cases it might execute in...
            try
            {
                String filename = null;
                if (beforeRender)
                {
                    if (Cfg.GetBool("Transforms", "DumpChainBeforeRender", false))
                       filename = @"C:\Temp\screenres-beforechain-" + renderNumber.ToString("D6") + ".txt";
                }
                else
                {
                    if (Cfg.GetBool("Transforms", "DumpChainAfterRender", false))
                        filename = @"C:\Temp\screenres-afterchain-" + renderNumber.ToString("D6") + ".txt";
                }
                if (null != filename)
                {
			        String comment = "\n";
			        comment = comment + "====================================\n";
			        comment = comment + "Velneto.RetailPlatform.Imaging Summary\n";
			        comment = comment + "====================================\n";
			        comment = comment + "\n";
			        comment = comment + this.GetSummary(4);	// Indented four spaces.
			        // The summary is built with \n line breaks, so they are turned into CRLF for
			        // the dump file.
			        comment = comment.Replace("\n", "\r\n");	// Convert back to MS-style CRLF newlines!

                    chain.DumpGraph(filename, comment);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// When the list already holds the cache transform, initialization starts above
        /// mCachePrecedence; the source and the cached edits were initialized when the cache was
        /// built.
        /// </summary>
        public void InitTransforms2(ITransformList xformList, ImageSize sourceRes, string editExclusions, object clientData)
        {
            ITransformList2 xformList2 = xformList as ITransformList2;
            int minPrecedence = 0;
            int maxPrecedence = Int32.MaxValue;
            if(null != xformList2 && xformList2.Contains("ScreenResCacheMemorySource"))
            {
                minPrecedence = mCachePrecedence + 1;
            }
            InitTransforms_impl(xformList, sourceRes, editExclusions, minPrecedence, maxPrecedence, clientData);
        }
        /// <summary>
        /// Initializes the source (only when minPrecedence is 0 or less) and then the selected
        /// helpers in sorted order. Three modes pick helpers: all helpers ShouldProcessEdit
        /// accepts; those whose MinPrecedence is at most maxPrecedence, used when building a cache;
        /// or those whose MaxPrecedence is at least minPrecedence, used after a cache. Example:
        /// minPrecedence 21 drops a helper with MaxPrecedence 15 and keeps one with 30.
        /// </summary>
        private void InitTransforms_impl(ITransformList xformList, ImageSize sourceRes, string editExclusions, int minPrecedence, int maxPrecedence, object clientData)
        {
            //  see if special "no-on-ramp" needs to compute alternate edit-exclusions

            UpdateEditExclusionsForOnRampSuppression(ref editExclusions);


            //	check for request for the smallest possible source decoding
            //	the exact size needed for a streamed video source (for example) should have been requested up front
            //	other sources (files, etc) get this call and act on it here.
            if(ImageSize.ThumbnailVideoSize == sourceRes && this.DoNotAllowThumbnailRes)
            {
                sourceRes = ImageSize.ScreenResolution;
            }

            if (0 >= minPrecedence)
                {
                if (null == mImageSource)
                    {
                    throw (new Exception("ImageEdits.InitTransforms called (usually in response to a GetChain request), but the ImageEdits object does not have an ImageSource"));
                    }

			    mImageSource.InitTransforms2(xformList, sourceRes, editExclusions, clientData);
                }

            // Collected first so the helpers can be sorted before any is initialized.
            ArrayList list = new ArrayList(Helpers.Count);
			if (0 >= minPrecedence)
				{
				if (Int32.MaxValue == maxPrecedence)
					{
                    foreach (IImageEditHelper helper in Helpers.Values)
                    {
                        if (ShouldProcessEdit(clientData, helper))
                            list.Add(helper);
                    }
					}
				else
					{
                    foreach (IImageEditHelper helper in Helpers.Values)
                    {
                        if (ShouldProcessEdit(clientData, helper))
                        {
                            string name = helper.Name;
                            int minPrecedenceOfThisHelper = MinPrecedence(name);
                            if (minPrecedenceOfThisHelper <= maxPrecedence)
                                list.Add(helper);
                        }
                    }
					}
				}
			else
				{
                foreach (IImageEditHelper helper in Helpers.Values)
                {
                    if (ShouldProcessEdit(clientData, helper))
                    {
                        string name = helper.Name;
                        int maxPrecedenceOfThisHelper = MaxPrecedence(name);
                        if (maxPrecedenceOfThisHelper >= minPrecedence)
                            list.Add(helper);
                    }
                }
				}

			if (0 < list.Count)
				{
				// This object is the comparer, so helpers are initialized in the order it defines
				// rather than the list's key order.
				list.Sort(this);
                foreach (IImageEditHelper helper in list)
                {
                    helper.InitTransforms(xformList, sourceRes, editExclusions);
                }
			    }
        }
#endregion

        #region IImageSource and on-ramp support
        /// <summary>
        /// Adds the source's on-ramp helper directly into the chain. Without a source it throws.
        /// When the source reports not OK it returns without setting the flag, so setup is tried
        /// again later. The flag is set before Helpers is read, because the Helpers getter would
        /// otherwise call this method again.
        /// </summary>
        private void SetupOnRampEdits()
        {
            if (null == mImageSource)
            {
                throw (new Exception("ImageEdits.SetupOnRampEdits called, but the ImageEdits object does not have an ImageSource"));
            }
            IImageSourceHealthCheck source = mImageSource as IImageSourceHealthCheck;
            if(null != source)
            {
                if(!source.IsOK)
                    return;
            }
            mOnRampEditsSet = true;
            mOnRampEditsName = null;
            IImageEditHelper helper = null;
            helper = mImageSource.EditHelper;
            if (null != helper)
            {
                mOnRampEditsName = helper.Name;
                Helpers.Add(helper.Name, helper);
                helper.InChain = true;
                this.OnAddedHelperToChain(helper);
            }
        }
        /// <summary>
        /// Adds every configured edit marked both IsDefaultEdit and IsImageEdit through a full edit
        /// cycle, not user applied. Without a source, or with an unhealthy one, it returns without
        /// setting the flag, so setup is tried again later. The flag is set before BeginEdit so
        /// BeginEditImpl does not start this setup a second time.
        /// </summary>
        private void SetupDefaultEdits()
        {
            if (null == mImageSource)
            {
                return;
            }
            IImageSourceHealthCheck source = mImageSource as IImageSourceHealthCheck;
            if(null != source)
            {
                if(!source.IsOK)
                    return;
            }
            mDefaultEditsSet = true;
            //	make default image edits
			string[] editEntries = Cfg.GetSubKeyNames("Edits");
            foreach (string editType in editEntries)
            {
                bool isDefaultEdit = Cfg.GetBool("Edits\\"+editType, "IsDefaultEdit", false);
                if (isDefaultEdit)
                {

                    bool isImageEdit = Cfg.GetBool("Edits\\"+editType, "IsImageEdit", false);
                    if (isImageEdit)
                    {
                        // Each default edit gets its own begin, add and commit, so replace rules
                        // and cache handling run for it like any other edit.
                        IImageEditHelper defaultEditHelper = (IImageEditHelper)BeginEdit(editType, false);
                        defaultEditHelper.UserApplied = false;
                        AddEdit(editType);
                        EndEdit(true);
                    }
                }
            }
        }
        /// <summary>
        /// Example: cache at precedence 20; adding a helper with MinPrecedence 10 means the cached
        /// image lacks it, so the cache is released; a helper starting at 30 is applied after the
        /// cache and the cache stays.
        /// </summary>
        protected override void OnAddedHelperToChain(IImageEditHelper helper)
        {
            //	force re-creation of the cache
            if (null != mScreenResCache && MinPrecedence(helper.Name) <= mCachePrecedence)
            {
                ReleaseCachedData();
            }
        }
        /// <summary>
        /// Same test as for adding, and the object is also marked dirty because the chain has
        /// changed.
        /// </summary>
        protected override void OnRemovedHelperFromChain(IImageEditHelper helper)
        {
            Dirty = true;
            //	force re-creation of the cache
            if (null != mScreenResCache && MinPrecedence(helper.Name) <= mCachePrecedence)
            {
                ReleaseCachedData();
            }
        }
        //  implement ICacheScreenResImageData
        new public void ReleaseCachedData()
        {
            try
            {
				if (null != mScreenResCache)
				{
				mCachePrecedence = 0;
				ITransform releaser = mScreenResCache;
				mScreenResCache = null;
                ScreenResCachePool.ReleasePoolToken(this);
				releaser.Release();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region ConvertToROXObject etc.


        //  SDR stuff
        #region LoadFromSDR

		public void LoadFromROXObject(ROX.ImageEdits ed, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
		{
			if (null == ed.Source)
			{
				throw (new Exception("ImageEdits.LoadFromROXObject called with a ROX.ImageEdits that has no ROX.Source object attached"));
			}

            //  clear contents
            if (null != mHelpers)
                mHelpers.Clear();
            mImageSource = null;
            mOnRampEditsSet = false;
            mOnRampEditsName = null;
            mSuppressOnRamp = false;
            mDefaultEditsSet = false;
			mInSlaveEdit = false;
			mOwnerProductEdits = null;
			mLastOrder = null;
			mBO = null;
			mLastErr = ConversionErrorType.Unknown;
            mCachePrecedence = 0;
            mROXLabel = null;
            // A cache rendered from the old source must not survive the reload.
            if (null != mScreenResCache)
                ReleaseCachedData();


            //  load parameters
            SuppressOnRamp = ed.SuppressOnRamp;

			ROX.Source roxObj = ed.Source.Resolve(sessionData);
            if (null == roxObj)
            {
                throw (new Exception("While in ImageEdits.LoadFromROXObject, the Resolve call agains the ROX.Source object returned null"));
            }

            if(null != roxObj.RetailObject)
            {
                mImageSource = (ImageSource)(roxObj.RetailObject);
            }
            else
            {
                ILoadFromROXObject<ROX.Source> newLoadObj = null;
                switch (roxObj.SourceType)
                {
                    case ROX.SourceType.ImageFile:
                        newLoadObj = new FileImageSource();
                        break;
                    case ROX.SourceType.WebURL:
                        newLoadObj = new WebImageSource();
                        break;
                    default:
                        // Only image file and web URL sources can be built here.
                        throw(new Exception("Invalid ROX.SourceType \"" + roxObj.SourceType.ToString() + "\" while in Source.LoadFromROXObject"));
                }
                newLoadObj.LoadFromROXObject(roxObj, order, sessionData, tracker);
                mImageSource = (ImageSource)newLoadObj;
            }

			if (null != ed.Edits)
			{
	            //  call through to base class for common functions
	            LoadROXEditSet(this, ed.Edits, sessionData);
			}

			//	save connection from ROX object to ImageEdits
			ed.RetailObject = this;
		}

		//	this is a facade property for the "ImageSource" such that code that needs to suppress on-ramp edits may do so
		//	by setting this property.  SuppressOnRamp does not need to be saved as part of the business object, etc.
        public bool SuppressOnRamp
        {
            get
            {
                return mSuppressOnRamp;
            }
            set
            {
                if (mSuppressOnRamp != value)
                {
                    mSuppressOnRamp = value;
                    this.ReleaseCachedData();
                }
            }
        }
        /// <summary>
        /// Appends the on-ramp edit's name to the exclusions when suppression is on. Examples with
        /// an on-ramp name "Enhance": null becomes "Enhance"; "Crop" becomes "Crop,Enhance";
        /// "Crop," becomes "Crop,Enhance"; a list already containing "Enhance" is left unchanged.
        /// </summary>
        void UpdateEditExclusionsForOnRampSuppression(ref string editExclusions)
        {
            if(!mSuppressOnRamp)
                return;
            // The on-ramp name is known only after setup, so pending setup is completed first.
            if (false == mOnRampEditsSet)
            {
                SetupOnRampEdits();
            }
            if (false == mDefaultEditsSet)
            {
                SetupDefaultEdits();
            }
            if (null == mOnRampEditsName || 0 == mOnRampEditsName.Length)
                return;
            if (null == editExclusions || 0 == editExclusions.Length)
                editExclusions = mOnRampEditsName;
            else if (CSV.Contains(editExclusions, mOnRampEditsName))
                return;
            else if (',' == editExclusions[editExclusions.Length - 1])
                editExclusions += mOnRampEditsName;
            else
                editExclusions = editExclusions + "," + mOnRampEditsName;
        }
        #endregion
        #endregion

        #region ISaveToArchiveItem Members

        /// <summary>
        /// Loading is left entirely to the source; a source without ISaveToArchiveItem is reported
        /// by its type name.
        /// </summary>
        public void LoadFromArchiveItem(IRow archiveItemBO)
        {
            if(!(Source is ISaveToArchiveItem ))
                throw new NotSupportedException("The Source (typeof=" + (Source==null?"<null>" : Source.GetType() .ToString())+ ") does not implement the ISaveToArchiveItem interface.");

            (Source as ISaveToArchiveItem).LoadFromArchiveItem(archiveItemBO);
        }

        public void SaveToArchiveItem(IRow archiveItemBO)
        {
            this.SaveToArchiveItem(archiveItemBO, null);
        }
        /// <summary>
        /// The validity check runs first, so the cast below is non-null whenever it is reached.
        /// </summary>
        public void SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData)
        {
            if (!this.ValidForSaveToArchiveItem)
                throw new InvalidForSaveToArchiveItemException();

            (Source as ISaveToArchiveItem).SaveToArchiveItem(archiveItemBO,clientData);
        }

        /// <summary>
        /// False, with a warning each time it is read, when the source lacks ISaveToArchiveItem;
        /// otherwise the source decides.
        /// </summary>
        public bool ValidForSaveToArchiveItem
        {
            get
            {
                ISaveToArchiveItem source = (Source as ISaveToArchiveItem);

                if (null == source)
                {
                    Log.LogWarn("{0} is not ValidForSaveToArchiveItem because its source object ({1}) does not implement ISaveToArchiveItem.", this.ToString(), Source == null ? "<null>" : Source.ToString());
                    return false;
                }

                return source.ValidForSaveToArchiveItem;
            }
        }


        #endregion

        /// <summary>
        /// This object's own traits take priority; the source is asked only when none matches, and
        /// null means neither has the trait.
        /// </summary>
        public override ITrait GetTrait(string name)
        {
            ITrait ret = null;

            //	first look in our own traits
            if(null != mTraitColl)
                ret = mTraitColl.GetTrait(name);

            // look in upstream guys
            if (null == ret && null != Source)
            {
                ITraitCollection upstreamTraits = Source as ITraitCollection;
                if (upstreamTraits != null)
                    ret = upstreamTraits.GetTrait(name);
            }

            return ret;

        }

        /// <summary>
        /// Label given to this object during ROX conversion; while set, conversion returns a
        /// reference to it instead of converting again. DumpROXLabels and LoadFromROXObject clear
        /// it.
        /// </summary>
        [NonSerialized]
        private string mROXLabel;

        #region IConvertToROXObject Members

        /// <summary>
        /// The first call converts the source and the helpers, registers a full ROX.ImageEdits in
        /// the session lists under a new label, and then calls itself. The second call sees the
        /// label and returns a reference, so on success every caller gets a reference object and
        /// the full object lives only in the session. Example: two products sharing this ImageEdits
        /// produce one full entry and two references.
        /// </summary>
        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.OK;
            try
            {
                //  check for conversion cancellation
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.ConversionCancelled;
                    return null;
                }

                //  setup for multiple references to this object

                if (null != mROXLabel)
                {
                    return new ROX.ImageEdits() { Reference = mROXLabel };
                }

                //  source object

                ROX.Source roxSrc = null;
                // Without a source the ROX object is written with no Source.
                if (null != mImageSource)
                {
                    IConvertToROXObject source = mImageSource as IConvertToROXObject;
                    if (null == source)
                    {
                        Log.LogErr("While in ImageEdits.ConvertToROXObject, the ImageSource object does not implement IConvertToROXObject");
                        err = ConversionErrorType.OtherError;
                        return null;
                    }
                    roxSrc = (ROX.Source)source.ConvertToROXObject(order, null, sessionData, check, out err);
                    if (ConversionErrorType.ConversionCancelled == err)
                        return null;
                    else if (ConversionErrorType.OK != err)
                        return null;
                }

                //  edits

                ROX.EditSet roxEdits = (ROX.EditSet)ConvertEditHelpersToROXObject(order, sessionData, check, out err);
                if (ConversionErrorType.OK != err)
                {
                    Log.LogErr("During ImageEdits.DoConvertToROXObject, the Edit Helpers failed to convert to a ROX object.");
                    return null;
                }


                ROX.ImageEdits editsObj = new ROX.ImageEdits();
                editsObj.SuppressOnRamp = this.SuppressOnRamp;
                editsObj.Source = roxSrc;
                editsObj.Edits = roxEdits;
                editsObj.Label = sessionData.ImageEdits.GenerateLabel();
                // Set before the recursive call below so that call returns a reference instead of
                // converting again.
                mROXLabel = editsObj.Label;
                sessionData.ImageEdits.Add(editsObj);
                sessionData.Session.Add(editsObj);

                // Recurses at most one level, because mROXLabel is now set.
                return ConvertToROXObject(order, relatedObj, sessionData, check, out err);
            }
            catch (Exception ex)
            {
                Log.LogErr("Unexpected exception in ImageEdits.ConvertToROXObject: {0}", ex.ToString());
                err = ConversionErrorType.OtherError;
            }
            return null;
        }

        /// <summary>
        /// Clears the labels here, on the source and on every helper, so the next ROX conversion
        /// builds full objects again.
        /// </summary>
        public void DumpROXLabels()
        {
            mROXLabel = null;
           IConvertToROXObject source = mImageSource as IConvertToROXObject;
           if (null != source)
            {
                source.DumpROXLabels();
            }
            if (null != mHelpers)
            {
                foreach (DictionaryEntry de in mHelpers)
                {
                    IConvertToROXObject source2 = de.Value as IConvertToROXObject;
                    if (null != source2)
                    {
                        source2.DumpROXLabels();
                    }
                }
            }
        }

        #endregion

        #region IPersistentObject Members

        public string StorageName
        {
            get { return "ImageEdits"; }
        }

        /// <summary>
        /// The source is saved as a record of its own, under its storage name or "ImageSource", and
        /// its id is kept. The source is then moved into a non-serialized field and mImageSource is
        /// nulled, so serializing this object does not include the source. OnSaved must follow to
        /// put it back.
        /// </summary>
        public void OnSaving(IObjectStore store, IObjectRecord record)
        {
            var sourceName = mImageSource is IPersistentObject ? (mImageSource as IPersistentObject).StorageName : "ImageSource";
            var srcRec = store.Save(sourceName, mImageSource, true);
            mImageSourceStorageId = srcRec.Id;

            //We want to use the ImageSOurce object when saving so we temporarily save it and then let it get serialized.
            mPersistedImageSource = mImageSource;
            mImageSource = null;
        }

        /// <summary>
        /// Restores the source moved aside by OnSaving and marks the object as saved.
        /// </summary>
        public void OnSaved(IObjectStore store, IObjectRecord record)
        {
            //Re-instate the ImageSOurce object.
            mImageSource = mPersistedImageSource;
            mPersistedImageSource = null;
            Dirty = false;
        }

        /// <summary>
        /// Reconnects the source saved separately by OnSaving; a missing record throws. A new
        /// instance id is taken as at construction.
        /// </summary>
        public void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            mImageSource = (ImageSource)store.Get(mImageSourceStorageId);
            if (mImageSource == null)
                throw new Exception(string.Format("ImageEdits.OnLoaded: no ImageSource with id = {0} was found.", mImageSourceStorageId));
            mImageEditsID = Interlocked.Increment(ref mLastImageEditsID);
        }

        public DateTime LastModified { get; set; }

        public long DBRecordId { get; set; }

        /// <summary>
        /// Serialized with this object; it is the link OnLoaded uses to find the source.
        /// </summary>
        private string mImageSourceStorageId;
        /// <summary>
        /// Holds the source only between OnSaving and OnSaved.
        /// </summary>
        [NonSerialized]
        private ImageSource mPersistedImageSource;

        public bool Dirty { get { return mDirty; } set { mDirty = value; } }

        #endregion

        #region IEditImage Members


        /// <summary>
        /// Mask editing is provided by the source; null when it does not supply one or there is no
        /// source.
        /// </summary>
        public IDoMaskEdits GetMaskEditor()
        {
            ISupplyMaskEditor supplier = mImageSource as ISupplyMaskEditor;
            if (null != supplier)
                return supplier.GetMaskEditor();

            return null;
        }

        #endregion
    }
}
