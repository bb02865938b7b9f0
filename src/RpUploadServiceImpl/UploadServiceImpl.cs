/*
 * Receives an uploaded file over a WCF service contract, stores it on disk and turns it into a
 * resource whose id, type and optional URL go back to the caller. Upload validates the request,
 * picks an IMakeAResource implementation from the content type, and CreateTheFile streams the data
 * into one of the configured upload folders. The folders are chosen in rotation under a shared
 * static lock. Every failure reaches the client as a FaultException carrying
 * UploadServiceImplFault, and a file that was already written is deleted first.
 */
using System;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Instrumentation;
using System.Runtime.Serialization;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.Logging;

namespace RpUploadServiceImpl
{
	// service contract: WCF service interface 
	[ServiceContract]
	[ServiceKnownType(typeof(UploadServiceImplFault))]
	public interface IUploadServiceImpl
	{
		/// <summary>
		/// The one operation; errors come back to the client as a typed UploadServiceImplFault
		/// rather than as an untyped service error.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(UploadServiceImplFault))]
		UploadResponse Upload(UploadRequest request);
	}

	// data member: passed by value between client and service
	[MessageContract]
	public class UploadRequest
	{
		// content type of the uploaded resource
		[MessageHeader]
		public string ContentType;

		// number of bytes contained within the stream
		[MessageHeader]
		public Int64 SizeInBytes;

		// presumed checksum of contained file
		[MessageHeader]
		public string Checksum;

		// if specified, the id of the media object which is being replaced by this upload
		[MessageHeader]
		public string IdOfResourceToReplace;

		// raw data to be processed by the transfer service
		[MessageBodyMember]
		public Stream TheData;
	}

	// data member: passed by value between client and service
	[MessageContract]
	public class UploadResponse
	{
		// resource type of the item just uploaded
		[MessageBodyMember]
		public string ResourceType;

		// id of the resource
		[MessageBodyMember]
		public string Id;

		// URL, if any
		[MessageBodyMember]
		public string URL;
	}

	/// <summary>
	/// Fault detail sent to the client. ErrClass gives the broad category and ErrCode the specific
	/// reason, and ObjectId is null when the two-argument-prefix constructor is used.
	/// </summary>
	[DataContract]
	public class UploadServiceImplFault
	{
		#region Serializable pieces

		[DataMember]
		public string ObjectId { get; set; }
		[DataMember]
		public ErrorClass ErrClass { get; set; }
		[DataMember]
		public ErrorCode ErrCode { get; set; }
		[DataMember]
		public string Message { get; set; }

		#endregion
		public UploadServiceImplFault(string id, ErrorClass errclass, ErrorCode code, string format, params Object[] args)
		{
			ObjectId = id;
			ErrClass = errclass;
			ErrCode = code;
			// Formatting happens only when arguments are given, so a message holding literal
			// braces but no args is kept as written instead of making string.Format throw.
			if (args == null || args.Length == 0)
				Message = format;
			else
				Message = string.Format(format, args);
		}
		public UploadServiceImplFault(ErrorClass errclass, ErrorCode code, string format, params object[] args)
			: this(null, errclass, code, format, args)
		{
		}

		/// <summary>
		/// Always throws, so code after a call to it does not run; for example, Throw(BAD_INPUT,
		/// INVALID_CONTENT_TYPE, "ContentType \"{0}\" is not supported", "image/png") yields the
		/// message with image/png filled in.
		/// </summary>
		public static void Throw(string id, ErrorClass errclass, ErrorCode code, string format, params object[] args)
		{
			UploadServiceImplFault fault = new UploadServiceImplFault(id, errclass, code, format, args);
			throw new FaultException<UploadServiceImplFault>(fault);
		}
		public static void Throw(ErrorClass errclass, ErrorCode code, string format, params object[] args)
		{
			UploadServiceImplFault fault = new UploadServiceImplFault(errclass, code, format, args);
			throw new FaultException<UploadServiceImplFault>(fault);
		}
	}
	
	/// <summary>
	/// Broad fault category; DataContract and EnumMember let the enum names serialize across the
	/// WCF boundary.
	/// </summary>
	[DataContract]
	public enum ErrorClass
	{
		[EnumMember]
		INTERNAL_ERROR,
		[EnumMember]
		RESOURCE_NOT_FOUND,
		[EnumMember]
		BAD_INPUT,
		[EnumMember]
		INVALID_OPERATION
	}
	/// <summary>
	/// Specific fault reason, paired with an ErrorClass in each fault.
	/// </summary>
	[DataContract]
	public enum ErrorCode
	{
		[EnumMember]
		INTERNAL_ERROR,
		[EnumMember]
		NOT_IMPLEMENTED,
		[EnumMember]
		INVALID_CONTENT_TYPE,
		[EnumMember]
		NO_DATA,
		[EnumMember]
		SIZE_VERIFICATION_FAILURE,
		[EnumMember]
		CHECKSUM_FAILURE,
		[EnumMember]
		UPLOAD_FAILURE
	}

	/// <summary>
	/// Turns a stored file into a resource: MakeResource and Replace take the file path and return
	/// the resource id, which Upload copies into the response along with ResourceType.
	/// </summary>
	public interface IMakeAResource
	{
		string MakeResource(string path);
		string ResourceType { get; }
		string Replace(string resourceId, string path);
		/// <summary>
		/// Checked by Upload before any file is written, so an unsupported replace is rejected
		/// without disk work.
		/// </summary>
		bool CanReplace { get; }
	}

	public class UploadServiceImpl : IUploadServiceImpl
	{
		public UploadResponse Upload(UploadRequest request)
		{
			if (request == null)
			{
				Log.LogConcern("Null UploadRequest passed to Upload");
				// Throw does not return, so the checks below never see a null request.
				UploadServiceImplFault.Throw(ErrorClass.INTERNAL_ERROR, ErrorCode.INTERNAL_ERROR, "bad request to upload subsystem");
			}
			if (request.ContentType == null || request.ContentType.Length == 0)
			{
				Log.LogConcern("Null or empty ContentType passed to Upload");
				UploadServiceImplFault.Throw(ErrorClass.BAD_INPUT, ErrorCode.INVALID_CONTENT_TYPE, "null or empty ContentType");
			}
            // StringOrNull makes the optional headers show as "null" in the log instead of blank.
            Log.LogDebug("Entering Upload({0}, {1}, {2}, {3})", request.ContentType, request.SizeInBytes, StringOrNull(request.Checksum), StringOrNull(request.IdOfResourceToReplace));

			// returned to caller
			UploadResponse response = null;
			
			// cache it for exception handler
			string createdPath = null;
			try
			{
				response = new UploadResponse();

				IMakeAResource resourceMaker = null;
				string extension = null;
				// Matching is case-insensitive, so "IMAGE/JPEG" is accepted too; the extension
				// chosen here ends the stored file name.
				switch (request.ContentType.ToLower())
				{
					case "image/jpeg":
						resourceMaker = new ImageResourceMaker();
						extension = ".jpg";
						break;
					// Every other content type is rejected before any file exists.
					default:
						Log.LogConcern("ContentType \"{0}\" is not supported by UploadServiceImpl.Upload", request.ContentType);
						UploadServiceImplFault.Throw(ErrorClass.BAD_INPUT, ErrorCode.INVALID_CONTENT_TYPE, "ContentType \"{0}\" is not supported", request.ContentType);
						break;
				}
				// resourceMaker is non-null here because the default case always throws.
				if (request.IdOfResourceToReplace != null &&
					request.IdOfResourceToReplace.Length > 0 &&
					!resourceMaker.CanReplace)
				{
					Log.LogConcern("Cannot perform a replace operation on content of type {0}", request.ContentType);
					UploadServiceImplFault.Throw(ErrorClass.INVALID_OPERATION, ErrorCode.NOT_IMPLEMENTED, "The replace operation is not yet supported on content of type {0}", request.ContentType);
				}

				// returns escaped url.
				string url;
				// createdPath is assigned only after CreateTheFile returns; if writing fails,
				// DoCreateTheFile removes its own partial file, so the handlers below only clean
				// up files that were fully written.
				createdPath = CreateTheFile(request.TheData,request.SizeInBytes,request.Checksum,extension,out url);

				// create the resource
				if (request.IdOfResourceToReplace == null ||
					request.IdOfResourceToReplace.Length == 0)
					response.Id = resourceMaker.MakeResource(createdPath);
				else
					response.Id = resourceMaker.Replace(request.IdOfResourceToReplace,createdPath);
				// A non-empty IdOfResourceToReplace selects Replace, otherwise a new resource is
				// made; either way the id comes from the maker.
				response.ResourceType = resourceMaker.ResourceType;
				// An unconfigured URL for the chosen folder gives an empty url, which is sent as
				// null.
				response.URL = string.IsNullOrEmpty(url) ? null : url;

			}
			catch (FaultException<UploadServiceImplFault> e)
			{
				// delete the file, if it exists
				if (createdPath != null)
					FileHelper.DeleteFile(createdPath);

				// rethrow
				throw e;
			}
			catch (Exception e)
			{
				// delete the file, if it exists
				if (createdPath != null)
					FileHelper.DeleteFile(createdPath);

				// log it
                Log.LogException(e, "Upload({0}, {1}, {2}, {3})", request.ContentType, request.SizeInBytes, StringOrNull(request.Checksum), StringOrNull(request.IdOfResourceToReplace));

				// and throw a valid fault
				UploadServiceImplFault.Throw(ErrorClass.INTERNAL_ERROR, ErrorCode.INTERNAL_ERROR, "Unexpected error during upload");
			}
            // Reached only on success, since both catch blocks end by throwing.
            Log.LogDebug("Leaving Upload({0}, {1}, {2}. {3}) (id = {4}) (resourceType = {5})", request.ContentType, request.SizeInBytes, StringOrNull(request.Checksum), StringOrNull(request.IdOfResourceToReplace), StringOrNull(response.Id), StringOrNull(response.ResourceType));
			return response;
		}

		/// <summary>
		/// Created on first access through Log with the "USI" name, then reused by every call.
		/// </summary>
		private static ITraceLoggingHelper mLog = null;
		private static ITraceLoggingHelper Log
		{
			get
			{
				if (mLog == null)
				{
					mLog = new SimpleTraceLoggingHelper("USI");
				}
				return mLog;
			}
		}

		private static string StringOrNull(string s)
		{
			if (s == null)
				return "null";
			return s;
		}

		// info about the locations in which we will drop the uploaded files
		// each folder has a local version and a url version; the url version
		// is optional.
		// we'll drop them into these locations round-robin style. 
		// there's some logic in here to get those paths from config manager
		private static object mLock = new object();
		/// <summary>
		/// Parallel arrays: index i holds the local folder and optional URL prefix read from the
		/// same config sub-key.
		/// </summary>
		private static string[] mUploadFolders = null;
		private static string[] mUploadURLs = null;
		/// <summary>
		/// Next folder to use; read and advanced only under mLock.
		/// </summary>
		private static int mNextUploadFolder = 0;

		/// <summary>
		/// Loads the folder list once, using a check before and after taking mLock so concurrent
		/// first calls read config only once. The arrays are filled locally and published together
		/// under the lock, and CreateTheFile reads them under that same lock. If loading fails the
		/// fields stay null, so the next upload tries again.
		/// </summary>
		private void GetUploadFolderList()
		{
			if (mUploadFolders == null)
			{
				lock (mLock)
				{
					if (mUploadFolders == null)
					{
						try
						{
							// get the list
							string[] subkeyNames = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames("SOAPrivate\\UploadLocations");
							// An empty list would leave nowhere to store files; this fault passes
							// through the first catch below unchanged.
							if (subkeyNames == null || subkeyNames.Length == 0)
							{
								Log.LogErr("No sub-keys under config set key SOAPrivate\\UploadLocations?");
								UploadServiceImplFault.Throw(ErrorClass.INTERNAL_ERROR, ErrorCode.INTERNAL_ERROR, "error assigning storage location");
							}
							string[] uploadFolders = new string[subkeyNames.Length];
							string[] uploadURLs = new string[subkeyNames.Length];
							for (int i = 0; i < subkeyNames.Length; i++)
							{
								string subkeyPaths = string.Concat("SOAPrivate\\UploadLocations\\",subkeyNames[i]);
								uploadFolders[i] = Velneto.RetailPlatform.Config.Cfg.GetString(subkeyPaths, "Path");
								uploadURLs[i] = Velneto.RetailPlatform.Config.Cfg.GetString(subkeyPaths, "URL");
								if (!string.IsNullOrEmpty(uploadURLs[i]) && !uploadURLs[i].EndsWith("/"))
									uploadURLs[i] += "/";
							}
							mUploadFolders = uploadFolders;
							mUploadURLs = uploadURLs;
						}
						catch (FaultException<UploadServiceImplFault> e)
						{
							throw e;
						}
						catch (Exception e)
						{
							// Any config error other than the fault above is logged and turned
							// into a generic storage-location fault.
							Log.LogException(e, "UploadServiceImpl.GetUploadFolders");
							UploadServiceImplFault.Throw(ErrorClass.INTERNAL_ERROR, ErrorCode.INTERNAL_ERROR, "error assigning storage location");
						}
					}
				}
			}
		}
		/// <summary>
		/// Picks the next folder in rotation and builds a unique file name and matching URL. With
		/// three folders, successive calls use indexes 0, 1, 2, 0.
		/// </summary>
		private string CreateTheFile(Stream stream,Int64 sizeInBytes,string checksum,string fileExtension,out string url)
		{
			// basic init
			GetUploadFolderList();

			// get a path
			string path = null;
			lock (mLock)
			{
				path = mUploadFolders[mNextUploadFolder];
				url = mUploadURLs[mNextUploadFolder];
				// The modulo wraps the index back to 0 after the last folder.
				mNextUploadFolder = (mNextUploadFolder + 1) % mUploadFolders.Length;
			}
			// append a guid to it, and the file extension
			string fileName = Guid.NewGuid().ToString("N") + fileExtension;
			path = Path.Combine(path, fileName);
			if (!string.IsNullOrEmpty(url))
				url += fileName;
			
			// do the dirty work with the file
			return DoCreateTheFile(stream, sizeInBytes, checksum, path);
        }
		/// <summary>
		/// Copies the stream to the file in 256 KB chunks until Read returns 0, then checks the
		/// total. The using block closes the file before any check throws, so the delete in the
		/// catch can remove it.
		/// </summary>
		private string DoCreateTheFile(Stream stream, Int64 sizeInBytes, string checksum,string path)
		{
			byte[] buffer = new byte[256 * 1024];
			Int64 totalBytesRead = 0;
			// OK. we stream it to the file
			try
			{
				using (FileStream fStream = File.Create(path))
				{
					int bytesRead = ReadFromStream(stream,buffer,buffer.Length);
					while (bytesRead > 0)
					{
						totalBytesRead += bytesRead;
						fStream.Write(buffer, 0, bytesRead);
						bytesRead = ReadFromStream(stream,buffer, buffer.Length);
					}
				}
				// An empty stream is rejected even though an empty file was already created.
				if (totalBytesRead == 0)
				{
					Log.LogConcern("No bytes uploaded");
					UploadServiceImplFault.Throw(ErrorClass.BAD_INPUT, ErrorCode.NO_DATA, "No data to upload.");
				}
				// verify the size
				if (sizeInBytes > 0 && sizeInBytes != totalBytesRead)
				{
					Log.LogConcern("Size verification failure (expected = {0} bytes; uploaded = {1} bytes)", sizeInBytes, totalBytesRead);
					UploadServiceImplFault.Throw(ErrorClass.BAD_INPUT, ErrorCode.SIZE_VERIFICATION_FAILURE, "Expected {0} bytes of data, read {1} bytes", sizeInBytes, totalBytesRead);
				}
			}
			catch (Exception e)
			{
				// delete the file
				FileHelper.DeleteFile(path);

				// rethrow the error.
				throw e;
			}
			return path;
		}
		/// <summary>
		/// Read errors from the client stream become a BAD_INPUT UPLOAD_FAILURE fault, which
		/// DoCreateTheFile rethrows after deleting the partial file.
		/// </summary>
		private int ReadFromStream(Stream stream,byte[] buffer, int maxBytesToRead)
		{
			try
			{
				return stream.Read(buffer, 0, maxBytesToRead);
			}
			catch (Exception e)
			{
				Log.LogException(e, "UploadServiceImpl.ReadFromStream");
				UploadServiceImplFault.Throw(ErrorClass.BAD_INPUT, ErrorCode.UPLOAD_FAILURE, "Error reading from upload stream");
			}
			// never gets here
			return 0;
		}
	}
}
