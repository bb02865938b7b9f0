/*
 * InputSourceCollectionBase implements this by returning the per-device counter it read from its
 * static dictionary at construction.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceCollectionInputMediaData
    {
        int InputMediaInstance { get; }
    }
}
