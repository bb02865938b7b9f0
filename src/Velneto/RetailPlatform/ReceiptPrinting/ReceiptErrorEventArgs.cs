using System;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A receipt printing error: the printer's status and a text about it (may be null).</summary>
    public class ReceiptErrorEventArgs : EventArgs
    {
        private ReceiptPrinterDeviceStatus _status;
        private string _text;

        public ReceiptErrorEventArgs(ReceiptPrinterDeviceStatus status, string text)
        {
            _status = status;
            _text = text;
        }

        public ReceiptPrinterDeviceStatus Status
        {
            get { return _status; }
        }

        public string Text
        {
            get { return _text; }
        }
    }
}
