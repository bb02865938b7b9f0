namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A product that converts its inputs into an order and keeps the error of each input.
    /// </summary>
    public interface IConvertProduct
    {
        /// <summary>
        /// The error of the last conversion of the input at <paramref name="index"/> (0-based).
        /// </summary>
        ConversionErrorType GetLastConversionErrorForInput(int index);

        /// <summary>
        /// The error of the product's last conversion.
        /// </summary>
        ConversionErrorType LastConversionError { get; }
    }
}
