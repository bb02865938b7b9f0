namespace Velneto.PM.WPF.Models
{
    using System.Windows.Media.Imaging;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Gui.WPF;

    /// <summary>
    /// A video of the XL prints and enlargements screen's thumbnails: the product instance of a video source, from
    /// which the customer extracts frames to print
    /// </summary>
    public class TnVideo : TnItem
    {
        private readonly IProductInstance _prod;
        private BitmapSource _videoImage;

        public TnVideo(IProductInstance prod)
        {
            ThumbNailType = TnType.VIDEO;
            _prod = prod;
        }

        public override ProductInstanceIdentifier ProdInstanceID
        {
            get { return _prod.Identifier; }
        }

        public override IProductInstance ProductInstance
        {
            get { return _prod; }
        }

        /// <summary>The video's current frame, as its thumbnail shows it</summary>
        public BitmapSource VideoImage
        {
            get { return _videoImage; }
        }

        /// <summary>
        /// Renders the video source's current frame again (the extraction may have moved it)
        /// </summary>
        public void RefreshVideoImages()
        {
            IProductItem[] items = _prod.GetProductItems();
            if (items.Length > 0)
            {
                using (System.Drawing.Image frame = items[0].RenderProductItem().GetImage(220))
                {
                    _videoImage = frame == null ? null : WpfGuiUtils.ConvertImageToBitmapSource(frame);
                }
                ThumbnailLoaded = _videoImage != null;
            }
            NotifyPropertyChanged("VideoImage");
        }
    }
}
