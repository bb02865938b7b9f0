namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A size the prints and enlargements screens offer a picture in: the product, the destination that prints it,
    /// its service level, and whether it is a poster (an enlargement, which counts towards the wide print limit)
    /// </summary>
    public class MoreSizesProductModel
    {
        /// <summary>The product id, which is also the text key of its name</summary>
        public string ProductTextKey { get; set; }

        public string Destination { get; set; }

        public int ServiceLevel { get; set; }

        public bool IsPoster { get; set; }
    }
}
