using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// The data of the XL product selection screens (FormProductSelectionXLController): the product tiles of the
    /// task's categories and media types, their titles, and the choice written back into the task state.
    /// </summary>
    public interface IProductSelectionDataProvider
    {
        List<ProductModel> ProductModelList { get; set; }

        bool ShowBusy { get; }

        string Title { get; }

        string SubTitle { get; }

        State ControllerState { get; set; }

        void LoadProductData(string[] sCategories, string mediaTypes, MIKE mikeObject, string applicationName, ICommand selectCommand);

        void UnloadProductData();

        void UpdateProductSelected(ProductModel selectedProductModel);

        ProductModel GetSelectedProduct();
    }

    /// <summary>The kinds of product the XL product selection screen chooses from (its view's ProductType attribute).</summary>
    public enum ProductSelectionType
    {
        Default,
        HeightChart,
        SinglePanel,
        CustomPanel,
        CollagePanel,
        MultiplePhotoPanels
    }
}
