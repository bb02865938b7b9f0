using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.Device.IPR;
using System;
using System.IO;
using Velneto.RetailPlatform.Imaging.Common;
using Transforms = Velneto.RetailPlatform.Imaging.Transforms;
using CVT = Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Document source from IPR
	/// </summary>
	[Serializable]
	public class IPRDocumentSource : DocumentSource, IIPRImageSource
	{
		/// <summary>
		/// Default construktor
		/// </summary>
		public IPRDocumentSource(IIPRCaptureDevice IPRCaptureDevice, IIPRImageInfo theIIPRImageInfo)
			: this(IPRCaptureDevice, theIIPRImageInfo, null)
		{ }

		/// <summary>
		/// Create an image source from IPR
		/// </summary>
		/// <param name="originalFileName">optional original file name.  Use it if you have it.  If you do not have it, use null or use the other ctor</param>
		public IPRDocumentSource(IIPRCaptureDevice IPRCaptureDevice, IIPRImageInfo theIIPRImageInfo, string originalFileName)
			: base(originalFileName)
		{
			if (IPRCaptureDevice == null)
			{
				throw new ArgumentNullException("IPRCaptureDevice", "IPRSourceBase ctor received an invalid param");
			}
			else if (theIIPRImageInfo == null)
			{
				throw new ArgumentNullException("theIIPRImageInfo", "IPRSourceBase ctor received an invalid param");
			}

			_IIPRCaptureDevice = IPRCaptureDevice;
			_IIPRImageInfo = theIIPRImageInfo;

			if (!String.IsNullOrEmpty(theIIPRImageInfo.Title))
			{
				Title = theIIPRImageInfo.Title;
			}

			this.Description = theIIPRImageInfo.Description;
		}

		/// <summary>
		/// Get/set the camera info structure for the image - useful for derivations from this class
		/// </summary>
		public IIPRImageInfo TheIIPRImageInfo
		{
			get { return _IIPRImageInfo; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("theIIPRImageInfo", "TheIIPRImageInfo property received an invalid param");
				}
				_IIPRImageInfo = value;
			}
		}

		/// <summary>
		/// Get date time info for this image
		/// </summary>
		/// <param name="eSourceInfoRequested">must be SourceInfoEnum.DATE_TIME_CREATED</param>
		/// <param name="theValue">output datetime for this image</param>
		public override void GetDateTimeInfo(SourceInfoEnum eSourceInfoRequested, ref DateTime theValue)
		{
			try
			{
				if (eSourceInfoRequested == SourceInfoEnum.DATE_TIME_CREATED)
				{
					object obj = GetTrampAttribute(eSourceInfoRequested.ToString());
					if (obj != null)
					{
						theValue = (DateTime)obj;
					}
					else if (mDataWasCopied || (mOriginalSourceFileName != null && mOriginalSourceFileName.Length > 0))
					{
						base.GetDateTimeInfo(eSourceInfoRequested, ref theValue);
					}
					else if (_IIPRCaptureDevice != null)
					{
						theValue = _IIPRCaptureDevice.GetItemDateTime(_IIPRImageInfo);
						SetTrampAttribute(eSourceInfoRequested.ToString(), theValue);
					}
					else
					{
						Log.LogWarn("IPRSourceBase.GetDateTimeInfo: called when _IIPRCaptureDevice is null and mOriginalSourceFilename is null/empty");
					}
				}
				else
				{
					Log.LogErr("GetDateTimeInfo was given an enum that is not supported : {0}", eSourceInfoRequested.ToString());
					theValue = DateTime.Now;
				}
			}
			catch (Exception e)
			{
				Log.LogErr("GetDateTimeInfo caught an exception so its returning DateTime.Now : \"{0}\"", e.ToString());
				theValue = DateTime.Now;
			}
		}

		public override string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public override string Description
		{
			get
			{
				if (!String.IsNullOrEmpty(base.Description))
				{
					return (base.Description == "\"\"") ? null : base.Description;
				}
				else
				{
					return Title;
				}
			}
		}

		public override long FileSizeBytes
		{
			get
			{
				long retVal = base.FileSizeBytes;
				if (retVal < 1)
				{
					retVal = _IIPRImageInfo.FileSizeBytes;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Gets the requested IPR filename.
		/// </summary>
		/// <param name="eContext">which image context the user is requesting</param>
		protected override string GetOriginalFileName(OriginalFileNameContext eContext)
		{
			// If a value was specified by trumps, then return it	
			if (mOriginalSourceFileName != null && mOriginalSourceFileName.Length > 0)
			{
				return mOriginalSourceFileName;
			}

			try
			{
				switch (eContext)
				{
					case OriginalFileNameContext.INPUT_FILE_USAGE:	// Don't copy anything
						return "";

					case OriginalFileNameContext.FILE_NAME_USAGE:
						if (_IIPRCaptureDevice != null)
						{
							return _IIPRCaptureDevice.GetDownloadFileName(ImageSize.High, _IIPRImageInfo, SuggestedHighResFolder);
						}
						else
						{
							Log.LogWarn("IPRImageSource.GetOriginalFileName(OriginalFileNameContext.FILE_NAME_USAGE): called when _IIPRCaptureDevice is null and mOriginalSourceFilename is null/empty");
							return "";
						}

					case OriginalFileNameContext.Thumbnail:
						return GetSomeFileForOriginalFileIfNeeded(ImageSize.Thumb);

					case OriginalFileNameContext.Screen:
						return GetSomeFileForOriginalFileIfNeeded(ImageSize.Screen);

					case OriginalFileNameContext.High:
						return GetSomeFileForOriginalFileIfNeeded(ImageSize.High);

					default:
						Log.LogErr("GetOriginalFileName received the invalid context \"{0}\"", eContext);
						return null;
				}
			}
			catch (Exception e)
			{
				Log.LogErr("GetOriginalFileName caught an exception for context \"{0}\" : {1}", eContext, e.ToString());
				return null;
			}
		}

		/// <summary>
		/// Ensures there is an orginalFileName to work with for GetOriginalFileName()
		/// </summary>
		/// <param name="minRes">Min resolution to to ensure</param>
		/// <returns>A valid filename, possibly locally allocated.</returns>
		protected string GetSomeFileForOriginalFileIfNeeded(ImageSize minRes)
		{
			// If a value was specified by trumps, then return it	
			if (mOriginalSourceFileName != null && mOriginalSourceFileName.Length > 0)
			{
				return mOriginalSourceFileName;
			}

			return GetSpecifiedFile(minRes);
		}

		/// <summary>
		/// Return a filename fro the specified image size
		/// </summary>
		/// <param name="res"></param>
		protected string GetSpecifiedFile(ImageSize res)
		{
			// What hi-res index number do we need? 
			int forceDownloadResIndex = -1;

			// If theres an existing file, at what resolution is it?
			ImageSize existingFileResolution = ImageSize.None;

			// JIRA-ORDSERV-1825 : set default arbitrarily, no good reason not to use Screen
			//  if TH and SC aren't available. Is a ConfigSet needed?
			ImageSize fallbackResSize = ImageSize.Screen;

			// Keep a copy of any existing filename
			string originalFiLeName = null;

			// Try to satisfy the request with existing res files.
			switch (res)
			{
				case ImageSize.Thumb:
					if (_IIPRImageInfo.ArrRes[ResolutionInfo.THUMB_RES_INDEX].FileName != null
						&& _IIPRImageInfo.ArrRes[ResolutionInfo.THUMB_RES_INDEX].FileName.Length > 0)
					{
						originalFiLeName = _IIPRImageInfo.ArrRes[ResolutionInfo.THUMB_RES_INDEX].FileName;
					}
					else
					{
						forceDownloadResIndex = ResolutionInfo.THUMB_RES_INDEX;
						existingFileResolution = ImageSize.Thumb;
					}
					break;

				case ImageSize.Screen:
					if (_IIPRImageInfo.ArrRes[ResolutionInfo.SCREEN_RES_INDEX].FileName != null
						&& _IIPRImageInfo.ArrRes[ResolutionInfo.SCREEN_RES_INDEX].FileName.Length > 0)
					{
						originalFiLeName = _IIPRImageInfo.ArrRes[ResolutionInfo.SCREEN_RES_INDEX].FileName;
					}
					else
					{
						forceDownloadResIndex = ResolutionInfo.SCREEN_RES_INDEX;
						existingFileResolution = ImageSize.Screen;
					}
					break;

				case ImageSize.High:
					if (_IIPRImageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].FileName != null
						   && _IIPRImageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].FileName.Length > 0)
					{
						originalFiLeName = mOriginalSourceFileName = _IIPRImageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].FileName;
					}
					else
					{
						existingFileResolution = ImageSize.High;
						forceDownloadResIndex = ResolutionInfo.HIGH_RES_INDEX;
					}
					break;

				default:
					string msg = string.Format("GetSpecifiedFile was given an invalid image size of \"{0}\"", res.ToString());
					Log.LogErr(msg);
					throw new Exception(msg);
			} // switch res...

			if (_IIPRCaptureDevice == null)
			{
				Log.LogWarn("IPRDocumentSource.GetSpecifiedFile: called when _IIPRCaptureDevice is null and mOriginalSourceFilename is null/empty");
				return "";
			}

			// If we don't have a value, try to get it from the device.
			// This will force a download for the forceDowloadResIndex entry.
			if (originalFiLeName == null)
			{
				_IIPRCaptureDevice.GetImage(existingFileResolution, _IIPRImageInfo, SuggestedHighResFolder, out originalFiLeName);

				// Only need to compute hi-res dimensions if the device cannot supply them
				if (!_IIPRCaptureDevice.HasAccurateHiResDimensions)
				{
					mImageWidth = _IIPRImageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].Width;
					mImageHeight = _IIPRImageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].Height;
				}
				if (mImageHeight < 1)
				{
					mImageHeight = _IIPRImageInfo.ArrRes[ResolutionInfo.ConvertImageSizeToIndex(existingFileResolution)].Height;
				}
				if (mImageWidth < 1)
				{
					mImageWidth = _IIPRImageInfo.ArrRes[ResolutionInfo.ConvertImageSizeToIndex(existingFileResolution)].Width;
				}
			}

			// After getting the file, ensure an oriignal filename is set
			if (_IIPRImageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].FileName != null
				&& _IIPRImageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].FileName.Length > 0)
			{
				if (mOriginalSourceFileName == null || mOriginalSourceFileName.Length == 0)
				{
					mOriginalSourceFileName = _IIPRImageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].FileName;
				}
			}

			return originalFiLeName;
		}


		/// <summary>
		/// Attempt to return a suggested cache directory for the IPR high res image.
		/// </summary>
		private string SuggestedHighResFolder
		{
			get
			{
				string retVal = null;

				if (mOrder != null)
				{
					int orderID = GetRowInt((IRow)mOrder, "orderid", -1);
					if (orderID >= 0)
					{
						retVal = Source.GetAssetStorageFolder(orderID);
					}
				}
				return retVal;
			}
		}

		protected int GetRowInt(IRow row, string fieldName, int defaultVal)
		{
			object fieldVal = row[fieldName];

			// Convert to an int
			if (fieldVal == null || Convert.IsDBNull(fieldVal))
			{
				return defaultVal;
			}
			else
			{
				return (int)fieldVal;
			}
		}

		/// <summary>
		/// Implmentation of ConvertToROXObject
		/// </summary>
		/// <returns></returns>
		public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, CVT.ICheckConversionCancellation check, out CVT.ConversionErrorType err)
		{
			ROX.Source docSource = (ROX.Source)base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);
			string highFileName = GetOriginalFileName(OriginalFileNameContext.High);
			if (highFileName == null)
			{
				throw new InvalidOperationException("IPRDocumentSource.ConvertToROXObject could not obtain the source file");
			}
			if (docSource.Reference != null)
			{
				sessionData.Sources[docSource.Reference].Filename = highFileName;
			}
			else
			{
				docSource.Filename = highFileName;
			}

			return docSource;
		}

		/// <summary>
		/// Dump ROX images
		/// </summary>
		public override void DumpROXLabels()
		{
			base.DumpROXLabels();
		}

		/// <summary>
		/// Get/set the IIPRImageInfo structure for the image
		/// </summary>
		private IIPRImageInfo _IIPRImageInfo;

		/// <summary>
		/// Get/set the IPR capture device used for this image
		/// </summary>
		[NonSerialized]
		private IIPRCaptureDevice _IIPRCaptureDevice;

		protected int mImageWidth;
		protected int mImageHeight;

		private static string _scratchDir;
		static IPRDocumentSource()
		{
			string schemeHost = Config.PathAccessor.Qualify("{imaging-scratch}");
			_scratchDir = schemeHost + System.IO.Path.DirectorySeparatorChar;
		}
	}
}
