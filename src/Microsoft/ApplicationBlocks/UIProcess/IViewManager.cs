/*
 * Contract for the object that activates views for a navigator, stores per-task properties, lists
 * current tasks and active views, ends tasks and shows or hides a task's container.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Microsoft.ApplicationBlocks.UIProcess
{
    public interface IViewManager
    {
        void StoreProperty(Guid taskId, string name, object value);
        void ActivateView(string previousView, string view, Navigator context);
        /// <summary>
        /// Same as the overload above, but it also passes task arguments to the activated view.
        /// </summary>
        void ActivateView(string previousView, string view, Navigator context, TaskArgumentsHolder args);
        /// <summary>
        /// This member and the next one match a view against the view that the current request is
        /// for.
        /// </summary>
        bool IsRequestCurrentView(IView view, string stateViewName);
        string GetViewNameForCurrentRequest(IView currentView);
        Guid[] GetCurrentTasks();
        int GetActiveViewCount();
        void EndTask(Guid TaskId, TaskEndOptions eo);
        void SetContainerVisible(Guid TaskId, bool visible);
    }
}
