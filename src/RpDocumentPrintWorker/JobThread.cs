/*
 * Starts one background STA worker thread that loops forever taking jobs from a job queue and
 * running them one at a time. When GetNextJob returns null, the thread blocks on the queue's
 * AutoResetEvent until AddJob or StopHoldingOrders sets it. A null result means the queue is
 * empty, held for another order, or holds only cancelled jobs. Exceptions thrown by a job are
 * logged and the loop moves on.
 */
using Velneto.RetailPlatform.Logging;
using System.Threading;

namespace RpDocumentPrintWorker
{
	public class JobThread : IJobThread
	{
		public JobThread(IJobQueue jobQueue, string threadName)
		{
			this.JobQueue = jobQueue;

			ThreadName = threadName;

			mJobThread = new Thread(DoTheWork);
			mJobThread.Name = ThreadName + " thread";
			mJobThread.SetApartmentState(ApartmentState.STA);
			mJobThread.IsBackground = true;
			mJobThread.Priority = ThreadPriority.Normal;
			// The thread starts inside the constructor with this object as its argument, so
			// JobQueue must already be assigned when Start runs.
			mJobThread.Start(this);
		}

		private Thread mJobThread;

		public int ThreadId
		{
			get
			{
				if (mJobThread != null)
				{
					// Log lines identify the thread by the Thread object's hash code.
					return mJobThread.GetHashCode();
				}
				return -1;
			}
		}

		public IJobQueue JobQueue { get; private set; }

		protected string ThreadName { get; set; }

		protected JobStatus? JobStatusToWorkOn { get; set; }

		private void DoTheWork(object param)
		{
			// The queue is read from the argument passed to Start.
			IJobQueue jobQueue = (param as JobThread).JobQueue;
			try
			{
				while (true)
				{
					IDocPrintJob job = jobQueue.GetNextJob();
					if (job != null)
					{
						Log.LogInfo(string.Format("{0}_{1}: Processing Job for orderId={2}, productId={3}",
							ThreadName, ThreadId, job.OrderId, job.ProductId));

						try
						{
							ProcessTheJob(job);
						}
						catch (System.Exception ex)
						{
							Log.LogInfo(string.Format("{0}_{1}: Job for orderId={2}, productId={3} failed: {4}",
								ThreadName, ThreadId, job.OrderId, job.ProductId, ex));
						}
					}
					else
					{
						// GetNextJob resets the event under its lock before returning null, so
						// only a later AddJob or hold release wakes this wait.
						jobQueue.QueueChangedEvent.WaitOne();
					}
				}
			}
			catch { }
		}

		private void ProcessTheJob(IDocPrintJob job)
		{
			job.DoTheJob();
		}

		protected ILoggingHelper mLog;
		protected ILoggingHelper Log
		{
			get
			{
				if (mLog != null)
				{
					return mLog;
				}
				mLog = new LoggingHelper(ThreadName);
				return mLog;
			}
		}
	}
}
