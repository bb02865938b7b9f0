using System.Drawing;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// A part (face) of a wrapped product, a canvas wrap: whether its picture is wrapped around the sides and the colour
    /// of the sides (the wrap style's colour) the composition and the review show.
    /// </summary>
    public interface IWrappedSpecialtyProductPart
    {
        bool IsWrapped { get; }

        Color WrapColor { get; }
    }
}
