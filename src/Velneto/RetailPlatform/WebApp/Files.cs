/*
 * Uploads a list of files one after another over HTTP, and reports combined progress in bytes
 * across all of them. Before each post, PreProcessItem may replace the file with a smaller JPEG
 * from FileOperationImageResize, then corrects that file's length and the grand total. Progress
 * events from the HTTP layer are rescaled to file bytes, throttled by time, and summed over all
 * files. StopUpload sets a flag that the loop checks only between files. Temporary folder and JPEG
 * quality come from configuration on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Velneto.RetailPlatform.Config;
using System.IO;
using System.Text;

namespace Velneto.RetailPlatform.WebApp
{
    public class Files : IUploader, IUploader2
    {
        #region Constants
        /// <summary>
        /// Query parameter names; GetQueryValue is the helper for reading such values from a URL.
        /// </summary>
        public const string UrlParam_Extensions = "extensions";
        public const string UrlParam_Max_Num_Files = "max_num_files";
        public const string UrlParam_Resize_Max_Dimension = "resize_max_dimension";
        #endregion

        public List<IUploadFileItem> FileItems { get; set; }
        public int ResizeMaxDimension { get; set; }
        public IWebAppSdk Sdk { get; set; }
        /// <summary>
        /// Cleared at the start of each Upload and set by StopUpload, possibly from another thread.
        /// </summary>
        bool _stopUpload;
        string _temporaryFilesDirectory;

        protected virtual string TemporaryFilesDirectory
        {
            get
            {
                if (_temporaryFilesDirectory == null)
                {
                    // Resolved and created only on first access and then cached; if creation fails
                    // the error is logged, and the path is still returned and used.
                    _temporaryFilesDirectory = PathAccessor.Qualify(@"{imaging-scratch}\webapp\upload");
                    if (!Directory.Exists(_temporaryFilesDirectory))
                    {
                        try
                        {
                            Directory.CreateDirectory(_temporaryFilesDirectory);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("get_TemporaryFilesDirectory - exception creating directory '{0}'. " + ex.ToString(), _temporaryFilesDirectory);
                        }
                    }
                }

                return _temporaryFilesDirectory;
            }
        }

        protected int ResizeMaxDimensionQuality
        {
            get
            {
                // Defaults to 80. A configured value outside 1..100, such as 0 or 120, also falls
                // back to 80.
                var result = 80;
                if (Cfg.ValueExists(@"WebApp\get_files", "resize_max_dimension_quality"))
                    result = Cfg.GetInt(@"WebApp\get_files", "resize_max_dimension_quality");
                if (result < 1 || result > 100)
                    return 80;
                return result;
            }
        }

        public Files()
        {
            // -1 is passed on to FileOperationImageResize, which then skips resizing.
            ResizeMaxDimension = -1;
        }

        /// <summary>
        /// Handed to the resize operation as its logger. Severity 0 is error, 1 warning, 2 remark
        /// and 3 trivial; any other value is logged as trivial.
        /// </summary>
        protected void LogMessage(int severity, string message)
        {
            switch (severity)
            {
                case 3:
                    Logger.LogTrivial(message);
                    break;
                case 2:
                    Logger.LogRemark(message);
                    break;
                case 1:
                    Logger.LogWarning(message);
                    break;
                case 0:
                    Logger.LogError(message);
                    break;
                default:
                    Logger.LogTrivial(message);
                    break;
            }
        }

        protected string GetQueryValue(string url, string key)
        {
            var uri = new Uri(url);
            // Returns null, with a warning, both for an empty query and for a missing key, so
            // callers cannot tell these cases apart.
            if (uri.Query.Trim('?').Length < 1)
            {
                var message = "GetQueryValue(" + key + ") - no query was returned with this URL." + Environment.NewLine + url;
                Logger.LogWarning(message, "Error");
                return null;
            }

            var query = System.Web.HttpUtility.ParseQueryString(uri.Query);
            if (!query.AllKeys.Contains(key))
            {
                var error = "GetQueryValue(" + key + ") - no query parameter named '" + key + "' was found in this URL." + Environment.NewLine + url;
                Logger.LogWarning(error, "Error");
                return null;
            }

            return System.Web.HttpUtility.UrlDecode(query[key]);
        }

        /// <summary>
        /// fileLength and sumFileLengths are updated in place, so the totals in Upload match the
        /// file that will actually be sent.
        /// </summary>
        protected void PreProcessItem(string url, IUploadFileItem item, ref long fileLength, ref long sumFileLengths)
        {
            var origName = item.UploadFullName;
            try
            {
                var resizeOp = new FileOperationImageResize
                {
                    ResizeMaxDimension = this.ResizeMaxDimension,
                    Logger = LogMessage,
                    TempFileDirectory = TemporaryFilesDirectory,
                    ResizeMaxDimensionQuality = ResizeMaxDimensionQuality
                };

                // Files with other extensions skip the resize and leave both lengths as they were.
                if (resizeOp.OperationPermitted(item.FullName))
                {
                    var task = resizeOp.DoOperationAsync(url, item);
                    // Blocks on the background task; a failure inside it surfaces here as an
                    // exception and is handled by the catch below.
                    task.Wait();
                    // The old length is swapped for the current length of UploadFullName. It is
                    // re-read even when no resize happened, e.g. total 10,000 with a 4,000 file
                    // resized to 1,500 gives 7,500.
                    sumFileLengths = (sumFileLengths - fileLength);
                    fileLength = new FileInfo(item.UploadFullName).Length;
                    sumFileLengths = sumFileLengths + fileLength;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("PreProcessItem - problem resizing file. Restoring the original upload file name.", ex);
                item.UploadFullName = origName;
            }
        }

        /// <summary>
        /// Scales HTTP byte counts to file bytes. For example, 500 of 1000 request bytes for a
        /// 2000-byte file reports 1000.
        /// </summary>
        private long CorrectProgress(long bytesSent, long totalBytesToSend, long totalFileBytesToSend)
        {
            double d = ((double)bytesSent / (double)totalBytesToSend);
            double d2 = totalFileBytesToSend * d;
            return System.Convert.ToInt64(Math.Round(d2));
        }

        public void Upload(IHttpMethods http, string uploadUrl, ProgressCallback callback)
        {
            // Adapts the older callback. Progress calls pass a file-name string as data, and the
            // as cast turns it into null; only the final call per file passes the ApiResponse.
            Upload(http, uploadUrl, new ProgressCallbackWithData((progress, total, data) => callback.Invoke(progress, total, data as ApiResponse)));
        }

        public void StopUpload()
        {
            _stopUpload = true;
        }

        public void Upload(IHttpMethods http, string uploadUrl, ProgressCallbackWithData callback)
        {
            _stopUpload = false;

            // Lengths are taken before any resize; a file that does not exist counts as 0 bytes.
            var fileLengths = FileItems.Select(i => i.UploadFullName)
                                        .Select(name => System.IO.File.Exists(name) ? new FileInfo(name).Length : 0)
                                        .ToList();
            var sumFileLengths = fileLengths.Sum();
            var fileBytesSent = new List<long>();
            var lastBytesSent = 0L;
            var sb = new StringBuilder();
            ApiResponse response = null;

            // Progress callbacks are limited to about one per 75 ms.
            long eventInterval = 75; //  milliseconds
            var eventInterval_ = TimeSpan.FromMilliseconds(eventInterval);

            var nextEvent = DateTime.Now.Add(eventInterval_);

            Action<IUploadItem, UploadProgressChangedEventArgs> OnProgressChanged = null;
            for (int i = 0; i < FileItems.Count; ++i)
            {
                // The stop flag is checked only between files, so a post already running finishes
                // first.
                if (_stopUpload)
                {
                    Logger.LogTrivial("Files.Upload. - upload stopping.");
                    return;
                }

                // One entry is added per file, so fileBytesSent[i] lines up with FileItems[i].
                fileBytesSent.Insert(i, 0L);
                lastBytesSent = 0;

                // Add event to report on progress
                OnProgressChanged = delegate(IUploadItem fi, UploadProgressChangedEventArgs e)
                    {
                        // Ignores repeated or backward byte counts, so only forward movement is
                        // reported.
                        if (e.BytesSent <= lastBytesSent)
                            return;

                        lastBytesSent = e.BytesSent;
                        // Events arriving before the next time slot are dropped; nextEvent moves
                        // forward by one interval each time an event is accepted.
                        if (DateTime.Now < nextEvent + eventInterval_)
                            return;

                        nextEvent = nextEvent.Add(eventInterval_);
                        // Only this file's entry changes; the sum over the list gives the overall
                        // progress figure.
                        fileBytesSent[i] = CorrectProgress(e.BytesSent, e.TotalBytesToSend, fileLengths[i]);

                        try
                        {
                            if (callback != null)
                                callback.Invoke(fileBytesSent.Sum(), sumFileLengths, Path.GetFileName(FileItems[i].FullName));
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("Files.Post - exception invoking the progress callback. Exception: " + ex.ToString());
                        }
                    };

                // The length is copied into a local because a List element cannot be passed by
                // ref.
                var fileLength = fileLengths[i];
                PreProcessItem(uploadUrl, FileItems[i], ref fileLength, ref sumFileLengths);
                fileLengths[i] = fileLength;

                // The post goes to the same URL for every file, and the item is sent under
                // whatever UploadFullName holds after preprocessing.
                response = http.Post(new UriBuilder(uploadUrl), FileItems[i],
                                        OnProgressChanged);

                // Marks the file as fully sent whatever the outcome, so progress reaches 100% even
                // when the post failed.
                fileBytesSent[i] = fileLengths[i];
                sb.Clear();
                sb.Append("original file:'");
                sb.Append(Path.GetFileName(FileItems[i].FullName));
                sb.Append("' uploaded file:'");
                sb.Append(Path.GetFileName(FileItems[i].UploadFullName));
                sb.AppendFormat("' ({0}/{1})", i + 1, FileItems.Count);
                // Failure details are added only to the log line; the loop goes on to the next
                // file either way.
                if (response.ExceptionStatus != WebExceptionStatus.Success)
                    sb.Append(", " + (response.Exception != null ? response.Exception.ToString() : "No exception information."));

                Logger.ApiRequest(Logger.LogLevel.Debug, "/get_files", "POST", uploadUrl, sb.ToString());

                // Called once after each file with the ApiResponse in place of a file name, and,
                // unlike the progress calls, outside any try/catch.
                if (callback != null)
                    callback.Invoke(fileBytesSent.Sum(), sumFileLengths, response);
            }

        }
    }
}
