using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Net;
using System.Reflection;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.GalleryWrapper;

namespace Velneto.RetailPlatform.Device.IPR
{
    //Album detail struct
    public class GalleryAlbumInfo
    {
        public IGalleryAlbum _album;
        public GalleryPhotoDetail[] _photos;
    }

    //Encapsulation of the AFL device for the IPRServer
    [Serializable]
    public class IPRAFLDevice : IPRDeviceBase
    {
        //Default to 1 album search thread unless AlbumSearchThreads is specified in the config.
        private const int _DEFAULT_ALBUM_SEARCH_THREADS = 1;

        private const int _DEFAULT_FILE_SIZE = 160000;

        //Service variables
        private GalleryService _galleryService = new GalleryService();
        private IGalleryAccount _authToken;
        private GalleryAlbumInfo[] _arrPhotoset = null;
        private List<IGalleryAlbum> _existingAlbums;
        private Dictionary<string, Dictionary<GalleryPhotoResolution, List<IGalleryPhoto>>> _existingPhotos;
        private Exception _authenticationException;
        private GalleryAuthenticationStatus _galleryAuthenticationStatus = GalleryAuthenticationStatus.UnknownFailure;

        /// <summary>
        /// Constructor, initializes base variables.
        /// </summary>
        public IPRAFLDevice()
        {
            //Support both regular album and get all photos
            _supportedSearchFocuses = (SearchCriteria.SearchFocusEnum.GetAllPhotos | SearchCriteria.SearchFocusEnum.GetAlbumMembers);
        }

        /// <summary>
        /// Does this driver need account information from the client?  IPR Client looks at this property to determine if it
        /// should reset any stored account info and show update account information UI, etc. for this device (the default for this
        /// property is false).  If this property returns true, IPR Client assumes that the driver will also require the client's
        /// privacy policy to be shown, so the driver should implement the IIPRCaptureDeviceRequiresPrivacy interface as well.
        /// </summary>
        public override bool ClientSetsAccountInfo
        {
            get
            {
                return (true);
            }
        }

        /// <summary>
        /// Alternate way of logging in (Non-guest mode)
        /// </summary>
        public override void Authenticate()
        {
            if (CurrentUserName != null && Password != null)
            {
                _authToken = null;
                _galleryAuthenticationStatus = GalleryAuthenticationStatus.UnknownFailure;
                _authenticationException = null;

                try
                {
                    _authToken = _galleryService.GetExistingAccount(CurrentUserName, Password, out _galleryAuthenticationStatus);
                }
                catch (WebException webEx)
                {
                    _authToken = null;
                    CurrentUserName = null;
                    Password = null;
                    _eventLogger.LogErr("{0} - {1} web exception.{2}{3}", MethodBase.GetCurrentMethod().Name, webEx.Status, Environment.NewLine, webEx);

                    switch (webEx.Status)
                    {
                        case WebExceptionStatus.TrustFailure:
                            _authenticationException = webEx;
                            break;
                    }

                    throw;
                }

                if (!IsAuthenticated)
                {
                    // To avoid a possible infinite loop in the IPRClient, zero the account out when we don't authenticate properly.
                    CurrentUserName = null;
                    Password = null;
                }
            }
        }

        /// <summary>
        /// Gets whether the device successfully authenticated.
        /// </summary>
        public override bool IsAuthenticated
        {
            get
            {
                return (_authToken != null);
            }
        }

        /// <summary>
        /// Gets the current device authentication status.
        /// </summary>
        public override AuthenticationStatus CurrentAuthenticationStatus
        {
            get
            {
                AuthenticationStatus currentStatus = AuthenticationStatus.NotSet;

                if (_authenticationException != null)
                {
                    return AuthenticationStatus.TrustFailure;
                }

                switch (_galleryAuthenticationStatus)
                {
                    case GalleryAuthenticationStatus.AccountRestricted:
                        currentStatus = AuthenticationStatus.AccountRestricted;
                        break;
                    case GalleryAuthenticationStatus.AccountInUse:
                        currentStatus = AuthenticationStatus.AccountAlreadyInUse;
                        break;
                    case GalleryAuthenticationStatus.Success:
                        currentStatus = AuthenticationStatus.Success;
                        break;
                    case GalleryAuthenticationStatus.InvalidUsernamePassword:
                        currentStatus = AuthenticationStatus.InvalidPassword;
                        break;
                    case GalleryAuthenticationStatus.UnknownFailure:
                    default:
                        currentStatus = AuthenticationStatus.GenericFailure;
                        break;
                }

                return currentStatus;
            }
        }

        /// <summary>
        /// Gets the list of what the usable group algorithms for this device are ("GroupByItemType", "GroupByDateTime", "GroupAsAlphaStrings", "GroupByAlbum").
        /// </summary>
        public override ArrayList UsableGroupAlgs
        {
            get
            {
                if (_usableGroupAlgs == null)
                {
                    _usableGroupAlgs = new ArrayList();
                    _usableGroupAlgs.Add(GetGroupAlg("GroupByAlbum"));
                }
                return (_usableGroupAlgs);
            }
        }

        /// <summary>
        /// Using the albumIndex translates it into information about the corresponding IPR album and returns that.
        /// </summary>
        /// <param name="albumIndex">Index to the album</param>
        /// <returns>The IPR album information.</returns>
        public override IIPRAlbumInfo GetAlbumInfo(int albumIndex)
        {
            //_arrPhotoset will be allocated space for all available Gallery recipients.
            if (_arrPhotoset == null)
            {
                throw (new Exception("GetAlbumInfo called when _arrPhotoset is null..did you forget to call Search first?"));
            }
            else if ((albumIndex < 0) || (albumIndex >= _arrPhotoset.Length))
            {
                throw (new IndexOutOfRangeException(
                        string.Format("GetAlbumInfo received an index of {0} when _arrPhotoSet's length was {1}",
                                        albumIndex,
                                        _arrPhotoset.Length)));
            }

            return (new AlbumInfo(_arrPhotoset[albumIndex]._album.CollectionID,
                                    _arrPhotoset[albumIndex]._album.AlbumTitle,
                                    albumIndex));
        }

        /// <summary>
        /// Get the image dimensions and filesize of a photo before downloading it.
        /// This will speed up the performance of the IPR client when selecting the photos.
        /// </summary>
        /// <param name="imageInfo">The image's information.</param>
        /// <param name="resIndexToGet">The ResolutionInfo index of the ArrRes array to get.</param>
        public override void GetSize(IIPRImageInfo imageInfo, int resIndexToGet)
        {
            lock (lockThis)
            {
                GalleryPhotoDetail detail = GetPhotoDetail(imageInfo.IPRid, "GetSize");
                if (detail == null)
                {
                    return;
                }

                try
                {
                    //Is the resolution known? If so, ignore the call.
                    if (imageInfo.ArrRes[resIndexToGet].Width != 0)
                    {
                        return;
                    }

                    //Get thumbnail information
                    if (resIndexToGet == ResolutionInfo.THUMB_RES_INDEX)
                    {
                        imageInfo.ArrRes[ResolutionInfo.THUMB_RES_INDEX].Width = detail._entry.photoWidth(GalleryPhotoResolution.thumbnail);
                        imageInfo.ArrRes[ResolutionInfo.THUMB_RES_INDEX].Height = detail._entry.photoHeight(GalleryPhotoResolution.thumbnail);
                    }
                    //Get high-res information
                    else if (resIndexToGet == ResolutionInfo.HIGH_RES_INDEX)
                    {
                        imageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].Width = detail._entry.photoWidth(GalleryPhotoResolution.original);
                        imageInfo.ArrRes[ResolutionInfo.HIGH_RES_INDEX].Height = detail._entry.photoHeight(GalleryPhotoResolution.original);
                    }
                    //Get screen-res information
                    else if (resIndexToGet == ResolutionInfo.SCREEN_RES_INDEX)
                    {
                        imageInfo.ArrRes[ResolutionInfo.SCREEN_RES_INDEX].Width = detail._entry.photoWidth(GalleryPhotoResolution.original);
                        imageInfo.ArrRes[ResolutionInfo.SCREEN_RES_INDEX].Height = detail._entry.photoHeight(GalleryPhotoResolution.original);
                    }
                }
                catch (Exception e)
                {
                    _eventLogger.LogErr("{0} caught an exception : {1}", MethodBase.GetCurrentMethod().Name, e.ToString());
                }
            }
        }

        /// <summary>
        /// Get a fully downloaded image from Xmedius.
        /// </summary>
        /// <param name="resSize">The desired size of the image to get</param>
        /// <param name="imageInfo">The image information.</param>
        /// <param name="suggestedHighResFolder">desired suggested destination folder for high resolution images.</param>
        /// <param name="fileName">Returns the filename of the image.</param>
        public override void GetImage(ImageSize resSize, IIPRImageInfo imageInfo, string suggestedHighResFolder, out string fileName)
        {
            //Call the subroutine to obtain the image resolution
            GetSize(imageInfo, ResolutionInfo.ConvertImageSizeToIndex(resSize));

            //Now call DownloadImageBegin
            base.GetImage(resSize, imageInfo, suggestedHighResFolder, out fileName);
        }

        /// <summary>
        /// Determine the proper file name for the image that's about to be asynchronously downloaded.
        /// </summary>
        /// <param name="resSize"></param>
        /// <param name="imageInfo"></param>
        /// <param name="suggestedHighResFolder"></param>
        /// <returns></returns>
        public override string GetDownloadFileName(ImageSize resSize, IIPRImageInfo imageInfo, string suggestedHighResFolder)
        {
            GalleryPhotoDetail detail = GetPhotoDetail(imageInfo.IPRid, "GetImage");
            if (detail == null)
            {
                _eventLogger.LogWarn("GetDownloadFileName - exit. {0} null.", "Photo detail");
                return null;  
            }

            string fileName;
            string downloadFolder = ImgScratchDir;
            string thumb = null;

            //Is the request for a thumbnail?
            if (resSize == ImageSize.TN)
            {
                thumb = "_Thumbnail";
            }
            //No, then it's a high-res or screen-res
            else
            {
                if (!string.IsNullOrEmpty(suggestedHighResFolder))
                {
                    downloadFolder = suggestedHighResFolder;
                    
                    try
                    {
                        if (!Directory.Exists(downloadFolder))
                            Directory.CreateDirectory(downloadFolder);
                    }
                    catch (Exception e)
                    {
                        _eventLogger.LogErr("GetDownloadFileName - call to {0} for folder \"{1}\" caught an exception : {2}", "CreateDirectory", downloadFolder, e.ToString());
                        downloadFolder = ImgScratchDir;
                    }
                    
                }
            }

            try
            {
                fileName = string.Concat(downloadFolder,
                                            downloadFolder.EndsWith(new string(Path.DirectorySeparatorChar, 1)) ? "" : new string(Path.DirectorySeparatorChar, 1),
                                            _authToken.SessionID,
                                            detail._entry.photoId,
                                            thumb,
                                            ".jpg"
                                        );
            }
            catch (Exception e)
            {
                fileName = null;
                _eventLogger.LogErr("GetDownloadFileName - failed creating file name for folder'{0}'.{1}{2}", downloadFolder, Environment.NewLine, e);
            }

            return fileName;
        }

        /// <summary>
        /// Meets the asynchronous download request by pumping a background thread to asynchronously call the specified insertion url.
        /// </summary>
        /// <param name="resSize">The resolution size.</param>
        /// <param name="imageInfo">An object to hold the meta data of the image.</param>
        /// <param name="fileName">The result image filename.</param>
        public override void DownloadImage(ImageSize resSize, IIPRImageInfo imageInfo, string fileName)
        {
            GalleryPhotoDetail detail = GetPhotoDetail(imageInfo.IPRid, "GetImage");

            string insertionUrl = detail._entry.photoURL(GalleryPhotoResolution.original);

            //Is the request for a thumbnail?
            if (resSize == ImageSize.TN)
            {
                insertionUrl = detail._entry.photoURL(GalleryPhotoResolution.thumbnail);
            }

            //Start the download
            _eventLogger.LogInfo("DownloadImage - image download started.{0}source: {1}{0}destination: {2}", Environment.NewLine, insertionUrl, fileName);
            base.DownloadAFile(insertionUrl, fileName);
        }

        /// <summary>
        /// Returns additional image metadata, based on a supplied metadata key
        /// </summary>
        /// <param name="imageInfo">Parameter passed in from IPRClient that contains the IPRid (image name) and other properties</param>
        /// <param name="keyName">The metadata to return, the list of valid supported keys is located in ImageMetaDataKeys without the "k" at the beginning; for example, "FocalPlaneResolutionUnit.ExifIFD.Unit" is the Velneto name for this key.</param>
        /// <returns>For the given metadata element, this function returns the value or null on error. Note: Before returning the value, it should be placed in unicode using String.UnicodeEncoding(0, true, ReturnValue).</returns>
        public override string GetImageMetaData(IIPRImageInfo imageInfo, string keyName)
        {
            GalleryPhotoDetail detail = GetPhotoDetail(imageInfo.IPRid, "GetImageMetaData");
            if (detail == null)
            {
                return null;  
            }

            switch (keyName)
            {
                case "SceneContent.ImageCaptureDateTime.ImageCaptureDateTime":
                    DateTime date = detail._entry.photoCaptureDate;

                    return date.ToString("yyyy:MM:dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// The date and time that corresponds to the given IIPRSourceInfo.
        /// </summary>
        /// <param name="sourceInfo">IIPRSourceInfo to learn the date and time from.</param>
        /// <returns>Date and time.</returns>
        public override DateTime GetItemDateTime(IIPRSourceInfo sourceInfo)
        {
            DateTime defautDateTime = DateTime.Now;

            try
            {
                switch (sourceInfo.ItemType)
                {
                    case IPRItemType.Media:
                        {
                            return (defautDateTime);
                        }
                    case IPRItemType.Still:
                        {
                            GalleryPhotoDetail detail = GetPhotoDetail(sourceInfo.IPRid, "GetItemDateTime");
                            if (detail == null)
                            {
                                return defautDateTime;
                            }
                            return (detail._entry.photoCaptureDate);
                        }
                    default:
                        _eventLogger.LogErr("GetItemDateTime was given an IIPRSourceInfo with an unsupported item type of " +
                            sourceInfo.ItemType.ToString() + " so we'll just go with the current date and time.");
                        return (defautDateTime);
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("GetItemDateTime caught an exception : {0}", e.ToString());
            }

            return (defautDateTime);
        }

        /// <summary>
        /// This is the method used to get the lists of existing sources.
        /// </summary>
        /// <param name="itemType">The item type of the object to get.</param>
        /// <returns>List of available sources.</returns>
        public override ArrayList GetSources(IPRItemType itemType)
        {
            // GetAll is not supported.
            return (new ArrayList());
        }

        /// <summary>
        /// This is the method used to get the image sources inside a given album.
        /// </summary>
        /// <param name="albumIndex">The index of the album we want to get the sources from.</param>
        /// <returns>List of available sources.</returns>
        public override ArrayList GetSourcesInAlbum(int albumIndex)
        {
            if (_arrPhotoset == null)
            {
                throw (new Exception("GetAlbumSources called when _arrPhotoset is null..did you forget to call Search first?"));
            }
            else if ((albumIndex < 0) || (albumIndex >= _arrPhotoset.Length))
            {
                throw (new IndexOutOfRangeException(
                        string.Format("GetAlbumSources received an index of {0} when _arrPhotoSet's length was {1}",
                                        albumIndex,
                                        _arrPhotoset.Length)));
            }

            //Generate source list. A source list object holds all search information (source type, list of sources of that page
            ArrayList lstSources = new ArrayList(_arrPhotoset[albumIndex]._photos.Length);

            //Go through all sources available
            for (int i = 0; i < _arrPhotoset[albumIndex]._photos.Length; i++)
            {
                GalleryPhotoDetail detail = _arrPhotoset[albumIndex]._photos[i];
                if (detail == null)
                {
                    lstSources.Add(null);
                }
                else
                {
                    lstSources.Add(detail._source);
                }
            }

            return (lstSources);
        }

        /// <summary>
        /// The final clean up before shutting down the current device session with xMedius.
        /// </summary>
        public override void ResetDevice()
        {
            _existingAlbums = null;
            _existingPhotos = null;
            base.ResetDevice();

            /*
             No sense waiting for xMedius to login on behalf of our user to have a placebo token to logout
             */
            if (_authToken != null)
            {
                try
                {
                    GalleryResponse logoutResponse = _galleryService.Logout(_authToken.SessionID);
                    _eventLogger.LogInfo("ResetDevice - logout ended with result: '{0}'.", logoutResponse.Status);
                }
                catch (Exception e)
                {
                    _eventLogger.LogErr("ResetDevice - exception logging out of the current session.{0}{1}", Environment.NewLine, e);
                }
                finally
                {
                    _authToken = null;
                }
            }
        }

        /// <summary>
        /// What is the root in the configuration file to obtain private device parameters?
        /// </summary>
        /// <returns></returns>
        protected override string GetConfigRoot()
        {
            return "IPR-GALLERYCaptureDevicePrivate";
        }

        /// <summary>
        /// Does a search for all Gallery albums and create the album structure
        /// </summary>
        protected override void SearchForAlbums()
        {
            try
            {
                /*
                 Verify that the IPR client is actually requesting that we check for sources.
                 */
                if ((_searchCriteria.SearchFocus & SearchCriteria.SearchFocusEnum.GetAlbumMembers) != SearchCriteria.SearchFocusEnum.GetAlbumMembers)
                {
                    return;
                }

                /*
                 Determine the amount of album photos and unalbumed photos. The UI is notified of this value.
                 */
                int albumPhotoCount,
                    unalbumedPhotoCount;
                CheckForSourcesProgressTotals(out albumPhotoCount, out unalbumedPhotoCount);
                int totalPhotoCount = (albumPhotoCount + unalbumedPhotoCount);

                /*
                 Time to create memory structures.
                 */
                _arrPhotoset = new GalleryAlbumInfo[this.ExistingAlbums.Count];

                /*
                 Working primarily as a helper class, AlbumSearchSynchronizer creates a lock-safe means in which threads can determine
                 the next album to process.
                 */
                AlbumSearchSynchronizer searchSynchronizer = new AlbumSearchSynchronizer();
                searchSynchronizer.Albums = ExistingAlbums;
                searchSynchronizer.ArrAlbumInfo = _arrPhotoset;
                searchSynchronizer.TotalPhotoCount = totalPhotoCount;
                searchSynchronizer.DownloadThreadCount = AlbumSearchThreads;

                /*
                 Spawn the extra threads, up to AlbumSearchThreads - 1.  The user's device session thread running this method
                 will serve as yet another thread.
                 */
                _eventLogger.LogDebug("SearchForAlbums - main thread id:{0}.", Thread.CurrentThread.ManagedThreadId);

                for (int i = 0; i < (AlbumSearchThreads - 1); i++)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(DoSearchForAlbums), searchSynchronizer);
                }

                /*
                 Serve as a worker thread and search for albumed photos.
                 */
                DoSearchForAlbums(searchSynchronizer);

                /*
                 Wait until all album search download threads are finished.
                 */
                searchSynchronizer.WaitAllDownloadThreadsExited.WaitOne();
                _eventLogger.LogDebug("SearchForAlbums - all search threads are finished, main thread {0} is exiting.", Thread.CurrentThread.ManagedThreadId);
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("{0} - caught an exception : {1}", MethodBase.GetCurrentMethod().Name, e);
                throw e;
            }
            finally
            {
                /*
                 If an exception occurs, set _arrPhotoset to an empty array so that IPRClient doesn't
                 break out with an exception if it tries and get this information.
                 */
                if (_arrPhotoset == null)
                {
                    _arrPhotoset = new GalleryAlbumInfo[0];
                }
            }
        }

        /// <summary>
        /// This method has no power over a device like Gallery since it doesn't have a method to get singular source information.
        /// </summary>
        protected override void SearchForImages()
        {}

        /// <summary>
        /// Clears the current album & source lists.
        /// </summary>
        /// <param name="bCheckingMediaForSources"></param>
        /// <returns>True if successful, False if unsuccessful</returns>
        protected override bool ClearPreviousInput(bool bCheckingMediaForSources)
        {
            base.ClearPreviousInput(bCheckingMediaForSources);

            _arrPhotoset = null;
            _existingAlbums = null;
            _existingPhotos = null;

            return (true);
        }

        /// <summary>
        /// Retrieves the albums in the Gallery account.
        /// </summary>
        private List<IGalleryAlbum> ExistingAlbums
        {
            get
            {
                if (_existingAlbums == null)
                {
                    IGalleryAlbum[] albums = null;

                    try
                    {
                        albums = _authToken.GetExistingAlbums();
                    }
                    catch (Exception e)
                    {
                        albums = null;
                        _eventLogger.LogErr("{0} - exception getting existing albums from Gallery.{1}{2}", MethodBase.GetCurrentMethod().Name, Environment.NewLine, e);
                    }

                    if (albums != null)
                    {
                        _existingAlbums = new List<IGalleryAlbum>(albums);
                    }
                    else
                    {
                        _existingAlbums = new List<IGalleryAlbum>();
                    }
                }

                return _existingAlbums;
            }
        }

        /// <summary>
        /// Retrieves the AlbumSearchThreads setting, if it does not exist, then it returns _DEFAULT_ALBUM_SEARCH_THREADS.
        /// </summary>
        private int AlbumSearchThreads
        {
            get
            {
                if (Cfg.ValueExists(PrivateConfigurationKey, "AlbumSearchThreads"))
                {
                    return Cfg.GetInt(PrivateConfigurationKey, "AlbumSearchThreads");
                }
                
                return _DEFAULT_ALBUM_SEARCH_THREADS;
            }
        }

        /// <summary>
        /// Retrieves the Photos within the given Album for a specific GalleryPhotoResolution.
        /// </summary>
        /// <param name="albumCollectionId">ID of the album. Obtained from ExistingAlbums or <see cref="IGalleryAlbum.CollectionID" />.</param>
        /// <param name="resolution">The resolution to download.</param>
        /// <returns></returns>
        private List<IGalleryPhoto> GetExistingPhotos(string albumCollectionId, GalleryPhotoResolution resolution)
        {
            if (_existingPhotos == null)
            {
                _existingPhotos = new Dictionary<string, Dictionary<GalleryPhotoResolution,List<IGalleryPhoto>>>();
            }

            if (!_existingPhotos.ContainsKey(albumCollectionId) || !_existingPhotos[albumCollectionId].ContainsKey(resolution))
            {
                IGalleryPhoto[] photos = null;

                try
                {
                    photos = _authToken.GetExistingPhotos(albumCollectionId, resolution);
                }
                catch (Exception e)
                {
                    photos = null;
                    _eventLogger.LogErr("GetExistingPhotos - exception getting the existing photos.{0}{1}", Environment.NewLine, e);
                }

                if (!_existingPhotos.ContainsKey(albumCollectionId))
                {
                    _existingPhotos.Add(albumCollectionId, null);
                }

                if (_existingPhotos[albumCollectionId] == null)
                {
                    _existingPhotos[albumCollectionId] = new Dictionary<GalleryPhotoResolution, List<IGalleryPhoto>>();
                }

                if (photos != null)
                {
                    _existingPhotos[albumCollectionId][resolution] = new List<IGalleryPhoto>(photos);
                }
                else
                {
                    _existingPhotos[albumCollectionId][resolution] = new List<IGalleryPhoto>();
                }
            }

            return _existingPhotos[albumCollectionId][resolution];
        }

        /// <summary>
        /// This method then notifies the UI about the amount of photos to obtain from Gallery, how many are within albums and how many are unalbumed.
        /// </summary>
        private void CheckForSourcesProgressTotals(out int albumPhotoCount, out int unalbumedPhotoCount)
        {
            albumPhotoCount = 0;

            /*
             Determine the amount of photos within albums.
             */
            if ((_searchCriteria.SearchFocus & SearchCriteria.SearchFocusEnum.GetAlbumMembers) == SearchCriteria.SearchFocusEnum.GetAlbumMembers)
            {
                albumPhotoCount = 0;

                foreach (IGalleryAlbum album in ExistingAlbums)
                {
                    try
                    {
                        albumPhotoCount += album.AlbumSize;
                    }
                    catch (Exception e)
                    {
                        _eventLogger.LogErr("CheckForSourcesProgressTotals - exception getting the photo count.{0}{1}", Environment.NewLine, e);
                    }
                }

                _eventLogger.LogInfo("CheckForSourcesProgressTotals - there are {0} album photos in this account.", albumPhotoCount);
            }

            /*
             Nobody cares about this value per the requirements.
             */
            unalbumedPhotoCount = 0;
        }

        /// <summary>
        /// Obtain the GalleryPhotoDetail for a specific photo. If the detail is not in the _mapIPRidPhoto,
        /// then a new GalleryPhotoDetail will be created and stored within _mapIPRidPhoto.
        /// </summary>
        /// <param name="photo"></param>
        /// <returns></returns>
        private GalleryPhotoDetail GetPhotoDetail(IGalleryPhoto photo)
        {
            GalleryPhotoDetail detail = (GalleryPhotoDetail)_mapIPRidPhoto[photo.photoId];
            if (detail == null)
            {
                detail = new GalleryPhotoDetail(photo);
                _mapIPRidPhoto[photo.photoId] = detail;
            }

            return detail;
        }

        /// <summary>
        /// Obtain the GalleryPhotoDetail for a photo.
        /// </summary>
        /// <param name="photoId"></param>
        /// <param name="caller"></param>
        /// <returns></returns>
        private GalleryPhotoDetail GetPhotoDetail(string photoId, string caller)
        {
            if (photoId == null || photoId.Length == 0)
            {
                throw new ArgumentNullException("photoId", "GetPhotoDetail was called by " + caller + " with an empty photoId");
            }
            GalleryPhotoDetail detail = (GalleryPhotoDetail)_mapIPRidPhoto[photoId];
            if (detail == null)
            {
                _eventLogger.LogErr("GetPhotoDetail could not find _mapIPRidPhoto for id \"{0}\" when called by {1}", photoId, caller);
                return null;
            }
            return detail;
        }

        /// <summary>
        /// Used to store a GalleryPhotoDetail struct as an image source.
        /// </summary>
        /// <param name="detail"></param>
        /// <param name="itemType"></param>
        private void CreateSource(GalleryPhotoDetail detail, IPRItemType itemType)
        {
            ResolutionInfo[] downloadedResInfo = new ResolutionInfo[3];

            downloadedResInfo[ResolutionInfo.THUMB_RES_INDEX]  = new ResolutionInfo("Thumb", 0, 0);
            downloadedResInfo[ResolutionInfo.SCREEN_RES_INDEX] = new ResolutionInfo("High", 0, 0);
            downloadedResInfo[ResolutionInfo.HIGH_RES_INDEX]   = new ResolutionInfo("High", 0, 0);

            IIPRImageInfo imageInfo = new ImageInfo(detail._entry.photoId,
                                                          itemType,
                                                          detail._entry.photoCaption,
                                                          null,
                                                          null,
                                                          downloadedResInfo);
            imageInfo.FileSizeBytes = _DEFAULT_FILE_SIZE;
            
            //Store source.
            detail._source = new IPRImageSource(this, imageInfo);
            _groupContext.AddIPRSource(detail._source, IPRItemType.Still);

        }

        /// <summary>
        /// Thread method used to search for Gallery albums.
        /// </summary>
        /// <param name="objSearchSynchronizer"></param>
        private void DoSearchForAlbums(object objSearchSynchronizer)
        {
            AlbumSearchSynchronizer searchSynchronizer = (AlbumSearchSynchronizer)objSearchSynchronizer;
            int albumInfoIndex;
            GalleryAlbumInfo detailAlbum;
            List<IGalleryPhoto> photosInAlbum;
            GalleryPhotoDetail detail;

            /*
             Keep downloading until no more albums to process.
             */
            while (true)
            {
                /*
                 AlbumSearchSynchronizer ensures that two threads don't access the same album.
                 */
                detailAlbum = searchSynchronizer.GetNextAlbumInfo(out albumInfoIndex);
                _eventLogger.LogDebug("DoSearchForAlbums - getting images for album index {0}.", albumInfoIndex);

                /*
                 No more albums means that this thread may exit.
                 */
                if (detailAlbum == null)
                {
                    _eventLogger.LogDebug("DoSearchForAlbums - no more albums, thread {0} exiting.", Thread.CurrentThread.ManagedThreadId);
                    break;
                }

                /*
                 Obtain all of the photos in the Gallery album. Initialize photo detail struct within detailAlbum.
                 */
                lock (searchSynchronizer)
                {
                    photosInAlbum = GetExistingPhotos(searchSynchronizer.Albums[albumInfoIndex].CollectionID, GalleryPhotoResolution.thumbnail);
                }
                detailAlbum._photos = new GalleryPhotoDetail[photosInAlbum.Count];

                for (int j = 0; j < photosInAlbum.Count; j++)
                {
                    lock (searchSynchronizer)
                    {
                        detail = GetPhotoDetail(photosInAlbum[j]);

                        if (detail._source == null)
                        {
                            CreateSource(detail, IPRItemType.Still);
                        }
                    }
                    detailAlbum._photos[j] = detail;

                    /*
                     Notify the UI about an increment in the album photo download.
                     */
                    searchSynchronizer.IncrementDownloadCount();

                    float percent = ((float)searchSynchronizer.DownloadedPhotoCount / (float)searchSynchronizer.TotalPhotoCount);
                    percent = percent * 100;

                    SendCheckForSourcesProgressEvent((int)percent, 0);
                }

                /*
                 All of the photo detail has been obtained, so store into _mapIPRidAlbum
                 to be utilized by IPRClient.
                 */
                lock (searchSynchronizer)
                {
                    _mapIPRidAlbum[searchSynchronizer.Albums[albumInfoIndex].CollectionID] = detailAlbum;
                }
                _eventLogger.LogDebug("DoSearchForAlbums - finished getting images for album index {0}.", albumInfoIndex);
            }

            searchSynchronizer.DownloadThreadExiting();
        }

        /// <summary>
        /// Synchronization methods for albumed photo downloading.
        /// </summary>
        private class AlbumSearchSynchronizer
        {
            private static object _lockSync = new object();
            private int _currentAlbumIndex;
            private AutoResetEvent _waitAllDownloadThreadsExited = new AutoResetEvent(false);

            public List<IGalleryAlbum> Albums;
            public GalleryAlbumInfo[] ArrAlbumInfo;
            public int DownloadedPhotoCount { get; private set; }
            public int TotalPhotoCount { get; set; }
            public int DownloadThreadCount { private get; set; }
            public AutoResetEvent WaitAllDownloadThreadsExited
            {
                get
                {
                    return _waitAllDownloadThreadsExited;
                }
            }

            /// <summary>
            /// Thread safe method to attain the next album to process.
            /// </summary>
            /// <param name="albumInfoIndex"></param>
            /// <returns></returns>
            public GalleryAlbumInfo GetNextAlbumInfo(out int albumInfoIndex)
            {
                albumInfoIndex = -1;

                GalleryAlbumInfo detailAlbum = null;

                /*
                 Acquire the next album.
                 */
                lock (_lockSync)
                {
                    if (_currentAlbumIndex < Albums.Count)
                    {
                        albumInfoIndex = _currentAlbumIndex;
                        detailAlbum = new GalleryAlbumInfo();
                        detailAlbum._album = Albums[albumInfoIndex];

                        if (ArrAlbumInfo != null)
                        {
                            ArrAlbumInfo[albumInfoIndex] = detailAlbum;
                        }

                        _currentAlbumIndex++;
                    }
                }

                return detailAlbum;
            }

            /// <summary>
            /// Thread safe means of incrementing the amount of added album photos.
            /// </summary>
            public void IncrementDownloadCount()
            {
                lock (_lockSync)
                {
                    this.DownloadedPhotoCount++;
                }
            }

            /// <summary>
            /// Notifies the AlbumSearchSynchronizer when a thread is about to exit.
            /// When all threads exit, WaitAllDownloadThreadsExited is set.
            /// </summary>
            public void DownloadThreadExiting()
            {
                lock (_waitAllDownloadThreadsExited)
                {
                    this.DownloadThreadCount--;
                    if (this.DownloadThreadCount < 1)
                    {
                        _waitAllDownloadThreadsExited.Set();
                    }
                }
            }

        }
    }
}
