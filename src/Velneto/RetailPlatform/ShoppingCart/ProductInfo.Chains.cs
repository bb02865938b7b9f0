/*
 * Builds the image transform chains that render a product, and prepares the product and its inputs
 * for conversion into an order. PrepareForConversion runs once per order: it asks each input that
 * can prepare itself, and records one error per input that GetLastConversionErrorForInput answers
 * later. FrameworkGetChain and GetChain2 build a chain in two parts. The first part is a hole
 * filler for service prints without a CTS file, or else a CTS compose, with a wrap added when the
 * product is wrapped. After it come the helpers' post-product edits, an optional reorienting
 * rotation and a color conversion. Transforms are reference counted: each local reference is
 * released in a finally block unless it is passed on as the return value, so callers own one
 * reference to the chain they receive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.BusinessObjects.Inserters;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;

namespace Velneto.RetailPlatform.ShoppingCart
{
    public partial class ProductInfo : IProductInfo24, IProductInfo23, IProductInfo22, IProductInfo21, IProductInfo20,
        IProductInfo19, IProductInfo18, IProductInfo17, IProductInfo16, IProductInfo15, IProductInfo14, IProductInfo13,
        IProductInfo12, IProductInfo11, IProductInfo10, IProductInfo9, IProductInfo8, IProductInfo7, IProductInfo6,
        IProductInfo5, IProductInfo4, IProductInfo3, IProductInfo2, IProductInfo,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IHaveMetadataOnImageItems,
        Velneto.RetailPlatform.Imaging.Transforms.IGetChains,
        Velneto.RetailPlatform.ShoppingCart.Conversion.ILoadFromBusinessObject,
        Velneto.RetailPlatform.ShoppingCart.Conversion.ISummarize,
        Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage,
        Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage3,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertProduct,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertToROXObject,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertToROXOrderedItem,
        Velneto.RetailPlatform.ShoppingCart.Conversion.ILoadFromROXObject<ROX.Product>,
        Velneto.RetailPlatform.Imaging.ImageObjects.IImageDataSupplier,
        ISupportBorderEdit,
        Velneto.RetailPlatform.CommonDefs.IPersistentObject,
        Velneto.RetailPlatform.CommonDefs.IPersistentObject3,
        Velneto.RetailPlatform.CommonDefs.IResource,
        Velneto.RetailPlatform.Input.IRenderable,
        Velneto.RetailPlatform.Input.IRenderableNeedsABoost,
        IShoppingCartItemInternal,
        IShoppingCartItem2,
        IShoppingCartItem,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertObject,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IPrepareForConversion,
        INet2RetailShoppingCartItem
    {
    #region Implementation of Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertProduct

    // Returns null on every path; the outcome travels through err and is also kept in mLastErr and
    // mLastInputErrs, which later calls read.
    public IBusinessObj PrepareForConversion(IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err)
    {
        // A cancelled check turns a still-unknown product error into a cancellation, so the
        // product then reports cancelled instead of unknown.
        if (check.ConversionCancelled) {
            if (mLastErr == ConversionErrorType.TemporarilyUnknown)
                mLastErr = ConversionErrorType.ConversionCancelledError;
            err = ConversionErrorType.ConversionCancelledError;
            return null;
        }

        //
        // If we were asked to pre-convert for this object last, just return
        if (mLastOrder != null && object.ReferenceEquals(mLastOrder, order)) {
            // The order is compared by reference, so a repeat call for the same order returns the
            // stored error without preparing the inputs again.
            err = mLastErr;
            return null;
        }

        //
        // Remember this request, and indicate we haven't finished
        mLastOrder = order;
        // DataLoss stands until the loop finishes, so if anything escapes this method, a later
        // call for the same order returns DataLoss instead of redoing the work.
        mLastErr = ConversionErrorType.DataLoss;
        err = mLastErr;

        // One slot per input present now; GetLastConversionErrorForInput answers None for indices
        // past the end of this array.
        mLastInputErrs = new ConversionErrorType[mInputs.Count];
        for (int i = 0; i < mLastInputErrs.Length; i++)
            mLastInputErrs[i] = ConversionErrorType.TemporarilyUnknown;

        int totalBadInputs = 0;
        for (int i = 0; i < mInputs.Count; i++) {
            // Null slots, and inputs whose object does not implement IPrepareForConversion, are
            // recorded as None.
            IPrepareForConversion input = mInputs[i] == null ? null : (mInputs[i] as ProductInput).InputObj as IPrepareForConversion;
            if (input != null) {
                try {
                    // The input writes its error straight into its own slot through the out
                    // argument.
                    input.PrepareForConversion(order, check, out mLastInputErrs[i]);
                    // A cancellation from any input stops the loop at once and leaves the later
                    // slots TemporarilyUnknown. It also clears mLastOrder, so the next call for
                    // this order starts over.
                    if (mLastInputErrs[i] == ConversionErrorType.ConversionCancelledError) {
                        mLastOrder = null;
                        mLastErr = ConversionErrorType.ConversionCancelledError;
                        err = mLastErr;
                        return null;
                    }
                    // Any other error is logged and counted, but the remaining inputs are still
                    // prepared.
                    if (mLastInputErrs[i] != ConversionErrorType.None)
                    {
                        Log.LogErr("Error from PrepareForConversion for input {0} to product with product tag \"{1}\" for order with id = {2}",
                            i, mProductNameTag, order.Id);
                        ++totalBadInputs;
                    }
                }
                catch (Exception e) {
                    // An input that throws is recorded as DataLoss in its slot and counted like an
                    // input that returned an error.
                    mLastInputErrs[i] = ConversionErrorType.DataLoss;
                    Log.LogErr("Exception caught in PrepareForConversion for input {0} to product with product tag \"{1}\" for order with id = {2}: {3}", 
                        i, mProductNameTag, order.Id, e.ToString());
                    ++totalBadInputs;
                }
            }
            else {
                mLastInputErrs[i] = ConversionErrorType.None;
            }
        }

        // Example: with three inputs, where the second returns an error and the third throws,
        // totalBadInputs is 2 and the product error is InputErrors; with no bad inputs it is None.
        if (totalBadInputs > 0)
        {
            mLastErr = ConversionErrorType.InputErrors;
            err = mLastErr;
        }
        else {
            mLastErr = ConversionErrorType.None;
            err = mLastErr;
        }

        return null;
    }

    // The index is checked against MaxNumberOfInputs, not against the number of inputs present.
    // Example: with MaxNumberOfInputs 4 and two inputs prepared, index 3 returns None and index 4
    // throws; before any preparation, every valid index returns TemporarilyUnknown.
    public ConversionErrorType GetLastConversionErrorForInput(int index)
    {
        if (index < 0) {
            throw new ArgumentOutOfRangeException("index", "Negative value " + index + " passed to ProductInfo.GetLastConversionErrorForInput");
        }
        else if (index >= MaxNumberOfInputs) {
            throw new ArgumentOutOfRangeException("index",
                "Index " + index + " passed to ProductInfo.GetLastConversionErrorForInput, when max number of inputs for product is " + MaxNumberOfInputs);
        }

        if (mLastInputErrs == null)
            return ConversionErrorType.TemporarilyUnknown;
        else if (index >= mLastInputErrs.Length)
            return ConversionErrorType.None;
        else
            return mLastInputErrs[index];
    }

    #endregion

        #region Implementation of Velneto.RetailPlatform.Imaging.Transforms.IGetChains
        /// <summary>
        /// Indicates whether this product supplies a chain; bundles do not.
        /// </summary>
        public bool SuppliesChain {
            // Throws while Definition is null, and returns false exactly when the definition is a
            // bundle; FrameworkGetChain likewise returns no chain for bundles.
            get {
                if (Definition == null)
                    throw new Exception("You cannot find out if this supplies a chain before setting the ProductTag property");
                if (Definition.IsABundle == false)
                    return true;
                else
                    return false;
            }
        }
        #endregion Implementation of Velneto.RetailPlatform.Imaging.Transforms.IGetChains

    #region Implementation of Velneto.RetailPlatform.Input.IRenderable

        // images are not returned by getImage, see getChain instead
        public System.Drawing.Image GetImage(UInt32 maxSize) {
            // Always throws; a product is rendered through its chain instead.
            throw new NotImplementedException("ProductInfo implements IRenderable.GetChain instead of IRenderable.GetImage");
        }

        // Builds the full chain (first part plus post-product edits) with no kept list, no
        // fulfillment mode and no client data; the caller must Release the result.
        public Velneto.RetailPlatform.Imaging.Transforms.ITransform GetChain(string colorSpace, Velneto.RetailPlatform.Imaging.Common.ImageSize res, string editExclusions) {
            return FrameworkGetChain(colorSpace, res, editExclusions, true, false, false, null);
        }
        // end of Implementation of Velneto.RetailPlatform.Input.IRenderable
    #endregion
        
        /// <summary>
        /// Same as GetChain(), except that it always builds a new CTS compose transform for non-service-print
        /// products, and uses the preview CTS file when the product definition has one.
        /// </summary>
        /// <returns></returns>
        public ITransform GetChain2(string colorSpace, ImageSize res, string editExclusions)
        {
            // Unlike FrameworkGetChain, this never reuses mTransformChain or passes the request to
            // the transform host thread, and it builds a new compose transform instead of taking
            // one from the pool.
            ITransform ctsCompose = null;
            ITransform ret = null;

            try
            {
                string ctsfile = Definition.CtsFileName;

                string previewFilename = Definition.PreviewCtsFileName;

                // A compose transform is made for non-service prints, and for service prints that
                // have a preview CTS file; a non-empty preview file name replaces the CTS file
                // name.
                if (!Definition.IsServicePrint || ((previewFilename != null) && (0 < previewFilename.Length)))
                {
                    ctsCompose = new SuperSecretCtsComposeTransform();
                    // This AddRef pairs with the Release in finally; GetPrefixChain takes its own
                    // reference when it uses the compose transform, so the Release here does not
                    // drop the one the returned chain holds.
                    ctsCompose.AddRef();
                    if ((previewFilename != null) && (0 < previewFilename.Length))
                        ctsfile = previewFilename;
                }
                // The list is not kept and the chain is not built for fulfillment.
                ret = GetChain_internal(ctsCompose, ctsfile, colorSpace, res, editExclusions, false, false, null);
            }
            finally
            {
                if (ctsCompose != null)
                {
                    ctsCompose.Release();
                    ctsCompose = null;
                }
            }

            return ret;
        }


        // bFullChain chooses between the whole chain and the post-product edits alone. bKeepList
        // makes GetPostProductEditChain keep its TransformList in mXformList. bForFulfillment goes
        // to that list and changes whether the reorient step runs when there are no edits. Returns
        // null when the product has no definition or is a bundle.
        public ITransform FrameworkGetChain(string colorSpace, ImageSize res, string editExclusions,
            bool bFullChain, bool bKeepList, bool bForFulfillment, Object clientData)
        {
            //
            // If there's already a chain, just use it
            if (mTransformChain != null) {
                // A cached chain is handed out with an extra reference, so the caller's Release
                // leaves the cache intact; it is returned whatever colorSpace, res and
                // editExclusions are asked for.
                mTransformChain.AddRef();
                return mTransformChain;
            }

            if (Definition == null) {
                Log.LogErr("ProductInfo.GetChain called before ProductTag has been set");
                return null;
            }
            if (Definition.IsABundle) {
                return null;
            }

            //
            // Let the transform host thread build the chain when it is set up to do so

            if (TransformHostThread.DoesGetChain) {
                // When the transform host thread builds chains, the whole request, with all flags
                // and client data, is passed to it and its result is returned as is.
                return TransformHostThread.FrameworkGetChain(this, colorSpace, res, editExclusions, bFullChain, bKeepList, bForFulfillment, clientData);
            }

            // normal GetChain processing

            ITransform    ctsCompose    = null;
            ITransform    ret            = null;
            ITransform    postEditTail = null;

            try {
                if (bFullChain) {
                    // Service prints take no compose transform from the pool; GetPrefixChain gives
                    // them a hole filler when the CTS file name is empty.
                    if (!Definition.IsServicePrint)
                        ctsCompose = TransformPool.CheckOut("PI_CtsCompose");

                    string ctsfile = Definition.CtsFileName;

                    ret = GetChain_internal(ctsCompose, ctsfile, colorSpace, res, editExclusions, bKeepList, bForFulfillment, clientData);
                }
                else {
                    // The first out argument receives the edit chain's input end and the second,
                    // returned as ret, its output end; the input end's reference is released in
                    // finally because only the output end goes to the caller.
                    GetPostProductEditChain(colorSpace, res, editExclusions, bKeepList, bForFulfillment,
                        out postEditTail, out ret, -1, -1);
                }
            }
            finally {
                if (ctsCompose != null) {
                    ctsCompose.Release();
                    ctsCompose = null;
                }
                if (postEditTail != null) {
                    postEditTail.Release();
                    postEditTail = null;
                }
            }

            return ret;
        }

        // Joins the first part to the post-product edit chain and returns the output end with one
        // reference owned by the caller. Any failed step or exception returns null, and finally
        // releases every reference not handed out.
        private ITransform GetChain_internal(ITransform ctsCompose, string ctsfile, string colorSpace, ImageSize res,
            string editExclusions, bool bKeepList, bool bForFulfillment, Object clientData)
        {
            ITransform    ret            = null;
            ITransform    postPreView = null;
            ITransform    prefixTail    = null;
            ITransform    postEditTail = null;
            ITransform    postEditHead = null;

            try {
                /// GetPrefixChain sets up a hole-filler or cts-compose
                double firstInputWidth = -1, firstInputHeight = -1;
                // GetPrefixChain overwrites the -1 values with 0 before setting anything up; the
                // size it reports lets AddPostProductRotate choose an orientation without
                // rendering the first input again.
                prefixTail = GetPrefixChain(ctsCompose, ctsfile, colorSpace, res, out firstInputWidth, out firstInputHeight);
                if (prefixTail == null)
                    return null;

                // postEditTail receives the edit chain's input end and postEditHead its output
                // end.
                if (!GetPostProductEditChain(colorSpace, res, editExclusions, bKeepList, bForFulfillment,
                    out postEditTail, out postEditHead, firstInputWidth, firstInputHeight))
                    return null;


                // if post product edits exist
                if (postEditTail != null) {
                    // The edit chain's input end reads from the first part, and its output end
                    // becomes the result; nulling the local keeps finally from releasing the
                    // reference being returned.
                    postEditTail.SetSource(postPreView != null ? postPreView : prefixTail);

                    ret = postEditHead;
                    postEditHead = null;
                }
                else {
                    // With no edits, the first part itself is returned, and the local that held it
                    // is nulled so its reference passes to the caller.
                    ret = postPreView != null ? postPreView : prefixTail;
                    if (postPreView != null)
                        postPreView = null;
                    else
                        prefixTail = null;
                }
            }
            catch (Exception e) {
                Log.LogErr("Exception caught in ProductInfo.GetChain_internal for product \"{0}\": {1}", mProductNameTag, e.ToString());
                return null;
            }
            finally {
                if (postEditTail != null)
                    postEditTail.Release();
                if (postEditHead != null)
                    postEditHead.Release();
                if (prefixTail != null)
                    prefixTail.Release();
                if (postPreView != null)
                    postPreView.Release();
            }

            return ret;
        }

        // Orients the page to match the canvas, a portrait canvas pairing the page's smaller side
        // with the width, then compares the two aspect ratios for exact equality. Example: a
        // canvas 4 by 6 with a page 7 by 5 gives a product width of 5 and height of 7. An empty
        // CTS file name always answers false.
        private bool NeedHoleFillerToScaleCTSCanvasToProduct(string ctsfile) {
            if (String.IsNullOrEmpty(ctsfile))
                return false;

            double productWidth = Definition.CanvasWidth < Definition.CanvasHeight
                ? Math.Min(Definition.PageWidth, Definition.PageHeight)
                : Math.Max(Definition.PageWidth, Definition.PageHeight);
            double productHeight = Definition.CanvasWidth < Definition.CanvasHeight
                ? Math.Max(Definition.PageWidth, Definition.PageHeight)
                : Math.Min(Definition.PageWidth, Definition.PageHeight);

            if (Definition.CanvasWidth / Definition.CanvasHeight == productWidth / productHeight)
                return false;

            return true;
        }
        // Takes a hole filler from the pool, makes it crop to fill with the default background
        // color, and attaches source. The pool's reference goes to the caller; if the transform is
        // not a HoleFillerTransform, or anything throws, finally releases it and null is returned.
        private ITransform GetHoleFillerToScaleCTSCanvasToProduct(ITransform source) {
            ITransform holeFiller = null;
            ITransform ret = null;

            try {
                holeFiller = TransformPool.CheckOut("PI_HoleFiller");
                HoleFillerTransform hf = holeFiller as HoleFillerTransform;
                if (hf == null) {
                    Log.LogErr("ProductInfo.GetHoleFillerToScaleCTSCanvasToProduct has an ITransform that is not a HoleFillerTransform for product: \"{0}\"", mProductNameTag);
                    return null;
                }

                hf.CropToFill = true;
                hf.ProductIdentifier = mProductNameTag;

                //
                // TEMP HACK for default background color (in case we don't call this.SetBackgroundColor() again)
                hf.SetBackgroundColor(msBackgroundColor0, msBackgroundColor1, msBackgroundColor2);

                hf.SetSource(source);
                
				//test here for product orientation.
				//swap orientations if product orientation
				//and canvas orientation are different
				if ((Definition.CanvasWidth < Definition.CanvasHeight && Definition.PageWidth > Definition.PageHeight) || (Definition.CanvasWidth > Definition.CanvasHeight && Definition.PageWidth < Definition.PageHeight))
				{  
                    // Runs only when the canvas and page orientations differ, such as a portrait
                    // canvas on a landscape page; a square canvas or page matches neither test.
                    hf.SetupHoleFiller(true);
				}
                // Ownership passes to the caller; nulling the local keeps finally from releasing
                // it.
                ret = holeFiller;
                holeFiller = null;
            }
            catch (Exception e) {
                Log.LogErr("Exception caught in ProductInfo.GetHoleFillerToScaleCTSCanvasToProduct for product \"{0}\": {1}", mProductNameTag, e.ToString());
                return null;
            }
            finally {
                if (holeFiller != null)
                    holeFiller.Release();
            }

            return ret;
        }

        // Builds the chain's first part and reports the size of the first input it lays out. A
        // service print with no CTS file gets a pooled hole filler, or nothing at this step if it
        // is wrapped; any other product has the given compose transform set up from the CTS file.
        // A wrapped product then gets the wrap set up on top.
        private ITransform GetPrefixChain(ITransform ctsCompose, string ctsfile, string colorSpace, ImageSize res, out double firstInputWidth, out double firstInputHeight) {
            // Zero marks an unknown size; AddPostProductRotate treats zero or less as unknown and
            // measures the first input itself.
            firstInputWidth = 0.0;
            firstInputHeight = 0.0;
            ITransform ret = null;
            ITransform prefixTail = null;

            try {
                if (Definition.IsServicePrint  &&  (null == ctsfile  ||  0 >= ctsfile.Length)) {
                    if (!IsWrapped) {
                        prefixTail = TransformPool.CheckOut("PI_HoleFiller");
                        if (!SetupHoleFiller(prefixTail, res, null, out firstInputWidth, out firstInputHeight)) {
                            return null;
                        }
                    }
                }
                else {
                    //
                    // make sure the label gets defined in the transform pool
                    //
                    if (!msCtsAutoRotateFixApplied) {
                        // The flag is set before the attempt, so the checkout is tried once even
                        // if it fails. The checkout only has to define the label in the pool, so
                        // the transform is released at once, and a failure is only a warning.
                        msCtsAutoRotateFixApplied = true;
                        ITransform dummy = null;
                        try {
                            dummy = TransformPool.CheckOut("PI_CtsAutoRotateFix");
                        }
                        catch (Exception e) {
                            Log.LogWarn("Could not check transform with label \"PI_CtsAutoRotateFix\" out of transform pool.  This may mean that auto-rotation is not handled properly when previewing CTS based products: {0}", e.ToString());
                        }
                        finally {
                            if (dummy != null) {
                                dummy.Release();
                                dummy = null;
                            }
                        }
                    }

                    //
                    // consume the passed in reference on CtsCompose..
                    prefixTail = ctsCompose;
                    // The caller keeps and releases its own reference to ctsCompose, so an extra
                    // one is taken here; finally releases it if setup fails, and otherwise it is
                    // returned.
                    prefixTail.AddRef();
                    if (!SetupCtsCompose(prefixTail, ctsfile, res, null, out firstInputWidth, out firstInputHeight)) {
                        return null;
                    }
                }

                if (IsWrapped) {
                    // Passed by ref because the wrap may replace prefixTail with a new tail and
                    // change the first input's size.
                    if (!SetupProductWrap(ref prefixTail, res, null, ref firstInputWidth, ref firstInputHeight)) {
                        return null;
                    }
                }

                ret = prefixTail;
                prefixTail = null;
            }
            catch (Exception e) {
                if (Definition.IsServicePrint) {
                    Log.LogErr("Exception while setting up hole filler{0} for product \"{1}\": {2}",
                        IsWrapped ? " (or product wrap)" : "", mProductNameTag, e.ToString());
                }
                else {
                    Log.LogErr("Exception while setting up CTS compose{0} for product \"{1}\": {2}",
                        IsWrapped ? " (or product wrap)" : "", mProductNameTag, e.ToString());
                }

                return null;
            }
            finally {
                if (prefixTail != null) {
                    prefixTail.Release();
                    prefixTail = null;
                }
            }

            return ret;
        }

        #region IConvertToROXOrderedItem Members

        // Collects the transforms of every in-chain helper in mHelpers into one TransformList and
        // makes a chain from it, with a reorient added at its input end. Without helper
        // transforms, the outputs hold only a reorient and a color conversion, or stay null.
        // Returns false only when an exception occurs, after releasing any partial results.
        protected bool GetPostProductEditChain(string colorSpace, ImageSize res, string editExclusions, bool bKeepList,
            bool bForFulfillment, out ITransform editHead, out ITransform editTail,
            double firstInputWidth, double firstInputHeight)
        {
            editHead = null;
            editTail = null;
            TransformList list = null;
            try {
                if (mHelpers != null)
                {
                    foreach (DictionaryEntry de in mHelpers)
                    {
                        IImageEditHelper helper = de.Value as IImageEditHelper;
                        if (helper != null && helper.InChain)
                        {
                            // The list is created only when the first in-chain helper is found.
                            if (list == null) {
                                list = new TransformList();
                                list.IsForFulfillment = bForFulfillment;
                            }
                            ((IInitTransforms)helper).IdentifyTransforms(list, res, editExclusions);
                        }
                    }

                    if (list != null && list.Count > 0) {
                        // editTail receives the chain made from the list, and editHead its head,
                        // whose source GetChain_internal connects to the first part.
                        editTail = list.MakeChain(colorSpace, ColorSpaceNames.Srgb8);
                        editHead = GetHeadOfChain(editTail);

                        // The reorient is placed in front of the edits before any helper
                        // initializes its transforms.
                        AddPostProductRotate(ref editHead, ref editTail, bForFulfillment, firstInputWidth, firstInputHeight);

                        // With several helpers, InitTransforms runs in the order
                        // msEditHelperComparer gives, while IdentifyTransforms above ran in the
                        // SortedList's key order; a single helper needs no sort.
                        if (mHelpers.Count > 1) {
                            ArrayList helperList = new ArrayList(mHelpers.Count);
                            foreach (DictionaryEntry de in mHelpers) {
                                helperList.Add(de.Value);
                            }
                            helperList.Sort(msEditHelperComparer);
                            foreach (IImageEditHelper helper in helperList) {
                                if (helper != null && helper.InChain)
                                {
                                    ((IInitTransforms)helper).InitTransforms(list, res, editExclusions);
                                }
                            }
                        }
                        else if (mHelpers.Count == 1) {
                            foreach (DictionaryEntry de in mHelpers)
                            {
                                IImageEditHelper helper = (IImageEditHelper)de.Value;
                                if (helper != null && helper.InChain)
                                {
                                    ((IInitTransforms)helper).InitTransforms(list, res, editExclusions);
                                }
                            }
                        }
                    }
                }

                // Only when no helper supplied transforms are a rotate and then a color conversion
                // added here, each of them optional.
                if (list == null || list.Count == 0) {
                    AddPostProductRotate(ref editHead, ref editTail, bForFulfillment, firstInputWidth, firstInputHeight);
                    AddColorConvert(ref editTail, colorSpace);
                }
            }
            catch (Exception e) {
                Log.LogErr("Exception caught in ProductInfo.GetPostProductEditChain for product \"{0}\": {1}", mProductNameTag, e.ToString());
                if (editHead != null) {
                    editHead.Release();
                    editHead = null;
                }
                if (editTail != null) {
                    editTail.Release();
                    editTail = null;
                }
                if (list != null) {
                    list.Dispose();
                    list = null;
                }

                return false;
            }
            finally {
                // With bKeepList, this list replaces any earlier mXformList, which is disposed
                // first. After a caught exception list is already null, so mXformList ends up
                // null.
                if (bKeepList) {
                    if (mXformList != null) {
                        mXformList.Dispose();
                        mXformList = null;
                    }
                    mXformList = list;
                    list = null; // dont dipose list at end of method, just because we are taking it off the stack
                }

                if (list != null) {
                    list.Dispose();
                    list = null;
                }
            }

            return true;
        }
        // Adds a reorient transform when the first input's orientation differs from that of the
        // product's main hole, so the image stays right side up. Nothing is added when
        // KeepImageRightSideUp is off, the definition forbids rotation, or the product is wrapped.
        // For fulfillment, nothing is added when there are no edits.
        protected void AddPostProductRotate(ref ITransform editHead, ref ITransform editTail, bool bForFulfillment,
            double firstInputWidth, double firstInputHeight)
        {
            if (KeepImageRightSideUp == false)
                return;

            if (Definition.ProductRotateAllowed == false)
                return;

            if (IsWrapped)
                return;

            // Special handling when we are called for preview or other non-fulfillment
            //   chain-gathering purposes and there are no post-product operators.  In that
            //   case, there may be a cropbox move, but the transform graph is not created
            //   when the product is selected as the current product, so we have to make
            //   a fake graph here to see if a reorientation is applicable.
            if (editHead == null) {
                if (bForFulfillment)
                    return;
            }

            // When no size was reported, the first input's own low-resolution sRGB chain is built
            // just to measure it and is then released; with no usable first input, or no positive
            // size, no rotation is added.
            if (firstInputWidth <= 0.0  ||  firstInputHeight <= 0.0) {
                if (mInputs.Count < 1)
                    return;

                ProductInput productInput = mInputs[0] as ProductInput;
                if (productInput == null)
                    return;

                IRenderable input = productInput.InputObj as IRenderable;
                if (input == null)
                    return;

                ITransform dummyChain = null;
                try {
                    dummyChain = input.GetChain(ColorSpaceNames.Srgb8, ImageSize.Low, null);

                    if (dummyChain != null)
                        GetImageWidthAndHeight(dummyChain, out firstInputWidth, out firstInputHeight);
                    
                    if (firstInputWidth <= 0.0  ||  firstInputHeight <= 0.0)
                        return;
                }
                finally {
                    if (dummyChain != null) {
                        dummyChain.Release();
                        dummyChain = null;
                    }
                }
            }

            //
            // Detect if the cropped output appears to be in a different orientation than the
            // composed original.  Apply an additional rotation after all other edits.
            double masterWidth = 0.0;
            double masterHeight = 0.0;
            // The master size is the first hole's composition fractions times the canvas size, or
            // else the main hole size, swapped when the definition marks its dimensions as
            // reversed. Example: fractions 0.5 by 1.0 on a 6 by 4 canvas give a 3 by 4 master,
            // which is portrait.
            if (Definition.HasImageHoleInformation) {
                masterWidth  = Definition.GetImageHoleCompositionWidth (0) * Definition.CanvasWidth;  
                masterHeight = Definition.GetImageHoleCompositionHeight(0) * Definition.CanvasHeight; 
            } else {
                if (Definition.HoleDimensionsReversed) {
                    masterWidth  = Definition.MainHoleHeight;
                    masterHeight = Definition.MainHoleWidth;
                }
                else {
                    masterWidth  = Definition.MainHoleWidth;
                    masterHeight = Definition.MainHoleHeight;
                }
            }

            //
            // If the output needs to be rotated appropriately for its crop box aspect ratio...
            if ((firstInputWidth < firstInputHeight && masterWidth > masterHeight)  ||
                (firstInputWidth > firstInputHeight && masterWidth < masterHeight)) 
            {
                // Rotation needs a strict mismatch: a 6 by 4 input in the 3 by 4 master above is
                // rotated, while a square input or a square master never is.
                ITransform newTail = null;
                try {
                    newTail = TransformPool.CheckOut("PI_Reorient");
                    if (newTail == null) {
                        Log.LogWarn("In ProductInfo.FrameworkGetChain, TransformPool.CheckOut(\"PI_Reorient\") returned null -- composition may not display right-side-up");
                    }
                    else {
                        IMXREORIENTOPERATIONCTRLLib.IImxReorientOperation reorient = newTail.Xform as IMXREORIENTOPERATIONCTRLLib.IImxReorientOperation;

                        // Service prints and composed products use different rotate operations and
                        // record different PostProductOrientation values; setting that property
                        // marks the product dirty.
                        if (Definition.IsServicePrint) {
                            reorient.Orientation  = IMXREORIENTOPERATIONCTRLLib.ImxOrientation.ImxRotateRight;                            
                            PostProductOrientation = Orientation.RightTopOriented1;
                        }
                        else {
                            reorient.Orientation = IMXREORIENTOPERATIONCTRLLib.ImxOrientation.ImxRotateRight90;
                            PostProductOrientation = Orientation.RightTopOriented2;
                        }
                            

                        // With edits present, the reorient becomes the new input end: the old head
                        // reads from it, and the reference held for the old head is released.
                        // Without edits, the reorient is both ends, so it takes a second reference
                        // for editTail.
                        if (editHead != null) {
                            editHead.SetSource(newTail);
                            editHead.Release();
                            editHead = newTail;
                            newTail = null;
                        }
                        else {
                            //
                            // Add an additional reference for editTail, which will be Release()'ed outside of this method...
                            editTail = newTail;
                            editTail.AddRef();

                            editHead = newTail; 
                            newTail = null;
                        }
                    }
                }
                catch (Exception e) {
                    // A failure here only loses the rotation; the chain is still returned without
                    // it.
                    Log.LogWarn("Exception caught in ProductInfo.FrameworkGetChain, when adding reorient to front of post-product edit chain -- composition might not be oriented correctly: {0}", e.ToString());
                }
                finally {
                    if (newTail != null) {
                        newTail.Release();
                        newTail = null;
                    }
                }
            }
        }

        // Appends a pooled conversion from sRGB8 to colorSpace after editTail, under the label
        // made of the sRGB8 name, "-to-" and colorSpace. A null colorSpace, or sRGB8 itself, adds
        // nothing. The new transform becomes editTail after the old tail's reference is released;
        // a null or failed checkout leaves editTail unchanged.
        protected void AddColorConvert(ref ITransform editTail, string colorSpace) {
            if (colorSpace != null && !colorSpace.Equals(ColorSpaceNames.Srgb8))
            {
                ITransform colorXformPiece = null;
                string xformName = "";

                try
                {
                    xformName = ColorSpaceNames.Srgb8 + "-to-" + colorSpace;
                    colorXformPiece = TransformPool.CheckOut(xformName);
                    if (colorXformPiece == null) {
                        Log.LogErr("When attempting to obtain a color conversion transform for product preview, TransformPool.CheckOut(\"{0}\") returned null", xformName);
                        return;
                    }
                    if (editTail != null) {
                        colorXformPiece.SetSource(editTail);
                        editTail.Release();
                    }
                    editTail = colorXformPiece;
                    colorXformPiece = null; // editTail now owns the reference
                }
                catch(Exception e) {
                    if (colorXformPiece == null)
                        Log.LogErr("Exception caught when checking out transform \"{0}\" from transform pool: {1}", xformName, e.ToString());
                    else
                        Log.LogErr("Exception caught when connecting color conversion transform \"{0}\" to product preview chain: {1}", xformName, e.ToString());
                }
                finally {
                    if (colorXformPiece != null) {
                        colorXformPiece.Release();
                        colorXformPiece = null;
                    }
                }
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets/Sets the flag indicating whether or not images are free to rotate for optimum placement within
        /// the product, or are they expected to retain their original 90-270 degree orientation to present as
        /// right-side-up to the viewer
        /// </summary>
        public bool KeepImageRightSideUp {
            // AddPostProductRotate reads this; false turns the reorient step off.
            get {
                return mKeepImageRightSideUp;
            }
            set {
                // Each setter in this region marks the product dirty, even when the value is
                // unchanged.
                Dirty = true;
                mKeepImageRightSideUp = value;
            }
        }

        // WeakCopy copies this flag to the new product.
        public bool NoDefaultCropBoxRotation {
            get {
                return mNoDefaultCropBoxRotation;
            }
            set {
                Dirty = true;
                mNoDefaultCropBoxRotation = value;
            }
        }

        // AddPostProductRotate sets this whenever it inserts a reorient, so building a chain can
        // mark the product dirty.
        public Orientation PostProductOrientation {
            get {
                return mPostProductOrientation;
            }
            set {
                Dirty = true;
                mPostProductOrientation = value;                
            }            
        }
        #endregion

    // Builds a chain in the monitor color space at the given resolution, writes its graph to
    // filename with the extra text appended, and releases the chain; nothing is written when no
    // chain is built.
    public void DumpGraph(string filename, ImageSize resolution, string stuffToAppendToDumpedGraph) {
        ITransform tf = null;
        try {
            tf = GetChain(ColorSpaceNames.Monitor, resolution, null);
            if (tf != null)
                tf.DumpGraph(filename, stuffToAppendToDumpedGraph);
        }
        finally {
            if (tf != null)
                tf.Release();
        }
    }

    // Fills a new ProductInfo with this product's tags, copy count, orientation flags, inputs,
    // text values and helpers. Conversion errors, cached chains and PostProductOrientation are not
    // set on the copy here.
    public virtual ProductInfo WeakCopy()
    {
        ProductInfo ret = new ProductInfo();
        if (mProductNameTag != null)
            ret.ProductTag = mProductNameTag;
        if (mProductDestinationTag != null)
            ret.ProductDestinationTag = mProductDestinationTag;
        ret.NumberOfCopies = mNumberOfCopies;
        ret.KeepImageRightSideUp = mKeepImageRightSideUp;
        ret.NoDefaultCropBoxRotation = mNoDefaultCropBoxRotation;

        if (mInputs != null && mInputs.Count > 0) {
            for (int i = 0; i < mInputs.Count; i++) {
                ProductInput input = mInputs[i] as ProductInput;
                if (input != null) {
                    // Each input's object goes to the copy's indexer at the same index; a null
                    // slot is skipped, and the cast throws for an object that does not implement
                    // IConvertProductInput.
                    ret[i] = (IConvertProductInput)input.InputObj;
                }
            }
        }

        if (mTextHoleValues != null && mTextHoleValues.Count > 0) {
            foreach (DictionaryEntry de in mTextHoleValues)
            {
                ret.SetText((string)de.Key, (string)de.Value);
            }
        }

        if (mHelpers != null && mHelpers.Count > 0) {
            ret.mHelpers = new SortedList();
            foreach (DictionaryEntry de in mHelpers) {
                ICloneable cl = de.Value as ICloneable;
                if (cl == null) {
                    // A helper that cannot be cloned stops the whole copy with an exception.
                    throw new Exception("Element in ProductInfo's helpers collection does not implement ICloneable");
                }
                Object clone = cl.Clone();
                IImageEditHelper5 helper5 = clone as IImageEditHelper5;
                if (helper5 != null) {
                    // The cloned helper is pointed at the copy, so it takes its image data from
                    // the copy rather than from this product.
                    helper5.ImageDataSupplier = ret;
                }
                ret.mHelpers.Add(de.Key, clone);
            }
        }

        return ret;
    }

    // The indent comes from a composite format width: 4 gives "{0,4}", which formats the empty
    // string as four spaces. Zero or a negative count gives no indent, and the members are dumped
    // four spaces deeper, inside braces.
    public virtual string GetSummary(int indentCount)
    {
        string indentStr = "";
        if (indentCount > 0)
            indentStr = string.Format("{0," + indentCount + "}", "");
        StringBuilder ret = new StringBuilder();

        ret.Append(indentStr);
        ret.Append("ProductInfo\n");
        ret.Append(indentStr);
        ret.Append("{\n");
        DumpMembers(ret, indentStr + "    ");
        ret.Append(indentStr);
        ret.Append("}\n");

        return ret.ToString();
    }
}
}
