using Velneto.PM.MIKEObjects;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A product of the prints and enlargements screens' sizes tray: the product instance of a picture, its sequence id
    /// and the most copies that may be ordered of it
    /// </summary>
    public class ProductViewModel
    {
        public ProductViewModel(string sequenceID, bool showPanoramicThumbnails)
        {
            SequenceID = sequenceID;
            ShowPanoramicThumbnails = showPanoramicThumbnails;
        }

        public string SequenceID { get; private set; }

        public bool ShowPanoramicThumbnails { get; private set; }

        public IProductInstance ProductInstance { get; set; }

        public int MaxQuantity { get; set; }
    }
}
