using System;
using System.Globalization;

namespace Velneto.PM.ReceiptBlockBuilders
{
    /// <summary>
    /// Makes the data of a UCC-128 transaction barcode the register scans: the retailer's prefix (receipt setting
    /// UCC128_Prefix), the item's UPC, its quantity (3 digits) and its price in hundredths (6 digits).
    /// </summary>
    public class Ucc128BarcodeHelper
    {
        public string GenerateCode128Data(string prefix, string upc, int quantity, decimal price)
        {
            if (quantity < 0 || quantity > 999)
            {
                throw new ArgumentOutOfRangeException("quantity", quantity, "a UCC-128 transaction barcode holds a quantity of 0 to 999");
            }
            long hundredths = (long)Math.Round(price * 100m, MidpointRounding.AwayFromZero);
            if (hundredths < 0 || hundredths > 999999)
            {
                throw new ArgumentOutOfRangeException("price", price, "a UCC-128 transaction barcode holds a price of 0 to 9999.99");
            }
            return (prefix ?? string.Empty) + (upc ?? string.Empty)
                + quantity.ToString("000", CultureInfo.InvariantCulture) + hundredths.ToString("000000", CultureInfo.InvariantCulture);
        }
    }
}
