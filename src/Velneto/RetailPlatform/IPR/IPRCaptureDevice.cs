using System;
using System.Threading;
using System.Text;
using System.IO;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.InternetConnector;
using Velneto.RetailPlatform.IPRConnector;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.RetailPlatform.IPR
{
    [Serializable]
    public class IPRCaptureDevice : IPRDeviceBase, IIprSocialNetwork
    {
        #region "Class variables"
        private Config _myConfig;
        private Config _myConfigConnector;
        private int _lastCheckForSourcesProgress;
        private bool _isSendCheckForSourcesProgressNeeded;
        private IWebProxy _proxy;
        protected AuthenticationStatus _currentAuthenticationStatus;
        [NonSerialized]
        protected IInternetConnector _connector;
        private string _defaultFilenamePrefix;
        private int _numberOfDigitsInDefaultFilename;
        private bool _allowFilenameSubstitution;
        private bool? _hasAccurateHiResDimensions;
        private int m_maxNoOfItemsInSearch = 0; // a page's size: the connector answers it through AddPhotosToAlbum
        #endregion
        #region "Private properties"
        private string RBMName
        {
            get
            {
                return Cfg.GetString("DeviceManagerValues\\RBM Name", DeviceName);               //we use these values to set the name used by RBM notifications
            }
        }

        private void RaiseDownloadImageFailedRBMAlert()
        {
            lock (_lock)
            {
                if (RBMHelper.Enabled && _failedURLs.Count() > 0)
                {
                    List<string> attributeList = new List<string>();
                    List<string> valueList = new List<string>();

                    attributeList.Add("display_text");
                    valueList.Add("Download Image Error");
                    attributeList.Add("message_text");
                    valueList.Add("DownloadImage - failed to download one or more images.");
                    attributeList.Add("source");
                    valueList.Add(string.Join(",", _failedURLs));
                    RBMHelper.WriteComponentAlertMsgFile(RBMName, "IMAGE_DOWNLOAD_FAILURE", attributeList, valueList);
                }

                _failedURLs.Clear();
                _failedURLs.TrimExcess();
            }
        }

        private int TotalPhotosInAlbums
        {
            get
            {
                if (Albums == null || Albums.Count < 1)
                {
                    return 0;
                }
                else
                {
                    int total = 0;
                    foreach (IPhotoAlbum album in Albums)
                    {
                        total += album.MediaCount;
                    }
                    return total;
                }
            }
        }

        private int ThumbnailMinPixels
        {
            get
            {
                const string Key = "ThumbnailMinPixels";
                if (MyConfig.ValueExists(string.Empty, Key)) //since old configuration files do not propagate any changes, don't make this change and just read the values that already exist
                {
                    return MyConfig.GetInt32(string.Empty, Key);
                }

                return Cfg.GetInt("FileSourceSettings\\Setup", Key, 120); //use the same default value provided by the file capture device
            }
        }

        private bool PhotosInAlbumsBatchingEnabled
        {
            get
            {
                bool allow = false;
                const string Key = "PhotosInAlbumsBatchingEnabled";
                if (MyConfig.ValueExists(string.Empty, Key))
                {
                    allow = MyConfig.GetBool(string.Empty, Key);
                }
                return allow;
            }
        }

        private int PhotosInAlbumsBatchingMaxPhotos
        {
            get
            {
                int max = 0;
                const string Key = "number_of_entries_to_get";
                if (MyConnectorConfig.ValueExists(string.Empty, Key))
                {
                    max = MyConnectorConfig.GetInt32(string.Empty, Key);
                }
                return max;
            }
        }

        private int PhotosInAlbumsBatchingMaxAlbums
        {
            get
            {
                int max = 0;
                const string Key = "max_albums_per_request";
                if (MyConnectorConfig.ValueExists(string.Empty, Key))
                {
                    max = MyConnectorConfig.GetInt32(string.Empty, Key);
                }
                return max;
            }
        }

        private int MinScreenResSize
        {
            get
            {
                return Cfg.GetInt("Transforms", "MinScreenResSize", 768);
            }
        }

        private int MaxScreenResSize
        {
            get
            {
                return Cfg.GetInt("Transforms", "MaxScreenResSize", 1050);
            }
        }

        private bool ProgressPerPhotoEnabled
        {
            get
            {
                bool allow = false;
                const string Key = "ProgressPerPhotoEnabled";
                if (MyConfig.ValueExists(string.Empty, Key))
                {
                    allow = MyConfig.GetBool(string.Empty, Key);
                }
                return allow;
            }
        }
        #endregion
        #region "Private methods"
        private Config MyConnectorConfig
        {
            get
            {
                if (_myConfigConnector == null)
                {
                    string key;
                    key = Connector.CfgBaseKey;
                    if (key == null)
                    {
                        key = string.Empty;
                    }
                    key = key.TrimEnd(new char[] { '\\' });
                    _myConfigConnector = new Config(key);
                }

                return _myConfigConnector;
            }
        }

        private IWebProxy Proxy
        {
            get
            {
                if (_proxy == null && Cfg.KeyExists(GetConfigRoot() + "\\proxy"))
                {
                    string uri = Cfg.GetString(GetConfigRoot() + "\\proxy", "uri");
                    if (!string.IsNullOrEmpty(uri))
                    {
                        string name = Cfg.GetString(GetConfigRoot() + "\\proxy", "name");
                        string password = Cfg.GetString(GetConfigRoot() + "\\proxy", "password");
                        NetworkCredential credentials = null;
                        if (!string.IsNullOrEmpty(name))
                        {
                            credentials = new NetworkCredential(name, password);
                        }
                        _proxy = new WebProxy(new Uri(uri), true, new string[] { }, credentials);
                    }
                }
                return _proxy;
            }
        }

        private bool IsValidThumbnailImage(int width, int height)
        {
            return (width >= ThumbnailMinPixels && height >= ThumbnailMinPixels);
        }

        public IPRCaptureDevice() : base()
        {
        }

        private string GetFileExtension(Uri sourceUri, string mimeType)
        {
            string ext = null;
            if (string.IsNullOrEmpty(mimeType) || !Cfg.ValueExists(GetConfigRoot() + "\\mimetypes", mimeType))
            {
                string path = sourceUri.PathAndQuery;
                path = path.Substring(0, sourceUri.PathAndQuery.Length - sourceUri.Query.Length);
                path = path.TrimEnd(new char[] { '?' });

                if (!string.IsNullOrEmpty(path))
                {
                    ext = System.IO.Path.GetExtension(path);

                    if (!string.IsNullOrEmpty(ext))
                    {
                        ext = ext.TrimStart(new char[] { '.' });
                    }
                }
            }
            if (string.IsNullOrEmpty(ext))
            {
                ext = Cfg.GetString(GetConfigRoot() + "\\mimetypes", mimeType);
            }
            return ext;
        }

        private IPhoto GetPhoto(string id)
        {
            string albumID;
            return GetPhoto(id, out albumID);
        }

        /// <summary>
        /// This method provides access to the IPhoto objects in the Device.Albums collection
        /// </summary>
        /// <param name="id">The IPR ID of the desired photo</param>
        /// <returns>Returns a reference to the desired IPhoto object. Returns null if the desired photo is not in the Albums collection.</returns>
        private IPhoto GetPhoto(string id, out string albumId)
        {
            albumId = null;
            if (Albums == null)
            {
                _eventLogger.LogWarn("GetPhoto - Albums is null. Null IPhoto will be returned for ID {0}.", id);
                return null;
            }

            var results = (from album in Albums
                           from photo in album
                           where photo.ID.Equals(id)
                           select new { Photo = photo, Album = album });
            IPhoto ret = null;
            if (results != null && results.Count() > 0)
            {
                ret = (IPhoto)results.First().Photo;
                albumId = results.First().Album.ID;
            }
            return ret;
        }

        private string EscapeFileNameString(string fileNamePart)
        {
            if (string.IsNullOrEmpty(fileNamePart)) return string.Empty;

            StringBuilder retVal = new StringBuilder();
            string _fileNamePart = fileNamePart;
            for (int i = 0; i < _fileNamePart.Length; i++)
            {
                char c = _fileNamePart[i];
                if (c == '/')
                {
                    retVal.Append("#x47#");
                }
                else if (c == '\\')
                {
                    retVal.Append("#x92#");
                }
                else if (c == ':')
                {
                    retVal.Append("#x3a#");
                }
                else if (c == '?')
                {
                    retVal.Append("#x3f#");
                }
                else if (c == '&')
                {
                    retVal.Append("#x26#");
                }
                else if (c == '*')
                {
                    retVal.Append("#x2a#");
                }
                else if (c == '"')
                {
                    retVal.Append("#x22#");
                }
                else if (c == '<')
                {
                    retVal.Append("#x3c#");
                }
                else if (c == '>')
                {
                    retVal.Append("#x3e#");
                }
                else if (c == '|')
                {
                    retVal.Append("#x7c#");
                }
                else
                {
                    retVal.Append(c);
                }
            }
            return retVal.ToString();
        }

        /// <summary>
        /// Replaces invalid filename characters with the specified string
        /// </summary>
        /// <param name="fileNamePart">A filame or folder name</param>
        /// <param name="val">The string to replace into the filename</param>
        /// <returns>Returns a filename that has invalid characters removed</returns>
        private string EscapeFileNameWithVal(string fileNamePart, string val)
        {
            if (string.IsNullOrEmpty(fileNamePart)) return string.Empty;

            const string invalidChars = @"/\:?&*""<>|";
            StringBuilder retVal = new StringBuilder();
            string _fileNamePart = fileNamePart;
            for (int i = 0; i < _fileNamePart.Length; i++)
            {
                char c = _fileNamePart[i];
                retVal.Append(invalidChars.Contains(c) ? val : c.ToString());
            }

            return retVal.ToString();
        }

        private string EscapeFileName(string fileNamePart)
        {
            string subVal = ConfigEscapeFileNameWithVal;
            if (subVal != null)//null indicates that the default behavior is intended
            {
                return EscapeFileNameWithVal(fileNamePart, subVal);
            }
            return EscapeFileNameString(fileNamePart);
        }

        /// <summary>
        /// Gets the string that will be used by EscapeFileNameWithVal
        /// </summary>
        public string ConfigEscapeFileNameWithVal
        {
            get
            {
                string val = null;
                const string Key = "EscapeFileNameWithVal";
                if (MyConfig.ValueExists(string.Empty, Key))
                {
                    val = MyConfig.GetString(string.Empty, Key);
                }
                return val;
            }
        }

        private void SendCheckForSourcesProgressEvent(object objProgressData)
        {
            try
            {
                lock (_lockProgress)
                {
                    if (!_isSendCheckForSourcesProgressNeeded)
                    {
                        return;
                    }

                    int[] progress = (int[])objProgressData;
                    int percent = (int)Math.Floor(progress[0] / (float)progress[1] * 100);

                    //verify that we have made progress against last time
                    if (percent <= _lastCheckForSourcesProgress)
                    {
                        return;
                    }
                    _eventLogger.LogDebug("SendCheckForSourcesProgressEvent - {0}%{1}{2} / {3}", percent, Environment.NewLine, progress[0], progress[1]);
                    _lastCheckForSourcesProgress = percent;

                    // now call the base class's version
                    // NOTE: you can also pass other information into the event args as the message string if you wanted it
                    base.SendCheckForSourcesProgressEvent(percent, 100);
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("SendCheckForSourcesProgressEvent - exception.{0}{1}", Environment.NewLine, ex);
            }
        }

        private string ImageSizeToImageRes(ImageSize size)
        {
            string imageRes = string.Empty;
            switch (size)
            {
                case ImageSize.High:
                    imageRes = "High";
                    break;
                case ImageSize.Screen:
                    imageRes = "Screen";
                    break;
                case ImageSize.Thumb:
                    imageRes = "Thumb";
                    break;

                default:
                    // just in case order, the tag is required, screen is suggested, and thumb is not required
                    imageRes = "High";
                    break;
            }

            return imageRes;
        }

        // We want to keep track of whether or not the current run of this device has video enabled.
        // We cache the IPRVersion string so that we need only read the Config value once.
        // isVideoAllowed is set the first time this method is called.  After that, we Get it, rather than
        // calculate it all over again.
        // The value of IPRVersion is read from the XML config file
        // This algorithm depends on the string of the IPR Version being “major.minor.whatever”
        private string IPRVersion;
        private bool isVideoAllowed;
        private const string httpProxyIPRConfigPath = "HttpProxyIPR\\";
        private const string minIPRVideoVersion = "5";
        private bool IsVideoAllowed
        {
            get
            {
                if (IPRVersion == null)
                {
                    IPRVersion = Cfg.GetString(httpProxyIPRConfigPath, "IPRVersion");

                    if (!String.IsNullOrEmpty(IPRVersion))
                    {
                        string[] tokens = IPRVersion.Split('.');

                        if (tokens.Length > 0)
                        {
                            isVideoAllowed = CompareVersionElement(tokens[0], minIPRVideoVersion) >= 0;
                        }
                    }
                    else 
                    {
                        isVideoAllowed = false;
                        IPRVersion = string.Empty;
                    }
                    _eventLogger.LogDebug("IsVideoAllowed = {0}", isVideoAllowed);
                }
                return isVideoAllowed;
            }
        }

        private int CompareVersionElement(string g1, string g2)
        {
            if (g1 == null)
            {
                return (g2 == null ? 0 : -1);
            }

            if (g2 == null)
            {
                return 1;
            }

            if (g1.Length == g2.Length)
            {
                return g1.CompareTo(g2);
            }

            return (g1.Length >= g2.Length) ? 1 : -1;
        }

        #endregion
        #region Protected properties and variables and methods

        protected Config MyConfig
        {
            get
            {
                if (_myConfig == null)
                {
                    string key;
                    key = GetConfigRoot();
                    if (key == null)
                    {
                        key = string.Empty;
                    }
                    key = key.TrimEnd(new char[] { '\\' });
                    _myConfig = new Config(key + "\\" + DeviceName);
                }

                return _myConfig;
            }
        }

        protected virtual IInternetConnector Connector
        {
            get
            {
                if (_connector == null)
                {
                    string connectorTypeKey = MyConfig.GetString(string.Empty, "ConnectorType");
                    if (MyConfig.ValueExists(string.Empty, "ClientConnectorType"))
                    {
                        connectorTypeKey = MyConfig.GetString(string.Empty, "ClientConnectorType");
                    }

                    // create the connector type and set it into IPRCaptureDevice
                    Type connectorType = Type.GetType(connectorTypeKey);
                    List<object> args = new List<object>();

                    foreach (string compile in MyConfig.GetSubKeyNames("ConnectorTypeArgs"))
                    {
                        string argKey = "ConnectorTypeArgs\\" + compile;
                        Type type = Type.GetType(MyConfig.GetString(argKey, "type"));
                        string str = MyConfig.GetString(argKey, "value");
                        if (type == typeof(string))
                        {
                            args.Add(Activator.CreateInstance(type, str.ToCharArray()));
                        }
                        else
                        {
                            throw new NotImplementedException(string.Format("The type {0} is not supported. Please update this code.", type));
                        }
                    }

                    object[] nArgsToMakeConnector = args.Count < 1 ? null : args.ToArray();
                    _eventLogger.LogInfo("get_Connector - creating connector: {0}", connectorTypeKey);
                    _connector = (IInternetConnector)Activator.CreateInstance(connectorType, nArgsToMakeConnector);

                    //If the Connector has a DeviceName (GUID) property, set it.
                    System.Reflection.PropertyInfo pi = connectorType.GetProperty("DeviceName");
                    if (pi != null)
                    {
                        pi.SetValue(_connector, DeviceName, null);
                    }

                    _connector.CfgBaseKey = MyConfig.GetString(string.Empty, "CfgBaseKey");
                    _connector.CfgBaseKeySettings = MyConfig.GetString(string.Empty, "CfgBaseKeySettings");
                    _connector.Proxy = Proxy;
                }

                return _connector;
            }
        }

        protected virtual IIprConnectorPhoto ConnectorPhoto
        {
            get
            {
                return (IIprConnectorPhoto)Connector;
            }
        }

        protected virtual int NumberOfDownloadAttempts
        {
            get
            {
                return Cfg.GetInt(GetConfigRoot(), "number_of_download_attempts");
            }
        }

        protected virtual int DownloadTimeoutMilliseconds
        {
            get
            {
                return Cfg.GetInt(GetConfigRoot(), "download_timeout_milliseconds");
            }
        }

        protected ILoggingHelper Log
        {
            get
            {
                return _eventLogger;
            }
        }

        protected List<IPhotoAlbum> Albums { get; set; } // NOTE: We use a Property instead of a private variable directly to simplify debugging by easily getting a summary output of the whole datastructure.

        protected IGroupContext2 GroupContext
        {
            get { return _groupContext; }
        }

        protected IPhotoResource GetPhotoResource(IPhoto photo, ImageSize requestedSize)
        {
            string resourceNum;
            return GetPhotoResource(photo, requestedSize, out resourceNum);
        }

        /// <summary>
        /// Gets the path to the requested resource for the given IPhoto.
        /// </summary>
        /// <param name="photo">The photo you wish to download from</param>
        /// <param name="requestedSize">The requested size of the image to download</param>
        /// <param name="resourceNum">The indexer for the resource that should be used in Photo.GetResource()</param>
        /// <returns>Returns a reference to an IPhotoResource object containing a URL of the image that was requested.</returns>
        protected IPhotoResource GetPhotoResource(IPhoto photo, ImageSize requestedSize, out string resourceNum)
        {
            resourceNum = "";
            if (photo.ResourceCount == 1)
            {
                resourceNum = "0";
                IPhotoResource res = (IPhotoResource)photo.GetResource(0);
                res.RequestedImageSize = resourceNum;
                return res;
            }

            int lowestArea = -1;
            IPhotoResource ret = null;

            for (int i = 0; i < photo.ResourceCount; i++)
            {
                IPhotoResource res = (IPhotoResource)photo.GetResource(i);
                res.RequestedImageSize = requestedSize.ToString();
                if (res.IsFilteredOut) continue;

                if (ret == null)
                {
                    ret = res;
                    lowestArea = (int)(res.Width * res.Height);
                    resourceNum = "0";
                    continue;
                }

                bool smaller = ((int)(res.Width * res.Height)) < lowestArea;
                switch (requestedSize)
                {
                    case ImageSize.Thumb:
                        if (smaller)
                        {
                            if (IsValidThumbnailImage(res.Width, res.Height))
                            {
                                lowestArea = (int)(res.Width * res.Height);
                                ret = res;
                                resourceNum = i.ToString();
                            }
                        }
                        else if (!IsValidThumbnailImage(ret.Width, ret.Height))
                        {
                            lowestArea = (int)(res.Width * res.Height);
                            ret = res;
                            resourceNum = i.ToString();
                        }
                        continue;
                    case ImageSize.Screen:
                        // only move on to a larger resource while the current choice
                        // is below the minimum screen size.
                        if (!smaller)
                        {
                            if (Math.Max(ret.Height, ret.Width) < MinScreenResSize)
                            {
                                lowestArea = (int)(res.Width * res.Height);
                                ret = res;
                                resourceNum = i.ToString();
                            }
                        }

                        continue;

                    case ImageSize.High:
                    default:
                        // since we want the Highest, we aren't going to even check ones that
                        // are smaller than our highestArea found so far.
                        if (!smaller)
                        {
                            lowestArea = (int)(res.Width * res.Height);
                            ret = res;
                            resourceNum = i.ToString();
                        }

                        continue;
                }
            }
            return ret;
        }

        protected string DumpAlbumList(List<IPhotoAlbum> albumList)
        {
            StringBuilder _Results = new StringBuilder();
            try
            {
                string format = "{0,-15} {1,3} {2}";
                _Results.AppendLine(string.Format(format, "Album ID", "Photos", "Title"));
                foreach (IPhotoAlbum album in albumList)
                {
                    _Results.AppendLine(string.Format(format, album.ID, album.MediaCount, album.Title));
                }
            }
            catch { }
            return _Results.ToString();
        }

        #endregion
        #region "Public properties and methods"

        /// <summary>
        /// Authenticates login information by using IInternetConnector.Login
        /// </summary>
        /// <remarks>
        /// The credentials are retrieved by this method from the IInternetConnector.CurrentUserName/CurrentPassword properties
        /// </remarks>
        public override void Authenticate()
        {
            _currentAuthenticationStatus = AuthenticationStatus.InProcess;

            // if we are saving the login information away for storage between runs then
            // we need to have the user in two places setUser for device and setStateData for connector
            Connector.SetStateData("username", CurrentUserName);
            Connector.SetStateData("password", Password); // password is already in a string format

            IInternetResponseData retData = Connector.Login();
            switch (retData.ResponseError)
            {
                case Velneto.RetailPlatform.InternetConnector.Error.NoError:
                    _currentAuthenticationStatus = AuthenticationStatus.Success;
                    break;
                case Velneto.RetailPlatform.InternetConnector.Error.AuthenticationFailure:
                    _currentAuthenticationStatus = AuthenticationStatus.UserMisMatch;
                    break;
                default:
                    _currentAuthenticationStatus = AuthenticationStatus.Failure;
                    break;
            }
        }

        public override bool ClientSetsAccountInfo
        {
            get
            {
                return Connector.AuthenticationMethod == ConnectorAuthentication.ClientOnly;
            }
        }

        public override AuthenticationStatus CurrentAuthenticationStatus
        {
            get
            {
                return _currentAuthenticationStatus;
            }
        }

        public override void DownloadImage(
            ImageSize resSize,
            IIPRImageInfo imageInfo,
            string fileName)
        {
            IPhoto photo = GetPhoto(imageInfo.IPRid);
            IPhotoResource resource = GetPhotoResource(photo, resSize);
            string downloadResourceURL = new Uri(resource.URL).GetLeftPart(UriPartial.Path);
            _eventLogger.LogInfo("DownloadImage - image download started.{0}source: {1}{0}destination: {2}", Environment.NewLine, downloadResourceURL, fileName);

            string newFileName = null;

            bool downloadSucceeded = resource.DownloadToFile(NumberOfDownloadAttempts, DownloadTimeoutMilliseconds, fileName, Proxy, out newFileName);
            if (!downloadSucceeded)
            {
                _eventLogger.LogWarn("DownloadImage - failed to download image.");
                lock (_lock)
                {
                    if (!_failedURLs.Contains(downloadResourceURL))
                    {
                        _failedURLs.Add(downloadResourceURL);
                    }
                    if (!_failedFiles.Contains(fileName))
                    {
                        _failedFiles.Add(fileName);
                    }
                }

                /* Prior behavior: set the input file name to null.  Could just have easily have returned false 
                 * instead to accomplish the same thing while also better signaling the failure; this would have 
                 * been better on a code organizational carpentry basis.  However, not finding the adjusted file 
                 * name could still have resulted in a null input name anywayso not sure there's much difference 
                 * in the prior behavior.
                 */ 
                fileName = null;
            }
            else if (!String.IsNullOrEmpty(newFileName))
            {
                _eventLogger.LogInfo("DownloadImage - fileName changed!  Original: {0}, Updated: {1}", fileName, newFileName);
                fileName = newFileName;
            }

            if (!HasAccurateHiResDimensions || resource.Width < 1 || resource.Height < 1)
            {
                if (fileName != null)
                {
                    // get the actual resolution
                    BitmapFrame frame = BitmapDecoder.Create(new Uri(fileName), BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.None).Frames[0];
                    if (resource is IPRConnector.PhotoResource)
                    {
                        ((IPRConnector.PhotoResource)resource).Width = Convert.ToInt32(frame.Width);
                        ((IPRConnector.PhotoResource)resource).Height = Convert.ToInt32(frame.Height);
                    }

                    foreach (ResolutionInfo ri in imageInfo.ArrRes)
                    {
                        if (ri.ImageRes.Equals(ImageSizeToImageRes(resSize)))
                        {
                            ri.Height = Convert.ToInt32(frame.Height);
                            ri.Width = Convert.ToInt32(frame.Width);
                        }
                        else if (!HasAccurateHiResDimensions)
                        {
                            if (ri.Height < 1 || ri.Width < 1)
                            {
                                ri.Height = Convert.ToInt32(frame.Height);
                                ri.Width = Convert.ToInt32(frame.Width);
                            }
                            else
                            {
                                double height = Convert.ToDouble(ri.Height);
                                double width = Convert.ToDouble(ri.Width);

                                if (frame.Width / frame.Height != width / height)
                                {
                                    // As long as the larger dimension is accurate, we can calculate the other dimension
                                    if (ri.Width >= ri.Height)
                                    {
                                        ri.Height = Convert.ToInt32((1 / frame.Width) * width * frame.Height);
                                    }
                                    else
                                    {
                                        ri.Width = Convert.ToInt32((1 / frame.Height) * height * frame.Width);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (fileName != null)
            {
                string res = ImageSizeToImageRes(resSize);
                foreach (ResolutionInfo ri in imageInfo.ArrRes)
                {
                    if (ri.ImageRes.Equals(res))
                    {
                        ri.FileName = fileName;
                        break;
                    }
                }
            }
        }


        public override IIPRAlbumInfo GetAlbumInfo(int albumIndex)
        {
            if (Albums == null)
            {
                _eventLogger.LogWarn("GetAlbumInfo - Albums is null. Null album info will be returned.");
                return null;
            }

            if (Albums.Count < 1)
            {
                _eventLogger.LogWarn("GetAlbumInfo - there are no albums. Null album info will be returned.");
                return null;
            }

            if (albumIndex < 0 || albumIndex >= Albums.Count)
            {
                throw new IndexOutOfRangeException(string.Format("albumIndex {0} is outside the range 0 to {1}", albumIndex, Albums.Count - 1));
            }

            return new AlbumInfo(Albums[albumIndex].ID, Albums[albumIndex].Title, albumIndex);
        }


        public override string GetDownloadFileName(ImageSize resSize, IIPRImageInfo imageInfo, string suggestedHighResFolder)
        {
            IIPRImageInfo3 imageInfo3 = imageInfo as IIPRImageInfo3;
            if (imageInfo3 == null)
            {
                _eventLogger.LogWarn("GetDownloadFileName - imageInfo for id {0} does not implement IIPRImageInfo3. Null file name will be returned.", imageInfo.IPRid);
                return null;
            }

            string photoTitle;
            IPhoto photo = GetPhoto(imageInfo.IPRid, out photoTitle);
            if (photo == null)
            {
                _eventLogger.LogWarn("GetDownloadFileName - IPhoto for id {0} is null. Null file name will be returned.", imageInfo.IPRid);
                return null;
            }
            bool buildIdPortion = imageInfo3.CachedDownloadFileNameID == null;
            if (buildIdPortion)
            {
                string subVal = ConfigEscapeFileNameWithVal;
                if (subVal != null)//null indicates that the default behavior is intended
                {
                    imageInfo3.CachedDownloadFileNameID = EscapeFileNameWithVal(photoTitle, subVal) + "_" + EscapeFileNameWithVal(photo.ID, subVal);
                }
                else
                {
                    imageInfo3.CachedDownloadFileNameID = EscapeFileNameString(photoTitle) + "_" + EscapeFileNameString(photo.ID);
                }

                //Sometimes we get Windows error 111/ERROR_BUFFER_OVERFLOW in SourceImage.GetTransferFilePath() after the file has been downloaded.
                //The actual error is likely caused by a destination file name that is too long.  See:
                //  http://www.intelligententerprise.com/features/archives/2009/09/0909sr02/0909sr02i010.html
                //From that page: "Therefore, NTFS supports paths up to 32,767 characters long. To help achieve this 32K length, the NTFS 
                //path is limited to MAX_PATH-1 before normalization and and UNICODE_STRING after normalization."
                //Based on that we feel safe in assuming that we only need to deal with a total dir/filename length less than 256.
                //We allow the FMS to create it's own directory(ies) under its own logic.
                //Based on data collected via a customer issue, we'll use 150 as the limit for the dir and base filename.
                //This will leave room for a 2 digit res (-2), _xxxx(5), _xxxxx(6) and still give an extra 94 characters for directory names.
                if (imageInfo3.CachedDownloadFileNameID.Length > 150)
                {
                    // IPR has name length concerns... use Guid instead; this should be 36 chars...leaving...150-36= 114 char for the scratch dir on which FME sits

                    imageInfo3.CachedDownloadFileNameID = System.Guid.NewGuid().ToString();
                }
            }

            StringBuilder file = new StringBuilder(imageInfo3.CachedDownloadFileNameID + "_");

            string resourceNum;
            IPhotoResource resource = GetPhotoResource(photo, resSize, out resourceNum);
            file.Append(resourceNum);

            string ext = GetFileExtension(new Uri(resource.URL), resource.MimeType);
            file.Append("." + ext);

            string path = ImgScratchDir; //Obsoleted and should not be used. This is initailzed first time get JobData, if both high and low res are passed but thumb is not; getting jobdata is only calling for high res, and ImgScratchDir is assigned false value.
            if (!string.IsNullOrEmpty(suggestedHighResFolder))
            {
                path = suggestedHighResFolder;
            }

            path = System.IO.Path.Combine(path, file.ToString());

            // perform filename substitution, when enabled in config file.
            // this call setup will ensure that the hi-rez image file name will be id_0.xxx, where thumbs and midrez will be hi/thumb/screen.[bizarre dir structure]_0.xxx
            // all files except the hi rez files (with _0 suffix, will be tagged as "unimportant" so that the image viewer will not allow them to be seen/downloaded
            // only dupe first-1st portion of file name occur jhust for a.jpg hosted on different accounts when downloaded to /scratch (open BZ)
            try
            {
                if (_allowFilenameSubstitution && base.DeviceName.Equals("IPR-WIFI"))
                {
                    lock (_nameLock)
                    {
                        // we need to read the config file info only once for a given helper object
                        // subsequent runs will just resume naming with _fileNumber, without re-reading the config file, etc.
                        if (_defaultFilenamePrefix == null)
                        {
                            try
                            {
                                _defaultFilenamePrefix = MyConfig.GetString(string.Empty, "DefaultFilenamePrefix");
                                if (string.IsNullOrWhiteSpace(_defaultFilenamePrefix))
                                {
                                    _eventLogger.LogWarn("GetDownloadFileName - invalid value for _defaultFilenamePrefix from xml: " + _defaultFilenamePrefix);
                                    _defaultFilenamePrefix = DefaultFilenamePrefix;
                                }
                            }
                            catch (Exception e)
                            {
                                _defaultFilenamePrefix = DefaultFilenamePrefix; // reset default manually
                                _eventLogger.LogWarn("GetDownloadFileName - exception getting DefaultFilenamePrefix from xml: " + e.Message);
                            }
                        }
                        if (_numberOfDigitsInDefaultFilename == 0)
                        {
                            try
                            {
                                _numberOfDigitsInDefaultFilename = MyConfig.GetInt32(string.Empty, "NumberOfDigitsInDefaultFilename");
                                if (_numberOfDigitsInDefaultFilename <= 0 || _numberOfDigitsInDefaultFilename > 9)
                                {
                                    _eventLogger.LogWarn("GetDownloadFileName - invalid value for NumberOfDigitsInDefaultFilename from xml: " +
                                        _numberOfDigitsInDefaultFilename);
                                    _numberOfDigitsInDefaultFilename = NumberOfDigitsInDefaultFilename;
                                }
                            }
                            catch (Exception e)
                            {
                                _numberOfDigitsInDefaultFilename = NumberOfDigitsInDefaultFilename;
                                _eventLogger.LogWarn("GetDownloadFileName - exception getting NumberOfDigitsInDefaultFilename from xml: " + e.Message);
                            }
                        }
                        if (_startingNumberForDuplicateNames < 0)
                        {
                            try
                            {
                                _startingNumberForDuplicateNames = MyConfig.GetInt32(string.Empty, "StartingNumberForDuplicateNames");
                                if (_startingNumberForDuplicateNames < 0)
                                {
                                    _eventLogger.LogWarn("GetDownloadFileName - invalid value for StartingNumberForDuplicateNames from xml: " +
                                        _startingNumberForDuplicateNames);
                                    _startingNumberForDuplicateNames = StartingNumberForDuplicateNames;
                                }
                            }
                            catch (Exception e)
                            {
                                _startingNumberForDuplicateNames = StartingNumberForDuplicateNames;
                                _eventLogger.LogWarn("GetDownloadFileName - exception getting StartingNumberForDuplicateNames from xml: " + e.Message);
                            }
                        }
                        if (_nameFormat == null)
                        {
                            _nameFormat = "{0}{1:d" + _numberOfDigitsInDefaultFilename + "}";
                        }

                        // now, the real work...
                        // if all is well and the hi res copy of the name. we need to:
                        //		use Title if avlb, else default name
                        //		make sure there are no duplicates from this session only
                        //		add file extension if nac
                        //		store this name so that we cna support alternate res at this name.* too (thumb, screen) and ocnsistent name factoring

                        bool saveFile = true; // false when no usable name could be calculated
                        bool highRes = resourceNum.Equals("0"); // are we dealing with a hi res file?

                        string strippedName = imageInfo3.Title; // do we have a name?
                        if (string.IsNullOrEmpty(strippedName))
                        {
                            // oops, we need to supply one, use the user prefs for the name, and add a sequentially increasing number
                            strippedName = string.Format(_nameFormat, _defaultFilenamePrefix, _fileNumber++);
                            imageInfo3.Title = strippedName;
                        }
                        if (highRes)
                        {
                            if (imageInfo3.CachedHiResDownloadFilename != null)
                            {
                                strippedName = imageInfo3.CachedHiResDownloadFilename; // there may be a previously user updated name in the album detail in FMS, use it as is
                            }
                            else
                            {
                                // check for duplicates...
                                if (_savedFilenames.Contains(strippedName))
                                {
                                    string newName;
                                    int i = _startingNumberForDuplicateNames;
                                    do
                                    {
                                        newName = strippedName + "_" + (i++);
                                    } while (_savedFilenames.Contains(newName));
                                    _savedFilenames.Add(newName);
                                    _eventLogger.LogDebug("GetDownloadFileName: duplicate name '{0}' resolved to '{1}'", strippedName, newName);
                                    strippedName = newName;
                                }
                                else
                                {
                                    _savedFilenames.Add(strippedName);
                                }

                                //Sometimes we get Windows error 111/ERROR_BUFFER_OVERFLOW in SourceImage.GetTransferFilePath() after the file has been downloaded.
                                //The actual error is likely caused by a destination file name that is too long.  See:
                                //  http://www.intelligententerprise.com/features/archives/2009/09/0909sr02/0909sr02i010.html
                                //From that page: "Therefore, NTFS supports paths up to 32,767 characters long. To help achieve this 32K length, the NTFS 
                                //path is limited to MAX_PATH-1 before normalization and and UNICODE_STRING after normalization."
                                //Based on that we feel safe in assuming that we only need to deal with a total dir/filename length less than 256.
                                //We allow the FMS to create it's own directory(ies) under its own logic.
                                //Based on data collected via a customer issue, we'll use 150 as the limit for the dir and base filename.
                                //This will leave room for a 2 digit res (-2), _xxxx(5), _xxxxx(6) and still give an extra 94 characters for directory names.
                                if (strippedName.Length > 150)
                                {
                                    saveFile = false; // we don't want to download the file at all...
                                }
                                else
                                {
                                    if (buildIdPortion)
                                    {
                                        imageInfo3.CachedDownloadFileNameID = strippedName; // preserve the userified name in the short cache for the thumbs and screen
                                    }
                                    // crack the extension.
                                    string ext2 = imageInfo.FileExtension;
                                    if (string.IsNullOrEmpty(ext2))
                                    {
                                        strippedName = strippedName + "." + ext;
                                    }
                                    else
                                    {
                                        strippedName += ext2.ToLower();
                                    }
                                    imageInfo3.CachedHiResDownloadFilename = strippedName;
                                }
                            }
                        }
                        else if (buildIdPortion)
                        {
                            // the thumbs and screen images have a special file name that is last updated by the hires file thumb
                            if (strippedName.Length > 150)
                            {
                                saveFile = false; // we don't want to download the file at all...
                            }
                            else
                            {
                                strippedName = strippedName + "_" + System.Guid.NewGuid().ToString();
                                imageInfo3.CachedDownloadFileNameID = strippedName;
                                strippedName = strippedName + "_" + resourceNum + "." + ext;
                            }
                        }
                        else
                        {
                            saveFile = false;
                        }

                        if (saveFile)
                        {
                            // switch the original file name for our dedup'ed file name
                            path = System.IO.Path.Combine(string.IsNullOrEmpty(suggestedHighResFolder) ? ImgScratchDir : suggestedHighResFolder, EscapeFileName(strippedName));
                        }

                        _eventLogger.LogDebug("GetDownloadFileName: {2}manipulated {0} name = {1}", highRes ? "hi-res" : "thumbnail",
                            path, saveFile ? "" : "un");
                    }
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogWarn("GetDownloadFileName, exception in filename substitution: " + e.Message);
            }

            return path;
        }

        public bool AllowFilenameSubstitution
        {
            get { return _allowFilenameSubstitution; }
            set
            {
                _allowFilenameSubstitution = value;
                _savedFilenames.Clear();
                _fileNumber = 1;
            }
        }

        public override string GetImageMetaData(IIPRImageInfo imageInfo, string keyName)
        {
            IPhoto photo = GetPhoto(imageInfo.IPRid);
            if (photo == null)
            {
                _eventLogger.LogWarn("GetImageMetaData - no IPhoto with ID '{0}'.", imageInfo.IPRid);
                return null;
            }

            string data = null;
            switch (keyName)
            {
                case "SceneContent.ImageCaptureDateTime.ImageCaptureDateTime":
                    data = ((DateTime.MinValue == photo.CaptureTime) ? photo.CreationTime : photo.CaptureTime).ToString("yyyy:MM:dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                default:
                    _eventLogger.LogDebug("GetImageMetaData - metadata '{0}' is not available for ID {1}.", keyName, photo.ID);
                    break;
            }

            return data;
        }

        public override DateTime GetItemDateTime(IIPRSourceInfo sourceInfo)
        {
            IPhoto photo = GetPhoto(sourceInfo.IPRid);
            if (photo == null)
            {
                _eventLogger.LogWarn("GetItemDateTime - failed to get a photo for id {0}. Returning DateTime.Now.", sourceInfo.IPRid);
                return DateTime.Now;
            }

            return (DateTime.MinValue == photo.CaptureTime) ? photo.CreationTime : photo.CaptureTime;
        }

        public override void GetSize(IIPRImageInfo imageInfo, int resIndexToGet)
        {
            IEnumerable<IIPRImageSource> sources = GroupContext.SourceList.Cast<IIPRImageSource>().Where(
                delegate (IIPRImageSource iprSource)
                {
                    return iprSource.TheIIPRImageInfo.IPRid.Equals(imageInfo.IPRid);
                });

            if (sources == null || sources.Count() < 1)
            {
                _eventLogger.LogWarn("GetSize - no source was returned for ID {0}.", imageInfo.IPRid);
                return;
            }

            IIPRImageSource matchingSource = null;
            try
            {
                matchingSource = sources.First();

                FileInfo fileInfo = null;
                if (!string.IsNullOrEmpty(matchingSource.CopiedFileName) && File.Exists(matchingSource.CopiedFileName))
                {
                    fileInfo = new FileInfo(matchingSource.CopiedFileName);
                }
                if (fileInfo == null && !string.IsNullOrEmpty(matchingSource.OriginalFileName) && File.Exists(matchingSource.OriginalFileName))
                {
                    fileInfo = new FileInfo(matchingSource.OriginalFileName);
                }

                if (fileInfo != null)
                {
                    imageInfo.FileSizeBytes = fileInfo.Length;
                    _eventLogger.LogDebug("GetSize - got actual file size of {0}.", fileInfo.Length);
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("GetSize - exception reading the file size.{0}copied file name: '{1}'{0}original fle name: '{2}'{0}{3}",
                    Environment.NewLine, matchingSource.CopiedFileName == null ? "NULL" : matchingSource.CopiedFileName,
                    matchingSource.OriginalFileName == null ? "NULL" : matchingSource.OriginalFileName, ex);
            }
        }

        public override ArrayList GetSources(IPRItemType itemType)
        {
            ArrayList sorted = null; // use null instead of an empty array list so that a debugger doesn't launch this ArrayList's special, "always helpful" diagnostic data.

            switch (itemType)
            {
                // photos are the preferred type for this device
                case IPRItemType.Image:
                    sorted = new ArrayList();

                    // RSOLapi18418 - There is (as yet) no valid ImageSourceInfo in an IIPRImageSource, or even images in the IMAGE Device.
                    //                IPR does not currently provide API that allows FMS to determine timestamp details for all IPR images,
                    //                unlike other device types where this info exists, and GroupingAlgorithms use this info to create
                    //                the Groups.  Since it currently may be unknown (exactly) when images will be available, there is no real
                    //                way to list these items without introducting new complexities or timings, so Capture's IPR device 
                    //                will only support album groupings, and Capture transactions will only request the available alberm groupings.

                    break;
                case IPRItemType.Album:
                case IPRItemType.Video:
                case IPRItemType.Friend:
                case IPRItemType.Company:
                case IPRItemType.WorkPlace:
                    // we don't deal with sources for the albums, they are selected thru a selectionStep
                    // photos and thumbs need to be identified in an album to improve performance

                    _eventLogger.LogWarn("GetSources - IPRItemType {0} is not supported.", itemType);
                    sorted = new ArrayList();
                    break;
                default:
                    sorted = new ArrayList();
                    break;
            }

            return sorted;
        }

        public override ArrayList GetSourcesInAlbum(int albumIndex)
        {
            if (Albums == null)
            {
                _eventLogger.LogWarn("GetSourcesInAlbum - Albums is null. Null album info will be returned.");
                return null;
            }

            if (Albums.Count < 1)
            {
                _eventLogger.LogWarn("GetSourcesInAlbum - there are no albums. Null album info will be returned.");
                return null;
            }

            if (albumIndex < 0 || albumIndex >= Albums.Count)
            {
                throw new IndexOutOfRangeException(string.Format("albumIndex {0} is outside the range 0 to {1}", albumIndex, Albums.Count - 1));
            }

            IPhotoAlbum album = Albums[albumIndex];

            IEnumerable<IIPRImageSource> photos = (from iprSource in GroupContext.SourceList.Cast<IIPRImageSource>()
                                                   from photo in album
                                                   where iprSource.TheIIPRImageInfo.IPRid.Equals(photo.ID)
                                                   orderby photo.CreationTime
                                                   select iprSource);

            ArrayList sorted = new ArrayList();
            foreach (IIPRImageSource photo in photos)
            {
                sorted.Add(photo);
            }
            return sorted;
        }

        public override bool IsAuthenticated
        {
            get
            {
                return AuthenticationStatus.Success == _currentAuthenticationStatus;
            }
        }

        protected override void SearchForAlbums()
        {
            // NOTE: we don't call this unless we have to, since we don't want to refresh the
            // content while it could be in use. If we would end up with an IIOBException if
            // the Folder was modified while a sample() is in progress
            if (0 == (TheSearchCriteria.SearchFocus & SearchCriteria.SearchFocusEnum.Album))
            {
                _eventLogger.LogDebug("SearchForAlbums - search criteria does not include albums.{0}criteria: {1}", Environment.NewLine, TheSearchCriteria.SearchFocus);
                return;
            }

            if (Albums != null)
            {
                _eventLogger.LogWarn("SearchForAlbums - albums already exist, they will be replaced.");
            }

            Albums = new List<IPhotoAlbum>();

            IPhotoAlbum[] albums = new IPhotoAlbum[] { };
            int startGetIndex = 0;
            int totalAvailable = 0;

            IInternetResponseData retVal;
            while (true)
            {
                retVal = ConnectorPhoto.GetAlbums(TheSearchCriteria.WhoseStuff, startGetIndex, out totalAvailable, out albums);
                Velneto.RetailPlatform.InternetConnector.Error retValEnum = retVal.ResponseError;

                if (Velneto.RetailPlatform.InternetConnector.Error.NoError == retValEnum) // did we succeed?
                {
                    Albums.AddRange(albums);
                }
                else
                {
                    _eventLogger.LogWarn("SearchForAlbums - failed to get albums. Response error is {0}.", retVal.ResponseError);
                }

                if (Velneto.RetailPlatform.InternetConnector.Error.NoError != retValEnum || albums.Length < 1 || albums.Length < totalAvailable)
                {
                    break;
                }
                startGetIndex += albums.Length;
            }

            if (Albums == null || Albums.Count < 1)
            {
                _eventLogger.LogWarn("SearchForAlbums - there are no albums. No photos will be returned.");
                return;
            }

            if (PhotosInAlbumsBatchingEnabled)
            {
                GetPhotosForAlbumsByBatchingAlbums();
            }
            else
            {
                GetPhotosForAlbumsByIteratingAlbums(ProgressPerPhotoEnabled);
            }

            _eventLogger.LogInfo(@"SearchForAlbums - Found {0} total albums with {1} total photos in albums", Albums.Count, TotalPhotosInAlbums);
            _eventLogger.LogDebug("SearchForAlbums - Info:" + Environment.NewLine + DumpAlbumList(Albums));
        }

        /// <summary>
        /// Retrieves all the photos from each Album found in SearchForAlbums(), intended for use during Prepare.
        /// Reads in a number of albums from the SearchForAlbums() results at a time and processes them in a 
        /// single request to the IPR.
        /// </summary>
        protected void GetPhotosForAlbumsByBatchingAlbums()
        {
            _lastCheckForSourcesProgress = 0;
            _isSendCheckForSourcesProgressNeeded = true;
            ThreadPool.QueueUserWorkItem(new WaitCallback(SendCheckForSourcesProgressEvent), new int[] { 1, 99 });

            //Determine how we want to break up the album info into single or multiple album batches.
            List<BatchInfo> batchInfoList = new List<BatchInfo>();
            List<IPhotoAlbum> batchAlbumList = new List<IPhotoAlbum>();
            int batchPhotoCount = 0;
            int batchAlbumMin = PhotosInAlbumsBatchingMaxAlbums;
            int batchPhotoMax = PhotosInAlbumsBatchingMaxPhotos;
            foreach (IPhotoAlbum album in Albums)
            {
                try
                {
                    if (batchPhotoMax > 0 && album.MediaCount >= batchPhotoMax)
                    {
                        //album has enough photos, we'll use non batched API on it
                        batchInfoList.Add(new BatchInfo(false, new List<IPhotoAlbum> { album }));
                    }
                    else if (batchPhotoMax > 0 && batchPhotoCount + album.MediaCount > batchPhotoMax || batchAlbumMin > 0 && batchAlbumList.Count == batchAlbumMin)
                    {
                        //current batch already contains more albums or more photos than we'd like to have included, set up the next batch
                        batchInfoList.Add(new BatchInfo(true, batchAlbumList));
                        batchAlbumList = new List<IPhotoAlbum>();
                        batchAlbumList.Add(album);
                        batchPhotoCount = (album.MediaCount < 0 ? 0 : album.MediaCount);
                    }
                    else
                    {
                        //add this album to current batch
                        batchAlbumList.Add(album);
                        batchPhotoCount += (album.MediaCount < 0 ? 0 : album.MediaCount);
                    }
                }
                catch (Exception ex)
                {
                    _eventLogger.LogErr("GetPhotosForAlbumsByBatchingAlbums - building list of BachInfo objects: {0}", ex);
                }
            }
            if (batchAlbumList.Count() > 0)
            {
                batchInfoList.Add(new BatchInfo(true, batchAlbumList));
            }

            _eventLogger.LogInfo("GetPhotosForAlbumsByBatchingAlbums: Limit each request to {0} max photos and {1} max albums will result in {2} requests", 
                batchPhotoMax > 0 ? batchPhotoMax.ToString() : "UNLIMITED", 
                batchAlbumMin > 0 ? batchAlbumMin.ToString() : "UNLIMITED", 
                batchInfoList.Count);

            int totalNumberOfPhotos = TotalPhotosInAlbums;
            //then process the list
            int numberOfPhotos = 0;
            foreach (BatchInfo batchInfo in batchInfoList)
            {
                try
                {
                    int startGetPhotoIndex = 0;
                    int totalPhotoCount = 0;
                    int retrievedPhotoCount = 0;

                    IInternetResponseData retVal;
                    if (batchInfo.UseBatchMethod)
                    {
                        retVal = ConnectorPhoto.AddPhotosToAlbums(startGetPhotoIndex, batchInfo.AlbumList, out totalPhotoCount, out retrievedPhotoCount);
                    }
                    else
                    {
                        retVal = GetPhotosForAlbum(batchInfo.AlbumList[0]);
                    }

                    if (retVal.ResponseError == Velneto.RetailPlatform.InternetConnector.Error.NoError)
                    {
                        foreach (IPhotoAlbum album in batchInfo.AlbumList)
                        {
                            // finally, we can start dealing with the photos INDIVIDUALLY...
                            // these need to be matched to the imageid found when called with component type = "image"

                            foreach (IPhoto photo in album)
                            {
                                if (CreateSource(photo))
                                {
                                    numberOfPhotos++;
                                }
                                else
                                {
                                    totalNumberOfPhotos--;
                                }
                            }
                            ThreadPool.QueueUserWorkItem(new WaitCallback(SendCheckForSourcesProgressEvent), new int[] { numberOfPhotos, totalNumberOfPhotos });
                        }
                    }
                }
                catch (Exception ex)
                {
                    _eventLogger.LogErr("GetPhotosForAlbumsByBatchingAlbums - Processing BachInfo list: {0}", ex);
                }
            }
            _isSendCheckForSourcesProgressNeeded = false;
        }

        /// <summary>
        /// Retrieves all the photos from each album found in SearchForAlbums(), intended for use during Prepare.
        /// Reads one album at a time.
        /// </summary>
        /// <param name="progressPerSource"></param>
        protected void GetPhotosForAlbumsByIteratingAlbums(bool progressPerSource)
        {
            _lastCheckForSourcesProgress = 0;
            _isSendCheckForSourcesProgressNeeded = true;
            ThreadPool.QueueUserWorkItem(new WaitCallback(SendCheckForSourcesProgressEvent), new int[] { 1, 99 });

            int totalNumberOfPhotos = TotalPhotosInAlbums;
            int numberOfPhotos = 0;

            _eventLogger.LogInfo("GetPhotosForAlbumsByIteratingAlbums - Albums:{0} Photos:{1}", Albums.Count, totalNumberOfPhotos);
            for (int idx = 0; idx < Albums.Count; idx++ )
            {
                _eventLogger.LogDebug("GetPhotosForAlbumsByIteratingAlbums - album {0} of {1}.", idx + 1, Albums.Count);
                IPhotoAlbum album = Albums[idx];
                try
                {
                    // if Albums is already loaded (by SearchForAlbums) - the call to AddPhotosToAlbum is a redundant waste and just 
                    // forces an extra request/response. Only need to make this call if the album is empty.
                    if ((null == album) || (album.MediaCount != album.Count())) 
                    {
                        IInternetResponseData keepMeForDebugging = GetPhotosForAlbum(album);
                        if (keepMeForDebugging.ResponseError != Velneto.RetailPlatform.InternetConnector.Error.NoError)
                        {
                            // only not considered an error if album is empty - just so happens to be the first (only?) time it's a failure
                            totalNumberOfPhotos -= album.MediaCount;
                            _eventLogger.LogWarn("GetPhotosForAlbumsByIteratingAlbums - failed to get photos for album {0}. Response error is {1}.", album.ID,
                                keepMeForDebugging.ResponseError);

                            continue;
                        }
                    }

                    // sometimes this is reported wrong... so we need to reset the total num of photos
                    if (album.MediaCount != album.Count())
                    {
                        totalNumberOfPhotos -= album.MediaCount;
                        totalNumberOfPhotos += album.Count();
                        _eventLogger.LogWarn("GetPhotosForAlbumsByIteratingAlbums - the album media count {0} does not match the actual number of photos returned {1}.{2}Album ID: {3}{2}Owner ID: {4}",
                             album.MediaCount, album.Count(), Environment.NewLine, album.ID, album.OwnerID);
                    }

                    // finally, we can start dealing with the photos INDIVIDUALLY...
                    // these need to be matched to the imageid found when called with component type = "image"
                    foreach (IPhoto photo in album)
                    {
                        if (CreateSource(photo))
                        {
                            ++numberOfPhotos;
                        }
                        else
                        {
                            --totalNumberOfPhotos;
                        }
                        if (progressPerSource)
                            ThreadPool.QueueUserWorkItem(new WaitCallback(SendCheckForSourcesProgressEvent), new int[] { numberOfPhotos, totalNumberOfPhotos });

                    }
                    if (!progressPerSource)
                        ThreadPool.QueueUserWorkItem(new WaitCallback(SendCheckForSourcesProgressEvent), new int[] { numberOfPhotos, totalNumberOfPhotos });
                }
                catch (Exception ex)
                {
                    _eventLogger.LogErr("GetPhotosForAlbumsByIteratingAlbums - exception getting photos from Album Idx:{1} Album Title:{2}{0}{3}",
                        Environment.NewLine, idx,
                        (album != null) && (album.Title != null) ? album.Title : "?", ex);
                }
            }

            _isSendCheckForSourcesProgressNeeded = false;
        }

        /// <summary>
        /// Makes the image source of a photo of an album (its thumb, screen and high resolutions from the photo's resources)
        /// and adds it to the sources found. False when the photo has no resource left to download.
        /// </summary>
        private bool CreateSource(IPhoto photo)
        {
            IPhotoResource thumb = photo.ResourceCount > 0 ? GetPhotoResource(photo, ImageSize.Thumb) : null;
            if (null == thumb)
            {
                _eventLogger.LogWarn("CreateSource - photo '{0}' has no resource to download; no source is made.", photo.ID);
                return false;
            }

            IPhotoResource screen = GetPhotoResource(photo, ImageSize.Screen);
            IPhotoResource high = GetPhotoResource(photo, ImageSize.High);
            ResolutionInfo[] resInfos = new ResolutionInfo[3];
            resInfos[ResolutionInfo.THUMB_RES_INDEX] = new ResolutionInfo("Thumb", thumb.Width, thumb.Height);
            resInfos[ResolutionInfo.SCREEN_RES_INDEX] = new ResolutionInfo("Screen", screen.Width, screen.Height);
            resInfos[ResolutionInfo.HIGH_RES_INDEX] = new ResolutionInfo("High", high.Width, high.Height);

            Velneto.RetailPlatform.Device.IPR.ImageInfo imageInfo = new Velneto.RetailPlatform.Device.IPR.ImageInfo(photo.ID, IPRItemType.Photo, photo, high.MimeType, resInfos);
            imageInfo.FileSizeBytes = high.SizeBytes;
            _groupContext.AddIPRSource(new IPRImageSource(this, imageInfo), IPRItemType.Photo);
            return true;
        }

        protected IInternetResponseData GetPhotosForAlbum(IPhotoAlbum album)
        {
            int startGetPhotoIndex = 0;
            int totalPhotoCount = 0;
            int retrievedPhotoCount = 0;
            int recordsToGetPerPage = m_maxNoOfItemsInSearch;

            IInternetResponseData retVal;
            while (true)
            {
                retVal = ConnectorPhoto.AddPhotosToAlbum(startGetPhotoIndex, album, out totalPhotoCount, out retrievedPhotoCount, out recordsToGetPerPage);
                if (retVal.ResponseError != Velneto.RetailPlatform.InternetConnector.Error.NoError ||
                    retrievedPhotoCount + recordsToGetPerPage < totalPhotoCount)
                {
                    break;
                }
                startGetPhotoIndex += retrievedPhotoCount + recordsToGetPerPage;
            }

            return retVal;
        }

        protected override void SearchForImages()
        {
            // actually, grouping set to something other than album support current does not work with this device
            // we do prefer albums at this time because of IPR API design.
            return;
        }

        public override bool HasAccurateHiResDimensions
        {
            get
            {
                if (!_hasAccurateHiResDimensions.HasValue)
                {
                    const string Key = "HasAccurateHiResDimensions";
                    if (MyConfig.ValueExists(string.Empty, Key))
                    {
                        _hasAccurateHiResDimensions = MyConfig.GetBool(string.Empty, Key);                    
                    }
                    else
                    {
                        _hasAccurateHiResDimensions = true;                        
                    }
                }
                return _hasAccurateHiResDimensions.Value;
            }
        }

        protected override string GetConfigRoot()
        {
            return PrivateConfigurationKey;
        }

        public override SearchCriteria.SearchFocusEnum SupportedSearchFocuses
        {
            get
            {
                // Images don't exist for this device. Only Albums.
                return SearchCriteria.SearchFocusEnum.Album;            
            }
        }

        public override void PreAuthentication()
        {
            _currentAuthenticationStatus = AuthenticationStatus.InProcess;

            if (Connector is IWebAuthentication)
            {
                ((IWebAuthentication)Connector).PreAuthentication();
            }

            lock (_lock)
            {
                //If a session timed out before we were done using it, the failure list could keep building.
                _failedURLs.Clear();
                _failedURLs.TrimExcess();
                _failedFiles.Clear();
                _failedFiles.TrimExcess();
            }
        }

        public override void PostAuthentication()
        {
            if (Connector is IWebAuthentication)
            {
                ((IWebAuthentication)Connector).PostAuthentication();
            }
        }

        public override string GetMediaType()
        {
            return MyConfig.GetString(string.Empty, "MediaTypeKey");
        }

        public override int NumAlbums
        {
            get
            {
                if (Albums == null)
                {
                    return 0;
                }
                return Albums.Count;
            }
        }

        public override string CfgServerTestURLKey
        {
            get
            {
                return GetConfigRoot() + "\\" + DeviceName;
            }
        }

        public override void ClearInternetCache()
        {
            try
            {
                Connector.Logout();                //logs the user out
            }
            catch (Exception ex)
            {
                _eventLogger.LogWarn("IPRCaptureDevice.ClearInternetCache - exception: " + ex.ToString());
            }
        }

        public override void ResetDevice()
        {
            Albums = null;
            if (IsAuthenticated)
            {
                Connector.Logout();
                RaiseDownloadImageFailedRBMAlert();
            }

            Connector.ClearState();
            base.ResetDevice();
            _currentAuthenticationStatus = AuthenticationStatus.Failure;
        }

        public override string CurrentUserId
        {
            get
            {
                return Connector.CurrentUserID;
            }
            set
            {
            }
        }

        public override System.Collections.ArrayList UsableGroupAlgs
        {
            get
            {
                const string Key_GroupAlgs = "GroupAlgs";
                if (MyConfig.ValueExists(string.Empty, Key_GroupAlgs))
                {
                    if (_usableGroupAlgs == null)
                    {
                        string totalGroupingAlg = MyConfig.GetString(string.Empty, Key_GroupAlgs);
                        if (!totalGroupingAlg.Equals(string.Empty))
                        {
                            _usableGroupAlgs = new System.Collections.ArrayList();
                            _usableGroupAlgs.Add(base.GetGroupAlg(totalGroupingAlg));
                        }
                    }

                    if (_usableGroupAlgs == null)
                    {
                        return base.UsableGroupAlgs;
                    }
                    return _usableGroupAlgs;
                }
                return base.UsableGroupAlgs;
            }
        }

        #region IIprSocialNetwork

        public bool IsGetContactsAvailable
        {
            get
            {
                bool ret = false;
                if (Connector is ISocialNetwork)
                {
                    ret = ((ISocialNetwork)Connector).IsGetContactsAvailable;
                }
                return ret;
            }
        }

        public bool IsStatusUpdateAvailable
        {
            get
            {
                bool ret = false;
                if (Connector is ISocialNetwork)
                {
                    ret = ((ISocialNetwork)Connector).IsStatusUpdateAvailable;
                }
                return ret;
            }
        }

        public IContact[] GetContacts()
        {
            IContact[] contacts = new IContact[] { };
            if (Connector is ISocialNetwork)
            {
                InternetConnector.Contact[] socialContacts;
                IInternetResponseData response = ((ISocialNetwork)Connector).GetContacts(out socialContacts);
                if (response.ResponseError != Error.NoError)
                {
                    _eventLogger.LogWarn("IPRCaptureDevice.GetUsersContacts - {0} error response was returned from the connector. Will continue and try to get any contacts that were transferred.", response.ResponseError);
                }

                if (socialContacts != null && socialContacts.Length > 0)
                {
                    contacts = new IContact[socialContacts.Length];
                    for (int i = 0; i < socialContacts.Length; i++)
                    {
                        contacts[i] = new Device.IPR.Contact(socialContacts[i].Name, socialContacts[i].ID, socialContacts[i].FirstName, socialContacts[i].LastName, socialContacts[i].PictureUrl);
                    }
                }
            }
            return contacts;
        }

        public bool PostStatusUpdate(string message)
        {
            if (!(Connector is ISocialNetwork))
            {
                return false;
            }

            Connector.SetStateData("message", message);

            IInternetResponseData response = ((ISocialNetwork)Connector).PostStatusUpdate();
            return response.ResponseError == Error.NoError;
        }

        public bool PostStatusUpdate(string name, string caption, string link, string picture, string description)
        {
            if (!(Connector is ISocialNetwork))
            {
                return false;
            }

            Connector.SetStateData("su_name", name);
            Connector.SetStateData("su_caption", caption);
            Connector.SetStateData("su_link", link);
            Connector.SetStateData("su_picture", picture);
            Connector.SetStateData("su_description", description);

            IInternetResponseData response = ((ISocialNetwork)Connector).PostStatusUpdate();
            return response.ResponseError == Error.NoError;
        }

        /*
         * AdditionalLoginInfoAvailable checks whether the connector is marked as needing additional login information like username/password.
         * 
         * If LoginMoreInfoEnabled is not present or false then the additional data won't be requested from the user.  If it is present and true
         * additional information will be requested from the user.  The consequences of the data not being requested when needed are undefined.
         */
        public override bool AdditionalLoginInfoAvailable
        {
            get
            {
                bool ret = false;
                const string Key = "LoginMoreInfoEnabled";
                if (MyConfig.ValueExists(string.Empty, Key))
                {
                    ret = MyConfig.GetBool(string.Empty, Key);
                }
                return ret;
            }
        }

        #endregion

        #endregion
        #region Protected and private class
        /// <summary>
        /// This helper class provides access to a config data path that is maininly used with UAppConnectors.  It is similar to the ConfigurationStateKey class, but serves the purpose of only one part of the solution.
        /// </summary>
        protected class Config
        {
            private string _baseKey;

            public Config(string baseKey)
            {
                _baseKey = baseKey;
            }

            private string GetFullKey(string suffixKey)
            {
                string suffixKeyTrimmed = suffixKey.Trim(new char[] { '\\' });
                if (string.IsNullOrEmpty(suffixKeyTrimmed))
                {
                    return _baseKey;
                }
                else
                {
                    return _baseKey + "\\" + suffixKeyTrimmed;
                }
            }

            public string BaseKey
            {
                get
                {
                    return _baseKey;
                }
            }

            public string[] GetSubKeyNames(string key)
            {
                string fullKey = GetFullKey(key);
                if (Cfg.KeyExists(fullKey))
                {
                    return Cfg.GetSubKeyNames(fullKey);
                }
                return new string[] { };
            }


            public bool ValueExists(string key, string valueName)
            {
                string fullKey = GetFullKey(key);
                if (!Cfg.KeyExists(fullKey) || !Cfg.ValueExists(fullKey, valueName))
                {
                    return false;
                }
                return true;
            }


            public bool KeyExists(string key)
            {
                string fullKey = GetFullKey(key);
                return Cfg.KeyExists(fullKey);
            }

            public string GetString(string key, string valueName)
            {
                string fullKey = GetFullKey(key);
                if (!Cfg.KeyExists(fullKey))
                {
                    throw new ApplicationException("The key '" + fullKey + "' does not exist.");
                }

                if (!Cfg.ValueExists(fullKey, valueName))
                {
                    throw new ApplicationException("A value named '" + valueName + "' does not exist.");
                }

                return Cfg.GetString(fullKey, valueName);
            }

            public int GetInt32(string key, string valueName)
            {
                return Convert.ToInt32(GetString(key, valueName));
            }

            public bool GetBool(string key, string valueName)
            {
                string fullKey = GetFullKey(key);
                if (!Cfg.KeyExists(fullKey))
                {
                    throw new ApplicationException("The key '" + fullKey + "' does not exist.");
                }

                if (!Cfg.ValueExists(fullKey, valueName))
                {
                    throw new ApplicationException("A value named '" + valueName + "' does not exist.");
                }

                return Cfg.GetBool(fullKey, valueName);
            }
        }

        /// <summary>
        /// Helper class that simplifies managing which albums are sent in each Request to the IPR.
        /// </summary>
        private class BatchInfo
        {
            private bool _useBatchMethod;
            private List<IPhotoAlbum> _albumList;

            public BatchInfo(bool useBatchMethod, List<IPhotoAlbum> albumList)
            {
                _useBatchMethod = useBatchMethod;
                _albumList = albumList;
            }

            public bool UseBatchMethod
            {
                get
                {
                    return _useBatchMethod;
                }
            }

            public List<IPhotoAlbum> AlbumList
            {
                get
                {
                    return _albumList;
                }
                set
                {
                    _albumList = value;
                }
            }
        }
        #endregion

        private static object _lock = new object();
        private object _lockProgress = new object();
        private List<string> _failedURLs = new List<string>();
        protected List<string> _failedFiles = new List<string>();
        private List<string> _savedFilenames = new List<string>();
        private int _startingNumberForDuplicateNames = -1;
        private int _fileNumber = 1;
        private const string DefaultFilenamePrefix = "Image_";
        private const int NumberOfDigitsInDefaultFilename = 5;
        private const int StartingNumberForDuplicateNames = 1;
        private string _nameFormat;
        private object _nameLock = new object();
    }
}
