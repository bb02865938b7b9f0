/*
 * Internal contract for named sub-collections. AddSubCollection returns a string that the other
 * members take as the sub-collection name, and RemoveSubCollection hands the sources back.
 */
using System.Collections.Generic;

namespace Velneto.PM.MIKEObjects
{
    internal interface IInputSourceSubCollectionsSupport
    {
        string AddSubCollection(List<IInputSource> sourcesInSubCollection);

        List<IInputSource> RemoveSubCollection(string subCollectionName);

        IInputSourceCollection GetSubCollection(string subCollectionName);

        List<string> EnumerateSubCollections();
    }
}
