using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.RetailPlatform.ReceiptPrintExporterDevice
{
    /// <summary>
    /// The receipt printer device RECEIPTPRINTEXPORTERDEVICE, which prints on no paper: it exports each page of a
    /// receipt as the picture file page_image_N.jpg (N from 1) in <see cref="OutputDirectory"/>, which the summary
    /// print worker and the receipt print generator then add to the order as prints. A bitmap page is saved as it is;
    /// a text page (the print processor the settings name, "Text" when they name none) is drawn line after line in
    /// black on a white page <see cref="BitmapWidthInInches"/> wide (else the device's page width, else 3 inches) and
    /// <see cref="BitmapHeightInInches"/> high (else as high as its lines), at the device's DotsPerInch (else 200).
    /// </summary>
    public class ReceiptPrintExporterDevice : ReceiptPrinterDeviceBase, IReceiptPrinterDevice, IBitmapPrintProcessorSupport
    {
        private const float DefaultDotsPerInch = 200f;
        private const float DefaultWidthInInches = 3f;
        private const float FontSizeInPoints = 10f;

        public string OutputDirectory { get; set; }

        public float BitmapWidthInInches { get; set; }

        public float BitmapHeightInInches { get; set; }

        public float BitmapWidth
        {
            get { return WidthInInches * Dpi; }
        }

        public float BitmapHeight
        {
            get { return BitmapHeightInInches * Dpi; }
        }

        string IReceiptPrinterDevice.PrintProcessorType
        {
            get { return string.IsNullOrEmpty(PrintProcessorType) ? "Text" : PrintProcessorType; }
        }

        private float Dpi
        {
            get { return DotsPerInch > 0 ? DotsPerInch : DefaultDotsPerInch; }
        }

        private float WidthInInches
        {
            get { return BitmapWidthInInches > 0 ? BitmapWidthInInches : PageWidth > 0 ? PageWidth : DefaultWidthInInches; }
        }

        protected override bool DoInitObject()
        {
            return true;
        }

        protected override bool DoInitDevice()
        {
            LoadPrinterDefinitionFile();
            _deviceHealthy = true;
            _errorCode = DeviceStatusCode.OK;
            return true;
        }

        public override ReceiptPrinterDeviceStatus PrinterStatus()
        {
            return string.IsNullOrEmpty(OutputDirectory) ? ReceiptPrinterDeviceStatus.OnlineButNotReady : ReceiptPrinterDeviceStatus.OnlineAndIdle;
        }

        public override bool PrintPages(object[] pages)
        {
            SendReceiptDeviceProgressEvent(new ReceiptProgressEventArgs(ProgressEventType.ReceiptStart, 0, pages.Length));
            try
            {
                Directory.CreateDirectory(OutputDirectory);
                for (int page = 1; page <= pages.Length; page++)
                {
                    SendReceiptDeviceProgressEvent(new ReceiptProgressEventArgs(ProgressEventType.PageStart, page, pages.Length));
                    Image image = pages[page - 1] as Image;
                    using (Image drawn = image == null ? DrawTextPage(Convert.ToString(pages[page - 1])) : null)
                    {
                        (image ?? drawn).Save(Path.Combine(OutputDirectory, "page_image_" + page + ".jpg"), ImageFormat.Jpeg);
                    }
                    SendReceiptDeviceProgressEvent(new ReceiptProgressEventArgs(ProgressEventType.PageEnd, page, pages.Length));
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("ReceiptPrintExporterDevice.PrintPages: exporting to {0} failed: {1}", OutputDirectory, e.ToString());
                SendReceiptDeviceErrorEvent(new ReceiptErrorEventArgs(ReceiptPrinterDeviceStatus.UnknownErrorCondition, e.Message));
                SendReceiptDeviceProgressEvent(new ReceiptProgressEventArgs(ProgressEventType.ReceiptEnd_Error, 0, pages.Length));
                return false;
            }
            SendReceiptDeviceProgressEvent(new ReceiptProgressEventArgs(ProgressEventType.ReceiptEnd_Success, pages.Length, pages.Length));
            return true;
        }

        private Bitmap DrawTextPage(string text)
        {
            string[] lines = (text ?? string.Empty).TrimEnd('\n').Split('\n');
            float lineHeight = FontSizeInPoints / 72f * 1.2f * Dpi;
            int width = (int)Math.Ceiling(BitmapWidth);
            int height = BitmapHeightInInches > 0 ? (int)Math.Ceiling(BitmapHeight) : (int)Math.Ceiling(lineHeight * (lines.Length + 2));
            Bitmap bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            bitmap.SetResolution(Dpi, Dpi);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericMonospace, FontSizeInPoints))
            {
                g.Clear(Color.White);
                for (int i = 0; i < lines.Length; i++)
                {
                    g.DrawString(lines[i], font, Brushes.Black, 0, lineHeight * (i + 1));
                }
            }
            return bitmap;
        }
    }
}
