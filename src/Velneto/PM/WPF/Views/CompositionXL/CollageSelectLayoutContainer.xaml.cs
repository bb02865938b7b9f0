using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.CompositionXL
{
	/// <summary>
	/// Displays a menu of collage layouts.
	/// </summary>
	public partial class CollageSelectLayoutContainer : GUIComponents.BasicFormComponents
	{
		#region Ctor

		public CollageSelectLayoutContainer()
		{
			CreateTileUI = DoCreateTileUI;
			InitializeComponent();
		}

		#endregion

		#region Protected Methods

		#region Public Properties

		/// <summary>
		/// Callback to produce tile UI:
		/// <br/>1. ctx = tile context
		/// <br/>2. index = tile index in the collection
		/// <br/>3. selectionCallback: User selection callback.
		/// </summary>
		public Func<object, int, Action<object>, FrameworkElement> CreateTileUI { get; set; }

		#endregion

		public FrameworkElement DoCreateTileUI(
			object tileContext, int tileIndex, Action<object> selectedCallback
			)
		{
			ContentButton btn = new ContentButton
			{
				DataContext = tileContext,
				Content = new GUIComponents.WorkflowButtonTileContent(),
				Command = new DelegateCommand(selectedCallback, (o) => { return true; }),
				CommandParameter = tileContext
			};
			if (tileContext is TileButtonViewModel)
				btn.AutomationName = ((TileButtonViewModel)tileContext).AutomationName;
			btn.RenderTransform = new System.Windows.Media.ScaleTransform();
			btn.RenderTransformOrigin = new Point(0.5f, 0.5f);
			return btn;


		}

		#endregion
	}
}
