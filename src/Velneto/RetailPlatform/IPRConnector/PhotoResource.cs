/*
 * Downloads one photo to a local file, retrying on web errors, and then judges success by the size
 * of the file. The four-argument DownloadToFile does the work; the obsolete overload calls it with
 * no proxy, and the out overload calls it and then reports the modifiedFileName field that the
 * call may have set. When Body is non-empty, the photo is fetched by a POST whose response can
 * rename the target file, and GetFileNameInFolderOf resolves that new name. Otherwise WebClient
 * downloads the URL straight to the file. In this class Body is always null, so only a type that
 * overrides Body takes the POST path.
 */
using System;
using Velneto.RetailPlatform.InternetConnector;
using System.Net;
using System.IO;

namespace Velneto.RetailPlatform.IPRConnector
{
    /// <summary>
    /// This class implements a version of the photo resource that is
    /// based on IPR's schema, although it could be used for any type
    /// of content really as the fields are fairly generic.
    /// </summary>
    [Serializable]
    public class PhotoResource : IPhotoResource
    {
        /// <summary>
        /// Assigned only in the POST branch, from the ModifiedFileName response header: either the
        /// resolved local path, or null when the header names no usable file, and read by the out
        /// overload right after its call.
        /// </summary>
        private string modifiedFileName;

        /// <summary>
        /// Width, Height and SizeBytes start at -1 rather than 0; nothing in this class reads them.
        /// </summary>
        public PhotoResource()
        {
            Width = -1;
            Height = -1;
            SizeBytes = -1;
            IsFilteredOut = false;
        }

        public string ID { get; set; }

        public virtual string URL { get; set; }

        public virtual string Body
        {
            get
            {
                // Returning null makes DownloadToFile take the WebClient branch; a derived class
                // that overrides Body with text switches it to the POST branch and sends that text
                // as the request body.
                return (null);
            }
        }

        public long SizeBytes { get; set; }

        public string MimeType { get; set; }

        /// <summary>
        /// This method is obsolete - the method overload that takes a proxy should be used instead.
        /// </summary>
        [Obsolete("This method does not support the use of proxy servers.")]
        public bool DownloadToFile(int numberOfDownloadAttempts, int timeoutMilliseconds, string fileName)
        {
            // A null proxy makes the worker skip the Proxy assignment, so the request keeps its
            // default proxy setting.
            return (DownloadToFile(numberOfDownloadAttempts, timeoutMilliseconds, fileName, (IWebProxy)null));
        }

        /// <summary>
        /// This method is not obsolete - this overload should be used instead of the overload that does not take a proxy.
        /// </summary>
        public bool DownloadToFile(int numberOfDownloadAttempts, int timeoutMilliseconds, string fileName, IWebProxy proxy, out string updatedFileName)
        {
            bool result = DownloadToFile(numberOfDownloadAttempts, timeoutMilliseconds, fileName, proxy);
            // Read only after the call returns, so it reflects this call's response when the POST
            // branch ran.
            updatedFileName = modifiedFileName;
            return result;
        }

        /// <summary>
        /// This method is not obsolete - this overload should be used instead of the overload that does not take a proxy.
        /// </summary>
        public bool DownloadToFile(int numberOfDownloadAttempts, int timeoutMilliseconds, string fileName, IWebProxy proxy)
        {
            // A file already at the target path ends the call with true, before any request, retry
            // or statistics.
            if(true == File.Exists(fileName))
            {
                Logger.LogDebug("PhotoResource", "DownloadToFile", "file '{0}' has already been downloaded.", fileName);
                return (true);
            }

            // These stay at DateTime.MinValue when no attempt runs, for example when
            // numberOfDownloadAttempts is zero or less; the size check below then finds no file
            // and the method returns false.
            DateTime block_start_time = DateTime.MinValue;
            DateTime block_end_time = DateTime.MinValue;
            DateTime connect_time = DateTime.MinValue;
            // Each pass is one attempt: success breaks out, and a WebException before the last
            // attempt moves on to the next pass. A WebException on the last attempt, or any other
            // exception, returns false at once.
            for(int iter = 0; iter < numberOfDownloadAttempts; iter++)
            {
                //try to download the image up to the number of attempts indicated
                try
                {
                    // Reset on every attempt, so the timings below cover only the attempt that
                    // succeeded.
                    block_start_time = DateTime.Now;
                    if (!String.IsNullOrEmpty(Body))
                    {
                        HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(URL);

                        if (proxy != null)
                        {
                            request.Proxy = proxy;
                        }

                        // Timeout bounds getting the request stream and the response;
                        // ReadWriteTimeout bounds each read or write on those streams.
                        request.Timeout = timeoutMilliseconds;
                        request.ReadWriteTimeout = timeoutMilliseconds;
                        request.Method = "POST";

                        // add extra header
                        request.Headers["REQUESTED_FILE"] = fileName;

                        // add the request body
                        using (var requestWriter = new StreamWriter(request.GetRequestStream()))
                        {
                            requestWriter.Write(Body);
                        }

                        using (WebResponse response = request.GetResponse())
                        {

                        // A NO-DATA header ends the call with false before any file is written or
                        // statistics are logged.
                        string noData = response.Headers.Get("NO-DATA");
                        if (!String.IsNullOrEmpty(noData))
                        {
                            Logger.LogError("PhotoResource", "DownloadToFile", "Mobile device returned NO-DATA: {0}", noData);
                            return false;
                        }

                        modifiedFileName = response.Headers.Get("ModifiedFileName");
                        // The server may store the photo under another name. That name is reduced
                        // to a bare file name in the requested file's folder, and fileName is
                        // switched to it so that the copy and the size check below use that path.
                        if (!String.IsNullOrEmpty(modifiedFileName))
                        {
                            string localFileName = GetFileNameInFolderOf(fileName, modifiedFileName);
                            if (null == localFileName)
                            {
                                Logger.LogError("PhotoResource", "DownloadToFile", "HttpProxyIPR returned a ModifiedFileName that is not a file name in the download folder: {0} (original: {1})", modifiedFileName, fileName);
                                modifiedFileName = null;
                                return false;
                            }

                            Logger.LogInformation("PhotoResource", "DownloadToFile", "HttpProxyIPR returned ModifiedFileName: {0} (original: {1})", modifiedFileName, fileName);
                            modifiedFileName = localFileName;
                            fileName = modifiedFileName;
                        }

                        // Skips the copy when a file is already present at the renamed path.
                        if (!File.Exists(fileName))
                        {
                            using (Stream responseStream = response.GetResponseStream())
                            using (FileStream fs = File.Open(fileName, FileMode.OpenOrCreate))
                            {
                                responseStream.CopyTo(fs);
                            }
                        }
                        }
                    }
                    else
                    {
                        using (WebClient client = new WebClient())
                        {
                            if (proxy != null)
                            {
                                client.Proxy = proxy;
                            }

                            // WebClient writes straight to fileName; no rename header is read on
                            // this path.
                            client.DownloadFile(URL, fileName);
                        }
                    }
                    block_end_time = DateTime.Now;
                }
                catch (WebException wex)
                {
                    // The error body is read only for the log; any failure reading it, including a
                    // WebException with no response, leaves it empty and is ignored.
                    string responseText = string.Empty;
                    try
                    {
                        using (var responseStream = wex.Response.GetResponseStream())
                        using (var textReader = new StreamReader(responseStream))
                        {
                            responseText = textReader.ReadToEnd();
                        }
                    }
                    catch
                    {
                    }

                    // Example: with three attempts, failures on iter 0 and 1 are retried, while a
                    // failure on iter 2 logs an error and returns false.
                    if (iter + 1 < numberOfDownloadAttempts)
                    {
                        Logger.LogWarning("PhotoResource", "DownloadToFile", "WebException getting response for URL '{0}'. Another attempt will be made to download the image.{1}{2}{1}server response: '{3}'",
                            URL, Environment.NewLine, wex, responseText);

                        continue;
                    }

                    Logger.LogError("PhotoResource", "DownloadToFile", "WebException getting response for URL '{0}'. No more attempts will be made to get the image.{1}{2}{1}server response: '{3}'",
                        URL, Environment.NewLine, wex, responseText);

                    return (false);
                }
                catch (System.Exception ex)
                {
                    Logger.LogError("PhotoResource", "DownloadToFile", "exception getting response. This has been known to happen because of a misconfigured DNS, in effect the DNS resolves to a CNAME entry rather than an actual IP address.{0}{1}", Environment.NewLine, ex);
                    return (false);
                }

                // Reached only when the attempt finished without an exception.
                break;
            }
            // Taken after the loop, so the logged time to connect spans from the start of the last
            // attempt to the end of the whole download.
            connect_time = DateTime.Now;

            bool downloaded_successfully = false;
            FileInfo fi = new FileInfo(fileName);
            bool fileExists = fi.Exists;
            long size_in_bytes = fileExists ? fi.Length : 0;
            // Success means a file of at least one byte exists at the final path; a missing or
            // empty file counts as a failure.
            downloaded_successfully = (0 < size_in_bytes);
            long size_in_bits = size_in_bytes * 8;

            TimeSpan block_duration = block_end_time - block_start_time;
            TimeSpan connect_duration = connect_time - block_start_time;

            // Ticks are 100-nanosecond units, so bits per tick times 10,000,000 gives bits per
            // second. For example, 1,000,000 bytes is 8,000,000 bits, and over 2 seconds
            // (20,000,000 ticks) that is 4,000,000 bits per second.
            long bps = (long)(((double)size_in_bits / (double)block_duration.Ticks) * 10000000);

            Logger.LogInformation("PhotoResource", "DownloadToFile", "download statistics.{0}total duration={1}:{2}.{3}{0}bytes={4}{0}bits / second={5}{0}time to connect={6}:{7}.{8}{0}source={9}{0}dest={10}",
                Environment.NewLine,
                block_duration.Minutes.ToString("00"), block_duration.Seconds.ToString("00"), block_duration.Milliseconds,
                fileExists ? size_in_bytes.ToString("#,#") : "?",
                fileExists ? bps.ToString("#,#") : "?",
                connect_duration.Minutes.ToString("00"), connect_duration.Seconds.ToString("00"), connect_duration.Milliseconds,
                URL,
                fileName);

            // An empty file is removed so that a later call does not hit the early File.Exists
            // return and report it as downloaded.
            if (downloaded_successfully == false)
            {
                if (fileExists)
                {
                    try
                    {
                        fi.Delete();
                        Logger.LogWarning("PhotoResource", "DownloadToFile", "Deleted empty file: {0}", fileName);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogWarning("PhotoResource", "DownloadToFile", "Cannot delete empty file: {0}, {1}", fileName, ex.Message);
                    }
                }
                else
                {
                    Logger.LogWarning("PhotoResource", "DownloadToFile", "Non-existent file: {0}", fileName);
                }
            }

            return (downloaded_successfully);
        }

        /// <summary>
        /// Keeps only the last path part of requestedFileName and places it in the folder of
        /// originalFileName; for example, original C:\dl\a.jpg and requested ..\x\b.png give
        /// C:\dl\b.png. A name that is empty (such as one ending in a separator), "." or ".." gives
        /// null, which the caller treats as a failed download. When originalFileName has no folder,
        /// the bare name is returned.
        /// </summary>
        private static string GetFileNameInFolderOf(string originalFileName, string requestedFileName)
        {
            string name = Path.GetFileName(requestedFileName);
            if (string.IsNullOrEmpty(name) || name == "." || name == "..")
            {
                return null;
            }

            string folder = Path.GetDirectoryName(originalFileName);
            return string.IsNullOrEmpty(folder) ? name : Path.Combine(folder, name);
        }

        public bool IsFilteredOut { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string RequestedImageSize { get; set; }
    }
}
