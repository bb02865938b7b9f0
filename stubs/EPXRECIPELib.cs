// Stand-in for the maker's EPXRECIPELib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXRECIPELib
{
    // A task's state in an order's recipe. The flow controller's states are flags (ColumnInfo tests combinations of them); the
    // order status collection (eTask*) and the recipe (kEpxRecipeTaskState*) name some of the same states in their own spellings.
    public enum EpxTaskState
    {
        EpxTaskScheduled = 1, EpxTaskQueued = 2, EpxTaskExecuting = 4, EpxTaskMinimized = 8, EpxTaskError = 16, EpxTaskShutdown = 32, EpxTaskCompleted = 64, EpxTaskNotPresent = 128,
        eTaskReady = EpxTaskScheduled, eTaskPending = EpxTaskQueued, eTaskRunning = EpxTaskExecuting, eTaskCompleted = EpxTaskCompleted,
        kEpxRecipeTaskStateWaiting = EpxTaskScheduled, kEpxRecipeTaskStateActive = EpxTaskExecuting, kEpxRecipeTaskStateCompleted = EpxTaskCompleted,
        kEpxRecipeTaskStateFailedPostProcess = 256, kEpxRecipeTaskStatePaused, kEpxRecipeTaskStateWaitingPost, kEpxRecipeTaskStateWaitingOnThread, eTaskDisabled, eTaskMinError, eTaskMajError, eTaskOffline, EPX_TASK_PENDING, EPX_TASK_COMPLETE, EPX_TASK_DONE, EPX_TASK_ERROR, Completed, CompletedOnSourceStation, TASK_STATE_BEING_HELD_IN_OPERATOR_ATTENTION_QUEUE, TASK_STATE_WAITING_FOR_OPERATOR_ATTENTION_TO_CLEAR
    }
}
