/*
 * Serves pricing lookups for priceable items by id, building each item's record from the data
 * layer on first request and keeping it in a pluggable object cache afterwards. Every public
 * lookup goes through GetPriceableItemInfo, which checks the cache, and on a miss queries the
 * Price and PriceableItem collections, wraps the rows in a CachedPriceableItemInfo and saves it
 * under the id. The cache object is created lazily from a type name given to the constructor. The
 * logger is also created lazily, on first use.
 */
using RPCommonDefs = Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.BusinessObjects;
using System;
using System.Linq;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Pricing
{
    // This class is designed to wrap dip calls to the data layer and cache results in an implementation of the RPCommonDefs.IObjectCache interface
    public class CachedPriceableItemInfoColl : IReadPriceableItemInfoColl 
    {
        private IBOFactory m_BOFactory;
        /// <summary>
        /// Type name resolved with Type.GetType when the cache is first needed, so it must name a
        /// type that can be found from this assembly's context.
        /// </summary>
        private string m_objectCacheDataType;
        /// <summary>
        /// Null until the ObjectCache property first builds it, then reused for every lookup on
        /// this instance.
        /// </summary>
        private RPCommonDefs.IObjectCache mObjectCache;

        Velneto.RetailPlatform.Logging.LoggingHelper m_Log;

        /// <summary>
        /// Only stores its arguments, so a wrong cache type name surfaces on the first lookup, not
        /// here.
        /// </summary>
        public CachedPriceableItemInfoColl(IBOFactory BOFactory, string objectCacheDataType)
        {
            m_BOFactory = BOFactory;
            m_objectCacheDataType = objectCacheDataType;
        }

        #region IReadPriceableItemInfoColl Members

        // the number of dynamic pricing bands in priceInfo record
        public int GetNumberOfBandsForItem(string sPriceableItemId)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            return rec.Prices.Count;
        }

        // When we are given a quantity, we select the correct price band
        public IReadBandPrice GetDataForQty(string sPriceableItemId, int quantity)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // Last returns the final band whose MinQty is at most quantity. For bands with MinQty
            // 1, 10 and 50 in ascending order, quantity 25 gives the 10 band. A quantity below
            // every MinQty matches nothing and Last throws InvalidOperationException.
            return rec.Prices.Last(x => x.MinQty <= quantity);
        }

        // When we need to find the band by index
        public IReadBandPrice GetBandData(string sPriceableItemId, int nIndex)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // The message reports the band count so an out-of-range index can be matched against
            // the item's data.
            if (nIndex < 0 || nIndex >= rec.Prices.Count)
            {
                throw new ArgumentOutOfRangeException(string.Format("Index ({0}) is out of range for priceableitemid \"{1}\" which has {2} pricing bands", nIndex, sPriceableItemId, rec.Prices.Count));
            }

            return rec.Prices[nIndex];
        }

        public string GetUPC(string sPriceableItemId)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // An empty UPC is returned as null, so callers see a single value for both missing and
            // blank codes.
            if (!string.IsNullOrEmpty(rec.UPC))
            {
                return rec.UPC;
            }

            return null;
        }

        public string GetPriceableItemName(string sPriceableItemId)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // As with the UPC, an empty name is returned as null.
            if (!string.IsNullOrEmpty(rec.UIName))
            {
                return rec.UIName;
            }

            return null;
        }


        // Fee entries
        public int NumFees
        {
            get
            {
                // Reports no fee entries.
                return 0;
            }
        }

        public IReadPriceableItemInfo GetFee(int nIndex)
        {
            throw new NotImplementedException();
        }

        public int GetFeeIndex(string sPriceableItemId)
        {
            throw new NotImplementedException();
        }


        // Product entries
        public int NumProds
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IReadPriceableItemInfo GetProd(int nIndex)
        {
            throw new NotImplementedException();
        }

        public int GetProdIndex(string sPriceableItemId)
        {
            throw new NotImplementedException();
        }


        // Charge entries
        public int NumCharges
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public int GetChargeIndex(string sPriceableItemId)
        {
            throw new NotImplementedException();
        }

        public IReadPriceableItemInfo GetCharge(int nIndex)
        {
            throw new NotImplementedException();
        }

        #endregion

        private IReadPriceableItemInfo GetPriceableItemInfo(string id)
        {
            IReadPriceableItemInfo rec = null;

            // A null id is reported before any cache access, since it cannot serve as a cache key
            // or in the row filter.
            if (id == null)
            {
                Log.LogErrAndThrow(new ArgumentNullException("id", "GetIPriceableItemInfo must be given a non-null priceableitem id"));
            }

            try
            {
                // The id is the cache key, so a hit skips both data layer queries below.
                var obj = ObjectCache.Get(id);

                if (obj == null)
                {
                    // Single quotes in the id are doubled so the id stays a single quoted literal
                    // in the filter; rows come back sorted by MinQty for band selection.
                    var priceRows = ((IRowCollection)m_BOFactory.GetBO("PriceCollection", true)).FindRows("PriceableItemId = '" + (id ?? string.Empty).Replace("'", "''") + "'", "MinQty");
                    // An item with no price rows has no bands, so no record is built or cached for
                    // it.
                    if (priceRows.Count() == 0)
                    {
                        throw new Exception("Failed to find a row in the Price table for the priceableItemId");
                    }

                    var priceableItemRows = ((IRowCollection)m_BOFactory.GetBO("PriceableItemCollection", true)).FindRows("PriceableItemId = '" + (id ?? string.Empty).Replace("'", "''") + "'");
                    // Zero or several PriceableItem rows are both rejected, with the count found
                    // in the message.
                    if (priceableItemRows.Count() != 1)
                    {
                        throw new Exception(string.Format("Failed to find one row in the PriceableItem table for the priceableItemId. Found {0} rows", priceableItemRows.Count()));
                    }

                    rec = new CachedPriceableItemInfo(priceableItemRows[0], priceRows);
                    ObjectCache.Save(id, rec);
                }
                else
                {
                    rec = obj as IReadPriceableItemInfo;
                    // A cached object of another type under this id is reported, not cast.
                    if (rec == null)
                    {
                        Log.LogErrAndThrow(new Exception(string.Format("Object with id string = \"{0}\" does not implement IReadPriceableItemInfo", id)));
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in the lookup, including the ones raised above, is passed to the
                // logger with the id.
                Log.LogErrAndThrow(e, "GetIPriceableItemInfo({0}) unexpected exception while getting the priceableiteminfo", id);
            }

            return rec;
        }

        private RPCommonDefs.IObjectCache ObjectCache
        {
            get
            {
                if (mObjectCache == null)
                {
                    // Type.GetType returns null when the name cannot be resolved, which is checked
                    // before construction.
                    var type = Type.GetType(m_objectCacheDataType);
                    if (type == null)
                    {
                        Log.LogErrAndThrow(new Exception(string.Format("Type.GetType({0}) returned null", m_objectCacheDataType)));
                    }

                    try
                    {
                        // The cache type needs a constructor taking one string; it receives
                        // "PriceableItem".
                        mObjectCache = (RPCommonDefs.IObjectCache)Activator.CreateInstance(type, new object[] { "PriceableItem" });
                    }
                    catch (Exception e)
                    {
                        Log.LogErrAndThrow(e, "CreateInstance for type {0} thew an exception", type);
                    }
                }

                return mObjectCache;
            }
        }

        private LoggingHelper Log
        {
            get
            {
                // Built on first use under the "Pricing" name and kept for the life of the
                // instance.
                if (m_Log == null)
                {
                    m_Log = new LoggingHelper("Pricing");
                }

                return m_Log;
            }
        }
    }
}
