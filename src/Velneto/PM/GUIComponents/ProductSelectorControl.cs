using System.Windows;
using System.Windows.Controls;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The base of the product selection screens' product lists (local products, mini prints): the products are its
    /// items, one button each, and the product whose button was pressed is the SelectedProduct.
    /// </summary>
    public class ProductSelectorControl : ItemsControl
    {
        public static readonly DependencyProperty SelectedProductProperty =
            DependencyProperty.Register("SelectedProduct", typeof(ProductModel), typeof(ProductSelectorControl),
                new UIPropertyMetadata(null));

        /// <summary>The product whose button was pressed last.</summary>
        public ProductModel SelectedProduct
        {
            get { return (ProductModel)GetValue(SelectedProductProperty); }
            set { SetValue(SelectedProductProperty, value); }
        }
    }
}
