namespace Velneto.RetailPlatform.Input.Grouping
{
    /// <summary>
    /// A grouping algorithm of a file capture device (implemented by GroupAlgBase): it sorts the sources of its
    /// group context into a tree of groups on a thread and tells of its progress through GroupEvent.
    /// </summary>
    public interface IGroup : IGroupSortAlg
    {
        /// <summary>Raised as the grouping starts, progresses, fails, completes or is cancelled.</summary>
        event GroupEventHandler GroupEvent;

        /// <summary>The root of the groups the last grouping made, or null.</summary>
        IGroupInfo RootGroup { get; }

        /// <summary>How many groups with at least one source the last grouping made.</summary>
        int TotalNumberOfGroupsWithSources { get; }

        /// <summary>Whether the algorithm can group the sources of its context.</summary>
        bool IsUsable();

        /// <summary>Starts grouping on a thread; false when the thread could not be started.</summary>
        bool Group();

        /// <summary>Stops a grouping in progress.</summary>
        void CancelGrouping();

        /// <summary>Discards the groups of the last grouping.</summary>
        void Clear();
    }
}
