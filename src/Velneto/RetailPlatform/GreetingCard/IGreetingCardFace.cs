/*
 * Defines the contract for one face of a greeting card: it belongs to a card, takes compound
 * inputs into regions or predefined holes, produces sized preview images with sample text, carries
 * a language and background choices, and can rebuild its glyph; IHole exposes a hole's descriptor.
 */
namespace Velneto.RetailPlatform.GreetingCard
{
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Velneto.RetailPlatform.CommonDefs;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.RetailPlatform.ShoppingCart.Conversion;
    using Velneto.RetailPlatform.SpecialtyProduct.Common;

    /// <summary>
    /// A face combines the part, rendering, editing, persistence and conversion contracts, so it
    /// can go wherever any of them is expected.
    /// </summary>
    public interface IGreetingCardFace : ISpecialtyProductPart, IRenderable, IEditImage, IPersistentObject2, IPersistentObject, IPersistentObject3, IConvertProduct, IConvertObject, IConvertToCustomerProject, IPrepareForConversion, IHaveSafeRegions
    {
        IGreetingCard MyCard { get; }

        bool AddInput(IProductCompoundInput input);
        /// <summary>
        /// Both overloads return a bool, so callers should check it rather than assume the input
        /// was added.
        /// </summary>
        bool AddInput(IProductCompoundInput input, int regionIndex);
        int MaxNumPredefinedHoles(LayoutInputType inputType);

        /// <summary>
        /// Used with MaxNumPredefinedHoles to find which holes of the given input type are still
        /// free.
        /// </summary>
        int[] GetEmptyPredefinedHoles(LayoutInputType inputType);
        Image GetPreviewImageWithSampleText(uint maxWidth, uint maxHeight, bool prepSources = false, string postProductEditExclusions = null);
        /// <summary>
        /// Like the sample-text preview, but inputHoleIndex picks the one hole to include.
        /// </summary>
        Image GetPreviewImageWithHoleAndSampleText(uint maxWidth, uint maxHeight, int inputHoleIndex, bool prepSources = false);

        string Language { get; }

        /// <summary>The theme background chosen for this face in place of its design's (null: the design's).</summary>
        Velneto.RetailPlatform.ContentServiceClient.IBackground BackgroundOverride { get; set; }

        /// <summary>The tint the customer chose for the face's background (null: none).</summary>
        Color? BackgroundUserTint { get; set; }
        void RecreateGlyph(string designId, string submitterId);
        /// <summary>
        /// The overload without a languages array leaves the language choice to the implementation.
        /// </summary>
        void RecreateGlyph(string designId, string[] languages, string submitterId);
    }

    public interface IHole
    {
        IHoleDescriptor HoleDescriptor { get; }
    }
}
