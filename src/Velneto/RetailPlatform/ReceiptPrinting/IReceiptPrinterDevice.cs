/*
 * Declares the device side of receipt printing: page geometry, cut style, status, PrintPages and
 * progress and error events. PrintQueue calls PrintPages, then blocks until
 * OnReceiptDeviceProgress reports a ReceiptEnd success, error or cancel event.
 */
using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    public interface IReceiptPrinterDevice : IDevice
    {
        ReceiptPrinterDeviceStatus PrinterStatus();
        bool PrintPages(object[] pages);
        bool CancelPrinting();
        bool LoadPrinterDefinitionFile();

        string Language { set; }
		string PrintProcessorType { get; }
        float PageWidth { get; }
        float MinimumPageLength { get; }
        /// <summary>
        /// ReceiptBuilder subtracts TopMargin and BottomMargin from this to get the length left for
        /// page content.
        /// </summary>
        float MaximumPageLength { get; }
        float TopMargin { get; }
        float HeadPosition { get; }   // added for PR8
        float PaperEjectLength { get; }
        float BottomMargin { get; }
        float DotsPerInch { get; }
        PageCutStyle CutStyle { get; }

        event ReceiptDeviceProgressEventHandler OnReceiptDeviceProgress;
        event ReceiptDeviceErrorEventHandler OnReceiptDeviceError;
    }
}
