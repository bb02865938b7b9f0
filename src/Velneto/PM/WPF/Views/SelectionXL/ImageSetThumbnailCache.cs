using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The thumbnails of a set of pictures as a view shows them (the magnified view's filmstrip): a thumbnail cache over
    /// the pictures' renderables that keeps a window of them rendered (a page at a time, or from FirstImage while the
    /// view scrolls) and sets each thumbnail as the picture's rendering of the set's name, on the view's dispatcher.
    /// </summary>
    public class ImageSetThumbnailCache : ThumbnailCache.ISupplyRenderables, IDisposable
    {
        private readonly List<ImageDataViewModel> _images;
        private readonly string _renderingName;
        private readonly Dispatcher _dispatcher;
        private ThumbnailCache _cache;

        /// <param name="images">The pictures.</param>
        /// <param name="renderingName">The name of the pictures' rendering that gets the thumbnails.</param>
        /// <param name="thumbnailSize">Largest side of a thumbnail, in pixels.</param>
        /// <param name="pageMode">Whether the window moves a page at a time (else from the first image shown).</param>
        /// <param name="windowSize">Pictures to a page (the pictures in view).</param>
        /// <param name="futureWindows">Pages kept ahead of the window.</param>
        /// <param name="pastWindows">Pages kept behind the window.</param>
        /// <param name="first">The current page, or the first picture in view.</param>
        /// <param name="renderPriority">Priority of the rendering; lower values give higher priority.</param>
        /// <param name="dispatcher">Dispatcher of the view; null: the application's.</param>
        public ImageSetThumbnailCache(List<ImageDataViewModel> images, string renderingName, uint thumbnailSize, bool pageMode,
            int windowSize, int futureWindows, int pastWindows, int first, int renderPriority, Dispatcher dispatcher)
        {
            _images = images ?? new List<ImageDataViewModel>();
            _renderingName = renderingName;
            _dispatcher = dispatcher;
            foreach (ImageDataViewModel image in _images)
            {
                if (image != null && !image.Renderings.ContainsKey(renderingName))
                {
                    image.Renderings[renderingName] = new ImageRendering(renderingName);
                }
            }

            _cache = new ThumbnailCache(this, thumbnailSize, windowSize, futureWindows, pastWindows, pageMode ? first : 0, renderPriority);
            _cache.OnImageReady += ThumbnailReady;
            if (!pageMode)
            {
                _cache.FirstImage = first;
            }
            _cache.StartCaching();
        }

        /// <summary>The first picture of the window (the left-most in view); setting it moves the window there.</summary>
        public int FirstImage
        {
            get { return _cache == null ? 0 : _cache.FirstImage; }
            set
            {
                if (_cache != null)
                {
                    _cache.FirstImage = value;
                }
            }
        }

        /// <summary>The window follows the view as it scrolls: windowSize pictures from first, with futureWindows and pastWindows windows around them.</summary>
        public void SetScrollModeWindowSize(int windowSize, int futureWindows, int pastWindows, int first)
        {
            if (_cache != null)
            {
                _cache.SetPageSize(windowSize, futureWindows, pastWindows, 0);
                _cache.FirstImage = first;
            }
        }

        public int Count
        {
            get { return _images.Count; }
        }

        public IRenderable GetRenderableImage(int index)
        {
            ImageDataViewModel image = index >= 0 && index < _images.Count ? _images[index] : null;
            return image == null ? null : image.Renderable;
        }

        private void ThumbnailReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img)
        {
            if (img == null || imageIndexOverall < 0 || imageIndexOverall >= _images.Count || _images[imageIndexOverall] == null)
            {
                return;
            }
            ImageRendering rendering = _images[imageIndexOverall].Renderings[_renderingName];
            System.Windows.Media.Imaging.BitmapSource thumbnail = WpfGuiUtils.ConvertImageToBitmapSource(img);
            thumbnail.Freeze();
            Dispatcher dispatcher = _dispatcher ?? WpfGuiUtils.ApplicationDispatcher;
            dispatcher.BeginInvoke((Action)(() => rendering.ImageData = thumbnail));
        }

        public void Dispose()
        {
            if (_cache != null)
            {
                _cache.OnImageReady -= ThumbnailReady;
                _cache.StopCaching();
                _cache.Dispose();
                _cache = null;
            }
        }
    }
}
