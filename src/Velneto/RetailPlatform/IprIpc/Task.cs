/*
 * Wraps one unit of work for the task queue. DoTask runs DoTaskHandler and writes any exception it
 * throws to the console, then calls each TaskEnded subscriber in turn, even after a failure. A
 * subscriber's exception is ignored so the rest still run. IDs come from a shared counter, and the
 * first is 1.
 */
using System;
using System.Threading;

namespace Velneto.RetailPlatform.IprIpc
{
	public class Task
	{
		private long _id;
		private static long _nextTaskId = 1;

		public enum TaskDuration
		{
			Short,
			Long
		}

		public delegate void TaskHandler(Task t);

		public event TaskHandler TaskEnded;

		public Task()
		{
			_id = Interlocked.Increment(ref _nextTaskId) - 1;
		}


		public long ID
		{
			get { return _id; }
		}

		public TaskDuration Duration { get; set; }
		public TaskHandler DoTaskHandler { get; set; }

		public void DoTask()
		{
			if (DoTaskHandler != null)
			{
				try
				{
					DoTaskHandler(this);

				}

				catch (Exception e)
				{
					Console.WriteLine(string.Format("{0}> exception doing task: {1}", Thread.CurrentThread.ManagedThreadId, ID));
					Console.WriteLine(string.Format("{0}> {1}", Thread.CurrentThread.ManagedThreadId, e));
				}
			}

			TaskHandler handler = TaskEnded;
			if (handler != null)
			{
				foreach (TaskHandler taskHandler in handler.GetInvocationList())
				{
					try
					{
						taskHandler(this);
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}
