/*
 * Installs and removes photo gifting catalog products in the configuration database. The
 * constructor reads the catalog XML into a ProductData object and creates the business object
 * factory. AddProductDataToDatabase then writes each catalog key into a series of row collections
 * and two RBM configuration values. DeleteProductsFromDatabase removes the same data, starting
 * from the category cross-reference rows. Both paths share the factory and the loaded catalog, so
 * the file must load in the constructor before either can be called. Each add step reports failure
 * by returning false, while most delete steps log and rethrow so the outer delete loop stops.
 */
using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using System.Xml.Schema;

namespace Velneto.PM.PhotoGiftingDataSupport
{
    /// <summary>
    /// One instance holds one loaded catalog, and both add and delete use the instance's factory.
    /// That factory stays null if BOFactory construction failed, which makes every later step fail
    /// through its own catch.
    /// </summary>
    public class ProductDataSupport
    {
        /// <summary>
        /// Catalog loaded once in the constructor from the PhotoGiftingProductCatalog path; its Key
        /// array drives the install loop.
        /// </summary>
        private ProductData productData;
        /// <summary>
        /// Source of every row collection. It is null when BOFactory construction threw, in which
        /// case each GetBO call throws and is caught by the calling step.
        /// </summary>
        IBOFactory factory;
        /// <summary>
        /// Logger tagged with this class name, shared by all steps for error reporting.
        /// </summary>
        private LoggingHelper mLog;

        public ProductDataSupport()
        {
            // The logger is created first so that a factory failure below can be reported.
            mLog = new LoggingHelper("ProductDataSupport");
            // Loading sits outside the try, so a missing or malformed catalog file throws out of
            // the constructor and no instance is created.
            InitializeProductDataStructure();
            try
            {
                factory = new BOFactory();
            }
            catch (Exception ex)
            {

                // Construction still completes with factory left null; only the message reaches
                // the log.
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not Get Configuration Data : " + ex.Message);
            }
        }

        /// <summary>
        /// Property to be used as getter
        /// for ProductData object
        /// </summary>
        public ProductData ProductDataInfo
        {
            // Returns the object loaded in the constructor; the file is not read again.
            get
            {
                return productData;
            }

        }
        /// <summary>
        /// This Method addProductDataToDatabase is the Entry Point in to this Class
        /// It Adds product Data from the product catalog file to various Collections in Configuration DB
        /// </summary>
        public bool AddProductDataToDatabase()
        {
            // Starts true and can only turn false, so one failed product makes the whole call
            // return false while the remaining products are still processed.
            bool result = true;
            try
            {
                // A null Key array makes this foreach throw; the outer catch then logs it and
                // returns false with nothing written.
                foreach (ProductDataKey pkey in productData.Key)
                {
                    // Each && skips the remaining steps once one fails, so a product can end up
                    // half installed: rows written by earlier steps stay in place, since nothing
                    // here removes them. The category cross-reference and destination rows come
                    // first, and these are the rows DeleteProductsFromDatabase later uses to find
                    // everything else.
                    bool i = true;
                    i = i && AddCatalogProductXRefData(pkey);
                    i = i && AddProductDestinationData(pkey);
                    i = i && AddCatalogProductInfoData(pkey);
                    i = i && AddPriceableItemData(pkey);
                    i = i && AddCategoryPriceableItemXrefData(pkey);
                    i = i && AddPriceableItemToUPCXrefData(pkey);
                    
                    i = i && AddPriceData(pkey);
                    i = i && AddProductMapping(pkey);
                    // Both RBM steps write configuration values through Cfg rather than row
                    // collections, keyed by ProductIdentifier plus _EIA.
                    i = i && AddProductMappingForRBM(pkey);
                    i = i && AddProductDescriptionForRBM(pkey);
                    i = i && AddProductFulfillmentTime(pkey);
                    i = i && AddProductPreview(pkey);
                    if (!i)
                    {
                        mLog.LogErr(pkey.ProductIdentifier + " product failed to install correctly!");
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by exceptions outside the step methods, since each step catches its
                // own; any keys not yet processed are then skipped.
                mLog.LogErr("Exception Adding product data to database " + ex.ToString());
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to ProductInfoCollection
        /// </summary>
        private bool AddCatalogProductInfoData(ProductDataKey pkey)
        {
            bool result = true;
            try
            {
                // Every value comes straight from the catalog key except the two main hole
                // dimensions, which are first rounded to two decimals, e.g. 4.127 is stored as
                // 4.13.
                IRowCollection productInfoCollection = (IRowCollection)factory.GetBO("ProductInfoCollection", true);
                IRow productInfoCollectionRow = productInfoCollection.AddRow();
                productInfoCollectionRow["ProductIdentifier"] = pkey.ProductIdentifier;
                productInfoCollectionRow["IsVelnetoInstalled"] = pkey.isVelnetoInstalled;
                productInfoCollectionRow["UIName"] = pkey.UIName;
                productInfoCollectionRow["ProductFamily"] = pkey.ProductFamily;
                productInfoCollectionRow["IsEnabled"] = pkey.isEnabled;
                productInfoCollectionRow["SpecFileName"] = pkey.SpecFileName;
                productInfoCollectionRow["MainHoleWidth"] = roundUpToHundredth(pkey.MainHoleWidth);
                productInfoCollectionRow["MainHoleHeight"] = roundUpToHundredth(pkey.MainHoleHeight);
                productInfoCollectionRow["PageWidth"] = pkey.PageWidth;
                productInfoCollectionRow["PageHeight"] = pkey.PageHeight;
                productInfoCollectionRow["ProductUsage"] = pkey.ProductUsage;
                productInfoCollectionRow["IsVirtual"] = pkey.isVirtual;
                productInfoCollectionRow["IsHidden"] = pkey.isHidden;
                productInfoCollectionRow["BOFactoryID"] = pkey.BoFactoryID;
                productInfoCollectionRow["ImageCount"] = pkey.NumImages;
                productInfoCollectionRow["ImageHoleCount"] = pkey.ImageHoleCount;
                productInfoCollectionRow["Flags"] = pkey.Flags;
                productInfoCollectionRow["TextHoleCount"] = pkey.TextHoleCount;
                productInfoCollectionRow["ConsumerTextHoleCount"] = pkey.ConsumerTextHoleCount;
                productInfoCollectionRow["LogoHoleCount"] = pkey.LogoHoleCount;
                productInfoCollectionRow["ExportFileFormat"] = pkey.ExportFileFormat;
                productInfoCollectionRow["Resolution"] = pkey.Resolution;
                productInfoCollectionRow["isIPLayout"] = pkey.isIPlayout;
                productInfoCollectionRow["IsPackage"] = pkey.ispackage;
                productInfoCollectionRow["IsEnabled"] = pkey.isEnabled;
                productInfoCollectionRow["IsBorderable"] = pkey.isBorderable;
                productInfoCollectionRow["IsServicePrint"] = pkey.isServicePrint;
                productInfoCollectionRow["IsOverspill"] = pkey.isOverspill;
                productInfoCollectionRow["SpecFileName"] = pkey.SpecFileName;
                productInfoCollectionRow["PAR"] = pkey.PAR;
                productInfoCollectionRow["InserterCLSID"] = pkey.InserterCLSID;
                productInfoCollectionRow["ContainerCLSID"] = pkey.ContainerCLSID;
                productInfoCollectionRow["RenditionCLSID"] = pkey.RenditionCLSID;
                productInfoCollectionRow["ExportCLSID"] = pkey.ExportCLSID;
                productInfoCollectionRow["FileOutputSizeMarker"] = pkey.FileOutputSizeMarker;
                productInfoCollectionRow["Description"] = pkey.Description;
                // Update comes only after all columns are set, so if any assignment throws, Update
                // is never reached for this row.
                productInfoCollectionRow.Update();
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "BorderAddProductInfoData error /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to CategoryToProductXRefCollection Collection
        /// </summary>
        private bool AddCatalogProductXRefData(ProductDataKey pkey)
        {
            bool result = true;
            try
            {
                // Rows written here carry the fixed category PGRP_CATALOG_PRODUCTS.
                // DeleteProductsFromDatabase selects the products to remove by that exact name, so
                // the two literals must match.
                IRowCollection CategoryToProductXRef = (IRowCollection)factory.GetBO("CategoryToProductXRefCollection", true);
                IRow CategoryToProductXRefRow = CategoryToProductXRef.AddRow();
                CategoryToProductXRefRow["ProductIdentifier"] = pkey.ProductIdentifier;
                CategoryToProductXRefRow["IsVelnetoInstalled"] = pkey.isVelnetoInstalled;
                CategoryToProductXRefRow["CategoryName"] = "PGRP_CATALOG_PRODUCTS";
                CategoryToProductXRefRow.Update();
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Category to Product X Ref error /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to PriceableItemCollection
        /// </summary>
        private bool AddPriceableItemData(ProductDataKey pkey)
        {
            bool result = true;
            try
            {
                // The priceable item id is the product identifier itself; the price, UPC
                // cross-reference and category rows use the same value as their key.
                IRowCollection priceableItemCollection = (IRowCollection)factory.GetBO("PriceableItemCollection", true);
                IRow priceableItemCollectionRow = priceableItemCollection.AddRow();
                priceableItemCollectionRow["PriceableItemId"] = pkey.ProductIdentifier;
                priceableItemCollectionRow["IsVelnetoInstalled"] = pkey.isVelnetoInstalled;
                priceableItemCollectionRow["UIName"] = pkey.UIName;
                priceableItemCollectionRow["CategoryName"] = "PGRP_CATALOG_PRODUCTS";
                priceableItemCollectionRow["UPC"] = pkey.UPC;
                priceableItemCollectionRow.Update();
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Priceable Item /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to CategoryPriceableItemXrefCollection
        /// </summary>
        private bool AddCategoryPriceableItemXrefData(ProductDataKey pkey)
        {
            bool result = true;
            try
            {
                IRowCollection categoryPriceableItemXrefCollection = (IRowCollection)factory.GetBO("CategoryPriceableItemXrefCollection", true);
                IRow categoryPriceableItemXrefCollectionRow = categoryPriceableItemXrefCollection.AddRow();
                categoryPriceableItemXrefCollectionRow["priceableitemid"] = pkey.ProductIdentifier;
                categoryPriceableItemXrefCollectionRow["categoryname"] = "PGRP_CATALOG_PRODUCTS";
                categoryPriceableItemXrefCollectionRow.Update();
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "CategoryPriceableItemXref /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to PriceableItemToUPCXrefCollection
        /// </summary>
        private bool AddPriceableItemToUPCXrefData(ProductDataKey pkey)
        {
            bool result = true;
            try
            {
                // Stores all four barcode forms from the catalog key against the priceable item,
                // with UPC going into the UPCA column.
                IRowCollection priceableItemToUPCXrefCollection = (IRowCollection)factory.GetBO("PriceableItemToUPCXrefCollection", true);
                IRow priceableItemToUPCXrefCollectionRow = priceableItemToUPCXrefCollection.AddRow();
                priceableItemToUPCXrefCollectionRow["PriceableItemId"] = pkey.ProductIdentifier;
                priceableItemToUPCXrefCollectionRow["Code128"] = pkey.Code128;
                priceableItemToUPCXrefCollectionRow["UPCA"] = pkey.UPC;
                priceableItemToUPCXrefCollectionRow["EAN13"] = pkey.EAN13;
                priceableItemToUPCXrefCollectionRow["ITF"] = pkey.ITF;
                priceableItemToUPCXrefCollectionRow.Update();
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "PriceableItemToUPCXref /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to PriceCollection
        /// </summary>
        private bool AddPriceData(ProductDataKey pkey)
        {
            bool result = true;
            try
            {
                // Writes one flat price: the same catalog Price goes into both sole price columns,
                // and MinQty, BandPriceInUnits and BandPriceInMoolah are all set to 0.
                IRowCollection priceCollection = (IRowCollection)factory.GetBO("PriceCollection", true);
                IRow priceCollectionRow = priceCollection.AddRow();
                priceCollectionRow["PriceableItemId"] = pkey.ProductIdentifier;
                priceCollectionRow["SolePriceInUnits"] = pkey.Price;
                priceCollectionRow["SolePriceInMoolah"] = pkey.Price;
                priceCollectionRow["MinQty"] = 0;
                priceCollectionRow["BandPriceInUnits"] = 0;
                priceCollectionRow["BandPriceInMoolah"] = 0;
                priceCollectionRow.Update();
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Priceable Item /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to ProductDestinationCollection
        /// </summary>
        private bool AddProductDestinationData(ProductDataKey pkey)
        {
            bool result = true;
            try
            {
                // PriceableItemId is set to the product identifier, and DeleteProductsFromDatabase
                // reads this column to find the priceable item, price, category and UPC rows to
                // remove. A different value here would make uninstall look those rows up under
                // that other id.
                IRowCollection productDestinationCollection = (IRowCollection)factory.GetBO("ProductDestinationCollection", true);
                IRow productDestinationCollectionRow = productDestinationCollection.AddRow();
                productDestinationCollectionRow["ProductId"] = pkey.ProductIdentifier;
                productDestinationCollectionRow["IsVelnetoInstalled"] = pkey.isVelnetoInstalled;
                productDestinationCollectionRow["Destination"] = pkey.Destination;
                productDestinationCollectionRow["PriceableItemId"] = pkey.ProductIdentifier;
                productDestinationCollectionRow["uiname"] = pkey.UIName;
                productDestinationCollectionRow["isenabled"] = pkey.isEnabled;
                // New destinations always start with IsBTCEnabled false and SortValue 0, whatever
                // the catalog says.
                productDestinationCollectionRow["IsBTCEnabled"] = false;
                productDestinationCollectionRow["SortValue"] = 0;
                productDestinationCollectionRow.Update();
                 
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Product Destination /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to ProductMap Collection
        /// </summary>
        private bool AddProductMapping(ProductDataKey pkey)
        {
            bool result = true;
            try
            {
                // Maps the product and destination to the catalog Code as the external product
                // name; the same Code also feeds the RBM numeric mapping.
                IRowCollection productMap = (IRowCollection)factory.GetBO("OutgoingProductMapCollection", true);
                IRow productMapRow = productMap.AddRow();
                productMapRow["productIdentifier"] = pkey.ProductIdentifier;
                productMapRow["destination"] = pkey.Destination;
                productMapRow["externalProductName"] = pkey.Code;
                productMapRow.Update();
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Product Destination /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method stores the numeric product code, offset by 200000,
        /// in the RBM product mapping configuration
        /// </summary>
        private bool AddProductMappingForRBM(ProductDataKey pkey)
        {
            bool result = true;
            string configKey = "RBMBOtoIceMap\\IceProduct";
            try
            {
                // Keeps only the digit characters of Code, in order. For example, Code AB1234
                // gives 1234, which is then stored as 201234.
                string digits = "";
                for (int i = 0; i < pkey.Code.Length; i++)
                {
                    if (char.IsDigit(pkey.Code[i]))
                    {
                        digits = digits + pkey.Code[i];
                    }
                }
                // Throws when Code contains no digits or the digits exceed the int range; a null
                // Code has already thrown at Length above. All of these land in the catch and fail
                // this product.
                int eiaCode = Convert.ToInt32(digits);
                eiaCode += 200000;
                // The value is keyed by product identifier plus _EIA under the IceProduct key, the
                // same name DeleteProductMappingForRBM removes.
                Cfg.SetInt(configKey, pkey.ProductIdentifier + "_EIA", eiaCode);
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Product Mapping for RBM /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method stores the product description in the RBM product description configuration
        /// </summary>
        private bool AddProductDescriptionForRBM(ProductDataKey pkey)
        {
            bool result = true;
            string configKey = "RBMBOtoIceMap\\IceProductDescription";
            try
            {
                // A null or empty description is written as an empty string, so the configuration
                // value is set after every successful call.
                string description = "";
                if (!string.IsNullOrEmpty(pkey.Description))
                {
                    description = pkey.Description;
                }
                Cfg.SetString(configKey, pkey.ProductIdentifier + "_EIA", description);
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Product Description Mapping for RBM /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// This method Adds the fulfillment time to ProductPropertyCollection
        /// </summary>
        private bool AddProductFulfillmentTime(ProductDataKey pkey)
        {
            // Stored as the promiseTime property for this product and destination, using the
            // string form of Time.
            return AddToProductProperty(pkey.ProductIdentifier, pkey.Destination, "promiseTime", pkey.Time.ToString());
        }
        /// <summary>
        /// This method Adds the preview setting to ProductPropertyCollection when one is given
        /// </summary>
        private bool AddProductPreview(ProductDataKey pkey)
        {
            bool result = true;
            // A null or zero-length PreviewCTS adds no row and leaves result true, so a missing
            // preview never fails the product.
            if (pkey.PreviewCTS != null && pkey.PreviewCTS.Length != 0)
            {
                result = AddToProductProperty(pkey.ProductIdentifier, pkey.Destination, "PreviewCTS", pkey.PreviewCTS);
            }
            return result;
        }
        /// <summary>
        /// This method Adds Data to ProductPropertyCollection
        /// </summary>
        private bool AddToProductProperty(string productIdentifier, string destination, string propertyName, string propertyValue)
        {
            bool result = true;
            try
            {
                // Shared by the fulfillment time and preview steps. Each call adds one name/value
                // row keyed by product and destination, and
                // DeleteProductPropertyUsingProductIdentifier removes them by product alone.
                IRowCollection productProperty = (IRowCollection)factory.GetBO("ProductPropertyCollection", true);
                IRow productPropertyRow = productProperty.AddRow();
                productPropertyRow["productIdentifier"] = productIdentifier;
                productPropertyRow["destination"] = destination;
                productPropertyRow["propertyName"] = propertyName;
                productPropertyRow["propertyValue"] = propertyValue;
                productPropertyRow.Update();
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "ProductProperty /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        //Starts Deletion
        /// <summary>
        /// Run this method during Uninstallation
        /// </summary>
        public bool DeleteProductsFromDatabase()
        {
            bool result = true;
            string singleQuote = "'";//double quote was not working in sqlfilter for the second sql condition
            try
            {
                //Get records from Catalog to Product XRef
                IRow[] productToDelete = null;
                IRowCollectionBase cptxref = (IRowCollectionBase)factory.GetBO("CategoryToProductXRefCollection", true);
                // Selects every product installed by AddCatalogProductXRefData through its fixed
                // category name; the filter reads CategoryName = 'PGRP_CATALOG_PRODUCTS'.
                productToDelete = cptxref.GetRows(false, "CategoryName = " + singleQuote + "PGRP_CATALOG_PRODUCTS" + singleQuote);

                // GetRows returns an array, so deleting rows from the collection inside the loop
                // does not disturb this iteration.
                foreach (IRow toDelete in productToDelete)
                {
                    //Get all product destinations for that ProductIdentifier
                    IRow[] prodDestToDelete = null;
                    // A product with no destination rows skips the inner loop, so only its
                    // cross-reference row is removed and its other rows stay.
                    IRowCollectionBase pd = (IRowCollectionBase)factory.GetBO("ProductDestinationCollection", true);
                    prodDestToDelete = pd.GetRows(false, "ProductId = " + singleQuote + EscapeFilterValue(toDelete["ProductIdentifier"].ToString()) + singleQuote);

                    // Helpers keyed by ProductIdentifier run once per destination row, so with
                    // several destinations the later runs find nothing left to delete. The
                    // row-deleting helpers rethrow after logging, so one failure jumps to the
                    // outer catch and stops all remaining products. The two RBM helpers only log
                    // and return false, and that result is ignored here.
                    foreach (IRow prodDestDeleteRow in prodDestToDelete)
                    {
                        //Delete product from Product Info

                         
                             DeleteProductInfoUsingProductIdentifierid(prodDestDeleteRow["ProductId"].ToString());
                             // PriceableItemId comes from the destination row, which
                             // AddProductDestinationData set to the product identifier.
                             DeletePriceableItemUsingPriceableItemId(prodDestDeleteRow["PriceableItemId"].ToString());
                             DeletePriceUsingPriceableItemId(prodDestDeleteRow["PriceableItemId"].ToString());
                             DeleteCategoryPriceableItemXrefUsingPriceableItemId(prodDestDeleteRow["PriceableItemId"].ToString());
                             DeleteOutActionMapUsingProductIdentifier(toDelete["ProductIdentifier"].ToString());
                             DeleteProductMappingForRBM(toDelete["ProductIdentifier"].ToString());
                             DeleteProductDescriptionForRBM(toDelete["ProductIdentifier"].ToString());
                             DeletePriceableItemToUPCXrefUsingPriceableItemID(prodDestDeleteRow["PriceableItemId"].ToString());
                             DeleteProductPropertyUsingProductIdentifier(toDelete["ProductIdentifier"].ToString());
                        //Finally delete the products from Destination Table
                         
                           //These cannot be deleted till the products are deleted from PriceableItemToUPCXref,PriceCollection etc
                         
                         pd.DeleteRow(prodDestDeleteRow);
                         pd.Update();
                         //Finally delete the products from Collectionto Product XRef
                       

                    }
                    // The cross-reference row goes last, so if any step for this product throws
                    // first, that row is kept and a later run can still find the product.
                    cptxref.DeleteRow(toDelete);
                    cptxref.Update();
                }
            }
            catch (Exception ex)
            {
                // Rows already deleted for earlier products stay deleted, and the method returns
                // false.
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete Catalog " + ex.Message);
                result = false;
            }            
            return result;
        }
       
        /// <summary>
        /// Delete Data from PriceCollection
        /// </summary>
        private bool DeletePriceUsingPriceableItemId(string priceID)
        {
            string singleQuote = "'";//double quote was not working in sqlfilter for the second sql condition
            bool result = true;
            try
            {
                IRow[] priceRow = null;
                IRowCollectionBase price = (IRowCollectionBase)factory.GetBO("PriceCollection", true);
                // Deletes every matching price row and calls Update after each one; no match gives
                // an empty array and a true result.
                priceRow = price.GetRows(false, "PriceableItemId = " + singleQuote + EscapeFilterValue(priceID) + singleQuote);

                foreach (IRow deletePriceCollectionRow in priceRow)
                {
                    price.DeleteRow(deletePriceCollectionRow);
                    price.Update();
                }
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete Price " + ex.Message);
                result = false;
                // Rethrown after logging so that DeleteProductsFromDatabase stops at the first
                // failure, as the other row-deleting helpers also do.
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Delete Data from CategoryPriceableItemXrefCollection
        /// </summary>
        private bool DeleteCategoryPriceableItemXrefUsingPriceableItemId(string priceID)
        {
            string singleQuote = "'";//double quote was not working in sqlfilter for the second sql condition
            bool result = true;
            try
            {
                IRow[] cpix = null;
                IRowCollectionBase cpixres = (IRowCollectionBase)factory.GetBO("CategoryPriceableItemXrefCollection", true);
                // Matches on the lower-case priceableitemid column used when the row was added,
                // with the value escaped before it goes into the quoted filter.
                cpix = cpixres.GetRows(false, "priceableitemid = " + singleQuote + EscapeFilterValue(priceID) + singleQuote);
                foreach (IRow deletecpix in cpix)
                {
                    cpixres.DeleteRow(deletecpix);
                    cpixres.Update();
                }
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete CategoryPriceableItemXref " + ex.Message);
                result = false;
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Delete Data from PriceableItemCollection
        /// </summary>
        private bool DeletePriceableItemUsingPriceableItemId(string priceID)
        {
            string singleQuote = "'";//double quote was not working in sqlfilter for the second sql condition
            bool result = true;
            try
            {
                IRow[] priceableItemRow = null;
                IRowCollectionBase priceableItem = (IRowCollectionBase)factory.GetBO("PriceableItemCollection", true);
                // Removes the priceable item row whose id equals the PriceableItemId read from the
                // destination row.
                priceableItemRow = priceableItem.GetRows(false, "PriceableItemId = " + singleQuote + EscapeFilterValue(priceID) + singleQuote);

                foreach (IRow deletePriceableItemCollectionRow in priceableItemRow)
                {
                    priceableItem.DeleteRow(deletePriceableItemCollectionRow);
                    priceableItem.Update();
                }
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete PriceableItem " + ex.Message);
                result = false;
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Delete Data from PriceableItemToUPCXrefCollection
        /// </summary>
        private bool DeletePriceableItemToUPCXrefUsingPriceableItemID(string prodID)
        {
            string singleQuote = "'";//double quote was not working in sqlfilter for the second sql condition
            bool result = true;
            try
            {
                IRow[] priceableItemToUPCXrefRow = null;
                IRowCollectionBase priceableItemToUPCXrefCollection = (IRowCollectionBase)factory.GetBO("PriceableItemToUPCXrefCollection", true);
                // Each install adds one row holding all four barcodes, but every matching row is
                // removed.
                priceableItemToUPCXrefRow = priceableItemToUPCXrefCollection.GetRows(false, "PriceableItemId = " + singleQuote + EscapeFilterValue(prodID) + singleQuote);

                foreach (IRow deletePriceableItemToUPCXrefCollectionRow in priceableItemToUPCXrefRow)
                {
                    priceableItemToUPCXrefCollection.DeleteRow(deletePriceableItemToUPCXrefCollectionRow);
                    priceableItemToUPCXrefCollection.Update();
                }
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete PriceableItemToUPCXref " + ex.Message);
                result = false;
                throw ex;
            }            
            return result;
        }
        /// <summary>
        /// Delete Data from ProductInfoCollection
        /// </summary>
        private bool DeleteProductInfoUsingProductIdentifierid(string prodID)
        {

            string singleQuote = "'";//double quote was not working in sqlfilter for the second sql condition
            bool result = true;
            try
            {
                IRow[] prodinfoRow = null;
                IRowCollectionBase prodinfo = (IRowCollectionBase)factory.GetBO("ProductInfoCollection", true);
                // Looks up ProductInfo by the ProductId of the destination row, which equals the
                // product identifier.
                prodinfoRow = prodinfo.GetRows(false, "ProductIdentifier = " + singleQuote + EscapeFilterValue(prodID) + singleQuote);

                foreach (IRow deletedProdinfoRow in prodinfoRow)
                {
                    prodinfo.DeleteRow(deletedProdinfoRow);
                    prodinfo.Update();
                }
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete ProductInfo " + ex.Message);
                result = false;
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Delete Data from OutgoingProductMapCollection
        /// </summary>
        private bool DeleteOutActionMapUsingProductIdentifier(string prodID)
        {

            string singleQuote = "'";//double quote was not working in sqlfilter for the second sql condition
            bool result = true;
            try
            {
                IRow[] OutActionMapInfo = null;
                IRowCollectionBase OutActionMap = (IRowCollectionBase)factory.GetBO("OutgoingProductMapCollection", true);
                // The filter has no destination condition, so map rows for every destination of
                // this product are removed on the first call.
                OutActionMapInfo = OutActionMap.GetRows(false, "ProductIdentifier = " + singleQuote + EscapeFilterValue(prodID) + singleQuote);

                foreach (IRow delOutActionMapRow in OutActionMapInfo)
                {
                    OutActionMap.DeleteRow(delOutActionMapRow);
                    OutActionMap.Update();
                }
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete ProductInfo " + ex.Message);
                result = false;
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Delete the product from the RBM product mapping configuration
        /// </summary>
        private bool DeleteProductMappingForRBM(string prodID)
        {
            bool result = true;
            string configKey = "RBMBOtoIceMap\\IceProduct";
            try
            {
                // Removes the value written by AddProductMappingForRBM; any exception is logged
                // and reported as false, not rethrown.
                Cfg.DeleteValue(configKey, prodID + "_EIA");
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Delete Product Mapping for RBM /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Delete the product from the RBM product description configuration
        /// </summary>
        private bool DeleteProductDescriptionForRBM(string prodID)
        {
            bool result = true;
            string configKey = "RBMBOtoIceMap\\IceProductDescription";
            try
            {
                // Uses the same key form as AddProductDescriptionForRBM: product identifier plus
                // _EIA.
                Cfg.DeleteValue(configKey, prodID + "_EIA");
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Delete Product Description Mapping for RBM /r/n" + ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Delete Data from ProductPropertyCollection
        /// </summary>
        private bool DeleteProductPropertyUsingProductIdentifier(string prodID)
        {
            string singleQuote = "'";//double quote was not working in sqlfilter for the second sql condition
            bool result = true;
            try
            {
                IRow[] productPropertyRow = null;
                IRowCollectionBase productProperty = (IRowCollectionBase)factory.GetBO("ProductPropertyCollection", true);
                // Removes every property row for the product, whatever its destination or property
                // name.
                productPropertyRow = productProperty.GetRows(false, "ProductIdentifier = " + singleQuote + EscapeFilterValue(prodID) + singleQuote);

                foreach (IRow deleteProductPropertyRow in productPropertyRow)
                {
                    productProperty.DeleteRow(deleteProductPropertyRow);
                    productProperty.Update();
                }
            }
            catch (Exception ex)
            {
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete ProductProperty " + ex.Message);
                result = false;
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted filter condition
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // For example, KID'S MUG becomes KID''S MUG, which stays a single value inside the
            // single-quoted filter; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Helper method to round the mainholewidth and mainholeheight to 2 decimal places
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        private float roundUpToHundredth(double n)
        {
            // Adds half a hundredth and floors, which rounds to the nearest hundredth: 4.127
            // becomes 4.132, then 413.2, floored to 413, giving 4.13, while 4.123 gives 4.12. The
            // result is narrowed to float.
            return Convert.ToSingle(Math.Floor((n + 0.005f) * 100d) / 100d);
        }

        /// <summary>
        /// This Function Initializes The Product Data Structure in to productData Object
        /// </summary>
        private void InitializeProductDataStructure()
        {
            
            // Resolves the logical path name to a file name, which Qualify then turns into a full
            // path.
            string fileName = PathAccessor.GetPath("PhotoGiftingProductCatalog");

            
            
             XmlSerializer ser = new XmlSerializer(typeof(ProductData));
            //load xml
             string fileWithBasePath = PathAccessor.Qualify(fileName);
            // Opened read-only with FileMode.Open, so the file must already exist.
            using (FileStream fs = new FileStream(fileWithBasePath, FileMode.Open, FileAccess.Read))
            {

                // The reader is closed explicitly after a successful read; if Deserialize throws,
                // the using block still disposes the stream.
                XmlReader reader = new XmlTextReader(fs);
                //use the serializer to deserialize the XML
                productData = (ProductData)ser.Deserialize(reader);
                reader.Close();
                fs.Close();
            }
        }


    }
}
