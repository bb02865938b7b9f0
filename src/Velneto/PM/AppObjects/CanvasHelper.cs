using System;
using System.Globalization;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The canvas print screens' product lookups: the gallery wrap of a canvas product that an
    /// external interface agent (EIA) supplies, its GalleryWrap property in the ProductProperty table.
    /// </summary>
    public class CanvasHelper
    {
        /// <summary>
        /// The product's gallery wrap (the inches the picture is wrapped round the frame on each side),
        /// its ProductProperty GalleryWrap; 0 where the product has none.
        /// </summary>
        public double EIAGalleryWrap(string productId)
        {
            IBOFactory factory = new BOFactory();
            IRowCollection rows = (IRowCollection)factory.GetBO("ProductPropertyCollection", true);
            IRow[] rowList = rows.GetRows(true, "productIdentifier = '" + productId.Replace("'", "''") + "' AND propertyName = 'GalleryWrap'");
            if (rowList.Length == 0)
                return 0;
            return Convert.ToDouble(rowList[0]["propertyValue"].ToString(), CultureInfo.InvariantCulture);
        }
    }
}
