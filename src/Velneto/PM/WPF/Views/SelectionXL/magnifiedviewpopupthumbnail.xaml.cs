/*
 * A small thumbnail control whose button click is raised as a bubbling ImageTapped event.
 * MagnifiedViewPopup expects this control to be the event's OriginalSource, and it reads the
 * control's DataContext to choose the image to magnify.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public partial class MagnifiedViewPopupThumbnail : UserControl
    {
        public MagnifiedViewPopupThumbnail()
        {
            InitializeComponent();
        }

        public static readonly RoutedEvent ImageTappedEvent =
           EventManager.RegisterRoutedEvent(
               "ImageTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MagnifiedViewPopupThumbnail));

        public event RoutedEventHandler ImageTapped
        {
            add { AddHandler(ImageTappedEvent, value); }
            remove { RemoveHandler(ImageTappedEvent, value); }
        }
        protected void RaiseImageTappedEvent()
        {
            // No source is passed here, so RaiseEvent supplies this control as the source that
            // handlers receive.
            RoutedEventArgs args = new RoutedEventArgs(ImageTappedEvent);
            RaiseEvent(args);
        }

        private void ThumbButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseImageTappedEvent();
        }
    }
}
