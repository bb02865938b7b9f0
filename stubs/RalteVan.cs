// Stand-in for the RalteVan client (Velneto.RetailPlatform.RalteVan.RalteVan), the reader of Zaldano (create-at-home)
// order files: it decrypts a file with one of the decryption keys installed under the RalteVan settings
// (InstalledDecryptionKeys) and hands back its product, pages and thumbnail. Neither its decryption nor a key can be
// had here, so every file answers "missing key" (-4997): the DPS file input lists it as such, the kiosk's
// create-at-home screens and the order massager's decompressor report that it could not be opened. The product
// usage of a product ID comes from the station's product usage list, as for the other order converters.
using System;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.RalteVan
{
    public class RalteVan : IRalteVan, IDisposable
    {
        /// <summary>How the pages of a product of a Zaldano order lie.</summary>
        public enum ProductOrientation
        {
            OrientationPortrait,
            OrientationLandscape,
            NoOrientation,
            Unknown,
            Portrait = OrientationPortrait,
            Landscape = OrientationLandscape
        }

        /// <summary>The answer to a file whose decryption key is not installed.</summary>
        public const long MissingKey = -4997L;

        private readonly LoggingHelper _log = new LoggingHelper("RalteVan");
        private ISIOrderConverter.ProductUsageList _productUsages;

        public bool Init()
        {
            if (_productUsages == null)
            {
                _productUsages = new ISIOrderConverter.ProductUsageList(_log);
            }
            return true;
        }

        public bool Init(bool needToDecrypt, string productID, string destination, ProductOrientation orientation)
        {
            ProductID = productID;
            Destination = destination;
            Orientation = orientation;
            return Init();
        }

        public void SetForUnitTesting() { }

        public long OpenZaldanoFile(string pathname)
        {
            _log.LogErr("No decryption key for the Zaldano order file \"{0}\".", pathname);
            return MissingKey;
        }

        public GetFileDataResult DecryptZaldanoFile(string pathname)
        {
            return (GetFileDataResult)OpenZaldanoFile(pathname);
        }

        long IRalteVan.DecryptZaldanoFile(string pathname)
        {
            return OpenZaldanoFile(pathname);
        }

        public long GetFileData(string pathname)
        {
            return OpenZaldanoFile(pathname);
        }

        // no file opens here, so there is never a product to add or convert
        public bool CreateProductFromOrder() { return false; }

        public bool AddToShoppingCart(IShoppingCart cart) { return false; }

        public bool PreConvert(int orderID, IShoppingCart cart) { return false; }

        public void PostConvert(int orderID, IShoppingCart cart) { }

        public void SetOnRampEnhanceMode(string enhanceMode)
        {
            OnRampEnhanceMode = enhanceMode;
        }

        public bool SetAttributeValue(string attributeKey, object attributeValue) { return false; }

        public void SetCustomData(string stringKey, string stringValue) { }

        public string GetProductUsage(string strProductID)
        {
            Init();
            return _productUsages.GetProductUsage(strProductID);
        }

        public string ChannelId { get { return null; } }
        public string CreatorId { get { return null; } }
        public string Destination { get; private set; }
        public string DestinationOverride { get; set; }
        public string GetFileVersion { get { return null; } }
        public int GetNumberOfPages { get { return 0; } }
        public string GetThumbnailPath { get { return null; } }
        public InputMedia MediaObj { get { return null; } }
        public string OnRampEnhanceMode { get; set; }
        public ProductOrientation Orientation { get; private set; }
        public IProduct Product { get { return null; } }
        public string ProductID { get; private set; }
        public string OrderFilePath { get { return null; } }

        public void Dispose() { }
    }
}
