using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.RBMSupport;

using ExecutionStateFlags = System.UInt32;

namespace Velneto.RetailPlatform.Device.IPR
{
    /// <summary>
    /// Base device for clouding devices that use HTTP protocal to communicate with the hosting service.
    /// </summary>
    [Serializable]
    public abstract class IPRDeviceBase : FileCaptureDevice.FileCaptureDevice, IIPRCaptureDevice, IIPRDevice, IIPRDevice2, IIPRDevice3, IIPRTestConnection, IRemovableMedia
    {
        #region Config Value and Default Value Constants

        private const string INPUT_MEDIA_TYPE = "MediaTypeKey";

        // Setting firstly to 300 seconds will make it infinit BUt keeping a time just for catching an unexpected situation
        private const int _MAX_WAIT_FOR_DOWNLOAD_SECONDS = 300;

        // set number of downlaod threads.
        private const int _DEFAULT_NUMBER_DOWNLOAD_THREADS = 1;

        #endregion Config Value and Default Value Constants

        protected Dictionary<string, ManualResetEvent> _activeDownloads = new Dictionary<string, ManualResetEvent>();
        protected const float _FILE_SIZE_COMPRESSION_DIVISOR = 4.0f;
        protected const int _DOWNLOAD_RETRY_ATTEMPTS = 2;
        protected string _scratchDir;
        protected SearchCriteria.SearchFocusEnum _supportedSearchFocuses;
        protected SearchCriteria _searchCriteria;
        protected Hashtable _mapIPRidPhoto = new Hashtable();
        protected Hashtable _mapIPRidAlbum = new Hashtable();
        protected string _authenticationURL;
        protected string _currentUserId;
        protected string _currentUserName;
        protected string _password;
        protected object lockThis = new object();
        protected object _lockImageInfo = new object();
        protected object _lockImageDownload = new object();

        #region Abstract or Virtual Functions

        public abstract void Authenticate();

        public abstract bool IsAuthenticated { get; }

        public abstract bool ClientSetsAccountInfo { get; }

        public abstract AuthenticationStatus CurrentAuthenticationStatus { get; }

        public abstract DateTime GetItemDateTime(IIPRSourceInfo sourceInfo);

        protected abstract void SearchForAlbums();

        protected abstract void SearchForImages();

        protected abstract string GetConfigRoot();

        #endregion Abstract or Virtual Functions

        #region IIPRDevice, IIPRDevice2 & IIPRDevice3 Members

        public abstract IIPRAlbumInfo GetAlbumInfo(int albumIndex);

        public abstract ArrayList GetSourcesInAlbum(int albumIndex);

        public abstract ArrayList GetSources(IPRItemType itemType);

        public abstract void GetSize(IIPRImageInfo imageInfo, int resIndexToGet);

        /// <summary>
        /// Returns meta data for the supplied name.
        /// </summary>
        /// <param name="imageInfo">The image we need data for.</param>
        /// <param name="keyName">The name of the thing we need data for. (i.e. the EXIF name)</param>
        /// <returns>The data. This can be string.Empty if there was a problem or the data was not found.</returns>
        public abstract string GetImageMetaData(IIPRImageInfo imageInfo, string keyName);

        /// <summary>
        /// Gets the file name and location for an image download.
        /// </summary>
        /// <param name="resSize">The target resolution for the download.</param>
        /// <param name="imageInfo">The image that is being dowloaded.</param>
        /// <param name="suggestedHighResFolder">The folder that the workflow will try to download files to.</param>
        /// <returns>The file name or string.empty if there was a problem creating the folder for the file.</returns>
        public abstract string GetDownloadFileName(ImageSize resSize, IIPRImageInfo imageInfo, string suggestedHighResFolder);

        /// <summary>
        /// Actually does the image download.
        /// </summary>
        /// <remarks>
        /// This method is only responsible for downloading the requested image file. ImageInfo resolutions do not need to be checked before calling this method.
        /// </remarks>
        /// <param name="resSize">The resolution for the download.</param>
        /// <param name="imageInfo">Identifies the image.</param>
        /// <param name="fileName">Target file name for download. This is for the target resolution; preview, thumbnail or high res.</param>
        public abstract void DownloadImage(ImageSize resSize, IIPRImageInfo imageInfo, string fileName);

        #endregion IIPRDevice, IIPRDevice2 & IIPRDevice3 Members

        public IPRDeviceBase() : base() { }

        #region States

        public override bool DeviceHealthy
        {
            get { return TestConnectionSuccess; }
            set
            {
                // Simulated devices can set their healthy state.
                TestConnectionSuccess = value;
            }
        }

        #endregion States

        #region Inputs

        /// <summary>
        /// Number of threads used to download sources from the service.
        /// </summary>
        public override int NumberOfSourceCopyThreads
        {
            get
            {
                if (Cfg.ValueExists(GetConfigRoot(), "NumberDownloadThreads"))
                {
                    return Cfg.GetInt(GetConfigRoot(), "NumberDownloadThreads");
                }
                else
                {
                    return _DEFAULT_NUMBER_DOWNLOAD_THREADS; // Default to 1
                }
            }
        }


        /// <summary>
        /// Gets the type of media.  ie the file format associated with this device
        /// (For device types, this would be EXIF or fmt-649) (Defect #1589)
        /// </summary>
        /// <returns>media type</returns>
        public override string GetMediaType()
        {
            return Cfg.GetString(PrivateConfigurationKey, INPUT_MEDIA_TYPE);
        }

        #endregion Inputs

        #region Methods

        protected override void GetDeviceDrives()
        {
            InputDrives = null;
        }

        /// <summary>
        /// Stubbed out because we don't have to worry about the media changing drive letters.
        /// </summary>
        /// <param name="driveLetter">ignored</param>
        /// <returns>always null</returns>
        protected override string GetMediaFormat(char driveLetter)
        {
            return null;
        }

        /// <summary>
        /// Implementation of abstract method because we don't really have media for cloud and device inputs.
        /// We're just pretending we can see the service through the lens of the option roll capture object.
        /// </summary>
        public override bool IsMediaLoaded
        {
            get
            {
                //Device is healthy is equivalent for being able to present the content from the service.
                return DeviceHealthy;
            }
        }
        public override void ResetDevice()
        {
            //Delete all previous downloaded images. KIOSK-13365

            if (_groupContext != null && _groupContext.SourceList != null)
            {
                //Delete previously downloaded images
                foreach (ISource source in _groupContext.SourceList)
                {
                    if (source is IIPRImageSource)
                    {
                        IIPRImageInfo ImgInfo = ((IIPRImageSource)source).TheIIPRImageInfo;
                        if (ImgInfo != null && ImgInfo.ArrRes != null)
                        {
                            foreach (ResolutionInfo Res in ImgInfo.ArrRes)
                            {
                                //Delete this resolution file if one has been downloaded
                                //and if it's different to the CopiedFileName
                                if (!string.IsNullOrEmpty(Res.FileName) && Res.FileName != source.CopiedFileName && File.Exists(Res.FileName))
                                {
                                    try
                                    {
                                        FileAttributes attributes = File.GetAttributes(Res.FileName);

                                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                        {
                                            // make the file read-write
                                            File.SetAttributes(Res.FileName, attributes & ~FileAttributes.ReadOnly);
                                        }
                                        File.Delete(Res.FileName);
                                    }
                                    catch (Exception e)
                                    {
                                        _eventLogger.LogErr("Reset Device caught an exception while trying to delete \"{0}\" : {1}", Res.FileName, e.ToString());
                                    }
                                }

                            }
                        }
                    }
                }
            }

            TheSearchCriteria = null;
            CurrentUserId = null;
            CurrentUserName = null;
            _authenticationURL = null;
            _password = null;
            base.ResetDevice();
        }

        /// <summary>
        /// Clears the list of sources we have currently gathered and resets the cloud resolution index to NONE.
        /// We do this clean up nonsense because we have a method for checking for new sources and such.
        /// </summary>
        /// <param name="bCheckingMediaForSources">
        /// Boolean: true if we're checking media for sources,
        /// false if we're not checking media for sources, in which
        /// case we will clear the source list and the cloud
        /// </param>
        /// <returns>
        /// true if successful, false if not successful, determines whether or not the
        /// checkMediaForSources thread is launched.
        /// </returns>
        protected override bool ClearPreviousInput(bool bCheckingMediaForSources)
        {
            base.ClearPreviousInput(bCheckingMediaForSources); // do everything else... just cleanup our resolution index stuff.

            lock (lockThis) // need to do this in a threadsafe way
            {
                // ...and this is where we deviate from the bass behavior of ClearPreviousInput.
                _mapIPRidPhoto.Clear();
                _mapIPRidAlbum.Clear();
            }

            return true;
        }

        #endregion Methods

        #region Attributes

        /// <summary>
        /// For IPR input, the drive letter doesn't really apply so we just return nothing.
        /// </summary>
        public override string CurrentDrive
        {
            get
            {
                return base.CurrentDrive;
            }
        }

        /// <summary>
        /// For IPR input, the drive letter doesn't really apply so we just return nothing.
        /// </summary>
        public override string CurrentFolder
        {
            get
            {
                return base.CurrentFolder;
            }
        }

        /// <summary>
        /// Alas, we are fake hardware support!
        /// We have no way of knowing how many files are really out on the media because
        /// we have no media!
        /// </summary>
        public override int TotalFilesOnMedia
        {
            get
            {
                return base.NumberOfSources;
            }
        }

        /// <summary>
        /// Alas, we are fake hardware support!
        /// We have no way of knowing how many files are really out on the media because
        /// we have no media!
        /// </summary>
        public override int TotalFilesOnMediaFromCurrentFolder
        {
            get
            {
                return base.NumberOfSources;
            }
        }

        #endregion Attributes

        #region FileCaptureDevice Overrides

        protected override bool DoInitObject()
        {
            return base.DoInitObject();
        }

        protected override bool DoInitDevice()
        {
            //clear out Clouding device...
            _deviceInfo.Clear();

            //clear cache
            ClearInternetCache();

            //see if we can connect to the remote server...
            _deviceHealthy = TestConnection();

            //if we don't, return false...
            _errorCode = (TestConnectionSuccess ? DeviceStatusCode.OK : DeviceStatusCode.CannotConnect);

            //Send the server source that we are about to look at...
            SendInitDataEvent(Cfg.GetString(CfgServerTestURLKey, CfgServerTestURLValue));
            if (!TestConnectionSuccess)
            {
                SendInitDataEvent(TestErrorMessage);
            }

            return true;
        }



        protected override void checkMediaForSources()
        {
            try
            {
                if (!ClearPreviousInput(true))
                    return;

                //Create our input media.
                if (!CreateTheNewInputMediaObj(true))
                    return;

                SendCheckForSourcesStartEvent();

                //We are going to spin off a new thread to do this work because it can take
                //upwards of seconds or minutes to gather results, depending on media size and number.
                _groupContext.TheIIPRCaptureDevice = this as IIPRCaptureDevice;
                _groupContext.ExtensionsList = _fileExtFilters;
                _groupContext.ExclusionFilterList = _exclusionFilterList;

                // find all the sources
                Search();
                SendCheckForSourcesProgressEvent(99, _groupContext.SourceList.Count);
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("Unexpected exception in IPRDevice.checkMediaForSources: {0}", e.ToString());
                SendCheckForSourcesErrorEvent("Unexpected exception in IPRDevice.checkMediaForSources");
            }
            finally
            {
                UpdateMediaCounts();
                SendCheckForSourcesCompleteEvent(false);
            }
        }

        #endregion FileCaptureDevice Overrides

        #region IIPRCaptureDevice Members

        /// <summary>
        /// Setup the authentication for using images from the selected service.
        /// </summary>
        public virtual void PreAuthentication()
        {
            // Validate server certificates
            ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationHandler;
        }

        /// <summary>
        /// Removes any authentication that was created in PreAuthentication().
        /// </summary>
        public virtual void PostAuthentication()
        {
            ServicePointManager.ServerCertificateValidationCallback -= ServerCertificateValidationHandler;
        }

        /// <summary>
        /// Spec option to determine if they allow additional login information to be obtained.
        /// </summary>
        public virtual bool AdditionalLoginInfoAvailable { get { return false; } }

        /// <summary>
        /// When called, causes the device to clear all cached identification information
        /// </summary>
        public virtual void ClearInternetCache() { }

        /// <summary>
        /// Some IPR devices provide hyperlinks to websites that can be used to obtain authentication information
        /// </summary>
        public virtual string AuthenticationURL
        {
            get { return _authenticationURL; }
        }

        /// <summary>
        /// non-sourceinfo version of above
        /// </summary>
        public virtual string CurrentUserId
        {
            get { return _currentUserId; }
            set { _currentUserId = value; }
        }

        /// <summary>
        /// non-sourceinfo version of above
        /// </summary>
        public virtual string CurrentUserName
        {
            get { return _currentUserName; }
            set { _currentUserName = value; }
        }

        public virtual string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Called by outer-level container so that the IPRCaptureDevice can populate other fields in the ImageInfo and AlbumInfo visible to external clients.
        /// </summary>
        public virtual void Search()
        {
            if (_searchCriteria == null)
            {
                _eventLogger.LogErr("Search was called before SearchCriteria was set");
                return;
            }

            try
            {
                SearchForAlbums();
            }
            catch (Exception)
            {
            }

            try
            {
                SearchForImages();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Gets the number of albums associated with the search results.
        /// </summary>
        public virtual int NumAlbums
        {
            get
            {
                if (_mapIPRidAlbum != null)
                {
                    return _mapIPRidAlbum.Count;
                }
                else
                {
                    return 0;
                }
            }
        }


        /// <summary>
        /// This is the "search focus" option that the spec says the we support.
        /// This indicates that the spec "supports" the search criteria names that
        /// correspond to the given focuses. If the wrong focus is supplied
        /// in the namevaluecollection supplied to the iprcapturedevice, no
        /// records will be returned from the search.
        /// 
        /// For example, If the spec doesn't support roll and order for a hosted service,
        /// if someone supplies ROLL or ORDER to the ipr input for the purposes
        /// of filtering for hosted service image, it won't work because of this
        /// particular option.
        /// </summary>
        public virtual SearchCriteria.SearchFocusEnum SupportedSearchFocuses
        {
            get
            {
                return _supportedSearchFocuses;
            }
        }

        public SearchCriteria TheSearchCriteria
        {
            get { return _searchCriteria; }
            set { _searchCriteria = value; }
        }


        /// <summary>
        /// The numeric limit on the amount of images that can be transferred to the store per session.
        /// The "ImageTransferLimit" value is read from the device's own config entry (config root plus device name)
        /// when it exists there; otherwise it is read from the config root, defaulting to 0.
        /// </summary>
        public int ImageTransferLimit
        {
            get
            {
                string key = "ImageTransferLimit";
                string subKey = string.Format("{0}\\{1}", GetConfigRoot(), _deviceName);
                if (Cfg.KeyExists(subKey) && Cfg.ValueExists(subKey, key))
                    return Cfg.GetInt(subKey, key);

                return Cfg.GetInt(GetConfigRoot(), key, 0);
            }
        }

        public virtual bool HasAccurateHiResDimensions
        {
            get { return true; }
        }

        /// <summary>
        /// Downloads the specified resolution for an image. This method fills the appropriate index in the resolution array.
        /// </summary>
        /// <param name="resSize">The resolution to download.</param>
        /// <param name="imageInfo">The image that will have the resolution downloaded.</param>
        /// <param name="suggestedHighResFolder">The directory path that the file name will be generated from.</param>
        /// <param name="fileName">An output parameter for the file name of the downloaded file. Check for string.empty/null when the method returns.</param>
        public virtual void GetImage(ImageSize resSize, IIPRImageInfo imageInfo, string suggestedHighResFolder, out string fileName)
        {
            fileName = GetDownloadFileName(resSize, imageInfo, suggestedHighResFolder);

            if (string.IsNullOrEmpty(fileName))
            {
                _eventLogger.LogWarn("GetImage - no file name was returned. An image will not be downloaded." +
                    "{0}resolution:{1}{0}IPR ID:{2}{0}suggested high res. folder:{3}",
                    Environment.NewLine, resSize, imageInfo.IPRid, suggestedHighResFolder);
                return;
            }

            int resIndex = ResolutionInfo.ConvertImageSizeToIndex(resSize);
            lock (_lockImageInfo)
            {
                if (!string.IsNullOrEmpty(imageInfo.ArrRes[resIndex].FileName))
                {
                    _eventLogger.LogDebug("GetImage - file found in the resolution array. Doesn't need to be downloaded." +
                        "{0}file name: '{1}'",
                        Environment.NewLine, fileName);
                    return;
                }

                foreach (ResolutionInfo res in imageInfo.ArrRes)
                {
                    if (!string.IsNullOrEmpty(res.FileName) && res.FileName == fileName)
                    {
                        imageInfo.ArrRes[resIndex].FileName = fileName;
                        if (!HasAccurateHiResDimensions)
                        {
                            imageInfo.ArrRes[resIndex].Width = res.Width;
                            imageInfo.ArrRes[resIndex].Height = res.Height;
                        }
                        _eventLogger.LogDebug("GetImage - file was already downloaded for the {0} resolution, updated {1} to use the same file. Image doesn't need to be downloaded." +
                            "{2}file name: '{3}'",
                            res.ImageRes, resSize, Environment.NewLine, fileName);
                        return;
                    }
                }
            }

            //KIOSK-12495
            DateTime downloadStart = DateTime.Now;
            ManualResetEvent waitForDownloadThread = null;
            do
            {
                waitForDownloadThread = null;
                lock (_activeDownloads) // make sure only a single thread is working with _activeDownloads
                {
                    if (_activeDownloads.ContainsKey(fileName))
                    {
                        waitForDownloadThread = _activeDownloads[fileName];
                    }
                    else
                    {
                        _activeDownloads.Add(fileName, new ManualResetEvent(false));
                    }
                }

                if (waitForDownloadThread == null)
                {
                    //Perform one last check before downloading the image just in case...
                    lock (_lockImageInfo)
                    {
                        if (!string.IsNullOrEmpty(imageInfo.ArrRes[resIndex].FileName))
                        {
                            _eventLogger.LogDebug("GetImage - pre-download check found the file in the resolution array. Doesn't need to be downloaded." +
                                "{0}file name: '{1}'",
                                Environment.NewLine, fileName);
                            break;
                        }
                    }

                    try
                    {
                        DownloadImage(resSize, imageInfo, fileName); //A file name should be set by now in the resolution array

                        lock (_lockImageInfo)
                        {
                            _eventLogger.LogDebug("GetImage: resSize={0} resIndex={1}", resSize, resIndex);
                            _eventLogger.LogDebug("GetImage - file was downloaded and added to the resolution array." +
                                "{0}file name: '{1}'",
                                Environment.NewLine, fileName);
                        }
                    }
                    finally
                    {
                        lock (_activeDownloads)
                        {
                            _activeDownloads[fileName].Set(); // Release all other clients who might be waiting...
                            _activeDownloads.Remove(fileName);
                        }
                    }
                    break;
                }
                else
                {
                    _eventLogger.LogInfo("GetImage - file is downloading waiting for the download to complete." +
                        "{0}file name: '{1}'",
                        Environment.NewLine, fileName);
                    try
                    {
                        if (waitForDownloadThread.WaitOne(30000)) // Wait for the active download thread to be finished
                        {
                            _eventLogger.LogInfo("GetImage - signalled by download thread that the file download is finished.{0}file name: '{1}'", Environment.NewLine, fileName);
                            break;
                        }
                        _eventLogger.LogInfo("GetImage - timed out waiting for the download thread to finish." +
                        "{0}file name: '{1}'",
                        Environment.NewLine, fileName);
                    }
                    catch (ThreadAbortException)
                    {
                        // KIOSK-12495
                        _eventLogger.LogWarn("GetImage - caught ThreadAbortException upon thread return from WaitOne(), resetting!");
                        Thread.ResetAbort();
                        break;
                    }
                }
            } while ((DateTime.Now - downloadStart).TotalSeconds < _MAX_WAIT_FOR_DOWNLOAD_SECONDS);
        }

        #endregion IIPRCaptureDevice Members

        #region ITestConnection Members

        /// <summary>
        /// Key to find the device server name to test in the database.
        /// Currently it is the same key as the main IPR device config. <CfgServerTestURLKey>\<CfgServerTestURLValue>
        /// </summary>
        public virtual string CfgServerTestURLKey
        {
            get
            {
                return GetConfigRoot();
            }
        }

        /// <summary>
        /// Currently the name of the URL key. Right now it is InitDeviceURL
        /// </summary>
        public virtual string CfgServerTestURLValue
        {
            get
            {
                return "InitDeviceURL";
            }
        }

        /// <summary>
        /// Key to use to read in the test connection time out from the configuration file.
        /// </summary>
        public virtual string CfgServerTestTimeoutSecondsValue
        {
            get
            {
                return "InitTimeoutSeconds";
            }
        }

        public string TestErrorMessage { get; protected set; }

        /// <summary>
        /// determines if we are able to contact our IPR service...
        /// </summary>
        /// <returns></returns>
        public virtual bool TestConnection()
        {
            string innerMessage = null;
            Uri theUri = new Uri(Cfg.GetString(CfgServerTestURLKey, CfgServerTestURLValue));

            try
            {
                // Try a couple of times to contact the server in case
                // the failure to connect is due to a temporary situation.
                for (int attempt = 0; attempt < _DOWNLOAD_RETRY_ATTEMPTS; attempt++)
                {
                    if (0 < attempt)
                    {
                        _eventLogger.LogInfo("TestConnection - making a second attempt to contact {0}.", theUri);
                    }

                    //notification the site is alive...
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(theUri);
                    request.Method = "GET";
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Headers.Add(HttpRequestHeader.AcceptLanguage, "en-US");
                    request.UserAgent = "Mozilla/5.0 (compatible; Windows NT 6.2) Chrome/88.0.4324.93";

                    request.Timeout = Cfg.GetInt(CfgServerTestURLKey, CfgServerTestTimeoutSecondsValue) * 1000;

                    TestConnectionSuccess = true;


                    WebResponse response = null;
                    try
                    {
                        response = request.GetResponse();
                    }
                    catch (WebException e)
                    {
                        TestConnectionSuccess = false;
                        TestErrorMessage = e.Message;
                        innerMessage = e.InnerException == null ? null : e.InnerException.Message;
                        _eventLogger.LogWarn("TestConnection - web exception trying to connect to URL '{0}'.{1}{2}", theUri, Environment.NewLine, e);
                    }
                    catch (Exception e)
                    {
                        TestConnectionSuccess = false;
                        TestErrorMessage = e.Message;
                        innerMessage = e.InnerException == null ? null : e.InnerException.Message;
                        _eventLogger.LogErr("TestConnection - exception trying to connect to URL '{0}'.{1}{2}", theUri, Environment.NewLine, e);
                    }
                    finally
                    {
                        if (response != null)
                        {
                            response.Close();
                        }
                    }

                    if (TestConnectionSuccess)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                TestConnectionSuccess = false;
                TestErrorMessage = e.Message;
                innerMessage = e.InnerException == null ? null : e.InnerException.Message;
                _eventLogger.LogErr("TestConnection - exception trying to connect to URL '{0}'.{1}{2}", theUri, Environment.NewLine, e);
            }

            if (!TestConnectionSuccess)
                RaiseTestConnectionFailedRBMAlert(TestErrorMessage, innerMessage, theUri.ToString());

            return TestConnectionSuccess;
        }

        private string RBMName
        {
            get { return Cfg.GetString(@"DeviceManagerValues\RBM Name", this.DeviceName); }
        }

        private void RaiseTestConnectionFailedRBMAlert(string msg, string innerMsg, string uri)
        {
            if (RBMHelper.Enabled)
            {
                List<string> paramKeys = new List<string>();
                List<string> paramValues = new List<string>();

                paramKeys.Add("display_text");
                paramValues.Add("Connection Error");

                paramKeys.Add("message_text");
                if (String.IsNullOrEmpty(innerMsg))
                {
                    paramValues.Add(msg);
                }
                else
                {
                    paramValues.Add(msg + " - " + innerMsg);
                }

                paramKeys.Add("source");
                paramValues.Add(uri);

                RBMHelper.WriteComponentAlertMsgFile(RBMName, "DV_ST3", paramKeys, paramValues);
            }
        }

        # endregion

        private bool ServerCertificateValidationHandler(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        protected string ImgScratchDir
        {
            get
            {
                if (_scratchDir != null) return _scratchDir;

                _scratchDir = Velneto.RetailPlatform.Config.PathAccessor.Qualify("{imaging-scratch}");
                if (_deviceName != null && _deviceName.Length > 0)
                {
                    if (!_scratchDir.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
                    {
                        _scratchDir += Path.DirectorySeparatorChar;
                    }
                    _scratchDir += _deviceName;
                }

                try
                {
                    if (!Directory.Exists(this._scratchDir))
                    {
                        Directory.CreateDirectory(this._scratchDir);
                    }

                    if (!_scratchDir.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
                    {
                        _scratchDir += Path.DirectorySeparatorChar;
                    }

                    return _scratchDir;
                }
                catch (Exception e)
                {
                    _eventLogger.LogErr("GetImage call to CreateDirectory for folder \"{0}\" caught an exception : {1}", _scratchDir, e.ToString());
                    throw e;
                }
            }
        }

        /// <summary>
        /// Useful for disabling unused devices without removing them from local storage.
        /// NOTE: this is marked protected to allow parent classes to use it but hide it from IntelliSense mostly.
        /// </summary>
        protected virtual bool TestConnectionSuccess { get; set; }

        /// <summary>
        /// Downloads a single file. This method retries to download when the web client times out.
        /// </summary>
        /// <param name="sourceUrl">The url to download.</param>
        /// <param name="destinationFile">The destination folder and file name.</param>
        protected void DownloadAFile(string sourceUrl, string destinationFile)
        {
            DateTime download_start = DateTime.MinValue;
            DateTime download_finished = DateTime.MinValue;

            for (int attempt = 0; attempt < _DOWNLOAD_RETRY_ATTEMPTS; attempt++)
            {
                try
                {
                    WebClient wc = new WebClient();
                    download_start = DateTime.Now;
                    wc.DownloadFile(sourceUrl, destinationFile);
                    download_finished = DateTime.Now;
                }
                catch (WebException e)
                {
                    int thirdSlashIndex = GetNthIndex(sourceUrl, '/', 3);
                    string srcSansProtocolOrDomain;
                    if (thirdSlashIndex > 0)
                        srcSansProtocolOrDomain = sourceUrl.Substring(0, thirdSlashIndex);
                    else
                        srcSansProtocolOrDomain = sourceUrl;

                    if (attempt + 1 < _DOWNLOAD_RETRY_ATTEMPTS)
                    {
                        _eventLogger.LogWarn("DownloadAFile - caught a WebException calling WebClient.DownloadFile from URL {0} to file {1}.{2}{3}", srcSansProtocolOrDomain, destinationFile, Environment.NewLine, e);
                        Thread.CurrentThread.Join(250);
                        continue;
                    }
                    _eventLogger.LogErr("DownloadAFile - caught a WebException calling WebClient.DownloadFile from URL {0} to file {1}.{2}{3}", srcSansProtocolOrDomain, destinationFile, Environment.NewLine, e);
                    throw;
                }
                catch (Exception e)
                {
                    int thirdSlashIndex = GetNthIndex(sourceUrl, '/', 3);
                    string srcSansProtocolOrDomain;
                    if (thirdSlashIndex > 0)
                        srcSansProtocolOrDomain = sourceUrl.Substring(0, thirdSlashIndex);
                    else
                        srcSansProtocolOrDomain = sourceUrl;

                    _eventLogger.LogErr("DownloadAFile - caught an exception calling WebClient.DownloadFile from URL {0} to file {1}.{2}{3}", srcSansProtocolOrDomain, destinationFile, Environment.NewLine, e);
                    throw;
                }
                break;
            }

            FileInfo theFile = new FileInfo(destinationFile);
            long fileSizeInBits = theFile.Length * 8; //capital B is bytes, lowercase b is bit
            TimeSpan elapsed = download_finished - download_start;
            long bitsPerSec = (long)(((double)fileSizeInBits / ((double)elapsed.Ticks)) * 1e7); //can't cast a long directly to an double
            _eventLogger.LogInfo("DownloadAFile - download statistics.{0}duration={1}:{2}.{3}{0}bytes={4}{0}bits / second={5}",
                Environment.NewLine,
                elapsed.Minutes.ToString("00"), elapsed.Seconds.ToString("00"), elapsed.Milliseconds,
                theFile != null ? theFile.Length.ToString("#,#") : "?",
                bitsPerSec.ToString("#,#")
                );
        }

        /// <summary>
        /// Gets the position of a character inside a string.
        /// </summary>
        /// <param name="s">The string to search.</param>
        /// <param name="t">The character to search for.</param>
        /// <param name="n">Which instance of the character that the caller wants to know the position for.</param>
        protected int GetNthIndex(string s, char t, int n)
        {
            int count = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == t)
                {
                    count++;
                    if (count == n)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        public bool CheckForInputMedia()
        {
            return true;
        }

    }
}
