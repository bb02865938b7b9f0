using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// An image with its chain of edits (implemented by BaseImageEditor: ImageEdits, ProductEdits, LayeredComposite):
    /// the edits by name, the region of the image used, and its size as a product input.
    /// </summary>
    public interface IBaseImageEditor : ISummarize
    {
        /// <summary>Whether the edit named <paramref name="editName"/> is in the current edit chain.</summary>
        bool EditIsInChain(string editName);

        /// <summary>The edit helper of the edit named <paramref name="editName"/>, or null.</summary>
        object GetEdit(string editName);

        /// <summary>Takes the edit named <paramref name="editName"/> out of the edits.</summary>
        void DeleteEdit(string editName);

        /// <summary>The width of the image as it goes into the product, edits applied.</summary>
        double ProductInputWidth { get; }

        /// <summary>The height of the image as it goes into the product, edits applied.</summary>
        double ProductInputHeight { get; }

        /// <summary>The region of the image that is used (normalized).</summary>
        Roi RegionOfInterest { get; set; }
    }
}
