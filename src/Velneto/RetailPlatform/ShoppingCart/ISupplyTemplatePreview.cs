using System.Drawing;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
    public interface ISupplyTemplatePreview
    {
        /// <summary>
        /// Path of the directory that includes the preview glyph graphics files.
        /// </summary>
        string PreviewGlyphPathRoot { get; }

        /// <summary>
        /// Path of the glyph file as indicated by the PreviewGlyphPathRoot property
        /// plus the subdirectory specific to the product type.  Typically will be
        /// SuppliesIconsGrid/ with $PRODUCT added.
        /// </summary>
        string PreviewGlyphPath { get; }

        /// <summary>
        /// Reference to the Product.
        /// </summary>
        IProductInfo Product { get; set; }

        bool IsPreviewAlwaysRenderedOnDemand { get; }

        /// <summary>
        /// Retrieve the specified glyph for preview
        /// </summary>
        /// <param name="previewSize">Size of the preview requested</param>
        /// <returns>Requested preview.</returns>
        Image GetPreviewGlyph(uint previewSize);

        string Language { get; set; }
    }
}
