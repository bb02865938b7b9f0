/*
 * Adds left and right margins to the receipt printer device geometry.
 */
using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    public interface IReceiptPrinterDevice2 : IReceiptPrinterDevice, IDevice
    {
        float LeftMargin { get;}
        float RightMargin { get;}
    }
}
