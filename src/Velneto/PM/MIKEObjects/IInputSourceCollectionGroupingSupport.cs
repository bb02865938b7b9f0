/*
 * Lists the IInputSourceGroup algorithms a collection can use, and resets grouping.
 */
using System.Collections.Generic;

namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceCollectionGroupingSupport
    {
        List<IInputSourceGroup> UsableGroupingAlgorithms { get; }

        void ResetGrouping();
    }
}
