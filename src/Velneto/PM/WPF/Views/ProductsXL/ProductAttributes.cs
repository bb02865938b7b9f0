namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// The product that stands for one paper (or canvas) category of the paper selection screens
    /// (State["CategoryProductMap"]: category -> attributes): its product id and its service level,
    /// as a number for the price look-up and as the tag the product tile shows.
    /// </summary>
    public class ProductAttributes
    {
        public string ProductID { get; set; }

        public int ServiceLevelValue { get; set; }

        public string ServiceLevelTag { get; set; }
    }
}
