using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Newtonsoft.Json;
using Velneto.RetailPlatform.Logging;
using System.Text;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This helper class sorts the menus when an updated category order configuration is downloaded from StoreGpAPI.
    /// Reads temporary configuration file to extract display settings for categories and sub categories.
    /// Update menu configuration with new sort order.
    /// Downloads graphics for new categories.
    /// </summary>
    public class CategorySortingHelper : IConsumeJson
    {
        #region Constants required for reading MenuManager.xml

        private const string MAIN_MENU_SETTINGS_CONFIG = "MainMenuSettings";
        private const string MENU_CONFIG = "MenuManagerWritable\\Menus";
        private const string MENU_ITEMS_CONFIG = "MenuManagerWritable\\MenuItems";
        private const string MENU_BASE_ROOT = "baseRoot";
        private const string MENU_CLO_MAIN = "[SUPERCAT-CLO]";
        private const string MENU_CLO_BASE = "SUPERCAT-CLO-baseRoot";

        #endregion

        private const string TEMP_SUFFIX = "_TEMP";
        private const string READY_SUFFIX = "_READY";
        private const string MENU_MANAGER_FILE = "MenuManager.xml";
        private const string MENU_MANAGER_ORIG_FILE = "MenuManager_original.xml";
        private const string CATEGORY_SORTING_FILE = "CategorySorting.json";
        private const string CATEGORY_SORTING_ORIG_FILE = "CategorySorting_original.json";
        private const string DOWNLOAD_SERVICE_CONFIG = "ConfigurationDownloadService";
        private const string CATEGORY_SORTING_CONFIG_KEY = "CategorySortingConfigData";


        #region Private fields

        private readonly LoggingHelper _logger;
        private readonly Dictionary<string, List<string>> _imageUrls = new Dictionary<string, List<string>>();
        private readonly List<string> _originalCategoryIDS = new List<string>();
        private string _bitmapsDirectory;
        private string _previouslyDownloadedJSONFile;
        private string _originalInstalledJSONFile;

        #endregion


        #region Constructor

        public CategorySortingHelper()
        {
            _logger = new LoggingHelper("CategorySortingHelper");
            
        }

        #endregion

        #region Database table helper deserialized classes

        protected class RootObject
        {
            public List<Config> Config { get; set; }
        }

        protected class Config
        {
            public ConfigData ConfigData { get; set; }
            public string ConfigID { get; set; }
            public string ConfigType { get; set; }
        }
        
        protected class ConfigData
        {
            public string ID { get; set; }
            public List<CategoryData> Categories { get; set; }
        }

        protected class CategoryData
        {
            public string ID { get; set; }
            public string Text { get; set; }
            public string ImageURL { get; set; }
            public string BannerText { get; set; }
            public string BannerStartDate { get; set; }
            public string BannerEndDate { get; set; }

            public List<CategoryData> Categories { get; set; }
            public bool HasCategories
            {
                get
                {
                    return Categories != null && Categories.Count > 0;
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This function will be called after a new json file is downloaded and sorts menus.
        /// The function should handle exceptions.
        /// </summary>
        /// <param name="jsonFilename">file name of the json file downloaded from StoreGpAPI</param>
        public void DoWork(string jsonFilename)
        {
            try
            {
                if (!File.Exists(jsonFilename))
                {
                    _logger.LogErr("Invalid JSON file");
                    return;
                }

                PrepareForUpdating();

                GetCurrentCategoriesAndGraphics();

                List<CategoryData> categories = GetCategoriesFromJSON(jsonFilename);
                if (categories != null)
                {
                    _logger.LogInfo("Start updating categories");

                    UpdateCategoriesOrder(categories);

                    _logger.LogInfo("Finished updating categories");

                    // download the graphics
                    bool bDownloadSuccessfulOrNotNeeded = false;
                    Dictionary<string, GraphicDownloadData> downloadData = GetGraphicsToDownload(categories);
                    if (downloadData.Count > 0)
                    {
                        bDownloadSuccessfulOrNotNeeded = DownloadGraphics(downloadData);

                        if (bDownloadSuccessfulOrNotNeeded)
                        {
                            _logger.LogInfo("Downloaded {0} graphics", downloadData.Count);
                        }
                    }

                    if (downloadData.Count == 0 | bDownloadSuccessfulOrNotNeeded)
                    {
                        // move the previously downloaded json file to a backup folder
                        StoreAsCurrentConfiguration(jsonFilename);
                    }
                    else
                    {
                        // rollback and erase the hash and eTag code that we previously stored so that menu sort can be re-downloaded
                        Cfg.SetString(DOWNLOAD_SERVICE_CONFIG + "\\\\" + CATEGORY_SORTING_CONFIG_KEY, "JsonEtag", String.Empty);
                    }
                }
                else
                {
                    _logger.LogErr("No categories to update");
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occured while processing a new json file: {0}. {1}", jsonFilename, ex.ToString());
            }

        }

        /// <summary>
        /// Copy from _READY proudct small graphics folder to small and medium graphics folder
        /// </summary>
        public void CopyDownloadedGraphics()
        {
            string sourceDirectory = ReadyBitmapsDirectory;
            if (!String.IsNullOrEmpty(sourceDirectory) && Directory.Exists(sourceDirectory))
            {
                // fetch files from _READY
                DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourceDirectory);

                string destDirectoryPath = BitmapsDirectory;
                if (!string.IsNullOrWhiteSpace(destDirectoryPath))
                {
                    // set destination directory read/write mode
                    DirectoryInfo destDirectoryInfo = new DirectoryInfo(destDirectoryPath);
                    destDirectoryInfo.Attributes &= ~FileAttributes.ReadOnly;

                    // copy files one-by-one
                    foreach (FileInfo sourceFileInfo in sourceDirectoryInfo.GetFiles())
                    {
                        StringBuilder destPathBuilder = new StringBuilder(destDirectoryPath);
                        destPathBuilder.Append("\\");
                        destPathBuilder.Append(sourceFileInfo.Name);
                        string combinedDestPath = destPathBuilder.ToString();

                        try
                        {
                            if (File.Exists(combinedDestPath))
                            {
                                FileHelper.DeleteFile(combinedDestPath, _logger);
                            }

                            // overwrite if exists
                            File.Copy(sourceFileInfo.FullName, combinedDestPath);
                        }
                        catch (System.Exception ex)
                        {
                            _logger.LogErr("Exception overwriting file: {0}. {1}", combinedDestPath, ex.ToString());
                        }
                    }

                    // cleanuP _READY directory after copy
                    FileHelper.DeleteDirectory(sourceDirectory, _logger);
                }
            }
        }

        /// <summary>
        /// Directory for the graphics that are downloaded from StoreGP and ready to be copied to the non-writable graphics folder
        /// </summary>
        public string ReadyBitmapsDirectory
        {
            get
            {
                string bitmapsDirecoty = BitmapsDirectory;
                if (!string.IsNullOrEmpty(bitmapsDirecoty))
                {
                    bitmapsDirecoty = String.Concat(bitmapsDirecoty, READY_SUFFIX);
                }

                return bitmapsDirecoty;
            }
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Prepare for downloading graphics and updating the menu templates.
        /// </summary>
        private void PrepareForUpdating()
        {
            string physicalPath = PathAccessor.GetPath("KPKXLCategorySorting");
            _previouslyDownloadedJSONFile = physicalPath + "\\\\" + CATEGORY_SORTING_FILE;
            _originalInstalledJSONFile = physicalPath + "\\\\" + CATEGORY_SORTING_ORIG_FILE;

            // only back up MenuManager on the first download
            BackupMenuManagerOnInitialDownload();

            // erase the _READY folder if it exists
            string readyBitmapDirectory = ReadyBitmapsDirectory;
            if (!string.IsNullOrEmpty(readyBitmapDirectory))
            {
                if (Directory.Exists(readyBitmapDirectory))
                {
                    FileHelper.DeleteDirectory(readyBitmapDirectory, _logger);
                }
            }

        }

        /// <summary>
        /// Collect the information from the currently installed JSON file and 
        /// the previously downloaded (not yet installed) JSON file
        /// </summary>
        private void GetCurrentCategoriesAndGraphics()
        {
            // if there was an originally installed JSON file then use that as the core for all currently installed categories
            if (!string.IsNullOrWhiteSpace(_originalInstalledJSONFile) && File.Exists(_originalInstalledJSONFile))
            {
                BuildOriginalCategoryIDList(_originalInstalledJSONFile);
            }
            else if (!string.IsNullOrWhiteSpace(_previouslyDownloadedJSONFile) && File.Exists(_previouslyDownloadedJSONFile))
            {
                // installed json file not available (no original json file yet) so get the currently installed categories from the previously downloaded JSON file
                BuildOriginalCategoryIDList(_previouslyDownloadedJSONFile);
            }

            // prepare the list of graphics that would be downloaded by comparing versus
            // the previously downloaded (yet not installed) JSON file
            if (!string.IsNullOrWhiteSpace(_previouslyDownloadedJSONFile) && File.Exists(_previouslyDownloadedJSONFile))
            {
                BuildOriginalImageURLDictionary(_previouslyDownloadedJSONFile);
            }
        }

        private void BackupMenuManagerOnInitialDownload()
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder(PathAccessor.SystemBase);
                strBuilder.Append("\\Config");
                string configDir = strBuilder.ToString();

                // append MenuManager_original.xml
                strBuilder = new StringBuilder(configDir);
                strBuilder.Append("\\");
                strBuilder.Append(MENU_MANAGER_ORIG_FILE);
                string originalMenuManagerFilePath = strBuilder.ToString();

                // check if the original file is there
                if (!File.Exists(originalMenuManagerFilePath))
                {
                    // original file not there, copy over to the original menu manager file
                    strBuilder = new StringBuilder(configDir);
                    strBuilder.Append("\\");
                    strBuilder.Append(MENU_MANAGER_FILE);
                    string menuManagerFilePath = strBuilder.ToString();

                    File.Copy(menuManagerFilePath, originalMenuManagerFilePath);
                }

            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occured while backing up MenuManager.xml file: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Move the downloaded json file to a backup folder
        /// </summary>
        /// <param name="jsonFileName">Json file name to be stored</param>
        private void StoreAsCurrentConfiguration(string jsonFileName)
        {
            if (!string.IsNullOrWhiteSpace(_previouslyDownloadedJSONFile) && File.Exists(_previouslyDownloadedJSONFile))
            {

                // copy the original config file over
                if (!string.IsNullOrWhiteSpace(_originalInstalledJSONFile) && !File.Exists(_originalInstalledJSONFile))
                {
                    File.Copy(_previouslyDownloadedJSONFile, _originalInstalledJSONFile);
                }

                FileHelper.DeleteFile(_previouslyDownloadedJSONFile, _logger);

                File.Copy(jsonFileName, _previouslyDownloadedJSONFile);
            }

        }

        /// <summary>
        /// Extract the Json categories from the file
        /// </summary>
        /// <returns>A list of categories found in the Jason document</returns>
        private List<CategoryData> GetCategoriesFromJSON(string jsonFilename)
        {
            List<CategoryData> categoryDataList = null;

            string jsonString = null;
            using (StreamReader reader = new StreamReader(jsonFilename))
            {
                jsonString = reader.ReadToEnd();
            }

            RootObject root = JsonConvert.DeserializeObject<RootObject>(jsonString);

            if (root != null && root.Config != null)
            {
                foreach (Config config in root.Config)
                {
                    if (config.ConfigData != null)
                    {
                        categoryDataList = config.ConfigData.Categories;
                        break;
                    }
                }
            }

            return categoryDataList;
        }


        /// <summary>
        /// Update menus in KPKXL to match the new order in StoreGP
        /// readjust root2-genesis, [SUPERCAT-noname], [SUPERCAT-CLO] menus
        /// </summary>
        /// <param name="categories">List of categories extracted from Json config file</param>
        private void UpdateCategoriesOrder(List<CategoryData> categories)
        {
            /////////// Updates to MAIN CATEGORIES ///////////////

            // Find the root categories - get the array of categories belonging to baseRoot config
            string mainMenuIdsCSV = Cfg.GetString(MENU_CONFIG, MENU_BASE_ROOT, "[products-mobile],[online-order2]");
            StringBuilder mainMenuBuilder = new StringBuilder(mainMenuIdsCSV + ",");

            // adjust [SUPERCAT-noname] order that is configured
            foreach (CategoryData category in categories)
            {
                // gather ids
                if (!string.IsNullOrWhiteSpace(category.ID))
                {
                    mainMenuBuilder.Append(category.ID + ",");
                }

                // recursively adjust subcategory menu order
                UpdateCategoryOrder(category);
            }

            // now find the previous configured items that are not pushed via StoreGP config
            // add them back to the end of the main menu list so that they still show up in a menu
            string catMenuCsvName = Cfg.GetString(MAIN_MENU_SETTINGS_CONFIG, "MenuManager", "root2-genesis");
            string configMenuCatagoryIdsCSV = Cfg.GetString(MENU_CONFIG, catMenuCsvName);

            if (!string.IsNullOrWhiteSpace(configMenuCatagoryIdsCSV))
            {
                string[] idsFromConfig = configMenuCatagoryIdsCSV.Split(',');
                foreach (string idFromConfig in idsFromConfig)
                {
                    // not newly built and not originally installed
                    if (!mainMenuBuilder.ToString().Contains(idFromConfig) && !_originalCategoryIDS.Contains(idFromConfig))
                    {
                        _logger.LogInfo("Adding category to end of list: {0}", idFromConfig);

                        mainMenuBuilder.Append(idFromConfig + ",");
                    }
                }
            }

            // update [SUPERCAT-noname] menu order
            string updatedCatMenuIds = mainMenuBuilder.ToString().TrimEnd(',');
            Cfg.SetString(MENU_CONFIG, catMenuCsvName, updatedCatMenuIds);
        }


        /// <summary>
        /// Recursively goes through the categories list to update the specified menu order
        /// Update menu manager configurations with the menu order and any menu items found in the json file.
        /// </summary>
        private void UpdateCategoryOrder(CategoryData category)
        {
            if (!string.IsNullOrWhiteSpace(category.ID) && category.HasCategories)
            {
                ///////// update original categories to the config ///////////////
                
                // CategorySort order should only differ from the original KPKXL configuration on sub menus that are chosen to be configurable
                // So, here is where we reflect the original category configuration versus the new order

                // start with a placeholder since we still do not want the menu to be empty if a
                // StoreGP config file sends the empty list
                string placeHolder = null;
                if (category.ID == MENU_CLO_MAIN)
                {
                    placeHolder = Cfg.GetString(MENU_CONFIG, MENU_CLO_BASE, "[CAT-CLO-products-mobile]");
                }

                StringBuilder strBuilder = string.IsNullOrWhiteSpace(placeHolder) ? new StringBuilder() : new StringBuilder(placeHolder + ",");

                // update order
                foreach (CategoryData sortCategory in category.Categories)
                {
                    // gather ids
                    if (!string.IsNullOrWhiteSpace(sortCategory.ID))
                    {
                        strBuilder.Append(sortCategory.ID + ",");
                    }

                    // adjust sorting recursively
                    UpdateCategoryOrder(sortCategory);
                }

                // now find the previous configured items that are not pushed via StoreGP config
                // add them back to the end of the menu list so that they still show up in a menu
                string configMenuIDsCSV = Cfg.GetString(MENU_CONFIG, category.ID);
                if (!string.IsNullOrWhiteSpace(configMenuIDsCSV))
                {
                    string[] idsFromConfig = configMenuIDsCSV.Split(',');
                    foreach (string idFromConfig in idsFromConfig)
                    {
                        // not newly built and not originally installed
                        if (!strBuilder.ToString().Contains(idFromConfig) && !_originalCategoryIDS.Contains(idFromConfig))
                        {
                            _logger.LogInfo("Adding subcategory to end of list: {0}", idFromConfig);

                            strBuilder.Append(idFromConfig + ",");
                        }
                    }
                }

                string updatedIds = strBuilder.ToString().TrimEnd(',');

                Cfg.SetString(MENU_CONFIG, category.ID, updatedIds);
            }
        }


        /// <summary>
        /// Go through a list of categories and return a list of ImageURLs
        /// that need to be downloaded (only if changed from original or don't exist)
        /// </summary>
        private Dictionary<string, GraphicDownloadData> GetGraphicsToDownload(List<CategoryData> categories)
        {
            Dictionary<string, GraphicDownloadData> returnList = new Dictionary<string, GraphicDownloadData>();

            foreach (CategoryData category in categories)
            {
                Dictionary<string, GraphicDownloadData> returnedList = GetGraphicsToDownload(category);
                if (returnedList != null && returnedList.Count > 0)
                {
                    foreach (string key in returnedList.Keys)
                    {
                        if (!returnList.Keys.Contains(key))
                        {
                            returnList.Add(key, returnedList[key]);
                        }
                    }
                }
            }

            return returnList;
        }


        /// <summary>
        /// Recursively through list of Categories and sub categories
        /// Collect the new image if it does not exist (temporarily) and if is different from the previous download
        /// </summary>
        private Dictionary<string, GraphicDownloadData> GetGraphicsToDownload(CategoryData category)
        {
            Dictionary<string, GraphicDownloadData> returnList = new Dictionary<string, GraphicDownloadData>();

            if (category != null)
            {
                try
                {
                    // default image - only if not yet exist
                    string localFilePath = !string.IsNullOrWhiteSpace(category.ID) && !string.IsNullOrWhiteSpace(category.ImageURL) ? GetApplicationBitmapFilePath(category.ID) : null;

                    // can't download graphic when the directory doesn't exist
                    if (!string.IsNullOrWhiteSpace(localFilePath))
                    {
                        // image has changed, or new file, or downloaded image removed
                        if (!_imageUrls.ContainsKey(category.ID) || !_imageUrls[category.ID].Contains(category.ImageURL) || !File.Exists(localFilePath))
                        {
                            // Store the latest image URL for the category in the dictionary
                            if (_imageUrls.ContainsKey(category.ID))
                            {
                                _imageUrls[category.ID].Add(category.ImageURL);
                            }
                            else
                            {
                                _imageUrls[category.ID] = new List<string>() { category.ImageURL };
                            }

                            if (!returnList.Keys.Contains(category.ID))
                            {
                                returnList.Add(category.ID, new GraphicDownloadData() {ImageURL = category.ImageURL, ApplicationBitmapFilePath = localFilePath});
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                    _logger.LogErr("Exception occured while downloading file: {0}. {1}", category.ID, ex.ToString());
                }
                finally
                {
                    //  check whether some of the categories are sub categories, if so go through them
                    if (category.HasCategories)
                    {
                        foreach (CategoryData subCategory in category.Categories)
                        {
                            Dictionary<string, GraphicDownloadData> returnedList = GetGraphicsToDownload(subCategory);
                            if (returnedList != null && returnedList.Count > 0)
                            {
                                foreach (string key in returnedList.Keys)
                                {
                                    if (!returnList.Keys.Contains(key))
                                    {
                                        returnList.Add(key, returnedList[key]);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return returnList;
        }


        /// <summary>
        /// Download all changed (or new) graphics that are not yet installed
        /// </summary>
        private bool DownloadGraphics(Dictionary<string, GraphicDownloadData> downloadData)
        {
            string tempBitmapDirectory = TemporaryBitmapsDirectory;
            if (!string.IsNullOrEmpty(tempBitmapDirectory))
            {
                // prepare the temp directory
                if (Directory.Exists(tempBitmapDirectory))
                {
                    FileHelper.DeleteAllFiles(tempBitmapDirectory, _logger);
                }
                else
                {
                    Directory.CreateDirectory(tempBitmapDirectory);
                }

                // start the downloading process
                var httpDownloader = new HttpDownloadHelper();
                foreach (string catId in downloadData.Keys)
                {
                    try
                    {
                        GraphicDownloadData downData = downloadData[catId];
                        string tempFilePath = tempBitmapDirectory + "\\\\" + Path.GetFileName(downData.ApplicationBitmapFilePath);

                        httpDownloader.DownloadFile(downData.ImageURL, tempFilePath);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception occured while downloading file: {0}. {1}", catId, ex.ToString());

                        // error occurred, remove all files in the temp directory
                        Directory.Delete(tempBitmapDirectory, true);

                        return false;
                    }
                }

                // move the temp directory to _READY directory if all images are downloaded successfully
                Directory.Move(tempBitmapDirectory, ReadyBitmapsDirectory);
            }
            else
            {
                _logger.LogErr("Invalid graphic temporary bitmaps directory");
            }

            return true;
        }

        /// <summary>
        /// Builds a dictionary of the image URLs from the json file that was previously downloaded
        /// (i.e. an image won't be downloaded again, unless it changed)
        /// </summary>
        /// <param name="jsonFileName">Original json file name</param>
        private void BuildOriginalImageURLDictionary(string jsonFileName)
        {
            try
            {
                List<CategoryData> categories = GetCategoriesFromJSON(jsonFileName);

                if (categories != null)
                {
                    foreach (CategoryData category in categories)
                    {
                        BuildOriginalImageURLDictionaryByCategory(category);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occured while building original image URL dictionary: {0}. ", ex.ToString());
            }
        }

        private void BuildOriginalImageURLDictionaryByCategory(CategoryData category)
        {
            if (category != null)
            {
                if (!string.IsNullOrWhiteSpace(category.ID) && !string.IsNullOrWhiteSpace(category.ImageURL))
                {
                    // Store the original image URL for the category in the dictionary
                    if (_imageUrls.ContainsKey(category.ID))
                    {
                        if (!_imageUrls[category.ID].Contains(category.ImageURL))
                        {
                            _imageUrls[category.ID].Add(category.ImageURL);
                        }
                    }
                    else
                    {
                        _imageUrls[category.ID] = new List<string> {category.ImageURL};
                    }
                }

                if (category.Categories != null && category.Categories.Count > 0)
                {
                    foreach (CategoryData subCategory in category.Categories)
                    {
                        BuildOriginalImageURLDictionaryByCategory(subCategory);
                    }
                }
            }
        }

        private void BuildOriginalCategoryIDList(string jsonFileName)
        {
            try
            {
                List<CategoryData> categories = GetCategoriesFromJSON(jsonFileName);
                if (categories != null)
                {
                    foreach (CategoryData category in categories)
                    {
                        BuildOriginalCategoryIDListByCategory(category);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occured while building original category list: {0}. ", ex.ToString());
            }
        }

        private void BuildOriginalCategoryIDListByCategory(CategoryData category)
        {
            if (category != null)
            {
                if (!string.IsNullOrWhiteSpace(category.ID) && !_originalCategoryIDS.Contains(category.ID))
                {
                    _originalCategoryIDS.Add(category.ID);
                }

                if (category.HasCategories)
                {
                    foreach (CategoryData subCategory in category.Categories)
                    {
                        BuildOriginalCategoryIDListByCategory(subCategory);
                    }
                }
            }
        }


        private string GetApplicationBitmapFilePath(string categoryID)
        {

            string singleCategory = null;
            if (categoryID.Contains(","))
            {
                string[] idArray = categoryID.Split(',');
                singleCategory = idArray[0];
            }
            else
            {
                singleCategory = categoryID;
            }

            string bitmapName = Cfg.GetString(MENU_ITEMS_CONFIG + "\\\\" + singleCategory + "\\\\GUI", "CategoryKey");
            if (string.IsNullOrEmpty(bitmapName))
            {
                bitmapName = Cfg.GetString(MENU_ITEMS_CONFIG + "\\\\" + singleCategory + "\\\\GUI", "CategoryItemKey");
            }

            return MediaSupport.Instance.GetBitmapPath(bitmapName, false);
        }

        /// <summary>
        /// Directory for the temporary work space (to downlaod the images into)
        /// </summary>
        private string TemporaryBitmapsDirectory
        {
            get
            {
                string bitmapsDirecoty = BitmapsDirectory;
                if (!string.IsNullOrEmpty(bitmapsDirecoty))
                {
                    bitmapsDirecoty = String.Concat(bitmapsDirecoty, TEMP_SUFFIX);
                }

                return bitmapsDirecoty;
            }
        }

        /// <summary>
        /// Directory for the current (non-writable) graphics
        /// </summary>
        private string BitmapsDirectory
        {
            get
            {
                if(_bitmapsDirectory == null)
                {
                    _bitmapsDirectory = PathAccessor.GetPath("bitmaps-root") + "\\" + PathAccessor.GetPath("media-size");
                }

                return _bitmapsDirectory;
            }
        }

        /// <summary>
        /// Private class to hold data for downloading images
        /// </summary>
        private class GraphicDownloadData
        {
            public string ImageURL { get; set; }
            public string ApplicationBitmapFilePath { get; set; }
        }

        #endregion
    }
}
