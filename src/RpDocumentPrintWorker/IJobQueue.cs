/*
 * Queue contract for print jobs: once holding is enabled, each dequeued job's order blocks other
 * orders until StopHoldingOrders runs or that order is cancelled.
 */
using System.Threading;

namespace RpDocumentPrintWorker
{
	public interface IJobQueue
	{
		void AddJob(IDocPrintJob job);
		IDocPrintJob GetNextJob();
		AutoResetEvent QueueChangedEvent { get; }
		bool HoldOrdersEnabled { get; set; }
		void OrderCancelled(int orderID);
		bool IsOrderHeld(int nOrderID);
		void StopHoldingOrders();
	}
}
