// Stand-in for the maker's EPXRECIPELib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXRECIPELib
{
    public enum EpxTaskState { kEpxRecipeTaskStateCompleted, kEpxRecipeTaskStateFailedPostProcess, kEpxRecipeTaskStatePaused, kEpxRecipeTaskStateWaitingPost, kEpxRecipeTaskStateWaiting, kEpxRecipeTaskStateWaitingOnThread, kEpxRecipeTaskStateActive, eTaskCompleted, eTaskDisabled, eTaskMinError, eTaskMajError, eTaskReady, eTaskRunning, eTaskPending, eTaskOffline, EpxTaskScheduled, EpxTaskQueued, EpxTaskExecuting, EpxTaskMinimized, EpxTaskError, EpxTaskShutdown, EpxTaskCompleted, EpxTaskNotPresent, EPX_TASK_PENDING, EPX_TASK_COMPLETE, EPX_TASK_DONE, EPX_TASK_ERROR, Completed, CompletedOnSourceStation, TASK_STATE_BEING_HELD_IN_OPERATOR_ATTENTION_QUEUE, TASK_STATE_WAITING_FOR_OPERATOR_ATTENTION_TO_CLEAR }
}
