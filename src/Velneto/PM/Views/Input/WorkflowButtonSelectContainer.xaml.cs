using System;
using System.Windows;
using System.Windows.Media;

using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.CommonXL;

namespace Velneto.PM.Views.Input
{
    /// <summary>
    /// The input select screen's tiles (118 FormInputSelectXL): one workflow button (WorkflowButtonViewModel) a tile,
    /// from its controller's ButtonCollection (the DataContext).
    /// </summary>
    public partial class WorkflowButtonSelectContainer : BasicFormComponents
    {
        public WorkflowButtonSelectContainer()
        {
            CreateTileUI = DoCreateTileUI;

            InitializeComponent();
        }

        // The TiledSelectionMenu calls this once for each tile to create the UI handling the tile.
        public Func<object, int, Action<object>, FrameworkElement> CreateTileUI { get; set; }

        public FrameworkElement DoCreateTileUI(object tileContext, int tileIndex, Action<object> selectedCallback)
        {
            var button = new ContentButton()
            {
                DataContext = tileContext,
                Content = new WorkflowButtonTileContent(),
                Command = new DelegateCommand(selectedCallback, o => true),
                CommandParameter = tileContext,
                RenderTransform = new ScaleTransform(),
                RenderTransformOrigin = new Point(0.5, 0.5)
            };

            var viewModel = tileContext as WorkflowButtonViewModel;
            if (viewModel != null)
            {
                button.AutomationName = viewModel.AutomationName;
            }
            return button;
        }
    }
}
