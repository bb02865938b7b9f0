using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Threading;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;
using IMXFILESOURCECTRLLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// WebImageSource encapsulates a FileSource created for a web file (but this could be used for
    /// any file that has a URL and Image*Attributes.
    /// </summary>
    [Serializable()]
    public class WebImageSource : FileImageSource, IPrepareForPreview
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        public WebImageSource() : base()
        {
            mDownloadFile = GetDownloadFileName();
        }

        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="url">The URL of the image</param>
        /// <param name="imageWidth">The pixel width of the image</param>
        /// <param name="imageHeight">The pixel height of the image</param>
        /// <param name="supportsMetadata">Set to false if the source does not recognize the various metadata keys</param>
        /// <param name="orientationMetaData">The string indicating the rotation Metadata for this image; used if 
        /// the image dimensions are unknown</param>
        public WebImageSource(string url, int? imageWidth, int? imageHeight, bool? supportsMetadata, string orientationMetaData = "1")
            : base(url)
        {
            mDownloadFile = GetDownloadFileName();
            mImageHeight = imageHeight != null ? (int)imageHeight : 0;
            mImageWidth = imageWidth != null ? (int)imageWidth : 0;
            SetOrientationFromMetaData(orientationMetaData);
            if (mImageHeight <= 0 || mImageWidth <= 0)
            {
                SupportsMetadata = true;
            }
            else
            {
                SupportsMetadata = supportsMetadata != null ? (bool)supportsMetadata : true;
            }
        }

        #region IBusinessObj and NotifierCreator Members

        public override void WriteDataToFile(int nOrderID, bool writeAsync)
        {
            // There is no file to write; don't do anything except raise the events expected
            if (writeAsync)
            {
                ThreadStart start = delegate
                {
                    issueStartEvent();
                    issueCompletionEvent(null);
                };

                Thread t = new Thread(start);
                t.Start();
            }
        }

        /// <summary>
        /// Return the file name to use for various purposes... if it is download context then the
        /// file name will be the downloaded file name
        /// </summary>
        /// <param name="eContext">which name is being requested</param>
        /// <returns>the file name to use</returns>
        protected override string GetOriginalFileName(OriginalFileNameContext eContext)
        {
            if (eContext == OriginalFileNameContext.Download)
            {
                if (!string.IsNullOrEmpty(mDownloadFile) && System.IO.File.Exists(mDownloadFile))
                {
                    return mDownloadFile;
                }
                return base.GetOriginalFileName(eContext);
            }
            else
            {
                return base.GetOriginalFileName(eContext);
            }
        }

        /// <summary>
        /// Add this object to the order supplied
        /// </summary>
        /// <param name="order"></param>
        /// <param name="relatedObject"></param>
        /// <param name="check"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public override IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            try
            {
                if (!string.IsNullOrEmpty(mDownloadFile) && !System.IO.File.Exists(mDownloadFile))
                {
                    string error = DownloadTheFile();
                    if (!string.IsNullOrEmpty(error))
                    {
                        Log.LogErr("Error downloading \"{0}\" during AddObjectToOrder: {1}", URL, error);
                        err = ConversionErrorType.UnableToAddObjectToOrder;
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception downloading \"{0}\" during AddObjectToOrder: {1}", URL, ex);
                err = ConversionErrorType.UnableToAddObjectToOrder;
                return null;
            }

            return base.AddObjectToOrder(order, relatedObject, check, out err);
        }

        #endregion
        /// <summary>
        /// Override to add the Image*Attributes elements correctly
        /// </summary>
        /// <param name="order"></param>
        /// <param name="relatedObj"></param>
        /// <param name="sessionData"></param>
        /// <param name="check"></param>
        /// <param name="err"></param>
        protected override void ConvertToROXObjectSourceAttributes(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            ROX.Source source = (ROX.Source)relatedObj;
            err = ConversionErrorType.ConversionFailed;

            try
            {
                if (check.ConversionCancelled)
                {
                    err = ConversionErrorType.ConversionCancelled;
                    return;
                }
                base.ConvertToROXObjectSourceAttributes(order, source, sessionData, check, out err);
                if (sessionData.Instructions != null && sessionData.Instructions.Contains(ROX.Instruction.applyEgressWorkflow))
                {
                    source.Filename = mOriginalSourceFileName;
                }

                source.WidthSpecified = (mImageWidth != 0);
                source.Width = mImageWidth;

                source.HeightSpecified = (mImageHeight != 0);
                source.Height = mImageHeight;
                source.SupportsMetadataSpecified = true;
                source.SupportsMetadata = SupportsMetadata;
            }
            catch (System.Exception ex)
            {
                Log.LogErr("Unexpected exception while in WebImageSource.ConvertToROXObject: {0}", ex.ToString());
                err = ConversionErrorType.UnableToConvertToROXObject;
                return;
            }
        }

        /// <summary>
        /// Create a WebImageSource from a ROX Object
        /// </summary>
        /// <param name="source">The ROX Source object being converted</param>
        /// <param name="order">The ROX order object</param>
        /// <param name="tracker">tracking interface for determining cancelled conversions</param>
        /// <param name="sessionData">the ROX.SessionData </param>
        public override void LoadFromROXObject(ROX.Source source, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            if (source.SourceType != ROX.SourceType.WebImageSource)
            {
                throw new Exception("WebImageSource.LoadFromROXObject called with ROX.Source of type " + source.SourceType.ToString());
            }

            SupportsMetadata = source.SupportsMetadataSpecified ? source.SupportsMetadata : true;
            base.LoadFromROXObject(source, order, sessionData, tracker);
            source.RetailObject = this;
        }

        public String PrepareForPreview()
        {
            string err = null;
            string localfile = null;

            try
            {
                if (mDownloadFile != null)
                {
                    mPreviewFile = mDownloadFile;
                    if (!System.IO.File.Exists(mDownloadFile))
                    {
                        err = DownloadTheFile();
                    }
                    return err;
                }

                if (mPreviewFile != null)
                {
                    return null;
                }

                if (mPreviewFolder == null)
                {
                    err = CreatePreviewFolder();
                    if (err != null)
                    {
                        return err;
                    }
                }
                if (mPreviewFolder == "none")
                {
                    return "No preview folder into which we can download images";
                }

                // The file we download to will be in the preview folder, and will have
                // a name with the process ID and a counter mixed in to make it unique.
                localfile = string.Concat(mPreviewFolder,
                                          System.Diagnostics.Process.GetCurrentProcess().Id,
                                          "_",
                                          Interlocked.Increment(ref mPreviewFileCounter).ToString(),
                                          ".jpg");
                bool success = DownloadThePreviewImage(localfile, out err);
                if (success)
                {
                    mPreviewFile = localfile;
                    localfile = null;
                }
            }
            catch (System.Exception ex)
            {
                err = string.Format("Exception in WebImageSource.PrepareForPreview: {0}", ex.Message);
                CleanupFromPreview();
            }
            finally
            {
                if (localfile != null)
                {
                    try
                    {
                        FileHelper.DeleteFile(localfile);
                    }
                    catch
                    {
                    }
                }
            }
            return err;
        }

        /// <summary>
        /// Download the full resolution file. If the file already exists, return success. If download
        /// succeeds, rename the file from .xxx to .jpg. If any file system operation fails due to
        /// file in use, assume that is because another thread is downloading and ignore the error.
        /// </summary>
        private string DownloadTheFile()
        {
            string err = null;

            // Another process or thread may get here before this one half-way through downloading... 
            // if the local, final destination file exists skip downloading
            if (System.IO.File.Exists(mDownloadFile))
            {
                return err;
            }

            // Use a name with .xxx extension until the download is complete, then move it to .jpg
            string tempfile = mDownloadFile + ".xxx";
            try
            {
                err = DownloadToTempFile(tempfile);
            }
            catch (Exception ex)
            {
                err = "DownloadURL failed with exception => " + ex.ToString();
            }

            // If we don't already know the image information, get it from the downloaded image
            try
            {
                if ((SupportsMetadata == false) && System.IO.File.Exists(mDownloadFile))
                {
                    SetOrientationFromDownloadedFile();
                }
            }
            catch (Exception ex)
            {
                err = "DownloadTheFile failed when trying to get orientation from downloaded file => " + ex.ToString();
            }
            
            return err;
        }

        /// <summary>
        /// Download from URL to the local file; overwrite any previous download
        /// </summary>
        /// <param name="tempfile">the name of the temporary file for downloading</param>
        /// <returns>the error text, or null if there was no error</returns>
        private string DownloadToTempFile(string tempfile)
        {
            string err = null;
            bool success = false;
            try
            {
                System.IO.FileStream fs = CreateTempFile(tempfile, out err);
                if (fs != null)
                {
                    using (fs)
                    {
                        success = DownloadURL(fs, ref err);
                    }
                }
                else if (err != null)
                {
                    success = false;
                }
                // else normal failure... another thread has the file
                // already downloading; we must wait for it to be done
                else
                {
                    Thread.CurrentThread.Join(5);
                    if (!System.IO.File.Exists(mDownloadFile))
                    {
                        err = "DownloadURL did not succeed";
                    }
                }

                // Got the file... rename it to the real name
                if (success)
                {
                    success = CopyTempFileToDownloadFile(tempfile, ref err);
                }
            }
            finally
            {
                if (System.IO.File.Exists(tempfile))
                {
                    System.IO.File.Delete(tempfile);
                }
            }

            return err;
        }

        /// <summary>
        /// Create the temporary file to be written to with download data
        /// </summary>
        /// <param name="tempfile">The file to create</param>
        /// <param name="err">Place for error text should an error occur</param>
        /// <returns>The FileStream opened to the file, or null if there was an error (err is set)
        /// or if the file already exists</returns>
        private System.IO.FileStream CreateTempFile(string tempfile, out string err)
        {
            System.IO.FileStream fs = null;
            err = null;
            try
            {
                fs = new System.IO.FileStream(tempfile, System.IO.FileMode.CreateNew);
            }
            catch (Exception ex)
            {
                if (ex is System.IO.IOException)
                {
                    // If the file exists (hopefully just opened by someone else, but...)
                    // wait for it to be removed, Cleanup, and return null/null
                    while (System.IO.File.Exists(tempfile))
                    {
                        try
                        {
                            // A temp file that nobody holds open is left over from an earlier run
                            System.IO.File.Delete(tempfile);
                        }
                        catch (System.IO.IOException)
                        {
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }
                        Thread.CurrentThread.Join(5);
                    }
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                }
                else
                {
                    err = (err == null ? "" : err);
                    err = err + string.Format("CreateTempFile Failed with exception => {0}", ex.ToString());
                }
            }

            return fs;
        }

        /// <summary>
        /// Download the URL data and store in the specified file
        /// </summary>
        /// <param name="fs">the FileStream in which to write the data from the connection</param>
        /// <param name="err">the place to put the error text if there is an error</param>
        /// <returns></returns>
        private bool DownloadURL(System.IO.FileStream fs, ref string err)
        {
            System.Net.WebResponse response = null;
            bool success = false;
            try
            {
                string URLtoDownloadFrom = URL;
                System.Net.HttpWebRequest hwr = (System.Net.HttpWebRequest.Create(URLtoDownloadFrom)) as System.Net.HttpWebRequest;

                response = hwr.GetResponse();
                using (System.IO.Stream responseStream = response.GetResponseStream())
                {
                    byte[] buf = new byte[1024];
                    int len = responseStream.Read(buf, 0, buf.Length);
                    while (len > 0)
                    {
                        fs.Write(buf, 0, len);
                        len = responseStream.Read(buf, 0, buf.Length);
                    }
                }

                string contentType = response.Headers["Content-Type"];
                if (contentType != null && contentType != "image/jpeg")
                {
                    err = (err == null ? "" : err);
                    err = err + string.Format("Downloaded data was of type \"{0}\"", contentType);
                }

                success = true;
            }
            catch (System.Exception ex)
            {
                success = false;
                err = (err == null ? "" : err);
                err = err + string.Format("Downloading the URL failed with exception => {0}", ex.ToString());
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }
            return success;
        }

        /// <summary>
        /// Copy the temp file to the final destination file via File.Move
        /// </summary>
        /// <param name="tempfile">the name of the temporary file</param>
        /// <param name="err">place for error text if there is an error</param>
        /// <returns>true if success, false otherwise</returns>
        private bool CopyTempFileToDownloadFile(string tempfile, ref string err)
        {
            bool success = false;
            try
            {
                System.IO.File.Move(tempfile, mDownloadFile);
                success = true;
            }
            catch (Exception ex)
            {
                // If the local file already exists another thread has downloaded
                // it before we finished our download; all is well
                if (ex is System.IO.IOException)
                {
                    success = true;
                }
                else
                {
                    err = (err == null ? "" : err);
                    err = err + string.Format("File.Move({0}, {1}) failed with exception => {2}",
                                              tempfile,
                                              mDownloadFile,
                                              ex.ToString());
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Download the preview image using a WebClient
        /// </summary>
        /// <param name="file">the location to download to</param>
        /// <param name="err">place for error text if there is an error</param>
        /// <returns>true if success and false otherwise</returns>
        private bool DownloadThePreviewImage(string file, out string err)
        {
            string URLtoDownloadFrom = URL;
            bool success = false;
            err = null;
            using (System.Net.WebClient wc = new System.Net.WebClient())
            {
                wc.DownloadFile(URLtoDownloadFrom, file);
                string contentType = wc.ResponseHeaders["Content-Type"];
                if (contentType != null && contentType != "image/jpeg")
                {
                    err = string.Format("Downloaded data was of type \"{0}\"", contentType);
                }
                if (!System.IO.File.Exists(file))
                {
                    err = "WebClient.DownloadFile did not create a file";
                }
                else
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Set the orientation from the downloaded file's orientation value
        /// </summary>
        private void SetOrientationFromDownloadedFile()
        {
            string orient = null;
            lock (mImageInformationLock)
            {
                lock (mFileReaderLock)
                {
                    try
                    {
                        SetupSharedFileReader(OriginalFileNameContext.Download);
                        if (mFileReader == null)
                        {
                            return;
                        }
                        if (mMetaData == null)
                        {
                            mMetaData = new System.Collections.Hashtable();
                        }
                        orient = base.GetMetaData_internal("ImageContainer.Orientation");
                    }
                    catch (System.Exception ex)
                    {
                        Log.LogErr("Caught exception in WebImageSource.SetOrientationFromDownloadedFile() for file {0}: {1}",
                                   mDownloadFile,
                                   ex.ToString());
                    }
                    finally
                    {
                        if (mFileReader != null)
                        {
                            mFileReader.CurrentImage = null;
                        }
                    }
                }
            }

            if (orient != null)
            {
                SetOrientationFromMetaData(orient);
                if (mObjectStore != null)
                {
                    mObjectStore.Save(StorageName, this, false);
                }
            }
        }

        /// <summary>
        /// Get the name for the download file
        /// </summary>
        /// <returns></returns>
        private string GetDownloadFileName()
        {
            string folder = GetNextDownloadFolder();
            if (folder != null)
            {
                folder = folder + System.Guid.NewGuid().ToString("N") + ".jpg";
            }
            return folder;
        }

        /// <summary>
        /// The next folder to use for downloading, taken in turn from the list of folders
        /// read from the config set key "WebImageSource\DownloadLocations". If a value points
        /// to a parent folder then all folders under that folder will be included, but not the
        /// parent folder itself. If the item does not have sub-folders then that folder itself
        /// is used. If the item does not specify an existing folder it is ignored. If no folder
        /// is usable, null is returned.
        /// </summary>
        private string GetNextDownloadFolder()
        {
            string ret = null;
            lock (mPreviewLock)
            {
                if (mUsingDownloadFolders == null)
                {
                    GetDownloadFolderList();
                }

                if (mUsingDownloadFolders.Value)
                {
                    ret = mDownloadFolders[mNextDownloadFolder];
                    mNextDownloadFolder = (mNextDownloadFolder + 1) % mDownloadFolders.Length;
                }
            }
            return ret;
        }

        /// <summary>
        /// Get the list of folders to use for downloading files
        /// </summary>
        private void GetDownloadFolderList()
        {
            if (mDownloadFolders == null)
            {
                try
                {
                    string[] valueList = Cfg.GetValueNames("WebImageSource\\DownloadLocations");
                    if (valueList == null || valueList.Length == 0)
                    {
                        Log.LogInfo("No values under config set key WebImageSource\\DownloadLocations");
                        // Set the flag to fall back to naming a specific folder to use for downloads
                        mUsingDownloadFolders = false;
                        return;
                    }

                    List<string> values = new List<string>();
                    for (int i = 0; i < valueList.Length; ++i)
                    {
                        string dir = Cfg.GetString("WebImageSource\\DownloadLocations", valueList[i]);
                        dir = PathAccessor.Qualify(dir);
                        if (!System.IO.Directory.Exists(dir))
                        {
                            continue;
                        }
                        else
                        {
                            string[] subFolders = System.IO.Directory.GetDirectories(dir);
                            if (subFolders.Length > 0)
                            {
                                foreach (string subFolder in subFolders)
                                {
                                    values.Add((subFolder.EndsWith("\\") ? subFolder : subFolder + "\\"));
                                }
                            }
                            else
                            {
                                values.Add((dir.EndsWith("\\") ? dir : dir + "\\"));
                            }
                        }
                    }
                    if (values.Count > 0)
                    {
                        mDownloadFolders = values.ToArray();
                        mUsingDownloadFolders = true;
                        mNextDownloadFolder = 0;
                    }
                    else
                    {
                        mDownloadFolders = null;
                        mUsingDownloadFolders = false;
                    }
                }
                catch (Exception ex)
                {
                    Log.LogWarn(string.Format("WebImageSource.GetDownloadFolders; revert to using PreviewFolder. Exception=>{0}",
                                                ex.ToString()));
                    mUsingDownloadFolders = false;
                }
            }
        }

        /// <summary>
        /// Create the folder into which we put the preview files
        /// </summary>
        /// <returns>the error message if there is an error</returns>
        private string CreatePreviewFolder()
        {
            string error = null;
            lock (mPreviewLock)
            {
                if (mPreviewFolder == null)
                {
                    try
                    {
                        string folder = PathAccessor.Qualify("{imaging-scratch}", true);

                        if (!System.IO.Directory.Exists(folder))
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(folder);
                            }
                            catch (Exception ex)
                            {
                                error = string.Format("Exception creating preview folder \"{0}\": {1}",
                                                       folder,
                                                       ex.Message);
                            }
                        }

                        if (System.IO.Directory.Exists(folder))
                        {
                            mPreviewFolder = folder + "\\";
                            error = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        error = string.Format("Exception in WebImageSource.CreatePreviewFolder: {0}", ex.Message);
                    }

                    if (mPreviewFolder == null)
                    {
                        mPreviewFolder = "none";
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// For preview we may have downloaded the preview image; now that
        /// we have it's time to cleanup
        /// </summary>
        public void CleanupFromPreview()
        {
            if (mPreviewFile == mDownloadFile)
            {
                mPreviewFile = null;
                return;
            }

            string file = mPreviewFile;
            mPreviewFile = null;
            if (file != null)
            {
                try
                {
                    FileHelper.DeleteFile(file);
                }
                catch
                {
                }
            }
        }

        #region FileImageSource overrides

        /// <summary>
        /// Convert to an ISAPI ISdkObject
        /// </summary>
        /// <param name="segment">The segment to which to add the object</param>
        /// <param name="context">The context object</param>
        /// <returns></returns>
        public override StoryDocComLib.ISdkObject AddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context)
        {
            // Tell the context to make an asset for us
            string lastPath = OriginalFileName;
            StoryDocComLib.IStoryAsset oAsset = context.MakeAsset(this, OriginalFileName, lastPath);
            if (oAsset == null)
            {
                string error = string.Format("WebImageSource.AddToCustomerProject() call to MakeAsset for OriginalFileName \"{0}\" and asset's last path \"{1}\" returned null",
                                             OriginalFileName,
                                             lastPath);
                Log.LogErr(error);
                throw new Exception(error);
            }

            // Set the pixel dimensions on the asset if they are known
            if (mImageWidth > 0 && mImageHeight > 0)
            {
                context.SetAssetPixelDimensions(oAsset, mImageWidth, mImageHeight);
            }

            // Set the "SupportsMetaData" flag on the asset
            context.SetAssetSupportsMetaData(oAsset, SupportsMetadata);

            return oAsset;
        }

        /// <summary>
        /// Get the URL of the image
        /// </summary>
        private string URL
        {
            get
            {
                string url = null;
                try
                {
                    url = GetOriginalFileName(OriginalFileNameContext.URL);
                }
                catch (System.Exception ex)
                {
                    Log.LogErr("Exception during WebImageSource.URL (propget): {0}", ex);
                }
                return url;
            }
        }
        /// <summary>
        /// Get some basic data for this instance
        /// </summary>
        /// <returns></returns>
        protected override bool GetImageInformation()
        {
            // If we've already setup the source, just return
            // the image OK state
            if (mSourceWasSetup)
            {
                return mImageOK;
            }

            // Can't setup a source that doesn't have a file name... a user
            // cancel will cause this condition, for example
            if (!mDataWasCopied && GetOriginalFileName(OriginalFileNameContext.Download) == null)
            {
                return false;
            }

            // If the web source supports the metadata then let the
            // super class use the source to get all the information
            if (SupportsMetadata)
            {
                return base.GetImageInformation();
            }

            // Here means we're using the provided metadata and are not using
            // a real source to get the information
            mImageOK = false;
            mSourceWasSetup = false;
            Dirty = true;

            try
            {
                // We may not have the value because it may not have been
                // passed in with the source, so make sure we do
                GetMaxWidthAndHeight();

                // Give us a place to stick the few metadata entries we'll know
                mMetaData = new System.Collections.Hashtable();

                // Get the input type
                GetInputType();

                Log.LogInfo("File: \"{0}\", Input Type: \"{1}\"", 
                            (GetOriginalFileName(OriginalFileNameContext.Download) != null ? GetOriginalFileName(OriginalFileNameContext.Download) : "null-string"),
                            (mInputType != null ? mInputType : "null-string"));

                // Create the helper
                if (!CreateInputHelper())
                {
                    return false;
                }

                mFileSourceLabel = GetFileSourceLabel();
                mImageOK = true;
                mSourceWasSetup = true;
            }
            catch (System.Exception)
            {
                mHelper = null;
            }

            Dirty = true;
            return mImageOK;
        }

        public override string GetMetaData(string keyName)
        {
            string ret = null;
            if (SupportsMetadata)
            {
                ret = base.GetMetaData(keyName);
            }
            else
            {
                ret = GetMetaData_internal(keyName);
            }
            return ret;
        }

        protected override string GetMetaData_internal(string keyName)
        {
            string ret = null;
            if (SupportsMetadata)
            {
                ret = base.GetMetaData_internal(keyName);
            }
            else
            {
                ret = GetCannedMetaData(keyName);
            }
            return ret;
        }

        protected override void GetMaxWidthAndHeight()
        {
            // Call the base class if the source supports metadata; otherwise
            // the width and height are already set...
            if (SupportsMetadata)
            {
                base.GetMaxWidthAndHeight();
            }
        }

        protected override bool GetThumbnailWidthAndHeight()
        {
            return (SupportsMetadata ? base.GetThumbnailWidthAndHeight() : false);
        }

        protected override bool CheckForThumbnailOnSharedReader()
        {
            return (SupportsMetadata ? base.CheckForThumbnailOnSharedReader() : false);
        }

        protected override bool UseEmbeddedProfile
        {
            get
            {
                return base.UseEmbeddedProfile;
            }
        }

        protected override bool GetEmbeddedProfile(string outputPath)
        {
            return (SupportsMetadata ? base.GetEmbeddedProfile(outputPath) : false);
        }

        /// <summary>
        /// Get the source's colorspace... 
        /// </summary>
        protected override string SourceColorSpace
        {
            get
            {
                // The base class checks if there is an embedded profile and it should be used... 
                if (SupportsMetadata)
                {
                    mSourceColorSpace = ShouldApplyEmbeddedProfile(mImageSize) ? "Embedded" : ColorSpaceNames.Srgb8;
                }
                else
                {
                    mSourceColorSpace = ColorSpaceNames.Srgb8;
                }
                return mSourceColorSpace;
            }
        }

        private string GetCannedMetaData(string keyName)
        {
            return null;
        }

        protected internal override void GetInputType()
        {
            mInputType = "WebImage";
        }

        #endregion

        #region Transforms

        /// <summary>
        /// If whether the source supports metadata depends on if we have enough information
        /// to make it do so.
        /// </summary>
        public bool SupportsMetadata
        {
            get;
            set;
        }

        /// <summary>
        /// Add the customized WebFileSource_sRGB-8 transform to the xformList
        /// </summary>
        /// <param name="xformList">The list of transforms being built</param>
        /// <param name="sourceRes">the resolution of the source</param>
        /// <param name="bUseEmbeddedThumbnail">whether or not to attempt to use the embedded thumbnail</param>
        /// <param name="clientData">optional client data for the input process</param>
        /// <param name="maxPixels">The max pixels that can be returned by the source</param>
        protected override void AddFileSource(ITransformList xformList,
                                         Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes,
                                         bool bUseEmbeddedThumbnail,
                                         object clientData,
                                         int maxPixels)
        {
            // If we made a preview file, use it instead of doing the download for preview
            if (mPreviewFile != null)
            {
                ITransform xform = null;
                try
                {
                    xform = xformList["WebFileSource_sRGB-8"];
                    SetupFileSourceTransform(xform, mPreviewFile, false);
                }
                finally
                {
                    if (xform != null)
                    {
                        xform.Release();
                    }
                }
            }
            else
            {
                // Let the base class do the work and call us back when it needs our transform
                base.AddFileSource(xformList, sourceRes, bUseEmbeddedThumbnail, clientData, maxPixels);
            }
        }

        /// <summary>
        /// Return the prefix we append with the label to create the label for the file source;
        /// the suffix is the database name of the targeted color space
        /// </summary>
        protected override string FileSourceTransformLabelPrefix
        {
            get
            {
                return "WebFileSource_";
            }
        }

        /// <summary>
        /// Customize the behavior of fill source. Allow setting of UseStripMode.
        /// </summary>
        /// <param name="xform">The xform object, expected to be an imxfilesource2 object</param>
        /// <param name="filename">what to set as the filename property</param>
        /// <param name="bUseEmbeddedThumbnail">Whether to use the embedded thumbnail or not</param>
        protected override void SetupFileSourceTransform(ITransform xform, string filename, bool bUseEmbeddedThumbnail)
        {
            if (xform == null)
            {
                Log.LogErr("ITransform returned from xformList for label \"{0}\" is null", mFileSourceLabel);
                return;
            }

            IImxFileSource2 fileSource = xform.Xform as IImxFileSource2;
            if (fileSource == null)
            {
                Log.LogErr("Xform returned from transform for label \"{0}\" is does not implement IImxFileSource2 ", mFileSourceLabel);
                return;
            }

            fileSource.UseStripMode = UseStripMode;

            fileSource.Filename = filename;

            if (fileSource is IImxFileSource3)
            {
                ((IImxFileSource3)fileSource).LocalCopyCacheDir = Velneto.RetailPlatform.Config.PathAccessor.Qualify("{imaging-scratch}", true);
            }

            if (mDownloadFile != null && fileSource is IImxFileSource4)
            {
                // Set the file used as the downloaded file for the file source
                if (System.IO.File.Exists(mDownloadFile))
                {
                    ((IImxFileSource4)fileSource).DownloadedFileName = mDownloadFile;
                }
            }
        }

        /// <summary>
        /// The web source should use strip mode if that's what we got in the config files.
        /// </summary>
        private bool UseStripMode
        {
            get
            {
                if (mbUseStripMode == null)
                {
                    string path = @"Transforms\" + mFileSourceLabel + @"\Setup";
                    mbUseStripMode = Cfg.GetBool(path, "UseStripMode", false);
                }
                return (bool)mbUseStripMode;
            }
        }
        private bool? mbUseStripMode;

        #endregion // Transforms
        private static object mPreviewLock = new object();
        private static string[] mDownloadFolders = null;
        private static int mNextDownloadFolder = 0;
        private static bool? mUsingDownloadFolders = null;

        /// <summary>
        /// The file we downloaded for display in the UI, if any
        /// </summary>
        [NonSerialized]
        private string mPreviewFile;

        /// <summary>
        /// The downloaded image file name
        /// </summary>
        private string mDownloadFile;

        /// <summary>
        /// The folder into which the preview image is downloaded... created if it does not exist
        /// </summary>
        private static string mPreviewFolder = null;

        /// <summary>
        /// count of download files... needed to create unique names
        /// </summary>
        private static int mPreviewFileCounter = 0;

        /// <summary>
        /// ROXTypeOfSource override
        /// </summary>
        public override ROX.SourceType ROXTypeOfSource
        {
            get { return ROX.SourceType.WebImageSource; }
        }
    }
}
