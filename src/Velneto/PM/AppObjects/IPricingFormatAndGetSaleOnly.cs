using System.Collections;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Interface specification for basic pricing access.
    /// </summary>
    public interface IPricing
    {
        /// <summary>
        /// Return TotalPrice with taxes and fees as computed by the pricing
        /// calculator.
        /// 
        /// Note that there are properties to determine whether taxes and fees
        /// are included in this calculation.
        /// </summary>
        /// <returns>double presumable representing a dollar amount</returns>
        double TotalPrice();
        /// <summary>
        /// Return TotalTaxAmount as computed by the pricing calculator.
        /// </summary>
        /// <returns>double presumable representing a dollar amount</returns>
        double TotalTaxAmount();
        /// <summary>
        /// Tell whether or not to include taxes in the pricing calc.
        /// </summary>
        bool IncludeTaxes { get; set; }
        /// <summary>
        /// Tell whether or not to include fees in the pricing calc.
        /// </summary>
        bool IncludeFees { get; set; }
        /// <summary>
        /// Return this objects LineItems as an IEnumerator.  In pricing,
        /// these are the items that contribute to the total order amount,
        /// i.e. taxes are separate.
        /// </summary>
        /// <returns>an IEnumerator that contains pricing line items</returns>
        IEnumerator getLineItemEnumerator();
        /// <summary>
        /// Return the tax rate enumerator.
        /// 
        /// Similar to getLineItemEnumerator, except restricted to taxes.
        /// </summary>
        /// <returns>an IEnumerator that contains TaxRate objects.</returns>
        IEnumerator getTaxRateEnumerator();
        /// <summary>
        /// Format a price to a string as per the pricing service.
        /// </summary>
        /// <param name="amount">
        /// dollar amount to format
        /// </param>
        /// <param name="useCurrencySymbol">
        /// true to show the currency symbol, false otherwise.
        /// </param>
        /// <returns>
        /// the string representation of the amount given.
        /// </returns>
        string formatPrice( double amount, bool useCurrencySymbol );
    }
}
