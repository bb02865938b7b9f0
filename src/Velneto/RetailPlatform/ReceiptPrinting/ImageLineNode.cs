namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A line holding an image; the alternate text is printed where the printer can't print the image.</summary>
    public class ImageLineNode : LineNodeBase
    {
        public ImageLineNode(string imageFileName, string alternateText)
        {
            ImageFileName = imageFileName;
            AlternateText = alternateText;
        }

        public string ImageFileName { get; set; }

        public string AlternateText { get; set; }
    }
}
