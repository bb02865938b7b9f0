namespace Velneto.PM.Common.Session
{
    /// <summary>A session business object that is dropped (and disposed) when a new task starts.</summary>
    public interface IRemoveOnNewTask
    {
    }
}
