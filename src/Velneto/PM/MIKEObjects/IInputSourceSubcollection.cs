/*
 * InputSourceSubCollection implements this by reading CollectionName from its parent collection.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceSubcollection
    {
        string ParentCollectionName { get; }
    }
}
