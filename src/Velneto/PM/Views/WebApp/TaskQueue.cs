/*
 * A single process-wide queue that runs ITask objects one at a time, in the order added, on one
 * background thread. The Queue getter creates the instance and starts its thread on first use.
 * AddTask enqueues under the lock and signals the event; the worker dequeues under the same lock
 * and runs the task outside it.
 */
using System;
using System.Collections.Generic;

namespace Velneto.PM.Views.WebApp
{
    using System.Threading;
    using System.Reflection;
    public class TaskQueue
    {
        static TaskQueue _queue;
        Queue<ITask> _tasks = new Queue<ITask>();
        Thread _workThread;
        object _tasksLock = new Object();
        bool _isWorking = true;
        AutoResetEvent _waitForTask = new AutoResetEvent(false);

        private TaskQueue()
        {
        }

        Thread WorkThread
        {
            get
            {
                if (_workThread == null)
                {
                    _workThread = new Thread(new ThreadStart(DoTasks));
                    _workThread.IsBackground = true;//Thread will not keep application alive.
                    _workThread.Name = Assembly.GetExecutingAssembly().GetName().Name + "-WorkThread";
                }
                return _workThread;
            }
        }
        void DoTasks()
        {
            ITask task = null;
            while (_isWorking)
            {
                lock (_tasksLock)
                {
                    task = null;
                    if (_tasks.Count > 0)
                        task = _tasks.Dequeue();
                }

                // The worker waits only when the queue was empty; since AddTask sets the
                // AutoResetEvent, a task added just before WaitOne leaves the event signalled and
                // is not missed.
                if (task == null)
                    _waitForTask.WaitOne();
                else
                {
                    try
                    {
                        task.DoTask();
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex);
                    }
                }
            }
        }
        public static TaskQueue Queue
        {
            get
            {
                if (_queue == null)
                {
                    _queue = new TaskQueue();
                    _queue.WorkThread.Start();
                }
                return _queue;
            }
        }
        public void AddTask(ITask task)
        {
            lock (_tasksLock)
            {
                _tasks.Enqueue(task);
                _waitForTask.Set();
            }
        }

        public void Clear()
        {
            lock (_tasksLock)
                _tasks.Clear();
        }

        public void Stop()
        {
            // Setting the event wakes a waiting worker so it sees the flag and leaves the loop; a
            // running task finishes first, and tasks still queued are not run.
            _isWorking = false;
            _waitForTask.Set();
        }
    }
}
