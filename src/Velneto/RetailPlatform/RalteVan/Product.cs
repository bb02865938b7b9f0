/*
 * Holds one product of an order read from a folder: its product id, destination, the page count
 * the import announced, its pages, orientation, attributes and modifiers. Derived types implement
 * Init and AddToShoppingCart, and this base supplies protected helpers for the cart item:
 * AddProductAttributesAndModifiers copies attributes and modifiers onto it, and CreateCTSFile
 * attaches a spec file. CreateCTSFile(string, IRenderable) reads the product's page size from its
 * ProductInfo definition. It asks IsLandscape for the image's orientation, then has
 * CreateSimpleCTSFile write the file against the configured DTD. Failures are logged and give null
 * or no change, not exceptions.
 */
namespace Velneto.RetailPlatform.RalteVan
{
	using Velneto.RetailPlatform.Config;
	using Velneto.RetailPlatform.Imaging.Common;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.RetailPlatform.Imaging.Transforms;
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.ShoppingCart;
	using Velneto.RetailPlatform.ShoppingCart.Conversion;
	using System.Collections.Generic;
	using System;
	using System.IO;

	public abstract class Product : IProduct
    {
        protected string _strFolder = "";
        protected int _nQuantity = 1;
        protected string _strProductID = "";
        protected string _strDestination = "";
        /// <summary>
        /// Page count announced by the import, kept apart from the pages actually found so the two
        /// can be compared.
        /// </summary>
        protected int _nPagesInOrder = 0;
        /// <summary>
        /// Starts null, and nothing in this class fills it; NumberOfPagesFound and ImageList treat
        /// null the same as an empty list.
        /// </summary>
        protected List<ProductPage> _listPages = null;
        protected RalteVan.ProductOrientation _eOrientation;
        protected Dictionary<string, object> _collProductAttributes = new Dictionary<string, object>();
        /// <summary>
        /// Only the Values are added to cart items; the keys serve just to name the entries.
        /// </summary>
        protected Dictionary<string, string> _collProductModifiers = new Dictionary<string, string>();
        protected LoggingHelper _log = new LoggingHelper("RalteVan");
        
		public Product() { }
        /// <summary>
        /// Leaves the folder empty and the quantity at 1.
        /// </summary>
        public Product(string strProductID, string strDestination, int nPages)
        {
            _strProductID = strProductID;
            _strDestination = strDestination;
            _nPagesInOrder = nPages;
        }

        // Initialize the order with the files in the specified folder
        public abstract bool Init(string strFolder);

        public abstract bool AddToShoppingCart(IShoppingCart cart, InputMedia mediaObj, string strOnRampEnhanceMode);
        
        // Get methods
        public virtual string ZaldanoFolder { get { return _strFolder; } }

        public virtual int Quantity { get { return _nQuantity; } set { _nQuantity = value; } }

        /// <summary>
        /// Number of pages announced by Zaldano import API
        /// </summary>
        public virtual int NumberOfPagesInOrder { get { return _nPagesInOrder; } set { _nPagesInOrder = value; } }

        /// <summary>
        /// Actual number of pages found in the zaldano folder
        /// </summary>
        public virtual int NumberOfPagesFound
        {
            get
            {
                // A null list and an empty list both give 0.
                if (null != _listPages && 0 < _listPages.Count)
                    return _listPages.Count;

                return 0;
            }
        }

        public virtual string ProductID { get { return _strProductID; } set { _strProductID = value; } }

        public virtual List<ProductPage> ProductPages { get { return _listPages; } }

        public virtual string Destination { get { return _strDestination; } set { _strDestination = value; } }

        public virtual RalteVan.ProductOrientation Orientation { get { return _eOrientation; } set { _eOrientation = value; } }

        // A collection of product attributes that were specified in the XML format from ZaldanoCreator
        public virtual Dictionary<string, object> ProductAttributes { get { return _collProductAttributes; } set { _collProductAttributes = value; } }

        // Just a list of paths to the zaldano images that make up this product order
        public virtual string[] ImageList
        {
            get
            {
                if (null == _listPages || 0 == _listPages.Count)
                {
                    // Returns an empty array rather than null, so callers can loop over the result
                    // without checking it.
                    return new string[0];
                }
                else
                {
                    string[] list = new string[_listPages.Count];
                    for (int i = 0; i < _listPages.Count; ++i)
                    {
                        // Paths follow the order of the page list.
                        list[i] = _listPages[i].ImageFilepath;
                    }
                    return list;
                }
            }
        }

        public virtual Dictionary<string, string> ProductModifiers { get { return _collProductModifiers; } set { _collProductModifiers = value; } }
    
        // Protected helper methods
        protected void AddProductAttributesAndModifiers(IShoppingCartItem item, Dictionary<string, string> productSpecificAttributes = null, List<string> productSpecificModifiers = null)
        {
            //Sanity check
            if (null == item)
                return;

            try
            {
                // First copy the product attributes
                foreach (string strKey in _collProductAttributes.Keys)
                {
                    // Product-wide attributes go first, so a page-specific value for the same key
                    // is set on the item afterwards.
                    item.SetAttribute(strKey, _collProductAttributes[strKey]);
                }

                // Next copy the page specific attributes
                if (productSpecificAttributes != null)
                {
                    foreach (string strKey in productSpecificAttributes.Keys)
                    {
                        item.SetAttribute(strKey, productSpecificAttributes[strKey]);
                    }
                }

                // Next copy the page specific modifiers
                if (productSpecificModifiers != null)
                {
                    foreach (string strValue in productSpecificModifiers)
                    {
                        // Page-specific modifiers are added before the product-wide ones.
                        item.AddModifier(strValue);
                    }
                }

                // Next copy the product modifiers
                foreach (string strValue in _collProductModifiers.Values)
                {
                    item.AddModifier(strValue);
                }
            }
            catch (System.Exception ex)
            {
                // An exception ends the copying at that point; attributes and modifiers already
                // added stay on the item.
                _log.LogErr("Exception while adding attributes and modifiers to a product in the zaldano order in folder \"{0}\". {1}", _strFolder, ex.ToString());
            }
        }

        protected void CreateCTSFile(IProductInfo pig)
        {
            // Sanity checks
            if (null == pig)
                return;

            try
            {
                // Only the first element of the product info is measured, and it must be an
                // IRenderable; a failed cast is caught below.
                string strCTSFilePath = CreateCTSFile(pig.ProductTag, (IRenderable)pig[0]);
                if (null == strCTSFilePath)
                    return;

                // The spec file name can only be set through IProductInfo5; this cast also fails
                // into the catch below.
                IProductInfo5 orderItem = (IProductInfo5)pig;
                orderItem.SetSpecFileName(strCTSFilePath, false);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception in Product.OptionallyCreateCTSFile (product identifier = \"{1}\"): {0}", (null != pig.ProductTag ? pig.ProductTag : "null"), ex.ToString());
            }
        }

        public string CreateCTSFile(string productTag, IRenderable renderable)
        {
            // An empty tag or a null renderable gives null without logging anything.
            if (string.IsNullOrEmpty(productTag))
                return null;

            if (null == renderable)
                return null;

            try
            {

                //Get the width and height of the product box
                var def = ProductInfo.GetDefinition(productTag);
                // The box size comes from the product definition and takes no account of the
                // image's orientation.
                double box_w = def.PageWidth;
                double box_h = def.PageHeight;

                //Determine the orientation of the image
                bool isLandscape = IsLandscape(renderable);

                //Calculate the dimensions matching the orientation of the image
                double rot_w = 0;
                double rot_h = 0;
                // The longer box side follows the image's longer side. For example, a 4 x 6 box
                // gives rot_w 6 and rot_h 4 for a landscape image, and rot_w 4 and rot_h 6
                // otherwise.
                if (isLandscape)
                {
                    rot_w = Math.Max(box_w, box_h);
                    rot_h = Math.Min(box_w, box_h);
                }
                else
                {
                    rot_w = Math.Min(box_w, box_h);
                    rot_h = Math.Max(box_w, box_h);
                }

                // The file is sized to the rotated box, so its orientation matches the image.
                var ctsFilepath = CreateSimpleCTSFile(rot_w, rot_h);
                if (null == ctsFilepath)
                {
                    _log.LogErr("Failed to create simple CTS file (w = " + rot_w.ToString() + " (h = " + rot_h.ToString() + ")");
                    return null;
                }
                else
                    return ctsFilepath;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception in Product.GenerateCTSFile (product identifier = \"{1}\"): {0}", (null != productTag ? productTag : "null"), ex.ToString());
            }

            return null;
        }

        protected string CreateSimpleCTSFile(double w, double h)
        {
            try
            {
                // The DTD path comes from ISIOrderConverter/CTS-DTD-Path, falling back to the
                // given default, and is qualified to a full path before the writer receives it.
                var ctsDtdPath_abs = PathAccessor.Qualify(
                    Cfg.GetString("ISIOrderConverter", "CTS-DTD-Path", @"\CTS\DTD\CTS.DTD")
                    , true);

                return SimpleCTSWriter.CreateSimpleCTSFile(w, h, ctsDtdPath_abs);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception when trying to create CTS file in imaging scratch (w = {0}) (h = {1}): {2}", w, h, ex.ToString());
            }
            return null;
        }

        protected bool IsLandscape(ProductEdits peg)
        {
            // The explicit cast throws if the edits object is not an IRenderable, and the
            // exception goes to the caller.
            return IsLandscape((IRenderable)peg);
        }
        protected bool IsLandscape(IRenderable renderable)
        {
            // Declared outside the try so the finally block can release a chain that was obtained
            // before a later step threw.
            var xform = null as Velneto.RetailPlatform.Imaging.Transforms.ITransform;
            try
            {
                // Measures the full-size sRGB chain, which gives the image's final pixel
                // dimensions.
                xform = renderable.GetChain(ColorSpaceNames.Srgb8, ImageSize.Full, null);
                // The chain's Xform must be the COM transform interface; width and height are read
                // for index 0.
                var xform_comObj = (IMXNOPOPERATIONCTRLLib.IImxTransform)xform.Xform;
                double w = xform_comObj.GetWidth(0);
                double h = xform_comObj.GetHeight(0);
                // A square image (w equal to h) counts as not landscape, so it gets the portrait
                // layout.
                return (w > h);
            }
            finally
            {
                // The chain is released even when measuring throws; the exception itself still
                // reaches the caller, which in CreateCTSFile is caught and logged.
                if (null != xform)
                    xform.Release();
            }
        }
    }
}
