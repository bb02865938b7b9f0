/*
 * Provides preview rendering for one product of an order, either as a transform chain taken from a
 * print order rendition or as a bitmap. The chain is built once in the constructor, and
 * SuppliesChain reports whether that worked. GetImage treats _bitmapkey as a media cache key and,
 * if no such bitmap exists, as a file path.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

using IMXDIWUSERIMAGEAGGLib;
using EPXPRINTRENDITIONSLib;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Preview2
{
    public class RenderableProductImage : IRenderable
    {
        private LoggingHelper _log;

        private int _orderid;
        private int _productid;
        private ITransform _transform;
        private string _bitmapkey;
        /// <summary>
        /// Starts true but is overwritten by GetProductTransform during construction.
        /// </summary>
        private Boolean _chainavailable = true;

        public RenderableProductImage(int orderid, int productid, string image)
        {
            _log = new LoggingHelper("RenderableProductImage");
            _orderid = orderid;
            _productid = productid;
            _bitmapkey = image;
            _transform = GetProductTransform();
        }

        /// <summary>
        /// Each call adds a reference that the caller must release; this object keeps the one taken
        /// in GetProductTransform.
        /// </summary>
        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            _transform.AddRef();
            return _transform;
        }

        /// <summary>
        /// Returns a clone in both cases, so the caller can dispose it without affecting the cached
        /// bitmap. The using block releases the file once it has been cloned.
        /// </summary>
        public System.Drawing.Image GetImage(uint maxSize)
        {
            Image returnimage = null;

            Image newImage;
            if (MediaSupport.Instance.IsValidBitmap(_bitmapkey))
            {
                 

                newImage = MediaSupport.Instance.GetBitmap(_bitmapkey);

            }
            else
            {
                

           using (Image fileImage = System.Drawing.Image.FromFile(_bitmapkey))
           {
               returnimage = (Image)fileImage.Clone();
           }
           return returnimage;

            }
                        

            
            if (newImage != null)
            {
                returnimage = (Image)newImage.Clone();
            }

            return returnimage;
        }
        
        public bool SuppliesChain
        {
            get
            {
                return _chainavailable;
            }
        }

        /// <summary>
        /// Wraps the rendition's preview chain in an OmTransform with sRGB 8-bit input and output
        /// in the input's colour space. Any failure is logged as an error and yields null with
        /// _chainavailable false.
        /// </summary>
        private ITransform GetProductTransform()
        {
            IImxTransform imxchain = null;
            ITransform chain = null;

            try
            {
                imxchain = GetPreviewImxChain();

                if (imxchain != null)
                {
                    _chainavailable = true;
                    chain = new OmTransform(imxchain, -1, new string[] { ColorSpaceNames.Srgb8 }, ColorSpaceNames.SameAsInput);
                }
                else
                {
                    _chainavailable = false;
                }

            }
            catch (System.Exception e)
            {
                _log.LogErr("GetProductTransform: Couldn't get image chain for orderID={0} productID={1}. Error:{2}",
                    _orderid, _productid, e.ToString());

                _chainavailable = false;
                chain = null;
            }

            if (chain != null)
            {
                chain.AddRef();
            }

            return chain;
        }

        /// <summary>
        /// Returns the preview chain of the product from the print order rendition.
        /// </summary>
        private IImxTransform GetPreviewImxChain()
        {
            EpxPrintOrderRendition rendition = null;
            IImxTransform imxchain = null;


            // The rendition is given the order id first, then this product, before the preview
            // chain is requested.
            try
            {
                rendition = new EpxPrintOrderRenditionClass();
                
                rendition.OrderId = _orderid;

                rendition.AddProduct(_productid);

                imxchain = (IImxTransform)rendition.GetPreviewChain();
            }
            catch (System.Exception e)
            {
                // Failures here are logged only at debug level and surface as a null chain.
                _log.LogDebug("GetPreviewImxChain: orderID={0} prodId={1}. Error:{2}",
                    _orderid, _productid, e.ToString());

                imxchain = null;
            }
            finally
            {
                //'used up' object
                while (Marshal.ReleaseComObject(rendition) > 0) ;

            }
            // The finally block has released the rendition's COM reference count to zero, so only
            // the returned chain is passed on.
            return imxchain;
        }


    }
}
