/*
 * Holds one row of an order summary: a display name with a quantity and price (optionally with a
 * product ID), a rate and price, or a name alone. Fields are public and set only by the
 * constructors, so any field a constructor skips keeps its default of zero, an empty string or
 * true.
 */
namespace Velneto.PRINENOR.ManageOrders
{
    public class OrderSummaryEntry
    {
        public OrderSummaryEntry(string name, int count, decimal price)
        {
            _displayName = name;
            _qty = count;
            _price = price;
        }

        public OrderSummaryEntry(string name, int count, decimal price, string prodID)
        {
            _displayName = name;
            _qty = count;
            _price = price;
            _prodID = prodID;
        }

        public OrderSummaryEntry(string name, decimal rate, decimal price)
        {
            _displayName = name;
            _dRate = rate;
            _price = price;
        }

        /// <summary>
        /// Only this name-only constructor turns off price display.
        /// </summary>
        public OrderSummaryEntry(string name)
        {
            _displayName = name;
            _bShowPrice = false;
        }

        public int _qty;
        public decimal _price;
        public decimal _dRate;
        public string _displayName = "";
        public string _prodID = "";
        public bool _bShowPrice = true;

    }
}
