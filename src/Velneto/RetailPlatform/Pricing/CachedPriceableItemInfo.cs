/*
 * Builds a serializable snapshot of one priceable item from its own row and the rows of its price
 * bands, wrapping each band row in a CachedBandPrice. Fields are filled once in the constructor
 * and read back through properties with private setters. PricingCategory is a small holder whose
 * CompareTo lets categories be sorted by sortValue.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.Pricing
{
    [System.Serializable]
    public class CachedPriceableItemInfo : IReadPriceableItemInfo
    {
        private string mPriceableItemId;
        private string mUPC;
        private string mUIName;
        private string mType;
        private string mCategoryName;
        private int mSortValue;
        /// <summary>
        /// Created along with the field, so Prices is never null and the constructor can add to it
        /// at once.
        /// </summary>
        private List<IReadBandPrice> mPrices = new List<IReadBandPrice>();

        public
        CachedPriceableItemInfo(IRow priceableItemRow, IRow[] priceRows)
        {
            mPriceableItemId    = (string)priceableItemRow["PriceableItemId"];
            mUPC                = (string)priceableItemRow["UPC"];
            mUIName             = (string)priceableItemRow["UIName"];
            mType               = (string)priceableItemRow["Type"];
            mCategoryName       = (string)priceableItemRow["categoryname"];
            mSortValue          = (int)priceableItemRow["SortValue"];
            // Bands are added in array order; an empty array leaves Prices empty, and a null array
            // makes the foreach throw NullReferenceException.
            foreach( IRow aRow in priceRows )
                Prices.Add(new CachedBandPrice(aRow));
        }

        #region IReadPriceableItemInfo Members

        public string
        PriceableItemId
        {
            get { return mPriceableItemId; }
            private set { mPriceableItemId = value; }
        }
        public string
        UPC
        {
            get { return mUPC; }
            private set { mUPC = value; }
        }
        public string
        UIName
        {
            get { return mUIName; }
            private set { mUIName = value; }
        }
        public string
        Type
        {
            get { return mType; }
            private set { mType = value; }
        }
        public string
        CategoryName
        {
            get { return mCategoryName; }
            private set { mCategoryName = value; }
        }
        public int
        SortValue
        {
            get { return mSortValue; }
            private set { mSortValue = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers can add or remove bands on the cached
        /// item.
        /// </summary>
        public List<IReadBandPrice>
        Prices
        {
            get { return mPrices; }
        }

        #endregion
    }

    class PricingCategory : System.IComparable
    {
     public string id;
     public string name;
     public int sortValue;
    public PricingCategory( string _id, string _name, int _sortValue )
    {
        id = _id;
        name = _name;
        sortValue = _sortValue;
    }

        #region IComparable Members

        public int 
        CompareTo(object _rhs)
        {
            // Anything that is not a PricingCategory, null included, compares as equal instead of
            // throwing.
            PricingCategory rhs = _rhs as PricingCategory;
            if( rhs == null )
                return 0;

            // Orders by sortValue only: a sortValue of 3 against 7 gives a negative result, so a
            // sort places the first ahead; id and name play no part.
            return sortValue.CompareTo( ((PricingCategory)_rhs).sortValue );
        }

        #endregion
   }
}
