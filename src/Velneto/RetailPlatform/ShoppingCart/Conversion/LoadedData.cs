using System.Collections;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// What has been loaded so far while a shopping cart is loaded back from an order's business objects, so that
    /// objects loaded later find the ones they refer to. Keys are <see cref="BOKey.Key"/> unless noted.
    /// </summary>
    public class LoadedData
    {
        /// <summary>Image business object rows, by id.</summary>
        public Hashtable ImageBOs = new Hashtable();

        /// <summary>Loaded products (ProductInfo), by object id.</summary>
        public Hashtable ProductInfoObjs = new Hashtable();

        /// <summary>Loaded sources (images, frames, artifacts...).</summary>
        public Hashtable sourceObjs = new Hashtable();

        /// <summary>Loaded licensed content, by "inputBOName:referenceIdentifier".</summary>
        public Hashtable licensedContentObjs = new Hashtable();

        /// <summary>Loaded image edits.</summary>
        public Hashtable imageEditsObjs = new Hashtable();

        /// <summary>Loaded input media.</summary>
        public Hashtable inputMediaObjs = new Hashtable();

        /// <summary>The image chain holder the edit helpers are loaded from.</summary>
        public IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder;
    }
}
