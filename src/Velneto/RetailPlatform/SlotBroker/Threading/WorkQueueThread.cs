/*
 * Runs one worker object on its own thread, which waits for either a shutdown signal or available
 * queue work, takes items from the shared queue and gives them to the worker. Start must be called
 * before anything runs, and Stop sets the shutdown event that ends the loop once the queue yields
 * no item.
 */
using System;
using System.Threading;
using Velneto.RetailPlatform.SlotBroker.Events;

namespace Velneto.RetailPlatform.SlotBroker.Threading
{
	public class WorkQueueThread
	{
		private IWorkQueueWorker _worker;
		private WorkQueue _workQueue;
		private ManualResetEvent _shutdownEvent;
		private Thread _thread;
		private int _workerId;

		private WorkQueueThread()
		{
		}

		public WorkQueueThread(Type workerType, WorkQueue workQueue)
		{
			// The type must implement IWorkQueueWorker and have a parameterless constructor, or
			// this line throws.
			_worker = (IWorkQueueWorker)Activator.CreateInstance(workerType);
			_workQueue = workQueue;
			_shutdownEvent = new ManualResetEvent(false);
		}

		public bool Start(SlotBrokerEvents events)
		{
			// If Init fails, no thread is created and WorkingThread stays null.
			if (!_worker.Init(events))
				return false;

			ThreadStart act = new ThreadStart(Run);
			_thread = new Thread(act);
			_thread.Start();
			
			return true;
		}

		public void Run()
		{
			bool signal = false;

			WaitHandle[] handles = new WaitHandle[2];
			handles[0] = _shutdownEvent;
			handles[1] = _workQueue.WorkAvailable;

			bool bAllDone = false;
			while (!bAllDone)
			{
				// When both handles are set, WaitAny returns the lower index, 0.
				int n = WaitHandle.WaitAny(handles);

				if (n == 0)	// _shutdownEvent sent a signal
				{
					_worker.Shutdown();
					signal = true;
				}

				Object obj = _workQueue.GetItem();

				if (obj != null)
				{
					ExitCode eRet = _worker.ProcessWorkItem(obj);
	
					// Items whose flags include Requeue are handed back to the queue.
					if ((eRet & ExitCode.Requeue) > 0)
						_workQueue.AddItem(obj);
				}

				// The manual-reset event stays set, so later waits return at once and the queue
				// drains until GetItem returns null.
				if (obj == null)
				{
					if (signal)
						bAllDone = true;
				}
			}
		}

		public void Stop()
		{
			_shutdownEvent.Set();
		}

		public int WorkerId
		{
			get	{ return _workerId; }
			set { _workerId = value; }
		}

		public Thread WorkingThread
		{
			get	{ return _thread; }
		}
	}
}
