/*
 * Turns a click on the thumbnail into a bubbling VideoTapped routed event, so an ancestor element
 * can react to the tap without a direct reference to this control.
 */
using System.Windows.Controls;
using System.Windows;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public partial class VideoThumbnail
    {
        /// <summary>
        /// Because it bubbles, ancestors can handle it with AddHandler(VideoTappedEvent, ...) as
        /// well as through the VideoTapped event on this control.
        /// </summary>
        public static readonly RoutedEvent VideoTappedEvent =
            EventManager.RegisterRoutedEvent("VideoTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                             typeof(VideoThumbnail));

        public VideoThumbnail()
        {
            InitializeComponent();
        }

        public event RoutedEventHandler VideoTapped
        {
            add { AddHandler(VideoTappedEvent, value); }
            remove { RemoveHandler(VideoTappedEvent, value); }
        }

        protected void RaiseVideoTappedEvent()
        {
            var newEventArgs = new RoutedEventArgs(VideoTappedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// The click sets no state of its own; the raised event carries this control as its source.
        /// </summary>
        private void Video_Click(object sender, RoutedEventArgs e)
        {
            RaiseVideoTappedEvent();
        }
    }
}
