namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// The product list of the XL product selection screen for multi-panel products (ProductSelectionXLContainer, product
    /// type "MultiPanel"): the panel products as tiles, chosen like the local products' tiles.
    /// </summary>
    public class MultiPanelProductSelectorControl : LocalProductSelectorControl
    {
    }
}
