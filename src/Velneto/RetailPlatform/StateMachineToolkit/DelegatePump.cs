/*
 * Runs posted delegates on one worker thread, in the order they were posted. BeginInvoke enqueues
 * under the queue's lock and pulses the waiting worker; Dispose sets the flag under the same lock
 * and pulses too, so the worker drains what is left and then exits. Each queued item is its own
 * IAsyncResult: callers wait on its handle and read the delegate's return value from AsyncState. A
 * failing delegate completes its item with null and is reported through ExceptionOccurred on the
 * pump thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Velneto.RetailPlatform.StateMachineToolkit
{
    /// <summary>
    /// An exception thrown by a delegate the pump invoked.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception ex)
        {
            Error = ex;
        }

        public Exception Error { get; private set; }
    }

    public delegate void ExceptionDelegate(object sender, ExceptionEventArgs e);

    /// <summary>
    /// Invokes the delegates posted to it, one after the other, in the order they were posted, on its own thread.
    /// </summary>
    public class DelegatePump : IDisposable
    {
        private readonly Queue<PumpResult> mQueue = new Queue<PumpResult>();
        private readonly Thread mThread;
        private bool mDisposed;

        public event ExceptionDelegate ExceptionOccurred;

        public DelegatePump()
        {
            mThread = new Thread(Run);
            mThread.Name = "DelegatePump";
            mThread.Start();
        }

        public bool IsBackground
        {
            get { return mThread.IsBackground; }
            set { mThread.IsBackground = value; }
        }

        /// <summary>
        /// Posts the delegate; it is invoked with the arguments on the pump's thread.
        /// </summary>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            // Once disposed, no new work is accepted, but items already queued still run.
            if (mDisposed)
                throw new ObjectDisposedException(GetType().Name);
            PumpResult result = new PumpResult(method, args);
            lock (mQueue)
            {
                mQueue.Enqueue(result);
                Monitor.Pulse(mQueue);
            }
            return result;
        }

        /// <summary>
        /// Stops the pump once the delegates posted so far have been invoked.
        /// </summary>
        public void Dispose()
        {
            lock (mQueue)
            {
                mDisposed = true;
                Monitor.Pulse(mQueue);
            }
        }

        private void Run()
        {
            while (true)
            {
                PumpResult next;
                lock (mQueue)
                {
                    // The wait loops because a pulse can come from Dispose as well as from a post;
                    // it ends when an item is queued or the pump is disposed.
                    while (mQueue.Count == 0 && !mDisposed)
                        Monitor.Wait(mQueue);
                    // An empty queue here means the pump was disposed, so the thread ends; queued
                    // items are run first even after Dispose.
                    if (mQueue.Count == 0)
                        return;
                    next = mQueue.Dequeue();
                }
                try
                {
                    // The delegate runs outside the lock, so BeginInvoke can keep posting while it
                    // executes.
                    next.Complete(next.Method.DynamicInvoke(next.Args));
                }
                catch (Exception e)
                {
                    // Completing with null releases anyone waiting on the handle even when the
                    // delegate failed.
                    next.Complete(null);
                    ExceptionDelegate handler = ExceptionOccurred;
                    if (handler != null)
                        handler(this, new ExceptionEventArgs(e.InnerException ?? e));
                }
            }
        }

        private class PumpResult : IAsyncResult
        {
            private readonly ManualResetEvent mDone = new ManualResetEvent(false);

            public PumpResult(Delegate method, object[] args)
            {
                Method = method;
                Args = args;
            }

            public Delegate Method { get; private set; }
            public object[] Args { get; private set; }
            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return mDone; } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get; private set; }

            public void Complete(object result)
            {
                // The result is stored before the handle is set, so a woken waiter already sees
                // it.
                AsyncState = result;
                IsCompleted = true;
                mDone.Set();
            }
        }
    }
}
