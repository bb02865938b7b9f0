/*
 * One print job for an order's product; JobQueue sets Status to Queued when it is added and drops
 * jobs marked Cancelled.
 */
namespace RpDocumentPrintWorker
{
	public interface IDocPrintJob
	{
		int OrderId { get; }
		int ProductId { get; }
		int Priority { get; set; }

		string TaskName { get; }

		RpDocumentPrintWorker HostWorker { get; }
		IPrintDocument DocumentPrintObject { get; }

		JobStatus Status { get; set; }
		JobStatus DoTheJob();
	}
}
