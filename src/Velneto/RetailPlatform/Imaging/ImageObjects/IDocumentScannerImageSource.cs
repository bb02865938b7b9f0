using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// In most cases, you'll be using IFileImageSource or IIPRImageSource instead, but a 
    /// document scanner client can use this interface to show a progress bar for the current scan.
    /// 
    /// PercentScanned and IFileImageSource.SourceHealthInfo are not available in the base ISource
    /// interface because not all inputs know how to modify that progress.
    /// </summary>
    public interface IDocumentScannerImageSource : IImageSource
    {
        #region IDocumentScannerImageSource Interface
        //-----------------------------------------------------------------------------------------
        float CaptureResolution { get; set; }        //PPI
        #endregion IDocumentScannerImageSource Interface
    }
}
