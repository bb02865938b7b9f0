/*
 * Declares the application-level receipt printer, configured with a layout store, device, language
 * and copy count; CreateReceipt takes block builder data and PrintReceipt prints, with progress
 * and errors reported through events.
 */
using System.Collections;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    public interface IReceiptPrinter
    {
        string ReceiptLayoutDataStore { get; set; }
        IReceiptPrinterDevice ReceiptPrinterDevice { get; set; }

        string Language
        {
            get;
            set;
        }

        int Copies
        {
            get;
            set;
        }

        bool CreateReceipt(Hashtable blockBuilderData);
        bool PrintReceipt(int page, int copy);
        bool PrintReceipt();

        bool IsPrinting { get; }
        int Pages { get; }
        bool CancelPrinting();

        event ReceiptProgressEventHandler OnReceiptProgress;
        event ReceiptErrorEventHandler OnReceiptError;
    }
}
