using System.Collections;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.AppObjects
{
    /// <summary>The image sources of a session ("image-source-collection"), in the order of their image index.</summary>
    public class ImgSrcCollection : CollectionBase
    {
        public IImageSource this[int index]
        {
            get { return index >= 0 && index < List.Count ? (IImageSource)List[index] : null; }
            set { List[index] = value; }
        }

        public int Add(IImageSource value)
        {
            return List.Add(value);
        }
    }

    /// <summary>The product edits of a session ("product-edits-collection"); a product instance keeps its index.</summary>
    public class ProductEditsCollection : CollectionBase
    {
        public ProductEdits this[int index]
        {
            get { return index >= 0 && index < List.Count ? (ProductEdits)List[index] : null; }
            set { List[index] = value; }
        }

        public int Add(ProductEdits value)
        {
            return List.Add(value);
        }
    }
}
