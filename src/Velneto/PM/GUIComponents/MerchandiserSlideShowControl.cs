/*
 * Cycles the slides of a bound list as images while the control is loaded. A DispatcherTimer moves
 * to the next slide, and ShowSlide does every step: it stops the timer, picks and loads the slide,
 * and restarts the timer. Loading, a new list or any change to the list's contents restarts the
 * show at the first slide. Unloading stops the timer. Changes are reported through
 * INotifyPropertyChanged because DisplayedItem and SlideAdvanceTimerRunning are plain properties.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Velneto.PM.GUIComponents.Interfaces;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The welcome screen's slide show: shows the graphic of each slide of SlideCollection (ISlideShowItem) in turn, each
    /// for its display duration, while the control is loaded; a collection of one slide stands still. Tells the changes of
    /// DisplayedItem, SlideCollection and SlideAdvanceTimerRunning (the screen shows a slide's action button from them).
    /// </summary>
    public class MerchandiserSlideShowControl : UserControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty SlideCollectionProperty = DependencyProperty.Register("SlideCollection",
            typeof(IList), typeof(MerchandiserSlideShowControl), new PropertyMetadata(null, OnSlideCollectionChanged));

        private readonly LoggingHelper _logger = new LoggingHelper("MerchandiserSlideShowControl");
        private readonly DispatcherTimer _slideAdvanceTimer = new DispatcherTimer();
        private readonly Image _slideImage = new Image { Stretch = Stretch.Uniform };
        /// <summary>
        /// -1 means no slide is shown: there is no list, the list is empty, or the control is not
        /// loaded.
        /// </summary>
        private int _displayedIndex = -1;
        private object _displayedItem;

        public event PropertyChangedEventHandler PropertyChanged;

        public MerchandiserSlideShowControl()
        {
            Content = _slideImage;
            // Each tick asks for the next index and ShowSlide wraps it. With three slides and
            // slide 2 shown, the tick calls ShowSlide(3), and 3 % 3 gives slide 0.
            _slideAdvanceTimer.Tick += (sender, args) => ShowSlide(_displayedIndex + 1);
            Loaded += (sender, args) => ShowSlide(0);
            Unloaded += (sender, args) => StopSlideAdvanceTimer();
        }

        public IList SlideCollection
        {
            get { return (IList)GetValue(SlideCollectionProperty); }
            set { SetValue(SlideCollectionProperty, value); }
        }

        /// <summary>The slide shown.</summary>
        public object DisplayedItem
        {
            get { return _displayedItem; }
            private set
            {
                _displayedItem = value;
                RaisePropertyChanged("DisplayedItem");
            }
        }

        /// <summary>Whether the slides advance (more than one slide, the control shown).</summary>
        public bool SlideAdvanceTimerRunning
        {
            get { return _slideAdvanceTimer.IsEnabled; }
        }

        /// <summary>
        /// Moves the collection-change handler from the old list to the new one, so edits to the
        /// replaced list no longer restart this show. Then the show starts again from slide 0.
        /// </summary>
        private static void OnSlideCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MerchandiserSlideShowControl control = (MerchandiserSlideShowControl)d;
            INotifyCollectionChanged oldSlides = e.OldValue as INotifyCollectionChanged;
            if (oldSlides != null)
            {
                oldSlides.CollectionChanged -= control.Slides_CollectionChanged;
            }
            INotifyCollectionChanged newSlides = e.NewValue as INotifyCollectionChanged;
            if (newSlides != null)
            {
                newSlides.CollectionChanged += control.Slides_CollectionChanged;
            }
            control.RaisePropertyChanged("SlideCollection");
            control.ShowSlide(0);
        }

        /// <summary>
        /// Any add, remove or reset in the list restarts the show at the first slide. This also
        /// keeps the stored index from pointing past the end of a list that has shrunk.
        /// </summary>
        private void Slides_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("SlideCollection");
            ShowSlide(0);
        }

        private void ShowSlide(int index)
        {
            // The timer is stopped first so each shown slide gets a full interval of its own. It
            // also stays stopped when nothing can be shown.
            StopSlideAdvanceTimer();
            IList slides = SlideCollection;
            if (slides == null || slides.Count == 0 || !IsLoaded)
            {
                _displayedIndex = -1;
                _slideImage.Source = null;
                DisplayedItem = null;
                return;
            }
            _displayedIndex = index % slides.Count;
            object slide = slides[_displayedIndex];
            ISlideShowItem item = slide as ISlideShowItem;
            // A slide that is not an ISlideShowItem still becomes DisplayedItem, but it shows no
            // image.
            _slideImage.Source = item == null ? null : LoadGraphic(item.GraphicKey);
            DisplayedItem = slide;
            if (slides.Count > 1)
            {
                // The timer only runs with two or more slides. A slide with a DisplayDuration of
                // 3000 stays for 3000 ms. A duration of zero, a negative duration or a
                // non-ISlideShowItem slide stays for 7000 ms.
                _slideAdvanceTimer.Interval = TimeSpan.FromMilliseconds(item != null && item.DisplayDuration > 0 ? item.DisplayDuration : 7000);
                _slideAdvanceTimer.Start();
                RaisePropertyChanged("SlideAdvanceTimerRunning");
            }
        }

        private void StopSlideAdvanceTimer()
        {
            // Reports a change only when the timer was actually running.
            if (_slideAdvanceTimer.IsEnabled)
            {
                _slideAdvanceTimer.Stop();
                RaisePropertyChanged("SlideAdvanceTimerRunning");
            }
        }

        /// <summary>
        /// Returns null for an empty key or an empty path. Any exception from the path lookup or
        /// from creating the image is logged as a warning and also gives null. A bad graphic
        /// therefore shows a blank slide while the show keeps going.
        /// </summary>
        private ImageSource LoadGraphic(string graphicKey)
        {
            try
            {
                string path = string.IsNullOrEmpty(graphicKey) ? null : MediaSupport.Instance.GetBitmapPath(graphicKey);
                return string.IsNullOrEmpty(path) ? null : new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Slide graphic {0} not shown: {1}", graphicKey, ex.Message);
                return null;
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
