/*
 * Re-raises Print_Click as a bubbling PrintTapped routed event, so containing elements can handle
 * a print request from any thumbnail.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;


namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for CalendarPageThumbnail.xaml
    /// </summary>
    public partial class CalendarPageThumbnail : UserControl
    {
        /// <summary>
        /// Bubble routing sends the event up from the thumbnail through its ancestors until a
        /// handler marks it handled.
        /// </summary>
        public static readonly RoutedEvent PrintTappedEvent = 
            EventManager.RegisterRoutedEvent("PrintTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CalendarPageThumbnail));

        /// <summary>
        /// Wrapper that lets code or XAML attach handlers with normal event syntax while storing
        /// them as routed handlers.
        /// </summary>
        public event RoutedEventHandler PrintTapped
        {
            add { this.AddHandler(PrintTappedEvent, value); }
            remove { this.RemoveHandler(PrintTappedEvent, value); }
        }

        public CalendarPageThumbnail()
        {
            InitializeComponent();
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // RaiseEvent sets the source to this thumbnail, so a shared parent handler can tell
            // which page was tapped.
            RoutedEventArgs routedEvent = new RoutedEventArgs(CalendarPageThumbnail.PrintTappedEvent);
            RaiseEvent(routedEvent);
        }
    }
}
