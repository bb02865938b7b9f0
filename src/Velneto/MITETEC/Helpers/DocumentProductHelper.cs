using System;
using System.Collections;
using System.IO;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.ApplicationControllers;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.PrintScanner;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.MITETEC.Helpers
{
    public class DocumentProductHelper
    {
        /// <summary>
        /// Config Group that stores the EntryIDs that are used for the different DocumentSize and DocumentMode combinations
        /// </summary>
        const string DocumentPrintSettingsPrivate = @"DocumentPrintSettingsPrivate\";
        /// <summary>
        /// Config of Drive Letters
        /// </summary>
        const string DRIVE_LETTERS = @"ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        const int DEFAULT_JPEG_COMPRESSION = 100;
        /// <summary>
        /// Contains config's for the PDF output
        /// </summary>
        const string DocumentScanSettingsPrivate = "DocumentScanSettingsPrivate";
        /// <summary>
        /// PDF Config for Scan and Molecule to Print
        /// </summary>
        const string PDFOutput = "PDFOutput";
        /// <summary>
        /// Key for Flatbed JPEG Compression level
        /// </summary>
        const string FlatbedKey = "FlatbedJPEGCompression";
        /// <summary>
        /// Key for RPS JPEG Compression level
        /// </summary>
        const string RPSKey = "RpsJPEGCompression";
        const string PictureCDArchive = "PictureCDArchive";
        const string ProductsListCfgPath = @"AppObjectsSettings\ProductInstanceFactory\ProductTagsList";
        const string BytesAvailablePerCDValueName = @"Bytes Available Per CD";
        static Velneto.RetailPlatform.Logging.LoggingHelper _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("DocumentProductHelper");

        /// <summary>
        /// Coordinates the creation of a ProductInstance given the product id.
        /// </summary>
        /// <param name="productID">ProductInstance ProductID</param>
        /// <param name="state">Used to get the application name for creation</param>
        /// <param name="mike">MIKE object used to create the product instance</param>
        /// <returns></returns>
        public static IProductInstance CreateProduct(string productID, State state, MIKE mike)
        {
            IProductInstance prod = null;

            try
            {
                string destinationID = ""; 
                string[] destinationsAvailable = null;
                string mediaType = (string)state["media-type"];
                string appName = (string)state["application-name"];
                if (null == appName)
                {
                    appName = "ScanDocumentToPrint";
                }

                string outputImmediacy = (string)state["output-immediacy"];
                bool isBTC = false;
                if ((null != outputImmediacy) && outputImmediacy.ToLower().Contains("btc"))
                {
                    isBTC = true;
                }

                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productID, mediaType, isBTC, out destinationsAvailable);
                if ((destinationsAvailable != null) && (destinationsAvailable.Length > 0))
                {
                    destinationID = destinationsAvailable[0];
                }

                int delSvcLevelID = 1;
                IDestinationServiceLevelInfo destinationSvcLevelInfo = DestinationServiceLevelHelper.GetDestinationServiceLevelInfo(productID, new string[] { destinationID }, null);
                if (null != destinationSvcLevelInfo)
                {
                    foreach (string availableDestination in destinationSvcLevelInfo.AvailableDestinations)
                    {
                        if (destinationSvcLevelInfo.ServiceLevelsForDestinations[destinationID].Count > 0)
                        {
                            delSvcLevelID = destinationSvcLevelInfo.ServiceLevelsForDestinations[destinationID][0].ServiceLevelTagMap.Key;
                            break;
                        }
                    }
                }

                prod = mike.CreateProduct(productID, destinationID, mediaType, appName, delSvcLevelID);
                
            }
            catch (Exception ex)
            {
                prod = null;
                _logger.LogErr("Exception creating a product instance: ", ex.ToString());
            }

            return prod;
        }

        /// <summary>
        /// Retrieve's the current device being captured to.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static string GetCurrentCaptureDevice(State state)
        {
            string deviceIdentifier = string.Empty;
            try
            {
                ISession taskSession = SessionManager.Instance.GetTaskSession(state.TaskId);
                Hashtable sessionState = (Hashtable)taskSession.GetBusinessObject("session-state");
                deviceIdentifier = (string)sessionState["current-capture-device"];
                if (string.IsNullOrEmpty(deviceIdentifier) && sessionState.ContainsKey("last-selected-capture-device"))
                {
                    deviceIdentifier = (string)sessionState["last-selected-capture-device"];
                    //reset it
                    sessionState["current-capture-device"] = deviceIdentifier;
                }
            }
            catch (Exception ex)
            {
                deviceIdentifier = null;
                _logger.LogErr("get_CurrentDeviceIdentifier - exception.{0}{1}", Environment.NewLine, ex);
            }
            return deviceIdentifier;
        }

        public static string GetInputSourceCollectionName(string collectionPrefix, MIKE mike)
        {
            string userLabel = string.Empty;
            try
            {
                // get the  number
                string count = "0";
                string[] collectionNames = mike.EnumInputSourceCollections();
                if (null != collectionNames)
                {
                    count = collectionNames.Length.ToString();
                }
                userLabel = collectionPrefix + count;
            }
            catch (Exception ex)
            {
                userLabel = "1";
                _logger.LogErr("GetInputSourceCollectionName - exception.{0}", ex);
            }
            return userLabel;
        }

        /// <summary>
        /// Retrieves the product ID for the provided printMode and pageSize
        /// </summary>
        /// <param name="printMode"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static string GetDocumentProductID(DocumentPrintMode printMode, DocumentPageSize pageSize)
        {
            return Cfg.GetString(DocumentPrintSettingsPrivate + pageSize.ToString(), printMode.ToString());
        }
        /// <summary>
        /// Removes parent folders from a path.  [ex., c:\temp\test.txt = test.txt]
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>Filename</returns>
        public static string StripLeadingFolders(string path)
        {
            // If invalid parameters, just abort
            if (path == null)
            {
                return null;
            }

            // Make sure all slashes are standardized first
            path = path.Replace('/', '\\');

            // If path is too small to have a valid path stripped, abort
            if (path.Length < 2)
            {
                return path;
            }

            // Find last backslash
            int lastIndex = path.LastIndexOf("\\");

            // If last backslash is within the path (between first and last character), grab the section following it
            if (lastIndex > 0)
            {
                return path.Substring(lastIndex + 1);

            }
            // If there aren't any valid backslashes in the path, but the path starts with a drive letter,
            // return the rest of the path following the drive letter (If it's the only thing in the path, return the empty string)
            else if ((DRIVE_LETTERS.IndexOf(path[0]) >= 0) && (path[1] == ':'))
            {
                if (path.Length == 2)
                {
                    return "";
                }
                return path.Substring(2);
            }

            // If there aren't any valid backslashes in the path, and there isn't a drive letter, return the whole path
            return path;
        }

        /// <summary>
        /// Removes the drive letter from a path (<drive letter>':' = '')
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>Remainder of path free from the drive letter</returns>
        public static string StripLeadingDrive(string path)
        {
            // If invalid parameters, just abort
            if (path == null)
            {
                return null;
            }

            // Make sure all slashes are standardized first
            path = path.Replace('/', '\\');

            // If path is too small to have a valid path stripped, abort
            if (path.Length < 2)
            {
                return path;
            }

            // If the path starts with a drive letter, return the rest of the path following the drive letter (If it's the only thing in the path, return the empty string)
            if ((DRIVE_LETTERS.IndexOf(path[0]) >= 0) && (path[1] == ':'))
            {
                if (path.Length == 2)
                {
                    return "";
                }
                return path.Substring(2);
            }

            // If there aren't any valid backslashes in the path, and there isn't a drive letter, return the whole path
            return path;
        }

        #region PDF

        /// <summary>
        /// Determines which JPEG compression to use for individual document pages
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static int GetPageFileJpegCompression(State state)
        {
            string group = "DocumentScanSettingsPrivate" + "\\" + PDFOutput;
            int compression = 0;
            //If RPS scanning item, get JPEG compression from RpsJPEGCompression
            if (state.Contains("batch-capture-mode"))
            {
                compression = Cfg.GetInt(group, RPSKey);
            }
            else
            {
                compression = Cfg.GetInt(group, FlatbedKey);
            }

            if (0 == compression)
            {
                compression = DEFAULT_JPEG_COMPRESSION;
            }

            _logger.LogInfo("JPEG compression: "+ compression);
            return compression;
        }

        /// <summary>
        /// Creates the edited file and saves it in the platform active jobs
        /// To use this, you will need to get the pageFile with GetRenderedPageFile first
        /// </summary>
        /// <param name="prodItem">Product Item containing the original file</param>
        /// <param name="documentPageFile">[out] The created file</param>
        /// <returns>Success/Fail of the operation</returns>
        public static bool GetRenderedPageFile(IProductItem prodItem, int jpegCompression, out string documentPageFileName)
        {
            bool success = false;
            documentPageFileName = null;

            try
            {
                //Create a File with a different name, and without EditInstructions, then add this as the primary file to the SavedProductData Object to send to the Jost2PDF component
                if (null != prodItem.InputSource)
                {
                    string originalFileName = prodItem.InputSource.Source.CopiedFileName;
                    if (string.IsNullOrEmpty(originalFileName))
                    {
                        originalFileName = prodItem.InputSource.Source.OriginalFileName;
                    }

                    //Create new filename for just image file
                    documentPageFileName = BuildRenderedJPEGFilename(originalFileName);
                    if (!string.IsNullOrEmpty(documentPageFileName))
                    {
                        //Render the file with the new name
                        ITransform editedOutputChain = null;

                        try
                        {
                            IRenderable editedRenderable = prodItem.RenderProductItem();

                            // default to scan output
                            int mx = 0;
                            int my = 0;

                            if (prodItem.InputSource.Source is ScanImageSource)
                            {
                                var scanSource = prodItem.InputSource.Source as ScanImageSource;
                                mx = scanSource.WidthPixels;
                                my = scanSource.HeightPixels;
                            }
                            else if (prodItem.InputSource.Source is FileImageSource)
                            {
                                var fileSource = prodItem.InputSource.Source as FileImageSource;
                                mx = fileSource.WidthPixels;
                                my = fileSource.HeightPixels;
                            }

                            // if we are rotating the image flip the dimensions accordingly
                            if (prodItem.ItemDataSupplier != null && (prodItem.ItemDataSupplier.Orientation == Orientation.ROTATED_CCW || prodItem.ItemDataSupplier.Orientation == Orientation.ROTATED_CW))
                            {
                                int temp = mx;
                                mx = my;
                                my = temp;
                            }

                            editedOutputChain = editedRenderable.GetChain(ColorSpaceNames.Srgb8, ImageSize.LARGE, null);
                            RenderUtilities.RenderToFile(editedOutputChain, mx, my, documentPageFileName, jpegCompression);
                        }
                        catch(Exception ex)
                        {
                            _logger.LogErr("Error rendering filename: " + ex.ToString());
                            documentPageFileName = null;
                            return false;
                        }
                        finally
                        {
                            if (editedOutputChain != null)
                            {
                                editedOutputChain = null;
                            }
                        }
                    }
                }

                success = documentPageFileName != null;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error rendering document page: "+ex.ToString());
            }

            return success;
        }

        /// <summary>
        /// Builds a new filename from the original filename assuming that it will be rendered as a Jpeg
        /// </summary>
        /// <param name="originalFileName">filename to build the new filename from</param>
        /// <returns>New filename that will be rendered as a jpeg</returns>
        private static string BuildRenderedJPEGFilename(string originalFileName)
        {
            string pageFileName = null;

            string extension = Path.GetExtension(originalFileName);
            if (!string.IsNullOrEmpty(extension))
            {
                pageFileName = originalFileName.Substring(0, originalFileName.Length - extension.Length) + "Edit" + extension;
            }

            return pageFileName;
        }

        #endregion PDF

        #region PictureCD Archive Mode

        /// <summary>
        /// The Picture CD Archive Mode "Bytes Available Per CD" setting, as read from AppConfig.cfg
        /// </summary>
        static public Int64 PictureCDBytesAvailable
        {
            get
            {
                return Cfg.GetInt(ProductsListCfgPath + @"\PictureCDArchive", BytesAvailablePerCDValueName);
            }
        }

        /// <summary>
        /// Check if current Product ID is the Picture CD Archive product ID
        /// </summary>
        /// <param name="state">State to check for 'default-product' state and see if it is the Archive product ID</param>
        /// <returns></returns>
        public static bool IsArchiveMode(State state)
        {
            bool result = false;

            if (state.Contains("default-product") && (state["default-product"] != null))
            {
                result = state["default-product"].ToString().Equals(PictureCDArchive);
            }

            return result;
        }

        #endregion PictureCD Archive Mode

        /// <summary>
        /// Refreshes pricing on the KKCs
        /// </summary>
        /// <param name="state"></param>
        public static void RefreshPricing(State state)
        {
            try
            {
                PricingHelper pricingHelper = null;
                //Only refresh KKC Prices if in the correct destination
                if (null != state["output-immediacy"])
                {
                    ISession taskSession = SessionManager.Instance.GetTaskSession(state.TaskId);
                    pricingHelper = (PricingHelper)taskSession.GetBusinessObject("pricing-helper");

                    Hashtable sessionState = (Hashtable)taskSession.GetBusinessObject("session-state");
                    if (sessionState.ContainsKey("UsingKKC"))
                    {
                        pricingHelper.SetUsingKKC((bool)sessionState["UsingKKC"]);
                    }
                    else
                    {
                        pricingHelper.SetUsingKKC(false);
                    }
                    
                    pricingHelper.Refresh();
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error refreshing pricing: " + ex.ToString());
            }
        }

        public static IProductItem CreateProductItem(IInputSource inputSource, State state, MIKE mike)
        {
            IProductItem prodItem = null;

            try
            {
                string destinationID = "";
                string[] destinationsAvailable = null;

                //Get the product ID
                string prodID = (string)state["TNDisplayProductID"];
                if (prodID == null || prodID.Length == 0)
                {
                    // if the product id is null, use a default
                    prodID = "Write1toDisk";
                }

                string mediaType = (string)state["media-type"];

                //Get the applicationName
                string appName = (string)state["application-name"];
                if (null == appName)
                {
                    appName = "ScanDocumentToPrint";
                }

                //Determine if the product is valid product 
                string outputImmediacy = (string)state["output-immediacy"];
                bool isBTC = false;
                if ((null != outputImmediacy) && outputImmediacy.ToLower().Contains("btc"))
                {
                    isBTC = true;
                }

                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(prodID, mediaType, isBTC, out destinationsAvailable);
                if ((destinationsAvailable != null) && (destinationsAvailable.Length > 0))
                {
                    destinationID = destinationsAvailable[0];
                }

                prodItem = mike.CreateItem((IProductItem)null, inputSource, prodID, destinationID, appName, null);
            }
            catch (Exception ex)
            {
                prodItem = null;
                _logger.LogErr("Exception creating a product item: ", ex);
            }
            return prodItem;
        }
    }
}
