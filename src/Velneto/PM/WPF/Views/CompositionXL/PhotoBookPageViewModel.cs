using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Imaging;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Image = System.Drawing.Image;
using Size = System.Windows.Size;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A page of the photo book as the composition, arrange and review screens show it: a standard, title or
    /// cover page, the left or right page of its page set.
    /// </summary>
    public interface IPhotoBookPageViewModel : INotifyPropertyChanged
    {
        IPhotoBookPage Page { get; }
        PhotoBookDisplayPageType PageType { get; }
        int PageSetIndex { get; set; }
        bool IsLeftPage { get; set; }
        bool IsDuplex { get; set; }
        Size ProductSize { get; }
        double PreviewWidth { get; }
        double PreviewHeight { get; }
        double ThumbnailWidth { get; }
        double ThumbnailHeight { get; }
        double BindingMargin { get; set; }
        bool IsStandardPage { get; }
        bool IsCTSPage { get; }
        bool IsCoverImage { get; }
        bool IsCustomCoverImage { get; }
        bool IsStaticImage { get; }
        string CoverXamlKey { get; }
        string PageNumber { get; }
        string PageLabel { get; }
        bool ShowPageLabel { get; }
        bool CanDelete { get; }
        BitmapSource PageImage { get; set; }
        BitmapSource PageThumbnailImage { get; set; }
        void RefreshPageImage(bool isAsync = true);
        void RefreshPageThumbnailImage(bool isAsync = true);
        bool NeedsRendering(ImageSize resolution);
        bool IsWaitingToRender(ImageSize resolution);
        void ClearPageImages();
    }

    /// <summary>
    /// A page of the photo book product (null for the filler and back pages of a page set that have no product
    /// page): its rendered preview and thumbnail, its place in the page set and its labels.
    /// </summary>
    [Serializable]
    public class PhotoBookPageViewModel : IPhotoBookPageViewModel
    {
        protected Size _productSize;
        protected BitmapSource _pageImage;
        protected BitmapSource _pageThumbnailImage;

        private IPhotoBookPage _page;
        private PhotoBookDisplayPageType _pageType;
        private string _automationName;
        private int _pageSetIndex;
        private bool _isLeftPage;
        private bool _isDuplex;
        private double _bindingMargin;
        private bool _isSelected;

        public PhotoBookPageViewModel(IPhotoBookPage page, PhotoBookDisplayPageType pageType, Size productSize, string automationName)
        {
            _page = page;
            _pageType = pageType;
            _productSize = productSize;
            _automationName = automationName;
        }

        #region Public Properties

        public IPhotoBookPage Page
        {
            get { return _page; }
        }

        public PhotoBookDisplayPageType PageType
        {
            get { return _pageType; }
        }

        public string AutomationName
        {
            get { return _automationName; }
        }

        public Size ProductSize
        {
            get { return _productSize; }
        }

        /// <summary>The product page's identity (Guid.Empty for a page with no product page).</summary>
        public Guid PageIdentifier
        {
            get { return _page == null ? Guid.Empty : _page.PageIdentifier; }
        }

        public int PageSetIndex
        {
            get { return _pageSetIndex; }
            set { _pageSetIndex = value; NotifyPropertyChanged("PageSetIndex"); }
        }

        public bool IsLeftPage
        {
            get { return _isLeftPage; }
            set { _isLeftPage = value; NotifyPropertyChanged("IsLeftPage"); }
        }

        public bool IsDuplex
        {
            get { return _isDuplex; }
            set { _isDuplex = value; NotifyPropertyChanged("IsDuplex"); }
        }

        /// <summary>The margin of the binding side of the page (left of a right page, right of a left page).</summary>
        public double BindingMargin
        {
            get { return _bindingMargin; }
            set { _bindingMargin = value; NotifyPropertyChanged("BindingMargin"); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; NotifyPropertyChanged("IsSelected"); }
        }

        /// <summary>A standard page of the book: pictures can be added to it, it can be moved and deleted.</summary>
        public virtual bool IsStandardPage
        {
            get { return _page != null && _pageType == PhotoBookDisplayPageType.Standard; }
        }

        /// <summary>A page whose layout comes from the content service (the title page).</summary>
        public virtual bool IsCTSPage
        {
            get { return _page != null && _pageType == PhotoBookDisplayPageType.Title; }
        }

        /// <summary>A page with no product page behind it: a filler or the back of a simplex page.</summary>
        public virtual bool IsStaticImage
        {
            get { return _page == null; }
        }

        public virtual bool IsCoverImage
        {
            get { return false; }
        }

        public virtual bool IsCustomCoverImage
        {
            get { return false; }
        }

        public virtual string CoverXamlKey
        {
            get { return null; }
        }

        public virtual bool CanDelete
        {
            get { return IsStandardPage; }
        }

        /// <summary>The printed page number: the page's place in the book.</summary>
        public virtual string PageNumber
        {
            get
            {
                if (_page == null || _pageType != PhotoBookDisplayPageType.Standard)
                    return null;
                return (_page.PageIndex + 1).ToString();
            }
        }

        public virtual string PageLabel
        {
            get { return null; }
        }

        public virtual bool ShowPageLabel
        {
            get { return false; }
        }

        public bool IsRefreshingPageImage { get; set; }

        public bool IsRefreshingThumbnailImage { get; set; }

        /// <summary>The page's preview, rendered when first asked for.</summary>
        public virtual BitmapSource PageImage
        {
            get
            {
                if (_pageImage == null && _page != null && !IsRefreshingPageImage)
                {
                    IsRefreshingPageImage = true;
                    RenderPageImage(false);
                }
                return _pageImage;
            }
            set
            {
                if (value != _pageImage)
                {
                    _pageImage = value;
                    NotifyPropertyChanged("PageImage");
                }
            }
        }

        /// <summary>The page's thumbnail of the page set trays, rendered when first asked for.</summary>
        public virtual BitmapSource PageThumbnailImage
        {
            get
            {
                if (_pageThumbnailImage == null && _page != null && !IsRefreshingThumbnailImage)
                {
                    IsRefreshingThumbnailImage = true;
                    RenderPageThumbnailImage(false);
                }
                return _pageThumbnailImage;
            }
            set
            {
                if (value != _pageThumbnailImage)
                {
                    _pageThumbnailImage = value;
                    NotifyPropertyChanged("PageThumbnailImage");
                }
            }
        }

        /// <summary>Width of the review preview: the product's shape within the review size.</summary>
        public double PreviewWidth
        {
            get
            {
                if (_productSize.Height >= _productSize.Width)
                    return _productSize.Height <= 0 ? 0 : _productSize.Width / _productSize.Height * PhotoBookPageConstants.MAX_PORTRAIT_REVIEW_SIZE;
                return PhotoBookPageConstants.MAX_LANDSCAPE_REVIEW_SIZE;
            }
        }

        /// <summary>Height of the review preview: the product's shape within the review size.</summary>
        public double PreviewHeight
        {
            get
            {
                if (_productSize.Height >= _productSize.Width)
                    return PhotoBookPageConstants.MAX_PORTRAIT_REVIEW_SIZE;
                return _productSize.Width <= 0 ? 0 : _productSize.Height / _productSize.Width * PhotoBookPageConstants.MAX_LANDSCAPE_REVIEW_SIZE;
            }
        }

        /// <summary>Width of the page's thumbnail: the product's shape within the thumbnail size.</summary>
        public double ThumbnailWidth
        {
            get
            {
                if (_productSize.Height >= _productSize.Width)
                    return _productSize.Height <= 0 ? 0 : _productSize.Width / _productSize.Height * PhotoBookPageConstants.MAX_PORTRAIT_THUMBNAIL_SIZE;
                return PhotoBookPageConstants.MAX_LANDSCAPE_THUMBNAIL_SIZE;
            }
        }

        /// <summary>Height of the page's thumbnail: the product's shape within the thumbnail size.</summary>
        public double ThumbnailHeight
        {
            get
            {
                if (_productSize.Height >= _productSize.Width)
                    return PhotoBookPageConstants.MAX_PORTRAIT_THUMBNAIL_SIZE;
                return _productSize.Width <= 0 ? 0 : _productSize.Height / _productSize.Width * PhotoBookPageConstants.MAX_LANDSCAPE_THUMBNAIL_SIZE;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>Renders the page's preview again (after its pictures or layout changed), on the UI dispatcher when isAsync.</summary>
        public virtual void RefreshPageImage(bool isAsync = true)
        {
            IsRefreshingPageImage = true;
            if (isAsync)
                WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => { if (IsRefreshingPageImage) RenderPageImage(true); }));
            else
                RenderPageImage(false);
        }

        /// <summary>Renders the page's thumbnail again, on the UI dispatcher when isAsync.</summary>
        public virtual void RefreshPageThumbnailImage(bool isAsync = true)
        {
            IsRefreshingThumbnailImage = true;
            if (isAsync)
                WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() => { if (IsRefreshingThumbnailImage) RenderPageThumbnailImage(true); }));
            else
                RenderPageThumbnailImage(false);
        }

        /// <summary>True when the page has no image of that resolution yet (a thumbnail, or the preview).</summary>
        public virtual bool NeedsRendering(ImageSize resolution)
        {
            return resolution == ImageSize.Thumbnail ? _pageThumbnailImage == null : _pageImage == null;
        }

        /// <summary>True while a render of that resolution is queued.</summary>
        public bool IsWaitingToRender(ImageSize resolution)
        {
            return resolution == ImageSize.Thumbnail ? IsRefreshingThumbnailImage : IsRefreshingPageImage;
        }

        /// <summary>Drops the queued render of that resolution (it is skipped when its turn comes).</summary>
        public void RemoveFromRenderQ(ImageSize resolution)
        {
            if (resolution == ImageSize.Thumbnail)
                IsRefreshingThumbnailImage = false;
            else
                IsRefreshingPageImage = false;
        }

        /// <summary>Frees the rendered images; they are rendered again when next asked for.</summary>
        public virtual void ClearPageImages()
        {
            _pageImage = null;
            _pageThumbnailImage = null;
        }

        #endregion Public Methods

        #region Protected Methods

        protected virtual string LoggingHelperName
        {
            get { return "PhotoBookPageViewModel"; }
        }

        protected virtual void RenderPageImage(bool isAsync = true)
        {
            PageImage = RenderPage((uint)PreviewWidth, (uint)PreviewHeight, "page image");
            IsRefreshingPageImage = false;
        }

        protected virtual void RenderPageThumbnailImage(bool isAsync = true)
        {
            PageThumbnailImage = RenderPage((uint)ThumbnailWidth, (uint)ThumbnailHeight, "page thumbnail image");
            IsRefreshingThumbnailImage = false;
        }

        /// <summary>The product page's preview at the size, frozen for the UI thread (null if it fails).</summary>
        private BitmapSource RenderPage(uint width, uint height, string what)
        {
            ISpecialtyProductPart part = _page as ISpecialtyProductPart;
            if (part == null || width == 0 || height == 0)
                return null;
            try
            {
                using (Image img = part.GetPreviewImage(width, height, null))
                {
                    BitmapSource bmp = WpfGuiUtils.ConvertImageToBitmapSource(img);
                    if (bmp.CanFreeze)
                        bmp.Freeze();
                    return bmp;
                }
            }
            catch (Exception ex)
            {
                new LoggingHelper(LoggingHelperName).LogErr("Error rendering " + what + ": {0}", ex);
                return null;
            }
        }

        #endregion Protected Methods

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propertyName);
        }
    }

    /// <summary>
    /// A cover page of the photo book (inside front, inside back cover): a static page drawn from the cover's
    /// XAML resource, with the cut-out of the cover shown on a left page when the cover has one.
    /// </summary>
    [Serializable]
    public class PhotoBookCoverPageViewModel : PhotoBookPageViewModel
    {
        private readonly string _xamlFileKey;

        public PhotoBookCoverPageViewModel(string xamlFileKey, PhotoBookDisplayPageType pageType, Size productSize, string automationName, bool isCutout)
            : base(null, pageType, productSize, automationName)
        {
            _xamlFileKey = xamlFileKey;
            IsCutout = isCutout;
        }

        /// <summary>The cover has a cut-out (a window onto the title page).</summary>
        public bool IsCutout { get; private set; }

        public override string CoverXamlKey
        {
            get { return _xamlFileKey; }
        }

        public override bool IsCoverImage
        {
            get { return true; }
        }

        public override bool IsStaticImage
        {
            get { return true; }
        }

        public override string PageNumber
        {
            get { return null; }
        }

        protected override string LoggingHelperName
        {
            get { return "PhotoBookCoverPageViewModel"; }
        }
    }

    /// <summary>
    /// Two facing pages of the photo book as the composition and arrange screens show them.
    /// </summary>
    [Serializable]
    public class PhotoBookPageSetViewModel : INotifyPropertyChanged
    {
        private int _pageSetIndex;
        private bool _isDuplex;
        private IPhotoBookPageViewModel _leftPage;
        private IPhotoBookPageViewModel _rightPage;
        private bool _isSelected;

        public int PageSetIndex
        {
            get { return _pageSetIndex; }
            set { _pageSetIndex = value; NotifyPropertyChanged("PageSetIndex"); }
        }

        public bool IsDuplex
        {
            get { return _isDuplex; }
            set { _isDuplex = value; NotifyPropertyChanged("IsDuplex"); }
        }

        public IPhotoBookPageViewModel LeftPage
        {
            get { return _leftPage; }
            set { _leftPage = value; NotifyPropertyChanged("LeftPage"); }
        }

        public IPhotoBookPageViewModel RightPage
        {
            get { return _rightPage; }
            set { _rightPage = value; NotifyPropertyChanged("RightPage"); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; NotifyPropertyChanged("IsSelected"); }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propertyName);
        }
    }
}
