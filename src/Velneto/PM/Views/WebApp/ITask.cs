namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// A task that reports its progress.
    /// </summary>
    public interface ITask
    {
        object TaskState { get; }

        void SetTaskHandler(Task.TaskHandler handler, object taskState);

        void DoTask();

        void SendProgressEvent(int value, int maxValue);

        void SendProgressEvent(string progressState);
    }
}
