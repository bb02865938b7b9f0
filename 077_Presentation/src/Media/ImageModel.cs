using System.Windows;
using System.Windows.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Image Download Handler
    /// </summary>
    /// <param name="imageModel">Image representing the download</param>
    /// <param name="success">If the download was successful.</param>
    public delegate void ImageDownloadHandler( IImageModel imageModel, bool success );
}
