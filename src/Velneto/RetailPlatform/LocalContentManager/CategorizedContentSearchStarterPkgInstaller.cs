/*
 * Downloads a categorized search-starter package from a REST content service, fetches each
 * starter's glyph images into a local folder, pushes a converted copy of the package through a
 * content service client, and then records the package's version token in the software manifest
 * and a versions table. DownloadPackage runs these steps in order. AuthorizeMyApplication first
 * gets an access token. GetSearchStartersPackage sends that token and stores the result in
 * _package, which DownloadGlyphs and InstallPackage then read. Settings are read lazily from
 * config hives and cached in fields, unless the six-argument constructor supplies them. Glyph
 * downloads move the previous folder aside as a _TEMP sibling so it can be restored if any
 * download fails.
 */
using System;
using System.IO;
using System.Text;
using System.ServiceModel;
using System.Collections.Generic;
//UGLY classes for external web service calls
using Velneto.RetailPlatform.LocalContentManager.SOAAuthRef;
using Velneto.RetailPlatform.LocalContentManager.SOAContentRef;
using Velneto.RetailPlatform.ContentServiceClient;
using Svc = Velneto.RetailPlatform.ContentService.ServiceRef;
//Config Utility
using Velneto.RetailPlatform.Config;
using Cfg = Velneto.RetailPlatform.Config.Cfg;
//Logging
using Velneto.RetailPlatform.Logging;
//DLX
using Velneto.RetailPlatform.BusinessObjects;
using Version = Velneto.RetailPlatform.BusinessObjects.Version;
using ContentSearchStarter = Velneto.RetailPlatform.LocalContentManager.SOAContentRef.ContentSearchStarter;
using Translation = Velneto.RetailPlatform.LocalContentManager.SOAContentRef.Translation;
using ContentServiceResponse = Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceResponse;
using System.Net;
// SWManifest
using Velneto.RetailPlatform.SoftwareManifest;

namespace Velneto.RetailPlatform.LocalContentManager
{
    /// <summary>
    /// Instances keep state between calls: _accessToken and _package are filled by earlier steps of
    /// DownloadPackage and read by later ones, so the public steps depend on what ran before them
    /// on the same instance.
    /// </summary>
    public class CategorizedContentSearchStarterPkgInstaller : IInstallSearchStarters
    {
        /// <summary>
        /// Set only by GetSearchStartersPackage, and only from an error-free response. While it is
        /// null, DownloadGlyphs returns false, InstallPackage returns false and DownloadPackage
        /// skips the manifest update.
        /// </summary>
        private CategorizedContentSearchStartersPkg _package;

        private string _glyphsRootDirectory;
        private string _submitterId;
        private string _countryCode;
        private string _accessToken;
        private string _userId;
        private string _password;
        /// <summary>
        /// Null means not yet resolved. A value passed to the constructor or the setter is used
        /// instead of the versions-table lookup.
        /// </summary>
        private string _lastUpdateToken;
        private ILoggingHelper _LogHelper;
        private string _deviceId;
        private string _storeId;
        private string _retailerId;
        private string _appId;
        private DLXEntities mDLX = null;

        /// <summary>
        /// Static, so every instance shares one downloader. It is created on the first glyph
        /// download.
        /// </summary>
        private static IHttpDownloader _httpDownloader;

        //config hives
        private string SearchStartersManifestEntryTitle = "ContentSearchStarters";
        private string ClientInfoHive = "DeviceClientInfo";
        private string GlyphInstallDirsHive = @"ContentService\GlyphInstallDirs";
        /// <summary>
        /// The same key is used to read the token in LastUpdateToken and to write it in
        /// UpdateSearchStarterVersionTokenInSoftwareManifestAndDB, so the next run sends the token
        /// saved by the last successful one.
        /// </summary>
        private string ContentSearchStatersVersionKey = "ContentSearchStartersVersion";

        /// <summary>
        /// This and the three properties below read the DeviceClientInfo hive on first use and
        /// cache the value. If config returns null, the field stays null and config is read again
        /// on the next access.
        /// </summary>
        string DeviceId
        {
            get
            {
                if (_deviceId == null)
                {
                    _deviceId = Cfg.GetString(ClientInfoHive, "DeviceId");
                }
                return _deviceId;
            }
        }
        string StoreId
        {
            get
            {
                if (_storeId == null)
                {
                    _storeId = Cfg.GetString(ClientInfoHive, "StoreId");
                }
                return _storeId;
            }
        }
        string RetailerId
        {
            get
            {
                if (_retailerId == null)
                {
                    _retailerId = Cfg.GetString(ClientInfoHive, "RetailerId");
                }
                return _retailerId;
            }
        }
        string AppId
        {
            get
            {
                if (_appId == null)
                {
                    _appId = Cfg.GetString(ClientInfoHive, "AppId");
                }
                return _appId;
            }
        }

        /// <summary>
        /// Root directory glyph install path driven by configuration utility entry.(example: <RootInstallDir>\Third Party Apps\Content Service\SearchStarters)
        /// </summary>
        private string GlyphsRootDirectory
        {
            // A directory given to the constructor takes precedence. DownloadGlyphs passes this
            // value through PathAccessor.Qualify before touching disk, but ConvertPackage builds
            // the glyph paths it reports from the value exactly as returned here.
            get
            {
                if (_glyphsRootDirectory == null)
                {
                    _glyphsRootDirectory = Cfg.GetString(GlyphInstallDirsHive, "SearchStarterGlyphInstallDir");
                }
                return _glyphsRootDirectory;
            }
        }

        private string WebServicesUserId
        {
            get
            {
                if (_userId == null)
                {
                    _userId = Cfg.GetString(ClientInfoHive, "Default_Username");
                }
                return _userId;
            }
        }

        private string WebServicesSecret
        {
            get
            {
                if (_password == null)
                {
                    // The lookup path is built from the user id, so WebServicesUserId is resolved
                    // before the credentials are read.
                    _password = Cfg.GetString(@"TrustSettings\TrustedUsers\" + WebServicesUserId, "credentials");
                }
                return _password;
            }
        }

        private string CountryCode
        {
            get
            {
                if (_countryCode == null)
                {
                    // Falls back to "US" when the hive has no CountryCode entry.
                    _countryCode = Cfg.GetString(ClientInfoHive, "CountryCode", "US");
                }
                return _countryCode;
            }
        }

        public string LastUpdateToken
        {
            get
            {
                if (_lastUpdateToken == null)
                {
                    // The token saved by the last successful install is the one sent to the
                    // service to ask whether the package has changed since.
                    Version v = DLX.FindVersionEntry(ContentSearchStatersVersionKey);
                    if (v != null)
                    {
                        _lastUpdateToken = v.version1;
                    }
                    else
                    {
                        // With no saved row, "NEVER" is sent as the last-update token.
                        _lastUpdateToken = "NEVER";
                    }
                }
                return _lastUpdateToken;
            }
            // Only changes the cached value. Nothing is written to the versions table.
            set { _lastUpdateToken = value; }
        }

        private ILoggingHelper Log
        {
            get
            {
                if (_LogHelper == null)
                {
                    // Created on first use under the "LocalContentManager" log name.
                    _LogHelper = new LoggingHelper("LocalContentManager");
                }
                return _LogHelper;
            }
        }

        private DLXEntities DLX
        {
            get 
            {
                if (mDLX == null)
                {
                    // Created lazily. The same context is used to read the last-update token and
                    // to save the new one.
                    mDLX = new DLXEntities();
                }
                return mDLX; 
            }
            set 
            {
                mDLX = value; 
            }
        }
        /// <summary>
        /// Values passed here are used instead of config. A non-null submitterId makes
        /// GetSearchStartersPackage use the older submitter-based call and makes InstallPackage use
        /// it as the submitter. Arguments passed as null fall back to config on first use.
        /// </summary>
        public CategorizedContentSearchStarterPkgInstaller(string submitterId, string countryCode,
                    string searchStarterGlyphsRootDirectory, string webServicesUserId, string webServicesPassword, string lastUpdate)
        {
            _glyphsRootDirectory = searchStarterGlyphsRootDirectory;
            _submitterId = submitterId;
            _countryCode = countryCode;
            _userId = webServicesUserId;
            _password = webServicesPassword;
            _lastUpdateToken = lastUpdate;
        }

        /// <summary>
        /// Every setting comes from config, and _submitterId stays null, so the newer
        /// device/store/retailer call is used.
        /// </summary>
        public CategorizedContentSearchStarterPkgInstaller()
        {
        }

        /// <summary>
        /// Runs authorize, fetch, glyph download, install and version update in that order. Status
        /// starts true and is lowered only by the glyph, install or manifest steps or by an
        /// exception. An error response, a null package or a NotModified package therefore still
        /// returns true.
        /// </summary>
        public bool DownloadPackage()
        {
            Log.LogDebug("Beginning Categorized Content Search Starters Download. submitterId={0}, countryCode={1}, glyphsDirectory={2}, lastUpdate={3}",
            _submitterId, CountryCode, GlyphsRootDirectory, LastUpdateToken);
            bool Status = true;
            try
            {
                // Must run first, because GetSearchStartersPackage sends the _accessToken this
                // call stores.
                AuthorizeMyApplication(WebServicesUserId, WebServicesSecret);
                ContentServiceResponse response = GetSearchStartersPackage();
                // Glyph and install work happen only for a modified package with at least one
                // category and one starter. Otherwise the method falls through with Status still
                // true.
                if (response != null && response.Error == null && response.SearchStartersPkg != null &&
                    response.SearchStartersPkg.NotModified==false &&
                    response.SearchStartersPkg.ContentCategories.Count > 0 && response.SearchStartersPkg.SearchStarters.Count > 0)
                {
                    // Glyphs are downloaded before the install, and a glyph failure skips
                    // InstallPackage entirely.
                    Status = DownloadGlyphs();
                    if (Status)
                    {
                        Status = InstallPackage();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in Categorized Content Search Starters Download. msg={0}", ex.Message);
                Status = false;
                // The exception is rethrown after logging, so the caller sees it and the version
                // token is not updated.
                throw ex;
            }

            // A package that is not NotModified but has zero starters skipped the install above,
            // yet still reaches this branch with Status true, so its version token is still
            // recorded.
            if (Status && _package!=null)
            {
                if (!_package.NotModified)
                {
                    Log.LogInfo("Search Starters Downloaded and Installed.  Updating Manifest.");
                    Status = UpdateSearchStarterVersionTokenInSoftwareManifestAndDB(_package.VersionToken);
                }
                else
                {
                    Log.LogInfo("Search Starters have not been modified since last install.  Nothing was changed.");
                }
            }
            Log.LogDebug("CategorizedContentSearchStarters Download completed with status={0}", Status.ToString());
            return Status;
        }

        /// <summary>
        /// Calls the content service with the access token and returns the raw response. The caller
        /// inspects it again, so it is returned even when it carries an error.
        /// </summary>
        private ContentServiceResponse GetSearchStartersPackage()
        {
          
            RESTContentServiceClient RPA_ContentClient = new RESTContentServiceClient();

            // The scope makes OperationContext.Current refer to this client's channel, so the
            // header property attached below goes out with the call made inside the scope.
            using (new OperationContextScope(RPA_ContentClient.InnerChannel))
            {
                System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                // Basic authorization built from the user id and the access token obtained by
                // AuthorizeMyApplication.
                httpRequestProperty.Headers[HttpRequestHeader.Authorization] = Auth(WebServicesUserId, _accessToken);
                OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                ContentServiceResponse response=null;
                try
                {
                    // This path passes the raw _countryCode and _lastUpdateToken fields rather
                    // than the properties, so the "US" default and the versions-table lookup do
                    // not apply to it.
                    if (_submitterId != null) //keeping this in for backward compatability
                    {
                        response = RPA_ContentClient.GetCategorizedContentSearchStartersPkg(_submitterId, _countryCode, _lastUpdateToken);
                    }
                    else
                    {
                        // The newer call identifies the client by the four DeviceClientInfo values
                        // and uses the resolved country and last-update token.
                        response = RPA_ContentClient.GetCategorizedContentSearchStartersPkg2(DeviceId, StoreId, RetailerId, AppId, 
                                                        CountryCode, LastUpdateToken);
                    }
                    if (response != null)
                    {
                        if (response.Error == null)
                        {
                            // On an error response _package keeps whatever value it already had.
                            _package = response.SearchStartersPkg;
                        }
                        else
                        {
                            Log.LogErr("No Search Starters were downloaded due to the following " +
                            "error from the Content Service: {0}", response.Error.Message);
                        }
                    }
                    else
                    {
                        Log.LogErr("Null response received from ContentService. No Search Starters were downloaded.");
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception caught while downloading search starter package. msg={0}", ex.Message);
                    throw ex;
                }
                return response;
            }
        }

        /// <summary>
        /// Exchanges Basic credentials for an access token for the "all" scope and stores it in
        /// _accessToken for the package request.
        /// </summary>
        private void AuthorizeMyApplication(string appName, string pass)
        {
            // The secret is logged as a run of X characters of the same length, so only its length
            // appears in the log.
            Log.LogDebug("Entering AuthorizeMyApplication(appName={0},pass={1})", appName, new string('X', pass.Length));
            try
            {
                RESTAuthorizationServiceClient serviceClient = new RESTAuthorizationServiceClient();
              
                using (new OperationContextScope(serviceClient.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers[HttpRequestHeader.Authorization] = Auth(appName, pass);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    AuthorizationServiceResponse resp = serviceClient.GetClientAccessToken(appName, "all");
                    // If the response has no AccessTokenResponse, the resulting exception is
                    // caught, logged and rethrown below.
                    _accessToken = resp.AccessTokenResponse.AccessToken;
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught while authorizing application:{0}. msg={1}", appName, ex.Message);
                throw ex;
            }
            // The token is masked the same way as the secret.
            Log.LogDebug("Leaving AuthorizeMyApplication. _accessToken={0}", new string('X', _accessToken.Length));
        }

        /// <summary>
        /// Downloads search starter glyphs from content service to local workstation. As side affect this method will also alter
        /// the CategorizedSearchStarterPkg so it has the local download path info so it can be sent back to SOA during Install.
        /// </summary>
        public bool DownloadGlyphs()
        {
            Log.LogDebug("Entering DownloadGlyphs. Glyph Root Directory={0}", GlyphsRootDirectory);
            bool Status = false;
            int failures = 0;
            // The qualified path is used for every file operation here and for the containment
            // check.
            string glyphsRootDir = PathAccessor.Qualify(GlyphsRootDirectory);
            if (_package != null)
            {
                try
                {//Moving the old glyphs folder aside to a temp folder.  This way if anything goes whack the old
                    //glyphs can be restored to their original locations.  We cannot afford to kill the old glyphs b/c the old software manifest will remain on disk until the new download fi-
                    //-nishes.
                    if (Directory.Exists(glyphsRootDir))
                    {
                        // Any stale backup is removed first, because Directory.Move throws when
                        // the destination already exists.
                        if (Directory.Exists(glyphsRootDir + "_TEMP"))
                        {
                            Directory.Delete(glyphsRootDir + "_TEMP", true);
                        }
                        Directory.Move(glyphsRootDir, glyphsRootDir + "_TEMP");
                    }
                    //Iterate through package  and skip package if something fails
                    foreach (ContentSearchStarter cs in _package.SearchStarters)
                    {

                        string glyphURL = cs.GlyphURL;
                        // The local file is always named glyph.png under a folder named after the
                        // starter, e.g. <root>\Deals\glyph.png.
                        string local = string.Format("{0}\\{1}\\glyph.png", glyphsRootDir, cs.Name);

                        // A starter name such as "..\x" resolves to a sibling of the root and
                        // fails this check. It counts as a failure, which later triggers the
                        // restore of the old folder.
                        if (!IsWithinDirectory(glyphsRootDir, local))
                        {
                            Log.LogWarn("Search starter name \"{0}\" does not resolve to a folder under \"{1}\". Glyph not downloaded.", cs.Name, glyphsRootDir);
                            failures++;
                            continue;
                        }
                        
                        // A failed download is counted but the loop goes on, so every starter is
                        // attempted and all failures are totalled.
                        if(!DownloadGlyph(glyphURL, local))
                        {
                            failures++;
                        }
                        
                        //grab the filter directive glyph csIndex
                        
                        glyphURL = Velneto.RetailPlatform.ContentService.ContentService.AppendSpecialSuffixToGlyphFilename(glyphURL);
                        local = Velneto.RetailPlatform.ContentService.ContentService.AppendSpecialSuffixToGlyphFilename(local);

                        if (!DownloadGlyph(glyphURL, local))
                        {
                            failures++;
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    // An exception counts as a failure, so the finally block restores the old
                    // glyphs.
                    Status = false;
                    failures++;
                    Log.LogErr("Exception caught in DownLoadGlyphs.  msg={0}", ex.Message);
                }
                finally
                {
                    //were there any failures downloading glyphs?
                    if (failures > 0)
                    {
                        //yes the move back to old files and leave
                        if (Directory.Exists(glyphsRootDir))
                        {
                            Directory.Delete(glyphsRootDir, true);
                        }
                        if (Directory.Exists(glyphsRootDir + "_TEMP"))
                        {
                            Directory.Move(glyphsRootDir + "_TEMP", glyphsRootDir);
                        }
                        Status = false;
                    }
                    else
                    {
                        //no then delete old files
                        if (Directory.Exists(glyphsRootDir + "_TEMP"))
                        {
                            Directory.Delete(glyphsRootDir + "_TEMP", true);
                        }
                        Status = true;
                    }
                }
            }
            Log.LogDebug("Leaving DownloadGlyphs with result={0}.  Download Failures={1}.", Status.ToString(),failures);
            return Status;
        }

        /// <summary>
        /// A backslash is appended to the root before normalising, so root C:\G does not match
        /// C:\Glyphs2\a. The comparison ignores case.
        /// </summary>
        private static bool IsWithinDirectory(string rootDirectory, string path)
        {
            string root = Path.GetFullPath(rootDirectory + "\\");
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Any download exception is logged and turned into false, so a single bad glyph never
        /// stops the loop in DownloadGlyphs.
        /// </summary>
        private bool DownloadGlyph(string glyphURL, string localGlyphPath)
        {
            try
            {
                if (_httpDownloader == null)
                {
                    _httpDownloader = new HttpDownloader();
                }
                _httpDownloader.DownloadFile(glyphURL, localGlyphPath);
                return true;
            }
            catch (Exception ex)
            {
                Log.LogDebug("Exception caught while attempting to download glyph. msg={0}", ex.Message);
                Log.LogWarn("Failed to download glyph from \"{0}\" to \"{1}\".", glyphURL, localGlyphPath);
            }

            return false;
        }

        /// <summary>
        /// Pushes the converted package through ContentServiceClient. The submitter is _submitterId
        /// when one was given, otherwise AppId. It returns false when there is no package or it has
        /// no categories or starters. Exceptions from the push are not caught here.
        /// </summary>
        public bool InstallPackage()
        {
            Log.LogDebug("Entering InstallPackage. Number of Categories={0}, Number of Search Starters={1}.",
                _package!=null?_package.ContentCategories.Count:0, _package!=null?_package.SearchStarters.Count:0);
            bool Status = true;
            
            string submitter = _submitterId != null ? _submitterId : AppId;
            if (_package != null && _package.ContentCategories.Count > 0 && _package.SearchStarters.Count > 0)
            {
                ContentServiceClient.ContentServiceClient Content = new ContentServiceClient.ContentServiceClient();
                Content.PutCategorizedSearchStartersPkg(ConvertPackage(_package, GlyphsRootDirectory), submitter, CountryCode);
            }
            else
            {
                Status = false;
            }
            Log.LogDebug("Leaving InstallPackage() with result={0}.", Status.ToString());
            return Status;
        }

        /// <summary>
        /// Copies the package into the service's types. It builds arrays of categories, starters,
        /// category-to-starter links and submitter-to-category links, plus a translation table. Ids
        /// and roll-on/off days are converted with Convert.ToInt32, so a value that cannot be
        /// converted throws and aborts the install.
        /// </summary>
        private Svc.CategorizedContentSearchStartersPkg ConvertPackage(CategorizedContentSearchStartersPkg package, string rootGlyphDirectory)
        {
            Log.LogDebug("Entering ConvertPackage.");
            Svc.CategorizedContentSearchStartersPkg pkg = new Svc.CategorizedContentSearchStartersPkg();
            
            //Convert Categories
            List<Svc.ContentCategorySearchStarterInfo> cats = new List<Svc.ContentCategorySearchStarterInfo>();
            Svc.ContentCategorySearchStarterInfo catinfo;
            foreach (ContentSearchStarterCategory cat in package.ContentCategories)
            {
                catinfo = new Svc.ContentCategorySearchStarterInfo();
                catinfo.ContentCategoryId = Convert.ToInt32(cat.Id);
                catinfo.ContentCategoryName = cat.Name;
                cats.Add(catinfo);
            }
            pkg.ContentCategories = cats.ToArray();

            //Convert SearchStarters
            List<Svc.ContentSearchStarterInfo> starters = new List<Svc.ContentSearchStarterInfo>();
            Svc.ContentSearchStarterInfo stinfo;
            string glyphloc;
            foreach (ContentSearchStarter starter in package.SearchStarters)
            {
                stinfo = new Svc.ContentSearchStarterInfo();
                // The path is the root directory, then the starter name, then the file name from
                // the URL. For example, URL .../abc.png with name Deals gives
                // <root>\Deals\abc.png.
                glyphloc = rootGlyphDirectory + "\\" + starter.Name + "\\" + Path.GetFileName(starter.GlyphURL);
                stinfo.GlyphURL = glyphloc;
                stinfo.Id = Convert.ToInt32(starter.Id);
                // Only the exact string "true" enables a starter. "True" or "1" give false.
                stinfo.isEnabled = starter.IsEnabled == "true";
                stinfo.LongDescTextFile = starter.LongDescTextFile;
                stinfo.Name = starter.Name;
                stinfo.ShortDescTextFile = starter.ShortDescTextFile;
                stinfo.SearchFilterString = starter.Filters;
                // A null or empty day means no roll-off. Any other value is parsed, and "abc"
                // would throw FormatException.
                stinfo.RollOffDayOfYear = string.IsNullOrEmpty(starter.RollOffDayOfYear)? (int?)null : Convert.ToInt32(starter.RollOffDayOfYear);
                stinfo.RollOnDayOfYear = string.IsNullOrEmpty(starter.RollOnDayOfYear) ? (int?)null : Convert.ToInt32(starter.RollOnDayOfYear);
                starters.Add(stinfo);
            }
            pkg.SearchStarters = starters.ToArray();

            //Handle Category to SearchStarter xref mappings
            List<Svc.CategoryToSSXref> xrefs = new List<Svc.CategoryToSSXref>();
            Svc.CategoryToSSXref xref;
            foreach (ContentCategoryToSearchStarterMapping cstMap in package.CategoryToSearchStarterXrefs)
            {
                xref = new Svc.CategoryToSSXref();
                xref.CategoryId = Convert.ToInt32(cstMap.CategoryId);
                xref.IsEnabled = cstMap.IsEnabled;
                xref.IsEnabledAfterRolloff = cstMap.IsEnabledAfterRollOff;
                xref.SortOrder = cstMap.SortOrder;
                xref.StarterId = Convert.ToInt32(cstMap.SearchStarterId);
                xrefs.Add(xref);
            }
            pkg.CategoryToSSMap = xrefs.ToArray();

            //Handle submitter to category xref mappings
            List<Svc.SubmitterToCategoryXRef> submitterToXrefs = new List<Svc.SubmitterToCategoryXRef>();
            Svc.SubmitterToCategoryXRef submitterToXref;
            foreach (ContentCategoryMapping submitterMap in package.SubmitterToContentCategoryXrefs)
            {
                submitterToXref = new Svc.SubmitterToCategoryXRef();
                submitterToXref.CategoryId = Convert.ToInt32(submitterMap.CategoryId);
                submitterToXref.IsEnabled = submitterMap.IsEnabled;
                submitterToXref.SortOrder = submitterMap.SortOrder;
                submitterToXref.SubmitterId = submitterMap.SubmitterId;
                submitterToXrefs.Add(submitterToXref);
            }
            pkg.SubmitterToCategoryMap = submitterToXrefs.ToArray();
            
            //Handle translated strings mapping
            pkg.TranslatedStrings = new Dictionary<int, Dictionary<string, string>>();
            foreach (Translation trans in package.TranslatedStrings)
            {
                if (!pkg.TranslatedStrings.ContainsKey(trans.Language))
                {
                    pkg.TranslatedStrings[trans.Language] = new Dictionary<string,string>();
                }
                pkg.TranslatedStrings[trans.Language][trans.LookupKey] = trans.Text;
            }
            Log.LogDebug("Leaving ConvertPackage().");
            return pkg;
        }
        /// <summary>
        /// Builds a Basic scheme header value: "Basic " plus base64 of the UTF-8 text user:pass.
        /// For example, user "a" and pass "b" give "Basic YTpi".
        /// </summary>
        public string Auth(string user, string pass)
        {
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + pass));
        }

        #region InterfaceMembers
        /// <summary>
        /// Writes the version token to the software manifest, but only when the manager reports
        /// Enabled, and always writes it to the versions table. Any exception is logged and
        /// reported as false instead of being thrown.
        /// </summary>
        public bool UpdateSearchStarterVersionTokenInSoftwareManifestAndDB(string searchStartersVersionToken)
        {
            bool status = true;
            try
            {
                ISoftwareManifestSupport factory = new SoftwareManifestManager();

                if (factory.Enabled)
                {
                    IManifestEntry entry
                            = new ManifestEntry(new SoftwareID(SearchStartersManifestEntryTitle));

                    // The token is stored both as the Version object and as VersionStr on the same
                    // software id.
                    entry.ISoftwareID.Version = (object) searchStartersVersionToken;
                    entry.Category = Category.ContentService;
                    entry.InstallMechanism = InstallMechanism.MSI;
                    entry.RetainOnUpgrade = true;
                    entry.ISoftwareID.VersionStr = searchStartersVersionToken;
                    factory.UpdateEntry(entry);
                    Log.LogDebug("Software Manifest updated for Content Search Starters (version = {0})", searchStartersVersionToken);
                }
                // An existing row is updated in place. Otherwise a new row is added to the
                // "Versions" set, and SaveChanges commits either case.
                Version v = DLX.FindVersionEntry(ContentSearchStatersVersionKey);
                if (v != null)
                {
                    v.version1 = searchStartersVersionToken;
                }
                else
                {
                    v = Version.CreateVersion(ContentSearchStatersVersionKey, searchStartersVersionToken);
                    DLX.AddObject("Versions", v);
                }
                DLX.SaveChanges();
            }
            catch (Exception ex)
            {
                Log.LogErr("Failed to update Content Search Starters version in software manifest/version table msg={0}", ex.Message);
                status = false;
            }
            return status;
        }
        #endregion
    }
}
