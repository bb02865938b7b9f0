/*
 * View models for the cover and custom-cover pages of a photo book, plus the pixel limits used to
 * size their previews. The cover-with-hole model draws its image from a separate title-page part
 * and copies that one bitmap into its thumbnail. The custom cover model draws both its page image
 * and its thumbnail from its own page, sizing the thumbnail by the product's orientation from the
 * constants class. The standard-page model adds no rendering of its own; it turns a zero-based
 * layout index into a page number and narrows deletion. Each rendered bitmap is frozen, and any
 * render error is logged rather than thrown, so the last good image stays in place.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Imaging;
using Velneto.PM.AppObjects;
using Velneto.PM.Common;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Styles;
using Velneto.PM.WPF.Views.SelectionXL;
using System.Windows.Controls;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;
using Size = System.Windows.Size;
using Image = System.Drawing.Image;
namespace Velneto.PM.WPF.Views.CompositionXL
{
    #region PhotoBookCoverWithHolePageViewModel
    [Serializable]
    public class PhotoBookCoverWithHolePageViewModel : PhotoBookCoverPageViewModel
    {
        /// <summary>
        /// The part the cover image is drawn from; rendering casts it to ISpecialtyProductPart, so
        /// a null or non-matching object ends in a logged error and no image.
        /// </summary>
        protected IPhotoBookPage _titlePage;

        public PhotoBookCoverWithHolePageViewModel(string xamlFileKey, IPhotoBookPage titlePage, PhotoBookDisplayPageType pageType, Size productSize, string automationName)
            : base(xamlFileKey, pageType, productSize, automationName, false)
        {
            _titlePage = titlePage;
        }

        public override BitmapSource PageImage
        {
            get
            {
                // Renders on first read; if that render fails, _pageImage stays null and every
                // later read tries again.
                if (_pageImage == null)
                {
                    RenderPageImage();
                }

                return _pageImage;
            }
            set
            {
                if (value != _pageImage)
                {
                    _pageImage = value;
                    NotifyPropertyChanged("PageImage");
                    // Assigning the page image also replaces the thumbnail, so one render raises
                    // both PageImage and PageThumbnailImage notifications.
                    PageThumbnailImage = value; // the page image and page thumbnail are the same for cover pages
                }
            }
        }

        public override BitmapSource PageThumbnailImage
        {
            get
            {
                if (_pageThumbnailImage == null)
                {
                    // Falls back to PageImage, so reading the thumbnail first can itself trigger a
                    // render of the title page.
                    _pageThumbnailImage = PageImage; // the page image and page thumbnail are the same for cover pages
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

        /// <summary>
        /// Renders synchronously on the calling thread whatever isAsync is.
        /// </summary>
        public override void RefreshPageImage(bool isAsync = true)
        {
            RenderPageImage();
        }

        protected void RenderPageImage()
        {
            try
            {
                // The preview size is cast to uint, which drops any fraction, e.g. a width of
                // 412.7 asks for 412 pixels.
                Image img = ((ISpecialtyProductPart)_titlePage).GetPreviewImage((uint)this.PreviewWidth, (uint)this.PreviewHeight, null);
                PageImage = WpfGuiUtils.ConvertImageToBitmapSource(img);
                // Call Freeze to make thread safe
                PageImage.Freeze();
                img.Dispose();
            }
            catch (Exception ex)
            {
                // On failure both images keep their previous values.
                LoggingHelper logh = new LoggingHelper("PhotoBookCoverWithHolePageViewModel");
                logh.LogErr("Error rendering title page image: {0}", ex);
            }
        }
    }
    #endregion PhotoBookCoverWithHolePageViewModel

    #region PhotoBookCustomCoverPageViewModel
    [Serializable]
    public class PhotoBookCustomCoverPageViewModel : PhotoBookPageViewModel
    {
        /// <summary>
        /// Handed back unchanged by CoverXamlKey.
        /// </summary>
        protected string _xamlFileKey;

        #region Constructors

        public PhotoBookCustomCoverPageViewModel(IPhotoBookPage page, string xamlFileKey, PhotoBookDisplayPageType pageType, Size productSize, string automationName, Size bookSize)
            : base(page, pageType, productSize, automationName)
        {
            _xamlFileKey = xamlFileKey;
            this.BookSize = bookSize;
        }

        #endregion Constructors

        #region Public Properties

        public override string PageNumber
        {
            get
            {
                return null; // cover pages don't have a page number
            }
        }

        public override bool IsCTSPage
        {
            get
            {
                // True only for the front and back covers, and only when a page is attached.
                return Page != null && (PageType == PhotoBookDisplayPageType.FrontCover || PageType == PhotoBookDisplayPageType.BackCover); // CTS on first and last page
            }
        }

        public override bool IsStaticImage
        {
            get
            {
                return false;
            }
        }

        public override bool IsCoverImage
        {
            get
            {
                return false;
            }
        }

        public override bool IsCustomCoverImage
        {
            get
            {
                return true;
            }
        }

        public override string PageLabel
        {
            get
            {
                // Page types other than the four covers get an empty string, not null.
                if (PageType == PhotoBookDisplayPageType.FrontCover)
                    return "CCovComposition.FrontCover";
                else if (this.PageType == PhotoBookDisplayPageType.InsideCover)
                    return "CCov.InsideFrontCover";
                else if (PageType == PhotoBookDisplayPageType.InsideBackCover)
                    return "CCov.InsideBackCover";
                else if (PageType == PhotoBookDisplayPageType.BackCover)
                    return "CCov.BackCover";
                else return "";
            }
        }

        public override bool ShowPageLabel
        {
            get
            {
                return true;
            }
        }

        public override string CoverXamlKey
        {
            get
            {
                return _xamlFileKey;
            }
        }

        public Size BookSize { get; set; }

        #endregion Public Properties

        #region Protected Properties

        /// <summary>
        /// Unlike the cover-with-hole model, the bitmap is frozen before it is assigned, and only
        /// when it reports it can be frozen.
        /// </summary>
        protected override void RenderPageImage(bool isAsync = true)
        {
            try
            {
                Image img = ((ISpecialtyProductPart)Page).GetPreviewImage((uint)this.PreviewWidth, (uint)this.PreviewHeight, null);
                var bmp = WpfGuiUtils.ConvertImageToBitmapSource(img);
                if (bmp.CanFreeze)
                    bmp.Freeze();
                PageImage = bmp;
                // The refresh flag is cleared on both the success and the error path, so a failed
                // render does not leave the page marked as refreshing.
                IsRefreshingPageImage = false;
                img.Dispose();
            }
            catch (Exception ex)
            {
                LoggingHelper logh = new LoggingHelper("PhotoBookCustomCoverPageViewModel");
                logh.LogErr("Error rendering custom cover page image: {0}", ex);
                IsRefreshingPageImage = false;
            }
        }

        protected override void RenderPageThumbnailImage(bool isAsync = true)
        {
            try
            {
                double thumbnailWidth = 0;
                double thumbnailHeight = 0;

                // A square product takes the portrait branch. For example 8 x 10 gives height 175
                // and width 8 / 10 * 175 = 140; 11 x 8.5 is landscape, giving width 225 and height
                // 8.5 / 11 * 225 = 173.86, which the uint cast below makes 173.
                if (_productSize.Height >= _productSize.Width)
                {
                    thumbnailHeight = PhotoBookPageConstants.MAX_PORTRAIT_LARGE_THUMBNAIL_SIZE;
                    thumbnailWidth = _productSize.Width / _productSize.Height * PhotoBookPageConstants.MAX_PORTRAIT_LARGE_THUMBNAIL_SIZE;
                }
                else
                {
                    thumbnailWidth = PhotoBookPageConstants.MAX_LANDSCAPE_LARGE_THUMBNAIL_SIZE;
                    thumbnailHeight = _productSize.Height / _productSize.Width * PhotoBookPageConstants.MAX_LANDSCAPE_LARGE_THUMBNAIL_SIZE;
                }

                // The thumbnail is rendered separately at large-thumbnail size rather than reused
                // from the page image.
                Image img = ((ISpecialtyProductPart)Page).GetPreviewImage((uint)thumbnailWidth, (uint)thumbnailHeight, null);
                var bmp = WpfGuiUtils.ConvertImageToBitmapSource(img);
                if (bmp.CanFreeze)
                    bmp.Freeze();
                PageThumbnailImage = bmp;
                // Cleared here and in the catch block, so the flag is reset whichever way the
                // render ends.
                IsRefreshingThumbnailImage = false;
                img.Dispose();
            }
            catch (Exception ex)
            {
                LoggingHelper logh = new LoggingHelper("PhotoBookCustomCoverPageViewModel");
                logh.LogErr("Error rendering custom cover page thumbnail image: {0}", ex);
                IsRefreshingThumbnailImage = false;
            }
        }

        protected override string LoggingHelperName
        {
            get
            {
                return "PhotoBookCustomCoverPageViewModel";
            }
        }

        #endregion Protected Properties
    }
    #endregion PhotoBookCustomCoverPageViewModel

    #region PhotoBookCustomCoverStandardPageViewModel
    [Serializable]
    public class PhotoBookCustomCoverStandardPageViewModel : PhotoBookPageViewModel
    {
        /// <summary>
        /// -1 means no layout position; PageNumber then returns null.
        /// </summary>
        public int StandardPageIndex { get; set; } = -1; // index in page layout

        #region Constructors

        public PhotoBookCustomCoverStandardPageViewModel(IPhotoBookPage page, PhotoBookDisplayPageType pageType, Size productSize, string automationName, int standardPageIndex, bool canDelete)
            : base(page, pageType, productSize, automationName)
        {
            this.StandardPageIndex = standardPageIndex;
            // Stored apart from the base class, so the page can be kept undeletable even when the
            // base allows deletion.
            _canDelete = canDelete;
        }

        #endregion Constructors

        #region Public Properties

        public override bool CanDelete
        {
            get
            {
                // Deletion needs both this page's own flag and the base class's rule to allow it.
                return _canDelete && base.CanDelete;
            }
        }
        private bool _canDelete = true;

        public override bool ShowPageLabel
        {
            get
            {
                return true;
            }
        }

        public override string PageNumber
        {
            get
            {
                // Pages without a layout position show no number.
                if (this.StandardPageIndex < 0) return null;
                // The layout index is zero-based, so index 0 is shown as "1".
                return (this.StandardPageIndex + 1).ToString();
            }
        }

        public override string PageLabel
        {
            get
            {
                // Show page number instead, see PageNumber.
                return null;
            }
        }

        public override bool IsCTSPage
        {
            get
            {
                return false; // no CTS on standard pages
            }
        }

        #endregion Public Properties

        #region Protected Properties

        protected override string LoggingHelperName
        {
            get
            {
                return "PhotoBookCustomCoverStandardPageViewModel";
            }
        }

        #endregion Protected Properties
    }
    #endregion PhotoBookCustomCoverStandardPageViewModel

    #region PhotoBookPageConstants
    /// <summary>
    /// Pixel limits on the longer side of a page preview, given separately for landscape and
    /// portrait products; the custom cover thumbnail uses the large-thumbnail pair.
    /// </summary>
    [Serializable]
    public class PhotoBookPageConstants
    {
        public const uint MAX_LANDSCAPE_REVIEW_SIZE = 700;
        public const uint MAX_LANDSCAPE_LARGE_THUMBNAIL_SIZE = 225;
        public const uint MAX_LANDSCAPE_THUMBNAIL_SIZE = 150;

        public const uint MAX_PORTRAIT_REVIEW_SIZE = 500;
        public const uint MAX_PORTRAIT_LARGE_THUMBNAIL_SIZE = 175;
        public const uint MAX_PORTRAIT_THUMBNAIL_SIZE = 115;

        /// <summary>
        /// Upper and lower heights for the grid that holds page numbers under a pair of pages.
        /// </summary>
        public const uint MAX_PAGESET_PAIR_PAGENUMBER_GRID_HEIGHT = 30;
        public const uint MIN_PAGESET_PAIR_PAGENUMBER_GRID_HEIGHT = 25;
    }
    #endregion PhotoBookPageConstants
}
