/*
 * Code-behind for a product selector control that turns presses on its product buttons into a
 * selected ProductModel, taken from each button's DataContext and stored in the inherited
 * SelectedProduct. A left click only selects and logs, while a right press also runs the button's
 * own Command with that product. Mouse and stylus handlers switch each button between the Select
 * and Deselect visual states. Two dependency properties and three fixed color keys give the markup
 * layout and color values to bind to.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    public partial class LocalProductSelectorControl : ProductSelectorControl
    {
        /// <summary>
        /// Created in the constructor under the control's name; only the two button-press handlers
        /// write to it.
        /// </summary>
        private LoggingHelper _logger;

        public LocalProductSelectorControl()
        {
            _logger = new LoggingHelper("LocalProductSelectorControl");
            InitializeComponent();
        }

        #region Dependency Properties
        // using a DependencyProperty as the backing store for FirstItemLeftMargin.
        public static readonly DependencyProperty FirstItemLeftMarginProperty =
            DependencyProperty.Register("FirstItemLeftMargin", typeof(Thickness), typeof(LocalProductSelectorControl),
                new UIPropertyMetadata(new Thickness(70,12,10,0)));

        /// <summary>
        /// Margin for the first item; the default of (70,12,10,0) puts a 70-unit gap on the left
        /// and 12 on top.
        /// </summary>
        public Thickness FirstItemLeftMargin
        {
            get { return (Thickness)GetValue(FirstItemLeftMarginProperty); }
            set { SetValue(FirstItemLeftMarginProperty, value); }
        }

        // using a DependencyProperty as the backing store for LastItemRightMargin.
        public static readonly DependencyProperty LastItemRightMarginProperty =
            DependencyProperty.Register("LastItemRightMargin", typeof(Thickness), typeof(LocalProductSelectorControl),
                new UIPropertyMetadata(new Thickness(0, 12, 70, 0)));

        /// <summary>
        /// Mirror of FirstItemLeftMargin: the default of (0,12,70,0) moves the 70-unit gap to the
        /// right side.
        /// </summary>
        public Thickness LastItemRightMargin
        {
            get { return (Thickness)GetValue(LastItemRightMarginProperty); }
            set { SetValue(LastItemRightMarginProperty, value); }
        }
        #endregion

        #region Colors
        /// <summary>
        /// These return resource key names, not colors; each getter yields only its fixed key
        /// string.
        /// </summary>
        public String DarkGreyColorKey
        {
            get
            {
                return "Common.DarkGrey";
            }
        }

        public String WhiteColorKey
        {
            get
            {
                return "Common.White";
            }
        }

        public String LimitedSizesAvailableColorKey
        {
            get
            {
                return "Common.MediumSlate";
            }
        }
        #endregion

        #region Event Handlers
        protected void _productButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button != null)
            {
                // A DataContext that is not a ProductModel sets SelectedProduct to null, which
                // clears any earlier selection instead of keeping it.
                SelectedProduct = button.DataContext as ProductModel;                
                if (SelectedProduct != null && SelectedProduct.NameText != null)
                {
                    _logger.LogInfo("Button Pressed: {0} Button: {1}.", Name, SelectedProduct.NameText);
                }
            }
        }

        protected void _productButton_RightMouseButtonDown(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button != null)
            {
                this.SelectedProduct = button.DataContext as ProductModel;
                
                // The product is passed as the command parameter, and the command runs only if
                // CanExecute accepts it; that product may be null when the DataContext was not a
                // ProductModel.
                if (button.Command != null && button.Command.CanExecute(this.SelectedProduct))
                {
                    button.Command.Execute(this.SelectedProduct);
                }
                if (SelectedProduct != null && SelectedProduct.NameText != null)
                {
                    _logger.LogInfo("Button Right Pressed: {0} Button: {1}.", Name, SelectedProduct.NameText);
                }
            }
        }

        protected void _previewStylusButtonDown(object sender, StylusButtonEventArgs e)
        {
            // Press and release are paired: mouse down and stylus down go to Select, while mouse
            // up, stylus up or the stylus leaving the button go to Deselect, so a stylus dragged
            // off a button does not stay highlighted.
            VisualStateManager.GoToState(sender as Button, "Select", true);
        }

        protected void _previewStylusButtonUp(object sender, StylusButtonEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Deselect", true);
        }

        protected void _stylusLeave(object sender, StylusEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Deselect", true);
        }

        protected void _mouseDown(object sender, MouseButtonEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Select", true);
        }

        protected void _mouseUp(object sender, MouseButtonEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Deselect", true);
        }
        #endregion
    }
}
