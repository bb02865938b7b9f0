/*
 * Installs promotional border products into the retail platform's database and file system, and
 * removes them again. A caller fills missing destination, priceable item and royalty fields with
 * UpdateBorderList, then calls InstallBorderToDb for each border item. That method checks the
 * product destination, priceable item, price and creative content tables, adds only the rows that
 * are missing, and then copies a product icon. For items in the "Universal" category,
 * ConfigureUniversalProducts builds one sub-product per configured sub-product ID: it copies the
 * install folder to a temporary area, rewrites the CTS layout, crops the images, and then replaces
 * the universal item in the collection with those sub-products. UniversalProductInstallCleanup
 * later deletes those temporary folders, and each database helper opens, filters and disposes its
 * own business object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using Velneto.PM.AppObjects;
using Velneto.PM.Views.InstallBorders;
using Velneto.PM.ModuleSupport.BorderModule;
using Velneto.PM.ModuleSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using CTS = Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace InstallPromoBorders
{
    /// <summary>
    /// Keeps no state between calls apart from the logger, the business object factory and the
    /// update flag, so one instance can serve a whole install or delete run.
    /// </summary>
    public class EPXInstallHelper
    {
        /// <summary>
        /// Prefix of the virtual creative ID that all sub-products of one universal product share.
        /// It replaces the first character of a creative ID, so "X123" becomes "CV_123", and it is
        /// also put into the virtual icon's file name.
        /// </summary>
        private const string VIRTUAL_PREFIX = "CV_";
        /// <summary>
        /// Settings set name handed to ConfigManager to find the configuration file that lists the
        /// supported sub-products.
        /// </summary>
        private const string INSTALL_PROMO_BORDERS_SETTINGS_MASTER = "InstallPromoBorders";

        private LoggingHelper _log;
        private IBOFactory _boFactory;
        /// <summary>
        /// When true, existing ProductInfo and CreativeContentInfo rows are edited during install
        /// and the text description is written in update mode. When false, existing rows are left
        /// as they are.
        /// </summary>
        private bool _update;


        #region Constructors

        /// <summary>
        /// The update flag is fixed for the life of the helper, so a run that installs and a run
        /// that updates need separate instances.
        /// </summary>
        public EPXInstallHelper(bool update)
        {
            _log = new LoggingHelper("EPXInstallHelper");
            _boFactory = new BOFactory();
            _update = update;
        }

        #endregion
                
        #region "Public" Member Functions

        /// <summary>
        /// Matches each sub-border by creative ID against the extra info table read from the MDB
        /// file, and fills only fields that are still null, so values the caller already set are
        /// kept. The priceable item ID is not read from the table; it is built as "PI_" plus the
        /// creative ID, e.g. "X123" gives "PI_X123". Returns true whenever the table could be read,
        /// even if no row matched; a null table returns false, and an exception is logged and also
        /// returns false.
        /// </summary>
        public bool UpdateBorderList(string mdbFile, string mdbTextFile, BorderCollection collection)
        {
            bool result = false;

            try
            {
                EPXBorderCDAccessor epxCDAccesor = new EPXBorderCDAccessor();
                DataTable t = epxCDAccesor.GetExtraBorderInfo(mdbFile);

                if (t != null)
                {
                    foreach (BorderBase borderBase in collection)
                    {
                        foreach (BorderItem borderItem in borderBase.SubBorders)
                        {
                            // The match uses the string form of the "Creative ID" column, and
                            // items without a matching row are left unchanged.
                            DataRow dataRow = GetRow(t.Rows, "Creative ID", borderItem.CreativeID);
                            if (dataRow != null)
                            {
                                if (borderItem.Destination == null)
                                    borderItem.Destination = dataRow["Destination"].ToString();
                                if (borderItem.PriceableItemID == null)
                                    borderItem.PriceableItemID = "PI_" + borderItem.CreativeID;
                                if (borderItem.RoyaltyId == null)
                                    borderItem.RoyaltyId = dataRow["Royalty Id"].ToString();
                            }
                        }
                    }

                    result = true;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred in UpdateBorderList({0}, {1}, ...): {2}", mdbFile, mdbTextFile, e.Message);
            }

            return result;
        }

        /// <summary>
        /// Writes nothing unless a ProductInfo row already exists for the creative ID and both
        /// Destination and PriceableItemID are non-empty; otherwise it returns false without
        /// logging. Each later step runs only while result is still true, so the first failure ends
        /// the chain and leaves the rows added before it in place.
        /// </summary>
        public bool InstallBorderToDb(BorderBase borderBase, BorderItem borderItem)
        {
            bool result = false;

            try
            {
                if (ProductInfoExists(borderItem) && !String.IsNullOrEmpty(borderItem.Destination) && !String.IsNullOrEmpty(borderItem.PriceableItemID))
                {
                    result = true;

                    // In update mode the product's UI name is rewritten first, and a failure here
                    // also skips every insertion below.
                    if (_update && !EditProductInfo(borderItem))
                    {
                        result = false;
                        _log.LogErr("InstallBorderToDb failed to update ProductInfo entry.");
                    }

                    // The existence checks return false on a query error as well, so an error
                    // leads to an add attempt rather than a skip.
                    if (result && !ProductDestinationExists(borderItem) && !AddProductDestination(borderItem))
                    {
                        result = false;
                        _log.LogErr("InstallBorderToDb failed to add ProductDestination entry.");
                    }

                    // The priceable item is looked up by the item's own PriceableItemID, which
                    // UpdateBorderList may have set to "PI_" plus the creative ID.
                    if (result && !PriceableItemExists(borderItem) && !AddPriceableItem(borderItem))
                    {
                        result = false;
                        _log.LogErr("InstallBorderToDb failed to add PriceableItem entry.");
                    }

                    // The price row is checked and added on the same priceable item ID, after the
                    // priceable item step.
                    if (result && !PriceExists(borderItem) && !AddPriceRow(borderItem))
                    {
                        result = false;
                        _log.LogErr("InstallBorderToDb failed to add Price entry.");
                    }

                    // An existing creative content row is kept as it is unless update mode is on,
                    // in which case only its royalty identifier is refreshed.
                    if (result)
                    {
                        if (!CreativeContentInfoExists(borderItem))
                        {
                            if (!AddCreativeContentInfo(borderItem))
                            {
                                result = false;
                                _log.LogErr("InstallBorderToDb failed to add CreativeContentInfo entry.");
                            }
                        }
                        else if (_update && !EditCreativeContentInfo(borderItem))
                        {
                            result = false;
                            _log.LogErr("InstallBorderToDb failed to edit CreativeContentInfo entry.");
                        }
                    }

                    if (result)
                    {
                        // The icon is copied last. AddProductIcon catches and logs its own errors,
                        // so an icon failure never changes the returned result.
                        AddProductIcon(borderBase, borderItem);
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                _log.LogErr("Exception occurred in InstallBorderToDb: {0}", e.Message);
            }

            return result;
        }

        /// <summary>
        /// Removes the destination, priceable item and creative content rows and the product icon
        /// of every sub-border. Each item has its own try block, so an exception on one item is
        /// logged and the loop goes on to the next. The delete helpers also catch and log their own
        /// errors, so one failed step does not stop the later steps for the same item.
        /// </summary>
        public void DeleteBorderList(BorderCollection collection)
        {
            foreach (BorderBase borderBase in collection)
            {
                foreach (BorderItem borderItem in borderBase.SubBorders)
                {
                    try
                    {
                        DeleteProductDestination(borderItem);
                        DeletePriceableItem(borderItem);
                        DeleteCreativeContentInfo(borderItem);
                        DeleteProductIcon(borderBase, borderItem);
                    }
                    catch (Exception e)
                    {
                        _log.LogErr("Error in DeleteBorderCollection: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Expands each border base that holds a "Universal" item into one sub-product per
        /// supported sub-product ID. For each sub-product it reads the service print CTS, builds a
        /// lettered creative ID, takes a fresh item from the database, fills its fields, copies and
        /// renames the install folder into a temporary area, rewrites the CTS there and crops its
        /// images, then adds the item to the base. After the loop it writes the universal item's
        /// description to the text database, creates the virtual product icon and removes the
        /// universal item, so the caller installs only the sub-products.
        /// </summary>
        public void ConfigureUniversalProducts(string mdbFile, string mdbTextFile, BorderCollection BorderCDCollection, string CDName, BorderCDAccessor myCDAccessor, string textDBFile, ArrayList supportedLangs)
        {
            // The text database is closed before the loop because it is opened and closed again
            // around the description write for each universal product.
            if (myCDAccessor.IsOpen)
            {
                myCDAccessor.CloseDataBase(textDBFile);
            }
            // Process Universal Products Defined in The Upgrade Message
            for (int i = 0; i < BorderCDCollection.Count; i++)
            {
                // i indexes both this collection and the collection re-read below, so both must
                // list the border bases in the same order.
                BorderBase borderBase = BorderCDCollection[i];

                // Search for Universal product to Update.
                BorderItem borderItem = null;
                // Only the first "Universal" item of a base is used, and bases without one are
                // skipped.
                bool hasUniversalProduct = HasUniversalProduct(borderBase, out borderItem);
                if (hasUniversalProduct)
                {
                    // Get List of Sub Products From INI
                    List<string> supportedSubProducts = GetSupportedSubProductIDs();

                    // Prepare Directory to hold temporary install information.
                    string tempRoot = PathAccessor.Qualify(@"{fulfillment-temp}\BordersInstallEPX");
                    // Any folder left for this message by an earlier run is removed, so the copy
                    // starts from an empty folder.
                    string sourceFolder = tempRoot + "\\" + borderItem.Message;
                    if (System.IO.Directory.Exists(sourceFolder))
                        System.IO.Directory.Delete(sourceFolder, true);

                    // Counter to determine the next letter to use as prefix to the universal product's creative ID.
                    string prefixKey = "abcdefghijklmnopqrstuvwxyz";
                    // whichPrefix selects the letter put in front of the sub-product creative ID:
                    // one letter per sub-product, in list order.
                    int whichPrefix = 0;

                    // For Every Supported Subproduct
                    foreach(string subProductID in supportedSubProducts)
                    {
                        // Get Some Information From The To Be Copied SubProduct CTS (e.g. Canvas Size, Rotation to determine orientation).
                        double servicePrintCanvasWidth = 0;
                        double servicePrintCanvasHeight = 0;
                        double servicePrintLayerWidth = 0;
                        double servicePrintLayerHeight = 0;
                        int imageHoleCount = 0;
                        CTS.Layer annotationLayer = null;
                        CTS.Layer[] servicePrintLayers = null;
                        // Called for every sub-product so that the CTS is deserialized again each
                        // time. The annotation layer returned here is changed and moved into the
                        // new CTS by ModifyCTSFile, so it must not be shared between sub-products.
                        GetInformationFromServicePrintCTS(subProductID,
                                                        out servicePrintCanvasWidth,
                                                        out servicePrintCanvasHeight,
                                                        out servicePrintLayerWidth,
                                                        out servicePrintLayerHeight,
                                                        out annotationLayer,
                                                        out servicePrintLayers,
                                                        out imageHoleCount);


                        // Get a prefix for this Universal Product
                        if (whichPrefix >= prefixKey.Length)
                        {
                            // Only 26 letters are available, so the 27th sub-product is logged and
                            // the loop ends there.
                            _log.LogErr("We do not support configuring more than #{0} subproducts for each universal product.  Failed configuring subproduct #{1}.", prefixKey.Length, whichPrefix + 1);
                            break;
                        }

                        // Parepre the CreativeID for the universal Subproduct
                        string subProductCreativeID = prefixKey[whichPrefix] + borderItem.CreativeID.Substring(1);

                        // Create DB for Universal Product
                        BorderCollection tempCDCollection = new BorderCollection(CDName);
                        // The ID built just above replaces the first character of the universal
                        // creative ID with the prefix letter, e.g. "X123" gives "a123" for the
                        // first sub-product and "b123" for the second. A new collection is filled
                        // from the database for every sub-product, and the first sub-border of the
                        // base at index i becomes this sub-product.
                        myCDAccessor.GetBorderListFromDB(mdbFile, mdbTextFile, tempCDCollection);
                        BorderItem subProductBorderItem = tempCDCollection[i].SubBorders[0];

                        // Update INFO in DB.
                        subProductBorderItem.CreativeID = subProductCreativeID;
                        // The sub-product ID is appended after an underscore, e.g. "Holiday" with
                        // "4x6" gives "Holiday_4x6".
                        subProductBorderItem.CreativeName = subProductBorderItem.CreativeName + "_" + subProductID;
                        subProductBorderItem.LangMessage = UpdateLangMessage(subProductBorderItem, subProductID);
                        // The royalty ID is looked up with the universal item's creative ID, so
                        // all sub-products of one universal product share it.
                        subProductBorderItem.RoyaltyId = GetRoyaltyId(mdbFile, borderItem);
                        subProductBorderItem.Destination = GetDestination(subProductID);
                        // Depends on the Destination set on the line above, and is null when no
                        // destination row matches that pair.
                        subProductBorderItem.PriceableItemID = GetPriceableItemIdForSubProduct(subProductID, subProductBorderItem.Destination);
                        // The hole count comes from the service print's ProductInfo row, and
                        // CropAndResampleImages and ModifyCTSFile both read it later.
                        subProductBorderItem.HoleCount = imageHoleCount.ToString();

                        // Create installation Directory.
                        CopyRenameProductInstallFolder(borderItem, subProductBorderItem, tempRoot);

                        // Update Installation Directory of Universal Product .
                        string parentDirectory = subProductBorderItem.LinktoCreativeFolder.Substring(subProductBorderItem.LinktoCreativeFolder.LastIndexOf(@"\Borders"));
                        parentDirectory = parentDirectory.Replace(borderItem.CreativeID, subProductCreativeID);
                        subProductBorderItem.LinktoCreativeFolder = tempRoot + "\\" + subProductBorderItem.Message + parentDirectory;

                        // Modify CTS
                        double universalProductWidth = 0d;
                        double universalProductHeight = 0d;
                        // Rewrites the CTS in the copied folder and returns the universal canvas
                        // size it found before overwriting it. CropAndResampleImages needs that
                        // size, so the two calls must stay in this order.
                        ModifyCTSFile(borderItem,
                                      subProductBorderItem,
                                      subProductID,
                                      servicePrintCanvasWidth,
                                      servicePrintCanvasHeight,
                                      annotationLayer,
                                      servicePrintLayers,
                                      imageHoleCount,
                                      out universalProductWidth,
                                      out universalProductHeight);

                        // Crop Border Images
                        CropAndResampleImages(subProductBorderItem,
                                              servicePrintCanvasWidth,
                                              servicePrintCanvasHeight,
                                              servicePrintLayers,
                                              universalProductWidth,
                                              universalProductHeight);
                
                        //Add Sub Product to INTERNAL Universal Product Border Structure.
                        borderBase.SubBorders.Add(subProductBorderItem);
                        whichPrefix++;
                    }

                    // Write Universal Product to Database
                    myCDAccessor.OpenDataBase(textDBFile);
                    // Writes the universal item's name and messages, not those of the
                    // sub-products.
                    myCDAccessor.AddBorderDesToDisk(textDBFile, borderItem.CreativeName, borderItem.LangMessage, supportedLangs, _update);
                    myCDAccessor.CloseDataBase(textDBFile);

                    // Create Thumbnail ico for Virtual Creative ID.
                    string virtualCreativeID = GetVirtualCreativeID(borderItem);
                    string thumbnailPath = borderBase.ThumbnailPath;
                    string sourceFile = thumbnailPath.Substring(thumbnailPath.LastIndexOf('\\'));
                    string virtualFilename = sourceFile.Substring(0,1) + VIRTUAL_PREFIX + sourceFile.Substring(2);
                    AddProductIcon(borderBase.ThumbnailPath, virtualFilename, virtualCreativeID);

                    // Remove reference to Universal BorderItem since we do not want it to be reinstalled by the calling function.
                    borderBase.SubBorders.Remove(borderItem);
                }
            }
        }

        /// <summary>
        /// Finds the first "Universal" item of each base, deletes the temporary folder that
        /// ConfigureUniversalProducts filled for its Message, and resets the UI name of its virtual
        /// product row. Call it only when the sub-products' temporary files are no longer needed.
        /// </summary>
        public void UniversalProductInstallCleanup(BorderCollection BorderCDCollection)
        {
            foreach (BorderBase borderBase in BorderCDCollection)
            {
                BorderItem borderItem = null;
                bool hasUniversalProduct = HasUniversalProduct(borderBase, out borderItem);
                if (hasUniversalProduct)
                {
                    // Cleanup Temporary Folder
                    string tempRoot = PathAccessor.Qualify(@"{fulfillment-temp}\BordersInstallEPX");
                    string sourceFolder = tempRoot + "\\" + borderItem.Message;
                    if (System.IO.Directory.Exists(sourceFolder))
                        System.IO.Directory.Delete(sourceFolder, true);

                    // In order for EPX to display labels in the UI for Whole & Part universal, they need to be the same
                    ResetBaseUIName(borderItem);
                }
            }
        }

        #endregion

        #region Private Member Functions


        /// <summary>
        /// Searches only the first base whose Name matches. If that base has no sub-border with the
        /// creative ID, null is returned even when a later base with the same name would match.
        /// </summary>
        private BorderItem FindBorder(BorderCollection collection, string creativeName, string creativeID)
        {
            BorderItem result = null;

            foreach (BorderBase border in collection)
            {
                if (border.Name == creativeName)
                {
                    foreach (BorderItem subBorder in border.SubBorders)
                    {
                        if (subBorder.CreativeID == creativeID)
                        {
                            result = subBorder;
                            break;
                        }
                    }
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first row whose key column, converted to a string, equals value, or null if
        /// none does. A DBNull cell compares as an empty string, and a missing column name throws.
        /// </summary>
        private DataRow GetRow(DataRowCollection rows, string key, string value)
        {
            foreach(DataRow row in rows)
            {
                if (row[key].ToString() == value)
                {
                    return row;
                }

            }

            return null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted filter literal, e.g.
        /// "O'Neil" becomes "O''Neil"; null is returned as null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Replaces the first character of the creative ID with "CV_", so "a123", "b123" and "X123"
        /// all map to "CV_123" and share one virtual ID. An empty creative ID makes Substring
        /// throw.
        /// </summary>
        private string GetVirtualCreativeID(BorderItem borderItem)
        {
            return VIRTUAL_PREFIX + borderItem.CreativeID.Substring(1);
        }

        /// <summary>
        /// Clears the read-only flag on the settings file, then reads the comma-separated
        /// sub-product list. Empty entries are dropped, so "A,,B," yields A and B; the list order
        /// decides which prefix letter each sub-product gets.
        /// </summary>
        private List<string> GetSupportedSubProductIDs()
        {
            string cfgFile = ConfigManager.Instance.GetCfgSetLocation(INSTALL_PROMO_BORDERS_SETTINGS_MASTER);
            string sFilePath = PathAccessor.Qualify(cfgFile);
            FileInfo fileInfo = new FileInfo(sFilePath);
            fileInfo.IsReadOnly = false;

            string supportedSubProducts = Cfg.GetString("InstallPromoBorders\\UniversalProducts", "SupportedSubProducts");
            List<string> result = new List<string>(supportedSubProducts.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

            return result;
        }

        /// <summary>
        /// Returns the PriceableItemId of the first destination row that matches both the product
        /// ID and the destination, or null when none matches or the query fails.
        /// </summary>
        private string GetPriceableItemIdForSubProduct(string productID, string destination)
        {
            string retVal = null;
            IRowCollection boRowColProductDest = null;

            try
            {
                boRowColProductDest = (IRowCollection)_boFactory.GetBO("ProductDestinationCollection");
                IRow[] rows = boRowColProductDest.GetRows(true, "(ProductID = '" + EscapeFilterValue(productID) + "') AND (Destination = '" + EscapeFilterValue(destination) + "')");

                if (rows != null && rows.Length > 0)
                {
                    retVal = (string)rows[0]["PriceableItemId"];
                }
            }
            catch (Exception e)
            {
                retVal = null;
                _log.LogErr("ProductDestinationExists error: {0}", e.Message);
            }
            finally
            {
                if (boRowColProductDest != null)
                {
                    boRowColProductDest.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sets UIName of the virtual product row to the universal name up to its first underscore,
        /// e.g. "Holiday_Whole" becomes "Holiday". A name without an underscore makes Substring
        /// throw; that is logged and the row stays unchanged. A missing virtual row is skipped
        /// without a message.
        /// </summary>
        private void ResetBaseUIName(BorderItem borderItem)
        {
            IRowCollection boRowCol = null;
            try
            {
                string virtualCreativeID = GetVirtualCreativeID(borderItem);
                string baseUIName = borderItem.CreativeName.Substring(0, borderItem.CreativeName.IndexOf("_"));

                boRowCol = (IRowCollection)_boFactory.GetBO("ProductInfoCollection");
                IRow[] rows = boRowCol.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(virtualCreativeID) + "'");
                if (rows != null && rows.Length > 0)
                {
                    rows[0]["UIName"] = baseUIName;
                    boRowCol.Update();
                }
            }
            catch (Exception e)
            {
                _log.LogErr("ProductInfoExists error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a new table with the same keys instead of editing the item's own. "Message
        /// Description" and "Text Category" are copied as they are. Every other value is combined
        /// with the sub-product's branding text through the "UniversalProductConcat" text template.
        /// </summary>
        private Hashtable UpdateLangMessage(BorderItem subProductBorderItem, string subProductID)
        {
            // Update Branding Name in LangMessage.
            Hashtable langMesssage = new Hashtable();
            string brandingTextString = MediaSupport.Instance.GetTextString(subProductID);
            foreach (string key in subProductBorderItem.LangMessage.Keys)
            {
                if (key == "Message Description" || key == "Text Category")
                {
                    //In this case we should not change the description.
                    langMesssage.Add(key, (string)subProductBorderItem.LangMessage[key]);
                }
                else
                {
                    string newValue = MediaSupport.Instance.GetTextStringSubst("UniversalProductConcat", (string)subProductBorderItem.LangMessage[key], brandingTextString);
                    langMesssage.Add(key, newValue);
                }
            }
            return langMesssage;
        }

        /// <summary>
        /// Reads the extra info table again on each call and returns the royalty ID of the first
        /// row with the same creative ID. Returns an empty string when the table is null or no row
        /// matches.
        /// </summary>
        private string GetRoyaltyId(string mdbFile, BorderItem borderItem)
        {
            string result = "";

            EPXBorderCDAccessor epxCDAccesor = new EPXBorderCDAccessor();
            DataTable t = epxCDAccesor.GetExtraBorderInfo(mdbFile);

            if (t != null)
            {
                foreach (DataRow row in t.Rows)
                {
                    if (row["Creative ID"].ToString() == borderItem.CreativeID.ToString())
                    {
                        result = row["Royalty Id"].ToString();
                        break;
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Returns the destination of the first row for the product ID, or an empty string when
        /// there is none. It uses its own factory instance, and exceptions are not caught here.
        /// </summary>
        private string GetDestination(String productID)
        {
            string destination = "";
            IBOFactory boFactory = new BOFactory();
            IRowCollection boRowColProductDest = boFactory.GetBO("ProductDestinationCollection") as IRowCollection;
            IRow[] rows = boRowColProductDest.GetRows(true, "ProductId = '" + EscapeFilterValue(productID) + "'");
            if (rows.Length > 0)
            {
                destination = rows[0]["Destination"].ToString();
            }

            return destination;
        }

        /// <summary>
        /// Crops every ".101" image in the sub-product's folder to the shape of the first service
        /// print layer, centred on the image. It keeps the image's property items and overwrites
        /// the same file with a JPEG at quality 100 and 300 dpi.
        /// </summary>
        private void CropAndResampleImages(BorderItem subProductBorderItem, 
                                           double servicePrintCanvasWidth,
                                           double servicePrintCanvasHeight,
                                           CTS.Layer[] servicePrintLayers,
                                           double universalProductWidth,
                                           double universalProductHeight)
        {
            // Find Image Stream Files to Crop & Resample
            List<string> imageStreamFiles = new List<string>();
            string[] allFiles = System.IO.Directory.GetFiles(subProductBorderItem.LinktoCreativeFolder);
            foreach(string file in allFiles)
            {
                string ext = System.IO.Path.GetExtension(file);
                // The extension test is exact, so a mask file such as "a123.1.101.MSK" (extension
                // ".MSK") is not cropped.
                if (ext == ".101")
                {
                    imageStreamFiles.Add(file);
                }
            }

            // For each File: Crop and Resample Using the Service Print Canvas and the new canvas.
            foreach (string fitx in imageStreamFiles)
            {
                // Open File
                System.Drawing.Image originalImage = System.Drawing.Image.FromFile(fitx, true);
                double originalImageWidth = originalImage.Width;
                double originalImageHeight = originalImage.Height;

                double scaleFactor = 0;
                // A creative ID whose second character is "L" is treated as a long print, so the
                // crop keeps the full height instead of the full width.
                bool isLongPrint = subProductBorderItem.CreativeID.Substring(1, 1) == "L";
                // The ratio is short side over long side, so it is at most 1 whatever the layer's
                // orientation: a 4 by 6 layer gives 0.667 in either direction.
                scaleFactor = Math.Min((double.Parse(servicePrintLayers[0].Width) / double.Parse(servicePrintLayers[0].Height)), (double.Parse(servicePrintLayers[0].Height) / double.Parse(servicePrintLayers[0].Width)));

                // Calculate the Crop Area for cuting out the service print rectangle
                double cropX = 0;
                double cropY = 0;
                double cropW = originalImageWidth;
                double cropH = originalImageHeight;
                double originalCenterX = originalImageWidth / 2;
                double originalCenterY = originalImageHeight / 2;
                // Long print example: a 1200-pixel-high image with ratio 0.667 gives cropW 1800
                // and cropH 1200, and for an 1800-wide image cropX is 0. Otherwise a 1200-wide
                // image gives cropH 1800 and keeps the full width.
                if (isLongPrint)
                {
                    cropH = originalImageHeight;
                    cropW = originalImageHeight / scaleFactor;
                }
                else
                {
                    cropH = originalImageWidth / scaleFactor;
                    cropW = originalImageWidth;
                }
                cropX = originalCenterX - (cropW / 2);
                cropY = originalCenterY - (cropH / 2);

                // Resize Image
                int resolution = 300;

                // The destination and source rectangles below have the same size, so pixels are
                // copied one to one without scaling.
                System.Drawing.Image croppedImage = new Bitmap((int)cropW, (int)cropH);
                ((Bitmap)croppedImage).SetResolution(resolution, resolution);
                Graphics g = Graphics.FromImage(croppedImage);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;

                int holeCount = 1;
                int.TryParse(subProductBorderItem.HoleCount, out holeCount);

                g.DrawImage(
                   originalImage, new Rectangle(0,0,(Int32)cropW,(Int32)cropH),  // Dest Rectangle
                   new Rectangle((Int32)cropX, (Int32)cropY, (Int32)cropW, (Int32)cropH), // original Image Rectangle
                   GraphicsUnit.Pixel
                );
                g.Dispose();

                //copy the image properties
                foreach (int direction in originalImage.PropertyIdList)
                {
                    croppedImage.SetPropertyItem(originalImage.GetPropertyItem(direction));
                }

                // Write Resized Image to Disk
                System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                System.Drawing.Imaging.ImageCodecInfo ici = null;
                // If several encoders report "image/jpeg", the last one in the list is used.
                foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
                {
                    if (codec.MimeType == "image/jpeg")
                        ici = codec;
                }

                System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters();
                ep.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)100);
                // Image.FromFile keeps the file locked until the image is disposed, and the
                // cropped image is written back to the same path, so the original must be disposed
                // first.
                originalImage.Dispose();
                ((Bitmap)croppedImage).Save(fitx, ici, ep);
            }
        }

        /// <summary>
        /// Rebuilds the sub-product's CTS so its canvas takes the service print's size and its
        /// layers follow the service print's image holes. It turns the canvas to the orientation
        /// the product type needs, creates an image layer and a page background layer with a mask
        /// for each hole, moves the annotation layer to the same distance from the bottom, and
        /// writes the file back. The out values give the universal canvas size read before it is
        /// overwritten, and they stay 0 when the file is missing or cannot be read.
        /// </summary>
        private void ModifyCTSFile(BorderItem universalBorderItem,
                                   BorderItem subProductBorderItem,
                                   string subProductID,
                                   double servicePrintCanvasWidth,
                                   double servicePrintCanvasHeight,
                                   CTS.Layer annotationLayer,
                                   CTS.Layer[] servicePrintLayers,
                                   int imageHoleCount,
                                   out double universalProductWidth,
                                   out double universalProductHeight)
        {
            universalProductWidth = 0d;
            universalProductHeight = 0d;

            // Record the distance for the original annotation layer
            double annotationLayerYOffSetFromBottom = 0;
            if (annotationLayer != null)
            {
                // The annotation's distance from the bottom is kept so it can be restored after
                // the canvas size changes: a 6-high canvas with YOffset 5.5 gives 0.5, and after
                // turning to height 4 the new YOffset is 3.5.
                annotationLayerYOffSetFromBottom = Math.Abs(servicePrintCanvasHeight - double.Parse(annotationLayer.YOffset));
            }

            // Make sure the cavnas for the universal product is orientated as the UI wants it.
            bool isLongPrintUniversalProduct = subProductBorderItem.CreativeID.Substring(1, 1) == "L";
            bool servicePrintOrientationIsLandscape = servicePrintCanvasWidth > servicePrintCanvasHeight;
            // A long print gets a canvas that is wider than high, any other product one that is
            // higher than wide: a 4 by 6 service canvas becomes 6 by 4 for a long print.
            if (isLongPrintUniversalProduct)
            {
                if (servicePrintCanvasWidth < servicePrintCanvasHeight)
                {
                    double temp = servicePrintCanvasWidth;
                    servicePrintCanvasWidth = servicePrintCanvasHeight;
                    servicePrintCanvasHeight = temp;
                }
            }
            else
            {
                if (servicePrintCanvasHeight < servicePrintCanvasWidth)
                {
                    double temp = servicePrintCanvasWidth;
                    servicePrintCanvasWidth = servicePrintCanvasHeight;
                    servicePrintCanvasHeight = temp;
                }
            }

            // read CTS From Disk
            string CTSFilePath = subProductBorderItem.LinktoCreativeFolder + "\\" + subProductBorderItem.CreativeID + ".xml";
            if (!File.Exists(CTSFilePath))
            {
                _log.LogErr("CTS file is missing: {0}", CTSFilePath);
                return;
            }

            Velneto.RetailPlatform.Imaging.Common.CTS.CTSFile myCTSrc = ReadCTSFile(CTSFilePath);
            if (myCTSrc == null)
            {
                _log.LogWarn("Deserializer returned NULL for CTS.CTSFile when reading file \"{0}\"", CTSFilePath);
                return;
            }

            // The title and label move to the sub-product's creative ID so the CTS matches its
            // renamed file.
            myCTSrc.Title = subProductBorderItem.CreativeID;
            myCTSrc.Label = myCTSrc.Label.Replace(universalBorderItem.CreativeID, subProductBorderItem.CreativeID);

            // Set New Canvas
            for (int j = 0; j < myCTSrc.Canvas.Length; j++)
            {
                Canvas solmetor = myCTSrc.Canvas[j];
                if (solmetor != null)
                {
                    // The universal canvas size is recorded before it is overwritten. With several
                    // canvases, the last non-null one supplies the out values.
                    universalProductWidth = double.Parse(solmetor.Width);
                    universalProductHeight = double.Parse(solmetor.Height);

                    solmetor.Width = servicePrintCanvasWidth.ToString();
                    solmetor.Height = servicePrintCanvasHeight.ToString();
                    solmetor.PixelsPerUnit = "300";
                    solmetor.Render = Velneto.RetailPlatform.Imaging.Common.CTS.CanvasRender.Yes;
                    solmetor.UnitOfMeasure = Velneto.RetailPlatform.Imaging.Common.CTS.CanvasUnitOfMeasure.I;

                    // Get Original Layer List.  We Know This Information will be used below.
                    CTS.Layer [] originalLayerList = solmetor.Layer;

                    // Relayout the CTS to match the Scan Profile in the service print.
                    if (annotationLayer == null)
                    {
                        // Two layers per image hole, plus one for the annotation if there is one:
                        // two holes with an annotation give five layers. Layers 0 and 2 are
                        // images, layers 1 and 3 are page backgrounds with masks, and layer 4 is
                        // the annotation.
                        solmetor.Layer = new CTS.Layer[imageHoleCount * 2];
                    }
                    else
                    {
                        solmetor.Layer = new CTS.Layer[1 + imageHoleCount * 2];
                    }

                    if (solmetor.Layer != null)
                    {
                        for (int k = 0; k < solmetor.Layer.Length; k++)
                        {
                            // Create a New Layer
                            CTS.Layer newLayer = new CTS.Layer();
                            newLayer.Label = "Layer" + k;
                            solmetor.Layer[k] = newLayer;
                            newLayer.ResizeAlgorithm = LayerResizeAlgorithm.Bicubic;

                            // If we are working with the last layer (Annotation), just reuse the object from the original data.
                            if (k == (solmetor.Layer.Length - 1) && annotationLayer != null)
                            {
                                // Set the new YOffset
                                annotationLayer.YOffset = (servicePrintCanvasHeight - annotationLayerYOffSetFromBottom).ToString();
                                annotationLayer.Label = "Layer" + k;
                                solmetor.Layer[k] = annotationLayer;
                            }
                            else if (k % 2 == 0)
                            {
                                // Set Hole Size based on Scan Profile.  This will be used for both top and bottom (image and mask) layers.
                                CTS.Layer sourceLayer = servicePrintLayers[k / 2]; // the original layer associated with this HOLE from the service print.

                                // Special Cases for Portrait & Landscape Homogeneous Universal Products.
                                // OrientationNoRotation --> OrientationRotation270 - Same Orientation, but Universal Canvas is pre Rotated so we need to flip WxH of cropped image.
                                if (isLongPrintUniversalProduct && !servicePrintOrientationIsLandscape || !isLongPrintUniversalProduct && servicePrintOrientationIsLandscape)
                                {
                                    newLayer.Width = sourceLayer.Height;
                                    newLayer.Height = sourceLayer.Width;
                                    newLayer.XOffset = sourceLayer.YOffset;
                                    newLayer.YOffset = sourceLayer.XOffset;
                                }
                                else
                                {
                                    newLayer.Width = sourceLayer.Width;
                                    newLayer.Height = sourceLayer.Height;
                                    newLayer.XOffset = sourceLayer.XOffset;
                                    newLayer.YOffset = sourceLayer.YOffset;
                                }

                                newLayer.ResizeAlgorithm = LayerResizeAlgorithm.Bicubic;

                                // Set Image Resource.
                                CTS.Image image = new CTS.Image();
                                image.Label = "Image" + k;
                                newLayer.Item = image;
                                CTS.ImageSource imageSource = new CTS.ImageSource();
                                imageSource.Label = "ISource" + k;
                                image.ImageSource = imageSource;
                                CTS.ImageFile imageFile = new CTS.ImageFile();
                                // The image file name is the sub-product's creative ID with
                                // ".101", matching the files that CropAndResampleImages crops.
                                imageFile.Label = "IFile" + k + "_" + subProductBorderItem.CreativeID + "." + k + ".101";
                                imageFile.Pathname = subProductBorderItem.CreativeID + ".101";
                                imageSource.Item = imageFile;
                            }
                            else if (k % 2 == 1)
                            {
                                // Figure out the Scale Factor and New W x H.
                                CTS.Layer sourceLayer = servicePrintLayers[(k - 1) / 2];
                                // The background layer scales the universal product's original
                                // layer into the hole's rectangle, using the hole's short-to-long
                                // ratio, which is at most 1.
                                bool isLandscape = (double.Parse(sourceLayer.Height) < double.Parse(sourceLayer.Width))?true:false;
                                    
                                // Calculate Scale
                                double scaleFactor = 0;
                                if (isLandscape)
                                {
                                    scaleFactor = double.Parse(sourceLayer.Height) / double.Parse(sourceLayer.Width);
                                }
                                else
                                {
                                    scaleFactor = double.Parse(sourceLayer.Width) / double.Parse(sourceLayer.Height);
                                }
                                
                                // Calculate the Crop Area
                                double cropX = 0;
                                double cropY = 0;
                                double cropW = universalProductWidth;
                                double cropH = universalProductHeight;
                                double originalCenterX = universalProductWidth / 2;
                                double originalCenterY = universalProductHeight / 2;
                                // This is the same centred crop as in CropAndResampleImages, but
                                // measured on the universal canvas size instead of image pixels.
                                if (isLongPrintUniversalProduct)
                                {
                                    cropH = universalProductHeight;
                                    cropW = universalProductHeight / scaleFactor;
                                }
                                else
                                {
                                    cropH = universalProductWidth / scaleFactor;
                                    cropW = universalProductWidth;
                                }
                                cropX = originalCenterX - (cropW / 2);
                                cropY = originalCenterY - (cropH / 2);

                                // Set Original New Dimensions Based on Scale
                                double originalW = double.Parse(originalLayerList[1].Width);
                                double originalH = double.Parse(originalLayerList[1].Height);
                                double originalX = double.Parse(originalLayerList[1].XOffset);
                                double originalY = double.Parse(originalLayerList[1].YOffset);
                                double originalPageW = double.Parse(solmetor.Width);
                                double originalPageH = double.Parse(solmetor.Height);

                                if (isLongPrintUniversalProduct)
                                {
                                    // For a long print with a portrait hole, and for a non-long
                                    // print with a landscape hole, the hole's height, width and
                                    // offsets are used crosswise to follow the turned canvas.
                                    if (!isLandscape)
                                    {
                                        newLayer.Width = ((originalW / cropW) * double.Parse(sourceLayer.Height)).ToString();
                                        newLayer.Height = ((originalH / cropH) * double.Parse(sourceLayer.Width)).ToString();
                                        newLayer.XOffset = (((originalX - cropX)/cropW) * (double.Parse(sourceLayer.Height)) + double.Parse(sourceLayer.YOffset)).ToString();
                                        newLayer.YOffset = (((originalY - cropY)/cropH) * (double.Parse(sourceLayer.Width)) + double.Parse(sourceLayer.XOffset)).ToString();
                                    }
                                    else
                                    {
                                        newLayer.Width = ((originalW / cropW) * double.Parse(sourceLayer.Width)).ToString();
                                        newLayer.Height = ((originalH / cropH) * double.Parse(sourceLayer.Height)).ToString();
                                        newLayer.XOffset = (((originalX - cropX) / cropW) * double.Parse(sourceLayer.Width) + double.Parse(sourceLayer.XOffset)).ToString();
                                        newLayer.YOffset = (((originalY - cropY) / cropH) * double.Parse(sourceLayer.Height) + double.Parse(sourceLayer.YOffset)).ToString();
                                    }
                                }
                                else
                                {
                                    if (!isLandscape)
                                    {
                                        newLayer.Width = ((originalW / cropW) * double.Parse(sourceLayer.Width)).ToString();
                                        newLayer.Height = ((originalH / cropH) * double.Parse(sourceLayer.Height)).ToString();
                                        newLayer.XOffset = (((originalX - cropX) / cropW) * double.Parse(sourceLayer.Width) + double.Parse(sourceLayer.XOffset)).ToString();
                                        newLayer.YOffset = (((originalY - cropY) / cropH) * double.Parse(sourceLayer.Height) + double.Parse(sourceLayer.YOffset)).ToString();
                                    }
                                    else
                                    {
                                        newLayer.Width = ((originalW / cropW) * double.Parse(sourceLayer.Height)).ToString();
                                        newLayer.Height = ((originalH / cropH) * double.Parse(sourceLayer.Width)).ToString();
                                        newLayer.XOffset = (((originalX - cropX) / cropW) * (double.Parse(sourceLayer.Height)) + double.Parse(sourceLayer.YOffset)).ToString();
                                        newLayer.YOffset = (((originalY - cropY) / cropH) * (double.Parse(sourceLayer.Width)) + double.Parse(sourceLayer.XOffset)).ToString();
                                    }
                                }

                                // Create Pagebackground Layer Resource
                                CTS.Image image = new CTS.Image();
                                image.Label = "Image" + k;
                                newLayer.Item = image;
                                CTS.ImageSource imageSource = new CTS.ImageSource();
                                imageSource.Label = "ISource" + k;
                                image.ImageSource = imageSource;

                                // Create Xformlist, and prevent rotation
                                Xformlist[] xfList = new Xformlist[1];
                                Xformlist xform = new Xformlist();
                                xform.Label = "XF" + k;
                                xfList[0] = xform;
                                image.Xformlist = xfList;

                                Rotate[] rot = new Rotate[1];
                                Rotate rotate = new Rotate();
                                rotate.Label = "Rot" + k;
                                rotate.angle = "0.0";
                                rot[0] = rotate;
                                xform.Rotate = rot;

                                // Create Mask Resource
                                CTS.Mask mask = new Mask();
                                mask.Label = "Mask" + k;
                                mask.InvertMask = Velneto.RetailPlatform.Imaging.Common.CTS.MaskInvertMask.No;
                                newLayer.Mask = mask;
                                CTS.ImageSource maskSource = new CTS.ImageSource();
                                maskSource.Label = "MISource" + k;
                                mask.ImageSource = maskSource;
                                CTS.ImageFile maskFile = new CTS.ImageFile();
                                maskFile.Label = "MIFile" + k + "_" + subProductBorderItem.CreativeID + "." + k + ".101.";
                                // The mask always uses the sub-product's ".1.101.MSK" file,
                                // whatever the layer index.
                                maskFile.Pathname = subProductBorderItem.CreativeID + ".1.101.MSK";
                                maskSource.Item = maskFile;
                            }
                        }
                    }
                }
            }

            // write file to disk
            SimpleCTSWriter.WriteCTSFile(myCTSrc, CTSFilePath, @"\Cts\DTD\CTS.DTD", System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Deserializes a CTS file and returns a new object graph on each call. Any error is logged
        /// and returns null, and the stream is closed in every case.
        /// </summary>
        private CTS.CTSFile ReadCTSFile(string ctsFilePath)
        {
            System.IO.FileStream fileStream = null;
            CTS.CTSFile result = null;

            try
            {
                XmlSerializer xmlManager = new XmlSerializer(typeof(CTS.CTSFile));
                fileStream = new System.IO.FileStream(ctsFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                result = (CTS.CTSFile)xmlManager.Deserialize(fileStream);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception caught when reading CTS file \"{0}\": {1}", ctsFilePath, e.ToString());
            }
            finally
            {
                if (fileStream != null)
                    try { fileStream.Close(); } catch { }
            }

            return result;
        }

        /// <summary>
        /// Copies Borders.txt and the two MDB files from the folder holding the universal item's
        /// "\Borders" into tempRoot under the sub-product's Message. It then copies the whole
        /// "\Borders" tree, renaming files and folders from the universal creative ID to the
        /// sub-product's. Here destDir is the folder the files are copied from, and sourceDir is
        /// where they are written.
        /// </summary>
        private void CopyRenameProductInstallFolder(BorderItem universalBorderItem, BorderItem subProductBorderItem, string tempRoot)
        {
            string sourceDir = tempRoot + "\\" + subProductBorderItem.Message;
            string destDir = universalBorderItem.LinktoCreativeFolder.Substring(0, universalBorderItem.LinktoCreativeFolder.LastIndexOf(@"\Borders"));

            if (!System.IO.Directory.Exists(sourceDir))
                System.IO.Directory.CreateDirectory(sourceDir);

            // Missing support files are skipped. Existing copies are overwritten, so every
            // sub-product sharing one Message gets the same files.
            foreach (string f in new string[] {"\\Borders.txt", "\\VelnetoCreatives.mdb", "\\VelnetoText.mdb"})
            {
                string sourceSupportFile = destDir + f;
                string destSupportFile = sourceDir + f;

                if (System.IO.File.Exists(sourceSupportFile))
                {
                    // We need to remove the ReadOnly flag to copy.
                    FileInfo fileInfo = new FileInfo(sourceSupportFile);
                    fileInfo.IsReadOnly = false;
                    System.IO.File.Copy(sourceSupportFile, destSupportFile, true);
                }
            }

            foreach (string d in new string[] { @"\Borders" })
            {
                string sourceSupportDir = destDir + d;
                string destSupportDir = sourceDir + d;

                // Copy Installation Folder
                CopyRenameFolder(sourceSupportDir, destSupportDir, true, universalBorderItem.CreativeID, subProductBorderItem.CreativeID);
            }
        }

        /// <summary>
        /// Copies a folder tree recursively and creates each destination folder as needed. Every
        /// file or folder name containing renameFrom has all its occurrences replaced, e.g.
        /// "X123.xml" becomes "a123.xml"; a name such as "X1234" is renamed as well.
        /// </summary>
        private void CopyRenameFolder(string sourceFolder, string destFolder, bool overwrite, string renameFrom, string renameTo)
        {
            if (!System.IO.Directory.Exists(destFolder))
            {
                System.IO.Directory.CreateDirectory(destFolder);
            }

            // Copy All the Files in this sub-directory. Rename if neccessary.
            string[] allFiles = System.IO.Directory.GetFiles(sourceFolder);
            foreach (string file in allFiles)
            {
                string fileName = System.IO.Path.GetFileName(file);
                string destFile = System.IO.Path.Combine(destFolder, fileName);
                if (fileName.Contains(renameFrom))
                {
                    // Rename the File.
                    string renamedFile = fileName.Replace(renameFrom, renameTo);
                    destFile = System.IO.Path.Combine(destFolder, renamedFile);
                }

                // We need to remove the ReadOnly flag to copy.
                FileInfo fileInfo = new FileInfo(file);
                // The read-only flag is cleared on the source file itself before the copy, so the
                // source tree is left writable.
                fileInfo.IsReadOnly = false;

                System.IO.File.Copy(file, destFile, overwrite);
            }

            // Copy Over all Folders.  Rename if Necessary.
            string[] allSubFolders = System.IO.Directory.GetDirectories(sourceFolder);
            foreach (string subFolder in allSubFolders)
            {
                string folderName = System.IO.Path.GetFileName(subFolder);
                string destFolderName = System.IO.Path.Combine(destFolder, folderName);
                if (folderName.Contains(renameFrom))
                {
                    // Since the folder name is also contains the renameFrom, we need to
                    // replace that part of the folder.
                    string renamedFolder = folderName.Replace(renameFrom, renameTo);
                    destFolderName = System.IO.Path.Combine(destFolder, renamedFolder);
                }

                // Copy the Folder - Renaming the CTS inside if Necessary.
                CopyRenameFolder(subFolder, destFolderName, overwrite, renameFrom, renameTo);
            }
        }

        /// <summary>
        /// Returns true with the first sub-border whose CategoryName equals "Universal", or false
        /// with null. A null CategoryName makes Equals throw.
        /// </summary>
        private bool HasUniversalProduct(BorderBase borderBase, out BorderItem universalBorderItem)
        {
            bool HasUniversalProduct = false;
            universalBorderItem = null;

            foreach (BorderItem borderItem in borderBase.SubBorders)
            {
                if (borderItem.CategoryName.Equals("Universal"))
                {
                    HasUniversalProduct = true;
                    universalBorderItem = borderItem;
                    break;
                }
            }

            return HasUniversalProduct;
        }

        /// <summary>
        /// Looks up the sub-product's ProductInfo row to get its image hole count and CTS file,
        /// then reads the canvas size, the whole layer array, the size of the layer labelled
        /// "Layer0" and the layer holding the "AnnotationText" text. Outputs stay 0 or null when
        /// the row is missing or the CTS cannot be read. Exceptions from the query or from parsing
        /// are not caught here.
        /// </summary>
        private void GetInformationFromServicePrintCTS(string subProductID,
                                                       out double servicePrintCanvasWidth,
                                                       out double servicePrintCanvasHeight,
                                                       out double servicePrintLayerWidth,
                                                       out double servicePrintLayerHeight,
                                                       out CTS.Layer annotationLayer,
                                                       out CTS.Layer[] servicePrintLayers,
                                                       out int imageHoleCount)
        {
            string CTSFile = "";
            string CTSFilePath = "";
            servicePrintCanvasWidth = 0;
            servicePrintCanvasHeight = 0;
            servicePrintLayerWidth = 0;
            servicePrintLayerHeight = 0;
            imageHoleCount = 0;

            annotationLayer = null;
            servicePrintLayers = null;

            IBOFactory boFactory = new BOFactory();
            IRowCollectionBase boRowColPrdInfo = boFactory.GetBO("ProductInfoCollection") as IRowCollectionBase;
            IRow[] subProductInfoRows = boRowColPrdInfo.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(subProductID) + "'");
            if (subProductInfoRows.Length > 0)
            {
                // Get Image Holes
                imageHoleCount = int.Parse(subProductInfoRows[0]["ImageHoleCount"].ToString());

                // Read The Original CTS file
                CTSFile = subProductInfoRows[0]["SpecFileName"].ToString();
                CTSFilePath = PathAccessor.Qualify(CTSFile);
                Velneto.RetailPlatform.Imaging.Common.CTS.CTSFile myCTSrc = ReadCTSFile(CTSFilePath);
                if (myCTSrc == null)
                {
                    _log.LogWarn("Deserializer returned NULL for CTS.CTSFile when reading file \"{0}\"", CTSFile);
                    return;
                }

                // With several canvases, each non-null one overwrites the outputs, so the last one
                // wins.
                for (int j = 0; j < myCTSrc.Canvas.Length; j++)
                {
                    CTS.Canvas solmetor = myCTSrc.Canvas[j];
                    if (solmetor != null)
                    {
                        servicePrintCanvasWidth = double.Parse(solmetor.Width);
                        servicePrintCanvasHeight = double.Parse(solmetor.Height);

                        // Modify Layer with Relevant Information
                        if (solmetor.Layer != null)
                        {
                            // This is the canvas's own layer array. ModifyCTSFile reads the holes
                            // from it by index, and the annotation layer it finds in the same
                            // array is moved into the new CTS.
                            servicePrintLayers = solmetor.Layer;
                            for (int k = 0; k < solmetor.Layer.Length; k++)
                            {
                                // Get Background Layer Width and Height from the Service Print CTS file to calculate a scale
                                CTS.Layer sp_layer = solmetor.Layer[k];
                                if (sp_layer != null && sp_layer.Label == "Layer0")
                                {
                                    servicePrintLayerWidth = double.Parse(sp_layer.Width);
                                    servicePrintLayerHeight = double.Parse(sp_layer.Height);
                                }
                                else if (sp_layer != null && 
                                    sp_layer.Item is CTS.Text &&
                                    (sp_layer.Item as CTS.Text).Label == "AnnotationText")
                                {
                                    annotationLayer = sp_layer;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _log.LogErr("Could not find ProductIdentifier({0}) in the database.", subProductID);
            }
        }

        /// <summary>
        /// Returns true when a ProductInfo row exists for the creative ID. A query error is logged
        /// and returns false.
        /// </summary>
        private bool ProductInfoExists(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollection boRowCol = null;
            try
            {
                boRowCol = (IRowCollection)_boFactory.GetBO("ProductInfoCollection");
                IRow[] rows = boRowCol.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(borderItem.CreativeID) + "'");
                if (rows != null && rows.Length > 0)
                {
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("ProductInfoExists error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true when a destination row exists for this creative ID and destination pair. A
        /// query error is logged and returns false.
        /// </summary>
        private bool ProductDestinationExists(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollection boRowColProductDest = null;

            try
            {
                boRowColProductDest = (IRowCollection)_boFactory.GetBO("ProductDestinationCollection");
                IRow[] rows = boRowColProductDest.GetRows(true, "(ProductID = '" + EscapeFilterValue(borderItem.CreativeID) + "') AND (Destination = '" + EscapeFilterValue(borderItem.Destination) + "')");

                if (rows != null && rows.Length > 0)
                {
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("ProductDestinationExists error: {0}", e.Message);
            }
            finally
            {
                if (boRowColProductDest != null)
                {
                    boRowColProductDest.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns true when a priceable item row exists for the item's PriceableItemID. A query
        /// error is logged and returns false.
        /// </summary>
        private bool PriceableItemExists(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollection boRowColPriceableItem = null;

            try
            {
                boRowColPriceableItem = (IRowCollection)_boFactory.GetBO("PriceableItemCollection");
                IRow[] rows = boRowColPriceableItem.GetRows(true, "(PriceableItemID = '" + EscapeFilterValue(borderItem.PriceableItemID) + "')");

                if (rows != null && rows.Length > 0)
                {
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("PriceableItemExists error: {0}", e.Message);

            }
            finally
            {
                if (boRowColPriceableItem != null)
                {
                    boRowColPriceableItem.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns true when any price row references the item's PriceableItemID. A query error is
        /// logged and returns false.
        /// </summary>
        private bool PriceExists(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollection boRowColPrice = null;

            try
            {
                boRowColPrice = (IRowCollection)_boFactory.GetBO("PriceCollection");
                IRow[] rows = boRowColPrice.GetRows(true, "(PriceableItemID = '" + EscapeFilterValue(borderItem.PriceableItemID) + "')");

                if (rows != null && rows.Length > 0)
                {
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("PriceExists error: {0}", e.Message);

            }
            finally
            {
                if (boRowColPrice != null)
                {
                    boRowColPrice.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns true when a creative content row exists for the creative ID. A query error is
        /// logged and returns false.
        /// </summary>
        private bool CreativeContentInfoExists(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollectionBase boRowColCreativeContentInfo = null;

            try
            {
                boRowColCreativeContentInfo = (IRowCollectionBase)_boFactory.GetBO("CreativeContentInfoCollection");
                IRow[] rows = boRowColCreativeContentInfo.GetRows(true, "(CreativeIdentifier = '" + EscapeFilterValue(borderItem.CreativeID) + "')");

                if (rows != null && rows.Length > 0)
                {
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("CreativeContentInfoExists error: {0}", e.Message);
            }
            finally
            {
                if (boRowColCreativeContentInfo != null)
                {
                    boRowColCreativeContentInfo.Dispose();
                }
            }


            return retVal;
        }

        /// <summary>
        /// Sets UIName to the creative name on the product's own row and on its virtual "CV_" row,
        /// updating each row separately. Only the outcome for the product's own row is returned, so
        /// a missing virtual row does not make the call fail.
        /// </summary>
        private bool EditProductInfo(BorderItem borderItem)
        {
            bool regRetVal = false;
            bool uvRetVal = false;

            IRowCollection boRowCol = null;
            try
            {
                boRowCol = (IRowCollection)_boFactory.GetBO("ProductInfoCollection");
                IRow[] rows = boRowCol.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(borderItem.CreativeID) + "'");
                if (rows != null && rows.Length > 0)
                {
                    rows[0]["UIName"] = borderItem.CreativeName;
                    rows[0].Update();
                    regRetVal = true;
                }

                IRow[] uvRows = boRowCol.GetRows(true, "ProductIdentifier = '" + EscapeFilterValue(GetVirtualCreativeID(borderItem)) + "'");
                if (uvRows != null && uvRows.Length > 0)
                {
                    uvRows[0]["UIName"] = borderItem.CreativeName;
                    uvRows[0].Update();
                    uvRetVal = true;
                }
            }
            catch (Exception e)
            {
                regRetVal = false;
                uvRetVal = false;
                _log.LogErr("EditProductInfo error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }

            return regRetVal;
        }

        /// <summary>
        /// Queries ProductInfo for single-image products in family 1 whose page size matches in
        /// either orientation and whose usage is the item's owner app. The query result is only
        /// tested for null before the destination row is added, enabled and with sort value 0. An
        /// empty Destination returns false without adding anything.
        /// </summary>
        private bool AddProductDestination(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollection boRowCol = null;
            IRowCollection boRowColProductDest = null;
            try
            {
                boRowCol = (IRowCollection)_boFactory.GetBO("ProductInfoCollection");

                IRow[] foundRows = boRowCol.GetRows(true, "(((PageWidth ='" + borderItem.PageWidth + "') AND (PageHeight='" + borderItem.PageHeight + "')) OR ((PageWidth ='" + borderItem.PageHeight + "') AND (PageHeight='" + borderItem.PageWidth + "')) ) AND (ProductUsage = '" + borderItem.OwnerApp + "') AND (ProductFamily = 1) AND (ImageCount = 1)");

                if (foundRows != null)
                {
                    boRowColProductDest = (IRowCollection)_boFactory.GetBO("ProductDestinationCollection");
                    if (!string.IsNullOrEmpty(borderItem.Destination))
                    {
                        IRow row = boRowColProductDest.AddRow();
                        row["ProductID"] = borderItem.CreativeID;
                        row["Destination"] = borderItem.Destination;
                        row["PriceableItemId"] = borderItem.PriceableItemID;
                        row["SortValue"] = 0;
                        row["isenabled"] = 1;
                        row.Update();
                        retVal = true;
                    }
                    else
                    {
                        // Destination is required on all products! 
                    }
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("AddProductDestination error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }

                if (boRowColProductDest != null)
                {
                    boRowColProductDest.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds a price row for the priceable item with zero quantity and zero prices, marked as
        /// not installed by Velneto. Returns false only if the business object is null or an error
        /// is logged.
        /// </summary>
        private bool AddPriceRow(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollection boRowColPrice = null;

            try
            {
                boRowColPrice = (IRowCollection)_boFactory.GetBO("PriceCollection");
                if (boRowColPrice != null)
                {
                    IRow row = boRowColPrice.AddRow();
                    row["PriceableItemId"] = borderItem.PriceableItemID;
                    row["IsVelnetoInstalled"] = false;
                    row["MinQty"] = 0;
                    row["BandPriceInUnits"] = 0;
                    row["SolePriceInUnits"] = 0;
                    row["BandPriceInMoolah"] = 0;
                    row["SolePriceInMoolah"] = 0;
                    row.Update();
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("AddPriceRow error: {0}", e.Message);
            }
            finally
            {
                if (boRowColPrice != null)
                {
                    boRowColPrice.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds a priceable item whose UI name is its own ID, with type "product", a fixed UPC and
        /// the installed-by-Velneto flag set. Returns false when the item has no PriceableItemID.
        /// </summary>
        private bool AddPriceableItem(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollection boRowCol = null;
            try
            {
                boRowCol = (IRowCollection)_boFactory.GetBO("PriceableItemCollection");
                if (!string.IsNullOrEmpty(borderItem.PriceableItemID))
                {
                    IRow row = boRowCol.AddRow();
                    row["IsVelnetoInstalled"] = true;
                    row["PriceableItemID"] = borderItem.PriceableItemID;
                    row["UIName"] = borderItem.PriceableItemID;
                    row["Type"] = "product";
                    row["UPC"] = "00000000000";
                    row["SortValue"] = 0;
                    row.Update();
                    retVal = true;
                }
                else
                {
                    // We believe PriceableItemIDs already exist for all products that are currently installed. 
                    // If we want to install new products with new PriceableItemIDs, we'd need logic here to
                    // look at its category to determine whether to set HQRequired and OEMCodesRequired for that product.
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("AddPriceableItem error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Creates the creative content row through the mandatory-fields interface, passing the
        /// creative ID, the Background content type and an empty file name. The other fields get
        /// empty strings or zeros, Scale is 1, and a null royalty ID is stored as an empty string.
        /// Returns false when the business object does not offer that interface.
        /// </summary>
        private bool AddCreativeContentInfo(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollectionWithMandatoryFields boRowCol = null;
            try
            {
                boRowCol = boRowCol = _boFactory.GetBO("CreativeContentInfoCollection") as IRowCollectionWithMandatoryFields;
                if (boRowCol != null)
                {
                    IRow row = boRowCol.AddRow(
                        new string[] { "CreativeIdentifier", "CreativeContentType", "FileName"},
                        new object[] { borderItem.CreativeID, CreativeContentType.Background, "" }
                    );

                    row["RoyaltyIdentifier"] = borderItem.RoyaltyId ?? "";
                    row["MaskFileName"] = "";
                    row["BackgroundFileName"] = "";
                    row["FileWidth"] = 0;
                    row["FileHeight"] = 0;
                    row["Orientation"] = 0;
                    row["NormalizedX"] = 0;
                    row["NormalizedY"] = 0;
                    row["Scale"] = 1;
                    row["GlyphFileName"] = "";

                    row.Update();
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("AddCreativeContentInfo error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Refreshes only the royalty identifier of the existing creative content row, storing an
        /// empty string when the item's royalty ID is null.
        /// </summary>
        private bool EditCreativeContentInfo(BorderItem borderItem)
        {
            bool retVal = false;
            IRowCollectionWithMandatoryFields boRowCol = null;
            try
            {
                boRowCol = boRowCol = _boFactory.GetBO("CreativeContentInfoCollection") as IRowCollectionWithMandatoryFields;
                if (boRowCol != null)
                {
                    IRow[] rows = boRowCol.GetRows(true, "CreativeIdentifier = '" + EscapeFilterValue(borderItem.CreativeID) + "'");
                    if (rows.Length > 0)
                    {
                        rows[0]["RoyaltyIdentifier"] = borderItem.RoyaltyId ?? "";
                    }
                    rows[0].Update();
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                retVal = false;
                _log.LogErr("AddCreativeContentInfo error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds the icon file name from the thumbnail name by replacing its first character with
        /// the creative ID's first letter, e.g. "\T123.jpg" with "a123" gives "\a123.jpg".
        /// </summary>
        private void AddProductIcon(BorderBase borderBase, BorderItem borderItem)
        {
            string filename = borderBase.ThumbnailPath.Substring(borderBase.ThumbnailPath.LastIndexOf('\\'));
            filename = filename.Substring(0, 1) + borderItem.CreativeID[0] + filename.Substring(2);

            AddProductIcon(borderBase.ThumbnailPath, filename, borderItem.CreativeID);
        }

        /// <summary>
        /// Loads the thumbnail, deletes any old icon, saves a version scaled to fit 67 by 67 under
        /// product-icons-root with the last three characters of the name swapped for "ico", and
        /// registers it for the creative ID. Any error is logged and not passed on.
        /// </summary>
        private void AddProductIcon(string thumbnailPath, string filename, string creativeID)
        {
            try
            {
                // Copy File To production Folder
                System.Drawing.Image image = System.Drawing.Image.FromFile(thumbnailPath);
                string destFolder = PathAccessor.GetPath("product-icons-root");
                string destFile = destFolder + filename.Substring(0, filename.Length - 3) + "ico";

                if (System.IO.File.Exists(destFile))
                    System.IO.File.Delete(destFile);

                // The longer side becomes 67 and the shorter one keeps the aspect ratio,
                // truncated: a 200 by 100 thumbnail gives 67 by 33.
                int newWidth = 67;
                int newHeight = 67;
                if (image.Width > image.Height)
                {
                    newHeight = (int)((double)image.Height / (double)image.Width * newWidth);
                }
                else
                {
                    newWidth = (int)((double)image.Width / (double)image.Height * newHeight);
                }

                System.Drawing.Image thumbnail = image.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero);
                thumbnail.Save(destFile);
                
                // Write To Database
                EPXBitmapInstaller bmpInstaller = new EPXBitmapInstaller();
                bmpInstaller.SetBitmap(creativeID, destFile);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred in AddProductIcon: {0}", e.Message);
            }
        }

        /// <summary>
        /// Deletes every destination row for the creative ID, whatever its destination, and saves
        /// the deletions in one Update. Errors are logged.
        /// </summary>
        private void DeleteProductDestination(BorderItem borderItem)
        {
            IRowCollection boRowCol = null;
            try
            {
                boRowCol = (IRowCollection)_boFactory.GetBO("ProductDestinationCollection");
                IRow[] rows = boRowCol.GetRows(true, "(ProductID ='" + EscapeFilterValue(borderItem.CreativeID) + "')");

                if (rows != null && rows.Length > 0)
                {
                    foreach (IRow row in rows)
                    {
                        boRowCol.DeleteRow(row);
                    }
                    boRowCol.Update();
                }
            }
            catch (Exception e)
            {
                _log.LogErr("DeleteProductDestination error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }
        }

        /// <summary>
        /// Matches priceable items by "PI_" plus the creative ID, the same form UpdateBorderList
        /// builds, rather than by the item's PriceableItemID field.
        /// </summary>
        private void DeletePriceableItem(BorderItem borderItem)
        {
            IRowCollection boRowCol = null;
            try
            {
                boRowCol = (IRowCollection)_boFactory.GetBO("PriceableItemCollection");
                IRow[] rows = boRowCol.GetRows(true, "(PriceableItemId ='PI_" + EscapeFilterValue(borderItem.CreativeID) + "')");

                if (rows != null && rows.Length > 0)
                {
                    foreach (IRow row in rows)
                    {
                        boRowCol.DeleteRow(row);
                    }
                    boRowCol.Update();
                }
            }
            catch (Exception e)
            {
                _log.LogErr("DeletePriceableItem error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes every creative content row for the creative ID in one Update. Errors are logged.
        /// </summary>
        private void DeleteCreativeContentInfo(BorderItem borderItem)
        {
            IRowCollectionBase boRowCol = null;
            try
            {
                boRowCol = (IRowCollectionBase)_boFactory.GetBO("CreativeContentInfoCollection");
                IRow[] rows = boRowCol.GetRows(true, "(CreativeIdentifier ='" + EscapeFilterValue(borderItem.CreativeID) + "')");

                if (rows != null && rows.Length > 0)
                {
                    foreach (IRow row in rows)
                    {
                        boRowCol.DeleteRow(row);
                    }
                    boRowCol.Update();
                }
            }
            catch (Exception e)
            {
                _log.LogErr("DeleteCreativeContentInfo error: {0}", e.Message);
            }
            finally
            {
                if (boRowCol != null)
                {
                    boRowCol.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the icon path the same way as AddProductIcon. It deletes the file and the
        /// database bitmap only when the file exists, so an icon whose file is already gone keeps
        /// its database entry.
        /// </summary>
        private void DeleteProductIcon(BorderBase borderBase, BorderItem borderItem)
        {
            try
            {
                System.IO.FileInfo fileInfo = new FileInfo(borderBase.ThumbnailPath);

                string productIconFolder = PathAccessor.GetPath("product-icons-root");
                string filename = borderBase.ThumbnailPath.Substring(borderBase.ThumbnailPath.LastIndexOf('\\'));
                filename = filename.Substring(0, 1) + borderItem.CreativeID[0] + filename.Substring(2);
                string destFile = productIconFolder + filename.Substring(0, filename.Length - 3) + "ico";
                if (File.Exists(destFile))
                {
                    File.Delete(destFile);

                    // Write To Database
                    EPXBitmapInstaller bmpInstaller = new EPXBitmapInstaller();
                    bmpInstaller.DeleteBitmap(borderItem.CreativeID);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred in DeleteProductIcon: {0}", e.Message);
            }
        }

        #endregion
    }
}
