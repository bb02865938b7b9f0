using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PRINENOR.ManageOrders
{
    /// <summary>
    /// An object that maintains a connection between a image edit object (either
    /// an actual Image or its Source Frame) and the Preview Surface on which
    /// it is displayed.
    /// </summary>
    public class PreviewProductImage
    {
        public bool _previewed= false;
        public bool _selected = false;
        public int _quantity = 0;
        public int _pagenumber = -1;

        private ProductEdits _image;
        public ImageEdits _edits;
        public IRenderable _irenderable;
        public String _orderedproduct = "";
        public String _productName = "";
        public String _filename = "";
        public String _productUID = "";
        public List<PreviewProductImage> _subspecs = new List<PreviewProductImage>();
        private ProductInfo _productinfo;
        public bool _explosive = false;

        private Roi _defaultCrop = new Roi(0, 0, 1, 1);

        private LoggingHelper _log = null;

        public PreviewProductImage()
        {
            _log = new LoggingHelper("PreviewProductImage");
        }
        /// <summary>
        /// The edits that have been made to the image. This will initially
        /// be set to point to the Source Frame of the image, but may come
        /// to point to the Image object that is based on the Source Frame.
        /// </summary>
        public ImageEdits Edits
        {
            get { return _edits; }
            set { _edits = value; }
        }

        /// <summary>
        /// The Image object which represents the Source Frame pointed
        /// to by Edits. This will not be initially set.
        /// </summary>
        public ProductEdits Image
        {
            get { return _image; }
            set 
            { 
                try
                {
                    _image = value;
                    _edits = _image.Source;

                }catch(Exception ex)
                {
                    _log.LogInfo("Edits attempted on a product that is not editable. " + ex.Message + ex.StackTrace);
                }
            }
        }
        public ProductInfo ProductInfoRecord{
            get { return _productinfo; }
            set { _productinfo = value; }
        }
    }
}
