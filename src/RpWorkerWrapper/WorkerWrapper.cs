using System;
using System.Collections.Generic;
using System.Threading;
using Velneto.RetailPlatform.Logging;

namespace RpWorkerWrapper
{
	/// <summary>
	/// The worker wrapper: it loads a worker component by its type name, hands itself to the component as
	/// the callback (IWorkerCB, IWorkerCB2, IWorkerCB3) and drives it the way the server does: InitComponent
	/// once, then DoTask (DoTask2 for an IWorkerComponent2) and QuitTask for an order's task. A task that the
	/// component works on asynchronously ends when the component calls TaskComplete.
	/// </summary>
	public class WorkerWrapper : IWorkerCB3
	{
		private readonly Dictionary<string, bool> mCompletedTasks = new Dictionary<string, bool>();
		private readonly Dictionary<string, int> mCompletionReasons = new Dictionary<string, int>();
		private readonly LoggingHelper mLog = new LoggingHelper("RpWorkerWrapper");

		/// <param name="componentType">The worker component's type name ("Namespace.Class" or "Namespace.Class, Assembly").</param>
		public WorkerWrapper(string componentType)
		{
			Type type = Type.GetType(componentType, true);
			Component = (IWorkerComponent)Activator.CreateInstance(type);
			Component.WorkerWrapperCallback = this;
		}

		public IWorkerComponent Component { get; private set; }

		/// <summary>Set when the component asked the server to refresh its recipes.</summary>
		public bool ShouldRefreshRecipe { get; private set; }

		public void InitComponent(string initString)
		{
			Component.InitComponent(initString);
		}

		/// <summary>
		/// Runs one task of an order; when the component works on it asynchronously, waits up to the time given
		/// for its TaskComplete, and quits the task if that does not come.
		/// </summary>
		/// <returns>Whether the task succeeded; reason holds the component's reason number when it did not.</returns>
		public bool DoTask(int orderId, string taskName, int priority, TimeSpan wait, out int reason)
		{
			bool workingAsync;
			bool success;
			string key = orderId + ":" + taskName;
			lock (mCompletedTasks)
			{
				mCompletedTasks.Remove(key);
			}

			IWorkerComponent2 component2 = Component as IWorkerComponent2;
			if (component2 != null)
			{
				component2.DoTask2(orderId, taskName, priority, out workingAsync, out success, out reason);
			}
			else
			{
				Component.DoTask(orderId, taskName, out workingAsync, out success, out reason);
			}
			mLog.LogInfo("DoTask(order {0}, task {1}): async={2}, success={3}, reason={4}", orderId, taskName, workingAsync, success, reason);
			if (!workingAsync)
			{
				return success;
			}

			DateTime end = DateTime.Now + wait;
			lock (mCompletedTasks)
			{
				while (!mCompletedTasks.ContainsKey(key))
				{
					TimeSpan left = end - DateTime.Now;
					if (left <= TimeSpan.Zero || !Monitor.Wait(mCompletedTasks, left))
					{
						break;
					}
				}
				if (mCompletedTasks.ContainsKey(key))
				{
					reason = mCompletionReasons[key];
					return mCompletedTasks[key];
				}
			}

			mLog.LogWarn("DoTask(order {0}, task {1}): no TaskComplete within {2}; quitting the task", orderId, taskName, wait);
			QuitTask(orderId, taskName, true);
			reason = WorkerMessageNo.EFGeneralError;
			return false;
		}

		public void QuitTask(int orderId, string taskName, bool stopImmediately)
		{
			Component.QuitTask(orderId, taskName, stopImmediately);
		}

		#region IWorkerCB3
		public void TaskComplete(int nOrderID, string bstrTaskName, bool bSuccessful, int reason, bool bRecipeRefresh)
		{
			mLog.LogInfo("TaskComplete(order {0}, task {1}): success={2}, reason={3}", nOrderID, bstrTaskName, bSuccessful, reason);
			if (bRecipeRefresh)
			{
				ShouldRefreshRecipe = true;
			}
			lock (mCompletedTasks)
			{
				string key = nOrderID + ":" + bstrTaskName;
				mCompletedTasks[key] = bSuccessful;
				mCompletionReasons[key] = reason;
				Monitor.PulseAll(mCompletedTasks);
			}
		}

		/// <summary>
		/// Hands a worker's generic status event on to the EPX order status; there is no EPX order status server
		/// on this machine, so the event is logged.
		/// </summary>
		public void SendGenericStatusToEpxOrderStatus(int nOrderID, EpxGenericEventComponent eComponent, EpxGenericEvents eEvent, object varArrNames, object varArrValues)
		{
			mLog.LogInfo("Generic status of order {0}: {1} {2}", nOrderID, eComponent, eEvent);
		}

		public void SetShouldRefreshRecipe(bool bShouldRefresh)
		{
			ShouldRefreshRecipe = bShouldRefresh;
		}
		#endregion
	}
}
