/*
 * Background grid control that raises a bubbling GridBackgroundTapped event for a tapped
 * background button. It then scrolls that button's item into view in its items control.
 */
#region namespaces

using System.Windows;
using System.Windows.Controls;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;

#endregion namespaces

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for GridBackgroundControl.xaml
    /// </summary>
    public partial class GridBackgroundControl : UserControl
    {
        public static readonly RoutedEvent GridBackgroundTappedEvent = EventManager.RegisterRoutedEvent("GridBackgroundTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GridBackgroundControl));

        #region Constructors

        public GridBackgroundControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Events

        public event RoutedEventHandler GridBackgroundTapped
        {
            add
            {
                AddHandler(GridBackgroundTappedEvent, value);
            }
            remove
            {
                RemoveHandler(GridBackgroundTappedEvent, value);
            }
        }

        /// <summary>
        /// The button is passed as the event source, so handlers can tell from e.Source which
        /// background was tapped.
        /// </summary>
        protected void RaiseGridBackgroundTappedEvent(object gridBackgroundButton)
        {
            RoutedEventArgs args = new RoutedEventArgs(GridBackgroundTappedEvent, gridBackgroundButton);
            RaiseEvent(args);
        }

        #endregion

        #region Dependency events handlers

        /// <summary>
        /// Ancestors are notified before the scroll. The sender must be a FrameworkElement or the
        /// cast throws, and its DataContext is the item passed to ScrollHelper.
        /// </summary>
        private void GridBackground_Click(object sender, RoutedEventArgs e)
        {
            RaiseGridBackgroundTappedEvent(sender);
            object dataContext = ((FrameworkElement)sender).DataContext;
            ScrollHelper.ScrollSelectionIntoView(_gridBackgroundItemsControl, dataContext);
        }
        #endregion
    }
}
