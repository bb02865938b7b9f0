namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Asked periodically during a conversion so that the conversion can be cancelled mid-flight.
    /// </summary>
    public interface ICheckConversionCancellation
    {
        /// <summary>
        /// Called before the converter checks <see cref="ConversionCancelled"/>, naming what it is converting.
        /// </summary>
        void AboutToCheckForCancel(string boType, string identifyingInfo);

        /// <summary>
        /// True once the conversion is to stop; the converter then returns ConversionErrorType.Cancelled.
        /// </summary>
        bool ConversionCancelled { get; }
    }
}
