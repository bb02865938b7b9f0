/*
 * Runs a tray of background thumbnails in three tiled lists (pictures, textures and designs) and
 * passes each tap to the DataContext as a background selection. Activate takes a helper from
 * whichever of four controller interfaces the DataContext implements first, subscribes to its
 * scroll-to-selection events, and scrolls the list of the current background style to the selected
 * item. Deactivate moves every list back to its left end and unsubscribes, so the two calls are
 * meant to come in pairs. Loaded handlers store panels and scroll viewers in fields that the
 * scrolling math needs. Picture and texture lists also report their visible window and first item
 * index to the DataContext's thumbnail cache when they load and when they scroll.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.SelectionXL;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class BottomBackgroundTrayContent : UserControl
    {
        /// <summary>
        /// There is one flag per list, set once ScrollSelectionIntoView has handled that style. The
        /// flag is set even when nothing actually scrolled. Activate and the helper's scroll events
        /// clear it so the next call scrolls again.
        /// </summary>
        bool _initialPictureScrolledToSelection;
        bool _initialTextureScrolledToSelection;
        bool _initialDesignScrolledToSelection;

        LoggingHelper _logger;

        /// <summary>
        /// This is typed as object because the helper may implement any subset of the design,
        /// texture, picture and style interfaces, so every use tests the interface first.
        /// </summary>
        object _helper;
        VirtualizingTilePanel _imagesPanel;
        VirtualizingTilePanel _texturesPanel;
        VirtualizingTilePanel _designsPanel;
        ScrollViewer _designsScrollViewer;
        ScrollViewer _texturesScrollViewer;
        ScrollViewer _imagesScrollViewer;

        #region Initialization
        public BottomBackgroundTrayContent()
        {
            InitializeComponent();
            _logger = new LoggingHelper(nameof(BottomBackgroundTrayContent));
        }

        /// <summary>
        /// Clearing the flags first lets the ScrollSelectionIntoView call at the end scroll the
        /// current list even if it was scrolled in an earlier activation.
        /// </summary>
        public void Activate()
        {
            _logger.LogDebug(nameof(Activate));
            _initialPictureScrolledToSelection = false;
            _initialTextureScrolledToSelection = false;
            _initialDesignScrolledToSelection = false;
            _helper = null;

            // Only the first matching controller type is used. If none matches, _helper stays
            // null, no events are subscribed and the later scroll does nothing.
            if (DataContext is FormCollageCompositionXL.IController)
            {
                _helper = ((FormCollageCompositionXL.IController)DataContext).BackgroundHelper;
            }
            else if (DataContext is FormPhotoBookCompositionXL.IController)
            {
                _helper = ((FormPhotoBookCompositionXL.IController)DataContext).BackgroundHelper;
            }
            else if (DataContext is FormMiniPrintsCompositionXL.IController)
            {
                _helper = ((FormMiniPrintsCompositionXL.IController)DataContext).BackgroundHelper;
            }
            else if (DataContext is FormCalendarComposition.IController)
            {
                _helper = ((FormCalendarComposition.IController)DataContext).BackgroundHelper;
            }

            // Deactivate removes these handlers from this same helper instance, so _helper must
            // not be replaced between the two calls or the old subscriptions stay attached.
            if (_helper != null)
            {
                //Subscribe to events
                if (_helper is IBackgroundDesign)
                {
                    ((IBackgroundDesign)_helper).ScrollToSelectedDesign += Helper_ScrollToSelectedDesign;
                }

                if (_helper is IBackgroundTexture)
                {
                    ((IBackgroundTexture)_helper).ScrollToSelectedTexture += Helper_ScrollToSelectedTexture;
                }

                if (_helper is IBackgroundPicture)
                {
                    ((IBackgroundPicture)_helper).ScrollToSelectedPicture += Helper_ScrollToSelectedPicture;
                }
            }

            ScrollSelectionIntoView();
        }

        public void Deactivate()
        {
            _logger.LogDebug(nameof(Deactivate));

            // These calls are null-conditional because a list's Loaded handler may not have run
            // yet, which leaves its field null.
            _designsScrollViewer?.ScrollToLeftEnd();
            _texturesScrollViewer?.ScrollToLeftEnd();
            _imagesScrollViewer?.ScrollToLeftEnd();

            if (_helper != null)
            {
                //Unsubscribe from events
                if (_helper is IBackgroundDesign)
                {
                    ((IBackgroundDesign)_helper).ScrollToSelectedDesign -= Helper_ScrollToSelectedDesign;
                }

                if (_helper is IBackgroundTexture)
                {
                    ((IBackgroundTexture)_helper).ScrollToSelectedTexture -= Helper_ScrollToSelectedTexture;
                }

                if (_helper is IBackgroundPicture)
                {
                    ((IBackgroundPicture)_helper).ScrollToSelectedPicture -= Helper_ScrollToSelectedPicture;
                }

                // Clearing the field here means a repeated Deactivate skips the unsubscribe block.
                _helper = null;
            }
        }
        #endregion

        #region Event Handlers

        #region Image Thumbnails

        private void ImagesTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _imagesPanel = sender as VirtualizingTilePanel;
            // The viewer is looked up by name in the ItemsControl template rather than read from
            // the field. If the lookup fails, CalculateCacheParameters returns false and the cache
            // is not told anything.
            var scrollViewer = ImageThumbnailsItemsControl.Template.FindName("ImagesScrollViewer", ImageThumbnailsItemsControl) as ScrollViewer;

            // On load the cache gets both the window size and the first index. Scroll events later
            // update only the first index.
            if (CalculateCacheParameters(ImageThumbnailsItemsControl, _imagesPanel, scrollViewer,
                                         out var firstItemIndex, out int scrollWindowSize) && DataContext is IThumbnailCacheSupport)
            {
                ((IThumbnailCacheSupport)DataContext).SetBackgroundCacheScrollModeWindowSize(ThumbnailCacheType.Picture, scrollWindowSize, firstItemIndex);
            }
        }

        //This is called when user scrolls horizontally
        private void ImageView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scroll events that do not move horizontally are ignored, so vertical or size-only
            // changes never update the cache. No cache update happens before the panel has loaded.
            if (_imagesPanel != null && Math.Abs(e.HorizontalChange) > 0.0)
            {
                var scrollViewer = ImageThumbnailsItemsControl.Template.FindName("ImagesScrollViewer", ImageThumbnailsItemsControl) as ScrollViewer;

                if (CalculateCacheParameters(ImageThumbnailsItemsControl, _imagesPanel, scrollViewer,
                                             out var firstItemIndex, out int scrollWindowSize) && DataContext is IThumbnailCacheSupport)
                {
                    ((IThumbnailCacheSupport)DataContext).SetBackgroundCacheFirstImage(ThumbnailCacheType.Picture, firstItemIndex);
                }
            }
        }

        #endregion

        #region Texture Thumbnails

        private void TexturesTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _texturesPanel = sender as VirtualizingTilePanel;
            var scrollViewer = TextureThumbnailsItemsControl.Template.FindName("TexturesScrollViewer", TextureThumbnailsItemsControl) as ScrollViewer;

            if (CalculateCacheParameters(TextureThumbnailsItemsControl, _texturesPanel, scrollViewer,
                                         out var firstItemIndex, out int scrollWindowSize) && DataContext is IThumbnailCacheSupport)
            {
                ((IThumbnailCacheSupport)DataContext).SetBackgroundCacheScrollModeWindowSize(ThumbnailCacheType.Texture, scrollWindowSize, firstItemIndex);
            }
        }

        //This is called when user scrolls horizontally
        private void TextureView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (_texturesPanel != null && Math.Abs(e.HorizontalChange) > 0.0)
            {
                var scrollViewer = TextureThumbnailsItemsControl.Template.FindName("TexturesScrollViewer", TextureThumbnailsItemsControl) as ScrollViewer;

                if (CalculateCacheParameters(TextureThumbnailsItemsControl, _texturesPanel, scrollViewer,
                                             out var firstItemIndex, out int scrollWindowSize) && DataContext is IThumbnailCacheSupport)
                {
                    ((IThumbnailCacheSupport)DataContext).SetBackgroundCacheFirstImage(ThumbnailCacheType.Texture, firstItemIndex);
                }
            }
        }

        #endregion

        #region Design Thumbnails

        /// <summary>
        /// The designs list only records its panel and sends nothing to the thumbnail cache.
        /// </summary>
        private void DesignsTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _designsPanel = sender as VirtualizingTilePanel;
        }

        #endregion

        private void StyleSelector_Click(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the element actually clicked inside the template. Its DataContext
            // must be a BackgroundStyleViewModel for the tap to count.
            var b = e.OriginalSource as FrameworkElement;
            if (b != null)
            {
                if (b.DataContext is BackgroundStyleViewModel style && DataContext is SelectionXL.IBackgroundSelection)
                {
                    _logger.LogDebug("Style selected");
                    ((SelectionXL.IBackgroundSelection)DataContext).BackgroundStyleTapped(style);
                    // If the newly chosen style has not yet been scrolled since Activate, its list
                    // now jumps to its current selection.
                    ScrollSelectionIntoView();
                }
            }
        }

        private void Design_Click(object sender, RoutedEventArgs e)
        {
            var b = sender as FrameworkElement;
            if (b != null)
            {
                var model = b.DataContext as DesignBackgroundViewModel;
                if (model != null)
                {
                    _logger.LogDebug("Design selected");
                    if (DataContext is SelectionXL.IBackgroundSelection)
                    {
                        ((SelectionXL.IBackgroundSelection)DataContext).BackgroundTapped(model);
                    }
                    // The list scrolls to the tapped item even when the DataContext cannot take
                    // the selection.
                    ScrollHelper.ScrollSelectionIntoView(DesignThumbnailsItemsControl, model);
                }
            }
        }

        private void Texture_Click(object sender, RoutedEventArgs e)
        {
            // The model comes from the DataContext of the clicked element. Clicks on elements
            // bound to another type are ignored.
            var b = (FrameworkElement)e.OriginalSource;
            var model = b.DataContext as TextureBackgroundViewModel;

            if (model != null)
            {
                _logger.LogDebug("Texture selected");
                if (DataContext is SelectionXL.IBackgroundSelection)
                {
                    ((SelectionXL.IBackgroundSelection)DataContext).BackgroundTapped(model);
                }
                ScrollHelper.ScrollSelectionIntoView(TextureThumbnailsItemsControl, model);
            }
        }

        private void Image_Click(object sender, RoutedEventArgs e)
        {
            var b = (FrameworkElement)e.OriginalSource;
            var model = b.DataContext as SelectionSetImageViewModel;

            if (model != null)
            {
                _logger.LogDebug("Picture selected");
                if (DataContext is SelectionXL.IBackgroundSelection)
                {
                    ((SelectionXL.IBackgroundSelection)DataContext).BackgroundTapped(model);
                }
                ScrollHelper.ScrollSelectionIntoView(ImageThumbnailsItemsControl, model);
            }
        }

        /// <summary>
        /// Clearing the flag before the call forces a fresh scroll when the helper asks for one,
        /// even after the initial scroll has happened.
        /// </summary>
        private void Helper_ScrollToSelectedPicture()
        {
            _initialPictureScrolledToSelection = false;
            ScrollSelectionIntoView();
        }

        private void Helper_ScrollToSelectedTexture()
        {
            _initialTextureScrolledToSelection = false;
            ScrollSelectionIntoView();
        }

        private void Helper_ScrollToSelectedDesign()
        {
            _initialDesignScrolledToSelection = false;
            ScrollSelectionIntoView();
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Returns the index divided by the per-width item count N, rounded down, times N times
        /// ItemWidth. For example, with ActualWidth 500 and ItemWidth 100, N is 5, and index 12
        /// gives floor(12/5)=2, so 2*500=1000. It returns 0 if any argument is missing or
        /// ExtentHeight is not positive.
        /// </summary>
        private int CalculateHorizontalOffset(ItemsControl itemsControl, VirtualizingTilePanel panel, ScrollViewer scrollViewer, int itemIndex)
        {
            int result = 0;

            if (itemsControl != null && panel != null && scrollViewer != null && scrollViewer.ExtentHeight > 0.0)
            {
                int numRowsPerColumn = (int)Math.Floor(itemsControl.ActualWidth / panel.ItemWidth);
                // An index of -1, as IndexOf gives for a missing item, yields floor(-1/5)=-1 and a
                // negative offset, which ScrollSelectionIntoView then skips.
                result = (int)Math.Round(((int)Math.Floor((double)itemIndex / (double)numRowsPerColumn)) * (numRowsPerColumn * panel.ItemWidth));
            }

            return result;
        }

        /// <summary>
        /// NOTE: Calculates the first item index (and the size of the window to be cached) based on the current horizontal scroll position.
        /// </summary>
        private bool CalculateCacheParameters(ItemsControl itemsControl, VirtualizingTilePanel panel, ScrollViewer scrollViewer, out int firstItemIndex, out int scrollWindowSize)
        {
            bool result = false;
            firstItemIndex = 0;
            scrollWindowSize = 0;

            // It returns false with both outputs zero until the panel and viewer exist and the
            // content has width. Example: ActualWidth 450 and ItemWidth 100 give ceil(4.5)+1=6
            // columns, and ActualHeight 250 and ItemHeight 100 give 2 rows, so the window is 12.
            if (panel != null && scrollViewer != null && scrollViewer.ExtentWidth > 0)
            {
                int numVisibleColumns = (int)Math.Ceiling(itemsControl.ActualWidth / panel.ItemWidth) + 1; //Add an extra column for tiles partially shown during scrolling 
                int numRows = (int)Math.Floor(itemsControl.ActualHeight / panel.ItemHeight);
                scrollWindowSize = numVisibleColumns * numRows;

                // The scroll position becomes a fraction of the total width, which is then applied
                // to the column count instead of dividing the offset by ItemWidth.
                double percentChange = scrollViewer.HorizontalOffset / scrollViewer.ExtentWidth;

                // Continuing the example: offset 300 of extent 1200 gives 0.25, and 30 items make
                // ceil(30/2)=15 columns. Then floor(15*0.25)=3, so the first item is 3*2=6.
                int firstColumnIndex = (int)Math.Floor(Math.Ceiling((double)itemsControl.Items.Count / numRows) * percentChange);
                firstItemIndex = firstColumnIndex * numRows;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Only the list of the current background style is scrolled. Its flag is set even when
        /// there is no selection or the viewer has not loaded, so a later call will not retry until
        /// Activate or a helper event clears the flag.
        /// </summary>
        private void ScrollSelectionIntoView()
        {
            if (_helper != null && _helper is IBackgroundStyle)
            {
                // Style values that match none of the three cases fall to default and leave every
                // flag unchanged.
                switch ((BackgroundStyle)((IBackgroundStyle)_helper).CurrentBackgroundStyle)
                {
                    case BackgroundStyle.Design:
                        if (_helper is IBackgroundDesign && ((IBackgroundDesign)_helper).CurrentDesignSelection != null && !_initialDesignScrolledToSelection)
                        {
                            // If the helper has a selection but the design panel is not loaded,
                            // the offset is 0, and a loaded viewer scrolls to its left end.
                            var index = ((IBackgroundDesign)_helper).DesignSet.IndexOf(((IBackgroundDesign)_helper).CurrentDesignSelection);
                            int offset = CalculateHorizontalOffset(DesignThumbnailsItemsControl, _designsPanel, _designsScrollViewer, index);
                            if (_designsScrollViewer != null && offset >= 0)
                            {
                                _designsScrollViewer.ScrollToHorizontalOffset(offset);
                            }
                        }
                        _initialDesignScrolledToSelection = true;
                        break;

                    case BackgroundStyle.Texture:
                        if (_helper is IBackgroundTexture && ((IBackgroundTexture)_helper).CurrentTextureSelection != null && !_initialTextureScrolledToSelection)
                        {
                            var index = ((IBackgroundTexture)_helper).TextureSet.IndexOf(((IBackgroundTexture)_helper).CurrentTextureSelection);
                            int offset = CalculateHorizontalOffset(TextureThumbnailsItemsControl, _texturesPanel, _texturesScrollViewer, index);
                            if (_texturesScrollViewer != null && offset >= 0)
                            {
                                _texturesScrollViewer.ScrollToHorizontalOffset(offset);
                            }
                        }
                        _initialTextureScrolledToSelection = true;
                        break;

                    case BackgroundStyle.Picture:
                        if (_helper is IBackgroundPicture && ((IBackgroundPicture)_helper).CurrentPictureSelection != null && !_initialPictureScrolledToSelection)
                        {
                            var index = ((IBackgroundPicture)_helper).SelectedSet.IndexOf(((IBackgroundPicture)_helper).CurrentPictureSelection);
                            int offset = CalculateHorizontalOffset(ImageThumbnailsItemsControl, _imagesPanel, _imagesScrollViewer, index);
                            if (_imagesScrollViewer != null && offset >= 0)
                            {
                                _imagesScrollViewer.ScrollToHorizontalOffset(offset);
                            }
                        }
                        _initialPictureScrolledToSelection = true;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// A null model is ignored. Otherwise the window opens modally with AutoDismissSeconds set
        /// to 60 and blocks until it closes.
        /// </summary>
        private void MyController_ShowMessageBox(Velneto.RetailPlatform.Gui.WPF.MessageBoxModel model)
        {
            if (model != null)
            {
                var miniPopup = new KioskMessageWindowXL();
                miniPopup.DataContext = model;
                miniPopup.AutoDismissSeconds = 60;
                miniPopup.ShowDialog();
            }
        }

        /// <summary>
        /// Deactivate and ScrollSelectionIntoView read these viewer fields. Before Loaded runs they
        /// are null, and those steps skip the list.
        /// </summary>
        private void DesignsScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            _designsScrollViewer = sender as ScrollViewer;
        }

        private void TexturesScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            _texturesScrollViewer = sender as ScrollViewer;
        }

        private void ImagesScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            _imagesScrollViewer = sender as ScrollViewer;
        }

        /// <summary>
        /// Opens a modal help window of the background type, which blocks the tray until it closes.
        /// </summary>
        private void TipsTapped(object sender, RoutedEventArgs e)
        {
            var helpWindow = new HelpWindow(HelpWindowType.Background);
            helpWindow.ShowDialog();
        }
        #endregion
    }
}
