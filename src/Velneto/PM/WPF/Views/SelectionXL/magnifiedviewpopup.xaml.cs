/*
 * Shows one magnified image together with a horizontally scrolling strip of thumbnails. The user
 * moves through the images with the next and previous buttons, by tapping a thumbnail, or by a
 * horizontal swipe. Assigning MagnifiedCollection keeps only the SelectionImageViewModel items,
 * stores them in ImageCollection and builds a new ImageSetThumbnailCache. The strip's panel Loaded
 * event and its scroll events then size and move that cache's window. Every navigation sets
 * CurrentlyMagnifiedImage, and its change callback scrolls the strip and raises
 * MagnifiedImageChanged. Closing and selection toggling are only reported to ancestors as bubbling
 * routed events.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Velneto.PM.WPF.Views.SelectionXL
{
    public partial class MagnifiedViewPopup : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// This control owns the cache. It is disposed in Cleanup and rebuilt on each
        /// MagnifiedCollection change, and it stays null when the new collection is null or empty.
        /// </summary>
        private ImageSetThumbnailCache _cache;
        private List<ImageDataViewModel> _imageCollection;
        /// <summary>
        /// Sets the window of each newly built cache. The column count measured in
        /// VirtualizingTilePanel_Loaded goes only to the cache that exists at that time, so this
        /// field keeps the value 16.
        /// </summary>
        private int _numberOfImagesPerRow = 16;
        /// <summary>
        /// Stays 0 until the panel loads, so scrolling by index before then always lands at offset
        /// 0.
        /// </summary>
        private double _itemWidth = 0.0;
        /// <summary>
        /// Set when the strip's ScrollViewer loads. While it is null, both scrolling by index and
        /// updates to the cache window are skipped.
        /// </summary>
        private ScrollViewer _scrollViewer = null;

        public MagnifiedViewPopup()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Provides a list of images to display.  Derived from MagnifiedCollection (binding source from the selection 
        /// container object).  
        /// </summary>
        public List<ImageDataViewModel> ImageCollection
        {
            get
            {
                return _imageCollection;
            }
            set
            {
                // The list is kept by reference, so later changes to its contents raise no
                // notification.
                _imageCollection = value;
                RaisePropertyChanged("ImageCollection");
                // ShowNextAndPrevButtons is computed from this list, so it must be announced
                // together with it.
                RaisePropertyChanged("ShowNextAndPrevButtons");
            }
        }

        /// <summary>
        /// True only when there are two or more images, so one image or none gives false. Every
        /// swipe handler also checks this property, so swiping is disabled when there is nothing to
        /// step to.
        /// </summary>
        public bool ShowNextAndPrevButtons
        {
            get
            {
                bool returnVal = false;
                if (_imageCollection != null)
                {
                    if (_imageCollection.Count > 1)
                    {
                        returnVal = true;
                    }
                }
                return returnVal;
            }
        }


        public void Cleanup()
        {
            // The cache is disposed before the list is dropped. Going through the ImageCollection
            // setter raises both notifications, so bound views empty and the buttons hide. A
            // second call only clears ImageCollection again.
            if (_cache != null)
            {
                _cache.Dispose();
                _cache = null;
            }
            ImageCollection = null;
        }

        public ImageDataViewModel CurrentlyMagnifiedImage
        {
            get
            {
                return (ImageDataViewModel)GetValue(CurrentlyMagnifiedImageProperty);
            }
            set
            {
                SetValue(CurrentlyMagnifiedImageProperty, value);
            }
        }
        /// <summary>
        /// Identifies the CurrentlyMagnifiedImage dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentlyMagnifiedImageProperty =
            DependencyProperty.Register(
                "CurrentlyMagnifiedImage", typeof(ImageDataViewModel), typeof(MagnifiedViewPopup), new PropertyMetadata(null, new PropertyChangedCallback(CurrentlyMagnifiedImageChanged)));

        /// <summary>
        /// Called when the currently magnified image is changed.
        /// </summary>
        private static void CurrentlyMagnifiedImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // WPF runs this callback only when the value actually differs, so selecting the
            // current image again neither scrolls the strip nor raises MagnifiedImageChanged.
            MagnifiedViewPopup mv = d as MagnifiedViewPopup;
            if (mv != null)
            {
                // Scroll to selected image
                FrameworkElement f = mv.ImageCollectionItemsControl.ItemContainerGenerator.ContainerFromItem(mv.CurrentlyMagnifiedImage) as FrameworkElement;

                // ContainerFromItem returns null for an item whose container has not been
                // generated, such as a virtualized item that is off screen.
                if (f != null)
                {
                    // If all images are loaded, simply bring the newly selected image into view
                    f.BringIntoView();
                }
                else
                {
                    // If the container is not generated, the scroll position is based on the predicted width of the collection.
                    // There is a possibility that this predicted width will not actually be 100% correct since the containers
                    // may not all have been generated yet, or division to the nearest px for the width may create a variance of
                    // a few px by the time the last element is generated.
                    int index = mv.MagnifiedCollection.IndexOf(mv.CurrentlyMagnifiedImage);
                    // For example, index 10 with an item width of 120 gives a horizontal offset of
                    // 1200 px.
                    if (mv._scrollViewer != null)
                    {
                        mv._scrollViewer.ScrollToHorizontalOffset(index * mv._itemWidth);
                    }

                }

                // This event is raised whether or not any scrolling took place.
                mv.RaiseMagnifiedImageChangedEvent();
            }
        }


        /// <summary>
        /// The popup does not hide itself; the control that hosts it must handle this event.
        /// </summary>
        public static readonly RoutedEvent CloseDialogEvent =
           EventManager.RegisterRoutedEvent(
               "CloseDialog", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MagnifiedViewPopup));

        public event RoutedEventHandler CloseDialog
        {
            add { AddHandler(CloseDialogEvent, value); }
            remove { RemoveHandler(CloseDialogEvent, value); }
        }

        protected void RaiseCloseDialogEvent()
        {
            RoutedEventArgs args = new RoutedEventArgs(CloseDialogEvent);
            RaiseEvent(args);
        }

        /// <summary>
        /// Items of any type are accepted here, but only SelectionImageViewModel instances reach
        /// ImageCollection and the cache.
        /// </summary>
        public List<object> MagnifiedCollection
        {
            get
            {
                return (List<object>)GetValue(MagnifiedCollectionProperty);
            }
            set
            {
                SetValue(MagnifiedCollectionProperty, value);
            }
        }
        /// <summary>
        /// Identifies the MagnifiedCollection dependency property.
        /// </summary>
        public static readonly DependencyProperty MagnifiedCollectionProperty =
            DependencyProperty.Register(
                "MagnifiedCollection", typeof(List<object>), typeof(MagnifiedViewPopup), new PropertyMetadata(null, new PropertyChangedCallback(MagnifiedCollectionChanged)));

        /// <summary>
        /// Called when the value of the Image Set that is loaded for display is changed.
        /// </summary>
        private static void MagnifiedCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // WPF runs this callback only when a different list instance is assigned, so adding
            // items to the current list rebuilds nothing.
            MagnifiedViewPopup mv = d as MagnifiedViewPopup;
            if (mv != null)
            {
                // Cleanup runs first so the old cache is disposed even when the new value is null
                // or empty. In that case the popup is left with no images and no cache.
                mv.Cleanup();
                if (mv.MagnifiedCollection != null && mv.MagnifiedCollection.Count > 0)
                {
                    List<ImageDataViewModel> il = new List<ImageDataViewModel>();
                    foreach (object o in mv.MagnifiedCollection)
                    {
                        if (o is SelectionImageViewModel)
                        {
                            // For example, a collection of [A, "x", B], where A and B are
                            // SelectionImageViewModel, gives the list [A, B].
                            il.Add(o as SelectionImageViewModel);
                        }
                    }
                    mv.ImageCollection = il;
                    // The cache receives the same list instance as ImageCollection.
                    // _numberOfImagesPerRow is passed for three of its arguments.
                    mv._cache = new ImageSetThumbnailCache(
                                (List<ImageDataViewModel>)il,
                                "magnifythumb",
                                108,
                                false,
                                mv._numberOfImagesPerRow,
                                mv._numberOfImagesPerRow,
                                mv._numberOfImagesPerRow,
                                0,
                                1,
                                null);
                }
            }
        }



        public static readonly RoutedEvent ToggleSelectionEvent =
           EventManager.RegisterRoutedEvent(
               "ToggleSelection", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MagnifiedViewPopup));

        public event RoutedEventHandler ToggleSelection
        {
            add { AddHandler(ToggleSelectionEvent, value); }
            remove { RemoveHandler(ToggleSelectionEvent, value); }
        }

        protected void RaiseToggleSelectionEvent()
        {
            // Unlike the other events in this class, this one passes SelectionToggleButton as the
            // source given to RoutedEventArgs.
            RoutedEventArgs args = new RoutedEventArgs(ToggleSelectionEvent, SelectionToggleButton);
            RaiseEvent(args);
        }

        /// <summary>
        /// Raised by CurrentlyMagnifiedImageChanged after each change of the magnified image.
        /// </summary>
        public static readonly RoutedEvent MagnifiedImageChangedEvent =
           EventManager.RegisterRoutedEvent(
               "MagnifiedImageChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MagnifiedViewPopup));

        public event RoutedEventHandler MagnifiedImageChanged
        {
            add { AddHandler(MagnifiedImageChangedEvent, value); }
            remove { RemoveHandler(MagnifiedImageChangedEvent, value); }
        }

        protected void RaiseMagnifiedImageChangedEvent()
        {
            RoutedEventArgs args = new RoutedEventArgs(MagnifiedImageChangedEvent);
            RaiseEvent(args);
        }




        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propName);
        }

        private void MagnifyCloseButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseCloseDialogEvent();
        }

        /// <summary>
        /// Both step methods wrap around the ends of the list.
        /// </summary>
        private void MagnifyNextButton_Click(object sender, RoutedEventArgs e)
        {
            MoveToNextMagnifiedImage();
        }

        private void MagnifyPrevButton_Click(object sender, RoutedEventArgs e)
        {
            MoveToPreviousMagnifiedImage();
        }

        private void SelectionToggleButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseToggleSelectionEvent();
        }



        private void VirtualizingTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            VirtualizingTilePanel panel = sender as VirtualizingTilePanel;
            if (panel != null)
            {
                // A partly visible column still counts. For example, an ActualWidth of 1000 with
                // an ItemWidth of 120 gives 8.33, which rounds up to 9 columns.
                int numberOfColumns = (int)Math.Ceiling(panel.ActualWidth / panel.ItemWidth);
                if (_cache != null)
                    _cache.SetScrollModeWindowSize(numberOfColumns, numberOfColumns, numberOfColumns, 0);
                // The item width is recorded even when no cache exists yet, because scrolling by
                // index needs it.
                _itemWidth = panel.ItemWidth;
            }
        }

        private void FilmstripScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only horizontal movement counts; a change to the extent or viewport with no
            // horizontal change is ignored.
            if (_scrollViewer != null && Math.Abs(e.HorizontalChange) > 0)
            {
                // This is the fraction of the whole strip that lies left of the viewport. For
                // example, offset 600 on an extent of 2400 gives 0.25, and with 20 items the first
                // visible index is floor(5.0) = 5.
                double newPosRelativeToExtent = e.HorizontalOffset / e.ExtentWidth;

                // Determine which index represents the left-most item in viewport
                int firstInView = (int)Math.Floor((double)ImageCollectionItemsControl.Items.Count * newPosRelativeToExtent);

                if (_cache != null)
                {
                    // Tell the cache to update its window
                    if (firstInView != _cache.FirstImage)
                    {
                        _cache.FirstImage = firstInView;
                    }
                }

            }
        }

        private void MagnifyPopup_ImageTapped(object sender, RoutedEventArgs e)
        {
            // The thumbnail raised ImageTapped itself, so it is the OriginalSource even though the
            // event bubbled up to here.
            MagnifiedViewPopupThumbnail view = e.OriginalSource as MagnifiedViewPopupThumbnail;
            if (view != null)
            {
                if (view.DataContext is SelectionImageViewModel)
                {
                    // Setting this property runs the change callback, which scrolls the strip and
                    // raises MagnifiedImageChanged.
                    CurrentlyMagnifiedImage = view.DataContext as SelectionImageViewModel;
                }
            }
        }

        private void FilmstripScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            _scrollViewer = sender as ScrollViewer;
        }

        #region touch swipe

        private void MagnifiedImageDisplay_ManipulationStarting(object sender, System.Windows.Input.ManipulationStartingEventArgs e)
        {
            // With fewer than two images the event is left unhandled, so touch input keeps its
            // default behaviour.
            if (ShowNextAndPrevButtons)
            {
                e.ManipulationContainer = MagnifiedImageDisplay;
                e.IsSingleTouchEnabled = true;
                // Restricting the mode to TranslateX means only horizontal movement produces
                // deltas.
                e.Mode = System.Windows.Input.ManipulationModes.TranslateX;
                e.Handled = true;
            }
        }

        private void MagnifiedImageDisplay_ManipulationStarted(object sender, System.Windows.Input.ManipulationStartedEventArgs e)
        {
            // The gesture is claimed only while swiping is possible, as in every manipulation
            // handler here.
            if (ShowNextAndPrevButtons)
            {
                e.Handled = true;
            }
        }

        private void MagnifiedImageDisplay_ManipulationInertiaStarting(object sender, System.Windows.Input.ManipulationInertiaStartingEventArgs e)
        {
            if (ShowNextAndPrevButtons)
            {
                e.Handled = true;
            }
        }

        private void MagnifiedImageDisplay_ManipulationDelta(object sender, System.Windows.Input.ManipulationDeltaEventArgs e)
        {
            if (ShowNextAndPrevButtons)
            {
                // A negative X delta, a finger moving left, steps to the next image; a positive
                // one steps to the previous image.
                if (e.DeltaManipulation.Translation.X < 0)
                {
                    // Swipe left
                    DoSwipeAnimation(true);
                }
                else if (e.DeltaManipulation.Translation.X > 0)
                {
                    // Swipe right
                    DoSwipeAnimation(false);
                }
                // Completing the manipulation on the first delta means one gesture moves at most
                // one image. A first delta with an X of 0 ends the gesture without moving.
                e.Complete();
                e.Handled = true;
            }
        }

        private void DoSwipeAnimation(bool next)
        {
            // The swipe runs in two phases of 100 ms each: the image fades out and slides away,
            // the image is switched, then it fades in from the opposite side.
            Storyboard sb = new Storyboard();

            //First frame gets hidden, move off screen
            DoubleAnimation anim1 = new DoubleAnimation() { To = 0, Duration = new Duration(TimeSpan.FromMilliseconds(100)) };
            Storyboard.SetTarget(anim1, MagnifiedImageDisplay);
            Storyboard.SetTargetProperty(anim1, new PropertyPath("Opacity"));
            sb.Children.Add(anim1);

            // Going to the next image slides to -375, which is left; going to the previous image
            // slides to +375. This property path expects MagnifiedImageDisplay's RenderTransform
            // to be a TranslateTransform.
            DoubleAnimation anim2 = new DoubleAnimation() { From = 0, To = (next) ? -375 : 375, Duration = new Duration(TimeSpan.FromMilliseconds(100)) };
            Storyboard.SetTarget(anim2, MagnifiedImageDisplay);
            Storyboard.SetTargetProperty(anim2, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
            sb.Children.Add(anim2);

            // The variable is declared before it is assigned so the delegate can refer to itself
            // when it unsubscribes.
            EventHandler animationDoneHandler = null;
            animationDoneHandler = delegate (object source, EventArgs a)
            {
                // Unsubscribing makes the handler run once, for this storyboard only.
                sb.Completed -= animationDoneHandler;
                // The image is switched while its opacity is 0, so the change itself cannot be
                // seen.
                if (next)
                {
                    MoveToNextMagnifiedImage();
                }
                else
                {
                    MoveToPreviousMagnifiedImage();
                }
                Storyboard sb2 = new Storyboard();

                //Now the image is offscreen, move it onscreen and make it visible again
                DoubleAnimation anim3 = new DoubleAnimation() { To = 1, Duration = new Duration(TimeSpan.FromMilliseconds(100)) };
                Storyboard.SetTarget(anim3, MagnifiedImageDisplay);
                Storyboard.SetTargetProperty(anim3, new PropertyPath("Opacity"));
                sb2.Children.Add(anim3);

                // The new image enters from the side opposite its exit. After a next swipe it
                // starts at +375 and slides in from the right.
                DoubleAnimation anim4 = new DoubleAnimation() { From = (next) ? 375 : -375, To = 0, Duration = new Duration(TimeSpan.FromMilliseconds(100)) };
                Storyboard.SetTarget(anim4, MagnifiedImageDisplay);
                Storyboard.SetTargetProperty(anim4, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
                sb2.Children.Add(anim4);
                // Animations keep their final values by default, which leaves the display at
                // opacity 1 and X 0.
                sb2.Begin();

            };
            sb.Completed += animationDoneHandler;
            sb.Begin();
        }

        private void MagnifiedImageDisplay_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            if (ShowNextAndPrevButtons)
            {
                e.Handled = true;
            }
        }
        #endregion



        public void MoveToNextMagnifiedImage()
        {
            SelectionImageViewModel item = null;
            if (ImageCollection != null && CurrentlyMagnifiedImage != null)
            {
                // If the current image is not in the list, IndexOf returns -1 and nothing changes.
                int curIdx = ImageCollection.IndexOf(CurrentlyMagnifiedImage);
                if (curIdx >= 0)
                {
                    bool foundImg = false;
                    while (!foundImg)
                    {
                        // For example, with 5 images, index 4 wraps to 0. With a single image the
                        // loop comes back to that same image.
                        curIdx = (curIdx + 1) % ImageCollection.Count;
                        if (ImageCollection[curIdx] is SelectionImageViewModel)
                        {
                            item = ImageCollection[curIdx] as SelectionImageViewModel;
                            foundImg = true;
                        }
                    }
                }
            }
            if (item != null)
            {
                CurrentlyMagnifiedImage = item;
            }
        }

        public void MoveToPreviousMagnifiedImage()
        {
            SelectionImageViewModel item = null;
            if (ImageCollection != null && CurrentlyMagnifiedImage != null)
            {
                int curIdx = ImageCollection.IndexOf(CurrentlyMagnifiedImage);
                if (curIdx >= 0)
                {
                    bool foundImg = false;
                    while (!foundImg)
                    {
                        // C#'s % keeps the sign of the dividend, so Count is added to keep the
                        // result non-negative. For example, index 0 with 5 images gives (0 - 1 +
                        // 5) % 5 = 4.
                        curIdx = (curIdx - 1 + ImageCollection.Count) % ImageCollection.Count;
                        if (ImageCollection[curIdx] is SelectionImageViewModel)
                        {
                            item = ImageCollection[curIdx] as SelectionImageViewModel;
                            foundImg = true;
                        }
                    }
                }
            }
            if (item != null)
            {
                CurrentlyMagnifiedImage = item;
            }
        }
    }
}
