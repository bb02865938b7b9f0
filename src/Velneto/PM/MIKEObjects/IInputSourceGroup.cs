/*
 * One named grouping algorithm exposing a root IInputSourceGroupInfo tree, a count of groups that
 * hold sources, an event, and calls to group, cancel, clear and test usability.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceGroup
    {
        string GroupingTypeName { get; }

        IInputSourceGroupInfo RootInputSourceGroup { get; }

        int GroupsWithInputSourcesCount { get; }

        event InputSourceGroupEventHandler InputSourceGroupEvent;

        void CancelInputSourceGrouping();

        void ClearInputSources();

        bool GroupInputSources();

        bool IsUsable();
    }
}
