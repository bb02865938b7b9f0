/*
 * Uploads one file to a remote service in three steps that share one endpoint: a web-service call
 * initializes the upload and returns upload info holding an ID and a target URL, a multipart POST
 * sends the file to that URL tagged with the ID, and a second web-service call completes the
 * upload by that ID. The image descriptor arrives as object, and each step tests it against the
 * UploadWSDL_1_0, UploadWSDL_1_1 and UploadWSDL_1_2 types to choose casts and proxies. UploadFile
 * is the entry point and stores the logger that the private steps write to, so they depend on it
 * running first.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Web.Services.Protocols;
namespace PKUpload
{
	/// <summary>
	/// Summary description for FileUploader.
	/// </summary>
	class FileUploader
	{
		private const int SUCCESSFUL_RESPONSE = 200;

		/// <summary>
		/// Service URL given to every web-service proxy this class creates, both for initializing
		/// and for completing an upload.
		/// </summary>
		private string _endpoint;
		/// <summary>
		/// Starts as an empty string and is only read or written through ID; no upload step here
		/// uses it.
		/// </summary>
		private string _id;
		/// <summary>
		/// Set on each UploadFile call rather than in the constructor, so the private steps have no
		/// logger until UploadFile has run.
		/// </summary>
		private Logger _logger;

		public FileUploader(string endpoint)
		{
			_endpoint = endpoint;
			_id = "";
		}

		public string ID
		{
			get{return _id;}
			set{_id = value;}
		}

		/// <summary>
		/// Runs prepare, send and conclude in that order and returns the HTTP status of the POST.
		/// If imageInfo matches none of the three types, uploadInfo stays null, no POST is made,
		/// ConcludeUpload finds nothing to complete, and -1 is returned.
		/// </summary>
		public int UploadFile(object imageInfo, string filename, string username, string pwd, string version, Logger logger)
		{
			_logger = logger;
			object uploadInfo = null;
			if (imageInfo is UploadWSDL_1_0.ImageInfo)
				uploadInfo = PrepareUpload(imageInfo, username, pwd, version);
			else if (imageInfo is UploadWSDL_1_1.ImageInfo)
			{
				_logger.LogEvent(LogLevel.Debug, "Preparring Upload");
				uploadInfo = new UploadWSDL_1_1.UploadInfo();
				uploadInfo = PrepareUpload(imageInfo, username, pwd, version);
			}
			else if (imageInfo is UploadWSDL_1_2.ImageInfo)
			{
				_logger.LogEvent(LogLevel.Debug, "Preparring Upload");
				uploadInfo = new UploadWSDL_1_2.UploadInfo();
				uploadInfo = PrepareUpload(imageInfo, username, pwd, version);
			}
			// -1 marks that no POST was made; otherwise it is replaced by the status SendFile
			// reports.
			int responseCode = -1;
			if (imageInfo is UploadWSDL_1_0.ImageInfo)
				responseCode = SendFile(filename, ((UploadWSDL_1_0.ImageInfo)imageInfo).MimeType, uploadInfo);
			else if (imageInfo is UploadWSDL_1_1.ImageInfo)
			{
				_logger.LogEvent(LogLevel.Debug, "Sending File");
				responseCode = SendFile(filename, ((UploadWSDL_1_1.ImageInfo)imageInfo).MimeType, uploadInfo);
			}
			else if (imageInfo is UploadWSDL_1_2.ImageInfo)
			{
				_logger.LogEvent(LogLevel.Debug, "Sending File");
				responseCode = SendFile(filename, ((UploadWSDL_1_2.ImageInfo)imageInfo).MimeType, uploadInfo);
			}
			// Called whatever status the POST returned, so an upload is completed on the service
			// even after a non-200 response, as long as SendFile did not throw.
			ConcludeUpload(uploadInfo);
			return responseCode;
		}

		/// <summary>
		/// Builds a proxy of the matching version, points it at _endpoint and asks the service to
		/// initialize the upload; the UploadInfo it returns carries the ID and the URL that
		/// SendFile and ConcludeUpload use.
		/// </summary>
		private object PrepareUpload(object image, string username, string pwd, string version)
		{
			if (image is UploadWSDL_1_0.ImageInfo)
				_logger.LogEvent(LogLevel.Debug, "Initializing upload for image " + ((UploadWSDL_1_0.ImageInfo)image).AcqGuid);
			else if (image is UploadWSDL_1_1.ImageInfo)
				_logger.LogEvent(LogLevel.Debug, "Initializing upload for image " + ((UploadWSDL_1_1.ImageInfo)image).AcquisitionGUID);
			else if (image is UploadWSDL_1_2.ImageInfo)
				_logger.LogEvent(LogLevel.Debug, "Initializing upload for image " + ((UploadWSDL_1_2.ImageInfo)image).AcquisitionGUID);
			object velnetoUploadService = null;
			object uploadInfo = null;
			if (image is UploadWSDL_1_0.ImageInfo)
			{
				velnetoUploadService = new UploadWSDL_1_0_VelnetoUploadService();
				((UploadWSDL_1_0.Upload)velnetoUploadService).Url = _endpoint;
				uploadInfo = new UploadWSDL_1_0.UploadInfo();
				uploadInfo = ((UploadWSDL_1_0.Upload)velnetoUploadService).InitializeUpload(username, pwd, version, (UploadWSDL_1_0.ImageInfo) image);
			}
			else if (image is UploadWSDL_1_1.ImageInfo)
			{
				velnetoUploadService = new UploadWSDL_1_1_VelnetoUploadService();
				((UploadWSDL_1_1.Upload)velnetoUploadService).Url = _endpoint;
				uploadInfo = new UploadWSDL_1_1.UploadInfo();
				uploadInfo = ((UploadWSDL_1_1.Upload)velnetoUploadService).InitializeUpload(username, pwd, version, (UploadWSDL_1_1.ImageInfo) image);
			}
			else if (image is UploadWSDL_1_2.ImageInfo)
			{
				velnetoUploadService = new UploadWSDL_1_2_VelnetoUploadService();
				((UploadWSDL_1_2.Upload)velnetoUploadService).Url = _endpoint;
				uploadInfo = new UploadWSDL_1_2.UploadInfo();
				uploadInfo = ((UploadWSDL_1_2.Upload)velnetoUploadService).InitializeUpload(username, pwd, version, (UploadWSDL_1_2.ImageInfo) image);
			}
			// Reached only if InitializeUpload returned without throwing.
			if (image is UploadWSDL_1_0.ImageInfo)
				_logger.LogEvent(LogLevel.Debug, String.Format("Upload successfully initialized for image {0}; upload ID = {1}", ((UploadWSDL_1_0.ImageInfo)image).AcqGuid, ((UploadWSDL_1_0.UploadInfo)uploadInfo).ID));
			else if (image is UploadWSDL_1_1.ImageInfo)
				_logger.LogEvent(LogLevel.Debug, String.Format("Upload successfully initialized for image {0}; upload ID = {1}", ((UploadWSDL_1_1.ImageInfo)image).AcquisitionGUID, ((UploadWSDL_1_1.UploadInfo)uploadInfo).ID));
			else if (image is UploadWSDL_1_2.ImageInfo)
				_logger.LogEvent(LogLevel.Debug, String.Format("Upload successfully initialized for image {0}; upload ID = {1}", ((UploadWSDL_1_2.ImageInfo)image).AcquisitionGUID, ((UploadWSDL_1_2.UploadInfo)uploadInfo).ID));
			return uploadInfo;
			
		}

		/// <summary>
		/// Builds a multipart POST to the URL returned at initialization, with a plain-text
		/// UploadID part followed by the file part, and returns the response code after logging how
		/// long the request took.
		/// </summary>
		private int SendFile(string filename, string mimeType, object uploadInfo)
		{
			TimeSpan time = new TimeSpan();
			DateTime startTime = DateTime.Now;
			PartWebRequest request = null;
			if (uploadInfo is UploadWSDL_1_0.UploadInfo)
			{
			    _logger.LogEvent(LogLevel.Debug, String.Format("Beginning POST for upload {0}", ((UploadWSDL_1_0.UploadInfo)uploadInfo).ID));
			    request = new PartWebRequest(((UploadWSDL_1_0.UploadInfo)uploadInfo).Url, PartWebRequest.RequestType.POST);
			    // ID is converted with ToString, so whatever type the service returns is sent as
			    // its text form.
			    request.AddBodyPart("UploadID", "text/plain", ((UploadWSDL_1_0.UploadInfo)uploadInfo).ID.ToString());
			}
			else if (uploadInfo is UploadWSDL_1_1.UploadInfo)
			{
				_logger.LogEvent(LogLevel.Debug, String.Format("Beginning POST for upload {0}", ((UploadWSDL_1_1.UploadInfo)uploadInfo).ID));
				request = new PartWebRequest(((UploadWSDL_1_1.UploadInfo)uploadInfo).Url, PartWebRequest.RequestType.POST);
				request.AddBodyPart("UploadID", "text/plain", ((UploadWSDL_1_1.UploadInfo)uploadInfo).ID.ToString());
			}
			else if (uploadInfo is UploadWSDL_1_2.UploadInfo)
			{
				_logger.LogEvent(LogLevel.Debug, String.Format("Beginning POST for upload {0}", ((UploadWSDL_1_2.UploadInfo)uploadInfo).ID));
				request = new PartWebRequest(((UploadWSDL_1_2.UploadInfo)uploadInfo).Url, PartWebRequest.RequestType.POST);
				request.AddBodyPart("UploadID", "text/plain", ((UploadWSDL_1_2.UploadInfo)uploadInfo).ID.ToString());
			}
			
			// Adds the file as a part named "file", using the MIME type the caller read from the
			// image descriptor.
			request.AddFilePart("file", mimeType, filename);
			request.Execute();

			int responseCode = request.ResponseCode;
			// Measures the span from before the request was built until after Execute returned;
			// the log truncates it, so 12.9 seconds is logged as 12.
			time = DateTime.Now.Subtract(startTime);
			if (uploadInfo is UploadWSDL_1_0.UploadInfo)
				_logger.LogEvent(LogLevel.Debug, String.Format("Concluded POST for upload {0}.  Time taken = {1} seconds", ((UploadWSDL_1_0.UploadInfo)uploadInfo).ID, (int)time.TotalSeconds));
			else if (uploadInfo is UploadWSDL_1_1.UploadInfo)
				_logger.LogEvent(LogLevel.Debug, String.Format("Concluded POST for upload {0}.  Time taken = {1} seconds", ((UploadWSDL_1_1.UploadInfo)uploadInfo).ID, (int)time.TotalSeconds));
			else if (uploadInfo is UploadWSDL_1_2.UploadInfo)
				_logger.LogEvent(LogLevel.Debug, String.Format("Concluded POST for upload {0}.  Time taken = {1} seconds", ((UploadWSDL_1_2.UploadInfo)uploadInfo).ID, (int)time.TotalSeconds));
			return responseCode;
		}

		/// <summary>
		/// Tells the service that an upload is finished, identified only by its ID.
		/// </summary>
		private void ConcludeUpload(object uploadInfo)
		{
			if (uploadInfo is UploadWSDL_1_0.UploadInfo)
				_logger.LogEvent(LogLevel.Debug, "Concluding upload " + ((UploadWSDL_1_0.UploadInfo)uploadInfo).ID);
			else if (uploadInfo is UploadWSDL_1_1.UploadInfo)
				_logger.LogEvent(LogLevel.Debug, "Concluding upload " + ((UploadWSDL_1_1.UploadInfo)uploadInfo).ID);
			else if (uploadInfo is UploadWSDL_1_2.UploadInfo)
				_logger.LogEvent(LogLevel.Debug, "Concluding upload " + ((UploadWSDL_1_2.UploadInfo)uploadInfo).ID);

			// An UploadWSDL_1_0 proxy is used for all three versions; CompleteUpload receives just
			// the ID, whichever version it came from. With a null or unrecognized uploadInfo the
			// proxy is created but never called.
			UploadWSDL_1_0.Upload velnetoUploadService = new UploadWSDL_1_0.Upload();
			velnetoUploadService.Url = _endpoint;
			if (uploadInfo is UploadWSDL_1_0.UploadInfo)
			{
				velnetoUploadService.CompleteUpload(((UploadWSDL_1_0.UploadInfo)uploadInfo).ID);
				_logger.LogEvent(LogLevel.Debug, "Upload " + ((UploadWSDL_1_0.UploadInfo)uploadInfo).ID + " concluded.");
			}
			else if (uploadInfo is UploadWSDL_1_1.UploadInfo)
			{
				velnetoUploadService.CompleteUpload(((UploadWSDL_1_1.UploadInfo)uploadInfo).ID);
				_logger.LogEvent(LogLevel.Debug, "Upload " + ((UploadWSDL_1_1.UploadInfo)uploadInfo).ID + " concluded.");
			}
			else if (uploadInfo is UploadWSDL_1_2.UploadInfo)
			{
				velnetoUploadService.CompleteUpload(((UploadWSDL_1_2.UploadInfo)uploadInfo).ID);
				_logger.LogEvent(LogLevel.Debug, "Upload " + ((UploadWSDL_1_2.UploadInfo)uploadInfo).ID + " concluded.");
			}
		}
	}
}
