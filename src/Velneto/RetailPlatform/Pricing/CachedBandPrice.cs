/*
 * Turns one band-price row into a serializable, read-only snapshot. The constructor reads six
 * named columns once, and because the setters are private, the properties then only hand back
 * those copies. A minimum quantity and a UPC override sit beside paired band and sole prices, each
 * given in units and in moolah.
 */
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.Pricing
{
    [System.Serializable]
    public class CachedBandPrice: IReadBandPrice
    {
        private int mMinQty;
        private decimal mBandPriceInUnits;
        private decimal mSolePriceInUnits;
        private decimal mBandPriceInMoolah;
        private decimal mSolePriceInMoolah;
        private string mUPCOverride;

        public
        CachedBandPrice( IRow m_BandPriceRow )
        {
            // Each cast unboxes, so the column must hold a boxed value of exactly that type; an
            // int in a decimal column, or a DBNull, throws InvalidCastException and no object is
            // built.
            BandPriceInMoolah = (decimal)m_BandPriceRow["BandPriceInMoolah"];
            SolePriceInMoolah = (decimal)m_BandPriceRow["SolePriceInMoolah"];
            BandPriceInUnits  = (decimal)m_BandPriceRow["BandPriceInUnits"];
            SolePriceInUnits  = (decimal)m_BandPriceRow["SolePriceInUnits"];
            MinQty            = (int)m_BandPriceRow["MinQty"];
            // A null in this column gives a null UPCOverride rather than an exception; a DBNull
            // still throws.
            UPCOverride       = (string)m_BandPriceRow["UPCOverride"];
        }

        public int
        MinQty
        {
            get { return mMinQty; }
            private set { mMinQty = value; }
        }
        public decimal
        BandPriceInUnits
        {
            get { return mBandPriceInUnits;  }
            private set { mBandPriceInUnits = value;  }
        }
        public decimal SolePriceInUnits
        {
            get { return mSolePriceInUnits; }
            private set { mSolePriceInUnits = value; }
        }
        public decimal
        BandPriceInMoolah
        {
            get { return mBandPriceInMoolah; }
            private set { mBandPriceInMoolah = value; }
        }
        public decimal
        SolePriceInMoolah
        {
            get { return mSolePriceInMoolah; }
            private set { mSolePriceInMoolah = value; }
        }
        public string
        UPCOverride
        {
            get { return mUPCOverride;  }
            private set { mUPCOverride = value;  }
        }
    }
}
