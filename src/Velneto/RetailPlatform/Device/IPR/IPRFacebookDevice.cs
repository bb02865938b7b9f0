/*
 * Presents a Facebook account as an image input device: it signs the user in, lists their photo
 * albums and photos, and turns each photo into an image source the rest of the platform can browse
 * and download. Sign-in, album listing, photo listing and session expiry all start an asynchronous
 * Facebook call and then block the calling thread on a wait handle until the matching event
 * handler stores the result and signals. Authenticate must succeed before SearchForAlbums, which
 * fills the album list and the media-to-source map. Later lookups, file naming and downloads all
 * read that map by media ID, so ClearPreviousInput or ResetDevice discards that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Facebook;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.Device.IPR
{
    /// <summary>
    /// Login helpers and the session are marked NonSerialized, so a deserialized device has no
    /// session and reports itself as not authenticated until Authenticate runs again.
    /// </summary>
    [Serializable]
    public class IPRFacebookDevice : IPRDeviceBase
    {
        /// <summary>
        /// Passed to FacebookApplication.GetApplicationKey whenever a login helper is created.
        /// </summary>
        private const string _APPLICATION_ID = "KPK";

        private const int _DEFAULT_MAX_IMAGE_DIMENSION = 700;
        
        // image download begin
        private class ImageDownload
        {
            /// <summary>
            /// Starts unsignaled, so a thread waiting on it blocks until Set is called.
            /// </summary>
            public AutoResetEvent WaitForDownload = new AutoResetEvent(false);
            public string Tag = string.Empty;
            public string FileName = string.Empty;
            public ImageDownload(string tag, string fileName)
            {
                Tag = tag;
                FileName = fileName;
            }
        }

        #region private vars
        /// <summary>
        /// Number of attempts GetAlbums and GetPhotos make before giving up on a request.
        /// </summary>
        const int _MAX_RETRIES = 3;
        /// <summary>
        /// Written into every IIPRImageInfo built by CreatePhotoSource, because the real size is
        /// not known until the file is downloaded.
        /// </summary>
        const int _DEFAULT_FILE_SIZE = 50000; // default value 50k, used when expected file size cannot be determined
        /// <summary>
        /// Held by OnAlbumsArrived and OnPhotosArrived while they append results, set _lastError
        /// and signal _waitAsync.
        /// </summary>
        private object _lockAsync = new object();
        [NonSerialized()]
        IFacebookLogin _login = null;
        [NonSerialized()]
        IFacebookAuthLogin _authLogin = null;
        [NonSerialized()]
        FacebookSession _session = null;
        /// <summary>
        /// Shared by GetAlbums, GetPhotos and ResetDevice; each resets it, starts one asynchronous
        /// call and waits, so only one such call can be outstanding at a time.
        /// </summary>
        ManualResetEvent _waitAsync = new ManualResetEvent(false);
        /// <summary>
        /// Released by OnLoginEnd to let Authenticate return.
        /// </summary>
        ManualResetEvent _waitLogin = new ManualResetEvent(false);
        List<FacebookPhotoAlbum> _foundAlbums = null;
        /// <summary>
        /// Keys are the media returned per album; each value starts null and is replaced by
        /// CreatePhotoSource with the source built for that media.
        /// </summary>
        Dictionary<IFacebookMedia, IPRImageSource> _foundMedia;
        /// <summary>
        /// Receives the photos of the album currently being fetched; GetPhotos sets it to null
        /// after the last failed attempt.
        /// </summary>
        List<IFacebookMedia> _latestMedia = null;
        /// <summary>
        /// Written by every event handler and read by the waiting method to decide success, retry
        /// or failure.
        /// </summary>
        Facebook.FacebookError _lastError;
        #endregion

        /// <summary>
        /// Only the Media search focus is reported as supported.
        /// </summary>
        public IPRFacebookDevice()
        {
            _supportedSearchFocuses = SearchCriteria.SearchFocusEnum.Media;
        }

        /// <summary>
        /// Removes the Facebook cookies, then drops the album list and media map so the next search
        /// rebuilds them from scratch.
        /// </summary>
        protected override bool ClearPreviousInput(bool bCheckingMediaForSources)
        {
            InternetCacheWrapper.DeleteCacheCookies(new Uri("http://facebook.com"), true, null); // clears the session
            base.ClearPreviousInput(bCheckingMediaForSources);
            _foundAlbums = null;
            _foundMedia = null;
            return true;
        }
        
        /// <summary>
        /// True tells callers the user name and password are supplied by the client rather than
        /// gathered through a web page.
        /// </summary>
        public override bool ClientSetsAccountInfo { get { return true; } }

        public override string AuthenticationURL
        {
            get
            {
                // Fixed text, since sign-in goes through the API and no URL is offered.
                return "AUTHENTICATION THROUGH API"; 
            }
        }
        /// <summary>
        /// Blocks until OnLoginEnd runs; if no session was stored, the credentials are cleared so
        /// they are not reused.
        /// </summary>
        public override void Authenticate()
        {
            _session = null; // reset the session
            _lastError = Facebook.FacebookError.Undefined; // indicates a sync issue
            _waitLogin.Reset();
            AuthLogin.BeginLogin(CurrentUserName, Password);
            // OnLoginEnd sets _waitLogin after storing the session and error, so both are current
            // once this returns.
            _waitLogin.WaitOne();
            if (!IsAuthenticated)
            {
                CurrentUserName = null;
                Password = null;
            }
        }
        public override bool IsAuthenticated { get { return null != _session; } }

        public override AuthenticationStatus CurrentAuthenticationStatus
        {
            get
            {
                // Every error other than the three listed, including Undefined left from a login
                // that never reported, maps to AuthError.
                AuthenticationStatus status = AuthenticationStatus.AuthError;
                switch (_lastError)
                {
                    case Facebook.FacebookError.NoError:
                        status = AuthenticationStatus.Ok;
                        break;
                    case Facebook.FacebookError.BadUserName:
                        status = AuthenticationStatus.NoValidUserName;
                        break;
                    case Facebook.FacebookError.BadPassword:
                        status = AuthenticationStatus.NoValidPassword;
                        break;
                }

                return status;
            }
        }
        /// <summary>
        /// Valid only after SearchForAlbums has filled _foundAlbums; the index must be in 0 to
        /// Count - 1, otherwise an exception is thrown.
        /// </summary>
        public override IIPRAlbumInfo GetAlbumInfo(int albumIndex)
        {
            if (null == _foundAlbums)
            {
                throw new Exception("No albums. Call SearchForAlbums first.");
            }
            if (0 > albumIndex || _foundAlbums.Count <= albumIndex)
            {
                throw new IndexOutOfRangeException(string.Format("There are {0} albums, requested index {1} is not valid.", _foundAlbums.Count, albumIndex));
            }
            return new AlbumInfo(_foundAlbums[albumIndex].AlbumID, _foundAlbums[albumIndex].Name, albumIndex);
        }
        /// <summary>
        /// Returns null when the media ID is not in the found media or is not a FacebookPhoto;
        /// otherwise the path comes from CreateFileName.
        /// </summary>
        public override string GetDownloadFileName(ImageSize resSize, IIPRImageInfo imageInfo, string suggestedHighResFolder)
        {
            FacebookPhoto photo = GetFacebookMediaFromFoundMedia(imageInfo.IPRid) as FacebookPhoto;
            if (null == photo)
            {
                _eventLogger.LogWarn("IPRFacebookDevice.GetDownloadFileName - no FacebookPhoto in _foundPhotos with photo ID '{0}'. Returning null.", imageInfo.IPRid);
                return null;
            }
            return CreateFileName(photo, resSize, suggestedHighResFolder);
        }
        /// <summary>
        /// Downloads the resource chosen by GetPhotoResource for the requested size, saves it to
        /// fileName and logs timing statistics; a failed download is logged and leaves no file.
        /// </summary>
        public override void DownloadImage(ImageSize resSize, IIPRImageInfo imageInfo, string fileName)
        {
            FacebookPhoto photo = GetFacebookMediaFromFoundMedia(imageInfo.IPRid) as FacebookPhoto;
            IFacebookPhotoResource resource = GetPhotoResource(photo, resSize);
            // The logged source is the URL cut at the index GetNthIndex returns for '/' and 3, and
            // a non-positive index logs the full URL.
            int index = GetNthIndex(resource.URL, '/', 3);
            string debugSrc;
            // we dont want to log query string parameters may contain oAuth token or other sensitive information
            if (0 < index)
            {
                debugSrc = resource.URL.Substring(0, index);
            }
            else
            {
                debugSrc = resource.URL;
            }
            _eventLogger.LogInfo("IPRFacebookDevice::DownloadImage - image download started.{0}source: {1}{0}destination: {2}", Environment.NewLine, debugSrc, fileName);
            // Retry count for the resource download.
            resource.DownloadRetryCount = 2;
            DateTime start = DateTime.Now;
            Bitmap resultImg = (Bitmap)resource.Download();
            DateTime end = DateTime.Now;
            if (null == resultImg)
            {
                _eventLogger.LogWarn("DownloadImage - image download failed.{0}source: {1}{0}destination: {2}", Environment.NewLine, debugSrc, fileName);
                return;
            }
            FileInfo fileInfo = null;
            try
            {
                // Save failures are logged and leave fileInfo null, so the statistics report "?"
                // bytes and zero bits.
                resultImg.Save(fileName);
                fileInfo = new FileInfo(fileName);
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("DownloadImage - saving downloaded image to file '{0}' failed.{1}{2}", fileName, Environment.NewLine, ex);
            }
            long bits = null != fileInfo ? fileInfo.Length * 8 : 0;
            TimeSpan timeSpan = end - start;
            // Example: 250,000 bytes in 0.5 s is 2,000,000 bits over 5,000,000 ticks, which gives
            // 0.4 bits per tick and 4,000,000 bits per second.
            double bitsPerTick = (double)bits / timeSpan.Ticks;
            long bitsPerSecond = (long)(bitsPerTick * TimeSpan.TicksPerSecond);
            _eventLogger.LogInfo("DownloadImage - download statistics.{0}duration={1}:{2}.{3}{0}bytes={4}{0}bits / second={5}",
                Environment.NewLine, timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00"), timeSpan.Milliseconds,
                null != fileInfo ? fileInfo.Length.ToString("#,#") : "?", bitsPerSecond.ToString("#,#"));
        }
        /// <summary>
        /// Only the capture date key is answered; any other key, or a media ID that is not a photo,
        /// returns null.
        /// </summary>
        public override string GetImageMetaData(IIPRImageInfo imageInfo, string keyName)
        {
            FacebookPhoto photo = GetFacebookMediaFromFoundMedia(imageInfo.IPRid) as FacebookPhoto;
            if (null == photo)
            {
                _eventLogger.LogWarn("IPRFacebookDevice.GetImageMetaData - no FacebookPhoto in _foundPhotos with photo ID '{0}'.", imageInfo.IPRid);
                return null;
            }
            string sRetval = null;
            switch (keyName)
            {
                case "SceneContent.ImageCaptureDateTime.ImageCaptureDateTime":
                    // Colon-separated year, month and day followed by 24-hour time, formatted with
                    // the invariant culture so it does not depend on the machine's locale.
                    sRetval = photo.CreatedTime.ToString("yyyy:MM:dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    break;
            }
            return sRetval;
        }
        /// <summary>
        /// Falls back to the current time when the item is not found or its type is neither Media
        /// nor Album.
        /// </summary>
        public override DateTime GetItemDateTime(IIPRSourceInfo sourceInfo)
        {
            DateTime dtRetVal = DateTime.Now;
            switch (sourceInfo.ItemType)
            {
                case IPRItemType.Media:
                    IFacebookMedia media = GetFacebookMediaFromFoundMedia(sourceInfo.IPRid);
                    if (null != media)
                    {
                        dtRetVal = media.CreatedTime;
                    }
                    break;
                case IPRItemType.Album:
                    FacebookPhotoAlbum photoAlbum = GetFacebookPhotoAlbumFromFoundPhotoAlbums(sourceInfo.IPRid);
                    if (null != photoAlbum)
                    {
                        dtRetVal = photoAlbum.CreatedTime;
                    }
                    break;
            }
            return dtRetVal;
        }
        public override void GetSize(IIPRImageInfo imageInfo, int resIndexToGet)
        {
        }
        /// <summary>
        /// Every item type yields an empty list; the listed unsupported types also log a warning.
        /// Media sources are handed to _groupContext by CreatePhotoSource instead.
        /// </summary>
        public override ArrayList GetSources(IPRItemType itemType)
        {
            ArrayList retval = null;
            switch (itemType)
            {
                case IPRItemType.Media:
                    retval = new ArrayList();
                    break;
                case IPRItemType.Album:
                case IPRItemType.None:
                case IPRItemType.Font:
                case IPRItemType.Template:
                case IPRItemType.Design:
                    _eventLogger.LogWarn("GetSources - IPRItemType {0} is not supported.", itemType);
                    retval = new ArrayList();
                    break;
                default:
                    retval = new ArrayList();
                    break;
            }
            return retval;
        }
        /// <summary>
        /// Requires a completed search and a valid index; returns the sources whose media SetID
        /// equals that album's AlbumID.
        /// </summary>
        public override ArrayList GetSourcesInAlbum(int albumIndex)
        {
            if (null == _foundAlbums)
            {
                throw new Exception("No albums found. Must call Search first.");
            }
            if (0 > albumIndex || _foundAlbums.Count <= albumIndex)
            {
                throw new IndexOutOfRangeException(string.Format("Index {0} is not valid for album count of {1}.", albumIndex, _foundAlbums.Count));
            }
            if (null == _foundMedia)
            {
                throw new Exception("No photos found. Must call Search first.");
            }
            // Example: if the album at albumIndex has AlbumID "A1", only media with SetID "A1"
            // contribute their sources.
            IEnumerable<IPRImageSource> enumSources = from p in _foundMedia where p.Key.SetID == _foundAlbums[albumIndex].AlbumID select p.Value;
            ArrayList retval = new ArrayList((from s in enumSources select s).ToArray<IPRImageSource>());
            return retval;
        }
        /// <summary>
        /// Clears cookies and base state, then expires any live session and waits for
        /// OnSessionExpired before dropping it.
        /// </summary>
        public override void ResetDevice()
        {
            InternetCacheWrapper.DeleteCacheCookies(new Uri("http://facebook.com"), true, null); // clears the session
            base.ResetDevice();
            try
            {
                if (null != _session)
                {
                    _eventLogger.LogInfo("IPRFacebookDevice.ResetDevice - going to begin expiring the session.");
                    _waitAsync.Reset();
                    _lastError = Facebook.FacebookError.NoError;
                    // Subscribed before BeginExpireSession so the completion event cannot be
                    // missed.
                    _session.SessionExpired += new EventHandler<FacebookEventArgs>(OnSessionExpired);
                    _session.BeginExpireSession();
                    // OnSessionExpired signals only while _session is non-null, which holds here
                    // because _session is cleared only in the finally block.
                    _waitAsync.WaitOne();
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("IPRFacebookDevice.ResetDevice - {0}", ex);
            }
            finally
            {
                if (null != _session)
                {
                    // A new delegate for the same target and method compares equal, so this
                    // removes the handler added above.
                    _session.SessionExpired -= new EventHandler<FacebookEventArgs>(OnSessionExpired);
                    _session = null;
                }
            }
        }

        /// <summary>
        /// Name of the configuration section this device reads.
        /// </summary>
        protected override string GetConfigRoot()
        {
            return "IPR-FACEBOOKCaptureDevicePrivate";
        }

        /// <summary>
        /// Fetches every album, then each album's photos, and builds one image source per photo
        /// while reporting progress as a percentage of the albums' total ImageCount.
        /// </summary>
        protected override void SearchForAlbums()
        {
            // Returns without searching unless the search focus includes the Media flag.
            if (SearchCriteria.SearchFocusEnum.Media != (_searchCriteria.SearchFocus & SearchCriteria.SearchFocusEnum.Media))
            {
                _eventLogger.LogWarn("IPRFacebookDevice.SearchForAlbums - SearchFocusEnum {0} is not supported.", _searchCriteria.SearchFocus);
                return;
            }
            if (null == _session)
            {
                throw new Exception("No FacebookSession has been created. Do login first.");
            }
            GetAlbums();
            // GetAlbums leaves this null when all attempts failed, so the search ends with nothing
            // found.
            if (null == _foundAlbums)
            {
                return;
            }
            int totalImageCount = 0;
            foreach (FacebookPhotoAlbum album in _foundAlbums)
            {
                totalImageCount += album.ImageCount;
            }
            if (null == _foundMedia)
            {
                // Kept when already present, so media from an earlier search stay in the map.
                _foundMedia = new Dictionary<IFacebookMedia, IPRImageSource>();
            }
            int processedCount = 0;
            foreach (FacebookPhotoAlbum album in _foundAlbums)
            {
                GetPhotos(album);
                // Null means every attempt for this album failed; the album is then neither
                // registered in _mapIPRidAlbum nor given sources.
                if (null != _latestMedia)
                {
                    _mapIPRidAlbum.Add(album.AlbumID, album);
                    foreach (IFacebookMedia media in _latestMedia)
                    {
                        // The entry must exist with a null value before CreateSource, because
                        // CreatePhotoSource only fills entries in that state.
                        _foundMedia.Add(media, null);
                        CreateSource(media, IPRItemType.Media);
                        processedCount++;
                        // Example: after 15 photos of a 60-photo total, 15 / 60 * 100 sends 25.
                        float percent = (float)processedCount / (float)totalImageCount;
                        percent *= 100f;
                        SendCheckForSourcesProgressEvent((int)percent, 0);
                    }
                    // Cleared so a later album starts from GetPhotos' fresh list.
                    _latestMedia = null;
                }
            }
        }

        /// <summary>
        /// Empty because photos are gathered per album inside SearchForAlbums.
        /// </summary>
        protected override void SearchForImages()
        {
        }

        #region event stuff
        /// <summary>
        /// Raised by OnLoginEnd with IsSuccess copied from the Facebook result.
        /// </summary>
        public event EventHandler<LoginEventArgs> LoginEnd;
        #endregion

        #region Facebook specific
        public void LoginNavigating(string navigationUrl)
        {
            Login.LoginNavigating(navigationUrl); // this blocks until the operation is finished
        }
        /// <summary>
        /// Created on first use with the application key and hooked to OnLoginEnd; OnLoginEnd
        /// detaches and discards it, so the next access builds a new one.
        /// </summary>
        IFacebookLogin Login
        {
            get
            {
                if (null == _login)
                {
                    _login = new FacebookLogin(FacebookApplication.GetApplicationKey(_APPLICATION_ID));
                    _login.LoginEnd += new EventHandler<FacebookLoginEventArgs>(OnLoginEnd);
                }
                return _login;
            }
        }
        /// <summary>
        /// Same lazy creation as Login, for the credential-based login that Authenticate uses.
        /// </summary>
        IFacebookAuthLogin AuthLogin
        {
            get
            {
                if (null == _authLogin)
                {
                    _authLogin = new Velneto.RetailPlatform.Facebook.FacebookAuthLogin(FacebookApplication.GetApplicationKey(_APPLICATION_ID));
                    _authLogin.LoginEnd += new EventHandler<FacebookLoginEventArgs>(OnLoginEnd);
                }
                return _authLogin;
            }
        }
        /// <summary>
        /// Reading this creates the Login helper if none exists.
        /// </summary>
        public string LoginURL { get { return Login.FacebookLoginURL; } }
        #endregion

        #region Imaging
        /// <summary>
        /// Each of these reads the configuration on every access, falling back to the given
        /// default.
        /// </summary>
        int ThumbnailMinPixels { get { return Cfg.GetInt("FileSourceSettings\\Setup", "ThumbnailMinPixels", 120); } }
        int MinScreenResSize { get { return Cfg.GetInt("Transforms", "MinScreenResSize", 768); } }
        int MaxScreenResSize { get { return Cfg.GetInt("Transforms", "MaxScreenResSize", 1050); } }
        #endregion

        #region private methods
        /// <summary>
        /// Disconnect this event hander, stop listening to login events.
        /// Close the login page.
        /// Set _session if login succeeded.
        /// Send event if any subscribers.
        /// Set a reset handle for the calling thread, login is done.
        /// </summary>
        /// <param name="sender">object that fired the event</param>
        /// <param name="e">FacebookLoginEventArgs with a FacebookSession object</param>
        void OnLoginEnd(object sender, FacebookLoginEventArgs e)
        {
            // Both helpers are detached and released, whichever one raised the event.
            if (null != _login)
            {
                _login.LoginEnd -= new EventHandler<FacebookLoginEventArgs>(OnLoginEnd);
                _login = null;
            }
            if (null != _authLogin)
            {
                _authLogin.LoginEnd -= new EventHandler<FacebookLoginEventArgs>(OnLoginEnd);
                _authLogin = null;
            }
            if (e.IsOperationSuccessful)
            {
                _session = e.Session;
            }
            _lastError = e.Error;
            if (null != LoginEnd)
            {
                // Each subscriber gets its own args and its own try block, so an exception in one
                // is logged and the rest are still called.
                foreach (EventHandler<LoginEventArgs> invocable in LoginEnd.GetInvocationList())
                {
                    EventHandler<LoginEventArgs> subscriber = invocable;
                    LoginEventArgs args = new LoginEventArgs();
                    args.IsSuccess = e.IsOperationSuccessful;
                    try
                    {
                        subscriber(this, args);
                    }
                    catch (Exception ex)
                    {
                        _eventLogger.LogErr("OnLoginEnd - subscriber threw an exception.{0}{1}", Environment.NewLine, ex);
                    }
                }
            }
            // Signalled last so Authenticate sees the session and error already set.
            if (null != _waitLogin)
            {
                _waitLogin.Set();
            }
        }
        /// <summary>
        /// Up to _MAX_RETRIES attempts, each with a fresh album list; stops at the first attempt
        /// that ends with NoError.
        /// </summary>
        void GetAlbums()
        {
            try
            {
                _session.AlbumsArrived += new EventHandler<FacebookPhotoAlbumsEventArgs>(OnAlbumsArrived);
                for (int i = 0; i < _MAX_RETRIES; ++i)
                {
                    _foundAlbums = new List<FacebookPhotoAlbum>();
                    _waitAsync.Reset();
                    _lastError = Facebook.FacebookError.NoError;
                    _session.BeginGetAlbums();
                    // Blocks until OnAlbumsArrived signals for this attempt.
                    _waitAsync.WaitOne();
                    if (FacebookError.NoError == _lastError) { break; } // else
                    _eventLogger.LogWarn("IPRFacebookDevice.GetAlbums - failed to get album. Error: {0}.", _lastError);
                    if (_MAX_RETRIES == (i + 1))
                    {
                        // Null after the final failure tells SearchForAlbums that no albums are
                        // available.
                        _foundAlbums = null;
                        _eventLogger.LogWarn("IPRFacebookDevice.GetAlbums - failed to get albums after {0} attempts.", _MAX_RETRIES);
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("IPRFacebookDevice.GetAlbums - {0}", ex);
            }
            finally
            {
                // The handler stays attached only while albums are being fetched, including when
                // an exception was thrown.
                _session.AlbumsArrived -= new EventHandler<FacebookPhotoAlbumsEventArgs>(OnAlbumsArrived);
            }
        }
        /// <summary>
        /// Appends the albums on success and records the error before releasing the waiting
        /// GetAlbums.
        /// </summary>
        void OnAlbumsArrived(object sender, FacebookPhotoAlbumsEventArgs e)
        {
            lock (_lockAsync)
            {
                // With no list to fill, the event is ignored and _waitAsync is not signalled.
                if (null == _foundAlbums)
                {
                    return;
                }
                if (e.IsOperationSuccessful)
                {
                    _foundAlbums.AddRange(e.Albums);
                    _eventLogger.LogInfo("OnAlbumsArrived - {0} albums returned.", (null == e.Albums ? 0 : e.Albums.Length));
                }
                _lastError = e.Error;
                _waitAsync.Set();
            }
        }
        /// <summary>
        /// Same retry pattern as GetAlbums, for the photos of a single album.
        /// </summary>
        void GetPhotos(FacebookPhotoAlbum album)
        {
            try
            {
                _session.PhotosArrived += new EventHandler<FacebookPhotosEventArgs>(OnPhotosArrived);
                for (int i = 0; i < _MAX_RETRIES; ++i)
                {
                    _latestMedia = new List<IFacebookMedia>();
                    _waitAsync.Reset();
                    _lastError = Facebook.FacebookError.NoError;
                    _session.BeginGetPhotosInAlbum(album);
                    _waitAsync.WaitOne();
                    if (FacebookError.NoError == _lastError) { break; } // else
                    _eventLogger.LogWarn("IPRFacebookDevice.GetPhotos - failed to get photo. Error: {0}.", _lastError);
                    if (_MAX_RETRIES == (i + 1))
                    {
                        // Null after the final failure makes SearchForAlbums skip this album.
                        _latestMedia = null;
                        _eventLogger.LogWarn("IPRFacebookDevice.GetPhotos - failed to get albums after {0} attempts.", _MAX_RETRIES);
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("IPRFacebookDevice.GetPhotos - {0}", ex);
            }
            finally
            {
                _session.PhotosArrived -= new EventHandler<FacebookPhotosEventArgs>(OnPhotosArrived);
            }
        }
        /// <summary>
        /// Appends photos on success, records the error and releases GetPhotos; a null list makes
        /// it ignore the event without signalling.
        /// </summary>
        void OnPhotosArrived(object sender, FacebookPhotosEventArgs e)
        {
            lock (_lockAsync)
            {
                if (null == _latestMedia)
                {
                    return;
                }
                if (e.IsOperationSuccessful)
                {
                    _latestMedia.AddRange(e.Photos);
                    _eventLogger.LogInfo("OnPhotosArrived - {0} photos returned.", (null == e.Photos ? 0 : e.Photos.Length));
                }
                _lastError = e.Error;
                _waitAsync.Set();
            }
        }

        /// <summary>
        /// Releases ResetDevice, which is waiting on _waitAsync, while a session is still held.
        /// </summary>
        void OnSessionExpired(object sender, FacebookEventArgs e)
        {
            _lastError = e.Error;
            if (null != _session)
            {
                _waitAsync.Set();
            }
            _eventLogger.LogInfo("IPRFacebookDevice.OnSessionExpired - the session {0} expired.", (e.IsOperationSuccessful ? "was" : "was not"));
        }
        /// <summary>
        /// get a FacebookPhotoAlbum object from _foundAlbums
        /// </summary>
        /// <param name="albumId">photo album cache bucket ID</param>
        /// <returns></returns>
        FacebookPhotoAlbum GetFacebookPhotoAlbumFromFoundPhotoAlbums(string albumId)
        {
            var albums = from a in _foundAlbums where a.AlbumID == albumId select a;
            if (null == albums)
            {
                return null;
            }
            if (1 > albums.Count())
            {
                _eventLogger.LogWarn("IPRFacebookDevice.GetFacebookPhotoAlbumFromFoundPhotoAlbums - no FacebookPhotoAlbum object exists for album ID '{0}'.", albumId);
                return null;
            }
            if (1 != albums.Count())
            {
                _eventLogger.LogWarn("IPRFacebookDevice.GetFacebookPhotoAlbumFromFoundPhotoAlbums - more than one FacebookPhotoAlbum object exists for album ID '{0}'. Using the first one.", albumId);
            }
            return albums.First();
        }
        /// <summary>
        /// Get an IFacebookMedia object from _foundMedia
        /// </summary>
        /// <param name="mediaId">cache bucket ID</param>
        /// <returns></returns>
        IFacebookMedia GetFacebookMediaFromFoundMedia(string mediaId)
        {
            var media = from p in _foundMedia where p.Key.MediaID == mediaId select p.Key;
            if (null == media)
            {
                return null;
            }
            if (1 > media.Count())
            {
                _eventLogger.LogWarn("GetFacebookMediaFromFoundMedia - no IFacebookMedia object exists for media ID '{0}'.", mediaId);
                return null;
            }
            if (1 != media.Count())
            {
                _eventLogger.LogWarn("GetFacebookMediaFromFoundMedia - more than one IFacebookMedia object exists for media ID '{0}'. Using the first one.", mediaId);
            }
            return media.First();
        }

        /// <summary>
        /// Only the Media type builds a source; other types log a warning.
        /// </summary>
        void CreateSource(IFacebookMedia media, IPRItemType itemType)
        {
            switch (itemType)
            {
                case IPRItemType.Media:
                    CreatePhotoSource(media as FacebookPhoto);
                    break;
                default:
                    _eventLogger.LogWarn("CreateSource - can't create an IPRImageSource for IPRItemType {0}.", itemType);
                    break;
            }
        }

        /// <summary>
        /// Builds the thumbnail, screen and high resolution entries for a photo, wraps them in an
        /// IPRImageSource, registers it with the group context and stores it in the map.
        /// </summary>
        void CreatePhotoSource(FacebookPhoto photo)
        {
            // Only media added to _foundMedia can get a source, and an existing source is never
            // replaced.
            if (!_foundMedia.ContainsKey(photo))
            {
                _eventLogger.LogWarn("CreatePhotoSource - photo with id '{0}' was not in the collection of found photos. No IPRImageSource created.", photo.MediaID);
                return;
            }
            if (null != _foundMedia[photo])
            {
                _eventLogger.LogWarn("CreatePhotoSource - IPRImageSource for photo with id '{0}' already exists. It will not be updated.", photo.MediaID);
                return;
            }
            ResolutionInfo[] resInfos = new ResolutionInfo[3];
            IFacebookPhotoResource photoResource = GetPhotoResource(photo, ImageSize.Thumb);
            // Missing width or height values are recorded as 0.
            resInfos[ResolutionInfo.THUMB_RES_INDEX] = new ResolutionInfo("Thumb", photoResource.Width.HasValue ? photoResource.Width.Value : 0, photoResource.Height.HasValue ? photoResource.Height.Value : 0);
            photoResource = GetPhotoResource(photo, ImageSize.Screen);
            resInfos[ResolutionInfo.SCREEN_RES_INDEX] = new ResolutionInfo("Screen", photoResource.Width.HasValue ? photoResource.Width.Value : 0, photoResource.Height.HasValue ? photoResource.Height.Value : 0);
            photoResource = GetPhotoResource(photo, ImageSize.High);
            resInfos[ResolutionInfo.HIGH_RES_INDEX] = new ResolutionInfo("High", photoResource.Width.HasValue ? photoResource.Width.Value : 0, photoResource.Height.HasValue ? photoResource.Height.Value : 0);
            IIPRImageInfo imgInfo = new ImageInfo(photo.MediaID, IPRItemType.Media, photo.Caption, null, photo.Format, resInfos);

            imgInfo.FileSizeBytes = _DEFAULT_FILE_SIZE; // must have this item for display of photo info popup
            IPRImageSource source = new IPRImageSource(this, imgInfo);
            _eventLogger.LogDebug("CreatePhotoSource - created source.{0}caption: {1}{0}original file name: {2}", Environment.NewLine, photo.Caption, (null == source.OriginalFileName ? "NULL" : source.OriginalFileName));
            _groupContext.AddIPRSource(source, IPRItemType.Media);
            _foundMedia[photo] = source;
        }

        /// <summary>
        /// Builds a path as media ID plus size suffixes plus the URL's extension, in the scratch
        /// folder or in the suggested folder for high resolution.
        /// </summary>
        string CreateFileName(FacebookPhoto photo, ImageSize imgSize, string suggestedHighResFolder)
        {
            string destDir = ImgScratchDir;
            // The suggested folder is used, and created when absent, only for High requests with a
            // non-empty folder.
            if (ImageSize.High == imgSize && !string.IsNullOrEmpty(suggestedHighResFolder))
            {
                if (!Directory.Exists(suggestedHighResFolder))
                {
                    Directory.CreateDirectory(suggestedHighResFolder);
                }
                destDir = suggestedHighResFolder;
            }
            IFacebookPhotoResource thumbResource = GetPhotoResource(photo, ImageSize.Thumb);
            IFacebookPhotoResource screenResource = GetPhotoResource(photo, ImageSize.Screen);
            IFacebookPhotoResource highResResource = GetPhotoResource(photo, ImageSize.High);
            StringBuilder fileName = new StringBuilder();
            IFacebookPhotoResource resource = null;
            switch (imgSize)
            {
                case ImageSize.Thumb:
                    fileName.Append("_Thumbnail");
                    // Extra suffixes mark sizes that share one URL, so one file name covers every
                    // size that resolves to the same resource.
                    if (thumbResource.URL == screenResource.URL) { fileName.Append("_ScreenRes"); }
                    if (thumbResource.URL == highResResource.URL) { fileName.Append("_HighRes"); }
                    resource = thumbResource;
                    break;
                case ImageSize.Screen:
                    if (screenResource.URL == thumbResource.URL) { fileName.Append("_Thumbnail"); }
                    fileName.Append("_ScreenRes");
                    if (screenResource.URL == highResResource.URL) { fileName.Append("_HighRes"); }
                    resource = screenResource;
                    break;
                case ImageSize.High:
                    if (highResResource.URL == thumbResource.URL) { fileName.Append("_Thumbnail"); }
                    if (highResResource.URL == screenResource.URL) { fileName.Append("_ScreenRes"); }
                    fileName.Append("_HighRes");
                    resource = highResResource;
                    break;
                default:
                    _eventLogger.LogWarn("CreateFileName - unknown ImageSize '{0}'.", imgSize);
                    resource = highResResource;
                    break;
            }
            // Example: media ID "123", Thumb request whose URL equals the screen URL gives
            // "123_Thumbnail_ScreenRes" before the extension.
            fileName.Insert(0, resource.MediaID);
            // The query and fragment are removed before taking the text after the last '.'; for
            // ".../p.png?a=1" the extension is "png", and with no '.' it falls back to ".jpg".
            string[] sourceParts = resource.URL.Split(new char[] { '?', '#' })[0].Split(new char[] { '.' });
            if (1 < sourceParts.Length)
            {
                fileName.AppendFormat(".{0}", sourceParts[sourceParts.Length - 1]);
            }
            else
            {
                fileName.Append(".jpg");
            }
            string retVal = Path.Combine(destDir, fileName.ToString());
            return retVal;
        }

        /// <summary>
        /// Falls back to a larger size when the requested one has no match: Thumb tries thumbnail,
        /// then screen, then high; Screen tries screen, then high; High uses high directly.
        /// </summary>
        IFacebookPhotoResource GetPhotoResource(FacebookPhoto photo, ImageSize size)
        {
            IFacebookPhotoResource retVal = null;
            if (ImageSize.Thumb == size)
            {
                retVal = GetThumbnailResource(photo);
            }
            if (ImageSize.Screen == size || ImageSize.Thumb == size)
            {
                if (null == retVal)
                {
                    retVal = GetScreenResResource(photo);
                }
            }
            if (null == retVal)
            {
                retVal = GetHighResResource(photo);
            }
            return retVal;
        }

        /// <summary>
        /// Picks the resource with the smallest pixel area among those whose width and height both
        /// pass IsValidThumbnailImage; returns null when none pass.
        /// </summary>
        public IFacebookPhotoResource GetThumbnailResource(FacebookPhoto photo)
        {
            int width = -1;
            int height = -1;
            int pixelCount = -1;
            IFacebookPhotoResource retVal = null;
            foreach (IFacebookPhotoResource resource in photo)
            {
                width = resource.Width.HasValue ? resource.Width.Value : 0;
                height = resource.Height.HasValue ? resource.Height.Value : 0;
                if (IsValidThumbnailImage(width, height))
                {
                    // Example: with a minimum of 120, 200x150 (30,000 pixels) wins over 720x540,
                    // and 130x100 is rejected for its height.
                    if (-1 == pixelCount || width * height < pixelCount)
                    {
                        pixelCount = width * height;
                        retVal = resource;
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Among resources that pass the thumbnail check, keeps those whose longer side lies
        /// strictly between MinScreenResSize and MaxScreenResSize and returns the smallest by area.
        /// </summary>
        public IFacebookPhotoResource GetScreenResResource(FacebookPhoto photo)
        {
            int width = -1;
            int height = -1;
            int minCandidate = -1;
            int pixelCount = -1;
            IFacebookPhotoResource retVal = null;
            foreach (IFacebookPhotoResource resource in photo)
            {
                width = resource.Width.HasValue ? resource.Width.Value : 0;
                height = resource.Height.HasValue ? resource.Height.Value : 0;
                if (IsValidThumbnailImage(width, height))
                {
                    minCandidate = height < width ? width : height;
                    // Example with defaults 768 and 1050: 960x720 qualifies through its 960 side,
                    // while a longer side of exactly 1050 does not.
                    if (MinScreenResSize < minCandidate && minCandidate < MaxScreenResSize)
                    {
                        if (-1 == pixelCount || width * height < pixelCount)
                        {
                            pixelCount = width * height;
                            retVal = resource;
                        }
                    }
                }
            }
            return retVal;
        }
        public IFacebookPhotoResource GetHighResResource(FacebookPhoto photo)
        {
            // Looks up the resource stored under the "src_big" key of the photo.
            return photo["src_big"];
        }
        bool IsValidThumbnailImage(int width, int height)
        {
            // Both dimensions must be strictly greater than ThumbnailMinPixels, so 120x200 fails
            // at the default of 120.
            return ThumbnailMinPixels < height && ThumbnailMinPixels < width;
        }
        #endregion

    }
}
