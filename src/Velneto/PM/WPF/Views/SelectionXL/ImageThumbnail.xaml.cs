/*
 * A user control that reports user input on a thumbnail as two bubbling routed events. Clicking
 * the image, or pressing any mouse button on the layout root, raises ImageTapped. Clicking the
 * magnify button raises MagnifyImage. Any ancestor can handle these events without a reference to
 * the thumbnail.
 */
using Velneto.PM.GUIComponents;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Velneto.PM.WPF.Views.SelectionXL
{

    public partial class ImageThumbnail : UserControl
    {
        public ImageThumbnail()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The Bubble strategy lets a container that holds many thumbnails attach one handler for
        /// all of them.
        /// </summary>
        public static readonly RoutedEvent ImageTappedEvent =
           EventManager.RegisterRoutedEvent(
               "ImageTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ImageThumbnail));

        public event RoutedEventHandler ImageTapped
        {
            add { AddHandler(ImageTappedEvent, value); }
            remove { RemoveHandler(ImageTappedEvent, value); }
        }

        protected void RaiseImageTappedEvent()
        {
            // No source is passed here, so RaiseEvent supplies this thumbnail as the source of the
            // event.
            RoutedEventArgs args = new RoutedEventArgs(ImageTappedEvent);
            RaiseEvent(args);
        }


        public static readonly RoutedEvent MagnifyImageEvent =
           EventManager.RegisterRoutedEvent(
               "MagnifyImage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ImageThumbnail));

        public event RoutedEventHandler MagnifyImage
        {
            add { this.AddHandler(MagnifyImageEvent, value); }
            remove { this.RemoveHandler(MagnifyImageEvent, value); }
        }

        protected void RaiseMagnifyImageEvent()
        {
            RoutedEventArgs args = new RoutedEventArgs(MagnifyImageEvent);
            RaiseEvent(args);
        }

        private void MagnifyButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseMagnifyImageEvent();
        }

        private void Image_Click(object sender, RoutedEventArgs e)
        {
            RaiseImageTappedEvent();
        }

        /// <summary>
        /// MouseDown fires for every mouse button, so a right or middle press on the root also
        /// counts as a tap.
        /// </summary>
        private void LayoutRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RaiseImageTappedEvent();
        }
    }
}
