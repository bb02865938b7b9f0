/*
 * Builds a shopping-cart product from a business-object row and runs its image-edit cycle. The
 * Load* methods each read one part of the row into this object's fields and mark it dirty. That
 * covers scalar fields and attributes, bundle and package links, inputs, text and backprint lines,
 * several child collections, external file references and post-product edit helpers. The GetRow*
 * helpers turn a null or DBNull cell into either a default or an exception. The LoadedData
 * argument is shared across the products of one load: LoadRelatedProductInfo registers this object
 * in it so later rows can link to it, and LoadInputs resolves input sources through its caches.
 * BeginEdits opens an edit cycle by recording the edit names, snapshotting helper chain state and,
 * when renderable, building a transform chain; EndEdit releases that chain and clears the cycle so
 * a new one can begin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.ProductDefinitions;

namespace Velneto.RetailPlatform.ShoppingCart {
    /// <summary>
    /// Product in a shopping cart
    /// </summary>
    public partial class ProductInfo : IProductInfo24,
                                       Conversion.IHaveMetadataOnImageItems,
                                       IGetChains,			// from the imaging project
                                       Conversion.ILoadFromBusinessObject,
                                       Conversion.ISummarize,
                                       IEditImage3,
                                       Conversion.IConvertProduct,
                                       Conversion.IConvertToROXObject,
                                       Conversion.IConvertToROXOrderedItem,
                                       Conversion.ILoadFromROXObject<ROX.Product>,
                                       IImageDataSupplier,
                                       ISupportBorderEdit
    {

        // protected members

        protected virtual void LoadAttributes( IRow row, int objectID, string factoryID ) {
            // Dirty is set before any field is read, so the object is already flagged as changed
            // even if a later read throws partway through.
            this.Dirty = true;

            // The identifier is required: the two-argument GetRowString throws for a null or
            // DBNull cell, so a row without it stops the load here.
            mProductNameTag = GetRowString( row, "orderedproductidentifier" );

            try {
                // Update, Nov. 2007:  If Orig. Dest. is returned and isn't zero length, use it. If fulfilleddest is
                // returned and isn't zero length, use it. Otherwise, throw.
                bool haveGoodVal = false;
                // If reading originaldestination throws, the inner catch keeps haveGoodVal false.
                // For example, an empty originaldestination has length 0, so haveGoodVal stays
                // false and fulfilleddestination is read next.
                try {
                    mProductDestinationTag = GetRowString( row, "originaldestination", null );
                    if( mProductDestinationTag != null && 0 < mProductDestinationTag.Length ) {
                        haveGoodVal = true;
                    }
                }
                catch {
                    // doesn't exist; leave haveGoodVal set to false.
                }
                if( !haveGoodVal ) {
                    // fulfilleddestination is read with a null default, so a missing value leaves
                    // the tag null without throwing. Only an exception from the row access itself
                    // reaches the outer catch.
                    mProductDestinationTag = GetRowString( row, "fulfilleddestination", null );
                }
            }
            catch( Exception ex ) {
                // A bundle spec may come without a fulfilled destination; let that slide, but rethrow for anything else.
                if( String.Compare( "BundleSpec", row.Name, true ) != 0 ) {        // if the current BO name is NOT the BundleSpec, rethrow...
                    // The row name is compared case-insensitively. A row named BundleSpec swallows
                    // the exception and loading continues; any other row rethrows it wrapped with
                    // the identifier and object id.
                    throw new Exception( "While in ProductInfo.LoadAttributes, got a null fulfilleddestination for identifier \"" + mProductNameTag +
                            "\" for product with bus. obj. id = " + objectID.ToString(), ex );
                }
            }

            // numberofcopies is required. priceoverride falls back to -1, so callers see -1 rather
            // than 0 when nothing is stored. Definition is then built from the ordered product
            // identifier.
            mNumberOfCopies = GetRowInt( row, "numberofcopies" );
            mPriceOverride = GetRowDecimal( row, "priceoverride", -1 );

            //load ordered product id
            Definition = new ProductDefinition( mProductNameTag );
            if( Definition == null ) {
                throw new Exception( "While in ProductInfo.LoadFromBusinessObject, could not get product definition for identifier \"" + mProductNameTag +
                        "\" for product with bus. obj. id = " + objectID.ToString() + " (" + factoryID + ")" );
            }


            //load any attributes

            mAttributes = new Hashtable( new CaseInsensitiveEqualityComparer() );
            // The table uses a case-insensitive comparer, so attribute names that differ only in
            // case share one entry.
            Conversion.BOAttributeList.GetAttributes( row, mAttributes );

            // An empty attribute table is stored as null, so any code reading mAttributes has to
            // treat null as having no attributes.
            if( mAttributes.Count == 0 ) {
                mAttributes = null;
            }

            // If we have an attribute named SpecFileName with a nonemepty value, try to create a product definition,
            // replacing the definition created using the original ordered product id.
            object rawAttrVal = GetAttribute( "SpecFileName" );

            // A SpecFileName attribute that is a non-empty string replaces Definition with one
            // built from the current definition plus that file name. The cast assumes the stored
            // value is a string.
            if( rawAttrVal != null ) {
                string specFileName = (string) rawAttrVal;
                if( !string.IsNullOrEmpty( specFileName ) ) {
                    Definition = new ProductDefinition( Definition, specFileName );
                }
            }

            // Product attributes from the child collection are merged into mAttributes,
            // overwriting same-named entries. If mAttributes was nulled above,
            // LoadProductAttributes returns without adding anything.
            LoadProductAttributes( row, mAttributes );

            // MultiPageGroupNumber falls back to -1, while FulfilledProductIdentifier is required
            // and throws when absent.
            MultiPageGroupNumber = GetRowInt( row, "MultiPageGroupNumber", -1 );

            FulfilledProductTag = GetRowString( row, "FulfilledProductIdentifier" );

            // type is stored as an int and cast to ProductType, defaulting to Print. The remaining
            // fields are optional: strings default to null, prices to -1 and omitfrominvoice to
            // false.
            ProductType = (ProductType) GetRowInt( row, "type", (int) ProductType.Print );
            Name = GetRowString( row, "name", null );
            UPC = GetRowString( row, "upc", null );
            UnitPrice = GetRowDecimal( row, "unitprice", -1 );
            TotalPrice = GetRowDecimal( row, "totalprice", -1 );
            OrderLineID = GetRowString( row, "orderlineid", null );
            ExternalProductName = GetRowString( row, "externalproductname", null );
            OmitFromInvoice = GetRowBool( row, "omitfrominvoice", false );
        }

        /// <summary>
        /// Copies attributeName/attributeValue pairs from the ProductAttributeCollection child into
        /// collection. It skips names that the calendar-month, QR-code and EIA order-line loaders
        /// already read from that same child.
        /// </summary>
        protected virtual void LoadProductAttributes( IRow row, IDictionary collection ) {
            this.Dirty = true;

            // A null row or null collection loads nothing, but the object has already been marked
            // dirty.
            if( row == null || collection == null ) {
                return;
            }

            // The child is optional here: a missing child, or one that is not an IRowCollection,
            // ends the method quietly.
            IRowCollection productAttributeCollection = row.GetChild( "ProductAttributeCollection" ) as IRowCollection;
            if( productAttributeCollection == null ) {
                return;
            }

            // we've already loaded the calendar month specific and qr code attributes
            string whereStr = "ownerfactoryid != 'ProductAttribute'";
            // Each known name adds one exclusion to the filter. For example, a single calendar
            // name X would give "ownerfactoryid != 'ProductAttribute' AND attributeName != 'X'",
            // and further names extend the chain with AND.
            foreach( string calendarMonthAttrName in CalendarMonths.PotentialAttrNameList ) {
                whereStr += " AND attributeName != '" + calendarMonthAttrName + "'";
            }
            foreach( string qrCodeAttrName in QRCodes.PotentialAttrNameList ) {
                whereStr += " AND attributeName != '" + qrCodeAttrName + "'";
            }
            // we've also already loaded the EIA OrderLine ProdAttributes and CustomerAnnotationText attributes
            foreach( string customerAnno in EIAOrderLineProdAttributes.PotentialAttrNameList ) {
                whereStr += " AND attributeName != '" + customerAnno + "'";
            }


            IRow[] prodAttrRows = productAttributeCollection.GetRows( true, whereStr );

            foreach( IRow prodAttrRow in prodAttrRows ) {
                // Rows are applied in the order returned, so a later row with the same
                // attributeName overwrites an earlier one. With the case-insensitive table from
                // LoadAttributes, names differing only in case also collide.
                collection[prodAttrRow["attributeName"]] = prodAttrRow["attributeValue"];
            }
        }

        /// <summary>
        /// Links this product to its bundle and package relatives. Definition must already be set,
        /// as LoadAttributes does, or the method throws.
        /// </summary>
        protected virtual void LoadRelatedProductInfo( IRow row, int objectID, Conversion.LoadedData ld ) {
            this.Dirty = true;

            if( Definition == null ) {
                throw new Exception( "While in ProductInfo.LoadRelatedProductInfo, could not get product definition for identifier \"" + mProductNameTag +
                        "\" for product with bus. obj. id = " + objectID.ToString() );
            }

            //cache the info for later lookup by other 
            //products
            ld.ProductInfoObjs[objectID] = this;

            // This object is registered in ld.ProductInfoObjs under its object id before any
            // linking, so rows loaded later can find it as their primary.
            if( Definition.IsABundle ) {
                //gotta find the ProductInfo's that share the same group id
                mBundleProductInfos = new ObjRefList<IProductInfo2>();
                // A bundle starts with an empty parts list and a required group id. Parts are
                // added afterwards when related products call AddBundleParts on it.
                mBundleGroupId = GetRowInt( row, "relatedid" );
            }
            else {
                mBundleProductInfos = null;

                //make sure secondary is pointing at primary product info
                object relIDObj = row["relatedid"];
                // For a non-bundle product, relatedid is optional; a null or DBNull value means
                // this product has no primary.
                if( relIDObj != null && !Convert.IsDBNull( relIDObj ) ) {
                    int relatedID = (int) relIDObj;

                    // The primary has to be registered already. If the lookup yields nothing that
                    // is an IProductInfo4, loading throws, so a primary must be loaded before the
                    // products that refer to it.
                    IProductInfo4 primaryProductInfo = ld.ProductInfoObjs[relatedID] as IProductInfo4;

                    if( primaryProductInfo == null ) {
                        throw new Exception( "While in ProductInfo.LoadRelatedProductInfo, could not get the ProductInfo of the product I am related to from ld with bus. obj. id = " + relatedID.ToString() +
                                " for identifier \"" + mProductNameTag + "\" whose bus. obj. id = " + objectID.ToString() );
                    }

                    // Example: when relatedid is 12 and object 12 is a bundle, this product adds
                    // itself to 12's parts. If object 12 is not a bundle, this product keeps a
                    // reference to 12 as its primary instead.
                    if( primaryProductInfo.IsABundle ) {
                        primaryProductInfo.AddBundleParts( new IProductInfo2[] { this } );
                    }
                    else {
                        mPrimaryProductInfo = new ObjRef<IProductInfo4>( primaryProductInfo );
                    }
                }

            }

            if( Definition.IsAPackage ) {
                //gotta find the ProductInfo's that share the same group id
                mPackageItems = new ObjRefList<IShoppingCartItem>();
                // Packages follow the bundle pattern using relatedPackageId, with parts arriving
                // through AddPackageParts.
                mPackageGroupId = GetRowInt( row, "relatedPackageId" );
            }
            else {
                mPackageItems = null;

                //make sure secondary is pointing at primary product info
                object relPackgIDObj = row["relatedPackageId"];
                // relatedPackageId is optional for non-packages. When it is present, the
                // referenced object must already be registered and be an IProductInfo22.
                if( relPackgIDObj != null && !Convert.IsDBNull( relPackgIDObj ) ) {
                    int relatedPackageID = (int) relPackgIDObj;

                    IProductInfo22 primaryProductInfo2 = ld.ProductInfoObjs[relatedPackageID] as IProductInfo22;

                    if( primaryProductInfo2 == null ) {
                        throw new Exception( "While in ProductInfo.LoadRelatedProductInfo, could not get the ProductInfo of the product I am related to from ld with bus. obj. id = " + relatedPackageID.ToString() +
                                " for identifier \"" + mProductNameTag + "\" whose bus. obj. id = " + objectID.ToString() );
                    }

                    // Unlike bundles, a related object that is not a package is an error rather
                    // than a primary reference.
                    if( primaryProductInfo2.IsAPackage ) {
                        primaryProductInfo2.AddPackageParts( new IShoppingCartItem[] { this } );
                    }
                    else {
                        throw new Exception( "While in ProductInfo.LoadRelatedProductInfo, the package I am related to, " + relatedPackageID.ToString() + ", is not really a package for identifier \"" + mProductNameTag +
                                "\" whose bus. obj. id = " + objectID.ToString() );
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds mInputs as one ProductInput per input row, in the order the rows are returned.
        /// Each row's source object is found or loaded according to the row's kind.
        /// </summary>
        protected virtual void LoadInputs( object orderObj, IRow row, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld ) {
            this.Dirty = true;

            // An existing list is cleared and reused, so mInputs is never null after this method,
            // even on an early return.
            if( mInputs != null ) {
                mInputs.Clear();
            }
            else {
                mInputs = new ArrayList();
            }

            // BundleSpec and PackageSpec rows, matched case-insensitively, carry no inputs and
            // leave mInputs empty.
            if( String.Compare( "BundleSpec", row.Name, true ) == 0 ) {
                return;
            }
            if( String.Compare( "PackageSpec", row.Name, true ) == 0 ) {
                return;
            }

            Conversion.ICheckLoadCancellation cancelCheck = tracker as Conversion.ICheckLoadCancellation;

            // check for cancellation 
            if( cancelCheck != null && cancelCheck.LoadCancelled ) {
                // Cancellation is only observed when the tracker implements
                // ICheckLoadCancellation. It is checked here and after each added input, so a
                // cancelled load returns with a partial list.
                return;
            }
            //First check for collection of product input 
            //pointers
            IRowCollectionBase productInputCollection = (IRowCollectionBase) row.GetChild( "ProductInputCollection" );

            //load the source object
            //get all rows in case science decides to change the list of inputs and it won't break the order
            IRow[] productInputRows = null;
            // The collection type decides whether FindRows or GetRows(false) supplies the rows;
            // either way they are processed in the order returned.
            if( productInputCollection.IsGetAllRowsCollection ) {
                productInputRows = productInputCollection.FindRows();
            }
            else {
                productInputRows = productInputCollection.GetRows( false );
            }

            for( int i = 0; i < productInputRows.Length; i++ ) {
                object inputSource = null;

                if( productInputRows[i].Name == "ImageNode" ) {
                    // TransparencyLayer image nodes, matched case-insensitively on InputBOName,
                    // are skipped and produce no ProductInput. Other image nodes are loaded
                    // through ProductEdits.Load.
                    if( String.Compare( productInputRows[i]["InputBOName"] as string, "TransparencyLayer", true ) == 0 ) {
                        // transparency layer inputs are not loaded as product inputs
                        continue;
                    }

                    inputSource = ProductEdits.Load( orderObj, productInputRows[i], tracker, ld );
                }
                else {
                    if( productInputRows[i].Name == "LicensedContentProductInput" ) {
                        // Licensed content is looked up in ld.licensedContentObjs under
                        // "inputboname:referenceidentifier", for example "Art:42".
                        // LicensedContent.Load is called only when that key holds nothing, and a
                        // null result from it throws.
                        string factoryIdentifierStr = this.GetRowString( productInputRows[i], "referenceidentifier" );
                        string inputBoName = this.GetRowString( productInputRows[i], "inputboname" );

                        // see if we've loaded this piece already
                        inputSource = ld.licensedContentObjs[inputBoName + ":" + factoryIdentifierStr];
                        // if we haven't loaded the licensed content, make sure we have an object
                        if( inputSource == null ) {
                            inputSource = LicensedContent.Load( orderObj, productInputRows[i], tracker, ld );
                        }
                        if( inputSource == null ) {
                            throw new Exception( "While in ProductInfo.LoadInputs, LicensedContent.Load failed to create a LicensedContent object for identifier string = "
                                + factoryIdentifierStr + " and factory id = \"" + inputBoName + "\"" );
                        }
                    }
                    else {
                        int sourceObjectId = GetRowInt( productInputRows[i], "inputid" );
                        string sourceBusObjName = GetRowString( productInputRows[i], "inputboname" );

                        object key = Conversion.BOKey.Key( sourceObjectId, sourceBusObjName );
                        // Any other input row must point at a source already in ld.sourceObjs
                        // under the BOKey built from inputid and inputboname, or loading throws.
                        // Sources that implement ILoadFromBusinessObject then read their per-input
                        // data from this row, with this product passed in.
                        inputSource = ld.sourceObjs[key];   // should find the corresponding image object if it exists.

                        if( inputSource == null ) {
                            throw new Exception( "While in ProductInfo.LoadInputs, could not find object in LoadedData.sourceObjs with id = " + sourceObjectId.ToString() + " and factory id = \"" + sourceBusObjName + "\"" );
                        }

                        //now if the source supports LoadInput we need to let it
                        //load anything that it needs from the xml.
                        if( inputSource is Conversion.ILoadFromBusinessObject ) {
                            ((Conversion.ILoadFromBusinessObject) inputSource).LoadFromBusinessObject( orderObj, productInputRows[i], this, tracker, ld );
                        }
                    }
                }

                // The wrapper starts with its default flags, which are overridden only by a usable
                // ProductInputFlags value.
                ProductInput input = new ProductInput( inputSource );

                object flags = null;
                // Any exception from reading ProductInputFlags is ignored, and a null or DBNull
                // value leaves the flags unchanged. A stored value must be a boxed int for the
                // cast.
                try {
                    flags = productInputRows[i]["ProductInputFlags"];
                }
                catch {
                }
                if( flags != null && !Convert.IsDBNull( flags ) ) {
                    input.Flags = (int) flags;
                }
                mInputs.Add( input );

                // check for cancellation 
                if( cancelCheck != null && cancelCheck.LoadCancelled ) {
                    return;
                }
            }
        }

        /// <summary>
        /// Resets mTextHoleValues to an empty table before checking whether the spec can hold text
        /// lines, so a spec without them ends with no text values.
        /// </summary>
        protected virtual void LoadTextLines( IRow row ) {
            this.Dirty = true;

            mTextHoleValues = new Hashtable();
            string productSpecName = row.Name;

            // The ProductSpec's container "RetailProduct" BO can have line collection.
            // Hence no need to store this line collection under both containers -- POSDisplayElement, and POSElement in the XSDs.
            bool haveLineCollection = CanHaveTextLineCollection( productSpecName );
            if( haveLineCollection == false ) {
                return;
            }

            //load the TextLineCollection 
            IRowCollectionBase textLineCollection = (IRowCollectionBase) row.GetChild( "TextLineCollection" );

            //get all rows in case science decides to change the list of inputs and it won't break the order
            IRow[] textLineRows = null;
            // Rows come from FindRows or GetRows(false) depending on the collection type and are
            // applied in that order.
            if( textLineCollection.IsGetAllRowsCollection ) {
                textLineRows = textLineCollection.FindRows();
            }
            else {
                textLineRows = textLineCollection.GetRows( false );
            }

            for( int i = 0; i < textLineRows.Length; i++ ) {
                string name = GetRowString( textLineRows[i], "name", null );
                string textString = GetRowString( textLineRows[i], "text", null );

                // A row missing either its name or its text is skipped. Each complete row is
                // passed to SetText.
                if( name != null && textString != null ) {
                    SetText( name, textString );
                }
            }
        }

        /// <summary>
        /// mBackPrintLines stays null unless at least one qualifying row exists; otherwise it gets
        /// one entry per row, in returned order.
        /// </summary>
        protected virtual void LoadBackprintLines( IRow row ) {
            this.Dirty = true;

            mBackPrintLines = null;

            string productSpecName = row.Name;

            // The ProductSpec's container "RetailProduct" BO can have line collection.
            // Hence no need to store this line collection under both containers -- POSDisplayElement, and POSElement in the XSDs.
            bool haveLineCollection = CanHaveBackPrintLineCollection( productSpecName );
            if( haveLineCollection == false ) {
                return;
            }

            //load the BackprintLineCollection 
            IRowCollectionBase textLineCollection = (IRowCollectionBase) row.GetChild( "BackprintLineCollection" );


            // OBVIOUSLY we need to make sure to select ONLY backprint-lines with null holders.
            IRow[] textLineRows = null;
            // Only rows whose AnnotationHoleId is null are read. Rows attached to an annotation
            // hole are left out of mBackPrintLines.
            if( textLineCollection.IsGetAllRowsCollection ) {
                textLineRows = textLineCollection.FindRows( "AnnotationHoleId IS NULL" );
            }
            else {
                textLineRows = textLineCollection.GetRows( false, "AnnotationHoleId IS NULL" );
            }

            // Example: two qualifying rows where the second has a null line give a two-element
            // array whose second entry is "".
            if( textLineRows.Length > 0 ) {
                mBackPrintLines = new string[textLineRows.Length];
                for( int i = 0; i < textLineRows.Length; i++ ) {

                    // Edit and Order Display apps. automatically create new line rows for the backprint
                    // (to allow either of two lines to be added or backspaced), so a missing line is an empty string.
                    mBackPrintLines[i] = GetRowString( textLineRows[i], "line", "" );   // default value is the empty string
                }
            }
        }


        /// <summary>
        /// Loads charges from the ChargeCollection child. An empty result is stored as null, so
        /// null means no charges.
        /// </summary>
        protected virtual void LoadChargeCollection( object orderObj, IRow row, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld ) {
            this.Dirty = true;

            IRowCollectionBase chargeCollection = (IRowCollectionBase) row.GetChild( "ChargeCollection" );

            mCharges = (ChargeCollection) ChargeCollection.Load( orderObj, chargeCollection, tracker, ld );

            if( mCharges != null && mCharges.Count == 0 ) {
                mCharges = null;
            }
        }

        /// <summary>
        /// Calendar months are parsed from the shared ProductAttributeCollection child.
        /// LoadProductAttributes filters out their attribute names so they are not duplicated, and
        /// an empty result becomes null.
        /// </summary>
        protected virtual void LoadCalendarMonthCollection( object orderObj, IRow row, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld ) {
            this.Dirty = true;

            IRowCollectionBase calendarMonthCollection = (IRowCollectionBase) row.GetChild( "ProductAttributeCollection" );

            mCalendarMonths = (CalendarMonthCollection) CalendarMonthCollection.Load( orderObj, calendarMonthCollection, tracker, ld );

            if( mCalendarMonths != null && mCalendarMonths.Count == 0 ) {
                mCalendarMonths = null;
            }
        }

        /// <summary>
        /// QR codes are also parsed from ProductAttributeCollection, with their names excluded from
        /// the generic attributes. An empty collection is stored as null.
        /// </summary>
        protected virtual void LoadQRCodeCollection( object orderObj, IRow row, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld ) {
            this.Dirty = true;

            IRowCollectionBase qrCodeCollection = (IRowCollectionBase) row.GetChild( "ProductAttributeCollection" );

            mQRCodes = (QRCodeCollection) QRCodeCollection.Load( orderObj, qrCodeCollection, tracker, ld );

            if( mQRCodes != null && mQRCodes.Count == 0 ) {
                mQRCodes = null;
            }
        }

        /// <summary>
        /// EIA order-line product attributes come from the same ProductAttributeCollection child.
        /// They are likewise excluded from the generic attribute load, and an empty result becomes
        /// null.
        /// </summary>
        protected virtual void LoadEIAOrderLineProdAttributesCollection( object orderObj, IRow row, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld ) {
            this.Dirty = true;

            IRowCollectionBase customerAnnoStrsCollection = (IRowCollectionBase) row.GetChild( "ProductAttributeCollection" );

            mEIAOrderLineProdAttributes = (EIAOrderLineProdAttributeCollection) EIAOrderLineProdAttributeCollection.Load( orderObj, customerAnnoStrsCollection, tracker, ld );

            if( mEIAOrderLineProdAttributes != null && mEIAOrderLineProdAttributes.Count == 0 ) {
                mEIAOrderLineProdAttributes = null;
            }
        }

        /// <summary>
        /// Creative content has its own child collection; an empty result is stored as null.
        /// </summary>
        protected virtual void LoadCreativeContentCollection( object orderObj, IRow row, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld ) {
            this.Dirty = true;

            IRowCollectionBase creativeContentCollection = (IRowCollectionBase) row.GetChild( "CreativeContentCollection" );

            mCreativeContent = (CreativeContentCollection) CreativeContentCollection.Load( orderObj, creativeContentCollection, tracker, ld );

            if( mCreativeContent != null && mCreativeContent.Count == 0 ) {
                mCreativeContent = null;
            }
        }

        /// <summary>
        /// mExtFileRefs is nulled first, so a spec that cannot hold external file references ends
        /// with none.
        /// </summary>
        protected virtual void LoadExtFileRefs( IRow row ) {
            this.Dirty = true;

            mExtFileRefs = null;
            if( !CanHaveExternalFileRefCollection( row.Name ) ) {
                return;
            }

            //load the ExternalFileRefCollection 
            IRowCollectionBase externalFileRefCollection = (IRowCollectionBase) row.GetChild( "ExternalFileRefCollection" );

            //get all rows in AddNewExternalFileRefs first pass order because we're just lining up with old order from order correction
            IRow[] externalFileRefRows = null;
            // Each row adds one reference in the order the rows are returned. A missing
            // FullFileName adds an empty string rather than skipping the row.
            if( externalFileRefCollection.IsGetAllRowsCollection ) {
                externalFileRefRows = externalFileRefCollection.FindRows();
            }
            else {
                externalFileRefRows = externalFileRefCollection.GetRows( false );
            }

            for( int i = 0; i < externalFileRefRows.Length; i++ ) {
                AddExternalFileRef( GetRowString( externalFileRefRows[i], "FullFileName", "" ) );
            }
        }

        /// <summary>
        /// Modifiers are loaded with this product passed to the collection. Unlike the other
        /// collections, an empty result is kept as it is and not replaced by null.
        /// </summary>
        protected virtual void LoadModifierCollection( object orderObj, IRow row, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld ) {
            this.Dirty = true;

            IRowCollectionBase modifierCollection = (IRowCollectionBase) row.GetChild( "ModifierCollection" );

            mModifiers = (ModifierCollection) ModifierCollection.Load( orderObj, modifierCollection, this, tracker, ld );
        }

        /// <summary>
        /// Reads the PostProductImageChain value. A null or DBNull value returns early and leaves
        /// mHelpers as it was.
        /// </summary>
        protected virtual void LoadPostProductEdits( object orderObj, IRow row, Conversion.ITrackLoadProgress tracker, Conversion.LoadedData ld ) {
            this.Dirty = true;

            object editDataObj = row["PostProductImageChain"];
            if( editDataObj == null || Convert.IsDBNull( editDataObj ) ) {
                // no edits
                return;
            }

            // The same edit data is loaded twice, with the flag true and then false. The two
            // sorted lists are merged with SortedList.Add, which throws on a key present in both.
            SortedList preTransformHelpers = EditHelperLoader.LoadEditHelpers( editDataObj, ld.imageChainHolder, true, null, orderObj, row, this );
            SortedList postTransformHelpers = EditHelperLoader.LoadEditHelpers( editDataObj, ld.imageChainHolder, false, null, orderObj, row, this );

            if( preTransformHelpers != null ) {
                if( postTransformHelpers != null ) {
                    foreach( DictionaryEntry helper in postTransformHelpers ) {
                        preTransformHelpers.Add( helper.Key, helper.Value );
                    }
                }
                // Example: if the first list holds A and the second holds B, mHelpers becomes one
                // list holding A and B. If both loads return null, mHelpers is not changed.
                mHelpers = preTransformHelpers;
            }
            else {
                if( postTransformHelpers != null ) {
                    mHelpers = postTransformHelpers;
                }
            }
        }

        /// <summary>
        /// Required-field reader: a null or DBNull value throws with the field name and row id, and
        /// a value that is not a string fails the cast.
        /// </summary>
        protected string GetRowString( IRow row, string fieldName ) {
            object val = row[fieldName];
            if( val == null || Convert.IsDBNull( val ) ) {	// kludge for the MO's
                throw new Exception( "Null returned for value of field \"" + fieldName + "\" in product BO with id = " + row.Id.ToString() );
            }
            return (string) val;
        }

        /// <summary>
        /// Optional-field reader: a null or DBNull value returns defaultVal, which may itself be
        /// null.
        /// </summary>
        protected string GetRowString( IRow row, string fieldName, string defaultVal ) {
            object val = row[fieldName];
            if( val == null || Convert.IsDBNull( val ) ) {	// kludge for the MO's
                return defaultVal;
            }
            return (string) val;
        }

        /// <summary>
        /// Unboxing with (int) needs a boxed Int32 exactly; a boxed long or short throws
        /// InvalidCastException even when the number would fit.
        /// </summary>
        protected int GetRowInt( IRow row, string fieldName ) {
            object val = row[fieldName];
            if( val == null || Convert.IsDBNull( val ) ) {	// kludge for the MO's
                throw new Exception( "Null returned for value of field \"" + fieldName + "\" in product BO with id = " + row.Id.ToString() );
            }
            return (int) val;
        }

        /// <summary>
        /// Same as the required int reader, but returns defaultValue for a null or DBNull value
        /// instead of throwing.
        /// </summary>
        protected int GetRowInt( IRow row, string fieldName, int defaultValue ) {
            object val = row[fieldName];
            if( val == null || Convert.IsDBNull( val ) ) {	// kludge for the MO's
                return defaultValue;
            }
            return (int) val;
        }

        /// <summary>
        /// The unbox needs a boxed decimal; a stored double or int throws InvalidCastException
        /// rather than converting.
        /// </summary>
        protected decimal GetRowDecimal( IRow row, string fieldName, decimal defaultValue ) {
            object val = row[fieldName];
            if( val == null || Convert.IsDBNull( val ) ) {	// kludge for the MO's
                return defaultValue;
            }
            return (decimal) val;
        }

        /// <summary>
        /// Returns defaultValue for null or DBNull; any other value must be a boxed bool.
        /// </summary>
        protected bool GetRowBool( IRow row, string fieldName, bool defaultValue ) {
            object val = row[fieldName];
            if( val == null || Convert.IsDBNull( val ) ) {	// kludge for the MO's
                return defaultValue;
            }
            return (bool) val;
        }

        #region IImageDataSupplier Members

        /// <summary>
        /// Returns the edit helper stored under editName, or null when no helpers were loaded. The
        /// non-generic SortedList indexer also returns null for an absent key.
        /// </summary>
        public object GetEdit( string editName ) {

            if( mHelpers == null ) {
                return null;
            }

            return mHelpers[editName];
        }

        #endregion

        #region IGetChains Members

        public void CreateCache( int nMaxSize, ImageSize res ) {
            throw new NotImplementedException( "ProductInfo.CreateCache() has not been implemented." );
        }

        #endregion

        #region IEditImage3 Members

        /// <summary>
        /// Passes whether a transform chain currently exists, which after BeginEdits is true only
        /// for a renderable cycle.
        /// </summary>
        public void AddEdit( string editName ) {
            AddEdit( editName, this.mTransformChain != null );
        }

        /// <summary>
        /// Works only inside a cycle started for exactly one edit name. For example, mCurrentEdits
        /// "crop" adds "crop", while "crop,rotate" throws because the name is ambiguous.
        /// </summary>
        void IEditImage.AddEdit() {

            if( mCurrentEdits == null || mCurrentEdits.Length == 0 ) {
                throw new Exception( "ProductInfo.AddEdit() called when not in a BeginEdit/EndEdit cycle" );
            }

            if( mCurrentEdits.IndexOf( ',' ) >= 0 ) {
                throw new Exception( "ProductInfo.AddEdit() called when in a BeginEdit/EndEdit cycle for multiple edits -- you must explicitly specify the edit to add using AddEdit(string editName)" );
            }

            AddEdit( mCurrentEdits );
        }

        /// <summary>
        /// Ends the cycle started by BeginEdits. Committing marks the object dirty, and every
        /// cleanup step runs even when an earlier one fails.
        /// </summary>
        public void EndEdit( bool commit ) {

            if( commit ) {
                this.Dirty = true;
            }

            // first tell the helpers
            if( mHelpers != null ) {
                // Each helper that is still editing is ended in its own try. A failure is logged
                // and the loop moves on, so one bad helper cannot block the others.
                foreach( DictionaryEntry entry in mHelpers ) {
                    try {
                        IImageEditHelper helper = entry.Value as IImageEditHelper;
                        if( helper != null && helper.Editing ) {
                            helper.EndEdit( commit );
                        }
                    }
                    catch( Exception ex ) {
                        Log.LogWarn( "Exception caught when ending edit on edit helper with name \"{0}\": {1}", entry.Key, ex.ToString() );
                    }
                }
            }
            if( commit == false ) {
                // as originally coded, not included in the set of things above in try/catch loop which could throw exception and
                // bail out of cleanup in the catch blocks.  Local try/catch used instead.
                try {
                    // On rollback, helpers are returned to the in-chain or not-in-chain state that
                    // BeginEdits recorded in OriginalState.
                    RestoreEditHelperOriginalState();
                }
                catch( Exception ex ) {
                    Log.LogWarn( "Exception caught when in ProductInfo.EndEdit when retsoring edit helpers to original in-chain vs. non-in-chain state: {0}", ex.ToString() );
                }
            }

            if( this.mTransformChain != null ) {
                try {
                    this.mTransformChain.Release();
                }
                catch( Exception ex ) {
                    Log.LogWarn( "Exception caught in ProductInfo.EndEdit when releasing transform chain: {0}", ex.ToString() );
                }
                // The chain reference is cleared even if Release threw, so a later EndEdit will
                // not try to release it again.
                this.mTransformChain = null;
            }

            if( mXformList != null ) {
                try {
                    mXformList.Dispose();
                }
                catch( Exception ex ) {
                    Log.LogWarn( "Exception caught in ProductInfo.EndEdit when disposing of transform list: {0}", ex.ToString() );
                }
                mXformList = null;
            }

            // Clearing mCurrentEdits is what allows the next BeginEdits to start; the other cycle
            // fields return to their initial values.
            mCurrentEdits = null;
            mSourceRes = 0;
            mEditExclusions = null;
            mCachePointLabel = null;
        }

        /// <summary>
        /// Starts an edit cycle for a comma-separated list of edit names and returns their form
        /// helpers. It throws while a previous cycle is still open, and EndEdit must be called to
        /// close this one.
        /// </summary>
        public IEditFormHelper[] BeginEdits( string editNames, bool bRenderable, string editExclusions ) {

            if( mCurrentEdits != null ) {
                throw new Exception( "ProductInfo cannot begin a new edit cycle until the previous one has been ended via EndEdit" );
            }

            string[] edits = null;
            ArrayList editsList;
            int i;

            ArrayList callerEditHandlers = null;

            mCurrentEdits = editNames;
            mEditExclusions = editExclusions;
            mCachePointLabel = null;

            mSourceRes = 0;

            try {
                if( this.mHelpers != null ) {
                    // Each helper's current chain membership is recorded so that EndEdit(false)
                    // can restore it.
                    foreach( IImageEditHelper i_helper in this.mHelpers.Values ) {
                        if( i_helper.InChain ) {
                            i_helper.OriginalState = EditHelperOriginalState.InChain;
                        }
                        else {
                            i_helper.OriginalState = EditHelperOriginalState.NotInChain;
                        }
                    }
                }

                // The list is built with spare capacity because concurrent edits named by helpers
                // may be appended while it is being processed.
                edits = editNames.Split( comma );
                editsList = new ArrayList( edits.Length + 10 );
                for( i = 0; i < edits.Length; i++ ) {
                    editsList.Add( edits[i] );
                }

                callerEditHandlers = new ArrayList( edits.Length );
                mSourceRes = 0;
                // The loop bound is re-read each pass, so concurrent edits appended to editsList
                // are themselves processed in this loop: they get helpers, AddEdit if needed, and
                // resolution checks.
                for( i = 0; i < editsList.Count; i++ ) {
                    IImageEditHelper helper = GetEditHelperForBeginEdit( (string) editsList[i] );
                    // One entry is added per processed edit, in editsList order. A helper that is
                    // not an IEditFormHelper contributes a null entry.
                    callerEditHandlers.Add( helper as IEditFormHelper );

                    // Helpers not yet in the chain are added with false as the second argument.
                    if( !helper.InChain ) {
                        AddEdit( (string) editsList[i], false );
                    }

                    IImageEditHelper2 helper2 = helper as IImageEditHelper2;
                    if( helper2 != null ) {
                        // Example: beginning "crop" with a helper whose ConcurrentEdits is
                        // "rotate" gives editsList [crop, rotate] and mCurrentEdits "crop,rotate".
                        // The single-name IEditImage.AddEdit() would then throw.
                        string concurrentEdits = helper2.ConcurrentEdits;

                        if( concurrentEdits != null && concurrentEdits.Length > 0 ) {
                            string[] moreEdits = concurrentEdits.Split( comma );
                            for( int j = 0; j < moreEdits.Length; j++ ) {
                                if( moreEdits[j] != null && moreEdits[j].Length > 0 ) {
                                    if( !editsList.Contains( moreEdits[j] ) ) {
                                        editsList.Add( moreEdits[j] );
                                    }
                                }
                                // mCurrentEdits gets each concurrent name appended, even one
                                // already in editsList; editsList itself stays free of repeats.
                                mCurrentEdits += "," + moreEdits[j];
                            }
                        }
                    }

                    if( bRenderable ) {
                        // The first edit sets the source resolution. Each later edit combines its
                        // own with the running value through GetBiggerSourceRes.
                        if( i == 0 ) {
                            mSourceRes = GetSourceRes( (string) editsList[i] );
                        }
                        else {
                            mSourceRes = GetBiggerSourceRes( (string) editsList[i], mSourceRes );
                        }
                    }
                }

                // The chain is built only after every edit has been added and the resolution
                // settled. It is released in EndEdit.
                if( bRenderable ) {
                    // Dispose this at time of EndEdit
                    mTransformChain = FrameworkGetChain( ColorSpaceNames.Monitor, mSourceRes, mEditExclusions, true, true, false, null );
                }

                // Helpers begin only after the chain exists. IImageEditHelper2 helpers also
                // receive this product.
                for( i = 0; i < editsList.Count; i++ ) {
                    IImageEditHelper helper = GetEditHelperForBeginEdit( (string) editsList[i] );
                    IImageEditHelper2 helper2 = helper as IImageEditHelper2;
                    if( helper2 != null ) {
                        helper2.BeginEdit2( this, mXformList );
                    }
                    else {
                        helper.BeginEdit( mXformList );
                    }
                }

                // BeginEditComplete runs only after every helper in the list has begun.
                for( i = 0; i < editsList.Count; i++ ) {
                    IImageEditHelper helper = GetEditHelperForBeginEdit( (string) editsList[i] );
                    IImageEditHelper2 helper2 = helper as IImageEditHelper2;
                    if( helper2 != null ) {
                        helper2.BeginEditComplete();
                    }
                }


            }
            catch( Exception ex ) {
                // On any failure the error is logged and EndEdit(false) rolls back and closes the
                // cycle. Errors from that rollback are ignored, and the original exception is
                // rethrown.
                Log.LogErr( "Exception caught in ProductInfo.BeginEdits(\"{0}\",{1},\"{2}\"): {3}",
                    new object[] {editNames != null ? editNames : "[null-string]",
                                  bRenderable,
                                  editExclusions != null ? editExclusions : "[null-string]",
                                  ex.ToString() } );
                try {
                    this.EndEdit( false );
                }
                catch {
                }
                throw;
            }

            // Helpers are returned in editsList order, concurrent edits included.
            return (IEditFormHelper[]) callerEditHandlers.ToArray( typeof( IEditFormHelper ) );
        }

        /// <summary>
        /// Flushing is done by turning the cache point off.
        /// </summary>
        public void FlushCache() {
            EnableCachePoint( false );
        }


        #endregion

    }

}
