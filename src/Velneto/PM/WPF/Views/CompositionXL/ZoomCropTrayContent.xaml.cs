/*
 * Holds the expandable item stack panel once it loads so the tray's close button can collapse all
 * of its items.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.PM.GUIComponents;
using System.Windows.Media.Animation;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// View to be displayed in UITray control
    /// </summary>
    public partial class ZoomCropTrayContent : UserControl
    {

        #region Declarations
        /// <summary>
        /// Stays null until the Loaded handler runs, or if that handler's sender is another type.
        /// </summary>
        private ExpandableItemStackPanel _zoomCropItemsStackPanel = null;

        #endregion

        #region ZoomCropTrayContent ctor
        public ZoomCropTrayContent()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers
        private void CloseZoomCropTrayButton_Click(object sender, RoutedEventArgs e)
        {
            // Without this guard, a click before the panel loads would dereference null.
            if (_zoomCropItemsStackPanel != null)
            {
                _zoomCropItemsStackPanel.CollapseAllExpandableItems();
            }
        }

        #endregion

        #region Private void ZoomCropTrayItemStackPanel_Loaded
        private void ZoomCropTrayItemStackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // The as cast gives null instead of throwing when the sender is another type.
            _zoomCropItemsStackPanel = sender as ExpandableItemStackPanel;
        }

        #endregion
    }
}
