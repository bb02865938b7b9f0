using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace RpSummaryPrintWorker
{
    /// <summary>
    /// The picture file of an order summary print's thumbnail (rendered by the summary print worker), added to the
    /// order as the summary print's image input.
    /// </summary>
    public class OSPFileImageSource : FileImageSource
    {
        public OSPFileImageSource(string sourceFileName)
            : base(sourceFileName)
        {
        }
    }
}
