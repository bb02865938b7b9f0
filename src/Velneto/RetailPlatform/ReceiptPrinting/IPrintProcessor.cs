/*
 * Defines page processing and line measuring; ReceiptBuilder stores each MeasureLine result as
 * that line's Height.
 */
namespace Velneto.RetailPlatform.ReceiptPrinting
{
    public interface IPrintProcessor
    {
        bool Init(string language, IReceiptPrinterDevice device);       // needs to draw certain images
        object ProcessPage(ReceiptPageNode page);
        float MeasureLine(IReceiptLineNode lineNode);
    }
}
