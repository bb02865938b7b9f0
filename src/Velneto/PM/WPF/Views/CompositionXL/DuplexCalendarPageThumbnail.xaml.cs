/*
 * Thumbnail control that turns a print click into a bubbling PrintTapped routed event, so one
 * ancestor can handle printing for every thumbnail it contains.
 */
#region namespaces

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

#endregion namespaces

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for DuplexCalendarPageThumbnail.xaml
    /// </summary>
    public partial class DuplexCalendarPageThumbnail : UserControl
    {
        /// <summary>
        /// Defines the PrintTapped event for this component.
        /// </summary>
        public static readonly RoutedEvent PrintTappedEvent = EventManager.RegisterRoutedEvent("PrintTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DuplexCalendarPageThumbnail));

        #region Constructors

        public DuplexCalendarPageThumbnail()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when a print button is tapped.
        /// </summary>
        public event RoutedEventHandler PrintTapped
        {
            // Handlers are stored in WPF's routed-event system, so subscribing with += and
            // handling PrintTappedEvent on an ancestor reach the same event.
            add
            {
                AddHandler(PrintTappedEvent, value);
            }
            remove
            {
                RemoveHandler(PrintTappedEvent, value);
            }
        }

        #endregion

        #region Dependency events handlers

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // No source is given, so RaiseEvent reports this control as the source while the event
            // bubbles up.
            RoutedEventArgs args = new RoutedEventArgs(PrintTappedEvent);
            RaiseEvent(args);
        }

        #endregion
    }
}
