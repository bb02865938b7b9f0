/*
 * Code-behind for a product selector that shows each product as a button whose DataContext is a
 * ProductModel. Left and right clicks store that model in SelectedProduct and log its name, and a
 * right click also runs the button's bound command. Press and release handlers switch buttons
 * between Select and Deselect visual states. The two margin properties default to 70 left, 16 top
 * and right for the first column, and the mirror of that for the last.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
namespace Velneto.PM.WPF.Views.ProductsXL
{
	/// <summary>
	/// Interaction logic for MiniPrintsProductSelectorControl.xaml
	/// </summary>
	public partial class MiniPrintsProductSelectorControl : Velneto.PM.GUIComponents.ProductSelectorControl
	{
		/// <summary>
		/// Logger named after this control, used only to record button presses.
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper _log;

		/// <summary>
		/// ctor
		/// </summary>
		public MiniPrintsProductSelectorControl()
		{
			this._log = new Velneto.RetailPlatform.Logging.LoggingHelper("MiniPrintsProductSelectorControl");
			this.InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the first column item margin.
		/// </summary>
		/// <value>
		/// The first column item margin.
		/// </value>
		public System.Windows.Thickness FirstColumnItemMargin
		{
			get
			{
				return ((System.Windows.Thickness)(this.GetValue(MiniPrintsProductSelectorControl.FirstColumnItemMarginProperty)));
			}
			set
			{
				this.SetValue(MiniPrintsProductSelectorControl.FirstColumnItemMarginProperty, ((System.Windows.Thickness)(value)));
			}
		}

		/// <summary>
		/// Gets or sets the last column item margin.
		/// </summary>
		/// <value>
		/// The last column item margin.
		/// </value>
		public System.Windows.Thickness LastColumnItemMargin
		{
			get
			{
				return ((System.Windows.Thickness)(this.GetValue(MiniPrintsProductSelectorControl.LastColumnItemMarginProperty)));
			}
			set
			{
				this.SetValue(MiniPrintsProductSelectorControl.LastColumnItemMarginProperty, ((System.Windows.Thickness)(value)));
			}
		}

		/// <summary>
		/// Left-click handler that records which product was pressed. Any command bound to the
		/// button runs through WPF's normal Click handling, so it is not executed here.
		/// </summary>
		private void MPButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            Button button = (sender as Button);
            if(button != null)
            {
                // If the DataContext is not a ProductModel, SelectedProduct becomes null and
                // nothing is logged.
                this.SelectedProduct = (button.DataContext as ProductModel);
                if((this.SelectedProduct != null) && (this.SelectedProduct.NameText != null))
                {
                    this._log.LogInfo("Button Pressed: {0} Button: {1}.", this.Name, this.SelectedProduct.NameText);
                }
            }
		}

		/// <summary>
		/// Right clicks do not raise Click, so this handler selects the product and invokes the
		/// bound command itself to behave like a left click.
		/// </summary>
		private void MPButton_RightMouseButtonDown(object sender, System.Windows.RoutedEventArgs e)
		{
            Button button = (sender as Button);
            if(button != null)
            {
                this.SelectedProduct = button.DataContext as ProductModel;
                // SelectedProduct is assigned first so the command sees the same product as the
                // selection; CanExecute keeps a disabled command from running.
                if((button.Command != null) && button.Command.CanExecute(this.SelectedProduct))
                {
                    button.Command.Execute(this.SelectedProduct);
                }
                if((this.SelectedProduct != null) && (this.SelectedProduct.NameText != null))
                {
                    this._log.LogInfo("Button Right Pressed: {0} Button: {1}.", this.Name, this.SelectedProduct.NameText);
                }
            }
		}

		/// <summary>
		/// These stylus and mouse handlers pair up: a press moves the button to Select, and a
		/// release or stylus leave returns it to Deselect, with transitions animated.
		/// </summary>
		protected void _previewStylusButtonDown(object sender, StylusButtonEventArgs e)
		{
			VisualStateManager.GoToState((sender as Button), "Select", true);
		}

		protected void _previewStylusButtonUp(object sender, StylusButtonEventArgs e)
		{
			VisualStateManager.GoToState((sender as Button), "Deselect", true);
		}
		/// <summary>
		/// Clears the pressed look when the stylus moves off a button without being lifted over it.
		/// </summary>
		protected void _stylusLeave(object sender, StylusEventArgs e)
		{
			VisualStateManager.GoToState((sender as Button), "Deselect", true);
		}
		protected void _mouseDown(object sender, MouseButtonEventArgs e)
		{
			VisualStateManager.GoToState((sender as Button), "Select", true);
		}
		protected void _mouseUp(object sender, MouseButtonEventArgs e)
		{
			VisualStateManager.GoToState((sender as Button), "Deselect", true);
		}

		/// <summary> 
		/// Identifies the Velneto.PM.WPF.Views.ProductsXL.MiniPrintsProductSelectorControl.FirstColumnItemMargin dependency property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty FirstColumnItemMarginProperty = System.Windows.DependencyProperty.Register("FirstColumnItemMargin", typeof(System.Windows.Thickness), typeof(MiniPrintsProductSelectorControl), new System.Windows.UIPropertyMetadata(new System.Windows.Thickness(70.0, 16.0, 16.0, 0.0)));

		/// <summary> 
		/// Identifies the Velneto.PM.WPF.Views.ProductsXL.MiniPrintsProductSelectorControl.LastColumnItemMargin dependency property.
		/// </summary>
		public static readonly System.Windows.DependencyProperty LastColumnItemMarginProperty = System.Windows.DependencyProperty.Register("LastColumnItemMargin", typeof(System.Windows.Thickness), typeof(MiniPrintsProductSelectorControl), new System.Windows.UIPropertyMetadata(new System.Windows.Thickness(0.0, 16.0, 70.0, 0.0)));
	}
}
