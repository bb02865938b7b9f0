using System;
using System.Threading;
using System.Threading.Tasks;

namespace Velneto.PM.WebBrowser
{
    // <summary>
    // Starts work as tasks created with the wrapper's creation options.
    //
    // These extensions have the same signature as 
    //    - Task.Run(...)
    //    - Task.Factory.StartNew(...)
    // </summary>
    public class TaskWrapper
    {
        static TaskCreationOptions _creationOptions = TaskCreationOptions.LongRunning;

        /// <summary>
        /// Works just like Task.Run
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public static Task Run(Action method)
        {
            return Task.Factory.StartNew(method, CancellationToken.None, _creationOptions, TaskScheduler.Default);
        }

        /// <summary>
        /// Works just like Task.Run
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public static Task Run(Action<object> method, object state)
        {
            return Task.Factory.StartNew(method, state, CancellationToken.None, _creationOptions, TaskScheduler.Default);
        }


        /// <summary>
        /// Works just like Task.Run
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public static Task<T> Run<T>(Func<T> method)
        {
            return Task.Factory.StartNew(method, CancellationToken.None, _creationOptions, TaskScheduler.Default);
        }

        /// <summary>
        /// Works just like Task.Run
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public static Task<T> Run<T>(Func<object, T> method, object state)
        {
            return Task.Factory.StartNew(method, state, CancellationToken.None, _creationOptions, TaskScheduler.Default);
        }
    }
}
