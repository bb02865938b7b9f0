/*
 * Represents one priceable item: scalar details read from its item row, plus an in-memory list of
 * band prices built from the price rows whose PriceableItemId matches. The constructor loads those
 * price rows sorted by MinQty. AddBandData inserts each new band at its sorted position, so the
 * list stays in ascending MinQty order, which the collection's quantity lookup and band indexes
 * depend on. DeleteBandData only empties the list and leaves the price rows to the caller. Among
 * the setters, only UIName writes through to the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.Pricing
{
    public class DBPriceableItemInfo : IReadWritePriceableItemInfo
    {
        #region IReadPriceableItemInfo Members

        public string PriceableItemId
        {
            get
            {
                if (m_PriceableItemRow["PriceableItemId"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)m_PriceableItemRow["PriceableItemId"];
                }
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string UPC
        {
            get
            {
                if (m_PriceableItemRow["UPC"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)m_PriceableItemRow["UPC"];
                }
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string UIName
        {
            get
            {
                if (m_PriceableItemRow["UIName"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)m_PriceableItemRow["UIName"];
                }
            }
            set
            {
                // Each assignment is its own BeginEdit and Update pair on the item row.
                m_PriceableItemRow.BeginEdit();
                m_PriceableItemRow["UIName"] = value;
                m_PriceableItemRow.Update();
            }
        }

        public string Type
        {
            get
            {
                if (m_PriceableItemRow["Type"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)m_PriceableItemRow["Type"];
                }
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string CategoryName
        {
            get
            {
                if (m_PriceableItemRow["categoryname"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)m_PriceableItemRow["categoryname"];
                }
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int SortValue
        {
            get
            {
                if (m_PriceableItemRow["SortValue"] == null)
                {
                    return (0);
                }
                else
                {
                    return (int)m_PriceableItemRow["SortValue"];
                }
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public List<IReadBandPrice> Prices
        {
            get
            {
                // ConvertAll builds a new list on each call, so adding to or removing from the
                // returned list leaves the bands held here untouched. The band objects themselves
                // are shared, so a caller can cast an entry back to IReadWriteBandPrice and write
                // through it.
                return m_BandPrices.ConvertAll(x => x as IReadBandPrice);
            }
        }

        public void AddBandData(IReadWriteBandPrice bandPrice )
        {
            if (bandPrice == null)
            {
                throw new ArgumentNullException("bandPrice");
            }

            // Where bandPrice sorts AFTER the last bandPrice in the collection
            var lastEqualOrLessQty = m_BandPrices.Where(x => x.MinQty < bandPrice.MinQty).Select((x, index) => new { index = index }).LastOrDefault();

            // Since the list is sorted ascending by MinQty, the bands with a smaller MinQty form a
            // prefix, so the last one's index in the filtered sequence is also its list position.
            // Example: with MinQty 1, 10, 50, a new band of 10 filters to [1] at index 0 and is
            // inserted at 1, ahead of the existing 10. An empty list, or a band smaller than all
            // others, gives null and insertion at 0.
            m_BandPrices.Insert((lastEqualOrLessQty == null) ? 0 : lastEqualOrLessQty.index + 1, bandPrice);
        }

        public void DeleteBandData()
        {
            // Assigning a new list rather than clearing the old one leaves lists returned earlier
            // by Prices unchanged; the price rows themselves are not touched here.
            m_BandPrices = new List<IReadWriteBandPrice>();
        }

        #endregion

        public DBPriceableItemInfo(IRow priceableItemRow, IBOFactory BOFactory, IRowCollection priceColl)
        {
            if (priceableItemRow == null)
            {
                throw new ArgumentNullException("priceableItemRow");
            }

            if (BOFactory == null)
            {
                throw new ArgumentNullException("BOFactory");
            }

            m_BOFactory = BOFactory;
            m_PriceableItemRow = priceableItemRow;
            // Single quotes in the id are doubled so the filter stays one quoted literal, for
            // example O'Hara becomes 'O''Hara', and a null id searches for the empty string.
            // Sorting by MinQty sets up the ascending order that AddBandData and the collection's
            // lookups rely on.
            IRow[] bandPriceRows = priceColl.FindRows("PriceableItemId = '" + ((string)priceableItemRow["priceableitemid"] ?? string.Empty).Replace("'", "''") + "'", "MinQty");
            foreach (IRow bandPriceRow in bandPriceRows)
            {
                m_BandPrices.Add(new DBBandPrice(bandPriceRow));
            }
        }

        private IRow m_PriceableItemRow;
        private IBOFactory m_BOFactory;
        /// <summary>
        /// Kept in ascending MinQty order; it starts empty so an item with no price rows still
        /// supports AddBandData and DeleteBandData.
        /// </summary>
        private List<IReadWriteBandPrice> m_BandPrices = new List<IReadWriteBandPrice>();
    }
}
