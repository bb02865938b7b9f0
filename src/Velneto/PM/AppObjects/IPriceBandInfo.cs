namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// One band of a price that changes with the quantity: the quantities it holds and its price
    /// </summary>
    public interface IPriceBandInfo
    {
        /// <summary>
        /// The least quantity of the band
        /// </summary>
        int Minimum { get; set; }

        /// <summary>
        /// The greatest quantity of the band (int.MaxValue for the last band)
        /// </summary>
        int Maximum { get; set; }

        /// <summary>
        /// The unit price of the band
        /// </summary>
        decimal PriceValue { get; set; }

        /// <summary>
        /// The fee of the band, beside its unit price
        /// </summary>
        decimal FeeValue { get; set; }

        /// <summary>
        /// The formatted price of the band
        /// </summary>
        string FormattedPrice { get; set; }

        /// <summary>
        /// The quantities of the band as shown ("1-9", "10+")
        /// </summary>
        string FormattedQuantityRange { get; }
    }
}
