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
      GroupingCancelled
    };
  }
}
