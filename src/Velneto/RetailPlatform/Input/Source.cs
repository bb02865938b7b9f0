using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.BusinessObjects.Inserters;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Input {
	/// <summary>
	/// This class is an abstract base class for all those input types that Kiosk
	/// handles.  Each input type is able to convert its own special data into
	/// objects suitable for such things as -->
	///  a) <summary>
	///     Loading the image into a server-side business rules engine as raw image
	///     data: commercial and desktop rules engines.
	///    </summary>
	///  b) <summary>
	///     Adding a Downloadable resource record to P3 to it can be transferred to
	///     some other machine for rendering or just listing on a customer label
	///     print (i.e. Certificate of Coolness Wallet print).
	///    </summary>
	///  c) <summary>
	///     Some other future case ...
	///    </summary>
	/// There're 2 current descendants: File and Web. For File, GetOriginalFileName always
	/// returns the same path as the original input. For Web, GetOriginalFileName can return
	/// original url before downloading and copied path after downloading.
	/// </summary>
	[Serializable()]
	public abstract class Source : ISource3, ISource4, ISource5, ISource, IRenderable, IConvertObject, IConvertProductInput, IHaveMetadataOnImageItems, ILoadFromBusinessObject, ISummarize, IConvertToROXObject, IConvertToROXProductInput, ILoadFromROXObject<ROX.Source>, ISaveToArchiveItem, ITraitCollection, IPrepareForConversion {
        public Source() : this(null) {}

        public Source(string sourceFileName) {
            if (sourceFileName != null && sourceFileName.Length > 0) {
                mOriginalSourceFileName = sourceFileName;
            }

            mInstanceIdNum = Interlocked.Increment(ref mID);

            MetadataOnImageItems = new List<KeyValuePair<string, object>>();
        }

		/// <summary>
		/// Here is the single most important factory function for creating the source object in kiosk.
		/// The C# type to create is looked up in the configuration by the business object's name.
		/// </summary>
		/// <param name="orderObj">reference argument intentended to be an Order</param>
		/// <param name="busObj">reference argument intentended to be the business object to load from</param>
		/// <param name="inputMedia">reference argument intentended to be an input media object</param>
		/// <param name="tracker">
		/// ITrackLoadProgress.ObjectLoaded will be called when we're completed loading certain objects;
		/// could be null
		/// </param>
		/// <param name="ld">contains forward and reverse map tables for Kiosk object IDs and BOs</param>
		public static object Load(object orderObj, object busObj, object inputMedia, ITrackLoadProgress tracker, LoadedData ld) {
			//Determine the Bus Obj Factory ID:
			string boFactoryID = ((IBusinessObj)busObj).Name;
			if (boFactoryID == null || boFactoryID.Length == 0)
				throw new Exception(@"Name function called against business object passed to Source.Load returned null or empty string");

			//From that, determine the C# type that we try to find:
			string className = Cfg.GetString(@"ShoppingCartConversion\LoadTypes",
											 boFactoryID, null);

			if (className == null || className.Length == 0)
				throw new Exception(@"While in Source.Load, Cfg.GetString(@""ShoppingCartConversion\LoadTypes"",""" + boFactoryID + @""",null) returned null");

			//Attempt to resolve that type and create that type:
			Type t = Type.GetType(className);
			if (t == null)
				throw new Exception(@"While in Source.Load, System.Type.GetType(""" + className + @""") returned null (bus. obj. factory ID = """ + boFactoryID + @""")");

			object loader = Activator.CreateInstance(t);
			if (loader == null)
				throw new Exception(@"While in Source.Load, System.Activator.CreateInstance failed for """ + className + @""" (bus. obj. factory ID = """ + boFactoryID + @""")");

			ILoadFromBusinessObject l = (ILoadFromBusinessObject)loader;

			//Call LoadFromBusinessObject to finish creating all of the software
			//objects that result from loading from the given business objects:
			l.LoadFromBusinessObject(orderObj,
									 busObj,
									 inputMedia,
									 tracker,
									 ld);

			return l;
		}

		/// <summary>
		/// Here is the single most important factory function for creating the inputs SDK object from ROX xml.
		/// </summary>
		/// <param name="tracker">ITrackLoadProgress.ObjectLoaded will be called when we're completed loading certain objects; could be null</param>
		public static Source LoadFromROX(ROX.Source source, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker) {
			ILoadFromROXObject<ROX.Source> loader = null;

			//Use the source type to determine the object type that we need to create:
			switch (source.SourceType) {
				case ROX.SourceType.Audio:
					loader = new AudioSource();
					break;

				case ROX.SourceType.File:
					loader = new GenericFileSource();
					break;

				case ROX.SourceType.Image: { //image is a handy way to load ImageSource by reflection
						Type t = Type.GetType(@"Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource" + @", " +
											  @"Velneto" + @", " +
											  @"Version=" + @"1.0.0.0" + "," +
											  @"Culture=" + @"neutral" + "," +
											  @"PublicKeyToken=" + @"null");

						object o = Activator.CreateInstance(t);
						loader = (ILoadFromROXObject<ROX.Source>)o;
					}
					break;

				case ROX.SourceType.Web: { //web is a handy way to load WebImageSource by reflection
						Type t = Type.GetType(@"Velneto.RetailPlatform.Imaging.ImageObjects.WebImageSource" + @", " +
											  @"Velneto" + @", " +
											  @"Version=" + @"1.0.0.0" + "," +
											  @"Culture=" + @"neutral" + "," +
											  @"PublicKeyToken=" + @"null");

						object o = Activator.CreateInstance(t);
						loader = (ILoadFromROXObject<ROX.Source>)o;
					}
					break;

				case ROX.SourceType.Video: { //video is a handy way to load VideoSource by reflection
						Type t = Type.GetType(@"Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource" + @", " +
											  @"Velneto" + @", " +
											  @"Version=" + @"1.0.0.0" + "," +
											  @"Culture=" + @"neutral" + "," +
											  @"PublicKeyToken=" + @"null");

						object o = Activator.CreateInstance(t);
						loader = (ILoadFromROXObject<ROX.Source>)o;
					}
					break;

				default:
					throw new Exception(@"Unrecognized ROX.SourceType """ +
										((object)source.SourceType).ToString() +
										@""" while in Source.LoadFromROX");
			}

			loader.LoadFromROXObject(source,
									 order,
									 sessionData,
									 tracker);

			return (Source)loader;
		}

		/// <summary>
		/// Returns an absolute path to the specified order's asset storage folder.
		/// This is the assumed location for order asset storage, as Inputs doesn't
		/// know anything about orders.
		/// </summary>
		public static string GetAssetStorageFolder(long nOrderID) {
			StringBuilder sb = new StringBuilder();
			sb.Append(PathAccessor.Qualify(@"{customer-assets-root}"));
			sb.Append(Path.DirectorySeparatorChar + "Order_");
			sb.Append(nOrderID.ToString());
			return sb.ToString();
		}

        public int InstanceNum {
            get { return mInstanceIdNum; }
        }

        public object GetAttribute(string name) {
			if (mAttributes == null)
				return null;

			if (!mAttributes.ContainsKey(name))
				return null;

			return mAttributes[name];
        }

		public object GetTrampAttribute(string name) {
			if (mTrampAttributes == null)
				return null;

			if (!mTrampAttributes.ContainsKey(name))
				return null;

			return mTrampAttributes[name];
		}

        public void SetAttribute(string name, object val) {
			if (mAttributes == null)
				mAttributes = new Hashtable();

			mAttributes[name] = val;
        }

		public void SetTrampAttribute(string name, object val) {
			if (mTrampAttributes == null)
				mTrampAttributes = new Hashtable();

			mTrampAttributes[name] = val;
		}

		public void SetInputNodeAttribute(string name, object val) {
			if (mInputNodeAttributes == null)
				mInputNodeAttributes = new Hashtable();

			mInputNodeAttributes[name] = val;
		}

		public string ImageFileName(OriginalFileNameContext context) {
			if (!mDataWasCopied)
				return GetOriginalFileName(context);
			return CopiedFileName;
		}

		/// <summary>
		///  Event will be issued if WriteDataToFile() is called in
		/// asynchronous mode (see that function for more information). A
		/// completion can be a success or a failure.
		/// </summary>
		public event WriteFileEventHandler WriteFileEvent;

        public virtual string Identifier {
            get {
                if (mObjIdentifier == null)
                    mObjIdentifier = TypeOfSource + mInstanceIdNum.ToString("D09");

                return mObjIdentifier;
            }
        }

		public IInputMedia MediaObj {
			get { return mMedia; }
			set { mMedia = value; }
		}

		/// <summary>
		/// Get an input as a string that can be used to name a derivative (or
		/// modified type) of the input.  See: GetDerivativeFileName.
		/// </summary>
		public virtual string OriginalFileName {
			get { return mOriginalSourceFileName; }
			set {
				lock (mSourceInformationLock) {
					if (mOriginalSourceFileName != null)
						throw new Exception("Source does not support changing OriginalFileName once it is set");

					if (value != null && value.Length > 0) {
						mOriginalSourceFileName = value;
					}
					else {
						mOriginalSourceFileName = null;
					}
				}
			}
		}

		protected virtual string GetOriginalFileName(OriginalFileNameContext eContext) {
			return mOriginalSourceFileName;
		}

		/// <summary>
		/// It is assumed that Cusotmer provided the kiosk with a temporary or otherwise
		/// ephemeral "original file" as an input.  Therefore, we must copy it into a
		/// safe place if we are preparing it to submit it to production.
		/// The CopiedFileName property represents the name of the safely "copied file".
		/// CopiedFileName is not valid until OriginalFileName has been safely copied.
		///
		/// This may never be called on return from WriteDataToFile ... if for example the
		/// input is already in a format that is valid for the intended production input.
		///
		/// For example, if we call WriteDataToFile on an image input and the input is EP4,
		/// then the actual input probably doesn't need to be copied as is and WriteDataToFile
		/// will consider the CopiedFile to be the same as the OriginalFile.  For such cases
		/// mDataWasCopied will be set TRUE on return from WriteDataToFile - regardless of whether
		/// asynchronous or not.
		/// </summary>
		public virtual string CopiedFileName {
			get { return mCopiedFileName; }
		}

		/// <summary>
		/// Copy input from OriginalFileName to CopiedFileName
		///
		/// The manner in which this is done is determined by the writeAsync parameter.
		/// In asynchronous mode, this function will return before the writing is complete.
		/// When the writing is complete, WriteDataToFile will generate and kind of write completion
		/// event (either success or a failure) on the WriteFileEvent interface.
		/// The caller will NOT be able to use any data in the OriginalFileName or the CopiedFileName
		/// until the write completion event has been generated.  Ther caller will be able to
		/// use the data in CopiedFileName after the write completed event if that event was
		/// a "success" event.  The only data that the caller can use is the data in the OriginalFileName
		/// if the write completion event was a "failure" event.
		/// In synchronous mode, this function will not return to the caller until the write
		/// has been completed.  If it returns without exception then the caller can assume that
		/// the data in CopiedFileName is valid and can be used.  After exception the caller can
		/// assume that the data in OriginalFileName is the only data available.
		///
		/// I am sorry that there are so many variations of this, but I believe that the
		/// current combinations are nice enough.
		///
		/// The caller may not call WriteDataToFile while there has been a call to WriteDataToFile
		/// for which a completion event has not been generated.
		/// </summary>
		/// <param name="nOrderID">
		/// ID of the Kiosk order that this input is a part of.  This is used to determine
		/// the path to which the data should be written.
		/// </param>
		/// <param name="writeAsync">
		/// If TRUE, the function returns control to the caller before the write completes.
		/// An instance of this object implementing ISource3.WriteFileEvent interface will
		/// generate the completion event.
		/// If FALSE, the function does not return until the write has completed.  When it returns
		/// without an exception the caller may assume that the write succeeded.  When it throws
		/// the caller may assume that the write failed.
		/// </param>
		public virtual void WriteDataToFile(int nOrderID, bool writeAsync) {
			lock (mWritingDataLock) {
				if (mDataWasCopied) {
					if (writeAsync && WriteFileEvent != null)
						issueCompletionEvent(null); //Already done

					return;
				}
				else if (mCopiedFileName != null) {
					//In this case the caller is calling this function in synchronous mode while
					//a call to this is already in progress (in asynchronous mode)

					if (writeAsync) {
						//The caller should try calling this again later
						return;
					}
					else {
						if (mWritingDone == null)
							mWritingDone = new ManualResetEvent(false);
						++mWritingWaiters;
					}
				}
				else {
					mLastWritingError = null;

					if (GetOriginalFileName(OriginalFileNameContext.HIGH_RES_USAGE) == null) {
						mLastWritingError = "WriteDataToFile called when we don't have an original file";

						if (writeAsync && WriteFileEvent != null) {
							issueCompletionEvent(mLastWritingError);
							return;
						}
						else {
							throw new Exception(mLastWritingError);
						}
					}

					//One more optimization ... if the original file is already located in the asset storage directory,
					//then don't bother copying:
					string dirCopiedFilename = createFilePath(nOrderID);
					string dirOriginalFilename = Path.GetDirectoryName((GetOriginalFileName(OriginalFileNameContext.HIGH_RES_USAGE)));
					if(dirOriginalFilename.TrimEnd(Path.DirectorySeparatorChar) == Path.GetDirectoryName(dirCopiedFilename).TrimEnd(Path.DirectorySeparatorChar)) {
						mDataWasCopied = true;
						mCopiedFileName = GetOriginalFileName(OriginalFileNameContext.HIGH_RES_USAGE);
						if (writeAsync && WriteFileEvent != null) {
							issueCompletionEvent(null);
						}

						return;
					}

					mCopiedFileName = dirCopiedFilename;

					mWritingThread = new Thread(WritingThread);
					if (!writeAsync) {
						if (mWritingDone == null)
							mWritingDone = new ManualResetEvent(false);
						else
							mWritingDone.Reset();
						++mWritingWaiters;
					}

					mWritingThread.Start();

					if (writeAsync)
						return;
				}
			}

			//When we get here we are writing synchronously and it was decided that
			//1) we had already been called to write asynchronously while we hadn't written
			// yet
			//2) we are the first to be called to write synchronously
			//
			//We want to wait for completion of the write, copy results, and clean up:
			mWritingDone.WaitOne();

			lock(mWritingDataLock) {
				--mWritingWaiters;
				if (mWritingWaiters == 0) {
					mWritingDone.Close();
					mWritingDone = null;
				}
				if (!mDataWasCopied) {
					if (mLastWritingError != null)
						throw new Exception(mLastWritingError);
					else
						throw new Exception("ISource.WriteDataToFile failed (for unknown reason)");
				}
			}
		}

		/// <summary>
		/// See ISource3.WriteDataToArchiveAssets() for a description.
		/// </summary>
		public virtual void WriteDataToArchiveAssets() {
			WriteDataToArchiveAssets(null);
		}

		/// <summary>
		/// See ISource3.WriteDataToArchiveAssets() for a description.
		/// </summary>
		public virtual void WriteDataToArchiveAssets(string copiedFileNamePrefix) {
			if (!mDataWasCopied) {
				//Do the copy.
				mCopiedFileName = ArchiveResourceManager.Instance.FileCopyStrategy.DoCopyOf(OriginalFileName, copiedFileNamePrefix);
				mDataWasCopied =  (mCopiedFileName != null);
				Log.LogInfo("{0}::SaveToArchiveItem copied {1} to {2}.", this.ToString(), OriginalFileName, CopiedFileName);
			}
		}

		/// <summary>
		/// See ISource3.DeleteCopiedFile() for a description.
		/// </summary>
		public virtual void DeleteCopiedFile() {
			lock (mWritingDataLock) {
				if (mDataWasCopied && DeleteCopiedFile(mOriginalSourceFileName, mCopiedFileName))
				{
					mCopiedFileName = null;
					mDataWasCopied = false;
				}
			}
		}

		protected virtual bool DeleteCopiedFile(string origFile, string copiedFile) {
			if (copiedFile == null)
				return true;

			if ((origFile != null) && (String.Compare(copiedFile, origFile, true) == 0))
			{
				return true;
			}

			Log.LogInfo("Deleting copied file: {0}", copiedFile);

			// File may have the ReadOnly attribute...this function should override it.
			bool bRetVal = false;
			FileAttributes attribs = File.GetAttributes(copiedFile);
			if ((attribs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				File.SetAttributes(copiedFile, attribs & ~FileAttributes.ReadOnly);
			}

			File.Delete(copiedFile);
			bRetVal = true;

			return bRetVal;
		}

		public object ClientObj {
			get { return mClientObj; }
			set { mClientObj = value; }
		}

		public virtual void GetStringInfo(SourceInfoEnum eSourceInfoRequested, ref string theValue) {
			switch (eSourceInfoRequested) {
				case SourceInfoEnum.ORIGINAL_FILENAME:
					{
						object val = GetTrampAttribute(eSourceInfoRequested.ToString());
						if (val != null) {
							theValue = val.ToString();
							break;
						}

						string origFileName = GetOriginalFileName(OriginalFileNameContext.IMAGE_INFORMATION_USAGE);
						theValue = origFileName;
						SetTrampAttribute(eSourceInfoRequested.ToString(), theValue);
						break;
					}
				default:
					Log.LogErr("GetStringInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}

		}

		public virtual void GetBoolInfo(SourceInfoEnum eSourceInfoRequested, ref bool theValue) {
			switch (eSourceInfoRequested) {
				default:
					Log.LogErr("GetBoolInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		public virtual void GetByteInfo(SourceInfoEnum eSourceInfoRequested, ref byte theValue) {
			switch (eSourceInfoRequested) {
				default:
					Log.LogErr("GetByteInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		public virtual void GetCharInfo(SourceInfoEnum eSourceInfoRequested, ref char theValue) {
			switch (eSourceInfoRequested) {
				default:
					Log.LogErr("GetCharInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		public virtual void GetShortInfo(SourceInfoEnum eSourceInfoRequested, ref short theValue) {
			switch (eSourceInfoRequested) {
				default:
					Log.LogErr("GetShortInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		public virtual void GetIntInfo(SourceInfoEnum eSourceInfoRequested, ref long theValue) {
			switch (eSourceInfoRequested) {
				default:
					Log.LogErr("GetIntInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		public virtual void GetLongInfo(SourceInfoEnum eSourceInfoRequested, ref bool theValue) {
			switch (eSourceInfoRequested) {
				default:
					Log.LogErr("GetLongInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		public virtual void GetDoubleInfo(SourceInfoEnum eSourceInfoRequested, ref double theValue) {
			switch (eSourceInfoRequested) {
				default:
					Log.LogErr("GetDoubleInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		public virtual void GetFloatInfo(SourceInfoEnum eSourceInfoRequested, ref float theValue) {
			switch (eSourceInfoRequested) {
				default:
					Log.LogErr("GetFloatInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		public virtual void GetDateTimeInfo(SourceInfoEnum eSourceInfoRequested, ref DateTime theValue) {
			switch (eSourceInfoRequested) {
				case SourceInfoEnum.CREATION_DATETIME: {
						object val = GetTrampAttribute(eSourceInfoRequested.ToString());
						if (val != null) {
							theValue = (DateTime)val;
							break;
						}

						string filename = ImageFileName(OriginalFileNameContext.IMAGE_INFORMATION_USAGE);
						if (String.IsNullOrEmpty(filename))
							theValue = DateTime.Now;
						else
							theValue = MetadataReaderHelper.GetDateTime(filename);
						SetTrampAttribute(eSourceInfoRequested.ToString(), theValue);
						break;
					}
				default:
					Log.LogErr("GetDateTimeInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					break;
			}
		}

		/// <summary>
		/// All products with Sources have business objects with processing and styling derived classes
		/// These business objects may contain information that the user can edit and that should be
		/// displayed in the editing application. This scheme (using BO) does not require Kiosk to know anything
		/// about a new type of product to know what information to show to the user.
		/// </summary>
		public virtual IBusinessObj BO { get { return mBO; } }

		public virtual string Title
		{
			get
			{
				string rvalue = _title;
				if (rvalue == null && !String.IsNullOrEmpty(mOriginalSourceFileName))
				{
					try
					{
						rvalue = Path.GetFileNameWithoutExtension(mOriginalSourceFileName);
					}
					catch
					{
						rvalue = String.Empty;
					}
				}
				return rvalue;
			}
			set { _title = value; }
		}

		public virtual string Description { get; protected set; }

		/// <summary>
		/// Returns the file size in bytes for the associated source file
		/// </summary>
		public virtual long FileSizeBytes
		{
			get
			{
				if (0L >= mFileSize)
				{
					// try getting the file size from the CopiedFileName (after the source has been saved by RP)
					string filename = ImageFileName(OriginalFileNameContext.IMAGE_INFORMATION_USAGE);
					if (File.Exists(filename))
					{
						FileInfo fileInfo = new FileInfo(filename);
						mFileSize = fileInfo.Length;
					}
					else
					{
						// still nothing...not sure why, but catch it right here for now.
						mFileSize = 0;
						Log.LogWarn("get_FileSizeBytes - unable to get the file size from either the CopiedFileName or the OriginalFileName. Returning a size of 0.");
					}
				}
				return mFileSize;
			}
		}

		/// <summary>
		/// Determines the ability to provide a transform chain
		/// </summary>
		public virtual bool SuppliesChain
		{
			get { return GetSuppliesChain(); }
		}

		/// <summary>
		/// Returns an image which can be transformed for display
		/// This is a lower res version of the image
		/// </summary>
		public virtual Image GetImage(uint maxSize)
		{
			Image image = null;
			try
			{
				string imageKey = GetImageObjectDbKey(maxSize);
				// the image is owned by the imagedb so any references to it can be disposed by another thread without notice
				Image img = MediaSupport.Instance.GetBitmap(imageKey);

				// thus we should return a clone ... the caller is responsible for disposing of the clone when done.
				image = img.Clone() as Image;
			}
			catch (Exception e)
			{
				throw new Exception("Source:GetImage - Exception getting an Image for a database key", e);
			}

			return image;
		}

		/// <summary>
		/// Return transform chain for the source
		/// </summary>
		public virtual ITransform GetChain(string colorSpace, ImageSize res, string editExclusions) {
		    return GetTransformChain(colorSpace, res, editExclusions);
		}

        public virtual IBusinessObj PrepareForConversion(IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err) {
            if (check.ConversionCancelled) {
                if (mLastErr == ConversionErrorType.Unknown)
                    mLastErr = ConversionErrorType.Cancelled;

                err = ConversionErrorType.Cancelled;
                return null;
            }

            if (mOrder != null && object.ReferenceEquals(mOrder, order)) {
                err = mLastErr;

                if (err != ConversionErrorType.None)
                    Log.LogErr("While in Source.PrepareForConversion, asked to prepare for order with Id {0} AGAIN and will return the same error for it as I did last time: {1}", order.Id, err.ToString());

                return null;
            }

            mOrder = order;

            mLastErr = ConversionErrorType.Preprocessing;
            err = mLastErr;

            try {
                WriteDataToFile(Convert.ToInt32(order.Id), false);
            }
            catch (Exception e) {
                mLastErr = ConversionErrorType.WriteDataFailed;
                err = mLastErr;

                Log.LogErr("While in Source.PrepareForConversion, WriteDataToFile failed order with Id {0}: {1}", order.Id, e.ToString());

                return null;
            }

            mLastErr = ConversionErrorType.None;
            err = mLastErr;
            return null;
        }

        public virtual IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err) {
            if (check.ConversionCancelled) {
                if (mLastErr == ConversionErrorType.Unknown)
                    mLastErr = ConversionErrorType.Cancelled;

                err = ConversionErrorType.Cancelled;
                return null;
            }

            if (mOrder != null && object.ReferenceEquals(mOrder, order) && (mBO != null || mLastErr != ConversionErrorType.None)) {
                err = mLastErr;
                return mBO;
            }

            mOrder = order;
            mBO = null;

            mLastErr = ConversionErrorType.Preprocessing;
            err = mLastErr;

            try {
                WriteDataToFile(Convert.ToInt32(order.Id), false);
            }
            catch (Exception e) {
                mLastErr = ConversionErrorType.WriteDataFailed;
                err = mLastErr;

                Log.LogErr("While in Source.AddObjectToOrder, WriteDataToFile failed: {0}", e.ToString());

                return null;
            }

            if (MediaObj == null) {
                Log.LogErr("Source.AddObjectToOrder called, but there's not media object associated with this Source");
                return null;
            }

            IConvertObject c = MediaObj as IConvertObject;
            if (c == null) {
                Log.LogErr("Source.AddObjectToOrder called, but Source's media object does not implement IConvertObject");
                return null;
            }

            IBusinessObj mediaBO = null;

            try {
                mediaBO = c.AddObjectToOrder(order, null, check, out err);

                if (mediaBO == null) {
                    if (err == ConversionErrorType.Cancelled) {
                        mOrder = null;
                        mBO = null;
                        mLastErr = ConversionErrorType.Cancelled;
                        return null;
                    }

                    mLastErr = err;
                    Log.LogErr("While in Source.AddObjectToOrder, when media object's AddObjectToOrder returned null and err = {0}", err);
                    return null;
                }
            }
            catch (Exception e) {
                mLastErr = err;
                Log.LogErr("Exception caught in Source.AddObjectToOrder, when adding media object to order: {0}", e.ToString());
                return null;
            }

            mBO = DoAddObjectToOrder(order, mediaBO, out err);
            mLastErr = err;
            return mBO;
        }

        protected virtual IBusinessObj DoAddObjectToOrder(IBusinessObj order, IBusinessObj media, out ConversionErrorType err) {
            IBusinessObj parentBO = null;

            err = ConversionErrorType.Preprocessing;

            IInsertUserInput inserter = null;
            try {
                inserter = Inserter;
                if (inserter == null) {
                    Log.LogErr("Null inserter object in Source.DoAddObjectToOrder when getting inserter from derived class");
                    return null;
                }
            }
            catch (Exception e) {
                Log.LogErr("Exception caught in Source.DoAddObjectToOrder when getting inserter from derived class: {0}", e.ToString());
                return null;
            }

            try {
                parentBO = (IBusinessObj)inserter.AddUserInputToOrder(order, media, FactoryID, GetOriginalFileName(OriginalFileNameContext.FILE_NAME_USAGE), CopiedFileName,mAttributes);
				if (parentBO == null) 
				{
					Log.LogErr("While in Source.DoAddObjectToOrder, inserter's AddUserInputToOrder returned null");
					return null;
				}
            }
            catch (Exception e) {
                Log.LogErr("Exception caught in Source.DoAddObjectToOrder when calling inserter's AddUserInputToOrder: {0}", e.ToString());
                return null;
            }

            err = ConversionErrorType.None;
            return parentBO;
        }

        public virtual void RemoveObjectFromOrder() {
            throw new NotImplementedException("Velneto.RetailPlatform.Inputs.Source does not implement IConvertObject.RemoveObjectFromOrder()");
        }

        public virtual void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects) {
            mOrder = null;
            mBO = null;
            mLastErr = ConversionErrorType.Unknown;

            if (bForwardCallToUpstreamObjects) {
                if (mMedia != null) {
                    IConvertObject c = mMedia as IConvertObject;
                    if (c != null)
                        c.DumpCachedBOReferences(true);
                }
            }
        }

        public ConversionErrorType LastConversionError {
            get { return mLastErr; }
        }

        public virtual IBusinessObj AddProductInputToOrder(IBusinessObj order, IBusinessObj product, ICheckConversionCancellation check, out ConversionErrorType err) {
            if (check.ConversionCancelled) {
                err = ConversionErrorType.Cancelled;
                return null;
            }

            IBusinessObj objectBO = AddObjectToOrder(order, null, check, out err);
            if (objectBO == null)
                return null;

            err = ConversionErrorType.Preprocessing;

            IInsertProductInput inserter = null;

            try {
                inserter = new ProductInserter();
            }
            catch (Exception e) {
                Log.LogErr("Exception caught while creating ProductInserter in Source.AddProductInputToOrder: {0}", e.ToString());
                return null;
            }

            IBusinessObj childBO = null;
            try {
                childBO = (IBusinessObj)inserter.AddInputNodeToProduct(order, product, objectBO, mInputNodeAttributes, MetadataOnImageItems);
                if (childBO == null) {
                    Log.LogErr("ProductInserter.AddInputNodeToProduct returned null, when called in Source.AddProductInputToOrder");
                    return null;
                }
            }
            catch (Exception e) {
                Log.LogErr("Exception caught when calling ProductInserter.AddInputNodeToProduct in Source.AddProductInputToOrder: {0}", e.ToString());
                return null;
            }

            err = ConversionErrorType.None;
            return childBO;
        }

        public virtual void DumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects) {
            DumpCachedBOReferences(bForwardCallToUpstreamObjects);
        }

        public virtual string FileExtension {
            get { return GetFileExtension(); }
        }

        public virtual string FactoryID {
            get { return GetFactoryID(); }
        }

        public virtual IInsertUserInput Inserter {
            get { return GetInserter(); }
        }

        protected virtual string WriteData() {
            return FileHelper.WriteData(GetOriginalFileName(OriginalFileNameContext.HIGH_RES_USAGE), mCopiedFileName, Log);
        }

        public virtual string TypeOfSource {
            get { throw new NotImplementedException("Source does not implement the TypeOfSource property"); }
        }
        public virtual ROX.SourceType ROXTypeOfSource {
            get { throw new NotImplementedException("Source does not implement the ROXTypeOfSource property"); }
        }
        protected virtual string GetFactoryID() {
            throw new NotImplementedException("Source does not implement the GetFactoryID method");
        }

        protected virtual string GetFileExtension() {
            throw new NotImplementedException("Source does not implement the GetFileExtension method");
        }

		protected virtual string GetImageObjectDbKey(uint maxSize)
		{
			throw new NotImplementedException("Source does not implement the GetImageObjectDbKey method");
		}

		protected virtual IInsertUserInput GetInserter()
		{
			return new GenericInputInserter();
		}

        protected virtual bool GetSuppliesChain() {
            throw new NotImplementedException("Source does not implement the GetSuppliesChain method");
        }

		protected virtual ITransform GetTransformChain(string colorSpace, ImageSize res, string editExclusions ) {
			throw new NotImplementedException("Source does not implement the GetTransformChain method");
		}

        protected LoggingHelper Log {
            get {
                if (mEventLogger == null) {
                    lock (mEventLoggerCreationLock) {
                        if (mEventLogger == null)
                            mEventLogger = new LoggingHelper(TypeOfSource);
                    }
                }

                return mEventLogger;
            }
        }

        protected FileHelper FileHelper {
            get {
                if (mFileHelper == null)
                    mFileHelper = new FileHelper();

                return mFileHelper;
            }
        }

		protected void AssignNewInstanceIdNum() {
			mInstanceIdNum = Interlocked.Increment(ref mID);
			mObjIdentifier = null;
		}

		protected virtual string createFilePath(int nOrderID) {
			string filename = GetOriginalFileName(OriginalFileNameContext.FILE_NAME_USAGE);
			return this.createFilePath(nOrderID, filename);
		}

		protected virtual string createFilePath(int nOrderID, string filename) {
			string dirName = GetAssetStorageFolder(nOrderID);

			StringBuilder sb = new StringBuilder();
			if (!Directory.Exists(dirName))
				Directory.CreateDirectory(dirName);
			string fileExtension = FileExtension;
			if (fileExtension == null && filename != null) {
				fileExtension = Path.GetExtension(filename);
			}
			sb.Append(dirName);
			sb.Append(Path.DirectorySeparatorChar);
			sb.Append(Identifier);
			sb.Append(fileExtension);

			return sb.ToString();
		}

		protected void issueStartEvent() {
			if (WriteFileEvent != null) {
				WriteFileEventArgs e = new WriteFileEventArgs();
				e.mWriteFileCookie = -1; //no cookie used by Source
				e.mWriteFileEventType = WriteFileEventArgs.WriteFileEventType.WriteFileStart;
				e.mWriteFileProgress = 0;
				e.mWriteFileError = null;

				WriteFileEvent(this, e);
			}
		}
		protected void issueProgressEvent(int percentDone) {
			if (WriteFileEvent != null) {
				WriteFileEventArgs e = new WriteFileEventArgs();
				e.mWriteFileCookie = -1; //no cookie used by Source
				e.mWriteFileEventType = WriteFileEventArgs.WriteFileEventType.WriteFileProgress;
				e.mWriteFileProgress = percentDone;
				e.mWriteFileError = null;

				WriteFileEvent(this, e);
			}
		}
		protected void issueCompletionEvent(string errorDescription) {
			if (WriteFileEvent != null) {
				WriteFileEventArgs err = null;
				if (errorDescription != null) {
					err = new WriteFileEventArgs();
					err.mWriteFileCookie = -1; //no cookie used by Source
					err.mWriteFileEventType = WriteFileEventArgs.WriteFileEventType.WriteFileError;
					err.mWriteFileProgress = 0;
					err.mWriteFileError = errorDescription;

					WriteFileEvent(this, err);
				}

				WriteFileEventArgs complete = new WriteFileEventArgs();
				complete.mWriteFileCookie = -1; //no cookie used by Source
				complete.mWriteFileEventType = WriteFileEventArgs.WriteFileEventType.WriteFileComplete;
				complete.mWriteFileProgress = 0;
				complete.mWriteFileError = null;

				WriteFileEvent(this, complete);
			}
		}

		protected virtual void WritingThread() {
			lock (mWritingDataLock) {}
			issueStartEvent();

			//Do the copy:

			//This virtual function is where the writing is done ... and leaves us with
			//an error description to report (if applicable):
			string lastWritingError = null;
			try {
				lastWritingError = WriteData();
			}
			catch (Exception e) {
				lastWritingError = @"Exception caught when calling virtual Source.WriteData function: " + e.ToString();
			}

			lock (mWritingDataLock) {
				mLastWritingError = lastWritingError;
				mDataWasCopied = (lastWritingError == null);
				if (!mDataWasCopied) {
					mCopiedFileName = null;
				}
				if (mWritingDone != null) {
					mWritingDone.Set();
				}

				//Clean up class state just a bit here:
				mWritingThread = null;
			}

			issueCompletionEvent(lastWritingError);
		}

		//ILoadFromBusinessObject ...
		public virtual void LoadFromBusinessObject(object orderObj,
												   object busObj,
												   object parentObj,
												   ITrackLoadProgress tracker,
												   LoadedData ld) {

			IBusinessObj bo = (IBusinessObj)busObj;
			int nID = Convert.ToInt32(bo.Id);
			string boFactoryID = bo.Name;
			if (boFactoryID == "ProductInput") {
				if (mInputNodeAttributes != null) {
					return;
				}

				lock(mSourceInformationLock) {
					mInputNodeAttributes = new Hashtable();
					BOAttributeList.GetAttributes((IRow)busObj, mInputNodeAttributes);
					MetadataOnImageItems = ((IHaveMetadataOnImageChildren)busObj).LoadMetadataOnImageItems();
				}
			}
			else {
	            IRow bo_row = (IRow)busObj;

				lock (mSourceInformationLock) {
					mMedia = (IInputMedia)parentObj;
					mOriginalSourceFileName = LoadOriginalFileName(bo_row);
					mCopiedFileName = LoadCopiedFileName(bo_row);
					mDataWasCopied = true; //It's resource library already so doesn't need any more copy.

					//Load row attributes:
					mAttributes = new Hashtable();
					BOAttributeList.GetAttributes(bo_row, mAttributes);
					if (mAttributes.Count == 0)
						mAttributes = null;

					mOrder = (IBusinessObj)orderObj;
					mBO = (IBusinessObj)busObj;
					mLastErr = ConversionErrorType.None;
				}

				ld.sourceObjs[BOKey.Key(nID, boFactoryID)] = this;
				if (tracker != null) {
					tracker.ObjectLoaded();
				}
			}
		}

		protected virtual String LoadOriginalFileName(IRow row) {
			return GetRowString(row, "originalfilename", null);
		}

		protected virtual string LoadCopiedFileName(IRow row) {
			return GetRowString(row, "filename", null);
		}

		protected string GetRowString(IRow row, string fieldName, string defaultVal) {
			object val = row[fieldName];
			if (val == null || Convert.IsDBNull(val))
				return defaultVal;
			return (string)val;
		}

		public virtual String GetSummary(int indentCount) {
			string sIndent = "";
			if (indentCount > 0)
				sIndent = String.Format("{0," + indentCount.ToString() + "}", "");

			StringBuilder sb = new StringBuilder();

			sb.Append(sIndent);
			sb.Append("Source\n");
			sb.Append(sIndent);
			sb.Append("{\n");

			DumpMembers(sb, sIndent + "    ");

			sb.Append(sIndent);
			sb.Append("}\n");

			return sb.ToString();
		}

		protected virtual void DumpMembers(StringBuilder sb, string indent) {
			//==========================
			//public virtual string Media
			//==========================
			if(mMedia == null) {
				sb.Append(indent);
				sb.Append("Media = null\n");
			}
			else {
				ISummarize m = mMedia as ISummarize;
				if (m == null) {
					sb.Append(indent);
					sb.Append("Media = {...}\n");
				}
				else {
					sb.Append(indent);
					sb.Append("Media = \n");
					sb.Append(m.GetSummary(indent.Length + 4));
				}
			}

			//==============================
			//public virtual string Identifier
			//==============================
			AppendString(sb, indent, "ObjIdentifier", Identifier);

			//===============================
			//public virtual string OriginalFileName
			//===============================
			AppendString(sb, indent, "OriginalSourceFileName", GetOriginalFileName(OriginalFileNameContext.FILE_NAME_USAGE));

			//============================
			//public virtual bool DataWasCopied
			//============================
			AppendSimple(sb, indent, "DataWasCopied", mDataWasCopied);

			//===========================
			//public virtual string CopiedFileName
			//===========================
			AppendString(sb, indent, "CopiedFileName", mCopiedFileName);

			AppendString(sb, indent, "LastWritingError", mLastWritingError);

			if (mAttributes == null) {
				sb.Append(indent);
				sb.Append("Attributes = null\n");
			}
			else {
				sb.Append(indent);
				sb.Append("Attributes = \n");
				sb.Append(indent);
				sb.Append("{\n");

				string i = indent + "    ";

				foreach (DictionaryEntry de in mAttributes) {
					if (de.Value == null) {
						sb.Append(i);
						sb.Append(de.Key);
						sb.Append(" = null\n");
					}
					else if (de.Value is string) {
						AppendString(sb, i, (string)de.Key, (string)de.Value);
					}
					else {
						AppendSimple(sb, i, (string)de.Key, de.Value);
					}
				}

				sb.Append(indent);
				sb.Append("}\n");
			}

			if (mInputNodeAttributes == null) {
				sb.Append(indent);
				sb.Append("InputNodeAttributes = null\n");
			}
			else {
				sb.Append(indent);
				sb.Append("InputNodeAttributes = \n");
				sb.Append(indent);
				sb.Append("{\n");

				string i = indent + "    ";

				foreach (DictionaryEntry de in mInputNodeAttributes) {
					if (de.Value == null) {
						sb.Append(i);
						sb.Append(de.Key);
						sb.Append(" = null\n");
					}
					else if (de.Value is string) {
						AppendString(sb, i, (string)de.Key, (string)de.Value);
					}
					else {
						AppendSimple(sb, i, (string)de.Key, de.Value);
					}
				}

				sb.Append(indent);
				sb.Append("}\n");
			}

			if (mWritingThread != null) {
				sb.Append(indent);
				sb.Append("WritingThread = {...}\n");

				sb.Append("WritingDoneEvent = ");
				if (mWritingDone != null)
					sb.Append("{...}\n");
				else
					sb.Append("null\n");

				AppendSimple(sb, indent, "WritingWaiters", mWritingWaiters);
			}

			AppendBusObj(sb, indent, "BO Order", mOrder);
			AppendBusObj(sb, indent, "BO", mBO);
			AppendSimple(sb, indent, "LastErr", mLastErr);
		}

		protected void AppendString(StringBuilder sb, string indent, string name, string val) {
			sb.Append(indent);
			sb.Append(name);
			if (val != null) {
				sb.Append(" = \"");
				sb.Append(val);
				sb.Append("\"\n");
			}
			else {
				sb.Append(" = null\n");
			}
		}

		protected void AppendSimple(StringBuilder sb, string indent, string name, object val) {
			sb.Append(indent);
			sb.Append(name);
			sb.Append(" = ");
			sb.Append(val.ToString());
			sb.Append("\n");
		}

		protected void AppendBusObj(StringBuilder sb, string indent, string name, IBusinessObj obj) {
			sb.Append(indent);
			sb.Append(name);
			if (obj != null) {
				sb.Append(" = {name=");
				sb.Append(obj.Name);
				sb.Append(",id=");
				sb.Append(obj.Id.ToString());
				sb.Append("}\n");
			}
			else {
				sb.Append(" = null\n");
			}
		}

		//IConvertToROXObject:
		public virtual object ConvertToROXObject(ROX.Order order,
												 object relatedObj, //using this as a ROP.Source object
												 ROX.SessionData sessionData,
												 ICheckConversionCancellation check,
												 out ConversionErrorType err) {
			ROX.Source source = null;
			err = ConversionErrorType.None;

			try {
				if(check.ConversionCancelled) {
					err = ConversionErrorType.Cancelled;
					return null;
				}

				source = new ROX.Source();
				if(mROXLabel != null) {
					source.Reference = mROXLabel;
					return source;
				}

				ConvertToROXObjectSourceAttributes(order, source, sessionData, check, out err);
				if(err != ConversionErrorType.None) {
					Log.LogErr("During Source.ConvertToROXObjectSourceAttributes, failed to convert the source attributes.");
					return null;
				}

				source.Label = sessionData.Sources.GenerateLabel();
				mROXLabel = source.Label;
				sessionData.Sources.Add(source);
				sessionData.Session.Add(source);

				return ConvertToROXObject(order, relatedObj, sessionData, check, out err);
			}
			catch(Exception ex) {
				Log.LogErr("Exception caught in Source.ConvertToROXObject: {0}", ex.ToString());
				err = ConversionErrorType.Preprocessing;
			}
			return source;
		}

		protected virtual void ConvertToROXObjectSourceAttributes(ROX.Order order,
																  object relatedObj, //uing this as a ROP.Source object
																  ROX.SessionData sessionData,
																  ICheckConversionCancellation check,
																  out ConversionErrorType err) {
			ROX.Source source = (ROX.Source)relatedObj;
			err = ConversionErrorType.None;
			source.Filename = mOriginalSourceFileName;
			source.CopiedFileName = mCopiedFileName;
			source.DataWasCopied = mDataWasCopied;
			source.SourceType = this.ROXTypeOfSource;
			if(mMedia != null) {
				IConvertToROXObject customMedia = mMedia as IConvertToROXObject;
				if(customMedia == null) {
					Log.LogErr("Source.ConvertToROXObject failed, because the Source's InputMedia does not implement IConvertToROXObject");
					err = ConversionErrorType.Preprocessing;
					return;
				}
				source.InputMedia = customMedia.ConvertToROXObject(order,
																	source,
																	sessionData,
																	check,
																	out err) as ROX.InputMedia;
				if(err == ConversionErrorType.Cancelled) {
					Log.LogWarn("Source.ConvertToROXObject is returning a partially defined ROX.Source, because the operation was canceled while converting InputMedia");
				}
				else if(err != ConversionErrorType.None) {
					Log.LogErr("Source.ConvertToROXObject failed, because the conversion of its InputMedia failed");
					err = ConversionErrorType.Preprocessing;
				}
			}
			
			if(err != ConversionErrorType.None)
				return;

			if(mTraitColl != null) {
				int traitCount = 0;
				foreach(ITrait trait in mTraitColl) {
					if(trait is IConvertToROXObject)
						traitCount++;
				}
				source.Trait = new ROX.Trait[traitCount];

				int i = 0;
				foreach(ITrait trait in mTraitColl) {
					IConvertToROXObject ctrait = trait as IConvertToROXObject;
					if(ctrait != null) {
						source.Trait[i++] = (ROX.Trait)ctrait.ConvertToROXObject(order,
																				 source,
																				 sessionData,
																				 check,
																				 out err);
						if(err == ConversionErrorType.Cancelled) {
							Log.LogWarn("Source.ConvertToROXObject is returning a partially defined ROX.Source, because the operation was canceled while converting traits");
						}
						else if(err != ConversionErrorType.None) {
							Log.LogErr("Source.ConvertToROXObject failed, because the conversion of one of its traits failed");
							err = ConversionErrorType.Preprocessing;
						}
						if(err != ConversionErrorType.None) {
							return;
						}
					}
				}
			}
		}

		public virtual void DumpROXLabels() {
			mROXLabel = null;
			if(mMedia != null) {
				IConvertToROXObject ct = mMedia as IConvertToROXObject;
				if(ct != null) {
					ct.DumpROXLabels();
				}
			}
			if(mTraitColl != null) {
				foreach(ITrait trait in mTraitColl) {
					IConvertToROXObject ct = trait as IConvertToROXObject;
					if(ct != null) {
						ct.DumpROXLabels();
					}
				}
			}
		}

		public ROX.ProductInput ConvertToROXProductInput(ROX.Order order,
														 ROX.Product product,
														 ROX.SessionData sessionData,
														 ICheckConversionCancellation check,
														 out ConversionErrorType err) {
			err = ConversionErrorType.None;
			try {
				ROX.Source rsource = null;
				rsource = (ROX.Source)ConvertToROXObject(order, null, sessionData, check, out err);
				if(err == ConversionErrorType.Cancelled)
					return null;
				if(err != ConversionErrorType.None)
					return null;

				ROX.ProductInput input = new ROX.ProductInput();
				input.Source = rsource;
				return input;
			}
			catch(Exception ex) {
				Log.LogErr("Unexpected exception while in Source.ConvertToROXProductInput: {0}", ex.ToString());
				err = ConversionErrorType.Preprocessing;
			}
			return null;
		}

		//ILoadFromROXObject:
		public virtual void LoadFromROXObject(ROX.Source source,
											  ROX.Order order,
											  ROX.SessionData sessionData,
											  ITrackLoadProgress tracker) {
			if(mAttributes != null) {
				mAttributes.Clear();
			}
			mBO = null;
			mClientObj = null;
			mCopiedFileName = null;
			mDataWasCopied = false;
			if(mInputNodeAttributes != null) {
				mInputNodeAttributes.Clear();
			}
			mLastErr = ConversionErrorType.Unknown;
			mLastWritingError = null;
			mMedia = null;
			mObjIdentifier = null;
			mOrder = null;
			mOriginalSourceFileName = null;
			mSourceInformationLock = new Lock();
			mROXLabel = null;
			if(mTrampAttributes != null) {
				mTrampAttributes.Clear();
			}
			mWritingDataLock = new Lock();
			mWritingDone = null;
			mWritingThread = null;
			mWritingWaiters = 0;
			ClearTraits();

			if(!string.IsNullOrEmpty(source.Filename)) {
				mOriginalSourceFileName = PathAccessor.Qualify(source.Filename);
			}
			mCopiedFileName = source.CopiedFileName;
			mDataWasCopied = source.DataWasCopied;
			if(source.InputMedia != null) {
				ROX.InputMedia roxmedia = source.InputMedia.Resolve(sessionData);
				if(roxmedia.RetailObject != null) {
					mMedia = (InputMedia)roxmedia.RetailObject;
				}
				else {
					mMedia = new InputMedia();
					((ILoadFromROXObject<ROX.InputMedia>)mMedia).LoadFromROXObject(roxmedia, order, sessionData, tracker);
				}
			}
			if(source.Trait != null) {
				foreach(ROX.Trait troxtrait in source.Trait) {
					ROX.Trait roxtrait = troxtrait.Resolve(sessionData);
					if(roxtrait.RetailObject != null) {
						AddTrait((ITrait)roxtrait.RetailObject, true);
					}
					else {
						System.Type t = System.Type.GetType(roxtrait.Type);
						ILoadFromROXObject<ROX.Trait> loader = Activator.CreateInstance(t, true) as ILoadFromROXObject<ROX.Trait>;
						if(loader != null) {
							loader.LoadFromROXObject(roxtrait, order, sessionData, tracker);
							AddTrait((ITrait)loader, true);
						}
					}
				}
			}

			source.RetailObject = this;
		}

		public virtual void LoadFromArchiveItem(IRow archiveItemBO) {
			string imageFileName = ImageFileName(OriginalFileNameContext.IMAGE_INFORMATION_USAGE);
			//Check for edleted resource
			if (!String.IsNullOrEmpty(imageFileName)) {
				IBOFactory vBOfactory = new BOFactory();
				IExternalFileRefCollection extRefCol=(IExternalFileRefCollection)vBOfactory.GetBO("ExternalFileRefRootCollection", true);
				string filter = "(OwnerBOName = 'ArchiveItem') AND (OwnerId = '" + archiveItemBO.Id + "') AND(FullFileName = '" + (CopiedFileName ?? String.Empty).Replace("'", "''") + "') AND (refDeleted = 0)";
				if (extRefCol.GetRows(true, filter).Length==0)
					throw new ResourcesRemovedException("ArchiveItem", archiveItemBO.Id);
			}
			//Save attributes
			SetAttribute("ArchiveItemId", archiveItemBO.Id);
		}

		public virtual void SaveToArchiveItem(IRow archiveItemBO) {
			SaveToArchiveItem(archiveItemBO, null);
		}
		public virtual void SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData) {
			if (!ValidForSaveToArchiveItem)
				throw new InvalidForSaveToArchiveItemException();

			if (clientData == null)
				WriteDataToArchiveAssets(null);
			else
				WriteDataToArchiveAssets(clientData.CopiedFileNamePrefix);

			//if capturedAt is not filled
			if (archiveItemBO["CapturedAt"] == null) {
				DateTime capturedAt = DateTime.Now;
				GetDateTimeInfo(SourceInfoEnum.CREATION_DATETIME, ref capturedAt);
				archiveItemBO["CapturedAt"] = capturedAt;
			}

			//Add ExternalFileRef record
			string OriginalFileName = ImageFileName(OriginalFileNameContext.IMAGE_INFORMATION_USAGE);
			if (!String.IsNullOrEmpty(OriginalFileName)) {
				if (!mDataWasCopied)
					throw new InvalidForSaveToArchiveItemException("Problem copying the original file!");

				IBOFactory vBOfactory = new BOFactory();
				IExternalFileRefCollection extRefCol=(IExternalFileRefCollection)vBOfactory.GetBO("ExternalFileRefRootCollection", true);
				string filter = "(OwnerBOName = 'ArchiveItem') AND (OwnerId = '" + archiveItemBO.Id + "') AND(FullFileName = '" + (CopiedFileName ?? String.Empty).Replace("'", "''") + "')";
				if (extRefCol.GetRows(true, filter).Length==0) {
					IRow extRefBO=extRefCol.AddExternalFileRef(archiveItemBO.Id, "ArchiveItem");
					extRefBO["FullFileName"] = CopiedFileName;
					extRefCol.Update(true);
				}
			}

			//Save attributes
			SetAttribute("ArchiveItemId", archiveItemBO.Id);
		}

		public virtual bool ValidForSaveToArchiveItem {
			get {
				string filename = ImageFileName(OriginalFileNameContext.IMAGE_INFORMATION_USAGE);
				bool bValid = filename != null && File.Exists(filename);
				if (!bValid) {
					Log.LogWarn("{0} is not ValidForSaveToArchiveItem because the {1}=[{2}] is null or does not exist.", ToString(), mDataWasCopied ? "CopiedFileName" : "OriginalFileName", filename);
				}
				return bValid;
			}
		}

		//ITraitCollection
		public void AddTrait(ITrait trait, bool bReplace) {
			if(mTraitColl == null) {
				mTraitColl = new TraitCollection();
			}
			mTraitColl.AddTrait(trait, bReplace);
		}
		public void ClearTraits() {
			if(mTraitColl != null) {
				mTraitColl.ClearTraits();
			}
		}
		public ITrait GetTrait(string name) {
			ITrait trait = null;
			if(mTraitColl != null) {
				trait = mTraitColl.GetTrait(name);
			}
			if(trait == null && mMedia != null) {
				ITraitCollection col = mMedia as ITraitCollection;
				if (col != null) {
					trait = ((ITraitCollection)mMedia).GetTrait(name);
				}
			}
			return trait;
		}
		public void RemoveTrait(string name) {
			if(mTraitColl != null) {
				mTraitColl.RemoveTrait(name);
			}
		}
		public int TraitCount {
			get {
				if(mTraitColl == null)
					return 0;
				return mTraitColl.TraitCount;
			}
		}

		//Data members
		private static Lock mEventLoggerCreationLock = new Lock();

		private static int mID = 0;

		[Serializable()]
		protected class Lock { }

		protected object mClientObj;
		protected string mOriginalSourceFileName;
		private string mObjIdentifier;
		private int mInstanceIdNum;
		protected Hashtable mAttributes;
		protected Hashtable mTrampAttributes;
		protected Hashtable mInputNodeAttributes;
		protected IInputMedia mMedia;
		protected string mCopiedFileName;
		protected bool mDataWasCopied;
		protected Lock mWritingDataLock = new Lock();
		protected Lock mSourceInformationLock = new Lock();
		[NonSerialized()]
		protected ManualResetEvent mWritingDone;
		[NonSerialized()]
		protected int mWritingWaiters;
		[NonSerialized()]
		protected Thread mWritingThread;
		protected string mLastWritingError;
		[NonSerialized()]
		protected IBusinessObj mOrder;
		[NonSerialized()]
		protected IBusinessObj mBO;
		[NonSerialized()]
		protected ConversionErrorType mLastErr;
		[NonSerialized()]
		private LoggingHelper mEventLogger;
		[NonSerialized]
		protected string mROXLabel;
		[NonSerialized()]
		private FileHelper mFileHelper;
		private TraitCollection mTraitColl;
		[NonSerialized]
		private long mFileSize = -1;
		protected string _title;
		public List<KeyValuePair<string, object>> MetadataOnImageItems { get; private set; }
    }
}
