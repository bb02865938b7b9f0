using System;
using System.Collections.Generic;
using System.Threading;

namespace Velneto.RetailPlatform.IprIpc
{
    static class RaiseEvents
    {
        /// <summary>
        /// Raise(Action, T, ...) - Raises event,  awaits each handler. Raises exceptions from any handler - Action form
        /// Hard to imagine why caller would want to invoke synchonously
        /// Must await all handlers - if async queue with no semaphore, completed task will blindly return true
        /// If callback continuation expects exceptions returned in semaphore, and result was not awaited what to return?
        /// Note: Code does not guard against ConcurrentModificationException in foreach. Most often event fired on main thread.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="evt"></param>
        /// <param name="arg"></param>
        /// <param name="callback">Return any exceptions in aggregate</param>
        public static void Raise<T>(Action<T> evt, T arg, Action<List<Exception>> callback)
        {
            if (evt == null) return;
            List<Exception> errors = new List<Exception>();
            foreach (Action<T> handler in evt.GetInvocationList())
            {
                try
                {
                    handler.Invoke(arg);
                    errors.Add(null);
                }
                catch (Exception e)
                {
                    errors.Add(e);
                }
            }
            if (callback != null)
                callback(errors);
        }

        /// <summary>
        /// Raise - Raises event, awaits each handlers. EventArgs form. Raises exceptions from any handler.
        /// Hard to imagine why caller would want to invoke synchonously
        /// Must await all handlers - if async queue with no semaphore, completed task will blindly return true and exceptions will go unnoticed
        /// If callback continuation expects exceptions returned in semaphore, and result was not awaited what to return?
        /// Note: Code does not guard against ConcurrentModificationException in foreach.
        /// </summary>
        /// <typeparam name="T">Event arguments</typeparam>
        /// <typeparam name="U">Arbitrary sender type</typeparam>
        /// <param name="evt">Event with this signature</param>
        /// <param name="sender">Generate message with this input</param>
        /// <param name="args">Event arguments</param>
        /// <param name="callback">Return any exceptions in aggregate</param>
        public static void Raise<T, U>(EventHandler<T> evt, U sender, T args, Action<List<Exception>> callback)
            where T : EventArgs
        {
            if (evt == null) return;
            List<Exception> errors = new List<Exception>();
            foreach (EventHandler<T> handler in evt.GetInvocationList())
            {
                try
                {
                    handler(sender, args);
                    errors.Add(null);
                }
                catch (Exception e)
                {
                    errors.Add(e);
                }
            }
            if (callback != null)
                callback(errors);
        }

        /// <summary>
        /// RaiseAsync - Raises event - does not await handlers. EventArgs form. Returns exceptions thrown during invocation only.
        /// Note: Caller does not know when handlers complete
        /// Note: Caller only concerned that handler(s) invoked without exception - watch out for callback continuations for null exceptions
        /// Note: Code does not guard against ConcurrentModificationException in foreach.
        /// </summary>
        /// <typeparam name="T">Event argument</typeparam>
        /// <typeparam name="U">Sender argument</typeparam>
        /// <param name="evt">Signature of event</param>
        /// <param name="sender">Input for event</param>
        /// <param name="args">Event EventArgs</param>
        /// <param name="callback">Return any exceptions in aggregate</param>
        public static void RaiseAsync<T, U>(EventHandler<T> evt, U sender, T args, Action<List<Exception>> callback)
            where T : EventArgs
        {
            if (evt == null) return;
            int handlerCount = 1;
            List<Exception> errors = new List<Exception>();

            foreach (EventHandler<T> handler in evt.GetInvocationList())
            {
                try
                {
                    Interlocked.Increment(ref handlerCount);
                    handler.BeginInvoke(sender, args, result =>
                    {
                        try
                        {
                            ((EventHandler<T>)result.AsyncState).EndInvoke(result);
                            lock (errors) errors.Add(null);
                        }
                        catch (Exception exception)
                        {
                            lock (errors) errors.Add(exception);
                        }
                        if (Interlocked.Decrement(ref handlerCount) == 0 && callback != null)
                            callback(errors);
                    }, handler);  
                }
                catch (Exception exception)
                {
                    lock (errors) errors.Add(exception);
                }
            }
            if (Interlocked.Decrement(ref handlerCount) == 0 && callback != null)
                callback(errors);
        }
    }
}
