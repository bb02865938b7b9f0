using System;
using System.Collections;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.BusinessObjects;
using DLXVIRTUALTOREALRESOLVERLib;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.BusinessObjects.Inserters
{
    /// <summary>
    /// ProductInserter is responsible for inserting a new product business object into an order's
    /// product collection.
    /// </summary>
    public partial class ProductInserter : BaseInserter, IInsertProduct4, IInsertProduct3, IInsertProduct2, IInsertProduct, IInsertProductInput
    {
        public ProductInserter()
        {
        }

        /// <summary>
        /// Add a product object to an order business object.  Returns the new product business object.
        /// The order is expected to be an Order object instantiated from the global DDT.
        /// If the product is a bundle, this routine will also create all of the items in the bundle
        /// and return the specification, not the bundle itself.
        /// </summary>
        /// <param name="order">An Order business object instantiated by the global DDT.</param>
        /// <param name="productIdentifier">The production identifier of the product.</param>
        /// <param name="productDestination">The destination of the product.  Bundle specs and bundle items should have
        /// a Destination string of "NA".</param>
        /// <param name="numberOfCopies">The number of copies of the product the client is ordering.  Bundle specs and
        /// bundle items should have a number of 1.</param>
        /// <param name="textAnnotations">A dictionary of key-value annotation-text pairs that correspond
        /// to different annotation fields associated with the product.  These are usually obtained from
        /// the AnnotationCollection of the ProductInfo object for the product.  May be null if the
        /// product does not accept annotations.</param>
        /// <param name="attributes">A dictionary of key-value attribute-value pairs that should
        /// be assigned to the new object.  May be null in which case no additional
        /// attributes are inserted.</param>
        /// <param name="backPrintLines">An array of strings which should be inserted as back
        /// print annotations for the product.  May be null or zero entries.</param>
        /// <returns>The new Product object</returns>
        public object AddProductToOrder(object order, string productIdentifier, string productDestination, int numberOfCopies,
            IDictionary textAnnotations, IDictionary attributes, string[] backPrintLines)
        {
            return this.AddProductToOrder(
                order,
                productIdentifier,
                productDestination,
                numberOfCopies,
                textAnnotations,
                attributes,
                backPrintLines,
                null,
                null);

        } // end AddProductToOrder

        public object AddProductToOrder(object order, string productIdentifier, string productDestination, int numberOfCopies,
            IDictionary textAnnotations, IDictionary attributes, string[] backPrintLines, ArrayList extFileRefs)
        {
            return this.AddProductToOrder(
                order,
                productIdentifier,
                productDestination,
                numberOfCopies,
                textAnnotations,
                attributes,
                backPrintLines,
                extFileRefs,
                null);
        } // end AddProductToOrder

        /// <summary>
        /// Add a product object to an order business object.  Returns the new product business object.
        /// The order is expected to be an Order object instantiated from the global DDT.
        /// If the product is a bundle, this routine will also create all of the items in the bundle
        /// and return the specification, not the bundle itself.
        /// </summary>
        /// <param name="order">An Order business object instantiated by the global DDT.</param>
        /// <param name="productIdentifier">The production identifier of the product.</param>
        /// <param name="productDestination">The destination of the product.  Bundle specs and bundle items should have
        /// a Destination string of "NA".</param>
        /// <param name="numberOfCopies">The number of copies of the product the client is ordering.  Bundle specs and
        /// bundle items should have a number of 1.</param>
        /// <param name="textAnnotations">A dictionary of key-value annotation-text pairs that correspond
        /// to different annotation fields associated with the product.  These are usually obtained from
        /// the AnnotationCollection of the ProductInfo object for the product.  May be null if the
        /// product does not accept annotations.</param>
        /// <param name="attributes">A dictionary of key-value attribute-value pairs that should
        /// be assigned to the new object.  May be null in which case no additional
        /// attributes are inserted.</param>
        /// <param name="backPrintLines">An array of strings which should be inserted as back
        /// print annotations for the product.  May be null or zero entries.</param>
        /// <param name="extFileRefs">An array of strings which should be inserted as external
        /// file references to be associated with the product.  May be null or zero entries.</param>
        /// <param name="finishingInstructions">Finishing instructions for this product</param>
        /// <returns>The new Product object</returns>
        public object AddProductToOrder(object order,
                                        string productIdentifier,
                                        string productDestination,
                                        int numberOfCopies,
                                        IDictionary textAnnotations,
                                        IDictionary attributes,
                                        string[] backPrintLines,
                                        ArrayList extFileRefs,
                                        IDictionary finishingInstructions)
        {
            return this.AddProductToOrder(order,
                                          productIdentifier,
                                          productDestination,
                                          numberOfCopies,
                                          textAnnotations,
                                          attributes,
                                          backPrintLines,
                                          extFileRefs,
                                          finishingInstructions,
                                          null);
        }

        public void RemoveProduct(object order, object product)
        {
            IRow orderObj = order as IRow;
            if (orderObj == null)
                throw new Exception("Order object passed to ProductInserter.RemoveProduct is not an IRow");

            IRow productObj = product as IRow;
            if (productObj == null)
                throw new Exception("Product object passed to ProductInserter.RemoveProduct is not an IRow");

            IRowCollection prodCollection = (IRowCollection)orderObj.GetChild("ProductCollection");

            if (string.Compare((string)productObj["factoryid"], "BundleSpec", true) == 0)
            {
                IRow[] bundleRefs = null;
                try
                {
                    if (prodCollection.IsGetAllRowsCollection)
                        bundleRefs = prodCollection.FindRows("relatedid = " + ((int)productObj["productid"]).ToString() + " AND factoryid <> 'BundleSpec'");
                    else
                        bundleRefs = prodCollection.GetRows(false, "relatedid = " + ((int)productObj["productid"]).ToString() + " AND factoryid <> 'BundleSpec'");

                    for (int ndx = 0; ndx < bundleRefs.Length; ++ndx)
                        bundleRefs[ndx]["relatedid"] = null;
                }
                catch (System.SystemException ex)
                {
                    throw new Exception("Exception caught when removing references to the bundle object for product bundle with identifier = \"" +
                                        (string)productObj["productidentifier"] + "\" and productid = " +
                                        ((int)productObj["productid"]).ToString() + " : " + ex.ToString());
                }
            }

            prodCollection.DeleteRow(productObj);

        } // end RemoveProduct

        public object AddInputNodeToProduct(object order, object product, object input, IDictionary attributes)
        {
            return this.AddInputNodeToProduct(order, product, input, attributes, null);
        }

        #region IInsertProductInput Members
        /// <summary>
        /// adds a custom image node to the ProductImage asset.
        /// It will override any standardized image node already on the ProductImage.
        /// It is meant for custom products.
        /// </summary>
        /// <param name="order">business object for the order</param>
        /// <param name="product">business object for the product</param>
        /// <param name="imageRendition">business object for the rendition</param>
        /// <param name="productLevelEdits">product level edits</param>
        /// <param name="creativeIdentifier">may be overriden in the attributes</param>
        /// <param name="attributes">optional attributes that may be used to override the creativeidentifier</param>
        /// <returns>business object for ProductImage</returns>
        public object AddImageNodeToProduct(object order,
                                            object product,
                                            Object imageRendition,
                                            Object productLevelEdits,
                                            String creativeIdentifier,
                                            IDictionary attributes)
        {
            return this.AddImageNodeToProduct(order,
                                              product,
                                              imageRendition,
                                              productLevelEdits,
                                              creativeIdentifier,
                                              attributes,
                                              null);
        }
        #endregion

        #region Internal helper methods

        // Returns true if productIdentifier is a "virtual" product identifier
        private static bool IsVirtual(String productIdentifier, uint slotNum)
        {
            if (productIdentifier == null)
                throw new Exception("NULL or empty ProductIdentifier string passed to ProductInserter");

            lock (mLock)
            {
                GetProductCharacteristics(productIdentifier, slotNum);
                return mLastProductIsVirtual;
            }
        } // IsVirtual

        // Returns the BOFactoryID for productIdentifier.
        private static String GetFactoryID(String productIdentifier, uint slotNum)
        {
            if (productIdentifier == null)
                throw new Exception("NULL or empty ProductIdentifier string passed to ProductInserter");

            lock (mLock)
            {
                GetProductCharacteristics(productIdentifier, slotNum);
                return mLastProductFactoryID;
            }
        } // end GetFactoryID

        // Find the ProductInfo record that corresponds to productIdentifier and save
        // its BOFactoryID.  Remember the product identifier so that we can avoid repeated requests for the same one.
        private static void GetProductCharacteristics(String productIdentifier, uint slotNum)
        {
            if (mLastProductIdentifier == productIdentifier && mLastSlotNum == slotNum)
                return;

            if (m_BOFactory == null)
                m_BOFactory = new BOFactory();

            m_BOFactory.ChangeDefaultDataStore(slotNum);
            IProductInfoCollection productInfoCollection = null;

            try
            {
                productInfoCollection = (IProductInfoCollection)m_BOFactory.GetBO("ProductInfoCollection");

                IRow[] productInfos = productInfoCollection.GetRows(true, "productidentifier = '" + productIdentifier.Replace("'", "''") + "'");
                if (productInfos == null || productInfos.Length == 0)
                    throw new Exception("No ProductInfo record found for product identifier \"" + productIdentifier + "\"");
                if (productInfos.Length != 1)
                    throw new Exception("More than one ProductInfo record found for product identifier \"" + productIdentifier + "\"");

                String tmpFactoryID = (String)productInfos[0]["BOFactoryID"];
                if (tmpFactoryID == null || tmpFactoryID.Length == 0)
                    throw new Exception("Empty or NULL BOFactoryID for ProductInfo record with product identifier \"" + productIdentifier + "\"");

                bool tmpIsVirtual = (bool)productInfos[0]["IsVirtual"];

                mLastProductIdentifier = productIdentifier;
                mLastProductFactoryID = tmpFactoryID;
                mLastProductIsVirtual = tmpIsVirtual;
                mLastSlotNum = slotNum;
            }
            finally
            {
                if (productInfoCollection != null)
                    productInfoCollection.Dispose();
            } // end try/finally
        } // end GetProductCharacteristics

        /// <summary>
        /// Set the text annotations on a product object (prod) which is a child of prodCollection.  The text
        /// annotations are a dictionary of key-value identifier-text pairs; the annotation identifier is the key
        /// and the text is the value.
        /// </summary>
        /// <param name="prodCollection">The product collection containing prod.</param>
        /// <param name="prod">The product object into which the annotations should be inserted.</param>
        /// <param name="textAnnotations">The dictionary of word-value identifier-text pairs.</param>
        /// <param name="productIdentifier">The product identifier for the product containing the annotations.  This
        /// is presumably in the factoryID, but we don't need to get prod's factoryID to get the product identifier.</param>
        private void SetTextAnnotations(IRowCollection prodCollection, IRow prod, IDictionary textAnnotations, string productIdentifier)
        {
            if (textAnnotations == null)
                return;

            try
            {
                INameValueCollection textLineCollection = null;
                try
                {
                    textLineCollection = (INameValueCollection)prod.GetChild("TextLineCollection", true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Exception caught when getting TextLineCollection from product object for product with identifier = \"" +
                                        productIdentifier + "\": " + ex.ToString());
                }

                string dictKeyStr, dictValueStr;
                foreach(DictionaryEntry entry in textAnnotations)
                {
                    dictKeyStr = entry.Key as string;
                    if (dictKeyStr == null || dictKeyStr.Length == 0)
                        throw new Exception("Text line collection contains entry whose key is not a string, is a null string, or is an empty string");

                    dictValueStr = entry.Value as string;
                    if (dictValueStr == null)
                        throw new Exception("Text line collection contains entry whose value is not a string or is null");

                    textLineCollection.AddValue(dictKeyStr, dictValueStr);
                }
            }
            catch
            {
                try { prodCollection.DeleteRow(prod); }  // clean up after ourselves
                catch { }

                throw;
            }

        } // end SetTextAnnotations

        private void SetBackPrintLines(IRowCollection prodCollection, IRow prod, string[] backPrintLines, string productIdentifier)
        {
            if (backPrintLines == null || backPrintLines.Length == 0)
                return;

            try
            {
                IRowCollection backPrintLineCollection = null;
                try
                {
                    backPrintLineCollection = (IRowCollection)prod.GetChild("BackPrintLineCollection", true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Exception caught when getting BackPrintLineCollection from product object for product with identifier = \"" +
                                        productIdentifier + "\": " + ex.ToString());
                }

                for (int ndx = 0; ndx < backPrintLines.Length; ++ndx)
                {
                    if (backPrintLines[ndx] != null)
                    {
                        IRow backPrintLine = backPrintLineCollection.AddRow();
                        backPrintLine["Line"] = backPrintLines[ndx];
                    }
                } // end for loop

                ((IBusinessObj)backPrintLineCollection).Update(true);
            }
            catch
            {
                try { prodCollection.DeleteRow(prod); }  // clean up after ourselves
                catch { }

                throw;
            }

        } // end SetBackPrintLines

        private void SetExtFileRefs(IRowCollection prodCollection, IRow prod, System.Collections.ArrayList extFileRefs, string productIdentifier)
        {
            if (extFileRefs == null || extFileRefs.Count == 0)
                return;

            try
            {
                IRowCollection extFileRefCollection = null;

                try
                {
                    extFileRefCollection = (IRowCollection)prod.GetChild("ExternalFileRefCollection", true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Exception caught when getting ExternalFileRefCollection from product object for product with identifier = \"" +
                                        productIdentifier + "\": " + ex.ToString());
                }

                for (int ndx = 0; ndx < extFileRefs.Count; ++ndx)
                {
                    if (extFileRefs[ndx] != null && ((string)extFileRefs[ndx]).Length > 0)
                    {
                        IRow backPrintLine = extFileRefCollection.AddRow();
                        backPrintLine["FullFileName"] = extFileRefs[ndx];
                    }
                } // end for loop

                ((IBusinessObj)extFileRefCollection).Update(true);
            }
            catch
            {
                try { prodCollection.DeleteRow(prod); }  // clean up after ourselves
                catch { }

                throw;
            }

        } // end SetExtFileRefs

        private void SetFinishingInstructions(IRow prod, IDictionary finishingInstructions, string productIdentifier)
        {
            if (finishingInstructions == null || finishingInstructions.Count == 0)
                return;

            try
            {
                IRowCollectionWithMandatoryFields finishingInstructionsCollection = null;

                try
                {
                    finishingInstructionsCollection = (IRowCollectionWithMandatoryFields)prod.GetChild("FinishingInstructionsCollection", true);
                }
                catch (Exception ex)
                {
                    throw new Exception("Exception caught when getting FinishingInstructionsCollection from product object for product with identifier = \"" +
                                        productIdentifier + "\": " + ex.ToString());
                }
                String localizedName, localizedValue;

                foreach (DictionaryEntry entry in finishingInstructions)
                {
                    localizedName = (String)entry.Key;
                    localizedValue = (String)entry.Value;

                    finishingInstructionsCollection.AddRow(new string[] { "localizedName", "localizedValue" },
                                                           new object[] { localizedName, localizedValue });
                }

                ((IBusinessObj)finishingInstructionsCollection).Update(true);
            }
            catch
            {

                throw;
            }
        }

        private void ResolveProductIdentifier(IBusinessObj order, IRow product, object inputRenditionID)
        {
            String productIdentifier = (String)product["FulfilledProductIdentifier"];

            if (m_BOFactory == null)
                m_BOFactory = new BOFactory();

            uint slotNum = m_BOFactory.GetSlotNumberFromBO(order);

            // First check if this is a virtual product identifier
            if (!IsVirtual(productIdentifier, slotNum))
                return;


            IDlxVirtualToRealResolver dlxResolver = null;
            try
            {
                int orderId = (int)order.Id;
                int renditionId = (int)inputRenditionID;

                dlxResolver = new DlxVirtualToRealResolverClass();

                string productId2 = dlxResolver.ResolveViaRenditionId(orderId, renditionId, productIdentifier);
                if (productId2 == null || productId2.Length == 0)
                    throw new Exception("DlxVirtualToRealResolver.ResolveViaRenditionId(" + orderId + "," + renditionId + ",\"" + productIdentifier + "\") returned null or empty string");

                product["FulfilledProductIdentifier"] = productId2;
            }
            catch (Exception ex)
            {
                if (dlxResolver != null)
                {
                    while (Marshal.ReleaseComObject(dlxResolver) > 0);
                }
                throw;
            }
        } // end ResolveProductIdentifier

        /// <summary>
        /// Set the key-value attribute-value pairs on an object's fields; a key that is not a field of the
        /// object is stored as a product attribute instead.  It has the option of
        /// rolling back--deleting the object from its parent collection--if an exception is thrown in the middle
        /// of assigning the attributes.
        /// We are given a collection/object pair.
        /// We are given a dictionary of key-value attribute-value pairs.
        /// </summary>
        /// <param name="productCollection">A collection whose direct child is productObj.</param>
        /// <param name="productObj">An object that is a child of productCollection and whose
        /// attributes will be set from the attributes dictionary.</param>
        /// <param name="attributes">A dictionary of key-value attribute-value pairs that should
        /// be assigned to productObj.  May be null in which case no additional
        /// attributes are inserted.</param>
        /// <param name="caller">A string giving the caller's "name".  Used when generating an exception.</param>
        protected void SetProductAttributes(IRowCollectionBase productCollection, IRow productObj, IDictionary attributes, string caller)
        {
            bool rolledBack  = true;
            try
            {
                if (attributes == null)
                    return;
                string nameStr;
                foreach(DictionaryEntry entry in attributes)
                {
                    nameStr = entry.Key as string;
                    if (nameStr == null || nameStr.Length == 0)
                        throw new Exception("while in " + caller + ", an entry in the attribute collection contained a key that was null, not a string, or empty");

                    rolledBack  = false;

                    bool ret = SetAttribute2(productCollection, productObj, nameStr, entry.Value, caller);
                    if (ret == false)
                    {
                        IRowCollection prodAttColl = productObj.GetChild("ProductAttributeCollection") as IRowCollection;
                        string attCriteria = "attributeName = '" + nameStr.Replace("'", "''") + "'";
                        IRow[] attRows = prodAttColl.GetRows(true, attCriteria);
                        IRow prodAttr;
                        if (attRows.Length > 0)
                        {
                            prodAttr = attRows[0];
                        }
                        else
                        {
                            prodAttr = (IRow)prodAttColl.AddRow("ProductAttribute");
                            prodAttr["attributeName"] = nameStr;
                        }

                        prodAttr["attributeValue"] = entry.Value;
                    }
                    rolledBack  = true;
                }
            }
            catch
            {
                try
                {
                    if (rolledBack)
                        productCollection.DeleteRow(productObj);
                }
                catch
                {
                }
                throw;
            }

        } // end SetProductAttributes
        #endregion // internal helper methods

        #region Members
        static private ProductInserter.Lock mLock = new ProductInserter.Lock();
        static private string mLastProductIdentifier = "";
        static private string mLastProductFactoryID = "";
        static private bool mLastProductIsVirtual = false;
        static private uint mLastSlotNum = 0;

        private class Lock
        {
        }

        private static BOFactory m_BOFactory = new BOFactory();
        #endregion Members

    } // end class ProductInserter
} // end namespace Velneto.RetailPlatform.BusinessObjects.Inserters
