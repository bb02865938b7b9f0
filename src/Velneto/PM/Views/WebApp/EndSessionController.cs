using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The web app's end of session: the clean-up tasks the web app's screens leave in the task's state (by name, each
    /// with its context, e.g. a folder of temporary files to empty) for the end of the customer's session.
    /// </summary>
    public static class EndSessionController
    {
        private const string StateKey_CleanupTasks = "WebApp.EndSession.CleanupTasks";

        public static bool ContainsCleanupTask(State state, string name)
        {
            Dictionary<string, Action> tasks = state[StateKey_CleanupTasks] as Dictionary<string, Action>;
            return tasks != null && tasks.ContainsKey(name);
        }

        public static void AddCleanupTask<T>(State state, string name, Action<T> task, T context)
        {
            Dictionary<string, Action> tasks = state[StateKey_CleanupTasks] as Dictionary<string, Action>;
            if (tasks == null)
            {
                tasks = new Dictionary<string, Action>();
                state[StateKey_CleanupTasks] = tasks;
            }
            tasks[name] = () => task(context);
        }
    }
}
