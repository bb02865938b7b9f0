using System.Drawing;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Input;
using local = Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This object houses the details of a given picture on a greetings card.
    /// </summary>
    public class CreativePictureInfo
    {
        public Image _picture;
        public double _pictureWidthInInches;
        public double _pictureHeightInInches;
        public double _pictureLocXInInches;
        public double _pictureLocYInInches;
        MIKE _mike;
        /// <summary>
        /// This doulbe linkes this picture object to a regionID in a creative page.
        /// </summary>
        public double _regionID;
        ProductItemIdentifier _productItemIdentifier;
        ISource _source;


        public CreativePictureInfo(MIKE mike)
        {
            _mike = mike;
        }

        public ProductItemIdentifier TheProductItemIdentifier
        {
            get { return _productItemIdentifier; }
            set { _productItemIdentifier = value; }
        }

        public ISource Source
        {
            get
            {
                return _source;
            }

            set
            {
                _source = value;
            }
        }


        /// <summary>
        /// Specify the region of interest.  We need to to this so that
        /// when we produce the print ready assets, the image will be in 
        /// the right spot and cropped right.
        /// </summary>
        public System.Drawing.RectangleF Roi
        {
            get
            {
                IProductItem item = _mike.ConvertProductItemID(TheProductItemIdentifier);
                ProductEdits edits = item.ItemDataSupplier as ProductEdits;
                local.Roi roi = edits.RegionOfInterest;
                return new System.Drawing.RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);
            }
            set
            {
                IProductItem item = _mike.ConvertProductItemID(TheProductItemIdentifier);
                local.Roi roi = new Velneto.RetailPlatform.Imaging.Common.Roi(value);
                ProductEdits edits = item.ItemDataSupplier as ProductEdits;
                edits.RegionOfInterest = roi;
            }
        }

        /// <summary>
        /// Makes a copy for picture cycling logic.
        /// </summary>
        public CreativePictureInfo Copy()
        {
            CreativePictureInfo info = new CreativePictureInfo(_mike);
            info.Source = this.Source;
            return info;
        }
    }
}
