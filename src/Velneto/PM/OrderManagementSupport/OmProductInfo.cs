/*
 * Holds one order product's details, copied from a product business-object row, and serves as a
 * renderable source for that product's preview thumbnail. CreateProductInfo fills every field from
 * a row; UpdateProdcutInfo later refreshes status and fulfilled count, plus names and ids unless
 * asked for status only, fetching the row itself from a shared factory when none is passed.
 * Setting ProductFactoryID decides whether previews come from an imaging chain or from a static
 * media bitmap, and ProdPreviewImage, GetImage, GetChain and SuppliesChain all follow that choice.
 * Chain previews wrap the COM transform from the product row in DummyTransform and
 * DummyRenderable, and queue a render request on the render thread.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Threading;


using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.AppObjects;

namespace Velneto.PM.OrderManagementSupport
{
    public class OmProductInfo : IRenderable
    {
        private int m_orderId;
        private int m_nProductId;
        private string m_strOrigDestination;
        private CompletionStatus m_dtCompletionStatus;
        private string m_strProductName;
        private string m_strOrderedProductName;
        private int m_nQuantity;
        private int m_mMakeoverQuantity;
        private int m_nFulfilled;
        private string m_strUploadID;
        private string m_strLabOrderId;
        private string m_nProductFactoryId;
        private int m_nServiceLevel;
        private bool m_countable;
        private bool m_bViewableAsChain;
        private string m_strNonChainImage;
        private bool m_bRemakable;
        
        /// <summary>
        /// Created on first access through MyBOFactory and then shared by every instance.
        /// </summary>
        private static IBOFactory myBOFact = null;

        /// <summary>
        /// Passed as the size argument of each chain RenderRequest built by ProdPreviewImage.
        /// </summary>
        private static uint m_PreviewThumbnailMaxSize = 125;

        public OmProductInfo()
        {
        }
		/// <summary>
		/// Overwritten whenever ProductFactoryID is set, so a value assigned here earlier does not
		/// survive a later factory id assignment.
		/// </summary>
		public bool IsRemakable
		{
			get { return m_bRemakable; }
			set { m_bRemakable = value; }
		}
        public int OrderID
        {
            get { return m_orderId; }
            set { m_orderId = value; }
        }
        public int ProductID
        {
            get { return m_nProductId; }
            set { m_nProductId = value; }
        }
        public string ProductFactoryID
        {
            get { return m_nProductFactoryId; }
            set 
            {
                m_nProductFactoryId = value;
                // Chain viewing is the default; it is turned off only when an icon name is found
                // below.
                m_bViewableAsChain = true;
                // Reads OrderedProductName at the moment of assignment, so that name must be set
                // before the factory id for this lookup to use it; CreateProductInfo reads the
                // columns in that order.
                string strProductFactoryName = Velneto.PM.AppObjects.OrderManagementSettings.ProductIdToIconName(this.m_strOrderedProductName);
                if ((strProductFactoryName == null) || (strProductFactoryName.Length == 0))
                {
                    // Falls back to a lookup by factory id when the ordered-name lookup gives null
                    // or an empty string.
                    strProductFactoryName = Velneto.PM.AppObjects.OrderManagementSettings.FactoryIdToIconName(m_nProductFactoryId);
                }
                if ((strProductFactoryName != null) && (strProductFactoryName.Length > 0))
                {
                    //--This is a product that does not have a chain.
                    m_bViewableAsChain = false;
                    // Kept as the media tag that GetImage loads for products without a chain.
                    m_strNonChainImage = strProductFactoryName;
                }
				m_bRemakable = Velneto.PM.AppObjects.OrderManagementSettings.FactoryIdRemakable(m_nProductFactoryId);
            }
        }
        public string ProductName
        {
            get { return m_strProductName; }
            set { m_strProductName = value; }
        }
        public string OrderedProductName 
        {
            get { return m_strOrderedProductName; } 
            set { m_strOrderedProductName = value; }        
        }
        public string ProductOrigDestination
        {
            get { return m_strOrigDestination; }
            set { m_strOrigDestination = value; }
        }
        public int ProductQuantity
        {
            get { return m_nQuantity; }
            set { m_nQuantity = value; }
        }
        public int ProductMakeoverQuantity
        {
            get { return m_mMakeoverQuantity; }
            set { m_mMakeoverQuantity = value; }
        }
        public int ProductFulfilled
        {
            get { return m_nFulfilled; }
            set { m_nFulfilled = value; }
        }
        public CompletionStatus  ProductStatus
        {
            get { return m_dtCompletionStatus; }
            set { m_dtCompletionStatus = value; }
        }
        public string ProductUploadId
        {
            get { return m_strUploadID; }
            set { m_strUploadID = value; }
        }
        public string ProductLabOrderId
        {
            get { return m_strLabOrderId; }
            set { m_strLabOrderId = value; }
        }
        public int ProductServiceLevel
        {
            get { return m_nServiceLevel; }
            set { m_nServiceLevel = value; }
        }
        public bool Countable
        {
            get { return m_countable; }
            set { m_countable = value; }
        }

        //--Update product info based on product status from fulfill
        public bool UpdateProdcutInfo(IRow boProd, bool statusOnly)
        {
            IRow boProduct = null;
            bool isALocalBO = false;

            //--If the Product has progress do nothing.
            if (statusOnly)
            {
                // A product already in a final state keeps its values and no row is fetched.
                if ((ProductStatus == CompletionStatus.Canceled) 
                    || (ProductStatus == CompletionStatus.Fulfilled) 
                    || (ProductStatus == CompletionStatus.Unfulfilled))
                    return true;
            }
            
            try
            {
                //--Get the product BO
                if (boProd != null)
                    boProduct = boProd;
                else
                {
                    // Marks the row as fetched here, so the finally block disposes only rows this
                    // method obtained and leaves a caller's row alone.
                    isALocalBO = true;
                    boProduct = (IRow)MyBOFactory.GetBO("Product", m_nProductId, true);
                }

                if (boProduct == null)
                {
                    // The finally block still runs, but with a null row there is nothing to
                    // dispose.
                    GetLoggingHelper.LogErr("UpdateProdcutInfo: Couldn't get the Prodcut BO from the BOFactory, prodID = {0}.", m_nProductId);
                    return false;
                }
                
                //--Update product info from product BO.
                try
                {
                    object objInfo = null;

                    //--StatusOnly updating
                    objInfo = null;
                    // A null column leaves the current value unchanged; a value of the wrong type
                    // throws at the cast, is caught below, and any fields already assigned stay
                    // assigned.
                    objInfo = boProduct["completionstatus"];
                    if (objInfo != null)
                        ProductStatus = (CompletionStatus)objInfo;
                    objInfo = boProduct["numberfulfilled"];
                    if (objInfo != null)
                        ProductFulfilled = (int)objInfo;

                    //--full updating
                    if (!statusOnly)
                    {
                        objInfo = boProduct["fulfilledproductidentifier"];
                        if (objInfo != null)
                            ProductName = (string)objInfo;
                        objInfo = boProduct["orderedproductidentifier"];
                        if (objInfo != null)
                            OrderedProductName = (string)objInfo;
                        objInfo = boProduct["uploadidentifier"];
                        if (objInfo != null)
                            ProductUploadId = (string)objInfo;
                        objInfo = boProduct["labOrderId"];
                        if (objInfo != null)
                            ProductLabOrderId = (string)objInfo;
                    }
                }
                catch (Exception ex)
                {
                    GetLoggingHelper.LogErr("UpdateProdcutInfo: Couldn't update product info for ProdcutID = {0}. {1}", m_nProductId, ex.ToString());
                    return false;
                }
            }
            catch (Exception expt)
            {
                // Logged only; control falls through to return true.
                GetLoggingHelper.LogErr("UpdateProdcutInfo: Error occurred accessing BO for ProdcutID = {0}. {1}", m_nProductId, expt.ToString());
            }
            finally
            {
                //--Release locally created BO
                if (isALocalBO && (boProduct != null))
                    ((IBusinessObj)boProduct).Dispose();
            }

            return true;
        }

        /// <summary>
        /// Always returns true, even after an exception; fields read before the failing column keep
        /// their new values and the rest stay as they were.
        /// </summary>
        public bool CreateProductInfo(IRow BOProduct)
        {
            try
            {
                Object objInfo = null;

                objInfo = BOProduct["productid"];
                if (objInfo != null)
                    ProductID = (int)objInfo;
                objInfo = BOProduct["orderedproductidentifier"];
                if (objInfo != null)
                    OrderedProductName = (string)objInfo;
                // Read after orderedproductidentifier because the ProductFactoryID setter uses
                // OrderedProductName to pick the icon.
                objInfo = BOProduct["factoryid"];
                if (objInfo != null)
                    ProductFactoryID = (string)objInfo;
                objInfo = BOProduct["originaldestination"];
                if (objInfo != null)
                    ProductOrigDestination = (string)objInfo;
                objInfo = BOProduct["completionstatus"];
                if (objInfo != null)
                    ProductStatus = (CompletionStatus)objInfo;
                objInfo = BOProduct["fulfilledproductidentifier"];
                if (objInfo != null)
                    ProductName = (string)objInfo;
                objInfo = BOProduct["numberofcopies"];
                if (objInfo != null)
                    ProductQuantity = (int)objInfo;
                objInfo = BOProduct["numberfulfilled"];
                if (objInfo != null)
                    ProductFulfilled = (int)objInfo;
                objInfo = BOProduct["uploadidentifier"];
                if (objInfo != null)
                    ProductUploadId = (string)objInfo;
                objInfo = BOProduct["labOrderId"];
                if (objInfo != null)
                    ProductLabOrderId = (string)objInfo;
                objInfo = BOProduct["serviceLevel"];
                if (objInfo != null)
                    ProductServiceLevel = (int)objInfo;
                // The column value is stored in Countable.
                objInfo = BOProduct["yellable"];
                if (objInfo != null)
                    Countable = (bool)objInfo;
            }
            catch (Exception e)
            {
                GetLoggingHelper.LogErr("CreateProductInfo: {0}", e.ToString());
            }

            return true;
        }

        #region -- Image Generation Functions --
        /// <summary>
        /// Builds a fresh Image on each access; returns null when no chain or bitmap can be
        /// produced.
        /// </summary>
        public Image ProdPreviewImage
        {
            get 
            { 
                Image img = null;
                if (!m_bViewableAsChain)
                { //--This is a product that does not have a chain (like layflat & such).
                    // GetImage ignores its size argument, so the bitmap comes back at its stored
                    // size.
                    img = GetImage(0);
                }
                else
                { //--a product with a chain.
                    try
                    {
                        IMXDIWUSERIMAGEAGGLib.IImxTransform previewXform = GetPreviewImxChain();
                        // A product whose row or preview chain cannot be fetched yields a null
                        // image without queueing anything.
                        if (previewXform != null)
                        {
                            // create a render request and add it to the render thread
                            RenderRequest renderreq = new RenderRequest("ProductRender", 
                                new DummyRenderable(previewXform), null, m_PreviewThumbnailMaxSize, ImageSize.Percent100);
                            // Blocks the calling thread until the render thread finishes the
                            // request and hands back the image.
                            RenderThread.Queue.AddAndWait(renderreq, out img);
                        }
                    }
                    catch (Exception ex)
                    {
                        GetLoggingHelper.LogWarn("ProdPreviewImageViaProductBO: Couldn't build Image for orderID = {0} and productID = {1}. Excepton:{2}",
									OrderID, m_nProductId, ex.ToString());
                        img = null;
                    }

                }
                
                return img;
            }
        }
        /// <summary>
        /// Wraps the preview chain with precedence -1, sRGB 8-bit input and output matching the
        /// input.
        /// </summary>
        private ITransform GetProductTransform()
        {
            IMXDIWUSERIMAGEAGGLib.IImxTransform xform = null;
            ITransform transform = null;
            try
            {
                //--Get product's chain
                xform = this.GetPreviewImxChain();

                //--create an ITransform against it.
                string[] inColorSpace = new string[] { Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Srgb8 };
                // Built even when GetPreviewImxChain returned null, because that method reports
                // failure by returning null rather than by throwing.
                transform = new DummyTransform((Object)(xform), -1, inColorSpace, Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.SameAsInput);
            }
            catch (Exception ex)
            {
                GetLoggingHelper.LogWarn("GetProductTransform: Couldn't get image chain for orderID={0} productID={1}. Error:{2}",
                    OrderID, ProductID, ex.ToString());
                transform = null;
            }

            if (transform != null)
                transform.AddRef();
            return transform;
        }

        /// <summary>
        /// Fetches a new Product row on each call and asks it for its preview chain; any failure is
        /// logged and gives null.
        /// </summary>
        private IMXDIWUSERIMAGEAGGLib.IImxTransform GetPreviewImxChain()
        {
            IMXDIWUSERIMAGEAGGLib.IImxTransform imxXForm = null;

            try
            {
                IRow boProduct = (IRow)MyBOFactory.GetBO("Product", m_nProductId, true);
                if (boProduct != null)
                {
                    Object objPreviewChain = ((IProductPreview)boProduct).GetPreviewChain();
                    // The preview chain object must implement the IImxTransform interface,
                    // otherwise the cast throws and the catch returns null.
                    imxXForm = (IMXDIWUSERIMAGEAGGLib.IImxTransform)objPreviewChain;
                }
            }
            catch (Exception ex)
            {
                GetLoggingHelper.LogWarn("GetProductTransform: Couldn't get image chain for orderID={0} productID={1}. Error:{2}",
                    OrderID, ProductID, ex.ToString());
            }

            return imxXForm;
        }

        /// <summary>
        /// Returns the shared factory and creates it on first use.
        /// </summary>
        private IBOFactory MyBOFactory
        {
            get
            {
                if (myBOFact == null)
                    myBOFact = new BOFactory();

                return myBOFact;
            }
        }
				
				/// <summary>
				/// Returns a new helper tagged with this class name on each access.
				/// </summary>
				private LoggingHelper GetLoggingHelper
				{
            get { return new LoggingHelper("OmProductInfo"); }
				}

        /// <summary>
        /// maxSize is not used. Returns a clone, so disposing the result leaves the bitmap
        /// MediaSupport returned untouched.
        /// </summary>
        public Image GetImage(uint maxSize)
        {
            Image img = null;
            try
            {
                img = (Image)MediaSupport.Instance.GetBitmap(m_strNonChainImage).Clone();
            }
            catch (Exception ex)
            {
                // Reached for example when the tag is null, as for products never given a
                // non-chain icon, or when the lookup fails.
                GetLoggingHelper.LogErr("GetImage MediaSupport::GetBitmap failed tag={0} Err={1}", m_strNonChainImage, ex.ToString());
                img = null;
            }
            return img;
        }

        /// <summary>
        /// All three arguments are ignored; each call builds a new wrapped transform.
        /// </summary>
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            return GetProductTransform();
        }

        /// <summary>
        /// False until ProductFactoryID is set, since the backing field starts as false; also false
        /// when an icon name was found for the product.
        /// </summary>
        public bool SuppliesChain
        {
            get {
                return m_bViewableAsChain;
                   }
        }
       #endregion

    }

    /// <summary>
    /// Transform subclass around a raw COM imaging object that frees that object once its own
    /// reference count runs out.
    /// </summary>
    public class DummyTransform : Transform
    {
        /// <summary>
        /// Uses precedence 0 with sRGB 8-bit as both input and output colour space.
        /// </summary>
        public DummyTransform(Object imxxform)
            : base(imxxform, 0, new string[] { Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Srgb8 }, Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Srgb8)
        {
        }

        public DummyTransform(Object imxxform, int precedence, string[]inColorSpaces, string outColorSpace)
			      : base(imxxform, precedence, inColorSpaces, outColorSpace)
		    {
        }

        /// <summary>
        /// Interlocked.Decrement keeps the count correct across threads. At zero or below,
        /// ReleaseComObject is called repeatedly until the wrapper's COM count reaches zero, so the
        /// wrapped object is fully released. Returns the remaining count while references are left,
        /// otherwise 0.
        /// </summary>
        public override int Release()
        {
            int refCount = Interlocked.Decrement(ref mReferenceCount);
            if (refCount > 0)
                return (refCount);

            // release reference to Ximanote
            if (mXform != null)
                while (Marshal.ReleaseComObject(mXform) > 0) { }//--There was a problem here if not ReleaseComObject would throw an error.

            return (0);
        }
    }

    /// <summary>
    /// Renderable that only passes one prepared chain to the render thread; it has no image of its
    /// own.
    /// </summary>
    public class DummyRenderable : IRenderable
    {
        private DummyTransform mTransform;

        public DummyRenderable(Object imxxform)
        {
            // Uses the single-argument constructor, so the chain is treated as sRGB 8-bit in and
            // out.
            mTransform = new DummyTransform(imxxform);
        }

        /// <summary>
        /// Hands over its transform once: the first call returns it and clears the field, so later
        /// calls return null and the receiver becomes the owner.
        /// </summary>
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            ITransform plugin = mTransform;
            mTransform = null;
            return plugin;
        }

        /// <summary>
        /// Always null; SuppliesChain is true, so rendering goes through GetChain.
        /// </summary>
        public Image GetImage(uint maxSize)
        {
            return null;
        }

        public bool SuppliesChain
        {
            get { return true; }
        }
    }
}
