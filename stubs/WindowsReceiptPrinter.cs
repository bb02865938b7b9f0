// Stand-in for the Windows-spooler receipt printer device (Velneto.RetailPlatform.WindowsReceiptPrinter): no such device
// here; it lists the printers the system's print spooler knows (System.Drawing's installed printers) and keeps the one chosen.
namespace Velneto.RetailPlatform.WindowsReceiptPrinter
{
    using System;
    using System.Drawing.Printing;

    public class WindowsReceiptPrinter
    {
        /// <summary>The names of the installed printers.</summary>
        public string[] AllPrinters
        {
            get
            {
                PrinterSettings.StringCollection installed = PrinterSettings.InstalledPrinters;
                string[] names = new string[installed.Count];
                installed.CopyTo(names, 0);
                return names;
            }
        }

        /// <summary>The printer receipts go to (null: none chosen).</summary>
        public string CurrentPrinter { get; set; }

        /// <summary>Whether the printer of that name is installed.</summary>
        public bool PrinterAvailable(string name)
        {
            return Array.IndexOf(AllPrinters, name) >= 0;
        }
    }
}
