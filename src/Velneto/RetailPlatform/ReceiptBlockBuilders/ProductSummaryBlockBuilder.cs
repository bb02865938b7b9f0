using System.Collections;
using Velneto.PM.ReceiptBlockBuilders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ReceiptPrinting;
using PricingLineItem = Velneto.PM.AppObjects.PricingLineItem;

namespace Velneto.RetailPlatform.ReceiptBlockBuilders
{
    /// <summary>
    /// The base of the block builders that summarize an order's products on a receipt (the Net2Retail order's
    /// N2RBlockBuilder): the order (its database id and business-object factory), the receipt's barcode settings
    /// (line item and order total barcodes, the EAN13 prefixes of the order total per group of priceable items, for
    /// partner and APEX orders), and the order total split by those prefixes, which the derived builder works out.
    /// </summary>
    public abstract class ProductSummaryBlockBuilder : KioskBlockBuilder
    {
        protected IMediaSupport _mm = MediaSupport.Instance;
        protected LoggingHelper _log = new LoggingHelper("ProductSummaryBlockBuilder");
        protected BlockBuilderHelper _bbhelper;

        /// <summary>The order's database id and the factory of the database that holds it.</summary>
        protected int _orderId;
        protected IBOFactory MyBOFactory = new BOFactory();

        protected bool _isSample;
        protected bool _pricingEnabled;
        protected bool _inclusiveTaxes;
        protected bool _printSecondReceipt;
        /// <summary>A Net2Retail partner order: its app id (order attribute Net2RetailAppId) starts with the partner prefix.</summary>
        protected bool _bNet2RetailPartner;
        protected string _partnerProgramAppIDPrefix;

        public bool IncludeLineItemBarcode { get; set; }
        public bool IncludeOrderTotalBarcode { get; set; }

        protected int _barcodeFormatValue;
        protected bool _throwBarcode128Error;
        protected string _pictureMakerOrderUPC;
        protected string _feeOrderTotal;
        protected bool useAPEXprefix;
        protected string _CODE2_PREFIX_AND_PACKAGER_CODE_EAN13;
        protected string _CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_APEX;
        protected string _CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_PARTNER;
        protected string _CODE2_PREFIX_AND_PACKAGER_CODE_EAN13_PARTNER_APEX;
        protected bool printSeparateProductPrefixBarcodes;
        protected bool bypassOrderTotalBarcodeForOffsiteOrders;

        /// <summary>The barcode prefix of each priceable item (id -> prefix) of ordinary, partner and APEX (BTC) orders.</summary>
        protected Hashtable priceableitemToPrefix = new Hashtable();
        protected Hashtable priceableitemToPrefixPartner = new Hashtable();
        protected Hashtable priceableitemToPrefix_BTC = new Hashtable();
        protected Hashtable priceableitemToPrefixPartner_BTC = new Hashtable();

        /// <summary>The order total split by prefix (prefix -> amount), once worked out for the receipt.</summary>
        protected Hashtable prefixAndAmount = new Hashtable();
        protected bool prefixSubtotalDetermined;

        /// <summary>The order's total, and what of it is not in the split products' total.</summary>
        public decimal OrderTotal { get; set; }
        protected decimal OtherProductTotal;

        /// <summary>Works out <see cref="prefixAndAmount"/>, the order total of each barcode prefix.</summary>
        protected abstract void DetermineAllPrefixSubtotals();

        /// <summary>No order total barcode for an order made offsite (with lab products) where the settings say to bypass it.</summary>
        protected bool SkipOrderTotalBarcodeForOffsite()
        {
            return bypassOrderTotalBarcodeForOffsiteOrders && _bbhelper != null && _bbhelper.ExistsLabProducts;
        }

        /// <summary>The barcode of a line item's UPC, as the line's barcode attributes say; none for an item without one.</summary>
        protected LineNodeBase[] CreateLineItemBarcode(PricingLineItem item)
        {
            string sku = item.sku;
            if (string.IsNullOrEmpty(sku) || sku == "0")
            {
                return null;
            }
            return new LineNodeBase[] { new GenericBarcodeLineNode(_barcodeAttributes, sku) };
        }
    }
}
