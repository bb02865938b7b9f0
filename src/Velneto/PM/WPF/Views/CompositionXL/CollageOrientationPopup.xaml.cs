/*
 * A WPF popup that exposes a bindable collection of orientation items and raises two bubbling
 * routed events. OrientationTapped carries the clicked element as its source, and CloseDialog
 * carries no payload. Each click handler forwards to a raise helper, and that helper raises the
 * event from this control so ancestors can listen for it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for CollageOrientationPopup.xaml
    /// </summary>
    public partial class CollageOrientationPopup
    {
        #region Dependency properties
        public ObservableCollection<Object> OrientationsCollection
        {
            // Until a value is set or bound, the metadata default of null comes back here, so
            // callers must handle a null collection.
            get { return (ObservableCollection<Object>)GetValue(OrientationsCollectionProperty); }
            set { SetValue(OrientationsCollectionProperty, value); }
        }

        /// <summary>
        /// WPF checks values against the registered type, so SetValue throws for anything not
        /// assignable to ObservableCollection&lt;Object&gt;.
        /// </summary>
        public static readonly DependencyProperty OrientationsCollectionProperty = DependencyProperty.Register("OrientationsCollection", typeof(ObservableCollection<Object>), typeof(CollageOrientationPopup), new PropertyMetadata(null));
        #endregion

        #region Events

        public event RoutedEventHandler CloseDialog
        {
            // Going through AddHandler lets handlers attached here and handlers on ancestors
            // receive the same routed event.
            add { AddHandler(CloseDialogEvent, value); }
            remove { RemoveHandler(CloseDialogEvent, value); }
        }

        protected void RaiseCloseDialogEvent()
        {
            // No source is given, so RaiseEvent makes this popup the event's Source.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(CollageOrientationPopup.CloseDialogEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// With Bubble routing, the event climbs from this popup through its ancestors until some
        /// handler marks it Handled.
        /// </summary>
        public static readonly RoutedEvent CloseDialogEvent = EventManager.RegisterRoutedEvent("CloseDialog", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CollageOrientationPopup));  

        // Provide CLR accessors for the event 
        public event RoutedEventHandler OrientationTapped
        {
            add { AddHandler(OrientationTappedEvent, value); }
            remove { RemoveHandler(OrientationTappedEvent, value); }
        }

        // This method raises the Tap event 
        protected void RaiseOrientationTappedEvent(object orientationButton)
        {
            // The element passed in starts out as Source, which is how handlers tell which
            // orientation was tapped.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(OrientationTappedEvent, orientationButton);
            RaiseEvent(newEventArgs);
        }

        // Register a routed event 
        public static readonly RoutedEvent OrientationTappedEvent = EventManager.RegisterRoutedEvent("OrientationTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CollageOrientationPopup)); 
        #endregion

        public CollageOrientationPopup()
        {
            InitializeComponent();
        }

        private void OrientationButton_Click(object sender, RoutedEventArgs e)
        {
            // This uses OriginalSource rather than sender because, if the handler is attached to a
            // container, sender is that container while OriginalSource is the element that raised
            // Click.
            RaiseOrientationTappedEvent(e.OriginalSource);
        }

        private void OrientationCloseButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseCloseDialogEvent();
        }
    }
}
