/*
 * Loads every priceable item and its band prices from the factory's PriceableItemCollection and
 * PriceCollection, then serves lookups by item id, by quantity and by position. Item objects live
 * in a static, case-insensitive dictionary that is filled only when empty, so the first instance
 * constructed loads them and later instances share those same objects. Each constructor splits the
 * dictionary into Fee, Product and Charge lists ordered by SortValue, and these lists back the
 * index-based accessors. Writes go through the per-item band lists: SetBandData changes an
 * existing band, AddBandData creates a price row and inserts its wrapper, and DeleteBandData
 * removes the rows and empties the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Pricing
{
    public class DBPriceableItemInfoColl : IReadWritePriceableItemInfoColl
    {
        #region IReadPriceableItemInfoColl

        #region Domain methods

        /// <summary>
        /// Every id-based member looks items up here. A missing id or a null entry raises a plain
        /// Exception naming the id, and a null id makes the dictionary itself throw
        /// ArgumentNullException.
        /// </summary>
        private IReadWritePriceableItemInfo GetPriceableItemInfo(string priceableItemId)
        {
            IReadWritePriceableItemInfo rec = null;

            if (!m_PriceableItemInfos.TryGetValue(priceableItemId, out rec))
            {
                throw new Exception(string.Format("Could not find m_PriceableItemInfos entry for the priceableitem id \"{0}\"", priceableItemId));
            }

            if (rec == null)
            {
                throw new Exception(string.Format("m_PriceableItemInfos value for the priceableitem id \"{0}\" was null", priceableItemId));
            }

            return rec;
        }

        // the number of dynamic pricing bands in priceInfo record
        public int GetNumberOfBandsForItem(string sPriceableItemId)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // Counts the item's in-memory band list, so bands added or deleted through this class
            // since loading are reflected.
            return rec.Prices.Count;
        }

        // When we are given a quantity, we select the correct price band
        public IReadBandPrice GetDataForQty(string sPriceableItemId, int quantity)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // With the bands in ascending MinQty order, Last picks the band with the highest
            // MinQty not above quantity. Example: bands at 1, 10 and 50 give the band at 10 for
            // quantity 25 and the band at 50 for quantity 50. A quantity below every MinQty, or an
            // item with no bands, makes Last throw InvalidOperationException.
            return rec.Prices.Last(x => x.MinQty <= quantity);
        }

        // When we need to find the band by index
        public IReadBandPrice GetBandData(string sPriceableItemId, int nIndex)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // nIndex counts bands in ascending MinQty order, the same order SetBandData uses.
            if (nIndex < 0 || nIndex >= rec.Prices.Count)
            {
                throw new ArgumentOutOfRangeException(string.Format("Index ({0}) is out of range for priceableitemid \"{1}\" which has {2} pricing bands", nIndex, sPriceableItemId, rec.Prices.Count));
            }

            return rec.Prices[nIndex];
        }

        /// <summary>
        /// Static, so every instance shares it; the OrdinalIgnoreCase comparer lets "ABC" and "abc"
        /// find the same item.
        /// </summary>
        private static Dictionary<string, IReadWritePriceableItemInfo> m_PriceableItemInfos = new Dictionary<string, IReadWritePriceableItemInfo>(StringComparer.OrdinalIgnoreCase);

        public string GetUPC(string sPriceableItemId)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // An empty UPC comes back as null, so callers get one value for both missing and
            // blank.
            if (!string.IsNullOrEmpty(rec.UPC))
            {
                return rec.UPC;
            }

            return null;
        }

        public string GetPriceableItemName(string sPriceableItemId)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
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
                // The three lists are null only until the constructor assigns them, so after
                // construction this is simply the fee count.
                if (m_FeePriceableItemInfos != null)
                {
                    return m_FeePriceableItemInfos.Count;
                }
                else
                {
                    return (0);
                }
            }
        }

        public IReadPriceableItemInfo GetFee(int nIndex)
        {
            if (nIndex < 0 || nIndex >= NumFees)
            {
                throw new ArgumentOutOfRangeException(string.Format("Index ({0}) is out of range for fee priceableitemidinfo which has {1}", nIndex, NumFees));
            }

            return m_FeePriceableItemInfos[nIndex];
        }

        public int GetFeeIndex(string sPriceableItemId)
        {
            // Matches ids ignoring case, like the dictionary. The result is a position in the
            // SortValue-ordered fee list, so it can be passed straight to GetFee.
            int nIndex = m_FeePriceableItemInfos.FindIndex(x => string.Compare(x.PriceableItemId, sPriceableItemId, true) == 0);
            if (-1 == nIndex)
            {
                throw new Exception(string.Format("Could not find priceableitemid \"{0}\" in the collection of fee priceableitemidinfo's", sPriceableItemId));
            }
            return (nIndex);
        }

        // Product entries
        public int NumProds
        {
            get
            {
                if (m_ProdPriceableItemInfos != null)
                {
                    return m_ProdPriceableItemInfos.Count;
                }
                else
                {
                    return (0);
                }
            }
        }

        public IReadPriceableItemInfo GetProd(int nIndex)
        {
            if (nIndex < 0 || nIndex >= NumProds)
            {
                throw new ArgumentOutOfRangeException(string.Format("Index ({0}) is out of range for product priceableitemidinfo which has {1}", nIndex, NumProds));
            }

            return m_ProdPriceableItemInfos[nIndex];
        }

        public int GetProdIndex(string sPriceableItemId)
        {
            // Same case-insensitive match, giving a position usable with GetProd.
            int nIndex = m_ProdPriceableItemInfos.FindIndex(x => string.Compare(x.PriceableItemId, sPriceableItemId, true) == 0);
            if (-1 == nIndex)
            {
                throw new Exception(string.Format("Could not find priceableitemid \"{0}\" in the collection of product priceableitemidinfo's", sPriceableItemId));
            }
            return (nIndex);
        }


        // Charge entries
        public int NumCharges
        {
            get
            {
                if (m_ChargePriceableItemInfos != null)
                {
                    return m_ChargePriceableItemInfos.Count;
                }
                else
                {
                    return (0);
                }
            }
        }

        public IReadPriceableItemInfo GetCharge(int nIndex)
        {
            if (nIndex < 0 || nIndex >= NumCharges)
            {
                throw new ArgumentOutOfRangeException(string.Format("Index ({0}) is out of range for charge priceableitemidinfo which has {1}", nIndex, NumCharges));
            }

            return m_ChargePriceableItemInfos[nIndex];
        }

        public int GetChargeIndex(string sPriceableItemId)
        {
            // Same case-insensitive match, giving a position usable with GetCharge.
            int nIndex = m_ChargePriceableItemInfos.FindIndex(x => string.Compare(x.PriceableItemId, sPriceableItemId, true) == 0); ;
            if (-1 == nIndex)
            {
                throw new Exception(string.Format("Could not find priceableitemid \"{0}\" in the collection of charge priceableitemidinfo's", sPriceableItemId));
            }
            return (nIndex);
        }

        #endregion

        #endregion

        public DBPriceableItemInfoColl(IBOFactory BOFactory)
        {
            m_BOFactory = BOFactory;

            m_PriceColl = (IRowCollection)m_BOFactory.GetBO("PriceCollection",true);
            var priceableItemColl = (IRowCollection)m_BOFactory.GetBO("PriceableItemCollection", true);

            // The first instance constructed loads the items, and later instances reuse those item
            // objects, whose band wrappers hold rows fetched by that first instance, even though
            // each instance fetches its own m_PriceColl above. A repeated PriceableItemId keeps
            // the later row, because the indexer overwrites where Add would throw.
            if (m_PriceableItemInfos.Count == 0)
            {
                for (int i = 0; i < priceableItemColl.RowCount; i++)
                {
                    m_PriceableItemInfos[(string)priceableItemColl[i]["PriceableItemId"]] = new DBPriceableItemInfo(priceableItemColl[i], BOFactory, m_PriceColl);
                }
            }

            // Type is compared ignoring case, and items of any other Type stay in the dictionary
            // but appear in none of the three lists. OrderBy is stable, so items with equal
            // SortValue keep dictionary enumeration order.
            m_FeePriceableItemInfos = m_PriceableItemInfos.Where(x => string.Compare(x.Value.Type, "Fee", true) == 0).Select(x => x.Value).OrderBy(x => x.SortValue).ToList();
            m_ProdPriceableItemInfos = m_PriceableItemInfos.Where(x => string.Compare(x.Value.Type, "Product", true) == 0).Select(x => x.Value).OrderBy(x => x.SortValue).ToList();
            m_ChargePriceableItemInfos = m_PriceableItemInfos.Where(x => string.Compare(x.Value.Type, "Charge", true) == 0).Select(x => x.Value).OrderBy(x => x.SortValue).ToList();
        }


        #region IReadWritePriceableItemInfo

        /// <summary>
        /// nIndex locates the band in ascending MinQty order. The cast works because Prices hands
        /// back the same band objects the item holds, so the write reaches the row. Changing MinQty
        /// this way does not move the band within the list.
        /// </summary>
        public void SetBandData(string sPriceableItemId, int nIndex, int mMin, int nDecimalPlaces, decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah,
                decimal solePriceInMoolah, string sUPCOverride, int bitMask)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            if (nIndex < 0 || nIndex >= rec.Prices.Count)
            {
                throw new ArgumentOutOfRangeException(string.Format("Index ({0}) is out of range for priceableitemid \"{1}\" which has {2} pricing bands", nIndex, sPriceableItemId, rec.Prices.Count));
            }

            ((IReadWriteBandPrice)rec.Prices[nIndex]).SetBandData(mMin, nDecimalPlaces, bandPriceInUnits, solePriceInUnits, bandPriceInMoolah, solePriceInMoolah, sUPCOverride, bitMask);
        }

        public void AddBandData(string sPriceableItemId, int nMin, int nDecimalPlaces, decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah,
                decimal solePriceInMoolah, string sUPCOverride, int bitMask)
        {
            // Looking the item up first means an unknown id throws before any row is added.
            var rec = GetPriceableItemInfo(sPriceableItemId);
            var row = m_PriceColl.AddRow();
            row["priceableitemid"] = sPriceableItemId;
            row["isVelnetoInstalled"] = true;

            // Bit values match DBBandPrice.SetBandData: 0 writes every column, otherwise 16 is
            // MinQty, 32 and 128 the unit prices, 64 and 256 the moolah prices, and 512 the UPC
            // override. Columns that are not selected keep whatever AddRow gave the new row.
            if ((bitMask == 0) || ((bitMask & 16) > 0))
            {
                row["MinQty"] = nMin;
            }
            if ((bitMask == 0) || ((bitMask & 32) > 0))
            {
                bandPriceInUnits = PricingData.RemoveDecimalPoint(bandPriceInUnits, nDecimalPlaces);
                row["BandPriceInUnits"] = bandPriceInUnits;
            }
            if ((bitMask == 0) || ((bitMask & 128) > 0))
            {
                solePriceInUnits = PricingData.RemoveDecimalPoint(solePriceInUnits, nDecimalPlaces);
                row["SolePriceInUnits"] = solePriceInUnits;
            }
            if ((bitMask == 0) || ((bitMask & 64) > 0))
            {
                bandPriceInMoolah = PricingData.RemoveDecimalPoint(bandPriceInMoolah, nDecimalPlaces);
                row["BandPriceInMoolah"] = bandPriceInMoolah;
            }
            if ((bitMask == 0) || ((bitMask & 256) > 0))
            {
                solePriceInMoolah = PricingData.RemoveDecimalPoint(solePriceInMoolah, nDecimalPlaces);
                row["SolePriceInMoolah"] = solePriceInMoolah;
            }
            if ((bitMask == 0) || ((bitMask & 512) > 0))
            {
                row["UPCOverride"] = sUPCOverride;
            }
            // The row is saved before it is wrapped, and the wrapper goes in at its MinQty
            // position, so GetDataForQty and the band indexes see it straight away.
            row.Update();

            rec.AddBandData(new DBBandPrice(row));
        }

        public void DeleteBandData(string sPriceableItemId)
        {
            var rec = GetPriceableItemInfo(sPriceableItemId);
            // Uses the same quote-doubling filter as the item constructor, with no sort because
            // every match is deleted.
            var rows = m_PriceColl.FindRows("PriceableItemId = '" + (sPriceableItemId ?? string.Empty).Replace("'", "''") + "'");
            if (rows.Length > 0)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    m_PriceColl.DeleteRow(rows[i]);
                }
                // All deletes are committed by one Update after the loop, and the in-memory list
                // is emptied only when rows were found.
                m_PriceColl.Update();
                rec.DeleteBandData();
            }
        }

        #endregion

        private List<IReadWritePriceableItemInfo> m_FeePriceableItemInfos;
        private List<IReadWritePriceableItemInfo> m_ProdPriceableItemInfos;
        private List<IReadWritePriceableItemInfo> m_ChargePriceableItemInfos;
        private IBOFactory m_BOFactory;
        private IRowCollection m_PriceColl;

        private Velneto.RetailPlatform.Logging.LoggingHelper m_Log;

        /// <summary>
        /// Creates the helper on first access and reuses it afterwards.
        /// </summary>
        private ILoggingHelper Log
        {
            get
            {
                if (m_Log == null)
                {
                    m_Log = new LoggingHelper("Pricing");
                }

                return m_Log;
            }
        }

    }
}
