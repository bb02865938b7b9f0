using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.BusinessObjects.Inserters
{
    /// <summary>
    /// The inserting members of ProductInserter: a product row in the order's product collection, and the
    /// ProductInput / ImageNode rows that tie a product to its inputs (image node collection of the product).
    /// </summary>
    public partial class ProductInserter
    {
        /// <summary>
        /// Adds a product (of the business object type the product's ProductInfo names) to the order, with its
        /// destination, copies, attributes, text lines, back print lines, external files, finishing instructions and
        /// the metadata of its image items. Returns the new product row; on an error nothing stays in the order.
        /// </summary>
        public object AddProductToOrder(object order,
                                        string productIdentifier,
                                        string productDestination,
                                        int numberOfCopies,
                                        IDictionary textAnnotations,
                                        IDictionary attributes,
                                        string[] backPrintLines,
                                        ArrayList extFileRefs,
                                        IDictionary finishingInstructions,
                                        List<KeyValuePair<string, object>> metadataOnImageItems)
        {
            IRow orderObj = order as IRow;
            if (orderObj == null)
                throw new Exception("Order object passed to ProductInserter.AddProductToOrder is not an IRow");
            if (productIdentifier == null || productIdentifier.Length == 0)
                throw new Exception("NULL or empty ProductIdentifier string passed to ProductInserter.AddProductToOrder");

            uint slotNum = m_BOFactory.GetSlotNumberFromBO((IBusinessObj)order);
            string factoryID = GetFactoryID(productIdentifier, slotNum);
            bool isVirtual = IsVirtual(productIdentifier, slotNum);

            IRowCollection prodCollection = (IRowCollection)orderObj.GetChild("ProductCollection");
            IRow prod = prodCollection.AddRow(factoryID);
            try
            {
                prod["productIdentifier"] = productIdentifier;
                prod["orderedProductIdentifier"] = productIdentifier;
                prod["fulfilledProductIdentifier"] = productIdentifier;
                prod["destination"] = productDestination;
                prod["originalDestination"] = productDestination;
                prod["fulfilledDestination"] = productDestination;
                prod["numberOfCopies"] = numberOfCopies;
                prod["isVirtual"] = isVirtual;
            }
            catch (Exception ex)
            {
                try { prodCollection.DeleteRow(prod); }  // clean up after ourselves
                catch { }
                throw new Exception("Exception caught while setting the values of the product with identifier = \"" + productIdentifier +
                                    "\" in ProductInserter.AddProductToOrder: " + ex.ToString());
            }

            SetProductAttributes(prodCollection, prod, attributes, "ProductInserter.AddProductToOrder");
            SetTextAnnotations(prodCollection, prod, textAnnotations, productIdentifier);
            SetBackPrintLines(prodCollection, prod, backPrintLines, productIdentifier);
            SetExtFileRefs(prodCollection, prod, extFileRefs, productIdentifier);
            SetFinishingInstructions(prod, finishingInstructions, productIdentifier);
            SetMetadataOnImageItems(prodCollection, prod, metadataOnImageItems);

            return prod;
        } // end AddProductToOrder

        /// <summary>Ties an input (a source or image business object) to the product; returns the new ProductInput row.</summary>
        public object AddInputNodeToProduct(object order, object product, object input, IDictionary attributes, List<KeyValuePair<string, object>> metadataOnImageItems)
        {
            IRow productObj = product as IRow;
            if (productObj == null)
                throw new Exception("Product object passed to ProductInserter.AddInputNodeToProduct is not an IRow");
            IBusinessObj inputObj = input as IBusinessObj;
            if (inputObj == null)
                throw new Exception("Input object passed to ProductInserter.AddInputNodeToProduct is not a business object");

            IRowCollection inputCollection = (IRowCollection)productObj.GetChild("ProductInputCollection");
            IRow node = inputCollection.AddRow("ProductInput");
            SetAttribute(inputCollection, node, "InputBOName", inputObj.Name, "ProductInserter.AddInputNodeToProduct");
            SetAttribute(inputCollection, node, "InputBOId", inputObj.Id, "ProductInserter.AddInputNodeToProduct");
            SetAttributes(inputCollection, node, attributes, "ProductInserter.AddInputNodeToProduct");
            SetMetadataOnImageItems(inputCollection, node, metadataOnImageItems);

            return node;
        } // end AddInputNodeToProduct

        /// <summary>
        /// Ties an image rendition to the product with the edits made at product level (the image chain); a virtual
        /// product identifier is then resolved to the real product for that rendition. Returns the new ImageNode row.
        /// </summary>
        public object AddImageNodeToProduct(object order,
                                            object product,
                                            Object imageRendition,
                                            Object productLevelEdits,
                                            String creativeIdentifier,
                                            IDictionary attributes,
                                            List<KeyValuePair<string, object>> metadataOnImageItems)
        {
            IBusinessObj orderObj = order as IBusinessObj;
            if (orderObj == null)
                throw new Exception("Order object passed to ProductInserter.AddImageNodeToProduct is not a business object");
            IRow productObj = product as IRow;
            if (productObj == null)
                throw new Exception("Product object passed to ProductInserter.AddImageNodeToProduct is not an IRow");
            IBusinessObj renditionObj = imageRendition as IBusinessObj;
            if (renditionObj == null)
                throw new Exception("Image rendition passed to ProductInserter.AddImageNodeToProduct is not a business object");

            IRowCollection inputCollection = (IRowCollection)productObj.GetChild("ProductInputCollection");
            IRow node = inputCollection.AddRow("ImageNode");
            SetAttribute(inputCollection, node, "InputBOName", renditionObj.Name, "ProductInserter.AddImageNodeToProduct");
            SetAttribute(inputCollection, node, "InputBOId", renditionObj.Id, "ProductInserter.AddImageNodeToProduct");
            SetAttribute(inputCollection, node, "imageRenditionId", renditionObj.Id, "ProductInserter.AddImageNodeToProduct");
            if (productLevelEdits != null)
                SetAttribute(inputCollection, node, "imageChain2", productLevelEdits, "ProductInserter.AddImageNodeToProduct");
            if (creativeIdentifier != null && creativeIdentifier.Length > 0)
                SetAttribute2(inputCollection, node, "CreativeIdentifier", creativeIdentifier, "ProductInserter.AddImageNodeToProduct");
            SetAttributes(inputCollection, node, attributes, "ProductInserter.AddImageNodeToProduct");
            SetMetadataOnImageItems(inputCollection, node, metadataOnImageItems);

            ResolveProductIdentifier(orderObj, productObj, renditionObj.Id);

            return node;
        } // end AddImageNodeToProduct

        // Keeps the metadata of the image items with the row that holds them.
        private void SetMetadataOnImageItems(IRowCollectionBase collection, IRow row, List<KeyValuePair<string, object>> metadataOnImageItems)
        {
            if (metadataOnImageItems == null || metadataOnImageItems.Count == 0)
                return;
            IHaveMetadataOnImageChildren holder = row as IHaveMetadataOnImageChildren;
            if (holder == null)
                throw new Exception("Row of type \"" + row.Name + "\" cannot hold metadata on image items");
            holder.AddMetadataOnImageItems(metadataOnImageItems);
        }
    }
}
