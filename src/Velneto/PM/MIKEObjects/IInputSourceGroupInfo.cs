/*
 * A node in a group tree, with a parent link, sub-groups, and its own input sources reachable by
 * list or integer index. It also carries counts of both, a name, a sub-collection name and Clear.
 */
using System.Collections.Generic;

namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceGroupInfo
    {
        string Name { get; }

        string SubCollectionName { get; }

        int NumberOfInputSources { get; }

        int NumberOfSubGroups { get; }

        IInputSourceGroupInfo Parent { get; }

        List<IInputSource> InputSourceList { get; }

        List<IInputSourceGroupInfo> SubInputSourceGroups { get; }

        IInputSource this[int index] { get; }

        void Clear();
    }
}
