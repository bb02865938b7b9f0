/*
 * Holds one picture's layout values and reaches its product data through an INGLUImage and a MIKE
 * instance. The identifier, source and Roi properties all read through the image, so TheImage must
 * be set before they are used, or they throw. Each Roi get or set looks up the product item
 * through MIKE again and works on its ProductEdits region of interest.
 */
using System;
using System.Drawing;


using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.PM.MIKEObjects;




namespace Velneto.PM.Views.Preview
{
    public class PictureInfo
    {
        //instance variables for the picture loaded
        public Image _picture;
        public double _pictureWidthInInches;
        public double _pictureHeightInInches;
        public double _pictureLocXInInches;
        public double _pictureLocYInInches;

        //passed picture parameters
        private INGLUImage _ngluImage;
        private MIKE _mike;
        public double _regionID;

        public PictureInfo(MIKE mike)
        {
            _mike = mike;
        }

        public INGLUImage TheImage
        {
            set { _ngluImage = value; }
        }

        public ProductItemIdentifier TheProductItemIdentifier
        {
            // Int32.Parse throws if the image's ProductItemID isn't a whole number.
            get { return new ProductItemIdentifier(Int32.Parse(_ngluImage.ProductItemID)); }
        }

        public ISource Source
        {
            get { return _ngluImage.ImageSourceObj; }
        }

        /// <summary>
        /// Return the PRODUCT rect - can be used to show a preview.  This has to get the ProductEdits object and roi from that.
        /// </summary>
        public RectangleF Roi
        {
            get 
            {
                IProductItem productItem = _mike.ConvertProductItemID(TheProductItemIdentifier);
                // If ItemDataSupplier isn't a ProductEdits, this is null and the next line throws.
                ProductEdits productEditor = productItem.ItemDataSupplier as ProductEdits;
                Roi roi = productEditor.RegionOfInterest;

                return new RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);
            }
            set
            {
                IProductItem productItem = _mike.ConvertProductItemID(TheProductItemIdentifier);
                Roi roi = new Roi(value);
                ProductEdits productEditor = productItem.ItemDataSupplier as ProductEdits;

                // Writes straight into the item's edits, so other readers of the same item see the
                // new region.
                productEditor.RegionOfInterest = roi;
            }
        }


        public PictureInfo Copy()
        {
            // Only the MIKE instance and the image carry over; _picture, the size, the location
            // and _regionID stay at their defaults.
            PictureInfo pictureInfo = new PictureInfo(_mike);

            pictureInfo.TheImage = _ngluImage;
            return pictureInfo;
        }


    }

}
