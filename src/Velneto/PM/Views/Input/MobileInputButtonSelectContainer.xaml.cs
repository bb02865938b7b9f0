using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.CommonXL;

namespace Velneto.PM.Views.Input
{
    public partial class MobileInputButtonSelectContainer : BasicFormComponents
    {
        public MobileInputButtonSelectContainer()
        {
            // Added by supporting code to create our tiles
            CreateTileUI = DoCreateTileUI;

            InitializeComponent();
        }

        // The TiledSelectionMenu calls this once for each tile to create the UI handling the tile.
        public Func<object, int, Action<object>, FrameworkElement> CreateTileUI { get; set; }

        // Builds a user interface for a tile based on a view model.
        // tileContext is the base view model, but in this context it should be one of the mobile types
        public FrameworkElement DoCreateTileUI(object tileContext, int tileIndex, Action<object> selectedCallback)
        {
            var button = new ContentButton()
            {
                DataContext = tileContext,
                Content = new MobileInputButtonTileContent(),
                Command = new DelegateCommand(selectedCallback, o => true),
                CommandParameter = tileContext, // Needed for KeyboardNavContainer to manage the focus.
                RenderTransform = new ScaleTransform(),
                RenderTransformOrigin = new Point(0.5, 0.5) // Set the rotate position to the center instead of the top left corner
            };

            var viewModel = tileContext as MobileInputSelectViewModel;
            if (viewModel != null)
            {
                button.AutomationName = viewModel.AutomationName;
            }
            return button;
        }
    }
}
