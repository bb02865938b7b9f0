using System;
using System.Collections.Generic;
using System.Collections;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
	/// <summary>
    /// A class that holds information about a product item that qualifies for a discount, used to
    /// compare the per-unit prices of the items.
    /// </summary>
    internal class DiscountQualifiedProductInfo : IComparable, IComparer
    {
		/// <summary>
		/// The item tag of a product item shopping-cart entry.
		/// </summary>
        internal string Tag { get; private set;}

		/// <summary>
		/// The destination String for a product item shopping-cart entry.
		/// </summary>
        internal string Destination {get; private set;}

		/// <summary>
		/// The index of the product item in the shopping-cart order collection.
		/// </summary>
        internal int CartIndex { get; private set;}

		/// <summary>
		/// The band-specific price.
		/// </summary>
        internal decimal BandPrice { get; private set;}

		/// <summary>
		/// The per-unit "sole" price.
		/// </summary>
        internal decimal SolePrice { get; private set;}

		/// <summary>
		/// The order quantity; at least one.
		/// </summary>
        internal int Qty {get; private set;}

		/// <summary>
		/// Amount of discount that applies to this item.
		/// </summary>
        internal decimal Amount {get; private set;}

        internal DiscountQualifiedProductInfo(string tag, string dest, int qty, decimal bandprice, decimal soleprice, decimal amount, int index)
        {
            Tag = tag;
            Destination = dest;
            CartIndex = index;
            BandPrice = bandprice;
            SolePrice = soleprice;
            Amount = amount;
            Qty = (qty > 0) ? qty : 1;
        }

		/// <summary>
		/// Compare the calculated per-unit price of this object to another.
		/// </summary>
		/// <param name="_rhs">An instance of another DiscountQualifiedProductInfo object.  Only the per-unit
		/// price of the objects is compared; any other object compares as equal.
		/// </param>
		/// <returns>Return a negative value if this object is less than the other object, 0 if they equal, and a
		/// positive value if this object is greater than the other.</returns>
        public int CompareTo(object _rhs)
        {
            DiscountQualifiedProductInfo rhs = _rhs as DiscountQualifiedProductInfo;
            if (rhs == null)
                return 0;

			decimal thisPricePerUnit = this.SolePrice + (this.BandPrice / this.Qty);
			decimal rhsPricePerUnit = rhs.SolePrice + (rhs.BandPrice / rhs.Qty);

			return thisPricePerUnit.CompareTo(rhsPricePerUnit);
		}

		int IComparer.Compare(object x, object y)
		{
			DiscountQualifiedProductInfo xx = x as DiscountQualifiedProductInfo;
			if (xx == null)
				return 0;
			DiscountQualifiedProductInfo yy = y as DiscountQualifiedProductInfo;
			if (yy == null)
				return 0;

			return xx.CompareTo(yy);
		}
	}

    internal class DiscountCommon
    {
        #region Internal Services

        [field:NonSerialized]
        internal static LoggingHelper mEventLog;

        internal static LoggingHelper Log
        {
            get
            {
                if (mEventLog == null)
                {
                    mEventLog = new LoggingHelper("Discount");
                }
                return mEventLog;
            }
        }
        #endregion
    }
}
