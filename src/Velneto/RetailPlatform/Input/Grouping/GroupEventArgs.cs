using System;

namespace Velneto.RetailPlatform.Input.Grouping
{
  public class GroupEventArgs : EventArgs
  {
    public GroupEventArgs.GroupEventType _groupEventType;
    public int _progress;
    public string _error;
    public int _numberOfSources;


    public enum GroupEventType
    {
      GroupingStart,
      GroupingProgress,
      GroupingError,
      GroupingComplete,
      GroupingDone = GroupingComplete,
      GroupingCancelled,
      // the spellings the grouping screens and controllers compare with
      Start = GroupingStart, StartEvent = GroupingStart,
      Progress = GroupingProgress, ProgressEvent = GroupingProgress,
      Error = GroupingError, ErrorEvent = GroupingError,
      Done = GroupingComplete, CompletedEvent = GroupingComplete, FinishedGrouping = GroupingComplete,
      Cancel = GroupingCancelled, CancelEvent = GroupingCancelled,
      GroupAttached = GroupingComplete,
      // the large image set's own event when no grouping algorithm is there: all pictures in one group
      CreateGroup = GroupingCancelled + 1
    };
  }
}
