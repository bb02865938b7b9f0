/*
 * A WPF control that turns a selection click into its own bubbling OrientationTapped routed event,
 * passing the clicked element as the event's source. The event is registered on this class, so
 * listeners must use this class's OrientationTappedEvent field and not the popup's event of the
 * same name.
 */
using System.Windows;
using System.Windows.Controls;
using NGLU = Velneto.RetailPlatform.NGLU;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for CollageOrientationPopupControl.xaml
    /// </summary>
    public partial class CollageOrientationPopupControl
    {
        // Register a routed event 
        public static readonly RoutedEvent OrientationTappedEvent = EventManager.RegisterRoutedEvent("OrientationTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CollageOrientationPopupControl));  

        public CollageOrientationPopupControl()
        {
            InitializeComponent();
        }

        // Provide CLR accessors for the event 
        public event RoutedEventHandler OrientationTapped
        {
            add { AddHandler(OrientationTappedEvent, value); }
            remove { RemoveHandler(OrientationTappedEvent, value); }
        }

        // This method raises the Tap event 
        protected void RaiseOrientationTappedEvent(object orientationButton)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(OrientationTappedEvent, orientationButton);            
            RaiseEvent(newEventArgs);
        }

        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            // Here sender is the element this handler is attached to, and it becomes the raised
            // event's Source.
            RaiseOrientationTappedEvent(sender);
        }   
    }
}
