using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The product options of a selection, grouped by their product category
    /// </summary>
    public interface ICategoryProductMap
    {
        int NumberOfCategories { get; }

        List<string> GetCategories();

        int NumberOfProducts { get; }

        List<IProductOptions> GetProducts();

        List<string> GetProductIDs();

        List<IProductOptions> GetProductsByCategory(string category);
    }
}
