using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// The data of the XL paper selection screens (FormPaperSelectionXLController): the paper tiles of the task's
    /// categories or category-product map, their texts, and the choice written back into the task state.
    /// </summary>
    public interface IPaperSelectionDataProvider
    {
        List<ProductModel> ProductModelList { get; }

        bool ShowBusy { get; }

        string Title { get; }

        string ProductText { get; }

        State ControllerState { get; set; }

        void LoadProductData(string[] sCategories, string mediaTypes, ICommand selectCommand, string[] productIds = null);

        void LoadProductData(Dictionary<string, ProductAttributes> categoryProductMap, ICommand selectCommand);

        void UnloadProductData();

        void UpdateProductSelected(ProductModel selectedProductModel);

        ProductModel GetSelectedProduct();

        string[] GetDestinations(string mediaTypes);

        ProductSelectionList GetProducts(string[] sCategories, string mediaTypes, string[] des, string[] productIds);
    }
}
