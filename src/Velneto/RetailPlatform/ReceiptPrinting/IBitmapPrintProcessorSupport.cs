namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// For those print processors that need to support images, 
    /// i.e., create images in memory, these methods must be implemented.
    /// </summary>
    public interface IBitmapPrintProcessorSupport
    {
        /// <summary>
        /// Gets the width of the bitmap.
        /// </summary>
        /// <value>The width of the bitmap.</value>
        float BitmapWidth { get;}
        /// <summary>
        /// Gets the height of the bitmap.
        /// </summary>
        /// <value>The height of the bitmap.</value>
        float BitmapHeight { get;}
    }
}
