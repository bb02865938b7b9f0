using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A product of the prints and enlargements screens' sizes tray: the product instance of a picture, its sequence id
    /// and the most copies that may be ordered of it; a tile of the folder contents too (its product rendered)
    /// </summary>
    public class ProductViewModel : ImageDataViewModel
    {
        public ProductViewModel(string sequenceID, bool showPanoramicThumbnails)
            : base(sequenceID, "product")
        {
            ShowPanoramicThumbnails = showPanoramicThumbnails;
        }

        public bool ShowPanoramicThumbnails { get; private set; }

        public IProductInstance ProductInstance { get; set; }

        public int MaxQuantity { get; set; }

        /// <summary>The copies of the product in the order (the product instance's quantity)</summary>
        public int Quantity
        {
            get { return ProductInstance == null ? 0 : ProductInstance.Quantity; }
            set
            {
                if (ProductInstance != null)
                {
                    ProductInstance.Quantity = value;
                    RaisePropertyChanged("Quantity");
                }
            }
        }

        /// <summary>The picture is printed whole (the crop edit's PrintFullImage), not cropped to the print</summary>
        public bool IsPrintFullImage
        {
            get
            {
                IEditImage editImage = (ProductInstance == null || ProductInstance.NumberOfItemsInProduct == 0)
                    ? null : ProductInstance[0].ItemDataSupplier as IEditImage;
                IEditFormHelper crop = editImage == null ? null : editImage.GetEdit(EditNames.CropName) as IEditFormHelper;
                return crop != null && crop.ReadNamedBoolParameter(ParameterNames.PrintFullImage);
            }
        }

        /// <summary>The tile shows the product rendered</summary>
        public override IRenderable Renderable
        {
            get { return ProductInstance == null ? null : ProductInstance.RenderProduct(); }
        }
    }
}
