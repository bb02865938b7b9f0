/*
 * Adds a configured cart product to a database order and can take it back out again.
 * AddObjectToOrder checks the product's own state, first adds any bundle, related or package
 * parent to the same order, and then creates the product row through a ProductInserter. It then
 * writes grouping, price and descriptive columns onto that row and passes the row to the modifier,
 * calendar month, QR code, order-line attribute, creative content and charge collections, and to
 * each input. The outcome is cached in mLastOrder, mLastBO, mLastErr and mLastInputErrs, so a
 * second call with the same order object returns the earlier result. RemoveObjectFromOrder deletes
 * the cached row, and DumpCachedBOReferences clears the cache here and in the child collections.
 */
using System;
using System.Text; //StringBuilder
using System.Collections; //ArrayList, Hashtable,etc
using System.Collections.Generic; //List

using Velneto.RetailPlatform.BusinessObjects;

using BOInserters = Velneto.RetailPlatform.BusinessObjects.Inserters;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.CommonDefs; //for IPersistentObject3
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input; //for Renderable support
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ObjectServices; //for ObjRef


namespace Velneto.RetailPlatform.ShoppingCart
{
	/// <summary>
	/// Implements a product as read from a configset-driven shopping
	/// cart (based on the new m_Item collection in the old mis layer)
	/// </summary>
	public partial class ProductInfo : IProductInfo24
	{
        #region AddObjectToOrder and RemoveObjectFromOrder

        /// <summary>
        /// Builds the product row for order and returns it, or returns null on failure with the
        /// reason in err. The relatedObject argument is not read here. A parent product is added
        /// before this product's row, because the parent row's id is written into relatedid or
        /// relatedPackageId. If a step after the row exists fails, the row is removed through
        /// RemoveProductBO. A product whose inputs only partly convert is kept and reported as
        /// NotAllChildrenConvertedOk.
        /// </summary>
        public IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            // Cancellation is checked before the cache lookup, so a cancelled call never returns a
            // cached row and leaves mLastOrder and mLastBO as they were.
            if (check.ConversionCancelled)
            {
                // mLastErr becomes Cancelled only when nothing has been recorded since the last
                // DumpCachedBOReferences. An earlier result such as Ok stays readable through
                // LastConversionError, while this call still reports Cancelled through err.
                if (mLastErr == ConversionErrorType.Unknown)
                {
                    mLastErr = ConversionErrorType.Cancelled;
                }

                err = ConversionErrorType.Cancelled;
                return null;
            }

            //shortcut to avoid having to recompute and resubmit total order - we need to add something to an order, and checkout/commit doesn't return to us a control to say "stop now", so we cache here
            if (mLastOrder != null && Object.ReferenceEquals(mLastOrder, order))
            { //ok we can return cached result because the command depends on all the previously-added-to-order products as post-ppd, since our behavior depends on the stage of completion (hence prod inseerter can return different replies) the state can change every time the command is issued
                // Matching is by reference, so an equal but separate order object does not hit the
                // cache. When a parent is itself a ProductInfo, this lookup is what lets several
                // children of one bundle or package share a single parent row for the same order.
                err = mLastErr;
                return mLastBO;
            }

            //we are starting from scratch, so clear assumptions and reset
            mLastOrder = order;
            // The cache is pointed at this order before any check runs, and mLastErr is preset to
            // Unexpected. A null return before the row is created therefore leaves mLastOrder set
            // to this order and mLastBO null, so a repeat call with the same order returns null
            // and Unexpected until DumpCachedBOReferences clears the cache.
            mLastBO = null;
            mLastErr = ConversionErrorType.Unexpected;
            err = mLastErr;
            mLastInputErrs = null;

            // Any non-empty creative identifier override makes the whole call fail. It fails
            // before the pre-product inserters run and before anything is written to the order.
            if (mCreativeIdentifierOverride != null && mCreativeIdentifierOverride.Length > 0)
            {
                this.Log.LogErr("ProductInfo.AddObjectToOrder called while the CreativeIdentifier associated with the ProductInfo has been explicitly set.  This is not allowed.  For more information, refer to the documentation of CreativeIdentifier in IProductInfo.cs");
                return null;
            }

            //apply pre-product inserters
            ProcessInserterPlugIns(order, Definition.PreProductInserters);

            //do some up-front state checking of self
            //1. check bundle (arguably its sub-bundles but lets stick to immediate knowledge)
            //2. check types of all inputs so when we are deep inside try block can issue the fail returns, can ignore null element
            {
                // The inputs are checked up front so that the later loop can use a hard cast
                // without it failing part way through, after the product row already exists. Null
                // entries and entries that are not ProductInput are skipped, both here and in that
                // later loop.
                int i;
                ProductInfo.ProductInput input;
                IConvertProductInput convertInput;   //we cast to IConvertProductInput at the opposite end of this loop using this temp variable

                try
                {
                    for (i = 0; i < mInputs.Count; i++)
                    {
                        input = mInputs[i] as ProductInfo.ProductInput;
                        if (input != null)
                        {
                            convertInput = input.InputObj as Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertProductInput;
                            if (convertInput == null)
                            {
                                this.Log.LogErr("Input " + i.ToString() + " of product with product tag = \"" + mProductNameTag + "\" does not implement IConvertProductInput");
                                return null;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught in ProductInfo.AddObjectToOrder, when checking input types:  {0}", e.ToString());
                    return null;
                }

                // A negative group id means it was never assigned. A bundle or package without one
                // is rejected, because the id is later written to the row as relatedid or
                // relatedPackageId.
                if (this.IsABundle && mBundleGroupId < 0)
                {
                    this.Log.LogErr("While in ProductInfo.AddObjectToOrder found the bundle group id was not set for bundle with product tag \"{0}\" for order with id = {1}", mProductNameTag, order.Id);
                    return null;
                }

                if (this.IsAPackage && mPackageGroupId < 0)
                {
                    this.Log.LogErr("While in ProductInfo.AddObjectToOrder found the package group id was not set for package with product tag \"{0}\" for order with id = {1}", mProductNameTag, order.Id);
                    return null;
                }
            }

            //create product inserter
            Velneto.RetailPlatform.BusinessObjects.Inserters.IInsertProduct4 productInserter = null;
            
            try
            {
                // The inserter is created once and reused by every RemoveProductBO rollback below,
                // so that the rollback goes through the same inserter that added the row.
                productInserter = new Velneto.RetailPlatform.BusinessObjects.Inserters.ProductInserter();
            }
            catch (Exception e)
            {
                this.Log.LogErr("Exception caught in ProductInfo.AddObjectToOrder, when creating ProductInserter:  {0}", e.ToString());
                return null;
            }

            //add my bundle product or related product if there is one
            int bundleOrRelatedProductId = -1;
            IProductInfo2 bundleOrRelatedProduct = null;

            // A bundle membership takes priority over a primary (related) product. If both are
            // set, only the bundle is added and its id becomes relatedid.
            if (mBundleIBelongTo != null && mBundleIBelongTo.p != null)
            {
                bundleOrRelatedProduct = mBundleIBelongTo.p;
            }
            else if (mPrimaryProductInfo != null && mPrimaryProductInfo.p != null)
            {
                bundleOrRelatedProduct = mPrimaryProductInfo.p;
            }

            // A parent with zero copies is not added, and bundleOrRelatedProductId stays -1. In
            // that case no relatedid is written from a parent later on.
            if (bundleOrRelatedProduct != null && bundleOrRelatedProduct.NumberOfCopies > 0) //6669
            {
                try
                {
                    ConversionErrorType innerErr2 = ConversionErrorType.Unexpected;
                    // The parent is added with a null related object and the same cancellation
                    // check. Its row must exist before this product's row because its id is needed
                    // for relatedid.
                    IBusinessObj bundleOrRelatedProductBo = ((IConvertObject)bundleOrRelatedProduct).AddObjectToOrder(order, null, check, out innerErr2);

                    if (innerErr2 == ConversionErrorType.Cancelled)
                    {
                        mLastErr = err = innerErr2;
                        return null;
                    }

                    // Any non-Ok parent result, including NotAllChildrenConvertedOk, stops this
                    // product. The parent's error code is passed back unchanged through both err
                    // and mLastErr.
                    if (innerErr2 != ConversionErrorType.Ok)
                    {
                        mLastErr = err = innerErr2;
                        return null;
                    }

                    // This path returns without changing err, so the caller sees the Unexpected
                    // value preset at the start of the call.
                    if (bundleOrRelatedProductBo == null)
                    {
                        this.Log.LogErr("Null business object returned when calling the bundle I belong to or related product's  AddObjectToOrder in ProductInfo.AddObjectToOrder for product tag \"{0}\" for order with id = {1}(Bundle/Related product tag is \"{2}\"). So, I will un-relate myself before persisting to the database.", mProductNameTag, order.Id, bundleOrRelatedProduct.ProductTag);
                        return null;
                    }

                    // The business object id is cast to int. -1 stays reserved for "no parent",
                    // which the later check against zero relies on.
                    bundleOrRelatedProductId = (int)bundleOrRelatedProductBo.Id;
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when calling the bundle I belong to's AddObjectToOrder in ProductInfo.AddObjectToOrder for product tag \"{0}\" for order with id = {1} (Bundle/Related product tag is \"{2}\"): {3}", mProductNameTag, order.Id, bundleOrRelatedProduct.ProductTag, e.ToString());
                    return null;
                }
            }

            //add my package product if there is one
            int packageProductId = -1;
            // Packages follow the same pattern as bundles but use relatedPackageId. Package
            // membership and bundle or related membership are independent, so a product can get
            // both parents.
            IShoppingCartItem packageProduct = null;

            if (mPackageIBelongTo != null && mPackageIBelongTo.p != null)
            {
                packageProduct = mPackageIBelongTo.p;
            }

            if (packageProduct != null && packageProduct.NumberOfCopies > 0) //6669
            {
                try
                {
                    ConversionErrorType innerErr2 = ConversionErrorType.Unexpected;
                    IBusinessObj packageProductBo = ((IConvertObject)packageProduct).AddObjectToOrder(order, null, check, out innerErr2);

                    if (innerErr2 == ConversionErrorType.Cancelled)
                    {
                        mLastErr = err = innerErr2;
                        return null;
                    }

                    if (innerErr2 != ConversionErrorType.Ok)
                    {
                        mLastErr = err = innerErr2;
                        return null;
                    }

                    if (packageProductBo == null)
                    {
                        this.Log.LogErr("Null business object returned when calling the package I belong to's  AddObjectToOrder in ProductInfo.AddObjectToOrder for product tag \"{0}\" for order with id = {1}(Package product tag is \"{2}\"). So, I will un-relate myself before persisting to the database.", mProductNameTag, order.Id, packageProduct.ProductTag);
                        return null;
                    }

                    packageProductId = (int)packageProductBo.Id;
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when calling the package I belong to's AddObjectToOrder in ProductInfo.AddObjectToOrder for product tag \"{0}\" for order with id = {1} (package product tag is \"{2}\"): {3}", mProductNameTag, order.Id, packageProduct.ProductTag, e.ToString());
                    return null;
                }
            }

            // The transform and its trampoline list are kept outside the try so that the finally
            // block can release them whether AddProductToOrder succeeds, throws, or returns early.
            Velneto.RetailPlatform.Imaging.Transforms.ITransform postEditTransform = null;
            IMXREORIENTOPERATIONCTRLLib.IImxTrampData postEditTransformList = null;
            IRow row = null;

            try
            {
                // trampAttributes starts as a reference to this product's own attribute table. It
                // is copied on the first write below, so the added keys go only into the copy
                // passed to the inserter and never into mAttributes.
                Hashtable trampAttributes = mAttributes;
                    
                // a misnomer, but acutally an override if custom IMXA has not been defined for this product,
                // otherwise a chain to be used in addition to imxa.
                try 
                {
                    // add default image chain 
                    if (mHelpers != null)
                    {
                        // The edit chain is requested only when edit helpers exist. Without
                        // helpers, postEditTransform stays null, no chain is attached, and no
                        // PostProductImageChain attribute is added.
                        postEditTransform = FrameworkGetChain(ColorSpaceNames.Srgb8, ImageSize.Preview, null, false, false, true, null);
                    }

                    // add BaseImageEditor.PostProcessEditHelpers chain, if any
                    if (postEditTransform != null)
                    {
                        // postEditTransformList must stay alive until AddProductToOrder has
                        // consumed the chain. It is removed in the finally block.
                        BaseImageEditor.AddEditHelperListToTrampData(mHelpers, postEditTransform, out postEditTransformList/*will be needed after we call Xform*/);

                        //we might need to make a copy of the attribute collection to avoid corrupting our own attribute collection
                        if (trampAttributes == null)
                        { //nothing yet
                            trampAttributes = new Hashtable();
                        }
                        else if (Object.ReferenceEquals(trampAttributes, mAttributes))
                        {
                            // This copy is made only while trampAttributes still refers to
                            // mAttributes. The wrap block below makes the same check, so the table
                            // is copied at most once per call.
                            trampAttributes = new Hashtable((Hashtable)mAttributes);
                        }
                        trampAttributes["PostProductImageChain"] = postEditTransform.Xform;
                    }
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught in ProductInfo.AddObjectToOrder, when getting post-product edit chain or when adding it to attribute collection: {0}", e.ToString());
                    return null;
                }

                // Clearing these fields is not limited to this call. The text hole values and back
                // print lines are dropped from the product itself whenever its factory id cannot
                // carry them.
                if (!CanHaveTextLineCollection(Definition.FactoryID))
                {
                    mTextHoleValues = null;
                }

                if (!CanHaveBackPrintLineCollection(Definition.FactoryID))
                {
                    mBackPrintLines = null;
                }

                //is this product wrapped?
                if (this.IsWrapped)
                {
                    // This is the same copy-on-write rule as for the image chain. If a copy was
                    // already made above, the ReferenceEquals test is false and the existing copy
                    // is reused.
                    if (trampAttributes == null)
                    {
                        trampAttributes = new Hashtable();
                    }
                    else if (Object.ReferenceEquals(trampAttributes, mAttributes))
                    {
                        trampAttributes = new Hashtable((Hashtable)mAttributes);
                    }

                    trampAttributes[WrapAmountName] = this.WrapAmount;

                    // The wrap style is stored as its integer value rather than as the enum.
                    trampAttributes[WrapStyleName] = (int)this.WrapStyle;
                }


                // Result is stored straight into mLastBO, so the catch below can tell whether a
                // row was created before the exception and roll it back.
                mLastBO = (IBusinessObj)productInserter.AddProductToOrder(order, mProductNameTag, this.ProductDestinationTag, mNumberOfCopies, mTextHoleValues, trampAttributes, mBackPrintLines, mExtFileRefs, mFinishingInstructions, this.MetadataOnImageItems);

                row = mLastBO as IRow;
                
                // Every later column write goes through IRow. A row that lacks it is removed at
                // once rather than left in the order half set up.
                if (row == null)
                {
                    this.Log.LogErr("Business object returned by ProductInserter.AddProductToOrder does not implement IRow");
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    return null;
                }
            }
            catch (Exception e)
            {
                this.Log.LogErr("Exception caught in ProductInfo.AddObjectToOrder, when calling ProductInserter.AddProductToOrder:  {0}", e.ToString());

                //remove anything that was added to the database
                if (mLastBO != null)
                {
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                }
                
                return null;
            }

            finally
            {
                // Runs on every exit from the try block, including the early return after a failed
                // chain lookup. The trampoline list is removed before the transform is released.
                if (postEditTransformList != null)
                {
                    BaseImageEditor.RemoveEditHelperListFromTrampData(postEditTransformList);
                    postEditTransformList = null;
                }

                if (postEditTransform != null)
                {
                    postEditTransform.Release();
                    postEditTransform = null;
                }
            }


            // Logos and edit helpers are converted before the grouping columns are written.
            // Neither call is checked for failure here, so the product is not rolled back on their
            // account.
            SaveLogoCollection(mLastBO);
            //any other stuff we need to do now that we have a proudct object?
            this.ConvertEditHelpers(order, mLastBO);


            //bundle support
            if (mBundleGroupId >= 0)
            {
                try
                {
                    // A bundle's own row is recorded as fully fulfilled and COMPLETED, with its
                    // copy count stored as the fulfilled count. Its relatedid holds the bundle
                    // group id.
                    row["relatedid"]         = mBundleGroupId;
                    row["numberfulfilled"]   = mNumberOfCopies;
                    row["completionstatus"]  = Velneto.RetailPlatform.BusinessObjects.CompletionStatus.COMPLETED;
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when storing \"relatedid\" for a bundle group id of {0} in business object returned by ProductInserter.AddProductToOrder: {1}", mBundleGroupId, e.ToString());
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    return null;
                }
            }

            //related product support
            if (bundleOrRelatedProductId >= 0)
            {
                try
                {
                    // This runs after the bundle group write, so a product that has both a bundle
                    // group id and a parent ends with the parent row's id in relatedid.
                    row["relatedid"] = bundleOrRelatedProductId;
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when storing \"relatedid\" for a bundle part/related product of {0} in business object returned by ProductInserter.AddProductToOrder: {1}", bundleOrRelatedProductId, e.ToString());
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    return null;
                }
            }

            //package support
            if (mPackageGroupId >= 0)
            {
                try
                {
                    // This mirrors the bundle block for packages. A package part processed next
                    // overwrites relatedPackageId with its parent package row's id.
                    row["relatedPackageId"] = mPackageGroupId;
                    row["numberfulfilled"] = mNumberOfCopies;
                    row["completionstatus"] = Velneto.RetailPlatform.BusinessObjects.CompletionStatus.COMPLETED;
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when storing \"relatedPackageId\" for a package group id of {0} in business object returned by ProductInserter.AddProductToOrder: {1}", mPackageGroupId, e.ToString());
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    return null;
                }
            }

            //package part support
            if (packageProductId >= 0)
            {
                try
                {
                    row["relatedPackageId"] = packageProductId;
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when storing \"relatedPackageId\" for a package part of {0} in business object returned by ProductInserter.AddProductToOrder: {1}", packageProductId, e.ToString());
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    return null;
                }
            }


            //store price override if needed
            if (mPriceOverride >= 0)
            {
                try
                {
                    row["priceoverride"] = mPriceOverride;
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when storing \"priceoverride\" of {0} in business object returned by ProductInserter.AddProductToOrder: {1}", mPriceOverride, e.ToString());
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    return null;
                }
            }

            if (mModifiers != null)
            {
                try
                {
                    // The modifiers write their own rows under mLastBO. Any non-Ok result removes
                    // the product row, including the rows the modifiers may already have added
                    // through it.
                    mModifiers.AddObjectToOrder(order, mLastBO, check, out err);

                    if (err == ConversionErrorType.Cancelled)
                    {
                        RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                        mLastErr = err;
                        return null;
                    }
                    else if (err != ConversionErrorType.Ok)
                    {
                        RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                        mLastErr = err;
                        return null;
                    }
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when calling ModifierCollection.AddObjectToOrder in ProductInfo.AddObjectToOrder: {0}", e.ToString());
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    return null;
                }
            }

            // Calendar months, QR codes, order-line attributes, creative content and charges are
            // handled in this fixed order. Each one turns an exception into Unexpected and rolls
            // back the product row on any non-Ok result, so an early failure means the later
            // collections are never called.
            if (mCalendarMonths != null)
            {
                try
                {
                    mCalendarMonths.AddObjectToOrder(mLastOrder, mLastBO, check, out err);
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when calling CalendarMonthsCollection.AddObjectToOrder from ProductInfo.AddObjectToOrder: " + e.ToString());
                    err = ConversionErrorType.Unexpected;
                }


                if (err == ConversionErrorType.Cancelled)
                {
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
                else if (err != ConversionErrorType.Ok)
                {
                    this.Log.LogErr("CalendarMonthsCollection.AddObjectToOrder failed in ProductInfo.AddObjectToOrder");
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
            }

            if (mQRCodes != null)
            {
                try
                {
                    mQRCodes.AddObjectToOrder(mLastOrder, mLastBO, check, out err);
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when calling QRCodeCollection.AddObjectToOrder from ProductInfo.AddObjectToOrder: " + e.ToString());
                    err = ConversionErrorType.Unexpected;
                }


                if (err == ConversionErrorType.Cancelled)
                {
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
                else if (err != ConversionErrorType.Ok)
                {
                    this.Log.LogErr("QRCodeCollection.AddObjectToOrder failed in ProductInfo.AddObjectToOrder");
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
            }

            //VSTS 4857
            if (mEIAOrderLineProdAttributes != null)
            {
                try
                {
                    mEIAOrderLineProdAttributes.AddObjectToOrder(mLastOrder, mLastBO, check, out err);
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when calling mEIAOrderLineProdAttributes.AddObjectToOrder from ProductInfo.AddObjectToOrder: " + e.ToString());
                    err = ConversionErrorType.Unexpected;
                }


                if (err == ConversionErrorType.Cancelled)
                {
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
                else if (err != ConversionErrorType.Ok)
                {
                    this.Log.LogErr("mEIAOrderLineProdAttributes.AddObjectToOrder failed in ProductInfo.AddObjectToOrder");
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
            }
            //VSTS 4857

        
            //VSTS 4858
            if (mCreativeContent != null)
            {
                try
                {
                    mCreativeContent.AddObjectToOrder(mLastOrder, mLastBO, check, out err);
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when calling CreativeContentCollection.AddObjectToOrder from ProductInfo.AddObjectToOrder: " + e.ToString());
                    err = ConversionErrorType.Unexpected;
                }


                if (err == ConversionErrorType.Cancelled)
                {
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
                else if (err != ConversionErrorType.Ok)
                {
                    this.Log.LogErr("CreativeContentCollection.AddObjectToOrder failed in ProductInfo.AddObjectToOrder");
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
            }

            if (mCharges != null)
            {
                try
                {
                    mCharges.AddObjectToOrder(mLastOrder, mLastBO, check, out err);
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught when calling ChargeCollection.AddObjectToOrder from ProductInfo.AddObjectToOrder: " + e.ToString());
                    err = ConversionErrorType.Unexpected;
                }


                if (err == ConversionErrorType.Cancelled)
                {
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
                else if (err != ConversionErrorType.Ok)
                {
                    this.Log.LogErr("ChargeCollection.AddObjectToOrder failed in ProductInfo.AddObjectToOrder");
                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    mLastErr = err;
                    return null;
                }
            }

            // onRowCol and onRowValue track the column being written so that the catch block can
            // name it in the log message.
            string onRowCol = null;
            object onRowValue = null;
            try
            {
                // Each optional column is written only when it carries a value: a type other than
                // Undefined, non-null strings, and prices of zero or more. An unset price of -1
                // leaves the column as the inserter created it.
                if (mProductType != Velneto.RetailPlatform.BusinessObjects.ProductType.Undefined)
                {
                    onRowCol = "type";
                    onRowValue = mProductType;
                    row[onRowCol] = onRowValue;
                }

                if (mName != null)
                {
                    onRowCol = "name";
                    onRowValue = mName;
                    row[onRowCol] = onRowValue;
                }

                if (mUPC != null)
                {
                    onRowCol = "upc";
                    onRowValue = mUPC;
                    row[onRowCol] = onRowValue;
                }

                if (mUnitPrice >= 0)
                {
                    onRowCol = "unitprice";
                    onRowValue = mUnitPrice;
                    row[onRowCol] = onRowValue;
                }

                if (mTotalPrice >= 0)
                {
                    onRowCol = "totalprice";
                    onRowValue = mTotalPrice;
                    row[onRowCol] = onRowValue;
                }

                if (mOrderLineID != null)
                {
                    onRowCol = "orderlineid";
                    onRowValue = mOrderLineID;
                    row[onRowCol] = onRowValue;
                }

                if (mExternalProductName != null)
                {
                    onRowCol = "externalproductname";
                    onRowValue = mExternalProductName;
                    row[onRowCol] = onRowValue;
                }

                // omitfrominvoice has no unset state and is written for every product.
                onRowCol = "omitfrominvoice";
                onRowValue = this.OmitFromInvoice;
                row[onRowCol] = onRowValue;
            }
            catch (Exception e)
            {
                this.Log.LogErr("Exception caught when setting \"{0}\" property of product BO to \"{1}\": {2}", onRowCol, onRowValue.ToString(), e.ToString());
                RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                mLastErr = ConversionErrorType.Unexpected;
                return null;
            }

            //now add all inputs to the product
            int inputErrCount = 0;
            int inputOkCount = 0;
            // There is one status slot per entry of mInputs, including null entries. Every slot
            // starts as Unknown and is overwritten below, so after the loop each index reports
            // that input's result.
            mLastInputErrs = new ConversionErrorType[mInputs.Count];

            {
                for (int i = 0; i < mLastInputErrs.Length; i++)
                {
                    mLastInputErrs[i] = ConversionErrorType.Unknown;
                }
            }

            {
                int i;
                ProductInfo.ProductInput input;
                IConvertProductInput convertInput;   //we cast to IConvertProductInput at the opposite end of this loop using this temp variable
                IBusinessObj inputBo;

                // Each input adds its own row under mLastBO, and its status goes directly into
                // mLastInputErrs[i]. A cancel stops the loop and removes the product. Any other
                // failure is counted and the loop moves on to the next input.
                for (i = 0; i < mInputs.Count; i++)
                {
                    input = mInputs[i] as ProductInfo.ProductInput;

                    if (input != null)
                    {
                        try
                        {
                            convertInput = (Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertProductInput)input.InputObj; //this is the cast we depend on working - we already checked it at the top of AddProductToCart

                            inputBo = convertInput.AddProductInputToOrder(order, mLastBO, check, out mLastInputErrs[i]);

                            if (mLastInputErrs[i] == ConversionErrorType.Cancelled)
                            {
                                RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                                mLastErr = ConversionErrorType.Cancelled;
                                err = mLastErr;
                                return null;
                            }
                            else if (mLastInputErrs[i] != ConversionErrorType.Ok)
                            {
                                this.Log.LogErr("Error adding input {0} to product with product tag \"{1}\" (BO product id = {2}) for order with id = {3}", i, mProductNameTag, mLastBO.Id, order.Id);
                                inputErrCount++;
                            }
                            else
                            {

                                // Flags are merged into the input row only after the input
                                // converted Ok. For example, Flags 0x4 combined with a stored
                                // value of 0x1 writes 0x5, and a null or DBNull stored value
                                // writes 0x4.
                                if (input.Flags != 0)
                                {
                                    try
                                    {
                                        int flags = input.Flags;

                                        {
                                            object dbFlagsValue = ((IRow)inputBo)["ProductInputFlags"];

                                            if (dbFlagsValue != null && !Convert.IsDBNull(dbFlagsValue))
                                            {
                                                flags |= (int)dbFlagsValue; //this is for completeness, this case is not expected since it comes from alteredness which is default null and writtenz by the object so there is little room for misconfiguration, for example setting a primarily write only flag
                                            }
                                        }

                                        ((IRow)inputBo)["ProductInputFlags"] = flags;
                                        inputOkCount++;
                                    }
                                    catch (Exception e)
                                    {
                                        this.Log.LogErr("Error setting product input flags on input {0} to product with product tag \"{1}\" (BO product id = {2}) for order with id = {3}: {4}", i, mProductNameTag, mLastBO.Id, order.Id, e.ToString());
                                        // A flag write failure downgrades the input to
                                        // NotAllChildrenConvertedOk and counts it as an error,
                                        // even though its row was added.
                                        mLastInputErrs[i] = ConversionErrorType.NotAllChildrenConvertedOk;
                                        inputErrCount++;
                                    }
                                }
                                else
                                {
                                    inputOkCount++;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            mLastInputErrs[i] = ConversionErrorType.Unexpected;
                            this.Log.LogErr("Exception caught when adding input {0} to product with product tag \"{1}\" (BO product id = {2}) for order with id = {3}: {4}", i, mProductNameTag, mLastBO.Id, order.Id, e.ToString());
                            inputErrCount++;
                        }
                    }
                    else
                    {
                        // An entry that is not a ProductInput counts as Ok but does not raise
                        // inputOkCount. With only such entries, or no inputs at all, both counts
                        // stay zero and the product reports Ok.
                        mLastInputErrs[i] = ConversionErrorType.Ok;
                    }
                }
            }

            // The product is rolled back only when no input succeeded. For example, with three
            // inputs of which one fails, the row is kept and err is NotAllChildrenConvertedOk.
            // With three inputs that all fail, the row is removed and null is returned.
            if (inputErrCount > 0)
            {//some input had a problem
                mLastErr = ConversionErrorType.NotAllChildrenConvertedOk;
                err = mLastErr;

                if (inputOkCount == 0)
                {
                    ConversionErrorType[] inputErrs = mLastInputErrs;
                    mLastInputErrs = null; //must clear to prevent removal from doing new conversion processing

                    RemoveProductBO(productInserter, ref mLastOrder, ref mLastBO);
                    // The per-input results are restored after the removal so that callers can
                    // still see which inputs failed, even though the product itself was rolled
                    // back.
                    mLastInputErrs = inputErrs;
                    return null;
                }
            }
            else
            {//else continue and report ok
                mLastErr = ConversionErrorType.Ok;
                err = mLastErr;
            }

            //apply post-product inserters
            ProcessInserterPlugIns(order, Definition.PostProductInserters);

            //everythings's ok
            return mLastBO;
        }

        /// <summary>
        /// Deletes the cached product row from the cached order, then clears all cached state.
        /// Nothing is deleted unless both mLastOrder and mLastBO are set.
        /// </summary>
        public void RemoveObjectFromOrder()
        {
            if (mLastOrder != null && mLastBO != null)
            {
                BOInserters.IInsertProduct productInserter = null;

                try
                {
                    // An exception from creating the inserter or from the removal is logged and
                    // rethrown. In that case DumpCachedBOReferences at the end is skipped, and the
                    // cache still points at the row.
                    productInserter = new Velneto.RetailPlatform.BusinessObjects.Inserters.ProductInserter();
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught in ProductInfo.RemoveObjectFromoOrder, when creating ProductInserter (yes, when creating ProductInserter in RemoveProductFromOrder): {0}", e.ToString());
                    throw; //rethrow
                }

                try
                {
                    productInserter.RemoveProduct(mLastOrder, mLastBO);
                }
                catch (Exception e)
                {
                    this.Log.LogErr("Exception caught in ProductInfo.RemoveObjectFromOrder, when calling ProductInserter.RemoveProduct: {0}", e.ToString());
                    throw; //rethrow
                }
            }

            //we always need this
            DumpCachedBOReferences(false);
        }

        /// <summary>The product row of the database order this product was loaded from (ShoppingCart.LoadFromOrderSynchronously), as ProductBO.</summary>
        internal void LoadedFromProductBO(IBusinessObj product)
        {
            // Only mLastBO is set here, not mLastOrder. RemoveObjectFromOrder therefore does
            // nothing for a loaded product until an order is cached by a later AddObjectToOrder
            // call.
            mLastBO = product;
        }

        /// <summary>
        /// Resets the cache to the state before any conversion, with mLastErr back to Unknown. The
        /// child collections are always told to forward. The edit helpers get the caller's flag,
        /// and the inputs are cleared only when bForwardCallToUpstreamObjects is true.
        /// </summary>
        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastOrder = null;
            mLastBO = null;
            mLastErr = ConversionErrorType.Unknown;
            mLastInputErrs = null;

            //make sure our cached references and intermediate state are dumped along with our own
            if (mCalendarMonths != null)
            {
                mCalendarMonths.DumpCachedBOReferences(true);
            }
            if (mQRCodes != null)
            {
                mQRCodes.DumpCachedBOReferences(true);
            }
            //VSTS 4857
            if (mEIAOrderLineProdAttributes != null)
            {
                mEIAOrderLineProdAttributes.DumpCachedBOReferences(true);
            }
            //VSTS 4857
            //VSTS 4858
            if (mCreativeContent != null)
            {
                mCreativeContent.DumpCachedBOReferences(true);
            }
            //VSTS 4858
            if (mCharges != null)
            {
                mCharges.DumpCachedBOReferences(true);
            }
            if (mModifiers != null)
            {
                mModifiers.DumpCachedBOReferences(true);
            }

            DumpHelperCachedBOReferences(bForwardCallToUpstreamObjects);

            if (bForwardCallToUpstreamObjects)
            {
                //call it on any IConvertProjudctInput inputs as well
                for (int i = 0; i < mInputs.Count; i++)
                {
                    // Entries are cast softly here because this can run without a prior successful
                    // AddObjectToOrder. Inputs that are null or not convertible are simply
                    // skipped.
                    ProductInfo.ProductInput input = mInputs[i] as ProductInfo.ProductInput;

                    if (input != null)
                    {
                        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertProductInput convertInput = input.InputObj as Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertProductInput;

                        if (convertInput != null)
                        {
                            convertInput.DumpCachedInputBOReferences(true);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds the error from the most recent AddObjectToOrder call, or Unknown once the cache
        /// has been cleared. A cancelled call may leave the previous value in place.
        /// </summary>
        public ConversionErrorType LastConversionError
        { //only available just after last command error, until the next one is performed
            get
            {
                return mLastErr;
            }
        }
    }
}
