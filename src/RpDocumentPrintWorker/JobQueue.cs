using System.Collections.Generic;
using System.Threading;

namespace RpDocumentPrintWorker
{
	public class JobQueue : IJobQueue
	{
		public JobQueue()
		{
			mJobThread = new JobThread(this, "PrintDocJob");

			mHoldIncomingOrders = false;
			mHoldingOrderID = 0;
		}

		public AutoResetEvent QueueChangedEvent
		{
			get
			{
				return mQueueChangedEvent;
			}
		}

		public bool HoldOrdersEnabled 
		{ 
			get; set;
		}

		public void StopHoldingOrders()
		{
			lock (mLock)
			{
				if (mHoldIncomingOrders)
				{
					mHoldIncomingOrders = false;
					mHoldingOrderID = 0;

					if (mJobQueue.Count > 0)
					{
						// either signal the job thread to wake up or start a new one
						QueueChangedEvent.Set();
					}
				}
			}
		}

		public bool IsOrderHeld(int nOrderID)
		{
			return (nOrderID == mHoldingOrderID);
		}

		private object mLock = new object();
		public IDocPrintJob GetNextJob()
		{
			IDocPrintJob job = null;
			lock (mLock)
			{
				if (mJobQueue.Count > 0)
				{
					bool bOrderOK = false;

					// do not dequeue if we are holding back for another order
					if (mHoldIncomingOrders && mJobQueue.Peek().OrderId == mHoldingOrderID)
					{
						bOrderOK = true;
					}
					if (!mHoldIncomingOrders || bOrderOK)
					{
						// to safeguard against cancelling order between queue and process, need a safeguard loop
						while (job == null && mJobQueue.Count > 0)
						{
							job = mJobQueue.Dequeue();
							if (job.Status == JobStatus.Cancelled)
							{
								job = null;
							}
						}

						if (HoldOrdersEnabled && job != null)
						{ 
							// got a job off the queue, hold all new jobs until this order has completed
							mHoldIncomingOrders = true;
							mHoldingOrderID = job.OrderId;
						}
					}
				}

				// jobQueue is empty and/or we are holding off for our occupying job to complete -> signal we have to wait
				QueueChangedEvent.Reset();
			}

			return job;
		}

		public void AddJob(IDocPrintJob job)
		{
			lock (mLock)
			{
				mJobQueue.Enqueue(job);
				job.Status = JobStatus.Queued;

				// either signal the job thread to wake up or start a new one
				QueueChangedEvent.Set();
			}
		}

		public void OrderCancelled(int orderID)
		{
			if (orderID == mHoldingOrderID)
			{
				// the holding order (that is occupying the job queue) was cancelled so release the hold
				StopHoldingOrders();
			}
		}

		private IJobThread mJobThread;
		private Queue<IDocPrintJob> mJobQueue = new Queue<IDocPrintJob>();
		private bool mHoldIncomingOrders;
		private int mHoldingOrderID;
		private AutoResetEvent mQueueChangedEvent = new AutoResetEvent(false);
	}
}
