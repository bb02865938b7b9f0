/*
 * User control for a design thumbnail. Design_Click turns a click into a DesignTapped routed event
 * that bubbles up to ancestors, so a parent view can react without a direct reference to the
 * control.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for DesignBackgroundThumbnail.xaml
    /// </summary>
    public partial class DesignBackgroundThumbnail : UserControl
    {
        /// <summary>
        /// Bubble routing lets any ancestor element handle DesignTapped.
        /// </summary>
        public static readonly RoutedEvent DesignTappedEvent = EventManager.RegisterRoutedEvent("DesignTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DesignBackgroundThumbnail));

        public event RoutedEventHandler DesignTapped
        {
            add { this.AddHandler(DesignTappedEvent, value); }
            remove { this.RemoveHandler(DesignTappedEvent, value); }
        }

        protected void RaiseDesignTappedEvent()
        {
            // No source is passed, so RaiseEvent sets the event's Source to this control.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DesignTappedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DesignBackgroundThumbnail()
        {
            InitializeComponent();
        }

        private void Design_Click(object sender, RoutedEventArgs e)
        {
            RaiseDesignTappedEvent();
        }

    }
}
