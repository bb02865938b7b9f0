using System.Text;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// The "Text" print processor of the receipt printer devices: a page becomes the text of its lines, one line a
    /// line (a barcode line prints its data, an image line its alternate text). A line is as high as its font
    /// (FontSize points, 10 when the definition names none, times its VerticalScaling), in inches as the device measures.
    /// </summary>
    public class TextPrintProcessor : IPrintProcessor
    {
        private const float DefaultFontSize = 10f;
        private const float PointsPerInch = 72f;

        public bool Init(string language, IReceiptPrinterDevice device)
        {
            return device != null;
        }

        public object ProcessPage(ReceiptPageNode page)
        {
            StringBuilder text = new StringBuilder();
            foreach (IReceiptLineNode line in page._lineNodes)
            {
                text.Append(LineText(line)).Append('\n');
            }
            return text.ToString();
        }

        public float MeasureLine(IReceiptLineNode lineNode)
        {
            TextLineNode textLine = lineNode as TextLineNode;
            if (textLine == null || textLine._textLineAttributes == null)
            {
                return DefaultFontSize / PointsPerInch;
            }
            float size = textLine._textLineAttributes._fontSize > 0 ? textLine._textLineAttributes._fontSize : DefaultFontSize;
            float scaling = textLine._textLineAttributes._verticalScaling > 0 ? textLine._textLineAttributes._verticalScaling : 1f;
            return size * scaling / PointsPerInch;
        }

        private static string LineText(IReceiptLineNode line)
        {
            if (line is TextLineNode)
            {
                return ((TextLineNode)line)._text ?? string.Empty;
            }
            if (line is BarcodeNodeBase)
            {
                return ((BarcodeNodeBase)line)._data ?? string.Empty;
            }
            if (line is ImageLineNode)
            {
                return ((ImageLineNode)line).AlternateText ?? string.Empty;
            }
            return string.Empty;
        }
    }
}
