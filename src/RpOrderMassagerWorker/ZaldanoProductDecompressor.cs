using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ProductInfo = Velneto.RetailPlatform.ShoppingCart.ProductInfo;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;

namespace RpOrderMassagerWorker
{
    /// <summary>
    /// This message worker responds to a recently decompressed package of products.  It will invoke a conversion routine which has
    /// the ability to take a zaldano .RSS file and generate business objects grouped by the attributes contained within the 
    /// XML portion of the .rss file.  This allows it to decompress the zaldano collection one order the customer has been finalized
    /// individual product for each customer has been extracted.
    /// </summary>
    public class ZaldanoProductDecompressor : IMassageOrders
    {
        private IBOFactory mFactory;

        public ZaldanoProductDecompressor(ILoggingHelper logger)
        {
            Logger = logger;
            UnitTestMode = false;
        }

        public ZaldanoProductDecompressor(ILoggingHelper logger, bool unitTestMode)
        {
            Logger = logger;
            UnitTestMode = unitTestMode;
        }

        #region IMassageOrders Members
        /// <summary>
        /// Method to jump start the worker item into action.  It's assumed that this worker will be created 
        /// during order messaging and will be called by a worker that comes after it shortly thereafter.
        /// </summary>
        public void DoWork(int orderId)
        {
            try
            {
                // Get the actual order and see if we find the zaldano bundle.
                var orderBO = (IRow)Factory.GetBO("Order", orderId);
                var productCollection = orderBO.GetChild("ProductCollection") as IRowCollection;
                IRow[] zaldanoProds = productCollection.FindRows("FactoryId='DigiSpec' AND completionstatus <> 1");
                if (zaldanoProds.Length == 0)
                {
                    Logger.LogInfo("No zaldano products found in order {0}", orderId.ToString());
                    return;
                }

                // For now, don't allow more than one per order!!
                if (zaldanoProds.Length > 1)
                {
                    Logger.LogErr("More than one zaldano products found in order {0}.  Unable to handle more than one at this time!", orderId.ToString());

                    try
                    {
                        // Setup info product with this.
                        var productAttribCollection = zaldanoProds[0].GetChild("ProductAttributeCollection") as IRowCollection;
                        IRow newRow = productAttribCollection.AddRow();
                        newRow["AttributeName"] = "ErrorInfo";
                        newRow["AttributeValue"] = string.Format("Unable to handle more than one digispec record at this time (found {0})",zaldanoProds.Length.ToString());
                        productAttribCollection.Update();
                    }
                    catch (Exception infoException)
                    {
                        Logger.LogErr("Failed to add error attribute to digispec product ({0})", infoException.ToString());
                    }

                    // Need to call this though to get it into the error worker folder
                    throw new Exception(string.Format("ZaldanoProductDecompressor.DoWork(orderId = [{0}]) found multiple zaldano products in order!", orderId));
                }

                // Now for each zaldano product, decompress its contents
                foreach (var zaldanoProd in zaldanoProds)
                {
                    // Zaldano products will be a synthetic column which when queried gives us the relative path to the manifest file.  Get this
                    // item and confirm that the manifest file in fact EXISTS!
                     var info = new ZaldanoProductInformationHelper(zaldanoProd, Logger);
                    if (info.IsOk)
                    {
                        // Restarting a decompression so cleanup first
                        if (info.CompletionStatus == CompletionStatus.FailureRetryable)
                        {
                            if (!RemovePartiallyDecompressedProducts(info.DigiSpecProductRecordId, orderBO))
                            {
                                info.AddInfoToProduct(string.Format("Failed to remove partially decompressed products for DigiSpecProductRecordId={0})", info.DigiSpecProductRecordId), true);
                                throw new Exception(string.Format("ZaldanoProductDecompressor.DoWork(orderId = [{0}]) Failed to remove partially decompressed products for DigiSpecProductRecordId={1})!", orderId, info.DigiSpecProductRecordId));
                            }
                        }
                        else
                        {
                            // Mark the zaldano product as "in transit" since we're about to decompress it.
                            zaldanoProd["CompletionStatus"] = CompletionStatus.FailureRetryable;
                            zaldanoProd.Update();
                        }

                        // Pull on the meaty core of the work and go extract the RSS file into component parts
                        if (DecompressZaldanoFileIntoOrder(info, orderBO))
                        {
                            // Success -- get this elviro product flagged as done so we don't see it again!
                            zaldanoProd["CompletionStatus"] = CompletionStatus.Success;
                            zaldanoProd.Update();
                            info.AddInfoToProduct("Product was successfully decompressed into the order", false);
                        }
                        else
                        {
                            info.AddInfoToProduct("Failed to decompress the product into it's individual pieces", true);
                            throw new Exception(string.Format("ZaldanoProductDecompressor.DoWork(orderId = [{0}]) failed to decompress the product!", orderId));
                        }
                    }
                }

                // Make sure the zaldano product have the export path stamped on them.
                SetupZaldanoProdForExport(orderBO);
            }
            catch (Exception ex)
            {
                // Log and propagate error to caller who will generate an email  message for the administrator.
                Logger.LogErr("Exception caught in ZaldanoProductDecompressor.DoWork ({0})", ex.ToString());

                // This will generate the order-finalization-failed email that we should ALWAYS get when we run into problems!
                throw new Exception(string.Format("ZaldanoProductDecompressor.DoWork(orderId = [{0}]) failed with an exception ({1})!", orderId, ex.ToString()));
            }
        }

    
        public void LoadTaskConfiguration(string keyPath)
        {
           
        }
        #endregion


        /// <summary>
        /// Core worker method that decompresses the zaldano product.
        /// </summary>
        /// <param name="info">Object helper that contains key information regarding a zaldano product and its location on disk.</param>
        /// <param name="orderBO">The actual order into which we will toss the decompressed product.</param>
        /// <returns>True on success, false on failure.</returns>
        private bool DecompressZaldanoFileIntoOrder(ZaldanoProductInformationHelper info, IRow orderBO)
        {
            var converter = new RalteVan();
            if (UnitTestMode)
            {
                converter.SetForUnitTesting();
            }
            if (!converter.Init(false, info.BundleProductIdentifier, info.RealDestination, info.Orientation))
            {
                info.AddInfoToProduct("DecompressZaldanoFileIntoOrder: Unable to initialize RalteVan", true);
                Logger.LogErr("DecompressZaldanoFileIntoOrder: Unable to initialize RalteVan");
                return false;
            }

            var hr = converter.GetFileData(info.PagesPDFFileSpec);
            if (hr != 0)
            {
                info.AddInfoToProduct("DecompressZaldanoFileIntoOrder: RalteVan GetFileData failed", true);
                Logger.LogErr("DecompressZaldanoFileIntoOrder: RalteVan GetFileData failed");
                return false;
            }

            Velneto.RetailPlatform.RalteVan.IProduct product = converter.Product;

            // For whatever reason, the information helper may need to front a new quantity down the chute.  Set it before
            // continueing with the conversion!
            product.Quantity = info.NumberOfCopies;

            // Tell the raltevan where to put the generated product lineitems
            converter.SetAttributeValue("allProducts.ParentDigiSpecId", info.DigiSpecProductRecordId);
           
            // add modifiers (duplex, etc), if any.
            foreach (var modifier in info.Modifiers)
            {
                converter.SetCustomData(modifier, modifier);
            }

            // Set the product pages in the order they need to be exported
            List<ProductPage> pages = product.ProductPages;
            var pageCounter = 0;
            foreach (ProductPage pg in pages)
            {
                pageCounter++;
                pg.Rotation = Orientation.Up;
                if(!string.IsNullOrEmpty(info.OrderLineId))
                {
                    pg.AddAttribute("AssetId", info.OrderLineId + "_Asset" + pageCounter.ToString());
                }
            }

            // Find the back cover and rotate it by 180 in case this is a duplex calendar.
            string productUsage = converter.GetProductUsage(info.BundleProductIdentifier);
            if (productUsage == "DuplexCalendar")
            {
                ProductPage backCover = product.ProductPages[product.ProductPages.Count - 1];
                if (backCover != null)
                {
                    backCover.Rotation = Orientation.Down;
                }
            }

            IShoppingCart shoppingCart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
            bool success = converter.AddToShoppingCart(shoppingCart);
            if (success)
            {
                var checkCancel = new ConversionCancelChecker();
                ConversionErrorType conversionError = default(ConversionErrorType);
                var cart = (IShoppingCart3)shoppingCart;
                for (int i = 0; i < shoppingCart.NumberOfProducts; i++)
                {
                    IBusinessObj resultProductbo = ((IConvertObject)cart.GetItemAt(i)).AddObjectToOrder(orderBO, null, checkCancel, out conversionError);
                    if (conversionError != ConversionErrorType.Success || resultProductbo == null)
                    {
                        success = false;
                        break;
                    }
                    resultProductbo.Update();

                    CheckAndMaybeAddAssetIdToProductPages(orderBO, resultProductbo, info.OrderLineId);
                }
                if (!success || conversionError != ConversionErrorType.Success)
                {
                    success = false;
                    info.AddInfoToProduct("AddObjectToOrder failed", true);
                }
            }
            orderBO.Update();

            return success;
        }

        /// <summary>
        /// Sets up zaldano products for export to the Rdc and Cds workers.
        /// </summary>
        /// <param name="order">The order to setup the products with.</param>
        private void SetupZaldanoProdForExport(IRow order)
        {
            // get bundle product, get exportdirectory attribute, add to product bundle, loop through all products that have assetId attribute, and set exprt file name to be that directory plus jpg extension.
            if(order == null)
            {
                Logger.LogErr("SetupZaldanoProdForExport - null order object passed in.");
                return;
            }
            // can get attr off order. each product in the order, foreach product if it has the attr assetId on it, set its file directory override to myfulfilldest\+assetId+".jpg", foreach product that is bundleSpec, set that extra directory attribute hardDiskFulllPath on it to be same directory.
            // have a mapping dictionary of digispec prodid to export directories...
            var exportDirMap = new Dictionary<string, string>();
            IRow[] digiSpecProds = ((IRowCollection)order.GetChild("ProductCollection")).GetRows(true, "factoryid = 'Digispec'", "productid ASC");
            foreach(var digiSpecProd in digiSpecProds)
            {
                var key = ((int)digiSpecProd["productid"]).ToString();
                var val = GetProductAttribute(digiSpecProd, "ZaldanoProdExportPath");
                exportDirMap.Add(key, val);
            }
            var productCollection = order.GetChild("ProductCollection") as IRowCollection;
            IRow[] products = productCollection.GetRows(true);
            foreach(var product in products)
            {
                // use dig prod id to find export dir.
                var assetId = GetProductAttribute(product, "AssetId");
                if(!string.IsNullOrEmpty(assetId))
                {
                    // this has an assetid, so find associate digipsec and get path off it and set on this print.
                    var digiSpecProdId = GetProductAttribute(product, "ParentDigiSpecId");
                    if(!string.IsNullOrEmpty(digiSpecProdId))
                    {
                        var goodPath = false;
                        string exportDir = null;
                        if (exportDirMap.ContainsKey(digiSpecProdId))
                        {
                            exportDir = exportDirMap[digiSpecProdId];
                            goodPath = !string.IsNullOrEmpty(exportDir);
                        }
                        else
                        {
                            Logger.LogErr("SetupZaldanoProdForExport - Could not find this elviro parent product with product id of {0}.", digiSpecProdId);
                        }
                        if (goodPath)
                        {
                            var exportFullPath = exportDir + "\\" + assetId + ".jpg";
                            DoSetupProdForExport(product, exportFullPath);
                        }
                    }
                    else
                    {
                         Logger.LogErr("SetupZaldanoProdForExport - We do have assetId {0} but do not have a parent digispec product.", assetId);
                    }
                }
                else
                {
                    // if this is the bundle, we need to mark it. only mark it if the digispec its pointing at has an export dir.
                    var factoryId = product["factoryid"] as string;
                    if(string.Compare(factoryId, "BundleSpec", true) == 0)
                    {
                        var digiSpecProdId = GetProductAttribute(product, "ParentDigiSpecId");
                        if(!string.IsNullOrEmpty(digiSpecProdId))
                        {
                            var goodPath = false;
                            string exportDir = null;
                            if (exportDirMap.ContainsKey(digiSpecProdId))
                            {
                                exportDir = exportDirMap[digiSpecProdId];
                                goodPath = !string.IsNullOrEmpty(exportDir);
                            }
                            else
                            {
                                Logger.LogErr("SetupZaldanoProdForExport - Could not find this elviro parent product with product id of {0}.", digiSpecProdId);
                            }
                            if(goodPath)
                            {
                                DoSetupProdForExport(product);
                            }
                        }
                    }
                }
            }
            order.Update();
        }

        private void DoSetupProdForExport(IRow product, string exportFileFullPathName = null)
        {
            if (product == null)
                return;
            product["fulfilleddestination"] = "HardDisk";
            product["exportdirectory"] = "whatever";
            if(!string.IsNullOrEmpty(exportFileFullPathName))
            {
                var metadata = new List<KeyValuePair<string, object>>
                {
                    new KeyValuePair<string, object>(Velneto.RetailPlatform.ShoppingCart.Conversion.MetadataKeyNames.EXPORT_OVERRIDE_FILENAME, exportFileFullPathName)
                };
                var withMetadata = product as IHaveMetadataOnImageChildren;
                withMetadata.AddMetadataOnImageItems(metadata);
            }
        }
        
        private string GetProductAttribute(IRow product, string attrName)
        {
            string retVal = null;
            try
            {
                var growableAttrs = product.GetChild("ProductAttributeCollection") as IRowCollection;
                var foundAttrs = growableAttrs.GetRows(true, "attributeName = '" + attrName + "'");
                if(foundAttrs != null && foundAttrs.Length > 0)
                {
                    retVal = foundAttrs[0]["attributeValue"] as string;
                }
            }
            catch(Exception ex)
            {
                Logger.LogErr("Exception while getting product attribute of {0} of product BO with id {1}. Exception:{2}",attrName,
                              product.Id, ex.ToString());
            }
            return retVal;
        }

        private void CheckAndMaybeAddAssetIdToProductPages(IRow order, IBusinessObj productbo, string orderlineid)
        {
            // only proceed if we have a real orderlineid passed in which we don't always have because we don't
            // always use digispec.
            if(orderlineid == null || orderlineid.Length == 0)
            {
                return;
            }
            var product = productbo as IRow;

            var factoryId = product["factoryid"] as string;
            // only proceed if this is the bundle product, we don't want to do this for each product even though this product processor
            // is called for each product.
            if(string.Compare(factoryId, "BundleSpec", true) != 0)
            {
                return;
            }

            // trigger update to effectively updating the id's on the product bos. only did it commit transation once, so
            // need to do this to get it updated in the .Id field.
            order.Update();

            var multiPageGroupNumberObj = product["multipagegroupnumber"];
            if(multiPageGroupNumberObj == null)
            {
                Logger.LogWarn("No multipagegroupnumber on product {0} of order {1}.  AssetId attribute may not get set on page products.", product.Id, order.Id);
                return;
            }
            var filter = string.Format("factoryid <> 'BundleSpec' AND multipagegroupnumber = {0}", multiPageGroupNumberObj);
            IRow[] pageProducts = ((IRowCollection)order.GetChild("ProductCollection")).GetRows(true, filter, "productid ASC");
            if(pageProducts == null || pageProducts.Length == 0)
            {
                Logger.LogWarn(
                    "No Product business objects in order {0} matching filter \"{1}\". AssetId attribute may not get set on page products.",
                    order.Id, filter);
                return;
            }
            for (int i = 0; i < pageProducts.Length; i++)
            {
                IRow pageProduct = pageProducts[i];
                // Ok, go ahead and add the assetid.
                Logger.LogInfo("Setting AssetId attribute on product {0}", pageProduct.Id);
                var attrCollection = pageProduct.GetChild("ProductAttributeCollection") as IRowCollection;
                if (i == 0)
                {
                    // Look to see if the attribute already exists, if it does, then it must of been decompressed from a partial decompression, and
                    // we don't want to do it twice below.
                    IRow[] attrs = attrCollection.GetRows(true, "attributename = 'AssetId'");
                    if (attrs != null && attrs.Length > 0)
                    {
                        return;
                    }
                }
                var attrRow = attrCollection.AddRow("ProductAttribute");
                attrRow["attributename"] = "AssetId";
                attrRow["attributevalue"] = string.Format("{0}_Asset{1}", orderlineid, (i + 1));
            }
        }

        private void AddModifiersToProduct(ProductInfo productInfo, string[] modifiers)
        {
            foreach (var modifier in modifiers)
            {
                productInfo.AddModifier(modifier);
            }
        }

        /// <summary>
        /// Method to remove all items related to a half decompresesd digispec item.
        /// </summary>
        /// <param name="zaldaNoRecordId">Unique identifier for the bundle.</param>
        /// <param name="orderBO">Order to work upon.</param>
        /// <returns>True on success, false on failure.</returns>
        private bool RemovePartiallyDecompressedProducts(string zaldaNoRecordId, IRow orderBO)
        {
            bool retVal = true;

            try
            {
                var productCollection = orderBO.GetChild("ProductCollection") as IRowCollection;
                IRow[] products = productCollection.GetRows(true);
                var attributeSearch = "AttributeName='ParentDigiSpecId' AND AttributeValue='" + (zaldaNoRecordId ?? string.Empty).Replace("'", "''") + "'";

                // For each product,see if this is one that has been clued as being related to this zaldano bundle
                IRowCollection att;
                foreach (IRow prod in products)
                {
                    att = prod.GetChild("ProductAttributeCollection") as IRowCollection;
                    if (att.FindRows(attributeSearch).Length > 0)
                    {
                        // Zaldano bundle, mark for deletion which will hit after we commit the transaction we're inside
                        productCollection.DeleteRow(prod);
                    }
                }

                // Blast away the products
                productCollection.Update();
            }
            catch (Exception ex)
            {
                Logger.LogErr("Exception while trying to remove partially decompressed product records ({0})", ex.ToString());
                retVal = false;
            }
            return retVal;
        }

        private IBOFactory Factory
        {
            get
            {
                if (mFactory == null)
                {
                    mFactory = new BOFactory();
                }
                return mFactory;
            }
        }

        private ILoggingHelper Logger { get; set; }
        private bool UnitTestMode { get; set; }
    }
}
