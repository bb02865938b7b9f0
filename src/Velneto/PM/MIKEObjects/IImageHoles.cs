/*
 * Exposes one read-only integer for the maximum number of predefined image holes.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IImageHoles
    {
        int MaxNumPredefinedImageHoles { get; }
    }
}
