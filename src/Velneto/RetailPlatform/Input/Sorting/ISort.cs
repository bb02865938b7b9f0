using System.Collections;

namespace Velneto.RetailPlatform.Input.Sorting
{
    /// <summary>
    /// A sorting algorithm of a file capture device (implemented by SortAlgBase): it sorts a list of sources on a
    /// thread and tells of its progress through SortEvent.
    /// </summary>
    public interface ISort : IGroupSortAlg
    {
        /// <summary>Raised as the sorting starts, progresses, fails, completes or is cancelled.</summary>
        event SortEventHandler SortEvent;

        /// <summary>Starts sorting <paramref name="sources"/> (ISource) in place on a thread; false when the thread could not be started.</summary>
        bool Sort(ref ArrayList sources);

        /// <summary>Stops a sorting in progress.</summary>
        void CancelSorting();
    }
}
