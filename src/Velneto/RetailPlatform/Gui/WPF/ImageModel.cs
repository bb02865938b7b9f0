/*
 * Downloads an image in the background and keeps its bytes as an in-memory stream. Setting
 * ImageUri clears the old stream, marks the model Downloading and starts a WebClient download
 * tagged with that URI. The completion handler drops any result whose tag no longer matches;
 * otherwise it stores the bytes, sets Ready or Failed and raises OnDownloadEnd.
 */
using System;
using System.IO;
using System.Net;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Image Download Handler
    /// </summary>
    /// <param name="imageModel">Image representing the download</param>
    /// <param name="success">If the download was successful.</param>
    public delegate void ImageDownloadHandler( IImageModel imageModel, bool success );

    /// <summary>
    /// An image to be shown by an animation: downloads ImageUri and holds the image stream.
    /// </summary>
    public class ImageModel : IImageModel
    {
        public enum ModelState { NotLoaded, Downloading, Ready, Failed }

        private readonly LoggingHelper _log = new LoggingHelper("ImageModel");
        private string _imageUri;
        private Stream _imageStream;

        public event ImageDownloadHandler OnDownloadEnd;

        /// <summary>
        /// Stays NotLoaded, the enum's default value, until ImageUri is first set.
        /// </summary>
        public ModelState CurrentStatus { get; private set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public Stream ImageStream
        {
            get { return _imageStream; }
        }

        public string ImageUri
        {
            get { return _imageUri; }
            set
            {
                _imageUri = value;
                _imageStream = null;
                CurrentStatus = ModelState.Downloading;
                WebClient client = new WebClient();
                client.DownloadDataCompleted += OnDownloadCompleted;
                // The URI string is passed as user state so the completion handler can tell which
                // request finished.
                client.DownloadDataAsync(new Uri(value, UriKind.RelativeOrAbsolute), value);
            }
        }

        private void OnDownloadCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // For example, setting "a.png" and then "b.png" makes the late "a.png" result unequal
            // to the current URI, so the stream and status are left alone.
            if (!Equals(e.UserState, _imageUri))
                return;     // a newer ImageUri replaced this download
            bool success = e.Error == null && !e.Cancelled;
            if (success)
                _imageStream = new MemoryStream(e.Result);
            else
                _log.LogErr("Download of {0} failed: {1}", e.UserState, e.Error);
            // The status is set after the stream is stored, so OnDownloadEnd handlers can read
            // ImageStream.
            CurrentStatus = success ? ModelState.Ready : ModelState.Failed;
            if (OnDownloadEnd != null)
                OnDownloadEnd(this, success);
        }
    }
}
