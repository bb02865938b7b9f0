/*
 * Builds a greeting card specialty product as an ordered list of face parts, either from card
 * content given to the constructor or from a Zaldano order loaded into an empty card. Both paths
 * set the product identifier, fit Width and Height to the content's orientation and create one
 * GreetingCardFace per face or page; for a bundle every face takes its product from a single
 * ProductBundle row. Inputs are inserted into or removed from faces by part index. During order
 * conversion the card records its creative content and sends its parts, swapping two of them for
 * folded four-part duplex products flagged by a product property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Drawing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.GreetingCard
{
    /// <summary>
    /// Represents the GreetingCard specialty product
    /// </summary>
    [Serializable]
    public class GreetingCard : SpecialtyProduct.Common.SpecialtyProduct, IGreetingCard, ILoadFromZaldanoOrder
    {
        /// <summary>
        /// Card content given to the content constructor; read by CardContent, SetGlyphURL and the
        /// creative content item, and left null by the parameterless constructor and by
        /// LoadFromZaldanoOrder, so such cards record no creative content.
        /// </summary>
        private ICardContent mCardContent;

        /// <summary>
        /// Creates an empty card with no content and no faces, the starting point for
        /// LoadFromZaldanoOrder.
        /// </summary>
        public GreetingCard() : base(null, false)
        {
        }

        /// <summary>
        /// Builds the card from designed content, which must also be an IContentInfo supplying the
        /// page size and fallback product identifiers. Argument problems throw, but failures after
        /// the product identifier is set, including bundle table errors from face creation, are
        /// only logged, so the card can come out with no faces.
        /// </summary>
        public GreetingCard( ICardContent content, string prodIdentifier = null, string language = null, string destination = null, bool autoSelectBackgroundUserImage = false)
            : base(null, autoSelectBackgroundUserImage)
        {
            if (null == content)
            {
                Log.LogErr("GreetingCard.InitializeGreetingCard - Null content parameter passed in.");
                throw new System.ArgumentNullException("GreetingCardContent");
            }
            // Content that does not implement IContentInfo is rejected here with
            // ArgumentNullException, since its width, height and product identifiers are needed
            // below.
            IContentInfo list = content as IContentInfo;
            if (null == list)
            {
                Log.LogErr("GreetingCard.InitializeGreetingCard - Null content parameter passed in (not an IContentInfo).");
                throw new System.ArgumentNullException("GreetingCardContentInfo");
            }

            mCardContent = content as ICardContent;
            double pHeight = list.Height;
            double pWidth = list.Width;

            // Without an explicit identifier the content's first product identifier is used; when
            // the content lists none, the card is left with no product and no faces, and no
            // exception is thrown.
            if (string.IsNullOrEmpty(prodIdentifier))
            {
                 prodIdentifier =
                    (list.ProductIdentifiers != null && list.ProductIdentifiers.Length > 0)
                        ? list.ProductIdentifiers[0]
                        : null;
            }
            if (prodIdentifier != null && prodIdentifier.Length > 0)
            {
                this.ProductIdentifier = prodIdentifier;
                try
                {
                    // A null ProductInfo after setting ProductIdentifier is treated as no product
                    // record: it is logged and the card gets no size or faces.
                    if (null == this.ProductInfo)
                    {
                        Log.LogInfo("GreetingCard ctor - Product does not exist in the database. ProductIdentifier:{0}.",
                                prodIdentifier);
                    }
                    else
                    {
                          // The card takes the product's page dimensions but in the content's
                          // orientation: content 4 wide by 6 high is portrait, so a 7 by 5 page
                          // gives Width 5 and Height 7, while content 6 by 4 gives Width 7 and
                          // Height 5. Square content counts as landscape and takes the larger page
                          // side as Width.
                          Width = (pWidth < pHeight
                                    ? Math.Min(ProductInfo.Definition.PageWidth, ProductInfo.Definition.PageHeight)
                                    : Math.Max(ProductInfo.Definition.PageWidth, ProductInfo.Definition.PageHeight));

                          Height = pWidth < pHeight
                                       ? Math.Max(ProductInfo.Definition.PageWidth, ProductInfo.Definition.PageHeight)
                                       : Math.Min(ProductInfo.Definition.PageWidth, ProductInfo.Definition.PageHeight);

                        // The destination is applied before the faces are created because the
                        // bundle lookup in CreateGreetingCardFaces filters on
                        // ProductDestinationTag.
                        if (!string.IsNullOrEmpty(destination))
                        {
                            this.ProductInfo.ProductDestinationTag = destination;
                        }
                        // The return value is not checked; a false result leaves the card without
                        // faces.
                        CreateGreetingCardFaces(content, language);
                    }
                }
                catch (Exception exc)
                {
                    // Any exception after ProductIdentifier is set ends up here, and the
                    // constructor still returns normally.
                    Log.LogErr("GreetingCard ctor caught an exception. Perhaps the product does not exist in the database. Exception = {0}",
                                exc.ToString());
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value fits inside a quoted filter literal: Kid's becomes
        /// Kid''s. Null passes through and string.Format renders it as an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates one GreetingCardFace per content face and inserts them at the front of Parts in
        /// face order. Returns false for null content or when a non-bundle product has more than
        /// one face; zero faces returns true with no parts added. For a bundle, the ProductBundle
        /// table must hold exactly one row for this bundle and destination, with non-null
        /// ProductIdentifier and BundleGroupId, otherwise ArgumentException is thrown.
        /// </summary>
        private bool CreateGreetingCardFaces( ICardContent content, string language)
        {
            if (null == content) return false;

            Log.LogInfo("CreateGreetingCardFaces called.");

            // Count() enumerates Faces once; the faces are then read by index in the loop.
            int cardFacesCount = content.Faces.Count();
            if (!ProductInfo.IsABundle && cardFacesCount > 1)
            {
                Log.LogErr("CreateGreetingCardFaces - Greeting card is NOT a bundle but has multiple card faces. ");
                return false;
            }

            IRow[] rows = null;
            if (ProductInfo.IsABundle)
            {
                rows = ProductBundleCollection.GetRows(true, string.Format("[BundleName] = '{0}' AND [Destination] = '{1}'",
                                                            EscapeFilterValue(ProductInfo.ProductTag), EscapeFilterValue(ProductInfo.ProductDestinationTag)));

                if (rows.Length != 1)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has to have exactly one record in the ProductBundle table but there are {2}",
                             ProductInfo.ProductTag, ProductInfo.ProductDestinationTag, rows.Length.ToString()), "bundleProductInfo-missing ProductBundle row");
                }

                if (rows[0]["ProductIdentifier"] == null)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null ProductIdentifier",
                             ProductInfo.ProductTag, ProductInfo.ProductDestinationTag), "bundleProductInfo-ProductBundle missing ProductIdentifier");
                }

                if (rows[0]["BundleGroupId"] == null)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null BundleGroupId",
                             ProductInfo.ProductTag, ProductInfo.ProductDestinationTag), "bundleProductInfo- ProductBundle missing BundleGroupId");
                }
                 
                // BundleGroupId is cast straight to int, so the row value must be a boxed int.
                ProductInfo.BundleGroupId = (int)rows[0]["BundleGroupId"];
            }

            for (int i = 0; i < cardFacesCount; i++)
            {
                IProductInfo20 productInfo;
                if (ProductInfo.IsABundle)
                {
                    // Every face gets its own new ProductInfo built from the one bundle row's
                    // ProductIdentifier, carrying the card's destination and registered as a
                    // bundle part of the card's ProductInfo.
                    productInfo = new ShoppingCart.ProductInfo((string)rows[0]["ProductIdentifier"]);
                    productInfo.ProductDestinationTag = ProductInfo.ProductDestinationTag;
                    ProductInfo.AddBundleParts(productInfo);
                }
                else
                {
                    productInfo = ProductInfo;
                }

                Log.LogInfo("CreateGreetingCardFaces - Product Identifier for the GreetingCard faces is:{0}. Total CardFaces count:{1}.",
                             productInfo.ProductTag, cardFacesCount);
                // Only the first face is created with AdjustRoiWithCallbacks; the rest use
                // NoRoiAdjust.
                var cardFace =
                    new GreetingCardFace(this,
                                         content.Faces[i],
                                         productInfo,
                                         (i == 0) ? AdjustRoiOption.AdjustRoiWithCallbacks : AdjustRoiOption.NoRoiAdjust,
                                         language);
                cardFace.Index = i;
                // Insert at i rather than Add keeps the faces at indexes 0 to n-1, ahead of any
                // parts already in the list, so GetFace(i) returns face i.
                Parts.Insert( i, cardFace );
            }
            return true;
        }

        /// <summary>
        /// Same flow as CreateGreetingCardFaces, but driven by one prepared image input per face
        /// instead of card content. Each face is built on a new file from SimpleCTSWriter sized to
        /// the current Width and Height, so orientation must be settled before the call, and then
        /// receives its image through AddInput. Returns false for a null or empty list or a
        /// multi-image non-bundle product; bundle table problems throw ArgumentException.
        /// </summary>
        private bool CreateGreetingCardFacesWithImages( List<IProductCompoundInput> cardFaceImages)
        {
            if (null == cardFaceImages || cardFaceImages.Count <= 0) return false;

            Log.LogInfo("CreateGreetingCardFacesWithImages called.");

            int cardFacesCount = cardFaceImages.Count;
            if (!ProductInfo.IsABundle && cardFacesCount > 1)
            {
                Log.LogErr("CreateGreetingCardFacesWithImages - Greeting card is NOT a bundle but has multiple card faces. ");
                return false;
            }

            IRow[] rows = null;
            if (ProductInfo.IsABundle)
            {
                rows = ProductBundleCollection.GetRows(true, string.Format("[BundleName] = '{0}' AND [Destination] = '{1}'",
                                                            EscapeFilterValue(ProductInfo.ProductTag), EscapeFilterValue(ProductInfo.ProductDestinationTag)));

                if (rows.Length != 1)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has to have exactly one record in the ProductBundle table but there are {2}",
                             ProductInfo.ProductTag, ProductInfo.ProductDestinationTag, rows.Length.ToString()), "bundleProductInfo-missing ProductBundle row");
                }

                if (rows[0]["ProductIdentifier"] == null)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null ProductIdentifier",
                             ProductInfo.ProductTag, ProductInfo.ProductDestinationTag), "bundleProductInfo-ProductBundle missing ProductIdentifier");
                }

                if (rows[0]["BundleGroupId"] == null)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null BundleGroupId",
                             ProductInfo.ProductTag, ProductInfo.ProductDestinationTag), "bundleProductInfo- ProductBundle missing BundleGroupId");
                }
                 
                ProductInfo.BundleGroupId = (int)rows[0]["BundleGroupId"];
            }

            // The images are recorded as InternallyCreatedInputs before the faces exist, so they
            // stay recorded even if face creation throws partway.
            foreach (var cardFaceImage in cardFaceImages)
                InternallyCreatedInputs.Add(cardFaceImage);

            for (int i = 0; i < cardFacesCount; i++)
            {
                IProductInfo20 productInfo;
                if (ProductInfo.IsABundle)
                {
                    // As in CreateGreetingCardFaces, each face gets a new ProductInfo from the
                    // single bundle row's identifier, registered as a bundle part.
                    productInfo = new ShoppingCart.ProductInfo((string)rows[0]["ProductIdentifier"]);
                    productInfo.ProductDestinationTag = ProductInfo.ProductDestinationTag;
                    ProductInfo.AddBundleParts(productInfo);
                }
                else
                {
                    productInfo = ProductInfo;
                }

                Log.LogInfo("CreateGreetingCardFacesWithImages - Product Identifier for the GreetingCard faces is:{0}. Total CardFaces count:{1}.",
                             productInfo.ProductTag, cardFacesCount);
                // A separate file is created for each face, and no language is passed to the face.
                string fileName1 = SimpleCTSWriter.CreateSimpleCTSFile(Width, Height);
                var cardFace = new GreetingCardFace(this, fileName1, productInfo,
                                         (i == 0) ? AdjustRoiOption.AdjustRoiWithCallbacks : AdjustRoiOption.NoRoiAdjust,
                                         null);
                cardFace.Index = i;
                ((IGreetingCardFace)cardFace).AddInput(cardFaceImages[ i ]);
                Parts.Insert( i, cardFace );
            }
            return true;
        }

        /// <summary>
        /// Depending on the fields, create the Creative Catalog Content Item and add it to the Shopping Cart ProductInfo
        /// </summary>
        /// <param name="content"></param>
        private void AddCreativeContentItem(ICardContent content)
        {
            // Nothing is recorded for a card without ProductInfo, without content (as when loaded
            // from a Zaldano order), or whose content has no Id.
            if (ProductInfo == null || content == null || content.Id == null) 
                return;

            // Each call adds one creative item with quantity 1; an unset category becomes an empty
            // string.
            var cc = new ShoppingCart.CreativeContent
            {
                CreativeIdentifier = content.Id,
                Description = content.Name,
                Quantity = 1,
                Artist = content.Designer,
                Vendor = content.Vendor,
                CreativeCategory = (String.IsNullOrEmpty(CreativeContentCategory)) ? "" : CreativeContentCategory,
                CreativeContentType = content.Class
            };

            ProductInfo.CreativeContentItems.AddCreativeContent(cc);
        }

        public ICardContent CardContent
        {
            get
            {
                return mCardContent;
            }
            private set
            {
                mCardContent = value;
            }
        }

        /// <summary>
        /// Copied into the creative item's CreativeCategory; null or empty is sent as an empty
        /// string.
        /// </summary>
        public string CreativeContentCategory {get; set;}

        /// <summary>
        /// The product usages of the card's product (its ProductInfo business object's ProductUsage, e.g. "Cube")
        /// </summary>
        public string ProductUsage
        {
            // Looks the usage up on every read through a new ProductUsageList; an unknown product
            // gives an empty string instead of null.
            get { return new Velneto.RetailPlatform.ISIOrderConverter.ProductUsageList(Log).GetProductUsage(ProductIdentifier) ?? ""; }
        }

        public IGreetingCardFace GetFace(int index)
        {
            // Returns null when the part at index is not a greeting card face.
            return Parts[index] as IGreetingCardFace;
        }

        /// <summary>
        /// Requires a non-empty URL and writes it into the shared card content object rather than
        /// into a field of the card.
        /// </summary>
        public void SetGlyphURL(string newGlyphURL)
        {
            if (string.IsNullOrEmpty(newGlyphURL))
                throw new Exception("newGlyphURL is null or empty");

            CardContent.GlyphURL = newGlyphURL;
        }

        /// <summary>
        /// Also used as the prefix of the conversion error log message.
        /// </summary>
        protected override string ClassName { get { return "GreetingCard"; } }

        protected override StoryDocComLib.ISdkObject SpecializedAddObjectToCustomerProject(StoryDocComLib.IStorySegment segment,
                                                                                           ICustomerProjectContext context)
        {
            throw new NotImplementedException("GreetingCard.SpecializedAddObjectToCustomerProject not yet implemented");
        }

        // a greeting card is an ordered item of its own, never an input of another product
        protected override IBusinessObj SpecializedAddProductInputToOrder(IBusinessObj order, IBusinessObj product,
                                                                          ICheckConversionCancellation check, out ConversionErrorType err)
        {
            throw new NotSupportedException("GreetingCard.AddProductInputToOrder: a greeting card is not an input of another product");
        }

        // the card keeps no business objects itself: its faces' inputs do
        protected override void SpecializedDumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects)
        {
            // Without forwarding there is nothing to release here, because the card itself holds
            // no cached references.
            if (!bForwardCallToUpstreamObjects)
            {
                return;
            }
            foreach (ISpecialtyProductPart part in Parts)
            {
                // Each hole input that supports conversion is told to dump its own cached
                // references and to forward the call further; holes with other inputs or none are
                // skipped.
                foreach (IProductInputHole hole in part.Holes)
                {
                    IConvertProductInput input = hole.Input as IConvertProductInput;
                    if (input != null)
                    {
                        input.DumpCachedInputBOReferences(true);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the card's parts to the order. The base behavior is used unless the card has
        /// exactly four parts, is duplex, and carries the sequencing product property set to "true"
        /// or "1" in any letter case; only then are the parts sent in sequence with the Rear and
        /// InteriorSideA positions exchanged.
        /// </summary>
        protected override void SpecializedAddSpecialtyPartsToOrder(IBusinessObj order, IBusinessObj relatedObject,
                                                                    ICheckConversionCancellation check,
                                                                    out ConversionErrorType err)
        {
            // err starts at SUCCESS so the reordered path reports success when every part
            // converts.
            err = ConversionErrorType.SUCCESS;

            bool bFixupFoldedDuplexSequencing = false;
            // If we got to this object then this is a product that we can ACTUALLY produce. 
            //  (???) in either case, we won't find the "FixupFoldedDuplexCardSequencing" property on the correct
            // product.  Since it is generally true for all (currently known) duplex products, 
            //  I'll put the property on the  Duplex product (for us that is "DuplexMyGreeting").
            if (Parts.Count == 4 && IsDuplex)
            {
                // get the product property 
                var prop = GetProductProperty("FixupFoldedDuplexCardSequencing");
                // A missing property keeps the base ordering; the value is cast to string, so it
                // must be stored as text.
                if (prop != null)
                {
                    // Look to see if it is true
                    if (string.Compare((string)prop, "true", true) == 0 ||
                        string.Compare((string)prop, "1", true) == 0)
                    {
                        bFixupFoldedDuplexSequencing = true;
                    }
                }
            }

            // If we haven't found the property in the above try then just do the base class behavior
            if (!bFixupFoldedDuplexSequencing)
            {
                // The base call sets err itself; returning at once keeps the reordering below for
                // flagged cards only.
                base.SpecializedAddSpecialtyPartsToOrder(order, relatedObject, check, out err);
                return;
            }

            // if we get here then,  " Yikes!".
            // We must fix the way the "sequencing order" is sent.  In this case we found the magical
            //  "FixupFoldedDuplexCardSequencing" property described above, which only exists (so far) on the Zaldano
            // 4up duplex product.
            // The issue here is that SDK does not know that the product will end up as a folded duplex, so 
            //  we are required to "insert" the pages in the foldable order.
            // Unfortunately, (as you can imagine)  ZaldaNo doesn't even realize this, 
            //  so we are left to hack our own "right" order here.
            // Step one, is to Send the parts in a "non-folded" order, because that's what the sequencing 
            //  file thinks it is doing.
            // If you look several lines below this, you'll see that we do the hack and send them in the
            //  "folded" (or "proper") sequence to the SDK.
            //  SO, that's why the "Sequential order" is not as you would expect.
            //  Hope that is not too confusing, but in the real world sometimes that's what we've got to do.
            try
            {
                // sequential order..
                for (int i = 0; i < Parts.Count; i++)
                {
                    // Folded Order
                    int j = i;
                    // For i = 0 to 3, j equals i except that the Rear and InteriorSideA positions
                    // swap: at Rear's step the InteriorSideA part is sent, and at InteriorSideA's
                    // step the Rear part; the other two parts go out unchanged.
                    if (i == (int) ePrintSidePage.Rear)
                    {
                        j = (int) ePrintSidePage.InteriorSideA;
                    }
                    else if (i == (int) ePrintSidePage.InteriorSideA)
                    {
                        j = (int) ePrintSidePage.Rear;
                    }
                    var pp = Parts[j] as IConvertObject;
                    pp.AddObjectToOrder(order, relatedObject, check, out err);
                    // The first failing part stops the loop and its error stays in err for the
                    // caller; later parts are not sent.
                    if (err != ConversionErrorType.SUCCESS)
                        break;
                }
            }
            catch (Exception exc)
            {
                // Any exception while sending parts is logged and reported as FATAL instead of
                // propagating.
                Log.LogErr(ClassName + "SpecializedAddSpecialtyPartsToOrder: Exception caught exc = {0}", exc);
                err = ConversionErrorType.FATAL;

            }
        }

        /// <summary>
        /// Fills an empty card from a Zaldano order held by doc. Checks run in order and each
        /// failure returns its own status: doc present, product ID and destination non-empty,
        /// product usage one of the five greeting card usages, then, only when bNeedToDecrypt is
        /// set, a non-empty file name and a successful decryption. After doc creates its product,
        /// one image input per product page is built and turned into faces, and the order quantity
        /// becomes NumberOfCopies.
        /// </summary>
        public Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus LoadFromZaldanoOrder(IRalteVan doc, String orderFile, Boolean bNeedToDecrypt)
        {
            // In the GreetingCard situation the parameter to the method (doc) is actually a
            // GreetingCardConverter object declared as an IRalteVan

            if (doc == null)
            {
                Log.LogErr("GreetingCard.LoadFromZaldanoOrder : IRalteVan parameter was null");
                return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.MISSING_ZALDANO_ORDER;  // missing zaldano order
            }

            // Check for valid data
            if (StringExtensions.IsNullOrEmpty(doc.ProductID))
            {
                Log.LogErr(String.Format("GreetingCard.LoadFromZaldanoOrder : Product ID is {0} string", doc.ProductID == null ? " a null" : "an empty"));
                return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.BAD_PRODUCT_ID; // Bad Product Id
            }

            if (StringExtensions.IsNullOrEmpty(doc.Destination))
            {
                Log.LogErr(String.Format("GreetingCard.LoadFromZaldanoOrder : Destination is {0} string", doc.Destination == null ? " a null" : "an empty"));
                return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.MISSING_ZALDANO_DESTINATION; // Missing Zaldano destination
            }

            // This local shadows the ProductUsage property: the usage comes from doc, not from the
            // product list the property uses.
            var ProductUsage = doc.GetProductUsage(doc.ProductID);
            if (StringExtensions.IsNullOrEmpty(ProductUsage))
            {
                Log.LogErr(String.Format("GreetingCard.LoadFromZaldanoOrder : GetProductUsage(Product ID={0}) returned {1} string", doc.ProductID, ProductUsage == null ? "a null" : "an empty"));
                return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.BAD_PRODUCT_USAGE; // Bad Product Usage
            }

            if (ProductUsage != "DuplexMyGreeting" && ProductUsage != "GreetingCardsDuplex" && ProductUsage != "DuplexGreeting" && ProductUsage != "Greeting" && ProductUsage != "Greeting Cards")
            {
                Log.LogErr(String.Format("GreetingCard.LoadFromZaldanoOrder : GetProductUsage(Product ID={0}) did not return \"GreetingCard\", it returned {1}", doc.ProductID, ProductUsage));
                return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.INVALID_PRODUCT_USE; // Invalid Product Usage 
            }

            // We check bNeedToDecrypt because when the zaldano order has been saved off earlier it has
            // already been decrypted, so we don't need to decrypt it here.
            var DecryptZaldanoFileResult = OrderConverterInterfaces.GetFileDataResult.SUCCESS;
            if (bNeedToDecrypt)
            {
                if (StringExtensions.IsNullOrEmpty(orderFile))
                {
                    Log.LogErr(String.Format("GreetingCard.LoadFromZaldanoOrder : can't decrypt file because order filename is {0} string", orderFile == null ? "a null" : "an empty"));
                    return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.NULL_ZALDANO_FILENAME_ARGUMENT;
                }

                // The decryption result is cast to GetFileDataResult, and any value other than
                // SUCCESS aborts the load.
                DecryptZaldanoFileResult = (OrderConverterInterfaces.GetFileDataResult)doc.DecryptZaldanoFile(orderFile);
                if (DecryptZaldanoFileResult != OrderConverterInterfaces.GetFileDataResult.SUCCESS)
                {
                    Log.LogErr(string.Format("GreetingCard.LoadFromZaldanoOrder : DecryptZaldanoFile({0}) failed with error = {1}", orderFile, DecryptZaldanoFileResult.ToString()));
                    return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.FAILED_ZALDANO_FILE_DECRYPTION; // failed decription of zaldano file    
                }
            }

            // Create atleast 1 product card
            var DidCreateProduct = doc.CreateProductFromOrder();

            // Both the call's result and doc.Product are checked, since the page loop below reads
            // doc.Product.
            if (!DidCreateProduct || null == doc.Product)
            {
                Log.LogErr(string.Format("GreetingCard.LoadFromZaldanoOrder : Zaldano order(Product ID={0}) did not create a product", doc.ProductID));
                return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.FAILED_TO_CREATE_PRODUCT; // failed to create product from Zaldano order (probably a library error)
            }

            var productCompoundInputs = new List<IProductCompoundInput>();

            try
            {
                // One compound input per product page, in page order, each built with doc's media
                // object and enhance mode; any exception here returns GENERAL_IMAGE_ERROR before
                // the card is changed.
                foreach (var productPage in doc.Product.ProductPages)
                {
                    productCompoundInputs.Add(productPage.GetProductEdits(doc.MediaObj, doc.OnRampEnhanceMode));
                }
            }
            catch (Exception exc)
            {
                Log.LogErr(String.Format("PhotoBook.LoadFromZaldanoOrder : Creating ProductEdits for page images failed with Exception=> {0}", exc));
                return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.GENERAL_IMAGE_ERROR; // General Image Error 
            }

            try
            {
                var productId = doc.ProductID;
                // Setting the identifier and destination before reading ProductInfo makes the
                // product record and the bundle lookup in face creation use this order's values.
                ProductIdentifier = productId;
                ProductDestinationTag = doc.Destination;

                if (null == ProductInfo)
                {
                    Log.LogInfo("LoadFromZaldanoOrder - Product does not exist in the database. ProductIdentifier:{0}.",
                             productId);
                    return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.BAD_PRODUCT_ID; // Bad Product Id
                }
                else
                {
                    // Width and Height are swapped when they disagree with the order's
                    // orientation: 5 by 7 with a Landscape order becomes 7 by 5, and a square card
                    // is never swapped. This must come before face creation, whose files are sized
                    // from Width and Height.
                    if ((Width < Height && doc.Orientation == Velneto.RetailPlatform.RalteVan.RalteVan.ProductOrientation.Landscape) ||
                        (Width > Height && doc.Orientation == Velneto.RetailPlatform.RalteVan.RalteVan.ProductOrientation.Portrait))
                    {
                        var temp = Width;
                        Width = Height;
                        Height = temp;
                    }

                    // Exceptions from here, including the bundle table ArgumentExceptions, are
                    // caught below and reported as GENERAL_IMAGE_ERROR.
                    var didCreateGCCard = CreateGreetingCardFacesWithImages(productCompoundInputs);
                    if (didCreateGCCard)
                    {
                        Log.LogInfo("LoadFromZaldanoOrder - CreateGreetingCardFacesWithImages call succeeded. ProductIdentifier:{0}.",
                                    productId);
                    }
                    else
                    {
                        Log.LogErr("LoadFromZaldanoOrder - CreateGreetingCardFacesWithImages call failed. ProductIdentifier:{0}.",
                                    productId);
                        return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.FAILED_TO_CREATE_PRODUCT; // failed to create product faces
                    }
                }
            }
            catch (Exception exc)
            {
                Log.LogErr(String.Format("GreetingCard.LoadFromZaldanoOrder : ProductId:{0}, Destination:{1}, NumImages:{2}  Exception=> {3}",
                    StringExtensions.QuotedStringOrNull(doc.ProductID), StringExtensions.QuotedStringOrNull(doc.Destination), productCompoundInputs.Count, exc));
                return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.GENERAL_IMAGE_ERROR; // General Image Error 
            }

            // Copies are set only after the faces were created successfully.
            NumberOfCopies = doc.Product.Quantity;

            return Velneto.RetailPlatform.RalteVan.ZaldanoOrderLoadStatus.SUCCESS; // successful load

        }

        /// <summary>
        /// Adds input to region regionIndex of face partIndex and returns that face. partIndex must
        /// be in 0 to NumberOfParts-1; an out-of-range index or a refused AddInput throws, with a
        /// message naming the input's type or null.
        /// </summary>
        public override ISpecialtyProductPart SpecializedInsertIntoPart( 
            IProductCompoundInput input, int partIndex, int regionIndex )
        {
            if ( partIndex < 0 || partIndex >= NumberOfParts )
                throw new Exception( string.Format( "Invalid partIndex {0} passed to GreetingCard.InsertIntoPart", partIndex ));

            var face = GetFace(partIndex);
            if ( !face.AddInput( input, regionIndex ))
                throw new Exception( string.Format( "Call to AddInput in GreetingCard.InsertIntoPart({0},{1},{2}) returned false", 
                    input == null ? null : "{" + input.GetType() + "}", partIndex, regionIndex ));

            return face;
        }

        public override ISpecialtyProductPart RemoveFromProduct( IProductCompoundInput input, 
            bool bKeepPartWhenRemoveLastInput, int? partIndex = default(int?))
        {
            // A null input throws; without partIndex, the part is found from the input through
            // GetPartIndex.
            if ( null == input ) throw new ArgumentNullException("input");
            var part = GetPart( partIndex ?? GetPartIndex( input )) as ISpecialtyProductPartInternal;
            // The input must sit in one of the part's holes, otherwise ArgumentException is
            // thrown; the part is returned after the input is removed.
            if ( !part.Holes.ConvertAll( x => x.Input ).Contains( input ))
                throw new ArgumentException( "Cannot remove input from greeting card because the input is not in the card" );

            part.RemoveInput( input );
            return part;
        }

        public override ISpecialtyProductPart RemoveFromPart( IProductCompoundInput input, 
            bool bKeepPartWhenRemoveLastInput, int? partIndex = default(int?))
        {
            // Delegates to RemoveFromProduct, so removing from a part and removing from the
            // product behave the same on a greeting card.
            return RemoveFromProduct( input, bKeepPartWhenRemoveLastInput, partIndex );
        }

        protected override void SpecializedPreProductInfoAddObjectToOrder()
        {
            // Records the card's creative content item on ProductInfo during order conversion;
            // nothing is added when AddCreativeContentItem's preconditions fail.
            AddCreativeContentItem(mCardContent);
        }
    }
}
