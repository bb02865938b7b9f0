/*
 * Holds one quantity band's five price values as strings, set once in the constructor and only
 * read afterwards. PriceValuesDefined tells whether any of the five is something other than "0",
 * and PrintMe writes all five to the console.
 */
using System;

namespace Velneto.PM.PlatformConversionModule
{
    public class PriceBand
    {
        private string _MinQty = "";
        private string _BandPriceInUnits = "";
        private string _SolePriceInUnits = "";
        private string _BandPriceInMoolah = "";
        private string _SolePriceInMoolah = "";

        public PriceBand(string MinQty, string BandPriceInUnits, string SolePriceInUnits, string BandPriceInMoolah, string SolePriceInMoolah)
        {
            _MinQty = MinQty;
            _BandPriceInUnits = BandPriceInUnits;
            _SolePriceInUnits = SolePriceInUnits;
            _BandPriceInMoolah = BandPriceInMoolah;
            _SolePriceInMoolah = SolePriceInMoolah;
        }



        public string MinQty
        {
            get
            {
                return _MinQty;
            }
        }

        public string BandPriceInUnits
        {
            get
            {
                return _BandPriceInUnits;
            }
        }

        public string SolePriceInUnits
        {
            get
            {
                return _SolePriceInUnits;
            }
        }

        public string BandPriceInMoolah
        {
            get
            {
                return _BandPriceInMoolah;
            }
        }

        public string SolePriceInMoolah
        {
            get
            {
                return _SolePriceInMoolah;
            }
        }

        /// <summary>
        /// The check compares text, not numbers, so "0.00" or "" counts as defined and only an
        /// exact "0" counts as empty; for example, all five "0" gives false, and
        /// "0","5","0","5","0" gives true. A null passed to the constructor makes this throw
        /// NullReferenceException.
        /// </summary>
        public bool PriceValuesDefined()
        {
            return ((!_MinQty.Equals("0")) || (!_BandPriceInUnits.Equals("0")) || (!_SolePriceInUnits.Equals("0")) || (!_BandPriceInMoolah.Equals("0")) || (!_SolePriceInMoolah.Equals("0")));
        }

        public void PrintMe()
        {
            System.Console.WriteLine("qty=\t{0} bandU=\t{1} soleU=\t{2} bandM=\t{3} soleM=\t{4} ", MinQty, BandPriceInUnits, SolePriceInUnits, BandPriceInMoolah, SolePriceInMoolah);
        }
    }
}
