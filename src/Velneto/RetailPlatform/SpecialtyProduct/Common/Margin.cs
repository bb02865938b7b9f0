using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// The page margins of a specialty product (book binding margins), as fractions of the page size.
    /// A front (right hand) page has FrontLeft/FrontRight, a back (left hand) page of a duplex product
    /// has BackLeft/BackRight; Top and Bottom apply to both.
    /// </summary>
    [Serializable]
    public class Margin
    {
        public Margin(bool isDuplex)
        {
            IsDuplex = isDuplex;
        }

        public bool IsDuplex { get; private set; }
        public double FrontLeft { get; set; }
        public double FrontRight { get; set; }
        public double BackLeft { get; set; }
        public double BackRight { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }

        /// <summary>
        /// Loads the product's margins from its product properties (MarginFrontLeft, MarginFrontRight, MarginBackLeft,
        /// MarginBackRight, MarginTop, MarginBottom) for the destination.
        /// </summary>
        public static Margin Load(string productIdentifier, string destination, IBOFactory boFactory, bool isDuplex = false)
        {
            Margin margin = new Margin(isDuplex);
            IRowCollectionBase pPropCollection = boFactory.GetBO("ProductPropertyCollection") as IRowCollectionBase;
            IRow[] rows = pPropCollection.GetRows(false,
                                                  String.Format(@"ProductIdentifier = '{0}' AND Destination = '{1}' AND PropertyName LIKE 'Margin%'",
                                                                EscapeFilterValue(productIdentifier), EscapeFilterValue(destination)));
            foreach (IRow row in rows)
            {
                double value = 0;
                double.TryParse((string)row["PropertyValue"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
                switch ((string)row["PropertyName"])
                {
                    case "MarginFrontLeft": margin.FrontLeft = value; break;
                    case "MarginFrontRight": margin.FrontRight = value; break;
                    case "MarginBackLeft": margin.BackLeft = value; break;
                    case "MarginBackRight": margin.BackRight = value; break;
                    case "MarginTop": margin.Top = value; break;
                    case "MarginBottom": margin.Bottom = value; break;
                }
            }
            return margin;
        }

        /// <summary>
        /// True when the page at pageIndex is a left hand (back) page: the odd pages of a duplex product.
        /// </summary>
        public bool IsLeft(int pageIndex)
        {
            return IsDuplex && (pageIndex % 2) == 1;
        }

        /// <summary>
        /// The normalized region of the page inside its margins.
        /// </summary>
        public Roi GetUsableRegionForPage(int pageIndex)
        {
            bool left = IsLeft(pageIndex);
            double marginLeft = left ? BackLeft : FrontLeft;
            double marginRight = left ? BackRight : FrontRight;
            return new Roi(marginLeft, Top, 1.0 - marginLeft - marginRight, 1.0 - Top - Bottom);
        }

        /// <summary>
        /// NGLU takes one margin for all sides, in the page's units: the widest side margin.
        /// </summary>
        public double ValueForNGLU(double pageWidth)
        {
            return Math.Max(Math.Max(FrontLeft, FrontRight), Math.Max(BackLeft, BackRight)) * pageWidth;
        }

        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
