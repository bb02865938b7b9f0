/*
 * Wraps a single band-price row so callers read and write its quantity threshold, prices and UPC
 * override through the band-price interfaces. Each getter reads the row afresh on every access and
 * turns a null column into 0, or into null for the UPC override. SetBandData writes a
 * caller-chosen subset of columns between one BeginEdit and Update. It passes the four price
 * values through PricingData.RemoveDecimalPoint first and cancels the edit if any step throws. The
 * row is supplied once at construction and never replaced.
 */
using System;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.Pricing
{
    public class DBBandPrice : IReadWriteBandPrice
    {
        #region IReadBandPrice
        
        public decimal BandPriceInMoolah
        {
            get
            {
                // Because the column is read on every call, a value written through SetBandData on
                // this row shows up on the next read; a null column reads as 0.
                if (m_BandPriceRow["BandPriceInMoolah"] == null)
                {
                    return (0.0m);
                }
                else
                {
                    return (decimal)m_BandPriceRow["BandPriceInMoolah"];
                }
            }
        }

        public decimal BandPriceInUnits
        {
            get
            {
                if (m_BandPriceRow["BandPriceInUnits"] == null)
                {
                    return (0.0m);
                }
                else
                {
                    return (decimal)m_BandPriceRow["BandPriceInUnits"];
                }
            }
        }

        public decimal SolePriceInMoolah
        {
            get
            {
                if (m_BandPriceRow["SolePriceInMoolah"] == null)
                {
                    return (0.0m);
                }
                else
                {
                    return (decimal)m_BandPriceRow["SolePriceInMoolah"];
                }
            }
        }

        public decimal SolePriceInUnits
        {
            get
            {
                if (m_BandPriceRow["SolePriceInUnits"] == null)
                {
                    return (0.0m);
                }
                else
                {
                    return (decimal)m_BandPriceRow["SolePriceInUnits"];
                }
            }
        }

        public int MinQty
        {
            get
            {
                if (m_BandPriceRow["MinQty"] == null)
                {
                    return (0);
                }
                else
                {
                    return (int)m_BandPriceRow["MinQty"];
                }
            }
        }

        public string UPCOverride
        {
            get
            {
                if (m_BandPriceRow["UPCOverride"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)m_BandPriceRow["UPCOverride"];
                }
            }
        }

        /// <summary>
        /// bitMask picks the columns to write: 0 writes all six, otherwise 16 is MinQty, 32
        /// BandPriceInUnits, 128 SolePriceInUnits, 64 BandPriceInMoolah, 256 SolePriceInMoolah and
        /// 512 UPCOverride, and other bits have no effect here. Example: bitMask 48 (16 | 32)
        /// writes only MinQty and BandPriceInUnits and leaves the other columns as they were.
        /// </summary>
        public void SetBandData(int mMin, int nDecimalPlaces, decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah,
                    decimal solePriceInMoolah, string sUPCOverride, int bitMask)
        {
            try
            {
                m_BandPriceRow.BeginEdit();
                if ((bitMask == 0) || ((bitMask & 16) > 0))
                {
                    m_BandPriceRow["MinQty"] = mMin;
                }
                if ((bitMask == 0) || ((bitMask & 32) > 0))
                {
                    // Only the four price values go through RemoveDecimalPoint with
                    // nDecimalPlaces; MinQty and the UPC override are stored as given, and the
                    // getters return the stored value without reversing this step.
                    bandPriceInUnits = PricingData.RemoveDecimalPoint(bandPriceInUnits, nDecimalPlaces);
                    m_BandPriceRow["BandPriceInUnits"] = bandPriceInUnits;
                }
                if ((bitMask == 0) || ((bitMask & 128) > 0))
                {
                    solePriceInUnits = PricingData.RemoveDecimalPoint(solePriceInUnits, nDecimalPlaces);
                    m_BandPriceRow["SolePriceInUnits"] = solePriceInUnits;
                }
                if ((bitMask == 0) || ((bitMask & 64) > 0))
                {
                    bandPriceInMoolah = PricingData.RemoveDecimalPoint(bandPriceInMoolah, nDecimalPlaces);
                    m_BandPriceRow["BandPriceInMoolah"] = bandPriceInMoolah;
                }
                if ((bitMask == 0) || ((bitMask & 256) > 0))
                {
                    solePriceInMoolah = PricingData.RemoveDecimalPoint(solePriceInMoolah, nDecimalPlaces);
                    m_BandPriceRow["SolePriceInMoolah"] = solePriceInMoolah;
                }
                if ((bitMask == 0) || ((bitMask & 512) > 0))
                {
                    m_BandPriceRow["UPCOverride"] = sUPCOverride;
                }
                m_BandPriceRow.Update();
            }
            catch (Exception ex)
            {
                // Cancelling before rethrowing means a failure partway through, such as a failed
                // cast or update, does not leave the edit begun above open with only some columns
                // written.
                m_BandPriceRow.CancelEdit();
                throw ex;
            }
        }

        #endregion

        public DBBandPrice(IRow bandPriceRow)
        {
            if (bandPriceRow == null)
            {
                throw new ArgumentNullException("bandPriceRow");
            }

            m_BandPriceRow = bandPriceRow;
        }

        /// <summary>
        /// The one row that every member reads and writes; the constructor rejects null, so no
        /// member checks it again.
        /// </summary>
        private IRow m_BandPriceRow;
    }
}
