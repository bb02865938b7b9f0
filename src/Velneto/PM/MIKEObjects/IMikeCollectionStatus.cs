/*
 * InputSourceCollectionBase sets this true on construction and after adds, inserts, removals and
 * purges.
 */
namespace Velneto.PM.MIKEObjects
{
    internal interface IMikeCollectionStatus
    {
        bool CollectionChanged { get; set; }
    }
}
