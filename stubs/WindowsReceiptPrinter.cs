// Stand-in for the Windows-spooler receipt printer device (Velneto.RetailPlatform.WindowsReceiptPrinter): no such printer here; only its type is known.
namespace Velneto.RetailPlatform.WindowsReceiptPrinter
{
    public class WindowsReceiptPrinter
    {
    }
}
