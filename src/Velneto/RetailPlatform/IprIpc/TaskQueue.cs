/*
 * Runs queued Tasks on background threads, with separate queues for short and long tasks. The
 * static AddTask puts a task into one of two process-wide queues by its Duration and signals that
 * queue's event. A TaskQueue instance serves one of those queues, with one thread for short tasks
 * and four for long ones. Each worker takes tasks under a lock on its queue and waits on the
 * queue's AutoResetEvent while the queue is empty. Stop clears the working flag, wakes a waiter
 * and waits up to five seconds for a thread to report its exit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.IPRConnector;
using Velneto.RetailPlatform.IprIpc;

namespace Velneto.RetailPlatform.IprIpc
{
    public class TaskQueue
    {
        /// <summary>
        /// Used only for the long queue; the short queue is given a single thread in Start.
        /// </summary>
        private const int _NUMBER_WORK_THREADS = 4;
        private bool _isWorking = true;
        private AutoResetEvent _waitExit = new AutoResetEvent(false);
        /// <summary>
        /// The static events and queues are shared by every TaskQueue of the same duration, which
        /// is how the static AddTask reaches the instances' threads.
        /// </summary>
        private static AutoResetEvent _waitShort = new AutoResetEvent(false);
        private static AutoResetEvent _waitLong = new AutoResetEvent(false);
        private static Queue<Task> _shortDurationTasks;
        private static Queue<Task> _longDurationTasks;
        private List<Thread> _threads;
        private Task.TaskDuration _queueType;

        public TaskQueue(Task.TaskDuration queueType)
        {
            _queueType = queueType;
        }

        private static Queue<Task> ShortDurationTasks
        {
            get
            {
                if (_shortDurationTasks == null)
                {
                    _shortDurationTasks = new Queue<Task>();
                }
                return _shortDurationTasks;
            }
        }
        private static Queue<Task> LongDurationTasks
        {
            get
            {
                if (_longDurationTasks == null)
                {
                    _longDurationTasks = new Queue<Task>();
                }
                return _longDurationTasks;
            }
        }

        public static void AddTask(Task t)
        {
            if (t.Duration == Task.TaskDuration.Short)
            {
                lock (ShortDurationTasks)
                {
                    ShortDurationTasks.Enqueue(t);
                    // An AutoResetEvent releases one waiter per Set, and a signal with no waiter
                    // stays set; two tasks added before a worker waits give one signal, but the
                    // worker drains both because it checks the count again before waiting.
                    _waitShort.Set();
                }
            }
            else
            {
                lock (LongDurationTasks)
                {
                    LongDurationTasks.Enqueue(t);
                    _waitLong.Set();
                }
            }
        }

        public AutoResetEvent Wait
        {
            get
            {
                if (_queueType == Task.TaskDuration.Short)
                {
                    return _waitShort;
                }
                else
                {
                    return _waitLong;
                }
            }
        }

        public Queue<Task> Tasks
        {
            get
            {
                if (_queueType == Task.TaskDuration.Short)
                {
                    return ShortDurationTasks;
                }
                else
                {
                    return LongDurationTasks;
                }
            }
        }
        /// <summary>
        /// Start threads processing the task queue
        /// </summary>
        public void Start()
        {
            // A second Start on the same instance does nothing while _threads exists.
            if (_threads != null)
                return;

            _threads = new List<Thread>();
            _isWorking = true;

            int threadCount = (_queueType == Task.TaskDuration.Short) ? 1 : _NUMBER_WORK_THREADS;

            for (int i = 0; i < threadCount; i++)
            {
                Thread workThread = null;
                // The lambda captures workThread, which is assigned before Start, so the thread
                // can log its own name and remove itself from _threads.
                workThread = new Thread(() =>
                {
                    GlobalEventLogger.GlobalLogger.LogEvent("IprIpcTaskQueue", EventSeverity.Debug, 0, String.Format("Thread '{0}' is starting.", workThread.Name));

                    Task taskToDo = null; // task to perform
                    while (_isWorking)
                    {
                        lock (Tasks)
                        {
                            taskToDo = null;
                            // Dequeuing under the queue lock keeps two workers from taking the
                            // same task.
                            if (0 < Tasks.Count)
                                taskToDo = Tasks.Dequeue();
                        }
                        if (taskToDo == null) // no tasks left
                        {
                            if (!_isWorking)
                                break;
                            // Wakes when AddTask or Stop sets the event; the loop then checks
                            // _isWorking and the queue again.
                            Wait.WaitOne(); // wait for tasks to be added
                        }
                        else
                        {
                            try
                            {
                                GlobalEventLogger.GlobalLogger.LogEvent("IprIpcTaskQueue", EventSeverity.Debug, 0, String.Format("Thread '{0}' doing task.", workThread.Name));
                                // DoTask catches its handler's exceptions itself; this catch
                                // covers anything else that escapes it.
                                taskToDo.DoTask(); // do task 				
                            }
                            catch
                            {
                                // silent
                            }
                        }
                    }
                    _threads.Remove(workThread);
                    workThread = null;
                    // Tells Stop that this thread has left its loop.
                    _waitExit.Set(); // no work to do, time to close set flag
                });

                workThread.IsBackground = true;
                workThread.Name = Assembly.GetExecutingAssembly().GetName().Name + ((_queueType == Task.TaskDuration.Short) ? string.Format("-TaskQueueShort[{0}]", i) : string.Format("-TaskQueueLong[{0}]", i));
                workThread.Start();
                _threads.Add(workThread);
            }

            GlobalEventLogger.GlobalLogger.LogEvent("IprIpcTaskQueue", EventSeverity.Debug, 0, String.Format("Start - queue type '{0}' has {1} threads.", _queueType, _threads.Count));
        }
        /// <summary>
        /// Stop threads
        /// </summary>
        public void Stop()
        {
            _isWorking = false; // stop work threads loops	
            // Releases one thread that is blocked in WaitOne on this queue's event.
            Wait.Set();
            // Returns when any one worker signals its exit or after 5000 ms, whichever is first;
            // it does not wait for every thread.
            _waitExit.WaitOne(5000); // wait for at least one thread to signal exit
        }
    }
}
