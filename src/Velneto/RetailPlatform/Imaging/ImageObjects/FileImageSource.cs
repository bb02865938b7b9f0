/*
 * Represents one user image file as a source for image transform chains. It learns the file's
 * size, orientation, input type and color space once, the first time any property needs them:
 * GetImageInformation points a single static file reader at the file, reads the largest resolution
 * and the metadata, and caches the results per instance. Because that reader is shared by every
 * instance and its CurrentImage is switched per call, each setup or metadata read holds the static
 * mFileReaderLock, while mImageInformationLock guards each instance's own state.
 * DoIdentifyTransforms and AddFileSource use the cached facts to build chains (thumbnail,
 * screen-size or target resolution, reorient, ROI crop, embedded profile conversion). Other
 * members copy the file and its associated mask file for orders and archives, and save or restore
 * the cached facts through business-object rows and ROX sources so that a reload can skip probing
 * the file.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Text;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.BusinessObjects.Inserters;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.PerformanceLogging;

using ImxRawImageSource          = IMXRAWIMAGESOURCECTRLLib.IImxRawImageSource;
using ImxColorSpace              = IMXRAWIMAGESOURCECTRLLib.ImxColorSpace;
using ImxPixelOrganization       = IMXRAWIMAGESOURCECTRLLib.ImxPixelOrganization;
using ImxOrientation             = IMXREORIENTOPERATIONCTRLLib.ImxOrientation;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public class FileImageSource : ImageSource, IFileImageSource, IApplyMaskGenerator, IConvertObject, IConvertToROXObject, IGetChains,
        IImageDataSupplier, IImageSource2, IImageSource, ISource2, ISource, IImageSource3, IImageSourceHealthCheck, IImageResolutionSupplier,
        IInitTransforms, IInitTransforms2, ILoadFromBusinessObject, ILoadFromROXObject<ROX.Source>, IOverrideSourceColorSpace, IRenderable2,
        IRenderable, ISummarize, ISupplyMaskEditor, IImageDataSupplier2, IPersistentObject, IDisposable, IConvertToCustomerProject, IPrepareForLowResImage
    {
        #region Constants
        /// <summary>
        /// Appended to the copied file's base name in createFilePath to name the copied associated
        /// file, e.g. copy "C:\o\img.jpg" with mask "m.png" gives "C:\o\img_Associated.png".
        /// </summary>
        private const string COPIED_ASSOCIATED_FILE_SUFFIX = "_Associated";
        /// <summary>
        /// Inserted before the extension when SaveToArchiveItem derives low-res names; the main
        /// low-res name always ends in ".jpg", the associated one keeps its own extension.
        /// </summary>
        private const string LOW_RES_FILE_SUFFIX           = "_LowRes";
        #endregion
        
        #region Statics
        /// <summary>
        /// Guards every use of the shared reader below. Because CurrentImage is a single property
        /// on one static object, any sequence that sets it and then reads resolutions or metadata
        /// must hold this lock from start to end, or another instance could switch files in
        /// between.
        /// </summary>
        protected static Lock                     mFileReaderLock        = new Lock();
        /// <summary>
        /// Created lazily by CreateSharedReader and shared by all instances; it stays null when
        /// creation or the interface casts fail, and callers then return false or null instead of
        /// probing.
        /// </summary>
        protected static FileReaderLib.IFileReaderActiveX mFileReader    = null;
		/// <summary>
		/// Same underlying object as mFileReader, cast to its metadata interface; it is set and
		/// cleared together with the other two.
		/// </summary>
		protected static FileReaderLib.IEKCMetaDataRead   mMetaDataReader = null;
		/// <summary>
		/// Same object again, cast to its attribute interface; used to ask whether a thumbnail
		/// exists and at which resolution index.
		/// </summary>
		protected static FileReaderLib.IEKCAttributesEx   mFileReaderAttr = null;
        /// <summary>
        /// Built once by the first GetInputTypeRedirections call: input type name mapped to a table
        /// of camera-model substring to replacement input type. It is not rebuilt afterwards, so
        /// later setting changes are not seen.
        /// </summary>
        protected static Hashtable                mInputTypeRedirections = null;
		/// <summary>
		/// Zero means not yet read; AddFileSource fills it from ScreenResSize (default 600) the
		/// first time a LARGE chain is built, and the value is then kept for all instances.
		/// </summary>
		protected static int                      mTargetScreenResSize   = 0;
		private   static int                      mMinScreenResSize      = 0;
		/// <summary>
		/// Filled lazily from ShortDimMinScreenResSize (default 200) the first time a screen-res
		/// resample size is calculated.
		/// </summary>
		private   static int                      mShortDimMinSize       = 0;
		/// <summary>
		/// Evaluated once when the type initializes: true when the FileImageSource event log level
		/// is above 2, which enables a log line for every metadata lookup and cache hit.
		/// </summary>
		protected static bool                     mLogMetaDataReads      = Cfg.GetInt("EventLogLevels", "FileImageSource", 2) > 2;
        /// <summary>
        /// Stays null until the first time the reader fails to open a file;
        /// SetFileReaderCurrentImage then decides once, from the RecoverWebPImages setting and
        /// whether the converter executable exists, and keeps that answer for the process.
        /// </summary>
        private   static bool?                    msRecoverWebPImages    = null;
        /// <summary>
        /// Qualified path of the converter executable, set only when recovery is enabled.
        /// </summary>
        private   static String                   msDWebP                = null;
        /// <summary>
        /// How long a single conversion may run, default 5000 ms, read together with the flag
        /// above.
        /// </summary>
        private   static int                      msRecoverWebPImagesTimeoutInMilliseconds = 0;
		#endregion
		
		#region Members
		/// <summary>
		/// Built by CreateInputHelper; stays null when the enhance mode is null or
		/// "PrintScan-Color", or when creating it throws.
		/// </summary>
		protected   IInputHelper                  mHelper = null;
        protected   string                        mAssociatedFileName = null;
        protected   string                        mCopiedAssociatedFileName = null;
		/// <summary>
		/// True once GetImageInformation has finished, or has decided the file is unreadable; from
		/// then on the setters for file names and SetSourceColorSpace refuse changes, and the probe
		/// is not repeated.
		/// </summary>
		protected   bool                          mSourceWasSetup = false;
		/// <summary>
		/// The outcome of the last probe; only meaningful while mSourceWasSetup is true.
		/// </summary>
		protected   bool                          mImageOK = false;
		protected   string                        mFileSourceLabel = null;
		protected   string                        mInputType = null;
		protected   string                        mSourceColorSpace = null;
		/// <summary>
		/// Largest non-thumbnail resolution of the file in its stored orientation; the width/height
		/// getters swap these for quarter turns.
		/// </summary>
		protected   int                           mImageWidth = 0;
        protected   int                           mImageHeight = 0;
		/// <summary>
		/// Mask dimensions cached by GetMaskImageWidthAndHeight; both zero means not yet measured,
		/// and ChangeAssociatedFileName resets them.
		/// </summary>
		protected   int                           mMaskImageWidth = 0;
        protected   int                           mMaskImageHeight = 0;
		/// <summary>
		/// Orientation applied by the SourceReorient step. It comes from the file's metadata during
		/// probing, from a loaded row or ROX source, or from the Rotation setter.
		/// </summary>
		protected   ImxOrientation                mOrientation = ImxOrientation.IMX_NO_REORIENTATION;
		/// <summary>
		/// Set by LoadFromROXObject so the next probe keeps the loaded orientation instead of
		/// reading it from metadata; a successful probe clears it again.
		/// </summary>
		protected   bool                          mOrientationSetDuringLoadFromROX = false;
		/// <summary>
		/// Per-file metadata cache keyed by metadata name. GetMetaData_internal stores every
		/// lookup, including empty results, so a key that failed once is not asked again.
		/// </summary>
		protected   Hashtable                     mMetaData = null;
		/// <summary>
		/// True once CheckForEmbeddedThumbnail has reached a decision; the decision and the
		/// thumbnail fields below are then reused until a load resets them.
		/// </summary>
		protected   bool                          mCheckedEmbeddedThumbnail = false;
		protected   bool                          mUseEmbeddedThumbnail = false;		
		protected   int                           mThumbWidth = 0;
        protected   int                           mThumbHeight = 0;
		/// <summary>
		/// Crop of the thumbnail as fractions of its size; the defaults 0, 0, 1, 1 mean the whole
		/// thumbnail, and DoIdentifyTransforms adds crop steps only when width or height differs
		/// from 1.
		/// </summary>
		protected   double                        mThumbCropX = 0;
		protected   double                        mThumbCropY = 0;
		protected   double                        mThumbCropW = 1;
		protected   double                        mThumbCropH = 1;
		/// <summary>
		/// Pixel size for the thumbnail resample step; zero in either field means no resample.
		/// </summary>
		protected   int                           mThumbResampleWidth = 0;
		protected   int                           mThumbResampleHeight = 0;
		protected   string                        mMyOnRampEnhanceMode = null;
		protected   Roi                           mRoi = null;
		protected   string                        mEmbeddedProfilePath = null;

		/// <summary>
		/// Per-instance lock for setup state and file-name changes; LoadFromROXObject swaps in a
		/// fresh object.
		/// </summary>
		protected	Lock						  mImageInformationLock = new Lock();
	
		// For FileImageSource sources, we want a 'resolution' on which we can display transforms.
		protected ImageSize                       mImageSize;

		/// <summary>
		/// We need a flag which inidicates whether we have checked for an embedded profile or not, i.e.,
		/// we need to be able to differentiate between null and 'checked for and didn't exist'.
		/// </summary>
		protected Nullable<Boolean>				  mHasEmbeddedProfile = null;
		#endregion
		
		#region CTORS
		/// <summary>
		/// Each constructor sets ApplyRoiToMask to true and takes the enhance mode from the global
		/// ImageSource.OnRampEnhanceMode; the ones without a profile argument derive the profile
		/// path from settings.
		/// </summary>
		public FileImageSource() 
		{ 
			mOriginalSourceFileName = null; 
			mMyOnRampEnhanceMode    = ImageSource.OnRampEnhanceMode;
            SetEmbeddedProfilePathBasedOnConfig();
            ApplyRoiToMask          = true;
		}
		public FileImageSource(string sourceFileName) 
		{ 
			mOriginalSourceFileName = sourceFileName;
			mMyOnRampEnhanceMode    = ImageSource.OnRampEnhanceMode;
            SetEmbeddedProfilePathBasedOnConfig();
            ApplyRoiToMask          = true;
		}
		public FileImageSource(string sourceFileName, string inputType)
		{
			mInputType              = inputType;
			mOriginalSourceFileName = sourceFileName;
			mMyOnRampEnhanceMode    = ImageSource.OnRampEnhanceMode;
            SetEmbeddedProfilePathBasedOnConfig();
            ApplyRoiToMask          = true;
		}
		
		/// <summary>
		/// This constructor does not consult settings for the profile path: the caller's path is
		/// qualified through PathAccessor, and a null or empty argument leaves the source with no
		/// profile path.
		/// </summary>
		public FileImageSource(string sourceFileName, string inputType, string embeddedProfilePath)
		{
			mEmbeddedProfilePath    = embeddedProfilePath;
			mInputType              = inputType;
			mOriginalSourceFileName = sourceFileName;
			mMyOnRampEnhanceMode    = ImageSource.OnRampEnhanceMode;
            
            if (!string.IsNullOrEmpty(mEmbeddedProfilePath))
            {
                mEmbeddedProfilePath = PathAccessor.Qualify(mEmbeddedProfilePath);
            }
            ApplyRoiToMask          = true;
		}
        #endregion

		#region Primary Interfaces

        /// <summary>
        /// Gets and sets the associated filename of this file image source (e.g., the associated file that is used as a mask if
        /// this image is processed in certain modes of the image-enhance transform).
        /// </summary>
        public string AssociatedFileName
        {
            get 
            { 
                return mAssociatedFileName; 
            }
            
            // Once a name is set and the file has been probed, a change throws; otherwise the
            // value goes through ChangeAssociatedFileName, which may delete a previously generated
            // mask and stores an empty string as null.
            set 
            {
                lock (mImageInformationLock)
                {
				    if (mAssociatedFileName != null && mSourceWasSetup)
				    {
					    throw new Exception("FileImageSource does not support changing AssociatedFileName once it is set and has been used");
				    }
				    ChangeAssociatedFileName(value);
                }
            }
        }

        /// <summary>
        /// Gets and sets the associated filename of this file image source (e.g., the associated file that is used as a mask if
        /// this image is processed in certain modes of the image-enhance transform) AFTER the associated file has been copied to
        /// the inner folder Processed_Order_10_CurrentOrder
        /// </summary>
        public string CopiedAssociatedFileName
        {
            get
            {
                return mCopiedAssociatedFileName;
            }

            // Follows the same rule as AssociatedFileName, but stores the value directly without
            // touching traits or mask files; an empty string becomes null.
            set
            {
                lock (mImageInformationLock)
                {
                    if (mCopiedAssociatedFileName != null && mSourceWasSetup)
                    {
                        throw new Exception("FileImageSource does not support changing mCopiedAssociatedFileName once it is set and has been used");
                    }

                    if ((value != null) && (value.Length > 0))
                    {
                        mCopiedAssociatedFileName = value;
                    }
                    else
                    {
                        mCopiedAssociatedFileName = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets whether the file type allows screen-res caching (always yes for basic image. no for Plugin images w/ Dia Mask)
        /// </summary>
        public Boolean AllowScreenResCache
        {
            // With no associated file screen-res results may be cached; with a mask they may be
            // cached only when the AllowMaskResample setting is on.
            get 
            { 
                if (mAssociatedFileName.IsNullOrEmpty())
                {
                    return true;
                }
                else if (Cfg.GetBool("FileSourceSettings\\Setup", "AllowMaskResample", false))
                {
                    return true;
                }
                return false; 
            }
        }

        /// <summary>
        /// When false, DoIdentifyTransforms leaves the ROI crop off the mask chain and off PNG
        /// background chains; GenerateMask turns it off when the generator has already cropped to
        /// the ROI.
        /// </summary>
        public bool ApplyRoiToMask
        {
            get;
            protected set;
        }

        /// <summary>
        /// Builds the copied primary path through the base overload and, when a mask exists but has
        /// no copied name yet, names the mask copy beside it using COPIED_ASSOCIATED_FILE_SUFFIX
        /// and the mask's own extension.
        /// </summary>
        protected override string createFilePath(Int32 nOrderID)
		{
	        string originalName = GetOriginalFileName(OriginalFileNameContext.ORIGINAL_ALL);

			mCopiedFileName = createFilePath(nOrderID, originalName);

            //  AssociatedFileName may not be set when CopiedFileName is set, as it may
            //  not exist.
            if ((mCopiedAssociatedFileName == null) && (mAssociatedFileName != null))
            {
                string extension  = System.IO.Path.GetExtension(mAssociatedFileName);
                string folderPath = System.IO.Path.GetDirectoryName(mCopiedFileName);
                string basename   = System.IO.Path.GetFileNameWithoutExtension(mCopiedFileName);

                mCopiedAssociatedFileName = folderPath + "\\" + basename + COPIED_ASSOCIATED_FILE_SUFFIX + extension;
            }

			return mCopiedFileName;
		}
        
        /// <summary>
        /// Copies the primary file through the base class, then the mask through FileHelper; it
        /// returns the first error message, or null when both copies succeeded or no mask exists.
        /// </summary>
        protected override string WriteData()
		{
            string errMsg = null;
            string associatedErrMsg = null;

            // First copy the primary file
            if ((mCopiedFileName == null) || (mCopiedFileName != null && mDataWasCopied == false))
            {
                errMsg = base.WriteData();
            }
            if (errMsg != null)
            {
                return errMsg;
            }
			
            // Now copy the associated file (if it has one)
            if (!string.IsNullOrEmpty(mAssociatedFileName))
            {
                // The mask copy is gated by the same mDataWasCopied flag as the primary file; no
                // separate flag tracks the mask.
                if ((mCopiedAssociatedFileName == null) || (mCopiedAssociatedFileName != null && mDataWasCopied == false))
                {
                    associatedErrMsg = FileHelper.WriteData(mAssociatedFileName, mCopiedAssociatedFileName, Log);
                }
            }
            // On a mask copy failure only the copied mask name is cleared, so the next
            // createFilePath derives it again; the already copied primary file stays in place.
            if (associatedErrMsg != null)
            {
                // don't delete original file until order gets converted. Just set to null.
                mCopiedAssociatedFileName = null;
                return associatedErrMsg;
            }

            return null;
		}

        public override void WriteDataToArchiveAssets()
        {
            WriteDataToArchiveAssets((string)null);
        }

        /// <summary>
        /// uses ArchiveResourceManager.Instance.FileCopyStrategy.DoCopyOf to copy the orginal and
        /// associated files into the archive's assets folder.
        /// </summary>
        public override void WriteDataToArchiveAssets(string copiedFileNamePrefix)
        {
            if (mDataWasCopied == false)
            {
                mCopiedFileName = ArchiveResourceManager.Instance.FileCopyStrategy.DoCopyOf(this.OriginalFileName, copiedFileNamePrefix, this.AssociatedFileName, out mCopiedAssociatedFileName);
                mDataWasCopied = (mCopiedFileName != null);
                Log.LogInfo("{0}::SaveToArchiveItem copied {1} to {2} and the associated file {3} to {4}.", 
                    this.ToString(), this.OriginalFileName, this.CopiedFileName, this.AssociatedFileName, this.CopiedAssociatedFileName);
            }
        }

        /// <summary>
        /// Under mWritingDataLock, deletes both copies and resets the names and flag, so a later
        /// WriteData or archive save copies the files again.
        /// </summary>
        public override void DeleteCopiedFile()
        {
            lock (mWritingDataLock)
            {
                if (true == mDataWasCopied)
                {
                    DeleteCopiedFile(mOriginalSourceFileName, mCopiedFileName);
                    mCopiedFileName = null;
                    DeleteCopiedFile(mAssociatedFileName, mCopiedAssociatedFileName);
                    mCopiedAssociatedFileName = null;
                    mDataWasCopied = false;
                }
            }
        }

		/// <summary>
		/// Probes the file once and caches the outcome. The unlocked check keeps repeated property
		/// reads cheap; the second check under the reader lock stops two threads from probing the
		/// same instance. The steps run in order because each one reads what the previous one left:
		/// the reader must point at this file before sizes are read, and the metadata cache must
		/// exist before GetInputType fills it.
		/// </summary>
		protected virtual bool GetImageInformation()
		{
			if (mSourceWasSetup)
			{
				return mImageOK;
			}

            
			// With neither a copy nor an original name there is nothing to open; the method
			// returns without marking the source set up, so a later call tries again once a name
			// is assigned.
			if ((mDataWasCopied == false) && (GetOriginalFileName(OriginalFileNameContext.ORIGINAL_OBVIOUS) == null))
			{
				return false;
			}

			lock (FileImageSource.mFileReaderLock)
			{
                if (mSourceWasSetup)
                {
                    return mImageOK;
                }

				mImageOK = false;
				this.Dirty = true;

				try
				{
					SetupSharedFileReader(OriginalFileNameContext.ORIGINAL_OBVIOUS);
					if (FileImageSource.mFileReader == null)
					{
						return false;
					}

					// Must follow SetupSharedFileReader directly, because it reads the resolution
					// table of whatever file the shared reader currently has open.
					GetMaxWidthAndHeight();

					// A fresh cache is created before GetInputType, since every
					// GetMetaData_internal call writes into it.
					mMetaData = new Hashtable();
					GetInputType();
					string filename = GetOriginalFileName(OriginalFileNameContext.ORIGINAL_OBVIOUS) != null ? GetOriginalFileName(OriginalFileNameContext.ORIGINAL_OBVIOUS) : "null-string";
					string inputType = mInputType != null ? mInputType : "null-string";
					Log.LogInfo("File: \"{0}\", Input Type: \"{1}\"", filename, inputType);
                    
					// A helper failure returns before mSourceWasSetup is set, so the whole probe
					// runs again on the next call.
					if (CreateInputHelper() == false)
					{
						return false;
					}

					// The label depends on SourceColorSpace, which GetInputType has already
					// computed and cached.
					mFileSourceLabel = GetFileSourceLabel();

					// A ROX load supplies its own orientation and skips this block; otherwise the
					// orientation is reset and, when HonorMetadataRotation is on, taken from the
					// file's orientation metadata.
					if (mOrientationSetDuringLoadFromROX == false)
					{
						mOrientation = ImxOrientation.IMX_NO_REORIENTATION;
						if (HonorMetadataRotation) 
						{
							string orientation = GetMetaData_internal("ImageContainer.Orientation");

							SetOrientationFromMetaData(orientation);
						}

					}

					mImageOK = true;					
					mSourceWasSetup = true;
					mOrientationSetDuringLoadFromROX = false;
				}
				catch(System.Exception ex)
				{
					if (GetOriginalFileName(OriginalFileNameContext.ORIGINAL_OBVIOUS) != null)
					{
						this.Log.LogErr("Caught exception in FileImageSource.GetImageInformation for file \"{0}\": {1}", GetOriginalFileName(OriginalFileNameContext.ORIGINAL_OBVIOUS), ex.ToString());
					}
					else
					{
						this.Log.LogErr("Caught exception in FileImageSource.GetImageInformation: {1}", ex.ToString());
					}
					mHelper = null;
                    // If the file exists, or was copied, the failure is treated as a bad file: the
                    // source is marked set up with mImageOK false so it is not probed again on
                    // every property read. A missing file leaves it unmarked, so a later call can
                    // retry.
                    if (mDataWasCopied || System.IO.File.Exists(GetOriginalFileName(OriginalFileNameContext.ORIGINAL_OBVIOUS)))
                    {
                        //  The source was bad, so we will not attempt to set it up again.
                        mSourceWasSetup = true;
                    }
				}

                Dirty = true;
                return mImageOK;
            }
		}

		/// <summary>
		/// Maps a one-character metadata value '1' to '8' onto ImxOrientation; any other single
		/// character resets to no reorientation, while null or longer strings leave mOrientation
		/// untouched.
		/// </summary>
		protected void SetOrientationFromMetaData(string orientation)
		{
			if (orientation != null)
			{
				if (orientation.Length == 1)
				{
					char o = orientation[0];
					switch (o)
					{
						case '1':
						{
							mOrientation = ImxOrientation.IMX_NO_REORIENTATION;
							break;
						}
						case '2':
						{
							mOrientation = ImxOrientation.IMX_REFLECT_VERT;
							break;
						}
						case '3':
						{
							mOrientation = ImxOrientation.IMX_ROTATE_180;
							break;
						}
						case '4':
						{
							mOrientation = ImxOrientation.IMX_REFLECT_HORZ;
							break;
						}
						case '5':
						{
							mOrientation = ImxOrientation.IMX_ROTATE_270_REFLECT_HORZ;
							break;
						}
						case '6':
						{
							mOrientation = ImxOrientation.IMX_ROTATE_270;
							break;
						}
						case '7':
						{
							mOrientation = ImxOrientation.IMX_ROTATE_270_REFLECT_VERT;
							break;
						}
						case '8':
						{
							mOrientation = ImxOrientation.IMX_ROTATE_90;
							break;
						}
						default:
						{
							mOrientation = ImxOrientation.IMX_NO_REORIENTATION;
							break;
						}
					}
				}
			}
		}
						
		/// <summary>
		/// True only when embedded profiles are in use, this source has chosen its embedded
		/// thumbnail, thumbnails without a profile are allowed, and the resolution is changing to
		/// or from SMALL. For example, after a SMALL chain built from the thumbnail, a LARGE
		/// request resets, so the color space is worked out again for a chain that must apply the
		/// profile.
		/// </summary>
		protected bool ShouldResetImageInformation(ImageSize sourceRes)
		{
			if (UseEmbeddedProfile == false)
			{
				return false;
			}
			if (mUseEmbeddedThumbnail == false)
			{
				return false;
			}
			if (AllowEmbeddedThumbnailWithoutApplyingEmbeddedProfile == false)
			{
				return false;
			}
			if (sourceRes == mImageSize)
			{
				return false;
			}
			if ((sourceRes != ImageSize.SMALL) && (mImageSize != ImageSize.SMALL))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Forces the next GetImageInformation to probe again and to recompute input type and color
		/// space; the sizes and metadata cache remain until that probe replaces them.
		/// </summary>
		protected void ResetImageInformation()
		{
			mSourceWasSetup = false;
			mInputType = null;
			mSourceColorSpace = null;
		}

		/// <summary>
		/// Creates the reader through TransformHostThread.New and casts it to its three interfaces;
		/// a failure at either stage is logged, and any cast failure nulls all three statics so
		/// they never disagree.
		/// </summary>
		protected void CreateSharedReader()
		{
			object o = null;
			try
			{
				o = TransformHostThread.New("FileReader.FileReader");
			}
			catch(System.Exception ex)
			{
				Log.LogErr("Caught exception when creating FileReader.FileReader: {0}", ex.ToString());
				return;
			}

			try
			{
				FileImageSource.mFileReader    = (FileReaderLib.IFileReaderActiveX)o;
				FileImageSource.mMetaDataReader = (FileReaderLib.IEKCMetaDataRead) o;
				FileImageSource.mFileReaderAttr = (FileReaderLib.IEKCAttributesEx) o;
			}
			catch(System.Exception ex)
			{
				Log.LogErr("Caught exception when QI'ing for interfaces on FileReader.FileReader object: {0}", ex.ToString());
				FileImageSource.mFileReader    = null;
				FileImageSource.mMetaDataReader = null;
				FileImageSource.mFileReaderAttr = null;
			}
		}

		/// <summary>
		/// Asks the current file for its has-thumbnail attribute; any exception, including one from
		/// a null attribute interface, is treated as "no thumbnail". The caller must hold the
		/// reader lock with the reader on the right file.
		/// </summary>
		protected virtual bool CheckForThumbnailOnSharedReader()
		{
			try
			{
				bool thumbIsPresent = (bool) FileImageSource.mFileReaderAttr.GetAttributeEx(FileReaderLib.COM_ATTRIBUTE_TAG.COM_ATTRIBUTE_HASTHUMBNAIL);
				return thumbIsPresent;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Decides once whether a SMALL chain may use the file's embedded thumbnail, and computes
		/// the crop and resample needed. Example: image 3000x2000, thumbnail 160x120. The
		/// aspect-correct width is 120*3000/2000 = 180, 20 pixels off, so the height is trimmed to
		/// 160*2000/3000 = 106, crop 0.883 centred. Since 106 is within 2 of 107 and the thumbnail
		/// is 120 high, it snaps to 107 (crop 0.892, offset 0.054), and no resample is needed.
		/// </summary>
		protected bool CheckForEmbeddedThumbnail()
		{
			if (mCheckedEmbeddedThumbnail)
			{
				return mUseEmbeddedThumbnail;
			}

			lock (FileImageSource.mFileReaderLock)
			{
				if (mCheckedEmbeddedThumbnail)
				{
					return mUseEmbeddedThumbnail;
				}
				mUseEmbeddedThumbnail = false;
				mThumbWidth = 0;
				mThumbHeight = 0;
				mThumbCropX = 0;
				mThumbCropY = 0;
				mThumbCropW = 1;
				mThumbCropH = 1;
				mThumbResampleWidth = 0;
				mThumbResampleHeight = 0;

				if (UseEmbeddedThumbnail == false)
				{
					mCheckedEmbeddedThumbnail = true;
					return false;
				}
				// A source with an associated mask never uses the thumbnail, since its chains must
				// line up with the mask.
				if (mAssociatedFileName.IsNullOrEmpty() == false)
				{
					mCheckedEmbeddedThumbnail = true;
					return false;
				}

				// The flag is raised only for this probe, so SourceColorSpace sees the SMALL
				// thumbnail case while probing; ResetImageInformation then discards the input type
				// and color space worked out this way, and the next probe computes them fresh. The
				// probe also refreshes mImageWidth and mImageHeight, which the checks below need.
				mUseEmbeddedThumbnail = true;
				bool ok = GetImageInformation();
				ResetImageInformation();
				mUseEmbeddedThumbnail = false;

				if (!ok)
				{
					mCheckedEmbeddedThumbnail = true;
					return false;
				}
				if (AllowEmbeddedThumbnailWithoutApplyingEmbeddedProfile == false)
				{
					// This platform disallows the thumb-without-profile behavior required by the image-enhance transform.
					if (HasEmbeddedProfile == true)
					{
						mCheckedEmbeddedThumbnail = true;
						return false;
					}
				}
                try 
                { 
				    if (!GetThumbnailWidthAndHeight())
				    {
					    mCheckedEmbeddedThumbnail = true;
					    return false;
				    }

				    // From here the early returns hand back mUseEmbeddedThumbnail, which is still
				    // false at this point, so they all mean "do not use the thumbnail".
				    int thumbMinSize = ThumbnailMinPixels;
                    if ((mThumbWidth < thumbMinSize) || (mThumbHeight < thumbMinSize))
                    {
                        mCheckedEmbeddedThumbnail = true;
                        return mUseEmbeddedThumbnail;
                    }

				    // Unless mixed orientations are allowed, a portrait thumbnail of a landscape
				    // image, or the reverse, is rejected.
				    if (!AllowMixedOrientations)
				    {
					    if (mThumbWidth < mThumbHeight)
					    {
						    if (mImageWidth > mImageHeight)
						    {
							    mCheckedEmbeddedThumbnail = true;
							    return mUseEmbeddedThumbnail;
						    }
					    }
					    else
					    {
						    if (mImageWidth < mImageHeight)
						    {
							    mCheckedEmbeddedThumbnail = true;
							    return mUseEmbeddedThumbnail;
						    }
					    }
				    }

				    // Integer arithmetic: the thumbnail width that would match the image's aspect
				    // ratio at the thumbnail's height, truncated.
				    int thumbWidthIfIAdjustedForAspectRatio = mThumbHeight * mImageWidth / mImageHeight;
				    int aspectAdjustmentPixels = System.Math.Abs(mThumbWidth - thumbWidthIfIAdjustedForAspectRatio);

				    // Differences of up to 2 pixels are accepted as rounding, so no crop is added
				    // for them.
				    bool needToAdjustForAspectRatio = (aspectAdjustmentPixels > 2);
				    if (needToAdjustForAspectRatio)
				    {
					    if (CropEmbeddedThumbnail == false)
					    {
						    mCheckedEmbeddedThumbnail = true;
						    return mUseEmbeddedThumbnail;
					    }
				    }

                    int mThumbUsableWidth       = mThumbWidth;
                    int mThumbUsableHeight      = mThumbHeight;

                    if (needToAdjustForAspectRatio)
				    {
					    // The thumbnail is too wide, so its width is trimmed and centred;
					    // otherwise its height is trimmed. For 4:3 thumbnail 160x120 of a 1:1
					    // image, the width 120 gives crop 0.75 at offset 0.125.
					    if (thumbWidthIfIAdjustedForAspectRatio < mThumbWidth)
					    {
						    mThumbUsableWidth = thumbWidthIfIAdjustedForAspectRatio;
						    mThumbCropW = (double)mThumbUsableWidth / (double)mThumbWidth;
						    mThumbCropX = (1D - mThumbCropW) / 2D;
					    }
					    else
					    {
						    mThumbUsableHeight = mThumbWidth * mImageHeight / mImageWidth;
						    mThumbCropH = (double)mThumbUsableHeight / (double)mThumbHeight;
						    mThumbCropY = (1D - mThumbCropH) / 2D;
					    }
				    }

				    // After cropping, either side below MinUsablePixels (default 85) rejects the
				    // thumbnail.
				    int minUsablePixels = MinUsablePixels;
				    if ((mThumbUsableWidth < minUsablePixels) || (mThumbUsableHeight < minUsablePixels))
				    {
					    mCheckedEmbeddedThumbnail = true;
					    return mUseEmbeddedThumbnail;
				    }

				    // A usable side that falls 1 or 2 pixels short of MinPixelsNoResample (default
				    // 107) is widened to it by cropping less, if the thumbnail is big enough, so a
				    // needless resample is avoided.
				    int minPixelsNoResample = MinPixelsNoResample;
				    if ((mThumbUsableWidth < minPixelsNoResample) && (mThumbUsableWidth >= (minPixelsNoResample - 2)) && (mThumbWidth >= minPixelsNoResample))
				    {
					    mThumbUsableWidth = minPixelsNoResample;
					    mThumbCropW = (double)mThumbUsableWidth / (double)mThumbWidth;
					    mThumbCropX = (1D - mThumbCropW) / 2D;
				    }
				    if ((mThumbUsableHeight < minPixelsNoResample) && (mThumbUsableHeight >= (minPixelsNoResample - 2)) && (mThumbHeight >= minPixelsNoResample))
				    {
					    mThumbUsableHeight = minPixelsNoResample;
					    mThumbCropH = (double)mThumbUsableHeight / (double)mThumbHeight;
					    mThumbCropY = (1D - mThumbCropH) / 2D;
				    }

				    // A side still below the threshold triggers a resample, sized by
				    // ThumbResampleAmount.
				    if ((mThumbUsableWidth < minPixelsNoResample) || (mThumbUsableHeight < minPixelsNoResample))
				    {
					    bool absoluteResampleAmount;
					    int absolutePixels;
					    double resampleFactor;

					    ThumbResampleAmount(out absoluteResampleAmount, out absolutePixels, out resampleFactor);

					    // Absolute mode sets the shorter side to absolutePixels and scales the
					    // other by the full image's aspect ratio, e.g. usable 100x75 of a
					    // 4000x3000 image with 107 gives 142x107. Factor mode scales both, e.g.
					    // "3x" turns 100x75 into 300x225.
					    if (absoluteResampleAmount)
					    {
						    if (mThumbUsableWidth < mThumbUsableHeight)
						    {
							    mThumbResampleWidth = absolutePixels;
							    mThumbResampleHeight = absolutePixels * mImageHeight / mImageWidth;
						    }
						    else
						    {
							    mThumbResampleHeight = absolutePixels;
							    mThumbResampleWidth = absolutePixels * mImageWidth / mImageHeight;
						    }
					    }
					    else
					    {
						    mThumbResampleWidth = (int)((double)mThumbUsableWidth * resampleFactor);
						    mThumbResampleHeight = (int)((double)mThumbUsableHeight * resampleFactor);
					    }

				    }

				    mUseEmbeddedThumbnail = true;

				}
				catch (System.Exception ex)
				{
					// Any failure while measuring or deciding counts as "do not use the
					// thumbnail", and that decision is cached.
					Log.LogErr("Caught exception in FileImageSource.CheckForThumbnail: {0}", ex.ToString());
					mCheckedEmbeddedThumbnail = true;
					return false;
				}
				
				mCheckedEmbeddedThumbnail = true;
				return mUseEmbeddedThumbnail;
			}
		}
		#endregion

		#region ISource Interface & Supporting Function Definitions
		/// <summary>
		/// A name that is set cannot change after probing; an empty string is stored as null.
		/// </summary>
		public override string OriginalFileName 
		{ 
			get 
			{ 
				return mOriginalSourceFileName; 
			}
			set 
			{
                lock (mImageInformationLock)
                {
				    if (mOriginalSourceFileName != null && mSourceWasSetup)
				    {
					    throw new Exception("FileImageSource does not support changing OriginalFileName once it is set and has been used");
				    }

				    if ((value != null) && (value.Length > 0))
				    {
					    mOriginalSourceFileName = value;
				    }
				    else
				    {
					    mOriginalSourceFileName = null;
				    }
                }
			} 
		}
		/// <summary>
		/// Hands out a clone of the helper so caller edits cannot change this source's helper; null
		/// when probing fails or the helper has no managed transforms.
		/// </summary>
		public override IImageEditHelper EditHelper 
		{ 
			get 
			{ 
                lock (mImageInformationLock)
                {
				    if (GetImageInformation() == false)
				    {
					    return null;
				    }

				    if (mHelper == null || !mHelper.HasManagedTransforms())
				    {
					    return null;
				    }

				    return (IImageEditHelper)((ICloneable)mHelper).Clone();
                }
            }
        }
		/// <summary>
		/// Reading this property triggers the one-time probe, so its cost on first access includes
		/// opening the file.
		/// </summary>
		public override bool HasImageData
		{
			get 
			{
                lock (mImageInformationLock)
                {
				    if (GetImageInformation() == false)
				    {
					    return false;
				    }
				    return true;
                }
			}
		}
        public override bool CanGetImageData
        {
            get { return HasImageData; }
        }
		/// <summary>
		/// Only the four plain rotations map to a value; the reflected orientations log an error
		/// and report Rotate_0.
		/// </summary>
		public override ImageRotation Rotation
		{
			get 
			{ 
				ImageRotation d = ImageRotation.Rotate_0;
                lock (mImageInformationLock)
                {
				    if (GetImageInformation() == false)
				    {
					    return ImageRotation.Rotate_0;
				    }

				    switch (mOrientation)
				    {
					    case ImxOrientation.IMX_NO_REORIENTATION:
					    {
						    d = ImageRotation.Rotate_0;
						    break;
					    }
					    case ImxOrientation.IMX_ROTATE_90:
					    {
						    d = ImageRotation.Rotate_90;
						    break;
					    }
					    case ImxOrientation.IMX_ROTATE_180:
					    {
						    d = ImageRotation.Rotate_180;
						    break;
					    }
					    case ImxOrientation.IMX_ROTATE_270:
					    {
						    d = ImageRotation.Rotate_270;
						    break;
					    }
					    default:
						    Log.LogErr("FileImageSource.ImageRotation.Get, invalid rotation value: " + mOrientation);
						    break;
				    }
                }
                return d;
            }
			// Any ROI is turned by the difference between the new and current enum values, with a
			// negative difference wrapped by adding 360; for integer values 90 and 270 the
			// difference of -180 becomes 180. Reflections are replaced by the plain rotation that
			// was set.
			set 
			{
                lock (mImageInformationLock)
                {
				    if (GetImageInformation() == false)
				    {
					    return;
				    }

				    if (mRoi != null)
				    {
					    int n = ((int)value) - ((int)Rotation);
					    int rotate = (n < 0) ? (360 + n) : n;
					    mRoi.Rotate(rotate);
				    }

				    switch (value)
				    {
					    case ImageRotation.Rotate_0:
					    {
						    mOrientation = ImxOrientation.IMX_NO_REORIENTATION;
						    break;
					    }
					    case ImageRotation.Rotate_180:
					    {
						    mOrientation = ImxOrientation.IMX_ROTATE_180;
						    break;
					    }
					    case ImageRotation.Rotate_270:
					    {
						    mOrientation = ImxOrientation.IMX_ROTATE_270;
						    break;
					    }
					    case ImageRotation.Rotate_90:
					    {
						    mOrientation = ImxOrientation.IMX_ROTATE_90;
						    break;
					    }
					    default:
						    Log.LogErr("FileImageSource.ImageRotation.Set, invalid rotation value: " + value);
						    break;
				    }
                }
			}
		}			
		/// <summary>
		/// These report the orientation-adjusted, ROI-scaled size from MaxVerticalResolution and
		/// MaxHorizontalResolution.
		/// </summary>
		public override double Height { get { return this.MaxVerticalResolution;  } }
		public override double Width  { get { return this.MaxHorizontalResolution;} }
		/// <summary>
		/// Derived from Rotation, so a reflected orientation reads as PORTRAIT.
		/// </summary>
		public override Velneto.RetailPlatform.Imaging.Common.Orientation Orientation 
		{ 
			get 
			{
				switch (Rotation)
				{
					case ImageRotation.Rotate_0:
					{
						return Velneto.RetailPlatform.Imaging.Common.Orientation.PORTRAIT;
					}
					case ImageRotation.Rotate_90:
					{
						return Velneto.RetailPlatform.Imaging.Common.Orientation.LANDSCAPE;
					}
					case ImageRotation.Rotate_180:
					{
						return Velneto.RetailPlatform.Imaging.Common.Orientation.INVERTED_PORTRAIT;
					}
					case ImageRotation.Rotate_270:
					{
						return Velneto.RetailPlatform.Imaging.Common.Orientation.INVERTED_LANDSCAPE;
					}
				}
				return Velneto.RetailPlatform.Imaging.Common.Orientation.PORTRAIT;
			}
			// Each known value is routed through the Rotation setter, so the ROI is rotated as
			// well; an unknown value throws ArgumentException.
			set
			{
				Velneto.RetailPlatform.Imaging.Common.Orientation o = value;

				switch (o)
				{
					case Velneto.RetailPlatform.Imaging.Common.Orientation.PORTRAIT:
					{
						Rotation = ImageRotation.Rotate_0;
						break;
					}
					case Velneto.RetailPlatform.Imaging.Common.Orientation.LANDSCAPE:
					{
						Rotation = ImageRotation.Rotate_90;
						break;
					}
					case Velneto.RetailPlatform.Imaging.Common.Orientation.INVERTED_PORTRAIT:
					{
						Rotation = ImageRotation.Rotate_180;
						break;
					}
					case Velneto.RetailPlatform.Imaging.Common.Orientation.INVERTED_LANDSCAPE:
					{
						Rotation = ImageRotation.Rotate_270;
						break;
					}
					default:
					{
						throw new ArgumentException("Attempt to set unrecognized value (" + value + ") for FileImageSource.Orientation", "Orientation");
					}				
				}
			}
		}
		/// <summary>
		/// Takes the instance lock and then the reader lock, in the same order as the other paths
		/// that use both. A cached value is returned first; otherwise the shared reader is pointed
		/// back at this file, because another instance may have moved it, before the lookup.
		/// </summary>
		public override string GetMetaData(string keyName)
		{
            lock (mImageInformationLock)
            {
				lock (FileImageSource.mFileReaderLock)
				{
					if ((mDataWasCopied == false) && (GetOriginalFileName(OriginalFileNameContext.ORIGINAL_OBVIOUS) == null))
					{
						return null;
					}

					// A missing cache means the file has not been probed; the probe creates the
					// cache.
					if (mMetaData == null)
					{
						// This is something we will try once. If the first one fails, we are done. OK?
						GetImageInformation();
					}
					if (mMetaData.ContainsKey(keyName))
					{
						if (mLogMetaDataReads)
						{
							Log.LogInfo("FileImageSource.GetMetaData:\r\nKey: \"{0}\"\r\nReturning Cached Value: \"{1}\"\r\nOriginalFileName: \"{2}\"\r\nCopiedFileName: \"{3}\"",
								keyName != null ? keyName : "null-string",
								mMetaData[keyName] != null ? mMetaData[keyName] : "null-string",
								this.OriginalFileName != null ? this.OriginalFileName : "null-string",
								this.CopiedFileName != null ? this.CopiedFileName : "null-string");
						}
						string metaDataVal = (string) mMetaData[keyName];
					
						return metaDataVal;
					}
					
					SetupSharedFileReader(OriginalFileNameContext.ORIGINAL_OBVIOUS);

					if (FileImageSource.mFileReader == null)
					{
						return null;
					}

					string ret = GetMetaData_internal(keyName);
				
					return ret;
				}
			}
		}
		/// <summary>
		/// Turns the reader's nested result into a string and caches it. The outer array holds
		/// entries of three elements with the value at the last index. Arrays of byte, Int16 or
		/// Int32 are joined with commas (bytes 1, 0, 2 give "1,0,2"); other values use ToString.
		/// With several entries the last one wins; entries of another length, or a null result,
		/// give "".
		/// </summary>
		protected virtual string GetMetaData_internal(string keyName)
		{
			string ret = null;
			object o = null;
			try
			{
				o = FileImageSource.mMetaDataReader.GetMetaData(keyName);
					
				if (o != null)
				{
					Array arrayofAttributes = (Array)o;
					// Get 2nd level array
					foreach(Array attributes in arrayofAttributes)
					{
						int low  = attributes.GetLowerBound(0);
						int high = attributes.GetUpperBound(0);
						if (((high - low) + 1) == 3)
						{
							// Value in [2]
							Type t = attributes.GetValue(high).GetType();

							if (t.IsArray)
							{
								// array, multi-valued, comma seperated.
								ret = "";
								Array valueArray = (Array)attributes.GetValue(high);
								int valueArrayLow = valueArray.GetLowerBound(0);
								int valueArrayHigh = valueArray.GetUpperBound(0);
								int valueArrayCount =  valueArray.Length;
								Type vt = valueArray.GetValue(0).GetType();
							
								if (vt.Equals(typeof(System.Byte)))
								{
									for(int i=0;i<valueArrayCount;i++)
									{
										ret += (System.Byte)(valueArray.GetValue(i));
										if (i < (valueArrayCount - 1))
										{
											ret += ",";
										}
									}
								}
								else if (vt.Equals(typeof(System.Int16)))
								{
									for(int i=0;i<valueArrayCount;i++)
									{
										ret += (System.Int16)(valueArray.GetValue(i));
										if (i < (valueArrayCount - 1))
										{
											ret += ",";
										}
									}
								}
								else if (vt.Equals(typeof(System.Int32)))
								{
									for(int i=0;i<valueArrayCount;i++)
									{
										ret += (int)(valueArray.GetValue(i));
										if (i < (valueArrayCount - 1))
										{
											ret += ",";
										}
									}
								}
								else
								{
									ret = valueArray.ToString();
								}
							}
							else
							{
								// non-array, single-valued
								ret = attributes.GetValue(high).ToString();
							}
						}
						else
						{						
							ret = "";
						}
					}
				}
				else
				{
					ret = "";
				}
			}
			catch(System.Exception ex)
			{
                // For ".jpg" files a failure is logged as a warning, cached as "" and returned
                // before the detailed read log below; other files also cache "", but through the
                // normal path.
                if (this.OriginalFileName != null)
                {
                    string extension = System.IO.Path.GetExtension(this.OriginalFileName).ToLower();

                    if (extension != null && extension == ".jpg")
                    {    
                        Log.LogWarn("Exception in FileImageSource.GetMetaData_internal:\r\nKey: \"{0}\"\r\nOriginalFileName: \"{1}\"\r\nCopiedFileName: \"{2}\"\r\nFileReader.CurrentImage: \"{3}\"\r\nException: {4}",
                            keyName != null ? keyName : "null-string",
                            this.OriginalFileName != null ? this.OriginalFileName : "null-string",
                            this.CopiedFileName != null ? this.CopiedFileName : "null-string",
                            FileImageSource.mFileReader.CurrentImage != null ? FileImageSource.mFileReader.CurrentImage : "null-string",
                            ex.ToString());
                        ret = "";
                        mMetaData[keyName] = ret;
                        return ret;
                    }
                }
				ret = "";

			}
		
			if (mLogMetaDataReads)
			{
				Log.LogInfo("FileImageSource.GetMetaData_internal:\r\nKey: \"{0}\"\r\nReturning Value: \"{1}\"\r\nOriginalFileName: \"{2}\"\r\nCopiedFileName: \"{3}\"\r\nFileReader.CurrentImage: \"{4}\"",
					keyName != null ? keyName : "null-string",
					ret != null ? ret : "null-string",
					this.OriginalFileName != null ? this.OriginalFileName : "null-string",
					this.CopiedFileName != null ? this.CopiedFileName : "null-string",
					FileImageSource.mFileReader.CurrentImage != null ? FileImageSource.mFileReader.CurrentImage : "null-string");
			}
			mMetaData[keyName] = ret;

			return ret;
		}
		
		/// <summary>
		/// Extracts the ICC profile bytes from the current file's metadata and writes them to
		/// outputPath, replacing any file already there. It expects an array whose first entry
		/// holds three elements with a byte array last; any other shape, an empty array, or a
		/// failure returns false. The shared reader must already be pointed at this image.
		/// </summary>
		protected virtual bool GetEmbeddedProfile(string outputPath)
		{
			object o = null;
			try
			{
				String keyName = "DigitalProcess.ICCProfile";
				o = FileImageSource.mMetaDataReader.GetMetaData(keyName);
				
				if (o == null)
				{
					return false;
				}
			}
			catch (System.Exception ex)
			{
				string s = ex.Message; 
				return false;
			}

			FileStream outStream = null;
			BinaryWriter writer = null;
			try
			{
				object[] oa1 = (object[])o;
				if (oa1.Length <= 0)
				{
					return false;
				}
				
				object[] oa2 = (object[])oa1[0];
				if (oa2.Length != 3)
				{
					return false;
				}

				byte[] bytes = (byte[])oa2[2];
				if (bytes.Length <= 0)
				{
					return false;
				}

				// FileMode.Create truncates an existing file, so a profile extracted again
				// overwrites the earlier copy.
				outStream = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
				writer = new BinaryWriter(outStream);
				writer.Write(bytes);
			}
			catch (System.Exception ex)
			{
				Log.LogErr("Exception caught in FileImageSource.GetEmbeddedProfile(\"{0}\"): {1}", outputPath, ex.ToString());
				return false;
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
				if (outStream != null)
				{
					outStream.Close();
				}
			}
			return true;
		}
	
		public override DeviceSourceType CaptureDeviceType { get { return DeviceSourceType.DigitalImage; } }

		/// <summary>
		/// The cached type is returned without probing; before probing, the probe supplies it, and
		/// "Unknown" comes back when the probe fails.
		/// </summary>
		public override string InputTypeIdentifier
		{ 
			get 
			{
                lock (mImageInformationLock)
                {
                    if (mInputType != null)
				    {
					    return mInputType;
				    }
				    if (GetImageInformation() == false)
				    {
					    return "Unknown";
				    }
				    return mInputType;
                }
			}
		}
		/// <summary>
		/// The same four sizes are offered for every file, whatever resolutions the file actually
		/// holds.
		/// </summary>
		public override ImageSize[] GetAvailableResolutions()
		{
			ImageSize[] arr = {ImageSize.FULL, ImageSize.SMALL, ImageSize.LARGE, ImageSize.TARGET};
			return arr;
		}
		/// <summary>
		/// Holds the instance lock around the base call so probing and chain building do not
		/// interleave with name or ROI changes on another thread.
		/// </summary>
		public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
            lock (mImageInformationLock)
            {
                base.IdentifyTransforms(xformList, sourceRes, editExclusions);
            }
        }
		public override void IdentifyTransforms2(ITransformList xformList, ImageSize sourceRes, string editExclusions, object clientData)
		{
            lock (mImageInformationLock)
            {
                base.IdentifyTransforms2(xformList, sourceRes, editExclusions, clientData);
            }
        }
		/// <summary>
		/// Quarter turns, and by the default case also the combined rotate-and-reflect
		/// orientations, swap width and height; the result is then scaled by the ROI width.
		/// Example: 4000x3000 rotated 90 with ROI width 0.5 gives 3000*0.5 = 1500.
		/// </summary>
		public override int MaxHorizontalResolution 
		{ 
			get 
			{ 
                lock (mImageInformationLock)
                {
				    int width;

				    if (GetImageInformation() == false)
				    {
					    return 0;
				    }

				    switch (mOrientation)
				    {
					    case ImxOrientation.IMX_NO_REORIENTATION:
					    case ImxOrientation.IMX_ROTATE_180:
					    case ImxOrientation.IMX_REFLECT_VERT:
					    case ImxOrientation.IMX_REFLECT_HORZ:
					    {
						    width = mImageWidth;
						    break;
					    }
					    case ImxOrientation.IMX_ROTATE_90:
					    case ImxOrientation.IMX_ROTATE_270:
					    default:
					    {
						    width = mImageHeight;
						    break;
					    }
				    }
				    int calculatedWidth = (int)((double)width * (((mRoi==null)?1.0:mRoi.Width) )) ; 
				    return calculatedWidth;
                }
            }
        }
		/// <summary>
		/// Mirrors MaxHorizontalResolution: swapped for quarter turns and the default case, then
		/// scaled by the ROI height and truncated.
		/// </summary>
		public override int MaxVerticalResolution 
		{ 
			get 
			{
                lock (mImageInformationLock)
                {
				    int height;

				    if (GetImageInformation() == false)
				    {
					    return 0;
				    }

				    switch (mOrientation)
				    {
					    case ImxOrientation.IMX_NO_REORIENTATION:
					    case ImxOrientation.IMX_ROTATE_180:
					    case ImxOrientation.IMX_REFLECT_VERT:
					    case ImxOrientation.IMX_REFLECT_HORZ:
					    {
						    height = mImageHeight;
						    break;
					    }
					    case ImxOrientation.IMX_ROTATE_90:
					    case ImxOrientation.IMX_ROTATE_270:
					    default:
					    {
						    height = mImageWidth;
						    break;
					    }
				    }
				    int calculatedHeight = (int)(height * (((mRoi==null)?1.0:mRoi.Height) ));
				    return calculatedHeight;
                }
			}
		}
		/// <summary>
		/// Runs the checks needed before an order is converted. It always returns null; the outcome
		/// goes to err and is stored in mLastErr for AddObjectToOrder.
		/// </summary>
		public override BusinessObjects.IBusinessObj PrepareForConversion(BusinessObjects.IBusinessObj order,
	        ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// Note, if you change the following code, you may also need to change the 
			// logic in AddObjectToOrder
			
			// Before almost anything else, let's see if we are supposed to simulate user input issues...
			if (Cfg.GetBool("FileSourceSettings", "SimulateBadUserInput", false))
			{        
				// The file's base name without extension is looked up under the BadFiles key, so
				// every file with that base name in any folder is failed.
				string fileName = System.IO.Path.GetFileNameWithoutExtension(this.OriginalFileName);
				if (Cfg.GetBool("FileSourceSettings\\BadFiles", fileName, false))
				{
					Log.LogWarn("SIMULATING 'BAD USER INPUT' ERROR FOR IMAGE \"{0}\"", this.OriginalFileName);
					mOrder   = order;
					err      = ConversionErrorType.USER_INPUT_FAILURE;
					mLastErr = err;
					return null;
				}
			}
			
			base.PrepareForConversion(order, check, out err);
			if (err != ConversionErrorType.OK)
			{
				return null;
			}
			
			lock (mImageInformationLock)
			{
				if (GetImageInformation() == false)
				{
					// The error is USER_INPUT_FAILURE so Applicaiton Frameworks can interrupt the processing. 
					err = ConversionErrorType.USER_INPUT_FAILURE;
					mLastErr = err;
					return null;
				}
			}
			// we want to eliminate the source dependency to the TEMP dir input folder then move the file to save folder.
			if (HasEmbeddedProfile == true)
			{
				// An empty result from the move keeps the old path.
				string temp = MoveEmbeddedProfileFileToSaveFolder(mEmbeddedProfilePath);
				if (string.IsNullOrEmpty(temp) == false)
				{
					mEmbeddedProfilePath = temp;
				}
			}

			// The readability check runs against the source label from probing, so it depends on
			// GetImageInformation having succeeded above.
			if (CheckSourceReadabilityDuringShoppingCartConversion)
			{
				bool readable = CheckSourceReadability(mFileSourceLabel);

				if (readable == false)
				{
					err = ConversionErrorType.USER_INPUT_FAILURE;
					mLastErr = err;
					Log.LogErr("While in FileImageSource.PrepareForConversion, CheckSourceReadability failed order with Id {0} ", order.Id);
					return null;
				}
			}

			mLastErr = err;
			return null;
		}
		
		/// <summary>
		/// Idempotent per order: a second call with the same order object returns the business
		/// object and error recorded by the first call, including a recorded failure.
		/// </summary>
		public override BusinessObjects.IBusinessObj AddObjectToOrder(BusinessObjects.IBusinessObj order, BusinessObjects.IBusinessObj relatedObject,
	        ICheckConversionCancellation check, out ConversionErrorType err)
		{			
			// Each failure path below records the order, a null business object and the error, so
			// a repeat call returns that same failure instead of trying again.
			if (mOrder != null)
			{
				// if the object has already been added, then return the bussiness object
				if (object.ReferenceEquals(mOrder, order) == true)
				{
					err = mLastErr;
					return mBO;
				}
			}

			// Before almost anything else, let's see if we are supposed to simulate user input issues...
			if (Cfg.GetBool("FileSourceSettings", "SimulateBadUserInput", false))
			{        
				string fileName = System.IO.Path.GetFileNameWithoutExtension(this.OriginalFileName);
				if (Cfg.GetBool("FileSourceSettings\\BadFiles", fileName, false))
				{
					Log.LogWarn("SIMULATING 'BAD USER INPUT' ERROR FOR IMAGE \"{0}\"", this.OriginalFileName);
					mOrder   = order;
					mBO      = null;
					err      = ConversionErrorType.USER_INPUT_FAILURE;
					mLastErr = err;
					return null;
				}
			}

			lock (mImageInformationLock)
			{
				if (GetImageInformation() == false)
				{
					mOrder   = order;
					mBO      = null;
					err      = ConversionErrorType.USER_INPUT_FAILURE;
					mLastErr = err;					
					return null;
				}
			}

			try
			{
				// The copy is written before insertion, so CopiedFileName and
				// CopiedAssociatedFileName are set when DoAddObjectToOrder reads them.
				WriteDataToFile((Int32)order.Id, false);
			}
			catch (System.Exception ex)
			{
				mOrder   = order;
				mBO      = null;
				err      = ConversionErrorType.USER_INPUT_FAILURE;
				mLastErr = err;
				Log.LogErr("While in FileImageSource.AddObjectToOrder, WriteDataToFile failed: {0}", ex.ToString());
				return null;
			}
			
			if (CheckSourceReadabilityDuringShoppingCartConversion)
			{
				bool readable = CheckSourceReadability(mFileSourceLabel);

				if (readable == false)
				{
					mOrder   = order;
					mBO      = null;
					err      = ConversionErrorType.USER_INPUT_FAILURE;
					mLastErr = err;					
					return null;
				}
			}

			IBusinessObj newFrame = base.AddObjectToOrder(order, relatedObject, check, out err);

			// set the capture time to that in the meta data
			if (newFrame != null)
			{
				IRow frame = newFrame as IRow;
				if (frame != null)
				{
					// The capture time falls back to the file-creation time; the value is copied
					// into the frame only when it has exactly 19 characters in the pattern
					// NNNN:NN:NN NN:NN:NN with digits for N.
					string meta = GetMetaData("SceneContent.ImageCaptureDateTime.ImageCaptureDateTime");
					if (meta == null || meta.Length == 0)
					{
						meta = GetMetaData("DigitalProcess.ImageFileCreationDateTime");
					}
					if (meta != null && meta.Length > 0)
					{
						if (meta.Length != 19)
						{
							Log.LogWarn("Capture time string \"{0}\" from meta data is not the standard length (19) -- it will be ignored", meta);
						}
						else
						{
							// The two all-blank 19-character patterns are skipped silently,
							// without the format warning.
							if (meta == "    :  :     :  :  " || meta == "                   ")
							{
								// Ignore network camera's screwy image capture time (which is blank)
							}
							else
							{
								if (!char.IsDigit(meta[0]) || !char.IsDigit(meta[1]) ||
									!char.IsDigit(meta[2]) || !char.IsDigit(meta[3]) ||
									(meta[4] != ':')  ||
									!char.IsDigit(meta[5]) || !char.IsDigit(meta[6]) ||
									(meta[7] != ':')  ||
									!char.IsDigit(meta[8]) || !char.IsDigit(meta[9]) ||
									(meta[10] != ' ') ||
									!char.IsDigit(meta[11]) || !char.IsDigit(meta[12]) ||
									(meta[13] != ':')  ||
									!char.IsDigit(meta[14]) || !char.IsDigit(meta[15]) ||
									(meta[16] != ':')  ||
									!char.IsDigit(meta[17]) || !char.IsDigit(meta[18]) )
								{
									Log.LogWarn("Capture time string \"{0}\" from meta data is not in standard format YYYY:MM:DD hh:mm:ss -- it will be ignored", meta);
								}
								else
								{
									try
									{
										frame["capturetime"] = meta;
									}
									catch (System.Exception ex)
									{
										Log.LogWarn("Exception when setting frame's capture time to \"{0}\": {1}", meta, ex.ToString());
									}
								}
							}
						}
					}
				}
			}

            return newFrame;
		}

		/// <summary>
		/// Collects the file names, sizes and cached facts, then makes a single
		/// AddUserImageToOrder3 call; err stays OTHER_FAILURE unless that call returns.
		/// </summary>
		protected override BusinessObjects.IBusinessObj DoAddObjectToOrder(BusinessObjects.IBusinessObj order, BusinessObjects.IBusinessObj media,
	        out ConversionErrorType err)
		{
			IBusinessObj newObj = null;
			
			err = ConversionErrorType.OTHER_FAILURE;

			IInsertUserInput inserter = null;
			try
			{
				inserter = this.Inserter;
				if (inserter == null)
				{
					Log.LogErr("Null inserter object in ImageFileSource.DoAddObjectToOrder");
					return null;
				}
			}
			catch(System.Exception ex)
			{
				Log.LogErr("Exception caught in ImageSource.DoAddObjectToOrder when getting inserter: {0}", ex.ToString());
				return null;
			}

			IInsertUserImage3 uii = inserter as IInsertUserImage3;
			if (uii == null)
			{
				Log.LogErr("While in ImageFileSource.DoAddObjectToOrder, inserter object does not implement IInsertUserImage");
				return null;
			}

			string factoryID = null;
			string origFilename = null;
			string copiedFilename = null;
			string origAssociatedFilename = null;
			string copiedAssociatedFilename = null;
			string embeddedProfileFilename = null;
			int rotationAmount = 0;
			string roiAmount = null;
			string inputType = null;
			string colorSpace = null;
			string imageSourceTag = null;
			string onrampEnhanceMode = null;
			
			try
			{
				factoryID               = this.FactoryID;
				origFilename            = this.OriginalFileName;
				copiedFilename          = this.CopiedFileName;
				origAssociatedFilename  = this.AssociatedFileName;
				copiedAssociatedFilename = this.CopiedAssociatedFileName;
				// Passing true may move the extracted profile into the save folder and update
				// mEmbeddedProfilePath.
				embeddedProfileFilename = EmbeddedProfileFileNameForConvert(true);
				// Reflected orientations read as Rotate_0 through the Rotation getter, so only
				// plain rotation is stored here.
				rotationAmount          = (int)this.Rotation;
				roiAmount               = (mRoi == null)?null:mRoi.ToString();
				inputType               = InputTypeIdentifier;
				colorSpace              = OnDiskColorSpace;
				imageSourceTag          = ImageSourceTag;
				onrampEnhanceMode       = EffectiveOnRampEnhanceMode;
			}
			catch(System.Exception ex)
			{
				Log.LogErr("Exception caught in ImageSource.DoAddObjectToOrder when getting misc. characteristics of image: {0}", ex.ToString());
				return null;
			}

			try
			{
				newObj = (IBusinessObj)uii.AddUserImageToOrder3(
					order,
					media,
					factoryID,
					origFilename,
					
					copiedFilename,
					origAssociatedFilename,
					copiedAssociatedFilename,
					embeddedProfileFilename,
					mImageWidth,
					
					mImageHeight,
					rotationAmount,
					roiAmount,
					inputType,
					
					colorSpace,
					imageSourceTag,
					onrampEnhanceMode,
					mAttributes);
			}
			catch(System.Exception ex)
			{
				Log.LogErr("Exception caught in ImageSource.DoAddObjectToOrder when calling AddUserImageToOrder against inserter: {0}", ex.ToString());
				return null;
			}
			err = ConversionErrorType.OK;
			return newObj;
		}

		/// <summary>
		/// Restores the source from a saved frame row. When the first image row holds all the
		/// cached facts, they are installed without opening the file; otherwise the file is probed
		/// and an unreadable file throws. Either way image rows and edits are then registered with
		/// the loader.
		/// </summary>
		public override void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, 
                       LoadedData ld)
		{
			mSourceWasSetup = true; // Because CreateInputHelper uses mInputType.
			
			base.LoadFromBusinessObject(orderObj, busObj, parentObj, tracker, ld); // NOTE: no 'lock' here!

			string name = ((IBusinessObj)busObj).Name;
			// A "ProductInput" object stops after the base load, with mSourceWasSetup already true
			// and no image facts restored.
			if (name == "ProductInput")
			{
				return;
			}

			IRowCollectionBase imageCollectionRows = (IRowCollectionBase)((IRow)busObj).GetChild("ImageCollection");
			IRow[] rows = null;
			if (imageCollectionRows.IsGetAllRowsCollection)
			{
				rows = imageCollectionRows.FindRows();
			}
			else
			{
				rows = imageCollectionRows.GetRows(false);
			}
			// The first image row carries the saved facts; an empty collection throws, since
			// nothing could be restored.
			if (rows.Length <= 0)
			{
				throw new Exception("While in FileImageSource.LoadFromBusinessObject, busObj.GetChild(\"ImageCollection\") returned an empty collection (object id = " + ((IRow)busObj).Id.ToString() + ")");
			}

            mAssociatedFileName       = LoadAssociatedFileName((IRow)busObj);
            mCopiedAssociatedFileName = LoadCopiedAssociatedFileName(rows[0]);
			mEmbeddedProfilePath      = LoadEmbeddedProfileFileName(rows[0]);
			mHasEmbeddedProfile		  = HasEmbeddedProfileStateForLoad();

			int         width                     = (int)GetRowDouble(rows[0], "width", (double)0);
			int         height                    = (int)GetRowDouble(rows[0], "height", (double)0);
			int         cCRotation                = GetRowInt(rows[0], "CCRotation", -1);
			string      roiAmount                 = this.GetRowString(rows[0], "Roi", (string)null);
			String      inputType                 = this.GetRowString(rows[0], "InputType", (string)null);
            string      colorSpace                = this.GetRowString(rows[0], "ColorSpaceName", (string)null);
            string      imageSourceTag            = this.GetRowString(rows[0], "ImageSourceTag", (string)null);
            string      onRampEnhanceMode         = this.GetRowString(rows[0], "OnRampEnhanceMode", (string)null);
			
			// The fast path needs width and height above zero, a CCRotation of at least 0, and
			// non-null input type, color space and source tag; ROI and enhance mode may be absent.
			// A rotation other than 0, 90, 180 or 270 throws.
			if ((width > 0) && (height > 0) && (cCRotation >= 0) && 
				(inputType != null) && (colorSpace != null) && (imageSourceTag != null))
			{
				ImxOrientation orientation;
				switch (cCRotation)
				{
					case 0:
					{
						orientation = ImxOrientation.IMX_NO_REORIENTATION;
						break;
					}
					case 90:
					{
						orientation = ImxOrientation.IMX_ROTATE_90;
						break;
					}
					case 180:
					{
						orientation = ImxOrientation.IMX_ROTATE_180;
						break;
					}
					case 270:
					{
						orientation = ImxOrientation.IMX_ROTATE_270;
						break;
					}
					default:
						throw new Exception("In FileImageSource.LoadFromBusinessObject -- unexpected value " + cCRotation + " for Image business object's CCRotation field (not 0, 90, 180, or 270)");
				}

                mInputType          = inputType;
				mSourceColorSpace   = colorSpace;
				mImageWidth         = width;
				mImageHeight        = height;
				
				mOrientation        = orientation;
				mRoi                = (roiAmount == null) ? null : Roi.Parse(roiAmount);
				// An empty cache, so later metadata requests go to the reader instead of being
				// taken for a failed probe.
				mMetaData           = new Hashtable();
				
				mCheckedEmbeddedThumbnail = false;
				mUseEmbeddedThumbnail = false;
				mThumbWidth = 0;
				mThumbHeight = 0;
				mThumbCropX = 0;
				mThumbCropY = 0;
				mThumbCropW = 1;
				mThumbCropH = 1;
				mThumbResampleWidth = 0;
				mThumbResampleHeight = 0;

				// A null mode from the row makes CreateInputHelper leave mHelper null.
				mMyOnRampEnhanceMode = onRampEnhanceMode;

                mImageSourceTag     = imageSourceTag;
				mFileSourceLabel = GetFileSourceLabel(mSourceColorSpace, mImageSourceTag);

				CreateInputHelper();

				// mImageOK is set even if CreateInputHelper failed; the helper is then simply
				// absent.
				mImageOK = true;
			}
			else
			{
                lock (mImageInformationLock)
                {
                    // Cleared so GetImageInformation does not return at once because of the flag
                    // set at the top of this method.
                    mSourceWasSetup = false;
                    if (GetImageInformation() == false)
                    {
                        string filename = (GetOriginalFileName(OriginalFileNameContext.ORIGINAL_ALL) == null) ? "null-string" : GetOriginalFileName(OriginalFileNameContext.ORIGINAL_ALL);
                        string inputTypeStr = (mCopiedFileName == null) ? "null-string" : mCopiedFileName;
                        
                        throw new Exception("While in FileImageSource.LoadFromBusinessObject, GetImageInformation returned false. Original filename = \"" + filename + "\", Copied filename = \"" + inputTypeStr + "\"");
                    }
                }
			}

            // The row's "Image." attributes are loaded, and every image row is registered in
            // ld.ImageBOs by Id, not just the first one.
            BOAttributeList.GetAttributes(rows[0], mAttributes, "Image.");
			for (int i=0; i<rows.Length; ++i)
			{
				ld.ImageBOs.Add(rows[i].Id, rows[i]);
			}
			
			// Load image edits, if any, from BO
			IRowCollectionBase renditions = (IRowCollectionBase)((IRow)busObj).GetChild("ImageRenditionCollection");
			if (renditions.IsGetAllRowsCollection)
			{
				rows = renditions.FindRows();
			}
			else
			{
				rows = renditions.GetRows(false);
			}

			for (int i=0; i<rows.Length; ++i)
			{
				// Each rendition row restores one set of edits onto this source.
				ImageEdits.Load(orderObj, rows[i], this, tracker, ld);
			}
		}
        protected override string LoadOriginalFileName(IRow row)
        {
			return this.GetRowString(row, "originalfile", (string)null);
        }
        /// <summary>
        /// The copied name comes from the "imagefile" column of the first ImageCollection row, and
        /// an empty collection throws.
        /// </summary>
        protected override string LoadCopiedFileName(IRow row)
        {
			IRowCollectionBase imageCollectionRows = (IRowCollectionBase)row.GetChild("ImageCollection");
			IRow[] rows = null;
			if (imageCollectionRows.IsGetAllRowsCollection)
			{
				rows = imageCollectionRows.FindRows();
			}
			else
			{
				rows = imageCollectionRows.GetRows(false);
			}
			if (rows.Length <= 0)
			{
				throw new Exception("While in FileImageSource.LoadCopiedFileName, row.GetChild(\"ImageCollection\") returned an empty collection (object id = " + row.Id.ToString() + ")");
			}

            return this.GetRowString(rows[0], "imagefile", (string)null);
        }
        /// <summary>
        /// Both loaders read an "associatedfile" column, but from different rows: the original mask
        /// name from the frame row, the copied mask name from its first image row.
        /// </summary>
        protected virtual string LoadAssociatedFileName(IRow frame)
        {
			return this.GetRowString(frame, "associatedfile", (string)null);
        }
        protected virtual string LoadCopiedAssociatedFileName(IRow image)
        {
			return this.GetRowString(image, "associatedfile", (string)null);
        }
		protected virtual string LoadEmbeddedProfileFileName(IRow image)
		{
			return this.GetRowString(image, "embeddedprofilefile", (string)null);
		}

		/// <summary>
		/// Null and DBNull give the default; anything else is unboxed directly, so the field must
		/// hold a boxed int (a long would throw InvalidCastException).
		/// </summary>
		protected int GetRowInt(IRow row, string fieldName, int defaultVal)
		{
			object o = row[fieldName];
			if (o == null || System.Convert.IsDBNull(o))
			{
				return defaultVal;
			}
			return ((int)o);
		}
		/// <summary>
		/// Same rule for double: the stored value must be a boxed double, which
		/// LoadFromBusinessObject then truncates to an int size.
		/// </summary>
		protected double GetRowDouble(IRow row, string fieldName, double defaultVal)
		{
			object o = row[fieldName];
			if (o == null || System.Convert.IsDBNull(o))
			{
				return defaultVal;
			}
			return ((double)o);
		}

        /// <summary>
        /// The indent is built with a width format, e.g. indentCount 4 produces "{0,4}", which pads
        /// "" to four spaces; zero or negative gives no indent.
        /// </summary>
        public override string GetSummary(int indentCount)
		{
			string indent = "";
			if (indentCount > 0)
			{
				indent = string.Format("{0," + indentCount + "}", "");
			}
			StringBuilder sb = new StringBuilder();
			sb.Append(indent);
			sb.Append("FileImageSource\n");
			sb.Append(indent);
			sb.Append("{\n");
			DumpMembers(sb, indent + "    ");
			sb.Append(indent);
			sb.Append("}\n");
			return sb.ToString();
		}
		/// <summary>
		/// Writes this class's fields, then the base fields, then names and the helper summary; a
		/// null ROI is printed as a default Roi so the output is always present.
		/// </summary>
		protected override void DumpMembers(StringBuilder sb, string indent)
		{
			AppendSimple(sb, indent, "SourceWasSetup",                       mSourceWasSetup);
			AppendSimple(sb, indent, "ImageOK",                              mImageOK);
			AppendString(sb, indent, "FileSourceLabel",                    mFileSourceLabel);
			AppendString(sb, indent, "InputType",                          mInputType);
			AppendString(sb, indent, "SourceColorSpace",                  mSourceColorSpace);
			AppendSimple(sb, indent, "ImageWidth",                           mImageWidth);
			AppendSimple(sb, indent, "ImageHeight",                          mImageHeight);
			AppendSimple(sb, indent, "Orientation",                          mOrientation);			
			AppendSimple(sb, indent, "Roi",                                  (mRoi != null) ? mRoi : new Roi());
			AppendSimple(sb, indent, "CheckedEmbeddedThumbnail",             mCheckedEmbeddedThumbnail);
			AppendSimple(sb, indent, "UseEmbeddedThumbnail",                 mUseEmbeddedThumbnail);
			AppendSimple(sb, indent, "ThumbWidth",                           mThumbWidth);
			AppendSimple(sb, indent, "ThumbHeight",                          mThumbHeight);
			AppendSimple(sb, indent, "ThumbCropX",                           mThumbCropX);
			AppendSimple(sb, indent, "ThumbCropY",                           mThumbCropY);
			AppendSimple(sb, indent, "ThumbCropW",                           mThumbCropW);
			AppendSimple(sb, indent, "ThumbCropH",                           mThumbCropH);
			AppendSimple(sb, indent, "ThumbResampleWidth",                   mThumbResampleWidth);
			AppendSimple(sb, indent, "ThumbResampleHeight",                  mThumbResampleHeight);

			// Dump all the stuff in ImageSource
			base.DumpMembers(sb, indent);

            AppendString(sb, indent, "AssociatedFileName",                   (AssociatedFileName != null) ? AssociatedFileName : "");
            AppendString(sb, indent, "CopiedAssociatedFileName",             (CopiedAssociatedFileName != null) ? CopiedAssociatedFileName : "");
			AppendString(sb, indent, "EmbeddedProfilePath",					 (mEmbeddedProfilePath != null && mEmbeddedProfilePath.Length > 0)?mEmbeddedProfilePath:"");
			AppendString(sb, indent, "LowResFileName", (LowResFileName != null) ? LowResFileName : "");
			AppendString(sb, indent, "LowResAssociatedFileName", (LowResAssociatedFileName != null) ? LowResAssociatedFileName : "");

			if (mHelper == null)
			{
				sb.Append(indent);
				sb.Append("Helper = null\n");
			}
			else
			{
				sb.Append(indent);
				sb.Append("Helper = \n");
				sb.Append(((IImageEditHelper)mHelper).GetSummary(indent.Length + 4));
			}
		}
		
		public override string TypeOfSource		{ get { return "FileImageSource"; } }
		public override string FileExtension    { get { return null; } }
		#endregion

		#region Protected and Private - probably shouldn't need to overwrite
		/// <summary>
		/// The cached value is returned without locking. Otherwise the file is probed; if probing
		/// did not fill it, the reader is pointed back at this file under the reader lock and
		/// SourceColorSpace works it out.
		/// </summary>
		protected override string OnDiskColorSpace
		{
			get 
			{
			    if (mSourceColorSpace != null)
			    {
				    return mSourceColorSpace;
			    }

                lock (mImageInformationLock)
                {
				    if (GetImageInformation() == false)
				    {
					    return mSourceColorSpace;
				    }

				    if (mSourceColorSpace != null)
				    {
					    return mSourceColorSpace;
				    }
				    lock (FileImageSource.mFileReaderLock)
				    {
					    SetupSharedFileReader(OriginalFileNameContext.ORIGINAL_OBVIOUS);

					    if (FileImageSource.mFileReader == null)
					    {
						    return null;
					    }
					    return SourceColorSpace;

				    }
                }
			}
		}
		/// <summary>
		/// Comes from the constructor, the stored row, the ROX source or OnRampEnhanceModeOverride,
		/// never from the current global mode once set.
		/// </summary>
		protected override string EffectiveOnRampEnhanceMode
		{
			get 
			{
				return mMyOnRampEnhanceMode;
			}
		}
		/// <summary>
		/// Builds the source part of a chain in a fixed order: optional reset, note the resolution,
		/// decide on the thumbnail, probe, configure thumbnail or resolution steps, add the file
		/// source, then reorient, then crop the ROI.
		/// </summary>
		protected override void DoIdentifyTransforms(ITransformList xformList, ImageSize sourceRes, object clientData)
		{
			if (ShouldResetImageInformation(sourceRes))
			{
				ResetImageInformation();
			}

			// Must come before probing, because SourceColorSpace reads mImageSize to decide
			// whether the embedded profile applies.
			mImageSize = sourceRes;

			bool useEmbeddedThumbnail = false;
			// This class returns false for UseThumbnailResWhenSpecified, so every SMALL request
			// here considers the embedded thumbnail.
			if (sourceRes == ImageSize.SMALL && UseThumbnailResWhenSpecified == false)
			{
				useEmbeddedThumbnail = CheckForEmbeddedThumbnail();
			}
			
			if (GetImageInformation() == false)
			{
				return;
			}

			ITransform xform = null;
            Int32 maxPixels = -1;

			if (useEmbeddedThumbnail)
			{
				try
				{
					useEmbeddedThumbnail = AddThumbnailResToChain(xformList);
				}
				catch(System.Exception ex)
				{
					Log.LogErr("Exception caught when adding thumbnail res-select to chain: {0}", ex.ToString());
				}
				// Each thumbnail step clears the flag before trying and sets it again only on
				// success, so one failing step turns off the remaining steps and makes
				// AddFileSource read the full image instead.
				if (useEmbeddedThumbnail && (mThumbCropW != 1 || mThumbCropH != 1))
				{
					useEmbeddedThumbnail = false;
					try
					{
						xform = xformList["ThumbCrop"];
						IMXCROPOPERATIONCTRLLib.IImxCropOperation cropOp = (IMXCROPOPERATIONCTRLLib.IImxCropOperation) xform.Xform;
						cropOp.UnitOfMeasure = IMXCROPOPERATIONCTRLLib.ImxSpatialUnit.IMX_PERCENTAGE;
						cropOp.Xorigin = mThumbCropX;
						cropOp.Yorigin = mThumbCropY;
						cropOp.ImageWidth = mThumbCropW;
						cropOp.ImageHeight = mThumbCropH;
						useEmbeddedThumbnail = true;
					}
					catch(System.Exception ex)
					{
						Log.LogErr("Exception caught when adding thumbnail crop to chain: {0}", ex.ToString());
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
				// The no-op step reports the cropped size onward, e.g. a 160x120 thumbnail with
				// crop height 0.892 is reported as 160x107.
				if (useEmbeddedThumbnail && (mThumbCropW != 1 || mThumbCropH != 1))
				{
					useEmbeddedThumbnail = false;
					try
					{
						xform = xformList["ThumbNop"];
						IMXNOPOPERATIONCTRLLib.IImxNopOperation nopOp = (IMXNOPOPERATIONCTRLLib.IImxNopOperation) xform.Xform;
						nopOp.UnitOfMeasure = IMXNOPOPERATIONCTRLLib.ImxSpatialUnit.IMX_AS_GIVEN;
						nopOp.ImageWidth = (int)(((double) mThumbWidth) * mThumbCropW);
						nopOp.ImageHeight = (int)(((double) mThumbHeight) * mThumbCropH);
						nopOp.OverrideImageSize = true;
						nopOp.OverrideColorSpace = false;
						useEmbeddedThumbnail = true;
					}
					catch(System.Exception ex)
					{
						Log.LogErr("Exception caught when adding thumbnail no-op to chain: {0}", ex.ToString());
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
				if (useEmbeddedThumbnail && (mThumbResampleWidth != 0) && (mThumbResampleHeight != 0))
				{
					useEmbeddedThumbnail = false;
					try
					{
						xform = xformList["ThumbResample"];
						IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation resampleOp = (IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation) xform.Xform;
						resampleOp.UnitOfMeasure = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit.IMX_PIXELS;
						resampleOp.Mode = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingMode.IMX_SIMPLE;
						resampleOp.FixedScaling = true;
						resampleOp.ImageWidth = mThumbResampleWidth;
						resampleOp.ImageHeight = mThumbResampleHeight;
						resampleOp.Type = ThumbResampleType;
						useEmbeddedThumbnail = true;
					}
					catch(System.Exception ex)
					{
						Log.LogErr("Exception caught when adding thumbnail resample to chain: {0}", ex.ToString());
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
			}
			else if (sourceRes == ImageSize.SMALL)
			{
				// A SMALL chain without a thumbnail is built as LARGE, so AddFileSource applies
				// screen-res sizing instead.
				if (UseThumbnailResWhenSpecified == false)
				{
					sourceRes = ImageSize.LARGE;
				}
			}
			else if (sourceRes == ImageSize.TARGET)
			{
                // With HiResMaxPixels unset or at most zero the native resolution (relative index
                // 0) is selected here; a positive value leaves the choice to AddFileSource. Errors
                // are logged and rethrown.
                try
                {
                    maxPixels = Cfg.GetInt("FileSourceSettings\\Setup", "HiResMaxPixels", -1);
                    if (maxPixels <= 0)
                    {
                        xform = xformList["FileResSelect"];
                        IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation resSelectOp = (IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation)xform.Xform;
                        resSelectOp.UseFixedResolution = false;
                        resSelectOp.RelativeResolution = 0;
                    }
                }
				catch(System.Exception ex)
				{
					Log.LogErr("Exception caught when adding full-res res-select to chain: {0}", ex.ToString());
					throw;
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

			AddFileSource(xformList, sourceRes, useEmbeddedThumbnail, clientData, maxPixels);
			// Mask chains never reorient, and background chains whose list already holds the PNG
			// source skip it too.
			if (mOrientation != ImxOrientation.IMX_NO_REORIENTATION)
			{
				bool applyReorient = true;
				if (clientData != null && clientData is ChainSourceType)
				{
					if ((ChainSourceType)clientData == ChainSourceType.ASSOCIATED_FILE)
					{
						// Associated files are always assumed upright.
						applyReorient = false;
					}
					else if ((ChainSourceType)clientData == ChainSourceType.BACKGROUND)
					{
						ITransformList2 dupList = xformList as ITransformList2;
						if (dupList != null && dupList.Contains(FileSourceTransformLabelPng))
						{
							// It's a PNG image
							applyReorient = false;
						}
					}
				}
                
                if (applyReorient)
                {
                    try
                    {
                        xform = xformList["SourceReorient"];
                        IMXREORIENTOPERATIONCTRLLib.IImxReorientOperation reorientOp = (IMXREORIENTOPERATIONCTRLLib.IImxReorientOperation)xform.Xform;
                        reorientOp.Orientation = mOrientation;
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
            }
			// Mask and PNG background chains skip the crop only when ApplyRoiToMask is false; with
			// the default true every chain is cropped.
			if (mRoi != null)
			{
				bool applyCrop = true;
				if (ApplyRoiToMask == false && clientData != null && clientData is ChainSourceType)
				{
					if ((ChainSourceType)clientData == ChainSourceType.ASSOCIATED_FILE)
					{
						// This is the ImageEnhance mask, which will be cropped elsewhere if needed.
						applyCrop = false;
					}
					else if ((ChainSourceType)clientData == ChainSourceType.BACKGROUND)
					{
						ITransformList2 dupList = xformList as ITransformList2;
						if (dupList != null && dupList.Contains(FileSourceTransformLabelPng))
						{
							// It's a PNG image
							applyCrop = false;
						}
					}
				}
                
				if (applyCrop)
				{
					// Note that we crop after doing the resolution selection in its natural orientation
					try
					{
						xform = xformList["SourceCrop"];
						IMXCROPOPERATIONCTRLLib.IImxCropOperation sourceCrop = (IMXCROPOPERATIONCTRLLib.IImxCropOperation)xform.Xform;
						sourceCrop.Xorigin = mRoi.XLoc;
						sourceCrop.Yorigin = mRoi.YLoc;
						sourceCrop.ImageWidth = mRoi.Width;
						sourceCrop.ImageHeight = mRoi.Height;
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
			}
		}
		
		/// <summary>
		/// Adds the source transform for the chosen file, then at most one sizing step, then an
		/// embedded-profile conversion. Each step is looked up through the list indexer and
		/// released once configured; the finally block releases whatever reference is still held.
		/// </summary>
		protected virtual void AddFileSource(ITransformList xformList, ImageSize sourceRes, bool bUseEmbeddedThumbnail, object clientData, Int32 maxPixels)
		{
			ITransform xform = null;
			string filename;
			OriginalFileNameContext congtextToGet;

			// FULL, TARGET and LOW_RES all read the full-size context.
			if (sourceRes == ImageSize.SMALL)
			{
				congtextToGet = OriginalFileNameContext.ORIGINAL_USER_IMAGE_SMALL;				
			}
			else if (sourceRes == ImageSize.LARGE)
			{
				congtextToGet = OriginalFileNameContext.ORIGINAL_USER_IMAGE_LARGE;
			}
			else // must be IMG_RES_FULL or IMG_RES_TARGET
			{
				congtextToGet = OriginalFileNameContext.ORIGINAL_USER_IMAGE_FULL;
			}
			
			filename = ImageFileName(congtextToGet);

			// Find either the LOW or HIGH renditions image file (if we should), and if no file exists, default
			// back to the full rendition.
			string mainAssociatedFileName = mDataWasCopied ? mCopiedAssociatedFileName : mAssociatedFileName;
			// LOW_RES uses the low-res file only if it exists and, when there is a mask, only if
			// the low-res mask also exists; otherwise the chain falls back to FULL.
			if (sourceRes == ImageSize.LOW_RES)
			{
				if (!string.IsNullOrEmpty(LowResFileName) && File.Exists(LowResFileName))
				{
					if (string.IsNullOrEmpty(mainAssociatedFileName))
					{
						filename = LowResFileName;
					}
					else
					{
						if (!string.IsNullOrEmpty(LowResAssociatedFileName) && File.Exists(LowResAssociatedFileName))
						{
							filename = LowResFileName;
							mainAssociatedFileName = LowResAssociatedFileName;
						}
						else
						{
							sourceRes = ImageSize.FULL;
						}
					}
				}
				else
				{
					sourceRes = ImageSize.FULL;
				}
			}

            // A non-null clientData must be a ChainSourceType, since it is cast directly.
            ChainSourceType chainSourceType = ChainSourceType.User;
            if (clientData != null)
            {
                chainSourceType = (ChainSourceType)clientData;
            }

			string fileToUse = null;
			// See what type of source this is going to be
			if (chainSourceType == ChainSourceType.ASSOCIATED_FILE)
			{
				fileToUse = mainAssociatedFileName;
				if (fileToUse == null || fileToUse.Length == 0)
				{
					throw new Exception("No mask file has been associated with the user image \"" + OriginalFileName + "\"");
				}
			}
			else if (chainSourceType == ChainSourceType.BACKGROUND)
			{
				// If the associated filename is .PNG use that, otherwise, use identified file
				if (!mainAssociatedFileName.IsNullOrEmpty() && mainAssociatedFileName.EndsWith(".png", true, CultureInfo.InvariantCulture))
				{
					fileToUse = mainAssociatedFileName;
				}
				else
				{
					fileToUse = filename;
				}
			}
			else
			{
				fileToUse = filename;
			}

			try
			{
				// First, see if its RAW
				if (fileToUse.EndsWith(".raw", true, CultureInfo.InvariantCulture))
				{
					FileInfo fileInfo = new FileInfo(fileToUse);
					xform = xformList[FileSourceTransformLabelRaw];
					ImxRawImageSource rawImageSource = (ImxRawImageSource)xform.Xform;
				
					rawImageSource.Filename = fileToUse;
					if (mOrientation == ImxOrientation.IMX_ROTATE_270 || mOrientation == ImxOrientation.IMX_ROTATE_90)
					{
						rawImageSource.ImageWidth = mImageHeight;
						rawImageSource.ImageHeight = mImageWidth;
					}
					else
					{
						rawImageSource.ImageWidth = mImageWidth;
						rawImageSource.ImageHeight = mImageHeight;
					}
					long numPixels = ((long)mImageWidth) * ((long)mImageHeight);
					rawImageSource.Channels = (int)(fileInfo.Length / numPixels);
					rawImageSource.PixelOrganization = ImxPixelOrganization.IMX_PIXEL_PLANAR;
					if (rawImageSource.Channels == 1)
					{
						rawImageSource.ColorSpace = ImxColorSpace.IMX_MONOCHROME_8;
					}
					else if (rawImageSource.Channels == 3)
					{
						rawImageSource.ColorSpace = ImxColorSpace.IMX_RGB_8;
					}
					else
					{
						rawImageSource.ColorSpace = ImxColorSpace.IMX_UNKNOWN_COLORSPACE;
					}
				
					IMXPNGIMAGESOURCECTRLLib.IImxFileMgmt fileMgmt = rawImageSource as IMXPNGIMAGESOURCECTRLLib.IImxFileMgmt;
					if (fileMgmt != null)
					{
						fileMgmt.KeepImageFileOpen = false;
					}
				}
				else if (fileToUse.EndsWith(".png", true, CultureInfo.InvariantCulture) && chainSourceType != ChainSourceType.User)
				{
					// Ref chain sources that are PNG should use the faster PNG Source transform
					// Check out the PNG source to see how the chain needs to be expanded
					xform = TransformPool.CheckOut(FileSourceTransformLabelPng);
					PngSourceTransform pngxform = xform as PngSourceTransform;
					string colorTransform = null;
					if (pngxform == null)
					{
						Log.LogErr("PngSourceTransformPool.CheckOut(" + Identifier + ") did not return a PngSourceTransform for file=" + fileToUse);
					}
					else
					{
						pngxform.SetupSource(fileToUse);
						if (chainSourceType == ChainSourceType.ASSOCIATED_FILE)
						{
							if (pngxform.ColorSpace == PngSourceTransform.PngColorSpace.RGBA)
							{
								colorTransform = "ChannelSelect_LUM";
							}
							else if (pngxform.ColorSpace != PngSourceTransform.PngColorSpace.LUM)
							{
								Log.LogErr("PngSourceTransform for file=" + fileToUse + " has color space " + pngxform.ColorSpace + " for ChainSourceType is " + chainSourceType);
								xform.Release();
								xform = null;
							}
						}
						else if (chainSourceType == ChainSourceType.BACKGROUND)
						{
							if (((PngSourceTransform)xform).ColorSpace == PngSourceTransform.PngColorSpace.RGBA)
							{
								bool splitRGBAImages = Cfg.GetBool("FileSourceSettings\\Setup", "SplitRGBAImage", true);
								if (splitRGBAImages)
								{
									colorTransform = "ChannelSelect_RGB";
								}
								else
								{
									colorTransform = null;
								}
							}
							else if (pngxform.ColorSpace != PngSourceTransform.PngColorSpace.RGB)
							{
								Log.LogErr("PngSourceTransform for file=" + fileToUse + " has color space " + pngxform.ColorSpace + " for ChainSourceType is " + chainSourceType);
								xform.Release();
								xform = null;
								fileToUse = filename;
							}
						}
					}
					if (xform != null)
					{
						// wire the PngSourceXForm
						xformList.Insert(xform);
					
						if (colorTransform != null)
						{
							IMXPNGIMAGESOURCECTRLLib.IImxPngImageSource pngSource = xform.Xform as IMXPNGIMAGESOURCECTRLLib.IImxPngImageSource;
							ITransform lastXform = xform;
							// add a TransformChannel XForm after the Png with a reference to the Png source
							xform = xformList[colorTransform];
							IMXDIWUSERIMAGEAGGLib.IImxTransform bgSelect = xform.Xform as IMXDIWUSERIMAGEAGGLib.IImxTransform;
							// The channel-select step reads from the PNG source by its control
							// name, since it is not linked to it through the list order.
							bgSelect.ImageSource = pngSource.ControlName();
							
							// we only need the last xform
							lastXform.Release();
							lastXform = null;
						}
					}
				}
				
				// If it's not RAW or PNG then it's probably one of the other supported types
				if (xform == null)
				{
					xform = xformList[mFileSourceLabel];
					SetupFileSourceTransform(xform, fileToUse, bUseEmbeddedThumbnail);
				}	

				//////////////////////////////////////////////////////////////////////////////////
				// The previous if/else-statement constructed the base chain w/o alpha for the Image Source
				// Now, if we need to match the sizes, add the Resampling for the mask
	            
				bool bAllowMaskResample = Cfg.GetBool("FileSourceSettings\\Setup", "AllowMaskResample", false);

				// When a mask exists and AllowMaskResample is off, every chain, image and mask
				// alike, is resampled to the mask's pixel size, so both line up pixel for pixel.
				// The test uses the original mask name even after copying.
				if (!string.IsNullOrEmpty(mAssociatedFileName) && !bAllowMaskResample)
				{
					GetMaskImageWidthAndHeight();
					
					// Safe to release existing xform, now we just want a Resample xform, that will pull FROM the source
					xform.Release();
					xform = null;

					xform = xformList["MatchMaskResample"];
					IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation resampleOp = (IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation) xform.Xform;
					resampleOp.UnitOfMeasure = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit.IMX_PIXELS;
					resampleOp.Mode = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingMode.IMX_SIMPLE;
					resampleOp.FixedScaling = true;
					// The width and height cached above is based on FileReaderActiveX setting itself to these dimensions.
					resampleOp.ImageWidth  = mMaskImageWidth;
					resampleOp.ImageHeight = mMaskImageHeight;
					resampleOp.Type = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.IMX_BILINEAR;
				}
				else if (!mAssociatedFileName.IsNullOrEmpty() && bAllowMaskResample &&
					    (clientData != null) && ((ChainSourceType)clientData == ChainSourceType.ASSOCIATED_FILE) &&
					    (sourceRes != ImageSize.LARGE))
				{
					// Safe to release existing xform, now we just want a Resample xform, that will pull FROM the source
					xform.Release();
					xform = null;

					xform = xformList["MatchMaskResample"];
					IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation resampleOp = (IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation)xform.Xform;
					resampleOp.UnitOfMeasure = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit.IMX_AS_GIVEN;
					resampleOp.Mode = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingMode.IMX_SIMPLE;
					resampleOp.FixedScaling = false;
					resampleOp.ImageWidth = 0.0;
					resampleOp.ImageHeight = 0.0;
					resampleOp.Type = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.IMX_BILINEAR;
				}
				else if (sourceRes == ImageSize.LARGE)
				{
					// Right now we can only ask the active x to use minimum screen res.
					// There are times when we want a better approximation.
					// First see if the image is small enough to use natural resolution
	                if (mTargetScreenResSize == 0)
	                {
	                    mTargetScreenResSize = Cfg.GetInt("Transforms", "ScreenResSize", 600);
	                }

	                if (mMinScreenResSize == 0)
	                {
	                    mMinScreenResSize = Cfg.GetInt("Transforms", "MinScreenResSize", 400);
	                }

                    int currentImageWidth  = 0;
				    int currentImageHeight = 0;
				    IMXDIWUSERIMAGEAGGLib.IImxTransform transform = xform.Xform as IMXDIWUSERIMAGEAGGLib.IImxTransform;
				    IMXCOMIMAGESOURCECTRLLib.IImxSource source = xform.Xform as IMXCOMIMAGESOURCECTRLLib.IImxSource;
				    int numRes = 0;

				    if (transform != null)
				    {
					    numRes = transform.GetNumResolutions(0);
				    }
				    else
				    {
					    numRes = source.GetNumResolutions(0);
				    }
				    if (numRes == 1)
				    {
					    if (transform != null)
					    {
						    currentImageWidth  = transform.GetHorzResolution(0, 0);
						    currentImageHeight = transform.GetVertResolution(0, 0);
					    }
					    else
					    {
						    currentImageWidth  = source.GetHorzResolution(0, 0);
						    currentImageHeight = source.GetVertResolution(0, 0);
					    }
				    }
                
				    // The source is released before any resample is fetched, so the finally block
				    // only ever holds the resample step.
				    xform.Release();
				    xform = null;

				    if ((numRes == 1) &&
					    System.Math.Max(currentImageWidth, currentImageHeight) > mTargetScreenResSize)
				    {
					    int width = 0, height = 0;
                    
                        if (mShortDimMinSize == 0)
                        {
                            mShortDimMinSize = Cfg.GetInt("Transforms", "ShortDimMinScreenResSize", 200);
                        }
                    
                        ImagingHelperFuncs.CalculateResolution(mTargetScreenResSize, mShortDimMinSize, currentImageWidth, currentImageHeight, out width, out height);

					    xform = xformList["ThumbResample"];
					    IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation resampleOp = (IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation)xform.Xform;
					    resampleOp.UnitOfMeasure = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit.IMX_PIXELS;
					    resampleOp.Mode = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingMode.IMX_SIMPLE;
					    resampleOp.FixedScaling = true;
					    resampleOp.ImageWidth = width;
					    resampleOp.ImageHeight = height;
					    resampleOp.Type = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.IMX_BILINEAR;
				    }
				}
				else if (sourceRes == ImageSize.TARGET && maxPixels > 0)
	            {
	                // Find a suitable image resolution.
	                Int32 numResolutions = 0;

	                if ( xform.Xform is IMXCOMIMAGESOURCECTRLLib.IImxSource)
	                {
	                    numResolutions = ((IMXCOMIMAGESOURCECTRLLib.IImxSource)xform.Xform).GetNumResolutions(0);
	                }
	                else if ( xform.Xform is IMXDIWUSERIMAGEAGGLib.IImxTransform)
	                {
	                    numResolutions = ((IMXDIWUSERIMAGEAGGLib.IImxTransform)xform.Xform).GetNumResolutions(0);
	                }

	                // These 3 arrays are parallel; with the same index for any one resolution image.
	                Int32[] widths  = null;
	                Int32[] heights = null;
	                Int64[] pixelCounts = null;

	                // Index of the largest pixelCount
	                Int64 largestImageIndex = -1;

	                // The resolution arrays are filled only when there is no mask; with a mask the
	                // code below takes the native branch without reading them.
	                if (IsNullOrEmpty(mAssociatedFileName))
	                {
	                    widths  = new Int32[numResolutions];
	                    heights = new Int32[numResolutions];
	                    pixelCounts = new Int64[numResolutions];

	                    for ( Int32 res = 0; res < numResolutions; res++)
	                    {
	                        if (xform.Xform is IMXCOMIMAGESOURCECTRLLib.IImxSource)
	                        {
	                            widths[res]  = ((IMXCOMIMAGESOURCECTRLLib.IImxSource)xform.Xform).GetHorzResolution(0, res);
	                            heights[res] = ((IMXCOMIMAGESOURCECTRLLib.IImxSource)xform.Xform).GetVertResolution(0, res);
	                        }
	                        else if (xform.Xform is IMXDIWUSERIMAGEAGGLib.IImxTransform)
	                        {
	                            widths[res] = ((IMXDIWUSERIMAGEAGGLib.IImxTransform)xform.Xform).GetHorzResolution(0, res);
	                            heights[res] = ((IMXDIWUSERIMAGEAGGLib.IImxTransform)xform.Xform).GetVertResolution(0, res);
	                        }

	                        pixelCounts[res] = widths[res] * heights[res];

	                        // Keeps the index of the largest pixel count; on equal counts the
	                        // first one stays.
	                        if ((largestImageIndex < 0) || (pixelCounts[largestImageIndex] < pixelCounts[res]))
	                        {
	                            largestImageIndex = res;
	                        }
	                    }
	                }

	                if ( !IsNullOrEmpty(mAssociatedFileName) || pixelCounts[largestImageIndex] <= maxPixels )
	                {
	                    // The operation can just use the native resolution; there is no need to search.
	                    xform.Release();
	                    xform = null;
	                    xform = xformList["FileResSelect"];
				        IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation resSelectOp = (IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation)xform.Xform;
				        resSelectOp.UseFixedResolution = false;
				        resSelectOp.RelativeResolution = 0;

	                }
	                else
	                {
	                    // We need to find a suitable resolution within the minimum and maximum.
	                    Int32 minPixels = Config.Cfg.GetInt("FileSourceSettings\\Setup", "HiResMinPixels", 0);
	                    Int32 bestMatchIndex = -1;

	                    for ( Int32 res = 0; res < numResolutions; res++)
	                    {
	                        // Example with a limit of 4,000,000 and a minimum of 1,000,000: counts
	                        // of 24,000,000, 6,000,000 and 1,500,000 select index 2, the largest
	                        // in range.
	                        if ( pixelCounts[res] >= minPixels && pixelCounts[res] <= maxPixels)
	                        {
	                            if (bestMatchIndex < 0 || pixelCounts[bestMatchIndex] < pixelCounts[res])
	                            {
	                                bestMatchIndex = res;
	                            }
	                        }
	                    }

	                    if ( bestMatchIndex >= 0)
	                    {
	                        xform.Release();
	                        xform = null;
	                        xform = xformList["FileResSelect"];
	                        IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation resSelectOp = (IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation)xform.Xform;
	                        resSelectOp.UseFixedResolution = false;
	                        resSelectOp.RelativeResolution = bestMatchIndex;
	                    }
	                    else
	                    {
	                        // Resize the image to approximate aspect ratio, at maxPixels
	                        double imageAspectRatio = (Double)widths[largestImageIndex] / (Double)heights[largestImageIndex];
	                        double newHeight = Math.Sqrt((Double)maxPixels / imageAspectRatio);
	                        double newWidth  = newHeight * imageAspectRatio;

	                        xform.Release();
	                        xform = null;
	                        xform = xformList["ThumbResample"];
	                        IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation resampleOp = (IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation)xform.Xform;
					        resampleOp.UnitOfMeasure = IMXRESAMPLEOPERATIONCTRLLib.ImxSpatialUnit.IMX_PIXELS;
					        resampleOp.Mode = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingMode.IMX_SIMPLE;
					        resampleOp.FixedScaling = true;
					        resampleOp.ImageWidth  = (Int32)newWidth;
					        resampleOp.ImageHeight = (Int32)newHeight;
					        resampleOp.Type = IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.IMX_BILINEAR;                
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

			// A missing profile file is only logged here; a null transform from the pool throws.
			if (ShouldApplyEmbeddedProfile(sourceRes))
			{
				try
				{
                    if (!File.Exists(mEmbeddedProfilePath))
                    {
                        Log.LogWarn(string.Format("EmbeddedProfilePath,\"{0}\", does not exist for file, \"{1}\"", mEmbeddedProfilePath, this.OriginalFileName));
                    }
                    xform = ColorConversionTransformPool.CheckOut(this.InstanceNum, mEmbeddedProfilePath);
                    
					if (xform == null)
					{
						throw new Exception("Failed to get color conversion transform for embedded profile previously read from file \"" + OriginalFileName + "\"");
					}

					xformList.Insert(xform);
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
		}

		/// <summary>
		/// A transform of the wrong type is logged and left unconfigured, and the chain continues
		/// without a file set on it.
		/// </summary>
		protected virtual void SetupFileSourceTransform(ITransform xform, string filename, bool bUseEmbeddedThumbnail)
		{
			FileReaderTransform frxform = xform as FileReaderTransform;
			if (frxform == null)
			{
				Log.LogErr("ITransform returned from xformList for label \"{0}\" is not a FileReaderTransform", mFileSourceLabel);
				return;
			}
			frxform.SetupSource(filename, bUseEmbeddedThumbnail);
		}
		
		protected bool IsNullOrEmpty(string s)
		{
			if (s == null || s.Length == 0)
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// Probes first, so a null result means either a failed probe or a mode that needs no
		/// helper.
		/// </summary>
		protected override IInputHelper InputHelper
		{
			get 
			{
                lock (mImageInformationLock)
                {
				    if (GetImageInformation() == false)
				    {
					    return null;
				    }
				    return mHelper;
                }
			}
		}
		
		/// <summary>
		/// Computed once and cached. "Embedded" is used when the profile applies at the current
		/// size. Otherwise, a ColorSpaceInformation of "65535" together with an
		/// Interoperability.Index of "R03" gives AdobeRGB8, and every other case, missing values
		/// included, gives Srgb8. It reads metadata without locking, so the reader must already
		/// point at this file.
		/// </summary>
		protected virtual string SourceColorSpace 
		{
			get 
			{
				if (mSourceColorSpace != null)
				{
					return mSourceColorSpace;
				}

				if (ShouldApplyEmbeddedProfile(mImageSize))
				{
					mSourceColorSpace = "Embedded";
					return mSourceColorSpace;
				}

				string colorInfo = GetMetaData_internal("ImageContainer.ColorSpaceInformation");
				if (colorInfo == null || !colorInfo.Equals("65535"))
				{
					mSourceColorSpace = ColorSpaceNames.Srgb8;
					return mSourceColorSpace;
				}

				string interOpIndex = GetMetaData_internal("ImageContainer.Interoperability.Index");
				if (interOpIndex == null || !interOpIndex.Equals("R03"))
				{
					mSourceColorSpace = ColorSpaceNames.Srgb8;
					return mSourceColorSpace;
				}

				mSourceColorSpace = ColorSpaceNames.AdobeRGB8;
				return mSourceColorSpace;
			}
		}

		/// <summary>
		/// Looks up the input type under StandardIdentifiers: AdobeRGB8 gives the GenericCamera
		/// entry for that space, ImageSource "3" gives the GenericCamera entry for the current
		/// space, and anything else gives the UnknownInputType entry.
		/// </summary>
		private string GetInputType_Simple()
		{
			if (SourceColorSpace == ColorSpaceNames.AdobeRGB8)
			{
				return Cfg.GetString("InputTypes\\StandardIdentifiers", "GenericCamera_" + ColorSpaceNames.AdobeRGB8);
			}
			
			string imageSource = GetMetaData_internal("DigitalProcess.ImageSource");
			if (imageSource != null && imageSource.Equals("3"))
			{
				return Cfg.GetString("InputTypes\\StandardIdentifiers", "GenericCamera_" + SourceColorSpace);
			}

			return Cfg.GetString("InputTypes\\StandardIdentifiers", "UnknownInputType");
		}

		/// <summary>
		/// Leaves a preset input type alone. Otherwise it tries the scanner markers, the
		/// video-frame marker, and one software check, then the simple rule plus any camera-model
		/// redirection. It must run during probing, with the reader on this file and the metadata
		/// cache created.
		/// </summary>
		protected internal virtual void GetInputType()
		{
			if (mInputType != null)
			{
				return;
			}

			// Try Scanner-Classic method
			string imageSource = GetMetaData_internal("DigitalProcess.ImageSource");
			if (imageSource != null)
			{
				if (imageSource.Equals("1") || imageSource.Equals("2"))
				{
					mInputType = Cfg.GetString("InputTypes\\StandardIdentifiers", "GenericScanner_" + SourceColorSpace);
					return;
				}
			}

            //Try DCE Version 2 method
			imageSource = GetMetaData_internal("DigitalProcess.ImageSourceEK");
			if (imageSource != null)
			{
				if (imageSource.Equals("1") || imageSource.Equals("2"))
				{
					mInputType = Cfg.GetString("InputTypes\\StandardIdentifiers", "GenericScanner_" + SourceColorSpace);
					return;
				}
			}

            // Check and handle video frame
            if (imageSource != null && imageSource.Equals("4") )
            {
                mInputType = @"SDVideoFrame";
                return;
            }

            // Check and handle Immix
			string devSw = GetMetaData_internal("CaptureDevice.Software");
			if (devSw != null)
			{
				if (imageSource != null)
				{
					if (imageSource.Equals("6"))
					{
						// Image Source 6 means "Other" but 75-EK produces it, too.
						// Immix produces it for 75-EK and PM-Classic and CX-plus.
						if (devSw == "Picture Maker G3 PM v4.0" || devSw == "Picture Maker G3 PM v4.1")
						{
							mInputType = Cfg.GetString("InputTypes\\StandardIdentifiers", "GenericScanner_" + SourceColorSpace);
							return;
						}
					}
				}
			}

			// A redirection applies when its key is a substring of the camera model, e.g. key
			// "ModelX" matches model "ModelX 2". Hashtable enumeration order is unspecified, so
			// when several keys match, which one applies is not fixed.
			mInputType = GetInputType_Simple();
			Hashtable htRedirections = GetInputTypeRedirections(mInputType);

			if (htRedirections == null)
			{
				return;
			}

			string devMake  = GetMetaData_internal("CaptureDevice.Make");
			if (devMake == null)
			{
				return;
			}

			string devModel = GetMetaData_internal("CaptureDevice.Model");
			if (devModel == null || devModel.Length == 0)
			{
				return;
			}

			foreach (DictionaryEntry de in htRedirections)
			{
				if (de.Key == null || de.Value == null)
				{
					continue;
				}
				string devModelPartialMatch = (string)de.Key;
				int pos = devModel.IndexOf(devModelPartialMatch);
				if (pos >= 0)
				{
					string redirectTo = (string)de.Value;
					if (redirectTo.Length > 0)
					{
						mInputType = redirectTo;
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the static redirection cache on first use: for each subkey S of
		/// InputTypes\Identifiers that has S\CameraModelRedirect, every non-empty value name maps
		/// to its non-empty value. It returns the table for the given input type, or null.
		/// </summary>
		protected Hashtable GetInputTypeRedirections(string startingInputType)
		{
			if (startingInputType == null)
			{
				Log.LogErr("Null string passed to FileImageSource.GetInputTypeRedirections");
				return null;
			}

			if (FileImageSource.mInputTypeRedirections == null)
			{
				FileImageSource.mInputTypeRedirections = new Hashtable();

				string[] subKeys = Cfg.GetSubKeyNames("InputTypes\\Identifiers");
				if (subKeys != null)
				{
					for (int i = 0; i < subKeys.Length; ++i)
					{
						if (subKeys[i] == null || subKeys[i].Length == 0)
						{
							continue;
						}
						string keyName = "InputTypes\\Identifiers\\" + subKeys[i] + "\\CameraModelRedirect";

						if (Cfg.KeyExists(keyName))
						{
							Hashtable options = new Hashtable();
							FileImageSource.mInputTypeRedirections[subKeys[i]] = options;

							string[] valueNames = Cfg.GetValueNames(keyName);
							if (valueNames != null)
							{
								for (int j = 0; j < valueNames.Length; ++j)
								{
									if (valueNames[j] == null || valueNames[j].Length == 0)
									{
										continue;
									}
									string val = Cfg.GetString(keyName, valueNames[j], "");
									if (val != null && val.Length > 0)
									{
										options[valueNames[j]] = val;
									}
								}
							}
						}
					}
				}
			}

			object existingEntry = FileImageSource.mInputTypeRedirections[startingInputType];
			if (existingEntry == null)
			{
				return null;
			}
			return (Hashtable) existingEntry;
		}
		
		/// <summary>
		/// Reads SourceColorSpace, so during probing this relies on the color space already cached
		/// by GetInputType.
		/// </summary>
		protected string GetFileSourceLabel()
		{
			string colorSpace = SourceColorSpace;
			string imageSourceTag = ImageSourceTag;
			return GetFileSourceLabel(colorSpace, imageSourceTag);
		}

		protected virtual string FileSourceTransformLabelPrefix { get { return "FileSource_"; } }
		/// <summary>
		/// These two labels use a literal "FileSource_" rather than FileSourceTransformLabelPrefix,
		/// so a subclass that changes the prefix still gets these labels.
		/// </summary>
		protected string FileSourceTransformLabelPng { get { return "FileSource_" + "Png"; } }
		protected string FileSourceTransformLabelRaw { get { return "FileSource_" + "Raw"; } }
		/// <summary>
		/// An empty color space gives the bare prefix. An override under
		/// SourceColorSpaceOverrides\&lt;tag&gt; can rename the space, e.g. tag "T" mapping "Srgb"
		/// to "X" gives "FileSource_X".
		/// </summary>
		private string GetFileSourceLabel(string colorSpace, string imageSourceTag)
		{
			if (colorSpace == null || colorSpace.Length == 0)
			{
				return FileSourceTransformLabelPrefix;
			}
			
			string mapToKey;
			if (imageSourceTag != null && imageSourceTag.Length > 0)
			{
				mapToKey = "FileSourceSettings\\SourceColorSpaceOverrides\\" + imageSourceTag;
				if (Cfg.KeyExists(mapToKey) && Cfg.ValueExists(mapToKey, colorSpace))
				{
					colorSpace = Cfg.GetString(mapToKey, colorSpace, colorSpace);
				}
			}
            
			string xformLabel = FileSourceTransformLabelPrefix + colorSpace;
			return xformLabel;
		}

		/// <summary>
		/// A null mode or "PrintScan-Color" (compared case-insensitively) means no helper, and
		/// still counts as success; "PrintScan-BlackAndWhite" gets a PrintScanInputHelper, and any
		/// other mode a FileInputHelper. Any exception leaves no helper and returns false.
		/// </summary>
		protected bool CreateInputHelper()
		{
			mHelper = null;

			try
			{
				if (mMyOnRampEnhanceMode == null)
				{
					return true;
				}

				if (string.Compare(mMyOnRampEnhanceMode, "PrintScan-Color", true) == 0)
				{
					return true;
				}

				if (string.Compare(mMyOnRampEnhanceMode, "PrintScan-BlackAndWhite", true) == 0)
				{
                    mHelper = new PrintScanInputHelper();
                }
				else
				{
					mHelper = new FileInputHelper(this, mMyOnRampEnhanceMode);
				}

				((IImageEditHelper)mHelper).Init(null, null);
				mHelper.SourceType = mInputType;
				return true;
			}
			catch (System.Exception ex)
			{
				mHelper = null;
				Log.LogErr("FileImageSource.CreateInputHelper exception caught when creating/initializing helper (input type = \"{0}\") (on-ramp enhance mode = \"{1}\"): {2}", mInputType != null ? mInputType : "<null-string>", mMyOnRampEnhanceMode != null ? mMyOnRampEnhanceMode : "<null-string>", ex.ToString());
			}
			return false;
		}
		
		/// <summary>
		/// Creates the reader if needed and points it at the copy once data has been copied,
		/// otherwise at the original name for the given context. An empty original name leaves
		/// CurrentImage as it was, possibly another instance's file.
		/// </summary>
		protected void SetupSharedFileReader(OriginalFileNameContext eContext)
		{
			if (FileImageSource.mFileReader == null)
			{
				CreateSharedReader();
			}
			
			if (FileImageSource.mFileReader != null)
			{
				if (mDataWasCopied)
				{
					Log.LogInfo("Setting filename \"{0}\" on shared file reader", mCopiedFileName != null ? mCopiedFileName : "null-string");
					SetFileReaderCurrentImage(mCopiedFileName);
				}
				else
				{					
					string filename = GetOriginalFileName(eContext);
					Log.LogInfo("Setting filename \"{0}\" on shared file reader", (filename != null && filename.Length > 0) ? filename : "null-string");

					if (filename != null && filename.Length > 0)
					{
						SetFileReaderCurrentImage(filename);
					}
				}
			}
		}

        /// <summary>
        /// Opens a file on the shared reader. If the reader fails and recovery is enabled, a file
        /// whose bytes 8 to 11 read "WEBP" is backed up to path + ".BAK", converted to BMP by the
        /// external tool within the timeout, saved back over the original path as JPEG, and opened
        /// again. On any failed step the original exception is rethrown.
        /// </summary>
        private void SetFileReaderCurrentImage(string path)
        {
            try
            {
                FileImageSource.mFileReader.CurrentImage = path;
            }
            catch (System.Exception exception)
            {
                if (msRecoverWebPImages == null)
                {
                    bool recoverWebPImages = Cfg.GetBool(@"FileSourceSettings\Setup", "RecoverWebPImages", false);
                    if (recoverWebPImages)
                    {
                        msDWebP = PathAccessor.Qualify(@"{shared-dlls}\dwebp.exe");
                        recoverWebPImages = File.Exists(msDWebP);
                    }

                    if (recoverWebPImages)
                    {
                        msRecoverWebPImagesTimeoutInMilliseconds = Cfg.GetInt(@"FileSourceSettings\Setup", "RecoverWebPImagesTimeoutInMilliseconds", 5000);
                    }

                    msRecoverWebPImages = recoverWebPImages;
                }

                // Recovery disabled, or the converter missing, rethrows the reader's error at
                // once.
                if (!msRecoverWebPImages.Value)
                {
                    throw exception;
                }

                bool isWebPImage = false;

                try
                {
                    using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read)))
                    {
                        byte[] fourCC = new byte[12];
                        if (reader.Read(fourCC, 0, fourCC.Length) != fourCC.Length)
                        {
                            Log.LogWarn("Could not read first 12 bytes of file when attempting to recover WebP image (path = {0})", path);
                        }
                        else if (fourCC[8] != 'W' || fourCC[9] != 'E' || fourCC[10] != 'B' || fourCC[11] != 'P')
                        {
                            Log.LogWarn("File does not appear to be a WebP image (when attempting to recover WebP image) (path = {0})", path);
                        }
                        else
                        {
                            isWebPImage = true;
                        }
                    }
                }
                catch (System.Exception exception2)
                {
                    Log.LogWarn("Exception while trying to read header of image (when attempting to recover WebP image) (path = {0}): {1}",
                        path, exception2);
                }

                if (!isWebPImage)
                {
                    throw exception;
                }


                // .NET does not natively support WebP, so we transcode the WebP image to BMP with DWebP.exe
                // and then from BMP to JPG.

                //  We backup first so we can compare a user's original image to the transcoded image.
                try
                {
                    // The backup must succeed before conversion, because the JPEG overwrites the
                    // file at the original path.
                    File.Copy(path, path + ".BAK", true);
                }
                catch (System.Exception exception2)
                {
                    Log.LogWarn("Exception while backing up image (when attempting to recover WebP image) (path = {0}): {1}",
                        path, exception2);
                    // There's nothing to conver at this point, since we could lose the user's original in the conversion process
                    throw exception;
                }

                {
                    bool success = false;
                    string bmpPath;
                    try
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        // The BMP is written beside the image under the same name with a ".bmp"
                        // extension, replacing any file of that name.
                        bmpPath = Path.ChangeExtension(path, "bmp");

                        startInfo.Arguments = "\"" + path + "\" -bmp -o \"" + bmpPath + "\"";
                        startInfo.FileName = msDWebP;
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        startInfo.CreateNoWindow = true;

                        using (Process dweb = Process.Start(startInfo))
                        {
                            if (!dweb.WaitForExit(msRecoverWebPImagesTimeoutInMilliseconds))
                            {
                                Log.LogWarn("Recovering WebP image timed out (path = {0})", path);
                            }
                            else if (dweb.ExitCode != 0)
                            {
                                Log.LogWarn("Recovering WebP image, {0} exited unsuccessfully with (path = {1}, exit code = {2})", startInfo.FileName, path, dweb.ExitCode);
                            }
                            else
                            {
                                success = true;
                            }
                        }
                    }
                    catch(System.Exception exception2)
                    {
                        Log.LogWarn("Exception while converting WebP image to bmp (path = {0}): {1}",
                            path, exception2);
                        throw exception;
                    }

                    if (!success)
                    {
                        // Whatever reason we failed, the known reason has already been logged
                        throw exception;
                    }

                    try
                    {
                        // The JPEG keeps the original file name and extension; the finally block
                        // deletes the intermediate BMP whether or not the save worked.
                        using (Image im = Image.FromFile(bmpPath))
                        {
                            im.Save(path, ImageFormat.Jpeg);
                        }
                    }
                    catch (System.Exception exceptionIM)
                    {
                        Log.LogWarn("Exception while converting bmp from WebP image to JPEG (path = {0}): {1}",
                        path, exceptionIM);
                        throw exception;
                    }
                    finally
                    {
                        // Cleanup the BMP/Temp File, regardless of success/exception
                        try
                        {
                            FileHelper.DeleteFile(bmpPath, Log);
                        }
                        catch (Exception)
                        {
                            // Ignore
                        }
                    }

                    // Retry Image File
                    FileImageSource.mFileReader.CurrentImage = path;
                }
            }
        }

        /// <summary>
        /// Measures the mask and caches the result: RAW masks share the image's size, PNG masks are
        /// read through a PNG source object of their own, and other masks use the largest
        /// non-thumbnail resolution from the shared reader. Afterwards the reader's CurrentImage is
        /// cleared, so the next user must set it again, as SetupSharedFileReader does.
        /// </summary>
        protected internal void GetMaskImageWidthAndHeight()
		{
			if (mMaskImageWidth != 0 && mMaskImageHeight != 0)
			{
				return;
			}

			mMaskImageWidth = 0;
			mMaskImageHeight = 0;

			string fileToUse = mDataWasCopied ? mCopiedAssociatedFileName : mAssociatedFileName;

			// No Mask Image
			if (fileToUse.IsNullOrEmpty())
			{
				Log.LogInfo("");
				return;
			}
            
			// RAW MASK
			if (fileToUse.EndsWith(".raw", true, CultureInfo.InvariantCulture))
			{
				mMaskImageWidth  = mImageWidth;
				mMaskImageHeight = mImageHeight;
				return;
			}
			
			// PNG MASK			
			if (fileToUse.EndsWith(".png", true, CultureInfo.InvariantCulture))
			{
				IMXPNGIMAGESOURCECTRLLib.IImxPngImageSource pngImageSource = new IMXPNGIMAGESOURCECTRLLib.ImxPngImageSourceClass();
                pngImageSource.Filename = fileToUse;
				if (pngImageSource.StatusOK())
				{
					mMaskImageWidth = pngImageSource.GetHorzResolution(0, 0);
					mMaskImageHeight = pngImageSource.GetVertResolution(0, 0);
				}
				RenderUtilities.Cleanup(pngImageSource);
				pngImageSource = null;
				return;
			}

			// FileReader Mask
			lock (FileImageSource.mFileReaderLock)
			{
				try
				{
					// Called only to make sure the reader exists; the next line points it at the
					// mask instead.
					SetupSharedFileReader(OriginalFileNameContext.ORIGINAL_OBVIOUS);
					if (FileImageSource.mFileReader == null)
					{
						return;
					}

					FileImageSource.mFileReader.CurrentImage = fileToUse;

					int numResolutions = FileImageSource.mFileReader.NumCurImageResolutions;
					int thumbIndex = -1;
					if (CheckForThumbnailOnSharedReader())
					{
						thumbIndex = ((int)FileImageSource.mFileReaderAttr.GetAttributeEx(FileReaderLib.COM_ATTRIBUTE_TAG.COM_ATTRIBUTE_THUMBNAIL)) + 1;
					}
					// The reader's resolutions are 1-based while the thumbnail attribute is
					// 0-based, hence the +1 used to skip it.
					for (int i = 1; i <= numResolutions; ++i)
					{
						if (thumbIndex != i)
						{
							int testMaskImageWidth = FileImageSource.mFileReader[i];
							if (mMaskImageWidth < testMaskImageWidth)
							{
								mMaskImageWidth = testMaskImageWidth;
								mMaskImageHeight = FileImageSource.mFileReader.get_CurImageVertResolution(i);
							}
						}
					}
				}
				catch (System.Exception ex)
				{
					Log.LogErr("Caught exception in FileImageSource.GetMaskImageWidthAndHeight() for file {0}: {1}", fileToUse, ex.ToString());
				}
				finally
				{
					if (FileImageSource.mFileReader != null)
					{
						FileImageSource.mFileReader.CurrentImage = null;
					}
				}
			}
		}

		/// <summary>
		/// Only when embedded profiles are in use does the source get a unique path to extract its
		/// profile into later.
		/// </summary>
		private void SetEmbeddedProfilePathBasedOnConfig()
		{
			if (UseEmbeddedProfile)
			{
				mEmbeddedProfilePath = EmbeddedProfileUniqueFilePathName;
			}
		}

        /// <summary>
        /// Replacing a mask that a mask generator created deletes that mask file and removes the
        /// trait, since the generated file belongs to this source; a mask supplied another way is
        /// left on disk. The cached mask size is reset so it is measured again.
        /// </summary>
        private void ChangeAssociatedFileName(string value)
        {
			if (mAssociatedFileName != null)
			{
				IMaskGeneratorTrait generator = GetTrait("MaskGeneratorTrait") as IMaskGeneratorTrait;

				if (generator != null)
				{
					// Remove the mask file and the MaskGenerator Trait. 
					if (System.IO.File.Exists(mAssociatedFileName))
					{
						System.IO.File.Delete(mAssociatedFileName);
					}

					RemoveTrait("MaskGeneratorTrait");
				}
			}

			if (value != null && value.Length > 0)
			{
				mAssociatedFileName = value;
			}
			else
			{
				mAssociatedFileName = null;
			}

			mMaskImageWidth = 0;
			mMaskImageHeight = 0;
        }

		/// <summary>
		/// The new trait is added only after the old mask and trait are gone.
		/// </summary>
		private void ChangeAssociatedFileName(string value, ITrait trait)
		{
			ChangeAssociatedFileName(value);

			AddTrait(trait, true);
		}

		public bool HonorMetadataRotation 
		{ 
			get 
			{ 
				return Cfg.GetBool("FileSourceSettings\\Setup", "HonorMetadataRotation", true);
			}
		}

		protected bool UseEmbeddedThumbnail 
		{ 
			get 
			{ 
				return Cfg.GetBool("FileSourceSettings\\Setup", "UseEmbeddedThumbnail", true);
			}
		}

		/// <summary>
		/// False for a SMALL chain built from the embedded thumbnail. Reading HasEmbeddedProfile
		/// here may extract the profile through the shared reader on first use.
		/// </summary>
		public bool ShouldApplyEmbeddedProfile(ImageSize imgSize)
		{
			if (UseEmbeddedProfile == false)
			{
				return false;
			}			
			if (imgSize == ImageSize.SMALL && mUseEmbeddedThumbnail)
			{
				return false;
			}
			if (HasEmbeddedProfile != true)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The first read with no known state extracts the profile from the reader's current image
		/// into mEmbeddedProfilePath, so it must happen while the reader points at this file, as
		/// during probing.
		/// </summary>
		public Nullable<Boolean> HasEmbeddedProfile 
		{
			get
			{
				if (!mHasEmbeddedProfile.HasValue)
				{
					//  Our stored path is always valid if (mHasEmbeddedProfile = true), or (mHasEmbeddedProfile = null)
					if (String.IsNullOrEmpty(mEmbeddedProfilePath))
					{
						mHasEmbeddedProfile = false;
					}
					else
					{
						mHasEmbeddedProfile = GetEmbeddedProfile(mEmbeddedProfilePath);
					}
				}

				return mHasEmbeddedProfile;
			}
		}

		protected virtual bool UseThumbnailResWhenSpecified
		{
			get { return false; }
		}
		/// <summary>
		/// True unless profiles are in use and AllowThumbnailWithoutApplyingEmbeddedProfile exists
		/// under InputTypes; in that case the setting decides.
		/// </summary>
		public virtual bool AllowEmbeddedThumbnailWithoutApplyingEmbeddedProfile
		{
			get 
			{ 
				if (!UseEmbeddedProfile)
				{
					return true;
				}
				if (!Cfg.ValueExists("InputTypes", "AllowThumbnailWithoutApplyingEmbeddedProfile"))
				{
					return true;
				}
				return Cfg.GetBool("InputTypes", "AllowThumbnailWithoutApplyingEmbeddedProfile");
			}
		}
		/// <summary>
		/// False unless UseEmbeddedProfile exists under InputTypes and is true.
		/// </summary>
		protected virtual bool UseEmbeddedProfile
		{
			get
			{
				if (!Cfg.ValueExists("InputTypes", "UseEmbeddedProfile"))
				{
					return false;
				}
				return Cfg.GetBool("InputTypes", "UseEmbeddedProfile");
			}
		}

		/// <summary>
		/// No path or a known absent profile gives null. A known profile is moved to the save
		/// folder first when forOrder is true, keeping the old path if the move fails. An unknown
		/// state returns the path unchanged without moving it.
		/// </summary>
		protected String EmbeddedProfileFileNameForConvert(bool forOrder)
		{
			if (String.IsNullOrEmpty(mEmbeddedProfilePath))
			{
				return null;
			}
			if (mHasEmbeddedProfile == false)
			{
				return null;
			}
			if (mHasEmbeddedProfile == true)
			{
				if (forOrder)
				{
					string newPath = MoveEmbeddedProfileFileToSaveFolder(mEmbeddedProfilePath);
					if (!string.IsNullOrEmpty(newPath))
					{
						mEmbeddedProfilePath = newPath;
					}
				}
				return mEmbeddedProfilePath;
			}
            return mEmbeddedProfilePath;
		}
        /// <summary>
        /// A null result makes HasEmbeddedProfile extract the profile again into the stored path
        /// the next time it is read.
        /// </summary>
        protected Nullable<bool> HasEmbeddedProfileStateForLoad()
		{
			if (String.IsNullOrEmpty(mEmbeddedProfilePath))
			{
				return false; // The profile is gone. So remember the state accurately.
			}
			if (System.IO.File.Exists(mEmbeddedProfilePath))
			{
				return true;
			}
			return null; // If we have a path, but it went missing, don't trust it.
		}

		/// <summary>
		/// Off by default, so CheckForEmbeddedThumbnail rejects a thumbnail whose orientation
		/// differs from the image's.
		/// </summary>
		protected bool AllowMixedOrientations
		{
			get
			{
				return Cfg.GetBool("FileSourceSettings\\Setup", "AllowMixedOrientations", false);
			}
		}
		/// <summary>
		/// On by default; when off, a thumbnail whose aspect ratio is more than 2 pixels off is
		/// rejected instead of being cropped.
		/// </summary>
		public bool CropEmbeddedThumbnail
		{ 
			get
			{
				return Cfg.GetBool("FileSourceSettings\\Setup", "CropEmbeddedThumbnail", true);
			}
		}
		/// <summary>
		/// Minimum raw thumbnail side, default 120; smaller thumbnails are never used.
		/// </summary>
		public int ThumbnailMinPixels
		{
			get
			{
				return Cfg.GetInt("FileSourceSettings\\Setup", "ThumbnailMinPixels", 120);
			}
		}
		/// <summary>
		/// Minimum side after aspect cropping, default 85.
		/// </summary>
		public int MinUsablePixels
		{
			get
			{
				return Cfg.GetInt("FileSourceSettings\\Setup", "MinUsablePixels", 85);
			}
		}	
		/// <summary>
		/// Usable sides below this (default 107) are resampled, unless they are within 2 pixels and
		/// can be snapped to it by cropping less.
		/// </summary>
		public int MinPixelsNoResample
		{
			get
			{
				return Cfg.GetInt("FileSourceSettings\\Setup", "MinPixelsNoResample", 107);
			}
		}
		/// <summary>
		/// Matched case-insensitively; any value other than NEAREST or BICUBIC gives bilinear.
		/// </summary>
		public IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType ThumbResampleType
		{
			get
			{
				string thumbResampleType = Cfg.GetString("FileSourceSettings\\Setup", "ThumbResampleType", "BILINEAR");
				if (thumbResampleType == null)
				{
					return IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.IMX_BILINEAR;
				}
				if (string.Compare(thumbResampleType, "NEAREST", true) == 0)
				{
					return IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.IMX_NEAREST_NEIGHBOR;
				}
				if (string.Compare(thumbResampleType, "BICUBIC", true) == 0)
				{
					return IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.IMX_BICUBIC;
				}
				
				return IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType.IMX_BILINEAR;
			}
		}
		/// <summary>
		/// A trailing "x" or "X" means a factor, otherwise a pixel count: "107" gives 107 pixels,
		/// "2.5x" gives factor 2.5. A parse failure, or an empty value whose last-character read
		/// throws, keeps the zero defaults, which become 107 pixels or factor 3. A count of 1 or
		/// below also becomes 107.
		/// </summary>
		public void ThumbResampleAmount(out bool bAbsolute, out int absolutePixels, out double resampleFactor)
		{
			bAbsolute = true;
			absolutePixels = 0;
			resampleFactor = 0;
			
			string thumbResampleAmount = Cfg.GetString("FileSourceSettings\\Setup", "ThumbResampleAmount", "107");
			try
			{
				char lastChar = thumbResampleAmount[thumbResampleAmount.Length - 1];
				if (lastChar == 'X' || lastChar == 'x')
				{
					bAbsolute = false;
					resampleFactor = Double.Parse(thumbResampleAmount.Substring(0, thumbResampleAmount.Length - 1));
				}
				else
				{
					bAbsolute = true;
					absolutePixels = Int32.Parse(thumbResampleAmount);
				}
			}
			catch
			{
			}
			
			if (bAbsolute)
			{
				if (absolutePixels <= 1)
				{
					absolutePixels = 107;
				}
			}
			else if (resampleFactor <= 0)
			{
				resampleFactor = 3;
			}
		}

        /// <summary>
        /// Reading this property triggers the one-time probe, so it reports whether the file could
        /// be opened and measured.
        /// </summary>
        public Boolean IsOK
        {
            get
            {
                lock (mImageInformationLock)
                {
                    if (GetImageInformation() == false)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }
        #endregion
		
		#region Interfaces newly defined in FileImageSource
		/// <summary>
		/// A value equal to the current one, ignoring case, changes nothing. A new mode rebuilds
		/// the helper only if the image has already been probed; otherwise the probe will build it.
		/// </summary>
		public string OnRampEnhanceModeOverride
		{
			get
			{
				return mMyOnRampEnhanceMode;
			}
			set
			{
                lock (mImageInformationLock)
                {
				    if (String.Compare(mMyOnRampEnhanceMode, value, true) == 0)
				    {
					    return;
				    }
				    mMyOnRampEnhanceMode = value;

				    if (mImageOK)
				    {
					    CreateInputHelper();
				    }
                }
			}
		}
		
		/// <summary>
		/// Allowed only before probing. "Embedded" is refused because only SourceColorSpace may
		/// choose it, and a null value lets the probe work the space out from metadata.
		/// </summary>
		public virtual void SetSourceColorSpace(string colorSpace)
		{
            lock (mImageInformationLock)
            {
				if (mSourceWasSetup)
				{
					throw new System.Exception("You cannot call FileImageSource.SetSourceColorSpace after the object has initialized itself based on the characteristics of the image file.");
				}

				if (colorSpace != null)
				{
					if (String.Compare(colorSpace, "Embedded", true) == 0)
					{
						throw new System.Exception("You cannot use FileImageSource.SetSourceColorSpace to set the source color space to \"Embedded\"");
					}
				}
				
				mSourceColorSpace = colorSpace;
            }
		}
		#endregion

		#region From the OLD FileImageSource implementation
		/// <summary>
		/// Selects the thumbnail by asking for a fixed resolution equal to its size; any error
		/// propagates to DoIdentifyTransforms, which logs it.
		/// </summary>
		protected virtual bool AddThumbnailResToChain(ITransformList xformList)
		{
			ITransform xform = null;
			try
			{
				xform = xformList["ThumbResSelect"];
				IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation resSelect = (IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation)xform.Xform;
				resSelect.UseFixedResolution = true;
				resSelect.XResolution = mThumbWidth;
				resSelect.YResolution = mThumbHeight;
				return true;
			}
			catch (System.Exception ex)
			{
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
		}

		/// <summary>
		/// Reads the thumbnail's size from the shared reader; the caller must hold the reader lock.
		/// A missing reader or thumbnail records the check as done and returns false.
		/// </summary>
		protected virtual bool GetThumbnailWidthAndHeight()
		{
			SetupSharedFileReader(OriginalFileNameContext.ORIGINAL_OBVIOUS);
			if (FileImageSource.mFileReader == null)
			{
				mCheckedEmbeddedThumbnail = true;
				return false;
			}

			if (CheckForThumbnailOnSharedReader() == false)
			{
				mCheckedEmbeddedThumbnail = true;
				return false;
			}

			int thumbIndex = ((int)FileImageSource.mFileReaderAttr.GetAttributeEx(FileReaderLib.COM_ATTRIBUTE_TAG.COM_ATTRIBUTE_THUMBNAIL)) + 1;
			mThumbWidth  = FileImageSource.mFileReader[thumbIndex];
			mThumbHeight = FileImageSource.mFileReader.get_CurImageVertResolution(thumbIndex);
			return true;
		}

		/// <summary>
		/// Picks the widest non-thumbnail resolution and takes the height from the same one. For
		/// example, 4000x3000, 1000x750 and a 160x120 thumbnail at index 3 give 4000x3000; on equal
		/// widths the first stays. The shared reader must already be on this file.
		/// </summary>
		protected virtual void GetMaxWidthAndHeight()
		{
			int numResolutions = FileImageSource.mFileReader.NumCurImageResolutions;
			int thumbIndex = -1;
			if (CheckForThumbnailOnSharedReader())
			{
				thumbIndex = ((int)FileImageSource.mFileReaderAttr.GetAttributeEx(FileReaderLib.COM_ATTRIBUTE_TAG.COM_ATTRIBUTE_THUMBNAIL)) + 1;
			}
			mImageWidth = 0;
			mImageHeight = 0;
			for (int i = 1; i <= numResolutions; ++i)
			{
				if (thumbIndex != i)
				{
					int testImageWidth = FileImageSource.mFileReader[i];
					if (mImageWidth < testImageWidth)
					{
						mImageWidth = testImageWidth;
						mImageHeight = FileImageSource.mFileReader.get_CurImageVertResolution(i);
					}
				}
			}
		}
        #endregion
		
		/// <summary>
		/// Writes this source's names and facts into the ROX source after the base attributes.
		/// Unlike Rotation, the orientation mapping keeps the reflected cases; any exception
		/// becomes OTHER_FAILURE.
		/// </summary>
		protected override void ConvertToROXObjectSourceAttributes(ROX.Order order, object relatedObj, ROX.SessionData sessionData, 
				ICheckConversionCancellation check, out ConversionErrorType err)
		{
			ROX.Source source = (ROX.Source) relatedObj;
			
			err = ConversionErrorType.OK;

			try
			{
				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.CANCELLED;
					return;
				}

				base.ConvertToROXObjectSourceAttributes(order, source, sessionData, check, out err);

				// When opening from a flash card, ROX works out of the copied file, so the copied file
				// is passed as the original file name.
				if (sessionData.Instructions != null && sessionData.Instructions.Contains(ROX.Instruction.InstOpenFromFlashCard))
				{
					// In the flash-card case the copied file stands in as the file name and the
					// mask, profile and low-res names are not written.
					source.Filename = mCopiedFileName;
					source.CopiedFileName = null;
					source.DataWasCopied = false;
				}
				else
				{
					source.AssociatedFileName      = mAssociatedFileName;
					source.CopiedAssociatedFileName = mCopiedAssociatedFileName;
					source.EmbeddedProfilePath     = EmbeddedProfileFileNameForConvert(false);
					source.LowResFileName = LowResFileName;
					source.LowResAssociatedFileName = LowResAssociatedFileName;
				}
				source.InputType                = mInputType;
				source.OnRampEnhanceMode        = mMyOnRampEnhanceMode;
                // Portrait is set first, so an orientation the switch does not recognise leaves
                // Portrait.
                source.Orientation              = ROX.Orientation.Portrait;
                source.Roi                      = (mRoi == null) ? null : mRoi.ToString();
				switch (mOrientation)
				{
					case ImxOrientation.IMX_NO_REORIENTATION:
					{
						source.Orientation              = ROX.Orientation.Portrait;
						break;
					}
					case ImxOrientation.IMX_ROTATE_90:
					{
						source.Orientation              = ROX.Orientation.Landscape;
						break;
					}
					case ImxOrientation.IMX_ROTATE_180:
					{
						source.Orientation              = ROX.Orientation.InvertedPortrait;
						break;
					}
					case ImxOrientation.IMX_ROTATE_270:
					{
						source.Orientation              = ROX.Orientation.InvertedLandscape;	
						break;
					}
					case ImxOrientation.IMX_REFLECT_HORZ:
					{
						source.Orientation              = ROX.Orientation.HorzReflectionPortrait;	
						break;
					}
					case ImxOrientation.IMX_REFLECT_VERT:
					{
						source.Orientation              = ROX.Orientation.VertReflectionPortrait;	
						break;
					}
					case ImxOrientation.IMX_ROTATE_270_REFLECT_HORZ:
					{
						source.Orientation              = ROX.Orientation.HorzReflectionInvertedLandscape;	
						break;
					}
					case ImxOrientation.IMX_ROTATE_270_REFLECT_VERT:
					{
						source.Orientation              = ROX.Orientation.VertReflectionInvertedLandscape;	
						break;
					}
					default:
					{
						Log.LogWarn("While in FileImageSource.ConvertToROXObject, unexpected value {0} for mOrientation attribute - ignored", mOrientation.ToString());
						break;
					}
				}
			}
			catch(System.Exception ex)
			{
				Log.LogErr("Unexpected exception while in FileImageSource.ConvertToROXObject: {0}", ex.ToString());
				err = ConversionErrorType.OTHER_FAILURE;
			}
		}
		/// <summary>
		/// Resets all cached state, then restores names, ROI, input type, mode, profile and
		/// orientation from a ROX source. Sizes are not trusted: mSourceWasSetup stays false, so
		/// the next access probes the file again, keeping only the loaded orientation. Only
		/// OrderedImage and ReferenceImage sources are accepted.
		/// </summary>
		public override void LoadFromROXObject(ROX.Source source, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
		{
			if (source.SourceType != ROX.SourceType.OrderedImage && source.SourceType != ROX.SourceType.ReferenceImage)
			{
				throw new System.Exception("FileImageSource.LoadFromROXObject called with ROX.Source of type " + source.SourceType);
			}

			mHelper                              = null;
			mSourceWasSetup                      = false;
			mImageOK                             = false;
			mFileSourceLabel                     = null;
			mInputType                           = null;
			mSourceColorSpace                    = null;
			mImageWidth                          = 0;
			mImageHeight                         = 0;
			mOrientation                         = ImxOrientation.IMX_NO_REORIENTATION;
			mOrientationSetDuringLoadFromROX     = false;
			if (mMetaData != null)
			{
				mMetaData.Clear();
			}
			mCheckedEmbeddedThumbnail            = false;
			mUseEmbeddedThumbnail                = false;
			mThumbWidth                          = 0;
			mThumbHeight                         = 0;
			mThumbCropX                          = 0;
			mThumbCropY                          = 0;
			mThumbCropW                          = 1;
			mThumbCropH                          = 1;
			mThumbResampleWidth                  = 0;
			mThumbResampleHeight                 = 0;
			mImageInformationLock                = new Lock();

			mMyOnRampEnhanceMode                 = null;

			mEmbeddedProfilePath                 = null;
			
            mAssociatedFileName                  = null;
            mCopiedAssociatedFileName            = null;
			LowResFileName                       = null;
			LowResAssociatedFileName             = null;

			// These sizes hold only until the next probe reads them from the file again.
			mImageWidth  = (source.WidthSpecified  == true) ? source.Width  : 0;
			mImageHeight = (source.HeightSpecified == true) ? source.Height : 0;

			// Base class has to be called first, because it contains the OriginalFileName
			base.LoadFromROXObject(source, order, sessionData, tracker);			

			mAssociatedFileName                  = (source.AssociatedFileName == null) ? null : PathAccessor.Qualify(source.AssociatedFileName);
			mCopiedAssociatedFileName            = source.CopiedAssociatedFileName;
			LowResFileName                       = source.LowResFileName;
			LowResAssociatedFileName             = source.LowResAssociatedFileName;
			mRoi                                 = (source.Roi == null) ? null : Roi.Parse(source.Roi);
			mInputType                           = source.InputType;
			// The global mode applies unless the source carries a non-empty mode of its own.
			mMyOnRampEnhanceMode                 = ImageSource.OnRampEnhanceMode;
			if (source.OnRampEnhanceMode != null && source.OnRampEnhanceMode.Length > 0)
			{
				mMyOnRampEnhanceMode             = source.OnRampEnhanceMode;
			}
			mEmbeddedProfilePath                 = source.EmbeddedProfilePath;
			mHasEmbeddedProfile                  = HasEmbeddedProfileStateForLoad();
						
			mOrientation = ImxOrientation.IMX_NO_REORIENTATION;
			switch (source.Orientation)
			{
				case ROX.Orientation.Portrait:
				{
					mOrientation = ImxOrientation.IMX_NO_REORIENTATION;
					break;
				}
				case ROX.Orientation.Landscape:
				{
					mOrientation = ImxOrientation.IMX_ROTATE_90;
					break;
				}
				case ROX.Orientation.InvertedPortrait:
				{
					mOrientation = ImxOrientation.IMX_ROTATE_180;
					break;
				}
				case ROX.Orientation.InvertedLandscape:
				{
					mOrientation = ImxOrientation.IMX_ROTATE_270;
					break;
				}
				case ROX.Orientation.HorzReflectionPortrait:
				{
					mOrientation = ImxOrientation.IMX_REFLECT_HORZ;
					break;
				}
				case ROX.Orientation.VertReflectionPortrait:
				{
					mOrientation = ImxOrientation.IMX_REFLECT_VERT;
					break;
				}
				case ROX.Orientation.HorzReflectionInvertedLandscape:
				{
					mOrientation = ImxOrientation.IMX_ROTATE_270_REFLECT_HORZ;
					break;
				}
				case ROX.Orientation.VertReflectionInvertedLandscape:
				{
					mOrientation = ImxOrientation.IMX_ROTATE_270_REFLECT_VERT;
					break;
				}
				default:
				{
					Log.LogWarn("Unrecognized ROX.Orientation value \"{0}\" in FileImageSource.LoadFromROXObject", source.Orientation.ToString());
					break;
				}
			}
			mOrientationSetDuringLoadFromROX = true;			
			// Links the ROX source back to this object.
			source.RetailObject = this;
		}
		public override void SaveToArchiveItem(IRow archiveItemBO)
		{
			this.SaveToArchiveItem(archiveItemBO, null);
		}
		/// <summary>
		/// After the base save, it registers an external file reference for the copied mask unless
		/// one already exists for this archive item. When PrepareForLowResImage was called, it also
		/// derives and registers low-res names, e.g. copy "D:\a\img.tif" gives
		/// "D:\a\img_LowRes.jpg". Only names and references are created here, not the files
		/// themselves.
		/// </summary>
		public override void SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData)
		{
			base.SaveToArchiveItem(archiveItemBO, clientData); // Handle mDataWasCopied and WriteDataToArchiveAssets.

			// If there's an associated file, we don't want to use ArchiveResourceManager, because copy-proofing is
			// just copying the original file for now, but we need to delete the proofed decoration file later, too.
			Velneto.RetailPlatform.BusinessObjects.IBOFactory bof = null;
			Velneto.RetailPlatform.BusinessObjects.IExternalFileRefCollection eColl = null;
			if (!string.IsNullOrEmpty(this.AssociatedFileName))
			{
				// A mask without a copied name cannot be archived, so this throws
				// InvalidForSaveToArchiveItemException.
				if (this.CopiedAssociatedFileName.IsNullOrEmpty())
				{
					throw new InvalidForSaveToArchiveItemException();
				}
				if (bof == null)
				{
					bof = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
				}
				eColl = bof.GetBO("ExternalFileRefRootCollection") as Velneto.RetailPlatform.BusinessObjects.IExternalFileRefCollection;

				// Single quotes in the id and the file name are doubled inside the query's string
				// literals.
				string findOnDiskEntryQuery = "(OwnerBOName = 'ArchiveItem') AND (OwnerId = '" + archiveItemBO.Id.ToString().Replace("'", "''") + "') AND(FullFileName = '" + this.CopiedAssociatedFileName.Replace("'", "''") + "')";
				if (eColl.GetRows(true, findOnDiskEntryQuery).Length == 0)
				{
					IRow newEFRRow = eColl.AddExternalFileRef(archiveItemBO.Id, "ArchiveItem");
					newEFRRow["FullFileName"] = this.CopiedAssociatedFileName;
					eColl.Update(true);
				}
			}

            bool bAddLowResRefCopies = false;
            if ( mbCreateLowResFile )
            {
                if(this.LowResFileName.IsNullOrEmpty())
                {
                    if (this.CopiedFileName.IsNullOrEmpty())
                    {
                        string logMsg = "SaveToArchiveItem: can't create LowResFileName because CopiedFilename has not been set, Logic Error?";
                        Log.LogErr(logMsg);
                        throw new InvalidForSaveToArchiveItemException(logMsg);
                    }

                    this.LowResFileName = Path.GetDirectoryName(mCopiedFileName) + "\\" + Path.GetFileNameWithoutExtension(mCopiedFileName) + LOW_RES_FILE_SUFFIX + ".jpg";
                    if (bof == null)
                    {
                        bof = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
                    }

                    if (eColl == null)
                    {
                        eColl = bof.GetBO("ExternalFileRefRootCollection") as Velneto.RetailPlatform.BusinessObjects.IExternalFileRefCollection;
                    }

                    IRow newEFRRow = eColl.AddExternalFileRef(archiveItemBO.Id, "ArchiveItem");
                    newEFRRow["FullFileName"] = this.LowResFileName;
                    bAddLowResRefCopies = true;
                }

                if (!this.AssociatedFileName.IsNullOrEmpty() && this.LowResAssociatedFileName.IsNullOrEmpty())
                {
                    if (this.CopiedAssociatedFileName.IsNullOrEmpty())
                    {
                        string logMsg = "SaveToArchiveItem: can't create LowResAssociatedFileName because CopiedAssociatedFilename has not been set, Logic Error?";
                        Log.LogErr(logMsg);
                        throw new InvalidForSaveToArchiveItemException(logMsg);
                    }

                    this.LowResAssociatedFileName = Path.GetDirectoryName(mCopiedAssociatedFileName) + "\\" + Path.GetFileNameWithoutExtension(mCopiedAssociatedFileName) + LOW_RES_FILE_SUFFIX +
                                                    Path.GetExtension(mCopiedAssociatedFileName);
                    if (bof == null)
                    {
                        bof = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
                    }

                    if (eColl == null)
                    {
                        eColl = bof.GetBO("ExternalFileRefRootCollection") as Velneto.RetailPlatform.BusinessObjects.IExternalFileRefCollection;
                    }

                    IRow newEFRRow = eColl.AddExternalFileRef(archiveItemBO.Id, "ArchiveItem");
                    newEFRRow["FullFileName"] = this.LowResAssociatedFileName;
                    bAddLowResRefCopies = true;
                }

                // The collection is saved once, after either or both low-res references were
                // added.
                if (bAddLowResRefCopies)
                {
                    eColl.Update(true);
                }
            }
        }
      
        /// <summary>
        /// Without a mask the base result decides; with a mask, the copied mask (after a copy) or
        /// the original mask must also exist on disk.
        /// </summary>
        public override bool ValidForSaveToArchiveItem 
        { 
            get 
            {
                if (!base.ValidForSaveToArchiveItem)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(this.AssociatedFileName))
                {
                    return true;
                }

                string fileToCheckForExistence = mDataWasCopied ? this.CopiedAssociatedFileName : this.AssociatedFileName;
                bool useAssociated = (fileToCheckForExistence != null) && System.IO.File.Exists(fileToCheckForExistence);

                if (!useAssociated)
                {
                    Log.LogWarn("{0} is not ValidForSaveToArchiveItem because the {1}=[{2}] is null or does not exist.", 
                        this.ToString(), mDataWasCopied ? "CopiedAssociatedFileName" : "AssociatedFileName", fileToCheckForExistence);
                }

                return useAssociated;
            }
        }

        /// <summary>
        /// The generator must return both a mask file name and a trait. Then the mask becomes the
        /// associated file, replacing and possibly deleting an earlier generated mask, and the
        /// trait is added. If either is missing, each missing part is logged and nothing changes.
        /// </summary>
        public void GenerateMask(IGenerateMask maskGenerator)
        {
            if (maskGenerator == null)
            {
                Log.LogErr("maskGenerator passed to FileImageSource.GenerateMask() was null.");
                throw (new ArgumentNullException("maskGenerator"));
            }
                
            ITrait appliedTrait = null;
            string maskFileName = null;

            try
            {
                maskFileName = maskGenerator.GenerateMask(this, null, out appliedTrait);
            }
            catch(System.Exception ex)
            {
                Log.LogErr("FileImageSource.GenerateMask(): mask generator threw exception {0}", ex.ToString());
                throw ex;
            }

            if (appliedTrait != null && maskFileName != null)
            {
                lock (mImageInformationLock)
                {
                    ChangeAssociatedFileName(maskFileName, appliedTrait);

                    if (mRoi != null)
                    { 
                        // If MaskGenerator performed the Roi based cropping this should be set to false to avoid
                        // double cropping.
                        ApplyRoiToMask = false;
                    }
                }
            }
            else
            {
                if (appliedTrait == null)
                {
                    Log.LogErr("FileImageSource.GenerateMask(): mask generator did not return a valid trait");
                }
                if (maskFileName == null)
                {
                    Log.LogErr("FileImageSource.GenerateMask(): mask generator did not return a valid mask filename");
                }
            }
        }

        /// <summary>
        /// The getter never returns null: a failed probe or no ROI gives a new empty Roi, otherwise
        /// the stored instance itself. The setter is ignored when probing fails. When
        /// ApplyRoiToMask is false, meaning the mask was cropped to the old ROI, setting a ROI
        /// drops the mask and deletes it if it was generated.
        /// </summary>
        public Roi Roi
        {
            get
            {
                lock (mImageInformationLock)
                {
                    if (GetImageInformation() == false)
                    {
                        return new Roi();
                    }

                    return (mRoi == null) ? new Roi() : mRoi;
                }
            }

            set
            {
                lock (mImageInformationLock)
                {
                    if (GetImageInformation() == false)
                    {
                        return;
                    }

                    mRoi = value;
                    if (!ApplyRoiToMask && mAssociatedFileName != null)
                    {
                        ChangeAssociatedFileName(null);
                    }
                }
            }
        }

        /// <summary>
        /// Null unless a mask generator trait is present and that trait can create mask editors.
        /// </summary>
        public IDoMaskEdits GetMaskEditor()
        {
            IMaskGeneratorTrait trait = GetTrait("MaskGeneratorTrait") as IMaskGeneratorTrait;
            if (trait == null)
            {
                return null;
            }

            ICreateMaskEditor generator = trait as ICreateMaskEditor;
            if (generator == null)
            {
                return null;
            }

            IDoMaskEdits maskEditor = generator.CreateMaskEditor(this);
            return maskEditor;
        }

		#region IImageSource members
        /// <summary>
        /// IImageSource override
        /// Returns the HeigthPixels as Height when casted to an Int32
        /// </summary>
        public int HeightPixels
        {
            // Truncates the orientation-adjusted, ROI-scaled height.
            get { return (int)Height; }
        }

        /// <summary>
        /// IImageSource override
        /// Returns the WidthPixels as Width when casted to an Int32 
        /// </summary>
        public int WidthPixels
        {
            get { return (int)Width; }
        }
		#endregion

        #region IPersistable members

        /// <summary>
        /// Excluded from serialization, and field initializers do not run on deserialization, so a
        /// deserialized instance reads as not dirty until something sets it.
        /// </summary>
        [NonSerialized]
        private bool mDirty = true;
        public bool Dirty
        {
            get { return mDirty; }
            set { mDirty = value; }
        }

        public string StorageName
        {
            get { return "ImageSource"; }
        }

        /// <summary>
        /// Nothing to prepare before saving; OnSaved clears the dirty flag.
        /// </summary>
        public void OnSaving(IObjectStore store, IObjectRecord record)
        {
        }

        public void OnSaved(IObjectStore store, IObjectRecord record)
        {
            Dirty = false;
        }

        [NonSerialized]
        protected IObjectStore mObjectStore;

        /// <summary>
        /// A loaded instance gets a fresh instance number and keeps the store it came from.
        /// </summary>
        public void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            AssignNewInstanceIdNum();
            mObjectStore = store;
        }

        // The following get's/set's are implemented by DataStore
        public DateTime LastModified { get; set; }
        public long DBRecordId { get; set; }
        #endregion

        #region IConvertToCustomerProject members

        /// <summary>
        /// Requires an order id, copies the file for that order, and wraps CopiedFileName as an
        /// asset; a missing id, a failed copy or a null asset throws.
        /// </summary>
        public virtual StoryDocComLib.ISdkObject AddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context)
        {
            try
            {
                if (context.OrderId.HasValue == false)
                {
                    this.Log.LogErr("While in FileImageSource.AddObjectToCustomerProject::AddObjectToCustomerProject was called when we didn't have an order id");
                    throw new Exception("While in FileImageSource.AddObjectToCustomerProject::AddObjectToCustomerProject was called when we didn't have an order id");
                }
                else
                {
                WriteDataToFile(context.OrderId.Value, false);
            }
            }
            catch (System.Exception ex)
            {
                Log.LogErr("While in FileImageSource.AddObjectToCustomerProject, WriteDataToFile failed: {0}", ex.ToString());
                throw ex;
            }

            StoryDocComLib.IStoryAsset newAsset = context.MakeAsset(this, this.CopiedFileName, null);

            if (newAsset == null)
            {
                string badMsg = string.Format("FileImageSource.AddToCustomerProject() call to MakeAsset for CopiedFileName \"{0}\" returned null", this.CopiedFileName);
                Log.LogErr(badMsg);
                throw new Exception(badMsg);
            }

            return newAsset;
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Drops the associated mask, which deletes it if a mask generator created it.
        /// </summary>
        public virtual void Dispose()
        {
            this.ChangeAssociatedFileName(null);
        }

        #endregion IDisposable members

        #region Dynamic Low Res Support

        /// <summary>
        /// Set from a ROX source or derived in SaveToArchiveItem; AddFileSource uses it only if the
        /// file exists.
        /// </summary>
        public string LowResFileName { get; protected set; }

        public string LowResAssociatedFileName { get; set; }

        /// <summary>
        ///  If set, will cause ExternalFileRefs and Archive file moves for 
        ///  Low Res images to be generated during 
        ///  SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData) call
        /// </summary>
        protected bool mbCreateLowResFile { get; set; }

        /// <summary>
        /// Marks the FileImageSource as needing a Low Res file to be created during
        /// SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData) call
        /// </summary>
        public void PrepareForLowResImage() 
        {
            // Only marks the source; the low-res names and references are created by the next
            // SaveToArchiveItem with a client data argument.
            this.mbCreateLowResFile = true;
        }

        #endregion
	}
}
