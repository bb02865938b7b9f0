/*
 * Defines six shapes, numbered by declaration order from Square at 0 to Triangle at 5.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public enum PictureShape
    {
        Square,
        Circle,
        RoundedCorners,
        Heart,
        Star,
        Triangle,
    }
}
